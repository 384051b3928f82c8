/*
 * Stores one archive block as a persisted XPO record whose row data sits in a binary stream of
 * fixed-length rows, each starting with an 8-byte big-endian timestamp. Prepare or PrepareBA must
 * run before any read: they take the row length from the archive definition, build the reused
 * buffers and, in Prepare, compile a row constructor and decode the time index list. FindGreater
 * uses that list to jump near a time and then reads the stream to reach the first row at or after
 * it. SeekToRow, ReadRow and ReadTime then walk rows in order. The Remove methods cut a date range
 * out of the block, and ToByteArray/FromByteArray move only the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DevExpress.Xpo;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using ENVIS.Model;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Types;

namespace ENVIS.Model {
    public class UniArchiveBinPack : XPLiteObject
    {
        /// <summary>
        /// Shared by all instances; ThrottledGC measures elapsed time with it.
        /// </summary>
        private static readonly Stopwatch sw = Stopwatch.StartNew();
        /// <summary>
        /// Earliest stopwatch millisecond at which ThrottledGC may collect again; starting at 0
        /// lets the first call collect.
        /// </summary>
        private static long nextTick = 0;

        /// <summary>
        /// key.Time is the block's start time, used by the range checks and by TimeComparer.
        /// </summary>
        [Key]
        [Persistent]
        public UniArchiveKey key;
        public UniArchiveDefinition ArchDef;
        public UInt32 Count;
        /// <summary>
        /// Time of the last row; RemoveStreamByTime moves it to the last kept row.
        /// </summary>
        [DbType("datetime2")]
        public DateTime endTime;
        /// <summary>
        /// Milliseconds between rows; 0 means irregular spacing, which changes how FindGreater and
        /// RemoveStreamByTime build and read the index list.
        /// </summary>
        public UInt32 Period;
        public byte[] TimeIndexes;

        private Guid streamId;
        [NonPersistent]
        public Stream stream;
        /// <summary>
        /// New objects get a fresh Guid so the unique StreamId column has a value before the first
        /// save.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
            streamId = Guid.NewGuid();
        }

        [DbType("uniqueidentifier ROWGUIDCOL UNIQUE NOT")]
        public Guid StreamId {
            get {
                return streamId;
            }
            set {
                SetPropertyValue(nameof(StreamId), ref streamId, value);
            }
        }

        /// <summary>
        /// Delayed, so the blob is fetched only when this property is read.
        /// </summary>
        [DbType("VARBINARY(MAX)")]
        [Delayed]
        public byte[] DataBuf {
            get { return GetDelayedPropertyValue<byte[]>(nameof(DataBuf)); }
            set { SetDelayedPropertyValue<byte[]>(nameof(DataBuf), value); }
        }

        [NonPersistent]
        public List<TimeIndex> tiL;
        [NonPersistent]
        public Type Typ;
        /// <summary>
        /// Matches the generated row type's (ByteArray, Session) constructor.
        /// </summary>
        private delegate UniArchiveBase ObjectActivator(ByteArray ba, Session s);
        [NonPersistent]
        private ObjectActivator ctor;
        [NonPersistent]
        public int Len;
        [NonPersistent]
        public ByteArray BA;
        /// <summary>
        /// 8-byte scratch buffer for ReadTime, kept apart from BA so reading a timestamp does not
        /// overwrite a full row.
        /// </summary>
        ByteArray ba;

        public UniArchiveBinPack(Session s) : base(s) { }

        /// <summary>
        /// Decodes the packed 12-byte entries in order, relying on each TimeIndex constructor to
        /// advance sa. Trailing bytes short of a full entry are dropped: 30 bytes gives L = 24 and
        /// two entries. Null gives an empty list.
        /// </summary>
        public List<TimeIndex> GetTimeIndexes() {
            List<TimeIndex> ti = new List<TimeIndex>();
            if (TimeIndexes == null) {
                return ti;
            }
            ByteArray sa = new ByteArray(TimeIndexes);
            int L = TimeIndexes.Length;
            L = (L/12)*12;
            for (int i = 0; i < L; i += 12) {
                ti.Add(new TimeIndex(sa));
            }
            return ti;
        }

        /// <summary>
        /// An empty list stores null rather than an empty array, matching the null check in
        /// GetTimeIndexes. The buffer is sized at 12 bytes per entry.
        /// </summary>
        public void SetTimeIndexes(List<TimeIndex> timeIndexes) {
            int L = timeIndexes.Count;
            if (L == 0) {
                TimeIndexes = null;
                return;
            }
            ByteArray sa = new ByteArray(L * 12);
            foreach(TimeIndex ti in timeIndexes) {
                ti.ToBA(sa);
            }
            TimeIndexes = sa.bytes;
        }

        /// <summary>
        /// Diagnostic hex dump such as "0x00A1..."; "null" when no index is stored.
        /// </summary>
        public string GetHexTimeIndexes() {
            if (TimeIndexes == null) { return "null"; }
            StringBuilder sb = new StringBuilder();
            sb.Append("0x");
            foreach(byte b in TimeIndexes) {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the stream in the field for the overloads that take no stream argument.
        /// </summary>
        public void Prepare(Stream stream) {
            this.stream = stream;
            ba = new ByteArray(8);
            Typ = ArchDef.CreateType();
            ctor = CreateBASessionCtor(Typ);
            Len = ArchDef.tbd.Len;
            BA = new ByteArray(Len);
            tiL = GetTimeIndexes();
        }
        /// <summary>
        /// Same setup, but it leaves the stream field as it is, for callers that pass a stream to
        /// each call.
        /// </summary>
        public void Prepare() {
            ba = new ByteArray(8);
            Typ = ArchDef.CreateType();
            ctor = CreateBASessionCtor(Typ);
            Len = ArchDef.tbd.Len;
            BA = new ByteArray(Len);
            tiL = GetTimeIndexes();
        }
        /// <summary>
        /// Lighter setup for raw reads: no row type or constructor is built, so only ReadRowBA and
        /// ReadTime can be used afterwards. The type description is deserialized only when it is
        /// missing.
        /// </summary>
        public void PrepareBA(Stream stream) {
            this.stream = stream;
            ba = new ByteArray(8);
            if (ArchDef.tbd == null) {
                ArchDef.tbd = UniTypeDescription.Deserialize(ArchDef.TypeXML);
                ArchDef.tbd.CheckProps();
            }
            Len = ArchDef.tbd.Len;
            BA = new ByteArray(Len);
        }

        /// <summary>
        /// Emits IL that calls the constructor directly, so ReadRow avoids a reflection call for
        /// every row.
        /// </summary>
        private static ObjectActivator CreateBASessionCtor(Type type) {
            Type[] argTypes = new Type[] { typeof(ByteArray), typeof(Session) };
            ConstructorInfo ctor = type.GetConstructor(argTypes);
            DynamicMethod dynamic = new DynamicMethod("CreateInstance", type, argTypes, true);
            ILGenerator il = dynamic.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Newobj, ctor);
            il.Emit(OpCodes.Ret);

            return (ObjectActivator)dynamic.CreateDelegate(typeof(ObjectActivator));
        }

        public void CloseStream() {
            if(stream == null) { return; }
            stream.Close();
            stream.Dispose();
            stream = null;
            ThrottledGC();
        }

        /// <summary>
        /// Collects only after nextTick, then waits 20 times as long as the collection took. For
        /// example, a 50 ms collection that ends at tick 1050 allows the next one at 2050.
        /// </summary>
        internal static void ThrottledGC() {
            long _CurrentTick = sw.ElapsedMilliseconds;
            if (_CurrentTick > nextTick) {
                GC.Collect();
                long _NewTick = sw.ElapsedMilliseconds;
                nextTick = _NewTick + (_NewTick - _CurrentTick) * 20;
            }
        }

        public UInt32 FindGreater(ref DateTime time) {
            return FindGreater(ref time, stream);
        }
        /// <summary>
        /// Returns the index of the first row whose time is at or after time, and sets time to that
        /// row's stored time. With a Period, tiL holds start/end pairs of unbroken runs. A hit at
        /// an odd position means the target lies inside a run, so the row is computed: run start
        /// 10:00:00 at index 100, target 10:00:05 and Period 1000 give index 105. A hit at an even
        /// position means the target lies in a gap, so that run's first row is taken. Without a
        /// Period, entries are sparse samples.
        /// </summary>
        public UInt32 FindGreater(ref DateTime time, Stream stream) {
            int L = tiL.Count;
            // Fallback when no entry reaches the target: the last indexed row, or 0 when there is
            // no index.
            uint index = L == 0 ? 0 : tiL[L - 1].index;
            if (Period != 0) {
                int i = 0;
                TimeIndex ti;
                for (; i < L; i++) {
                    ti = tiL[i];
                    if (ti.Time >= time) {
                        if (i%2 == 1) {
                            ti = tiL[i - 1];
                            index = ti.index + (uint)((time - ti.Time).TotalMilliseconds / Period);
                        }
                        else {
                            index = ti.index;
                        }
                        break;
                    }
                }
            }
            else {
                foreach (TimeIndex ti in tiL) {
                    if (ti.Time >= time) {
                        index = ti.index;
                        break;
                    }
                }
            }
            // The estimate is checked against the stored timestamp, because it can land before or
            // after the true row.
            stream.Seek(index * (long)Len, SeekOrigin.Begin);
            DateTime t2 = ReadTime(stream);
            if (t2 == time) {
                time = t2;
                return index;
            }
            else if (t2 > time) {
                DateTime prevt = t2;
                // Rows under 100000 bytes are read back in 0x40000-byte chunks instead of one seek
                // per row; Len 64 gives 4096 rows per chunk. The last chunk shrinks maxRows to
                // index so that it starts at row 0.
                if (Len < 100000) {
                    byte[] buf = new byte[0x40000];
                    ByteArray bay = new ByteArray(buf);
                    int maxRows = (int)(0x40000 / Len);
                    while (index > 0) {
                        uint startRow;
                        if (index > maxRows) {
                            startRow = index - (uint)maxRows;
                        }
                        else {
                            startRow = 0;
                            maxRows = (int)index;
                        }
                        stream.Seek(startRow * (Int64)Len, SeekOrigin.Begin);
                        int p = stream.Read(buf, 0, 0x40000);
                        for (int i = maxRows - 1; i >= 0; i--) {
                            index--;
                            int start_pos = i * Len;
                            // Positions past the bytes actually read count as MaxValue, so they
                            // never end the search.
                            t2 = (start_pos + 8 > p) ? DateTime.MaxValue : bay.read_DateTime_BE(start_pos);
                            if (t2 < time) {
                                time = prevt;
                                return index + 1;
                            }
                            prevt = t2;
                        }
                    }
                    // Every row down to row 0 is at or after the target, so the per-row loop below
                    // is skipped and row 0 is returned.
                    index = 0;
                }

                // Per-row backward scan, used for rows of 100000 bytes or more.
                while (index > 0) {
                    index--;
                    stream.Seek(index * Len, SeekOrigin.Begin);
                    t2 = ReadTime(stream);
                    if (t2 < time) {
                        time = prevt;
                        return index + 1;
                    }
                    prevt = t2;
                }
                time = t2;
                return 0;
            }
            // The estimate fell short, so the code steps forward. At end of stream ReadTime
            // returns MaxValue, which ends the loop with an index one past the last row.
            while (true) {
                index++;
                stream.Seek(index * Len, SeekOrigin.Begin);
                t2 = ReadTime(stream);
                if (t2 >= time) {
                    time = t2;
                    return index;
                }
            }
        }

        /// <summary>
        /// True only when the seek landed exactly on the row's byte offset.
        /// </summary>
        public bool SeekToRow(uint index, Stream stream) {
            long pos = index * Len;
            long p = stream.Seek(pos, SeekOrigin.Begin);
            return pos == p;
        }
        public bool SeekToRow(uint index) {
            return SeekToRow(index, stream);
        }
        /// <summary>
        /// Returns null on a short read, such as at end of stream. Every row is built from the same
        /// BA buffer.
        /// </summary>
        public UniArchiveBase ReadRow() {
            if (stream.Read(BA.bytes, 0, Len) != Len) { return null; }
            UniArchiveBase ar = ctor.Invoke(BA, Session);
            ar.Period = Period;
            ar.uad = ArchDef;
            return ar;
        }
        public UniArchiveBase ReadRow(Stream stream) {
            if (stream.Read(BA.bytes, 0, Len) != Len) { return null; }
            UniArchiveBase ar = ctor.Invoke(BA, Session);
            ar.Period = Period;
            ar.uad = ArchDef;
            return ar;
        }
        /// <summary>
        /// Returns the shared BA itself, so the next read overwrites what the caller holds.
        /// </summary>
        public ByteArray ReadRowBA() {
            if (stream.Read(BA.bytes, 0, Len) != Len) { return null; }
            return BA;
        }
        /// <summary>
        /// MaxValue on a short read makes missing rows sort after any target time.
        /// </summary>
        public DateTime ReadTime(Stream stream) {
            if (stream.Read(ba.bytes, 0, 8) < 8) { return DateTime.MaxValue; }
            return ba.read_DateTime_BE(0);
        }
        /// <summary>
        /// A range that misses the block does nothing. A range that covers the whole block deletes
        /// this record by its key columns. A partial overlap calls the stored procedure with the
        /// bounds in milliseconds and the row length.
        /// </summary>
        public void RemoveByTimeDB(DateRange dr){
            if(dr == null) { return; }
            if (dr.DateMax < key.Time) { return; }
            if (dr.DateMin > endTime) { return; }
            if (dr.DateMin <= key.Time && dr.DateMax >= endTime) {
                string s = String.Format("DELETE FROM dbo.[{0}] WHERE keymeasName={1} AND keyTime = '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' AND keyArchID = {3}",
                                         nameof(UniArchiveBinPack),
                                         key.measName.Id, key.Time, key.ArchID);
                this.Session.ExecuteNonQuery(s);
                return;
            }
            Typ = ArchDef.CreateType();
            ctor = CreateBASessionCtor(Typ);
            Len = ArchDef.tbd.Len;

            // When the conversion returns 0x0FFFFFFFFFFFFFFF, the lower bound becomes
            // UInt64.MaxValue and the upper bound 0, both cast unchecked to Int64.
            ulong tmu = QUADETORTime.timeToMiliseconds(dr.DateMin);
            Int64 min = (Int64)(tmu == 0x0FFFFFFFFFFFFFFFUL ? UInt64.MaxValue : tmu);
            tmu = QUADETORTime.timeToMiliseconds(dr.DateMax);
            Int64 max = (Int64)(tmu == 0x0FFFFFFFFFFFFFFFUL ? 0UL : tmu);

            string ss = String.Format("EXEC dbo.DAL_SP_RemoveRecByTime {0}, '{1:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {2}, {3}, {4}, {5}",
                                      key.measName.Id, key.Time, key.ArchID,min, max, Len);

            this.Session.ExecuteNonQuery(ss);
        }

        /// <summary>
        /// Returns true when dr is null or covers the whole block. removeSomething is false only
        /// when the range misses the block, and true when it overlaps only part of it.
        /// </summary>
        public bool RemoveAllByTime(DateRange dr, out bool removeSomething) {
            removeSomething = true;
            if(dr == null) { return true; }
            if(dr.DateMax < key.Time || dr.DateMin > endTime) {
                removeSomething = false;
                return false;
            }
            if (dr.DateMin <= key.Time && dr.DateMax >= endTime) {
                return true;
            }
            removeSomething = true;
            return false;
        }

        /// <summary>
        /// Reads rows from the stream field and writes the kept rows through ws, which is
        /// positioned by offsets taken from stream, so both must address the same row data. Kept
        /// rows close up over the removed ones, and Count, endTime and the index list are rebuilt.
        /// </summary>
        public void RemoveStreamByTime(DateRange dr, out bool RemoveAll, Stream ws) {
            RemoveAll = false;
            if (dr == null) { return; }
            if (dr.DateMax < key.Time) { return; }
            if (dr.DateMin > endTime) { return; }
            if (dr.DateMin <= key.Time && dr.DateMax >= endTime) {
                RemoveAll = true;
                return;
            }
            DateTime tMin = dr.DateMin;
            DateTime tMax = dr.DateMax;
            // With Period 1000, a jump of more than 1500 ms between kept rows closes one run and
            // opens another in the index.
            float period2 = 1.5f * (float)Period;
            bool per = Period != 0;
            // Irregular blocks get one index entry about every 10000 bytes; Len 64 gives one every
            // 157 rows.
            uint e = (uint)(10000 / Len + 1);
            byte[] buf = BA.bytes;
            DateTime t;
            // MinValue means no row has been kept yet, so the first run gets no closing entry.
            DateTime prevT = DateTime.MinValue; 
            // Counts kept rows, so it is each row's number after compaction.
            uint index = 0;
            bool copy = false;
            List<TimeIndex> newTimeIndexes = new List<TimeIndex>();
            while (stream.Read(buf, 0, Len) == Len) {
                t = BA.read_DateTime_BE(0);
                // Rows outside the range are kept. Before the first removed row they are already
                // in place and are not rewritten.
                if (t < tMin || t > tMax) {
                    if (copy) {
                        ws.Write(buf, 0, Len);
                    }
                    if (per) {
                        if ((t - prevT).TotalMilliseconds > period2) {
                            if (prevT != DateTime.MinValue){
                                newTimeIndexes.Add(new TimeIndex(prevT, index-1));
                            }
                            newTimeIndexes.Add(new TimeIndex(t, index));
                        }
                    }
                    else if (index % e == 0){
                        newTimeIndexes.Add(new TimeIndex(t, index));
                    }
                    index++;
                    prevT = t;
                }
                else if (!copy) {
                    copy = true;
                    ws.Position = stream.Position - Len;
                }
            }
            // Closes the last run and moves endTime to the last kept row.
            if (index > 0) {
                endTime = prevT;
                if (per) {
                    newTimeIndexes.Add(new TimeIndex(prevT, index - 1));
                }
            }
            else {
                // Every row fell inside the range, so the caller should drop the whole block.
                RemoveAll = true;
                return;
            }
            ws.Flush();
            // Cuts the data after the last written row; when nothing moved, the length is left as
            // it is.
            if (copy) {
                ws.SetLength(ws.Position);
            }
            // The cached list is replaced too, so FindGreater uses the new row numbers without
            // another Prepare.
            Count = index;
            SetTimeIndexes(newTimeIndexes);
            tiL = newTimeIndexes;
        }

        /// <summary>
        /// The header is a 4-byte length that does not count itself, two 8-byte times, the
        /// definition id, Count and Period: 32 bytes in all, followed by the packed index.
        /// FromByteArray reads L - 28 index bytes to match.
        /// </summary>
        public ByteArray ToByteArray() {
            int l = 32 + (TimeIndexes == null ? 0 : TimeIndexes.Length);
            ByteArray b = new ByteArray(l);
            b.append_u32((uint)(l - 4));

            b.append_DateTime(key.Time);
            b.append_DateTime(endTime);

            b.append_s32(ArchDef.Id);

            b.append_u32(Count);

            b.append_u32(Period);

            b.append_Bytes(TimeIndexes);

            return b;
        }
        /// <summary>
        /// Returns null when the buffer cannot hold the length prefix or the declared body. ArchDef
        /// comes back with only its Id set.
        /// </summary>
        public static UniArchiveBinPack FromByteArray(ByteArray ba, SmpMeasNameDB record, byte ArchID) {
            if (ba.counter + 4 > ba.bytes.Length) {
                return null;
            }
            uint L = ba.read_u32();
            if (ba.counter + L > ba.bytes.Length) {
                return null;
            }
            UniArchiveBinPack ua = new UniArchiveBinPack(Session.DefaultSession);
            ua.key = new UniArchiveKey() { 
                measName = record, 
                ArchID = ArchID, 
                Time = ba.read_DateTime() 
            };
            ua.endTime = ba.read_DateTime();
            ua.ArchDef = new UniArchiveDefinition() { Id = ba.read_s32() };
            ua.Count = ba.read_u32();
            ua.Period = ba.read_u32();
            ua.TimeIndexes = ba.read_Bytes((int)L -28);
            return ua;
        }

        /// <summary>
        /// Orders blocks by start time.
        /// </summary>
        public static TimeComparer timeComparer = new TimeComparer();
        public class TimeComparer : IComparer<UniArchiveBinPack>
        {
            public int Compare(UniArchiveBinPack x, UniArchiveBinPack y) {
                return x.key.Time.CompareTo(y.key.Time);
            }
        }

        /// <summary>
        /// Shallow copy in the same session. The key, index array, definition, type and constructor
        /// are shared. The stream, buffers and tiL are not copied, so a Prepare call is needed
        /// before the clone can read.
        /// </summary>
        public UniArchiveBinPack Clone() {
            return Clone(this.Session);
        }

        /// <summary>
        /// Clone with the measurement name replaced.
        /// </summary>
        public UniArchiveBinPack Copy(SmpMeasNameDB measName) {
            var c = Clone(this.Session);
            c.key.measName = measName;
            return c;
        }

        public UniArchiveBinPack Clone(Session session) {
            return new UniArchiveBinPack(session) {
                 key = key,
                 TimeIndexes = TimeIndexes,
                 Typ = Typ,
                 ctor = ctor,
                 ArchDef = ArchDef,
                 Count = Count,
                 endTime = endTime,
                 Len = Len,
                 Period = Period,
            };
        }
    }
}
