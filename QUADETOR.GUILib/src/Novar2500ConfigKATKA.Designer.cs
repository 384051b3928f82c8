namespace QUADETOR.GUILib
{
    partial class Novar2500ConfigKATKA
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.o1 = new QUADETOR.GUILib.Novar2500StepItem();
            this.cSN = new DevExpress.XtraEditors.ComboBoxEdit();
            this.o2 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o3 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o4 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o8 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o7 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o6 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o5 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o12 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o11 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o10 = new QUADETOR.GUILib.Novar2500StepItem();
            this.o9 = new QUADETOR.GUILib.Novar2500StepItem();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lSN = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // o1
            // 
            this.o1.Location = new System.Drawing.Point(27, 22);
            this.o1.Margin = new System.Windows.Forms.Padding(6);
            this.o1.Name = "o1";
            this.o1.ReadOnly = false;
            this.o1.Size = new System.Drawing.Size(360, 31);
            this.o1.TabIndex = 84;
            // 
            // cSN
            // 
            this.cSN.Location = new System.Drawing.Point(219, 38);
            this.cSN.Name = "cSN";
            this.cSN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cSN.Size = new System.Drawing.Size(116, 26);
            this.cSN.TabIndex = 85;
            // 
            // o2
            // 
            this.o2.Location = new System.Drawing.Point(27, 61);
            this.o2.Margin = new System.Windows.Forms.Padding(6);
            this.o2.Name = "o2";
            this.o2.ReadOnly = false;
            this.o2.Size = new System.Drawing.Size(360, 31);
            this.o2.TabIndex = 86;
            // 
            // o3
            // 
            this.o3.Location = new System.Drawing.Point(27, 100);
            this.o3.Margin = new System.Windows.Forms.Padding(6);
            this.o3.Name = "o3";
            this.o3.ReadOnly = false;
            this.o3.Size = new System.Drawing.Size(360, 31);
            this.o3.TabIndex = 87;
            // 
            // o4
            // 
            this.o4.Location = new System.Drawing.Point(27, 139);
            this.o4.Margin = new System.Windows.Forms.Padding(6);
            this.o4.Name = "o4";
            this.o4.ReadOnly = false;
            this.o4.Size = new System.Drawing.Size(360, 31);
            this.o4.TabIndex = 88;
            // 
            // o8
            // 
            this.o8.Location = new System.Drawing.Point(27, 295);
            this.o8.Margin = new System.Windows.Forms.Padding(6);
            this.o8.Name = "o8";
            this.o8.ReadOnly = false;
            this.o8.Size = new System.Drawing.Size(360, 31);
            this.o8.TabIndex = 92;
            // 
            // o7
            // 
            this.o7.Location = new System.Drawing.Point(27, 256);
            this.o7.Margin = new System.Windows.Forms.Padding(6);
            this.o7.Name = "o7";
            this.o7.ReadOnly = false;
            this.o7.Size = new System.Drawing.Size(360, 31);
            this.o7.TabIndex = 91;
            // 
            // o6
            // 
            this.o6.Location = new System.Drawing.Point(27, 217);
            this.o6.Margin = new System.Windows.Forms.Padding(6);
            this.o6.Name = "o6";
            this.o6.ReadOnly = false;
            this.o6.Size = new System.Drawing.Size(360, 31);
            this.o6.TabIndex = 90;
            // 
            // o5
            // 
            this.o5.Location = new System.Drawing.Point(27, 178);
            this.o5.Margin = new System.Windows.Forms.Padding(6);
            this.o5.Name = "o5";
            this.o5.ReadOnly = false;
            this.o5.Size = new System.Drawing.Size(360, 31);
            this.o5.TabIndex = 89;
            // 
            // o12
            // 
            this.o12.Location = new System.Drawing.Point(27, 451);
            this.o12.Margin = new System.Windows.Forms.Padding(6);
            this.o12.Name = "o12";
            this.o12.ReadOnly = false;
            this.o12.Size = new System.Drawing.Size(360, 31);
            this.o12.TabIndex = 96;
            // 
            // o11
            // 
            this.o11.Location = new System.Drawing.Point(27, 412);
            this.o11.Margin = new System.Windows.Forms.Padding(6);
            this.o11.Name = "o11";
            this.o11.ReadOnly = false;
            this.o11.Size = new System.Drawing.Size(360, 31);
            this.o11.TabIndex = 95;
            // 
            // o10
            // 
            this.o10.Location = new System.Drawing.Point(27, 373);
            this.o10.Margin = new System.Windows.Forms.Padding(6);
            this.o10.Name = "o10";
            this.o10.ReadOnly = false;
            this.o10.Size = new System.Drawing.Size(360, 31);
            this.o10.TabIndex = 94;
            // 
            // o9
            // 
            this.o9.Location = new System.Drawing.Point(27, 334);
            this.o9.Margin = new System.Windows.Forms.Padding(6);
            this.o9.Name = "o9";
            this.o9.ReadOnly = false;
            this.o9.Size = new System.Drawing.Size(360, 31);
            this.o9.TabIndex = 93;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lSN);
            this.groupControl1.Controls.Add(this.cSN);
            this.groupControl1.Location = new System.Drawing.Point(27, 497);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(360, 74);
            this.groupControl1.TabIndex = 97;
            this.groupControl1.Text = "KATKA 12";
            // 
            // lSN
            // 
            this.lSN.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSN.Location = new System.Drawing.Point(18, 41);
            this.lSN.Name = "lSN";
            this.lSN.Size = new System.Drawing.Size(152, 19);
            this.lSN.TabIndex = 98;
            this.lSN.Text = "Serial Number";
            // 
            // Novar2500ConfigKATKA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.o12);
            this.Controls.Add(this.o11);
            this.Controls.Add(this.o10);
            this.Controls.Add(this.o9);
            this.Controls.Add(this.o8);
            this.Controls.Add(this.o7);
            this.Controls.Add(this.o6);
            this.Controls.Add(this.o5);
            this.Controls.Add(this.o4);
            this.Controls.Add(this.o3);
            this.Controls.Add(this.o2);
            this.Controls.Add(this.o1);
            this.Name = "Novar2500ConfigKATKA";
            this.Size = new System.Drawing.Size(410, 586);
            ((System.ComponentModel.ISupportInitialize)(this.cSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public QUADETOR.GUILib.Novar2500StepItem o1;
        private DevExpress.XtraEditors.ComboBoxEdit cSN;
        public QUADETOR.GUILib.Novar2500StepItem o2;
        public QUADETOR.GUILib.Novar2500StepItem o3;
        public QUADETOR.GUILib.Novar2500StepItem o4;
        public QUADETOR.GUILib.Novar2500StepItem o8;
        public QUADETOR.GUILib.Novar2500StepItem o7;
        public QUADETOR.GUILib.Novar2500StepItem o6;
        public QUADETOR.GUILib.Novar2500StepItem o5;
        public QUADETOR.GUILib.Novar2500StepItem o12;
        public QUADETOR.GUILib.Novar2500StepItem o11;
        public QUADETOR.GUILib.Novar2500StepItem o10;
        public QUADETOR.GUILib.Novar2500StepItem o9;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl lSN;
    }
}
