/*
 * Holds the row types the dashboard panel builds from archive records, each turning raw rows into
 * grid-ready values. MinMax and PQMRow both resolve properties by name on a record type in Set and
 * then read values per row in their Add methods, so Set must run before any Add. MinMax turns its
 * running sums into a MainRow, which picks a display unit prefix from the largest magnitude.
 * PQMRow counts how many samples fall within limits read from the device configuration, and its
 * copy constructor hands the same descriptors and harmonic-limit array to a fresh set of counters.
 * VERow and IntTime count events per duration column and keep the last ten times, and IndexedValue
 * gives a sortable index/value pair with a text form.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using log4net;
using ENVIS.Model;
using QUADETOR.Types;
using System.Windows.Forms;
using ENVIS.Business;
using QUADETOR.Structures;

namespace ENVIS.App.UI_panels
{
    public partial class PanelDashboard : XtraUserControl
    {
        /// <summary>
        /// One logger shared by all instances of the panel and its nested types.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(PanelDashboard));

        /// <summary>
        /// One summary line for a quantity: average, extremes with their times, and the property
        /// names it came from.
        /// </summary>
        private class MainRow
        {
            /// <summary>
            /// The unit prefix is chosen from the larger absolute value of min and max, so both
            /// extremes fit the same scale. For example, min = -5 and max = 3 give c = 5, while min
            /// = 7 and max = 2 give c = 7.
            /// </summary>
            public MainRow(string quantity, string unit, float avg, float min, float max, DateTime minTime, DateTime maxTime, string[] props)
            {
                // mul starts at 1 and is passed by ref, so GetPrefixUnit can replace it along with
                // the unit string it returns.
                this.mul = 1;
                float c = max < 0 ? -max : max;
                if (min < 0)
                {
                    if (-min > c)
                        c = -min;
                }
                else if (min > c)
                    c = min;
                unit = QUADETORConvert.GetPrefixUnit(unit, c, ref this.mul);
                // Indicator is the quantity followed by the possibly prefixed unit in brackets,
                // e.g. "Voltage [kV]" if GetPrefixUnit returned "kV".
                this.Indicator = quantity + " [" + unit + "]";
                this.Avg = avg;
                this.Min = min;
                this.Max = max;
                this.MinTime = minTime;
                this.MaxTime = maxTime;
                this.props = props;
            }

            public float Avg { get; set; }
            public float Min { get; set; }
            public float Max { get; set; }

            public DateTime MinTime;
            public DateTime MaxTime;
            public String Indicator;
            /// <summary>
            /// Holds PropName, PropNameMin, PropNameMax and PropNameAlt in that order, as set by
            /// MinMax.CreateRow.
            /// </summary>
            public String[] props;
            public double mul;

            public DateTime MinTimeLocal
            {
                get
                {
                    // MinTime and MaxTime hold archive timestamps; these getters convert them with
                    // ToLocalTime for display.
                    return MinTime.ToLocalTime();
                }
            }

            public DateTime MaxTimeLocal
            {
                get
                {
                    return MaxTime.ToLocalTime();
                }
            }
        }

        /// <summary>
        /// Accumulates count, sum, minimum and maximum for one quantity across archive rows,
        /// reading values through property descriptors looked up by name.
        /// </summary>
        private class MinMax
        {
            /// <summary>
            /// Builds the four lookup names from a group, a property and a phase. For example, g =
            /// "U", prop = "U", phs = "1" gives "U_avg_U1_C", "U_min_U1_C", "U_max_U1_C" and the
            /// fallback "U_U1_C".
            /// </summary>
            public MinMax(string g, string prop, string phs)
            {
                this.PropName = g + "_avg_" + prop + phs + "_C";
                this.PropNameMin = g + "_min_" + prop + phs + "_C";
                this.PropNameMax = g + "_max_" + prop + phs + "_C";
                this.PropNameAlt = g + "_" + prop + phs + "_C";
                // Starting min at float.MaxValue and max at float.MinValue makes the first
                // accepted value replace both.
                this.min = float.MaxValue;
                this.max = float.MinValue;
            }

            public MinMax(string propName, string propMin, string propMax, string propAlt)
            {
                this.PropName = propName;
                this.PropNameMin = propMin;
                this.PropNameMax = propMax;
                this.PropNameAlt = propAlt;
                this.min = float.MaxValue;
                this.max = float.MinValue;
            }

            string Name;
            string Unit;
            private String PropName;
            private String PropNameMin;
            private String PropNameMax;
            private String PropNameAlt;
            private PropertyDescEx prop;
            private PropertyDescEx propMin;
            private PropertyDescEx propMax;
            public int cnt;
            public double sum;
            public float min;
            public float max;
            public DateTime minTime;
            public DateTime maxTime;

            /// <summary>
            /// Resolves the average property on record type t, falling back to the alternative
            /// name, and returns false if neither exists. isMin and isMax tell the caller whether
            /// separate min/max properties exist, which decides whether AddAvg, AddAvgMin,
            /// AddAvgMax or AddAvgMinMax may be used for rows of that type.
            /// </summary>
            public bool Set(Type t, out bool isMin, out bool isMax)
            {
                isMin = false;
                isMax = false;
                prop = PropertyDescEx.GetByName2(this.PropName, t);
                // propMin and propMax are cleared on every call so descriptors from an earlier
                // type never carry over.
                this.propMin = null;
                this.propMax = null;
                if (prop == null)
                {
                    prop = PropertyDescEx.GetByName2(this.PropNameAlt, t);
                    if (prop == null)
                        return false;
                }
                this.propMin = PropertyDescEx.GetByName2(this.PropNameMin, t);
                this.propMax = PropertyDescEx.GetByName2(this.PropNameMax, t);
                isMin = this.propMin != null;
                isMax = this.propMax != null;
                // Name and Unit are taken only from the first type that resolves, so calling Set
                // again for another type keeps the first label.
                if (Name == null)
                {
                    Name = prop.QuantityAtribute.userName;
                    Unit = prop.QuantityAtribute.unit;
                }
                return true;
            }
            /// <summary>
            /// Used when the record has no min/max columns: the average value itself feeds the sum
            /// and both extremes.
            /// </summary>
            public void AddAvg(UniArchiveBase row)
            {
                float val = (float)prop.GetValue(row);
                // Rows whose value is NaN, infinite or a max/min sentinel are skipped entirely, so
                // they change neither the extremes nor cnt.
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                    return;
                // The strict comparisons keep the time of the first row that reached an extreme; a
                // later equal value does not move minTime or maxTime.
                if (val < this.min)
                {
                    this.min = val;
                    this.minTime = row.Time;
                }
                if (val > this.max)
                {
                    this.max = val;
                    this.maxTime = row.Time;
                }
                this.sum += val;
                this.cnt++;
            }

            /// <summary>
            /// Requires both propMin and propMax from Set. The average feeds sum and cnt. The row's
            /// own min and max feed the extremes, and for each side the average is used instead
            /// when that column is invalid.
            /// </summary>
            public void AddAvgMinMax(UniArchiveBase row)
            {
                // An invalid average drops the whole row, even if its min and max columns hold
                // valid numbers.
                float val = (float)prop.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                    return;
                this.sum += val;
                this.cnt++;
                float tmp = (float)propMin.GetValue(row);
                float tmpMax = (float)propMax.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(tmp))
                {
                    if (val < this.min)
                    {
                        this.min = val;
                        this.minTime = row.Time;
                    }
                }
                else if (tmp < this.min)
                {
                    this.min = tmp;
                    this.minTime = row.Time;
                }
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(tmpMax))
                {
                    if (val > this.max)
                    {
                        this.max = val;
                        this.maxTime = row.Time;
                    }
                }
                else if (tmpMax > this.max)
                {
                    this.max = tmpMax;
                    this.maxTime = row.Time;
                }
            }

            /// <summary>
            /// Same as AddAvgMinMax, but only a min column exists, so the maximum is tracked from
            /// the average value.
            /// </summary>
            public void AddAvgMin(UniArchiveBase row)
            {
                float val = (float)prop.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                    return;
                this.sum += val;
                this.cnt++;
                float tmp = (float)propMin.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(tmp))
                {
                    if (val < this.min)
                    {
                        this.min = val;
                        this.minTime = row.Time;
                    }
                }
                else if (tmp < this.min)
                {
                    this.min = tmp;
                    this.minTime = row.Time;
                }
                if (val > this.max)
                {
                    this.max = val;
                    this.maxTime = row.Time;
                }
            }

            /// <summary>
            /// Mirror of AddAvgMin: the max column feeds the maximum, and the average feeds the
            /// minimum.
            /// </summary>
            public void AddAvgMax(UniArchiveBase row)
            {
                float val = (float)prop.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                    return;
                this.sum += val;
                this.cnt++;
                float tmp = (float)propMax.GetValue(row);
                if (val < this.min)
                {
                    this.min = val;
                    this.minTime = row.Time;
                }
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(tmp))
                {
                    if (val > this.max)
                    {
                        this.max = val;
                        this.maxTime = row.Time;
                    }
                }
                else if (tmp > this.max)
                {
                    this.max = tmp;
                    this.maxTime = row.Time;
                }
            }

            /// <summary>
            /// Returns null when no valid value was accumulated, so callers get no row rather than
            /// one showing the float.MaxValue/float.MinValue start values.
            /// </summary>
            public MainRow CreateRow()
            {
                if (this.cnt == 0)
                    return null;
                // The average is computed in double and then narrowed to float. For example, sum =
                // 690 and cnt = 3 give 230.
                return new MainRow(Name, Unit, (float) (this.sum / this.cnt), this.min, this.max, this.minTime, this.maxTime, new string[] { PropName, PropNameMin, PropNameMax, PropNameAlt });
            }
        }

        /// <summary>
        /// One line of event counts for a label, with one IntTime counter per duration column.
        /// </summary>
        private class VERow
        {
            public VERow(string text)
            {
                this.text = text;
                c10ms = new IntTime(0);
                c1s = new IntTime(0);
                c200ms = new IntTime(0);
                c500ms = new IntTime(0);
                c5s = new IntTime(0);
                c60s = new IntTime(0);
            }

            public string text;

            public IntTime c10ms;
            public IntTime c200ms;
            public IntTime c500ms;

            public IntTime c1s;
            public IntTime c5s;
            public IntTime c60s;

            /// <summary>
            /// IntTime is a struct, so these getters return copies. Count changes made through a
            /// copy are lost, so Add must be called on the c* fields directly; the LastTimes array,
            /// however, is shared by the copy.
            /// </summary>
            public IntTime col10ms
            {
                get
                {
                    return c10ms;
                }
            }

            public IntTime col200ms
            {
                get
                {
                    return c200ms;
                }
            }

            public IntTime col500ms
            {
                get
                {
                    return c500ms;
                }
            }

            public IntTime col1s
            {
                get
                {
                    return c1s;
                }
            }

            public IntTime col5s
            {
                get
                {
                    return c5s;
                }
            }

            public IntTime col60s
            {
                get
                {
                    return c60s;
                }
            }
        }

        /// <summary>
        /// Counts events and keeps the times of the last ten in a ring buffer. An instance made
        /// with default(IntTime) has a null LastTimes, so instances must come from this constructor
        /// before Add is called.
        /// </summary>
        private struct IntTime
        {
            public int Count;

            public DateTime[] LastTimes;

            public IntTime(int Count)
            {
                // Count always starts at zero, whatever value is passed in.
                this.Count = 0;
                this.LastTimes = new DateTime[10];
            }

            /// <summary>
            /// Count keeps the total number of events, while the slot Count % 10 is overwritten.
            /// After 12 adds, slots 0 and 1 hold the 11th and 12th times and slots 2–9 hold the
            /// 3rd–10th.
            /// </summary>
            public void Add(DateTime Time)
            {
                LastTimes[Count % 10] = Time;
                Count++;
            }

            public override string ToString()
            {
                return Count.ToString();
            }

            /// <summary>
            /// Below ten events the filled slots are already in insertion order and are returned as
            /// is. Once the buffer has wrapped, the stored order is rotated, so all ten are copied
            /// and sorted by time.
            /// </summary>
            public DateTime[] GetTimes()
            {
                if (Count < 10)
                {
                    DateTime[] t = new DateTime[Count];
                    Array.Copy(LastTimes, t, Count);
                    return t;
                }
                else
                {
                    DateTime[] t = new DateTime[10];
                    Array.Copy(LastTimes, t, 10);
                    Array.Sort(t);
                    return t;
                }
            }

        }

        /// <summary>
        /// Evaluates one interval of power-quality records: for each check it counts samples within
        /// limits and how many samples were valid, and the col* properties turn those counts into
        /// percentages.
        /// </summary>
        private class PQMRow
        {
            /// <summary>
            /// True when the connection type makes the checks use line-to-line voltages (phases
            /// 12/23/31) instead of phase voltages (1/2/3).
            /// </summary>
            public bool LL;

            internal DateTime From;
            internal DateTime To;
            internal int Count;
            internal int U100P1;
            internal int U100P2;
            internal int U100P3;
            internal int U95P1;
            internal int U95P2;
            internal int U95P3;
            internal uint f100P;
            internal uint f99P;
            internal int Unb100P;
            internal int Unb95P;
            internal int[] Harm95P1;
            internal int[] Harm95P2;
            internal int[] Harm95P3;
            internal int THD95P1;
            internal int THD95P2;
            internal int THD95P3;
            internal int Plt95P1;
            internal int Plt95P2;
            internal int Plt95P3;

            /// <summary>
            /// Valid-sample denominators: THD, Plt and unbalance skip NaN or infinite values, so
            /// they can be smaller than Count. fCnt sums the frequency counters.
            /// </summary>
            int CPlt1;
            int CPlt2;
            int CPlt3;
            int CTHD1;
            int CTHD2;
            int CTHD3;
            int CUnb;
            uint fCnt;

            /// <summary>
            /// PropertyDesc for measured records of voltage 1
            /// </summary>
            PropertyDescEx PU1;

            /// <summary>
            /// PropertyDesc for measured records of voltage 2
            /// </summary>
            PropertyDescEx PU2;

            /// <summary>
            /// PropertyDesc for measured records of voltage 3
            /// </summary>
            PropertyDescEx PU3;

            PropertyDescEx PTHD1;
            PropertyDescEx PTHD2;
            PropertyDescEx PTHD3;

            PropertyDescEx PPlt1;
            PropertyDescEx PPlt2;
            PropertyDescEx PPlt3;

            PropertyDescEx PUnb;

            /// <summary>
            /// Descriptors for the device's frequency counter properties; Add sums the Always,
            /// Below and Above counters into fCnt.
            /// </summary>
            PropertyDescEx PfAbow;
            PropertyDescEx PfBelow;
            PropertyDescEx Pf95;
            PropertyDescEx Pf100;

            /// <summary>
            /// PHarm*f are the fundamental components; PHarm*[i] are harmonic orders i + 2, that is
            /// 2 to 25.
            /// </summary>
            PropertyDescEx PHarm1f;
            PropertyDescEx PHarm2f;
            PropertyDescEx PHarm3f;
            PropertyDescEx[] PHarm1;
            PropertyDescEx[] PHarm2;
            PropertyDescEx[] PHarm3;

            /// <summary>
            /// Voltage band limits are absolute values after construction; the THD, Plt and
            /// unbalance limits are used as read. lHarm95t holds 24 limits as ratios to the
            /// fundamental.
            /// </summary>
            float lU100f;
            float lU100t;
            float lU95f;
            float lU95t;
            float lTHD95t;
            float lPlt95t;
            float lUnb100t;
            float lUnb95t;
            float[] lHarm95t;

            /// <summary>
            /// Starts a new interval with the same limits and resolved descriptors but with all
            /// counters at zero. The harmonic limit array and the descriptor arrays are shared with
            /// p, not copied.
            /// </summary>
            public PQMRow(PQMRow p)
            {
                this.Harm95P1 = new int[24];
                this.Harm95P2 = new int[24];
                this.Harm95P3 = new int[24];

                this.lU100f = p.lU100f;
                this.lU100t = p.lU100t;
                this.lU95f = p.lU95f;
                this.lU95t = p.lU95t;
                this.lTHD95t = p.lTHD95t;
                this.lPlt95t = p.lPlt95t;
                this.lUnb100t = p.lUnb100t;
                this.lUnb95t = p.lUnb95t;
                this.lHarm95t = p.lHarm95t;

                this.PU1 = p.PU1;
                this.PU2 = p.PU2;
                this.PU3 = p.PU3;

                this.PTHD1 = p.PTHD1;
                this.PTHD2 = p.PTHD2;
                this.PTHD3 = p.PTHD3;

                this.PPlt1 = p.PPlt1;
                this.PPlt2 = p.PPlt2;
                this.PPlt3 = p.PPlt3;

                this.PUnb = p.PUnb;

                this.PfAbow = p.PfAbow;
                this.PfBelow = p.PfBelow;
                this.Pf95 = p.Pf95;
                this.Pf100 = p.Pf100;

                this.PHarm1f = p.PHarm1f;
                this.PHarm2f = p.PHarm2f;
                this.PHarm3f = p.PHarm3f;
                this.PHarm1 = p.PHarm1;
                this.PHarm2 = p.PHarm2;
                this.PHarm3 = p.PHarm3;
                this.LL = p.LL;
            }

            /// <summary>
            /// Reads limits from the device configuration. When uni is null, fixed absolute limits
            /// are used and LL stays false.
            /// </summary>
            public PQMRow(QUADETOR.Structures.UniversalConfigs uni)
            {
                Harm95P1 = new int[24];
                Harm95P2 = new int[24];
                Harm95P3 = new int[24];

                if (uni != null)
                {
                    int id = uni.GetConfIC("Install");
                    // If Unom is absent, the default 0 makes every voltage band limit 0 after the
                    // scaling below.
                    float Unom = uni.GetValue<float>(id, "Unom", 0);
                    byte ctype = uni.GetValue<byte>(id, "cType", 5);
                    // For cType 3 or 4 the nominal voltage is multiplied by √3 and LL is set. For
                    // example, Unom = 230 becomes about 398.4.
                    if (ctype == 3 || ctype == 4)
                    {
                        Unom *= (float)Math.Sqrt(3);
                        LL = true;
                    }
                    else
                        LL = false;
                    id = uni.GetConfIC("PowerQuality");
                    lU100f = uni.GetValue<float>(id, "U100L", 85);
                    lU100t = uni.GetValue<float>(id, "U100H", 110);
                    lU95f = uni.GetValue<float>(id, "U95L", 90);
                    lU95t = uni.GetValue<float>(id, "U95H", 110);
                    lUnb100t = uni.GetValue<float>(id, "Unb100", 100);
                    lUnb95t = uni.GetValue<float>(id, "Unb95", 2);
                    lPlt95t = uni.GetValue<float>(id, "PLT", 1);
                    lTHD95t = uni.GetValue<float>(id, "THDu", 8);
                    // The configured band limits are percentages of Unom. With Unom = 100, a U100L
                    // of 85 and a U100H of 110 become an accepted band of 85 to 110.
                    lU100f = lU100f * Unom / 100f;
                    lU100t = lU100t * Unom / 100f;
                    lU95f = lU95f * Unom / 100f;
                    lU95t = lU95t * Unom / 100f;
                    // Configured harmonic limits are percentages and are divided by 100 into
                    // ratios. The built-in table is already in ratios, one entry per order 2 to
                    // 25.
                    lHarm95t = uni.GetValue<float[]>(id, "HARM", null);
                    if (lHarm95t == null)
                        lHarm95t = new float[] { 0.02f, 0.05f, 0.01f, 0.06f, 0.005f, 0.05f, 0.005f, 0.015f,
                                0.005f, 0.035f, 0.005f, 0.03f, 0.005f, 0.005f, 0.005f, 0.02f, 0.005f, 0.015f,
                                0.005f, 0.005f, 0.005f, 0.015f, 0.005f, 0.015f };
                    else
                        for (int i = 0; i < lHarm95t.Length; i++)
                            lHarm95t[i] /= 100;
                }
                else
                {
                    lU100f = 195.5f;
                    lU100t = 253;
                    lU95f = 207;
                    lU95t = 253;
                    lTHD95t = 8f;
                    lPlt95t = 1f;
                    lUnb100t = 50;
                    lUnb95t = 2;
                    lHarm95t = new float[] { 0.02f, 0.05f, 0.01f, 0.06f, 0.005f, 0.05f, 0.005f, 0.015f,
                                0.005f, 0.035f, 0.005f, 0.03f, 0.005f, 0.005f, 0.005f, 0.02f, 0.005f, 0.015f,
                                0.005f, 0.005f, 0.005f, 0.015f, 0.005f, 0.015f };
                }
            }

            /// <summary>
            /// Grid column showing the localized Yes/No of the OK verdict.
            /// </summary>
            public string colComply
            {
                get
                {
                    if (OK)
                        return Resources.GlobalTR.Yes;
                    return Resources.GlobalTR.No;
                }
            }

            public string colTime
            {
                get
                {
                    return From.ToShortDateString();
                }
            }

            /// <summary>
            /// Reports the weaker of the two frequency counts as a percentage of fCnt. For example,
            /// f100P = 590, f99P = 600 and fCnt = 600 give 98.33.
            /// </summary>
            public float colf
            {
                get
                {
                    return ((float)(f100P < f99P ? f100P : f99P)) / (float)fCnt * 100;
                }
            }

            /// <summary>
            /// Uses the smaller of the wide-band and narrow-band counts as the phase's percentage.
            /// For example, U100P1 = 140, U95P1 = 144 and Count = 144 give 97.22.
            /// </summary>
            public float colU1
            {
                get
                {
                    return ((float)(U100P1 < U95P1 ? U100P1 : U95P1)) / (float)Count * 100;
                }
            }

            public float colU2
            {
                get
                {
                    return ((float)(U100P2 < U95P2 ? U100P2 : U95P2)) / (float)Count * 100;
                }
            }

            public float colU3
            {
                get
                {
                    return ((float)(U100P3 < U95P3 ? U100P3 : U95P3)) / (float)Count * 100;
                }
            }

            /// <summary>
            /// Unbalance is divided by CUnb, its count of valid samples, not by Count.
            /// </summary>
            public float colUnb
            {
                get
                {
                    return ((float)(Unb100P < Unb95P ? Unb100P : Unb95P)) / (float)CUnb * 100;
                }
            }

            /// <summary>
            /// Reports the worst harmonic order: the lowest per-order count over Count, as a
            /// percentage.
            /// </summary>
            public float colHarm1
            {
                get
                {
                    return ((float)GetMin(Harm95P1)) / (float)Count * 100;
                }
            }

            public float colHarm2
            {
                get
                {
                    return ((float)GetMin(Harm95P2)) / (float)Count * 100;
                }
            }

            public float colHarm3
            {
                get
                {
                    return ((float)GetMin(Harm95P3)) / (float)Count * 100;
                }
            }

            /// <summary>
            /// These divisions are float divisions, so zero valid samples give NaN (0/0) rather
            /// than an exception.
            /// </summary>
            public float colTHD1
            {
                get
                {
                    return ((float)THD95P1) / (float)CTHD1 * 100;
                }
            }

            public float colTHD2
            {
                get
                {
                    return ((float)THD95P2) / (float)CTHD2 * 100;
                }
            }

            public float colTHD3
            {
                get
                {
                    return ((float)THD95P3) / (float)CTHD3 * 100;
                }
            }

            public float col99f
            {
                get
                {
                    return ((float)f99P) / (float)fCnt * 100;
                }
            }

            public float col95U1
            {
                get
                {
                    return ((float)U95P1) / (float)Count * 100;
                }
            }

            public float col95U2
            {
                get
                {
                    return ((float)U95P2) / (float)Count * 100;
                }
            }

            public float col95U3
            {
                get
                {
                    return ((float)U95P3) / (float)Count * 100;
                }
            }

            public float col95Unb
            {
                get
                {
                    return ((float)Unb95P) / (float)CUnb * 100;
                }
            }

            public float col100f
            {
                get
                {
                    return ((float)f100P) / (float)fCnt * 100;
                }
            }

            public float col100U1
            {
                get
                {
                    return ((float)U100P1) / (float)Count * 100;
                }
            }

            public float col100U2
            {
                get
                {
                    return ((float)U100P2) / (float)Count * 100;
                }
            }

            public float col100U3
            {
                get
                {
                    return ((float)U100P3) / (float)Count * 100;
                }
            }

            public float col100Unb
            {
                get
                {
                    return ((float)Unb100P) / (float)CUnb * 100;
                }
            }

            public float col95Plt1
            {
                get
                {
                    return ((float)Plt95P1) / (float)CPlt1 * 100;
                }
            }

            public float col95Plt2
            {
                get
                {
                    return ((float)Plt95P2) / (float)CPlt2 * 100;
                }
            }

            public float col95Plt3
            {
                get
                {
                    return ((float)Plt95P3) / (float)CPlt3 * 100;
                }
            }

            /// <summary>
            /// Compliance verdict. THD, Plt and harmonics need at least 95%, voltage must stay in
            /// the wide band for every sample and in the narrow band for 95%, and frequency needs
            /// every sample in the Always counter and 99.5% in the Mostly counter. A NaN percentage
            /// makes its "&lt; 95" test false, so an empty check does not fail the verdict.
            /// </summary>
            public bool OK
            {
                get
                {
                    if (colTHD1 < 95)
                        return false;
                    if (colTHD2 < 95)
                        return false;
                    if (colTHD3 < 95)
                        return false;
                    if (col95Plt1 < 95)
                        return false;
                    if (col95Plt2 < 95)
                        return false;
                    if (col95Plt3 < 95)
                        return false;
                    if (colHarm1 < 95)
                        return false;
                    if (colHarm2 < 95)
                        return false;
                    if (colHarm3 < 95)
                        return false;

                    // These ratios are formed directly from the counters, with Count as the
                    // denominator for both voltage and unbalance.
                    float f = Count;
                    if (U100P1 / f < 1)
                        return false;
                    if (U100P2 / f < 1)
                        return false;
                    if (U100P3 / f < 1)
                        return false;
                    if (U95P1 / f < 0.95f)
                        return false;
                    if (U95P2 / f < 0.95f)
                        return false;
                    if (U95P3 / f < 0.95f)
                        return false;
                    if (Unb100P / f < 1)
                        return false;
                    if (Unb95P / f < 0.95f)
                        return false;

                    // Frequency ratios use fCnt, the summed counter total, rather than the record
                    // count.
                    f = fCnt;
                    if (f100P / f < 1)
                        return false;
                    if (f99P / f < 0.995f)
                        return false;

                    return true;
                }
            }



            /// <summary>
            /// Must run before Add. It resolves every descriptor on record type t, using the
            /// line-to-line or phase suffixes chosen by LL.
            /// </summary>
            public void Set(Type t)
            {
                string p1 = LL ? "12" : "1";
                string p2 = LL ? "23" : "2";
                string p3 = LL ? "31" : "3";
                PU1 = PropertyDescEx.GetByName2("U_U" + p1 + "_C", t);
                PU2 = PropertyDescEx.GetByName2("U_U" + p2 + "_C", t);
                PU3 = PropertyDescEx.GetByName2("U_U" + p3 + "_C", t);

                // THD is looked up under the "Harmonics/" prefix first, then without it, so either
                // record layout works.
                PTHD1 = PropertyDescEx.GetByName2("Harmonics/THDU_THDU" + p1 + "_C", t);
                PTHD2 = PropertyDescEx.GetByName2("Harmonics/THDU_THDU" + p2 + "_C", t);
                PTHD3 = PropertyDescEx.GetByName2("Harmonics/THDU_THDU" + p3 + "_C", t);
                if (PTHD1 == null)
                    PTHD1 = PropertyDescEx.GetByName2("THDU_THDU" + p1 + "_C", t);
                if (PTHD2 == null)
                    PTHD2 = PropertyDescEx.GetByName2("THDU_THDU" + p2 + "_C", t);
                if (PTHD3 == null)
                    PTHD3 = PropertyDescEx.GetByName2("THDU_THDU" + p3 + "_C", t);

                PPlt1 = PropertyDescEx.GetByName2("Flicker_Plt" + p1 + "_C", t);
                PPlt2 = PropertyDescEx.GetByName2("Flicker_Plt" + p2 + "_C", t);
                PPlt3 = PropertyDescEx.GetByName2("Flicker_Plt" + p3 + "_C", t);

                // Unbalance tries the u2 property first and falls back to unbU.
                PUnb = PropertyDescEx.GetByName2("Symmetrical Components_u2_C", t);
                if (PUnb == null)
                    PUnb = PropertyDescEx.GetByName2("Symmetrical Components_unbU_C", t);

                PfAbow = PropertyDescEx.GetByName2("Frequency_Counters_Above_C", t);
                PfBelow = PropertyDescEx.GetByName2("Frequency_Counters_Bellow_C", t);
                Pf95 = PropertyDescEx.GetByName2("Frequency_Counters_Mostly_C", t);
                Pf100 = PropertyDescEx.GetByName2("Frequency_Counters_Always_C", t);

                PHarm1f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p1 + "_h,1_C", t);
                PHarm2f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p2 + "_h,1_C", t);
                PHarm3f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p3 + "_h,1_C", t);
                PHarm1 = new PropertyDescEx[24];
                PHarm2 = new PropertyDescEx[24];
                PHarm3 = new PropertyDescEx[24];
                string post;
                for (int i = 0; i < 24; i++)
                {
                    // i + 2 maps array slot 0 to harmonic order 2 and slot 23 to order 25,
                    // matching lHarm95t.
                    post = (i + 2).ToString() + "_C";
                    PHarm1[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p1 + "_h," + post, t);
                    PHarm2[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p2 + "_h," + post, t);
                    PHarm3[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + p3 + "_h," + post, t);
                }
            }

            /// <summary>
            /// Adds one record. Count rises for every record, and the voltage, THD, unbalance,
            /// frequency and harmonic descriptors are read without null checks, so Set must have
            /// found them. Plt is read only when PPlt1 was found.
            /// </summary>
            public void Add(UniArchiveBase row)
            {
                Count++;
                // Bounds are inclusive. A NaN voltage fails both comparisons, so it lowers the
                // percentage instead of being skipped.
                float tmp = (float)PU1.GetValue(row);
                if (tmp >= lU100f && tmp <= lU100t)
                    U100P1++;
                if (tmp >= lU95f && tmp <= lU95t)
                    U95P1++;
                tmp = (float)PU2.GetValue(row);
                if (tmp >= lU100f && tmp <= lU100t)
                    U100P2++;
                if (tmp >= lU95f && tmp <= lU95t)
                    U95P2++;
                tmp = (float)PU3.GetValue(row);
                if (tmp >= lU100f && tmp <= lU100t)
                    U100P3++;
                if (tmp >= lU95f && tmp <= lU95t)
                    U95P3++;

                tmp = (float)PTHD1.GetValue(row);
                if (!QUADETORConvert.IsNaNorInfinity(tmp))
                {
                    CTHD1++;
                    if (tmp <= lTHD95t)
                        THD95P1++;
                }
                tmp = (float)PTHD2.GetValue(row);
                if (!QUADETORConvert.IsNaNorInfinity(tmp))
                {
                    CTHD2++;
                    if (tmp <= lTHD95t)
                        THD95P2++;
                }
                tmp = (float)PTHD3.GetValue(row);
                if (!QUADETORConvert.IsNaNorInfinity(tmp))
                {
                    CTHD3++;
                    if (tmp <= lTHD95t)
                        THD95P3++;
                }


                // Only PPlt1 is checked, so when it resolves, phases 2 and 3 are expected to
                // resolve as well.
                if (PPlt1 != null)
                {
                    tmp = (float)PPlt1.GetValue(row);
                    if (!QUADETORConvert.IsNaNorInfinity(tmp))
                    {
                        CPlt1++;
                        if (tmp <= lPlt95t)
                            Plt95P1++;
                    }

                    tmp = (float)PPlt2.GetValue(row);
                    if (!QUADETORConvert.IsNaNorInfinity(tmp))
                    {
                        CPlt2++;
                        if (tmp <= lPlt95t)
                            Plt95P2++;
                    }

                    tmp = (float)PPlt3.GetValue(row);
                    if (!QUADETORConvert.IsNaNorInfinity(tmp))
                    {
                        CPlt3++;
                        if (tmp <= lPlt95t)
                            Plt95P3++;
                    }
                }

                tmp = (float)PUnb.GetValue(row);
                if (!QUADETORConvert.IsNaNorInfinity(tmp))
                {
                    CUnb++;
                    if (tmp <= lUnb100t)
                        Unb100P++;
                    if (tmp <= lUnb95t)
                        Unb95P++;
                }

                // The record carries counters rather than a sample. For example, Always = 590,
                // Below = 5 and Above = 5 add 600 to fCnt and 590 to f100P, while the Mostly
                // counter is added to f99P.
                uint Pf;
                uint Pfb = GetPQ(Pf100);
                uint Pfa = GetPQ(PfBelow);
                uint Pft = GetPQ(PfAbow);
                fCnt += Pfb + Pfa + Pft;
                f100P += Pfb;
                Pf = GetPQ(Pf95);
                f99P += Pf;

                float lHarm;
                float t1 = (float)PHarm1f.GetValue(row);
                float t2 = (float)PHarm2f.GetValue(row);
                float t3 = (float)PHarm3f.GetValue(row);
                for (int i = 0; i < 24; i++)
                {
                    lHarm = lHarm95t[i];
                    // Each harmonic is taken as a ratio to the fundamental. For example, 4 V over
                    // 230 V gives about 0.0174, which is within slot 1's (order 3) limit of 0.05
                    // and so is counted.
                    tmp = (float)PHarm1[i].GetValue(row) / t1;
                    if (tmp <= lHarm)
                        Harm95P1[i]++;
                    tmp = (float)PHarm2[i].GetValue(row) / t2;
                    if (tmp <= lHarm)
                        Harm95P2[i]++;
                    tmp = (float)PHarm3[i].GetValue(row) / t3;
                    if (tmp <= lHarm)
                        Harm95P3[i]++;
                }

                // The counter properties may be boxed as byte, uint or ushort. Any other boxed
                // type makes the final unboxing throw InvalidCastException.
                uint GetPQ(PropertyDescEx p)
                {
                    object val = p.GetValue(row);
                    if (val is byte)
                    {
                        return (byte)val;
                    }
                    if (val is uint)
                    {
                        return (uint)val;
                    }
                    return (ushort)val;
                }
            }

            /// <summary>
            /// Returns the smallest element. The array must be non-empty because vals[0] is read
            /// first.
            /// </summary>
            public static int GetMin(int[] vals)
            {
                int min = vals[0];
                int l = vals.Length;
                int tmp;
                for (int i = 1; i < l; i++)
                {
                    tmp = vals[i];
                    if (tmp < min)
                        min = tmp;
                }
                return min;
            }

            public override string ToString()
            {
                // Three lines: the interval From–To in the full date/time pattern "F", the padded
                // record count, and the localized compliance text.
                return From.ToString("F") + " - " + To.ToString("F") + "\r\n" + QUADETOR.Structures.ReportInterval.GetPadString("Record", Count) + "\r\n" + (OK ? Resources.GlobalTR.Complies : Resources.GlobalTR.NotComplies);
            }
        }

        /// <summary>
        /// An index/value pair, used for example to rank harmonic orders by their value.
        /// </summary>
        private struct IndexedValue
        {
            public int Index;
            public float Value;

            /// <summary>
            /// Orders by Value and then by Index, so equal values keep a fixed, index-ascending
            /// order when used as a sort comparison.
            /// </summary>
            public static int CompareValue(IndexedValue a, IndexedValue b)
            {
                int i = a.Value.CompareTo(b.Value);
                if (i != 0)
                    return i;
                return a.Index.CompareTo(b.Index);
            }

            public string ToStr(string name)
            {
                // Indices below 10 get two extra spaces before the dots so the values line up. For
                // example, name "H" with Index 5 gives "H5  .... " followed by the value from
                // DoubleToString(Value, 3) and "%".
                return name + Index.ToString() + (Index < 10 ? "  .... " : ".... ") + QUADETORConvert.DoubleToString(Value, 3) + "%";
            }
        }
    }
}
