/*
 * A user control that lists devices in a grid, with an auto-hiding left "Filter" dock panel and a
 * right-click column header menu for showing or hiding columns. The constructor builds the
 * designer controls, swaps in localized texts, styles the rows and then builds one menu item per
 * grid column. Each menu item carries its column's Name, and ShowHideColumn and
 * DeviceTable_MouseUp both rely on that to find the matching column. ShowHideLabel can be called
 * from any thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ENVIS.Model;
using log4net;
using Resources;

namespace Client.Panels
{
    /// <summary>
    /// ToString returns Text, so a list control holding these items shows Text, while Tag can carry
    /// any attached object.
    /// </summary>
    public class MyChkItem
    {
        public string Text { get; set; }
        public Object Tag { get; set; }

        public override string ToString() { return Text; }
        public MyChkItem(string txt) { Text = txt; }
    }

    public partial class DeviceTablePanel : UserControl
    {
        public static readonly ILog log = LogManager.GetLogger(typeof (DeviceTablePanel));

        #region Translate
        /// <summary>
        /// Clears and refills the group-by choices, so any earlier selection is lost; the
        /// constructor sets the selection again afterwards.
        /// </summary>
        private void Translate()
        {
            CB_GroupBy.Items.Clear();

            CB_GroupBy.Items.AddRange(new object[] {
                GlobalTR.ShowAll,
                GlobalTR.ShowByMeasureName,
                GlobalTR.ShowByLocation,
                GlobalTR.ShowByDeviceType,
                GlobalTR.ShowByObject});
            ConnTO.HeaderText = GlobalTR.ConnnectionTimeOut;
            DeviceAddr.HeaderText = GlobalTR.DeviceAddress;
            DeviceID.HeaderText = GlobalTR.ID;
            DeviceLoc.HeaderText = GlobalTR.DeviceLocation;
            DevNo.HeaderText = GlobalTR.DevNo;
            DevNo.ToolTipText = GlobalTR.DeviceNumber;
            DevType.HeaderText = GlobalTR.DeviceType;
            dockPanel1.Text = GlobalTR.Filter;
            DownRate.HeaderText = GlobalTR.SuccRate;
            DownRate.ToolTipText = GlobalTR.DownloadSuccessRate;
            ErrCode.HeaderText = GlobalTR.Status;
            LBL_DevicesInfoLabel.Text = GlobalTR.AllInstrumentsWereFiltered;
            Lic.HeaderText = GlobalTR.License;
            mName.HeaderText = GlobalTR.MeasureName;
            Object.HeaderText = GlobalTR.Object;
            OpStat.HeaderText = GlobalTR.OperStatus;
            OpStat.ToolTipText = GlobalTR.StatusOfOperations;
            PacketSize.HeaderText =GlobalTR.PacketSize;
            RWTO.HeaderText = GlobalTR.RWTimeout;
            Speed.HeaderText = GlobalTR.PortSpeed;
            SucDown.HeaderText = GlobalTR.SuccDownloads;
            SucDown.ToolTipText = GlobalTR.SuccessfulDownloads;
            TotDown.HeaderText = GlobalTR.TotDown_TotalDownloads;
            TotDown.ToolTipText = GlobalTR.TotalDownloads;
        }
        #endregion

        private ContextMenuStrip DeviceTableHeaderContextMenu = new ContextMenuStrip();

        public DeviceTablePanel()
        {
            InitializeComponent();
            this.Translate();

            // Must come after Translate, which emptied the list. Setting it raises
            // CB_GroupBy_SelectedIndexChanged, which replaces the "Filter" caption that Translate
            // gave the dock panel with the first choice's text.
            CB_GroupBy.SelectedIndex = 0;
            
            // Each foreground is the RGB complement of its background: (245,245,255) gives
            // (10,10,0).
            DeviceTable.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(245, 245, 255);
            DeviceTable.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(
                255 - DeviceTable.DefaultCellStyle.BackColor.R,
                255 - DeviceTable.DefaultCellStyle.BackColor.G,
                255 - DeviceTable.DefaultCellStyle.BackColor.B);
            // Alternate rows use (235,235,255), so their text becomes (20,20,0).
            DeviceTable.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(235, 235, 255);
            DeviceTable.AlternatingRowsDefaultCellStyle.ForeColor = Color.FromArgb(
                255 - DeviceTable.AlternatingRowsDefaultCellStyle.BackColor.R,
                255 - DeviceTable.AlternatingRowsDefaultCellStyle.BackColor.G,
                255 - DeviceTable.AlternatingRowsDefaultCellStyle.BackColor.B);

            DeviceTableHeaderContextMenu.ShowCheckMargin = true;
            DeviceTableHeaderContextMenu.ShowImageMargin = false;

            // Runs after Translate, so the menu shows translated headers, in column order, checked
            // when the column starts visible.
            foreach (DataGridViewColumn column in DeviceTable.Columns)
            {
                AddItemsToStrip(column.Name, column.HeaderText, column.Visible);
            }

            DeviceTableHeaderContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(ShowHideColumn);
        }

        /// <summary>
        /// The menu does not toggle items itself, so the check is flipped here and copied to the
        /// column whose Name matches the item's Name. A failed cast or lookup is only logged.
        /// </summary>
        void ShowHideColumn(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
                DeviceTable.Columns[e.ClickedItem.Name].Visible = ((ToolStripMenuItem)e.ClickedItem).Checked;
            }
            catch (Exception ex)
            { 
                log.Error(ex);
            }
        }

        /// <summary>
        /// Name must equal a grid column Name, because the show/hide lookups index Columns by it.
        /// </summary>
        void AddItemsToStrip(string name, string text , bool Checked)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Text = text;
            if (Checked)
            {
                item.Checked = true;
            }
            DeviceTableHeaderContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Shows the chosen grouping as the dock panel caption; index -1 (no selection) leaves the
        /// caption unchanged.
        /// </summary>
        private void CB_GroupBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CB_GroupBy.SelectedIndex >= 0)
            {
                dockPanel1.Text = CB_GroupBy.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Clears any selection highlight at once; checking still works through CheckOnClick.
        /// </summary>
        private void CLB_GroupBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            CLB_GroupBy.UnSelectAll();
        }

        /// <summary>
        /// When called off the UI thread, the change is sent to the label's thread with a blocking
        /// Invoke, and the method returns before touching the label directly.
        /// </summary>
        public void ShowHideLabel(Boolean show)
        {
            var showHide = new Action<Boolean>(x => LBL_DevicesInfoLabel.Visible = x);
            if (this.LBL_DevicesInfoLabel.InvokeRequired)
            {
                this.LBL_DevicesInfoLabel.Invoke(new MethodInvoker(() => showHide.Invoke(show)));
                return;
            }
            showHide.Invoke(show);
        }

        /// <summary>
        /// Commits a pending cell edit on mouse release; OpStat is the only column not marked
        /// ReadOnly.
        /// </summary>
        private void DeviceTable_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            DeviceTable.EndEdit();
        }

        /// <summary>
        /// Reacts only to a right click on a column header. Before showing the menu it resets every
        /// check from the column's current Visible value. The cast in the loop holds because
        /// AddItemsToStrip adds only ToolStripMenuItem objects.
        /// </summary>
        private void DeviceTable_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo info = DeviceTable.HitTest(e.X, e.Y);
                if (info.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    foreach (ToolStripMenuItem item in DeviceTableHeaderContextMenu.Items)
                    {
                        item.Checked = DeviceTable.Columns[item.Name].Visible;
                    }
                    DeviceTableHeaderContextMenu.Show(DeviceTable, new Point(e.X, e.Y));
                }
            }
        }
    }
}
