/*
 * Estimates low and high percentiles of a float stream without storing every value. Only the
 * smallest and largest fractions of an expected count are kept sorted, alongside min, max and
 * counts of values outside two limit pairs. Initialize sizes those tails before any Add, and the
 * constructors call it. The timed Add overloads average samples over fixed clock intervals and
 * pass each finished interval's mean to the plain Add, discarding intervals that saw a false flag.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Lib
{
    public class Percentile
    {
        public float minPLimit = 2.5f;
        public float maxPLimit = 2.5f;
        /// <summary>
        /// Expected sample count, used only to size the tails; Acnt counts the values actually
        /// taken in.
        /// </summary>
        public int cnt;
        public int Acnt;
        public int minCnt;
        public int maxCnt;
        public int varianta;
        public int AvgCnt1;
        public int AvgCnt2;
        public double SumAvg1;
        public double SumAvg2;
        /// <summary>
        /// Mean of the current interval; with AvgCnt1 at zero this is 0/0, NaN, which the plain Add
        /// ignores.
        /// </summary>
        public float Avg1 { get { return (float)SumAvg1 / AvgCnt1; } }
        public float Avg2 { get { return (float)SumAvg2 / AvgCnt2; } }
        public float Limit100min, Limit100max, Limit95min, Limit95max;
        public int Err100cnt, Err95cnt;
        /// <summary>
        /// Share of accepted values outside the limit pair, in percent: 30 of 1000 gives 3.
        /// </summary>
        public float Err100 { get { return (float)Err100cnt / Acnt * 100; } }
        public float Err95 { get { return (float)Err95cnt / Acnt * 100; } }

        public PercDif Dif;
        public PercDif Dif2;

        public float LastX;
        public float ActAvg;
        public float OKValue;
        public float ErrValue;

        public float[] Percentiles;

        public List<float> minT;
        public List<float> maxT;

        public float Max = float.MinValue, Min = float.MaxValue;
        public TimeSpan TimeAVG = new TimeSpan(0, 10, 0);
        public DateTime TimeL0 = DateTime.MinValue;
        public DateTime TimeL1 = DateTime.MinValue;

        bool curFlagOK = true;

        public PropertyDescEx Prop;
        public PropertyDescEx PropPerc;

        public Percentile(int cnt)
        {
            this.cnt = cnt;
            Initialize(2.5f, 2.5f);
        }
        public Percentile(int cnt, float perc1, bool showP1, float perc2, bool showP2)
        {
            if (showP1)
            {
                if (showP2)
                    Initialize(new float[] { perc1, perc2 }, cnt);
                else
                    Initialize(new float[] { perc1 }, cnt);
            }
            else
            {
                if (showP2)
                    Initialize(new float[] { perc2 }, cnt);
                else
                    Initialize((float[])null, cnt);
            }
        }
        public Percentile(int cnt, float[] Percentiles)
        {
            Initialize(Percentiles, cnt);
        }
        /// <summary>
        /// Takes the largest requested percentile at or below 50 and the smallest above 50 as the
        /// tail sizes. For example, {1, 5, 95} gives 5 and 100 - 95 = 5. Null or empty gives 0 and
        /// 0, so no tails are kept.
        /// </summary>
        public void Initialize(float[] Percentiles, int cnt)
        {
            this.cnt = cnt;
            this.Percentiles = Percentiles;
            float f1 = 0, f2 = 100;
            if (Percentiles != null)
                for (int i = 0; i < Percentiles.Length; i++)
                {
                    float f = Percentiles[i];
                    if (f > 50)
                    {
                        if (f2 > f)
                            f2 = f;
                    }
                    else
                    {
                        if (f1 < f)
                            f1 = f;
                    }
                }
            Initialize(f1, 100 - f2);
        }

        public Percentile(int cnt, float minPLimit, float maxPLimit)
        {
            this.cnt = cnt;
            Initialize(minPLimit, maxPLimit);
        }
        /// <summary>
        /// Tail sizes are truncated shares of cnt: cnt 1000 at 2.5 keeps 25 values per side, and a
        /// size of 0 disables that side. The lists are replaced, so earlier tail data is lost.
        /// </summary>
        public void Initialize(float minPLimit, float maxPLimit)
        {
            this.minPLimit = minPLimit;
            this.maxPLimit = maxPLimit;
            minCnt = (int)(cnt * (minPLimit / 100));
            maxCnt = (int)(cnt * (maxPLimit / 100));
            minT = new List<float>(minCnt + 1);
            maxT = new List<float>(maxCnt + 1);
        }
        /// <summary>
        /// Maps a percentile to a rank inside the kept tails. For 99 with Acnt 1000, i = 10, and
        /// maxT[14] of 25, the 11th largest, is returned. For 97.5, i = 25 is clamped to 24, giving
        /// the smallest kept entry. Ranks past a tail are clamped to its inner edge, so results are
        /// exact only while the rank stays below the tail size.
        /// </summary>
        public float GetPercentile(float perc)
        {
            if (perc > 50)
            {
                perc = 100 - perc;
                if (perc == 0) return Max;
                int i = (int)(Acnt * (perc / 100));
                if (i == 0) return Max;
                if (i >= maxT.Count) i = maxT.Count - 1;
                return maxT[maxT.Count - 1 - i];
            }
            if (perc == 0) return Min;
            int ii = (int)(Acnt * (perc / 100));
            if (ii == 0) return Min;
            if (ii >= minT.Count) ii = minT.Count - 1;
            return minT[ii];
        }
        public void Add(double x)
        {
            // Finite doubles too large for float become infinity here and are dropped by
            // Add(float).
            if (double.IsNaN(x)) return;
            if (double.IsInfinity(x)) return;
            Add((float)x);
        }
        public void Add(float x)
        {
            try
            {
                if (float.IsNaN(x)) return;
                if (float.IsInfinity(x)) return;
                if (Dif != null)
                {
                    Dif.Add(x);
                    if (Dif2 != null)
                        Dif2.Add(x);
                }
                if (x < Min) Min = x;
                if (x > Max) Max = x;
                if (x < Limit100min) Err100cnt++;
                if (x > Limit100max) Err100cnt++;
                if (x < Limit95min) Err95cnt++;
                if (x > Limit95max) Err95cnt++;
                // minT keeps the minCnt smallest values in ascending order. It fills by sorted
                // insertion until Acnt reaches minCnt. After that, a value below its largest entry
                // is inserted in place, and that entry falls off the end.
                if (minCnt != 0)
                {
                    if (Acnt < minCnt)
                    {
                        bool bf = false;
                        for (int i = 0; i < minT.Count; i++)
                        {
                            if (x < minT[i])
                            {
                                minT.Insert(i, x);
                                bf = true;
                                break;
                            }
                        }
                        if (!bf)
                            minT.Add(x);
                    }
                    else
                        if (x < minT[minCnt - 1])
                    {
                        for (int i = 0; i < minCnt; i++)
                        {
                            if (x < minT[i])
                            {
                                minT.Insert(i, x);
                                break;
                            }
                        }
                        minT.RemoveAt(minCnt);
                    }
                }
                // maxT mirrors minT in ascending order, holding the maxCnt largest values. maxT[0]
                // is the smallest kept value and is evicted when a larger one arrives.
                if (maxCnt != 0)
                {
                    if (Acnt < maxCnt)
                    {
                        bool bf = false;
                        for (int i = maxT.Count - 1; i >= 0; i--)
                        {
                            if (x > maxT[i])
                            {
                                maxT.Insert(i + 1, x);
                                bf = true;
                                break;
                            }
                        }
                        if (!bf)
                            maxT.Insert(0, x);
                    }
                    else
                        if (x > maxT[0])
                    {
                        for (int i = maxCnt - 1; i >= 0; i--)
                        {
                            if (x > maxT[i])
                            {
                                maxT.Insert(i + 1, x);
                                break;
                            }
                        }
                        maxT.RemoveAt(0);
                    }
                }
                // Counted last, so a value whose update throws is left out of Acnt, since the
                // exception is swallowed.
                Acnt++;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pricte X hodnotu s urcenim casu, do jakeho intervalu prumerovani patri
        /// </summary>
        /// <param name="x">X hodnota</param>
        /// <param name="time">cas</param>
        public void Add(float x, DateTime time)
        {
            Add(x, time, true);
        }
        /// <summary>
        /// Groups samples into TimeAVG-long intervals aligned within the hour: with 10 minutes, a
        /// first sample at 14:37:20 opens 14:30:00. A sample at or after 14:40 closes that interval
        /// and forwards its mean unless a false flag arrived during it. The open interval is only
        /// forwarded when such a later sample comes.
        /// </summary>
        public void Add(float x, DateTime time, bool flagOK)
        {
            // An unusable value or time still carries its flag, so it can void the current
            // interval.
            if (float.IsNaN(x) || float.IsInfinity(x) || time == DateTime.MinValue || time == DateTime.MaxValue)
            {
                curFlagOK &= flagOK;
                return;
            }
            // With no averaging time, each call forwards the previous sample and keeps only x. On
            // the first call Avg1 is NaN, so nothing is added.
            if (TimeAVG.TotalMinutes == 0)
            {
                if (curFlagOK)
                    Add(Avg1);
                curFlagOK = flagOK;
                SumAvg1 = x;
                AvgCnt1 = 1;
                LastX = x;
                return;
            }
            if (TimeL0 == DateTime.MinValue)
            {
                int m = (int)(time.Minute % TimeAVG.TotalMinutes);
                TimeL0 = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute - m, 0);
            }
            if (TimeL1 == DateTime.MinValue)
                TimeL1 = time;
            if (time - TimeL0 >= TimeAVG)
            {
                int m = (int)(time.Minute % TimeAVG.TotalMinutes);
                TimeL0 = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute - m, 0);
                if (curFlagOK)
                    Add(Avg1);
                else
                    curFlagOK = true;
                SumAvg1 = 0;
                AvgCnt1 = 0;
            }
            // Once the flag is false, later samples of this interval are no longer summed.
            curFlagOK &= flagOK;
            if (curFlagOK)
            {
                SumAvg1 += x;
                AvgCnt1++;
            }
            LastX = x;
        }

        /// <summary>
        /// Only Single values are used; other types, null included, are skipped.
        /// </summary>
        public void AddUni(XPLiteObject Data, DateTime time, bool flagOK)
        {
            var value = Prop.GetValue(Data);
            if (value is Single)
            {
                Add((Single)value, time, flagOK);
            }
        }
        /// <summary>
        /// prida hodnotu procenta z property / PropPerc
        /// </summary>
        public void AddUniPerc(XPLiteObject Data, DateTime time, bool flagOK)
        {
            var value = Prop.GetValue(Data);
            if (value is Single)
            {
                var reference = PropPerc.GetValue(Data);
                if (reference is Single)
                {
                    // For example, 45 against 60 gives 75. A zero reference yields infinity or
                    // NaN, which the timed Add treats as unusable and uses only for its flag.
                    Add((Single)value / (Single)reference * 100, time, flagOK);
                }
            }
        }
    }
}
