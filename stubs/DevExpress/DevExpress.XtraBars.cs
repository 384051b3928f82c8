// Stand-in for the DevExpress namespace DevExpress.XtraBars (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16, KeepBeginsGroup = 32 }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemBorderStyle { None, Single, Raised, Lowered }
    public enum BarMenuMerge { Add, MergeItems, Remove, Replace }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }
    public enum BarCheckStyles { Standard, Radio }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);
    public class ShortcutItemClickEventArgs : CancelEventArgs
    {
        public ShortcutItemClickEventArgs(BarItem item, BarShortcut shortcut) { Item = item; Shortcut = shortcut; }
        public BarItem Item { get; private set; }
        public BarShortcut Shortcut { get; private set; }
    }

    public delegate void CreateCustomizationFormEventHandler(object sender, CreateCustomizationFormEventArgs e);
    public class CreateCustomizationFormEventArgs : EventArgs
    {
        public Customization.CustomizationForm CustomizationForm { get; set; }
    }

    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut() { }
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Keys key1, Keys key2) { Key = key1; SecondKey = key2; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; set; }
        public Keys SecondKey { get; set; }
        public bool IsExist { get { return Key != Keys.None; } }
        /// <summary>
        /// Only Key is shown, and SecondKey is not used by ToString or by the menu setup in
        /// BarItem; in DevExpress the second key makes the shortcut a two-key chord.
        /// </summary>
        public override string ToString() { return Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key); }
    }

    public class BarItemImageOptions : ImageOptions { }
    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }
    public class BarAppearances : BarItemAppearances { }

    /// <summary>A command of a bar or menu; shown as ToolStrip items that follow its caption, state and image.</summary>
    public class BarItem : Component
    {
        string caption;
        bool enabled = true;
        BarItemVisibility visibility;
        protected readonly List<ToolStripItem> shown = new List<ToolStripItem>();
        public BarItem() { ImageOptions = new BarItemImageOptions(); }
        public BarItem(BarManager manager) : this() { Manager = manager; manager?.Items.Add(this); }
        public BarManager Manager { get; set; }
        /// <summary>
        /// Setting Caption rewrites the text of every shown strip item, including links that have a
        /// Caption of their own, which DevExpress keeps in place of the item's caption.
        /// </summary>
        public string Caption { get { return caption; } set { caption = value; foreach (var t in shown) t.Text = value; } }
        public string Description { get; set; }
        public int Id { get; set; } = -1;
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; foreach (var t in shown) t.Enabled = value; } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; foreach (var t in shown) t.Visible = IsVisible; } }
        public bool IsVisible { get { return visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime; } }
        public string Hint { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; foreach (var t in shown) t.Image = value; } }
        public Image LargeGlyph { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }
        /// <summary>
        /// ImageIndex and LargeImageIndex are only stored, because Setup shows ImageOptions.Image
        /// alone and never looks up the manager's Images; DevExpress draws the indexed image.
        /// </summary>
        public int ImageIndex { get { return ImageOptions.ImageIndex; } set { ImageOptions.ImageIndex = value; } }
        public int LargeImageIndex { get { return ImageOptions.LargeImageIndex; } set { ImageOptions.LargeImageIndex = value; } }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public string ShortcutKeyDisplayString { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemBorderStyle Border { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public BarItemAppearances ItemInMenuAppearance { get; } = new BarItemAppearances();
        public AppearanceObject Appearance { get { return ItemAppearance.Normal; } }
        public int Width { get; set; }
        public Size Size { get; set; }
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public BarMenuMerge MergeType { get; set; }
        public int MergeOrder { get; set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public Bar Bar { get { return Links.Select(l => l.Bar).FirstOrDefault(b => b != null); } }
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        /// <summary>
        /// ItemDoubleClick is never raised in this stub, and ItemPress fires just before ItemClick
        /// on the same click rather than when the button is first pressed.
        /// </summary>
        public event ItemClickEventHandler ItemDoubleClick;
        public void PerformClick() { PerformClick(Links.FirstOrDefault()); }
        public virtual void Reset() { }
        protected internal virtual void PerformClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
        }
        /// <summary>
        /// Does nothing here. Strip items follow Caption, Enabled, Visibility and Glyph through
        /// their setters, but no other property change reaches an item that is already shown.
        /// </summary>
        public void Refresh() { }
        public void ResetSuperTip() { SuperTip = null; }
        /// <summary>Makes the ToolStrip item for one link (in a menu or on a bar).</summary>
        internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            Setup(t, link, inMenu);
            t.Click += (s, e) => PerformClick(link);
            return t;
        }
        protected void Setup(ToolStripItem t, BarItemLink link, bool inMenu)
        {
            t.Text = link.Caption ?? caption;
            t.Enabled = enabled;
            t.Visible = IsVisible && link.Visible;
            t.Image = ImageOptions.Image;
            t.Tag = link;
            t.ToolTipText = Hint ?? SuperTip?.ToString();
            if (!inMenu && t.Image != null && PaintStyle == BarItemPaintStyle.Standard) t.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            if (Alignment == BarItemLinkAlignment.Right) t.Alignment = ToolStripItemAlignment.Right;
            var mi = t as ToolStripMenuItem;
            // The shortcut works only as ShortcutKeys of a menu item, and a key that WinForms
            // refuses there is skipped; on a toolbar button it has no effect, unlike DevExpress,
            // whose manager handles item shortcuts across the form.
            if (mi != null && ItemShortcut != null && ItemShortcut.IsExist) { try { mi.ShortcutKeys = ItemShortcut.Key; } catch (InvalidEnumArgumentException) { } }
            if (mi != null && !string.IsNullOrEmpty(ShortcutKeyDisplayString)) mi.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            if (!ItemAppearance.Normal.ForeColor.IsEmpty) t.ForeColor = ItemAppearance.Normal.ForeColor;
            if (ItemAppearance.Normal.IsFontSet || ItemAppearance.Normal.FontStyleDelta != FontStyle.Regular) t.Font = ItemAppearance.Normal.GetFont(t.Font);
            shown.Add(t);
            t.Disposed += (s, e) => shown.Remove(t);
        }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager) { Caption = caption; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down
        {
            get { return down; }
            set
            {
                if (down == value) return;
                down = value;
                foreach (var t in shown) { var b = t as ToolStripButton; if (b != null) b.Checked = value; var m = t as ToolStripMenuItem; if (m != null) m.Checked = value; }
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, Links.FirstOrDefault()));
            }
        }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public PopupControl DropDownControl { get; set; }
        public bool RememberLastCommand { get; set; }
        public event ItemClickEventHandler DownChanged;
        protected internal override void PerformClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
            {
                if (GroupIndex != 0 && Manager != null)
                {
                    if (!Down || AllowAllUp)
                    {
                        foreach (var o in Manager.Items.OfType<BarButtonItem>()) if (o != this && o.GroupIndex == GroupIndex) o.Down = false;
                        Down = !Down;
                    }
                }
                else Down = !Down;
            }
            base.PerformClick(link);
        }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            var pm = DropDownControl as PopupMenu;
            // Only a PopupMenu works as a drop-down here; a PopupControlContainer or other
            // PopupControl set as DropDownControl is ignored and the item acts as a plain button,
            // unlike DevExpress, which shows either.
            if (pm != null && (ButtonStyle == BarButtonStyle.DropDown || ActAsDropDown) && !inMenu)
            {
                var sb = new ToolStripSplitButton();
                Setup(sb, link, false);
                sb.ButtonClick += (s, e) => { if (ActAsDropDown) sb.ShowDropDown(); else PerformClick(link); };
                sb.DropDownOpening += (s, e) => pm.FillInto(sb.DropDownItems);
                sb.DropDownItems.Add(new ToolStripMenuItem());
                return sb;
            }
            var t = base.CreateStripItem(link, inMenu);
            var b = t as ToolStripButton; if (b != null) b.Checked = down;
            var m = t as ToolStripMenuItem; if (m != null) m.Checked = down;
            return t;
        }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager) : base(manager) { }
        public BarCheckItem(BarManager manager, bool isChecked) : base(manager) { this.isChecked = isChecked; }
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                foreach (var t in shown) { var b = t as ToolStripButton; if (b != null) b.Checked = value; var m = t as ToolStripMenuItem; if (m != null) m.Checked = value; }
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, Links.FirstOrDefault()));
            }
        }
        public bool BindableChecked { get { return Checked; } set { Checked = value; } }
        public bool CloseSubMenuOnClick { get; set; } = true;
        public int GroupIndex { get; set; }
        public DefaultBoolean CheckBoxVisibility { get; set; }
        public BarCheckStyles CheckStyle { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        protected internal override void PerformClick(BarItemLink link)
        {
            if (GroupIndex != 0 && Manager != null)
            {
                if (!Checked)
                {
                    foreach (var o in Manager.Items.OfType<BarCheckItem>()) if (o != this && o.GroupIndex == GroupIndex) o.Checked = false;
                    Checked = true;
                }
            }
            else Checked = !Checked;
            base.PerformClick(link);
        }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            var t = base.CreateStripItem(link, inMenu);
            var b = t as ToolStripButton; if (b != null) b.Checked = isChecked;
            var m = t as ToolStripMenuItem; if (m != null) m.Checked = isChecked;
            return t;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public StringAlignment TextAlignment { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripStatusLabel { Spring = AutoSize == BarStaticItemSize.Spring };
            Setup(t, link, inMenu);
            t.Click += (s, e) => PerformClick(link);
            if (AutoSize == BarStaticItemSize.None && Width > 0) { t.AutoSize = false; t.Width = Width; }
            return t;
        }
    }

    public class BarHeaderItem : BarStaticItem { }

    /// <summary>An editor on a bar: hosts the editor its repository item makes.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        readonly List<XtraEditors.BaseEdit> editors = new List<XtraEditors.BaseEdit>();
        public BarEditItem() { }
        public BarEditItem(BarManager manager, RepositoryItem edit) : base(manager) { Edit = edit; }
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public bool CanOpenEdit { get; set; } = true;
        public bool AutoHideEdit { get; set; } = true;
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var e in editors) e.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler EditValueChanged;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        /// <summary>
        /// The editor is hosted live on the bar at all times, so ShownEditor and HiddenEditor are
        /// never raised and AutoHideEdit, CanOpenEdit and EditHeight have no effect; DevExpress
        /// paints the value and opens an editor only while the item is being edited.
        /// </summary>
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            var ed = Edit?.CreateEditor();
            if (ed == null) return base.CreateStripItem(link, inMenu);
            ed.Properties.Assign(Edit);
            CopyItems(Edit, ed.Properties);
            ed.Width = EditWidth;
            ed.EditValue = editValue;
            ed.EditValueChanged += (s, e) => EditValue = ed.EditValue;
            editors.Add(ed);
            var host = new ToolStripControlHost(ed) { AutoSize = false, Width = EditWidth, Tag = link };
            shown.Add(host);
            if (!string.IsNullOrEmpty(Caption) && !inMenu)
            {
                // a caption goes in front of the editor as its label
                host.Text = Caption;
            }
            return host;
        }
        static void CopyItems(RepositoryItem from, RepositoryItem to)
        {
            var a = from as RepositoryItemComboBox; var b = to as RepositoryItemComboBox;
            if (a != null && b != null) foreach (var i in a.Items) b.Items.Add(i);
            var s1 = from as RepositoryItemSpinEdit; var s2 = to as RepositoryItemSpinEdit;
            if (s1 != null && s2 != null) { s2.MinValue = s1.MinValue; s2.MaxValue = s1.MaxValue; s2.Increment = s1.Increment; s2.IsFloatValue = s1.IsFloatValue; }
        }
    }

    /// <summary>A menu entry holding further links; opens as a drop-down filled when it opens.</summary>
    public class BarSubItem : BarItem, IBarLinksHolder
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarSubItem(BarManager manager, string caption) : base(manager) { Caption = caption; ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public BarItemAppearances MenuAppearance { get; } = new BarItemAppearances();
        public bool ShowNavigationHeader { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public event EventHandler GetItemData;
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) { return ItemLinks.Insert(before, item); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void ClearLinks() { ItemLinks.Clear(); }
        /// <summary>As DevExpress's link containers: back to the designer's links (LinksPersistInfo); links added since are dropped.</summary>
        public override void Reset() { ItemLinks.Clear(); LinksPersistInfo.Reapply(); }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Setup(t, link, inMenu);
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (s, e) =>
            {
                GetItemData?.Invoke(this, EventArgs.Empty);
                Popup?.Invoke(this, EventArgs.Empty);
                t.DropDownItems.Clear();
                ItemLinks.FillInto(t.DropDownItems, true);
            };
            t.DropDownClosed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return t;
        }
    }

    public class BarLinkContainerItem : BarSubItem { }
    /// <summary>
    /// Shows only its own links here, whereas DevExpress fills it with the manager's bars, and dock
    /// panels when asked, as check items.
    /// </summary>
    public class BarToolbarsListItem : BarSubItem
    {
        public bool ShowMenuCaption { get; set; }
        public bool ShowDockPanels { get; set; }
        public bool ShowCustomizationItem { get; set; }
    }
    /// <summary>
    /// Strings never become menu entries and ListItemClick is never raised, so only ItemLinks are
    /// shown; DevExpress lists each string and reports the chosen index.
    /// </summary>
    public class BarListItem : BarSubItem
    {
        public List<string> Strings { get; } = new List<string>();
        public int ItemIndex { get; set; } = -1;
        public event ListItemClickEventHandler ListItemClick;
    }
    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
    public class ListItemClickEventArgs : EventArgs { public int Index { get; set; } }

    public interface IBarLinksHolder { BarItemLinkCollection ItemLinks { get; } }

    /// <summary>One appearance of an item on a bar or in a menu.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, object holder) { Item = item; Holder = holder; item.Links.Add(this); }
        public BarItem Item { get; private set; }
        public int ItemId { get { return Item.Id; } }
        internal object Holder { get; set; }
        public bool BeginGroup { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public string KeyTip { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemPaintStyle UserPaintStyle { get { return PaintStyle; } set { PaintStyle = value; } }
        public string UserCaption { get { return Caption; } set { Caption = value; } }
        public int UserWidth { get { return Width; } set { Width = value; } }
        public Bar Bar { get { return Holder as Bar; } }
        public BarItem OwnerItem { get { return Holder as BarItem; } }
        public BarItemLinkCollection Links { get { return (Holder as IBarLinksHolder)?.ItemLinks; } }
        public bool Enabled { get { return Item.Enabled; } }
        public Rectangle Bounds { get; internal set; }
        /// <summary>
        /// Gives Bounds unchanged, and both point conversions use that same rectangle; DevExpress
        /// reports the link's rectangle in screen coordinates. Focus does nothing here.
        /// </summary>
        public Rectangle ScreenBounds { get { return Bounds; } }
        public Point ScreenToLinkPoint(Point p) { return new Point(p.X - Bounds.X, p.Y - Bounds.Y); }
        public Point LinkPointToScreen(Point p) { return new Point(p.X + Bounds.X, p.Y + Bounds.Y); }
        public void Focus() { }
        public void Dispose() { Links?.Remove(this); }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        readonly object holder;
        internal Action Changed;
        public BarItemLinkCollection(object holder) { this.holder = holder; }
        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }
        public BarItemLink Add(BarItem item) { var l = new BarItemLink(item, holder); links.Add(l); Changed?.Invoke(); return l; }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = Add(item); l.BeginGroup = beginGroup; return l; }
        public BarItemLink Add(BarItem item, string keyTip) { var l = Add(item); l.KeyTip = keyTip; return l; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public BarItemLink Insert(int index, BarItem item) { var l = new BarItemLink(item, holder); links.Insert(index, l); Changed?.Invoke(); return l; }
        public BarItemLink Insert(BarItemLink before, BarItem item) { int i = links.IndexOf(before); return Insert(i < 0 ? links.Count : i, item); }
        public void Remove(BarItemLink link) { if (links.Remove(link)) { link.Item.Links.Remove(link); Changed?.Invoke(); } }
        public void Remove(BarItem item) { foreach (var l in links.Where(x => x.Item == item).ToList()) Remove(l); }
        public void RemoveAt(int index) { Remove(links[index]); }
        public void Clear() { foreach (var l in links) l.Item.Links.Remove(l); links.Clear(); Changed?.Invoke(); }
        public int IndexOf(BarItemLink link) { return links.IndexOf(link); }
        public bool Contains(BarItem item) { return links.Any(l => l.Item == item); }
        public IEnumerator<BarItemLink> GetEnumerator() { return links.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return links.GetEnumerator(); }
        internal void FillInto(ToolStripItemCollection items, bool inMenu)
        {
            foreach (var l in links)
            {
                if (l.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(l.Item.CreateStripItem(l, inMenu));
            }
        }
    }

    /// <summary>Designer-made link list of a bar or sub item; each entry adds a link at once.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) { UserDefine = userDefine; Item = item; PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width)
        { UserDefine = userDefine; Item = item; Caption = caption; BeginGroup = beginGroup; Visible = visible; Width = width; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, object glyph, BarItemPaintStyle paintStyle)
            : this(userDefine, item, caption, beginGroup, mostRecentlyUsed, visible, width) { PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, object glyph, BarItemPaintStyle paintStyle, string keyTip, string dropDownKeyTip)
            : this(userDefine, item, caption, beginGroup, mostRecentlyUsed, visible, width, glyph, paintStyle) { KeyTip = keyTip; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public string KeyTip { get; set; }
    }

    public class LinksInfo : CollectionBase
    {
        readonly BarItemLinkCollection links;
        public LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
        public int Add(LinkPersistInfo info) { Apply(info, links.Count); return List.Add(info); }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) Add(i); }
        public void Insert(int index, LinkPersistInfo info) { Apply(info, Math.Min(index, links.Count)); List.Insert(index, info); }
        internal void Reapply() { foreach (LinkPersistInfo i in List) Apply(i, links.Count); }
        void Apply(LinkPersistInfo info, int index)
        {
            if (info?.Item == null) return;
            var l = links.Insert(index, info.Item);
            l.BeginGroup = info.BeginGroup;
            l.Visible = info.Visible;
            if ((info.UserDefine & BarLinkUserDefines.Caption) != 0 && !string.IsNullOrEmpty(info.Caption)) l.Caption = info.Caption;
            l.Width = info.Width;
            l.PaintStyle = info.PaintStyle;
        }
    }

    /// <summary>
    /// Of these options only MultiLine, UseWholeRow and DrawDragBorder change the strip here; the
    /// rest are stored only, unlike DevExpress, which applies them to the bar.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        bool multiLine;
        internal Action MultiLineChanged;
        public bool MultiLine { get { return multiLine; } set { multiLine = value; MultiLineChanged?.Invoke(); } }
        public bool UseWholeRow { get; set; }
        public bool DisableClose { get; set; }
        public bool AllowRename { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool Hidden { get; set; }
        public bool AllowCollapse { get; set; }
        public bool AutoPopupMode { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
    }

    /// <summary>A tool bar, main menu or status bar; shown as a ToolStrip, MenuStrip or StatusStrip.</summary>
    public class Bar : IBarLinksHolder, IDisposable
    {
        ToolStrip strip;
        bool visible = true;
        string text;
        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); ItemLinks.Changed = () => Manager?.RebuildBar(this);
            OptionsBar.MultiLineChanged = () => { if (strip != null) ApplyLayout(); };
        }
        public Bar(BarManager manager) : this() { Manager = manager; manager?.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }
        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get { return text; } set { text = value; if (strip != null) strip.Text = value; } }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        /// <summary>
        /// Row, column, offset, floating and CanDockStyle settings are stored only: each bar
        /// becomes its own strip docked to its side in the order PlaceBar adds it and never floats,
        /// while DevExpress arranges bars by row and column. ApplyDockRowCol, Reset and DockInfo do
        /// nothing.
        /// </summary>
        public int DockRow { get; set; }
        public int DockCol { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public int Offset { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public int BarItemHorzIndent { get; set; }
        public int BarItemVertIndent { get; set; }
        public BarAppearances BarAppearance { get; } = new BarAppearances();
        public AppearanceObject Appearance { get { return BarAppearance.Normal; } }
        public Control StandaloneBarDockControl { get; set; }
        public bool Visible { get { return visible; } set { visible = value; if (strip != null) strip.Visible = value; } }
        public bool IsMainMenu { get { return Manager != null && Manager.MainMenu == this; } }
        public bool IsStatusBar { get { return Manager != null && Manager.StatusBar == this; } }
        public object Tag { get; set; }
        public ToolStrip Strip { get { return strip; } }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) { return ItemLinks.Insert(before, item); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void ClearLinks() { ItemLinks.Clear(); }
        public void ApplyDockRowCol() { }
        public void Reset() { }
        public void DockInfo() { }
        internal ToolStrip Build()
        {
            if (strip == null)
            {
                strip = IsMainMenu ? new MenuStrip() : IsStatusBar ? new StatusStrip() : new ToolStrip();
                strip.Dock = DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : DockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : DockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top;
                strip.Text = text;
                strip.Visible = visible;
                ApplyLayout();
                if (!OptionsBar.DrawDragBorder) strip.GripStyle = ToolStripGripStyle.Hidden;
                BarAppearance.Normal.ApplyTo(strip);
            }
            strip.SuspendLayout();
            strip.Items.Clear();
            ItemLinks.FillInto(strip.Items, IsMainMenu);
            strip.ResumeLayout();
            return strip;
        }
        /// <summary>Several lines (a status bar: a table) when MultiLine or UseWholeRow, else one line with overflow.</summary>
        void ApplyLayout()
        {
            if (OptionsBar.MultiLine || OptionsBar.UseWholeRow) strip.LayoutStyle = IsStatusBar ? ToolStripLayoutStyle.Table : ToolStripLayoutStyle.Flow;
            else if (!IsStatusBar) strip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        }
        public void Dispose() { strip?.Dispose(); }
    }

    public class Bars : CollectionBase
    {
        readonly BarManager manager;
        public Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] { get { return (Bar)List[index]; } }
        public Bar this[string name] { get { foreach (Bar b in List) if (b.BarName == name) return b; return null; } }
        public int Add(Bar bar) { bar.Manager = manager; bar.ItemLinks.Changed = () => manager.RebuildBar(bar); return List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        public void Remove(Bar bar) { if (List.Contains(bar)) List.Remove(bar); }
        public bool Contains(Bar bar) { return List.Contains(bar); }
    }

    public class BarItems : CollectionBase
    {
        readonly BarManager manager;
        public BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] { get { return (BarItem)List[index]; } }
        public BarItem this[string name] { get { foreach (BarItem b in List) if (b.Name == name) return b; return null; } }
        public int Add(BarItem item) { item.Manager = manager; return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BarItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BarItem item) { return List.Contains(item); }
        public int IndexOf(BarItem item) { return List.IndexOf(item); }
        public BarItem FindById(int id) { foreach (BarItem b in List) if (b.Id == id) return b; return null; }
        public IEnumerable<T> OfType<T>() { foreach (var o in List) if (o is T) yield return (T)o; }
    }

    public class BarDockControls : CollectionBase
    {
        readonly BarManager manager;
        public BarDockControls(BarManager manager) { this.manager = manager; }
        public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
        public BarDockControl this[BarDockStyle dock] { get { foreach (BarDockControl c in List) if (c.DockStyle == dock) return c; return null; } }
        public int Add(BarDockControl c) { c.Manager = manager; return List.Add(c); }
        public void AddRange(BarDockControl[] cs) { foreach (var c in cs) Add(c); }
    }

    /// <summary>The strip area at one side of a form; holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; CausesValidation = false; }
        public BarManager Manager { get; set; }
        public BarDockStyle DockStyle
        {
            get
            {
                switch (Dock)
                {
                    case System.Windows.Forms.DockStyle.Top: return BarDockStyle.Top;
                    case System.Windows.Forms.DockStyle.Bottom: return BarDockStyle.Bottom;
                    case System.Windows.Forms.DockStyle.Left: return BarDockStyle.Left;
                    case System.Windows.Forms.DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSizeInLayoutControl { get; set; }
        public bool IsVertical { get; set; }
    }

    public class BarAndDockingController : Component
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
    }
    public class BarManagerProperties { public bool AllowLinkLighting { get; set; } public Font DefaultFont { get; set; } }

    /// <summary>Keeps the bars and items of a form and puts them on it as strips.</summary>
    public class BarManager : Component, ISupportInitialize, Utils.Menu.IDXMenuManager
    {
        Control form;
        int initializing;
        bool built;
        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        internal ViewInfo.BarSelectionInfo SelectionInfo { get { return new ViewInfo.BarSelectionInfo(this); } }
        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Control Form { get { return form; } set { form = value; if (initializing == 0) Build(); } }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowShortcutInScreenTips { get; set; } = true;
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool CloseButtonAffectAllTabs { get; set; }
        public bool TransparentEditors { get; set; }
        public Docking.DockManager DockManager { get; set; }
        public BarAndDockingController Controller { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Always false, since this stub has no customization mode; Customize, CloseMenus,
        /// HideCustomization and ForceLinkCreate do nothing, and the customization and
        /// HighlightedLinkChanged events are never raised.
        /// </summary>
        public bool IsCustomizing { get { return false; } }
        public event ItemClickEventHandler ItemClick;
        /// <summary>
        /// The manager's ItemPress and ShortcutItemClick are never raised in this stub;
        /// RaiseItemClick forwards clicks to ItemClick only.
        /// </summary>
        public event ItemClickEventHandler ItemPress;
        public event ShortcutItemClickEventHandler ShortcutItemClick;
        public event CreateCustomizationFormEventHandler CreateCustomizationForm;
        public event EventHandler ShowCustomizationForm;
        public event EventHandler HighlightedLinkChanged;
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }
        public int GetNewItemId() { return MaxItemId++; }
        public void BeginInit() { initializing++; }
        public void EndInit() { if (initializing > 0) initializing--; if (initializing == 0) Build(); }
        public void BeginUpdate() { initializing++; }
        public void EndUpdate() { EndInit(); }
        public void ForceInitialize() { Build(); }
        public void ForceLinkCreate() { }
        public void CloseMenus() { }
        public void HideCustomization() { }
        public void Customize() { }
        /// <summary>
        /// Each call adds one more MouseUp handler that shows the menu on a right click; passing
        /// null or another menu does not remove an earlier one, unlike DevExpress, where the latest
        /// call replaces the control's menu.
        /// </summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control != null) control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && menu != null) menu.ShowPopup(control.PointToScreen(e.Location)); };
        }
        /// <summary>
        /// Always null here, even after SetPopupContextMenu, unlike DevExpress, which returns the
        /// menu set for the control.
        /// </summary>
        public PopupMenu GetPopupContextMenu(Control control) { return null; }
        public void ShowPopupMenu(Utils.Menu.DXPopupMenu menu, Control control, Point pos) { menu.ShownThrough = new BarItem { Manager = this }; menu.ShowPopup(control, pos); }
        /// <summary>Builds the strips of the bars into the dock controls (or the form).</summary>
        void Build()
        {
            if (form == null) return;
            foreach (Bar bar in Bars) PlaceBar(bar);
            built = true;
        }
        void PlaceBar(Bar bar)
        {
            bool had = bar.Strip != null && bar.Strip.Parent != null;
            var strip = bar.Build();
            if (had) return;
            Control host = DockControls[bar.DockStyle] ?? (bar.DockStyle == BarDockStyle.Standalone ? bar.StandaloneBarDockControl : null) ?? form;
            if (host == null) return;
            host.Controls.Add(strip);
            if (host == form) strip.SendToBack();
        }
        internal void RebuildBar(Bar bar) { if (built && initializing == 0 && form != null) PlaceBar(bar); }
        protected override void Dispose(bool disposing) { if (disposing) foreach (Bar b in Bars) b.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Base of pop-ups shown at a point.</summary>
    public class PopupControl : Component
    {
        public BarManager Manager { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public event CancelEventHandler BeforePopup;
        protected bool RaiseBeforePopup() { var e = new CancelEventArgs(); BeforePopup?.Invoke(this, e); return !e.Cancel; }
        protected void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
        protected void RaiseCloseUp() { CloseUp?.Invoke(this, EventArgs.Empty); }
        public bool Visible { get; protected set; }
    }

    /// <summary>A context menu of bar items; shown as a ContextMenuStrip.</summary>
    public class PopupMenu : PopupControl, IBarLinksHolder, ISupportInitialize
    {
        ContextMenuStrip menu;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        // The menu strip is made when the menu is shown, so setting up has nothing to wait for.
        public void BeginInit() { }
        public void EndInit() { }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public string MenuCaption { get; set; }
        public string Name { get; set; }
        public bool ShowCaption { get; set; }
        /// <summary>
        /// MenuDrawMode and MenuAppearance are stored only; ShowPopup builds a plain
        /// ContextMenuStrip without them, while DevExpress draws the menu with them.
        /// </summary>
        public MenuDrawMode MenuDrawMode { get; set; }
        public BarItemAppearances MenuAppearance { get; } = new BarItemAppearances();
        public object Ribbon { get; set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void ClearLinks() { ItemLinks.Clear(); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        internal void FillInto(ToolStripItemCollection items) { items.Clear(); ItemLinks.FillInto(items, true); }
        public void ShowPopup(Point screenPoint)
        {
            if (!RaiseBeforePopup()) return;
            menu?.Dispose();
            menu = new ContextMenuStrip();
            if (ShowCaption && !string.IsNullOrEmpty(MenuCaption)) { menu.Items.Add(new ToolStripLabel(MenuCaption) { Font = new Font(menu.Font, FontStyle.Bold) }); menu.Items.Add(new ToolStripSeparator()); }
            ItemLinks.FillInto(menu.Items, true);
            menu.Closed += (s, e) => { Visible = false; RaiseCloseUp(); };
            Visible = true;
            RaisePopup();
            menu.Show(screenPoint);
        }
        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
        public void HidePopup() { menu?.Close(); }
    }

    /// <summary>A panel shown as a pop-up at a point.</summary>
    public class PopupControlContainer : XtraEditors.PanelControl
    {
        // Shown in a borderless form of its own, as DevExpress does: a button in the panel that
        // closes FindForm() closes the pop-up, and the panel goes back hidden to where it was.
        Form dd;
        public PopupControlContainer() { }
        public PopupControlContainer(IContainer container) { container?.Add(this); }
        public BarManager Manager { get; set; }
        public object Ribbon { get; set; }
        /// <summary>
        /// ShowCloseButton and ShowSizeGrip are stored only, so the pop-up form has no close button
        /// or size grip; DevExpress adds them when set.
        /// </summary>
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public void ShowPopup(Point screenPoint)
        {
            if (dd != null)
                return;
            Control home = Parent;
            int index = home == null ? -1 : home.Controls.GetChildIndex(this);
            Point at = Location;
            Form owner = home?.FindForm();
            var f = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = screenPoint, ClientSize = Size };
            dd = f;
            f.Controls.Add(this);
            Location = Point.Empty;
            Visible = true;
            f.FormClosed += (s, e) =>
            {
                f.Controls.Remove(this);
                Visible = false;
                Location = at;
                if (home != null && !home.IsDisposed)
                {
                    home.Controls.Add(this);
                    home.Controls.SetChildIndex(this, index);
                }
                dd = null;
                CloseUp?.Invoke(this, EventArgs.Empty);
            };
            if (CloseOnOuterMouseClick)
            {
                MethodInvoker close = () => { if (dd == f) f.BeginInvoke(new MethodInvoker(() => { if (dd == f) f.Close(); })); };
                f.Deactivate += (s, e) => close();
                // a press outside also closes it where no window manager moves the focus
                var outer = new OuterClick(f, close);
                Application.AddMessageFilter(outer);
                f.FormClosed += (s, e) => Application.RemoveMessageFilter(outer);
            }
            Popup?.Invoke(this, EventArgs.Empty);
            if (owner != null) f.Show(owner); else f.Show();
        }
        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
        public void HidePopup() { dd?.Close(); }

        class OuterClick : IMessageFilter
        {
            readonly Form f;
            readonly MethodInvoker close;
            public OuterClick(Form f, MethodInvoker close) { this.f = f; this.close = close; }
            public bool PreFilterMessage(ref Message m)
            {
                if ((m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207) && !f.Bounds.Contains(Control.MousePosition))
                    close();
                return false;
            }
        }
    }

    public enum ShowTabsInTitleBar { Default, True, False }

    /// <summary>The content of one page of a tab form.</summary>
    public class TabFormContentContainer : Panel
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
    }

    /// <summary>A page of a tab form: a title and the container shown while it is selected.</summary>
    public class TabFormPage : Component
    {
        string text;
        public string Text { get { return text; } set { text = value; Owner?.UpdateButtons(); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public Control ContentContainer { get; set; }
        public DefaultBoolean ShowCloseButton { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public TabFormControl Owner { get; internal set; }
    }

    public class TabFormPageCollection : IEnumerable<TabFormPage>
    {
        readonly TabFormControl owner;
        readonly List<TabFormPage> pages = new List<TabFormPage>();
        public TabFormPageCollection(TabFormControl owner) { this.owner = owner; }
        public int Count { get { return pages.Count; } }
        public TabFormPage this[int index] { get { return pages[index]; } }
        public void Add(TabFormPage page) { if (pages.Contains(page)) return; page.Owner = owner; pages.Add(page); owner.PagesChanged(); }
        public void AddRange(TabFormPage[] list) { foreach (var p in list) Add(p); }
        public void Insert(int index, TabFormPage page) { if (pages.Contains(page)) return; page.Owner = owner; pages.Insert(Math.Max(0, Math.Min(index, pages.Count)), page); owner.PagesChanged(); }
        public void Remove(TabFormPage page) { if (pages.Remove(page)) { page.Owner = null; owner.PagesChanged(); } }
        public void RemoveAt(int index) { Remove(pages[index]); }
        public void Clear() { foreach (var p in pages) p.Owner = null; pages.Clear(); owner.PagesChanged(); }
        public bool Contains(TabFormPage page) { return pages.Contains(page); }
        public int IndexOf(TabFormPage page) { return pages.IndexOf(page); }
        public void Move(int newIndex, TabFormPage page) { if (!pages.Remove(page)) return; pages.Insert(Math.Max(0, Math.Min(newIndex, pages.Count)), page); owner.PagesChanged(); }
        public IEnumerator<TabFormPage> GetEnumerator() { return pages.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public delegate void TabFormSelectedPageChangedEventHandler(object sender, TabFormSelectedPageChangedEventArgs e);
    public class TabFormSelectedPageChangedEventArgs : EventArgs
    {
        public TabFormSelectedPageChangedEventArgs(TabFormPage prevPage, TabFormPage page) { PrevPage = prevPage; Page = page; }
        public TabFormPage PrevPage { get; private set; }
        public TabFormPage Page { get; private set; }
    }

    public delegate void OuterFormCreatingEventHandler(object sender, OuterFormCreatingEventArgs e);
    public class OuterFormCreatingEventArgs : EventArgs
    {
        public OuterFormCreatingEventArgs(TabFormPage page) { Page = page; }
        public TabFormPage Page { get; private set; }
        public TabForm Form { get; set; }
    }

    /// <summary>The tab strip of a tab form: a button per page; the selected page's container is shown in the form.</summary>
    public class TabFormControl : Panel, ISupportInitialize
    {
        readonly FlowLayoutPanel strip = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = false };
        TabFormPage selected;
        public void BeginInit() { }
        public void EndInit() { }
        TabForm tabForm;
        public TabFormControl()
        {
            Dock = DockStyle.Top;
            Height = 28;
            Controls.Add(strip);
            Pages = new TabFormPageCollection(this);
            TabLeftItemLinks = new BarItemLinkCollection(this);
            TabRightItemLinks = new BarItemLinkCollection(this);
            TitleItemLinks = new BarItemLinkCollection(this);
        }
        public TabFormPageCollection Pages { get; private set; }
        public BarManager Manager { get; set; }
        public List<BarItem> Items { get; } = new List<BarItem>();
        public BarItemLinkCollection TabLeftItemLinks { get; private set; }
        public BarItemLinkCollection TabRightItemLinks { get; private set; }
        public BarItemLinkCollection TitleItemLinks { get; private set; }
        /// <summary>
        /// Tab moving, the add-page button, tab close buttons, title-bar tabs and the three item
        /// link collections are stored only, and OuterFormCreating and PageClosed are never raised;
        /// DevExpress draws and handles all of these in the form's title bar.
        /// </summary>
        public bool AllowMoveTabs { get; set; }
        public bool AllowMoveTabsToOuterForm { get; set; }
        public bool ShowAddPageButton { get; set; }
        public bool ShowTabCloseButtons { get; set; }
        public ShowTabsInTitleBar ShowTabsInTitleBar { get; set; }
        public TabForm TabForm { get { return tabForm; } set { tabForm = value; if (value != null && Parent == null) value.Controls.Add(this); } }
        public TabFormPage SelectedPage
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                var prev = selected;
                selected = value;
                ShowSelected();
                SelectedPageChanged?.Invoke(this, new TabFormSelectedPageChangedEventArgs(prev, value));
            }
        }
        public event TabFormSelectedPageChangedEventHandler SelectedPageChanged;
        public event EventHandler PageCollectionChanged;
        public event OuterFormCreatingEventHandler OuterFormCreating;
        public event EventHandler PageClosed;
        public void AddNewPage() { var p = new TabFormPage { Text = "Page" }; Pages.Add(p); }
        internal void PagesChanged()
        {
            if (selected != null && !Pages.Contains(selected)) { if (selected.ContentContainer != null) selected.ContentContainer.Visible = false; selected = null; }
            UpdateButtons();
            if (selected == null && Pages.Count > 0) SelectedPage = Pages[0];
            PageCollectionChanged?.Invoke(this, EventArgs.Empty);
        }
        internal void UpdateButtons()
        {
            strip.SuspendLayout();
            strip.Controls.Clear();
            foreach (var p in Pages)
            {
                if (!p.Visible) continue;
                var page = p;
                var b = new Button { Text = p.Text, AutoSize = true, FlatStyle = p == selected ? FlatStyle.Standard : FlatStyle.Flat, Enabled = p.Enabled, Margin = new Padding(1) };
                b.Click += (s, e) => SelectedPage = page;
                strip.Controls.Add(b);
            }
            strip.ResumeLayout();
        }
        void ShowSelected()
        {
            var host = tabForm ?? (Control)FindForm();
            foreach (var p in Pages)
            {
                var c = p.ContentContainer;
                if (c == null) continue;
                if (p == selected)
                {
                    if (c.Parent == null && host != null) { c.Dock = DockStyle.Fill; host.Controls.Add(c); }
                    c.Visible = true;
                    c.BringToFront();
                }
                else c.Visible = false;
            }
            UpdateButtons();
        }
    }

    /// <summary>A form whose pages are chosen by the tabs of its tab form control.</summary>
    public class TabForm : XtraEditors.XtraForm
    {
        TabFormControl control;
        public TabFormControl TabFormControl
        {
            get { return control; }
            set { control = value; if (value != null) { value.TabForm = this; if (!Controls.Contains(value)) Controls.Add(value); value.SendToBack(); } }
        }
    }

    public class TabFormDefaultManager : BarManager
    {
        public TabFormDefaultManager() { }
        public TabFormDefaultManager(IContainer container) : base(container) { }
        public bool DockingEnabled { get; set; } = true;
    }

    /// <summary>
    /// An empty sub item in this stub that lists only the links added to it, unlike DevExpress,
    /// which fills it with the available skins.
    /// </summary>
    public class SkinDropDownButtonItem : BarSubItem { }
}
