/*
 * Wraps a DevExpress GridView as a read-only, headerless table whose cells are addressed by column
 * x and row y and stored in a DataTable of object columns named by their index. The constructor
 * strips the view's chrome, binds the table through Create, builds the merge helper and hooks
 * painting, scrolling and resizing. Create can be called again to resize the table while keeping
 * the values that overlap. SetValue writes cells and, while LogChanges is on, marks each changed
 * merged cell bold and records it in Changes; a one-second timer ages those entries and unbolds
 * them once they pass ChangeInterval ticks. Gc_Paint overlays the positioned entries of the lines
 * list with a 2-pixel pen.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.Lib;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// This is based on a hobbled gridview
    /// 
    /// The graphics are simple
    /// </summary>
    public partial class MyGridFunctions
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(MyGridFunctions));
        public GridView view;
        public GridControl gc;
        public DataTable tbl;
        public bool _LogChanges;
        /// <summary>
        /// Looks up the merged cell for a row and column; SetValue uses it to find which cell to
        /// show bold.
        /// </summary>
        public MyCellMergeHelper Merger;
        /// <summary>
        /// Overlay lines for Gc_Paint; a line appears only once its pixel fields have been set to
        /// something other than -5.
        /// </summary>
        public List<Line> lines = new List<Line>();
        /// <summary>
        /// Number of timer ticks a changed cell stays bold; with the 1000 ms interval, the default
        /// of 10 keeps it bold for about 12 seconds (see ChangeTimer_Tick).
        /// </summary>
        public int ChangeInterval = 10;
        /// <summary>
        /// Cells changed while tracking is on, capped at 100 entries; an entry stays after its bold
        /// expires until ClearChanges, and a later change to the same cell reuses it.
        /// </summary>
        public List<ChangeItem> Changes = new List<ChangeItem>();
        public ColorG colorG;
        /// <summary>
        /// 2-pixel black pen used for every overlay line.
        /// </summary>
        Pen p2 = new Pen(Brushes.Black, 2);
        /// <summary>
        /// Current column count (Xcnt) and row count (Ycnt), both set by Create.
        /// </summary>
        public int Xcnt;
        public int Ycnt;
        /// <summary>
        /// Control width below which columns stop stretching to fit; with the default of 0, auto
        /// width always stays on.
        /// </summary>
        public int Width_min;

        /// <summary>
        /// timer that ends the bold display of changed cells
        /// </summary>
        public Timer ChangeTimer = null;

        /// <summary>
        /// Turning this on creates and starts the one-second change timer the first time, and
        /// restarts it later. Turning it off stops the timer but keeps Changes and any bold flags
        /// as they are. SetValue uses ChangeTimer whenever the field is true, and only this setter
        /// creates the timer.
        /// </summary>
        public bool LogChanges
        {
            get { return _LogChanges; }
            set
            {
                _LogChanges = value;
                if (value)
                {
                    if (ChangeTimer == null)
                    {
                        ChangeTimer = new Timer(); 
                        ChangeTimer.Tick += ChangeTimer_Tick;
                        ChangeTimer.Interval = 1000;
                        ChangeTimer.Enabled = true;
                    }
                    else ChangeTimer.Enabled = true;
                }
                else
                {
                    if (ChangeTimer != null) ChangeTimer.Enabled = false;
                }
            }
        }

        ///<summary>extra line drawn over the grid</summary>
        public class Line
        {
            /// <summary>
            /// Gc_Paint draws Vertical, Horizontal and HorizontalDown lines, each in its own way.
            /// </summary>
            public enum Type { Horizontal, HorizontalDown, Vertical, CellToCell }
            public Type t = Type.Vertical;
            public int Cxs;
            public int Cxe;
            public int Cys;
            public int Cye;
            /// <summary>
            /// Pixel coordinates; -5 marks a line that has no position yet, and Gc_Paint skips it.
            /// </summary>
            public int xs = -5;
            public int ys = -5;
            public int xe = -5;
            public int ye = -5;

            /// <summary>
            /// Sets only the kind and Cxs; Cys, Cxe and Cye stay at 0.
            /// </summary>
            public Line(Line.Type t, int x)
            {
                this.t = t;
                this.Cxs = x;
            }
            public Line(Type t, int Cxs, int Cys, int Cxe, int Cye)
            {
                this.t = t;
                this.Cxs = Cxs;
                this.Cys = Cys;
                this.Cxe = Cxe;
                this.Cye = Cye;
            }
        }
        /// <summary>
        /// Track changed cells for change timer
        /// </summary>
        public class ChangeItem
        {
            public int x;
            public int y;
            /// <summary>
            /// Timer ticks since the cell last changed; ChangeTimer_Tick and CheckChanges raise it,
            /// and SetValue sets it back to 0.
            /// </summary>
            public int time;
            /// <summary>
            /// Merged cell whose Bold flag is switched; it is assigned once, when the entry is
            /// created.
            /// </summary>
            public MyMergedCell mc;

            public ChangeItem(int x, int y)
            {
                this.x = x;
                this.y = y;
                this.time = 0;
                this.mc = null;
            }
        }
        /// <summary>
        /// Used for completely custom background colors
        /// </summary>
        public class ColorG
        {
            /// <summary>
            /// Color for each cell, indexed [column, row]; every entry starts fully transparent
            /// (alpha 0).
            /// </summary>
            public System.Drawing.Color[,] c;

            /// <summary>
            /// Reads GF.Xcnt and GF.Ycnt, so the grid must already be created, and the array keeps
            /// that size. It also turns off the alternating row colors that the MyGridFunctions
            /// constructor enables.
            /// </summary>
            public ColorG(MyGridFunctions GF)
            {
                GF.view.OptionsView.EnableAppearanceEvenRow = false;
                GF.view.OptionsView.EnableAppearanceOddRow = false;
                c = new Color[GF.Xcnt, GF.Ycnt];
                for (int x = 0; x < GF.Xcnt; x++) for (int y = 0; y < GF.Ycnt; y++)
                        c[x, y] = Color.FromArgb(0, 0, 0, 0);
            }

            /// <summary>
            /// Colors row y from column xS up to, but not including, xE; for example SetRow(2, 0,
            /// 3, cl) sets c[0,2], c[1,2] and c[2,2].
            /// </summary>
            public void SetRow(int y, int xS, int xE, Color cl)
            {
                for (int x = xS; x < xE; x++) c[x, y] = cl;
            }

            /// <summary>
            /// Same as SetRow for column x, covering rows yS to yE - 1.
            /// </summary>
            public void SetColumn(int x, int yS, int yE, Color cl)
            {
                for (int y = yS; y < yE; y++) c[x, y] = cl;
            }
        }

        /// <summary>
        /// Builds a grid of x columns by y rows. Under the iMaginary skin the default look and feel
        /// is switched off and the rows get pale yellow alternating colors. Create binds the table
        /// before the merge helper is built and before the paint, custom draw and resize handlers
        /// are attached.
        /// </summary>
        public MyGridFunctions(GridControl gc, GridView view, int x, int y)
        {
            this.view = view;
            this.gc = gc;
            Skin sk = CommonSkins.GetSkin(gc.LookAndFeel);
            Color WindowText = sk.Colors["WindowText"];
            Color Window = sk.Colors["Window"];
            if (sk.Name == "iMaginary")
            {
                gc.LookAndFeel.UseDefaultLookAndFeel = false;
                view.Appearance.OddRow.BackColor = Color.FromArgb(255, 255, 224);
                view.Appearance.EvenRow.BackColor = Color.FromArgb(235, 235, 204);
            }
            view.OptionsView.EnableAppearanceEvenRow = true;
            view.OptionsView.EnableAppearanceOddRow = true;
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;

            view.OptionsView.ShowAutoFilterRow = false;
            view.OptionsView.ShowDetailButtons = false;
            view.OptionsView.ShowIndicator = false;

            // With no focused cell, row or selection highlighting, the grid shows no selection at
            // all.
            view.OptionsSelection.EnableAppearanceFocusedCell = false;
            view.OptionsSelection.EnableAppearanceFocusedRow = false;
            view.OptionsSelection.EnableAppearanceHideSelection = false;

            view.OptionsBehavior.Editable = false;
            view.OptionsBehavior.ReadOnly = true;

            // Each vertical or horizontal scroll forces a full layout recalculation of the view.
            view.TopRowChanged += View_TopRowChanged;
            view.LeftCoordChanged += View_LeftCoordChanged;
            view.FocusedRowChanged += View_FocusedRowChanged;

            Create(x, y);

            Merger = new MyCellMergeHelper(view);
            gc.Paint += Gc_Paint;
            view.CustomDrawCell += view_CustomDrawCell;
            gc.SizeChanged += Gc_SizeChanged;
        }

        /// <summary>
        /// When a real row (handle 0 or higher) gets focus, the focus moves to the invalid row, so
        /// no row stays focused.
        /// </summary>
        private void View_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            //no focus
            if (view.FocusedRowHandle >= 0) view.FocusInvalidRow();
        }

        private void View_LeftCoordChanged(object sender, EventArgs e)
        {
            view.LayoutChanged();
        }

        private void View_TopRowChanged(object sender, EventArgs e)
        {
            view.LayoutChanged();
        }

        /// <summary>
        /// Below Width_min the columns keep their set widths and the grid scrolls horizontally; at
        /// or above it they stretch to fill the control.
        /// </summary>
        private void Gc_SizeChanged(object sender, EventArgs e)
        {
            if (gc.Width < Width_min) view.OptionsView.ColumnAutoWidth = false;
            else view.OptionsView.ColumnAutoWidth = true;
        }
        //add fake lines
        private void Gc_Paint(object sender, PaintEventArgs e)
        {
            // Any drawing error is logged and does not stop the paint.
            try
            {
                Graphics g = e.Graphics;

                for (int i = 0; i < lines.Count; i++)
                {
                    // A vertical line runs from the top of the control down to ye at column xs. It
                    // keeps its coordinates, so it is redrawn on every paint.
                    if (lines[i].t == Line.Type.Vertical && lines[i].xs != -5)
                    {
                        g.DrawLine(p2, lines[i].xs, 0, lines[i].xs, lines[i].ye);
                    }
                    // A horizontal line is drawn once and then reset to -5, so its coordinates
                    // must be set again before the next paint for it to show again.
                    if (lines[i].t == Line.Type.Horizontal && lines[i].ys != -5)
                    {
                        g.DrawLine(p2, lines[i].xs, lines[i].ys, lines[i].xe, lines[i].ys);
                        lines[i].xs = -5; lines[i].ys = -5; lines[i].ye = -5; lines[i].xe = -5;
                    }
                    // HorizontalDown draws a box: a top edge across the control, left and right
                    // edges from the top down to ys, and the line from xs to xe at ys. It is reset
                    // after drawing, like Horizontal.
                    if (lines[i].t == Line.Type.HorizontalDown && lines[i].ys != -5)
                    {
                        g.DrawLine(p2, 1, 1, gc.Width, 1);
                        g.DrawLine(p2, 1, 1, 1, lines[i].ys);
                        g.DrawLine(p2, gc.Width - 2, 1, gc.Width - 2, lines[i].ys);
                        g.DrawLine(p2, lines[i].xs, lines[i].ys, lines[i].xe, lines[i].ys);
                        lines[i].xs = -5; lines[i].ys = -5; lines[i].ye = -5; lines[i].xe = -5;
                    }
                }
            }
            catch (Exception err)
            {
                LogFnc.LogDebug(err, "gc_Paint");
            }
        }

        /// <summary>
        /// Recreate the data table, keeping the old values that still fit
        /// </summary>
        public void Create(int x, int y)
        {
            Xcnt = x;
            Ycnt = y;
            // Old values are taken from the control's current data source, so they survive only if
            // that source is a DataTable.
            DataTable oldTbl = gc.DataSource as DataTable;
            tbl = new DataTable();
            for (int i = 0; i < x; i++)
            {
                tbl.Columns.Add(i.ToString(), typeof(object));
            }
            for (int i = 0; i < y; i++)
            {
                tbl.Rows.Add(new object[x]);
            }
            // Copies the overlap of the two sizes. For example, going from an old 3×2 table to a
            // new 5×1 table copies columns 0 to 2 of row 0, and every other new cell stays empty.
            if (oldTbl != null)
            {
                int cx = oldTbl.Columns.Count;
                int cy = oldTbl.Rows.Count;
                if (tbl.Columns.Count < cx) cx = tbl.Columns.Count;
                if (tbl.Rows.Count < cy) cy = tbl.Rows.Count;
                for (int ry = 0; ry < cy; ry++)
                    for (int rx = 0; rx < cx; rx++) tbl.Rows[ry][rx] = oldTbl.Rows[ry][rx];
            }
            gc.DataSource = tbl;
            gc.RefreshDataSource();
        }

        public void ChangeSize(int x, int y)
        {
            // Skips the rebuild when the size is unchanged, so the table and its binding stay as
            // they are.
            if (Xcnt == x && Ycnt == y) return;
            Create(x, y);
        }
        /// <summary>
        /// Default fonts and 0 indexed in x and y
        /// </summary>
        public void SetValue(int x, int y, object data)
        {
            // With tracking on, a value that differs from the stored one makes its merged cell
            // bold. Caption cells and cells with no merged cell are not tracked. Any error here is
            // logged, and the value is still written at the end.
            if (_LogChanges)
            {
                try
                {
                    // Compares with the stored value's Equals, so a boxed int 5 matches a new int
                    // 5, but 5.0 or "5" counts as a change.
                    if (!tbl.Rows[y][x].Equals(data))
                    {
                        MyMergedCell mc = Merger.GetMergedCell(y, view.Columns[x]);
                        if (mc != null && !mc.Caption)
                        {
                            //get, check, set timer
                            ChangeItem ci = null;
                            // Reuses the existing entry for this cell if there is one, restarting
                            // its bold period.
                            for (int i = 0; i < Changes.Count; i++)
                            {
                                if (Changes[i].x == x && Changes[i].y == y)
                                {
                                    ci = Changes[i];
                                    ci.time = 0;
                                    break;
                                }
                            }
                            //add new one
                            if (ci == null && Changes.Count < 100)
                            {
                                ci = new ChangeItem(x, y);
                                ci.mc = mc;
                                Changes.Add(ci);
                            }
                            //show bold
                            if (ci != null)
                            {
                                // Re-enabling the timer lets it run again after it switched itself
                                // off when nothing was bold.
                                ci.time = 0;
                                ci.mc.Bold = true;
                                if (!ChangeTimer.Enabled) ChangeTimer.Enabled = true;
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    LogFnc.LogDebug(err, "SetValue");
                }
            }
            tbl.Rows[y][x] = data;
        }

        /// <summary>
        /// Reads column x of row y, the same argument order as SetValue.
        /// </summary>
        public object GetValue(int x, int y)
        {
            return tbl.Rows[y][x];
        }

        /// <summary>
        /// Widths are applied to columns in order, starting at column 0; if fewer widths are given,
        /// the remaining columns keep their current widths.
        /// </summary>
        public void ColumnWidth(params int[] w)
        {
            for (int i = 0; i < w.Length; i++)
            {
                view.Columns[i].Width = w[i];
            }
        }
        /// <summary>
        /// Time the bold and others
        /// </summary>

        public void CheckChanges()
        {
            //bolded change
            for (int i = 0; i < Changes.Count; i++) Changes[i].time++;
        }

        /// <summary>
        /// Drops every tracked entry; Bold flags already set on merged cells stay as they are, and
        /// the timer no longer reaches them.
        /// </summary>
        public void ClearChanges()
        {
            Changes.Clear();
        }

        public void ClearOldChanges(int time)
        {
            for (int i = 0; i < Changes.Count; i++)
            {
                int n = Changes[i].time;
            }
        }

        /// <summary>
        /// Each tick, a bold entry older than ChangeInterval loses its bold, and every other bold
        /// entry ages by one. Traced with the default of 10: time starts at 0 when the value is
        /// set, ticks 1 to 11 raise it to 11, and tick 12 unbolds the cell.
        /// </summary>
        private void ChangeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stays false unless at least one entry is still bold; if it stays false the timer
                // stops until SetValue restarts it. The view is refreshed on every tick either
                // way, so bold changes are repainted.
                bool c = false;
                for (int i = 0; i < Changes.Count; i++)
                {
                    if (Changes[i].mc.Bold)
                    {
                        c = true;
                        if (Changes[i].time > ChangeInterval) Changes[i].mc.Bold = false;
                        else Changes[i].time++;
                    }
                }
                //no more (if enabled)
                if (!c) ChangeTimer.Enabled = false;
                //refresh
                view.RefreshData();
            }
            catch (Exception err)
            {
                LogFnc.LogDebug(err, "ChangeTimer_Tick");
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Stops and disposes the change timer; any error is logged rather than thrown.
            try
            {
                if (ChangeTimer != null)
                {
                    ChangeTimer.Enabled = false;
                    ChangeTimer.Dispose();
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }    
        #endregion
    }
}
