// Stand-in for the DevExpress namespace DevExpress.XtraEditors (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum LabelLineLocation { Default, Top, Center, Bottom }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum HighlightStyle { Default, Standard, Skinned }
    public enum NavigatorButtonsTextLocation { None, Begin, End, Center }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum SvgImageSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
    public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }
    public enum PanelOrientation { Default, Horizontal, Vertical }
    public enum ScrollVisibility { Auto, Always, Never }
    public enum ShowButtonMode { Default, ShowAlways, ShowOnFocus }

    public static class WindowsFormsSettings
    {
        /// <summary>
        /// Stored only, and no control here reads it. In DevExpress, its controls that have no font
        /// of their own take the default font set here.
        /// </summary>
        public static Font DefaultFont { get; set; } = Control.DefaultFont;
        public static Font DefaultMenuFont { get; set; } = SystemFonts.MenuFont;
        public static Font DefaultPrintFont { get; set; } = Control.DefaultFont;
        public static bool AllowDpiScale { get; set; }
        public static DefaultBoolean AllowDefaultSvgImages { get; set; }
        public static DefaultBoolean AllowRoundedWindowCorners { get; set; }
        public static bool AllowWindowGhosting { get; set; }
        /// <summary>
        /// These calls do nothing in this stub. In DevExpress they turn on skinned form borders,
        /// DPI awareness, or the DirectX or GDI+ painter.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void EnableMdiFormSkins() { }
        public static void SetDPIAware() { }
        public static void SetPerMonitorDpiAware() { }
        public static void ForceDirectXPaint() { }
        public static void ForceGDIPlusPaint() { }
        public static FormBorderEffect FormThickBorder { get; set; }
    }
    public enum FormBorderEffect { Default, None, Shadow, Glow }

    /// <summary>Icon choice of a form.</summary>
    public class FormIconOptions
    {
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public bool ShowIcon { get; set; } = true;
        public void Reset() { Icon = null; Image = null; SvgImage = null; }
    }

    // ---------------------------------------------------------------- forms and containers

    public class XtraForm : Form, ISupportLookAndFeel
    {
        public XtraForm() { IconOptions = new FormIconOptions(); Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public FormIconOptions IconOptions { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowFormSkin { get; set; }
        public bool AllowMdiBar { get; set; }
        public DefaultBoolean ShowMdiChildCaptionInParentTitle { get; set; }
        public DefaultBoolean FormBorderEffect { get; set; }
        public bool IgnoreChildren { get; set; }
        public static bool SuppressDeactivation { get; set; }
        public string HtmlText { get; set; }
        /// <summary>Whether the title bar shows a close button; without it the title bar shows no buttons.</summary>
        public bool CloseBox { get { return ControlBox; } set { ControlBox = value; } }
        /// <summary>
        /// Without a control box the title bar comes with the text. A form keeps its client size then, as WinForms does;
        /// before the handle exists Mono keeps the window size, and the title bar would take its height from the client area.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                bool caption = ControlBox || !string.IsNullOrEmpty(base.Text);
                Size client = ClientSize;
                base.Text = value;
                if (!IsHandleCreated && caption != (ControlBox || !string.IsNullOrEmpty(value))) ClientSize = client;
            }
        }
        protected override void OnLoad(EventArgs e) { if (IconOptions.Icon != null) Icon = IconOptions.Icon; base.OnLoad(e); }
    }

    public class XtraUserControl : UserControl, ISupportLookAndFeel
    {
        public XtraUserControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class XtraScrollableControl : ScrollableControl, ISupportLookAndFeel
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool FireScrollEventOnMouseWheel { get; set; }
        public new event ScrollEventHandler Scroll { add { base.Scroll += value; } remove { base.Scroll -= value; } }
    }

    public class PanelControl : Panel, ISupportInitialize, ISupportLookAndFeel
    {
        public PanelControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        BorderStyles borderStyle = BorderStyles.Default;
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ContentImageAlignment { get; set; }
        public Image ContentImage { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize, ISupportLookAndFeel
    {
        public GroupControl()
        {
            // The caption's appearance is the caption's alone (OnPaint draws it); the children keep the control's font.
            AppearanceCaption.Changed += (s, e) => Invalidate();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;
        public Locations CaptionLocation { get; set; }
        public int ButtonInterval { get; set; }
        public GroupElementLocation CustomHeaderButtonsLocation { get; set; }
        public GroupElementLocation CaptionImageLocation { get; set; }
        public ButtonsPanelControl.GroupBoxButtonCollection CustomHeaderButtons { get; } = new ButtonsPanelControl.GroupBoxButtonCollection();
        public GroupCaptionImageOptions CaptionImageOptions { get; } = new GroupCaptionImageOptions();
        public BorderStyles BorderStyle { get; set; }
        public event XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick;
        public event XtraBars.Docking2010.BaseButtonEventHandler CustomButtonChecked;
        public event XtraBars.Docking2010.BaseButtonEventHandler CustomButtonUnchecked;
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>The frame and the caption in AppearanceCaption's font and colour.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font f = AppearanceCaption.GetFont(Font);
            Size t = ShowCaption ? TextRenderer.MeasureText(Text, f) : Size.Empty;
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, t.Height / 2, Width, Height - t.Height / 2), SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (t.Width == 0)
                return;
            using (Brush b = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(b, 6, 0, t.Width, t.Height);
            TextRenderer.DrawText(e.Graphics, Text, f, new Point(6, 0), AppearanceCaption.ForeColor.IsEmpty ? ForeColor : AppearanceCaption.ForeColor);
        }
        /// <summary>
        /// The custom header buttons after the caption, ButtonInterval apart (captioned with their tool tip where they have
        /// only an image): a click raises CustomButtonClick, on a check button it first toggles it and raises
        /// CustomButtonChecked or CustomButtonUnchecked.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (ButtonPanel.IBaseButton b in CustomHeaderButtons)
            {
                var gb = b as ButtonsPanelControl.GroupBoxButton;
                string text = string.IsNullOrEmpty(b.Caption) && gb != null ? gb.ToolTip : b.Caption;
                var c = new Button { Text = text, Visible = b.Visible, Enabled = b.Enabled, Size = new Size(TextRenderer.MeasureText(text ?? "", Font).Width + 16, 22) };
                c.Click += (s, e) =>
                {
                    if (gb != null && gb.Style == XtraBars.Docking2010.ButtonStyle.CheckButton)
                    {
                        b.Checked = !b.Checked;
                        (b.Checked ? CustomButtonChecked : CustomButtonUnchecked)?.Invoke(this, new XtraBars.Docking2010.BaseButtonEventArgs(b));
                    }
                    CustomButtonClick?.Invoke(this, new XtraBars.Docking2010.BaseButtonEventArgs(b));
                };
                Controls.Add(c);
                c.BringToFront();
                headerButtons.Add(c);
            }
            PlaceHeaderButtons();
        }
        readonly List<Button> headerButtons = new List<Button>();
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            PlaceHeaderButtons();
        }
        void PlaceHeaderButtons()
        {
            int x = 8 + (ShowCaption ? TextRenderer.MeasureText(Text, AppearanceCaption.GetFont(Font)).Width : 0) + ButtonInterval;
            foreach (Button c in headerButtons)
            {
                c.Location = new Point(x, 0);
                x += c.Width + ButtonInterval;
            }
        }
    }
    public class GroupCaptionImageOptions : ImageOptions { }

    public class SplitGroupPanel : PanelControl
    {
        public int MinSize { get; set; }
        public bool ShowCaption { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
    }

    /// <summary>Two panels with a splitter: a SplitContainer whose panels each hold a SplitGroupPanel.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        readonly SplitGroupPanel panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
        readonly SplitGroupPanel panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
        SplitPanelVisibility visibility;
        public SplitContainerControl()
        {
            base.Panel1.Controls.Add(panel1);
            base.Panel2.Controls.Add(panel2);
            Orientation = Orientation.Vertical;
        }
        public new SplitGroupPanel Panel1 { get { return panel1; } }
        public new SplitGroupPanel Panel2 { get { return panel2; } }
        /// <summary>True: the panels stand side by side.</summary>
        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        /// <summary>
        /// Only adding works: each handler is wrapped in a new delegate on SplitterMoved, and
        /// removing does nothing. A handler therefore stays attached, and one added twice runs
        /// twice. In DevExpress, removing a handler detaches it as with any event.
        /// </summary>
        public event EventHandler SplitterPositionChanged { add { SplitterMoved += (s, e) => value(s, e); } remove { } }
        /// <summary>The splitter's distance from the fixed panel's side (from the left or top without one).</summary>
        public int SplitterPosition
        {
            get { return FixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? Width : Height) - SplitterWidth - SplitterDistance : SplitterDistance; }
            set { if (value > 0) try { SplitterDistance = FixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? Width : Height) - SplitterWidth - value : value; } catch (InvalidOperationException) { } catch (ArgumentException) { } }
        }
        public SplitPanelVisibility PanelVisibility
        {
            get { return visibility; }
            set { visibility = value; Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
        public new SplitFixedPanel FixedPanel
        {
            get { return base.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : base.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None; }
            set { base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }
        public SplitCollapsePanel CollapsePanel { get; set; }
        /// <summary>
        /// Stored only, so the panels keep their size. In DevExpress, setting Collapsed hides the
        /// panel named by CollapsePanel.
        /// </summary>
        public bool Collapsed { get; set; }
        public bool ShowSplitGlyph { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public new void BeginInit() { }
        public new void EndInit() { }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
        /// <summary>As in DevExpress, hidden where the designer places it (on the form); shown only in its pop-up.</summary>
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); Visible = Parent is ToolStrip; }
    }

    public class SidePanel : Panel { }

    // ---------------------------------------------------------------- labels and buttons

    public class LabelControl : Label, ISupportLookAndFeel
    {
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        public LabelControl() { AutoSize = true; Appearance.Changed += (s, e) => ApplyAppearance(); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; FitHeight(); }
        }
        /// <summary>Vertical auto size: the width stays, the height follows the text wrapped at that width.</summary>
        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            int h = TextRenderer.MeasureText(Text ?? "", Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
            if (MaximumSize.Height > 0 && h > MaximumSize.Height) h = MaximumSize.Height;
            if (h != Height) Height = h;
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitHeight(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitHeight(); }
        /// <summary>
        /// Stored only, so the Label shows any HTML tags in its text as plain characters.
        /// DevExpress renders the text's HTML formatting when this is set.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public new BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; base.BorderStyle = value == BorderStyles.Simple || value == BorderStyles.Flat || value == BorderStyles.UltraFlat ? System.Windows.Forms.BorderStyle.FixedSingle : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.None; } }
        BorderStyles borderStyle;
        public object StyleController { get; set; }
        public string ToolTip { get { return toolTip; } set { toolTip = value; if (tip == null) tip = new System.Windows.Forms.ToolTip(); tip.SetToolTip(this, value); } }
        string toolTip;
        System.Windows.Forms.ToolTip tip;
        public SuperToolTip SuperTip { get; set; }
        public LabelLineLocation LineLocation { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public bool LineVisible { get; set; }
        public bool ShowLineShadow { get; set; }
        public Color LineColor { get; set; }
        public LabelImageOptions ImageOptions { get; } = new LabelImageOptions();
        public ImageAlignToText ImageAlignToText { get; set; }
        public new Image Image { get { return base.Image; } set { base.Image = value; } }
        public event HyperlinkClickEventHandler HyperlinkClick;
        protected void OnHyperlinkClick(HyperlinkClickEventArgs e) { HyperlinkClick?.Invoke(this, e); }
        void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            var h = Appearance.TextOptions.HAlignment; var v = Appearance.TextOptions.VAlignment;
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Bottom ? 2 : 1;
            TextAlign = (ContentAlignment)(1 << (row * 4 + col));
            if (Appearance.TextOptions.WordWrap == WordWrap.Wrap && AutoSizeMode == LabelAutoSizeMode.Vertical) AutoSize = false;
        }
        protected override void OnCreateControl() { base.OnCreateControl(); if (ImageOptions.Image != null && Image == null) Image = ImageOptions.Image; }
    }
    public class LabelImageOptions : ImageOptions { }

    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { Cursor = Cursors.Hand; ForeColor = Color.Blue; }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Link is always the whole Text here, and a click anywhere on the label raises the
            // event. DevExpress's HyperlinkLabelControl takes the link from an href tag in its
            // text.
            OnHyperlinkClick(new HyperlinkClickEventArgs { Text = Text, Link = Text });
        }
    }

    public class SimpleButtonImageOptions : ImageOptions { public ImageList ImageList { get; set; } }

    public class SimpleButton : Button, ISupportLookAndFeel
    {
        public SimpleButton() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public bool AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public Controls.PaintStyles PaintStyle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public object StyleController { get; set; }
        public ImageLocation ImageLocation { get { return ImageOptions.Location; } set { ImageOptions.Location = value; } }
        public int ImageIndex2 { get; set; }
        public object ImageList2 { get; set; }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Image == null && ImageOptions.GetImage() != null && ImageOptions.Image != null) Image = ImageOptions.Image;
            // Only MiddleLeft changes the layout. Every other ImageOptions.Location leaves the
            // Button's own image placement, whereas DevExpress puts the image at whichever
            // location is chosen.
            if (ImageOptions.Location == ImageLocation.MiddleLeft) { ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; }
            if (!string.IsNullOrEmpty(ToolTip) || SuperTip != null) new System.Windows.Forms.ToolTip().SetToolTip(this, ToolTip ?? SuperTip.ToString());
        }
    }

    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }
        public event EventHandler CheckedChanged;
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex >= 0 && Parent != null)
            {
                if (Checked && !AllowAllUnchecked) { base.OnClick(e); return; }
                foreach (var b in Parent.Controls.OfType<CheckButton>()) if (b != this && b.GroupIndex == GroupIndex) b.Checked = false;
            }
            Checked = !Checked;
            base.OnClick(e);
        }
    }

    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }

    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public event EventHandler ArrowButtonClick;
        bool arrowPressed;
        /// <summary>The arrow part at the right: it opens the drop-down; the rest of the button clicks (unless ActAsDropDown).</summary>
        Rectangle ArrowBounds { get { return DropDownControl == null || DropDownArrowStyle == DropDownArrowStyle.Hide ? Rectangle.Empty : new Rectangle(Width - 18, 0, 18, Height); } }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            arrowPressed = ArrowBounds.Contains(e.Location);
            base.OnMouseDown(e);
        }
        protected override void OnClick(EventArgs e)
        {
            bool arrow = arrowPressed || ActAsDropDown;
            arrowPressed = false;
            if (!arrow) { base.OnClick(e); return; }
            ArrowButtonClick?.Invoke(this, e);
            ShowDropDown();
        }
        public void ShowDropDown()
        {
            var pm = DropDownControl as XtraBars.PopupMenu;
            if (pm != null) pm.ShowPopup(PointToScreen(new Point(0, Height)));
            var dm = DropDownControl as Utils.Menu.DXPopupMenu;
            if (dm != null) dm.ShowPopup(this, new Point(0, Height));
            var pc = DropDownControl as XtraBars.PopupControlContainer;
            if (pc != null) pc.ShowPopup(PointToScreen(new Point(0, Height)));
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ArrowBounds;
            if (r.IsEmpty) return;
            using (var pen = new Pen(SystemColors.ControlDark)) e.Graphics.DrawLine(pen, r.Left, r.Top + 4, r.Left, r.Bottom - 5);
            int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
            e.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
        }
    }

    // ---------------------------------------------------------------- editors

    /// <summary>Base of the editors: a control holding a WinForms control, with an edit value and settings (Properties).</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control, ISupportInitialize, ISupportLookAndFeel
    {
        readonly RepositoryItem properties;
        protected object editValue;
        bool applying;
        protected BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.Appearance.Changed += (s, e) => OnPropertiesChanged();
            Size = new Size(100, 20);
        }
        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
        public RepositoryItem Properties { get { return properties; } }
        public virtual string EditorTypeName { get { return GetType().Name; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public BorderStyles BorderStyle { get; set; }
        public bool IsModified { get; set; }
        public bool EnterMoveNextControl { get; set; }
        /// <summary>
        /// ErrorText is only stored, so nothing is shown. DevExpress draws an error icon beside the
        /// editor when it is set.
        /// </summary>
        public string ErrorText { get; set; }
        public ErrorIconAlignment ErrorIconAlignment { get; set; }
        public Image ErrorImage { get; set; }
        /// <summary>
        /// ToolTip and SuperTip are stored but never shown for these editors, while DevExpress
        /// shows them when the pointer rests on the editor.
        /// </summary>
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public object OldEditValue { get; protected set; }
        public bool InplaceType { get; set; }
        public object StyleController { get; set; }
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                var ch = new ChangingEventArgs(editValue, value);
                OnEditValueChanging(ch);
                if (ch.Cancel) return;
                OldEditValue = editValue;
                editValue = ch.NewValue;
                if (!applying) { applying = true; try { ShowValue(); } finally { applying = false; } }
                OnEditValueChanged();
            }
        }
        /// <summary>Sets the edit value from the inner control (the user's edit).</summary>
        protected void SetValueFromInner(object value)
        {
            if (applying) return;
            applying = true;
            try { IsModified = true; EditValue = value; }
            finally { applying = false; }
        }
        protected bool Applying { get { return applying; } }
        /// <summary>Shows the edit value in the inner control.</summary>
        protected virtual void ShowValue() { }
        public virtual void OnPropertiesChanged() { }
        protected virtual void OnEditValueChanging(ChangingEventArgs e) { EditValueChanging?.Invoke(this, e); Properties.RaiseEditValueChanging(this, e); }
        protected virtual void OnEditValueChanged() { EditValueChanged?.Invoke(this, EventArgs.Empty); Properties.RaiseEditValueChanged(this); }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        /// <summary>
        /// This stub never raises Modified, although SetValueFromInner sets IsModified. DevExpress
        /// raises it when the user first changes the value.
        /// </summary>
        public event EventHandler Modified;
        public event ClosedEventHandler Closed;
        public event QueryResultValueEventHandler QueryResultValue;
        public virtual string DisplayText { get { return FormatDisplay(editValue); } }
        protected string FormatDisplay(object value)
        {
            var e = new CustomDisplayTextEventArgs(value, Properties.FormatValue(value));
            CustomDisplayText?.Invoke(this, e);
            Properties.RaiseCustomDisplayText(this, e);
            return e.DisplayText;
        }
        protected void RaiseClosed(PopupCloseMode mode) { Closed?.Invoke(this, new ClosedEventArgs(mode)); }
        protected object RaiseQueryResultValue(object value)
        {
            var e = new QueryResultValueEventArgs { Value = value };
            QueryResultValue?.Invoke(this, e);
            return e.Value;
        }
        /// <summary>
        /// Returns true without any check. In DevExpress, DoValidate runs the editor's validation,
        /// raising Validating, and returns its result.
        /// </summary>
        public virtual bool DoValidate() { return true; }
        public virtual bool DoValidate(PopupCloseMode mode) { return DoValidate(); }
        public virtual void Reset() { EditValue = null; }
        public virtual void SelectAll() { }
        public virtual void SendKey(object message, KeyEventArgs e) { }
        public virtual void ClosePopup() { }
        public virtual void ShowPopup() { }
        public virtual void CancelPopup() { }
        public bool IsPopupOpen { get; protected set; }
        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }
        protected override void OnCreateControl() { base.OnCreateControl(); OnPropertiesChanged(); ShowValue(); }
        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.Enter += (s, e) => OnEnter(e);
            inner.Leave += (s, e) => OnLeave(e);
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
            inner.Validating += (s, e) => OnValidating(e);
            inner.Validated += (s, e) => OnValidated(e);
            inner.TextChanged += (s, e) => OnTextChanged(e);
        }
        protected void ApplyAppearance(Control inner)
        {
            Properties.Appearance.ApplyTo(inner);
            var h = Properties.Appearance.TextOptions.HAlignment;
            var tb = inner as TextBox;
            if (tb != null && h != HorzAlignment.Default) tb.TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            inner.Enabled = Enabled;
        }
        public static void DefaultErrorIcon() { }
    }

    /// <summary>A single line text editor holding a TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly Control inner;
        // While the TextChanged of the user's edit is raised, a value set by its handlers is shown once they are done.
        bool raising, pending;
        public TextEdit()
        {
            inner = CreateInner();
            // The edit value takes the user's text before TextChanged is raised, so its handlers read and may set it back.
            inner.TextChanged += (s, e) => { if (!Applying) SetValueFromInner(InnerValue()); };
            Host(inner);
            inner.Leave += (s, e) => { if (!Applying && IsModified) ShowValue(); };
        }
        protected virtual Control CreateInner() { return new TextBox(); }
        protected virtual object InnerValue()
        {
            return Properties.Mask.MaskType == Mask.MaskType.Numeric ? Properties.Mask.Parse(inner.Text) : inner.Text;
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public TextBox MaskBox { get { return inner as TextBox; } }
        public override string Text
        {
            get { return inner == null ? base.Text : inner.Text; }
            set { if (inner == null) { base.Text = value; return; } if (value == inner.Text && Equals(editValue, value)) return; EditValue = value; }
        }
        protected override void ShowValue()
        {
            if (raising) { pending = true; return; }
            string s = inner.Focused ? Properties.FormatEditValue(editValue) : FormatDisplay(editValue);
            if (inner.Text != s) inner.Text = s;
        }
        protected override void OnTextChanged(EventArgs e)
        {
            if (raising || Applying) { base.OnTextChanged(e); return; }
            raising = true;
            try { base.OnTextChanged(e); } finally { raising = false; }
            if (pending) { pending = false; ShowValue(); }
        }
        public override void OnPropertiesChanged()
        {
            var tb = inner as TextBoxBase;
            if (tb != null) { tb.ReadOnly = Properties.ReadOnly; if (Properties.MaxLength > 0) tb.MaxLength = Properties.MaxLength; }
            var t = inner as TextBox;
            if (t != null)
            {
                if (Properties.PasswordChar != '\0') t.PasswordChar = Properties.PasswordChar;
                t.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                if (Properties.CharacterCasing != CharacterCasing.Normal) t.CharacterCasing = Properties.CharacterCasing;
            }
            ApplyAppearance(inner);
        }
        public override void SelectAll() { (inner as TextBoxBase)?.SelectAll(); }
        public void Select(int start, int length) { (inner as TextBoxBase)?.Select(start, length); }
        public int SelectionStart { get { return (inner as TextBoxBase)?.SelectionStart ?? 0; } set { var t = inner as TextBoxBase; if (t != null) t.SelectionStart = value; } }
        public int SelectionLength { get { return (inner as TextBoxBase)?.SelectionLength ?? 0; } set { var t = inner as TextBoxBase; if (t != null) t.SelectionLength = value; } }
        public string SelectedText { get { return (inner as TextBoxBase)?.SelectedText ?? ""; } set { var t = inner as TextBoxBase; if (t != null) t.SelectedText = value; } }
        public void DeselectAll() { (inner as TextBoxBase)?.DeselectAll(); }
        public void Copy() { (inner as TextBoxBase)?.Copy(); }
        public void Paste() { (inner as TextBoxBase)?.Paste(); }
        public void Cut() { (inner as TextBoxBase)?.Cut(); }
        public void Undo() { (inner as TextBoxBase)?.Undo(); }
        public void ScrollToCaret() { (inner as TextBoxBase)?.ScrollToCaret(); }
        public int CaretPosition { get { return SelectionStart; } }
        public new bool Focus() { return inner.Focus(); }
        public override bool Focused { get { return inner.Focused || base.Focused; } }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); inner.Enabled = Enabled; }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); if (!Applying && !(inner is ComboBox || inner is DateTimePicker)) { string s = Properties.FormatEditValue(editValue); if (inner.Text != s && !IsModified) inner.Text = s; } }
    }

    /// <summary>A text editor with buttons beside it.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        int shownButtons = -1;
        public ButtonEdit() { Controls.Add(buttonPanel); buttonPanel.SendToBack(); inner.BringToFront(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        protected virtual bool ShowsButtons { get { return true; } }
        public override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var tb = inner as TextBox;
            if (tb != null && Properties.TextEditStyle != TextEditStyles.Standard) tb.ReadOnly = true;
            if (tb != null && Properties.TextEditStyle == TextEditStyles.HideTextEditor) tb.Visible = false;
            if (!ShowsButtons || shownButtons == Properties.Buttons.Count) return;
            shownButtons = Properties.Buttons.Count;
            buttonPanel.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var eb = b;
                var btn = new Button { Text = string.IsNullOrEmpty(b.Caption) ? ButtonText(b.Kind) : b.Caption, Width = b.Width > 0 ? b.Width : 22, Height = 20, Margin = Padding.Empty, Enabled = b.Enabled, Tag = b };
                if (b.ImageOptions.Image != null) { btn.Image = b.ImageOptions.Image; btn.Text = ""; }
                btn.Click += (s, e) => PerformClick(eb);
                buttonPanel.Controls.Add(btn);
            }
        }
        static string ButtonText(ButtonPredefines kind)
        {
            switch (kind)
            {
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Delete: case ButtonPredefines.Close: return "x";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "^";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Glyph: return "";
                default: return "v";
            }
        }
        public void PerformClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(this, e);
            Properties.RaiseButtonPressed(this, e);
            ButtonClick?.Invoke(this, e);
            Properties.RaiseButtonClick(this, e);
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
        public event CloseUpEventHandler CloseUp;
        protected void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
        protected bool RaiseQueryPopUp() { var e = new CancelEventArgs(); QueryPopUp?.Invoke(this, e); return !e.Cancel; }
        protected void RaiseCloseUp(object value) { CloseUp?.Invoke(this, new CloseUpEventArgs(value)); }
        protected override bool ShowsButtons { get { return false; } }
    }

    /// <summary>A drop-down list editor holding a ComboBox; its items are Properties.Items.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit()
        {
            var cb = Combo;
            cb.DropDown += (s, e) => { FillItems(); IsPopupOpen = true; RaisePopup(); };
            cb.DropDownClosed += (s, e) => { IsPopupOpen = false; RaiseCloseUp(EditValue); RaiseClosed(PopupCloseMode.Normal); };
            cb.SelectedIndexChanged += (s, e) =>
            {
                if (Applying) return;
                SetValueFromInner(cb.SelectedIndex >= 0 && cb.SelectedIndex < Properties.Items.Count ? ItemValue(Properties.Items[cb.SelectedIndex]) : (object)cb.Text);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }
        protected override Control CreateInner() { return new ComboBox(); }
        protected override object InnerValue() { return Combo.SelectedIndex >= 0 && Combo.SelectedIndex < Properties.Items.Count ? ItemValue(Properties.Items[Combo.SelectedIndex]) : Combo.Text; }
        protected ComboBox Combo { get { return (ComboBox)inner; } }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        protected virtual object ItemValue(object item) { return item; }
        protected virtual string ItemText(object item) { return Convert.ToString(item); }
        protected int IndexOfValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++) if (Equals(ItemValue(Properties.Items[i]), value)) return i;
            if (value != null) for (int i = 0; i < Properties.Items.Count; i++) if (ItemText(Properties.Items[i]) == Convert.ToString(value)) return i;
            return -1;
        }
        int filledVersion = -1;
        void FillItems()
        {
            if (filledVersion == Properties.Items.Version) return;
            filledVersion = Properties.Items.Version;
            var cb = Combo;
            cb.BeginUpdate();
            cb.Items.Clear();
            foreach (var o in Properties.Items) cb.Items.Add(ItemText(o));
            cb.EndUpdate();
        }
        protected override void ShowValue()
        {
            FillItems();
            int i = IndexOfValue(editValue);
            var cb = Combo;
            if (cb.SelectedIndex != i) cb.SelectedIndex = i;
            if (i < 0) cb.Text = FormatDisplay(editValue);
        }
        public override void OnPropertiesChanged()
        {
            var cb = Combo;
            var style = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            if (cb.DropDownStyle != style) cb.DropDownStyle = style;
            cb.Enabled = Enabled && !Properties.ReadOnly;
            if (Properties.DropDownRows > 0) cb.MaxDropDownItems = Properties.DropDownRows;
            ApplyAppearance(cb);
            cb.Enabled = Enabled && !Properties.ReadOnly;
            filledVersion = -1;
            if (IsHandleCreated) ShowValue();
        }
        public int SelectedIndex
        {
            get { return IndexOfValue(editValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null; }
        }
        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set { EditValue = value == null ? null : ItemValue(value); }
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (!Applying) { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); SelectedValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        public override void ShowPopup() { FillItems(); Combo.DroppedDown = true; }
        public override void ClosePopup() { Combo.DroppedDown = false; }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
        protected override object ItemValue(object item) { var i = item as ImageComboBoxItem; return i != null ? i.Value : item; }
        protected override string ItemText(object item) { var i = item as ImageComboBoxItem; return i != null ? i.Description : Convert.ToString(item); }
    }

    /// <summary>A combo whose items are checked in a drop-down list; the value is the checked values joined by the separator.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        public CheckedComboBoxEdit()
        {
            var tb = (TextBox)inner;
            tb.ReadOnly = true;
            tb.Click += (s, e) => ShowPopup();
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckedComboBoxEdit(); }
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        public override void ShowPopup()
        {
            var list = new CheckedListBox { CheckOnClick = true, Width = Math.Max(Width, 120), Height = Math.Min(200, 18 * Math.Max(1, Properties.Items.Count) + 4) };
            foreach (CheckedListBoxItem i in Properties.Items) list.Items.Add(i.Description ?? Convert.ToString(i.Value), i.CheckState == CheckState.Checked);
            list.ItemCheck += (s, e) => BeginInvoke(new Action(() =>
            {
                for (int k = 0; k < Properties.Items.Count; k++) Properties.Items[k].CheckState = list.GetItemChecked(k) ? CheckState.Checked : CheckState.Unchecked;
                SetValueFromInner(Properties.GetCheckedItems());
                inner.Text = FormatDisplay(editValue);
            }));
            var host = new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty };
            var dd = new ToolStripDropDown { Padding = Padding.Empty };
            dd.Items.Add(host);
            dd.Closed += (s, e) => { IsPopupOpen = false; RaiseCloseUp(EditValue); RaiseClosed(PopupCloseMode.Normal); };
            IsPopupOpen = true;
            RaisePopup();
            dd.Show(this, new Point(0, Height));
        }
        protected override void ShowValue()
        {
            var set = new HashSet<string>(Convert.ToString(editValue ?? "").Split(new[] { Properties.SeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()));
            foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = set.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            inner.Text = FormatDisplay(editValue);
        }
        public void CheckAll() { foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = CheckState.Checked; EditValue = Properties.GetCheckedItems(); }
        public void SetEditValue(object value) { EditValue = value; }
        public void RefreshEditValue() { EditValue = Properties.GetCheckedItems(); }
    }

    /// <summary>A number editor holding a NumericUpDown.</summary>
    public class SpinEdit : BaseEdit
    {
        readonly NumericUpDown num = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
        public SpinEdit()
        {
            editValue = 0m;
            Host(num);
            // the box shows the value taken (limited, rounded, with its places), as DevExpress on leaving the edit
            num.ValueChanged += (s, e) => { if (!Applying) { SetValueFromInner(Clamp(num.Value)); ShowValue(); } };
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        /// <summary>
        /// Spin is never raised, because the NumericUpDown's arrows change the value without it.
        /// DevExpress raises Spin before a spin button or arrow key changes the value.
        /// </summary>
        public event SpinEventHandler Spin;
        public event EventHandler ValueChanged { add { EditValueChanged += value; } remove { EditValueChanged -= value; } }
        decimal Clamp(decimal v)
        {
            if (Properties.MaxValue != Properties.MinValue)
            {
                if (v > Properties.MaxValue) v = Properties.MaxValue;
                if (v < Properties.MinValue) v = Properties.MinValue;
            }
            if (!Properties.IsFloatValue) v = Math.Round(v);
            return v;
        }
        public decimal Value
        {
            get { return ToDecimal(editValue); }
            set { EditValue = value; }
        }
        static decimal ToDecimal(object v)
        {
            if (v == null || v is DBNull) return 0m;
            try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch (FormatException) { return 0m; } catch (OverflowException) { return 0m; }
        }
        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value == null || value is DBNull ? value : (object)Clamp(ToDecimal(value)); }
        }
        public override string Text { get { return num == null ? base.Text : num.Text; } set { if (num == null) base.Text = value; else EditValue = value; } }
        protected override void ShowValue()
        {
            decimal v = ToDecimal(editValue);
            // set only when it changes: a set that leaves the text as it was makes Mono's NumericUpDown take the next keystroke for no edit
            int places = Properties.DecimalPlaces(v);
            if (num.DecimalPlaces != places) num.DecimalPlaces = places;
            if (num.Value != v) num.Value = v;
        }
        public override void OnPropertiesChanged()
        {
            num.ReadOnly = Properties.ReadOnly;
            num.InterceptArrowKeys = !Properties.ReadOnly;
            num.Increment = Properties.Increment == 0 ? 1 : Properties.Increment;
            num.TextAlign = Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            ApplyAppearance(num);
            ShowValue();
        }
        public override void SelectAll() { num.Select(0, num.Text.Length); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); num.Enabled = Enabled; }
    }

    /// <summary>A date editor holding a DateTimePicker.</summary>
    public class DateEdit : PopupBaseEdit
    {
        // Mono's picker raises no TextChanged when its value is changed, so the value is taken from ValueChanged.
        public DateEdit() { Picker.ValueChanged += (s, e) => { if (!Applying) SetValueFromInner(InnerValue()); }; }
        protected override Control CreateInner() { return new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, ShowCheckBox = false }; }
        protected DateTimePicker Picker { get { return (DateTimePicker)inner; } }
        protected override object InnerValue() { return Picker.Value; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }
        public DateTime DateTime { get { return editValue is DateTime ? (DateTime)editValue : DateTime.MinValue; } set { EditValue = value; } }
        public DateTime DateOnly { get { return DateTime.Date; } }
        protected virtual string PickerFormat()
        {
            string f = Properties.Mask.EditMask;
            if (string.IsNullOrEmpty(f) || f.Length == 1) f = Properties.DisplayFormat.FormatString;
            if (string.IsNullOrEmpty(f)) return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            if (f.Length == 1) { try { return CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(f[0])[0]; } catch (FormatException) { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; } }
            return f;
        }
        protected override void ShowValue()
        {
            var p = Picker;
            if (editValue is DateTime)
            {
                var d = (DateTime)editValue;
                if (d < p.MinDate) d = p.MinDate.Date + d.TimeOfDay;
                if (d > p.MaxDate) d = p.MaxDate;
                if (p.Value != d) p.Value = d;
            }
        }
        public override void OnPropertiesChanged()
        {
            Picker.CustomFormat = PickerFormat();
            Picker.Enabled = Enabled && !Properties.ReadOnly;
            if (Properties.MinValue > DateTimePicker.MinimumDateTime) Picker.MinDate = Properties.MinValue;
            if (Properties.MaxValue > Properties.MinValue && Properties.MaxValue < DateTimePicker.MaximumDateTime) Picker.MaxDate = Properties.MaxValue;
            ApplyAppearance(Picker);
            Picker.Enabled = Enabled && !Properties.ReadOnly;
        }
        public override string Text { get { return inner == null ? base.Text : inner.Text; } set { DateTime d; if (inner == null) base.Text = value; else if (DateTime.TryParse(value, out d)) EditValue = d; } }
        protected override bool ShowsButtons { get { return false; } }
    }

    public class TimeEdit : DateEdit
    {
        protected override Control CreateInner() { return new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, ShowUpDown = true }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }
        public DateTime Time { get { return DateTime; } set { DateTime = value; } }
        protected override string PickerFormat()
        {
            string f = Properties.Mask.EditMask;
            if (string.IsNullOrEmpty(f)) f = Properties.DisplayFormat.FormatString;
            if (string.IsNullOrEmpty(f) || f.Length == 1) return CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            return f;
        }
    }

    public class TimeSpanEdit : TextEdit
    {
        public TimeSpan TimeSpan { get { TimeSpan t; return editValue is TimeSpan ? (TimeSpan)editValue : TimeSpan.TryParse(Convert.ToString(editValue), out t) ? t : TimeSpan.Zero; } set { EditValue = value; } }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        protected override Control CreateInner() { return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        public string[] Lines { get { return ((TextBox)inner).Lines; } set { Text = string.Join(Environment.NewLine, value ?? new string[0]); } }
        public override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var t = (TextBox)inner;
            t.WordWrap = Properties.WordWrap;
            t.ScrollBars = Properties.ScrollBars;
            t.AcceptsTab = Properties.AcceptsTab;
        }
        public void ScrollToEnd() { var t = (TextBox)inner; t.SelectionStart = t.TextLength; t.ScrollToCaret(); }
    }

    /// <summary>
    /// Here MemoExEdit is the multi-line MemoEdit itself. In DevExpress it is a one-line editor
    /// whose memo opens in a drop-down.
    /// </summary>
    public class MemoExEdit : MemoEdit { }

    public class ColorEdit : PopupBaseEdit
    {
        public ColorEdit() { ((TextBox)inner).ReadOnly = true; inner.Click += (s, e) => ShowPopup(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorEdit(); }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public Color Color { get { return editValue is Color ? (Color)editValue : Color.Empty; } set { EditValue = value; } }
        protected override void ShowValue() { inner.BackColor = Color.IsEmpty ? SystemColors.Window : Color; inner.Text = Color.IsEmpty ? "" : Color.Name; }
        /// <summary>
        /// Opens WinForms' modal ColorDialog, where DevExpress drops down a colour palette below
        /// the editor.
        /// </summary>
        public override void ShowPopup()
        {
            using (var d = new ColorDialog { Color = Color })
                if (d.ShowDialog(this) == DialogResult.OK) SetValueFromInner(d.Color);
        }
    }

    public class ColorPickEdit : ColorEdit { }

    /// <summary>A check box editor; its value is Checked (or the checked/unchecked values of Properties).</summary>
    public class CheckEdit : CheckBox, ISupportInitialize, ISupportLookAndFeel
    {
        readonly RepositoryItemCheckEdit properties;
        bool applying;
        public CheckEdit()
        {
            properties = new RepositoryItemCheckEdit();
            properties.OwnerControl = this;
            properties.Appearance.Changed += (s, e) => properties.Appearance.ApplyTo(this);
            AutoSize = false;
            Size = new Size(75, 20);
        }
        public RepositoryItemCheckEdit Properties { get { return properties; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }
        public bool IsModified { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ErrorText { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public object OldEditValue { get; private set; }
        public object StyleController { get; set; }
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;
        public object EditValue
        {
            get
            {
                switch (CheckState)
                {
                    case CheckState.Checked: return Properties.ValueChecked;
                    case CheckState.Unchecked: return Properties.ValueUnchecked;
                    default: return Properties.ValueGrayed;
                }
            }
            set
            {
                CheckState s = Equals(value, Properties.ValueChecked) || (value is bool && (bool)value) ? CheckState.Checked
                    : Equals(value, Properties.ValueUnchecked) || (value is bool && !(bool)value) ? CheckState.Unchecked
                    : Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
                applying = true;
                try { CheckState = s; } finally { applying = false; }
            }
        }
        internal void SyncCaption() { if (Properties.Caption != null) base.Text = Properties.Caption; }
        public override string Text { get { return base.Text; } set { base.Text = value; properties?.SetCaptionQuiet(value); } }
        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            EditValueChanged?.Invoke(this, e);
            Properties.RaiseEditValueChanged(this);
            if (!applying) { IsModified = true; Modified?.Invoke(this, e); }
        }
        protected override void OnClick(EventArgs e)
        {
            if (Properties.ReadOnly) return;
            if (Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                if (Checked) return;
                foreach (var c in Parent.Controls.OfType<CheckEdit>()) if (c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex) c.Checked = false;
                var ch = new ChangingEventArgs(EditValue, Properties.ValueChecked);
                EditValueChanging?.Invoke(this, ch);
                if (ch.Cancel) return;
                Checked = true;
                return;
            }
            var next = CheckState == CheckState.Checked ? Properties.ValueUnchecked : Properties.ValueChecked;
            var c2 = new ChangingEventArgs(EditValue, next);
            EditValueChanging?.Invoke(this, c2);
            if (c2.Cancel) return;
            base.OnClick(e);
        }
        /// <summary>
        /// Returns true without any check, whereas DevExpress's DoValidate runs the editor's
        /// validation and returns its result.
        /// </summary>
        public bool DoValidate() { return true; }
        public void BeginInit() { }
        public void EndInit() { SyncCaption(); }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            AutoCheck = Properties.RadioGroupIndex < 0;
            ThreeState = Properties.AllowGrayed;
            if (Properties.GlyphAlignment == HorzAlignment.Far) CheckAlign = ContentAlignment.MiddleRight;
            if (!string.IsNullOrEmpty(ToolTip)) new System.Windows.Forms.ToolTip().SetToolTip(this, ToolTip);
        }
    }

    public class ToggleSwitch : CheckEdit
    {
        public bool IsOn { get { return Checked; } set { Checked = value; } }
        public event EventHandler Toggled { add { CheckedChanged += value; } remove { CheckedChanged -= value; } }
    }

    /// <summary>Option buttons: a panel of RadioButtons, one per Properties.Items entry.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel();
        int shown = -1;
        // The item chosen last: items may share a value (a designer leaves them all null), so the
        // index is kept beside the edit value; with the value alone the first such item would win.
        int chosen = -1;
        public RadioGroup() { Host(panel); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex
        {
            get
            {
                if (chosen >= 0 && chosen < Properties.Items.Count && Equals(Properties.Items[chosen].Value, editValue)) return chosen;
                for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i].Value, editValue)) return i;
                return -1;
            }
            set { Choose(value >= 0 && value < Properties.Items.Count ? value : -1, false); }
        }
        void Choose(int index, bool byUser)
        {
            int was = SelectedIndex;
            object value = index >= 0 ? Properties.Items[index].Value : null;
            chosen = index;
            if (!Equals(editValue, value)) { if (byUser) SetValueFromInner(value); else EditValue = value; return; }
            // Same value, another item: only the index changes.
            if (SelectedIndex == was) return;
            if (!byUser) ShowValue();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        public override void OnPropertiesChanged()
        {
            if (shown == Properties.Items.Version) return;
            shown = Properties.Items.Version;
            panel.Controls.Clear();
            panel.FlowDirection = Properties.Columns == 1 ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioGroupItem item = Properties.Items[i];
                int index = i;
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled, Tag = item };
                rb.CheckedChanged += (s, e) => { if (rb.Checked && !Applying) Choose(index, true); };
                panel.Controls.Add(rb);
            }
            ShowValue();
        }
        protected override void ShowValue()
        {
            int selected = SelectedIndex;
            for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == selected;
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar();
        public ProgressBarControl() { editValue = 0; Host(bar); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        public int Position { get { return Convert.ToInt32(editValue ?? 0); } set { EditValue = value; } }
        public bool ShowProgressInTaskBar { get; set; }
        public void Increment(int value) { Position += value; }
        public void PerformStep() { Position += Properties.Step; }
        public void Reset() { Position = Properties.Minimum; }
        protected override void ShowValue()
        {
            int v = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
            if (bar.Value != v) bar.Value = v;
        }
        public override void OnPropertiesChanged()
        {
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            if (Properties.Step > 0) bar.Step = Properties.Step;
            ShowValue();
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee };
        public MarqueeProgressBarControl() { Host(bar); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        public override void OnPropertiesChanged() { bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Math.Max(1, Properties.MarqueeAnimationSpeed); }
    }

    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar();
        public TrackBarControl()
        {
            editValue = 0;
            Host(bar);
            bar.ValueChanged += (s, e) => { if (!Applying) SetValueFromInner(bar.Value); };
            bar.Scroll += (s, e) => Scroll?.Invoke(this, e);
        }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTrackBar(); }
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public int Value { get { return Convert.ToInt32(editValue ?? 0); } set { EditValue = value; } }
        public event EventHandler ValueChanged { add { EditValueChanged += value; } remove { EditValueChanged -= value; } }
        public event EventHandler Scroll;
        protected override void ShowValue()
        {
            int v = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value));
            if (bar.Value != v) bar.Value = v;
        }
        public override void OnPropertiesChanged()
        {
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            if (Properties.SmallChange > 0) bar.SmallChange = Properties.SmallChange;
            if (Properties.LargeChange > 0) bar.LargeChange = Properties.LargeChange;
            bar.TickStyle = Properties.TickStyle;
            bar.Orientation = Properties.Orientation;
            ShowValue();
        }
    }

    /// <summary>
    /// A one-thumb track bar with an int Value here. DevExpress's RangeTrackBarControl has two
    /// thumbs, and its value is a range.
    /// </summary>
    public class RangeTrackBarControl : TrackBarControl { }

    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        public PictureEdit() { Host(box); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        public Image Image { get { return editValue as Image; } set { EditValue = value; } }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        protected override void ShowValue()
        {
            var img = editValue as Image;
            var bytes = editValue as byte[];
            if (img == null && bytes != null) using (var ms = new System.IO.MemoryStream(bytes)) img = Image.FromStream(ms);
            box.Image = img;
        }
        public override void OnPropertiesChanged()
        {
            box.SizeMode = Properties.SizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Zoom;
        }
    }

    public class SvgImageBox : Control, ISupportInitialize
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public SvgImageSizeMode SizeMode { get; set; }
        public Padding ItemPadding { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    // ---------------------------------------------------------------- lists

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics g, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        { Graphics = g; Appearance = appearance; Bounds = bounds; Item = item; Index = index; State = state; Cache = new Utils.Drawing.GraphicsCache(g); }
        public Graphics Graphics { get; private set; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public DrawItemState State { get; private set; }
        public bool Handled { get; set; }
        public bool AllowDrawSkinBackground { get; set; }
        /// <summary>
        /// Draws nothing in this stub. In DevExpress it paints the item as the control would by
        /// default.
        /// </summary>
        public void DefaultDraw() { }
    }

    public class ListBoxItemCollection : List<object>
    {
        internal Action Changed;
        public new void Add(object item) { base.Add(item); Changed?.Invoke(); }
        public new void AddRange(IEnumerable<object> items) { base.AddRange(items); Changed?.Invoke(); }
        public void AddRange(object[] items) { base.AddRange(items); Changed?.Invoke(); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
        public new void Remove(object item) { base.Remove(item); Changed?.Invoke(); }
        public new void RemoveAt(int index) { base.RemoveAt(index); Changed?.Invoke(); }
        public new void Insert(int index, object item) { base.Insert(index, item); Changed?.Invoke(); }
        public void BeginUpdate() { }
        public void EndUpdate() { Changed?.Invoke(); }
    }

    /// <summary>A list of items; a ListBox.</summary>
    public class BaseListBoxControl : ListBox, ISupportInitialize, ISupportLookAndFeel
    {
        public BaseListBoxControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool HotTrackItems { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public object EditValue { get { return SelectedValue ?? SelectedItem; } set { SelectedItem = value; } }
        public int ItemCount { get { return Items.Count; } }
        public void BeginInit() { }
        public void EndInit() { }
        public event ListBoxDrawItemEventHandler DrawItemEx;
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
        }
    }

    public class ListBoxControl : BaseListBoxControl
    {
        public string ToolTip { get; set; }
        /// <summary>
        /// Never raised here, nor is DrawItemEx, and the ListBox keeps its normal drawing.
        /// DevExpress raises DrawItem for every item it paints.
        /// </summary>
        public new event ListBoxDrawItemEventHandler DrawItem;
    }

    public class ImageListBoxControl : ListBoxControl { }

    public class BaseCheckedListBoxControl : CheckedListBox, ISupportInitialize, ISupportLookAndFeel
    {
        public BaseCheckedListBoxControl() { CheckOnClick = true; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public bool CheckOnClickEx { get { return CheckOnClick; } set { CheckOnClick = value; } }
        public int ItemCount { get { return Items.Count; } }
        public int CheckedItemsCount { get { return CheckedItems.Count; } }
        public bool HotTrackItems { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public new event Controls.ItemCheckEventHandler ItemCheck;
        /// <summary>
        /// Never raised in this stub, while DevExpress raises it for each item it paints.
        /// </summary>
        public event ListBoxDrawItemEventHandler DrawItem;
        public void CheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, false); }
        public void SetItemCheckState(int index, CheckState state, bool raise) { SetItemCheckState(index, state); }
        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            int index = ice.Index; var st = ice.NewValue;
            if (ItemCheck == null) return;
            Action raise = () => ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(index, st));
            // Raised once the check has changed; checks made before the control has its window wait for it.
            if (IsHandleCreated) BeginInvoke(raise); else pendingItemChecks.Add(raise);
        }
        readonly List<Action> pendingItemChecks = new List<Action>();
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            foreach (var raise in pendingItemChecks) BeginInvoke(raise);
            pendingItemChecks.Clear();
        }
        public IList CheckedItemsList { get { return CheckedItems; } }
    }

    public class CheckedListBoxControl : BaseCheckedListBoxControl
    {
        public CheckedListBoxControl() { Items = new CheckedListBoxItemCollection(this); }
        /// <summary>The typed items; the list box shows them.</summary>
        public new CheckedListBoxItemCollection Items { get; private set; }
        public new int ItemCount { get { return Items.Count; } }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public void UnSelectAll() { ClearSelected(); }
        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            if (ice.Index >= 0 && ice.Index < Items.Count)
            {
                var it = Items[ice.Index];
                if (!it.Enabled) ice.NewValue = ice.CurrentValue;
                it.SetCheckQuiet(ice.NewValue);
            }
            base.OnItemCheck(ice);
        }
        public CheckedListBoxItem GetItem(int index) { return Items[index]; }
        public object GetItemValue(int index) { return Items[index].Value; }
        public string GetItemText(int index) { return Convert.ToString(Items[index]); }
        public bool GetItemEnabled(int index) { return Items[index].Enabled; }
        public new CheckState GetItemCheckState(int index) { return base.GetItemCheckState(index); }
    }

    // ---------------------------------------------------------------- misc

    public interface ISupportLookAndFeel { UserLookAndFeel LookAndFeel { get; } }

    public class BaseStyleControl : Control
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    public class BaseControl : BaseStyleControl { }


    public class XtraFolderBrowserDialog : Component
    {
        readonly FolderBrowserDialog d = new FolderBrowserDialog();
        public string SelectedPath { get { return d.SelectedPath; } set { d.SelectedPath = value; } }
        public string Description { get { return d.Description; } set { d.Description = value; } }
        public bool ShowNewFolderButton { get { return d.ShowNewFolderButton; } set { d.ShowNewFolderButton = value; } }
        public string Title { get; set; }
        public DialogResult ShowDialog() { return d.ShowDialog(); }
        public DialogResult ShowDialog(IWin32Window owner) { return d.ShowDialog(owner); }
    }

    /// <summary>
    /// No calculator drops down here, and Value is parsed from the text in the current culture (0
    /// when that fails). DevExpress's CalcEdit opens a calculator in its popup.
    /// </summary>
    public class CalcEdit : TextEdit
    {
        public decimal Value { get { decimal d; return decimal.TryParse(Text, out d) ? d : 0m; } set { EditValue = value; } }
    }

    /// <summary>
    /// No data binding of its own: the list comes from Properties.Items as in ComboBoxEdit.
    /// DevExpress's LookUpEdit lists the rows of its DataSource.
    /// </summary>
    public class LookUpEdit : ComboBoxEdit { }

    public class PopupContainerEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
        public override void ShowPopup()
        {
            var c = Properties.PopupControl;
            if (c == null || !RaiseQueryPopUp()) return;
            c.OwnerEdit = this;
            var host = new ToolStripControlHost(c) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = c.Size };
            var dd = new ToolStripDropDown { Padding = Padding.Empty };
            PopupWindow = dd;
            dd.Items.Add(host);
            dd.Closed += (s, e) => { IsPopupOpen = false; EditValue = Properties.RaiseQueryResultValue(this, RaiseQueryResultValue(EditValue)); RaiseCloseUp(EditValue); RaiseClosed(PopupCloseMode.Normal); };
            IsPopupOpen = true;
            RaisePopup();
            dd.Show(this, new Point(0, Height));
        }
        public PopupContainerEdit() { inner.Click += (s, e) => ShowPopup(); }
        /// <summary>The drop-down window while (or after) it is shown.</summary>
        public Control PopupWindow { get; private set; }
    }
}
