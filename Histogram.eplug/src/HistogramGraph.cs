/*
 * Draws per-channel histograms of float measurement values in a ZedGraph control, with a bar
 * series on the Y axis and a cumulative-percentage line on the Y2 axis for each channel. The curve
 * list holds all cumulative lines first and all bars after them, so channel i pairs CurveList[i]
 * with CurveList[channels + i]. Counts[i] holds that channel's category counts, with an underflow
 * slot first and an overflow slot last. CreateHistograms builds the graphs, reads the archive rows
 * once to find ranges for auto-ranged graphs, calls InitCategories, then reads the rows again to
 * fill categories through AddToCat. RefreshData rebuilds both point lists from Counts and updates
 * the summary box, running on the UI thread through CallDelegate.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZedGraph;

namespace Histogram
{
    public class HistogramGraph : ZedGraphControl
    {
        #region class HistogramPPList
        /// <summary>
        /// Point list for one channel's bars: X holds bar centres and Y raw counts, and the indexer
        /// turns a count into a percentage of CntAll when Percent is set. Typ records the histogram
        /// type the list was built for, which the point-value tooltip uses to label the outer bars.
        /// </summary>
        public class HistogramPPList : IPointList, ICloneable
        {
            public float[] X;
            public int[] Y;
            /// <summary>
            /// Denominator for the plotted percentages; which slots it sums depends on the type
            /// (see the constructor).
            /// </summary>
            public int CntAll;
            /// <summary>
            /// Width of one category in data units, used by the tooltip to turn a bar centre back
            /// into its value range.
            /// </summary>
            public float BarWidth;
            public byte Typ = 1;
            public bool Percent = true;

            public HistogramPPList()
            {
            }

            /// <summary>
            /// Builds bar points from a Counts row of length categories + 2, where slot 0 counts
            /// values below min and the last slot counts values above max. Type 1 keeps both outer
            /// slots as extra bars, while the other types drop them from the bars. Example with
            /// Counts {2,3,5,1}, min 0, max 10 and type 1: BarWidth is 10 / 2 = 5, X becomes -2.5,
            /// 2.5, 7.5, 12.5 and Y becomes 2, 3, 5, 1, with CntAll 11.
            /// </summary>
            public HistogramPPList(int[] Counts, byte Type, float min, float max)
            {
                // A null or empty row leaves X and Y null, so Count reports 0 and the curve draws
                // nothing.
                if (Counts == null || Counts.Length == 0)
                    return;

                this.Typ = Type;
                int cc = Counts.Length;
                this.CntAll = 0;

                // Only the local copy is clamped, because Typ already holds the value passed in.
                // Any value above 2 then follows the same paths as 2.
                if (Type > 2)
                    Type = 2;
                // Types 1 and 2 base percentages on every value, including underflow and overflow.
                // Type 0 counts only the interior categories, so its percentages are shares of
                // in-range values. With {2,3,5,1}, type 0 gives CntAll 8 and the other types give
                // 11.
                if (Type > 0)
                {
                    for (int i = 0; i < cc; i++)
                        this.CntAll += Counts[i];
                }
                else
                {
                    for (int i = 1; i < cc - 1; i++)
                        this.CntAll += Counts[i];
                }

                // The divisor leaves out the two outer slots, so this equals the category width
                // that AddToCat uses.
                BarWidth = (max - min) / (cc - 2);
                // Shifting min by half a width makes min + i * BarWidth land on the centre of
                // category i, with slot 0 centred one bar left of the range start.
                min -= 0.5f * BarWidth;
                if (Type == 1) // normal
                {
                    Y = new int[cc];
                    X = new float[cc];
                    for (int i = 0; i < cc; i++)
                    {
                        X[i] = min + i * BarWidth;
                        Y[i] = Counts[i];
                    }
                }
                else
                {
                    // Interior categories 1..N are copied down to indices 0..N-1, so the outer
                    // slots get no bar.
                    cc--;
                    Y = new int[cc];
                    X = new float[cc];
                    for (int i = 1; i < cc; i++)
                    {
                        X[i - 1] = min + i * BarWidth;
                        Y[i - 1] = Counts[i];
                    }
                }
            }
            #region IPointList Members
            /// <summary>
            /// Builds a new pair on every read. For example, Y 3 with CntAll 12 plots as 25 when
            /// Percent is set, or as 3 when it is not.
            /// </summary>
            public PointPair this[int index] { get => new(X[index], Percent ? (float)Y[index] / CntAll * 100 : Y[index]); }
            /// <summary>
            /// The count needs both arrays and is taken from X. The constructors allocate X and Y
            /// together with the same length.
            /// </summary>
            public int Count { get => (X == null || Y == null) ? 0 : X.Length; }
            #endregion
            #region ICloneable Members
            /// <summary>
            /// Copies the arrays element by element, so the clone can be changed without touching
            /// this list.
            /// </summary>
            public object Clone()
            {
                HistogramPPList list = new()
                {
                    CntAll = CntAll,
                    Percent = Percent
                };
                if (X != null)
                {
                    int count = X.Length;
                    list.X = new float[count];
                    for (int i = 0; i < count; i++)
                        list.X[i] = X[i];
                }
                if (Y != null)
                {
                    int count = Y.Length;
                    list.Y = new int[count];
                    for (int i = 0; i < count; i++)
                        list.Y[i] = Y[i];
                }
                return list;
            }
            #endregion
        }
        #endregion
        #region class ComulativeList
        /// <summary>
        /// Cumulative line points for one channel: Y holds running counts and X the category
        /// boundary at which each total is reached. The line is drawn on the Y2 axis as a
        /// percentage of CntAll through the inherited indexer.
        /// </summary>
        public class ComulativeList : HistogramPPList
        {
            public ComulativeList()
            {
            }

            /// <summary>
            /// The layout depends on the type. The case comments below trace it with Counts
            /// {2,3,5,1}, min 0 and max 10, which give a width of 5.
            /// </summary>
            public ComulativeList(int[] Counts, byte Type, float min, float max)
            {
                Typ = Type;
                int cc = Counts.Length;
                BarWidth = (max - min) / (cc - 2);
                int sum = 0;
                switch (Type)
                {
                    // Type 0 ignores the outer slots: it places a zero point at min, then one
                    // point per interior category at that category's upper edge. The example gives
                    // X 0, 5, 10, Y 0, 3, 8 and CntAll 8, so the line ends at 100 %.
                    case 0:
                        {
                            cc--;
                            Y = new int[cc];
                            X = new float[cc];
                            cc--;
                            X[0] = min;
                            Y[0] = 0;
                            min += BarWidth;
                            for (int i = 0; i < cc; i++)
                            {
                                sum += Counts[i + 1];
                                X[i + 1] = min + i * BarWidth;
                                Y[i + 1] = sum;
                            }
                            this.CntAll = sum;
                        }
                        break;
                    // Type 1 starts with a zero point one width below min, then adds every slot,
                    // so the underflow total sits at min and the full total at max + width. The
                    // example gives X -5, 0, 5, 10, 15, Y 0, 2, 5, 10, 11 and CntAll 11.
                    case 1:
                        {
                            Y = new int[cc + 1];
                            X = new float[cc + 1];
                            X[0] = min - BarWidth;
                            Y[0] = 0;
                            for (int i = 0; i < cc; i++)
                            {
                                sum += Counts[i];
                                X[i + 1] = min + i * BarWidth;
                                Y[i + 1] = sum;
                            }
                            this.CntAll = sum;
                        }
                        break;
                    // Type 2 places the running total of slot i at min + i * width, so the
                    // underflow count sits at min and the last interior total at max. The overflow
                    // slot gets no point but is added to CntAll. The example gives X 0, 5, 10, Y
                    // 2, 5, 10 and CntAll 11, so the line tops out below 100 % when some values
                    // exceed max.
                    case 2:
                        {
                            cc--;
                            Y = new int[cc];
                            X = new float[cc];
                            for (int i = 0; i < cc; i++)
                            {
                                sum += Counts[i];
                                X[i] = min + i * BarWidth;
                                Y[i] = sum;
                            }
                            this.CntAll = sum + Counts[cc];
                        }
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Summary box in the top-right corner; its text is rebuilt on every refresh.
        /// </summary>
        internal TextObj TextObj;
        /// <summary>
        /// Vertical marker lines placed in X data units. Histogram_Paint stretches them over the
        /// current Y range on every paint.
        /// </summary>
        internal LineObj AvgLine;
        /// <summary>
        /// Each limit line is created only when limits are used and its value passes
        /// IsNaNInfinityOrMaxMin. It stays null otherwise, and RefreshDataInternal and the paint
        /// handler both check for that.
        /// </summary>
        internal LineObj MinLimitLine;
        internal LineObj MaxLimitLine;
        /// <summary>
        /// Progress bar whose position RefreshData updates while loading; the final refresh
        /// disposes it.
        /// </summary>
        internal ProgressBarControl pb;
        /// <summary>
        /// Data width of one category. It stays 0 until InitCategories runs, and AddToCat treats 0
        /// as not ready.
        /// </summary>
        private float CatWidth;
        /// <summary>
        /// Category counts per channel, indexed by the HID of each property; every row has
        /// categories + 2 slots.
        /// </summary>
        public int[][] Counts;
        /// <summary>
        /// Running total, sample count, minimum and maximum over all channels of the graph, filled
        /// by AddToMinMax. Min and Max start at opposite extremes, so the first accepted value sets
        /// both.
        /// </summary>
        public double Sum;
        public long Samples;
        /// <summary>
        /// When set, the category range comes from the data's minimum and maximum found in a first
        /// pass, not from configured limits.
        /// </summary>
        public bool Auto;
        public float Min = float.MaxValue;
        public float Max = float.MinValue;
        /// <summary>
        /// Category range used by AddToCat. Values below MinCat go to slot 0, and values at or
        /// beyond the end of the last category go to the overflow slot.
        /// </summary>
        public float MinCat = 200;
        public float MaxCat = 250;
        /// <summary>
        /// Bounds for the wheel zoom and vertical panning of the Y and Y2 axes, set by SetYLimits.
        /// </summary>
        public float MinY = -10;
        public float MaxY = 100;
        public float MinY2 = -10;
        public float MaxY2 = 100;
        /// <summary>
        /// Histogram type chosen from the context menu: 0 for "A", 1 for "B" and 2 for "C".
        /// </summary>
        public byte Type = 1;
        public string Unit = "";
        /// <summary>
        /// Prefix unit and multiplier for the X-axis labels, set by RefreshDataInternal from the
        /// largest axis magnitude.
        /// </summary>
        private string pUnit = "";
        private float mul = 1;
        /// <summary>
        /// Bar fill alpha and border flag, set by SetBarType and applied to bars as they are added
        /// or by RefreshBarType.
        /// </summary>
        private int alpha = 128;
        public bool ZoomLimits;
        private bool barBorder;
        private IContainer components;

        /// <summary>
        /// Design-time graph with three channels: the chained constructor creates the first channel
        /// and each AddCurve call adds another.
        /// </summary>
        public HistogramGraph() : this(false, 207, 253, true, false, "U1", 1)
        {
            AddCurve("U2");
            AddCurve("U3");
        }

        /// <summary>
        /// Builds the pane: axis styling, bar settings, the first channel's cumulative line and
        /// bar, the summary text, the average and limit lines, and the event hooks. Built-in zoom
        /// and pan start disabled. The final RefreshData(-1) turns on vertical zoom and pan, which
        /// then go through the wheel and paint handlers here.
        /// </summary>
        public HistogramGraph(bool DrawNotLicensedMessage, float MinLimit, float MaxLimit, bool UseLimits, bool ZoomLimits, string Name, int barType)
        {
            this.ZoomLimits = ZoomLimits;
            InitializeComponent();
            this.IsShowPointValues = true;
            GraphPane.IsFontsScaled = false;
            GraphPane.XAxis.Scale.FontSpec.Size = 12;
            GraphPane.XAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Scale.FontSpec.Size = 12;
            GraphPane.Y2Axis.Title.FontSpec.Size = 12;
            GraphPane.Y2Axis.Scale.FontSpec.Size = 12;
            GraphPane.Title.IsVisible = false;
            GraphPane.YAxis.Title.Text = Resources.GlobalTR.Frequency + " [%]";
            GraphPane.XAxis.Type = AxisType.Linear;
            GraphPane.XAxis.MinorTic.IsAllTics = false;
            GraphPane.XAxis.MajorGrid.IsVisible = true;
            GraphPane.XAxis.MajorGrid.DashOn = 2;
            GraphPane.XAxis.MajorGrid.DashOff = 2;
            GraphPane.XAxis.Title.Gap = -0.3f;
            GraphPane.XAxis.Scale.LabelGap = -0.2f;
            GraphPane.YAxis.MajorGrid.IsVisible = true;
            GraphPane.YAxis.MajorGrid.DashOn = 2;
            GraphPane.YAxis.MajorGrid.DashOff = 2;
            GraphPane.YAxis.Title.Gap = -0.3f;
            GraphPane.YAxis.Scale.LabelGap = -0.1f;
            GraphPane.YAxis.MajorTic.IsOpposite = false;
            GraphPane.YAxis.MinorTic.IsOpposite = false;
            GraphPane.Y2Axis.IsVisible = true;
            Color Col = Color.FromArgb(150, 150, 150);
            GraphPane.Y2Axis.MajorTic.Color = Col;
            GraphPane.Y2Axis.MinorTic.Color = Col;
            GraphPane.Y2Axis.MajorTic.IsOpposite = false;
            GraphPane.Y2Axis.MinorTic.IsOpposite = false;
            GraphPane.Y2Axis.Title.Text = Resources.GlobalTR.CumulativeFrequency + " [%]";
            GraphPane.Y2Axis.MajorGrid.IsVisible = true;
            GraphPane.Y2Axis.MajorGrid.Color = Col;
            GraphPane.Y2Axis.MajorGrid.DashOn = 1;
            GraphPane.Y2Axis.MajorGrid.DashOff = 2;
            GraphPane.Y2Axis.Title.Gap = -0.3f;
            GraphPane.Y2Axis.Scale.LabelGap = -0.1f;
            GraphPane.Border.IsVisible = false;

            IsShowHScrollBar = false;
            IsShowVScrollBar = false;
            IsAutoScrollRange = true;

            IsEnableWheelZoom = false;
            IsEnableHPan = false;
            IsEnableHZoom = false;
            IsEnableVPan = false;
            IsEnableVZoom = false;

            // Must run before the first bar is added, so that bar picks up the alpha and border of
            // the chosen bar type.
            SetBarType(barType);

            Color col = Color.FromArgb(128, 0, 0);
            // The cumulative line goes in first and the bar second. This starts the
            // lines-before-bars layout that AddCurve and RefreshDataInternal rely on.
            LineItem curve = GraphPane.AddCurve(Name, new ComulativeList(), col, SymbolType.Circle);
            curve.Label.IsVisible = false;
            curve.Symbol.Size = 3;
            curve.Symbol.IsAntiAlias = true;
            curve.Symbol.Fill = new Fill(col);
            curve.IsY2Axis = true;

            // Bar points start empty; RefreshDataInternal replaces them with a HistogramPPList.
            BarItem bar = GraphPane.AddBar(Name, null, null, Color.Red);
            bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, Color.Red));
            bar.Bar.Border.IsVisible = barBorder;

            // Samples is still 0 here, so GetValue returns "N/A" for the limits as well. Real
            // values appear after a refresh that has samples.
            string sTextSum = string.Format(Resources.GlobalTR.Samples0Minimum1Average2Maximum3, 0, "N/A", "N/A", "N/A");
            if (!MinLimit.IsNaNInfinityOrMaxMin())
                sTextSum += "\r\n" + Resources.GlobalTR.LowLimit + ": " + GetValue(MinLimit, Unit);
            if (!MaxLimit.IsNaNInfinityOrMaxMin())
                sTextSum += "\r\n" + Resources.GlobalTR.HighLimit + ": " + GetValue(MaxLimit, Unit);

            this.TextObj = new TextObj(sTextSum, 0.995, 0.005, CoordType.ChartFraction, AlignH.Right, AlignV.Top)
            {
                FontSpec =
                {
                    FontColor = this.cFore,
                    Fill = { Color = this.cBack },
                    StringAlignment = StringAlignment.Near
                }
            };
            GraphPane.GraphObjList.Add(this.TextObj);

            GraphPane.BarSettings.MinBarGap = 0.05f;
            GraphPane.BarSettings.MinClusterGap = 0.1f;

            PointValueEvent += Histogram_PointValueEvent;
            GraphPane.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);
            GraphPane.XAxis.ScaleTitleEvent += XAxis_ScaleTitleEvent;
            ContextMenuBuilder += Histogram_ContextMenuBuilder;

            // Hidden until RefreshDataInternal sees samples; its X is then set to the average.
            AvgLine = new LineObj(Color.FromArgb(0, 205, 0), 0, -10, 0, 110) { IsClippedToChartRect = true, IsVisible = false, Line = { Width = 2, Style = DashStyle.Dash, IsAntiAlias = true } };
            GraphPane.GraphObjList.Add(AvgLine);
            if (UseLimits)
            {
                if (!MinLimit.IsNaNInfinityOrMaxMin())
                {
                    MinLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MinLimit, -10, MinLimit, 110) { IsClippedToChartRect = true, Line = { Width = 2 } };
                    GraphPane.GraphObjList.Add(MinLimitLine);
                }
                if (!MaxLimit.IsNaNInfinityOrMaxMin())
                {
                    MaxLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MaxLimit, -10, MaxLimit, 110) { IsClippedToChartRect = true, Line = { Width = 2 } };
                    GraphPane.GraphObjList.Add(MaxLimitLine);
                }
            }
            if (DrawNotLicensedMessage)
            {
                // Watermark placed at 0.5, 0.5 in axis-scale coordinates and rotated 30 degrees.
                TextObj TextObjd = new(".." + Resources.GlobalTR.ForEvaluationPurposesOnly + "..", 0.5, 0.5, CoordType.AxisXYScale, AlignH.Center, AlignV.Center)
                {
                    FontSpec =
                    {
                        Angle = 30,
                        FontColor = this.cFore,
                        Fill = { Color = this.cBack },
                        Size = 20,
                        IsAntiAlias = true
                    }
                };
                GraphPane.GraphObjList.Add(TextObjd);
            }
            MouseWheel += Histogram_MouseWheel;
        }

        /// <summary>
        /// Removes the item keyed "set_default" and adds a Type submenu whose checked entry mirrors
        /// the current Type.
        /// </summary>
        private void Histogram_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState)
        {
            menuStrip.Items.RemoveByKey("set_default");
            menuStrip.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem submenu = new(Resources.GlobalTR.Type);
            menuStrip.Items.Add(submenu);
            ToolStripMenuItem itemD = submenu.DropDownItems.Add("A", null, submenu_Click) as ToolStripMenuItem;
            itemD.Checked = Type == 0;
            ToolStripMenuItem itemN = submenu.DropDownItems.Add("B", null, submenu_Click) as ToolStripMenuItem;
            itemN.Checked = Type == 1;
            ToolStripMenuItem itemC = submenu.DropDownItems.Add("C", null, submenu_Click) as ToolStripMenuItem;
            itemC.Checked = Type == 2;
        }

        /// <summary>
        /// Maps the clicked item's text to a type, falling back to 1 for "B" or any other text. The
        /// points are rebuilt only when the type actually changes, and refreshing with -1 also ends
        /// any progress display.
        /// </summary>
        private void submenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemD = sender as ToolStripMenuItem;
            byte nType = 1;
            switch (itemD.Text)
            {
                case "A":
                    nType = 0;
                    break;
                case "C":
                    nType = 2;
                    break;
            }
            if (nType != Type)
            {
                Type = nType;
                this.RefreshData(-1);
            }
        }

        /// <summary>
        /// Reapplies the current alpha and border to every bar after SetBarType, using a new brush
        /// made from each bar's own colour.
        /// </summary>
        public void RefreshBarType()
        {
            foreach (CurveItem curve in GraphPane.CurveList)
            {
                if (curve is BarItem)
                {
                    BarItem bar = curve as BarItem;
                    bar.Bar.Border.IsVisible = barBorder;
                    bar.Bar.Border.Width = barBorder ? 1 : 0;
                    bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, bar.Color));
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Ids outside 0-3 leave the previous settings in place. Overlay draws bars on top of one
        /// another, so it uses a translucent fill and borders; the other modes use opaque fills.
        /// </summary>
        public void SetBarType(int id)
        {
            switch (id)
            {
                case 0:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.Cluster;
                    barBorder = false;
                    break;
                case 1:
                    alpha = 150;
                    GraphPane.BarSettings.Type = BarType.Overlay;
                    barBorder = true;
                    break;
                case 2:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.SortedOverlay;
                    barBorder = false;
                    break;
                case 3:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.Stack;
                    barBorder = false;
                    break;
            }
        }

        private string XAxis_ScaleTitleEvent(Axis axis)
        {
            return "[" + pUnit + "]";
        }

        /// <summary>
        /// Scales axis values by the prefix multiplier and prints up to three decimals; for
        /// example, a scaled value of 1.23456 shows as 1.235.
        /// </summary>
        private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            return (val * mul).ToString("0.###");
        }

        /// <summary>
        /// Tooltip for a point: the value range it covers, its count and its percentage. For bars
        /// the range is the centre plus or minus half a width; for cumulative points it runs from
        /// the range start to the point's X. With type 1, the outer bars and the last cumulative
        /// point open to infinity.
        /// </summary>
        private string Histogram_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            HistogramPPList listo = curve.Points as HistogramPPList;
            int count = listo.Count;
            string minl, maxl;
            if (listo is ComulativeList)
            {
                // For types 0 and 1 the first cumulative point is the zero start point, so it gets
                // no tooltip.
                if (Type != 2 && iPt == 0)
                    return "";
                minl = listo.Typ == 0 ? QUADETORConvert.DoubleToString(listo.X[0] * mul, 4) : "-∞";
                maxl = iPt == count - 1 && listo.Typ == 1 ? "+∞" : (QUADETORConvert.DoubleToString(listo.X[iPt] * mul, 4) + pUnit);
            }
            else
            {
                float center = listo.X[iPt];
                float width = listo.BarWidth;
                float min = (float)(center - width / 2f);
                float max = (float)(center + width / 2f);
                minl = iPt == 0 && listo.Typ == 1 ? "-∞" : QUADETORConvert.DoubleToString(min * mul, 4);
                maxl = iPt == count - 1 && listo.Typ == 1 ? "+∞" : (QUADETORConvert.DoubleToString(max * mul, 4) + pUnit);
            }
            // Uses the list's CntAll, so the percentage matches what the indexer plots.
            string Prc = QUADETORConvert.DoubleToString((float)listo.Y[iPt] / (float)listo.CntAll * 100, 3);
            return string.Format(Resources.GlobalTR.Num0To123, minl, maxl, listo.Y[iPt], Prc);
        }

        /// <summary>
        /// Clears the running statistics and resets Min and Max to the start values that
        /// InitCategories(int) tests before using them.
        /// </summary>
        public void InitMinMax()
        {
            Sum = 0;
            Min = float.MaxValue;
            Max = float.MinValue;
            Samples = 0;
        }

        /// <summary>
        /// Builds categories from the collected Min and Max, stretching Max by a ten-thousandth of
        /// the range so the maximum itself lands in the last interior category. With Min 0, Max 10
        /// and 10 categories, the width becomes 1.0001 and the value 10 maps to slot 10 instead of
        /// overflow slot 11. Returns without changes while no value has been collected.
        /// </summary>
        public void InitCategories(int Count)
        {
            if (Min.IsNaNInfinityOrMaxMin() || Max.IsNaNInfinityOrMaxMin())
                return;
            InitCategories(Min, Max + ((Max - Min) / 10000), Count);
        }

        /// <summary>
        /// Reversed bounds are swapped. A range narrower than 0.00001 is widened by 0.5 on each
        /// side, so a constant signal still gets a non-zero width. One count row is allocated per
        /// channel, taken as half the number of curves, so every AddCurve call must come before
        /// this.
        /// </summary>
        public void InitCategories(float min, float max, int Count)
        {
            if (min > max)
            {
                MinCat = max;
                MaxCat = min;
            }
            else
            {
                MinCat = min;
                MaxCat = max;
            }
            if (MaxCat - MinCat < 0.00001)
            {
                MinCat -= 0.5f;
                MaxCat += 0.5f;
            }
            int catcount = Count + 2;

            int rc = GraphPane.CurveList.Count / 2;
            Counts = new int[rc][];
            int[] counts;
            for (int j = 0; j < rc; j++)
            {
                counts = new int[catcount];
                Counts[j] = counts;
                for (int i = 0; i < catcount; i++)
                {
                    counts[i] = 0;
                }
            }
            CatWidth = (MaxCat - MinCat) / Count;
        }

        /// <summary>
        /// Adds one value to channel ID's counts. The slot is floor((val - MinCat) / CatWidth) + 1,
        /// clamped to the overflow slot, and any value below MinCat goes to slot 0. With MinCat
        /// 200, CatWidth 5 and 10 categories, 212 goes to slot 3 and 260 to slot 11.
        /// </summary>
        public void AddToCat(int ID, float val)
        {
            if (val.IsNaNInfinityOrMaxMin())
                return;
            // CatWidth is set only after Counts is allocated, so this guard also stops calls made
            // before InitCategories.
            if (CatWidth == 0f)
                return;
            int catIndex = 0;
            // Every row has the same length, so row 0 gives the slot count for all channels.
            int Ions = Counts[0].Length;
            if (val >= MinCat)
            {
                float xx = ((val - MinCat) / CatWidth) + 1;
                if (xx >= Ions)
                    catIndex = Ions - 1;
                else
                    catIndex = (int)xx;
            }
            Counts[ID][catIndex]++;
        }

        /// <summary>
        /// Values rejected by IsNaNInfinityOrMaxMin leave every statistic unchanged. All channels
        /// of the graph feed the same totals, so Samples counts values, not rows.
        /// </summary>
        public void AddToMinMax(float val)
        {
            if (val.IsNaNInfinityOrMaxMin())
                return;
            if (val > this.Max)
                this.Max = val;
            this.Sum += val;
            if (val < this.Min)
                this.Min = val;
            this.Samples++;
        }

        /// <summary>
        /// Adds a channel and returns its index, which equals the number of channels before the
        /// call and serves as the HID into Counts. It picks a bar colour that differs from the
        /// existing bars and draws the cumulative line in the same colour at half brightness; for
        /// example, 255, 0, 100 becomes 128, 0, 50.
        /// </summary>
        public int AddCurve(string Name)
        {
            int rc = GraphPane.CurveList.Count / 2;
            List<Color> cols = new();
            for (int i = 0; i < rc; i++)
            {
                cols.Add(GraphPane.CurveList[i + rc].Color);
            }
            Color Col = QUADETOR.GUILib.Graf.FindNewColor(cols, QUADETOR.GUILib.Graf.CurvePalete, 0, 360);
            Color Col2 = Color.FromArgb((Col.R + 1) / 2, (Col.G + 1) / 2, (Col.B + 1) / 2);
            LineItem cc = new(Name, new ComulativeList(), Col2, SymbolType.Circle);
            cc.Label.IsVisible = false;
            cc.Symbol.Size = 3;
            cc.Symbol.IsAntiAlias = true;
            cc.Symbol.Fill = new Fill(Col2);
            cc.IsY2Axis = true;

            // Inserting at rc keeps all lines ahead of all bars. AddBar then appends the bar at
            // the end, so the line and the bar both sit at index rc within their half of the list.
            GraphPane.CurveList.Insert(rc, cc);

            BarItem bar = GraphPane.AddBar(Name, null, null, Col);
            bar.Bar.Border.IsVisible = barBorder;
            bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, Col));
            return rc;
        }

        /// <summary>
        /// Runs the refresh on this control's thread and returns true when it had to be marshalled.
        /// A Progress of -1 marks the final refresh.
        /// </summary>
        public bool RefreshData(int Progress) => CallDelegate(delegate
                                                              {
                                                                  RefreshDataInternal(Progress);
                                                              }, this);

        private void RefreshDataInternal(int Progress)
        {
            // A refresh can still arrive after the panel has been closed.
            if (IsDisposed)
                return;
            string sampText = Samples.ToString();
            HistogramPPList listc = null;
            if (Counts != null && Counts.Length > 0)
            {
                int rc = Counts.Length;
                int[] counts;
                long cntAll = 0;
                for (int i = 0; i < rc; i++)
                {
                    counts = Counts[i];
                    listc = new HistogramPPList(counts, Type, MinCat, MaxCat);
                    cntAll += listc.CntAll;
                    // Bars live in the second half of the curve list and cumulative lines in the
                    // first, at the same channel index.
                    GraphPane.CurveList[rc + i].Points = listc;
                    GraphPane.CurveList[i].Points = new ComulativeList(counts, Type, MinCat, MaxCat);
                }
                // The plotted total differs from Samples when type 0 leaves out underflow and
                // overflow, or while categories are still being filled. The box then shows
                // plotted/collected.
                if (cntAll != Samples)
                    sampText = cntAll.ToString() + "/" + Samples.ToString();

                // Type 1 shows the outer slots as extra bars, so the axis is widened by one width
                // on each side to keep them visible. All channels share the same BarWidth, so the
                // last list's value serves for all of them.
                float wi = Type == 1 ? listc.BarWidth : 0;
                float minx = MinCat - wi;
                float maxx = MaxCat + wi;
                // Widens the axis to include the limit lines plus a 0.5 % margin. Example with
                // type 1: categories 200..250 with width 5 give 195..255, limits 190 and 260 give
                // 190..260, and the margin then gives 189.65..260.35.
                if (ZoomLimits)
                {
                    float minl = 0, maxl = 0;
                    if (MinLimitLine != null)
                    {
                        minl = (float)MinLimitLine.Location.X;
                        if (minl < minx)
                            minx = minl;
                    }
                    if (MaxLimitLine != null)
                    {
                        maxl = (float)MaxLimitLine.Location.X;
                        if (maxl > maxx)
                            maxx = maxl;
                    }

                    float ww = (maxx - minx) * 0.005f;
                    if (MinLimitLine != null)
                    {
                        minl -= ww;
                        if (minl < minx)
                            minx = minl;
                    }
                    if (MaxLimitLine != null)
                    {
                        maxl += ww;
                        if (maxl > maxx)
                            maxx = maxl;
                    }
                }
                GraphPane.XAxis.Scale.Min = minx;
                GraphPane.XAxis.Scale.Max = maxx;
                // Only magnitude matters for the prefix, so the larger absolute bound picks the
                // unit; the axis has already received the signed values.
                if (minx < 0)
                    minx = -minx;
                if (maxx < 0)
                    maxx = -maxx;
                pUnit = QUADETORConvert.GetPrefixUnit(Unit, (minx > maxx ? minx : maxx), ref mul);
                AxisChange();
            }
            // With no samples this is 0 / 0, but GetValue then returns "N/A" and the average line
            // stays hidden.
            float avg = (float)(Sum / Samples);
            string sMin = GetValue(Min, Unit);
            string sAvg = GetValue(avg, Unit);
            string sMax = GetValue(Max, Unit);
            string sTextSum = string.Format(Resources.GlobalTR.Samples0Minimum1Average2Maximum3, sampText, sMin, sAvg, sMax);
            if (MinLimitLine != null)
                sTextSum += "\r\n" + Resources.GlobalTR.LowLimit + ": " + GetValue((float)MinLimitLine.Location.X, Unit);
            if (MaxLimitLine != null)
                sTextSum += "\r\n" + Resources.GlobalTR.HighLimit + ": " + GetValue((float)MaxLimitLine.Location.X, Unit);
            TextObj.Text = sTextSum;

            SetYLimits();

            // The final refresh drops the progress bar and enables vertical panning and wheel
            // zoom, both clamped to MinY..MaxY.
            if (Progress == -1)
            {
                if (pb != null)
                {
                    pb.Dispose();
                    pb = null;
                }
                IsEnableVPan = true;
                IsEnableVZoom = true;
            }
            else if (pb != null)
            {
                pb.Position = Progress;
            }
            if (Samples > 0)
            {
                AvgLine.IsVisible = true;
                AvgLine.Location.X = avg;
            }
            Refresh();
        }

        /// <summary>
        /// Allows zoom and pan 5 % beyond the current auto scale of each Y axis; for example, 0..50
        /// gives limits of -2.5..52.5.
        /// </summary>
        private void SetYLimits()
        {
            Scale sc = GraphPane.YAxis.Scale;
            double wd = (sc.Max - sc.Min) * 0.05;
            MinY = (float)(sc.Min - wd);
            MaxY = (float)(sc.Max + wd);

            sc = GraphPane.Y2Axis.Scale;
            wd = (sc.Max - sc.Min) * 0.05;
            MinY2 = (float)(sc.Min - wd);
            MaxY2 = (float)(sc.Max + wd);
        }

        /// <summary>
        /// Formats a value to four digits with its own prefix unit. The local mul and pUnit hide
        /// the fields of the same name, so the axis labels are not affected. Returns "N/A" before
        /// any sample has been collected.
        /// </summary>
        private string GetValue(float value, string Unit)
        {
            float mul = 1;
            string pUnit = QUADETORConvert.GetPrefixUnit(Unit, value, ref mul);
            if (Samples != 0 && !value.IsNaNInfinityOrMaxMin())
                return QUADETORConvert.DoubleToString(value * mul, 4) + " " + pUnit;
            return "N/A";
        }

        /// <summary>
        /// Creates one graph per histogram group for the given archives and fills it from the
        /// stored rows. In order: pick float properties (capped at 50 curves with messages and 500
        /// without), ask for settings or read them from the registry, create the graphs on the UI
        /// thread, load the rows, run a min/max pass for auto-ranged graphs, set categories, then
        /// run a counting pass. Returns null when there is nothing to show or the user cancels; a
        /// cancel during loading returns the graphs filled so far.
        /// </summary>
        public static List<Control> CreateHistograms(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager OM, IDisposable session, bool showMesages)
        {
            List<RowCollection> CurCol = new();
            bool ownsession = false;
            bool Transaction = false;
            List<Control> Histograms = new();
            try
            {
                VerifyPluginLicense licManger = new();
                bool drawNotLicensed = !(licManger.isPluginLicensed(typeof(HistogramPlugin)));
                int MaxCurves = showMesages ? 50 : 500;
                DialogResult dr;
                ContainerControl frm = DM?.Form;
                bool isES = record.identifyDB.Identifycation.isDeviceType(EDeviceType.ESG, EDeviceType.ES);
                bool isRms = record.identifyDB.Identifycation.isDeviceType(EDeviceType.RMS);
                List<ArchPropInfo> ArchPropsE = new();
                ArchPropInfo ai;
                PropertyDInfo pdi;
                bool skip = false;
                int countall = 0;
                foreach (ArchProps archProp in ArchProps)
                {
                    ai = new ArchPropInfo(archProp.arch);
                    foreach (PropertyDescEx prop in archProp.Props)
                    {
                        // Only float properties qualify. ai.Props and ai.PropsI are filled in
                        // step, so the same index refers to the same property in later loops.
                        if (prop == null || prop.GetReturnType() != typeof(float))
                            continue;
                        pdi = new PropertyDInfo(prop, isRms, isES);
                        countall++;
                        // The property that crosses the cap is dropped, and scanning stops for all
                        // remaining archives; with a cap of 50, the 51st float property sets skip.
                        if (countall > MaxCurves)
                        {
                            skip = true;
                            break;
                        }
                        ai.PropsI.Add(pdi);
                        ai.Props.Add(prop);
                    }
                    if (ai.Props.Count > 0)
                        ArchPropsE.Add(ai);
                    if (skip)
                        break;
                }
                dr = DialogResult.Cancel;
                // The warning appears only with messages, but null is returned either way.
                if (countall == 0)
                {
                    if (showMesages)
                        CallDelegate(delegate
                        {
                            dr = QUADETOR.GUILib.AdvancedMessageBox.Show(frm, Resources.GlobalTR.ThereAreNoDataToCreateHistogram, Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }, frm);
                    return null;
                }
                // Without messages the list is cut silently.
                if (skip)
                {
                    if (showMesages)
                    {
                        CallDelegate(delegate
                        {
                            dr = QUADETOR.GUILib.AdvancedMessageBox.Show(frm, string.Format(Resources.GlobalTR.ThereAreTooManyCurvesForHistogramsItWillBeLimitedTo0Curves, MaxCurves), Resources.GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }, frm);
                        if (dr == DialogResult.Cancel)
                            return null;
                    }
                }
                // A session passed in stays the caller's; a session created here is disposed in
                // finally.
                ownsession = session == null;
                if (ownsession)
                    session = ds.NewSession();
                // Full time span of the chosen archives, summed with the DateRange + operator
                // starting from null; only the settings dialog uses it.
                DateRange TimeLimits = null;
                foreach (ArchPropInfo ap in ArchPropsE)
                {
                    TimeLimits += ds.GetDateRange(record, ap.arch, session);
                }
                // Fetches the configurations in effect at the end of the requested range, or in a
                // fixed fallback range when none is given. The latest configuration then sets each
                // property's limits.
                IList<UniConfig> uc = ds.DataStore.GetConfs(record, range == null ? new DateRange(new DateTime(9000, 1, 1), new DateTime(9999, 1, 1)) : new DateRange(range.DateMax, range.DateMax), session as DevExpress.Xpo.Session);
                if (uc != null && uc.Count > 0)
                {
                    UniversalConfigs cfg = uc[uc.Count - 1].ToUniversalConfigs();
                    foreach (ArchPropInfo ap in ArchPropsE)
                        ap.SetLimitsByConfig(cfg);
                }
                List<SmpArchiveTypes> archs = new();
                foreach (ArchPropInfo ap in ArchPropsE)
                    archs.Add((SmpArchiveTypes)(int)ap.arch.ArchNum);
                List<HistProps> Data = new();
                HistogramSetting setting = null;
                if (showMesages)
                {
                    Data = GetHistogramsGroups(ArchPropsE);
                    CallDelegate(delegate
                    {
                        using HistogramSettingForm settingForm = new(record, Data, TimeLimits, range, ds, session, archs);
                        settingForm.TopMost = true;
                        dr = settingForm.ShowDialog(frm);
                        setting = settingForm.Setting;
                    }, frm);
                    if (dr != DialogResult.OK)
                        return null;
                }
                else
                {
                    // Without a dialog, the settings come from the registry: a bar count of 10,
                    // ZoomLimits and AutoGroup off, and bar type 1, unless other values are
                    // stored. The histogram type here is always 1.
                    setting = new HistogramSetting(range, RegENVIS.Read("Histogram", "Count", 10), 1
                        , RegENVIS.Read("Histogram", "ZoomLimits", 0) == 1
                        , RegENVIS.Read("Histogram", "AutoGroup", 0) == 1
                        , RegENVIS.Read("Histogram", "BarType", 1));
                    Data = setting.AutoGroup ? GetHistogramsGroups(ArchPropsE) : GetHistograms(ArchPropsE);
                }
                if (setting == null)
                    return null;

                List<HistogramGraph> HistogramGraphs = new();
                HistogramGraph Histogram = null;
                int barscount = setting.BarsCount;
                byte histType = setting.Type;
                range = setting.Range;

                int counter, counter2, hop = 0;
                DownloadProgressSummary ls = new((uint)hop);
                OM.ReportProgress(ls, null);
                // Only archives read through a session created here use a transaction; finally
                // commits it.
                Transaction = (record.identifyDB.IsUniArch && ownsession);
                if (Transaction)
                    ds.DataStore.BeginTransactionG(session as DevExpress.Xpo.Session);
                int channelcounter = 0;
                HistProps hp = null;
                //create controls
                foreach (HistProps item in Data)
                {
                    channelcounter = 0;
                    hp = item;
                    // CallDelegate runs the delegate synchronously, so Histogram is set before the
                    // next line reads it. hp is copied because the closure captures variables.
                    CallDelegate(delegate
                    {
                        Histogram = new HistogramGraph(drawNotLicensed, hp.MinLimit, hp.MaxLimit, hp.UseLimits, setting.ZoomLimits, hp.PropsI[0].Name, setting.barType);
                    }, frm);
                    HistogramGraphs.Add(Histogram);
                    Histogram.Auto = item.Auto;
                    Histogram.Type = histType;
                    Histogram.InitMinMax();
                    Histogram.Unit = item.Unit;
                    // prop.histogram and prop.HID route each property's values to its graph and
                    // count row in both passes.
                    foreach (PropertyDInfo prop in item.PropsI)
                    {
                        if (channelcounter != 0)
                            Histogram.AddCurve(prop.Name);
                        prop.histogram = Histogram;
                        prop.HID = channelcounter++;
                    }
                    // Graphs with a fixed range get their categories now; auto-ranged graphs wait
                    // for the first pass.
                    if (!Histogram.Auto)
                        Histogram.InitCategories(item.Min, item.Max, barscount);
                    Histograms.Add(Histogram);
                }
                //get data
                foreach (ArchPropInfo item in ArchPropsE)
                {
                    RowCollection temp = ds.GetRows(record, item.arch, range, session, 0, false, false, true);
                    CurCol.Add(temp);
                    item.SetAnyHistogramAuto();
                    // Rows are counted twice when any property of the archive feeds an auto-ranged
                    // graph, because both passes read them.
                    hop += item.AnyAuto ? temp.Count * 2 : temp.Count;
                    ls.OperationCount = (uint)hop;
                    OM.ReportProgress(ls, null);
                }
                //add panels
                if (DM != null)
                    AddPanels(DM, record, HistogramGraphs, frm);
                //count min, max
                hop = 0;
                int C = ArchPropsE.Count;
                for (int i = 0; i < C; i++)
                {
                    ArchPropInfo item = ArchPropsE[i];
                    counter = 0;
                    List<PropertyDescEx> zxProps = item.Props;
                    List<PropertyDInfo> Props = item.PropsI;
                    channelcounter = zxProps.Count;
                    // The first pass reads only archives that feed an auto-ranged graph, and only
                    // auto-ranged graphs collect minimum and maximum in it.
                    if (!item.AnyAuto)
                        continue;
                    foreach (QuadetorStructure tk in CurCol[i])
                    {
                        if (OM.isCanceling)
                            break;
                        counter++;
                        for (counter2 = 0; counter2 < channelcounter; counter2++)
                        {
                            Histogram = Props[counter2].histogram;
                            if (!Histogram.Auto)
                                continue;
                            float? valueN = zxProps[counter2].GetValue(tk) as float?;
                            if (valueN != null)
                                Histogram.AddToMinMax((float)valueN);
                        }
                        // Every 10000 rows, progress is reported and auto-ranged graphs are
                        // redrawn. Their categories don't exist yet, so only the summary box
                        // changes.
                        if (counter % 10000 == 0)
                        {
                            ls.OperationsCompleted = hop + counter;
                            OM.ReportProgress(ls, null);
                            if (DM != null)
                                foreach (HistogramGraph graph in HistogramGraphs)
                                {
                                    if (graph.Auto)
                                        graph.RefreshData(counter);
                                }
                        }
                    }
                    hop += counter;
                }
                // Auto-ranged graphs keep their first-pass Sum and Samples, and the second pass
                // doesn't add to them again.
                foreach (HistogramGraph item in HistogramGraphs)
                {
                    if (item.Auto)
                        item.InitCategories(barscount);
                }
                for (int i = 0; i < C; i++)
                {
                    ArchPropInfo item = ArchPropsE[i];
                    counter = 0;
                    List<PropertyDescEx> zxProps = item.Props;
                    List<PropertyDInfo> Props = item.PropsI;
                    RowCollection rc = CurCol[i];
                    channelcounter = zxProps.Count;

                    foreach (QuadetorStructure tk in rc)
                    {
                        if (OM.isCanceling)
                            break;
                        counter++;
                        for (counter2 = 0; counter2 < channelcounter; counter2++)
                        {
                            float? valueN = zxProps[counter2].GetValue(tk) as float?;
                            if (valueN == null)
                                continue;

                            float val = (float)valueN;
                            Histogram = Props[counter2].histogram;
                            Histogram.AddToCat(Props[counter2].HID, val);
                            // Fixed-range graphs gather their statistics here instead, so each
                            // value counts once per graph.
                            if (!Histogram.Auto)
                                Histogram.AddToMinMax(val);
                        }
                        // Every 4000 rows, progress is reported and every graph is redrawn with
                        // the row counter as its progress position.
                        if (counter % 4000 == 0)
                        {
                            ls.OperationsCompleted = hop + counter;
                            OM.ReportProgress(ls, null);
                            if (DM != null)
                                foreach (HistogramGraph hist in HistogramGraphs)
                                {
                                    hist.RefreshData(counter);
                                }
                        }
                    }
                    hop += counter;
                    // A final refresh after each archive enables vertical zoom and pan and removes
                    // the progress bars.
                    foreach (HistogramGraph hist in HistogramGraphs)
                    {
                        hist.RefreshData(-1);
                    }
                    // Rows are released as soon as they are counted; nulling the slot keeps
                    // finally from disposing them a second time.
                    rc.Dispose();
                    CurCol[i] = null;
                    if (OM.isCanceling)
                        break;
                }
                ls.OperationsCompleted = hop;
                OM.ReportProgress(ls, null);
                return Histograms;
            }
            finally
            {
                // Disposes any row collections still held when an exception or a cancel ends the
                // loops early.
                if (CurCol != null)
                    foreach (var item in CurCol)
                    {
                        item?.Dispose();
                    }
                if (Transaction)
                    ds.DataStore.CommitTransactionG(session as DevExpress.Xpo.Session);
                if (ownsession)
                    session.Dispose();
            }
        }

        /// <summary>
        /// Puts each graph in a new dock panel on the UI thread. The panel title is the measurement
        /// path plus the unit when the graph has several channels, or the channel name otherwise,
        /// and only the last panel is shown. The closure reads i and Histogram directly, which
        /// works because CallDelegate waits for the delegate.
        /// </summary>
        private static void AddPanels(DockManager DM, SmpMeasNameDB record, List<HistogramGraph> Histograms, Control frm)
        {
            HistogramGraph Histogram = null;
            DockPanel panel = null;
            string recordMeasurementPath = record.MeasurementPath;
            int hcnt = Histograms.Count - 1;
            int i = 0;
            for (i = 0; i <= hcnt; i++)
            {
                Histogram = Histograms[i];
                if (Histogram == null)
                    continue;
                CallDelegate(delegate
                {
                    panel = QUADETOR.GUILib.GuiHelper.AddPanel(DM, null, QUADETOR.GUILib.GuiHelper.OtherTag);
                    string name = recordMeasurementPath + " - " + (Histogram.GraphPane.CurveList.Count > 2 ? Histogram.Unit : Histogram.GraphPane.CurveList[0].Label.Text);
                    panel.Text = Resources.GlobalTR.Histogram + ": " + name;
                    panel.TabText = Resources.GlobalTR.Histogram[0] + ":" + name;
                    Histogram.Dock = DockStyle.Fill;
                    panel.Controls.Add(Histogram);
                    if (i == hcnt)
                        panel.Show();
                }, frm);
            }
        }

        /// <summary>
        /// Puts properties that share a quantity key into one graph, across archives, and keeps
        /// graphs in the order their keys first appear. Properties without a phase, and those with
        /// vector-sum, minimum or total phases, get distinct key prefixes, so they form groups
        /// separate from keys without a prefix.
        /// </summary>
        private static List<HistProps> GetHistogramsGroups(List<ArchPropInfo> ArchPropsE)
        {
            Dictionary<string, HistProps> groups = new();
            List<HistProps> H1 = new();
            foreach (ArchPropInfo ap in ArchPropsE)
            {
                int c = ap.PropsI.Count;
                for (int i = 0; i < c; i++)
                {
                    EPhase ep = ap.Props[i].QuantityAtribute.GetPhase(out string key);
                    if (ep == EPhase.None)
                        key = "3/" + key;
                    else if (ep == EPhase.VectorSum || ep == EPhase.MinimumValue || ep == EPhase.Total)
                        key = "N/" + key;

                    if (!groups.TryGetValue(key, out HistProps hp))
                    {
                        hp = new HistProps();
                        groups.Add(key, hp);
                        H1.Add(hp);
                    }
                    hp.PropsI.Add(ap.PropsI[i]);
                }
            }
            return H1;
        }

        /// <summary>
        /// Makes one graph per property.
        /// </summary>
        private static List<HistProps> GetHistograms(List<ArchPropInfo> ArchPropsE)
        {
            List<HistProps> H1 = new();
            foreach (ArchPropInfo ap in ArchPropsE)
            {
                foreach (PropertyDInfo propitem in ap.PropsI)
                {
                    H1.Add(new HistProps(propitem));
                }
            }
            return H1;
        }

        /// <summary>
        /// Active only after the final refresh has enabled vertical zoom; both Y axes zoom around
        /// the cursor row.
        /// </summary>
        private void Histogram_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.IsEnableVZoom)
            {
                ZoomAx(GraphPane.YAxis.Scale, e.Y, e.Delta, MinY, MaxY);
                ZoomAx(GraphPane.Y2Axis.Scale, e.Y, e.Delta, MinY2, MaxY2);
            }
        }

        /// <summary>
        /// Moves each end of the scale toward the value under the cursor by delta / 1200 of its
        /// distance. With a range of 0..100, the cursor at 50 and a delta of 120, the range becomes
        /// 5..95. A delta of -120 gives -5..105, which is then clamped to min and max.
        /// </summary>
        private void ZoomAx(Scale scale, int p, int value, double min, double max)
        {
            double v = scale.ReverseTransform(p);
            double q = scale.Min;
            double q2 = scale.Max;
            q += ((v - q) * value) / 1200;
            q2 -= ((q2 - v) * value) / 1200;

            // Stops zooming in once the span is under 0.00001; zooming out is still allowed.
            if (q2 - q < 0.00001 & value > 0)
                return;
            if (q < min)
                q = min;
            if (q2 > max)
                q2 = max;

            scale.Min = q;
            scale.Max = q2;
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// Hooked to Paint in InitializeComponent. It keeps a panned Y range inside MinY..MaxY
        /// while keeping its span; for example, -10..40 with MinY -2.5 becomes -2.5..47.5. It then
        /// stretches the average and limit lines over the current Y-axis range.
        /// </summary>
        private void Histogram_Paint(object sender, PaintEventArgs e)
        {
            if (IsEnableVPan)
            {
                Scale sc = GraphPane.YAxis.Scale;
                double wd = sc.Max - sc.Min;
                if (sc.Min < MinY)
                {
                    sc.Min = MinY;
                    sc.Max = MinY + wd;
                }
                else if (sc.Max > MaxY)
                {
                    sc.Max = MaxY;
                    sc.Min = MaxY - wd;
                }

                sc = GraphPane.Y2Axis.Scale;
                wd = sc.Max - sc.Min;
                if (sc.Min < MinY2)
                {
                    sc.Min = MinY2;
                    sc.Max = MinY2 + wd;
                }
                else if (sc.Max > MaxY2)
                {
                    sc.Max = MaxY2;
                    sc.Min = MaxY2 - wd;
                }
            }
            //draw limit & avg lines
            Scale sc1 = null;
            if (AvgLine != null)
            {
                if (sc1 == null)
                    sc1 = GraphPane.YAxis.Scale;
                AvgLine.Location.Y = sc1.Min;
                AvgLine.Location.Height = sc1.Max - sc1.Min;
            }
            if (MinLimitLine != null)
            {
                if (sc1 == null)
                    sc1 = GraphPane.YAxis.Scale;
                MinLimitLine.Location.Y = sc1.Min;
                MinLimitLine.Location.Height = sc1.Max - sc1.Min;
            }
            if (MaxLimitLine != null)
            {
                if (sc1 == null)
                    sc1 = GraphPane.YAxis.Scale;
                MaxLimitLine.Location.Y = sc1.Min;
                MaxLimitLine.Location.Height = sc1.Max - sc1.Min;
            }
        }

        /// <summary>
        /// Runs Del on cntrl's thread when called from another thread and the handle exists;
        /// otherwise it runs Del on the current thread. An InvalidOperationException raised by Del
        /// on the UI thread is caught there and rethrown on the caller's thread. If Invoke itself
        /// fails with that exception, Del runs directly and the error is logged. Returns true only
        /// when Invoke succeeded.
        /// </summary>
        private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
        {
            bool monit = false;
            InvalidOperationException operationException = null;
            SimpleDelegate del = delegate
            {
                try
                {
                    Del();
                }
                catch (InvalidOperationException ex)
                {
                    operationException = ex;
                }
            };
            if (cntrl != null && cntrl.InvokeRequired && cntrl.IsHandleCreated)
            {
                try
                {
                    cntrl.Invoke(del);
                    monit = true;
                }
                catch (InvalidOperationException ex)
                {
                    Del();
                    LogFnc.LogDebug(ex);
                }
                if (operationException != null)
                    throw operationException;
            }
            else
            {
                Del();
            }
            return monit;
        }

        #region InitializeComponent

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; its Paint hook is what applies the Y clamping and the line stretching.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // HistogramGraph
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            IsShowPointValues = true;
            IsZoomOnMouseCenter = true;
            Name = "HistogramGraph";
            Size = new Size(647, 460);
            Paint += new PaintEventHandler(Histogram_Paint);
            ResumeLayout(false);
        }
        #endregion
    }
}
