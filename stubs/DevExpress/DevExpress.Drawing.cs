// Stand-in for the DevExpress namespace DevExpress.Drawing (not served by any registry): members as the project calls them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Drawing
{
    [Flags] public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }
    public enum DXHatchStyle { Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, Cross, DiagonalCross, OutlinedDiamond = 51, SolidDiamond = 52 }

    /// <summary>A font description; converts to and from a GDI+ font.</summary>
    public class DXFont
    {
        public DXFont(string name, float size) : this(name, size, DXFontStyle.Regular) { }
        public DXFont(string name, float size, DXFontStyle style) { Name = name; Size = size; Style = style; }
        public string Name { get; private set; }
        public float Size { get; private set; }
        public DXFontStyle Style { get; private set; }
        public bool Bold { get { return (Style & DXFontStyle.Bold) != 0; } }
        public bool Italic { get { return (Style & DXFontStyle.Italic) != 0; } }
        public static implicit operator Font(DXFont f) { return f == null ? null : new Font(f.Name, f.Size, (FontStyle)(int)f.Style); }
        public static implicit operator DXFont(Font f) { return f == null ? null : new DXFont(f.Name, f.Size, (DXFontStyle)(int)f.Style); }
    }

    /// <summary>A hatch brush description; converts to a GDI+ brush.</summary>
    public class DXHatchBrush
    {
        public DXHatchBrush(DXHatchStyle style, Color foreColor, Color backColor) { HatchStyle = style; ForegroundColor = foreColor; BackgroundColor = backColor; }
        public DXHatchStyle HatchStyle { get; private set; }
        public Color ForegroundColor { get; private set; }
        public Color BackgroundColor { get; private set; }
        public static implicit operator Brush(DXHatchBrush b) { return b == null ? null : new HatchBrush((HatchStyle)(int)b.HatchStyle, b.ForegroundColor, b.BackgroundColor); }
    }
}
