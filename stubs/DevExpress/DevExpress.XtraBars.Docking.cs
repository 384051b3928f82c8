// Stand-in for the DevExpress namespace DevExpress.XtraBars.Docking (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum LayoutOrientation { Default, Horizontal, Vertical }
    public enum TabsPosition { Bottom, Top, Left, Right }
    public enum DockGuidesStyle { Default }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class DockPanelCancelEventArgs : DockPanelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) : base(panel) { }
        public bool Cancel { get; set; }
    }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
    public class VisibilityChangedEventArgs : DockPanelEventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility) : base(panel) { Visibility = visibility; OldVisibility = oldVisibility; }
        public DockVisibility Visibility { get; private set; }
        public DockVisibility OldVisibility { get; private set; }
    }

    public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);
    public class ActivePanelChangedEventArgs : DockPanelEventArgs
    {
        public ActivePanelChangedEventArgs(DockPanel panel, DockPanel oldPanel) : base(panel) { OldPanel = oldPanel; }
        public DockPanel OldPanel { get; private set; }
    }

    /// <summary>The client area of a dock panel.</summary>
    public class ControlContainer : Panel { }

    public class AutoHideContainer : Panel
    {
        public DockStyle Position { get; set; }
    }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; }
        public bool ShowAutoHideButton { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockAsTabbedDocument { get; set; }
        public bool FloatOnDblClick { get; set; } = true;
        public bool ResizeDirection { get; set; }
    }

    /// <summary>A dockable panel: a caption over its client area; a tabbed one shows its child panels as tabs.</summary>
    public class DockPanel : Panel
    {
        DockingStyle dock = DockingStyle.Left;
        DockVisibility visibility = DockVisibility.Visible;
        readonly Label caption = new Label { Dock = System.Windows.Forms.DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, Padding = new Padding(4, 0, 0, 0) };
        TabControl tabs;
        // Every tab page of a tabbed panel in order; a hidden child panel's page is out of the tabs (its Tag, the tabbed panel, stays its parent panel).
        readonly List<TabPage> pages = new List<TabPage>();
        Form floatForm;
        bool arranged;
        public DockPanel() : this(true) { }
        internal DockPanel(bool withContainer)
        {
            Controls.Add(caption);
            if (withContainer) { ControlContainer = new ControlContainer { Dock = System.Windows.Forms.DockStyle.Fill }; Controls.Add(ControlContainer); ControlContainer.BringToFront(); }
        }
        public DockManager DockManager { get; set; }
        public ControlContainer ControlContainer { get; private set; }
        public Guid ID { get; set; } = Guid.NewGuid();
        public Size OriginalSize { get; set; }
        public Size FloatSize { get; set; } = new Size(200, 200);
        public Point FloatLocation { get; set; }
        public bool FloatVertical { get; set; }
        public string TabText { get; set; }
        public string Hint { get; set; }
        public TabsPosition TabsPosition { get; set; }
        public bool TabsScroll { get; set; }
        public LayoutOrientation ChildPanelOrientation { get; set; }
        public bool Tabbed { get; set; }
        public int SavedIndex { get; set; }
        public DockingStyle SavedDock { get; set; }
        public DockPanel SavedParent { get; set; }
        public bool SavedTabbed { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public override string Text { get { return base.Text; } set { base.Text = value; caption.Text = value; if (floatForm != null) floatForm.Text = value; UpdateTab(); } }
        public DockPanel ParentPanel { get { return FindParentPanel(Parent); } }
        static DockPanel FindParentPanel(Control c) { while (c != null && !(c is DockPanel)) c = c is TabPage && c.Parent == null ? c.Tag as DockPanel : c.Parent; return (DockPanel)c; }
        public DockPanel RootPanel { get { var p = this; while (p.ParentPanel != null) p = p.ParentPanel; return p; } }
        public int Index { get { var p = ParentPanel; return p == null ? -1 : p.ChildPanels.IndexOf(this); } }
        public List<DockPanel> ChildPanels
        {
            get
            {
                var l = new List<DockPanel>();
                foreach (Control c in Controls) { if (c is DockPanel) l.Add((DockPanel)c); }
                if (tabs != null) foreach (TabPage p in tabs.TabPages) foreach (Control c in p.Controls) if (c is DockPanel) l.Add((DockPanel)c);
                return l;
            }
        }
        public int Count { get { return ChildPanels.Count; } }
        public DockPanel this[int index] { get { return ChildPanels[index]; } }
        public DockPanel ActiveChild
        {
            get { if (tabs != null && tabs.SelectedTab != null) return tabs.SelectedTab.Controls.OfType<DockPanel>().FirstOrDefault(); return activeChild; }
            set { activeChild = value; if (tabs != null) foreach (TabPage p in tabs.TabPages) if (p.Controls.Contains(value)) tabs.SelectedTab = p; }
        }
        DockPanel activeChild;
        public int ActiveChildIndex { get { return ChildPanels.IndexOf(ActiveChild); } set { var l = ChildPanels; if (value >= 0 && value < l.Count) ActiveChild = l[value]; } }
        public bool IsTab { get { return ParentPanel != null && ParentPanel.Tabbed; } }
        public bool IsActive { get { return ContainsFocus; } }
        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                switch (value)
                {
                    case DockingStyle.Top: base.Dock = System.Windows.Forms.DockStyle.Top; break;
                    case DockingStyle.Bottom: base.Dock = System.Windows.Forms.DockStyle.Bottom; break;
                    case DockingStyle.Left: base.Dock = System.Windows.Forms.DockStyle.Left; break;
                    case DockingStyle.Right: base.Dock = System.Windows.Forms.DockStyle.Right; break;
                    case DockingStyle.Fill: base.Dock = System.Windows.Forms.DockStyle.Fill; break;
                    default: base.Dock = System.Windows.Forms.DockStyle.None; break;
                }
            }
        }
        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility == value) return;
                var old = visibility;
                visibility = value;
                // AutoHide counts as shown in this stub, so the panel stays open where it is;
                // DevExpress instead collapses an auto-hide panel to a tab on the container's
                // edge.
                bool v = value != DockVisibility.Hidden;
                if (floatForm != null) { if (v) floatForm.Show(); else floatForm.Hide(); }
                else { base.Visible = v; var page = Parent as TabPage; (page?.Tag as DockPanel)?.ShowTab(page, v); }
                var e = new VisibilityChangedEventArgs(this, value, old);
                VisibilityChanged?.Invoke(this, e);
                DockManager?.RaiseVisibilityChanged(e);
            }
        }
        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelEventHandler ClosedPanel;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event EventHandler Expanded;
        public event EventHandler Collapsed;
        public new void Show()
        {
            Visibility = DockVisibility.Visible;
            var p = ParentPanel;
            if (p != null) { if (p.Visibility == DockVisibility.Hidden) p.Show(); if (p.Tabbed) p.ActiveChild = this; }
        }
        public new void Hide() { Visibility = DockVisibility.Hidden; }
        /// <summary>
        /// In this stub HideImmediately closes the panel by setting it Hidden; in DevExpress it
        /// only collapses an auto-hide panel at once, with no sliding, and its visibility stays
        /// AutoHide.
        /// </summary>
        public void HideImmediately() { Hide(); }
        public void ShowSliding() { Show(); }
        /// <summary>
        /// HideSliding does nothing here; DevExpress slides an open auto-hide panel back out of
        /// view.
        /// </summary>
        public void HideSliding() { }
        public void Close()
        {
            var ce = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, ce);
            DockManager?.RaiseClosingPanel(ce);
            if (ce.Cancel) return;
            Visibility = DockVisibility.Hidden;
            var e = new DockPanelEventArgs(this);
            ClosedPanel?.Invoke(this, e);
            DockManager?.RaiseClosedPanel(e);
        }
        public void Restore() { Show(); }
        public void MakeFloat() { MakeFloat(FloatLocation); }
        public void MakeFloat(Point location)
        {
            FloatLocation = location;
            if (floatForm != null) return;
            var owner = DockManager?.Form?.FindForm();
            Parent?.Controls.Remove(this);
            floatForm = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = location, ClientSize = FloatSize, Text = Text };
            Dock = DockingStyle.Fill;
            caption.Visible = false;
            floatForm.Controls.Add(this);
            floatForm.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Close(); } };
            if (owner != null) floatForm.Owner = owner;
            if (visibility != DockVisibility.Hidden) floatForm.Show();
        }
        public DockPanel AddPanel()
        {
            var p = new DockPanel { DockManager = DockManager, Dock = DockingStyle.Fill };
            Controls.Add(p);
            DockManager?.Register(p);
            return p;
        }
        public void DockTo(DockPanel panel) { Parent?.Controls.Remove(this); panel.Controls.Add(this); }
        public void DockTo(DockingStyle style) { Dock = style; }
        public void DockTo(DockManager manager, DockingStyle style) { Dock = style; manager?.Form?.Controls.Add(this); }
        public void DockAsTab(DockPanel panel) { DockAsTab(panel, -1); }
        /// <summary>Joins the tabs that hold the panel given (as a new tab); a panel not on a tab takes this one inside it.</summary>
        public void DockAsTab(DockPanel panel, int index)
        {
            var host = panel.ParentPanel;
            if (host == null || host.tabs == null) { DockTo(panel); return; }
            Parent?.Controls.Remove(this);
            var page = AsTabPage(host);
            if (index < 0 || index >= host.tabs.TabPages.Count) host.pages.Add(page); else host.pages.Insert(host.pages.IndexOf(host.tabs.TabPages[index]), page);
            host.ShowTab(page, visibility != DockVisibility.Hidden);
        }
        /// <summary>This panel on a tab page of its own (of the tabbed panel given), captioned with its tab text.</summary>
        TabPage AsTabPage(DockPanel host)
        {
            var page = new TabPage(string.IsNullOrEmpty(TabText) ? Text : TabText) { Tag = host };
            caption.Visible = false;
            Dock = DockingStyle.Fill;
            page.Controls.Add(this);
            return page;
        }
        public void DockToParentContainer() { }
        public void FloatTo(Rectangle bounds) { FloatSize = bounds.Size; MakeFloat(bounds.Location); }
        /// <summary>Controls put on a panel with a client area go into that area.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var c = e.Control;
            if (c == caption || c == ControlContainer || c == tabs || c is DockPanel || c is ControlContainer) { if (c is DockPanel || c is ControlContainer) caption.SendToBack(); if (c is ControlContainer && ControlContainer != c) AdoptContainer((ControlContainer)c); return; }
            if (ControlContainer != null) { Controls.Remove(c); ControlContainer.Controls.Add(c); }
        }
        void AdoptContainer(ControlContainer c)
        {
            if (ControlContainer != null && ControlContainer.Controls.Count == 0) Controls.Remove(ControlContainer);
            ControlContainer = c;
            c.Dock = System.Windows.Forms.DockStyle.Fill;
            c.BringToFront();
        }
        protected override void OnCreateControl() { Arrange(); base.OnCreateControl(); }
        /// <summary>Lays out child panels: as tabs when tabbed, else side by side (or stacked).</summary>
        internal void Arrange()
        {
            if (arranged) return;
            var kids = Controls.OfType<DockPanel>().ToList();
            if (kids.Count == 0) return;
            arranged = true;
            if (ControlContainer != null && ControlContainer.Controls.Count == 0) { Controls.Remove(ControlContainer); ControlContainer = null; }
            caption.Visible = false;
            if (Tabbed)
            {
                tabs = new TabControl { Dock = System.Windows.Forms.DockStyle.Fill, Alignment = TabsPosition == TabsPosition.Bottom ? TabAlignment.Bottom : TabsPosition == TabsPosition.Left ? TabAlignment.Left : TabsPosition == TabsPosition.Right ? TabAlignment.Right : TabAlignment.Top };
                foreach (var k in kids)
                {
                    Controls.Remove(k);
                    pages.Add(k.AsTabPage(this));
                    ShowTab(pages[pages.Count - 1], k.Visibility != DockVisibility.Hidden);
                }
                Controls.Add(tabs);
                if (activeChild != null) ActiveChild = activeChild;
                tabs.SelectedIndexChanged += (s, e) => DockManager?.RaiseActivePanelChanged(ActiveChild);
            }
            else
            {
                bool vertical = ChildPanelOrientation == LayoutOrientation.Vertical;
                for (int i = 0; i < kids.Count; i++)
                {
                    var k = kids[i];
                    if (i == kids.Count - 1) { k.Dock = DockingStyle.Fill; k.BringToFront(); }
                    else
                    {
                        k.Dock = vertical ? DockingStyle.Top : DockingStyle.Left;
                        if (vertical) k.Height = k.OriginalSize.Height > 0 ? k.OriginalSize.Height : k.Height; else k.Width = k.OriginalSize.Width > 0 ? k.OriginalSize.Width : k.Width;
                        var sp = new Splitter { Dock = vertical ? System.Windows.Forms.DockStyle.Top : System.Windows.Forms.DockStyle.Left };
                        Controls.Add(sp);
                        k.SendToBack();
                        sp.BringToFront();
                    }
                }
                foreach (var k in kids) if (k.Dock == DockingStyle.Fill) k.BringToFront();
            }
        }
        /// <summary>A hidden panel has no tab: its page leaves the tabs, and comes back at its place when the panel is shown.</summary>
        void ShowTab(TabPage page, bool show)
        {
            if (tabs == null || show == tabs.TabPages.Contains(page)) return;
            var selected = tabs.SelectedTab;
            if (show) tabs.TabPages.Insert(pages.TakeWhile(p => p != page).Count(p => tabs.TabPages.Contains(p)), page);
            else
            {
                // A selected page leaving hands the selection to a neighbour first.
                int i = tabs.TabPages.IndexOf(page);
                if (selected == page) { selected = tabs.TabPages.Count > 1 ? tabs.TabPages[i > 0 ? i - 1 : 1] : null; if (selected != null) tabs.SelectedTab = selected; }
                tabs.TabPages.Remove(page);
            }
            // The page shown stays the one selected (the selected index alone may now point at another page).
            if (selected != null && tabs.SelectedTab != selected) tabs.SelectedTab = selected;
        }
        /// <summary>The child panels with the hidden ones, in their order.</summary>
        internal IEnumerable<DockPanel> AllChildPanels { get { return Controls.OfType<DockPanel>().Concat(pages.SelectMany(p => p.Controls.OfType<DockPanel>())); } }
        void UpdateTab()
        {
            var page = Parent as TabPage;
            if (page != null) page.Text = string.IsNullOrEmpty(TabText) ? Text : TabText;
        }
        protected override void Dispose(bool disposing) { if (disposing) { DockManager?.Unregister(this); floatForm?.Dispose(); } base.Dispose(disposing); }
    }

    public class DockPanelCollection : CollectionBase, IEnumerable<DockPanel>
    {
        public DockPanel this[int index] { get { return (DockPanel)List[index]; } }
        public DockPanel this[string name] { get { foreach (DockPanel p in List) if (p.Name == name) return p; return null; } }
        public DockPanel this[Guid id] { get { foreach (DockPanel p in List) if (p.ID == id) return p; return null; } }
        public int Add(DockPanel panel) { return List.Contains(panel) ? List.IndexOf(panel) : List.Add(panel); }
        public void AddRange(DockPanel[] panels) { foreach (var p in panels) Add(p); }
        public void Remove(DockPanel panel) { if (List.Contains(panel)) List.Remove(panel); }
        public bool Contains(DockPanel panel) { return List.Contains(panel); }
        public int IndexOf(DockPanel panel) { return List.IndexOf(panel); }
        public DockPanel[] ToArray() { var a = new DockPanel[List.Count]; List.CopyTo(a, 0); return a; }
        public new IEnumerator<DockPanel> GetEnumerator() { foreach (DockPanel p in List) yield return p; }
    }

    public class ReadOnlyPanelCollection : DockPanelCollection { }

    public class DockManagerSerializationOptions
    {
        public bool RestoreDockPanelsText { get; set; } = true;
    }

    public class DockingOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; }
        public bool ShowAutoHideButton { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool CloseActiveTabOnly { get; set; } = true;
        public bool AllowDockToCenter { get; set; }
    }

    /// <summary>Keeps a form's dock panels; the panels are ordinary docked controls.</summary>
    /// <summary>The hints shown over dock zones while a panel is dragged; none are drawn here.</summary>
    public class VS2005StyleDockingVisualizer
    {
        public bool Visible { get; private set; }
        public void Show() { Visible = true; }
        public void Hide() { Visible = false; }
    }

    public class DockManager : Component, ISupportInitialize
    {
        readonly DockPanelCollection rootPanels = new DockPanelCollection();
        readonly DockPanelCollection extraPanels = new DockPanelCollection();
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        // Dock-zone hints are not shown here; the visualizers stay hidden.
        internal VS2005StyleDockingVisualizer PanelDockZoneVisualizer { get; } = new VS2005StyleDockingVisualizer();
        internal VS2005StyleDockingVisualizer GlobalDockZoneVisualizer { get; } = new VS2005StyleDockingVisualizer();
        public ContainerControl Form { get; set; }
        public DockPanelCollection RootPanels { get { return rootPanels; } }
        /// <summary>Every panel: the root panels, their nested panels and the ones added later.</summary>
        public DockPanelCollection Panels
        {
            get
            {
                var all = new DockPanelCollection();
                foreach (DockPanel p in rootPanels) AddAll(p, all);
                foreach (DockPanel p in extraPanels) AddAll(p, all);
                return all;
            }
        }
        void AddAll(DockPanel p, DockPanelCollection all)
        {
            p.DockManager = this;
            all.Add(p);
            foreach (var c in p.AllChildPanels) AddAll(c, all);
        }
        public DockPanel ActivePanel { get; set; }
        public StringCollection TopZIndexControls { get; } = new StringCollection();
        public DockManagerSerializationOptions SerializationOptions { get; } = new DockManagerSerializationOptions();
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public object Images { get; set; }
        public object MenuManager { get; set; }
        public BarAndDockingController Controller { get; set; }
        public string DockingStyleGuides { get; set; }
        public AutoHideContainerCollection AutoHideContainers { get; } = new AutoHideContainerCollection();
        public event DockPanelEventHandler ClosedPanel;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelEventHandler RegisterDockPanel;
        public event DockPanelEventHandler UnregisterDockPanel;
        public event ActivePanelChangedEventHandler ActivePanelChanged;
        public event EventHandler Load;
        internal void RaiseClosedPanel(DockPanelEventArgs e) { ClosedPanel?.Invoke(this, e); }
        internal void RaiseClosingPanel(DockPanelCancelEventArgs e) { ClosingPanel?.Invoke(this, e); }
        internal void RaiseVisibilityChanged(VisibilityChangedEventArgs e) { VisibilityChanged?.Invoke(this, e); }
        internal void RaiseActivePanelChanged(DockPanel p) { var old = ActivePanel; ActivePanel = p; ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(p, old)); }
        internal void Register(DockPanel p) { p.DockManager = this; RegisterDockPanel?.Invoke(this, new DockPanelEventArgs(p)); }
        internal void Unregister(DockPanel p) { if (extraPanels.Contains(p) || rootPanels.Contains(p)) { extraPanels.Remove(p); rootPanels.Remove(p); UnregisterDockPanel?.Invoke(this, new DockPanelEventArgs(p)); } }
        /// <summary>Adds a new panel with a client area, docked at the given side of the form (or floating).</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var p = new DockPanel { DockManager = this, Text = "Panel", Size = new Size(200, 200) };
            extraPanels.Add(p);
            Register(p);
            if (dock == DockingStyle.Float) p.MakeFloat(p.FloatLocation);
            else { p.Dock = dock; Form?.Controls.Add(p); PlaceDocked(p); }
            return p;
        }
        /// <summary>Docks an existing panel at the given side of the form.</summary>
        public DockPanel AddPanel(DockingStyle dock, DockPanel panel)
        {
            if (panel == null) return AddPanel(dock);
            panel.DockManager = this;
            if (!extraPanels.Contains(panel) && !rootPanels.Contains(panel)) { extraPanels.Add(panel); Register(panel); }
            if (dock == DockingStyle.Float) panel.MakeFloat(panel.FloatLocation);
            else { panel.Dock = dock; Form?.Controls.Add(panel); PlaceDocked(panel); }
            return panel;
        }
        /// <summary>Orders a docked panel so it takes its side before the filling controls, after the bars.</summary>
        void PlaceDocked(DockPanel p)
        {
            var host = p.Parent;
            if (host == null) return;
            if (p.Dock == DockingStyle.Fill) { p.BringToFront(); return; }
            p.SendToBack();
            foreach (Control c in host.Controls.Cast<Control>().ToList())
                if (c is BarDockControl || c is ToolStrip) c.SendToBack();
        }
        public DockPanel AddPanel(DockingStyle dock, Point floatLocation) { var p = AddPanel(dock); p.FloatLocation = floatLocation; return p; }
        /// <summary>
        /// The floatLocation argument is ignored, so the panel floats at its current FloatLocation;
        /// DevExpress places the new floating panel at the point given.
        /// </summary>
        public DockPanel AddPanel(Point floatLocation) { var p = AddPanel(DockingStyle.Float); return p; }
        public void RemovePanel(DockPanel panel)
        {
            if (panel == null) return;
            panel.Parent?.Controls.Remove(panel);
            Unregister(panel);
            panel.Dispose();
        }
        public void Clear() { foreach (var p in Panels.ToArray()) RemovePanel(p); }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here; DevExpress holds back layout updates between
        /// the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void BeginInit() { }
        public void EndInit() { foreach (DockPanel p in rootPanels) p.DockManager = this; }
        public void ForceInitialize() { }
        /// <summary>Layout saving keeps nothing here: the designer's layout is used each start.</summary>
        public void SaveLayoutToXml(string fileName) { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromXml(string fileName) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        public DockPanel this[string name] { get { return Panels[name]; } }
    }

    public class AutoHideContainerCollection : List<AutoHideContainer> { }
}
