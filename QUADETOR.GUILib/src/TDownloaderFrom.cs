using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Progress window of an archive download: shows the download manager's reports (header,
    /// stored and bad records, end) as the download runs. Kept for the device's life in
    /// DeviceManager.downloadProgressForm; closing only hides it.
    /// </summary>
    public class TDownloaderFrom : XtraForm
    {
        MemoEdit memo;
        DownloadManager dowMan;

        public TDownloaderFrom()
        {
            InitializeComponent();
        }

        /// <summary>Follows the reports of dowMan from now on.</summary>
        public void PrepareDownload(DownloadManager dowMan)
        {
            if (this.dowMan != null)
                this.dowMan.ReportEvent -= DowMan_ReportEvent;
            this.dowMan = dowMan;
            dowMan.ReportEvent += DowMan_ReportEvent;
            memo.Text = "";
        }

        /// <summary>Keeps the window's place for the next start.</summary>
        public void SaveData()
        {
            ZapamatujGUI.SaveLocation(this, "TDownloaderFrom");
        }

        void DowMan_ReportEvent(DownloadRepport rep)
        {
            if (rep == null)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DownloadRepport>(DowMan_ReportEvent), rep);
                return;
            }
            memo.Text = rep.Hlavicka + Environment.NewLine + rep.ToString() + global::Resources.GlobalTR.Records + ": " + rep.RecordsStored
                + ", " + global::Resources.GlobalTR.BadRecords + ": " + rep.BadRecords + Environment.NewLine + rep.Konec;
        }

        void TDownloaderFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                SaveData();
                Hide();
            }
        }

        void InitializeComponent()
        {
            memo = new MemoEdit();
            SuspendLayout();
            memo.Dock = DockStyle.Fill;
            memo.Properties.ReadOnly = true;
            Controls.Add(memo);
            ClientSize = new Size(520, 360);
            Name = "TDownloaderFrom";
            Text = global::Resources.GlobalTR.Download;
            FormClosing += TDownloaderFrom_FormClosing;
            ResumeLayout(false);
        }
    }
}
