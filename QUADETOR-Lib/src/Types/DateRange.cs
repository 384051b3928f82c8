/*
 * Holds two timestamps treated as a closed interval, with hull and intersection operators,
 * membership and overlap tests, time-zone conversion, value equality and culture-aware labels.
 * InteliString uses GetTimeFormats to split the culture's full pattern into date and time parts.
 * Most members assume DateMin is not after DateMax, which only the sorting constructor and Sort
 * enforce, since both fields are public and mutable.
 */
using System;

namespace QUADETOR.Types
{
    public class DateRange
    {
        /// <summary>
        /// Used only when InteliString catches a formatting exception.
        /// </summary>
        static protected readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DateRange));

        //constructors
        public DateRange() { }

        public DateRange(DateTime minDate, DateTime maxDate)
        {
            DateMin = minDate;
            DateMax = maxDate;
        }

        public DateRange(DateTime minDate, DateTime maxDate, bool sort)
        {
            DateMin = minDate;
            DateMax = maxDate;
            if (sort) Sort();
        }

        //fields
        public DateTime DateMin;

        //DateMax must be greater or equal to DateMin
        public DateTime DateMax;

        //operators
        public static DateRange operator +(DateRange d1, DateRange d2)
        {
            // A null side acts as identity, and the other operand is returned as the same
            // instance. Otherwise a new hull from the earliest start to the latest end is built,
            // so ranges 1–3 and 5–7 give 1–7, gap included.
            if (d1 == null) return d2;
            if (d2 == null) return d1;
            var r = new DateRange();
            r.DateMin = d1.DateMin < d2.DateMin ? d1.DateMin : d2.DateMin;
            r.DateMax = d1.DateMax > d2.DateMax ? d1.DateMax : d2.DateMax;
            return r;
        }

        public static DateRange operator &(DateRange d1, DateRange d2)
        {
            if (d1 == null || d2 == null) return null;
            // The overlap runs from the later start to the earlier end. Null comes back when
            // either side is null or the overlap is empty or a single instant, so ranges touching
            // at one moment give null here even though Intersects reports true for them.
            var f = d1.DateMin > d2.DateMin ? d1.DateMin : d2.DateMin;
            var t = d1.DateMax < d2.DateMax ? d1.DateMax : d2.DateMax;
            if (f >= t) return null;
            return new DateRange(f, t);
        }

        public bool inRange(DateTime time)
        {
            return time >= DateMin && time <= DateMax;
        }

        public override string ToString()
        {
            // The quoted colons stay literal instead of taking the culture's time separator.
            return DateMin.ToString("dd.MM.yyyy HH':'mm':'ss.fff") + " - " + DateMax.ToString("dd.MM.yyyy HH':'mm':'ss.fff");
        }

        public string ToString(string format, bool ConvertToLocal, string separator = " - ")
        {
            if (ConvertToLocal) return DateMin.ToLocalTime().ToString(format) + separator + DateMax.ToLocalTime().ToString(format);
            return DateMin.ToString(format) + separator + DateMax.ToString(format);
        }

        /// <summary>
        /// Picks the shortest label. When both ends fall exactly on midnight (milliseconds are not
        /// checked), DateMax counts as an exclusive end, so whole days, months or years are named;
        /// otherwise the times are kept. On any exception it logs and falls back to the 'F'
        /// pattern.
        /// </summary>
        public string InteliString(bool ConvertToLocal)
        {
            DateTime from, to;
            if (ConvertToLocal)
            {
                from = DateMin.ToLocalTime();
                to = DateMax.ToLocalTime();
            }
            else
            {
                from = DateMin;
                to = DateMax;
            }
            try
            {
                string full, date_format, time_format;
                GetTimeFormats(out full, out date_format, out time_format);
                if (date_format == null) date_format = "dd.MM.yyyy";
                if (time_format == null) time_format = "HH':'mm':'ss";
                if (from.Second == 0 && from.Minute == 0 && from.Hour == 0 &&
                    to.Second == 0 && to.Minute == 0 && to.Hour == 0)
                {
                    var df = from.Date;
                    var dt = to.Date;
                    if (df == dt) return from.ToString(date_format) + " " + from.ToString(time_format) + " - " + to.ToString(time_format);
                    // Midnight to the next midnight is exactly one day, shown as its date alone.
                    if (df == dt.AddDays(-1)) return from.ToString(date_format); // one day
                    if (df.Day == 1 && dt.Day == 1)                                        // beging of month or day until begining of following month
                    {
                        if (df.Month == 1 && dt.Month == 1)                                       // from beging of year to begining of following year
                        {
                            // df1 is the last year included, so January 1 to January 1 three years
                            // later shows the first and the third year.
                            var df1 = dt.AddYears(-1);
                            return df == df1 ? from.ToString("yyyy") : from.ToString("yyyy") + " - " + df1.ToString("yyyy"); // year
                        }
                        // The last month included is the one before dt. The 1st of March to the
                        // 1st of June shows March and May joined by ' - ', while the 1st of March
                        // to the 1st of April shows March alone.
                        var df2 = dt.AddMonths(-1);
                        return df == df2 ? from.ToString("MMMM yyyy") : from.ToString("MMMM yyyy") + " - " + df2.ToString("MMMM yyyy");    // month
                    }
                    // DateMax is exclusive, so the last day shown is the one before it.
                    return from.ToString(date_format) + " - " + to.AddDays(-1).ToString(date_format); // few days
                }
                if (from.Date == to.Date) return from.ToString(date_format) + " " + from.ToString(time_format) + " - " + to.ToString(time_format);   // one day with all info
                return from.ToString(full) + " - " + to.ToString(full);                   // two dates with all info
            }
            catch (Exception e)
            {
                log.Error(e);
                return from.ToString("F") + " - " + to.ToString("F");
            }
        }

        public static void GetTimeFormats(out string full, out string date, out string time)
        {
            full = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern;
            // fd and ld collect the lowest and highest index of the letters M, d and y; the date
            // part is everything between them, literal text included. The time part is found the
            // same way from h, H, m and s. For "dddd, MMMM d, yyyy h:mm:ss tt" the date is indices
            // 0–17, "dddd, MMMM d, yyyy", and the time is 19–25, "h:mm:ss".
            var fd = int.MaxValue;
            var ld = int.MinValue;
            var pos = full.IndexOf('M');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('M');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            pos = full.IndexOf('d');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('d');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            pos = full.IndexOf('y');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('y');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            date = fd < 0 ? null : full.Substring(fd, ld - fd + 1);

            // Fresh bounds, so the time span is not widened by the date letters.
            fd = int.MaxValue;
            ld = int.MinValue;
            pos = full.IndexOf('h');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('h');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            pos = full.IndexOf('H');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('H');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            pos = full.IndexOf('m');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('m');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            pos = full.IndexOf('s');
            if (pos >= 0)
            {
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
                pos = full.LastIndexOf('s');
                if (pos > ld) ld = pos;
                if (pos < fd) fd = pos;
            }
            time = fd < 0 ? null : full.Substring(fd, ld - fd + 1);
        }

        public void Sort()
        {
            if (DateMin > DateMax)
            {
                var t = DateMin;
                DateMin = DateMax;
                DateMax = t;
            }
        }

        /// <summary>
        /// Inclusive overlap test that compares each endpoint with the other range, so containment
        /// and touching both count. A null range gives false.
        /// </summary>
        public bool Intersects(DateRange range)
        {
            if (range == null) return false;
            return inRange(range.DateMin) || inRange(range.DateMax) ||
                   range.inRange(DateMin) || range.inRange(DateMax);
        }

        public TimeSpan timeSpan
        {
            get { return DateMax - DateMin; }
        }

        /// <summary>
        /// Null, or the full MinValue..MaxValue span, gives null. Otherwise both ends of the given
        /// instance are overwritten via QUADETORTime.QuadetorDateTimeToSqlTime and that same object
        /// is returned, so the caller's range changes.
        /// </summary>
        public static DateRange GetCorrect(DateRange range)
        {
            if (range == null) return null;
            if (range.DateMin == DateTime.MinValue && range.DateMax == DateTime.MaxValue) return null;
            range.DateMin = QUADETORTime.QuadetorDateTimeToSqlTime(range.DateMin);
            range.DateMax = QUADETORTime.QuadetorDateTimeToSqlTime(range.DateMax);
            return range;
        }

        public DateRange ToLocal()
        {
            return new DateRange(DateMin.ToLocalTime(), DateMax.ToLocalTime());
        }

        public DateRange ToUniversal()
        {
            return new DateRange(DateMin.ToUniversalTime(), DateMax.ToUniversalTime());
        }

        /// <summary>
        /// Value equality on both ends. == is not overloaded, so the null tests in + and &amp;
        /// compare references.
        /// </summary>
        public override bool Equals(object obj)
        {
            var r = obj as DateRange;
            if (r == null) return false;
            return (DateMin == r.DateMin && DateMax == r.DateMax);
        }

        public override int GetHashCode()
        {
            // XOR hashes a range and its swapped twin alike, and hashes any range with equal ends
            // to zero.
            return DateMin.GetHashCode() ^ DateMax.GetHashCode();
        }
    }
}
