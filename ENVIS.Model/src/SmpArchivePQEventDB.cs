/*
 * Wraps a parsed power-quality event record for XPO storage and display. The persistent key
 * carries the start and stop times, the phase and the measurement name, and every constructor
 * points the key back at this event. The attached configuration is read by the scaled extreme and
 * percent-of-nominal columns, which return NaN while it or its install section is missing. The
 * duration, phase and type columns turn raw key fields into display text.
 */
using System;
using DevExpress.Xpo;

using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using Resources;
using System.Collections.Generic;
using QUADETOR.Structures.SMP_XML.Archive;

namespace ENVIS.Model{
    public class SmpArchivePQEventDB : SmpArchivePqEvent{
        /// <summary>
        /// Holds the start and stop times and the phase that the derived columns read.
        /// </summary>
        public SmpArchivePQEventDBKey _key;
        private SmpConfigsDB _conf;

        [Key, Persistent, QuantityDescript]
        public SmpArchivePQEventDBKey key{get{return _key;}set{SetPropertyValue("key", ref _key, value);}}
        public SmpConfigsDB conf{get{return _conf;}set{_conf=value;}}

        [NonPersistent, QuantityDescript("Duration", "s", "Time")]
        public string DurationC{get {string t=(_key.stopTime-_key.Time).ToString();
                                     if(t.Length>10)
                                         t=t.Remove(t.Length-4);
                                     return t;
                                    }}
        [NonPersistent]
        public TimeSpan Trvani{get{ return _key.stopTime-_key.Time;}}
        [NonPersistent]
        public long TrvaniTicks{get{ return Trvani.Ticks;}}

        /// <summary>
        /// Without a config and its install section this gives NaN rather than an unscaled value.
        /// </summary>
        [QuantityDescript("Extreme", "V", ""), NonPersistent]
        public float extremeMTNc { get { return (_conf != null && _conf.installConfig != null)?extreme * _conf.installConfig.MTNc : Single.NaN; } }

        /// <summary>
        /// Gives the extreme as a percentage of the nominal voltage. For example, extreme 207 with
        /// NomU 230 gives 90.
        /// </summary>
        [QuantityDescript("Min/Max", "%", ""), NonPersistent]
        public float MinMaxProc { get { return (_conf != null && _conf.installConfig != null)?extreme / _conf.installConfig.NomU * 100 : Single.NaN; } }
        /// <summary>
        /// Any phase code of 4 or more shows as "3P", and lower codes show as their number, so
        /// phase 2 gives "2".
        /// </summary>
        [QuantityDescript("Phase", "", ""), NonPersistent]
        public string PhaseC { get { return (_key.phase >= 4) ? "3P" : _key.phase.ToString(); } }

        [QuantityDescript("type", "", ""), NonPersistent]
        public string EventTypeC { get { 
                                           // Unknown type codes show as undefined type instead of
                                           // throwing.
                                           if(eventTypeTable != null && eventTypeTable.TryGetValue(type, out string txt))
                                               return txt; 
                                           else  return GlobalTR.UndefinedType;
                                           } }
        /// <summary>
        /// The base parses the byte data, and the key fields are set only after that parse.
        /// </summary>
        public SmpArchivePQEventDB(ByteArray data, Session session, SmpMeasNameDB obj, SmpConfigsDB config) : base(null, data, session){
            // The key is linked back to this event on every construction path.
            _key.pqEvent=this;
            _key.measName=obj;
            // Without this config, extremeMTNc and MinMaxProc return NaN.
            conf=config;
        }


        /// <summary>
        /// This is the database-loading path, where conf stays null until a caller assigns it.
        /// </summary>
        public SmpArchivePQEventDB(Session session) : base(session){
            _key.pqEvent=this;
        }

        /// <summary>
        /// Uses XPO's default session.
        /// </summary>
        public SmpArchivePQEventDB() : this(Session.DefaultSession){}


        //prevod cisel typu Eventu na textove popisky
        public static Dictionary < byte, string> eventTypeTable = new Dictionary<byte, string>
        {{ 0, "PV_Normal"}, { 1, GlobalTR.VoltageSwell},{ 2, GlobalTR.VoltageDip},{ 3,GlobalTR.VoltageInterruption},
            { 4, "PV_NoActive"},{ 5, GlobalTR.PowerFailure},{ 6, GlobalTR.TRMSFloating},{ 7, GlobalTR.WaveEnvelope},{ 8, GlobalTR.Overcurrent},
            { 9, "RVC"},{ 10, "RCS"}
        };

    }
}
