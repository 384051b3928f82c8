// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.Grid.Drawing (not served by any registry): members as the project calls them.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public class GridViewDrawArgs
    {
        public GridViewDrawArgs(GraphicsCache cache, GridViewInfo viewInfo, Rectangle bounds) { Cache = cache; ViewInfo = viewInfo; Bounds = bounds; }
        public GraphicsCache Cache { get; private set; }
        public GridViewInfo ViewInfo { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
    }

    /// <summary>Draws a grid view's cells; here a cell is drawn as its text in its bounds.</summary>
    public class GridPainter
    {
        public GridPainter(GridView view) { View = view; }
        public GridView View { get; private set; }
        protected virtual void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell)
        {
            if (e?.Graphics == null || cell == null) return;
            var a = cell.Appearance;
            e.Graphics.DrawString(System.Convert.ToString(cell.CellValue), a.GetFont(), a.GetForeBrush(), cell.Bounds, a.GetStringFormat());
        }
    }
}
