/*
 * Shows an NRCconfig in a property grid that edits it in place. Receive fills it from the device
 * through DeviceManager.GetData, and Set sends it back with SetData. Both buttons do nothing while
 * devM is unset, and a failed send shows an error box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Configuration of an NRC output module (con): mode, external cos φ inputs, outputs, address
    /// and remote baud rate, edited in place. bReceive reads it from the device, bSet writes it.
    /// </summary>
    public class NRCoutput : XtraUserControl
    {
        NRCconfig _con;
        public SmpIdentify ident;
        public DeviceManager devM;
        public SimpleButton bSet;
        public SimpleButton bReceive;
        PropertyGrid grid;

        public NRCoutput()
        {
            InitializeComponent();
        }

        public NRCconfig con
        {
            get { return _con; }
            // Also rebinds the grid, so a received object replaces what is shown and further edits
            // go into it.
            set
            {
                _con = value;
                grid.SelectedObject = value;
            }
        }

        void bReceive_Click(object sender, EventArgs e)
        {
            if (devM == null)
                return;
            NRCconfig c = devM.GetData<NRCconfig>();
            // A null answer keeps the current object and its edits.
            if (c != null)
                con = c;
        }

        void bSet_Click(object sender, EventArgs e)
        {
            if (devM == null || _con == null)
                return;
            if (!devM.SetData(_con))
                AdvancedMessageBox.Show(global::Resources.GlobalTR.OperationFail, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        void InitializeComponent()
        {
            grid = new PropertyGrid();
            bSet = new SimpleButton();
            bReceive = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            bReceive.Text = global::Resources.GlobalTR.Receive;
            bReceive.Location = new Point(4, 4);
            bReceive.Click += bReceive_Click;
            bSet.Text = global::Resources.GlobalTR.Set;
            bSet.Location = new Point(90, 4);
            bSet.Click += bSet_Click;
            buttons.Controls.Add(bReceive);
            buttons.Controls.Add(bSet);
            Controls.Add(grid);
            Controls.Add(buttons);
            Name = "NRCoutput";
            Size = new Size(400, 300);
            ResumeLayout(false);
        }
    }
}
