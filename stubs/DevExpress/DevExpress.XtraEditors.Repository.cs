// Stand-in for the DevExpress namespace DevExpress.XtraEditors.Repository (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor (its Properties), also used alone as a grid/tree column's editor.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        public RepositoryItem()
        {
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
        }
        /// <summary>The control these settings belong to (null for a column's editor).</summary>
        public Control OwnerControl { get; internal set; }
        internal BaseEdit OwnerEdit { get { return OwnerControl as BaseEdit; } set { OwnerControl = value; } }
        protected void OnChanged()
        {
            var be = OwnerControl as BaseEdit;
            if (be != null) { be.OnPropertiesChanged(); return; }
            var ce = OwnerControl as CheckEdit;
            if (ce != null) ce.SyncCaption();
        }
        public string Name { get; set; }
        public object Tag { get; set; }
        public virtual string EditorTypeName { get { return GetType().Name.Replace("RepositoryItem", ""); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }
        public string NullText { get; set; }
        public bool AllowFocused { get; set; } = true;
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public bool UseParentBackground { get; set; }
        public Utils.ToolTipAnchor ToolTipAnchor { get; set; }
        public object LookAndFeel { get; set; }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        /// <summary>
        /// These editor events can only be raised from inside this class, and the shown code never
        /// raises them, so handlers attached here never run in this stub, unlike DevExpress, which
        /// forwards them from the editor.
        /// </summary>
        public event CancelEventHandler Validating;
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyUp;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Leave;
        public event EventHandler Enter;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { EditValueChanging?.Invoke(sender, e); }
        internal void RaiseCustomDisplayText(object sender, CustomDisplayTextEventArgs e) { CustomDisplayText?.Invoke(sender, e); }
        /// <summary>The text shown for a value (display format applied).</summary>
        public virtual string FormatValue(object value)
        {
            if (value == null || value is DBNull) return NullText ?? "";
            if (DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(DisplayFormat.FormatString)) return DisplayFormat.GetDisplayText(value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
        /// <summary>The text to edit for a value (edit format applied).</summary>
        public virtual string FormatEditValue(object value)
        {
            if (value == null || value is DBNull) return "";
            if (EditFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(EditFormat.FormatString)) return EditFormat.GetDisplayText(value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
        public string GetDisplayText(object value) { return FormatValue(value); }
        public string GetDisplayText(FormatInfo format, object value) { return format != null && format.FormatType != FormatType.None ? format.GetDisplayText(value) : FormatValue(value); }
        /// <summary>
        /// Only ReadOnly and Appearance are copied in this stub, unlike DevExpress, whose Assign
        /// copies all of the item's settings. A Clone made through it therefore keeps only those
        /// two settings.
        /// </summary>
        public virtual void Assign(RepositoryItem item) { if (item == null) return; ReadOnly = item.ReadOnly; Appearance.Assign(item.Appearance); }
        public virtual RepositoryItem Clone() { var r = (RepositoryItem)Activator.CreateInstance(GetType()); r.Assign(this); return r; }
        public virtual BaseEdit CreateEditor() { return null; }
        /// <summary>
        /// BeginUpdate, BeginInit and CancelUpdate do nothing here, and EndInit and EndUpdate just
        /// report one change. DevExpress instead holds back change notifications between the begin
        /// and end calls.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
        public void BeginUpdate() { }
        public void EndUpdate() { OnChanged(); }
        public void CancelUpdate() { }
        /// <summary>
        /// This is always false in this stub, unlike DevExpress, which reports true between
        /// BeginInit and EndInit.
        /// </summary>
        public bool IsLoading { get { return false; } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;
        char passwordChar;
        public RepositoryItemTextEdit() { Mask = new MaskProperties(); }
        public MaskProperties Mask { get; private set; }
        public Mask.Design.MaskSettings MaskSettings { get; } = new Mask.Design.MaskSettings();
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
        public bool UseSystemPasswordChar { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public bool AllowNullInput { get; set; }
        public DefaultBoolean AllowNullInputEx { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public HorzAlignment ContextImageAlignment { get; set; }
        public Image ContextImage { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public override BaseEdit CreateEditor() { return new TextEdit(); }
        public override string FormatValue(object value)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.Numeric && value is IFormattable && !string.IsNullOrEmpty(Mask.EditMask))
                try { return ((IFormattable)value).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture); } catch (FormatException) { }
            if (Mask.MaskType == MaskType.Numeric && value is IFormattable && !string.IsNullOrEmpty(Mask.EditMask) && DisplayFormat.FormatType == FormatType.None)
                try { return ((IFormattable)value).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture); } catch (FormatException) { }
            if ((Mask.MaskType == MaskType.DateTime || Mask.MaskType == MaskType.DateTimeAdvancingCaret) && value is DateTime && !string.IsNullOrEmpty(Mask.EditMask) && DisplayFormat.FormatType == FormatType.None)
                try { return ((DateTime)value).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture); } catch (FormatException) { }
            return base.FormatValue(value);
        }
        public override string FormatEditValue(object value)
        {
            if (Mask.MaskType == MaskType.Numeric && value is IFormattable && !string.IsNullOrEmpty(Mask.EditMask) && EditFormat.FormatType == FormatType.None)
                try { return ((IFormattable)value).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture); } catch (FormatException) { }
            if ((Mask.MaskType == MaskType.DateTime || Mask.MaskType == MaskType.DateTimeAdvancingCaret) && value is DateTime && !string.IsNullOrEmpty(Mask.EditMask))
                try { return ((DateTime)value).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture); } catch (FormatException) { }
            return base.FormatEditValue(value);
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); Buttons.Add(new EditorButton()); }
        public EditorButtonCollection Buttons { get; private set; }
        public new TextEditStyles TextEditStyle { get { return style; } set { style = value; base.TextEditStyle = value; OnChanged(); } }
        public ShowButtonMode ButtonsStyle { get; set; }
        public BorderStyles ButtonsBorderStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonClick?.Invoke(sender, e); }
        internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { ButtonPressed?.Invoke(sender, e); }
        public override BaseEdit CreateEditor() { return new ButtonEdit(); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ShowDropDown ShowDropDown { get; set; }
        public bool PopupSizeable { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public ResizeMode PopupResizeMode { get; set; }
        public bool ImmediatePopup { get; set; }
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        int dropDownRows = 7;
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(); }
        public ComboBoxItemCollection Items { get; protected set; }
        public int DropDownRows { get { return dropDownRows; } set { dropDownRows = value; OnChanged(); } }
        public bool AutoComplete { get; set; } = true;
        public bool ItemAutoHeight { get; set; }
        public bool Sorted { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public int DropDownItemHeight { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
        /// <summary>
        /// These two events are never raised in this stub, because no member fires them, unlike
        /// DevExpress, which raises them when the selected item changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public override BaseEdit CreateEditor() { return new ComboBoxEdit(); }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        readonly ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();
        public new ImageComboBoxItemCollection Items { get { return items; } }
        /// <summary>The combo's own lookups (base.Items) see the image items.</summary>
        public RepositoryItemImageComboBox() { base.Items = items; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override BaseEdit CreateEditor() { return new ImageComboBoxEdit(); }
        public override string FormatValue(object value)
        {
            var i = items.GetItem(value);
            return i != null ? i.Description : base.FormatValue(value);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCheckedComboBoxEdit() { Items = new CheckedListBoxItemCollection(); }
        public CheckedListBoxItemCollection Items { get; private set; }
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        public string SelectAllItemCaption { get; set; }
        public bool ShowButtons { get; set; } = true;
        public bool ShowAllItemCaption { get; set; }
        public bool SynchronizeEditValueWithCheckedItems { get; set; } = true;
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool IncrementalSearch { get; set; }
        /// <summary>The checked values joined by the separator.</summary>
        public object GetCheckedItems()
        {
            var l = new List<string>();
            foreach (var i in Items.GetCheckedItems()) l.Add(Convert.ToString(i.Value));
            return string.Join(SeparatorChar + " ", l);
        }
        public override string FormatValue(object value)
        {
            var l = new List<string>();
            var set = new HashSet<string>(Convert.ToString(value ?? "").Split(new[] { SeparatorChar }, StringSplitOptions.RemoveEmptyEntries));
            foreach (CheckedListBoxItem i in Items)
                foreach (var s in set) if (s.Trim() == Convert.ToString(i.Value)) l.Add(i.Description ?? Convert.ToString(i.Value));
            return l.Count > 0 ? string.Join(SeparatorChar + " ", l) : base.FormatValue(value);
        }
        public override BaseEdit CreateEditor() { return new CheckedComboBoxEdit(); }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal min, max, inc = 1;
        bool isFloat = true;
        public RepositoryItemSpinEdit() { Buttons.Clear(); Buttons.Add(new EditorButton(ButtonPredefines.SpinUp)); }
        public decimal MinValue { get { return min; } set { min = value; OnChanged(); } }
        public decimal MaxValue { get { return max; } set { max = value; OnChanged(); } }
        public decimal Increment { get { return inc; } set { inc = value; OnChanged(); } }
        public bool IsFloatValue { get { return isFloat; } set { isFloat = value; OnChanged(); } }
        public SpinStyles SpinStyle { get; set; }
        public bool AllowNullInputSpin { get; set; }
        public event SpinEventHandler Spin;
        /// <summary>Decimal places to show value with: from the mask or display format ("n2", "f3", "0.00"), else value's own (at least the increment's).</summary>
        public int DecimalPlaces(decimal value)
        {
            if (!IsFloatValue) return 0;
            int d;
            if (Places(Mask.EditMask, out d) || Places(DisplayFormat.FormatString, out d)) return d;
            return Math.Min(6, Math.Max((decimal.GetBits(Increment)[3] >> 16) & 0xFF, (decimal.GetBits(value)[3] >> 16) & 0xFF));
        }
        static bool Places(string f, out int d)
        {
            d = 0;
            if (string.IsNullOrEmpty(f)) return false;
            if (f.StartsWith("{0:") && f.EndsWith("}")) f = f.Substring(3, f.Length - 4);
            if (f.Length >= 1 && "nNfFpP".IndexOf(f[0]) >= 0)
            {
                if (f.Length == 1) { d = 2; return true; }
                return int.TryParse(f.Substring(1), out d);
            }
            int dot = f.IndexOf('.');
            if (dot >= 0) { foreach (char c in f.Substring(dot + 1)) if (c == '0' || c == '#') d++; return true; }
            if (f.IndexOf('0') >= 0 || f.IndexOf('#') >= 0) return true;
            return false;
        }
        public override BaseEdit CreateEditor() { return new SpinEdit(); }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        RepositoryItemTimeEdit calendarTime;
        public RepositoryItemTimeEdit CalendarTimeProperties { get { return calendarTime ?? (calendarTime = new RepositoryItemTimeEdit()); } }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public bool VistaEditTime { get; set; }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public bool ShowClear { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }
        public CalendarView CalendarView { get; set; }
        public DateOnError DateOnError { get; set; }
        public CalendarAppearance AppearanceCalendar { get; } = new CalendarAppearance();
        public override BaseEdit CreateEditor() { return new DateEdit(); }
    }
    /// <summary>The drop-down calendar's appearances (kept; the plain calendar draws with its own).</summary>
    public class CalendarAppearance
    {
        public AppearanceObject Button { get; } = new AppearanceObject();
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderHighlighted { get; } = new AppearanceObject();
        public AppearanceObject HeaderPressed { get; } = new AppearanceObject();
        public AppearanceObject DayCell { get; } = new AppearanceObject();
        public AppearanceObject DayCellDisabled { get; } = new AppearanceObject();
        public AppearanceObject DayCellHighlighted { get; } = new AppearanceObject();
        public AppearanceObject DayCellHoliday { get; } = new AppearanceObject();
        public AppearanceObject DayCellInactive { get; } = new AppearanceObject();
        public AppearanceObject DayCellPressed { get; } = new AppearanceObject();
        public AppearanceObject DayCellSelected { get; } = new AppearanceObject();
        public AppearanceObject DayCellToday { get; } = new AppearanceObject();
        public AppearanceObject WeekDay { get; } = new AppearanceObject();
        public AppearanceObject WeekNumber { get; } = new AppearanceObject();
        public AppearanceObject CalendarHeader { get; } = new AppearanceObject();
    }
    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }
    public enum DateOnError { Today, NullDate, Undo }

    public class RepositoryItemTimeEdit : RepositoryItemDateEdit
    {
        public TimeEditStyle TimeEditStyle { get; set; }
        public override BaseEdit CreateEditor() { return new TimeEdit(); }
    }
    public enum TimeEditStyle { SpinButtons, TouchUI }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        bool wordWrap = true;
        ScrollBars scrollBars = ScrollBars.Vertical;
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnChanged(); } }
        public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnChanged(); } }
        public bool AcceptsTab { get; set; }
        public bool AcceptsReturn { get; set; } = true;
        public int LinesCount { get; set; }
        public Padding Padding { get; set; }
        public override BaseEdit CreateEditor() { return new MemoEdit(); }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemMemoEdit { }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        internal void SetCaptionQuiet(string value) { caption = value; }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVAlignment { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public int RadioGroupIndex { get; set; } = -1;
        public StyleIndeterminate NullStyle { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public bool FullFocusRect { get; set; }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
        public int ImageIndexChecked { get; set; } = -1;
        public int ImageIndexUnchecked { get; set; } = -1;
        public int ImageIndexGrayed { get; set; } = -1;
        public object Images { get; set; }
        public bool AutoWidth { get; set; }
        public bool AllowHtmlString { get; set; }
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        public event QueryValueByCheckStateEventHandler QueryValueByCheckState;
        public override string FormatValue(object value)
        {
            bool on = Equals(value, ValueChecked) || (value is bool && (bool)value);
            return on ? (DisplayValueChecked ?? Convert.ToString(value)) : (DisplayValueUnchecked ?? Convert.ToString(value));
        }
    }
    public class CheckEditImageOptions : ImageOptions { public Utils.Svg.SvgImage SvgImageChecked { get; set; } public Utils.Svg.SvgImage SvgImageUnchecked { get; set; } }
    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
        public Size SvgImageSize { get; set; }
        public Color SvgColorChecked { get; set; }
        public Color SvgColorUnchecked { get; set; }
        public Color SvgColorGrayed { get; set; }
    }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);
    public class QueryCheckStateByValueEventArgs : EventArgs { public object Value { get; set; } public object CheckState { get; set; } public bool Handled { get; set; } }
    public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);
    public class QueryValueByCheckStateEventArgs : EventArgs { public CheckState CheckState { get; set; } public object Value { get; set; } public bool Handled { get; set; } }

    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        public string OnText { get; set; }
        public string OffText { get; set; }
        public bool ShowText { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        int columns;
        public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); }
        public RadioGroupItemCollection Items { get; private set; }
        public int Columns { get { return columns; } set { columns = value; OnChanged(); } }
        public bool ItemsLayout { get; set; }
        public bool EnableFocusRect { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        /// <summary>
        /// This event is never raised in this stub, unlike DevExpress, which raises it when the
        /// selected radio item changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        public override string FormatValue(object value)
        {
            int i = Items.GetItemIndexByValue(value);
            return i >= 0 ? Items[i].Description : base.FormatValue(value);
        }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Orientation ProgressKind { get; set; }
        public bool FlowAnimationEnabled { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        int max = 100, min, step = 10;
        public int Maximum { get { return max; } set { max = value; OnChanged(); } }
        public int Minimum { get { return min; } set { min = value; OnChanged(); } }
        public int Step { get { return step; } set { step = value; OnChanged(); } }
        public override BaseEdit CreateEditor() { return new ProgressBarControl(); }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        int speed = 100;
        bool stopped;
        public int MarqueeAnimationSpeed { get { return speed; } set { speed = value; OnChanged(); } }
        public bool Stopped { get { return stopped; } set { stopped = value; OnChanged(); } }
        public int MarqueeWidth { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        int min, max = 10, small = 1, large = 5;
        TickStyle tick = TickStyle.BottomRight;
        Orientation orientation = Orientation.Horizontal;
        public int Minimum { get { return min; } set { min = value; OnChanged(); } }
        public int Maximum { get { return max; } set { max = value; OnChanged(); } }
        public int SmallChange { get { return small; } set { small = value; OnChanged(); } }
        public int LargeChange { get { return large; } set { large = value; OnChanged(); } }
        public TickStyle TickStyle { get { return tick; } set { tick = value; OnChanged(); } }
        public Orientation Orientation { get { return orientation; } set { orientation = value; OnChanged(); } }
        public int TickFrequency { get; set; } = 1;
        public DefaultBoolean ShowValueToolTip { get; set; }
        public bool ShowLabels { get; set; }
        public List<TrackBarLabel> Labels { get; } = new List<TrackBarLabel>();
        public bool HighlightSelectedRange { get; set; }
        public bool AutoSize { get; set; }
        public override BaseEdit CreateEditor() { return new TrackBarControl(); }
    }
    public class TrackBarLabel
    {
        public TrackBarLabel() { }
        public TrackBarLabel(string label, int value) { Label = label; Value = value; }
        public string Label { get; set; }
        public int Value { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public ContentAlignment PictureAlignment { get; set; }
        public Image ErrorImage { get; set; }
        public Image InitialImage { get; set; }
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public bool ShowEditMenuItem { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public override BaseEdit CreateEditor() { return new PictureEdit(); }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public bool ShowCustomColors { get; set; } = true;
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool StoreColorAsInteger { get; set; }
        public ColorDisplayFormat ColorDisplayFormat { get; set; }
        public override BaseEdit CreateEditor() { return new ColorEdit(); }
    }
    public enum ColorDisplayFormat { Hex, ARGB, Web }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit { }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public event QueryResultValueEventHandler QueryResultValue;
        internal object RaiseQueryResultValue(object sender, object value) { var e = new QueryResultValueEventArgs { Value = value }; QueryResultValue?.Invoke(sender, e); return e.Value; }
        public bool CloseOnLostFocus { get; set; } = true;
        public bool ShowPopupShadow { get; set; }
        public override BaseEdit CreateEditor() { return new PopupContainerEdit(); }
    }

    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public XtraRichEdit.DocumentFormat DocumentFormat { get; set; }
        /// <summary>An HTML document shows as its text: tags are not printed, entities (&amp;nbsp;) are decoded.</summary>
        public override string FormatValue(object value)
        {
            string text = base.FormatValue(value);
            return DocumentFormat == XtraRichEdit.DocumentFormat.Html ? System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "")) : text;
        }
        public string EncodingWebName { get; set; }
        public string OptionsExport { get; set; }
        public Size CustomHeight { get; set; }
        public int MaxHeight { get; set; }
        public bool ShowCaretInReadOnly { get; set; }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public string Caption { get; set; }
        public bool SingleClick { get; set; }
        public Color LinkColor { get; set; }
        public event OpenLinkEventHandler OpenLink;
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase { public int Precision { get; set; } }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
    }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase { }

    /// <summary>The editors a grid or tree keeps for its columns.</summary>
    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public RepositoryItem this[string name] { get { foreach (RepositoryItem i in List) if (i.Name == name) return i; return null; } }
        public int Add(RepositoryItem item) { return List.Add(item); }
        /// <summary>
        /// This overload adds nothing and returns null in this stub, unlike DevExpress, which
        /// creates an item for the named editor type, adds it and returns it.
        /// </summary>
        public RepositoryItem Add(string editorName) { return null; }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
        public void Remove(RepositoryItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container?.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}
