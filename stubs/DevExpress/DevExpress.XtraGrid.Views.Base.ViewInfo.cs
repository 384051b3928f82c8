// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.Base.ViewInfo (not served by any registry): members as the project calls them.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>Layout information of a view; sizes come from the DataGridView that shows it.</summary>
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; private set; }
        /// <summary>The height the view needs to show all its rows, at most the given rectangle's.</summary>
        public virtual int CalcRealViewHeight(Rectangle viewRect, bool calcHeaders)
        {
            var g = View?.GridControl?.InnerGrid;
            if (g == null) return viewRect.Height;
            int h = calcHeaders && g.ColumnHeadersVisible ? g.ColumnHeadersHeight : 0;
            foreach (System.Windows.Forms.DataGridViewRow r in g.Rows) h += r.Height;
            return System.Math.Min(viewRect.Height, h + 2);
        }
        public Rectangle Bounds { get { var g = View?.GridControl; return g == null ? Rectangle.Empty : g.ClientRectangle; } }
    }
}
