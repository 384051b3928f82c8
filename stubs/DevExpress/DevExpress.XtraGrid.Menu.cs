// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Menu (not served by any registry): members as the project calls them.
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A grid's context menu.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; private set; }
        public void Init(object obj) { }
        public void Show(System.Drawing.Point pt) { ShowPopup(View?.GridControl, pt); }
    }
    public class GridViewColumnMenu : GridViewMenu { public GridViewColumnMenu(GridView view) : base(view) { } }
}
