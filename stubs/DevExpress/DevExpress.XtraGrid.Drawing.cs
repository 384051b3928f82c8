// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Drawing (not served by any registry): members as the project calls them.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>A column header's draw arguments (headers are drawn by the DataGridView here).</summary>
    public class GridColumnInfoArgs : HeaderObjectInfoArgs
    {
        public Columns.GridColumn Column { get; set; }
        public string Caption { get; set; }
        public System.Drawing.Rectangle CaptionRect { get; set; }
    }
}
