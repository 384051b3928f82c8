/*
 * Builds an EN 61000-2 power-quality compliance report and hands it back as a DevExpress
 * subreport. CreateReport first computes weekly PQ statistics for every record and selected class
 * through CalculatePQWeek, which sets that class's limits, asks EnvisFacade for week statuses and
 * files them into IntervalData columns keyed by interval end time. After the columns are sorted it
 * optionally draws a summary grid (SummaryData) of pass, fail and no-data per record and column,
 * then per-record compliance and harmonic tables and the output of any value-list plugins chosen
 * through PreparePlugins. The report is a chain of 650-wide panels: y is the current panel's
 * position on the report and yy the position inside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;

using ENVIS.Facade;
using ENVIS.Model;

using DevExpress.XtraReports.UI;

using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraPrinting;
using Resources;
using DevExpress.Utils;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace EMC_LFReport.eplug 
{
	/// <summary>
	/// CreateReport and its helpers pass data through instance fields (setting, limits, ShowNonLic,
	/// norma), so what one helper writes there is what the next one reads, and limits also carries
	/// over between calls on the same instance.
	/// </summary>
	[PluginID(521), 
    PluginDesc("cs", "EMC_LF Report", "Vytvaří protokol dle EN61000-2..."), 
    PluginDesc("de", "EMC_LF Report", "Report nach EN 61000-2... erstellen."),
    PluginDesc("EMC_LF Report", "Create report with EN61000-2... evaluation") ] 
	
	public class EMC_LFReport : ENVIS.Facade.IReportPlugin 
	{
		/// <summary>
		/// Overwritten by AddTitle with the full standard name; AddPQWeekTable prints it in the
		/// compliance-condition header, so a caption is always drawn before the first detail table.
		/// </summary>
		string norma = "EN 61000-2";
		private SettingPanel _SettingPanel = null;
		private bool ShowNonLic = false;
		private Setting setting = null;
		/// <summary>
		/// Per-harmonic limit fractions indexed by harmonic order 1 to 50, with index 0 never set;
		/// filled by CalculatePQWeek and read by PreparePlugins for the percent-of-limit
		/// properties.
		/// </summary>
		private float[] limits = null;

		/// <summary>
		/// Created on first access and then kept, so the values entered in the panel are still
		/// there for the next report.
		/// </summary>
		public QUADETOR.GUILib.TT.Reports.ReportPage SettingPanel
		{
			get 
			{ 
				if (_SettingPanel == null) 
				{ 
					_SettingPanel = new SettingPanel();
				}
				return _SettingPanel;
			}
		}
		/// <summary>
		/// Places a new panel 10 units below the previous y, stores that new top in y and resets yy
		/// to 0. Example: starting from y = 0, the first panel sits at 10 and the next at 20.
		/// Callers replace their current panel with the result, and only this 10-unit step is added
		/// to y.
		/// </summary>
		private DevExpress.XtraReports.UI.XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            DevExpress.XtraReports.UI.XRPanel panel = new DevExpress.XtraReports.UI.XRPanel
            {
                WidthF = 650f,
                HeightF = 5f,
                LocationF = new DevExpress.Utils.PointFloat
                {
                    X = 0f,
                    Y = y = y + 10f
                }
            };
            report.Detail.Controls.Add(panel);
            yy = 0f;
            return panel;
        }
        /// <summary>
        /// Names are looked up in ds with the given types; when none of them resolves nothing is
        /// added, so a property list can come out shorter than the number of AddProp calls.
        /// </summary>
        private void AddProp(List<PropertyDescEx> prps, Type[] t, UniDataStore ds, params string[] names)
        {
            PropertyDescEx pex;
            foreach (string name in names)
            {
                pex = ds.GetProperty(name, t);
                if(pex != null)
                {
                    prps.Add(pex);
                    // Only the first name that resolves is added; later names are fallbacks for
                    // older archive layouts.
                    return;
                }
            }
        }

		/// <summary>
		/// Runs in three phases: weekly statistics for every record and class, sorting of the
		/// interval columns, then layout of the summary and detail sections. The returned
		/// XRSubreport wraps a new XtraReport_TT that is filled after being assigned as its source.
		/// </summary>
		public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range,
			IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager) 
		{ 
            // Checked once per call: it puts a non-licence text at the top of a summary and,
            // through ShowNonLic, an overlay on detail tables.
            bool nolic = !new VerifyPluginLicense().isPluginLicensed(typeof(EMC_LFReport));
            // Reset so an overlay still pending from an earlier call is not drawn in this one.
            ShowNonLic = false;

            // The SettingPanel getter creates the panel if needed, so setting is replaced by a
            // default Setting(null) only when the panel's setting is not a Setting.
            Setting setting = this.SettingPanel.setting as Setting;
            if (setting == null)
            {
                setting = new Setting(null);
            }
            // Stored in the field because CalculatePQWeek and PreparePlugins read this.setting,
            // not this local.
            this.setting = setting;
            UniDataStore ods = ds.DataStore;

            // The start is moved back to the beginning of its interval in local time, while the
            // end is used as given; both feed CalculatePQWeek and the summary columns.
            DateTime startTimeL = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
            DateTime endTimeL = range.DateMax.ToLocalTime();

            List<IntervalData> Data = new List<IntervalData>();
            bool ok = false;
            bool usePqMain = setting.UsePQMain;
            bool conn = false;
            IList<UniConfig> confsUNI;
            bool hideOK = setting.HideOK;
            bool calc1;
            bool calc2;
            bool calc3;

            // Only EN 61000-2-4 (EN == 1) uses the class selection from the settings; the other
            // standards always run class 2 limits alone.
            if (setting.EN == 1 /*EN4*/ ) {
                calc1 = setting.Class1;
                calc2 = setting.Class2;
                calc3 = setting.Class3;
            } else {
                calc1 = false;
                calc2 = true;
                calc3 = false;
            }

            try
            {
                int cnt = records.Count;
                for (int i = 0; i < cnt; i++)
                {
                    SmpMeasNameDB rec = records[i];
                    // Only one transaction is opened for the whole loop, on the first UniArch
                    // record, and it is committed in finally even when an exception is thrown.
                    if (rec.identifyDB.IsUniArch && !conn)
                    {
                        conn = true;
                        ods.BeginTransactionG(session as DevExpress.Xpo.Session);
                    }
                    // Configurations are loaded only for UniArch records; for the others confsUNI
                    // is null and CalculatePQWeek keeps the values from SetDefaultValues.
                    confsUNI = rec.identifyDB.IsUniArch ? ods.GetConfs(rec, range, session as DevExpress.Xpo.Session) : null;

                    // Each call adds one class's weeks for this record to Data; |= keeps ok true
                    // once any class has succeeded.
                    if (calc1) ok |= CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval,
                        ds, session, confsUNI, 1);
                    if (calc2) ok |= CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval,
                        ds, session, confsUNI, 2);
                    if (calc3) ok |= CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval,
                        ds, session, confsUNI, 3);
                }

                // CalculatePQWeek appends columns as it first meets them, record by record and
                // class by class, so the list is put in end-time order before any table is drawn.
                DataSort(Data);

                float yy = 0;
                XtraReport_TT report = new XtraReport_TT(false, false);
                report.BeginUpdate();
                // retSR is what the caller receives; report is its source, so everything added to
                // report later still appears in it.
                XRSubreport retSR = new XRSubreport();
                retSR.ReportSource = report;

                bool isCaption = false;
                XRLabel caption = null;
                float y = 0;
                // This text goes straight onto the Detail band, not into a panel, and only when a
                // summary is drawn.
                if(setting.Summary && nolic)
                    report.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 300));
                // The first panel is created before any caption, at y = 10.
                XRPanel panel = AddPanel(report, ref y, ref yy);
                List<Control> vals = null;
                DateRange xrng = null;
                // Plugins get this wrapper instead of opManager, so their progress reports are
                // discarded while cancellation still passes through.
                OPP opProgress = new OPP(opManager);
                Dictionary<SmpMeasNameDB, List<ArchProps>> plugProps = PreparePlugins(records, range, ds,
                    out List<IValueListFunction> plugins, out List<PluginInfo> plugInfos);
                int plugCnt = plugins.Count;
                // AddTitle sets isCaption, so when the summary draws the caption the details
                // section does not draw it again.
                if (setting.Summary)
                {
                    caption = AddTitle(panel, setting.EN, ref isCaption, ref yy);
                    // hideOK is passed as ErrOnly and big is always false here, so the summary
                    // splits above 12 columns, or into blocks of 10 in the error-only view.
                    SummaryData.AddTablesToReport(Data, records, interval, startTimeL, endTimeL, report, ref panel, ref y, ref yy,
                        hideOK, false, setting.EN == 1, calc1, calc2, calc3);

                }

                if (setting.Details)
                {
                    string sum;
                    DateTime dt;
                    // Data is in time order, so details come interval by interval, and within an
                    // interval in the order records were first added to that column.
                    foreach (IntervalData id in Data)
                    {
                        // sum is reset for every interval; the first drawn record of the interval
                        // computes it and gets a full heading, and later records of the same
                        // interval call CreateLabels with false as the last argument.
                        sum = null;

                        foreach (RecData rd in id.data)
                        {
                            SmpMeasNameDB rec = rd.rec;

                            // Set for every record considered, drawn or not; AddPQWeekTable clears
                            // it after drawing the overlay once.
                            if (nolic) ShowNonLic = true;

                            // A record with no week status in any class is never drawn, even when
                            // hideOK is off.
                            if (rd.PQWeek != null || rd.PQWeekC2 != null || rd.PQWeekC3 != null)
                            {
                                // With hideOK set, a record is drawn only when a selected class is
                                // missing or did not reach 100 % compliance.
                                if (!hideOK || (calc1 && (rd.PQWeek == null || !rd.PQWeek.OK100)
                                    || (calc2 && (rd.PQWeekC2 == null || !rd.PQWeekC2.OK100)
                                    || (calc3 && (rd.PQWeekC3 == null || !rd.PQWeekC3.OK100))
                                    )))
                                {//jen ty težké
                                    // AddTitle runs at most once per report, either here or in the
                                    // summary branch.
                                    if (!isCaption) caption = AddTitle(panel, setting.EN, ref isCaption, ref yy);
                                    if (sum == null)
                                    {
                                        // The heading's range runs from the SubInterval result for
                                        // id.time up to id.time, so it covers the interval that
                                        // ends at the column time.
                                        dt = startTimeL;
                                        interval.SubInterval(id.time, ref dt);
                                        xrng = new DateRange(dt, id.time);
                                        sum = xrng.InteliString(false);
                                        // The local range becomes the heading text, and its UTC
                                        // form stays in xrng for the plugin calls below.
                                        xrng = xrng.ToUniversal();

                                        panel.Controls.Add(Report_UT.CreateLabels(rd.rec.MeasurementPath, sum, ref yy, caption,
                                            interval != ReportInterval.AllData));
                                    }
                                    else
                                    {
                                        panel.Controls.Add(Report_UT.CreateLabels(rd.rec.MeasurementPath, sum, ref yy, caption, false));
                                    }

                                    // norm is built once per record, from the first class that has
                                    // a week status, and printed as a single source line above
                                    // that record's tables.
                                    string norm = null;

                                    // Classes are drawn in the order 1, 2, 3; a class without a
                                    // week status draws nothing.
                                    for (int j = 1; j <= 3; j++)
                                    {
                                        TWeekStatus pqWeek;
                                        switch (j)
                                        {
                                            case 3:
                                                pqWeek = rd.PQWeekC3;
                                                break;
                                            case 2:
                                                pqWeek = rd.PQWeekC2;
                                                break;
                                            default:
                                                pqWeek = rd.PQWeek;
                                                break;
                                        }
                                        if (pqWeek != null)
                                        {
                                            if (norm == null)
                                            {
                                                norm = Resources.GlobalTR.Source;
                                                // The archive name uses index 4 or 0, the same
                                                // archive number PreparePlugins and CalculatePQWeek
                                                // choose from UsePQMain.
                                                norm += ": " + SmpArchiveBase.archiveNames[usePqMain ? 4 : 0];
                                                // 4294967294 and up are treated as having no usable
                                                // aggregation period, so the label is left out; 0 is
                                                // left out as well.
                                                if (pqWeek.Period > 0 && pqWeek.Period < 4294967294)
                                                {
                                                    norm += ", " + Resources.GlobalTR.AggregationInterval + ": " + ReportInterval.GetInflectedString((int)pqWeek.Period);
                                                }
                                                panel.Controls.Add(Report_UT.CreateLabel(norm, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                                            }
                                            // setting.EN == 1 decides whether the class number
                                            // appears in the table's corner cell.
                                            AddPQWeekTable(pqWeek, panel, ref yy, j, setting.EN == 1);
                                            // Every table is followed by a new panel; AddPanel
                                            // moves y down by 10 and resets yy, so positions
                                            // inside a panel are relative to that panel.
                                            panel = AddPanel(report, ref y, ref yy);
                                            if (setting.HarmTable)
                                            {
                                                // The limit column comes from the week's merged
                                                // pqSet built by GetSumSet, and the per-phase values
                                                // from Harm2.
                                                AddHarmTable(pqWeek.Harm2, pqWeek.pqSet, panel, ref yy);
                                                // Temporarily moves back up 14 units so the footnote
                                                // sits right under the harmonic table, whose height
                                                // AddHarmTable already added plus 14.
                                                yy -= 14;
                                                panel.Controls.Add(Report_UT.CreateLabel(string.Format("* {0}({1})", Resources.GlobalTR.Limit,
                                                    string.Format(Resources.GlobalTR.Num0OfSamplesInOne1, 100, Resources.GlobalTR.Week)), TextAlignment.MiddleLeft, ref yy));
                                                yy += 14;
                                                panel = AddPanel(report, ref y, ref yy);
                                            }
                                        }
                                    }

                                    // Throws if rec is missing from the map; PreparePlugins adds
                                    // every record from records, so each rd.rec has to be one of
                                    // those same objects.
                                    List<ArchProps> plugPropsRec = plugProps[rec];
                                    // Each selected plugin runs for this record; its name is
                                    // printed once, and every control it returns goes into the
                                    // current panel followed by a new panel.
                                    for (int iPlug = 0; iPlug < plugCnt; iPlug++)
                                    {
                                        // xrng is set only while the first row of an interval is
                                        // being drawn; later records in the same interval reuse
                                        // it, and it is in UTC.
                                        vals = plugins[iPlug].Do(rec, xrng, plugPropsRec, ds, null, opProgress, session, false);
                                        if (vals != null)
                                        {
                                            panel.Controls.Add(Report_UT.CreateLabel(plugInfos[iPlug].Name, TextAlignment.MiddleCenter, ref yy));
                                            foreach (Control cx in vals)
                                            {
                                                panel.Controls.Add(Report_UT.GetXRControl(cx, 650, 315, ref yy));
                                                panel = AddPanel(report, ref y, ref yy);
                                            }
                                        }
                                    }

                                    // On cancel the partial report is still returned; the finally
                                    // block still commits the transaction.
                                    if (opManager != null && opManager.isCanceling)
                                    {
                                        report.EndUpdate();
                                        return retSR;
                                    }
                                }
                            }
                        }
                    }
                }

                // A trailing panel with no controls, left by the last AddPanel, is taken off the
                // Detail band.
                if (panel.Controls.Count == 0) report.Detail.Controls.Remove(panel);

                report.EndUpdate();
                
                return retSR; 
            }
            finally
            {
                // conn is true only once a transaction was begun, so a report with no UniArch
                // records commits nothing.
                if (conn)
                {
                    ods.CommitTransactionG(session as DevExpress.Xpo.Session);
                }
            }
		}

        /// <summary>
        /// Picks the value-list plugins named in setting.plugs and builds, for every record, the
        /// archive description and property list those plugins read. A null or empty selection
        /// yields no plugins, but the per-record properties are still built, since CreateReport
        /// looks up plugProps for every record it draws.
        /// </summary>
        private Dictionary<SmpMeasNameDB, List<ArchProps>> PreparePlugins(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, out List<IValueListFunction> plugs, out List<PluginInfo> plugsInf)
        {
            plugs = new List<IValueListFunction>();
            plugsInf = new List<PluginInfo>();
            List<PluginInfo> plugins = PluginCollection.GetPlugins<IValueListFunction>();
            // The chart plugin is placed first, so when it is selected its output comes before the
            // other plugins.
            plugins.Insert(0, new PluginInfo(typeof(GrafPlugin)));
            string[] dowork = setting.plugs;

            string nm;
            if (dowork != null && dowork.Length > 0)
            {
                foreach (PluginInfo plugin in plugins)
                {
                    nm = plugin.Name;
                    foreach (string wrk in dowork)
                    {
                        // The break stops at the first matching name, so a name listed twice in
                        // setting.plugs still creates the plugin only once.
                        if (nm == wrk)
                        {
                            plugs.Add(plugin.Create() as IValueListFunction);
                            plugsInf.Add(plugin);
                            break;
                        }
                    }
                }
            }



            UniDataStore ods = ds.DataStore;
            int cnt = records.Count;
            Dictionary<SmpMeasNameDB, List<ArchProps>> propsx = new Dictionary<SmpMeasNameDB, List<ArchProps>>();
            ArchDescriptionDB arch;
            Type[] types;
            List<PropertyDescEx> props;
            PropertyDescEx pe;
            List<ArchProps> archProps;

            // ch is passed to every GetPropertyPerc call below together with the harmonic's limit
            // fraction.
            string ch = "% Limit";
            // Archive 4 is read when UsePQMain is set and archive 0 otherwise, the same choice
            // CalculatePQWeek makes for its statistics.
            if (setting.UsePQMain)
            {
                for (int i = 0; i < cnt; i++)
                {//SmpArchiveBase.ARCH_PQMAIN
                    arch = ArchDescriptionDB.CreateArchiveDescription(4, records[i].identifyDB);
                    // Types are read per record and for the report range, so lookups match what
                    // that record's archive holds in that range.
                    types = ds.DataStore.GetTypes(records[i], 4, range);
                    props = new List<PropertyDescEx>();
                    AddProp(props, types, ods, "Frequency_f_C");
                    AddProp(props, types, ods, "U_U1_C");
                    AddProp(props, types, ods, "U_U2_C");
                    AddProp(props, types, ods, "U_U3_C");
                    AddProp(props, types, ods, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C");
                    if (setting.HarmTable && limits != null)
                    {
                        // Orders 2 to 50 for phase 1, each with limits[j] and order 1 of the same
                        // phase as the second property name; phases 2 and 3 follow in the same
                        // way.
                        for (int j = 2; j <= 50; j++)
                        {
                            // limits is filled by CalculatePQWeek, which CreateReport calls
                            // before PreparePlugins; with no successful archive description
                            // limits stays null and the harmonic properties are skipped.
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U1_h," + j + "_C", "Harmonics/Uh_U1_h,1_C");
                            // An order the archive cannot provide is skipped, so a record can end
                            // up with fewer than 49 harmonic properties per phase.
                            if (pe != null) props.Add(pe);
                        }
                        for (int j = 2; j <= 50; j++)
                        {
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U2_h," + j + "_C", "Harmonics/Uh_U2_h,1_C");
                            if (pe != null) props.Add(pe);
                        }
                        for (int j = 2; j <= 50; j++)
                        {
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U3_h," + j + "_C", "Harmonics/Uh_U3_h,1_C");
                            if (pe != null) props.Add(pe);
                        }
                    }
                    AddProp(props, types, ods, "Harmonics/THDU_THDU1_C");
                    AddProp(props, types, ods, "Harmonics/THDU_THDU2_C");
                    AddProp(props, types, ods, "Harmonics/THDU_THDU3_C");
                    AddProp(props, types, ods, "Flicker_Pst1_C");
                    AddProp(props, types, ods, "Flicker_Pst2_C");
                    AddProp(props, types, ods, "Flicker_Pst3_C");
                    AddProp(props, types, ods, "Flicker_Plt1_C");
                    AddProp(props, types, ods, "Flicker_Plt2_C");
                    AddProp(props, types, ods, "Flicker_Plt3_C");
                    archProps = new List<ArchProps>();
                    archProps.Add(new ArchProps(arch, props));
                    // Dictionary.Add throws if the same record object appears twice in records.
                    propsx.Add(records[i], archProps);
                }
            }
            else
            {
                for (int i = 0; i < cnt; i++)
                {//SmpArchiveBase.ARCH_AVG
                    arch = ArchDescriptionDB.CreateArchiveDescription(0, records[i].identifyDB);
                    types = ds.DataStore.GetTypes(records[i], 0, range);
                    props = new List<PropertyDescEx>();
                    AddProp(props, types, ods, "f_avg_f10s_C", "f_avg_f_C", "f_f10s_C", "f_f_C");
                    AddProp(props, types, ods, "U_avg_U1_C", "U_U1_C");
                    AddProp(props, types, ods, "U_avg_U2_C", "U_U2_C");
                    AddProp(props, types, ods, "U_avg_U3_C", "U_U3_C");
                    AddProp(props, types, ods, "Symmetrical Components_u2_C", "Symmetrical components_UnbU_C");
                    if (setting.HarmTable && limits != null)
                    {
                        for (int j = 2; j <= 50; j++)
                        {
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U1_h," + j + "_C", "Harmonics/Uh_U1_h,1_C");
                            if (pe != null) props.Add(pe);
                        }
                        for (int j = 2; j <= 50; j++)
                        {
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U2_h," + j + "_C", "Harmonics/Uh_U2_h,1_C");
                            if (pe != null) props.Add(pe);
                        }
                        for (int j = 2; j <= 50; j++)
                        {
                            pe = ds.DataStore.GetPropertyPerc(types, ch, limits[j], "Harmonics/Uh_U3_h," + j + "_C", "Harmonics/Uh_U3_h,1_C");
                            if (pe != null) props.Add(pe);
                        }
                    }
                    AddProp(props, types, ods, "Harmonics/THDU_avg_THDU1_C", "Harmonics/THDU_THDU1_C", "THD_THDU1_C");
                    AddProp(props, types, ods, "Harmonics/THDU_avg_THDU2_C", "Harmonics/THDU_THDU2_C", "THD_THDU2_C");
                    AddProp(props, types, ods, "Harmonics/THDU_avg_THDU3_C", "Harmonics/THDU_THDU3_C", "THD_THDU3_C");
                    AddProp(props, types, ods, "Flicker_Pst_Pst1_C");
                    AddProp(props, types, ods, "Flicker_Pst_Pst2_C");
                    AddProp(props, types, ods, "Flicker_Pst_Pst3_C");
                    AddProp(props, types, ods, "Flicker_Plt_Plt1_C");
                    AddProp(props, types, ods, "Flicker_Plt_Plt2_C");
                    AddProp(props, types, ods, "Flicker_Plt_Plt3_C");
                    archProps = new List<ArchProps>();
                    archProps.Add(new ArchProps(arch, props));
                    propsx.Add(records[i], archProps);
                }
            }

            return propsx;
        }

        /// <summary>
        /// Sets norma from EN (0, 1 or 2) and adds the caption plus the standard's description to
        /// panel; any other EN keeps the previous norma with an empty description. The caption's
        /// Bookmark with no BookmarkParent puts it at the top level of the report's document map.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel AddTitle(DevExpress.XtraReports.UI.XRPanel panel, int EN, ref bool isCaption, ref float yy)
        {
            string smerTN = "";
            switch (EN)
            {
                case 0:
                    norma = "EN 61000-2-2";
                    smerTN = Resources.GlobalTR.CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicLowVoltagePowerSupplySys4BEB3BA9;
                    break;
                case 1:
                    norma = "EN 61000-2-4";
                    smerTN = Resources.GlobalTR.CompatibilityLevelsInIndustrialPlantsForLowFrequencyConductedDisturbances;
                    break;
                case 2:
                    norma = "EN 61000-2-12";
                    smerTN = Resources.GlobalTR.CompatibilityLevelsForLowFrequencyConductedDisturbancesInPublicMediumVoltagePowerSupplyCD599670;
                    break;
            }
            isCaption = true;
            XRLabel caption = Report_UT.CreateLabel(string.Format(Resources.GlobalTR.PowerQualityEvaluationAccordingTo0, norma), TextAlignment.MiddleCenter, ref yy);
            caption.Bookmark = caption.Text;
            caption.BookmarkParent = null;
            panel.Controls.Add(caption);
            panel.Controls.Add(Report_UT.CreateLabel(
                smerTN, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
            return caption;
        }

        #region Sort
        /// <summary>
        /// List.Sort is not stable, but the end times are unique because CalculatePQWeek reuses an
        /// existing column for an equal time.
        /// </summary>
        private void DataSort(List<IntervalData> Data)
        {
            Data.Sort((a, b) => a.time.CompareTo(b.time));
        }
        #endregion

        #region Harm+PQweek Table
        /// <summary>
        /// Draws a titled table with two halves side by side: odd orders (multiples of 3 first,
        /// then the others) in cell 0 and even orders in cell 1, 25 rows each.
        /// cRate[phase][order-1] holds the per-harmonic compliance rates, and y moves down by the
        /// table height plus 14.
        /// </summary>
        private void AddHarmTable(float[][] cRate, SmpPqSettings setting, DevExpress.XtraReports.UI.XRPanel panel, ref float y)
        {
            XRLabel lab = Report_UT.CreateLabel(Resources.GlobalTR.IndividualHarmonicLimits, 0, y,
                650, TextAlignment.MiddleCenter, Report_UT.font, ref y);
            panel.Controls.Add(lab);
            Report_UT hmTable = new Report_UT(3, 2, 650, true, 1.0f, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
            hmTable.Table.LocationF = new System.Drawing.PointF(0, y);

            // Row 0 of the outer table carries the two section titles; AddHarmSubTable puts the
            // column headers in row 1 and the values in row 2.
            hmTable.SetText(0, new string[] { Resources.GlobalTR.OddHarmonics + " / "
                + Resources.GlobalTR.MultiplesOf3, Resources.GlobalTR.EvenHarmonics });

            //Vlastní data
            ushort[] harmLims = setting.harm_Limit;

            // The -1 marks where the not-multiples-of-3 heading row goes; with it this list has 25
            // entries, and the even list 2 to 50 has 25 as well, matching the 25 rows.
            AddHarmSubTable(hmTable, cRate, harmLims, 0, 25, 3, 9, 15, 21, 27, 33, 39, 45, -1, 5, 7, 11, 13, 17, 19, 23, 25, 29, 31, 35, 37, 41, 43, 47, 49);
            AddHarmSubTable(hmTable, cRate, harmLims, 1, 25, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50);

            y += hmTable.Table.SizeF.Height + 14;
            panel.Controls.Add(hmTable.Table);
        }
        /// <summary>
        /// Nests a one-row, five-column header table in row 1 and a rows-row, five-column value
        /// table in row 2 of the given cell, then fills one value row per entry of index.
        /// </summary>
        private XRTable AddHarmSubTable(Report_UT table, float[][] harm, ushort[] harmLimit, int cell, int rows, params int[] index)
        {
            XRTable headerTable = Report_UT.AddInnerTable(table.Table, 1, cell, 1, 5, 1, 25.0f, 0.45f);
            headerTable.Rows[0].Cells[0].Text = "H #";
            headerTable.Rows[0].Cells[0].Font = Report_UT.font;
            headerTable.Rows[0].Cells[1].Text = Resources.GlobalTR.Limit + " *";
            headerTable.Rows[0].Cells[1].Font = Report_UT.font;
            headerTable.Rows[0].Cells[2].Text = string.Format(Resources.GlobalTR.Phase0, 1);
            headerTable.Rows[0].Cells[2].Font = Report_UT.font;
            headerTable.Rows[0].Cells[3].Text = string.Format(Resources.GlobalTR.Phase0, 2);
            headerTable.Rows[0].Cells[3].Font = Report_UT.font;
            headerTable.Rows[0].Cells[4].Text = string.Format(Resources.GlobalTR.Phase0, 3);
            headerTable.Rows[0].Cells[4].Font = Report_UT.font;
            headerTable = Report_UT.AddInnerTable(table.Table, 2, cell, rows, 5, 1, 25.0f, 0.45f);

            // valueTable only wraps the value table so that MergeCells can be called on it.
            Report_UT valueTable = new Report_UT(1, 1);
            valueTable.Table = headerTable;

            int l = index.Length;
            for (int i = 0; i < l; i++)
            {
                int v = index[i];
                if (v < 0)
                {
                    // A negative index is a separator row that spans the row and starts the group
                    // of harmonics that are not multiples of 3.
                    valueTable.MergeCells(i, 0, 4);
                    headerTable.Rows[i].Cells[0].Text = Resources.GlobalTR.NotMultiplesOf3;
                    headerTable.Rows[i].Cells[0].BackColor = Report_UT.HeaderColor;
                    headerTable.Rows[i].Cells[0].Font = Report_UT.font;
                    continue;
                }
                // The visible number is the harmonic order; v is then decremented to the
                // zero-based index used by the limit table and by harm.
                headerTable.Rows[i].Cells[0].Text = (v--).ToString();
                // v is now zero-based, so harmonic 3 reads harmLimit[2] and harm[phase][2].
                ushort lim = harmLimit[v];
                // Stored in hundredths of a percent: 45 becomes "0.45 %", and 65535 marks settings
                // that differed within the week.
                headerTable.Rows[i].Cells[1].Text = lim == 65535 ? "???" : (lim / 100f).ToString("0.0#") + " %";
                {
                    // Each phase is checked on its own, so a missing or short phase array shows
                    // red dashes for that phase only.
                    if (harm == null || harm.Length == 0 || harm[0] == null || harm[0].Length <= v)
                    {
                        headerTable.Rows[i].Cells[2].Text = "- - -";
                        headerTable.Rows[i].Cells[2].ForeColor = Color.Red;
                    }
                    else
                    {
                        // 100 is the pass threshold handed to setCellVal.
                        setCellVal(headerTable.Rows[i].Cells[2], harm[0][v], 100f);
                    }

                    if (harm == null || harm.Length <= 1 || harm[1] == null || harm[1].Length <= v)
                    {
                        headerTable.Rows[i].Cells[3].Text = "- - -";
                        headerTable.Rows[i].Cells[3].ForeColor = Color.Red;
                    }
                    else
                    {
                        setCellVal(headerTable.Rows[i].Cells[3], harm[1][v], 100f);
                    }

                    if (harm == null || harm.Length <= 2 || harm[2] == null || harm[2].Length <= v)
                    {
                        headerTable.Rows[i].Cells[4].Text = "- - -";
                        headerTable.Rows[i].Cells[4].ForeColor = Color.Red;
                    }
                    else
                    {
                        setCellVal(headerTable.Rows[i].Cells[4], harm[2][v], 100f);
                    }
                }
            }
            // Pads rows beyond the index list with a blank so the value table keeps its full row
            // count.
            for (int i = l; i < rows; i++)
            {
                headerTable.Rows[i].Cells[0].Text = " ";
            }

            return headerTable;
        }
        /// <summary>
        /// Builds the compliance table for one week and class: a header row and seven parameter
        /// rows for frequency, voltage, unbalance, harmonics, THD, Pst and Plt. A null week draws
        /// nothing and leaves y unchanged.
        /// </summary>
        private void AddPQWeekTable(TWeekStatus PQWeek, DevExpress.XtraReports.UI.XRPanel panel, ref float y, int cls, bool EN4)
        {
            if (PQWeek == null)
                return;

            Report_UT pqTable = new Report_UT(8, 5, 650, true, 1.0f, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
            pqTable.Table.LocationF = new System.Drawing.PointF(0, y);
            //cell widths
            pqTable.SetColumnWeight(0, 372f); pqTable.SetColumnWeight(1, 175f);
            pqTable.SetColumnWeight(2, 520f); pqTable.SetColumnWeight(3, 200f);
            pqTable.SetColumnWeight(4, 173f);

            // The corner cell gets only right and bottom borders, 2 wide, and a transparent
            // background, unlike the coloured header cells.
            pqTable.Table.Rows[0].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            pqTable.Table.Rows[0].Cells[0].BorderWidth = 2;
            pqTable.Table.Rows[0].Cells[0].BackColor = Color.Transparent;
            pqTable.Table.Rows[0].Cells[0].TextAlignment = TextAlignment.MiddleLeft;

            pqTable.SetText(0, new string[] { EN4 ? string.Format(Resources.GlobalTR.Class0, cls) : "",
                                              Resources.GlobalTR.MeasuredSamples,
                                              string.Format(Resources.GlobalTR.Num0ComplianceCondition, norma),
                                              Resources.GlobalTR.ComplianceRate + " [%]", Resources.GlobalTR.Complies });


            // pqSet is the merged setting from GetSumSet; any field that differed within the week
            // holds its sentinel and prints as ???.
            SmpPqSettings setting = PQWeek.pqSet;
            float dFreq = setting.NomF;
            float dVal = setting.NomU;

            // Frequency and unbalance use single-value rows; voltage, THD, Pst and Plt use
            // per-phase rows with a samples-per-week line, and harmonics a per-phase row without
            // that line.
            SetRow(pqTable, 1, Resources.GlobalTR.Frequency, PQWeek.f_count,
                string.Format("{0}Hz < f < {1}Hz", LimStrF(setting.f_allLowBand, dFreq), LimStrF(setting.f_allHighBand, dFreq)),
                100f, PQWeek.f_vzdy);

            // Voltage limits print the absolute value and the percentage through LimStrF2, with
            // NomU as the base.
            SetRow3P(pqTable, 2, Resources.GlobalTR.Voltage, PQWeek.PocetMereni,
                string.Format("{0} < Un < {1}", LimStrF2(setting.U_allLowBand, dVal, "V"), LimStrF2(setting.U_allHighBand, dVal, "V")),
                100f, PQWeek.U_vzdy);

            SetRow(pqTable, 3, Resources.GlobalTR.Unbalance, PQWeek.PocetMereni,
                string.Format("unb < {0}%", LimStr(setting.UNB_U_allLimit)),
                100f, PQWeek.UNB_vzdy);

            // The spaces in the table title are replaced with non-breaking spaces, so the title is
            // not broken across lines inside the condition text.
            SetRow3(pqTable, 4, Resources.GlobalTR.HarmonicVoltage, PQWeek.PocetMereni, string.Format(
                 Resources.GlobalTR.SeeTables0, Resources.GlobalTR.IndividualHarmonicLimits.Replace(' ', '\u00A0')),
                100f, PQWeek.Harm);

            SetRow3P(pqTable, 5, Resources.GlobalTR.THD, PQWeek.PocetMereni,
                string.Format("THD < {0}%", LimStr(setting.THDU_Limit)),
                100f, PQWeek.THD);

            SetRow3P(pqTable, 6, "Pst", PQWeek.PocetMereni,
                string.Format("Pst < {0}", LimStr(setting.Pst_mostLimit)),
                100f, PQWeek.flickerPst);

            SetRow3P(pqTable, 7, "Plt", PQWeek.PocetMereni,
                string.Format("Plt < {0}", LimStr(setting.Plt_mostLimit)),
                100f, PQWeek.flicker);
            // Draws the unlicensed-use overlay once, then resets the flag; CreateReport sets it
            // again for every record.
            if (ShowNonLic)
                DrawNonLicenceText(panel, y, 280); 
          
            // The table height plus a 5-unit gap is added to y, which is the caller's yy.
            y += pqTable.Table.SizeF.Height + 5;
            panel.Controls.Add(pqTable.Table);

        }
        /// <summary>
        /// Limits are stored in hundredths, so 500 prints as 5.
        /// </summary>
        private string LimStr(ushort val)
        {
            if (val == 65535)
                return "???";
            else
                return (val / 100f).ToString();
        }
        /// <summary>
        /// Band values are hundredths of a percent of the nominal frequency: 9800 at 50 Hz gives
        /// 9800*50/10000 = 49.
        /// </summary>
        private string LimStrF(ushort val, float dFreq)
        {
            if (val == 65535 || dFreq == float.NegativeInfinity)
                return "???";
            else
                return (val * dFreq / 10000).ToString();
        }
        private string LimStrF2(ushort val, float dVal, string unit)
        {
            if (val == 65535 || dVal == float.NegativeInfinity)
                return "???";
            else
            {
                double factor = 1d;
                // Example: val 9000 at 230 V gives 207, shown with its unit prefix followed by
                // "(90%)".
                dVal = val * dVal / 10000;
                unit = QUADETOR.Types.QUADETORConvert.GetPrefixUnit(unit, dVal, ref factor);
                return (dVal * factor).ToString("0.#") + unit + "(" + (val / 100f).ToString() + "%)";
            }
        }

        /// <summary>
        /// Same as SetRow3, with the samples-per-week line for climit put in front of the condition
        /// text.
        /// </summary>
        private void SetRow3P(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
        {
            SetRow3(table, row, ParName, cnt, string.Format(
                Resources.GlobalTR.Num0OfSamplesInOne1, climit, Resources.GlobalTR.Week) +
                "\r\n" + cc, climit, val);
        }
        /// <summary>
        /// Writes the sample count and condition into the main row, then nests three-row tables in
        /// cells 0, 1, 3 and 4 for phases 1 to 3. val must hold at least three values, and a phase
        /// passes when its rate is at least climit.
        /// </summary>
        private void SetRow3(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
        {
            // The null entries leave cells 0, 3 and 4 for the nested tables.
            table.SetText(row, new string[] { null, cnt.ToString(), cc, null, null });
            ((XRLabel)table.Table.Rows[row].Cells[2]).Multiline = true;
            XRTable headTable = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1);
            headTable.Rows[0].Cells[0].Text = ParName;
            headTable.Rows[0].Cells[0].Font = Report_UT.font;
            headTable.Rows[0].Cells[0].Weight = 223;
            headTable.Rows[0].Cells[1].Weight = 149;
            XRTable tbl1 = Report_UT.AddInnerTable(headTable, 0, 1, 3, 1, 1);
            XRTable tbl2 = Report_UT.AddInnerTable(table.Table, row, 1, 3, 1, 1);
            XRTable tbl3 = Report_UT.AddInnerTable(table.Table, row, 3, 3, 1, 1);
            XRTable tbl4 = Report_UT.AddInnerTable(table.Table, row, 4, 3, 1, 1);
            bool dopass;
            for (int i = 0; i < 3; i++)
            {
                dopass = (val[i] >= climit);
                tbl1.Rows[i].Cells[0].Text = string.Format(Resources.GlobalTR.Phase0, i + 1);
                tbl2.Rows[i].Cells[0].Text = cnt.ToString();
                tbl3.Rows[i].Cells[0].Text = valToStr(val[i]);
                tbl4.Rows[i].Cells[0].Text = dopass ? Resources.GlobalTR.Yes : Resources.GlobalTR.No;
                tbl3.Rows[i].Cells[0].ForeColor = dopass ? Color.Green : Color.Red;
                tbl4.Rows[i].Cells[0].ForeColor = dopass ? Color.Green : Color.Red;
            }
        }
        /// <summary>
        /// Single-value row: it passes when val is at least climit, which colours the rate and
        /// verdict cells green or red; the parameter name goes into a nested two-cell table in
        /// column 0.
        /// </summary>
        private void SetRow(Report_UT table, int row, string ParName, int cnt, string cc, float climit, float val)
        {
            bool dopass = (val >= climit);
            table.SetText(row, new string[] { null, cnt.ToString(), string.Format(Resources.GlobalTR.Num0OfSamplesInOne1,
                climit, Resources.GlobalTR.Week) + "\r\n" + cc, valToStr(val), dopass ?  Resources.GlobalTR.Yes : Resources.GlobalTR.No });
            ((XRLabel)table.Table.Rows[row].Cells[2]).Multiline = true;
            table.Table.Rows[row].Cells[3].ForeColor = dopass ? Color.Green : Color.Red;
            table.Table.Rows[row].Cells[4].ForeColor = dopass ? Color.Green : Color.Red;
            XRTable headTable = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1, 34);
            headTable.Rows[0].Cells[0].Text = ParName;
            headTable.Rows[0].Cells[0].Font = Report_UT.font;
            headTable.Rows[0].Cells[0].Weight = 223;
            headTable.Rows[0].Cells[1].Weight = 149;
        }
        /// <summary>
        /// Truncates to two decimals instead of rounding: 99.999 shows 99.99. NaN, infinities and
        /// the min or max values show dashes.
        /// </summary>
        private string valToStr(float val)
        {
            if (!QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                return ((int)(val * 100) / 100f).ToString("0.00");
            else
                return "- - -";
        }
        private void setCellVal(XRTableCell cell, float val, float limit)
        {
            if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
            {
                cell.Text = "- - -";
                cell.ForeColor = Color.Red;
            }
            else
            {
                // Truncated the same way as valToStr, so 99.999 shows 99.99.
                cell.Text = ((int)(val * 100) / 100f).ToString("0.00");
                // Each per-harmonic value is a compliance rate, so it passes when it reaches 100
                // %.
                cell.ForeColor = (val >= limit) ? Color.Green : Color.Red;
            }

        }
        #endregion



        private void DrawNonLicenceText(XRControl panel, float y, XRControl parent)
        {
            panel.Controls.Add(Report_UT.CreateNonLicenceText(y, parent.HeightF));
            ShowNonLic = false;
        }
        private void DrawNonLicenceText(XRControl panel, float y, float Height)
        {
            panel.Controls.Add(Report_UT.CreateNonLicenceText(y, Height));
            ShowNonLic = false;
        }

        /// <summary>
        /// Computes weekly PQ statistics for one record and class and files every week that has
        /// samples into Data under its column end time. Returns false when there is no archive
        /// description, no statistics or no non-empty week; Data is changed only on the true path.
        /// </summary>
        private bool CalculatePQWeek(SmpMeasNameDB rec, List<IntervalData> Data, DateTime sTL, DateTime eTL, DateRange range, ReportInterval interval,
            IDataSource ds, IDisposable session, IList<UniConfig> confsUNI, int cls)
        {
            // Archive 4 or 0, the same choice PreparePlugins makes.
            ArchDescriptionDB archd = ArchDescriptionDB.CreateArchiveDescription(setting.UsePQMain ? (byte)4 : (byte)0, rec.identifyDB);
            if (archd == null)
                return false;

            IntervalData id = null;
            PqStatistics stats = null;
            // The defaults stay for every value not read from a configuration below, and for
            // everything when confsUNI is null or empty.
            SmpPqSettings Settings = new SmpPqSettings();
            Settings.SetDefaultValues(false);
            DateTime sumTime;

            if (confsUNI != null && confsUNI.Count > 0)
            {
                // Takes only the last configuration in the range; earlier ones in the same range
                // are ignored when reading the nominal values.
                UniversalConfigs ucfg = confsUNI[confsUNI.Count - 1].ToUniversalConfigs();
                // vyzvednuti nominalni hodnoty napeti
                int tmpInd = ucfg.GetConfIC("Install");
                // Missing configuration values fall back to 230 V, connection type 5 and 50 Hz.
                Settings.NomU = ucfg.GetValue<float>(tmpInd, "Unom", 230);
                // typ zapojeni
                byte cType = ucfg.GetValue<byte>(tmpInd, "cType", 5);
                Settings.cType = cType;
                // vyhodnotit jen jednu faze
                if (cType == 3 || cType == 4)
                    Settings.pqSetup |= 1u;
                float Fnom = ucfg.GetValue<float>(tmpInd, "Fnom", 50);
                Settings.NomF = Fnom;
                // fekvence hornicnich limitu vyhodnocovani
                if (Fnom == 60)
                {
                    // For 60 Hz the band is 98.33 %-101.67 % of nominal, otherwise 98 %-102 %;
                    // these match the same frequency offset on each system.
                    Settings.f_allLowBand = 9833; Settings.f_allHighBand = 10167;
                }
                else
                {
                    Settings.f_allLowBand = 9800; Settings.f_allHighBand = 10200;
                }


                tmpInd = ucfg.GetConfIC("PowerQuality");
                // F95H and F95L are read as percent and stored as hundredths: 101 becomes 10100.
                Settings.f_mostHighBand = (ushort)(ucfg.GetValue<float>(tmpInd, "F95H", 101) * 100f);
                Settings.f_mostLowBand = (ushort)(ucfg.GetValue<float>(tmpInd, "F95L", 99) * 100f);
            }

            // The limit table is indexed by harmonic order minus one, so u[1] is the 3rd harmonic
            // and u[2] the 4th. Values are in hundredths of a percent: 200 means 2 %.
            ushort[] u = new ushort[64];
            // A cls outside 1 to 3 leaves u all zero and keeps the SetDefaultValues bands and
            // flicker limits.
            if (cls == 1)
            {
                // The index is order minus one, as AddHarmSubTable reads it, so these are even
                // orders: harmonic 2 at 2 %, 4 at 1 %, and 6, 8 and 10 at 0.5 %.
                u[1] = 200; u[3] = 100; u[5] = 50; u[7] = 50; u[9] = 50;
                // Odd harmonic limits from order 11 upward in steps of 2, in hundredths of a
                // percent: u[i-1] holds harmonic i-1. Example for i=12: (0.25*10/12+0.25)*100+0.5
                // = 45.3, giving 45, the limit for the 11th harmonic.
                for (int i = 12; i <= 50; i += 2) u[i - 1] = (ushort)((0.25f * (10.0f / i) + 0.25f) * 100 + 0.5f);
                // Odd orders 3 to 21 for class 1: harmonic 3, 5 and 7 at 3 %, 9 at 1.5 %, 15 at
                // 0.3 % and 21 at 0.2 %.
                u[2] = 300; u[4] = 300; u[6] = 300; u[8] = 150; u[10] = 300; u[12] = 300; u[14] = 30; u[16] = 200; u[18] = 176; u[20] = 20;
                // From harmonic 23 on, odd orders; multiples of 3 get a fixed 0.2 %, the rest
                // follow the formula. Example for i=25: (2.27*17/25-0.27)*100+0.5 = 127.9, giving
                // 127 for the 24th slot, i.e. harmonic 25 at 1.27 %.
                for (int i = 23; i <= 50; i += 2)
                    u[i - 1] = (ushort)((i % 3 == 0) ? 20 : ((2.27f * (17.0f / i) - 0.27f) * 100 + 0.5f));
                // Band values are in hundredths of a percent of nominal: 9200 to 10800 means 92 %
                // to 108 % of Un.
                Settings.U_allLowBand = 9200;
                // Class 1 bands 92 % to 108 %, unbalance 2 %, THD 5 %, Pst 1 and Plt 0.8, all in
                // hundredths.
                Settings.U_allHighBand = 10800;
                Settings.UNB_U_allLimit = 200;
                Settings.THDU_Limit = 500;
                Settings.Pst_mostLimit = 100;
                Settings.Plt_mostLimit = 80;
            }
            else if (cls == 2)
            {
                u[1] = 200; u[3] = 100; u[5] = 50; u[7] = 50; u[9] = 50;
                // Same even-order formula as class 1. Example i = 50: (0.25*10/50+0.25)*100+0.5 =
                // 30.5, stored as 30 in u[49], i.e. 0.3 % for harmonic 50.
                for (int i = 12; i <= 50; i += 2) u[i - 1] = (ushort)((0.25f * (10.0f / i) + 0.25f) * 100 + 0.5f);
                // Class 2 differs from class 1 in harmonics 3 (5 %), 5 (6 %), 7 (5 %), 11 (3.5 %),
                // 15 (0.4 %) and 21 (0.3 %), in the voltage band of 90 % to 110 % and in THD of 8
                // %.
                u[2] = 500; u[4] = 600; u[6] = 500; u[8] = 150; u[10] = 350; u[12] = 300; u[14] = 40; u[16] = 200; u[18] = 176; u[20] = 30;
                for (int i = 23; i <= 50; i += 2)
                    u[i - 1] = (ushort)((i % 3 == 0) ? 20 : ((2.27f * (17.0f / i) - 0.27f) * 100 + 0.5f));
                Settings.U_allLowBand = 9000;
                Settings.U_allHighBand = 11000;
                Settings.UNB_U_allLimit = 200;
                Settings.THDU_Limit = 800;
                Settings.Pst_mostLimit = 100;
                Settings.Plt_mostLimit = 80;
            }
            else if (cls == 3)
            {
                // Class 3 puts harmonic 2 at 3 % and harmonic 4 at 1.5 %.
                u[1] = 300; u[3] = 150;
                // Class 3 sets every odd-indexed slot from 5 to 49 (harmonics 6 through 50) to 1
                // %; the loops that follow overwrite some of these slots.
                for (int i = 5; i < 50; i += 2) u[i] = 100;
                // Odd orders 3 to 21 for class 3: harmonic 3 at 6 %, 5 at 8 %, 7 at 7 %, 9 at 2.5
                // % and 21 at 1.75 %.
                u[2] = 600; u[4] = 800; u[6] = 700; u[8] = 250; u[10] = 500; u[12] = 450; u[14] = 200; u[16] = 400; u[18] = 353; u[20] = 175;
                // Odd orders 23 to 49 for class 3, with 1 % for multiples of 3. Example i = 25:
                // (4.5*17/25-0.5)*100+0.5 = 256.5, stored as 256 in u[24], i.e. 2.56 % for
                // harmonic 25.
                for (int i = 23; i <= 50; i += 2)
                    u[i - 1] = (ushort)((i % 3 == 0) ? 100 : ((4.5f * (17.0f / i) - 0.5f) * 100 + 0.5f));
                Settings.U_allLowBand = 8500;
                Settings.U_allHighBand = 11000;
                Settings.UNB_U_allLimit = 300;
                Settings.THDU_Limit = 1000;
                Settings.Pst_mostLimit = 100;
                Settings.Plt_mostLimit = 80;
            }
            // Slot 0 (order 1) and the slots above 49 stay 0 in every class.
            Settings.harm_Limit = u;

            // limits is filled only once per plugin instance, from whichever class is calculated
            // first, and later classes and calls reuse it. Example: limits[h] = u[h-1]/10000, so a
            // stored 500 becomes 0.05.
            if (limits == null)
            {
                limits = new float[51];
                for (int i = 0; i < 50; i++)
                    limits[i + 1] = u[i] / 10000f;
            }


            using (RowCollection rows = ds.GetRows(rec, archd, range, session, 0, false, false, true))
                stats = EnvisFacade.Instance.PqWeekCalculateStatistics(rows, interval, Settings, null, confsUNI);

            if (stats == null)
                return false;

            List<TWeekStatus> weeks = stats.WeekStatus;
            if (weeks == null)
                return false;
            // Weeks with no samples are dropped so that they make neither table rows nor report
            // columns; if none are left the record counts as not calculated.
            weeks.RemoveAll(a => a.PocetMereni == 0);
            if (weeks.Count <= 0)
                return false;

            

            // Each week's pqSet is replaced by the merge of its pqSets before it is stored, so the
            // tables later read the merged values.
            foreach (TWeekStatus w in weeks)
            {
                GetSumSet(w);
                // The column key is the week start moved on by one interval and stored as the end
                // time; eTL is only the initial value of the reference before AddInterval writes
                // it.
                sumTime = eTL;
                interval.AddInterval(w.CasZacatkuTydne, ref sumTime);

                //exists an interval for the date already?
                id = null;
                // Linear search by exact DateTime match, so weeks from different records and
                // classes land in the same column only when their computed end times are equal.
                foreach (IntervalData idx in Data)
                {
                    if (idx.time == sumTime)
                    {
                        id = idx;
                        break;
                    }
                }

                if (id == null)
                {
                    id = new IntervalData(sumTime);
                    Data.Add(id);
                }
                // A further class for the same record in the same column fills that RecData's
                // matching slot instead of adding another row.
                id.Add(rec, w, cls);
            }

            return true;
        }

        private void GetSumSet(QUADETOR.Structures.TWeekStatus PQWeek)
        {
            SmpPqSettings unificatedSetting = null;

            // Merges the settings of all configurations seen in the week: any field that differs
            // gets the sentinel 65535 (NomF gets negative infinity), which the table code shows as
            // "???". A single setting is used as is; with no settings pqSet becomes null.
            foreach (SmpPqSettings set in PQWeek.pqSets)
            {
                if (unificatedSetting == null)
                {
                    unificatedSetting = set;
                    continue;
                }
                // NomU and the remaining fields are not copied into the merged object and keep
                // SmpPqSettings defaults after the first merge.
                SmpPqSettings dummySet = new SmpPqSettings {
                    f_allHighBand = unificatedSetting.f_allHighBand == set.f_allHighBand ? unificatedSetting.f_allHighBand : (ushort)65535,
                    f_allLowBand = unificatedSetting.f_allLowBand == set.f_allLowBand ? unificatedSetting.f_allLowBand : (ushort)65535,
                    f_mostHighBand = unificatedSetting.f_mostHighBand == set.f_mostHighBand ? unificatedSetting.f_mostHighBand : (ushort)65535,
                    f_mostLowBand = unificatedSetting.f_mostLowBand == set.f_mostLowBand ? unificatedSetting.f_mostLowBand : (ushort)65535,
                    Plt_mostLimit = unificatedSetting.Plt_mostLimit == set.Plt_mostLimit ? unificatedSetting.Plt_mostLimit : (ushort)65535,
                    Pst_mostLimit = unificatedSetting.Pst_mostLimit == set.Pst_mostLimit ? unificatedSetting.Pst_mostLimit : (ushort)65535,
                    THDU_Limit = unificatedSetting.THDU_Limit == set.THDU_Limit ? unificatedSetting.THDU_Limit : (ushort)65535,
                    U_allHighBand = unificatedSetting.U_allHighBand == set.U_allHighBand ? unificatedSetting.U_allHighBand : (ushort)65535,
                    U_allLowBand = unificatedSetting.U_allLowBand == set.U_allLowBand ? unificatedSetting.U_allLowBand : (ushort)65535,
                    U_mostHighBand = unificatedSetting.U_mostHighBand == set.U_mostHighBand ? unificatedSetting.U_mostHighBand : (ushort)65535,
                    U_mostLowBand = unificatedSetting.U_mostLowBand == set.U_mostLowBand ? unificatedSetting.U_mostLowBand : (ushort)65535,
                    UNB_U_allLimit = unificatedSetting.UNB_U_allLimit == set.UNB_U_allLimit ? unificatedSetting.UNB_U_allLimit : (ushort)65535,
                    UNB_U_mostLimit = unificatedSetting.UNB_U_mostLimit == set.UNB_U_mostLimit ? unificatedSetting.UNB_U_mostLimit : (ushort)65535,
                    NomF = unificatedSetting.NomF == set.NomF ? unificatedSetting.NomF : float.NegativeInfinity,
                    harm_Limit = new ushort[64]
                };
                // Harmonic limits are compared slot by slot over all 64 entries, so only the
                // orders that differ become 65535.
                for (int i = 0; i < 64; i++)
                    dummySet.harm_Limit[i] = unificatedSetting.harm_Limit[i] == set.harm_Limit[i] ? unificatedSetting.harm_Limit[i] : (ushort)65535;
                unificatedSetting = dummySet;
            }

            // With exactly one configuration pqSet is that same object, not a copy.
            PQWeek.pqSet = unificatedSetting;
        }

        #region Records - column
        /// <summary>
        /// One summary column: its end time and one RecData per record that has a result in that
        /// period.
        /// </summary>
        public class IntervalData
        {
            public DateTime time;
            public List<RecData> data;

            public IntervalData(DateTime time)
            {
                this.time = time;
                data = new List<RecData>();
            }

            /// <summary>
            /// Matches the record by reference and stores into the class-1 slot PQWeek, replacing
            /// an earlier value for the same record.
            /// </summary>
            public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                foreach (RecData rd in data)
                {
                    if (rd.rec == rec)
                    {
                        rd.PQWeek = PQWeek;
                        return;
                    }
                }
                data.Add(new RecData(rec, PQWeek));
            }

            /// <summary>
            /// cls 2 and 3 choose their own slots and any other value goes to PQWeek, the class-1
            /// slot; records are matched by reference, so one RecData collects all classes of a
            /// record.
            /// </summary>
            public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek, int cls)
            {
                RecData rdd;
                foreach (RecData rd in data)
                {
                    if (rd.rec == rec)
                    {
                        if (cls == 2)
                            rd.PQWeekC2 = PQWeek;
                        else if (cls == 3)
                            rd.PQWeekC3 = PQWeek;
                        else
                            rd.PQWeek = PQWeek;
                        return;
                    }
                }
                rdd = new RecData { rec = rec };
                if (cls == 2)
                    rdd.PQWeekC2 = PQWeek;
                else if (cls == 3)
                    rdd.PQWeekC3 = PQWeek;
                else
                    rdd.PQWeek = PQWeek;
                data.Add(rdd);
            }
        }
        /// <summary>
        /// Up to three week results for one record in one column; a null slot means that class was
        /// not calculated or had no data for the period.
        /// </summary>
        public class RecData
        {
            public SmpMeasNameDB rec;
            public TWeekStatus PQWeek = null, PQWeekC2 = null, PQWeekC3 = null;
            public RecData()
            {
            }
            public RecData(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                this.rec = rec;
                this.PQWeek = PQWeek;
            }
        }
        #endregion

        #region OPP
        //OPeration Manager Proxy
        public class OPP : ENVIS.Facade.IOperationManager
        {
            /// <summary>
            /// May be null, in which case nothing reports cancelling and CancelOperation does
            /// nothing.
            /// </summary>
            private IOperationManager parent;
            public OPP(IOperationManager parent)
            {
                this.parent = parent;
            }
            public bool isCanceling
            {
                get { return parent != null && parent.isCanceling; }
            }
            public void CancelOperation()
            {
                if (parent != null) parent.CancelOperation();
            }
            /// <summary>
            /// Progress is ignored, so plugins cannot change the caller's progress text.
            /// </summary>
            public void ReportProgress(DownloadProgressSummary DPS, string Text) { }
        }
        #endregion

        #region Summary

        /// <summary>
        /// Built by GetAllData or GetErrData and drawn by AddReportTable; every SummaryRow's data
        /// list holds exactly one entry per element of times.
        /// </summary>
        private class SummaryData
        {
            public List<DateTime> times;
            //2D[0] cislo zaznamu; 2D[1]: 1: class1; 2: class2; 3: class3; value: 0=OK, 1=ER, -1 = no data
            public List<SummaryRow> data;

            public SummaryData(List<DateTime> times, List<SummaryRow> data)
            {
                this.times = times;
                this.data = data;
            }

            /// <summary>
            /// Makes one column per IntervalData, in Data's order, and for most intervals adds
            /// no-data columns for gaps before, between and after them. Example with daily
            /// intervals, start on the 1st, data columns ending on the 3rd and 5th and end on the
            /// 6th: columns are the 2nd (no data), 3rd, 4th (no data), 5th and 6th (no data), each
            /// named by its end time.
            /// </summary>
            public static SummaryData GetAllData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL,
                DateTime endTimeL)
            {
                List<SummaryRow> data = new List<SummaryRow>(); //record, time | 0=Ok 1=error -1=nodata
                // rec2int gives each record object its row, so RecData entries are placed by
                // reference; a RecData whose record is not in records would throw on lookup.
                int recCnt = records.Count, intCnt = Data.Count;
                Dictionary<SmpMeasNameDB, int> rec2int = new Dictionary<SmpMeasNameDB, int>();

                // The dictionary throws on duplicate record objects, so each record must appear in
                // the list only once.
                for (int i = 0; i < recCnt;)
                {
                    SmpMeasNameDB rec = records[i];
                    rec2int.Add(rec, i++);
                    data.Add(new SummaryRow(rec));
                }

                IntervalData id;

                List<DateTime> times = new List<DateTime>();

                TupleS<int, int, int> idNODATA = new TupleS<int, int, int>(-1, -1, -1);
                TupleS<int, int, int> okOKok;
                okOKok = new TupleS<int, int, int>(0, 0, 0);

                // For every interval except one hour and all data, empty periods between stored
                // intervals get their own no-data columns, so the summary grid shows gaps instead
                // of skipping them.
                bool add1step = interval.Value != ReportIntervalEnum.ONE_HOUR && interval.Value != ReportIntervalEnum.AllData;
                int cn = 0;

                DateTime step = interval.GetStartOfInterval(startTimeL);
                for (int i = 0; i < intCnt; i++)
                {
                    id = Data[i];
                    DateTime curTime = id.time;

                    if (add1step)
                    {//check for missing measurements on interval
                        interval.AddInterval(step, ref step);
                        while (step < curTime)
                        {
                            times.Add(step);
                            for (int j = 0; j < recCnt; j++)
                                data[j].data.Add(idNODATA);
                            cn++;
                            interval.AddInterval(step, ref step);
                        }
                        // step is realigned to the column just added, so the next gap search
                        // starts from the real data and not from the generated steps.
                        step = curTime;
                    }

                    times.Add(curTime);
                    for (int j = 0; j < recCnt; j++)
                        data[j].data.Add(idNODATA);

                    foreach (RecData rd in id.data)
                    {
                        // A null slot gives -1 even for a class that was not selected, so
                        // unselected classes read as no data.
                        if (rd.PQWeek == null)
                            okOKok.Item1 = -1;
                        else if (rd.PQWeek.OK100)
                            okOKok.Item1 = 0;
                        else
                            okOKok.Item1 = 1;
                        if (rd.PQWeekC2 == null)
                            okOKok.Item2 = -1;
                        else if (rd.PQWeekC2.OK100)
                            okOKok.Item2 = 0;
                        else
                            okOKok.Item2 = 1;
                        if (rd.PQWeekC3 == null)
                            okOKok.Item3 = -1;
                        else if (rd.PQWeekC3.OK100)
                            okOKok.Item3 = 0;
                        else
                            okOKok.Item3 = 1;
                        // Overwrites the no-data placeholder added just above at index cn, so each
                        // record holds exactly one entry per column in times; records with no data
                        // in this interval keep (-1,-1,-1).
                        data[rec2int[rd.rec]].data[cn] = okOKok;
                    }
                    // cn counts the columns added so far and is the index into every row's data.
                    cn++;
                }
                if (add1step)
                {
                    interval.AddInterval(step, ref step);
                    // Moves endTimeL to the end of the interval that holds the last instant before
                    // it; subtracting one millisecond keeps an end that falls exactly on a
                    // boundary from adding a whole extra empty interval.
                    interval.AddInterval(interval.GetStartOfInterval(endTimeL.AddMilliseconds(-1)), ref endTimeL);
                    while (step <= endTimeL)
                    {
                        times.Add(step);
                        for (int j = 0; j < recCnt; j++)
                            data[j].data.Add(idNODATA);
                        interval.AddInterval(step, ref step);
                    }
                }

                return new SummaryData(times, data);
            }
            /// <summary>
            /// Works from the full GetAllData grid: records that are 0 in all three classes in
            /// every column go to okRecs, and the rest (named ok here) become rows, kept only in
            /// the columns where one of them is not 0 in a selected class.
            /// </summary>
            public static SummaryData GetErrData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL,
                DateTime endTimeL, out List<SmpMeasNameDB> okRecs, out int okCnt, bool Class1, bool Class2, bool Class3)
            {
                SummaryData sd = GetAllData(Data, records, interval, startTimeL, endTimeL);
                List<DateTime> times = sd.times;
                okRecs = new List<SmpMeasNameDB>();
                List<SummaryRow> ok = new List<SummaryRow>();
                List<SummaryRow> err = new List<SummaryRow>();
                List<DateTime> times2 = new List<DateTime>();
                // Reads sd.data[0], so an empty records list throws here; every row has the same
                // length because GetAllData pads all of them together.
                int cnt = sd.data[0].data.Count;

                foreach (SummaryRow id in sd.data)
                {
                    // IsAllOK needs 0 in all three classes of every column, so -1 in any class,
                    // selected or not, keeps a record out of okRecs.
                    if (id.IsAllOK())
                    {
                        okRecs.Add(id.record);
                    }
                    else
                    {
                        ok.Add(id);
                        err.Add(new SummaryRow(id.record));
                    }
                }

                int recCntOK = ok.Count;

                TupleS<int, int, int> val;
                // Columns keep their original order, and the break lets a column enter times2 only
                // once.
                for (int i = 0; i < cnt; i++)
                {
                    for (int j = 0; j < recCntOK; j++)
                    {
                        val = ok[j].data[i];
                        // Uses non-short-circuit & on bools, which gives the same result as &&; a
                        // column stays in the error table when any selected class is not 0 for any
                        // non-compliant record, and no-data (-1) counts as a failure.
                        if ((val.Item1 != 0 & Class1) || (val.Item2 != 0 & Class2) || (val.Item3 != 0 & Class3))
                        {
                            times2.Add(times[i]);
                            // Reusing j is safe only because the break right after leaves the
                            // inner loop; this copies column i for every non-compliant record, not
                            // just the one that triggered it.
                            j = 0;
                            for (; j < recCntOK; j++)
                                err[j].data.Add(ok[j].data[i]);
                            break;
                        }
                    }
                }
                // Counts the columns left out of the error table, where every non-compliant record
                // passed all selected classes; the caller prints it as the hidden-interval count.
                okCnt = times.Count - times2.Count;

                return new SummaryData(times2, err);
            }

            /// <summary>
            /// Draws rows rowStart to rowEnd-1 and columns colStart to colEnd-1 as one table at yy
            /// in the current panel, then starts a new panel. Returns without drawing when either
            /// range is empty. With EN4 an extra column after the record name holds the class
            /// labels.
            /// </summary>
            public void AddReportTable(int rowStart, int rowEnd, int colStart, int colEnd, ReportInterval interval, DateTime startTimeL,
                XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool Class1, bool Class2, bool Class3, bool EN4)
            {
                int cols = colEnd - colStart;
                int rows = rowEnd - rowStart;

                if (cols <= 0 || rows <= 0)
                    return;

                // Over 12 columns the header dates are turned 90 degrees and the header row is
                // made taller; the tw/fw constants below are fixed width ratios chosen for each
                // width band.
                bool wideTable = cols > 12;
                Report_UT output;
                if (EN4)
                {
                    float tw = 1, fw = 1;
                    if (wideTable)
                    {
                        // Example: 20 columns give tw = 18 and fw = 300/56.25 = 5.33.
                        tw = 38f - cols;
                        // Fixed ratio for the first (class label) column in the wide layout.
                        fw = 300f / 56.25f;
                    }
                    else if (cols > 8)
                    {
                        // Example: 10 columns give tw = 5 and fw = 300/142.5 = 2.11.
                        tw = 15f - cols;
                        fw = 300f / 142.5f;
                    }
                    else
                    {
                        // Example for EN4 with 4 columns: tw = 4*250/300 = 3.33 and fw = 4*100/300
                        // = 1.33.
                        tw = cols * 250f / 300f; //values_whole_width / tableWidth
                        fw = cols * 100f / 300f; //value_firstColumn_width / tableWidth
                    }

                    // The EN4 grid has 2 + cols columns: record name, class label, then one per
                    // time column.
                    output = new Report_UT(1 + rows, 2 + cols, 650, false, tw, System.Drawing.Color.White);
                    output.SetColumnWeight(1, fw);
                }
                else
                {
                    float tw = 1;
                    if (wideTable)
                    {
                        // Example: 20 columns give tw = 23.33.
                        tw = 43.333333f - cols;
                    }
                    else if (cols > 8)
                    {
                        tw = 17.105263f - cols;
                    }
                    else
                    {
                        tw = cols * 300f / 350f; //values_whole_width / tableWidth
                    }

                    output = new Report_UT(1 + rows, 1 + cols, 650, false, tw, System.Drawing.Color.White);
                }
                XRTableCell cell = output.Table.Rows[0].Cells[0];
                cell.Text = Resources.GlobalTR.Record;
                cell.BackColor = Report_UT.HeaderColor;
                cell.TextAlignment = TextAlignment.BottomLeft;
                if (wideTable)
                {
                    // Gives the header row room for dates rotated 90 degrees; the total height is
                    // set to 100 per row including the header.
                    output.Table.HeightF = 100 * (rows + 1);
                    output.Table.Rows[0].HeightF = 100;
                }

                int j = 1, r;
                XRTableCellCollection cells;

                r = 0;
                // j starts at 1 to skip the Record header cell; with EN4 the class-label header
                // cell is only coloured and j moves past it.
                cells = output.Table.Rows[r++].Cells;
                if (EN4)
                    cells[j++].BackColor = wideTable ? Color.White : Report_UT.HeaderColor;

                // cas is the reference SubInterval writes; every header text comes from
                // SubInterval applied to the column's end time.
                DateTime cas = DateTime.MinValue;
                if (wideTable)
                {//ROTATE LABELS
                    for (int i = colStart; i < colEnd; i++)
                    {
                        cell = cells[j++];
                        cell.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0);
                        interval.SubInterval(times[i], ref cas);
                        cell.Text = interval.TimeToStringShort(cas);
                        cell.TextAlignment = TextAlignment.MiddleCenter;
                        cell.BackColor = Color.White;
                        ((XRLabel)cell).Angle = 90;
                    }
                }
                else if (interval.Value == ReportIntervalEnum.AllData || interval.Value == ReportIntervalEnum.ONE_HOUR)
                {
                    // For one-hour and all-data intervals the header is the whole range from
                    // startTimeL to the column time.
                    for (int i = colStart; i < colEnd; i++)
                    {
                        cell = cells[j++];
                        cell.Text = new DateRange(startTimeL, times[i]).InteliString(false);
                        cell.TextAlignment = TextAlignment.MiddleCenter;
                        cell.BackColor = Report_UT.HeaderColor;
                    }
                }
                else
                {
                    for (int i = colStart; i < colEnd; i++)
                    {
                        cell = cells[j++];
                        cell.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0);
                        interval.SubInterval(times[i], ref cas);
                        cell.Text = interval.TimeToStringShort(cas);
                        cell.TextAlignment = TextAlignment.MiddleCenter;
                        cell.BackColor = Report_UT.HeaderColor;
                    }
                }

                float rH = Report_UT.RowHeight;

                int rowCnt = 0;
                if (Class1) rowCnt++;
                if (Class2) rowCnt++;
                if (Class3) rowCnt++;

                // With more than one class selected, each grid cell holds an inner table with one
                // row per class; with one class, the values go straight into the row cells.
                bool needTable = rowCnt > 1;

                for (int i = rowStart; i < rowEnd; i++)
                {
                    SummaryRow id = data[i];
                    XRTableRow row = output.Table.Rows[r++];
                    row.HeightF = rH;
                    cells = row.Cells;
                    // cells[0] shows record.ToString(); value cells start at index 1, or after the
                    // class-label cell when EN4 is set.
                    cells[0].Text = id.record.ToString();
                    int lastUsed = 1;
                    if (needTable)
                    {
                        if (EN4)
                        {
                            // The class-label inner table lists only the selected classes, in
                            // order 1, 2, 3, so its rows line up with the value tables next to it.
                            XRTableRowCollection tableCells = Report_UT.AddInnerTable(output.Table, cells[lastUsed++], rowCnt, 1, 1, 22, 1.0f).Rows;
                            int l = 0;
                            if (Class1)
                                SetCell(tableCells[l++].Cells[0], string.Format(Resources.GlobalTR.Class0, "1"));
                            if (Class2)
                                SetCell(tableCells[l++].Cells[0], string.Format(Resources.GlobalTR.Class0, "2"));
                            if (Class3)
                                SetCell(tableCells[l++].Cells[0], string.Format(Resources.GlobalTR.Class0, "3"));
                        }

                        for (int k = colStart; k < colEnd; k++)
                        {
                            TupleS<int, int, int> val = id.data[k];
                            XRTableRowCollection tableCells = Report_UT.AddInnerTable(output.Table, cells[lastUsed++], rowCnt, 1, 1, 22, 1.0f).Rows;
                            int l = 0;
                            if (Class1)
                                SetCellX(tableCells[l++].Cells[0], val.Item1);
                            if (Class2)
                                SetCellX(tableCells[l++].Cells[0], val.Item2);
                            if (Class3)
                                SetCellX(tableCells[l++].Cells[0], val.Item3);
                        }
                    }
                    else if (Class1)
                    {
                        if (EN4)
                            SetCell(cells[lastUsed++], string.Format(Resources.GlobalTR.Class0, "1"));
                        for (int k = colStart; k < colEnd; k++)
                            SetCellX(cells[lastUsed++], id.data[k].Item1);
                    }
                    else if (Class2)
                    {
                        if (EN4)
                            SetCell(cells[lastUsed++], string.Format(Resources.GlobalTR.Class0, "2"));
                        for (int k = colStart; k < colEnd; k++)
                            SetCellX(cells[lastUsed++], id.data[k].Item2);
                    }
                    else if (Class3)
                    {
                        if (EN4)
                            SetCell(cells[lastUsed++], string.Format(Resources.GlobalTR.Class0, "3"));
                        for (int k = colStart; k < colEnd; k++)
                            SetCellX(cells[lastUsed++], id.data[k].Item3);
                    }
                }

                output.Table.LocationF = new System.Drawing.PointF(0, yy);
                panel.Controls.Add(output.Table);
                // Each table ends its panel, and the next table or section starts in a fresh panel
                // 7 units lower.
                panel = AddPanel(report, ref y, ref yy);
            }

            private static Color warnColor = Color.FromArgb(255, 219, 150);

            /// <summary>
            /// 0 draws a green pass mark, 1 a white mark on red, and anything else, including -1
            /// for no data, a dash on the warning background.
            /// </summary>
            private static void SetCellX(XRTableCell cel, int value)
            {
                switch (value)
                {
                    case 0:
                        cel.Font = Report_UT.fontWingdings;
                        // In the Wingdings font these characters draw as a check mark and a cross,
                        // so the font must be set before the text.
                        SetCell(cel, "ü", 0);
                        break;
                    case 1:
                        cel.Font = Report_UT.fontWingdings;
                        SetCell(cel, "û", 1);
                        break;
                    default:
                        SetCell(cel, "-", -1);
                        break;
                }
            }

            private static void SetCell(XRTableCell cel, string text, int state)
            {
                cel.TextAlignment = TextAlignment.MiddleCenter;
                cel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0);
                cel.Text = text;
                switch (state)
                {
                    case -1:
                        cel.BackColor = warnColor;
                        break;
                    case 0:
                        cel.ForeColor = Color.Green;
                        break;
                    case 1:
                        cel.ForeColor = Color.White;
                        cel.BackColor = Color.Red;
                        break;
                }
            }
            private static void SetCell(XRTableCell cel, string text)
            {
                cel.TextAlignment = TextAlignment.MiddleCenter;
                cel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0);
                cel.Text = text;
            }

            /// <summary>
            /// Adds the summary tables and returns false without drawing anything when no class is
            /// selected. In error-only mode fully compliant records get their own one-column table
            /// dated endTimeL and the rest of the grid is split into fixed blocks; otherwise the
            /// full grid is split along grouping periods once it exceeds lenMax columns.
            /// </summary>
            public static bool AddTablesToReport(
                List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL,
                XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool ErrOnly, bool big, bool EN4, bool Class1, bool Class2, bool Class3)
            {
                if (!Class1 && !Class2 && !Class3)
                    return false;

                List<SmpMeasNameDB> okRecs = null; int okCnt = 0;
                // Only the error-only path sets okRecs and okCnt; otherwise they stay null and 0.
                SummaryData data = ErrOnly ? GetErrData(Data, records, interval, startTimeL, endTimeL, out okRecs, out okCnt, Class1, Class2, Class3)
                    : GetAllData(Data, records, interval, startTimeL, endTimeL);

                if (okRecs != null && okRecs.Count > 0)
                {
                    List<DateTime> tms = new List<DateTime>();
                    tms.Add(endTimeL);
                    List<SummaryRow> clms = new List<SummaryRow>();
                    SummaryRow d;
                    foreach (SmpMeasNameDB rec in okRecs)
                    {
                        d = new SummaryRow(rec);
                        d.data.Add(new TupleS<int, int, int>(0, 0, 0));
                        clms.Add(d);
                    }
                    // ReportInterval.Custom is neither AllData nor ONE_HOUR, so this single column
                    // takes AddReportTable's default header branch.
                    SummaryData nuevo = new SummaryData(tms, clms);
                    // Adds a one-column table with every record marked OK in all classes; it is
                    // drawn whenever at least one record is fully compliant, and it lists only
                    // those fully compliant records.
                    nuevo.AddReportTable(0, clms.Count, 0, 1, ReportInterval.Custom, startTimeL, report, ref panel, ref y, ref yy, Class1, Class2, Class3, EN4);
                }

                int edat = data.times.Count, cols = data.data.Count;
                // Column limit before splitting: 12, or 31 when big.
                int lenMax = big ? 31 : 12;

                if (edat > lenMax)
                {
                    int iTo = 0;
                    if (ErrOnly)
                    {
                        // In the error-only view the columns are split into fixed blocks of 10 (or
                        // 30 when big), not by calendar boundaries. Example: 23 columns become
                        // 0-10, 10-20 and 20-23.
                        lenMax = big ? 30 : 10;
                        while (iTo < edat)
                        {
                            iTo += lenMax;
                            // The clamp against edat keeps the last block within the real column
                            // count.
                            data.AddReportTable(0, cols, iTo - lenMax, iTo > edat ? edat : iTo, interval, startTimeL, report, ref panel, ref y, ref yy, Class1, Class2, Class3, EN4);
                        }
                    }
                    else
                    {
                        // Each interval maps to a grouping period that depends on big, for example
                        // Month columns grouped by Week, or by Month when big; intervals not
                        // listed keep AllData.
                        ReportInterval interval2 = ReportInterval.AllData;
                        switch (interval.Value)
                        {
                            case ReportIntervalEnum.SIX_HOURS:
                                interval2 = big ? ReportInterval.Hours6 : ReportInterval.Hours2;
                                break;
                            case ReportIntervalEnum.Day:
                                interval2 = big ? ReportInterval.Day : ReportInterval.Hours8;
                                break;
                            case ReportIntervalEnum.Month:
                                interval2 = big ? ReportInterval.Month : ReportInterval.Week;
                                break;
                            case ReportIntervalEnum.Month6:
                                interval2 = big ? ReportInterval.Month6 : ReportInterval.Month2;
                                break;
                            case ReportIntervalEnum.Year:
                                interval2 = big ? ReportInterval.Year2 : ReportInterval.Year;
                                break;
                            case ReportIntervalEnum.Year5:
                                interval2 = big ? ReportInterval.Year5 : ReportInterval.Year2;
                                break;
                            case ReportIntervalEnum.Year10:
                                interval2 = big ? ReportInterval.Year25 : ReportInterval.Year10;
                                break;
                        }
                        int fromi = 0;
                        DateTime next = DateTime.MinValue, act = DateTime.MinValue;

                        // Starts a new table each time a column enters a different coarser
                        // interval2 period. The first pass has act = MinValue and fromi = iTo = 0,
                        // so it calls AddReportTable with zero columns, which returns at once.
                        while (iTo < edat)
                        {
                            // A column's group is the start of the grouping period that contains
                            // the start of that column's interval.
                            interval.SubInterval(data.times[iTo], ref next);
                            next = interval2.GetStartOfInterval(next);
                            if (next != act)
                            {
                                data.AddReportTable(0, cols, fromi, iTo, interval, startTimeL, report, ref panel, ref y, ref yy, Class1, Class2, Class3, EN4);
                                fromi = iTo;
                                act = next;
                            }
                            iTo++;
                        }
                        // Draws the last group, from the most recent break to the final column.
                        data.AddReportTable(0, cols, fromi, edat, interval, startTimeL, report, ref panel, ref y, ref yy, Class1, Class2, Class3, EN4);
                    }
                }
                else
                {
                    data.AddReportTable(0, cols, 0, edat, interval, startTimeL, report, ref panel, ref y, ref yy, Class1, Class2, Class3, EN4);
                }

                // okCnt is set only in error-only mode, so this line appears only there.
                if (okCnt > 0)
                {
                    panel.Controls.Add(Report_UT.CreateLabel(string.Format(Resources.GlobalTR.Num0IntervalsComplyToTheRequirementsAndWereHiden, okCnt)
                        , 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                }

                return true;
            }


            /// <summary>
            /// Same as the outer AddPanel, but with a 7-unit gap.
            /// </summary>
            private static DevExpress.XtraReports.UI.XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
            {
                DevExpress.XtraReports.UI.XRPanel panel = new DevExpress.XtraReports.UI.XRPanel
                {
                    WidthF = 650f,
                    HeightF = 5f,
                    LocationF = new DevExpress.Utils.PointFloat
                    {
                        X = 0f,
                        Y = y = y + 7f
                    }
                };
                report.Detail.Controls.Add(panel);
                yy = 0f;
                return panel;
            }
        }
        /// <summary>
        /// One record's row in the summary grid, one (class1, class2, class3) tuple per column.
        /// </summary>
        private class SummaryRow
        {
            public SmpMeasNameDB record;
            public List<TupleS<int, int, int>> data;

            public SummaryRow(SmpMeasNameDB record)
            {
                this.record = record;
                data = new List<TupleS<int, int, int>>();
            }

            /// <summary>
            /// An empty row counts as all OK, and -1 in any class counts as not OK.
            /// </summary>
            public bool IsAllOK()
            {
                foreach (TupleS<int, int, int> t in data)
                    if (t.Item1 != 0 || t.Item2 != 0 || t.Item3 != 0)
                        return false;
                return true;
            }
        }
        #endregion
    }
}
