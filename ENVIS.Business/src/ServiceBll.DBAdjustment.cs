/*
 * Upgrades a SQL Server database schema, stored procedures and stored data to what the running
 * code expects, and holds helpers for checking persistent tables and for indexing device archive
 * records. DBAdjustmentChk runs DBAdjustment, whose steps are each gated on the stored database
 * version, then AddDelCas, then saves a DatabaseUpdates row and hands its key back through uKey.
 * DBAdjustmentN runs a second set of version-gated DDL and data steps on the session's own
 * SqlConnection and transaction, and finishes by logging an ENVDBUpdates row. Stored procedures
 * come from .sql resources embedded in the assembly holding RetisDAL; each is optionally dropped,
 * then created and granted to PUBLIC. ArchiveFinder maps between linear record positions and
 * physical indices of a ring-buffer archive, using a negative starting record as the ring offset.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ENVIS.DAL;
using ENVIS.Model;
using static ENVIS.Model.UniDataStore;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Communication;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using Microsoft.Data.SqlClient;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Each block runs only when DB is below its threshold, and the blocks are in ascending
        /// order, so a database several versions behind gets every later step in turn; isNew skips
        /// all of them. Any failure surfaces as an exception rather than as a false result, and the
        /// ENVDBUpdates row is written only after every applicable step has succeeded.
        /// </summary>
        private bool DBAdjustmentN(Version DB, int dbKey, bool isNew, bool isDataCol, Guid userID, Session ses, StringBuilder sb)
        {
            var ok = true;
            // Runs first, for new and existing databases alike, ahead of the statements below that
            // reference ENVUser, ENVGroup and ENVRole.
            UniDataStoreDB.InitUserGroupsTables(ses, isDataCol);
            var cn = ses.Connection as SqlConnection;
            // SqlClient rejects a command on a connection with a pending local transaction unless
            // that transaction is passed in, so every SqlCommand below receives tr.
            var tr = UniDataStoreDB.GetTransaction(ses);
            if(!isNew)
            {
                // new Version(1, 1) leaves Build and Revision undefined, and undefined parts
                // compare lower, so 1.0.9 is below it but 1.1.0 is not. Every CREATE and ALTER is
                // wrapped in an OBJECT_ID or INFORMATION_SCHEMA check, so re-running on a partly
                // upgraded database does not fail.
                if (DB < new Version(1, 1))
                {
                    //1.1.0
                    using (var command = new SqlCommand(
@"IF OBJECT_ID('dbo.ENVDevLogFLink', 'U') IS NULL CREATE TABLE dbo.[ENVDevLogFLink](
	FileId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevLogFile](Id),
	RowTime datetime2 NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevLog](Time) ON DELETE CASCADE)

IF OBJECT_ID('dbo.ENVDBUpdates', 'U') IS NULL CREATE TABLE dbo.[ENVDBUpdates](
	[Time] datetime2 NOT NULL PRIMARY KEY,
	[Build] int NOT NULL,
	[Major] int NOT NULL,
	[Minor] int NOT NULL,
	[Revision] int NOT NULL,
	[UserId] uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE,
	[Software] int NOT NULL FOREIGN KEY REFERENCES dbo.[DatabaseUpdates]([key]) ON DELETE CASCADE)
IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVDevLog' AND COLUMN_NAME = 'Severity' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVDevLog ADD Severity tinyint NULL;
IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVDevLog' AND COLUMN_NAME = 'Priority' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVDevLog ADD Priority tinyint NULL;",
                        cn, tr))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                if (DB < new Version(1, 1, 1))
                {
                    //1.1.1
                    var dal = Assembly.GetAssembly(typeof(RetisDAL));
                    // The non-short-circuit & makes each of the six scripts run even after one
                    // fails; if any of them returns false the exception aborts the method before
                    // the version row is written.
                    if (!(ok
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_ClearArcSMPLogByIdentityAndDR", true)
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_ClearArcSMPPQEventByIdentityAndDR", true)
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_ClearArcSMProfileByIdentity", true)
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_ClearArcSMYByIdentity", true)
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_ClearGraphsByIdentity", true)
                        & executeSPScriptFromDalAssembly(dal, ses, "DAL_SP_RemoveRecByTime", true)))
                        throw new Exception("Error in executeSPScriptFromDalAssembly");
                }

                if (DB < new Version(1, 1, 2))
                {
                    // ENVDevZakazky is created before the ENVDevLog column whose foreign key
                    // references ENVDevZakazky(Id).
                    using (var command = new SqlCommand(
@"IF OBJECT_ID('dbo.ENVDevOrg', 'U') IS NULL CREATE TABLE dbo.[ENVDevOrg](Id int NOT NULL PRIMARY KEY, Firma nvarchar(255) NOT NULL)
IF OBJECT_ID('dbo.ENVDevZakazky', 'U') IS NULL CREATE TABLE dbo.[ENVDevZakazky](Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, CisloZakazky nvarchar(15) NOT NULL, OrgId int NOT NULL)
IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVDevLog' AND COLUMN_NAME = 'ZakazkyId' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVDevLog ADD ZakazkyId int NULL FOREIGN KEY REFERENCES dbo.[ENVDevZakazky](Id)",
                        cn, tr))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                if (DB < new Version(1, 2, 0))
                {
                    // The whole ENVUser ALTER is guarded only by the LastLogin column: if
                    // LastLogin exists, all twelve added columns are treated as present and none
                    // is added.
                    using (var command = new SqlCommand(
@"IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVUser' AND COLUMN_NAME = 'LastLogin' AND TABLE_SCHEMA='dbo')
ALTER TABLE dbo.ENVUser ADD Email nvarchar(320) NULL,
EmailVerified datetime2 NULL,
Phone nvarchar(20) NULL,
PhoneVerified datetime2 NULL,
Name nvarchar(256) NULL,
Web nvarchar(256) NULL,
Address nvarchar(512) NULL,
Registered datetime2 NULL,
UpdateCredentials datetime2 NULL,
LastLogin datetime2(7) NULL,
Status tinyint NULL,
Root uniqueidentifier NULL FOREIGN KEY REFERENCES ENVGroup(Id)
IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVPermissionRelation' AND COLUMN_NAME = 'Deny' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVPermissionRelation ADD [Deny] bit NOT NULL DEFAULT 0
IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVDevLog' AND COLUMN_NAME = 'SessionId' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVDevLog ADD SessionId uniqueidentifier NULL, SubId uniqueidentifier NULL
",
                        cn, tr))
                    {
                        command.ExecuteNonQuery();
                    }

                    // The UI culture is switched to invariant while the permission script is
                    // built, so Permission values read during building see invariant settings;
                    // finally restores the caller's culture even if building throws.
                    var culture = Thread.CurrentThread.CurrentUICulture;
                    string createPermission = null;
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                        // The script first ensures the ADMIN role with id @r, then appends one
                        // guarded pair of statements per permission, joined with CRLF.
                        createPermission = @"IF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Id=@r) INSERT INTO dbo.ENVRole(Id,Name) VALUES(@r, 'ADMIN')
" + string.Join("\r\n", Permission.All.Select(a => BuildPermissionScriptAlt(a)));
                    }
                    finally { Thread.CurrentThread.CurrentUICulture = culture; }
                    // Each user without a Root gets a new group named after their login. The table
                    // variable keeps the newid() per user so all statements use the same id.
                    // Example: a user in groups G1 and G2 gets root group R, tree rows (R,G1) and
                    // (R,G2), and one relation (R, user, admin) in place of the old ones.
                    using (var command = new SqlCommand(
createPermission + @"
DECLARE @t TABLE(UserID uniqueidentifier, Login nvarchar(128), RootID uniqueidentifier)
INSERT INTO @t SELECT Id,Login,newid() FROM dbo.ENVUser WHERE Root is null
INSERT INTO dbo.ENVGroup(Id,Name) SELECT RootID,Login FROM @t
UPDATE u SET u.Root=t.RootID FROM dbo.ENVUser u JOIN @t t ON u.Id = t.UserID
INSERT INTO dbo.ENVGroupTree(ParentId,ChildId) SELECT RootID,GroupId FROM dbo.ENVUserRelation u JOIN @t t ON u.UserId=t.UserID
DELETE dbo.ENVUserRelation WHERE UserId IN (SELECT UserID FROM @t)
INSERT INTO dbo.ENVUserRelation(GroupId,UserId,RoleId) SELECT RootID,UserId,@r FROM @t",
                        cn, tr))
                    {
                        // One @r value serves the role insert, the permission relations and the
                        // new user relations, so all of them bind to RoleAdminId.
                        command.Parameters.Add("@r", System.Data.SqlDbType.UniqueIdentifier).Value = UniDataStore.RoleAdminId;
                        command.ExecuteNonQuery();
                    }
                }
            }

            // Runs for new and upgraded databases and records the version the code expects, not
            // the one found. Software carries dbKey, which the foreign key requires to be an
            // existing DatabaseUpdates key.
            var current = UniDataStoreDB.CurrentVersion;
            using (var command = new SqlCommand(
                "INSERT INTO dbo.ENVDBUpdates(Time,Major,Minor,Build,Revision,UserId,Software) VALUES(SYSUTCDATETIME(),@maj,@min,@b,@r,@u,@s)",
                cn, tr))
            {
                command.Parameters.Add("@maj", System.Data.SqlDbType.Int).Value = current.Major;
                command.Parameters.Add("@min", System.Data.SqlDbType.Int).Value = current.Minor;
                command.Parameters.Add("@b", System.Data.SqlDbType.Int).Value = current.Build;
                command.Parameters.Add("@r", System.Data.SqlDbType.Int).Value = current.Revision;
                // The cast to object gives the conditional a common type with DBNull; Guid.Empty
                // is stored as NULL.
                command.Parameters.Add("@u", System.Data.SqlDbType.UniqueIdentifier).Value = userID == Guid.Empty ? DBNull.Value : (object)userID;
                command.Parameters.Add("@s", System.Data.SqlDbType.Int).Value = dbKey;
                command.ExecuteNonQuery();
            }
            return ok;
        }

        /// <summary>
        /// Sequence: schema and data adjustments, then AddDelCas, then a new DatabaseUpdates row
        /// whose key is returned in uKey. When adjustment fails, neither AddDelCas nor the save
        /// runs and uKey keeps its value.
        /// </summary>
        private bool DBAdjustmentChk(Session ses, ShowError d, string server, string database, string userId, string password, bool isDataCol, Version DBVersion, StringBuilder sb, ref int uKey)
        {
            var ok = DBAdjustment(DBVersion, server, database, userId, password, isDataCol, ses, sb, d);
            if (ok)
            {
                AddDelCas(ses, sb);
                //save DB version
                try
                {
                    // Records the version of the executing assembly together with local, not UTC,
                    // time.
                    var dbv = new DatabaseUpdates(Assembly.GetExecutingAssembly().GetName().Version, DateTime.Now, ses);
                    dbv.Save();
                    uKey = dbv.key;
                }
                catch (Exception e)
                {
                    if( e.InnerException is SqlException sqle)
                    {
                        // SQL Server errors 229 and 230 are permission-denied errors on an object
                        // or a column; a user who cannot write the version row still gets a
                        // successful result, with uKey unchanged. Other SQL errors are rethrown.
                        if (sqle.Number == 229 || sqle.Number == 230)
                            return ok;
                        throw;
                    }
                }
            }
            return ok;
        }
        private bool DBAdjustment(Version DB, string server, string database, string userId, string password, bool isDataCol,
            Session ses, StringBuilder sb, ShowError d)
        {
            var sw = new Stopwatch();

            // On a procedure failure the ShowError callback is told UpdateProceduresFailed and
            // false is returned, so DBAdjustmentChk skips AddDelCas and the version save.
            var ok = DB < new Version(2, 2, 0, 12758) ? RunAllSQLScripts(ses) : true;
            if (!ok)
            {
                ok = d(DBError.UpdateProceduresFailed, null);
                return false;
            }

            if (DB < new Version(1, 0, 0, 3614))
            {
                // The RetisDAL step opens its own connection from the credentials; the oscillogram
                // and trend rows are then rebuilt through the session.
                RetisDAL.Prizpusobeni3614(server, database, userId, password);
                ConvertAllPQOscilograms(ses);
                ConvertAllPQTrends(ses);
            }

            if (DB < new Version(1, 1, 0, 4972))
            {
                // The session-side rescaling runs only when the RetisDAL step reports true.
                if (RetisDAL.Prizpusobeni4972(server, database, userId, password))
                    Prizpusobeni4972(ses);
            }



            // added 1.9.18.10683
            if (DB < new Version(1, 9, 18, 10683))
            {
                // Each ChangeColumn call catches and logs its own error, so one failing column
                // does not stop the remaining ones.
                ChangeColumn(ses, "SmpMeasNameDB", "measName", "nvarchar(128)");
                ChangeColumn(ses, "SmpMeasNameDB", "UserName", "nvarchar(128)");
                ChangeColumn(ses, "SmpObjectDB", "objekt", "nvarchar(128)");
                ChangeColumn(ses, "SmpObjectDB", "UserName", "nvarchar(128)");

            }

            sw.Stop();
            sb.AppendLine(" - DBAdjustment in " + sw.Elapsed.ToString());

            return ok;
        }

        /// <summary>
        /// Does nothing when the table is absent from the dbo schema. Errors are logged and not
        /// rethrown, so the caller cannot tell whether the column changed.
        /// </summary>
        private void ChangeColumn(Session ses, string table, string column, string type)
        {
            try
            {
                ses.ExecuteNonQuery("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'"
                    + table + "' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.[" + table + "] ALTER COLUMN [" + column + "] " + type + ";");
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }
        /// <summary>
        /// Creates only those embedded procedures that do not yet exist in dbo (sysobjects uid 1),
        /// without dropping anything. Returns false when any script failed or the query threw.
        /// </summary>
        private bool testSqlDatabaseSP(Session s)
        {
            try
            {
                bool ok = true;

                var Selec = s.ExecuteQuery("SELECT name FROM sysobjects WHERE type = 'P' and uid=1 and name like 'DAL_SP_%'");

                HashSet<string> names = new HashSet<string>();

                foreach (SelectStatementResultRow row in Selec.ResultSet[0].Rows)
                {
                    names.Add((string)row.Values[0]);
                }

                var dal = Assembly.GetAssembly(typeof(RetisDAL));
                foreach (var rn in dal.GetManifestResourceNames())//fill methodName
                {//ENVIS.DAL.StoredProcedures.DAL_SP_AllModuleByInstrIdentify.sql
                    if (rn.EndsWith(".sql"))
                    {
                        var ii = rn.IndexOf("DAL_SP_");
                        if (ii < 0) continue;
                        // Strips everything before DAL_SP_ and the four-character .sql suffix.
                        // Example: "A.B.DAL_SP_Foo.sql" has length 18 and ii = 4, so 18 − 4 − 4 =
                        // 10 characters give "DAL_SP_Foo".
                        var spName = rn.Substring(ii, rn.Length - ii - 4);
                        if (names.Contains(spName)) continue;
                        ok &= executeSPScriptFromDalAssembly(dal, s, rn, spName, false);
                    }
                }

                return ok;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Same enumeration as testSqlDatabaseSP, but every script is dropped and recreated; &amp;=
        /// keeps going after a failure so each script gets its turn.
        /// </summary>
        private bool RunAllSQLScripts(Session s)
        {
            try
            {
                bool ok = true;
                var dal = Assembly.GetAssembly(typeof(RetisDAL));
                foreach (var rn in dal.GetManifestResourceNames())//fill methodName
                {//ENVIS.DAL.StoredProcedures.DAL_SP_AllModuleByInstrIdentify.sql
                    if (rn.EndsWith(".sql"))
                    {
                        var ii = rn.IndexOf("DAL_SP_");
                        if (ii < 0) continue;
                        var spName = rn.Substring(ii, rn.Length - ii - 4);
                        ok &= executeSPScriptFromDalAssembly(dal, s, rn, spName, true);
                    }
                }
                return ok;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }
        }

        private bool executeSPScriptFromDalAssembly(Assembly dal, Session s, string spName, bool dropExist)
        {
            // Builds the resource name from the procedure name, e.g.
            // "ENVIS.DAL.StoredProcedures.<spName>.sql".
            return executeSPScriptFromDalAssembly(dal, s, "ENVIS.DAL.StoredProcedures." + spName + ".sql", spName, dropExist);
        }
        private bool executeSPScriptFromDalAssembly(Assembly dal, Session s, string rName, string spName, bool dropExist)
        {
            try
            {
                // GetManifestResourceStream returns null for an unknown resource name;
                // StreamReader then throws, and the catch turns that into false.
                using (Stream fstrm = dal.GetManifestResourceStream(rName))
                    using (StreamReader srdr = new StreamReader(fstrm, Encoding.Default))
                    {
                        string sql = srdr.ReadToEnd();
                        // The drop goes in its own batch because SQL Server requires CREATE
                        // PROCEDURE to be the first statement in a batch, and the script itself is
                        // sent as one batch.
                        if(dropExist)
                            s.ExecuteNonQuery(
"IF EXISTS (SELECT 1 FROM sysobjects WHERE type = 'P' AND uid=1 AND name = '"+spName+
@"') DROP Procedure dbo."+ spName);
                        s.ExecuteNonQuery(sql);
                        // The grant must follow creation, since the procedure has to exist before
                        // permissions can be set on it.
                        s.ExecuteNonQuery("GRANT EXECUTE ON dbo." + spName + " TO PUBLIC");
                    }
                return true;
            }
            catch (Exception e)
            {
                log.Error(string.Format("executeSPScriptFromDalAssembly failed: {0}", spName), e);
            }
            return false;
        }

        private void DeleteUnusedConfigData(Session s)
        {
            try
            {
                // Deletes each UniConfigBin row that no UniConfig row references through Data or
                // Description. It is skipped when the table does not exist, and errors are only
                // logged.
                s.ExecuteNonQuery("IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'UniConfigBin' AND TABLE_SCHEMA='dbo') " +
                    "DELETE FROM dbo.[UniConfigBin] WHERE " +
                    "(SELECT COUNT(1) FROM dbo.[UniConfig] WHERE [UniConfigBin].Id = [UniConfig].Data or [UniConfigBin].Id = [UniConfig].Description) = 0;");
            }
            catch (Exception e)
            {
                log.Error("Can't delete unused config data", e);
            }
        }

        private void Prizpusobeni4972(Session s)
        {
            double kor = 0.004361505502700805;
            // Replaces every extreme with its square root times kor, e.g. 4 becomes 2·kor. The
            // invariant culture keeps '.' as the decimal separator in the SQL literal. Running it
            // twice would apply it twice, so the caller gates it on version.
            s.ExecuteNonQuery("UPDATE dbo.SmpArchivePQEventDB SET extreme = SQRT(extreme) * " + kor.ToString(CultureInfo.InvariantCulture));
        }

        private static void ConvertAllPQOscilograms(Session session)
        {
            var oscilograms = new XPCollection<SmpArchivePqOscilogramDB>(session);
            var combiner = new PQOscilogramCombiner();
            SmpArchivePqOscilogramDB combined;
            // The loop always reads element 0 and relies on Delete taking that object out of the
            // collection, so Count falls to zero.
            while (oscilograms.Count > 0)
            {
                combined = combiner.Add(oscilograms[0]);
                oscilograms[0].Delete();
                if (combined != null)
                    Add(combined);
            }
            // A final call with null gives the combiner a chance to return one last combined
            // record still held after the last input.
            combined = combiner.Add((SmpArchivePqOscilogramDB)null);
            if (combined != null)
                Add(combined);
        }

        private static void ConvertAllPQTrends(Session session)
        {
            // Same drain-and-combine pattern as ConvertAllPQOscilograms, applied to PQ event trend
            // records.
            var trends = new XPCollection<SmpArchivePqEventTrendArchiveDB>(session);
            var combiner = new PQTrendCombiner();
            SmpArchivePqEventTrendArchiveDB combined;
            while (trends.Count > 0)
            {
                combined = combiner.Add(trends[0]);
                trends[0].Delete();
                if (combined != null)
                    Add(combined);
            }
            combined = combiner.Add((SmpArchivePqEventTrendArchiveDB)null);
            if (combined != null)
                Add(combined);
        }

        /// <summary>
        /// Save failures are logged at Debug level and not rethrown, so conversion carries on with
        /// the next record.
        /// </summary>
        private static void Add(QuadetorStructure data)
        {
            try
            {
                data.Save();
            }
            catch (Exception e)
            {
                log.Debug(string.Format("Can't save to DB: {0}", data), e);
            }
        }

        private static bool CheckTables()
        {
            var session = DataLayerHelper.DALSession;
            // Returns false at the first failing type. UniArchiveBinPack and DState are listed in
            // DBTables but are not checked here.
            foreach (var type in DBTables)
            {
                if (type != typeof(UniArchiveBinPack) && type != typeof(DState) && !CheckTable(type, session))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Loads at most one row. An empty table gets UpdateSchema for that type alone. Otherwise,
        /// reading rows[0] forces an object load, which throws SchemaCorrectionNeededException when
        /// the stored schema does not match the class; that case returns false without logging.
        /// </summary>
        public static bool CheckTable(Type typ, Session s)
        {
            try
            {
                XPCollection rows = new XPCollection(s, s.GetClassInfo(typ));
                rows.TopReturnedObjects = 1;
                if (rows.Count == 0)
                    s.UpdateSchema(new Type[] { typ });
                else
                    _ = rows[0];
                return true;
            }
            catch (DevExpress.Xpo.DB.Exceptions.SchemaCorrectionNeededException)
            {
                return false;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
        }

        public static bool DropDatabase(string serverName, string databaseName, string user, string password)
        {
            return RetisDAL.DropDatabase(serverName, databaseName, user, password);
        }

        /// <summary>
        /// Shared instance created once with the static fields; log below is shared by all static
        /// and instance members.
        /// </summary>
        public static readonly ServiceBll serviceBll = new ServiceBll();

        protected static readonly ILog log = LogManager.GetLogger(typeof(ServiceBll));
        static DateTime LastTimeOfCreatingSession = DateTime.Now;
        static object LockSession = new object();

        /// <summary>
        /// Persistent types checked one by one in CheckTables, in this order.
        /// </summary>
        public static Type[] DBTables = new Type[]{
            typeof(SmpOutputConfigUdalostDB),
            typeof(SmpOutputConfigVystupDB),
            typeof(SmpInputConfigDB),
            typeof(SmpOutputConfigDB),
            typeof(SmpArcConfigDB),
            typeof(SmpConfigDB),
            typeof(SmpElectricityMeterConfigDB),
            typeof(SmpInstallConfigDB),
            typeof(SmpPQSettingsDB),
            typeof(NovPCTypeDB),
            typeof(SmpConfigsDB),
            typeof(SmpObjectDB),
            typeof(SmpDeviceUrl),
            typeof(InstrumentProfile),
            typeof(SmpIdentifyDB),
            typeof(SmpMeasNameDB),
            typeof(GrafInfo),
            typeof(CurveData),
            typeof(SmpArchiveMainfDB),
            typeof(SmpArchiveMainFiDB),
            typeof(SmpArchiveMainFlickerDB),
            typeof(SmpArchiveMainIDB),
            typeof(SmpArchiveMainPDB),
            typeof(SmpArchiveMainTHDDB),
            typeof(SmpArchiveMainUDB),
            typeof(SmpArchiveMainAdditionalDB),
            typeof(SmpArchiveMainDB),
            typeof(SmpArchiveJaltaroDB),
            typeof(SmpArchiveLogDB),
            typeof(SmpArchivePQEventDB),
            typeof(SmpArchivePQMainDB),
            typeof(SmpArchiveMainDCDB),
            typeof(SmpArchiveMainDCMMDB),
            typeof(SIMONSetDB),
            typeof(SIMONArchiveMainDB),
            typeof(SmpArchiveSMProfileRecDB),
            typeof(SmpArchivePmaxDB),
            typeof(SmpArchivePqOscilogramDB),
            typeof(SmpArchivePqEventTrendArchiveDB),
            typeof(SmpArchiveHDODB),
            typeof(SmpArchiveRawDataDB),
            typeof(SmyzStatusDB),
            typeof(SmyzConfigDB),
            typeof(SmyzArchiveDataDB),
            typeof(SmyzJaltaroActDataDB),
            typeof(SmlmnConfigDB),
            typeof(SmlmnAllActDataDB),
            typeof(PA33ArchivedActDataDB),
            typeof(PA33ConfigDB),
            typeof(NRCConfigDB),
            typeof(NRCstatusDB),
            typeof(SMCConfigDB),
            typeof(SMCActDataDB),

            typeof(NovConfigDB),
            typeof(NovStateDB),
            typeof(QUADETOR.Structures.Novar.NovState.NovarPhase),

            typeof(DatabaseUpdates),
            typeof(DevExpress.Xpo.XPObjectType),

            typeof(TIOconfig),
            typeof(Multiplier),
            typeof(QUADETOR.Lib.ArchiveDefinition),
            typeof(UniArchiveBinPack),
            typeof(UniArchiveDefinition),
            typeof(UniConfig),
            typeof(UniConfigBin),
            typeof(VirtualArch),
            typeof(DState),
            typeof(ENVISSettings),
            typeof(ENVISStatus),
            typeof(UniStatus),
            typeof(UniStatusBin),
            typeof(UniTicket)
        };

        /// <summary>
        /// Pairs a measured duration with the local time at which the struct was created.
        /// </summary>
        public struct MaxTimes
        {
            public TimeSpan Duration;
            public DateTime Time;
            public MaxTimes(TimeSpan duration)
            {
                this.Duration = duration; Time = DateTime.Now;
            }

            public static int CompByDuration(MaxTimes a, MaxTimes b)
            {
                // Compares b with a, so sorting with it puts the longest duration first, e.g. 5 s
                // before 2 s.
                return b.Duration.CompareTo(a.Duration);
            }

            public override string ToString()
            {
                return Time.ToString() + "   " + Duration.ToString();
            }
        }

        public partial class ArchiveFinder
        {
            public DateTime FrstRecTime;
            public int FrstRecIndex;
            public bool FrstRecDefine;
            public bool CantFindFrst;
            public bool FindingFrst;
            public bool isCycling;

            /// <summary>
            /// Holds the linear position; the CurRec property converts it to a physical index
            /// through TransformRec.
            /// </summary>
            private int _CurRec;
            public int CurRec
            {
                get { return TransformRec(_CurRec); }
            }
            public int Offset;
            public int CurNumberOfRec;

            private int _MinIndex;
            public int MinIndex
            {
                get { return TransformRec(_MinIndex); }
            }

            private int _MaxIndex;
            public int MaxIndex
            {
                get { return TransformRec(_MaxIndex); }
            }

            public int MaxRec;
            public DateTime CurRecTime;
            public DateTime MaxRecTime;

            public DateTime FindTime;
            public bool ErrorTime;

            public float Perioda;
            public float ActPerioda;
            public int PocetPokusu;

            public int DeviceAddress2;
            public int ArchiveType;
            public AbstractChannel Channel;

            public bool IsUniversal;
            EncryptionManager encryptM;

            /// <summary>
            /// A negative CurRec marks a full, cycling archive: it becomes Offset and the current
            /// record becomes the last linear slot. Example: MaxRec 100 and CurRec −30 give Offset
            /// −30, CurRec 69 and MinIndex 70, so linear 0..99 maps to physical 70..99 then 0..69.
            /// </summary>
            public ArchiveFinder(float Perioda, int MaxRec, int CurRec, int DeviceAdr, AbstractChannel cm, int ArchiveType, bool UNI, EncryptionManager encryptM)
            {
                this.IsUniversal = UNI;
                this.DeviceAddress2 = DeviceAdr;
                this.ArchiveType = ArchiveType;
                this.Channel = cm;
                this.encryptM = encryptM;
                FrstRecDefine = false;
                CantFindFrst = false;
                FindingFrst = false;
                FrstRecIndex = 0;
                FrstRecTime = new DateTime(2001, 1, 2);
                this.Perioda = Perioda;
                this.ActPerioda = Perioda;
                this.MaxRec = MaxRec;
                _MinIndex = 0;
                _MaxIndex = MaxRec - 1;

                if (CurRec < 0)
                {
                    isCycling = true;
                    CurNumberOfRec = MaxRec;
                    Offset = CurRec;
                    _CurRec = MaxRec - 1;
                }
                else
                {
                    CurNumberOfRec = CurRec;
                    isCycling = false;
                    _CurRec = CurRec;
                }
            }
            /// <summary>
            /// Same as the first constructor except that IsUniversal keeps its default false.
            /// </summary>
            public ArchiveFinder(float Perioda, int MaxRec, int CurRec, int DeviceAdr, AbstractChannel cm, int ArchiveType, EncryptionManager encryptM)
            {
                this.DeviceAddress2 = DeviceAdr;
                this.ArchiveType = ArchiveType;
                this.Channel = cm;
                this.encryptM = encryptM;
                FrstRecDefine = false;
                CantFindFrst = false;
                FindingFrst = false;
                FrstRecIndex = 0;
                FrstRecTime = new DateTime(2001, 1, 2);
                this.Perioda = Perioda;
                this.ActPerioda = Perioda;
                this.MaxRec = MaxRec;
                _MinIndex = 0;
                _MaxIndex = MaxRec - 1;

                if (CurRec < 0)
                {
                    isCycling = true;
                    CurNumberOfRec = MaxRec;
                    Offset = CurRec;
                    _CurRec = MaxRec - 1;
                }
                else
                {
                    CurNumberOfRec = CurRec;
                    isCycling = false;
                    _CurRec = CurRec;
                }
            }

            /// <summary>
            /// Linear to physical. Adding one MaxRec brings the index back into range only when
            /// −MaxRec ≤ Offset; with a non-cycling archive the index passes through unchanged.
            /// </summary>
            public int TransformRec(int rec)
            {
                if (isCycling)
                {
                    rec += Offset;
                    if (rec < 0)
                        rec = MaxRec + rec;
                }
                return rec;
            }

            /// <summary>
            /// Inverse of TransformRec. Example with MaxRec 100 and Offset −30: physical 70 becomes
            /// 100, which wraps to linear 0.
            /// </summary>
            public int TransformRecToLinear(int rec)
            {
                if (isCycling)
                {
                    rec -= Offset;
                    if (rec >= MaxRec)
                        rec -= MaxRec;
                }
                return rec;
            }

            /// <summary>
            /// A cycling archive wraps from MaxRec − 1 to 0. A non-cycling one returns MaxRec, one
            /// past the last valid index, once rec reaches the end.
            /// </summary>
            public int GetNextRec(int rec)
            {
                if (isCycling)
                {
                    rec++;
                    if (rec > MaxRec - 1)
                        rec = 0;
                    return rec;
                }
                else
                {
                    if (rec >= MaxRec - 1)
                        return MaxRec;
                    else
                        return rec + 1;
                }
            }

            /// <summary>
            /// A cycling archive wraps from 0 to MaxRec − 1; a non-cycling one stays clamped at 0.
            /// </summary>
            public int GetPreviousRec(int rec)
            {
                if (isCycling)
                {
                    rec--;
                    if (rec < 0)
                        rec = MaxRec - 1;
                    return rec;
                }
                else
                {
                    if (rec <= 0)
                        return 0;
                    else
                        return rec - 1;
                }
            }
        }

        internal static string BuildPermissionScript(Permission p)
        {
            var descr = p.Description;
            if (descr == null)
                descr = "NULL";
            else
                descr = "'" + descr.Replace("'", "''") + "'";

            return string.Format(
@"IF NOT EXISTS (SELECT 1 FROM dbo.ENVPermission WHERE Id='{0}') INSERT INTO dbo.ENVPermission(Id,Name,Note) VALUES('{1}','{2}',{3})
IF NOT EXISTS (SELECT 1 FROM dbo.ENVPermissionRelation WHERE PermissionId='{4}' and RoleId=@r) INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId) VALUES('{5}',@r)", p.Id, p.Id, p.Name?.Replace("'", "''"), descr, p.Id, p.Id);
        }

        /// <summary>
        /// Produces the same script as BuildPermissionScript; DBAdjustmentN uses it for every entry
        /// in Permission.All.
        /// </summary>
        internal static string BuildPermissionScriptAlt(Permission p)
        {
            var descr = p.Description;
            if (descr == null)
                descr = "NULL";
            else
                descr = "'" + descr.Replace("'", "''") + "'";

            return string.Format(
@"IF NOT EXISTS (SELECT 1 FROM dbo.ENVPermission WHERE Id='{0}') INSERT INTO dbo.ENVPermission(Id,Name,Note) VALUES('{1}','{2}',{3})
IF NOT EXISTS (SELECT 1 FROM dbo.ENVPermissionRelation WHERE PermissionId='{4}' and RoleId=@r) INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId) VALUES('{5}',@r)", p.Id, p.Id, p.Name?.Replace("'", "''"), descr, p.Id, p.Id);
        }
    }
}
