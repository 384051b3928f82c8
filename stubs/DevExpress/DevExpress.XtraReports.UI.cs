// Stand-in for the DevExpress namespace DevExpress.XtraReports.UI (not served by any registry): a report that holds its bands and controls, shows them plainly and exports them, members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum KeepTogether { Default, Yes, No }
    public enum SortingSummaryFunction { None }
    public enum PageBreak { None, BeforeBand, AfterBand, BeforeBandExceptFirstEntry, AfterBandExceptLastEntry }
    public enum HorizontalAnchorStyles { None, Left, Right, Both }
    public enum VerticalAnchorStyles { None, Top, Bottom, Both }
    public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndReportFooter }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);
    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount) { PageIndex = pageIndex; PageCount = pageCount; }
        public int PageIndex { get; private set; }
        public int PageCount { get; private set; }
        public bool Cancel { get; set; }
    }
    public delegate void DrawEventHandler(object sender, DrawEventArgs e);
    public class DrawEventArgs : EventArgs
    {
        public DrawEventArgs(IGraphics g, RectangleF bounds, VisualBrick brick) { UniGraphics = g; Bounds = bounds; Brick = brick; }
        public IGraphics UniGraphics { get; private set; }
        public RectangleF Bounds { get; private set; }
        public VisualBrick Brick { get; private set; }
    }
    /// <summary>Drawing surface handed to OnDraw.</summary>
    public interface IGraphics
    {
        void DrawImage(Image image, RectangleF rect);
        void DrawString(string s, Font font, Brush brush, RectangleF rect);
        void FillRectangle(Brush brush, RectangleF rect);
    }
    public class GdiGraphics : IGraphics
    {
        public GdiGraphics(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; private set; }
        public System.Drawing.Drawing2D.Matrix Transform { get { return Graphics.Transform; } }
        public void DrawImage(Image image, RectangleF rect) { Graphics.DrawImage(image, rect); }
        public void DrawString(string s, Font font, Brush brush, RectangleF rect) { Graphics.DrawString(s, font, brush, rect); }
        public void FillRectangle(Brush brush, RectangleF rect) { Graphics.FillRectangle(brush, rect); }
    }

    public class XRControlCollection : CollectionBase
    {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public XRControl this[int index] { get { return (XRControl)List[index]; } }
        public XRControl this[string name] { get { foreach (XRControl c in List) if (c.Name == name) return c; return null; } }
        public int Add(XRControl c) { c.Parent = owner; return List.Add(c); }
        public void AddRange(XRControl[] controls) { foreach (XRControl c in controls) Add(c); }
        public void Remove(XRControl c) { List.Remove(c); }
        public bool Contains(XRControl c) { return List.Contains(c); }
        public int IndexOf(XRControl c) { return List.IndexOf(c); }
        public void Insert(int index, XRControl c) { c.Parent = owner; List.Insert(index, c); }
    }

    /// <summary>Base of every report element: bounds, look, text and child controls.</summary>
    public class XRControl : Component, ISupportInitialize
    {
        public XRControl()
        {
            Controls = new XRControlCollection(this);
            Visible = true;
            Font = new Font("Arial", 9F);
            ForeColor = Color.Black;
            BackColor = Color.Transparent;
            BorderColor = Color.Black;
            Dpi = 100F;
            TextAlignment = TextAlignment.TopLeft;
        }
        public string Name { get; set; }
        public virtual string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; }
        public XRControl Parent { get; internal set; }
        public XRControlCollection Controls { get; private set; }
        public PointFloat LocationFloat { get; set; }
        public PointFloat LocationF { get { return LocationFloat; } set { LocationFloat = value; } }
        public Point Location { get { return new Point((int)LocationFloat.X, (int)LocationFloat.Y); } set { LocationFloat = new PointFloat(value.X, value.Y); } }
        public virtual SizeF SizeF { get; set; }
        public Size Size { get { return new Size((int)SizeF.Width, (int)SizeF.Height); } set { SizeF = new SizeF(value.Width, value.Height); } }
        public virtual float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public virtual float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public int Width { get { return (int)WidthF; } set { WidthF = value; } }
        public int Height { get { return (int)HeightF; } set { HeightF = value; } }
        public float LeftF { get { return LocationFloat.X; } set { LocationFloat = new PointFloat(value, LocationFloat.Y); } }
        public float TopF { get { return LocationFloat.Y; } set { LocationFloat = new PointFloat(LocationFloat.X, value); } }
        public float RightF { get { return LeftF + WidthF; } }
        public float BottomF { get { return TopF + HeightF; } }
        public int Left { get { return (int)LeftF; } set { LeftF = value; } }
        public int Top { get { return (int)TopF; } set { TopF = value; } }
        public int Right { get { return (int)RightF; } }
        public int Bottom { get { return (int)BottomF; } }
        public RectangleF BoundsF { get { return new RectangleF(LeftF, TopF, WidthF, HeightF); } set { LocationFloat = new PointFloat(value.X, value.Y); SizeF = value.Size; } }
        public Rectangle Bounds { get { return Rectangle.Round(BoundsF); } set { BoundsF = value; } }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool KeepTogether { get; set; }
        public bool WordWrap { get; set; }
        public bool Multiline { get; set; }
        public bool AutoWidth { get; set; }
        public float Dpi { get; set; }
        public string Bookmark { get; set; }
        public XRControl BookmarkParent { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        public string StyleName { get; set; }
        public string TextFormatString { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public bool ProcessDuplicatesMode { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();

        public event PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        public event PrintOnPageEventHandler PrintOnPage;
        public event DrawEventHandler Draw;
        public event PreviewMouseEventHandler PreviewClick;
        public event PreviewMouseEventHandler PreviewDoubleClick;
        public event PreviewMouseEventHandler PreviewMouseMove;

        /// <summary>The report the control is on (walking up its parents).</summary>
        public XtraReport Report
        {
            get
            {
                XRControl c = this;
                while (c != null && !(c is XtraReport)) c = c.Parent;
                return c as XtraReport;
            }
        }
        public XtraReport RootReport { get { XtraReport r = Report; while (r != null && r.Parent != null && r.Parent.Report != null) r = r.Parent.Report; return r; } }
        public Band Band { get { XRControl c = Parent; while (c != null && !(c is Band)) c = c.Parent; return c as Band; } }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        /// <summary>
        /// BringToFront and SendToBack do nothing in this stub, so the order of Controls is left as
        /// it is. In DevExpress they move the control to the end or the start of its parent's
        /// Controls, which changes which control is drawn on top.
        /// </summary>
        public void BringToFront() { }
        public void SendToBack() { }

        protected virtual VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new TextBrick(this); }
        protected virtual void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            // Only a binding on the Text property is applied, and it takes the value from the
            // first data row. DevExpress applies bindings to any bound property and prints the
            // detail band once for each row of the data source. Here each band is built once.
            XRBinding b = DataBindings["Text"];
            if (b != null) Text = b.Evaluate(Report?.DataSource);
            brick.Text = Text;
            brick.Rect = BoundsF;
            brick.BackColor = BackColor;
            brick.BorderColor = BorderColor;
            brick.Sides = Borders;
        }
        protected virtual void OnDraw(DrawEventArgs e) { Draw?.Invoke(this, e); }
        /// <summary>Draws the control into a viewer: OnDraw with the viewer's graphics.</summary>
        internal void RaiseDraw(DrawEventArgs e) { OnDraw(e); }
        protected virtual void OnBeforePrint(PrintEventArgs e) { BeforePrint?.Invoke(this, e); }

        /// <summary>Makes the control's brick (children's bricks inside), calling BeforePrint first; null when it stays hidden.</summary>
        internal virtual Brick Build(PrintingSystemBase ps)
        {
            PrintEventArgs e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel || !Visible) return null;
            List<VisualBrick> children = new List<VisualBrick>();
            foreach (XRControl c in OrderedControls())
            {
                Brick b = c.Build(ps);
                if (b != null) children.Add(b as VisualBrick ?? new VisualBrick { Text = b.Text });
            }
            VisualBrick brick = CreateBrick(children.ToArray());
            PutStateToBrick(brick, ps);
            foreach (VisualBrick ch in children) if (!brick.InnerBricks.Contains(ch)) brick.InnerBricks.Add(ch);
            AfterPrint?.Invoke(this, EventArgs.Empty);
            return brick;
        }

        /// <summary>Children in reading order: top to bottom, then left to right.</summary>
        internal IEnumerable<XRControl> OrderedControls()
        {
            return Controls.Cast<XRControl>().Select((c, i) => new { c, i }).OrderBy(x => Math.Round(x.c.TopF)).ThenBy(x => x.c.LeftF).ThenBy(x => x.i).Select(x => x.c);
        }

        internal void RaisePrintOnPage(int page, int count)
        {
            PrintOnPage?.Invoke(this, new PrintOnPageEventArgs(page, count));
            foreach (XRControl c in Controls) c.RaisePrintOnPage(page, count);
        }

        /// <summary>Each control printed among the bricks hears PrintOnPage with the page it stands on; one whose handler cancels it is left off.</summary>
        internal static void RaisePrintOnPage(List<Brick> bricks, int page, int count)
        {
            for (int i = 0; i < bricks.Count; i++)
            {
                XRControl c = bricks[i].Tag as XRControl;
                PrintOnPageEventArgs e = new PrintOnPageEventArgs(page, count);
                if (c != null) c.PrintOnPage?.Invoke(c, e);
                if (e.Cancel) { bricks.RemoveAt(i--); continue; }
                RaisePrintOnPage(bricks[i].InnerBricks, page, count);
            }
        }
    }

    /// <summary>Which of the control's own style values win over the report style.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
    }

    /// <summary>A property of a control filled from a data member of a data source when the report is built.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) { PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; }
        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string FormatString { get; set; }

        /// <summary>The member's value in the first row of the source (a DataSet's first table, a DataTable or a list).</summary>
        public string Evaluate(object reportDataSource)
        {
            object src = DataSource ?? reportDataSource;
            object v = null;
            if (src is System.Data.DataSet && ((System.Data.DataSet)src).Tables.Count > 0) src = ((System.Data.DataSet)src).Tables[0];
            if (src is System.Data.DataTable)
            {
                System.Data.DataTable t = (System.Data.DataTable)src;
                if (t.Rows.Count > 0 && t.Columns.Contains(DataMember)) v = t.Rows[0][DataMember];
            }
            else if (src is IEnumerable)
            {
                foreach (object o in (IEnumerable)src)
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(o)[DataMember];
                    if (pd != null) v = pd.GetValue(o);
                    break;
                }
            }
            if (v == null || v is DBNull) return "";
            return string.IsNullOrEmpty(FormatString) ? Convert.ToString(v) : string.Format(FormatString, v);
        }
    }
    public class XRBindingCollection : CollectionBase
    {
        public XRBinding this[int index] { get { return (XRBinding)List[index]; } }
        public XRBinding this[string propertyName] { get { foreach (XRBinding b in List) if (b.PropertyName == propertyName) return b; return null; } }
        public int Add(XRBinding b) { return List.Add(b); }
        public XRBinding Add(string propertyName, object dataSource, string dataMember) { XRBinding b = new XRBinding(propertyName, dataSource, dataMember); List.Add(b); return b; }
        public XRBinding Add(string propertyName, object dataSource, string dataMember, string formatString) { XRBinding b = Add(propertyName, dataSource, dataMember); b.FormatString = formatString; return b; }
    }

    public delegate void PreviewMouseEventHandler(object sender, PreviewMouseEventArgs e);
    public class PreviewMouseEventArgs : EventArgs
    {
        public VisualBrick Brick { get; set; }
        public MouseButtons MouseButton { get; set; }
        public DevExpress.XtraPrinting.Control.PrintControl PreviewControl { get; set; }
    }

    public class XRLabel : XRControl
    {
        public XRLabel() { SizeF = new SizeF(100F, 23F); }
        public string Summary { get; set; }
        public string FormatString { get; set; }
        public float Angle { get; set; }
    }

    public class XRRichText : XRLabel
    {
        public string Rtf { get; set; }
        public string Html { get; set; }
    }

    public class XRCheckBox : XRLabel
    {
        public bool Checked { get; set; }
        public CheckState CheckState { get; set; }
    }

    public class XRPageInfo : XRLabel
    {
        public XRPageInfo() { StartPageNumber = 1; }
        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }
        public int StartPageNumber { get; set; }
        public bool RunningBand { get; set; }
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new PageInfoTextBrick { Tag = this, PageInfo = PageInfo, Format = Format, StartPageNumber = StartPageNumber }; }
    }

    public class XRLine : XRControl
    {
        public float LineWidth { get; set; }
        public LineDirection LineDirection { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
        /// <summary>
        /// A line builds no brick here, so it never shows on a page, in the preview or in an
        /// export. In DevExpress an XRLine prints as a drawn line.
        /// </summary>
        internal override Brick Build(PrintingSystemBase ps) { return null; }
    }
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    public class XRPageBreak : XRControl
    {
        internal override Brick Build(PrintingSystemBase ps) { return new PageBreakBrick(); }
    }
    /// <summary>Marks where a page break control stands among the bricks.</summary>
    public class PageBreakBrick : VisualBrick { }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public string ImageUrl { get; set; }
        public DevExpress.XtraPrinting.ImageSizeMode Sizing { get; set; }
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new ImageBrick { Image = Image, Tag = this }; }
    }

    public class XRPanel : XRControl
    {
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new VisualBrick(this); }
    }

    public class XRTableCellCollection : CollectionBase
    {
        readonly XRTableRow owner;
        public XRTableCellCollection(XRTableRow owner) { this.owner = owner; }
        public XRTableCell this[int index] { get { return (XRTableCell)List[index]; } }
        public int Add(XRTableCell c) { c.Parent = owner; owner.Controls.Add(c); return List.Add(c); }
        public void AddRange(XRTableCell[] cells) { foreach (XRTableCell c in cells) Add(c); }
        public void Insert(int index, XRTableCell c) { c.Parent = owner; owner.Controls.Add(c); List.Insert(index, c); }
        public void Remove(XRTableCell c) { owner.Controls.Remove(c); List.Remove(c); }
        public int IndexOf(XRTableCell c) { return List.IndexOf(c); }
        public XRTableCell FirstCell { get { return Count > 0 ? this[0] : null; } }
        public XRTableCell LastCell { get { return Count > 0 ? this[Count - 1] : null; } }
    }

    public class XRTableRowCollection : CollectionBase
    {
        readonly XRTable owner;
        public XRTableRowCollection(XRTable owner) { this.owner = owner; }
        public XRTableRow this[int index] { get { return (XRTableRow)List[index]; } }
        public int Add(XRTableRow r) { r.Parent = owner; owner.Controls.Add(r); return List.Add(r); }
        public void AddRange(XRTableRow[] rows) { foreach (XRTableRow r in rows) Add(r); }
        public void Insert(int index, XRTableRow r) { r.Parent = owner; owner.Controls.Add(r); List.Insert(index, r); }
        public void Remove(XRTableRow r) { owner.Controls.Remove(r); List.Remove(r); }
        public int IndexOf(XRTableRow r) { return List.IndexOf(r); }
        public XRTableRow FirstRow { get { return Count > 0 ? this[0] : null; } }
        public XRTableRow LastRow { get { return Count > 0 ? this[Count - 1] : null; } }
    }

    public class XRTable : XRControl
    {
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; private set; }
        public void BeginInit(bool suspend) { }
        /// <summary>
        /// AdjustSize is empty here, so nothing is resized. The table's height still follows its
        /// rows through the HeightF override.
        /// </summary>
        public void AdjustSize() { }
        public XRTableRow InsertRowBelow(XRTableRow row) { XRTableRow r = new XRTableRow(); Rows.Insert(Rows.IndexOf(row) + 1, r); return r; }
        public XRTableRow InsertRowAbove(XRTableRow row) { XRTableRow r = new XRTableRow(); Rows.Insert(Rows.IndexOf(row), r); return r; }
        public void DeleteRow(XRTableRow row) { Rows.Remove(row); }
        public override float HeightF
        {
            get { float h = 0; foreach (XRTableRow r in Rows) h += r.HeightF; return Rows.Count > 0 ? h : base.HeightF; }
            set { base.HeightF = value; }
        }
        internal override Brick Build(PrintingSystemBase ps)
        {
            PrintEventArgs e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel || !Visible) return null;
            VisualBrick brick = CreateBrick(new VisualBrick[0]);
            PutStateToBrick(brick, ps);
            brick.Text = null;
            foreach (XRTableRow r in Rows)
            {
                Brick b = r.Build(ps);
                if (b != null) brick.InnerBricks.Add(b);
            }
            return brick;
        }
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new VisualBrick(this); }
    }

    public class XRTableRow : XRControl, IEnumerable
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public IEnumerator GetEnumerator() { return Cells.GetEnumerator(); }
        public XRTableCellCollection Cells { get; private set; }
        public double Weight { get; set; }
        public XRTable Table { get { return Parent as XRTable; } }
        public int Index { get { return Table == null ? -1 : Table.Rows.IndexOf(this); } }
        public XRTableCell InsertCell(XRTableCell after) { XRTableCell c = new XRTableCell(); Cells.Insert(Cells.IndexOf(after) + 1, c); return c; }
        public void DeleteCell(XRTableCell c) { Cells.Remove(c); }
        internal override Brick Build(PrintingSystemBase ps)
        {
            PrintEventArgs e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel || !Visible) return null;
            VisualBrick brick = new VisualBrick(this) { IsTableRow = true, Rect = BoundsF };
            foreach (XRTableCell c in Cells)
            {
                Brick b = c.Build(ps);
                brick.InnerBricks.Add(b ?? new TextBrick { Text = "" });
            }
            return brick;
        }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; }
        public int RowSpan { get; set; }
        public XRTableRow Row { get { return Parent as XRTableRow; } }
        public int Index { get { return Row == null ? -1 : Row.Cells.IndexOf(this); } }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
        public string ReportSourceUrl { get; set; }
        public bool GenerateOwnPages { get; set; }
        internal override Brick Build(PrintingSystemBase ps)
        {
            PrintEventArgs e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel || !Visible || ReportSource == null) return null;
            ReportSource.Parent = this;
            CompositeBrick b = new CompositeBrick();
            foreach (Brick x in ReportSource.BuildBricks(ps)) b.InnerBricks.Add(x);
            return b as Brick;
        }
    }

    /// <summary>A chart on a report: the chart's series drawn into a picture, its title and series names as text.</summary>
    public class XRChart : XRControl
    {
        DevExpress.XtraCharts.Diagram diagram;
        public XRChart()
        {
            Series = new DevExpress.XtraCharts.SeriesCollection();
            Titles = new DevExpress.XtraCharts.ChartTitleCollection();
            Legend = new DevExpress.XtraCharts.Legend();
            SeriesTemplate = new DevExpress.XtraCharts.SeriesBase();
        }
        public DevExpress.XtraCharts.SeriesCollection Series { get; private set; }
        public DevExpress.XtraCharts.ChartTitleCollection Titles { get; private set; }
        public DevExpress.XtraCharts.Legend Legend { get; private set; }
        public DevExpress.XtraCharts.SeriesBase SeriesTemplate { get; private set; }
        /// <summary>The diagram: made on first use from the first series' view (radar or XY).</summary>
        public DevExpress.XtraCharts.Diagram Diagram
        {
            get
            {
                if (diagram == null)
                    diagram = Series.Count > 0 && Series[0].View is DevExpress.XtraCharts.RadarSeriesViewBase ? (DevExpress.XtraCharts.Diagram)new DevExpress.XtraCharts.RadarDiagram() : new DevExpress.XtraCharts.XYDiagram();
                return diagram;
            }
            set { diagram = value; }
        }
        public DevExpress.XtraCharts.PaletteName PaletteName { get; set; }
        public string AppearanceName { get; set; }
        public DevExpress.Utils.DefaultBoolean CrosshairEnabled { get; set; }
        public object DataSource { get; set; }
        public DevExpress.XtraCharts.ChartImageType ImageType { get; set; }
        public event DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;
        public event DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event DevExpress.XtraCharts.CustomDrawSeriesEventHandler CustomDrawSeries;
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            ImageBrick b = new ImageBrick { Tag = this };
            int w = Math.Max(1, (int)WidthF), h = Math.Max(1, (int)HeightF);
            try
            {
                Bitmap bmp = new Bitmap(w, h);
                using (Graphics g = Graphics.FromImage(bmp)) DevExpress.XtraCharts.ChartPainter.Draw(g, new Rectangle(0, 0, w, h), Series, Titles, Legend, Diagram, BackColor, Font);
                b.Image = bmp;
            }
            catch (Exception) { }
            foreach (DevExpress.XtraCharts.ChartTitle t in Titles) b.InnerBricks.Add(new TextBrick { Text = t.Text });
            foreach (DevExpress.XtraCharts.Series s in Series) if (!string.IsNullOrEmpty(s.Name)) b.InnerBricks.Add(new TextBrick { Text = s.Name });
            return b;
        }
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps) { brick.Rect = BoundsF; }
    }

    public class XRBarCode : XRLabel
    {
        public DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase Symbology { get; set; }
        public bool ShowText { get; set; }
        public bool AutoModule { get; set; }
        public float Module { get; set; }
        public DevExpress.XtraPrinting.BarCode.BarCodeOrientation BarCodeOrientation { get; set; }
    }

    public class XRControlStyle
    {
        public string Name { get; set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }
    public class XRControlStyleSheet : List<XRControlStyle> { }

    // ---------------------------------------------------------------- bands

    public class Band : XRControl
    {
        public PageBreak PageBreak { get; set; }
        public bool KeepTogetherWithDetailReports { get; set; }
        public override float WidthF { get { return Report != null ? Report.PageWidth : base.WidthF; } set { base.WidthF = value; } }
        internal virtual int Order { get { return 50; } }
    }
    public class TopMarginBand : Band { internal override int Order { get { return 0; } } }
    public class ReportHeaderBand : Band { internal override int Order { get { return 10; } } }
    public class PageHeaderBand : Band { public PrintOnPages PrintOn { get; set; } internal override int Order { get { return 20; } } }
    public class GroupHeaderBand : Band
    {
        public int Level { get; set; }
        public bool RepeatEveryPage { get; set; }
        internal override int Order { get { return 30; } }
    }
    public class DetailBand : Band
    {
        public bool KeepTogetherWithDetailReports2 { get; set; }
        internal override int Order { get { return 40; } }
    }
    public class DetailReportBand : Band
    {
        public DetailReportBand() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; private set; }
        public int Level { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        internal override int Order { get { return 45; } }
    }
    public class GroupFooterBand : Band { public int Level { get; set; } internal override int Order { get { return 60; } } }
    public class ReportFooterBand : Band { internal override int Order { get { return 70; } } }
    public class PageFooterBand : Band { public PrintOnPages PrintOn { get; set; } internal override int Order { get { return 80; } } }
    public class BottomMarginBand : Band { internal override int Order { get { return 90; } } }

    public class BandCollection : CollectionBase
    {
        readonly XRControl owner;
        public BandCollection(XRControl owner) { this.owner = owner; }
        public Band this[int index] { get { return (Band)List[index]; } }
        public Band this[string name] { get { foreach (Band b in List) if (b.Name == name) return b; return null; } }
        public Band this[BandKind kind] { get { foreach (Band b in List) if (KindOf(b) == kind) return b; return null; } }
        public int Add(Band b) { b.Parent = owner; return List.Add(b); }
        public void AddRange(Band[] bands) { foreach (Band b in bands) Add(b); }
        public void Remove(Band b) { List.Remove(b); }
        public bool Contains(Band b) { return List.Contains(b); }
        public T GetBandByType<T>() where T : Band { foreach (Band b in List) if (b is T) return (T)b; return null; }
        public Band GetBandByType(Type t) { foreach (Band b in List) if (t.IsInstanceOfType(b)) return b; return null; }
        static BandKind KindOf(Band b)
        {
            if (b is DetailBand) return BandKind.Detail;
            if (b is PageHeaderBand) return BandKind.PageHeader;
            if (b is PageFooterBand) return BandKind.PageFooter;
            if (b is ReportHeaderBand) return BandKind.ReportHeader;
            if (b is ReportFooterBand) return BandKind.ReportFooter;
            if (b is TopMarginBand) return BandKind.TopMargin;
            if (b is BottomMarginBand) return BandKind.BottomMargin;
            if (b is GroupHeaderBand) return BandKind.GroupHeader;
            if (b is GroupFooterBand) return BandKind.GroupFooter;
            return BandKind.DetailReport;
        }
    }
    public enum BandKind { TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin, SubBand }

    // ---------------------------------------------------------------- report

    /// <summary>
    /// A report: its bands and their controls. CreateDocument lays them out into pages (reading order,
    /// a page per page break; page header and footer on each page), the preview lists the pages'
    /// text, and the export methods write the pages out.
    /// </summary>
    public class XtraReport : Band, IComponent
    {
        PrintingSystem ps;
        bool built;

        public XtraReport()
        {
            Bands = new BandCollection(this);
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            Margins = new System.Drawing.Printing.Margins(100, 100, 100, 100);
            Watermark = new DevExpress.XtraPrinting.Drawing.Watermark();
            StyleSheet = new XRControlStyleSheet();
            ReportUnit = ReportUnit.HundredthsOfAnInch;
        }
        public BandCollection Bands { get; private set; }
        public DevExpress.Drawing.Printing.DXPaperKind PaperKind { get; set; }
        public System.Drawing.Printing.Margins Margins { get; set; }
        public bool Landscape { get; set; }
        /// <summary>
        /// The page size is fixed to A4 in hundredths of an inch (827 by 1169), and the two sides
        /// swap when Landscape is set. PaperKind, ReportUnit and Margins are ignored, and the
        /// setters drop their value. In DevExpress the size follows the paper kind and unit, and it
        /// can be set for a custom paper kind.
        /// </summary>
        public int PageWidth { get { return Landscape ? 1169 : 827; } set { } }
        public int PageHeight { get { return Landscape ? 827 : 1169; } set { } }
        public float PageWidthF { get { return PageWidth; } }
        public float PageHeightF { get { return PageHeight; } }
        public string DisplayName { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; private set; }
        public XRControlStyleSheet StyleSheet { get; private set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public bool ShowPrintMarginsWarning { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public bool ShowPreviewMarginLines { get; set; }
        public string Version { get; set; }
        public bool RequestParameters { get; set; }
        public bool VerticalContentSplitting { get; set; }
        public DevExpress.XtraPrinting.ExportOptions ExportOptions { get { return PrintingSystem.ExportOptions; } }

        public PrintingSystem PrintingSystem { get { if (ps == null) ps = new PrintingSystem(); return ps; } }
        public PageList Pages { get { return PrintingSystem.Pages; } }

        /// <summary>Batch of changes to the report's layout; the plain report lays itself out when built, so nothing is held back.</summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }

        /// <summary>All bricks of the report in band order (margins and page bands left out: those go on each page).</summary>
        internal List<Brick> BuildBricks(PrintingSystemBase ps)
        {
            List<Brick> list = new List<Brick>();
            foreach (Band b in Bands.Cast<Band>().OrderBy(x => x.Order))
            {
                // The top and bottom margin bands are never printed in this stub, and PrintOn on
                // the page bands is not honoured. DevExpress prints the margin bands on every
                // page.
                if (b is PageHeaderBand || b is PageFooterBand || b is TopMarginBand || b is BottomMarginBand) continue;
                if (b.PageBreak == PageBreak.BeforeBand) list.Add(new PageBreakBrick());
                Brick br = b.Build(ps);
                if (br != null)
                    foreach (Brick x in br.InnerBricks) list.Add(x);
                if (b is DetailReportBand)
                    foreach (Band sub in ((DetailReportBand)b).Bands.Cast<Band>().OrderBy(x => x.Order))
                    {
                        Brick sb = sub.Build(ps);
                        if (sb != null) list.AddRange(sb.InnerBricks);
                    }
                if (b.PageBreak == PageBreak.AfterBand) list.Add(new PageBreakBrick());
            }
            return list;
        }

        /// <summary>Builds the pages from the bands and controls.</summary>
        public void CreateDocument() { CreateDocument(false); }
        public void CreateDocument(bool buildPagesInBackground)
        {
            PrintingSystem p = PrintingSystem;
            p.Pages.Clear();
            p.Document.BookmarkNodes.Clear();
            List<Brick> all = BuildBricks(p);
            Page cur = null;
            Action newPage = () => { cur = new Page { Index = p.Pages.Count }; p.Pages.Add(cur); };
            newPage();
            // A new page starts only at a page-break brick. Content is never split by page height,
            // so one page can hold any amount. DevExpress starts a new page when a band no longer
            // fits.
            foreach (Brick b in all)
            {
                if (b is PageBreakBrick) { if (cur.InnerBricks.Count > 0) newPage(); continue; }
                cur.InnerBricks.Add(b);
            }
            Band header = Bands.GetBandByType<PageHeaderBand>();
            Band footer = Bands.GetBandByType<PageFooterBand>();
            int count = p.Pages.Count;
            for (int i = 0; i < count; i++)
            {
                RaisePrintOnPage(p.Pages[i].InnerBricks, i, count);
                if (header != null) { header.RaisePrintOnPage(i, count); Brick h = header.Build(p); if (h != null) p.Pages[i].InnerBricks.InsertRange(0, h.InnerBricks); }
                if (footer != null)
                {
                    footer.RaisePrintOnPage(i, count);
                    Brick f = footer.Build(p);
                    if (f != null)
                    {
                        // The footer stands on the page as one brick; its page numbers read the page they are on.
                        foreach (Brick x in f.InnerBricks)
                        {
                            PageInfoTextBrick pi = x as PageInfoTextBrick;
                            if (pi != null) { pi.Pages = p.Pages; pi.Page = p.Pages[i]; }
                        }
                        p.Pages[i].InnerBricks.Add(new CompositeBrick(f.InnerBricks));
                    }
                }
            }
            AddBookmarks(p);
            built = true;
        }

        void AddBookmarks(PrintingSystemBase p)
        {
            Dictionary<XRControl, BookmarkNode> nodes = new Dictionary<XRControl, BookmarkNode>();
            foreach (Page page in p.Pages)
                foreach (Brick b in Flatten(page.InnerBricks))
                {
                    XRControl c = b.Tag as XRControl;
                    if (c == null || string.IsNullOrEmpty(c.Bookmark) || nodes.ContainsKey(c)) continue;
                    BookmarkNode n = new BookmarkNode(c.Bookmark) { Brick = b, Page = page };
                    nodes[c] = n;
                    BookmarkNode parent;
                    if (c.BookmarkParent != null && nodes.TryGetValue(c.BookmarkParent, out parent)) parent.Nodes.Add(n);
                    else p.Document.BookmarkNodes.Add(n);
                }
        }

        static IEnumerable<Brick> Flatten(IEnumerable<Brick> bricks)
        {
            foreach (Brick b in bricks)
            {
                yield return b;
                foreach (Brick c in Flatten(b.InnerBricks)) yield return c;
            }
        }

        void EnsureBuilt() { if (!built) CreateDocument(); }

        public void ExportToPdf(string path) { EnsureBuilt(); PrintingSystem.ExportToPdf(path); }
        public void ExportToPdf(string path, PdfExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToPdf(path, options); }
        public void ExportToPdf(Stream stream) { EnsureBuilt(); PrintingSystem.ExportToPdf(stream); }
        public void ExportToPdf(Stream stream, PdfExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToPdf(stream, options); }
        public void ExportToXlsx(string path) { EnsureBuilt(); PrintingSystem.ExportToXlsx(path); }
        public void ExportToXlsx(string path, XlsxExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToXlsx(path, options); }
        public void ExportToXlsx(Stream stream) { EnsureBuilt(); PrintingSystem.ExportToXlsx(stream); }
        public void ExportToXls(string path) { EnsureBuilt(); PrintingSystem.ExportToXls(path); }
        public void ExportToHtml(string path) { EnsureBuilt(); PrintingSystem.ExportToHtml(path); }
        public void ExportToHtml(string path, HtmlExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToHtml(path, options); }
        public void ExportToHtml(Stream stream) { EnsureBuilt(); PrintingSystem.ExportToHtml(stream); }
        public void ExportToText(string path) { EnsureBuilt(); PrintingSystem.ExportToText(path); }
        public void ExportToText(string path, TextExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToText(path, options); }
        public void ExportToText(Stream stream) { EnsureBuilt(); PrintingSystem.ExportToText(stream); }
        public void ExportToCsv(string path) { EnsureBuilt(); PrintingSystem.ExportToCsv(path); }
        public void ExportToCsv(string path, CsvExportOptions options) { EnsureBuilt(); PrintingSystem.ExportToCsv(path, options); }

        /// <summary>The built pages' text in a plain window.</summary>
        public void ShowPreview() { new ReportPrintTool(this).ShowPreview(); }
        public void ShowPreviewDialog() { new ReportPrintTool(this).ShowPreviewDialog(); }
        public void ShowRibbonPreview() { ShowPreview(); }
        public void ShowRibbonPreviewDialog() { ShowPreviewDialog(); }
        /// <summary>
        /// The Print overloads only build the document, and nothing goes to a printer; printerName
        /// is ignored. In DevExpress they send the document to the default or named printer.
        /// </summary>
        public void Print() { EnsureBuilt(); }
        public void Print(string printerName) { EnsureBuilt(); }
        /// <summary>
        /// No dialog is shown here and the result is always Cancel. DevExpress shows the print
        /// dialog and returns the user's choice.
        /// </summary>
        public DialogResult PrintDialog() { EnsureBuilt(); return DialogResult.Cancel; }
        /// <summary>
        /// The layout save and load methods are empty here, so no file is written or read.
        /// </summary>
        public void SaveLayout(string path) { }
        public void SaveLayoutToXml(string path) { }
        public void LoadLayout(string path) { }
        public void LoadLayoutFromXml(string path) { }
        /// <summary>
        /// FromFile ignores both arguments and returns a new empty report. In DevExpress it loads
        /// the report definition stored in the file.
        /// </summary>
        public static XtraReport FromFile(string path, bool loadState) { return new XtraReport(); }
        /// <summary>
        /// ModifyDocument never calls the callback in this stub.
        /// </summary>
        public void ModifyDocument(Action<object> callback) { }
    }

    /// <summary>Shows a report's pages in a plain window: one text line per label, table rows as tab-separated cells.</summary>
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport report) { Report = report; }
        public XtraReport Report { get; private set; }
        public PrintingSystem PrintingSystem { get { return Report.PrintingSystem; } }
        public DevExpress.XtraPrinting.Preview.PrintPreviewFormEx PreviewForm { get { return form ?? (form = new DevExpress.XtraPrinting.Preview.PrintPreviewFormEx(Report.PrintingSystem)); } }
        public DevExpress.XtraPrinting.Preview.PrintPreviewFormEx PreviewRibbonForm { get { return PreviewForm; } }
        DevExpress.XtraPrinting.Preview.PrintPreviewFormEx form;

        void Build() { if (Report.Pages.Count == 0) Report.CreateDocument(); }
        public void ShowPreview() { Build(); PreviewForm.Show(); }
        public void ShowPreview(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { ShowPreview(); }
        public void ShowPreviewDialog() { Build(); PreviewForm.ShowDialog(); }
        public void ShowPreviewDialog(IWin32Window owner) { Build(); PreviewForm.ShowDialog(owner); }
        public void ShowRibbonPreview() { ShowPreview(); }
        public void ShowRibbonPreviewDialog() { ShowPreviewDialog(); }
        public void Print() { Build(); }
        public void Print(string printerName) { Build(); }
        /// <summary>
        /// No dialog is shown and the result is always false. DevExpress shows the print dialog and
        /// returns the user's choice, or null.
        /// </summary>
        public bool? PrintDialog() { Build(); return false; }
        public void Dispose() { form?.Dispose(); }
    }

    public class XRSubreportBase : XRSubreport { }
}
