/*
 * Drives the dashboard's trend strip, its main-archive summary grid and its voltage-event grid,
 * and the jumps from each of them to new trend graphs or archive tables. The ZedGraph handlers
 * draw a 30-pixel legend header over the curves and toggle a curve when that header is
 * double-clicked. A double-click elsewhere opens a new graph, or with Ctrl a table at the clicked
 * time; the context-menu builder stores the mouse X in the shared field x, which the table action
 * reads later. SetMain and SetVoltageEvents each read up to a configured number of archive rows,
 * aggregate them by row type, dispose the rows and bind the results to a grid, hiding the group on
 * empty or failing input. SetMain also stores mainRange, which NewMainGraph passes on, and the
 * voltage-event indicator drawing records two row borders in l1 and l2 for the grid's Paint
 * handler.
 */
namespace ENVIS.App.UI_panels
{
    public partial class PanelDashboard : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Opens a new trend window holding the curves that are visible in the given graph, using
        /// the JALTARO interval of the GrafN that hosts it.
        /// </summary>
        private void GoToTrendJaltaro(ZedGraph.ZedGraphControl graf)
        {
            // The graph control sits four parent levels below its GrafN host; if that chain is
            // broken or ends in another type, nothing happens.
            ENVIS.Facade.GrafN fm = graf.Parent?.Parent?.Parent?.Parent as ENVIS.Facade.GrafN;
            if (fm == null) return;
            System.Collections.Generic.List<ENVIS.Model.CurveData> cdl = new System.Collections.Generic.List<ENVIS.Model.CurveData>();
            // Hidden curves and curves whose Tag is not CurveData are skipped. The new graph gets
            // the result of each curve's Copy method, not the instance held by this graph.
            foreach (ZedGraph.CurveItem curve in graf.GraphPane.CurveList)
                if (curve.IsVisible && curve.Tag is ENVIS.Model.CurveData)
                    cdl.Add((curve.Tag as ENVIS.Model.CurveData).Copy());
            mainForm.AddNewGraf(null, cdl, null, null, fm.grInfo.JALTAROInterval);
        }

        /// <summary>
        /// Converts the horizontal pixel position x into a time and focuses the JALTARO table on
        /// that time.
        /// </summary>
        private void GoToTableJaltaro(ZedGraph.ZedGraphControl graf, int x)
        {
            // ReverseTransform maps the pixel to an XDate axis value, which is then turned into a
            // DateTime, so x must be in the graph's client coordinates.
            System.DateTime dateTime = ZedGraph.XDate.XLDateToDateTime(graf.GraphPane.XAxis.Scale.ReverseTransform(x));
            mainForm.panelUniJaltaro.setTimeAndFocusedRow(dateTime);
            mainForm.panelUniJaltaro.ShowDockPanel();
        }

        /// <summary>
        /// Replaces ZedGraph's default context menu with the two navigation entries.
        /// </summary>
        private void ZedGraf_ContextMenuBuilder(ZedGraph.ZedGraphControl sender, System.Windows.Forms.ContextMenuStrip menuStrip,
                                                System.Drawing.Point mousePt, ZedGraph.ZedGraphControl.ContextMenuObjectState objState)
        {
            // The click handlers receive no mouse position, so the X of the right-click is kept in
            // the field for GoToTableJaltaro_Click.
            x = mousePt.X;
            // Clearing removes ZedGraph's built-in items, so only the two entries below are
            // offered.
            menuStrip.Items.Clear();
            menuStrip.Items.Add(Resources.GlobalTR.GoToNewTrend, null, this.GoToTrendJaltaro_Click);
            menuStrip.Items.Add(Resources.GlobalTR.GoToTable, null, this.GoToTableJaltaro_Click);
        }

        private void GoToTrendJaltaro_Click(object sender, System.EventArgs e)
        {
            // The graph that was clicked is found through the menu item's owning ContextMenuStrip
            // and its SourceControl, which lets one handler serve several graphs.
            ZedGraph.ZedGraphControl graff = (((sender as System.Windows.Forms.ToolStripItem).Owner as System.Windows.Forms.ContextMenuStrip).SourceControl as ZedGraph.ZedGraphControl);
            GoToTrendJaltaro(graff);
        }
        private void GoToTableJaltaro_Click(object sender, System.EventArgs e)
        {
            ZedGraph.ZedGraphControl graff = (((sender as System.Windows.Forms.ToolStripItem).Owner as System.Windows.Forms.ContextMenuStrip).SourceControl as ZedGraph.ZedGraphControl);
            // Uses the X stored when the menu was built, not the current mouse position.
            GoToTableJaltaro(graff, x);
        }

        /// <summary>
        /// Double-click inside the top 30 pixels toggles one curve; anywhere else it opens a table
        /// (with Ctrl held) or a new trend.
        /// </summary>
        private bool ZedGraf_DoubleClickEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The 30-pixel band is the legend header drawn by ZedGraf_AfterPaintEvent.
            if (e.Y <= 30)
            {
                int n = sender.GraphPane.CurveList.Count;
                if (n > 0)
                {
                    // The header is split into n equal cells. For example, with width 400, four
                    // curves and a click at X=250, nn = 250*4/400 = 2, so the third curve is
                    // toggled.
                    int nn = e.X * n / sender.Width;
                    sender.GraphPane.CurveList[nn].IsVisible = !sender.GraphPane.CurveList[nn].IsVisible;
                    sender.Refresh();
                }
                // Returns true on both paths, so the double click counts as handled, even in the
                // header when there are no curves.
                return true;
            }

            // Only Ctrl on its own counts; Ctrl with Shift or Alt gives a value that is not equal
            // to Keys.Control, so the trend branch runs.
            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                GoToTableJaltaro(sender, e.X);
            else
                GoToTrendJaltaro(sender);
            return true;
        }

        /// <summary>
        /// Paints the legend header after ZedGraph draws: for each curve, a coloured title bar with
        /// name and unit, and below it a value taken from elmers.
        /// </summary>
        private void ZedGraf_AfterPaintEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.PaintEventArgs e)
        {
            ZedGraph.ZedGraphControl zedGraf = sender as ZedGraph.ZedGraphControl;
            if (zedGraf == null) return;
            ZedGraph.CurveList curveList = zedGraf.GraphPane.CurveList;
            int n = curveList.Count;
            if (n > 0)
            {
                // The cell layout is based on the clip rectangle, so it follows the width of the
                // area being repainted.
                System.Drawing.Rectangle r = e.ClipRectangle;
                int w = r.Width - 1;
                // For example, a clip width of 401 with four curves gives w = 400 and w1 = 100, so
                // curve i starts at x = 100*i.
                int w1 = w / n;
                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.StringFormat strF = new System.Drawing.StringFormat();
                strF.Alignment = System.Drawing.StringAlignment.Center;
                using (System.Drawing.Pen pen = new System.Drawing.Pen(zedGraf.cFore))
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(zedGraf.cFore))
                {
                    for (int i = 0; i < n; i++)
                    {
                        ZedGraph.CurveItem cur = curveList[i];
                        // The label is chosen from the curve's CurveData, so every curve in the
                        // list must carry CurveData in its Tag.
                        ENVIS.Model.CurveData cd = cur.Tag as ENVIS.Model.CurveData;
                        string txt;
                        // Three exact quantity names choose the Export, Inductive and Capacitive
                        // captions; any other name falls back to Import.
                        if (cd.velicina == "T/-A_-A_C")
                            txt = Resources.GlobalTR.Export;
                        else if (cd.velicina == "T/+R-R_+R_C")
                            txt = Resources.GlobalTR.Inductive;
                        else if (cd.velicina == "T/+R-R_-R_C")
                            txt = Resources.GlobalTR.Capacitive;
                        else
                            txt = Resources.GlobalTR.Import;
                        txt = txt + " [" + PanelArchivElektromeru.pref + cd.jednotka + "]";
                        // Visible curves use their own colour for the title bar, and hidden ones
                        // use gray, which shows the state that a header double-click toggles.
                        using (System.Drawing.SolidBrush brush1 = new System.Drawing.SolidBrush(cur.IsVisible ? cur.Color : System.Drawing.Color.Gray))
                        {
                            // The bar is 4 pixels wider than the cell and 14 high; the next cell's
                            // bar, drawn later, covers the overlap.
                            g.FillRectangle(brush1, new System.Drawing.Rectangle(w1 * i, 0, w1 + 4, 14));
                        }
                        // The vertical separator at the left edge of each cell spans the full
                        // 30-pixel header height.
                        g.DrawLine(pen, w1 * i, 0, w1 * i, 30);
                        g.DrawString(txt, f8, System.Drawing.Brushes.White, new System.Drawing.RectangleF(w1 * i, 0, w1, 30), strF);
                        // The value for curve i is elmers[i] divided by
                        // PanelArchivElektromeru.div, so elmers must follow the same order as the
                        // curve list and hold at least n entries.
                        txt = (elmers[i] / PanelArchivElektromeru.div).ToString(PanelArchivElektromeru.Format);
                        // The value text is drawn from y=12, so it sits just under the 14-pixel
                        // title bar.
                        g.DrawString(txt, f12, brush, new System.Drawing.RectangleF(w1 * i, 12, w1, 19), strF);
                    }
                    // Frames the whole header once, after all cells are drawn.
                    g.DrawRectangle(pen, 0, 0, w, 30);
                }
            }
        }
        /// <summary>
        /// Setting the effect to None refuses every drag over the graph, so no drop is accepted.
        /// </summary>
        private void ZedGraf_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }

        /// <summary>
        /// Adds a curve to grInf for the named property of the record in collection colNum; if the
        /// data store has no such property, nothing is added.
        /// </summary>
        private void AddCurve(ENVIS.Model.GrafInfo grInf, ENVIS.Model.SmpMeasNameDB record, byte colNum, string propName, int viewType)
        {
            // Unit, data type and name of the new CurveData all come from this property
            // description.
            QUADETOR.Types.PropDescMulty property = MainForm.dataSource.DataStore.GetProperty(propName, record, colNum, null);
            if (property != null)
                grInf.AddCurve(new ENVIS.Model.CurveData()
                {
                    jednotka = property.QuantityAtribute.unit,
                    measName = record,
                    velicina = property.Name,
                    collectionNum = colNum,
                    prop = property,
                    ViewType = viewType,
                    DataType = property.QuantityAtribute.DataType,
                });
        }

        /// <summary>
        /// Fills the main-archive summary grid: it reads up to DMainRows rows of archive 0 in the
        /// range dr, gathers per-quantity statistics through MinMax objects and binds one MainRow
        /// for each quantity that yields one.
        /// </summary>
        private void SetMain(ENVIS.Model.SmpMeasNameDB record, QUADETOR.Types.DateRange dr)
        {
            ENVIS.Model.RowCollection rows = null;
            try
            {
                // Cleared first, so a failed or empty load leaves no range from an earlier record
                // for NewMainGraph.
                mainRange = null;
                int max = MainForm.setup.DMainRows;
                // A limit of 0 turns the panel off, and records without a UniArch are not shown at
                // all.
                if (max == 0 || !record.identifyDB.IsUniArch)
                {
                    this.gcMain.Visible = false;
                    return;
                }
                System.DateTime first = System.DateTime.MinValue;
                System.DateTime last = System.DateTime.MaxValue, aggTime = System.DateTime.MinValue;
                System.Collections.Generic.List<MinMax> all = new System.Collections.Generic.List<MinMax>();
                // The order of this list matters: index 0 is frequency, and indexes 1 to 3 are the
                // first three U phases, which the check after the loop tests. There are 41 entries
                // in total, with the three line-to-line U entries last.
                all.Add(new MinMax("f","f", null));
                for (int i = 1; i <= 8; i++)
                    all.Add(new MinMax("U", "U", i.ToString()));
                for (int i = 1; i <= 8; i++)
                    all.Add(new MinMax("I", "I", i.ToString()));
                all.Add(new MinMax("P_avg_3P_C", "P_min_3P_C", "P_max_3P_C", "P_3P_C"));
                all.Add(new MinMax("Q_avg_3Q_C", "Q_min_3Q_C", "Q_max_3Q_C", "Q_3Q_C"));
                for (int i = 1; i <= 8; i++)
                    all.Add(new MinMax("Harmonics/THDU", "THDU", i.ToString()));
                all.Add(new MinMax("Harmonics/THDU", "THDU", "12"));
                all.Add(new MinMax("Harmonics/THDU", "THDU", "23"));
                all.Add(new MinMax("Harmonics/THDU", "THDU", "31"));
                for (int i = 1; i <= 8; i++)
                    all.Add(new MinMax("Harmonics/THDI", "THDI", i.ToString()));
                all.Add(new MinMax("U", "U", "12"));
                all.Add(new MinMax("U", "U", "23"));
                all.Add(new MinMax("U", "U", "31"));
                System.Collections.Generic.List<MinMax> avgMinMax = null;
                System.Collections.Generic.List<MinMax> avg = null;
                System.Collections.Generic.List<MinMax> avgMin = null;
                System.Collections.Generic.List<MinMax> avgMax = null;
                ENVIS.Facade.IDataSource dataSource = MainForm.dataSource;
                // Archive 0 is read with the row limit max; the caption later shows the count
                // against that limit.
                rows = dataSource.GetRows(record, new ENVIS.Model.ArchDescriptionDB(0,record.identifyDB), dr, dataSource.DefaultSession, max, false, true, true);
                bool avgMinMaxBool;
                bool newBool;
                // Taken before the loop, so the group is shown whenever any row came back, even if
                // every entry was null.
                bool isRows = rows.Count > 0;
                bool first0 = true;
                int cnt = 0;
                System.Type prevType = null;
                foreach (ENVIS.Model.UniArchiveBase ua in rows)
                {
                    if (ua == null) continue;
                    System.Type type = ua.GetType();
                    cnt++;
                    // Rows can mix record types. When the type changes, the property mapping is
                    // rebuilt, so MinMax.Set runs once per run of equal types and not once per
                    // row.
                    if (type != prevType)
                    {
                        if (first0)
                        {
                            // The time of the first non-null row starts mainRange; aggTime, the
                            // start shown in the caption, is derived from it and the row period.
                            first = ua.key.Time;
                            uint period = ua.Period;
                            // Short periods below 10000 that start within the first period seconds
                            // of a minute are aligned to the whole minute: with period 3000 and a
                            // first time of 10:15:02, 2 <= 3 gives 10:15:00. Otherwise one period
                            // is subtracted: a period of 600000 and 10:20:00 give 10:10:00.
                            if (period < 10000 && first.Second <= period / 1000)
                                aggTime = first.AddSeconds(-first.Second);
                            else
                                aggTime = first.AddMilliseconds(-period);

                            first0 = false;
                        }
                        // Fresh lists for each type, because the set of quantities that a type
                        // provides, and how they are read, can differ.
                        avgMinMax = new System.Collections.Generic.List<MinMax>();
                        avg = new System.Collections.Generic.List<MinMax>();
                        avgMin = new System.Collections.Generic.List<MinMax>();
                        avgMax = new System.Collections.Generic.List<MinMax>();

                        foreach (MinMax ac in all)
                        {
                            // Set returns false for quantities that this type lacks; its two out
                            // flags then choose which of the four lists, and so which Add method,
                            // handles the quantity for every row of the type.
                            if (ac.Set(type, out avgMinMaxBool, out newBool))
                            {
                                if (avgMinMaxBool)
                                {
                                    if (newBool)
                                        avgMinMax.Add(ac);
                                    else
                                        avgMin.Add(ac);
                                }
                                else
                                {
                                    if (newBool)
                                        avgMax.Add(ac);
                                    else
                                        avg.Add(ac);
                                }
                            }
                        }
                        prevType = type;
                    }
                    foreach (MinMax ac in avgMinMax)
                        ac.AddAvgMinMax(ua);
                    foreach (MinMax ac in avg)
                        ac.AddAvg(ua);
                    foreach (MinMax ac in avgMin)
                        ac.AddAvgMin(ua);
                    foreach (MinMax ac in avgMax)
                        ac.AddAvgMax(ua);
                    // Rows are taken in the order the data source returns them, so last is the
                    // time of the final non-null row.
                    last = ua.key.Time;
                }
                // first stays MinValue only when no non-null row was seen; the caption then shows
                // no range and mainRange stays null.
                if (first == System.DateTime.MinValue)
                    this.gcMain.Text = GetCaption(Resources.GlobalTR.Main, rows.Count, max);
                else
                {
                    mainRange = new QUADETOR.Types.DateRange(first, last);
                    this.gcMain.Text = GetCaption(Resources.GlobalTR.Main, rows.Count, max, new QUADETOR.Types.DateRange(aggTime, last));
                }
                // Disposed as soon as the statistics are built, and set to null so the finally
                // block does not dispose it again.
                rows.Dispose();
                rows = null;
                System.Collections.Generic.List<MainRow> lmr = new System.Collections.Generic.List<MainRow>();
                // When the first three U phases have no samples, the three line-to-line entries
                // are moved up directly after frequency.
                if (all[1].cnt == 0 && all[2].cnt == 0 && all[3].cnt == 0)
                {
                    // With 41 entries, ii is 40. Moving U31, then U23, then U12 from the end to
                    // index 1 leaves the order f, U12, U23, U31, because each removal shifts the
                    // next entry into index ii.
                    int ii = all.Count - 1;
                    MinMax item = all[ii];
                    all.RemoveAt(ii);
                    all.Insert(1, item);

                    item = all[ii];
                    all.RemoveAt(ii);
                    all.Insert(1, item);

                    item = all[ii];
                    all.RemoveAt(ii);
                    all.Insert(1, item);
                }
                foreach (MinMax ac in all)
                {
                    // CreateRow can return null; those quantities are left out of the grid.
                    MainRow mr = ac.CreateRow();
                    if (mr != null)
                        lmr.Add(mr);
                }
                this.gridMain.DataSource = lmr;
                QUADETOR.GUILib.GridFunctions.BestFitAllColumns(this.gridMain);
                // The group is shown whenever rows came back, even if no MainRow was created.
                this.gcMain.Visible = isRows;
            }
            catch (System.Exception err)
            {
                // Any failure is logged and hides the group instead of passing the error to the
                // caller.
                log.Error("Error in set main archive in Dashboard", err);
                this.gcMain.Visible = false;
            }
            finally
            {
                if (rows != null)
                    rows.Dispose();
            }
        }

        /// <summary>
        /// Opens a trend for the focused summary row over mainRange. The first point passed is the
        /// minimum when a Min or MinTime cell is focused, and the maximum otherwise.
        /// </summary>
        private void NewMainGraph()
        {
            MainRow mr = this.gvMain.GetFocusedRow() as MainRow;
            if (mr != null)
            {
                // Collection 0 matches archive 0, which SetMain reads.
                byte cn = 0;
                if (this.gvMain.FocusedColumn == this.colMin || this.gvMain.FocusedColumn == this.colMinTime)
                    mainForm.AddNewGrafUniStr(mainRange, record,
                        cn, mr.props, new ZedGraph.PointPair(new ZedGraph.XDate(mr.MinTime), mr.Min), new ZedGraph.PointPair(new ZedGraph.XDate(mr.MaxTime), mr.Max));
                else
                    mainForm.AddNewGrafUniStr(mainRange, record,
                        cn, mr.props, new ZedGraph.PointPair(new ZedGraph.XDate(mr.MaxTime), mr.Max), new ZedGraph.PointPair(new ZedGraph.XDate(mr.MinTime), mr.Min));
            }
        }
        /// <summary>
        /// Shows the universal archive table at the time of the focused row's minimum or maximum,
        /// chosen by the focused column in the same way as NewMainGraph.
        /// </summary>
        private void GoToMainTable()
        {
            MainRow mr = this.gvMain.GetFocusedRow() as MainRow;
            if (mr != null)
            {
                if (this.gvMain.FocusedColumn == this.colMin || this.gvMain.FocusedColumn == this.colMinTime)
                    mainForm.panelUni.setTimeAndFocusedRow(mr.MinTime);
                else
                    mainForm.panelUni.setTimeAndFocusedRow(mr.MaxTime);
                mainForm.panelUni.ShowDockPanel();
            }
        }

        /// <summary>
        /// Shows each row's Indicator text in the row header, and the Quantity caption when there
        /// is no MainRow, such as in the column header corner.
        /// </summary>
        private void gvMain_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            MainRow cr = this.gvMain.GetRow(e.RowHandle) as MainRow;
            e.Info.DisplayText = cr == null ? Resources.GlobalTR.Quantity : cr.Indicator;
            e.Info.ImageIndex = -1;
        }

        /// <summary>
        /// Formats float cells by multiplying with the row's mul factor and rounding to the grid's
        /// digit setting.
        /// </summary>
        private void gvMain_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Value is float)
            {
                MainRow mr = this.gvMain.GetRow(e.ListSourceRowIndex) as MainRow;
                if (mr != null)
                {
                    int n = QUADETOR.GUILib.GridFunctions.Digits;
                    // The frequency row gets at least 4 digits, matched by its exact Indicator
                    // text, so changing that text loses the extra precision.
                    if (mr.Indicator == "f [Hz]" && n < 4) n = 4;
                    e.DisplayText = QUADETOR.Types.QUADETORConvert.DoubleToString(mr.mul * (float)e.Value, n);
                }
            }
        }

        private void gvMain_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // Left double-click opens the table with Ctrl held and a trend otherwise, the same
            // split as on the graph.
            if (e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                    GoToMainTable();
                else
                    NewMainGraph();
            }
        }

        private void goToTrendToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            NewMainGraph();
        }

        private void goToTableToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            GoToMainTable();
        }
        /// <summary>
        /// Fills the voltage-event table: it reads up to DVERows rows of archive 5, sorts each
        /// event by its peak as a percentage of nominal voltage into seven rows and by duration
        /// into six columns, and records the event time in that cell.
        /// </summary>
        private void SetVoltageEvents(ENVIS.Model.SmpMeasNameDB record, QUADETOR.Types.DateRange dr)
        {
            ENVIS.Model.RowCollection rows = null;
            try
            {
                int max = MainForm.setup.DVERows;
                // A limit of 0 or a record without a UniArch hides the group, as in SetMain.
                if (max == 0 || !record.identifyDB.IsUniArch)
                {
                    this.gcVoltageEvents.Visible = false;
                    return;
                }
                ENVIS.Facade.IDataSource dataSource = MainForm.dataSource;
                rows = dataSource.GetRows(record, new ENVIS.Model.ArchDescriptionDB(5, record.identifyDB), dr, dataSource.DefaultSession, max, false, true, true);
                if (rows == null || rows.Count == 0)
                {
                    if (rows.Count == 0)
                    {
                        rows.Dispose();
                        rows = null;
                    }
                    this.gcVoltageEvents.Visible = false;
                    return;
                }
                // The caption shows the returned row count against the limit.
                this.gcVoltageEvents.Text = GetCaption(Resources.GlobalTR.VoltageEvents, rows.Count, max);
                // Dividing by unom turns volts into percent of nominal. The fallback 2.3 equals
                // the default Unom of 230 divided by 100.
                float unom = 2.3f;
                if (lastCfg != null)
                {
                    int indExtraA = lastCfg.GetConfIC("Install");
                    unom = lastCfg.GetValue<float>(indExtraA, "Unom", 230);
                    unom /= 100f;
                    byte cType = lastCfg.GetValue<byte>(indExtraA, "cType", 5);
                    // Configuration types 3 and 4 multiply the divisor by the square root of 3.
                    // For example, Unom 230 gives 2.3 * 1.732 ≈ 3.98, so a 400 V peak maps to
                    // about 100 percent.
                    if (cType == 3 || cType == 4)
                        unom *= (float)System.Math.Sqrt(3);
                }
                // The row order fixes the INN indexes below: 0 is u≥120, 1 is 120>u≥110, 2 to 5
                // are the four bands from 90 down to 5, and 6 is below 5.
                VERow[] ver = new VERow[] { new VERow("u≥120"), new VERow("120>u≥110"), new VERow("90>u≥80"), new VERow("80>u≥70"), new VERow("70>u≥40"), new VERow("40>u≥5"), new VERow("5>u") };

                QUADETOR.Types.PropertyDescEx maxC = null;
                QUADETOR.Types.PropertyDescEx td = null;
                System.Reflection.FieldInfo fPhase = null;
                System.Type prevType = null;
                foreach (ENVIS.Model.UniArchiveBase ua in rows)
                {
                    System.Type type = ua.GetType();
                    // The reflection lookups for Max_C, Time_Duration_C and Phase are repeated
                    // only when the row type changes.
                    if (type != prevType)
                    {
                        maxC = QUADETOR.Types.PropertyDescEx.GetByName2("Max_C", type);
                        td = QUADETOR.Types.PropertyDescEx.GetByName2("Time_Duration_C", type);
                        fPhase = type.GetField("Phase");
                        prevType = type;
                    }
                    // The phase is read but not used in the counting below.
                    byte phase = (byte)fPhase.GetValue(ua);
                    float mc = (float)maxC.GetValue(ua);
                    // For example, with unom 2.3 a Max_C of 253 gives 110, which falls into row 1
                    // (120>u≥110).
                    mc /= unom;

                    // Peaks from 90 up to below 110 percent match neither branch and are not
                    // counted.
                    if (mc >= 110)
                    {
                        // Time_Duration_C is taken as seconds and converted to milliseconds for
                        // the duration bands.
                        System.TimeSpan ts = System.TimeSpan.FromSeconds(System.Convert.ToDouble(td.GetValue(ua)));
                        int INN = (mc < 120) ? 1 : 0;
                        float f = (float)ts.TotalMilliseconds;
                        // Events shorter than 10 ms are dropped. The bands end at 200, 500, 1000,
                        // 5000 and 60000 ms, with each bound inclusive; longer events go into the
                        // last column. For example, 0.35 s is 350 ms and lands in c200ms.
                        if (f >= 10)
                        {
                            if (f <= 200)
                                ver[INN].c10ms.Add(ua.Time);
                            else if (f <= 500)
                                ver[INN].c200ms.Add(ua.Time);
                            else if (f <= 1000)
                                ver[INN].c500ms.Add(ua.Time);
                            else if (f <= 5000)
                                ver[INN].c1s.Add(ua.Time);
                            else if (f <= 60000)
                                ver[INN].c5s.Add(ua.Time);
                            else
                                ver[INN].c60s.Add(ua.Time);
                        }
                    }
                    else if (mc < 90)
                    {
                        System.TimeSpan ts = System.TimeSpan.FromSeconds(System.Convert.ToDouble(td.GetValue(ua)));

                        int INN;
                        // Maps the dip depth to rows 2 to 6. For example, 45 percent is below 70
                        // but at least 40, so it goes to row 4.
                        if (mc >= 80)
                            INN = 2;
                        else if (mc >= 70)
                            INN = 3;
                        else if (mc >= 40)
                            INN = 4;
                        else if (mc >= 5)
                            INN = 5;
                        else
                            INN = 6;

                        float f = (float)ts.TotalMilliseconds;
                        if (f >= 10)
                        {
                            if (f <= 200)
                                ver[INN].c10ms.Add(ua.Time);
                            else if (f <= 500)
                                ver[INN].c200ms.Add(ua.Time);
                            else if (f <= 1000)
                                ver[INN].c500ms.Add(ua.Time);
                            else if (f <= 5000)
                                ver[INN].c1s.Add(ua.Time);
                            else if (f <= 60000)
                                ver[INN].c5s.Add(ua.Time);
                            else
                                ver[INN].c60s.Add(ua.Time);
                        }
                    }
                }
                rows.Dispose();
                rows = null;
                // The array is bound directly, so all seven rows appear even when they hold no
                // events.
                this.gridVE.DataSource = ver;
                this.gcVoltageEvents.Visible = true;
            }
            catch (System.Exception err)
            {
                // Errors are logged and the group is hidden instead of passing the error to the
                // caller.
                log.Error("Error in set voltage events in Dashboard", err);
                this.gcVoltageEvents.Visible = false;
            }
            finally
            {
                if (rows != null)
                    rows.Dispose();
            }
        }
        /// <summary>
        /// Writes the voltage-band label in each row header and records the bottom edges of rows 1
        /// and 5 for the separator lines drawn in gridVE_Paint.
        /// </summary>
        private void gvVE_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            int i = e.RowHandle;
            VERow cr = this.gvVE.GetRow(i) as VERow;
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            e.Info.DisplayText = cr == null ? Resources.GlobalTR.Voltage + " [%]" : cr.text;
            e.Info.ImageIndex = -1;
            // The lines under rows 1 and 5 split the table into rows 0–1, 2–5 and row 6.
            if (i == 1)
                l1 = e.Bounds.Bottom - 1;
            else if (i == 5)
                l2 = e.Bounds.Bottom - 1;
        }

        /// <summary>
        /// Cells whose IntTime count is zero get a green tint; every other cell gets a red tint and
        /// the bold font.
        /// </summary>
        private void gvVE_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.CellValue is IntTime && ((IntTime)e.CellValue).Count == 0)
                e.Appearance.BackColor = QUADETOR.GUILib.GridFunctions.ChangeBackColor(e.Appearance.ForeColor, this.cGreen);
            else
            {
                e.Appearance.BackColor = QUADETOR.GUILib.GridFunctions.ChangeBackColor(e.Appearance.ForeColor, this.cRed);
                e.Appearance.Font = BFont;
            }
        }

        /// <summary>
        /// Draws the separators at the positions recorded during row-indicator drawing, then resets
        /// them to -1 so that only positions recorded again are drawn on a later paint.
        /// </summary>
        private void gridVE_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            if (l1 != -1)
                g.DrawLine(System.Drawing.Pens.DarkBlue, 2, l1, this.gridVE.Width - 3, l1);
            if (l2 != -1)
                g.DrawLine(System.Drawing.Pens.DarkBlue, 2, l2, this.gridVE.Width - 3, l2);

            l1 = -1;
            l2 = -1;
        }

        private void gvVE_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // Left double-click opens the PQ event table with Ctrl held, or the event graphs
            // otherwise.
            if (e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                    GoToPQEventTable();
                else
                    NewPQEventGraphs(record, mainForm, lastCfg);
            }
        }

        /// <summary>
        /// Shows a tooltip listing the event times of the cell under the mouse, when it holds an
        /// IntTime with at least one time.
        /// </summary>
        private void toolTipControllerVE_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = this.gvVE.CalcHitInfo(e.ControlMousePosition);
            if (info.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell) return;
            object v = this.gvVE.GetRowCellValue(info.RowHandle, info.Column);
            if (v is IntTime)
            {
                IntTime it = (IntTime)v;
                System.DateTime[] sa = it.GetTimes();
                int n = sa.Length;
                if (n > 0)
                {
                    string tt = Resources.GlobalTR.LastEvents + ":";
                    // Times are listed from the last array element back to the first, in local
                    // time with the full date and time pattern.
                    for (int i = n - 1; i >= 0; i--)
                       tt += "\r\n" + sa[i].ToLocalTime().ToString("F");
                    // The key joins row handle and field name, so moving to another cell produces
                    // a new tooltip.
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(info.RowHandle.ToString() + "_" + info.Column.FieldName, tt);
                }
            }
        }

        /// <summary>
        /// Opens one graph that combines the phase voltage curves with twelve named curves over the
        /// Max_C property of collection 5; when Max_C is missing, nothing opens.
        /// </summary>
        public static void NewPQEventGraphs(ENVIS.Model.SmpMeasNameDB record, MainForm mainForm, QUADETOR.Structures.UniversalConfigs uni)
        {
                string ph1 = "1";
                string ph2 = "2";
                string ph3 = "3";
                if (uni != null)
                {
                    int indExtraA = uni.GetConfIC("Install");
                    byte cType = uni.GetValue<byte>(indExtraA, "cType", 5);
                    // The same configuration types that scale unom in SetVoltageEvents switch the
                    // phase suffixes to the pairs 12, 23 and 31.
                    if (cType == 3 || cType == 4)
                    {
                        ph1 = "12";
                        ph2 = "23";
                        ph3 = "31";
                    }
                }
                System.Collections.Generic.List<ENVIS.Model.CurveData> lcd = new System.Collections.Generic.List<ENVIS.Model.CurveData>();
                QUADETOR.Types.PropDescMulty maxp;
            ENVIS.Model.UniDataStore uds = MainForm.dataSource.DataStore;
            byte collection = 5;
                maxp = uds.GetProperty("Max_C", record, collection, null);
                if (maxp != null)
                {
                    byte dev = 4;
                    System.Type[] types = uds.GetTypes(record, dev, null);
                    // The voltage curves are first looked up by U_U names in dev 4; if the first
                    // phase is not found there, the lookup switches to U_avg_U names in dev 0.
                    QUADETOR.Types.PropDescMulty Up = uds.GetProperty("U_U" + ph1 + "_C", "V", types);
                    if (Up == null)
                    {
                        dev = 0;
                        types = uds.GetTypes(record, dev, null);
                        Up = uds.GetProperty("U_avg_U" + ph1 + "_C", "V", types);
                        // In this branch each phase is added only if it is found, so there can be
                        // zero to three voltage curves.
                        if (Up != null)
                            lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                        Up = uds.GetProperty("U_avg_U" + ph2 + "_C", "V", types);
                        if (Up != null)
                            lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                        Up = uds.GetProperty("U_avg_U" + ph3 + "_C", "V", types);
                        if (Up != null)
                            lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    }
                    else
                    {
                        // Up is known to be present here, so the first phase is always added;
                        // phases 2 and 3 are added only if found.
                        lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                        Up = uds.GetProperty("U_U" + ph2 + "_C", "V", types);
                        if (Up != null)
                            lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                        Up = uds.GetProperty("U_U" + ph3 + "_C", "V", types);
                        if (Up != null)
                            lcd.Add(new ENVIS.Model.CurveData("V", Up, null, dev, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    }
                    // The twelve event curves all share the Max_C property and collection 5 and
                    // differ only in their first argument.
                    lcd.Add(new ENVIS.Model.CurveData("U1res", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U2res", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U3res", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("3Ures", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U1int", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U2int", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U3int", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("3Uint", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U1swell", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U2swell", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("U3swell", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    lcd.Add(new ENVIS.Model.CurveData("3Uswell", maxp, null, collection, 0, record, DevExpress.Xpo.Session.DefaultSession));
                    mainForm.AddNewGraf(null, lcd, null, null);
                }
        }
    }
}
