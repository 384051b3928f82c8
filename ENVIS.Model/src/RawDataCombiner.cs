/*
 * Groups per-channel waveform chunks (SmpArchiveVLNY) into one SmpArchiveRawDataDB record for each
 * block of nearby captures. Chunks fed to RawDataCombiner.Add that share a time and frequency
 * merge into one RawData. A chunk that starts a new block first triggers Build, which returns the
 * finished record for the previous block. The combiner's eight channel flags are passed by ref
 * into each RawData, so they record every channel seen anywhere in the block. Build sorts and
 * thins the entries, lays each channel out as one contiguous array, then Clear readies the state
 * for the next block.
 */
using System.Collections.Generic;
using System;

using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// One capture instant: its time, frequency value and up to eight channel sample arrays, taken
    /// from chunks that share that time and frequency.
    /// </summary>
    public class RawData
    {
        public DateTime Time;
        public byte[] U1;
        public byte[] U2;
        public byte[] U3;
        public byte[] UN;
        public byte[] I1;
        public byte[] I2;
        public byte[] I3;
        public byte[] IN;
        public RawData(SmpArchiveVLNY data, ref bool U1e, ref bool U2e, ref bool U3e, ref bool UNe,
                                                                    ref bool I1e, ref bool I2e, ref bool I3e, ref bool INe)
        {
            Time = data.TimeN;
            freq = data.freq;
            Add(data, ref U1e, ref U2e, ref U3e, ref UNe, ref I1e, ref I2e, ref I3e, ref INe);
        }
        /// <summary>
        /// Stores the chunk under the channel picked by its phase code (0–3 fill U1, U2, U3, UN;
        /// 128–131 fill I1, I2, I3, IN) and sets the caller's matching flag. Any other code is
        /// ignored, and a repeated code replaces the earlier array.
        /// </summary>
        public void Add(SmpArchiveVLNY data, ref bool U1e, ref bool U2e, ref bool U3e, ref bool UNe,
                                                                    ref bool I1e, ref bool I2e, ref bool I3e, ref bool INe)
        {
            switch (data.phase)
            {
                case 0:
                    U1 = data.VLNY;
                    U1e = true;
                    break;
                case 1:
                    U2 = data.VLNY;
                    U2e = true;
                    break;
                case 2:
                    U3 = data.VLNY;
                    U3e = true;
                    break;
                case 3:
                    UN = data.VLNY;
                    UNe = true;
                    break;
                case 128:
                    I1 = data.VLNY;
                    I1e = true;
                    break;
                case 129:
                    I2 = data.VLNY;
                    I2e = true;
                    break;
                case 130:
                    I3 = data.VLNY;
                    I3e = true;
                    break;
                case 131:
                    IN = data.VLNY;
                    INe = true;
                    break;
            }
        }
        public ushort freq;
        /// <summary>
        /// Build uses this count to decide which of two too-close entries to keep.
        /// </summary>
        public int Phases
        {
            get
            {
                int cnt = 0;
                if (U1 != null) cnt++;
                if (U2 != null) cnt++;
                if (U3 != null) cnt++;
                if (UN != null) cnt++;
                if (I1 != null) cnt++;
                if (I2 != null) cnt++;
                if (I3 != null) cnt++;
                if (IN != null) cnt++;
                return cnt;
            }
        }
    }

    public class RawDataCombiner
    {
        protected static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(RawDataCombiner));

        public RawDataCombiner() { }

        private List<RawData> DataL = new List<RawData>();
        /// <summary>
        /// Time..Time2 is the whole minute that holds the block's first chunk. Time stays MinValue
        /// until a block starts, and while it does Build returns null.
        /// </summary>
        private DateTime Time = DateTime.MinValue, Time2 = DateTime.MinValue;
        private DateTime TimeEvent = DateTime.MinValue;
        /// <summary>
        /// Sample length shared by every chunk of the block; Build sizes each output slot with it.
        /// </summary>
        private int len = 0;
        private bool U1e = false, U2e = false, U3e = false, UNe = false,
            I1e = false, I2e = false, I3e = false, INe = false;
        private RawData curData = null;

        /// <summary>
        /// Null data flushes the current block. Otherwise the result is null unless this chunk
        /// closed the previous block, in which case that block's record is returned and the chunk
        /// opens the new block.
        /// </summary>
        public SmpArchiveRawDataDB Add(SmpArchiveVLNY data, SmpMeasNameDB record, SmpConfigsDB confs)
        {
            if (data == null)
                return Build(record, confs);
            SmpArchiveRawDataDB ret = null;
            DateTime t = data.TimeN;
            int tlen = data.VLNY.Length;
            // A new block starts when the chunk is outside the current minute, has another event
            // time or sample length, no entry is current, or it is more than 290 ms from the
            // current entry's time.
            if (t < Time || t >= Time2 || TimeEvent != data.TimeE || tlen != len || curData == null ||
                (curData != null && (curData.Time > t.AddMilliseconds(290) || curData.Time < t.AddMilliseconds(-290))))
            {
                // Build runs before the window fields change, so its record describes the previous
                // block. Its Clear also nulls curData, so the next step creates a fresh entry.
                ret = Build(record, confs);
                // Truncates to the whole minute: 12:34:56.789 gives Time 12:34:00 and Time2
                // 12:35:00.
                Time = new DateTime(t.Ticks / TimeSpan.TicksPerSecond / 60 * 60 * TimeSpan.TicksPerSecond);
                Time2 = Time.AddMinutes(1);
                TimeEvent = data.TimeE;
                len = tlen;
            }
            // Only an exact time and frequency match merges into the current entry. A time a few
            // ms off makes a new entry, which Build may later drop.
            if (curData == null || curData.Time != t || curData.freq != data.freq)
            {
                curData = new RawData(data, ref U1e, ref U2e, ref U3e, ref UNe, ref I1e, ref I2e, ref I3e, ref INe);
                DataL.Add(curData);
            }
            else
                curData.Add(data, ref  U1e, ref  U2e, ref  U3e, ref  UNe, ref I1e, ref I2e, ref I3e, ref INe);
            return ret;
        }
        public void Clear()
        {
            U1e = false; U2e = false; U3e = false; UNe = false;
            I1e = false; I2e = false; I3e = false; INe = false;
            DataL.Clear();
            Time = DateTime.MinValue;
            curData = null;
        }

        /// <summary>
        /// Returns null when nothing was collected; in both cases the combiner is cleared, so each
        /// entry is emitted only once.
        /// </summary>
        public SmpArchiveRawDataDB Build(SmpMeasNameDB rec, SmpConfigsDB confs)
        {
            if (Time == DateTime.MinValue || DataL == null || DataL.Count == 0)
            {
                Clear();
                return null;
            }
            SortList(DataL);
            RawData rd1 = DataL[0], rd2;
            for (int i = 1; i < DataL.Count; i++)
            {
                rd2 = DataL[i];
                // Entries less than 150 ms apart count as one instant. The one with more channels
                // stays, and on a tie the earlier one. E.g. entries at 0, 100 and 300 ms, where
                // the 100 ms entry has more channels: 0 is removed, and 300 is 200 ms after 100,
                // so it stays. i-- rechecks the same index after a removal.
                if (rd2.Time < rd1.Time.AddMilliseconds(150))
                {
                    Log.Debug(string.Format("Invalid data in RawDataCombiner:{0}; {1}", rd2.Time, rd1.Time));
                    if (rd2.Phases > rd1.Phases)
                    {
                        DataL.RemoveAt(i - 1);
                        rd1 = rd2;
                    }
                    else
                        DataL.RemoveAt(i);
                    i--;
                }
                else
                    rd1 = rd2;
            }
            SmpArchiveRawDataDB res = new SmpArchiveRawDataDB(rec.Session);
            res.TimeOfEvent = TimeEvent;
            res.key = new SmpArchiveDBKey(rec, DataL[0].Time);
            res.conf = confs;

            int cnt = DataL.Count;
            // Each flagged channel gets len bytes per entry, entry i at offset i*len. E.g. 3
            // entries of 2560 bytes give 7680 bytes.
            int size = cnt * len;

            // Two bytes per entry, high byte first.
            res.Freq = new byte[cnt * 2];
            res.U1 = U1e ? new byte[size] : null;
            res.U2 = U2e ? new byte[size] : null;
            res.U3 = U3e ? new byte[size] : null;
            res.UN = UNe ? new byte[size] : null;
            res.I1 = I1e ? new byte[size] : null;
            res.I2 = I2e ? new byte[size] : null;
            res.I3 = I3e ? new byte[size] : null;
            res.IN = INe ? new byte[size] : null;

            for (int i = 0; i < cnt; i++)
            {
                res.Freq[i * 2] = (byte)(DataL[i].freq >> 8);
                res.Freq[i * 2 + 1] = (byte)(DataL[i].freq & 0xff);
                if (U1e)
                    AddDataArray(res.U1, DataL[i].U1, i);
                if (U2e)
                    AddDataArray(res.U2, DataL[i].U2, i);
                if (U3e)
                    AddDataArray(res.U3, DataL[i].U3, i);
                if (UNe)
                    AddDataArray(res.UN, DataL[i].UN, i);
                if (I1e)
                    AddDataArray(res.I1, DataL[i].I1, i);
                if (I2e)
                    AddDataArray(res.I2, DataL[i].I2, i);
                if (I3e)
                    AddDataArray(res.I3, DataL[i].I3, i);
                if (INe)
                    AddDataArray(res.IN, DataL[i].IN, i);
            }
            Clear();
            return res;
        }

        private void SortList(List<RawData> list)
        {
            list.Sort((a, b) => a.Time.CompareTo(b.Time));
        }

        /// <summary>
        /// If the entry lacks this channel, its slot is filled with bytes alternating 127 and 255
        /// by absolute position, a pair that SmpArchiveRawDataDB.GetWave reads as NaN.
        /// </summary>
        private void AddDataArray(byte[] data, byte[] iData, int index)
        {
            if (iData == null)
            {
                for (int i = len * (index + 1), j = len * index; j < i; j++)
                    data[j] = (j % 2) == 0 ? (byte)127 : (byte)255;
                return;
            }
            Array.Copy(iData, 0, data, index * len, len);
        }
    }
}
