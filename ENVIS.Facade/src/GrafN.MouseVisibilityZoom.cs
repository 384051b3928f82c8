/*
 * Handles mouse input, curve and axis visibility, wheel zoom and the measurement tooltip for the
 * multi-pane ZedGraph chart in GrafN. A mouse-down selects a curve from the legend, the Y-axis
 * strip or the chart area. It records the choice in grdata (selPane, selCurve, Curve_X_Ax) and
 * then calls SelectedRefresh; right or middle clicks instead toggle curves or store AxisMoved and
 * tmp for an axis drag. Each visibility change made through CurveSetVisibility spreads to the
 * linked curves from getAll and shows or hides the matching Y axis. Wheel events map the pointer
 * to chart coordinates for Zoom, which calls LimitScale to clamp and share the X range. LOG curves
 * are filtered through the cmLOG menu built by createLogMenu, whose items drive
 * changeLogCurveVisibility and GrayLog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resources;
using QUADETOR.Types;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.GUILib;
using ENVIS.Model;
using ZedGraph;

using DevExpress.XtraEditors;
using log4net;
using QUADETOR;

namespace ENVIS.Facade
{
    public partial class GrafN : DevExpress.XtraEditors.XtraUserControl   
    {
        
        /// <summary>
        /// Removes, pane by pane, every Y axis that no curve references through YAxisIndex. After a
        /// removal i is stepped back, because ClearYax shifts the later axes down and the same
        /// index must be checked again. Stops and returns false as soon as ClearYax returns false,
        /// which happens once the only pane has lost its last axis and RemovePanel was called.
        /// </summary>
        private bool ClearUnassignedYAx() {
            int PaneCount = ZedGraf.MasterPane.PaneList.Count;
            bool found;
            GraphPane gp;
            for (int pc = 0; pc < PaneCount; pc++) {
                gp = ZedGraf.MasterPane.PaneList[pc];
                for (int i = 0; i < gp.YAxisList.Count; i++) {
                    found = false;
                    for (int j = 0; j < gp.CurveList.Count; j++)
                        if (i == gp.CurveList[j].YAxisIndex) {
                            found = true;
                            break;
                        }
                    if (!found) {
                        if (!ClearYax(gp, i))
                            return false;
                        i--;
                        // ClearYax removed the whole pane, so pc is stepped back and the pane that
                        // moved into this slot is not skipped. The inner loop ends on its own,
                        // because the removed pane has no axes left.
                        if (ZedGraf.MasterPane.PaneList.Count != PaneCount) {
                            PaneCount = ZedGraf.MasterPane.PaneList.Count;
                            pc--;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes one Y axis and renumbers the curves above it, so each curve keeps pointing at
        /// the same axis object. For example, when axis 1 of three is removed, a curve on axis 2
        /// moves to 1. Returns false only when the pane was the last one and became empty; the dock
        /// panel two parents up is then removed. In every other case it returns true.
        /// </summary>
        private bool ClearYax(GraphPane gp, int YaxIndex) {
            CurveList cl = gp.CurveList;
            YAxisList yal = gp.YAxisList;
            // Captured before the removal: the scale of the current primary axis, taken only when
            // a second axis exists. It is used later to move the cursors onto the new primary
            // axis.
            Scale xSc = yal.Count >= 2 ? yal[0].Scale : null;
            yal.RemoveAt(YaxIndex);

            // Curves on the removed axis keep their old index here; ClearUnassignedYAx calls this
            // only for axes that have no curves.
            for (int i = 0; i < cl.Count; i++)
                if (cl[i].YAxisIndex > YaxIndex)
                    cl[i].YAxisIndex--;

            // The pane has no axes left. With other panes present, it is dropped, the last pane
            // shows its X scale again, and the layout is rebuilt. Selection then moves to curve 0
            // of the last pane.
            if (yal.Count == 0) {
                if (ZedGraf.MasterPane.PaneList.Count == 1) {
                    RemovePanel(Parent.Parent as DevExpress.XtraBars.Docking.DockPanel);
                    return false;
                }
                ZedGraf.MasterPane.PaneList.Remove(gp);
                ((ZedGraf.MasterPane.PaneList[ZedGraf.MasterPane.PaneList.Count - 1]).XAxis).Scale.IsVisible = true;
                using (Graphics g = ZedGraf.CreateGraphics()) {
                    ZedGraf.MasterPane.SetLayout(g, PaneLayout.ExplicitCol12);
                }
                GraphPane pane = ZedGraf.MasterPane.PaneList[ZedGraf.MasterPane.PaneList.Count - 1];
                // Grows the last pane's rectangle by 15 in height after the layout, keeping its
                // position.
                pane.Rect = new RectangleF(pane.Rect.X, pane.Rect.Y, pane.Rect.Width, pane.Rect.Height + 15);
                grdata.selPane = pane;
                grdata.selCurve = 0;
            } else if (YaxIndex == 0) {
                // When the new primary axis is tagged LOG and other axes remain, SelectNext(false)
                // runs first. The & evaluates both sides.
                if ((string)(yal[0].Tag) == "LOG" & yal.Count > 1)
                    SelectNext(false);
                // The axis now at index 0 takes over the major grid.
                yal[0].MajorGrid.IsVisible = true;
                if (xSc != null) {
                    // Cursor Y values are stored in units of the primary axis. Each value is
                    // turned into a pixel on the old primary scale, then read back on the new one,
                    // so the cursor stays at the same screen height.
                    var k = GetKursors(GetSelPaneID(0)); 
                    if (k != null) {
                        if (k.Kur1 != null)
                            k.Kur1.Y = yal[0].Scale.ReverseTransform(xSc.Transform(k.Kur1.Y));
                        if (k.Kur2 != null)
                            k.Kur2.Y = yal[0].Scale.ReverseTransform(xSc.Transform(k.Kur2.Y));
                    }
                    CursorsDraw();
                }
            }
            return true;
        }
     
 
        /// <summary>
        /// Mouse-down handler for the chart. For ZedGraph, a true return means the event was fully
        /// handled, and false lets the control run its default actions. True is returned only
        /// before loading finishes and for left clicks inside a legend. Every exception is logged,
        /// and the handler then returns false.
        /// </summary>
        private bool Graf_MouseDownEvent(ZedGraph.ZedGraphControl sender, MouseEventArgs e)
        {
            try {
                ToolTipHide();
                // Before the data is loaded, any click just refreshes to grInfo.selMaxTime and is
                // consumed.
                if (!load) {
                    DateRefresh(grInfo.selMaxTime, true);
                    return true;
                }
                int i;
                if (e.Button == MouseButtons.Left) {
                    GraphPane lastPane = ZedGraf.MasterPane.FindPane(e.Location);
                    if (lastPane == null)
                        return false;
                    // Cursor hit-testing runs first, before the legend and axis logic.
                    selectKurzor(lastPane, e.Location);

                    // A legend click on the curve that is already selected toggles Curve_X_Ax.
                    // Choosing another curve resets it to false. Afterwards the control starts a
                    // copy drag of a DragDropData for itself.
                    if (lastPane.Legend.Rect.Contains(e.Location)) {
                        if (lastPane.Legend.FindPoint(e.Location, lastPane, 1.0f, out i)) {
                            if ((i >= 0) && (i < lastPane.CurveList.Count)) {
                                bool reselected = grdata.selCurve == i && grdata.selPane == lastPane;
                                if (reselected) {
                                    grdata.Curve_X_Ax = !grdata.Curve_X_Ax;
                                } else
                                    grdata.Curve_X_Ax = false;
                                grdata.selPane = lastPane;
                                grdata.selCurve = i;
                                SelectedRefresh();
                                // Harmonic and cursor panels are refreshed only when the selection
                                // actually changed. showMainAndHarm is called only if at least one
                                // cursor position exists.
                                if (!reselected) {
                                    if (grdata.KurzorPos.Count > 0)
                                        showMainAndHarm(0);
                                    ShowCursorsPanels();
                                }
                                // DoDragDrop runs its own loop and returns only when the drag
                                // ends.
                                DoDragDrop(new DragDropData(this), DragDropEffects.Copy);
                            }
                        }
                        return true;
                    }
                    // The click is left of the plot area, in the Y-axis strip. selCurve is clamped
                    // to the new pane: selCurve 4 with three curves becomes 2, and with no curves
                    // it becomes -1.
                    if (e.X < lastPane.Chart.Rect.Left) {
                        bool change = lastPane != grdata.selPane;
                        grdata.selPane = lastPane;
                        if (grdata.selCurve >= lastPane.CurveList.Count)
                            grdata.selCurve = lastPane.CurveList.Count - 1;
                        object obj;
                        using (Graphics g = ZedGraf.CreateGraphics()) {
                            lastPane.FindNearestObject(e.Location, g, out obj, out i);
                        }

                        YAxis ax = obj as YAxis;
                        // An [IO] axis shows its title only when none of its curves is visible
                        // (see CurveSetVisibility). Clicking it then shows them all again.
                        if (ax != null && ax.Title.IsVisible && ax.Title.Text == "[IO]")
                            AxVisible(lastPane, i, true);
                        // If no IO curve was hit, a first click, or a click in another pane,
                        // switches to axis mode (Curve_X_Ax true). A repeated click starts a drag
                        // instead.
                        bool curvev = SelectIOCurve(e.Y, obj as YAxis);
                        if ((!grdata.Curve_X_Ax || change) && !curvev) {
                            grdata.Curve_X_Ax = true;
                            SelectedRefresh();
                        } else
                            DoDragDrop(new DragDropData(this), DragDropEffects.Copy);

                        // A double click on a Y axis passes that axis index to SelectAx.
                        if (e.Clicks == 2 && ax != null && i > -1) {
                            SelectAx(lastPane, i);
                        }
                    } else {
                        // Click inside the pane's chart side. With cursors enabled, a double click
                        // inside the plot rectangle adds a cursor there. The mode is reset to
                        // false and refreshed only if it was set or the pane changed.
                        bool change = lastPane != grdata.selPane;
                        grdata.selPane = lastPane;
                        if (grdata.selCurve >= lastPane.CurveList.Count)
                            grdata.selCurve = lastPane.CurveList.Count - 1;
                        if (ShowCursors) {
                            if (lastPane.Chart.Rect.Contains(e.Location)) {
                                if (e.Clicks == 2)
                                    AddCursor(lastPane, e.Location);
                            }
                        }
                        if (grdata.Curve_X_Ax || change) {
                            grdata.Curve_X_Ax = false;
                            SelectedRefresh();
                        }
                    }
                }
                // Right or middle click. Over the legend it toggles the curve at that entry,
                // holding Ctrl or Alt to widen the change, and returns false. Over an axis it
                // stores AxisMoved and stores in tmp the axis value under the pointer, using Y for
                // Y axes and X otherwise.
                if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle) {
                    // Only proceeds when the first pane has at least one Y axis.
                    if (ZedGraf.GraphPane.YAxisList.Count > 0) {
                        GraphPane lastPane = ZedGraf.MasterPane.FindPane(e.Location);
                        if (lastPane == null)
                            return false;
                        if (lastPane.Legend.Rect.Contains(e.Location)) {
                            if (lastPane.Legend.FindPoint(e.Location, lastPane, 1.0f, out i)) {
                                HideShowCurves(i, lastPane);
                            }
                            return false;
                        }

                        object obj;
                        using (Graphics g = ZedGraf.CreateGraphics()) {
                            lastPane.FindNearestObject(e.Location, g, out obj, out i);
                        }
                        if (obj is ZedGraph.Axis) {
                            AxisMoved = obj as Axis;
                            string text = AxisMoved.Title.Text;
                            // A hidden title on an [IO] axis means some of its curves are visible,
                            // so the curve at the pointer height is toggled.
                            if (text == "[IO]" && !AxisMoved.Title.IsVisible)
                                HideShowCurves(GetIOCurve((float)AxisMoved.Scale.ReverseTransform(e.Y)), lastPane);
                            // An axis titled [LOG] is never kept in AxisMoved.
                            if (text != "[LOG]") {
                                grdata.Curve_X_Ax = AxisMoved is YAxis;
                                SelectedRefresh();
                                tmp = AxisMoved.Scale.ReverseTransform(AxisMoved is YAxis ? e.Y : e.X);
                            } else
                                AxisMoved = null;
                        }
                    }
                }
            } catch (Exception ex) {
                log.Error("Error in Graf_MouseDownEvent", ex);
            }
            return false;
        }

        /// <summary>
        /// Sets the visibility of every curve bound to Y axis index in gp, then repaints.
        /// </summary>
        private void AxVisible(GraphPane gp, int index, bool visible) {
            foreach (CurveItem curve in gp.CurveList)
                if (curve.YAxisIndex == index)
                    CurveSetVisibility(gp, curve, visible);
            ZedGraf.Invalidate();
        }

        /// <summary>
        /// Maps a value on the IO axis to a curve index in the first pane. IO entry k sits at value
        /// k, and the value is rounded by adding 0.5. With three entries, 1.6 gives entry 2, while
        /// any value below -0.25 or above 2.25 gives -1. The chosen curveDataIO entry is matched to
        /// a curve Tag with ==, and -1 is returned when nothing matches.
        /// </summary>
        private int GetIOCurve(float YIndex) {
            if (curveDataIO == null || YIndex < -0.25 || YIndex > curveDataIO.Count - 0.75)
                return -1;
            int i = (int)(YIndex + 0.5);
            for (int j = 0; j < ZedGraf.GraphPane.CurveList.Count; j++)
                if (curveDataIO[i] == ZedGraf.GraphPane.CurveList[j].Tag)
                    return j;
            return -1;
        }

        /// <summary>
        /// Turns pixel Y into a value on an [IO] axis. On a hit it selects that curve, clears axis
        /// mode and returns true. Otherwise it returns false, including when the axis is null or
        /// not [IO].
        /// </summary>
        private bool SelectIOCurve(int Y, YAxis ax) {
            if (curveDataIO == null || ax == null || ax.Title.Text != "[IO]")
                return false;
            float YIndex = (float)ax.Scale.ReverseTransform(Y);
            int i = GetIOCurve(YIndex);
            if (i >= 0) {
                grdata.selCurve = i;
                if (grdata.Curve_X_Ax) grdata.Curve_X_Ax = false;
                SelectedRefresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The modifiers are compared for equality, so only Ctrl alone or Alt alone widens the
        /// toggle. Ctrl+Alt together falls back to a single curve.
        /// </summary>
        private void HideShowCurves(int index, GraphPane gp) {
            HideShowCurves(index,
                    Control.ModifierKeys == Keys.Control,
                    Control.ModifierKeys == Keys.Alt, gp);
        }

        /// <summary>
        /// Toggles a curve to the opposite of its current state; an index out of range does
        /// nothing. A LOG curve opens cmLOG at the mouse instead. In phase mode, every curve in
        /// every pane with the same phase takes the new state. In name mode, the same applies to
        /// curves with the same name suffix. The built-in context menu is switched off because the
        /// click is used here.
        /// </summary>
        private void HideShowCurves(int index, bool phase, bool name, GraphPane gPane)
        {
            if (index<0 || index >= gPane.CurveList.Count)
                return;
            ZedGraf.IsShowContextMenu = false;
            CurveItem item = gPane.CurveList[index];
            ENVIS.Model.CurveData data = item.Tag as ENVIS.Model.CurveData;
            bool visible = !item.IsVisible;

            if (data != null && data.jednotka == "LOG")
                this.cmLOG.Show(Cursor.Position);
            else if (phase) {
                int cp = getCurvePhase(data);
                if (cp > -1) 
                    foreach (GraphPane gp in ZedGraf.MasterPane.PaneList) 
                        foreach (CurveItem ci in gp.CurveList) 
                            if (getCurvePhase(ci.Tag as ENVIS.Model.CurveData) == cp)
                                CurveSetVisibility(gp, ci, visible);
            } else if (name) {
                string cn = getCurveName(data);
                if (cn!=null)
                    foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                        foreach (CurveItem ci in gp.CurveList)
                            if (getCurveName(ci.Tag as ENVIS.Model.CurveData) == cn)
                                CurveSetVisibility(gp, ci, visible);
            } else
                CurveSetVisibility(gPane, item, visible);

            CorrectIOn();
            ZedGraf.Invalidate();
            SetHideShowButtons();
        }

        /// <summary>
        /// Returns the part of Graf.getName after its last dot, so "x.y.z" gives "z". Returns null
        /// for null data, a null name or a name without a dot.
        /// </summary>
        private string getCurveName(ENVIS.Model.CurveData cd) {
            if (cd == null)
                return null;
            string name = QUADETOR.GUILib.Graf.getName(cd);
            if (name == null)
                return null;
            int index = name.LastIndexOf('.');
            if (index < 0)
                return null;
            return name.Substring(index + 1);
        }

        /// <summary>
        /// Gives a phase number 0 to 3, 4 for "3P", or -1. With prop set, the phase comes from
        /// QuantityAtribute.GetPhase. Otherwise the digits in velicina are used: '0'-'3' for
        /// collection 6 or Harm names, and '1'-'4' elsewhere. The digit that appears earliest wins.
        /// For a non-harmonic name "U2" the answer is 1, and with no digit the answer is -1.
        /// </summary>
        private int getCurvePhase(ENVIS.Model.CurveData data) {
            if (data == null)
                return -1;
            string v = data.velicina;
            if (data.prop != null) {
                string ph;
                return (int)((PropertyDescEx)data.prop).QuantityAtribute.GetPhase(out ph);
            }
            if (data.jednotka == "LOG")
                return -1;
            // A name starting with "set" has its first five characters removed before the search.
            if (v.StartsWith("set"))
                v = v.Remove(0, 5);

            int[] phaseIndex = new int[4];
            if (v.Contains("3P"))
                return 4;

            if (data.collectionNum == 6 || v.Contains("Harm")) {
                phaseIndex[0] = v.IndexOf('0');
                phaseIndex[1] = v.IndexOf('1');
                phaseIndex[2] = v.IndexOf('2');
                phaseIndex[3] = v.IndexOf('3');
            } else {
                phaseIndex[0] = v.IndexOf('1');
                phaseIndex[1] = v.IndexOf('2');
                phaseIndex[2] = v.IndexOf('3');
                phaseIndex[3] = v.IndexOf('4');
            }
            int min = -1;
            for (int i = 0; i < 4; i++) {
                if (phaseIndex[i] != -1) {
                    if (min == -1 || phaseIndex[i] < phaseIndex[min]) {
                        min = i;
                    }
                }
            }
            return min;
        }

        /// <summary>
        /// Sets the visibility of the curve and of all curves linked to it by getAll. The label
        /// colour changes to match. The Y axis of the curve, in gp only, keeps its scale and tics
        /// only while some curve on it is still visible.
        /// </summary>
        public  void CurveSetVisibility(GraphPane gp, CurveItem curve, bool isVisible) {
            curve.IsVisible = isVisible;

            foreach (CurveItem ci in getAll(curve))
                ci.IsVisible = isVisible;

            curve.Label.FontSpec.FontColor = isVisible ? ZedGraf.cFore : ZedGraf.cDis;

            int index = curve.YAxisIndex;
            bool any = false;
            foreach (CurveItem ci in gp.CurveList)
                if (ci.YAxisIndex == index && ci.IsVisible) {
                    any = true;
                    break;
                }
            if (index < gp.YAxisList.Count) {
                ZedGraph.YAxis axis = gp.YAxisList[index];
                axis.Scale.IsVisible = any;
                axis.MajorTic.IsInside = any;
                axis.MajorTic.IsOutside = any;
                // A hidden [IO] axis keeps no space but shows its title, which the mouse handlers
                // use to tell that its curves are hidden. When its curves are visible, it reserves
                // 56 and hides the title.
                if (axis.Title.Text == "[IO]") {
                    axis.MinSpace = any ?  56: 0;
                    axis.Title.IsVisible = !any;
                } else {
                    axis.MinorTic.IsInside = any;
                    axis.MinorTic.IsOutside = any;
                }
            }
        }

        /// <summary>
        /// Builds cmLOG with one checkable item per LogGroup, tagged with its position 0, 1, 2 and
        /// so on, followed by Select all and Unselect all. Checked is set before Tag, so the
        /// CheckStateChanged it raises finds no int Tag and changes no curve.
        /// </summary>
        private void createLogMenu(ToolStripItemCollection col) {
            if (QUADETOR.GUILib.GrafFunctions.LogGroups == null)
                return;
            // kategórie
            int index = 0;
            foreach (LogGroup lg in QUADETOR.GUILib.GrafFunctions.LogGroups) {
                ToolStripMenuItem item = new ToolStripMenuItem(lg.name);
                item.CheckOnClick = true;
                item.CheckStateChanged += new EventHandler(item_CheckStateChanged);
                item.Image = lg.icon.ToBitmap();
                item.Checked = true;
                item.Tag = index++;
                col.Add(item);
            }
            col.Add(new ToolStripSeparator());
            col.Add(GlobalTR.SelectAll, null, itemSelect_Click).Tag = 12345;
            col.Add(GlobalTR.UnselectAll, null, itemUnSelect_Click).Tag = 12345;
        }

        /// <summary>
        /// The item's int Tag is the group index passed on to changeLogCurveVisibility. The redraw
        /// is skipped while canRefresh is false.
        /// </summary>
        private void item_CheckStateChanged(object sender, EventArgs e) {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null && item.Tag is int)
                changeLogCurveVisibility((int)item.Tag, item.Checked);
            if (canRefresh) {
                this.GrayLog();
                this.ZedGraf.Refresh();
            }
        }

        /// <summary>
        /// Checks only the group items, which sit before the first separator. canRefresh stays
        /// false while they change, so the LOG labels and the chart are redrawn once at the end.
        /// </summary>
        private void itemSelect_Click(object sender, EventArgs e) {
            canRefresh = false;
            foreach (ToolStripItem item in cmLOG.Items) {
                if (item is ToolStripSeparator)
                    break;
                if (item is ToolStripMenuItem)
                    (item as ToolStripMenuItem).Checked = true;
            }
            canRefresh = true;
            this.GrayLog();
            this.ZedGraf.Refresh();
        }

        /// <summary>
        /// Unchecks every non-separator menu item, with the redraw held back the same way as in
        /// select-all.
        /// </summary>
        private void itemUnSelect_Click(object sender, EventArgs e) {
            canRefresh = false;
            foreach (ToolStripItem item in cmLOG.Items) {
                if (!(item is ToolStripSeparator) && item is ToolStripMenuItem)
                    (item as ToolStripMenuItem).Checked = false;
            }
            canRefresh = true;
            this.GrayLog();
            this.ZedGraf.Refresh();
        }

        /// <summary>
        /// Greys the visible labels of all LOG curves when no menu item is checked. As soon as one
        /// is checked, they go back to the foreground colour.
        /// </summary>
        private void GrayLog() {
            bool disable = true;
            foreach (ToolStripItem item in cmLOG.Items) {
                if (!(item is ToolStripSeparator) && item is ToolStripMenuItem && (item as ToolStripMenuItem).Checked) {
                    disable = false;
                    break;
                }
            }

            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem ci in gp.CurveList) {
                    ENVIS.Model.CurveData cd = ci.Tag as ENVIS.Model.CurveData;
                    if (cd != null && cd.jednotka == "LOG" && ci.Label.IsVisible)
                        ci.Label.FontSpec.FontColor = disable ? ZedGraf.cDis : ZedGraf.cFore;
                }
        }

        /// <summary>
        /// Shows or hides LOG curves whose velicina equals the group index as text; group 2 matches
        /// "2". Only IsVisible is set here, so axis and label state are left as they are.
        /// </summary>
        private void changeLogCurveVisibility(int log, bool visibility) {
            string logv = log.ToString();
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                foreach (CurveItem ci in gp.CurveList) {
                    ENVIS.Model.CurveData cd = ci.Tag as ENVIS.Model.CurveData;
                    if (cd != null && cd.jednotka == "LOG" && cd.velicina==logv)
                        ci.IsVisible = visibility;
                }
        }

        /// <summary>
        /// Lists the curves tied to curve, drawn from every pane. These are the other curves with
        /// the same CurveData, and, for a LOG curve, all LOG curves with the same measName, which
        /// can include curve itself. Returns an empty list when the Tag is not CurveData and null
        /// when curve is null.
        /// </summary>
        private List<CurveItem> getAll(CurveItem curve) {
            if (curve == null)
                return null;
            List<CurveItem> cc = new List<CurveItem>();
            ENVIS.Model.CurveData cd = curve.Tag as ENVIS.Model.CurveData;
            if (cd != null)
                foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
                    foreach (CurveItem ci in gp.CurveList) {
                        ENVIS.Model.CurveData cci = ci.Tag as ENVIS.Model.CurveData;
                        if (cci != null)
                            if ((cci == cd && ci != curve) || 
                                (cci.jednotka == "LOG" && cd.jednotka == "LOG" && cd.measName == cci.measName))
                                cc.Add(ci);
                    }
            return cc;
        }

        /// <summary>
        /// Zooms around point by value/1200 of each edge's distance to it. One wheel notch of 120
        /// on a range 0 to 100 at point 50 gives 5 to 95, and -120 gives -5 to 105. The whole call
        /// is ignored while pb is visible or when Yax or point is null.
        /// </summary>
        private void Zoom(PointPair point, int value, YAxis Yax) {
            if (pb.Visible)
                return;
            if (Yax != null && point != null) {
                if (grdata.Curve_X_Ax && (string)(Yax.Tag) == "LOG")
                    return;
                // Axis mode zooms only Yax, and never one tagged LOG. Zooming in stops below
                // minZoomY, and zooming out stops above maxZoomY.
                if (grdata.Curve_X_Ax) {
                    double y_min = Yax.Scale.Min;
                    double y_max = Yax.Scale.Max;
                    y_min += (point.Y - y_min) * value / 1200.0;
                    y_max -= (y_max - point.Y) * value / 1200.0;

                    if ((y_max - y_min) < minZoomY & value > 0)
                        return;
                    if ((y_max - y_min) > maxZoomY & value < 0)
                        return;
                    Yax.Scale.Min = y_min;
                    Yax.Scale.Max = y_max;
                } else {
                    double x_min = ZedGraf.GraphPane.XAxis.Scale.Min;
                    double x_max = ZedGraf.GraphPane.XAxis.Scale.Max;
                    // A logarithmic X axis is zoomed in log10 space, so the zoom factor works the
                    // same at every decade.
                    if (ZedGraf.GraphPane.XAxis.Type == AxisType.Log) {
                        x_min = Math.Log10(x_min);
                        x_max = Math.Log10(x_max);
                        double xk = Math.Log10(point.X);
                        x_min += (xk - x_min) * value / 1200.0;
                        x_max -= (x_max - xk) * value / 1200.0;
                        x_min = Math.Pow(10, x_min);
                        x_max = Math.Pow(10, x_max);
                        // If Pow underflows to zero, double.Epsilon is used so the log axis
                        // minimum stays positive.
                        if (x_min <= 0)
                            x_min = double.Epsilon;
                    } else {
                        x_min += (point.X - x_min) * value / 1200.0;
                        x_max -= (x_max - point.X) * value / 1200.0;
                        if ((x_max - x_min) < minZoomX & value > 0)
                            return;
                    }

                    // The new X range goes to every pane, so all panes keep sharing one time axis.
                    foreach (GraphPane gp in ZedGraf.MasterPane.PaneList) {
                        gp.XAxis.Scale.Min = x_min;
                        gp.XAxis.Scale.Max = x_max;
                    }
                }
                LimitScale();
                AxisChange();
                CursorsDraw();
                ZedGraf.Invalidate();
            }
        }

        /// <summary>
        /// In the axis strip the Y axis under the pointer is zoomed, and over the chart the pane's
        /// primary Y axis is. If no Y axis is found in the strip, ax stays null and Zoom does
        /// nothing.
        /// </summary>
        private void Graf_MouseWheel(object sender, MouseEventArgs e) {
            YAxis ax = null;
            GraphPane lastPane = ZedGraf.MasterPane.FindPane(e.Location);
            if (lastPane != null) {
                if (e.X < lastPane.Chart.Rect.Left) {
                    object obj = null;
                    int i;
                    using (Graphics g = ZedGraf.CreateGraphics()) {
                        lastPane.FindNearestObject(e.Location, g, out obj, out i);
                    }
                    if (obj is YAxis && i > -1) {
                        ax = lastPane.YAxisList[i];
                    }
                } else
                    ax = lastPane.YAxis;
                Zoom(MouseToCharPos(e.Location, lastPane.XAxis, ax), e.Delta, ax);
            }
        }

        /// <summary>
        /// Apart from CBEMA graphs, clamps the first pane's X range into the selected time window,
        /// then copies it to every pane. Reversed bounds are swapped first, and the window is kept
        /// within TimeLimitMin to TimeLimitMax and at least one second wide.
        /// </summary>
        private void LimitScale() {
            if (grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA) {
                LimitScaleCBEMA();
                return;
            }
            Scale xScale = ZedGraf.GraphPane.XAxis.Scale;
            if (xScale.Max < xScale.Min) {
                double d = xScale.Max;
                xScale.Max = xScale.Min;
                xScale.Min = d;
            }
            if (grInfo.selMaxTime < grInfo.selMinTime) {
                DateTime d = grInfo.selMaxTime;
                grInfo.selMaxTime = grInfo.selMinTime;
                grInfo.selMinTime = d;
            }
            DateTime TimeMin = grInfo.selMinTime < TimeLimitMin ? TimeLimitMin : grInfo.selMinTime;
            DateTime TimeMax = grInfo.selMaxTime < TimeLimitMin ? TimeLimitMin.AddSeconds(1) : grInfo.selMaxTime;
            if (TimeMax > TimeLimitMax)
                TimeMax = TimeLimitMax;
            if (TimeMin > TimeLimitMax)
                TimeMin = TimeLimitMax.AddSeconds(-1);
            if (TimeMin == TimeMax) TimeMax = TimeMax.AddSeconds(1);

            XDate selMaxTime = new XDate(TimeMax);
            XDate selMinTime = new XDate(TimeMin);

            // The range is capped at the window width, and a view outside the window is slid back
            // in. With a window 0 to 10, a view 8 to 14 becomes 8 to 10, and a view 12 to 14 also
            // becomes 8 to 10.
            double range = xScale.Max - xScale.Min;
            double max = selMaxTime - selMinTime;
            if (range > max)
                range = max;
            if (xScale.Max > (double)selMaxTime) {
                if (xScale.Min > (double)selMaxTime)
                    xScale.Min = (double)selMaxTime - range;
                xScale.Max = (double)selMaxTime;
            }
            if (xScale.Min < (double)selMinTime) {
                if (xScale.Max < (double)selMinTime)
                    xScale.Max = (double)selMinTime + range;
                xScale.Min = (double)selMinTime;
            }

            double xmin = xScale.Min, xmax = xScale.Max;
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList) {
                gp.XAxis.Scale.Min = xmin;
                gp.XAxis.Scale.Max = xmax;
            }
        }

        /// <summary>
        /// Creates the owner-drawn tooltip. In WinForms, setting AutomaticDelay last recomputes the
        /// other three delays from it.
        /// </summary>
        private void CreateToolTip() {
            toolTip = new ToolTip(components);
            toolTip.OwnerDraw = true;
            toolTip.Popup += new PopupEventHandler(toolTip_Popup);
            toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);
            toolTip.AutoPopDelay = 3000;
            toolTip.InitialDelay = 3000;
            toolTip.ReshowDelay = 3000;
            toolTip.AutomaticDelay = 3000;
            toolTip.ShowAlways = true;
        }
        private void toolTip_Popup(object sender, PopupEventArgs e) {
            try {
                const int retazSpace = 5;
                int maxW = 0;
                int H = 0;
                Size itemSize;
                Font myFont = new Font(this.Font, FontStyle.Bold);
                if (GetAllMeasureWithColor().Count < 2) {
                    e.Cancel = true;
                    return;
                }
                foreach (KeyValuePair<SmpMeasNameDB, int> pair in GetAllMeasureWithColor()) {
                    //pomocny retazec
                    string retazec = pair.Key.MeasurementPath;
                    itemSize = TextRenderer.MeasureText(retazec, myFont);
                    if (maxW < itemSize.Width)
                        maxW = itemSize.Width;
                    H += itemSize.Height + retazSpace;
                }
                e.ToolTipSize = new Size(maxW + 2 * retazSpace, H + retazSpace);
 
            } catch (Exception error) {
                log.Error("Error in popup tooltip (#1473)", error);
            }
        }
        /// <summary>
        /// Draws each measurement path in bold at the same offsets used for sizing, over a
        /// rectangle filled with its legend colour. The text brush is disposed in the finally block
        /// even if drawing fails.
        /// </summary>
        private void toolTip_Draw(object sender, DrawToolTipEventArgs e) {
            try {
                e.DrawBackground();
                e.DrawBorder();
                int H = 5;

                Size itemSize;
                string retazec;
                Font myFont = new Font(this.Font, FontStyle.Bold);
                Brush b = new SolidBrush(ZedGraf.cFore);

                const int retazSpace = 5;

                try {
                    foreach (KeyValuePair<SmpMeasNameDB, int> pair in GetAllMeasureWithColor()) {
                        retazec = pair.Key.MeasurementPath;
                        itemSize = TextRenderer.MeasureText(retazec, myFont);
                        e.Graphics.FillRectangle(new SolidBrush(GetLegendColor(pair.Value)), retazSpace, H, itemSize.Width, itemSize.Height);
                        e.Graphics.DrawString(retazec, myFont, b, retazSpace, H);
                        H += retazSpace + itemSize.Height;
                    }
                } finally {
                    if (b != null)
                        b.Dispose();
                }

            } catch (Exception error) {
                log.Error("Error in draw tooltip (#1473)", error);
            }
        }

    }
}
