// Stand-in for the DevExpress namespace DevExpress.XtraLayout (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AlignInGroups }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum TextAlignMode { AlignInLayoutControl, AlignInGroups, AlignInGroupsRecursive, AutoSize, CustomSize }
    public enum SimpleLabelAutoSizeMode { None, Default, WithTextHeight }
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class OptionsToolTip { public string ToolTip { get; set; } public bool EnableIconToolTip { get; set; } public string IconToolTip { get; set; } public ToolTipIconType ToolTipIconType { get; set; } }
    public class OptionsCustomizationForm { public bool ShowPropertyGrid { get; set; } public bool ShowLoadButton { get; set; } public bool ShowSaveButton { get; set; } public bool EnableUndoManager { get; set; } public bool ShowLayoutTreeView { get; set; } = true; public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class OptionsView { public bool UseDefaultDragAndDropRendering { get; set; } public bool EnableIndentsInGroupsWithoutBorders { get; set; } public bool AlwaysScrollActiveControlIntoView { get; set; } public bool ShareLookAndFeelWithChildren { get; set; } = true; public bool AllowHotTrack { get; set; } public bool DrawItemBorders { get; set; } public bool IsReadOnly { get; set; } public bool UseParentAutoScaleFactor { get; set; } public bool HighlightFocusedItem { get; set; } public bool ItemBorderColor { get; set; } }
    public class OptionsItemText { public int TextToControlDistance { get; set; } = 5; public TextAlignMode TextAlignMode { get; set; } }
    public class OptionsFocus { public bool EnableAutoTabOrder { get; set; } = true; public bool ActivateSelectedControlOnGotFocus { get; set; } = true; }

    /// <summary>An item of a layout: kept as set; the layout control places controls where the designer put them.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        string text;
        LayoutVisibility visibility = LayoutVisibility.Always;
        public string Text { get { return text; } set { text = value; OnTextChanged(); } }
        public string CustomizationFormText { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
        public Rectangle Bounds { get { return new Rectangle(Location, Size); } }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemCaptionDisabled { get; } = new AppearanceObject();
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public int ImageIndex { get; set; } = -1;
        public LayoutControlGroup Parent { get; set; }
        public LayoutControl Owner { get; set; }
        public bool IsGroup { get { return this is LayoutControlGroup; } }
        public bool IsHidden { get { return visibility == LayoutVisibility.Never; } }
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; OnVisibilityChanged(); } }
        public bool Visible { get { return visibility != LayoutVisibility.Never; } }
        public bool AllowHide { get; set; } = true;
        public bool AllowHotTrack { get; set; }
        public bool AllowHtmlStringInCaption { get; set; }
        public int StartNewLine { get; set; }
        public void RestoreFromCustomization() { Visibility = LayoutVisibility.Always; }
        public void RestoreFromCustomization(BaseLayoutItem item, InsertType type) { Visibility = LayoutVisibility.Always; }
        /// <summary>
        /// Only the visibility flag changes here, so HiddenItems is never filled. DevExpress moves
        /// a hidden item into the layout control's HiddenItems collection and back again on
        /// restore.
        /// </summary>
        public void HideToCustomization() { Visibility = LayoutVisibility.Never; }
        /// <summary>
        /// This does nothing here. DevExpress moves the item next to the given item, at the given
        /// insert position.
        /// </summary>
        public void Move(BaseLayoutItem item, InsertType type) { }
        protected virtual void OnTextChanged() { }
        protected virtual void OnVisibilityChanged() { }
        public override string ToString() { return Text ?? Name; }
    }

    /// <summary>A captioned slot holding one control: shows or hides the control (and its caption label).</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        Label caption;
        public Control Control { get { return control; } set { control = value; } }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public HorzAlignment ContentHorzAlignment { get; set; }
        public VertAlignment ContentVertAlignment { get; set; }
        public Utils.Padding ControlPadding { get; set; }
        public bool FillControlToClientArea { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; } = true;
        protected override void OnVisibilityChanged() { if (control != null) control.Visible = Visible; if (caption != null) caption.Visible = Visible; }
        protected override void OnTextChanged() { if (caption != null) caption.Text = Text; }
        /// <summary>Puts a caption label in front of the control, as the item's text.</summary>
        internal void ShowCaption(Control host)
        {
            if (control == null || !TextVisible || string.IsNullOrEmpty(Text) || caption != null) return;
            if (control is Button || control is CheckBox || control is Label || control is GroupBox) return;
            caption = new Label { Text = Text, AutoSize = true };
            AppearanceItemCaption.ApplyTo(caption);
            host.Controls.Add(caption);
            int w = TextSize.Width > 0 ? TextSize.Width : caption.PreferredWidth;
            if (TextLocation == Locations.Top) caption.Location = new Point(control.Left, Math.Max(0, control.Top - caption.PreferredHeight - 2));
            else if (control.Left - w - 4 >= 0) caption.Location = new Point(control.Left - w - 4, control.Top + Math.Max(0, (control.Height - caption.PreferredHeight) / 2));
            else caption.Location = new Point(Location.X + 2, Location.Y + 2);
            caption.Visible = Visible && control.Visible;
        }
    }

    public class EmptySpaceItem : BaseLayoutItem { public Size MinSize { get; set; } public Size MaxSize { get; set; } public SizeConstraintsType SizeConstraintsType { get; set; } }
    public class SimpleLabelItem : BaseLayoutItem { public SimpleLabelAutoSizeMode TextAutoSizeMode { get; set; } public SimpleLabelAutoSizeMode AutoSizeMode { get; set; } public Size MinSize { get; set; } public Size MaxSize { get; set; } public SizeConstraintsType SizeConstraintsType { get; set; } }
    public class SimpleSeparator : BaseLayoutItem { }
    public class SplitterItem : BaseLayoutItem { }

    public class LayoutGroupItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        readonly LayoutControlGroup group;
        public LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }
        public BaseLayoutItem this[int index] { get { return (BaseLayoutItem)List[index]; } }
        public int Add(BaseLayoutItem item) { item.Parent = group; return List.Add(item); }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BaseLayoutItem item) { return List.Contains(item); }
        public int IndexOf(BaseLayoutItem item) { return List.IndexOf(item); }
        public BaseLayoutItem FindByName(string name) { foreach (BaseLayoutItem i in List) if (i.Name == name) return i; return null; }
        public new IEnumerator<BaseLayoutItem> GetEnumerator() { foreach (BaseLayoutItem i in List) yield return i; }
    }

    public class LayoutControlGroup : LayoutControlItem
    {
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection Items { get; private set; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutType DefaultLayoutType { get; set; }
        public LayoutType LayoutMode { get; set; }
        public TextAlignModeGroup TextAlignModeGroup { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get; set; } = true;
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public LayoutControlItem AddItem() { var i = new LayoutControlItem(); Items.Add(i); return i; }
        public LayoutControlItem AddItem(string text) { var i = AddItem(); i.Text = text; return i; }
        public LayoutControlItem AddItem(string text, Control control) { var i = AddItem(text); i.Control = control; return i; }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { Items.Add(item); return item; }
        public LayoutControlGroup AddGroup() { var g = new LayoutControlGroup(); Items.Add(g); return g; }
        public LayoutControlGroup AddGroup(string text) { var g = AddGroup(); g.Text = text; return g; }
        public TabbedControlGroup AddTabbedGroup() { var g = new TabbedControlGroup(); Items.Add(g); return g; }
        public void Clear() { Items.Clear(); }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here. DevExpress holds back the group's relayout
        /// until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public IEnumerable<BaseLayoutItem> AllItems() { foreach (var i in Items) { yield return i; var g = i as LayoutControlGroup; if (g != null) foreach (var c in g.AllItems()) yield return c; } }
    }
    public class TabbedControlGroup : LayoutControlGroup
    {
        public List<LayoutControlGroup> TabPages { get; } = new List<LayoutControlGroup>();
        /// <summary>
        /// SelectedTabPage and SelectedTabPageIndex are stored separately here, and setting one
        /// leaves the other unchanged. In DevExpress, setting either one updates the other and
        /// shows that page.
        /// </summary>
        public LayoutControlGroup SelectedTabPage { get; set; }
        public int SelectedTabPageIndex { get; set; }
        public LayoutControlGroup AddTabPage(string text) { var g = new LayoutControlGroup { Text = text }; TabPages.Add(g); return g; }
    }

    /// <summary>A panel holding controls at the places the designer set; its items name them and their captions.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        LayoutControlGroup root;
        public LayoutControl() { root = new LayoutControlGroup { Owner = this }; }
        public LayoutControlGroup Root { get { return root; } set { root = value ?? new LayoutControlGroup(); root.Owner = this; } }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public bool AllowCustomization { get; set; }
        public bool AllowCustomizationMenu { get; set; }
        public object MenuManager { get; set; }
        public object Images { get; set; }
        public List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();
        public IEnumerable<BaseLayoutItem> Items { get { return root.AllItems(); } }
        /// <summary>
        /// ItemAdded and ItemRemoved are never raised by this stub. DevExpress raises them when
        /// items are added to or removed from the layout.
        /// </summary>
        public event EventHandler ItemAdded;
        public event EventHandler ItemRemoved;
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public LayoutControlGroup AddGroup(string text) { return root.AddGroup(text); }
        public LayoutControlGroup AddGroup() { return root.AddGroup(); }
        /// <summary>Takes in another layout's root as a group: that layout's control comes along, stacked at the top.</summary>
        public LayoutControlGroup AddGroup(LayoutControlGroup group)
        {
            if (group == null) return root.AddGroup();
            root.Items.Add(group);
            var src = group.Owner;
            if (src != null && src != this)
            {
                src.Parent?.Controls.Remove(src);
                src.Dock = DockStyle.Top;
                Controls.Add(src);
                src.BringToFront();
            }
            return group;
        }
        public LayoutControlItem AddItem(string text, Control control) { Controls.Add(control); return root.AddItem(text, control); }
        public void Remove(BaseLayoutItem item) { Remove(item, false); }
        public void Remove(BaseLayoutItem item, bool disposeControl)
        {
            foreach (var g in Items.OfType<LayoutControlGroup>().Concat(new[] { root }).ToList()) g.Items.Remove(item);
            var ci = item as LayoutControlItem;
            if (ci?.Control != null) { Controls.Remove(ci.Control); if (disposeControl) ci.Control.Dispose(); }
        }
        public LayoutControlItem GetItemByControl(Control control) { return Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control); }
        /// <summary>
        /// No customization window ever opens here. DevExpress shows and hides its customization
        /// form with these calls.
        /// </summary>
        public void ShowCustomizationForm() { }
        public void HideCustomizationForm() { }
        /// <summary>
        /// BestFit does nothing here. DevExpress resizes the items to fit their contents.
        /// </summary>
        public void BestFit() { }
        /// <summary>
        /// Saving and restoring do nothing here, so no file or stream is written or read.
        /// DevExpress writes the item layout out as XML and reads it back.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(System.IO.Stream s) { }
        public void RestoreLayoutFromStream(System.IO.Stream s) { }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            AutoScroll = true;
            foreach (var i in Items.OfType<LayoutControlItem>())
            {
                if (i is LayoutControlGroup) continue;
                if (i.Control != null && !i.Visible) i.Control.Visible = false;
                else i.ShowCaption(this);
            }
        }
    }
}
