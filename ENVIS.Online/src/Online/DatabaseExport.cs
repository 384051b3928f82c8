/*
 * Keeps a schedule of export jobs held as DBExport entries keyed by a numeric ID. Entries without
 * a database setting are stored in an XML file in the configs folder. Entries defined in the
 * settings database report their status back through main.dBSettings. Load reads the file and
 * merges the database entries. Add, Edit, Remove and the enable methods change the dictionary
 * under the static Zamek lock and then call Save. Each enabled entry gets a launch time in list;
 * SetTimer arms MainTimer for the earliest one, and LaunchOperation starts Run on a
 * BackgroundWorker for every entry that is due. Run opens a database session, resolves the
 * configuration, measurements and time window, exports and mails the outcome; the completion
 * handlers store the result, delete surplus backup files and, after a scheduled run, move LastTime
 * forward and queue the entry again.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static ENVIS.Online.OperationsTimer;
using QUADETOR.Remoting;
using QUADETOR.Remoting.Structures;
using QUADETOR.Remoting.Message;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib.DT;
using System.IO;
using QUADETOR.Types;
using Microsoft.Data.SqlClient;
using ENVIS.Model;
using System.ComponentModel;
using static ENVIS.Model.UniDataStore;
using DevExpress.Xpo;
using log4net;


namespace ENVIS.Online
{
    /// <summary>
    /// Implements IStandardOperation for export jobs. The lock object is static, so every instance
    /// of this class shares it, and all reads and writes of the dictionary in the locked methods go
    /// through it.
    /// </summary>
    public class DatabaseExport : IStandardOperation
    {

        /// <summary>
        /// Host service that supplies the configs folder, settings-database access, the default
        /// mailer and the object lookup used by GetRecords and GetObjekts.
        /// </summary>
        private ServiceMainThread main;
        private readonly ILog ServiceLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Export entries keyed by the ID from GetNextID. The same key is used in launch records
        /// and, for database-defined exports, in the ExportOper attached to the CfgData.
        /// </summary>
        private Dictionary<long, DBExport> Dict = new Dictionary<long, DBExport>();

        /// <summary>
        /// Timer that SetTimer re-arms for the earliest pending launch, with AutoReset off so it
        /// fires once per arming; its handler is LaunchOperation.
        /// </summary>
        private OperationTimer MainTimer = new OperationTimer();
        /// <summary>
        /// Pending launch times of enabled entries, keyed by export ID; entries are removed from it
        /// when they are disabled, edited or removed.
        /// </summary>
        private ListLaunchTimes list = new ListLaunchTimes();

        /// <summary>
        /// Static, so the lock also guards access across instances; a C# lock is re-entrant, so
        /// methods holding it can call GetNextID, SetNextDownloadTime or Save-free helpers that
        /// lock again.
        /// </summary>
        static private object Zamek = new object();
        /// <summary>
        /// The file path is built by plain concatenation with main.ConfigsFolderName, so any
        /// separator has to be part of that folder name.
        /// </summary>
        private string FileName = "DBExports.xml";

        /// <summary>
        /// Only stores the host; nothing is read or scheduled until Load is called.
        /// </summary>
        public DatabaseExport(ServiceMainThread Main)
        {
            main = Main;
        }

        /// <summary>
        /// Load errors are only logged; LoadFromStructure then runs with whatever was read,
        /// possibly null, so database-defined exports still load. Save then rewrites the file in
        /// the current format.
        /// </summary>
        public void Load()
        {
            // Stays null when the file is missing or unreadable; LoadFromStructure handles a null
            // body.
            MsgBody bd = null;
            try
            {
                // A missing file is not treated as an error, so a first start loads only database
                // exports.
                if (File.Exists(main.ConfigsFolderName + FileName))
                {
                    // Encoding.Unicode is UTF-16 little-endian, the same encoding Save writes
                    // with, so the two must be changed together.
                    using (TextReader tr = new StreamReader(main.ConfigsFolderName + FileName, Encoding.Unicode))
                    {
                        bd = (MsgBody)new System.Xml.Serialization.XmlSerializer(typeof(MsgBody)).Deserialize(tr);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer.Deserialize reports malformed or mismatched XML as
                // InvalidOperationException, which lands here.
                ServiceLog.Error("Wrong format of file", ex);
            }
            catch (System.IO.IOException ex)
            {
                ServiceLog.Error("Alarms.xml read error", ex);
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Unsuported exception", ex);
            }

            try
            {
                LoadFromStructure(bd);
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Unsuported exception", ex);
            }

            ServiceLog.Info("List of reports loops loaded");
            Save();
        }

        /// <summary>
        /// Rebuilds the whole dictionary under the lock. Exports from the settings database are
        /// appended to those from the XML file, and every entry gets a fresh sequential ID, so IDs
        /// are not stable across loads.
        /// </summary>
        public void LoadFromStructure(MsgBody bd)
        {
            // The whole rebuild runs under the lock so that no timer callback or message handler
            // sees a half-filled dictionary.
            lock (Zamek)
            {
                // Previous entries are dropped; their IDs are handed out again from 1 in the loop
                // below.
                Dict.Clear();

                // Database-defined exports; a null or empty result means only the entries read
                // from the file are loaded.
                var lstExports = this.main.dBSettings.GetExports();
                if(lstExports != null && lstExports.Count > 0)
                {
                    // Three cases merge the database list: with no file body a new body is made, a
                    // body without a list takes the database list, and otherwise database entries
                    // are appended after the file entries, so file entries receive the lower IDs.
                    if(bd == null)
                    {
                        bd = new MsgBody() { ListDBExport = lstExports };
                    }
                    else if(bd.ListDBExport == null)
                    {
                        bd.ListDBExport = lstExports;
                    }
                    else
                    {
                        bd.ListDBExport.AddRange(lstExports);
                    }
                }

                // Nothing to load when neither the file nor the database supplied entries; the
                // dictionary then stays empty.
                if (bd == null || bd.ListDBExport == null) return;
                foreach (DBExport rp_d in bd.ListDBExport)
                {
                    try
                    {
                        // A null item in the list is skipped without consuming an ID.
                        if (rp_d == null) continue;
                        // Because the dictionary was cleared and is filled in order, IDs come out
                        // as 1, 2, 3 and so on; for example two file entries and one database
                        // entry get 1, 2 and 3.
                        long id = GetNextID();
                        rp_d.ID = id;
                        var cfgData = rp_d.DBSetting as CfgData;
                        if(cfgData != null)
                        {
                            // Marks the database-side export record as loaded and gives it the
                            // same ID, so both sides refer to this entry by the same key.
                            var exop = cfgData.Tag as DBSettings.ExportOper;
                            if(exop != null)
                            {
                                exop.OK = true;
                                exop.Added = true;
                                exop.ID = id;
                            }
                        }

                        // The launch is calculated from the stored LastTime and BackupTime and
                        // then clamped by AdjustLaunchTime, so a service that was stopped for a
                        // long time does not schedule a launch far in the past.
                        DateTime next = CalculateLaunchTime(rp_d);
                        AdjustLaunchTime(ref next, rp_d);
                        rp_d.NextTime = next;

                        // The per-entry try means one bad entry is logged and skipped while the
                        // rest still load.
                        Dict.Add(id, rp_d);
                        if (Dict[id].Enabled)
                        {
                            // Disabled entries are kept in the dictionary but get no launch record
                            // until DisableEnable turns them on.
                            AddToLaunchTimes(new LaunchTimes(id, next.Ticks));
                        }
                    }
                    catch (Exception ex)
                    {
                        ServiceLog.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// When KeepBackups is set and the planned launch lies more than (KeepBackups + 1)
        /// intervals in the past, LastTime is pulled forward to that limit. This stops a
        /// long-disabled export from running one catch-up export per missed period. The loop
        /// recalculates until the launch falls inside the limit.
        /// </summary>
        private void AdjustLaunchTime(ref DateTime launch, DBExport item)
        {
            if (item.KeepBackups > 0)
                while (launch < DateTime.Now.Add(TimeSpan.FromTicks(-item.Interval.Ticks * (item.KeepBackups + 1))))
                {
                    // For example, with an Interval of one day and KeepBackups 2 the limit is
                    // three days ago; a launch ten days back moves LastTime to three days ago and
                    // the launch is recalculated from there, which ends the loop once the new
                    // launch is past the limit.
                    item.LastTime = DateTime.Now.Add(TimeSpan.FromTicks(-item.Interval.Ticks * (item.KeepBackups + 1)));
                    launch = CalculateLaunchTime(item);
                }
        }

        /// <summary>
        /// Entries with a DBSetting are not written to the XML file; their status is sent to the
        /// settings database instead. Only plain entries go into the file.
        /// </summary>
        public void Save()
        {

            // The lock covers both building the list and writing the file, so the saved file
            // matches one consistent state of the dictionary.
            lock (Zamek)
            {
                try
                {
                    // Collects only the entries that belong in the XML file.
                    List<DBExport> listExp = new List<DBExport>();
                    foreach (var val in Dict)
                    {
                        var export = val.Value;
                        // A null DBSetting marks an entry that came from the file or from a client
                        // Add rather than from the settings database.
                        if(export.DBSetting == null)
                        {   //old volume
                            listExp.Add(export);
                        }
                        else { // save status to server
                            // Each Save sends status for every database-defined entry, built from
                            // its last run time, result text, produced files and exported range.
                            var sts = new ENVIS.Model.ExportOnlineStatus();
                            sts.Time = export.LastTime;
                            // Null when no run has recorded a result yet.
                            sts.Result = export.LastResult?.ToString();
                            sts.Files = export.LastFiles;
                            sts.range = export.Range;
                            main.dBSettings.SaveStatus(export.DBSetting, sts.ToBytes(), 0);
                        }
                    }
                    // A fresh serializer for MsgBody, used to write the body that Load reads back.
                    XmlSerializer deserializer = new XmlSerializer(typeof(MsgBody));
                    MsgBody bd = new MsgBody();
                    bd.ListDBExport = listExp;
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    // Passing false for append overwrites the file, and the UTF-16 encoding
                    // matches the reader in Load.
                    using (StreamWriter sw = new StreamWriter(main.ConfigsFolderName + FileName, false, Encoding.Unicode))
                    {
                        deserializer.Serialize(sw, bd);
                        sw.Flush();
                    }
                    ServiceLog.Info("List of operations saved");
                }
                catch (System.IO.IOException ioexp)
                {
                    // The exception is joined into the message text rather than passed as a
                    // separate argument.
                    ServiceLog.Error("Error while saving list of loops" + ioexp);
                }
                catch (Exception ex)
                {
                    ServiceLog.Fatal("Unsuported exception", ex);
                }
            }
        }

        /// <summary>
        /// Adds the incoming export as a single entry without any splitting. LastTime is set to
        /// now, so the first launch is one period from now or the next calendar send time. Returns
        /// false on missing input or on any exception, true after saving.
        /// </summary>
        public bool Add_Old(Msg Mes)
        {
            // Missing message parts return false without logging.
            if (Mes == null) return false;
            if (Mes.bd == null) return false;
            if (Mes.bd.DBExport == null) return false;

            lock (Zamek)
            {
                try
                {
                    long id = GetNextID();
                    Mes.bd.DBExport.ID = id;
                    Mes.bd.DBExport.LastTime = DateTime.Now;
                    DateTime next = CalculateLaunchTime(Mes.bd.DBExport);
                    Mes.bd.DBExport.NextTime = next;
                    // The message's own DBExport instance becomes the stored entry.
                    Dict.Add(id, Mes.bd.DBExport);
                    if (Dict[id].Enabled)
                    {
                        AddToLaunchTimes(new LaunchTimes(id, next.Ticks));
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex);
                    return false;
                }
            }

            // Save is called after leaving the lock; it takes the lock again by itself.
            Save();
            return true;
        }

        /// <summary>
        /// Exp2019 exports and compressed or .zip/.cea/.pqd exports are stored as one entry. Other
        /// exports are split into one entry per object × archive type × user set, each with its own
        /// ID and schedule. A split entry with neither archive types nor user sets is rejected,
        /// although entries already added in that call stay in the dictionary.
        /// </summary>
        public bool Add(Msg Mes)
        {
            // Missing message parts return false before any lock is taken.
            if (Mes == null) return false;
            if (Mes.bd == null) return false;
            if (Mes.bd.DBExport == null) return false;

            lock (Zamek)
            {
                try
                {
                    // Reused for each split copy created below.
                    DBExport rp_d = null;
                    // Exp2019 exports are stored as they arrive. A matching ExportOper receives
                    // the same ID, but unlike the load path its OK and Added flags are not touched
                    // here.
                    if(Mes.bd.DBExport.Exp2019)
                    {
                        Mes.bd.DBExport.ID = GetNextID();
                        var cfgData = Mes.bd.DBExport.DBSetting as CfgData;
                        if(cfgData != null)
                        {
                            var exop = cfgData.Tag as DBSettings.ExportOper;
                            if(exop != null)
                            {
                                exop.ID = Mes.bd.DBExport.ID;
                            }
                        }

                        Mes.bd.DBExport.LastTime = DateTime.Now;
                        DateTime next = CalculateLaunchTime(Mes.bd.DBExport);
                        Mes.bd.DBExport.NextTime = next;
                        Dict.Add(Mes.bd.DBExport.ID, Mes.bd.DBExport);
                        if (Dict[Mes.bd.DBExport.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(Mes.bd.DBExport.ID, next.Ticks));
                        }
                    }
                    else if (!Mes.bd.DBExport.isCompresed &&
                                !Mes.bd.DBExport.filename.EndsWith(".zip") &&
                                    !Mes.bd.DBExport.filename.EndsWith(".cea") &&
                                        !Mes.bd.DBExport.filename.EndsWith(".pqd"))
                    {
                        // Reached only for uncompressed exports whose name ends in none of .zip,
                        // .cea or .pqd. For example, 2 objects, 3 archive types and 2 user sets
                        // give 12 entries, each holding one object, one archive type and one user
                        // set. A null filename throws in the condition above and is reported
                        // through the catch.
                        if (Mes.bd.DBExport.ListMnameObject != null &&
                            Mes.bd.DBExport.ListMnameObject.Count > 0)
                        {
                            foreach (MnameObject mo in Mes.bd.DBExport.ListMnameObject)
                            {
                                // Archive types present: the split runs over archive types, and
                                // then over user sets when there are any.
                                if (Mes.bd.DBExport.SmpArchiveTypes != null &&
                                    Mes.bd.DBExport.SmpArchiveTypes.Length > 0)
                                {
                                    foreach (SmpArchiveTypes sat in Mes.bd.DBExport.SmpArchiveTypes)
                                    {
                                        // Both archive types and user sets present, so one entry
                                        // is made per object, archive type and user set.
                                        if (Mes.bd.DBExport.UserSet != null && Mes.bd.DBExport.UserSet.Count > 0)
                                        {
                                            foreach (var userset in Mes.bd.DBExport.UserSet)
                                            {
                                                // Copy built field by field; fields not assigned
                                                // here keep the defaults of a new DBExport, and
                                                // reference-type values such as EmailAddrList are
                                                // shared with the incoming export rather than
                                                // copied.
                                                rp_d = new DBExport();
                                                rp_d.BackInterval = Mes.bd.DBExport.BackInterval;
                                                rp_d.BackupTime = Mes.bd.DBExport.BackupTime;

                                                rp_d.EmailAddrList = Mes.bd.DBExport.EmailAddrList;
                                                rp_d.Enabled = Mes.bd.DBExport.Enabled;
                                                rp_d.filename = Mes.bd.DBExport.filename;
                                                rp_d.FileType = Mes.bd.DBExport.FileType;
                                                rp_d.EnergyAggType = Mes.bd.DBExport.EnergyAggType;
                                                rp_d.ExportSet = Mes.bd.DBExport.ExportSet;
                                                // Each copy is added before the next GetNextID call,
                                                // so the copies take successive free IDs.
                                                rp_d.ID = GetNextID();

                                                rp_d.InstrumentList = Mes.bd.DBExport.InstrumentList;
                                                rp_d.KeepBackups = Mes.bd.DBExport.KeepBackups;
                                                rp_d.LastFileName = Mes.bd.DBExport.LastFileName;
                                                rp_d.LastResult = Mes.bd.DBExport.LastResult;
                                                rp_d.LastTime = DateTime.Now;
                                                // The next time is calculated from the incoming
                                                // export, whose LastTime was not set to now here,
                                                // unlike the copy's LastTime.
                                                rp_d.NextTime = CalculateLaunchTime(Mes.bd.DBExport);
                                                rp_d.Offset = Mes.bd.DBExport.Offset;
                                                rp_d.PluginType = Mes.bd.DBExport.PluginType;
                                                rp_d.Range = Mes.bd.DBExport.Range;
                                                rp_d.SmpArcConfig = Mes.bd.DBExport.SmpArcConfig;
                                                rp_d.SNMPTrapAddrList = Mes.bd.DBExport.SNMPTrapAddrList;
                                                rp_d.ToDB = Mes.bd.DBExport.ToDB;
                                                // for filling xls header by user
                                                rp_d.CsvXlsHeaderString = Mes.bd.DBExport.CsvXlsHeaderString;
                                                // for aggregation
                                                rp_d.AgregationInterval = Mes.bd.DBExport.AgregationInterval;

                                                // Narrows the copy to the single archive type, user
                                                // set and object of this pass.
                                                rp_d.SmpArchiveTypes = new SmpArchiveTypes[] { sat };
                                                rp_d.UserSet = new List<string>() { userset };
                                                rp_d.ListMnameObject = new List<MnameObject>() { mo };
                                                // Added to the dictionary at once, so the next
                                                // GetNextID call sees this ID as taken.
                                                Dict.Add(rp_d.ID, rp_d);
                                                if (Dict[rp_d.ID].Enabled)
                                                {
                                                    AddToLaunchTimes(new LaunchTimes(rp_d.ID, rp_d.NextTime.Ticks));
                                                }
                                            }//foreach (var userset in Mes.bd.DBExport.UserSet)
                                        }
                                        else
                                        {
                                            // Archive types but no user sets: one entry per object
                                            // and archive type, with UserSet left null.
                                            rp_d = new DBExport();
                                            rp_d.BackInterval = Mes.bd.DBExport.BackInterval;
                                            rp_d.BackupTime = Mes.bd.DBExport.BackupTime;

                                            rp_d.EmailAddrList = Mes.bd.DBExport.EmailAddrList;
                                            rp_d.Enabled = Mes.bd.DBExport.Enabled;
                                            rp_d.filename = Mes.bd.DBExport.filename;
                                            rp_d.FileType = Mes.bd.DBExport.FileType;
                                            rp_d.EnergyAggType = Mes.bd.DBExport.EnergyAggType;
                                            rp_d.ExportSet = Mes.bd.DBExport.ExportSet;
                                            rp_d.ID = GetNextID();

                                            rp_d.InstrumentList = Mes.bd.DBExport.InstrumentList;
                                            rp_d.KeepBackups = Mes.bd.DBExport.KeepBackups;
                                            rp_d.LastFileName = Mes.bd.DBExport.LastFileName;
                                            rp_d.LastResult = Mes.bd.DBExport.LastResult;
                                            rp_d.LastTime = DateTime.Now;
                                            rp_d.NextTime = CalculateLaunchTime(Mes.bd.DBExport);
                                            rp_d.Offset = Mes.bd.DBExport.Offset;
                                            rp_d.PluginType = Mes.bd.DBExport.PluginType;
                                            rp_d.Range = Mes.bd.DBExport.Range;
                                            rp_d.SmpArcConfig = Mes.bd.DBExport.SmpArcConfig;
                                            rp_d.SNMPTrapAddrList = Mes.bd.DBExport.SNMPTrapAddrList;
                                            rp_d.ToDB = Mes.bd.DBExport.ToDB;
                                            // for filling xls header by user
                                            rp_d.CsvXlsHeaderString = Mes.bd.DBExport.CsvXlsHeaderString;
                                            // for aggregation
                                            rp_d.AgregationInterval = Mes.bd.DBExport.AgregationInterval;

                                            rp_d.SmpArchiveTypes = new SmpArchiveTypes[] { sat };
                                            // Null means the copy carries no user set at all
                                            // rather than an empty list.
                                            rp_d.UserSet = null;
                                            rp_d.ListMnameObject = new List<MnameObject>() { mo };
                                            Dict.Add(rp_d.ID, rp_d);
                                            if (Dict[rp_d.ID].Enabled)
                                            {
                                                AddToLaunchTimes(new LaunchTimes(rp_d.ID, rp_d.NextTime.Ticks));
                                            }
                                        }
                                    }//foreach
                                }
                                else
                                {
                                    // No archive types: the split runs over objects and user sets
                                    // only, with SmpArchiveTypes left null.
                                    if (Mes.bd.DBExport.UserSet != null && Mes.bd.DBExport.UserSet.Count > 0)
                                    {
                                        foreach (var userset in Mes.bd.DBExport.UserSet)
                                        {
                                            rp_d = new DBExport();
                                            rp_d.BackInterval = Mes.bd.DBExport.BackInterval;
                                            rp_d.BackupTime = Mes.bd.DBExport.BackupTime;

                                            rp_d.EmailAddrList = Mes.bd.DBExport.EmailAddrList;
                                            rp_d.Enabled = Mes.bd.DBExport.Enabled;
                                            rp_d.filename = Mes.bd.DBExport.filename;
                                            rp_d.FileType = Mes.bd.DBExport.FileType;
                                            rp_d.EnergyAggType = Mes.bd.DBExport.EnergyAggType;
                                            rp_d.ID = GetNextID();

                                            rp_d.InstrumentList = Mes.bd.DBExport.InstrumentList;
                                            rp_d.ExportSet = Mes.bd.DBExport.ExportSet;
                                            rp_d.KeepBackups = Mes.bd.DBExport.KeepBackups;
                                            rp_d.LastFileName = Mes.bd.DBExport.LastFileName;
                                            rp_d.LastResult = Mes.bd.DBExport.LastResult;
                                            rp_d.LastTime = DateTime.Now;
                                            rp_d.NextTime = CalculateLaunchTime(Mes.bd.DBExport);
                                            rp_d.Offset = Mes.bd.DBExport.Offset;
                                            rp_d.PluginType = Mes.bd.DBExport.PluginType;
                                            rp_d.Range = Mes.bd.DBExport.Range;
                                            rp_d.SmpArcConfig = Mes.bd.DBExport.SmpArcConfig;
                                            rp_d.SNMPTrapAddrList = Mes.bd.DBExport.SNMPTrapAddrList;
                                            rp_d.ToDB = Mes.bd.DBExport.ToDB;
                                            // for filling xls header by user
                                            rp_d.CsvXlsHeaderString = Mes.bd.DBExport.CsvXlsHeaderString;
                                            // for aggregation
                                            rp_d.AgregationInterval = Mes.bd.DBExport.AgregationInterval;

                                            rp_d.SmpArchiveTypes = null;
                                            rp_d.UserSet = new List<string>() { userset };
                                            rp_d.ListMnameObject = new List<MnameObject>() { mo };
                                            Dict.Add(rp_d.ID, rp_d);
                                            if (Dict[rp_d.ID].Enabled)
                                            {
                                                AddToLaunchTimes(new LaunchTimes(rp_d.ID, rp_d.NextTime.Ticks));
                                            }
                                        }//foreach (var userset in Mes.bd.DBExport.UserSet)
                                    }
                                    else
                                    {
                                        // Returning here skips Save, so copies already added for
                                        // earlier objects stay in memory and reach the file only
                                        // on a later Save.
                                        ServiceLog.Error("No archive, No userset -> nothing to export");
                                        Mes.bd.ServiceMessage = "No archive, No userset -> nothing to export";
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An uncompressed export with no objects is rejected before any entry
                            // is added.
                            ServiceLog.Error("no object -> nothing to export");
                            Mes.bd.ServiceMessage = "No archive, No userset -> nothing to export";
                            return false;
                        }
                    }
                    else if(Mes.bd.DBExport.filename.EndsWith(".pqd"))
                    {
                        // Every .pqd export lands here, compressed or not, and is split per object
                        // only, with each copy keeping the full archive-type and user-set lists.
                        // When there are no archive types nothing is added, yet the method still
                        // saves and returns true.
                        if (Mes.bd.DBExport.SmpArchiveTypes != null &&  Mes.bd.DBExport.SmpArchiveTypes.Length > 0)
                        {
                            // A null object list throws here and is handled by the catch below.
                            foreach (MnameObject mo in Mes.bd.DBExport.ListMnameObject)
                            {
                                rp_d = new DBExport();
                                rp_d.BackInterval = Mes.bd.DBExport.BackInterval;
                                rp_d.BackupTime = Mes.bd.DBExport.BackupTime;

                                rp_d.EmailAddrList = Mes.bd.DBExport.EmailAddrList;
                                rp_d.Enabled = Mes.bd.DBExport.Enabled;
                                rp_d.filename = Mes.bd.DBExport.filename;
                                rp_d.FileType = Mes.bd.DBExport.FileType;
                                rp_d.EnergyAggType = Mes.bd.DBExport.EnergyAggType;
                                rp_d.ExportSet = Mes.bd.DBExport.ExportSet;
                                rp_d.ID = GetNextID();

                                rp_d.InstrumentList = Mes.bd.DBExport.InstrumentList;
                                rp_d.KeepBackups = Mes.bd.DBExport.KeepBackups;
                                rp_d.LastFileName = Mes.bd.DBExport.LastFileName;
                                rp_d.LastResult = Mes.bd.DBExport.LastResult;
                                rp_d.LastTime = DateTime.Now;
                                rp_d.NextTime = CalculateLaunchTime(Mes.bd.DBExport);
                                rp_d.Offset = Mes.bd.DBExport.Offset;
                                rp_d.PluginType = Mes.bd.DBExport.PluginType;
                                rp_d.Range = Mes.bd.DBExport.Range;
                                rp_d.SmpArcConfig = Mes.bd.DBExport.SmpArcConfig;
                                rp_d.SNMPTrapAddrList = Mes.bd.DBExport.SNMPTrapAddrList;
                                rp_d.ToDB = Mes.bd.DBExport.ToDB;
                                // for filling xls header by user
                                rp_d.CsvXlsHeaderString = Mes.bd.DBExport.CsvXlsHeaderString;
                                // for aggregation
                                rp_d.AgregationInterval = Mes.bd.DBExport.AgregationInterval;

                                rp_d.SmpArchiveTypes = Mes.bd.DBExport.SmpArchiveTypes;
                                rp_d.UserSet = Mes.bd.DBExport.UserSet;
                                rp_d.ListMnameObject = new List<MnameObject>() { mo };
                                Dict.Add(rp_d.ID, rp_d);
                                if (Dict[rp_d.ID].Enabled)
                                {
                                    AddToLaunchTimes(new LaunchTimes(rp_d.ID, rp_d.NextTime.Ticks));
                                }
                            }//foreach (MnameObject mo in Mes.bd.DBExport.ListMnameObject)
                        }//if archives
                    }//if compressed
                    else
                    {
                        // Compressed, .zip and .cea exports are stored as one entry, keeping the
                        // incoming instance.
                        Mes.bd.DBExport.ID = GetNextID();
                        Mes.bd.DBExport.LastTime = DateTime.Now;
                        DateTime next = CalculateLaunchTime(Mes.bd.DBExport);
                        Mes.bd.DBExport.NextTime = next;
                        Dict.Add(Mes.bd.DBExport.ID, Mes.bd.DBExport);
                        if (Dict[Mes.bd.DBExport.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(Mes.bd.DBExport.ID, next.Ticks));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception returns false and sets bd.Bool to true in the message as well.
                    ServiceLog.Error(ex);
                    Mes.bd.Bool = true;
                    return false;
                }
            }

            Save();
            return true;
        }

        /// <summary>
        /// Edit replaces the stored export but keeps its enabled state, LastTime and last result,
        /// so an edit neither re-enables a disabled export nor loses its history. An unknown ID is
        /// silently ignored and still reports success.
        /// </summary>
        public bool Edit(Msg Mes)
        {
            // Missing message parts return false without changing anything.
            if (Mes == null) return false;
            if (Mes.bd == null) return false;
            if (Mes.bd.DBExport == null) return false;

            lock (Zamek)
            {
                try
                {
                    // Edit matches by ID only, so the incoming export must carry the ID of an
                    // existing entry.
                    if(Dict.ContainsKey(Mes.bd.DBExport.ID))
                    {
                        // The stored values are read before the entry is replaced, because the
                        // incoming export overwrites the dictionary slot below.
                        bool e = Dict[Mes.bd.DBExport.ID].Enabled;
                        DateTime lt = Dict[Mes.bd.DBExport.ID].LastTime;
                        // The pending launch is dropped first so the entry has no stale launch
                        // time after the re-add below.
                        list.RemoveByOperID(Mes.bd.DBExport.ID);
                        object p = Dict[Mes.bd.DBExport.ID].LastResult;
                        // The next launch is calculated from the incoming export's own LastTime,
                        // before that field is overwritten with the stored lt on the next lines.
                        DateTime next = CalculateLaunchTime(Mes.bd.DBExport);
                        Mes.bd.DBExport.NextTime = next;
                        Mes.bd.DBExport.LastTime = lt;

                        Mes.bd.DBExport.Enabled = e;
                        Mes.bd.DBExport.LastResult = p;
                        // Range and LastFiles come from the incoming object, not from the replaced
                        // one; only Enabled, LastTime and LastResult are carried over.
                        Dict[Mes.bd.DBExport.ID] = Mes.bd.DBExport;
                        // A disabled entry is replaced but not queued.
                        if (Dict[Mes.bd.DBExport.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(Mes.bd.DBExport.ID, next.Ticks));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex);
                    Mes.bd.Bool = true;
                    return false;
                }
            }

            Save();
            return true;
        }

        /// <summary>
        /// Manual run for the IDs in bd.ListLong; it returns silently when the message or the list
        /// is missing.
        /// </summary>
        public void Backup_Now(Msg Mes)
        {
            if (Mes == null) return;
            if (Mes.bd == null) return;
            if (Mes.bd.ListLong == null) return;
            Backup_Now(Mes.bd.ListLong);
        }

        /// <summary>
        /// IDs that are not in the dictionary are skipped.
        /// </summary>
        private void Backup_Now(List<long> list)
        {
            if (list == null) return;
            foreach (long ID in list)
                if (Dict.ContainsKey(ID)) Backup_Now(Dict[ID]);

        }

        /// <summary>
        /// Starts one manual export on its own BackgroundWorker, with the entry passed as the
        /// worker argument and the result handled by bw_NowRunWorkerCompleted.
        /// </summary>
        private void Backup_Now(DBExport setting)
        {
            BackgroundWorker bw = new BackgroundWorker();

            // what to report it
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object x, RunWorkerCompletedEventArgs e)
            {
                // Only the ID is handed on, and the handler looks it up again, so an export
                // removed during the run is ignored there.
                bw_NowRunWorkerCompleted(setting.ID, x, e);
            });

            // the work
            bw.DoWork += new DoWorkEventHandler(Run);
            bw.WorkerReportsProgress = true;
            // The entry becomes e.Argument in Run.
            bw.RunWorkerAsync(setting);
        }

        // set setting.LastResult from background worker after run of op
        private void SetResult(long OperID, object result)
        {
            // Called from the completion handlers on the worker's completion thread, so it locks
            // before touching the dictionary; an ID removed in the meantime is ignored.
            lock (Zamek)
            {
                if (Dict.ContainsKey(OperID))
                {
                    Dict[OperID].LastResult = result;
                }
            }
        }

        /// <summary>
        /// Resolves one user set, stored as a newline-separated path in the quantity tree, into
        /// property names and filters through Export.GetProps. On any error it logs and returns
        /// null, leaving filters null.
        /// </summary>
        private string[] FindUserSet(string names, ENVIS.Facade.IDataSource DS, out Dictionary<byte, ENVIS.Facade.Export.IFilterCollection> filters)
        {
            filters = null;
            try
            {
                SettingTreeNode temp = null;
                DateTime lastChange;

                // The quantity tree is loaded from the data source's "Quants.QTree" setting on
                // every call, so changes to the tree apply from the next run.
                temp = SettingTreeNode.LoadQuantNodes(DS.LoadSetting<ENVIS.Model.ENVISSettings>("Quants.QTree", out lastChange));

                // Each line of the stored user set is one level of the path, starting at the
                // tree's root.
                string[] propkups = names.Split('\n');
                string data = "";

                // When Search returns null, the Split below throws and the method returns null
                // through the catch.
                data = Search(propkups, temp, 0, data);

                // RemoveEmptyEntries drops the empty piece after the trailing newline that Search
                // and GetAllDat leave.
                return ENVIS.Facade.Export.GetProps(data.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries), out filters);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Walks the quantity tree along the newline-separated path and returns the data of the
        /// matching node and all its descendants, one entry per line.
        /// </summary>
        private string Search(string[] nm, SettingTreeNode QuantDS, int ind, string data)
        {
            try
            {
                // A missing tree or an empty path returns null rather than an empty string.
                if (QuantDS == null || nm == null || nm.Length < 1) return null;

                for (int i = ind; i < nm.Length; i++)
                {
                    // When the node itself matches the last segment, only the data of its
                    // descendants is returned, not the node's own data.
                    if (QuantDS.Name == nm[i] && nm.Length == i + 1)
                    {
                        data = GetAllDat(QuantDS.Nodes, "");
                        return data;
                    }
                    // Each child whose name matches the current segment is followed: on the last
                    // segment its data is returned, otherwise the search continues one level down.
                    foreach (SettingTreeNode node in QuantDS.Nodes)
                    {
                        if (node.Name == nm[i])
                        {
                            if (nm.Length == i + 1)
                            {
                                // For example, the path "Voltage\nL1" matches the child Voltage on
                                // segment 0, recurses into it, and on segment 1 returns the data
                                // of Voltage's child L1 plus all nodes under L1.
                                data = node.Data + "\n";
                                if (node.Nodes != null) data = GetAllDat(node.Nodes, data);
                                return data;
                            }
                            else data = Search(nm, node, i + 1, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            // The recursive result is kept in data while the loop moves on to later segments at
            // this level, so a later match can replace it.
            return data;
        }

        /// <summary>
        /// Appends the Data of every node in the list and all its descendants depth-first, each
        /// followed by a newline; a null list throws inside the try, is logged, and the data passed
        /// in is returned unchanged.
        /// </summary>
        private string GetAllDat(List<SettingTreeNode> lQS, string data)
        {
            try
            {
                foreach (SettingTreeNode qs in lQS)
                {
                    // A parent's data is written before its children's, so the output follows the
                    // tree order.
                    data = data + qs.Data + "\n";
                    if (qs.Nodes != null && qs.Nodes.Count > 0)
                    {
                        data = GetAllDat(qs.Nodes, data);
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            return data;
        }

        /// <summary>
        /// Worker body for a single export. It opens a session, resolves the export configuration,
        /// measurements and range, exports, stores the new range and files, and mails the outcome.
        /// A null e.Result at the end means success.
        /// </summary>
        public void Run(object sender, DoWorkEventArgs e)
        {
            // Body text shared by every mail that this run sends.
            string MessageBodyContent = Resources.GlobalTR.DataExportResult;
            string MessageSubject = "";
            string sentTo = "";

            BackgroundWorker worker = sender as BackgroundWorker;

            DBExport setting = e.Argument as DBExport;

            // These early returns leave e.Result null and send no mail, which the completion
            // handlers record as OK.
            if (setting == null) return;

            ToDB todbdata = setting.ToDB;

            if(todbdata == null) return;

            // Default mailer of the host; an SMTP subsection of a database configuration replaces
            // it for this run.
            Mailing mailing = main.SendMail;
            try
            {
                DateRange newrange = null;

                if (setting.PluginType != null)
                {
                    if (!setting.PluginType.isSameType(typeof(bool)))
                    {
                        var Plugins = ENVIS.Model.PluginCollection.GetPluginObjects<ENVIS.Facade.IExportPlugin>();
                        try
                        {
                            if (Plugins != null)
                                foreach (var plugin in Plugins)
                                {
                                    if (setting.PluginType.isSameType(plugin.GetType()))
                                    {
                                        break;
                                    }
                                }
                        }
                        catch (Exception ex)
                        {
                            ServiceLog.Error(ex);
                        }
                    }
                }

                DateRange lastrange = null;

                ServiceLog.Debug("CurrentTime: " + DateTime.Now);
                ServiceLog.Debug("LastRange: " + setting.Range);
                ServiceLog.Debug("LastTime: " + setting.LastTime);
                ServiceLog.Debug("NextTime: " + setting.NextTime);
                bool isPrevInterval = false;
                // GetRange may also seed setting.Range for calendar intervals, so it must run
                // before the range is read again at the end of Run.
                newrange = GetRange(setting, ref isPrevInterval);
                // The archive configuration is replaced by a new empty object before every run.
                setting.SmpArcConfig = new QUADETOR.Structures.SMP.SmpArcConfig();
                ServiceLog.Debug("NewRange: " + newrange);

                ENVIS.Facade.IDataSource DS = null;

                Session session = null;
                // The download result starts from a fixed default and is replaced by CreateSession
                // on failure; its text is then sent in the failure mail.
                QUADETOR.Lib.DownloadManager.EDownloadResul edr = (QUADETOR.Lib.DownloadManager.EDownloadResul)3;
                // Connection data comes from the entry's ToDB settings; edr receives the download
                // result on failure.
                session = ENVIS.Business.ServiceBll.serviceBll.CreateSession(todbdata.SQLServerName, todbdata.DBName,
                      todbdata.UserID, todbdata.PasswordD, ref edr, true, -1);

                if (session == null)
                {
                    // With no session the failure mail carries the download result text, and
                    // e.Result becomes "Failed: " with the same text.
                    sentTo = Resources.GlobalTR.FailedToExportSelectedData + " " + edr.ToString();
                    mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                    e.Result = Resources.GlobalTR.Failed + ": " + edr.ToString();
                    ServiceLog.Error(edr.ToString());
                    return;
                }

                // The data source wraps this run's session and is closed after the export.
                var ds = new ENVIS.Facade.DBDataSource(session);
                ds.Init(null);
                DS = ds;

                // A CfgData setting selects the database-defined path below; otherwise the export
                // configuration is read from the export settings tree.
                CfgData cfg = setting.DBSetting as CfgData;
                SmpMeasNameDB[] mnobj = null;
                ExportConfig exportConfig = null;

                try
                {
                    var plugins = PluginCollection.GetPluginObjects<ENVIS.Facade.IExportPlugin>();
                    if (cfg != null)
                    {
                        UniDataStoreDB uni = DS.DataStore as UniDataStoreDB;
                        // The configuration is read again by its Id so the run uses the current
                        // subsections rather than those loaded at start.
                        cfg = uni.ReadCfgData(cfg.Id, false, false, session); 
                        
                        // The SMTP subsection is XML data for MailStruct; when it deserializes, a
                        // Mailing built from it sends this run's mails.
                        var recAtts = cfg.SubCfgs.FirstOrDefault(a => a.Type == CfgTypeEnum.SMTP);
                        if(recAtts != null) { 
                            var mlmsg = QUADETOR.Types.QUADETORConvert.Deserialize<QUADETOR.Remoting.Structures.MailStruct>(
                                                    new System.Xml.Serialization.XmlSerializer(typeof(QUADETOR.Remoting.Structures.MailStruct)), 
                                                    recAtts.Data);
                           if(mlmsg != null) mailing = new Mailing(main, mlmsg);
                        }
                        List<string> lstEmails = new List<string>();
                        var mailsCfgs = cfg.SubCfgs.Where(a=>a.Type == CfgTypeEnum.Emails);
                        foreach(var mailscf in mailsCfgs)
                        {
                            // Each email subsection is UTF-8 text split on spaces, line breaks,
                            // commas and semicolons with empty pieces dropped, so two addresses
                            // separated by a semicolon and a newline give two entries.
                            string strEmails = System.Text.Encoding.UTF8.GetString(mailscf.Data);
                            lstEmails.AddRange(strEmails.Split(new char[] { ' ', '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                        }
                        // Addresses from the email subsections replace the export's own list, even
                        // when none are found.
                        setting.EmailAddrList = lstEmails; // section email takes over property from backup tree
                        var exportSettingsCfg = cfg.SubCfgs.FirstOrDefault(a => a.Type == CfgTypeEnum.Export);
                        if(exportSettingsCfg != null)
                            exportConfig = ENVIS.Facade.ExportFilter.DeserializeExportConfig(plugins, System.Text.Encoding.UTF8.GetString(exportSettingsCfg.Data));

                        // Group information for the entry's user GUID, filtered to measurement
                        // names, gives the records bound to this configuration Id.
                        var infoFilter = new InfoFilter() { IDisGroup = false, infoType = ArchiveInfoType.SmpMeasName };
                        var filteredGroup = uni.GetGroupInfos(setting.ToDB.EUserGuid, infoFilter, session, out var userGroup);

                        // A HashSet removes measurements reached through more than one group.
                        var mnameobjs = new HashSet<SmpMeasNameDB>();
                        filteredGroup.GetRecordsByCfgID(cfg.Id, mnameobjs, new HashSet<GroupInfo>());
                        mnobj = mnameobjs.ToArray();

                        // AllArchives keeps only the archive types that actually hold data for the
                        // selected measurements.
                        if (setting.AllArchives)
                        {
                            // available and meass are parallel lists, so index i pairs an archive
                            // type with whether it holds data.
                            GetArchives(DS, mnobj, out List<SmpArchiveTypes> available, out List<bool> meass);
                            int count = available.Count;
                            List<SmpArchiveTypes> archs = new List<SmpArchiveTypes>();
                            for (int i = 0; i < count; i++)
                            {
                                if (meass[i]) archs.Add(available[i]);
                            }
                            setting.SmpArchiveTypes = archs.ToArray();
                        }
                    }
                    else
                    {
                        // Settings-tree path: the export configuration is the node reached by
                        // following ExportSet as a path in "Exports.EnvExports".
                        SettingTreeNode tempexports = ENVIS.Model.SettingTreeNode.LoadExportNodes(DS.LoadSetting<ENVIS.Model.ENVISSettings>("Exports.EnvExports", out DateTime lastChange));
                        if (tempexports != null)
                        {
                            // A null ExportSet throws here and ends up in the catch below with
                            // exportConfig still null.
                            SettingTreeNode node = tempexports.FindByPath(setting.ExportSet.ToArray());
                            if (node != null)
                            {
                                exportConfig = ENVIS.Facade.ExportFilter.DeserializeExportConfig(plugins, node.Data);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while resolving the configuration is only logged; a null
                    // exportConfig is handled right after.
                    ServiceLog.Error(ex);
                }

                string nameOut = setting.filename;
                if (exportConfig == null)
                {

                    // A missing configuration stops the run only when one was expected, that is
                    // when ExportSet or a database configuration is set.
                    if (setting.ExportSet != null || cfg != null)
                    {
                        e.Result = Resources.GlobalTR.FailedToLoadExportSetting;
                        sentTo = string.Format("{0}: {1}", (Resources.GlobalTR.FailedToExportSelectedData + " " + Resources.GlobalTR.FailedToLoadExportSetting), nameOut);
                        mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                        return;
                    }
                }

                if (exportConfig != null)
                {
                    // A file path in the export configuration overrides the entry's own filename.
                    if (exportConfig.FilePath != null && exportConfig.FilePath != "")
                    {
                        nameOut = exportConfig.FilePath;
                    }

                    // Only an empty header is filled from CsvXlsHeaderString; a null header is
                    // left as it is.
                    if (exportConfig.Header == "")
                    {
                        exportConfig.Header = setting.CsvXlsHeaderString;
                    }

                    if (exportConfig.Compress && setting.FileType != EFileType.none)
                    {
                        // Compressed output swaps the extension for .zip; a name without a dot
                        // would throw here.
                        nameOut = nameOut.Remove(nameOut.LastIndexOf('.')) + ".zip";
                    }
                }

                // Recorded before the export starts, so LastFileName shows the target even when
                // the export later fails.
                SetLastFinalName(setting.ID, nameOut); //pouze pro logovani

                // Database-defined exports use the measurements found through the groups; other
                // exports match the entry's object list against the database.
                SmpMeasNameDB[] MeasNames = cfg == null ? GetRecords(setting.ListMnameObject, DS) : mnobj;
                if (MeasNames == null)
                {
                    ServiceLog.Error("No object or mesurename to export");
                }

                string[] reqFiles = null;

                if (MeasNames != null)
                {
                    if (exportConfig != null || (setting.ExportSet == null && cfg == null))
                    {
                        string[] userprops = null;
                        Dictionary<byte, ENVIS.Facade.Export.IFilterCollection> filters = null;

                        Dictionary<string, TupleC<string[], Dictionary<byte, ENVIS.Facade.Export.IFilterCollection>>> dictUserSetPrps = 
                            new Dictionary<string, TupleC<string[], Dictionary<byte, ENVIS.Facade.Export.IFilterCollection>>>();
                        // A user set listed twice throws ArgumentException in Add, which ends the
                        // run through the outer catch.
                        if (dictUserSetPrps != null && setting.UserSet != null)
                        {
                            foreach (string userset in setting.UserSet)
                            {
                                userprops = FindUserSet(userset, DS, out filters);
                                dictUserSetPrps.Add(userset, new TupleC<string[], Dictionary<byte, ENVIS.Facade.Export.IFilterCollection>>(userprops, filters));
                            }
                        }

                        // The instrument list stays empty and is passed as an empty array.
                        List<IInstrumentList> il = new List<IInstrumentList>();
                        new ENVIS.Facade.BWOperationManager(worker);

                        // Only Exp2019 exports are carried out; any other entry ends with the
                        // NotSupported text as its result.
                        if (setting.Exp2019)
                        {
                            ServiceLog.Debug("Endtime: " + newrange.DateMax.ToString());
                            ServiceLog.Debug("Starttime: " + newrange.DateMin.ToString());
                            ENVIS.Model.ReportInterval report = ENVIS.Model.ReportInterval.AllData;
                            // Negative BackInterval values map to calendar report intervals, for
                            // example -3 to Month; positive and other values keep AllData.
                            switch (setting.BackInterval)
                            {
                                case -1: report = ENVIS.Model.ReportInterval.Day; break;
                                case -2: report = ENVIS.Model.ReportInterval.Week; break;
                                case -3: report = ENVIS.Model.ReportInterval.Month; break;
                                case -4: report = ENVIS.Model.ReportInterval.Quarter; break;
                                case -5: report = ENVIS.Model.ReportInterval.Year; break;
                            }
                            string nameResult = "";
                            List<string> exFiles = new List<string>();
                            // ExportData returns the range actually exported, and every written
                            // file is collected through the callback into exFiles.
                            lastrange = ENVIS.Facade.Export.ExportData(worker, exportConfig, MeasNames, il.ToArray(), DS, setting.SmpArchiveTypes, newrange,
                                setting.UserSet, report, setting.AgregationInterval, setting.AgregationIntervalPQ, setting.AgregationIntervalELM,
                                setting.roundTime, setting.syncTick, setting.average, setting.EnergyAggType,
                                false, setting.conversations, out nameResult,
                                a => exFiles.Add(a));
                            // Clamps the reported end to the requested end, so the stored Range
                            // never runs ahead of the window that was asked for.
                            if (lastrange != null && lastrange.DateMax > newrange.DateMax) {
                                lastrange.DateMax = newrange.DateMax;
                            }
                            reqFiles = exFiles.ToArray();
                            // nameResult becomes e.Result, so the success mail below is sent only
                            // when ExportData leaves it null; any other value, empty text
                            // included, takes the failure branch.
                            e.Result = nameResult;
                        }
                        else { 
                            e.Result = Resources.GlobalTR.NotSupported;
                        }
                    }
                }

                DS.Close();

                // prevent from substituding lastrange for null in the settings!
                if (lastrange != null)
                {
                    ServiceLog.Debug("LastRange: " + lastrange);
                    // Stores the exported range on the dictionary entry; the next scheduled window
                    // starts from its DateMax.
                    SetRange(setting, lastrange);
                    ServiceLog.Debug("LastRange: " + setting.Range);
                    // SetFiles appends this run's files and saves; with KeepBackups 0 only the
                    // last five runs' file lists are kept, so a sixth run drops the oldest.
                    SetFiles(setting.ID, reqFiles);

                    if (e.Result == null) 
                    {
                        // Placeholder 3 inserts a line break before the interval, and the file
                        // names are joined with HTML line breaks, so the mail body is HTML.
                        sentTo = string.Format("{0}: {1}  {3}Interval: {2}",    Resources.GlobalTR.SelectedDataWereExportedSuccessfullyToFile,
                                                                                reqFiles == null ? "" : string.Join("<br />", reqFiles),
                                                                                lastrange.ToLocal().ToString(),
                                                                                "<br />" );
                        mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                        // The result is set to "OK" only after the success mail has been sent.
                        e.Result = "OK";
                    }
                    else
                    {
                        // A result text with a range still counts as failure: the mail lists the
                        // files, the result text and the interval.
                        sentTo = string.Format("{0}: {2} {1}  {4}Interval: {3}", Resources.GlobalTR.FailedToExportSelectedData,
                                                                                e.Result,
                                                                                reqFiles == null ? "" : string.Join("<br />", reqFiles),
                                                                                lastrange.ToLocal().ToString(),
                                                                                "<br />");
                        mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                    }
                }
                else
                {
                    // lastrange se nesetne, kdyz ani jeden record ani archiv nebyl nalezen
                    if (e.Result == null)
                    {
                        // With no range and no other result, the run is reported as having no new
                        // data.
                        e.Result = "No new data to Export";
                        sentTo = string.Format("{0}: {1}", Resources.GlobalTR.FailedToExportSelectedData + " " + e.Result?.ToString(), reqFiles == null ? "" : string.Join("<br />", reqFiles));
                        mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                    }
                    else
                    {
                        // An earlier result such as NotSupported is mailed as the failure reason.
                        sentTo = string.Format("{0}: {1}", Resources.GlobalTR.FailedToExportSelectedData + " " + e.Result?.ToString(), reqFiles == null ? "" : string.Join("<br />", reqFiles));
                        mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception mails its message; an earlier non-empty e.Result is kept and only
                // an empty one is replaced by the message.
                sentTo = string.Format("{0} {1}", Resources.GlobalTR.FailedToExportSelectedData, ex.Message);
                mailing.SendMail(setting.EmailAddrList, null, sentTo, MessageBodyContent, ref MessageSubject);
                if (e.Result == null || e.Result.ToString() == string.Empty)
                {
                    e.Result = ex.Message;
                }
                
                ServiceLog.Error(ex);
            }
        }


        /// <summary>
        /// Lists the archive types that the records describe and, in parallel, whether each has
        /// stored data. Both lists stay null on empty input or error, and then the caller's Count
        /// access throws.
        /// </summary>
        private void GetArchives(ENVIS.Facade.IDataSource DS, SmpMeasNameDB[] Records, out List<SmpArchiveTypes> archives, out List<bool> measured)
        {
            archives = null;
            measured = null;
            try
            {
                if (DS == null) return;
                if (Records == null || Records.Length == 0) return;
                // Both arrays have one slot per known archive name and are indexed by archive
                // number.
                bool[] found = new bool[SmpArchiveBase.archiveNames.Length];
                for (int i = 0; i < found.Length; i++)
                {
                    found[i] = false;
                }
                bool[] availables = new bool[SmpArchiveBase.archiveNames.Length];
                for (int i = 0; i < availables.Length; i++)
                {
                    availables[i] = false;
                }

                foreach (SmpMeasNameDB sm in Records)
                {
                    // Every archive described for each record marks its number as found.
                    foreach (ArchDescriptionDB ad in ArchDescriptionDB.GetArchiveList(sm.identifyDB))
                    {
                        // Archive numbers beyond the known names are ignored to stay within the
                        // arrays.
                        if (ad.ArchNum < found.Length)
                        {
                            found[ad.ArchNum] = true;
                            // ExistSomeArchives is asked only until one record shows data for that
                            // archive number, which saves database calls for the other records.
                            if (!availables[ad.ArchNum])
                            {
                                availables[ad.ArchNum] = DS.ExistSomeArchives(sm, ad, null); 
                            }
                        }
                    }
                }

                archives = new List<SmpArchiveTypes>();
                measured = new List<bool>();
                // Output runs in ascending archive number; for example archives found at 0 and 3
                // give archive types 0 and 3, with the second list holding whether each had data.
                for (ushort i = 0; i < found.Length; i++)
                    if (found[i])
                    {
                        archives.Add((SmpArchiveTypes)i);
                        measured.Add(availables[i]);
                    }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>
        /// Appends _0, _1, ... before the extension until the name is free; a name without a dot
        /// throws.
        /// </summary>
        private string ProcessFileName(string origname, string record, string objekt, string dn, string sn, string dt, DateTime tE, DateTime tB, out string filename)
        {
            // Placeholders in the name are filled first, and then a free name is searched for.
            string newfname = procestring(origname, record, objekt, dn, sn, dt, tE, tB);
            int index = 0;
            filename = newfname;
            while (File.Exists(newfname))
            {
                // The suffix is inserted into the filled name each time, so names go out_0.csv,
                // out_1.csv rather than accumulating suffixes.
                newfname = filename.Insert(filename.LastIndexOf('.'), "_" + index++);
            }
            filename = newfname;
            return newfname;
        }

        /// <summary>
        /// Null and empty names are returned unchanged; other names go to ConvertFilename, whose
        /// argument order puts sn before dn and tB before tE.
        /// </summary>
        private string procestring(string filename, string record, string objekt, string dn, string sn, string dt, DateTime tE, DateTime tB)
        {
            if (filename == null) return filename;
            if (filename == "") return filename;
            return QUADETOR.Types.QUADETORConvert.ConvertFilename(filename, objekt, record, sn, dn, dt, tB, tE);
        }

        /// <summary>
        /// Strips characters that are invalid in file names, and spaces; an empty result becomes
        /// "Export".
        /// </summary>
        private string ValidateFileName(string novalidatedname)
        {
            try
            {
                // Create a StringBuilder object
                StringBuilder sb = new StringBuilder(novalidatedname);

                // Remove all the characters that cannot be used in file names
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    sb.Replace(c.ToString(), String.Empty);
                }
                // Spaces are removed as well, even though they are valid in file names.
                sb.Replace(" ", String.Empty);
                if (sb.Length > 0)
                {
                    return sb.ToString();
                }
                else { return "Export"; }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
                // On an error the fallback is the lowercase "export", unlike the "Export" used for
                // an empty result.
                return "export";
            }
        }

        /// <summary>
        /// Locked because it is called from the worker thread running Run; an unknown ID is
        /// ignored.
        /// </summary>
        private void SetLastFinalName(long p, string finalfilename)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(p))
                {
                    Dict[p].LastFileName = finalfilename;
                }
            }
        }

        /// <summary>
        /// Returns the database objects matching both the object name and the alias of each list
        /// item; a null list or object list gives null.
        /// </summary>
        private SmpObjectDB[] GetObjekts(List<MnameObject> list, ENVIS.Facade.IDataSource DS)
        {
            List<SmpObjectDB> result = new List<SmpObjectDB>();
            if (list == null) return null;
            // The data source's default session is cast to an XPO Session for the host's object
            // lookup.
            var dd = DS.DefaultSession;
            SmpObjectDB[] AllObjects = main.MyGetObjects((Session)dd);
            if (AllObjects == null) return null;
            foreach (MnameObject mo in list)
            {
                foreach (SmpObjectDB o in AllObjects)
                {
                    if (mo.Object == o.objekt && mo.ObjectAlias == o.Alias) result.Add(o);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Two identities are equal when both are null, or when device number, property type and
        /// device type all match; other fields are not compared.
        /// </summary>
        private bool SmpIdentifyEquals(SmpIdentify a, SmpIdentify b)
        {
            if (a == null && b == null) return true;
            if (a == null) return false;
            if (b == null) return false;
            return a.DeviceNo == b.DeviceNo && a.Identifycation.propsType == b.Identifycation.propsType && a.Identifycation.deviceType == b.Identifycation.deviceType;
        }

        /// <summary>
        /// The database identity is turned into an SmpIdentify through its byte form and then
        /// compared like two SmpIdentify values.
        /// </summary>
        private bool SmpIdentifyEquals(SmpIdentifyDB a, SmpIdentify b)
        {
            if (a == null)
            {
                if (b == null) return true;
                else return false;
            }
            else
            {
                SmpIdentify temp = new SmpIdentify(a.toByteArray());
                return SmpIdentifyEquals(temp, b);
            }
        }

        /// <summary>
        /// Finds the stored measurement records that match each object entry, returning null when
        /// the list or the object lookup is null.
        /// </summary>
        private SmpMeasNameDB[] GetRecords(List<MnameObject> list, ENVIS.Facade.IDataSource DS)
        {
            List<SmpMeasNameDB> result = new List<SmpMeasNameDB>();
            if (list == null) return null;
            var dd = DS.DefaultSession;
            SmpObjectDB[] AllObjects = main.MyGetObjects((Session)dd);
            if (AllObjects == null) return null;
            foreach (MnameObject mo in list)
            {
                foreach (SmpObjectDB o in AllObjects)
                {
                    // Objects are first matched by name only; the alias is checked on each record
                    // below.
                    if (mo.Object == o.objekt)
                    {
                        // Records are read once per matching object and list item, so an object
                        // named by several items is read several times.
                        SmpMeasNameDB[] records = DS.GetRecords(o);
                        if (records != null)
                        {
                            foreach (SmpMeasNameDB sm in records)
                            {
                                // A record must match measurement name and alias, object name and
                                // alias, and device identity to be exported.
                                if (sm.measName == mo.MName && sm.Alias == mo.MNameAlias && sm.identifyDB.objekt.objekt == mo.Object
                                    && sm.identifyDB.objekt.Alias == mo.ObjectAlias && SmpIdentifyEquals(sm.identifyDB, mo.SmpIdentify))
                                {
                                    result.Add(sm);
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Each run adds one array of file names to LastFiles, oldest first; the completion
        /// handlers trim it when KeepBackups is positive.
        /// </summary>
        public void SetFiles(long ID, string[] filenames)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    DBExport setting = Dict[ID];
                    if (setting != null)
                    {
                        if (setting.LastFiles == null)
                            setting.LastFiles = new List<string[]>();
                        setting.LastFiles.Add(filenames);
                        if (setting.KeepBackups == 0 && setting.LastFiles.Count > 5)
                        {
                            setting.LastFiles.RemoveRange(0, setting.LastFiles.Count - 5);
                        }
                    }
                }
            }
            // Saved outside the lock so the new files are in the file or database status at once.
            Save();
        }

        /// <summary>
        /// Moves LastTime to the launch that just ran and recalculates the next one. For example, a
        /// daily export at 02:00 whose NextTime is today 02:00 gets LastTime today 02:00, and since
        /// 02:00 is not before 02:00 the next launch becomes tomorrow 02:00.
        /// </summary>
        public void SetTime(long ID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    if (Dict[ID] != null)
                    {
                        Dict[ID].LastTime = Dict[ID].NextTime;
                        // The nested lock in SetNextDownloadTime does not block because a C# lock
                        // is re-entrant on the same thread.
                        SetNextDownloadTime(ID);
                    }
                }
            }
            Save();
        }

        public void SetNextDownloadTime(long OperID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(OperID))
                {
                    // Only NextTime changes here; queuing the launch record is left to Completed.
                    Dict[OperID].NextTime = CalculateLaunchTime(Dict[OperID]);
                }
            }
        }

        /// <summary>
        /// Stores on the dictionary entry by ID, so an entry removed during the run is not updated.
        /// </summary>
        private void SetRange(DBExport setting, DateRange range)
        {
            if (setting == null) return;
            lock (Zamek)
            {
                if (Dict.ContainsKey(setting.ID))
                {
                    Dict[setting.ID].Range = range;
                }
            }
        }

        /// <summary>
        /// Computes only the window of GetRange's positive-interval branch, applies Offset in every
        /// case and ignores the stored Range.
        /// </summary>
        private DateRange GetRange_OLD(DBExport setting)
        {
            DateTime endtime = setting.NextTime;
            DateTime begintime = setting.LastTime;

            if (begintime > endtime || begintime.AddMinutes(30) > endtime || endtime > DateTime.Now)
            {
                endtime = DateTime.Now;
                DateTime other = DateTime.MinValue;
                other = CalculateLaunchTime(DateTime.Now, DateTime.Now, setting.BackInterval);
                if (other != DateTime.MinValue)
                {
                    begintime = DateTime.Now.AddMilliseconds(-(other - DateTime.Now).TotalMilliseconds);
                }
            }
            return new DateRange(begintime.ToUniversalTime().AddMinutes(-setting.Offset), endtime.ToUniversalTime().AddMinutes(-setting.Offset));
        }

        /// <summary>
        /// Works out the time window for one export run. Positive BackInterval is an hourly period
        /// measured from LastTime to NextTime; negative values are calendar periods whose window
        /// runs from the previous Range.DateMax to midnight. PrevInterval is set when the window
        /// has to reach back to where the last stored range ended.
        /// </summary>
        private DateRange GetRange(DBExport setting, ref bool PrevInterval)
        {
            // Hourly schedules use LastTime and NextTime; calendar schedules fall through to the
            // code after the if.
            if (setting.BackInterval > 0)
            {
                DateTime endtime = setting.NextTime;
                DateTime begintime = setting.LastTime;

                // A window that is reversed, shorter than 30 minutes or ending in the future is
                // replaced by one period ending now. For example, with BackInterval 2 the start
                // becomes now minus two hours.
                if (begintime > endtime || begintime.AddMinutes(30) > endtime || endtime > DateTime.Now)
                {
                    endtime = DateTime.Now;
                    DateTime other = DateTime.MinValue;
                    other = CalculateLaunchTime(DateTime.Now, DateTime.Now, setting.BackInterval);
                    if (other != DateTime.MinValue)
                    {
                        // other is now plus one period, so subtracting (other - now) from now
                        // gives one period back.
                        begintime = DateTime.Now.AddMilliseconds(-(other - DateTime.Now).TotalMilliseconds);
                    }
                    // Offset is in minutes and is subtracted after the UTC conversion, so both
                    // ends shift by the same amount.
                    return new DateRange(begintime.ToUniversalTime().AddMinutes(-setting.Offset),
                                                endtime.ToUniversalTime().AddMinutes(-setting.Offset));
                }
                else
                {
                    // On the first run with no stored Range the window is LastTime to NextTime,
                    // shifted by Offset; for example BackInterval 24 with LastTime yesterday 06:00
                    // and NextTime today 06:00 covers that day.
                    if (setting.Range == null)
                        return new DateRange(begintime.ToUniversalTime().AddMinutes(-setting.Offset),
                                                endtime.ToUniversalTime().AddMinutes(-setting.Offset));
                    else
                    {
                        // When the previous export ended before this window starts, the window is
                        // stretched back to Range.DateMax so that no data is skipped. This branch
                        // does not apply Offset.
                        PrevInterval = setting.Range.DateMax < begintime.ToUniversalTime();
                        // For example, a stored DateMax of 03:00 UTC and a window starting at
                        // 06:00 UTC give a window from 03:00 UTC.
                        return new DateRange(PrevInterval ? setting.Range.DateMax : begintime.ToUniversalTime(),
                                                endtime.ToUniversalTime());
                    }
                }
            }
            else
            {
                // Range is seeded for every calendar period when unset, so the Range.DateMax reads
                // below have a start.
                if (setting.Range == null)
                {
                    // Only the values -1 to -5 seed a Range here.
                    switch (setting.BackInterval)
                    {
                        case -1:
                            // Seeds the first daily run to start at yesterday's local midnight,
                            // converted to UTC.
                            setting.Range = new DateRange(DateTime.MinValue, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(-1)).ToUniversal();
                            break;
                        case -2:
                            DateTime a = DateTime.Now;
                            while (a.DayOfWeek != DayOfWeek.Monday) a = a.AddDays(-1);
                            // Rewinds to this week's Monday, then a further seven days, so the
                            // first weekly run covers last week.
                            setting.Range = new DateRange(DateTime.MinValue, new DateTime(a.Year, a.Month, a.Day, 0, 0, 0).AddDays(-7)).ToUniversal();
                            break;
                        case -3:
                            // The first monthly run starts at the 1st of the previous month; run
                            // in mid-March it starts on 1 February at local midnight.
                            setting.Range = new DateRange(DateTime.MinValue, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).AddMonths(-1)).ToUniversal();
                            break;
                        case -4:
                            // The first quarterly run starts one quarter before the current one;
                            // run in May it starts on 1 January.
                            setting.Range = new DateRange(DateTime.MinValue, ENVIS.Model.ReportInterval.Quarter.GetStartOfInterval(DateTime.Now).AddMonths(-3)).ToUniversal();
                            break;
                        case -5:
                            // The first yearly run starts on 1 January of the previous year.
                            setting.Range = new DateRange(DateTime.MinValue, new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0).AddYears(-1)).ToUniversal();
                            break;
                    }
                }
            }
            // A run started more than five minutes before NextTime is a manual early run and
            // exports up to today's midnight; a scheduled run exports up to NextTime's midnight.
            if (setting.NextTime.AddMinutes(-5) > DateTime.Now)
            {
                // For example, with NextTime tomorrow at 02:00, a run started now exports from the
                // stored DateMax up to today's local midnight, converted to UTC.
                return new DateRange(setting.Range.DateMax, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).ToUniversalTime());
            }
            else
            {
                // For example, a daily export with NextTime today at 02:00 and a stored DateMax of
                // yesterday's midnight exports from yesterday's midnight to today's midnight,
                // converted to UTC.
                PrevInterval = setting.Range.DateMax < setting.LastTime;
                var lastMax = setting.Range.DateMax;
                return new DateRange(lastMax,
                            new DateTime(setting.NextTime.Year, setting.NextTime.Month, setting.NextTime.Day, 0, 0, 0).ToUniversalTime());
            }
        }

        /// <summary>
        /// Removes the IDs listed in bd.ListLong; it returns silently when the message or the list
        /// is missing.
        /// </summary>
        public void Remove(Msg Mes)
        {
            if (Mes == null) return;
            if (Mes.bd == null) return;
            if (Mes.bd.ListLong == null) return;
            Remove(Mes.bd.ListLong);
        }

        public void Remove(List<long> IDs)
        {
            lock (Zamek)
            {
                foreach (long ID in IDs)
                {
                    // The long ID is cast to int before lookup, so an ID above int.MaxValue wraps
                    // and no longer matches its own key.
                    int id = (int)ID;
                    if (Dict.ContainsKey(id))
                    {
                        Dict.Remove(id);
                        // The pending launch goes too, so a removed entry is never started again
                        // by the timer.
                        list.RemoveByOperID(id);
                    }
                }
            }
            // Saved after the lock so the file no longer contains the removed entries.
            Save();
        }

        /// <summary>
        /// Like Remove, but looks up the long ID directly without any cast.
        /// </summary>
        public void RemoveByID(long ID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    Dict.Remove(ID);
                    list.RemoveByOperID(ID);
                }
            }
            Save();
        }

        public void RemoveAll()
        {
        }

        /// <summary>
        /// Returns the stored instance itself, so a caller that changes it changes the live entry
        /// outside the lock.
        /// </summary>
        public object GetOperationByID(long ID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    return Dict[ID];
                }
            }
            return null;
        }

        /// <summary>
        /// The ID comes from bd.Long; a missing message or body gives null.
        /// </summary>
        public object GetOperationByID(Msg Mes)
        {
            if (Mes == null) return null;
            if (Mes.bd == null) return null;
            return GetOperationByID(Mes.bd.Long);
        }

        /// <summary>
        /// Returns the lowest free positive ID. With Count entries at most Count IDs are taken, so
        /// the loop always finds a gap at or before Count + 1. Freed IDs are reused; for example
        /// after removing 2 from {1,2,3} the next ID is 2.
        /// </summary>
        public long GetNextID()
        {
            long nextID = 0;
            // Callers such as Add and LoadFromStructure already hold the lock; the re-entrant lock
            // lets them call this without blocking.
            lock (Zamek)
            {
                nextID = 1;
                for (; nextID <= Dict.Count; nextID++)
                {
                    if (!Dict.ContainsKey(nextID))
                        break;
                }
            }
            return nextID;
        }

        /// <summary>
        /// Queues the launch and re-arms the timer at once, so a launch earlier than the armed one
        /// takes effect.
        /// </summary>
        public void AddToLaunchTimes(LaunchTimes lch)
        {
            list.Add_My(lch);
            SetTimer();
        }

        public DateTime CalculateLaunchTime(object Operation)
        {
            // Anything other than a DBExport gives the default DateTime rather than throwing.
            DBExport setting = Operation as DBExport;
            if (setting == null)
            {
                ServiceLog.Debug("ReportSetting null");
                return new DateTime();
            }
            // BackupTime supplies the time of day, LastTime the base time, and BackInterval the
            // period.
            return CalculateLaunchTime(setting.BackupTime, setting.LastTime, setting.BackInterval);
        }

        /// <summary>
        /// Computes the next launch from the last run time, or from now when last is the default
        /// DateTime. Negative EvaluateTime selects a calendar period (-1 day, -2 week, -3 month, -4
        /// quarter, -5 year) fired at sendtime's hour, minute and second; a positive value is an
        /// hourly period; zero gives DateTime.MinValue.
        /// </summary>
        public DateTime CalculateLaunchTime(DateTime sendtime, DateTime last, int EvaluateTime)
        {
            DateTime present = DateTime.Now;
            // The default DateTime means the entry never ran, so the calculation starts from now.
            if (last != new DateTime()) present = last;
            switch (EvaluateTime)
            {
                case -1:
                    // For example, with a send time of 02:00, a base of 10:00 gives tomorrow at
                    // 02:00, while a base of 01:00 gives today at 02:00.
                    if (present < new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second))
                        return new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second);
                    else
                        return new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second).AddDays(1);
                case -2:
                    // A Monday before the send time fires that same day; otherwise the loop below
                    // finds the next Monday, which is seven days on when the base is a Monday past
                    // the send time.
                    if (present.DayOfWeek == DayOfWeek.Monday && present < new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second))
                        return new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second);

                    // Steps forward day by day until the next Monday; at most seven steps are ever
                    // needed, so the return after the loop is not reached in practice.
                    for (int i = 1; i <= 7; i++)
                    {
                        present = present.AddDays(1);
                        if (present.DayOfWeek == DayOfWeek.Monday)
                            return new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second);
                    }
                    return present;
                case -3:
                    // Fires today only when today is the 1st and the send time has not yet passed;
                    // otherwise moves to the 1st of the next month.
                    if (present.Day == 1 && present < new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second))
                        return new DateTime(present.Year, present.Month, present.Day, sendtime.Hour, sendtime.Minute, sendtime.Second);
                    else
                        return new DateTime(present.Year, present.Month, 1, sendtime.Hour, sendtime.Minute, sendtime.Second).AddMonths(1);

                case -4:
                    // Quarter start is picked by (Month - 1) / 3 with integer division: months 1-3
                    // give 0 and launch on 1 April, 4-6 give 1 and launch on 1 July, 7-9 give 2 and
                    // launch on 1 October, 10-12 give 3 and launch on 1 January of the next year.
                    int month = 4;
                    int year = present.Year;
                    if ((present.Month - 1) / 3 > 2) { year += 1; month = 1; }
                    else if ((present.Month - 1) / 3 > 1) { month = 10; }
                    else if ((present.Month - 1) / 3 > 0) { month = 7; }
                    else month = 4;

                    return new DateTime(year, month, 1, sendtime.Hour, sendtime.Minute, sendtime.Second);
                case -5:
                    // The yearly launch is always 1 January of the following year, even when
                    // present is still before that day's send time.
                    return new DateTime(present.Year, 1, 1, sendtime.Hour, sendtime.Minute, sendtime.Second).AddYears(1);
                default:
                    // A positive value is a period in hours, so 6 gives six hours after the base;
                    // zero and other negative values give DateTime.MinValue.
                    if(EvaluateTime > 0) return present.AddHours(EvaluateTime);
                    return DateTime.MinValue;
            }
        }

        public void SetTimer()
        {
            try
            {
                // Each arming fires once; LaunchOperation re-arms after taking the due launches.
                MainTimer.AutoReset = false;
                long ticks = list.GetNextDownloadTime();

                // With nothing pending the method returns without changing MainTimer.
                if (ticks == -1L)
                    return;
                // A launch time already due gives a non-positive delay, which is clamped to one
                // millisecond so the timer still fires.
                long milisecond = (long)new TimeSpan(ticks - DateTime.Now.Ticks).TotalMilliseconds;

                if (milisecond <= 0L)
                    milisecond = 1;

                // The handler is assigned, not added, so repeated calls never attach
                // LaunchOperation twice.
                MainTimer.Elapsed = new EventHandler(LaunchOperation);
                MainTimer.SetIntervalAndStart(milisecond);
            }
            catch
            { }
        }

        /// <summary>
        /// Queues the next launch of a finished scheduled export from its current LastTime, which
        /// SetTime has already moved forward, and saves.
        /// </summary>
        public void Completed(object Operation)
        {
            DBExport setting = Operation as DBExport;
            if (setting != null)
            {
                lock (Zamek)
                {
                    if (Dict.ContainsKey(setting.ID))
                    {
                        // Calculated from the object passed in; the completion handler passes the
                        // dictionary entry itself.
                        DateTime next = CalculateLaunchTime(setting);
                        Dict[setting.ID].NextTime = next;
                        if (Dict[setting.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(setting.ID, next.Ticks));
                        }
                    }
                }
            }
            Save();
        }

        /// <summary>
        /// The timer is re-armed before the jobs start, so later launch times are not lost while
        /// these exports run. Each due export runs on its own BackgroundWorker.
        /// </summary>
        public void LaunchOperation(object sender, EventArgs arg)
        {
            // Takes the launch records returned by list.GetNextTimes before SetTimer arms the
            // timer for what is left.
            List<LaunchTimes> temp_list = list.GetNextTimes();
            SetTimer();
            if (temp_list == null) return;
            foreach (LaunchTimes lt in temp_list)
            {
                DBExport data = null;
                // An ID removed since it was queued gives null and is skipped.
                data = GetOperationByID(lt.OperIdent[1]) as DBExport;
                if (data != null)
                {
                    if (data != null)
                    {
                        BackgroundWorker bw = new BackgroundWorker();

                        // what to report it
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate (object x, RunWorkerCompletedEventArgs e)
                        {
                            // Only the ID is captured, so the handler reads the entry again and
                            // skips it if it was removed during the run.
                            bw_TimedRunWorkerCompleted(data.ID, x, e);
                        });

                        // the work
                        bw.DoWork += new DoWorkEventHandler(Run);
                        bw.WorkerReportsProgress = true;
                        bw.RunWorkerAsync(data);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a scheduled export: it stores the result, trims old backups and re-arms the
        /// schedule. It returns early when the export was removed while running.
        /// </summary>
        private void bw_TimedRunWorkerCompleted(long id, object sender, RunWorkerCompletedEventArgs e)
        {
            DBExport setting = null;
            lock (Zamek)
            {
                if (!Dict.ContainsKey(id)) return;
                setting = Dict[id];
            }
            // e.Error is set when Run throws past its own handling; its message becomes the stored
            // result.
            if (e.Error != null)
            {
                ServiceLog.Error(e.Error.Message, e.Error);
                SetResult(setting.ID, e.Error.Message);
            }
            else if (e.Result != null)
            {
                // A result that is not a string is stored as null.
                SetResult(setting.ID, e.Result as string);
            }
            else
            {
                SetResult(setting.ID, "OK");
            }
            // Backup retention: for KeepBackups 3 and 5 stored runs, the two oldest entries are
            // removed from the list and their files deleted. A file that cannot be deleted is
            // skipped silently.
            if (setting.KeepBackups > 0 && setting.LastFiles != null && setting.LastFiles.Count > setting.KeepBackups)
            {
                List<string[]> nametodel = new List<string[]>();
                int excess = setting.LastFiles.Count - setting.KeepBackups;
                for (int i = 0; i < excess; i++)
                {
                    nametodel.Add(setting.LastFiles[i]);
                }
                setting.LastFiles.RemoveRange(0, excess);
                foreach (string[] name in nametodel)
                    foreach (string n in name)
                        if (File.Exists(n))
                        {
                            try
                            {
                                File.Delete(n);
                            }
                            catch { }
                        }
            }
            // SetTime moves LastTime to NextTime before Completed schedules again; this order
            // makes the next calculation start from the period just exported.
            SetTime(setting.ID);
            Completed(setting);
        }

        /// <summary>
        /// Handles a manual run. It only records the result and trims backups and never changes
        /// LastTime or the schedule, so a manual run does not shift the next scheduled export.
        /// </summary>
        private void bw_NowRunWorkerCompleted(long id, object sender, RunWorkerCompletedEventArgs e)
        {
            DBExport setting = null;
            lock (Zamek)
            {
                if (!Dict.ContainsKey(id)) return;
                setting = Dict[id];
            }
            if (e.Error != null)
            {
                ServiceLog.Error(e.Error.Message, e.Error);
                SetResult(setting.ID, e.Error.Message);
            }
            else if (e.Result != null)
            {
                // For a manual run a non-null result, including "OK" from a successful export, is
                // written at error level.
                ServiceLog.Error(e.Result as string);
                SetResult(setting.ID, e.Result as string);
            }
            else
            {
                SetResult(setting.ID, "OK");
            }
            // Applies the same backup retention as a scheduled run.
            if (setting.KeepBackups > 0 && setting.LastFiles != null && setting.LastFiles.Count > setting.KeepBackups)
            {
                List<string[]> nametodel = new List<string[]>();
                int excess = setting.LastFiles.Count - setting.KeepBackups;
                for (int i = 0; i < excess; i++)
                {
                    nametodel.Add(setting.LastFiles[i]);
                }
                setting.LastFiles.RemoveRange(0, excess);
                foreach (string[] name in nametodel)
                    foreach (string n in name)
                        if (File.Exists(n))
                        {
                            try
                            {
                                File.Delete(n);
                            }
                            catch { }
                        }
            }
        }

        /// <summary>
        /// A new list holding the live entry objects, built under the lock so the caller can
        /// enumerate it while the dictionary changes.
        /// </summary>
        public object GetAllOperations()
        {
            List<DBExport> ret = new List<DBExport>();
            lock (Zamek)
            {
                foreach (KeyValuePair<long, DBExport> kp in Dict)
                {
                    ret.Add(kp.Value);
                }
            }
            return ret;
        }

        public void DisableEnable(Msg Mes)
        {
            if (Mes == null) return;
            if (Mes.bd == null) return;

            // bd.Bool carries the target state for all IDs in bd.ListLong.
            DisableEnable(Mes.bd.ListLong, Mes.bd.Bool);
        }

        public void DisableEnable(List<long> IDs, bool enable)
        {
            lock (Zamek)
            {
                foreach (long ID in IDs)
                {
                    // Uses the same int cast before lookup as Remove.
                    int id = (int)ID;
                    if (Dict.ContainsKey(id) && Dict[id] != null)
                    {
                        Dict[id].Enabled = enable;
                        if (Dict[id].Enabled)
                        {
                            // Re-enabling recalculates from LastTime and clamps the launch with
                            // AdjustLaunchTime before queuing it.
                            DateTime next = CalculateLaunchTime(Dict[id]);
                            AdjustLaunchTime(ref next, Dict[id]);
                            Dict[id].NextTime = next;
                            AddToLaunchTimes(new LaunchTimes(id, next.Ticks));
                        }
                        else
                        {
                            // Disabling keeps the entry and its history and only drops its pending
                            // launch.
                            list.RemoveByOperID(id);
                        }
                    }
                }
            }

            Save();
        }

        /// <summary>
        /// Single-ID variant that looks up the long ID directly.
        /// </summary>
        public void DisableEnable(long ID, bool enable)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID) && Dict[ID] != null)
                {
                    Dict[ID].Enabled = enable;
                    if (Dict[ID].Enabled)
                    {
                        DateTime next = CalculateLaunchTime(Dict[ID]);
                        AdjustLaunchTime(ref next, Dict[ID]);
                        Dict[ID].NextTime = next;
                        AddToLaunchTimes(new LaunchTimes(ID, next.Ticks));
                    }
                    else
                    {
                        list.RemoveByOperID(ID);
                    }
                }
            }
            Save();
        }

        /// <summary>
        /// Returns a snapshot list of the live entries taken under the lock.
        /// </summary>
        internal List<DBExport> GetBackup()
        {
            List<DBExport> ret = new List<DBExport>();
            lock (Zamek)
            {
                foreach (DBExport rs in Dict.Values)
                    ret.Add(rs);
            }
            return ret;
        }

        /// <summary>
        /// Pauses exports on drives that are low on space, marking them HDDUndersize. Re-enabling
        /// restores only exports that were paused this way, so exports disabled by a user stay off.
        /// </summary>
        public void DisableEnableByHdd(List<string> drivesToTurnOff, bool Enable)
        {
            try
            {
                lock (Zamek)
                {
                    // Drive roots are compared with Path.GetPathRoot of each export's filename, so
                    // a path such as D:\exports\a.csv matches the root D:\.
                    foreach (string path in drivesToTurnOff)
                    {
                        foreach (DBExport exportsetting in Dict.Values)
                        {
                            if (exportsetting != null)
                            {
                                if (Enable)
                                {
                                    if (exportsetting.Enabled == false && exportsetting.LastResult != null)
                                    {
                                        // The low-space mark is recognised by comparing the result
                                        // text with Progress.HDDUndersize, so a result stored as
                                        // text after a reload still matches.
                                        if (exportsetting.LastResult.ToString() == Progress.HDDUndersize.ToString() && Path.GetPathRoot(exportsetting.filename) == path)
                                        {
                                            exportsetting.Enabled = true;
                                            // Clearing the result means a second re-enable pass
                                            // finds nothing to change for this entry.
                                            exportsetting.LastResult = null;
                                            DateTime next = CalculateLaunchTime(exportsetting);
                                            AdjustLaunchTime(ref next, exportsetting);
                                            exportsetting.NextTime = next;
                                            AddToLaunchTimes(new LaunchTimes(exportsetting.ID, next.Ticks));
                                        }
                                    }
                                }
                                else
                                {
                                    if (exportsetting.Enabled == true && Path.GetPathRoot(exportsetting.filename) == path)
                                    {
                                        // The result is set to the low-space mark so the re-enable
                                        // pass can tell these exports apart from ones a user
                                        // disabled.
                                        exportsetting.LastResult = Progress.HDDUndersize;
                                        exportsetting.Enabled = false;
                                        list.RemoveByOperID(exportsetting.ID);
                                    }
                                }
                            }
                        }
                    }
                }
                // Saves once after all drives are processed; an exception anywhere is logged and
                // skips the save.
                Save();
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>
        /// Returns the distinct drive roots of all export targets, or null when none exist.
        /// </summary>
        internal string[] GetHDDs()
        {
            List<string> res = new List<string>();
            string drive = string.Empty;

            lock (Zamek)
            {
                foreach (var exportsetting in Dict.Values)
                {
                    // Relative file names give an empty root, which is collected like any other
                    // root; only a null root is skipped.
                    drive = Path.GetPathRoot(exportsetting.filename);

                    if (drive != null && !res.Contains(drive))
                    {
                        res.Add(drive);
                    }
                }
            }

            // An empty result is returned as null, not as an empty array.
            if (res.Count > 0)
            {
                return res.ToArray();
            }

            return null;
        }

    }
}
