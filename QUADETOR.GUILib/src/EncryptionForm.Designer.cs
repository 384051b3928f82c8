namespace QUADETOR.GUILib
{
    partial class EncryptionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lCaption = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.bGenerate = new DevExpress.XtraEditors.SimpleButton();
            this.bDefaultSalt = new DevExpress.XtraEditors.SimpleButton();
            this.tPassword = new DevExpress.XtraEditors.TextEdit();
            this.tSalt = new DevExpress.XtraEditors.TextEdit();
            this.lSalt = new DevExpress.XtraEditors.LabelControl();
            this.lPassword = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.beKeyFile = new DevExpress.XtraEditors.ButtonEdit();
            this.bLoad = new DevExpress.XtraEditors.SimpleButton();
            this.lKeyFile = new DevExpress.XtraEditors.LabelControl();
            this.tKey = new DevExpress.XtraEditors.TextEdit();
            this.lKey = new DevExpress.XtraEditors.LabelControl();
            this.cSaveKey = new DevExpress.XtraEditors.CheckEdit();
            this.bUsePSK = new DevExpress.XtraEditors.SimpleButton();
            this.bCancel = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.beKeyFileExport = new DevExpress.XtraEditors.ButtonEdit();
            this.lKeyFileExport = new DevExpress.XtraEditors.LabelControl();
            this.bExport = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSalt.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beKeyFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSaveKey.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beKeyFileExport.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lCaption
            // 
            this.lCaption.Appearance.Options.UseTextOptions = true;
            this.lCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lCaption.Location = new System.Drawing.Point(18, 18);
            this.lCaption.Margin = new System.Windows.Forms.Padding(4);
            this.lCaption.Name = "lCaption";
            this.lCaption.Size = new System.Drawing.Size(879, 57);
            this.lCaption.TabIndex = 4;
            this.lCaption.Text = "PSK was not found or is invalid. Enter the password, select the file with valid " +
    "key or enter the PSK manually.";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(18, 83);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(879, 218);
            this.xtraTabControl1.TabIndex = 5;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.bGenerate);
            this.xtraTabPage1.Controls.Add(this.bDefaultSalt);
            this.xtraTabPage1.Controls.Add(this.tPassword);
            this.xtraTabPage1.Controls.Add(this.tSalt);
            this.xtraTabPage1.Controls.Add(this.lSalt);
            this.xtraTabPage1.Controls.Add(this.lPassword);
            this.xtraTabPage1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(877, 183);
            this.xtraTabPage1.Text = "Password";
            // 
            // bGenerate
            // 
            this.bGenerate.Location = new System.Drawing.Point(364, 123);
            this.bGenerate.Margin = new System.Windows.Forms.Padding(4);
            this.bGenerate.Name = "bGenerate";
            this.bGenerate.Size = new System.Drawing.Size(150, 34);
            this.bGenerate.TabIndex = 5;
            this.bGenerate.Text = "Generate";
            this.bGenerate.Click += new System.EventHandler(this.bGenerate_Click);
            // 
            // bDefaultSalt
            // 
            this.bDefaultSalt.Location = new System.Drawing.Point(624, 70);
            this.bDefaultSalt.Margin = new System.Windows.Forms.Padding(4);
            this.bDefaultSalt.Name = "bDefaultSalt";
            this.bDefaultSalt.Size = new System.Drawing.Size(150, 34);
            this.bDefaultSalt.TabIndex = 4;
            this.bDefaultSalt.Text = "Default (UID)";
            this.bDefaultSalt.Click += new System.EventHandler(this.bDefaultSalt_Click);
            // 
            // tPassword
            // 
            this.tPassword.EditValue = "";
            this.tPassword.Location = new System.Drawing.Point(172, 35);
            this.tPassword.Margin = new System.Windows.Forms.Padding(4);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.PasswordChar = '•';
            this.tPassword.Size = new System.Drawing.Size(442, 26);
            this.tPassword.TabIndex = 3;
            // 
            // tSalt
            // 
            this.tSalt.Location = new System.Drawing.Point(172, 73);
            this.tSalt.Margin = new System.Windows.Forms.Padding(4);
            this.tSalt.Name = "tSalt";
            this.tSalt.Size = new System.Drawing.Size(442, 26);
            this.tSalt.TabIndex = 2;
            // 
            // lSalt
            // 
            this.lSalt.Appearance.Options.UseTextOptions = true;
            this.lSalt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lSalt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lSalt.Location = new System.Drawing.Point(4, 77);
            this.lSalt.Margin = new System.Windows.Forms.Padding(4);
            this.lSalt.Name = "lSalt";
            this.lSalt.Size = new System.Drawing.Size(159, 19);
            this.lSalt.TabIndex = 1;
            this.lSalt.Text = "Salt:";
            // 
            // lPassword
            // 
            this.lPassword.Appearance.Options.UseTextOptions = true;
            this.lPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lPassword.Location = new System.Drawing.Point(4, 39);
            this.lPassword.Margin = new System.Windows.Forms.Padding(4);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(159, 19);
            this.lPassword.TabIndex = 0;
            this.lPassword.Text = "Password:";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.beKeyFile);
            this.xtraTabPage2.Controls.Add(this.bLoad);
            this.xtraTabPage2.Controls.Add(this.lKeyFile);
            this.xtraTabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(877, 183);
            this.xtraTabPage2.Text = "From file";
            // 
            // beKeyFile
            // 
            this.beKeyFile.EditValue = "";
            this.beKeyFile.Location = new System.Drawing.Point(172, 35);
            this.beKeyFile.Margin = new System.Windows.Forms.Padding(4);
            this.beKeyFile.Name = "beKeyFile";
            this.beKeyFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beKeyFile.Size = new System.Drawing.Size(602, 26);
            this.beKeyFile.TabIndex = 121;
            this.beKeyFile.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beKeyFile_ButtonPressed);
            // 
            // bLoad
            // 
            this.bLoad.Location = new System.Drawing.Point(364, 123);
            this.bLoad.Margin = new System.Windows.Forms.Padding(4);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(150, 34);
            this.bLoad.TabIndex = 7;
            this.bLoad.Text = "Load";
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // lKeyFile
            // 
            this.lKeyFile.Appearance.Options.UseTextOptions = true;
            this.lKeyFile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lKeyFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lKeyFile.Location = new System.Drawing.Point(4, 39);
            this.lKeyFile.Margin = new System.Windows.Forms.Padding(4);
            this.lKeyFile.Name = "lKeyFile";
            this.lKeyFile.Size = new System.Drawing.Size(159, 19);
            this.lKeyFile.TabIndex = 6;
            this.lKeyFile.Text = "File:";
            // 
            // tKey
            // 
            this.tKey.Location = new System.Drawing.Point(192, 324);
            this.tKey.Margin = new System.Windows.Forms.Padding(4);
            this.tKey.Name = "tKey";
            this.tKey.Size = new System.Drawing.Size(602, 26);
            this.tKey.TabIndex = 7;
            // 
            // lKey
            // 
            this.lKey.Appearance.Options.UseTextOptions = true;
            this.lKey.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lKey.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lKey.Location = new System.Drawing.Point(24, 329);
            this.lKey.Margin = new System.Windows.Forms.Padding(4);
            this.lKey.Name = "lKey";
            this.lKey.Size = new System.Drawing.Size(159, 19);
            this.lKey.TabIndex = 6;
            this.lKey.Text = "PSK:";
            // 
            // cSaveKey
            // 
            this.cSaveKey.EditValue = true;
            this.cSaveKey.Location = new System.Drawing.Point(192, 362);
            this.cSaveKey.Margin = new System.Windows.Forms.Padding(4);
            this.cSaveKey.Name = "cSaveKey";
            this.cSaveKey.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline);
            this.cSaveKey.Properties.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.cSaveKey.Properties.Appearance.Options.UseFont = true;
            this.cSaveKey.Properties.Appearance.Options.UseForeColor = true;
            this.cSaveKey.Properties.Caption = "Save PSK to Windows Credentials for automatic future connections";
            this.cSaveKey.Size = new System.Drawing.Size(584, 27);
            this.cSaveKey.TabIndex = 8;
            this.cSaveKey.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cSaveKey_MouseDown);
            // 
            // bUsePSK
            // 
            this.bUsePSK.Location = new System.Drawing.Point(464, 411);
            this.bUsePSK.Margin = new System.Windows.Forms.Padding(4);
            this.bUsePSK.Name = "bUsePSK";
            this.bUsePSK.Size = new System.Drawing.Size(150, 34);
            this.bUsePSK.TabIndex = 11;
            this.bUsePSK.Text = "Use PSK";
            this.bUsePSK.Click += new System.EventHandler(this.bUsePSK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(304, 411);
            this.bCancel.Margin = new System.Windows.Forms.Padding(4);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(150, 34);
            this.bCancel.TabIndex = 10;
            this.bCancel.Text = "Cancel";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.bExport);
            this.xtraTabPage3.Controls.Add(this.beKeyFileExport);
            this.xtraTabPage3.Controls.Add(this.lKeyFileExport);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(877, 183);
            this.xtraTabPage3.Text = "Export all PSK to File";
            // 
            // beKeyFileExport
            // 
            this.beKeyFileExport.EditValue = "";
            this.beKeyFileExport.Location = new System.Drawing.Point(172, 35);
            this.beKeyFileExport.Margin = new System.Windows.Forms.Padding(4);
            this.beKeyFileExport.Name = "beKeyFileExport";
            this.beKeyFileExport.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beKeyFileExport.Size = new System.Drawing.Size(602, 26);
            this.beKeyFileExport.TabIndex = 123;
            this.beKeyFileExport.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beKeyFileExport_ButtonPressed);
            // 
            // lKeyFileExport
            // 
            this.lKeyFileExport.Appearance.Options.UseTextOptions = true;
            this.lKeyFileExport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lKeyFileExport.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lKeyFileExport.Location = new System.Drawing.Point(4, 39);
            this.lKeyFileExport.Margin = new System.Windows.Forms.Padding(4);
            this.lKeyFileExport.Name = "lKeyFileExport";
            this.lKeyFileExport.Size = new System.Drawing.Size(159, 19);
            this.lKeyFileExport.TabIndex = 122;
            this.lKeyFileExport.Text = "File:";
            // 
            // bExport
            // 
            this.bExport.Location = new System.Drawing.Point(364, 123);
            this.bExport.Margin = new System.Windows.Forms.Padding(4);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(150, 34);
            this.bExport.TabIndex = 124;
            this.bExport.Text = "Export";
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // EncryptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(915, 462);
            this.Controls.Add(this.bUsePSK);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.cSaveKey);
            this.Controls.Add(this.tKey);
            this.Controls.Add(this.lKey);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.lCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EncryptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Encryption";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSalt.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.beKeyFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSaveKey.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.beKeyFileExport.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lCaption;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.LabelControl lSalt;
        private DevExpress.XtraEditors.LabelControl lPassword;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.SimpleButton bGenerate;
        private DevExpress.XtraEditors.SimpleButton bDefaultSalt;
        private DevExpress.XtraEditors.TextEdit tPassword;
        private DevExpress.XtraEditors.TextEdit tSalt;
        private DevExpress.XtraEditors.SimpleButton bLoad;
        private DevExpress.XtraEditors.LabelControl lKeyFile;
        private DevExpress.XtraEditors.ButtonEdit beKeyFile;
        private DevExpress.XtraEditors.TextEdit tKey;
        private DevExpress.XtraEditors.LabelControl lKey;
        private DevExpress.XtraEditors.CheckEdit cSaveKey;
        private DevExpress.XtraEditors.SimpleButton bUsePSK;
        private DevExpress.XtraEditors.SimpleButton bCancel;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraEditors.SimpleButton bExport;
        private DevExpress.XtraEditors.ButtonEdit beKeyFileExport;
        private DevExpress.XtraEditors.LabelControl lKeyFileExport;
    }
}
