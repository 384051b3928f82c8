/*
 * Keeps scheduled database backup jobs in a dictionary keyed by a small numeric ID and saves them
 * as a serialized message body in an XML file in the service's configs folder. Add, Edit,
 * DisableEnable, Remove and LoadFromStructure change the dictionary under one static lock, queue
 * each enabled job's next launch in a launch-time list, and then call Save. That list drives one
 * one-shot timer. When it fires, LaunchOperation takes the due entries, re-arms the timer and
 * starts a background thread per job. Each thread runs the backup stored procedure, mails the
 * result, prunes old dated copies and reschedules the job. The constructor must set main before
 * Load reads the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static ENVIS.Online.OperationsTimer;
using System.Reflection;
using log4net;
using System.Xml.Serialization;
using System.IO;
using ENVIS.DAL;
using Microsoft.Data.SqlClient;
using System.Data;

namespace ENVIS.Online
{
    /// <summary>
    /// Class for auto database backup
    /// </summary>
    public class DatabaseBackup : IStandardOperation
    {
        /// <summary>
        /// Supplies the configs folder, application name, mail sender and folder-creation helper
        /// used below.
        /// </summary>
        private ServiceMainThread main;

        private readonly ILog ServiceLog = LogManager.GetLogger
             (MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Jobs keyed by the ID from GetNextID. GetOperationByID and the list getters hand out
        /// these same stored objects, so changing them changes the stored jobs.
        /// </summary>
        private Dictionary<long, QUADETOR.Remoting.Structures.DBBackup> Dict = new Dictionary<long, QUADETOR.Remoting.Structures.DBBackup>();
        /// <summary>
        /// One-shot timer that SetTimer points at the earliest pending launch in the list.
        /// </summary>
        private OperationTimer MainTimer = new OperationTimer();
        /// <summary>
        /// Pending launches as (job ID, ticks). Only enabled jobs are put here. Locals named list
        /// in Save, GetAllOperations and GetBackup hide this field.
        /// </summary>
        private ListLaunchTimes list = new ListLaunchTimes();
        /// <summary>
        /// Appended directly to ConfigsFolderName with no separator, so that folder name has to end
        /// with one.
        /// </summary>
        private string FileName = "DBBackups.xml";
        /// <summary>
        /// Static, so every instance of this class shares the one lock.
        /// </summary>
        private static Object Zamek = new Object();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Main"></param>
        public DatabaseBackup(ServiceMainThread Main)
        {
            // Only stores the owner. Nothing is read until Load is called.
            this.main = Main;
        }

        /// <summary>
        /// Load list of backups
        /// </summary>
        public void Load()
        {
            // Read errors are logged and never thrown. A missing or unreadable file leaves the
            // dictionary as it was.
            try
            {
                if (File.Exists(String.Format("{0}{1}", this.main.ConfigsFolderName, FileName)))
                {
                    // The whole message body is deserialized, but LoadFromStructure uses only its
                    // ListDBBackup.
                    XmlSerializer serializer = new XmlSerializer(typeof(QUADETOR.Remoting.Message.MsgBody));
                    TextReader rdr;
                    QUADETOR.Remoting.Message.MsgBody msgBody = null;

                    // Read as UTF-16 (Encoding.Unicode), the same encoding Save writes.
                    using (rdr = new StreamReader(String.Format("{0}{1}", this.main.ConfigsFolderName, FileName), System.Text.Encoding.Unicode))
                    {
                        msgBody = (QUADETOR.Remoting.Message.MsgBody)serializer.Deserialize(rdr);
                    }
                    LoadFromStructure(msgBody);
                }
            }
            catch (System.InvalidOperationException e) { ServiceLog.Error("Wrong format of file", e); }
            catch (System.IO.IOException ex) { ServiceLog.Error("Alarms.xml read error", ex); }
            catch (Exception e) { ServiceLog.Fatal("Unsuported exception", e); }

            ServiceLog.Info("List of reports loops loaded");
            // Save runs even after a failed or skipped read, so the file is rewritten from
            // whatever the dictionary holds, possibly an empty list.
            Save();
        }

        /// <summary>
        /// Load list of backups from structure
        /// </summary>
        /// <param name="bd">Structure</param>
        public void LoadFromStructure(QUADETOR.Remoting.Message.MsgBody bd)
        {
            lock (Zamek)
            {
                // Clearing first means IDs stored in the file are not kept. Items are renumbered
                // in file order through GetNextID, so saved IDs 5 and 9 load as 1 and 2.
                Dict.Clear();
                if (bd != null && bd.ListDBBackup != null)
                {
                    foreach (QUADETOR.Remoting.Structures.DBBackup item in bd.ListDBBackup)
                    {
                        try
                        {
                            if (item != null)
                            {
                                // GetNextID takes Zamek again on the same thread; Monitor locks
                                // are reentrant, so this does not block.
                                long LastID = GetNextID();
                                item.ID = LastID;
                                // Derived from BackupTime, the saved LastTime and BackInterval.
                                // AdjustLaunchTime has an empty body, so the value passes through
                                // unchanged.
                                DateTime launch = CalculateLaunchTime(item);
                                AdjustLaunchTime(ref launch, item);
                                item.NextTime = launch;
                                // The ID was just found free, so Add cannot hit a duplicate. An
                                // exception from one item is logged in the catch below and skips
                                // only that item.
                                this.Dict.Add(LastID, item);
                                // Disabled jobs are kept and saved but get no launch entry.
                                if (Dict[LastID].Enabled)
                                {
                                    AddToLaunchTimes(new LaunchTimes(LastID, launch.Ticks));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ServiceLog.Error(ex);
                        }
                    }
                }
            }

            // Called after the lock is released; Save takes Zamek itself.
            Save();
        }

        /// <summary>
        /// Saves list of backups 
        /// </summary>
        public void Save()
        {
            // The whole serialize-and-write runs under the lock, so concurrent saves cannot
            // interleave in the file.
            lock (Zamek)
            {
                try
                {
                    //Convert list format
                    List<QUADETOR.Remoting.Structures.DBBackup> list = new List<QUADETOR.Remoting.Structures.DBBackup>();
                    // The file order follows the dictionary's enumeration order. That order
                    // becomes the ID order on the next load.
                    foreach (KeyValuePair<long, QUADETOR.Remoting.Structures.DBBackup> item in this.Dict)
                    {
                        list.Add(item.Value);
                    }

                    XmlSerializer writer = new XmlSerializer(typeof(QUADETOR.Remoting.Message.MsgBody));
                    QUADETOR.Remoting.Message.MsgBody bd = new QUADETOR.Remoting.Message.MsgBody();
                    // Only ListDBBackup is filled; the other body members keep their defaults.
                    bd.ListDBBackup = list;

                    this.main.CheckAndCreateFolder(this.main.ConfigsFolderName);

                    // false overwrites the file. Unicode matches the reader in Load.
                    using (StreamWriter file = new StreamWriter(string.Format("{0}{1}", this.main.ConfigsFolderName, FileName), false, System.Text.Encoding.Unicode))
                    {
                        writer.Serialize(file, bd);
                        file.Flush();
                    }
                    ServiceLog.Info("List of operations saved");
                }
                catch (System.IO.IOException ex) { ServiceLog.Error("Error while saving list of loops" + ex); }
                catch (Exception ex) { ServiceLog.Fatal("Unsuported exception", ex); }
            }
        }

        /// <summary>
        /// Add new operation for backup database
        /// </summary>
        /// <param name="Oper">Operations</param>
        /// <returns>Returns success of addition</returns>
        public bool Add(QUADETOR.Remoting.Message.Msg Mes)
        {
            // Returns false without logging when the message, its body or the job is missing.
            if (Mes == null) return false;
            if (Mes.bd == null) return false;
            if (Mes.bd.DBBackup == null) return false;
            lock (Zamek)
            {
                try
                {
                    // The ID is always assigned here; any ID the caller sent is overwritten.
                    long ID = GetNextID();
                    Mes.bd.DBBackup.ID = ID;
                    // LastTime is set to now, so the first launch counts from the moment of
                    // adding. With BackInterval -1 and BackupTime 02:00, a job added at 15:00
                    // first runs at 02:00 the next day.
                    Mes.bd.DBBackup.LastTime = DateTime.Now;
                    DateTime launch = CalculateLaunchTime(Mes.bd.DBBackup);
                    Mes.bd.DBBackup.NextTime = launch;
                    // The dictionary keeps the message's own instance, not a copy made here.
                    Dict.Add(ID, Mes.bd.DBBackup);
                    if (Dict[ID].Enabled)
                    {
                        AddToLaunchTimes(new LaunchTimes(ID, launch.Ticks));
                    }
                }
                catch (Exception e)
                {
                    ServiceLog.Error(e);
                    return false;
                }
            }
            // Reached only on success. A failure returns false before saving.
            Save();
            return true;
        }

        /// <summary>
        /// Edit backup job for database
        /// </summary>
        /// <param name="Oper">Operation</param>
        /// <returns>Returns success of editation</returns>
        public bool Edit(QUADETOR.Remoting.Message.Msg Mes)
        {
            if (Mes == null) return false;
            if (Mes.bd == null) return false;
            if (Mes.bd.DBBackup == null) return false;
            lock (Zamek)
            {
                try
                {
                    // An unknown ID changes nothing, yet the method still saves and returns true.
                    if (Dict.ContainsKey(Mes.bd.DBBackup.ID))
                    {
                        // Enabled, LastTime and LastResult are carried over from the stored job,
                        // so the caller cannot change them through Edit. Schedule and target
                        // settings come from the incoming object.
                        bool enabled = Dict[Mes.bd.DBBackup.ID].Enabled;
                        DateTime last = Dict[Mes.bd.DBBackup.ID].LastTime;
                        // Drops the old launch entry before a new one may be added, so the job is
                        // never queued twice.
                        list.RemoveByOperID(Mes.bd.DBBackup.ID);
                        object result = Dict[Mes.bd.DBBackup.ID].LastResult;
                        // Computed before the stored LastTime is copied onto the incoming object
                        // below, so it uses the LastTime the caller's object carries.
                        DateTime launch = CalculateLaunchTime(Mes.bd.DBBackup);
                        Mes.bd.DBBackup.NextTime = launch;
                        Mes.bd.DBBackup.LastTime = last;
                        Mes.bd.DBBackup.Enabled = enabled;
                        Mes.bd.DBBackup.LastResult = result;
                        // The stored instance is replaced by the incoming one.
                        Dict[Mes.bd.DBBackup.ID] = Mes.bd.DBBackup;
                        if (Dict[Mes.bd.DBBackup.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(Mes.bd.DBBackup.ID, launch.Ticks));
                        }
                    }
                }
                catch (Exception e)
                {
                    ServiceLog.Error(e);
                    return false;
                }
            }
            Save();
            return true;
        }

        /// <summary>
        /// Backup database now
        /// </summary>
        /// <param name="Oper"></param>
        public void Backup_Now(QUADETOR.Remoting.Message.Msg Mes)
        {
            // Missing message parts end the call silently.
            if (Mes == null) return;
            if (Mes.bd == null) return;
            if (Mes.bd.ListLong == null) return;

            // Jobs run one after another on the calling thread. Each Run blocks until its backup
            // finishes.
            Backup_Now(Mes.bd.ListLong);
        }

        /// <summary>
        /// Backup database now
        /// </summary>
        /// <param name="list"></param>
        private void Backup_Now(List<long> list)
        {
            if (list == null) return;
            foreach (var item in list)
            {
                // IDs not in the dictionary are skipped.
                if (Dict.ContainsKey(item))
                    Backup_Now(Dict[item]);
            }

            return;
        }

        /// <summary>
        /// Backup databasenow
        /// </summary>
        /// <param name="setting"></param>
        private void Backup_Now(QUADETOR.Remoting.Structures.DBBackup setting)
        {
            // Unlike Backup_Timed, this does not touch LastTime or the schedule, so a manual run
            // does not move the next timed launch.
            Run(setting);

            return;
        }

        /// <summary>
        /// Database timed backup
        /// </summary>
        /// <param name="setting"></param>
        private void Backup_Timed(QUADETOR.Remoting.Structures.DBBackup setting)
        {
            // Blocks until the backup callback reports completion or the backup fails to start.
            Run(setting);

            // SetTime stamps LastTime and recomputes NextTime. Completed then recomputes from that
            // LastTime, queues the job if it is still enabled, and saves.
            SetTime(setting.ID);
            Completed(setting);
            return;
        }

        /// <summary>
        /// Set time of last backup in database
        /// </summary>
        /// <param name="ID">Backup ID</param>
        public void SetTime(long ID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    if (Dict[ID] != null)
                    {
                        // This timestamp is the base for the next interval in CalculateLaunchTime.
                        Dict[ID].LastTime = DateTime.Now;
                        SetNextDownloadTime(ID);
                    }
                }
            }

            Save();
        }

        /// <summary>
        /// Set next database backup time
        /// </summary>
        /// <param name="OperID">Backup ID</param>
        public void SetNextDownloadTime(long OperID)
        {
            // Updates NextTime only. It neither queues a launch nor saves.
            lock (Zamek)
            {
                if (Dict.ContainsKey(OperID))
                {
                    Dict[OperID].NextTime = CalculateLaunchTime(Dict[OperID]);
                }
            }
        }

        /// <summary>
        /// Set result of backup database 
        /// </summary>
        /// <param name="result">Result of Backup</param>
        private void SetResult(long OperID, object result)
        {
            // Not saved here; a later Save writes the value to the file.
            lock (Zamek)
            {
                if (Dict.ContainsKey(OperID))
                {
                    Dict[OperID].LastResult = result;
                }
            }
        }

        /// <summary>
        /// Back up database
        /// </summary>
        public void Run(QUADETOR.Remoting.Structures.DBBackup setting)
        {
            // Passed to the mail sender together with the results text on both the success and
            // failure paths.
            string heading = main.AppName + ": " + Resources.GlobalTR.DatabaseBackupResult;
            string results = "";
            string mailResult = "";
            try
            {
                // A job with no database settings returns before any mail is sent or any result is
                // stored.
                if (setting.ToDB == null) return;
                QUADETOR.Remoting.Structures.ToDB db = setting.ToDB;

                results = Resources.GlobalTR.ResultOfBackupOfDatabase + ": " + db.ToString() + Environment.NewLine;

                string fileName = string.Empty;
                fileName = setting.filename;
                // fileName stays the configured path and is used for the pruning pattern.
                // backupingFile is the path actually handed to the procedure.
                string backupingFile = fileName;
                //Backup date suffix
                if (setting.SaveMode == ENVIS.BackupSaveMode.CopyData)
                {
                    // CopyData inserts "-dd_MM_yy_HH_mm_ss" before the last dot, so db.bak becomes
                    // db-<current time>.bak. A name with no dot makes Insert throw, and the outer
                    // catch reports a failed backup. In other modes the configured file name is
                    // used as is.
                    backupingFile = fileName.Insert(fileName.LastIndexOf('.'), "-" + DateTime.Now.ToString("dd_MM_yy_HH_mm_ss"));
                    int suffix = 0;
                    // If the dated name already exists, "_0", "_1" and so on are appended after
                    // the time, re-reading the clock each pass.
                    while (File.Exists(backupingFile))
                    {
                        backupingFile = fileName.Insert(fileName.LastIndexOf('.'), "-" + DateTime.Now.ToString("dd_MM_yy_HH_mm_ss") + "_" + (suffix++).ToString());
                    }
                }
                object message = null;
                object exception = null;
                // Collects the completion signal and result. BeginBackup passes it into the async
                // state given to the callback.
                MyCB callbackInstance = new MyCB();
                System.Data.Common.DbException dbException = null;
                // Polls once a second. A null result from BeginBackup means the command never
                // started, so there is no wait.
                var asyncRes = BeginBackup(callbackInstance, db, backupingFile);
                while (asyncRes != null && !callbackInstance.finished) System.Threading.Thread.Sleep(1000);
                // The result is read as an object array: element 0 is taken as the message and
                // element 2 as the exception. A shorter array makes the index-2 read throw, and
                // that is swallowed, leaving exception null.
                if (callbackInstance.Result != null)
                    if (callbackInstance.Result is Object[])
                        if((callbackInstance.Result as Object[]).Length >0)
                        {
                            message = (callbackInstance.Result as Object[])[0];
                            try
                            {
                                exception = (callbackInstance.Result as Object[])[2];
                                if(exception is System.Data.Common.DbException)
                                {
                                    dbException = exception as System.Data.Common.DbException;
                                }
                            }
                            catch { }
                        }


                try
                {
                    // Both lines name the backup path. UnknownResult stands in for a missing
                    // message or exception.
                    results += string.Format("{0}: {1}", message != null ? message.ToString() : Resources.GlobalTR.UnknownResult, backupingFile);
                    results += string.Format("{0}: {1}", exception != null ? exception.ToString() : Resources.GlobalTR.UnknownResult, backupingFile);
                }
                catch { }

                // Mail goes out for every attempt that reached this point, whether the procedure
                // reported success or an error.
                main.SendMail.SendMail(setting.EmailAddrList, null, results, heading, ref mailResult);

                //Print errors
                if (dbException != null) { ServiceLog.Error(dbException); }

                // The message object, possibly null, becomes LastResult. It is saved by the next
                // Save.
                SetResult(setting.ID, message);


                // Pruning runs only when KeepBackups is positive; zero or a negative value keeps
                // every copy.
                if (setting.KeepBackups > 0)
                {
                    //Delete old files
                    var files = Directory.GetFiles(Path.GetDirectoryName(backupingFile), string.Format("{0}-*{1}", Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName)), SearchOption.TopDirectoryOnly);
                    var fileDates = new SortedDictionary<DateTime, string>();
                    foreach (var itemFile in files)
                    {
                        // The text between the last '-' and the last '.' is split on '_'. The
                        // first six parts are read as day, month, two-digit year, hour, minute and
                        // second, and a "_0" suffix is ignored. A parse error, or two files with
                        // the same time (which SortedDictionary.Add rejects), ends pruning in the
                        // outer catch, which sends a second, failure mail.
                        if(itemFile.Contains("-") && itemFile.Contains(".") && itemFile.Contains("_") )
                        {
                            string regionFileNameDate = itemFile.Substring(itemFile.LastIndexOf('-')+1, itemFile.LastIndexOf('.') - itemFile.LastIndexOf('-') - 1);
                            string[] DateTimeStrings = regionFileNameDate.Split('_');
                            int day = 0, month = 0, year = 0, hour = 0, min = 0, sec = 0;
                            DateTime tmpDate = new DateTime();
                            day = int.Parse(DateTimeStrings[0]);
                            month = int.Parse(DateTimeStrings[1]);
                            year = int.Parse(DateTimeStrings[2]);
                            hour = int.Parse(DateTimeStrings[3]);
                            min = int.Parse(DateTimeStrings[4]);
                            sec = int.Parse(DateTimeStrings[5]);
                            tmpDate = new DateTime(year, month, day, hour, min, sec);
                            fileDates.Add(tmpDate, itemFile);
                        }
                    }
                    // fileDates is ordered oldest first. With 7 dated files and KeepBackups 5, i =
                    // 0 and 1 are deleted and i = 2 hits the break, leaving the newest 5.
                    int i = 0;
                    foreach (var itemFileToDel in fileDates.Values)
                    {
                        if (i++ >= fileDates.Values.Count - setting.KeepBackups) break;
                        try
                        {
                            // A file that cannot be deleted is skipped silently.
                            File.Delete(itemFileToDel);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception above appends this failure text, mails it and logs the error.
                results += string.Format("{0} {1}", Resources.GlobalTR.FailedToBackupDatabase, ex.Message);
                main.SendMail.SendMail(setting.EmailAddrList, null, results, heading, ref mailResult);
                ServiceLog.Error(ex);
            }
        }
        /// <summary>
        /// Begin backup asynchronous
        /// </summary>
        /// <param name="db">Database parameters</param>
        /// <param name="fileName">filename</param>
        /// <returns>Returns information, which is sent back during async callback</returns>
        public QUADETOR.Types.SqlNonQueryAsyncResult BeginBackup(QUADETOR.Types.IAsyncTaskFinishedCallback callbackInstance, QUADETOR.Remoting.Structures.ToDB db, string fileName)
        {
            // The backup itself is left to the named stored procedure, which gets the database
            // name and the target path as its two parameters.
            SqlParameter[] sqlParameters = new SqlParameter[]{
                new SqlParameter("DB", db.DBName),
                new SqlParameter("File", fileName)                
            };
            string query = "DAL_SP_BackupDB";
            SqlConnection conn = null;
            SqlCommand cmd = null;

            QUADETOR.Types.SqlNonQueryAsyncResult retVal = null;
            try
            {
                string username = db.UserID;
                string password = db.PasswordD;
                string dbName = db.DBName;
                string server = db.SQLServerName;
                // An empty UserID selects Windows integrated security. Otherwise a SQL login is
                // used, with a null password sent as empty.
                bool authorized = !String.IsNullOrEmpty(username);
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                csb.DataSource = server ?? string.Empty;
                csb.InitialCatalog = dbName ?? string.Empty;
                csb.IntegratedSecurity = !authorized;
                // Pooling is off, so each backup opens its own physical connection.
                csb.Pooling = false;
                // The server certificate is accepted without validating its chain.
                csb.TrustServerCertificate = true;
                if (authorized)
                {
                    csb.UserID = username;
                    csb.Password = password ?? string.Empty;
                }
                string ss = csb.ConnectionString;

                conn = new SqlConnection(ss);
                conn.Open();
                cmd = new SqlCommand(query, conn);
                // The command timeout is 1200 seconds, that is 20 minutes.
                cmd.CommandTimeout = 1200;
                cmd.CommandType = CommandType.StoredProcedure;
                if (sqlParameters != null) cmd.Parameters.AddRange(sqlParameters);

                AsyncCallback cb = new AsyncCallback(RetisDAL.spCallback);
                // This ArrayList becomes the async state that the callback receives, holding the
                // connection, the callback object and the command in that order.
                System.Collections.ArrayList cbState = new System.Collections.ArrayList(3);
                cbState.Add(conn);
                cbState.Add(callbackInstance);
                cbState.Add(cmd);

                // Wraps the pending IAsyncResult with its connection and command. If opening or
                // starting fails, the catches close the connection and null is returned.
                retVal = new QUADETOR.Types.SqlNonQueryAsyncResult(cmd.BeginExecuteNonQuery(cb, cbState), conn, cmd);
            }
            catch (System.InvalidOperationException ioe)
            {
                ServiceLog.Error(ioe);
                closeSqlConnection(conn);
            }
            catch(Exception exc)
            {
                ServiceLog.Error("Unhandled Exception: " + exc);
                ServiceLog.Debug(exc);
                closeSqlConnection(conn);
            }
            return retVal;
        }

        /// <summary>
        /// Closes a possibly null connection. Close errors are logged, never thrown.
        /// </summary>
        private void closeSqlConnection(SqlConnection conn)
        {
            try
            {
                if (conn != null) conn.Close();
            }
            catch (SqlException sqle)
            {
                ServiceLog.Error(String.Format("Sql exception:{0}", sqle.Message));
                ServiceLog.Debug(sqle);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(String.Format("Unknown exception:{0}", ex.Message));
                ServiceLog.Debug(ex);
            }
        }
        /// <summary>
        /// Remove download operation 
        /// </summary>
        /// <param name="IDs">Operation ID</param>
        public void Remove(QUADETOR.Remoting.Message.Msg Mes)
        {
            if (Mes == null) return;
            if (Mes.bd == null) return;
            if (Mes.bd.ListLong == null) return;

            // Missing message parts end the call silently.
            Remove(Mes.bd.ListLong);
        }

        /// <summary>
        /// Remove download operation 
        /// </summary>
        /// <param name="IDs">List of operation IDs</param>
        public void Remove(List<long> IDs)
        {
            lock (Zamek)
            {
                // Each known ID is dropped from the dictionary and the launch list; unknown IDs
                // are ignored. Freed IDs are reused: after removing 2 from 1, 2, 3, the next Add
                // gets 2.
                foreach (long ID in IDs)
                {
                    int lID = (int)ID;
                    if (Dict.ContainsKey(lID))
                    {
                        Dict.Remove(lID);
                        list.RemoveByOperID(lID);
                    }
                }
            }
            Save();
        }

        /// <summary>
        /// Remove download operation
        /// </summary>
        /// <param name="ID">Operation ID</param>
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
            // Always throws NotSupportedException.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Get operation by ID
        /// </summary>
        /// <param name="ID">Operation ID</param>
        /// <returns>Returns operation</returns>
        public object GetOperationByID(long ID)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    // Returns the stored instance itself, or null for an unknown ID.
                    return Dict[ID];
                }
            }
            return null;
        }

        /// <summary>
        /// Get operation by ID from messages
        /// </summary>
        /// <param name="Oper">Operations</param>
        public object GetOperationByID(QUADETOR.Remoting.Message.Msg Mes)
        {
            if (Mes == null) return null;
            if (Mes.bd == null) return null;

            // The body's Long member is taken as the job ID.
            return GetOperationByID(Mes.bd.Long);
        }

        /// <summary>
        /// Get next free ID
        /// </summary>
        /// <returns>Returns next free ID</returns>
        public long GetNextID()
        {
            // Returns the smallest positive ID not in use. For keys {1, 2, 4} (Count 3) it stops
            // at 3. For {1, 2, 3} the loop ends and returns 4. Callers hold Zamek while using the
            // result, so two callers cannot get the same free ID.
            long x = 0;
            lock (Zamek)
            {
                x = 1;
                for (; x <= Dict.Count; x++)
                {
                    if (!Dict.ContainsKey(x))
                        break;
                }
            }
            return x;
        }

        /// <summary>
        /// Add launchtime to the launchtimes list
        /// </summary>
        /// <param name="lch"></param>
        public void AddToLaunchTimes(LaunchTimes lch)
        {
            // Every addition re-arms the timer, so a launch earlier than the current one takes
            // effect at once.
            this.list.Add_My(lch);
            SetTimer();
        }

        /// <summary>
        /// Calculate launch time of operation
        /// </summary>
        /// <param name="Operation"></param>
        /// <returns>Returns launch time of operation</returns>
        public DateTime CalculateLaunchTime(object Operation)
        {
            QUADETOR.Remoting.Structures.DBBackup setting = Operation as QUADETOR.Remoting.Structures.DBBackup;

            // Anything other than a backup job yields the default DateTime, logged at debug level.
            if (setting == null) { ServiceLog.Debug("ReportSetting null"); return new DateTime(); }

            return CalculateLaunchTime(setting.BackupTime, setting.LastTime, setting.BackInterval);
        }

        /// <summary>
        /// Set next timer event
        /// </summary>
        public void SetTimer()
        {
            try
            {
                // AutoReset off makes each arming fire once. LaunchOperation calls SetTimer again
                // for the next launch.
                this.MainTimer.AutoReset = false;
                long time = this.list.GetNextDownloadTime();
                // -1 means nothing is pending, and the timer is left as it is.
                if (time == -1) return;
                long diff = time - DateTime.Now.Ticks;
                long miliSecDiff = (long)(new TimeSpan(diff).TotalMilliseconds);
                // A launch already past is fired after 1 ms; a due time 3 s ago gives a negative
                // difference and becomes 1.
                if (miliSecDiff <= 0) miliSecDiff = 1;
                this.MainTimer.Elapsed = new EventHandler(LaunchOperation);
                this.MainTimer.SetIntervalAndStart(miliSecDiff);
            }
            catch (Exception exc)
            {
                this.ServiceLog.Error(exc);
            }
        }

        /// <summary>
        /// Calculate new launch time after the operation
        /// </summary>
        /// <param name="Operation"></param>
        public void Completed(object Operation)
        {
            // Input that is not a backup job is ignored, but Save still runs.
            QUADETOR.Remoting.Structures.DBBackup setting = Operation as QUADETOR.Remoting.Structures.DBBackup;
            if (setting != null)
            {
                lock (Zamek)
                {
                    if (Dict.ContainsKey(setting.ID))
                    {
                        // Uses the stored LastTime, which SetTime has just set on the timed path.
                        DateTime launch = CalculateLaunchTime(setting);
                        Dict[setting.ID].NextTime = launch;
                        if (Dict[setting.ID].Enabled)
                        {
                            AddToLaunchTimes(new LaunchTimes(setting.ID, launch.Ticks));
                        }
                    }
                }
            }

            Save();
        }

        /// <summary>
        /// Launch operation begun
        /// </summary>
        public void LaunchOperation(object sender, EventArgs arg)
        {
            // Takes the due entries, then re-arms the timer for the rest before any backup starts.
            List<LaunchTimes> launchtimes = this.list.GetNextTimes();
            SetTimer();

            if (launchtimes == null) return;

            foreach (var item in launchtimes)
            {
                QUADETOR.Remoting.Structures.DBBackup Oper = null;

                // Element 1 of OperIdent is looked up as the job ID. A job removed in the meantime
                // gives null and is skipped.
                Oper = this.GetOperationByID(item.OperIdent[1]) as QUADETOR.Remoting.Structures.DBBackup;

                if (Oper != null)
                {
                    if (Oper != null)
                    {
                        QUADETOR.Remoting.Structures.DBBackup oper = Oper;
                        // Each due job gets its own background thread, so several backups can run
                        // at once and none keeps the process alive at shutdown. The per-iteration
                        // copy oper is what the delegate captures.
                        new System.Threading.Thread(
                                          new System.Threading.ThreadStart(
                                              delegate () { this.Backup_Timed(oper); })) { IsBackground = true }.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Calculate launch time of operation
        /// </summary>
        /// <param name="sendtime">Time when operation was set</param>
        /// <param name="last">Last time of operation launch</param>
        /// <param name="EvaluateTime">Evaluate time</param>
        /// <returns>Returns launch time of operation</returns>
        public DateTime CalculateLaunchTime(DateTime sendtime, DateTime last, int EvaluateTime)
        {
            // The base is the job's LastTime when set, otherwise the current time.
            DateTime dt_now = DateTime.Now;
            if (last != new DateTime())
            {
                dt_now = last;
            }

            // BackInterval codes select the rule: -1 next day, -2 next Monday, -3 first of next
            // month, -4 next quarter start, -5 next New Year's Day, each at BackupTime's clock
            // time. Positive values add hours, and anything else gives MinValue.
            switch (EvaluateTime)
            {
                // Always the following day, even if the clock time is still ahead today. A base of
                // 15:00 on the 10th with BackupTime 02:00 gives 02:00 on the 11th.
                case -1: return new DateTime(dt_now.Year, dt_now.Month, dt_now.Day, sendtime.Hour, sendtime.Minute, sendtime.Second).AddDays(1);
                case -2:
                    {
                        // Steps forward a day at a time, so a Monday base gives the Monday a week
                        // later.
                        for (int i = 1; i <= 7; i++)
                        {
                            dt_now = dt_now.AddDays(1);
                            if (dt_now.DayOfWeek == DayOfWeek.Monday) return new DateTime(dt_now.Year, dt_now.Month, dt_now.Day, sendtime.Hour, sendtime.Minute, sendtime.Second);
                        }
                        return dt_now;
                    }
                // Day 1 of the base month, then one month on. Any base in June gives July 1.
                case -3: return new DateTime(dt_now.Year, dt_now.Month, 1, sendtime.Hour, sendtime.Minute, sendtime.Second).AddMonths(1);
                case -4:
                    {
                        int month = 4;
                        int year = dt_now.Year;
                        // Quarterly uses (Month-1)/3: months 1-3 give April, 4-6 July, 7-9 October and
                        // 10-12 January of the next year.
                        if ((dt_now.Month - 1) / 3 > 2)
                        {
                            year++;
                            month = 1;
                        }
                        else if ((dt_now.Month - 1) / 3 > 1)
                        {
                            month = 10;
                        }
                        else if ((dt_now.Month - 1) / 3 > 0)
                        {
                            month = 7;
                        }
                        else
                        {
                            month = 4;
                        }
                        return new DateTime(year, month, 1, sendtime.Hour, sendtime.Minute, sendtime.Second);
                    }
                // January 1 of the base year plus one year.
                case -5: return new DateTime(dt_now.Year, 1, 1, sendtime.Hour, sendtime.Minute, sendtime.Second).AddYears(1);
                default:
                    if (EvaluateTime > 0)
                    {
                        // Keeps the base's clock time and ignores BackupTime. LastTime 08:30 with
                        // BackInterval 6 gives 14:30.
                        return dt_now.AddHours((double)EvaluateTime);
                    }
                    // Zero or an unlisted negative code gives MinValue, a time long past, so
                    // SetTimer fires such a queued job after 1 ms.
                    return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Get list of download operations
        /// </summary>
        /// <returns>Returns list of download operations</returns>
        public object GetAllOperations()
        {
            // A new list, but it holds the stored job instances.
            List<QUADETOR.Remoting.Structures.DBBackup> list = new List<QUADETOR.Remoting.Structures.DBBackup>();
            lock (Zamek)
            {
                foreach (KeyValuePair<long, QUADETOR.Remoting.Structures.DBBackup> item in Dict)
                {
                    list.Add(item.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Disable or enable operation
        /// </summary>
        /// <param name="Oper">List of ids of operation</param>
        /// <param name="Enable">If true, operation will be enabled</param>
        public void DisableEnable(QUADETOR.Remoting.Message.Msg Mes)
        {
            if (Mes == null) return;
            if (Mes.bd == null) return;

            // The body's ListLong gives the IDs and its Bool gives the new state.
            DisableEnable(Mes.bd.ListLong, Mes.bd.Bool);
        }

        /// <summary>
        /// Disable or enable operation
        /// </summary>
        /// <param name="Oper">List of ids of operation</param>
        /// <param name="Enable">If true, operation will be enabled</param>
        public void DisableEnable(List<long> IDs, bool enable)
        {
            lock (Zamek)
            {
                foreach (var item in IDs)
                {
                    // The int value converts back to long for the dictionary lookup.
                    int id = (int)item;
                    if (Dict.ContainsKey(id))
                    {
                        if (Dict[id] != null)
                        {
                            Dict[id].Enabled = enable;
                            if (Dict[id].Enabled)
                            {
                                // Recomputed from the stored LastTime. A job paused for long can
                                // get a launch time already past, which then fires almost at once.
                                DateTime launch = CalculateLaunchTime(Dict[id]);
                                AdjustLaunchTime(ref launch, Dict[id]);
                                Dict[id].NextTime = launch;
                                AddToLaunchTimes(new LaunchTimes(id, launch.Ticks));
                            }
                            else
                            {
                                // Disabling only drops the launch entry; the job stays stored and
                                // saved.
                                this.list.RemoveByOperID(id);
                            }
                        }
                    }
                }
            }
            Save();
        }

        /// <summary>
        /// Disable or enable operation
        /// </summary>
        /// <param name="Oper">List of ids of operation</param>
        /// <param name="Enable">If true, operation will be enabled</param>
        public void DisableEnable(long ID, bool enable)
        {
            lock (Zamek)
            {
                if (Dict.ContainsKey(ID))
                {
                    if (Dict[ID] != null)
                    {
                        Dict[ID].Enabled = enable;
                        if (Dict[ID].Enabled)
                        {
                            // Same as the list version above, minus the AdjustLaunchTime call.
                            DateTime launch = CalculateLaunchTime(Dict[ID]);
                            Dict[ID].NextTime = launch;
                            AddToLaunchTimes(new LaunchTimes(ID, launch.Ticks));
                        }
                        else
                        {
                            this.list.RemoveByOperID(ID);
                        }
                    }
                }
            }

            Save();
        }

        /// <summary>
        /// Empty body: every launch time passed in is left unchanged.
        /// </summary>
        private void AdjustLaunchTime(ref DateTime launch, QUADETOR.Remoting.Structures.DBBackup item)
        {
        }

        /// <summary>
        /// Same snapshot as GetAllOperations, returned with its concrete type.
        /// </summary>
        internal List<QUADETOR.Remoting.Structures.DBBackup> GetBackup()
        {
            //Convert list format
            List<QUADETOR.Remoting.Structures.DBBackup> list = new List<QUADETOR.Remoting.Structures.DBBackup>();
            lock (Zamek)
            {
                foreach (KeyValuePair<long, QUADETOR.Remoting.Structures.DBBackup> item in Dict)
                {
                    list.Add(item.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Disables settings with drives, that are in list
        /// </summary>
        /// <param name="drivesToTurnOff">List of disk partitions, which are off</param>
        public void DisableEnableByHdd(List<string> drivesToTurnOff, bool Enable)
        {
            // With Enable false, enabled jobs whose target's path root equals a listed root are
            // disabled and marked with PositionNotAvailable. With Enable true, only jobs disabled
            // with that marker are re-enabled, so jobs turned off by other means stay off. Roots
            // are compared as exact strings, such as "D:\".
            try
            {
                lock (Zamek)
                {
                    foreach (string drive in drivesToTurnOff)
                    {
                        foreach (QUADETOR.Remoting.Structures.DBBackup setting in Dict.Values)
                        {
                            if (setting != null)
                            {
                                if (Enable)
                                {// Enable backup jobs

                                    if (!setting.Enabled)
                                        if (setting.LastResult != null)
                                            if ((setting.LastResult).ToString() == QUADETOR.Remoting.Structures.Progress.PositionNotAvailable.ToString())
                                                if (System.IO.Path.GetPathRoot(setting.filename) == drive)
                                                {
                                                    setting.Enabled = true;
                                                    setting.LastResult = null;
                                                    DateTime launch = CalculateLaunchTime(setting);
                                                    AdjustLaunchTime(ref launch, setting);
                                                    setting.NextTime = launch;
                                                    AddToLaunchTimes(new LaunchTimes(setting.ID, launch.Ticks));
                                                }
                                }
                                else
                                {// Disable backup jobs

                                    if (setting.Enabled)
                                        if (System.IO.Path.GetPathRoot(setting.filename) == drive)
                                        {
                                            setting.LastResult = QUADETOR.Remoting.Structures.Progress.PositionNotAvailable;
                                            setting.Enabled = false;
                                            this.list.RemoveByOperID(setting.ID);
                                        }
                                }
                            }
                        }
                    }
                }
                // Saves once after all drives are handled. Any exception is logged, not thrown.
                Save();
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        internal string[] GetHDDs()
        {
            List<string> lst = new List<string>();
            string drive = string.Empty;
            lock (Zamek)
            {
                foreach (QUADETOR.Remoting.Structures.DBBackup readSettings in Dict.Values)
                {
                    // Path roots of all job targets, without duplicates. Null rather than an empty
                    // array when no job exists.
                    drive = System.IO.Path.GetPathRoot(readSettings.filename);
                    if (!lst.Contains(drive)) lst.Add(drive);
                }
            }
            if (lst.Count > 0)
                return lst.ToArray();
            return null;
        }
    }
    /// <summary>
    /// Callback that signals completion of an asynchronous task
    /// </summary>
    public class MyCB : QUADETOR.Types.IAsyncTaskFinishedCallback
    {
        /// <summary>
        /// Run polls finished to know when the backup callback has fired.
        /// </summary>
        private bool _finished = false;
        private object _result = null;
        /// <summary>
        /// Marks completion without a result, so Run then reports UnknownResult.
        /// </summary>
        public void taskFinishedCallback(object result)
        {
            _finished = true;
        }
        /// <summary>
        /// Stores param as Result before marking completion, so a waiting Run sees the result once
        /// finished is true.
        /// </summary>
        public void BeginInvoke(Delegate d, object param)
        {
            _result = param;
            _finished = true;
        }
        public bool finished
        {
            get
            {
                return _finished;

            }
        }
        public Object Result { get { return _result; } }
    }
}
