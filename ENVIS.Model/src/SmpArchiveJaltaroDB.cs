/*
 * Represents one persisted archive record of energy counters, keyed by measurement name and time,
 * and exposes scaled float views of the raw uint counters. Each view multiplies the raw value by
 * mtnMtp.MTNc and an MTPc factor. A view reports NaN when the raw value is uint.MaxValue, which
 * FromActData uses for absent data. Per-phase views also report NaN while isDelta is set, whereas
 * per-tariff views always use MTPc[0]. setMTN derives mtnMtp and isDelta from conf and key, so it
 * must run after both are assigned; the parsing constructor, FromActData and OnLoaded each call it
 * in that order.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace ENVIS.Model
{
    /// <summary>SmpArchiveJaltaroDB Model</summary>
    public class SmpArchiveJaltaroDB : SmpArchiveJaltaro
    {
        /// <summary>
        /// Composite key of measurement name and time. The parsing constructor assigns it directly,
        /// bypassing SetPropertyValue.
        /// </summary>
        private SmpArchiveDBKey _key;
	    private SmpConfigsDB _conf;

        public override int GetHashCode() => base.GetHashCode();

        public override ByteArray toByteArray()
        {
            // Copies the key time into TimeNDB before serializing, so the byte form carries the
            // time held in the key.
            TimeNDB = key.Time;
            return base.toByteArray();
        }

	    [QuantityDescript(null, null)]
        [Key()]
        [Persistent()]
        public SmpArchiveDBKey key
        {
            get => _key;
            set => SetPropertyValue(nameof(key), ref _key, value);
        }

        /// <summary>
        /// Plain property with no change notification. setMTN reads it, so call setMTN again after
        /// replacing it.
        /// </summary>
        public SmpConfigsDB conf { get => _conf; set => _conf = value; }
        [QuantityDescript("∑I", "Wh", "Per Phase", "Import")]
        [NonPersistent]
        public float I3Pc => FloatSum(I0c, I1c, I2c);
        [NonPersistent]
        [QuantityDescript("I1", "Wh", "Per Phase", "Import")]
        public float I0c { get => !isDelta && I0 != uint.MaxValue ? I0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => I0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("I2", "Wh", "Per Phase", "Import")]
        public float I1c { get => !isDelta && I1 != uint.MaxValue ? I1 * mtnMtp.MTNc * mtnMtp.MTPc[1] : float.NaN; set => I1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[1])); }
        [NonPersistent]
        [QuantityDescript("I3", "Wh", "Per Phase", "Import")]
        public float I2c { get => !isDelta && I2 != uint.MaxValue ? I2 * mtnMtp.MTNc * mtnMtp.MTPc[2] : float.NaN; set => I2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[2])); }
        [NonPersistent]
        [QuantityDescript("∑E", "Wh", "Per Phase", "Export")]
        public float E3Pc => FloatSum(E0c, E1c, E2c);
        [NonPersistent]
        [QuantityDescript("E1", "Wh", "Per Phase", "Export")]
        public float E0c { get => !isDelta && E0 != uint.MaxValue ? E0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => E0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("E2", "Wh", "Per Phase", "Export")]
        public float E1c { get => !isDelta && E1 != uint.MaxValue ? E1 * mtnMtp.MTNc * mtnMtp.MTPc[1] : float.NaN; set => E1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[1])); }
        [NonPersistent]
        [QuantityDescript("E3", "Wh", "Per Phase", "Export")]
        public float E2c { get => !isDelta && E2 != uint.MaxValue ? E2 * mtnMtp.MTNc * mtnMtp.MTPc[2] : float.NaN; set => E2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[2])); }
        [NonPersistent]
        [QuantityDescript("∑L", "varh", "Per Phase", "Inductive")]
        public float L3Pc => FloatSum(L0c, L1c, L2c);
        [NonPersistent]
        [QuantityDescript("L1", "varh", "Per Phase", "Inductive")]
        public float L0c { get => !isDelta && L0 != uint.MaxValue ? L0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => L0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("L2", "varh", "Per Phase", "Inductive")]
        public float L1c { get => !isDelta && L1 != uint.MaxValue ? L1 * mtnMtp.MTNc * mtnMtp.MTPc[1] : float.NaN; set => L1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[1])); }
        [NonPersistent]
        [QuantityDescript("L3", "varh", "Per Phase", "Inductive")]
        public float L2c { get => !isDelta && L2 != uint.MaxValue ? L2 * mtnMtp.MTNc * mtnMtp.MTPc[2] : float.NaN; set => L2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[2])); }
        [NonPersistent]
        [QuantityDescript("∑C", "varh", "Per Phase", "Capacitive")]
        public float C3Pc => FloatSum(C0c, C1c, C2c);
        [NonPersistent]
        [QuantityDescript("C1", "varh", "Per Phase", "Capacitive")]
        public float C0c { get => !isDelta && C0 != uint.MaxValue ? C0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => C0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("C2", "varh", "Per Phase", "Capacitive")]
        public float C1c { get => !isDelta && C1 != uint.MaxValue ? C1 * mtnMtp.MTNc * mtnMtp.MTPc[1] : float.NaN; set => C1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[1])); }
        [NonPersistent]
        [QuantityDescript("C3", "varh", "Per Phase", "Capacitive")]
        public float C2c { get => !isDelta && C2 != uint.MaxValue ? C2 * mtnMtp.MTNc * mtnMtp.MTPc[2] : float.NaN; set => C2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[2])); }
        [NonPersistent]
        [QuantityDescript("∑IT", "Wh", "Per Tariff(3phase)", "Import")]
        public float IT3Pc => FloatSum(IT0c, IT1c, IT2c);
        /// <summary>
        /// Tariff views ignore isDelta and scale by MTPc[0] for every tariff index, not by a
        /// per-phase factor.
        /// </summary>
        [NonPersistent]
        [QuantityDescript("IT1", "Wh", "Per Tariff(3phase)", "Import")]
        public float IT0c { get => IT0 != uint.MaxValue ? IT0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => IT0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("IT2", "Wh", "Per Tariff(3phase)", "Import")]
        public float IT1c { get => IT1 != uint.MaxValue ? IT1 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => IT1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("IT3", "Wh", "Per Tariff(3phase)", "Import")]
        public float IT2c { get => IT2 != uint.MaxValue ? IT2 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => IT2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("∑ET", "Wh", "Per Tariff(3phase)", "Export")]
        public float ET3Pc => FloatSum(ET0c, ET1c, ET2c);
        [NonPersistent]
        [QuantityDescript("ET1", "Wh", "Per Tariff(3phase)", "Export")]
        public float ET0c { get => ET0 != uint.MaxValue ? ET0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => ET0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("ET2", "Wh", "Per Tariff(3phase)", "Export")]
        public float ET1c { get => ET1 != uint.MaxValue ? ET1 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => ET1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("ET3", "Wh", "Per Tariff(3phase)", "Export")]
        public float ET2c { get => ET2 != uint.MaxValue ? ET2 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => ET2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("∑LT", "varh", "Per Tariff(3phase)", "Inductive")]
        public float LT3Pc => FloatSum(LT0c, LT1c, LT2c);
        [NonPersistent]
        [QuantityDescript("LT1", "varh", "Per Tariff(3phase)", "Inductive")]
        public float LT0c { get => LT0 != uint.MaxValue ? LT0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => LT0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("LT2", "varh", "Per Tariff(3phase)", "Inductive")]
        public float LT1c { get => LT1 != uint.MaxValue ? LT1 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => LT1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("LT3", "varh", "Per Tariff(3phase)", "Inductive")]
        public float LT2c { get => LT2 != uint.MaxValue ? LT2 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => LT2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("∑CT", "varh", "Per Tariff(3phase)", "Capacitive")]
        public float CT3Pc => FloatSum(CT0c, CT1c, CT2c);
        [NonPersistent]
        [QuantityDescript("CT1", "varh", "Per Tariff(3phase)", "Capacitive")]
        public float CT0c { get => CT0 != uint.MaxValue ? CT0 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => CT0 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("CT2", "varh", "Per Tariff(3phase)", "Capacitive")]
        public float CT1c { get => CT1 != uint.MaxValue ? CT1 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => CT1 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        [QuantityDescript("CT3", "varh", "Per Tariff(3phase)", "Capacitive")]
        public float CT2c { get => CT2 != uint.MaxValue ? CT2 * mtnMtp.MTNc * mtnMtp.MTPc[0] : float.NaN; set => CT2 = (uint)(value / (mtnMtp.MTNc * mtnMtp.MTPc[0])); }
        [NonPersistent]
        public float I3Pc2 => FloatSum2(I0c, I1c, I2c);
        [NonPersistent]
        public float E3Pc2 => FloatSum2(E0c, E1c, E2c);
        [NonPersistent]
        public float L3Pc2 => FloatSum2(L0c, L1c, L2c);
        [NonPersistent]
        public float C3Pc2 => FloatSum2(C0c, C1c, C2c);

        /// <summary>
        /// Passes null as the base's first argument and lets the base read structure. The key takes
        /// TimeNDB as the base left it. setMTN runs last because it needs conf and key.measName.
        /// </summary>
        public SmpArchiveJaltaroDB(ByteArray structure, Session session, SmpMeasNameDB obj, SmpConfigsDB config) : base(null, structure, session)
        {
            conf = config;
            _key = new SmpArchiveDBKey(obj, TimeNDB);
            setMTN();
        }
        /// <summary>
        /// Multiplier pair rebuilt by setMTN and never stored. Every scaled getter and setter
        /// dereferences it.
        /// </summary>
        [NonPersistent]
        public MTNMTP mtnMtp;
        /// <summary>
        /// Set by setMTN and not stored. Per-phase getters return NaN while it is true.
        /// </summary>
        [NonPersistent]
        public bool isDelta;

        public void setMTN()
        {
            // Without conf or installConfig the method value defaults to 2, which leaves isDelta
            // false. Otherwise only the low four bits of MeasureMethod count: 0x13 gives 3 and
            // sets isDelta.
            int dev = 2;
            if (conf != null && conf.installConfig != null) dev = conf.installConfig.MeasureMethod & 15;
            isDelta = dev == 3
                || dev == 4;
            // Built from conf and the key's measurement name, so key must be non-null here or this
            // line throws.
            mtnMtp = new MTNMTP(conf, key.measName);
        }
        /// <summary>_SmpArchiveJaltaroDB</summary>
        public SmpArchiveJaltaroDB(Session session)
            : base(session)
        {
        }

        /// <summary>_SmpArchiveJaltaroDB</summary>
        public SmpArchiveJaltaroDB()
            : base(Session.DefaultSession)
        {
        }

        /// <summary>
        /// Both ends of the range are the key time, so a record covers a single instant.
        /// </summary>
        public override DateRange GetDateRange() => new DateRange(key.Time, key.Time);
        public override int GetRecordPeriod()
        {
            // Falls back to 9000 when no tariff interval is configured. Otherwise it scales the
            // interval, so interval 4 gives 36000.
            if (conf == null || conf.jaltaroTarif == null || conf.jaltaroTarif.interval == 0) return 9000;
            return 9000 * conf.jaltaroTarif.interval;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // After XPO has loaded the persisted fields, this rebuilds the non-persistent mtnMtp
            // and isDelta from the current conf and key.
            setMTN();
        }
        
        /// <summary>
        /// Builds an unsaved record from live data. The key is set through the property, conf is
        /// attached and setMTN runs; then each counter group copies up to three elements.
        /// </summary>
        public static SmpArchiveJaltaroDB FromActData(SmpJaltaroActData aData, Session session, SmpConfigsDB cfg, SmpMeasNameDB rec, DateTime time)
        {
            // setMTN below sets mtnMtp and isDelta once conf and the key are set.
            SmpArchiveJaltaroDB res = new SmpArchiveJaltaroDB(session);
            res.key = new SmpArchiveDBKey {
                measName = rec,
                Time = time
            };
            res.conf = cfg;
            res.setMTN();
            // A null or short array fills the missing slots with uint.MaxValue, so the matching
            // getters return NaN. A C array of length 2 sets C0 and C1 and leaves C2 at
            // uint.MaxValue. Elements past the third are ignored.
            int len = aData.C == null ? 0 : aData.C.Length;
            res.C0 = (uint)(len > 0 ? aData.C[0] : uint.MaxValue);
            res.C1 = (uint)(len > 1 ? aData.C[1] : uint.MaxValue);
            res.C2 = (uint)(len > 2 ? aData.C[2] : uint.MaxValue);
            len = aData.CT == null ? 0 : aData.CT.Length;
            res.CT0 = (uint)(len > 0 ? aData.CT[0] : uint.MaxValue);
            res.CT1 = (uint)(len > 1 ? aData.CT[1] : uint.MaxValue);
            res.CT2 = (uint)(len > 2 ? aData.CT[2] : uint.MaxValue);
            len = aData.L == null ? 0 : aData.L.Length;
            res.L0 = (uint)(len > 0 ? aData.L[0] : uint.MaxValue);
            res.L1 = (uint)(len > 1 ? aData.L[1] : uint.MaxValue);
            res.L2 = (uint)(len > 2 ? aData.L[2] : uint.MaxValue);
            len = aData.LT == null ? 0 : aData.LT.Length;
            res.LT0 = (uint)(len > 0 ? aData.LT[0] : uint.MaxValue);
            res.LT1 = (uint)(len > 1 ? aData.LT[1] : uint.MaxValue);
            res.LT2 = (uint)(len > 2 ? aData.LT[2] : uint.MaxValue);
            len = aData.I == null ? 0 : aData.I.Length;
            res.I0 = (uint)(len > 0 ? aData.I[0] : uint.MaxValue);
            res.I1 = (uint)(len > 1 ? aData.I[1] : uint.MaxValue);
            res.I2 = (uint)(len > 2 ? aData.I[2] : uint.MaxValue);
            len = aData.IT == null ? 0 : aData.IT.Length;
            res.IT0 = (uint)(len > 0 ? aData.IT[0] : uint.MaxValue);
            res.IT1 = (uint)(len > 1 ? aData.IT[1] : uint.MaxValue);
            res.IT2 = (uint)(len > 2 ? aData.IT[2] : uint.MaxValue);
            len = aData.E == null ? 0 : aData.E.Length;
            res.E0 = (uint)(len > 0 ? aData.E[0] : uint.MaxValue);
            res.E1 = (uint)(len > 1 ? aData.E[1] : uint.MaxValue);
            res.E2 = (uint)(len > 2 ? aData.E[2] : uint.MaxValue);
            len = aData.ET == null ? 0 : aData.ET.Length;
            res.ET0 = (uint)(len > 0 ? aData.ET[0] : uint.MaxValue);
            res.ET1 = (uint)(len > 1 ? aData.ET[1] : uint.MaxValue);
            res.ET2 = (uint)(len > 2 ? aData.ET[2] : uint.MaxValue);
            return res;
        }
    }

    /// <summary>
    /// Marked NonPersistent so XPO maps no table for it. It keeps the parsing constructor for
    /// building records in memory.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveJaltaroDB_NP : SmpArchiveJaltaroDB
    {
        public SmpArchiveJaltaroDB_NP(ByteArray structure, Session session, SmpMeasNameDB obj, SmpConfigsDB config) 
            : base(structure, session, obj, config)
        { }
    }
}
