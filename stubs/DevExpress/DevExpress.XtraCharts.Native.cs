// Stand-in for the DevExpress namespace DevExpress.XtraCharts.Native (not served by any registry): marker outlines, members as the project calls them.
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native
{
    /// <summary>An outline a marker is drawn with.</summary>
    public interface IPolygon
    {
        GraphicsPath GetPath();
    }

    /// <summary>An outline kept as a path.</summary>
    public class PathPolygon : IPolygon
    {
        readonly GraphicsPath path;
        public PathPolygon(GraphicsPath path) { this.path = path; }
        /// <summary>A copy of the outline; the caller disposes it.</summary>
        public GraphicsPath GetPath() { return (GraphicsPath)path.Clone(); }
    }
}
