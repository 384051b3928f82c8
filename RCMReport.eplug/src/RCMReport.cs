/*
 * Builds an RCM report subreport for a list of measurement records. CreateReport streams each
 * record's archive rows and binds every calculation to a property of the row's concrete type. It
 * then accumulates, per report interval, counts of samples above the critical and warning limits
 * and below the low limit. Fully compliant calculations can be moved into a one-column summary
 * table. TimeCollection lines up the interval statistics of all records on a common time grid,
 * TableData turns those rows into per-property columns, and a TableConstructor subclass renders
 * each block into a table on panels stacked down the detail band. The instance flags error,
 * warning, low and isNL are set at the start of CreateReport and read later by AddLimitsTable,
 * AddTablePanel and GetLimitsTD, so those helpers need CreateReport to have run first.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing;

using System.Linq;


using System.Windows.Forms;

using DevExpress.XtraPrinting;

using DevExpress.XtraReports.UI;

using ENVIS.Facade;
using ENVIS.Model;


using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;
using QUADETOR.Structures.SMP;
using Resources;

namespace RCMReport.eplug
{
    /// <summary>
    /// Report plugin that the host identifies by these attributes. It exposes a settings page
    /// through SettingPanel and builds the report in CreateReport.
    /// </summary>
    [PluginID( 522)]
    [PluginDesc("RCM Report", "Create report with RCM evaluation")]
    [PluginDesc("cs", "RCM Report", "Vytvaří protokol s vyhodnocenim RCM")]
    [PluginDesc("de", "RCM Report", "Report nach RCM erstellen.")]
    public class RCMReport : IReportPlugin
    {

        /// <summary>
        /// Created on first access of SettingPanel and then reused, so CreateReport reads its
        /// Setting from the same panel instance the host was given.
        /// </summary>
        SettingPanel  _SettingPanel;

        /// <summary>
        /// The property type is ReportPage while the stored panel is the concrete SettingPanel,
        /// whose setting member CreateReport casts to Setting.
        /// </summary>
        public ReportPage SettingPanel

        {

            get

            {

                // Lazy creation: the panel is built only when the host or CreateReport first asks
                // for it.
                if (_SettingPanel == null)

                    _SettingPanel = new SettingPanel();


                return _SettingPanel;

            }

        }

        /// <summary>
        /// Whether the critical limit is active. CreateReport copies it from the settings, and
        /// AddLimitsTable and GetLimitsTD read it later.
        /// </summary>
        bool error;
        /// <summary>
        /// Whether the warning limit is active, set in CreateReport and read by the same helpers as
        /// error.
        /// </summary>
        bool warning;
        /// <summary>
        /// Whether the low limit is active. It controls both counting (through low_value) and the
        /// extra rows and columns in the tables.
        /// </summary>
        bool low;
        /// <summary>
        /// True when the license check for this plugin type fails. AddLimitsTable and AddTablePanel
        /// then place the non-licence text element from Report_UT over every table they add.
        /// </summary>
        bool isNL;

        #region CreateReport

        /// <summary>
        /// Returns a subreport whose source is a freshly built XtraReport_TT, or null when
        /// opManager reports cancellation while rows are read. Records with no bound calculation
        /// produce no table, and an empty result list yields a report without tables.
        /// </summary>
        public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
        {
            var dataStore = ds.DataStore;

            VerifyPluginLicense verifier= new VerifyPluginLicense();
            // Evaluated on every call, so a license change between two reports takes effect on the
            // next one.
            isNL = !verifier.isPluginLicensed( typeof(RCMReport));

            // load setting
            Setting setting = SettingPanel.setting as Setting;
            // Without a Setting from the panel, a default Setting(null) supplies every flag and
            // limit below.
            if(setting == null)
                setting = new Setting(null);

            bool HideOKIntervals = setting.HideOK;
            bool UseSavedLimits = setting.UseSavedLimits;

            error = setting.Critical;
            warning = setting.Warning;
            low = setting.Low;
            bool calcFromMax = setting.CalcFromMax;

            // Despite its name, this is true for every periodic interval (ten minutes up to a
            // year). It is false only for AllData and CustomRange, which produce a single column.
            bool hourlyInterval = interval.Value != ReportIntervalEnum.AllData && interval.Value != ReportIntervalEnum.CustomRange;

            // The report's interval enum is cast to the model enum by numeric value to build the
            // division that later detects interval boundaries in the row stream.
            ReportDivision report_division = new ReportDivision(ENVIS.Model.ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)interval.Value));
            // byUTC decides whether the range bounds below are rounded in UTC or in local time.
            bool byUTC = report_division.byUTC;


            List<DateTime> rowNames;

            // Holds the time of the previous row of the current record and is passed to IsNext
            // with the new row time. It is reset for each record.
            DateTime fileRecordTime = DateTime.MinValue;

            // The 300 ms shift pushes a start that sits just before a boundary into the interval
            // it is meant for. The 1 ms cut from the end keeps an exclusive end bound out of the
            // next interval.
            DateTime from = interval.GetStartOfInterval((byUTC ? range.DateMin : range.DateMin.ToLocalTime()).AddMilliseconds(300));
            DateTime to = interval.GetStartOfInterval(byUTC ? range.DateMax.AddMilliseconds(-1) : range.DateMax.AddMilliseconds(-1).ToLocalTime());
            // UTC copies of the rounded bounds, compared below against the interval starts
            // reported by the division.
            DateTime fromUTC = byUTC ? from : from.ToUniversalTime();
            DateTime toUTC = byUTC ? to : to.ToUniversalTime();

            // Number of columns on the interval grid. It decides whether a record counts as
            // complete in the HideOK pass and whether the output must be split into several
            // tables.
            int rowCount = 0;
            // Counts the grid rows from..to inclusive. For example, a start at 00:00 and an end at
            // 03:00 with one-hour steps gives 4 rows.
            if(hourlyInterval)
            {
                DateTime helper = from;
                while(helper <= to)
                {
                    rowCount++;
                    // AddInterval writes the next grid point back into helper through the ref
                    // argument.
                    interval.AddInterval(helper,ref helper);
                }
            }
            else
                rowCount = 1;

            

            // Limits are entered in mA and compared in A, so 30 becomes 0.03. A disabled limit
            // becomes MaxValue (or MinValue for low), which no value can cross.
            float warning_value = warning ? setting.WarningLimit / 1000f : float.MaxValue;
            // For example, a critical setting of 100 gives 0.1 A. With error off, the value stays
            // MaxValue and CriticalCnt can never grow.
            float critical_value = error ? setting.CriticalLimit / 1000f : float.MaxValue;

            // A warning limit higher than the critical limit is swapped, so warning never exceeds
            // critical when both are active.
            if(warning && error && warning_value > critical_value)
            {
                float sw= warning_value;
                warning_value = critical_value;
                critical_value = sw;
            }

            // For example, a low setting of 5 gives 0.005 A. A value must be strictly below this
            // to count as low.
            float low_value =  low ? setting.LowLimit / 1000f : float.MinValue;
            ArchDescriptionDB archDesc;
            Type rcurrType, prevType = null;
            List<RCMCalc> allRCMCalc;
            List<RCMCalc> TypeRCMCalc = null;
            List<RCMCalc> ActualRCMCalc = null;
            CalcRec actRes;
            // Collects one CalcRec per record that ends with at least one bound calculation. Later
            // steps remove entries from it.
            List<CalcRec> res = new List<CalcRec>();

            // endInterval and startInterval describe the interval currently being accumulated.
            // startInterval is not reset per record.
            DateTime endInterval = DateTime.MinValue, startInterval = DateTime.MinValue;


            IList<UniConfig> cfgs;

            // When set, each CalcRec gets a sixth calculation for IPEc after the five IΔ
            // calculations.
            bool withIPEc = setting.IPEc;

            foreach (SmpMeasNameDB d in records)
            {
                // Per-record reset, so type binding, previous row time and interval tracking never
                // carry over from the previous record.
                prevType = null;
                fileRecordTime = DateTime.MinValue;
                report_division.EndInterval = DateTime.MinValue;
                // For AllData and CustomRange, endInterval starts at MaxValue, which no record
                // time exceeds. No boundary block runs, all rows fall into one interval, and the
                // flush after the row loop records it as that record's only entry.
                endInterval = hourlyInterval ? DateTime.MinValue : DateTime.MaxValue;
                // Archive descriptor passed to GetRows for this record, built from the record's
                // identify object.
                archDesc = new ArchDescriptionDB(0, d.identifyDB);
                // Each record starts from the report-wide limits. SetCfg below can replace them
                // per calculation with limits stored on the device.
                actRes = new CalcRec(d, warning_value, critical_value, low_value, calcFromMax, withIPEc);

                if(UseSavedLimits)
                {
                    // Only configurations within the last 200 ms of the range are queried, and the
                    // newest one supplies the limits.
                    cfgs = ds.DataStore.GetConfs(d, new DateRange(range.DateMax.AddMilliseconds(-200), range.DateMax), session as DevExpress.Xpo.Session);

                    // When several configurations fall inside the window, the last one in the
                    // returned list is used. An empty or null result keeps the report limits.
                    if(cfgs != null && cfgs.Count>0)
                        actRes.SetCfg(cfgs[cfgs.Count-1]);
                }


                // Both locals are the CalcRec's own lists, not copies. Binding, padding, RemoveAll
                // and rowNames.Add below change actRes directly.
                allRCMCalc = actRes.Calc;
                rowNames = actRes.Times;

                // Calculations bound to any row type seen so far in this record. Only these get
                // NextInterval calls, so unbound ones keep Data null.
                ActualRCMCalc = new List<RCMCalc>();

                // The using statement disposes the row source on every exit, including the early
                // null return on cancellation.
                using (var rows = ds.GetRows(d, archDesc, range, session, 0, false, false, true))
                    foreach (QuadetorStructure rs in rows)
                    {

                        // The row is cast to UniArchiveBase for Time and Period. A row of another
                        // type would throw an InvalidCastException here.
                        UniArchiveBase Rs = (UniArchiveBase)rs;

                        rcurrType = rs.GetType();

                        DateTime recordTime = Rs.Time;

                        // A new interval starts only when the record time is past the current end
                        // and the division reports a boundary. For single-interval reports
                        // endInterval is MaxValue, so this happens only at a boundary the division
                        // reports.
                        if (recordTime > endInterval && report_division.IsNext(recordTime, fileRecordTime, Rs.Period))
                        {

                            // The first boundary of a record has no finished interval behind it,
                            // so nothing is flushed then.
                            if(endInterval != DateTime.MinValue)
                            {
                                // Stores the finished interval's stats in every calculation seen
                                // so far. Calculations bound later are padded by InitData to stay
                                // aligned.
                                foreach(RCMCalc RCMc in ActualRCMCalc)
                                {
                                    RCMc.NextInterval();
                                }
                                // startInterval still holds the start of the interval just
                                // flushed, because it is reassigned only below. The name therefore
                                // matches the stats just stored.
                                rowNames.Add(startInterval);
                            }

                            // After IsNext returns true, the division exposes the bounds of the
                            // interval that contains recordTime.
                            endInterval = report_division.EndInterval;
                            startInterval = report_division.StartInterval;

                            // Data can begin before the rounded range start. The grid is then
                            // widened by one interval and rowCount grows, which keeps the later
                            // "Times.Count < rowCount" test consistent.
                            if (startInterval < fromUTC)
                            {
                                rowCount++;
                                // SubInterval moves from back by one step, so TimeCollection
                                // starts its walk early enough to reach this interval.
                                interval.SubInterval(from, ref from);
                                fromUTC = byUTC ? from : from.ToUniversalTime();
                            }
                            // The same widening happens when data runs past the rounded range end.
                            if (startInterval > toUTC)
                            {
                                rowCount++;
                                // AddInterval moves to forward by one step, so the walk in
                                // TimeCollection runs far enough to include this interval.
                                interval.AddInterval(to, ref to);
                                toUTC = byUTC ? to : to.ToUniversalTime();
                            }

                            
                        }

                        // Updated after the boundary test so the next IsNext call compares against
                        // this row's time.
                        fileRecordTime = recordTime;

                        // Property lookup is redone only when the archive row type changes,
                        // because each calculation binds to a property of one concrete type.
                        if (rcurrType != prevType)
                        {
                            // A new list is built for each type change, so the stale bindings of
                            // the previous type are never used for Add.
                            TypeRCMCalc = new List<RCMCalc>();


                            foreach (RCMCalc PropForCalc in allRCMCalc)
                            {
                                // Set replaces the calculation's Prop with the property of this
                                // type, or with null when the type has no property of that name.
                                if (PropForCalc.Set(rcurrType))
                                {
                                    TypeRCMCalc.Add(PropForCalc);

                                    // A calculation first seen after some intervals have passed is
                                    // padded with rowNames.Count empty stats, so its Data index
                                    // stays in line with rowNames.
                                    if (!ActualRCMCalc.Contains(PropForCalc))
                                    {
                                        ActualRCMCalc.Add(PropForCalc);
                                        // For example, a calculation first bound after two flushed
                                        // intervals starts with two empty entries, so its next
                                        // NextInterval writes index 2, matching rowNames[2].
                                        PropForCalc.InitData(rowNames.Count);
                                    }
                                }
                            }


                            prevType = rcurrType;
                        }


                        // Every bound calculation reads its own property from the same row, so one
                        // row updates up to six counters.
                        foreach (RCMCalc RCMc in TypeRCMCalc)
                        {
                            RCMc.Add(Rs);
                        }

                        // Checked once per row, so cancellation stops the report within one row.
                        // The partly built results are discarded by returning null.
                        if (opManager != null && opManager.isCanceling)
                            return null;
                    }

                // Flushes the last open interval. Calculations never bound to a row type keep Data
                // null and are removed below.
                foreach(RCMCalc RCMc in ActualRCMCalc)
                {
                    RCMc.NextInterval();
                }

                // Calculations that never matched any row type are dropped, and a record with none
                // left is not reported.
                allRCMCalc.RemoveAll(IsNULL);

                // Records with no calculation left never enter res, so no table rows are created
                // for them.
                if(allRCMCalc.Count > 0)
                    res.Add(actRes);

                if (endInterval != DateTime.MinValue)
                {
                    // For AllData and CustomRange, startInterval is never assigned in the loop, so
                    // the single name added is its initial MinValue. TimeCollection reads only
                    // Data[0] in that mode, and one entry satisfies the rowCount of 1.
                    rowNames.Add(startInterval); //Column for the last interval
                }

                

            }

            // Computed before the HideOK pass, so the limits table lists every calculation,
            // including those later moved to the OK summary. The detailed view shows limits in its
            // row labels instead.
            TableData<float> limitsTD = setting.DetailedSummary ? null : GetLimitsTD(res);



            // A single Times entry gives the summary table exactly one column. It is rendered with
            // ReportInterval.AllData, so the header shows the range text and not this time value.
            var resSumTD = new TableData<RCMStats>()
            {
                Rows = new List<TableRecRow<RCMStats>>(),
                Times = new List<DateTime>() { DateTime.Now }
            };


            if (HideOKIntervals)
            {
                // Shown with Count 1 so the summary cell counts as data present and not as a gap.
                RCMStats okRCM = new RCMStats(0, 0, 0, 1);

                List<RCMCalc> rcmCalcs;
                TableRecRow<RCMStats> resSumTRec;
                TableRow<RCMStats> resSumTRow;

                foreach (var rec in res)
                {
                    // rcmCalcs is the record's own Calc list, so RemoveAt below also removes the
                    // calculation from the detailed TD built later from res.
                    rcmCalcs = rec.Calc;

                    // Records whose interval count is below the grid size are skipped here and
                    // stay in the detailed table.
                    if (rec.Times.Count < rowCount)
                        continue;

                    // allCnt is kept in step with the shrinking list, so the loop bound never runs
                    // past the end after removals.
                    int i, allCnt = rcmCalcs.Count;

                    resSumTRec = new TableRecRow<RCMStats>(rec.Record);

                    // Calculations with no problem in any interval are moved into the summary
                    // table as a single OK entry and removed from the detailed table. The index
                    // and count are stepped back after RemoveAt so the next element is not
                    // skipped.
                    for (i = 0; i < allCnt; i++)
                    {
                        // IsAllDataOK fails on any empty interval, so a calculation with gaps
                        // always stays in the detailed table.
                        if (rcmCalcs[i].IsAllDataOK())
                        {
                            // The row label is the property's user name, the same label the
                            // detailed table would have shown.
                            resSumTRow = new TableRow<RCMStats>(rcmCalcs[i].Prop.QuantityAtribute.GetUserName());

                            // The same okRCM value is added to every OK row. RCMStats is a struct,
                            // so each list holds its own copy.
                            resSumTRow.Data.Add(okRCM);

                            resSumTRec.Data.Add(resSumTRow);

                            rcmCalcs.RemoveAt(i);
                            i--;
                            allCnt--;
                        }
                    }


                    // Records where nothing passed add no empty block to the summary.
                    if (resSumTRec.Data.Count > 0)
                        resSumTD.Rows.Add(resSumTRec);
                }
            }

            // A record whose calculations were all moved to the summary has nothing left for the
            // detailed table.
            res.RemoveAll(IsZeroCount);


            // Create normal report

            XtraReport_TT xrt = new XtraReport_TT(false,false);
            // All panels and tables are added between BeginUpdate and EndUpdate on this report.
            xrt.BeginUpdate();

            XRSubreport result = new XRSubreport();

            // The built report becomes the source of the returned subreport, which the host embeds
            // in its own report.
            result.ReportSource = xrt;



            // DetailedTableConstructor gives the detailed multi-row view, and SymbolTableConstructor
            // gives one symbol cell per interval.
            TableConstructor<RCMStats> tc = setting.DetailedSummary ? (TableConstructor<RCMStats>)new DetailedTableConstructor(error, warning, low, setting.Percent) : new SymbolTableConstructor();

            // y is the vertical position in the detail band where the next panel goes, and yy is
            // the position inside the current panel. Both are passed by ref through AddTablePanel
            // and AddPanel.
            float y = 0f;
            float yy = 0f;

            // The row structure is taken from res after all removals, with times converted to
            // local. The same TD is cleared and refilled for each table.
            TableData<RCMStats> TD = new TableData<RCMStats>(res, true);
            XRPanel panel = null;
            // True until the first table is added. AddTablePanel clears it through ref, so the
            // caption and limits appear only once.
            bool firstCaption = true;
            bool addCaptionToEachPage = false;

            // Rows already placed in the current table in HideOK mode. It is reset whenever a
            // table is emitted.
            int urowCount = 0;

            // addCaptionToEachPage is fixed to false, so pages hold 15 rows and the shorter split
            // intervals below are used.
            int rowsForOnePage = addCaptionToEachPage ? 38 : 15;

            if (resSumTD.Rows.Count > 0)
                AddTablePanel(xrt, resSumTD, ReportInterval.AllData, range, new SymbolTableConstructor(), limitsTD, ref y, ref firstCaption, ref panel, ref yy);

         

            if (res.Count > 0)
            {
                // Uses from and to after any widening in the row loop, so the walk covers every
                // interval found in the data.
                TimeCollection times = new TimeCollection(res, interval, from, to, HideOKIntervals);

                if (HideOKIntervals)
                {
                    foreach (TimeRow<RCMStats> time in times)
                    {
                        // For example, 40 failing intervals with 15 rows per table give tables of
                        // 15, 15 and 10 rows.
                        if (urowCount >= rowsForOnePage)
                        {
                            urowCount = 0;
                            AddTablePanel(xrt, TD, interval, range, tc, limitsTD, ref y, ref firstCaption, ref panel, ref yy);
                            // CreateTable has already copied the values into cell texts, so
                            // clearing TD here does not change the table just added.
                            TD.Clear();
                        }

                        TD.Add(time);
                        urowCount++;
                    }

                    // Emits the remaining rows. It adds nothing when no row was yielded, because
                    // AddTablePanel returns on empty Times.
                    AddTablePanel(xrt, TD, interval, range, tc, limitsTD, ref y, ref firstCaption, ref panel, ref yy);

                }
                else
                {

                    // Reports longer than one page are split into tables by a coarser calendar
                    // interval. For example, ten-minute data is split into 2-hour blocks of 12
                    // columns.
                    if(rowCount <= rowsForOnePage)
                    {
                        foreach (TimeRow<RCMStats> time in times)
                            TD.Add(time);

                        AddTablePanel(xrt, TD, interval, range, tc, limitsTD, ref y, ref firstCaption, ref panel, ref yy);
                    }
                    else
                    {
                        // Intervals not listed in the switch keep AllData as the splitting
                        // interval.
                        ReportInterval ri = ReportInterval.AllData;

                        switch (interval.Value)
                        {
                            case ReportIntervalEnum.TenMinutes: ri = addCaptionToEachPage ? ReportInterval.Hours6 : ReportInterval.Hours2; break;
                            case ReportIntervalEnum.OneHour: ri = addCaptionToEachPage ? ReportInterval.Day : ReportInterval.Hours8; break;
                            case ReportIntervalEnum.OneDay: ri = addCaptionToEachPage ? ReportInterval.Month : ReportInterval.Week; break;
                            case ReportIntervalEnum.OneWeek: ri = addCaptionToEachPage ? ReportInterval.Month6 : ReportInterval.Month2; break;
                            case ReportIntervalEnum.Month: ri = addCaptionToEachPage ? ReportInterval.Year2 : ReportInterval.Year; break;
                            case ReportIntervalEnum.Month3: ri = addCaptionToEachPage ? ReportInterval.Year5 : ReportInterval.Year2; break;
                            case ReportIntervalEnum.Year: ri = addCaptionToEachPage ? ReportInterval.Year25 : ReportInterval.Year10; break;
                        }

                        DateTime ntime, ptime = DateTime.MinValue;

                        foreach(TimeRow<RCMStats> time in times)
                        {
                            // Blocks are cut on local-time boundaries of the coarse interval, for
                            // example whole 8-hour blocks for hourly data.
                            ntime= ri.GetStartOfInterval(time.Time.ToLocalTime());

                            // A new table is started whenever the row falls into a different
                            // coarse block. The first call gets an empty TD, which AddTablePanel
                            // ignores.
                            if(ntime != ptime)
                            {
                                AddTablePanel(xrt, TD, interval, range, tc, limitsTD, ref y, ref firstCaption, ref panel, ref yy);

                                TD.Clear();
                                // ptime starts at MinValue, so the first row always counts as a
                                // new block.
                                ptime = ntime;
                            }

                            TD.Add(time);
                        }

                        // Emits the last block, which the loop leaves pending because it adds
                        // tables only when the next block begins.
                        AddTablePanel(xrt, TD, interval, range, tc, limitsTD, ref y, ref firstCaption, ref panel, ref yy);
                    }
                }


                // HiddenCount is filled during enumeration of times and grows only in HideOK mode,
                // so it is read after the tables have been built.
                if (times.HiddenCount > 0)
                {
                    // panel is the last panel added by AddTablePanel, so the note about hidden
                    // intervals sits under the final table.
                    panel.Controls.Add(Report_UT.CreateLabel(string.Format(GlobalTR.Num0IntervalsComplyToTheRequirementsAndWereHiden, times.HiddenCount), 0f, yy, 650f, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                }
            }

            // Closes the BeginUpdate bracket after all panels are placed.
            xrt.EndUpdate();

            return result;

        }

        #endregion

        #region Classes

        /// <summary>
        /// Template for a report table: CreateTable builds the header row and a title row per
        /// record and calls SetFirstCells and SetCells for each property. Subclasses must write
        /// exactly rowsPerData rows per property.
        /// </summary>
        abstract class TableConstructor<T>
        {
            /// <summary>
            /// Zero padding applied by SetCell to every data cell.
            /// </summary>
            protected PaddingInfo pi = new PaddingInfo(0, 0, 0, 0);

            /// <summary>
            /// Relative width weight of the label column, used to scale it against the data columns
            /// in CreateTable.
            /// </summary>
            public int firstColumnWidth = 90;
            /// <summary>
            /// Number of table rows each property occupies. Subclasses change it before CreateTable
            /// runs.
            /// </summary>
            public int rowsPerData = 1;

            public abstract void SetFirstCells(XRTableRowCollection rows, int row, string Name, object Info);

            public abstract void SetCells(XRTableRowCollection rows, int row, int col, T rcm);


            /// <summary>
            /// Data.Times gives the column count, and each TableRow.Data must hold at least that
            /// many values, because SetCells is called for every column index.
            /// </summary>
            public Report_UT CreateTable(TableData<T> Data, ReportInterval interval, DateRange range)
            {
                bool firstDataCol = false;

                List<DateTime> times = Data.Times;

                int arrLenth = times.Count;
                // One header row, then per record a title row plus rowsPerData rows per property.
                int rowCount = 1;

                foreach (TableRecRow<T> i in Data.Rows)
                {
                    // For example, two records with five properties each and rowsPerData 1 give 1
                    // + 2 * (5 + 1) = 13 rows.
                    rowCount += i.Data.Count * rowsPerData + 1;
                }

                // Width of the first column scaled to the number of data columns. For example, 7
                // columns with width 90 give 7*90/560 = 1.125.
                float firstCWidth = arrLenth * firstColumnWidth / (650f - firstColumnWidth);

                // The table has one label column plus one column per time and is 650 wide, the
                // same width as the panels.
                Report_UT result = new Report_UT(rowCount, arrLenth + 1, 650f, true, firstCWidth, Report_UT.HeaderColor);

                XRTableRowCollection rows = result.Table.Rows;
                XRTableCellCollection cells = rows[0].Cells;

                PaddingInfo pad = new PaddingInfo(0, 0, 0, 0);

                XRTableCell cell;

                cell = cells[0];
                // The header's label column shows the Time caption.
                cell.Text = GlobalTR.Time;
                cell.Padding = pad;

                if (firstDataCol)
                {
                    for (int i = 0; i < arrLenth; i++)
                    {
                        cell = cells[i + 1];
                        cell.Padding = new PaddingInfo(4, 0, 0, 0);
                        cell.Text = interval.TimeToStringShort(times[i]);
                        cell.BackColor = Color.White;
                        ((XRLabel)cell).Angle = 90;
                        cell.Font = Report_UT.fontN;
                    }
                }
                else if (interval.Value == ReportIntervalEnum.AllData || interval.Value == ReportIntervalEnum.CustomRange)
                {
                    for (int i = 0; i < arrLenth; i++)
                    {
                        cell = cells[i + 1];
                        cell.Padding = pad;
                        cell.Text = range.InteliString(true);
                    }
                }
                else
                {
                    // Periodic reports show each column's time in the interval's short format.
                    for (int i = 0; i < arrLenth; i++)
                    {
                        cell = cells[i + 1];
                        cell.Padding = pad;
                        cell.Text = interval.TimeToStringShort(times[i]);
                    }
                }

                // firstRow is the next table row to fill, starting below the header. iData counts
                // properties across all records to alternate the label colors.
                int firstRow = 1, iData = 0;

                Color dColor = Color.Empty;
                Color clr2 = Color.FromArgb(200, 255, 200);

                foreach (TableRecRow<T> i in Data.Rows)
                {
                    // The record title row joins all data columns into one cell for the record
                    // name.
                    result.MergeCells(firstRow, 1, arrLenth);

                    cells = rows[firstRow++].Cells;

                    cell = cells[0];
                    cell.Text = GlobalTR.Record;
                    cell.Padding = pad;
                    cell.BackColor = Report_UT.HeaderColor;
                    cell.BorderWidth = 2;
                    cell.Font = Report_UT.font;



                    cell = cells[1];
                    cell.Text = i.Record.ToString();
                    cell.Padding = pad;
                    cell.BackColor = Report_UT.HeaderColor;

                    foreach (TableRow<T> prop in i.Data)
                    {
                        // SetFirstCells and SetCells both start at firstRow and fill the following
                        // rowsPerData rows for this property.
                        SetFirstCells(rows, firstRow, prop.Name, prop.Info);

                        for (int j = 0; j < arrLenth; j++)
                        {
                            // Column 0 holds labels, so value j goes to column j + 1.
                            SetCells(rows, firstRow, j + 1, prop.Data[j]);
                        }

                        int lRow = firstRow + rowsPerData;

                        // Alternating colors: the first, third and other odd-numbered properties
                        // get light green, and the rest get the header color.
                        if (iData % 2 == 0)
                            dColor = clr2;
                        else
                            dColor = Report_UT.HeaderColor;


                        // The loop colors the label cells of this property's rows and leaves
                        // firstRow at the first row of the next property.
                        for (; firstRow < lRow; firstRow++)
                        {
                            var cc = rows[firstRow].Cells[0];

                            cc.BackColor = dColor;
                            cc.BorderWidth = 2;
                        }

                        iData++;

                    }
                }

                return result;
            }


            /// <summary>
            /// Returns the cell so callers can set font, colors or borders after writing the text.
            /// </summary>
            protected XRTableCell SetCell(XRTableRowCollection rows, int row, int col, string text)
            {
                XRTableCell cell = rows[row].Cells[col];
                cell.Padding = pi;
                cell.Text = text;
                return cell;
            }

            /// <summary>
            /// Shared background for empty intervals, NaN samples and warning or low hits in both
            /// constructors.
            /// </summary>
            static protected Color warnColor = Color.FromArgb(255, 219, 150);


        }



        /// <summary>
        /// Multi-row view with per interval the maximum, its time, the valid sample count, and one
        /// counter row for each enabled limit, shown as a count or a percentage.
        /// </summary>
        class DetailedTableConstructor : TableConstructor<RCMStats>
        {
            /// <summary>
            /// Decimal places for the maximum, taken from the grid setting and capped at 4.
            /// </summary>
            int Digits;

            bool error;
            bool warning;
            bool low;
            bool percent;

            /// <summary>
            /// The same flags decide both the row count here and the rows written in SetFirstCells
            /// and SetCells, so the three must stay in step.
            /// </summary>
            public DetailedTableConstructor(bool error, bool warning, bool low, bool percent)
            {
                this.error = error;
                this.warning = warning;
                this.low = low;
                this.percent = percent;

                // Three fixed rows (Max, time, count) plus one row per enabled limit. This must
                // match the rows written in SetFirstCells and SetCells.
                rowsPerData = 3;

                if (error)
                    rowsPerData++;
                if (warning)
                    rowsPerData++;
                if (low)
                    rowsPerData++;

                Digits = QUADETOR.GUILib.GridFunctions.Digits;

                if (Digits > 4)
                    Digits = 4;
            }



            public override void SetFirstCells(XRTableRowCollection rows, int row, string Name, object Info)
            {
                // Info is the label tuple built in TableData's constructor: Item1 for critical,
                // Item2 for warning, Item3 for low. The as cast yields null for anything else.
                var inf = Info as TupleC<string, string, string> ;

                // The first row of each property gets a heavier top border, which visually
                // separates the properties.
                var cell = SetCell(rows, row++, 0, Name + " Max");
                cell.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
                cell.Font = Report_UT.font;

                SetCell(rows, row++, 0, GlobalTR.Time);
                SetCell(rows, row++, 0, GlobalTR.Count);

                if (error)
                    SetCell(rows, row++, 0, inf.Item1);

                if (warning)
                    SetCell(rows, row++, 0, inf.Item2);

                if (low)
                    SetCell(rows, row++, 0, inf.Item3);
            }


            public override void SetCells(XRTableRowCollection rows, int row, int col, RCMStats rcm)
            {
                XRTableCell cell;

                // Only samples that are not NaN are valid. Percentages use this count, so 3
                // critical out of 600 valid samples is shown as "0.5%".
                uint cnt = rcm.Count - rcm.NanCnt;

                // Max is stored in A and shown in mA. With no valid sample, a dash is shown
                // because Max still holds its reset value.
                cell = SetCell(rows, row++, col, cnt > 0 ? QUADETORConvert.DoubleToString2(rcm.Max * 1000, Digits) : "-");

                // The empty-interval color depends on Count, while the text depends on the valid
                // count. An interval with only NaN samples therefore shows dashes without this
                // background.
                if (rcm.Count == 0)
                    cell.BackColor = warnColor;

                cell = SetCell(rows, row++, col, cnt > 0 ? rcm.MaxTime.ToLocalTime().ToString("dd.MM HH:mm") : "-");

                if (rcm.Count == 0)
                    cell.BackColor = warnColor;

                // Shows the valid sample count. The cell is highlighted when the interval is empty
                // or contains any NaN sample.
                cell = SetCell(rows, row++, col, cnt.ToString());

                if (rcm.Count == 0 || rcm.NanCnt > 0)
                    cell.BackColor = warnColor;

                if (error)
                {
                    // With percent off, the raw CriticalCnt is shown. A dash appears only in
                    // percent mode when there is no valid sample.
                    cell = SetCell(rows, row++, col, percent? (cnt > 0 ? ((float)rcm.CriticalCnt * 100 / cnt).ToString("0.#") + "%" : "-") : rcm.CriticalCnt.ToString() );

                    if (rcm.CriticalCnt > 0)
                    {
                        // Any critical hit turns the cell red with white text, and otherwise the
                        // count is shown in green.
                        cell.BackColor = Color.Red;
                        cell.ForeColor = Color.White;
                    }
                    else
                        cell.ForeColor = Color.Green;
                }

                if (warning)
                {
                    // Warning hits include critical ones, because Add counts them independently.
                    cell = SetCell(rows, row++, col, percent ? (cnt > 0 ? ((float)rcm.WarningCnt * 100 / cnt).ToString("0.#") + "%" : "-") : rcm.WarningCnt.ToString());

                    if (rcm.WarningCnt > 0)
                        cell.BackColor = warnColor;
                    else
                        cell.ForeColor = Color.Green;
                }

                if (low)
                {
                    // Same layout as the warning row, for samples below the low limit.
                    cell = SetCell(rows, row++, col, percent ? (cnt > 0 ? ((float)rcm.LowCnt * 100 / cnt).ToString("0.#") + "%" : "-") : rcm.LowCnt.ToString());

                    if (rcm.LowCnt > 0)
                        cell.BackColor = warnColor;
                    else
                        cell.ForeColor = Color.Green;
                }
            }



        }

        /// <summary>
        /// Compact view with one symbol cell per property and interval. The checks run in the order
        /// empty, critical, warning, low, NaN, then OK, and the first match decides the cell.
        /// </summary>
        class SymbolTableConstructor : TableConstructor<RCMStats>
        {
            public override void SetCells(XRTableRowCollection rows, int row, int col, RCMStats rcm)
            {
                XRTableCell cell = rows[row].Cells[col];
                cell.Padding = pi;

                // An empty interval shows a dash on the warn background and gets no symbol.
                if (rcm.Count == 0)
                {
                    cell.Text = "-";
                    cell.BackColor = warnColor;
                    return;
                }


                // Critical hits take precedence, with white text on red in the Wingdings font.
                if (rcm.CriticalCnt > 0)
                {
                    cell.Text = "û";
                    cell.ForeColor = Color.White;
                    cell.BackColor = Color.Red;
                    cell.Font = Report_UT.fontWingdings;
                }
                else if (rcm.WarningCnt > 0)
                {
                    // Warning and low hits use the same symbol as critical, on the warn background
                    // instead of red.
                    cell.Text = "û";
                    cell.BackColor = warnColor;
                    cell.Font = Report_UT.fontWingdings;
                }
                else if (rcm.LowCnt > 0)
                {
                    cell.Text = "û";
                    cell.BackColor = warnColor;
                    cell.Font = Report_UT.fontWingdings;
                }
                else if (rcm.NanCnt > 0)
                {
                    // Only NaN samples and no limit hits: the OK symbol is shown, but the warn
                    // background marks the invalid samples.
                    cell.Text = "ü";
                    cell.ForeColor = Color.Green;
                    cell.BackColor = warnColor;
                    cell.Font = Report_UT.fontWingdings;
                }
                else
                {
                    // Every valid sample passed all active limits.
                    cell.Text = "ü";
                    cell.ForeColor = Color.Green;
                    cell.Font = Report_UT.fontWingdings;
                }
            }

            /// <summary>
            /// One label per property, because rowsPerData stays at its default of 1.
            /// </summary>
            public override void SetFirstCells(XRTableRowCollection rows, int row, string Name, object Info)
            {
                SetCell(rows, row, 0, Name).Font = Report_UT.font;
            }
        }


        /// <summary>
        /// Renders the limits table. Each value is a limit in A and is shown in mA, so 0.03 becomes
        /// "30".
        /// </summary>
        class TCLimits : TableConstructor<float>
        {
            public override void SetCells(XRTableRowCollection rows, int row, int col, float val)
            {
                // Format "0.#" keeps at most one decimal, so 0.0125 is shown as "12.5".
                SetCell(rows, row, col, (val * 1000f).ToString("0.#"));
            }

            public override void SetFirstCells(XRTableRowCollection rows, int row, string Name, object Info)
            {
                SetCell(rows, row, 0, Name).Font = Report_UT.font;
            }
        }

        /// <summary>
        /// Column-oriented table content: Times holds one entry per column, and each TableRow under
        /// a TableRecRow holds that property's value for every column in the same order.
        /// </summary>
        class TableData<T>
        {
            /// <summary>
            /// When set, Add converts each row time to local time before storing it.
            /// </summary>
            bool ToLocal;

            public List<DateTime> Times;
            public List<TableRecRow<T>> Rows;

            /// <summary>
            /// Leaves Times and Rows null. Callers such as GetLimitsTD assign both before use.
            /// </summary>
            public TableData()
            {
            }

            /// <summary>
            /// Builds only the structure (records and property rows with labels). Times and values
            /// start empty and are filled by Add.
            /// </summary>
            public TableData(List<CalcRec> prep, bool ToLocal)
            {
                this.ToLocal = ToLocal;

                Times = new List<DateTime>();
                Rows = new List<TableRecRow<T>>();



                TableRecRow<T> rti;

                foreach (CalcRec rec in prep)
                {

                    rti = new TableRecRow<T>(rec.Record);

                    foreach (RCMCalc recs in rec.Calc)
                    {
                        // Labels for the detailed view's limit rows. For example, critical 0.1,
                        // warning 0.03 and low 0.005 give ">100mA", ">30mA" and "<5mA".
                        TupleC<string, string, string> t = new TupleC<string, string, string>(">" + (recs.critical * 1000).ToString("0.#") + "mA", ">" + (recs.warning * 1000).ToString("0.#") + "mA", "<" + (recs.low * 1000).ToString("0.#") + "mA");
                        // Rows follow rec.Calc order, the same order TimeCollection uses to fill
                        // its flat array.
                        rti.Data.Add(new TableRow<T>(recs.Prop.QuantityAtribute.GetUserName()){ Info=t});
                    }

                    Rows.Add(rti);
                }
            }

            /// <summary>
            /// Keeps the row structure and clears only the values, so the same TableData can be
            /// filled again for the next page.
            /// </summary>
            public void Clear()
            {
                // Row and property entries are kept, so a later Add with the same flat layout fits
                // again.
                Times.Clear();

                foreach (TableRecRow<T> rt in Rows)
                {
                    foreach(TableRow<T> rti in rt.Data)
                    {
                        rti.Data.Clear();
                    }
                }
            }

            /// <summary>
            /// tr.Data is laid out flat in the same record and calculation order as Rows, so the
            /// running index i must follow that nesting exactly.
            /// </summary>
            public void Add(TimeRow<T> tr)
            {
                int i = 0;

                Times.Add(ToLocal ? tr.Time.ToLocalTime() : tr.Time);

                foreach (TableRecRow<T> rt in Rows)
                {
                    foreach (TableRow<T> rti in rt.Data)
                    {
                        // For example, with records of 5 and 6 calculations, tr.Data has 11
                        // entries, and index 5 is the first calculation of the second record.
                        rti.Data.Add(tr.Data[i++]);
                    }
                }
            }
        }

        /// <summary>
        /// One record block in a table: the record shown in the title row and its property rows.
        /// </summary>
        class TableRecRow<T>
        {
            public SmpMeasNameDB Record;
            public List<TableRow<T>> Data;

            public TableRecRow(SmpMeasNameDB Record)
            {
                this.Record = Record;
                Data = new List<TableRow<T>>();
            }
        }

        /// <summary>
        /// One property row: Name is the label, Info holds extra label data for
        /// DetailedTableConstructor, and Data has one value per table column.
        /// </summary>
        class TableRow<T>
        {
            public string Name;
            public object Info;
            public List<T> Data;

            public TableRow(string Name)
            {
                this.Name = Name;
                Data = new List<T>();
            }
        }

        /// <summary>
        /// Per-record working set: the calculations for this record, the start time of each stored
        /// interval, and a read cursor for TimeCollection.
        /// </summary>
        class CalcRec
        {
            /// <summary>
            /// Read cursor for GetTime, which TimeCollection resets to 0 before each walk.
            /// </summary>
            public int curPos;
            public List<RCMCalc> Calc;

            /// <summary>
            /// Interval start times. Entry k belongs to Data[k] of every calculation, including
            /// padded ones.
            /// </summary>
            public List<DateTime> Times;

            public SmpMeasNameDB Record;
            

            public CalcRec(SmpMeasNameDB Record, float warning, float critical, float low, bool calcFromMax, bool IPEc)
            {
                this.Record = Record;

                Calc = new List<RCMCalc>();
                Calc.Add(new RCMCalc(calcFromMax ? "I_max_I\u0394" + "1" + "_C" : "I_avg_I\u0394" + "1" + "_C" , warning, critical, low));
                Calc.Add(new RCMCalc(calcFromMax ? "I_max_I\u0394" + "2" + "_C" : "I_avg_I\u0394" + "2" + "_C", warning, critical, low));
                Calc.Add(new RCMCalc(calcFromMax ? "I_max_I\u0394" + "3" + "_C" : "I_avg_I\u0394" + "3" + "_C", warning, critical, low));
                Calc.Add(new RCMCalc(calcFromMax ? "I_max_I\u0394" + "4" + "_C" : "I_avg_I\u0394" + "4" + "_C", warning, critical, low));
                Calc.Add(new RCMCalc(calcFromMax ? "I_max_I\u0394" + "5" + "_C" : "I_avg_I\u0394" + "5" + "_C", warning, critical, low));
                // The optional IPEc calculation always comes last, after the five IΔ entries.
                if(IPEc)
                    Calc.Add(new RCMCalc(calcFromMax ? "I_max_IPEc" + "_C" : "I_avg_IPEc" + "_C", warning, critical, low));


                Times = new List<DateTime>();
            }

            /// <summary>
            /// Forward-only search over the ascending Times list starting at curPos. It returns -1
            /// when the exact time is absent, and because curPos stays on the first later entry,
            /// the next larger time can still match.
            /// </summary>
            public int GetTime(DateTime time)
            {
                    // For example, with Times [00:00, 01:00, 03:00] and curPos 0, asking for 01:00
                    // returns 1. Asking for 02:00 then returns -1 with curPos left at 2, and
                    // asking for 03:00 returns 2.
                    int maxPos = this.Times.Count;

                while (curPos < maxPos)
                {
                    DateTime date = this.Times[curPos];
                    if (date == time)
                    {
                        return curPos;
                    }

                    if (date > time)
                    {
                        return -1;
                    }

                    curPos++;
                }

                return -1;
            }


            /// <summary>
            /// Replaces the report limits per calculation with the limits stored in a device
            /// configuration. A null configuration changes nothing.
            /// </summary>
            public void SetCfg(UniConfig cfg)
            {
                if(cfg == null)
                    return;

                UniversalConfigs uCfg= new UniversalConfigs();

                // The configuration description and data are loaded into a UniversalConfigs
                // object, from which GetRCM reads the RCM limit entries.
                uCfg.SetConfigDescription(new ByteArray(cfg.Description.Data));
                uCfg.SetConfigData(new ByteArray(cfg.Data.Data));

                var rcms = QUADETOR.GUILib.C_UNI_IO.GetRCM(uCfg);
                int all = Calc.Count;

                // The device phase index maps directly to the position in Calc, which holds
                // IΔ1..IΔ5 in order and then IPEc. Phases outside that range are ignored.
                foreach (QUADETOR.GUILib.C_UNI_IO.RCMVals rcm in rcms)
                {
                    if (rcm.Phase < all)
                    {
                        // The device HighLimit, HighestLimit and LowLimit are passed as the
                        // warning, critical and low values that SetLimits merges.
                        Calc[rcm.Phase].SetLimits(rcm.HighLimit, rcm.HighestLimit, rcm.LowLimit);
                    }
                }

            }
        }

        /// <summary>
        /// Counters for one interval of one calculation. As a struct it is copied into Data by
        /// value, so later changes to stat do not alter stored intervals.
        /// </summary>
        struct RCMStats
        {
            /// <summary>
            /// All samples in the interval, including NaN or infinite ones. Zero means the interval
            /// had no data.
            /// </summary>
            public uint Count;
            public uint WarningCnt;
            public uint CriticalCnt;
            public uint LowCnt;

            /// <summary>
            /// Samples that were NaN or infinite. They are excluded from Max and from the limit
            /// counters.
            /// </summary>
            public uint NanCnt;

            public float Max;
            public DateTime MaxTime;

            /// <summary>
            /// Max starts at float.MinValue so any real sample replaces it. A default RCMStats,
            /// such as one made by InitData or Array.Clear, has Max 0 and Count 0 instead.
            /// </summary>
            public RCMStats(uint CriticalCnt, uint WarningCnt, uint LowCnt, UInt32 Count)
            {
                this.CriticalCnt = CriticalCnt;
                this.WarningCnt = WarningCnt;
                this.LowCnt = LowCnt;
                this.Count = Count;

                MaxTime = DateTime.MinValue;
                Max = float.MinValue;

                NanCnt = 0;
            }

            public override string ToString()
            {
                // Text form used for inspection. It lists NaN, critical, warning and total counts.
                return string.Format("NaN: {0}/Cr: {1}/Wa: {2}/ {3}", NanCnt, CriticalCnt, WarningCnt, Count);
            }

        }

        /// <summary>
        /// One limit evaluation for one named property: the limits in A, the stats of the open
        /// interval, and the list of finished intervals.
        /// </summary>
        class RCMCalc
        {
            /// <summary>
            /// Limits in A. MaxValue for warning or critical, or MinValue for low, marks the limit
            /// as disabled, and SetLimits keeps it that way.
            /// </summary>
            public float warning;
            public float critical;
            public float low;

            /// <summary>
            /// Stays null until InitData runs on first binding. IsNULL uses that to drop
            /// calculations that never matched a row type.
            /// </summary>
            public List<RCMStats> Data;

            public string Name;

            public PropertyDescEx Prop;

            /// <summary>
            /// Stats of the interval currently being accumulated. It is a public field, so Add and
            /// NextInterval change it in place.
            /// </summary>
            public RCMStats stat;

            public RCMCalc(string Name, float warning, float critical, float low)
            {
                this.Name = Name;
                this.warning = warning;
                this.critical = critical;
                this.low = low;

                // The struct fields start at zero, so Max must be set explicitly for the first
                // sample to be taken as the maximum.
                stat.Max = float.MinValue;
            }

            public bool Set(Type t)
            {
                // The lookup is repeated for every new row type, because the same name can resolve
                // to a different property on each type.
                Prop = PropertyDescEx.GetByName2(Name, t);
                return Prop != null;
            }

            /// <summary>
            /// Merges device limits into those set in the report. A limit disabled in the report
            /// (MaxValue or MinValue) stays disabled, and NaN or infinite device values never
            /// replace a current one. When only one of warning and critical is active, it takes the
            /// device value for that level or falls back to the other device value. When both are
            /// active and one device value is invalid, the valid one replaces whichever side keeps
            /// warning below critical.
            /// </summary>
            public void SetLimits(float warning, float critical, float low)
            {
                // The low limit is replaced only when it is active and the device value is a real
                // number.
                if(this.low != float.MinValue && !QUADETORConvert.IsNaNorInfinity(low))
                    this.low = low;

                // Critical is disabled here, so only an active warning can take a device value.
                // Critical itself stays MaxValue.
                if(this.critical == float.MaxValue)
                {
                    if(this.warning != float.MaxValue)
                    {
                        if(!QUADETORConvert.IsNaNorInfinity(warning))
                            this.warning = warning;
                        else if (!QUADETORConvert.IsNaNorInfinity(critical))
                            this.warning = critical;
                    }
                        
                }
                else if (this.warning == float.MaxValue)
                {
                    // Warning is disabled, so critical takes the device critical value, or the
                    // device warning value when the critical value is invalid.
                    if (!QUADETORConvert.IsNaNorInfinity(critical))
                        this.critical = critical;
                    else if (!QUADETORConvert.IsNaNorInfinity(warning))
                        this.critical = warning;
                }
                else
                {
                    if(QUADETORConvert.IsNaNorInfinity(warning))
                    {
                        if(!QUADETORConvert.IsNaNorInfinity(critical))
                        {
                            // Example: report warning 0.03, device critical 0.05 and device
                            // warning NaN give critical 0.05. A device critical of 0.02 is below
                            // 0.03, so it becomes the warning instead and critical keeps its
                            // report value.
                            if(critical> this.warning)
                                this.critical = critical;
                            else
                                this.warning = critical;
                        }
                    }
                    else
                    {
                        if(QUADETORConvert.IsNaNorInfinity(critical))
                        {
                            // Mirror case: a valid device warning below the current critical
                            // replaces warning, and otherwise it raises critical.
                            if (warning < this.critical)
                                this.warning = warning;
                            else
                                this.critical = warning;
                        }
                        else
                        {
                            // Both device values are valid and are taken as they are, without the
                            // ordering swap done in CreateReport.
                            this.warning = warning;
                            this.critical = critical;
                        }

                        
                    }
                }
            }


            /// <summary>
            /// Every sample increments Count, including NaN and infinite ones, which are also
            /// counted in NanCnt. Warning and critical checks are independent, so a value above
            /// critical also counts as a warning.
            /// </summary>
            public void Add(UniArchiveBase obj)
            {
                // GetValue returns an object, and the cast unboxes it. A property whose value is
                // not a boxed float throws an InvalidCastException here.
                float val = (float)Prop.GetValue(obj);

                stat.Count++;


                if(QUADETORConvert.IsNaNorInfinity(val))
                {
                    stat.NanCnt++;
                    return;
                }



                // Example: with warning 0.03 and critical 0.1, a sample of 0.12 raises both
                // WarningCnt and CriticalCnt, and a sample of 0.05 raises only WarningCnt.
                if (val > warning)
                    stat.WarningCnt++;

                if (val > critical)
                    stat.CriticalCnt++;

                // With low disabled the bound is float.MinValue, so this test never passes.
                if (val < low)
                    stat.LowCnt++;

                // A strict comparison keeps the time of the first sample that reached the maximum.
                if (val > stat.Max)
                {
                    stat.Max = val;
                    stat.MaxTime = obj.Time;
                }
            }

            /// <summary>
            /// Stores a copy of the interval stats (RCMStats is a struct) and resets the counters.
            /// MaxTime is not reset but is only shown when Max was set.
            /// </summary>
            public void NextInterval()
            {
                // Data must already exist through InitData. Only calculations in ActualRCMCalc
                // reach this, and those were initialized when bound.
                Data.Add(stat);
                stat.Count = 0;
                stat.CriticalCnt = 0;
                stat.Max = float.MinValue;
                stat.NanCnt = 0;
                stat.WarningCnt = 0;
                stat.LowCnt = 0;
            }


            /// <summary>
            /// For example, cnt 3 gives three default entries, so the next NextInterval writes
            /// index 3.
            /// </summary>
            public void InitData(int cnt)
            {
                // Pre-filled entries have Count 0, so padded intervals show as "-" and are treated
                // as not compliant.
                Data = cnt == 0 ? new List<RCMStats>() : new List<RCMStats>(new RCMStats[cnt]);
            }


            /// <summary>
            /// One NaN sample or an empty interval is enough to fail the whole calculation.
            /// </summary>
            public bool IsAllDataOK()
            {
                // Checks every stored interval, including padded ones, and returns on the first
                // failure.
                foreach(RCMStats s in Data)
                {
                    if (s.CriticalCnt > 0 || s.WarningCnt > 0 || s.LowCnt > 0 || s.NanCnt > 0 || s.Count==0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }


        /// <summary>
        /// One column of the time grid: its time and one stats value per calculation of all
        /// records, in the flat order used by TableData.Add.
        /// </summary>
        struct TimeRow<T>
        {
            public DateTime Time;
            public T[] Data;

            public override string ToString()
            {
                // Format "F" is the full date and long time pattern. Each calculation's stats
                // follow, separated by bars.
                string text = Time.ToString("F");

                foreach(T d in Data)
                {
                    text += " | " + d.ToString();
                }

                return text;

            }
        }

        /// <summary>
        /// Enumerates the interval grid from From to To. Each step yields one TimeRow with the
        /// stats of every calculation of every record, and in HideOK mode only rows with a problem
        /// are yielded.
        /// </summary>
        class TimeCollection : IEnumerable<TimeRow<RCMStats>>, IDisposable
        {
            List<CalcRec> Data;
            ReportInterval Interval;
            DateTime From;
            DateTime To;

            /// <summary>
            /// Total number of calculations across all records, which is the length of the flat row
            /// array.
            /// </summary>
            public int rcnt = 0;

            bool HideOKIntervals;
            /// <summary>
            /// Number of rows skipped as fully compliant during the last enumeration. It is reset
            /// at the start of each one.
            /// </summary>
            public int HiddenCount;

            public TimeCollection(List<CalcRec> Data, ReportInterval Interval,DateTime From,DateTime To, bool HideOKIntervals)
            {
                this.Data = Data;
                this.Interval = Interval;
                this.From = From;
                this.To = To;
                this.HideOKIntervals = HideOKIntervals;

                rcnt = 0;

                foreach (CalcRec d in Data)
                {
                    rcnt += d.Calc.Count;
                }
            }

            /// <summary>
            /// Both interface methods forward to the same iterator, so each foreach gets a fresh
            /// walk.
            /// </summary>
            IEnumerator<TimeRow<RCMStats>> IEnumerable<TimeRow<RCMStats>>.GetEnumerator()
            {
                return GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Dispose()
            {
                
            }

            /// <summary>
            /// An iterator method: the code runs lazily as the caller enumerates, so the curPos
            /// resets and HiddenCount updates happen during the foreach in CreateReport.
            /// </summary>
            private IEnumerator<TimeRow<RCMStats>> GetEnumerator()
            {
                HiddenCount = 0;
                int i = 0;
                RCMStats[] rData = new RCMStats[rcnt];

                // The same rData array is reused for every yielded row, so consumers must copy the
                // values before the next MoveNext; TableData.Add copies each element into its own
                // list.
                TimeRow<RCMStats> ret = new TimeRow<RCMStats>() { Data = rData };

                // For AllData and CustomRange each calculation holds exactly one interval, so a
                // single row built from Data[0] is yielded.
                if (Interval.Value == ReportIntervalEnum.AllData || Interval.Value == ReportIntervalEnum.CustomRange)
                {
                    foreach (CalcRec rec in Data)
                    {
                        foreach(RCMCalc recs in rec.Calc)
                        {
                            // Each calculation contributes its single interval, in the same record
                            // and calculation order as TableData.
                            rData[i++] = recs.Data[0];
                        }

                    }

                    yield return ret;
                    yield break;
                }


                foreach (CalcRec rec in Data)
                {
                    // GetTime only moves curPos forward, so it must be reset before each
                    // enumeration, and times must be requested in ascending order.
                    rec.curPos = 0;
                }

                // The walk uses the same AddInterval stepping as the row count in CreateReport, so
                // it produces one row per grid point, including intervals where no record had
                // data.
                DateTime time = From;
                int ros , allCnt;

                while (time <= To)
                {
                    i = 0;
                   
                    ret.Time= time;

                    foreach (CalcRec rec in Data)
                    {
                        // Stored interval starts are UTC, while the walk runs on the interval grid
                        // in the report's time base, so each step is converted before lookup.
                        ros = rec.GetTime(time.ToUniversalTime());

                        // A record with no interval at this time gets zeroed stats (Count 0),
                        // which renders as "-" and counts as not compliant.
                        if (ros == -1)
                        {
                            allCnt = rec.Calc.Count;
                            // Array.Clear writes default RCMStats values with Count 0 into this
                            // record's slots, overwriting values left from the previous row.
                            Array.Clear(rData, i, allCnt);
                            i += allCnt;
                            continue;
                        }

                        foreach (RCMCalc recs in rec.Calc)
                        {
                            rData[i++] = recs.Data[ros];
                        }
                    }

                    // Despite its name, hideIt is true when at least one value in the row fails or
                    // has no data, and only such rows are yielded. Rows where everything passes
                    // are only counted in HiddenCount.
                    if (HideOKIntervals)
                    {
                        bool hideIt = false;

                        foreach (RCMStats r in rData)
                        {
                            if (r.Count == 0 || r.CriticalCnt > 0 || r.WarningCnt > 0 || r.LowCnt > 0 || r.NanCnt > 0)
                            {
                                hideIt = true;
                                break;
                            }
                        }

                        if(hideIt)
                            yield return ret;
                        else
                            HiddenCount++;
                        
                    }
                    else
                        yield return ret;

                    // AddInterval writes the next grid time into time through the ref argument,
                    // which moves the loop forward.
                    Interval.AddInterval(time, ref time);
                }
            }
        }


        #endregion

        #region ReportHelper
        // Adds the limits report to the table and set the pointer on where to write next block of text
        private void AddLimitsTable(TableData<float> limitTD, XRPanel panel, ref float yy)
        {
            // ReportInterval.Day selects the column-header path that prints TimeToStringShort, and
            // these headers are overwritten right after.
            Report_UT limitsReport = new TCLimits().CreateTable(limitTD, ReportInterval.Day, null);

            // Header row of the limits table. Its cells are renamed below to show which limit each
            // column holds.
            var cells = limitsReport.Table.Rows[0].Cells;

            cells[0].Text= GlobalTR.Limits;

            int i = 1;

            // The header order of critical, then warning, then low matches the value order
            // GetLimitsTD writes, so the two must change together.
            if (error)
                cells[i++].Text = GlobalTR.Error + " [mA]";

            if (warning)
                cells[i++].Text = GlobalTR.Warning + " [mA]";

            if (low)
                cells[i++].Text = GlobalTR.Low + " [mA]";

            // Without a license, the non-licence text element is placed at the table's position
            // and sized to its height.
            if (isNL)
                panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, limitsReport.Table.HeightF));

            // The table sits at the current offset yy in the panel, and yy then moves past it with
            // a 5-unit gap.
            limitsReport.Table.LocationF = new PointF(0f, yy);

            yy += limitsReport.Table.HeightF + 5f;
            panel.Controls.Add(limitsReport.Table);
        }

       

        /// <summary>
        /// Adds a panel with one table. Before the first table it also adds the report caption and,
        /// when limitTD is not null, the limits table followed by a new panel for the data table.
        /// </summary>
        private void AddTablePanel<T>(XtraReport_TT report, TableData<T> td, ReportInterval interval, DateRange range, TableConstructor<T> tc, TableData<float> limitTD, ref float y, ref bool addCaption, ref XRPanel panel, ref float yy)
        {
            // Empty data adds no panel, so callers may pass an empty TD safely.
            if (td == null || td.Times == null || td.Times.Count == 0)
                return;

            // yy is reset here, and AddPanel resets it again, so content starts at the top of the
            // new panel.
            yy = 0f;

            panel = AddPanel(report, ref y, ref yy);
            // Adds a 2-unit gap, so the next panel sits further down than this one.
            y += 2f;

            Report_UT tableReport;

            // The caption and limits table appear only once, before the first table, and
            // addCaption is cleared through the ref argument.
            if (addCaption)
            {
                addCaption = false;

                // The caption label is placed at yy, and CreateLabel advances yy past it through
                // ref.
                var label = Report_UT.CreateLabel(GlobalTR.ResidualCurrentMonitor, TextAlignment.MiddleCenter, ref yy);

                // The caption text becomes a top-level bookmark for the generated document.
                label.Bookmark = label.Text;
                label.BookmarkParent = null;
                panel.Controls.Add(label);





                if (limitTD != null)
                {
                    // Extra spacing before the panel that follows the limits table.
                    y += 3f;

                    AddLimitsTable(limitTD, panel, ref yy);
                    // The data table goes into its own panel below the one holding the caption and
                    // limits.
                    panel = AddPanel(report, ref y, ref yy);
                    y += 2;
                }
            }

            // The constructor decides the layout. The interval only controls the header text, and
            // range is used only for AllData and CustomRange headers.
            tableReport = tc.CreateTable(td, interval, range);

            if (isNL)
                panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, tableReport.Table.HeightF));

            tableReport.Table.LocationF = new PointF(0f, yy);

            // After this, yy points below the table, which CreateReport uses to place the
            // hidden-interval note under the last table.
            yy += tableReport.Table.HeightF + 5f;
            panel.Controls.Add(tableReport.Table);
        }

        /// <summary>
        /// Panels are 5 high when created and are added to the detail band at y after adding 7 to
        /// it, so consecutive panels never start at the same position.
        /// </summary>
        private XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            XRPanel panel;

            // Each panel is placed 7 units below the running y position, and yy resets so content
            // starts at the top of the panel.
            panel = new XRPanel() { WidthF = 650, HeightF = 5f, LocationF = new PointF(0, y += 7) };

            // The panel becomes part of the report's detail band, and later controls are added to
            // the panel.
            report.Detail.Controls.Add(panel);
            yy = 0;
            return panel;
        }

        #endregion

        /// <summary>
        /// Predicate for RemoveAll: calculations that were never bound to a row type have Data
        /// null.
        /// </summary>
        private static bool IsNULL(RCMCalc a)
        {
            return a.Data == null;
        }

        /// <summary>
        /// Predicate for RemoveAll: records with no calculation left after the HideOK pass.
        /// </summary>
        private static bool IsZeroCount(CalcRec a)
        {
            return a.Calc == null || a.Calc.Count==0;
        }


        /// <summary>
        /// One column per enabled limit, in the order critical, warning, low. AddLimitsTable fills
        /// header cells in the same order, and the values are converted to mA when shown.
        /// </summary>
        private TableData<float> GetLimitsTD(List<CalcRec> res)
        {
            // With no active limit there is nothing to list, so no limits table is added.
            if(!error && !warning && !low)
                return null;

            TableData<float> td = new TableData<float>();

            td.Times = new List<DateTime>();

            // Times entries only set the column count, one column per active limit. Their values
            // are never shown because AddLimitsTable replaces the header texts.
            if (error)
                td.Times.Add(DateTime.Now);

            if (warning)
                td.Times.Add(DateTime.Now);

            if (low)
                td.Times.Add(DateTime.Now);

            td.Rows = new List<TableRecRow<float>>();

            TableRecRow<float> tr;
            TableRow<float> trr;

            foreach (CalcRec cr in res)
            {
                tr = new TableRecRow<float>(cr.Record);
                td.Rows.Add(tr);

                foreach(RCMCalc Calc in cr.Calc)
                {
                    // Rows reuse the property's user name, so the limits table lines up with the
                    // report's row labels.
                    trr= new TableRow<float>(Calc.Prop.QuantityAtribute.GetUserName());

                    // Values are the per-calculation limits after SetCfg, so device limits show
                    // here when UseSavedLimits is on.
                    if (error)
                        trr.Data.Add(Calc.critical);

                    if (warning)
                        trr.Data.Add(Calc.warning);

                    if (low)
                        trr.Data.Add(Calc.low);

                    tr.Data.Add(trr);
                }
            }

            return td;
        }

        #region TestSubreport

        /// <summary>
        /// Builds a fixed sample report with four symbol tables of different widths and one
        /// single-column table, from hand-made stats and not from stored data.
        /// </summary>
        XRSubreport TestTablesReport()
        {
            DateRange range = new DateRange(new DateTime(2017, 1, 1), new DateTime(2018, 1, 1));

            // A record identity built on the default session only so the sample records have an
            // owner.
            SmpIdentifyDB identify = new SmpIdentifyDB(DevExpress.Xpo.Session.DefaultSession) { DeviceNo = 0x29A, SoftwareModules = 0x80, DeviceTypeDB = 0, PropsTypeDB = EPropsType.RC};

            SmpMeasNameDB[] sm = new SmpMeasNameDB[]{
                                            new SmpMeasNameDB ("Object/Record1", identify, DevExpress.Xpo.Session.DefaultSession),
                                            new SmpMeasNameDB ("Object/Record2", identify, DevExpress.Xpo.Session.DefaultSession),
                                            new SmpMeasNameDB ("Object/Record3", identify, DevExpress.Xpo.Session.DefaultSession)
                                            };

            XtraReport_TT xrt = new XtraReport_TT(false,false);
            xrt.BeginUpdate();

            XRSubreport result = new XRSubreport();

            result.ReportSource = xrt;

            float y = 0;
            float yy = 0;
            // All sample panels share y, so each AddPanel call places its panel below the previous
            // one.
            XRPanel panel = AddPanel(xrt, ref y, ref yy);

            TableConstructor<RCMStats> tc = new SymbolTableConstructor();



            TableData<RCMStats> TD = new TableData<RCMStats>();
            // Seven columns. Each TableRow below must hold seven values, because CreateTable reads
            // one value per column.
            TD.Times = new List<DateTime>() { new DateTime(2017, 5, 1), new DateTime(2017, 5, 2), new DateTime(2017, 5, 3), new DateTime(2017, 5, 4), new DateTime(2017, 5, 5), new DateTime(2017, 5, 6), new DateTime(2017, 5, 7) };
            TD.Rows = new List<TableRecRow<RCMStats>>{
                    new TableRecRow<RCMStats>(sm[0])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 // The mix shows every symbol case: plain OK rows, critical and
                                 // warning hits, and Count 0 entries that render as dashes.
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(6, 10, 0, 1440), new RCMStats(5, 100, 0, 1440), new RCMStats(0, 0, 0, 0), new RCMStats(0, 0, 0, 0), new RCMStats(1000, 1440, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 5, 5, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ3")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 8, 15, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ4")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 10, 12, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ5")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            }
                        }
                    },
                    new TableRecRow<RCMStats>(sm[1])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ3")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ4")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ5")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            }
                        }
                    },
                    new TableRecRow<RCMStats>(sm[2])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ3")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ4")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            },
                            new TableRow<RCMStats>("IΔ5")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440)}
                            }
                        }
                    }
                    };


            // Day selects the header path that prints each time in short form.
            Report_UT rp = tc.CreateTable(TD, ReportInterval.Day, range);

            rp.Table.LocationF = new PointF(0f, 0f);

            panel.Controls.Add(rp.Table);



            XRPanel panel2 = AddPanel(xrt, ref y, ref yy);

            // The same TD object is given new Times and Rows, because CreateTable already turned
            // the previous content into cell texts.
            TD.Times = new List<DateTime>() { new DateTime(2017, 5, 1), new DateTime(2017, 5, 2), new DateTime(2017, 5, 3), new DateTime(2017, 5, 4), new DateTime(2017, 5, 5), new DateTime(2017, 5, 6), new DateTime(2017, 5, 7), new DateTime(2017, 5, 8), new DateTime(2017, 5, 9), new DateTime(2017, 5, 10) };
            TD.Rows = new List<TableRecRow<RCMStats>>{
                    new TableRecRow<RCMStats>(sm[0])
                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            }
                        }
                    },
                    new TableRecRow<RCMStats>(sm[1])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            }
                        }
                    }
                    };

            

            rp = tc.CreateTable(TD, ReportInterval.Day, range);

            rp.Table.LocationF = new PointF(0f, 0f);

            panel2.Controls.Add(rp.Table);




            XRPanel panel3 = AddPanel(xrt, ref y, ref yy);




            // Fifteen columns, which exercise a wider table with a narrower label column share.
            TD.Times = new List<DateTime>() { new DateTime(2017, 5, 1), new DateTime(2017, 5, 2), new DateTime(2017, 5, 3), new DateTime(2017, 5, 4), new DateTime(2017, 5, 5), new DateTime(2017, 5, 6), new DateTime(2017, 5, 7), new DateTime(2017, 5, 8), new DateTime(2017, 5, 9), new DateTime(2017, 5, 10), new DateTime(2017, 5, 11), new DateTime(2017, 5, 12), new DateTime(2017, 5, 13), new DateTime(2017, 5, 14), new DateTime(2017, 5, 15) };
            TD.Rows = new List<TableRecRow<RCMStats>>{
                    new TableRecRow<RCMStats>(sm[0])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(5, 10, 0, 1440), new RCMStats(6, 11, 2, 1440), new RCMStats(0, 0, 0, 0), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            }
                        }
                    },
                    new TableRecRow<RCMStats>(sm[1])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) , new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440), new RCMStats(0, 0, 0, 1440) }
                            }
                        }
                    }
                    };



            rp = tc.CreateTable(TD, ReportInterval.Day, range);

            rp.Table.LocationF = new PointF(0f, 0f);

            panel3.Controls.Add(rp.Table);





            XRPanel panel4 = AddPanel(xrt, ref y, ref yy);




            // One column rendered with AllData, so the header shows the range text instead of the
            // time.
            TD.Times = new List<DateTime>() { new DateTime(2017, 5, 1) };
            TD.Rows = new List<TableRecRow<RCMStats>>{
                    new TableRecRow<RCMStats>(sm[0])

                    {
                        Data = new List<TableRow<RCMStats>>{
                            new TableRow<RCMStats>("IΔ1")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440) }
                            },
                            new TableRow<RCMStats>("IΔ2")
                            {
                                 Data = new List<RCMStats>{ new RCMStats(0, 0, 0, 1440)}
                            }
                        }
                    }
                    };



            rp = tc.CreateTable(TD, ReportInterval.AllData, range);

            rp.Table.LocationF = new PointF(0f, 0f);

            panel4.Controls.Add(rp.Table);









            // Closes the BeginUpdate bracket of the sample report.
            xrt.EndUpdate();

            return result;

        }


        #endregion
    }
}
