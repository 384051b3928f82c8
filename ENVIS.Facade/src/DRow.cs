using System;
using System.Collections.Generic;

namespace ENVIS.Facade
{
    /// <summary>
    /// Строка из результатов расчёта материалов Elmeter
    /// </summary>
    public class DRow
    {
        /// <summary>
        /// Указывает является ли данная строка результатом вычисления разностного показателя (вместо вычисления дет. показателя)
        /// </summary>
        public bool Rozdilovy;
        public DateTime Time;

        /// <summary>
        /// Содержимое строки
        /// </summary>
        public List<DValue> Data;

        public DRow(DateTime Time)
        {
            this.Time = Time;
            this.Data = new List<DValue>();
        }

        /// <summary>
        /// Returns null for a non-difference row with no data.
        /// </summary>
        public override string ToString()
        {
            string CSV = Rozdilovy ? "DIFF " : null;
            if (Data != null)
                foreach (DValue v in Data)
                    CSV += v.ToString() + "; ";
            return CSV;
        }

        /// <summary>
        /// Sorts rows by start time; the total row uses DateTime.MaxValue.
        /// </summary>
        public static int CompareByTime(DRow a, DRow b)
        {
            return a.Time.CompareTo(b.Time);
        }
    }
}
