/*
 * Handles device commands that arrive as Msg requests and answers them by filling a fresh MsgBody
 * and passing the message to queues.SerializeAndSend. Each handler finds the target device through
 * DevList, either as a DeviceManager by the header's device id or as an AvailableDevice whose URL
 * goes to the DeviceProvider on ServiceFacade. Time-sync settings live in TimeSyncOps:
 * SetTimeSyncOps edits them per request, and StartAllTimeSyncOps replays them by starting one
 * background thread per resolvable device. The class also holds folder paths under the common
 * application data directory, logging, locks and the Recording switch for universal devices.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMS;
using QUADETOR.Structures.SMY_Z;
using static QUADETOR.Structures.UniversalConfigs;
using QUADETOR.Types;
using ENVIS.Business;
using ENVIS.Model.DB;
using log4net;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    public partial class ServiceMainThread
    {
        private XmlSerializer msgSerializer = new XmlSerializer(typeof(QUADETOR.Remoting.Message.Msg));
        public QUADETOR.Remoting.Structures.Statistics Stat = new QUADETOR.Remoting.Structures.Statistics();
        public object StatLock = new object();
        private object SendingLock = new object();
        public string LANGUAGE = "";

        public string AppName = "ENVIS.Online 2.5";
        private bool TestEnabled = true;

        /// <summary>
        /// The path is the parent of CommonAppDataPath plus a subfolder. If GetParent returns null,
        /// ?. yields null and string concatenation treats it as empty, so the result is just
        /// \Configs\, rooted at the current drive.
        /// </summary>
        public string ConfigsFolderName = Directory.GetParent(System.Windows.Forms.Application.CommonAppDataPath.ToString())?.ToString() + @"\Configs\";
        public string ReportsFolderName = Directory.GetParent(System.Windows.Forms.Application.CommonAppDataPath.ToString())?.ToString() + @"\Reports";
        public string PluginsFolderName = @"..\plugins";
        public string TempFolderName = Directory.GetParent(System.Windows.Forms.Application.CommonAppDataPath.ToString())?.ToString() + @"\Temp";
        /// <summary>
        /// Goes two directory levels above CommonAppDataPath, so License sits one level higher than
        /// the folder holding Configs, Reports and Temp.
        /// </summary>
        public string LicFolderName = Directory.GetParent(Directory.GetParent(System.Windows.Forms.Application.CommonAppDataPath.ToString()).ToString())?.ToString() + @"\License";
        /// <summary>
        /// These Old paths and PluginsFolderName are relative, so they resolve against the
        /// process's current working directory rather than the data directory.
        /// </summary>
        public string ConfigsFolderNameOld = @"..\Configs\";
        public string ReportsFolderNameOld = @"..\Reports";
        public string PluginsFolderNameOld = @"..\plugins";
        public string TempFolderNameOld = @"..\Temp";
        /// <summary>
        /// Built from the parent of the executable's startup folder, so License sits beside the
        /// program folder. Unlike LicFolderName, this path ends with a backslash.
        /// </summary>
        public string LicFolderNameOld = Directory.GetParent(System.Windows.Forms.Application.StartupPath).ToString() + "\\License\\";
        int MinimalFreeDriveSpaceInMBytes = 1000;

        /// <summary>
        /// A log4net logger named after ServiceMainThread and shared by all instances.
        /// </summary>
        protected static readonly ILog ServiceLog =
            LogManager.GetLogger(typeof(ServiceMainThread));

        /// <summary>
        /// Static, so one lock object is shared across every instance of the class.
        /// </summary>
        private static object syncRoot = new object();

        public ServiceMainThread()
        {

        }

        #region BasicCommands
        /// <summary>
        /// Writes the SmpRTCTime carried in the request to the device named in the header. A
        /// missing body, a missing time or an unknown device each produce a FailedToSetTime reply.
        /// The body is replaced, so the reply keeps the original header but carries only the
        /// message text. The TimeSetSuccessfully reply is queued only when SetData returns true;
        /// when it returns false, nothing is sent.
        /// </summary>
        public void SetPCTime(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Lib.DeviceManager DevMan = null;
            if (Mes.bd == null)
            {
                Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
                Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToSetTime;
                queues.SerializeAndSend(Mes);
                return;
            }
            QUADETOR.Types.SmpRTCTime tim = Mes.bd.SmpRTCTime;
            if (tim == null)
            {
                Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
                Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToSetTime;
                queues.SerializeAndSend(Mes);
                return;
            }

            DevMan = DevList.GetDevMgr(Mes.hd.Device);
            if (DevMan == null)
            {
                Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
                Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToSetTime;
                queues.SerializeAndSend(Mes);
                return;
            }

            if (DevMan.SetData(tim))
            {
                Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
                Mes.bd.ServiceMessage = Resources.GlobalTR.TimeSetSuccessfully;
                queues.SerializeAndSend(Mes);
            }
        }
        #endregion BasicCommands

        #region TimeSync

        /// <summary>
        /// Replies with two lists in one body: the devices DevList reports as supporting time sync,
        /// and every setting stored in TimeSyncOps.
        /// </summary>
        private void GetTimeSyncList(QUADETOR.Remoting.Message.Msg Mes)
        {
            Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
            Mes.bd.ListAvailableDevice = DevList.GetListSuppTimeSync();
            Mes.bd.ListTimeSync = this.TimeSyncOps.GetAll();
            queues.SerializeAndSend(Mes);

        }

        /// <summary>
        /// Returns whatever TimeSyncOps.Get holds for the header's device and reports through
        /// support whether DevList says that device can sync. The two lookups are independent, so a
        /// stored setting can come back together with support set to false.
        /// </summary>
        private QUADETOR.Remoting.Structures.TimeSync GetTimeSync(QUADETOR.Remoting.Message.Msg Mes, ref bool support)
        {

            TimeSync tim = this.TimeSyncOps.Get(Mes.hd.Device);
            support = this.DevList.SuppTimeSync(Mes.hd.Device);
            return tim;
        }

        /// <summary>
        /// A non-null TimeSync means create or update. For a device with no operation yet, the
        /// operation is added and TimeSyncOp runs at once. EditOperation is then applied in both
        /// cases, so a newly added entry is also edited straight away. A null TimeSync removes the
        /// device's operation. Mes.bd must not be null here.
        /// </summary>
        private void SetTimeSyncOps(QUADETOR.Remoting.Message.Msg Mes)
        {
            if (Mes.bd.TimeSync != null)
            {
                if (!this.TimeSyncOps.Exists(Mes))
                {
                    this.TimeSyncOps.AddOperation(Mes);
                    TimeSyncOp(Mes);
                }
                this.TimeSyncOps.EditOperation(Mes);
            }
            else
            {
                this.TimeSyncOps.Remove(Mes);
            }
        }

        /// <summary>
        /// Maps each saved DeviceUrl back to a current device id. An id of 0 means the URL matches
        /// no device, and that entry gets no thread.
        /// </summary>
        private void StartAllTimeSyncOps()
        {
            System.Collections.Generic.List<QUADETOR.Remoting.Structures.TimeSync> TimeList = this.TimeSyncOps.GetAll();
            if (TimeList != null)
            {
                foreach (QUADETOR.Remoting.Structures.TimeSync var in TimeList)
                {
                    // Mes is declared inside the loop, so each thread's lambda captures its own
                    // message rather than the one built in the last iteration.
                    QUADETOR.Remoting.Message.Msg Mes = new QUADETOR.Remoting.Message.Msg();
                    Mes.bd = new QUADETOR.Remoting.Message.MsgBody();
                    Mes.hd = new QUADETOR.Remoting.Message.MsgHead();
                    Mes.hd.Device = this.DevList.GetDevID(var.DeviceUrl.UrlString);
                    if (Mes.hd.Device != 0)
                    {
                        Thread thr = new Thread(new ThreadStart(() => { this.TimeSyncOp(Mes); }));
                        // Background threads do not keep the process alive once its foreground
                        // threads have ended.
                        thr.IsBackground = true;
                        thr.Start();
                    }
                }
            }
        }

        #endregion TimeSync

        #region Smp
        /// <summary>
        /// Reads the notebook via DeviceProvider.GetSmpData from the device the request selects and
        /// replies under the original header. A null result sends no reply.
        /// </summary>
        public void GetNotebook(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            retMes.bd.SmpNotebook = (SmpNotebook)ServiceFacade.instance.DeviceProvider.GetSmpData(AD.DeviceUrl, typeof(SmpNotebook));
            if (retMes.bd.SmpNotebook == null)
            {
                return;
            }
            queues.SerializeAndSend(retMes);
        }

        /// <summary>
        /// Same pattern as GetNotebook, applied to SmpStatus.
        /// </summary>
        public void GetStatus(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            DeviceManager DevMan = new DeviceManager();
            retMes.bd.SmpStatus = (SmpStatus)ServiceFacade.instance.DeviceProvider.GetSmpData(AD.DeviceUrl, typeof(SmpStatus));
            if (retMes.bd.SmpStatus == null)
            {
                return;
            }
            queues.SerializeAndSend(retMes);
        }

        /// <summary>
        /// Same pattern as GetNotebook, applied to SmpIdentify.
        /// </summary>
        public void Identify(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            retMes.bd.SmpIdentify = (SmpIdentify)ServiceFacade.instance.DeviceProvider.GetSmpData(AD.DeviceUrl, typeof(SmpIdentify));
            if (retMes.bd.SmpIdentify == null)
            {
                return;
            }
            queues.SerializeAndSend(retMes);
        }

        /// <summary>
        /// Same read for SmpElectricityMeterConfig, but here the reply is queued even when the
        /// provider returns null.
        /// </summary>
        public void GetJaltaroTarif(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            retMes.bd.SmpElectricityMeterConfig = (SmpElectricityMeterConfig)ServiceFacade.instance.DeviceProvider.GetSmpData(AD.DeviceUrl, typeof(SmpElectricityMeterConfig));           
            queues.SerializeAndSend(retMes);
        }
        #endregion Smp

        #region Smly

        public void GetSMLMNIdentify(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            // If the request's device cannot be resolved, the method returns without sending a
            // reply.
            if (AD == null)
            {
                return;
            }
            DeviceUrl DevUrl = AD.DeviceUrl;
            //Identify Data
            SmyzIdentify SMYZ_Identify = (SmyzIdentify)ServiceFacade.instance.DeviceProvider.GetSmyData(DevUrl, typeof(SmyzIdentify));
            return;
        }
        public void GetNovarIdentify(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Message.Msg retMes = new QUADETOR.Remoting.Message.Msg();
            retMes.hd = Mes.hd;
            QUADETOR.Remoting.Structures.AvailableDevice AD = DevList.GetSelectedDevice(Mes);
            if (AD == null)
            {
                return;
            }
            DeviceUrl DevUrl = AD.DeviceUrl;
            //Identify Data
            SmyzIdentify SMYZ_Identify = (SmyzIdentify)ServiceFacade.instance.DeviceProvider.GetSmyData(DevUrl, typeof(SmyzIdentify));
            return;
        }

        public void GetNovarDataType(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        public void GetNovarESSType(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        public void GetNovarRegParType(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        public void GetNovarState(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        public void GetNovarSetMap(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        public void GetNovarStatus(QUADETOR.Remoting.Message.Msg Mes)
        {

        }

        #endregion Smly

        #region Universal

        private object getlog_lock = new object();

        private object OffLongerThan12h_lock = new object();

        /// <summary>
        /// Sets the Recording field at index 0 of the universal settings to 1 for On and 0 for Off,
        /// then writes the AcqParam block to the device. A failed write is tried once more, and the
        /// result of that second attempt is not checked. Devices with no manager or no uniS are
        /// left unchanged.
        /// </summary>
        private void Recording(QUADETOR.Remoting.Message.Msg msg, bool On)
        {
            DeviceManager DevMan = DevList.GetDevMgr(msg.hd.Device);
            if (DevMan != null && DevMan.uniS != null)
            {
                DevMan.uniS.SetValue(0, "Recording", (On == true) ? (byte)1 : (byte)0);
                if (!DevMan.uniS.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.AcqParam))
                {
                    DevMan.uniS.SetData(QUADETOR.Structures.UniversalConfigs.EDataType.AcqParam);
                }
            }
        }

        #endregion Universal

        private Dictionary<string, object> CmChanLockDict = new Dictionary<string, object>();

        Stopwatch SW_Request = new Stopwatch();
        Stopwatch Stopky = new Stopwatch();

    }
}
