// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Scrolling (not served by any registry): members as the project calls them.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Scrolling
{
    /// <summary>Which scroll bars of a grid view show, read from the DataGridView that shows the view.</summary>
    public class ScrollInfo
    {
        readonly GridControl grid;
        public ScrollInfo(GridControl grid) { this.grid = grid; }
        public bool HScrollVisible { get { return grid?.InnerGrid != null && grid.InnerGrid.Controls.OfType<HScrollBar>().Any(s => s.Visible); } }
        public bool VScrollVisible { get { return grid?.InnerGrid != null && grid.InnerGrid.Controls.OfType<VScrollBar>().Any(s => s.Visible); } }
    }
}
