/*
 * Formats the values of chart points under the cursors, draws them as labels beside the curves,
 * refreshes the time range from the data source and stores the chart state with new comments.
 * GetCursorValues resets each curve's CursorPos and fills it through FindPointPos.
 * DrawCursorValues later reads CursorPos when the master pane has drawn, so GetCursorValues must
 * run first for the labels to be current. The label text comes from GetPointValue, and DrawList
 * stacks the labels. SetTicket takes the cursor span from grdata.KurzorPos and a ToBytes snapshot
 * built from grInfo, the panes, the axes and the cursors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ZedGraph;

using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.GUILib;

using ENVIS.DAL;
using ENVIS.Model;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.Xpo;
using System.Diagnostics;
using ENVIS.Model.Interfaces;
using QUADETOR.Structures.SMP;
using Resources;
using DevExpress.Utils.Menu;

namespace ENVIS.Facade
{
    public partial class GrafN : XtraUserControl
    {
        /// <summary>
        /// Builds the label for point iPt of a curve. Curves tagged with CurveData get "userName =
        /// value", with a unit prefix and a format picked by collection, unit and point-list type;
        /// other curves return the point's Tag string. Any exception gives null.
        /// </summary>
        private string GetPointValue(CurveItem curve, int iPt, bool detail)
        {
            try
            {
                if (curve.Tag is CurveData)
                {
                    // Digits is the shared decimal count. For Hz it is raised to 4 when lower, so
                    // Digits 2 gives 4 places for a frequency.
                    int Digits = QUADETOR.GUILib.GridFunctions.Digits;
                    CurveData cd = curve.Tag as CurveData;
                    string ValueUnit = cd.jednotka;

                    // ViewType 2 curves show percentages, so the stored unit is replaced for
                    // display.
                    if (cd.ViewType == 2)
                        ValueUnit = "%";

                    // GetPrefixUnit sets pref by ref to the multiplier matching the returned unit
                    // prefix, so y * pref is the scaled number shown beside that prefix.
                    float pref = 1;

                    // Collection 19 keeps its points in groups of four, and the detail text reads
                    // the group's first three X values as start, the "to95" time and end.
                    if (cd.collectionNum == 19)
                    {
                        float y = (float)curve[iPt].Y;
                        string prefUnit = QUADETORConvert.GetPrefixUnit(ValueUnit, y, ref pref);

                        string retval = cd.userName + " = " + QUADETORConvert.DoubleToString(y * pref, ValueUnit == "Hz" && Digits < 4 ? 4 : Digits) + prefUnit;

                        // Without detail only the value line is returned, which is what the
                        // on-chart labels use.
                        if (!detail)
                            return retval;

                        // Rounds down to the start of the group: iPt 6 gives i 4, so X values of
                        // points 4, 5 and 6 are read.
                        int i = (iPt / 4) * 4;

                        DateTime from = XDate.XLDateToDateTime(curve[i].X).ToLocalTime();
                        DateTime to95 = XDate.XLDateToDateTime(curve[i + 1].X).ToLocalTime();
                        DateTime to = XDate.XLDateToDateTime(curve[i + 2].X).ToLocalTime();

                        // When start and end coincide, the times are omitted. Otherwise the value,
                        // the to95 time and the start to end span are all shown in full date-time
                        // format.
                        return from == to ? retval : string.Format("{0} at {1:F}\r\n{2:F} - {3:F}", retval, to95, from, to);
                    }
                    else if (ValueUnit == "s")
                        return cd.userName + " = " + QUADETOR.GUILib.GridFunctions.GetTimeSpanStr(curve[iPt].Y);
                    else if (ValueUnit == "(COS)")
                        return cd.userName + " = " + QUADETORConvert.CosFiToStr(curve[iPt].Y, Digits);
                    else if (curve.Points is FloatYArrayBarList)
                    {
                        float y = (float)curve[iPt].Y;
                        // Energy units on bar curves with an interval of 1440 or more use the main
                        // form's shared divisor, number format and prefix. This keeps
                        // long-interval energy bars consistent with the rest of the application.
                        if (grInfo.JALTAROInterval >= 1440 && (ValueUnit == "Wh" || ValueUnit == "varh" || ValueUnit == "VAh"))    // Wh|varh|VAh
                        {
                            // The second line, after "\n", is the bar's range text.
                            // DrawCursorValues drops it when a neighbouring label has the same
                            // range.
                            return cd.userName + " = " + ((double)y / mainform.Ediv).ToString(mainform.EFormat) + mainform.Epref + ValueUnit + "\n" + (curve.Points as FloatYArrayBarList).GetRangeString(iPt);
                        }
                        else
                        {
                            string prefUnit = QUADETORConvert.GetPrefixUnit(ValueUnit, y, ref pref);

                            return cd.userName + " = " + QUADETORConvert.DoubleToString(y * pref, Digits) + prefUnit + "\n" + (curve.Points as FloatYArrayBarList).GetRangeString(iPt);
                        }
                    }
                    else if (curve.Points is ByteYArrayList)
                    {
                        // A stored byte of 255 yields null, and DrawCursorValues skips labels
                        // whose text ends up null or empty.
                        byte b = (curve.Points as ByteYArrayList).y[iPt];
                        return b == 255 ? null : cd.userName + " = " + b.ToString();
                    }
                    else if (curve.Points is IStringList)
                        return (curve.Points as IStringList).GetString(iPt);
                    else if (curve[iPt].Tag == null)
                    {
                        // Only points without their own Tag string reach this branch. Percent
                        // lists show the absolute value with its prefix, followed by the
                        // percentage in brackets, both to 3 places.
                        if (curve.Points is FloatYArrayListPercent)
                        {
                            FloatYArrayListPercent f = curve.Points as FloatYArrayListPercent;
                            float v = f.yAbsolute[iPt];
                            string prefUnit = QUADETORConvert.GetPrefixUnit(ValueUnit, v, ref pref);
                            // The "(Harm)" marker is removed from the unit before it is shown.
                            prefUnit = prefUnit.Replace("(Harm)", "");
                            return cd.userName + " = " + QUADETORConvert.DoubleToString(v * pref, 3) + prefUnit + "(" + QUADETORConvert.DoubleToString(f.yPercent[iPt], 3) + "%)";
                        }
                        else
                        {
                            float y = (float)curve[iPt].Y;
                            string prefUnit = QUADETORConvert.GetPrefixUnit(ValueUnit, y, ref pref);

                            return cd.userName + " = " + QUADETORConvert.DoubleToString(y * pref, ValueUnit == "Hz" && Digits < 4 ? 4 : Digits) + prefUnit;
                        }
                    }
                }
                // Curves without CurveData, or with a point Tag, show that Tag as the label.
                return curve[iPt].Tag as string;
            }
            catch (Exception) { ;}
            // Reached after a swallowed exception, for example an index outside the point list, so
            // callers must accept null.
            return null;
        }

        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Toolbar handler that only delegates to SetInterval.
            SetInterval();
        }

        /// <summary>
        /// Returns true only when every curve is from collection EN50160 (5) and every record's
        /// device is of type DR or QNA. A null or empty array gives false.
        /// </summary>
        public static bool IsPQEventsOnly(CurveData[] data)
        {
            if (data == null || data.Length == 0) return false;

            ENVIS.Model.SmpMeasNameDB s = null;
            bool pq = false;

            const int EN50160 = 5;

            foreach (CurveData c in data)
            {
                // The device check is repeated only when the record changes from the previous
                // curve, so runs of curves on the same record reuse the last result.
                if (s != c.measName)
                {
                    s = c.measName;
                    pq = !(s.identifyDB.Identifycation as CIdentificationI).isDeviceType(EDeviceType.DR, EDeviceType.QNA);
                }

                // pq is true for a device that is not DR/QNA, so the first such device, or any
                // curve from another collection, ends the scan with false.
                if (pq || c.collectionNum != EN50160)
                    return false;
            }
            return true;
        }

        private void BRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Gathers each distinct record and archive pair among the curves on the main pane, so
            // each date range is fetched once.
            List<RecArch> ra = new List<RecArch>();
            foreach (CurveItem ci in ZedGraf.GraphPane.CurveList)
            {
                if (ci.Tag is CurveData)
                {
                    bool adddev = true;
                    CurveData dbCurve = ci.Tag as CurveData;
                    foreach (RecArch dv in ra)
                    {
                        if (dv.arch == dbCurve.collectionNum && dv.rec == dbCurve.measName)
                        {
                            adddev = false;
                            break;
                        }
                    }

                    if (adddev)
                        ra.Add(new RecArch(dbCurve.measName, dbCurve.collectionNum));
                }
            }

            IDataSource ds = DS;

            // dr starts as null and takes each pair's range through DateRange's + operator. When
            // there are no curves it stays null and nothing is refreshed.
            QUADETOR.Types.DateRange dr = null;
            foreach (RecArch arch in ra)
            {
                dr += ds.GetDateRange(arch.rec, new ArchDescriptionDB((byte)arch.arch, arch.rec.identifyDB), ds.DefaultSession);
            }

            // Nothing changes unless there is data and the range has nonzero length.
            if (dr != null && dr.DateMin != dr.DateMax)
            {
                XAxis ax = ZedGraf.GraphPane.XAxis;
                // The visible window is only adjusted on a date axis when the selection already
                // reaches the end of the old data, so new data is followed only by a view that was
                // at the end.
                if (ax.Type == AxisType.Date && grInfo.selMaxTime >= grInfo.maxTime)  //vypocet selMax a selMin
                {
                    grInfo.selMaxTime = dr.DateMax;
                    // View pinned to the right edge of the full range: either the whole range is
                    // shown and is stretched to the new bounds, or a zoomed window is slid right
                    // by the growth.
                    if (ax.Scale.Max == ax.Scale.rangeMax)
                    {
                        if (ax.Scale.Min == ax.Scale.rangeMin)
                        {
                            ax.Scale.Max = XDate.DateTimeToXLDate(dr.DateMax);
                            if (grInfo.selMinTime == grInfo.minTime) ax.Scale.Min = XDate.DateTimeToXLDate(dr.DateMin);
                        }
                        else if (dr.DateMax != grInfo.maxTime)
                        {
                            // Shift that keeps the zoom width. If old Max was 100.0 and the new
                            // end is 100.5, both Min and Max move by 0.5.
                            double d = XDate.DateTimeToXLDate(dr.DateMax) - ax.Scale.Max;
                            ax.Scale.Min += d;
                            ax.Scale.Max += d;
                        }
                    }
                    else if (ax.Scale.Min == ax.Scale.rangeMin && dr.DateMin != grInfo.minTime)
                    {
                        ax.Scale.Max = XDate.DateTimeToXLDate(dr.DateMax);
                        ax.Scale.Min = XDate.DateTimeToXLDate(dr.DateMin);
                    }

                    ax.Title.Text = GlobalTR.Time + "(" + dr.ToString("F", true, " - ") + ")";
                }

                grInfo.minTime = dr.DateMin;
                grInfo.maxTime = dr.DateMax;

                // A selection that reached the old end is widened to the whole new range before
                // the scroll bar and data are reloaded.
                if (grInfo.selMaxTime >= grInfo.maxTime)
                {
                    grInfo.selMaxTime = dr.DateMax;
                    grInfo.selMinTime = dr.DateMin;
                }

                Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);

                ReloadData(true);
            }
        }

        #region Cursor

        /// <summary>
        /// Recomputes CursorPos for every CurveData curve. Each one is reset to -1 first so curves
        /// in panes without a first cursor, or in skipped units, show no label.
        /// </summary>
        void GetCursorValues()
        {
            try
            {

                if (!ShowCursorValues)
                    return;

                int i = 0;
                foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                {
                    foreach (CurveItem ci in gp.CurveList)
                    {
                        CurveData cd = ci.Tag as CurveData;
                        if (cd != null)
                            cd.CursorPos = -1;
                    }
                    // Pane order matches the GetKursors index, so i is advanced once per pane even
                    // when that pane has no cursor.
                    Kursors kurz = GetKursors(i++);
                    if (kurz != null && kurz.Kur1 != null)
                    {
                        double kur = kurz.Kur1.X;
                        // Bounds of the current selection, converted to the axis's XDate units, so
                        // they compare with point X values.
                        double min = XDate.DateTimeToXLDate(grInfo.selMinTime);
                        double max = XDate.DateTimeToXLDate(grInfo.selMaxTime);

                        // ViewType 1 curves are looked up at the cursor X minus this offset, which
                        // is derived from JALTAROInterval.
                        double JALTAROIntevalDays = grInfo.JALTAROInterval * 30 * second;
                        foreach (CurveItem ci in gp.CurveList)
                        {
                            CurveData cd = ci.Tag as CurveData;
                            // Curves with unit LOG or IO, or from collection 5, never get cursor
                            // values.
                            if (cd != null && cd.jednotka != "LOG" && cd.jednotka != "IO" && cd.collectionNum != 5)
                            {

                                cd.CursorPos = FindPointPos(ci, cd.ViewType == 1 ? kur - JALTAROIntevalDays : kur, min, max);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Draws the cursor labels for each pane that has a first cursor, up to the smaller of the
        /// cursor count and the pane count so neither list is indexed past its end.
        /// </summary>
        void DrawCursorValues(Graphics g)
        {
            try
            {
                if (!ShowCursorValues || grdata == null || grdata.KurzorPos == null)
                    return;

                int c = grdata.KurzorPos.Count;
                if (ZedGraf.MasterPane.PaneList.Count < c)
                    c = ZedGraf.MasterPane.PaneList.Count;
                for (int i = 0; i < c; i++)
                {
                    if (grdata.KurzorPos[i] == null || grdata.KurzorPos[i].Kur1 == null) continue;
                    DrawCursorValues(g, ZedGraf.MasterPane.PaneList[i]);
                }
            }
            catch (Exception e)
            {LogFnc.LogDebug(e);}
        }

        /// <summary>
        /// Collects the label of each visible curve whose cursor point lies inside the chart
        /// rectangle, sorts the labels top to bottom and splits them into two columns by width.
        /// Each column is drawn with DrawList.
        /// </summary>
        void DrawCursorValues(Graphics g, GraphPane gp)
        {
            bool showRecordNames = IsMoreRecords(gp);
            List<DrawInfo> all = new List<DrawInfo>();
            List<DrawInfo> left = new List<DrawInfo>();
            List<DrawInfo> right = new List<DrawInfo>();
            float heightLeft = 0;
            float heightRigth = 0;
            RectangleF chart = gp.Chart.Rect;
            // Labels whose right edge would pass 10 pixels short of the pane edge go to the second
            // list. maxY, 25 pixels below the chart, is where stacking stops.
            float maxX = gp.Rect.Right - 10f;
            float maxY = (float)(chart.Bottom + 25);
            foreach (CurveItem ci in gp.CurveList)
            {
                CurveData cd = ci.Tag as CurveData;
                if (ci.IsVisible && cd != null)
                {
                    int iPos = cd.CursorPos;
                    if (iPos >= 0)
                    {
                        PointPair point = ci.Points[iPos];
                        PointF pos = CharToMousePos(gp, point, ci);
                        if (pos.X >= chart.Left && pos.X <= chart.Right && pos.Y >= chart.Top && pos.Y <= chart.Bottom)
                        {
                            string txt = GetPointValue(ci, iPos, false);
                            // When the pane mixes several records, the record name is appended so
                            // same-named quantities can be told apart.
                            if (showRecordNames) txt += "  " + cd.measName.ToString();
                            if (!string.IsNullOrEmpty(txt))
                                all.Add(new DrawInfo(txt, pos, ci.Color));
                        }
                    }
                }
            }

            // Sorting by screen Y is needed because DrawList assumes the first item is topmost and
            // the last is lowest.
            SortList(all);

            string s2 = null;
            // Consecutive labels with the same second line, the bar range text, keep it only on
            // the first one, which saves vertical space.
            foreach (DrawInfo drInfo in all)
            {
                string[] stmp = drInfo.Text.Split('\n');
                if (stmp.Length >= 2)
                {
                    string txtRange = stmp[1];
                    if (txtRange == s2)
                        drInfo.Text = drInfo.Text.Replace(txtRange, "");
                    else
                        s2 = txtRange;
                }
                SizeF s = g.MeasureString(drInfo.Text, this.Font);
                drInfo.size = s;
                // The size is stored on each item because DrawList uses the first label's height
                // and the summed heights.
                if (s.Width + drInfo.point.X > maxX)
                {
                    heightRigth += s.Height;
                    right.Add(drInfo);
                }
                else
                {
                    heightLeft += s.Height;
                    left.Add(drInfo);
                }
            }

            using (Pen p = new Pen(ZedGraf.cFore, 3))
            using (Brush b = new SolidBrush(ZedGraf.cBack))
            using (Brush f = new SolidBrush(ZedGraf.cFore))
            {
                // The overflowing list is drawn with the Left flag set to true.
                DrawList(g, left, false, heightLeft, maxY, p, b, f, chart);
                DrawList(g, right, true, heightRigth, maxY, p, b, f, chart);
            }
        }

        /// <summary>
        /// Stacks labels vertically starting near their points; Draw advances y by ref past each
        /// label. ty is the summed height of the labels, n is the span from the first point down to
        /// the last plus one label height, and ym is the lowest start allowed.
        /// </summary>
        void DrawList(Graphics g, List<DrawInfo> drInf, bool Left, float ty, float ym, Pen pen, Brush back, Brush fore, RectangleF rect)
        {
            if (drInf.Count < 1) return;

            PointF p;
            float y = drInf[0].point.Y;
            float n = drInf[drInf.Count - 1].point.Y - y + drInf[0].size.Height;
            // The labels need more height than their points span, so the block is centred on that
            // span. For n 40 and ty 60, y moves up 10. The block is then clamped to 25 pixels
            // below and 10 above the chart.
            if (n < ty)
            {
                y += (n - ty) / 2;

                if (y + ty > rect.Bottom + 25)
                    y = rect.Bottom + 25 - ty;
                if (y < rect.Top - 10)
                    y = rect.Top - 10;

                foreach (DrawInfo d in drInf)
                {
                    d.Draw(g, pen, back, fore, this.Font, ref y, Left);
                    if (y > ym)
                        return;
                }
            }
            else
            {
                // Slack between the point span and the label height, plus about 25 pixels. While
                // slack remains, each label jumps down to its own point's Y; once a jump would use
                // more than is left, the label stops short by the remainder and later labels just
                // stack.
                float dif = n - ty + 24.9f;

                foreach (DrawInfo d in drInf)
                {
                    p = d.point;
                    if (p.Y > y && dif > 0)
                    {
                        dif -= p.Y - y;
                        if (dif < 0)
                        {
                            y = p.Y + dif;
                            dif = 0;
                        }
                        else
                            y = p.Y;
                    }
                    d.Draw(g, pen, back, fore, this.Font, ref y, Left);
                    if (y > ym)
                        return;
                }
            }
        }

        /// <summary>
        /// Orders labels by the screen Y of their points, ascending, which is top first in GDI
        /// coordinates.
        /// </summary>
        private void SortList(List<DrawInfo> list)
        {
            list.Sort(delegate(DrawInfo a, DrawInfo b)
            {
                return a.point.Y.CompareTo(b.point.Y);
            });
        }

        /// <summary>
        /// Converts a data point to pixel coordinates, using the Y axis the curve is bound to
        /// rather than always the first one.
        /// </summary>
        PointF CharToMousePos(GraphPane gp, PointPair point, CurveItem item)
        {
            YAxis yAx = gp.YAxisList[item.YAxisIndex];
            return new PointF()
            {
                X = (float)gp.XAxis.Scale.Transform(point.X),
                Y = (float)yAx.Scale.Transform(point.Y)
            };
        }

        /// <summary>
        /// Returns the index of the first point, walking in ascending X order, whose X is at least
        /// kx and at most maxX and whose Y is a finite number; otherwise it returns -1. For X
        /// values 1, 2, 3 with kx 1.5 and maxX 3, the result is 1. Curves stored in descending X
        /// are scanned from the end.
        /// </summary>
        int FindPointPos(CurveItem curve, double kx, double minX, double maxX)
        {
            int i;
            int c = curve.Points.Count;
            if (c <= 0)
                return -1;

            if (curve[c - 1].X >= curve[0].X)
            {
                for (i = 0; i < c; i++)
                {
                    PointPair p = curve.Points[i];
                    if (p.X >= kx && p.X <= maxX && !QUADETORConvert.IsNaNorInfinity(p.Y))
                        return i;
                }
            }
            else
            {
                for (i = c - 1; i >= 0; i--)
                {
                    PointPair p = curve.Points[i];
                    if (p.X >= kx && p.X <= maxX && !QUADETORConvert.IsNaNorInfinity(p.Y))
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Runs after ZedGraph has painted, so the labels are drawn over the curves.
        /// </summary>
        private void MasterPane_AfterDraw(MasterPane sender, Graphics g)
        {
            DrawCursorValues(g);
        }

        #endregion

        /// <summary>
        /// Puts the control into a bare display mode: the toolbar, scroll bar, cursors and
        /// auto-hide are turned off, and axes, legend and borders follow the flags. The first three
        /// graph objects of a CBEMA graph are hidden only when there are more than two.
        /// </summary>
        public void MaxGraf(Margin margin, bool showAxis, bool showHscroll, bool showLegend, bool showBorder)
        {
            ShowCursors = false;
            bar1.Visible = false;
            Hscroll.Visible = false;
            DoAutoHide = false;
            if (grInfo != null && grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA && ZedGraf.GraphPane.GraphObjList.Count > 2)
            {
                ZedGraf.GraphPane.GraphObjList[0].IsVisible = false;
                ZedGraf.GraphPane.GraphObjList[1].IsVisible = false;
                ZedGraf.GraphPane.GraphObjList[2].IsVisible = false;
            }

            MasterPane pane = ZedGraf.MasterPane;
            ZedGraf.BackColor = System.Drawing.Color.Yellow;
            foreach (GraphPane gp in pane.PaneList)
            {
                gp.Chart.Border.IsVisible = showBorder;
                gp.Legend.IsVisible = showLegend;
                gp.XAxis.IsVisible = showAxis;
                gp.Y2Axis.MinSpace = 0;
                foreach (YAxis yax in gp.YAxisList)
                {
                    Axis ax = yax;
                    ax.IsVisible = showAxis;
                    ax.MinSpace = 0;
                }
            }
            ZedGraf.IsShowHScrollBar = showHscroll;
            ZedGraf.IsShowVScrollBar = false;
            pane.Title.IsVisible = false;
            pane.Border.IsVisible = false;
            // 16 pixels are added to the bottom of the given margin before it is applied to the
            // master pane.
            margin.Bottom += 16;
            pane.Margin = margin;
        }

        public int ScaleMode
        {
            // 0 for BAutoScale, 1 for BautoScaleDisplayed, otherwise 2. Buttons are checked in
            // that order, so the first pressed one wins.
            get
            {
                if (BAutoScale.Down)
                    return 0;
                else if (BautoScaleDisplayed.Down)
                    return 1;
                else return 2;
            }

            set
            {
                // Any value other than 0 or 1 selects BSeparateAxis.
                switch (value)
                {
                    case 0:
                        BAutoScale.Down = true;
                        break;
                    case 1:
                        BautoScaleDisplayed.Down = true;
                        break;
                    default:
                        BSeparateAxis.Down = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Saves the same Ticket 50000 times, changing only its Title, and reports the elapsed
        /// time. Afterwards only the last state is shown in the panel.
        /// </summary>
        private void add50000CommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // SetTicket fills the time span and the chart snapshot once, so every saved copy
                // shares them.
                Ticket t = new Ticket("Automat", null, "TEST TEST TEST");
                SetTicket(t);

                // The comment is attached to the record and archive of the current curve. If there
                // is no curve, the failure is caught below and shown as an error.
                CurveData cd = GetCurrentCurveData();

                t.Record = cd.measName;
                t.Archive = (byte)cd.collectionNum;

                Stopwatch w = new Stopwatch();
                w.Start();
                for (int i = 1; i <= 50000; i++)
                {
                    t.Title = "Nadpis" + i.ToString();
                    mainform.DataSource.DataStore.SaveNewTicket(t, Session.DefaultSession);
                }

                w.Stop();

                AdvancedMessageBox.Show("Tickets saved at " + w.Elapsed.ToString(), GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                List<Ticket> lt = new List<Ticket>();
                lt.Add(t);
                ticketPanel1.SetTickets(lt, null, t.User, null);
                splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                AdvancedMessageBox.Show(this, GlobalTR.AnErrorOccurredWhileAddingTheConversation + "\r\n" + ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void AddToBookMark_Click(object sender, EventArgs e)
        {
            Ticket[] t = ticketPanel1.GetSelectedTickets();
            if (t != null)
            {
                // Only a non-null selection is passed on to the main form.
                mainform.TicketsToBookmark(t);
            }
        }

        private void TreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Un-collapses the split container so the comment panel becomes visible.
        /// </summary>
        private void showCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            splitContainerControl1.Collapsed = false;
        }

        /// <summary>
        /// Opens the new-comment dialog. On OK it remembers the author for the next dialog, fills
        /// the span and snapshot, binds the comment to the current curve, saves it and shows it in
        /// the comment panel.
        /// </summary>
        private void addCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (NewTicketForm f = new NewTicketForm(mainform.TicketAutor))
                {
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        Ticket t = f.ticket;
                        mainform.TicketAutor = t.User;
                        SetTicket(t);

                        CurveData cd = GetCurrentCurveData();

                        t.Record = cd.measName;
                        t.Archive = (byte)cd.collectionNum;

                        mainform.DataSource.DataStore.SaveNewTicket(t, Session.DefaultSession);

                        List<Ticket> lt = new List<Ticket>();
                        lt.Add(t);
                        ticketPanel1.SetTickets(lt, null, t.User, null);
                        splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                AdvancedMessageBox.Show(this, GlobalTR.AnErrorOccurredWhileAddingTheConversation + "\r\n" + ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Sets the Ticket's time span from all cursor X values across panes and stores the chart
        /// snapshot. With no cursors the visible axis range is used. With one distinct X only From
        /// is set and To becomes DateTime.MinValue. Cursors at 10 and 12 give From 10, To 12.
        /// </summary>
        private void SetTicket(Ticket t)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (Kursors k in grdata.KurzorPos)
            {
                if (k == null)
                    continue;

                if (k.Kur1 != null)
                {
                    double x = k.Kur1.X;
                    if (x < min) min = x;
                    if (x > max) max = x;
                }
                if (k.Kur2 != null)
                {
                    double x = k.Kur2.X;
                    if (x < min) min = x;
                    if (x > max) max = x;
                }
            }
            if (min == double.MaxValue)
            {
                t.From = XDate.XLDateToDateTime(ZedGraf.GraphPane.XAxis.Scale.Min);
                t.To = XDate.XLDateToDateTime(ZedGraf.GraphPane.XAxis.Scale.Max);
            }
            else if (min == max)
            {
                t.From = XDate.XLDateToDateTime(min);
                t.To = DateTime.MinValue;
            }
            else
            {
                t.From = XDate.XLDateToDateTime(min);
                t.To = XDate.XLDateToDateTime(max);
            }
            t.Column = null;
            // ToBytes records the panes, axes and cursors as they are now, so SetTicket must run
            // while the chart shows what the comment refers to.
            t.Graph = ToBytes();
        }

        /// <summary>
        /// Serialises the chart state with a BinaryWriter, strings in UTF-8. The layout is: a
        /// format number, a table of measurement ids, the data and selection ranges, each
        /// legend-visible curve, the aggregation settings, the axis limits and, per pane, the Y
        /// axes and cursors. Any reader must follow this exact order.
        /// </summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms, System.Text.Encoding.UTF8))
            {
                bw.Write(1); // verze

                // Maps each record Id to a small index in the order it first appears in
                // grInfo.curves. Curves are then written with that index instead of the Id.
                Dictionary<int, int> dmeas = new Dictionary<int, int>();
                int dmeasCount = 0;
                foreach (CurveData cd in grInfo.curves)
                    if (!dmeas.ContainsKey(cd.measName.Id))
                        dmeas.Add(cd.measName.Id, dmeasCount++);

                bw.Write(dmeasCount);
                foreach (KeyValuePair<int, int> kvp in dmeas)
                    bw.Write(kvp.Key);

                bw.Write(grInfo.minTime.Ticks);
                bw.Write(grInfo.maxTime.Ticks);

                List<CurveData> cds = new List<CurveData>();
                foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                    foreach (CurveItem ci in gp.CurveList)
                    {
                        CurveData cd = ci.Tag as CurveData;
                        // Only curves whose legend label is visible are stored.
                        if (cd != null && ci.Label.IsVisible)
                            cds.Add(cd);
                    }

                bw.Write(cds.Count);
                foreach (CurveData cd in cds)
                {
                    bw.Write(dmeas[cd.measName.Id]);
                    bw.Write((byte)cd.collectionNum);
                    bw.Write(cd.velicina);
                    bw.Write(cd.jednotka);
                    bw.Write(cd.userName);
                    bw.Write(cd.colorDB);
                    bw.Write((byte)cd.ViewType);
                }

                bw.Write(grInfo.title);
                bw.Write(grInfo.JALTAROInterval);
                bw.Write(grInfo.GraphType);

                bw.Write(grInfo.selMinTime.Ticks);
                bw.Write(grInfo.selMaxTime.Ticks);

                bw.Write(grdata.selCurve);
                bw.Write(GetSelPaneID(0));

                bw.Write((byte)StackType);
                bw.Write(aggMain);
                bw.Write(aggJaltaro);
                bw.Write(aggPQ);
                bw.Write(aggRoundTime);
                bw.Write(aggSync);
                bw.Write((byte)aggAverage);
                // An automatic limit is written as double.MinValue, so a reader can tell it apart
                // from a fixed value.
                bw.Write(ZedGraf.GraphPane.XAxis.Scale.MinAuto ? double.MinValue : ZedGraf.GraphPane.XAxis.Scale.Min);
                bw.Write(ZedGraf.GraphPane.XAxis.Scale.MaxAuto ? double.MinValue : ZedGraf.GraphPane.XAxis.Scale.Max);

                PaneList p = ZedGraf.MasterPane.PaneList;
                int c = p.Count;

                bw.Write(c);

                for (int i = 0; i < c; i++)
                {
                    GraphPane gp = p[i];
                    bw.Write(gp.YAxisList.Count);

                    foreach (YAxis ax in gp.YAxisList)
                    {
                        // Each Y axis is identified by its string Tag followed by its two limits,
                        // with the same double.MinValue marker for auto.
                        bw.Write(ax.Tag as string);
                        bw.Write(ax.Scale.MinAuto ? double.MinValue : ax.Scale.Min);
                        bw.Write(ax.Scale.MaxAuto ? double.MinValue : ax.Scale.Max);
                    }

                    Kursors kurz = GetKursors(i);
                    if (kurz == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        // Bit 1 means Kur1 is present and bit 2 means Kur2 is present; the X and Y
                        // of each present cursor follow in that order. Panes without cursors write
                        // 0.
                        byte kurz1 = 0;
                        if (kurz.Kur1 != null) kurz1 = 1;
                        if (kurz.Kur2 != null) kurz1 |= 2;
                        bw.Write(kurz1);
                        if (kurz.Kur1 != null)
                        {
                            bw.Write(kurz.Kur1.X);
                            bw.Write(kurz.Kur1.Y);
                        }
                        if (kurz.Kur2 != null)
                        {
                            bw.Write(kurz.Kur2.X);
                            bw.Write(kurz.Kur2.Y);
                        }
                    }
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Pairs a record with an archive number so BRefresh can request each record's date range
        /// once per archive.
        /// </summary>
        class RecArch
        {
            public SmpMeasNameDB rec;
            public int arch;

            public RecArch(SmpMeasNameDB rec, int arch)
            {
                this.rec = rec;
                this.arch = arch;
            }
        }

    }
}
