// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.Localization (not served by any registry): members as the project calls them.
namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId { MenuExpandAll, MenuCollapseAll, MenuCopyToClipboard, MenuCutToClipboard, MenuPasteFromClipboard, MenuPasteNodeFromClipboard, MenuColumnInvertSorting, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnBestFit, MenuColumnColumnCustomization }

    public class TreeListLocalizer
    {
        static TreeListLocalizer active = new TreeListLocalizer();
        public static TreeListLocalizer Active { get { return active; } set { active = value ?? new TreeListLocalizer(); } }
        public virtual string GetLocalizedString(TreeListStringId id)
        {
            switch (id)
            {
                case TreeListStringId.MenuExpandAll: return "Expand All";
                case TreeListStringId.MenuCollapseAll: return "Collapse All";
                case TreeListStringId.MenuCopyToClipboard: return "Copy";
                case TreeListStringId.MenuCutToClipboard: return "Cut";
                case TreeListStringId.MenuPasteFromClipboard: return "Paste";
                case TreeListStringId.MenuPasteNodeFromClipboard: return "Paste as Child";
                case TreeListStringId.MenuColumnInvertSorting: return "Invert Sorting";
                // Any other id gives the enum member's own name, such as MenuColumnSortAscending,
                // whereas DevExpress returns readable English menu text for every id.
                default: return id.ToString();
            }
        }
    }
}
