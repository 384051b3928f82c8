// Stand-in for the DevExpress namespace DevExpress.XtraCharts (not served by any registry): a chart that holds its series, points, axes and diagrams and draws them plainly, members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// Imitates the DevExpress XtraCharts types, mostly as plain holders of the settings the
    /// program assigns, with a ChartControl that paints a simple picture through ChartPainter
    /// instead of DevExpress rendering. Series, points, views, axes and diagrams are kept as set,
    /// and only a few of them affect the drawing. The drawing uses series visibility, names, view
    /// colours, point values, the titles, the legend's visibility, and, on a radar diagram, its
    /// start angle, rotation direction, Y range, labels and line markers.
    /// </summary>
    public enum ViewType { Bar, StackedBar, FullStackedBar, SideBySideStackedBar, Point, Bubble, Line, StepLine, Spline, ScatterLine, Area, StackedArea, SplineArea, StepArea, Pie, Doughnut, RadarPoint, RadarLine, RadarArea, PolarPoint, PolarLine, RangeBar, SideBySideRangeBar, OverlappedRangeBar, BoxPlot, Candlestick, Stock }
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime, TimeSpan }
    public enum FillMode { Empty, Solid, Gradient, Hatch }
    public enum DashStyle { Empty, Solid, Dash, Dot, DashDot, DashDotDot }
    public enum MarkerKind { Square, Diamond, Triangle, InvertedTriangle, Circle, Plus, Cross, Star, Pentagon, Hexagon, ThinCross }
    public enum AxisAlignment { Near, Far, Zero, Custom }
    public enum ChartElementVisibility { Default, Visible, Hidden }
    public enum DateTimeGridAlignment { Auto, Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum DateTimeMeasureUnit { Auto, Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum ResolveOverlappingMode { None, Default, HideOverlapped, JustifyAroundPoint, JustifyAllAroundPoint }
    public enum RangeBarLabelPosition { Outside, Inside, Center }
    public enum RangeBarLabelKind { TwoLabels, OneLabel, MinValueLabel, MaxValueLabel }
    public enum RadarDiagramRotationDirection { Clockwise, Counterclockwise }
    public enum RadarDiagramDrawingStyle { Circle, Polygon }
    public enum PaneLayoutDirection { Vertical, Horizontal }
    public enum ShapeKind { Rectangle, RoundedRectangle, Ellipse }
    public enum ScaleMode { Automatic, Manual, Continuous, Interval }
    public enum AnnotationConnectorStyle { None, Line, Arrow, NotchedArrow, Tail }
    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }
    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public enum SeriesLabelsVisibility { Default, True, False }
    public enum ScaleBreakStyle { Straight, Ragged, Waved }
    public enum ChartImageType { Metafile, Bitmap }
    public enum PaletteName { Default }
    public enum AggregateFunction { None, Average, Sum, Minimum, Maximum, Count }
    public enum NumericMeasureUnit { Ones, Tens, Hundreds, Thousands, Millions, Billions, Custom }
    public enum LineJoin { Miter, Bevel, Round, MiterClipped }

    // ---------------------------------------------------------------- small parts

    public class ChartElement : ISupportInitialize { public object Tag { get; set; } public void BeginInit() { } public void EndInit() { } }

    public class LineStyle : ChartElement
    {
        public DashStyle DashStyle { get; set; }
        public int Thickness { get; set; } = 1;
        public LineJoin LineJoin { get; set; }
    }
    public class FillOptionsBase { }
    public class SolidFillOptions : FillOptionsBase { }
    public enum RectangleGradientMode { TopToBottom, BottomToTop, LeftToRight, RightToLeft, TopLeftToBottomRight, BottomRightToTopLeft, TopRightToBottomLeft, BottomLeftToTopRight, FromCenterHorizontal, ToCenterHorizontal, FromCenterVertical, ToCenterVertical }
    public class RectangleGradientFillOptions : FillOptionsBase { public RectangleGradientMode GradientMode { get; set; } public Color Color2 { get; set; } }
    public class PaletteEntry { public PaletteEntry(Color color, Color color2) { Color = color; Color2 = color2; } public Color Color { get; private set; } public Color Color2 { get; private set; } }
    public class Shadow : ChartElement { public bool Visible { get; set; } public Color Color { get; set; } public int Size { get; set; } }
    public class HatchFillOptions : FillOptionsBase { public System.Drawing.Drawing2D.HatchStyle HatchStyle { get; set; } public Color Color2 { get; set; } }
    public class FillStyleBase : ChartElement
    {
        FillMode mode;
        public FillMode FillMode { get { return mode; } set { mode = value; Options = value == FillMode.Hatch ? new HatchFillOptions() : value == FillMode.Gradient ? new RectangleGradientFillOptions() : (FillOptionsBase)new SolidFillOptions(); } }
        public FillOptionsBase Options { get; private set; } = new SolidFillOptions();
    }
    public class RectangleFillStyle : FillStyleBase { }
    public class PolygonFillStyle : FillStyleBase { }
    public class BorderBase : ChartElement
    {
        public Color Color { get; set; }
        public DefaultBoolean Visibility { get; set; }
        public bool Visible { get { return Visibility != DefaultBoolean.False; } set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public bool IsVisible { get { return Visible; } }
        public int Thickness { get; set; } = 1;
    }
    public class RectangularBorder : BorderBase { }
    public class CustomBorder : BorderBase { }
    public class RectangleIndents { public int All { get; set; } public int Left { get; set; } public int Right { get; set; } public int Top { get; set; } public int Bottom { get; set; } }

    public class TitleBase : ChartElement
    {
        public string Text { get; set; }
        public Font Font { get; set; } = new Font("Tahoma", 10F);
        public Color TextColor { get; set; }
        public DefaultBoolean Visibility { get; set; }
        public bool Visible { get { return Visibility != DefaultBoolean.False; } set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public DefaultBoolean EnableAntialiasing { get; set; }
        public System.Drawing.StringAlignment Alignment { get; set; }
        public bool WordWrap { get; set; }
    }
    public class ChartTitle : TitleBase
    {
        public ChartTitle() { }
        public System.Drawing.StringAlignment Alignment2 { get; set; }
        public ChartTitleDockStyle Dock { get; set; }
        public int Indent { get; set; }
    }
    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }
    public class AxisTitle : TitleBase { }
    public class AxisTitleX : AxisTitle { }
    public class AxisTitleY : AxisTitle { }
    public class ChartTitleCollection : List<ChartTitle>
    {
        public new void AddRange(IEnumerable<ChartTitle> titles) { base.AddRange(titles); }
    }

    public class ResolveOverlappingOptions { public int MinIndent { get; set; } public bool AllowStagger { get; set; } public bool AllowRotate { get; set; } public bool AllowHide { get; set; } }

    public class Legend : ChartElement
    {
        public Legend() { Border = new RectangularBorder(); FillStyle = new RectangleFillStyle(); Padding = new RectangleIndents(); Margins = new RectangleIndents(); }
        public string Name { get; set; }
        public DefaultBoolean Visibility { get; set; }
        public bool Visible { get { return Visibility != DefaultBoolean.False; } set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; }
        public LegendAlignmentVertical AlignmentVertical { get; set; }
        public LegendDirection Direction { get; set; }
        public bool EquallySpacedItems { get; set; }
        public int HorizontalIndent { get; set; }
        public int VerticalIndent { get; set; }
        public int TextOffset { get; set; }
        public Size MarkerSize { get; set; }
        public bool MarkerVisible { get; set; } = true;
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public RectangularBorder Border { get; private set; }
        public RectangleFillStyle FillStyle { get; private set; }
        public RectangleIndents Padding { get; private set; }
        public RectangleIndents Margins { get; private set; }
        public double MaxHorizontalPercentage { get; set; }
        public double MaxVerticalPercentage { get; set; }
    }

    // ---------------------------------------------------------------- points and series

    /// <summary>One point: its argument (number, time or text) and its values.</summary>
    public class SeriesPoint : ChartElement
    {
        public SeriesPoint() { Values = new double[0]; }
        public SeriesPoint(object argument) : this() { SetArgument(argument); }
        public SeriesPoint(object argument, params double[] values) { SetArgument(argument); Values = values ?? new double[0]; }
        public SeriesPoint(double argument, params double[] values) { SetArgument(argument); Values = values ?? new double[0]; }
        public SeriesPoint(DateTime argument, params double[] values) { SetArgument(argument); Values = values ?? new double[0]; }
        public SeriesPoint(string argument, params double[] values) { SetArgument(argument); Values = values ?? new double[0]; }
        public SeriesPoint(object argument, params object[] values) { SetArgument(argument); Values = values.Select(v => Convert.ToDouble(v)).ToArray(); }
        void SetArgument(object a)
        {
            ArgumentObject = a;
            if (a is DateTime) { DateTimeArgument = (DateTime)a; NumericalArgument = ((DateTime)a).ToOADate(); }
            else if (a is IConvertible && !(a is string)) NumericalArgument = Convert.ToDouble(a);
            argument = Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture);
        }
        public object ArgumentObject { get; private set; }
        string argument;
        /// <summary>The argument as text; on a point of a numeric argument a number set here (as the code writes it, in the current culture) moves the point.</summary>
        public string Argument
        {
            get { return argument; }
            set
            {
                argument = value;
                double d;
                if (!(ArgumentObject is string) && double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out d))
                    NumericalArgument = d;
            }
        }
        public double NumericalArgument { get; set; }
        public DateTime DateTimeArgument { get; set; }
        public double[] Values { get; set; }
        public double Value { get { return Values.Length > 0 ? Values[0] : double.NaN; } }
        public Color Color { get; set; }
        public bool IsEmpty { get; set; }
        public string ToolTipHint { get; set; }
        public double[] Outliers { get; set; }
        public double GetValue(int index) { return Values[index]; }
    }

    public class SeriesPointCollection : List<SeriesPoint>
    {
        /// <summary>A box-plot point: minimum, first quartile, median, third quartile, maximum, mean (then outliers); returns its index.</summary>
        public int AddBoxPlotPoint(object argument, double min, double quartile1, double median, double quartile3, double max, double mean, params double[] outliers)
        {
            SeriesPoint p = new SeriesPoint(argument, new[] { min, quartile1, median, quartile3, max, mean });
            p.Outliers = outliers ?? new double[0];
            Add(p);
            return Count - 1;
        }
        public SeriesPointCollection() { }
        public SeriesPointCollection(Series owner) { Owner = owner; }
        /// <summary>The series the points belong to.</summary>
        public Series Owner { get; private set; }
        public new void AddRange(IEnumerable<SeriesPoint> points) { base.AddRange(points); }
        /// <summary>
        /// Empty here, and changes to the points never invalidate the control in this stub, whereas
        /// DevExpress locks chart updates between BeginUpdate and EndUpdate and redraws the chart
        /// when its points change.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class SeriesLabelBase : ChartElement
    {
        public SeriesLabelBase() { FillStyle = new RectangleFillStyle(); Border = new CustomBorder(); LineStyle = new LineStyle(); ResolveOverlappingOptions = new ResolveOverlappingOptions(); }
        public string TextPattern { get; set; }
        public string Text { get; set; }
        public int Angle { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public bool Visible { get; set; }
        public bool IsVisible { get { return Visible; } }
        public bool LineVisible { get; set; }
        public DefaultBoolean LineVisibility { get; set; }
        public RectangleFillStyle FillStyle { get; private set; }
        public CustomBorder Border { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
        public ResolveOverlappingOptions ResolveOverlappingOptions { get; private set; }
        public DefaultBoolean EnableAntialiasing { get; set; }
    }
    public class PointSeriesLabel : SeriesLabelBase { }
    public class RadarPointSeriesLabel : PointSeriesLabel { public int LineLength { get; set; } }
    public class BarSeriesLabel : SeriesLabelBase { }
    public class SideBySideBarSeriesLabel : BarSeriesLabel { }
    public class StackedBarSeriesLabel : BarSeriesLabel { }
    public class RangeBarSeriesLabel : SeriesLabelBase
    {
        public RangeBarLabelPosition Position { get; set; }
        public RangeBarLabelKind Kind { get; set; }
        public int Indent { get; set; }
    }
    public class AreaSeriesLabel : PointSeriesLabel { }
    public class StackedAreaSeriesLabel : AreaSeriesLabel { }
    public class BoxPlotSeriesLabel : SeriesLabelBase { }

    public class MarkerBase : ChartElement
    {
        /// <summary>The marker's outline of Size pixels around the centre, by its Kind.</summary>
        internal Native.IPolygon CalculatePolygon(DevExpress.Charts.Native.GRealPoint2D center, bool selected)
        {
            float x = (float)center.X, y = (float)center.Y, r = Size / 2f;
            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
            // Star, Pentagon and Hexagon become regular five- or six-sided polygons here, with
            // StarPointCount ignored, and Plus, Cross and ThinCross all become the same upright
            // plus; DevExpress draws a pointed star with StarPointCount points and a diagonal
            // cross for Cross.
            switch (Kind)
            {
                case MarkerKind.Circle: p.AddEllipse(x - r, y - r, 2 * r, 2 * r); break;
                case MarkerKind.Diamond: p.AddPolygon(new[] { new PointF(x, y - r), new PointF(x + r, y), new PointF(x, y + r), new PointF(x - r, y) }); break;
                case MarkerKind.Triangle: p.AddPolygon(new[] { new PointF(x, y - r), new PointF(x + r, y + r), new PointF(x - r, y + r) }); break;
                case MarkerKind.InvertedTriangle: p.AddPolygon(new[] { new PointF(x - r, y - r), new PointF(x + r, y - r), new PointF(x, y + r) }); break;
                case MarkerKind.Pentagon:
                case MarkerKind.Hexagon:
                case MarkerKind.Star:
                    {
                        int n = Kind == MarkerKind.Hexagon ? 6 : 5;
                        PointF[] pts = new PointF[n];
                        for (int i = 0; i < n; i++)
                        {
                            double a = -Math.PI / 2 + i * 2 * Math.PI / n;
                            pts[i] = new PointF(x + r * (float)Math.Cos(a), y + r * (float)Math.Sin(a));
                        }
                        p.AddPolygon(pts);
                        break;
                    }
                case MarkerKind.Plus:
                case MarkerKind.Cross:
                case MarkerKind.ThinCross:
                    {
                        float w = r / 3;
                        p.AddRectangle(new RectangleF(x - r, y - w, 2 * r, 2 * w));
                        p.AddRectangle(new RectangleF(x - w, y - r, 2 * w, 2 * r));
                        break;
                    }
                default: p.AddRectangle(new RectangleF(x - r, y - r, 2 * r, 2 * r)); break;
            }
            return new Native.PathPolygon(p);
        }
        public MarkerBase() { FillStyle = new PolygonFillStyle(); }
        public MarkerKind Kind { get; set; }
        public int Size { get; set; } = 8;
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderVisible { get; set; } = true;
        public int StarPointCount { get; set; }
        public PolygonFillStyle FillStyle { get; private set; }
        public bool Visible { get; set; } = true;
        public DefaultBoolean Visibility { get; set; }
    }
    public class Marker : MarkerBase { }
    public class SimpleMarker : MarkerBase { }

    public class SeriesViewBase : ChartElement
    {
        public Color Color { get; set; }
        public string PaneName { get; set; }
        public DefaultBoolean ColorEach { get; set; }
        public bool ColorEach2 { get; set; }
        internal virtual bool IsBar { get { return false; } }
        internal virtual bool IsRadar { get { return false; } }
        internal virtual bool IsRange { get { return false; } }
    }
    public class XYDiagramSeriesViewBase : SeriesViewBase
    {
        public AxisXBase AxisX { get; set; }
        public AxisYBase AxisY { get; set; }
        public XYDiagramPaneBase Pane { get; set; }
        public int Transparency { get; set; }
        public string AxisXName { get; set; }
        public string AxisYName { get; set; }
        public string PaneName2 { get; set; }
        public Shadow Shadow { get; } = new Shadow();
    }
    public class PointSeriesView : XYDiagramSeriesViewBase
    {
        public PointSeriesView() { PointMarkerOptions = new SimpleMarker(); }
        public SimpleMarker PointMarkerOptions { get; private set; }
    }
    public class LineSeriesView : PointSeriesView
    {
        public LineSeriesView() { LineMarkerOptions = new Marker(); LineStyle = new LineStyle(); }
        public Marker LineMarkerOptions { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public DefaultBoolean MarkerVisibility { get; set; }
        public bool EnableAntialiasing { get; set; }
    }
    public class SplineSeriesView : LineSeriesView { }
    public class StepLineSeriesView : LineSeriesView { }
    public class ScatterLineSeriesView : LineSeriesView { }
    public class AreaSeriesViewBase : XYDiagramSeriesViewBase
    {
        public AreaSeriesViewBase() { FillStyle = new PolygonFillStyle(); Border = new CustomBorder(); MarkerOptions = new Marker(); }
        public PolygonFillStyle FillStyle { get; private set; }
        public CustomBorder Border { get; private set; }
        public Marker MarkerOptions { get; private set; }
        public DefaultBoolean MarkerVisibility { get; set; }
    }
    public class AreaSeriesView : AreaSeriesViewBase { }
    public class SplineAreaSeriesView : AreaSeriesView { }
    public class StackedAreaSeriesView : AreaSeriesViewBase { }
    public class BarSeriesView : XYDiagramSeriesViewBase
    {
        public BarSeriesView() { FillStyle = new RectangleFillStyle(); Border = new RectangularBorder(); }
        public RectangleFillStyle FillStyle { get; private set; }
        public RectangularBorder Border { get; private set; }
        public double BarWidth { get; set; } = 0.6;
        internal override bool IsBar { get { return true; } }
    }
    public class SideBySideBarSeriesView : BarSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
    public class StackedBarSeriesView : BarSeriesView { }
    public class FullStackedBarSeriesView : BarSeriesView { }
    public class RangeBarSeriesView : BarSeriesView
    {
        public RangeBarSeriesView() { MinValueMarker = new Marker(); MaxValueMarker = new Marker(); }
        public Marker MinValueMarker { get; private set; }
        public Marker MaxValueMarker { get; private set; }
        public DefaultBoolean MinValueMarkerVisibility { get; set; }
        public DefaultBoolean MaxValueMarkerVisibility { get; set; }
        internal override bool IsRange { get { return true; } }
    }
    public class OverlappedRangeBarSeriesView : RangeBarSeriesView { }
    public class SideBySideRangeBarSeriesView : RangeBarSeriesView { }
    public class BoxPlotSeriesView : XYDiagramSeriesViewBase
    {
        public BoxPlotSeriesView() { FillStyle = new RectangleFillStyle(); LineStyle = new LineStyle(); }
        public RectangleFillStyle FillStyle { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public double BoxWidth { get; set; }
        public int CapWidthPercentage { get; set; }
        public MarkerKind OutlierMarkerKind { get; set; }
        public int OutlierMarkerSize { get; set; }
        public MarkerKind MeanMarkerKind { get; set; }
        public int MeanMarkerSize { get; set; }
        internal override bool IsRange { get { return true; } }
    }
    public class RadarSeriesViewBase : SeriesViewBase
    {
        internal override bool IsRadar { get { return true; } }
    }
    public class RadarPointSeriesView : RadarSeriesViewBase
    {
        public RadarPointSeriesView() { PointMarkerOptions = new SimpleMarker(); }
        public SimpleMarker PointMarkerOptions { get; private set; }
    }
    public class RadarLineSeriesView : RadarPointSeriesView
    {
        public RadarLineSeriesView() { LineMarkerOptions = new Marker(); LineStyle = new LineStyle(); }
        public Marker LineMarkerOptions { get; private set; }
        public LineStyle LineStyle { get; private set; }
        public bool Closed { get; set; }
        public DefaultBoolean MarkerVisibility { get; set; }
    }
    public class RadarAreaSeriesView : RadarLineSeriesView { public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle(); }
    public class PieSeriesView : SeriesViewBase { }
    public class DoughnutSeriesView : PieSeriesView { }

    public class SeriesBase : ChartElement
    {
        public SeriesBase() { ValueDataMembers = new List<string>(); LabelsVisibility = DefaultBoolean.Default; }
        public SeriesViewBase View { get; set; }
        public SeriesLabelBase Label { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public DefaultBoolean LabelsVisibility { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public string ArgumentDataMember { get; set; }
        public List<string> ValueDataMembers { get; private set; }
        public string LegendText { get; set; }
        public string LegendTextPattern { get; set; }
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public DefaultBoolean CrosshairLabelVisibility { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public string ToolTipPointPattern { get; set; }
        public bool SynchronizePointOptions { get; set; }
        public object SeriesColorizer { get; set; }
        public ViewType ViewType { get { return viewType; } set { viewType = value; View = Series.ViewFor(value); Label = Series.LabelFor(value); } }
        ViewType viewType = ViewType.Line;
    }

    public class Series : SeriesBase
    {
        public Series() : this("", ViewType.Line) { }
        public Series(string name, ViewType viewType)
        {
            Name = name;
            Points = new SeriesPointCollection(this);
            ViewType = viewType;
            Visible = true;
        }
        public string Name { get; set; }
        public SeriesPointCollection Points { get; private set; }
        public bool Visible { get; set; }
        public object DataSource { get; set; }
        public bool CheckedInLegend { get; set; } = true;
        public bool CheckableInLegend { get; set; }

        internal static SeriesViewBase ViewFor(ViewType t)
        {
            // View types not listed here, such as Bubble, StepArea, Candlestick, Stock,
            // PolarPoint, PolarLine and SideBySideStackedBar, get a LineSeriesView in this stub,
            // while DevExpress gives each of them its own view class.
            switch (t)
            {
                case ViewType.Bar: return new SideBySideBarSeriesView();
                case ViewType.StackedBar: return new StackedBarSeriesView();
                case ViewType.FullStackedBar: return new FullStackedBarSeriesView();
                case ViewType.Point: return new PointSeriesView();
                case ViewType.Spline: return new SplineSeriesView();
                case ViewType.StepLine: return new StepLineSeriesView();
                case ViewType.ScatterLine: return new ScatterLineSeriesView();
                case ViewType.Area: return new AreaSeriesView();
                case ViewType.SplineArea: return new SplineAreaSeriesView();
                case ViewType.StackedArea: return new StackedAreaSeriesView();
                case ViewType.RadarPoint: return new RadarPointSeriesView();
                case ViewType.RadarLine: return new RadarLineSeriesView();
                case ViewType.RadarArea: return new RadarAreaSeriesView();
                case ViewType.RangeBar: return new OverlappedRangeBarSeriesView();
                case ViewType.OverlappedRangeBar: return new OverlappedRangeBarSeriesView();
                case ViewType.SideBySideRangeBar: return new SideBySideRangeBarSeriesView();
                case ViewType.BoxPlot: return new BoxPlotSeriesView();
                case ViewType.Pie: return new PieSeriesView();
                case ViewType.Doughnut: return new DoughnutSeriesView();
                default: return new LineSeriesView();
            }
        }
        internal static SeriesLabelBase LabelFor(ViewType t)
        {
            switch (t)
            {
                case ViewType.Bar: return new SideBySideBarSeriesLabel();
                case ViewType.StackedBar: case ViewType.FullStackedBar: return new StackedBarSeriesLabel();
                case ViewType.RangeBar: case ViewType.OverlappedRangeBar: case ViewType.SideBySideRangeBar: return new RangeBarSeriesLabel();
                case ViewType.RadarPoint: case ViewType.RadarLine: case ViewType.RadarArea: return new RadarPointSeriesLabel();
                case ViewType.Area: case ViewType.SplineArea: return new AreaSeriesLabel();
                case ViewType.StackedArea: return new StackedAreaSeriesLabel();
                case ViewType.BoxPlot: return new BoxPlotSeriesLabel();
                default: return new PointSeriesLabel();
            }
        }
    }

    public class SeriesCollection : List<Series>
    {
        public new void AddRange(IEnumerable<Series> series) { base.AddRange(series); }
        public void AddRange(Series[] series) { base.AddRange(series); }
        public Series this[string name] { get { return this.FirstOrDefault(s => s.Name == name); } }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    // ---------------------------------------------------------------- axes

    public class GridLines : ChartElement
    {
        public GridLines() { LineStyle = new LineStyle(); MinorLineStyle = new LineStyle(); }
        public bool Visible { get; set; }
        public bool MinorVisible { get; set; }
        public Color Color { get; set; }
        public Color MinorColor { get; set; }
        public LineStyle LineStyle { get; private set; }
        public LineStyle MinorLineStyle { get; private set; }
    }
    public class Tickmarks : ChartElement { public bool Visible { get; set; } = true; public bool MinorVisible { get; set; } = true; public int Length { get; set; } public bool CrossAxis { get; set; } }
    public class AxisLabel : ChartElement
    {
        public string TextPattern { get; set; }
        public int Angle { get; set; }
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public Color TextColor { get; set; }
        public bool Visible { get; set; } = true;
        public DefaultBoolean Visibility { get; set; }
        public bool Staggered { get; set; }
        public DefaultBoolean EnableAntialiasing { get; set; }
        public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions();
        public NumericOptions NumericOptions { get; } = new NumericOptions();
    }
    public class NumericOptions { public NumericFormat Format { get; set; } public int Precision { get; set; } }
    public enum NumericFormat { General, FixedPoint, Number, Percent, Scientific, Currency }
    public class AxisLabelX : AxisLabel { }
    public class AxisLabelY : AxisLabel { }

    /// <summary>Axis range: automatic unless min/max are set.</summary>
    public class Range : ChartElement
    {
        object min, max;
        public bool Auto { get; set; } = true;
        public bool AutoSideMargins { get; set; } = true;
        public double SideMarginsValue { get; set; }
        public bool AlwaysShowZeroLevel { get; set; }
        public object MinValue { get { return min; } set { min = value; Auto = false; } }
        public object MaxValue { get { return max; } set { max = value; Auto = false; } }
        public string MinValueSerializable { get { return Convert.ToString(min, System.Globalization.CultureInfo.InvariantCulture); } set { MinValue = value; } }
        public string MaxValueSerializable { get { return Convert.ToString(max, System.Globalization.CultureInfo.InvariantCulture); } set { MaxValue = value; } }
        public double MinValueInternal { get { return ToD(min); } set { min = value; Auto = false; } }
        public double MaxValueInternal { get { return ToD(max); } set { max = value; Auto = false; } }
        public void SetMinMaxValues(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; }
        public void SetInternalMinMaxValues(double minValue, double maxValue) { MinValueInternal = minValue; MaxValueInternal = maxValue; }
        internal static double ToD(object o)
        {
            if (o == null) return double.NaN;
            if (o is DateTime) return ((DateTime)o).ToOADate();
            double d;
            if (o is string) return double.TryParse((string)o, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : double.NaN;
            try { return Convert.ToDouble(o); } catch (Exception) { return double.NaN; }
        }
    }
    public class VisualRange : Range { }
    public class WholeRange : Range { }

    public class ScaleOptionsBase : ChartElement
    {
        public bool AutoGrid { get; set; } = true;
        public double GridSpacing { get; set; } = 1;
        public double GridOffset { get; set; }
        public ScaleMode ScaleMode { get; set; }
        public AggregateFunction AggregateFunction { get; set; }
    }
    public class NumericScaleOptions : ScaleOptionsBase { public NumericMeasureUnit MeasureUnit { get; set; } public NumericMeasureUnit GridAlignment { get; set; } }
    public class DateTimeScaleOptions : ScaleOptionsBase { public DateTimeMeasureUnit MeasureUnit { get; set; } public DateTimeGridAlignment GridAlignment { get; set; } public bool WorkdaysOnly { get; set; } }
    public class QualitativeScaleOptions : ScaleOptionsBase { }

    public class ScaleBreakOptions { public ScaleBreakStyle Style { get; set; } public int SizeInPixels { get; set; } public Color Color { get; set; } }
    public class AutoScaleBreaks { public bool Enabled { get; set; } public int MaxCount { get; set; } }
    public class ScaleBreak : ChartElement { public ScaleBreak() { } public ScaleBreak(string name, object edge1, object edge2) { Name = name; Edge1 = edge1; Edge2 = edge2; } public string Name { get; set; } public object Edge1 { get; set; } public object Edge2 { get; set; } }
    public class ScaleBreakCollection : List<ScaleBreak> { }

    public class ConstantLine : ChartElement
    {
        public ConstantLine() { LineStyle = new LineStyle(); Title = new ConstantLineTitle(); }
        public ConstantLine(string name) : this() { Name = name; }
        public ConstantLine(string name, object axisValue) : this(name) { AxisValue = axisValue; }
        public string Name { get; set; }
        public object AxisValue { get; set; }
        public string AxisValueSerializable { get { return Convert.ToString(AxisValue, System.Globalization.CultureInfo.InvariantCulture); } set { AxisValue = value; } }
        public Color Color { get; set; }
        public LineStyle LineStyle { get; private set; }
        public ConstantLineTitle Title { get; private set; }
        public bool ShowInLegend { get; set; }
        public bool ShowBehind { get; set; }
        public bool Visible { get; set; } = true;
        public string LegendText { get; set; }
    }
    public class ConstantLineTitle : TitleBase { public bool ShowBelowLine { get; set; } public ConstantLineTitleAlignment Alignment2 { get; set; } }
    public enum ConstantLineTitleAlignment { Near, Center, Far }
    public class ConstantLineCollection : List<ConstantLine> { public new void AddRange(IEnumerable<ConstantLine> c) { base.AddRange(c); } public void AddRange(ConstantLine[] c) { base.AddRange(c); } }

    public class Strip : ChartElement
    {
        public Strip() { FillStyle = new RectangleFillStyle(); MinLimit = new StripLimit(); MaxLimit = new StripLimit(); }
        public Strip(string name) : this() { Name = name; }
        public Strip(string name, object minValue, object maxValue) : this(name) { MinLimit.AxisValue = minValue; MaxLimit.AxisValue = maxValue; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public RectangleFillStyle FillStyle { get; private set; }
        public StripLimit MinLimit { get; private set; }
        public StripLimit MaxLimit { get; private set; }
        public bool ShowInLegend { get; set; }
        public bool Visible { get; set; } = true;
        public string LegendText { get; set; }
        public bool ShowAxisLabel { get; set; }
        public string AxisLabelText { get; set; }
    }
    public class StripLimit { public object AxisValue { get; set; } public bool Enabled { get; set; } = true; public string AxisValueSerializable { get { return Convert.ToString(AxisValue, System.Globalization.CultureInfo.InvariantCulture); } set { AxisValue = value; } } }
    public class StripCollection : List<Strip> { public new void AddRange(IEnumerable<Strip> s) { base.AddRange(s); } }

    public class AxisBase : ChartElement
    {
        public AxisBase()
        {
            GridLines = new GridLines(); Tickmarks = new Tickmarks(); VisualRange = new VisualRange(); WholeRange = new WholeRange();
            NumericScaleOptions = new NumericScaleOptions(); DateTimeScaleOptions = new DateTimeScaleOptions(); QualitativeScaleOptions = new QualitativeScaleOptions();
            ConstantLines = new ConstantLineCollection(); Strips = new StripCollection(); ScaleBreaks = new ScaleBreakCollection();
            ScaleBreakOptions = new ScaleBreakOptions(); AutoScaleBreaks = new AutoScaleBreaks();
        }
        public string Name { get; set; }
        public GridLines GridLines { get; private set; }
        public Tickmarks Tickmarks { get; private set; }
        public VisualRange VisualRange { get; private set; }
        public WholeRange WholeRange { get; private set; }
        public Range Range { get { return WholeRange; } }
        public NumericScaleOptions NumericScaleOptions { get; private set; }
        public DateTimeScaleOptions DateTimeScaleOptions { get; private set; }
        public QualitativeScaleOptions QualitativeScaleOptions { get; private set; }
        public ConstantLineCollection ConstantLines { get; private set; }
        public StripCollection Strips { get; private set; }
        public ScaleBreakCollection ScaleBreaks { get; private set; }
        public ScaleBreakOptions ScaleBreakOptions { get; private set; }
        public AutoScaleBreaks AutoScaleBreaks { get; private set; }
        public int MinorCount { get; set; }
        public bool Reverse { get; set; }
        public bool Interlaced { get; set; }
        public Color InterlacedColor { get; set; }
        public Color Color { get; set; }
        public int Thickness { get; set; } = 1;
        public bool Logarithmic { get; set; }
        public double LogarithmicBase { get; set; } = 10;
        public DefaultBoolean Visibility { get; set; }
        public bool Visible { get { return Visibility != DefaultBoolean.False; } set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; } }
        public AxisAlignment Alignment { get; set; }
        public bool TopLevel { get; set; }
        public string VisibleInPanesSerializable { get; set; }
        public DefaultBoolean CrosshairAxisLabelOptions { get; set; }
    }
    public class Axis2D : AxisBase
    {
        public Axis2D() { Title = new AxisTitle(); Label = new AxisLabel(); }
        public AxisTitle Title { get; private set; }
        public AxisLabel Label { get; private set; }
    }
    public class Axis : Axis2D { }
    public class AxisXBase : Axis { }
    public class AxisYBase : Axis { }
    public class AxisX : AxisXBase { }
    public class AxisY : AxisYBase { }
    public class SecondaryAxisX : AxisXBase { public SecondaryAxisX() { } public SecondaryAxisX(string name) { Name = name; } public int AxisID { get; set; } }
    public class SecondaryAxisY : AxisYBase { public SecondaryAxisY() { } public SecondaryAxisY(string name) { Name = name; } public int AxisID { get; set; } }
    public class RadarAxis : AxisBase { public RadarAxis() { Label = new AxisLabel(); } public AxisLabel Label { get; private set; } }
    public class RadarAxisX : RadarAxis { }
    public class RadarAxisY : RadarAxis { public bool TickmarksVisible { get; set; } }
    public class SecondaryAxisXCollection : List<SecondaryAxisX> { public new void AddRange(IEnumerable<SecondaryAxisX> a) { base.AddRange(a); } public void AddRange(SecondaryAxisX[] a) { base.AddRange(a); } }
    public class SecondaryAxisYCollection : List<SecondaryAxisY> { public new void AddRange(IEnumerable<SecondaryAxisY> a) { base.AddRange(a); } public void AddRange(SecondaryAxisY[] a) { base.AddRange(a); } }

    // ---------------------------------------------------------------- diagrams

    public class Diagram : ChartElement { }

    public class XYDiagramPaneBase : ChartElement
    {
        public XYDiagramPaneBase() { } 
        public XYDiagramPaneBase(string name) { Name = name; }
        public string Name { get; set; }
        public int PaneID { get; set; }
        public double Weight { get; set; } = 1;
        public Color BackColor { get; set; }
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
        public RectangularBorder Border { get; } = new RectangularBorder();
        public ChartElementVisibility Visibility { get; set; }
        public bool Visible { get { return Visibility != ChartElementVisibility.Hidden; } set { Visibility = value ? ChartElementVisibility.Visible : ChartElementVisibility.Hidden; } }
        public DefaultBoolean EnableAxisXScrolling { get; set; }
        public DefaultBoolean EnableAxisYScrolling { get; set; }
        public DefaultBoolean EnableAxisXZooming { get; set; }
        public DefaultBoolean EnableAxisYZooming { get; set; }
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
    }
    public class XYDiagramPane : XYDiagramPaneBase { public XYDiagramPane() { } public XYDiagramPane(string name) : base(name) { } }
    public class XYDiagramDefaultPane : XYDiagramPaneBase { }
    public class XYDiagramPaneCollection : List<XYDiagramPane> { public new void AddRange(IEnumerable<XYDiagramPane> p) { base.AddRange(p); } public void AddRange(XYDiagramPane[] p) { base.AddRange(p); } }

    public class XYDiagram2D : Diagram
    {
        public XYDiagram2D() { DefaultPane = new XYDiagramDefaultPane(); Panes = new XYDiagramPaneCollection(); Margins = new RectangleIndents(); }
        public XYDiagramDefaultPane DefaultPane { get; private set; }
        public XYDiagramPaneCollection Panes { get; private set; }
        public PaneLayoutDirection PaneLayoutDirection { get; set; }
        public int PaneDistance { get; set; }
        public RectangleIndents Margins { get; private set; }
        public PaneLayout PaneLayout { get; } = new PaneLayout();
        public int LabelsResolveOverlappingMinIndent { get; set; }
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public bool Rotated { get; set; }
        /// <summary>
        /// Always returns a DiagramCoordinates whose IsEmpty is true and whose values are defaults,
        /// whereas DevExpress maps the control point to the argument, value and pane under it.
        /// </summary>
        public DiagramCoordinates PointToDiagram(Point p) { return new DiagramCoordinates(); }
    }
    public class PaneLayout { public PaneLayoutDirection Direction { get; set; } public bool AutoLayoutMode { get; set; } }
    public class DiagramCoordinates { public bool IsEmpty { get { return true; } } public double NumericalArgument { get; set; } public DateTime DateTimeArgument { get; set; } public double NumericalValue { get; set; } public XYDiagramPaneBase Pane { get; set; } }
    public class XYDiagram : XYDiagram2D
    {
        public XYDiagram() { AxisX = new AxisX(); AxisY = new AxisY(); SecondaryAxesX = new SecondaryAxisXCollection(); SecondaryAxesY = new SecondaryAxisYCollection(); }
        public AxisX AxisX { get; private set; }
        public AxisY AxisY { get; private set; }
        public SecondaryAxisXCollection SecondaryAxesX { get; private set; }
        public SecondaryAxisYCollection SecondaryAxesY { get; private set; }
    }
    public class SwiftPlotDiagram : XYDiagram { }
    public class RadarDiagram : Diagram
    {
        public RadarDiagram() { AxisX = new RadarAxisX(); AxisY = new RadarAxisY(); }
        public RadarAxisX AxisX { get; private set; }
        public RadarAxisY AxisY { get; private set; }
        public RadarDiagramRotationDirection RotationDirection { get; set; }
        public RadarDiagramDrawingStyle DrawingStyle { get; set; }
        public double StartAngleInDegrees { get; set; }
        public Color BackColor { get; set; }
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
        public RectangularBorder Border { get; } = new RectangularBorder();
        public RectangleIndents Margins { get; } = new RectangleIndents();
    }
    public class PolarDiagram : RadarDiagram { }
    public class SimpleDiagram : Diagram { }

    // ---------------------------------------------------------------- annotations

    public class AnnotationAnchorPoint : ChartElement { }
    public class ChartAnchorPoint : AnnotationAnchorPoint { public int X { get; set; } public int Y { get; set; } }
    public class PaneAnchorPoint : AnnotationAnchorPoint { public XYDiagramPaneBase Pane { get; set; } public AxisCoordinate AxisXCoordinate { get; } = new AxisCoordinate(); public AxisCoordinate AxisYCoordinate { get; } = new AxisCoordinate(); }
    public class AxisCoordinate { public object AxisValue { get; set; } public AxisBase Axis { get; set; } }
    public class AnnotationShapePosition : ChartElement { }
    public class FreePosition : AnnotationShapePosition
    {
        public DockCorner DockCorner { get; set; }
        public object DockTarget { get; set; }
        public RectangleIndents InnerIndents { get; } = new RectangleIndents();
        public RectangleIndents OuterIndents { get; } = new RectangleIndents();
    }
    public enum DockCorner { LeftTop, RightTop, LeftBottom, RightBottom }
    public class RelativePosition : AnnotationShapePosition { public double Angle { get; set; } public double ConnectorLength { get; set; } }
    public class Annotation : ChartElement
    {
        public string Name { get; set; }
        public AnnotationAnchorPoint AnchorPoint { get; set; }
        public AnnotationShapePosition ShapePosition { get; set; }
        public AnnotationConnectorStyle ConnectorStyle { get; set; }
        public ShapeKind ShapeKind { get; set; }
        public int ShapeFillet { get; set; }
        public Color BackColor { get; set; }
        public RectangularBorder Border { get; } = new RectangularBorder();
        public RectangleIndents Padding { get; } = new RectangleIndents();
        public bool Visible { get; set; } = true;
        public bool RuntimeMoving { get; set; }
        public bool RuntimeAnchoring { get; set; }
        public bool RuntimeResizing { get; set; }
        public bool RuntimeRotation { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool AutoSize { get; set; } = true;
    }
    public class TextAnnotation : Annotation
    {
        public int Angle { get; set; }
        public DefaultBoolean EnableAntialiasing { get; set; }
        public Shadow Shadow { get; } = new Shadow();
        public TextAnnotation() { }
        public TextAnnotation(string name) { Name = name; }
        public TextAnnotation(string name, string text) { Name = name; Text = text; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public System.Drawing.StringAlignment TextAlignment { get; set; }
    }
    public class ImageAnnotation : Annotation { public Image Image { get; set; } }
    public class AnnotationCollection : List<Annotation>
    {
        public new void AddRange(IEnumerable<Annotation> a) { base.AddRange(a); }
        public void AddRange(Annotation[] a) { base.AddRange(a); }
        public TextAnnotation AddTextAnnotation(string name) { TextAnnotation a = new TextAnnotation(name); Add(a); return a; }
        public TextAnnotation AddTextAnnotation(string name, string text) { TextAnnotation a = new TextAnnotation(name, text); Add(a); return a; }
    }

    // ---------------------------------------------------------------- events

    public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);
    public class CustomDrawAxisLabelEventArgs : EventArgs
    {
        public CustomDrawAxisLabelEventArgs(AxisLabelItemBase item) { Item = item; }
        public AxisLabelItemBase Item { get; private set; }
    }
    public class AxisLabelItemBase
    {
        public string Text { get; set; }
        public object AxisValue { get; set; }
        public double AxisValueInternal { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public AxisBase Axis { get; set; }
    }
    public class AxisLabelItem : AxisLabelItemBase { }
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public SeriesPoint SeriesPoint { get; set; }
        public Series Series { get; set; }
        public string LabelText { get; set; }
        public string SecondLabelText { get; set; }
        public string LegendText { get; set; }
        public Color LegendTextColor { get; set; }
        public bool LegendMarkerVisible { get; set; }
        public DrawOptions SeriesDrawOptions { get; set; }
        public DrawOptions LegendDrawOptions { get; set; }
        public int LabelAngle { get; set; }
    }
    public class DrawOptions { public Color Color { get; set; } public Color ActualColor { get { return Color; } } }
    public class PointDrawOptions : DrawOptions { public Marker Marker { get; } = new Marker(); }
    public class LineDrawOptions : PointDrawOptions { public LineStyle LineStyle { get; } = new LineStyle(); public bool MarkerVisible { get; set; } = true; }
    public class BarDrawOptions : DrawOptions { public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle(); public RectangularBorder Border { get; } = new RectangularBorder(); }
    public class RangeBarDrawOptions : BarDrawOptions { }
    public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
    public class CustomDrawSeriesEventArgs : EventArgs
    {
        public Series Series { get; set; }
        public string LegendText { get; set; }
        public DrawOptions SeriesDrawOptions { get; set; }
        public DrawOptions LegendDrawOptions { get; set; }
        public bool LegendMarkerVisible { get; set; }
    }
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);
    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public CustomDrawCrosshairEventArgs() { CrosshairElementGroups = new List<CrosshairElementGroup>(); }
        public List<CrosshairElementGroup> CrosshairElementGroups { get; private set; }
    }
    public class CrosshairElementGroup
    {
        public CrosshairElementGroup() { CrosshairElements = new List<CrosshairElement>(); HeaderElement = new CrosshairGroupHeaderElement(); }
        public List<CrosshairElement> CrosshairElements { get; private set; }
        public CrosshairGroupHeaderElement HeaderElement { get; private set; }
    }
    public class CrosshairGroupHeaderElement { public string Text { get; set; } public bool Visible { get; set; } = true; }
    public class CrosshairLabelElement { public string Text { get; set; } public bool Visible { get; set; } = true; }
    public class CrosshairElement
    {
        public CrosshairElement(Series series, SeriesPoint point) { Series = series; SeriesPoint = point; LabelElement = new CrosshairLabelElement(); }
        public Series Series { get; private set; }
        public SeriesPoint SeriesPoint { get; private set; }
        public CrosshairLabelElement LabelElement { get; private set; }
        public bool Visible { get; set; } = true;
    }
    public class AxisRangeChangedEventArgs : EventArgs
    {
        public AxisRangeChangedEventArgs(AxisBase axis) { Axis = axis; }
        public AxisBase Axis { get; private set; }
    }
    public delegate void ChartZoomEventHandler(object sender, ChartZoomEventArgs e);
    public class ChartZoomEventArgs : EventArgs { public AxisBase Axis { get; set; } public RangeInfo OldXRange { get; set; } public RangeInfo NewXRange { get; set; } public RangeInfo OldYRange { get; set; } public RangeInfo NewYRange { get; set; } }
    public delegate void ChartScrollEventHandler(object sender, ChartScrollEventArgs e);
    public class ChartScrollEventArgs : EventArgs { public AxisBase Axis { get; set; } public RangeInfo OldXRange { get; set; } public RangeInfo NewXRange { get; set; } public RangeInfo OldYRange { get; set; } public RangeInfo NewYRange { get; set; } }
    public class RangeInfo { public object Min { get; set; } public object Max { get; set; } public double MinInternal { get; set; } public double MaxInternal { get; set; } }
    public class ChartHitInfo { public bool InSeries { get; set; } public bool InSeriesPoint { get; set; } public bool InLegend { get; set; } public bool InAxis { get; set; } public Series Series { get; set; } public SeriesPoint SeriesPoint { get; set; } public object Axis { get; set; } }
    public class CrosshairOptions { public string GroupHeaderPattern { get; set; } public bool ShowArgumentLabels { get; set; } public bool ShowValueLabels { get; set; } public bool ShowArgumentLine { get; set; } public bool ShowValueLine { get; set; } public bool ShowOnlyInFocusedPane { get; set; } public bool ShowGroupHeaders { get; set; } public bool ShowCrosshairLabels { get; set; } }
    public class ToolTipOptions { public bool ShowForSeries { get; set; } public bool ShowForPoints { get; set; } }

    // ---------------------------------------------------------------- control

    /// <summary>
    /// A chart window: its series drawn as plain lines, bars or polar lines over the series'
    /// value and argument ranges, with the titles on top and the series names as a legend.
    /// </summary>
    public class ChartControl : Control, ISupportInitialize
    {
        Diagram diagram;
        public ChartControl()
        {
            Series = new SeriesCollection();
            Titles = new ChartTitleCollection();
            Legend = new Legend();
            Annotations = new AnnotationCollection();
            SeriesTemplate = new SeriesBase();
            CrosshairOptions = new CrosshairOptions();
            ToolTipOptions = new ToolTipOptions();
            BorderOptions = new RectangularBorder();
            FillStyle = new RectangleFillStyle();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }
        public SeriesCollection Series { get; private set; }
        public Series[] SeriesSerializable { get { return Series.ToArray(); } set { Series.Clear(); if (value != null) Series.AddRange(value); } }
        public ChartTitleCollection Titles { get; private set; }
        public Legend Legend { get; private set; }
        public AnnotationCollection Annotations { get; private set; }
        public AnnotationCollection AnnotationRepository { get { return Annotations; } }
        public SeriesBase SeriesTemplate { get; private set; }
        public int SideBySideBarDistanceFixed { get; set; }
        public double SideBySideBarDistance { get; set; }
        /// <summary>The first count colours of the chart's palette (as used for series without a colour).</summary>
        public PaletteEntry[] GetPaletteEntries(int count)
        {
            PaletteEntry[] e = new PaletteEntry[count];
            // Always cycles the same eight fixed colours, with a lightened copy as Color2, and
            // ignores PaletteName and AppearanceName; DevExpress takes the entries from the
            // chart's current palette.
            for (int i = 0; i < count; i++) e[i] = new PaletteEntry(ChartPainter.palette[i % ChartPainter.palette.Length], ControlPaint.Light(ChartPainter.palette[i % ChartPainter.palette.Length]));
            return e;
        }
        public CrosshairOptions CrosshairOptions { get; private set; }
        public ToolTipOptions ToolTipOptions { get; private set; }
        public RectangularBorder BorderOptions { get; private set; }
        public RectangleFillStyle FillStyle { get; private set; }
        public object DataSource { get; set; }
        public string PaletteName { get; set; }
        public string AppearanceName { get; set; }
        public bool CrosshairEnabled2 { get; set; }
        public DefaultBoolean CrosshairEnabled { get; set; }
        public bool ShowToolTips { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public bool RuntimeHitTesting { get; set; }
        public bool CacheToMemory { get; set; }
        /// <summary>Space around the chart, in pixels.</summary>
        public new RectangleIndents Padding { get; } = new RectangleIndents();
        public SeriesSelectionMode SeriesSelectionMode { get; set; }
        public ElementSelectionMode SelectionMode { get; set; }

        /// <summary>The diagram: made on first use from the first series' view (radar or XY).</summary>
        public Diagram Diagram
        {
            get
            {
                if (diagram == null)
                    diagram = Series.Count > 0 && Series[0].View is RadarSeriesViewBase ? (Diagram)new RadarDiagram() : new XYDiagram();
                return diagram;
            }
            set { diagram = value; }
        }

        /// <summary>
        /// Of these events, only CustomDrawSeriesPoint is ever raised, and only for points drawn on
        /// a radar diagram; DevExpress raises its custom-draw, zoom, scroll, range, selection and
        /// data events as the chart draws and is used.
        /// </summary>
        public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomDrawSeriesEventHandler CustomDrawSeries;
        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;
        public event ChartZoomEventHandler Zoom;
        public event ChartScrollEventHandler Scroll;
        public event EventHandler<AxisRangeChangedEventArgs> AxisVisualRangeChanged;
        public event EventHandler<AxisRangeChangedEventArgs> AxisWholeRangeChanged;
        public event EventHandler BoundDataChanged;
        public event EventHandler ObjectSelected;
        public event EventHandler ObjectHotTracked;

        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// Only repaints. DataSource, ArgumentDataMember and ValueDataMembers are never read in
        /// this stub, so no points come from bound data, unlike DevExpress, which rebuilds the
        /// series points from the data source.
        /// </summary>
        public void RefreshData() { Invalidate(); }
        public void ClearCache() { }
        /// <summary>
        /// Both overloads always return an empty ChartHitInfo, with every flag false and no series,
        /// point or axis; DevExpress reports the chart element under the given point.
        /// </summary>
        public ChartHitInfo CalcHitInfo(Point p) { return new ChartHitInfo(); }
        public ChartHitInfo CalcHitInfo(int x, int y) { return new ChartHitInfo(); }
        public void ExportToImage(string path, System.Drawing.Imaging.ImageFormat format)
        {
            using (Bitmap b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(b)) DrawPlain(g, new Rectangle(0, 0, b.Width, b.Height));
                b.Save(path, format);
            }
        }
        public void ExportToImage(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            using (Bitmap b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(b)) DrawPlain(g, new Rectangle(0, 0, b.Width, b.Height));
                b.Save(stream, format);
            }
        }
        /// <summary>
        /// Both do nothing here, while DevExpress opens a print preview or prints the chart.
        /// </summary>
        public void ShowPrintPreview() { }
        public void Print() { }

        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); DrawPlain(e.Graphics, ClientRectangle); }

        /// <summary>Draws the series plainly into the rectangle.</summary>
        public void DrawPlain(Graphics g, Rectangle r) { ChartPainter.Draw(g, r, Series, Titles, Legend, Diagram, BackColor, Font, e => CustomDrawSeriesPoint?.Invoke(this, e)); }
    }

    /// <summary>Plain drawing of a chart's series: lines, bars and ranges on an XY plot, polar lines on a radar diagram, titles on top and the series names as a legend.</summary>
    public static class ChartPainter
    {
        internal static readonly Color[] palette = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.Goldenrod, Color.MediumPurple, Color.Teal, Color.Brown, Color.DeepPink };

        static double Arg(SeriesPoint p, int i) { return p.ArgumentObject is string ? i : p.NumericalArgument; }

        public static void Draw(Graphics g, Rectangle r, SeriesCollection Series, ChartTitleCollection Titles, Legend Legend, Diagram Diagram, Color BackColor, Font font, Action<CustomDrawSeriesPointEventArgs> customDrawPoint = null)
        {
            g.Clear(BackColor.A == 0 ? Color.White : BackColor);
            Font f = font ?? SystemFonts.DefaultFont;
            int top = r.Top + 4;
            foreach (ChartTitle t in Titles)
            {
                if (!t.Visible || string.IsNullOrEmpty(t.Text)) continue;
                g.DrawString(t.Text, t.Font ?? f, Brushes.Black, r.Left + 4, top);
                top += (int)g.MeasureString(t.Text, t.Font ?? f).Height + 2;
            }
            List<Series> visible = Series.Where(s => s.Visible).ToList();
            int legendW = Legend.Visible && visible.Count > 0 ? Math.Min(r.Width / 3, (int)visible.Max(s => g.MeasureString(s.Name ?? "", f).Width) + 24) : 0;
            // a radar has no axis values beside or under it: only the XY plot keeps margins for them
            Rectangle plot = Diagram is RadarDiagram ? new Rectangle(r.Left + 4, top + 4, Math.Max(1, r.Width - 8 - legendW), Math.Max(1, r.Bottom - top - 8))
                : new Rectangle(r.Left + 40, top + 4, Math.Max(1, r.Width - 50 - legendW), Math.Max(1, r.Bottom - top - 30));
            g.DrawRectangle(Pens.Gray, plot);
            for (int i = 0; i < visible.Count; i++)
            {
                Color c = visible[i].View != null && visible[i].View.Color.A != 0 ? visible[i].View.Color : palette[i % palette.Length];
                if (legendW > 0)
                {
                    using (Brush b = new SolidBrush(c)) g.FillRectangle(b, plot.Right + 8, plot.Top + i * 16 + 3, 10, 10);
                    g.DrawString(visible[i].Name ?? "", f, Brushes.Black, plot.Right + 22, plot.Top + i * 16);
                }
            }
            if (Diagram is RadarDiagram) { DrawRadar(g, plot, visible, (RadarDiagram)Diagram, f, customDrawPoint); return; }
            List<double> xs = new List<double>(), ys = new List<double>();
            foreach (Series s in visible)
                for (int i = 0; i < s.Points.Count; i++)
                {
                    xs.Add(Arg(s.Points[i], i));
                    foreach (double v in s.Points[i].Values) if (!double.IsNaN(v) && !double.IsInfinity(v)) ys.Add(v);
                }
            if (xs.Count == 0 || ys.Count == 0) return;
            // The XY range always comes from the visible points alone, with zero kept on the value
            // axis. Axis WholeRange and VisualRange, secondary axes, panes, Rotated, logarithmic
            // scales and stacking are all ignored, so stacked bars are drawn unstacked, unlike in
            // DevExpress.
            double x0 = xs.Min(), x1 = xs.Max(), y0 = Math.Min(0, ys.Min()), y1 = ys.Max();
            if (x1 <= x0) { x0 -= 0.5; x1 = x0 + 1; }
            if (y1 <= y0) y1 = y0 + 1;
            g.DrawString(y1.ToString("G4"), f, Brushes.Black, r.Left, plot.Top);
            g.DrawString(y0.ToString("G4"), f, Brushes.Black, r.Left, plot.Bottom - 12);
            Func<double, float> X = x => (float)(plot.Left + (x - x0) / (x1 - x0) * plot.Width);
            Func<double, float> Y = y => (float)(plot.Bottom - (y - y0) / (y1 - y0) * plot.Height);
            for (int si = 0; si < visible.Count; si++)
            {
                Series s = visible[si];
                Color c = s.View != null && s.View.Color.A != 0 ? s.View.Color : palette[si % palette.Length];
                using (Pen p = new Pen(c, 1.5f))
                using (Brush b = new SolidBrush(c))
                {
                    PointF? last = null;
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        SeriesPoint pt = s.Points[i];
                        if (pt.Values.Length == 0 || double.IsNaN(pt.Values[0])) { last = null; continue; }
                        float x = X(Arg(pt, i));
                        if (s.View != null && s.View.IsRange && pt.Values.Length > 1)
                            g.FillRectangle(b, x - 3, Math.Min(Y(pt.Values[0]), Y(pt.Values[1])), 6, Math.Abs(Y(pt.Values[0]) - Y(pt.Values[1])) + 1);
                        else if (s.View != null && s.View.IsBar)
                            g.FillRectangle(b, x - 3, Math.Min(Y(pt.Values[0]), Y(0)), 6, Math.Abs(Y(pt.Values[0]) - Y(Math.Max(0, y0))) + 1);
                        else
                        {
                            PointF cur = new PointF(x, Y(pt.Values[0]));
                            if (last != null) g.DrawLine(p, last.Value, cur);
                            else g.FillEllipse(b, cur.X - 2, cur.Y - 2, 4, 4);
                            last = cur;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Polar lines: an argument's angle runs from StartAngleInDegrees (0 is at the top) in the diagram's
        /// RotationDirection. Each point is offered to CustomDrawSeriesPoint; its marker and label are drawn over the
        /// lines, the labels beyond their points, and the circle leaves them room.
        /// </summary>
        static void DrawRadar(Graphics g, Rectangle plot, List<Series> visible, RadarDiagram d, Font f, Action<CustomDrawSeriesPointEventArgs> customDrawPoint)
        {
            double max = 0;
            foreach (Series s in visible) foreach (SeriesPoint pt in s.Points) foreach (double v in pt.Values) if (!double.IsNaN(v) && Math.Abs(v) > max) max = Math.Abs(v);
            if (!d.AxisY.WholeRange.Auto && d.AxisY.WholeRange.MaxValueInternal > 0) max = d.AxisY.WholeRange.MaxValueInternal;
            if (max <= 0) max = 1;
            var pts = new List<Tuple<Series, SeriesPoint, CustomDrawSeriesPointEventArgs>>();
            SizeF room = SizeF.Empty;
            for (int si = 0; si < visible.Count; si++)
            {
                Series s = visible[si];
                Color c = s.View != null && s.View.Color.A != 0 ? s.View.Color : palette[si % palette.Length];
                foreach (SeriesPoint pt in s.Points)
                {
                    if (pt.Values.Length == 0 || double.IsNaN(pt.Values[0])) continue;
                    var e = new CustomDrawSeriesPointEventArgs { Series = s, SeriesPoint = pt, LabelText = pt.Values[0].ToString("G4"), SeriesDrawOptions = new LineDrawOptions { Color = c, MarkerVisible = (s.View as RadarLineSeriesView)?.MarkerVisibility == DefaultBoolean.True } };
                    customDrawPoint?.Invoke(e);
                    pts.Add(Tuple.Create(s, pt, e));
                    if (s.LabelsVisibility != DefaultBoolean.True || string.IsNullOrEmpty(e.LabelText)) continue;
                    SizeF sz = g.MeasureString(e.LabelText, s.Label?.Font ?? f);
                    room = new SizeF(Math.Max(room.Width, sz.Width), Math.Max(room.Height, sz.Height));
                }
            }
            float cx = plot.Left + plot.Width / 2f, cy = plot.Top + plot.Height / 2f, rad = Math.Max(10, Math.Min(plot.Width - 2 * room.Width, plot.Height - 2 * room.Height) / 2f - 12);
            g.DrawEllipse(Pens.LightGray, cx - rad, cy - rad, 2 * rad, 2 * rad);
            int dir = d.RotationDirection == RadarDiagramRotationDirection.Counterclockwise ? -1 : 1;
            // Every point with a text argument lands on the start angle, and a numeric argument is
            // taken directly as degrees; DevExpress gives each qualitative argument its own spoke
            // around the diagram.
            Func<SeriesPoint, double> angle = pt => dir * (d.StartAngleInDegrees + (pt.ArgumentObject is string ? 0 : pt.NumericalArgument)) * Math.PI / 180.0;
            Func<SeriesPoint, PointF> at = pt => { float rr = (float)(Math.Abs(pt.Values[0]) / max * rad); return new PointF(cx + rr * (float)Math.Sin(angle(pt)), cy - rr * (float)Math.Cos(angle(pt))); };
            for (int i = 1; i < pts.Count; i++)
                if (pts[i].Item1 == pts[i - 1].Item1)
                    using (Pen p = new Pen(pts[i].Item3.SeriesDrawOptions.Color, 1.5f)) g.DrawLine(p, at(pts[i - 1].Item2), at(pts[i].Item2));
            var placed = new List<RectangleF>();
            foreach (var t in pts)
            {
                PointF cur = at(t.Item2);
                LineDrawOptions o = (LineDrawOptions)t.Item3.SeriesDrawOptions;
                MarkerBase m = (t.Item1.View as RadarLineSeriesView)?.LineMarkerOptions;
                if (m != null && o.MarkerVisible)
                    using (System.Drawing.Drawing2D.GraphicsPath path = m.CalculatePolygon(new DevExpress.Charts.Native.GRealPoint2D(cur.X, cur.Y), false).GetPath())
                    using (Brush b = new SolidBrush(m.Color.A != 0 ? m.Color : o.Color))
                    using (Pen p = new Pen(m.BorderColor.A != 0 ? m.BorderColor : o.Color))
                    {
                        g.FillPath(b, path);
                        if (m.BorderVisible) g.DrawPath(p, path);
                    }
                if (t.Item1.LabelsVisibility != DefaultBoolean.True || string.IsNullOrEmpty(t.Item3.LabelText)) continue;
                Font lf = t.Item1.Label?.Font ?? f;
                SizeF sz = g.MeasureString(t.Item3.LabelText, lf);
                float off = (m != null ? m.Size : 0) / 2f + 4, a = (float)angle(t.Item2);
                RectangleF box = new RectangleF(cur.X + (float)Math.Sin(a) * (off + sz.Width / 2) - sz.Width / 2, cur.Y - (float)Math.Cos(a) * (off + sz.Height / 2) - sz.Height / 2, sz.Width, sz.Height);
                // a label over one drawn before moves away from it (ResolveOverlappingMode)
                for (int n = 0; n < 200 && placed.Any(r => r.IntersectsWith(box)); n++)
                {
                    RectangleF r = placed.First(x => x.IntersectsWith(box));
                    float dx = box.X + box.Width / 2 - r.X - r.Width / 2, dy = box.Y + box.Height / 2 - r.Y - r.Height / 2, l = (float)Math.Sqrt(dx * dx + dy * dy);
                    box.Offset(l < 1 ? 0 : 2 * dx / l, l < 1 ? 2 : 2 * dy / l);
                }
                placed.Add(box);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
                g.DrawString(t.Item3.LabelText, lf, Brushes.Black, box.Location);
            }
        }
    }

    public enum SeriesSelectionMode { Series, Point, Argument }
    public enum ElementSelectionMode { None, Single, Multiple, Extended }
}
