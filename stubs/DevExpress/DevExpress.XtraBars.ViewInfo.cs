// Stand-in for the DevExpress namespace DevExpress.XtraBars.ViewInfo (not served by any registry): members as the project calls them.
using System.Windows.Forms;

namespace DevExpress.XtraBars.ViewInfo
{
    /// <summary>What is open in a bar manager's bars and menus; closes their open drop-downs.</summary>
    public class BarSelectionInfo
    {
        readonly BarManager manager;
        public BarSelectionInfo(BarManager manager) { this.manager = manager; }
        public void CloseAllPopups()
        {
            if (manager == null) return;
            foreach (Bar b in manager.Bars)
                if (b.Strip != null)
                    foreach (ToolStripItem i in b.Strip.Items)
                        (i as ToolStripDropDownItem)?.HideDropDown();
        }
    }
}
