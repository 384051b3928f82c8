using System;
using System.ComponentModel;
using System.Threading;
using QUADETOR.Lib;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Set in DownloadManager.DownloadMaker while IdentifyDevice runs for a download, so its
        /// call back into DownloadArchive does not start identifying again.
        /// </summary>
        private static readonly object IdentifyMarker = new object();

        /// <summary>
        /// Starts a download with the settings of dowMan. An unidentified device is first
        /// connected and identified (IdentifyDevice, on its own worker when dowMan has one). Then
        /// the work runs on dowMan.bw, or at once on this thread when there is no worker:
        /// act reads current data (repeated every period until Stop or cancel, once for a zero
        /// period), a REST device goes through SREST, a device with universal configuration
        /// through UniversalArchiveDownloader into StoreClass (.cea), a classic one through
        /// bw_download_DoWork_Archive (DownloadClassicWork).
        /// </summary>
        public void DownloadArchive(DownloadManager dowMan, bool act, TimeSpan period)
        {
            DeviceManager devM = dowMan.devM;
            dowMan.DownloadAct = act;
            dowMan.DownloadPeriod = period;
            dowMan.Result = DownloadManager.EDownloadResul.Running;

            // A worker reused for another run drops the work of the previous one.
            DoWorkEventHandler previous = dowMan.DownloadMaker as DoWorkEventHandler;
            if (previous != null)
            {
                if (dowMan.bw != null)
                    dowMan.bw.DoWork -= previous;
                dowMan.DownloadMaker = null;
            }

            if (devM.ident == null)
            {
                if (dowMan.DownloadMaker == IdentifyMarker)
                {
                    // Back from IdentifyDevice and still not identified.
                    dowMan.DownloadMaker = null;
                    dowMan.Result = DownloadManager.EDownloadResul.NotIdentified;
                    if (dowMan.bw != null)
                        dowMan.bw.RunWorkerAsync();
                    return;
                }
                dowMan.DownloadMaker = IdentifyMarker;
                if (dowMan.bw != null)
                {
                    BackgroundWorker identify = new BackgroundWorker();
                    identify.DoWork += IdentifyDevice;
                    identify.RunWorkerAsync(dowMan);
                    return;
                }
                IdentifyDevice(this, new DoWorkEventArgs(dowMan));
                dowMan.DownloadMaker = null;
                if (devM.ident == null)
                {
                    if (dowMan.Result == DownloadManager.EDownloadResul.Running)
                        dowMan.Result = DownloadManager.EDownloadResul.NotIdentified;
                    return;
                }
            }

            dowMan.DownloadMaker = null;
            DoWorkEventHandler work;
            if (act)
                work = DownloadActWork;
            else if (devM.identREST != null || devM.deviceUrl.DeviceID == EDeviceType.REST)
                work = DownloadAndSaveRESTArchive;
            else if (devM.uni == null)
                work = DownloadClassicWork;
            else
                work = new UniversalArchiveDownloader().Download;

            dowMan.LogStart();

            if (dowMan.bw == null)
            {
                dowMan.DownloadMaker = work;
                work(this, new DoWorkEventArgs(dowMan));
                if (dowMan.Result == DownloadManager.EDownloadResul.Running)
                    dowMan.Result = DownloadManager.EDownloadResul.Completed_OK;
                dowMan.LogEnd();
                return;
            }

            dowMan.DownloadMaker = work;
            dowMan.bw.DoWork += work;
            dowMan.bw.RunWorkerAsync(dowMan);
        }

        /// <summary>
        /// Worker body for current data: Modbus devices (with a data source description) through
        /// DownloadModbus, the others through DownloadAct.
        /// </summary>
        private void DownloadActWork(object sender, DoWorkEventArgs e)
        {
            DownloadManager dowMan = e.Argument as DownloadManager;
            BackgroundWorker bw = sender as BackgroundWorker;
            do
            {
                DateTime start = DateTime.Now;
                dowMan.Result = DownloadManager.EDownloadResul.Completed_OK;
                if (dowMan.devM.MUDS != null)
                    DownloadModbus(dowMan, dowMan.DownloadPeriod);
                else
                    DownloadAct(dowMan, dowMan.DownloadPeriod);

                if (dowMan.DownloadPeriod <= TimeSpan.Zero)
                    break;
                while (!dowMan.Stop && !(bw != null && bw.CancellationPending) && DateTime.Now - start < dowMan.DownloadPeriod)
                    Thread.Sleep(100);
            }
            while (!dowMan.Stop && !(bw != null && bw.CancellationPending));
        }
    }
}
