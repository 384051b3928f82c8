/*
 * Draws a MyMergedCell as one cell spanning two neighboring columns of a GridView. DrawMergedCell
 * stretches both cell infos to their union rectangle, recalculates the editor layout for that size
 * and paints through the base DrawRowCell. Caption cells get a header-style background with
 * centered bold text; other cells use the bold or the regular font. IsCustomPainting is true while
 * that drawing runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace QUADETOR.GUILib.TT {
    /// <summary>
    /// Bold texter
    /// </summary>
    public class MyGridPainter : GridPainter {
        private bool _IsCustomPainting;
        /// <summary>
        /// Bold and regular fonts, taken from the first cell drawn and reused for every later cell.
        /// </summary>
        private Font FontB;
        private Font FontR;

        public MyGridPainter(GridView view)
            : base(view) {
        }

        public bool IsCustomPainting {
            get { return _IsCustomPainting; }
            set { _IsCustomPainting = value; }
        }

        public void DrawMergedCell(MyMergedCell cell, PaintEventArgs e) {
            try {
                // Difference of the two visible indexes; if it is more than 1 the columns are not
                // adjacent and nothing is drawn, and the same holds when either cell has no layout
                // info.
                int i = cell.Column1.VisibleIndex - cell.Column2.VisibleIndex;
                if(Math.Abs(i) > 1) return;
                GridViewInfo gInfo = View.GetViewInfo() as GridViewInfo;
                GridCellInfo ci1 = gInfo.GetGridCellInfo(cell.RowHandle, cell.Column1);
                GridCellInfo ci2 = gInfo.GetGridCellInfo(cell.RowHandle, cell.Column2);
                if(ci1 == null || ci2 == null) return;
                if(ci1.ViewInfo == null || ci2.ViewInfo == null) return;

                // Both cells get the union bounds. With Column1 at visible index 2 and Column2 at
                // 3, i is -1 and Column2's cell is drawn; with the order reversed, Column1's cell
                // is drawn.
                Rectangle rect = Rectangle.Union(ci1.Bounds, ci2.Bounds);
                ci1.Bounds = rect;
                ci1.CellValueRect = rect;
                ci2.Bounds = rect;
                ci2.CellValueRect = rect;
                if(i < 0) ci1 = ci2;
                Rectangle r = ci1.ViewInfo.Bounds;
                r.Width = rect.Width;
                r.Height = rect.Height;
                ci1.ViewInfo.Bounds = r;
                // now let's calculate its real bounds
                ci1.ViewInfo.CalcViewInfo(e.Graphics);
                IsCustomPainting = true;
                GraphicsCache cache = new GraphicsCache(e.Graphics);
                if(FontB == null) FontB = new Font(ci1.Appearance.Font, FontStyle.Bold);
                if(FontR == null) FontR = ci1.Appearance.Font;
                // Caption cells get a header background shifted one pixel right and down, and
                // their alignment and font are set on the cell's appearance.
                if(cell.Caption) {
                    Rectangle r2 = rect;
                    r2.Offset(1, 1);
                    HeaderObjectInfoArgs info = new HeaderObjectInfoArgs();
                    info.Assign(new ObjectInfoArgs(cache, r2, ObjectState.Normal));
                    info.Graphics = e.Graphics;
                    View.GridControl.LookAndFeel.Painter.Header.DrawObject(info);
                    ci1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    ci1.Appearance.Font = FontB;
                }
                else {
                    if(cell.Bold)
                        ci1.Appearance.Font = FontB;
                    else
                        ci1.Appearance.Font = FontR;
                }
                this.DrawRowCell(new GridViewDrawArgs(cache, gInfo, gInfo.ViewRects.Bounds), ci1);
                IsCustomPainting = false;
            } catch(Exception err) {
                LogFnc.LogDebug(err, "DrawMergedCell");
            }
            // Reset here as well, so an exception during drawing does not leave the flag set.
            IsCustomPainting = false;
        }
    }
}
