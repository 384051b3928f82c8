/*
 * Tracks the current report interval [StartInterval, EndInterval] and decides when a sample time
 * has moved into a new interval. IsNext is called for each sample with the previous sample time
 * and the sampling period in milliseconds. It moves the bounds only once time passes EndInterval,
 * with a tolerance so that samples just past the boundary still count toward the old interval.
 * UniCfgRec simply pairs a UniConfig with a measurement record.
 */
using System;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    public class ReportDivision
    {
        ReportInterval interval;
        public readonly bool byUTC;
        public DateTime StartInterval, EndInterval;

        public ReportDivision(ReportInterval interval)
        {
            this.interval = interval;
            ReportIntervalEnum val = interval.Value;
            // Day, Week and Month intervals are computed in UTC; all others are computed in local
            // time.
            byUTC = val==ReportIntervalEnum.Day || val == ReportIntervalEnum.Month || val == ReportIntervalEnum.Week || val == ReportIntervalEnum.Month;
        }

        public bool IsNext(DateTime time, DateTime prevTime, uint period)
        {
            if (time > EndInterval)
            {
                double delta = (time - EndInterval).TotalMilliseconds;
                // A sample at least 290 ms past the end is shifted back 290 ms before the new
                // start is computed.
                if (period >= 400)
                {
                    if (delta >= 290)
                        time = time.AddMilliseconds(-290);
                    else if (prevTime < EndInterval)
                        return false;
                }
                else {
                    // Below 200 ms both values scale with the period; for example, 100 ms gives a
                    // shift of 145 and an offs of about 69.
                    float offs = 139, shift = 290;
                    if (period < 200)
                    {
                        shift = period * 1.45f;
                        offs = period / 1.45f;
                    }
                    if (delta >= shift)
                        time = time.AddMilliseconds(-offs - 1);
                    else if (prevTime < EndInterval)
                    {
                        // A sample this close to the boundary still belongs to the old interval.
                        if (delta <= offs || (time-prevTime).TotalMilliseconds < shift)
                            return false;
                    }
                }
                if (byUTC)
                {
                    StartInterval = interval.GetStartOfInterval(time);
                    interval.AddInterval(StartInterval, ref EndInterval);
                }
                else
                {
                    StartInterval = interval.GetStartOfInterval(time.ToLocalTime());
                    interval.AddInterval(StartInterval, ref EndInterval);
                    // Both local bounds are converted back to UTC for later comparisons.
                    StartInterval = StartInterval.ToUniversalTime();
                    EndInterval = EndInterval.ToUniversalTime();
                }
                return true;
            }
            // EndInterval starts as DateTime.MinValue, so the first later sample opens an
            // interval.
            return false;
        }
    }

    public class UniCfgRec
    {
        public UniConfig cfg;
        public SmpMeasNameDB rec;

        public UniCfgRec(UniConfig cfg, SmpMeasNameDB rec)
        {
            this.cfg = cfg;
            this.rec = rec;
        }
    }
}
