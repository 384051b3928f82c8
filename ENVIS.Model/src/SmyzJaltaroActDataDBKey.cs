/*
 * Composite XPO key of measurement name and record time; Time is read through
 * QuadetorDateTimeToSqlTime, and TimeLocal converts to and from local time without being stored.
 */
using System;
using QUADETOR.Types;
using QUADETOR.Structures;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    public struct SmyzJaltaroActDataDBKey
    {
        private SmpMeasNameDB _measName;
        private DateTime _Time;

        public SmpMeasNameDB measName
        {
            get => _measName;
            set => _measName = value;
        }

        public DateTime Time
        {
            // As in SmyArchiveDBKey, reads pass through QuadetorDateTimeToSqlTime.
            get => QUADETORTime.QuadetorDateTimeToSqlTime(_Time);
            set => _Time = value;
        }

        [NonPersistent]
        [QuantityDescript("record time", "s", "time")]
        public DateTime TimeLocal
        {
            get => Time.ToLocalTime();
            // The setter stores UTC, e.g. a local 12:00 at UTC+1 is stored as 11:00.
            set => Time = value.ToUniversalTime();
        }
    }
}
