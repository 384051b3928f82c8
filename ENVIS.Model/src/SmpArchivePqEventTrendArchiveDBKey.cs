/*
 * A key struct that stores only the measurement name. Time maps to the owner's StartTime,
 * TimeOfEvent to TimeOfEventN and Phase to PhaseN, so owner must be set before any of them is
 * used.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    public struct SmpArchivePqEventTrendArchiveDBKey
    {
        [NonPersistent]
        public SmpArchivePqEventTrendArchiveDB owner;
        SmpMeasNameDB _measName;
        public SmpMeasNameDB measName { get { return _measName; } set { _measName = value; } }
        public DateTime Time { get { return owner.StartTime; } set { owner.StartTime = value; } }
        public DateTime TimeOfEvent { get { return owner.TimeOfEventN; } set { owner.TimeOfEventN = value; } }
        public byte Phase { get { return owner.PhaseN; } set { owner.PhaseN = value; } }
        
        #region NonPersistent

        /// <summary>
        /// Reads convert the owner's stored value to local time, and writes convert it back with
        /// ToUniversalTime before storing.
        /// </summary>
        [QuantityDescript("Time of event", "ms", "Time")]
        [NonPersistent]
        public DateTime TimeOfEventLocal { get { return TimeOfEvent.ToLocalTime(); } set { TimeOfEvent = value.ToUniversalTime(); } }
        [QuantityDescript("Start time", "ms", "Time")]
        [NonPersistent]
        public DateTime TimeLocal { get { return Time.ToLocalTime(); } set { Time = value.ToUniversalTime(); } }

        #endregion
    }
}
