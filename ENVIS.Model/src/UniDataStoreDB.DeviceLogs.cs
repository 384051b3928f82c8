/*
 * Stores and reads device log rows in SQL Server. The write methods insert log entries, attached
 * files and extra file-to-row links. GetDeviceLogs runs one multi-result batch and builds
 * DeviceLogRow objects with their users, devices, files and orders. The write methods share one
 * retry pattern: on SQL error 208 (invalid object name) they call InitUserGroupsTables once and
 * repeat the statement, while the read methods return null on that error. Files are tied to log
 * rows only by row time, so the time that SaveDeviceLog returns is the key that SaveDeviceLogFile
 * and SaveDeviceLogFileLink take. The field lt, shared across calls, holds the last time the live
 * SaveDeviceLog returned.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;
using QUADETOR.Structures;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace ENVIS.Model {
    public partial class UniDataStoreDB : UniDataStore {
        /// <summary>
        /// Saves device log. Returns time of row, which is always later than the previously returned time.
        /// Creates the tables if they do not exist.
        /// </summary>
        public DateTime SaveDeviceLog(Guid device, Guid user, string txt, byte severity, byte priority, Session session) {
            // The command runs on the connection and transaction obtained for the session, so the
            // insert belongs to whatever transaction that session uses.
            GetConnectionAndTransaction(session, out var cn, out var trn);
            bool l = true;
            DateTime ret;
            while (true) {
                try {
                    using SqlCommand c = new(@"DECLARE @t datetime2 = SYSUTCDATETIME();IF @t<=@lt SET @t=DATEADD(MICROSECOND, 1, @lt);INSERT INTO dbo.ENVDevLog(Time,DeviceId,Text,UserId,Online,Severity,Priority) VALUES(@t,@d,@s,@u,1,@sv,@pt);SELECT @t", cn, trn);
                    // The batch takes the server UTC time, and if that is not later than lt it
                    // uses lt plus one microsecond. Example: lt 10:00:00.1234560 and server time
                    // 10:00:00.1234550 give 10:00:00.1234570.
                    c.Parameters.Add("@d", SqlDbType.UniqueIdentifier).Value = device;
                    c.Parameters.Add("@s", SqlDbType.NVarChar, 1000).Value = GetSQL(txt);
                    c.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
                    c.Parameters.Add("@lt", SqlDbType.DateTime2).Value = lt;
                    // Zero is stored as NULL, and GetDeviceLogs reads NULL back as 0.
                    c.Parameters.Add("@sv", SqlDbType.TinyInt).Value = severity == 0 ? DBNull.Value : severity;
                    c.Parameters.Add("@pt", SqlDbType.TinyInt).Value = priority == 0 ? DBNull.Value : priority;
                    // Storing the result in lt makes the next call's time later than this one.
                    ret = lt = (DateTime)c.ExecuteScalar();
                    break;
                }
                catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
                catch (SqlException ex) when (ex.Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
            }
            return ret;
        }

        /// <summary>
        /// This method inserts log row into the given second at the first free microsecond. If the same device text is already stored in that second, nothing is inserted.
        /// </summary>
        /// <param name="alreadyStoredBy">user of the already stored row</param>
        /// <returns>storage time or time of the already stored row. DateTime.MinValue if there is no free time left in the second</returns>
        public DateTime SaveDeviceLog(Guid device, Guid user, DateTime utcTime, string txt, byte severity, byte priority, out Guid alreadyStoredBy, Session session) {
            // Stays empty unless a row with the same device and text already exists in the second.
            alreadyStoredBy = Guid.Empty;
            GetConnectionAndTransaction(session, out var cn, out var trn);
            bool l = true;
            while (true) {
                // Under an exclusive table lock, the batch first searches [utcTime, utcTime+1s)
                // for the same device and text and returns that row's user and time. Otherwise it
                // lists the second's times, each with the microsecond gap to the next. It picks
                // utcTime when no row sits at that time, else one microsecond after a row whose
                // gap exceeds one, else one after the latest row. Example: rows at .000000,
                // .000001 and .000005 give .000002.
                try {
                    using SqlCommand c = new(@"DECLARE @ux uniqueidentifier
DECLARE @nt datetime2
SELECT @nt=Time, @ux=UserId FROM dbo.ENVDevLog WITH(TABLOCKX) WHERE Time>=@f and Time<@t and Text=@s and DeviceId=@d

IF (@nt is null) BEGIN
DECLARE @tmp TABLE (t datetime2, d int)
INSERT INTO @tmp SELECT Time, DATEDIFF(MICROSECOND,TIME,LEAD(Time) OVER (ORDER BY Time)) FROM dbo.ENVDevLog WHERE Time>=@f and Time<@t ORDER BY Time

DECLARE @x int
SELECT TOP 1 @nt=t,@x=d FROM @tmp
IF (@nt is null or @nt>@f) SET @nt=@f ELSE
IF (@x>1) SET @nt=DATEADD(MICROSECOND, 1, @nt) ELSE
BEGIN
SELECT TOP 1 @nt=t FROM @tmp WHERE d>1
IF (@nt=@f) SELECT TOP 1 @nt=t FROM @tmp ORDER by t desc
SET @nt=DATEADD(MICROSECOND, 1, @nt)
END
IF (@nt<@t) INSERT INTO dbo.ENVDevLog(Time,DeviceId,Text,UserId,Online,Severity,Priority) VALUES(@nt,@d,@s,@u,0,@sv,@pt) ELSE SET @nt=null
SELECT null,@nt
END ELSE SELECT @ux,@nt", cn, trn);
                    c.Parameters.Add("@d", SqlDbType.UniqueIdentifier).Value = device;
                    c.Parameters.Add("@s", SqlDbType.NVarChar, 1000).Value = GetSQL(txt);
                    c.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
                    c.Parameters.Add("@f", SqlDbType.DateTime2).Value = utcTime;
                    // The upper bound is exclusive, so the search and the chosen time stay inside
                    // one second.
                    c.Parameters.Add("@t", SqlDbType.DateTime2).Value = utcTime.AddSeconds(1);
                    c.Parameters.Add("@sv", SqlDbType.TinyInt).Value = severity == 0 ? DBNull.Value : severity;
                    c.Parameters.Add("@pt", SqlDbType.TinyInt).Value = priority == 0 ? DBNull.Value : priority;
                    // Rows inserted here get Online 0, while the live overload writes 1.
                    using var r = c.ExecuteReader();
                    r.Read();
                    // The first column holds a user only for an already stored row. After an
                    // insert it is NULL, and alreadyStoredBy stays empty.
                    if (r[0] is Guid g) alreadyStoredBy = g;
                    // A NULL time means no microsecond was free before the end of the second, so
                    // nothing was inserted.
                    return r[1] is DateTime t ? t : DateTime.MinValue;
                }
                catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
                catch (SqlException ex) when (ex.Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
            }
        }

        /// <summary>
        /// The server generates the Id with NEWID and returns it. GetDeviceLogs finds the file only
        /// through a log row whose Time equals rowTime.
        /// </summary>
        public Guid SaveDeviceLogFile(DateTime rowTime, string name, byte[] data, Session session) {
            GetConnectionAndTransaction(session, out var cn, out var trn);
            bool l = true;
            Guid ret;
            while (true) {
                try {
                    using SqlCommand c = new("DECLARE @i uniqueidentifier = NEWID();INSERT INTO dbo.ENVDevLogFile(Id,RowTime,Data,Name) VALUES(@i,@t,@d,@s);SELECT @i", cn, trn);
                    c.Parameters.Add("@t", SqlDbType.DateTime2).Value = rowTime;
                    // Null data or name is stored as SQL NULL.
                    c.Parameters.Add("@d", SqlDbType.VarBinary).Value = GetSQL(data);
                    c.Parameters.Add("@s", SqlDbType.NVarChar, 256).Value = GetSQL(name);
                    ret = (Guid)c.ExecuteScalar();
                    break;
                }
                catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
                catch (SqlException ex) when (ex.Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
            }
            return ret;
        }

        /// <summary>
        /// Links an existing file to another log row by that row's time, so one file can appear
        /// under several rows. GetDeviceLogs combines these links with the file's own RowTime.
        /// </summary>
        public void SaveDeviceLogFileLink(DateTime rowTime, Guid fileID, Session session) {
            GetConnectionAndTransaction(session, out var cn, out var trn);
            bool l = true;
            while (true) {
                try {
                    using SqlCommand c = new("INSERT INTO dbo.ENVDevLogFLink(FileId,RowTime) VALUES(@i,@t)", cn, trn);
                    c.Parameters.Add("@t", SqlDbType.DateTime2).Value = rowTime;
                    c.Parameters.Add("@i", SqlDbType.UniqueIdentifier).Value = fileID;
                    c.ExecuteNonQuery();
                    break;
                }
                catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
                catch (SqlException ex) when (ex.Number == 208 && l) {
                    // this is needed if table does not exist. Create one. l is for insurance to not infitely loop
                    l = false;
                    InitUserGroupsTables(session, isDataColumn);
                }
            }
        }

        /// <summary>
        /// A null filter argument, or an empty user, adds no condition, and the text value "[NULL]"
        /// matches a NULL column instead. range may be a DateRange, a ReportIntervalEnum, or
        /// anything else, which means no time filter. The result is null when a table is missing or
        /// a result set does not arrive.
        /// </summary>
        public List<DeviceLogRow> GetDeviceLogs(object range, string file, string deviceName, string txt, IEnumerable<(int minSN, int maxSN)> SN, IEnumerable<(int min, int max)> Severity, IEnumerable<(int min, int max)> Priority, Guid user, string zakazkaName, Dictionary<int, Zakazka> zakazky, out bool isNewZakazka, Session session) {
            isNewZakazka = false;
            GetConnectionAndTransaction(session, out var cn, out var trn);
            try {
                // A custom interval is treated as no time filter.
                if (range is ReportIntervalEnum rie && rie == ReportIntervalEnum.Custom) range = null;
                string where = null;
                // Name, text, file and order filters use LIKE, so callers can pass patterns with %
                // and _.
                if (deviceName != null) where = deviceName == "[NULL]" ? "d.Name is null" : "d.Name like @n";
                if (txt != null) {
                    if (where != null) where += " and ";
                    where += txt == "[NULL]" ? "r.Text is null" : "r.Text like @tx";
                }
                if (user != Guid.Empty) {
                    if (where != null) where += " and ";
                    where += "UserId=@u";
                }
                if (zakazkaName != null) {
                    if (where != null) where += " and ";
                    where += zakazkaName == "[NULL]" ? "z.CisloZakazky is null" : "z.CisloZakazky like @z";
                }
                // The SN, Severity and Priority ranges are appended to the same condition through
                // the builder, and the combined text is read back.
                var wb = new WhereBuilder { where = where };
                AddIntRangesCondition(SN, "SN", ref wb);
                AddIntRangesCondition(Severity, "Severity", ref wb);
                AddIntRangesCondition(Priority, "Priority", ref wb);
                where = wb.where;
                string filesJoin = null, fileLinkJoin = null;
                // filesJoin uses the @files table variable that the filtered batch declares
                // further down. fileLinkJoin is used only by the latest-time subquery and matches
                // a file either through a link or directly by RowTime.
                if (file != null) {
                    filesJoin = "JOIN @files f ON f.RowTime=r.Time ";
                    fileLinkJoin = "LEFT JOIN dbo.ENVDevLogFLink l ON l.RowTime=r.Time JOIN dbo.ENVDevLogFile f ON f.Id=l.FileId or f.RowTime=r.Time ";
                    if (where != null) where += " and ";
                    where += "f.Name like @l";
                }
                string rangeDeclarations = null;
                // For Day, Week and Month, @t becomes the time of the latest row that passes the
                // other filters, and @f lies one period earlier. This subquery has to be built
                // before the time condition is appended, because @f and @t are declared from it.
                if (range is ReportIntervalEnum ri) {
                    rangeDeclarations = where == null ? "SELECT TOP 1 Time FROM dbo.ENVDevLog ORDER BY Time DESC" : "SELECT TOP 1 r.Time FROM dbo.ENVDevLog r JOIN dbo.ENVDevice d ON r.DeviceId=d.Id LEFT JOIN dbo.ENVDevZakazky z ON r.ZakazkyId=z.Id " + fileLinkJoin + "WHERE " + where + " ORDER BY r.Time DESC";
                    rangeDeclarations = "DECLARE @t datetime2=(" + rangeDeclarations + ");";
                    if (ri == ReportIntervalEnum.Day) rangeDeclarations += "DECLARE @f datetime2=DATEADD(DAY, -1, @t);";
                    else if (ri == ReportIntervalEnum.Week) rangeDeclarations += "DECLARE @f datetime2=DATEADD(WEEK, -1, @t);";
                    else if (ri == ReportIntervalEnum.Month) rangeDeclarations += "DECLARE @f datetime2=DATEADD(MONTH, -1, @t);";
                    else rangeDeclarations = null;
                }
                // The interval is (@f, @t]: a row exactly at @f is excluded and a row at @t is
                // included.
                if (range is QUADETOR.Types.DateRange || range is ReportIntervalEnum) {
                    if (where != null) where += " and ";
                    where += "r.Time>@f and r.Time<=@t";
                }
                // Four result sets come back in a fixed order: users, files, devices, log rows.
                // With filters, @files collects files attached directly to matching rows and files
                // reached through links. Devices and rows are then narrowed to the same
                // conditions, and to rows with a matching file when file is set.
                string com = where == null ? "SELECT Id,Login FROM dbo.ENVUser; SELECT Id,RowTime,Name FROM dbo.ENVDevLogFile UNION SELECT Id,b.RowTime,Name FROM dbo.ENVDevLogFile a JOIN dbo.ENVDevLogFLink b ON a.Id=b.FileId; SELECT Id,IdCPU,PropsType,DeviceType,SN,Data,SName,Name,Time,Archives,MAC FROM dbo.ENVDevice; SELECT Time,DeviceId,Text,UserId,Online,Severity,Priority,ZakazkyId FROM dbo.ENVDevLog ORDER BY Time ASC" : "SELECT Id,Login FROM dbo.ENVUser;\r\nDECLARE @files TABLE(Id uniqueidentifier,RowTime datetime2,Name nvarchar(256))\r\nINSERT INTO @files SELECT f.Id,RowTime,f.Name FROM dbo.ENVDevLogFile f JOIN dbo.ENVDevLog r ON f.RowTime=r.Time JOIN dbo.ENVDevice d ON r.DeviceId=d.Id LEFT JOIN dbo.ENVDevZakazky z ON r.ZakazkyId=z.Id WHERE " + where + "\r\nINSERT INTO @files SELECT f.Id,fr.RowTime,f.Name FROM dbo.ENVDevLogFile f JOIN dbo.ENVDevLogFLink fr ON f.Id=fr.FileId JOIN dbo.ENVDevLog r ON fr.RowTime=r.Time JOIN dbo.ENVDevice d ON r.DeviceId=d.Id LEFT JOIN dbo.ENVDevZakazky z ON r.ZakazkyId=z.Id WHERE " + where + "\r\nSELECT * FROM @files\r\nSELECT DISTINCT d.Id,IdCPU,PropsType,DeviceType,SN,d.Data,SName,d.Name,d.Time,Archives,MAC FROM dbo.ENVDevice d JOIN dbo.ENVDevLog r ON r.DeviceId=d.Id LEFT JOIN dbo.ENVDevZakazky z ON r.ZakazkyId=z.Id " + filesJoin + "WHERE " + where + "\r\nSELECT DISTINCT r.Time,DeviceId,Text,UserId,Online,Severity,Priority,ZakazkyId FROM dbo.ENVDevLog r JOIN dbo.ENVDevice d ON r.DeviceId=d.Id LEFT JOIN dbo.ENVDevZakazky z ON r.ZakazkyId=z.Id " + filesJoin + "WHERE " + where + " ORDER BY r.Time ASC";
                using SqlCommand c = new SqlCommand(rangeDeclarations + com, cn, trn);
                if (deviceName != null) c.Parameters.Add("@n", SqlDbType.NVarChar, 200).Value = deviceName;
                if (user != Guid.Empty) c.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
                // Only a DateRange supplies @f and @t as parameters. For report intervals the
                // batch declares them itself.
                if (range is QUADETOR.Types.DateRange dr) {
                    c.Parameters.Add("@f", SqlDbType.DateTime2).Value = dr.DateMin;
                    c.Parameters.Add("@t", SqlDbType.DateTime2).Value = dr.DateMax;
                }
                if (file != null) c.Parameters.Add("@l", SqlDbType.NVarChar, 256).Value = file;
                if (txt != null) c.Parameters.Add("@tx", SqlDbType.NVarChar, 1000).Value = txt;
                if (zakazkaName != null) c.Parameters.Add("@z", SqlDbType.NVarChar, 15).Value = zakazkaName;

                using var r = c.ExecuteReader();
                var us = new Dictionary<Guid, User>();
                while (r.Read()) {
                    Guid ui = r.GetGuid(0);
                    us.Add(ui, new User(ui, r.GetString(1)));
                }
                // A missing result set ends the read with null rather than a partial list.
                if (!r.NextResult()) return null;
                // Files are grouped by the row time they attach to, which is how each log row
                // finds its files.
                var fls = new Dictionary<DateTime, List<DeviceLogFile>>();
                while (r.Read()) {
                    DateTime t = r.GetDateTime(1);
                    if (!fls.TryGetValue(t, out var fs)) fls.Add(t, fs = new List<DeviceLogFile>());
                    fs.Add(new DeviceLogFile(r.GetGuid(0), t, r.GetString(2)));
                }
                if (!r.NextResult()) return null;
                var ds = new Dictionary<Guid, Device>();
                while (r.Read()) {
                    Guid di = r.GetGuid(0);
                    // NULL columns become Guid.Empty, -1, DateTime.MinValue or ulong.MaxValue. The
                    // bigint columns Archives and MAC are cast to ulong.
                    ds.Add(di, new Device(di, r[1] is Guid g1 ? g1 : Guid.Empty, r[2] is int n1 ? n1 : -1, r[3] is int n2 ? n2 : -1, r[4] is int n3 ? n3 : -1, r[5] as byte[], r[6] as string, r[7] as string, r[8] is DateTime t ? t : DateTime.MinValue, r[9] is long l1 ? (ulong)l1 : ulong.MaxValue, r[10] is long l2 ? (ulong)l2 : ulong.MaxValue));
                }
                if (!r.NextResult()) return null;
                var rs = new List<DeviceLogRow>();
                var newZakazky = new Dictionary<int, Zakazka>();
                while (r.Read()) {
                    // Rows whose device is not in the device result set are skipped.
                    if (ds.TryGetValue(r.GetGuid(1), out var d)) {
                        Zakazka z;
                        if (r[7] is int zi) {
                            // An order id is looked up first in the caller's dictionary and then
                            // among the placeholders made here. An unknown id gets one shared
                            // placeholder with null fields, and isNewZakazka tells the caller it
                            // is unknown.
                            if (!(zakazky is not null && zakazky.TryGetValue(zi, out z)) && !newZakazky.TryGetValue(zi, out z)) {
                                isNewZakazka = true;
                                z = new Zakazka(zi, null, null);
                                newZakazky.Add(zi, z);
                            }
                        } else z = null;

                        DateTime dt = r.GetDateTime(0);
                        string txtr = r[2] as string;
                        // A NULL Online value stays null, which keeps it apart from false.
                        bool? o = r[4] is bool b ? b : null;
                        // NULL severity and priority read as 0, matching SaveDeviceLog, which
                        // stores 0 as NULL.
                        byte sv = r[5] is byte sb ? sb : (byte)0, pt = r[6] is byte pb ? pb : (byte)0;
                        if (!us.TryGetValue(r.GetGuid(3), out var u)) u = null;
                        if (!fls.TryGetValue(dt, out var fs)) fs = null;
                        rs.Add(new DeviceLogRow(dt, d, txtr, u, fs, o, sv, pt, z));
                    }
                }
                return rs;
            }
            catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208) {
                // this is needed if table does not exist. This method needs to return unfilled value
                return null;
            }
            catch (SqlException ex) when (ex.Number == 208) {
                // this is needed if table does not exist. This method needs to return unfilled value
                return null;
            }
        }

        /// <summary>
        /// Returns each distinct device name in sorted order. A NULL name is returned as a null
        /// entry.
        /// </summary>
        public List<string> GetDevicesNames(Session session) {
            GetConnectionAndTransaction(session, out var cn, out var trn);
            try {
                var rs = new List<string>();
                using SqlCommand c = new("SELECT DISTINCT Name FROM dbo.ENVDevice order by Name", cn, trn);
                using var r = c.ExecuteReader();
                while (r.Read()) rs.Add(r[0] as string);

                return rs;
            }
            catch (SchemaCorrectionNeededException ex) when (ex.InnerException is SqlException && ((SqlException)ex.InnerException).Number == 208) {
                // this is needed if table does not exist. This method needs to return unfilled value
                return null;
            }
            catch (SqlException ex) when (ex.Number == 208) {
                // this is needed if table does not exist. This method needs to return unfilled value
                return null;
            }
        }

        /// <summary>
        /// Loads incrementally only the organizations and orders whose Id is above the last one
        /// known, adding them to the caller's dictionaries. A key already present makes Add throw.
        /// </summary>
        public (int zakazka, int org) GetZakazkyAOrganizace(int lastZakazka, int lastOrg, Dictionary<int, Zakazka> Zakazky, Dictionary<int, Organizace> Organizace, Session session) {
            GetConnectionAndTransaction(session, out var cn, out var trn);
            using SqlCommand c = new("SELECT Id,Firma FROM dbo.ENVDevOrg WHERE Id>@o order by Id;SELECT Id,CisloZakazky,OrgId FROM dbo.ENVDevZakazky WHERE Id>@z order by Id", cn, trn);
            c.Parameters.Add("@z", SqlDbType.Int).Value = lastZakazka;
            c.Parameters.Add("@o", SqlDbType.Int).Value = lastOrg;
            // If no rows arrive, the passed-in last ids come back unchanged.
            int l = lastZakazka, k = lastOrg;
            using var r = c.ExecuteReader();
            var newOrganizace = new Dictionary<int, ENVIS.Model.Organizace>();
            while (r.Read()) {
                // The Ids arrive in ascending order, so the last one read is the highest. Example:
                // lastOrg 5 and new rows 6 and 7 return 7.
                k = (int)r[0];
                Organizace.Add(k, new ENVIS.Model.Organizace(k, r[1] as string));
            }
            // Organizations are read first, so orders in this batch can resolve organizations that
            // were just loaded.
            if (r.NextResult()) {
                while (r.Read()) {
                    ENVIS.Model.Organizace o;
                    if (r[2] is int oi) {
                        // An unknown organization id gets a placeholder with a null name. It is
                        // shared by orders in this call but not added to Organizace.
                        if (!Organizace.TryGetValue(oi, out o) && !newOrganizace.TryGetValue(oi, out o)) {
                            o = new ENVIS.Model.Organizace(oi, null);
                            newOrganizace.Add(oi, o);
                        }
                    } else o = null;
                    // The order Id is tracked the same way as the organization Id and becomes the
                    // next lastZakazka.
                    l = (int)r[0];
                    Zakazky.Add(l, new Zakazka(l, r[1] as string, o));
                }
            }
            return (l, k);
        }
    }
}
