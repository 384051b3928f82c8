/*
 * Finds records by time in a device's record archive that may wrap around. FindFirst works out the
 * oldest record: index 0 when the archive does not cycle, otherwise a valid record older than Last
 * found after CurRec. For newer firmware, GetRecByTime brackets the target between First and Last
 * and narrows the bracket with interpolation (StepMin, StepMax) and bisection (StepCenter). The
 * bracket uses linear indices, which are turned circular only to read times through GetTimeOfRec.
 * Older firmware uses GetRecByTimeOld, arithmetic from the last record time and the record period.
 */
using System;

namespace ENVIS.Business
{


    public partial class ServiceBll
    {

        public partial class SmyArchiveFinder
        {
            /// <summary>
            /// Mutable on purpose: the step methods move bracket ends in place.
            /// </summary>
            public class RecT
            {
                public DateTime time;
                public int rec;

                public RecT(int rec, DateTime time)
                {
                    this.rec = rec;
                    this.time = time;
                }
            }

            /// <summary>
            /// Needs Last. In a cycling archive it checks CurRec, then up to ten probes starting at
            /// CurRec+1 and 10 apart, restarting at 0 past MaxRec. With MaxRec 100 and CurRec 95,
            /// the probes are 96, 0, 10, ..., 80. The first valid time earlier than Last.time
            /// becomes First; if none qualifies, First is left unchanged.
            /// </summary>
            public void FindFirst()
            {
                if (Last == null) return;
                if (!isCycling)
                {
                    First = new RecT(0, GetTimeOfRec(0));
                    return;
                }
                DateTime t = Last.time;

                Result = new RecT(CurRec, GetTimeOfRec(CurRec));
                if (Result.time != QUADETOR.Types.QUADETORTime.QuadetorInvalidTime && Result.time < t)
                {
                    First = new RecT(Result.rec, Result.time);
                    Result = null;
                    return;
                }

                int i = CurRec + 1;
                if (i >= MaxRec) i = 0;
                for (int j = 0; j < 10; j++)
                {
                    Result = new RecT(i, GetTimeOfRec(i));
                    if (Result.time != QUADETOR.Types.QUADETORTime.QuadetorInvalidTime && Result.time < t)
                    {
                        First = new RecT(Result.rec, Result.time);
                        Result = null;
                        return;
                    }
                    i += 10;
                    if (i >= MaxRec) i = 0;
                }
            }

            /// <summary>
            /// Predicts the index from min by elapsed seconds divided by RecorPeriod. For min
            /// record 100 at 10:00:00, a period of 60 s and t 10:05:00, it tries 105. If that lies
            /// past max, it falls back to the bracket's average spacing. A hit within 1 s collapses
            /// both ends onto that record. Otherwise the sample replaces max or min only when it
            /// lies strictly inside the bracket.
            /// </summary>
            public void StepMin(RecT min, RecT max, DateTime t)
            {
                if (min.rec == max.rec) return;
                if (min.time == max.time) return;
                int rec = (int)Math.Round(t.Subtract(min.time).TotalSeconds / this.RecorPeriod);
                int datarecTime = (int)Math.Round(max.time.Subtract(min.time).TotalSeconds / (max.rec - min.rec));
                int i = min.rec + rec;
                if (i > max.rec)
                    i = (int)(min.rec + (t.Subtract(min.time).TotalSeconds / datarecTime));
                if (i > max.rec) return;

                // Bracket indices are linear; they become circular only for the read and are
                // turned back afterwards.
                i = ToCircular(i);
                DateTime time1 = GetTimeOfRec(i);
                i = ToLinear(i);
                if (Math.Abs((time1 - t).TotalSeconds) < 1)
                {
                    max.rec = i;
                    max.time = time1;
                    min.rec = i;
                    min.time = time1;
                    return;
                }

                if (time1 >= max.time) return;
                if (time1 <= min.time) return;
                if (time1 >= t)
                {
                    max.rec = i;
                    max.time = time1;
                }

                if (time1 <= t)
                {
                    min.rec = i;
                    min.time = time1;
                }

            }
            /// <summary>
            /// Mirror of StepMin: estimates backwards from max by the seconds between t and
            /// max.time.
            /// </summary>
            public void StepMax(RecT min, RecT max, DateTime t)
            {
                if (min.rec == max.rec) return;
                if (min.time == max.time) return;
                int rec = (int)Math.Round(max.time.Subtract(t).TotalSeconds / this.RecorPeriod);
                int datarecTime = (int)Math.Round(max.time.Subtract(min.time).TotalSeconds / (max.rec - min.rec));
                int i = max.rec - rec;
                if (i < min.rec)
                    i = (int)(max.rec - (max.time.Subtract(t).TotalSeconds / datarecTime));
                if (i < min.rec) return;

                i = ToCircular(i);
                DateTime time1 = GetTimeOfRec(i);
                i = ToLinear(i);
                if (Math.Abs((time1 - t).TotalSeconds) < 1)
                {
                    max.rec = i;
                    max.time = time1;
                    min.rec = i;
                    min.time = time1;
                    return;
                }

                if (time1 >= max.time) return;
                if (time1 <= min.time) return;
                if (time1 >= t)
                {
                    max.rec = i;
                    max.time = time1;
                }

                if (time1 <= t)
                {
                    min.rec = i;
                    min.time = time1;
                }
            }
            /// <summary>
            /// Plain bisection; it still narrows the bracket when the interpolated guesses land
            /// outside it.
            /// </summary>
            public void StepCenter(RecT min, RecT max, DateTime t)
            {
                if (min.rec == max.rec) return;
                if (min.time == max.time) return;
                int i = (max.rec + min.rec) / 2;
                i = ToCircular(i);
                DateTime time1 = GetTimeOfRec(i);
                i = ToLinear(i);
                if (Math.Abs((time1 - t).TotalSeconds) < 1)
                {
                    max.rec = i;
                    max.time = time1;
                    min.rec = i;
                    min.time = time1;
                    return;
                }

                if (time1 >= max.time) return;
                if (time1 <= min.time) return;
                if (time1 >= t)
                {
                    max.rec = i;
                    max.time = time1;
                }

                if (time1 <= t)
                {
                    min.rec = i;
                    min.time = time1;
                }

            }

            /// <summary>
            /// Rounds time up to a multiple of the period, counts whole periods back from
            /// status.LastRecTime, and steps that many plus one back from CurRec. With a 10 s
            /// period, LastRecTime 12:00:00 and time 11:59:35: rounded 11:59:40, 20 s, so CurRec-3.
            /// In a cycling archive a negative index wraps by MaxRec; if it then lands at or before
            /// CurRec, CurRec+1 is used, or 0 when that reaches MaxRec. A non-cycling archive
            /// clamps to 0.
            /// </summary>
            public int GetRecByTimeOld(DateTime time)
            {
                long periodTicks = RecorPeriod * 10000000L;
                time = new DateTime(((time.Ticks + periodTicks - 1) / periodTicks) * periodTicks);
                TimeSpan ts = this.status.LastRecTime - time;
                int iDif = (int)((float)ts.TotalSeconds / RecorPeriod);
                int irec;
                if (iDif <= 0) irec = CurRec;
                else irec = CurRec - iDif - 1;
                if (this.isCycling)
                {
                    if (irec < 0)
                    {
                        irec += MaxRec;
                        if (irec <= CurRec)
                        {
                            irec = CurRec + 1;
                            if (irec >= MaxRec) irec = 0;
                        }
                    }
                    return irec;
                }
                if (irec < 0) irec = 0;
                return irec;
            }
            /// <summary>
            /// Times before First return First and times after Last return Last; with no First it
            /// returns 0. Otherwise it runs up to ten rounds of the three steps, then reads the
            /// bracket's midpoint. That record is returned when its time is valid, otherwise
            /// First's record. Result also holds the matched time.
            /// </summary>
            public int GetRecByTime(DateTime t)
            {
                if (!newFW)
                    return GetRecByTimeOld(t);
                Result = new RecT(0, DateTime.Now);
                if (First == null) return 0;
                RecT min = new RecT(this.First.rec, this.First.time);
                RecT max = new RecT(this.Last.rec, this.Last.time);
                if (t <= min.time)
                {
                    Result.rec = min.rec;
                    Result.time = min.time;
                    return Result.rec;
                }

                if (t >= max.time)
                {
                    Result.rec = max.rec;
                    Result.time = max.time;
                    return Result.rec;
                }
                Result.rec = min.rec;
                Result.time = min.time;
                max.rec = ToLinear(max.rec);
                min.rec = ToLinear(min.rec);

                for (int i = 0; i < 10; i++)
                {
                    StepMin(min, max, t);
                    StepMax(min, max, t);
                    StepCenter(min, max, t);
                    if (min.rec == max.rec || min.time == max.time) break;
                }

                // The midpoint of linear indices is made circular again before reading, so it
                // names a real record.
                int irec = ToCircular((min.rec + max.rec) / 2);
                RecT hand = new RecT(irec, GetTimeOfRec(irec));
                if (hand.time != QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
                {
                    Result.rec = hand.rec;
                    Result.time = hand.time;
                }
                return Result.rec;
            }


        }
    }
}
