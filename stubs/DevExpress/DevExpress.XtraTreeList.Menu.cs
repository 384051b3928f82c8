// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.Menu (not served by any registry): members as the project calls them.
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Localization;

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>A tree list's context menu: starts with the standard expand/collapse entries.</summary>
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList)
        {
            TreeList = treeList;
            if (treeList == null) return;
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuExpandAll), (s, e) => treeList.ExpandAll()) { Tag = TreeListStringId.MenuExpandAll });
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuCollapseAll), (s, e) => treeList.CollapseAll()) { Tag = TreeListStringId.MenuCollapseAll });
        }
        public TreeList TreeList { get; private set; }
    }
    public class TreeListNodeMenu : TreeListMenu { public TreeListNodeMenu(TreeList treeList) : base(treeList) { } }
    public class TreeListColumnMenu : TreeListMenu { public TreeListColumnMenu(TreeList treeList) : base(treeList) { } }
}
