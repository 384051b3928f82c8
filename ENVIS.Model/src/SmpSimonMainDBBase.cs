/*
 * Models one archived main measurement record as an XPO object: a time key, an optional end time,
 * status and IO words, and lazily loaded sub-records for voltages, THD, flicker, fundamental,
 * frequency, additional and DC values. loadFromDB decides whether each sub-record is stored
 * through XPO delayed storage or in a private field, and ConvertToDelayed moves the fields into
 * delayed storage before saving. Getters stamp conf.arcConfig bytes and mtnMtp scaling onto what
 * they return, so both must be assigned first. Harmonics are packed in HarmBA, decoded lazily on
 * change flags and encoded back in the same channel order.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using System.Net.Sockets;
using QUADETOR.Structures;
using QUADETOR.Structures.DeviceDB;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Structures.DeviceConfig;
using DevExpress.Xpo.DB;
using System.Data.SqlClient;
using Resources;

namespace ENVIS.Model
{
    /// <summary>
    /// Derived types share the key, the delayed properties and the harmonic codec defined here.
    /// Wherever the code tests 'this is SmpArchiveMainDB', that type is handled as one feeder
    /// scaled by this record's own mtnMtp. Every other derived type uses
    /// arcConfig.NumberOfActiveFeeders and builds one MTNMTP per feeder from conf.
    /// </summary>
    [NonPersistent]
    public class SmpSimonMainDBBase : SmpArchiveBaseDB
    {
        public int RecordCount;
        /// <summary>
        /// Scaling source read by many getters and by harmonic decoding: MTNc (U1–U3), MTNNc (U4),
        /// MTPc[0..3] (currents) and isSimonPlus. It is not persisted here and must be assigned
        /// before reading any scaled value, otherwise those getters dereference null.
        /// </summary>
        public MTNMTP mtnMtp;

        /// <summary>
        /// Stores the measurement name into the composite key; the time part of the key is filled
        /// later, for example by ReadProperties or the endTimeLocal setter.
        /// </summary>
        internal SmpSimonMainDBBase(Session session, SmpMeasNameDB measName, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session)
        {
            key.measName = measName;
        }

        internal SmpSimonMainDBBase(Session session) : base(session)
        {
        }

        /// <summary>
        /// Bit 0 of flags marks a power failure; flagPF reads the same bit for display.
        /// </summary>
        public override bool IsPowerFail()
        {
            return (flags & 0x01) == 0x01;
        }

        /// <summary>
        /// Maps conf.arcConfig.RecInterval to a period: no configuration gives 1, any negative
        /// interval gives 2, zero gives 10 and n gives 10·n, so RecInterval 3 yields 30. For -1 and
        /// positive n this is ten times the span timelength adds (0.2 s and n s).
        /// </summary>
        public override int GetRecordPeriod()
        {
            if (conf == null || conf.arcConfig == null)
                return 1;
            int res = conf.arcConfig.RecInterval;
            if (res < 0)
                return 2;
            if (res == 0)
                return 10;
            return res * 10;
        }

        /// <summary>
        /// A record with no valid end time yields a zero-length range that starts and ends at
        /// key.Time.
        /// </summary>
        public override QUADETOR.Types.DateRange GetDateRange()
        {
            return new QUADETOR.Types.DateRange(key.Time, endTime <= QUADETOR.Types.QUADETORTime.QuadetorInvalidTime? key.Time : endTime);
        }

        /// <summary>
        /// Reads fall back to the start time when no valid end time exists, so single records show
        /// their own timestamp. Values are stored in UTC and converted to local time here.
        /// </summary>
        [QuantityDescriptAttribute("record time", "s", "time")]
        [NonPersistent]
        public DateTime endTimeLocal
        {
            get
            {
                if (endTime <= QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
                    return key.Time.ToLocalTime();
                return endTime.ToLocalTime();
            }
            // The first assignment fills the start time while it is still invalid; only later
            // assignments set endTime. Setting an end therefore needs the start in place first.
            set
            {
                if (key.Time <= QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
                    key.Time = value.ToUniversalTime();
                else
                    endTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Span covered by the record including one recording interval. RecInterval -1 adds
        /// 2,000,000 ticks (0.2 s); any other value adds that many seconds. Example: RecInterval 1,
        /// start 12:00:00, end 12:00:09 gives 9 s + 1 s = 10 s. Without a valid end the span is the
        /// single interval.
        /// </summary>
        [NonPersistent]
        public TimeSpan timelength
        {
            get 
            {
                if (conf == null || conf.arcConfig == null)
                    return TimeSpan.Zero;
                TimeSpan ts = new TimeSpan(conf.arcConfig.RecInterval == -1 ? 2000000L : 10000000L * conf.arcConfig.RecInterval);
                if (endTime <= QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
                    return ts;
                return endTime - key.Time + ts;
            }
        }

        /// <summary>
        /// Same span as timelength, formatted as text; returns an empty string when no archive
        /// configuration is attached.
        /// </summary>
        [QuantityDescriptAttribute("Duration", "s", "time")]
        [NonPersistent]
        public string DurationC
        {
            get
            {
                if (conf == null || conf.arcConfig == null)
                    return "";
                TimeSpan ts = new TimeSpan(conf.arcConfig.RecInterval == -1 ? 2000000L : 10000000L * conf.arcConfig.RecInterval);
                if (endTime > QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
                    ts += endTime - key.Time;
                string res = ts.ToString();
                // TimeSpan.ToString adds seven fractional digits, so the last five are cut:
                // RecInterval -1 with 10 s between start and end gives "00:00:10.2000000",
                // shortened to "00:00:10.20". Whole seconds ("00:00:10") stay unchanged.
                if(res.Length>10)
                    res = res.Remove(res.Length - 5);
                return res;
            }
        }

        /// <summary>
        /// Composite primary key holding the record time and measurement name; ReadProperties and
        /// PropertiesToByteArray read and write its Time part.
        /// </summary>
        [KeyAttribute()]
        [PersistentAttribute()]
        public SmpArchiveMainDBKey key;

        /// <summary>
        /// Selects where every delayed sub-record lives. When true, getters and setters go through
        /// XPO delayed storage; when false, they use the private backing fields, so a record can be
        /// filled in memory before it is attached. Save flips it temporarily to persist the fields.
        /// </summary>
        [NonPersistent]
        public bool loadFromDB = true;
        /// <summary>
        /// Raw payload kept in XPO delayed storage only, regardless of loadFromDB.
        /// </summary>
        [DelayedAttribute()]
        public byte[] Data
        {
            get
            {
                return GetDelayedPropertyValue<byte[]>("Data");
            }
            set
            {
                SetDelayedPropertyValue<byte[]>("Data", value);
            }
        }

        /// <summary>
        /// Configuration source for all getters. Its arcConfig supplies the channel masks and
        /// config bytes, and installConfig supplies the measurement method used by UNBuc. Most
        /// getters dereference conf.arcConfig without a null check once a sub-record exists.
        /// </summary>
        SmpConfigsDB _conf = null;
        public SmpConfigsDB conf
        {
            get
            {
                return _conf;
            }
            set
            {
                _conf = value;
            }
        }
        /// <summary>
        /// Starts as the invalid-time marker; every reader treats values at or below that marker as
        /// "no end", so the record covers one interval from key.Time.
        /// </summary>
        public DateTime endTime = QUADETOR.Types.QUADETORTime.QuadetorInvalidTime;
        /// <summary>
        /// Status word; only bit 0 (power fail) is interpreted in this class, the rest is passed to
        /// FlagsConverter for text.
        /// </summary>
        public UInt16 flags { get; set; }

        /// <summary>
        /// Backing field used only while loadFromDB is false; ConvertToDelayed copies it into
        /// delayed storage before saving.
        /// </summary>
        SmpArchiveMainUDB _avg_uLN;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("U", "V", "U", "avg", true)]
        [ArcConfigAtrAttribute("uLN", 0u)]
        public SmpArchiveMainUDB avg_uLN
        {
            get
            {
                // Each read picks the source by loadFromDB and then stamps the current uLN config
                // byte and mtnMtp onto the instance. A later configuration change therefore takes
                // effect on the next read, and conf.arcConfig must be present whenever a value
                // exists.
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("avg_uLN") : _avg_uLN;
                if(res!=null)
                {
                    res.configByte = conf.arcConfig.uLN;
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                // Writes go to the same store the getter reads, so switching loadFromDB between a
                // write and a read shows a different value.
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("avg_uLN", value);
                else
                     _avg_uLN = value;
            }
        }

        /// <summary>
        /// Minimum and maximum share the attribute mask 1u &lt;&lt; 4, while the average uses 0u;
        /// they are stamped with the same uLN byte as the average.
        /// </summary>
        SmpArchiveMainUDB _min_uLN;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("U", "V", "U", "min", true)]
        [ArcConfigAtrAttribute("uLN", 1u << 4)]
        public SmpArchiveMainUDB min_uLN
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("min_uLN") : _min_uLN;
                if(res!=null)
                {
                    res.configByte = conf.arcConfig.uLN;
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("min_uLN", value);
                else
                     _min_uLN = value;
            }
        }

        SmpArchiveMainUDB _max_uLN;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("U", "V", "U", "max", true)]
        [ArcConfigAtrAttribute("uLN", 1u << 4)]
        public SmpArchiveMainUDB max_uLN
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("max_uLN") : _max_uLN;
                if(res!=null)
                {
                    res.configByte = conf.arcConfig.uLN;
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("max_uLN", value);
                else
                    _max_uLN = value;
            }
        }

        /// <summary>
        /// Line-to-line voltages follow the same storage pattern as the line-to-neutral ones, but
        /// get a different config byte.
        /// </summary>
        SmpArchiveMainUDB _avg_uLL;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("ULL", "V(ULL)", "U", "avg", true)]
        [ArcConfigAtrAttribute("uLL", 0u)]
        public SmpArchiveMainUDB avg_uLL
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("avg_uLL") : _avg_uLL;
                if(res!=null)
                {
                    // Only the low three bits of uLL are passed on. For example, uLL 0x1D becomes
                    // configByte 0x05.
                    res.configByte = (byte)(conf.arcConfig.uLL & 0x07);
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("avg_uLL", value);
                else
                    _avg_uLL = value;
            }
        }

        SmpArchiveMainUDB _min_uLL;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("ULL", "V(ULL)", "U", "min", true)]
        [ArcConfigAtrAttribute("uLL", 1u << 4)]
        public SmpArchiveMainUDB min_uLL
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("min_uLL") : _min_uLL;
                if(res!=null)
                {
                    res.configByte = (byte)(conf.arcConfig.uLL & 0x07);
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("min_uLL", value);
                else
                     _min_uLL = value;
            }
        }

        SmpArchiveMainUDB _max_uLL;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("ULL", "V(ULL)", "U", "max", true)]
        [ArcConfigAtrAttribute("uLL", 1u << 4)]
        public SmpArchiveMainUDB max_uLL
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("max_uLL") : _max_uLL;
                if(res!=null)
                {
                    res.configByte = (byte)(conf.arcConfig.uLL & 0x07);
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("max_uLL", value);
                else
                    _max_uLL = value;
            }
        }

        /// <summary>
        /// THD sub-records are stamped with the uTHD config byte only; unlike the voltage records
        /// they receive no mtnMtp scaling.
        /// </summary>
        SmpArchiveMainTHDDB _avg_uTHD;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("THDU", "%(THD)", "THDU", "avg", true)]
        [ArcConfigAtrAttribute("uTHD", 0u)]
        public SmpArchiveMainTHDDB avg_uTHD
        {
            get
            {
                SmpArchiveMainTHDDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("avg_uTHD") : _avg_uTHD;
                if (res != null)
                    res.configByte = conf.arcConfig.uTHD;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainTHDDB>("avg_uTHD", value);
                else
                     _avg_uTHD = value;
            }
        }

        SmpArchiveMainTHDDB _min_uTHD;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("THDU", "%(THD)", "THDU", "min", true)]
        [ArcConfigAtrAttribute("uTHD", 1u << 4)]
        public SmpArchiveMainTHDDB min_uTHD
        {
            get
            {
                SmpArchiveMainTHDDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("min_uTHD") : _min_uTHD;
                if (res != null)
                    res.configByte = conf.arcConfig.uTHD;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainTHDDB>("min_uTHD", value);
                else
                     _min_uTHD = value;
            }
        }

        SmpArchiveMainTHDDB _max_uTHD;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("THDU", "%(THD)", "THDU", "max", true)]
        [ArcConfigAtrAttribute("uTHD", 1u << 4)]
        public SmpArchiveMainTHDDB max_uTHD
        {
            get
            {
                SmpArchiveMainTHDDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("max_uTHD") : _max_uTHD;
                if (res != null)
                    res.configByte = conf.arcConfig.uTHD;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainTHDDB>("max_uTHD", value);
                else
                     _max_uTHD = value;
            }
        }

        SmpArchiveMainFlickerDB _flikr;
        [DelayedAttribute()]
        [QuantityDescriptAttribute(null, null)]
        public SmpArchiveMainFlickerDB flikr
        {
            get
            {
                SmpArchiveMainFlickerDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainFlickerDB>("flikr") : _flikr;
                // The flicker record gets a back-reference to this main record on every read, so
                // it can reach the owner's conf and mtnMtp.
                if (res != null) res.main = this;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainFlickerDB>("flikr", value);
                else
                    _flikr = value;
            }
        }

        /// <summary>
        /// Fundamental-harmonic magnitudes, stamped with the unbalance config byte and mtnMtp.
        /// Together with fiUfh they feed UNBuc and the symmetrical-component properties.
        /// </summary>
        SmpArchiveMainUDB _Ufh;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("{}fh", "V", "Fund. Harmonic", "U", true)]
        [ArcConfigAtrAttribute("unbalance", 1 << 0)]
        public SmpArchiveMainUDB Ufh
        {
            get
            {
                SmpArchiveMainUDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainUDB>("Ufh") : _Ufh;
                if (res != null)
                {
                    res.configByte = conf.arcConfig.unbalance;
                    res.mtnMtp = mtnMtp;
                }
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainUDB>("Ufh", value);
                else
                     _Ufh = value;
            }
        }

        SmpArchiveMainFiDB _fiUfh;
        [DelayedAttribute()]
        [QuantityDescriptAttribute("{}fh", "°", "Fund. Harmonic", "φU", true)]
        [ArcConfigAtrAttribute("unbalance", 1 << 0)]
        public SmpArchiveMainFiDB fiUfh
        {
            get
            {
                SmpArchiveMainFiDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainFiDB>("fiUfh") : _fiUfh;
                // Only the isSimonPlus switch is copied; mtnMtp must already be set or this read
                // throws.
                if (res != null) res.isSimonPlus = mtnMtp.isSimonPlus;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainFiDB>("fiUfh", value);
                else
                     _fiUfh = value;
            }
        }

        /// <summary>
        /// Phase index 0–3 selects U1, U2, U3 and UN within the decoded harmonic and interharmonic
        /// arrays; the four TIDU properties differ only in that index.
        /// </summary>
        [QuantityDescriptAttribute("TIDU1", "%(THD)", "TIDU")]
        [ArcConfigAtrAttribute("interharm", 1u << 0)]
        public float uTID1
        {
            get
            {
                return CalcTIDu(0);
            }
        }
        [QuantityDescriptAttribute("TIDU2", "%(THD)", "TIDU")]
        [ArcConfigAtrAttribute("interharm", 1u << 1)]
        public float uTID2
        {
            get
            {
                return CalcTIDu(1);
            }
        }
        [QuantityDescriptAttribute("TIDU3", "%(THD)", "TIDU")]
        [ArcConfigAtrAttribute("interharm", 1u << 2)]
        public float uTID3
        {
            get
            {
                return CalcTIDu(2);
            }
        }
        [QuantityDescriptAttribute("TIDUN", "%(THD)", "TIDU")]
        [ArcConfigAtrAttribute("interharm", 1u << 3)]
        public float uTIDN
        {
            get
            {
                return CalcTIDu(3);
            }
        }

        /// <summary>
        /// Interharmonic distortion of a voltage channel as a percentage of its fundamental. The
        /// method decodes HarmBA on demand, and NaN means the needed data is absent. When the
        /// fundamental is NaN or infinite, that value is returned unchanged. Negative infinity
        /// means an interharmonic was infinite, which bytesToFloats produces from the 0xffff
        /// marker, or that fewer than three usable entries were found.
        /// </summary>
        public float CalcTIDu(int phase)
        {
            SetHarm();
            if (_InterHarmU == null || _InterHarmU.Length <= phase)
                return float.NaN;
            if (_HarmU == null || _HarmU.Length <= phase)
                return float.NaN;
            var iH = _InterHarmU[phase];
            // At least seven interharmonic slots are required. In odd-skip mode the odd slots are
            // NaN, so 7 slots still hold 4 usable entries (indices 0, 2, 4, 6).
            if (iH == null || iH.Length < 7)
                return float.NaN;
            var H = _HarmU[phase];
            if (H == null || H.Length == 0)
                return float.NaN;
            if(QUADETORConvert.IsNaNorInfinity(H[0]))
                return H[0];
            float sum2 = 0f;
            int countVal = 0;
            // NaN slots, such as the skipped odd positions, are ignored and do not count; only
            // real values add to the square sum and to countVal.
            foreach (var q in iH)
            {
                if (!QUADETORConvert.IsNaN(q))
                {
                    if (float.IsInfinity(q))
                        return float.NegativeInfinity;
                    sum2 += q * q;
                    ++countVal;
                }
            }
            if (countVal < 3)
                return float.NegativeInfinity;
            // Root of the interharmonic square sum over the fundamental, times 100. Example:
            // interharmonics 3, 4, 0 and H[0] = 100 give sqrt(9 + 16 + 0) / 100 · 100 = 5 %.
            return (float)(Math.Sqrt(sum2) / H[0]) * 100;
        }

        /// <summary>
        /// Current counterpart of CalcTIDu, reading _InterHarmI and _HarmI. Feeder f's phase p sits
        /// at index f·4 + p, so phases 0–3 address feeder 0. NaN and infinity results follow the
        /// same rules as CalcTIDu.
        /// </summary>
        public float CalcTIDi(int phase)
        {
            SetHarm();
            if (_InterHarmI == null || _InterHarmI.Length <= phase)
                return float.NaN;
            if (_HarmI == null || _HarmI.Length <= phase)
                return float.NaN;
            var iH = _InterHarmI[phase];
            if (iH == null || iH.Length < 7)
                return float.NaN;
            var H = _HarmI[phase];
            if (H == null || H.Length == 0)
                return float.NaN;
            if (QUADETORConvert.IsNaNorInfinity(H[0]))
                return H[0];
            float sum2 = 0f;
            int countVal = 0;
            foreach (var q in iH)
            {
                if (!QUADETORConvert.IsNaN(q))
                {
                    if (float.IsInfinity(q))
                        return float.NegativeInfinity;
                    sum2 += q * q;
                    ++countVal;
                }
            }
            if (countVal < 3)
                return float.NegativeInfinity;
            return (float)(Math.Sqrt(sum2) / H[0]) * 100;
        }

        /// <summary>
        /// Packed big-endian harmonic block. It is decoded into floats by SetHarm and into raw
        /// words by SetHarmR, and rebuilt by the two Save*ToStructure methods.
        /// </summary>
        byte[] _HarmBA = null;
        [DelayedAttribute()]
        public byte[] HarmBA
        {
            get
            {
                if (loadFromDB)
                    return GetDelayedPropertyValue<byte[]>("HarmBA");
                return _HarmBA;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<byte[]>("HarmBA", value);
                else
                    _HarmBA = value;
                // Any write marks both decoded views stale, so the next read of HarmU/HarmI or
                // HarmUR/HarmIR decodes the new bytes.
                HarmChanged = true;
                HarmRChanged = true;
            }
        }

        SmpArchiveMainfDB _fdb;
        [QuantityDescriptAttribute(null, null)]
        [DelayedAttribute()]
        public SmpArchiveMainfDB fdb
        {
            get
            {
                SmpArchiveMainfDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainfDB>("fdb") : _fdb;
                // Like flikr, the frequency record receives a back-reference to this main record
                // on every read.
                if (res != null) res.main = this;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainfDB>("fdb", value);
                else
                    _fdb = value;
            }
        }

        SmpArchiveMainAdditionalDB _additional;
        [QuantityDescriptAttribute(null, null)]
        [DelayedAttribute()]
        public SmpArchiveMainAdditionalDB additional
        {
            get
            {
                SmpArchiveMainAdditionalDB res = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainAdditionalDB>("additional") : _additional;
                if(res!=null)
                    res.cfg = conf.arcConfig.Function1;
                return res;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainAdditionalDB>("additional", value);
                else
                    _additional = value;
            }
        }

        SmpArchiveMainDCDB _Udc;
        /// <summary>
        /// DC voltage record with no stamping. The Us*C properties scale its dc and minmax fields
        /// by mtnMtp and return NaN when it is absent.
        /// </summary>
        [DelayedAttribute()]
        public SmpArchiveMainDCDB Udc
        {
            get
            {
                if (loadFromDB)
                    return GetDelayedPropertyValue<SmpArchiveMainDCDB>("Udc");
                return _Udc;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainDCDB>("Udc", value);
                else
                    _Udc = value;
            }
        }

        SmpArchiveMainDCDB _Idc;
        [DelayedAttribute()]
        public SmpArchiveMainDCDB Idc
        {
            get
            {
                if (loadFromDB)
                    return GetDelayedPropertyValue<SmpArchiveMainDCDB>("Idc");
                return _Idc;
            }
            set
            {
                if (loadFromDB)
                    SetDelayedPropertyValue<SmpArchiveMainDCDB>("Idc", value);
                else
                    _Idc = value;
            }
        }

        /// <summary>
        /// True when the raw arrays no longer match HarmBA. The HarmBA setter raises it, and
        /// SetHarmR and SaveHarmRawToStructure clear it.
        /// </summary>
        [NonPersistent]
        public bool HarmRChanged = false;
        /// <summary>
        /// Raw decoded words in the same layout as the float arrays: four voltage channels, and per
        /// feeder four current channels at index feeder·4 + channel.
        /// </summary>
        ushort[][] _HarmUR;
        ushort[][] _HarmIR;
        short[][] _HarmUhelR;
        ushort[][] _InterHarmUR;
        ushort[][] _InterHarmIR;

        /// <summary>
        /// Each raw getter first brings the arrays up to date with HarmBA.
        /// </summary>
        public ushort[][] HarmUR
        {
            get
            {
                SetHarmR();
                return _HarmUR;
            }
        }
        public ushort[][] HarmIR
        {
            get
            {
                SetHarmR();
                return _HarmIR;
            }
        }
        public short[][] HarmUhelR
        {
            get
            {
                SetHarmR();
                return _HarmUhelR;
            }
        }
        public ushort[][] InterHarmUR
        {
            get
            {
                SetHarmR();
                return _InterHarmUR;
            }
        }
        public ushort[][] InterHarmIR
        {
            get
            {
                SetHarmR();
                return _InterHarmIR;
            }
        }

        /// <summary>
        /// Decodes HarmBA into unscaled 16-bit words. The read order is fixed and must match the
        /// encoders: voltage harmonics, then current harmonics per feeder, voltage interharmonics,
        /// current interharmonics per feeder, and finally the current angle arrays when harm_degree
        /// bit 6 is set. Channels whose enable bit is clear consume no bytes and keep a null slot.
        /// </summary>
        void SetHarmR()
        {
            try
            {
                // The flag is cleared before decoding. After an exception the arrays stay as far
                // as they got until HarmBA is assigned again, and no decode is retried on later
                // reads.
                if (!HarmRChanged) return;
                HarmRChanged = false;
                SmpArcConfigDB arcConfig = conf.arcConfig;
                ByteArray harmSamples = new ByteArray(HarmBA);
                // harm_degree bits 0–5 give the highest order, so each channel has that value + 1
                // slots. For example, harm_degree 0x28 yields 41 slots.
                UInt16 num = (UInt16)((arcConfig.harm_degree & 63) + 1);
                // Bit 7 chooses every slot; when clear, only even indices are read from the bytes.
                // So harm_degree 0x28 reads 21 words per channel, and 0xA8 reads all 41.
                bool even = (arcConfig.harm_degree & 128) != 0;
                // Feeder count sizes the current arrays as 4 · feeders.
                UInt16 numOfFeeders = (this is SmpArchiveMainDB) ? (UInt16)1 : arcConfig.NumberOfActiveFeeders;
                _HarmUR = new UInt16[4][];
                _HarmIR = new UInt16[4 * numOfFeeders][];
                _HarmUhelR = new Int16[4 * numOfFeeders][];
                _InterHarmUR = new UInt16[4][];
                _InterHarmIR = new UInt16[4 * numOfFeeders][];

                for (int ind = 0; ind < 4; ++ind)
                {
                    // harm bits 0–3 enable voltage channels U1–U4.
                    if ((arcConfig.harm & (1 << ind)) != 0)
                        _HarmUR[ind] = bytesToUSHORT(ref harmSamples, num, even);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        // harm bits 4–7 enable current channels 1–4; the same mask repeats for
                        // every feeder.
                        if ((arcConfig.harm & (16 << ind)) != 0)
                            _HarmIR[ind_f * 4 + ind] = bytesToUSHORT(ref harmSamples, num, even);
                    }
                }

                for (int ind = 0; ind < 4; ++ind)
                {
                    // interharm uses the same bit layout as harm: bits 0–3 for voltages, 4–7 for
                    // currents.
                    if ((arcConfig.interharm & (1 << ind)) != 0)
                        _InterHarmUR[ind] = bytesToUSHORT(ref harmSamples, num, even);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        if ((arcConfig.interharm & (16 << ind)) != 0)
                            _InterHarmIR[ind_f * 4 + ind] = bytesToUSHORT(ref harmSamples, num, even);
                    }
                }

                // harm_degree bit 6 adds signed angle arrays. Their presence follows the current
                // bits of harm, not interharm.
                if ((arcConfig.harm_degree & 64) != 0)
                {
                    for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                    {
                        for (int ind = 0; ind < 4; ++ind)
                        {
                            if ((arcConfig.harm & (16 << ind)) != 0)
                                _HarmUhelR[ind_f * 4 + ind] = bytesToSHORT(ref harmSamples, num, even);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so callers get null or partly filled arrays
                // rather than an exception.
                QuadetorStructure.log.Error("Error while read Harmonics", e);
            }
        }

        /// <summary>
        /// Consumes words only for the slots the format stores. In odd-skip mode every odd index is
        /// filled with 0xffff instead, which keeps indices aligned with harmonic order.
        /// </summary>
        UInt16[] bytesToUSHORT(ref ByteArray ba, int delka, bool even)
        {
            UInt16[] ret = new UInt16[delka];
            for (int x = 0; x < delka; ++x)
                ret[x] = !even && x % 2 != 0 ? (UInt16)0xffff : ba.read_u16_BE();
            return ret;
        }

        /// <summary>
        /// Signed variant for angle data; skipped odd slots hold 0x7fff.
        /// </summary>
        Int16[] bytesToSHORT(ref ByteArray ba, int delka, bool even)
        {
            Int16[] ret = new Int16[delka];
            for (int x = 0; x < delka; ++x)
                ret[x] = !even && x % 2 != 0 ? (Int16)0x7fff : ba.read_s16_BE();
            return ret;
        }


        /// <summary>
        /// Rebuilds HarmBA from the raw arrays, using exactly SetHarmR's order and slot rules. It
        /// returns without encoding while HarmRChanged is set, that is, while the raw arrays have
        /// not been decoded from the current bytes.
        /// </summary>
        public void SaveHarmRawToStructure()
        {
            try
            {
                if (HarmRChanged) return;
                SmpArcConfigDB arcConfig = conf.arcConfig;
                // The output buffer is sized by arcConfig.getHarmLength for the current
                // configuration.
                ByteArray harmSamples = new ByteArray((int)arcConfig.getHarmLength());
                UInt16 num = (UInt16)((arcConfig.harm_degree & 63) + 1);
                bool even = (arcConfig.harm_degree & 128) != 0;
                UInt16 numOfFeeders = (this is SmpArchiveMainDB) ? (UInt16)1 : arcConfig.NumberOfActiveFeeders;

                for (int ind = 0; ind < 4; ++ind)
                {
                    if ((arcConfig.harm & (1 << ind)) != 0)
                        USHORTsToBytes(ref harmSamples, _HarmUR, ind, num, even);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        if ((arcConfig.harm & (16 << ind)) != 0)
                            USHORTsToBytes(ref harmSamples, _HarmIR, ind_f * 4 + ind, num, even);
                    }
                }

                for (int ind = 0; ind < 4; ++ind)
                {
                    if ((arcConfig.interharm & (1 << ind)) != 0)
                        USHORTsToBytes(ref harmSamples, _InterHarmUR, ind, num, even);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        if ((arcConfig.interharm & (16 << ind)) != 0)
                            USHORTsToBytes(ref harmSamples, _InterHarmIR, ind_f * 4 + ind, num, even);
                    }
                }

                if ((arcConfig.harm_degree & 64) != 0)
                {
                    for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                    {
                        for (int ind = 0; ind < 4; ++ind)
                        {
                            if ((arcConfig.harm & (16 << ind)) != 0)
                                SHORTsToBytes(ref harmSamples, _HarmUhelR, ind_f * 4 + ind, num, even);
                        }
                    }
                }
                // The HarmBA setter raises both change flags. Only HarmRChanged is lowered again,
                // because the raw arrays already match the new bytes, while the float view is
                // decoded from them on its next read.
                HarmBA = harmSamples.bytes;
                HarmRChanged = false;
            }
            catch (Exception e)
            {
                QuadetorStructure.log.Error("Error while read Harmonics", e);
            }
        }
        /// <summary>
        /// Writes one channel's slots for the current configuration. Null or short input is padded
        /// with 0xffff, and longer input is cut to delka. Example in odd-skip mode: delka 41 and 5
        /// values write indices 0, 2, 4 (3 words). fc then rounds up to 6, and x = 6..40 step 2
        /// writes 18 pads, 21 words in all, matching what bytesToUSHORT reads back.
        /// </summary>
        void USHORTsToBytes(ref ByteArray ba, UInt16[][] Mdata, int index, int delka, bool even)
        {
            UInt16[] Data = Mdata == null || Mdata.Length <= index ? null : Mdata[index];
            int dataCount = 0;
            if (Data != null)
                dataCount = Data.Length;
            // fc is the number of real values written, the smaller of the data length and the slot
            // count.
            int fc = dataCount < delka ? dataCount : delka;
            if (even)
            {
                for (int x = 0; x < fc; ++x)
                    ba.append_u16_BE(Data[x]);
                for (int x = fc; x < delka; ++x)
                    ba.append_u16_BE(0xffff);
            }
            else
            {
                for (int x = 0; x < fc; x += 2)
                    ba.append_u16_BE(Data[x]);
                // Rounding an odd count up to the next even index keeps the padding loop on even
                // slots only.
                if (fc % 2 == 1)
                    ++fc;
                for (int x = fc; x < delka; x += 2)
                    ba.append_u16_BE(0xffff);
            }
        }
        /// <summary>
        /// Signed twin of USHORTsToBytes for the angle arrays, padding with 0x7fff, the marker
        /// bytesToFloats turns into negative infinity.
        /// </summary>
        void SHORTsToBytes(ref ByteArray ba, Int16[][] Mdata, int index, int delka, bool even)
        {
            Int16[] Data = Mdata == null || Mdata.Length <= index ? null : Mdata[index];
            int dataCount = 0;
            if (Data != null)
                dataCount = Data.Length;
            int fc = dataCount < delka ? dataCount : delka;
            if (even)
            {
                for (int x = 0; x < fc; ++x)
                    ba.append_s16_BE(Data[x]);
                for (int x = fc; x < delka; ++x)
                    ba.append_s16_BE(0x7fff);
            }
            else
            {
                for (int x = 0; x < fc; x += 2)
                    ba.append_s16_BE(Data[x]);
                if (fc % 2 == 1)
                    ++fc;
                for (int x = fc; x < delka; x += 2)
                    ba.append_s16_BE(0x7fff);
            }
        }

        /// <summary>
        /// Encodes the scaled float arrays back into HarmBA, in SetHarm's channel order and with
        /// the inverse of its scaling. It returns without encoding while HarmChanged is set, that
        /// is, while the float arrays have not been decoded from the current bytes.
        /// </summary>
        public void SaveHarmToStructure()
        {
            try
            {
                if (HarmChanged) return;
                SmpArcConfigDB arcConfig = conf.arcConfig;
                SmpInstallConfigDB instConfig = conf.installConfig;
                ByteArray harmSamples = new ByteArray((int)arcConfig.getHarmLength());
                UInt16 num = (UInt16)((arcConfig.harm_degree & 63) + 1);
                bool even = (arcConfig.harm_degree & 128) != 0;
                UInt16 numOfFeeders = (this is SmpArchiveMainDB) ? (UInt16)1 : arcConfig.NumberOfActiveFeeders;
                // Current scaling is per feeder: SmpArchiveMainDB reuses mtnMtp, while other types
                // build an MTNMTP from conf for each feeder index, mirroring SetHarm.
                MTNMTP[] tempMtnmtpS = this is SmpArchiveMainDB ? new MTNMTP[] { mtnMtp } : new MTNMTP[numOfFeeders];
                if (!(this is SmpArchiveMainDB))
                    for (int ind_F = 0; ind_F < numOfFeeders; ++ind_F)
                        tempMtnmtpS[ind_F] = new MTNMTP(conf, ind_F);

                // Voltage words are value / (MTNc / 40). Example: MTNc 400 gives mul 10, so 230.4
                // V is stored as (UInt16)(23.04 + 0.5) = 23, which decodes back to 230 V.
                float mul = mtnMtp.MTNc / 40f;

                if ((arcConfig.harm & 0x1) != 0)
                    FloatsToBytes(ref harmSamples, _HarmU, 0, mul, num, even);
                if ((arcConfig.harm & 0x2) != 0)
                    FloatsToBytes(ref harmSamples, _HarmU, 1, mul, num, even);
                if ((arcConfig.harm & 0x4) != 0)
                    FloatsToBytes(ref harmSamples, _HarmU, 2, mul, num, even);
                // The fourth voltage channel is scaled by MTNNc rather than MTNc, as in SetHarm.
                if ((arcConfig.harm & 0x8) != 0)
                    FloatsToBytes(ref harmSamples, _HarmU, 3, mtnMtp.MTNNc / 40f, num, even);
                for (int ind = 0; ind < numOfFeeders; ++ind)
                {
                    // Current words use MTPc[channel] / 5000 of the feeder's own MTNMTP. Channel c
                    // of feeder f is written from index f·4 + c.
                    if ((arcConfig.harm & 0x10) != 0)
                        FloatsToBytes(ref harmSamples, _HarmI, ind * 4 + 0, tempMtnmtpS[ind].MTPc[0] / 5000f, num, even);
                    if ((arcConfig.harm & 0x20) != 0)
                        FloatsToBytes(ref harmSamples, _HarmI, ind * 4 + 1, tempMtnmtpS[ind].MTPc[1] / 5000f, num, even);
                    if ((arcConfig.harm & 0x40) != 0)
                        FloatsToBytes(ref harmSamples, _HarmI, ind * 4 + 2, tempMtnmtpS[ind].MTPc[2] / 5000f, num, even);
                    if ((arcConfig.harm & 0x80) != 0)
                        FloatsToBytes(ref harmSamples, _HarmI, ind * 4 + 3, tempMtnmtpS[ind].MTPc[3] / 5000f, num, even);
                }

                if ((arcConfig.interharm & 0x1) != 0)
                    FloatsToBytes(ref harmSamples, _InterHarmU, 0, mul, num, even);
                if ((arcConfig.interharm & 0x2) != 0)
                    FloatsToBytes(ref harmSamples, _InterHarmU, 1, mul, num, even);
                if ((arcConfig.interharm & 0x4) != 0)
                    FloatsToBytes(ref harmSamples, _InterHarmU, 2, mul, num, even);
                if ((arcConfig.interharm & 0x8) != 0)
                    FloatsToBytes(ref harmSamples, _InterHarmU, 3, mtnMtp.MTNNc / 40f, num, even);
                for (int ind = 0; ind < numOfFeeders; ++ind)
                {
                    if ((arcConfig.interharm & 0x10) != 0)
                        FloatsToBytes(ref harmSamples, _InterHarmI, ind * 4 + 0, tempMtnmtpS[ind].MTPc[0] / 5000f, num, even);
                    if ((arcConfig.interharm & 0x20) != 0)
                        FloatsToBytes(ref harmSamples, _InterHarmI, ind * 4 + 1, tempMtnmtpS[ind].MTPc[1] / 5000f, num, even);
                    if ((arcConfig.interharm & 0x40) != 0)
                        FloatsToBytes(ref harmSamples, _InterHarmI, ind * 4 + 2, tempMtnmtpS[ind].MTPc[2] / 5000f, num, even);
                    if ((arcConfig.interharm & 0x80) != 0)
                        FloatsToBytes(ref harmSamples, _InterHarmI, ind * 4 + 3, tempMtnmtpS[ind].MTPc[3] / 5000f, num, even);
                }

                // Angle arrays share one fixed step, the same constant SetHarm multiplies by when
                // decoding.
                mul = 0.013988228f;
                if ((arcConfig.harm_degree & 64) != 0)
                {
                    for (int ind = 0; ind < numOfFeeders; ++ind)
                    {
                        if ((arcConfig.harm & 0x10) != 0)
                            FloatsToBytesS(ref harmSamples, _HarmUhel, ind * 4 + 0, mul, num, even);
                        if ((arcConfig.harm & 0x20) != 0)
                            FloatsToBytesS(ref harmSamples, _HarmUhel, ind * 4 + 1, mul, num, even);
                        if ((arcConfig.harm & 0x40) != 0)
                            FloatsToBytesS(ref harmSamples, _HarmUhel, ind * 4 + 2, mul, num, even);
                        if ((arcConfig.harm & 0x80) != 0)
                            FloatsToBytesS(ref harmSamples, _HarmUhel, ind * 4 + 3, mul, num, even);
                    }
                }
                // After the setter raises both flags, HarmChanged is lowered again because the
                // floats already match. HarmRChanged stays set, so the raw view is decoded from
                // the new bytes on its next read.
                HarmBA = harmSamples.bytes;
                HarmChanged = false;
            }
            catch (Exception e)
            {
                QuadetorStructure.log.Error("Error while read Harmonics", e);
            }
        }
        /// <summary>
        /// Scales, rounds and writes one channel. Adding 0.5 before the cast rounds positive values
        /// to the nearest step. Null or short channels are padded with 0xffff, using the same
        /// odd-skip rule and slot count as USHORTsToBytes.
        /// </summary>
        void FloatsToBytes(ref ByteArray ba, float[][] Mdata, int index, float mul, int delka, bool even)
        {
            float[] Data = Mdata == null || Mdata.Length <= index ? null : Mdata[index];
            int dataCount = 0;
            if(Data != null)
                dataCount = Data.Length;
            int fc = dataCount < delka ? dataCount : delka;
            if (even)
            {
                for (int x = 0; x < fc; ++x)
                    ba.append_u16_BE((UInt16)(Data[x] / mul + 0.5f));
                for (int x = fc; x < delka; ++x)
                    ba.append_u16_BE(0xffff);
            }
            else
            {
                for (int x = 0; x < fc; x += 2)
                    ba.append_u16_BE((UInt16)(Data[x] / mul + 0.5f));
                if (fc % 2 == 1)
                    ++fc;
                for (int x = fc; x < delka; x += 2)
                    ba.append_u16_BE(0xffff);
            }
        }
        /// <summary>
        /// Signed variant used for angle arrays; values are written as Int16 and padded with
        /// 0x7fff.
        /// </summary>
        void FloatsToBytesS(ref ByteArray ba, float[][] Mdata, int index, float mul, int delka, bool even)
        {
            float[] Data = Mdata == null || Mdata.Length <= index ? null : Mdata[index];
            int dataCount = 0;
            if (Data != null)
                dataCount = Data.Length;
            int fc = dataCount < delka ? dataCount : delka;
            if (even)
            {
                for (int x = 0; x < fc; ++x)
                    ba.append_s16_BE((Int16)(Data[x] / mul + 0.5f));
                for (int x = fc; x < delka; ++x)
                    ba.append_s16_BE((Int16)0x7fff);
            }
            else
            {
                for (int x = 0; x < fc; x += 2)
                    ba.append_s16_BE((Int16)(Data[x] / mul + 0.5f));
                if (fc % 2 == 1)
                    ++fc;
                for (int x = fc; x < delka; x += 2)
                    ba.append_s16_BE((Int16)0x7fff);
            }
        }

        /// <summary>
        /// True when the float arrays and the HarmS/HarmP/HarmQ objects no longer match HarmBA. The
        /// HarmBA setter raises it, and SetHarm and SaveHarmToStructure clear it.
        /// </summary>
        [NonPersistent()]
        public bool HarmChanged = false;
        /// <summary>
        /// Scaled values in engineering units. Voltages use indices 0–3; currents and angles use
        /// feeder·4 + channel. Skipped slots hold NaN, and stored markers hold negative infinity.
        /// </summary>
        float[][] _HarmU;
        float[][] _HarmI;
        float[][] _HarmUhel;
        float[][] _InterHarmU;
        float[][] _InterHarmI;

        /// <summary>
        /// Every harmonic getter triggers SetHarm first, so the first read after a HarmBA change
        /// pays the decode cost.
        /// </summary>
        [QuantityDescriptAttribute("U", "V(Harm)", "Harmonics", "Uh")]
        [ArcConfigAtrAttribute("harm", 1u << 0)]
        [NonPersistent()]
        public float[][] HarmU
        {
            get
            {
                SetHarm();
                return _HarmU;
            }
        }
        [QuantityDescriptAttribute("I", "A(Harm)", "Harmonics", "Ih")]
        [ArcConfigAtrAttribute("harm", 1u << 4)]
        [NonPersistent()]
        public float[][] HarmI
        {
            get
            {
                SetHarm();
                return _HarmI;
            }
        }
        /// <summary>
        /// Current angle arrays exist only when harm_degree bit 6 is set; otherwise each slot is
        /// null.
        /// </summary>
        [QuantityDescriptAttribute("φI", "°", "Harmonics", "ΔφIh")]
        [ArcConfigAtrAttribute("harm_degree", 1u << 6)]
        [NonPersistent()]
        public float[][] HarmUhel
        {
            get
            {
                SetHarm();
                return _HarmUhel;
            }
        }

        /// <summary>
        /// Apparent-power harmonics computed from HarmU and HarmI; they are rebuilt together with
        /// the arrays on every decode.
        /// </summary>
        HarmS _HarmS;
        [QuantityDescriptAttribute("S", "VA(Harm)", "Harmonics", "Sh")]
        [ArcConfigAtrAttribute("harm", (1u << 0) | (1u << 4))]
        [NonPersistent()]
        public QUADETOR.Structures.SMP.IHarmA HarmS
        {
            get
            {
                SetHarm();
                return _HarmS;
            }
        }

        /// <summary>
        /// Active-power harmonics, built in SetHarm from HarmU, HarmI, the angle arrays and the
        /// lengths taken from HarmS.
        /// </summary>
        HarmP _HarmP;
        [QuantityDescriptAttribute("P", "W(Harm)", "Harmonics", "Ph")]
        [ArcConfigAtrAttribute("harm_degree", 1u << 6)]
        [NonPersistent()]
        public QUADETOR.Structures.SMP.IHarmA HarmP
        {
            get
            {
                SetHarm();
                return _HarmP;
            }
        }

        /// <summary>
        /// Reactive-power harmonics, built last in SetHarm using the lengths taken from HarmP.
        /// </summary>
        HarmQ _HarmQ;
        [QuantityDescriptAttribute("Q", "var(Harm)", "Harmonics", "Qh")]
        [ArcConfigAtrAttribute("harm_degree", 1u << 6)]
        [NonPersistent()]
        public QUADETOR.Structures.SMP.IHarmA HarmQ
        {
            get
            {
                SetHarm();
                return _HarmQ;
            }
        }

        [QuantityDescriptAttribute("U", "V(Harm)", "Harmonics", "Uih")]
        [ArcConfigAtrAttribute("interharm", 1u << 0)]
        [NonPersistent()]
        public float[][] InterHarmU
        {
            get
            {
                SetHarm();
                return _InterHarmU;
            }
        }
        [QuantityDescriptAttribute("I", "A(Harm)", "Harmonics", "Iih")]
        [ArcConfigAtrAttribute("interharm", 1u << 4)]
        [NonPersistent()]
        public float[][] InterHarmI
        {
            get
            {
                SetHarm();
                return _InterHarmI;
            }
        }

        /// <summary>
        /// Converts one channel from stored words to floats. Skipped odd slots become NaN and are
        /// not read. A stored 0xffff (unsigned) or 0x7fff (signed) becomes negative infinity, and
        /// any other word is multiplied by mul.
        /// </summary>
        float[] bytesToFloats(ref ByteArray ba, int delka, float mul, bool even, bool signed)
        {
            float[] ret = new float[delka];
            for (int x = 0; x < delka; ++x)
            {
                if (!even && x % 2 != 0)
                    ret[x] = float.NaN;
                else
                {
                    UInt16 val = ba.read_u16_BE();
                    if (signed)
                    {
                        if (val == 0x7fff)
                            ret[x] = float.NegativeInfinity;
                        else
                            ret[x] = (Int16)val * mul;
                    }
                    else
                    {
                        if (val == 0xffff)
                            ret[x] = float.NegativeInfinity;
                        else
                            ret[x] = val * mul;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Decodes HarmBA into scaled floats, using SetHarmR's byte order and slot rules, and then
        /// derives the S, P and Q harmonic objects. Every reader of HarmU, HarmI, angles,
        /// interharmonics or TID calls this first, so conf.arcConfig, mtnMtp and HarmBA must be in
        /// place.
        /// </summary>
        void SetHarm()
        {
            try
            {
                // The flag is lowered before decoding, so a failing decode is not repeated on
                // every read; the exception is logged in the catch block.
                if (!HarmChanged) return;
                HarmChanged = false;
                SmpArcConfigDB arcConfig = conf.arcConfig;
                SmpInstallConfigDB instConfig = conf.installConfig;
                ByteArray harmSamples = new ByteArray(HarmBA);
                UInt16 num = (UInt16)((arcConfig.harm_degree & 63) + 1);
                bool even = (arcConfig.harm_degree & 128) != 0;
                UInt16 numOfFeeders = (this is SmpArchiveMainDB) ? (UInt16)1 : arcConfig.NumberOfActiveFeeders;
                _HarmU = new float[4][];
                _HarmI = new float[4 * numOfFeeders][];
                _HarmUhel = new float[4 * numOfFeeders][];
                _InterHarmU = new float[4][];
                _InterHarmI = new float[4 * numOfFeeders][];
                // Per-feeder scaling objects are built exactly as in SaveHarmToStructure, so
                // encoding and decoding use the same factors.
                MTNMTP[] tempMtnmtpS = this is SmpArchiveMainDB ? new MTNMTP[] { mtnMtp } : new MTNMTP[numOfFeeders];
                if (!(this is SmpArchiveMainDB))
                    for (int ind_F = 0; ind_F < numOfFeeders; ++ind_F)
                        tempMtnmtpS[ind_F] = new MTNMTP(conf, ind_F);

                for (int ind = 0; ind < 4; ++ind)
                {
                    if ((arcConfig.harm & (1 << ind)) != 0)
                        _HarmU[ind] = bytesToFloats(ref harmSamples, num, (ind == 3 ? mtnMtp.MTNNc : mtnMtp.MTNc) / 40f, even, false);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        if ((arcConfig.harm & (16 << ind)) != 0)
                            _HarmI[ind_f * 4 + ind] = bytesToFloats(ref harmSamples, num, tempMtnmtpS[ind_f].MTPc[ind] / 5000f, even, false);
                    }
                }

                for (int ind = 0; ind < 4; ++ind)
                {
                    if ((arcConfig.interharm & (1 << ind)) != 0)
                        _InterHarmU[ind] = bytesToFloats(ref harmSamples, num, (ind == 3 ? mtnMtp.MTNNc : mtnMtp.MTNc) / 40f, even, false);
                }
                for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                {
                    for (int ind = 0; ind < 4; ++ind)
                    {
                        if ((arcConfig.interharm & (16 << ind)) != 0)
                            _InterHarmI[ind_f * 4 + ind] = bytesToFloats(ref harmSamples, num, tempMtnmtpS[ind_f].MTPc[ind] / 5000f, even, false);
                    }
                }

                if ((arcConfig.harm_degree & 64) != 0)
                {
                    for (int ind_f = 0; ind_f < numOfFeeders; ++ind_f)
                    {
                        for (int ind = 0; ind < 4; ++ind)
                        {
                            if ((arcConfig.harm & (16 << ind)) != 0)
                                _HarmUhel[ind_f * 4 + ind] = bytesToFloats(ref harmSamples, num, 0.013988228f, even, true);
                        }
                    }
                }
                // Order matters: HarmP needs the lengths from HarmS, and HarmQ needs those from
                // HarmP.
                _HarmS = new HarmS(_HarmU, _HarmI);
                _HarmP = new HarmP(_HarmU, _HarmI, _HarmUhel, _HarmS.Lens);
                _HarmQ = new HarmQ(_HarmU, _HarmI, _HarmUhel, _HarmP.Lens);
            }
            catch (Exception e)
            {
                QuadetorStructure.log.Error("Error while read Harmonics", e);
            }
        }

        /// <summary>
        /// DC averages require the channel's uS bit and a loaded Udc record; otherwise NaN. The
        /// stored fraction is multiplied by MTNc for U1–U3.
        /// </summary>
        [QuantityDescriptAttribute("U1h0", "V(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("uS", 1u << 0)]
        public float Us1C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x01) == 0x01 && Udc != null)
                    return Udc.dc1 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U2h0", "V(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("uS", 1u << 1)]
        public float Us2C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x02) == 0x02 && Udc != null)
                    return Udc.dc2 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U3h0", "V(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("uS", 1u << 2)]
        public float Us3C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x04) == 0x04 && Udc != null)
                    return Udc.dc3 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U4h0", "V(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("uS", 1u << 3)]
        public float Us4C
        {
            get
            {
                // The fourth DC voltage channel is scaled by MTNNc, matching the fourth AC voltage
                // channel.
                if ((_conf.arcConfig.uS & 0x08) == 0x08 && Udc != null)
                    return Udc.dc4 * mtnMtp.MTNNc;
                return float.NaN;
            }
        }
        /// <summary>
        /// Minimum and maximum values also need uS bit 4 (0x10) together with the channel bit, and
        /// a loaded minmax block. For example, U1 needs (uS &amp; 0x11) == 0x11.
        /// </summary>
        [QuantityDescriptAttribute("U1h0", "V(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("uS", (1u << 0) | (1u << 4))]
        public float UsMin1C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x11) == 0x11 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMin1 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U2h0", "V(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("uS", (1u << 1) | (1u << 4))]
        public float UsMin2C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x12) == 0x12 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMin2 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U3h0", "V(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("uS", (1u << 2) | (1u << 4))]
        public float UsMin3C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x14) == 0x14 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMin3 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U4h0", "V(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("uS", (1u << 3) | (1u << 4))]
        public float UsMin4C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x18) == 0x18 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMin4 * mtnMtp.MTNNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U1h0", "V(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("uS", (1u << 0) | (1u << 4))]
        public float UsMax1C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x11) == 0x11 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMax1 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U2h0", "V(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("uS", (1u << 1) | (1u << 4))]
        public float UsMax2C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x12) == 0x12 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMax2 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U3h0", "V(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("uS", (1u << 2) | (1u << 4))]
        public float UsMax3C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x14) == 0x14 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMax3 * mtnMtp.MTNc;
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("U4h0", "V(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("uS", (1u << 3) | (1u << 4))]
        public float UsMax4C
        {
            get
            {
                if ((_conf.arcConfig.uS & 0x18) == 0x18 && Udc != null && Udc.minmax != null)
                    return Udc.minmax.dcMax4 * mtnMtp.MTNNc;
                return float.NaN;
            }
        }

        /// <summary>
        /// DC current values use the iS bits, following the same layout as uS. They are scaled by
        /// the per-channel MTPc of this record's mtnMtp, not by a per-feeder MTNMTP.
        /// </summary>
        [QuantityDescriptAttribute("I1h0", "A(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("iS", 1u << 0)]
        public float Is1C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x01) == 0x01 && Idc != null)
                    return Idc.dc1 * mtnMtp.MTPc[0];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I2h0", "A(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("iS", 1u << 1)]
        public float Is2C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x02) == 0x02 && Idc != null)
                    return Idc.dc2 * mtnMtp.MTPc[1];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I3h0", "A(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("iS", 1u << 2)]
        public float Is3C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x04) == 0x04 && Idc != null)
                    return Idc.dc3 * mtnMtp.MTPc[2];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I4h0", "A(DC)", "DC", "avg")]
        [ArcConfigAtrAttribute("iS", 1u << 3)]
        public float Is4C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x08) == 0x08 && Idc != null)
                    return Idc.dc4 * mtnMtp.MTPc[3];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I1h0", "A(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("iS", (1u << 0) | (1u << 4))]
        public float IsMin1C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x11) == 0x11 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMin1 * mtnMtp.MTPc[0];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I2h0", "A(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("iS", (1u << 1) | (1u << 4))]
        public float IsMin2C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x12) == 0x12 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMin2 * mtnMtp.MTPc[1];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I3h0", "A(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("iS", (1u << 2) | (1u << 4))]
        public float IsMin3C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x14) == 0x14 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMin3 * mtnMtp.MTPc[2];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I4h0", "A(DC)", "DC", "min")]
        [ArcConfigAtrAttribute("iS", (1u << 3) | (1u << 4))]
        public float IsMin4C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x18) == 0x18 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMin4 * mtnMtp.MTPc[3];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I1h0", "A(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("iS", (1u << 0) | (1u << 4))]
        public float IsMax1C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x11) == 0x11 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMax1 * mtnMtp.MTPc[0];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I2h0", "A(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("iS", (1u << 1) | (1u << 4))]
        public float IsMax2C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x12) == 0x12 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMax2 * mtnMtp.MTPc[1];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I3h0", "A(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("iS", (1u << 2) | (1u << 4))]
        public float IsMax3C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x14) == 0x14 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMax3 * mtnMtp.MTPc[2];
                return float.NaN;
            }
        }
        [QuantityDescriptAttribute("I4h0", "A(DC)", "DC", "max")]
        [ArcConfigAtrAttribute("iS", (1u << 3) | (1u << 4))]
        public float IsMax4C
        {
            get
            {
                if ((_conf.arcConfig.iS & 0x18) == 0x18 && Idc != null && Idc.minmax != null)
                    return Idc.minmax.dcMax4 * mtnMtp.MTPc[3];
                return float.NaN;
            }
        }

        /// <summary>
        /// Text form of flags for display and editing; the setter narrows the converter result to a
        /// 16-bit value.
        /// </summary>
        [QuantityDescriptAttribute("Flags", "IO", "Status")]
        [NonPersistent()]
        public string flagsC
        {
            get
            {
                return new FlagsConverter().ConvertToString(flags);
            }
            set
            {
                flags = (ushort)new FlagsConverter().ConvertFromString(value);
            }
        }

        [QuantityDescriptAttribute("Power Fail", "IO", "Status")]
        [NonPersistent()]
        public bool flagPF
        {
            get
            {
                return (flags & 0x1) > 0;
            }
        }

        /// <summary>
        /// One byte per record for overflow and one for underflow; FlowStatusUC labels their bits
        /// with the eight channel names from U1 to I4.
        /// </summary>
        public byte OverflowStatus = 0;
        public byte UnderflowStatus = 0;
        [NonPersistent()]
        public string OverflowStatusc
        {
            get
            {
                return new SampleStatusConverter().ConvertToString((UInt16)OverflowStatus);
            }
            set
            {
                OverflowStatus = (byte)(UInt16)new SampleStatusConverter().ConvertFromString(value);
            }
        }
        [NonPersistent()]
        public string UnderflowStatusc
        {
            get
            {
                return new SampleStatusConverter().ConvertToString((UInt16)UnderflowStatus);
            }
            set
            {
                UnderflowStatus = (byte)(UInt16)new SampleStatusConverter().ConvertFromString(value);
            }
        }

        /// <summary>
        /// Joins underflow and overflow texts. A part is included only when its converter result is
        /// not "OK", and when both report "OK" the whole result is "OK".
        /// </summary>
        [QuantityDescriptAttribute("Flow", "IO", "Status")]
        [NonPersistent()]
        public string FlowStatusUC
        {
            get
            {
                string result = "";
                string[] names = new string[] { "U1", "U2", "U3", "U4", "I1", "I2", "I3", "I4" };
                string un = QuadetorStructure.ConvertBinaryToString(names, UnderflowStatus);
                string ov = QuadetorStructure.ConvertBinaryToString(names, OverflowStatus);
                if (un != "OK")
                    result = GlobalTR.Under + ":" + un + " \t";
                if (ov != "OK")
                    result += GlobalTR.Over + ":" + ov;
                if (result == "")
                    result = "OK";
                return result;
            }
        }
        /// <summary>
        /// Packs underflow into the high byte and overflow into the low byte. Example: underflow
        /// 0x01 and overflow 0x10 give 0x0110 = 272.
        /// </summary>
        [NonPersistent()]
        public int FlowStatusU
        {
            get
            {
                return ((int)UnderflowStatus << 8) + OverflowStatus;
            }
        }

        /// <summary>
        /// IO word: bits 0–1 are LED1 and LED2, bits 2–3 are OUT1 and OUT2, and bits 15 and 14 are
        /// the two inputs read by Inc and In2c.
        /// </summary>
        public UInt16 IO = 0;

        [QuantityDescriptAttribute("LED1", "IO", "IO", "")]
        [NonPersistent()]
        public bool LED1c
        {
            get
            {
                return (IO & 0x1) > 0;
            }
        }
        [QuantityDescriptAttribute("LED2", "IO", "IO", "")]
        [NonPersistent()]
        public bool LED2c
        {
            get
            {
                return (IO & 0x2) > 0;
            }
        }
        [QuantityDescriptAttribute("OUT1", "IO", "IO", "")]
        [NonPersistent()]
        public bool Out1c
        {
            get
            {
                return (IO & 0x4) > 0;
            }
        }
        [QuantityDescriptAttribute("OUT2", "IO", "IO", "")]
        [NonPersistent()]
        public bool Out2c
        {
            get
            {
                return (IO & 0x8) > 0;
            }
        }
        [QuantityDescriptAttribute("IN1", "IO", "IO", "")]
        [NonPersistent()]
        public bool Inc
        {
            get
            {
                return (IO & 0x8000) > 0;
            }
        }
        [QuantityDescriptAttribute("IN2", "IO", "IO", "")]
        [NonPersistent()]
        public bool In2c
        {
            get
            {
                return (IO & 0x4000) > 0;
            }
        }

        /// <summary>
        /// Voltage unbalance in percent. For measure methods 3 and 4 (low nibble of
        /// installConfig.MeasureMethod), it is computed from the average line-to-line magnitudes
        /// alone. Otherwise it is computed from the fundamental magnitudes and angles through
        /// CalculateUnb, and is NaN when either record is missing.
        /// </summary>
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("unbU", "%(UNB)", "Symmetrical Components", "")]
        [NonPersistent()]
        public float UNBuc
        {
            get
            {
                if (conf.installConfig != null)
                {
                    var mm = conf.installConfig.MeasureMethod & 0x0f;
                    if (mm == 3 || mm == 4)
                    {
                        SmpArchiveMainUDB id = avg_uLL;
                        // A missing line-to-line record gives negative infinity here, while a
                        // missing fundamental record below gives NaN.
                        if (id == null)
                            return float.NegativeInfinity;
                        float u1 = id.u1C;
                        float u2 = id.u2C;
                        float u3 = id.u3C;
                        // The ratio runs from 1/3 for three equal magnitudes to 1/2 when one
                        // magnitude is zero and the other two are equal. The two boundary checks
                        // clamp the result to 0 % and 100 % at those ends.
                        float imb = (u1 * u1 * u1 * u1 + u2 * u2 * u2 * u2 + u3 * u3 * u3 * u3) / ((u1 * u1 + u2 * u2 + u3 * u3) * (u1 * u1 + u2 * u2 + u3 * u3));
                        if (imb >= 1.0 / 2.0)
                            return 100;
                        if (imb <= 0.3333333334)
                            return 0;
                        // Example: magnitudes 1, 1, 1.2 give a ratio of 4.0736 / 11.8336 ≈
                        // 0.34424. Then sqrt(3 − 2.06544) ≈ 0.96673, and sqrt(0.03327 / 1.96673) ·
                        // 100 ≈ 13.0 %.
                        imb = (float)Math.Sqrt(3.0f - 6.0f * imb);
                        imb = (float)Math.Sqrt((1.0f - imb) / (1.0f + imb)) * 100.0f;
                        return imb;
                    }
                    if (Ufh == null || fiUfh == null) return float.NaN;
                    // Fi is false, so CalculateUnb returns a magnitude ratio in percent; the last
                    // argument is unused in that mode.
                    return CalculateUnb(fiUfh.fi1, fiUfh.fi2, fiUfh.fi3, Ufh.u1C, Ufh.u2C, Ufh.u3C, false, fiUfh.fi1);
                }
                if (Ufh == null || fiUfh == null) return float.NaN;
                return CalculateUnb(fiUfh.fi1, fiUfh.fi2, fiUfh.fi3, Ufh.u1C, Ufh.u2C, Ufh.u3C, false, fiUfh.fi1);
            }
        }
        /// <summary>
        /// Positive-sequence magnitude: U1 plus U2 rotated by 4.18879 rad (240°) plus U3 rotated by
        /// 2.094395 rad (120°), divided by 3. Stored angles become radians by dividing by 4096, so
        /// 6434 ≈ 1.5708 rad.
        /// </summary>
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("V+", "V", "Symmetrical Components", "Positive")]
        [NonPersistent()]
        public float UNBVP
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f + 4.18879f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f + 2.094395f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f + 4.18879f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f + 2.094395f);
                return (float)Math.Sqrt(r*r+i*i) / 3.0f;
            }
        }
        /// <summary>
        /// Angle of the same positive-sequence sum, from Atan2 converted to degrees, so it lies
        /// between -180° and 180°.
        /// </summary>
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("φV+", "°", "Symmetrical Components", "Positive")]
        [NonPersistent()]
        public float fiUNBVP
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f + 4.18879f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f + 2.094395f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f + 4.18879f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f + 2.094395f);
                return (float)Math.Atan2(i, r) * 180.0f / 3.1415927f;
            }
        }
        /// <summary>
        /// Negative-sequence sum swaps the two rotations: U2 rotated by 120° and U3 rotated by
        /// 240°.
        /// </summary>
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("V-", "V", "Symmetrical Components", "Negative")]
        [NonPersistent()]
        public float UNBVN
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f + 2.094395f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f + 4.18879f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f + 2.094395f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f + 4.18879f);
                return (float)Math.Sqrt(r * r + i * i) / 3.0f;
            }
        }
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("φV-", "°", "Symmetrical Components", "Negative")]
        [NonPersistent()]
        public float fiUNBVN
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f + 2.094395f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f + 4.18879f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f + 2.094395f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f + 4.18879f);
                return (float)Math.Atan2(i, r) * 180.0f / 3.1415927f;
            }
        }
        /// <summary>
        /// Zero-sequence sum adds the three phasors without rotation and divides the magnitude by
        /// 3.
        /// </summary>
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("V0", "V", "Symmetrical Components", "Zero")]
        [NonPersistent()]
        public float UNBV0
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f);
                return (float)Math.Sqrt(r * r + i * i) / 3.0f;
            }
        }
        [ArcConfigAtrAttribute("unbalance", 1u)]
        [QuantityDescriptAttribute("φV0", "°", "Symmetrical Components", "Zero")]
        [NonPersistent()]
        public float fiUNBV0
        {
            get
            {
                if (Ufh == null || fiUfh == null) return float.NaN;
                float r = Ufh.u1C * (float)Math.Cos(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Cos(fiUfh.fi2 / 4096f) + Ufh.u3C * (float)Math.Cos(fiUfh.fi3 / 4096f);
                float i = Ufh.u1C * (float)Math.Sin(fiUfh.fi1 / 4096f) + Ufh.u2C * (float)Math.Sin(fiUfh.fi2 / 4096f) + Ufh.u3C * (float)Math.Sin(fiUfh.fi3 / 4096f);
                return (float)Math.Atan2(i, r) * 180.0f / 3.1415927f;
            }
        }

        /// <summary>
        /// Reads only the timestamp: byte 0 is skipped, and the next eight big-endian bytes hold
        /// milliseconds converted by QUADETORTime. The layout matches ReadProperties.
        /// </summary>
        public static DateTime ReadTimeOnly(ByteArray ba)
        {
            ba.counter = 1;
            return QUADETORTime.milisecondsToTime(ba.read_u64_BE());
        }

        /// <summary>
        /// Copies every in-memory sub-record into XPO delayed storage. loadFromDB is switched on
        /// first so that each setter below routes into delayed storage rather than back into its
        /// own field. Assigning HarmBA here also raises both harmonic change flags.
        /// </summary>
        internal virtual void ConvertToDelayed()
        {
            loadFromDB = true;
            avg_uLL = _avg_uLL;
            avg_uLN = _avg_uLN;
            avg_uTHD = _avg_uTHD;
            fdb = _fdb;
            fiUfh = _fiUfh;
            flikr = _flikr;
            HarmBA = _HarmBA;
            max_uLL = _max_uLL;
            max_uLN = _max_uLN;
            max_uTHD = _max_uTHD;
            min_uLL = _min_uLL;
            min_uLN = _min_uLN;
            min_uTHD = _min_uTHD;
            Ufh = _Ufh;
            additional = _additional;
            Idc = _Idc;
            Udc = _Udc;
        }
        /// <summary>
        /// Records filled in memory are first moved into delayed storage and saved. Afterwards
        /// loadFromDB is switched back off, so later reads still come from the private fields,
        /// which keep their values.
        /// </summary>
        public void Save()
        {
            if (!loadFromDB)
            {
                ConvertToDelayed();
                base.Save();
                loadFromDB = false;
            }
            else
                base.Save();
        }

        /// <summary>
        /// Record header layout: byte 0 is skipped, then 8 bytes of big-endian milliseconds for
        /// key.Time, one byte each for overflow and underflow status, and two big-endian words for
        /// flags and IO.
        /// </summary>
        internal void ReadProperties(ref ByteArray data)
        {
            data.counter = 1;
            key.Time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            OverflowStatus = data.read_u8();
            UnderflowStatus = data.read_u8();
            flags = data.read_u16_BE();
            IO = data.read_u16_BE();
        }

        /// <summary>
        /// Appends the same header fields in the same order as ReadProperties reads them, but not
        /// the leading byte ReadProperties skips; the caller's buffer has to hold that byte
        /// already.
        /// </summary>
        internal void PropertiesToByteArray(ref ByteArray data)
        {
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(key.Time));
            data.append_u8(OverflowStatus);
            data.append_u8(UnderflowStatus);
            data.append_u16_BE(flags);
            data.append_u16_BE(IO);
        }

        /// <summary>
        /// Display order of quantity groups. Several of these names match the group argument of
        /// this file's QuantityDescriptAttribute uses, for example "U", "THDU", "Harmonics", "DC"
        /// and "Symmetrical Components".
        /// </summary>
        public static string[] BandOrder = { "time", "Time", "U", "ULN", "ULL", "I", "P", "Q", "S", "PF", "cos φ", "Pfh", "Qfh", "D", "Symmetrical Components", "THDU", "THDI", "TIDU", "TIDI", "Harmonics", "Fund. Harmonic", "DC", "Flicker" };

        #region Calculation of UNB

        /// <summary>
        /// Convenience overload that discards the detected phase order.
        /// </summary>
        public static float CalculateUnb(short fi1, short fi2, short fi3, float val1, float val2, float val3, bool Fi, short fiU1)
        {
            string phaseOrder = null;
            return CalculateUnb(fi1, fi2, fi3, val1, val2, val3, Fi, fiU1, out phaseOrder);
        }

        /// <summary>
        /// Builds three phasors from magnitudes and angles (stored value / 4096 rad), then forms
        /// two sums rotated in opposite directions; the larger one decides the phase order. With Fi
        /// false the result is the unrotated sum over the larger rotated sum, in percent and capped
        /// at 100; with Fi true it is an angle in degrees. All-zero magnitudes give negative
        /// infinity and leave the order as "?-?-?".
        /// </summary>
        public static float CalculateUnb(short fi1, short fi2, short fi3, float val1, float val2, float val3, bool Fi, short fiU1, out string phaseOrder)
        {
            phaseOrder = "?-?-?";
            if (val1 == 0.0 && val2 == 0.0 && val3 == 0.0)
                return float.NegativeInfinity;
            float fi1_r = fi1 / 4096.0f;
            float fi2_r = fi2 / 4096.0f;
            float fi3_r = fi3 / 4096.0f;
            float val1R = 0.0f;
            float val1I;
            float imb = 0.0f, imbf = 0.0f, zeroSeq = 0.0f, seqA = 0.0f, val2R = 0.0f, val2I = 0.0f;
            val1R = val1 * (float)Math.Cos(fi1_r);
            val1I = val1 * (float)Math.Sin(fi1_r);
            if (!Fi)
            {
                // The unrotated sum (zeroSeq) is only needed for the magnitude ratio, so it is
                // skipped in angle mode.
                imb = val1R + val2 * (float)Math.Cos(fi2_r) + val3 * (float)Math.Cos(fi3_r);
                imbf = val1I + val2 * (float)Math.Sin(fi2_r) + val3 * (float)Math.Sin(fi3_r);
                zeroSeq = (float)Math.Sqrt(imb * imb + imbf * imbf);
            }
            // seqA rotates U2 by 120° and U3 by 240°; seqB below uses the opposite rotations.
            imb = val1R + val2 * (float)Math.Cos(fi2_r + 2.094395f) + val3 * (float)Math.Cos(fi3_r + 4.18879f);
            imbf = val1I + val2 * (float)Math.Sin(fi2_r + 2.094395f) + val3 * (float)Math.Sin(fi3_r + 4.18879f);
            seqA = (float)Math.Sqrt(imb * imb + imbf * imbf);
            val2R = val1R + val2 * (float)Math.Cos(fi2_r + 4.18879f) + val3 * (float)Math.Cos(fi3_r + 2.094395f);
            val2I = val1I + val2 * (float)Math.Sin(fi2_r + 4.18879f) + val3 * (float)Math.Sin(fi3_r + 2.094395f);
            float seqB = (float)Math.Sqrt(val2R * val2R + val2I * val2I);
            // Example: equal magnitudes with fi2 ≈ 8579 (120°) and fi3 ≈ 17157 (240°). In seqB, U2
            // and U3 both land on 0°, so seqB = 3·V, while seqA = 0, giving "1-2-3". zeroSeq is 0
            // as well, so the ratio is 0 %.
            if (seqB > seqA)
                phaseOrder = "1-2-3";
            else
                phaseOrder = "1-3-2";

            float rat;
            if (!Fi)
            {
                if (seqB > seqA)
                {
                    // The ratio is taken against the larger rotated sum and capped at 100 %.
                    rat = ((zeroSeq / seqB) * 100);
                    if (rat > 100)
                        rat = 100;
                }
                else
                {
                    rat = ((zeroSeq / seqA) * 100);
                    if (rat > 100)
                        rat = 100;
                }
                return rat;
            }

            // In angle mode, the angle of the larger rotated sum, taken with Atan of its component
            // ratio, is reduced by fiU1 in radians. Values above π/2 are folded back as π − angle
            // before conversion to degrees.
            float fiU1_r = fiU1 / 4096.0f;
            if (seqB > seqA)
            {
                rat = (float)Math.Atan((val2I / val2R)) - fiU1_r;
            }
            else
            {
                rat = (float)Math.Atan((imbf / imb)) - fiU1_r;
            }
            if (rat > 1.570796f)
                rat = 3.141592f - rat;
            return rat * 180f / 3.1415927f;
        }

        #endregion
    }
}
