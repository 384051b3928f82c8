/*
 * Shows the available devices in a grid with their time-sync settings, lets the user tick devices
 * and set a sync interval in hours, and reads those choices back. FillPanel builds one row per
 * device, ticking a device and showing its interval when a TimeSync entry with the same URL string
 * exists. The user then changes ticks by clicking cells, the checkbox column header or the two
 * buttons, and changes intervals with the up-down control for the selected rows. GetDevices,
 * GetSyncedDevices and GetSetting read the grid by column index, so they rely on the column order
 * Check, ID, DevType, DevAddress, DevLocation, SyncInterval.
 */
using QUADETOR.Lib;
using QUADETOR.Remoting.Structures;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Client.Panels
{
    public partial class TimeSyncOpsPanel : UserControl
    {
        public static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TimeSyncOpsPanel));

        /// <summary>
        /// Matches FillPanel's signature so Invoke can call it back on the UI thread.
        /// </summary>
        private delegate void delegat(List<AvailableDevice> adl, List<TimeSync> tscl);

        private void Translate()
        {
            BTN_ChkAll.Text = Resources.GlobalTR.CheckAll;
            BTN_ChkSel.Text = Resources.GlobalTR.CheckSelected;
            BTN_Save.Text = Resources.GlobalTR.Save;

            DevAddress.HeaderText = Resources.GlobalTR.DevAddress;
            DevLocation.HeaderText = Resources.GlobalTR.DevLocation;
            DevType.HeaderText = Resources.GlobalTR.DevType;
            ID.HeaderText = Resources.GlobalTR.ID;

            // Fills the placeholder with an empty string and trims trailing spaces and '=' before
            // adding the hours unit. For example, "Interval = {0}" becomes "Interval (hours):".
            label1.Text = string.Format(Resources.GlobalTR.SynchronizationInterval, "").TrimEnd(' ', '=') + " ("+ Resources.GlobalTR.Hours + "):";
            SyncInterval.HeaderText = Resources.GlobalTR.SyncInterval;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSyncOpsPanel"/> class.
        /// </summary>
        public TimeSyncOpsPanel()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it writes to the controls and columns
            // created there.
            Translate();
        }

        /// <summary>
        ///  Metoda koja popunjava panel.
        /// </summary>
        /// <param name="adl">The adl.</param>
        /// <param name="tscl">The TSCL(time synchronize setting list).</param>
        public void FillPanel(List<AvailableDevice> adl, List<TimeSync> tscl)
        {
            // Called from a non-UI thread, FillPanel re-enters itself through Invoke and returns,
            // so the grid is only changed on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new delegat(FillPanel), adl, tscl);
                return;
            }

            DGV_devices.Rows.Clear();
            foreach (AvailableDevice ad in adl)
                DGV_devices.Rows.Add(CreateRow(ad, tscl));

            // Enables the controls and hides the marquee bar once the rows are in place.
            BTN_Save.Enabled = true;
            DGV_devices.Enabled = true;
            UD_Interval.Enabled = true;
            PB_bar.Visible = false;
        }

        /// <summary>
        /// Creates the row.
        /// </summary>
        /// <param name="ad">The ad.</param>
        /// <param name="tscl">The TSCL.</param>
        /// <returns></returns>
        private object[] CreateRow(AvailableDevice ad, List<TimeSync> tscl)
        {
            // This placeholder is shown when the device has no Identify data.
            string type = "-----";
            string location;

            if (ad.Identify != null)
                type = ad.Identify.Identifycation.GetDeviceTypeString(false);

            if (ad.DeviceUrl.isTCP)
                location = string.Format("{0}:{1}", ad.DeviceUrl.IP, ad.DeviceUrl.Tcp_Port);
            else
                location = ad.DeviceUrl.ComName;

            // samo privremena vrednost
            bool chked = false;
            // These are the defaults for a device with no matching TimeSync entry: not ticked,
            // interval 1, the same value as the up-down minimum.
            int syncInt = 1;

            if (tscl != null)
            {
                foreach(TimeSync ts in tscl)
                {
                    // Devices are matched by URL string. If several entries match, the last one
                    // sets the interval.
                    if (ts.DeviceUrl.UrlString == ad.DeviceUrl.UrlString)
                    {
                        syncInt = ts.RepTime;
                        chked = true;
                    }
                }
            }


            // The value order must match the grid's column order, because each value fills the
            // column at the same position.
            return (new object[]
                {
                    chked, ad.DevIdentNmbr.ToString(), type, ad.DeviceUrl.deviceAddress.ToString(),
                    location, syncInt
                });
        }
        /// <summary>
        /// Gets the devices.
        /// </summary>
        /// <returns></returns>
        public List<int> GetDevices()
        {
            List<int> list = new List<int>();

            foreach (DataGridViewRow row in DGV_devices.Rows)
            {

                {
                    // Column 1 holds the device ID as a string, and every row is included whether
                    // it is ticked or not.
                    var data = row.Cells[1].Value;
                    list.Add(int.Parse(data.ToString()));
                }

            }

            return list;
        }
        public List<int> GetSyncedDevices()
        {
            List<int> list = new List<int>();

            foreach (DataGridViewRow row in DGV_devices.Rows)
            {
                object[] data = new object[]
                {
                    row.Cells[0].Value, row.Cells[1].Value
                };

                // Only ticked rows are collected. The value is unboxed as bool.
                if ((bool)data[0])
                {
                    list.Add(int.Parse(data[1].ToString()));
                }
            }
            return list;
        }
        /// <summary>
        ///  Gets the setting.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        public TimeSync GetSetting(int ID)
        {
            // Stays null if no row has the given ID. If several rows match, the last one wins.
            TimeSync ret = null;

            foreach (DataGridViewRow row in DGV_devices.Rows)
            {
                object[] data = new object[]
                {
                    row.Cells[0].Value, row.Cells[1].Value, row.Cells[5].Value
                };

                /* ako je trazeni, napravi objekat sa odgovarajucim 
                 * vrednostima za sinhronizaciju */
                if (int.Parse(data[1].ToString()) == ID)
                {
                    // Column 5 holds the interval and column 0 the tick state. The two branches
                    // differ only in the bool passed to TimeSync.
                    if ((bool)data[0])
                        ret = new TimeSync(null, int.Parse(data[2].ToString()), true);
                    else
                        ret = new TimeSync(null, int.Parse(data[2].ToString()), false); 
                }
            }

            return ret;
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Copies the new value into every selected row, so one change sets the interval for
            // many devices at once. The code can write to the cell even though the column is
            // ReadOnly for the user.
            if (DGV_devices.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow dr in DGV_devices.SelectedRows)
                {
                    dr.Cells["SyncInterval"].Value = (int)UD_Interval.Value;
                }
            }
        }

        /// <summary>
        /// Ticks are toggled in DGV_devices_CellMouseUp instead.
        /// </summary>
        private void DGV_devices_CellContentClick(object sender, DataGridViewCellEventArgs e) { }

        /// <summary>
        /// Handles the Click event of the BTN_ChkAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BTN_ChkAll_Click(object sender, EventArgs e)
        {
            // Works as a toggle. If any row is unticked, all rows become ticked; if every row is
            // already ticked, all are unticked. For example, with 3 rows and 2 ticked, one click
            // ticks all 3 and a second click clears all 3.
            bool someChecked = false;
            foreach (DataGridViewRow dr in DGV_devices.Rows)
            {
                if (!((bool)dr.Cells[0].Value))
                {
                    dr.Cells["Check"].Value = true;
                    someChecked = true;
                }
            }

            if (!someChecked)
            {
                foreach (DataGridViewRow dr in DGV_devices.Rows)
                {
                    dr.Cells["Check"].Value = false;
                }
            }

        }
        /// <summary>
        /// Handles the Click event of the BTN_ChkSel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BTN_ChkSel_Click(object sender, EventArgs e)
        {
            // Uses the same toggle rule as BTN_ChkAll_Click, but only for the selected rows.
            bool someChecked = false;
            foreach (DataGridViewRow dr in DGV_devices.SelectedRows)
            {
                if (!((bool)dr.Cells[0].Value))
                {
                    dr.Cells["Check"].Value = true;
                    someChecked = true;
                }
            }
            if (!someChecked)
            {
                foreach (DataGridViewRow dr in DGV_devices.SelectedRows)
                {
                    dr.Cells["Check"].Value = false;
                }
            }
        }

        private void DGV_devices_MouseUp(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = DGV_devices.HitTest(e.X, e.Y);
            // A click on the checkbox column header acts like the Check All button.
            if (hit != null && hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex == 0)
                BTN_ChkAll_Click(null, null);
        }

        private void DGV_devices_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Row index -1 is the header row, so it is skipped; header clicks are handled in
                // DGV_devices_MouseUp. The grid's EditMode is EditProgrammatically, so the tick is
                // flipped here in code rather than by the grid.
                if (e.RowIndex >= 0 && e.ColumnIndex == 0)
                {
                    DGV_devices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !(bool)DGV_devices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                   
                }
            }
            catch (Exception ex)
            {
                // Any exception while toggling is logged, and the click has no effect.
                Log.Error(ex);
            }
        }

        private void dockPanel1_Click(object sender, EventArgs e)
        {

        }
    }
}
