/*
 * Converts between DateTime and several binary time layouts: a 4- or 5-byte packed form, six BCD
 * bytes, seconds or milliseconds since 2000-01-01, and Unix seconds, plus week-start helpers. The
 * static TimeZoneOffset is shared by all of them. It is one hour until SetTimeZoneOffset replaces
 * it, and it is added when the BCD and archive forms are written and subtracted when they are
 * read. The device side therefore keeps a fixed offset with no daylight shift. Failed or
 * out-of-range conversions are logged and mapped to QuadetorInvalidTime, DateTime.MinValue or a
 * max-value sentinel rather than thrown.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using log4net;

namespace QUADETOR.Types
{
    public class QUADETORTime
    {

        /// <summary>
        /// Ошибочное время (наибольшее меньшее 1 января 2000 г.).
        /// </summary>
        public static readonly DateTime QuadetorInvalidTime = new DateTime(
                                                                       2000, 1,
                                                                       1, 0, 0,
                                                                       0)
                                                         -
                                                         new TimeSpan(0, 0, 1);

        /// <summary>
        /// Only dates before 1800-01-01, such as DateTime.MinValue, are raised to that date;
        /// QuadetorInvalidTime, being later, passes through unchanged.
        /// </summary>
        public static DateTime QuadetorDateTimeToSqlTime(DateTime value)
        {
            DateTime SqlServerLowDate = new DateTime(1800, 1, 1);
            if (value < SqlServerLowDate)
                return SqlServerLowDate;
            return value;
        }

        protected static readonly ILog Log = LogManager.GetLogger(
            typeof(QUADETORTime));

        /// <summary>
        /// Offset between UTC and the device-side local time. It is overwritten process-wide by
        /// SetTimeZoneOffset, so every conversion below uses the last value set.
        /// </summary>
        public static TimeSpan TimeZoneOffset = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Byte 0 holds the day in bits 0-4 and minute bits 4-6 in bits 5-7. Byte 1 holds the month
        /// in bits 0-3 and minute bits 0-3 in bits 4-7. Byte 2 is year minus 2000 and byte 3 is the
        /// hour, while the seconds come separately. All four bytes 0xFF is the invalid marker.
        /// </summary>
        public static DateTime packedTimeToDateTime(byte[] TPTime, byte second)
        {
            if (TPTime[0] == 0xff && TPTime[1] == 0xff && TPTime[2] == 0xff &&
                TPTime[3] == 0xff)
            {
                return QuadetorInvalidTime;
            }

            int year = TPTime[2] + 2000;
            int month = TPTime[1] & 0x0F;
            int date = TPTime[0] & 0x1F;
            int hour = TPTime[3];
            // Example: byte 0 = 0x4F and byte 1 = 0xD7 give minute (0x40>>1)+0xD = 32+13 = 45,
            // with day 15 and month 7.
            int minute = ((TPTime[0] & 0xE0) >> 1) + ((TPTime[1] & 0xF0) >> 4);
            int sec = second;
            // Zero month or day cannot form a date.
            if (month == 0 || date == 0)
            {
                return QuadetorInvalidTime;
            }

            // Other impossible fields, such as hour 24 or day 31 in a 30-day month, make the
            // constructor throw; they are logged and the invalid time is returned.
            try
            {
                return new DateTime(year, month, date, hour, minute, sec);
            }
            catch (Exception e)
            {
                Log.Error(
                    "Time conversion error", e);
                return QuadetorInvalidTime;
            }
        }

        /// <summary>
        /// Inverse of packedTimeToDateTime. The byte casts keep the low 8 bits, so minute 45 in
        /// month 7 gives (45&lt;&lt;4)+7 = 727, stored as 0xD7, and ((45&amp;0xF0)&lt;&lt;1)+15 =
        /// 79 = 0x4F for day 15. The year byte holds year minus 2000, so only 2000 to 2255 encode
        /// as themselves.
        /// </summary>
        public static byte[] dateTimeToPackedTime(DateTime time, bool withSeconds)
        {
            if (time == QuadetorInvalidTime)
            {
                // Only the exact invalid marker maps to the all-0xFF pattern, and that pattern is
                // four bytes even when seconds were requested.
                return new byte[] {0xff, 0xff, 0xff, 0xff};
            }

            if (withSeconds)
            {
                // The five-byte form appends the seconds as byte 4; its first four bytes match the
                // four-byte branch.
                byte[] TPTime = new byte[5];
                TPTime[2] = (byte) (time.Year - 2000); /* year */
                TPTime[1] = (byte) ((time.Minute << 4) + time.Month);
                TPTime[0] = (byte) (((time.Minute & 0xF0) << 1) + time.Day);
                TPTime[3] = (byte) time.Hour;
                TPTime[4] = (byte) time.Second;
                return TPTime;
            }

            {
                byte[] TPTime = new byte[4];
                TPTime[2] = (byte) (time.Year - 2000); /* year */
                TPTime[1] = (byte) ((time.Minute << 4) + time.Month);
                TPTime[0] = (byte) (((time.Minute & 0xF0) << 1) + time.Day);
                TPTime[3] = (byte) time.Hour;
                return TPTime;
            }
        }

        /// <summary>
        /// Milliseconds since 2000-01-01; earlier times return UInt64.MaxValue, and
        /// milisecondsToTime maps that value back to QuadetorInvalidTime.
        /// </summary>
        public static ulong timeToMiliseconds(DateTime time)
        {
            DateTime origin = new DateTime(2000, 1, 1, 0, 0, 0);
            TimeSpan span = new TimeSpan();
            if (time.Ticks >= origin.Ticks)
            {
                span = time - origin;
                // The cast drops any fraction of a millisecond.
                return (ulong) span.TotalMilliseconds;
            }
            return UInt64.MaxValue;
        }

        public static DateTime milisecondsToTime(ulong miliseconds)
        {
            // UInt64.MaxValue is the sentinel that timeToMiliseconds produces for times before
            // 2000.
            if (miliseconds ==
                UInt64.MaxValue)
                return QuadetorInvalidTime;
            try
            {
                DateTime origin = new DateTime(2000, 1, 1, 0, 0, 0);
                // One millisecond is 10,000 ticks, so 86,400,000 ms lands exactly one day after
                // the origin. Products that wrap negative or pass DateTime.MaxValue fall back to
                // the invalid time.
                long longtime = (long) miliseconds*10000;
                longtime += origin.Ticks;
                return (longtime >= 0 && longtime < DateTime.MaxValue.Ticks)
                           ? new DateTime(longtime)
                           : QuadetorInvalidTime;
            }
            catch (Exception e)
            {
                Log.Error("Invalid time value " + miliseconds);
                Log.Debug(e.Message, e);
                return QuadetorInvalidTime;
            }
        }

        /// <summary>
        /// Reads six BCD bytes (year minus 2000, month, day, hour, minute, second) as device-side
        /// local time and subtracts TimeZoneOffset to get UTC. All-zero fields mean no time and
        /// give DateTime.MinValue. So does any field that cannot form a date, or an array shorter
        /// than six bytes.
        /// </summary>
        public static DateTime SMYZtimeToDateTime(byte[] SMYZtime)
        {
            try
            {
                DateTime convertedToDateTime;
                int year = ByteArray.BCDToDec(SMYZtime[0]) + 2000;

                int month = ByteArray.BCDToDec(SMYZtime[1]);
                int day = ByteArray.BCDToDec(SMYZtime[2]);
                int hour = ByteArray.BCDToDec(SMYZtime[3]);
                int minutes = ByteArray.BCDToDec(SMYZtime[4]);
                int seconds = ByteArray.BCDToDec(SMYZtime[5]);
                if (year == 2000 && month == 0 && day == 0 &&
                    hour == 0 && minutes == 0 && seconds == 0)
                {
                    convertedToDateTime = DateTime.MinValue;
                }
                else
                {
                    // With the default one-hour offset, hour 11 in the bytes becomes hour 10 UTC;
                    // the Utc kind is set before the shift.
                    convertedToDateTime =
                        new DateTime(year, month, day, hour, minutes, seconds,
                                     DateTimeKind.Utc).Subtract(TimeZoneOffset);
                }

                return convertedToDateTime;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Log.Error(ex.Message);
                return DateTime.MinValue;
            }
            catch (Exception ex)
            {
                Log.Error("Unexpected exception", ex);
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Takes the machine zone's UTC offset one day after daylight saving ended in 2000, which
        /// is the standard-time offset. Later conversions therefore never include a daylight shift.
        /// On failure the previous offset stays in place.
        /// </summary>
        public static void SetTimeZoneOffset()
        {
            try
            {
                DateTime day =
                    TimeZone.CurrentTimeZone.GetDaylightChanges(2000).End.
                        AddDays(1);
                TimeZoneOffset = TimeZone.CurrentTimeZone.GetUtcOffset(day);
            }
            catch (Exception ex)
            {
                Log.Error("Can't set TimeZone Offset",
                          ex);
            }
        }

        /// <summary>
        /// Both directions apply the same fixed offset whatever the date, so they are exact
        /// inverses of each other.
        /// </summary>
        public static DateTime WinterToUTC(DateTime time)
        {
            return time.Subtract(TimeZoneOffset);
        }

        public static DateTime UTCToWinter(DateTime time)
        {
            return time.Add(TimeZoneOffset);
        }

        public static byte[] dateTimeToSMYZtime(DateTime time)
        {
            // Years outside 1999-2100 are rejected before the offset is added. After adding it,
            // the year must fit two BCD digits (2000-2099). Rejected times become six zero bytes,
            // which SMYZtimeToDateTime reads back as DateTime.MinValue.
            if (time.Year < 1999 || time.Year > 2100)
                return new byte[] {0, 0, 0, 0, 0, 0};

            time = time.Add(TimeZoneOffset);
            if (time.Year < 2000 || time.Year > 2099)
                return new byte[] {0, 0, 0, 0, 0, 0};

            byte[] ZtimeDate = new byte[6];
            ZtimeDate[0] = ByteArray.decToBCD(time.Year - 2000);
            ZtimeDate[1] = ByteArray.decToBCD(time.Month);
            ZtimeDate[2] = ByteArray.decToBCD(time.Day);
            ZtimeDate[3] = ByteArray.decToBCD(time.Hour);
            ZtimeDate[4] = ByteArray.decToBCD(time.Minute);
            ZtimeDate[5] = ByteArray.decToBCD(time.Second);
            return ZtimeDate;
        }

        /// <summary>
        /// Returns midnight of the first day of the week containing time, using the current
        /// culture's FirstDayOfWeek. Example: a Wednesday (3) with Monday (1) first gives (3+7-1)%7
        /// = 2, so two days are subtracted. Dates within the first week after DateTime.MinValue are
        /// returned unshifted, so AddDays cannot go below MinValue.
        /// </summary>
        public static DateTime GetStartOfWeek(DateTime time)
        {
            time = time.Date;
            int temp;
            int dayOfWeek = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            if (((time - DateTime.MinValue).TotalDays >= 7)) 
                temp = (((int)time.DayOfWeek) + 7 - dayOfWeek) % 7; 
            else 
                temp = 0; 
            return time.AddDays(-temp);
        }
        /// <summary>
        /// This value is captured once when the type is initialised, so GetStartOfWeek2 keeps the
        /// culture of that moment, while GetStartOfWeek reads the culture on every call. For Monday
        /// it is 6, and a Wednesday gives (3+6)%7 = 2, the same result as above.
        /// </summary>
        public static int sow = 7 - (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

        public static DateTime GetStartOfWeek2(DateTime time)
        {
            time = time.Date;
            int temp;
            if (((time - DateTime.MinValue).TotalDays >= 7)) temp = (((int)time.DayOfWeek) + sow) % 7;
            else temp = 0;
            return time.AddDays(-temp);
        }



        #region SKO3

        
        #region Odinary
        /// <summary>
        /// Tick count of 2000-01-01, the zero point of the archive time in whole seconds.
        /// </summary>
        static long y2k = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
        
        /// <summary>
        /// The value counts seconds since 2000 in device-side local time. For example, 86,400 is
        /// midnight one day after the origin, which becomes 23:00 UTC on the origin day with the
        /// one-hour offset. The uint is widened to long before it is multiplied by 10,000,000 ticks
        /// per second, so the product cannot overflow.
        /// </summary>
        public static DateTime GetSMYArchiveTime(uint val)
        {
            DateTime ArchiveDate = new DateTime(y2k + val * 10000000L);
            return ArchiveDate.Subtract(TimeZoneOffset);
        }

        /// <summary>
        /// Inverse of the method above: adds the offset and truncates to whole seconds. It returns
        /// UInt32.MaxValue for times before 2000, for counts too large for uint, and when the
        /// addition throws.
        /// </summary>
        public static uint GetSMYArchiveTime(DateTime time)
        {
            try
            {
                long val = time.Add(TimeZoneOffset).Ticks;
                if (val < y2k)
                {
                    Log.Error("Invalid SMY time value " + time);
                    return UInt32.MaxValue;
                }
                val = (val - y2k)/10000000;
                return (val >= UInt32.MaxValue) ? UInt32.MaxValue : (uint) val;
            }
            catch (Exception e)
            {
                Log.Error("Invalid SMY time value " + time);
                Log.Debug(e.Message, e);
                return UInt32.MaxValue;
            }
        }
        #endregion

        #region UNIX time
        private static DateTime epoch=new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        
        /// <summary>
        /// Seconds are counted from 1970-01-01 UTC, and the result keeps the Utc kind.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            return epoch.AddSeconds(unixTime);
        }

        public static long ToUnixTime(DateTime date)
        {
            // The subtraction ignores the Kind of date, so a local time is counted as if it were
            // UTC. Convert.ToInt64 rounds fractional seconds to the nearest whole number, with
            // ties going to the even value.
            return Convert.ToInt64((date - epoch).TotalSeconds);
        }
        #endregion
        #endregion
    }
}
