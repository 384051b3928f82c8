/*
 * Shows a dialog that gets a 32-byte pre-shared key for one device UID. The key can be derived
 * from a password and salt, loaded from an INI file, or typed in as Base64. The dialog can also
 * export every stored key to an INI file. Callers run Setuid before showing the form, so the
 * title, the default salt, the INI section and the credential entry all use that UID. Every route
 * ends with Base64 text in tKey, and only bUsePSK_Click checks it. That method stores the key
 * permanently or as a temporary key, then sets UsePSK, EmptyPSK, PSK and useTemp for the caller to
 * read after the form closes.
 */
using System;

using System.Windows.Forms;

using DevExpress.XtraEditors;
using System.Text;
using System.Security.Cryptography;
using log4net;


namespace QUADETOR.GUILib
{
    public partial class EncryptionForm : DevExpress.XtraEditors.XtraForm
    {

        public static readonly ILog log = LogManager.GetLogger(typeof(EncryptionForm));

        /// <summary>
        /// Overwrites the designer's English texts with localized resource strings. Both
        /// constructors call it after InitializeComponent, because the controls are null until
        /// then.
        /// </summary>
        private void Translate()
        {
            this.Text = global::Resources.GlobalTR.Encryption;
            bCancel.Text = global::Resources.GlobalTR.Cancel;
            bDefaultSalt.Text = global::Resources.GlobalTR.Default + " (UID)";
            bExport.Text = global::Resources.GlobalTR.Export;
            bGenerate.Text = global::Resources.GlobalTR.Generate;
            bLoad.Text = global::Resources.GlobalTR.Load;
            bUsePSK.Text = global::Resources.GlobalTR.UsePSK;
            lCaption.Text = global::Resources.GlobalTR.PSKWasNotFoundOrIsInvalidEnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKF85F4F0;
            lKeyFile.Text = global::Resources.GlobalTR.File + ":";
            lKeyFileExport.Text = global::Resources.GlobalTR.File + ":";
            lPassword.Text = global::Resources.GlobalTR.Password + ":";
            lSalt.Text = global::Resources.GlobalTR.Salt + ":";
            xtraTabPage1.Text = global::Resources.GlobalTR.Password;
            xtraTabPage2.Text = global::Resources.GlobalTR.FromFile;
            xtraTabPage3.Text = global::Resources.GlobalTR.ExportAllPSKToFile; 
            cSaveKey.Text = global::Resources.GlobalTR.SavePSKToWindowsCredentialsForAutomaticFutureConnections;
        }

        /// <summary>
        /// Null when the parameterless constructor is used. bUsePSK_Click reads it only when config
        /// is false, so that constructor fits config mode.
        /// </summary>
        public QUADETOR.Lib.DeviceManager devM;
        public bool UsePSK;
        public bool EmptyPSK;
        public byte[] PSK;
        public bool config;
        public bool useTemp;
        public string uidt = "";

        public EncryptionForm()
        {
            InitializeComponent();

            Translate();
        }

        public EncryptionForm(QUADETOR.Lib.DeviceManager devM)
        {
            this.devM = devM;

            InitializeComponent();

            Translate();
        }

        /// <summary>
        /// Stores the UID used as the default salt, the INI section name and the credential key.
        /// When config is true, the caption changes, an empty key is accepted, and devM is never
        /// touched.
        /// </summary>
        public void Setuid(string _uidt, bool config)
        {
            uidt = _uidt;
            this.Text = global::Resources.GlobalTR.EncryptionForUID + ": " + uidt;
            tSalt.Text = uidt;

            this.config = config; 

            if (config)
            {
                lCaption.Text = global::Resources.GlobalTR.EnterThePasswordSelectTheFileWithValidKeyOrEnterThePSKManually;
            }
        }

        private void bDefaultSalt_Click(object sender, EventArgs e)
        {
            tSalt.Text = uidt;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Derives the key with PBKDF2 through Rfc2898DeriveBytes: 100000 iterations and 32 output
        /// bytes (256 bits), which Base64-encode to 44 characters. The class rejects salts shorter
        /// than 8 bytes, so an empty salt raises an exception, and the message box shows it.
        /// </summary>
        private void bGenerate_Click(object sender, EventArgs e)
        {
            byte[] PSK;
            try
            {
                PSK = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(tPassword.Text), Encoding.UTF8.GetBytes(tSalt.Text), 100000).GetBytes(32);
            }
            catch (Exception ex)
            {
                UserMessage("Key derivation problem", ex.Message.ToString());
                return;
            }

            tKey.Text = Convert.ToBase64String(PSK);
        }
           
        /// <summary>
        /// In config mode an empty key box means "no key". The caller then sees UsePSK true,
        /// EmptyPSK true and PSK null.
        /// </summary>
        private void bUsePSK_Click(object sender, EventArgs e)
        { 
            if(config && string.IsNullOrEmpty(tKey.Text))
            {
                UsePSK = true;
                EmptyPSK = true;
                PSK = null;
                Close();
                return;
            }

            byte[] pska;
            try
            {
                // Invalid Base64 throws a FormatException. A valid string must decode to exactly
                // 32 bytes; a 44-character string ending in one '=' does. All checks run before
                // anything is stored, so a rejected key is never saved.
                pska = Convert.FromBase64String(tKey.Text);
                if (pska.Length != 32)
                {
                    UserMessage("Bad key length", "PSK length have to be 256 bits long in Base-64 encoding.");
                    return;
                }
            }
            catch (Exception ex)
            {
                UserMessage("Conversion problem", ex.Message.ToString());
                return;
            }
            // Checked writes the Base64 text to the credential store and clears any temporary key
            // on the device manager. Unchecked keeps the decoded bytes only as a temporary key for
            // this UID. In config mode neither branch touches devM, and only useTemp records the
            // choice.
            if (cSaveKey.Checked)
            {
                if(!config) devM.encryptM.tempKey = null;
                QUADETOR.Lib.PSKManager.pskmanager.WritePSK(uidt, tKey.Text);
                useTemp = false;
            }
            else
            {
                if (!config) devM.encryptM.AddTempKey(uidt, pska);
                useTemp = true;
            }
            UsePSK = true;
            EmptyPSK = false;
            PSK = pska;

            Close();
        }

        /// <summary>
        /// Reads the "PSK" value from the section named after the UID. The text is copied into tKey
        /// unchecked; its length and encoding are tested only when Use PSK is pressed.
        /// </summary>
        private void bLoad_Click(object sender, EventArgs e)
        {
            try
            {
               QUADETOR.Lib.TINI keyFile = new QUADETOR.Lib.TINI(beKeyFile.Text);
               var psk = keyFile.ReadString(uidt, "PSK", ""); 
               if(string.IsNullOrEmpty(psk))
                {
                    UserMessage(global::Resources.GlobalTR.KeyNotFound, string.Format(global::Resources.GlobalTR.PSKForUID0WasNotFoundInSelectedFile, uidt));
                    return;
                }
               tKey.Text = psk;
            }
            catch (Exception ex)
            {
                UserMessage(global::Resources.GlobalTR.ProblematicFile, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Writes each (UID, key) pair from the credential store as section UID, key "PSK", then
        /// saves the file once after the loop. Any failure goes to the message box.
        /// </summary>
        private void bExport_Click(object sender, EventArgs e)
        {
            try
            {
                var keyFile = new QUADETOR.Lib.TINI(beKeyFileExport.Text);
                foreach (var tuppleSK in QUADETOR.Lib.PSKManager.pskmanager.ReadAllPSK())
                {
                    keyFile.WriteString(tuppleSK.Item1, "PSK", tuppleSK.Item2);
                } 
                keyFile.Save();
            }
            catch (Exception ex)
            {
                UserMessage(global::Resources.GlobalTR.ProblematicFile, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Every warning in the form goes through here as a modal box owned by this form.
        /// </summary>
        private void UserMessage(string caption, string text)
        {
            AdvancedMessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }


        private void beKeyFile_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            try
            {
                // GetDirectoryName throws on a malformed path. The empty catch then leaves the
                // dialog's default folder in place.
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(beKeyFile.Text);
            }
            catch { /* ignored */}
            openFileDialog1.DefaultExt = "ini";
            openFileDialog1.Filter = "*.ini | *.ini";
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                openFileDialog1.Dispose();
                return;
            }

            // The path is stored only on OK, and the dialog is disposed on both exit paths.
            beKeyFile.Text = openFileDialog1.FileName;
            openFileDialog1.Dispose();
        }

        private void beKeyFileExport_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Same pattern as beKeyFile_ButtonPressed, but with a save dialog, so the user can
            // name a file that doesn't exist yet.
            var openFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            try
            {
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(beKeyFileExport.Text);
            }
            catch { /* ignored */}
            openFileDialog1.DefaultExt = "ini";
            openFileDialog1.Filter = "*.ini | *.ini";
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                openFileDialog1.Dispose();
                return;
            }

            beKeyFileExport.Text = openFileDialog1.FileName;
            openFileDialog1.Dispose();
        }

        private void cSaveKey_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    // Right-click opens the parent folder of the path held in the checkbox's
                    // ToolTip text. If that text is not a usable path, the exception is logged
                    // instead of shown.
                    System.Diagnostics.Process.Start(System.IO.Directory.GetParent(cSaveKey.ToolTip.ToString()).FullName);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

    }
}
