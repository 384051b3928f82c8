namespace QUADETOR.GUILib.TT
{
    partial class ArchiveInfo4LabelPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.lStartRec = new DevExpress.XtraEditors.LabelControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.lLastRec = new DevExpress.XtraEditors.LabelControl();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.lMaxRec = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.lCurRec = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.smpStatusArchiveInformation1 = new SmpStatusArchiveInformation();
            this.SuspendLayout();
            // 
            // lStartRec
            // 
            this.lStartRec.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lStartRec.Appearance.Options.UseFont = true;
            this.lStartRec.Location = new System.Drawing.Point(264, 5);
            this.lStartRec.Name = "lStartRec";
            this.lStartRec.Size = new System.Drawing.Size(12, 13);
            this.lStartRec.TabIndex = 15;
            this.lStartRec.Text = "---";
            this.lStartRec.SizeChanged += new System.EventHandler(this.lStartRec_SizeChanged);
            // 
            // labelControl32
            // 
            this.labelControl32.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl32.Appearance.Options.UseFont = true;
            this.labelControl32.Appearance.Options.UseTextOptions = true;
            this.labelControl32.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl32.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl32.Location = new System.Drawing.Point(3, 5);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(82, 13);
            this.labelControl32.TabIndex = 8;
            this.labelControl32.Text = "Current Rec:";
            // 
            // lLastRec
            // 
            this.lLastRec.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lLastRec.Appearance.Options.UseFont = true;
            this.lLastRec.Location = new System.Drawing.Point(264, 24);
            this.lLastRec.Name = "lLastRec";
            this.lLastRec.Size = new System.Drawing.Size(12, 13);
            this.lLastRec.TabIndex = 14;
            this.lLastRec.Text = "---";
            this.lLastRec.SizeChanged += new System.EventHandler(this.lStartRec_SizeChanged);
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl31.Appearance.Options.UseFont = true;
            this.labelControl31.Appearance.Options.UseTextOptions = true;
            this.labelControl31.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl31.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl31.Location = new System.Drawing.Point(3, 24);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(81, 13);
            this.labelControl31.TabIndex = 9;
            this.labelControl31.Text = "Max Rec:";
            // 
            // lMaxRec
            // 
            this.lMaxRec.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lMaxRec.Appearance.Options.UseFont = true;
            this.lMaxRec.Location = new System.Drawing.Point(90, 24);
            this.lMaxRec.Name = "lMaxRec";
            this.lMaxRec.Size = new System.Drawing.Size(12, 13);
            this.lMaxRec.TabIndex = 13;
            this.lMaxRec.Text = "---";
            // 
            // labelControl30
            // 
            this.labelControl30.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl30.Appearance.Options.UseFont = true;
            this.labelControl30.Appearance.Options.UseTextOptions = true;
            this.labelControl30.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl30.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl30.Location = new System.Drawing.Point(148, 24);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(110, 13);
            this.labelControl30.TabIndex = 10;
            this.labelControl30.Text = "Last Rec. Time:";
            // 
            // lCurRec
            // 
            this.lCurRec.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lCurRec.Appearance.Options.UseFont = true;
            this.lCurRec.Location = new System.Drawing.Point(90, 5);
            this.lCurRec.Name = "lCurRec";
            this.lCurRec.Size = new System.Drawing.Size(12, 13);
            this.lCurRec.TabIndex = 12;
            this.lCurRec.Text = "---";
            // 
            // labelControl29
            // 
            this.labelControl29.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl29.Appearance.Options.UseFont = true;
            this.labelControl29.Appearance.Options.UseTextOptions = true;
            this.labelControl29.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl29.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl29.Location = new System.Drawing.Point(148, 5);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(110, 13);
            this.labelControl29.TabIndex = 11;
            this.labelControl29.Text = "Start Rec. Time:";
            // 
            // smpStatusArchiveInformation1
            // 
            this.smpStatusArchiveInformation1.Location = new System.Drawing.Point(388, 4);
            this.smpStatusArchiveInformation1.Name = "smpStatusArchiveInformation1";
            this.smpStatusArchiveInformation1.Size = new System.Drawing.Size(415, 41);
            this.smpStatusArchiveInformation1.TabIndex = 0;
            // 
            // ArchiveInfo4LabelPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lStartRec);
            this.Controls.Add(this.labelControl32);
            this.Controls.Add(this.lLastRec);
            this.Controls.Add(this.labelControl31);
            this.Controls.Add(this.lMaxRec);
            this.Controls.Add(this.lCurRec);
            this.Controls.Add(this.smpStatusArchiveInformation1);
            this.Controls.Add(this.labelControl29);
            this.Controls.Add(this.labelControl30);
            this.Name = "ArchiveInfo4LabelPanel";
            this.Size = new System.Drawing.Size(805, 43);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private SmpStatusArchiveInformation smpStatusArchiveInformation1;
        private DevExpress.XtraEditors.LabelControl lStartRec;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl lLastRec;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.LabelControl lMaxRec;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl lCurRec;
        private DevExpress.XtraEditors.LabelControl labelControl29;
    }
}
