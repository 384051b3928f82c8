/*
 * Holds the settings and running state of one archive download from a device: which archives to
 * read, how records are selected (by time, by record range or by GPRS autoscan), where they go
 * (file or database), and the limits for skipping. A caller fills these in through a constructor,
 * the Typ_Set, Dest_Set and other setters, and can check them with Test before the run. LogStart
 * then builds the report header. When the attached BackgroundWorker completes, a result still at
 * Running becomes BWQuit and LogEnd logs the summary. StopDownload and the skip properties let a
 * caller end a run early, CreateIndex numbers instances in creation order, and the report, custom
 * download and custom save events pass data out to subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using QUADETOR.Types;
using log4net;


namespace QUADETOR.Lib
{
    public class DownloadManager
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(DownloadManager));


        /// <summary>
        /// Guards CreateIndexGlobal so two constructors running at the same time never copy the
        /// same CreateIndex.
        /// </summary>
        private static object MyLock = new object();
        /// <summary>
        /// Next index to hand out. Each constructor copies it into CreateIndex and then increments
        /// it, so the first instance gets 0, the second 1, and so on.
        /// </summary>
        public static int CreateIndexGlobal = 0;

        public DeviceManager devM;

        public int CreateIndex;

        private System.ComponentModel.BackgroundWorker _bw;
        /// <summary>
        /// Each non-null assignment adds bw_RunWorkerCompleted to the worker's completion event,
        /// which is how LogEnd gets called when the worker finishes.
        /// </summary>
        public System.ComponentModel.BackgroundWorker bw
        {
            get
            {
                return _bw;
            }
            set
            {
                _bw = value;
                if (value != null)
                {
                    _bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                }
            }
        }

        /// <summary>
        /// Selection mode. Test and LogStart read extra fields for FromTime (time1, time2), FromRec
        /// (the record fields) and GPRS_AutoScan (ASCdata).
        /// </summary>
        public QUADETOR.Types.EZpusobStahovani TypStahovani = QUADETOR.Types.EZpusobStahovani.AllData;
        public QUADETOR.Types.EDestinationStahovani DestStahovani;
        /// <summary>
        /// Archive numbers to download, while Archive holds the first of them as a byte. An empty
        /// list passed to the list constructor is kept as it is.
        /// </summary>
        public System.Collections.Generic.List<int> ArchiveNumbers;

        public byte Archive;
        /// <summary>
        /// MinValue marks a time as unset, and Test rejects a FromTime download while either bound
        /// still holds it.
        /// </summary>
        public System.DateTime time1 = System.DateTime.MinValue;
        public System.DateTime time2 = System.DateTime.MinValue;

        public string FileName = "";
        public QUADETOR.Types.EFileType FilterIndex;
        public string FileNameRepeat = "";


        public string Server;
        public string DB;
        public string User;
        public string Password;

        public QUADETOR.Structures.SMP.SmpArcConfig arcConfig;

        #region download
        public int StartRec;
        public int StopRec;
        public int RecInMsg;
        public int RecRepeat;
        public bool AutoRecInMsg;
        public bool SaveStatus;
        public bool SaveMinMax;
        public bool SaveAgg;
        public bool DisableRecordCompression;

        #endregion

        #region skip download
        /// <summary>
        /// The MaxValue defaults of this deadline and of StopDownloadAtSize keep the time and size
        /// checks from firing until a caller sets real limits.
        /// </summary>
        public System.DateTime StopDownloadAt = System.DateTime.MaxValue;
        public bool StopDownloadSkip = false;

        public float StopDownloadAtSize = float.MaxValue;

        /// <summary>
        /// True once the user flag is set, the local time passes StopDownloadAt, or DownloadedSize
        /// exceeds StopDownloadAtSize. The size comparison is strict, so with a limit of 100 a
        /// DownloadedSize of exactly 100 does not skip yet, but 100.5 does.
        /// </summary>
        public bool SkipDownload
        {
            get
            {
                if (StopDownloadSkip)
                    return true;
                if (System.DateTime.Now > StopDownloadAt)
                    return true;
                if (DownloadedSize > StopDownloadAtSize)
                    return true;
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same checks as SkipDownload without the size limit: only the user flag and the deadline
        /// count.
        /// </summary>
        public bool SkipDownload2
        {
            get
            {
                if (StopDownloadSkip)
                    return true;
                if (System.DateTime.Now > StopDownloadAt)
                    return true;
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Checks the user flag first, then the size, then the time, so when both limits are
        /// exceeded the size reason is returned. It returns SkipedByTime when nothing applies, so
        /// its answer only identifies a reason after a skip property has returned true.
        /// </summary>
        public EDownloadResul GetSkipReasson()
        {
            if (StopDownloadSkip)
                return EDownloadResul.SkipedByUser;

            if (DownloadedSize > StopDownloadAtSize)
                return EDownloadResul.SkipedByDownloadSize;

            if (System.DateTime.Now > StopDownloadAt)
                return EDownloadResul.SkipedByTime;

            return EDownloadResul.SkipedByTime;
        }

        #endregion

        #region speed measure
        /// <summary>
        /// DownloadedSize in this group is also read by SkipDownload and GetSkipReasson for the
        /// size limit.
        /// </summary>
        public CommunicationControl cmControl = new CommunicationControl();

        public TimeSpan DownloadPeriod = TimeSpan.Zero;
        public float DownloadedSize;

        /// <summary>
        /// Captured when the instance is created, because field initializers run just before the
        /// constructor body.
        /// </summary>
        public DateTime TimeOfStart = DateTime.Now;
        #endregion

        #region Autoscan
        private QUADETOR.Structures.KM_GPRS.Autoscan_SMM_Data _ASCdata;

        /// <summary>
        /// A non-null value gets its dow pointed back at this manager before it is stored. Null is
        /// stored without that step.
        /// </summary>
        public QUADETOR.Structures.KM_GPRS.Autoscan_SMM_Data ASCdata
        {
            get { return _ASCdata; }
            set
            {
                if (value != null)
                    value.dow = this;
                _ASCdata = value;
            }
        }

        #endregion

        #region last TaskList
        public object LastTaskList;
        public bool UseLastTasklist = false;
        public object GUI = null;
        #endregion

        #region nove stahovani
        public ResDevice identREST = null;
        public QUADETOR.Types.DownloadProgressSummary summary1 = null;
        public QUADETOR.Types.DownloadProgressSummary summary2 = null;
        #endregion

        #region Activation

        public QUADETOR.Types.Act.ActDictList ActDictList = null;
        public QUADETOR.Types.Act.ActDictList AvgDictList = null;
        public bool DownloadAct;
        public bool Avg;
        public bool Max;
        public bool Min;
        public DevExpress.Xpo.Session session = null;
        /// <summary>
        /// Set by StopDownload together with Result StopedByUser. This flag is separate from
        /// cmControl.Stop.
        /// </summary>
        public bool Stop = false;
        public bool FunctionDownloadAllArchives = false;
        public object DownloadMaker;
        public object deviceInformation = null;
        public object deviceInformationSMY = null;
        public object deviceInformationSMM_ScanMode = null;
        /// <summary>
        /// Validates settings by throwing an Exception. A file destination needs FileName, FromTime
        /// needs both times moved off MinValue, FromRec needs nonzero RecInMsg and RecRepeat, and
        /// GPRS_AutoScan needs ASCdata. Other modes and destinations pass without checks.
        /// </summary>
        public void Test()
        {
            switch (DestStahovani)
            {
                case QUADETOR.Types.EDestinationStahovani.File:
                    if (string.IsNullOrEmpty(FileName))
                        throw new Exception("Neni nastaveno jmeno souboru");
                    break;
            }
            switch (TypStahovani)
            {
                case QUADETOR.Types.EZpusobStahovani.FromTime:
                    if (time1 == DateTime.MinValue)
                        throw new Exception("Cas neni nastaven");
                    if (time2 == DateTime.MinValue)
                        throw new Exception("Cas neni nastaven");
                    break;
                case QUADETOR.Types.EZpusobStahovani.FromRec:
                    // Either value at zero fails: RecInMsg 50 with RecRepeat 0 throws. StartRec
                    // and StopRec are not checked here.
                    if ((RecInMsg == 0) || (RecRepeat == 0))
                        throw new Exception("Interval zaznamu neni spravne nastaven");
                    break;
                case QUADETOR.Types.EZpusobStahovani.GPRS_AutoScan:
                    if (ASCdata == null)
                        throw new Exception("ASCdata neni nastaven");
                    break;
            }

        }
        #endregion


        #region vystupni reporty
        /// <summary>
        /// Outcome codes stored in Result. CreateEndString writes a code into the end-of-download
        /// summary by its name through ToString.
        /// </summary>
        public enum EDownloadResul : byte
        {
            NotStarted = 0,
            Completed_OK = 1,
            StopedByUser = 2,
            Running = 3,
            NotConnected = 4,
            NotIdentified = 5,
            CannotConnectToDB = 6,
            ProblemWithFile = 7,
            BadSettings = 8,
            UndefinedError = 9,
            BWQuit = 10,
            SkipedByUser = 11,
            SkipedByDownloadSize = 12,
            SkipedByTime = 13,
            DBNoExist = 14,
            DBisOlder = 15,
            DBisNewer = 16,
            DBServerIsEmpty = 17,
            DBNameisEmpty = 18,
            DBUnknown = 19,
            DBLoginFailed = 20,
            ComNotInitialized = 21,
            ComNotSupported = 22,
            ComComError = 23,
            ComTcpError = 24,
            ComTlsError = 25,
            ComCertificateError = 26,
            DownloadError = 27,
            ComNoPermission = 28,
            ComNoEncryption = 29,
            ComEncryptionFailed = 30,
            ComCannotReadUniversalConfigs = 31,
            ArchiveUnavailable = 32,
            NoPermissionsToArchive = 33,
            ArchiveNotExists = 34,
            DBFull = 35,
            DBFullDisk = 36,
            DeviceNotAnswer = 37,
            IOException = 38,
            MEMORY_ERROR = 39,
            INVALID_DATA = 40,
            NoData = 41,
            BadRecordsAreInFile = 42,
            DownloadFinishedWithErrors = 43,
            NoDevice = 44,
            DbError = 45,
            NoNewRecords = 46,
            // Named by the online service's download loop (ENVIS.Online); nothing sets them yet.
            Connection = 47,
            RepeatFirstTask = 48,
        }

        /// <summary>
        /// Defaults to NotStarted (0). StopDownload sets StopedByUser, and bw_RunWorkerCompleted
        /// turns a leftover Running into BWQuit.
        /// </summary>
        public EDownloadResul Result;
        public DownloadRepport downloadReport;
        public CDownloadItem downloadItem;
        public delegate void ReportEventHandler(DownloadRepport rep);
        public event ReportEventHandler ReportEvent;
        /// <summary>
        /// Passes the current downloadReport to subscribers; that report is null until LogStart has
        /// created one.
        /// </summary>
        public void OnReportEvent()
        {
            if (ReportEvent != null)
                ReportEvent(downloadReport);
        }
        #endregion
        #region nove stahovani
        public bool UseNewNotebook = false;
        public object RecPath = null;
        #endregion

        #region casova zaloha dukazy v hl.archivu
        /// <summary>
        /// SetMainTimeInterval sets this flag and fills MA_StartTime and MA_EndTime. Until then
        /// both times hold the moment of construction.
        /// </summary>
        public bool UseTimeIntervalByMainArchive = false;
        public int RecInterval = 0;

        public System.DateTime MA_StartTime = System.DateTime.Now;
        public System.DateTime MA_EndTime = System.DateTime.Now;
        #endregion

        public string ThreadName = "";

        /// <summary>
        /// -1 means no record id. OpenArchive appends a RECID argument only when this differs from
        /// -1.
        /// </summary>
        public int MName_ID = -1;

        public bool isXMLTreeSaved = false;
        #region Export plugin

        public object UniExport = null;
        public object ExportPlugin = null;
        public string ExportFileName = null;
        #endregion
        /// <summary>
        /// Single-archive constructor: stores the settings, wraps the archive number in a
        /// one-element ArchiveNumbers list and takes the next CreateIndex under the lock.
        /// </summary>
        public DownloadManager(DeviceManager devM, System.ComponentModel.BackgroundWorker bw, QUADETOR.Types.EZpusobStahovani TypStahovani, QUADETOR.Types.EDestinationStahovani DestStahovani, int Archive)
        {
            this.devM = devM;
            this.bw = bw;
            this.TypStahovani = TypStahovani;
            this.DestStahovani = DestStahovani;
            // The byte cast keeps only the low 8 bits, so passing 300 stores 44 in Archive while
            // ArchiveNumbers still holds 300.
            this.Archive = (byte)Archive;

            this.ArchiveNumbers = new List<int>();
            this.ArchiveNumbers.Add(Archive);
            lock (MyLock)
            {
                CreateIndex = CreateIndexGlobal;
                CreateIndexGlobal++;
            }
        }

        /// <summary>
        /// Multi-archive constructor: Archive takes the first list entry. A null list becomes a
        /// list holding archive 0, while an empty list leaves Archive at its default 0.
        /// </summary>
        public DownloadManager(DeviceManager devM, System.ComponentModel.BackgroundWorker bw, QUADETOR.Types.EZpusobStahovani TypStahovani, QUADETOR.Types.EDestinationStahovani DestStahovani, System.Collections.Generic.List<int> ArchiveNumbers)
        {
            this.devM = devM;
            this.bw = bw;
            this.TypStahovani = TypStahovani;
            this.ArchiveNumbers = ArchiveNumbers;
            this.DestStahovani = DestStahovani;
            if (ArchiveNumbers != null)
            {
                this.ArchiveNumbers = ArchiveNumbers;
                if (ArchiveNumbers.Count > 0)
                    this.Archive = (byte)ArchiveNumbers[0];
            }
            else
            {
                this.Archive = 0;
                this.ArchiveNumbers = new List<int>();
                this.ArchiveNumbers.Add(this.Archive);
            }
            lock (MyLock)
            {
                CreateIndex = CreateIndexGlobal;
                CreateIndexGlobal++;
            }
        }

        /// <summary>
        /// Runs when the worker finishes. A Result still at Running is recorded as BWQuit before
        /// LogEnd writes the summary, so the log never ends with Running.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Result == EDownloadResul.Running)
                Result = EDownloadResul.BWQuit;


            LogEnd();
        }

        /// <summary>
        /// Stores the bounds for a FromTime download. Checking them is left to Test.
        /// </summary>
        public void Typ_Set(System.DateTime time1, System.DateTime time2)
        {
            this.time1 = time1;
            this.time2 = time2;
        }

        /// <summary>
        /// Stores the record range and batching for a FromRec download. Test requires RecInMsg and
        /// RecRepeat to be nonzero.
        /// </summary>
        public void Typ_Set(int StartRec, int StopRec, int RecInMsg, int RecRepeat, bool AutoRecInMsg)
        {
            this.StartRec = StartRec;
            this.StopRec = StopRec;
            this.RecInMsg = RecInMsg;
            this.RecRepeat = RecRepeat;
            this.AutoRecInMsg = AutoRecInMsg;
        }

        /// <summary>
        /// File destination. Test requires FileName, and OpenArchive opens it when ExportFileName
        /// is null.
        /// </summary>
        public void Dest_Set(string FileName, QUADETOR.Types.EFileType FilterIndex)
        {
            this.FileName = FileName;
            this.FilterIndex = FilterIndex;
        }

        /// <summary>
        /// Database destination. OpenArchive passes these values to ENVIS.exe, adding USER and
        /// PASSWORD only when both are non-null.
        /// </summary>
        public void Dest_Set(string Server, string DB, string User, string Password)
        {
            this.Server = Server;
            this.DB = DB;
            this.User = User;
            this.Password = Password;
        }

        public void SetArcConfig(QUADETOR.Structures.SMP.SmpArcConfig arcConfig)
        {
            this.arcConfig = arcConfig;
        }



        /// <summary>
        /// Marks the run as stopped by the user. For a GPRS autoscan with data attached, it also
        /// sets Konec on ASCdata.
        /// </summary>
        public void StopDownload()
        {
            Stop = true;
            Result = EDownloadResul.StopedByUser;
            if (TypStahovani == QUADETOR.Types.EZpusobStahovani.GPRS_AutoScan && ASCdata != null)
                ASCdata.Konec = true;
        }

        public string MeasName = "DEFAULT";
        public string Objekt = "DEFAULT";
        /// <summary>
        /// Prepares a run: clears the user skip flag, describes the archives, destination and
        /// selection mode, logs that at Info level, and creates a fresh downloadReport with the
        /// description as header and an empty archive list. Any exception is only logged, which can
        /// leave downloadReport null or still holding the previous run's report.
        /// </summary>
        public void LogStart()
        {
            try
            {
                StopDownloadSkip = false;
                string archive_str = "";
                // Archive types are listed only when the device manager has an archive list. Two
                // archives, for example, give two type names joined by one comma and space, with
                // no separator after the last.
                if (this.devM.aList != null)
                    for (int i = 0; i < this.ArchiveNumbers.Count; i++)
                    {
                        archive_str += this.devM.aList.GetByNumber(this.ArchiveNumbers[i]).ArchiveType.ToString();
                        if (i < this.ArchiveNumbers.Count - 1)
                            archive_str += ", ";
                    }
                string Destination = "";
                if (DestStahovani == QUADETOR.Types.EDestinationStahovani.Database)
                    Destination = "DB: Server: " + this.Server + " ,DB: " + this.DB;
                if (DestStahovani == QUADETOR.Types.EDestinationStahovani.File)
                    Destination = "File: " + this.FileName;
                string TypeOfDownload = this.TypStahovani.ToString();
                // Only FromTime and FromRec add their bounds to the description; other modes show
                // just the mode name.
                switch (TypStahovani)
                {
                    case QUADETOR.Types.EZpusobStahovani.FromTime:
                        TypeOfDownload += ": Start: " + this.time1.ToString() + " , Stop: " + this.time2.ToString();
                        break;
                    case QUADETOR.Types.EZpusobStahovani.FromRec:
                        TypeOfDownload += ": Start: " + this.StartRec.ToString() + " , Stop: " + this.StopRec.ToString();
                        break;
                }
                if (log.IsInfoEnabled)
                    log.Info(string.Format("------Download Started------\nDevice={0}\nDeviceUrl={1}\nArchive cnt={2},\nArchive types={3}\nDestination={4}\nType of Download={5}",
                    this.devM.DeviceConnected.GetDeviceTypeString(false), this.devM.deviceUrl.UrlString, this.ArchiveNumbers.Count, archive_str, Destination, TypeOfDownload));

                // The report header puts blank lines between entries and starts with the time in
                // dd.MM.yy HH:mm:ss form, unlike the single-newline log message above.
                string Hlavicka = string.Format("Download Started: {0}\r\n\r\nDevice={1}\r\n\r\nDeviceUrl={2}\r\n\r\nArchive cnt={3},\r\n\r\nArchive types={4}\r\n\r\nDestination={5}\r\n\r\nType of Download={6}\r\n",
                    DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), this.devM.DeviceConnected.GetDeviceTypeString(false), this.devM.deviceUrl.UrlString, this.ArchiveNumbers.Count, archive_str, Destination, TypeOfDownload);

                // Cleared on each start, so LogEnd calls CreateLogFile unless this is set to true
                // again before the run ends.
                FunctionDownloadAllArchives = false;
                downloadReport = new DownloadRepport(this);
                downloadReport.Hlavicka = Hlavicka;
                downloadReport.list = new List<DownloadRepport.ArchiveInfo>();
            }
            catch (System.Exception ex)
            {
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Logs the end summary with doubled line breaks collapsed to single ones, then calls
        /// CreateLogFile with FileName unless FunctionDownloadAllArchives is true. CreateEndString
        /// runs only inside the Info check, so downloadReport.Konec is filled only when Info
        /// logging is on. Exceptions are only logged.
        /// </summary>
        public void LogEnd()
        {
            try
            {
                if (log.IsInfoEnabled)
                {
                    string s = CreateEndString();
                    log.Info(s.Replace("\r\n\r\n", "\r\n"));
                }


                if (FunctionDownloadAllArchives == false)
                    CreateLogFile(FileName);
            }
            catch (System.Exception ex)
            {
                log.Error(ex.Message);
            }
        }
        /// <summary>
        /// Starts from the Result name. When a report exists, it adds the stored and bad record
        /// counts and the report's own text, and also saves the whole string into
        /// downloadReport.Konec.
        /// </summary>
        private string CreateEndString()
        {
            string re = "------Download Finished------  Result=" + Result.ToString();
            if (this.downloadReport != null)
            {
                re += "\r\n\r\nDownloaded Archives: " + this.downloadReport.RecordsStored.ToString();
                re += "\r\nBad Archives: " + this.downloadReport.BadRecords.ToString();
                re += "\r\n\r\n" + this.downloadReport.CreateReport() + "\r\n";
                downloadReport.Konec = re;
            }
            return re;
        }
        public void CreateLogFile(string file)
        {
        }

        /// <summary>
        /// Tato metoda nastavuje download tak, aby vsechny archivy ulozil do nove mereni v databazovem formatu.
        /// </summary>
        public void SetNewNotebook(string MeasName, string Objekt)
        {
            this.UseNewNotebook = true;
            this.MeasName = MeasName;
            this.Objekt = Objekt;
        }
        /// <summary>
        /// Turns on the main-archive time interval and stores its start and end.
        /// </summary>
        public void SetMainTimeInterval(DateTime start, DateTime end)
        {
            UseTimeIntervalByMainArchive = true;
            this.MA_StartTime = start;
            this.MA_EndTime = end;
        }


        /// <summary>
        /// Opens the download result. It looks for ENVIS.exe in the application base directory and,
        /// if found, starts it with the file path or with database arguments. Without ENVIS.exe
        /// only a file destination is opened, by passing FileName to Process.Start. Errors are
        /// logged, not thrown.
        /// </summary>
        public void OpenArchive()
        {
            try
            {
                string exe = "";
                string path = AppDomain.CurrentDomain.BaseDirectory;
                // When the base directory is inside ENVIS.Daq\bin\Debug\, the search moves to the
                // matching ENVIS.App\bin\Debug\ folder.
                if (path.Contains("ENVIS.Daq\\bin\\Debug\\"))
                {
                    path = path.Replace("ENVIS.Daq\\bin\\Debug\\", "ENVIS.App\\bin\\Debug\\");
                }
                if (File.Exists(path + "ENVIS.exe"))
                    exe = path + "ENVIS.exe";
                else if (File.Exists(path + "ENVIS.exe"))
                    exe = path + "ENVIS.exe";

                if (File.Exists(exe))
                {
                    if (DestStahovani == QUADETOR.Types.EDestinationStahovani.File)
                    {
                        // A non-null ExportFileName is opened instead of FileName. An empty result
                        // logs an error and returns without starting anything.
                        string fl = (ExportFileName == null) ? FileName : ExportFileName;
                        string FILE = "FILE:" + fl;

                        if (string.IsNullOrEmpty(fl))
                        {
                            log.Error("Neni nastaveno jmeno souboru pro otevreni");
                            return;
                        }

                        // Only .cea files are handed to ENVIS.exe. Any other extension is passed
                        // to Process.Start as the quoted path itself.
                        if (fl.EndsWith(".cea"))
                            System.Diagnostics.Process.Start(exe, "\"" + fl + "\"");
                        else System.Diagnostics.Process.Start("\"" + fl + "\"");
                    }
                    // SERVER and DB go in as separate quoted arguments, USER and PASSWORD only
                    // when both are set, and a RECID suffix when MName_ID is not -1. For example,
                    // MName_ID 12 appends " RECID:12".
                    if (DestStahovani == QUADETOR.Types.EDestinationStahovani.Database)
                    {
                        string rid = "";
                        if (this.MName_ID != -1)
                            rid = " RECID:" + this.MName_ID.ToString();
                        if (User != null && Password != null)
                        {

                            string db = "DATABAZE:SERVER:" + this.Server + " DB:" + this.DB + " USER:" + this.User + "  PASSWORD:" + this.Password + rid;
                            System.Diagnostics.Process.Start(exe, string.Format("\"SERVER:{0}\" \"DB:{1}\" \"USER:{2}\" \"PASSWORD:{3}\"{4}", this.Server, this.DB, this.User, this.Password, rid));
                        }
                        else
                        {
                            string db = 
                                "DATABAZE:SERVER:" + 
                                this.Server + " DB:" + 
                                this.DB + rid;
                            System.Diagnostics.Process.Start(exe, 
                                string.Format("\"SERVER:{0}\" \"DB:{1}\"{2}", 
                                this.Server, 
                                this.DB, 
                                rid));
                        }

                    }
                }
                else
                {
                    if (DestStahovani == QUADETOR.Types.EDestinationStahovani.File)
                        System.Diagnostics.Process.Start(FileName);
                }

            }
            catch (System.Exception ex)
            {
                log.Error(ex);
            }
        }


        public delegate void CustomDownloadEventHandler(QUADETOR.Structures.ByteArray ba, QUADETOR.Structures.UniversalConfigs.ArchiveProcessor AP);
        public event CustomDownloadEventHandler CustomSaveEvent;
        public event CustomDownloadEventHandler CustomDownloadEvent;
        /// <summary>
        /// Returns false and does nothing when no handler is attached. Otherwise it gives handlers
        /// a new ByteArray over the same bytes with a value s as its second constructor argument.
        /// That value is 2 by default, 4 for ArchiveVersion 1, 8 for version 2, and 8 plus EccPB
        /// for versions 3 and 4: EccPB 4 gives 12.
        /// </summary>
        public bool OnCustomDownloadEvent(QUADETOR.Structures.ByteArray ba, QUADETOR.Structures.UniversalConfigs.ArchiveProcessor AP)
        {
            if (this.CustomDownloadEvent == null)
                return false;
            int s = 2;
            if (AP.ArchiveVersion == 1) s = 4;
            if (AP.ArchiveVersion == 2) s = 8;
            if (AP.ArchiveVersion == 3) s = 8 + AP.EccPB;
            if (AP.ArchiveVersion == 4) s = 8 + AP.EccPB;
            this.CustomDownloadEvent(new QUADETOR.Structures.ByteArray(ba.bytes, s, ba.bytes.Length), AP);
            return true;
        }
        /// <summary>
        /// Forwards the buffer unchanged to CustomSaveEvent handlers, unlike OnCustomDownloadEvent,
        /// and does nothing when none are attached.
        /// </summary>
        public void OnCustomSaveEvent(QUADETOR.Structures.ByteArray ba, QUADETOR.Structures.UniversalConfigs.ArchiveProcessor AP)
        {
            if (this.CustomSaveEvent != null)
                this.CustomSaveEvent(ba, AP);
        }


    }

}
