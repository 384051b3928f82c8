// Stand-in for the DevExpress namespace DevExpress.XtraTab (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public enum TabButtonShowMode { Default, Always, Never, WhenNeeded }
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum TabOrientation { Default, Horizontal, Vertical }
    public enum TabPageImagePosition { Near, Center, Far, None }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InTabControlHeader, InActiveTabPageHeaderAndOnMouseHover, InAllTabPagesAndTabControlHeader }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs { public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { } public bool Cancel { get; set; } }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A tab page; hidden pages (PageVisible false) are taken off their tab control.</summary>
    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        internal XtraTabControl OwnerControl;
        public bool PageVisible
        {
            get { return pageVisible; }
            set { if (pageVisible == value) return; pageVisible = value; OwnerControl?.UpdateVisibility(this); }
        }
        /// <summary>
        /// A disabled page here is a disabled WinForms TabPage: its header can still be selected
        /// and only its controls stop responding, whereas in DevExpress a page with PageEnabled
        /// false cannot be selected.
        /// </summary>
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public string Tooltip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public DefaultBoolean ShowCloseButton { get; set; }
        public bool AllowTouchScroll { get; set; }
        public XtraTabControl TabControl { get { return OwnerControl; } }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal readonly List<XtraTabPage> All = new List<XtraTabPage>();
        public XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count { get { return All.Count; } }
        public XtraTabPage this[int index] { get { return All[index]; } }
        public XtraTabPage this[string name] { get { return All.FirstOrDefault(p => p.Name == name); } }
        public XtraTabPage Add(XtraTabPage page) { if (!All.Contains(page)) { All.Add(page); page.OwnerControl = owner; owner.UpdateVisibility(page); } return page; }
        public XtraTabPage Add(string text) { return Add(new XtraTabPage { Text = text }); }
        public XtraTabPage Add() { return Add(new XtraTabPage()); }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, XtraTabPage page) { if (All.Contains(page)) return; All.Insert(Math.Min(index, All.Count), page); page.OwnerControl = owner; owner.UpdateVisibility(page); }
        public void Remove(XtraTabPage page) { if (All.Remove(page)) owner.RemovePage(page); }
        public void RemoveAt(int index) { Remove(All[index]); }
        public void Clear() { foreach (var p in All.ToList()) Remove(p); }
        public bool Contains(XtraTabPage page) { return All.Contains(page); }
        public int IndexOf(XtraTabPage page) { return All.IndexOf(page); }
        public void Move(int newIndex, XtraTabPage page) { All.Remove(page); All.Insert(Math.Min(newIndex, All.Count), page); owner.RemovePage(page); owner.UpdateVisibility(page); }
        public IEnumerator<XtraTabPage> GetEnumerator() { return All.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A tab control whose pages keep their order while hidden ones are taken off.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage lastSelected;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        public new XtraTabPageCollection TabPages { get; private set; }
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { if (value != null && base.TabPages.Contains(value)) SelectedTab = value; }
        }
        public int SelectedTabPageIndex { get { return TabPages.IndexOf(SelectedTabPage); } set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; } }
        public TabHeaderLocation HeaderLocation { get { return (TabHeaderLocation)(int)Alignment; } set { Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top; } }
        public TabOrientation HeaderOrientation { get; set; }
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public TabButtons HeaderButtons { get; set; }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public TabPageImagePosition PageImagePosition { get; set; }
        /// <summary>
        /// With False, the headers are squeezed into flat one-pixel buttons rather than removed,
        /// and setting True or Default later does not bring them back; in DevExpress the header row
        /// is hidden and shown again.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get { return showHeader; } set { showHeader = value; if (value == DefaultBoolean.False) { Appearance = TabAppearance.FlatButtons; ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; } } }
        DefaultBoolean showHeader;
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public DefaultBoolean MultiLine { get { return Multiline ? DefaultBoolean.True : DefaultBoolean.Default; } set { Multiline = value == DefaultBoolean.True; } }
        public bool Transition { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public new TabAppearance Appearance { get { return base.Appearance; } set { base.Appearance = value; } }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public object Images { get { return ImageList; } set { ImageList = value as ImageList; } }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        /// <summary>
        /// CloseButtonClick and CustomHeaderButtonClick are never raised in this stub, and
        /// HeaderButtons and ClosePageButtonShowMode above only store values, because no header or
        /// close buttons are drawn; DevExpress draws those buttons and raises these events when
        /// they are clicked.
        /// </summary>
        public event EventHandler CloseButtonClick;
        public event EventHandler CustomHeaderButtonClick;
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas DevExpress holds back layout and
        /// updates between them.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        internal void UpdateVisibility(XtraTabPage page)
        {
            if (!page.PageVisible) { RemovePage(page); return; }
            if (base.TabPages.Contains(page)) return;
            int pos = 0;
            foreach (var p in TabPages.All) { if (p == page) break; if (p.PageVisible && base.TabPages.Contains(p)) pos++; }
            base.TabPages.Insert(Math.Min(pos, base.TabPages.Count), page);
        }
        internal void RemovePage(XtraTabPage page) { if (base.TabPages.Contains(page)) base.TabPages.Remove(page); }
        /// <summary>Pages added through Controls (as designers do) join the page list.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var p = e.Control as XtraTabPage;
            if (p != null && !TabPages.All.Contains(p)) { TabPages.All.Add(p); p.OwnerControl = this; }
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var ch = new TabPageChangingEventArgs(lastSelected, e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, ch);
            if (ch.Cancel) e.Cancel = true;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = lastSelected;
            lastSelected = SelectedTabPage;
            if (prev != lastSelected) SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, lastSelected));
        }
        protected override void OnCreateControl() { base.OnCreateControl(); lastSelected = SelectedTabPage; }
    }
}
