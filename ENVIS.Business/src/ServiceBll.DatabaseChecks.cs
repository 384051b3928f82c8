using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ENVIS.Model;
using Microsoft.Data.SqlClient;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Types;

namespace ENVIS.Business
{
    /// <summary>
    /// The database checks TestAndConnect runs one after another, and the session factory the
    /// download and logging paths use.
    /// </summary>
    public partial class ServiceBll
    {
        /// <summary>
        /// Opens a session on the given database. An empty user selects Windows authentication.
        /// With checkVersion the software version stored in DatabaseUpdates must match this
        /// build, otherwise DBisOlder or DBisNewer is returned. connectTimeout is in seconds, -1
        /// keeps the provider default. On any failure the reason is put in result and null is
        /// returned.
        /// </summary>
        public Session CreateSession(string serverName, string databaseName, string userId, string password, ref DownloadManager.EDownloadResul result, bool checkVersion, int connectTimeout = -1)
        {
            if (String.IsNullOrEmpty(serverName))
            {
                result = DownloadManager.EDownloadResul.DBServerIsEmpty;
                return null;
            }
            if (String.IsNullOrEmpty(databaseName))
            {
                result = DownloadManager.EDownloadResul.DBNameisEmpty;
                return null;
            }

            lock (LockSession)
            {
                var csb = new SqlConnectionStringBuilder();
                csb.DataSource = serverName;
                csb.InitialCatalog = databaseName;
                csb.PersistSecurityInfo = true;
                csb.Pooling = false;
                csb.IntegratedSecurity = String.IsNullOrEmpty(userId);
                if (!csb.IntegratedSecurity)
                {
                    csb.UserID = userId;
                    csb.Password = password ?? "";
                }
                if (connectTimeout > 0)
                    csb.ConnectTimeout = connectTimeout;

                SqlConnection conn = new SqlConnection(csb.ConnectionString);
                try
                {
                    conn.Open();
                }
                catch (SqlException ex)
                {
                    conn.Dispose();
                    // 18456 is a failed login, 4060 a database the login cannot open.
                    if (ex.Number == 18456)
                        result = DownloadManager.EDownloadResul.DBLoginFailed;
                    else if (ex.Number == 4060)
                        result = DownloadManager.EDownloadResul.DBNoExist;
                    else
                        result = DownloadManager.EDownloadResul.CannotConnectToDB;
                    log.Error(string.Format("CreateSession {0}\\{1} failed", serverName, databaseName), ex);
                    return null;
                }
                catch (Exception ex)
                {
                    conn.Dispose();
                    result = DownloadManager.EDownloadResul.CannotConnectToDB;
                    log.Error(string.Format("CreateSession {0}\\{1} failed", serverName, databaseName), ex);
                    return null;
                }

                Session s = new Session(XpoDefault.GetDataLayer(conn, AutoCreateOption.SchemaAlreadyExists));

                if (checkVersion)
                {
                    int key;
                    Version dbv;
                    try
                    {
                        dbv = ReadSoftwareVersion(s, out key);
                    }
                    catch (Exception ex)
                    {
                        log.Error("CreateSession can't read database version", ex);
                        dbv = null;
                    }
                    if (dbv == null)
                        result = DownloadManager.EDownloadResul.DBUnknown;
                    else if (dbv < SoftwareVersion)
                        result = DownloadManager.EDownloadResul.DBisOlder;
                    else if (dbv > SoftwareVersion)
                        result = DownloadManager.EDownloadResul.DBisNewer;

                    if (dbv == null || dbv != SoftwareVersion)
                    {
                        s.Dispose();
                        return null;
                    }
                }

                LastTimeOfCreatingSession = DateTime.Now;
                result = DownloadManager.EDownloadResul.Completed_OK;
                return s;
            }
        }

        /// <summary>
        /// The version this build writes into DatabaseUpdates (see DBAdjustmentChk).
        /// </summary>
        private static Version SoftwareVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Newest row of DatabaseUpdates, or version 0.0.0.0 with key 0 when the table has no
        /// rows. A missing table throws.
        /// </summary>
        private static Version ReadSoftwareVersion(Session s, out int key)
        {
            key = 0;
            var rows = s.ExecuteQuery("SELECT TOP 1 [key],[Major],[Minor],[Build],[Revision] FROM dbo.[DatabaseUpdates] ORDER BY [key] DESC").ResultSet[0].Rows;
            if (rows.Length == 0)
                return new Version(0, 0, 0, 0);
            var v = rows[0].Values;
            key = Convert.ToInt32(v[0]);
            return new Version(Convert.ToInt32(v[1]), Convert.ToInt32(v[2]), Convert.ToInt32(v[3]), Convert.ToInt32(v[4]));
        }

        /// <summary>
        /// A database left in single-user mode is switched back to multi-user mode once the user
        /// agrees; a refusal or a failed switch stops the connection.
        /// </summary>
        private bool CheckSingleUser(ShowError showWarning, Session s)
        {
            var mode = s.ExecuteScalar("SELECT user_access_desc FROM sys.databases WHERE name = DB_NAME()") as string;
            if (mode != "SINGLE_USER")
                return true;
            if (!showWarning(DBError.SingleUser, null))
                return false;
            try
            {
                s.ExecuteNonQuery("DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' SET MULTI_USER'; EXEC(@sql)");
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                showWarning(DBError.MultiUserFailed, ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the login's rights on the database. Without read access the connection stops.
        /// Without owner rights (or writer, reader and DDL admin together) the user is warned and
        /// may go on; connType then holds the missing roles, and stays null when nothing is
        /// missing. Later steps read a non-null connType as "can't change the schema".
        /// </summary>
        private bool CheckPermissions(ShowError showWarning, string server, string database, string user, string password, out string connType)
        {
            connType = null;
            var p = SmoHelper.DatabaseAllPermission(server, database, user, password);
            if (!p.isAccessible || p.isDbDenyDatareader || !(p.isDbOwner || p.isDbDatareader))
            {
                showWarning(DBError.NoReadPermission, "db_datareader");
                return false;
            }
            if (p.isDbOwner || (p.isDbDatareader && p.isDbDatawriter && p.isDbDdlAdmin && !p.isDbDenyDatawriter))
                return true;

            var missing = new List<string>();
            if (!p.isDbDatawriter || p.isDbDenyDatawriter)
                missing.Add("db_datawriter");
            if (!p.isDbDdlAdmin)
                missing.Add("db_ddladmin");
            connType = string.Join(", ", missing);
            return showWarning(DBError.NoPermission, connType);
        }

        /// <summary>
        /// Table names this software creates: its persistent classes, the ENV* user and log
        /// tables and the XPO bookkeeping tables.
        /// </summary>
        private static bool IsENVISTable(string name)
        {
            if (name.StartsWith("ENV", StringComparison.OrdinalIgnoreCase))
                return true;
            if (name == "XPObjectType" || name == "DatabaseUpdates")
                return true;
            return DBTables.Any(t => String.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checks a table list before the database is used or dropped. An empty list is a new
        /// database. A database with no table of this software is refused; one with other tables
        /// beside them asks the user.
        /// </summary>
        public bool CheckENVISTables(string[] tables, ShowError showWarning)
        {
            if (tables == null || tables.Length == 0)
                return true;
            var others = tables.Where(a => !IsENVISTable(a)).ToList();
            if (others.Count == tables.Length)
                return showWarning(DBError.NoEnvisDB, null);
            if (others.Count > 0)
                return showWarning(DBError.MixedDB, others);
            return true;
        }

        /// <summary>
        /// Same check on the name/schema map from GetTables, and also for tables outside dbo
        /// (schema id 1): tables kept in several schemas are reported as MixedSchemaDB, tables
        /// only in another schema as OtherSchemaDB; the latter are moved to dbo when the user
        /// agrees and connType shows the rights to do it.
        /// </summary>
        private bool CheckENVISTables(Dictionary<string, HashSet<short>> tables, string connType, Session s, ShowError showWarning)
        {
            if (!CheckENVISTables(tables.Keys.ToArray(), showWarning))
                return false;

            var envis = tables.Where(a => IsENVISTable(a.Key)).ToList();
            var multi = envis.Where(a => a.Value.Count > 1).Select(a => a.Key).ToList();
            var other = envis.Where(a => a.Value.Count == 1 && !a.Value.Contains(1)).Select(a => a.Key).ToList();

            if (multi.Count > 0)
                return showWarning(DBError.MixedSchemaDB, new object[] { multi, other });

            if (other.Count > 0)
            {
                if (!showWarning(DBError.OtherSchemaDB, new object[] { other, connType }))
                    return false;
                if (connType != null)
                    return true;
                foreach (var t in other)
                {
                    s.ExecuteNonQuery("DECLARE @sql nvarchar(max) = N'ALTER SCHEMA dbo TRANSFER ' + QUOTENAME(SCHEMA_NAME(@uid)) + N'.' + QUOTENAME(@t); EXEC(@sql)",
                        new string[] { "@uid", "@t" }, new object[] { (int)tables[t].First(), t });
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the user-table schema version in ENVDBUpdates with UniDataStoreDB.CurrentVersion.
        /// dbVersionN stays null when nothing is to be done; it is 0.0 for a new database or one
        /// without the table, else the stored version when it is older. A newer version asks the
        /// user (ShowSoftwareIsOlder stops on a newer major version).
        /// </summary>
        private bool CheckVersionN(Session s, ShowError showWarning, bool newDb, out Version dbVersionN, string connType)
        {
            dbVersionN = null;
            var current = UniDataStoreDB.CurrentVersion;
            if (newDb)
            {
                dbVersionN = new Version(0, 0);
                return true;
            }

            Version db = null;
            Version software = null;
            var exists = s.ExecuteScalar("SELECT OBJECT_ID('dbo.ENVDBUpdates', 'U')");
            if (exists != null && exists != DBNull.Value)
            {
                var rows = s.ExecuteQuery("SELECT TOP 1 u.Major,u.Minor,u.Build,u.Revision,d.Major,d.Minor,d.Build,d.Revision FROM dbo.ENVDBUpdates u LEFT JOIN dbo.[DatabaseUpdates] d ON d.[key] = u.Software ORDER BY u.Time DESC").ResultSet[0].Rows;
                if (rows.Length != 0)
                {
                    var v = rows[0].Values;
                    db = new Version(Convert.ToInt32(v[0]), Convert.ToInt32(v[1]), Convert.ToInt32(v[2]), Convert.ToInt32(v[3]));
                    if (v[4] != null && v[4] != DBNull.Value)
                        software = new Version(Convert.ToInt32(v[4]), Convert.ToInt32(v[5]), Convert.ToInt32(v[6]), Convert.ToInt32(v[7]));
                }
            }
            if (db == null)
                db = new Version(0, 0);

            if (db > current)
                return showWarning(DBError.SoftwareIsOlder, new object[] { current, db, software });

            if (db < current)
            {
                // connType names the rights that are missing for the update; the prompt then
                // only tells that it can't be done. Otherwise TestAndConnect asks (CheckDB).
                if (connType != null)
                {
                    showWarning(DBError.DbIsOlder, new object[] { current, db, software, connType });
                    return false;
                }
                dbVersionN = db;
            }
            return true;
        }

        /// <summary>
        /// Reads the software version last written to DatabaseUpdates. A newer one stops the
        /// connection. dbVersion is null when it equals this build, else the stored version (0.0.0.0
        /// for a new database), which makes TestAndConnect run the adjustments; lastChanged is the
        /// row key.
        /// </summary>
        private bool CheckVersion(Session s, ShowError showWarning, string server, string database, string user, string password, out Version dbVersion, out int lastChanged, StringBuilder sw)
        {
            dbVersion = null;
            Version db;
            try
            {
                db = ReadSoftwareVersion(s, out lastChanged);
            }
            catch (Exception ex)
            {
                // No DatabaseUpdates table yet.
                sw.AppendLine(" - DatabaseUpdates: " + ex.Message);
                lastChanged = 0;
                db = new Version(0, 0, 0, 0);
            }

            if (db > SoftwareVersion)
                return showWarning(DBError.SoftwareIsOlder, db);
            if (db < SoftwareVersion)
                dbVersion = db;
            return true;
        }

        /// <summary>
        /// The online service runs as Local System; that login gets owner rights on the database
        /// when it lacks them and the user agrees.
        /// </summary>
        private void CheckAndSetServicePerms(object dbO, ShowError showWarning)
        {
            if (dbO == null)
                return;
            try
            {
                string system = SmoHelper.GetNTAuthoritySystemName(dbO);
                if (SmoHelper.HaveUserPermissionsToDatabase(dbO, system))
                    return;
                if (!showWarning(DBError.NoPermissionService, null))
                    return;
                try
                {
                    SmoHelper.SetUserPermissionsToDatabase(dbO, system);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    showWarning(DBError.CantAddPermissionService, ex);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Decides whether archive data is kept in FILESTREAM or in plain data columns
        /// (isDataCol). A database that already has FILESTREAM columns keeps them, one with
        /// archive tables but none keeps data columns. For a database without archive tables
        /// FILESTREAM is offered when the server has it enabled: the user may create the
        /// FILESTREAM file at the offered path or another one, or go on with data columns.
        /// </summary>
        private bool CheckFileStreamSupport(Session s, ShowError showWarning, string server, string database, string user, string password, StringBuilder sw, out bool isDataCol)
        {
            isDataCol = true;
            int level;
            try
            {
                if (Convert.ToInt32(s.ExecuteScalar("SELECT COUNT(1) FROM sys.columns WHERE is_filestream = 1")) > 0)
                {
                    isDataCol = false;
                    return true;
                }
                if (s.ExecuteScalar("SELECT OBJECT_ID('dbo.UniArchiveBinPack', 'U')") is int)
                    return true;

                var lv = s.ExecuteScalar("SELECT SERVERPROPERTY('FilestreamEffectiveLevel')");
                if (lv == null || lv == DBNull.Value)
                    return showWarning(DBError.FileStreamUnsupport, null);
                level = Convert.ToInt32(lv);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return showWarning(DBError.FileStreamGetStateError, null);
            }

            try
            {
                if (level < 2)
                {
                    // Item comes back true when the user chose to skip.
                    var ignore = new TupleC<bool>(false);
                    if (!showWarning(DBError.FileStreamDisabled, ignore))
                        return false;
                    if (ignore.Item)
                        return true;
                    s.ExecuteNonQuery("EXEC sp_configure 'filestream access level', 2; RECONFIGURE");
                }

                if (Convert.ToInt32(s.ExecuteScalar("SELECT COUNT(1) FROM sys.filegroups WHERE type = 'FD'")) == 0)
                {
                    var dir = s.ExecuteScalar("SELECT CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(4000))") as string;
                    var path = new string[] { (dir ?? "") + database + "_FS" };
                    if (!showWarning(DBError.FileStreamDB, path))
                        return false;
                    if (path[0] == null)
                        return true;
                    s.ExecuteNonQuery("DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' ADD FILEGROUP [FS] CONTAINS FILESTREAM'; EXEC(@sql);"
                        + "SET @sql = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' ADD FILE (NAME = N''FS'', FILENAME = ' + QUOTENAME(@path, '''') + N') TO FILEGROUP [FS]'; EXEC(@sql)",
                        new string[] { "@path" }, new object[] { path[0] });
                }
                isDataCol = false;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                isDataCol = true;
                return showWarning(DBError.FileStreamError, null);
            }
        }

        /// <summary>
        /// Asks before an older database is adjusted to this build. Without the right to change
        /// the schema the update can't be done, which the prompt says, and the connection stops.
        /// </summary>
        private bool DBAdjustmentPreChk(Session s, ShowError showWarning, string server, string database, string user, string password, Version dbVersion)
        {
            string reason = null;
            var r = s.ExecuteQuery("SELECT IS_ROLEMEMBER('db_owner'), IS_ROLEMEMBER('db_ddladmin')").ResultSet[0].Rows;
            if (r.Length == 0 || !(Convert.ToInt32(r[0].Values[0] ?? 0) == 1 || Convert.ToInt32(r[0].Values[1] ?? 0) == 1))
                reason = "db_owner";
            if (!showWarning(DBError.DbIsOlder, new object[] { SoftwareVersion, dbVersion, null, reason }))
                return false;
            return reason == null;
        }
    }
}
