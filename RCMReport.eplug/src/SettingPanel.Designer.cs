namespace RCMReport.eplug
{
    partial class SettingPanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetailedSummary = new DevExpress.XtraEditors.CheckEdit();
            this.lblmA1 = new DevExpress.XtraEditors.LabelControl();
            this.chkUseSavedLimits = new DevExpress.XtraEditors.CheckEdit();
            this.seWarning = new DevExpress.XtraEditors.SpinEdit();
            this.seError = new DevExpress.XtraEditors.SpinEdit();
            this.seLow = new DevExpress.XtraEditors.SpinEdit();
            this.chkPercent = new DevExpress.XtraEditors.CheckEdit();
            this.chkError = new DevExpress.XtraEditors.CheckEdit();
            this.chkWarning = new DevExpress.XtraEditors.CheckEdit();
            this.chkLow = new DevExpress.XtraEditors.CheckEdit();
            this.lblmA2 = new DevExpress.XtraEditors.LabelControl();
            this.lblmA3 = new DevExpress.XtraEditors.LabelControl();
            this.rgSrc = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkIPEc = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetailedSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSavedLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSrc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIPEc.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkHideOK
            // 
            this.chkHideOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkHideOK.EditValue = true;
            this.chkHideOK.Location = new System.Drawing.Point(48, 190);
            this.chkHideOK.Name = "chkHideOK";
            this.chkHideOK.Properties.Appearance.Options.UseTextOptions = true;
            this.chkHideOK.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkHideOK.Properties.Caption = "Hide Compliant Intervals: ";
            this.chkHideOK.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkHideOK.Size = new System.Drawing.Size(199, 20);
            this.chkHideOK.TabIndex = 13;
            // 
            // chkDetails
            // 
            this.chkDetails.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkDetails.EditValue = true;
            this.chkDetails.Location = new System.Drawing.Point(48, 265);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Properties.Caption = "Details: ";
            this.chkDetails.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Size = new System.Drawing.Size(199, 20);
            this.chkDetails.TabIndex = 16;
            this.chkDetails.Visible = false;
            // 
            // chkDetailedSummary
            // 
            this.chkDetailedSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkDetailedSummary.EditValue = true;
            this.chkDetailedSummary.Location = new System.Drawing.Point(48, 215);
            this.chkDetailedSummary.Name = "chkDetailedSummary";
            this.chkDetailedSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetailedSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetailedSummary.Properties.Caption = "Detailed Summary: ";
            this.chkDetailedSummary.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetailedSummary.Size = new System.Drawing.Size(199, 20);
            this.chkDetailedSummary.TabIndex = 14;
            this.chkDetailedSummary.CheckedChanged += new System.EventHandler(this.chkDetailedSummary_CheckedChanged);
            // 
            // lblmA1
            // 
            this.lblmA1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblmA1.Appearance.Options.UseTextOptions = true;
            this.lblmA1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblmA1.Location = new System.Drawing.Point(318, 38);
            this.lblmA1.Name = "lblmA1";
            this.lblmA1.Size = new System.Drawing.Size(15, 13);
            this.lblmA1.TabIndex = 2;
            this.lblmA1.Text = "mA";
            // 
            // chkUseSavedLimits
            // 
            this.chkUseSavedLimits.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkUseSavedLimits.EditValue = true;
            this.chkUseSavedLimits.Location = new System.Drawing.Point(48, 165);
            this.chkUseSavedLimits.Name = "chkUseSavedLimits";
            this.chkUseSavedLimits.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseSavedLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUseSavedLimits.Properties.Caption = "Use Saved Limits: ";
            this.chkUseSavedLimits.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUseSavedLimits.Size = new System.Drawing.Size(199, 20);
            this.chkUseSavedLimits.TabIndex = 12;
            // 
            // seWarning
            // 
            this.seWarning.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.seWarning.EditValue = new decimal(new int[] { 10, 0, 0, 0 });
            this.seWarning.Location = new System.Drawing.Point(252, 60);
            this.seWarning.Name = "seWarning";
            this.seWarning.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seWarning.Properties.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.seWarning.Properties.MaxValue = new decimal(new int[] { 900000, 0, 0, 0 });
            this.seWarning.Size = new System.Drawing.Size(60, 20);
            this.seWarning.TabIndex = 4;
            // 
            // seError
            // 
            this.seError.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.seError.EditValue = new decimal(new int[] { 10, 0, 0, 0 });
            this.seError.Location = new System.Drawing.Point(252, 35);
            this.seError.Name = "seError";
            this.seError.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seError.Properties.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.seError.Properties.MaxValue = new decimal(new int[] { 900000, 0, 0, 0 });
            this.seError.Size = new System.Drawing.Size(60, 20);
            this.seError.TabIndex = 1;
            // 
            // seLow
            // 
            this.seLow.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.seLow.EditValue = new decimal(new int[] { 10, 0, 0, 0 });
            this.seLow.Location = new System.Drawing.Point(252, 85);
            this.seLow.Name = "seLow";
            this.seLow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seLow.Properties.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.seLow.Properties.MaxValue = new decimal(new int[] { 900000, 0, 0, 0 });
            this.seLow.Size = new System.Drawing.Size(60, 20);
            this.seLow.TabIndex = 7;
            // 
            // chkPercent
            // 
            this.chkPercent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkPercent.EditValue = true;
            this.chkPercent.Location = new System.Drawing.Point(48, 240);
            this.chkPercent.Name = "chkPercent";
            this.chkPercent.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPercent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkPercent.Properties.Caption = "Percent: ";
            this.chkPercent.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkPercent.Size = new System.Drawing.Size(199, 20);
            this.chkPercent.TabIndex = 15;
            // 
            // chkError
            // 
            this.chkError.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkError.EditValue = true;
            this.chkError.Location = new System.Drawing.Point(47, 35);
            this.chkError.Name = "chkError";
            this.chkError.Properties.Appearance.Options.UseTextOptions = true;
            this.chkError.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkError.Properties.Caption = "Error Limit: ";
            this.chkError.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkError.Size = new System.Drawing.Size(199, 20);
            this.chkError.TabIndex = 0;
            this.chkError.CheckedChanged += new System.EventHandler(this.chkError_CheckedChanged);
            // 
            // chkWarning
            // 
            this.chkWarning.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkWarning.EditValue = true;
            this.chkWarning.Location = new System.Drawing.Point(47, 60);
            this.chkWarning.Name = "chkWarning";
            this.chkWarning.Properties.Appearance.Options.UseTextOptions = true;
            this.chkWarning.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkWarning.Properties.Caption = "Warning Limit: ";
            this.chkWarning.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkWarning.Size = new System.Drawing.Size(199, 20);
            this.chkWarning.TabIndex = 3;
            this.chkWarning.CheckedChanged += new System.EventHandler(this.chkWarning_CheckedChanged);
            // 
            // chkLow
            // 
            this.chkLow.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkLow.EditValue = true;
            this.chkLow.Location = new System.Drawing.Point(47, 85);
            this.chkLow.Name = "chkLow";
            this.chkLow.Properties.Appearance.Options.UseTextOptions = true;
            this.chkLow.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkLow.Properties.Caption = "Low Limit: ";
            this.chkLow.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkLow.Size = new System.Drawing.Size(199, 20);
            this.chkLow.TabIndex = 6;
            this.chkLow.CheckedChanged += new System.EventHandler(this.chkLow_CheckedChanged);
            // 
            // lblmA2
            // 
            this.lblmA2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblmA2.Appearance.Options.UseTextOptions = true;
            this.lblmA2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblmA2.Location = new System.Drawing.Point(318, 63);
            this.lblmA2.Name = "lblmA2";
            this.lblmA2.Size = new System.Drawing.Size(15, 13);
            this.lblmA2.TabIndex = 5;
            this.lblmA2.Text = "mA";
            // 
            // lblmA3
            // 
            this.lblmA3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblmA3.Appearance.Options.UseTextOptions = true;
            this.lblmA3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblmA3.Location = new System.Drawing.Point(318, 88);
            this.lblmA3.Name = "lblmA3";
            this.lblmA3.Size = new System.Drawing.Size(15, 13);
            this.lblmA3.TabIndex = 8;
            this.lblmA3.Text = "mA";
            // 
            // rgSrc
            // 
            this.rgSrc.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.rgSrc.EditValue = false;
            this.rgSrc.Location = new System.Drawing.Point(229, 110);
            this.rgSrc.Name = "rgSrc";
            this.rgSrc.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Avg"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Max")});
            this.rgSrc.Size = new System.Drawing.Size(104, 23);
            this.rgSrc.TabIndex = 10;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(43, 113);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(180, 13);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "Calculate From:";
            // 
            // chkIPEc
            // 
            this.chkIPEc.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkIPEc.EditValue = true;
            this.chkIPEc.Location = new System.Drawing.Point(48, 139);
            this.chkIPEc.Name = "chkIPEc";
            this.chkIPEc.Properties.Appearance.Options.UseTextOptions = true;
            this.chkIPEc.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkIPEc.Properties.Caption = "Including IPEc: ";
            this.chkIPEc.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkIPEc.Size = new System.Drawing.Size(199, 20);
            this.chkIPEc.TabIndex = 11;
            // 
            // SettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkIPEc);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.rgSrc);
            this.Controls.Add(this.lblmA3);
            this.Controls.Add(this.lblmA2);
            this.Controls.Add(this.chkLow);
            this.Controls.Add(this.chkWarning);
            this.Controls.Add(this.chkError);
            this.Controls.Add(this.chkPercent);
            this.Controls.Add(this.seLow);
            this.Controls.Add(this.seError);
            this.Controls.Add(this.seWarning);
            this.Controls.Add(this.chkUseSavedLimits);
            this.Controls.Add(this.lblmA1);
            this.Controls.Add(this.chkDetails);
            this.Controls.Add(this.chkDetailedSummary);
            this.Controls.Add(this.chkHideOK);
            this.Name = "SettingPanel";
            this.Size = new System.Drawing.Size(417, 317);
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetailedSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSavedLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSrc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIPEc.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DevExpress.XtraEditors.CheckEdit chkHideOK;
        public DevExpress.XtraEditors.CheckEdit chkDetails;
        public DevExpress.XtraEditors.CheckEdit chkDetailedSummary;
        private DevExpress.XtraEditors.LabelControl lblmA1;
        public DevExpress.XtraEditors.CheckEdit chkUseSavedLimits;
        private DevExpress.XtraEditors.SpinEdit seWarning;
        private DevExpress.XtraEditors.SpinEdit seError;
        private DevExpress.XtraEditors.SpinEdit seLow;
        public DevExpress.XtraEditors.CheckEdit chkPercent;
        public DevExpress.XtraEditors.CheckEdit chkError;
        public DevExpress.XtraEditors.CheckEdit chkWarning;
        public DevExpress.XtraEditors.CheckEdit chkLow;
        private DevExpress.XtraEditors.LabelControl lblmA2;
        private DevExpress.XtraEditors.LabelControl lblmA3;
        private DevExpress.XtraEditors.RadioGroup rgSrc;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.CheckEdit chkIPEc;
    }
}
