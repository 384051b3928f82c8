/*
 * Persists an SMP Pmax archive record keyed by time and measurement name, and exposes PmaxMonth
 * scaled by factors from an MTNMTP built from conf and key.measName. The parsing constructor and
 * OnLoaded both rebuild mtnMtp, so conf and key must be in place when setMTN runs or PmaxMonthC
 * has nothing to scale by.
 */
namespace ENVIS.Model {
    using QUADETOR.Structures;
    using DevExpress.Xpo;
    using QUADETOR.Structures.SMP;
    using QUADETOR.Types;

    public class SmpArchivePmaxDB : SmpArchivePmax {
        SmpArchiveDBKey _key;
        SmpConfigsDB _conf;
        public MTNMTP mtnMtp;

        /// <summary>
        /// The range covers a single instant: start and end are both the key time.
        /// </summary>
        public override DateRange GetDateRange() {
            return new DateRange(key.Time, key.Time);
        }

        /// <summary>
        /// Copies the key time into TimeN so the serialized bytes carry the stored key time.
        /// </summary>
        public override ByteArray toByteArray() {
            TimeN = _key.Time;
            return base.toByteArray();
        }
        [Key]
        [Persistent]
        [QuantityDescriptAttribute()]
        public SmpArchiveDBKey key {
            get { return _key; }
            set { SetPropertyValue<SmpArchiveDBKey>("key", ref _key, value); }
        }
        public SmpConfigsDB conf {
            get { return _conf; }
            set { _conf = value; }
        }
        [QuantityDescriptAttribute("PmaxMonth", "W", "")]
        [NonPersistent]
        public float PmaxMonthC {
            // Raw PmaxMonth times MTPc[0] times MTNc; the setter divides by the same product and
            // truncates the result to uint.
            get { return PmaxMonth * mtnMtp.MTPc[0] * mtnMtp.MTNc; }
            set { PmaxMonth = (uint)(value / (mtnMtp.MTPc[0] * mtnMtp.MTNc)); }
        }

        public SmpArchivePmaxDB(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) : base(null, structure, session) {
            conf = config;
            // The key time is taken from TimeN as it stands after the base constructor has run.
            _key.Time = TimeN;
            _key.measName = measName;
            setMTN();
        }

        public SmpArchivePmaxDB(Session session) : base(session) {

        }

        protected override void OnLoaded() {
            base.OnLoaded();
            setMTN();
        }
        void setMTN() {
            mtnMtp = new MTNMTP(conf, key.measName);
        }
    }
}
