using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Client
{
    /// <summary>
    /// A dialog showing one object of a request or an answer in a property grid (device status,
    /// device time, an operation's settings, the SMTP and e-mail group settings), with OK and Cancel.
    /// </summary>
    public class PropertiesForm : XtraForm
    {
        public PropertyGrid PG_Properties;
        public Button BTN_OK;
        public Button BTN_Cancel;

        public PropertiesForm(string title, object shown, bool editable)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 520);
            ShowInTaskbar = false;
            PG_Properties = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = shown, HelpVisible = false, ToolbarVisible = false, Name = "PG_Properties" };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            BTN_OK = new Button { Text = global::Resources.GlobalTR.OK, DialogResult = DialogResult.OK, Size = new Size(90, 26), Location = new Point(262, 5), Name = "BTN_OK" };
            BTN_Cancel = new Button { Text = global::Resources.GlobalTR.Cancel, DialogResult = DialogResult.Cancel, Size = new Size(90, 26), Location = new Point(360, 5), Name = "BTN_Cancel" };
            BTN_OK.Visible = editable;
            if (!editable)
                BTN_Cancel.Text = global::Resources.GlobalTR.Close;
            bottom.Controls.Add(BTN_OK);
            bottom.Controls.Add(BTN_Cancel);
            Controls.Add(PG_Properties);
            Controls.Add(bottom);
            AcceptButton = BTN_OK;
            CancelButton = BTN_Cancel;
        }
    }
}
