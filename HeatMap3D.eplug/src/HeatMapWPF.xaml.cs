/*
 * Builds 3D bar heat maps of float quantities from measurement archives, either as docked WPF
 * panels or as rendered pictures. CreateGraf groups the selected properties per archive into
 * Series and downloads rows for each archive. Per row, data finer than the bar period chosen by
 * GetSetting is aggregated, and each point gets the start of a division interval as X and the
 * offset inside that interval as Y. Each Series that bound to a property then becomes one chart
 * through the private constructor. That chart is either hosted in a dock panel through
 * CallDelegate or rendered on an STA thread by GenPictures. The menu handlers only swap the
 * chart's viewing rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Charts;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace HeatMap3D.eplug
{
    /// <summary>
    /// Interaction logic for HeatMapWPF.xaml
    /// </summary>
    public partial class HeatMapWPF : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Collects the points and value range for one quantity. Set must bind prop before Add is
        /// called, and SetBarSize must fill Width and Height before a chart is built from the
        /// series.
        /// </summary>
        private class Series
        {
            public string Name;
            public PropertyDescEx prop;
            public List<DevExpress.Xpf.Charts.SeriesPoint3D> points;
            public float min;
            public float max;
            public float Width;
            public float Height;

            public Series(string Name)
            {
                this.Name = Name;
                points = new System.Collections.Generic.List<DevExpress.Xpf.Charts.SeriesPoint3D>();
                // Starting at the infinities lets the first valid value replace both bounds.
                min = float.PositiveInfinity;
                max = float.NegativeInfinity;
            }

            /// <summary>
            /// Binds prop to the named property of the given row type and returns false when that
            /// type has no such property, so callers keep only the series that match the current
            /// type.
            /// </summary>
            public bool Set(System.Type t)
            {
                prop = PropertyDescEx.GetByName2(Name, t);
                return prop != null;
            }

            public void Add(System.DateTime time, System.TimeSpan span, QuadetorStructure row)
            {
                // NaN, infinite and extreme marker values are dropped before they can affect min,
                // max or the colour range.
                float val = (float)prop.GetValue(row);
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(val)) { return; }
                if (val < min) { min = val; }
                if (val > max) { max = val; }
                points.Add(new DevExpress.Xpf.Charts.SeriesPoint3D(time, span, val));
            }

            /// <summary>
            /// Height is the aggregation in seconds and Width the division length in days; e.g. an
            /// aggregation of 900000 ms gives Height 900.
            /// </summary>
            public void SetBarSize(ReportInterval division, uint aggregation)
            {
                Height = aggregation / 1000f;
                Width = division.getSeconds() / 86400f;
            }
        }

        public HeatMapWPF()
        {
            this.InitializeComponent();
            // Default bar size; the series constructor replaces it with the series' own width and
            // height.
            barView.BarSize = new DevExpress.Xpf.Charts.Bar3DSize(1, 1);
        }

        /// <summary>
        /// w sets the horizontal aspect ratio and zoom the zoom percent; docked panels use 1.45 and
        /// 170, pictures use 2 and 200.
        /// </summary>
        private HeatMapWPF(Series series, double w, double zoom) : this()
        {
            chart.AspectRatio = new System.Windows.Media.Media3D.Size3D(w, 1, 1);
            chart.ContentTransform = GetUpperContentTransform();
            chart.ZoomPercent = zoom;
            barView.BarSize = new DevExpress.Xpf.Charts.Bar3DSize(series.Width, series.Height);

            DevExpress.Xpf.Charts.SeriesPoint3DStorage source = new DevExpress.Xpf.Charts.SeriesPoint3DStorage();

            float max = series.max;
            float min = series.min;
            string unit = series.prop.QuantityAtribute.GetUnitStr();
            // The larger absolute bound picks the unit prefix; e.g. min -2000 and max 1500 give
            // max_abs 2000, so a mostly negative range is scaled by its magnitude.
            float max_abs = max < 0 ? -max : max;
            float min_abs = min < 0 ? -min : min;
            if (min_abs > max_abs) { max_abs = min_abs; }
            double conv = 1;
            unit = QUADETORConvert.GetPrefixUnit(unit, max_abs, ref conv);
            title.Content = series.prop.GetUserName(false, false) + "[" + unit + "]";
            // Point values are multiplied in place, so series.points holds the converted values
            // afterwards; min and max are scaled the same way to match them.
            if (conv != 1)
            {
                foreach (DevExpress.Xpf.Charts.SeriesPoint3D item in series.points)
                {
                    item.Value = item.Value * conv;
                }
                min = (float)(min * conv);
                max = (float)(max * conv);
            }
            source.Points.AddRange(series.points);
            (chart.SeriesSource as DevExpress.Xpf.Charts.Series3DStorage).Series[0].PointSource = source;
            // Three colour stops at minimum, midpoint and maximum; e.g. min 10 and max 30 give
            // stops 10, 20 and 30.
            colorizer.RangeStops[0] = min;
            colorizer.RangeStops[1] = (max + min) / 2f;
            colorizer.RangeStops[2] = max;
        }

        ///<summary>
        ///Metoda pro vytvoření grafů do Dock managera, nebo pokud je null, tak se grafy vrací jako obrázky.
        ///</summary> 
        ///<param name="record">Měření, ze kterého se data kreslí</param>
        ///<param name="range">Časový rozsah dat</param>
        ///<param name="archProps">Kolekce logovaných veličin</param>
        ///<param name="ds">DataSource ze kterého se data stahují</param>
        ///<param name="DM">Dock manager když je různý od null pak plugin přidá do něj nové Panely pro plotování dat</param>
        ///<param name="OM">Objekt pro přehled o průběhu operace</param>
        ///<param name="session">Session která se použije</param>
        ///<param name="showMesages">Indikace zda se mají zobrazovat error a warning hlášky</param>
        ///<param name="interval">Nastavení intervalu z hlavního formuláře nebo null</param>
        ///<returns>Kolekce vytvořených ovládacích prvků</returns>
        internal static List<System.Windows.Forms.Control> CreateGraf(SmpMeasNameDB record, DateRange range, List<ArchProps> archProps, IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM, IOperationManager OM, IDisposable session, bool showMesages, QUADETOR.GUILib.IntervalSetting interval)
        {
            // The license check runs before any data is read.
            VerifyPluginLicense verify = new VerifyPluginLicense();
            verify.isPluginLicensed(typeof(HeatMap3DPlugin));

            // Only float properties become series, grouped by archive so each archive is
            // downloaded once; props is reused later as the list of series bound to the current
            // row type.
            Dictionary<ArchDescriptionDB, List<Series>> PropsArch = new Dictionary<ArchDescriptionDB, System.Collections.Generic.List<Series>>();
            List<Series> props = null;
            foreach (var item in archProps)
            {
                if (item.Props == null || item.Props.Count == 0) { continue; }
                foreach (PropertyDescEx p in item.Props)
                {
                    if (p == null || p.GetReturnType() != typeof(float)) { continue; }
                    ArchDescriptionDB arch = item.arch;
                    if (!PropsArch.TryGetValue(arch, out props))
                    {
                        props = new List<Series>();
                        PropsArch.Add(arch, props);
                    }

                    props.Add(new Series(p.GetName()));
                }
            }

            // nejde nic spočítat
            if (PropsArch.Count == 0) { return null; }

            bool transaction = false;
            // A session created here is disposed in the finally block, while a session passed in
            // by the caller is left open.
            bool iscreated = session == null;
            if (iscreated) { session = ds.NewSession(); }

            List<RowCollection> rows = null;
            try
            {
                int cnt = 0;
                rows = new List<RowCollection>();
                // Progress first counts downloaded rows as the operation total; the second loop
                // then reports processed rows against that total.
                DownloadProgressSummary progress = new DownloadProgressSummary((uint)cnt, null);
                OM.ReportProgress(progress, null);

                // A transaction is opened only for a UniArch identification on a session created
                // here, and it is committed in the finally block.
                transaction = ((SmpIdentify)record.identifyDB).IsUniArch & iscreated;
                if (transaction) { ds.DataStore.BeginTransactionG(session as DevExpress.Xpo.Session); }

                foreach (var item in PropsArch)
                {
                    // Rows for all archives are fetched before any processing, so rows[i] lines up
                    // with the i-th dictionary entry in the second loop.
                    RowCollection res = ds.GetRows(record, item.Key, range, session, 0, false, false, true);
                    rows.Add(res);
                    cnt += res.Count;
                    progress.OperationCount = (uint)cnt;
                    OM.ReportProgress(progress, null);
                }

                // cnt is reset so it counts processed rows across all archives for the progress
                // report.
                cnt = 0;

                int arch_cnt = 0;
                DateTime timeMax = DateTime.MinValue;

                // Without interval settings, aggregation uses the sync mode and an average factor
                // of 1.
                bool MinMaxAgregate = (interval == null || interval.AggSync);
                int MagMaxAverage = (interval == null ? 1 : interval.AggAverage);
                props = new List<Series>();
                FieldAcces.FieldCopyDelegate copy = null;
                Type tcreate = null;
                DevExpress.Xpo.Session session_or_null = DBDataSource.GetSessionFromDS(session);
                foreach (var item in PropsArch)
                {
                    DateTime timeStart = DateTime.MinValue;
                    // timeMax is reset per archive, so the first row of each archive opens a new
                    // interval.
                    timeMax = DateTime.MinValue;

                    var rowcoll = rows[arch_cnt++];

                    Type type = null;
                    uint old_period = 0;
                    bool make_aggregate = false;
                    // agg comes back in milliseconds and sets both the bar height and the
                    // aggregation period.
                    ReportInterval div = GetSetting(interval, range, item.Key, out uint agg, record, ds, session);
                    foreach (var ser in item.Value) { ser.SetBarSize(div, agg); }
                    // TimeSpan ticks are 100 ns, so agg * 5000 ticks is half the aggregation
                    // period; e.g. agg 900000 ms gives 450 s.
                    TimeSpan span = new TimeSpan(agg * 5000L);
                    // Virtual collections can yield rows of several types. Before aggregation,
                    // those rows are copied into a generated type that holds only the filtered
                    // fields. The value filter is passed to the aggregator only for plain
                    // collections.
                    bool isMulti = rowcoll is VirtualRowCollection;
                    List<string> valueFilter = (from x in item.Value select x.Name).ToList();
                    UniAgregate agg_loc = UniAgregate.Create(record, agg, true, MinMaxAgregate, MagMaxAverage, isMulti ? null : valueFilter, item.Key.ArchNum);
                    foreach (UniArchiveBase execRow in rowcoll)
                    {
                        if (OM.isCanceling) { break; }
                        Type execRowType = execRow.GetType();
                        uint period = execRow.Period;

                        // On a change of row type, the series are rebound and the aggregation
                        // decision is recomputed. Rows whose period is non-zero and shorter than
                        // agg are aggregated; other rows are plotted as they come.
                        if (execRowType != type)
                        {
                            make_aggregate = period != 0 && period < agg;
                            props.Clear();

                            if (isMulti)
                            {
                                tcreate = UniAgregate.CreateCopyRowType(execRowType, valueFilter);
                                copy = FieldAcces.GetPropsToFieldsCopyDelegate(execRowType, tcreate, valueFilter);
                            }

                            // Series bind to the generated copy type only when multi rows will be
                            // aggregated, since only then are copies passed on.
                            if (!isMulti || !make_aggregate)
                            {
                                foreach (Series p in item.Value)
                                {
                                    if (p.Set(execRowType)) { props.Add(p); }
                                }
                            }
                            else
                            {
                                foreach (Series p in item.Value)
                                {
                                    if (p.Set(tcreate)) { props.Add(p); }
                                }
                            }

                            old_period = period;
                            type = execRowType; // musí to být až konec
                        }
                        else
                        {
                            // Same type but a new period: for multi rows the series are rebound
                            // only when aggregation switches on or off, so they match the type
                            // that will be read.
                            if (period != old_period)
                            {
                                if (isMulti)
                                {
                                    bool make_new = period != 0 && period < agg;
                                    if (make_aggregate && !make_new)
                                    {
                                        foreach (Series p in item.Value)
                                        {
                                            p.Set(execRowType);
                                        }
                                    }
                                    else if (!make_aggregate && make_new)
                                    {
                                        foreach (Series p in item.Value)
                                        {
                                            p.Set(tcreate);
                                        }
                                    }
                                    make_aggregate = make_new;
                                }
                                else
                                {
                                    make_aggregate = period != 0 && period < agg;
                                }
                                old_period = period;
                            }
                        }

                        cnt++;
                        // Progress is reported on every 1000th row, and once more after all
                        // archives are done.
                        if (cnt % 1000 == 0)
                        {
                            progress.OperationsCompleted = cnt;
                            OM.ReportProgress(progress, null);
                        }

                        UniArchiveBase use;
                        if (make_aggregate)
                        {
                            if (isMulti)
                            {
                                // A fresh copy-type instance is created per row with the session,
                                // filled with only the filtered values and handed to the
                                // aggregator.
                                UniArchiveBase tmp = (UniArchiveBase)Activator.CreateInstance(tcreate, session_or_null);
                                copy(execRow, tmp);
                                use = agg_loc.Add(tmp);
                            }
                            else
                            {
                                use = agg_loc.Add(execRow);
                            }
                            // A null from the aggregator means no finished aggregate for this row,
                            // so nothing is plotted.
                            if (use == null) { continue; }
                        }
                        else
                        {
                            use = execRow;
                        }

                        DateTime time = use.TimeLocal;
                        // A row past the current interval end opens a new interval. Its start is
                        // found from the row time minus 300 ms, and AddInterval gives the end,
                        // which gets 500 ms of slack. Rows slightly past the computed end
                        // therefore still fall into the current interval.
                        if (time > timeMax)
                        {
                            timeStart = div.GetStartOfInterval(time.AddMilliseconds(-300));
                            div.AddInterval(timeStart, ref timeMax);
                            timeMax = timeMax.AddMilliseconds(500);
                        }

                        // Y is the offset within the interval minus half a bar; e.g. a row at
                        // 06:15 in a day interval starting at 00:00 with agg 900000 ms gives 06:15
                        // - 00:07:30 = 06:07:30.
                        TimeSpan sub = (time - timeStart - span);
                        foreach (Series p in props)
                        {
                            p.Add(timeStart, sub, use);
                        }
                    }

                    rowcoll.Dispose();
                }
                progress.OperationsCompleted = cnt;
                OM.ReportProgress(progress, null);
            }
            finally
            {
                // The finally block releases the row collections, commits the transaction and
                // disposes a session created here, even when processing throws.
                if (rows != null) { foreach (RowCollection rowcoll in rows) { rowcoll.Dispose(); } }
                if (transaction) { ds.DataStore.CommitTransactionG(session as DevExpress.Xpo.Session); }
                if (iscreated) { session.Dispose(); }
            }

            List<System.Windows.Forms.Control> ret = new List<System.Windows.Forms.Control>();
            if (DM != null)
            {
                var form = DM.Form;
            }

            // Without a dock manager, each chart is rendered into a picture, in batches of at most
            // five per GenPictures call.
            if (DM == null)
            {
                const int maxCoUpload = 5; // 5 je optimálně asi vzhledem k plotteru šířka 975, výška = 430 + 2 * 21 = 472
                // The buffer is reused for every batch; only its first cnt entries are valid for
                // each call.
                Series[] ser = new Series[maxCoUpload];
                int cnt = 0;
                foreach (var item in PropsArch)
                {
                    foreach (Series p in item.Value)
                    {
                        // Series that never bound to a row type have no prop and are skipped.
                        if (p.prop == null) { continue; }
                        ser[cnt++] = p;
                        if (cnt == maxCoUpload)
                        {
                            GenPictures(ret, ser, cnt);
                            cnt = 0;
                        }
                    }
                }
                // dokreslí se i ty co zbyly
                if (cnt > 0) { GenPictures(ret, ser, cnt); }
            }
            else
            {
                // Controls are created on the dock manager form's thread through CallDelegate, and
                // each bound series gets its own ElementHost in a new dock panel.
                CallDelegate(delegate ()
                {
                    foreach (var item in PropsArch)
                    {
                        foreach (Series p in item.Value)
                        {
                            if (p.prop == null) { continue; }
                            System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost();
                            host.Child = new HeatMapWPF(p, 1.45, 170);
                            host.Dock = System.Windows.Forms.DockStyle.Fill;
                            ret.Add(host);
                            DevExpress.XtraBars.Docking.DockPanel pan = GuiHelper.AddPanel(DM, null, GuiHelper.OtherTag);
                            pan.Text = "HeatMap: " + record.MeasurementPath;
                            pan.TabText = "HM:" + record.MeasurementPath;
                            pan.Controls.Add(host);
                        }
                    }
                }, DM.Form);
            }

            return ret;
        }

        /// <summary>
        /// Renders cnt series on a separate STA thread, as WPF requires, and blocks until that
        /// thread ends; an exception there is rethrown, wrapped, after Join.
        /// </summary>
        private static void GenPictures(List<System.Windows.Forms.Control> ret, Series[] ser, int cnt)
        {
            System.Exception exThread = null;
            System.Threading.Thread thread = new System.Threading.Thread(
            delegate ()
            {
                try
                {
                    // One 975 by 472 target is shared; each chart is laid out at that size,
                    // rendered, and copied by ToBMP into a bitmap of its own.
                    RenderTargetBitmap bmp = new RenderTargetBitmap(975, 472, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                    for (int i = 0; i < cnt; i++)
                    {
                        HeatMapWPF hm = new HeatMapWPF(ser[i], 2, 200);
                        hm.Width = 975;
                        hm.Height = 472;
                        hm.Measure(new Size(975, 472));
                        hm.Arrange(new Rect(new Size(975, 472)));
                        hm.UpdateLayout();
                        bmp.Render(hm);
                        ret.Add(new System.Windows.Forms.PictureBox() { Image = ToBMP(bmp) });
                        hm = null;
                    }
                    bmp = null;
                }
                catch (System.Exception ex)
                {
                    exThread = ex;
                }
                finally
                {
                    // Ends the dispatcher of this thread, on which the WPF charts were created, on
                    // both success and error.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.InvokeShutdown();
                }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();

            if (exThread != null) { throw new System.Exception("Error in internal thread", exThread); }
        }

        private static System.Drawing.Bitmap ToBMP(RenderTargetBitmap rtb)
        {
            int width = rtb.PixelWidth;
            int height = rtb.PixelHeight;
            // Pbgra32 uses 4 bytes per pixel, so a row takes width * 4 bytes; e.g. 975 pixels wide
            // gives 3900 bytes.
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];

            rtb.CopyPixels(pixels, stride, 0);

            // Format32bppPArgb stores premultiplied pixels in the same byte order as Pbgra32, so
            // the bytes are copied raw without conversion.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, width, height);
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            try
            {
                Marshal.Copy(pixels, 0, bmpData.Scan0, pixels.Length);
            }
            finally
            {
                // Unlocking in finally keeps the bitmap usable even if the copy throws.
                bmp.UnlockBits(bmpData);
            }

            return bmp;
        }

        /// <summary>
        /// Returns the division (date axis step) and, in aggregation, the bar period in
        /// milliseconds. Explicit aggregation settings apply only to the meteo, PQ and JaltaRo
        /// archives.
        /// </summary>
        private static ReportInterval GetSetting(IntervalSetting interval, DateRange range, ArchDescriptionDB arch, out uint aggregation, SmpMeasNameDB record, IDataSource ds, IDisposable session)
        {
            // Aggregation is in milliseconds, while the interval settings are in seconds and get
            // multiplied by 1000; other archives keep 0 here.
            aggregation = 0;
            if (interval != null && interval.AggEnabled)
            {
                switch ((SmpArchiveTypes)arch.ArchNum)
                {
                    case SmpArchiveTypes.ArchMeteo: aggregation = interval.Aggregation * 1000; break;
                    case SmpArchiveTypes.ArchPQ: aggregation = interval.AggPQ * 1000; break;
                    case SmpArchiveTypes.ArchJaltaRoLog:
                    case SmpArchiveTypes.ArchJaltaRoPLog: aggregation = interval.AggJaltaro * 1000; break;
                }
            }

            ReportInterval division = (interval != null && interval.DivisionEnabled) ? interval.Division : ReportInterval.Custom;
            ReportIntervalEnum div = division.Value;
            // Both values come from the range length alone when there are no interval settings, or
            // when the division is automatic or longest and aggregation is below a minute. For
            // example, 400 days exceeds 100, which gives Week and 2 hours.
            if ((interval == null || (div == ReportIntervalEnum.Automatic || div == ReportIntervalEnum.Longest)) && aggregation < 60000)
            {
                // A null range is replaced by the archive's full date range from the data source.
                if (range == null) { range = ds.GetDateRange(record, arch, session); }
                TimeSpan ts = range.timeSpan;
                double days = ts.TotalDays;
                if (days > 2562)
                {
                    aggregation = 24 * 3600 * 1000;
                    return ReportInterval.Quarter;
                }
                if (days > 732)
                {
                    aggregation = 8 * 3600 * 1000;
                    return ReportInterval.Month;
                }
                if (days > 100)
                {
                    aggregation = 2 * 3600 * 1000;
                    return ReportInterval.Week;
                }

                aggregation = 900 * 1000;
                return ReportInterval.Day;
            }
            else
            {
                // Only reached with interval settings, since a null interval always takes the
                // branch above with aggregation 0.
                if (range == null)
                {
                    // The fallback range follows the interval mode: the whole archive for Longest,
                    // otherwise the configured dates.
                    if (interval.IntervalE == ReportIntervalEnum.Longest) { range = ds.GetDateRange(record, arch, session); }
                    else { range = new DateRange(interval.DateFromR, interval.DateToR); }
                }

                double days = range.timeSpan.TotalDays;
                // Custom and Day always follow the range length, and Business is always Quarter.
                // Week, Month and Quarter change only past their own day thresholds.
                switch (div)
                {
                    case ReportIntervalEnum.Custom: division = GetDivision(days); break;
                    case ReportIntervalEnum.Day: division = GetDivision(days); break;
                    case ReportIntervalEnum.Week: if (days > 120) { division = GetDivision(days); } break;
                    case ReportIntervalEnum.Month: if (days > 732) { division = (days > 2562) ? ReportInterval.Quarter : ReportInterval.Month; } break;
                    case ReportIntervalEnum.Quarter: if (days > 3660) { division = ReportInterval.Quarter; } break;
                    case ReportIntervalEnum.Business: division = ReportInterval.Quarter; break;
                    case ReportIntervalEnum.Automatic:
                    case ReportIntervalEnum.Longest:
                        {
                            // Reached only with an aggregation of at least a minute. The division
                            // grows from week to month to quarter to year until it spans at least
                            // 7 aggregation periods, and stops at any other value.
                            division = GetDivision(days);
                            bool grow = true;
                            while (grow && (division.getSeconds() * 1000L / (long)aggregation) < 7)
                            {
                                switch (division.Value)
                                {
                                    case ReportIntervalEnum.Week: division = ReportInterval.Month; break;
                                    case ReportIntervalEnum.Month: division = ReportInterval.Quarter; break;
                                    case ReportIntervalEnum.Quarter: division = ReportInterval.Year; break;
                                    default: grow = false; break;
                                }
                            }
                        }
                        break;
                }

                // Aggregation is never below one minute from here on.
                if (aggregation < 60000) { aggregation = 60 * 1000; }
                int sec = division.getSeconds();
                // If the division is longer than 135 aggregation periods, aggregation rises to the
                // smallest step not below division/135 seconds, capped at 24 h. For example,
                // 604800 s gives 4480 s, which is above 1 h, so aggregation becomes 2 h.
                if (sec * 1000f / 135 > aggregation)
                {
                    sec = sec / 135;
                    if (sec > 12 * 3600)
                    {
                        aggregation = 24 * 3600 * 1000;
                    }
                    else if (sec > 8 * 3600)
                    {
                        aggregation = 12 * 3600 * 1000;
                    }
                    else if (sec > 6 * 3600)
                    {
                        aggregation = 8 * 3600 * 1000;
                    }
                    else if (sec > 2 * 3600)
                    {
                        aggregation = 6 * 3600 * 1000;
                    }
                    else if (sec > 1 * 3600)
                    {
                        aggregation = 2 * 3600 * 1000;
                    }
                    else if (sec > 30 * 60)
                    {
                        aggregation = 1 * 3600 * 1000;
                    }
                    else if (sec > 15 * 60)
                    {
                        aggregation = 30 * 60 * 1000;
                    }
                    else if (sec > 10 * 60)
                    {
                        aggregation = 15 * 60 * 1000;
                    }
                    else if (sec > 5 * 60)
                    {
                        aggregation = 10 * 60 * 1000;
                    }
                    else if (sec > 1 * 60)
                    {
                        aggregation = 5 * 60 * 1000;
                    }
                    else
                    {
                        aggregation = 1 * 60 * 1000;
                    }
                }
            }

            return division;
        }

        /// <summary>
        /// Uses the same day thresholds as the automatic branch of GetSetting, without choosing an
        /// aggregation.
        /// </summary>
        private static ReportInterval GetDivision(double days)
        {
            if (days > 2562)
            {
                return ReportInterval.Quarter;
            }
            if (days > 732)
            {
                return ReportInterval.Month;
            }
            if (days > 100)
            {
                return ReportInterval.Week;
            }

            return ReportInterval.Day;
        }

        /// <summary>
        /// Runs Del through Invoke on the control's thread when that is required and the handle
        /// exists, otherwise directly on the calling thread; returns true only when Invoke
        /// succeeded.
        /// </summary>
        private static bool CallDelegate(SimpleDelegate Del, System.Windows.Forms.Control cntrl)
        {
            bool ret = false;
            System.InvalidOperationException inv = null;
            SimpleDelegate work = delegate ()
            {
                try
                {
                    Del.Invoke();
                }
                catch (System.InvalidOperationException invexc)
                {
                    // An InvalidOperationException thrown by Del itself is captured so it can be
                    // rethrown after Invoke, apart from a failure of Invoke.
                    inv = invexc;
                }
            };

            if (cntrl != null && cntrl.InvokeRequired && cntrl.IsHandleCreated)
            {
                try
                {
                    cntrl.Invoke(work);
                    ret = true;
                }
                catch (System.InvalidOperationException)
                {
                    // If Invoke itself fails, Del runs on the calling thread instead.
                    Del.Invoke();
                }

                if (inv != null) { throw inv; }
            }
            else
            {
                Del.Invoke();
            }

            return ret;
        }

        /// <summary>
        /// Default top-down view, built mainly from a 90 degree rotation about the X axis.
        /// </summary>
        private System.Windows.Media.Media3D.Transform3D GetUpperContentTransform()
        {
            var content_transform = new System.Windows.Media.Media3D.Transform3DGroup();
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
             System.Windows.Media.Media3D.Vector3D(0, 0, 1), -0.000000001)));
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
              System.Windows.Media.Media3D.Vector3D(1, 0, 0), 90)));
            return content_transform;
        }

        private System.Windows.Media.Media3D.Transform3D GetFrontContentTransform()
        {
            var content_transform = new System.Windows.Media.Media3D.Transform3DGroup();
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
              System.Windows.Media.Media3D.Vector3D(0, 1, 0), -0.000000001)));
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
              System.Windows.Media.Media3D.Vector3D(1, 0, 0), -0.000000001)));
            return content_transform;
        }

        private System.Windows.Media.Media3D.Transform3D GetSideContentTransform()
        {
            var content_transform = new System.Windows.Media.Media3D.Transform3DGroup();
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
              System.Windows.Media.Media3D.Vector3D(0, 1, 0), 90.000000001)));
            content_transform.Children.Add(new System.Windows.Media.Media3D.RotateTransform3D(new System.Windows.Media.Media3D.AxisAngleRotation3D(new
              System.Windows.Media.Media3D.Vector3D(1, 0, 0), -0.000000001)));
            return content_transform;
        }

        /// <summary>
        /// The view handlers replace only the chart's rotation; the data, colours and zoom stay
        /// unchanged.
        /// </summary>
        private void MenuItemUpper_Click(object sender, RoutedEventArgs e)
        {
            chart.ContentTransform = GetUpperContentTransform();
        }

        private void MenuItemFront_Click(object sender, RoutedEventArgs e)
        {
            chart.ContentTransform = GetFrontContentTransform();
        }

        private void MenuItemSide_Click(object sender, RoutedEventArgs e)
        {
            chart.ContentTransform = GetSideContentTransform();
        }
    }
}
