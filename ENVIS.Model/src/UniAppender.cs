/*
 * Appends fixed-length binary rows, each beginning with a big-endian timestamp, into time-bucketed
 * binary packs from a UniDataStore, all inside one transaction that the constructor opens. AddRow
 * routes each row. A time outside the current interval saves the current pack and loads the pack
 * for the new time. Newer rows are appended straight to the pack stream, rows already covered are
 * rejected, and older rows are parked in a temp file. SaveRow merges parked rows into the pack by
 * time, rebuilds the pack's time index and commits it; Finish is called last to save and commit,
 * or to roll back. TimeIndex entries link a time to a row position inside a pack.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using QUADETOR.Lib;
using QUADETOR;

namespace ENVIS.Model
{
    /// <summary>
    /// Holds the state of one open pack at a time: its stream, row count, last row time and time
    /// index, plus rows waiting to be merged. In continuous mode (nonzero period) the index is a
    /// list of start/end pairs, one per gap-free run; otherwise it is a sparse list of every
    /// DivInd-th row.
    /// </summary>
    public class UniAppender
    {
        /// <summary>
        /// Length of a stored row in bytes; the first 8 bytes are the big-endian timestamp.
        /// </summary>
        protected int Len;
        /// <summary>
        /// Length of an incoming row: Len plus the RemoveBytes prefix that is stripped before
        /// writing.
        /// </summary>
        protected int LenR;
        /// <summary>
        /// Rows older than the pack's last time; each entry's index is the row's position in
        /// tmpStream, not in the pack.
        /// </summary>
        protected List<TimeIndex> TimesIndN = new List<TimeIndex>();
        protected UniArchiveBinPack ua;
        protected Stream stream;
        /// <summary>
        /// Time index of the open pack; in continuous mode the closing entry of the last run is
        /// removed while the pack is open, leaving an odd count.
        /// </summary>
        protected List<TimeIndex> tiL;
        /// <summary>
        /// Time of the last row written to the pack stream; DateTime.MinValue when the pack is
        /// empty.
        /// </summary>
        protected DateTime eTime;
        /// <summary>
        /// Sampling period in milliseconds; zero means rows have no fixed spacing.
        /// </summary>
        protected uint period;
        /// <summary>
        /// Gap threshold of 1.5 periods: a larger jump between rows starts a new run. For period
        /// 1000 it is 1500 ms.
        /// </summary>
        protected float periodL;
        /// <summary>
        /// Number of rows in tmpStream, and during SaveRow the number of those actually written.
        /// </summary>
        protected uint cntrN = 0;
        /// <summary>
        /// Number of rows in the pack stream.
        /// </summary>
        protected uint cntr;
        /// <summary>
        /// Row spacing of the sparse index; the constructor replaces this start value.
        /// </summary>
        private uint DivInd = 50000;
        protected Stream tmpStream;
        /// <summary>
        /// True when period is nonzero.
        /// </summary>
        protected bool isCont;
        public int RemoveBytes;
        private UniArchiveDefinition uad;
        private byte ArchID;
        private SmpMeasNameDB Record;
        /// <summary>
        /// Bounds of the current interval in UTC, start exclusive and end inclusive.
        /// </summary>
        DateTime curIntStart = DateTime.MinValue;
        DateTime curIntEnd = DateTime.MinValue;
        ReportInterval ri;
        private UniDataStore ds;
        private Session s;
        private object txContext;
        /// <summary>
        /// Shared 8-byte buffer used by ReadTime.
        /// </summary>
        private ByteArray ba = new ByteArray(8);
        /// <summary>
        /// Full incoming rows (LenR bytes) that share the newest timestamp, used to drop exact
        /// repeats at that time.
        /// </summary>
        private List<byte[]> lastBytes;
        private bool directFS= false;

        public bool reloadDB = false;
        /// <summary>
        /// Filled by BinPackToWrite through ref and used only in log messages.
        /// </summary>
        int savedUADID = 0;
        uint savedPeriod = 0;

        /// <summary>
        /// Sets curIntStart/curIntEnd to the ri interval that contains time. One millisecond is
        /// subtracted first, so a time exactly on a boundary falls in the earlier interval,
        /// matching the (start, end] test in AddRow: with hourly intervals, 11:00:00.000 yields
        /// 10:00 to 11:00.
        /// </summary>
        private void SetInterval(DateTime time)
        {
            DateTime start, end;

            time = time.AddMilliseconds(-1);
            switch (ri.Value)
            {
                // Minute, 30-minute and hour bounds are computed on the time as given; every other
                // interval is computed in local time and converted back, so day, week, month and
                // longer bounds follow the local calendar.
                case ReportIntervalEnum.Minute:
                case ReportIntervalEnum.Minute30:
                case ReportIntervalEnum.Hour:
                    start = ri.GetStartOfInterval(time);
                    end = start;

                    ri.AddInterval(start, ref end);
                    curIntStart = start;
                    curIntEnd = end;
                    break;
                default:
                    start = ri.GetStartOfInterval(time.ToLocalTime());
                    end = start;

                    ri.AddInterval(start, ref end);
                    curIntStart = start.ToUniversalTime();
                    curIntEnd = end.ToUniversalTime();
                    break;
            }
            
        }

        /// <summary>
        /// Opens the pack for the interval around time and restores the append state from it.
        /// BinPackToWrite may move the interval bounds through ref, and it returns null when no
        /// pack can be written, which AddRow counts as data for another archive definition.
        /// </summary>
        private void SetCurRow(DateTime time)
        {
            // Parked rows belong to the previous pack, which SaveRow has already merged.
            tmpStream = null;
            TimesIndN.Clear();
            cntrN = 0;
            SetInterval(time);
            ua = ds.BinPackToWrite(Record, ArchID, time, ref curIntStart, ref curIntEnd, uad, period, s, txContext, directFS,reloadDB,ref savedUADID,ref savedPeriod);
            if (ua == null)
            {
                tiL = null;
                cntr = 0;
                stream = null;
                eTime = DateTime.MinValue;
            }
            else
            {
                tiL = ua.GetTimeIndexes();
                cntr = ua.Count;
                stream = ua.stream;
                // A pack with no index entries is treated as empty, so the first row is appended
                // without a gap check.
                if (tiL.Count == 0)
                {
                    eTime = DateTime.MinValue;
                }
                else
                {
                    eTime = ua.endTime;
                }
                // Reopens the last run by dropping its closing entry so appended rows extend it,
                // or starts a first run at index 0 when the index is empty.
                if (isCont)
                {
                    if (tiL.Count == 0)
                    {
                        tiL.Add(new TimeIndex(time, 0));
                    }
                    else
                    {
                        tiL.RemoveAt(tiL.Count - 1);
                    }
                }
                else
                {
                    // Non-continuous: loads the last stored row, and every row before it with the
                    // same timestamp, into lastBytes by reading backwards one row at a time. Rows
                    // are placed at offset RemoveBytes so they compare directly with incoming
                    // rows.
                    if (stream.Length < Len)
                    {
                        lastBytes = new List<byte[]>();
                    }
                    else
                    {
                        lastBytes = new List<byte[]>();
                        var j = new byte[LenR];
                        var bb = new ByteArray(j);
                        stream.Seek(stream.Length - Len, SeekOrigin.Begin);
                        stream.Read(j, RemoveBytes, Len);
                        lastBytes.Add(j);
                        var tt = bb.read_DateTime_BE(RemoveBytes);
                        long ls = stream.Length - 2 * Len;
                        while (ls >= 0)
                        {
                            j = new byte[LenR];
                            bb = new ByteArray(j);
                            stream.Seek(ls, SeekOrigin.Begin);
                            stream.Read(j, RemoveBytes, Len);
                            if (bb.read_DateTime_BE(RemoveBytes) != tt)
                            {
                                break;
                            }
                            else
                            {
                                lastBytes.Add(j);
                                ls -= Len;
                            }
                        }
                        // Leaves the position at the end so that writes from AddRow append.
                        stream.Seek(0, SeekOrigin.End);
                    }
                }
            }

        }
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UniAppender));
        /// <summary>
        /// Opens a transaction on the session and sizes the rows from the archive definition,
        /// parsing its TypeXML and computing the length if that has not been done. Packs are then
        /// sized by choosing the longest interval whose expected data stays under the byte limit.
        /// </summary>
        public UniAppender(SmpMeasNameDB Record, UniArchiveDefinition uad, byte ArchID, uint period, UniDataStore ds, Session s, int RemoveBytes = 0,bool directFS = true)
        {
           this.directFS = directFS;

            txContext = ds.BeginTransaction(s);

            this.uad = uad;
            this.s = s;
            this.ds = ds;
            this.period = period;
            this.ArchID = ArchID;
            this.Record = Record;
            this.RemoveBytes = RemoveBytes;
            isCont = period != 0;
            periodL = (float)(1.5f * period);
            if (uad.tbd == null) uad.tbd = UniTypeDescription.Deserialize(uad.TypeXML);
            Len = uad.tbd.Len;
            if(Len== 0)
            {
                uad.tbd.CheckProps();
                Len = uad.tbd.Len;
            }
            LenR = Len + RemoveBytes;
            // Sparse index spacing in rows, about 10000 bytes' worth: Len 40 gives 10000/40+1 =
            // 251.
            DivInd = (uint)(10000 / Len + 1);

            if (isCont)
            {
                // The limit is 209715200 bytes (200 MiB). Each test divides an interval length in
                // milliseconds (365, 90, 31, 7 and 1 days, 6 hours, 1 hour, 6 minutes) by the
                // period to get a row count. For period 1000 and Len 40, a year is 1,261,440,000
                // bytes and a quarter 311,040,000, both too large, while a month is 107,136,000,
                // so Month is chosen.
                long maxLen = 209715200L;
                if (( 31536000000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Year;
                }
                else if ((7776000000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Quarter;
                }
                else if ((2678400000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Month;
                }
                else if ((604800000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Week;
                }
                else if ((86400000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Day;
                }
                else if ((21600000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Hours6;
                }
                else if ((3600000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Hour;
                }
                else if ((360000L / period) * Len < maxLen)
                {
                    ri = ReportInterval.Minute6;
                }
                else
                {
                    ri = ReportInterval.Minute;
                }
            }
            else
            {
                // Without a period, packs always span a year.
                ri = ReportInterval.Year;
            }
        }

        /// <summary>
        /// Counters for rejected rows, reported and reset by LogStats each time a pack is left.
        /// </summary>
        DateTime minTimeOther = DateTime.MaxValue;
        DateTime maxTimeOther = DateTime.MinValue;
        int cntUadOther = 0;
        int minLen = Int32.MaxValue;
        int maxLen = 0;
        int cntLen = 0;

        DateTime minTimeInDB = DateTime.MaxValue;
        DateTime maxTimeInDB = DateTime.MinValue;
        int cntInDB = 0;


        /// <summary>
        /// Writes one error line for each kind of rejected row collected since the last call (other
        /// archive definition, wrong length, already stored) and resets that counter, then writes a
        /// debug summary of the pack being left. It runs before SaveRow, so the logged interval is
        /// still the old one.
        /// </summary>
        private void LogStats()
        {
            if (cntUadOther > 0)
            {
                log.Error($"Insert data with other archive definition to space in data is not supported! {cntUadOther}x ({minTimeOther:d.MM.yyyy HH':'mm':'ss.fff} - {maxTimeOther:d.MM.yyyy HH':'mm':'ss.fff}), UadID={uad.Id}, Period={period} to interval: ({curIntStart:d.MM.yyyy HH':'mm':'ss.fff} - {curIntEnd:d.MM.yyyy HH':'mm':'ss.fff}), UadID={savedUADID}, Period={savedPeriod}, Rec={Record}({Record.Id}), Ident = {Record.identifyDB}, Arch={ArchID}");
            }
            cntUadOther = 0;
            minTimeOther = DateTime.MaxValue;
            maxTimeOther = DateTime.MinValue;

            if (cntLen > 0)
            {
                log.Error($"Incorrect Length {cntLen}x ({minLen} - {maxLen}) to interval: ({curIntStart:d.MM.yyyy HH':'mm':'ss.fff} - {curIntEnd:d.MM.yyyy HH':'mm':'ss.fff}), UadID={uad.Id}, Period={period}, Rec={Record}({Record.Id}), Ident = {Record.identifyDB}, Arch={ArchID}");
            }
            cntLen = 0;
            minLen = Int32.MaxValue;
            maxLen = 0;

            if (cntInDB > 0)
            {
                log.Error($"Already at DB {cntInDB}x ({minTimeInDB:d.MM.yyyy HH':'mm':'ss.fff} - {maxTimeInDB:d.MM.yyyy HH':'mm':'ss.fff}) to interval: ({curIntStart:d.MM.yyyy HH':'mm':'ss.fff} - {curIntEnd:d.MM.yyyy HH':'mm':'ss.fff}), UadID={uad.Id}, Period={period}, Rec={Record}({Record.Id}), Ident = {Record.identifyDB}, Arch={ArchID}");
            }
            cntInDB = 0;
            minTimeInDB = DateTime.MaxValue;
            maxTimeInDB = DateTime.MinValue;

            if (ua != null || cntr > 0 || cntrN > 0 || curIntEnd != DateTime.MinValue)
            {
                log.Debug($"{ cntr} rows to save, {cntrN} rows to insert to interval: ({curIntStart:d.MM.yyyy HH':'mm':'ss.fff} - {curIntEnd:d.MM.yyyy HH':'mm':'ss.fff})," +
                    $" Rows={ua?.Count}, UadID={uad.Id}, Period={period}, Rec={Record}({Record.Id}), Ident = {Record.identifyDB}, Arch={ArchID}");
            }
        }

        /// <summary>
        /// Adds one incoming row of LenR bytes whose timestamp starts at offset RemoveBytes, and
        /// returns true when the row was written or parked. False means it was rejected for a wrong
        /// length, for having no writable pack, or for being already stored (alreadyInDB is then
        /// set). Any exception is wrapped in AddRowException. The parameter ba hides the field of
        /// the same name.
        /// </summary>
        public bool AddRow(ByteArray ba, out bool alreadyInDB)
        {
            try
            {
                alreadyInDB = false;
                int l = ba.bytes.Length;
                if (l != LenR)
                {
                    cntLen++;
                    if (l < minLen) minLen = l;
                    if (l > maxLen) maxLen = l;
                    return false;
                }
                DateTime time = ba.read_DateTime_BE(RemoveBytes);
                // Records a row rejected as already stored in the counters that LogStats reports.
                void AtDBLog()
                {
                    cntInDB++;
                    if (time < minTimeInDB) minTimeInDB = time;
                    if (time > maxTimeInDB) maxTimeInDB = time;
                }

                // Leaving the interval: finishes the current pack and opens the one for this time
                // before the row is handled.
                if (time <= curIntStart || time > curIntEnd)
                {
                    LogStats();
                    SaveRow();
                    SetCurRow(time);
                }
                if (ua == null)
                {
                    cntUadOther++;
                    if (time < minTimeOther) minTimeOther = time;
                    if (time > maxTimeOther) maxTimeOther = time;
                    return false;
                }
                else if (time > eTime)
                {
                    // The row is newer than everything stored, so it is appended. In continuous
                    // mode a jump larger than periodL closes the current run at the previous row
                    // and opens a new one here: with period 1000, rows at 10:00:00 and then
                    // 10:00:05 add the pairs (10:00:00, cntr-1) and (10:00:05, cntr).
                    if (isCont)
                    {
                        if (eTime != DateTime.MinValue)
                        {
                            if ((time - eTime).TotalMilliseconds > periodL)
                            {
                                tiL.Add(new TimeIndex(eTime, cntr - 1));
                                tiL.Add(new TimeIndex(time, cntr));
                            }
                        }
                    }
                    else
                    {
                        // A new newest time replaces the repeat set with this row alone.
                        lastBytes = new List<byte[]>();
                        lastBytes.Add((byte[])ba.bytes.Clone());
                        // Non-continuous index: one entry every DivInd rows, at row numbers 0,
                        // DivInd, 2·DivInd and so on.
                        if ((cntr % DivInd) == 0)
                        {
                            tiL.Add(new TimeIndex(time, cntr));
                        }
                    }
                    eTime = time;
                    stream.Write(ba.bytes, RemoveBytes, Len); cntr++;
                    return true;
                }
                else
                {
                    if (isCont)
                    {
                        // Continuous: the row counts as already stored if its time falls inside
                        // any closed run (pairs at i, i+1) or inside the open last run, from its
                        // start up to eTime; the bytes are not compared.
                        int Cv = tiL.Count - 1;
                        for (int i = 0; i < Cv; i += 2)
                        {
                            if (time >= tiL[i].Time && time <= tiL[i + 1].Time)
                            {
                                alreadyInDB = true;
                                AtDBLog();
                                return false;
                            }
                        }
                        if ((Cv % 2 == 0) && ( time >= tiL[Cv].Time) && (time <= eTime))
                        {
                            alreadyInDB = true;
                            AtDBLog();
                            return false;
                        }
                    }
                    else if (time == eTime)
                    {
                        // Non-continuous with the same time as the newest row: rejected only when
                        // its bytes after the prefix equal one of lastBytes; otherwise appended
                        // and added to lastBytes.
                        foreach (var ar in lastBytes)
                        {
                            int i = RemoveBytes;
                            for (; i < LenR; i++)
                            {
                                if (ba.bytes[i] != ar[i]) break;
                            }
                            if (i == LenR)
                            {
                                alreadyInDB = true;
                                AtDBLog();
                                return false;
                            }
                        }
                        lastBytes.Add((byte[])ba.bytes.Clone());
                        if ((cntr % DivInd) == 0)
                        {
                            tiL.Add(new TimeIndex(time, cntr));
                        }
                        eTime = time;
                        stream.Write(ba.bytes, RemoveBytes, Len); cntr++;
                        return true;
                    }
                    // Older row not matched above: parked in a temp file, created on first use,
                    // and merged in time order by SaveRow.
                    if (tmpStream == null)
                    {
                        tmpStream = new FileStream(SystemInfo.GetTempPath() + Path.GetRandomFileName(), FileMode.Create);
                    }
                    tmpStream.Write(ba.bytes, RemoveBytes, Len);
                    TimesIndN.Add(new TimeIndex(time, cntrN));
                    cntrN++;
                    return true;
                }
            }
            catch (Exception e)
            {
                throw new AddRowException(e);
            }
        }

        /// <summary>
        /// Writes back the open pack and commits it through the data store. Parked rows are merged
        /// by copying the stored rows from the first affected position onward into a second temp
        /// file, interleaved with the parked rows by time, and then copying that file back over the
        /// pack stream. Both temp files are closed and deleted at the end even on failure; errors
        /// while deleting are only logged.
        /// </summary>
        private void SaveRow()
        {
            if (ua == null) return;
            FileStream tmpStream2 = null;
            try
            {
                stream.Flush();
                ua.endTime = eTime;
                // Closes the open last run at the final row.
                if (cntr > 0 && isCont)
                {
                    tiL.Add(new TimeIndex(eTime, cntr - 1));
                }
                if (cntrN > 0)
                {
                    // Parked rows are sorted by time. t becomes the earliest of them, and
                    // FindGreater turns it into the position ll of the first stored row at or
                    // after that time while setting t to that row's time.
                    TimeIndex.SortList(TimesIndN);

                    DateTime t = TimesIndN[0].Time;

                    byte[] bufOut = new byte[Len];
                    var valBs=new ByteArray(bufOut);
                    bool endStr = false;
                    byte[] bufTmp = new byte[Len];
                    DateTime ot = t;
                    uint ll = FindGreater(ref t);
                    // Kept so the index can be restored if every parked row turns out to be a
                    // repeat.
                    var oldTiL = new List<TimeIndex>(tiL);

                    if (!isCont)
                    {
                        //Удаление будущих значений: изменения прошлого и дублей, которые уже не могут быть
                        for (int i=0;i<tiL.Count;i++)
                        {
                            if (tiL[i].Time > ot)
                            {
                                tiL.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    var newTiL = new List<TimeIndex>();
                    //Начинаем всегда с начала. Что формально исправляет проблему добавления не в хронологическом порядке
                    newTiL.Add(new TimeIndex(TimesIndN[0].Time, 0));

                    // eTime now tracks the last merged parked row; starting it at the first parked
                    // time means the first parked row never opens a gap.
                    eTime = TimesIndN[0].Time;

                    // bufOut holds the next stored row not yet copied; endStr marks that the
                    // stored rows are used up.
                    stream.Seek((ll) * Len, SeekOrigin.Begin);
                    endStr = stream.Read(bufOut, 0, Len) != Len;

                    cntrN = 0;
                    tmpStream2 = new FileStream(SystemInfo.GetTempPath() + Path.GetRandomFileName(), FileMode.Create);

                    List<byte[]> oldBuffersWithSameTime=null;
                    DateTime lastTime = DateTime.MinValue;
                    foreach (var ti in TimesIndN)
                    {
                        // Copies stored rows older than this parked row. When the stream runs out,
                        // t becomes DateTime.MaxValue, so the remaining parked rows pass the next
                        // test.
                        while (ti.Time > t)
                        {
                            tmpStream2.Write(bufOut, 0, Len);
                            endStr = stream.Read(bufOut, 0, Len) != Len;
                            t = endStr ? DateTime.MaxValue : valBs.read_DateTime_BE(0);
                        }
                        // The parked row falls strictly before the next stored row and is written.
                        // In continuous mode a gap over periodL adds a run pair to newTiL;
                        // non-continuous rows identical to a stored row with the same time,
                        // collected earlier, are skipped.
                        if (ti.Time < t)
                        {


                            tmpStream.Seek(ti.index * Len, SeekOrigin.Begin);
                            tmpStream.Read(bufTmp, 0, Len);
                            if (isCont)
                            {

                                var dT = ti.Time - eTime;
                                if (dT.TotalMilliseconds > periodL)
                                {
                                    newTiL.Add(new TimeIndex(eTime, cntrN - 1));
                                    newTiL.Add(new TimeIndex(ti.Time, cntrN));
                                }
                                tmpStream2.Write(bufTmp, 0, Len);
                            }
                            else
                            {
                                if (oldBuffersWithSameTime != null && lastTime == ti.Time)
                                {
                                    int i = Len;
                                    foreach (var ar in oldBuffersWithSameTime)
                                    {
                                        for (i = 0; i < Len; i++)
                                        {
                                            if (ar[i] != bufTmp[i]) break;
                                        }
                                        if (i==Len) break;
                                    }
                                    if (i == Len) continue;
                                }

                                tmpStream2.Write(bufTmp, 0, Len);
                            }
                            cntrN++;
                            eTime = ti.Time;
                        }
                        else if(!isCont)
                        {
                            // Same time as a stored row, non-continuous: every stored row with
                            // that time is copied and remembered, and the parked row is written
                            // only if it differs from each of them. In continuous mode a parked
                            // row with an existing time is not written at all.
                            lastTime = ti.Time;
                            oldBuffersWithSameTime = new List<byte[]>();
                            while (ti.Time == t)
                            {
                                oldBuffersWithSameTime.Add((byte[])bufOut.Clone());
                                tmpStream2.Write(bufOut, 0, Len);
                                endStr = stream.Read(bufOut, 0, Len) != Len;
                                t = endStr ? DateTime.MaxValue : valBs.read_DateTime_BE(0);
                            }
                            tmpStream.Seek(ti.index * Len, SeekOrigin.Begin);
                            tmpStream.Read(bufTmp, 0, Len);
                            bool change = false;
                            int i = Len;
                            foreach (var ar in oldBuffersWithSameTime)
                            {
                                for (i = 0; i < Len; i++)
                                {
                                    if (ar[i] != bufTmp[i]) break;
                                }
                                if (i == Len) break;
                            }
                            if (i < Len) change = true;
                            if (change)
                            {
                                tmpStream2.Write(bufTmp, 0, Len);
                                cntrN++;
                                eTime = ti.Time;
                            }
                        }
                    }
                    // At least one parked row was written.
                    if (cntrN > 0)
                    {
                        if (ua.endTime < eTime)
                        {
                            ua.endTime = eTime;
                        }
                        // Continuous: merges the new run pairs into the old index by time and
                        // renumbers from the third entry on, so each start becomes the previous
                        // end plus one and each end keeps its run's length. A start within periodL
                        // of the previous end joins the two runs by removing both entries.
                        // Example: after an end at index 99, a run (start 120, end 129) becomes
                        // (100, 109).
                        if (isCont)
                        {
                            newTiL.Add(new TimeIndex(eTime, cntrN - 1));
                            newTiL.AddRange(tiL);
                            TimeIndex.SortList(newTiL);
                            int Cnt = newTiL.Count;
                            for (int i = 2; i < Cnt; i += 2)
                            {
                                uint cDeltsz = newTiL[i + 1].index - newTiL[i].index;
                                newTiL[i] = new TimeIndex(newTiL[i].Time, newTiL[i - 1].index + 1);
                                newTiL[i + 1] = new TimeIndex(newTiL[i + 1].Time, newTiL[i - 1].index + cDeltsz + 1);

                                var dT = newTiL[i].Time - newTiL[i - 1].Time;
                                if (dT.TotalMilliseconds <= periodL)
                                {
                                    newTiL.RemoveAt(i);
                                    i--;
                                    newTiL.RemoveAt(i);
                                    i--;
                                    Cnt -= 2;
                                }
                            }

                            tiL = newTiL;
                        }
                        // Appends the pending stored row and everything after it, in 256 KiB
                        // blocks until a short read, so the temp file holds the whole tail from
                        // ll.
                        if (!endStr)
                        {
                            tmpStream2.Write(bufOut, 0, Len);
                            var buf2 = new byte[0x40000];    // 256 Kb
                            int a2;
                            do
                            {
                                a2 = stream.Read(buf2, 0, 0x40000);
                                tmpStream2.Write(buf2, 0, a2);
                            } while (a2 == 0x40000);
                        }

                        var buf3 = new byte[0x40000];    // 256 Kb
                        int a3;

                        {
                            // Only the tail from position ll is rewritten; rows before ll are
                            // untouched.
                            stream.Seek((ll) * Len, SeekOrigin.Begin);
                            tmpStream2.Seek(0, SeekOrigin.Begin);
                            do
                            {
                                a3 = tmpStream2.Read(buf3, 0, 0x40000);
                                stream.Write(buf3, 0, a3);
                            } while (a3 == 0x40000);

                            // Non-continuous: entries after the earliest parked time were removed
                            // above, so index entries are re-read at every multiple of DivInd from
                            // ll up to the new row count. For ll 120 and DivInd 50, next starts at
                            // 150.
                            if (!isCont)
                            {
                                uint newCnt = cntr + cntrN;

                                uint next = (((ll + DivInd - 1) / DivInd) * DivInd);

                                while (next < newCnt)
                                {
                                    stream.Position = next * Len;
                                    var dt = ReadTime();

                                    tiL.Add(new TimeIndex(dt, next));
                                    next += DivInd;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Nothing was written, so the index that the non-continuous pass trimmed
                        // is restored.
                        tiL = oldTiL;
                    }
                }

                stream.Flush();
                // Parked rows that were written add to the row count; cntrN is 0 here when none
                // were.
                ua.Count = cntr + cntrN;
                ua.SetTimeIndexes(tiL);
                // The pack is committed under the time of its first index entry.
                ds.CommitBinPack(ua, tiL[0].Time, s);
                UniArchiveBinPack.ThrottledGC();
                return;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    // Runs whether the save succeeded or not; tmpStream is deleted only when it is
                    // a FileStream.
                    if (tmpStream != null) tmpStream.Close();
                    if (tmpStream2 != null) tmpStream2.Close();
                    if (tmpStream2 != null) File.Delete(tmpStream2.Name);
                    if (tmpStream is FileStream) File.Delete((tmpStream as FileStream).Name); 
                }
                catch(Exception e)
                {
                    LogFnc.LogDebug(e, "SaveRow", 1260);
                }
            }
        }
        /// <summary>
        /// Ends the appender. It logs pending counters, then either saves the open pack and commits
        /// the transaction opened by the constructor, or rolls the transaction back without saving.
        /// Returns true in both cases.
        /// </summary>
        public bool Finish(bool Commit)
        {
            LogStats();
            if (Commit)
            {
                SaveRow();
                ds.CommitTransaction(s);
            }
            else
            {
                ds.RollBackTransaction(s);
            }
            return true;
        }
        /// <summary>
        /// Returns the position of the first stored row whose time is at or after time, and sets
        /// time to that row's time (DateTime.MaxValue when there is none). A start position comes
        /// from the index and is then corrected by reading row times one by one.
        /// </summary>
        public uint FindGreater(ref DateTime time)
        {
            int cv = tiL.Count;
            uint res = (uint)(cv > 0 ? tiL[cv - 1].index : 0);
            // Continuous: an odd entry is a run end, so the time lies inside that run and the
            // position is the run start plus the whole periods elapsed. A run starting at 10:00:00
            // at row 100, period 1000 and time 10:00:05.5 give 100 + 5 = 105.
            if (period != 0)
            {
                for (int i = 0; i < cv; i++)
                {
                    var ti = tiL[i];
                    if (ti.Time >= time)
                    {
                        if ((i % 2) == 1)
                        {
                            ti = tiL[i - 1];
                            res = ti.index + (uint)((time - ti.Time).TotalMilliseconds / period);
                        }
                        else
                        {
                            res = ti.index;
                        }
                        break;
                    }
                }
            }
            else
            {
                // Non-continuous: uses the first sparse entry at or after the time; if there is
                // none, the last entry's position from above stands.
                foreach (var ti in tiL)
                {
                    if (ti.Time >= time)
                    {
                        res = ti.index;
                        break;
                    }
                }
            }
            // The seek is needed because ReadTime reads from the current position.
            stream.Seek(res * Len, SeekOrigin.Begin);
            var buf = ReadTime();
            if (buf == time)
            {
                time = buf;
                return res;
            }
            // The estimate is too far: steps back while earlier rows are still at or after the
            // time and returns the first such row; reaching row 0 returns 0.
            if (buf > time)
            {
                DateTime ot = buf;
                while (res > 0)
                {
                    res--;
                    stream.Seek(res * Len, SeekOrigin.Begin);
                    buf = ReadTime();
                    if (buf < time)
                    {
                        time = ot;
                        return res + 1;
                    }
                    ot = buf;
                }
                time = ot;
                return 0;
            }
            else
            {
                // The estimate is too early: steps forward. Past the end, ReadTime returns
                // DateTime.MaxValue, which ends the loop.
                do
                {
                    res++;
                    stream.Seek(res * Len, SeekOrigin.Begin);
                    buf = ReadTime();
                } while (buf < time);
                time = buf;
                return res;
            }
        }

        /// <summary>
        /// Reads the 8-byte timestamp at the current position into the shared buffer, advancing the
        /// stream by 8; a short read returns DateTime.MaxValue as the end-of-data marker.
        /// </summary>
        private DateTime ReadTime()
        {
            if(stream.Read(ba.bytes,0,8)<8)
            {
                return DateTime.MaxValue;
            }
            else return ba.read_DateTime_BE(0);
        }
    }
    /// <summary>
    /// Wraps any exception raised inside AddRow, keeping its message and holding the original as
    /// the inner exception.
    /// </summary>
    public class AddRowException : Exception
    {
        public AddRowException(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }

    /// <summary>
    /// Links a time to a row position inside a pack; serialised as 12 bytes, a big-endian 32-bit
    /// index followed by an 8-byte big-endian time.
    /// </summary>
    public struct TimeIndex
    {
        public DateTime Time;
        public uint index;
        public TimeIndex(DateTime Time, uint index)
        {
            this.Time = Time;
            this.index = index;
        }
        /// <summary>
        /// Reads the index and then the time, the same order ToBA writes.
        /// </summary>
        public TimeIndex(QUADETOR.Structures.ByteArray ba)
        {
            index = ba.read_u32_BE();
            Time = ba.read_DateTime_BE();
        }
        /// <summary>
        /// Orders by Time only; List.Sort is not stable, so entries with equal times may change
        /// order.
        /// </summary>
        public static void SortList(List<TimeIndex> list)
        {
            list.Sort((a, b) =>{
                return a.Time.CompareTo(b.Time);});
        }
        public void ToBA(QUADETOR.Structures.ByteArray ba)
        {
            ba.append_u32_BE(index);
            ba.append_DateTime_BE(Time);
        }
        /// <summary>
        /// Decodes whole 12-byte entries and ignores a trailing partial one: 30 bytes give 24, so
        /// two entries. The reads take no offset, so each entry comes from ba's own read position,
        /// and i only counts entries.
        /// </summary>
        public static List<TimeIndex> FromBA(QUADETOR.Structures.ByteArray ba)
        {
            List<TimeIndex> l = new List<TimeIndex>();
            int len = ba.bytes.Length;
            len = (len / 12) * 12;
            for(int i = 0; i < len; i += 12)
            {
                l.Add(new TimeIndex(ba));
            }
            return l;
        }
    }
}
