/*
 * Models report time intervals (hours, days, weeks, months, quarters, years and fixed multi-minute
 * or multi-hour steps) and the date arithmetic and text built on them. A ReportInterval wraps one
 * ReportIntervalEnum value, and every instance method switches on that value. GetStartOfInterval
 * snaps a time down to an interval boundary, and AddInterval, SubInterval and AddIntervals step
 * from it. GetIntervals combines these to count how many intervals cover a range. The static
 * GetInflectedString overloads turn counts or millisecond spans into text with a singular form and
 * two plural forms from Translate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ENVIS.Model.Resources;

namespace ENVIS.Model
{
	/// <summary>
	/// Byte-backed list of interval kinds; the members from _1Min to Months are aliases that share
	/// the number of an earlier member, so casting, switching or GetByValue treats each alias
	/// exactly like the member it equals.
	/// </summary>
	public enum ReportIntervalEnum : byte
	{
		Second,
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Quarter,
		Year,
		AllData,
		Custom,
		Hour6,
		Minute6,
		Minute15,
		Hour2,
		Hour4, 
		Hour8,
		Month2,
		Month6,
		Year2,
		Year5,
		Year10,
		Year25,
		Minute5,
		Minute30,
		EXPORTED,
		CONFIGHT,
		_10Min,
		DayNT,
		DayVT,
		klic24,
		Min,
		Max,
		Min240,
		Min480,
		Min960,
		Minvl60,
		TenDays,
		TwoWeek,
		OwnRange,
		ContTab,
		ContGraf,
		ALL,
		Cumulative,
		minut,
		Whole,
		Total,
		_1Min = Minute,
		_15Min = Minute15,
		_1Hour = Hour,
		Hours = Hour,
		_2Hour = Hour2,
		_4Hour = Hour4,
		_6Hour = Hour6,
		_8Hour = Hour8,
		Days = Day,
		Months = Month
	}
	/// <summary>
	/// Wraps one ReportIntervalEnum value; the private constructor means code elsewhere gets
	/// instances only from the static fields below, usually through GetByValue.
	/// </summary>
	public class ReportInterval
	{
		public static readonly ReportInterval Hour = new ReportInterval(ReportIntervalEnum.Hour);
		public static readonly ReportInterval Day = new ReportInterval(ReportIntervalEnum.Day);
		public static readonly ReportInterval Week = new ReportInterval(ReportIntervalEnum.Week);
		public static readonly ReportInterval Month = new ReportInterval(ReportIntervalEnum.Month);
		public static readonly ReportInterval Quarter = new ReportInterval(ReportIntervalEnum.Quarter);
		public static readonly ReportInterval Year = new ReportInterval(ReportIntervalEnum.Year);
		public static readonly ReportInterval AllData = new ReportInterval(ReportIntervalEnum.AllData);
		public static readonly ReportInterval Custom = new ReportInterval(ReportIntervalEnum.Custom);
		public static readonly ReportInterval Hours6 = new ReportInterval(ReportIntervalEnum.Hour6);
		public static readonly ReportInterval Minute6 = new ReportInterval(ReportIntervalEnum.Minute6);
		public static readonly ReportInterval Minute15 = new ReportInterval(ReportIntervalEnum.Minute15);
		public static readonly ReportInterval Minute = new ReportInterval(ReportIntervalEnum.Minute);
		public static readonly ReportInterval Hours2 = new ReportInterval(ReportIntervalEnum.Hour2);
		public static readonly ReportInterval Hours4 = new ReportInterval(ReportIntervalEnum.Hour4);
		public static readonly ReportInterval Hours8 = new ReportInterval(ReportIntervalEnum.Hour8);

		/// <summary>
		/// The interval kind that every switch in this class dispatches on; values not listed in a
		/// switch fall through to that method's default result.
		/// </summary>
		public ReportIntervalEnum Value;

		private ReportInterval(ReportIntervalEnum Value)
		{
			this.Value = Value;
		}

		/// <summary>
		/// Returns a localized label; multi-unit kinds join a number and a plural form (Hour2 gives
		/// "2 " plus Translate.Hours2), and any kind without a case, such as Second or Week of
		/// another alias group, gives "- -".
		/// </summary>
		public override string ToString()
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour: return Translate.Hour;
				case ReportIntervalEnum.Day: return Translate.Day;
				case ReportIntervalEnum.Week: return Translate.Week; 
				case ReportIntervalEnum.Month: return Translate.Month;
				case ReportIntervalEnum.Quarter: return Translate.Quarter;
				case ReportIntervalEnum.Year: return Translate.Year;
				case ReportIntervalEnum.AllData: return Translate.AllData;
				case ReportIntervalEnum.Custom: return Translate.Custom;
				case ReportIntervalEnum.Hour6: return "6 " + Translate.Hours5;
				case ReportIntervalEnum.Minute6: return "6 " + Translate.Minutes5;
				case ReportIntervalEnum.Minute15: return "15 " + Translate.Minutes5;
				case ReportIntervalEnum.Minute: return Translate.Minute;
				case ReportIntervalEnum.Hour2: return "2 " + Translate.Hours2;
				case ReportIntervalEnum.Hour4: return "4 " + Translate.Hours2;
				case ReportIntervalEnum.Hour8: return "8 " + Translate.Hours5;
			}
			return "- -";
		}

		/// <summary>
		/// Truncates the time to the boundary of its interval and keeps its DateTimeKind; kinds
		/// without a case, including Second, AllData and Custom, return the time unchanged.
		/// </summary>
		public DateTime GetStartOfInterval(DateTime time)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, time.Kind);
				case ReportIntervalEnum.Day:
					return new DateTime(time.Year, time.Month, time.Day, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Week:
					// Week boundaries come from QUADETORTime.GetStartOfWeek rather than from the
					// fields of the time.
					return QUADETOR.Types.QUADETORTime.GetStartOfWeek(time);
				case ReportIntervalEnum.Month:
					return new DateTime(time.Year, time.Month, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Quarter:
					// Integer division snaps the month to the first month of its quarter: month 8
					// gives (7 / 3) * 3 + 1 = 7.
					return new DateTime(time.Year, ((time.Month - 1) / 3 * 3) + 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Year:
					return new DateTime(time.Year, 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour6:
					// Hour 14 gives 14 / 6 * 6 = 12, so blocks begin at 0, 6, 12 and 18.
					return new DateTime(time.Year, time.Month, time.Day, time.Hour / 6 * 6, 0, 0, time.Kind);
				case ReportIntervalEnum.Minute6:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / 6 * 6, 0, time.Kind);
				case ReportIntervalEnum.Minute15:
					// Minute 37 gives 37 / 15 * 15 = 30.
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / 15 * 15, 0, time.Kind);
				case ReportIntervalEnum.Minute:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, time.Kind);
				case ReportIntervalEnum.Hour2:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour / 2 * 2, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour4:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour / 4 * 4, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour8:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour / 8 * 8, 0, 0, time.Kind);
			}
			return time;
		}

		/// <summary>
		/// Sets eTime to sTime plus one interval. For Second, AllData and Custom, eTime keeps the
		/// value the caller passed in, because no case assigns it: callers seed it with the range's
		/// end (AllData is one interval up to there) and do not step on it.
		/// </summary>
		public void AddInterval(DateTime sTime, ref DateTime eTime)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour:
					eTime = sTime.AddHours(1);
					break;
				case ReportIntervalEnum.Day:
					eTime = sTime.AddDays(1);
					break;
				case ReportIntervalEnum.Week:
					eTime = sTime.AddDays(7);
					break;
				case ReportIntervalEnum.Month:
					// AddMonths clamps the day to the month's length, so stepping one month at a
					// time from a day-31 start can drift earlier; starts from GetStartOfInterval
					// are on day 1 and avoid this.
					eTime = sTime.AddMonths(1);
					break;
				case ReportIntervalEnum.Quarter:
					eTime = sTime.AddMonths(3);
					break;
				case ReportIntervalEnum.Year:
					eTime = sTime.AddYears(1);
					break;
				case ReportIntervalEnum.Hour6:
					eTime = sTime.AddHours(6);
					break;
				case ReportIntervalEnum.Minute6:
					eTime = sTime.AddMinutes(6);
					break;
				case ReportIntervalEnum.Minute15:
					eTime = sTime.AddMinutes(15);
					break;
				case ReportIntervalEnum.Minute:
					eTime = sTime.AddMinutes(1);
					break;
				case ReportIntervalEnum.Hour2:
					eTime = sTime.AddHours(2);
					break;
				case ReportIntervalEnum.Hour4:
					eTime = sTime.AddHours(4);
					break;
				case ReportIntervalEnum.Hour8:
					eTime = sTime.AddHours(8);
					break;
			}
		}

		/// <summary>
		/// Sets eTime to one interval before sTime; as in AddInterval, kinds without a case leave
		/// eTime as the caller passed it.
		/// </summary>
		public void SubInterval(DateTime sTime, ref DateTime eTime)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour:
					eTime = sTime.AddHours(-1);
					break;
				case ReportIntervalEnum.Day:
					eTime = sTime.AddDays(-1);
					break;
				case ReportIntervalEnum.Week:
					eTime = sTime.AddDays(-7);
					break;
				case ReportIntervalEnum.Month:
					eTime = sTime.AddMonths(-1);
					break;
				case ReportIntervalEnum.Quarter:
					eTime = sTime.AddMonths(-3);
					break;
				case ReportIntervalEnum.Year:
					eTime = sTime.AddYears(-1);
					break;
				case ReportIntervalEnum.Hour6:
					eTime = sTime.AddHours(-6);
					break;
				case ReportIntervalEnum.Minute6:
					eTime = sTime.AddMinutes(-6);
					break;
				case ReportIntervalEnum.Minute15:
					eTime = sTime.AddMinutes(-15);
					break;
				case ReportIntervalEnum.Minute:
					eTime = sTime.AddMinutes(-1);
					break;
				case ReportIntervalEnum.Hour2:
					eTime = sTime.AddHours(-2);
					break;
				case ReportIntervalEnum.Hour4:
					eTime = sTime.AddHours(-4);
					break;
				case ReportIntervalEnum.Hour8:
					eTime = sTime.AddHours(-8);
					break;
			}
		}

		/// <summary>
		/// Steps cnt intervals in one call (a negative cnt steps back), which can differ from cnt
		/// calls of AddInterval for months: from a day-31 start, two single steps give day 28 of
		/// the third month, while AddIntervals with 2 keeps day 31.
		/// </summary>
		public void AddIntervals(DateTime sTime, ref DateTime eTime, int cnt)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour:
					eTime = sTime.AddHours(cnt);
					break;
				case ReportIntervalEnum.Day:
					eTime = sTime.AddDays(cnt);
					break;
				case ReportIntervalEnum.Week:
					eTime = sTime.AddDays(cnt * 7);
					break;
				case ReportIntervalEnum.Month:
					eTime = sTime.AddMonths(cnt);
					break;
				case ReportIntervalEnum.Quarter:
					eTime = sTime.AddMonths(cnt * 3);
					break;
				case ReportIntervalEnum.Year:
					eTime = sTime.AddYears(cnt);
					break;
				case ReportIntervalEnum.Hour6:
					eTime = sTime.AddHours(cnt * 6);
					break;
				case ReportIntervalEnum.Minute6:
					eTime = sTime.AddMinutes(cnt * 6);
					break;
				case ReportIntervalEnum.Minute15:
					eTime = sTime.AddMinutes(cnt * 15);
					break;
				case ReportIntervalEnum.Minute:
					eTime = sTime.AddMinutes(cnt);
					break;
				case ReportIntervalEnum.Hour2:
					eTime = sTime.AddHours(cnt * 2);
					break;
				case ReportIntervalEnum.Hour4:
					eTime = sTime.AddHours(cnt * 4);
					break;
				case ReportIntervalEnum.Hour8:
					eTime = sTime.AddHours(cnt * 8);
					break;
			}
		}

		/// <summary>
		/// Maps an enum value to its shared static instance; aliases resolve through their shared
		/// value, and anything unlisted, including Second, AllData and Minute5, gives AllData.
		/// </summary>
		public static ReportInterval GetByValue(ReportIntervalEnum Value)
		{
			switch (Value)
			{
				case ReportIntervalEnum.Hour: return ReportInterval.Hour;
				case ReportIntervalEnum.Day: return ReportInterval.Day;
				case ReportIntervalEnum.Week: return ReportInterval.Week;
				case ReportIntervalEnum.Month: return ReportInterval.Month;
				case ReportIntervalEnum.Quarter: return ReportInterval.Quarter;
				case ReportIntervalEnum.Year: return ReportInterval.Year;
				case ReportIntervalEnum.Custom: return ReportInterval.Custom;
				case ReportIntervalEnum.Hour6: return Hours6;
				case ReportIntervalEnum.Minute6: return Minute6;
				case ReportIntervalEnum.Minute15: return Minute15;
				case ReportIntervalEnum.Minute: return Minute;
				case ReportIntervalEnum.Hour2: return Hours2;
				case ReportIntervalEnum.Hour4: return Hours4;
				case ReportIntervalEnum.Hour8: return Hours8;
				default: return ReportInterval.AllData;
			}
		}

		/// <summary>
		/// Formats a time as a label for one interval of this kind using the current culture; kinds
		/// without a case use the full date-time pattern "F".
		/// </summary>
		public string TimeToString(DateTime time)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Day: return time.ToString("dd.MMMM yyyy");
				case ReportIntervalEnum.Week: 
					CultureInfo ci = CultureInfo.CurrentCulture;
					// With CalendarWeekRule.FirstDay, week 1 is the week holding January 1, and
					// weeks start on the culture's first day of week.
					int nWeekNumber = ci.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
					return nWeekNumber.ToString() + "." + Translate.Week + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Month: return time.ToString("MMMM yyyy");
				// Quarter number from month: month 11 gives (10 / 3) + 1 = 4, so "Q4" followed by
				// the year.
				case ReportIntervalEnum.Quarter: return "Q" + (((time.Month - 1) / 3) + 1).ToString() + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Year: return time.ToString("yyyy");
				case ReportIntervalEnum.Hour6: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute6: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute15: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour2: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour4: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour8: return time.ToString("dd.MMM yyyy HH:mm");
			}
			return time.ToString("F");
		}

		/// <summary>
		/// Compact counterpart of TimeToString, using numeric months and Translate.WeekShort; the
		/// Quarter and Year formats match the long version.
		/// </summary>
		public string TimeToStringShort(DateTime time)
		{
			switch (this.Value)
			{
				case ReportIntervalEnum.Hour: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Day: return time.ToString("dd.MM.yyyy");
				case ReportIntervalEnum.Week:
					CultureInfo ci = CultureInfo.CurrentCulture;
					int nWeekNumber = ci.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
					return nWeekNumber.ToString() + "." + Translate.WeekShort + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Month: return time.ToString("MMM.yyyy");
				case ReportIntervalEnum.Quarter: return "Q" + (((time.Month - 1) / 3) + 1).ToString() + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Year: return time.ToString("yyyy");
				case ReportIntervalEnum.Hour6: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute6: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute15: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour2: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour4: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour8: return time.ToString("dd.MM HH:mm");
			}
			return time.ToString("F");
		}

		/// <summary>
		/// Builds "count units" for an interval kind; for single units, count 1 picks the ...1
		/// form, 2 to 4 pick the ...2 form, and 0 or 5 and above pick the ...5 form.
		/// </summary>
		public static string GetInflectedString(ReportIntervalEnum interval, int count)
		{
			// The sign is dropped, so a count of -3 prints as "3" with the ...2 form.
			int ccount = count < 0 ? -count : count;

			string units = null;
			switch (interval)
			{
				case ReportIntervalEnum.Second:
					units = (ccount >= 5 || ccount == 0) ? Translate.Seconds5 : ccount == 1 ? Translate.Second1 : Translate.Seconds2;
					break;
				case ReportIntervalEnum.Minute:
					units = (ccount >= 5 || ccount == 0) ? Translate.Minutes5 : ccount == 1 ? Translate.Minute1 : Translate.Minutes2;
					break;
				case ReportIntervalEnum.Hour:
					units = (ccount >= 5 || ccount == 0) ? Translate.Hours5 : ccount == 1 ? Translate.Hour1 : Translate.Hours2;
					break;
				case ReportIntervalEnum.Day:
					units = (ccount >= 5 || ccount == 0) ? Translate.Days5 : ccount == 1 ? Translate.Day1 : Translate.Days2; 
					break;
				case ReportIntervalEnum.Week:
					units = (ccount >= 5 || ccount == 0) ? Translate.Weeks5 : ccount == 1 ? Translate.Week1 : Translate.Weeks2; 
					break;
				case ReportIntervalEnum.Month:
					units = (ccount >= 5 || ccount == 0) ? Translate.Months5 : ccount == 1 ? Translate.Month1 : Translate.Months2; 
					break;
				case ReportIntervalEnum.Quarter:
					units = (ccount >= 5 || ccount == 0) ? Translate.Quarters5 : ccount == 1 ? Translate.Quarter1 : Translate.Quarters2; 
					break;
				case ReportIntervalEnum.Year:
					units = (ccount >= 5 || ccount == 0) ? Translate.Years5 : ccount == 1 ? Translate.Year1 : Translate.Years2; 
					break;
				case ReportIntervalEnum.AllData:
					// AllData and Custom return a fixed label and ignore the count.
					return Translate.AllData;
				case ReportIntervalEnum.Custom:
					return Translate.Custom;
				case ReportIntervalEnum.Minute6:
					units = Translate.Minutes5;
					// Multi-unit kinds print the total in base units: count 2 of Minute6 gives "12
					// " plus Translate.Minutes5; this case always uses the ...5 form.
					ccount *= 6;
					break;
				case ReportIntervalEnum.Minute15:
					units = Translate.Minutes5;
					ccount *= 15;
					break;
				case ReportIntervalEnum.Hour6:
					units = Translate.Hours5;
					ccount *= 6;
					break;
				case ReportIntervalEnum.Hour2:
					// The count is scaled before the form is chosen, so count 1 gives 2 with
					// Hours2 and count 3 gives 6 with Hours5; a scaled count is never 1, so Hour1
					// is not needed.
					ccount *= 2;
					units = (ccount >= 5 || ccount == 0) ? Translate.Hours5 : Translate.Hours2;
					break;
				case ReportIntervalEnum.Hour4:
					ccount *= 4;
					units = (ccount >= 5 || ccount == 0) ? Translate.Hours5 : Translate.Hours2;
					break;
				case ReportIntervalEnum.Hour8:
					units = Translate.Hours5;
					ccount *= 8;
					break;
				// Kinds with no case, including Second's aliases' neighbours such as Minute5,
				// return "- -".
				default:
					return "- -";
			}

			return ccount.ToString() + " " + units;
		}

		/// <summary>
		/// Spells out a millisecond span with up to 10 parts, which covers all five parts days to
		/// milliseconds.
		/// </summary>
		public static string GetInflectedString(int interval)
		{
			return GetInflectedString(interval, 10);
		}

		public static string GetInflectedStringShort(TimeSpan ts)
		{
			// Converts the TimeSpan to whole milliseconds; ticks below one millisecond are dropped
			// by the integer division.
			return GetInflectedStringShort(ts.Ticks / TimeSpan.TicksPerMillisecond);
		}

		/// <summary>
		/// Splits milliseconds into days, hours, minutes, seconds and milliseconds and lists the
		/// nonzero parts from largest to smallest, at most maxP of them; 90061001 ms with maxP 2
		/// gives 1 day and 1 hour, and the minute, second and millisecond are left out.
		/// </summary>
		public static string GetInflectedString(int interval, int maxP)
		{
			// Zero has no nonzero part, so it is written as zero seconds.
			if (interval == 0)
				return interval.ToString() + " " + Translate.Seconds5;

			int ms = (interval % 1000);
			interval /= 1000;
			int ss = (interval % 60);
			interval /= 60;
			int mm = (interval % 60);
			interval /= 60;
			int hh = (interval % 24);
			int dd = interval / 24;

			string res = null;

			// ip counts the parts written so far; once it reaches maxP, smaller parts are skipped.
			int ip = 0;
			if (dd != 0 && ip < maxP)
			{
				// The parts are never 0 here, so the chooser needs only ≥5, ==1 and the ...2 form
				// for 2 to 4.
				res += dd.ToString() + " " + (dd >= 5 ? Translate.Days5 : dd == 1 ? Translate.Day1 : Translate.Days2) + " ";
				ip++;
			}

			if (hh != 0 && ip < maxP)
			{
				res += hh.ToString() + " " + (hh >= 5 ? Translate.Hours5 : hh == 1 ? Translate.Hour1 : Translate.Hours2) + " ";
				ip++;
			}

			if (mm != 0 && ip < maxP)
			{
				res += mm.ToString() + " " + (mm >= 5 ? Translate.Minutes5 : mm == 1 ? Translate.Minute1 : Translate.Minutes2) + " ";
				ip++;
			}

			if (ss != 0 && ip < maxP)
			{
				res += ss.ToString() + " " + (ss >= 5 ? Translate.Seconds5 : ss == 1 ? Translate.Second1 : Translate.Seconds2) + " ";
				ip++;
			}

			if (ms != 0 && ip < maxP)
			{
				res += ms.ToString() + " " + (ms >= 5 ? Translate.Milliseconds5 : ms == 1 ? Translate.Millisecond1 : Translate.Milliseconds2) + " ";
				ip++;
			}

			// Each part ends with a space, so the last character is removed.
			return res.Remove(res.Length - 1);
		}
		/// <summary>
		/// Short form of the same split: it writes the largest nonzero part and adds the next
		/// smaller one only if nonzero, so 3723000 ms (1 h 2 min 3 s) gives "1h 2m".
		/// </summary>
		public static string GetInflectedStringShort(long interval)
		{
			if (interval == 0)
				return interval.ToString() + "s";

			int ms = (int)(interval % 1000);
			interval /= 1000;
			int ss = (int)(interval % 60);
			interval /= 60;
			int mm = (int)(interval % 60);
			interval /= 60;
			int hh = (int)(interval % 24);
			int dd = (int)(interval / 24);

			string res = null;

			if (dd != 0)
			{
				// Only the next smaller unit may follow: a day count shows hours but never
				// minutes, even when hours are zero.
				res = dd.ToString() + "d";
				if (hh != 0)
					res = res + " " + hh.ToString() + "h";
			}
			else if (hh != 0)
			{
				res = hh.ToString() + "h";
				if (mm != 0)
					res = res + " " + mm.ToString() + "m";
			}
			else if (mm != 0)
			{
				res = mm.ToString() + "m";
				if (ss != 0)
					res = res + " " + ss.ToString() + "s";
			}
			else if (ss != 0)
			{
				res = ss.ToString() + "s";
				if (ms != 0)
					res = res + " " + ms.ToString() + "ms";
			}
			else if (ms != 0)
				res = ms.ToString() + "ms";

			return res;
		}

		/// <summary>
		/// Counts intervals covering start to end: start is snapped down, end is snapped down and
		/// pushed to the next boundary unless already on one; Hour from 10:20 to 13:05 gives 10:00
		/// to 14:00 and so 4.
		/// </summary>
		public int GetIntervals(DateTime start, DateTime end)
		{
			DateTime stime = this.GetStartOfInterval(start);
			DateTime etime = this.GetStartOfInterval(end);
			// An end that already lies on a boundary is not extended, so Month from day 1 of one
			// month to 00:00 on day 1 two months later gives 2.
			if (etime < end)
				this.AddInterval(etime, ref etime);
			// The difference is taken in UTC, so a Local time across a daylight-saving change can
			// yield one hour more or less than the wall-clock span; day-based counts are therefore
			// rounded to the nearest whole day, and the other casts below drop a partial unit.
			TimeSpan ts = etime.ToUniversalTime() - stime.ToUniversalTime();

			switch (this.Value)
			{
				// For Second, GetStartOfInterval and AddInterval leave both times as passed, so
				// the result is the whole seconds between start and end.
				case ReportIntervalEnum.Second: return (int)ts.TotalSeconds;
				case ReportIntervalEnum.Minute: return (int)ts.TotalMinutes;
				case ReportIntervalEnum.Hour: return (int)ts.TotalHours;
				case ReportIntervalEnum.Day: return (int)Math.Round(ts.TotalDays);
				// Rounded days are divided by 7 with integer division.
				case ReportIntervalEnum.Week: return (int)Math.Round(ts.TotalDays) / 7;
				// Month, Quarter and Year are counted from calendar fields, not from the TimeSpan,
				// so month lengths and clock shifts do not matter.
				case ReportIntervalEnum.Month: return (etime.Year - stime.Year) * 12 + (etime.Month - stime.Month);
				case ReportIntervalEnum.Quarter: return ((etime.Year - stime.Year) * 12 + (etime.Month - stime.Month)) / 3;
				case ReportIntervalEnum.Year: return (etime.Year - stime.Year);
				// AllData and Custom always count as a single interval.
				case ReportIntervalEnum.AllData: return 1;
				case ReportIntervalEnum.Custom: return 1;
				case ReportIntervalEnum.Hour6: return (int)ts.TotalHours / 6;
				case ReportIntervalEnum.Minute6: return (int)ts.TotalMinutes / 6;
				case ReportIntervalEnum.Minute15: return (int)ts.TotalMinutes / 15;
				case ReportIntervalEnum.Hour2: return (int)ts.TotalHours / 2;
				case ReportIntervalEnum.Hour4: return (int)ts.TotalHours / 4;
				case ReportIntervalEnum.Hour8: return (int)ts.TotalHours / 8;
			}
			// Kinds not listed above, including all those without arithmetic cases, return -1.
			return -1;
		}
	}
}
