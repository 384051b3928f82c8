/*
 * Draws harmonic spectra as clustered bars in a ZedGraph pane, one series per data row, with an
 * optional limit band and a column of THD boxes painted beside the chart. SetData only stores the
 * inputs. BarsDraw then filters harmonic orders by parity, drops orders that have no finite value,
 * renumbers the rest 1..n on the X axis and records their real orders in hrms. The axis labels,
 * tooltips and ScaleByHigger read hrms to map a bar position back to its order. The bounds that
 * BarsDraw computes limit every later zoom through LimitScale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR.Lib;
using ZedGraph;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    public partial class HarmonicGraf : ZedGraph.ZedGraphControl
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(HarmonicGraf));
        /// <summary>
        /// Number of rows in one set. Row j is channel j % ChanelsInSet of set j / ChanelsInSet,
        /// and that pair picks the check flag, fill colour, border colour and caption number.
        /// </summary>
        public int ChanelsInSet = 4;
        /// <summary>
        /// When true, captions name pairs built from ind % 3, so rows 0, 1 and 2 are labelled 12,
        /// 23 and 31.
        /// </summary>
        public bool LL = false;
        /// <summary>
        /// When true, an order n is shown as 0.2*n+1.9 on the axis and as 200*n+1900 in tooltips
        /// instead of as n.
        /// </summary>
        public bool supraharms = false;
        /// <summary>
        /// Bar fill colour per channel within a set, indexed by j % ChanelsInSet, so it needs at
        /// least ChanelsInSet entries.
        /// </summary>
        public Color[] color = new Color[] { Color.Red, Color.Green, Color.Blue, Color.DarkCyan};
        /// <summary>
        /// Bar border colour per set, indexed by j / ChanelsInSet, so its 17 entries cover that
        /// many sets.
        /// </summary>
        public Color[] colorSets = new Color[] { Color.Black,
                                                                 Color.DarkRed, Color.DarkGreen, Color.DarkBlue, Color.DarkViolet, Color.DarkOrange,
                                                                 Color.Red, Color.Green, Color.Blue, Color.Violet, Color.Orange, Color.White, Color.Yellow, Color.YellowGreen, Color.LightBlue, Color.LightGreen, Color.LightSalmon };
        /// <summary>
        /// One row per series. Element i of a row holds harmonic order i+1, and rows may be null or
        /// of different lengths.
        /// </summary>
        float[][] data;
        string caption;
        /// <summary>
        /// Per-row reference values used to convert between absolute values and percent. They are
        /// indexed by the same row number as data.
        /// </summary>
        float[] stoProc;
        float[] stoProcLimits;
        /// <summary>
        /// Upper X bound and Y range that LimitScale enforces. BarsDraw recomputes them on every
        /// redraw.
        /// </summary>
        float maxX = 10;
        float maxY = 10;
        float minY;
        bool percent;
        bool dataInPercent;

        float[] THD;
        float[] Limits;        
        float thdLimit = Single.MinValue;
        public string THDTxt = "THD";
        /// <summary>
        /// Order shown at each X position: hrms[k] is the order of the bar at x = k+1.
        /// </summary>
        List<int> hrms = new List<int>();

        private System.ComponentModel.IContainer components = null;

        public HarmonicGraf()
        {
            InitializeComponent();

            IsShowPointValues = true;
            GraphPane.IsFontsScaled = false;
            GraphPane.XAxis.Scale.FontSpec.Size = 12;
            GraphPane.XAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Title.FontSpec.Size = 12;
            GraphPane.YAxis.Scale.FontSpec.Size = 12;

            GraphPane.Title.Text = "";
            GraphPane.Title.FontSpec.Size = 14;

            GraphPane.XAxis.Title.Text = global::Resources.GlobalTR.HarmonicsOrder;
            // unit is still null when this constructor runs ahead of the two-argument one, so the
            // title reads [] until BarsDraw sets it.
            GraphPane.YAxis.Title.Text = "[" + unit + "]";

            GraphPane.XAxis.Type = ZedGraph.AxisType.Linear;
            // Step 1 gives one tick per bar position, which XAxis_ScaleFormatEvent turns into a
            // harmonic order.
            GraphPane.XAxis.Scale.MajorStep = 1;
            GraphPane.XAxis.MinorTic.IsAllTics = false;
            GraphPane.XAxis.MajorGrid.IsVisible = false;
            GraphPane.XAxis.Title.Gap = -0.3f;
            GraphPane.XAxis.Scale.LabelGap = -0.2f;
            GraphPane.YAxis.MajorGrid.IsVisible = true;
            GraphPane.YAxis.MajorGrid.DashOn = 2;
            GraphPane.YAxis.MajorGrid.DashOff = 2;
            GraphPane.YAxis.Title.Gap = -0.3f;
            GraphPane.YAxis.Scale.LabelGap = -0.1f;

            GraphPane.Legend.Position = ZedGraph.LegendPos.Right;
            GraphPane.BarSettings.MinBarGap = 0;
            GraphPane.BarSettings.MinClusterGap = 0.12f;
            GraphPane.BarSettings.ClusterScaleWidth = 1;

            this.IsShowHScrollBar = true;
            this.IsShowVScrollBar = true;
            this.IsAutoScrollRange = true;
            this.IsEnableWheelZoom = false;
            this.IsEnableHPan = false;
            this.IsEnableHZoom = true;
            this.IsEnableVZoom = true;

            // Zooming is clamped back to the data bounds by the zoom handler.
            this.ZoomEvent += HarmonicGraf_ZoomEvent;
            GraphPane.YAxis.ScaleFormatEvent += ZedGraphExtras.Format(YAxis_ScaleFormatEvent); ;
            GraphPane.YAxis.ScaleTitleEvent += YAxis_ScaleTitleEvent;
            GraphPane.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);
            this.AfterPaintEvent += HarmonicGraf_AfterPaintEvent;

            GraphPane.Y2Axis.MinSpace = 50;
        }

        string XAxis_ScaleFormatEvent(ZedGraph.GraphPane pane, ZedGraph.Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore)
        {
            if (hrms == null) return "";
            // Positions start at 1, so val 3 reads hrms[2]. In supraharmonic mode an order of 5 is
            // shown as 2.9.
            int i = (int)val - 1;
            if (i < 0) return "";
            // Positions past the last used order get a blank label.
            if (hrms.Count <= i) return " ";
            if (!supraharms) return hrms[i].ToString();
            return (hrms[i] * 0.2f + 1.9f).ToString("0.0");
        }

        /// <summary>
        /// Docks the graph into parent, hidden, and puts a no-data label behind it. Whenever
        /// BarsDraw leaves the graph hidden, that label is what shows.
        /// </summary>
        public HarmonicGraf( Control parent, string unit) : this()
        {
            this.unit = unit;

            Parent = parent;
            Dock = DockStyle.Fill;
            Visible = false;

            LabelControl l = new LabelControl();
            l.Parent = parent;
            l.Text = global::Resources.GlobalTR.NoDisplayableData;
            l.Font = new Font(l.Font.FontFamily, 16, FontStyle.Bold);
            l.Dock = DockStyle.Fill;
            l.AutoSizeMode = LabelAutoSizeMode.None;
            l.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // The label is sent to the back so the docked graph covers it once the graph becomes
            // visible.
            l.SendToBack();
            return;

        }

        string YAxis_ScaleTitleEvent(ZedGraph.Axis axis)
        {
            if (percent) return null;
            // The prefix comes from the larger absolute bound, so bounds of -3 and 12000 use
            // 12000. YAxis_ScaleFormatEvent makes the same choice, so the title and the ticks
            // agree.
            float val = Math.Max(Math.Abs((float)axis.Scale.Min), Math.Abs((float)axis.Scale.Max));
            float rescale = 0;
            return "[" + QUADETORConvert.GetPrefixUnit(unit, val, ref rescale) + "]";
        }

        string YAxis_ScaleFormatEvent(ZedGraph.GraphPane pane, ZedGraph.Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore)
        {
            ignore = false;
            if (percent) return null;
            float valM = Math.Max(Math.Abs((float)axis.Scale.Min), Math.Abs((float)axis.Scale.Max));
            float rescale = 0;
            // Only the rescale factor is used here. It is multiplied into each tick so the numbers
            // match the prefix shown in the title.
            QUADETORConvert.GetPrefixUnit(unit, valM, ref rescale);
            return (val * rescale).ToString("0.###");
        }

        /// <summary>
        /// After a user zoom, the bounds are pulled back inside the data range, and then auto
        /// scaling is switched off for X.
        /// </summary>
        void HarmonicGraf_ZoomEvent(ZedGraph.ZedGraphControl sender, ZedGraph.ZoomState oldState, ZedGraph.ZoomState newState)
        {
            LimitScale();
            // Remove "AUTO" for drawing the grid
            GraphPane.XAxis.Scale.MinAuto = false;
            GraphPane.XAxis.Scale.MaxAuto = false;
        }

        /// <summary>
        /// Clamps X to 0.5..maxX and Y to minY..maxY, and marks each clamped bound auto again. 0.5
        /// is the left edge of the first bar, which sits at x = 1.
        /// </summary>
        void LimitScale()
        {
            ZedGraph.Scale xScale = GraphPane.XAxis.Scale;
            ZedGraph.Scale yScale = GraphPane.YAxis.Scale;

            if (xScale.Min < 0.5)
            {
                xScale.Min = 0.5;
                xScale.MinAuto = true;
            }
            if (xScale.Max > maxX)
            {
                xScale.Max = maxX;
                xScale.MaxAuto = true;
            }
            if (yScale.Min < minY)
            {
                yScale.Min = minY;
                yScale.MinAuto = true;
            }
            if (yScale.Max > maxY)
            {
                yScale.Max = maxY;
                yScale.MaxAuto = true;
            }
        }

        /// <summary>
        /// The short overloads pass no limits, Single.MinValue as the THD limit, no limit
        /// references, and absolute data.
        /// </summary>
        public void SetData(string Title, float[][] data, string caption, float[] stoProc)
        { SetData(Title, data, null, null, Single.MinValue, caption, stoProc, null, false); }

        public void SetData(string Title, float[][] data, float[] THD, string caption, float[] stoProc)
        { SetData(Title, data, THD, null, Single.MinValue, caption, stoProc, null, false); }
        
        /// <summary>
        /// Only stores the inputs and the title, so call BarsDraw afterwards to rebuild the curves.
        /// The paint handler reads THD directly, so it shows on the next repaint.
        /// </summary>
        public void SetData(string Title, float[][] data, float[] THD, float[] Limits, float thdLimit, string caption, float[] stoProc, float[] stoProcLimits = null, bool dataInPercent = false)
        {
            this.dataInPercent = dataInPercent;
            this.data = data;
            this.caption = caption;
            GraphPane.Title.Text = Title;
            this.stoProc = stoProc;
            this.stoProcLimits = stoProcLimits;


            this.THD = THD;
            this.Limits = Limits;
            this.thdLimit = thdLimit;
        }

        /// <summary>
        /// Draws every set, because with sets null no set filtering is applied.
        /// </summary>
        public void BarsDraw(bool[] check, bool procenta, bool even, bool odd)
        { BarsDraw(check, null, procenta, even, odd); }

        string GetCaption(string caption, int ind)
        {
            // With ChanelsInSet 4, eight rows, ind 5 and caption U, this gives F2.U2. With
            // ChanelsInSet rows or fewer, the F prefix is left out.
            string Ffreq = data.Length > ChanelsInSet ? "F" + (ind / ChanelsInSet + 1) + "." : "";
            string chInd = LL ? ind % 3 + 1 + "" + ((ind + 1) % 3 + 1) : ind % ChanelsInSet + 1 + "";
            // A {} placeholder in caption receives the channel number; otherwise the number is
            // appended.
            if (caption.Contains("{}")) Ffreq += caption.Replace("{}", chInd);
            else Ffreq += caption + chInd;

            return Ffreq;
        }


        /// <summary>
        /// Rebuilds the pane from the data stored by SetData. check filters channels within a set,
        /// sets filters whole sets, and procenta switches to percent of stoProc. odd and even
        /// choose which orders to keep, and with both false nothing is kept and the graph is
        /// hidden.
        /// </summary>
        public void BarsDraw(bool[] check, bool[] sets, bool procenta, bool even, bool odd)
        {
            percent = procenta;
            SuspendLayout();

            GraphPane.CurveList.Clear();
            // With no data the graph is hidden and the method returns.
            if (data == null || data.Length == 0)
            {
                Visible = false;
                ResumeLayout();
                return;
            }
            // This local unit hides the property. In percent mode the axis is titled [%].
            string unit = procenta ? "%" : this.unit;
            GraphPane.YAxis.Title.Text = "[" + unit + "]";

            int rowCnt = data.Length;
            int maxN = 0;
            int use_n = 0;
            // hrms is rebuilt here and is read later by the axis labels, tooltips and
            // ScaleByHigger.
            hrms = new List<int>();

            // maxN is the length of the longest row, so shorter rows get NaN for the orders they
            // lack.
            foreach(float[] f in data)
            {
                if(f != null &&  f.Length > maxN) maxN = f.Length;
            }

            float[] ff;
            float[] val = new float[rowCnt];
            PointPairList[] lists = new PointPairList[rowCnt];
            float v;
            bool notEmpty;

            maxX = 0;
            maxY = 0;
            minY = 0; 

            for (int j = 0; j < rowCnt; j++) lists[j] = new PointPairList();

            for (int i = 0; i < maxN; i++)
            {
                notEmpty = false;
                // i is zero-based, so odd keeps i = 0, 2, 4 (orders 1, 3, 5) and even keeps orders
                // 2, 4, 6.
                if (!((odd && i % 2 == 0) || (even && i % 2 == 1))) continue;

                for (int j = 0; j < rowCnt; j++)
                {
                    ff = data[j];
                    if (ff == null || ff.Length <= i)
                    {
                        val[j] = float.NaN; continue;
                    }

                    // In the non-percent-data case, ff 2 with stoProc 230 gives 2/230*100, about
                    // 0.87 %. stoProc needs an entry for every row whenever a conversion branch
                    // runs.
                    if (dataInPercent) v = procenta ? ff[i] : ff[i] * stoProc[j];
                    else v = procenta ? ff[i] / stoProc[j] * 100 : ff[i];
                    // Non-finite results, such as those from a zero stoProc, become gaps instead
                    // of bars.
                    if (QUADETORConvert.IsNaNorInfinity ( v ) )
                    {
                        val[j] = float.NaN;
                        continue;
                    }

                    val[j] = v;
                    notEmpty = true;
                    // maxY and minY start at 0, so the range always includes zero.
                    if( v > maxY ) maxY = v;
                    else if( v < minY) minY = v;
                }
                // An order is kept only if at least one row has a finite value there. Every row
                // then gets a point at the same compacted position use_n, with NaN where it has no
                // data, so the clusters stay aligned.
                if (notEmpty)
                {
                    hrms.Add(i+1); 
                    use_n++;
                    for (int j = 0; j < rowCnt; j++)
                    {
                        lists[j].Add(use_n, val[j]);
                    }
                }
            }

            for (int j = 0; j < rowCnt; j++)
            {
                if (data[j] == null) continue;
                if (lists[j].Count <= 0) continue;
                // check is indexed by channel within the set and must have ChanelsInSet entries. A
                // sets array too short for this set leaves the set shown.
                if (!check[j % ChanelsInSet]) continue;
                if (sets != null && sets.Length > j / ChanelsInSet && !sets[j / ChanelsInSet]) continue;
                      
                BarItem bi = GraphPane.AddBar(GetCaption(caption,j), lists[j], color[j % ChanelsInSet]);
                // The fill colour marks the channel and the border colour marks the set.
                bi.Bar.Border.Color = colorSets[j/ChanelsInSet];
                
                // The row index stored in Tag lets AddPQLimits pick that row's limit reference.
                bi.Tag = j;
            }

            // This runs before the final range is fixed, so limit values can widen maxY and minY.
            AddPQLimits(hrms, Limits);

            Visible = GraphPane.CurveList.Count != 0;
            if (maxX == 0) maxX = 10;
            if (maxY == 0) maxY = 10;
            if (minY >= 0) minY = 0;
            // 20 % headroom: a maximum of 50 gives an upper bound of 60.
            minY *= 1.2f;
            maxY *= 1.2f;
            // maxX ends half a unit past the last bar, which sits at x = use_n.
            maxX = use_n + 0.5f;

            // ScaleByHigger replaces the Y range with one fitted to orders above 1.
            if(_ScaleH)
            {
                ScaleByHigger();
            }
            // AxisChange recomputes the scales, then LimitScale clamps them to the new bounds
            // before the repaint.
            AxisChange();
            LimitScale();
            Invalidate();
            ResumeLayout();
        }

        /// <summary>
        /// Adds one filled step line showing a limit for each displayed order and each bar in its
        /// cluster. vals is indexed by order-1. For each bar it is scaled by that bar's row i:
        /// stoProcLimits[i]*v/100 in absolute mode, or v*stoProcLimits[i]/stoProc[i] in percent
        /// mode.
        /// </summary>
        void AddPQLimits(List<int> hrms, float[] vals)
        {
            if (hrms == null || vals == null || hrms.Count <= 0 || vals.Length == 0) return;
            PointPairList list = new PointPairList();
            int valCount = vals.Length;
            int hrmsCount = hrms.Count;
            float v;
            int n;
            LineItem li;
            int cnt = GraphPane.CurveList.Count;

            // Returns without drawing a line when there are no limit references, no bars yet, or
            // percent mode has no stoProc.
            if (this.stoProcLimits == null || this.stoProcLimits.Length == 0 || cnt == 0 || (this.stoProc == null || this.stoProc.Length == 0) && percent) return;

            int limitCnt = stoProcLimits.Length;
            int i;
            float vProc;
            CurveItem curv;

            // The bar at position j+1 spans j+0.5 to j+1.5, and the line is built in the same
            // coordinates.
            for (int j = 0; j < hrmsCount; j++)
            {
                n = hrms[j] - 1;
                // An order with no limit value gets a single zero point at the left edge of its
                // cluster.
                if (n < 0 || n >= valCount)
                {
                    list.Add(j + 0.5f, 0);
                    continue;
                }
                v = vals[n];
                if (QUADETORConvert.IsNaNorInfinity(v))
                {
                    list.Add(j + 0.5f, 0);
                    continue;
                }

                // cnt counts the curves present on entry, which are the bars. Each bar k gets a
                // flat segment over its own slice, from j+0.5+k/cnt to j+0.5+(k+1)/cnt. With cnt 2
                // and j 0, the slices are 0.5 to 1.0 and 1.0 to 1.5.
                for (int k = 0; k < cnt; k++)
                {
                    curv = GraphPane.CurveList[k];
                    if (!(curv.Tag is int)) continue;

                    i = (int)curv.Tag;
                    // Rows without a limit reference are skipped.
                    if (i >= limitCnt) continue;
                    vProc = percent ? v * stoProcLimits[i] / stoProc[i] : stoProcLimits[i] * v / 100;
                    if (QUADETORConvert.IsNaNorInfinity(vProc))
                    {
                        list.Add(j + 0.5f + (float)k / (float)cnt, 0);
                        list.Add(j + 0.5f + (float)(k + 1) / (float)cnt, 0);
                        continue;
                    }

                    // Limit values extend the Y range that BarsDraw later pads and LimitScale
                    // enforces.
                    if (vProc > maxY) maxY = vProc; else if (vProc < minY) minY = vProc;
                    list.Add(j + 0.5f + (float)k / (float)cnt, vProc);
                    list.Add(j + 0.5f + (float)(k + 1) / (float)cnt, vProc);

                }
            }
            if (list == null || list.Count <= 0) return;

            li = new ZedGraph.LineItem(global::Resources.GlobalTR.Limits, list, Color.FromArgb(255, 128, 255, 128), SymbolType.None);
            li.IgnoreIfFindPoint = true;
            li.Label.IsVisible = true;
            li.Line.Fill = new Fill(System.Drawing.Color.FromArgb(128, 128, 255, 128));
            this.GraphPane.CurveList.TopMostCurveIndex = GraphPane.CurveList.Count; //To be up
            GraphPane.CurveList.Add(li);
        }

        
        public string unit { get; set; }
        bool _ScaleH;
        /// <summary>
        /// Switches higher-harmonic scaling and rescales at once when it is switched on. A change
        /// is also passed to the first ActDataPanelManaged found within ten parent levels, through
        /// its ActDataPanel_KLASA panel. Exceptions here are logged, not thrown.
        /// </summary>
        public bool ScaleH
        {
            get
            {
                return _ScaleH;
            }
            set {
                bool charnged = (value != _ScaleH);
                _ScaleH = value;

                try
                {
                    if (_ScaleH && ScaleByHigger())
                    {
                        AxisChange();
                        LimitScale();
                        this.Refresh();
                    }
                    if (charnged && true)
                    {
                        Control c = Parent;
                        for (int i = 0; i < 10; i++)
                        {
                            if (c == null) break;
                            var adpm = c as QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged;
                            if (adpm != null)
                            {
                                var adp = adpm.actDataPanel as QUADETOR.GUILib.TT.ActDataPanel_KLASA;
                                if (adp == null) break;
                                adp.RefreshScaleByHigh();
                                break;
                            }
                            c = c.Parent;
                        }
                    }
                }
                catch (Exception ee)
                {
                    log.Error(ee);
                }
            }
        }

        /// <summary>
        /// Adds a check item bound to ScaleH to the context menu each time the builder runs.
        /// </summary>
        void HarmonicGraf_ContextMenuBuilder(ZedGraph.ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraph.ZedGraphControl.ContextMenuObjectState objState)
        {
            ToolStripMenuItem sy = new ToolStripMenuItem(global::Resources.GlobalTR.ScaleByHigherHarmonics);
            sy.Checked = _ScaleH;
            sy.CheckOnClick = true;
            sy.CheckedChanged += item_CheckedChanged;
            menuStrip.Items.Add(sy);

            // The built-in default-scale item is extended to also restore step 1 and auto bounds
            // on both axes.
            var a = menuStrip.Items["set_default"];
            if (a != null) a.Click += item_Click;
       }        

        void item_Click(object sender, EventArgs e)
        {
            this.GraphPane.XAxis.Scale.MajorStep = 1;
            this.GraphPane.XAxis.Scale.MinAuto = true;
            this.GraphPane.XAxis.Scale.MaxAuto = true;
            this.GraphPane.YAxis.Scale.MinAuto = true;
            this.GraphPane.YAxis.Scale.MaxAuto = true;
            Refresh();
        }

        void item_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ScaleH = (sender as ToolStripMenuItem).Checked;
            }
        }

        /// <summary>
        /// Fits the Y axis to all points except those of order 1, so smaller harmonics fill the
        /// view; for bars, point index i matches hrms index i. Padding: with min 0, max grows by 5
        /// %; otherwise 5 % of the range is added on each side, so -2..8 becomes -2.5..8.5. Returns
        /// false and leaves the axis unchanged when min is not below max, for example when every
        /// value is 0.
        /// </summary>
        bool ScaleByHigger()
        {
            float min = 0.0f;
            float max = 0.0f;
            int n;
            CurveItem li;
            int sCount = GraphPane.CurveList.Count;
            for (int j = 0; j < sCount; j++)
            {
                li = GraphPane.CurveList[j];
                if (li.Label.Text == "PQ Limits") continue;
                n = li.Points.Count;
                float v;
                for (int i = 0; i < n; i++)
                {
                    if (hrms.Count > i && hrms[i] == 1) continue; // 1 harmonika
                    v = (float)li.Points[i].Y;
                    if (QUADETORConvert.IsNaNorInfinity(v)) continue;
                    if (max < v) max = v;
                    if (min > v) min = v;
                }
            }
            if (min == 0.0) max *= 1.05f;
            else
            {
                float diff = max - min;
                diff *= 0.05f;
                min -= diff;
                max += diff;
            }

            if (min < max)
            {
                GraphPane.YAxis.Scale.Min = min;
                GraphPane.YAxis.Scale.Max = max;
                return true;
            }
            else return false;
        }

        string HarmonicGraf_PointValueEvent(ZedGraph.ZedGraphControl sender, ZedGraph.GraphPane pane, ZedGraph.CurveItem curve, int iPt)
        {
            if (iPt < 0) return null;
            if (hrms == null) return null;
            // Points past the last order, such as those of the limit line, which has two per bar,
            // fall back to their Tag as a string.
            if (hrms.Count <= iPt) return curve.Points[iPt].Tag as string;

            // Get the point at this index
            float val = (float)curve.Points[iPt].Y;
            if (QUADETORConvert.IsNaNorInfinity(val)) return null;
            
            float reScale = 1;
            string eu = percent ? "%" : QUADETORConvert.GetPrefixUnit(unit, val, ref reScale);
            // For a curve labelled U1 at order 3, the text reads U1,3 = value plus a unit. In
            // supraharmonic mode, order 5 appears as ,g2900.
            string hrmHrms = supraharms ? ",g" + ( hrms[iPt] * 200 + 1900 ) : "," + hrms[iPt];
            
            return curve.Label.Text + hrmHrms +" = " + QUADETORConvert.DoubleToString(val * reScale, 3) + eu;
        }

        /// <summary>
        /// Paints one 55x18 box per non-NaN THD value to the right of the chart, stacked below a
        /// header box. The header appears only if at least one box was drawn. Box i uses the same
        /// channel fill and set border as the bars of row i.
        /// </summary>
        void HarmonicGraf_AfterPaintEvent(ZedGraph.ZedGraphControl sender, PaintEventArgs e)
        {
            if (THD == null) return;
            Graphics gr = e.Graphics;
            RectangleF rect = sender.GraphPane.Chart.Rect;
            int cnt = THD.Length;
            int x = (int)rect.Right + 2;
            int y = (int)rect.Top;
            float v;
            // used starts at 1, so the first value lands one row below the header slot at y.
            int used = 1;
            string txt;
            Rectangle rt;

            using (Brush br = new SolidBrush(this.cFore))
            using (StringFormat sf = new StringFormat())
            {

                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < cnt; i++)
                {
                    v = THD[i];
                    if (QUADETORConvert.IsNaN(v)) continue;


                    using (SolidBrush b = new SolidBrush(Color.FromArgb(50, color[i % ChanelsInSet])))
                    using (Pen pen = new Pen(colorSets[i / ChanelsInSet]))
                    {
                        rt = new Rectangle(x, y + used * 18, 55, 18);
                        gr.FillRectangle(b, rt);
                        gr.DrawRectangle(pen, rt);
                        txt = QUADETORConvert.DoubleToString(v, GridFunctions.Digits);
                        gr.DrawString(txt, Font, br, rt, sf);
                        used++;
                    }
                }
                if (used > 1)
                {
                    using (Pen pen = new Pen(this.cFore))
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(50, Color.Gray)))
                    {
                        rt = new Rectangle(x, y, 55, 18);
                        gr.FillRectangle(b, rt);
                        gr.DrawRectangle(pen, rt);
                        gr.DrawString(THDTxt + "[%]", Font, br, rt, sf);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks up the tooltip handler and the context menu builder.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HarmonicGraf";
            this.PointValueEvent += new ZedGraph.ZedGraphControl.PointValueHandler(this.HarmonicGraf_PointValueEvent);
            this.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.HarmonicGraf_ContextMenuBuilder);
            this.ResumeLayout(false);
        }

    }
}
