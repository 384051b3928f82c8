// Stand-in for the DevExpress namespace DevExpress.Utils.Menu (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public enum MenuViewType { Menu, RibbonMiniToolbar, Toolbar }

    /// <summary>A menu entry; shown as a ToolStripMenuItem.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        /// <summary>
        /// The large image is dropped, whereas DevExpress keeps it on the item.
        /// </summary>
        public DXMenuItem(string caption, EventHandler click, Image image, Image largeImage) : this(caption, click, image) { }
        /// <summary>
        /// The SVG image size is dropped, whereas DevExpress keeps it in the item's image options.
        /// </summary>
        public DXMenuItem(string caption, EventHandler click, Svg.SvgImage svgImage, Size svgImageSize) : this(caption, click) { SvgImage = svgImage; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public Image ImageDisabled { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public Keys Shortcut { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
        public DXMenuItemCollection Collection { get; internal set; }
        /// <summary>The bar item a bar manager shows the menu through (the item's root popup was shown by one), else the parent item.</summary>
        public object Owner { get { DXMenuItem m = this; while (m.Collection?.Owner != null) m = m.Collection.Owner; return (m as DXPopupMenu)?.ShownThrough ?? Collection?.Owner; } }
        public event EventHandler Click;
        public void GenerateClickEvent() { OnClick(); }
        protected virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image ?? ImageOptions.Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            t.Click += (s, e) => OnClick();
            return t;
        }
    }

    public class DXMenuItemImageOptions : ImageOptions { }

    /// <summary>A caption line in a menu (not clickable).</summary>
    public class DXMenuHeaderItem : DXMenuItem
    {
        public DXMenuHeaderItem() { }
        public DXMenuHeaderItem(string caption) : base(caption) { }
        internal override ToolStripItem CreateToolStripItem() { return new ToolStripLabel(Caption) { Font = new Font(Control.DefaultFont, FontStyle.Bold), Visible = Visible, Tag = this }; }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption) { Checked = check; Image = image; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        bool check;
        public bool Checked { get { return check; } set { if (check == value) return; check = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler CheckedChanged;
        protected override void OnClick() { Checked = !Checked; base.OnClick(); }
        internal override ToolStripItem CreateToolStripItem()
        {
            var t = (ToolStripMenuItem)base.CreateToolStripItem();
            t.Checked = Checked;
            return t;
        }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { Items = new DXMenuItemCollection(this); }
        public DXSubMenuItem(string caption) : base(caption) { Items = new DXMenuItemCollection(this); }
        public DXSubMenuItem(string caption, EventHandler beforePopup) : this(caption) { if (beforePopup != null) BeforePopup += beforePopup; }
        public DXMenuItemCollection Items { get; private set; }
        public event EventHandler BeforePopup;
        public event EventHandler CloseUp;
        public void OnBeforePopup() { BeforePopup?.Invoke(this, EventArgs.Empty); }
        internal void OnCloseUp() { CloseUp?.Invoke(this, EventArgs.Empty); }
        internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image ?? ImageOptions.Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            Items.FillInto(t.DropDownItems);
            t.Click += (s, e) => OnClick();
            return t;
        }
        /// <summary>Builds a context menu of this menu's items.</summary>
        public ContextMenuStrip CreateContextMenuStrip()
        {
            OnBeforePopup();
            var cms = new ContextMenuStrip();
            Items.FillInto(cms.Items);
            cms.Closed += (s, e) => OnCloseUp();
            return cms;
        }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
        public DXMenuItemCollection() { }
        public DXMenuItemCollection(DXSubMenuItem owner) { Owner = owner; }
        public DXSubMenuItem Owner { get; private set; }
        public new DXMenuItem Add(DXMenuItem item) { base.Add(item); item.Collection = this; return item; }
        public new void Insert(int index, DXMenuItem item) { base.Insert(index, item); item.Collection = this; }
        public void AddRange(DXMenuItem[] items) { foreach (var i in items) Add(i); }
        public DXMenuItem AddItem(DXMenuItem item) { return Add(item); }
        public DXMenuItem this[string caption] { get { return Find(i => i.Caption == caption); } }
        public void MoveTo(DXSubMenuItem target) { foreach (var i in ToArray()) target.Items.Add(i); Clear(); }
        internal void FillInto(ToolStripItemCollection items)
        {
            foreach (var i in this)
            {
                if (i.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(i.CreateToolStripItem());
            }
        }
    }

    /// <summary>A pop-up menu; shown as a ContextMenuStrip.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) : base("", beforePopup) { }
        public MenuViewType MenuViewType { get; set; }
        public static int MaxSubMenuLevel { get; set; }
        /// <summary>Set by a bar manager that shows the menu: the bar item its items belong to.</summary>
        internal object ShownThrough;
        public void ShowPopup(Control control, Point pos) { CreateContextMenuStrip().Show(control, pos); }
    }

    public static class MenuManagerHelper
    {
        public static IDXMenuManager GetMenuManager(object lookAndFeel) { return null; }
        public static IDXMenuManager GetMenuManager(object lookAndFeel, IDXMenuManager manager) { return manager; }
    }

    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    public class SkinMenuManager : IDXMenuManager
    {
        /// <summary>
        /// The look-and-feel argument is ignored, and menus show as plain WinForms context menus
        /// rather than skinned DevExpress menus.
        /// </summary>
        public SkinMenuManager(object lookAndFeel) { }
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) { menu.ShowPopup(control, pos); }
    }
}
