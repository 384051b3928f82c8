using QUADETOR.Structures;
using DevExpress.Xpo;
using QUADETOR.Types;
using System;

namespace ENVIS.Model
{
    public struct NovStateDBKey
    {
        /// <summary>cоответствующий состоянию измерение SmpMeas
        /// </summary>
        SmpMeasNameDB _measName;

        /// <summary>время записи состояния
        /// </summary>
        DateTime _Time;

        /// <summary>cоответствующий состоянию измерение SmpMeas
        /// </summary>
        public SmpMeasNameDB measName { get => _measName; set => _measName = value; }

        /// <summary>время записи состояния, всегда Utc,
        /// при записи в бд, преобразуется в sql time
        /// </summary>
        public DateTime Time { get => QUADETORTime.QuadetorDateTimeToSqlTime(_Time); set => _Time = value; }

        /// <summary>время записи состояния, как local.
        /// Явное указание записи в local time. 
        /// Необходимо для красивого отображения в гуи
        /// </summary>
        [NonPersistent, QuantityDescript("record time", "s", "time")]
        public DateTime TimeLocal { get => Time.ToLocalTime(); set => Time = value.ToUniversalTime(); }

    }
}
