namespace QUADETOR.GUILib
{
    partial class C_Flash_Item
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lSize = new DevExpress.XtraEditors.LabelControl();
            this.lName = new DevExpress.XtraEditors.LabelControl();
            this.tB = new DevExpress.XtraEditors.TrackBarControl();
            this.lLen = new DevExpress.XtraEditors.LabelControl();
            this.pWarning = new System.Windows.Forms.Panel();
            this.tValue = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lSize
            // 
            this.lSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSize.Location = new System.Drawing.Point(307, 22);
            this.lSize.Name = "lSize";
            this.lSize.Size = new System.Drawing.Size(160, 13);
            this.lSize.TabIndex = 5;
            this.lSize.Text = "0 - 50 (512) MB";
            // 
            // lName
            // 
            this.lName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lName.Appearance.Options.UseFont = true;
            this.lName.Location = new System.Drawing.Point(84, 1);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(73, 13);
            this.lName.TabIndex = 4;
            this.lName.Text = "Main Archive";
            // 
            // tB
            // 
            this.tB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tB.EditValue = null;
            this.tB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tB.Location = new System.Drawing.Point(81, 11);
            this.tB.Name = "tB";
            this.tB.Properties.AutoSize = false;
            this.tB.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tB.Properties.Maximum = 512;
            this.tB.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tB.Size = new System.Drawing.Size(230, 32);
            this.tB.TabIndex = 3;
            this.tB.EditValueChanged += new System.EventHandler(this.tB_EditValueChanged);
            // 
            // lLen
            // 
            this.lLen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lLen.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lLen.Location = new System.Drawing.Point(307, 3);
            this.lLen.Name = "lLen";
            this.lLen.Size = new System.Drawing.Size(160, 13);
            this.lLen.TabIndex = 7;
            this.lLen.Text = "0 B";
            // 
            // pWarning
            // 
            this.pWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pWarning.BackgroundImage = global::QUADETOR.GUILib.Properties.Resources.dfrgui_exe_I008d_0409;
            this.pWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pWarning.Location = new System.Drawing.Point(473, 1);
            this.pWarning.Name = "pWarning";
            this.pWarning.Size = new System.Drawing.Size(35, 34);
            this.pWarning.TabIndex = 8;
            this.pWarning.Visible = false;
            // 
            // tValue
            // 
            this.tValue.EditValue = new decimal(new int[] {
            25022,
            0,
            0,
            131072});
            this.tValue.Location = new System.Drawing.Point(3, 8);
            this.tValue.Name = "tValue";
            this.tValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tValue.Properties.DisplayFormat.FormatString = "0.## MB";
            this.tValue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tValue.Properties.EditFormat.FormatString = "0.## MB";
            this.tValue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tValue.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.tValue.Properties.Increment = new decimal(new int[] {
            1048576,
            0,
            0,
            393216});
            this.tValue.Size = new System.Drawing.Size(77, 20);
            this.tValue.TabIndex = 9;
            this.tValue.EditValueChanged += new System.EventHandler(this.tValue_EditValueChanged);
            // 
            // C_Flash_Item
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lSize);
            this.Controls.Add(this.lLen);
            this.Controls.Add(this.tValue);
            this.Controls.Add(this.pWarning);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.tB);
            this.Name = "C_Flash_Item";
            this.Size = new System.Drawing.Size(512, 37);
            ((System.ComponentModel.ISupportInitialize)(this.tB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tValue.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl lSize;
        private DevExpress.XtraEditors.LabelControl lName;
        public DevExpress.XtraEditors.TrackBarControl tB;
        private DevExpress.XtraEditors.LabelControl lLen;
        private System.Windows.Forms.Panel pWarning;
        private DevExpress.XtraEditors.SpinEdit tValue;
    }
}
