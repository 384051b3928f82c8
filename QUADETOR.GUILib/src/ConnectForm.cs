using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Lib;
using Resources;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Asks for a device: where it is (the connection panel) and, for devices with users, the user
    /// name and PIN. Connect fills deviceUrl, LogedUserName, LogedUserPin and ConnectClick and
    /// closes; Stop or closing the window leaves deviceUrl as it was (the dashboards clear it first
    /// and read null as cancelled). The address shown at start is the one last connected to.
    /// </summary>
    public class ConnectForm : XtraForm
    {
        public DeviceUrl deviceUrl;
        public string LogedUserName = "";
        /// <summary>The device login PIN: the first four bytes (little-endian) of MD5(user name + PIN text).</summary>
        public uint LogedUserPin;
        /// <summary>True when the dialog was closed by Connect.</summary>
        public bool ConnectClick;

        public readonly ConnectionPanel panel;
        public readonly TextEdit tUser;
        public readonly TextEdit tPin;

        public ConnectForm()
        {
            Text = GlobalTR.Connect;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            panel = new ConnectionPanel() { Location = new Point(8, 8) };
            string last = Zapamatuj.ReadReg("ConnectionPanel_Url", "");
            if (!string.IsNullOrEmpty(last))
            {
                try { panel.SetGuiByDeviceUrl(new DeviceUrl(last)); }
                catch (Exception ex) { Zapamatuj.LogException(ex); }
            }
            LabelControl lUser = new LabelControl() { Text = GlobalTR.UserName + ":", Location = new Point(12, 106) };
            tUser = new TextEdit() { Location = new Point(110, 102), Width = 150 };
            LabelControl lPin = new LabelControl() { Text = GlobalTR.Pin + ":", Location = new Point(280, 106) };
            tPin = new TextEdit() { Location = new Point(340, 102), Width = 100 };
            tPin.Properties.PasswordChar = '*';
            Controls.AddRange(new Control[] { panel, lUser, tUser, lPin, tPin });
            ClientSize = new Size(panel.Width + 16, 140);
            panel.Connect += panel_Connect;
            panel.Stop += delegate { DialogResult = DialogResult.Cancel; };
        }

        /// <summary>Shows url (and keeps it as the answer until another is chosen).</summary>
        public void SetUrl(DeviceUrl url)
        {
            deviceUrl = url;
            panel.SetGuiByDeviceUrl(url);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ConnectClick = false;
            tUser.Text = LogedUserName;
        }

        private void panel_Connect(object sender, EventArgs e)
        {
            deviceUrl = panel.CreateDeviceUrl(true);
            LogedUserName = tUser.Text ?? "";
            if (!string.IsNullOrEmpty(tPin.Text))
            {
                byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(LogedUserName + tPin.Text));
                LogedUserPin = (uint)hash[0] + ((uint)hash[1] << 8) + ((uint)hash[2] << 16) + ((uint)hash[3] << 24);
            }
            ConnectClick = true;
            DialogResult = DialogResult.OK;
        }
    }
}
