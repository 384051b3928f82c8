/*
 * Maps fixed-layout, big-endian archive records onto XPO objects and back. SmpArchiveMainPDB
 * decodes up to four float channels, chosen by bits 0x01 to 0x08 of a configuration byte,
 * optionally interleaved with a companion record when bit 0x20 is set, and exposes them scaled by
 * the factors in mtnMtp. SmpArchiveMainFlickerDB does the same for six hundredth-scaled ushort
 * values gated by the flicker mask in main.conf.arcConfig, and SmpArchiveMainFiDB for four fixed
 * angle words. The three persistent types write values in the order they read them, and their
 * AddBAUndefined methods fill a missing record with markers that decode to NaN or negative
 * infinity. SmpArchiveMainPFDB divides a sum record's channels by a SmpArchiveMainPDB's channels
 * on demand.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Holds one record of up to four raw float channels. configByte decides which channels are on
    /// the wire and which scaled getters return numbers. mtnMtp supplies the scale factors and must
    /// hold the intended values before any property ending in C is read or written.
    /// </summary>
    public class SmpArchiveMainPDB : XPLiteObject
    {
        [NonPersistent]
        public MTNMTP mtnMtp;
        /// <summary>
        /// Bits 0x01, 0x02, 0x04 and 0x08 select p1 to p4, and 0x20 adds a companion value after
        /// each selected one. A set 0x80 makes p1C to p4C return NaN but leaves p3PC alone.
        /// </summary>
        [NonPersistent]
        public byte configByte;
        private int _Id;
        /// <summary>
        /// Key(true) makes XPO generate the key. The setter goes through SetPropertyValue, so XPO
        /// tracks the change.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { SetPropertyValue<int>("Id", ref _Id, value); }
        }
        /// <summary>
        /// The underscore fields hold the unscaled values, with NaN meaning undefined. The scaled
        /// getters and setters use these fields directly, bypassing both the p1 to p4 setter rule
        /// and OsetriFloat.
        /// </summary>
        [NonPersistent]
        public float _p1;
        [NonPersistent]
        public float _p2;
        [NonPersistent]
        public float _p3;
        [NonPersistent]
        public float _p4;
        /// <summary>
        /// Raw value before ratio scaling. The getter passes it through
        /// QUADETORConvert.OsetriFloat. The setter turns anything at or below -1e37 into NaN, so
        /// the -1e38 written for missing values reads back as undefined.
        /// </summary>
        public float p1
        {
            get
            {
                return QUADETORConvert.OsetriFloat(_p1);
            }
            set
            {
                if (value > -1e37F)
                    _p1 = value;
                else
                    _p1 = Single.NaN;
            }
        }
        public float p2
        {
            get
            {
                return QUADETORConvert.OsetriFloat(_p2);
            }
            set
            {
                if (value > -1e37F)
                    _p2 = value;
                else
                    _p2 = Single.NaN;
            }
        }
        public float p3
        {
            get
            {
                return QUADETORConvert.OsetriFloat(_p3);
            }
            set
            {
                if (value > -1e37F)
                    _p3 = value;
                else
                    _p3 = Single.NaN;
            }
        }
        public float p4
        {
            get
            {
                return QUADETORConvert.OsetriFloat(_p4);
            }
            set
            {
                if (value > -1e37F)
                    _p4 = value;
                else
                    _p4 = Single.NaN;
            }
        }

        [QuantityDescript("1")]
        [ArcConfigAtr(null, 129, (1 << 0))]
        [NonPersistent]
        public float p1C
        {
            get
            {
                // Mask 129 keeps bit 0 and bit 7, so a number comes back only when channel 1 is
                // present and bit 7 is clear. configByte 0x01 gives 1 and passes, while 0x81 gives
                // 129 and returns NaN, as does any byte with bit 0 clear. Example: _p1 = 2.5, MTNc
                // = 100 and MTPc[0] = 4 give 1000.
                if (show && (configByte & 129) == 1) return _p1 * mtnMtp.MTNc * mtnMtp.MTPc[0];
                return Single.NaN;
            }
            set
            {
                // This is the inverse of the getter, so 1000 with the factors above stores 2.5.
                // The store happens whatever show and configByte hold, and a zero factor yields an
                // infinity or NaN under float division.
                _p1 = value / mtnMtp.MTNc / mtnMtp.MTPc[0];
            }
        }

        [QuantityDescript("2")]
        [ArcConfigAtr(null, 130, (1 << 1))]
        [NonPersistent]
        public float p2C
        {
            get
            {
                // Mask 130 pairs bit 1 with bit 7, so 0x02 passes and 0x82 returns NaN. Otherwise
                // this works like p1C, using MTPc[1].
                if (show && (configByte & 130) == 2) return _p2 * mtnMtp.MTNc * mtnMtp.MTPc[1];
                return Single.NaN;
            }
            set
            {
                _p2 = value / mtnMtp.MTNc / mtnMtp.MTPc[1];
            }
        }

        [QuantityDescript("3")]
        [ArcConfigAtr(null, 132, (1 << 2))]
        [NonPersistent]
        public float p3C
        {
            get
            {
                // Mask 132 pairs bit 2 with bit 7, so 0x04 passes and 0x84 returns NaN.
                if (show && (configByte & 132) == 4) return _p3 * mtnMtp.MTNc * mtnMtp.MTPc[2];
                return Single.NaN;
            }
            set
            {
                _p3 = value / mtnMtp.MTNc / mtnMtp.MTPc[2];
            }
        }

        [QuantityDescript("N")]
        [ArcConfigAtr(null, 136, (1 << 3))]
        [NonPersistent]
        public float p4C
        {
            get
            {
                // The N channel scales by MTNNc instead of MTNc, together with MTPc[3]. Mask 136
                // pairs bit 3 with bit 7.
                if (show && (configByte & 136) == 8) return _p4 * mtnMtp.MTNNc * mtnMtp.MTPc[3];
                return Single.NaN;
            }
            set
            {
                _p4 = value / mtnMtp.MTNNc / mtnMtp.MTPc[3];
            }
        }

        [QuantityDescript("∑{}")]
        [ArcConfigAtr(null, (1 << 0) | (1 << 1) | (1 << 2))]
        [NonPersistent]
        public float p3PC
        {
            get
            {
                // Bits 0 to 2 must all be set and bit 7 is not checked, so 0x87 still yields a
                // sum. Each phase is weighted by its own MTPc before the shared MTNc is applied.
                // Example: _p1 = 1, _p2 = 2, _p3 = 3, every MTPc 10 and MTNc 2 give (10 + 20 + 30)
                // × 2 = 120. A NaN in any phase makes the sum NaN, and the property has no setter.
                if (show && (configByte & 7) == 7) return (_p1 * mtnMtp.MTPc[0] + _p2 * mtnMtp.MTPc[1] + _p3 * mtnMtp.MTPc[2]) * mtnMtp.MTNc;
                return Single.NaN;
            }
        }


        /// <summary>
        /// Of the constructors here, only the (bool, Session) one clears this. A cleared show makes
        /// every scaled getter return NaN whatever configByte holds.
        /// </summary>
        [NonPersistent]
        public bool show = true;
        /// <summary>
        /// Builds an empty record for a given layout, and readFromBAwithPowerMinus uses it for the
        /// companion record. That companion's mtnMtp is never assigned here, so it keeps its
        /// default.
        /// </summary>
        public SmpArchiveMainPDB(byte configByte, Session session, DevExpress.Xpo.Metadata.XPClassInfo clInfo)
            : base(session, clInfo)
        {
            this.configByte = configByte;
        }
        /// <summary>
        /// Makes one read_float_BE call per set channel bit, in p1 to p4 order, which covers
        /// GetLength(configByte) bytes. Bit 0x20 is not honoured, so this matches only records
        /// written without companions. Each value passes through the property setter, and channels
        /// that are not selected stay 0.
        /// </summary>
        public SmpArchiveMainPDB(ref ByteArray data, byte configByte, Session session, DevExpress.Xpo.Metadata.XPClassInfo clInfo)
            : base(session, clInfo)
        {
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
            {
                p1 = data.read_float_BE();
                // The check runs on the field after the setter, so the -1e38 marker becomes NaN in
                // the setter and an exact 1e6 becomes NaN here.
                if (_p1 == 1e6F) _p1 = Single.NaN;
            }
            if ((configByte & 0x02) != 0)
            {
                p2 = data.read_float_BE();
                if (_p2 == 1e6F) _p2 = Single.NaN;
            }
            if ((configByte & 0x04) != 0)
            {
                p3 = data.read_float_BE();
                if (_p3 == 1e6F) _p3 = Single.NaN;
            }
            if ((configByte & 0x08) != 0)
            {
                p4 = data.read_float_BE();
                if (_p4 == 1e6F) _p4 = Single.NaN;
            }
        }
		/// <summary>
		/// Decodes exactly like the previous constructor. DefinedValues reports whether at least
		/// one selected channel decoded to a number, so a configByte with no channel bits, or with
		/// every channel undefined, gives false.
		/// </summary>
		public SmpArchiveMainPDB(ref ByteArray data, byte configByte, Session session, DevExpress.Xpo.Metadata.XPClassInfo clInfo,out bool DefinedValues)
            : base(session, clInfo)
        {
			DefinedValues=false;
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
            {
                p1 = data.read_float_BE();
                if (_p1 == 1e6F) _p1 = Single.NaN;
				if(!Single.IsNaN(_p1)) DefinedValues=true;
            }
            if ((configByte & 0x02) != 0)
            {
                p2 = data.read_float_BE();
                if (_p2 == 1e6F) _p2 = Single.NaN;
                if(!Single.IsNaN(_p2)) DefinedValues=true;
            }
            if ((configByte & 0x04) != 0)
            {
                p3 = data.read_float_BE();
                if (_p3 == 1e6F) _p3 = Single.NaN;
                if(!Single.IsNaN(_p3)) DefinedValues=true;
            }
            if ((configByte & 0x08) != 0)
            {
                p4 = data.read_float_BE();
                if (_p4 == 1e6F) _p4 = Single.NaN;
                if(!Single.IsNaN(_p4)) DefinedValues=true;
            }
        }
        
        /// <summary>
        /// Decodes this record and, when bit 0x20 is set, a companion record from the same buffer,
        /// read interleaved per channel to match the static toByteArray. With configByte 0x23 that
        /// is four floats: p1, companion p1, p2, companion p2. Returns the companion, or null when
        /// bit 0x20 is clear.
        /// </summary>
        public SmpArchiveMainPDB readFromBAwithPowerMinus(ref ByteArray data)
        {
            SmpArchiveMainPDB PowerMinus;
            if ((configByte & 0x20) == 0) PowerMinus = null;
            else PowerMinus = new SmpArchiveMainPDB(configByte, Session, ClassInfo);

            if ((configByte & 0x01) != 0)
            {
                p1 = data.read_float_BE();
                if (_p1 == 1e6F) _p1 = Single.NaN;
                // PowerMinus is non-null exactly when bit 0x20 is set, so dereferencing it is only
                // valid behind this same test.
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p1 = data.read_float_BE();
                    if (PowerMinus._p1 == 1e6F) PowerMinus._p1 = Single.NaN;
                }
            }
            if ((configByte & 0x02) != 0)
            {
                p2 = data.read_float_BE();
                if (_p2 == 1e6F) _p2 = Single.NaN;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p2 = data.read_float_BE();
                    if (PowerMinus._p2 == 1e6F) PowerMinus._p2 = Single.NaN;
                }
            }

            if ((configByte & 0x04) != 0)
            {
                p3 = data.read_float_BE();
                if (_p3 == 1e6F) _p3 = Single.NaN;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p3 = data.read_float_BE();
                    if (PowerMinus._p3 == 1e6F) PowerMinus._p3 = Single.NaN;
                }
            }
            if ((configByte & 0x08) != 0)
            {
                p4 = data.read_float_BE();
                if (_p4 == 1e6F) _p4 = Single.NaN;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p4 = data.read_float_BE();
                    if (PowerMinus._p4 == 1e6F) PowerMinus._p4 = Single.NaN;
                }
            }

            return PowerMinus;
        }
		
		 /// <summary>
		 /// Decodes like the other overload. DefinedValues looks only at this record's channels, so
		 /// a defined companion value on its own leaves it false.
		 /// </summary>
		 public SmpArchiveMainPDB readFromBAwithPowerMinus(ref ByteArray data,out bool DefinedValues)
        {
            DefinedValues=false;
            SmpArchiveMainPDB PowerMinus;
            if ((configByte & 0x20) == 0) PowerMinus = null;
            else PowerMinus = new SmpArchiveMainPDB(configByte, Session, ClassInfo);

            if ((configByte & 0x01) != 0)
            {
                p1 = data.read_float_BE();
                if (_p1 == 1e6F) _p1 = Single.NaN;
                if(!Single.IsNaN(_p1)) DefinedValues=true;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p1 = data.read_float_BE();
                    if (PowerMinus._p1 == 1e6F) PowerMinus._p1 = Single.NaN;
                }
            }
            if ((configByte & 0x02) != 0)
            {
                p2 = data.read_float_BE();
                if (_p2 == 1e6F) _p2 = Single.NaN;
                if(!Single.IsNaN(_p2)) DefinedValues=true;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p2 = data.read_float_BE();
                    if (PowerMinus._p2 == 1e6F) PowerMinus._p2 = Single.NaN;
                }
            }

            if ((configByte & 0x04) != 0)
            {
                p3 = data.read_float_BE();
                if (_p3 == 1e6F) _p3 = Single.NaN;
                if(!Single.IsNaN(_p3)) DefinedValues=true;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p3 = data.read_float_BE();
                    if (PowerMinus._p3 == 1e6F) PowerMinus._p3 = Single.NaN;
                }
            }
            if ((configByte & 0x08) != 0)
            {
                p4 = data.read_float_BE();
                if (_p4 == 1e6F) _p4 = Single.NaN;
                if(!Single.IsNaN(_p4)) DefinedValues=true;
                if ((configByte & 0x20) != 0)
                {
                    PowerMinus.p4 = data.read_float_BE();
                    if (PowerMinus._p4 == 1e6F) PowerMinus._p4 = Single.NaN;
                }
            }
            return PowerMinus;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so Id, Session, configByte, show, mtnMtp and the
        /// raw fields are copied as they stand. Members of reference type stay shared with the
        /// original.
        /// </summary>
        public SmpArchiveMainPDB Clone()
        {
            return MemberwiseClone() as SmpArchiveMainPDB;
        }

        /// <summary>
        /// Accepts null, which suits optional records such as the companion returned by
        /// readFromBAwithPowerMinus.
        /// </summary>
        public static SmpArchiveMainPDB Clone(SmpArchiveMainPDB Archive)
        {
            if (Archive == null)
                return null;
            return Archive.Clone();
        }


        /// <summary>
        /// Writes the selected channels in the constructors' read order, but through the p1 to p4
        /// getters, so each value passes OsetriFloat first. Bit 0x20 is ignored here, and the
        /// static overload produces the companion layout.
        /// </summary>
        public void toByteArray(ref ByteArray data)
        {
            if ((configByte & 0x01) != 0)
            {
                data.append_float_BE(p1);
            }
            if ((configByte & 0x02) != 0)
            {
                data.append_float_BE(p2);
            }
            if ((configByte & 0x04) != 0)
            {
                data.append_float_BE(p3);
            }
            if ((configByte & 0x08) != 0)
            {
                data.append_float_BE(p4);
            }
        }

        /// <summary>
        /// Writes the interleaved layout that readFromBAwithPowerMinus reads. A null power or
        /// powerMinus is written as -1e38 for every selected channel, and the p setters turn that
        /// back into NaN when it is read. The layout comes from the configByte argument, not from
        /// either record.
        /// </summary>
        public static void toByteArray(ref ByteArray data, SmpArchiveMainPDB power, SmpArchiveMainPDB powerMinus, byte configByte)
        {
            if ((configByte & 0x01) != 0)
            {
                data.append_float_BE(power == null ? -1e38F : power.p1);
                if ((configByte & 0x20) != 0) data.append_float_BE(powerMinus == null ? -1e38F : powerMinus.p1);
            }
            if ((configByte & 0x02) != 0)
            {
                data.append_float_BE(power == null ? -1e38F : power.p2);
                if ((configByte & 0x20) != 0) data.append_float_BE(powerMinus == null ? -1e38F : powerMinus.p2);
            }
            if ((configByte & 0x04) != 0)
            {
                data.append_float_BE(power == null ? -1e38F : power.p3);
                if ((configByte & 0x20) != 0) data.append_float_BE(powerMinus == null ? -1e38F : powerMinus.p3);
            }
            if ((configByte & 0x08) != 0)
            {
                data.append_float_BE(power == null ? -1e38F : power.p4);
                if ((configByte & 0x20) != 0) data.append_float_BE(powerMinus == null ? -1e38F : powerMinus.p4);
            }
        }

        /// <summary>
        /// Fills a record's space with the -1e38 marker, one float per channel bit. Bit 0x20 adds
        /// nothing, so the size equals GetLength(configByte).
        /// </summary>
        public static void AddBAUndefined(byte configByte, ref ByteArray data)
        {
            if ((configByte & 0x01) != 0)
            {
                data.append_float_BE(-1e38F);
            }
            if ((configByte & 0x02) != 0)
            {
                data.append_float_BE(-1e38F);
            }
            if ((configByte & 0x04) != 0)
            {
                data.append_float_BE(-1e38F);
            }
            if ((configByte & 0x08) != 0)
            {
                data.append_float_BE(-1e38F);
            }
        }

        /// <summary>
        /// Counts channel bits 0x01 to 0x08, and the shift multiplies the count by 4 bytes per
        /// float. For example, 0x0B has three channel bits and gives 12, while 0xF0 gives 0.
        /// Companion values under bit 0x20 are not counted.
        /// </summary>
        public static int GetLength(byte configByte)
        {
            int ret = 0;
            if ((configByte & 0x01) != 0)
            {
                ret += 1;
            }
            if ((configByte & 0x02) != 0)
            {
                ret += 1;
            }
            if ((configByte & 0x04) != 0)
            {
                ret += 1;
            }
            if ((configByte & 0x08) != 0)
            {
                ret += 1;
            }
            return ret << 2;
        }
        #region XPO boilerplates
        public SmpArchiveMainPDB(Session session) : base(session) { }
        /// <summary>
        /// Binds to Session.DefaultSession. With configByte left at 0, no channel is read, written
        /// or shown.
        /// </summary>
        public SmpArchiveMainPDB() : base(Session.DefaultSession) { }
        /// <summary>
        /// Clears show so every scaled getter returns NaN, while configByte stays 0.
        /// </summary>
        public SmpArchiveMainPDB(bool NAN,Session s) : base(s) {  show = false; }

        public override void AfterConstruction() { }
        #endregion
    }
    /// <summary>
    /// Holds six flicker values stored as ushort hundredths. The mask main.conf.arcConfig.flicker
    /// decides which values are on the wire and which scaled getters answer: bits 0 to 2 for Pst1
    /// to Pst3 and bits 4 to 6 for Plt1 to Plt3, with bit 3 skipped. main must be assigned before
    /// any scaled property or toByteArray is used.
    /// </summary>
    public class SmpArchiveMainFlickerDB : XPLiteObject
    {
        /// <summary>
        /// Like SmpArchiveMainPDB, the key is generated by XPO and changes are tracked through
        /// SetPropertyValue.
        /// </summary>
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { SetPropertyValue<int>("Id", ref _Id, value); }
        }
        [NonPersistent]
        public SmpSimonMainDBBase main;

        /// <summary>
        /// Raw values are in hundredths, and 0xFFFF marks an undefined value.
        /// </summary>
        private ushort _flikr_Pst1;
        private ushort _flikr_Pst2;
        private ushort _flikr_Pst3;
        private ushort _flikr_Plt1;
        private ushort _flikr_Plt2;
        private ushort _flikr_Plt3;

        public ushort flikr_Pst1
        {
            get { return _flikr_Pst1; }
            set { _flikr_Pst1 = value; }
        }
        public ushort flikr_Pst2
        {
            get { return _flikr_Pst2; }
            set { _flikr_Pst2 = value; }
        }
        public ushort flikr_Pst3
        {
            get { return _flikr_Pst3; }
            set { _flikr_Pst3 = value; }
        }
        public ushort flikr_Plt1
        {
            get { return _flikr_Plt1; }
            set { _flikr_Plt1 = value; }
        }
        public ushort flikr_Plt2
        {
            get { return _flikr_Plt2; }
            set { _flikr_Plt2 = value; }
        }
        public ushort flikr_Plt3
        {
            get { return _flikr_Plt3; }
            set { _flikr_Plt3 = value; }
        }
        [ArcConfigAtr("flicker", (1 << 0))]
        [QuantityDescript("Pst1", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Pst1C
        {
            get
            {
                // There are three outcomes: NaN when the flicker bit is off, negative infinity for
                // the 0xFFFF marker, and otherwise the value divided by 100, so 125 reads as 1.25.
                if ((main.conf.arcConfig.flicker & (1 << 0)) == (1 << 0))
                    return flikr_Pst1 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Pst1 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                // Stores hundredths, so 1.25 becomes 125. Conversion of out-of-range or negative
                // input is left to QUADETORConvert.ToUInt16.
                flikr_Pst1 = QUADETORConvert.ToUInt16(value * 100);
            }
        }

        [ArcConfigAtr("flicker", (1 << 1))]
        [QuantityDescript("Pst2", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Pst2C
        {
            get
            {
                if ((main.conf.arcConfig.flicker & (1 << 1)) == (1 << 1))
                    return flikr_Pst2 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Pst2 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                flikr_Pst2 = QUADETORConvert.ToUInt16(value * 100);
            }
        }

        [ArcConfigAtr("flicker", (1 << 2))]
        [QuantityDescript("Pst3", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Pst3C
        {
            get
            {
                if ((main.conf.arcConfig.flicker & (1 << 2)) == (1 << 2))
                    return flikr_Pst3 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Pst3 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                flikr_Pst3 = QUADETORConvert.ToUInt16(value * 100);
            }
        }

        [ArcConfigAtr("flicker", (1 << 4))]
        [QuantityDescript("Plt1", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Plt1C
        {
            get
            {
                // Plt values use bits 4 to 6, not 3 to 5, and no value in this record uses bit 3.
                if ((main.conf.arcConfig.flicker & (1 << 4)) == (1 << 4))
                    return flikr_Plt1 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Plt1 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                flikr_Plt1 = QUADETORConvert.ToUInt16(value * 100);
            }
        }

        [ArcConfigAtr("flicker", (1 << 5))]
        [QuantityDescript("Plt2", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Plt2C
        {
            get
            {
                if ((main.conf.arcConfig.flicker & (1 << 5)) == (1 << 5))
                    return flikr_Plt2 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Plt2 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                flikr_Plt2 = QUADETORConvert.ToUInt16(value * 100);
            }
        }

        [ArcConfigAtr("flicker", (1 << 6))]
        [QuantityDescript("Plt3", "(Pst/Plt)", "Flicker")]
        [NonPersistent]
        public float flikr_Plt3C
        {
            get
            {
                if ((main.conf.arcConfig.flicker & (1 << 6)) == (1 << 6))
                    return flikr_Plt3 != (ushort)(UInt16.MaxValue) ? ((float)flikr_Plt3 / 100) : Single.NegativeInfinity;
                return Single.NaN;
            }
            set
            {
                flikr_Plt3 = QUADETORConvert.ToUInt16(value * 100);
            }
        }
        /// <summary>
        /// Reads one big-endian ushort per set flicker bit, in the fixed order Pst1, Pst2, Pst3,
        /// Plt1, Plt2, Plt3, and unset values stay 0. main is dereferenced at once, so it must be
        /// non-null here.
        /// </summary>
        public SmpArchiveMainFlickerDB(ref ByteArray data, Session session, SmpSimonMainDBBase main, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo)
        {
            this.main = main;
            SmpArcConfigDB arcConfig = this.main.conf.arcConfig;
            if ((arcConfig.flicker & (1 << 0)) != 0)
            {
                this._flikr_Pst1 = data.read_u16_BE();
            }
            if ((arcConfig.flicker & (1 << 1)) != 0)
            {
                this._flikr_Pst2 = data.read_u16_BE();
            }
            if ((arcConfig.flicker & (1 << 2)) != 0)
            {
                this._flikr_Pst3 = data.read_u16_BE();
            }
            if ((arcConfig.flicker & (1 << 4)) != 0)
            {
                this._flikr_Plt1 = data.read_u16_BE();
            }
            if ((arcConfig.flicker & (1 << 5)) != 0)
            {
                this._flikr_Plt2 = data.read_u16_BE();
            }
            if ((arcConfig.flicker & (1 << 6)) != 0)
            {
                this._flikr_Plt3 = data.read_u16_BE();
            }
        }
        /// <summary>
        /// Mirrors the constructor with the same bits and order, writing the raw hundredths
        /// unchanged so the output pairs with that constructor.
        /// </summary>
        public void toByteArray(ref ByteArray data)
        {
            SmpArcConfigDB arcConfig = this.main.conf.arcConfig;
            if ((arcConfig.flicker & (1 << 0)) != 0)
            {
                data.append_u16_BE(this._flikr_Pst1);
            }
            if ((arcConfig.flicker & (1 << 1)) != 0)
            {
                data.append_u16_BE(this._flikr_Pst2);
            }
            if ((arcConfig.flicker & (1 << 2)) != 0)
            {
                data.append_u16_BE(this._flikr_Pst3);
            }
            if ((arcConfig.flicker & (1 << 4)) != 0)
            {
                data.append_u16_BE(this._flikr_Plt1);
            }
            if ((arcConfig.flicker & (1 << 5)) != 0)
            {
                data.append_u16_BE(this._flikr_Plt2);
            }
            if ((arcConfig.flicker & (1 << 6)) != 0)
            {
                data.append_u16_BE(this._flikr_Plt3);
            }
        }
        /// <summary>
        /// Writes the 0xFFFF marker for each set bit, taking the mask from the configByte argument
        /// rather than main, so no record is needed. Each slot decodes to negative infinity in the
        /// getters.
        /// </summary>
        public static void AddBAUndefined(byte configByte, ref ByteArray data)
        {
            if ((configByte & (1 << 0)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
            if ((configByte & (1 << 1)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
            if ((configByte & (1 << 2)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
            if ((configByte & (1 << 4)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
            if ((configByte & (1 << 5)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
            if ((configByte & (1 << 6)) != 0)
            {
                data.append_u16_BE((ushort)UInt16.MaxValue);
            }
        }


        #region XPO boilerplates
        public SmpArchiveMainFlickerDB(Session session) : base(session) { }
        public SmpArchiveMainFlickerDB() : base(Session.DefaultSession) { }

        public override void AfterConstruction() { }
        #endregion
    }
    /// <summary>
    /// Holds four phase angles stored as signed 16-bit fixed point, radians × 4096. All four are
    /// always present, eight bytes per record, with no configuration bits. Int16.MaxValue marks an
    /// undefined angle.
    /// </summary>
    public class SmpArchiveMainFiDB : XPLiteObject
    {
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            // Unlike the other two types, this setter assigns the field directly without
            // SetPropertyValue.
            set { _Id = value; }
        }
        private short _fi1;
        private short _fi2;
        private short _fi3;
        private short _fi4;

        public short fi1
        {
            get { return _fi1; }
            set { _fi1 = value; }
        }
        public short fi2
        {
            get { return _fi2; }
            set { _fi2 = value; }
        }
        public short fi3
        {
            get { return _fi3; }
            set { _fi3 = value; }
        }
        public short fi4
        {
            get { return _fi4; }
            set { _fi4 = value; }
        }

        [QuantityDescript("1")]
        [NonPersistent]
        public float fi1C
        {
            get
            {
                return CalculateFi(this._fi1);
            }
            set
            {
                // Takes degrees and stores fixed point. AngelToInterval wraps the angle first,
                // then 90° becomes π/2 × 4096 ≈ 6434 before ToInt16. A full turn is about 25736,
                // below the 32767 marker, so a wrapped angle within ±360° cannot be stored as
                // undefined.
                this._fi1 = QUADETORConvert.ToInt16(QUADETORConvert.AngelToInterval(value) * Math.PI / 180D * 4096);
            }
        }

        [QuantityDescript("2")]
        [NonPersistent]
        public float fi2C
        {
            get
            {
                return CalculateFi(this._fi2);
            }
            set
            {
                this._fi2 = QUADETORConvert.ToInt16(QUADETORConvert.AngelToInterval(value) * Math.PI / 180D * 4096);
            }
        }

        [QuantityDescript("3")]
        [NonPersistent]
        public float fi3C
        {
            get
            {
                return CalculateFi(this._fi3);
            }
            set
            {
                this._fi3 = QUADETORConvert.ToInt16(QUADETORConvert.AngelToInterval(value) * Math.PI / 180D * 4096);
            }
        }

        [QuantityDescript("N")]
        [NonPersistent]
        public float fi4C
        {
            get
            {
                // isSimonPlus hides only the N angle, and fi1C to fi3C ignore it. The stored value
                // is still read and written.
                if (this.isSimonPlus) return Single.NaN;
                return CalculateFi(this._fi4);
            }
            set
            {
                this._fi4 = QUADETORConvert.ToInt16(QUADETORConvert.AngelToInterval(value) * Math.PI / 180D * 4096);
            }
        }
        /// <summary>
        /// It is not persisted and no constructor here sets it, so it stays false unless a caller
        /// assigns it.
        /// </summary>
        [NonPersistent]
        public bool isSimonPlus;
        /// <summary>
        /// This is the inverse of the setters: 6434 / 4096 ≈ 1.5708 rad ≈ 90.0°, which
        /// AngelToInterval then wraps. The marker check comes first, so 32767 is never converted
        /// into an angle.
        /// </summary>
        private float CalculateFi(int fi)
        {
            if (fi == Int16.MaxValue) return Single.NegativeInfinity;
            return QUADETORConvert.AngelToInterval((float)((float)fi / 4096f * 180f / Math.PI));
        }
        /// <summary>
        /// Reads four big-endian words unconditionally, in fi1 to fi4 order. The ushort to short
        /// cast reinterprets the bits, so 0xFFFF becomes -1 and 0x7FFF becomes the undefined
        /// marker.
        /// </summary>
        public SmpArchiveMainFiDB(ref ByteArray data, Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo)
        {
            this._fi1 = (short)data.read_u16_BE();
            this._fi2 = (short)data.read_u16_BE();
            this._fi3 = (short)data.read_u16_BE();
            this._fi4 = (short)data.read_u16_BE();
        }
        /// <summary>
        /// Casting back to ushort keeps the two's-complement bits of negative angles, so -1 is
        /// written as 0xFFFF.
        /// </summary>
        public void toByteArray(ref ByteArray data)
        {
            data.append_u16_BE((ushort)this.fi1);
            data.append_u16_BE((ushort)this.fi2);
            data.append_u16_BE((ushort)this.fi3);
            data.append_u16_BE((ushort)this.fi4);
        }
        /// <summary>
        /// Writes four copies of 0x7FFF, the same eight bytes as a record whose angles are all
        /// undefined.
        /// </summary>
        public static void AddBAUndefined(ref ByteArray data)
        {
            data.append_u16_BE(Int16.MaxValue);
            data.append_u16_BE(Int16.MaxValue);
            data.append_u16_BE(Int16.MaxValue);
            data.append_u16_BE(Int16.MaxValue);
        }

        #region XPO boilerplates
        public SmpArchiveMainFiDB(Session session) : base(session) { }
        public SmpArchiveMainFiDB() : base(Session.DefaultSession) { }

        public override void AfterConstruction() { }
        #endregion
    }
    /// <summary>
    /// Computes the ratio |P| / S per channel from a SmpArchiveMainPsumDB and a SmpArchiveMainPDB
    /// that it only references. Nothing is cached, so each read reflects the current values of both
    /// records.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainPFDB
    {
        private SmpArchiveMainPsumDB P;
        private SmpArchiveMainPDB S;

        /// <summary>
        /// Returns negative infinity when S is zero or either input is infinite, the same value the
        /// flicker and angle getters use for undefined data. NaN inputs give NaN. Example: P = -80
        /// and S = 100 give 0.8, and a negative S gives a negative ratio.
        /// </summary>
        private float PFcomp(float P, float S)
        {
            if (S == 0 || Single.IsInfinity(S) || Single.IsInfinity(P)) return Single.NegativeInfinity;
            return Math.Abs(P) / S;
        }

        [QuantityDescript("1", "(PF)")]
        [ArcConfigAtr(null, 129, (1 << 0))]
        public float PF1C
        {
            get
            {
                // S.p1C returns NaN when S hides channel 1, for instance with bit 7 set or show
                // cleared, and the ratio then comes out NaN too.
                if (P != null && S != null)
                    return PFcomp(P.p1C, S.p1C);
                return Single.NaN;
            }
        }

        [QuantityDescript("2", "(PF)")]
        [ArcConfigAtr(null, 130, (1 << 1))]
        public float PF2C
        {
            get
            {
                if (P != null && S != null)
                    return PFcomp(P.p2C, S.p2C);
                return Single.NaN;
            }
        }

        [QuantityDescript("3", "(PF)")]
        [ArcConfigAtr(null, 132, (1 << 2))]
        public float PF3C
        {
            get
            {
                if (P != null && S != null)
                    return PFcomp(P.p3C, S.p3C);
                return Single.NaN;
            }
        }

        [QuantityDescript("N", "(PF)")]
        [ArcConfigAtr(null, 136, (1 << 3))]
        public float PF4C
        {
            get
            {
                if (P != null && S != null) return PFcomp(P.p4C, S.p4C);
                return Single.NaN;
            }
        }

        [QuantityDescript("3{}", "(PF)")]
        [ArcConfigAtr(null, (1 << 0) | (1 << 1) | (1 << 2))]
        public float PF3PC
        {
            get
            {
                // Uses the three-phase totals, so on the S side it follows p3PC's rule of needing
                // bits 0 to 2 and ignoring bit 7.
                if (P != null && S != null)
                    return PFcomp(P.p3PC, S.p3PC);
                return Single.NaN;
            }
        }

        /// <summary>
        /// Both records are stored as references, so later changes to either one show up in the
        /// ratios.
        /// </summary>
        public SmpArchiveMainPFDB(SmpArchiveMainPsumDB P, SmpArchiveMainPDB S)
        {
            this.P = P;
            this.S = S;
        }

        /// <summary>
        /// Leaves both records null, so every getter returns NaN.
        /// </summary>
        public SmpArchiveMainPFDB()
        {
        }
    }
}
