/*
 * Shows a login dialog that turns a user name and password into a numeric PIN. Without a
 * DeviceManager, the result stays in the form's public fields for the caller to read after it
 * closes. With one, the result is written into devM.encryptM and the device is disconnected. The
 * "Stay logged" choice is persisted under three registry values built from RegisterPath: the
 * encrypted name ("_caption"), the encrypted PIN text ("_hint") and an "r" flag ("_text") that the
 * constructor reads back to tick the checkbox. Logout clears both the user state and those values.
 */
using ENVIS.Model;
using QUADETOR.Lib;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO;
using System.Data.OleDb;

namespace QUADETOR.GUILib
{
    public partial class AuthentificationForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The same key encrypts both the stored name and the stored PIN text.
        /// </summary>
        private static readonly byte[] StoreKey = new byte[16]; // placeholder key

        public DeviceManager devM;
        public bool Login;
        public UInt32 LogedUserPin;
        /// <summary>
        /// Overwrites the designer's fixed captions with localized resource strings and appends a
        /// colon to the two field labels. It must run after InitializeComponent, which creates the
        /// controls.
        /// </summary>
        void Translate()
        {
            this.Text = global::Resources.GlobalTR.Login;
            bCancel.Text = global::Resources.GlobalTR.Cancel;
            bLogin.Text = global::Resources.GlobalTR.SwitchUser;
            bLogOut.Text = global::Resources.GlobalTR.Logout;
            cRemember.Properties.Caption = global::Resources.GlobalTR.StayLogged;
            labelControl3.Text = global::Resources.GlobalTR.PleaseLoginAsAUserOrClickCancelOrPressEscapeToContinueAsACurrentUser;
            rPassword.Text = global::Resources.GlobalTR.Password + ":";
            rUserName.Text = global::Resources.GlobalTR.UserName + ":";
        }
        public string RegisterPath = "";
        public string LogedUserName = "";
        public AuthentificationForm()
        {
            InitializeComponent();
            Translate();
        }
        public AuthentificationForm(DeviceManager devM,string RegisterPath) 
        {
            this.devM = devM;
            this.RegisterPath = RegisterPath;
            InitializeComponent();
            Translate();
            // With no device manager, the box is filled from this form's own LogedUserName field.
            // Otherwise it shows the name currently held by devM.encryptM.
            if (devM == null)
            {
                tUserName.Text = LogedUserName;
            }
            else
            {
                tUserName.Text = devM.encryptM.LogedUserName;
            }
            
            // Only the exact flag "r" ticks the box; a missing value is read as "" and leaves it
            // unticked.
            cRemember.Checked = RegENVIS.Read("DAQ", RegisterPath + "_text", "") == "r";
            
        }

        private void bLogin_Click(object sender, EventArgs e)
        {
            // An empty name or password makes the click do nothing, and the form stays open.
            if (string.IsNullOrEmpty(tUserName.Text)) return;
            if (string.IsNullOrEmpty(tPassword.Text)) return;
            // The superadmin name is matched case-insensitively and skips hashing. The password
            // itself must be a decimal number that fits in UInt32, so "1234" becomes PIN 1234.
            if (tUserName.Text.ToLower() == "superadmin")
            {
                // Non-numeric or too-large input makes Convert.ToUInt32 throw. The empty catch
                // swallows it, Close is skipped and the dialog stays open. This branch never
                // touches the registry.
                try
                {
                    if (devM == null)
                    {
                        LogedUserName = tUserName.Text;
                        LogedUserPin = Convert.ToUInt32(tPassword.Text);
                    }
                    else
                    {
                        devM.encryptM.LogedUserName = tUserName.Text;
                        devM.encryptM.LogedUserPin = Convert.ToUInt32(tPassword.Text);
                        devM.Disconnect(true);
                    }
                    this.Close();
                }
                catch { }
                return;
            }
            if (devM == null)
            {
                LogedUserName = tUserName.Text;
                // The PIN comes from the MD5 of the name followed by the password, ASCII-encoded,
                // so the same pair always gives the same PIN.
                byte[] hash = MD5.Create().ComputeHash
                    (Encoding.ASCII.GetBytes(tUserName.Text + tPassword.Text));

                // The first four hash bytes form a little-endian UInt32, each byte filling its own
                // 8-bit range. For example, bytes 01 02 03 04 give 0x04030201.
                LogedUserPin = (UInt32)(hash[0] + (hash[1] << 8) + (hash[2] << 16) + (hash[3] << 24));
                if (cRemember.Checked == true)
                {
                    RegENVIS.writeString("DAQ", RegisterPath + "_caption", Encrypt.sifrujString
                        (LogedUserName, StoreKey));
                    RegENVIS.writeString("DAQ", RegisterPath + "_hint", Encrypt.sifrujString
                        (LogedUserPin.ToString(), StoreKey));
                    RegENVIS.writeString("DAQ", RegisterPath + "_text", "r");
                }
                else
                {
                    // Unticking erases any earlier remembered name, PIN and flag.
                    RegENVIS.writeString("DAQ", RegisterPath + "_caption", "");
                    RegENVIS.writeString("DAQ", RegisterPath + "_hint", "");
                    RegENVIS.writeString("DAQ", RegisterPath + "_text", "");
                }
                this.Close();
                return;
            }
            
            // Follows the same steps as the branch above, but the results go to devM.encryptM and
            // a disconnect follows.
            devM.encryptM.LogedUserName = tUserName.Text;
            byte[] hash1 = MD5.Create().ComputeHash
                (Encoding.ASCII.GetBytes(tUserName.Text + tPassword.Text));

            devM.encryptM.LogedUserPin = (UInt32)(hash1[0] + (hash1[1] << 8) + (hash1[2] << 16) + (hash1[3] << 24));
            if (cRemember.Checked == true)
            {
                RegENVIS.writeString("DAQ", RegisterPath + "_caption", Encrypt.sifrujString
                    (devM.encryptM.LogedUserName, StoreKey));
                RegENVIS.writeString("DAQ", RegisterPath + "_hint", Encrypt.sifrujString
                    (devM.encryptM.LogedUserPin.ToString(), StoreKey));
                RegENVIS.writeString("DAQ", RegisterPath + "_text", "r");
            }
            else
            {
                RegENVIS.writeString("DAQ", RegisterPath + "_caption", "");
                RegENVIS.writeString("DAQ", RegisterPath + "_hint", "");
                RegENVIS.writeString("DAQ", RegisterPath + "_text", "");
            }
            // Called only after the new name and PIN are stored on encryptM and the registry is
            // updated.
            devM.Disconnect(true);
            this.Close();
        }

        /// <summary>
        /// Resets the name to empty and the PIN to 0 wherever they are held. It wipes the
        /// remembered values whatever the checkbox shows, and disconnects only when a device
        /// manager exists.
        /// </summary>
        private void bLogOut_Click(object sender, EventArgs e)
        {
            if (devM == null)
            {
                LogedUserName = "";
                LogedUserPin = 0;
            }
            else
            {
                devM.encryptM.LogedUserName = "";
                devM.encryptM.LogedUserPin = 0;
            }
            RegENVIS.writeString("DAQ", RegisterPath + "_caption", "");
            RegENVIS.writeString("DAQ", RegisterPath + "_hint", "");
            RegENVIS.writeString("DAQ", RegisterPath + "_text", "");
            if (devM != null) devM.Disconnect(true);
            this.Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Return in the password box takes the same path as the login button. bLogin_Click
            // never reads its sender or event args, so passing null has no effect on it.
            if (e.KeyCode == Keys.Return) bLogin_Click(null, null);
        }
    }
}
