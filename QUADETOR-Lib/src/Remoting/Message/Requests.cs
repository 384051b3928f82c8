namespace QUADETOR.Remoting.Message
{
    /// <summary>
    /// Command names exchanged between clients and the service as plain strings. Each const value
    /// is copied at compile time into every assembly that uses it, so changing a value means
    /// rebuilding both sides. Renaming a field alone changes nothing on the wire.
    /// </summary>
    public class Requests
    {
        /// <summary>
        /// zadost o informace co zarizeni obsluhuje
        /// </summary>
        public const string APP = "APP";

        /// <summary>
        /// GETDEVICES, GETDEVICELIST and GETDEVICE are distinct commands, and a prefix test on
        /// "GETDEVICE" matches all three.
        /// </summary>
        public const string GETDEVICES = "GETDEVICES";
        public const string GETCONNSTATE = "GETCONNSTATE";

        /// <summary>
        /// A prefix test on "BACKUP" matches this and BACKUP_LOAD/BACKUP_SAVE, but not
        /// LOADDEVLISTBACKUP or the DBBACKUP_ commands.
        /// </summary>
        public const string BACKUPDEVLIST = "BACKUPDEVLIST";

        public const string LOADDEVLISTBACKUP = "LOADDEVLISTBACKUP";

        /// <summary>
        /// zadost o informace o licenci (3102)
        /// </summary>
        public const string GETLICINFO_Old = "GETLICINFO";

        /// <summary>
        /// zadost o informace o licenci - a to jak pocet licenci tak povolene MAC adresy v licenci - vraci xml
        /// </summary>
        public const string GETMACANDLICDEVICES_Old = "GETMACANDLICDEVICES";

        /// <summary>
        /// zadost o informace o licenci - a to jak pocet licenci tak povolene MAC adresy v licenci - vraci xml - posle klient i info o tom jaky je pocet licenci a člověk se tak ptát nemusí
        /// </summary>
        public const string LICENSES_GETDEVICES = "LD";

        /// <summary>
        /// zadost pro vlozeni klice - vlozeni, nezapise nikam posle to klientovi a to si s tim pak dela co chce
        /// </summary>
        public const string LICENSES_ADDKEYS = "LICENSES_ADDKEYS";

        public const string LICENSES_STARTTRIAL = "LICENSES_STARTTRIAL";

        /// <summary>
        /// The _Old suffix is only in the field name; the string sent stays LOADLICENSEFILE, as
        /// with the other _Old fields.
        /// </summary>
        public const string LOADLICENSEFILE_Old = "LOADLICENSEFILE";

        /// <summary>
        /// zadost o informace o mailovych upozorneni
        /// </summary>
        public const string GETMAILNTF = "GETMAILNTF";

        /// <summary>
        /// zadost o provedeni nastaveni o mailovych upozorneni
        /// </summary>
        public const string SETMAILNTF = "SETMAILNTF";

        public const string SENDMAILREPORT = "SENDMAILREPORT";

        public const string GETLOGFILE = "GETLOGFILE";

        public const string GETAVAILABLELOGS = "GETAVAILABLELOGS";

        public const string GETDEVICELIST = "GETDEVICELIST";

        public const string AREYOUTHERE = "AREYOUTHERE";

        public const string GETVERSION = "GETVERSION";

        public const string LICENSE_GETVOIDTIME = "LICENSE_GETVOIDTIME";

        public const string GETTIMESYNCLIST = "GETTIMESYNCLIST";

        public const string RETURNCOM = "RETURNCOM";

        public const string ADDDEVICE = "ADDDEVICE";

        public const string ARCLOOPSTATS = "ARCLOOPSTATS";

        public const string REMOVEARCLOOP = "REMOVEARCLOOP";

        public const string STARTSTOPALLLOOP = "STARTSTOPALLLOOP";
        public const string RESETLOOPSTATS = "RESETLOOPSTATS";
        public const string REMOVEALLLOOP = "REMOVEALLLOOP";

        /// <summary>
        /// zadost o spusteni smycky
        /// </summary>
        public const string STARTLOOP = "STARTLOOP";

        /// <summary>
        /// zadost o zastaveni smycky
        /// </summary>
        public const string STOPLOOP = "STOPLOOP";

        /// <summary>
        /// zadost o spusteni vsech  smycek
        /// </summary>
        public const string STARTALLLOOP = "STARTALLLOOP";

        /// <summary>
        /// zadost o zastaveni vsech  smycek
        /// </summary>
        public const string STOPALLLOOP = "STOPALLLOOP";

        public const string SKIPWAITING = "SKIPWAITING";

        /// <summary>
        /// zadost o zmenu parametru archivacni smycky
        /// </summary>
        public const string EDITLOOP = "EDITLOOP";

        /// <summary>
        /// zadost o informaci o povolene archivacni smycce
        /// </summary>
        public const string LOADEDARCLOOP = "LOADEDARCLOOP";

        /// <summary>
        /// zadost o informace o archivacni smycce vcetne jeji kompletni konfigurace
        /// </summary>
        public const string ARCLOOP = "ARCLOOP";

        /// <summary>
        /// zadost o nastaveni modulu Nastavení alarmů
        /// </summary>
        public const string ALARMS_SETSETTING = "ALARMS_SETSETTING";

        /// <summary>
        /// The ALARMS_ commands have no prefix constant of their own, unlike REPORTS_, GADGET_ and
        /// WEATHER_.
        /// </summary>
        public const string ALARMS_GETSETTING = "ALARMS_GETSETTING";

        public const string ALARMS_STATS = "ALARMS_STATS";

        /// <summary>
        /// zadost o nastaveni modulu Nastavení alarmů
        /// </summary>
        public const string ALARMS_SET = "ALARMS_SET";

        public const string ALARMS_LOADED = "ALARMS_LOADED";

        /// <summary>
        /// zadost o vypnuti/zapnuti modulu Nastavení alarmů
        /// </summary>
        public const string ALARMS_DISABLEALL = "ALARMS_DISABLEALL";

        /// <summary>
        /// zadost o vypnuti/zapnuti modulu Nastavení alarmů - pouze pro jeden alarm 
        /// </summary>
        public const string ALARMS_DISABLE = "ALARMS_DISABLE";

        /// <summary>
        /// zadost o spusteni editace smycky tj odstaveni z prace
        /// </summary>
        public const string BEGINEDITLOOP = "BEGINEDITLOOP";

        /// <summary>
        /// zadost o editaci zarizeni
        /// </summary>
        public const string EDITDEVICE = "EDITDEVICE";

        /// <summary>
        /// zadost o spusteni editace zarizeni tj odstaveni z prace
        /// </summary>
        public const string BEGINEDITDEVICE = "BEGINEDITDEVICE";

        /// <summary>
        /// zadost o informace o zarizeni
        /// </summary>
        public const string GETDEVICE = "GETDEVICE";

        /// <summary>
        /// zadost o smazaní zarizeni
        /// </summary>
        public const string REMOVEDEVICE = "REMOVEDEVICE";

        /// <summary>
        /// Most GET...CONFIG values below have a SET... counterpart with the same suffix further
        /// down. Keep the suffix identical when adding a pair.
        /// </summary>
        public const string GETSMPCONFIG = "GETSMPCONFIG";

        public const string GETSMPMSSETTINGCONFIG = "GETSMPMSSETTINGCONFIG";

        public const string GETSMPARCCONFIG = "GETSMPARCCONFIG";

        public const string GETSMPELMERCONFIG = "GETSMPELMERCONFIG";

        public const string GETSMPINSTALLCONFIG = "GETSMPINSTALLCONFIG";

        public const string GETSMPOUTPUTCONFIG = "GETSMPOUTPUTCONFIG";

        public const string GETSMPPQSETTING = "GETSMPPQSETTING";

        public const string GETSMLMNCONFIG = "GETSMLMNCONFIG";
        public const string GETSMYZINSTALLCONFIG = "GETSMYZINSTALLCONFIG";

        public const string GETSMYZARCCONFIG = "GETSMYZARCCONFIG";

        public const string GETSMYZELMERCONFIG = "GETSMYZELMERCONFIG";

        public const string GETSMYZOUTPUTCONFIG = "GETSMYZOUTPUTCONFIG";

        public const string GETNOVARCONFIG = "GETNOVARCONFIG";

        public const string SETSMPCONFIG = "SETSMPCONFIG";

        public const string SETSMPARCCONFIG = "SETSMPARCCONFIG";

        public const string SETSMPELMERCONFIG = "SETSMPELMERCONFIG";

        public const string SETSMPINSTALLCONFIG = "SETSMPINSTALLCONFIG";

        public const string SETSMPOUTPUTCONFIG = "SETSMPOUTPUTCONFIG";

        public const string SETSMPPQSETTING = "SETSMPPQSETTING";

        public const string SETSMLMNCONFIG = "SETSMLMNCONFIG";
        public const string SETSMYZINSTALLCONFIG = "SETSMYZINSTALLCONFIG";

        public const string SETSMYZARCCONFIG = "SETSMYZARCCONFIG";

        public const string SETSMYZELMERCONFIG = "SETSMYZELMERCONFIG";

        public const string SETSMYZOUTPUTCONFIG = "SETSMYZOUTPUTCONFIG";

        public const string SETNOVARCONFIG = "SETNOVARCONFIG";

        public const string IDENTIFY = "IDENTIFY";

        public const string GETCONFIG = "GETCONFIG";

        public const string GETNOTEBOOK = "GETNOTEBOOK";

        /// <summary>
        /// zadost o zjisteni stavu zarizeni
        /// </summary>
        public const string GETSTATUS = "GETSTATUS";

        public const string GETELMERTARIF = "GETELMERTARIF";

        public const string ADJUSTTIME = "ADJUSTTIME";

        /// <summary>
        /// zadost o zjisteni DateTime
        /// </summary>
        public const string GETTIME = "GETTIME";

        public const string SETTIME = "SETTIME";

        /// <summary>
        /// zadost o nastaveni SyncOnPowerSupply
        /// </summary>
        public const string SETTIMESYNCOPS = "SETTIMESYNCOPS";

        public const string SMLMNIDENTIFY = "SMLMNIDENTIFY";

        /// <summary>
        /// ERROR and INFO share this set of names, so no new command may reuse either string.
        /// </summary>
        public const string ERROR = "ERROR";

        public const string ADDARCPATCH = "ADDARCPATCH";

        public const string INFO = "INFO";

        public const string REMOVEARCPATCH = "REMOVEARCPATCH";

        public const string STARTSTOPARCPATCH = "STARTSTOPARCPATCH";

        public const string REMOVEALLARCPATCH = "REMOVEALLARCPATCH";

        public const string GETNRCCONFIG = "GETNRCCONFIG";
        public const string GETSMDCONFIG = "GETSMDCONFIG";

        public const string GETSMDOUTPUTCONFIG = "GETSMDOUTPUTCONFIG";

        public const string SETSMDCONFIG = "SETSMDCONFIG";

        public const string SETSMDOUTPUTCONFIG = "SETSMDOUTPUTCONFIG";

        public const string SETCONFIG = "SETCONFIG";

        public const string SETNRCCONFIG = "SETNRCCONFIG";

        /// <summary>
        /// TESTMESSAGE is a prefix of TESTMESSAGE2, so a StartsWith test for the first also catches
        /// the second unless the longer name is checked first.
        /// </summary>
        public const string TESTMESSAGE = "TESTMESSAGE";

        public const string TESTMESSAGE2 = "TESTMESSAGE2";

        public const string PLUGINS_GETLOADED = "PLUGINS_GETLOADED";

        public const string PLUGINS_RELOADALL = "PLUGINS_RELOADALL";

        #region Reports

        /// <summary>
        /// Every other value in this region starts with this string, so a StartsWith test on it
        /// matches the whole reports group. A new report command must keep the prefix.
        /// </summary>
        public const string REPORTS_ = "REPORTS_";

        /// <summary>
        /// zadost o pridani smycky
        /// </summary>
        public const string REPORTS_ADDLOOP = "REPORTS_ADDLOOP";

        public const string REPORTS_EDITLOOP = "REPORTS_EDITLOOP";

        public const string REPORTS_LOADLOOPS = "REPORTS_LOADLOOPS";

        /// <summary>
        /// zadost o okamzite vygenerovani vybrané smycky
        /// </summary>
        public const string REPORTS_SENDNOW = "REPORTS_SENDNOW";

        public const string REPORTS_REMOVELOOP = "REPORTS_REMOVELOOP";

        public const string REPORTS_GETALLLOOPS = "REPORTS_GETALLLOOPS";

        public const string REPORTS_ENABLEDISABLELOOP = "REPORTS_ENABLEDISABLELOOP";

        public const string REPORTS_GETSETTING = "REPORTS_GETSETTING";

        public const string REPORTS_REMOVEALL = "REPORTS_REMOVEALL";

        #endregion Reports

        public const string SETLOGGERBYREG = "SETLOGGERBYREG";

        #region Gadget

        public const string GADGET_SETGRAPHCONFIG = "GADGET_SETGRAPHCONFIG";
        public const string GADGET_GETGRAPHCONFIG = "GADGET_GETGRAPHCONFIG";
        public const string GADGET_SET = "GADGET_SET";
        public const string GADGET_GET = "GADGET_GET";

        public const string GADGET_GETMEASVALS = "GADGET_GETMEASVALS";
        public const string GADGET_GETPORT = "GADGET_GETPORT";
        public const string GADGET_SETPORT = "GADGET_SETPORT";

        /// <summary>
        /// Same role for the gadget group: all GADGET_ values, including those above it, start with
        /// this string.
        /// </summary>
        public const string GADGET_ = "GADGET_";
        public const string GADGET_GETBYDEVICE = "GADGET_GETBYDEVICE";

        public const string GADGET_LOADLOOPS = "GADGET_LOADLOOPS";

        public const string GADGET_REMOVEALL = "GADGET_REMOVEALL";

        #endregion Gadget

        public const string GETDRIVESINFO = "GETDRIVESINFO";
        public const string SETDRIVESINFO = "SETDRIVESINFO";

        #region DevStatus + DevMaintenance

        public const string DEVSTATUS_GET = "DEVSTATUS_GET";
        public const string DEVSTATUS_SET = "DEVSTATUS_SET";

        public const string DEVMAINTENANCE_TIMESYNC_ENBLDSBL = "DEVMAINTENANCE_TIMESYNC_ENBLDSBL";
        public const string DEVMAINTENANCE_DEVCHECK_ENBLDSBL = "DEVMAINTENANCE_DEVCHECK_ENBLDSBL";
        public const string DEVMAINTENANCE_GET = "DEVMAINTENANCE_GET";
        public const string DEVMAINTENANCE_SET = "DEVMAINTENANCE_SET";

        #endregion DevStatus + DevMaintenance

        #region Device

        public const string DEVICE_DISCONNECT = "DEVICE_DISCONNECT";

        #endregion Device

        #region Backup

        public const string BACKUP_LOAD = "BACKUP_LOAD";
        public const string BACKUP_SAVE = "BACKUP_SAVE";
        /// <summary>
        /// DBBACKUP_, DBEXPORT_ and WEATHER_ share the suffixes ADD, EDIT, BACKUPNOW, REMOVE,
        /// GETALL, ENABLEDISABLE, GETSETTING and REMOVEALL. The suffix alone therefore never
        /// identifies a command; the prefix must be checked too.
        /// </summary>
        public const string DBBACKUP_ADD = "DBBACKUP_ADD";
        public const string DBBACKUP_EDIT = "DBBACKUP_EDIT";
        public const string DBBACKUP_BACKUPNOW = "DBBACKUP_BACKUPNOW";
        public const string DBBACKUP_REMOVE = "DBBACKUP_REMOVE";
        public const string DBBACKUP_GETALL = "DBBACKUP_GETALL";
        public const string DBBACKUP_ENABLEDISABLE = "DBBACKUP_ENABLEDISABLE";

        /// <summary>
        /// zadost o informaci o modulu backup spolu s celym seznamem provedenych backupu
        /// </summary>
        public const string DBBACKUP_GETSETTING = "DBBACKUP_GETSETTING";

        public const string DBBACKUP_REMOVEALL = "DBBACKUP_REMOVEALL";

        #endregion Backup

        #region DB to Excel Export

        public const string DBEXPORT_ADD = "DBEXPORT_ADD";
        public const string DBEXPORT_EDIT = "DBEXPORT_EDIT";
        public const string DBEXPORT_BACKUPNOW = "DBEXPORT_BACKUPNOW";
        public const string DBEXPORT_REMOVE = "DBEXPORT_REMOVE";
        public const string DBEXPORT_GETALL = "DBEXPORT_GETALL";
        public const string DBEXPORT_ENABLEDISABLE = "DBEXPORT_ENABLEDISABLE";

        public const string DBEXPORT_GETSETTING = "DBEXPORT_GETSETTING";

        public const string DBEXPORT_REMOVEALL = "DBEXPORT_REMOVEALL";

        #endregion DB to Excel Export

        #region WEATHER

        /// <summary>
        /// Prefix of every value in the weather region.
        /// </summary>
        public const string WEATHER_ = "WEATHER_";
        public const string WEATHER_ADD = "WEATHER_ADD";
        public const string WEATHER_LOAD = "WEATHER_LOAD";

        public const string WEATHER_EDIT = "WEATHER_EDIT";

        public const string WEATHER_BACKUPNOW = "WEATHER_BACKUPNOW";

        public const string WEATHER_REMOVE = "WEATHER_REMOVE";

        public const string WEATHER_GETALL = "WEATHER_GETALL";

        public const string WEATHER_ENABLEDISABLE = "WEATHER_ENABLEDISABLE";

        public const string WEATHER_GETSETTING = "WEATHER_GETSETTING";

        public const string WEATHER_REMOVEALL = "WEATHER_REMOVEALL";

        #endregion WEATHER

        #region SNMP

        public const string SNMP_SENDTRAP = "SNMP_SENDTRAP";
        public const string SNMP_SETSNMP = "SNMP_SETSNMP";
        public const string SNMP_GETSETTING = "SNMP_GETSETTING";

        #endregion SNMP

        #region MQTT

        public const string MQTT_GETSETTING = "MQTT_GETSETTING";
        public const string MQTT_SETSETTING = "MQTT_SETSETTING";

        #endregion MQTT

        #region DEBUG

        public const string DEBUG_GCCOLLECT = "DEBUG_GCCOLLECT";

        public const string DEBUG_CLEARACTDATA = "DEBUG_CLEARACTDATA";

        /// <summary>
        /// Alias with the same string as DEBUG_CLEARACTDATA, so a receiver cannot tell the two
        /// apart. Using both as case labels in one switch fails to compile.
        /// </summary>
        public const string DEBUG_CLEARDBDATA = DEBUG_CLEARACTDATA;

        public const string DEBUG_DISCONNECT = "DEBUG_DISCONNECT";

        public const string DEBUG_EXPORTACTDATA = "DEBUG_EXPORTACTDATA";

        public const string DEBUG_LICENSES = "DEBUG_LICENSES";

        public const string DEBUG_GETDATANOVARM = "DEBUG_GETDATANOVARM";

        public const string DEBUG_GETACTDATA = "DEBUG_GETACTDATA";

        public const string DEBUG_TOPOLOGYLIST = "DEBUG_TOPOLOGYLIST";

        #endregion DEBUG

        #region MailGroup

        public const string MAILGROUPSETTING = "MAILGROUPSETTING";
        public const string GETMAILGROUPS = "GETMAILGROUPS";

        /// <summary>
        /// Distinct from DEBUG_GETACTDATA, though an EndsWith or Contains test on "GETACTDATA"
        /// matches both.
        /// </summary>
        public const string GETACTDATA = "GETACTDATA";

        /// <summary>
        /// Sits in the MailGroup region but starts with DEBUG_, so a prefix test on "DEBUG_"
        /// matches it too.
        /// </summary>
        public const string DEBUG_GETDATATOPOLOGY = "DEBUG_GETDATATOPOLOGY";

        #endregion MailGroup

        #region Alarm

        /// <summary>
        /// "ALARM_" and "ALARMS_" both start with "ALARM". Only a test on the full prefix,
        /// including the underscore, separates this group from the ALARMS_ commands.
        /// </summary>
        public const string ALARM_GETALLARMS = "ALARM_GETALLARMS";
        public const string ALARM_GETNEWALARM = "ALARM_GETNEWALARM";
        public const string ALARM_SETALARM = "ALARM_SETALARM";
        public const string ALARM_GETNEWALARMEDIT = "ALARM_GETNEWALARMEDIT";
        public const string ALARM_NEWALARMREMOVE = "ALARM_NEWALARMREMOVE";

        #endregion Alarm

        /// <summary>
        /// RECORDINGON and RECORDINGOFF share the leading "RECORDINGO", so only the full string
        /// separates them.
        /// </summary>
        public const string RECORDINGON = "RECORDINGON";

        public const string RECORDINGOFF = "RECORDINGOFF";

        public const string MIGRATECONFIGS = "MIGRATECONFIGS";
    }
}
