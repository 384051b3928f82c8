using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Messaging;
using System.Threading;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    /// <summary>
    /// The service's core, written from what the other parts of ServiceMainThread call: the lists and
    /// services it holds, Run (loads them and starts the queue listener and the loops), the language,
    /// the plug-ins, the config folder and the per-device time synchronisation loop.
    /// </summary>
    public partial class ServiceMainThread
    {
        /// <summary>One second, as the loops sleep it.</summary>
        public const int seconds = 1000;

        #region Parts
        public MessageQueues queues;
        public DeviceList DevList;
        public ArcLoopList ArcList;
        public AlarmsList AlrmList;
        public AlarmsNew AlarmsNew;
        public Mailing SendMail;
        public SNMPMain SNMP;
        public MQTT MQTTsvc;
        public LicensedDeviceManagement LicDevManage;
        public IOnlineReportsPlugin ReportsList;
        public IOnlineGadgetsPlugin Gadget;
        public IOnlineWeatherPlugin Weather;
        public DatabaseBackup DataBaseBackup;
        public DatabaseExport DataExport;
        public DBSettings dBSettings;
        public TimeSyncOps TimeSyncOps;
        public DeviceStatusTesting DevStatusTesting;
        public ArcPatchList ArcPatching;
        public ActualData ActData;
        #endregion

        #region State
        /// <summary>Set by CloseAll; every loop ends when it sees it.</summary>
        public bool Closing;
        /// <summary>The config folder did not exist at start and an older one was found: the client is asked to migrate it.</summary>
        public bool NewConfigFolder;
        private bool copyOldConfigInProgress;
        private string oldCfgDir;
        /// <summary>Everything was loaded; CloseAll saves only then, so a failed start does not overwrite the files.</summary>
        private bool AllLoaded;
        private bool OffLongerThan12h;
        internal bool DisconnectionDebug;
        private readonly Dictionary<int, Thread> TimeSyncThreads = new Dictionary<int, Thread>();
        #endregion

        /// <summary>
        /// Loads the configuration and starts the service: the lists of devices and operations, the
        /// queue listener and the loops. Service1 calls it every 5 s until it returns true.
        /// </summary>
        public bool Run()
        {
            try
            {
                SetLanguage();
                ServiceLog.Info(string.Format("{0} starting, configs in {1}", AppName, ConfigsFolderName));

                if (!Directory.Exists(ConfigsFolderName))
                {
                    oldCfgDir = FindOldConfigDir();
                    NewConfigFolder = oldCfgDir != null;
                }
                if (!NewConfigFolder)
                    CheckAndCreateFolder(ConfigsFolderName);
                CheckAndCreateFolder(ReportsFolderName);
                CheckAndCreateFolder(TempFolderName);

                if (LicDevManage == null)
                    LicDevManage = new LicensedDeviceManagement(this);
                LicDevManage.LoadNew();

                ActData = new ActualData(this);
                DevList = new DeviceList(this);
                ArcList = new ArcLoopList(this);
                DevList.Load();
                ArcList.Load();

                AlrmList = new AlarmsList(this);
                AlrmList.Load();
                AlarmsNew = new AlarmsNew(this);
                AlarmsNew.Load();

                SendMail = new Mailing(this, null);
                TimeSyncOps = new TimeSyncOps(this);
                TimeSyncOps.Load();
                ArcPatching = new ArcPatchList(this);
                ArcPatching.Load();
                DevStatusTesting = new DeviceStatusTesting(this);
                DevStatusTesting.Load();

                DataBaseBackup = new DatabaseBackup(this);
                DataBaseBackup.Load();
                dBSettings = new DBSettings(this);
                DataExport = new DatabaseExport(this);
                DataExport.Load();

                SNMP = new SNMPMain(this);
                MQTTsvc = new MQTT(this);

                LoadAllPlugins();
                LoadReportsPlugin();
                LoadGadgetssPlugin();

                queues = new MessageQueues(ReceiveCompleted, this);
                AllLoaded = true;

                StartLoops();
                StartAlarmLoops();
                StartAllTimeSyncOps();
                StartPatchTasks();
                SNMP.Start();
                MQTTsvc.Start();
                dBSettings.StartRefreshLoop();

                Thread reident = new Thread(DevList.ReidentifyAll) { IsBackground = true, Name = "ReidentifyAll" };
                reident.Start();
                Thread running = new Thread(Running) { IsBackground = true, Name = "Running" };
                running.Start();

                ServiceLog.Info(string.Format("{0} started", AppName));
                return true;
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Service start failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Handler of the service queue: deserializes the request, hands it to Work and waits for
        /// the next one.
        /// </summary>
        private void ReceiveCompleted(object sender, ReceiveCompletedEventArgs e)
        {
            MessageQueue q = (MessageQueue)sender;
            Message m = null;
            try
            {
                m = q.EndReceive(e.AsyncResult);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            if (!Closing)
            {
                try
                {
                    q.BeginReceive();
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex);
                }
            }
            if (m == null)
                return;
            Msg Mes;
            try
            {
                lock (msgSerializer)
                {
                    Mes = (Msg)msgSerializer.Deserialize(m.BodyStream);
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error("Request could not be read", ex);
                return;
            }
            if (Mes == null || Mes.hd == null || Mes.hd.Req == null)
                return;
            ServiceLog.Debug("Request " + Mes.hd.Req);
            Work(Mes);
        }

        #region Language

        /// <summary>
        /// Sets the calling thread's UI culture to the service language (LANGUAGE), so the texts it
        /// sends come in that language.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                if (!string.IsNullOrEmpty(LANGUAGE))
                {
                    CultureInfo ci = new CultureInfo(LANGUAGE);
                    Thread.CurrentThread.CurrentUICulture = ci;
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        #endregion

        #region Plugins

        /// <summary>
        /// Loads the plug-ins of the interfaces the service uses from the plugins folder beside the
        /// program's folder (as ReloadPlugins).
        /// </summary>
        public void LoadAllPlugins()
        {
            try
            {
                PluginCollection.AddPluginsInterface(new Type[] { typeof(ENVIS.Facade.IExportPlugin),
                typeof(ENVIS.Facade.IValueListFunction),typeof(ENVIS.Facade.IReportPlugin),
                typeof(ENVIS.Facade.IBasePanelPlugin),typeof(IOnlineGadgetsPlugin),
                typeof(IOnlineReportsPlugin)});
                PluginCollection.LoadPlugins(Directory.GetParent(System.Windows.Forms.Application.StartupPath).ToString() + @"\plugins\");
            }
            catch (Exception ex)
            {
                ServiceLog.Error("Error in PluginManagerClass", ex);
            }
        }

        /// <summary>The first loaded reports plug-in that runs in a service becomes ReportsList.</summary>
        private void LoadReportsPlugin()
        {
            try
            {
                foreach (IOnlineReportsPlugin p in PluginCollection.GetPluginObjects<IOnlineReportsPlugin>())
                {
                    if (!p.isForService())
                        continue;
                    p.SetMainThread(this);
                    p.Load();
                    ReportsList = p;
                    ServiceLog.Info("Reports plugin loaded");
                    return;
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>The first loaded gadgets plug-in that runs in a service and is supported becomes Gadget, and is started.</summary>
        private void LoadGadgetssPlugin()
        {
            try
            {
                foreach (IOnlineGadgetsPlugin p in PluginCollection.GetPluginObjects<IOnlineGadgetsPlugin>())
                {
                    if (!p.isForService() || !p.isGadgetsSupported())
                        continue;
                    p.SetMainThread(this);
                    p.Load();
                    p.Start();
                    Gadget = p;
                    ServiceLog.Info("Gadgets plugin loaded");
                    return;
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        #endregion

        #region Config

        /// <summary>Creates the folder if it does not exist.</summary>
        public void CheckAndCreateFolder(string folder)
        {
            try
            {
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                    ServiceLog.Debug("Folder created: " + folder);
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error("Failed to create folder " + folder, ex);
            }
        }

        /// <summary>Saves the service's own settings (mail, mail groups, SNMP, MQTT) beside the lists.</summary>
        private void SaveConfig()
        {
            try
            {
                if (SendMail != null)
                {
                    SendMail.Save();
                    SendMail.SaveMailGroup();
                }
                if (SNMP != null)
                    SNMP.Save();
                if (MQTTsvc != null)
                    MQTTsvc.Save();
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>Folder of the service's log file (its first rolling-file appender).</summary>
        public string GetLog4NetLogDir()
        {
            string file = GetLog4NetLogPath();
            return file == null ? null : Path.GetDirectoryName(file);
        }

        /// <summary>The service's log file (its first rolling-file appender), or null.</summary>
        public string GetLog4NetLogPath()
        {
            return QUADETOR.LogFnc.GetLogRollingFileName(ServiceLog);
        }

        #endregion

        #region Drives

        /// <summary>Fills the reply with the fixed drives, their space and the free-space limit the backups and exports keep.</summary>
        private void GetDrivesAndSpaces(Msg Mes)
        {
            if (Mes.bd == null)
                Mes.bd = new MsgBody();
            Mes.bd.ListMyDriveInfo = new List<MyDriveInfo>();
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                try
                {
                    if (d.DriveType != DriveType.Fixed || !d.IsReady)
                        continue;
                    Mes.bd.ListMyDriveInfo.Add(new MyDriveInfo
                    {
                        Name = d.Name,
                        TotalSizeMB = d.TotalSize / (1024 * 1024),
                        FreeSpaceMB = d.AvailableFreeSpace / (1024 * 1024),
                    });
                }
                catch (Exception ex)
                {
                    ServiceLog.Debug(ex);
                }
            }
            Mes.bd.Int = MinimalFreeDriveSpaceInMBytes;
        }

        /// <summary>Stores the free-space limit (MB) the request carries.</summary>
        private void SetDrivesLimit(Msg Mes)
        {
            if (Mes.bd != null && Mes.bd.Int > 0)
                MinimalFreeDriveSpaceInMBytes = Mes.bd.Int;
        }

        #endregion

        #region TimeSync

        /// <summary>
        /// Starts the time-synchronisation loop of the request's device, unless one runs: every
        /// RepTime hours of its TimeSyncOps entry, while enabled, the device clock is set as
        /// ADJUSTTIME does. The loop ends when the entry is removed or the service closes.
        /// </summary>
        public void TimeSyncOp(Msg Mes)
        {
            int DevID = Mes.hd.Device;
            lock (TimeSyncThreads)
            {
                if (TimeSyncThreads.TryGetValue(DevID, out Thread running) && running.IsAlive)
                    return;
                Thread thr = new Thread(() => TimeSyncLoop(DevID)) { IsBackground = true, Name = "TimeSync_" + DevID };
                TimeSyncThreads[DevID] = thr;
                thr.Start();
            }
        }

        private void TimeSyncLoop(int DevID)
        {
            SetLanguage();
            while (!Closing)
            {
                TimeSync ts = TimeSyncOps.Get(DevID);
                if (ts == null)
                {
                    ServiceLog.Debug(string.Format("Time sync operation removed, Device {0}", DevID));
                    return;
                }
                if (ts.Enabled)
                {
                    QUADETOR.Lib.DeviceManager dev = DevList.GetDevMgr(DevID);
                    if (dev == null)
                        return;
                    Msg m = new Msg { hd = new MsgHead { Device = DevID, Req = "ADJUSTTIME" }, bd = new MsgBody() };
                    try
                    {
                        // A device not identified yet (added while it did not answer) is identified
                        // first: AdjustTime picks the device's way of setting its clock from that.
                        if (dev.ident == null)
                            DevList.Reidentify(DevID);
                        if (dev.ident == null)
                            m.bd.ServiceMessage = Resources.GlobalTR.FailedToIdentifyDevice;
                        else
                            lock (GetCmChannelLockProperty(dev.deviceUrl))
                                AdjustTime(m);
                        ServiceLog.Info(string.Format("Time sync, Device {0}: {1}", DevID, m.bd?.ServiceMessage));
                    }
                    catch (Exception ex)
                    {
                        ServiceLog.Error(ex);
                    }
                }
                // Waits RepTime hours (at least one) in 5 s slices, so removal and closing end it soon.
                DateTime next = DateTime.Now.AddHours(Math.Max(1, ts.RepTime));
                while (DateTime.Now < next && !Closing)
                {
                    Thread.Sleep(5 * seconds);
                    if (TimeSyncOps.Get(DevID) == null)
                        return;
                }
            }
        }

        #endregion

        #region Test

        /// <summary>
        /// TESTMESSAGE2: while TestEnabled, every <paramref name="period"/> ms times the reading of
        /// the device list and logs it.
        /// </summary>
        private void DP_PerfomanceTest(long period)
        {
            Thread thr = new Thread(() =>
            {
                while (TestEnabled && !Closing)
                {
                    SW_Request.Restart();
                    int n = DevList.GetList().Count;
                    SW_Request.Stop();
                    ServiceLog.Info(string.Format("Performance test: {0} devices listed in {1} ms", n, SW_Request.ElapsedMilliseconds));
                    Thread.Sleep((int)Math.Max(100, period));
                }
            }) { IsBackground = true, Name = "PerformanceTest" };
            thr.Start();
        }

        #endregion
    }

    /// <summary>
    /// A weather plug-in of the service (WEATHER_ requests). No plug-in of this kind is in the
    /// sources and nothing loads one, so Weather stays null and those requests go unanswered.
    /// </summary>
    public interface IOnlineWeatherPlugin
    {
        Msg ProcessMessage(Msg Mes);
    }
}
