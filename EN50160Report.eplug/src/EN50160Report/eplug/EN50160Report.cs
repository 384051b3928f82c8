/*
 * Builds a DevExpress subreport that rates the given measurement records against EN 50160
 * power-quality limits and lists their voltage events. CreateReport copies the panel settings into
 * the setting field, which the helpers then read. For each record it picks harmonic limits, runs
 * the event pass (CalculatePQEvents) and then the weekly pass (CalculatePQWeek). Both passes write
 * into one list of IntervalData, keyed by interval end time. That list is sorted and rendered:
 * first the optional SummaryData tables, then, per interval and record, the weekly chart and
 * tables, the event tables and the output of the selected chart plugins, each in its own stacked
 * panel. The ShowNonLic flag is shared by the table builders and places one watermark per record
 * in unlicensed use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Text;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.GUILib;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Model;
using ENVIS.Facade;
using QUADETOR.GUILib.TT.Reports;
using System.IO;
using System.Xml.Serialization;
using System.Linq.Expressions;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.Xpo;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace EN50160Report.eplug
{
    /// <summary>
    /// Třída inciující plugin.
    /// </summary>
    [ENVIS.Model.PluginID(520), ENVIS.Model.PluginDesc("EN50160 Report", "Create report with EN50160 evaluation"),
     ENVIS.Model.PluginDesc("cs", "EN50160 Report", "Vytvaří protokol dle EN50160"),
     ENVIS.Model.PluginDesc("de", "EN50160 Bericht", "Report nach EN 50160 erstellen.")]
    public partial class EN50160Report : ENVIS.Facade.IReportPlugin
    {
        /// <summary>
        /// Cached on first access so that the settings the user edits in the panel are the ones
        /// read by CreateReport.
        /// </summary>
        private SettingPanel _SettingPanel;       
        /// <summary>
        /// Set once per record while unlicensed and cleared by DrawNonLicenceText, so each record
        /// gets the watermark on its first table only.
        /// </summary>
        bool ShowNonLic = false;
        /// <summary>
        /// Set at the start of CreateReport. PreparePlugins, CalculatePQEvents, CalculatePQWeek,
        /// SetTable and AddEventsTable read this field rather than taking a parameter, so they only
        /// give meaningful results after CreateReport has assigned it.
        /// </summary>
        private Setting setting;

        /// <summary>
        /// Vrací panel s nastavením generátoru reportu, nebudeli nastavení použito vlpouští se null a uvažují se DefaultSetting
        /// </summary>
        public  ReportPage SettingPanel
        {
            get
            {
                // Creates the panel on first access, so the property never returns null and
                // CreateReport can read its setting member without checking the panel.
                if (_SettingPanel == null)
                {
                    _SettingPanel = new SettingPanel();
                }
                return _SettingPanel;
            }
        }

        //třída, kde se INtervaly serazují do samostatnuých bloků a další informace
        public class IntervalData
        {
            /// <summary>
            /// Local end time of the interval. Both calculation passes look an entry up by exact
            /// equality on this value, and DataSort orders the list by it, so one DateTime value
            /// stands for exactly one interval.
            /// </summary>
            public DateTime time;
            /// <summary>
            /// One entry per record that has events, a weekly status, or both, in this interval.
            /// Both Add overloads search or append here.
            /// </summary>
            public List<RecData> data;
            public IntervalData(DateTime time)
            {
                this.time = time;
                data = new List<RecData>();
            }
            /// <summary>
            /// Used by the event pass, which always appends a new entry for the record. It returns
            /// the record's 9x10 duration-by-band counter so the caller can increment it in place.
            /// </summary>
            public uint[,] Add(SmpMeasNameDB rec, SortedList<EventRow> lstOver, SortedList<EventRow> lstUnder)
            {
                // The lists are stored by reference, so the events CalculatePQEvents adds to them
                // after this call still end up in this entry.
                RecData c = new RecData(rec) { lstOver = lstOver, lstUnder = lstUnder };
                data.Add(c);
                return c.table;
            }
            /// <summary>
            /// Used by the weekly pass. It attaches the weekly status to an entry already created
            /// by the event pass, so events and statistics for one record share one RecData. This
            /// only works if the event pass for the record runs first.
            /// </summary>
            public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                // Linear search comparing the record with ==. The list holds at most one entry per
                // record, so it stays short.
                foreach (RecData b in data)
                    if (b.rec == rec)
                    {
                        b.PQWeek = PQWeek;
                        return;
                    }
                // No event entry exists, for example because the event tables are off or the
                // record's event pass ended before this interval. A weekly-only entry is created,
                // with a null table and null lists.
                data.Add(new RecData(rec, PQWeek));
            }
        }
        /// <summary>
        /// Per-record data for one interval. The table is null when the entry came only from the
        /// weekly pass.
        /// </summary>
        public class RecData
        {
            /// <summary>
            /// The record whose data this entry holds. SummaryData maps it back to its row through
            /// a dictionary built from the records list.
            /// </summary>
            public SmpMeasNameDB rec;
            /// <summary>
            /// Weekly compliance status from the PQ archive, with pqSet already merged by
            /// GetSumSet. Null when the weekly pass did not run or found no week for this interval.
            /// </summary>
            public TWeekStatus PQWeek;
            /// <summary>
            /// Event counts indexed [duration class, voltage band]. CalculatePQEvents increments
            /// them in place through the reference returned by IntervalData.Add.
            /// </summary>
            public uint[,] table;
            /// <summary>
            /// Kept overvoltage rows, plus a Total of all overvoltage events seen. Null when
            /// neither detail lists nor summary counts need them, or when the events came from the
            /// older archive format.
            /// </summary>
            public SortedList<EventRow> lstOver;
            /// <summary>
            /// Same as lstOver for undervoltage events, which are those whose maximum is below the
            /// nominal voltage.
            /// </summary>
            public SortedList<EventRow> lstUnder;
            public RecData(SmpMeasNameDB rec)
            {
                this.rec = rec;
                // The first index is the duration class (9 classes, 10 ms up to 3 min and above).
                // The second is the voltage band: 0..4 are swells from highest to lowest, 5..9 are
                // dips from shallowest to deepest.
                table = new uint[9, 10];
                for (int i = 0; i < 9; i++)
                    for (int j = 0; j < 10; j++)
                        table[i, j] = 0;
            }
            /// <summary>
            /// Weekly-only entry. The table and both lists stay null, and isZeroDISDIP and the null
            /// checks in CreateReport treat them as empty.
            /// </summary>
            public RecData(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                this.rec = rec;
                this.PQWeek = PQWeek;

            }
            /// <summary>
            /// A null table, meaning no event data was read, counts as "no events".
            /// </summary>
            public bool isZeroDISDIP()
            {
                if (table == null)
                    return true;

                var theArray = table;
                {
                    // Loops over the array's own bounds rather than fixed sizes and returns false
                    // at the first positive count. For example, a single event counted in
                    // table[2,7] makes the result false.
                    var bLimit = theArray.GetUpperBound(0);
                    var eLimit = theArray.GetUpperBound(1);
                    for (var b = theArray.GetLowerBound(0); b <= bLimit; b++)
                    {
                        for (var e = theArray.GetLowerBound(1); e <= eLimit; e++)
                            if (theArray[b, e] > 0)
                                return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// A CyclicList is pre-filled with null slots, so the nulls are removed before sorting.
            /// Sort==1 orders by start time. Otherwise a newest-events list (Selection==1) is in
            /// rotation order and is re-sorted by magnitude: largest swells first, deepest dips
            /// first. Magnitude-sorted lists are already in order.
            /// </summary>
            public void SortEvents(byte Sort, byte Selection)
            {
                // The two lists are handled independently, and a null list is skipped, so an entry
                // with only one kind of event list is fine.
                if (lstOver != null)
                {
                    // For a SortedList there are no null slots, so RemoveAll changes nothing. For
                    // a CyclicList it drops the unused pre-filled slots, e.g. capacity 5 with 2
                    // events leaves 2 rows.
                    lstOver.RemoveAll(ISNULL);
                    // Sort==1 takes precedence over the selection mode and orders both lists
                    // chronologically.
                    if (Sort == 1)
                        lstOver.Sort(new EventRow.CompByStart());
                    else if (Selection == 1)
                        lstOver.Sort(new EventRow.CompByMaxDesc());
                }
                if (lstUnder != null)
                {
                    // Same cleanup as for the overvoltage list. The ascending magnitude comparer
                    // below puts the lowest voltage, the deepest dip, first.
                    lstUnder.RemoveAll(ISNULL);
                    if (Sort == 1)
                        lstUnder.Sort(new EventRow.CompByStart());
                    else if (Selection == 1)
                        lstUnder.Sort(new EventRow.CompByMax());
                }
            }
            /// <summary>
            /// Predicate used by RemoveAll to drop the empty ring-buffer slots.
            /// </summary>
            static bool ISNULL(EventRow a) => a == null;
        }
        /// <summary>
        /// Wraps the caller's operation manager for the chart plugins. Cancellation is forwarded
        /// and progress reports are dropped, so plugins cannot overwrite the main progress text.
        /// </summary>
        public class OPP : IOperationManager
        {
            /// <summary>
            /// May be null, and every member checks it before use.
            /// </summary>
            private IOperationManager parent;
            public OPP(IOperationManager parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Without a parent, the operation is never reported as canceling.
            /// </summary>
            public bool isCanceling => parent != null ? parent.isCanceling : false;

            public void CancelOperation()
            {
                if (parent != null)
                    parent.CancelOperation();
            }
            public void ReportProgress(DownloadProgressSummary DPS, string Text) { }
        }
        /// <summary>
        /// Vytvoří report pro zadaný čas a zařízení
        /// </summary>
        public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, QUADETOR.Types.DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
        {
            {
                // Checked once per call. The result decides the fixed watermark over the summary
                // and whether ShowNonLic is raised for each rendered record.
                bool isNotLic = !new VerifyPluginLicense().isPluginLicensed(typeof(EN50160Report));
                // Reset because the flag is an instance field that an earlier call may have left
                // set.
                ShowNonLic = false;
                // When the panel has not produced a Setting, defaults are used.
                Setting setting = this.SettingPanel.setting as Setting ?? new Setting(null);
                // Must happen before PreparePlugins and the two calculation passes, which read
                // this.setting instead of the local variable.
                this.setting = setting;
                // The start is aligned to the interval grid so that interval end times match
                // between the event pass, the weekly pass and the summary.
                DateTime startTimeL = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
                // The end is not aligned to the grid. SummaryData aligns it itself when it adds
                // trailing columns.
                DateTime endTimeL = range.DateMax.ToLocalTime();
                // Shared collector filled by both calculation passes, with one IntervalData per
                // interval end time across all records.
                List<IntervalData> Data = new List<IntervalData>();

                // With HideOK, the detail part skips records without findings, and the summary
                // uses GetErrData to show only failing columns and records.
                bool onlyErr = setting.HideOK;

                bool showDetail = setting.Details;
                bool showSummary = setting.Summary;

                bool showTable = setting.ShowTable;
                // Charts and tables exist only in the detail part, so a graph request without
                // details is ignored.
                bool showGraph = setting.ShowGraph && showDetail;
                // Weekly statistics are needed for the detail part only when a chart or the weekly
                // table will be drawn.
                bool showPQWeek = showDetail && (showGraph || showTable);

                // The event pass is needed for details when the DIS/DIP table or any event list is
                // requested. For example, MaxOver = 5 with ShowDISDIP off still enables it.
                bool showDetEvtTable = showDetail && (setting.ShowDISDIP || setting.MaxOver > 0 || setting.MaxUnder > 0);

                bool showSumEvtTable = showSummary && (setting.ShowSumOver || setting.ShowSumUnder);

                // The event pass runs if either the detail part or the summary needs event data.
                bool showEventTable = showDetEvtTable || showSumEvtTable;
                // Decides whether CalculatePQWeek runs: for the detail weekly outputs, or for the
                // compliance column of the summary.
                bool showAnyTable = showPQWeek || showSummary && setting.ShowSumPQ;
                // Harmonic limits as fractions, indexed by harmonic order (index 0 unused, 1 the
                // fundamental), 26 entries so that indexes 2..25 are valid in PreparePlugins.
                float[] myHarmLim = new float[] { 1f, 1f, .02f, .05f, .01f, .06f,
                .005f, .05f, .005f, .015f, .005f, .035f, .005f,
                .03f, .005f, .005f, .005f, .02f, .005f, .015f,
                .005f, .005f, .005f, .015f, .005f, .015f };
                {
                    // One limit array per record, in the same order as records. PreparePlugins
                    // indexes it with the same loop index.
                    int cnt = records.Count;
                    float[][] harmLimits = new float[cnt][];
                    int len;
                    // Custom limits overwrite the shared default array in place. Every record that
                    // does not get its own copy below then uses them.
                    if (setting.UseCustomLimits && setting.pqConf != null)
                    {
                        var harm_Limit = setting.pqConf.harm_Limit;
                        if (harm_Limit != null)
                        {
                            // Custom limits are stored scaled by 10000, e.g. 500 becomes .05. At
                            // most 25 entries are taken, filling indexes 1..25.
                            len = harm_Limit.Length;
                            if (len > 25)
                                len = 25;
                            // Entry j goes to harmonic order j+1. For example, harm_Limit[1] = 500
                            // sets order 2 to .05.
                            for (int j = 0; j < len; j++)
                                myHarmLim[1 + j] = (harm_Limit[j] / 10000F);
                        }
                    }
                    // Records whether a transaction was begun, so the finally block commits only
                    // in that case.
                    bool tran = false;
                    XRSubreport subrep;
                    try
                    {
                        var dataStore = ds.DataStore;

                        // Per record: choose limits, store them, then run the event pass and the
                        // weekly pass. All records fill the same Data list.
                        for (int i = 0; i < cnt; i++)
                        {
                            SmpMeasNameDB record = records[i];
                            // One transaction is opened for the first universal-archive record and
                            // is committed in the finally block even if building fails.
                            if (record.identifyDB.IsUniArch && tran == false)
                            {
                                tran = true;
                                // Only one transaction is opened per report, however many
                                // universal-archive records follow.
                                ds.DataStore.BeginTransactionG(session as Session);
                            }
                            // Configurations of a universal-archive record over the report range.
                            // The event pass and the limit lookup fall back to defaults when this
                            // is null, as it is for other archive types.
                            IList<UniConfig> confsUNI = record.identifyDB.IsUniArch ? ds.DataStore.GetConfs(record, range, session as Session) : null;
                            float[] myLimits = null;
                            // Without custom limits, the newest device configuration in range
                            // supplies the harmonic limits, starting from order 2. Its values
                            // divide by 100, e.g. 5 becomes .05. The defaults fill any order it
                            // does not give.
                            if (setting.UseCustomLimits == false)
                                if (confsUNI != null && confsUNI.Count > 0)
                                {
                                    var conf = confsUNI[confsUNI.Count - 1];
                                UniversalConfigs uConf = new UniversalConfigs();
                                uConf.SetConfigDescription(new ByteArray(conf.Description.Data));
                                uConf.SetConfigData(new ByteArray(conf.Data.Data));
                                    // j first holds the index of the PowerQuality configuration
                                    // block and is reused below as the loop counter.
                                    int j = uConf.GetConfIC(@"PowerQuality");
                                    float[] HarmLimit = uConf.GetValue<float[]>(j, @"HARM", null);
                                    if (HarmLimit != null && HarmLimit.Length > 0)
                                    {
                                        // A fresh 26-entry copy per record, so one device's limits
                                        // change neither the defaults nor another record's limits.
                                        myLimits = new float[26];
                                        myHarmLim.CopyTo(myLimits, 0);
                                        len = HarmLimit.Length;
                                        // At most 24 values fit the orders 2..25. Extra values are
                                        // ignored.
                                        if (len > 24)
                                            len = 24;
                                        for (j = 0; j < len; j++)
                                            myLimits[2 + j] = (HarmLimit[j] / 100F);
                                    }
                                }
                            // Records without device limits share the default or custom array
                            // instance. It is only read from here on.
                            if (myLimits == null)
                                myLimits = myHarmLim;
                            // Stored at the record's index so that PreparePlugins can match limits
                            // to records.
                            harmLimits[i] = myLimits;
                            // The event pass must run before the weekly pass because
                            // IntervalData.Add(rec, PQWeek) merges into the entry the event pass
                            // created.
                            if (showEventTable)
                                CalculatePQEvents(record, Data, startTimeL, endTimeL, range, interval, ds, session, confsUNI);
                            // Runs after the event pass, so the weekly status is attached to the
                            // same RecData as the events.
                            if (showAnyTable)
                                CalculatePQWeek(record, Data, startTimeL, endTimeL, range, interval, ds, session, confsUNI);
                        }
                        // Both passes append intervals in per-record order, so the combined list
                        // is re-sorted by end time before rendering.
                        DataSort(Data);
                        // y is the report-level vertical position of the next panel, while yy is
                        // the position inside the current panel.
                        float y = 0f;
                        XtraReport_TT report = new XtraReport_TT(false, false);

                        // Every exit through the code below pairs this with EndUpdate: the cancel
                        // return and the normal end.
                        report.BeginUpdate();
                        // The subreport is what the caller receives, and the report built here is
                        // its source.
                        subrep = new XRSubreport();
                        subrep.ReportSource = report;
                        // Records whether the main title has been placed, so it appears once:
                        // above the summary, or before the first detail block.
                        bool isC = false;
                        XRLabel caption = null;
                        float yy = 0;
                        // The watermark is placed at a fixed position over the summary when the
                        // report is unlicensed.
                        if (isNotLic && setting.Summary && (setting.ShowSumPQ || setting.ShowSumUnder || setting.ShowSumOver))
                            report.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 300));
                        // First panel. Later content always goes into the panel most recently
                        // returned by AddPanel.
                        XRPanel panel = AddPanel(report, ref y, ref yy);

                        List<Control> lc = null;
                        // Set when the first record of each interval is rendered, and reused for
                        // the plugin calls of later records in that interval.
                        QUADETOR.Types.DateRange dateRangeUTC = null;
                        // Created once and shared by all plugin calls of this report.
                        OPP opp = new OPP(opManager);
                        // Built once for all records. plugs and plugsInf are parallel lists, so
                        // plugsInf[i] describes plugs[i].
                        Dictionary<SmpMeasNameDB, List<ArchProps>> Plugins = PreparePlugins(records, range, ds, harmLimits, out IList<IValueListFunction> plugs, out IList<PluginInfo> plugsInf);
                        int plugsCnt = plugs.Count;
                        if (showSummary)
                        {
                            // The title is placed at the top of the first panel, before the
                            // summary tables.
                            caption = AddTitle(panel, ref isC, ref yy);
                            if (ShowNonLic)
                                report.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 280));
                            // panel, y and yy are passed by ref because the summary appends its
                            // own panels and the detail part must continue below them. false for
                            // big selects the 12-column layout.
                            SummaryData.AddTablesToReport(Data, records, interval, startTimeL, endTimeL, report, ref panel, ref y, ref yy, onlyErr, false, setting.ShowSumPQ, setting.ShowSumUnder, setting.ShowSumOver);
                        }
                        if (showDetail)
                        {
                            // Data is sorted by end time, so the detail part is chronological.
                            // Within an interval, records come in the order they were added.
                            foreach (IntervalData ii in Data)
                            {
                                // Reset for each interval. Null means the interval header text has
                                // not been produced yet.
                                string str = null;
                                foreach (RecData intervalData in ii.data)
                                {
                                    SmpMeasNameDB rec = intervalData.rec;
                                    // Sorting happens only now, after all events were collected,
                                    // because the kept lists were ordered for selection, not for
                                    // display.
                                    intervalData.SortEvents(setting.Sort, setting.Selection);
                                    // Each rendered record may get one watermark, on the first
                                    // table drawn for it.
                                    if (isNotLic)
                                        ShowNonLic = true;
                                    // Empty means no counted events and both lists absent or
                                    // without rows.
                                    bool isZero = intervalData.isZeroDISDIP();
                                    bool overZero = intervalData.lstOver == null || intervalData.lstOver.Count == 0;
                                    bool underZero = intervalData.lstUnder == null || intervalData.lstUnder.Count == 0;
                                    // Lists used only for summary totals keep no rows, so they
                                    // count as empty here. A record with no counts, no rows and no
                                    // weekly status adds nothing to the details.
                                    if (isZero == false || overZero == false || underZero == false || intervalData.PQWeek != null)
                                    {
                                        // With HideOK, a record is hidden when it has no events
                                        // and either weekly output is off or its week complies.
                                        if (onlyErr)
                                            if (((showPQWeek == false || (intervalData.PQWeek != null && intervalData.PQWeek.OK))) && isZero && overZero && underZero && underZero)
                                                continue;
                                        // Covers the case where the summary was off or produced
                                        // the title's panel content differently, so the title
                                        // still appears once before the first detail.
                                        if (isC == false)
                                            caption = AddTitle(panel, ref isC, ref yy);
                                        // Only the first record of an interval computes the date
                                        // range, and the header marks the interval. Later records
                                        // reuse the text and the UTC range passed to the plugins.
                                        if (str == null)
                                        {
                                            DateTime starttime = startTimeL;
                                            // Derives the interval's start from its end time into
                                            // starttime, which is first seeded with the report
                                            // start.
                                            interval.SubInterval(ii.time, ref starttime);
                                            dateRangeUTC = new QUADETOR.Types.DateRange(starttime, ii.time);
                                            // The header text is built from the local range, and
                                            // the range is then converted to UTC for the plugins.
                                            str = dateRangeUTC.InteliString(false);
                                            dateRangeUTC = dateRangeUTC.ToUniversal();
                                            // The last argument is true only for the first record
                                            // of an interval, and only when the report is not a
                                            // single AllData interval.
                                            panel.Controls.Add(Report_UT.CreateLabels(intervalData.rec.MeasurementPath, str, ref yy, caption, interval != ReportInterval.AllData));
                                        }
                                        else
                                            panel.Controls.Add(Report_UT.CreateLabels(intervalData.rec.MeasurementPath, str, ref yy, caption, false));
                                        // Weekly outputs exist only when the weekly pass attached
                                        // a status for this record and interval.
                                        if (intervalData.PQWeek != null)
                                        {
                                            if (showGraph)
                                            {

                                                // Each chart and table goes into its own panel, so a
                                                // new panel is started after each one.
                                                AddPQWeekGraph(intervalData.PQWeek, panel, ref yy, setting.ShowGraphLegend);
                                                panel = AddPanel(report, ref y, ref yy);
                                            }
                                            if (showTable)
                                            {
                                                AddPQWeekTable(intervalData.PQWeek, panel, ref yy);
                                                panel = AddPanel(report, ref y, ref yy);
                                                if (setting.ShowHarmTable)
                                                {
                                                    // Harm2 holds the per-phase compliance rates,
                                                    // rendered as three tables for phases 1, 2 and 3.
                                                    // Each is compared with the merged pqSet limits.
                                                    AddHarmTable(intervalData.PQWeek.Harm2[0], intervalData.PQWeek.pqSet, panel, ref yy, 1);
                                                    panel = AddPanel(report, ref y, ref yy);
                                                    AddHarmTable(intervalData.PQWeek.Harm2[1], intervalData.PQWeek.pqSet, panel, ref yy, 2);
                                                    panel = AddPanel(report, ref y, ref yy);
                                                    AddHarmTable(intervalData.PQWeek.Harm2[2], intervalData.PQWeek.pqSet, panel, ref yy, 3);
                                                    // The footnote is pulled up by the spacing
                                                    // AddHarmTable added after the table, and the
                                                    // spacing is then restored.
                                                    yy -= 14;
                                                    // Footnote for the asterisk in the limit column
                                                    // heading of AddHarmSubTable, naming the 95 % share
                                                    // of samples in one week.
                                                    panel.Controls.Add(Report_UT.CreateLabel(string.Format("* {0}({1})", Resources.GlobalTR.Limit, string.Format(Resources.GlobalTR.Num0OfSamplesInOne1, 95, Resources.GlobalTR.Week)), TextAlignment.MiddleLeft, ref yy));
                                                    yy += 14;
                                                    panel = AddPanel(report, ref y, ref yy);
                                                }
                                            }
                                        }
                                        if (showDetEvtTable)
                                        {
                                            // This branch is reached only for a record that has
                                            // weekly data. Otherwise the block condition above
                                            // would have excluded it.
                                            if (isZero && underZero && overZero)
                                            {
                                                panel.Controls.Add(Report_UT.CreateLabel(Resources.GlobalTR.VoltageEvents + @": " + Resources.GlobalTR.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref yy));
                                                panel = AddPanel(report, ref y, ref yy);
                                            }
                                            else
                                            {
                                                // A non-empty count table is still hidden when
                                                // ShowDISDIP is off, while the event lists may
                                                // appear.
                                                if (!isZero)
                                                {
                                                    if (setting.ShowDISDIP)
                                                    {
                                                        AddDISDIPTable(intervalData.table, panel, ref yy);
                                                        panel = AddPanel(report, ref y, ref yy);
                                                    }
                                                }
                                                if (overZero == false)
                                                {
                                                    // The caption passed here may be extended by
                                                    // AddEventsTable with the shown-out-of-total counts.
                                                    AddEventsTable(intervalData.lstOver, panel, ref yy, Resources.GlobalTR.Overvoltage);
                                                    panel = AddPanel(report, ref y, ref yy);
                                                }
                                                if (!underZero)
                                                {
                                                    AddEventsTable(intervalData.lstUnder, panel, ref yy, Resources.GlobalTR.Undervoltage);
                                                    panel = AddPanel(report, ref y, ref yy);
                                                }
                                            }
                                        }
                                        // Every record has an entry because PreparePlugins adds
                                        // one per record.
                                        var archProps = Plugins[rec];
                                        // Plugins run for every shown record in the order chosen
                                        // by PreparePlugins. Each receives the current interval's
                                        // UTC range and this record's property list.
                                        for (int i = 0; i < plugsCnt; i++)
                                        {
                                            // A null result means the plugin has nothing to show,
                                            // and no caption is added for it.
                                            lc = plugs[i].Do(rec, dateRangeUTC, archProps, ds, null, opp, session, false);
                                            if (lc != null)
                                            {
                                                // The plugin name captions the controls it returned.
                                                panel.Controls.Add(Report_UT.CreateLabel(plugsInf[i].Name, TextAlignment.MiddleCenter, ref yy));
                                                foreach (Control c in lc)
                                                {
                                                    // Each returned control is converted at the sizes
                                                    // 650 and 315 and placed in its own panel.
                                                    panel.Controls.Add(Report_UT.GetXRControl(c, 650, 315, ref yy));
                                                    panel = AddPanel(report, ref y, ref yy);
                                                }
                                            }
                                        }

                                        // On cancel, the partially built report is returned. The
                                        // finally block still commits the transaction.
                                        if (opManager != null && opManager.isCanceling)
                                        {
                                            // EndUpdate is needed before returning, because the
                                            // normal end below is skipped.
                                            report.EndUpdate();
                                            return subrep;
                                        }
                                    }
                                }
                            }
                        }
                        // The last panel added by AddPanel may be empty and would otherwise still
                        // take up space.
                        if (panel.Controls.Count == 0)
                            report.Detail.Controls.Remove(panel);
                        // Completes the update begun before the first panel was added.
                        report.EndUpdate();
                    }
                    finally
                    {
                        // Runs on normal return, on the cancel return and when an exception
                        // escapes, so an opened transaction is always committed.
                        if (tran)
                            ds.DataStore.CommitTransactionG(session as Session);
                    }
                    // Returned after the commit. If building threw, the exception propagates after
                    // the commit.
                    return subrep;
                }
            }
        }

        /// <summary>
        /// Vytvoří záznamy s pluginy a uloží je do plugs a plugsInf
        /// </summary>
        private Dictionary<SmpMeasNameDB, List<ArchProps>> PreparePlugins(List<SmpMeasNameDB> records, QUADETOR.Types.DateRange range, ENVIS.Facade.IDataSource ds, float[][] harmLimits, out IList<IValueListFunction> plugs, out IList<PluginInfo> plugsInf)
        {
            // Created before anything else, so both out lists are non-null even when no plugin is
            // selected.
            plugs = new List<IValueListFunction>();
            plugsInf = new List<PluginInfo>();
            // Available chart plugins. The built-in GrafPlugin is put first and therefore comes
            // first whenever it is selected.
            List<PluginInfo> ctrs = PluginCollection.GetPlugins<IValueListFunction>();
            ctrs.Insert(0, new PluginInfo(typeof(GrafPlugin)));
            string s;
            // Plugin names saved in the settings, compared with PluginInfo.Name.
            string[] plugsID = setting.plugs;
            // Order follows the plugin collection, not the order in the settings. A saved name
            // with no matching plugin is ignored.
            if (plugsID != null && plugsID.Length > 0)
                foreach (PluginInfo plugInfo in ctrs)
                 {
                    s = plugInfo.Name;
                    foreach (string plug in plugsID)
                        if (s == plug)
                        {
                            plugs.Add(plugInfo.Create() as IValueListFunction);
                            plugsInf.Add(plugInfo);
                            // Stops at the first matching saved name, so a duplicate name still
                            // adds the plugin once.
                            break;
                        }
                }
            var dataStore = ds.DataStore;
            int cnt = records.Count;
            // Each record gets exactly one entry holding one ArchProps. CreateReport looks every
            // rendered record up here.
            var dic = new Dictionary<SmpMeasNameDB, List<ArchProps>>();
            // Unit label for the percentage properties that GetPropertyPerc builds.
            var pers = @"% Limit";
            // Archive 4 holds main power-quality values and archive 0 the general archive. The
            // property names differ, so each branch lists its own alternatives.
            if (setting.UsePQMain)
            {
                for (int i = 0; i < cnt; i++)
                {
                    // Describes archive 4 of this record. propTypes lists the row types found in
                    // the range, and property names are resolved against them.
                    var adb = ArchDescriptionDB.CreateArchiveDescription(4, records[i].identifyDB);
                    var propTypes = ds.DataStore.GetTypes(records[i], 4, range);
                    List<PropertyDescEx> lp = new List<PropertyDescEx>();
                    // Names absent from the archive are skipped, so the list can be shorter than
                    // the requested set and the plugin plots only what exists.
                    AddProp(lp, propTypes, dataStore, "Frequency_f_C");
                    AddProp(lp, propTypes, dataStore, "U_U1_C");
                    AddProp(lp, propTypes, dataStore, "U_U2_C");
                    AddProp(lp, propTypes, dataStore, "U_U3_C");
                    AddProp(lp, propTypes, dataStore, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C");
                    if (setting.ShowHarmTable)
                    {
                        var handLim = harmLimits[i];
                        // Orders 2..25 for this phase, 24 properties when all exist. Order 1 is
                        // the reference for the percentage.
                        for (int j = 2; j <= 25; j++)
                        {
                            // Each harmonic is plotted as a percentage of the fundamental with the
                            // per-record limit for order j. This needs harmLimits[i] to have at
                            // least 26 entries.
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U1_h," + j.ToString() + "_C", "Harmonics/Uh_U1_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                        for (int j = 2; j <= 25; j++)
                        {
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U2_h," + j.ToString() + "_C", "Harmonics/Uh_U2_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                        for (int j = 2; j <= 25; j++)
                        {
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U3_h," + j.ToString() + "_C", "Harmonics/Uh_U3_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                    }
                    // The plotted series follow the order added: frequency, the three voltages,
                    // unbalance, harmonics per phase, THD per phase, then flicker Plt per phase.
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_THDU1_C");
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_THDU2_C");
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_THDU3_C");

                    AddProp(lp, propTypes, dataStore, "Flicker_Plt1_C");
                    AddProp(lp, propTypes, dataStore, "Flicker_Plt2_C");
                    AddProp(lp, propTypes, dataStore, "Flicker_Plt3_C");

                    var ap = new List<ArchProps>();
                    ap.Add(new ArchProps(adb, lp));

                    // Add throws if the same record appears twice in records.
                    dic.Add(records[i], ap);
                }
            }
            else
            {
                for (int i = 0; i < cnt; i++)
                {
                    // The general archive is used when UsePQMain is off, and the same choice is
                    // made in CalculatePQWeek.
                    var adb = ArchDescriptionDB.CreateArchiveDescription(0, records[i].identifyDB);
                    var propTypes = ds.DataStore.GetTypes(records[i], 0, range);
                    List<PropertyDescEx> lp = new List<PropertyDescEx>();
                    // The alternatives are tried in the listed order, and only the first that
                    // exists is added.
                    AddProp(lp, propTypes, dataStore, "f_avg_f10s_C", "f_avg_f_C", "f_f10s_C", "f_f_C");
                    AddProp(lp, propTypes, dataStore, "U_avg_U1_C", "U_U1_C");
                    AddProp(lp, propTypes, dataStore, "U_avg_U2_C", "U_U2_C");
                    AddProp(lp, propTypes, dataStore, "U_avg_U3_C", "U_U3_C");
                    AddProp(lp, propTypes, dataStore, "Symmetrical Components_u2_C", "Symmetrical components_UnbU_C");
                    if (setting.ShowHarmTable)
                    {
                        var handLim = harmLimits[i];
                        for (int j = 2; j <= 25; j++)
                        {
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U1_h," + j.ToString() + "_C", "Harmonics/Uh_U1_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                        for (int j = 2; j <= 25; j++)
                        {
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U2_h," + j.ToString() + "_C", "Harmonics/Uh_U2_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                        for (int j = 2; j <= 25; j++)
                        {
                            var prp = ds.DataStore.GetPropertyPerc(propTypes, pers, handLim[j], "Harmonics/Uh_U3_h," + j.ToString() + "_C", "Harmonics/Uh_U3_h,1_C");
                            if (prp != null)
                                lp.Add(prp);
                        }
                    }
                    // Three alternative THD names per phase, the first found wins.
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_avg_THDU1_C", "Harmonics/THDU_THDU1_C", "THD_THDU1_C");
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_avg_THDU2_C", "Harmonics/THDU_THDU2_C", "THD_THDU2_C");
                    AddProp(lp, propTypes, dataStore, "Harmonics/THDU_avg_THDU3_C", "Harmonics/THDU_THDU3_C", "THD_THDU3_C");

                    AddProp(lp, propTypes, dataStore, "Flicker_Plt_Plt1_C");
                    AddProp(lp, propTypes, dataStore, "Flicker_Plt_Plt2_C");
                    AddProp(lp, propTypes, dataStore, "Flicker_Plt_Plt3_C");

                    var ap = new List<ArchProps>();
                    ap.Add(new ArchProps(adb, lp));

                    dic.Add(records[i], ap);
                }
            }
            return dic;
        }

        /// <summary>
        /// The names are alternatives in priority order. Only the first one the archive types
        /// provide is added, and nothing is added if none exist.
        /// </summary>
        private void AddProp(List<PropertyDescEx> prps, System.Type[] t, UniDataStore ds, params string[] names)
        {
            PropertyDescEx p;
            foreach (var n in names)
            {
                // A null result means this name is not provided by the given types, so the next
                // alternative is tried.
                p = ds.GetProperty(n, t);
                if (p != null)
                {
                    prps.Add(p);
                    return;
                }
            }
        }

        /// <summary>
        /// Adds the main report title at yy and sets isCaption so that CreateReport adds it only
        /// once. The label is returned and passed to Report_UT.CreateLabels for each record header.
        /// </summary>
        private XRLabel AddTitle(XRPanel panel, ref bool isCaption, ref float yy)
        {
            isCaption = true;
            XRLabel caption = Report_UT.CreateLabel(String.Format(Resources.GlobalTR.PowerQualityEvaluationAccordingTo0, "EN 50160"), TextAlignment.MiddleCenter, ref yy);
            // The bookmark makes the title a top-level entry in the report's document map.
            caption.Bookmark = caption.Text;
            caption.BookmarkParent = null;
            panel.Controls.Add(caption);
            return caption;
        }

        /// <summary>
        /// Metoda která seřazuje časy
        /// </summary>
        private void DataSort(List<IntervalData> Data)
        {
            // List.Sort is not stable, but each end time occurs once, because both passes look up
            // an existing entry before adding one.
            Data.Sort(delegate (IntervalData a, IntervalData b)
            {
                return a.time.CompareTo(b.time);
            });
        }

        /// <summary>
        /// Metoba která zajišťuje nakreslení tabulky pplných vbží
        /// </summary>
        private void AddDISDIPTable(uint[,] data, XRPanel panel, ref float y)
        {
            //tabulka napětí          
            panel.Controls.Add(Report_UT.CreateLabel(Resources.GlobalTR.VoltageEventsInDISDIPTable, TextAlignment.MiddleCenter, ref y));
            // 13 rows: a heading row, an overvoltage caption row, 5 swell rows, an undervoltage
            // caption row and 5 dip rows. 10 columns: the band label plus 9 duration classes.
            Report_UT table = new Report_UT(13, 10, 1.19f);
            table.Table.LocationF = new PointF(0, y);
            for (int i = 0; i < 13; i++)
                table.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
            // The column headings follow the duration classes that CalculatePQEvents uses as the
            // first table index.
            table.SetText(0, null, "10ms≤t <100ms", "100ms≤t <200ms", "200ms≤t <500ms", "500ms≤t <1s", "1s≤t<3s", "3s≤t<20s", "20s≤t <1min", "1min≤t <3min", "t≥3min");
            table.Table.Rows[0].Cells[0].Borders = BorderSide.Bottom;
            table.Table.Rows[0].Cells[0].BorderWidth = 1;
            table.Table.Rows[0].Cells[0].BackColor = Color.Transparent;

            // The caption row is merged across columns 0..9 so the heading spans the table.
            table.MergeCells(1, 0, 9);
            table.SetText(1, Resources.GlobalTR.Overvoltage);
            table.Table.Rows[1].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
            // Rows 2..6 take bands 0..4, from the highest swell down. For example, band 0, above
            // 200 %, goes to row 2.
            SetTable(table, data, 2, 0, "U>200", "160<U≤200", "140<U≤160", "120<U≤140", "110<U≤120");
            table.MergeCells(7, 0, 9);
            table.SetText(7, Resources.GlobalTR.Undervoltage);
            table.Table.Rows[7].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
            // Rows 8..12 take bands 5..9, from the shallowest dip down. For example, band 9, below
            // 5 %, goes to row 12.
            SetTable(table, data, 8, 5, "85≤U<90", "70≤U<85", "40≤U<70", "5≤U<40", "U<5");
            // The watermark is sized to the table height and placed at y, before y moves past the
            // table.
            if (ShowNonLic)
                DrawNonLicenceText(panel, y, table.Table);
            // 5 units of spacing below the table, then the table is added at its original
            // position.
            y += table.Table.SizeF.Height + 5;
            panel.Controls.Add(table.Table);
        }
        /// <summary>
        /// Metoda pro vytvoření tabulky napěťových událostí
        /// </summary>
        private void AddEventsTable(SortedList<EventRow> list, XRPanel panel, ref float y, string caption)
        {
            // Total counts every event seen, while the list keeps at most the configured number.
            // The caption then states how many are shown.
            if (list.Total > list.Count)
            {
                string s = Resources.GlobalTR.Num0MostSevereOutOf1;
                if (setting.Selection == 1)
                    s = Resources.GlobalTR.Num0NewestOutOf1;
                caption += " (" + String.Format(s, list.Count, list.Total) + ")";

            }
            panel.Controls.Add(Report_UT.CreateLabel(caption, TextAlignment.MiddleCenter, ref y));
            //tabulka událostí
            int cnt = list.Count;

            // One heading row plus one row per kept event. Events beyond the kept count appear
            // only in the caption totals.
            Report_UT table = new Report_UT(cnt + 1, 5);
            table.Table.LocationF = new PointF(0, y);
            var rows = table.Table.Rows;
            table.SetText(0, Resources.GlobalTR.StartOfEvent, Resources.GlobalTR.Duration, Resources.GlobalTR.Phase, Resources.GlobalTR.Type, Resources.GlobalTR.Maximum);
            // Rows keep the order that SortEvents left in the list.
            for (int i = 0; i < cnt; i++)
                list[i].WriteToXR(rows[i + 1]);
            if (ShowNonLic)
                DrawNonLicenceText(panel, y, table.Table);
            y += table.Table.SizeF.Height + 5;
            panel.Controls.Add(table.Table);
        }

        private System.Drawing.Font lFnt = new System.Drawing.Font("Tahoma", 7);

        /// <summary>
        /// Background for summary cells without weekly data (state −1). It is static so the nested
        /// SummaryData can use it.
        /// </summary>
        private static System.Drawing.Color warnColor = System.Drawing.Color.FromArgb(255, 219, 150);

        /// <summary>
        /// Writes the rows for one block of voltage bands. The band index is i + startData (0 for
        /// swells, 5 for dips), and every duration class fills table columns 1..9 because j is
        /// incremented before the cell is read.
        /// </summary>
        private void SetTable(QUADETOR.GUILib.TT.Reports.Report_UT table, uint[,] data, int startRow, int startData, params string[] str)
        {
            // One label per band row, so cnt is 5 for each of the two blocks.
            int cnt = str.Length;
            // The number of duration classes, 9, becomes the number of value columns.
            int dLength = data.GetLength(0);
            int row;
            for (int i = 0; i < cnt; i++)
            {
                row = i + startRow;
                table.Table.Rows[row].Cells[0].Text = str[i];
                uint val;
                int j = 0;
                XRTableCell cell;
                while (j < dLength)
                {
                    // Transposes the data: duration classes become columns and bands become rows.
                    // For example, i=0 and startData=5 read data[0,5] into cell 1 of the first dip
                    // row.
                    val = data[j++, i + startData];
                    cell = table.Table.Rows[row].Cells[j];
                    cell.TextAlignment = TextAlignment.MiddleCenter;
                    if (val == 0)
                    {
                        // A zero shows the configured ZeroValue text in green, while a non-zero
                        // count shows in red with Report_UT.font.
                        cell.Text = setting.ZeroValue;
                        cell.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        cell.Text = val.ToString();
                        cell.ForeColor = System.Drawing.Color.Red;
                        cell.Font = Report_UT.font;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one phase's table of individual harmonic compliance rates, grouped as odd
        /// non-multiples of 3, odd multiples of 3 and even harmonics.
        /// </summary>
        private void AddHarmTable(float[] cRate, SmpPqSettings setting, XRPanel panel, ref float y, int phase)
        {
            // The caption names the phase, 1..3, and advances y below itself.
            var rph = Report_UT.CreateLabel(Resources.GlobalTR.IndividualHarmonicLimits + @" " + string.Format(Resources.GlobalTR.Phase0, phase), 0, y, 650, TextAlignment.MiddleCenter, Report_UT.font, ref y);
            panel.Controls.Add(rph);

            Report_UT table = new Report_UT(3, 3, 650, true, 1, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
            table.Table.LocationF = new PointF(0, y);
            table.MergeCells(0, 0, 1);
            table.SetText(0, null, Resources.GlobalTR.EvenHarmonics);
            // A 2x2 inner table in the header spans columns 0..1. Its first row is merged into one
            // heading for odd harmonics, and its second row splits them into non-multiples and
            // multiples of 3.
            var arp = Report_UT.AddInnerTable(table.Table, 0, 0, 2, 2, 2);
            arp.Rows[0].Cells.RemoveAt(1);
            arp.Rows[0].Cells[0].Text = Resources.GlobalTR.OddHarmonics;
            arp.Rows[1].Cells[0].Text = Resources.GlobalTR.NotMultiplesOf3;
            arp.Rows[1].Cells[1].Text = Resources.GlobalTR.MultiplesOf3;
            var harm_Limit = setting.harm_Limit;

            // Eight odd orders not divisible by 3 go in column 0, four odd multiples of 3 in
            // column 1 and eight even orders in column 2. The rows argument sets each sub-table's
            // height.
            AddHarmSubTable(table, cRate, harm_Limit, 0, 8, new int[] { 5, 7, 11, 13, 17, 19, 23, 25 });

            var r = AddHarmSubTable(table, cRate, harm_Limit, 1, 4, new int[] { 3, 9, 15, 21 });
            // The shorter sub-table gets a bottom border on its last row, index 3, to close it
            // off.
            foreach (XRTableCell c in r.Rows[3].Cells)
                c.Borders |= BorderSide.Bottom;

            AddHarmSubTable(table, cRate, harm_Limit, 2, 8, new int[] { 2, 4, 6, 8, 10, 12, 14, 16 });
            // 14 units of spacing after the table. CreateReport subtracts exactly this before
            // placing the footnote under the third phase.
            y += table.Table.SizeF.Height + 14;
            panel.Controls.Add(table.Table);
        }
        /// <summary>
        /// Both arrays are indexed by harmonic order minus 1. A limit of 0xFFFF means the merged
        /// settings disagree and is shown as "???". Otherwise it is stored scaled by 100, e.g. 600
        /// prints "6.0 %". A missing rate is shown as red dashes and a rate below 95 % is shown in
        /// red.
        /// </summary>
        private XRTable AddHarmSubTable(QUADETOR.GUILib.TT.Reports.Report_UT table, float[] harm, ushort[] harmLimit, int cell, int rows, params int[] index)
        {
            // The first inner table, in row 1, holds the column headings. The second, in row 2,
            // holds one row per harmonic.
            XRTable t = Report_UT.AddInnerTable(table.Table, 1, cell, 1, 3, 1, 25f, 0.4f);
            t.Rows[0].Cells[0].Text = @"H #";
            t.Rows[0].Cells[0].Font = Report_UT.font;
            t.Rows[0].Cells[1].Text = Resources.GlobalTR.Limit + @" *";
            t.Rows[0].Cells[1].Font = Report_UT.font;
            t.Rows[0].Cells[2].Text = Resources.GlobalTR.ComplianceRate + @" [%]";
            t.Rows[0].Cells[2].Font = Report_UT.font;
            t = Report_UT.AddInnerTable(table.Table, 2, cell, rows, 3, 1, 25f, 0.4f);
            int cnt = index.Length;
            for (int i = 0; i < cnt; i++)
            {
                t.Rows[i].Cells[0].Text = index[i].ToString();
                // ai is the order minus 1. For example, order 5 reads harm[4] and harmLimit[4].
                int ai = index[i] - 1;
                var limit = harmLimit[index[i] - 1];
                t.Rows[i].Cells[1].Text = limit == 0xFFFF ? @"???" : (limit / 100F).ToString(@"0.0#") + @" %";
                // A null or too short rate array shows the harmonic as missing instead of failing
                // on the index.
                if (harm == null || harm.Length <= ai)
                {
                    t.Rows[i].Cells[2].Text = @"- - -";
                    t.Rows[i].Cells[2].ForeColor = Color.Red;
                }
                else
                    setCellVal(t.Rows[i].Cells[2], harm[ai], 95f);
            }
            // Unused rows get a blank so that all three sub-tables keep the same height.
            for (int i = cnt; i < rows; i++)
                t.Rows[i].Cells[0].Text = " ";
            return t;
        }

        private void AddPQWeekGraphLegend(XRPanel panel, ref float y)
        {
            // A legend box 470 wide is centred on the 650-wide page, with an offset of (650 − 470)
            // / 2 = 90.
            float w = 470;
            XRPanel p = new XRPanel();
            p.SizeF = new SizeF(w, 100f);
            p.LocationF = new PointF((650f - w) / 2, y);
            p.Borders = BorderSide.All;
            var tt = Report_UT.CreateLabel(Resources.GlobalTR.Legend + @":", 5, 5, 55, TextAlignment.TopLeft, Report_UT.font8B);
            tt.Borders = BorderSide.None;
            p.Controls.Add(tt);

            tt = Report_UT.CreateLabel(Resources.GlobalTR.EachColumnRepresentsOfAllSamplesWhichValuesAreInsideOfTheComplianceLimit, 60, 5, w - 60, TextAlignment.TopLeft, Report_UT.font8);
            tt.Multiline = true;
            tt.Borders = BorderSide.None;
            p.Controls.Add(tt);

            // Swatch rows start 30 below the box top and are 16 apart. DrawLegendTxt uses the same
            // offsets, so each text line sits beside its swatch.
            float ys = 30;
            XRPictureBox pb;
            // The swatches drawn here match the chart colours: a red limit line, then green, red
            // and blue (missing) bars.
            using (Image img = new Bitmap(25, 58))
            {
                // A 25x58 bitmap holds all swatches stacked: the limit line at 5 and filled bars
                // at 16, 32 and 48, each 9 high.
                Graphics gr = Graphics.FromImage(img);

                gr.Clear(Color.White);
                gr.DrawLine(Pens.Red, 0, 5, 25, 5);

                gr.FillRectangle(new SolidBrush(Color.Green), 0, 16, 24, 9);
                gr.DrawRectangle(Pens.Black, 0, 16, 24, 9);

                gr.FillRectangle(new SolidBrush(Color.Red), 0, 32, 24, 9);
                gr.DrawRectangle(Pens.Black, 0, 32, 24, 9);

                gr.FillRectangle(new SolidBrush(Color.FromArgb(50, 50, 255)), 0, 48, 24, 9);
                gr.DrawRectangle(Pens.Black, 0, 48, 24, 9);

                // The Graphics object is released before the image is handed to the picture box.
                gr.Dispose();

                pb = new XRCompressedPictureBox(img);
                pb.LocationFloat = new DevExpress.Utils.PointFloat(60, ys);
                pb.SizeF = new SizeF(img.Width, img.Height);
            }
            pb.Borders = BorderSide.None;
            p.Controls.Add(pb);


            DrawLegendTxt(p, Resources.GlobalTR.OfTimeForComplianceForSingleParameters, 90, ys);
            DrawLegendTxt(p, Resources.GlobalTR.CompliantParameter, 90, ys + 16);
            DrawLegendTxt(p, Resources.GlobalTR.NonCompliantParameter, 90, ys + 32);
            DrawLegendTxt(p, Resources.GlobalTR.MissingParameter, 90, ys + 48);


            // y advances by the legend's fixed 100 height.
            y += p.HeightF;
            panel.Controls.Add(p);
        }

        private void DrawLegendTxt(XRControl parent, string text, float x, float y)
        {
            // The label starts at x and spans to the parent's right edge, one unit above y, with a
            // fixed height of 16.
            var mm = Report_UT.CreateLabel(text, x, y - 1, parent.WidthF - x, TextAlignment.TopLeft, Report_UT.font8);
            mm.HeightF = 16;
            mm.Borders = BorderSide.None;
            parent.Controls.Add(mm);
        }

        private void l_Draw(object sender, DrawEventArgs e)
        {
            // Fills the drawn bounds with a red-on-white diamond hatch.
            var tt = new DevExpress.Drawing.DXHatchBrush(DevExpress.Drawing.DXHatchStyle.OutlinedDiamond, Color.Red, Color.White);
            e.UniGraphics.FillRectangle(tt, e.Bounds);
        }

        /// <summary>
        /// The series indexes must match the chart layout: 0 is an empty base series, 1 a single
        /// value, 2..4 the phases and 5 the limit line.
        /// </summary>
        private void AddPoint(XRChart chart, string Name, float limit, float val)
        {
            // Every point is paired with a zero base point and a limit point under the same
            // argument. chart_CustomDrawSeriesPoint finds the limit by that argument.
            chart.Series[0].Points.Add(new SeriesPoint(Name, new double[] { 0 }));
            chart.Series[1].Points.Add(GetGraphPoint(Name, val));
            // The limit point carries four equal values of the limit.
            chart.Series[5].Points.Add(new SeriesPoint(Name, new double[] { limit, limit, limit, limit }));
        }

        private void AddPoint3(XRChart chart, string Name, float limit, float[] val)
        {
            chart.Series[0].Points.Add(new SeriesPoint(Name, new double[] { 0 }));
            // val must hold at least three entries, one per phase, in series 2, 3 and 4.
            chart.Series[2].Points.Add(GetGraphPoint(Name, val[0]));
            chart.Series[3].Points.Add(GetGraphPoint(Name, val[1]));
            chart.Series[4].Points.Add(GetGraphPoint(Name, val[2]));
            chart.Series[5].Points.Add(new SeriesPoint(Name, new double[] { limit, limit, limit, limit }));
        }
        /// <summary>
        /// An invalid value is drawn as a full-height bar tagged as missing, so
        /// chart_CustomDrawSeriesPoint colours it blue instead of judging it against the limit.
        /// </summary>
        private SeriesPoint GetGraphPoint(string Name, float val)
        {
            // Tag = false is non-null, which is what the draw handler tests, so only the presence
            // of the tag matters.
            if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
                return new SeriesPoint(Name, new double[] { 100 }) { Tag = false };
            else
                return new SeriesPoint(Name, new double[] { val });
        }

        /// <summary>
        /// A bar turns red when it is below the limit point with the same argument. If no limit
        /// point exists, the limit is taken as 100.
        /// </summary>
        private void chart_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            XRChart c = sender as XRChart;
            if (c == null)
                return;
            // Series 5 holds the limit points and series 0 the base points. Both keep their own
            // colours.
            var lb = c.Series[5];
            if (e.Series == lb || e.Series == c.Series[0])
                return;
            double dVal = e.SeriesPoint.Values[0];
            // A tagged point is a missing value and is coloured blue without comparing it with the
            // limit.
            if (e.SeriesPoint.Tag != null)
            {
                e.SeriesDrawOptions.Color = Color.FromArgb(50, 50, 255);
                return;
            }
            string name = e.SeriesPoint.Argument;
            double lVal = 100;
            // Linear search by argument, where the first match wins.
            foreach (var sp in lb.Points)
                if (sp.Argument == name)
                {
                    lVal = sp.Values[0];
                    break;
                }
            // A bar equal to the limit keeps its series colour. For example, 95 against a limit of
            // 95 is not red.
            if (dVal < lVal)
                e.SeriesDrawOptions.Color = Color.Red;
        }

        /// <summary>
        /// Metoda která vytvaří tabulku uložených dat týdnů
        /// </summary>
        private void AddPQWeekTable(TWeekStatus PQWeek, XRPanel panel, ref float y)
        {
            if (PQWeek == null)
                return;
            Color hc = Report_UT.HeaderColor;
            // 9 rows, a heading plus 8 criteria. 5 columns: parameter, sample count, condition,
            // rate and whether it complies.
            Report_UT table = new Report_UT(9, 5, 650, true, 1, hc, TextAlignment.MiddleCenter, 2, 2);
            table.Table.LocationF = new PointF(0, y);
            // Relative column weights. The condition column, the third, gets the widest share.
            table.SetColumnWeight(0, 372);
            table.SetColumnWeight(1, 175);
            table.SetColumnWeight(2, 466);
            table.SetColumnWeight(3, 200);
            table.SetColumnWeight(4, 173);

            // The empty top-left corner has only right and bottom borders and no header colour.
            table.Table.Rows[0].Cells[0].Borders = BorderSide.Right | BorderSide.Bottom;
            table.Table.Rows[0].Cells[0].BorderWidth = 2;
            table.Table.Rows[0].Cells[0].BackColor = Color.Transparent;
            table.SetText(0, null, Resources.GlobalTR.MeasuredSamples,
                String.Format(Resources.GlobalTR.Num0ComplianceCondition, "EN50160"), Resources.GlobalTR.ComplianceRate + @" [%]", Resources.GlobalTR.Complies);
            var pqs = PQWeek.pqSet;
            // Nominal frequency from the merged settings. It is negative infinity when it changed
            // during the week, and LimStrF then prints ???.
            float nomF = pqs.NomF;
            // The two frequency rows use required shares of 100 % and 99.5 %, with f_vzdy and
            // f_vetsinou as their rates.
            SetRow(table, 1, Resources.GlobalTR.Frequency + @" 1", PQWeek.f_count, String.Format("{0}Hz < f < {1}Hz", LimStrF(pqs.f_allLowBand, nomF), LimStrF(pqs.f_allHighBand, nomF)), 100f, PQWeek.f_vzdy);
            SetRow(table, 2, Resources.GlobalTR.Frequency + @" 2", PQWeek.f_count, String.Format("{0}Hz < f < {1}Hz", LimStrF(pqs.f_mostLowBand, nomF), LimStrF(pqs.f_mostHighBand, nomF)), 99.5f, PQWeek.f_vetsinou);
            SetRow3P(table, 3, Resources.GlobalTR.Voltage + @" 1", PQWeek.PocetMereni, String.Format("{0}% < Un < {1}%", LimStr(pqs.U_mostLowBand), LimStr(pqs.U_mostHighBand)), 95f, PQWeek.U_vetsinou);
            SetRow3P(table, 4, Resources.GlobalTR.Voltage + @" 2", PQWeek.PocetMereni, String.Format("{0}% < Un < {1}%", LimStr(pqs.U_allLowBand), LimStr(pqs.U_allHighBand)), 100f, PQWeek.U_vzdy);
            SetRow(table, 5, Resources.GlobalTR.Unbalance, PQWeek.PocetMereni, String.Format("unb < {0}%", LimStr(pqs.UNB_U_mostLimit)), 95f, PQWeek.UNB_vetsinou);
            // The harmonics row refers to the per-phase tables. Spaces in the referenced title
            // become char 160, non-breaking spaces, so it is not wrapped.
            SetRow3(table, 6, Resources.GlobalTR.HarmonicVoltage, PQWeek.PocetMereni, String.Format(Resources.GlobalTR.SeeTables0, Resources.GlobalTR.IndividualHarmonicLimits.Replace(' ', (char)160)), 95f, PQWeek.Harm);
            SetRow3P(table, 7, Resources.GlobalTR.THD, PQWeek.PocetMereni, String.Format("THD < {0}%", LimStr(pqs.THDU_Limit)), 95f, PQWeek.THD);
            SetRow3P(table, 8, "Plt", PQWeek.PocetMereni, String.Format("PLT < {0}", LimStr(pqs.Plt_mostLimit)), 95f, PQWeek.flicker);
            // The watermark height is a fixed 370 rather than the table height.
            if (ShowNonLic)
                DrawNonLicenceText(panel, y, 370);
            y += table.Table.SizeF.Height + 5;
            panel.Controls.Add(table.Table);
        }

        /// <summary>
        /// 65535 marks a limit that differed between settings within the week. Other values are
        /// hundredths, e.g. 1000 prints "10".
        /// </summary>
        private string LimStr(ushort val) => val == 65535 ? "???" : (val / 100F).ToString();
        /// <summary>
        /// A frequency band is stored relative to nominal, scaled by 10000, e.g. 9950 at 50 Hz
        /// gives 49.75. A conflicting nominal frequency is marked by negative infinity.
        /// </summary>
        private string LimStrF(ushort val, float dFreq) => val == 65535 || dFreq == float.NegativeInfinity ? "???" : ((val * dFreq) / 10000f).ToString();

        private void SetRow3P(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
        {
            // Puts the sample-share requirement, Num0OfSamplesInOne1 formatted with climit and the
            // week word, above the condition text, separated by a line break.
            SetRow3(table, row, ParName, cnt, string.Format(Resources.GlobalTR.Num0OfSamplesInOne1, climit, Resources.GlobalTR.Week) + "\r\n" + cc, climit, val);
        }
        private void SetRow3(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
        {
            // Top-level cells 0, 3 and 4 are left empty here and filled below with three-row inner
            // tables, one row per phase.
            table.SetText(row, null, cnt.ToString(), cc, null, null);
            ((XRTableCell)table.Table.Rows[row].Cells[2]).Multiline = true;
            var t1 = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1);
            t1.Rows[0].Cells[0].Text = ParName;
            t1.Rows[0].Cells[0].Font = Report_UT.font;
            // The weights 223 and 149 split column 0 into the parameter name and the phase labels.
            // SetRow uses the same split so columns line up.
            t1.Rows[0].Cells[0].Weight = 223;
            t1.Rows[0].Cells[1].Weight = 149;

            // The phase labels sit in a 3-row table nested in the right cell of t1.
            var t2 = Report_UT.AddInnerTable(t1, 0, 1, 3, 1, 1);
            // t3 holds the counts, t4 the rates and t5 yes or no. Every phase shows the same
            // sample count cnt.
            var t3 = Report_UT.AddInnerTable(table.Table, row, 1, 3, 1, 1);
            var t4 = Report_UT.AddInnerTable(table.Table, row, 3, 3, 1, 1);
            var t5 = Report_UT.AddInnerTable(table.Table, row, 4, 3, 1, 1);
            bool b;
            string[] phs = { string.Format(Resources.GlobalTR.Phase0, 1), string.Format(Resources.GlobalTR.Phase0, 2), string.Format(Resources.GlobalTR.Phase0, 3) };
            for (int i = 0; i < 3; i++)
            {
                // A phase complies when its share of samples within the limit reaches the required
                // percentage.
                b = val[i] >= climit;
                t2.Rows[i].Cells[0].Text = phs[i];
                t3.Rows[i].Cells[0].Text = cnt.ToString();
                t4.Rows[i].Cells[0].Text = valToStr(val[i]);
                t5.Rows[i].Cells[0].Text = b ? Resources.GlobalTR.Yes : Resources.GlobalTR.No;
                t4.Rows[i].Cells[0].ForeColor = b ? Color.Green : Color.Red;
                t5.Rows[i].Cells[0].ForeColor = b ? Color.Green : Color.Red;
            }
        }

        private void SetRow(Report_UT table, int row, string ParName, int cnt, string cc, float climit, float val)
        {
            // A single-value row. For example, f_vetsinou 99.6 against 99.5 complies and is green.
            bool b = val >= climit;
            table.SetText(row, null, cnt.ToString(), string.Format(Resources.GlobalTR.Num0OfSamplesInOne1, climit, Resources.GlobalTR.Week) + "\r\n" + cc, valToStr(val), b ? Resources.GlobalTR.Yes : Resources.GlobalTR.No);
            ((XRTableCell)table.Table.Rows[row].Cells[2]).Multiline = true;
            ((XRTableCell)table.Table.Rows[row].Cells[2]).Padding = new PaddingInfo(0, 0, 0, 0);
            table.Table.Rows[row].Cells[3].ForeColor = b ? Color.Green : Color.Red;
            table.Table.Rows[row].Cells[4].ForeColor = b ? Color.Green : Color.Red;
            // The inner table in column 0 separates the name from an empty right cell, matching
            // the layout of the three-phase rows.
            var s = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1, 34f);
            s.Rows[0].Cells[0].Text = ParName;
            s.Rows[0].Cells[0].Font = Report_UT.font;
            s.Rows[0].Cells[0].Weight = 223;
            s.Rows[0].Cells[1].Weight = 149;
        }

        /// <summary>
        /// Truncates to two decimals instead of rounding, e.g. 94.999 prints "94.99", so a rate
        /// just under the limit is never shown as meeting it.
        /// </summary>
        string valToStr(float val) => QUADETORConvert.IsNaNInfinityOrMaxMin(val) ? @"- - -" : (((int)(val * 100F)) / 100F).ToString(@"0.00");
        void setCellVal(XRTableCell cell, float val, float limit)
        {
            // A NaN, infinite or extreme value is shown as missing in red.
            if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
            {
                cell.Text = @"- - -";
                cell.ForeColor = Color.Red;
            }
            else
            {
                // Same truncation as valToStr. The colour compares the untruncated value, so
                // 94.999 shows as 94.99 in red against a limit of 95.
                cell.Text = (((int)(val * 100F)) / 100F).ToString(@"0.00");
                cell.ForeColor = val >= limit ? Color.Green : Color.Red;
            }

        }
        /// <summary>
        /// Clearing the flag limits the watermark to the first table drawn for the record.
        /// </summary>
        private void DrawNonLicenceText(XRPanel panel, float y, XRControl parent)
        {
            panel.Controls.Add(Report_UT.CreateNonLicenceText(y, parent.HeightF));
            ShowNonLic = false;
        }
        /// <summary>
        /// Overload for callers that give the watermark height directly instead of a control.
        /// </summary>
        private void DrawNonLicenceText(XRPanel panel, float y, float Height)
        {
            panel.Controls.Add(Report_UT.CreateNonLicenceText(y, Height));
            ShowNonLic = false;
        }


        /// <summary>
        /// Metoda pro vytvoření tabulky údálostí
        /// </summary>
        private void CalculatePQEvents(SmpMeasNameDB rec, List<IntervalData> Data, DateTime sTL, DateTime eTL, QUADETOR.Types.DateRange range, ReportInterval interval, ENVIS.Facade.IDataSource ds, IDisposable session, IList<UniConfig> confsUNI)
        {
            // Points to the current interval's counter table. It is set before any count, because
            // the first row always creates an interval entry.
            uint[,] data = null;
            int col, row;
            // Index into confsUNI that only moves forward from one row to the next.
            int j = 0;
            // 230 V is the reference until a configuration gives the nominal voltage.
            float perc, max, urms = 230f;
            long dur;
            DateTime endTimeL = eTL;
            DateTime startTimeL = sTL;
            DateTime okTo;
            Type type;
            // The property accessors are cached per row type and rebuilt only when the type
            // changes.
            Type archType = null;
            PropertyDescEx prpMax = null;
            PropertyDescEx prpTime = null;
            PropertyDescEx prpPhase = null;
            QUADETOR.Types.FieldAcces.FieldGetDelegate<byte> getType = null;
            // Stays true until a row type with all the needed properties is seen, and while true
            // the row is skipped.
            bool bError = true;

            // Selection==1 keeps the newest events in a ring buffer. Otherwise the most severe
            // events are kept in sorted order.
            bool showTableAny = setting.Selection == 1;
            IntervalData cData = null;
            // MinValue forces the first voltage event to resolve the nominal voltage.
            DateTime lastUconfT = DateTime.MinValue;
            byte ev;
            int maxUnder = setting.MaxUnder;
            int maxOver = setting.MaxOver;
            // lstUnder and lstOver mean rows are kept for the detail lists. srtUnder and srtOver
            // mean only totals are needed for the summary.
            var lstUnder = maxUnder > 0 && setting.Details;
            var lstOver = maxOver > 0 && setting.Details;

            var srtUnder = setting.ShowSumUnder && setting.Summary;
            var srtOver = setting.ShowSumOver && setting.Summary;

            bool getUnder = lstUnder || srtUnder;
            bool getOver = lstOver || srtOver;
            // When only the summary needs events, the lists keep no rows and just count the Total.
            if (!lstUnder)
                maxUnder = 0;
            if (!lstOver)
                maxOver = 0;
            SortedList<EventRow> lstOverSr = null;
            SortedList<EventRow> lstUnderSr = null;
            EventRow eventRow;
            // Archive 5 holds the events. A record without one returns at once and adds nothing to
            // Data.
            var archDescr = ArchDescriptionDB.CreateArchiveDescription(5, rec.identifyDB);
            if (archDescr == null)
                return;
            // All event rows of the record over the report range.
            RowCollection rw = ds.GetRows(rec, archDescr, range, session, 0, true, false, true);
            // The first interval is taken before the rows, so a row at the range's very start
            // joins it (and, over all data, the rows after it the same interval entry).
            interval.AddInterval(startTimeL, ref endTimeL);
            startTimeL = endTimeL;
            // Two row formats: universal-archive rows, read through properties of their runtime
            // type, or the fixed older event rows in the else branch.
            if (archDescr.archType == typeof(UniArchiveBase))
                foreach (UniArchiveBase a in rw)
                {
                    // Event start in local time. It is used to place the event in an interval, to
                    // pick the configuration and as the Start column.
                    okTo = a.TimeLocal;
                    // Advances to the interval containing this event. endTimeL, the interval end,
                    // is the key shared with the weekly pass.
                    while (okTo > startTimeL)
                    {
                        // AddInterval replaces endTimeL with the end of the interval starting at
                        // startTimeL. Repeating it skips intervals without events.
                        interval.AddInterval(startTimeL, ref endTimeL);
                        startTimeL = endTimeL;
                        cData = null;
                    }
                    // First row of a new interval: find or create its IntervalData and fresh
                    // lists, so a list never spans two intervals.
                    if (cData == null)
                    {
                        // Another record, or the weekly pass of an earlier record, may already
                        // have created this interval.
                        foreach (IntervalData id in Data)
                            if (id.time == endTimeL)
                            {
                                cData = id;
                                break;
                            }
                        if (cData == null)
                        {
                            cData = new IntervalData(endTimeL);
                            Data.Add(cData);
                        }
                        if (showTableAny)
                        {
                            // When only the summary needs the count, the capacity is 0. AddSort is
                            // then never called for this list, only Total++.
                            if (getOver)
                                lstOverSr = new CyclicList<EventRow>(maxOver);
                            if (getUnder)
                                lstUnderSr = new CyclicList<EventRow>(maxUnder);
                        }
                        else
                        {
                            // A capacity of 0 keeps no rows, while Total still counts.
                            if (getOver)
                                lstOverSr = new SortedList<EventRow>(new EventRow.CompByMaxDesc(), maxOver);
                            if (getUnder)
                                lstUnderSr = new SortedList<EventRow>(new EventRow.CompByMax(), maxUnder);
                        }
                        // The returned counter table is incremented for every later row of this
                        // interval.
                        data = cData.Add(rec, lstOverSr, lstUnderSr);
                    }
                    type = a.GetType();
                    if (type != archType)
                    {
                        // Properties are looked up by name on the row's runtime type.
                        prpMax = PropertyDescEx.GetByName2("Max_C", type);
                        prpTime = PropertyDescEx.GetByName2("Time_Duration_C", type);
                        prpPhase = PropertyDescEx.GetByName2("Phase_C", type);
                        var tagP = type.GetField("Type");
                        // The type tag is read through a compiled field getter. Archives without
                        // Max, duration or a byte Type field are skipped entirely.
                        getType = tagP != null && tagP.FieldType == typeof(byte) ? QUADETOR.Types.FieldAcces.GetFieldGetDelegate<byte>(tagP) : null;
                        archType = type;
                        bError = prpMax == null || prpTime == null || getType == null;
                    }
                    if (bError == false)
                    {
                        // Reads the byte Type field through the cached getter.
                        ev = getType(a);
                        // Only event types 1..3 are voltage events and go into the tables.
                        if (ev >= 1 && ev <= 3)
                        {
                            // The nominal voltage is resolved again only once the event reaches
                            // the start time of the next configuration.
                            if (okTo >= lastUconfT)
                            {
                                if (confsUNI == null || confsUNI.Count == 0)
                                {
                                    urms = 230;
                                    // MaxValue stops further lookups for this record, and 230 V
                                    // stays in force.
                                    lastUconfT = DateTime.MaxValue;
                                }
                                else
                                {
                                    // j moves forward to the last configuration starting at or
                                    // before this event. The config in force is confsUNI[j-1], and
                                    // lastUconfT is when the next one starts.
                                    do
                                    {
                                        j++;
                                        if (j >= confsUNI.Count)
                                        {
                                            lastUconfT = DateTime.MaxValue;
                                            break;
                                        }
                                        lastUconfT = confsUNI[j].key.Time;
                                    } while (okTo >= lastUconfT);
                            // j is at least 1 here, because the loop increments before testing.
                            // For example, with configurations starting at 0:00 and 12:00 and an
                            // event at 13:00, j becomes 2 and lastUconfT becomes MaxValue, so
                            // configuration 1 is used.
                            var uConf = confsUNI[j - 1].ToUniversalConfigs();
                                    int i = uConf.GetConfIC(@"Install");
                                    // Unom falls back to 230 when the configuration has no value.
                                    urms = uConf.GetValue<float>(i, @"Unom", 230);
                                    byte cType = uConf.GetValue<byte>(i, @"cType", 0);
                                    // For connection types 3 and 4 the nominal is phase-to-neutral
                                    // while the event maximum is compared line-to-line, e.g. 230 V
                                    // becomes about 398.4 V.
                                    if (cType == 3 || cType == 4)
                                        urms *= (float)Math.Sqrt(3);
                                }
                            }
                            // The duration property is read as seconds and converted to ticks. For
                            // example, 0.05 s becomes 500000.
                            dur = TimeSpan.FromSeconds(Convert.ToDouble(prpTime.GetValue(a))).Ticks;
                            max = (float)prpMax.GetValue(a);
                            // The magnitude relative to nominal, e.g. 260 V / 230 V ≈ 1.13. Values
                            // below 1 are dips and values at or above 1 are swells.
                            perc = max / urms;
                            if (perc < 1)
                            {
                                if (lstUnder)
                                {
                                    // A row keeps the start, duration, maximum, phase text and a
                                    // type name derived from the event type code.
                                    eventRow = new EventRow()
                                    {
                                        Duration = dur,
                                        Max = max,
                                        Start = okTo,
                                        Phase = prpPhase.GetValue(a) as string,
                                        Typ = UniArchiveBase.GetVEType(ev),
                                    };
                                    // AddSort raises Total and keeps the row only if it ranks
                                    // within the capacity, or, in a ring buffer, overwrites the
                                    // oldest slot.
                                    lstUnderSr.AddSort(eventRow);
                                }
                                else if (srtUnder)
                                    lstUnderSr.Total++;
                            }
                            else
                            {
                                if (lstOver)
                                {
                                    eventRow = new EventRow()
                                    {
                                        Duration = dur,
                                        Max = max,
                                        Start = okTo,
                                        Phase = prpPhase.GetValue(a) as string,
                                        Typ = UniArchiveBase.GetVEType(ev),
                                    };
                                    lstOverSr.AddSort(eventRow);
                                }
                                else if (srtOver)
                                    lstOverSr.Total++;
                            }
                            // Durations are in ticks of 100 ns, so 100000 is 10 ms. Shorter events
                            // are listed but not counted. Row limits: 100 ms, 200 ms, 500 ms, 1 s,
                            // 3 s, 20 s, 1 min and 3 min.
                            if (dur >= 100000)
                            {
                                // Events that stay within ±10 % of nominal are not counted.
                                // Because of this, column 4 holds only 1.1 < perc ≤ 1.2.
                                if (perc <= 1.1f && perc >= 0.9f)
                                    continue;
                                // For example, 350 ms is 3500000 ticks and lands in row 2, the
                                // 200..500 ms class.
                                if (dur < 1000000)
                                    row = 0;
                                else if (dur < 2000000)
                                    row = 1;
                                else if (dur < 5000000)
                                    row = 2;
                                else if (dur < 10000000)
                                    row = 3;
                                else if (dur < 30000000)
                                    row = 4;
                                else if (dur < 200000000)
                                    row = 5;
                                else if (dur < 600000000)
                                    row = 6;
                                else if (dur < 1800000000)
                                    row = 7;
                                else
                                    row = 8;
                                // For example, perc 0.6, a dip to 60 %, lands in column 7, and
                                // perc 1.3 lands in column 3.
                                if (perc < 0.05f)
                                    col = 9;
                                else if (perc < 0.4f)
                                    col = 8;
                                else if (perc < 0.7f)
                                    col = 7;
                                else if (perc < 0.85f)
                                    col = 6;
                                else if (perc < 0.9f)
                                    col = 5;
                                else if (perc <= 1.2f)
                                    col = 4;
                                else if (perc <= 1.4f)
                                    col = 3;
                                else if (perc <= 1.6f)
                                    col = 2;
                                else if (perc <= 2f)
                                    col = 1;
                                else
                                    col = 0;

                                // Each counted event adds one to its duration-and-band cell.
                                data[row, col]++;
                            }
                        }
                    }
                }
            else
                foreach (SmpArchivePQEventDB a in rw)
                {
                    // Older event archives carry the deviation already in percent and have no row
                    // details, so only the counting table is filled.
                    okTo = a.key.stopTimeLocal;
                    // Placement uses the event's stop time, unlike the universal branch, which
                    // uses its start.
                    while (okTo > startTimeL)
                    {
                        interval.AddInterval(startTimeL, ref endTimeL);
                        startTimeL = endTimeL;
                        cData = null;
                    }
                    if (cData == null)
                    {
                        foreach (IntervalData id in Data)
                            if (id.time == endTimeL)
                            {
                                cData = id;
                                break;
                            }
                        if (cData == null)
                        {
                            cData = new IntervalData(endTimeL);
                            Data.Add(cData);
                        }
                        // Older-format entries get no event lists, so they appear in the details
                        // only through the count table and add nothing to the summary totals.
                        data = cData.Add(rec, null, null);
                    }
                    // Trvani is a TimeSpan, so its Ticks use the same units as the duration
                    // thresholds.
                    dur = a.Trvani.Ticks;
                    // MinMaxProc is in percent, so the thresholds are the fractional ones times
                    // 100. For example, 60 goes to column 7.
                    perc = a.MinMaxProc;
                    if (dur >= 100000)
                    {
                        if (perc <= 110 && perc >= 90)
                            continue;
                        if (dur < 1000000)
                            row = 0;
                        else if (dur < 2000000)
                            row = 1;
                        else if (dur < 5000000)
                            row = 2;
                        else if (dur < 10000000)
                            row = 3;
                        else if (dur < 30000000)
                            row = 4;
                        else if (dur < 200000000)
                            row = 5;
                        else if (dur < 600000000)
                            row = 6;
                        else if (dur < 1800000000)
                            row = 7;
                        else
                            row = 8;
                        if (perc < 5)
                            col = 9;
                        else if (perc < 40)
                            col = 8;
                        else if (perc < 70)
                            col = 7;
                        else if (perc < 85)
                            col = 6;
                        else if (perc < 90)
                            col = 5;
                        else if (perc <= 120)
                            col = 4;
                        else if (perc <= 140)
                            col = 3;
                        else if (perc <= 160)
                            col = 2;
                        else if (perc <= 200)
                            col = 1;
                        else
                            col = 0;
                        data[row, col]++;
                    }
                }
            // Releases the row collection once all rows are processed.
            rw.Dispose();
        }

        /// <summary>
        /// Computes weekly statistics from the PQ archive and attaches each week to the interval
        /// that contains its start. It returns false when no usable week exists.
        /// </summary>
        private bool CalculatePQWeek(SmpMeasNameDB rec, List<IntervalData> Data, DateTime sTL, DateTime eTL, QUADETOR.Types.DateRange dateRange, ReportInterval interval, IDataSource ds, IDisposable session, IList<UniConfig> confsUNI)
        {
            // Same archive choice as PreparePlugins: archive 4 with UsePQMain, archive 0
            // otherwise.
            var archDecr = ArchDescriptionDB.CreateArchiveDescription(setting.UsePQMain ? (byte)4 : (byte)0, rec.identifyDB);
            if (null == archDecr)
                return false;
            IntervalData cData = null;
            PqStatistics pqStat = null;
            // The rows are disposed as soon as the statistics are computed.
            using (RowCollection arrays = ds.GetRows(rec, archDecr, dateRange, session, 0, false, false, true))
                pqStat = EnvisFacade.Instance.PqWeekCalculateStatistics(arrays, interval, setting.UseCustomLimits ? setting.pqConf : null, null, confsUNI);
            if (pqStat == null)
                return false;
            var wps = pqStat.WeekStatus;
            if (wps == null)
                return false;
            // Weeks without measurements are dropped so that they do not appear as failed.
            wps.RemoveAll(a => a.PocetMereni == 0);
            if (wps.Count <= 0)
                return false;
            foreach (var i in wps)
            {
                // Merges the week's settings into pqSet before any table reads it.
                GetSumSet(i);
                DateTime time = eTL;
                // time is overwritten with the end of the interval that contains the week's start,
                // which becomes the lookup key.
                interval.AddInterval(i.CasZacatkuTydne, ref time);
                cData = null;
                // Lookup by exact end time, so the key must match the endTimeL that
                // CalculatePQEvents computed for the same interval.
                foreach (IntervalData id in Data)
                    if (id.time == time)
                    {
                        cData = id;
                        break;
                    }
                if (cData == null)
                {
                    cData = new IntervalData(time);
                    Data.Add(cData);
                }
                // Attaches the week to this record's existing event entry, or creates a
                // weekly-only entry.
                cData.Add(rec, i);
            }
            return true;
        }
        /// <summary>
        /// Merges all settings used during the week into one. A value that differs between them
        /// becomes 0xFFFF, or negative infinity for the nominal frequency, which the tables show as
        /// "???". Each harm_Limit must have 64 entries.
        /// </summary>
        private void GetSumSet(TWeekStatus PQWeek)
        {
            SmpPqSettings merged = null;

            // For example, two settings with THDU_Limit 800 keep 800, while 800 and 600 give
            // 0xFFFF, which prints as ???.
            foreach (SmpPqSettings so in PQWeek.pqSets)
            {
                // The first setting is used as it is, so a week with a single setting keeps that
                // object unchanged.
                if (merged == null)
                    merged = so;
                else
                {
                    // A new object at each step, so the week's original settings are not modified.
                    // Fields not listed below keep the values of a new SmpPqSettings.
                    SmpPqSettings combined = new SmpPqSettings();
                    combined.f_allHighBand = (merged.f_allHighBand == so.f_allHighBand) ? merged.f_allHighBand : unchecked((ushort)0xFFFF);
                    combined.f_allLowBand = (merged.f_allLowBand == so.f_allLowBand) ? merged.f_allLowBand : unchecked((ushort)0xFFFF);
                    combined.f_mostHighBand = (merged.f_mostHighBand == so.f_mostHighBand) ? merged.f_mostHighBand : unchecked((ushort)0xFFFF);
                    combined.f_mostLowBand = (merged.f_mostLowBand == so.f_mostLowBand) ? merged.f_mostLowBand : unchecked((ushort)0xFFFF);
                    combined.Plt_mostLimit = (merged.Plt_mostLimit == so.Plt_mostLimit) ? merged.Plt_mostLimit : unchecked((ushort)0xFFFF);
                    combined.Pst_mostLimit = (merged.Pst_mostLimit == so.Pst_mostLimit) ? merged.Pst_mostLimit : unchecked((ushort)0xFFFF);
                    combined.THDU_Limit = (merged.THDU_Limit == so.THDU_Limit) ? merged.THDU_Limit : unchecked((ushort)0xFFFF);
                    combined.U_allHighBand = (merged.U_allHighBand == so.U_allHighBand) ? merged.U_allHighBand : unchecked((ushort)0xFFFF);
                    combined.U_allLowBand = (merged.U_allLowBand == so.U_allLowBand) ? merged.U_allLowBand : unchecked((ushort)0xFFFF);
                    combined.U_mostHighBand = (merged.U_mostHighBand == so.U_mostHighBand) ? merged.U_mostHighBand : unchecked((ushort)0xFFFF);
                    combined.U_mostLowBand = (merged.U_mostLowBand == so.U_mostLowBand) ? merged.U_mostLowBand : unchecked((ushort)0xFFFF);
                    combined.UNB_U_allLimit = (merged.UNB_U_allLimit == so.UNB_U_allLimit) ? merged.UNB_U_allLimit : unchecked((ushort)0xFFFF);
                    combined.UNB_U_mostLimit = (merged.UNB_U_mostLimit == so.UNB_U_mostLimit) ? merged.UNB_U_mostLimit : unchecked((ushort)0xFFFF);
                    combined.NomF = (merged.NomF == so.NomF) ? merged.NomF : Single.NegativeInfinity;
                    combined.harm_Limit = new ushort[64];
                    for (int i = 0; i < 64; i++)
                        combined.harm_Limit[i] = (merged.harm_Limit[i] == so.harm_Limit[i]) ? merged.harm_Limit[i] : unchecked((ushort)0xFFFF);
                    merged = combined;
                }
            }
            // Stays null when pqSets is empty.
            PQWeek.pqSet = merged;
        }
        /// <summary>
        /// Starts a new panel 10 units below the previous one. yy restarts at 0 because positions
        /// are relative to the panel.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            XRPanel pan = new XRPanel();
            // 650 is the content width used by all tables and labels, and the panel starts 5 high.
            pan.WidthF = 650;
            pan.HeightF = 5;
            // y grows by only 10 per panel. The height of the panel's content is not added here.
            pan.LocationF = new DevExpress.Utils.PointFloat(0, y += 10);
            report.Detail.Controls.Add(pan);
            // Positions inside the new panel restart at the top.
            yy = 0;
            return pan;
        }
        /// <summary>
        /// Summary grid of one row per record and one column per interval. The static builders
        /// produce it, and AddReportTable renders column ranges of it.
        /// </summary>
        private class SummaryData
        {
            /// <summary>
            /// times[k] is the end time of column k, and every SummaryRow in data has one cell per
            /// entry of times.
            /// </summary>
            public List<DateTime> times;
            public List<SummaryRow> data;
            public SummaryData(List<DateTime> times, List<SummaryRow> data)
            {
                this.times = times;
                this.data = data;
            }
            /// <summary>
            /// Builds one summary row per record and one column per interval. Outside the overlay
            /// modes, intervals without data are filled in up to the report end, so the timeline
            /// has no gaps. Each cell holds weekly state (-1 none, 0 ok, 1 failed), the overvoltage
            /// total and the undervoltage total.
            /// </summary>
            public static SummaryData GetAllData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL)
            {
                List<SummaryRow> rowL = new List<SummaryRow>();
                int cntR = records.Count;
                int cnt = Data.Count;
                // Maps each record to its row index. A duplicate record in records makes Add
                // throw.
                Dictionary<SmpMeasNameDB, int> dic = new Dictionary<SmpMeasNameDB, int>();
                int i = 0;
                SmpMeasNameDB sm;
                while (i < cntR)
                {
                    sm = records[i];
                    dic.Add(sm, i++);
                    rowL.Add(new SummaryRow(sm));
                }
                IntervalData id;
                List<DateTime> times = new List<DateTime>();
                TupleS<int, int, int> lNull = new TupleS<int, int, int>(-1, 0, 0);
                TupleS<int, int, int> lTemp2 = lNull;
                // AllData is one interval with no step (as in the EMC LF report's summary), so it gets no empty-interval columns.
                bool dead = interval.Value != ReportIntervalEnum.AllOverlay && interval.Value != ReportIntervalEnum.TimeOverlay && interval.Value != ReportIntervalEnum.AllData;
                int col = 0;
                // nTime walks the interval grid from the aligned report start. Each AddInterval
                // moves it to the next interval end.
                DateTime nTime = interval.GetStartOfInterval(startTimeL);
                DateTime oTime;
                for (int intIndx = 0; intIndx < cnt; intIndx++)
                {
                    id = Data[intIndx];
                    oTime = id.time;
                    if (dead)
                    {
                        // Empty intervals between the previous column and this one get placeholder
                        // columns. For example, with daily intervals and data only on days 1 and
                        // 4, days 2 and 3 get columns with −1.
                        interval.AddInterval(nTime, ref nTime);
                        while (nTime < oTime)
                        {
                            times.Add(nTime);
                            i = 0; while (i < cntR)
                                rowL[i++].data.Add(lNull);
                            col++;
                            interval.AddInterval(nTime, ref nTime);
                        }
                        // The walk continues from this column's end, so the next gap is measured
                        // from here.
                        nTime = oTime;
                    }

                    // The column starts as no data for every record, and records present in
                    // id.data overwrite their cell.
                    times.Add(oTime);
                    i = 0; while (i < cntR)
                        rowL[i++].data.Add(lNull);
                    foreach (RecData rd in id.data)
                    {
                        if (rd.PQWeek == null)
                            lTemp2.Item1 = -1;
                        else if (rd.PQWeek.OK == true)
                            lTemp2.Item1 = 0;
                        else
                            lTemp2.Item1 = 1;
                        if (rd.lstOver == null)
                            lTemp2.Item2 = 0;
                        else
                            lTemp2.Item2 = rd.lstOver.Total;
                        if (rd.lstUnder == null)
                            lTemp2.Item3 = 0;
                        else
                            lTemp2.Item3 = rd.lstUnder.Total;
                        // Records that appear in Data must also be in records, or the dictionary
                        // lookup throws.
                        rowL[dic[rd.rec]].data[col] = lTemp2;
                    }
                    col++;
                }
                if (dead)
                {
                    interval.AddInterval(nTime, ref nTime);
                    // endTimeL is replaced by the end of the interval that holds the last instant
                    // of the range. Subtracting one millisecond keeps an end exactly on a boundary
                    // from adding one more interval.
                    interval.AddInterval(interval.GetStartOfInterval(endTimeL.AddMilliseconds(-1)), ref endTimeL);
                    // Adds trailing empty columns up to and including that end.
                    while (nTime <= endTimeL)
                    {
                        times.Add(nTime);
                        i = 0; while (i < cntR)
                            rowL[i++].data.Add(lNull);
                        interval.AddInterval(nTime, ref nTime);
                    }
                }
                return new SummaryData(times, rowL);
            }
            /// <summary>
            /// Keeps records that have any non-zero cell and only the columns where one of the
            /// shown quantities is non-zero. A missing week (-1) counts as not compliant. okCnt is
            /// the number of hidden columns. It needs at least one record.
            /// </summary>
            public static SummaryData GetErrData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL, out List<SmpMeasNameDB> okRecs, out int okCnt, bool PQ, bool UnderV, bool OverV)
            {
                var allData = GetAllData(Data, records, interval, startTimeL, endTimeL);
                var timesAll = allData.times;
                okRecs = new List<SmpMeasNameDB>();
                List<SummaryRow> rowsList = new List<SummaryRow>();
                List<SummaryRow> rowsListErr = new List<SummaryRow>();
                List<DateTime> timesErr = new List<DateTime>();
                // The column count is taken from the first row. All rows have the same length
                // because GetAllData fills every row for every column.
                int colCnt = allData.data[0].data.Count;
                int i, j;
                TupleS<int, int, int> OK;
                foreach (var sr in allData.data)
                    if (sr.IsAllOK())
                        okRecs.Add(sr.record);
                    else
                    {
                        rowsList.Add(sr);
                        rowsListErr.Add(new SummaryRow(sr.record));
                    }
                int rC = rowsList.Count;
                for (i = 0; i < colCnt; i++)
                {
                    for (j = 0; j < rC; j++)
                    {
                        OK = rowsList[j].data[i];
                        // For example, with PQ off and OverV on, a column where only compliance
                        // failed is dropped.
                        if ((OK.Item1 != 0 && PQ) || (OK.Item2 != 0 && OverV) || (OK.Item3 != 0 && UnderV))
                        {
                            timesErr.Add(timesAll[i]);
                            // A column is copied for all kept records once the first one triggers
                            // it. Then the search moves on to the next column.
                            j = 0;
                            for (; j < rC; j++)
                                rowsListErr[j].data.Add(rowsList[j].data[i]);
                            break;
                        }
                    }
                }
                okCnt = timesAll.Count - timesErr.Count;
                return new SummaryData(timesErr, rowsListErr);
            }
            /// <summary>
            /// Renders columns colStart..colEnd-1 for rows rowStart..rowEnd-1 and does nothing for
            /// an empty range. Above 12 columns, headers are rotated and rows grow, and the weights
            /// m and k shrink the name and label columns.
            /// </summary>
            public void AddReportTable(int rowStart, int rowEnd, int colStart, int colEnd, ReportInterval interval, DateTime startTimeL, XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool PQ, bool UnderV, bool OverV)
            {
                int cCol = colEnd - colStart;
                int rRow = rowEnd - rowStart;
                if (cCol <= 0 || rRow <= 0)
                    return;
                // Above 12 columns, the headers are rotated.
                bool Large = cCol > 12;
                float m; float k;
                if (Large)
                {
                    // For example, 20 columns give m = 18 and k ≈ 5.33, 10 columns give m = 5 and
                    // k ≈ 2.11, and 6 columns give m = 5 and k = 2.
                    m = 38 - cCol;
                    k = 5.3333334F;
                }
                else if (cCol > 8)
                {
                    m = 15 - cCol;
                    k = 2.1052632F;
                }
                else
                {
                    m = cCol * 250F / 300F;
                    k = cCol * 100F / 300F;
                }
                // rRow + 1 rows for the heading. cCol + 2 columns for the record name, the
                // quantity label and one per interval.
                Report_UT table = new Report_UT(rRow + 1, cCol + 2, 650, false, m, Color.White);
                table.SetColumnWeight(1, k);
                XRTableCell c = (XRTableCell)table.Table.Rows[0].Cells[0];
                c.Text = Resources.GlobalTR.Record;
                c.BackColor = Report_UT.HeaderColor;
                c.TextAlignment = TextAlignment.BottomLeft;
                if (Large)
                {
                    // Rotated headers need a 100-high header row, and the table height is set to
                    // match.
                    table.Table.HeightF = 100 * (rRow + 1);
                    table.Table.Rows[0].HeightF = 100;
                }
                int i, j;
                int colIndx = 1;
                int rowIndx = 0;
                SummaryRow sr;
                var rows = table.Table.Rows;
                // rowIndx and colIndx walk the physical table, while i and j index times and data.
                var cells = rows[rowIndx++].Cells;
                // Column 1 holds the quantity labels and has no date heading.
                cells[colIndx++].BackColor = Large ? Color.White : Report_UT.HeaderColor;
                DateTime dt = DateTime.MinValue;
                if (Large)
                    for (i = colStart; i < colEnd; i++)
                    {
                        var headerCell = cells[colIndx++];
                        headerCell.Padding = new PaddingInfo(4, 0, 0, 0);
                        // dt becomes the start of the column's interval, shown in short form.
                        interval.SubInterval(times[i], ref dt);
                        headerCell.Text = interval.TimeToStringShort(dt);
                        headerCell.TextAlignment = TextAlignment.MiddleCenter;
                        headerCell.BackColor = Color.White;
                        ((XRLabel)headerCell).Angle = 90;
                    }
                // AllData has no step to go back by: its one column is headed by its range, as in the overlays (and the EMC LF report).
                else if (interval.Value == ReportIntervalEnum.AllOverlay || interval.Value == ReportIntervalEnum.TimeOverlay || interval.Value == ReportIntervalEnum.AllData)
                    for (i = colStart; i < colEnd; i++)
                    {
                        var headerCell = cells[colIndx++];
                        // Overlay and AllData columns show the range from the report start to the
                        // column end.
                        headerCell.Text = new QUADETOR.Types.DateRange(startTimeL, times[i]).InteliString(false);
                        headerCell.TextAlignment = TextAlignment.MiddleCenter;
                        headerCell.BackColor = Report_UT.HeaderColor;
                    }
                else
                    for (i = colStart; i < colEnd; i++)
                    {
                        var headerCell = cells[colIndx++];
                        headerCell.Padding = new PaddingInfo(0, 0, 0, 0);
                        interval.SubInterval(times[i], ref dt);
                        headerCell.Text = interval.TimeToStringShort(dt);
                        headerCell.TextAlignment = TextAlignment.MiddleCenter;
                        headerCell.BackColor = Report_UT.HeaderColor;
                    }
                float RowH = Report_UT.RowHeight;
                XRTableRowCollection rts;
                TupleS<int, int, int> OK;
                // rrows counts the shown quantities, 1..3. AddTablesToReport returns early when
                // none is shown.
                int rrows = 0;
                if (PQ)
                    rrows++;
                if (OverV)
                    rrows++;
                if (UnderV)
                    rrows++;
                int m2;
                // With more than one quantity shown, each cell is split into stacked sub-rows in
                // the order compliance, overvoltage, undervoltage.
                bool subtbl = rrows > 1;
                for (j = rowStart; j < rowEnd; j++)
                {
                    sr = data[j];
                    var rw = rows[rowIndx++];
                    rw.HeightF = Report_UT.RowHeight;
                    cells = rw.Cells;
                    cells[0].Text = sr.record.ToString();
                    colIndx = 1;
                    if (subtbl)
                    {
                        // The label column gets stacked quantity labels in the same order as the
                        // values in each interval cell.
                        rts = Report_UT.AddInnerTable(table.Table, cells[colIndx++], rrows, 1, 1, 22f, 1f).Rows;
                        m2 = 0;
                        if (PQ)
                            SetCell(rts[m2++].Cells[0], Resources.GlobalTR.Complies);
                        if (OverV)
                            SetCell(rts[m2++].Cells[0], Resources.GlobalTR.Overvoltage_SHORT);
                        if (UnderV)
                            SetCell(rts[m2++].Cells[0], Resources.GlobalTR.Undervoltage_SHORT);
                        for (i = colStart; i < colEnd; i++)
                        {
                            OK = sr.data[i];
                            rts = Report_UT.AddInnerTable(table.Table, cells[colIndx++], rrows, 1, 1, 22f, 1f).Rows;
                            m2 = 0;
                            if (PQ)
                                switch (OK.Item1)
                                {
                                    case 0:
                                        rts[m2].Cells[0].Font = Report_UT.fontWingdings;
                                        SetCell(rts[m2++].Cells[0], "ü", 0);
                                        break;
                                    case 1:
                                        rts[m2].Cells[0].Font = Report_UT.fontWingdings;
                                        SetCell(rts[m2++].Cells[0], "û", 1);
                                        break;
                                    default:
                                        SetCell(rts[m2++].Cells[0], "-", -1);
                                        break;
                                }
                            // Event totals go through SetCell(int), so 0 is green and any positive
                            // total is white on red.
                            if (OverV)
                                SetCell(rts[m2++].Cells[0], OK.Item2);
                            if (UnderV)
                                SetCell(rts[m2++].Cells[0], OK.Item3);
                        }
                    }
                    else if (PQ)
                    {
                        SetCell(cells[colIndx++], Resources.GlobalTR.Complies);
                        for (i = colStart; i < colEnd; i++)
                        {
                            var dta = sr.data[i];
                            switch (dta.Item1)
                            {
                                case 0:
                                    cells[colIndx].Font = Report_UT.fontWingdings;
                                    SetCell(cells[colIndx++], "ü", 0);
                                    break;
                                case 1:
                                    cells[colIndx].Font = Report_UT.fontWingdings;
                                    SetCell(cells[colIndx++], "û", 1);
                                    break;
                                default:
                                    SetCell(cells[colIndx++], "-", -1);
                                    break;
                            }
                        }
                    }
                    else if (OverV)
                    {
                        SetCell(cells[colIndx++], Resources.GlobalTR.Overvoltage_SHORT);
                        for (i = colStart; i < colEnd; i++)
                            SetCell(cells[colIndx++], sr.data[i].Item2);
                    }
                    else if (UnderV)
                    {
                        SetCell(cells[colIndx++], Resources.GlobalTR.Undervoltage_SHORT);
                        for (i = colStart; i < colEnd; i++)
                            SetCell(cells[colIndx++], sr.data[i].Item3);
                    }
                }
                // The table is placed at yy in the current panel, and a new panel follows so later
                // content starts below.
                table.Table.LocationF = new PointF(0, yy);

                panel.Controls.Add(table.Table);
                panel = AddPanel(report, ref y, ref yy);
            }
            /// <summary>
            /// Negative values are shown as "-" on the warning colour, 0 is green, and any count
            /// above 1 is clamped to the red state.
            /// </summary>
            private static void SetCell(XRTableCell cel, int value)
            {
                SetCell(cel, value < 0 ? "-" : value.ToString(), value > 1 ? 1 : value);
            }
            private static void SetCell(XRTableCell cel, string text, int state)
            {
                cel.TextAlignment = TextAlignment.MiddleCenter;
                cel.Padding = new PaddingInfo(0, 0, 0, 0);
                cel.Text = text;
                // −1 sets only the background, 0 only green text, and 1 white text on red. Other
                // values leave the colours unchanged.
                switch (state)
                {
                    case -1:
                        cel.BackColor = warnColor;
                        return;
                    case 0:
                        cel.ForeColor = Color.Green;
                        return;
                    case 1:
                        cel.ForeColor = Color.White;
                        cel.BackColor = Color.Red;
                        break;
                    default:
                        return;
                }
            }
            /// <summary>
            /// Label cells get the same alignment and padding as value cells, but no colours.
            /// </summary>
            private static void SetCell(XRTableCell cel, string text)
            {
                cel.TextAlignment = TextAlignment.MiddleCenter;
                cel.Padding = new PaddingInfo(0, 0, 0, 0);
                cel.Text = text;
            }

            /// <summary>
            /// The cap is 12 columns per table (31 when big). Error-only output is split into
            /// chunks of 10 (30). Otherwise tables break where the coarser divider interval
            /// changes, e.g. daily columns split every 8 hours, each a separate table.
            /// </summary>
            public static bool AddTablesToReport(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL,
                XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool ErrOnly, bool big, bool PQ, bool UnderV, bool OverV)
            {
                if (PQ == false && UnderV == false && OverV == false)
                    return false;
                List<SmpMeasNameDB> okRecs = null;
                int okCnt = 0;
                var dataS = ErrOnly ? GetErrData(Data, records, interval, startTimeL, endTimeL, out okRecs, out okCnt, PQ, UnderV, OverV) : GetAllData(Data, records, interval, startTimeL, endTimeL);
                // Fully compliant records are shown together in one compact table with a single
                // zero cell each, and not repeated in the main tables.
                if (okRecs != null && okRecs.Count > 0)
                {
                    var time = new List<DateTime>();
                    time.Add(endTimeL);
                    var lRow = new List<SummaryRow>();
                    SummaryRow sr;
                    foreach (var r in okRecs)
                    {
                        sr = new SummaryRow(r);
                        sr.data.Add(new TupleS<int, int, int>(0, 0, 0));
                        lRow.Add(sr);
                    }
                    var summary = new SummaryData(time, lRow);
                    summary.AddReportTable(0, lRow.Count, 0, 1, ReportInterval.Custom, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
                }
                var times = dataS.times;
                int cntTime = times.Count;
                int cntRow = dataS.data.Count;
                // The column cap decides whether the grid is split at all.
                int cName = big ? 31 : 12;

                if (cntTime > cName)
                {
                    int colB = 0;
                    if (ErrOnly)
                    {
                        cName = big ? 30 : 10;
                        // For example, 25 columns in chunks of 10 give tables for columns 0..9,
                        // 10..19 and 20..24.
                        while (colB < cntTime)
                        {
                            colB += cName;
                            dataS.AddReportTable(0, cntRow, colB - cName, (colB > cntTime) ? cntTime : colB, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
                        }
                    }
                    else
                    {
                        // Intervals without a case, such as the overlays, keep AllData as the
                        // divider.
                        ReportInterval divider = ReportInterval.AllData;
                        switch (interval.Value)
                        {
                            case ReportIntervalEnum.Hours12:
                                divider = big ? ReportInterval.Hours6 : ReportInterval.Hours2;
                                break;
                            case ReportIntervalEnum.Day:
                                divider = big ? ReportInterval.Day : ReportInterval.Hours8;
                                break;
                            case ReportIntervalEnum.Week:
                                divider = big ? ReportInterval.Month : ReportInterval.Week;
                                break;
                            case ReportIntervalEnum.Month:
                                divider = big ? ReportInterval.Month6 : ReportInterval.Month2;
                                break;
                            case ReportIntervalEnum.Month6:
                                divider = big ? ReportInterval.Year2 : ReportInterval.Year;
                                break;
                            case ReportIntervalEnum.Year:
                                divider = big ? ReportInterval.Year5 : ReportInterval.Year2;
                                break;
                            case ReportIntervalEnum.Year2:
                                divider = big ? ReportInterval.Year25 : ReportInterval.Year10;
                                break;
                        }
                        int colE = 0;
                        DateTime endTime = DateTime.MinValue;
                        DateTime lastEndTime = DateTime.MinValue;
                        for (; colB < cntTime; colB++)
                        {
                            // Each column's start is mapped to the start of its divider interval,
                            // and a change of that value starts a new table.
                            interval.SubInterval(times[colB], ref endTime);
                            endTime = divider.GetStartOfInterval(endTime);
                            // The first pass calls with an empty range, which AddReportTable
                            // ignores.
                            if (endTime != lastEndTime)
                            {
                                dataS.AddReportTable(0, cntRow, colE, colB, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
                                colE = colB;
                                lastEndTime = endTime;
                            }
                        }
                        // The remaining columns form the last table.
                        dataS.AddReportTable(0, cntRow, colE, cntTime, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
                    }
                }
                else
                    dataS.AddReportTable(0, cntRow, 0, cntTime, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
                // Reports how many interval columns GetErrData hid because they showed no
                // findings.
                if (okCnt > 0)
                    panel.Controls.Add(Report_UT.CreateLabel(string.Format(Resources.GlobalTR.Num0IntervalsComplyToTheRequirementsAndWereHiden, okCnt), 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                return true;
            }
            private static DevExpress.XtraReports.UI.XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
            {
                XRPanel pan = new XRPanel();
                pan.WidthF = 650;
                pan.HeightF = 5;
                // The summary's own panels use 7 units of spacing instead of 10.
                pan.LocationF = new DevExpress.Utils.PointFloat(0, y += 7);
                report.Detail.Controls.Add(pan);
                yy = 0;
                return pan;
            }
        }

        /// <summary>
        /// One summary row: the record and its per-interval cells of weekly state, overvoltage
        /// total and undervoltage total.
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
            /// An empty row counts as OK, and any cell with a missing week (−1) does not.
            /// </summary>
            public bool IsAllOK()
            {
                foreach (var t in data)
                    if (t.Item1 != 0 || t.Item2 != 0 || t.Item3 != 0)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Třída která udržuje seřazenost, je reprezentována svým rootem
        /// </summary>
        public class SortedList<T> : List<T>
        {
            /// <summary>
            /// Counts every AddSort call, including values not kept, and the totals that the event
            /// pass adds directly.
            /// </summary>
            public Int32 Total = 0;
            internal int max;
            int max1;
            IComparer<T> comparer;
            public SortedList(IComparer<T> comparer, int maxCapacity)
            {
                this.comparer = comparer;
                max = maxCapacity;
                // Index of the last slot, removed when the list is full.
                max1 = max - 1;
            }
            public virtual void AddSort(T val)
            {
                Total++;
                // A negative BinarySearch result is the bitwise complement of the insertion point.
                // For example, −3 becomes 2.
                int ind = BinarySearch(val, comparer);
                if (ind < 0)
                    ind = ~ind;
                // A value ranking past the capacity is dropped. With max 0, nothing is ever
                // stored.
                if (ind < max)
                {
                    // When full, the last, lowest-ranked item is removed before inserting, so
                    // Count never exceeds max.
                    if (Count == max)
                        RemoveAt(max1);
                    base.Insert(ind, val);
                }
            }
        }
        /// <summary>
        /// A ring buffer of the newest max values. It starts filled with default values, which
        /// SortEvents removes. AddSort must not be called with max 0, because the modulo would
        /// divide by zero.
        /// </summary>
        public class CyclicList<T> : SortedList<T>
        {
            public CyclicList(int maxCapacity) : base(null, maxCapacity)
            {
                AddRange(new T[maxCapacity]);
            }
            public override void AddSort(T val)
            {
                // For example, with max 3 the fourth value overwrites slot 0, since Total 3 % 3 =
                // 0.
                this[Total++ % max] = val;
            }
        }

        /// <summary>
        /// One voltage event row with its start, duration in ticks, maximum voltage, phase and type
        /// text.
        /// </summary>
        public class EventRow
        {
            public DateTime Start;
            public long Duration = 0;
            /// <summary>
            /// Measured maximum in volts, compared with the nominal voltage to tell dips from
            /// swells.
            /// </summary>
            public float Max;
            public string Phase;
            public string Typ;
            public override string ToString()
            {
                // Duration is in ticks, and dividing by 10000 gives milliseconds.
                return Start.ToString("F") + " " + ReportInterval.GetInflectedStringShort(Duration / 10000) + " " + Phase + " " + Typ + " " + Max;
            }
            public class CompByStart : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {
                    return x.Start.CompareTo(y.Start);
                }
            }

            public class CompByMax : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {
                    // Ascending, so the lowest voltage, the deepest dip, ranks first.
                    return x.Max.CompareTo(y.Max);
                }
            }

            public class CompByMaxDesc : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {

                    // The arguments are swapped for descending order, so the largest swell ranks
                    // first.
                    return y.Max.CompareTo(x.Max);
                }
            }
            public void WriteToXR(XRTableRow r)
            {
                r.Cells[0].Text = Start.ToString("F");
                r.Cells[1].Text = ReportInterval.GetInflectedStringShort(Duration / 10000);
                r.Cells[2].Text = Phase;
                r.Cells[3].Text = Typ;
                double mlt = 1;
                // Returns the unit text with a prefix chosen for Max and sets mlt, the factor
                // applied to Max before it is formatted.
                string s = QUADETORConvert.GetPrefixUnit("V", Max, ref mlt);
                r.Cells[4].Text = QUADETORConvert.DoubleToString2(Max * mlt, GridFunctions.Digits) + s;
            }
        }
    }
}
