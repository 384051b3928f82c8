// Stand-in for the DevExpress namespace DevExpress.XtraEditors.Controls (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Delete, OK, Plus, Minus, Redo, Undo, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Search, Clear, Separator }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16 }
    public enum CheckBoxStyle { Default, Custom, CheckBox, Radio, SvgCheckBox1, SvgRadio1, SvgRadio2, SvgStar1, SvgStar2, SvgFlag1, SvgFlag2, SvgHeart1, SvgHeart2, SvgLock1, SvgThumb1, SvgToggle1, SvgCheckBox2 }
    public enum StyleIndeterminate { Unchecked, Checked, Grayed, Inactive, InactiveChecked }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum ProgressViewStyle { Solid, Broken }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }
    public enum PaintStyles { Default, Light }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }
    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D }
    public enum ResizeMode { Default, FrameResize, LiveResize }
    public enum SpinStyles { Vertical, Horizontal }
    public enum HotTrackSelectMode { SelectItemOnHotTrack, SelectItemOnClick, SelectItemOnHotTrackEx }
    public enum DetailLevel { Full, Minimum }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public ChangingEventArgs(object oldValue, object newValue, bool cancel) : base(cancel) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode mode) { CloseMode = mode; }
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) { Value = value; AcceptValue = true; }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
        public PopupCloseMode CloseMode { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
    public class QueryResultValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; private set; }
        public CheckState State { get; private set; }
    }

    public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);
    public class ItemCheckingEventArgs : CancelEventArgs
    {
        public ItemCheckingEventArgs(int index, CheckState newValue, CheckState oldValue) { Index = index; NewValue = newValue; OldValue = oldValue; }
        public int Index { get; private set; }
        public CheckState NewValue { get; set; }
        public CheckState OldValue { get; private set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value) { ErrorText = errorText; Exception = exception; Value = value; }
        public string ErrorText { get; set; }
        public Exception Exception { get; private set; }
        public object Value { get; private set; }
        public ExceptionMode ExceptionMode { get; set; }
        public string WindowCaption { get; set; }
        public string WindowText { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public class EditorButtonImageOptions : ImageOptions { }

    /// <summary>A button of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
        public EditorButton(object tag, ButtonPredefines kind) : this(kind) { Tag = tag; }
        /// <summary>
        /// This stub ignores the appearance and enableImageTransparency arguments, while the
        /// library applies them to the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ImageOptions.Image = image; ImageOptions.Location = imageLocation; Shortcut = shortcut; ToolTip = toolTip; Tag = tag; SuperTip = superTip; }
        /// <summary>
        /// The four appearance arguments and toolTipAnchor are ignored in this stub, unlike the
        /// library, which applies them.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; if (imageOptions != null) ImageOptions = imageOptions; Shortcut = shortcut; ToolTip = toolTip; Tag = tag; SuperTip = superTip; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor, object extra)
            : this(kind, caption, width, enabled, visible, isLeft, imageOptions, shortcut, appearance, appearanceHovered, appearancePressed, appearanceDisabled, toolTip, tag, superTip, toolTipAnchor) { }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public EditorButtonImageOptions ImageOptions { get; private set; } = new EditorButtonImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
        public EditorButtonCollection Collection { get; internal set; }
        /// <summary>
        /// Empty in this stub, so no button click event is raised, unlike the library, where it
        /// simulates a click on the button.
        /// </summary>
        public void PerformClick() { }
    }

    public class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
        public int Add(EditorButton button) { button.Collection = this; return List.Add(button); }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        public void Insert(int index, EditorButton button) { button.Collection = this; List.Insert(index, button); }
        public void Remove(EditorButton button) { if (List.Contains(button)) List.Remove(button); }
        public int IndexOf(EditorButton button) { return List.IndexOf(button); }
        public bool Contains(EditorButton button) { return List.Contains(button); }
        public EditorButton VisibleLeft { get { foreach (EditorButton b in List) if (b.Visible && b.IsLeft) return b; return null; } }
    }

    /// <summary>Items of a combo box; counts changes so the editor refills its list.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        public int Version { get; private set; }
        protected override void OnInsertComplete(int index, object value) { Version++; }
        protected override void OnRemoveComplete(int index, object value) { Version++; }
        protected override void OnClearComplete() { Version++; }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { Version++; }
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(ICollection items) { foreach (var i in items) List.Add(i); }
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public void Remove(object item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        /// <summary>
        /// Does nothing in this stub, unlike the library, which holds back change notifications
        /// until EndUpdate; here EndUpdate only increments Version.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Version++; }
        public void CopyTo(object[] array, int index) { List.CopyTo(array, index); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; Description = Convert.ToString(value); }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, (object)description) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(object value, int imageIndex) : this(value) { ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Description; }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } }
        public int Add(ImageComboBoxItem item) { return List.Add(item); }
        public ImageComboBoxItem Add(string description, object value, int imageIndex) { var i = new ImageComboBoxItem(description, value, imageIndex); List.Add(i); return i; }
        public void AddRange(ImageComboBoxItem[] items) { foreach (var i in items) List.Add(i); }
        public void AddEnum(Type enumType) { foreach (var v in Enum.GetValues(enumType)) List.Add(new ImageComboBoxItem(v.ToString(), v)); }
        public void AddEnum(Type enumType, bool addEnumeratorIntegerValues) { foreach (var v in Enum.GetValues(enumType)) List.Add(new ImageComboBoxItem(v.ToString(), addEnumeratorIntegerValues ? (object)Convert.ToInt32(v) : v)); }
        public ImageComboBoxItem GetItem(object value) { foreach (ImageComboBoxItem i in List) if (Equals(i.Value, value)) return i; return null; }
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }
        public ListBoxItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Description ?? Convert.ToString(Value); }
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        CheckState checkState;
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) : base(value) { }
        public CheckedListBoxItem(object value, bool isChecked) : base(value) { checkState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, string description) : base(value, description) { }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : base(value, description) { this.checkState = checkState; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) : base(value, description) { this.checkState = checkState; Enabled = enabled; }
        public CheckedListBoxItem(object value, CheckState checkState) : base(value) { this.checkState = checkState; }
        public CheckedListBoxItem(object value, bool isChecked, bool enabled) : this(value, isChecked) { Enabled = enabled; }
        /// <summary>The check mark; a shown item's list box follows it.</summary>
        public CheckState CheckState
        {
            get { return checkState; }
            set { checkState = value; if (Owner != null) { int i = Owner.Items.IndexOf(this); if (i >= 0 && Owner.GetItemCheckState(i) != value) Owner.SetItemCheckState(i, value); } }
        }
        internal void SetCheckQuiet(CheckState value) { checkState = value; }
        internal CheckedListBox Owner { get; set; }
        public bool Enabled { get; set; } = true;
    }

    /// <summary>The items of a checked list (or checked combo); the list box shown, if any, follows it.</summary>
    public class CheckedListBoxItemCollection : IList, IEnumerable<CheckedListBoxItem>
    {
        readonly List<CheckedListBoxItem> items = new List<CheckedListBoxItem>();
        readonly CheckedListBox owner;
        public CheckedListBoxItemCollection() { }
        public CheckedListBoxItemCollection(CheckedListBox owner) { this.owner = owner; }
        public int Count { get { return items.Count; } }
        public CheckedListBoxItem this[int index] { get { return items[index]; } set { RemoveAt(index); Insert(index, value); } }
        public CheckedListBoxItem this[object value] { get { foreach (var i in items) if (Equals(i.Value, value)) return i; return null; } }
        public int Add(CheckedListBoxItem item) { Insert(items.Count, item); return items.Count - 1; }
        public int Add(object value) { return Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); }
        public int Add(object value, bool isChecked) { return Add(new CheckedListBoxItem(value, isChecked)); }
        public int Add(object value, string description) { return Add(new CheckedListBoxItem(value, description)); }
        public int Add(object value, string description, CheckState state, bool enabled) { return Add(new CheckedListBoxItem(value, description, state, enabled)); }
        public int Add(object value, CheckState state, bool enabled) { return Add(new CheckedListBoxItem(value, state) { Enabled = enabled }); }
        public void AddRange(CheckedListBoxItem[] list) { foreach (var i in list) Add(i); }
        public void AddRange(object[] list) { foreach (var i in list) Add(i); }
        public void Insert(int index, CheckedListBoxItem item)
        {
            items.Insert(index, item);
            if (owner != null) { item.Owner = owner; owner.Items.Insert(index, item); owner.SetItemCheckState(index, item.CheckState); }
        }
        public void Remove(CheckedListBoxItem item) { int i = items.IndexOf(item); if (i >= 0) RemoveAt(i); }
        public void RemoveAt(int index) { var it = items[index]; items.RemoveAt(index); if (owner != null) { owner.Items.RemoveAt(index); it.Owner = null; } }
        public void Clear() { foreach (var i in items) i.Owner = null; items.Clear(); owner?.Items.Clear(); }
        public bool Contains(CheckedListBoxItem item) { return items.Contains(item); }
        public int IndexOf(CheckedListBoxItem item) { return items.IndexOf(item); }
        public int IndexOf(object value) { for (int i = 0; i < items.Count; i++) if (Equals(items[i], value) || Equals(items[i].Value, value)) return i; return -1; }
        public void BeginUpdate() { owner?.BeginUpdate(); }
        public void EndUpdate() { owner?.EndUpdate(); }
        public IEnumerable<CheckedListBoxItem> GetCheckedItems() { foreach (var i in items) if (i.CheckState == CheckState.Checked) yield return i; }
        public List<object> GetCheckedValues() { return GetCheckedItems().Select(i => i.Value).ToList(); }
        public IEnumerator<CheckedListBoxItem> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        object IList.this[int index] { get { return items[index]; } set { this[index] = (CheckedListBoxItem)value; } }
        int IList.Add(object value) { return Add(value); }
        bool IList.Contains(object value) { return IndexOf(value) >= 0; }
        int IList.IndexOf(object value) { return IndexOf(value); }
        void IList.Insert(int index, object value) { Insert(index, value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); }
        void IList.Remove(object value) { int i = IndexOf(value); if (i >= 0) RemoveAt(i); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return items; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled) { Tag = tag; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }

    public class RadioGroupItemCollection : CollectionBase
    {
        public int Version { get; private set; }
        protected override void OnInsertComplete(int index, object value) { Version++; }
        protected override void OnRemoveComplete(int index, object value) { Version++; }
        protected override void OnClearComplete() { Version++; }
        public RadioGroupItem this[int index] { get { return (RadioGroupItem)List[index]; } }
        public int Add(RadioGroupItem item) { return List.Add(item); }
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) List.Add(i); }
        public int GetItemIndexByValue(object value) { for (int i = 0; i < List.Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
        /// <summary>
        /// Does nothing in this stub, unlike the library, which holds back change notifications
        /// until EndUpdate; here EndUpdate only increments Version.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Version++; }
    }
}
