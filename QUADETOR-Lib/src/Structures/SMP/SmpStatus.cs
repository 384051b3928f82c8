/*
 * Decodes a device status message into SmpStatus and a profile-maximum record into
 * SmpSxMProfileStatus, and writes both back out. SmpStatus.fromByteArray works out a message
 * version from the exact byte length. It then reads, in a fixed big-endian order, the error word
 * and one block per archive: max records, current record and two timestamps. The bytes left at the
 * end go to SmpArcConfig. SmpSxMProfileStatus keeps raw current maxima with their timestamps,
 * marks missing values with UInt16.MaxValue, and gives NaN scaled values until SetMTP supplies the
 * scale factor.
 */
using System;
using System.ComponentModel;
using QUADETOR.Communication;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP {
    /// <summary>
    /// The XPO NonPersistent attribute keeps this class from being mapped to its own table,
    /// although it still uses the session-aware SetPropertyValue of its base for several
    /// properties.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public class SmpStatus : QuadetorStructure {
        /// <summary>
        /// Error bit mask read first from the message; the ErrCode* flags below test single bits of
        /// it.
        /// </summary>
        private UInt16 _ErrCode;
        private UInt32 _MaxRecs;
        private int _CurRecNo;
        private DateTime _LastRecTime;
        private DateTime _MainStartRecTime;

        /// <summary>
        /// Each archive below has the same four values: capacity, current record number, and the
        /// start and last record timestamps. Each group is filled by one block of fromByteArray.
        /// </summary>
        private UInt32 _PQMainMaxRec;
        private int _PQMainCurRec;
        private DateTime _PQMainStartRecTime;
        private DateTime _PQMainLastRecTime;

        private UInt32 _LogMaxRec;
        private int _LogCurRec;
        private DateTime _LogStartRecTime;
        private DateTime _LogLastRecTime;

        private UInt32 _PQEventMaxRec;
        private int _PQEventCurRec;
        private DateTime _PQEventStartRecTime;
        private DateTime _PQEventLastRecTime;

        private UInt32 _JaltaroMaxRec;
        private int _JaltaroCurRec;
        private DateTime _JaltaroStartRecTime;
        private DateTime _JaltaroLastRecTime;

        private UInt32 _S_ProfileMaxRec;
        private int _S_ProfileCurRec;
        private DateTime _S_ProfileStartRecTime;
        private DateTime _S_ProfileLastRecTime;

        private UInt32 _M_ProfileMaxRec;
        private int _M_ProfileCurRec;
        private DateTime _M_ProfileStartRecTime;
        private DateTime _M_ProfileLastRecTime;

        private UInt32 _PMaxMaxRec;
        private int _PMaxCurRec;
        private DateTime _PMaxStartRecTime;
        private DateTime _PMaxLastRecTime;

        private UInt32 _PQeventWaveMaxRec;
        private int _PQeventWaveCurRec;
        private DateTime _PQeventWaveStartRecTime;
        private DateTime _PQeventWaveLastRecTime;

        private UInt32 _PQeventHalfWaveMaxRec;
        private int _PQeventHalfWaveCurRec;
        private DateTime _PQeventHalfWaveStartRecTime;
        private DateTime _PQeventHalfWaveLastRecTime;

        private UInt32 _HDOMaxRec;
        private int _HDOCurRec;
        private DateTime _HDOStartRecTime;
        private DateTime _HDOLastRecTime;

        /// <summary>
        /// Built from the trailing bytes of the status message; it stays null after the
        /// parameterless constructor until assigned.
        /// </summary>
        SmpArcConfig _ArcConfig;

        /// <summary>
        /// Parses at once, so a null buffer or one with a length that is not accepted throws
        /// InvalidStructureException out of the constructor.
        /// </summary>
        public SmpStatus(ByteArray structure) : base() {
            fromByteArray(structure);
        }

        public SmpStatus(ByteArray structure, DevExpress.Xpo.Session session) : base(session) {
            fromByteArray(structure);
        }

        /// <summary>
        /// Leaves every value at its default and ArcConfig null; toByteArray needs ArcConfig to be
        /// set before it is called.
        /// </summary>
        public SmpStatus() : base() { }

        [Category("Device Status")]
        public UInt16 ErrCode {
            get { return _ErrCode; }
            set { SetPropertyValue("ErrCode", ref _ErrCode, value); }
        }
        /// <summary>
        /// Each flag tests one bit of ErrCode: 2, 4, 16 and 128 are bits 1, 2, 4 and 7. For example
        /// ErrCode 0x0082 makes ErrCodeSetup and ErrCodeCRC true and the other two false.
        /// </summary>
        public bool ErrCodeSetup { get { return (this.ErrCode & 2) > 0; } }
        public bool ErrCodeCalibration { get { return (this.ErrCode & 4) > 0; } }
        public bool ErrCodeTime { get { return (this.ErrCode & 16) > 0; } }
        public bool ErrCodeCRC { get { return (this.ErrCode & 128) > 0; } }

        [Category("Main Archive Status")]
        public UInt32 MainMaxRecs {
            get { return _MaxRecs; }
            set { SetPropertyValue("MainMaxRecs", ref _MaxRecs, value); }
        }
        [Category("Main Archive Status")]
        public int MainCurRecNo {
            get { return _CurRecNo; }
            set { SetPropertyValue("MainCurRecNo", ref _CurRecNo, value); }
        }
        [Category("Main Archive Status")]
        public DateTime MainLastRecTime {
            get { return _LastRecTime; }
            // Every time setter converts the value with QuadetorDateTimeToSqlTime before storing
            // it, so reading back may not return the exact value assigned.
            set { SetPropertyValue("MainLastRecTime", ref _LastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Main Archive Status")]
        public DateTime MainStartRecTime {
            get { return _MainStartRecTime; }
            set { SetPropertyValue("MainStartRecTime", ref _MainStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("PQ Main Archive Status")]
        public UInt32 PQMainMaxRec {
            get { return _PQMainMaxRec; }
            set { _PQMainMaxRec = value; }
        }
        [Category("PQ Main Archive Status")]
        public int PQMainCurRec {
            get { return _PQMainCurRec; }
            set { _PQMainCurRec = value; }
        }
        [Category("PQ Main Archive Status")]
        public DateTime PQMainStartRecTime {
            get { return _PQMainStartRecTime; }
            set { SetPropertyValue("PQMainStartRecTime", ref _PQMainStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("PQ Main Archive Status")]
        public DateTime PQMainLastRecTime {
            get { return _PQMainLastRecTime; }
            set { SetPropertyValue("PQMainLastRecTime", ref _PQMainLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("System LOG Archive Status")]
        public UInt32 LogMaxRec {
            get { return _LogMaxRec; }
            set { _LogMaxRec = value; }
        }
        [Category("System LOG Archive Status")]
        public int LogCurRec {
            get { return _LogCurRec; }
            set { _LogCurRec = value; }
        }
        [Category("System LOG Archive Status")]
        public DateTime LogStartRecTime {
            get { return _LogStartRecTime; }
            set { SetPropertyValue("LogStartRecTime", ref _LogStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("System LOG Archive Status")]
        public DateTime LogLastRecTime {
            get { return _LogLastRecTime; }
            set { SetPropertyValue("LogLastRecTime", ref _LogLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("PQ Event Archive Status")]
        public UInt32 PQEventMaxRec {
            get { return _PQEventMaxRec; }
            set { _PQEventMaxRec = value; }
        }
        [Category("PQ Event Archive Status")]
        public int PQEventCurRec {
            get { return _PQEventCurRec; }
            set { _PQEventCurRec = value; }
        }
        [Category("PQ Event Archive Status")]
        public DateTime PQEventStartRecTime {
            get { return _PQEventStartRecTime; }
            set { SetPropertyValue("PQEventStartRecTime", ref _PQEventStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("PQ Event Archive Status")]
        public DateTime PQEventLastRecTime {
            get { return _PQEventLastRecTime; }
            set { SetPropertyValue("PQEventLastRecTime", ref _PQEventLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Electricity Meter Archive Status")]
        public UInt32 JaltaroMaxRec {
            get { return _JaltaroMaxRec; }
            set { _JaltaroMaxRec = value; }
        }
        [Category("Electricity Meter Archive Status")]
        public int JaltaroCurRec {
            get { return _JaltaroCurRec; }
            set { _JaltaroCurRec = value; }
        }
        [Category("Electricity Meter Archive Status")]
        public DateTime JaltaroStartRecTime {
            get { return _JaltaroStartRecTime; }
            set { SetPropertyValue("JaltaroStartRecTime", ref _JaltaroStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Electricity Meter Archive Status")]
        public DateTime JaltaroLastRecTime {
            get { return _JaltaroLastRecTime; }
            set { SetPropertyValue("JaltaroLastRecTime", ref _JaltaroLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Profiles Archive Status")]
        public UInt32 S_ProfileMaxRec {
            get { return _S_ProfileMaxRec; }
            set { _S_ProfileMaxRec = value; }
        }
        [Category("Profiles Archive Status")]
        public int S_ProfileCurRec {
            get { return _S_ProfileCurRec; }
            set { _S_ProfileCurRec = value; }
        }
        [Category("Profiles Archive Status")]
        public DateTime S_ProfileStartRecTime {
            get { return _S_ProfileStartRecTime; }
            set { SetPropertyValue("S_ProfileStartRecTime", ref _S_ProfileStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Profiles Archive Status")]
        public DateTime S_ProfileLastRecTime {
            get { return _S_ProfileLastRecTime; }
            set { SetPropertyValue("S_ProfileLastRecTime", ref _S_ProfileLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Profiles Archive Status")]
        public UInt32 M_ProfileMaxRec {
            get { return _M_ProfileMaxRec; }
            set { _M_ProfileMaxRec = value; }
        }
        [Category("Profiles Archive Status")]
        public int M_ProfileCurRec {
            get { return _M_ProfileCurRec; }
            set { _M_ProfileCurRec = value; }
        }
        [Category("Profiles Archive Status")]
        public DateTime M_ProfileStartRecTime {
            get { return _M_ProfileStartRecTime; }
            set { SetPropertyValue("M_ProfileStartRecTime", ref _M_ProfileStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Profiles Archive Status")]
        public DateTime M_ProfileLastRecTime {
            get { return _M_ProfileLastRecTime; }
            set { SetPropertyValue("M_ProfileLastRecTime", ref _M_ProfileLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Profiles Archive Status")]
        public UInt32 PMaxMaxRec {
            get { return _PMaxMaxRec; }
            set { _PMaxMaxRec = value; }
        }
        [Category("Profiles Archive Status")]
        public int PMaxCurRec {
            get { return _PMaxCurRec; }
            set { _PMaxCurRec = value; }
        }
        [Category("Profiles Archive Status")]
        public DateTime PMaxStartRecTime {
            get { return _PMaxStartRecTime; }
            set { SetPropertyValue("PMaxStartRecTime", ref _PMaxStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Profiles Archive Status")]
        public DateTime PMaxLastRecTime {
            get { return _PMaxLastRecTime; }
            set { SetPropertyValue("PMaxLastRecTime", ref _PMaxLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Profiles Archive Status")]
        public UInt32 PQeventWaveMaxRec {
            get { return _PQeventWaveMaxRec; }
            set { _PQeventWaveMaxRec = value; }
        }
        [Category("Profiles Archive Status")]
        public int PQeventWaveCurRec {
            get { return _PQeventWaveCurRec; }
            set { _PQeventWaveCurRec = value; }
        }
        [Category("Profiles Archive Status")]
        public DateTime PQeventWaveStartRecTime {
            get { return _PQeventWaveStartRecTime; }
            set { SetPropertyValue("PQeventWaveStartRecTime", ref _PQeventWaveStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Profiles Archive Status")]
        public DateTime PQeventWaveLastRecTime {
            get { return _PQeventWaveLastRecTime; }
            set { SetPropertyValue("PQeventWaveLastRecTime", ref _PQeventWaveLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Profiles Archive Status")]
        public UInt32 PQeventHalfWaveMaxRec {
            get { return _PQeventHalfWaveMaxRec; }
            set { _PQeventHalfWaveMaxRec = value; }
        }
        [Category("Profiles Archive Status")]
        public int PQeventHalfWaveCurRec {
            get { return _PQeventHalfWaveCurRec; }
            set { _PQeventHalfWaveCurRec = value; }
        }
        [Category("Profiles Archive Status")]
        public DateTime PQeventHalfWaveStartRecTime {
            get { return _PQeventHalfWaveStartRecTime; }
            set { SetPropertyValue("PQeventHalfWaveStartRecTime", ref _PQeventHalfWaveStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Profiles Archive Status")]
        public DateTime PQeventHalfWaveLastRecTime {
            get { return _PQeventHalfWaveLastRecTime; }
            set { SetPropertyValue("PQeventHalfWaveLastRecTime", ref _PQeventHalfWaveLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Electricity Meter Archive Status")]
        public UInt32 HDOMaxRec {
            get { return _HDOMaxRec; }
            set { _HDOMaxRec = value; }
        }
        [Category("Electricity Meter Archive Status")]
        public int HDOCurRec {
            get { return _HDOCurRec; }
            set { _HDOCurRec = value; }
        }
        [Category("Electricity Meter Archive Status")]
        public DateTime HDOStartRecTime {
            get { return _HDOStartRecTime; }
            set { SetPropertyValue("HDOStartRecTime", ref _HDOStartRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }
        [Category("Electricity Meter Archive Status")]
        public DateTime HDOLastRecTime {
            get { return _HDOLastRecTime; }
            set { SetPropertyValue("HDOLastRecTime", ref _HDOLastRecTime, QUADETORTime.QuadetorDateTimeToSqlTime(value)); }
        }

        [Category("Archive Configuration")]
        public SmpArcConfig ArcConfig {
            get { return _ArcConfig; }
            set { SetPropertyValue("ArcConfig", ref _ArcConfig, value); }
        }

        /// <summary>
        /// Set by fromByteArray to 0, 1 or 2 from the buffer length; it stays at -1 only inside the
        /// method until a length matches, and that case throws.
        /// </summary>
        public int MessageVerzion { get; set; }

        public override void fromByteArray(ByteArray structure) {
            // Checked before the length so that both failures raise the same
            // InvalidStructureException.
            if(structure == null) {
                throw new InvalidStructureException("SmpStatus", structure);
            }
            // SprtCnt is the number of bytes handed to SmpArcConfig at the end. The lengths 205,
            // 277 and 301 are the 203, 275 and 299 layouts with two extra bytes, which become two
            // extra configuration bytes.
            int SprtCnt = 33;
            MessageVerzion = -1;
            // The lengths agree with 8 bytes per timestamp, the width toByteArray writes. Version
            // 0 reads 2 + 7 blocks × 24 = 170 bytes plus 33 config bytes = 203. Version 1 adds 3
            // blocks to reach 242 + 33 = 275. Version 2 adds one more block: 266 + 33 = 299.
            if (structure.bytes.Length == 203) {
                MessageVerzion = 0;
            }
            if (structure.bytes.Length == 205) {
                MessageVerzion = 0;
                SprtCnt += 2;
            }
            if (structure.bytes.Length == 275) {
                MessageVerzion = 1;
            }
            if(structure.bytes.Length == 277) {
                MessageVerzion = 1;
                SprtCnt += 2;
            }
            if(structure.bytes.Length == 299) {
                MessageVerzion = 2;
            }
            if(structure.bytes.Length == 301) {
                MessageVerzion = 2;
                SprtCnt += 2;
            }

            if(MessageVerzion == -1) {
                throw new InvalidStructureException("SmpStatus", structure);
            }

            // Resets the read position so a buffer that was read before is parsed from its first
            // byte again.
            structure.counter = 0;
            this.ErrCode = structure.read_u16_BE();

            // The read order here is the wire order and does not follow the order the fields are
            // declared in: profiles come before log, PQ main, PQ event and electricity meter.
            // Moving a line moves every later field.
            this.MainMaxRecs = structure.read_u32_BE();
            this.MainCurRecNo = (int)structure.read_u32_BE();
            this.MainLastRecTime = structure.read_DateTime_BE();
            this.MainStartRecTime = structure.read_DateTime_BE();
            this.S_ProfileMaxRec = structure.read_u32_BE();
            this.S_ProfileCurRec = (int)structure.read_u32_BE();
            this.S_ProfileStartRecTime = structure.read_DateTime_BE();
            this.S_ProfileLastRecTime = structure.read_DateTime_BE();
            this.M_ProfileMaxRec = structure.read_u32_BE();
            this.M_ProfileCurRec = (int)structure.read_u32_BE();
            this.M_ProfileStartRecTime = structure.read_DateTime_BE();
            this.M_ProfileLastRecTime = structure.read_DateTime_BE();

            this.LogMaxRec = structure.read_u32_BE();
            this.LogCurRec = (int)structure.read_u32_BE();
            this.LogStartRecTime = structure.read_DateTime_BE();
            this.LogLastRecTime = structure.read_DateTime_BE();

            this.PQMainMaxRec = structure.read_u32_BE();
            this.PQMainCurRec = (int)structure.read_u32_BE();
            this.PQMainStartRecTime = structure.read_DateTime_BE();
            this.PQMainLastRecTime = structure.read_DateTime_BE();

            this.PQEventMaxRec = structure.read_u32_BE();
            this.PQEventCurRec = (int)structure.read_u32_BE();
            this.PQEventStartRecTime = structure.read_DateTime_BE();
            this.PQEventLastRecTime = structure.read_DateTime_BE();

            this.JaltaroMaxRec = structure.read_u32_BE();
            this.JaltaroCurRec = (int)structure.read_u32_BE();
            this.JaltaroStartRecTime = structure.read_DateTime_BE();
            this.JaltaroLastRecTime = structure.read_DateTime_BE();

            // Only versions 1 and 2 carry the PMax and the two waveform event blocks. For version
            // 0 those properties keep their earlier values and are not cleared.
            if(MessageVerzion >= 1) {
                this.PMaxMaxRec = structure.read_u32_BE();
                this.PMaxCurRec = (int)structure.read_u32_BE();
                this.PMaxStartRecTime = structure.read_DateTime_BE();
                this.PMaxLastRecTime = structure.read_DateTime_BE();

                this.PQeventWaveMaxRec = structure.read_u32_BE();
                this.PQeventWaveCurRec = (int)structure.read_u32_BE();
                this.PQeventWaveStartRecTime = structure.read_DateTime_BE();
                this.PQeventWaveLastRecTime = structure.read_DateTime_BE();

                this.PQeventHalfWaveMaxRec = structure.read_u32_BE();
                this.PQeventHalfWaveCurRec = (int)structure.read_u32_BE();
                this.PQeventHalfWaveStartRecTime = structure.read_DateTime_BE();
                this.PQeventHalfWaveLastRecTime = structure.read_DateTime_BE();

                // The HDO block exists only in version 2. Its 24 bytes are the whole difference
                // between lengths 275 and 299.
                if (MessageVerzion >= 2) {
                    this.HDOMaxRec = structure.read_u32_BE();
                    this.HDOCurRec = (int)structure.read_u32_BE();
                    this.HDOStartRecTime = structure.read_DateTime_BE();
                    this.HDOLastRecTime = structure.read_DateTime_BE();
                }
            }

            // After the archive blocks the counter sits at 170, 242 or 266. The configuration is
            // taken from that position up to SprtCnt bytes further, e.g. 170 to 203 for a 203-byte
            // version 0 message.
            ArcConfig = new SmpArcConfig(structure.read_ByteArray(structure.counter, (ushort)(structure.counter + SprtCnt)));
        }

        public override ByteArray toByteArray() {
            // 242 bytes is the error word plus ten 24-byte blocks: 2 + 24 + 9 × 24. The
            // configuration bytes are appended afterwards by the + operator.
            ByteArray result = new ByteArray(242);

            result.counter = 0;
            result.append_u16_BE(this.ErrCode);

            // Writes the backing fields directly, and the timestamps as millisecond counts through
            // timeToMiliseconds in 8-byte fields.
            result.append_u32_BE(this._MaxRecs);
            result.append_u32_BE((uint)this._CurRecNo);
            result.append_u64_BE(QUADETORTime.timeToMiliseconds(this._LastRecTime));
            result.append_u64_BE(QUADETORTime.timeToMiliseconds(this._MainStartRecTime));
            // The nine remaining archive blocks are written with zero capacity and zero current
            // record, and all of them repeat the main archive timestamps. The values held in the
            // other archive properties are not written.
            for (int i = 0; i < 9; i++) {
                result.append_u32_BE(0);
                result.append_u32_BE(0);
                result.append_u64_BE(QUADETORTime.timeToMiliseconds(this._LastRecTime));
                result.append_u64_BE(QUADETORTime.timeToMiliseconds(this._MainStartRecTime));
            }

            // Throws if ArcConfig was never set, as after the parameterless constructor.
            return result + this.ArcConfig.toByteArray();
        }
    }

    /// <summary>
    /// Maximum current values of the S and M profiles, each paired with the time it was recorded,
    /// plus the S profile day, the M profile time, a created byte and a clear time.
    /// </summary>
    public class SmpSxMProfileStatus : QuadetorStructure {
        public UInt16 IMaxS1;
        public DateTime ImaxS1Time;
        public UInt16 IMaxS2;
        public DateTime ImaxS2Time;
        public UInt16 IMaxS3;
        public DateTime ImaxS3Time;
        public UInt16 IMaxS3P;
        public DateTime ImaxS3PTime;

        public UInt16 IMaxM1;
        public DateTime ImaxM1Time;
        public UInt16 IMaxM2;
        public DateTime ImaxM2Time;
        public UInt16 IMaxM3;
        public DateTime ImaxM3Time;
        public UInt16 IMaxM3P;
        public DateTime ImaxM3PTime;

        public UInt16 SProfileDay;
        public DateTime MProfileTime;
        public byte SProfileCreated;
        public DateTime ClrProfilTime;

        /// <summary>
        /// Scale factor for the *C properties. It stays NaN until SetMTP runs, so every scaled
        /// value is NaN until then, apart from the NegativeInfinity returned for missing values.
        /// </summary>
        public float MTPc = float.NaN;

        public SmpSxMProfileStatus(ByteArray structure) : base() {
            fromByteArray(structure);
        }

        /// <summary>
        /// Starts every maximum at UInt16.MaxValue, the same no-value marker ReadValTime sets, so
        /// an empty instance reports NegativeInfinity from the scaled properties.
        /// </summary>
        public SmpSxMProfileStatus() : base() {
            this.IMaxS1 = UInt16.MaxValue;
            this.IMaxS2 = UInt16.MaxValue;
            this.IMaxS3 = UInt16.MaxValue;
            this.IMaxS3P = UInt16.MaxValue;
            this.IMaxM1 = UInt16.MaxValue;
            this.IMaxM2 = UInt16.MaxValue;
            this.IMaxM3 = UInt16.MaxValue;
            this.IMaxM3P = UInt16.MaxValue;
        }

        /// <summary>
        /// A null config leaves MTPc unchanged. When multipliers exist, only the first one's Mul is
        /// applied, e.g. MTPc 50 and Mul 2 give 100.
        /// </summary>
        public void SetMTP(SmpInstallConfig cfg) {
            if (cfg == null) return;
            if(cfg.Multiplier != null && cfg.Multiplier.Length > 0) {
                this.MTPc = cfg.MTPc * cfg.Multiplier[0].Mul;
            } else {
                this.MTPc = cfg.MTPc;
            }
        }

        /// <summary>
        /// Scaled value = raw × MTPc / 8192. For example, raw 16384 with MTPc 100 gives 200. The
        /// marker UInt16.MaxValue gives NegativeInfinity rather than a number.
        /// </summary>
        public float IMaxS1C {
            get { return (this.IMaxS1 != UInt16.MaxValue) ? (this.IMaxS1 * MTPc / 8192f) : float.NegativeInfinity; }
        }
        public float IMaxS2C {
            get { return (this.IMaxS2 != UInt16.MaxValue) ? (this.IMaxS2 * MTPc / 8192f) : float.NegativeInfinity; }
        }
        public float IMaxS3C {
            get { return (this.IMaxS3 != UInt16.MaxValue) ? (this.IMaxS3 * MTPc / 8192f) : float.NegativeInfinity; }
        }

        /// <summary>
        /// The 3P values use a divisor of 2048 instead of 8192, so raw 2048 with MTPc 100 gives
        /// 100.
        /// </summary>
        public float IMaxS3PC {
            get { return (this.IMaxS3P != UInt16.MaxValue) ? (this.IMaxS3P * MTPc / 2048f) : float.NegativeInfinity; }
        }

        public float IMaxM1C {
            get { return (this.IMaxM1 != UInt16.MaxValue) ? (this.IMaxM1 * MTPc / 8192f) : float.NegativeInfinity; }
        }
        public float IMaxM2C {
            get { return (this.IMaxM2 != UInt16.MaxValue) ? (this.IMaxM2 * MTPc / 8192f) : float.NegativeInfinity; }
        }
        public float IMaxM3C {
            get { return (this.IMaxM3 != UInt16.MaxValue) ? (this.IMaxM3 * MTPc / 8192f) : float.NegativeInfinity; }
        }
        public float IMaxM3PC {
            get { return (this.IMaxM3P != UInt16.MaxValue) ? (this.IMaxM3P * MTPc / 2048f) : float.NegativeInfinity; }
        }

        /// <summary>
        /// SProfileDay packs the month in its high byte and the day in its low byte. The year is
        /// chosen so the date is today or later.
        /// </summary>
        public DateTime SProfilTime {
            get {
                int mon = SProfileDay >> 8;
                int day = SProfileDay & 0xFF;
                DateTime now = DateTime.Now;
                int yyyy = now.Year;
                // A date earlier in the current year moves to next year. For example, on 10 March,
                // 0x0205 (5 February) gives 5 February of next year, while 0x030A (10 March) stays
                // in this year.
                if (mon < now.Month || (mon == now.Month && day < now.Day)) ++yyyy;
                if(mon == 2 && day == 29) { //Sestopno leto
                    // 29 February is moved forward to the next leap year, since the DateTime
                    // constructor would reject it in any other year.
                    while(!DateTime.IsLeapYear(yyyy)) {
                        ++yyyy;
                    }
                }
                try {
                    return new DateTime(yyyy, mon, day);
                } catch {
                    return DateTime.MinValue;
                }
            }
            set {
                // Only month and day are stored, so reading the property back can give a different
                // year than the one assigned.
                this.SProfileDay = (UInt16)((value.Month << 8) | value.Day);
            }
        }

        public override ByteArray toByteArray() {
            // 99 bytes = 8 × (2 + 8) for the value/time pairs, plus 2 + 8 + 1 + 8 for the day, M
            // profile time, created byte and clear time.
            ByteArray result = new ByteArray(99);
            result.append_u16_BE(this.IMaxS1);
            result.append_DateTime_BE(this.ImaxS1Time);
            result.append_u16_BE(this.IMaxS2);
            result.append_DateTime_BE(this.ImaxS2Time);
            result.append_u16_BE(this.IMaxS3);
            result.append_DateTime_BE(this.ImaxS3Time);
            result.append_u16_BE(this.IMaxS3P);
            result.append_DateTime_BE(this.ImaxS3PTime);

            result.append_u16_BE(this.IMaxM1);
            result.append_DateTime_BE(this.ImaxM1Time);
            result.append_u16_BE(this.IMaxM2);
            result.append_DateTime_BE(this.ImaxM2Time);
            result.append_u16_BE(this.IMaxM3);
            result.append_DateTime_BE(this.ImaxM3Time);
            result.append_u16_BE(this.IMaxM3P);
            result.append_DateTime_BE(this.ImaxM3PTime);

            result.append_u16_BE(this.SProfileDay);
            result.append_DateTime_BE(this.MProfileTime);
            result.append_u8(this.SProfileCreated);
            result.append_DateTime_BE(this.ClrProfilTime);

            return result;
        }

        public override void fromByteArray(ByteArray ba) {
            // Reads in the same order toByteArray writes, starting from the first byte whatever
            // the buffer's counter was.
            ba.counter = 0;
            ReadValTime(ba, out this.IMaxS1, out this.ImaxS1Time);
            ReadValTime(ba, out this.IMaxS2, out this.ImaxS2Time);
            ReadValTime(ba, out this.IMaxS3, out this.ImaxS3Time);
            ReadValTime(ba, out this.IMaxS3P, out this.ImaxS3PTime);

            ReadValTime(ba, out this.IMaxM1, out this.ImaxM1Time);
            ReadValTime(ba, out this.IMaxM2, out this.ImaxM2Time);
            ReadValTime(ba, out this.IMaxM3, out this.ImaxM3Time);
            ReadValTime(ba, out this.IMaxM3P, out this.ImaxM3PTime);

            this.SProfileDay = ba.read_u16_BE();
            this.MProfileTime = ba.read_DateTime_BE();
            this.SProfileCreated = ba.read_u8();
            this.ClrProfilTime = ba.read_DateTime_BE();
        }

        /// <summary>
        /// Each pair is a 16-bit value followed by a 64-bit millisecond timestamp. A timestamp of 0
        /// marks an empty slot: the value read is replaced by UInt16.MaxValue and the time by
        /// DateTime.MinValue, whatever value was in the buffer.
        /// </summary>
        private void ReadValTime(ByteArray ba, out UInt16 Imax, out DateTime ImaxTime) {
            Imax = ba.read_u16_BE();
            UInt64 tm = ba.read_u64_BE();
            if (tm == 0) {
                Imax = UInt16.MaxValue;
                ImaxTime = DateTime.MinValue;
            } else {
                ImaxTime = QUADETORTime.milisecondsToTime(tm);
            }
        }
    }
}
