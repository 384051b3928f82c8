// Stand-in for the DevExpress namespace DevExpress.Utils (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HKeyPrefix { Default, None, Show, Hide }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipIconSize { Small, Large }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum ContextItemPanel { Center }
    public enum ContextItemPosition { Center }
    public enum ContextItemVisibility { Visible, Hidden, Auto }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum PopupShowMode { Default, Classic, Inplace }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }

    /// <summary>Text placement of an appearance.</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }
        /// <summary>
        /// Trimming and HotkeyPrefix are ignored, unlike DevExpress. A Default alignment maps to
        /// Near, so HAlignment.Default with VAlignment.Center gives Near and Center.
        /// </summary>
        public StringFormat GetStringFormat()
        {
            var sf = new StringFormat();
            sf.Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = VAlignment == VertAlignment.Center ? StringAlignment.Center : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
            if (WordWrap == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            return sf;
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public bool HighPriority { get; set; }
    }

    /// <summary>Colours, font and text placement of a drawn element; tells its control when changed.</summary>
    public class AppearanceObject
    {
        Font font;
        Color backColor, foreColor;
        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }
        public event EventHandler Changed;
        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Setting BackColor or ForeColor leaves Options.UseBackColor and Options.UseForeColor
        /// unchanged, whereas DevExpress turns them on. BackColor2 and BorderColor raise no Changed
        /// event here, although DevExpress raises one for them.
        /// </summary>
        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Color BorderColor { get; set; }
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; OnChanged(); } }
        public bool IsFontSet { get { return font != null; } }
        public FontStyle FontStyleDelta { get; set; }
        public int FontSizeDelta { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public string Name { get; set; }
        public virtual void Reset() { font = null; backColor = BackColor2 = foreColor = BorderColor = Color.Empty; Options = new AppearanceOptions(); TextOptions = new TextOptions(); OnChanged(); }
        /// <summary>
        /// Options and TextOptions are not copied, whereas DevExpress Assign copies them along with
        /// the colors and the font.
        /// </summary>
        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; BackColor2 = source.BackColor2; foreColor = source.foreColor; BorderColor = source.BorderColor;
            font = source.font; FontStyleDelta = source.FontStyleDelta; FontSizeDelta = source.FontSizeDelta; GradientMode = source.GradientMode; Image = source.Image;
            OnChanged();
        }
        /// <summary>The font with the style and size deltas applied to the given base font.</summary>
        public Font GetFont(Font baseFont)
        {
            Font f = font ?? baseFont ?? Control.DefaultFont;
            if (FontStyleDelta != FontStyle.Regular || FontSizeDelta != 0) f = new Font(f.FontFamily, Math.Max(1f, f.Size + FontSizeDelta), f.Style | FontStyleDelta);
            return f;
        }
        /// <summary>Puts the set colours and font on a WinForms control.</summary>
        public void ApplyTo(Control c)
        {
            if (c == null) return;
            if (font != null || FontStyleDelta != FontStyle.Regular || FontSizeDelta != 0) c.Font = GetFont(c.Font);
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            if (!backColor.IsEmpty && backColor.A == 255) c.BackColor = backColor;
        }
        /// <summary>
        /// The cache argument is ignored, and each call returns a new SolidBrush that the caller
        /// must dispose, whereas DevExpress takes the brush from the cache.
        /// </summary>
        public Brush GetForeBrush(object cache = null) { return new SolidBrush(GetForeColor()); }
        public Brush GetBackBrush(object cache = null) { return new SolidBrush(GetBackColor()); }
        public StringFormat GetStringFormat() { return TextOptions.GetStringFormat(); }
        public StringFormat GetStringFormat(TextOptions options) { return (options ?? TextOptions).GetStringFormat(); }
        public Color GetForeColor() { return foreColor.IsEmpty ? SystemColors.ControlText : foreColor; }
        public Color GetBackColor() { return backColor.IsEmpty ? SystemColors.Window : backColor; }
        public Font GetFont() { return GetFont(null); }
        public SizeF CalcTextSize(Graphics g, string text, int width) { return g.MeasureString(text ?? "", GetFont(), width); }
        public SizeF CalcTextSize(Drawing.GraphicsCache cache, string text, int width) { return cache.Graphics.MeasureString(text ?? "", GetFont(), width); }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds) { DrawString(cache, text, bounds, GetForeBrush()); }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds, Brush brush) { cache.Graphics.DrawString(text ?? "", GetFont(), brush, bounds, GetStringFormat()); }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds, StringFormat format) { cache.Graphics.DrawString(text ?? "", GetFont(), GetForeBrush(), bounds, format); }
        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds, Font font, Brush brush, StringFormat format) { cache.Graphics.DrawString(text ?? "", font, brush, bounds, format); }
        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle bounds) { cache.Graphics.FillRectangle(GetBackBrush(), bounds); }
        public void DrawBackground(Graphics g, Drawing.GraphicsCache cache, Rectangle bounds) { g.FillRectangle(GetBackBrush(), bounds); }
    }

    public class AppearanceObjectEx : AppearanceObject { }
    public class SerializableAppearanceObject : AppearanceObject { }
    public class AppearanceDefault : AppearanceObject { }

    /// <summary>Format applied to a value shown as text.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }
        /// <summary>
        /// FormatType is not checked, so a FormatString applies even with FormatType.None, unlike
        /// DevExpress. For 3.5, a FormatString of "{0:N2}" goes through string.Format and "N2" goes
        /// through IFormattable.ToString, and both give "3.50" under the invariant culture.
        /// </summary>
        public string GetDisplayText(object value)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable f)
                return FormatString.Contains("{") ? string.Format(Format, FormatString, value) : f.ToString(FormatString, Format);
            return Convert.ToString(value);
        }
    }

    public class ImageCollection : Component
    {
        readonly List<Image> images = new List<Image>();
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public List<Image> Images { get { return images; } }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public object ImageStream { get; set; }
        public Color TransparentColor { get; set; }
        public void AddImage(Image image) { images.Add(image); }
        /// <summary>
        /// The name is dropped, so images cannot be looked up by key, unlike DevExpress.
        /// </summary>
        public void AddImage(Image image, string name) { images.Add(image); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ImageCollectionStreamer { }

    public class SvgImageCollection : Component, IEnumerable, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        readonly List<Svg.SvgImage> items = new List<Svg.SvgImage>();
        readonly List<string> names = new List<string>();
        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public void Add(string name, Svg.SvgImage image) { names.Add(name); items.Add(image); }
        public void Add(Svg.SvgImage image) { names.Add(""); items.Add(image); }
        public void Clear() { names.Clear(); items.Clear(); }
        public int Count { get { return items.Count; } }
        public Svg.SvgImage this[int index] { get { return items[index]; } }
        public Svg.SvgImage this[string name] { get { int i = names.IndexOf(name); return i < 0 ? null : items[i]; } }
        public Image GetImage(int index) { return index >= 0 && index < items.Count && items[index] != null ? items[index].Render(null) : null; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut() { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; set; }
        public bool IsExist { get { return Key != Keys.None; } }
        /// <summary>
        /// This gives the enum's own text, so Keys.Control | Keys.S shows as "S, Control" rather
        /// than DevExpress's "Ctrl+S".
        /// </summary>
        public override string ToString() { return Key == Keys.None ? "" : Key.ToString(); }
    }

    /// <summary>Names an image of the built-in image gallery ("Name;Size16x16"); kept as set.</summary>
    public class DxImageUri
    {
        public string Uri { get; set; }
        public bool HasImage { get { return !string.IsNullOrEmpty(Uri); } }
        public override string ToString() { return Uri ?? ""; }
    }

    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public static implicit operator PointFloat(PointF p) { return new PointFloat(p.X, p.Y); }
        public static implicit operator PointF(PointFloat p) { return new PointF(p.X, p.Y); }
    }

    // ---------------------------------------------------------------- tool tips

    public class BaseToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public Font Font { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextEx { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public int LeftIndent { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
        public ToolTipIconType Icon { get; set; }
    }
    public class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }
    public class ToolTipItem : BaseToolTipItem { }
    public class ToolTipTitleItem : BaseToolTipItem { }
    public class ToolTipSeparatorItem : BaseToolTipItem { }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; base.Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; base.Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); base.Add(i); return i; }
    }

    /// <summary>A tool tip made of title and text items.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextEx { get; set; }
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public BaseToolTipItem Add(BaseToolTipItem item) { Items.Add(item); return item; }
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Items.Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Items.Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); Items.Add(i); return i; }
        /// <summary>
        /// ShowFooterSeparator is ignored, so the footer follows the contents with no separator.
        /// Empty title, contents or footer texts add no item.
        /// </summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text)) AddTitle(args.Title.Text);
            if (!string.IsNullOrEmpty(args.Contents.Text)) Add(args.Contents.Text);
            if (!string.IsNullOrEmpty(args.Footer.Text)) Add(args.Footer.Text);
        }
        /// <summary>The items' texts one per line, as a plain tool tip shows them.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var i in Items) if (!string.IsNullOrEmpty(i.Text)) parts.Add(i.Text);
            return string.Join(Environment.NewLine, parts);
        }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipItem Title { get; } = new ToolTipItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipItem Footer { get; } = new ToolTipItem();
        public bool ShowFooterSeparator { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) { Object = obj; Text = text; Title = title; }
        public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType icon) { Object = obj; Text = text; Title = title; IconType = icon; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public Point ToolTipPosition { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool Interval { get; set; }
        public bool ImmediateToolTip { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextEx { get; set; }
        public object SelectedObject { get; set; }
        public Control SelectedControl { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public int AutoHide { get; set; }
        public bool Show { get; set; } = true;
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object obj, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = obj; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }

    public delegate void ToolTipControllerCustomDrawEventHandler(object sender, ToolTipControllerCustomDrawEventArgs e);
    public class ToolTipControllerCustomDrawEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public ToolTipControllerShowEventArgs ShowInfo { get; set; }
        public Drawing.GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
    }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary>Shows tool tips of controls through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }
        /// <summary>
        /// The shared default controller is created on first use and is never disposed here.
        /// </summary>
        public static ToolTipController DefaultController { get { return defaultController ?? (defaultController = new ToolTipController()); } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public bool Active { get { return tip.Active; } set { tip.Active = value; } }
        public bool AllowHtmlText { get; set; }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public bool ShowShadow { get; set; }
        public bool CloseOnClick { get; set; }
        public int IconSize { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerCustomDrawEventHandler CustomDraw;
        /// <summary>
        /// CustomDraw and BeforeShow are declared but never raised here, unlike DevExpress, which
        /// raises them around showing a tip.
        /// </summary>
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public void SetToolTip(Control control, string text) { if (control != null) tip.SetToolTip(control, text); }
        public string GetToolTip(Control control) { return control == null ? null : tip.GetToolTip(control); }
        /// <summary>
        /// Titles, icon types and HTML settings for each control are ignored here, whereas
        /// DevExpress stores them for that control's tips.
        /// </summary>
        public void SetTitle(Control control, string title) { }
        /// <summary>
        /// The super tip is flattened to its item texts, one per line, and shown as a plain tool
        /// tip.
        /// </summary>
        public void SetSuperTip(Control control, SuperToolTip superTip) { if (control != null) tip.SetToolTip(control, superTip?.ToString()); }
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { }
        public void ShowHint(string text) { ShowHint(text, Cursor.Position); }
        public void ShowHint(string text, Point location)
        {
            var f = Form.ActiveForm;
            if (f != null) tip.Show(text, f, f.PointToClient(location), tip.AutoPopDelay > 0 ? tip.AutoPopDelay : 5000);
        }
        /// <summary>
        /// The title is dropped and only the text is shown, at the cursor.
        /// </summary>
        public void ShowHint(string text, string title) { ShowHint(text); }
        public void ShowHint(string text, string title, Control control) { if (control != null) tip.Show(text, control, 0, control.Height); }
        /// <summary>
        /// The location argument is ignored, and the tip always shows at the control's lower left
        /// corner.
        /// </summary>
        public void ShowHint(string text, Control control, ToolTipLocation location) { if (control != null) tip.Show(text, control, 0, control.Height); }
        public void ShowHint(ToolTipControlInfo info) { if (info != null) ShowHint(info.Text ?? info.SuperTip?.ToString()); }
        public void ShowHint(ToolTipControllerShowEventArgs args) { if (args != null) ShowHint(args.ToolTip ?? args.SuperTip?.ToString()); }
        public void ShowHint(ToolTipControllerShowEventArgs args, Point location) { if (args != null) ShowHint(args.ToolTip ?? args.SuperTip?.ToString(), location); }
        public void HideHint() { var f = Form.ActiveForm; if (f != null) tip.Hide(f); }
        public ToolTipControllerShowEventArgs CreateShowArgs() { return new ToolTipControllerShowEventArgs(); }
        /// <summary>Asks the handlers what to show for a point of a control (as a host control calls it on hover).</summary>
        public ToolTipControlInfo RequestInfo(Control control, object obj, Point point)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, obj, null, point);
            GetActiveObjectInfo?.Invoke(this, e);
            return e.Info;
        }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    public static class ResourceImageHelper
    {
        public static Image CreateImageFromResources(string name, System.Reflection.Assembly asm)
        {
            using (var s = asm.GetManifestResourceStream(name)) return s == null ? null : Image.FromStream(s);
        }
    }

    /// <summary>Plain images the editors use (check marks etc.); none are drawn here.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) { return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta); }
    }

    public class ImageCollectionImages : List<Image> { }

    public class OptionsToolTipBase
    {
        public bool ShowToolTips { get; set; } = true;
    }

    /// <summary>Image choice of an element (bitmap, index into a list, or vector image).</summary>
    public class ImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public Image DisabledImage { get; set; }
        public Image PressedImage { get; set; }
        public Image HoverImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public int ImageIndexChecked { get; set; } = -1;
        public int ImageIndexUnchecked { get; set; } = -1;
        public int ImageIndexGrayed { get; set; } = -1;
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public DxImageUri ImageUri { get; } = new DxImageUri();
        public Svg.SvgImage SvgImage { get; set; }
        public Svg.SvgImage LargeSvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public DefaultBoolean AllowGlyphSkinningEx { get; set; }
        public XtraEditors.ImageLocation Location { get; set; }
        public Padding ImageToTextIndent { get; set; }
        public XtraEditors.ImageAlignToText ImageToTextAlignment { get; set; }
        public bool AllowStubGlyph { get; set; }
        /// <summary>The bitmap to show: the image, else the vector image drawn at its size.</summary>
        public Image GetImage() { return Image ?? SvgImage?.Render(null); }
    }
    public enum SvgImageColorizationMode { Default, None, Full, CommonPalette }

    /// <summary>A plain tool tip.</summary>
    public class ToolTip : System.Windows.Forms.ToolTip { }
}
