// Stand-in for the DevExpress namespace DevExpress.XtraNavBar (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }
    public enum NavBarViewKind { Default, ExplorerBar, NavigationPane, SideBar }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl, OneInGroupAndAllowAutoSelect }
    [Flags] public enum NavBarDragDrop { None = 0, AllowDrag = 1, AllowDrop = 2, AllowOuterDrop = 4, Default = 8 }
    public enum SkinExplorerBarViewScrollStyle { Default, ScrollBar, ScrollButtons }

    public enum NavBarHitTest { None, GroupCaption, GroupCaptionButton, GroupClient, ControlContainer, Link, LinkCaption, LinkImage, UpButton, DownButton, ContentButton }
    public class NavBarHitInfo
    {
        public NavBarHitTest HitTest { get; set; }
        public Point HitPoint { get; set; }
        public NavBarGroup Group { get; set; }
        public NavBarItemLink Link { get; set; }
        public bool InGroupCaption { get { return HitTest == NavBarHitTest.GroupCaption || HitTest == NavBarHitTest.GroupCaptionButton; } }
        public bool InGroup { get { return Group != null; } }
        public bool InLink { get { return Link != null; } }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarLinkEventArgs : EventArgs { public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; } public NavBarItemLink Link { get; private set; } }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);
    public class NavBarGroupEventArgs : EventArgs { public NavBarGroupEventArgs(NavBarGroup group) { Group = group; } public NavBarGroup Group { get; private set; } }
    public delegate void NavBarGroupCancelEventHandler(object sender, NavBarGroupCancelEventArgs e);
    public class NavBarGroupCancelEventArgs : NavBarGroupEventArgs { public NavBarGroupCancelEventArgs(NavBarGroup group) : base(group) { } public bool Cancel { get; set; } }
    public delegate void NavBarCalcGroupClientHeightEventHandler(object sender, NavBarCalcGroupClientHeightEventArgs e);
    public class NavBarCalcGroupClientHeightEventArgs : NavBarGroupEventArgs { public NavBarCalcGroupClientHeightEventArgs(NavBarGroup group, int height) : base(group) { Height = height; } public int Height { get; set; } }

    public class NavBarAppearances
    {
        public AppearanceObject GroupHeader { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderActive { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderPressed { get; } = new AppearanceObject();
        public AppearanceObject GroupBackground { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject ItemHotTracked { get; } = new AppearanceObject();
        public AppearanceObject ItemPressed { get; } = new AppearanceObject();
        public AppearanceObject Background { get; } = new AppearanceObject();
        public AppearanceObject NavigationPaneHeader { get; } = new AppearanceObject();
        public AppearanceObject Button { get; } = new AppearanceObject();
    }
    public class NavPaneOptions { public int ExpandedWidth { get; set; } public bool ShowExpandButton { get; set; } = true; public bool ShowOverflowButton { get; set; } = true; public bool ShowOverflowPanel { get; set; } = true; public bool ShowSplitter { get; set; } = true; public bool ShowGroupImageInHeader { get; set; } public NavPaneState NavPaneState { get; set; } public bool AllowOptionsMenuItem { get; set; } }
    public enum NavPaneState { Expanded, Collapsed }

    public class NavElement : Component
    {
        string caption;
        public string Caption { get { return caption; } set { caption = value; CaptionChanged(); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Hint and SuperTip are stored but never shown here. DevExpress shows them as tooltips
        /// over the element.
        /// </summary>
        public string Hint { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool Visible { get { return visible; } set { visible = value; VisibleChanged(); } }
        bool visible = true;
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image SmallImage { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public Image LargeImage { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHotTracked { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        internal virtual void CaptionChanged() { }
        internal virtual void VisibleChanged() { }
    }

    public class NavBarItem : NavElement
    {
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public bool Enabled { get; set; } = true;
        public bool CanDrag { get; set; } = true;
        public List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();
        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;
        /// <summary>
        /// One click raises LinkPressed and then LinkClicked back to back, first on the item and
        /// then on the control. DevExpress raises LinkPressed when the mouse is pressed and
        /// LinkClicked when it is released.
        /// </summary>
        internal void RaiseClicked(NavBarItemLink link) { LinkPressed?.Invoke(this, new NavBarLinkEventArgs(link)); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); link.Group?.NavBar?.RaiseLinkClicked(link); }
        internal override void CaptionChanged() { foreach (var l in Links) l.Group?.NavBar?.Rebuild(); }
        internal override void VisibleChanged() { foreach (var l in Links) l.Group?.NavBar?.Rebuild(); }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; item.Links.Add(this); }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public string Caption { get { return Item.Caption; } }
        public bool Visible { get { return Item.Visible; } set { Item.Visible = value; } }
        public bool Enabled { get { return Item.Enabled; } }
        public NavBarControl NavBar { get { return Group?.NavBar; } }
        public NavBarGroup OwnerGroup { get { return Group; } }
        public int Index { get { return Group == null ? -1 : Group.ItemLinks.IndexOf(this); } }
        public void PerformClick() { Item.RaiseClicked(this); }
    }

    public class NavLinkCollection : List<NavBarItemLink>
    {
        readonly NavBarGroup group;
        public NavLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item) { Group = group }; base.Add(l); group.NavBar?.Rebuild(); return l; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) { l.Group = group; base.Add(l); } group.NavBar?.Rebuild(); }
        public NavBarItemLink Insert(int index, NavBarItem item) { var l = new NavBarItemLink(item) { Group = group }; base.Insert(index, l); group.NavBar?.Rebuild(); return l; }
        public new void Remove(NavBarItemLink link) { base.Remove(link); link.Item.Links.Remove(link); group.NavBar?.Rebuild(); }
        public new void Clear() { foreach (var l in this) l.Item.Links.Remove(l); base.Clear(); group.NavBar?.Rebuild(); }
    }

    /// <summary>A panel shown as a group's content.</summary>
    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroup OwnerGroup { get; internal set; }
    }

    public class NavBarGroup : NavElement
    {
        bool expanded;
        NavBarGroupControlContainer container;
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public NavLinkCollection ItemLinks { get; private set; }
        public NavBarControl NavBar { get; internal set; }
        public bool Expanded { get { return expanded; } set { if (expanded == value) return; expanded = value; NavBar?.GroupExpandedChanged(this); } }
        public NavBarGroupStyle GroupStyle { get; set; }
        public int GroupClientHeight { get; set; } = 100;
        public NavBarGroupControlContainer ControlContainer { get { return container; } set { container = value; if (value != null) value.OwnerGroup = this; } }
        public bool UseSmallImage { get; set; } = true;
        public bool ShowIcons { get; set; } = true;
        public NavBarDragDrop DragDropFlags { get; set; }
        public int TopVisibleLinkIndex { get; set; }
        public NavBarItemLink AddItem() { var i = new NavBarItem(); NavBar?.Items.Add(i); return ItemLinks.Add(i); }
        public NavBarItemLink SelectedLink { get; set; }
        public int SelectedLinkIndex { get; set; } = -1;
        public AppearanceObject AppearanceBackground { get; } = new AppearanceObject();
        public List<NavBarItemLink> VisibleItemLinks { get { return ItemLinks.Where(l => l.Visible).ToList(); } }
        public event NavBarCalcGroupClientHeightEventHandler CalcGroupClientHeight;
        internal int ClientHeight(int h) { if (CalcGroupClientHeight == null) return h; var e = new NavBarCalcGroupClientHeightEventArgs(this, h); CalcGroupClientHeight(this, e); return e.Height; }
        internal override void CaptionChanged() { NavBar?.Rebuild(); }
        internal override void VisibleChanged() { NavBar?.Rebuild(); }
    }

    public class NavGroupCollection : List<NavBarGroup>
    {
        readonly NavBarControl owner;
        public NavGroupCollection(NavBarControl owner) { this.owner = owner; }
        public new NavBarGroup Add(NavBarGroup g) { g.NavBar = owner; base.Add(g); owner.Rebuild(); return g; }
        public NavBarGroup Add() { return Add(new NavBarGroup()); }
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) { g.NavBar = owner; base.Add(g); } owner.Rebuild(); }
        public new void Remove(NavBarGroup g) { base.Remove(g); owner.Rebuild(); }
        public void Move(int oldIndex, int newIndex) { if (oldIndex >= 0 && oldIndex < Count) Move(newIndex, this[oldIndex]); }
        public void Move(int newIndex, NavBarGroup g) { base.Remove(g); base.Insert(Math.Max(0, Math.Min(newIndex, Count)), g); owner.Rebuild(); }
        public new void Clear() { base.Clear(); owner.Rebuild(); }
        public NavBarGroup this[string name] { get { return Find(g => g.Name == name); } }
    }

    public class NavItemCollection : List<NavBarItem>
    {
        public new NavBarItem Add(NavBarItem item) { base.Add(item); return item; }
        public NavBarItem Add() { return Add(new NavBarItem()); }
        public void AddRange(NavBarItem[] items) { base.AddRange(items); }
        public NavBarItem this[string name] { get { return Find(i => i.Name == name); } }
        /// <summary>As in DevExpress, the items' links leave their groups with them.</summary>
        public new void Clear() { foreach (var i in this) foreach (var l in i.Links.ToList()) l.Group?.ItemLinks.Remove(l); base.Clear(); }
    }

    /// <summary>Groups stacked one under another: a header button per group, then its items (links) or its container.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        readonly List<Control> built = new List<Control>();
        int updating;
        public NavBarControl() { Groups = new NavGroupCollection(this); AutoScroll = true; }
        public NavGroupCollection Groups { get; private set; }
        public NavItemCollection Items { get; } = new NavItemCollection();
        /// <summary>
        /// Setting ActiveGroup here only stores it: it neither raises ActiveGroupChanged nor
        /// redraws. DevExpress raises ActiveGroupChanged and shows the new group, while this stub
        /// raises the event only from a header click.
        /// </summary>
        public NavBarGroup ActiveGroup { get; set; }
        /// <summary>
        /// PaintStyleKind and View are stored, but the layout is always the same stacked headers
        /// and links. DevExpress chooses the whole look from these settings.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public object View { get; set; }
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public LinkSelectionModeType LinkSelectionMode { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
        public int ExplorerBarGroupInterval { get; set; }
        public int ExplorerBarGroupOuterIndent { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; } = true;
        public int NavigationPaneMaxVisibleGroups { get; set; }
        public int ShowHintInterval { get; set; }
        public object ContentButtonHint { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public object MenuManager { get; set; }
        public bool AllowSelectedLink { get; set; }
        public string PaintStyleName { get; set; }
        public ViewInfo.NavBarViewInfo GetViewInfo() { return new ViewInfo.NavBarViewInfo(this); }
        public bool StoreDefaultPaintStyleName { get; set; }
        public bool NavigationPaneOverflowPanelUseSmallImages { get; set; }
        /// <summary>The group (header) or link under a point.</summary>
        public NavBarHitInfo CalcHitInfo(Point pt)
        {
            var hi = new NavBarHitInfo { HitPoint = pt };
            var c = GetChildAtPoint(pt);
            if (c == null) return hi;
            foreach (var g in Groups)
            {
                if (g.ControlContainer == c) { hi.Group = g; hi.HitTest = NavBarHitTest.ControlContainer; return hi; }
                if (c is Button && c.Text == g.Caption) { hi.Group = g; hi.HitTest = NavBarHitTest.GroupCaption; return hi; }
                foreach (var l in g.ItemLinks) if (c is LinkLabel && c.Text.Trim() == l.Caption) { hi.Group = g; hi.Link = l; hi.HitTest = NavBarHitTest.Link; return hi; }
            }
            return hi;
        }
        /// <summary>
        /// A click never changes SelectedLink here, whatever LinkSelectionMode says. DevExpress
        /// selects the clicked link according to that mode.
        /// </summary>
        public NavBarItemLink SelectedLink { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;
        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;
        public event NavBarGroupCancelEventHandler GroupExpanding;
        public event NavBarGroupCancelEventHandler GroupCollapsing;
        public event NavBarCalcGroupClientHeightEventHandler CalcGroupClientHeight;
        /// <summary>
        /// CustomDrawGroupCaption and CustomDrawLink are never raised, because this stub paints
        /// nothing itself. DevExpress raises them while drawing each group caption and link.
        /// </summary>
        public event ViewInfo.CustomDrawNavBarElementEventHandler CustomDrawGroupCaption;
        public event ViewInfo.CustomDrawNavBarElementEventHandler CustomDrawLink;
        public event EventHandler ActiveGroupChanged;
        internal void RaiseLinkClicked(NavBarItemLink link) { LinkPressed?.Invoke(this, new NavBarLinkEventArgs(link)); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
        public void BeginInit() { updating++; }
        /// <summary>As DevExpress, lays the groups out once shown, not inside the designer's suspended layout: a container sized
        /// there would keep its anchored controls at the designer's size (the layout takes their distances on ResumeLayout).</summary>
        public void EndInit() { if (updating > 0) updating--; if (IsHandleCreated) Rebuild(); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { EndInit(); }
        internal void GroupExpandedChanged(NavBarGroup g)
        {
            if (g.Expanded) GroupExpanded?.Invoke(this, new NavBarGroupEventArgs(g)); else GroupCollapsed?.Invoke(this, new NavBarGroupEventArgs(g));
            Rebuild();
        }
        /// <summary>Lays the groups out again (headers, items, containers), top to bottom.</summary>
        internal void Rebuild()
        {
            if (updating > 0 || !IsHandleCreated && !built.Any() && Parent == null) return;
            SuspendLayout();
            foreach (var c in built) { Controls.Remove(c); if (!(c is NavBarGroupControlContainer)) c.Dispose(); }
            built.Clear();
            var order = new List<Control>();
            foreach (var g in Groups.Where(x => x.Visible))
            {
                var grp = g;
                var header = new Button { Text = g.Caption, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat };
                Appearance.GroupHeader.ApplyTo(header);
                header.Click += (s, e) =>
                {
                    var ce = new NavBarGroupCancelEventArgs(grp);
                    if (grp.Expanded) GroupCollapsing?.Invoke(this, ce); else GroupExpanding?.Invoke(this, ce);
                    if (ce.Cancel) return;
                    ActiveGroup = grp; ActiveGroupChanged?.Invoke(this, EventArgs.Empty);
                    grp.Expanded = !grp.Expanded;
                };
                order.Add(header);
                if (!g.Expanded) continue;
                if (g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null)
                {
                    var cc = g.ControlContainer;
                    int h = g.GroupClientHeight;
                    if (CalcGroupClientHeight != null) { var ce = new NavBarCalcGroupClientHeightEventArgs(g, h); CalcGroupClientHeight(this, ce); h = ce.Height; }
                    h = g.ClientHeight(h);
                    cc.Dock = DockStyle.Top; cc.Height = Math.Max(10, h); cc.Visible = true;
                    order.Add(cc);
                }
                else
                    foreach (var l in g.ItemLinks.Where(x => x.Visible))
                    {
                        var link = l;
                        var ll = new LinkLabel { Text = "    " + l.Caption, Dock = DockStyle.Top, Height = 20, Enabled = l.Enabled };
                        ll.LinkClicked += (s, e) => link.Item.RaiseClicked(link);
                        order.Add(ll);
                    }
            }
            foreach (Control c in Controls.OfType<NavBarGroupControlContainer>().ToList()) if (!order.Contains(c)) c.Visible = false;
            for (int i = 0; i < order.Count; i++) { if (!Controls.Contains(order[i])) Controls.Add(order[i]); order[i].BringToFront(); built.Add(order[i]); }
            ResumeLayout();
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Rebuild(); }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); Rebuild(); }
    }
}
