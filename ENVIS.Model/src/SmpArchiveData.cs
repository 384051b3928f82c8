/*
 * Stores one raw-waveform record: start time, event time, a frequency byte array and up to eight
 * channel byte arrays (U1–UN, I1–IN), all delayed XPO properties loaded only when read.
 * toByteArray and fromByteArray pack these into a buffer with an 18-byte header whose mask byte
 * has one bit per present channel. GetWave decodes one channel into scaled floats, and
 * GetWaveTimes and GetWaveTimesD build the matching time axis from the frequency entries. Sample
 * counts come from conf.pqSetting.RawWaveSamples and shrink when defFreq is 60.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Built from a buffer for use without being stored by XPO.
    /// </summary>
    [NonPersistent()]
    public class SmpArchiveRawDataDB_NP : SmpArchiveRawDataDB
    {
        public SmpArchiveRawDataDB_NP(ByteArray structure, DevExpress.Xpo.Session session,
                                    SmpMeasNameDB measName, SmpConfigsDB conf)
            : base(structure, session, measName, conf) { }
    }

    public class SmpArchiveRawDataDB : SmpArchiveBase
    {
        SmpArchiveDBKey _key;
        public System.DateTime TimeOfEvent;
        private SmpConfigsDB _conf;

        /// <summary>
        /// measName and conf are set before parsing because fromByteArray uses conf to work out
        /// each channel's length.
        /// </summary>
        public SmpArchiveRawDataDB(ByteArray structure, DevExpress.Xpo.Session session,
                                    SmpMeasNameDB measName, SmpConfigsDB config)
            : base(session)
        {
            _key.measName = measName;
            conf = config;
            this.fromByteArray(structure);
        }

        public SmpArchiveRawDataDB(DevExpress.Xpo.Session session)
            : base(session) { }

        public SmpArchiveRawDataDB() : base() { }

        public override DateRange GetDateRange()
        {
            return new DateRange(key.Time, key.Time);
        }

        /// <summary>
        /// Hides the base key with a persisted SmpArchiveDBKey holding measurement name and start
        /// time.
        /// </summary>
        [Key(), Persistent()]
        public new SmpArchiveDBKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        [QuantityDescript("Time of event", "ms", "Time")]
        [NonPersistent()]
        public System.DateTime TimeOfEventL
        {
            get
            {
                return TimeOfEvent.ToLocalTime();
            }
        }

        /// <summary>
        /// Local start time, with the date added only when it differs from the local event date.
        /// </summary>
        [QuantityDescript("Start time", "ms", "Time")]
        public string Time
        {
            get
            {
                System.DateTime loc = key.Time.ToLocalTime();
                return loc.ToString(loc.Date == TimeOfEventL.Date ? "HH:mm:ss.fff" : "d.M.yyyy HH:mm:ss.fff");
            }
        }

        public SmpConfigsDB conf
        {
            get { return _conf; }
            set { _conf = value; }
        }

        [Delayed()]
        public byte[] Freq { get { return GetDelayedPropertyValue<byte[]>("Freq"); } set { SetDelayedPropertyValue<byte[]>("Freq", value); } }

        [Delayed()]
        public byte[] U1 { get { return GetDelayedPropertyValue<byte[]>("U1"); } set { SetDelayedPropertyValue<byte[]>("U1", value); } }

        [Delayed()]
        public byte[] U2 { get { return GetDelayedPropertyValue<byte[]>("U2"); } set { SetDelayedPropertyValue<byte[]>("U2", value); } }

        [Delayed()]
        public byte[] U3 { get { return GetDelayedPropertyValue<byte[]>("U3"); } set { SetDelayedPropertyValue<byte[]>("U3", value); } }

        [Delayed()]
        public byte[] UN { get { return GetDelayedPropertyValue<byte[]>("UN"); } set { SetDelayedPropertyValue<byte[]>("UN", value); } }

        [Delayed()]
        public byte[] I1 { get { return GetDelayedPropertyValue<byte[]>("I1"); } set { SetDelayedPropertyValue<byte[]>("I1", value); } }

        [Delayed()]
        public byte[] I2 { get { return GetDelayedPropertyValue<byte[]>("I2"); } set { SetDelayedPropertyValue<byte[]>("I2", value); } }

        [Delayed()]
        public byte[] I3 { get { return GetDelayedPropertyValue<byte[]>("I3"); } set { SetDelayedPropertyValue<byte[]>("I3", value); } }

        [Delayed()]
        public byte[] IN { get { return GetDelayedPropertyValue<byte[]>("IN"); } set { SetDelayedPropertyValue<byte[]>("IN", value); } }

        /// <summary>
        /// 1 &lt;&lt; RawWaveSamples, or 128 without settings, times 3/4 when defFreq is 60. E.g.
        /// RawWaveSamples 7 gives 128, or 96 at 60.
        /// </summary>
        [NonPersistent()]
        public int SamplesPerPeriod
        {
            get
            {
                if (conf == null)
                    return 128;
                int SamplesCnt = conf.pqSetting == null ? 128 : 1 << conf.pqSetting.RawWaveSamples;
                if (conf.installConfig != null && conf.installConfig.defFreq == 60)
                    SamplesCnt = SamplesCnt * 3 / 4;
                return SamplesCnt;
            }
        }

        /// <summary>
        /// Ten times the base count of SamplesPerPeriod, times 9/10 when defFreq is 60. E.g.
        /// RawWaveSamples 7 gives 1280, or 1152 at 60.
        /// </summary>
        [NonPersistent()]
        public int SamplesPerMeasurePeriod
        {
            get
            {
                if (conf == null)
                    return 1280;
                int SamplesCnt = conf.pqSetting == null ? 1280 : (1 << conf.pqSetting.RawWaveSamples) * 10;
                if (conf.installConfig != null && conf.installConfig.defFreq == 60)
                    SamplesCnt = SamplesCnt * 9 / 10;
                return SamplesCnt;
            }
        }

        /// <summary>
        /// Layout: one unwritten leading byte, start time and event time as 8-byte big-endian
        /// values, the mask, the Freq bytes, then each present channel in mask-bit order. Every
        /// channel is cut to the shortest one's length.
        /// </summary>
        public override ByteArray toByteArray()
        {
            int len = int.MaxValue;
            byte mask = 0;
            if (U1 != null) { len = U1.Length; mask = 0x01; }
            if (U2 != null) { if (len > U2.Length) len = U2.Length; mask |= 0x02; }
            if (U3 != null) { if (len > U3.Length) len = U3.Length; mask |= 0x04; }
            if (UN != null) { if (len > UN.Length) len = UN.Length; mask |= 0x08; }
            if (I1 != null) { if (len > I1.Length) len = I1.Length; mask |= 0x10; }
            if (I2 != null) { if (len > I2.Length) len = I2.Length; mask |= 0x20; }
            if (I3 != null) { if (len > I3.Length) len = I3.Length; mask |= 0x40; }
            if (IN != null) { if (len > IN.Length) len = IN.Length; mask |= 0x80; }
            if (mask == 0) len = 0;

            // Counts the mask bits by looking up each 4-bit half in the table.
            byte phase_cnt = (byte)(QUADETORConvert.NumberOfOnes[mask & 15] + QUADETORConvert.NumberOfOnes[mask >> 4]);

            int SamplesCnt = conf == null || conf.pqSetting == null ? 128 : 1 << conf.pqSetting.RawWaveSamples;
            // Here SamplesCnt is per period, so this counts blocks of ten periods. E.g. 3840 bytes
            // with 128 samples gives 3840 / 1280 = 3, and 3 Freq bytes are written.
            int mestime_cnt = len / (SamplesCnt * 10);
            ByteArray data = new ByteArray(phase_cnt * len + mestime_cnt + 1 + 8 + 8 + 1);
            data.counter = 1;
            data.append_DateTime_BE(key.Time);
            data.append_DateTime_BE(TimeOfEvent);
            data.append_u8(mask);
            if (phase_cnt > 0)
            {
                data.append_ByteArray(Resize(Freq, mestime_cnt));

                if (U1 != null) { data.append_ByteArray(Resize(U1, len)); }
                if (U2 != null) { data.append_ByteArray(Resize(U2, len)); }
                if (U3 != null) { data.append_ByteArray(Resize(U3, len)); }
                if (UN != null) { data.append_ByteArray(Resize(UN, len)); }
                if (I1 != null) { data.append_ByteArray(Resize(I1, len)); }
                if (I2 != null) { data.append_ByteArray(Resize(I2, len)); }
                if (I3 != null) { data.append_ByteArray(Resize(I3, len)); }
                if (IN != null) { data.append_ByteArray(Resize(IN, len)); }
            }
            return data;
        }

        /// <summary>
        /// Returns an array of exactly len bytes, zero-padded or cut, as Array.Resize does.
        /// </summary>
        private byte[] Resize(byte[] array, int len)
        {
            System.Array.Resize(ref array, len);
            return array;
        }

        public override void fromByteArray(ByteArray structure)
        {
            // Reading starts at byte 1, skipping the leading byte just as toByteArray does.
            structure.counter = 1;
            _key.Time = structure.read_DateTime_BE();
            TimeOfEvent = structure.read_DateTime_BE();

            byte mask = structure.read_u8();
            byte phase_cnt = (byte)(QUADETORConvert.NumberOfOnes[mask & 15] + QUADETORConvert.NumberOfOnes[mask >> 4]);

            // Unlike in toByteArray, SamplesCnt here is per ten-period block, 1280 by default.
            int SamplesCnt = conf == null || conf.pqSetting == null ? 1280 : (1 << conf.pqSetting.RawWaveSamples) * 10;
            // After the 18 header bytes, each block takes one Freq byte plus SamplesCnt bytes per
            // channel. E.g. 2 channels, SamplesCnt 1280 and 7701 bytes give (7701 - 18) / 2561 = 3
            // blocks and 3840 bytes per channel.
            int mestime_cnt = (structure.bytes.Length - 1 - 8 - 8 - 1) / (SamplesCnt * phase_cnt + 1);
            int data_len = mestime_cnt * SamplesCnt;
            Freq = structure.read_Bytes(mestime_cnt);
            U1 = (mask & 0x01) > 0 ? structure.read_Bytes(data_len) : null;
            U2 = (mask & 0x02) > 0 ? structure.read_Bytes(data_len) : null;
            U3 = (mask & 0x04) > 0 ? structure.read_Bytes(data_len) : null;
            UN = (mask & 0x08) > 0 ? structure.read_Bytes(data_len) : null;
            I1 = (mask & 0x10) > 0 ? structure.read_Bytes(data_len) : null;
            I2 = (mask & 0x20) > 0 ? structure.read_Bytes(data_len) : null;
            I3 = (mask & 0x40) > 0 ? structure.read_Bytes(data_len) : null;
            IN = (mask & 0x80) > 0 ? structure.read_Bytes(data_len) : null;
        }

        /// <summary>
        /// Phases 0–3 pick the current or voltage channel, scaled by the MTNMTP factor times the
        /// RawWaveCal value; the neutral voltage uses MTNNc. Each case reads conf.pqSetting, so
        /// conf and its pqSetting must be set. Any other phase returns null.
        /// </summary>
        public float[] GetWave(byte phase, bool I)
        {
            byte[] data = null;
            float scale = 1f;
            MTNMTP mt = new MTNMTP(conf, key.measName);
            switch (phase)
            {
                case 0:
                    if (I)
                    {
                        data = I1;
                        scale = mt.MTPc[0] * conf.pqSetting.RawWaveCalI;
                    }
                    else
                    {
                        data = U1;
                        scale = mt.MTNc * conf.pqSetting.RawWaveCalU;
                    }
                    break;
                case 1:
                        if (I)
                    {
                        data = I2;
                        scale = mt.MTPc[1] * conf.pqSetting.RawWaveCalI;
                    }
                    else
                    {
                        data = U2;
                        scale = mt.MTNc * conf.pqSetting.RawWaveCalU;
                    }
                    break;
                case 2:
                    if (I)
                    {
                        data = I3;
                        scale = mt.MTPc[2] * conf.pqSetting.RawWaveCalI;
                    }
                    else
                    {
                        data = U3;
                        scale = mt.MTNc * conf.pqSetting.RawWaveCalU;
                    }
                    break;
                case 3:
                    if (I)
                    {
                        data = IN;
                        scale = mt.MTPc[3] * conf.pqSetting.RawWaveCalI;
                    }
                    else
                    {
                        data = UN;
                        scale = mt.MTNNc * conf.pqSetting.RawWaveCalU;
                    }
                    break;
            }
            if (data == null)
                return null;
            // Samples are big-endian signed 16-bit pairs times scale, e.g. 0xFF 0xFE gives -2 *
            // scale. The pair 127, 255 becomes NaN.
            int len = data.Length;
            if (conf != null && conf.installConfig != null && conf.installConfig.defFreq == 60)
            {
                // At 60 the data is read in blocks of no_wave_len bytes, keeping only the first
                // nine tenths of each. E.g. RawWaveSamples 7 gives 2560-byte blocks with 2304
                // bytes (1152 samples) kept, matching SamplesPerMeasurePeriod.
                int no_wave_len = conf.pqSetting == null ? 1280 : (1 << conf.pqSetting.RawWaveSamples) * 20;
                int wave_len = no_wave_len * 9 / 10;
                System.Collections.Generic.List<float> res = new System.Collections.Generic.List<float>();
                // The decrement ends the loop before a trailing byte that has no partner.
                len--;
                for (int i = 0; i < len; i += 2)
                    if (i % no_wave_len < wave_len)
                        res.Add(data[i] == 127 && data[i + 1] == 255 ? float.NaN : (short)((data[i] << 8) + data[i + 1]) * scale);
                return res.ToArray();
            }
            else
            {
                float[] res = new float[len >> 1];
                len--;
                for (int i = 0; i < len; i += 2)
                    res[i >> 1] = data[i] == 127 && data[i + 1] == 255 ? float.NaN : (short)((data[i] << 8) + data[i + 1]) * scale;
                return res;
            }
        }
        /// <summary>
        /// Yields SamplesPerMeasurePeriod times per two-byte Freq entry, starting at the key time.
        /// </summary>
        public System.DateTime[] GetWaveTimes()
        {
            ushort freq = conf != null && conf.installConfig != null ? conf.installConfig.defFreq : (ushort)50;
            if (freq == 0)
                freq = 50;
            // Multiplying by 100 puts defFreq on the scale of the Freq entries, e.g. 50 becomes
            // 5000. When Freq is missing, 3000 entries of that value are written into the
            // property.
            freq *= 100;
            if (Freq == null)
            {
                Freq = new byte[6000];
                for (int i = 0; i < 6000; i += 2)
                {
                    Freq[i] = (byte)(freq >> 8);
                    Freq[i + 1] = (byte)(freq % 256);
                }
            }
            int len = Freq.Length - 1;
            int samples = SamplesPerMeasurePeriod;
            System.DateTime[] times = new System.DateTime[(Freq.Length >> 1) * samples];
            System.DateTime next = key.Time;
            double msec = 0, msec2;
            int f = 50, t = 0;
            for (int i = 0; i < len; i += 2)
            {
                f = (Freq[i] << 8) + Freq[i + 1];
                // Entries outside 3000..8000 fall back to the default. Each entry spans 1000 / f
                // seconds, e.g. 0.2 s at 5000, and its samples are spaced evenly inside it. msec
                // adds up the spans so entries follow one another.
                if (f < 3000 || f > 8000)
                    f = freq;
                msec2 = 100.0 / f * 10;
                for (int j = 0; j < samples; j++)
                {
                    // Seconds become ticks at 10,000,000 per second.
                    times[t] = next.AddTicks((long)((msec + msec2 * j / samples) * 10000000));
                    t++;
                }
                msec += msec2;
            }
            return times;
        }
        /// <summary>
        /// Builds the same axis as GetWaveTimes, but as ZedGraph XDate doubles, turning the seconds
        /// offset into date units with a fixed factor.
        /// </summary>
        public System.Collections.Generic.List<double> GetWaveTimesD()
        {
            ushort freq = conf != null && conf.installConfig != null ? conf.installConfig.defFreq : (ushort)50;
            if (freq == 0)
                freq = 50;
            freq *= 100;
            if (Freq == null)
            {
                Freq = new byte[6000];
                for (int i = 0; i < 6000; i += 2)
                {
                    Freq[i] = (byte)(freq >> 8);
                    Freq[i + 1] = (byte)(freq % 256);
                }
            }
            int len = Freq.Length;
            int samples = SamplesPerMeasurePeriod;
            System.Collections.Generic.List<double> times = new System.Collections.Generic.List<double>((len >> 1) * samples);
            double next = ZedGraph.XDate.DateTimeToXLDate(key.Time);
            double msec = 0, msec2;
            int f = 50;
            len--;
            for (int i = 0; i < len; i += 2)
            {
                f = (Freq[i] << 8) + Freq[i + 1];
                if (f < 3000 || f > 8000)
                    f = freq;
                msec2 = 100.0 / f * 10;
                for (int j = 0; j < samples; j++)
                {
                    times.Add(next + (msec + msec2 * j / samples) * 1.157401129603386e-05);
                }
                msec += msec2;
            }
            return times;
        }

    }
}
