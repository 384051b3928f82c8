// Stand-in for the DevExpress namespace DevExpress.Charts.Native (not served by any registry): chart geometry, members as the project calls them.
namespace DevExpress.Charts.Native
{
    /// <summary>A point of the chart's drawing plane.</summary>
    public struct GRealPoint2D
    {
        public GRealPoint2D(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
