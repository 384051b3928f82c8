// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.Drawing (not served by any registry): report watermark, members as the project calls them.
using System.Drawing;

namespace DevExpress.XtraPrinting.Drawing
{
    public enum DirectionMode { Horizontal, ForwardDiagonal, BackwardDiagonal, Vertical }

    /// <summary>Watermark text of a report; kept with the report, drawn by no one in the plain preview.</summary>
    public class Watermark
    {
        public Watermark() { Font = new Font("Arial", 20F); ForeColor = Color.Black; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public string PageRange { get; set; }
        public bool ShowBehind { get; set; }
        public DirectionMode TextDirection { get; set; }
        public int TextTransparency { get; set; }
        public Image Image { get; set; }
        public int ImageTransparency { get; set; }
    }
    public class PageWatermark : Watermark { }
}
