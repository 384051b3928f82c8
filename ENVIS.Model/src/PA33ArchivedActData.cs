/*
 * Decodes one archived record of present values from a PA33 device into an XPO-persisted object
 * and scales its raw words into physical quantities. The buffer constructor stores the config,
 * builds an MTNMTP3 snapshot of its two multipliers, sets the measurement part of the composite
 * key and then parses the bytes. OnLoaded rebuilds that snapshot for objects read back from the
 * database. Each raw field is an unsigned 16-bit word in which 0xFFFF marks a missing reading, and
 * the scaled properties turn that marker into negative infinity. Serialization writes the fields
 * in the order parsing reads them, either as 67 bytes with a zero header or as 71 bytes carrying
 * time and read error count, while PA33ConfigDB flattens the config's optional IO items into
 * columns with sentinel values.
 */
using System;
using DevExpress.Xpo;
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.Reflection;
using QUADETOR.Structures;
using QUADETOR.Structures.PA33;
using QUADETOR.Types;

namespace ENVIS.Model
{
    /// <summary>
    /// Persistent record identified by measurement reference plus time; only raw words are stored,
    /// and every physical value is computed when its property is read.
    /// </summary>
    public class PA33ArchivedActDataDB : QuadetorStructure
    {
        /// <summary>
        /// Read error count, carried only in the 71-byte form; GetRecordPeriod compares it with
        /// ReadErrorCountMax.
        /// </summary>
        private byte _readErrorCount;
        /// <summary>
        /// Not stored, so it must be set by a buffer constructor or by OnLoaded before any voltage,
        /// current or power property is read, because those getters read MTN and MTP from it.
        /// </summary>
        [NonPersistent]
        public MTNMTP3 mtnMtp;

        /// <summary>
        /// The key is a struct, so constructors and parsing write through this field; assigning
        /// key.Time through the property would target a copy and does not compile.
        /// </summary>
        private PA33ArchiveDBKey _key;

        /// <summary>
        /// Source of the MTN and MTP multipliers; when null, MTNMTP3 leaves both at NaN.
        /// </summary>
        public PA33ConfigDB conf;

        /// <summary>
        /// Each raw word from here to Relay is read big-endian in declaration order, two bytes
        /// apiece; NullValue 0xFFFF is the stored marker for a missing reading, the same value
        /// every scaled getter checks.
        /// </summary>
        [NullValue(0xFFFF)]
        public ushort freq;
        [NullValue(0xFFFF)]
        public ushort ULN1;
        [NullValue(0xFFFF)]
        public ushort ULN2;
        [NullValue(0xFFFF)]
        public ushort ULN3;
        [NullValue(0xFFFF)]
        public ushort ULL1;
        [NullValue(0xFFFF)]
        public ushort ULL2;
        [NullValue(0xFFFF)]
        public ushort ULL3;
        [NullValue(0xFFFF)]
        public ushort I1;
        [NullValue(0xFFFF)]
        public ushort I2;
        [NullValue(0xFFFF)]
        public ushort I3;
        [NullValue(0xFFFF)]
        public ushort P1;
        [NullValue(0xFFFF)]
        public ushort P2;
        [NullValue(0xFFFF)]
        public ushort P3;
        [NullValue(0xFFFF)]
        public ushort P4;
        [NullValue(0xFFFF)]
        public ushort Q1;
        [NullValue(0xFFFF)]
        public ushort Q2;
        [NullValue(0xFFFF)]
        public ushort Q3;
        [NullValue(0xFFFF)]
        public ushort Q4;
        [NullValue(0xFFFF)]
        public ushort S1;
        [NullValue(0xFFFF)]
        public ushort S2;
        [NullValue(0xFFFF)]
        public ushort S3;
        [NullValue(0xFFFF)]
        public ushort S4;
        [NullValue(0xFFFF)]
        public ushort THDU1;
        [NullValue(0xFFFF)]
        public ushort THDU2;
        [NullValue(0xFFFF)]
        public ushort THDU3;
        [NullValue(0xFFFF)]
        public ushort THDI1;
        [NullValue(0xFFFF)]
        public ushort THDI2;
        [NullValue(0xFFFF)]
        public ushort THDI3;

        /// <summary>
        /// These three words carry no NullValue attribute, yet Analog1C and Analog2C still treat
        /// 0xFFFF as missing; Relay is a bit field read by RelayState1 and RelayState2.
        /// </summary>
        public ushort Analog1;
        public ushort Analog2;
        public ushort Relay;



        /// <summary>
        /// Returns Int32.MaxValue while the error count is at most ReadErrorCountMax and 1 once it
        /// is exceeded; with a maximum of 3, counts 0 to 3 give Int32.MaxValue and 4 gives 1.
        /// </summary>
        public override int GetRecordPeriod()
        {
            if (readErrorCount <= ReadErrorCountMax)
                return Int32.MaxValue;
            return 1;
        }

        /// <summary>
        /// A record is a single instant, so the range starts and ends at the key time.
        /// </summary>
        public override DateRange GetDateRange()
        {
            return new DateRange(key.Time, key.Time);
        }

        public byte readErrorCount
        {
            get
            {
                return _readErrorCount;
            }

            set
            {
                _readErrorCount = value;
            }
        }

        /// <summary>
        /// Composite key of measurement reference and time, persisted as one key property; its time
        /// part is shown through TimeLocal.
        /// </summary>
        [QuantityDescript]
        [Key]
        [Persistent]
        public PA33ArchiveDBKey key   // Key property must be public
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        #region quantities

        #region U

        /// <summary>
        /// Phase voltage is raw / 40 * MTN; raw 9200 with MTN 1 gives 230 V. Raw 0xFFFF returns
        /// negative infinity, and a missing config yields NaN through MTN.
        /// </summary>
        [QuantityDescript("U1", "V", "U")]
        public float ULN1C
        {
            get
            {
                if (ULN1 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULN1 / 40F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("U2", "V", "U")]
        public float ULN2C
        {
            get
            {
                if (ULN2 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULN2 / 40F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("U3", "V", "U")]
        public float ULN3C
        {
            get
            {
                if (ULN3 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULN3 / 40F * mtnMtp.MTN;
            }
        }

        /// <summary>
        /// Line voltages use the same divisor of 40; raw 16000 with MTN 1 gives 400 V.
        /// </summary>
        [QuantityDescript("U12", "V", "U")]
        public float ULL1C
        {
            get
            {
                if (ULL1 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULL1 / 40F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("U23", "V", "U")]
        public float ULL2C
        {
            get
            {
                if (ULL2 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULL2 / 40F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("U31", "V", "U")]
        public float ULL3C
        {
            get
            {
                if (ULL3 == 0xFFFF)
                    return float.NegativeInfinity;
                return ULL3 / 40F * mtnMtp.MTN;
            }
        }

        #endregion

        #region I

        /// <summary>
        /// Current is raw / 5000 * MTN; raw 5000 with MTN 1 gives 1 A, and the largest valid raw
        /// value 65534 gives about 13.1 A per unit of MTN.
        /// </summary>
        [QuantityDescript("I1", "A", "I")]
        public float I1C
        {
            get
            {
                if (I1 == 0xFFFF)
                    return float.NegativeInfinity;
                return I1 / 5000F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("I2", "A", "I")]
        public float I2C
        {
            get
            {
                if (I2 == 0xFFFF)
                    return float.NegativeInfinity;
                return I2 / 5000F * mtnMtp.MTN;
            }
        }

        [QuantityDescript("I3", "A", "I")]
        public float I3C
        {
            get
            {
                if (I3 == 0xFFFF)
                    return float.NegativeInfinity;
                return I3 / 5000F * mtnMtp.MTN;
            }
        }

        #endregion

        #region f

        /// <summary>
        /// Frequency is stored in hundredths of a hertz and is not scaled by MTN; only raw 3001 to
        /// 6999 pass, so 5000 gives 50.00 Hz while 3000 or 7000 return negative infinity just like
        /// the missing marker.
        /// </summary>
        [QuantityDescript("f", "Hz", "Frequecy")]
        public float FreqC
        {
            get
            {
                if (freq == 0xFFFF || freq <= 3000 || freq >= 7000)
                    return float.NegativeInfinity;
                return freq / 100F;
            }
        }

        #endregion

        #region P

        /// <summary>
        /// Power is raw / 4 * MTN * MTP; raw 400 with MTN 2 and MTP 3 gives 100 * 2 * 3 = 600 W.
        /// The raw word is unsigned, so with positive multipliers the result is never negative.
        /// </summary>
        [QuantityDescript("P1", "W", "P")]
        public float P1C
        {
            get
            {
                if (P1 == 0xFFFF)
                    return float.NegativeInfinity;
                return P1 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("P2", "W", "P")]
        public float P2C
        {
            get
            {
                if (P2 == 0xFFFF)
                    return float.NegativeInfinity;
                return P2 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("P3", "W", "P")]
        public float P3C
        {
            get
            {
                if (P3 == 0xFFFF)
                    return float.NegativeInfinity;
                return P3 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        /// <summary>
        /// The three-phase total comes from the fourth word P4, not from P3.
        /// </summary>
        [QuantityDescript("3P", "W", "P")]
        public float P3PC
        {
            get
            {
                if (P4 == 0xFFFF)
                    return float.NegativeInfinity;
                return P4 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        #endregion

        #region Q

        /// <summary>
        /// Reactive power uses the same raw / 4 * MTN * MTP scaling as active power.
        /// </summary>
        [QuantityDescript("Q1", "var", "Q")]
        public float Q1C
        {
            get
            {
                if (Q1 == 0xFFFF)
                    return float.NegativeInfinity;
                return Q1 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("Q2", "var", "Q")]
        public float Q2C
        {
            get
            {
                if (Q2 == 0xFFFF)
                    return float.NegativeInfinity;
                return Q2 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("Q3", "var", "Q")]
        public float Q3C
        {
            get
            {
                if (Q3 == 0xFFFF)
                    return float.NegativeInfinity;
                return Q3 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        /// <summary>
        /// The three-phase reactive total comes from the fourth word Q4.
        /// </summary>
        [QuantityDescript("3Q", "var", "Q")]
        public float Q3PC
        {
            get
            {
                if (Q4 == 0xFFFF)
                    return float.NegativeInfinity;
                return Q4 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        #endregion

        #region S

        /// <summary>
        /// Apparent power uses the same scaling; the three-phase total is in S4 and shown by S3PC.
        /// </summary>
        [QuantityDescript("S1", "VA", "S")]
        public float S1C
        {
            get
            {
                if (S1 == 0xFFFF)
                    return float.NegativeInfinity;
                return S1 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("S2", "VA", "S")]
        public float S2C
        {
            get
            {
                if (S2 == 0xFFFF)
                    return float.NegativeInfinity;
                return S2 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("S3", "VA", "S")]
        public float S3C
        {
            get
            {
                if (S3 == 0xFFFF)
                    return float.NegativeInfinity;
                return S3 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        [QuantityDescript("3S", "VA", "S")]
        public float S3PC
        {
            get
            {
                if (S4 == 0xFFFF)
                    return float.NegativeInfinity;
                return S4 / 4f * mtnMtp.MTN * mtnMtp.MTP;
            }
        }

        #endregion

        #region THD

        /// <summary>
        /// Distortion is stored in hundredths of a percent with no multiplier; raw 350 gives 3.5.
        /// </summary>
        [QuantityDescript("THDU1", "%(THD)", "THD")]
        public float THDU1C
        {
            get
            {
                if (THDU1 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDU1 / 100F;
            }
        }

        [QuantityDescript("THDU2", "%(THD)", "THD")]
        public float THDU2C
        {
            get
            {
                if (THDU2 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDU2 / 100F;
            }
        }

        [QuantityDescript("THDU3", "%(THD)", "THD")]
        public float THDU3C
        {
            get
            {
                if (THDU3 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDU3 / 100F;
            }
        }

        [QuantityDescript("THDI1", "%(THD)", "THD")]
        public float THDI1C
        {
            get
            {
                if (THDI1 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDI1 / 100F;
            }
        }

        [QuantityDescript("THDI2", "%(THD)", "THD")]
        public float THDI2C
        {
            get
            {
                if (THDI2 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDI2 / 100F;
            }
        }

        [QuantityDescript("THDI3", "%(THD)", "THD")]
        public float THDI3C
        {
            get
            {
                if (THDI3 == 0xFFFF)
                    return float.NegativeInfinity;
                return THDI3 / 100F;
            }
        }

        #endregion

        #region IO

        /// <summary>
        /// Raw counts scale by 0.02 / 1024 with no MTN; raw 512 gives 0.01 and raw 1024 gives 0.02.
        /// </summary>
        [QuantityDescript("Analog1", "A", "IO")]
        public float Analog1C
        {
            get
            {
                if (Analog1 == 0xFFFF)
                    return float.NegativeInfinity;
                return Analog1 * 0.02f / 1024f;
            }
        }

        [QuantityDescript("Analog2", "A", "IO")]
        public float Analog2C
        {
            get
            {
                if (Analog2 == 0xFFFF)
                    return float.NegativeInfinity;
                return Analog2 * 0.02f / 1024f;
            }
        }

        /// <summary>
        /// Bit 0 of Relay; Relay 0x0003 sets both relay states, while 0x0002 sets only RelayState2.
        /// </summary>
        [QuantityDescript("Relay1", "IO", "IO")]
        public bool RelayState1
        {
            get
            {
                return (Relay & 0x01) > 0;
            }
        }

        [QuantityDescript("Relay2", "IO", "IO")]
        public bool RelayState2
        {
            get
            {
                return (Relay & 0x02) > 0;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Chains to the parsing constructor first, so the time and error count passed here
        /// overwrite any values read from a 71-byte buffer.
        /// </summary>
        public PA33ArchivedActDataDB(ByteArray ba, Session session, SmpMeasNameDB record, PA33ConfigDB config, DateTime time, byte readErrorCount)
            : this(ba, session, record, config)
        {
            this._key.Time = time;
            this.readErrorCount = readErrorCount;
        }

        /// <summary>
        /// Sets conf and mtnMtp before parsing and fills only the measurement part of the key,
        /// leaving the time to fromByteArray; a null buffer or one whose length is neither 67 nor
        /// 71 makes fromByteArray throw InvalidStructureException.
        /// </summary>
        public PA33ArchivedActDataDB(ByteArray ba, Session session, SmpMeasNameDB record, PA33ConfigDB config) : base(session)
        {
            this.conf = config;
            mtnMtp = new MTNMTP3(conf);           
            _key.measName = record;
            fromByteArray(ba);
        }

        /// <summary>
        /// Appends the 31 raw words, 62 bytes, big-endian in exactly the order fromByteArray reads
        /// them; reordering either side breaks round trips between the two.
        /// </summary>
        void AddData(ref ByteArray ba)
        {
            ba.append_u16_BE(freq);

            ba.append_u16_BE(ULN1);
            ba.append_u16_BE(ULN2);
            ba.append_u16_BE(ULN3);
            ba.append_u16_BE(ULL1);
            ba.append_u16_BE(ULL2);
            ba.append_u16_BE(ULL3);

            ba.append_u16_BE(I1);
            ba.append_u16_BE(I2);
            ba.append_u16_BE(I3);

            ba.append_u16_BE(P1);
            ba.append_u16_BE(P2);
            ba.append_u16_BE(P3);
            ba.append_u16_BE(P4);

            ba.append_u16_BE(Q1);
            ba.append_u16_BE(Q2);
            ba.append_u16_BE(Q3);
            ba.append_u16_BE(Q4);

            ba.append_u16_BE(S1);
            ba.append_u16_BE(S2);
            ba.append_u16_BE(S3);
            ba.append_u16_BE(S4);

            ba.append_u16_BE(THDU1);
            ba.append_u16_BE(THDU2);
            ba.append_u16_BE(THDU3);
            ba.append_u16_BE(THDI1);
            ba.append_u16_BE(THDI2);
            ba.append_u16_BE(THDI3);

            ba.append_u16_BE(Analog1);
            ba.append_u16_BE(Analog2);
            ba.append_u16_BE(Relay);
        }

        /// <summary>
        /// Builds the 67-byte form: a 5-byte header, then the 62 data bytes. Time and error count
        /// are not written, so parsing this form gives the key QuadetorInvalidTime.
        /// </summary>
        public override ByteArray toByteArray()//worning! Date not filed
        {
            ByteArray result = new ByteArray(5 + 62);

            // The header of one u32 and one u8 is zero-filled, keeping the 67-byte length that
            // fromByteArray accepts and skips.
            result.append_u32(0);
            result.append_u8(0);

            AddData(ref result);

            return result;
        }

        public override void fromByteArray(ByteArray structure)
        {
            // && binds tighter than ||, so this rejects null and every length other than 67 or 71.
            if (structure == null || structure.bytes.Length != 67 && structure.bytes.Length != 71)
                throw new InvalidStructureException("Invalid PA33ArchivedActDataDB structure", structure);

            // The read position is reset so a buffer that was already read or written can be
            // parsed from its start; the 67-byte form then skips its 5-byte header.
            structure.counter = 0;
            if (structure.bytes.Length == 67)
                structure.counter = 5;//bug supporting

            // In the 71-byte form the time comes first, and 71 - 62 data bytes - 1 count byte
            // leaves 8 bytes for it; the 67-byte form carries no time, so the key gets
            // QuadetorInvalidTime.
            _key.Time = structure.bytes.Length == 71 ? structure.read_DateTime_BE() : QUADETORTime.QuadetorInvalidTime;

            freq = structure.read_u16_BE();

            ULN1 = structure.read_u16_BE();
            ULN2 = structure.read_u16_BE();
            ULN3 = structure.read_u16_BE();
            ULL1 = structure.read_u16_BE();
            ULL2 = structure.read_u16_BE();
            ULL3 = structure.read_u16_BE();

            I1 = structure.read_u16_BE();
            I2 = structure.read_u16_BE();
            I3 = structure.read_u16_BE();

            P1 = structure.read_u16_BE();
            P2 = structure.read_u16_BE();
            P3 = structure.read_u16_BE();
            P4 = structure.read_u16_BE();

            Q1 = structure.read_u16_BE();
            Q2 = structure.read_u16_BE();
            Q3 = structure.read_u16_BE();
            Q4 = structure.read_u16_BE();

            S1 = structure.read_u16_BE();
            S2 = structure.read_u16_BE();
            S3 = structure.read_u16_BE();
            S4 = structure.read_u16_BE();

            THDU1 = structure.read_u16_BE();
            THDU2 = structure.read_u16_BE();
            THDU3 = structure.read_u16_BE();
            THDI1 = structure.read_u16_BE();
            THDI2 = structure.read_u16_BE();
            THDI3 = structure.read_u16_BE();

            Analog1 = structure.read_u16_BE();
            Analog2 = structure.read_u16_BE();
            Relay = structure.read_u16_BE();

            // Only the 71-byte form ends with the error count byte; for 67 bytes the current count
            // is left as it was.
            if (structure.bytes.Length == 71)
               _readErrorCount = structure.read_u8();
        }

        #region bug supporting
        /// <summary>
        /// This and the session constructor leave conf and mtnMtp unset; OnLoaded builds mtnMtp
        /// once conf has been loaded.
        /// </summary>
        public PA33ArchivedActDataDB()
            : base(Session.DefaultSession)
        {
        }

        public PA33ArchivedActDataDB(Session session) : base(session)
        {
        }

        /// <summary>
        /// The extended form is 71 bytes: 8-byte time, 62 data bytes and the error count, the
        /// layout fromByteArray reads back in full; without extended it returns the 67-byte form.
        /// </summary>
        public override ByteArray toByteArray(bool extended)
        {
            if (extended)
            {
                ByteArray result = new ByteArray(71);

                result.append_DateTime_BE(_key.Time);
                AddData(ref result);
                result.append_u8(_readErrorCount);

                return result;
            }

            return toByteArray();
        }
        #endregion bug supporting

        /// <summary>
        /// mtnMtp is not persisted, so it is rebuilt from conf after the base loading has run.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            mtnMtp = new MTNMTP3(conf);
        }
    }

    /// <summary>
    /// Snapshot of the config's MTNc and MTPc; the floats are copied at construction, so later
    /// config changes are seen only through a new instance. Without a config both stay NaN, and
    /// every quantity scaled by them becomes NaN.
    /// </summary>
    public class MTNMTP3
    {
        public MTNMTP3(PA33ConfigDB conf)
        {
            if (conf != null)
            {
                MTN = conf.MTNc;
                MTP = conf.MTPc;
            }
        }

        public float MTN = float.NaN;
        public float MTP = float.NaN;
    }

    /// <summary>
    /// Same parsing and scaling as the base record, but marked NonPersistent so XPO does not store
    /// it.
    /// </summary>
    [NonPersistent]
    public class PA33ArchivedActDataDB_NP : PA33ArchivedActDataDB
    {
        public PA33ArchivedActDataDB_NP(ByteArray ba, Session session, SmpMeasNameDB record, PA33ConfigDB config):base(ba, session, record, config)
        {
        }
    }

    /// <summary>
    /// Key pairing measurement reference and time; as a value type, each copy taken through the
    /// record's key property is independent of the record's own field.
    /// </summary>
    public struct PA33ArchiveDBKey
    {
        private SmpMeasNameDB _measName;
        private DateTime _Time;

        public SmpMeasNameDB measName
        {
            get
            {
                return _measName;
            }

            set
            {
                _measName = value;
            }
        }

        public DateTime Time
        {
            get
            {
                return _Time;
            }

            set
            {
                _Time = value;
            }
        }


        /// <summary>
        /// Converts on both read and write so Time itself stays in UTC; setting 12:00 local in a
        /// UTC+2 zone stores 10:00.
        /// </summary>
        [QuantityDescript("record time", "s", "time")]
        [NonPersistent] //!! set to NON PERSISTENT because Xpo replace key on complex type to default
        public DateTime TimeLocal
        {
            get
            {
                return Time.ToLocalTime();
            }
            set
            {
                Time = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Sets both key parts at once.
        /// </summary>
        public PA33ArchiveDBKey(SmpMeasNameDB record, DateTime time) { this._measName = record; this._Time = time; }
    }

    ///<summary>Конфигурация как БД</summary>
    public class PA33ConfigDB : PA33Config
    {
        #region IOs

        //************** IOA1

        [NullValue((Byte)0xFF)]
        public Byte IOA1_control
        {
            // Flattens the optional IOA1 item into a column: a null item reads as 0xFF, the value
            // NullValue marks as missing, and reading never creates the item.
            get
            {
                if (IOA1 == null)
                    return 0xFF;
                return IOA1.control;
            }
            // Writing any IOA1 column creates the item on demand, so loading a row builds the item
            // even when only one of its columns is set.
            set
            {
                if (IOA1 == null)
                    IOA1 = new PA33Config.IOitem();
                IOA1.control = value;
            }
        }
        [NullValue((Byte)0xFF)]
        public Byte IOA1_phase
        {
            get
            {
                if (IOA1 == null)
                    return 0xFF;
                return IOA1.phase;
            }
            set
            {
                if (IOA1 == null)
                    IOA1 = new PA33Config.IOitem();
                IOA1.phase = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOA1_valueO
        {
            // Signed values use 0x7FFF, the largest Int16, as the missing marker.
            get
            {
                if (IOA1 == null)
                    return 0x7FFF;
                return IOA1.valueO;
            }
            set
            {
                if (IOA1 == null)
                    IOA1 = new PA33Config.IOitem();
                IOA1.valueO = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOA1_valueC
        {
            get
            {
                if (IOA1 == null)
                    return 0x7FFF;
                return IOA1.valueC;
            }
            set
            {
                if (IOA1 == null)
                    IOA1 = new PA33Config.IOitem();
                IOA1.valueC = value;
            }
        }

        //************** IOA2

        [NullValue((Byte)0xFF)]
        public Byte IOA2_control
        {
            // IOA2, IOR1 and IOR2 repeat the same null-to-sentinel read and create-on-write
            // pattern as IOA1.
            get
            {
                if (IOA2 == null)
                    return 0xFF;
                return IOA2.control;
            }
            set
            {
                if (IOA2 == null)
                    IOA2 = new PA33Config.IOitem();
                IOA2.control = value;
            }
        }
        [NullValue((Byte)0xFF)]
        public Byte IOA2_phase
        {
            get
            {
                if (IOA2 == null)
                    return 0xFF;
                return IOA2.phase;
            }
            set
            {
                if (IOA2 == null)
                    IOA2 = new PA33Config.IOitem();
                IOA2.phase = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOA2_valueO
        {
            get
            {
                if (IOA2 == null)
                    return 0x7FFF;
                return IOA2.valueO;
            }
            set
            {
                if (IOA2 == null)
                    IOA2 = new PA33Config.IOitem();
                IOA2.valueO = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOA2_valueC
        {
            get
            {
                if (IOA2 == null)
                    return 0x7FFF;
                return IOA2.valueC;
            }
            set
            {
                if (IOA2 == null)
                    IOA2 = new PA33Config.IOitem();
                IOA2.valueC = value;
            }
        }
        
        //************** IOR1

        [NullValue((Byte)0xFF)]
        public Byte IOR1_control
        {
            get
            {
                if (IOR1 == null)
                    return 0xFF;
                return IOR1.control;
            }
            set
            {
                if (IOR1 == null)
                    IOR1 = new PA33Config.IOitem();
                IOR1.control = value;
            }
        }
        [NullValue((Byte)0xFF)]
        public Byte IOR1_phase
        {
            get
            {
                if (IOR1 == null)
                    return 0xFF;
                return IOR1.phase;
            }
            set
            {
                if (IOR1 == null)
                    IOR1 = new PA33Config.IOitem();
                IOR1.phase = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOR1_valueO
        {
            get
            {
                if (IOR1 == null)
                    return 0x7FFF;
                return IOR1.valueO;
            }
            set
            {
                if (IOR1 == null)
                    IOR1 = new PA33Config.IOitem();
                IOR1.valueO = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOR1_valueC
        {
            get
            {
                if (IOR1 == null)
                    return 0x7FFF;
                return IOR1.valueC;
            }
            set
            {
                if (IOR1 == null)
                    IOR1 = new PA33Config.IOitem();
                IOR1.valueC = value;
            }
        }

        //************** IOR2

        [NullValue((Byte)0xFF)]
        public Byte IOR2_control
        {
            get
            {
                if (IOR2 == null)
                    return 0xFF;
                return IOR2.control;
            }
            set
            {
                if (IOR2 == null)
                    IOR2 = new PA33Config.IOitem();
                IOR2.control = value;
            }
        }
        [NullValue((Byte)0xFF)]
        public Byte IOR2_phase
        {
            get
            {
                if (IOR2 == null)
                    return 0xFF;
                return IOR2.phase;
            }
            set
            {
                if (IOR2 == null)
                    IOR2 = new PA33Config.IOitem();
                IOR2.phase = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOR2_valueO
        {
            get
            {
                if (IOR2 == null)
                    return 0x7FFF;
                return IOR2.valueO;
            }
            set
            {
                if (IOR2 == null)
                    IOR2 = new PA33Config.IOitem();
                IOR2.valueO = value;
            }
        }
        [NullValue((Int16)0x7FFF)]
        public Int16 IOR2_valueC
        {
            get
            {
                if (IOR2 == null)
                    return 0x7FFF;
                return IOR2.valueC;
            }
            set
            {
                if (IOR2 == null)
                    IOR2 = new PA33Config.IOitem();
                IOR2.valueC = value;
            }
        }
        #endregion IOs

        int _Id;
        /// <summary>
        /// Integer key generated by XPO, since Key(true) asks for automatic generation.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Parses the config from a byte buffer through the base constructor.
        /// </summary>
        public PA33ConfigDB(ByteArray structure, Session session) : base(structure, session) {}

        #region bug supporting
        /// <summary>
        /// Constructors for creating a config without a buffer; the parameterless one binds to
        /// Session.DefaultSession.
        /// </summary>
        public PA33ConfigDB(Session session) : base(session) {}
        public PA33ConfigDB() : base(Session.DefaultSession) { }
        #endregion bug supporting
    }
}
