/*
 * Runs jobs against the instruments in ListD in the background and keeps the tree and status views
 * in step through events. Each per-device job goes through Run, which opens a Status row, marks
 * the device busy through d.bw, and runs the job on a BackgroundWorker. The job returns null for
 * success or an error text, and Finish turns that into the row's final state. The running list
 * holds every Status between AddStatus and Finish, under its own lock, because CanClose and Close
 * read it while workers finish. ACEA and the locator use AddStatus and Finish directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.ESmodule;
using QUADETOR.Structures.SMP;
using Resources;

namespace DashBoard3
{
    public delegate void DeviceEventHandler(Device d);
    public delegate void DeviceListEventHandler(List<Device> l);
    public delegate void ManagerDataEventHandler(ManagerData md);
    public delegate void LocatorEventHandler(ESLocator loc);
    public delegate void StatusEventHandler(Status st);

    /// <summary>
    /// The dashboard's engine ("m"): the device list, the jobs that run on the devices in the
    /// background (identify, upgrade, download, CEA processing), the locator and the MQTT client,
    /// and the events the tree and status views follow.
    /// </summary>
    public class Manager
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Manager));

        public List<Device> ListD = new List<Device>();
        public ManagerData md = new ManagerData();
        public Locator locator;
        /// <summary>The MQTT client of Devices ▸ Server (ServerControl.InicializeMS makes it).</summary>
        public MQTTmanager.Server mqttms;
        public MQTTmanager mqtt = new MQTTmanager();

        public event DeviceEventHandler UpdateNodeEvent;
        public event DeviceListEventHandler UpdateNodeListEvent;
        public event ManagerDataEventHandler GetFocusedEvent;
        public event LocatorEventHandler LocatorNodeEvent;
        public event StatusEventHandler AddStatusEvent;
        public event StatusEventHandler UpdateStatusEvent;

        /// <summary>
        /// Status rows stay here from AddStatus until Finish removes them, so CanClose and Close
        /// see only unfinished work.
        /// </summary>
        private readonly List<Status> running = new List<Status>();

        public Manager()
        {
            locator = new Locator(this);
        }

        public void setLanguage(string lang)
        {
            // A null or empty name leaves the culture unchanged. An unknown culture name makes the
            // CultureInfo constructor throw, which is logged, and the old culture stays.
            if (string.IsNullOrEmpty(lang))
                return;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>Asks the device tree for its selection (md.FocusedD).</summary>
        public void GetFocused(bool all)
        {
            GetFocusedEvent?.Invoke(md);
        }

        public void UpdateNode(Device d)
        {
            UpdateNodeEvent?.Invoke(d);
            // A link node is also refreshed through its original device. All links of that
            // original are then sent as one list, so every copy of the instrument shows the same
            // columns.
            Device o = d.isLink && d.Odev != null ? d.Odev : d;
            if (o != d)
                UpdateNodeEvent?.Invoke(o);
            if (o.links.Count > 0)
                UpdateNodeListEvent?.Invoke(new List<Device>(o.links));
        }

        internal void OnLocatorNode(ESLocator loc)
        {
            LocatorNodeEvent?.Invoke(loc);
        }

        public void AddStatus(Status st)
        {
            lock (running)
                running.Add(st);
            AddStatusEvent?.Invoke(st);
        }

        public void UpdateStatus(Status st)
        {
            st.cStop = DateTime.Now;
            UpdateStatusEvent?.Invoke(st);
        }

        /// <summary>Identifies every instrument (all) or the selected ones.</summary>
        public void AIdentify(bool all)
        {
            List<Device> l;
            // Node and link entries are skipped so each instrument is identified once, through its
            // own entry.
            if (all)
                l = ListD.FindAll(x => !x.isNode && !x.isLink && x.devM != null);
            else
            {
                GetFocused(true);
                // Selected links are mapped to their originals, and Distinct removes an instrument
                // picked both directly and through a link.
                l = md.FocusedD.Select(x => x.isLink && x.Odev != null ? x.Odev : x).Where(x => !x.isNode && x.devM != null).Distinct().ToList();
            }
            foreach (Device d in l)
                AIdentify(d);
        }

        /// <summary>Identifies one instrument in the background: connects, identifies, reads the notebook and disconnects.</summary>
        public void AIdentify(Device d)
        {
            // A device whose bw is set already has a job running, so a second request is ignored
            // rather than queued.
            if (d == null || d.isNode || d.devM == null || d.bw != null)
                return;
            Run(d, GlobalTR.Identify, Device.Estatus.Identyfing, (st, bw) =>
            {
                DeviceManager devM = d.devM;
                // The login is copied before Connect, since the connection may need it.
                devM.encryptM.LogedUserName = d.LogedUserName;
                devM.encryptM.LogedUserPin = d.LogedUserPin;
                try
                {
                    // A failed step sets its own status and returns devM.Error. Run's completion
                    // handler then leaves that status instead of resetting it to Ready, because it
                    // no longer equals the busy value.
                    if (!devM.Connect(false, false))
                    {
                        d.status = Device.Estatus.NotConnected;
                        return devM.Error;
                    }
                    CIdentification id = devM.IdentifyDevice(false, false);
                    if (id == null || devM.ident == null || id.isDeviceType(EDeviceType.DT1_None))
                    {
                        d.status = Device.Estatus.NotIdentified;
                        return devM.Error;
                    }
                    // A notebook already read is kept, so it is only fetched on the first
                    // successful identify.
                    if (devM.notebookSMP == null)
                        devM.notebookSMP = devM.GetData<SmpNotebook>();
                    d.cDT = devM.ident.IdentifyStringL;
                    d.cSN = devM.ident.DeviceNo.ToString();
                    d.cFW = devM.ident.SoftwareVersion.ToString();
                    if (devM.notebookSMP != null)
                    {
                        d.cOB = devM.notebookSMP.objekt;
                        d.cRN = devM.notebookSMP.measName;
                    }
                    d.status = Device.Estatus.Ready;
                    return null;
                }
                finally
                {
                    // Disconnect runs on every path, including the early returns and exceptions.
                    devM.Disconnect(false);
                }
            });
        }

        /// <summary>Sends the firmware file to the instrument in the background.</summary>
        public void AUpgrade(Device d, string file, bool useNand)
        {
            if (d == null || d.isNode || d.devM == null || d.bw != null)
                return;
            Run(d, GlobalTR.Upgrade_INF, Device.Estatus.Upgrading, (st, bw) =>
            {
                UpgradeDevice up = new UpgradeDevice();
                // Each progress report updates both the device row and the status row.
                up.UpgradeEvent += ev =>
                {
                    d.progress = ev.progress;
                    d.progressS = ev.progressS;
                    st.cProgress = ev.progressS;
                    UpdateNode(d);
                    UpdateStatus(st);
                };
                try
                {
                    up.Upgrade(d.devM, file, useNand, false);
                }
                finally
                {
                    d.devM.Disconnect(false);
                }
                // This is reached only when Upgrade returns. If it throws, Run's handler sees
                // status still Upgrading, resets it to Ready, and reports the exception's message.
                d.status = Device.Estatus.Ready;
                // A result code of 0 counts as success. Any other code, for example 5, gives the
                // status text GlobalTR.Error followed by " 5".
                return up.dp.Result == 0 ? null : GlobalTR.Error + " " + up.dp.Result;
            });
        }

        /// <summary>Runs the CEA manager's processing in the background.</summary>
        public void ACEA(CEAManager mng)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, e) => mng.Run();
            bw.RunWorkerCompleted += (s, e) =>
            {
                // An exception thrown by mng.Run wins over the manager's own Error text.
                if (e.Error != null)
                    Finish(mng.st, e.Error.Message);
                else
                    Finish(mng.st, mng.Error);
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// A job on one device: a status row (Work while it runs, then OK or Err with the message the
        /// job returns), the device's status column, and d.bw set for the time it runs.
        /// </summary>
        internal void Run(Device d, string action, Device.Estatus busy, Func<Status, BackgroundWorker, string> job)
        {
            // The status row shows du when it is set and falls back to the note otherwise.
            Status st = new Status(action, "", Status.EState.Work, GlobalTR.Running, Status.EState.Work, DateTime.Now, DateTime.Now, d.cDT, d.du == null ? d.cNote : d.du.ToString());
            AddStatus(st);
            BackgroundWorker bw = new BackgroundWorker() { WorkerSupportsCancellation = true };
            // d.bw is set before the worker starts. That is the busy mark the AIdentify and
            // AUpgrade guards test, and the completion handler clears it.
            d.bw = bw;
            d.status = busy;
            d.status2 = Device.Estatus2.Work;
            UpdateNode(d);
            // The job's return value travels through e.Result: null means success, and any string
            // becomes the error text.
            bw.DoWork += (s, e) => e.Result = job(st, bw);
            bw.RunWorkerCompleted += (s, e) =>
            {
                d.bw = null;
                // Status is reset only if the job left it at the busy value, so NotConnected or
                // NotIdentified set by the job survive.
                if (d.status == busy)
                    d.status = Device.Estatus.Ready;
                st.cDeviceType = d.cDT;
                Finish(st, e.Error != null ? e.Error.Message : e.Result as string);
                // status2 follows the final row state, so a stopped job shows Stop rather than
                // Err.
                d.status2 = st.eState == Status.EState.OK ? Device.Estatus2.OK : st.eState == Status.EState.Stop ? Device.Estatus2.Stop : Device.Estatus2.Err;
                UpdateNode(d);
            };
            bw.RunWorkerAsync();
        }

        internal void Finish(Status st, string error)
        {
            // A stop request overrides the outcome, so a job ended by Close is reported as Stopped
            // even if it also returned an error.
            if (st.stop)
            {
                st.eState = Status.EState.Stop;
                st.cState = GlobalTR.Stopped;
            }
            else if (string.IsNullOrEmpty(error))
            {
                st.eType = st.eState = Status.EState.OK;
                st.cState = GlobalTR.Completed;
            }
            else
            {
                st.eType = st.eState = Status.EState.Err;
                st.cState = GlobalTR.Error;
                st.cDescription = error;
            }
            // Removal happens before UpdateStatus, so by the time the views hear of the result the
            // row no longer counts as running.
            lock (running)
                running.Remove(st);
            UpdateStatus(st);
        }

        /// <summary>Temp folders of the CEA manager, removed at the next start (kept in the registry until then).</summary>
        public void AddTempFile(string path)
        {
            string[] l = RegENVIS.Read("Dashboard2", "TempFiles", new string[0]);
            // The path is appended to the list stored in the registry, so it survives a crash
            // until DeleteTempFiles runs at the next start.
            RegENVIS.writeStringArray("Dashboard2", "TempFiles", l.Concat(new[] { path }).ToArray());
        }

        public void DeleteTempFiles()
        {
            string[] l = RegENVIS.Read("Dashboard2", "TempFiles", new string[0]);
            List<string> left = new List<string>();
            foreach (string p in l)
            {
                try
                {
                    // Paths that no longer exist are neither deleted nor kept, so they drop out of
                    // the list.
                    if (Directory.Exists(p))
                        Directory.Delete(p, true);
                    else if (File.Exists(p))
                        File.Delete(p);
                }
                catch (Exception ex)
                {
                    // A path that could not be removed, for example because a file is still open,
                    // is kept for the next attempt.
                    log.Error(ex);
                    left.Add(p);
                }
            }
            // The list is rewritten with only the failures, so a full success leaves it empty.
            RegENVIS.writeStringArray("Dashboard2", "TempFiles", left.ToArray());
        }

        /// <summary>False when jobs still run and the user does not want them ended.</summary>
        public bool CanClose()
        {
            int n;
            // Only rows still in Work state count, and the list is read under the same lock the
            // workers use.
            lock (running)
                n = running.Count(x => x.eState == Status.EState.Work);
            if (n == 0)
                return true;
            // The default button is No, so pressing Enter keeps the window open.
            return AdvancedMessageBox.Show(GlobalTR.ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535, GlobalTR.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        public void Close()
        {
            try
            {
                locator.Stop();
                lock (running)
                    foreach (Status st in running)
                    {
                        // The stop flag makes Finish record Stopped for jobs that end after this
                        // point, and st.dm.Stop asks a running download to end.
                        st.stop = true;
                        if (st.dm != null)
                            st.dm.Stop();
                    }
                mqtt.Close();
                // Link entries are skipped, so only the entries that are not links are
                // disconnected here.
                foreach (Device d in ListD)
                    if (d.devM != null && !d.isLink)
                        d.devM.Disconnect(false);
            }
            catch (Exception ex)
            {
                // All steps share one try, so an exception in an early step skips the steps after
                // it.
                log.Error(ex);
            }
        }
    }
}
