/*
 * Handles the graph window's two measuring cursors, mouse dragging, scrolling, toolbar buttons and
 * background data loading. Each pane's cursors live in grdata.KurzorPos, at the same index as the
 * pane in ZedGraf.MasterPane.PaneList. Placing, dragging or moving a cursor updates those points,
 * tells the main window through showMainAndHarm or ShowCursorsPanels, and then rebuilds the drawn
 * lines in CursorsDraw. The scroll bar, the interval dialog and dropped curves all end in
 * ReloadData, which runs bw_DoWork in the background or inline and finishes with LoadFinished.
 * While a load is running, another request is queued and picked up by timer1_Tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;
using ZedGraph;

namespace ENVIS.Facade
{
    /// <summary>
    /// Toolbar, mouse, cursor, scroll and loading handlers of the graph window.
    /// </summary>
    public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>Which cursor of the pane a drag moves: 1 or 2.</summary>
        int movedKursor = 1;
        /// <summary>
        /// The pane whose cursor is being dragged, set by selectKurzor; null means no drag is in
        /// progress, and mouse-up clears it.
        /// </summary>
        GraphPane movedPane;
        /// <summary>
        /// Time of the last full redraw in CursorsDraw, used to rebuild the cursor lines at most
        /// once every 40 ms.
        /// </summary>
        DateTime lastCursorsDraw;
        /// <summary>
        /// The worker for the current background load; a new one is made for every load, so IsBusy
        /// tells whether a load is still running.
        /// </summary>
        BackgroundWorker bwLoad;
        /// <summary>
        /// Set when ReloadData is called during a running load; timer1_Tick polls it and starts the
        /// reload once the worker is idle.
        /// </summary>
        bool reloadPending;

        #region Cursors

        /// <summary>Index of the selected pane in the pane list, or def when no pane is selected.</summary>
        private int GetSelPaneID(int def)
        {
            // With no data or no selected pane, the caller's default is returned, for example 0 so
            // that the first pane's cursors are used.
            if (grdata == null || grdata.selPane == null)
                return def;
            // IndexOf gives -1 when the selected pane is no longer in the list, for example after
            // the panes were rebuilt; that case also falls back to def.
            int i = ZedGraf.MasterPane.PaneList.IndexOf(grdata.selPane);
            return i < 0 ? def : i;
        }

        /// <summary>The cursors of the pane with index paneID, or null when that pane has none.</summary>
        private Kursors GetKursors(int paneID)
        {
            // Guards against a missing cursor list and against panes beyond its end, so callers
            // can pass any index, including -1 from IndexOf.
            if (grdata == null || grdata.KurzorPos == null || paneID < 0 || paneID >= grdata.KurzorPos.Count)
                return null;
            return grdata.KurzorPos[paneID];
        }

        /// <summary>The cursors of the pane, made when the pane has none yet.</summary>
        private Kursors GetOrAddKursors(GraphPane gp)
        {
            int id = ZedGraf.MasterPane.PaneList.IndexOf(gp);
            if (id < 0)
                return null;
            // Pads the list with nulls so that the pane's index exists. For example, with Count 1
            // and id 2, two nulls are added and the cursors go into slot 2.
            while (grdata.KurzorPos.Count <= id)
                grdata.KurzorPos.Add(null);
            if (grdata.KurzorPos[id] == null)
                grdata.KurzorPos[id] = new Kursors(null, null);
            return grdata.KurzorPos[id];
        }

        /// <summary>
        /// Converts pixel coordinates to scale values on the given axes; the result can lie outside
        /// the scale when the point is outside the chart.
        /// </summary>
        private PointPair MouseToCharPos(Point point, Axis xAxis, Axis yAxis)
        {
            return new PointPair(xAxis.Scale.ReverseTransform(point.X), yAxis.Scale.ReverseTransform(point.Y));
        }

        private PointPair MouseToCharPos(GraphPane gp, Point point)
        {
            // Uses the first axis of the Y axis list when one exists, so cursor Y values are in
            // the units of that first axis.
            return MouseToCharPos(point, gp.XAxis, gp.YAxisList.Count > 0 ? (Axis)gp.YAxisList[0] : gp.YAxis);
        }

        /// <summary>
        /// A double click in the plot adds cursor 1, then cursor 2; a third one removes both.
        /// </summary>
        private void AddCursor(GraphPane gp, Point location)
        {
            Kursors k = GetOrAddKursors(gp);
            if (k == null)
                return;
            PointPair p = MouseToCharPos(gp, location);
            // The two cursors fill in order, so cursor 2 is never set while cursor 1 is null.
            if (k.Kur1 == null)
            {
                k.Kur1 = p;
                showMainAndHarm(0);
            }
            else if (k.Kur2 == null)
            {
                k.Kur2 = p;
                showMainAndHarm(1);
            }
            else
            {
                // A third double click clears both cursors; index 2 tells the main window that no
                // cursor is shown.
                k.Kur1 = null;
                k.Kur2 = null;
                showMainAndHarm(2);
            }
            // Stepping left or right needs cursor 1 and does not apply to the CBEMA chart.
            BLeft.Enabled = BRight.Enabled = k.Kur1 != null && grInfo.GraphType != GrafInfo.GR_TYPE.CBEMA;
            ShowCursorsPanels();
            CursorsDraw();
        }

        /// <summary>Marks the cursor line under the mouse (if any) as the one a drag moves.</summary>
        private void selectKurzor(GraphPane gp, Point location)
        {
            // Clears the drag state first, so a click that misses every cursor leaves no drag
            // active.
            grdata.kurzorXMoved = false;
            grdata.kurzorYMoved = false;
            movedPane = null;
            Kursors k = GetKursors(ZedGraf.MasterPane.PaneList.IndexOf(gp));
            if (k == null || gp.YAxisList.Count == 0)
                return;
            // Builds a square of MouseTolerance pixels around the mouse. Screen Y grows downward,
            // so subtracting from Y gives the higher value, which makes upper.Y greater than
            // lower.Y for an ordinary Y axis.
            PointPair upper = MouseToCharPos(gp, new Point(location.X + MouseTolerance, location.Y - MouseTolerance));
            PointPair lower = MouseToCharPos(gp, new Point(location.X - MouseTolerance, location.Y + MouseTolerance));
            // Cursor 2 wins when both are under the mouse, as it was placed last.
            foreach (int n in new[] { 1, 2 })
            {
                PointPair c = n == 1 ? k.Kur1 : k.Kur2;
                if (c == null)
                    continue;
                // A cursor is hit when its vertical line (X) or its horizontal line (Y) passes
                // through the square; both flags can be true when the mouse is near the crossing.
                bool onX = c.X > lower.X && c.X < upper.X;
                bool onY = c.Y > lower.Y && c.Y < upper.Y;
                if (onX || onY)
                {
                    movedKursor = n;
                    movedPane = gp;
                    grdata.kurzorXMoved = onX;
                    grdata.kurzorYMoved = onY;
                }
            }
        }

        /// <summary>
        /// Moves the active cursor of the pane to the value (its X and/or Y); autoMove scrolls the
        /// view so that the cursor stays inside it.
        /// </summary>
        private void MoveCursor(GraphPane gp, PointPair newValue, bool moveX, bool moveY, bool autoMove)
        {
            if (gp == null || newValue == null)
                return;
            Kursors k = GetOrAddKursors(gp);
            if (k == null)
                return;
            // Moves cursor 2 only when it was chosen and exists; otherwise cursor 1 is moved.
            PointPair c = movedKursor == 2 && k.Kur2 != null ? k.Kur2 : k.Kur1;
            // With no cursor yet, cursor 1 is created at the new position, so moving can also
            // place the first cursor.
            if (c == null)
                c = k.Kur1 = new PointPair(newValue.X, newValue.Y);
            if (moveX)
            {
                c.X = newValue.X;
                if (autoMove)
                {
                    Scale scale = gp.XAxis.Scale;
                    double range = scale.Max - scale.Min;
                    // The view is recentred once the cursor enters the outer 5 % of the span.
                    if (newValue.X > scale.Min + range * 0.95 || newValue.X < scale.Min + range * 0.05)
                    {
                        // All panes get the same X range, so the panes' time axes stay aligned.
                        foreach (GraphPane p in ZedGraf.MasterPane.PaneList)
                        {
                            p.XAxis.Scale.Min = newValue.X - range / 2;
                            p.XAxis.Scale.Max = newValue.X + range / 2;
                        }
                    }
                }
            }
            if (moveY && gp.YAxisList.Count > 0)
            {
                c.Y = newValue.Y;
                if (autoMove)
                {
                    Scale scale = gp.YAxisList[0].Scale;
                    double yRange = scale.Max - scale.Min;
                    // The Y view is shifted only when the cursor leaves the visible range
                    // entirely, and only the first Y axis of this pane is changed.
                    if (newValue.Y > scale.Max || newValue.Y < scale.Min)
                    {
                        scale.Min = newValue.Y - yRange / 2;
                        scale.Max = newValue.Y + yRange / 2;
                    }
                }
            }
            // Reports the cursor that was actually moved: 1 for cursor 2, 0 for cursor 1.
            showMainAndHarm(c == k.Kur2 ? 1 : 0);
            CursorsDraw();
        }

        /// <summary>Draws the cursor lines of every pane (at most every 40 ms).</summary>
        private void CursorsDraw()
        {
            if (grdata == null || ZedGraf == null)
                return;
            // Calls within 40 ms of the last rebuild only repaint, so fast mouse moves do not
            // rebuild the graph objects every time. The lines then show their last built position
            // until a later call rebuilds them.
            if ((DateTime.Now - lastCursorsDraw).TotalMilliseconds < 40)
            {
                ZedGraf.Invalidate();
                return;
            }
            lastCursorsDraw = DateTime.Now;
            int id = 0;
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                // Only objects tagged "Cursor" are removed, so other graph objects such as the
                // CBEMA region labels stay in place.
                gp.GraphObjList.RemoveAll(o => (o.Tag as string) == "Cursor");
                // The counter follows the pane order, which matches the indexes in KurzorPos.
                Kursors k = GetKursors(id++);
                // When ShowCursors is off, the old lines are still removed, so turning it off
                // hides the cursors on the next draw.
                if (k == null || !ShowCursors)
                    continue;
                AddCursorLines(gp, k.Kur1, Color.Red);
                AddCursorLines(gp, k.Kur2, Color.Blue);
                // The time difference is shown only on time axes with both cursors set.
                if (k.Kur1 != null && k.Kur2 != null && gp.XAxis.Type == AxisType.Date)
                {
                    // The time between the two cursors, shown at the top of the plot.
                    TimeSpan d = XDate.XLDateToDateTime(k.Kur2.X) - XDate.XLDateToDateTime(k.Kur1.X);
                    // Duration makes the value positive whichever cursor is to the left. The label
                    // sits halfway between the cursors, 2 % of the chart height below its top; for
                    // example, 1 h 2 min 3.5 s shows as 0.01:02:03.500.
                    TextObj t = new TextObj("Δt = " + d.Duration().ToString(@"d\.hh\:mm\:ss\.fff"), (k.Kur1.X + k.Kur2.X) / 2, 0.02, CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top);
                    t.Tag = "Cursor";
                    t.FontSpec.Border.IsVisible = false;
                    t.FontSpec.Size = 9;
                    gp.GraphObjList.Add(t);
                }
            }
            ZedGraf.Invalidate();
        }

        private void AddCursorLines(GraphPane gp, PointPair c, Color color)
        {
            if (c == null || gp.YAxisList.Count == 0)
                return;
            // The vertical line uses the X scale and chart fractions 0 to 1 for Y, so it always
            // spans the full chart height whatever the Y zoom.
            LineObj v = new LineObj(color, c.X, 0, c.X, 1);
            v.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            v.IsClippedToChartRect = true;
            v.Tag = "Cursor";
            gp.GraphObjList.Add(v);
            // The horizontal line uses the opposite coordinate frame, so it spans the full width.
            // It is dotted, to tell it apart from the solid vertical line.
            LineObj h = new LineObj(color, 0, c.Y, 1, c.Y);
            h.Location.CoordinateFrame = CoordType.XChartFractionYScale;
            h.IsClippedToChartRect = true;
            h.Line.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            h.Tag = "Cursor";
            gp.GraphObjList.Add(h);
        }

        private static DateTime CursorTime(PointPair p)
        {
            // The cursor's X value is an XDate number. It is converted to a DateTime and then to
            // UTC to match the times in grInfo; a missing cursor becomes DateTime.MinValue.
            return p == null ? DateTime.MinValue : XDate.XLDateToDateTime(p.X).ToUniversalTime();
        }

        /// <summary>Tells the main window the values of the selected curve at the cursor (2 means no cursor).</summary>
        public void showMainAndHarm(int kurzorIndex)
        {
            if (mainform == null)
                return;
            // Always reads the cursors of the selected pane, or of pane 0 when none is selected,
            // whichever pane the cursor was moved in.
            Kursors k = GetKursors(GetSelPaneID(0));
            mainform.SetCurcorPanels(GetCurrentCurveData(), kurzorIndex, CursorTime(k?.Kur1), CursorTime(k?.Kur2), zoomedData);
        }

        /// <summary>Tells the main window the selected curve and the range between the cursors (or the loaded range).</summary>
        private void ShowCursorsPanels()
        {
            if (mainform == null)
                return;
            Kursors k = GetKursors(GetSelPaneID(0));
            DateRange range;
            if (k?.Kur1 != null && k.Kur2 != null)
            {
                DateTime a = CursorTime(k.Kur1), b = CursorTime(k.Kur2);
                // The two cursors are put in time order, because cursor 2 may lie left of cursor
                // 1.
                range = a < b ? new DateRange(a, b) : new DateRange(b, a);
            }
            else
                range = new DateRange(grInfo.selMinTime, grInfo.selMaxTime);
            mainform.SetCursorsPanels(GetCurrentCurveData(), range);
        }

        private CurveData GetCurrentCurveData()
        {
            if (grdata == null)
                return null;
            // Falls back to the control's main pane when no pane is selected; selCurve is an index
            // into that pane's curve list, so an index out of range gives null.
            GraphPane gp = grdata.selPane ?? ZedGraf.GraphPane;
            if (grdata.selCurve >= 0 && grdata.selCurve < gp.CurveList.Count)
                return gp.CurveList[grdata.selCurve].Tag as CurveData;
            return null;
        }

        #endregion

        #region Mouse and scroll

        private bool Graf_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (grdata == null)
                return false;
            // Ends an axis drag and restores the context menu, which the drag switched off so that
            // releasing the right button would not open it.
            if (AxisMoved != null)
            {
                AxisMoved = null;
                ZedGraf.IsShowContextMenu = showCM;
            }
            // Returning false lets ZedGraph go on with its own mouse-up handling, such as
            // finishing a zoom.
            grdata.kurzorXMoved = false;
            grdata.kurzorYMoved = false;
            movedPane = null;
            return false;
        }

        private bool Graf_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (grdata == null)
                return false;
            try
            {
                // A cursor drag needs a pane chosen by selectKurzor, at least one of its lines
                // hit, and the left button held down.
                if (movedPane != null && (grdata.kurzorXMoved || grdata.kurzorYMoved) && e.Button == MouseButtons.Left)
                {
                    RectangleF rect = movedPane.Chart.Rect;
                    // The mouse position is clamped to the chart rectangle, so a drag past the
                    // edge leaves the cursor on the border instead of off the scale.
                    Point p = new Point((int)Math.Max(rect.Left, Math.Min(rect.Right, e.X)), (int)Math.Max(rect.Top, Math.Min(rect.Bottom, e.Y)));
                    // autoMove is false, so dragging never scrolls the view; returning true stops
                    // ZedGraph from also zooming or panning.
                    MoveCursor(movedPane, MouseToCharPos(movedPane, p), grdata.kurzorXMoved, grdata.kurzorYMoved, false);
                    return true;
                }
                // AxisMoved is set when an axis is grabbed with the right or middle button; tmp
                // holds the scale value under the mouse at that moment.
                if (AxisMoved != null && (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle))
                {
                    // The grabbed value stays under the mouse: the scale moves by the dragged distance.
                    ZedGraf.IsShowContextMenu = false;
                    // Y axes use the mouse Y and other axes the mouse X. For example, if tmp is 10
                    // and the mouse now maps to 12, the shift is -2, and after it the value under
                    // the mouse is 10 again.
                    double now = AxisMoved.Scale.ReverseTransform(AxisMoved is YAxis ? e.Y : e.X);
                    double shift = tmp - now;
                    AxisMoved.Scale.Min += shift;
                    AxisMoved.Scale.Max += shift;
                    LimitScale();
                    CursorsDraw();
                    return true;
                }
                GraphPane gp = ZedGraf.MasterPane.FindPane(e.Location);
                // With no button pressed, the mouse only hovers: the pointer becomes a hand over a
                // cursor line, and zoom is switched off there so that a left drag moves the cursor
                // instead of drawing a zoom box.
                if (gp != null && e.Button == MouseButtons.None)
                {
                    selectKurzor(gp, e.Location);
                    bool onCursor = grdata.kurzorXMoved || grdata.kurzorYMoved;
                    // The hit test only serves the pointer shape, so its drag flags are cleared
                    // again and a plain mouse move never starts a drag.
                    grdata.kurzorXMoved = grdata.kurzorYMoved = false;
                    ZedGraf.Cursor = onCursor ? Cursors.Hand : Cursors.Default;
                    ZedGraf.IsEnableHZoom = ZedGraf.IsEnableVZoom = !onCursor;
                    if (onCursor)
                        movedPane = null;
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in Graf_MouseMoveEvent", ex);
            }
            return false;
        }

        private void Graf_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // The CBEMA chart has its own limits on a logarithmic duration axis; the other charts
            // use LimitScale.
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
                LimitScaleCBEMA();
            else
                LimitScale();
            CursorsDraw();
        }

        private void Graf_ScrollEvent(object sender, ScrollEventArgs e)
        {
            CursorsDraw();
        }

        private string ZedGraf_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            return GetPointValue(curve, iPt, false);
        }

        /// <summary>
        /// Registered as the axis label formatter; returning null leaves the labels to the scale's
        /// normal format.
        /// </summary>
        private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush userBrush, ref bool ignore)
        {
            // Null keeps the axis' own formatting.
            return null;
        }

        private void Graf_Enter(object sender, EventArgs e)
        {
            SelectedRefresh();
        }

        private void Graf_Leave(object sender, EventArgs e)
        {
            ToolTipHide();
        }

        private void ToolTipHide()
        {
            if (toolTip != null)
                toolTip.Hide(ZedGraf);
        }

        private void Graf_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // The graph's own commands are on the toolbar; the menu keeps copy, save and print and
            // adds the unzoom of all panes.
            for (int i = menuStrip.Items.Count - 1; i >= 0; i--)
            {
                string tag = menuStrip.Items[i].Tag as string;
                if (tag == "unpan" || tag == "undo_all" || tag == "set_default" || tag == "show_val")
                    menuStrip.Items.RemoveAt(i);
            }
            ToolStripMenuItem def = new ToolStripMenuItem(GlobalTR.ScaleToDefault);
            // The extra item calls the same handler as the toolbar button; the null event argument
            // is not read there.
            def.Click += (s, a) => BSacelToDefault(s, null);
            menuStrip.Items.Add(def);
        }

        private void Graf_DragEnter(object sender, DragEventArgs e)
        {
            // Only DragDropData objects are accepted, so other dragged content such as files shows
            // the "not allowed" pointer.
            e.Effect = e.Data.GetDataPresent(typeof(DragDropData)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>Curves dragged from another graph (or the quantity tree) are added to this one.</summary>
        private void Graf_DragDrop(object sender, DragEventArgs e)
        {
            DragDropData d = e.Data.GetData(typeof(DragDropData)) as DragDropData;
            // A drop back onto the same graph is ignored, so its curves are not added twice.
            if (d == null || d.sender == this || d.Data == null)
                return;
            foreach (CurveData cd in d.Data)
                if (cd != null)
                    Graf_Pridat_radu(cd.Copy(), false, false);
            // false reloads only the new curves instead of every curve.
            ReloadData(false);
        }

        /// <summary>Shows the time scroll bar under the graph; its range is set once the graph's times are known.</summary>
        private void AddScrollBar()
        {
            Hscroll.Visible = true;
        }

        /// <summary>The scroll bar moves the loaded time window; the data is read again when the user lets go.</summary>
        private void Hscroll_Scroll(object sender, ScrollEventArgs e)
        {
            // tick is the number of DateTime ticks per scroll position; before setHScroll has set
            // a range it is 0, and the event is ignored.
            if (Hscroll.tick == 0)
                return;
            TimeSpan width = grInfo.selMaxTime - grInfo.selMinTime;
            // The new start is the scroll position times tick after the earliest time. It is then
            // clamped so the window keeps its width and stays inside minTime to maxTime; the end
            // is clamped first, so the start wins when the window is wider than the whole range.
            DateTime newMin = grInfo.minTime.AddTicks((long)e.NewValue * Hscroll.tick);
            if (newMin + width > grInfo.maxTime)
                newMin = grInfo.maxTime - width;
            if (newMin < grInfo.minTime)
                newMin = grInfo.minTime;
            // ThumbTrack moves while the thumb is dragged are left out, so data is read once when
            // the user lets go, and at once for arrow or page clicks.
            if (e.Type == ScrollEventType.EndScroll || e.Type == ScrollEventType.SmallIncrement || e.Type == ScrollEventType.SmallDecrement
                || e.Type == ScrollEventType.LargeIncrement || e.Type == ScrollEventType.LargeDecrement)
            {
                if (newMin != grInfo.selMinTime)
                    DateRefresh(newMin + width, true);
            }
        }

        private void Hscroll_MouseLeave(object sender, EventArgs e)
        {
            ToolTipHide();
        }

        /// <summary>Reloads the data when a pending reload was asked for while loading.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Waits until the running worker has finished; the timer stops itself, so it only runs
            // while a reload is pending.
            if (reloadPending && (bwLoad == null || !bwLoad.IsBusy))
            {
                reloadPending = false;
                timer1.Stop();
                // A queued reload always reloads every curve, whatever the queued call asked for.
                ReloadData(true);
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Sets the loaded window to end at newMaxTime (keeping its width) and reads the data again;
        /// with reload false only the window is set.
        /// </summary>
        private void DateRefresh(DateTime newMaxTime, bool reload)
        {
            // The width of the loaded window is kept, and only its end moves.
            TimeSpan width = grInfo.selMaxTime - grInfo.selMinTime;
            // The end is clamped to maxTime only when a real range is known (maxTime after
            // minTime); otherwise the requested end is used as it is.
            if (newMaxTime > grInfo.maxTime && grInfo.maxTime > grInfo.minTime)
                newMaxTime = grInfo.maxTime;
            grInfo.selMaxTime = newMaxTime;
            grInfo.selMinTime = newMaxTime - width;
            // Clamping the start to minTime can make the window narrower than before, when the
            // requested end lies less than one width after minTime.
            if (grInfo.selMinTime < grInfo.minTime && grInfo.minTime > DateTime.MinValue)
                grInfo.selMinTime = grInfo.minTime;
            // The scroll bar is updated to the new window before loading, so the thumb matches
            // what is being read.
            Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
            if (reload)
            {
                load = true;
                ClearLoadMessage();
                ReloadData(true);
            }
        }

        /// <summary>Reads the curves' data again in the background (all curves, or only the new ones).</summary>
        public void ReloadData(bool refreshAllCurves)
        {
            // load must have been set before any reading happens, and nothing is read once the
            // panel has been closed.
            if (!load || panel.IsDisposed)
                return;
            if (bwLoad != null && bwLoad.IsBusy)
            {
                reloadPending = true;
                timer1.Start();
                return;
            }
            // Without createThread, the load runs on the calling thread and LoadFinished follows
            // at once, so the control is blocked until the data is read.
            if (!createThread)
            {
                bw_DoWork(this, new DoWorkEventArgs(refreshAllCurves));
                LoadFinished();
                return;
            }
            bwLoad = new BackgroundWorker();
            bwLoad.DoWork += bw_DoWork;
            // RunWorkerCompleted is raised on the thread that started the worker, the UI thread
            // here, so LoadFinished can touch the controls.
            bwLoad.RunWorkerCompleted += (s, e) => LoadFinished();
            pb.Visible = true;
            setProgressBar();
            // The argument reaches bw_DoWork as DoWorkEventArgs.Argument, the same way as in the
            // synchronous call above.
            bwLoad.RunWorkerAsync(refreshAllCurves);
        }

        private void LoadFinished()
        {
            // The panel may have been closed while the worker ran, and then the finished load is
            // dropped.
            if (panel.IsDisposed)
                return;
            pb.Visible = false;
            CorrectIO();
            AxisChange();
            // Scale limits are applied after AxisChange, because AxisChange recomputes the
            // automatic ranges from the new data.
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
                LimitScaleCBEMA();
            else
                LimitScale();
            SetHideShowButtons();
            CursorsDraw();
            ZedGraf.Invalidate();
        }

        /// <summary>Keeps the progress bar in the middle of the graph.</summary>
        private void setProgressBar()
        {
            // Centred in the control, but never placed at a negative position when the control is
            // smaller than the bar.
            pb.Left = Math.Max(0, (Width - pb.Width) / 2);
            pb.Top = Math.Max(0, (Height - pb.Height) / 2);
        }

        /// <summary>Widens the range of times that can be shown to the data of the record and archive.</summary>
        private void setRange(SmpMeasNameDB measName, int collectionNum)
        {
            if (DS == null || measName == null)
                return;
            // Uses the graph's own session when it has one, otherwise the data source's default
            // session.
            DateRange r = DS.GetDateRange(measName, new ArchDescriptionDB((byte)collectionNum, measName.identifyDB), session ?? DS.DefaultSession);
            // Only a valid range with a real start widens the bounds; minTime.Ticks == 0 means no
            // start has been set yet, and then it takes the first one found.
            if (r != null && r.DateMin <= r.DateMax && r.DateMin > DateTime.MinValue)
            {
                if (grInfo.minTime.Ticks == 0 || r.DateMin < grInfo.minTime)
                    grInfo.minTime = r.DateMin;
                if (r.DateMax > grInfo.maxTime)
                    grInfo.maxTime = r.DateMax;
            }
            // The selected window is then forced inside the bounds; an end before the start is
            // reset to maxTime.
            if (grInfo.selMinTime < grInfo.minTime)
                grInfo.selMinTime = grInfo.minTime;
            if (grInfo.selMaxTime > grInfo.maxTime || grInfo.selMaxTime < grInfo.selMinTime)
                grInfo.selMaxTime = grInfo.maxTime;
        }

        /// <summary>Rows of the archive in the loaded window (the last rows when Last).</summary>
        private XPBaseCollection CreateCollection(int collNum, SmpMeasNameDB measName, IDisposable ses, bool Last)
        {
            // The archive descriptor is made from the collection number, cast to byte, and the
            // record's identifyDB; the rows read are those of the currently selected window.
            return DS.GetRows(measName, new ArchDescriptionDB((byte)collNum, measName.identifyDB), new DateRange(grInfo.selMinTime, grInfo.selMaxTime), GraphRow, ses, false, Last, false);
        }

        /// <summary>Asks for the loaded time window and reads the data for it.</summary>
        private void SetInterval()
        {
            using (Form f = new Form { Text = GlobalTR.SetTimeInterval, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 100), MinimizeBox = false, MaximizeBox = false })
            {
                // The pickers show local time, while grInfo keeps UTC, so the values are converted
                // both ways.
                DateTimePicker from = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "G", Location = new Point(10, 10), Width = 280, Value = grInfo.selMinTime.ToLocalTime() };
                DateTimePicker to = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "G", Location = new Point(10, 40), Width = 280, Value = grInfo.selMaxTime.ToLocalTime() };
                Button ok = new Button { Text = GlobalTR.OK, DialogResult = DialogResult.OK, Location = new Point(130, 70) };
                Button cancel = new Button { Text = GlobalTR.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(215, 70) };
                f.Controls.AddRange(new Control[] { from, to, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                // Cancel, or an end not after the start, leaves the window unchanged and reads
                // nothing.
                if (f.ShowDialog(this) != DialogResult.OK || to.Value <= from.Value)
                    return;
                grInfo.selMinTime = from.Value.ToUniversalTime();
                grInfo.selMaxTime = to.Value.ToUniversalTime();
            }
            // Only the scroll bar thumb moves here; the bounds minTime and maxTime stay the same.
            Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
            load = true;
            ClearLoadMessage();
            ReloadData(true);
        }

        private void ClosePanel(object sender, DockPanelEventArgs e)
        {
            RemovePanel(sender as DockPanel);
        }

        /// <summary>Closes the graph: stops loading and removes its dock panel.</summary>
        public virtual void RemovePanel(DockPanel panel)
        {
            // Loading is stopped and the pending-reload timer halted before the panel goes, so no
            // late reload runs against a removed panel.
            if (bwLoad != null && bwLoad.IsBusy)
                bwLoad.CancelAsync();
            timer1.Stop();
            if (panel != null && DockManager != null && !panel.IsDisposed)
                DockManager.RemovePanel(panel);
        }

        #endregion

        #region Voltage tolerance (CBEMA) chart

        /// <summary>Outline of the voltage tolerance regions (percent of nominal against duration in seconds).</summary>
        private void AddRegionCurve()
        {
            GraphPane gp = ZedGraf.GraphPane;
            // The labels are placed in data coordinates (seconds, percent) and drawn behind the
            // curves, so event points stay on top.
            gp.GraphObjList.Add(new TextObj(GlobalTR.ProhibitedRegion, 0.1, 160) { ZOrder = ZOrder.E_BehindCurves });
            gp.GraphObjList.Add(new TextObj(GlobalTR.NoInterruptionInFunctionRegion, 0.04, 92) { ZOrder = ZOrder.E_BehindCurves });
            gp.GraphObjList.Add(new TextObj(GlobalTR.NoDamageRegion, 0.3, 40) { ZOrder = ZOrder.E_BehindCurves });
            // The NaN point splits the outline into the upper and the lower line; points 4 and 6
            // are the right ends LimitScaleCBEMA moves.
            double[] x = { 0.01, 0.50, 0.50, 10, 3600, double.NaN, 3600, 10, 10, 0.50, 0.50, 0.02, 0.02 };
            double[] y = { 120, 120, 110, 110, 110, double.NaN, 90, 90, 80, 80, 70, 70, 0 };
            PointPairList list = new PointPairList();
            for (int i = 0; i < x.Length; i++)
                list.Add(x[i], y[i], "");
            LineItem crv = gp.AddCurve("RegionsCurve", list, ZedGraf.cFore, SymbolType.None);
            crv.Label.IsVisible = false;
            crv.Line.Width = 2;
            // A light, mostly transparent green fill marks the tolerated band under the outline.
            crv.Line.Fill = new Fill(Color.FromArgb(12, 0, 255, 0));
        }

        private void LimitScaleCBEMA()
        {
            // The limits use max, the largest duration and value found by NactiBodyCBEMA, so they
            // depend on the points read last.
            Scale X = ZedGraf.GraphPane.XAxis.Scale;
            Scale Y = ZedGraf.GraphPane.YAxis.Scale;
            // The duration axis starts at 0.01 s, the left end of the outline.
            if (X.Min < 0.01) X.Min = 0.01;
            if (X.Max > max.X) X.Max = max.X;
            if (Y.Min < 0) Y.Min = 0;
            if (Y.Max > max.Y) Y.Max = max.Y * 1.05;
            // The right end of the regions follows the longest event, in whole hours.
            int h = (int)(max.X - 1) / 3600 + 1;
            // The curve is looked up by the label given in AddRegionCurve; when it is missing,
            // only the axis limits change.
            CurveItem region = ZedGraf.GraphPane.CurveList["RegionsCurve"];
            if (region != null)
            {
                // Indexes 4 and 6 are the 3600 s ends of the upper and lower lines in the
                // AddRegionCurve arrays; changing those arrays moves these indexes.
                region.Points[4].X = h * 3600;
                region.Points[6].X = h * 3600;
            }
        }

        /// <summary>
        /// Voltage events of the legacy PQ event archive as points of the tolerance chart: duration
        /// in seconds against the event value in percent of the nominal voltage.
        /// </summary>
        private IPointList NactiBodyCBEMA(CurveData data, XPBaseCollection rows)
        {
            PointPairList list = new PointPairList();
            if (rows == null || data == null)
                return list;
            PropertyDescEx prop = data.prop as PropertyDescEx;
            foreach (object o in rows)
            {
                SmpArchivePQEventDB ev = o as SmpArchivePQEventDB;
                // Rows of other types are skipped.
                if (ev == null)
                    continue;
                // The duration is the stop time minus the start time in seconds. Events with zero
                // or negative duration cannot be placed on the time axis and are dropped, as are
                // events without a value.
                double dur = (ev.stopTimeN - ev.TimeN).TotalSeconds;
                double val = prop != null ? Convert.ToDouble(prop.GetValue(ev)) : double.NaN;
                if (dur <= 0 || double.IsNaN(val))
                    continue;
                // The largest duration and value are kept across calls, so LimitScaleCBEMA sees
                // the maximum over all curves loaded so far.
                if (dur > max.X) max.X = dur;
                if (val > max.Y) max.Y = val;
                // The point's tag is the event type and local start time, which ZedGraph can show
                // as the point's tooltip.
                list.Add(dur, val, ev.EventTypeC + "\n" + ev.TimeN.ToLocalTime().ToString(TimeFormat));
            }
            return list;
        }

        #endregion

        #region Toolbar

        private void ZoomByCursor(bool plus)
        {
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                if (gp.YAxisList.Count == 0)
                    continue;
                Kursors k = GetKursors(ZedGraf.MasterPane.PaneList.IndexOf(gp));
                // Zooms around cursor 1 when the pane has one, otherwise around the centre of the
                // view.
                PointPair c = k?.Kur1 ?? new PointPair((gp.XAxis.Scale.Max + gp.XAxis.Scale.Min) / 2, (gp.YAxisList[0].Scale.Max + gp.YAxisList[0].Scale.Min) / 2);
                // Every distance from the centre point is multiplied by f. For example, with Min
                // 0, Max 100, centre 40 and f 0.5, the view becomes 20 to 70.
                double f = plus ? 1 / LogDiv : LogDiv;
                Scale x = gp.XAxis.Scale;
                double min = c.X - (c.X - x.Min) * f, maxX = c.X + (x.Max - c.X) * f;
                // A zoom-in that would make the time span smaller than minZoomX is skipped for
                // that pane, so panes can end up with different spans.
                if (maxX - min < minZoomX)
                    continue;
                x.Min = min;
                x.Max = maxX;
            }
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
                LimitScaleCBEMA();
            else
                LimitScale();
            CursorsDraw();
        }

        private void BZoomPlus_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZoomByCursor(true);
        }

        private void BZoomMinus_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZoomByCursor(false);
        }

        private void BSacelToDefault(object sender, ItemClickEventArgs e)
        {
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                // Clears ZoomStack, so an undo cannot return to a zoom from before the reset; the
                // scales then go back to automatic and AxisChange recomputes them.
                gp.ZoomStack.Clear();
                gp.XAxis.Scale.MinAuto = gp.XAxis.Scale.MaxAuto = true;
                foreach (YAxis ax in gp.YAxisList)
                    ax.Scale.MinAuto = ax.Scale.MaxAuto = true;
            }
            AxisChange();
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA)
                LimitScaleCBEMA();
            else
                LimitScale();
            CursorsDraw();
        }

        /// <summary>Every Y axis (and with all the time axis too) back to automatic scale.</summary>
        public void AutoScaleAll(bool all)
        {
            // Switches axes to automatic scaling and recomputes them once; AxisChange recalculates
            // every pane.
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                foreach (YAxis ax in gp.YAxisList)
                    ax.Scale.MinAuto = ax.Scale.MaxAuto = true;
                if (all)
                    gp.XAxis.Scale.MinAuto = gp.XAxis.Scale.MaxAuto = true;
            }
            AxisChange();
            CursorsDraw();
        }

        private void BAutoScale_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Acts only when the button is pressed, not when it is released.
            if (BAutoScale.Down)
                AutoScaleAll(true);
        }

        /// <summary>Y axes scaled to the points inside the shown time range only.</summary>
        private void BautoScaleDisplayed_DownChanged(object sender, ItemClickEventArgs e)
        {
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                gp.IsBoundedRanges = BautoScaleDisplayed.Down;
            AutoScaleAll(false);
        }

        /// <summary>Every unit on its own axis, or the units sharing the first axis.</summary>
        private void BSeparateAxis_DownChanged(object sender, ItemClickEventArgs e)
        {
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                for (int i = 0; i < gp.YAxisList.Count; i++)
                    gp.YAxisList[i].IsVisible = BSeparateAxis.Down || i == 0;
            AxisChange();
            ZedGraf.Invalidate();
        }

        private void BLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Holding only Shift passes true as the second argument of MoveToNextPoint; another
            // key held with it counts as no Shift.
            MoveToNextPoint(false, Control.ModifierKeys == Keys.Shift, 0);
        }

        private void BRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToNextPoint(true, Control.ModifierKeys == Keys.Shift, 0);
        }

        private void BNextCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectNextCurve(true, true);
        }

        private void BPrevCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectNextCurve(false, true);
        }

        private void BNextHigher_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToNextPoint(true, false, 1);
        }

        private void BPrevHigher_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToNextPoint(false, false, 1);
        }

        private void BNextLower_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToNextPoint(true, false, 2);
        }

        private void BPrevLower_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToNextPoint(false, false, 2);
        }

        private void BShowAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem ci in gp.CurveList)
                    if (!ci.IsVisible)
                        CurveSetVisibility(gp, ci, true);
            CorrectIOn();
            ZedGraf.Invalidate();
            SetHideShowButtons();
        }

        private GraphPane SelPane
        {
            get { return grdata?.selPane ?? ZedGraf.GraphPane; }
        }

        private void BHideSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag arguments pick what is hidden: the selected curve, all curves of its phase,
            // or all curves of its name.
            HideShowCurves(grdata.selCurve, false, false, SelPane);
        }

        private void BHidePhase_ItemClick(object sender, ItemClickEventArgs e)
        {
            HideShowCurves(grdata.selCurve, true, false, SelPane);
        }

        private void BHideName_ItemClick(object sender, ItemClickEventArgs e)
        {
            HideShowCurves(grdata.selCurve, false, true, SelPane);
        }

        private void BHideAxis_ItemClick(object sender, ItemClickEventArgs e)
        {
            GraphPane gp = SelPane;
            if (grdata.selCurve < 0 || grdata.selCurve >= gp.CurveList.Count)
                return;
            // Hides the whole Y axis of the selected curve; an out-of-range selection does
            // nothing.
            AxVisible(gp, gp.CurveList[grdata.selCurve].YAxisIndex, false);
            SetHideShowButtons();
        }

        private void BRemoveSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Delete(false, false, false);
        }

        private void BRemovePhase_ItemClick(object sender, ItemClickEventArgs e)
        {
            Delete(false, true, false);
        }

        private void BRemoveName_ItemClick(object sender, ItemClickEventArgs e)
        {
            Delete(false, false, true);
        }

        private void BRemoveAxis_ItemClick(object sender, ItemClickEventArgs e)
        {
            Delete(true, false, false);
        }

        private void BPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZedGraf.DoPrint();
        }

        private void BPageSetup_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZedGraf.DoPageSetup();
        }

        /// <summary>Energy of the selected record between the cursors (or in the loaded range).</summary>
        private void BCalculateEnergy_ItemClick(object sender, ItemClickEventArgs e)
        {
            CurveData cd = GetCurrentCurveData();
            if (cd == null || cd.measName == null)
                return;
            Kursors k = GetKursors(GetSelPaneID(0));
            DateRange range = new DateRange(grInfo.selMinTime, grInfo.selMaxTime);
            // The range is the loaded window unless both cursors are set; then it is the time
            // between them, in time order.
            if (k?.Kur1 != null && k.Kur2 != null)
            {
                DateTime a = CursorTime(k.Kur1), b = CursorTime(k.Kur2);
                range = a < b ? new DateRange(a, b) : new DateRange(b, a);
            }
            // Without a main window, the energy form uses a divisor of 1000, the prefix "k" and
            // the format "F3".
            using (EnergyForm f = new EnergyForm(cd.measName, DS, range, null, mainform == null ? 1000u : mainform.Ediv, mainform?.Epref ?? "k", mainform?.EFormat ?? "F3"))
                f.ShowDialog(this);
        }

        /// <summary>The hide buttons work only while a visible curve is selected; show all only while one is hidden.</summary>
        private void SetHideShowButtons()
        {
            GraphPane gp = SelPane;
            // A selection counts only while its curve is visible, so hiding the selected curve
            // disables the hide and remove buttons.
            bool sel = grdata != null && grdata.selCurve >= 0 && grdata.selCurve < gp.CurveList.Count && gp.CurveList[grdata.selCurve].IsVisible;
            BHideSelected.Enabled = BHidePhase.Enabled = BHideName.Enabled = BHideAxis.Enabled = sel;
            BRemoveSelected.Enabled = BRemovePhase.Enabled = BRemoveName.Enabled = BRemoveAxis.Enabled = sel;
            bool hidden = false;
            foreach (GraphPane p in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem ci in p.CurveList)
                    if (!ci.IsVisible && ci.Label.IsVisible)
                        hidden = true;
            BShowAll.Enabled = hidden;
        }

        private void cmLOG_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // A click on an item toggles it and keeps the menu open.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                e.Cancel = true;
        }

        private void cmLOG_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
            if (item == null)
                return;
            // ToolStripMenuItem.Checked is toggled by hand here; with the menu kept open, several
            // items can be switched in a row.
            item.Checked = !item.Checked;
        }

        #endregion
    }

    /// <summary>How a curve's values are drawn (CurveData.ViewType): the values as they are, a column per interval, or percent.</summary>
    public static class CurveDataViewType
    {
        /// <summary>
        /// The values as they are.
        /// </summary>
        public const int None = 0;
        /// <summary>
        /// One column per interval.
        /// </summary>
        public const int Column = 1;
        /// <summary>
        /// Values shown in percent.
        /// </summary>
        public const int Percent = 2;
    }

    /// <summary>View types of archive statistics curves, the same numbers as CurveDataViewType.</summary>
    public static class ModelArchStaticsViewType
    {
        /// <summary>
        /// Same value as CurveDataViewType.None, so the two sets can be compared directly.
        /// </summary>
        public const int Record = 0;
        public const int Column = 1;
        public const int Percent = 2;
    }
}
