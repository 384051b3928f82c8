/*
 * Packs a day and a month into one ushort, with the month in the high byte and the day in the low
 * byte. The Date property turns the pair back into its next occurrence counted from today.
 */
using System;

namespace QUADETOR.Structures.SMP
{
    public class SmpSdaySet
    {
        public ushort DayMonth;

        public SmpSdaySet(ushort DayMonth)
        {
            this.DayMonth = DayMonth;
        }

        public SmpSdaySet(DateTime Date)
        {
            this.Date = Date;
        }

        public DateTime Date
        {
            get
            {
                // 0x0305 gives month 3 and day 5. If today is already past that day, the year
                // moves forward by one, while a day equal to today stays in the current year.
                // Month 2, day 29 moves on to the next leap year, and an impossible pair such as
                // month 13 yields DateTime.MinValue.
                int Month = this.DayMonth >> 8;
                int Day = this.DayMonth & 0xFF;
                DateTime dt = DateTime.Now;
                int Year = dt.Year;
                if (Month < dt.Month || (Month == dt.Month && Day < dt.Day)) Year++;
                if (Month == 2 && Day == 29)
                {
                    while (!DateTime.IsLeapYear(Year)) Year++;
                }
                try
                {
                    return new DateTime(Year, Month, Day);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            set
            {
                this.DayMonth = (ushort)(value.Month << 8 | value.Day);
            }
        }
 
    }
}
