/*
 * Builds a fixed-size modal dialog with one URL text box and OK / Cancel buttons. The caller reads
 * TB_Url.Text once ShowDialog returns OK. The form does not check the text; Devices_Form parses it
 * afterwards and reports an invalid one in its status bar.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Client.Resources;

namespace Client
{
    /// <summary>
    /// Add / edit a device of the service's list: its URL as the suite writes it
    /// (tcp://ip:port/addr[/timeout/timeout], com://comN:baud/addr/..., optional -PACKED:size$ prefix).
    /// </summary>
    public class DeviceUrlForm : XtraForm
    {
        public TextBox TB_Url;
        public Button BTN_OK;
        public Button BTN_Cancel;

        public DeviceUrlForm(string title, string url)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 96);
            var label = new Label { Text = Translation.DeviceUrl + ":", Location = new Point(10, 12), AutoSize = true };
            // A null url, as when adding a device, starts the box with a TCP example rather than
            // leaving it empty.
            TB_Url = new TextBox { Location = new Point(10, 32), Size = new Size(400, 22), Text = url ?? "tcp://127.0.0.1:5700/1", Name = "TB_Url" };
            BTN_OK = new Button { Text = global::Resources.GlobalTR.OK, DialogResult = DialogResult.OK, Location = new Point(224, 62), Size = new Size(90, 26), Name = "BTN_OK" };
            BTN_Cancel = new Button { Text = global::Resources.GlobalTR.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(320, 62), Size = new Size(90, 26) };
            Controls.AddRange(new Control[] { label, TB_Url, BTN_OK, BTN_Cancel });
            // Enter presses OK and Esc presses Cancel. Each button's DialogResult closes the modal
            // form with that result.
            AcceptButton = BTN_OK;
            CancelButton = BTN_Cancel;
        }
    }
}
