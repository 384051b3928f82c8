/*
 * Draws a three-pane, time-synchronised ZedGraph chart of a reactive power compensation run:
 * reactive power and its deltas on top, cos φ in the middle and compensator switching rows at the
 * bottom. SetData fills all panes from a Data object and stores the time range in dateMin/dateMax,
 * which gp_AxisChangeEvent then clamps the X axis to. SetData also fixes the curve order that the
 * context menu, legend clicks and SetCurveVisibility address by index. On pane 0, group visibility
 * lives in Label.IsVisible and single-curve visibility in the label font colour, and
 * SetCurveVisibility combines the two.
 */
namespace QCompensation {
    using System;
    using System.Collections.Generic;
    using ZedGraph;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using QUADETOR.Types;
    using static QCompensationPlugin;

    public class QCompGraph : ZedGraph.ZedGraphControl {
        /// <summary>
        /// Presents a shared double X array and a float Y array as ZedGraph points without copying
        /// them into PointPair objects up front.
        /// </summary>
        public class FloatYArray : IPointList {
            public float[] y;
            public double[] x;
            public FloatYArray(double[] x, float[] y) {
                this.x = x;
                this.y = y;
            }
            public PointPair this[int index] {
                get {
                    return new PointPair(this.x[index], this.y[index]);
                }
            }
            /// <summary>
            /// Count comes from x alone, so y must be at least as long as x or the indexer throws.
            /// </summary>
            public int Count { get { return x.Length; } }
            public object Clone() {
                // MemberwiseClone is shallow, so a clone shares the same x and y arrays.
                return this.MemberwiseClone();
            }
        }

        /// <summary>
        /// Turns a list of switch times into horizontal segments at a fixed height: consecutive
        /// pairs of times become segment ends, and every third point is NaN so the line breaks
        /// between pairs.
        /// </summary>
        public class BoolYArray : IPointList {
            /// <summary>
            /// Tooltip text shown for this row by the point-value and cursor-value handlers.
            /// </summary>
            public string Str;
            private List<double> times;
            /// <summary>
            /// Y height of every non-gap point and the row number CursorValueEvent matches against.
            /// </summary>
            public int index;
            /// <summary>
            /// One shared NaN point returned for every gap position.
            /// </summary>
            private PointPair nan = new PointPair(double.NaN, double.NaN);
            public BoolYArray(List<double> times, int index, Compensator c) {
                this.index = index;
                this.times = times;
                // The text holds the compensator's own description, the number of switch times and
                // its TotalSwitch value.
                Str = c.ToString() + "\r\nSwitch Number: "
                    + times.Count + "\r\nSwitch Time: " + c.TotalSwitch;
            }
            public PointPair this[int index] {
                get {
                    // Trace for external index i: i=0 → 1 → times[0]; i=1 → 2 → times[1]; i=2 → 3
                    // → NaN; i=3 → 4 → 8/3=2 → times[2]; i=4 → 5 → 10/3=3 → times[3]. Each pair of
                    // times therefore becomes a segment followed by a gap.
                    ++index;
                    if (index % 3 == 0) return nan;
                    index = index * 2 / 3;
                    return new PointPair(times[index], this.index);
                }
            }
            /// <summary>
            /// Every two times yield three points, so 4 times give 6 points. With an odd count such
            /// as 3, Count is 4 and the last time is plotted as a lone point.
            /// </summary>
            public int Count { get { return times.Count * 3 / 2; } }
            public object Clone() {
                return this.MemberwiseClone();
            }
        }


        private double dateMax;

        private IContainer components;
        /// <summary>
        /// double.MinValue marks that no data has been loaded yet, and gp_AxisChangeEvent skips
        /// clamping until SetData sets dateMin and dateMax.
        /// </summary>
        private double dateMin = double.MinValue;
        /// <summary>
        /// Главный график тестирования компенсации реактивной мощности
        /// Конструктор, подстраивающий класс из дизайнера
        /// </summary>
        public QCompGraph() {
            InitializeComponent();

            MasterPane mp = MasterPane;

            // Выключим масштабирование шрифтов при масштабировании окна
            mp.IsFontsScaled = false;

            // Очистим список панелей
            mp.PaneList.Clear();

            // Установим отступы между панелями
            mp.Margin.All = 5;

            //Включим отображение заголовка графика
            mp.Title.IsVisible = true;
            mp.Title.Text = "Reactive Power Compensation Simulation";

            // Расстояние между Graph Panes  
            mp.TitleGap = -0.2f;

            // Only horizontal zoom is allowed, and the X axes of all panes stay synchronised, so
            // every pane shows the same time window.
            this.IsShowHScrollBar = true;

            this.IsSynchronizeXAxes = true;

            this.IsShowPointValues = true;

            this.IsAutoScrollRange = true;

            this.IsEnableVZoom = false;
            this.IsEnableVPan = false;
            this.IsEnableHPan = false;

            // Right-clicks on the legend are intercepted on mouse down, and mouse up restores the
            // context menu.
            this.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(QCompGraph_MouseDownEvent);
            this.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(QCompGraph_MouseUpEvent);
            this.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(QCompGraph_MouseMoveEvent);

            this.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(QCompGraph_ContextMenuBuilder);

            GraphPane pane;
            // Добавим несколько Pane
            for (int i = 0; i < 3; i++) {
                pane = new GraphPane();
                pane.IsFontsScaled = false;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.XAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.Y2Axis.Title.FontSpec.Size = 12;
                pane.Y2Axis.Scale.FontSpec.Size = 12;

                pane.XAxis.Title.Text = "Time";

                // включим основные линии сетки пунктиром
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.DashOn = 2;
                pane.XAxis.MajorGrid.DashOff = 2;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.YAxis.MajorGrid.DashOn = 2;
                pane.YAxis.MajorGrid.DashOff = 2;

                // Сдвинем левую ось правее, чтобы на них можно было показывать
                // значения и деления
                pane.YAxis.MinSpace = 70;
                pane.Y2Axis.MinSpace = 30;
                pane.X2Axis.MinSpace = 8;

                // Вплотную убираем все GraphPane
                pane.Margin.All = 0;

                // Расстояние между Axis
                pane.XAxis.Title.Gap = -0.35f;

                // Тип оси времени
                pane.XAxis.Type = AxisType.Date;

                pane.AxisChangeEvent += new GraphPane.AxisChangeEventHandler(gp_AxisChangeEvent);

                // The two upper panes hide their time scale and title, so only the bottom pane
                // shows the time axis.
                if (i == 0) {
                    pane.IsBoundedRanges = true;
                    pane.Legend.Position = LegendPos.InsideTopRight;
                    pane.XAxis.Scale.IsVisible = pane.XAxis.Title.IsVisible = false;
                    pane.YAxis.Title.Text = "Q[var]";
                    // The scale labels and the axis title both pick the unit prefix from the same
                    // largest absolute axis limit, so the numbers match the title's prefix.
                    pane.YAxis.ScaleFormatEvent += ZedGraphExtras.Format(YAxis_ScaleFormatEventQ);
                    pane.YAxis.ScaleTitleEvent += YAxis_ScaleTitleEvent;
                } else if (i == 1) {
                    pane.IsBoundedRanges = true;
                    pane.Legend.IsVisible = false;
                    pane.XAxis.Scale.IsVisible = pane.XAxis.Title.IsVisible = false;
                    pane.YAxis.Title.Text = "cos φ";
                    pane.YAxis.ScaleFormatEvent += ZedGraphExtras.Format(YAxis_ScaleFormatEvent);

                } else {
                    pane.Legend.IsVisible = false;
                    pane.YAxis.Title.Text = "";

                }

                mp.Add(pane);
            }
            // Расположим панели в один столбец
            using (Graphics g = CreateGraphics()) {
                // SetLayout needs a Graphics for measuring, so a temporary one is created and
                // disposed here.
                mp.SetLayout(g, PaneLayout.SingleColumn);
            }
        }

        /// <summary>
        /// Строит контекстное меню. Добавляет пункты для показа групп кривых
        /// </summary>
        private void QCompGraph_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState) {
            menuStrip.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem item;
            // The indexes follow the curve order in SetData: 0–3 Qc, 4–7 Q, 8–11 ΔQc and 12–15 ΔQ.
            // The menu therefore needs SetData to have filled pane 0 with at least 16 curves. Each
            // item's check state is read from the first curve of its group.
            var curveList = this.MasterPane[0].CurveList;

            item = new ToolStripMenuItem("Q") { Checked = curveList[4].Label.IsVisible, CheckOnClick = true };
            item.CheckedChanged += tiQ_CheckedChanged;
            menuStrip.Items.Add(item);

            item = new ToolStripMenuItem("Qc") { Checked = curveList[0].Label.IsVisible, CheckOnClick = true };
            item.CheckedChanged += tiQc_CheckedChanged;
            menuStrip.Items.Add(item);

            item = new ToolStripMenuItem("ΔQ") { Checked = curveList[12].Label.IsVisible, CheckOnClick = true };
            item.CheckedChanged += tiQd_CheckedChanged;
            menuStrip.Items.Add(item);

            item = new ToolStripMenuItem("ΔQc") { Checked = curveList[8].Label.IsVisible, CheckOnClick = true };
            item.CheckedChanged += tiQdc_CheckedChanged;
            menuStrip.Items.Add(item);
        }

        private void tiQ_CheckedChanged(object sender, EventArgs e) {
            ShowGroup(sender, 4);
        }
        private void tiQc_CheckedChanged(object sender, EventArgs e) {
            ShowGroup(sender, 0);
        }
        private void tiQd_CheckedChanged(object sender, EventArgs e) {
            ShowGroup(sender, 12);
        }
        private void tiQdc_CheckedChanged(object sender, EventArgs e) {
            ShowGroup(sender, 8);
        }

        /// <summary>
        /// Sets the group flag on the labels of four consecutive curves starting at i, then
        /// recomputes each curve's real visibility so the single-curve toggles still apply.
        /// </summary>
        private void ShowGroup(object sender, int i) {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) return;

            var visible = item.Checked;

            var curveList = this.MasterPane[0].CurveList;
            curveList[i].Label.IsVisible = visible;
            curveList[i + 1].Label.IsVisible = visible;
            curveList[i + 2].Label.IsVisible = visible;
            curveList[i + 3].Label.IsVisible = visible;
            SetCurveVisibility(i);
            SetCurveVisibility(i + 1);
            SetCurveVisibility(i + 2);
            SetCurveVisibility(i + 3);
            Refresh();
        }

        private void SetCurveVisibility(int index) {
            var curve = this.MasterPane[0].CurveList[index];
            // A curve is drawn only when its group is on (label visible) and it has not been
            // greyed out individually (font colour black).
            var visible = curve.Label.FontSpec.FontColor == Color.Black && curve.Label.IsVisible;

            curve.IsVisible = visible;
            var c = this.MasterPane[1].CurveList;
            // Pane 1 shares the first indexes with pane 0 (0–3 compensated, 4–7 uncompensated).
            // Its last curve, the Limit line, is excluded, so only indexes below 8 are mirrored
            // there.
            if (index < c.Count - 1) c[index].IsVisible = visible;
        }

        bool QCompGraph_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e) {
            // Cursor values are shown only when the pointer is at or below the top of the
            // switching pane's chart area, where the tooltip also stays up longer.
            var visible = e.Y >= this.MasterPane[2].Chart.Rect.Top;
            this.IsShowCursorValues = visible;
            this.ToolTipPopDelay = visible ? 30000 : 5000;
            return false;
        }
        /// <summary>
        /// Проверяет пределы оси X. Если пределы выходят за диапазон дат,
        /// ограничивает их этим диапазоном
        /// </summary>
        void gp_AxisChangeEvent(GraphPane pane) {
            // Example with dateMin=10 and dateMax=20: a scale of 5..25 becomes 10..20. A window
            // lying wholly past one end, such as 22..30, has its other limit reset too, so it
            // becomes 10..20.
            if (dateMin != double.MinValue) {
                double min = pane.XAxis.Scale.Min;
                double max = pane.XAxis.Scale.Max;
                if (min < dateMin) {
                    pane.XAxis.Scale.Min = dateMin;
                } else if (min > dateMax) {
                    pane.XAxis.Scale.Min = dateMin;
                }

                if (max > dateMax) {
                    pane.XAxis.Scale.Max = dateMax;
                } else if (max < dateMin) {
                    pane.XAxis.Scale.Max = dateMax;
                }
            }
        }

        bool QCompGraph_MouseUpEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e) {
            // Re-enables the context menu that MouseDown turns off after a legend right-click.
            IsShowContextMenu = true;
            return false;
        }

        bool QCompGraph_MouseDownEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                var pane = this.MasterPane[0];
                var legend = pane.Legend;
                // Only right-clicks that hit a legend entry of pane 0 are handled. FindPoint gives
                // the curve index, which matches the CurveList order.
                if (legend.Rect.Contains(e.Location) && legend.FindPoint(e.Location, pane, 1, out int index)) {
                    IsShowContextMenu = false;
                    // Toggles the clicked curve: a grey label means it is currently hidden, so it
                    // becomes visible.
                    var visible = pane.CurveList[index].Label.FontSpec.FontColor != Color.Black;

                    // With Control alone held, the same phase is toggled in all four groups. For
                    // example, clicking ΔQ2c (index 9) gives 9%4=1, so curves 1, 5, 9 and 13 all
                    // take the clicked curve's new state.
                    if (ModifierKeys == Keys.Control) {
                        index %= 4;
                        ShowCurve(index, visible);
                        ShowCurve(index + 4, visible);
                        ShowCurve(index + 8, visible);
                        ShowCurve(index + 12, visible);
                    } else ShowCurve(index, visible);

                    Refresh();
                    // Returning true stops the control's default right-click handling for this
                    // click.
                    return true;
                }
            }
            return false;
        }

        private void ShowCurve(int index, bool visible) {
            // The label colour stores the single-curve toggle that SetCurveVisibility reads.
            this.MasterPane[0].CurveList[index].Label.FontSpec.FontColor = visible ? Color.Black : Color.Gray;
            SetCurveVisibility(index);
        }

        string YAxis_ScaleTitleEvent(Axis axis) {
            // Example: an axis from -2500 to 4000 gives 4000, which is above 1000, so the title is
            // "Q[kvar]". Values below 0.000001 and from 1 to 1000 get no prefix.
            double val = Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
            string pref;
            if (val < 0.000001) pref = "";
            else if (val < 0.001) pref = "µ";
            else if (val < 1) pref = "m";
            else if (val > 1e12) pref = "T";
            else if (val > 1e9) pref = "G";
            else if (val > 1e6) pref = "M";
            else if (val > 1000) pref = "k";
            else pref = "";

            return "Q[" + pref + "var]";
        }
        string YAxis_ScaleFormatEventQ(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore) {
            // Uses the same thresholds as YAxis_ScaleTitleEvent. With a limit of 4000, a tick at
            // 3000 is shown as "3". Below 0.000001 the raw value is printed.
            double total = Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
            if (total < 0.000001)
                return val.ToString("0.#######");
            if (total < 0.001) {
                val *= 1000000;
            } else if (total < 1) {
                val *= 1000;
            } else if (total > 1e12) {
                val /= 1e12;
            } else if (total > 1e9) {
                val /= 1e9;
            } else if (total > 1e6) {
                val /= 1e6;
            } else if (total > 1000) {
                val /= 1000;
            }
            return val.ToString("0.#######");
        }

        /// <summary>
        /// cos φ is stored on a 0–2 scale: values below 1 are capacitive and labelled C, and values
        /// above 1 encode 2 − cos φ as inductive, so 1.2 shows "0.8L" and 0.9 shows "0.9C". Ticks
        /// outside 0–2, beyond a small tolerance, are left blank.
        /// </summary>
        string YAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore) {
            float value = (float)val;

            if (value < -0.0000001 || value > 2 + 0.0000001) {
                return "";
            }
            if (value == 1) return "1";
            if (value < 1)
                return value.ToString("0.#####") + "C";
            return (2 - value).ToString("0.#####") + "L";
        }

        /// <summary>
        /// Заполнение реальными данными
        /// </summary>
        public void SetData(Data data) {
            SymbolType shape = SymbolType.None;
            // The X range is taken from the first and last samples, so Time needs at least one
            // element and is treated as ordered. These limits bound axis clamping and the flat
            // curves.
            double[] time = { data.Time[0], data.Time[data.Time.Length - 1] };
            dateMin = time[0];
            dateMax = time[1];

            GraphPane panel = this.MasterPane[0];
            panel.CurveList.Clear();
            // The order of these sixteen curves defines the indexes used by the context menu, the
            // legend toggles and the pane 1 mirroring.
            panel.AddCurve("Q1c", new FloatYArray(data.Time, data.Q1c), Color.DarkGreen, shape);
            panel.AddCurve("Q2c", new FloatYArray(data.Time, data.Q2c), Color.DarkBlue, shape);
            panel.AddCurve("Q3c", new FloatYArray(data.Time, data.Q3c), Color.DarkRed, shape);
            panel.AddCurve("3Qc", new FloatYArray(data.Time, data.QSc), Color.Black, shape);
            panel.AddCurve("Q1", new FloatYArray(data.Time, data.Q1), Color.LightGreen, shape);
            panel.AddCurve("Q2", new FloatYArray(data.Time, data.Q2), Color.LightBlue, shape);
            panel.AddCurve("Q3", new FloatYArray(data.Time, data.Q3), Color.LightSalmon, shape);
            panel.AddCurve("3Q", new FloatYArray(data.Time, data.QS), Color.LightGray, shape);

            panel.AddCurve("ΔQ1c", new FloatYArray(data.Time, data.dQ1c), Color.Green, shape);
            panel.AddCurve("ΔQ2c", new FloatYArray(data.Time, data.dQ2c), Color.Blue, shape);
            panel.AddCurve("ΔQ3c", new FloatYArray(data.Time, data.dQ3c), Color.Red, shape);
            panel.AddCurve("∑ΔQc", new FloatYArray(data.Time, data.dQSc), Color.Gray, shape);
            panel.AddCurve("ΔQ1", new FloatYArray(data.Time, data.dQ1), Color.YellowGreen, shape);
            panel.AddCurve("ΔQ2", new FloatYArray(data.Time, data.dQ2), Color.Cyan, shape);
            panel.AddCurve("ΔQ3", new FloatYArray(data.Time, data.dQ3), Color.Orange, shape);
            panel.AddCurve("∑ΔQ", new FloatYArray(data.Time, data.dQS), Color.DarkGray, shape);

            panel = this.MasterPane[1];
            panel.CurveList.Clear();
            // The first eight curves here line up by index with pane 0's Qc and Q groups, so
            // SetCurveVisibility can mirror them.
            panel.AddCurve("1c", new FloatYArray(data.Time, data.Cos1c), Color.DarkGreen, shape);
            panel.AddCurve("2c", new FloatYArray(data.Time, data.Cos2c), Color.DarkBlue, shape);
            panel.AddCurve("3c", new FloatYArray(data.Time, data.Cos3c), Color.DarkRed, shape);
            panel.AddCurve("3Pc", new FloatYArray(data.Time, data.CosSc), Color.Black, shape);
            panel.AddCurve("1", new FloatYArray(data.Time, data.Cos1), Color.LightGreen, shape);
            panel.AddCurve("2", new FloatYArray(data.Time, data.Cos2), Color.LightBlue, shape);
            panel.AddCurve("3", new FloatYArray(data.Time, data.Cos3), Color.LightSalmon, shape);
            panel.AddCurve("3P", new FloatYArray(data.Time, data.CosS), Color.DarkGray, shape);

            // The limit is drawn at 2 − rCos, placing it in the inductive half of the 0–2 cos φ
            // encoding.
            LineItem curve = panel.AddCurve("Limit", new FloatYArray(time, new float[] { 2 - data.rCos, 2 - data.rCos }), Color.Red, shape);
            curve.Line.Width = 2;
            curve.Line.Style = DashStyle.Dash;

            // Gives every label its own bold, borderless FontSpec. The loop runs before pane 2 is
            // refilled, so only the pane 2 curves from an earlier call are touched, and they are
            // then cleared.
            foreach (var pane in this.MasterPane.PaneList) {
                foreach (var c in pane.CurveList) {
                    var curv = c as LineItem;
                    if (curv != null) {
                        curv.Line.IsOptimizedDraw = true;
                        FontSpec fs = new FontSpec();
                        fs.Border.IsVisible = false;
                        fs.IsBold = true;
                        curv.Label.FontSpec = fs;
                    }
                }
            }

            panel = this.MasterPane[2];
            panel.CurveList.Clear();
            int index = data.sTime.Length;

            int count = 0;
            Color cc = Color.Black;
            // Each compensator gets one row at height Index+1, drawn as a flat baseline over the
            // whole time range plus a thick segment curve of its switching times.
            for (int i = 0; i < index; ++i) {
                Compensator c = data.comp[i];
                count = c.Index + 1;
                // The colour shows which single phase the compensator acts on. A compensator on
                // several phases, or on none, is black.
                if (c.Phase1 != 0 && c.Phase2 == 0 && c.Phase3 == 0)
                    cc = Color.Green;
                else if (c.Phase2 != 0 && c.Phase1 == 0 && c.Phase3 == 0)
                    cc = Color.Blue;
                else if (c.Phase3 != 0 && c.Phase1 == 0 && c.Phase2 == 0)
                    cc = Color.Red;
                else cc = Color.Black;

                panel.AddCurve(count.ToString(), new FloatYArray(time, new float[] { count, count }), cc, SymbolType.None);
                LineItem item = panel.AddCurve(count.ToString(),
                  new BoolYArray(data.sTime[i], count, data.comp[i]), cc, SymbolType.VDash);
                item.Symbol.Size = 5;
                item.Line.Width = 4;
            }
            panel.YAxis.Scale.Min = 0;
            // The Y range uses the row of the last compensator in the loop. With no compensators,
            // count stays 0 and the range is 0..1.
            panel.YAxis.Scale.Max = count + 1;

            // AxisChange recomputes the scales, which also fires the clamping handler, before the
            // redraw.
            AxisChange();
            Refresh();
        }
        string QCompGraph_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt) {
            if (pane == this.MasterPane[0]) {
                var val = (float)curve[iPt].Y;
                float coeff = 1;
                // Scales the value into a unit with a prefix for the tooltip, as the Q axis does.
                var prefix = QUADETORConvert.GetPrefixUnit("var", val, ref coeff);
                return curve.Label.Text + " = " + QUADETORConvert.DoubleToString(val * coeff, 4) + prefix;
            }
            if (pane == this.MasterPane[1]) {
                var val = (float)curve[iPt].Y;
                var name = curve.Label.Text;
                if (name == "3P") name = "3cos φ";
                else if (name == "3Pc") name = "3cos φc";
                else name = "cos φ" + name;
                // Applies the same 0–2 decoding as the axis labels. When the rounded text starts
                // with "1", the value is reported as exactly 1 under the readable curve name.
                if (val > 1) {
                    var s = QUADETORConvert.DoubleToString(2 - val, 4);
                    if (!s.StartsWith("1")) return "cos φ" + curve.Label.Text + " = " + s + "L";
                    return name + " = 1";
                }
                var str = QUADETORConvert.DoubleToString(val, 4);
                if (!str.StartsWith("1")) return "cos φ" + curve.Label.Text + " = " + str + "C";
                return name + " = 1";
            }
            if (pane == this.MasterPane[2]) {
                // Only segment curves carry tooltip text, and the flat baselines fall through to
                // an empty string.
                var c = curve.Points as BoolYArray;
                if (c != null) return c.Str;
            }
            return "";
        }

        string QCompGraph_CursorValueEvent(ZedGraphControl sender, GraphPane pane, Point mousePt) {
            if (pane == this.MasterPane[2]) {
                // Converts the pointer's Y to axis units and rounds to the nearest row, so 2.6
                // gives 3.1 and then 3. This matches the height stored in BoolYArray.index.
                int pos = (int)(pane.YAxis.Scale.ReverseTransform(mousePt.Y) + 0.5);
                foreach (var c in pane.CurveList) {
                    BoolYArray yArray = c.Points as BoolYArray;
                    if (yArray != null && yArray.index == pos) {
                        return yArray.Str;
                    }
                }
            }
            // Null means no cursor text is shown.
            return null;
        }

        #region Компонент конструктора
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                    components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Besides the designer layout, this wires the point-value and cursor-value handlers that
        /// supply the tooltip text.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // QCompGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QCompGraph";
            this.Size = new System.Drawing.Size(624, 424);
            this.PointValueEvent += QCompGraph_PointValueEvent;
            this.CursorValueEvent += QCompGraph_CursorValueEvent;
            this.ResumeLayout(false);

        }
        #endregion
    }

}
