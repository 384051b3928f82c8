using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Collections.Generic;

namespace ENVIS.Model
{
    /// <summary>
    /// Суммирует архивы и усредняет.
    /// Агрегация в интервалы.
    /// Открутки времени кратны intervalms.
    /// Считаем, что часовой архив смещен на 1 мс в прошлое, чтобы а не получилось так, что одна трубка попала в одну группу, а следующая в другую
    /// </summary>
    public class UniAgregateInterval : UniAgregate
    {
        /// <summary>
        /// When true, the averaged value is produced through square roots of the inputs instead of
        /// the plain numbers; passed unchanged to every AgrProp.
        /// </summary>
        bool SquareRoot;
        /// <summary>
        /// Интервал в тиках, после которого записи объединяются
        /// </summary>
        long interval;
        /// <summary>
        /// One twentieth of the interval; a record arriving after the boundary is still merged back
        /// only while it is this close, e.g. 3 s for a 1-minute interval.
        /// </summary>
        long intervalDiff;
        long interval2;
        uint intervalms;
        AgrProp[] propsA;
        Type lastTyp;
        DateTime cTime;
        UniArchiveBase lastRow;
        /// <summary>
        /// Intervals of two hours or more are aligned on local-time boundaries so that days and
        /// multi-hour blocks follow the wall clock; shorter ones align on UTC ticks.
        /// </summary>
        bool localTime;
        bool roundTime;
        List<string> props;
        byte arch;
        EEnergyAggType EType;
        /// <summary>
        /// Суммирует архивы и усредняет.
        /// Время результирующей записи равно время-нач. ин.
        /// </summary>
        /// <param name="intervalms">Интервал в мс, после которого записи объединяются</param>
        /// <param name="roundtime">Округлять время или нет (для хлама с 1/интервал всегда ставится)</param>
        /// <param name="SquareRoot">Используем числа или корень из чисел для получения усредненного</param>
        /// <param name="props">Свойства (если null, то берутся все вещественные с левелом&lt;=2)</param>
        public UniAgregateInterval(uint intervalms, bool roundTime, bool SquareRoot, List<string> props = null, byte arch = 0, EEnergyAggType EType = EEnergyAggType.Classic) :
            this(intervalms * TimeSpan.TicksPerMillisecond, roundTime, SquareRoot, props, arch, EType)
        { }

        /// <param name="intervalTicks">Интервал в тиках, после которого записи объединяются</param>
        public UniAgregateInterval(long intervalTicks, bool roundTime, bool SquareRoot, List<string> props = null, byte arch = 0, EEnergyAggType EType = EEnergyAggType.Classic)
        {
            this.EType = EType;
            this.props = props;
            this.SquareRoot = SquareRoot;
            this.roundTime = roundTime;
            this.arch = arch;

            interval = intervalTicks;
            // Half the interval, added before integer division so that RoundTime rounds to the
            // nearest boundary instead of truncating.
            interval2 = intervalTicks / 2;
            intervalms = (uint)(intervalTicks / TimeSpan.TicksPerMillisecond);

            intervalDiff = interval / 20;
            localTime = interval >= 2 * TimeSpan.TicksPerHour;
        }
        DateTime RoundTime(DateTime time)
        {
            // Up to one minute the boundary is the same in UTC and local time, so rounding is done
            // directly on the ticks and the Kind is kept.
            if (interval <= TimeSpan.TicksPerMinute)
                return new DateTime((time.Ticks + interval2) / interval * interval, time.Kind);
            else
            {
                var local = time.ToLocalTime();
                // The rounded local value is built without a Kind, so ToUniversalTime treats it as
                // local time.
                local = new DateTime((local.Ticks + interval2) / interval * interval);
                return local.ToUniversalTime();
            }
        }

        public override UniArchiveBase Add(UniArchiveBase row)
        {
            var typ = row.GetType();
            var time = row.Time;
            var period = row.Period;
            // Field list, accumulators and the first boundary are rebuilt whenever the record type
            // changes; any pending lastRow is dropped at that point.
            if (lastTyp != typ)
            {
                var props = GetAgrProps(row, this.props);
                var fields = PropertyDescEx.GetFields(typ, true, props);
                propsA = AgrProp.GetAgrProps(fields, SquareRoot, interval, EType);
                if (period >= intervalms)                   // Для часовой и больше кол-ва ставим округленное время
                {
                    // Records as long as the interval or longer are stamped at their start, so the
                    // boundary is truncated down.
                    cTime = localTime ? new DateTime(time.ToLocalTime().Ticks / interval * interval).ToUniversalTime() : new DateTime(time.Ticks / interval * interval);
                }
                else if (arch == 6 && lastTyp == null)       // Для статистики первый интервал не полный
                {
                    // The first statistics interval is partial; a record up to 290 ms past a
                    // boundary (2 900 000 ticks) is still treated as closing that boundary.
                    cTime = localTime ? new DateTime((time.ToLocalTime().Ticks + interval - 2900000) / interval * interval).ToUniversalTime() : new DateTime((time.Ticks + interval - 2900000) / interval * interval);
                }
                else // Для трубки и минуток ставим время округленное в конец
                {
                    // Shorter records are stamped at their end, so the boundary is rounded up; a
                    // record exactly on the boundary stays on it.
                    cTime = localTime ? new DateTime((time.ToLocalTime().Ticks + interval - 1) / interval * interval).ToUniversalTime() : new DateTime((time.Ticks + interval - 1) / interval * interval);
                }

                lastTyp = typ;
                lastRow = null;
            }
            if (time >= cTime)
            {
                // Объединяем последнюю запись со следующей (lastRow.enf=cTime)
                bool add;
                // Periods are in milliseconds, so this branch covers records of 10 s and longer.
                if (period >= 10000)   // Полминуток и больше не суммируется
                {
                    // Arriving less than 290 ms after the boundary counts as closing the current
                    // interval.
                    add = time < cTime.AddMilliseconds(290);
                    if (!add)
                    {
                        if (period >= intervalms)
                            add = true;
                        else
                        {
                            long diff = time.Ticks - cTime.Ticks;
                            // A late record is merged only when it is within intervalDiff of the
                            // boundary and closer to the boundary than the held previous record
                            // was.
                            add = diff < intervalDiff && lastRow != null && diff < cTime.Ticks - lastRow.Time.Ticks;
                        }
                    }
                }
                else if (period >= 400)   // Для прибора просто достаточно попадания в .9
                {
                    add = time < cTime.AddMilliseconds(290);
                }
                else
                {   // Для энергии минутной повысим точность
                    uint limit_p = 290, limit_m = 139;
                    if (period < 200)
                    {
                        // For periods under 200 ms the tolerances scale with the period, e.g. 100
                        // ms gives limit_p 145 and limit_m 68.
                        limit_p = (uint)(period * 1.45);
                        limit_m = (uint)(period / 1.45);
                    }

                    // A record belongs to the closing interval if it is close to the boundary or
                    // follows the held record within limit_p.
                    add = (time < cTime.AddMilliseconds(limit_m) || (lastRow != null && (time - lastRow.Time).TotalMilliseconds < limit_p));
                }

                if (add)
                {
                    // All values are added before any Set, so each result is written from the
                    // complete sum including this row.
                    foreach (AgrProp f in propsA)
                    {
                        f.AddVal(row);
                    }
                    foreach (AgrProp f in propsA)
                    {
                        f.Set(row);
                    }
                    if (roundTime)
                    {
                        // Long records get their own time rounded to the nearest boundary; shorter
                        // ones get the interval end.
                        row.Time = period >= intervalms ? RoundTime(row.Time) : cTime;
                    }
                    lastRow = null;
                }
                else
                {
                    if (lastRow == null)
                    {
                        // The first record past the boundary is held back, since the next record
                        // decides which interval it closes.
                        lastRow = row;
                        foreach (var p in propsA)
                        {
                            p.AddVal(row);
                        }
                        // Nothing is emitted while a record is held.
                        row = null;
                    }
                    else
                    {
                        // The held record is emitted with the accumulated interval, and the
                        // current row starts the next interval and is held in its place.
                        foreach (var f in propsA)
                        {
                            f.Set(lastRow);
                        }
                        if (roundTime)
                        {
                            lastRow.Time = cTime;
                        }
                        foreach (var p in propsA)
                        {
                            p.AddVal(row);
                        }
                        var t = lastRow;
                        lastRow = row;
                        row = t;
                    }
                }
                // The next boundary is always strictly after this record's time, even when the
                // time sits exactly on a boundary.
                cTime = localTime ? new DateTime((time.ToLocalTime().Ticks + interval) / interval * interval).ToUniversalTime() : new DateTime((time.Ticks + interval) / interval * interval);
                return row;
            }
            // Запись заполняем.
            lastRow = row;
            // A record before the boundary only accumulates and becomes the candidate returned by
            // GetLast.
            foreach (AgrProp f in propsA)
            {
                f.AddVal(row);
            }
            return null;
        }
        /// <summary>
        /// Flushes the unfinished interval at the end of input; returns null when nothing is held,
        /// and called again returns null.
        /// </summary>
        public override UniArchiveBase GetLast()
        {
            if (lastRow != null)
            {
                var res = lastRow;
                lastRow = null;
                if (roundTime)
                {
                    res.Time = cTime;
                }
                foreach (var f in propsA)
                {
                    f.Set(res);
                }
                return res;
            }
            return null;
        }
    }
}
