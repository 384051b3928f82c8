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
            // The node menu's clipboard entries: copy the selected nodes' text; paste a new node beside or under the focused one.
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuCutToClipboard), (s, e) => treeList.CopyToClipboard()) { Tag = TreeListStringId.MenuCutToClipboard });
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuCopyToClipboard), (s, e) => treeList.CopyToClipboard()) { Tag = TreeListStringId.MenuCopyToClipboard });
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuPasteFromClipboard), (s, e) => treeList.PasteNode(false)) { Tag = TreeListStringId.MenuPasteFromClipboard });
            Items.Add(new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(TreeListStringId.MenuPasteNodeFromClipboard), (s, e) => treeList.PasteNode(true)) { Tag = TreeListStringId.MenuPasteNodeFromClipboard });
        }
        public TreeList TreeList { get; private set; }
    }
    public class TreeListNodeMenu : TreeListMenu { public TreeListNodeMenu(TreeList treeList) : base(treeList) { } }
    public class TreeListColumnMenu : TreeListMenu { public TreeListColumnMenu(TreeList treeList) : base(treeList) { } }
}
