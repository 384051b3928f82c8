/*
 * Wraps one integer aggregation value, s, and builds fixed lists of choices from it. Instances
 * compare and hash by s alone, and ToString gives the caption, with zero meaning no aggregation.
 */
namespace ENVIS.Model
{
    public class AggPeriod
    {
        public int s;

        public AggPeriod(int s)
        {
            this.s = s;
        }
        public override string ToString()
        {
            // Zero, the first entry of all three preset lists, shows the no-aggregation text.
            // Other values are multiplied by 1000 before formatting, e.g. 600 is passed as 600000.
            if (s == 0)
            {
                return global::Resources.GlobalTR.NoAggregation;
            }
            else
            {
                return QUADETOR.Structures.ReportInterval.GetInflectedString(s*1000);
            }
        }
        public override bool Equals(object obj)
        {
            // A null argument, or one that is not an AggPeriod, gives false. Equality agrees with
            // GetHashCode, which also uses only s.
            var d = obj as AggPeriod;
            return d != null && d.s == s;
        }
        public override int GetHashCode()
        {
            return s.GetHashCode();
        }
        public static AggPeriod[] GetMain()
        {
            return GetPeriods(0, 1, 2, 3, 5, 10, 15, 20, 30, 60, 120, 240, 300, 360, 480, 600, 720, 900, 1200, 1800, 3600, 7200, 21600, 43200, 86400);
        }
        public static AggPeriod[] GetPQMain()
        {
            return GetPeriods(0, 600, 7200, 86400);
        }

        public static AggPeriod[] GetJaltaro()
        {
            return GetPeriods(0, 300, 480, 600, 900, 1800, 3600, 7200, 21600, 43200, 86400);
        }

        public static AggPeriod[] GetPeriods(params int[] periods)
        {
            var l = periods.Length;
            var r = new AggPeriod[l];
            for (int i = 0; i < l; i++)
            {
                r[i] = new AggPeriod(periods[i]);
            }
            return r;
        }
    }
}
