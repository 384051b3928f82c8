/*
 * Draws a ZedGraph timeline showing, for each archive of a measurement record, where data exists
 * (green bars), where it is missing (blue), where power failures occur (red) and where discrete
 * records lie (red crosses). Each row is a set of curves whose points all share the Y value minus
 * the row number. That row number indexes TXTLabels, which the Y-axis formatter and cursor text
 * read back. CreateGraph and the CreateMultiRecord methods fill rows through AddArchLine, which
 * takes spans from the data store or from fetched rows. CreateSummaryGraph builds one temporary
 * graph per record, merges it in with AddGraph, and lets FinishSummaryGraph renumber the rows by
 * archive type. SetScale then fixes the visible time window, the highlight box and the optional
 * subdivision shading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net.Config;
using ENVIS.Model;
using ReportInterval = ENVIS.Model.ReportInterval;
using ReportIntervalEnum = ENVIS.Model.ReportIntervalEnum;

namespace QUADETOR.GUILib {
    /// <summary>
    /// WinForms chart control that lays out archive coverage as horizontal bars, one labelled row
    /// per archive or per record.
    /// </summary>
    public class ArchivesContentGraph : ZedGraphControl {
        protected static readonly log4net.ILog  log = log4net.LogManager.GetLogger(typeof(ArchivesContentGraph));

        /// <summary>
        /// These three colors also classify curves. FinishSummaryGraph sorts curves by comparing
        /// their color with these fields, so a curve drawn in any other color is removed there.
        /// </summary>
        public static Color cOK = Color.FromArgb(102, 201, 00);
        public static Color cEmpty = Color.FromArgb(70, 70, 255);
        public static Color cBad = Color.Red;

        /// <summary>
        /// When set, each row label gets a bracketed, shortened row count produced by
        /// GetNameWithCount.
        /// </summary>
        private bool _ShowCounts;
        public bool ShowCounts {
            get { return _ShowCounts; }
            set { _ShowCounts = value; }
        }

        /// <summary>
        /// True while no row label has been added, which is also when no row exists.
        /// </summary>
        public  bool isEmpty {
            get {
                return TXTLabels.Count == 0;
            }
        }

        /// <summary>
        /// Hides the highlight box. A later SetScale call makes it visible again.
        /// </summary>
        public void HideTimeBox() {
            timeBox.IsVisible = false;
        }

        /// <summary>
        /// Row source used by AddArchLine for archives that are not served from the store's
        /// interval queries. It is called with MaxRows 0 and Preview true, and the returned
        /// collection is disposed after use.
        /// </summary>
        public delegate ENVIS.Model.RowCollection  GetRows(ENVIS.Model.SmpMeasNameDB record, ENVIS.Model.ArchDescriptionDB arch, QUADETOR.Types.DateRange range, object session, int MaxRows, bool Preview, bool Last = false, bool AdjustRange = false);
        /// <summary>
        /// Used only when ShowCounts is on, the range is null, and the archive is continuous with
        /// number 0, so the label shows a full count instead of the fetched row count.
        /// </summary>
        public delegate int GetRowsCount(ENVIS.Model.SmpMeasNameDB record, ENVIS.Model.ArchDescriptionDB arch);

        /// <summary>
        /// Point list for one row. X holds OLE Automation (XL) dates, and every point's Y is the
        /// fixed row value in index. Within x, a NegativeInfinity or NaN entry is an invalid point
        /// that breaks the line between spans.
        /// </summary>
        public class PPArch : IPointList, ICloneable {
            public  List<double>  x;
            public int index;
            public SmpArchiveTypes arch;

            /// <summary>
            /// The list is kept by reference, so AddGraph and FinishSummaryGraph change a curve's
            /// points by editing x and index directly.
            /// </summary>
            public PPArch(List<double> x, int index, SmpArchiveTypes arch) {
                this.x = x;
                this.index = index;
                this.arch = arch;
            }

            /// <summary>
            /// The indexer parameter is the point position, while this.index is the row's Y value
            /// (for example -3 for the third row).
            /// </summary>
            public PointPair this[int index] { get { return new PointPair(x[index], this.index);  } }
            public int Count { get { return x.Count;  } }
            /// <summary>
            /// The copy gets its own x list, so appending to the copy does not change the source
            /// curve's points.
            /// </summary>
            public object Clone() {
                List<double> nx = new List<double>();
                nx.AddRange(x);
                return new PPArch(nx, index, arch);
            }
        }

        /// <summary>
        /// Sets up a date X axis and a linear Y axis with one major step per row. Titles and legend
        /// are hidden, fonts are fixed at 12 points, and only horizontal zoom and wheel zoom are
        /// enabled. The hidden highlight box is added as the only graph object.
        /// </summary>
        public ArchivesContentGraph() {
            InitializeComponent();

            GraphPane.XAxis.Type = AxisType.Date;
            GraphPane.YAxis.Type = AxisType.Linear;
            GraphPane.IsFontsScaled = false;
            GraphPane.XAxis.Scale.FontSpec.Size = 12;
            GraphPane.XAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Scale.FontSpec.Size = 12;

            GraphPane.Title.IsVisible = false;
            GraphPane.XAxis.Title.IsVisible = false;
            GraphPane.YAxis.Title.IsVisible = false;

            GraphPane.YAxis.Scale.MajorStep = 1;
            GraphPane.YAxis.MinorTic.IsAllTics = false;

            GraphPane.XAxis.MajorGrid.IsVisible = true;
            GraphPane.XAxis.MajorGrid.DashOn = 2;
            GraphPane.XAxis.MajorGrid.DashOff = 2;

            GraphPane.YAxis.MajorGrid.IsVisible = true;
            GraphPane.YAxis.MajorGrid.DashOn = 2;
            GraphPane.YAxis.MajorGrid.DashOff = 2;

            GraphPane.YAxis.Scale.Align = AlignP.Inside;

            GraphPane.DrawCurveFirst = true;
            GraphPane.Legend.IsVisible = false;

            IsShowHScrollBar = false;
            IsShowVScrollBar = false;
            IsAutoScrollRange = true;
            IsEnableWheelZoom = true;
            IsEnableVPan = false;
            IsEnableHZoom = true;
            IsEnableVZoom = false;

            // The Y formatter maps row values to label text. The X formatter rewrites only the
            // first date label.
            GraphPane.YAxis.ScaleFormatEvent += ZedGraphExtras.Format(YAxis_ScaleFormatEvent);
            GraphPane.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);

            // TimeFormat must be set before any X label is formatted, because
            // XAxis_ScaleFormatEvent uses it as the base pattern.
            SetTimeFormat();
            // The box starts at Y 2 and is 1000 units high, so it spans every row. Clipping keeps
            // it inside the chart area. SetScale supplies its X position and width.
            timeBox = new BoxObj(0, 2, 0, 1000, Color.FromArgb(160, 160, 160), Color.FromArgb(210, 210, 210)) { IsClippedToChartRect = true, ZOrder = ZOrder.A_InFront, IsVisible = false };
            GraphPane.GraphObjList.Add(timeBox);
        }

        /// <summary>
        /// Derives a compact date-time pattern from the current culture: weekday names are removed,
        /// full month names become abbreviations, and leading separators are trimmed. For example,
        /// "dddd, MMMM d, yyyy h:mm:ss tt" becomes ", MMM d, yyyy h:mm:ss tt", then loses the comma
        /// and the space to give "MMM d, yyyy h:mm:ss tt".
        /// </summary>
        private void SetTimeFormat() {
            try {
                string f = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                f = f.Replace("dddd", "").Replace("ddd", "").Replace("MMMM", "MMM");
                if (f.StartsWith(" "))
                    f = f.Substring(1);
                if (f.StartsWith(","))
                    f = f.Substring(1);
                if (f.StartsWith("."))
                    f = f.Substring(1);
                if (f.StartsWith(" "))
                    f = f.Substring(1);
                TimeFormat = f;
            }
            catch {
                // "F" is the standard full date-time pattern, used if reading the culture pattern
                // throws.
                TimeFormat = "F";
            }
        }

        /// <summary>
        /// For the first label of a date axis only, returns a full date built from TimeFormat, cut
        /// down to the precision of ZedGraph's current scale format. All other labels return null.
        /// </summary>
        private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore) {
            if (index == 0 && axis.Type == AxisType.Date) {
                ignore = true;
                try {
                    string oldScale = axis.Scale.Format;
                    string newFormat = TimeFormat;

                    // Parts are removed from the finest down. Fractional seconds are dropped
                    // unless the scale shows ".f". Seconds are dropped unless it shows ":s". Hours
                    // and minutes are dropped unless it shows "h:m" or "H:m".
                    if (!oldScale.Contains(".f")) {
                        newFormat = newFormat.Replace(".f", "").Replace("f", "");
                        if (!oldScale.Contains(":s")) {
                            newFormat = newFormat.Replace(":s", "").Replace(".s", "").Replace("s", "");
                            if (!oldScale.Contains("h:m") && newFormat.Contains("h"))
                                newFormat = newFormat.Replace(" h:m", "").Replace("h:m", "").Replace(" h.m", "").Replace("h.m", "").Replace("h", "").Replace("m", "");
                            else if (!oldScale.Contains("H:m") && newFormat.Contains("H"))
                                newFormat = newFormat.Replace(" H:m", "").Replace("H:m", "").Replace(" H.m", "").Replace("H.m", "").Replace("H", "").Replace("m", "");
                        }
                    }
                    // The AM/PM designator is dropped unless the scale format itself uses "t".
                    // Removing parts can leave doubled spaces, which the next step collapses.
                    if (!oldScale.Contains("t")) {
                        newFormat = newFormat.Replace("t", "");
                    }

                    newFormat = newFormat.Replace("  ", " ");
                    // If every part was removed, the unreduced TimeFormat is used.
                    if (newFormat == "")
                        newFormat = TimeFormat;

                    // Axis values are treated as UTC and shown in local time.
                    DateTime value = XDate.XLDateToDateTime(val);
                    value = value.ToLocalTime();
                    return value.ToString(newFormat);
                }
                catch {
                    DateTime value = XDate.XLDateToDateTime(val);
                    value = value.ToLocalTime();
                    return value.ToString(TimeFormat);
                }
            } else
                return null;
        }

        /// <summary>
        /// Row labels, where label n (1-based) belongs to the curves drawn at Y = -n. Every method
        /// that adds a row appends here first, then uses -TXTLabels.Count as the new curve's row
        /// value.
        /// </summary>
        private List<string> TXTLabels = new List<string>();
        private string TimeFormat = "F";

        /// <summary>
        /// Rebuilds the graph for one record with one row per archive in the record's archive list.
        /// A null archsTypes keeps every archive; otherwise only archives whose ArchNum equals one
        /// of the listed type values are kept. Empty archives get no row. The return value is a
        /// suggested pixel height, for example 3 rows give (3+1)*18+58 = 130.
        /// </summary>
        public int CreateGraph(SmpMeasNameDB record, List<SmpArchiveTypes> archsTypes, IDisposable session, DateRange range, UniDataStore uds, GetRows getRows, GetRowsCount getRowsCount) {
            GraphPane.CurveList.Clear();
            TXTLabels.Clear();

            // The graph has already been cleared at this point, so a null record or store leaves
            // it empty and returns 0.
            if (record == null || uds == null)
                return 0;

            foreach (ArchDescriptionDB dsc in ArchDescriptionDB.GetArchiveList(record.identifyDB)) {
                // The loop stops once the control has been disposed, for example when this runs on
                // a worker thread after the form closed.
                if (IsDisposed)
                    break;
                if (archsTypes != null) {
                    bool okFlag = true;
                    foreach (SmpArchiveTypes t in archsTypes) {
                        if ((byte)t == dsc.ArchNum) {
                            okFlag = false;
                            break;
                        }
                    }
                    if (okFlag)
                        continue;
                }

                AddArchLine(record, dsc, uds, range, session, getRows, getRowsCount, false, dsc.Name);
            }
            return (TXTLabels.Count + 1) * 18 + 58;
        }

        /// <summary>
        /// Adds one row for an archive and returns true when a row with curves was added.
        /// Continuous archives backed by UniArchiveBase take their spans from the store. All other
        /// archives use rows fetched through getRows. An archive with no data adds a label-only row
        /// only when showEmptyArchives is set, and then returns false.
        /// </summary>
        private bool AddArchLine(SmpMeasNameDB record, ArchDescriptionDB item, UniDataStore uds, DateRange range, IDisposable session, GetRows getRows, GetRowsCount getRowsCount, bool showEmptyArchives, string name) {
            if (item == null) {
                if (showEmptyArchives)
                    TXTLabels.Add(_ShowCounts ? GetNameWithCount(name, 0) : name);
                return false;
            }

            if (item.isContinuous() && typeof(ENVIS.Model.UniArchiveBase).IsAssignableFrom(item.archType)){
                // For archive numbers 11, 15 and 17, the store returns the data intervals
                // themselves, and they are drawn as green spans.
                if (item.ArchNum == 11 || item.ArchNum == 17 || item.ArchNum == 15) {
                    List<DateRange> intervals = uds.getIntervals(session as DevExpress.Xpo.Session, item.ArchNum, record, range);
                    if (intervals.Count == 0) {
                        if (showEmptyArchives)
                            TXTLabels.Add(_ShowCounts ? GetNameWithCount(name, 0) : name);
                        return false;
                    }
                    if (_ShowCounts) {
                        uint cnt = uds.GetRowsCount(record, item.ArchNum, session as DevExpress.Xpo.Session);
                        TXTLabels.Add(GetNameWithCount(name, cnt));
                    } else
                        TXTLabels.Add(name);

                    AddOKCurve(intervals, -TXTLabels.Count, (SmpArchiveTypes)item.ArchNum);
                    return true;
                } else {
                    // The store returns gaps, and the green span is the requested range trimmed by
                    // gaps that touch its edges. For example, with range 00:00–24:00 and gaps
                    // 00:00–02:00, 10:00–11:00 and 20:00–24:00, the span becomes 02:00–20:00 and
                    // only the 10:00–11:00 gap is drawn in blue.
                    List<DateRange> empty = uds.getEmptyIntervals(session as DevExpress.Xpo.Session, item.ArchNum, record, range);

                    // A null range means unbounded, so edge trimming compares against
                    // DateTime.MinValue and DateTime.MaxValue.
                    DateTime rMin = range == null ? DateTime.MinValue : range.DateMin;
                    DateTime rMax = range == null ? DateTime.MaxValue : range.DateMax;

                    DateRange archInt = new DateRange(rMin, rMax);
                    if ((empty.Count > 0) && (empty[0].DateMin == rMin)) {
                        // A single gap covering the whole range means the archive has no data in
                        // it.
                        if ((empty.Count == 1) && (empty[0].DateMax == rMax)) {
                            if (showEmptyArchives)
                                TXTLabels.Add(_ShowCounts ? GetNameWithCount(name, 0) : name);
                            return false;
                        } else {
                            //first empty entire range
                            archInt.DateMin = empty[0].DateMax;
                            empty.RemoveAt(0);
                        }
                    }
                    int sx = empty.Count - 1;
                    if ((sx >= 0) && (empty[sx].DateMax == rMax)) {
                        //last empty entire range
                        archInt.DateMax = empty[sx].DateMin;
                        empty.RemoveAt(sx);
                    }

                    if (_ShowCounts) {
                        uint cnt = uds.GetRowsCount(record, item.ArchNum, session as DevExpress.Xpo.Session);
                        TXTLabels.Add(GetNameWithCount(name, cnt));
                    } else
                        TXTLabels.Add(name);
                    AddCCurve(archInt, null, empty, -TXTLabels.Count, (SmpArchiveTypes)item.ArchNum);
                    return true;
                }
            } else {
                // The row collection is disposed when the block ends, including after a logged
                // exception.
                using (ENVIS.Model.RowCollection rc = getRows(record, item, range, session, 0, true)) {
                    try {
                        if (rc.Count > 0) {
                            if (_ShowCounts) {
                                int cnt = rc.Count;
                                // For continuous archive 0 with no range, the count comes from
                                // getRowsCount instead of the fetched rows.
                                if (item.isContinuous() && item.ArchNum == 0 && range == null) {
                                    cnt = getRowsCount(record, item);
                                }
                                TXTLabels.Add(GetNameWithCount(name, (uint)cnt));
                            } else
                                TXTLabels.Add(name);

                            // Continuous archives are drawn as spans and gaps computed by
                            // GetEmpty. Other archives are drawn as crosses at each record's time.
                            if (item.isContinuous())
                                AddCCurve(rc, range, -TXTLabels.Count, (SmpArchiveTypes)item.ArchNum);
                            else
                                AddXCurve(rc, range, -TXTLabels.Count, (SmpArchiveTypes)item.ArchNum);
                            return true;
                        } else {
                            if (showEmptyArchives)
                                TXTLabels.Add(_ShowCounts ? GetNameWithCount(name, 0) : name);
                            return false;
                        }
                    } catch (Exception e) {
                        log.Error(e);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds one row per archive type across all records. Each record's graph is built in a
        /// temporary control with the same ShowCounts setting and merged in with AddGraph, so
        /// matching archives of different records share a row. The row labels come from
        /// FinishSummaryGraph, not from the temporary graphs.
        /// </summary>
        public void CreateSummaryGraph(List<SmpMeasNameDB> records, List<SmpArchiveTypes> archsTypes, IDisposable session, DateRange range, bool AutoHeight, UniDataStore uds, GetRows getRows, GetRowsCount getRowsCount) {
            GraphPane.CurveList.Clear();
            TXTLabels.Clear();

            ArchivesContentGraph tg = new ArchivesContentGraph() { _ShowCounts=ShowCounts };

            foreach (SmpMeasNameDB r in records) {
                tg.CreateGraph(r, archsTypes, session, range, uds, getRows, getRowsCount);
                if (IsDisposed)
                    break;
                AddGraph(tg);
            }

            if (IsDisposed)
                return;

            FinishSummaryGraph(AutoHeight);
            // Axis recalculation and repaint must run on the UI thread, so a call from another
            // thread is marshalled with Invoke.
            if (InvokeRequired)
                Invoke(new MethodInvoker(AxisChangeRefresh));
            else
                AxisChangeRefresh();

        }

        /// <summary>
        /// Recalculates axis scales and repaints, unless the control has been disposed in the
        /// meantime.
        /// </summary>
        private void AxisChangeRefresh() {
            if (IsDisposed)
                return;
            AxisChange();
            Refresh();
        }

        /// <summary>
        /// Adds one row per record for a single archive type, labelled with the record's 1-based
        /// position. Existing curves and labels are not cleared, so new rows are appended to any
        /// already present. The control's Height is set from the final row count.
        /// </summary>
        public void CreateMultiRecordArchiveGraph(List<SmpMeasNameDB> records, SmpArchiveTypes arch, IDisposable session, DateRange range, UniDataStore uds, GetRows getRows, GetRowsCount getRowsCount, bool showEmptyArchives) {
            DateRange crange = null;
            if(range != null) {
                // Data is fetched for the range widened by one eighth of its length on each side,
                // matching the margin SetScale shows. For example, an 8-hour range is fetched from
                // 1 hour before to 1 hour after.
                double dist = (range.DateMax - range.DateMin).TotalSeconds;
                crange = new DateRange(range.DateMin.AddSeconds(-dist / 8), range.DateMax.AddSeconds(dist / 8));
            }

            byte archNum = (byte)arch;
            int cnt = records.Count;
            for (int i = 0; i < cnt; i++) {
                SmpMeasNameDB record = records[i];
                ArchDescriptionDB archInterval = ArchDescriptionDB.CreateArchiveDescription(archNum, record.identifyDB);

                AddArchLine(record, archInterval, uds, crange, session, getRows, getRowsCount, showEmptyArchives, (i + 1).ToString());
            }

            Height = (TXTLabels.Count + 1) * 18 + 58;
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// Like CreateMultiRecordArchiveGraph, but for several archive types. Rows are grouped by
        /// archive type, with all records under each type, and each is labelled with the archive's
        /// short name, the record position and a dot.
        /// </summary>
        public void CreateMultiRecordGraph(List<SmpMeasNameDB> records, List<SmpArchiveTypes> archsTypes, IDisposable session, DateRange range, UniDataStore uds, GetRows getRows, GetRowsCount getRowsCount, bool showEmptyArchives) {
            DateRange crange = null;
            if (range != null) {
                double dist = (range.DateMax - range.DateMin).TotalSeconds;
                crange = new DateRange(range.DateMin.AddSeconds(-dist / 8), range.DateMax.AddSeconds(dist / 8));
            }

            int iCnt = records.Count;
            foreach (SmpArchiveTypes archType in archsTypes) {
                byte archNum = (byte)archType;
                for (int iR = 0; iR < iCnt; iR++) {
                    SmpMeasNameDB record = records[iR];
                    ArchDescriptionDB archInterval = ArchDescriptionDB.CreateArchiveDescription(archNum, record.identifyDB);

                    AddArchLine(record, archInterval, uds, crange, session, getRows, getRowsCount, showEmptyArchives, ArchDescriptionDB.GetShortName(archNum) + " " + (iR + 1).ToString() + ".");
                }
            }

            Height = (TXTLabels.Count + 1) * 18 + 58;
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// Shows from..to with a margin of one eighth of the span on each side, and places the
        /// highlight box exactly over from..to. It then sets the Y range so that rows -1..-N sit
        /// centred between -0.5 and -N-0.5, for example -3.5..-0.5 for three rows.
        /// </summary>
        public void SetScale(DateTime from, DateTime to, ReportInterval subinterval) {
            double tf = XDate.DateTimeToXLDate(from);
            double tt = XDate.DateTimeToXLDate(to);
            double dx = tt - tf;
            double fx = tf - (dx / 8), tx = tt + (dx / 8);

            GraphPane.XAxis.Scale.Min = fx;
            GraphPane.XAxis.Scale.Max = tx;

            timeBox.IsVisible = true;
            timeBox.Location.X = tf;
            timeBox.Location.Width = tt - tf;

            // With no subdivision, or a whole, total or all-data interval, the graph objects are
            // reduced to the highlight box alone, removing any earlier subdivision boxes.
            if(subinterval == null || subinterval.Value == ReportIntervalEnum.Whole || subinterval.Value == ReportIntervalEnum.Total || subinterval.Value == ReportIntervalEnum.AllData) {
                if (GraphPane.GraphObjList.Count != 1 || GraphPane.GraphObjList[0] != timeBox) {
                    GraphPane.GraphObjList.Clear();
                    GraphPane.GraphObjList.Add(timeBox);
                }
            } else {
                // AddSubDivs reads its time window back from timeBox, so the box must be
                // positioned first, as it is above.
                AddSubDivs(subinterval);
            }

            GraphPane.YAxis.Scale.Max = -0.5;
            GraphPane.YAxis.Scale.Min = -TXTLabels.Count - 0.5;

            AxisChange();
            Invalidate();
        }

        public void SetScale(DateTime from, DateTime to) {
            SetScale(from, to, null);
        }
       
        /// <summary>
        /// Replaces the graph objects with gray boxes on every other subinterval inside the
        /// highlight box, then re-adds the box on top. When there would be 1000 or more
        /// subintervals, nothing is drawn and the method returns false before timeBox is re-added.
        /// </summary>
        private bool AddSubDivs(ReportInterval subinterval) {
            // The box stores UTC XL dates. Subinterval boundaries are computed in local time and
            // converted back to UTC for drawing.
            DateTime tf = XDate.XLDateToDateTime(timeBox.Location.X1).ToLocalTime();
            DateTime tt = XDate.XLDateToDateTime(timeBox.Location.X2).ToLocalTime();
            GraphPane.GraphObjList.Clear();
            long minCnt = (long)((tt - tf).TotalMinutes);
            int subDiv = 0;
            // subDiv is the subinterval length in minutes, with a month taken as 30 days, a
            // quarter as 90 days and a year as 365 days. The result is used only to count
            // subdivisions against the 1000 limit.
            switch (subinterval.Value) {
                case ReportIntervalEnum.Hour:
                    subDiv = 1 * 60;
                    break;
                case ReportIntervalEnum.Day:
                    subDiv = 1 * 60 * 24;
                    break;
                case ReportIntervalEnum.Week:
                    subDiv = 1 * 60 * 24 * 7;
                    break;
                case ReportIntervalEnum.Month:
                    subDiv = 1 * 60 * 24 * 30;
                    break;
                case ReportIntervalEnum.Quarter:
                    subDiv = 1 * 60 * 24 * 30 * 3;
                    break;
                case ReportIntervalEnum.Year:
                    subDiv = 1 * 60 * 24 * 365;
                    break;
                case ReportIntervalEnum.Minute5:
                    subDiv = 1 * 5 * 3;
                    break;
            }
            // For example, a Day subinterval over 10 days gives 14400 / 1440 = 10 subdivisions,
            // which is below the limit, so boxes are drawn.
            if (minCnt / subDiv < 1000) {
                 Color dc1 = Color.FromArgb(180, 180, 180);
                 Color dc2 = Color.FromArgb(180, 180, 180);

                BoxObj lastBobj = null;
                GraphObjList Gobj = GraphPane.GraphObjList;
                // Starts at the beginning of the interval that contains tf and skips it. Each loop
                // pass shades one interval and then skips the next, which gives alternating
                // stripes.
                DateTime t = subinterval.GetStartOfInterval(tf.ToLocalTime());
                subinterval.AddInterval(t, ref t);
                while (t < tt) {
                    double fx = XDate.DateTimeToXLDate(t.ToUniversalTime());
                    subinterval.AddInterval(t, ref t);
                    double tx = XDate.DateTimeToXLDate(t.ToUniversalTime());

                    lastBobj = new BoxObj(fx, 2, tx - fx, 1000, dc1, dc2) { ZOrder = ZOrder.A_InFront, IsClippedToChartRect=true };
                    lastBobj.Border.IsVisible = false;
                    Gobj.Add(lastBobj);

                    subinterval.AddInterval(t, ref t);
                }
                // The last stripe is cut off at the right edge of the highlight box.
                if(lastBobj != null && lastBobj.Location.X2 > timeBox.Location.X2) {
                    lastBobj.Location.Width = timeBox.Location.X2 - lastBobj.Location.X1;
                }
            } else
                return false;
            GraphPane.GraphObjList.Add(timeBox);

            return true;
        }

        /// <summary>
        /// Appends a count in brackets, shortened with k or M. For example, 999 gives "[999]", 1234
        /// gives "[1.2k]", 56789 gives "[57k]", 2500000 gives "[2.5M]" and 12345678 gives "[12M]".
        /// Decimals use the current culture.
        /// </summary>
        private string GetNameWithCount(string name, uint cnt) {
            string s = null;
            if (cnt < 1000)
                s = cnt.ToString();
            else if (cnt < 10000)
                s = (cnt / 1000f).ToString("0.0") + "k";
            else if (cnt < 1000000)
                s = (cnt / 1000f).ToString("0") + "k";
            else if (cnt < 10000000)
                s = (cnt / 1000000f).ToString("0.0") + "M";
            else
                s = (cnt / 1000000f).ToString("0") + "M";

            return name + " [" + s + "]";
        }

        /// <summary>
        /// Scans the rows in order and returns the gaps between consecutive records. It also
        /// outputs the covered span, from one record period before the first dated record to the
        /// end of the last, and the power-fail spans. Record periods are in units of 100 ms, and a
        /// period of int.MaxValue counts as 100 ms. The collection is disposed at the end.
        /// </summary>
        private List<DateRange> GetEmpty(RowCollection rc, out DateRange recInterval, out List<DateRange> PowerFail) {
            recInterval = null;
            List<DateRange> toRet = new List<DateRange>();
            PowerFail = new List<DateRange>();

            DateRange lR = null;
            DateTime last = DateTime.MinValue;
            DateTime curr;
            int lastPeriod = 0;
            int currPeriod = 0;
            QuadetorStructure lastKmbs = null;
            float fPer;
            float lastDist = float.MaxValue;
            // Rows without a date range are skipped until the first dated row, which starts the
            // scan. If no row has a date, recInterval stays null and AddCCurve draws nothing.
            using (System.Collections.Generic.IEnumerator<QuadetorStructure> e = rc.GetEnumerator()) {
                while (e.MoveNext()) {
                    lastKmbs = e.Current;
                    lR = lastKmbs.GetDateRange();
                    if (lR != null)
                        break;
                }
                if (lR != null) {
                    lastPeriod = lastKmbs.GetRecordPeriod();
                    fPer = (lastPeriod == int.MaxValue ? (-100) : (-lastPeriod * 100));
                    curr = lR.DateMin.AddMilliseconds(fPer);
                    last = lR.DateMax;
                    recInterval = new DateRange();
                    recInterval.DateMin = curr;
                    // A power-failure record is shown in red over the one period that ends at its
                    // start time.
                    if (lastKmbs.IsPowerFail())
                        PowerFail.Add(new DateRange(curr, lR.DateMin));
                    while (e.MoveNext()) {
                        QuadetorStructure kmbs = e.Current;
                        currPeriod = kmbs.GetRecordPeriod();
                        lR = kmbs.GetDateRange();
                        if (lR != null) {
                            fPer = (currPeriod == int.MaxValue ? (-100) : (-currPeriod * 100));
                            curr = lR.DateMin.AddMilliseconds(fPer);
                            if (kmbs.IsPowerFail()) {
                                PowerFail.Add(new DateRange(curr, lR.DateMin));
                            }
                            float ms = (float)(lR.DateMin - last).TotalMilliseconds;
                            // A gap from the previous end to the current start minus one period is
                            // recorded in three cases: the period changes, the distance in 100 ms
                            // units exceeds half the last period plus 2, or the raw spacing is
                            // more than ten times the last remembered spacing. For example, with
                            // period 10 (1 s), a previous end at 12:00:00 and a next start at
                            // 12:00:05, the distance is 40 > 7, so the gap 12:00:00–12:00:04 is
                            // recorded.
                            if (currPeriod != lastPeriod || (((curr - last).TotalMilliseconds / 100) > ((lastPeriod * 0.5f) + 2)) || (ms * (1f / 10) > lastDist)) {
                                toRet.Add(new DateRange(last, curr));
                                lastDist = float.MaxValue;
                            } else if (ms > 150)
                                lastDist = ms;
                            last = lR.DateMax;
                            lastPeriod = currPeriod;
                        }
                    }
                    recInterval.DateMax = last;
                }
            }
            rc.Dispose();
            return toRet;
        }

        /// <summary>
        /// Builds spans from the rows with GetEmpty and draws them. The range argument is not used
        /// in this overload.
        /// </summary>
        private void AddCCurve(RowCollection rc, DateRange range, int index, SmpArchiveTypes arch) {
            DateRange archInt = null;
            List<DateRange> PF;

            var empty = GetEmpty(rc, out archInt, out PF);
            AddCCurve(archInt, PF, empty, index, arch);
        }

        /// <summary>
        /// Draws up to three curves on one row: red power-fail spans if there are any, blue gaps,
        /// and a green bar for the whole covered span. ZedGraph draws the first curve in the list
        /// on top, so this order keeps red and blue visible over green.
        /// </summary>
        private void AddCCurve(DateRange archInt, List<DateRange> PF, List<DateRange> empty, int index, SmpArchiveTypes arch) {
            if (archInt == null)
                return;
            if (empty == null)
                return;
            List<double> x = new List<double>();
            // Each span contributes a start point, an end point and a NegativeInfinity separator,
            // so the line is drawn only within each span.
            if ((PF != null) && (PF.Count > 0)) {
                foreach (DateRange r in PF) {
                    x.Add(XDate.DateTimeToXLDate(r.DateMin));
                    x.Add(XDate.DateTimeToXLDate(r.DateMax));
                    x.Add(double.NegativeInfinity);
                }
                LineItem li_2 = GraphPane.AddCurve("C", new PPArch(x, index, arch), cBad, SymbolType.HDash);
                li_2.Symbol.Size = 8;
                li_2.Line.Width = 10;
            }

            x = new List<double>();
            foreach (DateRange r in empty) {
                x.Add(XDate.DateTimeToXLDate(r.DateMin));
                x.Add(XDate.DateTimeToXLDate(r.DateMax));
                x.Add(double.NegativeInfinity);
            }
            LineItem li = GraphPane.AddCurve("C", new PPArch(x, index, arch), cEmpty, SymbolType.HDash);
            li.Symbol.Size = 10;
            li.Line.IsVisible = true;
            li.Line.Width = 10;
            li.Line.IsOptimizedDraw = false;

            x = new List<double>();
            x.Add(XDate.DateTimeToXLDate(archInt.DateMin));
            x.Add(XDate.DateTimeToXLDate(archInt.DateMax));
            LineItem li2 = GraphPane.AddCurve("C", new PPArch(x, index, arch), cOK, SymbolType.HDash);
            li2.Line.IsOptimizedDraw = false;
            li2.Symbol.Size = 8;
            li2.Line.IsVisible = true;
            li2.Line.Width = 10;
        }

        /// <summary>
        /// Draws each given interval as a separate green bar on one row, with no blue gaps. A null
        /// list draws nothing.
        /// </summary>
        private void AddOKCurve(List<DateRange> dr, int index, SmpArchiveTypes arch) {
            if (dr == null)
                return;

            List<double> x = new List<double>();
            foreach (DateRange r in dr) {
                x.Add(XDate.DateTimeToXLDate(r.DateMin));
                x.Add(XDate.DateTimeToXLDate(r.DateMax));
                x.Add(double.NegativeInfinity);
            }
            LineItem li = GraphPane.AddCurve("C", new PPArch(x, index, arch), cOK, SymbolType.HDash);
            li.Symbol.Size = 10;
            li.Symbol.Border.Width = 2;
            li.Line.IsVisible = true;
            li.Line.Width = 10;
            li.Line.IsOptimizedDraw = false;
        }

        /// <summary>
        /// Draws one cross at each record's start and another at its end when that differs from the
        /// start, with no connecting line. With a range, points outside it are left out.
        /// </summary>
        private void AddXCurve(RowCollection rc, DateRange range, int index, SmpArchiveTypes arch) {
            DateRange recInterval;
            List<double> x = new List<double>();
            if (range == null) {
                foreach (QuadetorStructure record in rc) {
                    recInterval = record.GetDateRange();
                    if (recInterval != null) {
                        x.Add(XDate.DateTimeToXLDate(recInterval.DateMin));
                        if (recInterval.DateMin != recInterval.DateMax)
                            x.Add(XDate.DateTimeToXLDate(recInterval.DateMax));
                    }
                }
            } else {
                foreach (QuadetorStructure record in rc) {
                    recInterval = record.GetDateRange();
                    if (recInterval != null) {
                        DateTime f = recInterval.DateMin;
                        DateTime t = recInterval.DateMax;
                        if (range.inRange(f))
                            x.Add(XDate.DateTimeToXLDate(f));
                        if (f != t && range.inRange(t))
                            x.Add(XDate.DateTimeToXLDate(t));
                    }
                }
            }
            // Color.Red equals cBad, so FinishSummaryGraph sorts these crosses with the power-fail
            // curves.
            LineItem li = GraphPane.AddCurve("X", new PPArch(x, index, arch), Color.Red, SymbolType.XCross);
            li.Line.IsVisible = false;
        }

        /// <summary>
        /// Maps a Y tick value back to its row label. For example, -2 gives TXTLabels[1].
        /// Non-integer ticks and values outside 1..Count give an empty string.
        /// </summary>
        private string YAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore) {
            val *= -1;
            int iX = (int)val;
            if ((val - iX) > 0.0000001)
                return "";
            if (iX > TXTLabels.Count || iX < 1) {
                return "";
            }
            return TXTLabels[iX - 1];
        }
        /// <summary>
        /// Same mapping as the Y-axis formatter, for callers outside the control.
        /// </summary>
        public string GetYText(double val) {
            val *= -1;
            int iX = (int)val;
            if ((val - iX) > 0.0000001)
                return "";

            if (iX > TXTLabels.Count || iX < 1) {
                return "";
            }
            return TXTLabels[iX - 1];
        }
        /// <summary>
        /// Builds the cursor tooltip: the local time under the mouse in the full "F" pattern,
        /// followed by the nearest row's label.
        /// </summary>
        private string ArchivesContentGraph_CursorValueEvent(ZedGraphControl sender, GraphPane pane, Point mousePt) {
            if (TXTLabels.Count <= 0)
                return null;
            double dX, dY;
            GraphPane.ReverseTransform(mousePt, out dX, out dY);
            DateTime x = XDate.XLDateToDateTime(dX);
            string xs = x.ToLocalTime().ToString("F");
            string ys = null;

            // Rounds to the nearest row and clamps to 1..Count. For example, Y = -2.3 gives
            // (int)2.8 = 2, which is the second row.
            int labelNumber = (int)(0.5 - dY);
            if (labelNumber > TXTLabels.Count)
                labelNumber = TXTLabels.Count;
            else if (labelNumber < 1)
                labelNumber = 1;

            ys = TXTLabels[labelNumber - 1];
            if (!string.IsNullOrEmpty(ys))
                return xs + " " + ys;
            else
                return xs;
        }

        /// <summary>
        /// Highlight box over the requested time range. It is added to the graph objects in the
        /// constructor and again by SetScale and AddSubDivs.
        /// </summary>
        BoxObj timeBox;

        /// <summary>
        /// Merges another graph's curves into this one. A curve of the same archive type and color
        /// as an existing one has its points appended to that curve after a NaN separator, so they
        /// take the existing curve's row. Otherwise the curve is added as a copy and keeps its own
        /// row value until FinishSummaryGraph renumbers it.
        /// </summary>
        public void AddGraph(ArchivesContentGraph graf) {
            CurveList cl = GraphPane.CurveList;
            foreach (CurveItem toadd in graf.GraphPane.CurveList) {
                if (toadd.Points is PPArch) {
                    PPArch newPoints = toadd.Points as PPArch;
                    SmpArchiveTypes atype = newPoints.arch;
                    bool done = true;
                    foreach (CurveItem ep in cl) {
                        if (ep.Points is PPArch) {
                            PPArch existingPoints = ep.Points as PPArch;
                            if (atype == existingPoints.arch && ep.Color == toadd.Color) {
                                done = false;
                                existingPoints.x.Add(double.NaN);
                                existingPoints.x.AddRange(newPoints.x);
                                break;
                            }
                        }
                    }
                    if (done)
                        cl.Add(new LineItem(toadd as LineItem));
                }
            }
        }

        /// <summary>
        /// Assigns rows in the fixed archive order below. Each type that has at least one curve
        /// gets the next row (-1, -2, …) and a label from ArchDescriptionDB.GetName. The curves are
        /// then regrouped by color so that red is drawn over blue over green. Curves of any other
        /// color are not put back. When AutoHeight is set, the control's height is fitted to the
        /// row count.
        /// </summary>
        public void FinishSummaryGraph(bool AutoHeight) {
            SmpArchiveTypes[] archTypes = new SmpArchiveTypes[] {
                SmpArchiveTypes.Main, SmpArchiveTypes.Events, SmpArchiveTypes.Rms4sec, SmpArchiveTypes.RmsTrend, SmpArchiveTypes.Wave,SmpArchiveTypes.Spectr,
                SmpArchiveTypes.RmsTrendFreq, SmpArchiveTypes.RmsTrendShape, SmpArchiveTypes.MainFreq, SmpArchiveTypes.MainShape, SmpArchiveTypes.FlickRT, SmpArchiveTypes.Flick2T,
                SmpArchiveTypes.HarmSum, SmpArchiveTypes.HarmTD, SmpArchiveTypes.Sag, SmpArchiveTypes.SegmetSMP , SmpArchiveTypes.U4t
            };

            CurveList cl = GraphPane.CurveList;

            TXTLabels = new List<string>();

            bool add;
            int curs = -1;
            foreach (SmpArchiveTypes sat in archTypes) {
                add = false;
                foreach (CurveItem ep in cl) {
                    if (ep.Points is PPArch) {
                        PPArch alxx = ep.Points as PPArch;
                        if (alxx.arch == sat) {
                            alxx.index = curs;
                            add = true;
                        }
                    }
                }
                if (add) {
                    curs--;
                    TXTLabels.Add(ArchDescriptionDB.GetName((byte)sat));
                }
            }
            List<CurveItem> bad = new List<CurveItem>();
            List<CurveItem> emp = new List<CurveItem>();
            List<CurveItem> ok = new List<CurveItem>();
            foreach (CurveItem ep in cl) {
                if (ep.Color == cOK)
                    ok.Add(ep);
                else if (ep.Color == cEmpty)
                    emp.Add(ep);
                else if (ep.Color == cBad)
                    bad.Add(ep);
            }
            cl.Clear();
            cl.AddRange(bad);
            cl.AddRange(emp);
            cl.AddRange(ok);

            if (AutoHeight)
                Height = (TXTLabels.Count + 1) * 18 + 58;
        }

        /// <summary>
        /// Resets the Y step to 1 on every paint, so each row keeps its own tick and label.
        /// </summary>
        private void ArchivesContentGraph_Paint(object sender, PaintEventArgs e) {
            GraphPane.YAxis.Scale.MajorStep = 1;
        }

        /// <summary>
        /// Adds a row with a single bar of the given color over range. The default count,
        /// uint.MaxValue, means no count is shown in the label.
        /// </summary>
        public void AddCurve(string name, SmpArchiveTypes arch, DateRange range, Color c, uint count = uint.MaxValue) {
            TXTLabels.Add(count != uint.MaxValue ? GetNameWithCount(name, count) : name);
            List<double> x = new List<double>();
            x.Add(XDate.DateTimeToXLDate(range.DateMin));
            x.Add(XDate.DateTimeToXLDate(range.DateMax));
            LineItem li = GraphPane.AddCurve("C", new PPArch(x, -TXTLabels.Count, arch), c, SymbolType.HDash);
            li.Line.IsOptimizedDraw = false;
            li.Symbol.Size = 8;
            li.Line.IsVisible = true;
            li.Line.Width = 10;
        }

        /// <summary>
        /// Rebuilds the graph with one row per given archive and green bars for its ranges. An
        /// archive with an empty list still gets a label-only row.
        /// </summary>
        public void DrawLines(List<TupleC<EArchiveType, List<DateRange>>> archs) {
            GraphPane.CurveList.Clear();
            TXTLabels.Clear();
            foreach (var a in archs) {
                string name = ArchiveDescription.GetArchiveName(a.Item1);
                var ranges = a.Item2;

                SmpArchiveTypes arch = ArchiveDescription.ToSmpArchiveTypes(a.Item1);

                TXTLabels.Add(name);
                if (ranges.Count != 0)
                    AddOKCurve(ranges, -TXTLabels.Count, arch);
            }

            if (IsDisposed)
                return;
            // As in CreateSummaryGraph, the axis update and repaint are marshalled to the UI
            // thread when needed.
            if (InvokeRequired)
                Invoke(new MethodInvoker(AxisChangeRefresh));
            else
                AxisChangeRefresh();
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Disposes designer components, then the ZedGraph control itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Turns on cursor value tooltips and hooks the paint and cursor handlers that the row
        /// mapping depends on.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            IsShowCursorValues = true;
            this.Name = "ArchivesContentGraph";
            this.Size = new System.Drawing.Size(783, 175);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ArchivesContentGraph_Paint);
            this.CursorValueEvent += new ZedGraphControl.CursorValueHandler(this.ArchivesContentGraph_CursorValueEvent);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
