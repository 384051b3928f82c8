namespace QUADETOR.GUILib
{
    partial class AuthentificationForm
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
            this.tUserName = new DevExpress.XtraEditors.TextEdit();
            this.tPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.rUserName = new DevExpress.XtraEditors.LabelControl();
            this.rPassword = new DevExpress.XtraEditors.LabelControl();
            this.bLogin = new DevExpress.XtraEditors.SimpleButton();
            this.bCancel = new DevExpress.XtraEditors.SimpleButton();
            this.bLogOut = new DevExpress.XtraEditors.SimpleButton();
            this.cRemember = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRemember.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tUserName
            // 
            this.tUserName.Location = new System.Drawing.Point(130, 45);
            this.tUserName.Name = "tUserName";
            this.tUserName.Size = new System.Drawing.Size(138, 20);
            this.tUserName.TabIndex = 0;
            // 
            // tPassword
            // 
            this.tPassword.EditValue = "";
            this.tPassword.Location = new System.Drawing.Point(130, 71);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.PasswordChar = '•';
            this.tPassword.Size = new System.Drawing.Size(138, 20);
            this.tPassword.TabIndex = 1;
            this.tPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tPassword_KeyUp);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(12, 12);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(360, 27);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Please login as a user or click Cancel or press Escape to continue as a current user.";
            // 
            // rUserName
            // 
            this.rUserName.Appearance.Options.UseTextOptions = true;
            this.rUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.rUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.rUserName.Location = new System.Drawing.Point(12, 48);
            this.rUserName.Name = "rUserName";
            this.rUserName.Size = new System.Drawing.Size(112, 13);
            this.rUserName.TabIndex = 5;
            this.rUserName.Text = "User Name:";
            // 
            // rPassword
            // 
            this.rPassword.Appearance.Options.UseTextOptions = true;
            this.rPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.rPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.rPassword.Location = new System.Drawing.Point(12, 74);
            this.rPassword.Name = "rPassword";
            this.rPassword.Size = new System.Drawing.Size(112, 13);
            this.rPassword.TabIndex = 6;
            this.rPassword.Text = "Password:";
            // 
            // bLogin
            // 
            this.bLogin.Location = new System.Drawing.Point(274, 45);
            this.bLogin.Name = "bLogin";
            this.bLogin.Size = new System.Drawing.Size(98, 46);
            this.bLogin.TabIndex = 2;
            this.bLogin.Text = "Switch User";
            this.bLogin.Click += new System.EventHandler(this.bLogin_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(193, 97);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Cancel";
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bLogOut
            // 
            this.bLogOut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bLogOut.Location = new System.Drawing.Point(274, 97);
            this.bLogOut.Name = "bLogOut";
            this.bLogOut.Size = new System.Drawing.Size(98, 23);
            this.bLogOut.TabIndex = 7;
            this.bLogOut.Text = "Logout";
            this.bLogOut.Click += new System.EventHandler(this.bLogOut_Click);
            // 
            // cRemember
            // 
            this.cRemember.Location = new System.Drawing.Point(12, 99);
            this.cRemember.Name = "cRemember";
            this.cRemember.Properties.Caption = "Stay logged";
            this.cRemember.Size = new System.Drawing.Size(175, 19);
            this.cRemember.TabIndex = 8;
            // 
            // AuthentificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(382, 127);
            this.Controls.Add(this.cRemember);
            this.Controls.Add(this.bLogOut);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bLogin);
            this.Controls.Add(this.rPassword);
            this.Controls.Add(this.rUserName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.tPassword);
            this.Controls.Add(this.tUserName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AuthentificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Login";
            ((System.ComponentModel.ISupportInitialize)(this.tUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRemember.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.TextEdit tUserName;
        private DevExpress.XtraEditors.TextEdit tPassword;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl rUserName;
        private DevExpress.XtraEditors.LabelControl rPassword;
        private DevExpress.XtraEditors.SimpleButton bLogin;
        private DevExpress.XtraEditors.SimpleButton bCancel;
        private DevExpress.XtraEditors.SimpleButton bLogOut;
        private DevExpress.XtraEditors.CheckEdit cRemember;
    }
}
