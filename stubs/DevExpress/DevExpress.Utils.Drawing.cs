// Stand-in for the DevExpress namespace DevExpress.Utils.Drawing (not served by any registry): members as the project calls them.
using System;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
    public enum IndicatorKind { Header, Row, Footer, Band, Filter, Detail }

    /// <summary>A Graphics with cached pens and brushes; here simply the Graphics.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(System.Windows.Forms.PaintEventArgs e) { Graphics = e.Graphics; }
        public GraphicsCache(DXPaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; private set; }
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
        public Pen GetPen(Color color) { return new Pen(color); }
        public Pen GetPen(Color color, int width) { return new Pen(color, width); }
        public Font GetFont(Font font, FontStyle style) { return new Font(font, style); }
        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }
        public void FillRectangle(Color color, Rectangle rect) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, rect); }
        public void DrawRectangle(Pen pen, Rectangle rect) { Graphics.DrawRectangle(pen, rect); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public void DrawString(string text, Font font, Brush brush, RectangleF rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public void DrawImage(Image image, Rectangle rect) { Graphics.DrawImage(image, rect); }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int width) { return Graphics.MeasureString(text, font, width, format); }
        /// <summary>
        /// This is an empty body. The brushes, pens and fonts made by the Get methods above are new
        /// objects that nothing here disposes, whereas a DevExpress GraphicsCache keeps them and
        /// frees them on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public class DXPaintEventArgs : EventArgs
    {
        public DXPaintEventArgs(System.Windows.Forms.PaintEventArgs e) { Graphics = e.Graphics; ClipRectangle = e.ClipRectangle; }
        public Graphics Graphics { get; private set; }
        public Rectangle ClipRectangle { get; private set; }
    }

    /// <summary>Element draw arguments; drawing is left to the WinForms controls.</summary>
    public class ObjectInfoArgs
    {
        Graphics graphics;
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return graphics ?? Cache?.Graphics; } set { graphics = value; } }
        public virtual void Assign(ObjectInfoArgs info) { if (info == null) return; Bounds = info.Bounds; State = info.State; Cache = info.Cache; }
    }

    public class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        public string Caption { get; set; }
        public HeaderPositionKind HeaderPosition { get; set; }
    }
    public enum HeaderPositionKind { Left, Center, Right, Special }

    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
    }

    public class ObjectPainter
    {
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info) { if (painter == null || info == null) return; info.Cache = cache; painter.DrawObject(info); }
        public virtual void DrawObject(ObjectInfoArgs e) { }
    }

    /// <summary>Draws a column header plainly: a raised button face with its caption.</summary>
    public class HeaderObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var g = e?.Graphics;
            if (g == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
            System.Windows.Forms.ControlPaint.DrawButton(g, e.Bounds, System.Windows.Forms.ButtonState.Normal);
            var h = e as HeaderObjectInfoArgs;
            if (!string.IsNullOrEmpty(h?.Caption))
                System.Windows.Forms.TextRenderer.DrawText(g, h.Caption, System.Drawing.SystemFonts.DefaultFont, e.Bounds, System.Drawing.SystemColors.ControlText);
        }
    }

    /// <summary>
    /// Neither painter overrides DrawObject, so both draw nothing, unlike the DevExpress border and
    /// skin element painters.
    /// </summary>
    public class BorderPainter : ObjectPainter { }
    public class SkinElementPainter : ObjectPainter { }
}
