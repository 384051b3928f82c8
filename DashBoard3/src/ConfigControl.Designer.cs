namespace DashBoard3
{
    partial class ConfigControl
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
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions2 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions3 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions4 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions5 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            this.gcConfig = new DevExpress.XtraEditors.GroupControl();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.cUNI = new QUADETOR.GUILib.ConfigControlInternal();
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gcConfig)).BeginInit();
            this.gcConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcConfig
            // 
            this.gcConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gcConfig.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 17F, System.Drawing.FontStyle.Bold);
            this.gcConfig.AppearanceCaption.Options.UseFont = true;
            this.gcConfig.ButtonInterval = 15;
            this.gcConfig.Controls.Add(this.progressPanel1);
            this.gcConfig.Controls.Add(this.cUNI);
            buttonImageOptions1.ImageUri.Uri = "Edit";
            buttonImageOptions2.ImageUri.Uri = "Save";
            buttonImageOptions3.ImageUri.Uri = "Up";
            buttonImageOptions4.ImageUri.Uri = "Forward";
            buttonImageOptions5.ImageUri.Uri = "Backward";
            this.gcConfig.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("", true, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.CheckButton, "All / Changed", -1, true, null, true, false, true, "Check", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("", true, buttonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Save", -1, true, null, true, false, true, "Save", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("", true, buttonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Load", -1, true, null, true, false, true, "Load", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("", true, buttonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Send", -1, true, null, true, false, true, "Send", -1),
            new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton("", true, buttonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Receive", -1, true, null, true, false, true, "Receive", -1)});
            this.gcConfig.CustomHeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.gcConfig.Location = new System.Drawing.Point(3, 1);
            this.gcConfig.Name = "gcConfig";
            this.gcConfig.Size = new System.Drawing.Size(904, 465);
            this.gcConfig.TabIndex = 5;
            this.gcConfig.Text = "Config";
            this.gcConfig.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.groupControl1_CustomButtonClick);
            this.gcConfig.CustomButtonUnchecked += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.groupControl1_CustomButtonUnchecked);
            this.gcConfig.CustomButtonChecked += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.groupControl1_CustomButtonChecked);
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.Appearance.Options.UseForeColor = true;
            this.progressPanel1.Caption = "Receiving Configuration";
            this.progressPanel1.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanel1.Description = "Please Wait";
            this.progressPanel1.Location = new System.Drawing.Point(653, 48);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(246, 66);
            this.progressPanel1.TabIndex = 6;
            this.progressPanel1.Text = "Text";
            this.progressPanel1.Click += new System.EventHandler(this.progressPanel1_Click);
            // 
            // cUNI
            // 
            this.cUNI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.cUNI.Location = new System.Drawing.Point(3, 48);
            this.cUNI.Name = "cUNI";
            this.cUNI.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
            this.cUNI.Size = new System.Drawing.Size(900, 414);
            this.cUNI.TabIndex = 0;
            // 
            // ConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.gcConfig);
            this.Name = "ConfigControl";
            this.Size = new System.Drawing.Size(910, 468);
            this.SizeChanged += new System.EventHandler(this.ConfigControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gcConfig)).EndInit();
            this.gcConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.GroupControl gcConfig;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
        private QUADETOR.GUILib.ConfigControlInternal cUNI;
    }
}
