// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.Grid.ViewInfo (not served by any registry): members as the project calls them.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, ColumnButton, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, RowDetailIndicator, EmptyRow, GroupPanel, GroupPanelColumn, Footer, CellButton, CustomizationForm, FilterPanel, HScrollBar, VScrollBar, FixedLeftDiv, FixedRightDiv, MasterTabPageHeader, ViewCaption, Band, BandPanel, BandEdge, BandButton }

    /// <summary>What lies under a point of a grid view.</summary>
    public class GridHitInfo
    {
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public Point HitPoint { get; set; }
        public BaseView View { get; set; }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.CellButton; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.CellButton; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool InColumnPanel { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel || HitTest == GridHitTest.ColumnEdge; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel; } }
        /// <summary>
        /// No hit is ever a group row or the filter panel in this stub, so InGroupRow and
        /// InFilterPanel always give false. In DevExpress they are true for a point on a group row
        /// or on the filter panel.
        /// </summary>
        public bool InGroupRow { get { return false; } }
        public bool InDataRow { get { return InRow; } }
        public bool InFilterPanel { get { return false; } }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
    }

    public class GridRowInfo
    {
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
        public int VisibleIndex { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GridCellInfo
    {
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle CellValueRect { get; set; }
        public object CellValue { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; set; }
        public GridRowInfo RowInfo { get; set; }
    }

    public class GridViewRects
    {
        public Rectangle Bounds { get; set; }
        public Rectangle Rows { get; set; }
        public Rectangle ColumnPanel { get; set; }
    }

    /// <summary>Layout of a grid view, read from the DataGridView that shows it.</summary>
    public class GridViewInfo : Base.ViewInfo.BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { }
        DataGridView Dgv { get { return View?.GridControl?.InnerGrid; } }
        /// <summary>
        /// In this stub Rows is the whole view bounds and ColumnPanel stays empty. DevExpress gives
        /// each area its own rectangle, with the rows below the column headers.
        /// </summary>
        public GridViewRects ViewRects { get { return new GridViewRects { Bounds = Bounds, Rows = Bounds }; } }
        public List<GridRowInfo> RowsInfo
        {
            get
            {
                var l = new List<GridRowInfo>();
                var g = Dgv;
                if (g == null) return l;
                int first = g.FirstDisplayedScrollingRowIndex;
                if (first < 0) return l;
                int n = g.DisplayedRowCount(true);
                for (int i = first; i < first + n && i < g.Rows.Count; i++)
                    l.Add(new GridRowInfo { RowHandle = i, VisibleIndex = i, Bounds = g.GetRowDisplayRectangle(i, true) });
                return l;
            }
        }
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            var g = Dgv;
            if (g == null || column == null || rowHandle < 0 || rowHandle >= g.Rows.Count) return null;
            foreach (DataGridViewColumn c in g.Columns)
                if (c.Tag == column)
                {
                    var r = g.GetCellDisplayRectangle(c.Index, rowHandle, true);
                    if (r.IsEmpty) return null;
                    return new GridCellInfo { RowHandle = rowHandle, Column = column, Bounds = r, CellValueRect = r, CellValue = g.Rows[rowHandle].Cells[c.Index].Value };
                }
            return null;
        }
        public GridCellInfo GetGridCellInfo(int rowHandle, int visibleColumnIndex) { var v = View as ColumnView; return GetGridCellInfo(rowHandle, v?.GetVisibleColumn(visibleColumnIndex)); }
        public GridCellInfo GetGridCellInfo(GridHitInfo hit) { return hit == null ? null : GetGridCellInfo(hit.RowHandle, hit.Column); }
        public int ColumnPanelHeight { get { var g = Dgv; return g == null || !g.ColumnHeadersVisible ? 0 : g.ColumnHeadersHeight; } }
        public int CalcRowHeight() { var g = Dgv; return g?.RowTemplate.Height ?? 20; }
    }
}
