using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Keeps the merged cells of a grid view and paints them: the cells of a merged pair are not
    /// drawn one by one, MyGridPainter draws them as one after the grid has painted.
    /// </summary>
    public class MyCellMergeHelper
    {
        readonly List<MyMergedCell> _MergedCells = new List<MyMergedCell>();
        readonly GridView _view;
        readonly MyGridPainter painter;

        public MyCellMergeHelper(GridView view)
        {
            _view = view;
            painter = new MyGridPainter(view);
            view.CustomDrawCell += new RowCellCustomDrawEventHandler(view_CustomDrawCell);
            view.GridControl.Paint += new PaintEventHandler(GridControl_Paint);
        }

        public List<MyMergedCell> MergedCells
        {
            get { return _MergedCells; }
        }

        public MyMergedCell AddMergedCell(int rowHandle, GridColumn col1, GridColumn col2)
        {
            MyMergedCell cell = new MyMergedCell(rowHandle, col1, col2);
            _MergedCells.Add(cell);
            return cell;
        }

        /// <summary>Columns by index; the same index twice marks a single cell for caption/bold drawing.</summary>
        public MyMergedCell AddMergedCell(int rowHandle, int col1, int col2)
        {
            return AddMergedCell(rowHandle, _view.Columns[col1], _view.Columns[col2]);
        }

        /// <summary>As above, and sets the cells' value when one is given and marks a caption.</summary>
        public MyMergedCell AddMergedCell(int rowHandle, int col1, int col2, object value, bool caption)
        {
            MyMergedCell cell = AddMergedCell(rowHandle, col1, col2);
            cell.Caption = caption;
            if (value != null && !(value is string && (string)value == ""))
            {
                _view.SetRowCellValue(rowHandle, cell.Column1, value);
                _view.SetRowCellValue(rowHandle, cell.Column2, value);
            }
            return cell;
        }

        /// <summary>The merged cell covering the column at the row, or null.</summary>
        public MyMergedCell GetMergedCell(int rowHandle, GridColumn column)
        {
            foreach (MyMergedCell cell in _MergedCells)
            {
                if (cell.RowHandle == rowHandle && (column == cell.Column1 || column == cell.Column2))
                    return cell;
            }
            return null;
        }

        void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (painter.IsCustomPainting)
                return;
            if (GetMergedCell(e.RowHandle, e.Column) != null)
                e.Handled = true;
        }

        void GridControl_Paint(object sender, PaintEventArgs e)
        {
            foreach (MyMergedCell cell in _MergedCells)
                painter.DrawMergedCell(cell, e);
        }
    }
}
