/*
 * Handles selection, highlighting and removal in a multi-pane ZedGraph chart: it rotates the Y
 * axis list so a chosen axis becomes the front axis at index 0, steps the selected curve, moves
 * cursor 1 to neighbouring data points and deletes curves or whole axes. The state shared across
 * these methods is grdata.selPane, grdata.selCurve, grdata.Curve_X_Ax, curveDataIO and IOSelected,
 * with cursor positions kept in front-axis units. Every axis rotation also remaps each curve's
 * YAxisIndex, and SelectedRefresh redraws the highlight from that state. Deletions end in
 * AfterRemove, which rebuilds curveDataIO through CorrectIO before SelectedRefresh reads it to set
 * IOSelected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;

using QUADETOR.Types;

using ENVIS.Model;
using DevExpress.Utils.Drawing;
using QUADETOR.Lib;
using System.Linq;

using System.Diagnostics;
using DevExpress.XtraReports.Design;



namespace ENVIS.Facade
{
    public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
    {
        #region others

        /// <summary>
        /// Brings Y axis number index to the front by rotating the axis list, then remaps curve
        /// axis indices and cursor Y values to match. Index 0, an index past the list, or an axis
        /// tagged "LOG" leaves everything unchanged.
        /// </summary>
        public void SelectAx(ZedGraph.GraphPane gp, int index)
        {
            if (index <= 0)
                return;
            var ax = gp.YAxisList;
            var crvs = gp.CurveList;
            if (ax.Count <= index || (string)ax[index].Tag == "LOG" || index == 0)
                return;
            ax[0].MajorGrid.IsVisible = false;
            // cnt is the number of single right rotations, each moving the last axis to the front,
            // needed to put the axis at index in front. Example: with axes [a,b,c,d] and index 1,
            // cnt is 3, giving [d,a,b,c], [c,d,a,b], then [b,c,d,a].
            int cnt = ax.Count - index;

            for (int i = 0; i < cnt; i++)
            {
                ax.Insert(0, ax[ax.Count - 1]);
                ax.RemoveAt(ax.Count - 1);
            }
            for (int i = 0; i < crvs.Count; i++)
            {
                // Each rotation adds one to every axis position, so a curve moves by cnt modulo
                // the axis count. In the example, a curve on b goes from (1+3)%4 = 0 to the front,
                // and a curve on a goes to 3.
                crvs[i].YAxisIndex = (crvs[i].YAxisIndex + cnt) % (ax.Count);
            }
            if ((string)ax[0].Tag != "IO")
                ax[0].MajorGrid.IsVisible = true;

            // Cursor Y values are held in front-axis units. The old front axis now sits at
            // position cnt, so each value is turned into a pixel with the old axis and read back
            // with the new front axis, which keeps the cursor at the same place on screen.
            var kurs = GetKursors(GetSelPaneID(-1));
            if (kurs != null)
            {
                if (kurs.Kur1 != null)
                    kurs.Kur1.Y = ax[0].Scale.ReverseTransform(ax[cnt].Scale.Transform(kurs.Kur1.Y));
                if (kurs.Kur2 != null)
                    kurs.Kur2.Y = ax[0].Scale.ReverseTransform(ax[cnt].Scale.Transform(kurs.Kur2.Y));
            }

            CursorsDraw();
            AxisChange();
            SelectedRefresh();
        }

        /// <summary>
        /// Rotates the Y axes by one place. left moves the last axis to the front, and the other
        /// direction moves the front axis to the end. When the only axis is tagged "LOG", no
        /// rotation is done and only the X-axis selection flag is cleared.
        /// </summary>
        public void SelectNext(bool left)
        {
            var ax = ZedGraf.GraphPane.YAxisList;
            var crvs = ZedGraf.GraphPane.CurveList;
            if (((string)ax[0].Tag == "LOG") & (ax.Count == 1))
            {
                grdata.Curve_X_Ax = false;
            }
            else
            {
                // The loop rotates by one step at a time and repeats while the front axis is LOG.
                // If every axis is LOG, it stops after one full round.
                int steps = 0;
                do
                {
                    ax[0].MajorGrid.IsVisible = false;
                    if (left)
                    {
                        ax.Insert(0, ax[ax.Count - 1]);
                        ax.RemoveAt(ax.Count - 1);
                        for (int i = 0; i < crvs.Count; i++)
                        {
                            // A left rotation shifts every axis up by one, so curve indices are
                            // raised, and the last index wraps to 0.
                            if (crvs[i].YAxisIndex == ax.Count - 1)
                                crvs[i].YAxisIndex = 0;
                            else
                                crvs[i].YAxisIndex++;
                        }
                    }
                    else
                    {
                        ax.Add(ax[0]);
                        ax.RemoveAt(0);
                        for (int i = 0; i < crvs.Count; i++)
                        {
                            // A right rotation shifts every axis down by one, so curve indices are
                            // lowered, and 0 wraps to the last index.
                            if (crvs[i].YAxisIndex == 0)
                                crvs[i].YAxisIndex = ax.Count - 1;
                            else
                                crvs[i].YAxisIndex--;
                        }
                    }
                    // Here the IO axis is recognised by its title text. SelectAx recognises it by
                    // the "IO" tag.
                    if (ax[0].Title.Text != "[IO]")
                        ax[0].MajorGrid.IsVisible = true;
                } while ((string)ax[0].Tag == "LOG" && ++steps < ax.Count); //preskakuje logaritmické pozice
            }

            AxisChange();
            SelectedRefresh();
        }

        /// <summary>
        /// Moves grdata.selCurve to the next curve in the chosen direction, wrapping at both ends
        /// and trying each curve at most once. When moveCursor is set, it also snaps cursor 1 to
        /// that curve's point nearest the cursor X.
        /// </summary>
        private void SelectNextCurve(bool right, bool moveCursor)
        {
            var gp = (grdata.selPane == null) ? ZedGraf.GraphPane : grdata.selPane;

            grdata.Curve_X_Ax = false;
            bool ok = false;
            int oldSelCurve = grdata.selCurve;
            // The loop runs cnt times, so the search stops after one full round. With an empty
            // curve list it never runs, ok stays false and the selection becomes -1.
            int cnt = gp.CurveList.Count;
            for (int i = 0; i < cnt; i++)
            {
                if (right)
                    grdata.selCurve++;
                else
                    grdata.selCurve--;
                // Stepping left from -1 or 0 gives a negative value, which wraps to the last
                // curve.
                if (grdata.selCurve < 0)
                    grdata.selCurve = gp.CurveList.Count - 1;
                if (grdata.selCurve >= gp.CurveList.Count)
                {
                    if (gp.CurveList.Count == 0)
                        grdata.selCurve = -1;
                    else
                        grdata.selCurve = 0;
                }

                var cu = gp.CurveList[grdata.selCurve];
                // A curve can be chosen only if it is visible and either has a visible legend
                // label or is one of the IO curves in curveDataIO with non-empty label text.
                if (cu.IsVisible)
                {
                    if (cu.Label.IsVisible)
                    {
                        ok = true;
                        break;
                    }
                    for (int t = 0; t < curveDataIO.Count; t++)
                    {
                        if (curveDataIO[t] == cu.Tag)
                            if (!string.IsNullOrEmpty(cu.Label.Text))
                            {
                                ok = true;
                            }
                    }
                    if (ok)
                        break;
                }
            }
            var kurs = GetKursors(GetSelPaneID(0));
            if (ok == false)
                grdata.selCurve = -1;
            else if (moveCursor)
            {
                if (kurs?.Kur1 != null)
                {
                    var cu = gp.CurveList[grdata.selCurve];
                    var pnt = FindPoint(cu, kurs.Kur1.X);
                    if (pnt != null)
                    {
                        // Once the curve's axis is rotated to the front its YAxisIndex is normally
                        // 0, so ConvertY leaves the point unchanged. The conversion only matters
                        // when SelectAx declined to rotate, for example for a LOG axis.
                        SelectAx(gp, cu.YAxisIndex);
                        MoveCursor(gp, ConvertY(gp, cu.YAxisIndex, pnt), true, true, true);
                    }
                }
            }
            // The cursor panels and the main/harmonic display are only rebuilt when the selection
            // actually changed. The highlight is refreshed in every case.
            if (grdata.selCurve != oldSelCurve)
            {
                if (grdata.KurzorPos.Count > 0)
                    showMainAndHarm(0);
                ShowCursorsPanels();
            }
            SelectedRefresh();
        }

        /// <summary>
        /// Looks for the point nearest X in the curve and in every curve returned by getAll for it,
        /// and keeps the one with the smallest X distance. On a tie the earlier candidate wins, so
        /// the curve's own point is preferred.
        /// </summary>
        private ZedGraph.PointPair FindPoint(ZedGraph.CurveItem curve, double X)
        {
            var point = FindPoint(curve.Points, X);
            foreach (var cu in getAll(curve))
            {
                var pnt = FindPoint(cu.Points, X);
                if (pnt != null)
                {
                    if (point == null)
                        point = pnt;
                    else
                    {
                        if (Math.Abs(pnt.X - X) < Math.Abs(point.X - X))
                            point = pnt;
                    }
                }
            }
            return point;
        }
        /// <summary>
        /// Finds the point nearest X among points with X no greater than the selection end time and
        /// with a finite Y. It returns null for a null or empty list, or when no point qualifies.
        /// </summary>
        private ZedGraph.PointPair FindPoint(ZedGraph.IPointList points, double X)
        {
            if (points == null)
                return null;

            double maxX = ZedGraph.XDate.DateTimeToXLDate(grInfo.selMaxTime);

            int cnt = points.Count;
            if (cnt < 1)
                return null;

            // x1 and x2 are the first and last finite X values. Comparing them tells whether the
            // list runs in ascending or descending X order, so the scan can run from low X to high
            // X either way.
            double x1 = 0;
            for (int i = 0; i < cnt; i++)
            {
                x1 = points[i].X;
                if (!QUADETORConvert.IsNaNorInfinity(x1))
                    break;
            }
            double x2 = 0;
            for (int i = cnt - 1; i >= 0; i--)
            {
                x2 = points[i].X;
                if (!QUADETORConvert.IsNaNorInfinity(x2))
                    break;
            }
            ZedGraph.PointPair point;
            ZedGraph.PointPair prevPoint = null;
            if (x2 >= x1)
            {
                for (int i = 0; i < cnt; i++)
                {
                    point = points[i];
                    if ((point.X >= X) && (point.X <= maxX))
                    {
                        if (!Double.IsNaN(point.Y) && !Double.IsInfinity(point.Y))
                        {
                            bool ok = false;

                            // After finding the first qualifying point at or beyond X, the search
                            // walks back to the nearest earlier point with a finite Y, which lies
                            // below X, and returns whichever of the two is closer. Example: with X
                            // values 1, 2, 3 and X=2.4, point 3 is 0.6 away and point 2 is 0.4
                            // away, so point 2 is returned. On a tie the point at or beyond X
                            // wins.
                            for (int t = i - 1; t >= 0; t--)
                            {
                                prevPoint = points[t];
                                if (!Double.IsNaN(prevPoint.Y) && !Double.IsInfinity(prevPoint.Y))
                                {
                                    ok = true;
                                    break;
                                }
                            }
                            if (ok && Math.Abs(prevPoint.X - X) < Math.Abs(point.X - X))
                                return prevPoint;
                            else
                                return point;
                        }
                    }
                }
            }
            else
            {
                // This branch mirrors the ascending case for a list stored in descending X order,
                // so it scans from the end and checks neighbours at higher indices.
                for (int i = cnt - 1; i >= 0; i--)
                {
                    point = points[i];
                    if ((point.X >= X) && (point.X <= maxX))
                    {
                        if (!Double.IsNaN(point.Y) && !Double.IsInfinity(point.Y))
                        {
                            bool ok = false;

                            for (int t = i + 1; t < cnt; t++)
                            {
                                prevPoint = points[t];
                                if (!Double.IsNaN(prevPoint.Y) && !Double.IsInfinity(prevPoint.Y))
                                {
                                    ok = true;
                                    break;
                                }
                            }
                            if (ok && Math.Abs(prevPoint.X - X) < Math.Abs(point.X - X))
                                return prevPoint;
                            else
                                return point;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// znovu provede potřebné nastavení
        /// </summary>
        public void SelectedRefresh()
        {
            foreach (ZedGraph.GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                foreach (ZedGraph.CurveItem cu in gp.CurveList)
                {
                    if (cu is ZedGraph.LineItem)
                    {
                        if (((ZedGraph.LineItem)cu).Line.Width < 3)
                            ((ZedGraph.LineItem)cu).Line.Width = 1f;
                    }
                    else if (cu is ZedGraph.BarItem)
                    {
                        var bar = ((ZedGraph.BarItem)cu).Bar.Border;
                        if (bar.IsVisible)
                            bar.IsVisible = false;
                    }
                    if (cu.Label.FontSpec != null)
                        cu.Label.FontSpec.IsBold = false;
                }
                foreach (ZedGraph.YAxis ax in gp.YAxisList)
                    ax.MajorTic.PenWidth = 1;
                gp.XAxis.MajorTic.PenWidth = 1f;
            }
            var gp2 = grdata.selPane;
            if (gp2 != null)
            {
                if (grdata.Curve_X_Ax)
                {
                    if (gp2.YAxisList.Count > 0)
                    {
                        gp2.YAxisList[0].MajorTic.PenWidth = 2;
                    }
                    IOSelected = -1;

                }
                else
                {
                    gp2.XAxis.MajorTic.PenWidth = 2f;

                    ZedGraph.CurveList crvs = gp2.CurveList;

                    // A selection that is -1 or past the end of the list gets no curve highlight,
                    // and IOSelected then keeps its earlier value.
                    if (grdata.selCurve >= 0 && crvs.Count > grdata.selCurve)
                    {
                        var cu = gp2.CurveList[grdata.selCurve];

                        if (cu is ZedGraph.LineItem)
                        {
                            var line = ((ZedGraph.LineItem)cu).Line;
                            if (line.Width == 1f)
                                line.Width = 2f;
                            // Making the selected line the top-most curve draws it over the
                            // others.
                            gp2.CurveList.TopMostCurveIndex = grdata.selCurve;
                        }
                        else if (cu is ZedGraph.BarItem)
                        {
                            ((ZedGraph.BarItem)cu).Bar.Border.IsVisible = true;
                        }
                        if (gp2.CurveList[grdata.selCurve].Label.FontSpec != null)
                            gp2.CurveList[grdata.selCurve].Label.FontSpec.IsBold = true;

                        IOSelected = -1;
                        int cnt = curveDataIO.Count;
                        // IOSelected becomes the selected curve's row in curveDataIO, or -1 if it
                        // has none. When the "[IO]" axis labels overlap, BaseTic is set to that
                        // row so the selected row's label is the one placed.
                        for (int i = 0; i < cnt; i++)
                        {
                            if (curveDataIO[i] == crvs[grdata.selCurve].Tag)
                            {
                                IOSelected = i;
                                var ai = gp2.YAxisList["[IO]"];
                                if (ai == null || !ai.Scale.isLabelOverlap)
                                    break;
                                ai.Scale.BaseTic = i;
                                break;
                            }
                        }

                    }
                }
            }
            ZedGraf.Invalidate();
            SetHideShowButtons();
        }

        /// <summary>
        /// Saves the graph settings only while autoSave is on. Otherwise the call does nothing.
        /// </summary>
        public void save()
        {
            if (autoSave)
                DS.SaveGraph(grInfo);
        }

        /// <summary>
        /// jen v režimu kurzory - xtraLayoutControl nereaguje
        /// </summary>
        private void Graf_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Key handling is ignored while pb is visible. Only Shift alone counts, because
            // ModifierKeys is compared for equality, so Ctrl+Shift+arrow does nothing.
            ToolTipHide();
            if (pb.Visible) return;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (Control.ModifierKeys == Keys.Shift)
                        MoveToNextPoint(false, true, 0);
                    break;
                case Keys.Right:
                    if (Control.ModifierKeys == Keys.Shift)
                        MoveToNextPoint(true, true, 0);
                    break;
            }
        }

        /// <summary>
        /// Removes every curve on Y axis yID of the selected pane, or of the main pane when none is
        /// selected, then removes the axis itself. The follow-up cleanup runs only if ClearYax
        /// reports success.
        /// </summary>
        private void DeleteAxis(int yID)
        {
            var gp = grdata.selPane;
            if (gp == null)
                gp = ZedGraf.GraphPane;

            if (gp.YAxisList.Count > 0)
            {
                ZedGraph.CurveList crvs = gp.CurveList;
                // i only advances when no curve is removed, because RemoveCurve takes the curve
                // out of the list and the next curve moves down into position i.
                for (int i = 0; i < crvs.Count;)
                {
                    if (crvs[i].YAxisIndex == yID)
                        RemoveCurve(crvs[i]);
                    else
                        i++;
                }
                if (ClearYax(gp, yID))
                    AfterRemove();
            }
        }
        /// <summary>
        /// Deletes according to the flags, checked in this order: axis removes every curve on the
        /// selected curve's axis and then the axis, phase removes curves of the same phase across
        /// all panes, name removes curves of the same name across all panes, and with no flag set
        /// only the selected curve goes. Nothing happens without a valid selection.
        /// </summary>
        private void Delete(bool axis, bool phase, bool name)
        {
            var gp = grdata.selPane;
            if (gp == null)
                gp = ZedGraf.GraphPane;
            ZedGraph.CurveList crvs = gp.CurveList;

            if (grdata.selCurve >= crvs.Count || grdata.selCurve < 0)
                return;
            if (axis)
            {
                if (gp.YAxisList.Count > 0)
                {
                    int yax = crvs[grdata.selCurve].YAxisIndex;
                    for (int i = 0; i < crvs.Count;)
                    {
                        if (crvs[i].YAxisIndex == yax)
                            RemoveCurve(crvs[i]);
                        else
                            i++;
                    }
                    // When the axis cannot be cleared, the method returns without calling
                    // AfterRemove.
                    if (!ClearYax(gp, yax))
                        return;
                }
            }
            else
            {
                var cd = (crvs[grdata.selCurve].Tag as CurveData);
                if (phase)
                {
                    // A phase of -1 or lower removes nothing, but AfterRemove still runs.
                    int ph = getCurvePhase(cd);
                    if (ph > -1)
                    {
                        foreach (ZedGraph.GraphPane gp2 in ZedGraf.MasterPane.PaneList)
                        {
                            crvs = gp2.CurveList;
                            for (int i = crvs.Count - 1; i >= 0; i--)
                            {
                                // RemoveCurve can take several curves out at once, through getAll,
                                // so the list can shrink by more than one. The index is therefore
                                // clamped to the new end, and the loop stops once the list is
                                // empty.
                                if (i >= crvs.Count)
                                    i = crvs.Count - 1;
                                if (i < 0)
                                    break;
                                if (getCurvePhase((crvs[i].Tag as CurveData)) == ph)
                                {
                                    RemoveCurve(crvs[i]);
                                }
                            }
                        }
                    }
                }
                else if (name)
                {
                    // A curve with no name cancels the whole operation, so AfterRemove is skipped.
                    string snp = getCurveName(cd);
                    if (snp == null)
                        return;
                    foreach (ZedGraph.GraphPane gp2 in ZedGraf.MasterPane.PaneList)
                    {
                        crvs = gp2.CurveList;
                        for (int i = crvs.Count - 1; i >= 0; i--)
                        {
                            if (i >= crvs.Count)
                                i = crvs.Count - 1;
                            if (i < 0)
                                break;
                            if (getCurveName((crvs[i].Tag as CurveData)) == snp)
                            {
                                RemoveCurve(crvs[i]);
                            }
                        }
                    }

                }
                else
                    RemoveCurve(crvs[grdata.selCurve]);
            }
            AfterRemove();
        }

        /// <summary>
        /// Runs the shared cleanup after a deletion. If ClearUnassignedYAx returns false it stops.
        /// Otherwise it clamps the selection to the last remaining curve, or to -1 when the pane is
        /// empty, and rebuilds the IO rows before the highlight is refreshed.
        /// </summary>
        private void AfterRemove()
        {
            if (!ClearUnassignedYAx())
                return;
            var gp = grdata.selPane;
            if (gp == null)
                gp = ZedGraf.GraphPane;
            ZedGraph.CurveList crvs = gp.CurveList;
            if (grdata.selCurve >= crvs.Count)
                grdata.selCurve = crvs.Count - 1;

            CorrectIO();
            CorrectIOn();
            SelectedRefresh();
        }

        private void RemoveCurve(ZedGraph.CurveItem curve)
        {
            RemoveCurve(curve, true);
        }
        /// <summary>
        /// Removes the curve, and every curve returned by getAll for it, from all panes. When
        /// RemoveFromDB is set, its CurveData is also deleted. A locking failure is ignored and
        /// other failures are only logged, so the curve still leaves the graph even if the delete
        /// fails.
        /// </summary>
        private void RemoveCurve(ZedGraph.CurveItem curve, bool RemoveFromDB)
        {
            if (curve == null)
                return;
            // The related curves are removed before the delete and the curve itself after it.
            foreach (var crv in getAll(curve))
            {
                foreach (ZedGraph.GraphPane gp in ZedGraf.MasterPane.PaneList)
                {
                    var crvs = gp.CurveList;
                    crvs.Remove(crv);
                }
            }
            if (RemoveFromDB == true)
            {
                try
                {
                    if (curve.Tag is ENVIS.Model.CurveData)
                        (curve.Tag as ENVIS.Model.CurveData).Delete();
                }
                catch (DevExpress.Xpo.DB.Exceptions.LockingException) { }
                catch (Exception err)
                {
                    log.Debug(err.Message, err);
                }
            }
            foreach (ZedGraph.GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                var crvs = gp.CurveList;
                crvs.Remove(curve);
            }
        }

        /// <summary>
        /// Rebuilds curveDataIO from the curves on the main pane's "[IO]" axis and gives each
        /// distinct CurveData its own row number, in curve order. Without such an axis the list is
        /// left empty.
        /// </summary>
        private void CorrectIO()
        {
            int ioID = ZedGraf.GraphPane.YAxisList.IndexOf("[IO]");

            curveDataIO = new List<CurveData>();
            if (ioID >= 0)
            {
                foreach (var cu in ZedGraf.GraphPane.CurveList)
                {
                    if (cu.YAxisIndex == ioID)
                    {
                        if (cu.Tag is ENVIS.Model.CurveData)
                        {
                            var crv = (cu.Tag as ENVIS.Model.CurveData);
                            int ind = curveDataIO.Count;
                            // Several curves can share one CurveData. They reuse its existing row,
                            // so with curves A, B and another A, the rows are 0, 1 and 0.
                            for (int i = 0; i < curveDataIO.Count; i++)
                            {
                                if (curveDataIO[i] == crv)
                                {
                                    ind = i;
                                    break;
                                }
                            }
                            if (ind == curveDataIO.Count)
                                curveDataIO.Add(crv);

                            // The non-NaN Y values of a curve are rewritten to its row number, so
                            // the curve draws as a flat line on that row. The rewrite is skipped
                            // when the first point already holds the row.
                            if (cu.Points != null)
                                if ((cu.Points.Count > 0) && (cu.Points[0].Y != ind))
                                {
                                    for (int i = 0; i < cu.Points.Count; i++)
                                    {
                                        if (!Double.IsNaN(cu.Points[i].Y))
                                            cu.Points[i].Y = ind;
                                    }
                                }
                        }
                    }
                }
                // The last tick is the highest row. With no IO curves this gives -1.
                ZedGraf.GraphPane.YAxisList[ioID].MajorTic.MaxTickValue = curveDataIO.Count - 1;
            }
        }
        private void CorrectIOn()
        {
            foreach (var gp in ZedGraf.MasterPane.PaneList)
            {
                if (gp.YAxisList.IndexOf("[IO\u200A]") >= 0)
                {
                    int ptr = 0;

                    foreach (var cu in gp.CurveList)
                    {
                        if ((cu.Points is ZedGraph.ByteYArrayList) && (cu.IsVisible))
                        {
                            (cu.Points as ZedGraph.ByteYArrayList).add = ptr;
                            ptr = ptr + 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// nalezne další hodnotu mi mi a kurzorem 1, není-li určeno jinak, je to vždy viditelná křivka
        /// </summary>
        private void MoveToNextPoint(bool right, bool LPosun, int t)
        {
            // Moves cursor 1 to the next qualifying point of the selected curve, or of its related
            // curves, to the right or left. If no point is found, it offers to scroll the view in
            // that direction.
            var gp = (grdata.selPane == null) ? ZedGraf.GraphPane : grdata.selPane;

            var kurs = GetKursors(GetSelPaneID(0));
            if (kurs?.Kur1 != null)
            {
                // A missing or hidden selection is replaced by the next selectable curve without
                // moving the cursor. If none exists, nothing happens.
                if (grdata.selCurve < 0 || (!gp.CurveList[grdata.selCurve].IsVisible))
                    SelectNextCurve(true, false);
                if (grdata.selCurve < 0)
                    return;

                var curve = gp.CurveList[grdata.selCurve];
                double ky = kurs.Kur1.Y, kx = kurs.Kur1.X;
                // t selects the Y filter: 1 accepts only values above cursor 1's Y, 2 only values
                // below it, and anything else accepts every value.
                Predicate<double> Ypredicate;
                if (t == 1)
                    Ypredicate = (val) => { return val > ky; };
                else
                    if (t == 2)
                    Ypredicate = (val) => { return val < ky; };
                else
                    Ypredicate = (val) => { return true; };

                if (LPosun)
                {
                    // The long jump moves the search start by 0.0999 of the visible X range.
                    // Example: an axis from 0 to 100 gives a start 9.99 further on, so the next
                    // point is searched beyond that.
                    double len = ((gp.XAxis.Scale.Max - gp.XAxis.Scale.Min) * 0.0999);
                    if (right)
                        kx = kx + len;
                    else
                        kx = kx - len;
                }
                double minX, maxX;
                // The search is limited to the selected time span, converted to ZedGraph date
                // values.
                minX = ZedGraph.XDate.DateTimeToXLDate(grInfo.selMinTime);
                maxX = ZedGraph.XDate.DateTimeToXLDate(grInfo.selMaxTime);
                SelectAx(gp, curve.YAxisIndex);

                ZedGraph.PointPair pnt = null;
                // Only curves tagged with CurveData are searched. For any other curve pnt stays
                // null and the scroll branch runs.
                var crvData = curve.Tag as CurveData;
                if (crvData != null)
                {
                    double e = 0;
                    if (crvData.ViewType == 1)
                    {
                        // For ViewType 1 points the X is shifted back by about half an interval
                        // before the search (JALTAROInterval*30 seconds), and the shift is added
                        // back to the result. So the search works on the shifted points, but the
                        // cursor lands at the original time.
                        e = (grInfo.JALTAROInterval * 30 - 0.0001) * second;
                        kx = kx - e;
                    }

                    pnt = FindPoint(curve, right, kx, minX, maxX, Ypredicate, 1);
                    foreach (var cu in this.getAll(curve))
                    {
                        var pnt2 = FindPoint(cu, right, kx, minX, maxX, Ypredicate, 1);
                        if (pnt2 != null)
                        {
                            if (pnt == null)
                                pnt = pnt2;
                            else
                            {
                                // Among the curve and its related curves, the candidate nearest in
                                // the direction of travel wins: the smallest X when moving right,
                                // the largest when moving left.
                                if (right)
                                {
                                    if (pnt2.X < pnt.X)
                                        pnt = pnt2;
                                }
                                else
                                {
                                    if (pnt2.X > pnt.X)
                                        pnt = pnt2;
                                }
                            }
                        }
                    }
                    if (crvData.ViewType == 1 && pnt != null)
                    {
                        pnt = new ZedGraph.PointPair(pnt.X + e, pnt.Y);
                    }
                }

                if (pnt != null)
                {
                    MoveCursor(gp, ConvertY(gp, curve.YAxisIndex, pnt), true, true, true);
                }
                else
                {
                    // The scroll animation is offered only when the scrollbar still has room in
                    // that direction.
                    if (right && Hscroll.Value + Hscroll.LargeChange < Hscroll.Maximum)
                        Hscroll.ShowAnim(true);
                    else
                        if (!right && Hscroll.Value > Hscroll.Minimum)
                        Hscroll.ShowAnim(false);
                }
            }
        }
        /// <summary>
        /// Returns the step-th point past kx in the given direction whose X lies inside [minX,
        /// maxX] and whose finite Y satisfies Ypredicate. kx itself is excluded. A step of 1 or
        /// less returns the first match. It returns null for an empty curve or when too few points
        /// match.
        /// </summary>
        private ZedGraph.PointPair FindPoint(ZedGraph.CurveItem curve, bool right, double kx, double minX, double maxX, Predicate<double> Ypredicate, int step)
        {
            int cnt = curve.Points.Count;
            if (cnt <= 0)
                return null;

            ZedGraph.PointPair pnt;

            // The first and last finite X values show whether points are stored in ascending or
            // descending X order. Each branch then scans outward from kx, so matches come in order
            // of distance.
            double x1 = 0;
            for (int i = 0; i < cnt; i++)
            {
                x1 = curve[i].X;
                if (!QUADETORConvert.IsNaNorInfinity(x1))
                    break;
            }
            double x2 = 0;
            for (int i = cnt - 1; i >= 0; i--)
            {
                x2 = curve[i].X;
                if (!QUADETORConvert.IsNaNorInfinity(x2))
                    break;
            }

            if (right)
            {
                if (x2 >= x1)
                    for (int i = 0; i < cnt; i++)
                    {
                        pnt = curve.Points[i];
                        if ((pnt.X > kx) && (pnt.X <= maxX))
                        {
                            if (!QUADETORConvert.IsNaNorInfinity(pnt.Y) && Ypredicate(pnt.Y))
                            {
                                step--;
                                if (step <= 0)
                                    return pnt;
                            }
                        }
                    }
                else
                    for (int i = cnt - 1; i >= 0; i--)
                    {
                        pnt = curve.Points[i];
                        if ((pnt.X > kx) && (pnt.X <= maxX))
                        {
                            if (!QUADETORConvert.IsNaNorInfinity(pnt.Y) && Ypredicate(pnt.Y))
                            {
                                step--;
                                if (step <= 0)
                                    return pnt;
                            }
                        }
                    }
            }
            else
            {
                if (x2 >= x1)
                {
                    for (int i = cnt - 1; i >= 0; i--)
                    {
                        pnt = curve.Points[i];
                        if ((pnt.X < kx) && (pnt.X >= minX))
                        {
                            if (!QUADETORConvert.IsNaNorInfinity(pnt.Y) && Ypredicate(pnt.Y))
                            {
                                step--;
                                if (step <= 0)
                                    return pnt;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        pnt = curve.Points[i];
                        if ((pnt.X < kx) && (pnt.X >= minX))
                        {
                            if (!QUADETORConvert.IsNaNorInfinity(pnt.Y) && Ypredicate(pnt.Y))
                            {
                                step--;
                                if (step <= 0)
                                    return pnt;
                            }

                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Converts a point's Y from the units of axis index into the units of the front axis 0,
        /// through their shared pixel position, and returns a new point. For index 0, or an index
        /// outside the list, the same point is returned unchanged.
        /// </summary>
        private ZedGraph.PointPair ConvertY(ZedGraph.GraphPane gp, int index, ZedGraph.PointPair point)
        {
            if (index > 0 && index < gp.YAxisList.Count)
            {
                float y = gp.YAxisList[index].Scale.Transform(point.Y);

                point = new ZedGraph.PointPair(point.X, gp.YAxisList[0].Scale.ReverseTransform(y));
                point.Tag = false;
            }
            return point;
        }

        #endregion
    }
}
