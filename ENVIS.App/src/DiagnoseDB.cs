/*
 * Dumps SQL Server metadata, table contents, row counts and per-key statistics into a
 * password-protected zip file, and can turn such a dump back into semicolon-separated text. Run
 * opens one transaction on the session's connection and calls the AddTable overloads in a fixed
 * order. The wrappers build a query and count attempts and failures, and the innermost overload
 * streams the reader's column names, type names and rows through one BinaryWriter. AddUniConfig
 * exports two related tables itself, changing part of each referenced config before writing it.
 * Each section is a tagged record stream: T name, C column names, F type names, then R rows of N
 * or V values, with E for an error message; EDMPToCSV reads it back, using the F type names to
 * decode each V value.
 */
using ENVIS.Model;
using DevExpress.Xpo;
using Microsoft.Data.SqlClient;
using System.ComponentModel;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Structures;
using Resources;
using QUADETOR.Types;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;
using log4net;
namespace ENVIS.App
{
    /// <summary>
    /// Has only static members, and all state for one dump is passed in as parameters (writer,
    /// worker, counters, connection and transaction), so separate dumps share nothing but the
    /// logger.
    /// </summary>
    class DiagnoseDB
    {
        /// <summary>
        /// Logs the exceptions caught by the counting AddTable wrapper and by AddUniConfig; errors
        /// from single configs inside AddUniConfig are written to the dump but not logged.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DiagnoseDB));

        /// <summary>
        /// Writes the dump to file, replacing any existing file. cnt returns the number of sections
        /// attempted and errCnt the number that failed. w may be null, and then no progress is
        /// reported and cancellation is never checked. The session's Connection must be an open
        /// SqlConnection, because the transaction is begun on it directly.
        /// </summary>
        public static void Run(string file, Session s, out int cnt, out int errCnt, BackgroundWorker w)
        {
            // Starts at 3 and goes up once per section through the counting overloads and twice in
            // AddUniConfig; the SIZE and SCHEMA sections use the non-counting overload and add
            // nothing.
            cnt = 3;
            errCnt = 0;
            // Running row total across all sections, used only for progress messages.
            int rows = 0;
            SqlConnection con = s.Connection as SqlConnection;
            // All queries run inside this one transaction; it is never committed, so disposing it
            // at the end rolls it back.
            using (var tr = con.BeginTransaction())
            {
                using (FileStream fs = new FileStream(file, FileMode.Create))
                {
                    // The five-byte signature is written raw before the zip stream is attached, so
                    // it can be read without the password; EDMPToCSV rejects any file whose first
                    // five bytes differ.
                    fs.Write(new byte[] { (byte)'E', (byte)'D', (byte)'M', (byte)'P', 0 }, 0, 5);
                    // The zip layer encrypts the entry with this password, and EDMPToCSV must open
                    // it with the identical string.
                    using (var zs = new ZipOutputStream(fs) { Password = "<ZIP_PASSWORD>" })
                    {
                        // Every section goes into this single entry, and EDMPToCSV reads only the
                        // first entry.
                        zs.PutNextEntry(new ZipEntry("Diagnostics.data"));
                        // UTF-8 sets how the tag chars and the length-prefixed strings are
                        // encoded; BinaryReader's default UTF-8 on the reading side matches it.
                        using (var bw = new BinaryWriter(zs, Encoding.UTF8))
                        {
                            //Info
                            AddTable(bw, w, ref rows, "INFO", con, tr, ref cnt, ref errCnt, "SELECT SUSER_NAME() AS [User],HOST_NAME() AS [Host], DB_NAME() AS DB, SERVERPROPERTY('MachineName') AS ServerName, SERVERPROPERTY('InstanceName') AS InstanceName, SERVERPROPERTY('Edition') AS Edition,SERVERPROPERTY('ProductVersion') AS ProductVersion, SERVERPROPERTY('ProductLevel') AS ProductLevel;");
                            // Lists the files of the current database as sys.database_files
                            // reports them.
                            AddTable(bw, w, ref rows, "DatabaseFiles", con, tr, ref cnt, ref errCnt, "SELECT * FROM sys.database_files");
                            // xp_fixeddrives reports the free space on each fixed drive of the
                            // server; if the call fails, the error goes into the dump as an E
                            // record instead of stopping the dump.
                            AddTable(bw, w, ref rows, "Drives", con, tr, ref cnt, ref errCnt, "EXEC master..xp_fixeddrives");
                            // Uses the non-counting overload, so an error here propagates out of
                            // Run. The batch sums allocated pages per table and row count at 8192
                            // bytes each, adds a total row, and converts the result to megabytes
                            // with two decimals; for example, 256 pages give 2,097,152 bytes and a
                            // Size of 2.00. Sorting by Size descending puts the total row first,
                            // because it is at least as large as any other row.
                            AddTable(bw, w, ref rows, "SIZE", con, tr, @"DECLARE @T TABLE(Name nvarchar(128), Rows int, Size bigint)
INSERT INTO @T
SELECT tab.Name,par.rows, SUM(alloc.total_pages)*8192 AS Velikost FROM sys.tables tab
    INNER JOIN sys.indexes ind ON tab.OBJECT_ID = ind.object_id
    INNER JOIN sys.partitions par ON ind.object_id = par.OBJECT_ID AND ind.index_id = par.index_id
    INNER JOIN sys.allocation_units alloc ON par.partition_id = alloc.container_id
GROUP BY tab.Name, par.rows
INSERT INTO @T SELECT '=====SUMA=====',SUM(Rows),SUM(Size) FROM @T
SELECT Name,Rows,CAST(size/1024.0/1024.0 AS NUMERIC(36, 2)) as Size FROM @T order by Size desc
");
                            // Column catalogue of every table and view the login can see; as with
                            // SIZE, a failure here is not counted and escapes Run.
                            AddTable(bw, w, ref rows, "SCHEMA", con, tr, "SELECT * FROM INFORMATION_SCHEMA.COLUMNS");
                            //Core
                            AddTable(bw, w, ref rows, "DatabaseUpdates", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "SmpObjectDB", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "SmpMeasNameDB", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "SmpIdentifyDB", con, tr, ref cnt, ref errCnt);
                            // Blob columns are replaced by their lengths. A reference to a missing
                            // column fails when the batch compiles, so each variant runs through
                            // EXEC and only the branch chosen by the IF EXISTS tests is compiled:
                            // both columns, Data only, or DataBuf only. If neither column exists,
                            // the last branch fails and the section records an E.
                            AddTable(bw, w, ref rows, "UniArchiveBinPack", con, tr, ref cnt, ref errCnt, @"IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'UniArchiveBinPack' AND COLUMN_NAME = 'Data')
IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'UniArchiveBinPack' AND COLUMN_NAME = 'DataBuf')
EXEC (N'SELECT datalength([Data]) as DataL, datalength([DataBuf]) as DataBufL,[keymeasName],[keyArchID],[keyTime],[ArchDef],[Count],[endTime],[Period],[TimeIndexes] FROM [UniArchiveBinPack]')
ELSE 
EXEC (N'SELECT datalength([Data]) as DataL,[keymeasName],[keyArchID],[keyTime],[ArchDef],[Count],[endTime],[Period],[TimeIndexes] FROM [UniArchiveBinPack]')
ELSE EXEC (N'SELECT datalength([DataBuf]) as DataBufL,[keymeasName],[keyArchID],[keyTime],[ArchDef],[Count],[endTime],[Period],[TimeIndexes] FROM [UniArchiveBinPack]')");
                            AddTable(bw, w, ref rows, "UniStatus", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "UniStatusBin", con, tr, ref cnt, ref errCnt);
                            // Exports only the row count and the range from the smallest From to
                            // the largest To, not the ticket rows.
                            AddTable(bw, w, ref rows, "UniTicket (Stats)", con, tr, ref cnt, ref errCnt, "SELECT Count(1) as Count, Min([From]) as Min, Max([To]) as Max FROM UniTicket");
                            // Leaves out rows whose Type equals the info value; the enum value is
                            // formatted into the SQL as an integer.
                            AddTable(bw, w, ref rows, "ENVCfg", con, tr, ref cnt, ref errCnt, string.Format("SELECT * FROM ENVCfg WHERE [Type]<>{0}", (int)EMTypEnvCfg.info));
                            AddTable(bw, w, ref rows, "ENVCfgCfg", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVCfgGroup", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVCfgUser", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVDBUpdates", con, tr, ref cnt, ref errCnt);
                            // AddTableC sections hold only a row count, under the table name plus
                            // " (Count)".
                            AddTableC(bw, w, ref rows, "ENVDevice", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevLog", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevLogFile", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevLogFLink", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevMACRange", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevOrg", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVDevZakazky", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "ENVFile", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVFileRelation", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVFilter", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVGroup", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVGroupTree", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVISSettings", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVISStatus", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVPermission", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVPermissionRelation", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "ENVRole", con, tr, ref cnt, ref errCnt);
                            // Only Id and Login are exported from the user table; its other
                            // columns are left out.
                            AddTable(bw, w, ref rows, "ENVUser", con, tr, ref cnt, ref errCnt, "SELECT Id,Login FROM ENVUser");
                            AddTable(bw, w, ref rows, "ENVUserRelation", con, tr, ref cnt, ref errCnt);
                            //MODUL 3
                            AddTable(bw, w, ref rows, "ArchiveDefinition", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "CurveData", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "DState", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "GrafInfo", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "InstrumentProfile", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "Multiplier", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "NovarPhase", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "NovConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "NovPCTypeDB", con, tr, ref cnt, ref errCnt);
                            // AddTableS sections hold, per keymeasName, the row count and the
                            // earliest and latest keyTime, under the table name plus " (Stats)"; a
                            // table without these two columns ends its section with an E.
                            AddTableS(bw, w, ref rows, "NovStateDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "NRCConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "NRCstatusDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "PA33ArchivedActDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "PA33ConfigDB", con, tr, ref cnt, ref errCnt);
                            // Per keymeasName this gives the number of packs, the summed
                            // RecordCount, the span from the first keyTime to the last endTime,
                            // and the total bytes in the Data column, without the packed data
                            // itself.
                            AddTable(bw, w, ref rows, "SIMONArchiveMainDB (Stats)", con, tr, ref cnt, ref errCnt, "SELECT keymeasName, Count(1) as Count,Sum(RecordCount) as Rows,Min(keyTime) as Min,Max(endTime) as Max,Sum(Datalength([Data])) as DataL FROM SIMONArchiveMainDB GROUP BY keymeasName");
                            AddTableC(bw, w, ref rows, "SIMONSetDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SMCActDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SMCConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmlmnAllActDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmlmnConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArcConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchiveJaltaroDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchiveHDODB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchiveLogDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainAdditionalDB", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "SmpArchiveMainDB (Stats)", con, tr, ref cnt, ref errCnt, "SELECT keymeasName, Count(1) as Count,Sum(RecordCount) as Rows,Min(keyTime) as Min,Max(endTime) as Max,Sum(Datalength([Data])) as DataL FROM SmpArchiveMainDB GROUP BY keymeasName");
                            AddTableC(bw, w, ref rows, "SmpArchiveMainDCDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainDCMMDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainfDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainFiDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainFlickerDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainIDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainPDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainTHDDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpArchiveMainUDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchivePmaxDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchivePQEventDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchivePqEventTrendArchiveDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchivePQMainDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchivePqOscilogramDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchiveRawDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmpArchiveSMProfileRecDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpConfigsDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpDeviceUrl", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpElectricityMeterConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpInputConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpInstallConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpOutputConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpOutputConfigUdalostDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpOutputConfigVystupDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmpPQSettingsDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmyzArchiveDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmyzConfigDB", con, tr, ref cnt, ref errCnt);
                            AddTableS(bw, w, ref rows, "SmyzJaltaroActDataDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "SmyzStatusDB", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "TIOconfig", con, tr, ref cnt, ref errCnt);
                            AddTableC(bw, w, ref rows, "VirtualArch", con, tr, ref cnt, ref errCnt);
                            AddTable(bw, w, ref rows, "XPObjectType", con, tr, ref cnt, ref errCnt);

                            // Runs last and adds two sections, UniConfig and UniConfigBin, whose
                            // binary configs are changed before they are written.
                            AddUniConfig(bw, w, ref rows, con, tr, ref cnt, ref errCnt);

                            // The per-row reports are throttled, so this final report makes sure
                            // the full row total is shown.
                            if (w != null)
                            {
                                w.ReportProgress(0, GlobalTR.Rows + ": " + rows.ToString());
                            }
                            // Pushes the buffered bytes into the zip stream before the nested
                            // using blocks close the writer, the zip stream and the file, in that
                            // order.
                            bw.Flush();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a per-keymeasName statistics query for Name and writes the section as Name plus "
        /// (Stats)". Name is placed inside square brackets in the SQL, so it must be a table name
        /// without a closing bracket.
        /// </summary>
        private static void AddTableS(BinaryWriter bw, BackgroundWorker w, ref int rows, string Name, SqlConnection con, SqlTransaction tr, ref int cnt, ref int errCnt)
        {
            AddTable(bw, w, ref rows, Name + " (Stats)", con, tr, ref cnt, ref errCnt, "SELECT keymeasName, Count(1) as Count,Min(keyTime) as Min,Max(keyTime) as Max FROM [" + Name + "] GROUP BY keymeasName");
        }

        /// <summary>
        /// Writes only Count(1) of table Name, as the section Name plus " (Count)"; the same
        /// bracket rule for Name applies.
        /// </summary>
        private static void AddTableC(BinaryWriter bw, BackgroundWorker w, ref int rows, string Name, SqlConnection con, SqlTransaction tr, ref int cnt, ref int errCnt)
        {
            AddTable(bw, w, ref rows, Name + " (Count)", con, tr, ref cnt, ref errCnt, "SELECT Count(1) as Count FROM [" + Name + "]");
        }

        /// <summary>
        /// Exports every column and row of table Name as a section of the same name.
        /// </summary>
        private static void AddTable(BinaryWriter bw, BackgroundWorker w, ref int rows, string Name, SqlConnection con, SqlTransaction tr, ref int cnt, ref int errCnt)
        {
            AddTable(bw, w, ref rows, Name, con, tr, ref cnt, ref errCnt, "SELECT * FROM [" + Name + "]");
        }

        /// <summary>
        /// Counts the section before running it, so a failed section counts in both cnt and errCnt.
        /// On any exception, the E record is added after whatever the inner overload had already
        /// written, which may be the T header, its C and F records and some complete rows; the next
        /// section then starts with its own T.
        /// </summary>
        private static void AddTable(BinaryWriter bw, BackgroundWorker w, ref int rows, string Name, SqlConnection con, SqlTransaction tr, ref int cnt, ref int errCnt, string cmd)
        {
            try
            {
                cnt++;
                AddTable(bw, w, ref rows, Name, con, tr, cmd);
            }
            catch (Exception ex)
            {
                errCnt++;
                bw.Write('E');
                // The E record carries only the message text from QUADETORConvert.GetExceptionMsg;
                // the full exception goes to the log.
                bw.Write(QUADETORConvert.GetExceptionMsg(ex));
                log.Error(ex);
            }
        }

        /// <summary>
        /// Writes one section in this order: T and Name, one C per column name, one F per column
        /// type name (Type.Name, such as "Int32"), then for each row an R followed by exactly one N
        /// or V per column. EDMPToCSV depends on this order, because it pairs each V with the F
        /// type at the same column position.
        /// </summary>
        private static void AddTable(BinaryWriter bw, BackgroundWorker w, ref int rows, string Name, SqlConnection con, SqlTransaction tr, string cmd)
        {
            // A pending cancellation skips the section entirely, with no T record. After a cancel,
            // every remaining call returns at once and Run finishes with a shorter file.
            if (w != null && w.CancellationPending)
            {
                return;
            }
            // MinValue makes the elapsed time for the first row huge, so the first row of every
            // section always reports progress and checks for cancellation.
            DateTime last = DateTime.MinValue;
            bw.Write('T');
            bw.Write(Name);
            DateTime now;
            // Runs on the shared connection inside tr; SqlClient requires a command to carry the
            // transaction while one is active on its connection.
            using (SqlCommand c = new SqlCommand(cmd, con, tr))
            {
                using (SqlDataReader r = c.ExecuteReader())
                {
                    // Local column count, unrelated to Run's section counter.
                    int cnt = r.FieldCount;
                    int i = 0;
                    for (; i < cnt; i++)
                    {
                        bw.Write('C');
                        bw.Write(r.GetName(i));
                    }

                    // These are the CLR types the provider maps the columns to, and they decide
                    // how EDMPToCSV decodes each V.
                    for (i = 0; i < cnt; i++)
                    {
                        bw.Write('F');
                        bw.Write(r.GetFieldType(i).Name);
                    }

                    // Rows are written as they are read, not collected first.
                    while (r.Read())
                    {
                        rows++;
                        now = DateTime.Now;
                        if (w != null)
                        {
                            // Progress and cancellation are handled at most about ten times a
                            // second; for example, with rows read 40 ms apart, only rows 1, 4, 7
                            // and so on report. A cancel seen here returns before the row's R is
                            // written, so the section ends after its last complete row, with no E
                            // record.
                            if ((now - last).TotalMilliseconds > 100.0)
                            {
                                if (w.CancellationPending)
                                {
                                    return;
                                }
                                last = now;
                                w.ReportProgress(0, GlobalTR.Rows + ": " + rows.ToString());
                            }
                        }
                        // R comes before the values, and each value is either a bare N or a V
                        // followed by its binary payload.
                        bw.Write('R');
                        for (i = 0; i < cnt; i++)
                        {
                            var o = r.GetValue(i);
                            // A database NULL becomes a bare N with no payload, which the reader
                            // turns into an empty CSV cell.
                            if (o == null || o is DBNull)
                            {
                                bw.Write('N');
                            }
                            else if (o is bool) { bw.Write('V'); bw.Write((bool)o); }
                            else if (o is int) { bw.Write('V'); bw.Write((int)o); }
                            else if (o is uint) { bw.Write('V'); bw.Write((uint)o); }
                            else if (o is sbyte) { bw.Write('V'); bw.Write((sbyte)o); }
                            else if (o is byte) { bw.Write('V'); bw.Write((byte)o); }
                            else if (o is short) { bw.Write('V'); bw.Write((short)o); }
                            else if (o is ushort) { bw.Write('V'); bw.Write((ushort)o); }
                            else if (o is long) { bw.Write('V'); bw.Write((long)o); }
                            else if (o is ulong) { bw.Write('V'); bw.Write((ulong)o); }
                            else if (o is float) { bw.Write('V'); bw.Write((float)o); }
                            else if (o is double) { bw.Write('V'); bw.Write((double)o); }
                            else if (o is DateTime) { bw.Write('V'); bw.Write(((DateTime)o).Ticks); }
                            else if (o is string) { bw.Write('V'); bw.Write((string)o); }
                            else if (o is decimal) { bw.Write('V'); bw.Write((decimal)o); }
                            else if (o is Guid) { bw.Write('V'); bw.Write(((Guid)o).ToByteArray()); }
                            else
                            {
                                // Byte arrays get an Int32 length before the bytes, which the
                                // reader's "Byte[]" case reads back; by contrast, Guids are
                                // written as 16 raw bytes with no length, and DateTimes as their
                                // Ticks Int64.
                                var b = o as byte[];
                                if (b != null)
                                {
                                    bw.Write('V');
                                    bw.Write(b.Length);
                                    bw.Write(b);
                                }
                                else
                                {
                                    // Any other runtime type, such as the TimeSpan that SqlClient
                                    // returns for a time column, is written as its ToString text;
                                    // the reader's default case reads a string for type names it
                                    // does not list.
                                    bw.Write('V');
                                    bw.Write(o.ToString());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the UniConfig and UniConfigBin tables as two sections. The first pass writes
        /// each UniConfig row and collects the configs whose Description and Data both hold integer
        /// ids. The second pass loads every UniConfigBin row into memory, loads each collected pair
        /// into a UniversalConfigs, replaces the E_Passw value in its Communication section, and
        /// writes only the bins reached this way. One try covers both passes, so a failure outside
        /// the per-config loop ends the rest of both sections with a single E record.
        /// </summary>
        private static void AddUniConfig(BinaryWriter bw, BackgroundWorker w, ref int rows, SqlConnection con, SqlTransaction tr, ref int cntR, ref int errCnt)
        {
            try
            {
                if (w != null && w.CancellationPending)
                {
                    return;
                }
                DateTime last = DateTime.MinValue;
                // Counted once per section, so this method adds two to Run's total when it gets
                // past the first table.
                cntR++;
                bw.Write('T');
                bw.Write("UniConfig");
                DateTime now;
                int i, cnt, Id;
                DateTime keyTime;
                object oDesc, oData;
                // Configs whose Description and Data both hold ids; only these feed the second
                // pass.
                List<UniConfig> l = new List<UniConfig>();
                // This session only owns the XPO objects built below; all queries still go through
                // con and tr.
                using (Session s = DataLayerHelper.GetDefaultSession())
                {
                    // The four columns are read by position below, so their order in this query
                    // must stay as it is.
                    using (SqlCommand c = new SqlCommand("SELECT [keymeasName],[keyTime],[Description],[Data] FROM [UniConfig]", con, tr))
                    {
                        using (SqlDataReader r = c.ExecuteReader())
                        {
                            cnt = r.FieldCount;
                            i = 0;
                            for (; i < cnt; i++)
                            {
                                bw.Write('C');
                                bw.Write(r.GetName(i));
                            }

                            for (i = 0; i < cnt; i++)
                            {
                                bw.Write('F');
                                bw.Write(r.GetFieldType(i).Name);
                            }
                            while (r.Read())
                            {
                                rows++;
                                now = DateTime.Now;
                                if (w != null)
                                {
                                    if ((now - last).TotalMilliseconds > 100.0)
                                    {
                                        if (w.CancellationPending)
                                        {
                                            return;
                                        }
                                        last = now;
                                        w.ReportProgress(0, GlobalTR.Rows + ": " + rows.ToString());
                                    }
                                }
                                // keymeasName is read with GetInt32 and keyTime with GetDateTime,
                                // which throw on a NULL or on a column of another type; the outer
                                // catch then ends both sections.
                                Id = r.GetInt32(0);
                                keyTime = r.GetDateTime(1);
                                // The two id columns are read as objects, so a NULL arrives as
                                // DBNull, fails the is-int tests below and is written as N.
                                oDesc = r[2];
                                oData = r[3];
                                bw.Write('R');
                                bw.Write('V');
                                bw.Write(Id);
                                bw.Write('V');
                                bw.Write(keyTime.Ticks);
                                int descId;
                                // Every row still writes four values in column order; only a row
                                // that has both ids is collected.
                                if (oDesc is int)
                                {
                                    descId = (int)oDesc;
                                    bw.Write('V');
                                    bw.Write(descId);
                                    if (oData is int)
                                    {
                                        int dataId = (int)oData;
                                        bw.Write('V');
                                        bw.Write(dataId);
                                        // This UniConfig holds only the two bin ids for the
                                        // matching pass; its bins get their content later from the
                                        // UniConfigBin table.
                                        UniConfig uc = new UniConfig(s)
                                        {
                                            Description = new UniConfigBin(s) { Id = descId },
                                            Data = new UniConfigBin(s) { Id = dataId }
                                        };
                                        l.Add(uc);
                                    }
                                    else
                                    {
                                        // With a description id but no data id, the config is not
                                        // collected, so its description bin is not exported
                                        // through it.
                                        bw.Write('N');
                                    }
                                }
                                else
                                {
                                    // Without a description id, the data id is still written, but
                                    // the row is not collected, so neither bin is exported through
                                    // it.
                                    bw.Write('N');
                                    if (oData is int)
                                    {
                                        int dataId = (int)oData;
                                        bw.Write('V');
                                        bw.Write(dataId);
                                    }
                                    else
                                    {
                                        bw.Write('N');
                                    }
                                }
                            }
                        }
                    }

                    // Second section; unlike the first, its rows are written only after the whole
                    // table has been read and matched.
                    cntR++;
                    bw.Write('T');
                    bw.Write("UniConfigBin");
                    // The columns are read by position: Id, CRC, Data.
                    using (SqlCommand c = new SqlCommand("SELECT [Id],[CRC],[Data] FROM [UniConfigBin]", con, tr))
                    {
                        using (SqlDataReader r = c.ExecuteReader())
                        {
                            cnt = r.FieldCount;
                            i = 0;
                            for (; i < cnt; i++)
                            {
                                bw.Write('C');
                                bw.Write(r.GetName(i));
                            }

                            for (i = 0; i < cnt; i++)
                            {
                                bw.Write('F');
                                bw.Write(r.GetFieldType(i).Name);
                            }
                            // Holds every bin in the table, keyed by Id, in memory with its full
                            // Data. A repeated Id makes Add throw, which ends this section through
                            // the outer catch before any of its rows are written.
                            Dictionary<int, UniConfigBin> dic = new Dictionary<int, UniConfigBin>();
                            while (r.Read())
                            {
                                rows++;
                                now = DateTime.Now;
                                if (w != null)
                                {
                                    if ((now - last).TotalMilliseconds > 100.0)
                                    {
                                        if (w.CancellationPending)
                                        {
                                            return;
                                        }
                                        last = now;
                                        w.ReportProgress(0, GlobalTR.Rows + ": " + rows.ToString());
                                    }
                                }
                                i = r.GetInt32(0);
                                // CRC is kept only when the column comes back as a decimal, and is
                                // 0 otherwise; a decimal outside the uint range makes the cast
                                // throw. Data is null for a NULL column.
                                dic.Add(i, new UniConfigBin(s) { Id = i, CRC = r[1] is decimal ? (uint)(decimal)r[1] : (uint)0, Data = r[2] as byte[] });
                            }
                            // The bins to write, keyed by Id, so each bin goes out at most once
                            // however many configs share it.
                            Dictionary<int, UniConfigBin> l2 = new Dictionary<int, UniConfigBin>();
                            UniConfigBin ub;
                            UniConfigBin ubd;
                            byte[] key = new byte[32];//empty
                            // Each config has its own try, so a bad config adds an E record after
                            // this section's C and F records, and the loop goes on with the next
                            // config.
                            foreach (UniConfig uc in l)
                            {
                                try
                                {
                                    i = uc.Description.Id;
                                    if (dic.TryGetValue(i, out ubd))
                                    {
                                        // A description bin is added as it was read, even when its
                                        // data bin turns out to be missing or is skipped.
                                        if (!l2.ContainsKey(i))
                                        {
                                            l2.Add(i, ubd);
                                        }
                                        i = uc.Data.Id;
                                        // The data bin is changed only if it exists, both bins
                                        // have content, and its Id is not yet in l2. A bin that
                                        // was already added, either as an earlier config's data or
                                        // as a description, is not processed again. When the
                                        // description and data ids are equal, the bin was just
                                        // added as a description and stays unchanged.
                                        if (dic.TryGetValue(i, out ub) && ubd.Data != null && ub.Data != null && !l2.ContainsKey(i))
                                        {
                                            var uu = new UniversalConfigs();
                                            uu.SetConfigDescription(new ByteArray(ubd.Data));
                                            uu.SetConfigData(new ByteArray(ub.Data));
                                            // ic identifies the Communication section found in
                                            // this config.
                                            int ic = uu.GetConfIC("Communication");
                                            uu.SetValue<byte[]>(ic, "E_Passw", key);//filestore password, it cannot be accessed without password, send empty password will not help

                                            // The bin's Data is replaced by the bytes the
                                            // UniversalConfigs now holds, so the dump carries the
                                            // changed value instead of the bytes that were read;
                                            // the CRC is written unchanged.
                                            ub.Data = uu.GetConfigDataBAfix().bytes;
                                            l2.Add(i, ub);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Counts toward errCnt without changing cnt, so one
                                    // UniConfigBin section can add several errors; these errors
                                    // are not logged.
                                    errCnt++;
                                    bw.Write('E');
                                    bw.Write(QUADETORConvert.GetExceptionMsg(ex));
                                }
                            }

                            // Only the bins collected in l2 are written, so UniConfigBin rows that
                            // no collected config references are left out of the dump.
                            foreach (var ubb in l2.Values)
                            {
                                bw.Write('R');
                                if (ubb == null)
                                {
                                    bw.Write('N');//Id
                                    bw.Write('N');//CRC
                                    bw.Write('N');//Data
                                    continue;
                                }
                                bw.Write('V');
                                bw.Write(ubb.Id);
                                bw.Write('V');
                                // CRC is written as a decimal, the type the loading loop accepted
                                // for this column, so the reader's Decimal case reads back its 16
                                // bytes.
                                bw.Write((decimal)ubb.CRC);
                                // A bin with no Data gets N as its third value, with no length.
                                if (ubb.Data == null)
                                {
                                    bw.Write('N');
                                    continue;
                                }
                                bw.Write('V');
                                bw.Write(ubb.Data.Length);
                                bw.Write(ubb.Data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errCnt++;
                bw.Write('E');
                bw.Write(QUADETORConvert.GetExceptionMsg(ex));
                log.Error(ex);
            }
        }

        /// <summary>
        /// Converts a dump made by Run into semicolon-separated text at to, replacing any existing
        /// file. Each section becomes a blank-line gap, its quoted name, a line of quoted column
        /// names, a line of type names and one line per row, and an E record becomes an
        /// "Exception:" line. Any exception, including reaching the end of the data, is caught and
        /// discarded, so a bad or truncated input raises no error and the text written until then
        /// is kept.
        /// </summary>
        public static void EDMPToCSV(string from, string to)
        {
            try
            {
                int j = 0;
                // Type names of the current section by column position; up to 1000 columns per
                // section fit, and more throws and ends the conversion.
                string[] cols = new string[1000];
                // Number of F records seen in the current section, reset by each T.
                int cnt = 0;
                string value;
                char t;
                using (var fs = new FileStream(from, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var buf = new byte[5];
                    fs.Read(buf, 0, 5);
                    // Checks the raw signature that Run writes before the zip data.
                    if (buf[0] != 'E' || buf[1] != 'D' || buf[2] != 'M' || buf[3] != 'P' || buf[4] != 0)
                    {
                        throw new Exception("Unsupported file type");
                    }
                    // Created only after the five signature bytes have been consumed, so the zip
                    // reader starts at the zip data; the password must match the one Run uses.
                    using (var zs = new ZipInputStream(fs) { Password = "<ZIP_PASSWORD>" })
                    using (var br = new BinaryReader(zs))
                    using (var fs2 = new FileStream(to, FileMode.Create))
                    using (var sw = new StreamWriter(fs2))
                    {
                        // Moves to the first entry, the only one Run writes.
                        zs.GetNextEntry();
                        // The loop has no exit of its own: reading past the end of the entry
                        // throws, the outer catch ends the conversion, and the using blocks flush
                        // and close the output.
                        while (true)
                        {
                            // Every record starts with a one-character tag, decoded as UTF-8 like
                            // the writer's.
                            t = br.ReadChar();
                            switch (t)
                            {
                                // Starts a section: cnt goes back to 0, so the coming F records
                                // fill cols from the start. Old entries beyond the new column
                                // count stay in the array but are never read, because j stays
                                // below that count.
                                case 'T':
                                    {
                                        cnt = 0;
                                        value = br.ReadString();
                                        sw.WriteLine();
                                        sw.WriteLine();
                                        sw.WriteLine("\"" + value.Replace("\"", "\"\"") + "\"");
                                        sw.WriteLine();
                                        break;
                                    }
                                // Column names go onto one line, each quoted and followed by a
                                // semicolon.
                                case 'C':
                                    {
                                        value = br.ReadString();
                                        sw.Write("\"" + value.Replace("\"", "\"\"") + "\";");
                                        break;
                                    }
                                case 'F':
                                    {
                                        // The first F of a section ends the column-name line, so
                                        // the type names get a line of their own.
                                        if (cnt == 0)
                                        {
                                            sw.WriteLine();
                                        }
                                        value = br.ReadString();
                                        cols[cnt] = value;
                                        sw.Write(value + ";");
                                        cnt++;
                                        break;
                                    }
                                // Each row starts a new line, and j restarts at 0, so the next N
                                // or V is matched with the first column's type.
                                case 'R':
                                    {
                                        sw.WriteLine();
                                        j = 0;
                                        break;
                                    }
                                // A null value gives an empty cell; j still advances to keep later
                                // values lined up with their types.
                                case 'N':
                                    {
                                        sw.Write(";");
                                        j++;
                                        break;
                                    }
                                // The F type name decides how many bytes are consumed. A value
                                // read with the wrong type would shift every later record, and the
                                // conversion would soon end on an unknown tag or the end of the
                                // data.
                                case 'V':
                                    {
                                        ReadValue(cols[j], br, sw);
                                        j++;
                                        break;
                                    }
                                // An E record can follow a partial section, even in the middle of
                                // a row; its message goes on its own line.
                                case 'E':
                                    {
                                        value = br.ReadString();
                                        sw.WriteLine();
                                        sw.WriteLine("Exception:;\"" + value.Replace("\"", "\"\"") + "\"");
                                        break;
                                    }
                                // Any other tag throws, and the outer catch turns that into the
                                // end of the conversion.
                                default:
                                    {
                                        throw new Exception(string.Format("Unsupported char '{0}'", t));
                                    }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// typ is the Type.Name from an F record, such as "Int32" or "Byte[]". Each case reads
        /// exactly the bytes AddTable wrote for that runtime type, then writes the value and a
        /// semicolon. nameof gives the bare type name, so nameof(System.Int32) matches "Int32".
        /// Numbers, decimals and dates are formatted with the current culture.
        /// </summary>
        private static void ReadValue(string typ, BinaryReader br, StreamWriter sw)
        {
            switch (typ)
            {
                // Booleans become 1 or 0.
                case nameof(System.Boolean): { sw.Write(br.ReadBoolean() ? "1;" : "0;"); break; }
                case nameof(System.Decimal): { sw.Write(br.ReadDecimal().ToString() + ";"); break; }
                case nameof(System.Int32): { sw.Write(br.ReadInt32().ToString() + ";"); break; }
                case nameof(System.SByte): { sw.Write(br.ReadSByte().ToString() + ";"); break; }
                case nameof(System.Int16): { sw.Write(br.ReadInt16().ToString() + ";"); break; }
                case nameof(System.Int64): { sw.Write(br.ReadInt64().ToString() + ";"); break; }
                case nameof(System.UInt32): { sw.Write(br.ReadUInt32().ToString() + ";"); break; }
                case nameof(System.UInt16): { sw.Write(br.ReadUInt16().ToString() + ";"); break; }
                case nameof(System.UInt64): { sw.Write(br.ReadUInt64().ToString() + ";"); break; }
                case nameof(System.Single): { sw.Write(br.ReadSingle().ToString() + ";"); break; }
                case nameof(System.Double): { sw.Write(br.ReadDouble().ToString() + ";"); break; }
                // Strings are quoted, with inner quotes doubled; for example, a"b becomes "a""b".
                case nameof(System.String): { sw.Write("\"" + br.ReadString().Replace("\"", "\"\"") + "\";"); break; }
                // An array type cannot be named with nameof, so this literal matches the name
                // Type.Name gives byte[]. The writer's Int32 length comes before the bytes, which
                // are printed as hex; for example, the bytes 0x1A and 0x02 become 0x1A02.
                case "Byte[]":
                    {
                        int cnt = br.ReadInt32();
                        sw.Write("0x" + string.Join("", br.ReadBytes(cnt).Select(delegate (byte a) { return a.ToString("X2"); })) + ";");
                        break;
                    }
                case nameof(System.Byte): { sw.Write(br.ReadByte().ToString() + ";"); break; }
                // A Guid was written as its 16-byte array with no length, so a fixed 16 bytes are
                // read.
                case nameof(System.Guid): { sw.Write(new Guid(br.ReadBytes(16)).ToString() + ";"); break; }
                // The Int64 holds the ticks the writer took from the value; the rebuilt DateTime
                // has unspecified kind and is printed in the current culture.
                case nameof(System.DateTime): { sw.Write(new DateTime(br.ReadInt64()).ToString() + ";"); break; }
                // Covers the type names this switch does not list, which the writer sent through
                // ToString, and quotes them like strings.
                default: { sw.Write("\"" + br.ReadString().Replace("\"", "\"\"") + "\";"); break; }
            }
        }
    }
}

namespace ENVIS.App
{
    /// <summary>
    /// Config types of table ENVCfg that the dump leaves out. No part of the program writes "info"
    /// rows (ENVCfg.Type holds UniDataStore.CfgTypeEnum values), so it takes a value no config type has.
    /// </summary>
    enum EMTypEnvCfg { info = -1 }
}
