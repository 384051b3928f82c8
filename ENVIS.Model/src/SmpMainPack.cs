/*
 * Groups consecutive archive records into time buckets and stores one averaged record per bucket.
 * For each bucket it sums every numeric field slot by slot, skipping no-data markers, keeps
 * per-field minimums and maximums, and also stores the raw bytes of every member row. In stream
 * mode, addData(ByteArray) is called once per record and flushes through Save whenever a bucket,
 * flag or gap rule ends the group; the last pending group is written only by such a flush or by a
 * direct Save call. The single-argument constructor with addData(main) and GetSum merges records
 * without any time splitting and returns the result instead of saving it. Static helpers cut an
 * aggregate's Data back into rows by timestamp, and ConvertToSMP maps another structure onto an
 * SmpArchiveMainDB through lazily built shared static objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
    // Részidőátlag
    public class SmpMainPack
    {
        /// <summary>
        /// Used when the registry has no AggregationCount entry; GetRowCount then clamps whatever
        /// it reads to 0..10000.
        /// </summary>
        public const int DefaultRowCount = 1000;
        /// <summary>
        /// These five statics are used only by ConvertToSMP. Each is built on the first call that
        /// finds it null and is then reused by every later call, so the objects made while
        /// converting the first input also serve all later inputs.
        /// </summary>
        public static SmpArcConfigDB arcConfigDeviceDB = null;
        public static SmpConfigsDB configsDB = null;
        public static ByteArray ba = null;
        public static ClassInfos ci = null;
        public static SmpMeasNameDB mName = null;
        /// <summary>
        /// Read once when the class is initialized; constructors turn it into interval, so a later
        /// change only affects packs built afterwards.
        /// </summary>
        static int _RowCount = GetRowCount();
        /// <summary>
        /// The getter returns the cached value without rereading the registry; the setter clamps to
        /// 0..10000 and persists.
        /// </summary>
        public static int RowCount { get => _RowCount; set => SetRowCount(value); }
        /// <summary>
        /// Result object of the current group: the first record added after a reset, whose averaged
        /// slots, min/max fields, flags and time span are overwritten as further records arrive.
        /// </summary>
        public SmpSimonMainDBBase avgMain;
        public SmpConfigsDB configs;
        public SmpMeasNameDB measName;
        /// <summary>
        /// Number of records merged into the current group; 0 means nothing is pending, and 1 makes
        /// Save store the record unaveraged.
        /// </summary>
        int cnt;
        /// <summary>
        /// Selects SIMONArchiveMainDB instead of SmpArchiveMainDB when raw records are parsed and
        /// rebuilt.
        /// </summary>
        bool simon;

        /// <summary>
        /// Running sum and valid-sample count per field slot. The slot order is fixed by addAvg and
        /// must be read back in the same order by AvgMain; the arrays are sized from a group's
        /// first record and dropped when the next group starts.
        /// </summary>
        float[] sumData;
        uint[] DataCntr;

        /// <summary>
        /// Same pair for the 16-bit values of HarmBA, one slot per value.
        /// </summary>
        float[] sumHarm;
        uint[] HarmCntr;

        /// <summary>
        /// Stream mode with no restriction to empty intervals.
        /// </summary>
        public SmpMainPack(SmpConfigsDB configs, Session session, SmpMeasNameDB measName, bool SIMON) : this(configs, session, measName, SIMON, null)
        {
        }

        /// <summary>
        /// Bucket width in seconds after construction, or 0 when records are not grouped at all.
        /// </summary>
        int interval;
        /// <summary>
        /// Largest gap in seconds allowed between two consecutive records of one group.
        /// </summary>
        float mInterval;
        ClassInfos ClInfos;


        /// <summary>
        /// When non-null, only records whose time lies inside one of these ranges, both ends
        /// included, are processed; all others are reported as already stored.
        /// </summary>
        List<DateRange> EmptyIntervals;
        /// <summary>
        /// Builds a streaming pack by precomputing the harmonic split point, the class info of the
        /// record type, the bucket width and the gap limit from the archive interval and RowCount.
        /// RowCount 0 or 1 sets interval to 0, so addData saves each record alone; in that case
        /// AddFD keeps its default of 0 because it is assigned only at the end of the full path.
        /// </summary>
        public SmpMainPack(SmpConfigsDB configs, Session session, SmpMeasNameDB measName, bool SIMON, List<DateRange> EmptyIntervals)
        {
            this.EmptyIntervals = EmptyIntervals;
            simon = SIMON;
            this.configs = configs;
            this.measName = measName;
            // Needs configs, so it must follow that assignment.
            uhelStart = GetUhelStart();
            ClInfos = new ClassInfos(session, simon ? typeof(SIMONArchiveMainDB) : typeof(SmpArchiveMainDB));
            // Returns before the archive configuration is read, so the gap limit stays 0 too.
            if (RowCount <= 1)
            {
                interval = 0;
                return;
            }

            // The gap limit is the recording interval plus ten percent plus 0.2 s: RecInterval 1
            // gives 1 * 1.1 + 0.2 = 1.3 s, so a record arriving 2 s after the previous one starts
            // a new group.
            int arcInterval = configs.arcConfig.RecInterval;
            if (arcInterval == -1)
            {   //változó
                interval = 2;
                mInterval = 0.42f;
            }
            else
            {
                interval = arcInterval * 10;
                mInterval = (interval / 10f) * 1.1f + 0.2f;
            }
            // interval now holds RowCount recording intervals times ten; (interval + 9) / 10
            // removes the factor with rounding up, and the result is raised to the next fixed
            // bucket size. Example: RecInterval 1 with RowCount 1000 gives 10000, then 1000, so a
            // 7200 s bucket; the variable case gives 2 * 1000 = 2000, then 200, so a 600 s bucket.
            interval *= RowCount;
            int tmpinterval = (interval + 9) / 10;
            if (tmpinterval <= 600) interval = 600;		// 10 perc
            else if (tmpinterval <= 7200) interval = 7200;		// 2 óra
            else if (tmpinterval <= 86400) interval = 86400;		// 1 nap
            else interval = 604800;		// 1 hét

            // Seconds added before the bucket division so that weekly buckets begin on the
            // culture's first day of week. DateTime tick zero falls on a Monday, so Monday gives
            // (8 - 1) % 7 = 0 and Sunday gives (8 - 0) % 7 = 1 day = 86400 s. The 600, 7200 and
            // 86400 s buckets divide a day evenly, so a whole-day shift does not move their
            // boundaries.
            AddFD = ((8 - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7) * 3600 * 24;
        }

        /// <summary>
        /// Reads the stored row count and clamps it into 0..10000; a negative entry becomes 0.
        /// </summary>
        private static int GetRowCount()
        {
            int tmp = RegENVIS.Read("AggregationCount", DefaultRowCount);
            if (tmp < 0) tmp = 0;
            else if (tmp > 10000) tmp = 10000;
            return tmp;
        }
        /// <summary>
        /// Clamps like GetRowCount before caching and writing the value back, so the registry never
        /// holds an out-of-range count from this path.
        /// </summary>
        public static void SetRowCount(int Rows)
        {
            if (Rows < 0) Rows = 0;
            else if (Rows > 10000) Rows = 10000;
            _RowCount = Rows;
            RegENVIS.writeInt("AggregationCount", _RowCount);
        }
        /// <summary>
        /// Offset in seconds applied to both times in the bucket comparison of addData.
        /// </summary>
        int AddFD;

        /// <summary>
        /// Raw bytes of each record of the group, concatenated in arrival order; Save stores them
        /// as Data, which findObject and getCollection later cut back into rows.
        /// </summary>
        List<byte> DataList = new List<byte>();
        /// <summary>
        /// True when the next record must start a new group; Save sets it, so the record after a
        /// flush resets every accumulator.
        /// </summary>
        bool first = true;
        /// <summary>
        /// Bit 0 of flags of the previous record, used together with the time direction to decide a
        /// flush.
        /// </summary>
        bool oldPF = false;
        /// <summary>
        /// Shifted local time of the previous record, which is the value compared in the bucket and
        /// gap checks.
        /// </summary>
        DateTime lastTime = DateTime.MinValue;
        /// <summary>
        /// Number of leading HarmBA values read as unsigned; the remaining values are signed.
        /// </summary>
        int uhelStart;
        /// <summary>
        /// Starts from half of getHarmLength, which matches AddHarm's count of 16-bit values. When
        /// flag bit 0x40 is set, one group is subtracted for each of bits 4..7 set in harm.
        /// Example: harm_degree 0x68 has 0x40 set and 0x80 clear, so a group is 0x28 / 2 + 1 = 21
        /// values, times 3 feeders = 63; with bits 4 and 5 of harm set, the result drops by 126.
        /// </summary>
        private int GetUhelStart()
        {
            int uhelStart = configs.arcConfig.getHarmLength() / 2;
            int phases = configs.arcConfig.NumberOfActiveFeeders;
            byte flag = configs.arcConfig.harm_degree;

            if ((flag & 0x40) != 0)  // only active harmonics according to flag
            {
                // Bit 0x80 chooses whether the low six bits are halved before adding one.
                int commGroupLengthShort = (((flag & 0x80) == 0) ? (flag & 0x3F) / 2 : (flag & 0x3F)) + 1;
                commGroupLengthShort *= phases;

                for (int i = 0; i < 4; i++)
                {
                    if ((configs.arcConfig.harm & (1 << (i + 4))) != 0)
                    {   // elsősorban azok kerülnek le amiket nem számol a készülék
                        uhelStart -= commGroupLengthShort;
                    }
                }
            }
            // A negative or zero result gives 0, so every harmonic value is then read as signed.
            if (uhelStart <= 0) return 0;
            return uhelStart;
        }

        /// <summary>
        /// Convenience overload that discards the alreadyAtDB result.
        /// </summary>
        public bool addData(ByteArray ba)
        {
            bool alreadyAtDB;
            return addData(ba, out alreadyAtDB);
        }
        /// <summary>
        /// Parses one raw record and then drops it, saves it alone, or merges it into the current
        /// group, flushing the previous group first when needed. It returns false for an invalid
        /// timestamp, for a record outside EmptyIntervals, or when the flush of the previous group
        /// failed; in the last case the record is still merged into the new group. Otherwise it
        /// returns true, including when the record is only buffered.
        /// </summary>
        public bool addData(ByteArray ba, out bool alreadyAtDB)
        {
            alreadyAtDB = false;
            SmpSimonMainDBBase main;

            if (simon)
                main = new SIMONArchiveMainDB(ba, configs, measName.Session as Session, measName, ClInfos, false, null, false);
            else
                main = new SmpArchiveMainDB(ba, configs, measName.Session as Session, measName, ClInfos, false);


            // Records at or before the invalid-time marker are dropped before any state changes.
            if (main.key.Time <= QUADETORTime.QuadetorInvalidTime) return false;

            // akkor valószínűleg ennek már benne kell lennie az adatbázisban
            if (EmptyIntervals != null && !isInsideIntervals(main.key.Time))
                { alreadyAtDB = true; return false; }

            // Without grouping, each record becomes a group of one: cnt 1 makes Save store it
            // unaveraged with an invalid endTime.
            if (interval == 0)
            {
                cnt = 1;
                avgMain = main;
                return Save();
            }

            bool hulyaAdat = true;
            // Subtracting 0.1 s puts a record stamped exactly on a bucket boundary into the bucket
            // it closes: 10:10:00.000 becomes 10:09:59.900, so with 600 s buckets it joins the
            // 10:00 to 10:10 group.
            DateTime time= main.key.TimeLocal.AddSeconds(-0.1);
            // True when time runs backwards compared with the previous record.
            bool ujme = this.lastTime > time;
            // Bit 0 of this record's flags; it is kept in oldPF for the next call.
            bool ujpeter = (main.flags & 1) > 0;
            if (!first)
            {
                bool clearCalc = false;
                // Flushes when time went backwards and the previous record had bit 0 set, or when
                // time moved forward and this record has bit 0 set.
                if (ujme && oldPF || !ujme && ujpeter) clearCalc = true;

                if (!clearCalc)
                {
                    // Both times become whole seconds since tick zero, are shifted by AddFD and
                    // are divided by the bucket width; different quotients mean the new record
                    // belongs to another bucket. Example with 600 s: shifted times 10:09:59 and
                    // 10:10:00 give quotients one apart.
                    var avgrStart = (lastTime.Ticks / 10000000 + AddFD) / interval;
                    var rangeInterval = (time.Ticks / 10000000 + AddFD) / interval;
                    clearCalc = avgrStart != rangeInterval;
                }
                if (!clearCalc)
                {
                    // The absolute gap also ends a group inside one bucket when records are
                    // missing; dropping the sign measures a backward step the same way.
                    float msec = (float)(time - lastTime).TotalSeconds;
                    if (msec < 0) msec = -msec;

                    clearCalc = msec > mInterval;
                }
                if (clearCalc)
                {
                    // Save closes the previous group and sets first, so the block below starts a
                    // new group with this record; the Save result becomes the return value.
                    hulyaAdat = Save();
                }
            }

            oldPF = ujpeter;
            // At the start of a group, this record becomes avgMain, whose own fields will later
            // hold the averaged values. All accumulators are dropped so that the Add calls below
            // size them from this record.
            if (first)
            {
                DataList = new List<byte>();
                avgMain = main;
                avgMain.endTime=avgMain.key.Time;
                cnt = 0;
                sumData = null;
                sumHarm = null;
                DataCntr = null;
                HarmCntr = null;
                first = false;
            }
            // The raw bytes are kept so the individual rows can be recovered from the saved
            // aggregate.
            DataList.AddRange(ba.bytes);

            // key.Time tracks the earliest member time and endTime the latest, so arrival order
            // does not matter.
            if (avgMain.key.Time > main.key.Time)
                avgMain.key.Time = main.key.Time;
            if (avgMain.endTime < main.key.Time)
                avgMain.endTime = main.key.Time;
            // Every record, the first one included, passes through these calls, so sums count it
            // and min/max start from its own values.
            AddHarm(main);
            addAvg(main);
            addMin(main);
            addMax(main);
            addBools(main);

            cnt++;
            // Stores the shifted time, matching what the next call compares against.
            this.lastTime = time;
            return hulyaAdat;
        }

        /// <summary>
        /// Linear scan over the ranges; true on the first range that contains the time, with both
        /// ends inclusive.
        /// </summary>
        private bool isInsideIntervals(DateTime time)
        {
            foreach (DateRange dr in this.EmptyIntervals)
            {
                if (time >= dr.DateMin && time <= dr.DateMax)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds each big-endian 16-bit value of HarmBA to its slot: the first uhelStart values are
        /// read as unsigned and 65535 is skipped, the rest are read as signed and 32767 is skipped.
        /// The arrays are sized from the group's first non-empty block.
        /// </summary>
        private void AddHarm(SmpSimonMainDBBase main)
        {
            byte[] buffer = main.HarmBA;
            if (buffer == null || buffer.Length == 0) return;
            ByteArray harm = new ByteArray(buffer);
            int len = buffer.Length / 2;

            if (sumHarm == null)
                sumHarm = new float[len];
            if (HarmCntr == null)
                HarmCntr = new uint[len];

            // A later block shorter than the one that sized the arrays is ignored completely.
            if (sumHarm.Length > len) return;
            for (int i = 0; i < uhelStart; i++)		// ushort
            {
                ushort current = harm.read_u16_BE();
                if (current != 65535)
                {
                    HarmCntr[i]++;
                    sumHarm[i] += current;
                }
            }
            for (int i = uhelStart; i < len; i++)		// short
            {
                short current = harm.read_s16_BE();
                if (current != 32767)
                {
                    HarmCntr[i]++;
                    sumHarm[i] += current;
                }
            }
        }

        /// <summary>
        /// Flattens the record's averaged groups into consecutive slots and adds each valid value
        /// to sumData, counting it in DataCntr. The slot count comes first from which groups are
        /// non-null: 4 for each voltage, current, power, THD and phase group, 6 for flicker, 2 for
        /// fdb and 4 for each DC group. A record whose count differs from that of the group's first
        /// record is skipped, because its slots would not line up.
        /// </summary>
        private void addAvg(SmpSimonMainDBBase main)
        {
            SmpArchiveMainUDB[] array = new SmpArchiveMainUDB[] { main.Ufh, main.avg_uLL, main.avg_uLN };
            List<SmpArchiveMainIDB> i = new List<SmpArchiveMainIDB>();
            List<SmpArchiveMainPDB> p = new List<SmpArchiveMainPDB>();
            List<SmpArchiveMainTHDDB> t = new List<SmpArchiveMainTHDDB>();
            List<SmpArchiveMainFiDB> fi = new List<SmpArchiveMainFiDB>();
            // The order used here (the voltage array, then the createAvgLists groups, then
            // flicker, fdb, Udc and Idc) is the slot layout AvgMain relies on; changing one side
            // without the other shifts every value.
            createAvgLists(ref main, ref i, ref p, ref t, ref fi);
            SmpArchiveMainFlickerDB flikr = main.flikr;
            SmpArchiveMainfDB fdb = main.fdb;
            //  harm nincs, elkülönítve van

            int len = 0;
            for (int x = 0; x < array.Length; x++)
            {
                if (array[x] != null) len += 4;
            }
            for (int x = 0; x < i.Count; x++)
            {
                if (i[x] != null) len += 4;
            }
            for (int x = 0; x < p.Count; x++)
            {
                if (p[x] != null) len += 4;
            }
            for (int x = 0; x < t.Count; x++)
            {
                if (t[x] != null) len += 4;
            }
            for (int x = 0; x < fi.Count; x++)
            {
                if (fi[x] != null) len += 4;
            }
            if (flikr != null) len += 3 * 2;
            if (fdb != null) len += 2;

            SmpArchiveMainDCDB dcudcdb = main.Udc;
            SmpArchiveMainDCDB dcidcdb = main.Idc;
            if (dcudcdb != null)
                len += 2 * 2;
            if (dcidcdb != null)
                len += 2 * 2;


            // Sized only by the first record after a reset; the length check below compares later
            // records against it.
            if (sumData == null)
                sumData = new float[len];

            if (DataCntr == null)
                DataCntr = new uint[len];

            if (sumData.Length != len) return;
            // Slot index, separate from the record-count field of the same name. Each field
            // advances it whether or not its value counted, which keeps positions fixed.
            int cnt = 0;
            for (int x = 0; x < array.Length; x++)
            {
                if (array[x] != null)
                {
                    // 65535 marks an unsigned value without data. Such values add neither to the
                    // sum nor to the count, so the average covers valid samples only. Example:
                    // 230, 65535 and 232 give a sum of 462 over a count of 2, so an average of
                    // 231.
                    if (array[x].u1 != 65535) { DataCntr[cnt]++; sumData[cnt] += array[x].u1; }
                    cnt++;
                    if (array[x].u2 != 65535) { DataCntr[cnt]++; sumData[cnt] += array[x].u2; }
                    cnt++;
                    if (array[x].u3 != 65535) { DataCntr[cnt]++; sumData[cnt] += array[x].u3; }
                    cnt++;
                    if (array[x].u4 != 65535) { DataCntr[cnt]++; sumData[cnt] += array[x].u4; }
                    cnt++;
                }
            }
            for (int x = 0; x < i.Count; x++)
            {
                if (i[x] != null)
                {
                    if (i[x].i1 != 65535) { DataCntr[cnt]++; sumData[cnt] += i[x].i1; }
                    cnt++;
                    if (i[x].i2 != 65535) { DataCntr[cnt]++; sumData[cnt] += i[x].i2; }
                    cnt++;
                    if (i[x].i3 != 65535) { DataCntr[cnt]++; sumData[cnt] += i[x].i3; }
                    cnt++;
                    if (i[x].i4 != 65535) { DataCntr[cnt]++; sumData[cnt] += i[x].i4; }
                    cnt++;
                }
            }
            for (int x = 0; x < p.Count; x++)
            {
                if (p[x] != null)
                {
                    // NaN marks a missing power value.
                    if (!float.IsNaN(p[x].p1)) { DataCntr[cnt]++; sumData[cnt] += p[x].p1; }
                    cnt++;
                    if (!float.IsNaN(p[x].p2)) { DataCntr[cnt]++; sumData[cnt] += p[x].p2; }
                    cnt++;
                    if (!float.IsNaN(p[x].p3)) { DataCntr[cnt]++; sumData[cnt] += p[x].p3; }
                    cnt++;
                    if (!float.IsNaN(p[x].p4)) { DataCntr[cnt]++; sumData[cnt] += p[x].p4; }
                    cnt++;
                }
            }
            for (int x = 0; x < t.Count; x++)
            {
                if (t[x] != null)
                {
                    if (t[x].t1 != 65535) { DataCntr[cnt]++; sumData[cnt] += t[x].t1; }
                    cnt++;
                    if (t[x].t2 != 65535) { DataCntr[cnt]++; sumData[cnt] += t[x].t2; }
                    cnt++;
                    if (t[x].t3 != 65535) { DataCntr[cnt]++; sumData[cnt] += t[x].t3; }
                    cnt++;
                    if (t[x].t4 != 65535) { DataCntr[cnt]++; sumData[cnt] += t[x].t4; }
                    cnt++;
                }
            }
            for (int x = 0; x < fi.Count; x++)
            {
                if (fi[x] != null)
                {
                    // Signed phase values use 32767 as their no-data marker.
                    if (fi[x].fi1 != 32767) { DataCntr[cnt]++; sumData[cnt] += fi[x].fi1; }
                    cnt++;
                    if (fi[x].fi2 != 32767) { DataCntr[cnt]++; sumData[cnt] += fi[x].fi2; }
                    cnt++;
                    if (fi[x].fi3 != 32767) { DataCntr[cnt]++; sumData[cnt] += fi[x].fi3; }
                    cnt++;
                    if (fi[x].fi4 != 32767) { DataCntr[cnt]++; sumData[cnt] += fi[x].fi4; }
                    cnt++;
                }
            }
            if (flikr != null)
            {
                if (flikr.flikr_Plt1 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Plt1; }
                cnt++;
                if (flikr.flikr_Plt2 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Plt2; }
                cnt++;
                if (flikr.flikr_Plt3 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Plt3; }
                cnt++;
                if (flikr.flikr_Pst1 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Pst1; }
                cnt++;
                if (flikr.flikr_Pst2 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Pst2; }
                cnt++;
                if (flikr.flikr_Pst3 != 65535) { DataCntr[cnt]++; sumData[cnt] += flikr.flikr_Pst3; }
                cnt++;
            }
            if (fdb != null)
            {
                // avg_f is counted only within 4000..7000; values outside that range are left out
                // of both sum and count.
                if (fdb.avg_f >= 4000 && fdb.avg_f <= 7000) { DataCntr[cnt]++; sumData[cnt] += fdb.avg_f; }
                cnt++;
                if (fdb.avg_temp != 65535) { DataCntr[cnt]++; sumData[cnt] += fdb.avg_temp; }
                cnt++;
            }
            if (dcudcdb != null)
            {
                // DC values use QUADETORConvert.IsNaN as their no-data test.
                if (!QUADETORConvert.IsNaN(dcudcdb.dc1)) { DataCntr[cnt]++; sumData[cnt] += dcudcdb.dc1; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcudcdb.dc2)) { DataCntr[cnt]++; sumData[cnt] += dcudcdb.dc2; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcudcdb.dc3)) { DataCntr[cnt]++; sumData[cnt] += dcudcdb.dc3; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcudcdb.dc4)) { DataCntr[cnt]++; sumData[cnt] += dcudcdb.dc4; }
                cnt++;
            }
            if (dcidcdb != null)
            {
                if (!QUADETORConvert.IsNaN(dcidcdb.dc1)) { DataCntr[cnt]++; sumData[cnt] += dcidcdb.dc1; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcidcdb.dc2)) { DataCntr[cnt]++; sumData[cnt] += dcidcdb.dc2; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcidcdb.dc3)) { DataCntr[cnt]++; sumData[cnt] += dcidcdb.dc3; }
                cnt++;
                if (!QUADETORConvert.IsNaN(dcidcdb.dc4)) { DataCntr[cnt]++; sumData[cnt] += dcidcdb.dc4; }
                cnt++;
            }
        }

        /// <summary>
        /// Lowers each minimum field of avgMain to the record's value. Both objects must be the
        /// same record type, otherwise nothing happens. SIMON records are handled set by set, and
        /// both kinds end in AddMinBase for the shared fields.
        /// </summary>
        private void addMin(SmpSimonMainDBBase main)
        {
            if (avgMain is SmpArchiveMainDB && main is SmpArchiveMainDB)
            {
                SmpArchiveMainDB tmp = main as SmpArchiveMainDB;
                SmpArchiveMainDB avg = avgMain as SmpArchiveMainDB;
                AddMinP(avg.min_P, tmp.min_P);
                AddMinP(avg.min_Pfh, tmp.min_Pfh);
                AddMinP(avg.min_Pfhminus, tmp.min_Pfhminus);
                AddMinP(avg.min_Pminus, tmp.min_Pminus);
                AddMinP(avg.min_Q, tmp.min_Q);
                AddMinP(avg.min_Qfh, tmp.min_Qfh);
                AddMinP(avg.min_Qfhminus, tmp.min_Qfhminus);
                AddMinP(avg.min_Qminus, tmp.min_Qminus);
                AddMinP(avg.min_S, tmp.min_S);
                AddMinP(avg.min_D, tmp.min_D);
                if (tmp.min_iL != null && avg.min_iL != null)
                {
                    // A plain less-than comparison on ushort is enough: the 65535 marker is the
                    // largest value, so it never replaces a real minimum, while a marker held by
                    // avgMain is replaced by any real value.
                    if (tmp.min_iL.i1 < avg.min_iL.i1) avg.min_iL.i1 = tmp.min_iL.i1;
                    if (tmp.min_iL.i2 < avg.min_iL.i2) avg.min_iL.i2 = tmp.min_iL.i2;
                    if (tmp.min_iL.i3 < avg.min_iL.i3) avg.min_iL.i3 = tmp.min_iL.i3;
                    if (tmp.min_iL.i4 < avg.min_iL.i4) avg.min_iL.i4 = tmp.min_iL.i4;
                }
                if (tmp.min_iTHD != null && avg.min_iTHD != null)
                {
                    if (tmp.min_iTHD.t1 < avg.min_iTHD.t1) avg.min_iTHD.t1 = tmp.min_iTHD.t1;
                    if (tmp.min_iTHD.t2 < avg.min_iTHD.t2) avg.min_iTHD.t2 = tmp.min_iTHD.t2;
                    if (tmp.min_iTHD.t3 < avg.min_iTHD.t3) avg.min_iTHD.t3 = tmp.min_iTHD.t3;
                    if (tmp.min_iTHD.t4 < avg.min_iTHD.t4) avg.min_iTHD.t4 = tmp.min_iTHD.t4;
                }
                AddMinBase(main);
            }
            else if (avgMain is SIMONArchiveMainDB && main is SIMONArchiveMainDB)
            {
                SIMONArchiveMainDB tmp = main as SIMONArchiveMainDB;
                SIMONArchiveMainDB avg = avgMain as SIMONArchiveMainDB;
                addMinSimonSet(avg.set1, tmp.set1);
                addMinSimonSet(avg.set2, tmp.set2);
                addMinSimonSet(avg.set3, tmp.set3);
                addMinSimonSet(avg.set4, tmp.set4);
                addMinSimonSet(avg.set5, tmp.set5);
                addMinSimonSet(avg.set6, tmp.set6);
                addMinSimonSet(avg.set7, tmp.set7);
                addMinSimonSet(avg.set8, tmp.set8);
                addMinSimonSet(avg.set9, tmp.set9);
                addMinSimonSet(avg.set10, tmp.set10);
                addMinSimonSet(avg.set11, tmp.set11);
                addMinSimonSet(avg.set12, tmp.set12);
                addMinSimonSet(avg.set13, tmp.set13);
                addMinSimonSet(avg.set14, tmp.set14);
                addMinSimonSet(avg.set15, tmp.set15);
                addMinSimonSet(avg.set16, tmp.set16);
                AddMinBase(main);
            }
        }

        /// <summary>
        /// Minimum merge of the fields common to both record types: voltages, voltage THD, fdb and
        /// the DC min/max sub-objects, each only when both sides have it.
        /// </summary>
        private void AddMinBase(SmpSimonMainDBBase main)
        {
            if (main.min_uLL != null && avgMain.min_uLL != null)
            {
                if (main.min_uLL.u1 < avgMain.min_uLL.u1) avgMain.min_uLL.u1 = main.min_uLL.u1;
                if (main.min_uLL.u2 < avgMain.min_uLL.u2) avgMain.min_uLL.u2 = main.min_uLL.u2;
                if (main.min_uLL.u3 < avgMain.min_uLL.u3) avgMain.min_uLL.u3 = main.min_uLL.u3;
            }
            if (main.min_uLN != null && avgMain.min_uLN != null)
            {
                if (main.min_uLN.u1 < avgMain.min_uLN.u1) avgMain.min_uLN.u1 = main.min_uLN.u1;
                if (main.min_uLN.u2 < avgMain.min_uLN.u2) avgMain.min_uLN.u2 = main.min_uLN.u2;
                if (main.min_uLN.u3 < avgMain.min_uLN.u3) avgMain.min_uLN.u3 = main.min_uLN.u3;
                if (main.min_uLN.u4 < avgMain.min_uLN.u4) avgMain.min_uLN.u4 = main.min_uLN.u4;
            }
            if (main.min_uTHD != null && avgMain.min_uTHD != null)
            {
                if (main.min_uTHD.t1 < avgMain.min_uTHD.t1) avgMain.min_uTHD.t1 = main.min_uTHD.t1;
                if (main.min_uTHD.t2 < avgMain.min_uTHD.t2) avgMain.min_uTHD.t2 = main.min_uTHD.t2;
                if (main.min_uTHD.t3 < avgMain.min_uTHD.t3) avgMain.min_uTHD.t3 = main.min_uTHD.t3;
                if (main.min_uTHD.t4 < avgMain.min_uTHD.t4) avgMain.min_uTHD.t4 = main.min_uTHD.t4;
            }
            // The stored min_f is replaced when the new value is smaller or the stored one is
            // below 4000, but only by a value of at least 4000. Example: stored 0 and new 4990
            // give 4990; stored 4990 and new 3000 leave 4990.
            if (main.fdb != null && avgMain.fdb != null)
            {
                // 2022.07.21, 2.2.3,  f meghatározása
                if (main.fdb.min_f < avgMain.fdb.min_f || avgMain.fdb.min_f < 4000)
                {
                    if (main.fdb.min_f >= 4000) avgMain.fdb.min_f = main.fdb.min_f;
                }
                if (main.fdb.min_temp < avgMain.fdb.min_temp) avgMain.fdb.min_temp = main.fdb.min_temp;
            }
            if (main.Udc != null && avgMain.Udc != null)
            {
                // DC minima compare floats directly and need the minmax sub-object on both sides.
                SmpArchiveMainDCMMDB minmax = main.Udc.minmax;
                SmpArchiveMainDCMMDB avgminmax = avgMain.Udc.minmax;
                if (minmax != null && avgminmax != null)
                {
                    if (minmax.dcMin1 < avgminmax.dcMin1) avgminmax.dcMin1 = minmax.dcMin1;
                    if (minmax.dcMin2 < avgminmax.dcMin2) avgminmax.dcMin2 = minmax.dcMin2;
                    if (minmax.dcMin3 < avgminmax.dcMin3) avgminmax.dcMin3 = minmax.dcMin3;
                    if (minmax.dcMin4 < avgminmax.dcMin4) avgminmax.dcMin4 = minmax.dcMin4;
                }
            }
            if (main.Idc != null && avgMain.Idc != null)
            {
                SmpArchiveMainDCMMDB minmax = main.Idc.minmax;
                SmpArchiveMainDCMMDB avgminmax = avgMain.Idc.minmax;
                if (minmax != null && avgminmax != null)
                {
                    if (minmax.dcMin1 < avgminmax.dcMin1) avgminmax.dcMin1 = minmax.dcMin1;
                    if (minmax.dcMin2 < avgminmax.dcMin2) avgminmax.dcMin2 = minmax.dcMin2;
                    if (minmax.dcMin3 < avgminmax.dcMin3) avgminmax.dcMin3 = minmax.dcMin3;
                    if (minmax.dcMin4 < avgminmax.dcMin4) avgminmax.dcMin4 = minmax.dcMin4;
                }
            }
        }
        /// <summary>
        /// Float minimum per component. A comparison with NaN is false, so a NaN record value never
        /// wins on its own, and a NaN held in avgP is replaced by whatever the record holds.
        /// </summary>
        private void AddMinP(SmpArchiveMainPDB avgP, SmpArchiveMainPDB p)
        {
            if (p != null && avgP != null)
            {
                if (p._p1 < avgP._p1 || float.IsNaN(avgP._p1)) avgP._p1 = p._p1;
                if (p._p2 < avgP._p2 || float.IsNaN(avgP._p2)) avgP._p2 = p._p2;
                if (p._p3 < avgP._p3 || float.IsNaN(avgP._p3)) avgP._p3 = p._p3;
                if (p._p4 < avgP._p4 || float.IsNaN(avgP._p4)) avgP._p4 = p._p4;
            }
        }
        /// <summary>
        /// Mirror of addMin for the maximum fields, with the same type pairing and the same
        /// set-by-set handling for SIMON records.
        /// </summary>
        private void addMax(SmpSimonMainDBBase main)
        {
            if (avgMain is SmpArchiveMainDB && main is SmpArchiveMainDB)
            {
                SmpArchiveMainDB tmp = main as SmpArchiveMainDB;
                SmpArchiveMainDB avg = avgMain as SmpArchiveMainDB;
                AddMaxP(avg.max_P, tmp.max_P);
                AddMaxP(avg.max_Pfh, tmp.max_Pfh);
                AddMaxP(avg.max_Pfhminus, tmp.max_Pfhminus);
                AddMaxP(avg.max_Pminus, tmp.max_Pminus);
                AddMaxP(avg.max_Q, tmp.max_Q);
                AddMaxP(avg.max_Qfh, tmp.max_Qfh);
                AddMaxP(avg.max_Qfhminus, tmp.max_Qfhminus);
                AddMaxP(avg.max_Qminus, tmp.max_Qminus);
                AddMaxP(avg.max_S, tmp.max_S);
                AddMaxP(avg.max_D, tmp.max_D);
                if (tmp.max_iL != null && avg.max_iL != null)
                {
                    // Unsigned maxima go through MaxUshort, because a plain greater-than
                    // comparison would let the 65535 marker win.
                    avg.max_iL.i1 = MaxUshort(tmp.max_iL.i1, avg.max_iL.i1);
                    avg.max_iL.i2 = MaxUshort(tmp.max_iL.i2, avg.max_iL.i2);
                    avg.max_iL.i3 = MaxUshort(tmp.max_iL.i3, avg.max_iL.i3);
                    avg.max_iL.i4 = MaxUshort(tmp.max_iL.i4, avg.max_iL.i4);
                }
                if (tmp.max_iTHD != null && avg.max_iTHD != null)
                {
                    avg.max_iTHD.t1 = MaxUshort(tmp.max_iTHD.t1, avg.max_iTHD.t1);
                    avg.max_iTHD.t2 = MaxUshort(tmp.max_iTHD.t2, avg.max_iTHD.t2);
                    avg.max_iTHD.t3 = MaxUshort(tmp.max_iTHD.t3, avg.max_iTHD.t3);
                    avg.max_iTHD.t4 = MaxUshort(tmp.max_iTHD.t4, avg.max_iTHD.t4);
                }
                AddMaxBase(main);
            }
            else if (avgMain is SIMONArchiveMainDB && main is SIMONArchiveMainDB)
            {
                SIMONArchiveMainDB tmp = main as SIMONArchiveMainDB;
                SIMONArchiveMainDB avg = avgMain as SIMONArchiveMainDB;
                addMaxSimonSet(avg.set1, tmp.set1);
                addMaxSimonSet(avg.set2, tmp.set2);
                addMaxSimonSet(avg.set3, tmp.set3);
                addMaxSimonSet(avg.set4, tmp.set4);
                addMaxSimonSet(avg.set5, tmp.set5);
                addMaxSimonSet(avg.set6, tmp.set6);
                addMaxSimonSet(avg.set7, tmp.set7);
                addMaxSimonSet(avg.set8, tmp.set8);
                addMaxSimonSet(avg.set9, tmp.set9);
                addMaxSimonSet(avg.set10, tmp.set10);
                addMaxSimonSet(avg.set11, tmp.set11);
                addMaxSimonSet(avg.set12, tmp.set12);
                addMaxSimonSet(avg.set13, tmp.set13);
                addMaxSimonSet(avg.set14, tmp.set14);
                addMaxSimonSet(avg.set15, tmp.set15);
                addMaxSimonSet(avg.set16, tmp.set16);
                AddMaxBase(main);
            }
        }

        /// <summary>
        /// Larger of two ushort values, with 65535 treated as missing: a missing cur is ignored and
        /// a missing avg is replaced. Examples: cur 65535 with avg 1200 gives 1200; cur 900 with
        /// avg 65535 gives 900; both 65535 gives 65535.
        /// </summary>
        private ushort MaxUshort(ushort cur, ushort avg)
        {
            if (cur > avg || avg == 65535)
            {
                if (cur != 65535)
                    avg = cur;
            }
            return avg;
        }

        private void AddMaxBase(SmpSimonMainDBBase main)
        {
            if (main.max_uLL != null && avgMain.max_uLL != null)
            {
                avgMain.max_uLL.u1 = MaxUshort(main.max_uLL.u1, avgMain.max_uLL.u1);
                avgMain.max_uLL.u2 = MaxUshort(main.max_uLL.u2, avgMain.max_uLL.u2);
                avgMain.max_uLL.u3 = MaxUshort(main.max_uLL.u3, avgMain.max_uLL.u3);
            }
            if (main.max_uLN != null && avgMain.max_uLN != null)
            {
                avgMain.max_uLN.u1 = MaxUshort(main.max_uLN.u1, avgMain.max_uLN.u1);
                avgMain.max_uLN.u2 = MaxUshort(main.max_uLN.u2, avgMain.max_uLN.u2);
                avgMain.max_uLN.u3 = MaxUshort(main.max_uLN.u3, avgMain.max_uLN.u3);
                avgMain.max_uLN.u4 = MaxUshort(main.max_uLN.u4, avgMain.max_uLN.u4);
            }
            if (main.max_uTHD != null && avgMain.max_uTHD != null)
            {
                avgMain.max_uTHD.t1 = MaxUshort(main.max_uTHD.t1, avgMain.max_uTHD.t1);
                avgMain.max_uTHD.t2 = MaxUshort(main.max_uTHD.t2, avgMain.max_uTHD.t2);
                avgMain.max_uTHD.t3 = MaxUshort(main.max_uTHD.t3, avgMain.max_uTHD.t3);
                avgMain.max_uTHD.t4 = MaxUshort(main.max_uTHD.t4, avgMain.max_uTHD.t4);
            }
            // Mirror of the min_f rule with 7000 as the limit: the stored max_f is replaced by a
            // larger value, or whenever it is above 7000, but only by a value of at most 7000.
            if (main.fdb != null && avgMain.fdb != null)
            {
                // 2022.07.21, 2.2.3,  f meghatározása
                if (main.fdb.max_f > avgMain.fdb.max_f || avgMain.fdb.max_f > 7000)
                {
                    if (main.fdb.max_f <= 7000) avgMain.fdb.max_f = main.fdb.max_f;
                }
                avgMain.fdb.max_temp = MaxUshort(main.fdb.max_temp, avgMain.fdb.max_temp);
            }
            if (main.Udc != null && avgMain.Udc != null)
            {
                SmpArchiveMainDCMMDB minmax = main.Udc.minmax;
                SmpArchiveMainDCMMDB avgminmax = avgMain.Udc.minmax;
                if (minmax != null && avgminmax != null)
                {
                    // DC maxima compare floats directly, like the minima.
                    if (minmax.dcMax1 > avgminmax.dcMax1) avgminmax.dcMax1 = minmax.dcMax1;
                    if (minmax.dcMax2 > avgminmax.dcMax2) avgminmax.dcMax2 = minmax.dcMax2;
                    if (minmax.dcMax3 > avgminmax.dcMax3) avgminmax.dcMax3 = minmax.dcMax3;
                    if (minmax.dcMax4 > avgminmax.dcMax4) avgminmax.dcMax4 = minmax.dcMax4;
                }
            }
            if (main.Idc != null && avgMain.Idc != null)
            {
                SmpArchiveMainDCMMDB minmax = main.Idc.minmax;
                SmpArchiveMainDCMMDB avgminmax = avgMain.Idc.minmax;
                if (minmax != null && avgminmax != null)
                {
                    if (minmax.dcMax1 > avgminmax.dcMax1) avgminmax.dcMax1 = minmax.dcMax1;
                    if (minmax.dcMax2 > avgminmax.dcMax2) avgminmax.dcMax2 = minmax.dcMax2;
                    if (minmax.dcMax3 > avgminmax.dcMax3) avgminmax.dcMax3 = minmax.dcMax3;
                    if (minmax.dcMax4 > avgminmax.dcMax4) avgminmax.dcMax4 = minmax.dcMax4;
                }
            }
        }

        /// <summary>
        /// Float maximum per component with the same NaN behaviour as AddMinP.
        /// </summary>
        private void AddMaxP(SmpArchiveMainPDB avgP, SmpArchiveMainPDB p)
        {
            if (p != null && avgP != null)
            {
                if (p._p1 > avgP._p1 || float.IsNaN(avgP._p1)) avgP._p1 = p._p1;
                if (p._p2 > avgP._p2 || float.IsNaN(avgP._p2)) avgP._p2 = p._p2;
                if (p._p3 > avgP._p3 || float.IsNaN(avgP._p3)) avgP._p3 = p._p3;
                if (p._p4 > avgP._p4 || float.IsNaN(avgP._p4)) avgP._p4 = p._p4;
            }
        }

        /// <summary>
        /// Status and flag bits are ORed, so a bit set in any member stays set in the aggregate; IO
        /// is not merged and ends up as the last record's value.
        /// </summary>
        private void addBools(SmpSimonMainDBBase main)
        {
            avgMain.OverflowStatus |= main.OverflowStatus;
            avgMain.UnderflowStatus |= main.UnderflowStatus;
            avgMain.flags |= main.flags;
            avgMain.IO = main.IO;
        }

        /// <summary>
        /// Writes the per-slot averages into a new big-endian HarmBA of the same length. The split
        /// between unsigned and signed values is recomputed with the flag rule of GetUhelStart, but
        /// starting from the number of sums. Slots without a valid sample get the markers 65535 and
        /// 32767; other values are truncated toward zero by the cast.
        /// </summary>
        private void AvgHarm()
        {
            if (sumHarm == null) return;
            // Local buffer, distinct from the static ba of ConvertToSMP.
            ByteArray ba = new ByteArray((ushort)(sumHarm.Length * 2));
            ba.counter = 0;
            int len = sumHarm.Length;
            int unsignedLength = len;

            byte flag = configs.arcConfig.harm_degree;
            if ((flag & 0x40) != 0)  // only active harmonics according to flag
            {
                int commGroupLengthShort = (((flag & 0x80) == 0) ? (flag & 0x3F) / 2 : (flag & 0x3F)) + 1;
                commGroupLengthShort *= configs.arcConfig.NumberOfActiveFeeders;

                for (int i = 0; i < 4; i++)
                {
                    if ((configs.arcConfig.harm & (1 << (i + 4))) != 0)
                    {   // elsősorban azok kerülnek le amiket nem számol a készülék
                        unsignedLength -= commGroupLengthShort;
                    }
                }
            }

            for (int i = 0; i < unsignedLength; i++)		// ushort
                ba.append_u16_BE((ushort)(HarmCntr[i] == 0 ? 65535 : sumHarm[i] / HarmCntr[i]));
            for (int i = unsignedLength; i < len; i++)		// short
                ba.append_s16_BE((short)(HarmCntr[i] == 0 ? 32767 : sumHarm[i] / HarmCntr[i]));
            avgMain.HarmBA = ba.bytes;
        }

        /// <summary>
        /// Replaces the averaged fields of avgMain with sum divided by count per slot, walking the
        /// groups in the same order as addAvg. The slot count is recomputed from avgMain, and if
        /// sumData is shorter nothing is written. Empty slots become 65535, 32767 or NaN depending
        /// on the field type, except avg_f, which becomes 0.
        /// </summary>
        private void AvgMain()
        {
            if (sumData == null) return;
            SmpArchiveMainUDB[] array = new SmpArchiveMainUDB[] { avgMain.Ufh, avgMain.avg_uLL, avgMain.avg_uLN };
            List<SmpArchiveMainIDB> i = new List<SmpArchiveMainIDB>();
            List<SmpArchiveMainPDB> p = new List<SmpArchiveMainPDB>();
            List<SmpArchiveMainTHDDB> t = new List<SmpArchiveMainTHDDB>();
            List<SmpArchiveMainFiDB> fi = new List<SmpArchiveMainFiDB>();
            createAvgLists(ref avgMain, ref i, ref p, ref t, ref fi);
            SmpArchiveMainFlickerDB flikr = avgMain.flikr;
            SmpArchiveMainfDB fdb = avgMain.fdb;
            SmpArchiveMainDCDB dcudcdb = avgMain.Udc;
            SmpArchiveMainDCDB dcidcdb = avgMain.Idc;

            int len = 0;
            for (int x = 0; x < array.Length; x++)
            {
                if (array[x] != null) len += 4;
            }
            for (int x = 0; x < i.Count; x++)
            {
                if (i[x] != null) len += 4;
            }
            for (int x = 0; x < p.Count; x++)
            {
                if (p[x] != null) len += 4;
            }
            for (int x = 0; x < t.Count; x++)
            {
                if (t[x] != null) len += 4;
            }
            for (int x = 0; x < fi.Count; x++)
            {
                if (fi[x] != null) len += 4;
            }
            if (flikr != null) len += 3 * 2;
            if (fdb != null) len += 2;
            if (dcudcdb != null) len += 2 * 2;
            if (dcidcdb != null) len += 2 * 2;
            if (sumData.Length < len) return;

            // cntr is shared with the three Calc helpers; each reads one slot and moves on, so the
            // order of the calls below is the slot order.
            cntr = 0;
            for (int x = 0; x < array.Length; x++)
            {
                if (array[x] != null)
                {
                    array[x].u1 = CalcUshortAVG();
                    array[x].u2 = CalcUshortAVG();
                    array[x].u3 = CalcUshortAVG();
                    array[x].u4 = CalcUshortAVG();
                }
            }
            for (int x = 0; x < i.Count; x++)
            {
                if (i[x] != null)
                {
                    i[x].i1 = CalcUshortAVG();
                    i[x].i2 = CalcUshortAVG();
                    i[x].i3 = CalcUshortAVG();
                    i[x].i4 = CalcUshortAVG();
                }
            }
            for (int x = 0; x < p.Count; x++)
            {
                if (p[x] != null)
                {
                    p[x].p1 = CalcFloatAVG();
                    p[x].p2 = CalcFloatAVG();
                    p[x].p3 = CalcFloatAVG();
                    p[x].p4 = CalcFloatAVG();
                }
            }
            for (int x = 0; x < t.Count; x++)
            {
                if (t[x] != null)
                {
                    t[x].t1 = CalcUshortAVG();
                    t[x].t2 = CalcUshortAVG();
                    t[x].t3 = CalcUshortAVG();
                    t[x].t4 = CalcUshortAVG();
                }
            }
            for (int x = 0; x < fi.Count; x++)
            {
                if (fi[x] != null)
                {
                    fi[x].fi1 = CalcShortAVG();
                    fi[x].fi2 = CalcShortAVG();
                    fi[x].fi3 = CalcShortAVG();
                    fi[x].fi4 = CalcShortAVG();
                }
            }

            if (flikr != null)
            {
                flikr.flikr_Plt1 = CalcUshortAVG();
                flikr.flikr_Plt2 = CalcUshortAVG();
                flikr.flikr_Plt3 = CalcUshortAVG();
                flikr.flikr_Pst1 = CalcUshortAVG();
                flikr.flikr_Pst2 = CalcUshortAVG();
                flikr.flikr_Pst3 = CalcUshortAVG();
            }
            if (fdb != null)
            {
                // avg_f becomes 0 rather than 65535 when no sample was in range, and this line
                // advances cntr itself.
                fdb.avg_f = (ushort)(DataCntr[cntr] == 0 ? 0 : sumData[cntr] / DataCntr[cntr]);
                cntr++;
                fdb.avg_temp = CalcUshortAVG();
            }
            if (dcudcdb != null)
            {
                dcudcdb.dc1 = CalcFloatAVG();
                dcudcdb.dc2 = CalcFloatAVG();
                dcudcdb.dc3 = CalcFloatAVG();
                dcudcdb.dc4 = CalcFloatAVG();
            }
            if (dcidcdb != null)
            {
                dcidcdb.dc1 = CalcFloatAVG();
                dcidcdb.dc2 = CalcFloatAVG();
                dcidcdb.dc3 = CalcFloatAVG();
                dcidcdb.dc4 = CalcFloatAVG();
            }
        }

        /// <summary>
        /// Read position in sumData and DataCntr while AvgMain writes the averages back.
        /// </summary>
        int cntr;
        /// <summary>
        /// Example: a sum of 6902 over 3 samples is 2300.67, which the cast turns into 2300.
        /// </summary>
        ushort CalcUshortAVG()
        {
            ushort tmp = (ushort)(DataCntr[cntr] == 0 ? 65535 : sumData[cntr] / DataCntr[cntr]);
            cntr++;
            return tmp;
        }
        short CalcShortAVG()
        {
            short tmp = (short)(DataCntr[cntr] == 0 ? 32767 : sumData[cntr] / DataCntr[cntr]);
            cntr++;
            return tmp;
        }
        /// <summary>
        /// NaN stands for an empty slot, matching the marker addAvg skipped for power and DC
        /// values.
        /// </summary>
        float CalcFloatAVG()
        {
            float tmp = DataCntr[cntr] == 0 ? float.NaN : sumData[cntr] / DataCntr[cntr];
            cntr++;
            return tmp;
        }

        /// <summary>
        /// Finishes the pending group and stores it. first is set at the start, so the next record
        /// opens a new group even if saving throws. With several records, averages are written,
        /// SIMON results are rebuilt from their bytes, Data receives the raw rows and RecordCount
        /// the count. An empty group returns true; exceptions are logged and return false.
        /// </summary>
        public bool Save()
        {
            try
            {
                first = true;
                if (cnt == 0)
                    return true;
                if (cnt > 1)
                {
                    AvgMain();
                    AvgHarm();
                    if (simon)
                    {
                        DateTime endTime = avgMain.endTime;
                        // The rebuild produces a new object, so endTime is set aside and restored
                        // afterwards.
                        avgMain = new SIMONArchiveMainDB(avgMain.toByteArray(), avgMain.conf, avgMain.Session, avgMain.key.measName, ClInfos, true, null, true);
                        avgMain.endTime = endTime;
                    }
                    avgMain.Data = DataList.ToArray();
                    avgMain.RecordCount = cnt;
                }
                else
                {
                    // An invalid endTime marks an aggregate holding a single record; Data is not
                    // assigned on this path.
                    avgMain.endTime = QUADETORTime.QuadetorInvalidTime;
                    if (simon)
                        avgMain = new SIMONArchiveMainDB(avgMain.toByteArray(), avgMain.conf, avgMain.Session, avgMain.key.measName, ClInfos, true, null, true);
                }
                avgMain.Save();
                return true;
            }
            catch (Exception e)
            {
                LogFnc.LogDebug(e);
            }
            return false;
        }

        /// <summary>
        /// Appends a record's current, power, THD and phase groups in a fixed order, nulls
        /// included, so addAvg and AvgMain build identical slot layouts. An SmpArchiveMainDB
        /// contributes its own fields; a SIMON record contributes per-set groups for each non-null
        /// set, followed by the shared avg_uTHD and fiUfh. The ref parameters are only appended to,
        /// never reassigned.
        /// </summary>
        private void createAvgLists(ref SmpSimonMainDBBase main, ref List<SmpArchiveMainIDB> i, ref List<SmpArchiveMainPDB> p, ref List<SmpArchiveMainTHDDB> t, ref List<SmpArchiveMainFiDB> fi)
        {
            if (main is SmpArchiveMainDB)
            {
                SmpArchiveMainDB tmp = main as SmpArchiveMainDB;
                i.AddRange(new SmpArchiveMainIDB[] { tmp.Ifh, tmp.avg_iL });
                p.AddRange(new SmpArchiveMainPDB[] { tmp.avg_D, tmp.avg_P, tmp.avg_Pfh, tmp.avg_Pfhminus, tmp.avg_Pminus, tmp.avg_Q, tmp.avg_Qfh, tmp.avg_Qfhminus, tmp.avg_Qminus, tmp.avg_S });
                t.AddRange(new SmpArchiveMainTHDDB[] { tmp.avg_iTHD, tmp.avg_uTHD });
                fi.AddRange(new SmpArchiveMainFiDB[] { tmp.fiIfh, tmp.fiUfh });
            }
            else if (main is SIMONArchiveMainDB)
            {
                SIMONArchiveMainDB tmp = main as SIMONArchiveMainDB;
                SIMONSetDB[] sets = tmp.set;
                for (int midx = 0; midx < sets.Length; midx++)
                {
                    if (sets[midx] != null)
                    {
                        i.AddRange(new SmpArchiveMainIDB[] { sets[midx].Ifh, sets[midx].avg_iL });
                        i.AddRange(new SmpArchiveMainIDB[] { sets[midx].Ifh, sets[midx].avg_iL });
                        p.AddRange(new SmpArchiveMainPDB[] { sets[midx].avg_D, sets[midx].avg_P, sets[midx].avg_Pfh, sets[midx].avg_Pfhminus, sets[midx].avg_Pminus, sets[midx].avg_Q, sets[midx].avg_Qfh, sets[midx].avg_Qfhminus, sets[midx].avg_Qminus, sets[midx].avg_S });
                        t.Add(sets[midx].avg_iTHD);
                        fi.Add(sets[midx].fiIfh);
                    }
                }
                t.Add(tmp.avg_uTHD);
                fi.Add(tmp.fiUfh);
            }
        }

        private void addMinSimonSet(SIMONSetDB avgset, SIMONSetDB set)
        {
            if (avgset == null || set == null) return;
            AddMinP(avgset.min_P, set.min_P);
            AddMinP(avgset.min_Pfh, set.min_Pfh);
            AddMinP(avgset.min_Pfhminus, set.min_Pfhminus);
            AddMinP(avgset.min_Pminus, set.min_Pminus);
            AddMinP(avgset.min_Q, set.min_Q);
            AddMinP(avgset.min_Qfh, set.min_Qfh);
            AddMinP(avgset.min_Qfhminus, set.min_Qfhminus);
            AddMinP(avgset.min_Qminus, set.min_Qminus);
            AddMinP(avgset.min_S, set.min_S);
            AddMinP(avgset.min_D, set.min_D);
            if (set.min_iL != null && avgset.min_iL != null)
            {
                if (set.min_iL.i1 < avgset.min_iL.i1) avgset.min_iL.i1 = set.min_iL.i1;
                if (set.min_iL.i2 < avgset.min_iL.i2) avgset.min_iL.i2 = set.min_iL.i2;
                if (set.min_iL.i3 < avgset.min_iL.i3) avgset.min_iL.i3 = set.min_iL.i3;
                if (set.min_iL.i4 < avgset.min_iL.i4) avgset.min_iL.i4 = set.min_iL.i4;
            }
            if (set.min_iTHD != null && avgset.min_iTHD != null)
            {
                if (set.min_iTHD.t1 < avgset.min_iTHD.t1) avgset.min_iTHD.t1 = set.min_iTHD.t1;
                if (set.min_iTHD.t2 < avgset.min_iTHD.t2) avgset.min_iTHD.t2 = set.min_iTHD.t2;
                if (set.min_iTHD.t3 < avgset.min_iTHD.t3) avgset.min_iTHD.t3 = set.min_iTHD.t3;
                if (set.min_iTHD.t4 < avgset.min_iTHD.t4) avgset.min_iTHD.t4 = set.min_iTHD.t4;
            }
        }

        private void addMaxSimonSet(SIMONSetDB avgset, SIMONSetDB set)
        {
            if (avgset == null || set == null) return;
            AddMaxP(avgset.max_P, set.max_P);
            AddMaxP(avgset.max_Pfh, set.max_Pfh);
            AddMaxP(avgset.max_Pfhminus, set.max_Pfhminus);
            AddMaxP(avgset.max_Pminus, set.max_Pminus);
            AddMaxP(avgset.max_Q, set.max_Q);
            AddMaxP(avgset.max_Qfh, set.max_Qfh);
            AddMaxP(avgset.max_Qfhminus, set.max_Qfhminus);
            AddMaxP(avgset.max_Qminus, set.max_Qminus);
            AddMaxP(avgset.max_S, set.max_S);
            AddMaxP(avgset.max_D, set.max_D);
            if (set.max_iL != null && avgset.max_iL != null)
            {
                avgset.max_iL.i1 = MaxUshort(set.max_iL.i1, avgset.max_iL.i1);
                avgset.max_iL.i2 = MaxUshort(set.max_iL.i2, avgset.max_iL.i2);
                avgset.max_iL.i3 = MaxUshort(set.max_iL.i3, avgset.max_iL.i3);
                avgset.max_iL.i4 = MaxUshort(set.max_iL.i4, avgset.max_iL.i4);
            }
            if (set.max_iTHD != null && avgset.max_iTHD != null)
            {
                avgset.max_iTHD.t1 = MaxUshort(set.max_iTHD.t1, avgset.max_iTHD.t1);
                avgset.max_iTHD.t2 = MaxUshort(set.max_iTHD.t2, avgset.max_iTHD.t2);
                avgset.max_iTHD.t3 = MaxUshort(set.max_iTHD.t3, avgset.max_iTHD.t3);
                avgset.max_iTHD.t4 = MaxUshort(set.max_iTHD.t4, avgset.max_iTHD.t4);
            }
        }

        /// <summary>
        /// Finds the row inside an aggregate whose timestamp equals time, or else the nearest later
        /// row when next is true and the nearest earlier row otherwise. Each row is rowLen bytes
        /// long, with a big-endian millisecond time starting at byte 1. An aggregate without Data
        /// is returned as it is; a missing config, no matching row or another record type gives
        /// null. Example: rows at 10:00, 10:01 and 10:02 with time 10:01:30 give 10:02 with next
        /// and 10:01 without.
        /// </summary>
        public static SmpSimonMainDBBase findObject(SmpSimonMainDBBase main, DateTime time, bool next)
        {
            if (main == null)
                return null;
            byte[] buffer = main.Data;
            if (buffer == null)
                return main;
            ByteArray data = new ByteArray(buffer);
            if (main.conf == null || main.conf.arcConfig == null)
                return null;
            Session session = main.Session;
            SmpConfigsDB conf = main.conf;
            SmpMeasNameDB mname = main.key.measName;
            ushort rowLen = conf.arcConfig.getArchiveLength();

            // Trailing bytes shorter than rowLen do not form a row.
            int rowcnt = buffer.Length / rowLen;
            DateTime tmp;
            TimeSpan min = TimeSpan.MaxValue;
            int found = -1;

            if (next)
            {
                for (int i = 0; i < rowcnt; i++)
                {
                    tmp = QUADETORTime.milisecondsToTime(data.read_u64_BE(i * rowLen + 1));
                    if (tmp == time) { found = i; break; }
                    else if (tmp > time && tmp - time < min)
                    {
                        min = tmp - time;
                        found = i;
                    }
                }
            }
            else
            {
                for (int i = 0; i < rowcnt; i++)
                {
                    tmp = QUADETORTime.milisecondsToTime(data.read_u64_BE(i * rowLen + 1));
                    if (tmp == time) { found = i; break; }
                    else if (tmp < time && time - tmp < min)
                    {
                        min = time - tmp;
                        found = i;
                    }
                }
            }

            if (found != -1)
            {
                if (main is SmpArchiveMainDB)
                {
                    // The matched row's byte range is parsed into a new _NP object.
                    return new SmpArchiveMainDB_NP(new ByteArray(buffer, found * rowLen, (found + 1) * rowLen), conf, session, mname, new ClassInfos(session, typeof(SmpArchiveMainDB)));
                }
                else if (main is SIMONArchiveMainDB)
                {
                    return new SIMONArchiveMainDB_NP(new ByteArray(buffer, found * rowLen, (found + 1) * rowLen), conf, session, mname, new ClassInfos(session, typeof(SIMONArchiveMainDB)), (main as SIMONArchiveMainDB).IsSets());
                }
            }
            return null;
        }
        /// <summary>
        /// Cuts an aggregate into row objects whose time lies in (min, max], with min excluded and
        /// max included. Rows come out ascending, or descending when Descending is set. An object
        /// without Data or config comes back as a one-element array holding it, even when it is
        /// null.
        /// </summary>
        public static SmpSimonMainDBBase[] getCollection(SmpSimonMainDBBase main, DateTime min, DateTime max, ClassInfos cl, bool Descending)
        {
            if (main == null || main.Data == null || main.conf == null || main.conf.arcConfig == null) return new SmpSimonMainDBBase[] { main };
            Session session = main.Session;
            SmpConfigsDB conf = main.conf;
            SmpMeasNameDB mname = main.key.measName;
            ushort rowLen = conf.arcConfig.getArchiveLength();

            int rowcnt = main.Data.Length / rowLen;
            int ptr = 0;
            byte[] tmpData = main.Data;
            ByteArray data = new ByteArray(tmpData);
            // Sized for all rows and trimmed to the number of matches at the end.
            SmpSimonMainDBBase[] retVal = new SmpSimonMainDBBase[rowcnt];
            // fordit means walking forward. If the last row is earlier than the first, the rows
            // are stored newest first and the choice flips. Example: ascending rows with
            // Descending true give fordit false, a backward walk and output with the newest row
            // first.
            bool fordit = !Descending;
            if (rowcnt >= 2)
            {
                DateTime tmp = QUADETORTime.milisecondsToTime(data.read_u64_BE(1));
                if (QUADETORTime.milisecondsToTime(data.read_u64_BE((rowcnt - 1) * rowLen + 1)) < tmp)
                    fordit = Descending;
            }


            bool simon = main is SIMONArchiveMainDB;
            bool archiv = main is SmpArchiveMainDB;
            bool[] hasSET = null;
            if (simon)
                hasSET = (main as SIMONArchiveMainDB).IsSets();


            if (fordit)
            {
                DateTime tmp;
                for (int i = 0; i < rowcnt; i++)
                {
                    tmp = QUADETORTime.milisecondsToTime(data.read_u64_BE(i * rowLen + 1));
                    if (tmp > min && tmp <= max)
                    {
                        if (archiv)
                            retVal[ptr] = new SmpArchiveMainDB_NP(new ByteArray(tmpData, i * rowLen, (i + 1) * rowLen), conf, session, mname, cl);
                        else if (simon)
                            retVal[ptr] = new SIMONArchiveMainDB_NP(new ByteArray(tmpData, i * rowLen, (i + 1) * rowLen), conf, session, mname, cl, hasSET);
                        ptr++;
                    }
                }
            }
            else
            {
                DateTime tmp;
                for (int i = rowcnt - 1; i >= 0; i--)
                {
                    tmp = QUADETORTime.milisecondsToTime(data.read_u64_BE(i * rowLen + 1));
                    if (tmp > min && tmp <= max)
                    {
                        if (archiv)
                            retVal[ptr] = new SmpArchiveMainDB_NP(new ByteArray(tmpData, i * rowLen, (i + 1) * rowLen), conf, session, mname, cl);
                        else if (simon)
                            retVal[ptr] = new SIMONArchiveMainDB_NP(new ByteArray(tmpData, i * rowLen, (i + 1) * rowLen), conf, session, mname, cl, hasSET);
                        ptr++;
                    }
                }
            }
            Array.Resize(ref retVal, ptr);
            return retVal;
        }

        /// <summary>
        /// Counts rows in (min, max] with the same test getCollection uses; an object without Data
        /// or config counts as one row at its key.Time.
        /// </summary>
        public static int GetRowCountInRange(SmpSimonMainDBBase main, DateTime min, DateTime max)
        {
            if (main == null) return 0;
            DateTime current = main.key.Time;
            if (main.Data == null || main.conf == null || main.conf.arcConfig == null)
            {
                if (current > min && current <= max)
                    return 1;
                return 0;
            }
            ushort rowLen = main.conf.arcConfig.getArchiveLength();
            int rowcnt = main.Data.Length / rowLen;
            byte[] tmpData = main.Data;

            int ret = 0;
            for (int i = 0; i < rowcnt; i++)
            {
                // Reads the 8 time bytes starting at offset 1 of each row.
                current = QUADETORTime.milisecondsToTime(new ByteArray(tmpData, i * rowLen + 1, i * rowLen + 1 + 8).read_u64_BE());
                if (current > min && current <= max) ret++;
            }
            return ret;
        }

        /// <summary>
        /// Expands each aggregate of an XPO collection into its rows within (min, max] and collects
        /// them in a new collection of the first element's record kind. LoadingEnabled is turned
        /// off so the collection holds only the added objects instead of loading from the database.
        /// Null blocks are skipped.
        /// </summary>
        public static XPBaseCollection getAllExpandCollection(XPBaseCollection collection, int topReturnedObject, DateTime min, DateTime max, bool Descending)
        {
            if (collection == null || collection.Count < 1) return null;
            XPBaseCollection ret;
            Type type = collection.BaseIndexer(0).GetType();
            if (type.IsSubclassOf(typeof(SIMONArchiveMainDB)) || type == typeof(SIMONArchiveMainDB))
                ret = new XPCollection<SIMONArchiveMainDB>(collection.Session);
            else
                ret = new XPCollection<SmpArchiveMainDB>(collection.Session);

            ret.TopReturnedObjects = topReturnedObject;
            ClassInfos ci = new ClassInfos(collection.Session, typeof(SmpArchiveMainDB_NP));
            ret.LoadingEnabled = false;

            SmpSimonMainDBBase[] tmp;
            int ptr = 0;
            foreach (SmpSimonMainDBBase block in collection)
            {
                if (block == null) continue;
                tmp = SmpMainPack.getCollection(block, min, max, ci, Descending);
                if (tmp == null)
                {
                    ret.BaseAdd(block);
                    ptr++;
                }
                else
                {

                    ret.BaseAddRange(tmp);
                    ptr += tmp.Length;
                }
                // The limit is checked only after whole blocks, so more rows than
                // topReturnedObject can be added. Example: a limit of 100 with 60-row blocks stops
                // after 120.
                if (ptr >= topReturnedObject && topReturnedObject > 0)
                    break;
            }
            // Sorting is added here only when Descending is requested: the newest rows, gathered
            // newest first, are put back in ascending order, as DBDataSource does for its Last rows.
            if (Descending)
            {
                DevExpress.Xpo.DB.SortingDirection order = DevExpress.Xpo.DB.SortingDirection.Ascending;
                ret.Sorting.Add(new SortProperty("key.Time", order));
            }
            return ret;
        }


        /// <summary>
        /// Sets only configs and the harmonic split. measName, ClInfos, interval and simon keep
        /// their defaults, and addData(SmpSimonMainDBBase) with GetSum use none of them.
        /// </summary>
        public SmpMainPack(SmpConfigsDB configs)
        {
            this.configs = configs;
            uhelStart = GetUhelStart();
        }
        /// <summary>
        /// Merges an already parsed record into the current group without any bucket, flag or gap
        /// check, so everything added before GetSum forms one group. A SIMON record is first
        /// rebuilt from its bytes as a new _NP object, so a SIMON avgMain is never the caller's
        /// object; an SmpArchiveMainDB is used directly and, as the first record, is modified in
        /// place. DataList is not filled here.
        /// </summary>
        public void addData(SmpSimonMainDBBase main)
        {
            if (main is SIMONArchiveMainDB)
                main = new SIMONArchiveMainDB_NP((main as SIMONArchiveMainDB).toByteArray(), main.conf, main.Session, main.key.measName, new ClassInfos(main.Session, typeof(SIMONArchiveMainDB_NP)), null);

            if (first)
            {
                DataList = new List<byte>();
                avgMain = main;
                avgMain.endTime=avgMain.key.Time;
                cnt = 0;
                sumData = null;
                sumHarm = null;
                DataCntr = null;
                HarmCntr = null;
                first = false;
            }
            if (avgMain.key.Time > main.key.Time)
                avgMain.key.Time = main.key.Time;
            if (avgMain.endTime < main.key.Time)
                avgMain.endTime = main.key.Time;
            AddHarm(main);
            addAvg(main);
            addMin(main);
            addMax(main);
            addBools(main);

            cnt++;
        }

        /// <summary>
        /// Works like Save but returns the merged record instead of storing it. It returns null
        /// when the group is empty or on a logged exception, the single record with an invalid
        /// endTime when there is one, and otherwise avgMain with averaged fields and RecordCount.
        /// first is reset so the next addData starts a new group; Data is not set.
        /// </summary>
        public SmpSimonMainDBBase GetSum()
        {
            try
            {
                first = true;
                if (cnt == 0)
                    return null;
                if (cnt > 1)
                {
                    AvgMain();
                    AvgHarm();
                    avgMain.RecordCount = cnt;
                }
                else
                {
                    avgMain.endTime = QUADETORTime.QuadetorInvalidTime;
                }
                return avgMain;
            }
            catch (Exception e)
            {
                LogFnc.LogDebug(e);
            }
            return null;
        }

        /// <summary>
        /// Maps an input structure onto a new SmpArchiveMainDB. For an SmlmnAllActDataDB, the input
        /// members named in pathOut are read and written to the SmpArchiveMainDB paths in pathIn;
        /// any other input gets empty lists, so nothing is copied. The shared buffer, class info,
        /// measurement name, archive config and configs are created on first need and then reused,
        /// so configsDB keeps the MTN and MTP values of the first converted input. Exceptions are
        /// logged and give null.
        /// </summary>
        public static SmpArchiveMainDB ConvertToSMP(QuadetorStructure input)
        {
            try
            {
                string[] pathIn = new string[] { };
                string[] pathOut = new string[] { };
                float mtnPrim = 1;
                float mtnPrimSec = 1;
                float mtpPrim = 1;
                float mtpPrimSec = 1;
                if (input is SmlmnAllActDataDB)
                {
                    mtnPrim = (input as SmlmnAllActDataDB).conf.MTNc;
                    mtpPrim = (input as SmlmnAllActDataDB).conf.MTPc;
                    // pathIn and pathOut are paired by index, so both lists must keep the same
                    // length and order.
                    pathIn = new string[] {
                        "avg_uLN.u1C", "avg_uLN.u2C", "avg_uLN.u3C",
                        "avg_uLL.u1C", "avg_uLL.u2C", "avg_uLL.u3C",
                        "avg_iL.i1C", "avg_iL.i2C", "avg_iL.i3C", "avg_iL.i4C",
                        "avg_uTHD.t1C", "avg_uTHD.t2C", "avg_uTHD.t3C",
                        "avg_iTHD.t1C", "avg_iTHD.t2C", "avg_iTHD.t3C",
                        "avg_Pc.p1C", "avg_Pc.p2C", "avg_Pc.p3C", "avg_Pc.p3PC",
                        "avg_Qc.p1C", "avg_Qc.p2C", "avg_Qc.p3C", "avg_Qc.p3PC",
                        "avg_S.p1C", "avg_S.p2C", "avg_S.p3C", "avg_S.p3PC"
                    };
                    pathOut = new string[] {
                        "uLN1C", "uLN2C", "uLN3C",
                        "uLL1C", "uLL2C", "uLL3C",
                        "i1C", "i2C", "i3C", "i4C",
                        "uTHD1C", "uTHD2C", "uTHD3C",
                        "iTHD1C", "iTHD2C", "iTHD3C",
                        "p1C", "p2C","p3C", "p3PC",
                        "var1C", "var2C","var3C", "var3PC",
                        "S1C", "S2C", "S3C", "S3PC"
                    };
                }
                // A null ba is the signal to build ba, ci and mName together; none of them is
                // rebuilt afterwards.
                if (ba == null)
                {
                    ba = new ByteArray(7000);
                    ci = new ClassInfos(input.Session, typeof(SmpArchiveMainDB));
                    SmpObjectDB objekt=new SmpObjectDB("OBJ",input.Session);
                    SmpIdentifyDB ident = new SmpIdentifyDB(input.Session);
                    ident.DeviceNo=1;
                    ident.objekt=objekt;
                    ident.Identifycation=CIdentification.SMP;
                    mName=new SmpMeasNameDB("mname",input.Session, ident);
                }
                // CreateNewArcConfig returns null on failure, so a later call tries again.
                if (arcConfigDeviceDB == null)
                    arcConfigDeviceDB = CreateNewArcConfig(pathIn);
                if (configsDB == null)
                {
                    SmpConfigDB cdb = null;
                    SmpInstallConfigDB sicdb = new SmpInstallConfigDB();
                    // The float values are cast to ushort, which drops any fraction.
                    sicdb.MTN = (ushort)mtnPrim;
                    sicdb.MTNN = (ushort)mtnPrimSec;
                    sicdb.MTP = (ushort)mtpPrim;
                    sicdb.MTPN = (ushort)mtpPrimSec;
                    SmpOutputConfigDB socdb = null;
                    SmpPQSettingsDB spqsdb = null;
                    SmpElectricityMeterConfigDB semcdb = null;
                    configsDB = new SmpConfigsDB(arcConfigDeviceDB, cdb, sicdb, socdb, spqsdb, semcdb, (NovPCTypeDB)null, input.Session);
                }
                // Every call passes the same shared ba buffer to the constructor.
                SmpArchiveMainDB smpdb = new SmpArchiveMainDB(ba, configsDB, input.Session, mName, ci, false);
                // pathOut is passed as the list read from input and pathIn as the list written to
                // smpdb, following SetMemberValue's parameter order.
                SetMemberValue(input, smpdb, pathOut, pathIn);
                return smpdb;
            }
            catch (Exception e)
            {
                LogFnc.LogDebug(e);
            }
            return null;
        }
        /// <summary>
        /// Builds an archive config with RecInterval 1 and one entry per property path, each
        /// resolved against SmpArchiveMainDB. Any exception while resolving or adding a path aborts
        /// the whole build; it is logged and null is returned.
        /// </summary>
        public static SmpArcConfigDB CreateNewArcConfig(string[] par)
        {
            try
            {
                SmpArcConfigDB ret=new SmpArcConfigDB();
                ret.RecInterval = 1;
                foreach (string s in par)
                {
                    List<System.Reflection.PropertyInfo> pInf = PropertyFunctions.GetPropertyPath(typeof(SmpArchiveMainDB), s);
                    ret.AddByProperty(pInf);
                }
                return ret;
            }
            catch (Exception e)
            {
                LogFnc.LogDebug(e);
            }
            return null;
        }

        /// <summary>
        /// Copies member inputs[i] of input into member outputs[i] of output for each index,
        /// reading through a cast to XPLiteObject. An exception stops the copy at that member,
        /// leaving the earlier ones written, and is logged.
        /// </summary>
        public static void SetMemberValue(QuadetorStructure input, SmpArchiveMainDB output, string[] inputs, string[] outputs)
        {
            try
            {
                object content = null;
                for (int i = 0; i < inputs.Length; i++)
                {
                    content = null;
                    content = PropertyFunctions.GetMemberValue((XPLiteObject)input, inputs[i]);
                    if (content != null)  // a nem létező típusok (pl z1C) miatt
                        PropertyFunctions.SetMemberValue(output, outputs[i], content);
                }
            }
            catch (Exception e)
            {
                LogFnc.LogDebug(e);
            }
        }
    }
}
