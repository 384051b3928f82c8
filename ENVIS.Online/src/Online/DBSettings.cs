/*
 * Keeps a service's view of online database configurations in step with one or more SQL databases
 * listed in an XML file in the configs folder. Each DBSet logs into its database, reads download,
 * export and connection configurations, and turns them into archive download loops, data export
 * entries and device identification jobs on the shared ServiceMainThread. A background loop
 * refreshes every set about once a minute and writes changed download statistics back every five
 * seconds. A separate thread identifies the devices named by connection configurations and stores
 * the results. The url-to-device map and the per-configuration Tag objects carry state between
 * refreshes and are marked and swept on each pass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QUADETOR.Lib;
using static ENVIS.Business.ServiceBll;
using QUADETOR.Remoting.BinPackBrutes;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;
using DevExpress.Xpo;
using QUADETOR.Structures.SMP;
using static ENVIS.Model.UniDataStore;
using QUADETOR.Structures;
using System.Xml.Serialization;
using QUADETOR.Types;
using System.IO;
using QUADETOR.Communication;
using System.Linq;
using log4net;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using ICSharpCode.SharpZipLib.Zip;

namespace ENVIS.Online
{
    /// <summary>
    /// Owns the DBSet list loaded from the XML file, the refresh thread, the identification thread
    /// and a URL-to-device-ID map shared by all sets. The constructor must run before any instance
    /// method, because it sets the static main reference that the nested classes also use.
    /// </summary>
    public class DBSettings
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(DBSettings));

        /// <summary>
        /// Static, so every DBSettings and the nested IdentifyOper and IdentifyRow share the
        /// service most recently passed to a constructor.
        /// </summary>
        static ServiceMainThread main;

        /// <summary>
        /// Appended directly to main.ConfigsFolderName, so that folder name must carry its own
        /// trailing separator for the path to land inside it.
        /// </summary>
        const string filename = "DB.xml";
        /// <summary>
        /// Stays null when the XML file is missing or cannot be read, which keeps StartRefreshLoop
        /// from starting and makes GetExports return null.
        /// </summary>
        List<DBSet> DBSets;
        Thread thr;
        /// <summary>
        /// Set only by StopRefreshLoop; Loop checks it after each five-second sleep and returns.
        /// </summary>
        bool Stop;
        /// <summary>
        /// Thread running IdentLoop. A new one is started only after the previous one has finished,
        /// so identification passes never overlap.
        /// </summary>
        Thread thrIdent;

        /// <summary>
        /// Pairs a device ID from main.DevList with a flag used to mark and sweep URLs that no
        /// configuration references any more.
        /// </summary>
        class IntDel
        {
            public int Value;
            public bool Del;
            public IntDel(int value, bool del)
            {
                Value = value;
                Del = del;
            }
        }

        /// <summary>
        /// Maps a device URL string to its device ID across all DBSets. RefreshDevices marks every
        /// entry, each DBSet.Refresh unmarks or adds the URLs it still uses, and entries still
        /// marked are removed afterwards.
        /// </summary>
        Dictionary<string, IntDel> urlDevD = new Dictionary<string, IntDel>();

        /// <summary>
        /// Loading happens here, so each DBSet connects to its database and reads its export
        /// configurations during construction.
        /// </summary>
        public DBSettings(ServiceMainThread mainT)
        {
            main = mainT;
            Load();
        }

        /// <summary>
        /// Reads the ToDB list from the XML file, creates a DBSet for each entry, then lets every
        /// entry convert its password via PSWtoKredenc. If any entry reports a change, the whole
        /// list is written back with Save. Errors are logged and leave DBSets as it was.
        /// </summary>
        public void Load()
        {
            using (SW.Start())
            {
                try
                {
                    XmlSerializer xmls = new XmlSerializer(typeof(List<ToDB>));
                    string fn = $"{main.ConfigsFolderName}{filename}";
                    if (File.Exists(fn))
                    {
                        List<ToDB> e;
                        using (FileStream fs = File.OpenRead(fn))
                            e = xmls.Deserialize(fs) as List<ToDB>;
                        DBSets = new List<DBSet>();
                        foreach (var item in e)
                            DBSets.Add(new DBSet(item));
                        // Using |= means every entry is still converted after one has already
                        // reported a change; a short-circuit or would stop calling PSWtoKredenc at
                        // the first true.
                        bool newKeys = false;
                        foreach (var item in e)
                            newKeys |= item.PSWtoKredenc();
                        if (newKeys)
                            Save(e);
                    }
                    else
                        log.Debug("File '" + fn + "' does not exists.");
                }
                catch (Exception ex) { log.Error(ex); }
            }
        }


        /// <summary>
        /// Thread body of the refresh loop. It runs one RefreshDevices pass, then twelve
        /// five-second waits, each followed by a SaveChanges call on every DBSet. Devices and
        /// configurations are therefore refreshed about once a minute plus processing time, and
        /// statistics are saved about every five seconds. Exceptions from either step are logged
        /// and the loop goes on; only Stop ends it.
        /// </summary>
        private void Loop()
        {
            while (true)
            {
                try
                {
                    using (SW.Start())
                        RefreshDevices();
                }
                catch (Exception ex) { log.Error(ex); }
                // Stop is checked after each sleep, so stopping waits at most one sleep plus the
                // step that is running.
                for (int i = 0; i < 12; i++)
                {
                    for (int j = 0; j < 1; j++)
                    {
                        Thread.Sleep(5000);
                        if (Stop) return;
                    }
                    try
                    {
                        // The out counts from SaveChanges are discarded here. An exception from
                        // one DBSet skips the remaining sets until the next five-second tick.
                        foreach (var item in DBSets)
                            item.SaveChanges(main, out int cfgs, out int downCfgs, out int savedDownCfgs);
                    }
                    catch (Exception ex) { log.Error(ex); }
                }
            }
        }

        /// <summary>
        /// Runs one refresh across all DBSets. It marks every known URL for deletion, lets each set
        /// refresh its configurations, drops URLs nobody reclaimed and asks DevList to remove their
        /// devices. It then starts download loops for the configurations queued during the refresh
        /// and, when the previous identification thread has ended, starts a new one with the jobs
        /// collected.
        /// </summary>
        private void RefreshDevices()
        {
            foreach (var item in urlDevD)
                item.Value.Del = true;
            // Identification jobs are collected only when no identification thread is running;
            // otherwise Refresh gets null and skips AddToIdent entirely.
            bool startIdentLoop;
            if (thrIdent == null)
                startIdentLoop = true;
            else
            {
                startIdentLoop = !thrIdent.IsAlive;
                if (startIdentLoop)
                    thrIdent = null;
            }
            // A null dictionary is the signal that tells DBSet.Refresh not to gather
            // identification jobs this pass.
            Dictionary<string, IdentifyOper> identOpers = startIdentLoop ? new Dictionary<string, IdentifyOper>() : null;
            foreach (var item in DBSets)
                item.Refresh(main, urlDevD, identOpers);
            // Removed entries are collected first, because urlDevD cannot be changed while it is
            // being enumerated; ToArray takes a snapshot of the marked pairs.
            List<int> delIds = new List<int>();
            foreach (var item in urlDevD.Where(a => a.Value.Del).ToArray())
            {
                urlDevD.Remove(item.Key);
                delIds.Add(item.Value.Value);
            }

            // A device ID still mapped from another URL is kept. Example: URLs A and B both map to
            // device 7; if only A is dropped, 7 is still among urlDevD's values and is not passed
            // to RemoveDevIfDBOnly.
            delIds = delIds.Except(urlDevD.Values.Select(a => a.Value).ToArray()).ToList();
            if (delIds == null || delIds.Count != 0)
                main.DevList.RemoveDevIfDBOnly(delIds);

            // Must follow every Refresh, because Refresh fills each set's downloadCfg list and
            // AddNewDownLoops consumes and clears it.
            foreach (var item in DBSets)
                item.AddNewDownLoops(main);

            // A thread is started only when at least one job was gathered; with zero jobs thrIdent
            // stays null and the next pass tries again.
            if (startIdentLoop && identOpers != null && identOpers.Count > 0)
            {
                thrIdent = new Thread(IdentLoop) { Name = "IdentLoop", IsBackground = true };
                thrIdent.Start(identOpers.Values.ToArray());
            }
        }

        /// <summary>
        /// Groups all identification rows that point at the same device, from any configuration and
        /// any DBSet. The device is then connected and identified once per pass, and the result is
        /// written for every row.
        /// </summary>
        class IdentifyOper
        {
            public DeviceUrl deviceUrl;
            public List<IdentifyRow> Rows = new List<IdentifyRow>();

            /// <summary>
            /// Connects to the device under the channel lock from main and identifies it. On a
            /// valid identification each row gets Save; if the connection fails or the
            /// identification is incomplete, each row gets SaveStatusOnly. The device is
            /// disconnected in finally whether or not identification worked, and exceptions are
            /// logged.
            /// </summary>
            public void Do()
            {
                using (SW.Start())
                    try
                    {
                        // Uses the newest status time among the rows, so a device is contacted at
                        // most once every ten minutes: a row identified at T holds back every row
                        // of the same device until T plus ten minutes. Never-identified rows have
                        // Time equal to DateTime.MinValue and pass. Rows is not empty here, since
                        // AddToIdent always adds a row right after creating a job.
                        if (DateTime.UtcNow >= Rows.Max(a => a.statusRow.Time).AddMinutes(10))
                        {
                            // Continues only if some row asks to be identified the first time only
                            // and has never been identified yet, or asks for it every time;
                            // otherwise the device is not contacted.
                            if (Rows.Where(a => (a.cfgRow.Repeat == ConnectionOnlineRow.RepeatUpdateE.Once && a.statusRow.Time == DateTime.MinValue) ||
                                a.cfgRow.Repeat == ConnectionOnlineRow.RepeatUpdateE.Repeatedly).ToArray().Length == 0) return;
                            // A fresh DeviceManager is built for each device on each pass and only
                            // given the URL before connecting.
                            DeviceManager devM = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");

                            devM.AssignDevice(deviceUrl);
                            // The lock object comes from main per device URL, so this connection
                            // does not run at the same time as other code taking the same lock for
                            // that channel.
                            lock (main.GetCmChannelLockProperty(devM.deviceUrl))
                                try
                                {
                                    if (devM.Connect(false, false))
                                    {
                                        var d = devM.IdentifyDevice(false, false);
                                        // Counts as identified only when the result is a
                                        // CIdentification with a defined property type and a
                                        // nonzero device type; anything else is handled like a
                                        // failed connection.
                                        if (d is CIdentification && d.propsType != EPropsType.Undefined && d.deviceType != 0)
                                        {
                                            foreach (var item in Rows)
                                                item.Save(devM);
                                        }
                                        else
                                            foreach (var item in Rows)
                                                item.SaveStatusOnly();
                                    }
                                    else
                                        foreach (var item in Rows)
                                            item.SaveStatusOnly();
                                }
                                finally
                                {
                                    // Runs even when Connect returned false or identification
                                    // threw.
                                    devM.Disconnect(false);
                                }
                        }
                    }
                    catch (Exception ex) { log.Error(ex); }
            }
        }

        /// <summary>
        /// One row of a connection configuration waiting for identification. It holds the
        /// configuration's shared status object and its own status row, the owning DBSet, and the
        /// group tree used to place new measurements. saveStatus tells IdentLoop to write the
        /// status back.
        /// </summary>
        class IdentifyRow
        {
            public CfgData data;
            public string url;
            public DeviceUrl deviceUrl;
            public ConnectionOnlineConfig cfg;
            public ConnectionOnlineStatus status;
            public ConnectionOnlineRow cfgRow;
            public ConnectionOnlineStatusRow statusRow;
            public DBSet dbs;
            public uint cfgID;
            public GroupInfo baseGroup;
            public bool saveStatus;

            /// <summary>
            /// Writes the identified device into the DBSet's database: the object, the
            /// identification, the device URL link and the measurement name. It then places the
            /// measurement in every group linked to this row's configuration, adds the EMI records,
            /// and fills the status row with the serial number, the identification string and the
            /// current UTC time. The DBSet lock keeps this apart from Refresh and SaveStatus on the
            /// same set; if an exception is thrown, the status row is left untouched.
            /// </summary>
            public void Save(DeviceManager devM)
            {
                using (SW.Start())
                    lock (dbs)
                    {
                        try
                        {
                            var eb = devM.envisBusiness as EnvisBusiness;
                            var s = dbs.DS.DefaultSession as Session;
                            var o = new SmpObjectDB(devM.notebookSMP.objekt, s);
                            // The object returned by AddObject replaces o and is the one the
                            // identification is tied to; AddIdentify and AddMeasName results are
                            // used the same way.
                            o = eb.AddObject(o);
                            var i = new SmpIdentifyDB(((SmpIdentify)devM.ident).toByteArray(), s, o)
                            {
                                DeviceNo = devM.ident.DeviceNo,
                                AdeviceAddress = devM.ident.AdeviceAddress
                            };
                            i = eb.AddIdentify(i);
                            eb.addDeviceUrl(devM.deviceUrl.UrlString, i);
                            var m = new SmpMeasNameDB(devM.notebookSMP.measName, s, i);
                            m = eb.AddMeasName(m);
                            // Groups come from the in-memory tree read during Refresh, looked up
                            // by this configuration's Id.
                            HashSet<GroupInfo> gis = baseGroup.GetGroupsByCfgId(data.Id);
                            foreach (var item in gis)
                                AddToGroup(item, m, s);
                            AddEMI(devM, o, eb, s, gis);
                            statusRow.SN = i.DeviceNo;
                            statusRow.Device = i.IdentifyString;
                            statusRow.Time = DateTime.UtcNow;
                            saveStatus = true;
                        }
                        catch (Exception ex) { log.Error(ex); }
                    }
            }

            /// <summary>
            /// Adds identification and measurement-name records under the same object for each
            /// entry listed by the Emi store class, and adds every new measurement name to the
            /// given groups. Entries with DeviceNo 0xFFFE are skipped. A record is written only
            /// when the device number or name differs from the previous entry, so runs of equal
            /// neighbours give one record: entries (1,"A"), (1,"A"), (2,"A") give two.
            /// </summary>
            private void AddEMI(DeviceManager devM, SmpObjectDB objekt, EnvisBusiness eb, Session s, HashSet<GroupInfo> groups)
            {
                using (SW.Start())
                    try
                    {
                        var sc = new ENVIS.Business.ServiceBll.UniversalArchiveDownloader.StoreClass.Emi() { uniC = devM.uni };
                        sc.Init();
                        // Starting values for the previous-entry comparison.
                        uint de = uint.MaxValue;
                        string name = null;
                        foreach (var item in sc.it)
                            if (item.ident.DeviceNo != 0xFFFEu)
                            {
                                var dn = item.ident.DeviceNo;
                                var nm = item.name;
                                if (de != dn || name != nm)
                                {
                                    de = dn;
                                    name = nm;
                                    var i = new SmpIdentifyDB(((SmpIdentify)item.ident).toByteArray(), s, objekt) { DeviceNo = dn };
                                    i = eb.AddIdentify(i);
                                    var m = new SmpMeasNameDB(nm, s, i) { };
                                    m = eb.AddMeasName(m);
                                    foreach (var gr in groups)
                                        AddToGroup(gr, m, s);
                                }
                            }
                    }
                    catch (Exception ex) { log.Error(ex); }
            }

            /// <summary>
            /// Records a failed attempt, but only for a row that has never been identified: SN is
            /// set to uint.MaxValue, Device to an empty string and Time to now, and the row is
            /// flagged for saving. A row with a stored identification keeps it, and nothing is
            /// flagged. Because Time is no longer DateTime.MinValue afterwards, a row set to
            /// identify once no longer passes the check in IdentifyOper.Do.
            /// </summary>
            public void SaveStatusOnly()
            {
                if (string.IsNullOrEmpty(statusRow.Device))
                {
                    statusRow.SN = uint.MaxValue;
                    statusRow.Device = "";
                    statusRow.Time = DateTime.UtcNow;
                    saveStatus = true;
                }
            }

            /// <summary>
            /// Places a measurement name in a group using two levels: a subgroup named after the
            /// object, and under it a subgroup for the measurement linked to the record Id. If the
            /// object subgroup already exists in the in-memory tree, only the measurement subgroup
            /// is added, and only when no child already holds that record. Otherwise the object
            /// subgroup is created and added to the in-memory tree so later calls in the same pass
            /// find it, and the measurement subgroup is added under it.
            /// </summary>
            private void AddToGroup(GroupInfo group, SmpMeasNameDB rec, Session s)
            {
                using (SW.Start())
                {
                    var uDS = dbs.uDS;
                    int recId = rec.Id;
                    var name = rec.identifyDB.objekt.objekt;
                    Guid idx;
                    if (group.Subgroups != null)
                    {
                        GroupInfo b = group.Subgroups.Find(a => a.Name == name);
                        if (b != null)
                        {
                            // Duplicate guard: saving the same measurement into the same group a
                            // second time adds nothing.
                            if (b.Subgroups == null || !b.Subgroups.Exists(a => a.Record != null && a.Record.Id == recId))
                                idx = uDS.AddSubGroup(rec.measName, b.ID, s, recId);
                            return;
                        }
                    }
                    // Passes -1 as the record Id for the object-level subgroup, whereas
                    // measurement subgroups get recId.
                    idx = uDS.AddSubGroup(name, group.ID, s, -1);

                    if (group.Subgroups == null) group.Subgroups = new List<GroupInfo>();
                    group.Subgroups.Add(new GroupInfo() { ID = idx, Name = name });
                    uDS.AddSubGroup(rec.measName, idx, s, recId);
                }
            }
        }

        /// <summary>
        /// Thread body for identification: runs Do on every job in parallel, then writes each
        /// configuration's status once. Rows of one configuration share one ConnectionOnlineStatus
        /// object, so the first row with saveStatus set per configuration Id is enough to store the
        /// status of all its rows. An exception ends the pass and is logged; RefreshDevices sees
        /// the thread finished and starts another on its next pass.
        /// </summary>
        private static void IdentLoop(object obj)
        {
            using (SW.Start())
                try
                {
                    var ideOpers = obj as IdentifyOper[];
                    Parallel.ForEach(obj as IdentifyOper[], a => { a.Do(); });
                    // Keyed by configuration Id so each configuration's status is saved at most
                    // once even when several of its rows changed.
                    Dictionary<Guid, IdentifyRow> saveStatusStore = new Dictionary<Guid, IdentifyRow>();
                    foreach (var io in ideOpers)
                        if (io.Rows != null)
                            foreach (var rr in io.Rows)
                                if (rr.saveStatus && !saveStatusStore.ContainsKey(((CfgInfo)rr.data).Id))
                                    saveStatusStore.Add(((CfgInfo)rr.data).Id, rr);
                    // The status is stored with CfgResultEnum.eUnknown through the owning DBSet's
                    // SaveStatus, which also updates the in-memory CfgData.
                    foreach (var item in saveStatusStore)
                        item.Value.dbs.SaveStatus(item.Value.data, item.Value.status.ToBytes(), CfgResultEnum.eUnknown);
                }
                catch (Exception ex) { log.Error(ex); }
        }

        /// <summary>
        /// Per-export-configuration state kept in CfgData.Tag. OK records whether DataExport
        /// accepted the entry, and Added whether it was ever added, so that later attempts use Edit
        /// instead of Add. Attempt is the retry count, and ID is the value used by CfgToExport and
        /// RemoveByID.
        /// </summary>
        public class ExportOper
        {
            public long ID;
            public uint Attempt;
            public bool OK;
            public bool Added;
        }


        /// <summary>
        /// One database from the XML list: its connection and login, the online configurations read
        /// for the logged-in user keyed by Guid, and the runtime state in each CfgData.Tag. That
        /// state is a URL-to-LoopOper dictionary for downloads, an ExportOper for exports and a
        /// ConnCfgStat for connections. Refresh keeps it in step with the database, and lock(this)
        /// serializes use of the data store between the refresh and identification threads.
        /// </summary>
        class DBSet
        {
            internal ToDB DB;
            internal DBDataSource DS;
            internal Model.UniDataStoreDB uDS;
            /// <summary>
            /// Parsed configuration and current status of a connection configuration; the status
            /// object is handed to every IdentifyRow built from it.
            /// </summary>
            class ConnCfgStat
            {
                public ConnectionOnlineConfig cfg;
                public ConnectionOnlineStatus status;
            }

            /// <summary>
            /// Next local time at which the session is rebuilt. It starts at MinValue so the first
            /// ConnectAndLogin connects, and is pushed one hour ahead after every successful
            /// connect.
            /// </summary>
            DateTime resetSessionTime = DateTime.MinValue;
            /// <summary>
            /// Last connection result and the time until which the same failure is not logged again
            /// at error level.
            /// </summary>
            DownloadManager.EDownloadResul lstConRes;
            DateTime connectionFailTime = DateTime.MinValue;
            string lstErr;
            /// <summary>
            /// Error throttling for Refresh: the last message, how many repeats were suppressed,
            /// and the time after which the same message is logged again.
            /// </summary>
            uint cntErr;
            DateTime errTime = DateTime.MinValue;

            /// <summary>
            /// Values from the last debug summary in Refresh. A new summary is logged only when one
            /// of them changes or an hour has passed.
            /// </summary>
            int[] cfgTypesCnt;
            int processedDownloadCfg;
            int urlDevDCount;
            int identOpersCount;
            DateTime lastLog;

            /// <summary>
            /// Runtime state for one device URL of a download configuration. It holds the device
            /// ID, the IDs of archive loops started for it, a bit set of archive codes still to
            /// start, a retry counter, and a bit mask of archives recorded for the device in the
            /// database. del is the mark-and-sweep flag used by Refresh.
            /// </summary>
            public class LoopOper
            {
                public bool del;
                public int DevId;
                public List<int> LoopId;

                /// <summary>
                /// Eight words of 32 bits give one bit for each byte archive code from 0 to 255.
                /// All bits start set, meaning every archive is still to be started.
                /// DownloadCfgToLoops clears a bit once that loop starts and sets the whole array
                /// to null when nothing failed.
                /// </summary>
                public uint[] ArchsToAdd = new uint[] { uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue };
                public uint Attempt;

                /// <summary>
                /// Bits 0 to 31 say which archives the database identification lists;
                /// DownloadCfgToLoops uses them when the device has no live identification.
                /// </summary>
                public ulong DBArchives;

                public void ResetArchs()
                {
                    ArchsToAdd = new uint[] { uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue,uint.MaxValue };
                }

                /// <summary>
                /// Tests the bit for an archive code at word arch/32, bit arch%32. Example: 254 is
                /// word 7, bit 30; 5 is word 0, bit 5. Callers check ArchsToAdd for null first, as
                /// AddNewDownLoops does.
                /// </summary>
                public bool GetArch(byte arch)
                {
                    return (ArchsToAdd[arch / 32] & (1u << (arch % 32))) != 0;
                }

                /// <summary>
                /// Clears the same bit, marking that archive's loop as started.
                /// </summary>
                public void ResetArch(byte arch)
                {
                    ArchsToAdd[arch / 32] &= ~(1u << (arch % 32));
                }
            };

            /// <summary>
            /// Configurations this set tracks, keyed by Guid; each CfgData's Tag carries the
            /// runtime state for its type.
            /// </summary>
            public Dictionary<Guid, CfgData> cfgDir;
            /// <summary>
            /// Download configurations queued by Refresh for loop creation; AddNewDownLoops
            /// consumes the list and sets it to null.
            /// </summary>
            public List<CfgData> downloadCfg;
            public DBSet(ToDB db)
            {
                DB = db;
                Load();
            }



            /// <summary>
            /// Connects and logs in, then reads all non-group configuration infos for the user and
            /// keeps the OnlineExport ones, each tagged with a fresh ExportOper whose OK and Added
            /// are false. This lets GetExports return exports before the first refresh. The first
            /// Refresh then finds them in cfgDir and, since OK is false, adds them to DataExport.
            /// </summary>
            public void Load()
            {
                try
                {
                    // cfgDir is created before connecting, so it exists even when the database
                    // cannot be reached and later lookups find an empty dictionary.
                    cfgDir = new Dictionary<Guid, CfgData>();
                    using (SW.Start())
                    {
                        ConnectAndLogin();
                        if (DS != null && DB.EUserGuid != Guid.Empty)
                        {
                            Session s = DS.DefaultSession as Session;
                            InfoFilter filter = new InfoFilter();
                            filter.IDisGroup = false;
                            filter.infoType = ArchiveInfoType.eCfgInfo;
                            Dictionary<Guid, CfgInfo> infos;
                            uDS.GetGroupInfos(DB.EUserGuid, filter, s, out List<User> lsUsr, out List<Group> baseGroups, out List<GroupLink> glList, out infos);

                            foreach (var cfg in infos)
                            {
                                var g = cfg.Key;
                                // Download and connection configurations are left for Refresh,
                                // which builds their state.
                                if (cfg.Value.Type != CfgTypeEnum.OnlineExport) continue;

                                var cn = uDS.ReadCfgData(g, true, false, s);
                                if (cn == null) continue;
                                cn.Tag = new ExportOper();
                                cfgDir.Add(g, cn);
                            }
                        }
                    }
                }
                catch (Exception ex) { log.Error(ex); }
            }

            /// <summary>
            /// Rebuilds the session once the hourly reset time has passed, then logs in; if the
            /// user is still not logged in, only the login is retried on the current session. When
            /// the session cannot be created, DS, uDS and the user Guid are cleared and the method
            /// returns without the login retry. resetSessionTime then stays in the past, so the
            /// next call tries again.
            /// </summary>
            private void ConnectAndLogin()
            {
                using (SW.Start())
                {
                    // DateTime.Now is local time; resetSessionTime and connectionFailTime are kept
                    // on the same local clock.
                    if (DateTime.Now > resetSessionTime)
                    {
                        lock (this)
                        {
                            if (DS != null)
                                DS.Close();

                            DownloadManager.EDownloadResul connectRes = DownloadManager.EDownloadResul.Completed_OK;
                            var session = ServiceFacade.serviceBll.CreateSession(DB.SQLServerName, DB.DBName, DB.UserID, DB.PasswordD, ref connectRes, true);
                            if (session == null)
                            {
                                DS = null;
                                uDS = null;
                                DB.EUserGuid = Guid.Empty;
                                if (log.IsDebugEnabled)
                                    log.Debug($"Connection to DB: {DB.SQLServerName}\\{DB.DBName} failed. {connectRes}");
                                else
                                {
                                    // At error level a failure is logged when an hour has passed
                                    // since the last logged one or when the result differs from
                                    // the last; with debug enabled every failure is logged at
                                    // debug level.
                                    if (DateTime.Now > connectionFailTime || lstConRes != connectRes)
                                    {
                                        lstConRes = connectRes;
                                        log.Error($"Connection to DB: {DB.SQLServerName}\\{DB.DBName} failed. {connectRes}");
                                        connectionFailTime = DateTime.Now.AddHours(1);
                                    }
                                }
                                return;
                            }
                            QUADETOR.SMO.SmoHelper.LogServerDBInfo(session.Connection);
                            connectionFailTime = DateTime.MinValue;
                            resetSessionTime = DateTime.Now.AddHours(1);

                            DS = new DBDataSource(session);
                            DS.Init(null);
                            uDS = DS.DataStore as Model.UniDataStoreDB;

                            bool nm = false;
                            var useNewManger = false;
                            // Checks whether the UniArchiveBinPack table has a Data column.
                            // ExecuteScalar gives the int 1 when that row exists and no int
                            // otherwise, and the answer sets the useNewManger flag passed to
                            // Login.
                            var rdr = session.ExecuteScalar("SELECT 1 FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE TABLE_NAME = 'UniArchiveBinPack' and COLUMN_NAME = 'Data'");
                            if (rdr is int) useNewManger = (int)rdr == 1;
                            // An empty Guid means login failed. It also makes the next block retry
                            // the login, and makes Refresh skip reading configurations.
                            DB.EUserGuid = ServiceFacade.serviceBll.Login(DB.EUserID, DB.EPasswordD, session, useNewManger, ref nm, out var checkFailErrMsg);

                            if (DB.EUserGuid == Guid.Empty)
                                log.Debug("Login failed for user: " + DB.EUserID);
                        }
                    }
                    // Reached after a reconnect whose login failed, or on any later call while not
                    // logged in. DS is set here, because a failed connect returned above, and the
                    // reconnect is skipped only after a successful one.
                    if (DB.EUserGuid == Guid.Empty)
                    {
                        //reLogIn
                        Session s = DS.DefaultSession as Session;
                        bool nm = false;
                        lock (this)
                        {
                            var rdr = s.ExecuteScalar("SELECT 1 FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE TABLE_NAME = 'UniArchiveBinPack' and COLUMN_NAME = 'Data'");
                            bool useNewManger = false;
                            if (rdr is int) useNewManger = (int)rdr == 1;
                            DB.EUserGuid = ServiceFacade.serviceBll.Login(DB.EUserID, DB.EPasswordD, s, useNewManger, ref nm, out var checkFailErrMsg);

                            if (DB.EUserGuid == Guid.Empty)
                                log.Debug("Login failed for user: " + DB.EUserID);
                        }
                    }
                }
            }
            /// <summary>
            /// Synchronises the tracked configurations with those currently visible to the user.
            /// Download configurations are matched to device URLs through the group tree, their
            /// devices are looked up or registered in main.DevList and recorded in urlDevD, and
            /// LoopOper entries are created, reset or swept. Export configurations are added to,
            /// edited in or retried with main.DataExport, and connection configurations are parsed
            /// and, when identOpers is not null, turned into identification rows. Configurations no
            /// longer listed lose their loops or export entry and leave cfgDir.
            /// </summary>
            public void Refresh(ServiceMainThread main, Dictionary<string, IntDel> urlDevD, Dictionary<string, IdentifyOper> identOpers)
            {
                try
                {
                    using (SW.Start())
                    {
                        // Every known configuration starts as a deletion candidate; each one met
                        // again in the database is taken out of the set. When the database cannot
                        // be reached or login failed, the list of infos is empty, so every tracked
                        // configuration is removed this pass.
                        HashSet<Guid> ToDel = cfgDir.Keys.ToHashSet();
                        Dictionary<Guid, CfgInfo> carisIDs = new Dictionary<Guid, CfgInfo>();

                        GroupInfo baseGroup = null;
                        Session s = null;
                        try
                        {
                            ConnectAndLogin();

                            s = DS?.DefaultSession as Session;
                            var filter = new InfoFilter() { IDisGroup = false, infoType = ArchiveInfoType.eCfgInfo };
                            if (s == null || DB.EUserGuid == Guid.Empty)
                                carisIDs = new Dictionary<Guid, CfgInfo>();
                            else lock (this) baseGroup = uDS.GetGroupInfos(DB.EUserGuid, filter, s, out _, out _, out _, out carisIDs);

                            // After a run of failures, the first success logs how many repeats
                            // were suppressed, with the last message cut to 200 characters.
                            if (cntErr > 0)
                            {
                                log.Error($"Now OK, {cntErr}x from {errTime} - {(lstErr.Length > 200 ? lstErr.Remove(200) : lstErr)}");
                                cntErr = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            string msg = ex.ToString();
                            // A message identical to the last one within the hour is only counted.
                            // A new message or an expired hour first flushes the count, then logs
                            // the full exception and starts a new hour. Example: the same error
                            // four times in ten minutes logs once and leaves cntErr at 3.
                            if (DateTime.Now > errTime || msg != lstErr)
                            {
                                if (cntErr > 0)
                                {
                                    log.Error($"{cntErr}x from {errTime} - {(lstErr.Length > 200 ? lstErr.Remove(200) : lstErr)}");
                                    cntErr = 0;
                                }
                                log.Error("Error in Init", ex);
                                lstErr = msg;
                                errTime = DateTime.Now.AddHours(1);
                            }
                            else cntErr++;
                        }
                        CfgData d = null;
                        string url;
                        Dictionary<string, LoopOper> cd = null;
                        // Rebuilt on every pass, so only configurations queued in this pass are
                        // handed to AddNewDownLoops.
                        this.downloadCfg = new List<CfgData>();
                        bool startIdent = identOpers != null;
                        // Counts per configuration type for the debug summary, indexed by the
                        // enum's integer value, with 18 slots.
                        int sz = 18;
                        int[] cntTypes = new int[sz];
                        if (carisIDs != null)
                            foreach (var item in carisIDs)
                            {
                                try
                                {
                                    var g = item.Key;

                                    var cfg = item.Value;
                                    var type = cfg.Type;
                                    cntTypes[(int)type]++;
                                    if (type == CfgTypeEnum.OnlineDownload)
                                    {
                                        bool download = true;
                                        bool change;
                                        if (cfgDir.TryGetValue(g, out d))
                                        {
                                            cd = d.Tag as Dictionary<string, LoopOper>;
                                            // A changed Modified stamp re-reads the configuration
                                            // but keeps the existing URL dictionary, so its
                                            // running loops can be matched and restarted below.
                                            change = ((CfgInfo)d).Modified != cfg.Modified;
                                            if (change)
                                            {
                                                d = ReadCfgData(g, true, false, s);
                                                if (d == null) continue;
                                                cfgDir[g] = d;
                                                d.Tag = cd;
                                            }
                                            ToDel.Remove(g);
                                        }
                                        else
                                        {
                                            change = false;
                                            d = ReadCfgData(g, true, false, s);
                                            if (d == null) continue;
                                            cfgDir.Add(g, d);
                                            cd = new Dictionary<string, LoopOper>();
                                            d.Tag = cd;
                                        }

                                        // Marks all URLs of the configuration; those still linked
                                        // to a record are unmarked below, and the rest are swept
                                        // after the loop.
                                        if (cd != null)
                                            foreach (var item2 in cd)
                                                item2.Value.del = true;

                                        // Records linked to this configuration in the group tree;
                                        // each one's identification may carry device URLs.
                                        foreach (var item2 in baseGroup.GetRecordsByCfgID(g))
                                        {
                                            SmpDeviceUrl urlRecord;
                                            using (SW.Start($"DBSet.Refresh.SmpDeviceUrl.Reload()"))
                                                lock (this)
                                                {
                                                    // The URL collection and its items are reloaded
                                                    // under the set lock so that URL changes made in the
                                                    // database since the last pass are seen; only the
                                                    // first URL is used.
                                                    var t = item2.identifyDB.deviceUrl;
                                                    if (t == null) urlRecord = null;
                                                    else
                                                    {
                                                        foreach (var item3 in t.ToArray())
                                                            item3.Reload();
                                                        t.Reload();
                                                        urlRecord = t.Count == 0 ? null : t[0];
                                                    }
                                                }
                                            if (urlRecord != null)
                                            {
                                                url = urlRecord.key.deviceUrl;
                                                int devId;
                                                // A URL already met in this pass or an earlier one
                                                // reuses its device ID and is unmarked for the sweep
                                                // in RefreshDevices.
                                                if (urlDevD.TryGetValue(url, out IntDel ide))
                                                {
                                                    ide.Del = false;
                                                    devId = ide.Value;
                                                }
                                                else
                                                {
                                                    // A device ID of 0 means DevList does not know the
                                                    // URL. A message is then built, the device added and
                                                    // identified, and its ID read back from the message
                                                    // header. A known device is updated only when the
                                                    // database URL record is newer than DevList's
                                                    // modified time.
                                                    devId = main.DevList.GetDevID(url, out DateTime modified);
                                                    if (devId == 0)
                                                    {
                                                        var msg = new Msg()
                                                        {
                                                            hd = new MsgHead(),
                                                            bd = new MsgBody() { UrlTime = urlRecord.Time, AvailableDevice = new AvailableDevice(new DeviceUrl(url)) }
                                                        };
                                                        main.DevList.AddDev(msg);
                                                        main.DevList.Identify(msg);
                                                        devId = msg.hd.Device;
                                                    }
                                                    else if (urlRecord.Time > modified)
                                                    {
                                                        var msg = new Msg() { hd = new MsgHead() { Device = devId }, bd = new MsgBody() { UrlTime = urlRecord.Time, AvailableDevice = new AvailableDevice(new DeviceUrl(url)) } };
                                                        main.DevList.SetDevice(msg);
                                                    }
                                                    ide = new IntDel(devId, false);
                                                    urlDevD.Add(url, ide);
                                                }

                                                // For a changed configuration, the device's running
                                                // loops are removed and its archive bits and
                                                // attempts reset, so the loops are rebuilt from the
                                                // new settings. An unchanged configuration is queued
                                                // again only while archives remain to start. The
                                                // download flag keeps a configuration from being
                                                // queued more than once per pass.
                                                if (cd.TryGetValue(url, out LoopOper oper))
                                                {
                                                    if (change)
                                                    {
                                                        if (oper.LoopId != null)
                                                        {
                                                            main.ArcList.RemoveLoop(devId, oper.LoopId);
                                                        }
                                                        oper.LoopId = null;
                                                        oper.ResetArchs();
                                                        oper.Attempt = 0;
                                                        if (download)
                                                        {
                                                            downloadCfg.Add(d);
                                                            download = false;
                                                        }
                                                    }
                                                    else if (download && oper.ArchsToAdd != null)
                                                    {
                                                        downloadCfg.Add(d);
                                                        download = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // A URL seen for the first time gets a LoopOper with
                                                    // all archive bits set, and the configuration is
                                                    // queued.
                                                    oper = new LoopOper();
                                                    cd.Add(url, oper);

                                                    if (download)
                                                    {
                                                        downloadCfg.Add(d);
                                                        download = false;
                                                    }
                                                }
                                                oper.DevId = devId;
                                                oper.del = false;
                                                // Copied every pass so that DownloadCfgToLoops sees
                                                // the archive mask of the current identification
                                                // record.
                                                oper.DBArchives = item2.identifyDB.Archives;
                                            }
                                        }
                                        // Sweep: URLs no longer linked to a record lose their
                                        // LoopOper and any running loops.
                                        if (cd != null)
                                            foreach (var item2 in cd.Where(a => a.Value.del).ToArray())
                                            {
                                                cd.Remove(item2.Key);
                                                var la = item2.Value;
                                                if (la.LoopId != null)
                                                {
                                                    main.ArcList.RemoveLoop(la.DevId, la.LoopId);
                                                }
                                            }
                                    }
                                    else if (type == CfgTypeEnum.OnlineExport)
                                    {
                                        // Export configurations are mirrored into main.DataExport.
                                        // After Add or Edit, a Bool still false in the message
                                        // body counts as success and sets OK; a true value leaves
                                        // OK false, so the entry is retried on later passes.
                                        if (cfgDir.TryGetValue(g, out d))
                                        {
                                            var o = d.Tag as ExportOper;
                                            // A changed configuration resets the retry count and
                                            // is always sent as an Edit.
                                            if (((CfgInfo)d).Modified != cfg.Modified)
                                            {
                                                d = ReadCfgData(g, true, false, s);
                                                if (d == null) continue;
                                                d.Tag = o;
                                                o.OK = false;
                                                o.Attempt = 0;
                                                cfgDir[g] = d;
                                                var msg = new Msg() { bd = new MsgBody() { DBExport = CfgToExport(d), Bool = false } };
                                                main.DataExport.Edit(msg);
                                                if (!msg.bd.Bool)
                                                    o.OK = true;
                                            }
                                            else if (!o.OK)
                                            {
                                                // Tries on attempt counts 0 to 9, then only on
                                                // multiples of 60; with one refresh a minute, ten
                                                // tries on consecutive passes are followed by about
                                                // one per hour. Example: at Attempt 10 through 59
                                                // the count only goes up, and at 60 it tries again.
                                                // Added picks Edit over Add.
                                                if (o.Attempt < 10 || o.Attempt % 60 == 0)
                                                {
                                                    o.Attempt++;
                                                    var msg = new Msg() { bd = new MsgBody() { DBExport = CfgToExport(d), Bool = false } };
                                                    if (o.Added)
                                                        main.DataExport.Edit(msg);
                                                    else
                                                        main.DataExport.Add(msg);
                                                    if (!msg.bd.Bool)
                                                    {
                                                        o.OK = true;
                                                        o.Added = true;
                                                    }
                                                }
                                                else
                                                {
                                                    o.Attempt++;
                                                }
                                            }
                                            ToDel.Remove(g);
                                        }
                                        else
                                        {
                                            // A new export configuration is added to DataExport at
                                            // once and tracked with a fresh ExportOper.
                                            d = ReadCfgData(g, true, false, s);
                                            if (d == null) continue;
                                            var o = new ExportOper();
                                            d.Tag = o;
                                            cfgDir.Add(g, d);
                                            var msg = new Msg() { bd = new MsgBody() { DBExport = CfgToExport(d), Bool = false } };
                                            main.DataExport.Add(msg);
                                            if (!msg.bd.Bool)
                                            {
                                                o.OK = true;
                                                o.Added = true;
                                            }
                                        }
                                    }
                                    else if (type == CfgTypeEnum.Connection)
                                    {
                                        // The parsed config and status are rebuilt only when the
                                        // Modified stamp changed or the configuration is read here
                                        // for the first time. With an unchanged stamp, the
                                        // ConnCfgStat in Tag is reused, keeping the status rows
                                        // that identification updated.
                                        ConnCfgStat o;
                                        if (cfgDir.TryGetValue(g, out d))
                                        {
                                            if (((CfgInfo)d).Modified != cfg.Modified)
                                            {
                                                d = ReadCfgData(g, true, false, s);
                                                if (d == null) continue;
                                                o = new ConnCfgStat()
                                                {
                                                    cfg = new ConnectionOnlineConfig(d.Data),
                                                    status = d.State == null ? new ConnectionOnlineStatus() : new ConnectionOnlineStatus(d.State)
                                                };
                                                d.Tag = o;
                                            }
                                            else
                                                o = d.Tag as ConnCfgStat;
                                            ToDel.Remove(g);
                                        }
                                        else
                                        {
                                            d = ReadCfgData(g, true, false, s);
                                            if (d == null) continue;
                                            o = new ConnCfgStat()
                                            {
                                                cfg = new ConnectionOnlineConfig(d.Data),
                                                status = d.State == null ? new ConnectionOnlineStatus() : new ConnectionOnlineStatus(d.State)
                                            };
                                            d.Tag = o;
                                        }
                                        // Only when RefreshDevices asked for identification jobs
                                        // this pass.
                                        if (startIdent)
                                            AddToIdent(baseGroup, o, d, identOpers);
                                    }
                                }
                                catch (NullReferenceException ex)
                                {
                                    // Logs which of the values involved was null; the remaining
                                    // configurations are still processed.
                                    if (item.Value == null)
                                        if (cfgDir == null) log.Error("item.Value==null!;cfgDir==null!");
                                        else log.Error("item.Value==null!");
                                    else if (cfgDir == null)
                                        log.Error("cfgDir==null!");
                                    else
                                        log.Error("Error in newDir loop", ex);
                                }
                                catch (Exception ex) { log.Error("Error in newDir loop", ex); }
                            }
                        // Tears down configurations that disappeared. An export is removed from
                        // DataExport by its ID, a download configuration's loops are removed per
                        // device, and then the entry leaves cfgDir.
                        foreach (var item in ToDel)
                        {
                            try
                            {
                                d = cfgDir[item];
                                var type = d.Type;
                                if (type == CfgTypeEnum.OnlineExport)
                                {
                                    main.DataExport.RemoveByID(((ExportOper)d.Tag).ID);
                                }
                                else if (type == CfgTypeEnum.OnlineDownload)
                                {
                                    cd = d.Tag as Dictionary<string, LoopOper>;
                                    if (cd != null)
                                        foreach (var item2 in cd)
                                        {
                                            if (item2.Value.LoopId != null)
                                            {
                                                main.ArcList.RemoveLoop(item2.Value.DevId, item2.Value.LoopId);
                                            }
                                        }
                                }
                                cfgDir.Remove(item);
                            }
                            catch (NullReferenceException ex)
                            {
                                if (d == null)
                                    if (cfgDir == null) log.Error("data==null!;cfgDir==null!");
                                    else log.Error("data==null!");
                                else if (cfgDir == null)
                                    log.Error("cfgDir==null!");
                                else
                                    log.Error("Error in newDir loop", ex);
                            }
                            catch (Exception ex) { log.Error("Error in ToDel loop", ex); }
                        }

                        // The summary is written only when debug logging is on and something
                        // changed: the per-type counts, the number of queued download
                        // configurations, the urlDevD size or the number of identification jobs.
                        // Otherwise it is written once an hour. Missing collections are logged as
                        // -1.
                        if (log.IsDebugEnabled)
                        {
                            int dcfg = downloadCfg == null ? -1 : downloadCfg.Count;
                            int durlc = urlDevD == null ? -1 : urlDevD.Count;
                            int ipc = identOpers == null ? -1 : identOpers.Count;
                            bool diff = false;
                            bool skipLog = false;
                            if (cfgTypesCnt == null) diff = true;
                            else
                            {
                                for (int i = 0; i < sz; i++)
                                    if (cfgTypesCnt[i] != cntTypes[i])
                                    {
                                        diff = true;
                                        break;
                                    }
                            }
                            if (!diff && processedDownloadCfg == dcfg && urlDevDCount == durlc && identOpersCount == ipc)
                            {
                                var dtt = DateTime.Now - lastLog;
                                if (dtt.TotalHours <= 1) skipLog = true;
                            }
                            if (!skipLog)
                            {
                                cfgTypesCnt = cntTypes;
                                lastLog = DateTime.Now;
                                processedDownloadCfg = dcfg;
                                urlDevDCount = durlc;
                                identOpersCount = ipc;
                                var stt = $"processedDownloadCfg: {this.processedDownloadCfg}; urlDevD: {urlDevDCount}; identOpers:{identOpersCount}";
                                // One line per configuration type with a nonzero count, after the
                                // counter line, joined with CRLF.
                                stt = string.Join("\r\n", cntTypes.Select((cnt, ct) => new { cnt, ct }).Where(a => a.cnt > 0).Select(a => $"{(CfgTypeEnum)a.ct}: {a.cnt}").Prepend(stt));
                                log.Debug(stt);
                            }
                        }
                    }
                }
                catch (Exception ex) { log.Error(ex); }
            }

            /// <summary>
            /// Serializes data-store reads through the set lock, alongside the set's other users of
            /// uDS.
            /// </summary>
            private CfgData ReadCfgData(Guid cID, bool readMainCfgOnly, bool readUsers, Session session)
            {
                lock (this)
                    return uDS.ReadCfgData(cID, readMainCfgOnly, readUsers, session);
            }

            /// <summary>
            /// Turns each row of a connection configuration into an IdentifyRow and attaches it to
            /// the job for its device, creating the job when needed. A job is looked up by the URL
            /// string first, then by comparing DeviceUrl values with ==. Every configuration row
            /// gets a status row with the same ID, created and added to the shared status when
            /// missing, so status bytes written later include it.
            /// </summary>
            private void AddToIdent(GroupInfo ginf, ConnCfgStat cfgStat, CfgData data, Dictionary<string, IdentifyOper> identOpers)
            {
                using (SW.Start())
                {
                    ConnectionOnlineStatus stat = cfgStat.status;

                    foreach (var item in cfgStat.cfg.Rows)
                    {
                        var url = item.url;
                        DeviceUrl durl;
                        if (!identOpers.TryGetValue(url, out IdentifyOper oper))
                        {
                            durl = new DeviceUrl(url);
                            oper = identOpers.Values.FirstOrDefault(a => a.deviceUrl == durl);
                        }
                        else
                            durl = new DeviceUrl(url);
                        if (oper == null)
                        {
                            oper = new IdentifyOper() { deviceUrl = durl };
                            // A new job is keyed by this row's URL string.
                            identOpers.Add(url, oper);
                        }
                        var id = item.ID;
                        ConnectionOnlineStatusRow row;
                        // stat.Rows is created when it is missing, which is why the lookup is
                        // skipped and row stays null in that case.
                        if (stat.Rows == null)
                        {
                            stat.Rows = new List<ConnectionOnlineStatusRow>();
                            row = null;
                        }
                        else
                            row = stat.Rows?.Find(a => a.ID == id);
                        if (row == null)
                        {
                            row = new ConnectionOnlineStatusRow { ID = id };
                            stat.Rows.Add(row);
                        }
                        oper.Rows.Add(new IdentifyRow()
                        {
                            baseGroup = ginf,
                            cfg = cfgStat.cfg,
                            cfgID = item.ID,
                            cfgRow = item,
                            data = data,
                            dbs = this,
                            deviceUrl = durl,

                            url = url,
                            status = stat,
                            statusRow = row
                        });
                    }
                }
            }

            /// <summary>
            /// Writes download statistics for each download configuration whose running loops
            /// changed since the last save. Running loops for a device are fetched from ArcList
            /// once per call and cached by key. The first changed loop found for a configuration
            /// triggers SaveDownloadStat for all its devices, after which the rest of that
            /// configuration is skipped. The out values report the number of configurations, of
            /// download configurations and of those saved.
            /// </summary>
            public void SaveChanges(ServiceMainThread main, out int cfgs, out int downCfgs, out int savedDownCfgs)
            {
                using (SW.Start())
                {
                    // Records the devices whose loops are already in loops; it is passed on to
                    // SaveDownloadStat so no device is fetched twice in one call.
                    var dict = new HashSet<int>();
                    Dictionary <long, RunningArcloop> loops = new Dictionary<long, RunningArcloop>();
                    cfgs = cfgDir.Count;
                    downCfgs = 0;
                    savedDownCfgs = 0;
                    foreach (var item in cfgDir)
                    {
                        var d = item.Value;
                        if (d.Type == CfgTypeEnum.OnlineDownload)
                        {
                            downCfgs++;
                            var cd = d.Tag as Dictionary<string, LoopOper>;
                            bool saved = false;
                            if (cd != null)
                                foreach (var item2 in cd)
                                {
                                    var loopIds = item2.Value.LoopId;
                                    if (loopIds != null && loopIds.Count > 0)
                                    {
                                        var devId = item2.Value.DevId;
                                        if (dict.Add(devId))
                                        {
                                            main.ArcList.AddLoopsByDevID(loops, devId);
                                        }
                                        foreach (var loopId in loopIds)
                                        {
                                            // Loop key: device ID in the high 32 bits plus the
                                            // loop ID. Example: device 3, loop 7 gives 3 *
                                            // 4294967296 + 7 = 12884901895.
                                            if (loops.TryGetValue((((long)devId) << 32) + loopId, out RunningArcloop loop) && loop.LoopStats.Changed)
                                            {
                                                // The Changed flag is cleared before saving;
                                                // SaveDownloadStat clears the flag on the
                                                // configuration's other loops too.
                                                loop.LoopStats.Changed = false;
                                                SaveDownloadStat(main, item.Value, loops, dict);
                                                savedDownCfgs++;
                                                saved = true;
                                                break;
                                            }
                                        }
                                        // Leaves the URL loop once one save has covered the whole
                                        // configuration.
                                        if (saved) break;
                                    }
                                }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds a DownloadStatus with one entry per URL of the configuration, holding the
            /// device description and one archive row per running loop. Each archive row carries
            /// the loop's type, last result, progress, counters and time in UTC. Each loop's
            /// Changed flag is cleared, and the serialized status is stored with result eUnknown.
            /// </summary>
            private void SaveDownloadStat(ServiceMainThread main, CfgData d, Dictionary<long, RunningArcloop> loops, HashSet<int> usedDev)
            {
                using (SW.Start())
                {
                    List<DownloadStatusDeviceRows> sdrs = new List<DownloadStatusDeviceRows>();
                    foreach (var item in d.Tag as Dictionary<string, LoopOper>)
                    {
                        var sd = new DownloadStatusDeviceRows();
                        sd.URL = item.Key;
                        var devId = item.Value.DevId;
                        sd.Device = GetDeviceStr(main, devId);
                        sdrs.Add(sd);
                        List<DownloadStatusArchiveRow> sdas = new List<DownloadStatusArchiveRow>();
                        sd.Archives = sdas;
                        var loopIds = item.Value.LoopId;
                        if (loopIds != null && loopIds.Count > 0)
                        {
                            if (usedDev.Add(devId))
                            {
                                main.ArcList.AddLoopsByDevID(loops, devId);
                            }
                            foreach (var loopId in loopIds)
                            {
                                if (loops.TryGetValue((((long)devId) << 32) + loopId, out RunningArcloop loop))
                                {
                                    var l = loop.LoopStats;
                                    // Cleared because these statistics are about to be stored.
                                    l.Changed = false;
                                    var sda = new DownloadStatusArchiveRow
                                    {
                                        Archive = (byte)loop.ArcDown.ArcType,
                                        LastResult = l.StatusResultEnum,
                                        Progress = l.Progress,
                                        SucDownload = l.SucDownload,
                                        TotalDownload = l.TotalDownload,
                                        Time = l.IDT.ToUniversalTime()
                                    };
                                    sdas.Add(sda);
                                }
                            }
                        }
                    }
                    SaveStatus(d, new DownloadStatus() { Devices = sdrs }.ToBytes(), CfgResultEnum.eUnknown);
                }
            }

            /// <summary>
            /// Returns the device identification as text, or "N/A" when DevList has no manager for
            /// the ID or the manager has no identification.
            /// </summary>
            private string GetDeviceStr(ServiceMainThread main, int devID)
            {
                using (SW.Start())
                {
                    var dm = main.DevList.GetDevMgr(devID);
                    if (dm == null) return "N/A";
                    return dm.ident?.ToString() ?? "N/A";
                }
            }

            /// <summary>
            /// Starts archive loops for the download configurations queued by the last Refresh. For
            /// each LoopOper with archives still pending, the attempt counter follows the same rule
            /// as export retries: counts 0 to 9, then every 60th. The configuration and its stored
            /// status are parsed once per configuration, only when a LoopOper actually tries. The
            /// device's earlier status row is passed on so that restarted loops keep their
            /// statistics.
            /// </summary>
            public void AddNewDownLoops(ServiceMainThread main)
            {
                using (SW.Start())
                {
                    if (this.downloadCfg != null)
                    {
                        foreach (var cfg in this.downloadCfg)
                        {
                            var cn = cfg.Tag as Dictionary<string, LoopOper>;
                            if (cn != null)
                            {
                                DownloadOnlineConfig cfgCfg = null;
                                DownloadStatus cfgStat = null;
                                foreach (var item in cn)
                                {
                                    var oper = item.Value;
                                    if (oper.ArchsToAdd != null)
                                    {
                                        var at = oper.Attempt;
                                        oper.Attempt++;
                                        if (at < 10 || at % 60 == 0)
                                        {
                                            var url = item.Key;
                                            if (cfgCfg == null)
                                            {
                                                cfgCfg = new DownloadOnlineConfig(new ByteArray(cfg.Data));
                                                cfgStat = cfg.State == null ? null : new DownloadStatus(cfg.State);
                                            }

                                            DownloadCfgToLoops(main, cfgCfg, oper, cfg.Modified,
                                                cfgStat?.Devices.Find(a => a.URL == url));
                                        }
                                    }
                                }
                            }
                        }
                        // Cleared after use; LoopOpers with archives still pending are queued
                        // again by the next Refresh.
                        this.downloadCfg = null;
                    }
                }
            }


            /// <summary>
            /// Converts an export configuration into a DBExport for DataExport. It reads the
            /// ExportOnlineConfig XML from Data, scales the aggregation intervals by 1000 (2
            /// becomes 2000), sets the backup time to today plus PerformAt, and takes either the
            /// archive type list or the quantity sets. When a stored status exists, the last run
            /// time, result, file list and range are copied from it.
            /// </summary>
            internal DBExport CfgToExport(CfgData cfg)
            {
                using (SW.Start())
                {
                    var e = QUADETORConvert.Deserialize<ExportOnlineConfig>(new XmlSerializer(typeof(ExportOnlineConfig)), cfg.Data);

                    var x = new DBExport
                    {
                        ID = (cfg.Tag is ExportOper o ? o : null)?.ID ?? 0,
                        Exp2019 = true,
                        Enabled = true,
                        AgregationInterval = (uint)(e.AggMain * 1000),
                        AgregationIntervalELM = (uint)(e.AggJaltaro * 1000),
                        AgregationIntervalPQ = (uint)(e.AggPQMain * 1000),
                        average = 1,
                        BackInterval = e.Period,
                        KeepBackups = e.StoredFiles,
                        BackupTime = DateTime.Today + e.PerformAt,
                        DBSetting = cfg,
                        ToDB = DB,
                        AllArchives = e.UseArchs && e.Archs == null,
                        EnergyAggType = e.EType
                    };
                    // With UseArchs and no archive list, the export covers all archives, while a
                    // list is mapped to SmpArchiveTypes through ushort. Without UseArchs the
                    // quantity sets are used, with each '/' replaced by a newline.
                    if (e.UseArchs)
                        x.SmpArchiveTypes = e.Archs == null ? null : e.Archs.Select(a => (SmpArchiveTypes)(ushort)a).ToArray();
                    else x.UserSet = e.QuantitySets?.Select(a => a.Replace('/', '\n')).ToList();
                    if (cfg.State != null)
                    {
                        var s = ExportOnlineStatus.FromBytes(cfg.State);
                        if (s != null)
                        {
                            x.LastTime = s.Time;
                            x.LastResult = s.Result;
                            x.LastFiles = s.Files;
                            x.Range = s.range;
                        }
                    }
                    return x;
                }
            }





            /// <summary>
            /// Starts one archive loop for each configuration row that is enabled for download,
            /// still pending in the LoopOper's bit set, and available on the device. For each loop
            /// ArcList accepts, the loop ID is recorded, the archive's bit cleared and a background
            /// thread started on main.DownloadingLoop. A row refused by AddLoop or failing with an
            /// exception keeps its bit and keeps ArchsToAdd non-null for a later attempt. When
            /// nothing failed, ArchsToAdd becomes null and the LoopOper leaves the retry cycle.
            /// </summary>
            void DownloadCfgToLoops(ServiceMainThread main, DownloadOnlineConfig cfg, LoopOper oper, DateTime t, DownloadStatusDeviceRows statDev)
            {
                using (SW.Start())
                {
                    var devId = oper.DevId;
                    var lst = oper.LoopId;
                    if (lst == null)
                    {
                        lst = new List<int>();
                        oper.LoopId = lst;
                    }
                    Msg m;
                    var tt = t.ToLocalTime().AddMinutes(5);
                    var ttDate = tt.Date;
                    LoopStats lst2;
                    ENVIS.Model.DownloadStatusArchiveRow sa;
                    EArchiveType at;
                    ActDataFilter adf = null;
                    AvgDataFilter adff = null;
                    bool outOfRangeFound = false;

                    // Null-conditional calls allow for a device with no manager in DevList; its
                    // archive set then starts empty and it counts as not identified.
                    var devMgr = main?.DevList?.GetDevMgr(devId);
                    var smpNull = devMgr?.ident == null;

                    var archs = devMgr?.aList?.list?.Select(a => (byte)a.ArchiveType)?.ToHashSet() ?? new HashSet<byte>();
                    // Without a live identification, bits 0 to 31 of DBArchives from the database
                    // decide which archives exist. Example: DBArchives 10 (binary 1010) adds
                    // archives 1 and 3. When DBArchives is 0, smpNull stays true and every pending
                    // archive is tried.
                    if (smpNull)
                    {
                        var dbA = oper.DBArchives;
                        if (dbA != 0)
                        {
                            smpNull = false;
                            for (byte ar = 0; ar < 32; ar++)
                                if (((dbA >> ar) & 1) == 1) archs.Add(ar);
                        }
                    }
                    // Codes 252, 253 and 254 are always accepted; the switch below maps them to
                    // fixed archive types with their filter settings.
                    archs.Add((byte)254);
                    archs.Add((byte)253);
                    archs.Add((byte)252);
                    foreach (DownloadOnlineRow item in cfg.Rows)
                    {
                        // A null Download counts as off.
                        if ((item.Download ?? false) &&
                            oper.GetArch(item.arch)
                            )
                        {
                            // Archives the device does not have are skipped without marking a
                            // failure, so they do not keep ArchsToAdd alive.
                            if (
                            smpNull || archs.Contains(item.arch))
                                try
                                {
                                    int opType;
                                    // The three special codes use OpType 1 and their own archive
                                    // type. 254 adds an actual-data filter with harmonics up to
                                    // MaxHarm, 253 has no filter, and 252 adds an average filter
                                    // with min and max. Every other code is used directly as the
                                    // archive type with OpType 0.
                                    switch (item.arch)
                                    {
                                        case 254:
                                            opType = 1;
                                            at = EArchiveType.eMainDenni;
                                            adf = new ActDataFilter()
                                            {
                                                MainData = item.Main,
                                                MM = item.MM,
                                                Harmonics = item.Harmonics,
                                                HarmOrder = (int)item.MaxHarm
                                            };
                                            adff = null;
                                            break;
                                        case 253:
                                            opType = 1;
                                            at = EArchiveType.eAllSwitchLog;
                                            adf = null;
                                            adff = null;
                                            break;
                                        case 252:
                                            opType = 1;
                                            at = EArchiveType.eAvgGreaterHour;
                                            adf = null;
                                            adff = new AvgDataFilter()
                                            {
                                                MainData = item.Main,
                                                MM = item.MM,
                                                Min = item.Min,
                                                Max = item.Max,
                                            };
                                            break;
                                        default:
                                            opType = 0;
                                            at = (EArchiveType)item.arch;
                                            adf = null;
                                            adff = null;
                                            break;
                                    }
                                    // The request is an ARCLOOP message for the device. The loop
                                    // repeats every Period, or every minute when Period is null,
                                    // and the data limit and timeout come from the row. The start
                                    // time is a fixed base time when Now is set, and a fixed base
                                    // day plus StartAt otherwise. DB carries this set's connection
                                    // entry.
                                    m = new Msg()
                                    {
                                        hd = new MsgHead() { Device = devId, Req = "ARCLOOP" },
                                        bd = new MsgBody()
                                        {
                                            ArcDown = new ArcDown()
                                            {
                                                DB = DB,
                                                ArcType = at,
                                                DownMethod = item.DownloadType,
                                                DownDest = 0,
                                                bytelimit = (int)item.DataLimit,
                                                TimeToLive = (int)item.Timeout,
                                                actDataFilter = adf,
                                                avgDataFilter = adff,
                                                LoopRepeatTime = (int)(item.Period ?? new TimeSpan(0, 1, 0)).TotalSeconds,
                                                Now = false,
                                                StartTime = item.Now ?? false ? new DateTime(2000, 1, 1) : (new DateTime(2019, 8, 5) + (item.StartAt ?? TimeSpan.Zero)),
                                                ArcParam = new ArcParam(),
                                                TimeRange = new TimeRange(item.From, item.To),
                                                ArcConfig = new SmpArcConfig() { MainStartRecTime = new DateTime(1800, 1, 1) },
                                                ToFile = new ToFile(),
                                                ResArchiveList = new List<ResArchive>(),
                                                OpType = opType,
                                                isDB = true
                                            }
                                        },
                                    };

                                    // Earlier statistics for the archive come from the stored
                                    // status, with the time converted back to local time; without
                                    // them the loop starts with fresh LoopStats. Changed stays
                                    // false, so restored values are not written again until the
                                    // loop changes them.
                                    sa = statDev?.Archives.Find(a => a.Archive == item.arch);
                                    if (sa == null) lst2 = new LoopStats();
                                    else
                                    {
                                        lst2 = new LoopStats()
                                        {
                                            IDT = sa.Time.ToLocalTime(),
                                            LastDownload = sa.LastResult == DownloadManager.EDownloadResul.Completed_OK,
                                            Progress = sa.Progress,
                                            StatusResultEnum = sa.LastResult,
                                            StatusResult = EnumExt.Translate(sa.LastResult),
                                            SucDownload = sa.SucDownload,
                                            TotalDownload = sa.TotalDownload
                                        };
                                        lst2.Changed = false;
                                    }
                                    // LoopID is read from the message after AddLoop accepts it and
                                    // kept for later removal and statistics lookup.
                                    if (main.ArcList.AddLoop(m, lst2))
                                    {
                                        lst.Add(m.bd.ArcDown.LoopID);
                                        new Thread(parameter => main.DownloadingLoop(parameter as Msg)) { IsBackground = true }.Start(m);
                                        oper.ResetArch(item.arch);
                                    }
                                    else
                                        outOfRangeFound = true;

                                }
                                catch (Exception ex) { log.Error(ex); outOfRangeFound = true; }
                        }
                    }
                    // Only when every archive tried was started or skipped as unavailable.
                    if (!outOfRangeFound)
                        oper.ArchsToAdd = null;
                }
            }

            /// <summary>
            /// Stores serialized status bytes and a result for one configuration under the set
            /// lock, updating the in-memory CfgData and its ModifiedS stamp from the data store.
            /// </summary>
            public void SaveStatus(CfgData d, byte[] stateBA, CfgResultEnum result)
            {
                using (SW.Start())
                    lock (this)
                    {
                        var session = DS.DefaultSession as Session;
                        d.State = stateBA;
                        d.Result = result;
                        d.ModifiedS = uDS.ModifyCfgState(d.Id, result, stateBA, DB.EUserGuid, session);
                    }
            }
        }

        /// <summary>
        /// True only while the refresh thread exists and is running.
        /// </summary>
        public bool IsRunning { get { return thr != null && thr.IsAlive; } }

        /// <summary>
        /// Starts the refresh thread once. It is not started when no DBSets were loaded, and a
        /// second call while a thread exists does nothing.
        /// </summary>
        public void StartRefreshLoop()
        {
            using (SW.Start())
                if (thr == null && DBSets != null && DBSets.Count > 0)
                {
                    thr = new Thread(Loop) { IsBackground = true, Name = "DBSettingsLoop" };
                    thr.Start();
                }
        }

        public void StopRefreshLoop()
        {
            using (SW.Start())
                if (thr != null)
                {
                    // Waits until the loop sees Stop, which can take up to one 5 second sleep plus
                    // a running refresh, then resets the flag and the thread so a later start works.
                    Stop = true;
                    while (thr.IsAlive) System.Threading.Thread.Sleep(100);
                    Stop = false;
                    thr = null;
                }
        }

        /// <summary>
        /// Returns a DBExport for every export configuration held by every set, or null when no
        /// sets were loaded.
        /// </summary>
        internal List<DBExport> GetExports()
        {
            using (SW.Start())
            {
                List<DBExport> exports = new List<DBExport>();
                if (DBSets == null) return null;
                foreach (var DBs in DBSets)
                    foreach (var cfg in DBs.cfgDir.Values)
                        if (cfg.Type == CfgTypeEnum.OnlineExport)
                            exports.Add(DBs.CfgToExport(cfg));
                return exports;
            }
        }

        /// <summary>
        /// Takes status from elsewhere in the service, given a configuration object such as the
        /// CfgData that CfgToExport stores in DBSetting. Finds the set that tracks the
        /// configuration's Id and writes only when the result or the bytes differ from what the
        /// CfgData already holds. Other object types are ignored.
        /// </summary>
        internal void SaveStatus(object dBSetting, byte[] stateBA, CfgResultEnum result)
        {
            using (SW.Start())
                if (dBSetting is CfgData d)
                {
                    var id = d.Id;
                    foreach (var item in DBSets)
                        if (item.cfgDir.ContainsKey(id))
                        {
                            if (d.Result != result || !QUADETORConvert.Equals(d.State, stateBA))
                                item.SaveStatus(d, stateBA, result);
                            break;
                        }
                }
        }

        /// <summary>
        /// Writes the list as XML to the same file Load reads, replacing its contents; errors are
        /// not caught here.
        /// </summary>
        public void Save(List<ToDB> dBs)
        {
            using (SW.Start())
            {
                var xmls = new XmlSerializer(typeof(List<ToDB>));

                // FileMode.Create truncates an existing file or creates a new one.
                using (FileStream fs = new FileStream($"{main.ConfigsFolderName}{filename}", FileMode.Create))
                    xmls.Serialize(fs, dBs);
            }
        }
    }
}
