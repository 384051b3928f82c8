/*
 * Lets the user collect .cea files, choose a destination directory and a file-name pattern, and
 * hand them, together with the interval panel's interval and aggregation settings, to a CEAManager
 * for processing. InitializeManager must run before the process button is clicked: it stores the
 * Manager that bDownload_Click later uses, and it loads the saved path, the saved pattern and the
 * panel settings from the registry. CheckDownload decides whether the process button is enabled,
 * and it is called again after files are added or the pattern changes. Clicking the button saves
 * the path, the pattern and the panel settings, creates a unique temp folder, fills in the
 * CEAManager and passes it to the Manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace DashBoard3
{
    public partial class CEAControl : XtraUserControl
    {
        public Manager m;
        /// <summary>
        /// Replaces the designer's English captions with localized strings from Resources.GlobalTR;
        /// the trailing colons on labels are appended here, not taken from the resources.
        /// </summary>
        private void Translate()
        {
            bDownload.Text = Resources.GlobalTR.ProcessSelectedFiles;
            ldirectory.Text = Resources.GlobalTR.Directory + ":";
            lDownloadArchives.Text = Resources.GlobalTR.CEAManager;
            lfilename.Text = Resources.GlobalTR.FileName + ":";
            lStatus.Text = Resources.GlobalTR.SelectFilesAndDestinationFile;
            lStatusss.Text = Resources.GlobalTR.Status + ":";
            simpleButton1.Text = Resources.GlobalTR.SelectFiles;
        }

        public CEAControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts overwrite the designer texts,
            // not the reverse.
            Translate();
        }

        public void InitializeManager(Manager m)
        {
            this.m = m;

            // The panel loads its settings from this key here and saves them to it in
            // bDownload_Click, so both calls use the same key.
            intervalPanel1.RegKey = "DashBoard";
            intervalPanel1.LoadFromReg();

            // Most items are a placeholder, a tab and a localized description, and
            // cFileName_SelectedIndexChanged keeps only the part before the tab. The first item
            // has no tab, so it is kept whole, localized word included.
            cFileName.Properties.Items.Clear();
            cFileName.Properties.Items.Add("%DTB:dd.MM.yy HH_mm_ss%_%SN% " + Resources.GlobalTR.FileName);
            cFileName.Properties.Items.Add("%DTN:dd.MM.yy HH_mm_ss%\t" +
                                           Resources.GlobalTR.UserFormattedActualTime);
            cFileName.Properties.Items.Add("%DTB:dd.MM.yy HH_mm_ss%\t" +
                                           Resources.GlobalTR.UserFormattedTimeOfTheStartOfRequestedInterval);
            cFileName.Properties.Items.Add("%DTE:dd.MM.yy HH_mm_ss%\t" +
                                           Resources.GlobalTR.UserFormattedTimeOfTheEndOfRequestedInterval);
            cFileName.Properties.Items.Add("%OB%\t" + Resources.GlobalTR.ObjectName);
            cFileName.Properties.Items.Add("%RE%\t" + Resources.GlobalTR.RecordName);
            cFileName.Properties.Items.Add("%DN%\t" + Resources.GlobalTR.DeviceNameTypeOfTheInstrument);
            cFileName.Properties.Items.Add("%SN%\t" + Resources.GlobalTR.SerialNumberOfTheInstrument);

            // An empty stored path falls back to the user's desktop, and an empty stored pattern
            // falls back to the first combo item.
            bPath.Text = QUADETOR.Lib.RegENVIS.Read("DAQ", "DashBoardPath", "");
            if (string.IsNullOrEmpty(bPath.Text))
            {
                bPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            cFileName.Text = QUADETOR.Lib.RegENVIS.Read("DAQ", "DashBoardFile", "");
            if (string.IsNullOrEmpty(cFileName.Text))
            {
                cFileName.SelectedIndex = 0;
            }
            CheckDownload();
            bDownload.Enabled = false;
        }

        /// <summary>
        /// Adds each chosen file that is not already listed, comparing full path strings, so a file
        /// picked twice appears once. The button state is checked again even when the dialog is
        /// cancelled.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = ExtFilter.Cea;
                ofd.Multiselect = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    foreach (string fname in ofd.FileNames)
                    {
                        if (!lbFile.Items.Contains(fname))
                        {
                            lbFile.Items.Add(fname);
                        }
                    }
                }
            }

            CheckDownload();
        }

        /// <summary>
        /// The first failing check disables the button and returns: an empty list, an empty
        /// directory text, a directory that does not exist, or an empty pattern.
        /// </summary>
        private void CheckDownload()
        {
            if (lbFile.Items.Count == 0)
            {
                bDownload.Enabled = false;
                return;
            }
            if (string.IsNullOrEmpty(bPath.Text))
            {
                bDownload.Enabled = false;
                return;
            }
            if (!Directory.Exists(bPath.Text))
            {
                bDownload.Enabled = false;
                return;
            }
            if (string.IsNullOrEmpty(cFileName.Text))
            {
                bDownload.Enabled = false;
                return;
            }
            bDownload.Enabled = true;
        }

        private void bDownload_EnabledChanged(object sender, EventArgs e)
        {
            // Uses the dark-green text only while the button is enabled, so a disabled button
            // shows its default disabled look.
            bDownload.Appearance.Options.UseForeColor = bDownload.Enabled;
        }

        private void bPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The dialog starts at the current path, and cancelling it leaves the path unchanged.
            FolderBrowserDialog frm = new FolderBrowserDialog();
            frm.SelectedPath = bPath.Text;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                bPath.Text = frm.SelectedPath;
            }
        }

        private void cFileName_EditValueChanged(object sender, EventArgs e)
        {
            CheckDownload();
        }

        /// <summary>
        /// Example: picking "%OB%\t" plus the object-name description leaves "%OB%" in the text,
        /// while text without a tab is left as it is.
        /// </summary>
        private void cFileName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cFileName.SelectedIndex >= 0)
            {
                string str= cFileName.Text;

                int start = str.IndexOf('\t');
                if (start > -1)
                {
                    str = str.Remove(start);
                }

                cFileName.Text = str;
            }

            CheckDownload();
        }

        private void bDownload_Click(object sender, EventArgs e)
        {
            // Init is called before any field below is assigned, so each later assignment replaces
            // the value Init may have set.
            CEAManager mng = new CEAManager(m);
            mng.Init();

            m.AddStatus(mng.st);

            QUADETOR.Lib.RegENVIS.writeString("DAQ", "DashBoardFile", cFileName.Text);
            QUADETOR.Lib.RegENVIS.writeString("DAQ", "DashBoardPath", bPath.Text);

            intervalPanel1.SaveToReg();

            // DateTime.Now.Ticks gives each click its own subfolder under the temp path's ENVIS
            // folder, and AddTempFile passes that folder to the Manager.
            string tmppath = System.IO.Path.GetTempPath() + string.Format("ENVIS\\{0}", DateTime.Now.Ticks);
            if (!System.IO.Directory.Exists(tmppath))
            {
                System.IO.Directory.CreateDirectory(tmppath);
            }
            m.AddTempFile(tmppath);
            mng.dest = tmppath;
            tmppath = tmppath + "\\";
            // The manager is given "0.cea" inside the temp folder as FileName, while UserFileName
            // holds the path in the user's chosen directory.
            string tempCeaFile = tmppath + "0.cea";

            // Strips a ".cea" ending in any letter case and appends a lowercase ".cea", so
            // "Data.CEA" and "Data" both become "Data.cea". Placeholders in the pattern are not
            // replaced here.
            var FileName = cFileName.Text;
            if (FileName.ToUpper().EndsWith(".CEA"))
            {
                FileName = FileName.Remove(FileName.Length - 4);
            }
            FileName = FileName + ".cea";
            string userp = bPath.Text + "\\" + FileName;

            List<string> list = new List<string>();

            foreach (string fna in lbFile.Items)
            {
                list.Add(fna);
            }

            var i = intervalPanel1.setting;
            // With division off, ReportInterval.AllData is used; otherwise the panel's division is
            // used.
            ReportInterval ri = i.DivisionEnabled ? i.Division : ReportInterval.AllData;
            // The date range is set only when the interval is not all data (the panel's ALL); otherwise
            // mng.dr keeps whatever CEAManager gives it after Init.
            if (i.IntervalE != QUADETOR.Structures.ReportIntervalEnum.ALL)
                mng.dr = new DateRange(i.DateFromR.ToUniversalTime(), i.DateToR.ToUniversalTime());
            if (i.AggEnabled)
            {
                // Each panel value is multiplied by 1000u, so 60 becomes 60000. When aggregation
                // is off, none of these fields is assigned.
                mng.aggregation = i.Aggregation * 1000u;
                mng.aggPQ = i.AggPQ * 1000u;
                mng.aggElmeter = i.AggJaltaro * 1000u;
                mng.aggRoundTime = i.AggRoundTime;
                mng.aggSyncTick = i.AggSync;
                mng.aggAverage = i.AggAverage;
            }
            mng.UserFileName = userp;
            mng.FileName = tempCeaFile;
            mng.flist = list;
            mng.ri = ri;

            // After handing over the manager, switches the host form to its status page, which
            // requires the control to sit on a Dashboard3Form.
            m.ACEA(mng);
            (FindForm() as Dashboard3Form).FocusStatusPage();
        }
    }
}
