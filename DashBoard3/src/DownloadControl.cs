/*
 * Lets the user choose devices, a time range, a target folder and a file-name pattern, then starts
 * one DManager download per device and brings the main form's status page to the front. The
 * constructor builds the layout in code and wires up the folder picker and the Download button.
 * InitializeManager must run before Download is clicked: it sets m, fills td.ListD from the
 * caller's list and loads the saved interval, folder and pattern from the registry.
 * bDownload_Click checks the folder, writes those three settings back, turns the interval into a
 * from/to pair and builds each device's file name from the pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Types;
using Resources;

namespace DashBoard3
{
    /// <summary>
    /// Devices ▸ Download: the chosen devices, the time range (the interval panel, as the CEA
    /// manager keeps it), a folder and a file-name pattern; Download starts one download per
    /// device into &lt;folder&gt;\&lt;pattern&gt;.cea (placeholders filled per device) and shows the
    /// Status page.
    /// </summary>
    public class DownloadControl : XtraUserControl
    {
        /// <summary>
        /// Set only by InitializeManager; every DManager created on Download receives it, so
        /// clicking Download before initialization passes null.
        /// </summary>
        public Manager m;
        public readonly DeviceTreeList td;
        public readonly IntervalPanel intervalPanel1;
        public readonly ButtonEdit bPath;
        public readonly ComboBoxEdit cFileName;
        public readonly SimpleButton bDownload;

        public DownloadControl()
        {
            // td fills whatever space the 420-pixel right-docked panel leaves.
            td = new DeviceTreeList() { Dock = DockStyle.Fill };
            PanelControl right = new PanelControl() { Dock = DockStyle.Right, Width = 420 };
            intervalPanel1 = new IntervalPanel() { Location = new Point(8, 8), Width = 400 };
            // Each row is placed from the Bottom of the control above it, so the controls must be
            // created in this order; a change to the interval panel's height moves everything
            // below it.
            LabelControl lDir = new LabelControl() { Text = GlobalTR.Directory + ":", Location = new Point(8, intervalPanel1.Bottom + 12) };
            bPath = new ButtonEdit() { Location = new Point(100, intervalPanel1.Bottom + 8), Width = 300 };
            LabelControl lFile = new LabelControl() { Text = GlobalTR.FileName + ":", Location = new Point(8, bPath.Bottom + 12) };
            cFileName = new ComboBoxEdit() { Location = new Point(100, bPath.Bottom + 8), Width = 300 };
            bDownload = new SimpleButton() { Text = GlobalTR.Download, Location = new Point(100, cFileName.Bottom + 12), Width = 120 };
            right.Controls.AddRange(new Control[] { intervalPanel1, lDir, bPath, lFile, cFileName, bDownload });
            Controls.Add(td);
            Controls.Add(right);
            bPath.ButtonClick += (s, e) =>
            {
                // The dialog opens at the folder currently typed in the box; Cancel leaves the
                // text as it was.
                using (FolderBrowserDialog f = new FolderBrowserDialog() { SelectedPath = bPath.Text })
                    if (f.ShowDialog() == DialogResult.OK)
                        bPath.Text = f.SelectedPath;
            };
            bDownload.Click += bDownload_Click;
        }

        public void InitializeManager(Manager m, DeviceTreeList tl, List<Device> list)
        {
            this.m = m;
            td.InitializeManager(m);
            td.LoadTreelist(tl);
            // Dragging is switched off, and td.ListD gets a new list, so adding or removing
            // devices here leaves the caller's list unchanged.
            td.tlDevices.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.None;
            td.SynTreeList = false;
            td.ListD = new List<Device>(list);
            td.CreateTreeNodes(false);
            td.RefreshTreeList();
            intervalPanel1.RegKey = "DashBoard";
            intervalPanel1.LoadFromReg();
            bPath.Text = RegENVIS.Read("DAQ", "DashBoardPath", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            cFileName.Text = RegENVIS.Read("DAQ", "DashBoardFile", "%O_%R_%N");
        }

        private void bDownload_Click(object sender, EventArgs e)
        {
            // A missing folder stops the click before anything is saved or started; the user sees
            // the error and can correct the path.
            if (!Directory.Exists(bPath.Text))
            {
                AdvancedMessageBox.Show(this, String.Format(GlobalTR.Path0DoesnTExist, bPath.Text), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The folder, pattern and interval are stored before any download starts, so they are
            // already saved even if a later Start throws.
            RegENVIS.writeString("DAQ", "DashBoardPath", bPath.Text);
            RegENVIS.writeString("DAQ", "DashBoardFile", cFileName.Text);
            intervalPanel1.SaveToReg();
            IntervalSetting i = intervalPanel1.setting;
            // All-data choices download from DateTime.MinValue up to the click time; any other
            // interval uses the panel's DateFromR and DateToR.
            DateTime from = DateTime.MinValue, to = DateTime.Now;
            if (i.IntervalE != QUADETOR.Structures.ReportIntervalEnum.AllData && i.IntervalE != QUADETOR.Structures.ReportIntervalEnum.ALL)
            {
                from = i.DateFromR;
                to = i.DateToR;
            }
            foreach (Device d in td.ListD)
            {
                // A linked device is downloaded through its Odev when it has one; a device without
                // devM or devM.ident is skipped without a message.
                Device o = d.isLink && d.Odev != null ? d.Odev : d;
                if (o.devM == null || o.devM.ident == null)
                    continue;
                // The name's date is the range start, or the current time for all-data downloads,
                // so MinValue never reaches a file name; the second date is always now. A pattern
                // that already ends in .cea (any case) keeps its name, otherwise ".cea" is
                // appended.
                string name = QUADETORConvert.ConvertFilename(cFileName.Text, o.cOB, o.cRN, o.cSN, o.cDT, "", from == DateTime.MinValue ? DateTime.Now : from, DateTime.Now);
                if (!name.EndsWith(".cea", StringComparison.OrdinalIgnoreCase))
                    name += ".cea";
                // Only the file name goes through CorrectFileName with '_'; the folder part is
                // joined exactly as typed.
                new DManager(m, o).Start(Path.Combine(bPath.Text, QUADETORConvert.CorrectFileName(name, '_')), from, to);
            }
            (FindForm() as Dashboard3Form)?.FocusStatusPage();
        }
    }
}
