/*
 * Builds a report section from archived meter data that holds maximum-demand tables and
 * average-demand statistics with charts, and returns it as a subreport. CreateReport reads the
 * plugin settings, then calls CreateReportDemand and CreateReportAvg in that order. Both share one
 * report, created by whichever first has output, and a running vertical position y, both passed by
 * reference. The demand path collects each channel's recorded maxima per report interval in
 * DemandProp objects and draws one table per channel. The average path feeds rows into AverageProp
 * or AveragePropFloating objects, closes each averaging window with Sum, sorts the results by
 * interval and channel, and renders each through AddToReport.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic; // List
using System.Drawing;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace DemandReport.eplug
{
    /// <summary>
    /// The attributes give the plugin's numeric id and its name and description in the default
    /// language, Czech and German.
    /// </summary>
    [PluginIDAttribute(518)]
    [PluginDescAttribute("Demand Report", "Evaluates maximum and average demand values from archived data")]
    [PluginDescAttribute("cs", "Demand Report", "Vyhodnocuje maximální a průměrné hodnoty poptávky z archivovaných dat")]
    [PluginDescAttribute("de", "Bedarfsauswertung", "Auswertung des maximalen und durchschnittlichen Bedarfs der gespeicherten Daten.")]
    public class DemandReport : IReportPlugin
    {
        /// <summary>
        /// Shared by the nested classes; a failed config read or a failed chart section is logged
        /// here and the rest of the report still renders.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(DemandReport));

        /// <summary>
        /// Setting panel
        /// </summary>
        private SettingPanel settingPanel;
        /// <summary>
        /// Get setting page
        /// </summary>
        public ReportPage SettingPanel
        {
            get
            {
                // The panel is created on first access and then reused, so CreateReport reads
                // whatever was set in this same instance.
                if (settingPanel == null)
                {
                    settingPanel = new SettingPanel();
                }
                return settingPanel;
            }
        }

        /// <summary>
        /// Create report using all records (for each channel) in group/channels sent in parameter
        /// </summary>
        /// <param name="records">List of records, each record means one quantity (sent in table: SMP_Meas_name)</param>
        /// <param name="range">From--To</param>
        /// <param name="ds">DataSource: Object used to load archived data</param>
        /// <param name="session">Xpo session - to execute DataSource operations</param>
        /// <param name="interval">Interval in which will be the report created</param>
        /// <returns>If evaluation failed return null => raise exception only for critical problems</returns>
        public XRSubreport CreateReport(
            List<SmpMeasNameDB> records,
            DateRange range,
            IDataSource ds,
            IDisposable session,
            ReportInterval interval,
            IOperationManager opManager)
        {
            //Verify if plugin is licensed
            var isNL = new VerifyPluginLicense().isPluginLicensed(typeof(DemandReport)) == false;

            //Track position of report
            var y = 0f;
            //Create report with controls for max demand
            XtraReport_TT report = null;
            // If the panel does not hold a Setting, a default Setting is used instead of failing.
            var setting = this.SettingPanel.setting as Setting ?? new Setting();

            // Order matters: both sections append to the same report at the running y. The average
            // section also treats a still-null report as proof that the demand section produced
            // nothing.
            if (setting.ShowMD)
                CreateReportDemand(records, range, ds, session, interval, opManager, setting, ref report, ref y, isNL);

            if (setting.ShowAvg)
                CreateReportAvg(records, range, ds, session, interval, opManager, setting, ref report, ref y, isNL);

            // Null when neither section found data, so the caller gets no subreport rather than an
            // empty one.
            if (report is null) return null;

            // Closes the BeginUpdate issued by the method that created the report.
            report.EndUpdate();

            var sr = new XRSubreport();
            sr.ReportSource = report;
            return sr;
        }


        /// <summary>
        /// Create report - AV / MD
        /// </summary>
        /// <param name="records"></param>
        /// <param name="range"></param>
        /// <param name="ds"></param>
        /// <param name="session"></param>
        /// <param name="interval"></param>
        /// <param name="opManager"></param>
        /// <param name="setting"></param>
        /// <param name="report"></param>
        /// <param name="y"></param>
        public void CreateReportAvg(
            List<SmpMeasNameDB> records,
            DateRange range,
            IDataSource ds,
            IDisposable session,
            ReportInterval interval,
            IOperationManager opManager,
            Setting setting,
            ref XtraReport_TT report,
            ref float y,
            bool isNL)
        {
            // Converts the averaging length from minutes to DateTime ticks (10,000,000 per
            // second); for 15 minutes this is 15 * 60 * 10,000,000 = 9,000,000,000 ticks.
            var avgLenTicks = setting.AvgLen * 60 * 10000000L;
            // One AverageProp per configured quantity, and every array built below has this same
            // length and order.
            var tN = setting.Quants.Length;
            var AVGrecords = new List<AverageProp[]>();
            List<AverageProp[]> AVGrecordsR;

            // Template array that is copied for every channel and interval. Floating mode stores
            // the window as negative ticks so AveragePropFloating.Add can find its cutoff with
            // AddTicks.
            AverageProp[] AVGrec = new AverageProp[tN];
            if (setting.AvgType == Setting.AvgTypeE.Floating)
                for (int i = 0; i < tN; i++)
                    AVGrec[i] = new AveragePropFloating(setting.Quants[i], -avgLenTicks);
            else
                for (int i = 0; i < tN; i++)
                    AVGrec[i] = new AverageProp(setting.Quants[i]);
            // Holds only the entries whose property resolved for the current row type, so Add is
            // never called on an entry whose prop is null.
            var AVGvalid = new List<AverageProp>();

            // Start of the first report interval that contains the local range start; each
            // channel's first interval end is computed from it.
            var RRange = range.DateMin.ToLocalTime();
            RRange = interval.GetStartOfInterval(RRange);

            // Running channel index stored as recID in each array, so the sorted results can be
            // mapped back to records[recID].
            int recCnt = 0;
            foreach (var rec in records)
            {
                // dTo becomes the end of the report interval that begins at RRange, in local time.
                DateTime dTo = range.DateMax.ToLocalTime();
                interval.AddInterval(RRange, ref dTo);
                ArchDescriptionDB idInfo;
                // UTC boundary with 200 ms of tolerance, so a row stamped just after the interval
                // end still counts toward the ending interval.
                DateTime dTo2 = dTo.ToUniversalTime().AddMilliseconds(200);
                // A far-past placeholder, so the first row of each channel passes the window-end
                // test and opens its first averaging window.
                DateTime dTimeInterval = new DateTime(2, 1, 1);
                //Values each avgLen in Ticks
                AVGrec = AverageProp.CopyArray(AVGrec, true, dTo2, recCnt);
                // Collects one array per report interval of the current channel; all of them are
                // merged into AVGrecords after the rows are read.
                AVGrecordsR = new List<AverageProp[]> {AVGrec};

                // The descriptor tells which archive class the rows come from, and so where each
                // row keeps its timestamp.
                idInfo = new ArchDescriptionDB(0, rec.identifyDB);
                bool isNewArhiv = idInfo.archType == typeof(UniArchiveBase);

                // The row collection is disposed after this channel's rows have been read.
                using (RowCollection table = ds.GetRows(rec, idInfo, range, session, 0, false, false, true))
                {
                    
                    // typePrev is reset per channel, so the first row always resolves the
                    // properties for its type.
                    Type type, typePrev = null;
                    DateTime rTime;
                    foreach (QuadetorStructure row in table)
                    {
                        // Rows of the newer archive carry Time directly; any other row is cast to
                        // SmpSimonMainDBBase and its key time is used.
                        rTime = isNewArhiv ? ((UniArchiveBase)row).Time : ((SmpSimonMainDBBase)row).key.Time;
                        // A row past the report-interval end starts a new interval and a new
                        // averaging window. Otherwise a row past dTimeInterval only closes the
                        // current averaging window and opens the next one.
                        if (rTime > dTo2)
                        {
                            //new interval
                            do
                            {
                                // Steps over report intervals that have no rows until the interval
                                // holding rTime is reached.
                                interval.AddInterval(dTo, ref dTo);
                                dTo2 = dTo.ToUniversalTime().AddMilliseconds(200);
                            } while (rTime > dTo2);

                            // Only when this channel has already read rows: the open window is
                            // closed at its midpoint, then the array is copied with clear = false.
                            // Floating entries keep their sample window and sum across the
                            // interval boundary, while plain entries start empty. The new array is
                            // tagged with the new interval end. Before the first row, the initial
                            // array is reused instead.
                            if (typePrev != null)
                            {
                                //Dokončení sumace předchozích 15 min intervalů
                                foreach (AverageProp prop in AVGrec) prop.Sum(new DateTime(dTimeInterval.Ticks - avgLenTicks / 2));
                                //vzniknou nové hodnoty 15 min, které uložíme
                                AVGrec = AverageProp.CopyArray(AVGrec, false, dTo2, recCnt); //kopie včetně hodnot 
                                // From here on, this channel's averages go into the new interval's
                                // array.
                                AVGrecordsR.Add(AVGrec);//uložení nové dvouminuty
                                // The objects were replaced by the copy, so the valid list is
                                // rebuilt from the new array. The copies keep their resolved prop.
                                AVGvalid = new List<AverageProp>();
                                foreach (var prop in AVGrec)
                                    if (prop.prop != null) AVGvalid.Add(prop);
                            }
                            
                            //nalezení dvou minut intervalu v tomto časovém rozmezí
                            var lt = rTime.ToLocalTime();
                            // End of the avgLen-aligned local slot that holds the row, plus
                            // 2,000,000 ticks (0.2 s). With a 15-minute length, a row at 10:07:30
                            // gives 10:15:00.2.
                            lt = new DateTime((lt.Ticks / avgLenTicks + 1) * avgLenTicks + 2000000); //Dopočtení času posledního avgLenTicks v UTC
                            // The new DateTime has unspecified kind, which ToUniversalTime treats
                            // as local, so the slot end is moved to UTC to match the row times.
                            dTimeInterval = lt.ToUniversalTime();

                        }
                        else
                            if (rTime > dTimeInterval)
                        {
                            //Dokončení sumace předchozích 15 min intervalů
                            foreach (var prop in AVGrec) prop.Sum(new DateTime(dTimeInterval.Ticks - avgLenTicks / 2));

                            //nalezení dvou minut intervalu v tomto časovém rozmezí
                            var lt = rTime.ToLocalTime();
                            // Same slot calculation as above, after the previous window was closed
                            // at its midpoint, which is the window end minus half the length.
                            lt = new DateTime((lt.Ticks / avgLenTicks + 1) * avgLenTicks + 2000000); //Dopočtení času posledního avgLenTicks v UTC
                            dTimeInterval = lt.ToUniversalTime();
                        }
                        // A channel can return rows of more than one archive type, so properties
                        // are resolved again whenever the type changes.
                        type = row.GetType();
                        if (typePrev != type)
                        {
                            //Multi arch record
                            AVGvalid = new List<AverageProp>();
                            foreach (var prop in AVGrec)
                            {
                                // A quantity that has no property for this row type gets a null
                                // prop and is left out of AVGvalid.
                                prop.SetProp(type);
                                if (prop.prop != null)
                                    AVGvalid.Add(prop);
                            }
                            typePrev = type;
                        }
                        // Plain entries add to a running sum; floating entries update their
                        // sliding window and track its extreme averages.
                        foreach (AverageProp prop in AVGvalid)
                            prop.Add(row, rTime);
                    }
                }
                // Closes the last open window of the channel. An entry with no samples adds no
                // point.
                foreach (AverageProp prop in AVGrec) prop.Sum(new DateTime(dTimeInterval.Ticks - avgLenTicks / 2));
                // The arrays are merged unsorted; they are ordered by interval and channel after
                // all channels are read.
                AVGrecords.AddRange(AVGrecordsR);
                recCnt++;
            }

            //Are there any records
            var isRecord = false;
            // Averages were produced only if at least one entry holds a point; entries with points
            // are the only ones rendered later.
            foreach (var suped in AVGrecords)
                foreach (var super in suped)
                    if (super != null && super.X != null && super.X.Count != 0)
                    {
                        isRecord = true;
                        break;
                    }
            if (!isRecord)
            {
                // With no report yet, the demand section produced nothing either, so nothing is
                // added and CreateReport returns null.
                if (report != null)
                    AddNoDataMSG(Resources.GlobalTR.AverageDemand, Resources.GlobalTR.ThereIsNoRequiredDataToCreateReport, report, ref y);
                return;
            }

            //Add messages about failed calculation
            if (report == null)
            {
                // The demand section left the report null, so the average section creates it and
                // opens the BeginUpdate that CreateReport closes.
                report = new XtraReport_TT(false, false);
                report.BeginUpdate();
                // Demand was requested but produced no table, so its empty result is still
                // reported above the averages.
                if (setting.ShowMD)
                    AddNoDataMSG(Resources.GlobalTR.MaximumDemand, Resources.GlobalTR.ThereIsNoRequiredDataToCreateReport, report, ref y);
            }
            var showZero = setting.ShowZero;
            // Groups the output by report interval and, within an interval, by channel order.
            AVGrecords.Sort(AverageProp.CompareAVGArraysDateRec);
            //Add result into report
            bool bookmark = true;
            // Filled by the first AddToReport call with the Average Demand heading; later entries
            // hang their bookmarks under it.
            XRLabel parBookMark = null;
            DateTime dtime = DateTime.MinValue;
            foreach (var super in AVGrecords)
            {
                // Every element of the array shares recID and IntervalTime, so the first element
                // identifies the channel.
                var rec = records[super[0].recID];
                var itime = super[0].IntervalTime;
                if (itime != dtime)
                {
                    bookmark = true;
                    dtime = itime;
                }
                for (int i = 0; i < tN; i++)
                    if (super[i].X.Count > 0)
                    {
                        super[i].AddToReport(report, rec, ref parBookMark, interval, ref y, showZero, setting.AvgLen, setting.AvgType, bookmark, isNL);
                        bookmark = false;
                    }
            }

        }

        /// <summary>
        /// Adds a centered heading and a bordered, warning-colored multi-line message below it.
        /// Both advance y.
        /// </summary>
        private void AddNoDataMSG(string name, string txt, XtraReport_TT report, ref float y)
        {
            report.AddLabelBM(Report_UT.CreateLabel(name, TextAlignment.MiddleCenter, ref y), null);
            var la = Report_UT.CreateLabel(txt, TextAlignment.MiddleLeft, ref y);
            // Leaves a gap below the message before the next section.
            y += 10;
            la.Padding = new PaddingInfo(12, 12, 0, 0);
            la.Multiline = true;
            la.BackColor = Report_UT.WarningColor;
            la.Borders = BorderSide.All;
            la.KeepTogether = true;
            report.Detail.Controls.Add(la);
        }

        /// <summary>
        /// Builds the maximum-demand part. It maps the supported quantities to DemandProp columns,
        /// reads each channel's rows into a per-interval table of maxima, and renders the table
        /// through CreateDemandReport for every channel that has data.
        /// </summary>
        public void CreateReportDemand(
            List<SmpMeasNameDB> records,
            DateRange range,
            IDataSource ds,
            IDisposable session,
            ReportInterval interval,
            IOperationManager opManager,
            Setting setting,
            ref XtraReport_TT report,
            ref float y,
            bool isNL
            )
        {
            // One DemandProp per supported quantity. Its id is its column index in every DateVal
            // array.
            var MDrecords = new List<DemandProp>();
            var j = 0;
            // Local start of the report range; a maximum recorded at or before it is ignored by
            // DemandProp.Add.
            var dtTo = range.DateMin.ToLocalTime();

            // Only 3P, P1, P2 and P3 have demand columns. Other quantities in the settings are
            // skipped, and j counts only those that matched.
            foreach (Row q in setting.Quants)
            {
                switch (q.Quantity.Name)
                {
                    case "3P":
                        MDrecords.Add(new DemandProp(j++, interval, q.mul, q.Unit,
                            "3MD", "Demand_3MD_C", "Demand_Time_3MD_C", dtTo));
                        break;
                    case "P1":
                        MDrecords.Add(new DemandProp(j++, interval, q.mul, q.Unit,
                            "MD1", "Demand_MD1_C", "Demand_Time_MD1_C", dtTo));
                        break;
                    case "P2":
                        MDrecords.Add(new DemandProp(j++, interval, q.mul, q.Unit,
                            "MD2", "Demand_MD2_C", "Demand_Time_MD2_C", dtTo));
                        break;
                    case "P3":
                        MDrecords.Add(new DemandProp(j++, interval, q.mul, q.Unit,
                            "MD3", "Demand_MD3_C", "Demand_Time_MD3_C", dtTo));
                        break;
                }
            }
            // Every DemandProp must know the column count before any row is added, so new interval
            // arrays are sized for all columns. The array created by setCount only receives the
            // first close-interval write.
            var cnt = MDrecords.Count;
            var tMDRecords = new List<DemandProp>();
            foreach (var d in MDrecords)
                d.setCount(cnt);
            // Declared outside the channel loop, so a channel whose rows share the previous
            // channel's type keeps the already resolved list.
            Type type, typePrev = null;
            XRLabel parBookMark = null;
            foreach (var rec in records)
            {
                // Maps each report-interval start to one DateVal per column. It is sorted, so the
                // table rows come out in time order.
                var data = new SortedDictionary<DateTime, DateVal[]>();
                var idInfo = new ArchDescriptionDB(14, rec.identifyDB);

                using (RowCollection table = ds.GetRows(rec, idInfo, range, session, 0, false, false, true))
                {
                    foreach (QuadetorStructure row in table)
                    {
                        type = row.GetType();
                        // Properties are resolved again on a type change. Columns whose value or
                        // time property is missing for this type receive nothing from these rows.
                        if (type != typePrev)
                        {
                            //Multi arch record
                            tMDRecords = new List<DemandProp>();
                            foreach (var md in MDrecords)
                            {
                                if (md.Set(type))
                                    tMDRecords.Add(md);
                            }
                            typePrev = type;
                        }
                        // Each active column compares the row's recorded maximum with the current
                        // interval's best, or opens a new interval.
                        foreach (var md in tMDRecords)
                            md.Add(row, data);
                    }
                    // Writes each active column's last maximum into its array and resets its
                    // interval, so the next channel starts a new one.
                    foreach (var md in tMDRecords)
                        md.Add(data);
                }
                // A channel that produced no interval rows gets no panel or table.
                if (data.Count > 0)
                    CreateDemandReport(data, MDrecords, rec, range, ds, session, interval, ref parBookMark, ref report, ref y, isNL);
            }
        }

        /// <summary>
        /// Draws one channel's maximum-demand block: a path label, the device's demand
        /// configuration when it is available, and a table with one row per interval and a
        /// value/time column pair per quantity.
        /// </summary>
        private void CreateDemandReport(SortedDictionary<DateTime, DateVal[]> Data, List<DemandProp> propsL, SmpMeasNameDB record,
            DateRange range,
            IDataSource ds,
            IDisposable session,
            ReportInterval interval,
            ref XRLabel parBookMark,
            ref XtraReport_TT report,
            ref float y,
            bool isNL)
        {
            // Vertical position inside the panel that AddPanel creates; y itself tracks positions
            // in the report detail band.
            var yy = 0f;
            var cnt = propsL.Count;

            //Add bookmark if necessary
            XRPanel panel;
            // The first channel with data creates the report and the Maximum Demand heading.
            // parBookMark is passed by reference, so later channels nest under that same heading.
            if (report == null)
            {
                report = new XtraReport_TT(false, false);
                report.BeginUpdate();
                panel = AddPanel(report, ref y, ref yy);
                parBookMark = Report_UT.CreateLabel(Resources.GlobalTR.MaximumDemand, TextAlignment.MiddleCenter, ref yy);
                // The heading's own text is its bookmark, and it has no parent, so it sits at the
                // top level of the document map.
                parBookMark.Bookmark = parBookMark.Text;
                parBookMark.BookmarkParent = null;
                panel.Controls.Add(parBookMark);
            }
            else
            {
                panel = AddPanel(report, ref y, ref yy);
            }

            XRLabel txt = Report_UT.CreateLabel(record.MeasurementPath, TextAlignment.MiddleLeft, ref yy);
            txt.Bookmark = record.MeasurementPath;
            // Each channel's path becomes a child bookmark of the section heading.
            txt.BookmarkParent = parBookMark;
            panel.Controls.Add(txt);
            // Reading the configuration is optional; any error is logged and the table is still
            // drawn.
            try
            {
                if (record.identifyDB.IsUniArch)
                {
                    // L0_rec and L0_rec2 hold the local time of the last config that changed the
                    // averaging type or the averaging interval; MinValue means no change was seen.
                    DateTime L0_rec = DateTime.MinValue;
                    DateTime L0_rec2 = DateTime.MinValue;
                    // int.MaxValue marks that no config has been read yet, so the first config is
                    // never counted as a change.
                    int avgTypePred = int.MaxValue;
                    byte avgType = 0;
                    int avgIntervalPred = int.MaxValue;
                    int avg = 0;

                    // Walks the stored configurations within the range and reads the General
                    // averaging type and interval from each, with 0 when a value is absent.
                    foreach (UniConfig row in ds.DataStore.GetConfs(record, range, session as DevExpress.Xpo.Session))
                    {
                        var confData = new UniversalConfigs();
                        confData.SetConfigDescription(new ByteArray(row.Description.Data));
                        confData.SetConfigData(new ByteArray(row.Data.Data));
                        var conf = confData.GetConfIC("General");
                        avgType = confData.GetValue<byte>(conf, "AV_typeP", 0);
                        avg = confData.GetValue<int>(conf, "AV_IntervalP", 0);
                        
                        // Compares each config with the one before it. Only the last change time
                        // of each setting is kept.
                        if (avgTypePred != int.MaxValue)
                        {
                            if (avgTypePred != avgType) L0_rec = row.key.TimeLocal; //naměřené hodnoty se změnily (doporučuje se změnu zaznamenat do reportu)
                            if (avgIntervalPred != avg) L0_rec2 = row.key.TimeLocal; //naměřené hodnoty se změnily (doporučuje se změnu zaznamenat do reportu)
                        }
                        avgTypePred = avgType;
                        avgIntervalPred = avg;
                    }
                    // The description uses the values from the last config read.
                    if (avgTypePred != int.MaxValue)
                    {
                        var txt1 = C_UNI_General.GetDemandTxt(avgType, avg, L0_rec, L0_rec2);
                        panel.Controls.Add(Report_UT.CreateLabel(txt1, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error add config info", ex);
            }

            // When every interval is merged into one (AllData), the interval column is left out.
            // shI shifts the other column indexes by one when it is shown.
            var showI = interval.Value != ReportIntervalEnum.AllData;
            var shI = showI ? 1 : 0;
            // Two header rows plus one row per interval. With two quantities and an interval
            // column there are 2 * 2 + 1 = 5 columns; without it there are 4.
            var rtff = showI ? new Report_UT(Data.Count + 2, cnt * 2 + 1, 1.8f) : new Report_UT(Data.Count + 2, cnt * 2, 650, true);
            // Gives each time column, at index i * 2 + shI + 1, weight 1.3 so the timestamps have
            // more room than the values.
            for (var i = 0; i < cnt; i++)
                rtff.SetColumnWeight(i * 2 + shI + 1, 1.3f);
            //Set hlavičku grafu
            var tcr0 = rtff.Table.Rows[0].Cells;
            var tcr1 = rtff.Table.Rows[1].Cells;
            // Only the second header row gets the header styling; the top row keeps the table
            // defaults apart from the merged captions.
            foreach (XRTableCell c in tcr1)
            {
                c.TextAlignment = TextAlignment.MiddleCenter;
                c.BackColor = Report_UT.HeaderColor;
                c.Font = Report_UT.font;
                c.BorderWidth = 2;
            }
            var mul = new double[cnt];
            if (showI)
            {
                // The cell above the Interval caption is left blank, with only bottom and right
                // borders, so it looks like an open corner.
                tcr0[0].Text = "";
                tcr0[0].Borders = BorderSide.Bottom | BorderSide.Right;
                tcr0[0].BackColor = Color.Transparent;
                tcr1[0].Text = Resources.GlobalTR.Interval;
            }
            for (int i = 0; i < cnt; i++)
            {
                // Merges each value/time pair in the top row. Indexing row 0 with i + shI assumes
                // the earlier pairs have already become single cells.
                rtff.MergeCells(0, i + shI, i + shI + 1);
                tcr0[i + shI].Text = propsL[i].shName + " [" + propsL[i].unit + "]";
                tcr1[i * 2 + shI].Text = Resources.GlobalTR.Value;
                tcr1[i * 2 + shI + 1].Text = Resources.GlobalTR.Time;
                // Values are divided by the same factor the quantity setting uses, so they print
                // in the configured unit.
                mul[i] = propsL[i].mul;
            }


            //Vlastní sestava záznamy - hodnoty
            var index = 2;
            var dig = QUADETOR.GUILib.GridFunctions.Digits;
            // Full date and time by default. Shorter intervals drop the year, or the whole date,
            // because the interval column already places the row.
            var ff = "dd.M.yy HH:mm";
            switch (interval.Value)
            {
                case ReportIntervalEnum.Hour:
                case ReportIntervalEnum.HalfHour:
                case ReportIntervalEnum.Day:
                    ff = "HH:mm";
                    break;
                case ReportIntervalEnum.Week:
                    ff = "dd.M HH:mm";
                    break;
                case ReportIntervalEnum.Month:
                case ReportIntervalEnum.Quarter:
                case ReportIntervalEnum.Year:
                    ff = "dd.M HH:mm";
                    break;
            }
            // Iterates in ascending interval start because the dictionary is sorted.
            foreach (var data in Data)
            {
                //interval
                var tc = rtff.Table.Rows[index++].Cells;
                if (showI)
                {
                    tc[0].Text = interval.TimeToStringShort(data.Key);
                }
                //datas
                for (var i = 0; i < cnt; i++)
                {
                    var v = data.Value[i];
                    // A column with no maximum in this interval still has Time = MinValue and its
                    // cells stay empty.
                    if (v.Time != DateTime.MinValue)
                    {
                        tc[i * 2 + shI].Text = QUADETOR.Types.QUADETORConvert.DoubleToString2(v.Value / mul[i], dig);
                        tc[i * 2 + shI + 1].Text = v.Time.ToString(ff);
                    }
                }
            }
            // Without a license, a marker text is laid over the area the table will cover.
            if (isNL)
                panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, rtff.Table.HeightF));

            //výslednujc prostředí
            rtff.Table.LocationF = new PointF(0, yy);
            panel.Controls.Add(rtff.Table);
        }

        /// <summary>
        /// Adds a 650-wide panel at y to the detail band and advances y by 10. It resets yy to 0
        /// because everything placed afterwards is positioned inside the new panel.
        /// </summary>
        private static XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            var p = new XRPanel
            {
                WidthF = 650,
                HeightF = 5,
                LocationF = new DevExpress.Utils.PointFloat(0, y),
            };
            report.Detail.Controls.Add(p);
            y += 10;
            yy = 0;
            return p;
        }

        /// <summary>
        /// Collects one quantity's averages for one channel and one report interval. It classifies
        /// each closed window against OK and warning limits and then renders the statistics table
        /// and chart.
        /// </summary>
        public class AverageProp
        {

            /// <summary>
            /// Index into the records list, set by CopyArray.
            /// </summary>
            public int recID;
            /// <summary>
            /// UTC end of the report interval, with the 200 ms tolerance, that this object belongs
            /// to. It is the primary sort key.
            /// </summary>
            public DateTime IntervalTime;
            internal string PropName;
            public PropertyDescEx prop;
            /// <summary>
            /// The limit fields are stored multiplied by mul, in the same scale as raw archive
            /// values, and are divided back out when displayed.
            /// </summary>
            internal float minOK;
            internal float maxOK;
            /// <summary>
            /// Midpoint of the OK band; in-band averages are rated by their distance from it.
            /// </summary>
            internal float OKstr;//Narovnání
            internal float minWarning;
            internal float maxWarning;
            /// <summary>
            /// X holds the local midpoint time of each closed window and Y holds that window's
            /// average, index for index.
            /// </summary>
            public List<DateTime> X;
            public List<float> Y;
            /// <summary>
            /// Only critical and warning windows are counted; the OK count is derived as the total
            /// minus both.
            /// </summary>
            public int WarningCnt = 0;
            public int CriticalCnt = 0;
            /// <summary>
            /// The distances are the largest deviations found so far. The Worst values hold the
            /// averages that produced them and stay NaN until a window falls in that category.
            /// </summary>
            public float WorstOKD = 0;
            public float WorstWarnD = 0;
            public float WorstCritD = 0;
            public float WorstOK = float.NaN;
            public float WorstWarn = float.NaN;
            public float WorstCrit = float.NaN;
            /// <summary>
            /// sum and cnt accumulate the samples of the currently open window and are reset by
            /// Sum.
            /// </summary>
            internal float sum;
            internal uint cnt;
            internal string unit;
            internal double mul;

            public AverageProp()
            {
            }

            /// <summary>
            /// Copies the limits, unit, scale and resolved prop but starts with empty lists, zero
            /// accumulators and zero statistics. recID and IntervalTime are set by CopyArray.
            /// </summary>
            public AverageProp(AverageProp avg)
            {
                this.PropName = avg.PropName;
                this.prop = avg.prop;
                this.minOK = avg.minOK;
                this.maxOK = avg.maxOK;
                this.OKstr = avg.OKstr;
                this.minWarning = avg.minWarning;
                this.maxWarning = avg.maxWarning;
                this.cnt = 0;
                this.sum = 0;
                this.X = new List<DateTime>();
                this.Y = new List<float>();
                this.mul = avg.mul;
                unit = avg.unit;
            }

            public AverageProp(Row r)
            {
                this.PropName = r.Quantity.Name;
                this.prop = null;
                unit = r.Unit;
                mul = r.mul;
                // The configured limits are multiplied by mul into the raw value scale once, here.
                this.minOK = (float)(r.OKLow * mul);
                this.maxOK = (float)(r.OKHigh * mul);
                // With OK limits 0 and 100 the midpoint is 50.
                this.OKstr = (this.maxOK + this.minOK) / 2;
                this.minWarning = (float)(r.WarningLow * mul);
                this.maxWarning = (float)(r.WarningHigh * mul);
                this.cnt = 0;
                this.sum = 0;
                this.X = new List<DateTime>();
                this.Y = new List<float>();
            }

            /// <summary>
            /// prop must have been resolved by SetProp; CreateReportAvg calls Add only for entries
            /// whose prop is not null.
            /// </summary>
            public virtual void Add(QuadetorStructure row, DateTime time)
            {
                var v = (float)prop.GetValue(row);
                // NaN, infinity and the float extremes are left out of the average.
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(v))
                    return;
                sum += v;
                cnt++;
            }
            /// <summary>
            /// Closes the open window. Its average is classified and stored with the window
            /// midpoint time. time must be in UTC ticks, because an unspecified kind is treated as
            /// UTC by ToLocalTime.
            /// </summary>
            public virtual void Sum(DateTime time)
            {
                // A window without valid samples adds no point, which leaves a gap in the chart.
                if (cnt == 0)
                {
                    sum = 0;
                    return;
                }
                var avgSum = sum / cnt;
                sum = 0;
                cnt = 0;
                float d;
                // Example with OK 0 to 100 and warning -10 to 120: 50 is OK with distance 0, 110
                // is a warning 10 above maxOK, and 130 is critical 10 above maxWarning.
                if (avgSum >= minOK && avgSum <= maxOK)
                {
                    d = OKstr > avgSum ? OKstr - avgSum : avgSum - OKstr;
                    if (d > WorstOKD)
                    {
                        WorstOKD = d;
                        WorstOK = avgSum;
                    }
                }
                else
                if (avgSum > maxWarning)
                {
                    // Above the upper warning limit counts as critical; the distance is measured
                    // from that limit.
                    CriticalCnt++;
                    d = avgSum - maxWarning;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = avgSum;
                    }
                }
                else
                if (avgSum < minWarning)
                {
                    CriticalCnt++;
                    d = minWarning - avgSum;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = avgSum;
                    }
                }
                else
                {
                    // Reached when the average is outside the OK band but within the warning
                    // limits; the distance is measured from the nearer OK edge.
                    WarningCnt++;
                    d = avgSum > maxOK ? avgSum - maxOK : minOK - avgSum;
                    if (d > WorstWarnD)
                    {
                        WorstWarnD = d;
                        WorstWarn = avgSum;
                    }
                }
                // The point is stored in local time, which is the time the chart and the range
                // text use.
                this.X.Add(time.ToLocalTime());
                this.Y.Add(avgSum);
            }

            /// <summary>
            /// Chooses the property for this quantity from the row's archive type. Unknown quantity
            /// names and unknown archive types leave prop null, so the quantity gets no values from
            /// such rows.
            /// </summary>
            public void SetProp(Type t)
            {
                // For the universal archive, the averaged property is tried first and the plain
                // value property is the fallback.
                if (typeof(UniArchiveBase).IsAssignableFrom(t))
                {
                    switch (this.PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName2("P_avg_P1_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P1_C", t);
                            break;
                        case "P2":
                            prop = PropertyDescEx.GetByName2("P_avg_P2_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P2_C", t);
                            break;
                        case "P3":
                            prop = PropertyDescEx.GetByName2("P_avg_P3_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P3_C", t);
                            break;
                        case "P4":
                            prop = PropertyDescEx.GetByName2("P_avg_P4_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P4_C", t);
                            break;
                        case "3P":
                            prop = PropertyDescEx.GetByName2("P_avg_3P_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_3P_C", t);
                            break;
                        case "Q1":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q1_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q1_C", t);
                            break;
                        case "Q2":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q2_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q2_C", t);
                            break;
                        case "Q3":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q3_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q3_C", t);
                            break;
                        case "Q4":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q4_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q4_C", t);
                            break;
                        case "3Q":
                            prop = PropertyDescEx.GetByName2("Q_avg_3Q_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_3Q_C", t);
                            break;
                        default:
                            prop = null;
                            break;
                    }
                    return;
                }
                else if (typeof(SmpArchiveMainDB).IsAssignableFrom(t))
                {
                    // Older archive types have one fixed property path per quantity and no
                    // fallback.
                    switch (this.PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName("avg_Pc.p1C", t);
                            break;
                        case "P2":
                            prop = PropertyDescEx.GetByName("avg_Pc.p2C", t);
                            break;
                        case "P3":
                            prop = PropertyDescEx.GetByName("avg_Pc.p3C", t);
                            break;
                        case "P4":
                            prop = PropertyDescEx.GetByName("avg_Pc.p4C", t);
                            break;
                        case "3P":
                            prop = PropertyDescEx.GetByName("avg_Pc.p3PC", t);
                            break;
                        case "Q1":
                            prop = PropertyDescEx.GetByName("avg_Qc.p1C", t);
                            break;
                        case "Q2":
                            prop = PropertyDescEx.GetByName("avg_Qc.p2C", t);
                            break;
                        case "Q3":
                            prop = PropertyDescEx.GetByName("avg_Qc.p3C", t);
                            break;
                        case "Q4":
                            prop = PropertyDescEx.GetByName("avg_Qc.p4C", t);
                            break;
                        case "3Q":
                            prop = PropertyDescEx.GetByName("avg_Qc.p3PC", t);
                            break;
                        default:
                            prop = null;
                            break;
                    }
                    return;
                }
                else if (typeof(SIMONArchiveMainDB).IsAssignableFrom(t))
                {
                    switch (PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p1C", t);
                            break;
                        case "P2":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p2C", t);
                            break;
                        case "P3":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p3C", t);
                            break;
                        case "P4":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p4C", t);
                            break;
                        case "3P":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p3PC", t);
                            break;
                        case "Q1":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p1C", t);
                            break;
                        case "Q2":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p2C", t);
                            break;
                        case "Q3":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p3C", t);
                            break;
                        case "Q4":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p4C", t);
                            break;
                        case "3Q":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p3PC", t);
                            break;
                        default:
                            prop = null;
                            break;
                    }
                    return;
                }
                // A row type outside the three known families resolves to nothing.
                prop = null;
            }

            /// <summary>
            /// Renders one quantity, channel and report interval. It writes a heading line, a table
            /// of counts, durations, worst values and energy per category, and a bar or area chart
            /// with OK and warning bands. Any exception is logged and the rest of this block is
            /// skipped.
            /// </summary>
            public void AddToReport(XtraReport_TT report,
                SmpMeasNameDB rec,
                ref XRLabel parBookMark,
                ReportInterval interval,
                ref float y,
                bool showZero,
                int avgInt,
                Setting.AvgTypeE avgType,
                bool bookmark,
                bool isNL)
            {
                try
                {
                    var yy = 0f;
                    var panel = AddPanel(report, ref y, ref yy);
                    // Only the first call in a report creates the Average Demand heading and the
                    // line describing the averaging interval and type; later calls reuse
                    // parBookMark.
                    if (parBookMark == null)
                    {
                        parBookMark = Report_UT.CreateLabel(Resources.GlobalTR.AverageDemand, TextAlignment.MiddleCenter, ref yy);
                        parBookMark.Bookmark = parBookMark.Text;
                        parBookMark.BookmarkParent = null;
                        panel.Controls.Add(parBookMark);
                        // Types and interval lengths that are not listed are shown as N/A.
                        var avgTypeStr = "N/A";
                        switch (avgType)
                        {
                            case Setting.AvgTypeE.Floating:
                                avgTypeStr = Resources.GlobalTR.FloatingMax;
                                break;
                            case Setting.AvgTypeE.Fixed:
                                avgTypeStr = Resources.GlobalTR.Fixed;
                                break;
                            case Setting.AvgTypeE.Thermal:
                                avgTypeStr = Resources.GlobalTR.Thermal;
                                break;
                        }

                        var intTypeStr = "N/A";
                        switch (avgInt)
                        {
                            case 15:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Minute_5, 15);
                                break;
                            case 30:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Minute_5, 30);
                                break;
                            case 60:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Hour_1, 1);
                                break;
                            case 120:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Hour_2, 2);
                                break;
                            case 240:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Hour_2, 4);
                                break;
                            case 360:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Hour_5, 6);
                                break;
                            case 480:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Hour_5, 8);
                                break;
                            case 1440:
                                intTypeStr = string.Format(Resources.GlobalTR.Num0Day_1, 1);
                                break;
                        }

                        panel.Controls.Add(Report_UT.CreateLabel(Resources.GlobalTR.AverageInterval + ": " + intTypeStr
                            + ", " + Resources.GlobalTR.AverageType + ": " + avgTypeStr, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                    }

                    // X is not empty here because the caller skips entries without points. Half a
                    // window is subtracted from the first midpoint and added to the last to get
                    // the start and end of the covered span.
                    var X_Cnt = X.Count;
                    var dFrom = X[0].AddMinutes(-avgInt / 2d);
                    var dTo = X[X_Cnt - 1].AddMinutes(avgInt / 2d);
                    // The start is snapped to its report interval with seconds dropped, and dTo is
                    // then computed from it. The chart axis and the range text cover the whole
                    // interval.
                    dFrom = interval.GetStartOfInterval(dFrom);
                    dFrom = new DateTime(dFrom.Year, dFrom.Month, dFrom.Day, dFrom.Hour, dFrom.Minute, 0, DateTimeKind.Local);
                    interval.AddInterval(dFrom, ref dTo);
                    var intervalString = interval.TimeToString(dFrom);

                    panel.Controls.Add(Report_UT.CreateLabels(PropName + " ["+ unit + "], " + rec.MeasurementPath, intervalString, ref yy, parBookMark, bookmark));

                    //konfigurovatelné (minOK - maxOK) limity
                    var minWarning_c = Color.FromArgb(0xff, 0xa5, 0xa5); //Critical
                    var minOK_c = Color.FromArgb(0xff, 0xff, 0xaa); //Warning
                    var OK_c = Color.FromArgb(0xc8, 0xff, 0xc8); //OK


                    // Five rows: a header, then Critical, Warning, OK and Total, each with count,
                    // duration, worst value and energy.
                    var rtff = new Report_UT(5, 5, 650, true, 1, Report_UT.HeaderColor);
                    rtff.SetText(0,
                        Resources.GlobalTR.Type, Resources.GlobalTR.Count,Resources.GlobalTR.Duration,
                        Resources.GlobalTR.Worst + " [" + unit + "]",
                        Resources.GlobalTR.Energy + " [" + unit + "h]");

                    float critData;
                    float warnData;
                    float normData;

                    int dig = GridFunctions.Digits;
                    float WorstData;
                    // Only the most severe category that occurred shows a worst value, and the
                    // Total row repeats it. The other rows get NaN.
                    if (!QUADETORConvert.IsNaN(this.WorstCrit))
                    {
                        WorstData = this.WorstCrit;
                        critData = this.WorstCrit;
                        warnData = float.NaN;
                        normData = float.NaN;
                    }
                    else if (!QUADETORConvert.IsNaN(this.WorstWarn))
                    {
                        WorstData = this.WorstWarn;
                        critData = float.NaN;
                        warnData = this.WorstWarn;
                        normData = float.NaN;
                    }
                    else
                    {
                        WorstData = this.WorstOK;
                        critData = float.NaN;
                        warnData = float.NaN;
                        normData = this.WorstOK;
                    }

                    var critDataI = 0.0;
                    var warnDataI = 0.0;
                    var normDataI = 0.0;
                    // Splits each window average into the part up to the OK edge, the part between
                    // the OK and warning edges, and the rest. With OK up to 100 and warning up to
                    // 120, an average of 130 adds 100, 20 and 10.
                    foreach (var d in Y)
                    {
                        if (d >= this.minOK && d <= this.maxOK)
                            normDataI += d;
                        else if (d > this.maxWarning)
                        {
                            normDataI += this.maxOK;
                            warnDataI += this.maxWarning - this.maxOK;
                            critDataI += d - this.maxWarning;
                        }
                        else if (d < this.minWarning)
                        {
                            normDataI += this.minOK;
                            warnDataI += this.minWarning - this.minOK;
                            critDataI += d - this.minWarning;
                        }
                        else if (d > this.maxOK)
                        {
                            normDataI += this.maxOK;
                            warnDataI += d - this.maxOK;
                        }
                        else
                        {
                            normDataI += this.minOK;
                            warnDataI += d - this.minOK;
                        }
                    }
                    // Each window lasts avgInt / 60 hours, so the sums become energy in the unit
                    // times hours. Four 15-minute windows at 100 with mul 1 give 400 * 15 / 60 =
                    // 100.
                    critDataI = (critDataI * avgInt) / 60 / mul;
                    warnDataI = (warnDataI * avgInt) / 60 / mul;
                    normDataI = (normDataI * avgInt) / 60 / mul;
                    var totalDataI = critDataI + warnDataI + normDataI;
                    // Durations are the number of windows times their length in milliseconds; 3
                    // windows of 15 minutes give 60000 * 3 * 15 = 2,700,000 ms.
                    rtff.SetText(1, Resources.GlobalTR.Critical, CriticalCnt.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * CriticalCnt * avgInt),
                        QUADETORConvert.DoubleToString(critData / mul, dig),
                        QUADETORConvert.DoubleToString(critDataI, dig));
                    rtff.SetText(2, Resources.GlobalTR.Warning, WarningCnt.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * WarningCnt * avgInt),
                        QUADETORConvert.DoubleToString(warnData / mul, dig),
                        QUADETORConvert.DoubleToString(warnDataI, dig));
                    // The OK count is whatever is left of all points after the critical and
                    // warning windows.
                    rtff.SetText(3, "OK", (X_Cnt - CriticalCnt - WarningCnt).ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * (X_Cnt - CriticalCnt - WarningCnt) * avgInt),
                        QUADETORConvert.DoubleToString(normData / mul, dig),
                        QUADETORConvert.DoubleToString(normDataI, dig));
                    rtff.SetText(4, Resources.GlobalTR.Total, X_Cnt.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * X_Cnt * avgInt),
                        QUADETORConvert.DoubleToString(WorstData / mul, dig),
                        QUADETORConvert.DoubleToString(totalDataI, dig));

                    // The row colors match the chart strip colors defined above.
                    rtff.SetRowBackColor(1, minWarning_c);
                    rtff.SetRowBackColor(2, minOK_c);
                    rtff.SetRowBackColor(3, OK_c);
                    if (isNL)
                        panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, rtff.Table.HeightF));

                    // The table sits below the heading labels, and yy moves past it so the chart
                    // is placed underneath.
                    rtff.Table.TopF = yy;
                    rtff.Table.LeftF = 0;
                    yy += rtff.Table.HeightF;
                    panel.Controls.Add(rtff.Table);

                    var xInterval = interval;
                    var totalD = dTo - dFrom;
                    // For the open-ended intervals the axis scale is chosen from the span length.
                    // Under 2 days uses the day layout, under 10 the week layout, under 50 the
                    // month, under 150 the quarter, under 732 the year, and anything longer uses
                    // the all-data layout.
                    if (interval.Value == ReportIntervalEnum.AllYears || interval.Value == ReportIntervalEnum.AllData)
                    {
                        var dayCnt = (int)totalD.TotalDays;
                        if (dayCnt < 2)
                        {
                            xInterval = ReportInterval.Day;
                            // For the day layout the start is moved back to an even hour, to match
                            // the 2-hour grid used in that layout.
                            dFrom = new DateTime(dFrom.Year, dFrom.Month, dFrom.Day, dFrom.Hour / 2 * 2, 0, 0);
                        }
                        else if (dayCnt < 10)
                        {
                            xInterval = ReportInterval.Week;
                            dFrom = dFrom.Date;
                        }
                        else if (dayCnt < 50)
                        {
                            xInterval = ReportInterval.Month;
                            dFrom = dFrom.Date;
                        }
                        else if (dayCnt < 150)
                        {
                            xInterval = ReportInterval.Quarter;
                        }
                        else if (dayCnt < 732)
                        {
                            xInterval = ReportInterval.Year;
                        }
                        else
                        {
                            xInterval = ReportInterval.AllData;
                        }
                    }

                    // More than 175 windows in the span switches from bars to a spline area. One
                    // day of 15-minute windows gives 96 windows and bars; a week gives 672 and an
                    // area.
                    var isLevel = ((int)totalD.TotalMinutes / avgInt) > 175;
                    //Draw XRGraph
                    var ch = new XRChart();
                    ch.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
                    var s = new DevExpress.XtraCharts.Series(PropName, isLevel ? DevExpress.XtraCharts.ViewType.SplineArea : DevExpress.XtraCharts.ViewType.Bar);
                    s.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
                    s.ShowInLegend = false;
                    s.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    // A point without a value at the range start anchors the series at the left
                    // edge of the axis.
                    s.Points.Add(new DevExpress.XtraCharts.SeriesPoint(dFrom));
                    var prem = X.Count>0?X[0]: DateTime.MinValue;
                    // One window length; 600,000,000 ticks is one minute.
                    var step = new TimeSpan(600000000L*avgInt);
                    for (int i = 0; i < X_Cnt; i++)
                    {
                        var x = X[i];
                        // When consecutive midpoints are more than one window apart, a point
                        // without a value is added one minute before the next point, so the chart
                        // shows a gap.
                        if (x - prem > step) 
                            s.Points.Add(new DevExpress.XtraCharts.SeriesPoint(x.AddMinutes(-1)));
                        // Values are divided by mul to show in the configured unit.
                        s.Points.Add(new DevExpress.XtraCharts.SeriesPoint(x, new double[] { Y[i]/mul }));
                        prem = x;
                    }

                    if (isLevel)
                    {
                        var v = new DevExpress.XtraCharts.AreaSeriesView();
                        v.Border.Color = Color.Black;
                        v.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
                        v.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
                        v.Shadow.Visible = false;
                        v.Color = Color.FromArgb(0x78, 0x00, 0x00, 0x00);
                        v.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                        v.Transparency = 0x87;
                        s.View = v;
                    }
                    else
                    {
                        // BarWidth is set to the window length in minutes, which matches the
                        // Minute measure unit of the axis.
                        var v = new DevExpress.XtraCharts.SideBySideBarSeriesView() { BarWidth = avgInt };
                        v.Border.Color = Color.Black;
                        v.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
                        v.Color = Color.FromArgb(0x78, 0x00, 0x00, 0x00);
                        v.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                        v.Transparency = 0x87;
                        s.View = v;
                    }
                    ch.Series.Add(s);
                    var diag = ch.Diagram as DevExpress.XtraCharts.XYDiagram;
                    var axisX = diag.AxisX;
                    axisX.DateTimeScaleOptions.ScaleMode = DevExpress.XtraCharts.ScaleMode.Manual;
                    axisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Minute;
                    axisX.Label.ResolveOverlappingOptions.AllowRotate = false;
                    axisX.Label.ResolveOverlappingOptions.AllowStagger = false;
                    axisX.Label.ResolveOverlappingOptions.MinIndent = 1;
                    // Grid alignment and label pattern follow the chosen scale; each case sets its
                    // own minor tick handling.
                    switch (xInterval.Value)
                    {
                        case ReportIntervalEnum.AllData:
                        case ReportIntervalEnum.AllYears:
                            axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Year;
                            axisX.Label.TextPattern = "{A:yyyy}";
                            diag.AxisX.MinorCount = 11;
                            break;
                        case ReportIntervalEnum.Year:
                            axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Month;
                            axisX.Label.TextPattern = "{A:MMM}";
                            diag.AxisX.Tickmarks.MinorVisible = false;
                            axisX.DateTimeScaleOptions.GridSpacing = 1;
                            break;
                        case ReportIntervalEnum.Quarter:
                            axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Month;
                            axisX.Label.TextPattern = "{A:MMMM ddd HH:mm}";
                            diag.AxisX.Tickmarks.MinorVisible = false;
                            break;
                        case ReportIntervalEnum.Month:
                            axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Hour;
                            axisX.Label.TextPattern = "{A:dd}";
                            diag.AxisX.Tickmarks.MinorVisible = false;
                            axisX.DateTimeScaleOptions.GridSpacing = 24;
                            break;
                        case ReportIntervalEnum.Week:
                            {
                                axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Hour;
                                axisX.Label.TextPattern = "{A:dddd}";
                                axisX.DateTimeScaleOptions.GridSpacing = 24;
                                // One minor tick per window within a day, capped at 5. 60-minute
                                // windows give 23, which is capped to 5; 1440-minute windows give
                                // 0 and the minor ticks are hidden.
                                var minor = (1440 / avgInt) - 1;
                                if (minor == 0)
                                    diag.AxisX.Tickmarks.MinorVisible = false;
                                else
                                    diag.AxisX.MinorCount = minor > 5 ? 5 : minor;
                            }
                            break;
                        default:
                            {
                                axisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Hour;
                                axisX.DateTimeScaleOptions.GridSpacing = 2;
                                axisX.Label.TextPattern = "{A:HH}h";
                                // Minor ticks split the 2-hour grid into windows; 15-minute
                                // windows give 120 / 15 - 1 = 7. Longer windows hide them.
                                if (avgInt <= 60)
                                    diag.AxisX.MinorCount = (120 / avgInt) - 1;
                                else
                                    diag.AxisX.Tickmarks.MinorVisible = false;
                            }
                            break;
                    }
                    diag.AxisX.VisualRange.SideMarginsValue = 0;
                    // Fixes the visible axis to the snapped interval range, without side margins.
                    diag.AxisX.VisualRange.SetMinMaxValues(dFrom, dTo);

                    // Both limits are disabled, so the critical color spans the whole value axis.
                    // The narrower warning and OK strips are added after it.
                    var strip1 = new DevExpress.XtraCharts.Strip("Critical", 0, 100) { Color = minWarning_c };
                    strip1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    strip1.MaxLimit.Enabled = false;
                    strip1.MinLimit.Enabled = false;
                    diag.AxisY.Strips.Add(strip1);

                    // The band limits are divided by mul to match the plotted values.
                    var strip2 = new DevExpress.XtraCharts.Strip("Warning", minWarning/mul, maxWarning/mul) { Color = minOK_c };
                    strip2.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    diag.AxisY.Strips.Add(strip2);

                    var strip = new DevExpress.XtraCharts.Strip("OK", minOK/ mul, maxOK / mul) { Color = OK_c };
                    strip.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    diag.AxisY.Strips.Add(strip);

                    if (isNL)
                        panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, 290));

                    ch.Padding = new PaddingInfo { All = 0 };
                    ch.TopF = yy; ch.WidthF = 650; ch.HeightF = 290;
                    yy += ch.HeightF;
                    // The showZero setting decides whether the value axis must include zero.
                    diag.AxisY.WholeRange.AlwaysShowZeroLevel = showZero;
                    panel.Controls.Add(ch);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            /// <summary>
            /// Copies each element while keeping its class, and stamps the copies with the given
            /// interval end and channel index. clear only matters for floating entries.
            /// </summary>
            public static AverageProp[] CopyArray(AverageProp[] a, bool clear, DateTime intervalTime, int recID)
            {
                var n = a.Length;
                var result = new AverageProp[n];
                for (int i = 0; i < n; i++)
                {
                    if (a[i] is AveragePropFloating)
                        result[i] = new AveragePropFloating(a[i] as AveragePropFloating, clear) { IntervalTime = intervalTime, recID = recID };
                    else
                        result[i] = new AverageProp(a[i]) { IntervalTime = intervalTime, recID = recID };
                }
                return result;
            }
            /// <summary>
            /// Compare by Date and record index
            /// </summary>
            /// <param name="a"></param>
            /// <param name="b"></param>
            /// <returns></returns>
            public static int CompareAVGArraysDateRec(AverageProp[] a, AverageProp[] b)
            {
                // Only the first elements are compared; CopyArray gives every element of an array
                // the same IntervalTime and recID.
                var result = a[0].IntervalTime.CompareTo(b[0].IntervalTime);
                if (result == 0)
                    return a[0].recID.CompareTo(b[0].recID);
                return result;
            }
        }


        /// <summary>
        /// Rates a sliding average instead of fixed windows. Each window reports the rolling
        /// average with the largest magnitude seen while it was open.
        /// </summary>
        public class AveragePropFloating : AverageProp
        {
            public struct DateFloat
            {
                public DateTime time;
                public float val;
            }
            /// <summary>
            /// Stored negative, for example -9,000,000,000 ticks for 15 minutes, so AddTicks moves
            /// back by one window length.
            /// </summary>
            long interval;
            /// <summary>
            /// Samples still inside the sliding window, oldest first; sum is kept equal to the
            /// total of their values.
            /// </summary>
            List<DateFloat> data = new List<DateFloat>();
            /// <summary>
            /// Extremes of the rolling averages since the last Sum. float.MinValue in max means no
            /// average was computed.
            /// </summary>
            float max = float.MinValue;
            float min = float.MaxValue;
            public AveragePropFloating(Row r, long interval) : base(r)
            {
                this.interval = interval;
            }
            /// <summary>
            /// Carries the limits and scale over but starts new point lists, extremes and
            /// statistics. Without clear, the new object continues the same sample list and sum, so
            /// the rolling average runs across the boundary.
            /// </summary>
            public AveragePropFloating(AveragePropFloating avg, bool clear)
            {
                this.PropName = avg.PropName;
                this.prop = avg.prop;
                this.minOK = avg.minOK;
                this.maxOK = avg.maxOK;
                this.OKstr = avg.OKstr;
                this.minWarning = avg.minWarning;
                this.maxWarning = avg.maxWarning;
                X = new List<DateTime>();
                Y = new List<float>();
                data = avg.data;
                this.interval = avg.interval;
                this.max = float.MinValue;
                this.min = float.MaxValue;
                this.mul = avg.mul;
                unit = avg.unit;
                sum = avg.sum;
                if (clear)
                {
                    data = new List<DateFloat>();
                    sum = 0;
                }
            }


            /// <summary>
            /// Appends the sample, then drops samples at or before time minus the window from the
            /// front. With a 15-minute window and samples 10, 20, 30 and 40 at 10:00, 10:05, 10:10
            /// and 10:15, the last call removes 10:00 and gives an average of 30.
            /// </summary>
            public override void Add(QuadetorStructure row, DateTime time)
            {
                var v = (float)prop.GetValue(row);
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(v))
                    return;
                data.Add(new DateFloat { 
                    time = time,
                    val = v,
                });
                sum += v;
                var count = data.Count;
                var dt = time.AddTicks(interval);
                // The loop stops at the first sample inside the window; the new sample is never
                // dropped because its own time is inside the window.
                for (var i = 0; i < count; i++)
                {
                    var t = data[0];
                    if (t.time > dt)
                        break;
                    sum -= t.val;
                    data.RemoveAt(0);
                }
                var av = sum / data.Count;
                if (av > max)
                    max = av;
                if (av < min)
                    min = av;
            }
            /// <summary>
            /// Closes the window by rating the extreme rolling average rather than a plain mean;
            /// the point time is the window midpoint passed in.
            /// </summary>
            public override void Sum(DateTime time)
            {
                // No average was computed since the last close, so the sample window is emptied
                // and no point is added.
                if (max == float.MinValue)
                {
                    data.Clear();
                    sum = 0;
                    return;
                }
                // The extreme with the larger magnitude wins; with min -50 and max 30 the rated
                // value is -50.
                var avgSum = Math.Abs(min) > Math.Abs(max) ? min : max;
                max = float.MinValue;
                min = float.MaxValue;
                sum = 0;
                // The sum is rebuilt from the samples still held, so the next window continues the
                // same rolling average.
                foreach (var f in data)
                    sum += f.val;
                float d;
                if (avgSum >= this.minOK && avgSum <= this.maxOK)
                {
                    d = OKstr > avgSum ? OKstr - avgSum : avgSum - OKstr;
                    if (d > WorstOKD)
                    {
                        WorstOKD = d;
                        WorstOK = avgSum;
                    }
                }
                else
                if (avgSum > this.maxWarning)
                {
                    CriticalCnt++;
                    d = avgSum - this.maxWarning;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = avgSum;
                    }
                }
                else
                if (avgSum < this.minWarning)
                {
                    CriticalCnt++;
                    d = this.minWarning - avgSum;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = avgSum;
                    }
                }
                else
                {
                    WarningCnt++;
                    d = avgSum > this.maxOK ? avgSum - this.maxOK : this.minOK - avgSum;
                    if (d > WorstWarnD)
                    {
                        WorstWarnD = d;
                        WorstWarn = avgSum;
                    }
                }
                this.X.Add(time.ToLocalTime());
                this.Y.Add(avgSum);
            }
        }

        /// <summary>
        /// Tracks one demand quantity for the channel being read: the highest recorded maximum and
        /// its time within the current report interval, written into the shared per-interval table.
        /// </summary>
        private class DemandProp
        {

            /// <summary>
            /// Column index in every DateVal array, fixed by the order of the quantity settings.
            /// </summary>
            public int id;
            public int cnt;
            public string name;
            public string shName;//Short name
            public string nameTime;
            public PropertyDescEx prop;
            public PropertyDescEx propTime;
            /// <summary>
            /// Bounds of the current interval, treated as (start, end]. Both start at MaxValue so
            /// the first row always opens a new interval.
            /// </summary>
            public DateTime IntervalStart;
            public DateTime IntervalEnd;
            public DateTime TimeMax;
            public ReportInterval interval;
            public float ValMax;
            public double mul;
            public string unit;
            /// <summary>
            /// The array of the current interval in the shared table; the best value so far is
            /// written into it at index id when the interval closes.
            /// </summary>
            DateVal[] vals;
            public DateTime rFrom;

            /// <summary>
            /// The unit is trimmed for the header text. ValMax and TimeMax start at their defaults
            /// and are first written only into the array from setCount.
            /// </summary>
            public DemandProp(int id, ReportInterval interval,
                double mul, string unit, string shName,
                string name, string nameTime, DateTime rFrom)
            {
                this.id = id;
                this.name = name;
                this.nameTime = nameTime;
                this.interval = interval;
                this.mul = mul;
                this.unit = unit.Trim();
                this.shName = shName;
                this.IntervalStart = DateTime.MaxValue;
                this.IntervalEnd = DateTime.MaxValue;
                this.rFrom = rFrom;
            }

            /// <summary>
            /// Rows with a NaN or infinite value, or a time at or before rFrom, are ignored. A row
            /// inside the current interval only updates the maximum; any other row closes the
            /// interval and opens or resumes the one it belongs to.
            /// </summary>
            public void Add(object row, SortedDictionary<DateTime, DateVal[]> Data)
            {
                var t = (DateTime)propTime.GetValue(row);
                var d = (float)prop.GetValue(row);
                if (QUADETORConvert.IsNaNorInfinity(d))
                    return;
                if (t <= rFrom)
                    return;

                if (t > IntervalStart && t <= IntervalEnd)
                {
                    if (d > ValMax)
                    {
                        ValMax = d;
                        TimeMax = t;
                    }
                }
                else
                {
                    vals[id] = new DateVal(TimeMax, ValMax);
                    // Subtracting 1 ms makes a time exactly on a boundary belong to the interval
                    // that ends there; on an hour scale, 11:00:00 falls in 10:00 to 11:00. AllData
                    // uses MinValue as the single key, so every maximum shares one row.
                    IntervalStart = interval.Value == ReportIntervalEnum.AllData ? DateTime.MinValue: interval.GetStartOfInterval(t.AddMilliseconds(-1));
                    interval.AddInterval(IntervalStart, ref IntervalEnd);
                    // Another column may already have created this interval's array. Its stored
                    // value for this column, or negative infinity, is then the starting point.
                    if (Data.TryGetValue(IntervalStart, out vals))
                    {
                        TimeMax = vals[id].Time;
                        ValMax = vals[id].Value;
                        if (d > ValMax)
                        {
                            ValMax = d;
                            TimeMax = t;
                        }
                    }
                    else
                    {
                        // A new array starts every column at negative infinity with Time =
                        // MinValue, which the table renders as empty.
                        vals = new DateVal[cnt];
                        for (var i = 0; i < cnt; i++)
                            vals[i].Value = float.NegativeInfinity;
                        Data.Add(IntervalStart, vals);
                        TimeMax = t;
                        ValMax = d;
                    }
                }
            }
            /// <summary>
            /// Writes the last open maximum and resets both bounds, so the next row opens a new
            /// interval.
            /// </summary>
            public void Add(SortedDictionary<DateTime, DateVal[]> Data)
            {
                vals[id] = new DateVal(TimeMax, ValMax);
                IntervalStart = DateTime.MaxValue;
                IntervalEnd = DateTime.MaxValue;
            }

            /// <summary>
            /// Both the value and the time property must exist for the row type, or the column is
            /// left inactive for those rows.
            /// </summary>
            public bool Set(Type t)
            {
                prop = PropertyDescEx.GetByName2(name, t);
                propTime = PropertyDescEx.GetByName2(nameTime, t);
                return prop != null && propTime != null;
            }

            /// <summary>
            /// Must be called before any Add, so that new interval arrays have one slot per column.
            /// </summary>
            public void setCount(int cnt)
            {
                this.cnt = cnt;
                vals = new DateVal[cnt];
            }
        }

        /// <summary>
        /// Maximum value and its recorded time for one column and interval; the default Time of
        /// MinValue marks a missing value.
        /// </summary>
        private struct DateVal
        {
            public DateTime Time;
            public float Value;
            public DateVal(DateTime Time, float Value)
            {
                this.Time = Time;
                this.Value = Value;
            }
        }
    }
}
