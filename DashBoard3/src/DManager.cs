/*
 * Runs one device's archive download as a job on Manager. Start hands Manager.Run a callback that
 * logs in with the device's user credentials, connects and identifies the device. The callback
 * then builds a DownloadManager over every archive in devM.aList and blocks until the download
 * worker completes. Worker progress is turned into a percentage and a count text on the Device,
 * then pushed to Manager's node and status row. The callback returns null on success or user stop
 * and an error text otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using QUADETOR.Lib;
using QUADETOR.Types;
using Resources;

namespace DashBoard3
{
    /// <summary>
    /// One device's archive download (the Download tab): all its archives from the chosen range
    /// into a .cea file, through the same download manager the other programs use. Its status
    /// row's Stop asks the download to stop.
    /// </summary>
    public class DManager
    {
        private readonly Manager m;
        private readonly Device d;
        /// <summary>
        /// dowM is set inside the job, so Stop has nothing to stop until the job has built it.
        /// </summary>
        public DownloadManager dowM;
        public string FileName;

        public DManager(Manager m, Device d)
        {
            this.m = m;
            this.d = d;
        }

        /// <summary>Downloads archives of the device from..to into file (a .cea).</summary>
        public void Start(string file, DateTime from, DateTime to)
        {
            FileName = file;
            m.Run(d, GlobalTR.Download, Device.Estatus.Downloading, (st, bw) =>
            {
                st.dm = this;
                DeviceManager devM = d.devM;
                // The credentials are copied to the encryption manager before Connect, which may
                // need them.
                devM.encryptM.LogedUserName = d.LogedUserName;
                devM.encryptM.LogedUserPin = d.LogedUserPin;
                // A failed connection returns before the try block, so Disconnect runs only after
                // a successful Connect.
                if (!devM.Connect(false, false))
                    return devM.Error;
                try
                {
                    if (devM.IdentifyDevice(false, false) == null || devM.ident == null)
                        return devM.Error;
                    if (devM.notebookSMP == null)
                        devM.notebookSMP = devM.GetData<QUADETOR.Structures.SMP.SmpNotebook>();
                    List<int> archives = new List<int>();
                    foreach (ArchiveDescription a in devM.aList.list)
                        archives.Add((byte)a.ArchiveType);
                    dowM = new DownloadManager(devM, null, EZpusobStahovani.FromToTime, EDestinationStahovani.File, archives);
                    devM.dowMan = dowM;
                    dowM.Dest_Set(file, EFileType.DRALETO);
                    dowM.Typ_Set(from, to);
                    dowM.SaveStatus = true;
                    dowM.RecPath = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP, devM.ident, DevExpress.Xpo.Session.DefaultSession);
                    // The job waits on this event, which the worker's completion sets, so the
                    // device stays connected until the download ends.
                    System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
                    BackgroundWorker dbw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    dbw.ProgressChanged += (s, e) =>
                    {
                        int cnt = 0, cur = 0;
                        dowM.downloadItem.GetProgressConsole(ref cnt, ref cur);
                        // Progress is the integer percentage of records done: cur = 3 of cnt = 12
                        // gives 25. A count of 0 gives 0 rather than dividing by zero.
                        d.progress = cnt == 0 ? 0 : 100 * cur / cnt;
                        d.progressS = cur + " / " + cnt;
                        st.cProgress = d.progressS;
                        m.UpdateNode(d);
                        m.UpdateStatus(st);
                    };
                    dbw.RunWorkerCompleted += (s, e) => done.Set();
                    dowM.bw = dbw;
                    // The item tree is built before DownloadArchive starts, because the progress
                    // handler reads it.
                    dowM.downloadItem = DownloadItems(dowM);
                    ENVIS.Business.ServiceBll.serviceBll.DownloadArchive(dowM);
                    done.WaitOne();
                    // A download stopped by the user also returns null, so it is reported like a
                    // success.
                    if (dowM.Result == DownloadManager.EDownloadResul.Completed_OK || dowM.Result == DownloadManager.EDownloadResul.StopedByUser)
                        return null;
                    return dowM.Result.ToString();
                }
                finally
                {
                    devM.Disconnect(false);
                }
            });
        }

        /// <summary>The item tree the download manager reports into: one item per archive, then the report items -1..-12.</summary>
        private static CDownloadItem DownloadItems(DownloadManager dowM)
        {
            CDownloadItem all = new CDownloadItem() { dowM = dowM, sStatus = "", sProgress = "", list = new List<CDownloadItem>() };
            foreach (int a in dowM.ArchiveNumbers)
                all.list.Add(new CDownloadItem() { parent = all, ArchiveNumber = a, dowM = dowM, sDest = a.ToString(), sStatus = "", sProgress = "" });
            string[] extra = { "Store Records", "Info", "COM_ERR", "BAD_BA_NULL", "BAD_BA_DATA", "BAD_BA_EMPTY", "BAD_BA_Time", "BAD_BA_Time2", "BAD_BA_Len", "BAD_BA_SUM", "STORE_ALREADY_AT_DB", "STORE_ERR" };
            // Report items get negative numbers in array order, so "Store Records" is -1 and
            // "COM_ERR" is -3.
            for (int i = 0; i < extra.Length; i++)
                all.list.Add(new CDownloadItem() { parent = all, ArchiveNumber = -(i + 1), dowM = dowM, sDest = extra[i], sStatus = "", sProgress = "" });
            return all;
        }

        public void Stop()
        {
            // Calling Stop before the job has created dowM does nothing.
            if (dowM != null)
                dowM.StopDownload();
        }
    }
}
