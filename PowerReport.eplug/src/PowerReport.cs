/*
 * Report plugin that turns archive rows into per-interval power tables. CreateReport takes the
 * panel's settings and walks each record's rows in time order. It feeds each row to a per-phase
 * and a three-phase calculator, and their results collect in a PowerValsSum for the current
 * interval. When a row falls past the interval end, the sum is kept if it holds data and the
 * boundary advances. The kept sums are sorted by end time, laid out one after another in a report,
 * and returned as a subreport.
 */
using ENVIS.Facade;
using QUADETOR.GUILib.TT.Reports;
using ENVIS.Model;
using QUADETOR.Structures;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using QUADETOR.Types;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace PowerReport.eplug
{
	[PluginIDAttribute(519)]
	[PluginDescAttribute("IEEE1459 Power analysis Report", "Create report with evaluation of powers")]
	[PluginDescAttribute("cs", "Report IEEE1459 Analýza výkonů",
		"Vytvaří protokol s vyhodnocením výkonů")]
	[PluginDescAttribute("de", "IEEE1459 Power-Analyse-Bericht",
		"Report mit Auswertung der Leistungen.")]
	public class PowerReport : IReportPlugin
	{
		private SettingPanel settingPanel;
		/// <summary>
		/// Created on first access, so the same panel and the settings it holds serve later calls.
		/// </summary>
		public ReportPage SettingPanel
		{
			get
			{
				if(settingPanel == null)
					settingPanel = new SettingPanel();
				return settingPanel;
			}
		}
		public PowerReport()
		{
		}

		/// <summary>
		/// Evaluates the powers (IEEE 1459) of every record per report interval: each universal-archive
		/// row of the main archive goes through PowerCalc (per phase) and Power3PCalc (three-phase), the
		/// interval sums (average or maximum, as set) are appended as tables.
		/// </summary>
		public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
			// True when the plugin has no licence. The flag is passed through to AddToReport.
			bool isNL = new VerifyPluginLicense().isPluginLicensed(typeof(PowerReport)) == false;
			Setting setting = this.SettingPanel.setting as Setting ?? new Setting();
			// There is nothing to compute when both calculations are switched off.
			if (!setting.Phases && !setting.Phase3)
				return null;

			List<PowerValsSum> sums = new List<PowerValsSum>();
			DateTime start = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
			for (int r = 0; r < records.Count; r++)
			{
				SmpMeasNameDB rec = records[r];
				// Fresh calculators per record, so one record's type cache and last results do not
				// carry into the next.
				PowerCalc pc = new PowerCalc();
				Power3PCalc p3 = new Power3PCalc();
				// Seeded with the range's end, as the demand report does: for AllData (no step) the one interval ends there.
				DateTime dTo = range.DateMax.ToLocalTime();
				interval.AddInterval(start, ref dTo);
				PowerValsSum sum = new PowerValsSum(dTo.ToUniversalTime(), r, setting.Phases, setting.Phase3);
				ArchDescriptionDB idInfo = new ArchDescriptionDB(0, rec.identifyDB);
				using (RowCollection table = ds.GetRows(rec, idInfo, range, session, 0, false, false, true))
				{
					foreach (QuadetorStructure row in table)
					{
						if (!(row is UniArchiveBase))
							continue;
						DateTime rTime = ((UniArchiveBase)row).Time;
						// Row times are compared against the UTC form of the locally computed
						// interval end.
						if (rTime > dTo.ToUniversalTime())
						{
							if (sum.AnyData)
								sums.Add(sum);
							// Steps the end forward until it passes the row's time, so intervals
							// without rows produce no sum.
							do
							{
								interval.AddInterval(dTo, ref dTo);
							} while (rTime > dTo.ToUniversalTime());
							sum = new PowerValsSum(dTo.ToUniversalTime(), r, setting.Phases, setting.Phase3);
						}
						if (setting.Phases && pc.Calculate(row))
							sum.Add(pc);
						if (setting.Phase3 && p3.Calculate(row))
							sum.Add3P(p3);
					}
				}
				if (sum.AnyData)
					sums.Add(sum);
			}
			if (sums.Count == 0)
				return null;

			// Sorting by end time interleaves the records' sums, so blocks of the same interval
			// stand together.
			sums.Sort(PowerValsSum.SortByDate);
			XtraReport_TT report = new XtraReport_TT(false, false);
			report.BeginUpdate();
			float y = 0;
			DateTime dtime = DateTime.MinValue;
			foreach (PowerValsSum s in sums)
			{
				// The first block of each interval gets the bookmark.
				bool bookmark = s.eTime != dtime;
				dtime = s.eTime;
				// y is the running offset passed by reference. yy starts at 0 for each block and
				// is added to y afterwards.
				float yy = 0;
				s.AddToReport(report, records[s.RecID], null, interval, ref y, bookmark, setting.Phases, setting.Phase3, setting.Maximum, null, ref yy, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, isNL);
				y += yy;
			}
			report.EndUpdate();
			XRSubreport sr = new XRSubreport();
			sr.ReportSource = report;
			return sr;
		}
	}
}
