/*
 * Collects a login name and, for a non-Windows login, a password typed twice, and on OK builds a
 * SetupForm.Login that the caller reads from Login after the dialog closes. The first constructor
 * checks a new name against the given list. The second fills a fixed name, locks the Windows box
 * and passes an empty list, so it skips the duplicate check. Checking Windows disables both
 * password boxes and may prefill the machine prefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Resources;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Dialog for a new SQL-server login (Windows account DOMAIN\name or SQL login with a
    /// password) or for a new password of an existing login. Login holds the result after OK.
    /// </summary>
    public class CreateLoginForm : XtraForm
    {
        public SetupForm.Login Login;
        /// <summary>
        /// Compared case-insensitively in bOK_Click; the second constructor gives an empty list, so
        /// this is never null.
        /// </summary>
        List<SetupForm.Login> existing;
        string machineName;
        TextEdit tName;
        TextEdit tPassword;
        TextEdit tPassword2;
        CheckEdit cWindows;
        SimpleButton bOK;

        /// <summary>A new login; its name must not be in existing.</summary>
        public CreateLoginForm(List<SetupForm.Login> existing, string machineName)
        {
            this.existing = existing;
            this.machineName = machineName;
            InitializeComponent();
            Text = GlobalTR.Add;
        }

        /// <summary>A new password for login name; nameEditable/windows as the dialog opens.</summary>
        public CreateLoginForm(string name, bool nameEditable, bool windows)
        {
            this.existing = new List<SetupForm.Login>();
            InitializeComponent();
            tName.Text = name;
            tName.Properties.ReadOnly = !nameEditable;
            cWindows.Checked = windows;
            // Setting Checked raises cWindows_CheckedChanged, which disables the password boxes
            // for a Windows login; machineName is null here, so the name is never prefilled.
            cWindows.Enabled = false;
        }

        void cWindows_CheckedChanged(object sender, EventArgs e)
        {
            tPassword.Enabled = tPassword2.Enabled = !cWindows.Checked;
            // The prefix is only written into an empty name box; with machineName "SRV" the box
            // shows "SRV\" ready for the account part.
            if (cWindows.Checked && string.IsNullOrEmpty(tName.Text) && !string.IsNullOrEmpty(machineName))
                tName.Text = machineName + "\\";
        }

        void bOK_Click(object sender, EventArgs e)
        {
            string name = tName.Text.Trim();
            // The duplicate check runs only while the name box is editable and ignores case, so
            // "Sa" clashes with "sa"; an empty name and a duplicate both show the same warning.
            if (name.Length == 0 || (tName.Properties.ReadOnly == false && existing.Exists(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase))))
            {
                AdvancedMessageBox.Show(this, GlobalTR.NameCanTBeEmpty, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A Windows login ignores both password boxes.
            if (!cWindows.Checked && tPassword.Text != tPassword2.Text)
            {
                AdvancedMessageBox.Show(this, GlobalTR.ThePasswordAndConfirmPasswordFieldsDoNotMatch, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Login = new SetupForm.Login(name, cWindows.Checked);
            if (!cWindows.Checked)
                Login.Password = tPassword.Text;
            // Setting DialogResult closes the modal dialog; a failed check returns without it, so
            // the dialog stays open.
            DialogResult = DialogResult.OK;
        }

        void InitializeComponent()
        {
            tName = new TextEdit();
            tPassword = new TextEdit();
            tPassword2 = new TextEdit();
            cWindows = new CheckEdit();
            bOK = new SimpleButton();
            SimpleButton bCancel = new SimpleButton();
            LabelControl lName = new LabelControl();
            LabelControl lPassword = new LabelControl();
            SuspendLayout();
            lName.Text = GlobalTR.Name;
            lName.Location = new Point(8, 11);
            tName.Location = new Point(110, 8);
            tName.Width = 220;
            cWindows.Properties.Caption = "Windows";
            cWindows.Location = new Point(110, 34);
            cWindows.CheckedChanged += cWindows_CheckedChanged;
            lPassword.Text = GlobalTR.Password;
            lPassword.Location = new Point(8, 63);
            tPassword.Location = new Point(110, 60);
            tPassword.Width = 220;
            tPassword.Properties.PasswordChar = '*';
            tPassword2.Location = new Point(110, 86);
            tPassword2.Width = 220;
            tPassword2.Properties.PasswordChar = '*';
            bOK.Text = "OK";
            bOK.Location = new Point(110, 118);
            bOK.Click += bOK_Click;
            bCancel.Text = GlobalTR.Cancel;
            bCancel.Location = new Point(200, 118);
            bCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lName, tName, cWindows, lPassword, tPassword, tPassword2, bOK, bCancel });
            AcceptButton = bOK;
            CancelButton = bCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(345, 152);
            Name = "CreateLoginForm";
            ResumeLayout(false);
        }
    }
}
