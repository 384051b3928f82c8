using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Download of the connected device's archives: the archives (checked ones are downloaded),
    /// into a database (server and database name) or a file of the chosen type. Download runs
    /// the job of the business layer on a worker of the service's ThreadManager, whose progress
    /// and end the window shows in its background downloads.
    /// </summary>
    public class DownloadPanel : XtraUserControl
    {
        /// <summary>A file type offered by an export plug-in (Plugin) with its dialog filter.</summary>
        public class ExportPlugFilter
        {
            public object Plugin;
            public string Filter;

            public ExportPlugFilter(object Plugin, string Filter)
            {
                this.Plugin = Plugin;
                this.Filter = Filter;
            }

            public override string ToString()
            {
                return Filter;
            }
        }

        public TextEdit tServerName, tDatabaseName, tFileName;
        public ComboBoxEdit cbFileType;
        readonly RadioButton rDatabase, rFile;
        readonly CheckedListBox clArchives;
        DeviceManager devM;
        IEnvisFacade facade;

        public DownloadPanel()
        {
            clArchives = new CheckedListBox() { Dock = DockStyle.Fill, CheckOnClick = true };
            Panel dest = new Panel() { Dock = DockStyle.Bottom, Height = 120 };
            rDatabase = new RadioButton() { Text = global::Resources.GlobalTR.StoreToDB, Location = new Point(4, 4), Width = 200, Checked = true };
            tServerName = new TextEdit() { Location = new Point(8, 28), Width = 200 };
            tDatabaseName = new TextEdit() { Location = new Point(214, 28), Width = 200 };
            rFile = new RadioButton() { Text = global::Resources.GlobalTR.StoreToFile, Location = new Point(4, 56), Width = 200 };
            tFileName = new TextEdit() { Location = new Point(8, 80), Width = 200 };
            cbFileType = new ComboBoxEdit() { Location = new Point(214, 80), Width = 200 };
            foreach (EFileType t in new EFileType[] { EFileType.CEA, EFileType.XLS, EFileType.CSV })
                cbFileType.Properties.Items.Add(t);
            cbFileType.SelectedIndex = 0;
            SimpleButton bDownload = new SimpleButton() { Text = global::Resources.GlobalTR.Download, Dock = DockStyle.Bottom };
            bDownload.Click += bDownload_Click;
            dest.Controls.AddRange(new Control[] { rDatabase, tServerName, tDatabaseName, rFile, tFileName, cbFileType });
            Controls.Add(clArchives);
            Controls.Add(dest);
            Controls.Add(bDownload);
            Size = new Size(460, 452);
        }

        /// <summary>Shows the archives of the device; the three flags allow the database, the file and the archive choice.</summary>
        public void Initialize(DeviceManager devM, IEnvisFacade facade, bool toDatabase, bool toFile, bool chooseArchives)
        {
            this.devM = devM;
            this.facade = facade;
            rDatabase.Enabled = tServerName.Enabled = tDatabaseName.Enabled = toDatabase;
            rFile.Enabled = tFileName.Enabled = cbFileType.Enabled = toFile;
            if (!toDatabase && toFile)
                rFile.Checked = true;
            clArchives.Enabled = chooseArchives;
            clArchives.Items.Clear();
            if (devM != null && devM.aList != null)
                for (int i = 0; i < devM.aList.list.Count; i++)
                    if (devM.aList.list[i] != null && devM.aList.list[i].ArchiveType != EArchiveType.Undefined)
                        clArchives.Items.Add(new ArchiveItem((byte)devM.aList.list[i].ArchiveType, devM.aList.list[i]), true);
        }

        class ArchiveItem
        {
            public readonly int Number;
            readonly ArchiveDescription desc;

            public ArchiveItem(int number, ArchiveDescription desc)
            {
                Number = number;
                this.desc = desc;
            }

            public override string ToString()
            {
                return desc.ArchiveName;
            }
        }

        /// <summary>Erases all archives in the device (ask: after a confirmation).</summary>
        public void ClearAllArchives(bool ask)
        {
            if (devM == null)
                return;
            if (ask && AdvancedMessageBox.Show(this, global::Resources.GlobalTR.ClearArchives + "?", global::Resources.GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_ERASE_ALL);
        }

        public void SaveToReg(string key)
        {
            RegENVIS.writeString(key, "Server", tServerName.Text);
            RegENVIS.writeString(key, "Database", tDatabaseName.Text);
            RegENVIS.writeString(key, "FileName", tFileName.Text);
            RegENVIS.writeInt(key, "ToFile", rFile.Checked ? 1 : 0);
        }

        void bDownload_Click(object sender, EventArgs e)
        {
            if (devM == null)
                return;
            List<int> archives = new List<int>();
            foreach (object o in clArchives.CheckedItems)
                archives.Add(((ArchiveItem)o).Number);
            if (archives.Count == 0)
                return;
            EDestinationStahovani dest = rFile.Checked ? EDestinationStahovani.File : EDestinationStahovani.Database;
            devM.dowMan = new DownloadManager(devM, null, EZpusobStahovani.AllData, dest, archives);
            devM.dowMan.RecPath = new SmpMeasNameDB(devM.notebookSMP, devM.ident, DevExpress.Xpo.Session.DefaultSession);
            if (dest == EDestinationStahovani.Database)
                devM.dowMan.Dest_Set(tServerName.Text, tDatabaseName.Text, null, null);
            else
                devM.dowMan.Dest_Set(tFileName.Text, cbFileType.SelectedItem is EFileType ? (EFileType)cbFileType.SelectedItem : EFileType.CEA);
            // The manager keeps no worker, so DownloadArchive works in place on the ThreadManager's one.
            DownloadManager dowMan = devM.dowMan;
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker() { WorkerReportsProgress = true };
            ServiceBll.serviceBll.threadManager.AddThread(bw, delegate { bw.ReportProgress(0, dowMan); ServiceBll.serviceBll.DownloadArchive(dowMan); }, dowMan);
        }
    }

    /// <summary>Downloads running in the background (list), one line each; a finished one leaves the list.</summary>
    public class BackGroundOperationPanel : XtraUserControl
    {
        public List<DownloadManager> list = new List<DownloadManager>();
        readonly ListBox box;

        public BackGroundOperationPanel()
        {
            box = new ListBox() { Dock = DockStyle.Fill };
            Controls.Add(box);
        }

        /// <summary>A running download (ThreadManager progress) is listed once.</summary>
        public void ReportProgress(DownloadManager dow)
        {
            if (!list.Contains(dow))
                list.Add(dow);
            ShowList();
        }

        public void ReportWorkCompleted(DownloadManager dow)
        {
            list.Remove(dow);
            ShowList();
        }

        /// <summary>One line a download; the panel is as high as its lines, so its SizeChanged shows or hides the group.</summary>
        void ShowList()
        {
            box.Items.Clear();
            foreach (DownloadManager d in list)
                box.Items.Add(d.devM != null && d.devM.deviceUrl != null ? d.devM.deviceUrl.ToString() : d.CreateIndex.ToString());
            Height = (list.Count + 1) * box.ItemHeight;
        }
    }

    /// <summary>The identification box of the dashboard: the SMYIdentifyPanel; ReadOnly hides Send/Receive and makes the fields read-only.</summary>
    public class SmpIdentifyPanel : SMYIdentifyPanel
    {
        bool readOnly;
        public bool isSMP { get; set; }
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                bConfIdentifySet.Visible = bConfIdentifyReceive.Visible = !value;
                teConfIdentifyObject.Properties.ReadOnly = teConfIdentifyMeasName.Properties.ReadOnly = value;
            }
        }
    }
}
