/*
 * Defines a key that pairs a measurement name with a record time, and an abstract base for
 * disposable, countable sequences of QuadetorStructure rows that subclasses fill in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuadetorModels;
using CalcSIMON;

namespace ENVIS.Model
{
    public struct SmlmnAllActDataDBKey
    {
        private SmpMeasNameDB _measName;

        public SmpMeasNameDB measName
        {
            get { return _measName; }
            set { _measName = value; }
        }
        private DateTime _Time;
        public DateTime Time
        {
            // The stored value is returned through QuadetorDateTimeToSqlTime, so reads may differ
            // from what was assigned.
            get {return QUADETOR.Types.QUADETORTime.QuadetorDateTimeToSqlTime(_Time);}
            set {_Time = value;}
        }

        /// <summary>
        /// Not stored: reads take the converted Time value and turn it into local time, and writes
        /// store the value converted to universal time through the Time setter.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        [QUADETOR.Structures.QuantityDescriptAttribute("record time", "s", "time")]
        public DateTime TimeLocal { get { return Time.ToLocalTime(); } set { Time = value.ToUniversalTime(); } }
    }

    public abstract class RowCollection : IEnumerable<QUADETOR.Structures.QuadetorStructure>, IDisposable
    {
        public bool isLast;

        public abstract bool Descending { get; }

        public abstract int Count { get; }

        public abstract IEnumerator<QUADETOR.Structures.QuadetorStructure> GetEnumerator();
        /// <summary>
        /// Both interface enumerators forward to the abstract GetEnumerator, so a subclass
        /// implements enumeration only once.
        /// </summary>
        IEnumerator<QUADETOR.Structures.QuadetorStructure> IEnumerable<QUADETOR.Structures.QuadetorStructure>.GetEnumerator()
        {
            return GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Dispose and Close do nothing unless a subclass overrides them.
        /// </summary>
        public virtual void Dispose() { }

        public virtual void Close()
        {
        }
    }
}
