/*
 * Builds a DevExpress subreport of rapid voltage change counts for the selected measurement
 * records. CreateReport reads each record's archive rows and sums their stationary and maximum
 * counts into per-record hour or day buckets through RVCCalculator. Depending on the Setting, it
 * then writes a summary that re-sums all records into hour, day, week and month buckets, with
 * WorstInt picking the worst ones. It also writes detail tables per record, grouped by the main
 * interval. Every table creator takes the shared vertical cursor y by ref, places its table at y
 * and advances y by the table height, so tables must be created in page order.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using global::Resources;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace RVCReport.eplug
{
	[PluginID(515u)]
	[PluginDesc("RVC Report", "Create report with Rapid voltage changes")]
	[PluginDesc("cs", "RVC Report", "Vytvaří protokoly z rychlých změn napětí")]
	[PluginDesc("de", "RVC Report", "Report mit Auswertung von schnellen Spannungsänderungen.")]
	[PluginBeta]
	public class RVCReport : IReportPlugin
	{
		/// <summary>
		/// Tracks three worst buckets of a series: the highest Maximum, the highest Stationary and
		/// the highest sum of both, each with its time. Comparisons are strict, so on a tie the
		/// bucket seen first is kept. Tot stays null until the first item arrives and serves as the
		/// empty marker.
		/// </summary>
		public class WorstInt
		{
			/// <summary>
			/// Scratch copy of the item being examined; it holds no meaning between calls.
			/// </summary>
			private RVCData cdata;

			private DateTime cTime;

			public RVCData Tot;

			public DateTime TotT;

			public RVCData Stat;

			public DateTime StatT;

			public RVCData Max;

			public DateTime MaxT;

			public WorstInt()
			{
			}

			/// <summary>
			/// Scans the dictionary once in its enumeration order, and the first entry seeds all
			/// three results. A null or empty dictionary leaves every field null, so CreateTable
			/// then returns null.
			/// </summary>
			public WorstInt(Dictionary<DateTime, RVCData> data)
			{
				if (data == null)
				{
					return;
				}
				Dictionary<DateTime, RVCData>.Enumerator enumerator = data.GetEnumerator();
				if (enumerator.MoveNext())
				{
					KeyValuePair<DateTime, RVCData> current = enumerator.Current;
					cdata = current.Value;
					cTime = current.Key;
					Max = cdata;
					MaxT = cTime;
					Stat = cdata;
					StatT = cTime;
					Tot = cdata;
					TotT = cTime;
					while (enumerator.MoveNext())
					{
						current = enumerator.Current;
						cdata = current.Value;
						cTime = current.Key;
						// Example: buckets (S=3,M=1), (S=1,M=5) and (S=2,M=2) make Stat the first
						// and Max the second. Tot is also the second, because its sum of 6 beats 4
						// and 4.
						if (cdata.Maximum > Max.Maximum)
						{
							Max = cdata;
							MaxT = cTime;
						}
						if (cdata.Stationary > Stat.Stationary)
						{
							Stat = cdata;
							StatT = cTime;
						}
						if (cdata.Maximum + cdata.Stationary > Tot.Maximum + Tot.Stationary)
						{
							Tot = cdata;
							TotT = cTime;
						}
					}
				}
			}

			/// <summary>
			/// Applies the same rules as the constructor, one item at a time. The item's RVCData is
			/// held by reference, not copied.
			/// </summary>
			public void Add(KeyValuePair<DateTime, RVCData> item)
			{
				cdata = item.Value;
				cTime = item.Key;
				if (Tot == null)
				{
					Max = cdata;
					MaxT = cTime;
					Stat = cdata;
					StatT = cTime;
					Tot = cdata;
					TotT = cTime;
				}
				else
				{
					if (cdata.Maximum > Max.Maximum)
					{
						Max = cdata;
						MaxT = cTime;
					}
					if (cdata.Stationary > Stat.Stationary)
					{
						Stat = cdata;
						StatT = cTime;
					}
					if (cdata.Maximum + cdata.Stationary > Tot.Maximum + Tot.Stationary)
					{
						Tot = cdata;
						TotT = cTime;
					}
				}
			}

			/// <summary>
			/// Returns null when nothing was added. Otherwise builds a four-row table: a merged
			/// title row, then the worst stationary, worst maximum and worst sum buckets, each with
			/// its time and both counts. The table is placed at y, and y is moved past it.
			/// </summary>
			public Report_UT CreateTable(ReportInterval interval, XtraReport_TT report, ref float y)
			{
				if (Tot == null)
				{
					return null;
				}
				Report_UT table = new Report_UT(4, 4, 1f);
				table.MergeCells(0, 0, 3);
				table.Table.Rows[0].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
				table.SetText(0, Resources.GlobalTR.Worst + interval);
				table.SetText(1, Resources.GlobalTR.WorstStationary, interval.TimeToString(StatT), Stat.Stationary.ToString(), Stat.Maximum.ToString());
				table.SetText(2, Resources.GlobalTR.WorstMaximum, interval.TimeToString(MaxT), Max.Stationary.ToString(), Max.Maximum.ToString());
				table.SetText(3, Resources.GlobalTR.WorstSum, interval.TimeToString(TotT), Tot.Stationary.ToString(), Tot.Maximum.ToString());
				table.Table.LocationF = new PointF(0f, y);
				y += table.Table.Height;
				return table;
			}
		}

		/// <summary>
		/// Sums counts into buckets keyed by the start of the configured interval.
		/// </summary>
		public class RVCCalculator
		{
			public ReportInterval interval;

			public Dictionary<DateTime, RVCData> dataList;

			public RVCCalculator(ReportInterval interval)
			{
				this.interval = interval;
				dataList = new Dictionary<DateTime, RVCData>();
			}

			public void Add(uint Stat, uint max, DateTime time)
			{
				// The key is whatever GetStartOfInterval returns, so all times that map to the
				// same start are added into one shared RVCData.
				DateTime startOfInterval = interval.GetStartOfInterval(time);
				RVCData value;
				if (dataList.TryGetValue(startOfInterval, out value))
				{
					value.Add(Stat, max);
				}
				else
				{
					dataList.Add(startOfInterval, new RVCData(Stat, max));
				}
			}

			/// <summary>
			/// Returns null when no buckets exist. Row 0 is the header and rows 1 to 4 are the
			/// shaded total and the three worst buckets. Rows from 5 on hold one bucket each, in
			/// dictionary enumeration order, hence Count + 5 rows. Bucket and worst rows are
			/// checked against limit, the total row against limitM, and values over a limit are
			/// shown in red.
			/// </summary>
			public Report_UT CreateTable(XtraReport_TT report, ref float y, RVCLimit limit, RVCLimit limitM)
			{
				if (dataList == null || dataList.Count == 0)
				{
					return null;
				}
				Report_UT table = new Report_UT(dataList.Count + 1 + 4, 3, 1.1f);
				table.SetText(0, Resources.GlobalTR.Time, Resources.GlobalTR.UStationary, Resources.GlobalTR.UMaximum);
				// Bucket rows start after the header and the four summary rows.
				int row = 5;
				RVCData total = new RVCData(0u, 0u);
				WorstInt worst = new WorstInt();
				Color color = Color.Red;
				foreach (KeyValuePair<DateTime, RVCData> data in dataList)
				{
					data.Value.AddToTable(table, row, interval.TimeToString(data.Key), limit, color);
					total.Add(data.Value);
					worst.Add(data);
					row++;
				}
				Color backColor = Color.FromArgb(200, 200, 255);
				for (int i = 1; i <= 4; i++)
				{
					table.Table.Rows[i].Cells[0].BackColor = backColor;
					table.Table.Rows[i].Cells[1].BackColor = backColor;
					table.Table.Rows[i].Cells[2].BackColor = backColor;
				}
				// The summary rows are filled after the loop because total and worst need every
				// bucket first. worst is non-null here, since dataList is not empty.
				total.AddToTable(table, 1, Resources.GlobalTR.Total, limitM, color);
				worst.Stat.AddToTable(table, 2, Resources.GlobalTR.WorstStationary + ": " + interval.TimeToString(worst.StatT), limit, color);
				worst.Max.AddToTable(table, 3, Resources.GlobalTR.WorstMaximum + ": " + interval.TimeToString(worst.MaxT), limit, color);
				worst.Tot.AddToTable(table, 4, Resources.GlobalTR.WorstSum + ": " + interval.TimeToString(worst.TotT), limit, color);
				table.Table.LocationF = new PointF(0f, y);
				y += table.Table.Height;
				return table;
			}
		}

		/// <summary>
		/// A pair of event counts for one bucket. Both Add overloads sum into this instance in
		/// place.
		/// </summary>
		public class RVCData
		{
			public uint Stationary;

			public uint Maximum;

			public RVCData(uint Stationary, uint Maximum)
			{
				this.Stationary = Stationary;
				this.Maximum = Maximum;
			}

			public void Add(uint Stationary, uint Maximum)
			{
				this.Stationary += Stationary;
				this.Maximum += Maximum;
			}

			public void Add(RVCData data)
			{
				Stationary += data.Stationary;
				Maximum += data.Maximum;
			}

			/// <summary>
			/// Writes the label and both counts to the row. A count strictly above the matching
			/// limit field gets colour c, while one equal to it does not. A null limit leaves both
			/// cells uncoloured. Counts are widened to long before the comparison.
			/// </summary>
			public void AddToTable(Report_UT table, int row, string txt, RVCLimit limit, Color c)
			{
				table.SetText(row, txt, Stationary.ToString(), Maximum.ToString());
				if (limit != null)
				{
					if ((long)Stationary > limit.Stationary)
					{
						table.Table.Rows[row].Cells[1].ForeColor = c;
					}
					if ((long)Maximum > limit.Maximum)
					{
						table.Table.Rows[row].Cells[2].ForeColor = c;
					}
				}
			}
		}

		private SettingPanel settingPanel;

		/// <summary>
		/// Created on first access and reused afterwards, so CreateReport reads the setting from
		/// this same panel.
		/// </summary>
		public ReportPage SettingPanel
		{
			get
			{
				if (settingPanel == null)
				{
					settingPanel = new SettingPanel();
				}
				return settingPanel;
			}
		}

		/// <summary>
		/// Returns null when the operation is cancelled or when no loaded config reports RVC
		/// support. Otherwise returns the subreport, which holds only the title and any warning
		/// when both sections are turned off.
		/// </summary>
		public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
			// Falls back to a default Setting when the panel's setting is not of this type.
			Setting setting = SettingPanel.setting as Setting;
			if (setting == null)
			{
				setting = new Setting(null);
			}
			bool isEn50160 = setting.DataSource == FunctionsDataSource.RVC_EN_50160;
			// Archive type 4 is read for the EN 50160 source and 0 otherwise; the row types cast
			// below must match this choice.
			SmpArchiveTypes arType = (SmpArchiveTypes)(isEn50160 ? 4 : 0);
			// AllData has no grouping of its own, so it is treated as Month.
			ReportInterval mainInterval = ((interval == ReportInterval.AllData) ? ReportInterval.Month : interval);
			// Per-record buckets are days, or hours when the main interval is a day; the summary's
			// worst-hour table depends on this.
			ReportInterval dataInterval = ReportInterval.Day;
			if (mainInterval == ReportInterval.Day)
			{
				dataInterval = ReportInterval.Hour;
			}
			Dictionary<SmpMeasNameDB, RVCCalculator> calculators = new Dictionary<SmpMeasNameDB, RVCCalculator>();
			// allContainRvc turns false if any config has MessageVerzion below 2. noRvcRecords
			// turns false once any config has 2 or more. Configs without pqSetting change neither
			// flag.
			bool allContainRvc = true;
			bool noRvcRecords = true;
			foreach (SmpMeasNameDB record in records)
			{
				// Uni-archive records are skipped and get no calculator, so they appear in no
				// table.
				if (record.identifyDB.IsUniArch)
				{
					continue;
				}
				ArchDescriptionDB archDescriptionDB = new ArchDescriptionDB((byte)arType, record.identifyDB);
				RowCollection rows = ds.GetRows(record, archDescriptionDB, range, session, 0, false);
				foreach (QuadetorStructure config in ds.GetConfigs(record, archDescriptionDB, range, session))
				{
					SmpConfigsDB smpConfigsDB = config as SmpConfigsDB;
					if (smpConfigsDB != null && smpConfigsDB.pqSetting != null)
					{
						if (smpConfigsDB.pqSetting.MessageVerzion < 2)
						{
							allContainRvc = false;
						}
						else
						{
							noRvcRecords = false;
						}
					}
				}
				RVCCalculator value = new RVCCalculator(dataInterval);
				// The calculator is registered even when the record yields no rows; such a record
				// then adds nothing to any sum or group.
				calculators.Add(record, value);
				if (isEn50160)
				{
					foreach (QuadetorStructure item in rows)
					{
						SmpArchivePQMainDB smpArchivePQMainDB = (SmpArchivePQMainDB)item;
						// Each timestamp is moved back by 1,000,000 ticks (0.1 s) before
						// bucketing, so a row stamped exactly 01:00:00 is passed on as 00:59:59.9.
						value.Add(smpArchivePQMainDB.RVC_US, smpArchivePQMainDB.RVC_UM, smpArchivePQMainDB.key.TimeLocal.AddTicks(-1000000L));
						if (opManager != null && opManager.isCanceling)
						{
							return null;
						}
					}
				}
				else
				{
					foreach (QuadetorStructure item in rows)
					{
						SmpSimonMainDBBase smpSimonMainDBBase = (SmpSimonMainDBBase)item;
						// Rows without the additional block carry no RVC counts and are skipped.
						if (smpSimonMainDBBase.additional != null)
						{
							value.Add(smpSimonMainDBBase.additional.RVC_US, smpSimonMainDBBase.additional.RVC_UM, smpSimonMainDBBase.key.TimeLocal.AddTicks(-1000000L));
						}
						if (opManager != null && opManager.isCanceling)
						{
							return null;
						}
					}
				}
				rows.Dispose();
			}
			// No config reported RVC support, so no subreport is produced even if rows were read.
			if (noRvcRecords)
			{
				return null;
			}
			// Without a licence the report is still built, but a non-licence overlay is drawn over
			// the summary block and over each detail table.
			bool notLicensed = !new VerifyPluginLicense().isPluginLicensed(typeof(RVCReport));
			float y = 0f;
			XtraReport_TT report = new XtraReport_TT(addDisclaimerIfNoLicence: false);
			XRSubreport subreport = new XRSubreport();
			subreport.ReportSource = report;
			XRLabel titleLabel = null;
			titleLabel = Report_UT.CreateLabel(GlobalTR.RapidVoltageChanges, TextAlignment.MiddleCenter, ref y);
			report.AddLabelBM(titleLabel);
			if (!allContainRvc)
			{
				report.AddMessage(GlobalTR.PartOfTheDataDoesNotContainRVCRecords, SystemIcons.Warning.ToBitmap(), ref y);
			}
			// hasContent makes the detail section put a page break before its first period only
			// when a summary precedes it.
			bool hasContent = false;
			if (setting.Summary)
			{
				hasContent = true;
				RVCData total = new RVCData(0u, 0u);
				RVCCalculator hourCalc = null;
				RVCCalculator dayCalc = null;
				WorstInt worstHours = null;
				// In the hour path, all records are first summed per hour, so the worst hour is
				// judged on the sum over records; days are then built from those hours. Otherwise,
				// days are summed directly from the per-record day buckets.
				if (dataInterval == ReportInterval.Hour)
				{
					hourCalc = new RVCCalculator(ReportInterval.Hour);
					foreach (KeyValuePair<SmpMeasNameDB, RVCCalculator> pair in calculators)
					{
						foreach (KeyValuePair<DateTime, RVCData> entry in pair.Value.dataList)
						{
							hourCalc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
						}
					}
					worstHours = new WorstInt();
					dayCalc = new RVCCalculator(ReportInterval.Day);
					foreach (KeyValuePair<DateTime, RVCData> entry in hourCalc.dataList)
					{
						dayCalc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
						worstHours.Add(entry);
					}
				}
				else
				{
					dayCalc = new RVCCalculator(ReportInterval.Day);
					foreach (KeyValuePair<SmpMeasNameDB, RVCCalculator> pair in calculators)
					{
						foreach (KeyValuePair<DateTime, RVCData> entry in pair.Value.dataList)
						{
							dayCalc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
						}
					}
				}
				// Weeks and months are both built from the same day totals. The grand total is the
				// sum over months, which equals the sum over days.
				RVCCalculator weekCalc = new RVCCalculator(ReportInterval.Week);
				RVCCalculator monthCalc = new RVCCalculator(ReportInterval.Month);
				WorstInt worstDays = new WorstInt();
				foreach (KeyValuePair<DateTime, RVCData> entry in dayCalc.dataList)
				{
					weekCalc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
					monthCalc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
					worstDays.Add(entry);
				}
				foreach (KeyValuePair<DateTime, RVCData> entry in monthCalc.dataList)
				{
					total.Add(entry.Value);
				}
				// These scan the finished dictionaries at once, whereas worstDays and worstHours
				// were filled during the loops above.
				WorstInt worstWeeks = new WorstInt(weekCalc.dataList);
				WorstInt worstMonths = new WorstInt(monthCalc.dataList);
				float startY = y;
				Report_UT sumTable = new Report_UT(2, 4, 1f);
				sumTable.SetText(0, "", Resources.GlobalTR.Time, Resources.GlobalTR.UStationary, Resources.GlobalTR.UMaximum);
				sumTable.SetText(1, Resources.GlobalTR.Total, "", total.Stationary.ToString(), total.Maximum.ToString());
				sumTable.Table.LocationF = new PointF(0f, y);
				y += sumTable.Table.Height;
				// Without a range the span is TimeSpan.MaxValue, so GetSumTable never hides a
				// table for being too short.
				TimeSpan ts = ((range != null) ? range.timeSpan : TimeSpan.MaxValue);
				Report_UT sumMonthTable = GetSumTable(worstMonths, monthCalc, ts, report, ref y);
				Report_UT sumWeekTable = GetSumTable(worstWeeks, weekCalc, ts, report, ref y);
				// With only day data, the worst-day table is always shown. With hour data, the
				// worst-day table is subject to the length check, and the worst-hour table is
				// always shown. Each call advances y, so the order of these calls is the order on
				// the page.
				Report_UT worstRecords = ((worstHours == null) ? worstDays.CreateTable(dayCalc.interval, report, ref y) : GetSumTable(worstDays, dayCalc, ts, report, ref y));
				Report_UT worstDay = ((worstHours == null) ? null : worstHours.CreateTable(hourCalc.interval, report, ref y));
				if (notLicensed)
				{
					// The overlay covers the whole summary block, from startY to the current y.
					report.DrawNonLicenceText(startY, y - startY);
				}
				if (sumTable != null)
				{
					report.Detail.Controls.Add(sumTable.Table);
				}
				if (sumMonthTable != null)
				{
					report.Detail.Controls.Add(sumMonthTable.Table);
				}
				if (sumWeekTable != null)
				{
					report.Detail.Controls.Add(sumWeekTable.Table);
				}
				if (worstRecords != null)
				{
					report.Detail.Controls.Add(worstRecords.Table);
				}
				if (worstDay != null)
				{
					report.Detail.Controls.Add(worstDay.Table);
				}
				report.Detail.Controls.Add(Report_UT.CreateLabel("* " + GlobalTR.ThisTableShowsWorstPeriodsForSumOfAllSelectedRecords, TextAlignment.MiddleCenter, ref y));
			}
			if (setting.Details)
			{
				// Sets the row granularity of the detail tables. Hour stays Hour, Day and
				// WorkingDay use Day, and Week and Month use Month; any other value keeps the Hour
				// default.
				ReportInterval detailInterval = ReportInterval.Hour;
				switch (mainInterval.Value)
				{
				case ReportIntervalEnum.Hour:
					detailInterval = ReportInterval.Hour;
					break;
				case ReportIntervalEnum.Day:
				case ReportIntervalEnum.WorkingDay:
					detailInterval = ReportInterval.Day;
					break;
				case ReportIntervalEnum.Week:
				case ReportIntervalEnum.Month:
					detailInterval = ReportInterval.Month;
					break;
				}
				// Groups buckets first by main-interval start, then by record. Each record gets
				// one calculator per period, which re-buckets its data at detailInterval.
				Dictionary<DateTime, Dictionary<SmpMeasNameDB, RVCCalculator>> byInterval = new Dictionary<DateTime, Dictionary<SmpMeasNameDB, RVCCalculator>>();
				foreach (KeyValuePair<SmpMeasNameDB, RVCCalculator> pair in calculators)
				{
					SmpMeasNameDB key = pair.Key;
					foreach (KeyValuePair<DateTime, RVCData> entry in pair.Value.dataList)
					{
						DateTime start = mainInterval.GetStartOfInterval(entry.Key);
						if (!byInterval.TryGetValue(start, out var group))
						{
							group = new Dictionary<SmpMeasNameDB, RVCCalculator>();
							byInterval.Add(start, group);
						}
						if (!group.TryGetValue(key, out var calc))
						{
							calc = new RVCCalculator(detailInterval);
							group.Add(key, calc);
						}
						calc.Add(entry.Value.Stationary, entry.Value.Maximum, entry.Key);
						if (opManager != null && opManager.isCanceling)
						{
							return null;
						}
					}
				}
				// The first limit whose interval equals detailInterval colours the bucket and
				// worst rows, and the first one matching mainInterval colours the total row. With
				// no match the limit stays null and nothing is coloured.
				RVCLimit intervalLimit = null;
				RVCLimit totalLimit = null;
				foreach (RVCLimit limit in setting.Limits)
				{
					if (limit.Interval == detailInterval)
					{
						intervalLimit = limit;
						break;
					}
				}
				foreach (RVCLimit limit in setting.Limits)
				{
					if (limit.Interval == mainInterval)
					{
						totalLimit = limit;
						break;
					}
				}
				string periodText = null;
				// Periods are printed in ascending order of start time. Records within a period
				// follow dictionary enumeration order.
				foreach (KeyValuePair<DateTime, Dictionary<SmpMeasNameDB, RVCCalculator>> group in SortByKey(byInterval))
				{
					// A page break separates periods from each other and the first period from the
					// summary. With no summary, the first period starts without one.
					if (hasContent)
					{
						report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
					}
					hasContent = true;
					float top = y;
					periodText = null;
					foreach (KeyValuePair<SmpMeasNameDB, RVCCalculator> pair in group.Value)
					{
						XRLabel label;
						// Only the first record of a period gets a bookmarked label; later records
						// repeat the period text without a bookmark.
						if (periodText == null)
						{
							periodText = mainInterval.TimeToString(group.Key);
							label = Report_UT.CreateLabels(pair.Key.MeasurementPath, periodText, ref y, titleLabel, true);
						}
						else
						{
							label = Report_UT.CreateLabels(pair.Key.MeasurementPath, periodText, ref y, titleLabel, addBookMark: false);
						}
						// This cannot be null, because each calculator in a group received at
						// least one entry.
						Report_UT table = pair.Value.CreateTable(report, ref y, intervalLimit, totalLimit);
						// When the period's content since top exceeds 876 units, a 2-unit page
						// break goes just above the label and table just created, and both shift
						// down by 2. top then resets to that pair's start. Example: top 0, label
						// 20, table 300 and y reaching 900 give a break at 580 and top 582.
						if (y - top > 876f)
						{
							top = y - label.HeightF - table.Table.HeightF;
							XRControlCollection controls = report.Detail.Controls;
							XRPageBreak pageBreak = new XRPageBreak();
							pageBreak.LeftF = 0f;
							pageBreak.TopF = top;
							pageBreak.HeightF = 2f;
							controls.Add(pageBreak);
							y += 2f;
							label.TopF += 2f;
							XRTable xrTable = table.Table;
							xrTable.TopF = xrTable.TopF + 2f;
							top += 2f;
						}
						report.Detail.Controls.Add(label);
						if (notLicensed)
						{
							// The overlay uses the table's final position, so it must come after
							// any shift made above.
							report.DrawNonLicenceText(table.Table.TopF, table.Table.HeightF);
						}
						report.Detail.Controls.Add(table.Table);
						if (opManager != null && opManager.isCanceling)
						{
							return null;
						}
					}
				}
			}
			return subreport;
		}

		/// <summary>
		/// Returns null when calc has no buckets, or when the span ts is at most two of calc's
		/// intervals, measured from a fixed reference date through AddInterval. Otherwise returns
		/// the worst-bucket table from wrst. Example: if one interval is 7 days, a 14-day span
		/// hides the table and a 15-day span shows it.
		/// </summary>
		public Report_UT GetSumTable(WorstInt wrst, RVCCalculator calc, TimeSpan ts, XtraReport_TT report, ref float y)
		{
			if (calc.dataList == null || calc.dataList.Count < 1)
			{
				return null;
			}
			DateTime referenceDate = new DateTime(2000, 1, 1);
			DateTime toDate = referenceDate;
			calc.interval.AddInterval(referenceDate, ref toDate);
			if (ts.Ticks <= (toDate - referenceDate).Ticks * 2)
			{
				return null;
			}
			return wrst.CreateTable(calc.interval, report, ref y);
		}

		/// <summary>
		/// Returns the pairs in ascending key order under the default comparer. OrderBy is stable
		/// and is evaluated lazily, on enumeration.
		/// </summary>
		public IOrderedEnumerable<KeyValuePair<T, T2>> SortByKey<T, T2>(Dictionary<T, T2> dictionary)
		{
			return dictionary.OrderBy((KeyValuePair<T, T2> kp) => kp.Key);
		}
	}
}
