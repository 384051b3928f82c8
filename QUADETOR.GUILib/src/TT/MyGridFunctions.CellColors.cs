using System.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace QUADETOR.GUILib.TT
{
    public partial class MyGridFunctions
    {
        /// <summary>
        /// Paints each cell with its colour from colorG, indexed [column, row]; the transparent
        /// default keeps the grid's own appearance.
        /// </summary>
        private void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (colorG == null || e.Column == null)
                return;
            int x = e.Column.AbsoluteIndex;
            int y = e.RowHandle;
            if (x < 0 || y < 0 || x >= colorG.c.GetLength(0) || y >= colorG.c.GetLength(1))
                return;
            Color cl = colorG.c[x, y];
            if (cl.A != 0)
                e.Appearance.BackColor = cl;
        }
    }
}
