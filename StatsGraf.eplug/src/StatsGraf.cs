/*
 * Builds min/avg/max statistics charts for the numeric float properties of archive data. The
 * public CreateGraf creates one running-statistics object per property and files it both under its
 * archive and under its unit. Each unit's properties are split into panes by Divide, and
 * CreateGraphs packs those panes into charts. Rows are then read per archive, and every row
 * updates its archive's statistics. Each chart shows these statistics as two overlapped range bars
 * per property (min..avg and avg..max), and axis labels are rescaled with a unit prefix whenever
 * the data, zoom or scroll changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using Resources;
// ReSharper disable PossibleNullReferenceException

namespace StatsGraf.eplug
{
    public partial class StatsGraf : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// One chart's worth of panes; chart is set after the control is created and is used for
        /// the periodic and final refreshes.
        /// </summary>
        internal class PropsGraf
        {
            public StatsGraf chart;
            public List<PropsPane> Panes;

            public PropsGraf()
            {
                Panes = new List<PropsPane>();
            }

            /// <summary>
            /// Returns the units of at most five panes, matching the five Y axes (primary plus four
            /// secondary). Sets unit to the shared unit, or to null when any differ; an empty Panes
            /// leaves unit untouched. Example: panes V, V, A give {V, V, A, null, null} and unit
            /// null.
            /// </summary>
            public string[] GetUnits(ref string unit)
            {
                var res = new string[5];
                if (Panes == null)
                    return res;
                var cnt = Panes.Count;
                if (cnt == 0)
                    return res;
                if (cnt > 5)
                    cnt = 5;
                var u0 = Panes[0].Unit;
                unit = u0;
                for (var i = 0; i < cnt; i++)
                {
                    var u = Panes[i].Unit;
                    if (unit != u)
                        unit = null;
                    res[i] = u;
                }
                return res;
            }

            /// <summary>
            /// Packs panes greedily into charts and removes the panes it takes from the caller's
            /// list. Each pane costs its property count plus one, which matches the pane weight in
            /// SetData. Example with sizes 10, 10, 10: pass 1 takes the first (stats 11), then the
            /// second (10 + 11 = 21 ≤ 25, stats 22), and skips the third (10 + 22 &gt; 25). Pass 2
            /// takes the third, and pass 3 finds nothing left.
            /// </summary>
            public static List<PropsGraf> CreateGraphs(List<PropsPane> Panes)
            {
                const int MaxStats = 25;
                const int MaxPanes = 5;
                var res = new List<PropsGraf>();
                PropsGraf graf;
                int stats, panes, prusat;

                var np = Panes.Count;
                for (var j = 0; j < 100; j++)
                {
                    graf = new PropsGraf();
                    stats = 0;
                    panes = 0;
                    for (var i = 0; i < np; i++)
                    {
                        var pane = Panes[i];
                        prusat = pane.Props.Count;
                        // A pane is taken only if its properties fit into the room left in the
                        // current chart; otherwise it waits for a later pass.
                        if (prusat + stats <= MaxStats)
                        {
                            panes++;
                            stats += prusat + 1;
                            graf.Panes.Add(pane);
                            Panes.RemoveAt(i);
                            np--;
                            i--;
                            // A chart ends once it is full or holds five panes, which are the five
                            // pane/axis slots the designer provides.
                            if (stats >= MaxStats || panes >= MaxPanes)
                                break;
                        }
                    }
                    // An empty chart can only mean that every remaining pane has more than 25
                    // properties. Each such pane (for example a Sharm9 pane of up to 35) gets a
                    // chart of its own.
                    if (stats == 0)
                    {
                        for (var i = 0; i < np; i++)
                        {
                            graf = new PropsGraf();
                            graf.Panes.Add(Panes[i]);
                            res.Add(graf);
                        }
                        break;
                    }
                    res.Add(graf);
                }

                return res;
            }
        }

        /// <summary>
        /// Properties that share one unit and are drawn together in one diagram pane.
        /// </summary>
        internal class PropsPane
        {
            public string Unit;
            public List<PropStats> Props;

            public PropsPane(string Unit)
            {
                this.Unit = Unit;
                Props = new List<PropStats>();
            }

            /// <summary>
            /// Appends new panes to panes; this pane itself is not added. With at most Max
            /// properties they are cut into Max-sized panes in order. Otherwise, harmonic and
            /// Sharm9 properties are set aside by subgroup and the rest are chunked. Example with
            /// Max 25: subgroups of 40 and 10 harmonics (50 &gt; 25) give panes of 25, 15 and 10.
            /// </summary>
            public void Divide(List<PropsPane> panes, int Max)
            {
                PropsPane pane = null;
                var cnt = Props.Count;
                if (cnt > Max)
                {
                    string group, subgroup;
                    var hrms = new Dictionary<string, List<PropStats>>();
                    var hc = 0;
                    var hr = 0;
                    for (var i = 0; i < cnt; i++)
                    {
                        var ps = Props[i];
                        group = ps.prop.QuantityAtribute.group;
                        subgroup = ps.prop.QuantityAtribute.subgroup;
                        var Sh9 = group == "Sharm9/Ush" ||
                                       group == "Sharm9/Ish";
                        // Once a Sharm9 property is seen, Max stays 35 for the rest of the call,
                        // including the chunking of later non-harmonic properties.
                        if (Sh9)
                            Max = 35;
                        if (group == "Harmonics/Uh" ||
                            group == "Harmonics/Ih" ||
                            group == "Harmonics/Uih" ||
                            group == "Harmonics/Iih" ||
                            group == "Harmonics/φUh" ||
                            group == "Harmonics/φIh" || Sh9)
                        {
                            if (!hrms.TryGetValue(subgroup, out var hrmp))
                            {
                                hrmp = new List<PropStats>();
                                hrms.Add(subgroup, hrmp);
                            }
                            hrmp.Add(ps);
                            hr++;
                            continue;
                        }

                        // hc counts only non-harmonic properties, so a new pane starts after every
                        // Max of them.
                        if (hc % Max == 0)
                        {
                            pane = new PropsPane(Unit);
                            panes.Add(pane);
                        }
                        pane.Props.Add(ps);
                        hc++;
                    }

                    // Too many harmonics in total: each subgroup starts its own pane and is split
                    // every Max. Otherwise all harmonics share a single pane.
                    if (hr > Max)
                    {
                        foreach (var kv in hrms)
                        {
                            var hrmp = kv.Value;
                            cnt = hrmp.Count;
                            for (var i = 0; i < cnt; i++)
                            {
                                if (i % Max == 0)
                                {
                                    pane = new PropsPane(Unit);
                                    panes.Add(pane);
                                }
                                pane.Props.Add(hrmp[i]);
                            }
                        }
                    }
                    else if (hr > 0)
                    {
                        pane = new PropsPane(Unit);
                        panes.Add(pane);
                        foreach (var kv in hrms)
                            pane.Props.AddRange(kv.Value);
                    }
                }
                else
                {
                    for (var i = 0; i < cnt; i++)
                    {
                        if (i % Max == 0)
                        {
                            pane = new PropsPane(Unit);
                            panes.Add(pane);
                        }

                        pane.Props.Add(Props[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Running statistics for one property. min and max start at the float extremes, so the
        /// first accepted value replaces both. avg is 0/0 (NaN) while cnt is 0, which is why
        /// SetData checks cnt first.
        /// </summary>
        internal class PropStats
        {
            public double sum;
            public float min, max;
            public int cnt;

            public float avg => (float) (sum / cnt);

            public PropertyDescEx prop;
            public string Name;

            public PropStats(PropertyDescEx prop, bool Temp, bool SimonPQ)
            {
                this.prop = prop;
                Name = prop.GetUserName(Temp, SimonPQ);
                sum = 0;
                min = float.MaxValue;
                max = float.MinValue;
                cnt = 0;
            }

            public void Add(QuadetorStructure data)
            {
                // Non-float values and values that QUADETORConvert.IsNaNInfinityOrMaxMin rejects are
                // skipped and do not count toward cnt.
                if (!(prop.GetValue(data) is float val)) return;
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val)) return;
                cnt++;
                sum += val;
                if (min > val)
                    min = val;
                if (max < val)
                    max = val;
            }
        }

        /// <summary>
        /// Progress bar shown only on docked charts; it is disposed by the final RefreshData(-1).
        /// </summary>
        private ProgressBarControl pb;
        /// <summary>
        /// Base unit per Y axis: index 0 is the primary axis, 1 to 4 the secondary axes. CreateGraf
        /// replaces it with the GetUnits result.
        /// </summary>
        private string[] Unit = new[] {"", "V", "V", "V", "V"};
        /// <summary>
        /// Prefix multiplier per Y axis, filled by GetPrefixUnit in CustomDrawAxisLabel and applied
        /// to that axis's tick labels.
        /// </summary>
        private double[] mul = new[] {1D, 1D, 1D, 1D, 1D};
        /// <summary>
        /// Set by new data, zoom and scroll so that the next axis-label draw recomputes the
        /// prefixes and axis titles.
        /// </summary>
        private bool rangechanged = false;

        private StatsGraf(bool isNL)
        {
            InitializeComponent();
            Translate();

            // Nastavení barev
            var palette = chartControl1.GetPaletteEntries(2);
            // Series 2 to 9 are the Min/Max pairs of the secondary panes. Even (Min) series get
            // the first palette entry and odd (Max) series the second.
            SetFromPalette(chartControl1.Series[2], palette[0]);
            SetFromPalette(chartControl1.Series[3], palette[1]);
            SetFromPalette(chartControl1.Series[4], palette[0]);
            SetFromPalette(chartControl1.Series[5], palette[1]);
            SetFromPalette(chartControl1.Series[6], palette[0]);
            SetFromPalette(chartControl1.Series[7], palette[1]);
            SetFromPalette(chartControl1.Series[8], palette[0]);
            SetFromPalette(chartControl1.Series[9], palette[1]);

            var ta = chartControl1.Annotations[0] as TextAnnotation;
            // The non-licence annotation is shown only when the plugin is not licensed.
            if (isNL)
            {
                ta.Text = QUADETOR.GUILib.TT.Reports.Report_UT.GetNonLicenceText();
                ta.Visible = true;
            }
            else
                ta.Visible = false;
        }

        /// <summary>
        /// Returns null when no float property is found, and otherwise one StatsGraf per packed
        /// chart. A session opened here is disposed in finally. A transaction is used only for
        /// uni-archive records on that own session.
        /// </summary>
        public static List<Control> CreateGraf(SmpMeasNameDB record, 
            DateRange range, List<ArchProps> ArchProps,
            IDataSource ds, DockManager DM, IOperationManager OM, IDisposable session, bool showMesages)
        {
            #region Deklarace
            bool isNL = !(new VerifyPluginLicense().isPluginLicensed(typeof (StatsGrafPlugin)));
            var res = new List<Control>();
            //function variables
            ContainerControl frm = DM == null ? null : DM.Form;
            List<RowCollection> rowCollectionList;
            bool isKv, isSimon, UniMeas;
            isKv = record.identifyDB.Identifycation.isDeviceType(new[] {EDeviceType.KV});
            isSimon = record.identifyDB.Identifycation.isDeviceType(new[] {EDeviceType.SimonPQ});
            #endregion
            #region Vytvoření struktur (archiv + vlastnosti + vyrovnávací paměť)
            
            // Per archive, the statistics that each of its rows must update. The same PropStats
            // objects are also placed in propsUnits, so filling them here changes what the panes
            // draw.
            var archList = new Dictionary<ArchDescriptionDB, List<PropStats>>();
            //archiv data
            ArchDescriptionDB arch;
            //list vlastnosti v archivu + min, max, avg, ...
            List<PropStats> props;
            //Vlastnosti v jednotkách
            var propsUnits = new Dictionary<string, PropsPane>();
            //proměnné
            string unit;
            PropStats ps;
            PropsPane pp;

            foreach (var propsArchiv in ArchProps)
            {
                if (propsArchiv.Props == null || propsArchiv.Props.Count <= 0)
                    continue;
                foreach (var p in propsArchiv.Props)
                {
                    // Neznámá vlastnost nebo ne číselná
                    if (p == null || p.GetReturnType() != typeof(float))
                        continue;
                    ps = new PropStats(p, isKv, isSimon);
                    //Funkce
                    arch = propsArchiv.arch;
                    unit = p.QuantityAtribute.unit;
                    if (!archList.TryGetValue(arch, out props))
                    {
                        props = new List<PropStats>();
                        archList.Add(arch, props);
                    }
                    props.Add(ps);
                    //jednotky
                    if (!propsUnits.TryGetValue(unit, out pp))
                    {
                        pp= new PropsPane(unit);
                        propsUnits.Add(unit, pp);
                    }
                    pp.Props.Add(ps);
                }
            }

            //Není co zobrazit:
            if (archList.Count == 0)
                return null;
            var DataBaseTransaction = false;            
            var paramSession = session == null;
            if (paramSession)
                session = ds.NewSession();
            rowCollectionList = null;

            try
            {
                int count = 0;
                rowCollectionList = new List<RowCollection>();
                RowCollection rowCollection;
                #endregion
                #region Download
                // Progress starts at zero operations and grows as each archive's rows are fetched.
                var Download = new DownloadProgressSummary((uint)count, null);
                OM.ReportProgress(Download, null);
                DataBaseTransaction = record.identifyDB.IsUniArch && paramSession;
                if (DataBaseTransaction)
                    ds.DataStore.BeginTransactionG(session as Session);
                
                // All archives are fetched before any chart is built, so the total row count can
                // serve as the progress bar maximum.
                foreach (var KV in archList)
                {
                    rowCollection = ds.GetRows(record, KV.Key, range, session, 0,
                                               false, false, true);
                    rowCollectionList.Add(rowCollection);
                    count += rowCollection.Count;
                    Download.OperationCount = (uint)count;
                    OM.ReportProgress(Download, null);
                }
                #endregion
                #region Create grafs
                
                // Only the first chart's dock panel is shown; later panels are added but not
                // shown.
                UniMeas = true;
                var PropsGrafs = new List<PropsPane>();
                foreach (var KV in propsUnits)
                {
                    // 25 equals MaxStats in CreateGraphs, so an ordinary pane always fits in an
                    // empty chart.
                    KV.Value.Divide(PropsGrafs, 25);
                }
                var grafs = PropsGraf.CreateGraphs(PropsGrafs);
                // Drawing on the form is suspended while the panels are built and is resumed in
                // finally even on failure.
                if (frm != null)
                    Suspend(frm);
                try
                {
                    StatsGraf chart;
                    
                    foreach (var graf in grafs)
                    {
                        chart = CreateGraf(DM, frm, record, count, UniMeas, graf, isNL);
                        UniMeas = false;
                        graf.chart = chart;
                        res.Add(chart);
                    }
                    
                }
                finally
                {
                    if (frm != null)
                        Resume(frm);
                }
                #endregion
                #region Naplnění dat do struktur
                // rowCollectionList was filled in this same dictionary order, and archList is not
                // changed in between, so position matches each archive to its rows.
                var position = 0;
                count = 0;
                
                foreach (var KV in archList)
                {
                    rowCollection = rowCollectionList[position];
                    position++;
                    foreach (var structure in rowCollection)
                    {

                        // Canceling leaves this archive's rows. Each later archive also stops at
                        // its first row, but the final refresh below still runs.
                        if (OM.isCanceling)
                            break;
                        foreach (var prop in KV.Value)
                        {
                            prop.Add(structure);
                        }

                        #region progress update

                        // Progress is reported every 1000 rows. Charts are redrawn every 10000
                        // rows, and only when docked, where a panel and progress bar exist.
                        count++;
                        if (count % 1000 != 0)
                            continue;
                        Download.OperationsCompleted = count;
                        OM.ReportProgress(Download, null);
                        if (DM != null)
                            if (count % 10000 == 0)
                            {
                                foreach (var graf in grafs)
                                {
                                    graf.chart.RefreshData(count, graf.Panes);
                                }
                            }

                        #endregion
                    }

                    rowCollection.Dispose();
                }

                // The final refresh passes -1, which removes the progress bar after the data is
                // drawn.
                foreach (var graf in grafs)
                    graf.chart.RefreshData(-1, graf.Panes);
                Download.OperationsCompleted = count;
                OM.ReportProgress(Download, null);
                #endregion
            }
            finally
            {
                // Row collections are disposed and the transaction is committed here, even when
                // reading fails or is canceled.
                if (rowCollectionList != null)
                    foreach (var row in rowCollectionList)
                    {
                        row.Dispose();
                    }

                if (DataBaseTransaction)
                    ds.DataStore.CommitTransactionG(session as Session);
                if (paramSession)
                    session.Dispose();
            }

            return res;
        }

        /// <summary>
        /// Suspend and Resume run the drawing toggles on c's thread through CallDelegate.
        /// </summary>
        private static void Suspend(Control c)
        {
            CallDelegate(() => {QUADETOR.GUILib.GuiHelper.SuspendDrawing(c); }, c);
        }

        private static void Resume(Control c)
        {
            CallDelegate(() => QUADETOR.GUILib.GuiHelper.ResumeDrawing(c), c);
        }

        /// <summary>
        /// Pane i uses series 2i and 2i+1. Pane 0 is the default pane, and pane i &gt; 0 is
        /// diagram.Panes[i - 1], which is made visible. The weight is the property count plus 1 (10
        /// properties give 11), so pane sizes follow their contents; unused panes stay hidden.
        /// </summary>
        private void SetData(List<PropsPane> panes)
        {
            const double panedist = 1.0;
            chartControl1.BeginInit();
                
                var np = panes.Count;
                var diagram = chartControl1.Diagram as XYDiagram;
                for (var i = 0; i < np; i++)
                {
                    var props = panes[i].Props;
                    SetData(props, i);
                    if (i > 0)
                    {
                        var pane = diagram.Panes[i-1];
                        if (pane.Weight != props.Count + panedist)
                            pane.Weight = props.Count + panedist;
                        if (!pane.Visible)
                            pane.Visible = true;
                    }
                    else if (diagram.DefaultPane.Weight != props.Count + panedist)
                        diagram.DefaultPane.Weight = props.Count + panedist;
                }
                // New data changes the value range, so the axis prefixes are recomputed on the
                // next label draw.
                rangechanged = true;
            chartControl1.EndInit();
        }

        private void SetData(List<PropStats> props, int index)
        {
            // index << 1 doubles the pane index; for pane 2 these are series 4 (Min) and 5 (Max).
            var s1 = chartControl1.Series[index << 1].Points;
            var s2 = chartControl1.Series[(index << 1) + 1].Points;
            s1.Clear();
            s2.Clear();
            foreach (var prop in props)
            {
                // A property with no accepted values gets only a valueless Min point, so its name
                // still appears as an argument without a bar.
                if (prop.cnt > 0)
                {
                    var avg = prop.avg;
                    s1.Add(new SeriesPoint(prop.Name, new double[] {prop.min, avg}));
                    s2.Add(new SeriesPoint(prop.Name, new double[] {avg, prop.max}));
                }
                else
                    s1.Add(new SeriesPoint(prop.Name));
            }
        }


        /// <summary>
        /// Runs on this control's thread and does nothing once the control is disposed. Progress -1
        /// disposes the progress bar, and any other value moves it. Returns whether the call was
        /// marshalled through Invoke.
        /// </summary>
        private bool RefreshData(int Progress, List<PropsPane> panes)
        {
            return CallDelegate(() =>
                    {
                        if (IsDisposed)
                            return;
                        if (panes != null)
                        {
                            SetData(panes);
                        }

                        if (pb != null)
                        {
                            if (Progress == -1)
                            {
                                pb.Dispose();
                                pb = null;
                            }
                            else
                                pb.Position = Progress;
                        }
                    }, this);
        }

        /// <summary>
        /// Centres the bar vertically with 20-pixel side margins; max is the total row count.
        /// </summary>
        private void CreateProgressBar(int max)
        {
            pb = new ProgressBarControl();
            pb.Parent = this;
            pb.Location = new Point(20, (Height - pb.Height) / 2);
            pb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pb.Width = Width - 40;
            pb.Position = 0;
            pb.Properties.Maximum = max;
            pb.Properties.ShowTitle = true;
            pb.BringToFront();
        }

        /// <summary>
        /// The bracketed unit is added to the panel titles only when every pane shares one unit.
        /// Without DM the chart is built on the calling thread, with no panel and no progress bar.
        /// With DM it is built inside a new dock panel on frm's thread.
        /// </summary>
        static StatsGraf CreateGraf(DockManager DM, ContainerControl frm, SmpMeasNameDB record, int max, bool showPanel, PropsGraf pg, bool isNL)
        {
            StatsGraf chart = null;
            string unit = null;
            var units = pg.GetUnits(ref unit);
            if (unit != null)
                unit = "[" + unit + "]";
            if (DM == null)
            {
                chart = new StatsGraf(isNL);
                chart.Unit = units;
                chart.SetData(pg.Panes);
            }
            else
            {
                CallDelegate(() =>
                    {
                        var panel =
                            GuiHelper.AddPanel(DM, null, GuiHelper.OtherTag);
                        panel.Text = GlobalTR.StatGraph + ": " + record.
                                                               MeasurementPath + 
                                                               unit;
                        panel.TabText = GlobalTR.SG_StaticticalGraphShort + ":" + record.
                                                               MeasurementPath + 
                                                               unit;
                            chart = new StatsGraf(isNL);
                            chart.Unit = units;
                            chart.SetData(pg.Panes);
                            chart.Dock = DockStyle.Fill;
                            chart.CreateProgressBar(max);
                            panel.Controls.Add(chart);
                            if (showPanel)
                                panel.Show();
                    }, frm);
            }

            return chart;
        }
        #region CallDelegate
        /// <summary>
        /// <para>Typické používání CallDelegate z netřídního objektu metoda nebo funkce</para>
        ///  funkce() { Methoda(); }
        ///  
        /// </summary>
        /// <param name="Del">funkce volání např.:()=> {this.BackGourndCalc(graphOption);}</param>
        /// <param name="cntrl">this,this.parent,(controlName).X</param>
        /// <returns>true - zaručuje vykonn v thredu controlName pokud není nullable -false řtídní thread x nullable(No better solution)</returns>
        private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
        {
            bool res = false;
            InvalidOperationException ex3 = null;
            // InvalidOperationException from Del is captured inside the invoked wrapper and
            // rethrown after the call, so Invoke itself does not throw it.
            SimpleDelegate OpCancel = delegate
            {
                try
                {
                    Del();
                }
                catch (InvalidOperationException ex)
                {
                    ex3 = ex;
                }
            };

            // Marshals only when another thread owns a created handle. If Invoke throws
            // InvalidOperationException, Del runs directly on the calling thread and the method
            // returns false.
            if (cntrl != null && cntrl.InvokeRequired && cntrl.IsHandleCreated)
                try
                {
                    cntrl.Invoke(OpCancel); //delegat cntrl control (Object form or panel, etc threads)
                    res = true;
                }
                catch (System.InvalidOperationException)
                {
                    Del();
                }
            else
            {
                Del();
            }
            if (ex3 != null)
                throw ex3;
            return res;
        }
        #endregion
        
        /// <summary>
        /// Index 0 is the primary axis and 1 to 4 are SecondaryAxesY[index - 1], matching the pane
        /// index in SetData and the Unit and mul indices.
        /// </summary>
        AxisYBase GetAxY(int index)
        {
            if (index == 0)
                return (chartControl1.Diagram as XYDiagram).AxisY;
            return (chartControl1.Diagram as XYDiagram).SecondaryAxesY[index-1];
        }

        /// <summary>
        /// Same index rule as GetAxY, for the X axes.
        /// </summary>
        AxisXBase GetAxX(int index)
        {
            if (index == 0)
                return (chartControl1.Diagram as XYDiagram).AxisX;
            return (chartControl1.Diagram as XYDiagram).SecondaryAxesX[index-1];
        }
        

        private void chartControl1_Zoom(object sender, ChartZoomEventArgs e)
        {
            rangechanged = true;
        }

        private void chartControl1_Scroll(object sender, ChartScrollEventArgs e)
        {
            rangechanged = true;
        }

        private void chartControl1_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            // The Min series spans min..avg and the Max series avg..max (see SetData), so each
            // element shows both ends of its own bar.
            foreach (var group in e.CrosshairElementGroups)
                foreach (var element in group.CrosshairElements)
                {
                    var values = element.SeriesPoint.Values;
                    // Valueless points, added for properties with no data, are skipped.
                    if (values == null || values.Length < 2)
                        continue;
                    element.LabelElement.Text = element.Series.Name + ": " + values[0] + " .. " + values[1];
                }
        }

        /// <summary>
        /// On the first label draw after a range change, the prefixed unit of each of the five Y
        /// axes is computed from its largest absolute visible bound. The result is written to the
        /// title of the X axis with the same index. Tick labels are then multiplied by their axis's
        /// factor: a secondary axis uses AxisID + 1 and the primary axis uses 0.
        /// </summary>
        private void chartControl1_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            if (rangechanged)
            {
                for (var i = 0; i < 5; i++)
                {
                    var ax = GetAxY(i);
                    var max = ax.VisualRange.MaxValueInternal;
                    var min = ax.VisualRange.MinValueInternal;
                    // Magnitudes are compared so that negative ranges pick a prefix as well. For
                    // example, a visible range of -300..250 gives 300.
                    if (max < 0)
                        max = -max;
                    if (min < 0)
                        min = -min;
                    if (min > max)
                        max = min;
                                //PrefixUnit     
                    var unit = QUADETORConvert.GetPrefixUnit(Unit[i], (float)max, ref mul[i]);
                    GetAxX(i).Title.Text = "[" + unit + "]";
                }
                rangechanged = false;
            }
             // Secondary axes are checked first; the primary Y axis is handled below with mul[0].
             if (e.Item.Axis is SecondaryAxisY)
             {
                 var p = (e.Item.Axis as SecondaryAxisY).AxisID + 1;
                 e.Item.Text = (e.Item.AxisValueInternal * mul[p]).ToString();
                 return;
             }

             if (e.Item.Axis is DevExpress.XtraCharts.AxisY)
             {
                     var p = 0;
                     e.Item.Text = (e.Item.AxisValueInternal*mul[p]).ToString();
                 }
        }


        /// <summary>
        /// Applies a right-to-left gradient from the palette's first colour to its second; views
        /// that are not BarSeriesView are left unchanged.
        /// </summary>
        void SetFromPalette(Series s, PaletteEntry palette)
        {
            if (s.View is BarSeriesView rView)
            {
                rView.Color = palette.Color;
                rView.FillStyle.FillMode = FillMode.Gradient;
                var v =
                    rView.FillStyle.Options as
                        RectangleGradientFillOptions;
                v.GradientMode = RectangleGradientMode.RightToLeft;
                v.Color2 = palette.Color2;
            }
        }

        /// <summary>
        /// Keeps a visible annotation centred in the chart; the offset is clamped to 0 when the
        /// chart is smaller than the text.
        /// </summary>
        private void chartControl1_Resize(object sender, EventArgs e)
        {
            var text = (chartControl1.Annotations[0]) as TextAnnotation;
            if (text.Visible)
            {
                var fp = (text.ShapePosition as FreePosition);
                var v = (chartControl1.Width - text.Width) / 2;
                if (v < 0)
                    v = 0;
                fp.InnerIndents.Left = v;
                v = (chartControl1.Height - text.Height) / 2;
                if (v < 0)
                    v = 0;
                fp.InnerIndents.Top = v;
            }
        }

        /// <summary>
        /// Scales value to a prefixed unit via GetPrefixUnit, formats it with GridFunctions.Digits,
        /// and joins number and unit with a hair space (U+200A).
        /// </summary>
        private string GetValStr(string unit, double value)
        {
            var mul = 1.0;
            unit = QUADETORConvert.GetPrefixUnit(unit, (float)value, ref mul);
            return QUADETORConvert.DoubleToString(value * mul, GridFunctions.Digits)+"\u200A"+unit;
        }
    }
}
