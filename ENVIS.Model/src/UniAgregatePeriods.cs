/*
 * Merges consecutive rows of one type into one output row per window, measuring windows by the
 * summed Period of the rows, not by clock time. Add returns the merged row once the sum reaches
 * the configured length, and null otherwise. A change of row period, or a time gap above one and a
 * half periods, drops the partial sum. With SyncTick, crossing a ten-minute boundary starts a
 * second accumulator so the old window can finish while a new one begins.
 */
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;

namespace ENVIS.Model
{
    /// <summary>
    /// Суммирует архивы и усредняет.
    /// Агрегация в интервалы
    /// Каждая N интеграция вызывает выдачу записи, перескок времени не на период сбрасывает накопление
    /// </summary>
    public class UniAgregatePeriods : UniAgregate
    {
        EEnergyAggType EType;
        List<string> props;
        bool SquareRoot, SyncTick;
        /// <summary>
        /// periods is the window length that summed row.Period values are compared with, so both
        /// share one unit. curPer and curPer2 hold the sums of the main and overlapping
        /// accumulators.
        /// </summary>
        uint periods, curPer;
        AgrProp[] propsA;
        Type lastTyp;
        uint lastP;
        float limit;
        DateTime lastTime;
        bool wasTick, isOverlap;

        uint curPer2;
        AgrProp[] propsA2;

        public UniAgregatePeriods(uint intervalms, bool SyncTick, bool SquareRoot, List<string> props = null, EEnergyAggType EType = EEnergyAggType.Classic)
        {
            this.periods = intervalms;
            this.SyncTick = SyncTick;
            this.props = props;
            this.SquareRoot = SquareRoot;
            this.EType = EType;
        }
        public override UniArchiveBase Add(UniArchiveBase row)
        {
            var typ = row.GetType();
            var time = row.Time;
            var period = row.Period;
            var isTick = false;

            // A new row type rebuilds the aggregated property list, clones it for the overlap
            // accumulator and restarts all counters.
            if (lastTyp != typ)
            {
                var props = GetAgrProps(row, this.props);
                var fields = PropertyDescEx.GetFields(typ, true, props);
                propsA = AgrProp.GetAgrProps(fields, SquareRoot, periods * TimeSpan.TicksPerMillisecond, EType);
                propsA2 = AgrProp.Clone(propsA);
                lastTyp = typ;
                curPer = 0;
                curPer2 = 0;
                lastP = period;
                // Rows spaced more than 1.5 periods apart count as a gap; e.g. period 1000 gives a
                // 1500 ms limit.
                limit = period * 1.5f;
                isOverlap = false;
            }
            else if (period != lastP)
            {
                lastP = period;
                limit = period * 1.5f;
                foreach (var p in propsA)
                {
                    p.Reset();
                }
                if (isOverlap)
                {
                    foreach (var p in propsA2)
                    {
                        p.Reset();
                    }
                    curPer2 = 0;
                    isOverlap = false;
                }
                curPer = 0;
            }
            else if ((time - lastTime).TotalMilliseconds > limit)
            {
                foreach (var p in propsA)
                {
                    p.Reset();
                }
                if (isOverlap)
                {
                    foreach (var p in propsA2)
                    {
                        p.Reset();
                    }
                    curPer2 = 0;
                    isOverlap = false;
                }
                curPer = 0;
            }
            else if (SyncTick)
            {
                // 6 000 000 000 ticks is ten minutes (the Synchronize10min option), so a tick means
                // the two records fall in different ten-minute intervals.
                isTick = lastTime.Ticks / 6000000000 != time.Ticks / 6000000000;
            }


            if (SyncTick)
            {
                // The overlap begins on the row after the boundary row. The running sum moves to
                // the second accumulator by swapping the arrays, and curPer restarts at zero.
                if (wasTick && curPer != 0 && !isOverlap)
                {
                    isOverlap = true;
                    curPer2 = curPer;
                    curPer = 0;
                    var t = propsA2; 
                    propsA2 = propsA;
                    propsA = t;
                }
                wasTick = isTick;
            }
            lastTime = time;
            if (isOverlap)
            {
                // Example with periods 3000 and period 1000: a boundary on the second row leaves
                // curPer2 at 2000 after the swap. The third row brings it to 3000 and is added to
                // both accumulators. It is emitted from the old one, and the new sum starts at
                // 1000.
                curPer2 += period;
                if (curPer2 >= periods)
                {
                    curPer += period;
                    foreach (var p in propsA)
                    {
                        p.AddVal(row);
                    }
                    foreach (var p in propsA2)
                    {
                        p.AddVal(row);
                    }
                    foreach (var p in propsA2)
                    {
                        p.Set(row);
                    }
                    isOverlap = false;
                    curPer2 = 0;
                    return row;
                }
                else
                {
                    // This branch falls through, so the row is also counted by the main
                    // accumulator below.
                    foreach (var p in propsA2)
                    {
                        p.AddVal(row);
                    }
                }
            }
            curPer += period;
            if (curPer >= periods)
            {
                foreach (var p in propsA)
                {
                    p.AddVal(row);
                }
                foreach (var p in propsA)
                {
                    p.Set(row);
                }
                curPer = 0;
                return row;
            }
            foreach (var p in propsA)
            {
                p.AddVal(row);
            }
            return null;
        }
        public override UniArchiveBase GetLast()
        {
            // A partial window left at the end of the data is never returned.
            return null;
        }        
    }
}
