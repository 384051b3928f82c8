using System;
using QUADETOR.Structures;
using ENVIS.Model;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures.SMY_Z;
using DevExpress.Xpo.DB;

namespace ENVIS.Model
{
    /// <summary>
    ///     Klíč pro databázi (nemůže obsahovat uint, proto jsou použity standardní datové typy)
    /// </summary>
    public struct SmyArchiveDBKey
    {
        private SmpMeasNameDB _measName;
        private DateTime _Time;
        private byte _archType;

        public SmpMeasNameDB measName
        {
            get => _measName;
            set { _measName = value; }
        }

        public DateTime Time
        {
            // The stored value is passed through QUADETORTime.QuadetorDateTimeToSqlTime on every read, so
            // the getter may differ from what was assigned.
            get => QUADETORTime.QuadetorDateTimeToSqlTime(_Time);
            set { _Time = value; }
        }

        [NonPersistent]
        [QuantityDescript("Record Time", "s", "Time")]
        public DateTime TimeLocal
        {
            // Local time is derived from Time, and assigning it stores the UTC equivalent back
            // through Time.
            get => Time.ToLocalTime();
            set { Time = value.ToUniversalTime(); }
        }

        public byte archType
        {
            get => _archType;
            set { _archType = value; }
        }
    }
}
