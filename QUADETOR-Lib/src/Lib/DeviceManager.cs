/*
 * Holds the connection and identification state of one measuring device and routes every read and
 * write to a driver object, devOp. A caller assigns a DeviceUrl, which builds the communication
 * channel, then connects either directly or on a pool thread, then identifies the device.
 * Identification picks a path by device family, fills ident and notebookSMP and, when bit 7 of
 * SoftwareModules is set, loads universal configs that the archive, constants and error-code
 * queries reuse. Setting ident or notebookSMP raises IdentifyChangedEvent, and connect and
 * identify results are raised through control.Invoke. Stop only sets flags that running connect
 * and identify work polls, and the channel object itself is the lock around open and close.
 */
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.Structures;
using static QUADETOR.Structures.KWZ.UniversalElmeterData;
using QUADETOR.Structures.MBUS;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.ZPA;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;


namespace QUADETOR.Lib
{
    /// <summary>
    /// Most state lives in public fields that drivers and UI code read and write directly. The
    /// properties exist where a change must update derived fields or raise an event.
    /// </summary>
    public class DeviceManager
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(DeviceManager));
        /// <summary>
        /// Guards only the shared instance counter below, not any per-device state.
        /// </summary>
        private static object MyLock = new object();
        /// <summary>
        /// Each constructor copies this counter into CreateIndex and increments it under MyLock, so
        /// the first instance gets 0, the second 1, and so on.
        /// </summary>
        public static int CreateIndexGlobal = 0;
        /// <summary>
        /// Index konstrukce
        /// </summary>
        public int CreateIndex = 0;

        /// <summary>
        /// Identifikátor přístroje
        /// </summary>
        public DeviceUrl deviceUrl = null;
        /// <summary>
        /// Built from deviceUrl by AssignDevice. Connect, asyncConnect and Disconnect lock on this
        /// object, so an open and a close on the same channel never overlap.
        /// </summary>
        public AbstractChannel cm;
        /// <summary>
        /// GUI okno programu (výchozí objekt pro vyvolání událostí)
        /// </summary>
        public IInvocable control = null;//Form
        /// <summary>
        /// Stop flag: Stop sets it, and asyncConnect and Identification clear it when they start.
        /// The async open loop and the protocol fallbacks during identification check it.
        /// </summary>
        public bool Konec = false;
        /// <summary>
        /// When true, identifying a device with bit 7 of SoftwareModules set creates the universal
        /// config objects but skips reading them from the device.
        /// </summary>
        public bool ShortIdent = false;


        public AsyncOperation asyncOperation;

        /// <summary>
        /// Event identifikace
        /// </summary>
        public event IdentifyChangedEventHandler IdentifyChangedEvent;

        /// <summary>
        /// Objekt pro řízení vláken
        /// </summary>
        public ThreadManager threadManager = null;
        /// <summary>
        /// Download
        /// </summary>
        public DownloadManager dowMan = null;

        private Thread _BackGround = null;
        private BackGroundInfo _BackGroundInfo = null;
        
        public delegate void IdentifyChangedEventHandler(DeviceManager devM);
        public delegate void SimpleEventHandler();
        public event SimpleEventHandler BackGroundInfoChangedEvent;
        /// <summary>
        /// Assigning a thread resets BackGroudInfo to null through its setter, so subscribers of
        /// BackGroundInfoChangedEvent learn that the old info no longer applies.
        /// </summary>
        public Thread BackGround
        {
            get => _BackGround; set
            {
                _BackGround = value;
                BackGroudInfo = null;
            }
        }
        /// <summary>
        /// Every assignment, null included, raises BackGroundInfoChangedEvent. An exception thrown
        /// by a handler is logged and does not reach the code that set the value.
        /// </summary>
        public BackGroundInfo BackGroudInfo
        {
            get => _BackGroundInfo; set
            {
                _BackGroundInfo = value;
                try
                {

                    BackGroundInfoChangedEvent?.Invoke();
                }
                catch (System.Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Struktura popisující identifikaci přístroje
        /// </summary>
        public QUADETOR.Structures.SMP.SmpIdentify ident
        {
            get { return _ident; }
            // DeviceConnected and aList are derived from the new value here, with
            // CIdentification.none when it is null, before the backing field changes and the event
            // fires. Changing fields inside the object held in ident does not run this setter, so
            // the identification code reassigns ident to itself to run it again.
            set
            {
                if (value != null)
                {
                    DeviceConnected = value.Identifycation;
                    aList = DeviceConnected.aList;
                }
                else
                {
                    DeviceConnected = CIdentification.none;
                    aList = DeviceConnected.aList;
                }
                _ident = value;
                try
                {

                    IdentifyChangedEvent?.Invoke(this);
                }
                catch (System.Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Struktura obsahující notebook
        /// </summary>
        public QUADETOR.Structures.SMP.SmpNotebook notebookSMP
        {
            get { return _notebook; }
            // Raises the same IdentifyChangedEvent as ident, so subscribers also refresh when only
            // the notebook changes. Handler exceptions are logged and swallowed.
            set//Zkousím event výměny ident při každé změně události notebook. Reflektoval by i novou použitou strukturu
            {
                try
                {
                    _notebook = value;
                    IdentifyChangedEvent?.Invoke(this);
                }
                catch (System.Exception ex)
                {
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Přidejme převod na starý nástroj.. bez navratu
        /// Kontejner s archivy (není v CAL a v old není RAM)
        /// </summary>

        public QUADETOR.Types.ArchiveList aList = new QUADETOR.Types.ArchiveList();
        /// <summary>
        /// Set Language
        /// </summary>
        public string Lang = "";
        /// <summary>
        /// Správa šifrování
        /// </summary>
        public EncryptionManager encryptM = new EncryptionManager();
        /// <summary>
        /// Initialized from uni during identification of universal-config devices.
        /// </summary>
        public DevVC DevV = new DevVC();
        /// <summary>
        /// Kontainer Komunikačního stackprovéhu controlu
        /// </summary>
        public CommunicationControl ComControl = new CommunicationControl();
        public CommunicationResult ComResult = new CommunicationResult();

        /// <summary>
        /// Strutura univerzálních Configú
        /// </summary>
        public QUADETOR.Structures.UniversalConfigs uni = null;
        /// <summary>
        /// uniA holds the archive configs and uniS the status block. Both are created alongside uni
        /// during identification. uniA is set to null when the archive info cannot be read, and
        /// GetArchiveFinderInformation may create or reload it on demand.
        /// </summary>
        public QUADETOR.Structures.UniversalConfigs uniA = null;
        public QUADETOR.Structures.UniversalConfigs uniS = null;
        /// <summary>
        /// Set by GetUniversalConstants only after a constants table was found in a universal CAL
        /// config. While it is non-null, constants are read and written through it instead of the
        /// structure reads.
        /// </summary>
        public QUADETOR.Structures.UniversalConfigs uniCAL = null;


        public QUADETOR.Structures.UniversalConfigs uniAct = null;
        public QUADETOR.Structures.UniversalConfigs uniAvg = null;

        public QUADETOR.Structures.UniversalConfigs uniMax = null;
        public QUADETOR.Structures.UniversalConfigs uniMin = null;

        public QUADETOR.Structures.UniversalConfigs uniMinArch = null;
        public QUADETOR.Structures.UniversalConfigs uniMaxArch = null;
        public QUADETOR.Structures.UniversalConfigs uniMinArchTime = null;
        public QUADETOR.Structures.UniversalConfigs uniMaxArchTime = null;
        public System.DateTime CfgReadDeviceTime;

        public QUADETOR.Structures.UniversalConstants Const = null;

        public QUADETOR.Types.MM.ActData uniActMM = null;
        public QUADETOR.Types.MM.ActData uniAvgMM = null;

        public QUADETOR.Types.MM.ActData uniActEMI = null;
        public QUADETOR.Types.MM.ActData uniAvgEMI = null;

        /// <summary>
        /// Příznak akruální hodnoty
        /// </summary>
        public bool UpdateuniActDict = false;
        /// <summary>
        /// Příznak průměrné hodnoty
        /// </summary>
        public bool UpdateuniAvgDict = false;

        /// <summary>
        /// změna konfigu akt
        /// </summary>
        public int uniActcfgChange = -1;
        /// <summary>
        /// změna konfigu avg
        /// </summary>
        public int uniAvgcfgChange = -1;
        /// <summary>
        /// Akt universální
        /// </summary>
        public Dictionary<string, QUADETOR.Structures.UniversalConfigs.InfoDataDownload> uniActDict = null;
        /// <summary>
        /// Avg universální
        /// </summary>
        public Dictionary<string, QUADETOR.Structures.UniversalConfigs.InfoDataDownload> uniAvgDict = null;

        public object convertActTable = null;
        public object convertAvgTable = null;

        public QUADETOR.Types.Act.ActDictList ListOfActData;
        public QUADETOR.Types.Act.ActDictList ListOfAvgData;

        /// <summary>
        /// Derived from ident by the ident setter and CIdentification.none while nothing is
        /// identified. Several identification branches test its device type right after ident has
        /// been assigned.
        /// </summary>
        public CIdentification DeviceConnected = CIdentification.none;
        /// <summary>
        /// Size maximal message in bytes
        /// </summary>
        public int maxMessageSizeGet;
        /// <summary>
        /// Size maximal message in bytes
        /// </summary>
        public int maxMessageSizeSet;

        /// <summary>
        /// This class assigns envisBusiness, ServiceBll and envisFacade in its constructor and
        /// otherwise only holds these object fields for other layers.
        /// </summary>
        public object NotesGUI = null;
        public object SlavesGUI = null;
        public object envisBusiness = null;
        public object ServiceBll = null;
        public object envisFacade = null;
        public object downloadProgressForm = null;


        /// <summary>
        /// Driver Koder Dekoder
        /// </summary>
        public IQuadetorDeviceOperations devOp = null;



        /// <summary>
        /// Název DLL
        /// </summary>
        public string AssemblyName = "";
        /// <summary>
        /// Verze DLL
        /// </summary>
        public string AssemblyVersion = "";

        /// <summary>
        /// Chybový řetězec
        /// </summary>
        public string Error = "";

        private QUADETOR.Structures.SMP.SmpIdentify _ident;
        private QUADETOR.Structures.SMP.SmpNotebook _notebook;

        /// <summary>
        /// Raw identification objects of the ZPA, M-Bus and REST families, kept alongside the
        /// SmpIdentify built from them during identification.
        /// </summary>
        public QUADETOR.Structures.ZPA.ZPAidentify identZPA = null;
        public QUADETOR.Structures.MBUS.MBUSmeters identMBUS = null;
        public ResDevice identREST = null;
        /// <summary>
        /// Time when url was created..Needed for TINI. Date in URL not accepted
        /// </summary>
        public System.DateTime urlTime;

        /// <summary>
        /// Description used by the Universal_eMeter and Universal_Device paths. When it is null,
        /// the eMeter path fails identification and the Universal_Device path uses MUDS instead.
        /// </summary>
        public QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource e_uds = null;
        /// <summary>
        /// Its ConnectionInfo is parsed into a TINI whose DEV_INFO section supplies the default
        /// device number and the register to read it from. The parsed TINI is stored back in
        /// MUDS.Temp.
        /// </summary>
        public TypeBuildDesc MUDS = null;
        public ErrorCodeClass errCode = null;
        /// <summary>
        /// Original COM speed to which device was connected"
        /// </summary>
        public int OriginalCOMspeed = 0;

        /// <summary>
        /// Connect and Disconect are the values this class assigns after an attempt. Connecting is
        /// set only while a queued asyncConnect is pending or running, and Add is not assigned in
        /// this class.
        /// </summary>
        public enum EConnectionState
        {
            Connect, Disconect, Connecting, Add,
            // The names the device programs (ENVIS.Daq, ENVIS.Online) use for the same states.
            Connected = Connect, Disconnected = Disconect
        }
        public enum EConnectionMode
        {
            Normal, ActData, Config, Download
        }

        /// <summary>
        /// Starts disconnected. Connect, asyncConnect and Disconnect change it, and IdentifyDevice
        /// refuses to run unless it is Connect.
        /// </summary>
        public EConnectionState ConnectedState = EConnectionState.Disconect;

        /// <summary>
        /// Only numbers the instance. devOp, control and the channel stay null, so a caller using
        /// this constructor must assign them before connecting or reading data.
        /// </summary>
        public DeviceManager()
        {
            lock (MyLock)
            {
                CreateIndex = CreateIndexGlobal;
                CreateIndexGlobal++;
            }
        }
        /// <summary>
        /// Returns the device's configuration-change counter from the Cnfgchange item of the
        /// Message config block, optionally rereading that block first. It returns 0 when no
        /// universal config is loaded, when the reread fails or when anything throws, so a real 0
        /// and a failure look the same to the caller.
        /// </summary>
        public int GetCnfgchange(bool Update)
        {
            try
            {
                if (this.uni == null)
                {
                    return 0;//Pokud není načteno uni config.
                }
                int messageIndex = uni.GetConfIC("Message");

                if (Update)
                {
                    if(!uni.UpdateConfig( UniversalConfigs.EDataType.Config, messageIndex))
                    {
                        return 0;
                    }
                }
                return uni.GetValue<int>(messageIndex, "Cnfgchange", 0);
            }
            catch
            {

            }
            return 0;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="deviceOperation"></param>
        /// <param name="control"></param>
        /// <param name="AssemblyName"></param>
        /// <param name="AssemblyVersion"></param>
        public DeviceManager(IQuadetorDeviceOperations deviceOperation, object envisBusiness, object ServiceBll, object envisFacade, IInvocable control, string AssemblyName, string AssemblyVersion)
        {
            this.devOp = deviceOperation;
            // The driver and this manager share one ComControl object, and Stop sets its Stop
            // flag.
            this.devOp.ComControl = this.ComControl;
            this.envisBusiness = envisBusiness;
            this.ServiceBll = ServiceBll;
            this.envisFacade = envisFacade;
            this.control = control;
            this.AssemblyName = AssemblyName;
            this.AssemblyVersion = AssemblyVersion;

            // BackGround starts as a thread over an empty method that is not started here, so the
            // property is never null. The assignment also clears BackGroudInfo through the setter.
            BackGround = new Thread(EmptyThread);
            lock (MyLock)
            {
                CreateIndex = CreateIndexGlobal;
                CreateIndexGlobal++;
            }

        }
        /// <summary>
        /// Empty thread
        /// </summary>
        private void EmptyThread()
        { }
        /// <summary>
        /// Nastaví kumonikacní parametry přístroje
        /// </summary>
        /// <param name="deviceUrl">Url přístroje</param>
        public void AssignDevice(QUADETOR.Communication.DeviceUrl deviceUrl)
        {
            this.deviceUrl = deviceUrl;
            // A new channel is built for each URL, and the previous channel object is not closed
            // here. Callers therefore disconnect first, as ChangeCOMspeed does.
            this.cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            // Clearing ident and notebookSMP through their setters resets DeviceConnected and
            // aList and raises IdentifyChangedEvent twice. Any download manager bound to the old
            // device is dropped.
            ident = null;
            notebookSMP = null;
            dowMan = null;
            // Credentials are copied only when login is enabled and a user name is present. An
            // empty or null name returns early and leaves whatever user and PIN encryptM already
            // held.
            if(deviceUrl != null && deviceUrl.Login != null && deviceUrl.Login.enabled)
            {
                if(deviceUrl.Login.username == null || deviceUrl.Login.username == string.Empty)
                {
                    return;
                }
                encryptM.LogedUserName = deviceUrl.Login.username;
                encryptM.LogedUserPin = deviceUrl.Login.PasswordD;

            }
        }
        /// <summary>
        /// Assign society to Download
        /// </summary>
        /// <param name="dManager">Download entity</param>
        public void AssignDownloadManager(DownloadManager dManager)
        {
            this.dowMan = dManager;
        }
        /// <summary>
        /// Finds the COM speed.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int FindCOMspeed(bool recconect)
        {
            if (deviceUrl == null)
            {
                return 0;
            }
            if (deviceUrl.isTCP)
            {
                return 0;
            }
            if (deviceUrl.isUDP)
            {
                return 0;
            }

            // The port must be free for the probing CommIO objects, so the regular channel is
            // closed first, without raising Disconnected.
            Disconnect(false);

            CommIO cio = null;
            int Speed = 0;
            try
            {
                // The configured rate is tried first, and a configured 0 is skipped. A configured
                // rate that also appears in the list is tried twice. Example: configured 19200
                // with a device at 115200 tries 19200, then 9600, then 115200, and returns 115200.
                int[] speeds = new int[] { deviceUrl.BoundRate, 9600, 115200, 2400, 19200, 38400, 57600, 230400, 460800, 921600 };

                for(int i = 0; i < speeds.Length; i++)
                {
                    if(speeds[i] == 0)
                    {
                        continue;
                    }
                    cio = new CommIO(deviceUrl.ComName, speeds[i],8);
                    // A short per-probe timeout keeps a wrong rate from stalling the search.
                    cio.setTimeOuts(200);
                    cio.open(encryptM);
                    // If the port does not open, the search stops instead of trying further rates,
                    // leaving Speed at 0.
                    if(!cio.isOpen)
                    {
                        break;
                    }
                   
                    // The device is asked for its bootloader version, and any non-null reply
                    // counts as a working rate.
                    var data = this.devOp.GetSmpData(cio, deviceUrl.deviceAddress, typeof(QUADETOR.Structures.SMP.SmpBootloaderVersion), null, encryptM) as QUADETOR.Structures.SMP.SmpBootloaderVersion;
                    cio.close(encryptM);
                    if(data != null)
                    {
                        Speed = speeds[i];
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
            // Closes the last probe port again in case an exception skipped the close inside the
            // loop. Errors from this close are ignored.
            try
            {
                if (cio != null)
                {
                    cio.close(this.encryptM);
                }
            }
            catch
            {

            }
            // Reconnecting uses the unchanged deviceUrl, so the channel reopens at the configured
            // rate, not the one just found. ChangeCOMspeed is what switches the rate.
            if(recconect)
            {
                Connect(false, false);
            }
            return Speed;
        }
        /// <summary>
        /// Switches a serial connection to another baud rate by rewriting the URL. A speed of 0, no
        /// URL, and TCP or UDP URLs are ignored.
        /// </summary>
        public void ChangeCOMspeed(int speed, bool saveOriginalSpeed, bool reconnect)
        {
            if(speed == 0)
            {
                return;
            }
            if (deviceUrl == null)
            {
                return;
            }
            if (deviceUrl.isTCP)
            {
                return;
            }
            if (deviceUrl.isUDP)
            {
                return;
            }
            // With saveOriginalSpeed, the rate in use before the switch is kept in
            // OriginalCOMspeed so a caller can switch back later.
            if (saveOriginalSpeed)
            {
                this.OriginalCOMspeed = deviceUrl.BoundRate;
            }
            Disconnect(false);
           // The rate is replaced as text. With BoundRate 9600 and speed 115200, every ":9600" in
           // UrlString becomes ":115200". If the string contains no ":9600", the new URL equals
           // the old one. AssignDevice then builds a new channel and clears ident, notebook and
           // download manager.
           DeviceUrl du = new DeviceUrl( deviceUrl.UrlString.Replace(string.Format(":{0}", deviceUrl.BoundRate), string.Format(":{0}", speed)));
            AssignDevice(du);
            if (reconnect)
            {
                Connect(false, false);
            }

        }
        /// <summary>
        /// Raised through control.Invoke when identification ends with CreateEvent set, on success
        /// and on failure alike. Handlers look at ident and Error to tell which.
        /// </summary>
        public event EventHandler<EventArgs> Identificated;
        private void OnIdentificated()
        {
            if (Identificated != null)
            {
                Identificated(this, new EventArgs());
            }
        }
        /// <summary>
        /// Rereads the identification from the device and returns false as soon as any compared
        /// field differs from the stored ident. It also returns false without a URL, without a
        /// stored ident, or without loaded universal configs.
        /// </summary>
        public bool CompareIdentify()
        {
            if (deviceUrl == null)
            {
                return false;
            }
            if (ident == null)
            {
                return false;
            }
            if (uni == null)
            {
                return false;
            }
            // The identify read is retried once on null, and two failures return false.
            QUADETOR.Structures.SMP.SmpIdentify idtemp = GetData<QUADETOR.Structures.SMP.SmpIdentify>();
            if (idtemp == null)
            {
                idtemp = GetData<QUADETOR.Structures.SMP.SmpIdentify>();
            }
            if (idtemp == null)
            {
                return false;
            }

            if (ident.BootloaderVersion != idtemp.BootloaderVersion)
            {
                return false;
            }
            if (ident.DeviceAddr != idtemp.DeviceAddr)
            {
                return false;
            }
            if (ident.DeviceNo != idtemp.DeviceNo)
            {
                return false;
            }
            if (ident.HardwareVersion != idtemp.HardwareVersion)
            {
                return false;
            }
            if (ident.SoftwareModules != idtemp.SoftwareModules)
            {
                return false;
            }
            if (ident.SoftwareVersion != idtemp.SoftwareVersion)
            {
                return false;
            }
            // After the header fields, the type fields inside Identifycation must also match one
            // by one.
            if (ident.Identifycation.propsType != idtemp.Identifycation.propsType)
            {
                return false;
            }
            if (ident.Identifycation.deviceType != idtemp.Identifycation.deviceType)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType1 != idtemp.Identifycation.SubDeviceType1)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType2 != idtemp.Identifycation.SubDeviceType2)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType3 != idtemp.Identifycation.SubDeviceType3)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType4 != idtemp.Identifycation.SubDeviceType4)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType5 != idtemp.Identifycation.SubDeviceType5)
            {
                return false;
            }
            if (ident.Identifycation.SubDeviceType6 != idtemp.Identifycation.SubDeviceType6)
            {
                return false;
            }


            //notebook
            QUADETOR.Structures.SMP.SmpNotebook notebookTemp = GetData<QUADETOR.Structures.SMP.SmpNotebook>();

            // Notebook names count only when both the stored and the fresh notebook exist, so a
            // failed notebook read does not make the comparison fail.
            if (notebookSMP != null && notebookTemp != null)
            {
                if (notebookSMP.objekt != notebookTemp.objekt)
                {
                    return false;
                }
                if (notebookSMP.measName != notebookTemp.measName)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Guard against overlapping identifications. It is set before work starts, cleared at the
        /// exits of Identification and IdentifyDevice and by Disconnect, and read and written
        /// without a lock.
        /// </summary>
        bool Identificating = false;
        /// <summary>
        /// Identigfy device
        /// </summary>
        /// <param name="Asynchronous"></param>
        /// <param name="CreateEvent"></param>
        /// <returns></returns>
        public CIdentification IdentifyDevice(bool Asynchronous, bool CreateEvent)
        {
            // Clearing ident first makes DeviceConnected none, so every early return below,
            // including the one for an identification already running, returns none.
            ident = null;
            encryptM.EncryptionRequested = false;
            if (Identificating)
            {
                return DeviceConnected;
            }
            Identificating = true;


            // Without an open connection, the call fails at once with the localized NotConnected
            // text in Error.
            if (ConnectedState != EConnectionState.Connect)
            {
                Error = Resources.GlobalTR.NotConnected;// "Not connected";
                if (CreateEvent)
                {
                    control.Invoke(new ReportCallback(OnIdentificated));
                }
                Identificating = false;
                return DeviceConnected;
            }


            // Asynchronous mode hands CreateEvent to a pool thread and returns none immediately.
            // The result arrives through Identificated or IdentifyChangedEvent, and the worker
            // clears Identificating.
            if (Asynchronous)
            {
                ThreadPool.QueueUserWorkItem(Identification, CreateEvent);
                return DeviceConnected;
            }

            // Synchronous mode passes false so the worker does not raise Identificated itself; it
            // is raised once here instead.
            Identification(false);
            if (CreateEvent)
            {
                control.Invoke(new ReportCallback(OnIdentificated));
            }
            Identificating = false;
            return DeviceConnected;
        }

        /// <summary>
        /// unifikovat identifikaci do driverů. Není admin, poté nastaví defaultní ID
        /// </summary>
        /// <param name="o"></param>
        private void Identification(object o)
        {
            // o is the CreateEvent flag, boxed by QueueUserWorkItem or passed in directly.
            bool CreateEvent = (bool)o;
            Konec = false;
            ident = null;
            // uni and uniA are cleared so configs from a previous device are not reused. Only the
            // universal-config step further down creates them again.
            uni = null;
            uniA = null;
            // Setting the UI culture from Lang makes resource texts placed in Error on this thread
            // use that language. An invalid culture name is ignored.
            if (!string.IsNullOrEmpty(Lang))
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Lang);
                }
                catch
                {

                }
            }

            try
            {
                #region *("IQRF")
                // IQRF devices are not queried. A fixed identification with device number 0 and
                // DEFAULT notebook names is built locally.
                if (deviceUrl.DeviceID == EDeviceType.IQRF)
                {
                    //Sleep for change from ws to wss
                    if (deviceUrl.isTCP)
                    {
                        Thread.Sleep(200);
                    }
                    ident = new QUADETOR.Structures.SMP.SmpIdentify();
                    ident.Identifycation = new CIdentification((ushort)32768, (ushort)1);
                    ident.DeviceNo = 0;

                    notebookSMP = new SmpNotebook(new ByteArray(64));
                    notebookSMP.measName = "DEFAULT";
                    notebookSMP.objekt = "DEFAULT";
                    // Reassigning ident runs its setter again, so DeviceConnected and aList follow
                    // the Identifycation set after the first assignment, and IdentifyChangedEvent
                    // fires with complete data.
                    ident = ident;
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;

                    return;
                }
                #endregion



                #region *("ZPA")
                // The ZPA driver returns ident and notebook ready-made. A null reply ends
                // identification with ident null.
                if (deviceUrl.DeviceID == EDeviceType.ZPA)

                {
                    if (deviceUrl.isTCP)
                    {
                        Thread.Sleep(200);
                    }
                    ZPAidentify zpa = this.devOp.GetZPAData(deviceUrl, typeof(ZPAidentify), deviceUrl.AltDevAddr) as QUADETOR.Structures.ZPA.ZPAidentify;
                    // identZPA is stored even when the reply is null, so it never keeps a previous
                    // device's result.
                    identZPA = zpa;
                    if (zpa == null)
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }
                    ident = zpa.ident;
                    notebookSMP = zpa.notebookSMP;
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;

                    return;
                }
                #endregion

                #region *("UNIVERSAL MODBUS")
                // Needs the e_uds description. The identification type is fixed, and only the
                // device number can come from the meter.
                if (deviceUrl.DeviceID == EDeviceType.Universal_eMeter)
                {
                    if (e_uds == null)
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }
                    //Sleep for change from ws to wss
                    if (deviceUrl.isTCP)
                    {
                        Thread.Sleep(200);
                    }
                    ident = new QUADETOR.Structures.SMP.SmpIdentify();
                    ident.Identifycation = new CIdentification((ushort)4097, (ushort)1);
                    // Same self-assignment as in the IQRF branch, so the setter sees the type just
                    // set.
                    ident = ident;

                    notebookSMP = new SmpNotebook(new ByteArray(64));
                    notebookSMP.measName = e_uds.MeasureName;
                    notebookSMP.objekt = e_uds.ObjectName;
                    try
                    {
                        DataSource.Element el = null;
                        bool ErrorFlag = false;
                        // Each Modbus block in e_uds is read in one request. A block returning
                        // null is skipped, so one unreachable block does not fail the whole
                        // identification.
                        for (int i = 0; i < e_uds.list.Count; i++)
                        {
                            if (e_uds.list[i].DataType == DataSource.EInformation.Modbus)
                            {
                                ByteArray data = this.devOp.GetModbusData(deviceUrl, e_uds.list[i].fnc, e_uds.list[i].StartAddr, e_uds.list[i].Count);
                                if (data == null)
                                {
                                    continue;
                                }
                                for (int j = 0; j < e_uds.list[i].items.Count; j++)
                                {
                                    try
                                    {
                                        el = e_uds.list[i].items[j];
                                        // RelativeAddr counts 16-bit registers while the buffer
                                        // counts bytes, so an item at register 3 is read from byte
                                        // offset 6. The conversion then reads from that offset.
                                        data.counter = (ushort)(el.RelativeAddr * 2);
                                        float value = 0;
                                        switch (el.convert)
                                        {
                                            case PropBuildDesc.EConversionType.u16_be: value = data.read_u16_BE(); break;
                                            case PropBuildDesc.EConversionType.u32_be: value = data.read_u32_BE(); break;
                                            case PropBuildDesc.EConversionType.float_be: value = data.read_float_BE(); break;
                                            case PropBuildDesc.EConversionType.u16_nbe: value = data.read_u16(); break;
                                            case PropBuildDesc.EConversionType.u32_nbe: value = data.read_u32(); break;
                                            case PropBuildDesc.EConversionType.float_nbe: value = data.read_float(); break;
                                            default: value = 0; break;
                                        }

                                        // Only SerialNumber changes the identification; the other
                                        // destination cases store nothing.
                                        switch (el.destGroup)
                                        {
                                            case DataSource.EDestination.SerialNumber:
                                                ident.DeviceNo = (uint)value;
                                                break;
                                            case DataSource.EDestination.ObjectName:

                                                break;
                                            case DataSource.EDestination.MeasureName:

                                                break;
                                            case DataSource.EDestination.DeviceAddress:

                                                break;
                                        }
                                        // ErrorFlag turns true once at least one item has been
                                        // decoded without an exception, so false at the end means
                                        // no item was read.
                                        ErrorFlag = true;
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        // With nothing read, identification fails and ident is cleared.
                        if (ErrorFlag == false)
                        {
                            ident = null;
                            if (CreateEvent)
                            {

                                control.Invoke(new ReportCallback(OnIdentificated));
                            }
                            Identificating = false;
                            return;

                        }
                        // DeviceNo was changed inside ident without going through the setter, so
                        // the change event is raised explicitly.
                        if (IdentifyChangedEvent != null)
                        {
                            IdentifyChangedEvent(this);
                        }
                    }
                    catch
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }

                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;

                    return;
                }
                #endregion

                #region *("MBUS")
                if (deviceUrl.DeviceID == EDeviceType.MBus)

                {
                    if (deviceUrl.isTCP)
                    {
                        Thread.Sleep(200);
                    }

                    DeviceConnected.deviceTypes.Add(EDeviceType.MBus);


                    // MBUSmeters is read in a three-step sequence selected by the inputs 1, 2 and
                    // 3. Step 1 is retried once. Only the result of step 3 is kept, so a null from
                    // it fails the identification.
                    MBUSmeters mbusmeters = this.GetData<MBUSmeters>(1);//Inicilizace command 
                    if (mbusmeters == null)
                    {
                        mbusmeters = this.GetData<MBUSmeters>(1);//druhý pokus
                    }
                    if (mbusmeters != null)
                    {
                        mbusmeters = this.GetData<MBUSmeters>(2);
                        mbusmeters = this.GetData<MBUSmeters>(3);
                        identMBUS = mbusmeters;
                    }
                    if (mbusmeters == null)
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }
                    ident = mbusmeters.ident;
                    notebookSMP = mbusmeters.notebookSMP;
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;

                    return;
                }
                #endregion

                #region *("Universal Device")
                if (deviceUrl.DeviceID == EDeviceType.Universal_Device)
                {
                    // Without e_uds, the device is described by MUDS instead. With neither,
                    // identification fails.
                    if (e_uds == null)
                    {
                        if (MUDS == null)
                        {

                            ident = null;
                            if (CreateEvent)
                            {

                                control.Invoke(new ReportCallback(OnIdentificated));
                            }
                            Identificating = false;
                            return;
                        }
                        //Sleep for change from ws to wss
                        if (deviceUrl.isTCP)
                        {
                            Thread.Sleep(200);
                        }
                        // The TINI built from MUDS.ConnectionInfo is kept in MUDS.Temp. Its
                        // DEV_INFO keys give DefaultDeviceNo and the register that holds the
                        // serial number.
                        TINI ti = new TINI(MUDS.ConnectionInfo, true);
                        MUDS.Temp = ti;
                        ident = new QUADETOR.Structures.SMP.SmpIdentify();
                        ident.Identifycation = new CIdentification((ushort)32768, (ushort)1);
                        ident.DeviceNo = (uint)ti.ReadInt("DEV_INFO", "DefaultDeviceNo", 0);
                        notebookSMP = new SmpNotebook(new ByteArray(64));
                        notebookSMP.measName = "DEFAULT";
                        notebookSMP.objekt = "DEFAULT";
                        int AdressID = ti.ReadInt("DEV_INFO", "AdressID", -1);
                        int AdressFnc = ti.ReadInt("DEV_INFO", "AdressFnc", 0);
                        int AdressType = ti.ReadInt("DEV_INFO", "AdressType", 0);

                        // AdressID -1 means no serial register is configured, and the default
                        // number stays. Otherwise two registers are read with function AdressFnc,
                        // and the first one, big-endian, becomes DeviceNo; for example, bytes 0x01
                        // 0x2C give 300. A read error is logged and the default is kept.
                        if (AdressID != -1)
                        {
                            try
                            {
                                QUADETOR.Structures.ByteArray data = this.devOp.GetModbusData(this.deviceUrl, AdressFnc, AdressID, 2);
                                if (data != null)
                                {
                                    ident.DeviceNo = (uint)data.read_u16_BE();
                                }

                            }
                            catch (Exception ex)
                            {
                                log.Error(ex);
                            }
                        }
                        ident = ident;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }

                    //Sleep for change from ws to wss
                    if (deviceUrl.isTCP)
                    {
                        Thread.Sleep(200);
                    }
                    ident = new QUADETOR.Structures.SMP.SmpIdentify();
                    // With e_uds, the identification types and the serial number come from the
                    // description. A SerialNumber item read below may overwrite the number.
                    ident.Identifycation = new CIdentification((ushort)e_uds.PropsType, (ushort)e_uds.DeviceType);
                    ident.DeviceNo = (uint)e_uds.SerialNumber;
                    ident = ident;

                    notebookSMP = new SmpNotebook(new ByteArray(64));
                    notebookSMP.measName = e_uds.MeasureName;
                    notebookSMP.objekt = e_uds.ObjectName;
                    try
                    {
                        DataSource.Element el = null;
                        bool ErrorFlag = false;
                        for (int i = 0; i < e_uds.list.Count; i++)
                        {
                            if (e_uds.list[i].DataType == DataSource.EInformation.Modbus)
                            {
                                ByteArray data = this.devOp.GetModbusData(deviceUrl, e_uds.list[i].fnc, e_uds.list[i].StartAddr, e_uds.list[i].Count);
                                if (data == null)
                                {
                                    continue;
                                }
                                for (int j = 0; j < e_uds.list[i].items.Count; j++)
                                {
                                    try
                                    {
                                        el = e_uds.list[i].items[j];
                                        data.counter = (ushort)(el.RelativeAddr * 2);
                                        float value = 0;
                                        switch (el.convert)
                                        {
                                            case PropBuildDesc.EConversionType.u16_be: value = data.read_u16_BE(); break;
                                            case PropBuildDesc.EConversionType.u32_be: value = data.read_u32_BE(); break;
                                            case PropBuildDesc.EConversionType.float_be: value = data.read_float_BE(); break;
                                            case PropBuildDesc.EConversionType.u16_nbe: value = data.read_u16(); break;
                                            case PropBuildDesc.EConversionType.u32_nbe: value = data.read_u32(); break;
                                            case PropBuildDesc.EConversionType.float_nbe: value = data.read_float(); break;
                                            // This path also accepts double and 64-bit
                                            // conversions, all narrowed to float before use.
                                            case PropBuildDesc.EConversionType.double_be: value = (float)data.read_double_BE(); break;
                                            case PropBuildDesc.EConversionType.double_nbe: value = (float)data.read_double(); break;
                                            case PropBuildDesc.EConversionType.u64_be: value = (float)data.read_u64_BE(); break;
                                            case PropBuildDesc.EConversionType.u64_nbe: value = (float)data.read_u64(); break;

                                            default: value = 0; break;
                                        }

                                        switch (el.destGroup)
                                        {
                                            case DataSource.EDestination.SerialNumber:
                                                ident.DeviceNo = (uint)value;
                                                break;
                                            case DataSource.EDestination.ObjectName:

                                                break;
                                            case DataSource.EDestination.MeasureName:

                                                break;
                                            case DataSource.EDestination.DeviceAddress:

                                                break;
                                        }
                                        ErrorFlag = true;
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        // Failure here needs both e_uds.Identification and no decoded item.
                        // Without Identification set, the device is accepted with the e_uds values
                        // even when no register answered.
                        if (e_uds.Identification && ErrorFlag == false)
                        {
                            ident = null;
                            if (CreateEvent)
                            {

                                control.Invoke(new ReportCallback(OnIdentificated));
                            }
                            Identificating = false;
                            return;

                        }
                        if (IdentifyChangedEvent != null)
                        {
                            IdentifyChangedEvent(this);
                        }
                    }
                    catch
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }

                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;

                    return;
                }
                #endregion

                #region *("REST API")
                if (deviceUrl.DeviceID == EDeviceType.REST_API)
                {
                    // This pause happens for every REST URL, not only for TCP ones.
                    Thread.Sleep(200);
                    ident = new QUADETOR.Structures.SMP.SmpIdentify();
                    ident.Identifycation = new CIdentification((ushort)16385, (ushort)1);

                    // Bit 7 of SoftwareModules is set in the REST identification. It is the same
                    // bit the generic path below tests before loading universal configs.
                    ident.SoftwareModules |= (1 << 7);
                    identREST = new ResDevice();
                    // ResDevice is initialized from deviceUrl.IP. If that fails, identification
                    // ends with ident null; otherwise device name and number are taken from it.
                    identREST.Initialize(deviceUrl.IP);
                    if(identREST.Initialized == false)
                    {
                        ident = null;
                        if (CreateEvent)
                        {

                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        Identificating = false;
                        return;
                    }
                    notebookSMP = new SmpNotebook(new ByteArray(64));

                    notebookSMP.measName = "DEFAULT";
                    notebookSMP.objekt = "DEFAULT";


                    ident.Identifycation.UserName = identREST.DeviceName;
                    ident.DeviceNo = identREST.DeviceNumber2;
                    ident = ident;
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;


                    return;
                }
                #endregion

                // Generic path for SMP and SMY devices. It reads the identification over two
                // protocols, fills the notebook by device family and, when bit 7 of
                // SoftwareModules is set, loads the universal configs.
                ident = null;
                SmyzIdentify identSm = null;
                SmyzNotebook nbSm = null;



                //Sleep for change from ws to wss
                if (deviceUrl.isTCP)
                {
                    Thread.Sleep(300);
                }
                // Smart meters are asked over SMY first and SMP second, and the fallback is
                // skipped once Stop has set Konec. An SMY reply is converted into an SmpIdentify.
                if (deviceUrl.DeviceID == EDeviceType.SmartMeter)

                {
                    identSm = this.devOp.GetSmyData(deviceUrl, typeof(SmyzIdentify)) as QUADETOR.Structures.SMY_Z.SmyzIdentify;
                    if (Konec == false && identSm == null)
                    {
                        ident = this.devOp.GetSmpData(deviceUrl, typeof(QUADETOR.Structures.SMP.SmpIdentify), encryptM) as QUADETOR.Structures.SMP.SmpIdentify;

                    }

                    if (identSm != null)
                    {
                        ident = new QUADETOR.Structures.SMP.SmpIdentify(identSm);
                    }
                }
                else
                {
                    // Other devices try SMP first, passing this manager to the driver, and fall
                    // back to SMY.
                    ident = this.devOp.GetSmpData(deviceUrl, typeof(QUADETOR.Structures.SMP.SmpIdentify), encryptM, this) as QUADETOR.Structures.SMP.SmpIdentify;
                    if (ident == null)
                    {
                        // When SMP gives nothing, a channel for the same URL is taken from the
                        // factory. If it is closed, the failure is reported as the device closing
                        // the connection for too many connections, and SMY is not tried.
                        QUADETOR.Communication.AbstractChannel cmTemp = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
                        if (cmTemp != null && cmTemp.isOpen == false)
                        {
                            this.Error = Resources.GlobalTR.ConnectionWasForcefulyClosedTooManyConnectionsToDevice;
                            ident = null;
                            if (CreateEvent)
                            {
                                control.Invoke(new ReportCallback(OnIdentificated));
                            }
                            Identificating = false;
                            return;
                        }
                    }
                    if (this.Konec == false && ident == null)
                    {
                        identSm = this.devOp.GetSmyData(deviceUrl, typeof(SmyzIdentify)) as QUADETOR.Structures.SMY_Z.SmyzIdentify;
                    }
                    if (identSm != null)
                    {
                        ident = new QUADETOR.Structures.SMP.SmpIdentify(identSm);
                    }
                }
                if (ident == null)
                {
                    this.Error = "Cannot read Identify";
                    ident = null;
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    Identificating = false;
                    return;
                }


                // From here the notebook is built per device family. Each family branch raises the
                // events and returns, and only devices outside these families reach the
                // universal-config step.
                if (((CIdentificationI)ident.Identifycation).isDeviceType(EDeviceType.EnergyMeter, EDeviceType.PowerMeter, EDeviceType.PowerQuality, EDeviceType.GasTector, EDeviceType.PMS))
                {
                    this.notebookSMP = new SmpNotebook();//je nutno inicilizovat jinak nastane chyba v daležteřejši programu
                    // DeviceConnected already holds the identification just read, set by the ident
                    // setter. For the listed types, the notebook names come from the device type
                    // string without a device read. GasTector, which is absent from this list,
                    // reads its SMY notebook below.
                    if (((CIdentificationI)DeviceConnected).isDeviceType(EDeviceType.EnergyMeter, EDeviceType.PowerMeter, EDeviceType.PowerQuality, EDeviceType.PMS)) //Pokud byl identifikace již provedena v min cyklu
                    {
                        nbSm = new SmyzNotebook(new ByteArray(129)); //Fiktivní notebook
                        nbSm.nazevMereni = DeviceConnected.GetDeviceTypeString(false);
                        nbSm.objekt = DeviceConnected.GetDeviceTypeString(false);

                        this.notebookSMP.objekt = nbSm.objekt;
                        this.notebookSMP.measName = nbSm.nazevMereni;
                        if (CreateEvent)
                        {
                            control.Invoke(new ReportCallback(OnIdentificated));
                        }
                        if (IdentifyChangedEvent != null)
                        {
                            IdentifyChangedEvent(this);
                        }
                        Identificating = false;
                        return;
                    }
                    // If this read returns null, the next line throws, and the outer catch ends
                    // identification with the exception message in Error.
                    nbSm = this.GetData<SmyzNotebook>();
                    this.notebookSMP.objekt = nbSm.objekt;
                    this.notebookSMP.measName = nbSm.nazevMereni;

                    if (CreateEvent)
                    {
                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    if (IdentifyChangedEvent != null)
                    {
                        IdentifyChangedEvent(this);
                    }
                    Identificating = false;

                    return;
                }
                // Data loggers and power monitors get both notebook names from the device type
                // string.
                if (((CIdentificationI)DeviceConnected).isDeviceType(EDeviceType.DataLogger, EDeviceType.PowerMonitor))
                {
                    this.notebookSMP = new SmpNotebook(new ByteArray(64));
                    this.notebookSMP.measName = DeviceConnected.GetDeviceTypeString(false);
                    this.notebookSMP.objekt = DeviceConnected.GetDeviceTypeString(false);

                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    if (IdentifyChangedEvent != null)
                    {
                        IdentifyChangedEvent(this);
                    }
                    Identificating = false;

                    return;

                }
                // For Miniam and SolarLC, the object name comes from the Notebook bytes of the SMC
                // config, and the measurement name is the device type string.
                if (((CIdentificationI)DeviceConnected).isDeviceType(EDeviceType.Miniam, EDeviceType.SolarLC))
                {
                    QUADETOR.Structures.Comar.SMCconfig smcConfig = this.devOp.GetSmpData(deviceUrl, typeof(QUADETOR.Structures.Comar.SMCconfig), encryptM) as QUADETOR.Structures.Comar.SMCconfig;

                    this.notebookSMP = new SmpNotebook(new ByteArray(64));
                    this.notebookSMP.measName = DeviceConnected.GetDeviceTypeString(false);
                    if (smcConfig != null)
                    {
                        string objekt = Zapamatuj.ByteArrayToString(new QUADETOR.Structures.ByteArray(smcConfig.Notebook));
                        // A notebook text equal to this literal becomes DEFAULT. If the config
                        // read fails, objekt keeps whatever the new SmpNotebook holds.
                        if (objekt == "ÿÿÿÿÿÿÿÿ")
                        {
                            objekt = "DEFAULT";

                        }
                        this.notebookSMP.objekt = objekt;
                    }
                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    if (IdentifyChangedEvent != null)
                    {
                        IdentifyChangedEvent(this);
                    }
                    Identificating = false;

                    return;
                }

                // RFM_M devices only get the measurement name set.
                if (((CIdentificationI)DeviceConnected).isDeviceType(EDeviceType.RFM_M))
                {
                    this.notebookSMP = new SmpNotebook(new ByteArray(64));
                    this.notebookSMP.measName = DeviceConnected.GetDeviceTypeString(false);


                    if (CreateEvent)
                    {

                        control.Invoke(new ReportCallback(OnIdentificated));
                    }
                    if (IdentifyChangedEvent != null)
                    {
                        IdentifyChangedEvent(this);
                    }
                    Identificating = false;

                    return;
                }



                // Universal-config devices: Config, Status and the archive info configs are read
                // into uni, uniS and uniA. uniCAL and Const are reset, so GetUniversalConstants
                // fetches calibration data again.
                if ((ident.SoftwareModules & (1 << 7)) != 0)
                {




                    // IdentError stays true while every required read succeeds and becomes false
                    // after a failed one.
                    bool IdentError = true;
                    uni = new QUADETOR.Structures.UniversalConfigs(this);
                    uniA = new QUADETOR.Structures.UniversalConfigs(this);
                    uniS = new QUADETOR.Structures.UniversalConfigs(this);
                    uniCAL = null;
                    Const = null;


                    if (ShortIdent == false)
                    {
                        if (uni.UpdateConfig(QUADETOR.Structures.UniversalConfigs.EDataType.Config) == false)
                        {
                            IdentError = false;
                        }
                        if (IdentError)
                        {//Načtení aktualizačního stavu. Key fialdy nebo NetvvTime nemají definovanou hodnotu
                            if (uniS.UpdateConfig(QUADETOR.Structures.UniversalConfigs.EDataType.Status) == false)
                            {
                                IdentError = false;

                            }



                            // A failed archive-info read is not fatal: uniA becomes null, and
                            // GetArchiveFinderInformation rebuilds it later. On success, the
                            // current Cnfgchange is stored so that method can detect a later
                            // configuration change.
                            if (uniA.GetData(UniversalConfigs.ERezim.InfoConfigs, UniversalConfigs.EDataType.Archive) == false)
                            {
                                uniA = null;

                            }
                            else
                            {
                                uniA.cnfValue = uni.GetValue<byte>(uni.GetConfIC("Message"), "Cnfgchange", -1);

                            }
                            DevV.Initialize(uni);
                        }
                        // A failed Config or Status read fails the whole identification with a
                        // localized error and clears ident.
                        if (IdentError == false)
                        {
                            this.Error = Resources.GlobalTR.CannotReadUniversalConfigs;// "Cannot read Universal Configs";
                            ident = null;
                            if (CreateEvent)
                            {
                                control.Invoke(new ReportCallback(OnIdentificated));
                            }
                            Identificating = false;

                            return;
                        }
                        if (uniA != null)
                        {
                            // aList, taken from DeviceConnected when ident was set, is updated
                            // from the device's archive configs.
                            uniA.UpdateAlist(this.aList);
                        }
                    }
                }
                // All remaining devices read the SMP notebook, retried once. A null result is
                // accepted and leaves notebookSMP null.
                notebookSMP = this.GetData<SmpNotebook>();
                if (notebookSMP == null)
                {
                    notebookSMP = this.GetData<SmpNotebook>();
                }

                if (CreateEvent)
                {
                    control.Invoke(new ReportCallback(OnIdentificated));
                }
                // IdentifyChangedEvent is raised again once notebook and configs are in place.
                if (IdentifyChangedEvent != null)
                {
                    IdentifyChangedEvent(this);
                }
                Identificating = false;
            }
            catch (Exception ex)
            {
                // Any exception ends identification with its message in Error and ident cleared.
                this.Error = ex.Message;
                ident = null;
                if (CreateEvent)
                {

                    control.Invoke(new ReportCallback(OnIdentificated));
                }
                Identificating = false;
                return;

            }

        }
        /// <summary>
        /// Device-type test on the current identification. It returns false instead of throwing
        /// while no device is identified.
        /// </summary>
        public bool isD(params EDeviceType[] p)
        {
            if (ident == null)
            {
                return false;
            }
            if (ident.Identifycation == null)
            {
                return false;
            }
            return ((CIdentificationI)ident.Identifycation).isDeviceType(p);
        }

        /// <summary>
        /// Vytvoří komunikaci s přístrojem
        /// </summary>
        /// <returns></returns>
        public bool Connect(bool Asynchronous, bool CreateEvent)
        {
            // Clears the stop flag that Stop set on the shared ComControl.
            this.ComControl.Stop = false;



            // A connect already in progress is refused and reported as a failure. The running
            // attempt is not affected.
            if (ConnectedState == EConnectionState.Connecting)
            {
                if (CreateEvent)
                {
                    control.Invoke(new ReportCallback(OnConnectionFail));
                }
                return false;
            }

            // Asynchronous mode marks the state Connecting, which blocks further Connect calls
            // until asyncConnect sets Connect or Disconect. It returns true before the outcome is
            // known.
            if (Asynchronous)
            {
                this.ConnectedState = EConnectionState.Connecting;
                ThreadPool.QueueUserWorkItem(asyncConnect, CreateEvent);
            }
            else
            {
                // Synchronous mode with no channel returns false without raising an event or
                // changing the state.
                if (cm == null)
                {
                    return false;
                }
                // Locking the channel keeps this open from overlapping with asyncConnect or
                // Disconnect on the same channel.
                lock (cm)
                {
                    this.cm.Timeout_Connection = deviceUrl.TimeOut_Connection;
                    this.cm.Timeout_Byte = deviceUrl.TimeOut_Byte;

                    // A closed channel is closed once more and given half a second before opening;
                    // errors from that close are ignored.
                    if (cm.isOpen == false)
                    {
                        try
                        {
                            cm.close(encryptM);
                            Thread.Sleep(500);
                        }
                        catch
                        { }
                        try
                        {
                            cm.open(encryptM);
                            ConnectedState = EConnectionState.Connect;
                            if (CreateEvent)
                            {
                                control.Invoke(new ReportCallback(OnConnected));
                            }
                            return true;
                        }
                        catch (Exception ex)
                        {
                            ConnectedState = EConnectionState.Disconect;
                            Error = ex.Message;
                            if (CreateEvent)
                            {
                                control.Invoke(new ReportCallback(OnConnectionFail));
                            }
                            return false;
                        }
                    }
                    else
                    {
                        // An already open channel only has its state set to Connect, and no
                        // Connected event is raised in that case.
                        ConnectedState = EConnectionState.Connect;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Set by asyncConnect to the server certificate when a TLS connection fails on certificate
        /// validity. It is null after every other attempt.
        /// </summary>
        public BasicCertificate LastCertificate = null;
        /// <summary>
        /// Pool-thread part of Connect, where o is the CreateEvent flag. It opens the channel under
        /// the channel lock, then sets the state and raises Connected or ConnectedFail outside the
        /// lock.
        /// </summary>
        private void asyncConnect(object o)
        {
            bool CreateEvent = (bool)o;
            bool isOpen = false;
            Konec = false;
            // Error is preset to the channel-closed text, so a failed open without an exception
            // still leaves a message. The text is not cleared on success.
            this.Error = Resources.GlobalTR.ConnectionProblemChannelIsClosed;
            this.LastCertificate = null;
            if (cm == null)
            {
                ConnectedState = EConnectionState.Disconect;
                try
                {
                    if (CreateEvent)
                    {
                        control.Invoke(new ReportCallback(OnConnectionFail));
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                return;
            }
            lock (cm)
            {
                this.cm.Timeout_Connection = deviceUrl.TimeOut_Connection;
                this.cm.Timeout_Byte = deviceUrl.TimeOut_Byte;
                IAsyncResult openResult = null;
                try
                {
                    if (cm.isOpen)
                    {
                        cm.close(encryptM);
                        Thread.Sleep(500);//museli jsme počkat aby se spravně uzavřel přechozí kanál

                    }
                    // openAsync is polled every 50 ms until it completes or Stop sets Konec. The
                    // outcome is then taken from cm.isOpen, not from the async result.
                    openResult = cm.openAsync(encryptM);
                    if (openResult != null)
                    {

                        while (!openResult.IsCompleted)
                        {
                            if (this.Konec)
                            {
                                break;
                            }
                            Thread.Sleep(50);
                        }

                    }
                    else if (this.cm is TcpIpIO)
                    {
                        // When openAsync returns no handle, a TLS channel reports the failing
                        // stage in ConnectResultTLSb: Item1 false for the connection, Item2 for
                        // the handshake, Item3 for the certificate. In the Item3 case, the
                        // certificate from Item5 is kept in LastCertificate.
                        var rio = (this.cm as QUADETOR.Communication.TcpIpIO);
                        if (rio.isTLS)
                        {
                            if (rio.ConnectResultTLSb.Item1 == false)
                            {
                                Error = Resources.GlobalTR.ConnectionProblemChannelIsClosed;
                            }
                            else if (rio.ConnectResultTLSb.Item2 == false)
                            {
                                Error = String.Format("TLS handshake failed: The server may not support TLS on port {0}.", rio.ipEndPoint.Port);
                            }
                            else if (rio.ConnectResultTLSb.Item3 == false)
                            {
                                Error = "TLS handshake failed: The server certificate is not valid.";
                                this.LastCertificate = rio.ConnectResultTLSb.Item5;
                            }
                        }
                    }
                    isOpen = cm.isOpen;
                }
                catch (Exception ex)
                {
                    Error = ex.Message;
                    openResult = null;
                    isOpen = false;
                }
            }
            // Events are raised after the lock is released, and a failing handler is only logged.
            try
            {
                if (isOpen)
                {
                    ConnectedState = EConnectionState.Connect;
                    if (CreateEvent)
                    {
                        control.Invoke(new ReportCallback(OnConnected));
                    }
                }
                else
                {
                    ConnectedState = EConnectionState.Disconect;
                    if (CreateEvent)
                    {
                        control.Invoke(new ReportCallback(OnConnectionFail));
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Closes the channel and sets the state to disconnected in every case. Exceptions,
        /// including one from a null channel in the lock, are swallowed. Clearing Identificating
        /// lets a new identification start afterwards.
        /// </summary>
        public void Disconnect(bool CreateEvent)
        {
            try
            {
                Identificating = false;
                lock (cm)
                {
                    cm.close(encryptM);
                }
                //Od této chvíle je možno přecházet do breaku 
            }
            catch
            { }
            this.ConnectedState = EConnectionState.Disconect;
            if (CreateEvent)
            {
                control.Invoke(new ReportCallback(OnDisconected));
            }

        }
        /// <summary>
        /// Ukonveni komunikace a objektu
        /// </summary>
        public void Stop()
        {
            this.ComControl.Stop = true;
            this.Konec = true;

        }

        public event EventHandler<EventArgs> Connected;
        public event EventHandler<EventArgs> ConnectedFail;
        public event EventHandler<EventArgs> Connecting;
        public event EventHandler<EventArgs> Disconnected;
        /// <summary>
        /// Parameterless delegate used to pass the On* methods to control.Invoke, so the connection
        /// and identification events are raised through the control object.
        /// </summary>
        public delegate void ReportCallback();

        private void OnConnected()
        {
            if (Connected != null)
            {
                Connected(this, new EventArgs());
            }
        }
        private void OnDisconected()
        {
            if (Disconnected != null)
            {
                Disconnected(this, new EventArgs());
            }
        }
        private void OnConnecting()
        {
            if (Connecting != null)
            {
                Connecting(this, new EventArgs());
            }
        }
        private void OnConnectionFail()
        {
            if (ConnectedFail != null)
            {
                ConnectedFail(this, new EventArgs());
            }
        }

        /// <summary>
        /// Metoda pro zavolání GET přes drivery. Típ T je SMP struktura. Metoda navrátí načtenou hodnotu nebo null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetData<T>()
        {

            // Every read goes through the driver with this manager as context, and callers in this
            // class treat a null result as a failed read.
            return this.devOp.GetData<T>(this);
        }

        public T GetData<T>(object InputData)
        {
            // InputData selects a variant of a read, such as the archive number for SmpArchiveBase
            // or the step number for MBUSmeters.
            return this.devOp.GetData<T>(this, InputData);
        }
        public QuadetorStructure GetData(Type t)
        {
            return GetData(t, null);
        }
        public QuadetorStructure GetData(Type t, object InputData)
        {
            return this.devOp.GetData(this, t, InputData);
        }


        /// <summary>
        /// Metoda pro zavolání SET přes drivery. Typ T1 je SMP struktura. Typ T2 je extendní struktura obsahující extendní data na která se zapisuje. 
        /// Metoda navrátí true, pokud proběhl zápis v pořádku.
        /// </summary>
        /// <typeparam name="T1">SMP struktura</typeparam>
        /// <param name="InputData">Extendní data</param>
        /// <returns>true, pokud proběhl zápis v pořádku</returns>
        public bool SetData(object InputData)
        {
            // The driver gets LogedUserPin plus the device number as its third argument, or 0
            // while nothing is identified. For example, PIN 1234 and DeviceNo 100000 give 101234.
            return this.devOp.SetData(this, InputData, ident == null ? 0 : encryptM.LogedUserPin + ident.DeviceNo);
        }



        public bool ResetCmd(QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes resetCMD)
        {
            // Reset commands carry the same PIN-plus-device-number value as SetData.
            return this.devOp.ResetCmd(this, resetCMD, ident == null ? 0 : encryptM.LogedUserPin + ident.DeviceNo);
        }

        /// <summary>
        /// Zjištění informace o archivu z přístroje adr je adresa archivu v poli archivů: 0 ARC_STD, 1 ARC_PQ_EVENT , 2 ARC_PQ_MAIN, 3 ARC_SUPCAL, 4 ARC_DIF (neni pootreba nastavovat - zobrazí se automaticky)
        /// </summary>
        /// <returns> MemorySpecData</returns>
        public QUADETOR.Types.CArchiveFinderInformation GetArchiveFinderInformation(int Archive)
        {
            CArchiveFinderInformation archiveInformation = new CArchiveFinderInformation();

            //Vstupy pro podprogramy ->2byte celkovydata, 1byte adresa podpr., 4byte kontrolni soucet, 4byte konecne adresy, 4byte pocatecni adresa, 1byte cislo clusteru
            int availableData = SmpDevice.CommBufLength - 19 - 6;
            // availableData starts as the communication buffer length minus the 19 + 6 bytes of
            // request overhead, while XZERO devices use a fixed 3975 instead.
            if (this.ident != null && ((CIdentificationI)ident.Identifycation).isDeviceType(EDeviceType.XZERO))//XZERO MAP STM32F411 512kB velký buffer 
            {
                availableData = 3975;
            }
            #region Univerzalní konfigurace
            try
            {
                // Universal-config devices: the Config block is reread, and its Cnfgchange is
                // compared with the value stored in uniA to decide whether the archive description
                // must be reloaded.
                if (this.uni != null || this.uniA != null)//Univerzální konfigurace
                {
                    uni.GetData(UniversalConfigs.ERezim.Data, UniversalConfigs.EDataType.Config);
                    int akt_cnf = uni.GetValue<byte>(uni.GetConfIC("Message"), "Cnfgchange", -1);
                    // There are three cases. With no uniA yet, info configs and info data are read
                    // into a new object. With a changed Cnfgchange, both are reread. With the same
                    // Cnfgchange, info data are read only when the list is empty. Any failed read
                    // returns null.
                    if (uniA == null)//Pokud nemáme Config tak je budeme načítat
                    {
                        UniversalConfigs uniAtmp = new UniversalConfigs(this);
                        if (uniAtmp.GetData(UniversalConfigs.ERezim.InfoConfigs, UniversalConfigs.EDataType.Archive) == false)
                        {
                            return null;
                        }

                        if (uniAtmp.GetData(UniversalConfigs.ERezim.InfoData, UniversalConfigs.EDataType.Archive) == false)
                        {
                            return null;
                        }
                        uniAtmp.cnfValue = akt_cnf;
                        uniA = uniAtmp;
                    }
                    else
                    {
                        if (uniA.cnfValue != akt_cnf)
                        {
                            if (uniA.GetData(UniversalConfigs.ERezim.InfoConfigs, UniversalConfigs.EDataType.Archive) == false)
                            {
                                return null;
                            }
                            if (uniA.GetData(UniversalConfigs.ERezim.InfoData, UniversalConfigs.EDataType.Archive) == false)
                            {
                                return null;
                            }
                            uniA.cnfValue = akt_cnf;
                        }
                        else
                        {
                            if (uniA.lInfoArchiveD.Count == 0)
                            {
                                if (uniA.GetData(UniversalConfigs.ERezim.InfoData, UniversalConfigs.EDataType.Archive) == false)
                                {
                                    return null;
                                }
                            }
                        }
                    }


                    UniversalConfigs.ArchiveProcessor ap = new UniversalConfigs.ArchiveProcessor();
                    // The archive number is mapped through aList to an archive type, from which
                    // the processor derives record length and period.
                    if (ap.Initialize(uniA.lInfoArchiveC, uniA.lInfoArchiveD, aList.GetByNumber(Archive).ArchiveType, uni) == false)
                    {
                        return null;
                    }
                    archiveInformation.ArchiveLength = ap.Len;
                    // The processor's period is divided by 1000; for example, 60000 gives 60.
                    archiveInformation.RecordInterval = ap.period / 1000;
                    // For these devices, buffer size and reply count come from the device config,
                    // with 7200 and 10 as defaults.
                    availableData = uni.GetValue<int>(0, "CommBufLen", 7200);
                    archiveInformation.RecRepeat = uni.GetValue<int>(0, "ArcReplyCnt", 10);
                }

                #endregion
                else
                {


                    // Other devices map the archive number to a fixed record layout. The length
                    // comes from an empty record of that layout, and the interval is either fixed
                    // or read from the device.
                    switch (Archive)
                    {
                        case 0:

                            QUADETOR.Structures.SMP.SmpStatus stat = GetData<QUADETOR.Structures.SMP.SmpStatus>();
                            if (stat == null)
                            {
                                return null;
                            }
                            archiveInformation.ArchiveLength = stat.ArcConfig.getArchiveLength();
                            archiveInformation.RecordInterval = stat.ArcConfig.RecInterval;

                            // A negative interval from the device is replaced by 0.2.
                            if (stat.ArcConfig.RecInterval < 0)
                            {
                                archiveInformation.RecordInterval = 0.2f;
                            }
                            break;
                        case 1:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveSMProfileRec().getArcLen();
                            archiveInformation.RecordInterval = 60;
                            break;
                        case 2:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveSMProfileRec().getArcLen();
                            archiveInformation.RecordInterval = 60;
                            break;
                        case 3:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveLog().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 4:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePQMain().getArcLen();
                            archiveInformation.RecordInterval = 600;
                            break;
                        case 5:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqEvent().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 6:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveJaltaro().getArcLen();
                            QUADETOR.Structures.SMP.SmpElectricityMeterConfig EnergyConfig = GetData<QUADETOR.Structures.SMP.SmpElectricityMeterConfig>();
                            if (EnergyConfig == null)
                            {
                                return null;
                            }

                            // The device interval is scaled by 15 * 60, so interval 2 gives 1800.
                            archiveInformation.RecordInterval = EnergyConfig.interval * 15 * 60;
                            break;
                        case 7:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePmax().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 8:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqOscilogram().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 9:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqEventTrendArchive().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 10:
                            archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveHDO().getArcLen();
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 11:
                            QUADETOR.Structures.SMP.SmpPqSettings pqSett = GetData<QUADETOR.Structures.SMP.SmpPqSettings>();
                            if (pqSett == null)
                            {
                                return null;
                            }
                            if (ident != null)
                            {
                                archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveVLNY().getArcLen(pqSett, ident.Identifycation);
                            }
                            else
                            {
                                archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveVLNY().getArcLen(pqSett, null);
                            }
                            archiveInformation.RecordInterval = 0;
                            break;
                        case 12:
                            archiveInformation.ArchiveLength = 512;
                            archiveInformation.RecordInterval = 0;
                            break;
                        // An unknown archive number gets length 0, which makes the division below
                        // throw; the catch then returns null.
                        default:
                            archiveInformation.ArchiveLength = 0;
                            archiveInformation.RecordInterval = 0;
                            break;
                    }

                }
                // Records per reply after 50 bytes of headroom. With availableData 7200 and
                // ArchiveLength 100, (7200 - 50) / 100 is 71 in integer arithmetic.
                archiveInformation.ArchiveCount = (availableData - 50) / archiveInformation.ArchiveLength;



                // The archive header, read with the archive number as input, gives capacity and
                // current record. A failed read returns null.
                SmpArchiveBase archivBase = GetData<SmpArchiveBase>((byte)Archive);
                if (archivBase == null)
                {
                    return null;
                }
                archiveInformation.MMaxRec = (int)archivBase.maxRec;
                // A non-negative curRec means the archive has not wrapped, so records 0 to curRec
                // are valid; for example, curRec 120 gives StopRec 120, CurRec 119 and MaxRec 120.
                // A negative curRec means the whole cyclic capacity is filled, so the full maxRec
                // range is used and isCycling is set.
                if (archivBase.curRec >= 0)//Na zařízení jsou zaplněny jen některé archivy -> jen do aktuálního záznamu
                {

                    archiveInformation.StartRec = 0;
                    archiveInformation.StopRec = archivBase.curRec;
                    archiveInformation.CurRec = (archivBase.curRec > 0 ? archivBase.curRec - 1 : 0);
                    archiveInformation.MaxRec = archivBase.curRec;
                    archiveInformation.isCycling = false;
                }
                else//Na zařízení je nahráta celá kapacita cylkického archivu
                {
                    archiveInformation.StartRec = 0;
                    archiveInformation.StopRec = (int)archivBase.maxRec;
                    archiveInformation.CurRec = archivBase.curRec;
                    archiveInformation.MaxRec = (int)archivBase.maxRec;
                    archiveInformation.isCycling = true;
                }
            }
            #region Exception
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
            #endregion
            return archiveInformation;
        }



        /// <summary>
        /// Returns calibration constants as UniversalConstants or SmpConstants, or null. Until
        /// uniCAL is set, it tries the UniversalConstants structure, then the SmpConstants
        /// structure, then the tab item of a universal CAL config. Only the last source caches its
        /// config in uniCAL, and later calls reread only that config.
        /// </summary>
        public object GetUniversalConstants()
        {
            try
            {
                if (uniCAL == null)
                {
                    QUADETOR.Structures.UniversalConstants constTemp = GetData<QUADETOR.Structures.UniversalConstants>();
                    if (constTemp != null)
                    {
                        return constTemp;
                    }


                    QUADETOR.Structures.SMP.SmpConstants constOLD = GetData<SmpConstants>();
                    if (constOLD != null)
                    {
                        return constOLD;
                    }
                    //Otestujeme CAL zda neni UNI config
                    UniversalConfigs uniConfig = new UniversalConfigs(this);
                    if (uniConfig.UpdateConfig(UniversalConfigs.EDataType.Cal) == false)
                    {
                        return null;
                    }
                    // tab is the raw constants table. If it is absent, the call returns null
                    // without caching uniCAL.
                    byte[] tm = uniConfig.GetValueArray<byte[]>(0, "tab", null);
                    if (tm != null)
                    {
                        constTemp = new UniversalConstants(new QUADETOR.Structures.ByteArray(tm));
                    }

                    if (constTemp == null)
                    {
                        return null;
                    }

                    uniCAL = uniConfig;
                    return constTemp;
                }
                if (uniCAL.UpdateConfig(UniversalConfigs.EDataType.Cal) == false)
                {
                    return null;
                }
                byte[] tm2 = uniCAL.GetValueArray<byte[]>(0, "tab", null);
                if (tm2 != null)
                {

                    return new UniversalConstants(new QUADETOR.Structures.ByteArray(tm2));
                }

            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
            return null;
        }
        /// <summary>
        /// Writes constants back through the route GetUniversalConstants found: the CAL config when
        /// uniCAL is set, the generic SetData otherwise. On the CAL route, Const must be a
        /// UniversalConstants; anything else throws, and the catch returns false.
        /// </summary>
        public bool SetUniversalConstants(object Const)
        {
            try
            {

                if (uniCAL != null)
                {
                    byte[] tab = (Const as UniversalConstants).toByteArray().bytes;
                    // The crc item is taken from the last two bytes of the serialized table, low
                    // byte first, so ending bytes 0x34 0x12 give 0x1234.
                    ushort crc = (ushort)(256 * tab[tab.Length - 2 + 1] + tab[tab.Length - 2]);

                    uniCAL.SetValueArray<byte[]>(0, "tab", tab);
                    uniCAL.SetValue<ushort>(0, "crc", crc);
                    // Table and crc are staged in uniCAL and sent to the device in one SetData
                    // call.
                    return uniCAL.SetData(UniversalConfigs.EDataType.Cal);

                }
                return SetData(Const);
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Vrátí chybový kód přístroje
        /// </summary>
        /// <param name="Refresh">Znovu načíst stav z přístroje</param>
        /// <returns></returns>
        public ErrorCodeClass GetErrCode(bool Refresh)
        {
            // With universal configs, an ErrorCodeClass built with int.MaxValue is created once
            // and returned from then on. Refresh has no effect on this route, and the status is
            // not read here.
            if (uni != null)
            {
                if (errCode == null)
                {
                    errCode = new ErrorCodeClass(this, int.MaxValue);
                }
                return errCode;
            }
            // Without a cached result, the first call always reads from the device.
            if (errCode == null)
            {
                Refresh = true;
            }
            if (Refresh)
            {
                int code = int.MaxValue;
                // Only these device types report an error code through SmpStatus. Bits 4 and 7 of
                // the code each set DownloadWarning, so 0x10 or 0x80 sets it and 0x01 does not.
                if (((CIdentificationI)DeviceConnected).isDeviceType(EDeviceType.PowerAnalyzer, EDeviceType.PowerAnalyzerPortable, EDeviceType.PowerQualityMobile, EDeviceType.ComarIO))
                {
                    QUADETOR.Structures.SMP.SmpStatus stat = GetData<QUADETOR.Structures.SMP.SmpStatus>();
                    if (stat != null)
                    {
                        code = stat.ErrCode;
                        ErrorCodeClass result = new ErrorCodeClass(this, code);
                        if ((code & (1 << 4)) != 0)
                        {
                            result.DownloadWarning = true;
                        }
                        if ((code & (1 << 7)) != 0)
                        {
                            result.DownloadWarning = true;
                        }
                        errCode = result;
                        return result;
                    }
                }
                // Other device types, and a failed status read, get int.MaxValue as the code.
                errCode = new ErrorCodeClass(this, code);
            }
            return errCode;
        }
    }
}
