/*
 * Edits six power offsets held in the caller's float array. A caller constructs the form, passes
 * its array to SetValues, shows the form and afterwards reads OK. SetValues must come before OK is
 * clicked, because bOK_Click writes into the array it received there. Translate runs after
 * InitializeComponent so localized texts replace the designer captions.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using GRes = global::Resources.GlobalTR;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Dialog editing six power offsets. Values are shown divided by 1000 and written back
    /// multiplied by 1000.
    /// </summary>
    public class Novar2500PowerSetup : XtraForm
    {
        /// <summary>
        /// Set to true only when OK is clicked. Cancel and the default leave it false.
        /// </summary>
        public bool OK;
        public float[] valZ;

        private IContainer components;
        private SpinEdit nP1;
        private SpinEdit nP2;
        private SpinEdit nP3;
        private SpinEdit nQ1;
        private SpinEdit nQ2;
        private SpinEdit nQ3;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private SimpleButton bCancel;
        private SimpleButton bOK;

        private void Translate()
        {
            // Only the title and the two buttons are localized; the L1 to L3, P and Q labels keep
            // their designer text.
            Text = GRes.PowerOffsetSetup;
            bCancel.Text = GRes.Cancel;
            bOK.Text = GRes.OK;
        }

        public Novar2500PowerSetup()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Keeps a reference to val, so OK writes the edited values into the caller's own array.
        /// val needs at least six entries: 0–2 are Q for L1–L3 and 3–5 are P. For example, 2500 is
        /// shown as 2.50.
        /// </summary>
        public void SetValues(float[] val)
        {
            valZ = val;
            // The division is done in float before the decimal cast, and the spin edits format the
            // result with two decimals.
            GuiHelper.setNumValue(nQ1, (decimal)(val[0] / 1000));
            GuiHelper.setNumValue(nQ2, (decimal)(val[1] / 1000));
            GuiHelper.setNumValue(nQ3, (decimal)(val[2] / 1000));
            GuiHelper.setNumValue(nP1, (decimal)(val[3] / 1000));
            GuiHelper.setNumValue(nP2, (decimal)(val[4] / 1000));
            GuiHelper.setNumValue(nP3, (decimal)(val[5] / 1000));
        }

        private void bCancel_Click(object sender, System.EventArgs e)
        {
            OK = false;
            Close();
        }

        /// <summary>
        /// Overwrites all six entries, even unchanged ones, so 2.5 becomes 2500. Cancel leaves the
        /// array untouched.
        /// </summary>
        private void bOK_Click(object sender, System.EventArgs e)
        {
            valZ[0] = (float)(nQ1.Value * 1000);
            valZ[1] = (float)(nQ2.Value * 1000);
            valZ[2] = (float)(nQ3.Value * 1000);
            valZ[3] = (float)(nP1.Value * 1000);
            valZ[4] = (float)(nP2.Value * 1000);
            valZ[5] = (float)(nP3.Value * 1000);
            // bOK has no DialogResult, and closing a modal form without one yields Cancel, so
            // callers must test OK rather than the ShowDialog result.
            OK = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three rows, L1 to L3, with the Q column at x 34 and the P column at x 99, each
        /// spin edit formatting and masking two decimals. They sit inside a fixed, always-on-top
        /// tool window that has no control box.
        /// </summary>
        private void InitializeComponent()
        {
            this.nP1 = new DevExpress.XtraEditors.SpinEdit();
            this.nP2 = new DevExpress.XtraEditors.SpinEdit();
            this.nP3 = new DevExpress.XtraEditors.SpinEdit();
            this.nQ1 = new DevExpress.XtraEditors.SpinEdit();
            this.nQ2 = new DevExpress.XtraEditors.SpinEdit();
            this.nQ3 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.bCancel = new DevExpress.XtraEditors.SimpleButton();
            this.bOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.nP1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nP2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nP3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // nP1
            // 
            this.nP1.EditValue = new decimal(new int[] {0,0,0,0});
            this.nP1.Location = new System.Drawing.Point(99, 26);
            this.nP1.Name = "nP1";
            this.nP1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nP1.Properties.DisplayFormat.FormatString = "0.00";
            this.nP1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP1.Properties.EditFormat.FormatString = "0.00";
            this.nP1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP1.Properties.Mask.EditMask = "#######0.00";
            this.nP1.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nP1.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nP1.Size = new System.Drawing.Size(59, 20);
            this.nP1.TabIndex = 87;
            // 
            // nP2
            // 
            this.nP2.EditValue = new decimal(new int[] {0,0,0,0});
            this.nP2.Location = new System.Drawing.Point(99, 52);
            this.nP2.Name = "nP2";
            this.nP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nP2.Properties.DisplayFormat.FormatString = "0.00";
            this.nP2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP2.Properties.EditFormat.FormatString = "0.00";
            this.nP2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP2.Properties.Mask.EditMask = "#######0.00";
            this.nP2.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nP2.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nP2.Size = new System.Drawing.Size(59, 20);
            this.nP2.TabIndex = 88;
            // 
            // nP3
            // 
            this.nP3.EditValue = new decimal(new int[] {0,0,0,0});
            this.nP3.Location = new System.Drawing.Point(99, 78);
            this.nP3.Name = "nP3";
            this.nP3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nP3.Properties.DisplayFormat.FormatString = "0.00";
            this.nP3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP3.Properties.EditFormat.FormatString = "0.00";
            this.nP3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nP3.Properties.Mask.EditMask = "#######0.00";
            this.nP3.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nP3.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nP3.Size = new System.Drawing.Size(59, 20);
            this.nP3.TabIndex = 89;
            // 
            // nQ1
            // 
            this.nQ1.EditValue = new decimal(new int[] {0,0,0,0});
            this.nQ1.Location = new System.Drawing.Point(34, 26);
            this.nQ1.Name = "nQ1";
            this.nQ1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nQ1.Properties.DisplayFormat.FormatString = "0.00";
            this.nQ1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ1.Properties.EditFormat.FormatString = "0.00";
            this.nQ1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ1.Properties.Mask.EditMask = "#######0.00";
            this.nQ1.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nQ1.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nQ1.Size = new System.Drawing.Size(59, 20);
            this.nQ1.TabIndex = 90;
            // 
            // nQ2
            // 
            this.nQ2.EditValue = new decimal(new int[] {0,0,0,0});
            this.nQ2.Location = new System.Drawing.Point(34, 52);
            this.nQ2.Name = "nQ2";
            this.nQ2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nQ2.Properties.DisplayFormat.FormatString = "0.00";
            this.nQ2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ2.Properties.EditFormat.FormatString = "0.00";
            this.nQ2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ2.Properties.Mask.EditMask = "#######0.00";
            this.nQ2.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nQ2.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nQ2.Size = new System.Drawing.Size(59, 20);
            this.nQ2.TabIndex = 91;
            // 
            // nQ3
            // 
            this.nQ3.EditValue = new decimal(new int[] {0,0,0,0});
            this.nQ3.Location = new System.Drawing.Point(34, 78);
            this.nQ3.Name = "nQ3";
            this.nQ3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nQ3.Properties.DisplayFormat.FormatString = "0.00";
            this.nQ3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ3.Properties.EditFormat.FormatString = "0.00";
            this.nQ3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nQ3.Properties.Mask.EditMask = "#######0.00";
            this.nQ3.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nQ3.Properties.MinValue = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.nQ3.Size = new System.Drawing.Size(59, 20);
            this.nQ3.TabIndex = 92;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 29);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(11, 13);
            this.labelControl3.TabIndex = 93;
            this.labelControl3.Text = "L1";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 55);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(11, 13);
            this.labelControl4.TabIndex = 94;
            this.labelControl4.Text = "L2";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(12, 81);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(11, 13);
            this.labelControl7.TabIndex = 95;
            this.labelControl7.Text = "L3";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(123, 7);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(6, 13);
            this.labelControl8.TabIndex = 96;
            this.labelControl8.Text = "P";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(59, 7);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(8, 13);
            this.labelControl9.TabIndex = 97;
            this.labelControl9.Text = "Q";
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(105, 104);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(53, 23);
            this.bCancel.TabIndex = 99;
            this.bCancel.Text = "Cancel";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(34, 104);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(53, 23);
            this.bOK.TabIndex = 98;
            this.bOK.Text = "OK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // Novar2500PowerSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(155, 123);
            this.ControlBox = false;
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.nQ3);
            this.Controls.Add(this.nQ2);
            this.Controls.Add(this.nQ1);
            this.Controls.Add(this.nP3);
            this.Controls.Add(this.nP2);
            this.Controls.Add(this.nP1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Novar2500PowerSetup";
            this.Text = "Power Offset Setup";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.nP1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nP2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nP3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nQ3.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
