// Stand-in for the DevExpress namespace DevExpress.LookAndFeel (not served by any registry): members as the project calls them.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// Keeps look-and-feel settings as plain values. While UseDefaultLookAndFeel is set, an object
    /// reads its skin name from the shared Default. Setting SkinName raises StyleChanged, and every
    /// object gets the same fixed plain painters.
    /// </summary>
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
    public enum SkinStyle { Basic, Bezier, DevExpress, DevExpressDark, Office2019Colorful, Office2019White, Office2019Black, Office2019DarkGray, WXI, VisualStudio2013Light, VisualStudio2013Dark, Seven, SevenClassic }

    /// <summary>A control's skin choice; kept as set (nothing is skinned here).</summary>
    public class UserLookAndFeel
    {
        static UserLookAndFeel defaultLookAndFeel;
        string skinName = "DevExpress Style";
        public UserLookAndFeel(object owner) { Owner = owner; }
        public static UserLookAndFeel Default { get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null)); } }
        public object Owner { get; private set; }
        public string SkinName { get { return UseDefaultLookAndFeel && this != Default ? Default.SkinName : skinName; } set { skinName = value; OnStyleChanged(); } }
        public string ActiveSkinName { get { return SkinName; } }
        public string ActiveSvgPaletteName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public LookAndFeelStyle ActiveStyle { get { return Style; } }
        public string SkinMaskColor { get; set; }
        public BaseLookAndFeelPainters Painter { get { return BaseLookAndFeelPainters.Plain; } }
        public event EventHandler StyleChanged;
        protected void OnStyleChanged() { StyleChanged?.Invoke(this, EventArgs.Empty); }
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
        public void SetSkinStyle(string skinName, string paletteName) { ActiveSvgPaletteName = paletteName; SkinName = skinName; }
        public void SetSkinStyle(SkinStyle style) { SkinName = style.ToString(); }
        public void SetDefaultStyle() { UseDefaultLookAndFeel = true; }
        public void UpdateStyleSettings() { OnStyleChanged(); }
        /// <summary>
        /// These Style setters raise no StyleChanged, unlike DevExpress, where a style change
        /// notifies subscribers. Here only the SkinName setter and UpdateStyleSettings raise it.
        /// </summary>
        public void SetFlatStyle() { Style = LookAndFeelStyle.Flat; }
        public void SetUltraFlatStyle() { Style = LookAndFeelStyle.UltraFlat; }
        public void SetWindowsXPStyle() { Style = LookAndFeelStyle.WindowsXP; }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel) { Style = style; UseWindowsXPTheme = useWindowsXPTheme; UseDefaultLookAndFeel = useDefaultLookAndFeel; }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName) { SetStyle(style, useWindowsXPTheme, useDefaultLookAndFeel); SkinName = skinName; }
        public void Assign(UserLookAndFeel source) { if (source == null) return; skinName = source.SkinName; Style = source.Style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; }
        public UserLookAndFeel ActiveLookAndFeel { get { return UseDefaultLookAndFeel ? Default : this; } }
        public static void ForceCompactUIMode(bool compact, bool b) { }
    }

    /// <summary>The application-wide look and feel component.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }

    /// <summary>The painters of a look and feel; here one plain set for every control.</summary>
    public class BaseLookAndFeelPainters
    {
        public static readonly BaseLookAndFeelPainters Plain = new BaseLookAndFeelPainters();
        public DevExpress.Utils.Drawing.ObjectPainter Header { get; } = new DevExpress.Utils.Drawing.HeaderObjectPainter();
    }
}
