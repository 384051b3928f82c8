/*
 * Builds the PQ trend and oscillogram section of a report and returns it as a subreport.
 * CreateReport reads the setting's Show mode and first lets CreateUniReport handle universal
 * archives: with Show 3 it writes event tables straight into the report, and otherwise it builds a
 * separate connected report of paged charts. It then walks the classic archives of each
 * measurement, merging trend and oscillogram rows by start time into charts or table rows. Classic
 * charts are drawn into a GrafWave by the ShowWave overloads and turned into images by AddReport.
 * Universal charts come from OscilogramGrafData, which gathers samples, computes RMS when asked
 * and cuts them into fixed-length pages that are later sorted and laid out under interval
 * bookmarks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib.TT.Reports;
using Resources;
using ZedGraph;
using QUADETOR.GUILib;
using System.Windows.Forms;
using QUADETOR.Structures;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;
using SmpArchiveTypes = QUADETOR.Structures.SMP.SmpArchiveTypes;
using QUADETOR.Types;
using System.Reflection;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;

namespace PQTrendOscilogramReport
{
    /// <summary>
    /// The plugin's settings panel is created on first access to SettingPanel, and CreateReport
    /// returns null while that has not happened, so the panel must be requested before a report is
    /// built.
    /// </summary>
    [PluginID(514), PluginBeta]
    [PluginDesc("PQ Trend&Oscillogram Report", "Create report with PQ Trends and Oscillograms")]
    [PluginDesc("cs", "Report PQ Trendů a oscilogramů", "Vytvaří protokoly z PQ trendů a oscilogramů")]
    [PluginDesc("de", "PQ Trend&Oscillogram Report", "Report mit PQ-Trends und Oszillogrammen.")]
    public class PQTrendOscilogramReport : IReportPlugin
    {
        /// <summary>
        /// Backing field for SettingPanel. It stays null until the getter runs, which is what the
        /// null check in CreateReport tests.
        /// </summary>
        SettingPanel settingPanel;
        /// <summary>
        /// Scratch values that getWave overwrites for each oscillogram channel: ms is the event's
        /// offset from the record start and mul the sample step, both in milliseconds. The trend
        /// ShowWave uses locals of the same names and does not touch these fields.
        /// </summary>
        private float ms;
        private float mul;
        /// <summary>
        /// Starts at 50 and is replaced in getWave by the oscillogram's configured frequency,
        /// falling back to 50 when no configuration is present.
        /// </summary>
        private ushort defFreq = 50;

        /// <summary>
        /// Lazily creates one SettingPanel and returns the same instance on every later call, so
        /// the setting read in CreateReport is the one the user edited.
        /// </summary>
        public ReportPage SettingPanel
        {
            get
            {
                if (settingPanel == null)
                {
                    settingPanel = new SettingPanel();
                }
                return settingPanel;
            }
        }

        /// <summary>
        /// Returns a subreport whose source is a fresh XtraReport_TT. The local height is the
        /// running vertical position in that report's Detail band, and every label, chart or table
        /// added moves it down.
        /// </summary>
        public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
        {
            // Without a created panel no subreport is produced at all, and the caller gets null
            // instead of an empty section.
            if (settingPanel == null)
                return null;
            // Show 0 lists both archives, 1 oscillograms only, 2 trends only, and 3 gives tables
            // without graphs.
            var set = this.SettingPanel.setting as Setting ?? new Setting(null);

            // isNL is true when the plugin is not licensed. It is passed down so that every
            // rendered chart carries the evaluation watermark.
            var isNL = !(new VerifyPluginLicense()).isPluginLicensed(typeof(PQTrendOscilogramReport));
            float height = 0f;

            // b receives all controls of this section, while subrep is only the wrapper handed
            // back to the caller.
            var b = new XtraReport_TT(false, false);
            var subrep = new DevExpress.XtraReports.UI.XRSubreport
            {
                ReportSource = b
            };
            // Classic PQ archives are handled below; universal archives were handled by
            // CreateUniReport above.
            RowCollection osc_Rows = null, trend_Rows = null;
            ArchDescriptionDB descOsc, descTrend;
            IEnumerator<QuadetorStructure> e_osc = null, e_trend = null;
            SmpArchivePqEventTrendArchiveDB trend = null;
            SmpArchivePqOscilogramDB oscilogram = null;
            // showTitle lives across all records, so the section title is added once. showName is
            // reset for each record so that its path label precedes that record's first item.
            bool showTitle = false;
            bool showName = false;
            XRLabel labelItm = null;
            XRLabel tempLabel;
            Report_UT table = null;

            // Example: Show = 3 sets both flags and clears createGraf, so both archives are read
            // but each item becomes a table row instead of a chart.
            bool oscilogram_flag = set.Show == 1 || set.Show == 0 || set.Show == 3;
            bool trend_flag = set.Show == 2 || set.Show == 0 || set.Show == 3;
            bool createGraf = set.Show != 3;
            // Set when the section title has just been added before a record name; the next item
            // then also gets the shorter 410-unit chart height.
            bool newHeartName = false;

            // Serves both as the table size and, after the table is created, as the index of the
            // next row to fill.
            int rowsForTable = 1;
            // Chart height in report units, reset for each item to 430 and lowered to 410 when
            // labels are placed above it.
            int yPanelSpace = 430;

            //Uni Arch
            bool uniFlags = CreateUniReport(b, records, range, set, session, ds, opManager, isNL, interval, ref height);


            // Universal-archive records were already handled by CreateUniReport, so only classic
            // records are processed in this loop.
            foreach (SmpMeasNameDB rec in records)
            {
                // universal archive
                if (rec.identifyDB.IsUniArch)
                    continue;

                // Cleared for each record, so its measurement path label is printed once, before
                // its first event.
                showName = false;
                if (trend_flag)
                {
                    // When no description comes back the record has no trend archive, and both
                    // locals are cleared so the merge loop takes nothing from this stream.
                    descTrend = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.ARCH_PQEVENTTREND, rec.identifyDB);
                    if (descTrend == null)
                    {
                        trend = null;
                        trend_Rows = null;
                    }
                    else
                    {
                        // Rows are read for the whole range. The enumerator is advanced once to
                        // load the first row, and a row that is not an
                        // SmpArchivePqEventTrendArchiveDB becomes null and ends the stream.
                        trend_Rows = ds.GetRows(rec, descTrend, range, session, 0, false);
                        e_trend = trend_Rows.GetEnumerator();
                        trend = e_trend.MoveNext() ? e_trend.Current as SmpArchivePqEventTrendArchiveDB : null;
                    }
                }
                else
                    trend = null;

                if (oscilogram_flag)
                {
                    // Same handling as the trend stream, for the oscillogram archive of the same
                    // record.
                    descOsc = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.PQOscilograms, rec.identifyDB);
                    if (descOsc == null)
                    {
                        oscilogram = null;
                        osc_Rows = null;
                    }
                    else
                    {
                        // The first oscillogram row is loaded the same way; osc_Rows is kept so
                        // that its Count can size the table and it can be disposed after the
                        // record.
                        osc_Rows = ds.GetRows(rec, descOsc, range, session, 0, false);
                        e_osc = osc_Rows.GetEnumerator();
                        oscilogram = e_osc.MoveNext() ? e_osc.Current as SmpArchivePqOscilogramDB : null;
                    }
                }
                else
                    oscilogram = null;

                // In table mode the table is created before the merge loop, because Report_UT
                // needs its row count up front.
                if (!createGraf)
                {
                    // Table rows are one per trend and oscillogram row plus a header. With no
                    // events, no table is created.
                    rowsForTable = (osc_Rows?.Count ?? 0) + (trend_Rows?.Count ?? 0) + 1;

                    if (rowsForTable > 1)
                    {
                        // Three columns: time of event, type and source. Row 0 is the header.
                        table = new Report_UT(rowsForTable, 3);
                        table.SetText(0, new string[] { GlobalTR.TimeOfEvent, GlobalTR.Type, GlobalTR.Source });
                    }
                    else
                        table = null;
                    // Reset so the first data row written in the merge loop goes into row 1, just
                    // below the header.
                    rowsForTable = 1;
                }

                // Runs until both streams are exhausted or the operation manager reports
                // cancellation. Each pass consumes exactly one row from one stream.
                while ((trend != null || oscilogram != null) && (opManager == null || !opManager.isCanceling))
                {
                    // Trace for the first record: item 1 adds title and name and gets 410; item 2
                    // finds newHeartName set and gets 410; item 3 gets 430. The first item of each
                    // later record adds its name and gets 410.
                    yPanelSpace = 430;
                    if (newHeartName)
                    {
                        newHeartName = false;
                        yPanelSpace = 410;
                    }
                    if (!showTitle)
                    {
                        if (!showName)
                        {
                            newHeartName = true;
                        }
                        yPanelSpace = 410;
                        showTitle = true;
                        // The title label also becomes the bookmark parent of every measurement
                        // name added below it.
                        labelItm = Report_UT.CreateLabel(GlobalTR.PQTrendsOscillograms, TextAlignment.MiddleCenter, ref height);
                        b.AddLabelBM(labelItm);
                    }
                    if (!showName)
                    {
                        yPanelSpace = 410;
                        showName = true;
                        tempLabel = Report_UT.CreateLabel(rec.MeasurementPath, TextAlignment.MiddleLeft, ref height);
                        // The record's name is bookmarked under the section title held in
                        // labelItm.
                        b.AddLabelBM(tempLabel, labelItm);
                    }

                    // The two time-sorted streams are merged by StartTime, with the trend taken
                    // first on a tie. This keeps the output in chronological order.
                    if (oscilogram == null || (trend != null && trend.StartTime <= oscilogram.StartTime))
                    {
                        // AddReport draws the trend into a chart image and moves height down by
                        // yPanelSpace.
                        if (createGraf)
                            AddReport(b, trend, ref height, yPanelSpace, isNL);
                        else
                            table.SetText(rowsForTable++, new string[] { trend.key.TimeOfEvent.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss.fff"), GlobalTR.Trend, trend.PhaseEvent });

                        // Only the stream whose row was just used is advanced, which keeps the
                        // merge going.
                        trend = e_trend.MoveNext() ? e_trend.Current as SmpArchivePqEventTrendArchiveDB : null;
                    }
                    else
                    {
                        if (createGraf)
                            AddReport(b, oscilogram, ref height, yPanelSpace, isNL);
                        else
                            table.SetText(rowsForTable++, new string[] { oscilogram.key.TimeOfEvent.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss.fff"), GlobalTR.Oscillogram });

                        // Advances the oscillogram stream after its row has been written.
                        oscilogram = e_osc.MoveNext() ? e_osc.Current as SmpArchivePqOscilogramDB : null;
                    }


                }
                // The filled table is placed once, after the record's rows, at the current height.
                if (table != null)
                {
                    // The table goes at the running height and height then moves past it plus a
                    // 5-unit gap.
                    table.Table.LocationFloat = new PointFloat(0, height);
                    height += table.Table.SizeF.Height + 5;
                    // Extra spacing past 700 units.
                    if (height > 700)
                        height += 9;
                    b.Detail.Controls.Add(table.Table);
                }

                // Both collections are released per record before the next record reuses the
                // locals.
                osc_Rows?.Dispose();
                trend_Rows?.Dispose();

                // The inner loop stops on cancellation, and this check also stops the loop over
                // the remaining records.
                if (opManager != null && opManager.isCanceling)
                    break;
            }

            // When universal content exists in chart mode, CreateUniReport has attached a
            // connected report, and the handler hooked below records on which page this section
            // ends.
            if (uniFlags)
            {
                if (createGraf)
                {
                    // The handler needs a last control to hang on, so when nothing was added a
                    // placeholder label is created.
                    if (b.Detail.Controls.Count == 0)
                    {
                        // "$SMAZAT$" is a placeholder so that a last control always exists to
                        // carry the page handler. Its own printing is cancelled in
                        // lastControl_PrintOnPage.
                        b.Detail.Controls.Add(Report_UT.CreateLabel("$SMAZAT$", TextAlignment.MiddleCenter, ref height));
                    }
                    // The page index of the last control is recorded as the ToPage of the
                    // connected report.
                    b.Detail.Controls[b.Detail.Controls.Count - 1].PrintOnPage += new PrintOnPageEventHandler(lastControl_PrintOnPage);
                }
            }
            else
            {
                // Reached only when CreateUniReport added nothing; if no classic title was added
                // either, a single "no events" label takes the place of the section.
                if (!showTitle)
                {
                    labelItm = Report_UT.CreateLabel(GlobalTR.PQTrendsOscillograms + ": " + GlobalTR.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref height);
                    b.AddLabelBM(labelItm);
                }
            }
            // The subreport is returned in every case past the null check, even when it holds only
            // the "no events" label.
            return subrep;
        }

        /// <summary>
        /// Draws one classic trend or oscillogram into a GrafWave and adds its image to the report.
        /// The graph is 975 wide and 1.5 times the height, then shown at 650 by h, so it is drawn
        /// at 1.5 times its printed size; for h = 430 the bitmap is 975 by 645.
        /// </summary>
        private void AddReport(XtraReport_TT report, QuadetorStructure wave, ref float y, int h, bool isNL)
        {

            GrafWave graf = new GrafWave
            {
                Size = new Size(975, h * 3 / 2)
            };

            // The runtime type chooses the matching ShowWave overload.
            if (wave is SmpArchivePqOscilogramDB)
            {
                ShowWave(graf, (wave as SmpArchivePqOscilogramDB));
            }
            else if (wave is SmpArchivePqEventTrendArchiveDB)
            {
                ShowWave(graf, wave as SmpArchivePqEventTrendArchiveDB);
            }

            // The second overload renders the graph, places it, and advances y.
            AddReport(report, graf, ref y, h, isNL);
        }

        /// <summary>
        /// Renders the control into an XRCompressedPictureBox at vertical position y, then adds h
        /// to y. The graph is disposed here, so callers must not use it after the call.
        /// </summary>
        private void AddReport(XtraReport_TT report, ZedGraphControl graf, ref float y, int h, bool isNL)
        {
            // Fixed printed width; 650 times 1.5 is the 975 bitmap width set in the first
            // overload.
            int w = 650;

            graf.MasterPane.Border.IsVisible = false;
            XRCompressedPictureBox pb;
            // The watermark is centred on the whole chart, rotated 30 degrees and grey, so it
            // crosses every pane.
            if (isNL)
            {
                var text = new TextObj(".." + GlobalTR.ForEvaluationPurposesOnly + "..", 0.5, 0.5, CoordType.ChartFraction, AlignH.Center, AlignV.Center);
                text.FontSpec.Angle = 30f;
                text.FontSpec.FontColor = Color.Gray;
                text.FontSpec.Size = 20f;
                text.FontSpec.IsAntiAlias = true;
                graf.MasterPane.GraphObjList.Add(text);
            }
            // The image is rendered before the control is disposed. The control is not used
            // afterwards.
            using (Image im = graf.ImageRender())
            {
                graf.Dispose();
                pb = new XRCompressedPictureBox(im);
            }
            // The picture is placed at the left edge at the current height and forced to w by h
            // regardless of the bitmap size.
            pb.LocationFloat = new DevExpress.Utils.PointFloat(0, y);
            pb.SizeF = new System.Drawing.SizeF(w, h);
            report.Detail.Controls.Add(pb);
            y += (float)h;
        }

        #region organisation of other Archs by Time of Event
        /// <summary>
        /// Fills pane 0 with voltage and pane 1 with current, one curve per phase. X values are
        /// milliseconds relative to the event: sample k goes at k × mul − ms. Example: mul 10 and
        /// ms 200 put sample 0 at −200 ms and sample 20 at 0 ms.
        /// </summary>
        private void ShowWave(GrafWave graf, SmpArchivePqEventTrendArchiveDB wave)
        {
            if (wave == null)
                return;

            // The chart title shows the event time in local time with milliseconds.
            ZedGraph.Label labl = graf.MasterPane.Title;
            labl.Text = "Time of Event: " + wave.key.TimeOfEvent.ToLocalTime().ToString("d.M.yyyy HH:mm:ss.fff");

            Color[] cols = new Color[] { Color.Brown, Color.Red, Color.Black, Color.Blue };
            PointPairList wp;
            // The offset of the event from the start of the record, used to shift the X axis so
            // that 0 ms is the event.
            float ms = (float)(wave.TimeOfEventN - wave.StartTime).TotalMilliseconds;
            // A 60 Hz system uses a 8.333 ms step per trend sample and otherwise 10 ms. When
            // (PhaseN − 1) & 0xF equals 14, the step is 10 times longer.
            float mul = (((wave.conf?.installConfig.defFreq ?? 50) == 60)) ? 8.333333f : 10f;
            if ((wave.PhaseN - 1 & 0xF) == 14)
                mul *= 10f;
            SetRange[] sets = null;
            // Earlier set labels tagged "SET" are cleared from the current-pane before new labels
            // are added.
            GrafWave.delObjByTag(graf.MasterPane[1], "SET");
            bool set_flag = false;
            int k;

            // Pass 0 builds the voltage curves "U1".."U3", pass 1 the current curves "I1".."I3".
            for (int typ = 0; typ < 2; typ++)
            {
                string nm = typ == 0 ? "U" : "I";
                graf.MasterPane[typ].CurveList.Clear();
                set_flag = false;
                // The three phases of the chosen quantity; getWave may fill sets with ranges of
                // sample indices, and a phase with no data is skipped.
                for (int i = 0; i < 3; i++)
                {
                    sets = null;
                    var wa = wave.getWave(typ == 0, ref sets, i);
                    if (wa == null)
                        continue;

                    wp = new PointPairList();
                    // Without set ranges every sample is plotted as one continuous line.
                    if (sets == null || sets.Length == 0)
                    {
                        for (k = 0; k < wa.Length; k++)
                        {
                            wp.Add(k * mul - ms, wa[k]);
                        }
                    }
                    else
                    {
                        foreach (SetRange set in sets)
                        {
                            // The set labels "F1", "F2"… are drawn only once per pane, taken from
                            // the first phase that has sets.
                            if (!set_flag)
                            {
                                GrafWave.AddObj(graf.MasterPane[typ], new TextObj(("F" + (set.Set + 1)), (set.From + set.To) * mul / 2 - ms, 0, CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top), "SET", true);
                            }
                            // From and To are inclusive sample indices. After the loop k is To +
                            // 1, which gives the X of the NaN break point added next.
                            for (k = set.From; k <= set.To; k++)
                            {
                                wp.Add(k * mul - ms, wa[k]);
                            }
                            // After each set a NaN point breaks the line, so separate sets are not
                            // joined.
                            wp.Add(k * mul - ms, double.NaN);
                        }
                        // From here on the labels are not drawn again for the other phases of the
                        // same pane.
                        set_flag = true;
                    }
                    // The curve colour follows the phase index, so phase 1 is brown, 2 red and 3
                    // black in both panes.
                    graf.MasterPane[typ].AddCurve(nm + (i + 1), wp, cols[i], SymbolType.None);
                }
            }
            // Scales are recomputed from the new curves before limitScale and Refresh are applied.
            graf.AxisChange();
            graf.limitScale();
            graf.Refresh();
        }

        /// <summary>
        /// Returns one oscillogram channel as points in milliseconds relative to the event, or null
        /// when PQ is null. faze 0 to 2 are the phases and 3 the fourth channel; UxI selects
        /// voltage. As a side effect it sets the ms, mul and defFreq fields.
        /// </summary>
        private PointPairList getWave(byte faze, bool UxI, SmpArchivePqOscilogramDB PQ, ref List<SetRange> sets)
        {
            if (PQ == null)
                return null;

            // Example: with the event 20 ms after the start at 50 Hz, sample 32 lands at 32 ×
            // 0.625 − 20 = 0 ms.
            ms = (float)(PQ.TimeOfEventN - PQ.StartTime).TotalMilliseconds;
            defFreq = PQ.conf?.installConfig.defFreq ?? (ushort)50;
            // The oscillogram sample step is 0.625 ms at 50 Hz, which is 32 samples per cycle, or
            // 0.5208 ms at 60 Hz. The X axis is in ms relative to the event.
            mul = (defFreq == 60) ? 0.5208333333f : 0.625f;
            // Only the fourth current channel (faze 3) returns set ranges. This overwrites sets,
            // which ShowWave then uses for the labels.
            var wave = (!UxI && faze == 3) ? PQ.getWave(UxI, faze, out sets) : PQ.getWave(UxI, faze);
            // Each sample becomes one point, so point index equals sample index, which ShowWave
            // relies on when placing set labels.
            var wp = new PointPairList();
            for (int i = 0; i < wave.Length; i++)
            {
                wp.Add(i * mul - ms, wave[i]);
            }
            return wp;
        }

        /// <summary>
        /// Fills two panes with four curves each, phases 1 to 3 and N. After the loop, sets holds
        /// what the current-N call returned, if anything.
        /// </summary>
        private void ShowWave(GrafWave graf, SmpArchivePqOscilogramDB wave)
        {
            if (wave == null)
                return;

            ZedGraph.Label labl = graf.MasterPane.Title;
            labl.Text = "Time of Event: " + wave.key.TimeOfEvent.ToLocalTime().ToString("d.M.yyyy HH:mm:ss.fff");


            string name;
            List<SetRange> sets = null;

            // Pane 0 takes the voltage channels named "u1".."uN" and pane 1 the current channels
            // "i1".."iN".
            for (int i = 0; i < 2; i++)
            {
                graf.MasterPane[i].CurveList.Clear();
                name = (i == 0) ? "u" : "i";

                graf.MasterPane[i].AddCurve(name + "1", getWave(0, i == 0, wave, ref sets), Color.Brown, SymbolType.None);
                graf.MasterPane[i].AddCurve(name + "2", getWave(1, i == 0, wave, ref sets), Color.Red, SymbolType.None);
                graf.MasterPane[i].AddCurve(name + "3", getWave(2, i == 0, wave, ref sets), Color.Black, SymbolType.None);
                graf.MasterPane[i].AddCurve(name + "N", getWave(3, i == 0, wave, ref sets), Color.Blue, SymbolType.None);
            }

            // Set labels are only drawn on the current pane, so only its old "SET" objects are
            // removed.
            GrafWave.delObjByTag(graf.MasterPane[1], "SET");
            if (sets != null)
            {
                foreach (SetRange i in sets)
                {
                    // Each label is placed at the X of the middle sample of its set on the first
                    // current curve.
                    GrafWave.AddObj(graf.MasterPane[1], new TextObj(("F" + (i.Set + 1)), graf.MasterPane[1].CurveList[0][(i.From + i.To) / 2].X, 0, CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top), "SET", true);
                }
            }
            // Scales are recomputed after all eight curves and labels are in place.
            graf.AxisChange();
            graf.limitScale();
            graf.Refresh();
        }

        #endregion

        #region organisation of Uni Archs by Time of Event

        /// <summary>
        /// Reads one universal archive (typ 1 event trends, otherwise raw data) and groups
        /// consecutive rows that share the same "Time of event" into events. For each event it
        /// appends (event time, first row's local time, end time, typ) to uniEvents. Rows of a type
        /// with no time property are skipped.
        /// </summary>
        private void GetUniEventTimes(List<TupleS<DateTime, DateTime, DateTime, int>> uniEvents, SmpMeasNameDB rec, IDataSource ds, DateRange range, object session, int typ)
        {
            var archDesc = ArchDescriptionDB.CreateArchiveDescription((byte)((typ == 1) ? SmpArchiveTypes.PQEventTrends : SmpArchiveTypes.RawData), rec.identifyDB);
            if (archDesc == null)
                return;

            Type t;
            // Caches for the reflection lookups, rebuilt whenever a row of a new type arrives.
            Type last_t = null;
            PropertyDescEx propTime = null;
            PropertyDescEx propFreq = null;
            FieldAcces.FieldGetDelegate<byte[]> waveGetter = null;

            // lastTime is the event time of the open event; evTime stays MinValue until the first
            // event starts, which is how the code knows nothing is open yet.
            DateTime lastTime = DateTime.MinValue;
            DateTime currTime;
            DateTime evTime = DateTime.MinValue;
            DateTime evEndTime;

            // The last row of the open event, whose time and wave length give the event's end.
            UniArchiveBase lastRow = null;
            using (RowCollection data = ds.GetRows(rec, archDesc, range, session, 0, false))
            {
                foreach (UniArchiveBase row in data.Cast<UniArchiveBase>())
                {
                    t = row.GetType();
                    // Rows of one collection may be of several types, so the lookups are redone on
                    // every change of type.
                    if (t != last_t)
                    {
                        // The property lookups are cached per row type and rebuilt only when the
                        // row type changes.
                        propTime = PropertyDescEx.GetByName2("Time_Time of event_C", t);
                        if (propTime == null)
                        {
                            propTime = PropertyDescEx.GetByName2("Time of event_C", t);
                        }

                        // Used only for the duration; if missing, the end time is just the last
                        // row's time.
                        propFreq = PropertyDescEx.GetByName2("Sample Rate_C", t);

                        waveGetter = null;
                        // Only the first float[] property is examined, because every path through
                        // the body ends in a break.
                        foreach (PropertyDescEx it in PropertyDescEx.GetProperties(t))
                            if (it.GetReturnType() == typeof(float[]))
                            {
                                string nm = it.GetName();
                                // The float[] property must be backed by a byte[] field of the
                                // same name without "_C". If the first float[] property does not
                                // match, no duration is added.
                                if (nm == null || !nm.EndsWith("_C"))
                                    break;
                                // The trailing "_C" is dropped to find the field; a property named
                                // X_C maps to field X.
                                FieldInfo fld = t.GetField(nm.Remove(nm.Length - 2));
                                if (fld == null || fld.FieldType != typeof(byte[]))
                                    break;

                                // A delegate to the raw byte[] field is kept, so the wave length
                                // can be read without converting it to floats.
                                waveGetter = FieldAcces.GetFieldGetDelegate<byte[]>(fld);
                                break;
                            }

                        last_t = t;
                    }

                    if (propTime != null)
                    {
                        // The event time of this row, used only to detect where one event ends and
                        // the next begins.
                        currTime = (DateTime)propTime.GetValue(row);

                        // Rows of one event share the same "Time of event". A change closes the
                        // previous event, which runs from its first row to the end of its last
                        // row.
                        if (currTime != lastTime) // new event
                        {
                            // For the very first row no event is open yet, so it only opens one.
                            if (evTime != DateTime.MinValue)
                            {
                                // End defaults to the start time of the event's last row.
                                evEndTime = lastRow.TimeLocal;
                                if (propFreq != null && waveGetter != null)
                                {
                                    float frequency = (float)propFreq.GetValue(lastRow);
                                    byte[] wave = waveGetter(lastRow);
                                    if (!QUADETORConvert.IsNaNorInfinity(frequency) && frequency != 0 && wave != null)
                                    {
                                        // The end of an event is the last row's time plus its
                                        // length. The division by 4 assumes 4 bytes per float
                                        // sample. Example: 4000 bytes at 1000 Hz adds 1 s.
                                        evEndTime = evEndTime.AddSeconds(wave.Length / 4 / frequency);
                                    }
                                }

                                // The tuple is event time, start time, end time and archive kind,
                                // in that order.
                                uniEvents.Add(new TupleS<DateTime, DateTime, DateTime, int>(lastTime, evTime, evEndTime, typ));
                            }
                            // The new event starts at this row's local time, and lastTime now
                            // marks it for the following rows.
                            evTime = row.TimeLocal;
                            lastTime = currTime;
                        }

                        // Only rows of a type with a time property can become lastRow.
                        lastRow = row;
                    }
                }
            }

            // handle last event
            if (evTime != DateTime.MinValue)
            {
                // The last event has no later row to close it, so it is closed here with the same
                // end-time rule.
                evEndTime = lastRow.TimeLocal;
                if (propFreq != null && waveGetter != null)
                {
                    float frequency = (float)propFreq.GetValue(lastRow);
                    byte[] wave = waveGetter(lastRow);
                    if (!QUADETORConvert.IsNaNorInfinity(frequency) && frequency != 0 && wave != null)
                    {
                        evEndTime = evEndTime.AddSeconds(wave.Length / 4 / frequency);
                    }
                }

                uniEvents.Add(new TupleS<DateTime, DateTime, DateTime, int>(lastTime, evTime, evEndTime, typ));
            }
        }

        /// <summary>
        /// Always returns a new list, empty when neither archive exists or has rows in the range.
        /// </summary>
        private List<TupleS<DateTime, DateTime, DateTime, int>> GetUniEventTimes(SmpMeasNameDB rec, IDataSource ds, DateRange range, object session)
        {
            var uniEvents = new List<TupleS<DateTime, DateTime, DateTime, int>>();
            // Raw data is read first and trends second. List.Sort is not stable, so two items with
            // the same event time can come out in either order.
            GetUniEventTimes(uniEvents, rec, ds, range, session, 0);
            GetUniEventTimes(uniEvents, rec, ds, range, session, 1);

            // Oscilloscope and event rows are merged and ordered by event time. Type 0 is listed
            // as an oscillogram and type 1 as a trend.
            uniEvents.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            return uniEvents;
        }

        /// <summary>
        /// In table mode (Show 3) it writes event tables into report and returns true if any
        /// universal record had events. Otherwise it builds a separate Letter report of paged
        /// charts, attaches it as report.connectedReport and returns true if any chart was made. yr
        /// moves only in table mode.
        /// </summary>
        private bool CreateUniReport(XtraReport_TT report, List<SmpMeasNameDB> records, DateRange range, Setting set, IDisposable session, IDataSource ds, IOperationManager opManager, bool isNL, ReportInterval interval, ref float yr)
        {
            XRPanel rowPnl;
            float x = 0f;

            if (set.Show == 3)
            {
                // Becomes true with the first record that has events, and then also decides the
                // return value.
                bool uniFlags = false;

                List<TupleS<DateTime, DateTime, DateTime, int>> uniEvents;
                XRLabel line_title = null;
                XRLabel linelabl;
                Report_UT table = null;
                int uniCnt = 0;
                int rowInTable;
                TupleS<DateTime, DateTime, DateTime, int> ev;
                // Each table block holds up to 43 events under one header row.
                const int rowLimit = 43;
                string fff = GridFunctions.fffTimeFormat;
                // Records without events are collected and listed after all tables, under the same
                // title.
                List<SmpMeasNameDB> recs = new List<SmpMeasNameDB>();
                foreach (SmpMeasNameDB rec in records)
                {
                    if (!rec.identifyDB.IsUniArch)
                        continue;

                    // Items of raw and trend archives come back merged and sorted by event time.
                    uniEvents = GetUniEventTimes(rec, ds, range, session);
                    if (uniEvents == null || uniEvents.Count == 0)
                    {
                        recs.Add(rec);
                        continue;
                    }

                    // The section title is added once, before the first table, and becomes the
                    // bookmark parent.
                    if (!uniFlags)
                    {
                        line_title = Report_UT.CreateLabel(GlobalTR.PQTrendsOscillograms, TextAlignment.MiddleCenter, ref yr);
                        report.AddLabelBM(line_title);
                    }
                    uniFlags = true;

                    uniCnt = uniEvents.Count;
                    for (int i = 0; i < uniCnt; i++)
                    {
                        ev = uniEvents[i];
                        // Example: 100 events start blocks at i = 0, 43 and 86, sized 44, 44 and
                        // 15 rows; the last holds the 14 remaining events plus its header.
                        rowInTable = i % rowLimit;

                        if (rowInTable == 0)
                        {
                            // Each block lives in its own panel. yr moves only by the panel's 5
                            // units, and x, despite its name, is the vertical offset inside the
                            // panel.
                            rowPnl = new XRPanel
                            {
                                WidthF = 650,
                                HeightF = 5,
                                LocationF = new PointFloat(0, yr)
                            };
                            yr += 5;
                            report.Detail.Controls.Add(rowPnl);
                            x = 0;

                            // CreateLabel adds the label's height to x, so the table created next
                            // goes just below it.
                            linelabl = Report_UT.CreateLabel(rec.MeasurementPath, TextAlignment.MiddleLeft, ref x);
                            if (i == 0)
                            {
                                // Only the first block of each measurement gets a bookmark, so the
                                // bookmark tree holds one entry per measurement.
                                linelabl.Bookmark = linelabl.Text;
                                linelabl.BookmarkParent = line_title;
                            }
                            rowPnl.Controls.Add(linelabl);

                            // Tables are split into blocks of rowLimit events plus a header row.
                            // The last block is sized to the events that remain.
                            table = new Report_UT((uniCnt - i) >= rowLimit ? rowLimit + 1 : (uniCnt - i + 1), 4, 1f);
                            // The type column gets weight 0.6, narrower than the three time
                            // columns.
                            table.SetColumnWeight(3, 0.6f);
                            table.SetText(0, new string[] { GlobalTR.TimeOfEvent, GlobalTR.StartTime, GlobalTR.EndTime, GlobalTR.Type });
                            table.Table.LocationFloat = new PointFloat(0, x);
                            rowPnl.Controls.Add(table.Table);
                        }
                        // The row index inside the block is offset by one past the header; kind 0
                        // is shown as oscillogram and kind 1 as trend.
                        table.SetText(rowInTable + 1, new string[] { ev.Item1.ToString(fff), ev.Item2.ToString(fff), ev.Item3.ToString(fff), (ev.Item4 == 0) ? GlobalTR.Oscillogram : GlobalTR.Trend });
                    }
                }

                // False lets CreateReport print its own "no events" label when the classic records
                // have none either.
                if (!uniFlags)
                    return false;

                if (recs.Count > 0)
                {
                    foreach (SmpMeasNameDB rec in recs)
                    {
                        // Each record without events gets its own line, bookmarked under the
                        // section title.
                        report.AddLabelBM(Report_UT.CreateLabel($"{rec.MeasurementPath}: {GlobalTR.NoEventsHaveBeenFound}", TextAlignment.MiddleLeft, ref yr), line_title);
                    }
                }
                return true;
            }

            // The chart report is separate from the subreport: Letter paper, 22-unit margins,
            // landscape only with one graph per page.
            var rep = new XtraReport_TT(false, true);
            rep.Margins = new System.Drawing.Printing.Margins(22, 22, 22, 22);
            rep.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
            if (set.GraphsPerPage == 1)
            {
                rep.Landscape = true;
            }
            // w is the usable page width and is also the width of every chart picture.
            int w = rep.PageWidth - (int)(rep.Margins.Left + rep.Margins.Right);
            // 22 is kept for the page header and footer. The remainder is shared among
            // GraphsPerPage charts, each with about 23 units for its title label.
            int h = rep.PageHeight - (int)(rep.Margins.Top + rep.Margins.Bottom) - 22;//header + footer
            // Example: with 1100 units of usable height and 2 graphs per page, h = ((1100 − 22 −
            // 30) / 2) − 23 = 501.
            h = ((h - 23 - 7) / set.GraphsPerPage) - 23;

            // TrendSource 2 draws RMS charts computed from raw data (chart type 2), 1 draws the
            // trend archive (type 1), and any other value draws both, skipping the RMS chart of
            // any event the trend archive covers.
            int trSrc = set.TrendSource;
            bool trCreOscFrTrend = trSrc == 2;
            bool trCreOscFrS = trSrc == 1;
            int flags = set.Show;
            int oscAfter = set.OscAfter;
            int oscBefore = set.OscBefore;
            int oscLen = set.OscLen;
            int trAfter = set.TrendAfter;
            int trBefore = set.TrendBefore;
            // Only the trend length is multiplied by 1000 before it reaches CreateGraphs, which
            // works in milliseconds; OscLen is passed as it is.
            int trLen = set.TrendLen * 1000;
            // Show 3 has already returned above, so only 0, 1 and 2 reach here.
            bool oscFlag = flags == 1 || flags == 0;
            bool trFlag = flags == 2 || flags == 0;
            int recordsCount = records.Count;
            List<OscilogramTrendPicture> charts = new List<OscilogramTrendPicture>();
            List<OscilogramTrendPicture> chartsTrend = new List<OscilogramTrendPicture>();

            // The index j is passed as the record ID, so captions can later look the record up in
            // the same records list.
            for (int j = 0; j < recordsCount; j++)
            {
                SmpMeasNameDB rec = records[j];
                if (!rec.identifyDB.IsUniArch)
                    continue;

                if (trFlag)
                {
                    if (trCreOscFrTrend)
                    {
                        CreateGraphs(charts, null, rec, j, range, session, ds, opManager, isNL, 2, trLen, trBefore, trAfter, w, h);
                    }
                    else if (trCreOscFrS)
                    {
                        CreateGraphs(charts, null, rec, j, range, session, ds, opManager, isNL, 1, trLen, trBefore, trAfter, w, h);
                    }
                    else
                    {
                        // Trend pictures go into chartsTrend first, so the RMS pass that follows
                        // can look their event times up there.
                        CreateGraphs(chartsTrend, null, rec, j, range, session, ds, opManager, isNL, 1, trLen, trBefore, trAfter, w, h);
                        CreateGraphs(charts, chartsTrend, rec, j, range, session, ds, opManager, isNL, 2, trLen, trBefore, trAfter, w, h);
                        // The RMS-from-oscillogram charts in charts are created first, skipping
                        // events that the trend archive already covers. The trend charts are then
                        // appended, and the sort later puts both in order.
                        charts.AddRange(chartsTrend); /* this sets appropriate chart order */
                        chartsTrend.Clear();
                    }

                }
                if (oscFlag)
                {
                    // Oscillogram pictures are chart type 0 and use their own length and the
                    // before and after page counts.
                    CreateGraphs(charts, null, rec, j, range, session, ds, opManager, isNL, 0, oscLen, oscBefore, oscAfter, w, h);
                }
            }

            if (charts.Count > 0)
            {
                float y = 0;

                // Page numbers are added only when the report has charts; without charts it is
                // disposed below.
                rep.PageNumbers();

                DateTime lastTime = DateTime.MinValue, now;
                // For monthly and full history no interval bookmarks are created, because no event
                // time exceeds MaxValue. Otherwise the first event opens the first interval.
                DateTime intervalEndTime = (interval.Value == ReportIntervalEnum.HistoryMonth || interval.Value == ReportIntervalEnum.HistoryFull) ? DateTime.MaxValue : DateTime.MinValue;
                int lastCompareType = -1; // comparing Trend with Osc
                int lastID = -1; // compare ID of archive
                // For weekly and planned intervals event times are used as they are. For the rest
                // they are turned to local time before the interval start is found.
                bool toLocalTime = interval.Value != ReportIntervalEnum.HistoryWeek && interval.Value != ReportIntervalEnum.HistoryPlan;

                // The main report holds the connected report; lastControl_PrintOnPage later fills
                // in its ToPage.
                report.connectedReport = new ConnectedReport(rep);

                // Sorting by event time, record, chart type and page start keeps every page of one
                // event together and in time order.
                charts.Sort(OscilogramTrendPicture.comp);
                XRLabel labelItm = Report_UT.CreateLabel(GlobalTR.PQTrendsOscillograms, 0, y, w, TextAlignment.MiddleCenter, ref y);
                // The 7 units taken back pull the first panel closer to the title.
                y -= 7;
                rep.AddLabelBM(labelItm);

                // label is the bookmark parent for event headings: the title at first, then the
                // latest interval label.
                var label = labelItm;
                XRLabel tempLabel;

                foreach (OscilogramTrendPicture pic in charts)
                {
                    // One panel per chart page, laid out like the table blocks with x as the
                    // vertical offset inside the panel.
                    rowPnl = new XRPanel
                    {
                        WidthF = w,
                        HeightF = 5,
                        LocationF = new PointFloat(0, y)
                    };
                    y += 5;
                    rep.Detail.Controls.Add(rowPnl);
                    x = 0;

                    now = pic.EventTime;
                    // Further pages of the same event share the heading. Only a different record
                    // or chart type at the same time gets an unbookmarked caption.
                    if (lastTime == now)
                    {
                        // A change of record or chart type at the same event time gets a plain
                        // caption, so the reader sees which chart follows.
                        if (lastID != pic.RecID || lastCompareType != pic.ChartType)
                            rowPnl.Controls.Add(Report_UT.CreateLabel(pic.ToString(records), 0, x, w, TextAlignment.MiddleLeft, ref x));
                    }
                    else
                    {
                        if (now > intervalEndTime)
                        {
                            // The start of the interval holding the event is found, and
                            // AddInterval writes the interval's end into intervalEndTime.
                            DateTime now2 = interval.GetStartOfInterval(toLocalTime ? now.ToLocalTime() : now);
                            interval.AddInterval(now2, ref intervalEndTime);
                            // An empty label whose only job is to carry the interval's bookmark
                            // text.
                            label = Report_UT.CreateLabel("", 0, x, w, TextAlignment.MiddleLeft, Report_UT.fontL);
                            label.Bookmark = new DateRange(now2, intervalEndTime).InteliString(!toLocalTime);
                            label.BookmarkParent = labelItm;
                            rowPnl.Controls.Add(label);

                            if (toLocalTime)
                            {
                                // AddInterval works in local time when toLocalTime is set. The end
                                // is converted back to UTC so it can be compared with the UTC
                                // event times.
                                intervalEndTime = intervalEndTime.ToUniversalTime();
                            }
                        }
                        // The event heading is bookmarked with the full local date and time, under
                        // the current interval.
                        tempLabel = Report_UT.CreateLabel(pic.ToString(records), TextAlignment.MiddleLeft, ref x);
                        tempLabel.Bookmark = now.ToLocalTime().ToString("F");
                        tempLabel.BookmarkParent = label;
                        rowPnl.Controls.Add(tempLabel);
                    }
                    // The chart goes below whatever caption was added to this panel.
                    pic.Picture.LocationF = new PointFloat(0, x);
                    rowPnl.Controls.Add(pic.Picture);

                    // Remembered so the next page can tell whether it belongs to the same event,
                    // record and chart type.
                    lastTime = pic.EventTime;
                    lastID = pic.RecID;
                    lastCompareType = pic.ChartType;
                }
                return true;
            }
            else
            {
                // Nothing is attached when there are no charts; the unused report is disposed and
                // false is returned.
                rep.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Reads one universal archive (chart type 1 from event trends, otherwise raw data), groups
        /// rows by event time and feeds rows inside each event's window to OscilogramGrafData,
        /// which adds finished pages to graphs. A non-null graphsTrend makes it skip any event time
        /// already found there.
        /// </summary>
        private void CreateGraphs(List<OscilogramTrendPicture> graphs, List<OscilogramTrendPicture> graphsTrend, SmpMeasNameDB rec, int recID, DateRange range, IDisposable session, IDataSource ds, IOperationManager opManager, bool isNL, int chartType, int chartLen, int chartBefore, int chartAfter, int w, int h)
        {
            // The window covers chartBefore pages before and chartAfter pages after the page
            // centred on the event, all in milliseconds. Example: len 1000, before 1, after 2
            // gives −1500 to +2500 ms.
            double beginInterval = (-chartBefore * chartLen) - chartLen * 0.5;
            double endInterval = chartAfter * chartLen + chartLen * 0.5;

            ArchDescriptionDB archDesc = ArchDescriptionDB.CreateArchiveDescription((byte)((chartType == 1) ? SmpArchiveTypes.PQEventTrends : SmpArchiveTypes.RawData), rec.identifyDB);
            if (archDesc == null)
                return;

            // True while the current event was found in graphsTrend, so its remaining rows are
            // skipped without drawing.
            bool exists = false;

            // Both the row collection and the graph data, with its ZedGraph control, are disposed
            // when the loop ends.
            using (RowCollection data = ds.GetRows(rec, archDesc, range, session, 0, false))
            using (var graphData = new OscilogramGrafData(recID, chartType, isNL, chartLen, w, h))
            {
                Type t;
                Type last_t = null;
                // The event-time getter from SetTyp. It is null when the row type has no such
                // field, and rows of that type are then ignored.
                FieldAcces.FieldGetDelegate<DateTime> msget = null;
                DateTime lastTime = DateTime.MinValue;
                DateTime evTime = DateTime.MinValue;
                DateTime shTime, lsTime = DateTime.MinValue;
                DateTime endTime = DateTime.MaxValue, laTime;
                // lastTimeStamp is where the next page starts, in XLDate days, and AddCharts moves
                // it on. lastReadTimeStamp is the end of the event's window.
                double lastTimeStamp = double.MinValue;
                double lastReadTimeStamp = double.MinValue;
                foreach (UniArchiveBase row in data.Cast<UniArchiveBase>())
                {
                    // Cancellation stops reading, but the pending event is still rendered by the
                    // final flush below.
                    if (opManager != null && opManager.isCanceling)
                        break;

                    t = row.GetType();
                    if (t != last_t)
                    {
                        // Switching to another row type rebuilds the panes and series, so the
                        // pending event is rendered first.
                        if (lastTime != DateTime.MinValue)
                        {
                            // The pending event is rendered in full with ShowEnd set before SetTyp
                            // replaces the series and the graph.
                            graphData.AddCharts(graphs, lastTime, ref lastTimeStamp, lastReadTimeStamp, true);
                            lastTime = DateTime.MinValue;
                        }
                        // SetTyp rebuilds the series and graph for the new type, and msget takes
                        // its new event-time getter.
                        graphData.SetTyp(t);
                        msget = graphData.fET;
                        last_t = t;
                    }

                    if (msget != null)
                    {
                        evTime = msget(row);

                        // if graphs have been already created then skip re-created similar archives
                        if (evTime == lastTime)
                        {
                            // Further rows of an event that already has a trend chart are skipped.
                            if (exists)
                                continue;
                        }
                        else
                        {
                            // A new event time closes the previous event, whose last pages are
                            // drawn now.
                            if (lastTime != DateTime.MinValue)
                            {
                                graphData.AddCharts(graphs, lastTime, ref lastTimeStamp, lastReadTimeStamp, true);
                            }
                            lastTime = evTime;

                            if (graphsTrend != null)
                            {
                                // BinarySearch needs graphsTrend sorted by EventTime. The trend
                                // pass fills it in event order, and this relies on that order.
                                if (graphsTrend.BinarySearch(new OscilogramTrendPicture() { EventTime = evTime }, OscilogramTrendPicture.evComp) >= 0)
                                {
                                    exists = true;
                                    continue;
                                }
                                exists = false;
                            }

                            // Example: an event at 12:00:00.000 with length 1000, before 1 and
                            // after 2 gives a window of 11:59:58.500 to 12:00:02.500, with rows
                            // read from 11:59:58.100.
                            shTime = evTime.AddMilliseconds(beginInterval);
                            // Rows are taken from 400 ms before the window start, so the row that
                            // overlaps the window start is still read.
                            lsTime = shTime.AddMilliseconds(-400);
                            endTime = evTime.AddMilliseconds(endInterval);
                            // Series X values are XLDate days, so both bounds are converted to
                            // match.
                            lastTimeStamp = XDate.DateTimeToXLDate(shTime);
                            lastReadTimeStamp = XDate.DateTimeToXLDate(endTime);
                        }
                        
                        laTime = row.Time;
                        // row.Time is tested against the window; rows outside it are skipped,
                        // while rows inside are added and any pages already covered are drawn at
                        // once.
                        if (laTime > lsTime && laTime <= endTime)
                        {
                            graphData.Add(row);
                            graphData.AddCharts(graphs, evTime, ref lastTimeStamp, lastReadTimeStamp, false);
                        }
                    }
                }

                // The last event has no later row to close it, so it is drawn here with ShowEnd
                // set.
                if (lastTime != DateTime.MinValue)
                {
                    graphData.AddCharts(graphs, lastTime, ref lastTimeStamp, lastReadTimeStamp, true);
                }
            }
        }

        /// <summary>
        /// Handles PrintOnPage of the main report's last control. It stores the 1-based page number
        /// in the connected report's ToPage, so the chart report knows where this section ends, and
        /// cancels printing of the placeholder label.
        /// </summary>
        private void lastControl_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            var control = sender as XRControl;
            var report = control.Report as XtraReport_TT;

            // Only reports with a connected chart report get a ToPage.
            if(report.connectedReport!= null)
                report.connectedReport.ToPage = e.PageIndex+1;

            if (control.Text == "$SMAZAT$")
                e.Cancel = true;
        }

        /// <summary>
        /// Holds, for one row type, the float[] series, the reflection accessors and a
        /// ZedGraphControl. Add appends each row's samples, raw or as RMS, with XLDate times, and
        /// AddCharts cuts the series into pages of chartLen. SetTyp must be called before Add or
        /// AddCharts, and fET is valid only after it.
        /// </summary>
        private class OscilogramGrafData : IDisposable
        {
            /// <summary>
            /// One second expressed in XLDate units, which count days. The 5 ms limit below is
            /// 0.005 × second.
            /// </summary>
            public const double second = 1.0 / 24 / 3600;
            /// <summary>
            /// The same 5 ms as 0.005 × second, used to decide whether two rows are continuous.
            /// </summary>
            const double limit = 5.787037037037037e-08;// 5 ms

            public PropertyDescEx propSpp = null;
            public PropertyDescEx propSkip = null;
            public PropertyDescEx propFreq = null;
            public FieldAcces.FieldGetDelegate<DateTime> fET;
            List<OscilogramGrafData.PropData> lpd;
            /// <summary>
            /// Starts at 0, so the first row's time is always far from it and opens with a −∞ break
            /// instead of snapping.
            /// </summary>
            double mtd; // minimal time delta
            int recID;
            int chartType;
            bool isNL;
            /// <summary>
            /// Page length in XLDate days, set from milliseconds in the constructor.
            /// </summary>
            double chartLen;
            int grWidth;
            int grHeight;
            ZedGraphControl graf;

            /// <summary>
            /// The standard full date and time pattern, used for the first X tick and as the
            /// fallback.
            /// </summary>
            static string TimeFormat = "F";

            public OscilogramGrafData(int recID, int chartType, bool isNL, int chartLen, int grWidth, int grHeight)
            {
                this.isNL = isNL;
                this.recID = recID;
                this.chartType = chartType;
                // chartLen arrives in milliseconds and is kept in XLDate days so it can be
                // compared directly with the axis values.
                this.chartLen = chartLen * second / 1000;
                this.grWidth = grWidth;
                this.grHeight = grHeight;
            }

            /// <summary>
            /// Picks the event-time field and sorts the properties by kind. Every float[] property
            /// becomes a series, and Skip, Sample Rate and Samples per Period are matched by
            /// display name and type. It then builds a new graph with one curve per series.
            /// </summary>
            public void SetTyp(Type t)
            {
                // The field names match the property names used in GetUniEventTimes but without
                // "_C", the same naming rule that method applies to the wave field.
                FieldInfo time = t.GetField("Time_Time of event");
                if (time == null)
                {
                    time = t.GetField("Time of event");
                }
                fET = (time == null) ? null : FieldAcces.GetFieldGetDelegate<DateTime>(time);

                var P = PropertyDescEx.GetProperties(t);

                List<PropertyDescEx> ld = new List<PropertyDescEx>();
                QuantityDescriptAttribute attr;
                foreach (PropertyDescEx property in P)
                {
                    t = property.GetReturnType();
                    attr = property.QuantityAtribute;
                    // Every float[] property is plotted, whatever its name; the other three are
                    // found by their display name.
                    if (t == typeof(float[]))
                    {
                        ld.Add(property);
                    }
                    else if (attr.userName == "Skip" && t == typeof(ushort))
                    {
                        propSkip = property;
                    }
                    else if (attr.userName == "Sample Rate" && t == typeof(float))
                    {
                        propFreq = property;
                    }
                    else if (attr.userName == "Samples per Period" && t == typeof(ushort))
                    {
                        propSpp = property;
                    }
                }

                // A new series list replaces the previous type's series, so data still held from
                // an earlier type is dropped.
                lpd = new List<OscilogramGrafData.PropData>();
                foreach (PropertyDescEx pr in ld)
                {
                    lpd.Add(new OscilogramGrafData.PropData(pr));
                }

                // The old graph is disposed before a new one is built for the current series.
                if (graf != null)
                    graf.Dispose();
                graf = CreateGraph(isNL);
            }

            /// <summary>
            /// Appends one row's samples to each series. X starts at row.key.Time in XLDate days
            /// and grows by one sample period; the first skip samples of each wave are left out.
            /// </summary>
            public void Add(UniArchiveBase row)
            {
                object dat;
                float[] wave;
                float freq = 0;

                float pD;
                int width, lwdth;
                double dtD = 0;
                // The row's time of its first sample, which may be snapped to the previous row's
                // end below.
                double time = XDate.DateTimeToXLDate(row.key.Time);

                dat = propSkip?.GetValue(row);
                // With no Skip property, no samples are left out.
                ushort skip = (dat == null) ? (ushort)0 : (ushort)dat;

                if (chartType == 2)// RMS
                {
                    // if property "Samples per Period" does not exist or is invalid then the period is width / 10 (200ms/20ms)
                    dat = propSpp?.GetValue(row) ?? -1;
                    // A value of another type, or a missing property, falls back to -1 and so to
                    // the width / 10 rule.
                    int period = (dat is ushort) ? (ushort)dat : -1;

                    foreach (PropData prd in lpd)
                    {
                        dat = prd.Prop.GetValue(row);
                        if (dat != null)
                        {
                            wave = (float[])dat;
                            width = wave.Length;

                            // freq is 0 only for the first non-null series of the row, so the
                            // period, rate, gap test and snapping are worked out once and shared
                            // by all series.
                            if (freq == 0)
                            {
                                if (period == -1)
                                {
                                    // Without a valid "Samples per Period" value, one RMS period
                                    // is a tenth of the row. For a 200 ms row that is one 20 ms
                                    // mains cycle.
                                    period = width / 10;
                                }
                                dat = propFreq?.GetValue(row);
                                // Without a "Sample Rate" property the rate is assumed to be five
                                // times the row width, which makes each row 200 ms long. Example:
                                // 1000 samples gives 5000 Hz, and 1000 / 5000 = 0.2 s.
                                freq = (dat == null) ? (width * 5) : (float)dat;

                                // One sample period in days; at 5000 Hz it is 0.2 ms.
                                dtD = second / freq;
                                // mtd holds the end time of the previous row. Subtracting the
                                // skipped samples moves it back to where this row's first kept
                                // sample would fall, so the gap test compares like with like.
                                mtd -= skip * dtD;

                                // More than 5 ms between where the previous row ended and where
                                // this row says it starts counts as a break. A −∞ point goes into
                                // every series so the line is not drawn across the gap. Otherwise
                                // the row is snapped onto the end of the previous one so the
                                // samples stay continuous.
                                if (((mtd - time) > limit) || ((time - mtd) > limit))
                                {
                                    foreach (PropData prdClear in lpd)
                                    {
                                        prdClear.Data.Add(time, float.NegativeInfinity);
                                        prdClear.RMS = 0f;
                                        prdClear.cntr = 0;
                                    }
                                }
                                else
                                    time = mtd;
                            }
                            // The partial sum and sample count left from the previous row are
                            // resumed.
                            pD = prd.RMS;
                            lwdth = prd.cntr;

                            // Samples before skip are ignored, but indexing from 0 keeps the X of
                            // each kept sample in the right place.
                            for (int i = skip; i < width; i++)
                            {
                                float ff = wave[i];
                                if (QUADETORConvert.IsNaNorInfinity(ff))
                                {
                                    ff = 0;
                                }
                                else
                                {
                                    // Samples are clamped to ±4e13 so that squaring them stays
                                    // inside float range; 4e13 squared is 1.6e27, well below
                                    // float.MaxValue. NaN and infinite samples count as zero.
                                    if (ff > 4e+13f)
                                        ff = 4e+13f;
                                    else if (ff < -4e+13f)
                                        ff = -4e+13f;
                                }

                                pD += ff * ff;
                                lwdth++;
                                // One RMS point is emitted for every full period of squared
                                // samples. A partial sum is kept in RMS/cntr and carried into the
                                // next row, so a period may span two rows.
                                if (lwdth == period)
                                {
                                    // An RMS point is placed at the time of the last sample of its
                                    // period. Example: period 100 at 5000 Hz puts the first point
                                    // 99 × 0.2 = 19.8 ms after the row start.
                                    mtd = time + i * dtD;
                                    prd.Data.Add(mtd, (float)Math.Sqrt(pD / period));
                                    lwdth = 0;
                                    pD = 0;
                                }
                            }

                            // Whatever did not fill a period is stored for the next row of this
                            // series.
                            prd.RMS = pD;
                            prd.cntr = lwdth;
                            // The row's end is its first sample time plus width periods, skipped
                            // samples included; the next row subtracts its own skip from this.
                            mtd = time + width * dtD;
                        }
                    }
                }
                else //Osc || PQ
                {
                    // Raw oscillogram and trend rows are plotted sample by sample with no RMS
                    // state.
                    foreach (PropData prd in lpd)
                    {
                        dat = prd.Prop.GetValue(row);
                        if (dat != null)
                        {
                            wave = (float[])dat;
                            width = wave.Length;

                            if (freq == 0)
                            {
                                dat = propFreq?.GetValue(row);
                                // The same five-times-width rule as above when no sample rate is
                                // known.
                                freq = (dat == null) ? (width * 5) : (float)dat;
                                dtD = second / freq;
                                mtd -= skip * dtD;
                                if (((mtd - time) > limit) || ((time - mtd) > limit))
                                {
                                    foreach (PropData prdClear in lpd)
                                    {
                                        // Gap markers break the line only, since this branch keeps
                                        // no running sums.
                                        prdClear.Data.Add(time, float.NegativeInfinity);
                                    }
                                }
                                else
                                    time = mtd;
                            }
                            for (int i = skip; i < width; i++)
                            {
                                // Each kept sample i goes at time + i × dtD, and mtd follows it.
                                mtd = time + i * dtD;
                                float ff = wave[i];
                                // This clamp matches the RMS branch so the plotted values stay
                                // within the same range. NaN is not caught here.
                                if (ff > 4e+13f) ff = 4e+13f; else if (ff < -4e+13f) ff = -4e+13f;
                                prd.Data.Add(mtd, ff);
                            }
                            mtd = time + width * dtD;
                        }
                    }
                }
            }

            /// <summary>
            /// The control is 1.5 times the printed picture size in each direction, like the
            /// classic charts. Panes are created by AddCurve, one per unit.
            /// </summary>
            private ZedGraphControl CreateGraph(bool isNL)
            {
                var graf = new ZedGraphControl
                {
                    Size = new Size(grWidth * 3 / 2, grHeight * 3 / 2)
                };

                var mpane = graf.MasterPane;
                mpane.Border.IsVisible = false;
                mpane.IsFontsScaled = false;
                // The default pane is removed, so only unit panes made in AddAx remain.
                mpane.PaneList.Clear();
                mpane.Margin.All = 5;
                mpane.Title.IsVisible = false;

                // One curve per series; the curve shows the series' FloatYArrayList.
                foreach (PropData prop in lpd)
                {
                    AddCurve(graf, prop);
                }

                // The marker line starts at the current time only as a placeholder. AddCharts
                // moves it to the event time before every render.
                double t = XDate.DateTimeToXLDate(DateTime.Now);

                LineObj lin;
                foreach (GraphPane pane in graf.MasterPane.PaneList)
                {
                    // Each pane gets its marker line as its first graph object, which AddCharts
                    // reaches as GraphObjList[0].
                    lin = new LineObj(Color.DarkOrange, t, -10000, t, 10000)
                    {
                        IsClippedToChartRect = true
                    };
                    lin.Line.Width = 2f;
                    pane.GraphObjList.Add(lin);
                }

                // The watermark is added after the marker lines, to the master pane rather than to
                // any single pane.
                if (isNL)
                {
                    var text = new TextObj(".." + GlobalTR.ForEvaluationPurposesOnly + "..", 0.5, 0.5, CoordType.ChartFraction, AlignH.Center, AlignV.Center);
                    text.FontSpec.Angle = 30f;
                    text.FontSpec.FontColor = Color.Gray;
                    text.FontSpec.Size = 20f;
                    text.FontSpec.IsAntiAlias = true;
                    graf.MasterPane.GraphObjList.Add(text);
                }

                return graf;
            }

            /// <summary>
            /// Puts the series on the pane for its unit and picks a colour not yet used by that
            /// pane's curves.
            /// </summary>
            private LineItem AddCurve(ZedGraphControl graf, PropData prop)
            {
                GraphPane pane = AddAx(graf, prop.Prop.QuantityAtribute.unit);

                List<Color> colors = new List<Color>();
                foreach (CurveItem item in pane.CurveList)
                {
                    colors.Add(item.Color);
                }

                Color color = Graf.FindNewColor(colors);
                // The curve is named after the property's display name and drawn without symbols.
                LineItem li = pane.AddCurve(prop.Prop.QuantityAtribute.userName, prop.Data, color, SymbolType.None);
                li.Line.IsOptimizedDraw = true;
                return li;
            }

            /// <summary>
            /// Returns the pane whose Y axis Tag equals unit, or stacks a new pane under the
            /// others.
            /// </summary>
            private GraphPane AddAx(ZedGraphControl graf, string unit)
            {
                // Curves that share a unit go on one pane. Each new unit gets its own pane stacked
                // underneath, and the X labels of the pane above are hidden so only the bottom
                // pane shows them.
                foreach (GraphPane p in graf.MasterPane.PaneList)
                {
                    if (p.YAxis.Tag as string == unit)
                    {
                        return p;
                    }
                }

                GraphPane pane;

                if (graf.MasterPane.PaneList.Count > 0)
                {
                    // Only the pane that was last gives up its X labels; the new pane becomes the
                    // bottom one that shows them.
                    pane = graf.MasterPane.PaneList[graf.MasterPane.PaneList.Count - 1];
                    pane.XAxis.Scale.IsVisible = false;
                    pane.XAxis.Title.IsVisible = false;
                }

                pane = new GraphPane();

                setPane(pane);

                pane.Legend.Position = LegendPos.InsideTopRight;

                pane.YAxis.Title.Text = "[" + unit + "]";
                // The unit string is stored in the Tag, which the lookup above and both Y-axis
                // scale handlers read.
                pane.YAxis.Tag = unit;
                graf.MasterPane.Add(pane);

                using (System.Drawing.Graphics e = graf.CreateGraphics())
                {
                    // The layout is recomputed each time a pane is added, using a Graphics from
                    // the control.
                    graf.MasterPane.SetLayout(e, PaneLayout.ExplicitCol12);
                }
                return pane;
            }

            /// <summary>
            /// Applies fonts, dashed grids, spacing and scale handlers to a new pane. The X axis is
            /// a date axis because the series hold XLDate values.
            /// </summary>
            private void setPane(GraphPane pane)
            {
                // pozor na pořadí kódu zde - obzvlášť to co nastavuje MinSpace na 0.
                pane.IsFontsScaled = false;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.XAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.DashOn = 2;
                pane.XAxis.MajorGrid.DashOff = 2;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.YAxis.MajorGrid.DashOn = 2;
                pane.YAxis.MajorGrid.DashOff = 2;
                pane.XAxis.Title.Gap = 0.0f;
                pane.XAxis.Title.Text = "Time[ms]";
                pane.Margin.All = 0;
                pane.XAxis.Title.Gap = -0.25f;
                pane.YAxis.MinSpace = 72;
                pane.Y2Axis.MinSpace = 30;
                pane.X2Axis.MinSpace = 8;
                pane.Border.IsVisible = false;
                pane.XAxis.Type = AxisType.Date;
                // Only the first X tick is replaced by a full timestamp; the rest keep ZedGraph's
                // own format.
                pane.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);

                pane.YAxis.ScaleFormatEvent += ZedGraphExtras.Format(YAxis_ScaleFormatEvent);
                pane.YAxis.ScaleTitleEvent += new Axis.ScaleTitleEventHandler(YAxis_ScaleTitleEvent);
                pane.XAxis.Scale.FormatAuto = true;
                pane.IsBoundedRanges = true;
            }

            /// <summary>
            /// Picks a unit prefix from the larger of the absolute scale bounds and shows it in
            /// brackets as the Y title.
            /// </summary>
            private string YAxis_ScaleTitleEvent(Axis axis)
            {
                string unit = axis.Tag as string;
                float max = (float)Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
                double mul = 1;
                string prefix = QUADETORConvert.GetPrefixUnit(unit, max, ref mul);
                return "[" + prefix + "]";
            }

            /// <summary>
            /// Tick values are multiplied by the same factor GetPrefixUnit gives the title, so
            /// labels and prefix agree.
            /// </summary>
            private string YAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore)
            {
                var unit = axis.Tag as string;
                float max = (float)Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
                double mul = 1;
                QUADETORConvert.GetPrefixUnit(unit, max, ref mul);
                return (val * mul).ToString("0.#######");
            }

            /// <summary>
            /// Formats the first tick of a date axis as a full local timestamp. Other ticks return
            /// null, and ignore is set only for the first.
            /// </summary>
            private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref System.Drawing.Brush UserBrush, ref bool ignore)
            {
                string format;
                string formatOrig;
                DateTime dt;
                string ret;
                // Only the first date tick gets a full time label; every other tick returns null,
                // which leaves ZedGraph's default formatting in place. The template "F" is trimmed
                // to the precision of the scale's own format, dropping fractions, seconds, hours
                // and AM/PM when the scale format does not show them.
                if (index == 0 && axis.Type == AxisType.Date)
                {
                    ignore = true;
                    try
                    {
                        formatOrig = axis.Scale.Format;

                        format = TimeFormat;
                        if (!formatOrig.Contains(".f"))
                        {
                            format = format.Replace(".f", "").Replace("f", "");
                            if (!formatOrig.Contains(":s"))
                            {
                                format = format.Replace(":s", "").Replace(".s", "").Replace("s", "");
                                if (!formatOrig.Contains("h:m") && format.Contains("h"))
                                {
                                    format = format.Replace(" h:m", "").Replace("h:m", "").Replace(" h.m", "").Replace("h.m", "").Replace("h", "").Replace("m", "");
                                }
                                else if (!formatOrig.Contains("H:m") && format.Contains("H"))
                                {
                                    format = format.Replace(" H:m", "").Replace("H:m", "").Replace(" H.m", "").Replace("H.m", "").Replace("H", "").Replace("m", "");
                                }
                            }
                        }

                        if (!formatOrig.Contains("t"))
                        {
                            format = format.Replace("t", "");
                        }
                        format = format.Replace("  ", " ");
                        // If trimming leaves nothing, the full "F" pattern is used instead.
                        if (format == "") format = TimeFormat;
                        // The XLDate value is turned into a DateTime and shown in local time.
                        dt = XDate.XLDateToDateTime(val);
                        dt = dt.ToLocalTime();
                        ret = dt.ToString(format);
                    }
                    catch
                    {
                        // Any exception while trimming or formatting falls back to the full "F"
                        // pattern.
                        dt = XDate.XLDateToDateTime(val);
                        dt = dt.ToLocalTime();
                        ret = dt.ToString(TimeFormat);
                    }
                }
                else
                {
                    return null;
                }
                return ret;
            }

            /// <summary>
            /// Trims each series to startTime, finds the earliest first X (etime) and the latest
            /// last X (stime), and renders pages of chartLen from there up to stime or endTime.
            /// With ShowEnd it also draws a shorter last page and empties the series. startTime is
            /// advanced so the next call goes on from there.
            /// </summary>
            public void AddCharts(List<OscilogramTrendPicture> charts, DateTime eventTime, ref double startTime, double endTime, bool ShowEnd)
            {
                double stime = double.MinValue;
                double etime = double.MaxValue;
                double tStart;
                List<double> vs;
                int pos;
                int cnt;
                foreach (PropData prop in lpd)
                {
                    var xs = prop.Data;
                    vs = xs.x;
                    cnt = vs.Count;

                    if (cnt <= 0)
                        continue;
                    // BinarySearch needs the X list in ascending order, which holds because Add
                    // appends samples in time order.
                    pos = vs.BinarySearch(startTime);
                    if (pos < 0)
                    {
                        pos = ~pos;
                        // When the exact start is absent, step back one sample so the page begins
                        // with the point just before startTime, unless that point is a −∞ gap
                        // marker, which already marks a fresh segment.
                        if (pos >= cnt || pos > 0 && prop.Data.y[pos] != float.NegativeInfinity)
                            pos--;
                    }
                    // Points before the page start are removed, so each series keeps only data
                    // that has not yet been drawn.
                    if (pos != 0)
                    {
                        vs.RemoveRange(0, pos);
                        xs.y.RemoveRange(0, pos);
                        cnt -= pos;
                        if (cnt <= 0)
                            continue;
                    }

                    var currVal = prop.Data.x[cnt - 1];
                    if (currVal > stime)
                        stime = currVal;
                    currVal = prop.Data.x[0];
                    if (currVal < etime)
                        etime = currVal;
                }
                // Nothing newer than startTime has come in, so no page can be drawn yet.
                if (stime == double.MinValue || stime <= startTime)
                    return;

                // If data begins before startTime, the first page starts at startTime and ends one
                // chartLen later.
                if (etime < startTime)
                {
                    etime = startTime;
                    tStart = etime + chartLen;
                }
                else
                {
                    // Aligns the first page boundary to the chart-length grid, keeping the phase
                    // of startTime. Example: chartLen 1 s, etime 10.3 s, startTime 0.2 s gives
                    // 10.2 s, which is not past etime, so it moves on to 11.2 s.
                    tStart = (long)(etime / chartLen) * chartLen + startTime % chartLen;// first new + old start of the next sec
                    if (tStart <= etime)
                        tStart += chartLen;
                }

                // While the event is still being read, a partial page is left until enough data
                // covers the whole next page. Only the final call, with ShowEnd set, draws a
                // shorter last page.
                if (stime < tStart && !ShowEnd) return;

                // Pages never go past the last sample or the event's window, whichever comes
                // first.
                if (stime < endTime)
                    endTime = stime;

                Location lc;

                // The event time, in XLDate, where each page's marker line is drawn.
                double evT = XDate.DateTimeToXLDate(eventTime);
                // Each page is rendered with the X axis set to the range from etime to tStart on
                // every pane.
                while (tStart <= endTime)
                {
                    //Vytvoř graf a ulož ho do charts
                    foreach (GraphPane gp in graf.MasterPane.PaneList)
                    {
                        var a = gp.XAxis.Scale;
                        a.Min = etime;
                        a.Max = tStart;
                    }
                    // Scales are recomputed for the new X range, so each page's Y range fits its
                    // own data.
                    graf.AxisChange();
                    foreach (GraphPane gp in graf.MasterPane.PaneList)
                    {
                        // GraphObjList[0] in each pane is always the event-time marker line added
                        // in CreateGraph. It is moved to the event time and stretched to the
                        // pane's current Y range.
                        lc = gp.GraphObjList[0].Location;
                        lc.X = evT;
                        lc.Y = gp.YAxis.Scale.Min;
                        lc.Height = gp.YAxis.Scale.Max - lc.Y;
                    }

                    using (var img = graf.ImageRender())
                    {
                        var pct = new XRCompressedPictureBox(img)
                        {
                            SizeF = new System.Drawing.SizeF(grWidth, grHeight)
                        };

                        // Each page is stored with its event, X range, record and chart type,
                        // which the comparers sort on.
                        charts.Add(new OscilogramTrendPicture
                        {
                            EventTime = eventTime,
                            FromTime = etime,
                            ToTime = tStart,
                            Picture = pct,
                            RecID = recID,
                            ChartType = chartType
                        });
                    }

                    // The next page begins where this one ended.
                    etime = tStart;
                    tStart += chartLen;
                }

                // With ShowEnd the leftover from etime to endTime is drawn and startTime becomes
                // endTime; without it startTime becomes the first undrawn page start for the next
                // call.
                if (ShowEnd)
                {
                    // The last page runs only to endTime, so it can be shorter than chartLen.
                    tStart = endTime;
                    // 5.787e-09 days is about 0.5 ms. A trailing piece shorter than that produces
                    // no extra chart.
                    if ((tStart - etime) > 5.787037037037037e-09)// 0.5 ms
                    {
                        foreach (GraphPane gp in graf.MasterPane.PaneList)
                        {
                            var a = gp.XAxis.Scale;
                            a.Min = etime;
                            a.Max = tStart;
                        }
                        graf.AxisChange();
                        foreach (GraphPane gp in graf.MasterPane.PaneList)
                        {
                            lc = gp.GraphObjList[0].Location;
                            lc.X = evT;
                            lc.Y = gp.YAxis.Scale.Min;
                            lc.Height = gp.YAxis.Scale.Max - lc.Y;
                        }

                        using (var img = graf.ImageRender())
                        {
                            var pct = new XRCompressedPictureBox(img);
                            pct.SizeF = new System.Drawing.SizeF(grWidth, grHeight);
                            charts.Add(new OscilogramTrendPicture
                            {
                                EventTime = eventTime,
                                FromTime = etime,
                                ToTime = tStart,
                                Picture = pct,
                                RecID = recID,
                                ChartType = chartType
                            });
                        }
                    }

                    // After the final page the series are emptied. startTime becomes the end of
                    // the rendered span so the next event starts past it.
                    startTime = tStart;

                    // Clearing the series also resets the RMS sums, so the next event starts with
                    // no carried period.
                    foreach (PropData prop in lpd)
                    {
                        prop.Clear();
                    }
                }
                else
                    startTime = etime;
            }

            /// <summary>
            /// Disposes the current graph; it can be called again safely because the field is set
            /// to null.
            /// </summary>
            public void Dispose()
            {
                if (graf != null)
                {
                    graf.Dispose();
                    graf = null;
                }
            }

            /// <summary>
            /// One plotted series: its property, its points, and the RMS sum and sample count of a
            /// period not yet finished.
            /// </summary>
            private class PropData
            {
                public PropertyDescEx Prop;
                public FloatYArrayList Data;
                public int cntr;
                public float RMS;

                public PropData(PropertyDescEx Prop)
                {
                    this.Prop = Prop;
                    Data = new FloatYArrayList();
                }

                /// <summary>
                /// Empties the points and the carried RMS state after an event's last page.
                /// </summary>
                public void Clear()
                {
                    cntr = 0;
                    RMS = 0f;
                    Data.y.Clear();
                    Data.x.Clear();
                }
            }
        }

        /// <summary>
        /// One rendered chart page. FromTime and ToTime are its X range in XLDate days, and RecID
        /// is the index into the records list given to CreateUniReport.
        /// </summary>
        private class OscilogramTrendPicture
        {
            public int ChartType;
            public int RecID;
            public DateTime EventTime;
            public double FromTime;
            public double ToTime;
            public XRCompressedPictureBox Picture;

            /// <summary>
            /// Builds the caption: local event time, the record's text from records[RecID], and the
            /// chart kind; chart types other than 0, 1 and 2 show "Unknown".
            /// </summary>
            public string ToString(List<SmpMeasNameDB> records)
            {
                string typ = "Unknown";
                switch (ChartType)
                {
                    case 0:
                        typ = GlobalTR.Oscillogram;
                        break;
                    case 1:
                        typ = GlobalTR.Trend;
                        break;
                    case 2:
                        typ = GlobalTR.TrendFromOsc;
                        break;
                }

                return ($"{EventTime.ToLocalTime().ToString("F")}, {records[RecID].ToString()}, {typ}");

            }

            /// <summary>
            /// Shared comparers: comp for the final page order, evComp for the event-time lookup.
            /// </summary>
            public static OTPComparer comp = new OTPComparer();
            public static OTPEventComparer evComp = new OTPEventComparer();

            public class OTPComparer : IComparer<OscilogramTrendPicture>
            {
                /// <summary>
                /// Example: two pages of one event and record, an RMS page (type 2) and a trend
                /// page (type 1), come out with the trend first, each kind ordered by FromTime.
                /// </summary>
                public int Compare(OscilogramTrendPicture x, OscilogramTrendPicture y)
                {
                    int order = x.EventTime.CompareTo(y.EventTime);
                    if (order == 0)
                    {
                        order = x.RecID.CompareTo(y.RecID);
                        if (order == 0)
                        {
                            order = x.ChartType.CompareTo(y.ChartType);
                            if (order == 0)
                            {
                                order = x.FromTime.CompareTo(y.FromTime);
                            }
                        }
                    }
                    return order;
                }
            }

            public class OTPEventComparer : IComparer<OscilogramTrendPicture>
            {
                /// <summary>
                /// Pages of one event all compare equal here, so the lookup finds any of them,
                /// which is enough to know the event exists.
                /// </summary>
                public int Compare(OscilogramTrendPicture x, OscilogramTrendPicture y)
                {
                    // This compares only the event time, for the duplicate-event lookup in
                    // CreateGraphs.
                    return x.EventTime.CompareTo(y.EventTime);
                }
            }
        }
        #endregion
    }
}
