/*
 * Persistent archive profile record that turns the base record's raw integer fields into scaled
 * quantities. Each scaled property uses factors from an MTNMTP built from conf and the key's
 * measurement name. That object is built after construction from bytes and again after XPO loads
 * the record; until then the scaled properties cannot be evaluated. The key struct keeps no time
 * or profile flag of its own, reading and writing the owner's TimeN and SxMProfileN instead.
 */
using DevExpress.Xpo;

using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP_XML.Archive;

namespace ENVIS.Model{
    /// <summary>
    /// Class uchovava zaznamy zprofilu zdroje napajeni
    /// </summary>
    public class SmpArchiveSMProfileRecDB : SmpArchiveSMProfileRec{
        /// <summary>
        /// Scaling factors; null until setMTN runs.
        /// </summary>
        public MTNMTP mtnMtp;

        private SmpConfigsDB _conf;
        private SmpArchiveSMProfileRecDBKey _key;
        public SmpConfigsDB conf{get{return _conf;}set{_conf=value;}}
        [Key, Persistent, QuantityDescript]
        public SmpArchiveSMProfileRecDBKey key{ get { return _key; } set {base.SetPropertyValue("key", ref _key, value);}}
        [QuantityDescript("U1", "V", "ULN")]
        public float ULN1c{get{return (float)ULN1/40*mtnMtp.MTNc;}}
        [QuantityDescript("U2", "V", "ULN")]
        public float ULN2c{get{return (float)ULN2/40*mtnMtp.MTNc;}}
        [QuantityDescript("U3", "V", "ULN")]
        public float ULN3c{get{return (float)ULN3/40*mtnMtp.MTNc;}}
        /// <summary>
        /// The neutral voltage uses MTNNc instead of MTNc.
        /// </summary>
        [QuantityDescript("UN", "V", "ULN")]
        public float ULN4c{get{return (float)ULN4/40*mtnMtp.MTNNc;}}

        [QuantityDescript("U12", "V", "ULL")]
        public float ULL1c{get{return (float)ULL1/40*mtnMtp.MTNc;}}
        [QuantityDescript("U23", "V", "ULL")]
        public float ULL2c{get{return (float)ULL2/40*mtnMtp.MTNc;}}
        [QuantityDescript("U31", "V", "ULL")]
        public float ULL3c{get{return (float)ULL3/40*mtnMtp.MTNc;}}

        [QuantityDescript("I1", "A", "I")]
        public float I1c{get{return (float)I1/5000*mtnMtp.MTPc[0];}}
        [QuantityDescript("I2", "A", "I")]
        public float I2c{get{return (float)I2/5000*mtnMtp.MTPc[1];}}
        [QuantityDescript("I3", "A", "I")]
        public float I3c{get{return (float)I3/5000*mtnMtp.MTPc[2];}}
        [QuantityDescript("IN", "A", "I")]
        public float I4c{get{return (float)I4/5000*mtnMtp.MTPc[3];}}

        [QuantityDescript("f", "Hz", "")]
        public float fc{get { return (float) f/100;}}

        [QuantityDescript("Analog", "","")]
        public float analogc{get { return (conf!=null)?analog * conf.outputConfig.Input.k + conf.outputConfig.Input.q:float.NaN;}}

        [QuantityDescript("P1", "W", "P")]
        public float P1c{get{return (float)P1*mtnMtp.MTNc*mtnMtp.MTPc[0];}}
        [QuantityDescript("P2", "W", "P")]
        public float P2c{get{return (float)P2*mtnMtp.MTNc*mtnMtp.MTPc[1];}}
        [QuantityDescript("P3", "W", "P")]
        public float P3c{get{return (float)P3*mtnMtp.MTNc*mtnMtp.MTPc[2];}}
        [QuantityDescript("PN", "W", "P")]
        public float P4c{get{return (float)P4 * mtnMtp.MTNNc * mtnMtp.MTPc[3];}}
        [QuantityDescript("3P", "W", "P")]
        public float threePc{get{return (float)threeP*mtnMtp.MTNc*mtnMtp.MTPc[0];}}

        [QuantityDescript("Q1", "var", "Q")]
        public float Q1c{get{return (float)Q1*mtnMtp.MTNc*mtnMtp.MTPc[0];}}
        [QuantityDescript("Q2", "var", "Q")]
        public float Q2c{get{return (float)Q2*mtnMtp.MTNc*mtnMtp.MTPc[1];}}
        [QuantityDescript("Q3", "var", "Q")]
        public float Q3c{get{return (float)Q3*mtnMtp.MTNc*mtnMtp.MTPc[2];}}
        [QuantityDescript("QN", "var", "Q")]
        public float Q4c{get{return (float)Q4 * mtnMtp.MTNNc * mtnMtp.MTPc[3];}}
        [QuantityDescript("3Q", "var", "Q")]
        public float threeQc{get{return (float)threeQ*mtnMtp.MTNc*mtnMtp.MTPc[0];}}

        [QuantityDescript("S1", "VA", "S")]
        public float S1c{get{return (float)S1*mtnMtp.MTNc*mtnMtp.MTPc[0];}}
        [QuantityDescript("S2", "VA", "S")]
        public float S2c{get{return (float)S2*mtnMtp.MTNc*mtnMtp.MTPc[1];}}
        [QuantityDescript("S3", "VA", "S")]
        public float S3c{get{return (float)S3*mtnMtp.MTNc*mtnMtp.MTPc[2];}}
        [QuantityDescript("SN", "VA", "S")]
        public float S4c{get{return (float)S4 * mtnMtp.MTNNc * mtnMtp.MTPc[3];}}
        [QuantityDescript("3S", "VA", "S")]
        public float threeSc{get{return (float)threeS*mtnMtp.MTNc*mtnMtp.MTPc[0];}}

        public SmpArchiveSMProfileRecDB(ByteArray structure , SmpMeasNameDB obj, SmpConfigsDB conf, bool SxMProfile, Session session):
            base(null, structure, SxMProfile, session){
            // conf and key.measName must both be set before setMTN, because MTNMTP is built from
            // them.
            this.conf=conf;
            // owner must be set before anything touches key.Time, which forwards to this record's
            // TimeN.
            _key.owner=this;
            _key.measName=obj;
            setMTN();
        }

        public void setMTN(){
            mtnMtp = new MTNMTP(conf, key.measName);
        }
        /// <summary>
        /// A record created this way gets its factors in OnLoaded, once the persistent fields are
        /// filled.
        /// </summary>
        public SmpArchiveSMProfileRecDB(Session session) : base(session){
            _key.owner=this;
        }
        /// <summary>
        /// Sets neither key.owner nor mtnMtp.
        /// </summary>
        public SmpArchiveSMProfileRecDB(){}
        protected override void OnLoaded(){
            base.OnLoaded();
            setMTN();
        }
    }

    [NonPersistent]
    public class SmpArchiveSMProfileRecDB_NP : SmpArchiveSMProfileRecDB{
        public SmpArchiveSMProfileRecDB_NP(ByteArray structure, SmpMeasNameDB obj, SmpConfigsDB conf, bool SxMProfile, Session session) :
            base(structure, obj, conf, SxMProfile, session){
        }
    }

    public struct SmpArchiveSMProfileRecDBKey{
        [NonPersistent]
        public SmpArchiveSMProfileRecDB owner;
        private SmpMeasNameDB _measName;
        public SmpMeasNameDB measName{get{return _measName;}set{_measName=value;}}
        /// <summary>
        /// With a null owner, reading or writing Time throws.
        /// </summary>
        public System.DateTime Time{get{return owner.TimeN;}set{owner.TimeN=value;}}

        [QuantityDescript("record time", "s", "time"),NonPersistent]
        public System.DateTime TimeLocal{get{return Time.ToLocalTime();}set{Time=value.ToUniversalTime();}}
        public bool SxMProfile{get{return owner.SxMProfileN;}set{owner.SxMProfileN=value;}}
    }
}
