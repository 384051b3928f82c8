/*
 * Composite key for a stored oscilogram. The measurement name is kept in the key itself, while the
 * time and wave index properties read and write the owner's fields, so owner must be set before
 * they are used. The local-time properties convert to and from the UTC values held by the owner.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model 
{
    public struct SmpArchivePqOscilogramDBKey 
    {
        /// <summary>
        /// Not persisted; it only links the key back to its record.
        /// </summary>
        [NonPersistent]
        public SmpArchivePqOscilogram owner;

        private SmpMeasNameDB _measName;
        public SmpMeasNameDB measName 
        { 
            get { return _measName; }
            set { _measName = value; }
        }

        public DateTime Time
        {
            get { return owner.StartTime; }
            set { owner.StartTime = value; }
        }

        public DateTime TimeOfEvent
        {
            get { return owner.TimeOfEventN; }
            set { owner.TimeOfEventN = value; }
        }

        [QuantityDescript("Time of event", "ms", "Time")]
        [NonPersistent]
        public DateTime TimeOfEventLocal
        {
            get { return TimeOfEvent.ToLocalTime(); }
            set { TimeOfEvent = value.ToUniversalTime(); }
        }

        [QuantityDescript("Start time", "ms", "Time")]
        [NonPersistent]
        public DateTime TimeLocal
        {
            get { return Time.ToLocalTime(); }
            set { Time = value.ToUniversalTime(); }
        }

        public byte WaveIndex
        {
            get { return owner.WaveIndexN; }
            set { owner.WaveIndexN = value; }
        }
    }
}
