// Stand-in for the DevExpress namespace DevExpress.Utils.Svg (not served by any registry): members as the project calls them.
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

namespace DevExpress.Utils.Svg
{
    /// <summary>A vector image kept as its SVG text; drawn as a blank bitmap of its size (no SVG engine here).</summary>
    [Serializable]
    public class SvgImage
    {
        public SvgImage() { }
        public SvgImage(Stream stream)
        {
            using (var ms = new MemoryStream()) { stream.CopyTo(ms); Data = ms.ToArray(); }
            ReadSize();
        }
        public SvgImage(string fileName) : this(File.OpenRead(fileName)) { }
        public byte[] Data { get; private set; }
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;
        public Size Size { get { return new Size((int)Math.Ceiling(Width), (int)Math.Ceiling(Height)); } }
        public static SvgImage FromFile(string fileName) { using (var s = File.OpenRead(fileName)) return new SvgImage(s); }
        public static SvgImage FromStream(Stream stream) { return new SvgImage(stream); }
        public static SvgImage FromResources(string name, System.Reflection.Assembly asm)
        {
            using (var s = asm.GetManifestResourceStream(name)) return s == null ? null : new SvgImage(s);
        }
        public void Save(Stream stream) { if (Data != null) stream.Write(Data, 0, Data.Length); }
        public void Save(string fileName) { File.WriteAllBytes(fileName, Data ?? new byte[0]); }
        public Image Render(ISvgPaletteProvider palette) { return Render(Size, palette); }
        public Image Render(ISvgPaletteProvider palette, double scale) { return Render(new Size((int)Math.Ceiling(Width * scale), (int)Math.Ceiling(Height * scale)), palette); }
        public Image Render(Size size, ISvgPaletteProvider palette)
        {
            return new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        }
        void ReadSize()
        {
            if (Data == null) return;
            string text = System.Text.Encoding.UTF8.GetString(Data);
            var m = Regex.Match(text, "viewBox\\s*=\\s*\"[-\\d.]+[ ,]+[-\\d.]+[ ,]+([\\d.]+)[ ,]+([\\d.]+)\"");
            if (m.Success)
            {
                double w, h;
                if (double.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out w)) Width = w;
                if (double.TryParse(m.Groups[2].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out h)) Height = h;
            }
        }
        public static implicit operator SvgImage(byte[] data) { return data == null ? null : new SvgImage(new MemoryStream(data)); }
    }

    public interface ISvgPaletteProvider { }

    public class SvgPalette : ISvgPaletteProvider
    {
        public System.Collections.Generic.List<SvgColor> Colors { get; } = new System.Collections.Generic.List<SvgColor>();
    }
    public class SvgColor
    {
        public SvgColor(string name, Color value) { Name = name; Value = value; }
        public string Name { get; set; }
        public Color Value { get; set; }
    }

    public class SvgBitmap
    {
        readonly SvgImage image;
        public SvgBitmap(SvgImage image) { this.image = image; }
        public static SvgBitmap FromFile(string fileName) { return new SvgBitmap(SvgImage.FromFile(fileName)); }
        public static SvgBitmap FromStream(Stream stream) { return new SvgBitmap(SvgImage.FromStream(stream)); }
        public Image Render(ISvgPaletteProvider palette, double scale) { return image.Render(palette, scale); }
        public Image Render(Size size, ISvgPaletteProvider palette) { return image.Render(size, palette); }
        public SvgImage SvgImage { get { return image; } }
        public RectangleF GetBounds() { return new RectangleF(0, 0, (float)image.Width, (float)image.Height); }
        /// <summary>
        /// The flag is ignored and the bounds always come from the width and height taken from the
        /// viewBox, whereas DevExpress tells the two cases apart.
        /// </summary>
        public RectangleF GetBounds(bool useViewBox) { return GetBounds(); }
    }
}
