/*
 * Imports device log lines into the data store, reading them one at a time from a bio.txt reader
 * inside a zip archive. AddLine reads a line and parses it with decLine. A line whose text starts
 * with addFil names a zip entry, which AddFileLine stores together with its message; any other
 * line is saved as a plain log message. Each save runs in its own transaction on the shared
 * session and adds to counters the caller owns through ref, so a failed line is counted and logged
 * rather than stopping the import. FindGUID reads a GUID= line from a zip entry.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Globalization;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Lib;
using ENVIS.Model;
using DownloadManager = QUADETOR.Lib.DownloadManager;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Containts all methods for manupulating device logs
        /// </summary>
        public partial class DeviceLogger
        {
            /// <summary>
            /// Totals of one bio import: log lines added, lines already stored, lines that failed,
            /// attached files stored, and whether bio.txt was absent.
            /// </summary>
            public class ImportBIOResults
            {
                public int LinesAdd = 0;
                public int LinesAlreadyExists = 0;

                public int LinesErr = 0;
                public int FilesAdd = 0;

                public bool BioTxtNotExist = false;

                public ImportBIOResults(int linesAdd, int linesAlreadyExists, int linesErr, int filesAdd, bool bioTxtNotExist)
                {
                    LinesAdd = linesAdd;
                    LinesAlreadyExists = linesAlreadyExists;
                    LinesErr = linesErr;
                    FilesAdd = filesAdd;
                    BioTxtNotExist = bioTxtNotExist;
                }
            }

            /// <summary>
            /// Parse one line of bio.txt
            /// Add new bio messsage to database
            /// </summary>
            void AddLine(ZipArchive za, Guid d, StreamReader sr, ref int cntAdd, ref int cntErr, ref int cntExist, ref int cntFilesAdd)
            {
                // Set only once a transaction is opened, so the catch rolls back only what was
                // begun; a read or parse failure needs no rollback.
                bool trans = false;
                try
                {
                    // At end of stream ReadLine returns null; decLine then throws, and the line is
                    // counted in cntErr.
                    string line = sr.ReadLine();
                    DateTime time;
                    ulong ns;
                    string txt = decLine(line, out ns, out time);
                    // The rest after the addFil prefix is taken as an entry name in the zip;
                    // GetEntry returns null for a missing name, which makes AddFileLine fail and
                    // count an error.
                    if (txt.StartsWith(addFil))
                    {
                        string fn = txt.Remove(0, addFil.Length);
                        ZipArchiveEntry zipEntry = za.GetEntry(fn);

                        AddFileLine(zipEntry, d, time, fn, txt, ref cntAdd, ref cntErr, ref cntExist, ref cntFilesAdd);
                    }
                    else
                    {

                        trans = true;
                        dataStore.BeginTransaction(session);

                        Guid guid;
                        dataStore.SaveDeviceLog(d, user, time, txt, 0, 0, out guid, session);

                        dataStore.CommitTransaction(session);

                        // An empty out guid is counted as newly added, any other value as already
                        // present.
                        if (guid == Guid.Empty)
                            cntAdd++;
                        else
                            cntExist++;
                    }
                }
                catch (Exception ex)
                {
                    cntErr++;
                    if (trans)
                        dataStore.RollBackTransaction(session);
                    log.Error(ex);
                }
            }

            /// <summary>
            /// Stores the log message and, only when that message is new, the file bytes keyed by
            /// the time SaveDeviceLog returns; both saves share one transaction, so a file is never
            /// stored without its message. Returns false after counting and logging any failure.
            /// </summary>
            bool AddFileLine(ZipArchiveEntry e, Guid d, DateTime time, string fn, string txt, ref int cntAdd, ref int cntErr, ref int cntExist, ref int cntFilesAdd)
            {
                bool trans = false;
                try
                {
                    using (Stream stream = e.Open())
                    {
                        Guid guid;
                        // The buffer is sized from the entry's uncompressed length and filled
                        // completely before the database is touched.
                        byte[] dta = new byte[e.Length];
                        UpgradeDevice.ReadFull(stream, dta, dta.Length);

                        trans = true;
                        dataStore.BeginTransaction(session);

                        DateTime t2 = dataStore.SaveDeviceLog(d, user, time, txt, 0, 0, out guid, session);
                        if (guid == Guid.Empty)
                        {
                            dataStore.SaveDeviceLogFile(t2, fn, dta, session);
                            cntFilesAdd++;
                        }

                        dataStore.CommitTransaction(session);

                        if (guid == Guid.Empty)
                            cntAdd++;
                        else
                            cntExist++;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    cntErr++;
                    if (trans)
                        dataStore.RollBackTransaction(session);
                    log.Error(ex);
                    return false;
                }
            }

            /// <summary>
            /// Returns the first line starting with GUID= whose remainder parses as a Guid; a null
            /// entry or no such line gives Guid.Empty.
            /// </summary>
            Guid FindGUID(ZipArchiveEntry e)
            {
                if (e != null)
                    using (Stream stream = e.Open())
                    using (StreamReader read = new StreamReader(stream))
                    {
                        while (!read.EndOfStream)
                        {
                            string line = read.ReadLine();
                            if (line.StartsWith("GUID=") && Guid.TryParse(line.Remove(0, 5), out Guid g))
                                return g;
                        }
                    }
                return Guid.Empty;
            }

            /// <summary>
            /// Parse one line from file and return Data of log massage and time (UTC) what show when happenned. 
            /// txt = "22:10:198 [13.03.2025 10:56:54] Identify" or "13.03.2025 9:07:03 Write_Version_Machine_Registers"
            /// Position 22: if 22 = "[" then read format of "[13.03.2025 10:56:54] Identify" else ormat of "13.03.2025 9:07:03 Write_Version_Machine_Registers"
            /// Time "13.03.2025 9:07:03" is Device time.
            /// </summary>
            string decLine(string line, out ulong timeNS, out DateTime time)
            {
                string time2str;

                // Index 22 tells the two layouts apart: in the bracketed one the 19 characters
                // from index 1 are the nanosecond counter, the device time sits at 23–41 and the
                // text starts at 44; otherwise the time is at 1–19 and the text at 22. A line
                // shorter than 23 characters throws, which callers count as an error.
                if (line[22] == '[')
                {
                    // If the counter does not parse, TryParse leaves timeNS at 0.
                    ulong.TryParse(line.Substring(1, 19), out timeNS);
                    time2str = line.Substring(23, 19);
                    DateTimeFormatInfo dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
                    DateTimeStyles styles = DateTimeStyles.None;
                    // The quoted colons stay literal whatever the current culture's time separator
                    // is.
                    if (DateTime.TryParseExact(time2str, "dd.MM.yyyy HH':'mm':'ss", dtfi, styles, out time))
                    {
                        // The parsed value has unspecified kind, so ToUniversalTime treats it as
                        // local machine time.
                        time = time.ToUniversalTime();
                        return line.Remove(0, 44); // => txt = "Identify"
                    }
                    else
                    {
                        // On a bad time the line is still kept: it is stamped with the current UTC
                        // time and prefixed so the failure shows in the stored message.
                        time = DateTime.UtcNow;
                        return "Time parse failed!: " + line;
                    }
                }
                else
                {
                    timeNS = 0;
                    time2str = line.Substring(1, 19);
                    // This layout is parsed by the current culture's rules, so the accepted format
                    // depends on the machine's culture.
                    if (DateTime.TryParse(time2str, out time))
                    {
                        time = time.ToUniversalTime();
                        return line.Remove(0, 22); // => txt = Write_Version_Machine_Registers
                    }
                    else
                    {
                        time = DateTime.UtcNow;
                        return "Time parse failed!: " + line;
                    }
                }
            }
        }
    }
}
