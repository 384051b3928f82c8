// Stand-in for the DevExpress namespace DevExpress.XtraNavBar.ViewInfo (not served by any registry): members as the project calls them.
using System;
using System.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>The navigation bar's layout; scrolling is the panel's own.</summary>
    public class NavBarViewInfo
    {
        readonly NavBarControl owner;
        public NavBarViewInfo(NavBarControl owner) { this.owner = owner; }
        public void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            if (owner == null || !owner.AutoScroll) return;
            var p = owner.AutoScrollPosition;
            owner.AutoScrollPosition = new Point(-p.X, Math.Max(0, -p.Y - e.Delta));
        }
    }
    public class BaseViewInfoRegistrator { }
    /// <summary>
    /// The skin name is ignored here. DevExpress draws the explorer bar with the named skin.
    /// </summary>
    public class SkinExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { public SkinExplorerBarViewInfoRegistrator() { } public SkinExplorerBarViewInfoRegistrator(string skinName) { } }
    public class SkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }

    public delegate void CustomDrawNavBarElementEventHandler(object sender, CustomDrawNavBarElementEventArgs e);
    public class CustomDrawNavBarElementEventArgs : EventArgs
    {
        public Utils.Drawing.GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle RealBounds { get; set; }
        public string Caption { get; set; }
        public bool Handled { get; set; }
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public object ObjectInfo { get; set; }
    }
}
