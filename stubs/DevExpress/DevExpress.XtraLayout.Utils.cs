// Stand-in for the DevExpress namespace DevExpress.XtraLayout.Utils (not served by any registry): members as the project calls them.
namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutType { Horizontal, Vertical }
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum InsertType { Left, Right, Top, Bottom }

    public struct Padding
    {
        public Padding(int all) { Left = Right = Top = Bottom = all; }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get { return Left; } set { Left = Right = Top = Bottom = value; } }
        public static readonly Padding Empty = new Padding(0);
    }
}
