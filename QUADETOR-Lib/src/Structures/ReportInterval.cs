/*
 * Wraps each report interval enum value in a shared object. The object can align a time to the
 * start of its bucket, step forward or back by one or more buckets, count the buckets between two
 * times, give a nominal length in seconds, and format times for display. The private constructor
 * means instances exist only as the static fields, and GetByValue maps an enum value back to one
 * of them. GetIntervals is built on GetStartOfInterval and AddInterval, so these must agree for
 * each kind. Static helpers turn counts and millisecond durations into text, using resource keys
 * that end in a plural-form suffix.
 */
using System;
using System.Globalization;
using QUADETOR.Types;
using Res= Resources.GlobalTR;

namespace QUADETOR.Structures {

	/// <summary>
	/// The class is not partial and has only the private constructor, so there is exactly one
	/// instance per static field and reference equality works as kind equality.
	/// </summary>
	public class ReportInterval {
		/// <summary>
		/// Every method switches on this public, writable field, so assigning it changes the
		/// behaviour of a shared static instance for all code holding it.
		/// </summary>
		public ReportIntervalEnum Value;


		/// <summary>
		/// One shared instance per kind; Second has an enum value but no instance here.
		/// </summary>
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
		public static readonly ReportInterval Month2 = new ReportInterval(ReportIntervalEnum.Month2);
		public static readonly ReportInterval Month6 = new ReportInterval(ReportIntervalEnum.Month6);

		public static readonly ReportInterval Year2 = new ReportInterval(ReportIntervalEnum.Year2);
		public static readonly ReportInterval Year5 = new ReportInterval(ReportIntervalEnum.Year5);
		public static readonly ReportInterval Year10 = new ReportInterval(ReportIntervalEnum.Year10);
		public static readonly ReportInterval Year25 = new ReportInterval(ReportIntervalEnum.Year25);
	

		private ReportInterval(ReportIntervalEnum Value) {
			this.Value = Value;
		}

		/// <summary>
		/// Multi-unit kinds put their count into a resource format whose suffix follows the plural
		/// rule in GetPadString: 2 and 4 use the _2 form, while 6, 8, 15, 5, 10 and 25 use _5.
		/// Second and other kinds without a case give "- -".
		/// </summary>
		public override string ToString() {
			switch (Value) {
				case ReportIntervalEnum.Hour: return Res.Hour;
				case ReportIntervalEnum.Day: return Res.Day;
				case ReportIntervalEnum.Week: return Res.Week;
				case ReportIntervalEnum.Month: return Res.Month;
				case ReportIntervalEnum.Quarter: return Res.Quarter;
				case ReportIntervalEnum.Year: return Res.Year;
				case ReportIntervalEnum.AllData: return Res.AllData;
				case ReportIntervalEnum.Custom: return Res.Custom;
				case ReportIntervalEnum.Hour6: return string.Format(Resources.GlobalTR.Num0Hour_5, 6);
				case ReportIntervalEnum.Minute6: return string.Format(Resources.GlobalTR.Num0Minute_5, 6);
				case ReportIntervalEnum.Minute15: return string.Format(Resources.GlobalTR.Num0Minute_5, 15);
				case ReportIntervalEnum.Minute: return Res.Minute;
				case ReportIntervalEnum.Hour2: return string.Format(Resources.GlobalTR.Num0Hour_2, 2);
				case ReportIntervalEnum.Hour4: return string.Format(Resources.GlobalTR.Num0Hour_2, 4);
				case ReportIntervalEnum.Hour8: return string.Format(Resources.GlobalTR.Num0Hour_5, 8);
				case ReportIntervalEnum.Month2: return string.Format(Resources.GlobalTR.Num0Month_2, 2);
				case ReportIntervalEnum.Month6: return string.Format(Resources.GlobalTR.Num0Month_5, 6);
				case ReportIntervalEnum.Year2: return string.Format(Resources.GlobalTR.Num0Year_2, 2);
				case ReportIntervalEnum.Year5: return string.Format(Resources.GlobalTR.Num0Year_5, 5);
				case ReportIntervalEnum.Year10: return string.Format(Resources.GlobalTR.Num0Year_5,10);
				case ReportIntervalEnum.Year25: return string.Format(Resources.GlobalTR.Num0Year_5, 25);

				default: return "- -";
			}
		}


		/// <summary>
		/// Truncates the time to the start of the bucket that contains it and keeps its Kind.
		/// Multi-unit buckets are aligned to multiples counted from midnight, from the first month,
		/// or from year zero, for example 14:37 with Hour4 gives 12:00 (14/4*4). AllData, Custom,
		/// Second and any kind without a case return the time unchanged.
		/// </summary>
		public DateTime GetStartOfInterval(DateTime time) {
			switch (Value) {
				case ReportIntervalEnum.Hour: return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, time.Kind);
				case ReportIntervalEnum.Day: return new DateTime(time.Year, time.Month, time.Day, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Week: return QUADETORTime.GetStartOfWeek(time);
				case ReportIntervalEnum.Month: return new DateTime(time.Year, time.Month, 1, 0, 0, 0, time.Kind);
				// Months 1–3, 4–6, 7–9 and 10–12 map to 1, 4, 7 and 10; for example August gives
				// (8-1)/3*3+1 = 7.
				case ReportIntervalEnum.Quarter: return new DateTime(time.Year, ((time.Month - 1) / 3) * 3 + 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Year: return new DateTime(time.Year, 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour6: return new DateTime(time.Year, time.Month, time.Day, (time.Hour / 6) * 6, 0, 0, time.Kind);
				case ReportIntervalEnum.Minute6: return new DateTime(time.Year, time.Month, time.Day, time.Hour, (time.Minute / 6) * 6, 0, time.Kind);
				case ReportIntervalEnum.Minute15: return new DateTime(time.Year, time.Month, time.Day, time.Hour, (time.Minute / 15) * 15, 0, time.Kind);
				case ReportIntervalEnum.Minute: return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, time.Kind);
				case ReportIntervalEnum.Hour2: return new DateTime(time.Year, time.Month, time.Day, (time.Hour / 2) * 2, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour4: return new DateTime(time.Year, time.Month, time.Day, (time.Hour / 4) * 4, 0, 0, time.Kind);
				case ReportIntervalEnum.Hour8: return new DateTime(time.Year, time.Month, time.Day, (time.Hour / 8) * 8, 0, 0, time.Kind);
				// Two-month blocks start in odd months, so June gives (6-1)/2*2+1 = 5, May.
				case ReportIntervalEnum.Month2: return new DateTime(time.Year, ((time.Month - 1) / 2) * 2 + 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Month6: return new DateTime(time.Year, ((time.Month - 1) / 6) * 6 + 1, 1, 0, 0, 0, time.Kind);
				// Year blocks are multiples of their length counted from year 0: 2023 gives 2022
				// for Year2, 2020 for Year5 and 2000 for Year25 (2023/25*25).
				case ReportIntervalEnum.Year2: return new DateTime((time.Year / 2) * 2, 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Year5: return new DateTime((time.Year / 5) * 5, 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Year10: return new DateTime((time.Year / 10) * 10, 1, 1, 0, 0, 0, time.Kind);
				case ReportIntervalEnum.Year25: return new DateTime((time.Year / 25) * 25, 1, 1, 0, 0, 0, time.Kind);
				default: return time;
			}
		}

		/// <summary>
		/// Writes sTime advanced by one interval into eTime and leaves sTime unchanged. For
		/// AllData, Custom, Second and any other kind without a case, eTime keeps its old value.
		/// Month steps use AddMonths, which clamps the day to the month length, so 31 January plus
		/// one month gives 28 or 29 February.
		/// </summary>
		public void AddInterval(DateTime sTime, ref DateTime eTime) {
			switch (Value) {
				case ReportIntervalEnum.Hour: eTime = sTime.AddHours(1); break;
				case ReportIntervalEnum.Day: eTime = sTime.AddDays(1); break;
				case ReportIntervalEnum.Week: eTime = sTime.AddDays(7); break;
				case ReportIntervalEnum.Month: eTime = sTime.AddMonths(1); break;
				case ReportIntervalEnum.Quarter: eTime = sTime.AddMonths(3); break;
				case ReportIntervalEnum.Year: eTime = sTime.AddYears(1); break;
				case ReportIntervalEnum.Hour6: eTime = sTime.AddHours(6); break;
				case ReportIntervalEnum.Minute6: eTime = sTime.AddMinutes(6); break;
				case ReportIntervalEnum.Minute15: eTime = sTime.AddMinutes(15); break;
				case ReportIntervalEnum.Minute: eTime = sTime.AddMinutes(1); break;
				case ReportIntervalEnum.Hour2: eTime = sTime.AddHours(2); break;
				case ReportIntervalEnum.Hour4: eTime = sTime.AddHours(4); break;
				case ReportIntervalEnum.Hour8: eTime = sTime.AddHours(8); break;
				case ReportIntervalEnum.Month2: eTime = sTime.AddMonths(2); break;
				case ReportIntervalEnum.Month6: eTime = sTime.AddMonths(6); break;
				case ReportIntervalEnum.Year2: eTime = sTime.AddYears(2); break;
				case ReportIntervalEnum.Year5: eTime = sTime.AddYears(5); break;
				case ReportIntervalEnum.Year10: eTime = sTime.AddYears(10); break;
				case ReportIntervalEnum.Year25: eTime = sTime.AddYears(25); break;
			
				case ReportIntervalEnum.AllData: break;
				case ReportIntervalEnum.Custom: break;
			}
		}

		/// <summary>
		/// Mirror of AddInterval that writes sTime moved back one interval into eTime. The same
		/// kinds leave eTime unchanged.
		/// </summary>
		public void SubInterval(DateTime sTime, ref DateTime eTime) {
			switch (Value) {
				case ReportIntervalEnum.Hour: eTime = sTime.AddHours(-1); break;
				case ReportIntervalEnum.Day: eTime = sTime.AddDays(-1); break;
				case ReportIntervalEnum.Week: eTime = sTime.AddDays(-7); break;
				case ReportIntervalEnum.Month: eTime = sTime.AddMonths(-1); break;
				case ReportIntervalEnum.Quarter: eTime = sTime.AddMonths(-3); break;
				case ReportIntervalEnum.Year: eTime = sTime.AddYears(-1); break;
				case ReportIntervalEnum.Hour6: eTime = sTime.AddHours(-6); break;
				case ReportIntervalEnum.Minute6: eTime = sTime.AddMinutes(-6); break;
				case ReportIntervalEnum.Minute15: eTime = sTime.AddMinutes(-15); break;
				case ReportIntervalEnum.Minute: eTime = sTime.AddMinutes(-1); break;
				case ReportIntervalEnum.Hour2: eTime = sTime.AddHours(-2); break;
				case ReportIntervalEnum.Hour4: eTime = sTime.AddHours(-4); break;
				case ReportIntervalEnum.Hour8: eTime = sTime.AddHours(-8); break;
				case ReportIntervalEnum.Month2: eTime = sTime.AddMonths(-2); break;
				case ReportIntervalEnum.Month6: eTime = sTime.AddMonths(-6); break;
				case ReportIntervalEnum.Year2: eTime = sTime.AddYears(-2); break;
				case ReportIntervalEnum.Year5: eTime = sTime.AddYears(-5); break;
				case ReportIntervalEnum.Year10: eTime = sTime.AddYears(-10); break;
				case ReportIntervalEnum.Year25: eTime = sTime.AddYears(-25); break;
				
				case ReportIntervalEnum.AllData: break;
				case ReportIntervalEnum.Custom: break;
			}
		}

		/// <summary>
		/// Moves by cnt intervals in one call; cnt may be negative, and zero copies sTime into
		/// eTime. This is not always the same as repeated AddInterval calls, because the day is
		/// clamped only once. From 31 January, Month with cnt 3 gives 30 April, while three single
		/// steps give 28 April in a non-leap year.
		/// </summary>
		public void AddIntervals(DateTime sTime, ref DateTime eTime, int cnt) {
			switch (Value) {
				case ReportIntervalEnum.Hour: eTime = sTime.AddHours(cnt); break;
				case ReportIntervalEnum.Day: eTime = sTime.AddDays(cnt); break;
				case ReportIntervalEnum.Week: eTime = sTime.AddDays(cnt * 7); break;
				case ReportIntervalEnum.Month: eTime = sTime.AddMonths(cnt); break;
				case ReportIntervalEnum.Quarter: eTime = sTime.AddMonths(cnt * 3); break;
				case ReportIntervalEnum.Year: eTime = sTime.AddYears(cnt); break;
				case ReportIntervalEnum.Hour6: eTime = sTime.AddHours(cnt * 6); break;
				case ReportIntervalEnum.Minute6: eTime = sTime.AddMinutes(cnt * 6); break;
				case ReportIntervalEnum.Minute15: eTime = sTime.AddMinutes(cnt * 15); break;
				case ReportIntervalEnum.Minute: eTime = sTime.AddMinutes(cnt); break;
				case ReportIntervalEnum.Hour2: eTime = sTime.AddHours(cnt * 2); break;
				case ReportIntervalEnum.Hour4: eTime = sTime.AddHours(cnt * 4); break;
				case ReportIntervalEnum.Hour8: eTime = sTime.AddHours(cnt * 8); break;
				case ReportIntervalEnum.Month2: eTime = sTime.AddMonths(cnt * 2); break;
				case ReportIntervalEnum.Month6: eTime = sTime.AddMonths(cnt * 6); break;
				case ReportIntervalEnum.Year2: eTime = sTime.AddYears(cnt * 2); break;
				case ReportIntervalEnum.Year5: eTime = sTime.AddYears(cnt * 5); break;
				case ReportIntervalEnum.Year10: eTime = sTime.AddYears(cnt * 10); break;
				case ReportIntervalEnum.Year25: eTime = sTime.AddYears(cnt * 25); break;

				case ReportIntervalEnum.AllData: break;
				case ReportIntervalEnum.Custom: break;
			}
		}


		/// <summary>
		/// Returns the shared instance for an enum value and is never null. AllData, Second and any
		/// value without a case fall to the default and give AllData.
		/// </summary>
		public static ReportInterval GetByValue(ReportIntervalEnum Value) {
			switch (Value) {
				case ReportIntervalEnum.Hour: return Hour;
				case ReportIntervalEnum.Day: return Day;
				case ReportIntervalEnum.Week: return Week;
				case ReportIntervalEnum.Month: return Month;
				case ReportIntervalEnum.Quarter: return Quarter;
				case ReportIntervalEnum.Year: return Year;
				case ReportIntervalEnum.Custom: return Custom;
				case ReportIntervalEnum.Hour6: return Hours6;
				case ReportIntervalEnum.Minute6: return Minute6;
				case ReportIntervalEnum.Minute15: return Minute15;
				case ReportIntervalEnum.Minute: return Minute;
				case ReportIntervalEnum.Hour2: return Hours2;
				case ReportIntervalEnum.Hour4: return Hours4;
				case ReportIntervalEnum.Hour8: return Hours8;
				case ReportIntervalEnum.Month2: return Month2;
				case ReportIntervalEnum.Month6: return Month6;
				case ReportIntervalEnum.Year2: return Year2;
				case ReportIntervalEnum.Year5: return Year5;
				case ReportIntervalEnum.Year10: return Year10;
				case ReportIntervalEnum.Year25: return Year25;
				default: return AllData;
			}
		}

		/// <summary>
		/// Builds a label whose detail matches the interval, using the current culture's month
		/// names. Sub-day kinds show the minutes, Day and the month kinds show the full month name,
		/// and the year kinds show only the year. Kinds without a case use the culture's full
		/// date-time pattern "F".
		/// </summary>
		public string TimeToString(DateTime time) {
			switch (Value) {
				case ReportIntervalEnum.Hour: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Day: return time.ToString("dd.MMMM yyyy");
				case ReportIntervalEnum.Week: {
						CultureInfo ci = CultureInfo.CurrentCulture;
						// The week is numbered by its last day, its start plus six days, so a week
						// that straddles New Year is labelled from the date it ends on.
						DateTime sTime = QUADETORTime.GetStartOfWeek(time).AddDays(6);

						// With FirstFourDayWeek, week 1 is the first week with at least four days
						// in the new year, counted from the culture's first day of the week.
						int wnum = ci.Calendar.GetWeekOfYear(sTime, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
						int year = sTime.Year;
						// Under that rule a January date can still fall in week 52 or 53 of the
						// old year, so the year shown is decremented to match the week number.
						if (sTime.Month == 1 && wnum > 50) year--;
						return wnum + "." + Res.Week + " " + year;
					}
				case ReportIntervalEnum.Month: return time.ToString("MMMM yyyy");
				// The quarter number comes from the month: November gives (11-1)/3+1 = 4.
				case ReportIntervalEnum.Quarter: return "Q" + ((time.Month - 1) / 3 + 1) + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Year: return time.ToString("yyyy");
				case ReportIntervalEnum.Hour6: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute6: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute15: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Minute: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour2: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour4: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Hour8: return time.ToString("dd.MMM yyyy HH:mm");
				case ReportIntervalEnum.Month2: return time.ToString("MMMM yyyy");
				case ReportIntervalEnum.Month6: return time.ToString("MMMM yyyy");
				case ReportIntervalEnum.Year2: return time.ToString("yyyy");
				case ReportIntervalEnum.Year5: return time.ToString("yyyy");
				case ReportIntervalEnum.Year10: return time.ToString("yyyy");
				case ReportIntervalEnum.Year25: return time.ToString("yyyy");

				default: return time.ToString("F");
			}
		}
		/// <summary>
		/// Compact version of TimeToString with numeric day and month, abbreviated month names and
		/// the short week resource. The sub-day labels leave out the year.
		/// </summary>
		public string TimeToStringShort(DateTime time) {
			switch (Value) {
				case ReportIntervalEnum.Hour: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Day: return time.ToString("dd.MM yyyy");
				case ReportIntervalEnum.Week: {
						CultureInfo ci = CultureInfo.CurrentCulture;
						DateTime sTime = QUADETORTime.GetStartOfWeek(time).AddDays(6);

						int wnum = ci.Calendar.GetWeekOfYear(sTime, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
						int year = sTime.Year;
						if (sTime.Month == 1 && wnum > 50) year--;
						return wnum + "." + Res.W_WeekShort + " " + year;
					}
				case ReportIntervalEnum.Month: return time.ToString("MMM yyyy");
				case ReportIntervalEnum.Quarter: return "Q" + ((time.Month - 1) / 3 + 1) + " " + time.ToString("yyyy");
				case ReportIntervalEnum.Year: return time.ToString("yyyy");
				case ReportIntervalEnum.Hour6: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute6: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute15: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Minute: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour2: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour4: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Hour8: return time.ToString("dd.MM HH:mm");
				case ReportIntervalEnum.Month2: return time.ToString("MMM yyyy");
				case ReportIntervalEnum.Month6: return time.ToString("MMM yyyy");
				case ReportIntervalEnum.Year2: return time.ToString("yyyy");
				case ReportIntervalEnum.Year5: return time.ToString("yyyy");
				case ReportIntervalEnum.Year10: return time.ToString("yyyy");
				case ReportIntervalEnum.Year25: return time.ToString("yyyy");

				default: return time.ToString("F");
			}
		}

		/// <summary>
		/// Names count intervals as a localized phrase. Multi-unit kinds first convert to their
		/// base unit, so Hour4 with count 3 asks GetPadString for 12 hours, which uses the _5 form.
		/// Minute6, Hour6, Hour8, Month6, Year5, Year10 and Year25 use the _5 resource directly and
		/// never choose a form from the count. AllData and Custom ignore count.
		/// </summary>
		public static string GetInflectedString(ReportIntervalEnum interval, int count) {
			switch (interval) {
				case ReportIntervalEnum.Second: return GetPadString("Second", count);
				case ReportIntervalEnum.Minute: return GetPadString("Minute", count);
				case ReportIntervalEnum.Hour: return GetPadString("Hour", count);
				case ReportIntervalEnum.Day: return GetPadString("Day", count);
				case ReportIntervalEnum.Week: return GetPadString("Week", count);
				case ReportIntervalEnum.Month: return GetPadString("Month", count);
				case ReportIntervalEnum.Quarter: return GetPadString("Quarter", count);
				case ReportIntervalEnum.Year: return GetPadString("Year", count);
				case ReportIntervalEnum.AllData: return Resources.GlobalTR.AllData;
				case ReportIntervalEnum.Custom: return Resources.GlobalTR.Custom;

				case ReportIntervalEnum.Minute6: return string.Format(Resources.GlobalTR.Num0Minute_5, count * 6);

				case ReportIntervalEnum.Hour6: return string.Format(Resources.GlobalTR.Num0Hour_5, count * 6);
				case ReportIntervalEnum.Hour2: return GetPadString("Hour", count * 2);
				case ReportIntervalEnum.Hour4: return GetPadString("Hour", count * 4);
				case ReportIntervalEnum.Hour8: return string.Format(Resources.GlobalTR.Num0Hour_5, count * 8);
				case ReportIntervalEnum.Month2: return GetPadString("Month", count * 2);
				case ReportIntervalEnum.Month6: return string.Format(Resources.GlobalTR.Num0Month_5, count * 6);
				case ReportIntervalEnum.Year2: return GetPadString("Year", count * 2);
				case ReportIntervalEnum.Year5: return string.Format(Resources.GlobalTR.Num0Year_5, count * 5);
				case ReportIntervalEnum.Year10: return string.Format(Resources.GlobalTR.Num0Year_5, count * 10);
				case ReportIntervalEnum.Year25: return string.Format(Resources.GlobalTR.Num0Year_5, count * 25);

				default: return "- -";
			}
		}
		/// <summary>
		/// Allows up to ten parts, more than the five units produced, so every non-zero unit
		/// appears.
		/// </summary>
		public static string GetInflectedString(int interval) { return GetInflectedString(interval, 10); }
		/// <summary>
		/// Converts the span to whole milliseconds by integer division, dropping any leftover
		/// ticks.
		/// </summary>
		public static string GetInflectedStringShort(TimeSpan ts) { return GetInflectedStringShort(ts.Ticks / TimeSpan.TicksPerMillisecond); }
		/// <summary>
		/// Splits a millisecond count into days, hours, minutes, seconds and milliseconds, then
		/// names the non-zero units from largest down, stopping after maxP parts. Zero units are
		/// skipped and do not count towards maxP. For example, 90061001 gives one of each unit, and
		/// with maxP 2 only the day and the hour remain.
		/// </summary>
		public static string GetInflectedString(int interval, int maxP) {
			// Zero is answered here because no unit below would be appended, and the final trim
			// needs a non-empty string.
			if (interval == 0) return string.Format(Resources.GlobalTR.Num0Second_5, 0);

			int ms = interval % 1000;
			interval = interval / 1000;
			int s = interval % 60;
			interval = interval / 60;
			int m = interval % 60;
			interval = interval / 60;
			int h = interval % 24;
			int d = interval / 24;

			string res = null;
			int cur = 0;
			if (d != 0 && cur < maxP) { res += GetPadString("Day", d) + " "; cur++; }
			if (h != 0 && cur < maxP) { res += GetPadString("Hour", h) + " "; cur++; }
			if (m != 0 && cur < maxP) { res += GetPadString("Minute", m) + " "; cur++; }
			if (s != 0 && cur < maxP) { res += GetPadString("Second", s) + " "; cur++; }
			if (ms != 0 && cur < maxP) { res += GetPadString("Millisecond", ms) + " "; cur++; }
			// Removes the trailing space left by the last part.
			return res.Remove(res.Length - 1);
		}

		/// <summary>
		/// Reads the resource "Num0" + unit + suffix, where the suffix is _1 for an absolute count
		/// of 1, _2 for 2 to 4, and _5 for 0 or 5 and above. For example, Hour with 3 reads
		/// Num0Hour_2, and with -1 reads Num0Hour_1. If that resource is missing, it falls back to
		/// the count, a space and the unit name, adding "s" unless the count is ±1, as in "3
		/// Milliseconds".
		/// </summary>
		public static string GetPadString(string frmt, int cnt) {
			int h = cnt < 0 ? -cnt : cnt;
			string res = Resources.GlobalTR.ResourceManager.GetString("Num0" + frmt + (h == 1 ? "_1" : (h >= 5 || h == 0) ? "_5" : "_2"));
			return res == null ? cnt + " " + (h == 1 ? frmt : frmt + "s") : string.Format(res, cnt);
		}
		/// <summary>
		/// Shows the most significant non-zero unit, followed by the next smaller unit only when
		/// that unit is non-zero. For example, 3723000 gives "1h 2m", and 3600005 gives just "1h"
		/// because the minutes are zero.
		/// </summary>
		public static string GetInflectedStringShort(long interval) {
			// Zero is answered up front as "0s" because none of the branches below would set res.
			if (interval == 0) return interval + "s";

			int ms = (int)(interval % 1000);
			interval = interval / 1000;
			int s = (int)(interval % 60);
			interval = interval / 60;
			int m = (int)(interval % 60);
			interval = interval / 60;
			int h = (int)(interval % 24);
			int d = (int)(interval / 24);

			string res = null;
			if (d != 0) { res = d + "d"; if (h != 0) res += " " + h + "h"; } else if (h != 0) { res = h + "h"; if (m != 0) res += " " + m + "m"; } else if (m != 0) { res = m + "m"; if (s != 0) res += " " + s + "s"; } else if (s != 0) { res = s + "s"; if (ms != 0) res += " " + ms + "ms"; } else if (ms != 0) { res = ms + "ms"; }
			return res;
		}


		/// <summary>
		/// Counts the buckets the range touches. The start is aligned down; the end is aligned down
		/// and then pushed one interval forward if it lay past that boundary, so a partial last
		/// bucket counts as a whole one. For example, Hour from 10:30 to 12:15 gives 10:00 to
		/// 13:00, which is 3. AllData and Custom give 1, and any kind without a case gives -1.
		/// </summary>
		public int GetIntervals(DateTime start, DateTime end) {
			DateTime s = GetStartOfInterval(start);
			DateTime e = GetStartOfInterval(end);
			// An end that sits exactly on a boundary is not extended, so 10:00 to 12:00 counts 2
			// hours.
			if (e < end) AddInterval(e, ref e);

			// The span is taken in UTC so local daylight-saving changes do not add or remove an
			// hour. A Day span across such a change can be 23 or 25 hours, so day-based counts
			// are rounded to the nearest whole day.
			TimeSpan t = e.ToUniversalTime() - s.ToUniversalTime();

			switch (Value) {
				// For Second, GetStartOfInterval returns both times unchanged and AddInterval
				// leaves e alone, so this is the truncated number of seconds between the raw
				// times.
				case ReportIntervalEnum.Second: return (int)t.TotalSeconds;
				case ReportIntervalEnum.Minute: return (int)(t.TotalMinutes);
				case ReportIntervalEnum.Hour: return (int)(t.TotalHours);
				case ReportIntervalEnum.Day: return (int)Math.Round(t.TotalDays);
				case ReportIntervalEnum.Week: return ((int)Math.Round(t.TotalDays)) / 7;
				// Month-based kinds use calendar fields rather than the span. For example, aligned
				// bounds of March 2023 and February 2024 give (2024-2023)*12 + (2-3) = 11.
				case ReportIntervalEnum.Month: return (e.Year - s.Year) * 12 + (e.Month - s.Month);
				case ReportIntervalEnum.Quarter: return ((e.Year - s.Year) * 12 + (e.Month - s.Month)) / 3;
				case ReportIntervalEnum.Year: return e.Year - s.Year;

				case ReportIntervalEnum.AllData: return 1;
				case ReportIntervalEnum.Custom: return 1;

				// The span is first truncated to whole hours or minutes, then divided by the block
				// size with integer division.
				case ReportIntervalEnum.Hour6: return ((int)t.TotalHours) / 6;
				case ReportIntervalEnum.Minute6: return ((int)t.TotalMinutes) / 6;
				case ReportIntervalEnum.Minute15: return ((int)t.TotalMinutes) / 15;
				case ReportIntervalEnum.Hour2: return ((int)t.TotalHours) / 2;
				case ReportIntervalEnum.Hour4: return ((int)t.TotalHours) / 4;
				case ReportIntervalEnum.Hour8: return ((int)t.TotalHours) / 8;
				case ReportIntervalEnum.Month2: return ((e.Year - s.Year) * 12 + (e.Month - s.Month)) / 2;
				case ReportIntervalEnum.Month6: return ((e.Year - s.Year) * 12 + (e.Month - s.Month)) / 6;
				// Year blocks divide the year difference of the aligned bounds, so Year5 from 2020
				// to 2030 gives 2.
				case ReportIntervalEnum.Year2: return (e.Year - s.Year) / 2;
				case ReportIntervalEnum.Year5: return (e.Year - s.Year) / 5;
				case ReportIntervalEnum.Year10: return (e.Year - s.Year) / 10;
				case ReportIntervalEnum.Year25: return (e.Year - s.Year) / 25;

				default: return -1;
			}
		}

		/// <summary>
		/// Gives a nominal length in seconds, with calendar kinds based on a 365.25-day year of
		/// 31557600 seconds. Month is one twelfth of that year, Quarter one quarter, and
		/// multi-month and multi-year values scale these. AllData, Custom, any kind without a case
		/// and the default return -1, so callers must check for -1 before doing arithmetic with the
		/// result.
		/// </summary>
		public int getSeconds() {
			switch (Value) {
				case ReportIntervalEnum.Second: return 1;
				case ReportIntervalEnum.Minute: return 60;
				case ReportIntervalEnum.Hour: return 3600;
				case ReportIntervalEnum.Day: return 86400;
				case ReportIntervalEnum.Week: return 604800;
				case ReportIntervalEnum.Month: return 2629800;//30.44 days
				case ReportIntervalEnum.Quarter: return 7889400;//91.31 days
				case ReportIntervalEnum.Year: return 31557600;// year
				case ReportIntervalEnum.AllData: return -1;
				case ReportIntervalEnum.Custom: return -1;

				case ReportIntervalEnum.Hour6: return 21600;
				case ReportIntervalEnum.Minute6: return 360;
				case ReportIntervalEnum.Minute15: return 900;
				case ReportIntervalEnum.Hour2: return 2 * 3600;
				case ReportIntervalEnum.Hour4: return 4 * 3600;
				case ReportIntervalEnum.Hour8: return 8 * 3600;
				case ReportIntervalEnum.Month2: return 5259600;
				case ReportIntervalEnum.Month6: return 15778800;
				case ReportIntervalEnum.Year2: return 63115200;
				case ReportIntervalEnum.Year5: return 157788000;
				case ReportIntervalEnum.Year10: return 315576000;
				case ReportIntervalEnum.Year25: return 788940000;

				default: return -1;
			}
		}
	}
}
