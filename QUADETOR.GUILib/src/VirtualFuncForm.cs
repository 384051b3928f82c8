using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The functions a virtual device's quantities can be computed with (VirtualDeviceForm's
    /// function column), listed for reference. Opened by the (hidden) Edit Functions button.
    /// </summary>
    public class VirtualFuncForm : XtraForm
    {
        public VirtualFuncForm()
        {
            ListBoxControl list = new ListBoxControl();
            SimpleButton bClose = new SimpleButton();
            SuspendLayout();
            list.Dock = DockStyle.Fill;
            list.Items.AddRange(new object[] { "Sum", "Avg", "Max" });
            bClose.Text = global::Resources.GlobalTR.Close;
            bClose.Dock = DockStyle.Bottom;
            bClose.DialogResult = DialogResult.OK;
            Controls.Add(list);
            Controls.Add(bClose);
            ClientSize = new Size(300, 260);
            Name = "VirtualFuncForm";
            Text = global::Resources.GlobalTR.EditFunctions;
            ResumeLayout(false);
        }
    }
}
