/*
 * A persistent PQ event trend record with up to three voltage channels (Data, DataU2, DataU3) and
 * three current channels (DataI, DataI2, DataI3). Each channel is a byte array of big-endian
 * 16-bit samples, and a channel that is null or all 0xFF counts as absent. The record reads and
 * writes its own binary layout and builds a time axis from its event and start times. It also
 * turns a chosen channel into scaled values split into set ranges. The key struct points back at
 * this record, so the key's times and phase are the record's own.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Data.Filtering;

namespace ENVIS.Model
{
    public class SmpArchivePqEventTrendArchiveDB : SmpArchivePqEventTrendArchive
    {
        private SmpArchivePqEventTrendArchiveDBKey _key;
        private SmpConfigsDB _conf;
        private byte[] _DataU2;
        private byte[] _DataI2;
        private byte[] _DataU3;
        private byte[] _DataI3;

        /// <summary>
        /// Returns one time per 16-bit sample of the longest channel, in seconds relative to the
        /// event: time i is i·step minus the gap from StartTime to TimeOfEventN. Step is 1/120 s at
        /// 60 Hz and 0.01 s at any other frequency or without a configuration; it is ten times that
        /// when the low phase bits are 14. Example: 50 Hz, a 0.2 s gap and a 120-byte channel give
        /// 60 values from -0.2 to 0.39.
        /// </summary>
        public float[] getTimeSeries()
        {
            float preTime = (float)(TimeOfEventN - StartTime).TotalSeconds;
            int f;
            if (conf != null)
            {
                f = conf.installConfig.defFreq;
            }
            else
            {
                f = 50;
            }
            float s = f == 60 ? 1F/120 : 0.01F;
            if ((PhaseN - 1 & 15) == 14)
                s *= 10F; //RCS
            int length = Data == null ? 0 : Data.Length;
            if (DataU2 != null && DataU2.Length > length) length = DataU2.Length;
            if (DataU3 != null && DataU3.Length > length) length = DataU3.Length;
            if (DataI != null && DataI.Length > length) length = DataI.Length;
            if (DataI2 != null && DataI2.Length > length) length = DataI2.Length;
            if (DataI3 != null && DataI3.Length > length) length = DataI3.Length;
            length /= 2;

            float[] ret = new float[length];
            for (int i = 0; i < length; i++)
            {
                ret[i] = (float)(i * s - preTime);
            }
            return ret;
        }

        /// <summary>
        /// get rms half wave with half periods
        /// </summary>
        public float[] getWave(bool U, ref SetRange[] Sets, int phase)
        {
            List<SetRange> sRets = new List<SetRange>();
            float mnx;
            MTNMTP mtnmtp = new MTNMTP(conf, key.measName);

            // Voltage scale is MTNc / 40, or MTNNc / 40 for phase 3; current scale is MTPc[phase]
            // / 5000.
            if (U)
            {
                mnx = (phase == 3 ? mtnmtp.MTNNc : mtnmtp.MTNc) / 40;
            }
            else
            {
                mnx = (mtnmtp.MTPc[phase]) / 5000;
            }

            // Only phases 0 to 2 select a channel. Any other phase, or a null channel, returns
            // null and leaves Sets unchanged.
            byte[] dt = null;
            if (U)
            {
                if (phase == 0)
                {
                    dt = Data;
                }
                else if (phase == 1)
                {
                    dt = DataU2;
                }
                else if (phase == 2)
                {
                    dt = DataU3;
                }
            }
            else
            {
                if (phase == 0)
                {
                    dt = DataI;
                }
                else if (phase == 1)
                {
                    dt = DataI2;
                }
                else if (phase == 2)
                {
                    dt = DataI3;
                }
            }

            if (dt == null)
                return null;

            int total = (dt.Length) / 2;

            float[] ret = new float[total];

            int headIn = 0;
            int lastDataTimeout = 0;
            int temp;
            bool hdr = true;

            // Each word is read big-endian as 0 to 65535, and 32767 marks a gap that becomes NaN.
            // A gap that is not at either end and not straight after another gap, and that is
            // followed by a word below 16, is a set header. The header closes the segment since
            // headIn as a range for that set number, and the header word is skipped after its raw
            // number is stored. Example: words v v 32767 2 v v give the range (set 2, 0 to 1), and
            // then (set 3, 4 to 5) after the loop.
            for (int i = 0; i < total; i++)
            {
                temp = (dt[i * 2] << 8) + dt[i * 2 + 1];
                if (temp == 32767)
                {
                    ret[i] = float.NaN;
                    if (i < total - 1 && i > 0 && lastDataTimeout != i)
                    {
                        temp = (dt[i * 2 + 2] << 8) + dt[i * 2 + 3];
                        if (temp < 16)
                        {
                            hdr = true;
                            sRets.Add(new SetRange((byte)temp, headIn, i - 1));
                            i++;
                            ret[i] = temp;
                        }
                    }
                    lastDataTimeout = i + 1;
                    // headIn moves past a gap only while no regular sample beyond index 1 has
                    // arrived since the last header, so it marks where the current set starts.
                    if (hdr)
                        headIn = lastDataTimeout;
                }
                else
                {
                    ret[i] = temp * mnx;
                    if (i > 1)
                        hdr = false;
                }
            }
            // The trailing segment gets the next set number, wrapped to 0 once it reaches the
            // configured number of active feeders. It is added only when at least one header was
            // found.
            if (headIn < total - 1 && sRets.Count > 0)
            {
                byte nextT = (byte)(sRets[sRets.Count - 1].Set + 1);
                if (conf != null && conf.arcConfig != null && nextT >= conf.arcConfig.NumberOfActiveFeeders)
                    nextT = 0;

                sRets.Add(new SetRange(nextT, headIn, total - 1));
            }
            Sets = sRets.ToArray();
            return ret;
        }

        /// <summary>
        /// Returns the same values and discards the set ranges.
        /// </summary>
        public float[] getWave(bool U, int phase)
        {
            SetRange[] sRets = null;
            return getWave(U, ref sRets, phase);
        }

        #region Xpo Members
        [Persistent, Key, QuantityDescript(null, null)]
        public SmpArchivePqEventTrendArchiveDBKey key { get { return _key; } set { SetPropertyValue("key", ref _key, value); } }
        public SmpConfigsDB conf { get { return _conf; } set { _conf = value; } }
        [DbType("varbinary(max)")]
        public byte[] DataU2 { get { return _DataU2; } set { _DataU2 = value; } }
        [DbType("varbinary(max)")]
        public byte[] DataI2 { get { return _DataI2; } set { _DataI2 = value; } }
        [DbType("varbinary(max)")]
        public byte[] DataU3 { get { return _DataU3; } set { _DataU3 = value; } }
        [DbType("varbinary(max)")]
        public byte[] DataI3 { get { return _DataI3; } set { _DataI3 = value; } }
        #endregion

        #region NonPersistent
        /// <summary>
        /// Decodes the low four bits of PhaseN - 1. Values 0 to 3 name a phase as "n." plus the
        /// phase text, 14 is RCS, 15 is user, and anything else is not available.
        /// </summary>
        [NonPersistent, QuantityDescript("Source", "", "")]
        public string PhaseEvent
        {
            get {
                int ph = PhaseN - 1 & 15;
                switch (ph)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        return (ph + 1) + "." + global::Resources.GlobalTR.Phase;
                    case 14:
                        return global::Resources.GlobalTR.RCS;
                    case 15:
                        return global::Resources.GlobalTR.User;
                    default:
                        return global::Resources.GlobalTR.NA;
                }
            }
        }
        #endregion

        #region Konstruktor, PArsovani
        /// <summary>
        /// Both constructors set the key's owner, which the key's Time, TimeOfEvent and Phase
        /// depend on.
        /// </summary>
        public SmpArchivePqEventTrendArchiveDB(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config)
            : base(null, structure, session)
        {
            conf = config;
            _key.owner = this;
            _key.measName = measName;
        }

        public SmpArchivePqEventTrendArchiveDB(Session session)
            : base(session)
        {
            _key.owner = this;
        }

        /// <summary>
        /// Buffers of 2420 or 1220 bytes are parsed by the base layout. Otherwise, after the base
        /// check, an 18-byte header is read: a skipped first byte, then the event time and start
        /// time as big-endian milliseconds, then the phase, which is stored plus one. The rest,
        /// minus 20, is split into six equal channels in the order Data, DataI, DataU2, DataI2,
        /// DataU3, DataI3; for example, 620 bytes give 100 bytes per channel. Channels that are all
        /// 0xFF become null.
        /// </summary>
        public override void fromByteArray(ByteArray data)
        {
            if (data.bytes.Length == 2420 || data.bytes.Length == 1220)
            {
                base.fromByteArray(data);
                return;
            }
            checkZeroAndCRC(data);
            data.counter = 1;
            TimeOfEventN = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            StartTime = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            PhaseN = (byte)(data.read_u8() + 1);

            ushort totallength = (ushort)((data.bytes.Length - 20) / 6);
            Data = data.read_ByteArray(totallength).bytes;
            DataI = data.read_ByteArray(totallength).bytes;
            DataU2 = data.read_ByteArray(totallength).bytes;
            DataI2 = data.read_ByteArray(totallength).bytes;
            DataU3 = data.read_ByteArray(totallength).bytes;
            DataI3 = data.read_ByteArray(totallength).bytes;
            if (isNull(DataI))
                DataI = null;
            if (isNull(DataI2))
                DataI2 = null;
            if (isNull(DataI3))
                DataI3 = null;
            if (isNull(Data))
                Data = null;
            if (isNull(DataU2))
                DataU2 = null;
            if (isNull(DataU3))
                DataU3 = null;
        }

        /// <summary>
        /// Writes the same layout, with every channel sized to the longest one. Missing or short
        /// channels are padded with 0xFF, so fromByteArray reads them back as null. The buffer size
        /// is cast to ushort, so the longest channel must stay within 10919 bytes; genCrc runs last
        /// over the filled buffer.
        /// </summary>
        public override ByteArray toByteArray()
        {
            int length = 0;

            if (Data != null)
                length = Data.Length;
            if (DataI != null && DataI.Length > length)
                length = DataI.Length;
            if (DataI2 != null && DataI2.Length > length)
                length = DataI2.Length;
            if (DataI3 != null && DataI3.Length > length)
                length = DataI3.Length;

            if (DataU2 != null && DataU2.Length > length)
                length = DataU2.Length;
            if (DataU3 != null && DataU3.Length > length)
                length = DataU3.Length;

            ByteArray ret = new ByteArray((ushort)(20 + length * 6));
            ret.counter = 0;

            ret.append_u8(0);
            ret.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeOfEventN));
            ret.append_u64_BE(QUADETORTime.timeToMiliseconds(StartTime));
            ret.append_u8((byte)(PhaseN - 1));


            ret.append_ByteArray(getBytes(length, Data));
            ret.append_ByteArray(getBytes(length, DataI));
            ret.append_ByteArray(getBytes(length, DataU2));
            ret.append_ByteArray(getBytes(length, DataI2));
            ret.append_ByteArray(getBytes(length, DataU3));
            ret.append_ByteArray(getBytes(length, DataI3));

            ret.genCrc();
            return ret;
        }
        /// <summary>
        /// A null input becomes all 0xFF. An input that already has the right length is returned as
        /// the same array; otherwise it is copied, then cut or padded with 0xFF.
        /// </summary>
        private byte[] getBytes(int length, byte[] bytes)
        {
            if (bytes == null)
            {
                byte[] ret1 = new byte[length];
                for (int i = 0; i < length; i++)
                    ret1[i] = 0xff;
                return ret1;
            }
            if (bytes.Length == length)
                return bytes;
            byte[] ret = new byte[length];
            int min = Math.Min(bytes.Length, length);
            for (int i = 0; i < min; i++)
            {
                ret[i] = bytes[i];
            }
            for (int i = min; i < length; i++)
            {
                ret[i] = 0xff;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// True for null, for an empty array and for an array of only 0xFF bytes.
        /// </summary>
        public static bool isNull(byte[] Data)
        {
            if (Data == null)
                return true;
            foreach (byte b in Data)
            {
                if (b != 0xff)
                    return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Built the same way as the persistent class, for records that are not stored.
    /// </summary>
    [NonPersistent]
    public class SmpArchivePqEventTrendArchiveDB_NP : SmpArchivePqEventTrendArchiveDB
    {
        public SmpArchivePqEventTrendArchiveDB_NP (ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) : base(structure, session, measName, config)
        { }
    }
}
