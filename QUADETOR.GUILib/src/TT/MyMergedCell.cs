/*
 * Holds one merged cell: a row handle, the two grid columns it spans, and display flags. When
 * Caption is set, MyGridPainter draws the cell as a centered bold header. Otherwise Bold chooses
 * the bold font; MyGridFunctions sets it when a value changes and clears it when the change timer
 * expires.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace QUADETOR.GUILib.TT {
    /// <summary>
    /// Utility class to hold merged cells
    /// </summary>
    public class MyMergedCell {
        GridColumn _Column2;
        GridColumn _Column1;
        int _RowHandle;
        public bool Caption;
        public bool Bold;

        public MyMergedCell(int rowHandle, GridColumn col1, GridColumn col2) {
            _RowHandle = rowHandle;
            _Column1 = col1;
            _Column2 = col2;
        }

        public int RowHandle {
            get { return _RowHandle; }
            set { _RowHandle = value; }
        }

        public GridColumn Column1 {
            get { return _Column1; }
            set { _Column1 = value; }
        }

        public GridColumn Column2 {
            get { return _Column2; }
            set { _Column2 = value; }
}
    }
}
