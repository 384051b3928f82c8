/*
 * Shows a dashboard that summarises one selected measurement record in a set of group panels:
 * archive contents, identification, log, main values, power quality, electricity meter, voltage
 * events and oscillograms. OpenDS and CloseDS switch between the start screen (open-file, connect
 * and recent-files controls) and the state that waits for a record to be chosen. SetMeasure then
 * loads the record's last configuration into lastCfg and fills the panels one after another with
 * the date range selected in mainForm.panelTree, timing each step and writing the times to the
 * debug log. Each panel filler catches its own errors and hides its group when its row setting is
 * zero, the archive is not universal, or no data comes back. The handlers and fillers use
 * mainForm, so it has to be assigned before SetMeasure runs or a graph is clicked.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.Utils.Text;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZedGraph;

namespace ENVIS.App.UI_panels
{
    public partial class PanelDashboard : XtraUserControl
    {
        /// <summary>
        /// Bold copy of the voltage-events grid font, created in the constructor.
        /// </summary>
        private Font BFont;
        /// <summary>
        /// Record currently shown. SetMeasure sets it, and GetConf reads it.
        /// </summary>
        private SmpMeasNameDB record;
        /// <summary>
        /// The eight group panels in one array, so SetMeasure can hide them all when the record is
        /// null.
        /// </summary>
        private GroupControl[] Groups;
        /// <summary>
        /// Configuration found by GetConf for the current record. It is null when none was found,
        /// when loading failed, or when every dashboard row setting is zero.
        /// </summary>
        private UniversalConfigs lastCfg;
        public MainForm mainForm;
        /// <summary>
        /// Total of each electricity-meter curve kept after SetJaltaro drops its empty curves, in
        /// the same order as the remaining curves.
        /// </summary>
        private double[] elmers;
        private int x;
        private DateRange mainRange;
        private bool[] okstt;

        private IContainer components;
        private GroupControl gcOscillograms;
        private GroupControl gcPQMain;
        private GroupControl gcMain;
        private SmpIdentifyPanel smpIdentifyPanel1;
        private DropDownButton btnOpenFile;
        private GroupControl gcElectricityMeter;
        private DropDownButton btnDatabase;
        private GroupControl gcVoltageEvents;
        private PanelArchivesContent panelArchivesContent1;
        private GroupControl gcLog;
        private UniGridControl ugcLog;
        private PanelGOUni panelOSC;
        private GroupControl gcArchive;
        private GroupControl gcIdent;
        private GridControl gridMain;
        private AdvBandedGridView gvMain;
        private BandedGridColumn colMin;
        private BandedGridColumn colMax;
        private BandedGridColumn colAvg;
        private BandedGridColumn colMaxTime;
        private BandedGridColumn colMinTime;
        private GridBand bandMain;
        private SimpleButton sBOpenFile;
        private SimpleButton sBConnect;
        internal PopupMenu popupRecentFiles;
        private NavBarControl nbRecentOpened;
        internal NavBarGroup nbgRecentOpened;
        private System.Windows.Forms.Label LabelContinue;
        private GridControl gridVE;
        private AdvBandedGridView gvVE;
        private BandedGridColumn col10ms;
        private BandedGridColumn col200ms;
        private BandedGridColumn col500ms;
        private BandedGridColumn col1s;
        private BandedGridColumn col5s;
        private BandedGridColumn col60s;
        private GridBand gridBand1;
        private GridControl gridPQMain;
        private AdvBandedGridView gvPQMain;
        private BandedGridColumn colf;
        private BandedGridColumn colU1;
        private BandedGridColumn colU2;
        private BandedGridColumn colU3;
        private BandedGridColumn colUnb;
        private BandedGridColumn colTHD1;
        private BandedGridColumn colTHD2;
        private BandedGridColumn colTHD3;
        private BandedGridColumn colHarm1;
        private BandedGridColumn colHarm2;
        private BandedGridColumn colHarm3;
        private BandedGridColumn colPlt1;
        private BandedGridColumn colPlt2;
        private BandedGridColumn colPlt3;
        private BandedGridColumn colTime;
        private ToolTipController toolTipController1;
        private BandedGridColumn colComply;
        private GridBand bandTime;
        private GridBand bandf;
        private GridBand bandU;
        private GridBand bandUnb;
        private GridBand bandTHD;
        private GridBand bandHarmonics;
        private GridBand bandFlicker;
        private ContextMenuStrip contextMenuPQMain;
        private ToolStripMenuItem showConfigToolStripMenuItem;
        private ToolTipController toolTipControllerVE;
        private ContextMenuStrip contextMenuMain;
        private ToolStripMenuItem goToTrendToolStripMenuItem;
        private ToolStripMenuItem goToTableToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem goToNewTrendToolStripMenuItem;
        private ToolStripMenuItem goToTableToolStripMenuItem1;
        private SimpleButton sBRestoreGraphs;

        /// <summary>
        /// Puts localized resource strings on the bands, columns, groups, buttons and menu items.
        /// It has to run after InitializeComponent, because the controls must already exist.
        /// </summary>
        private void Translate()
        {
            bandFlicker.Caption = Resources.GlobalTR.Flicker + " Plt";
            bandHarmonics.Caption = Resources.GlobalTR.Harmonics;
            btnDatabase.Text = Resources.GlobalTR.ConnectDatabase;
            btnOpenFile.Text = Resources.GlobalTR.OpenFile;
            colAvg.Caption = Resources.GlobalTR.Avg;
            colComply.Caption = Resources.GlobalTR.Complies;
            colMax.Caption = Resources.GlobalTR.Max;
            colMaxTime.Caption = Resources.GlobalTR.MaxTime;
            colMin.Caption = Resources.GlobalTR.Min;
            colMinTime.Caption = Resources.GlobalTR.MinTime;
            colTime.Caption = Resources.GlobalTR.Week;
            gcArchive.Text = Resources.GlobalTR.ArchivesContents;
            gcElectricityMeter.Text = Resources.GlobalTR.ElectricityMeter;
            gcIdent.Text = Resources.GlobalTR.SelectedMeasurement;
            gcLog.Text = Resources.GlobalTR.Log;
            gcMain.Text = Resources.GlobalTR.Main;
            gcOscillograms.Text = Resources.GlobalTR.Oscillograms;
            gcPQMain.Text = Resources.GlobalTR.PQMain;
            gcVoltageEvents.Text = Resources.GlobalTR.VoltageEvents;
            goToNewTrendToolStripMenuItem.Text = Resources.GlobalTR.GoToNewTrend;
            goToTableToolStripMenuItem.Text = Resources.GlobalTR.GoToTable;
            goToTableToolStripMenuItem1.Text = Resources.GlobalTR.GoToTable;
            goToTrendToolStripMenuItem.Text = Resources.GlobalTR.GoToNewTrend;
            LabelContinue.Text = Resources.GlobalTR.ContinueBySelectingTheRecordInAPanel0;
            // The same caption goes on the nav bar group and on the nav bar control.
            nbgRecentOpened.Caption = Resources.GlobalTR.RecentlyOpened + ":";
            nbRecentOpened.Text = Resources.GlobalTR.RecentlyOpened + ":";
            sBConnect.Text = Resources.GlobalTR.ConnectDatabase;
            sBOpenFile.Text = Resources.GlobalTR.OpenFile;
            showConfigToolStripMenuItem.Text = Resources.GlobalTR.ShowLastConfig;
            sBRestoreGraphs.Text = Resources.GlobalTR.RestoreSavedCharts;
        }

        #region Панели
        private Color cGreen = Color.FromArgb(180, 255, 180);
        private Color cRed = Color.FromArgb(255, 170, 170);
        private Font f8 = new Font("Tahoma", 11, FontStyle.Bold, GraphicsUnit.Pixel);
        private Font f12 = new Font("Tahoma", 16, FontStyle.Bold, GraphicsUnit.Pixel);
        private int l1 = -1;
        private int l2 = -1;

        public PanelDashboard()
        {
            // Designer setup comes first, and then Translate can overwrite the designer captions.
            InitializeComponent();
            Translate();
            // One SVG instance for the file icon and one for the database icon. Each serves both
            // the dashboard button and the start-screen button.
            SvgImage b32 = GuiHelper.SvgFromBytes(ResGraphics.Icons.file_outline);
            SvgImage s32 = GuiHelper.SvgFromBytes(ResGraphics.Icons.database);
            btnOpenFile.ImageOptions.SvgImage = b32;
            btnDatabase.ImageOptions.SvgImage = s32;
            sBOpenFile.ImageOptions.SvgImage = b32;
            sBConnect.ImageOptions.SvgImage = s32;
            gcArchive.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.log);
            gcMain.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            gcLog.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_information_outline);
            gcPQMain.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.file_check_outline);
            gcElectricityMeter.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.counter);
            gcVoltageEvents.CaptionImageOptions.SvgImage =
                GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_alert_outline);
            gcOscillograms.CaptionImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.current_ac);
            Groups = new[]
            {
                gcArchive, gcIdent, gcMain, gcLog, gcPQMain, gcElectricityMeter, gcVoltageEvents,
                gcOscillograms
            };
            // The oscillogram panel is used in a compact form: 0.2 interval, no interval display,
            // minimised mode.
            panelOSC.Interval = 0.2;
            panelOSC.ShowIntervals = false;
            panelOSC.MinMode = true;
            GridFunctions.SetGridViewProps(gvMain);
            GridFunctions.SetGridViewProps(gvVE);
            // A double click or the context menu on the small oscillogram hands over to the main
            // oscillogram panel (see the handlers below).
            panelOSC.graf.DoubleClickEvent += graf_DoubleClickEvent;
            panelOSC.graf.ContextMenuBuilder += graf_ContextMenuBuilder;
            ugcLog.GridView.OptionsView.ShowBands = false;
            // Semi-transparent black overlays, alpha 60 for selected rows and 90 for the focused
            // row, darken the row colours of the power-quality grid without replacing them.
            gvPQMain.Appearance.SelectedRow.BackColor = Color.FromArgb(60, 0, 0, 0);
            gvPQMain.Appearance.FocusedRow.BackColor = Color.FromArgb(90, 0, 0, 0);
            BFont = new Font(gridVE.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Data-source-open state: the compact buttons show, the large start buttons and recent
        /// list hide, and every group hides until a record is chosen through SetMeasure.
        /// </summary>
        public void OpenDS(string treeText)
        {
            btnOpenFile.Visible = true;
            btnDatabase.Visible = true;
            sBOpenFile.Visible = false;
            sBConnect.Visible = false;
            nbRecentOpened.Visible = false;
            // Fills the prompt with the caller's tree text. This replaces the unformatted resource
            // text that Translate set.
            LabelContinue.Text = string.Format(Resources.GlobalTR.ContinueBySelectingTheRecordInAPanel0, treeText);
            LabelContinue.Visible = true;
            gcIdent.Visible = false;
            gcArchive.Visible = false;
            gcLog.Visible = false;
            gcMain.Visible = false;
            gcOscillograms.Visible = false;
            gcVoltageEvents.Visible = false;
            gcPQMain.Visible = false;
            gcElectricityMeter.Visible = false;
            SETGraphButton();
        }

        /// <summary>
        /// Back to the start screen: large open and connect buttons, the recent-files list, and no
        /// panels. Unlike OpenDS, it also hides the restore-charts button.
        /// </summary>
        public void CloseDS()
        {
            sBOpenFile.Visible = true;
            sBConnect.Visible = true;
            nbRecentOpened.Visible = true;
            btnOpenFile.Visible = false;
            btnDatabase.Visible = false;
            sBRestoreGraphs.Visible = false;
            gcIdent.Visible = false;
            gcArchive.Visible = false;
            gcLog.Visible = false;
            gcMain.Visible = false;
            gcOscillograms.Visible = false;
            gcVoltageEvents.Visible = false;
            gcPQMain.Visible = false;
            gcElectricityMeter.Visible = false;
            LabelContinue.Visible = false;
        }

        #region Панели для отдельного дашборда

        /// <summary>
        /// Fills every dashboard panel for the given record. A null record clears the dashboard
        /// back to the selection prompt. Any exception is logged, and panels filled before the
        /// failure stay as they were set.
        /// </summary>
        public void SetMeasure(SmpMeasNameDB record)
        {
            try
            {
                this.record = record;
                if (record == null)
                {
                    foreach (GroupControl g in Groups)
                    {
                        g.Visible = false;
                    }

                    LabelContinue.Visible = true;
                    return;
                }

                Stopwatch sw=new Stopwatch();
                sw.Start();
                // Runs first, so lastCfg belongs to this record before the panel fillers run.
                GetConf();
                LabelContinue.Visible = false;
                gcArchive.Visible = true;

                // Every panel gets the same range from the tree panel's selection.
                var dr = mainForm.panelTree.selRange;
                var sb = new StringBuilder();
                sw.Stop();
                // Each step is timed separately. The stopwatch is reset and restarted between
                // steps, so each line shows only that step's time.
                sb.AppendLine("Dashboard-Conf: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                panelArchivesContent1.Create(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-Archives: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetIdentPanel(record);
                sw.Stop();
                sb.AppendLine("Dashboard-Ident: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetLog(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-Log: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetVoltageEvents(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-VE: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetPQMain(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-PQMain: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetOscillogram(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-Oscillogram: " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                SetJaltaro(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-Jaltaro: " + sw.Elapsed);
                sw.Reset(); sw.Start();
                SetMain(record, dr);
                sw.Stop();
                sb.AppendLine("Dashboard-Main: " + sw.Elapsed);
                sw.Reset(); sw.Start();
                // Layout runs last, after every filler has set its group's visibility.
                PanelLayout();
                sw.Stop();
                log.Debug(sb.ToString());
            }
            catch (Exception exp)
            {
                log.Error("Error in Dashboard set", exp);
            }
        }

        /// <summary>
        /// Loads the record's latest stored configuration into lastCfg. It skips the database call
        /// when all five dashboard row settings are zero.
        /// </summary>
        void GetConf()
        {
            try
            {
                // Cleared first, so an early return or an exception leaves null rather than the
                // previous record's configuration.
                lastCfg = null;
                ENVISSetup setup = MainForm.setup;
                if (setup.DJaltaroRows == 0 && setup.DLogRows == 0 && setup.DMainRows == 0 && setup.DPQMainRows == 0 &&
                    setup.DVERows == 0) return;
                // Asks for the configuration at a date far later than any recorded data, within
                // the record's own session.
                UniConfig cfg = MainForm.dataSource.DataStore.GetConf(record, new DateTime(9000, 1, 1), record.Session);

                if (cfg != null)
                {
                    lastCfg = new UniversalConfigs();
                    // Description and data bytes are both wrapped in ByteArray and loaded into a
                    // fresh UniversalConfigs.
                    lastCfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(cfg.Description.Data));
                    lastCfg.SetConfigData(new QUADETOR.Structures.ByteArray(cfg.Data.Data));
                }
            }
            catch (Exception exp)
            {
                log.Error("Error in Get Config in Dashboard", exp);
            }
        }

        /// <summary>
        /// Adds a "last N rows" note only when the returned count equals the row limit, meaning the
        /// result may have been cut off. Example: limit 100 with 100 rows gives "Log (…100…)",
        /// while 40 rows gives plain "Log".
        /// </summary>
        string GetCaption(string name, int cnt, int cntmax)
        {
            if (cnt != cntmax)
                return name;
            return name + " (" + string.Format(Resources.GlobalTR.Last0Rows, cntmax) + ")";
        }

        /// <summary>
        /// Same rule as the overload above. When a range is given, its InteliString text is added
        /// after the name.
        /// </summary>
        string GetCaption(string name, int cnt, int cntmax, DateRange range)
        {
            string sb = cnt == cntmax ? name + " (" + string.Format(Resources.GlobalTR.Last0Rows, cntmax) + ")" : name;
            if (range != null)
                sb += " " + range.InteliString(true);
            return sb;
        }

        #endregion

        #region Осцилограмма

        /// <summary>
        /// Shows the newest oscillogram for universal-archive records only. The group is visible
        /// only when panelOSC.Set reports that something was loaded.
        /// </summary>
        private void SetOscillogram(SmpMeasNameDB record, DateRange dr)
        {
            try
            {
                // The identify object is cast to SmpIdentify. If it is another type, the cast
                // throws and the catch hides the group.
                if (!((SmpIdentify)record.identifyDB).IsUniArch)
                {
                    gcOscillograms.Visible = false;
                    return;
                }

                bool f = panelOSC.Set(record, dr);
                gcOscillograms.Visible = f;
                // The caption shows the graph's largest scrollable X value, converted from a
                // ZedGraph XDate to local time in the full date/time pattern.
                gcOscillograms.Text = (f ? Resources.GlobalTR.Oscillograms + " " + ZedGraph.XDate.XLDateToDateTime(panelOSC.graf.ScrollMaxX).ToLocalTime().ToString("F") : Resources.GlobalTR.Oscillograms);
                // Minimised mode is set again after Set, so the panel stays compact whatever Set
                // did.
                panelOSC.MinMode = true;
            }
            catch (Exception exp)
            {
                log.Error("Error in set Oscillograms in Dashboard", exp);
                gcOscillograms.Visible = false;
            }
        }
        /// <summary>
        /// Opens the main oscillogram panel zoomed to the X range currently visible on the
        /// dashboard graph. Returning true marks the double click as handled.
        /// </summary>
        private bool graf_DoubleClickEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            mainForm.panelUniGO.Scale(sender.GraphPane.XAxis.Scale.Min, sender.GraphPane.XAxis.Scale.Max);
            mainForm.panelUniGO.ShowDockPanel();
            return true;
        }

        private void graf_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt,
            ZedGraphControl.ContextMenuObjectState objState)
        {
            // The default ZedGraph menu items are removed, so the only entry left is the jump to
            // the trend.
            menuStrip.Items.Clear();
            menuStrip.Items.Add(Resources.GlobalTR.GoToNewTrend, null, GoToTrendOscilogram_Click);
        }

        /// <summary>
        /// Unlike the double click, this keeps the main panel's own current X scale rather than the
        /// dashboard graph's, and then shows that panel.
        /// </summary>
        private void GoToTrendOscilogram_Click(object sender, EventArgs e)
        {
            var pane = mainForm.panelUniGO.graf.GraphPane;
            mainForm.panelUniGO.Scale(pane.XAxis.Scale.Min, pane.XAxis.Scale.Max);
            mainForm.panelUniGO.ShowDockPanel();
        }

        #endregion

        #region Журнал
        /// <summary>
        /// Fills the log grid from archive 3. It shows at most DLogRows rows, newest first, and
        /// only the status, type, id and local-time columns.
        /// </summary>
        private void SetLog(SmpMeasNameDB record, DateRange dr)
        {
            try
            {
                int rows = MainForm.setup.DLogRows;
                // A row setting of zero turns the panel off, and so does a non-universal archive.
                if (rows == 0 || !((SmpIdentify)record.identifyDB).IsUniArch)
                {
                    gcLog.Visible = false;
                    return;
                }

                ArchDescriptionDB uni = new ArchDescriptionDB(3, record.identifyDB);
                ugcLog.SetColumns(uni, record);
                GridBand band = ugcLog.GridView.Bands["Status"];
                if (band != null)
                    band.Visible = false;
                BandedGridColumnCollection cols = ugcLog.GridView.Columns;
                string name, fieldName;
                foreach (BandedGridColumn col in cols)
                {
                    name = col.Name;
                    fieldName = col.FieldName;
                    // Columns whose field name starts with "Status", the Type and Id columns, and
                    // the local-time column stay visible. Every other column that has a field name
                    // is hidden.
                    if (fieldName != null && !(fieldName.StartsWith("Status") || name == "Type" || name == "Id" ||
                                                fieldName == "TimeLocal^s"))
                        col.Visible = false;


                }

                BandedGridColumn evColumn = cols["TimeLocal^s"];
                if (evColumn != null)
                {
                    // Descending time puts the newest events at the top.
                    evColumn.SortOrder = ColumnSortOrder.Descending;
                }

                var ds = MainForm.dataSource;
                // Passes the row limit, so at most `rows` entries are read for the selected range
                // in the default session.
                var l = ds.GetRows(record, uni, dr, rows, ds.DefaultSession, false, true, true);
                ugcLog.SetDataSource(l);

                GridFunctions.BestFitAllColumns(ugcLog.GridControl);
                // Tells the grid which full log panel to open when the user moves on from this
                // summary.
                ugcLog.panelTableToShow = mainForm.panelUniLog;
                ugcLog.mainForm = mainForm;
                // The group shows only when at least one row came back. Its caption notes a
                // possible cut-off through GetCaption.
                gcLog.Visible = l.Count > 0;
                gcLog.Text = GetCaption(Resources.GlobalTR.Log, l.Count, rows);
            }
            catch (Exception exp)
            {
                log.Error("Error in set Log in Dashboard", exp);
                gcLog.Visible = false;
            }
        }
        #endregion

        #region Электросчётчик

        /// <summary>
        /// Builds a bar graph from electricity-meter archive 6 for the selected range. It keeps
        /// only curves with non-zero data and records each kept curve's total in elmers.
        /// </summary>
        private void SetJaltaro(SmpMeasNameDB record, DateRange dr)
        {
            try
            {
                int rows = MainForm.setup.DJaltaroRows;
                if (rows == 0 || !((SmpIdentify)record.identifyDB).IsUniArch)
                {
                    gcElectricityMeter.Visible = false;
                    return;
                }

                ENVIS.Model.GrafInfo info = new GrafInfo(dr);
                info.GraphType = 0;
                info.JALTAROInterval = 4;
                IDataSource ds = MainForm.dataSource;

                DateRange range = ds.GetDateRange(record, new ArchDescriptionDB(6, record.identifyDB),
                    ds.DefaultSession);

                // No date range means archive 6 holds no data, so the group is hidden.
                if (range == null)
                {
                    gcElectricityMeter.Visible = false;
                    return;
                }

                // Without a selection, the whole archive range is used. With a selection that does
                // not overlap the archive range, nothing is shown.
                if (dr == null)
                {
                    dr = range;
                }
                else if (range.DateMax < dr.DateMin || range.DateMin > dr.DateMax)
                {
                    gcElectricityMeter.Visible = false;
                    return;
                }

                // The interval grows with the range length in hours. For example, a 24-hour range
                // gives 60 (24 < 30), and a 10-day range (240 h) gives 1440. Anything of 768 hours
                // or more gives 10080.
                float f = (float)dr.timeSpan.TotalHours;
                if (f < 0.5)
                {
                    info.JALTAROInterval = 1;
                }
                else if (f < 2)
                {
                    info.JALTAROInterval = 5;
                }
                else if (f < 8)
                {
                    info.JALTAROInterval = 15;
                }
                else if (f < 30)
                {
                    info.JALTAROInterval = 60;
                }
                else if (f < 60)
                {
                    info.JALTAROInterval = 120;
                }
                else if (f < 168)
                {
                    info.JALTAROInterval = 360;
                }
                else if (f < 768)
                {
                    info.JALTAROInterval = 1440;
                }
                else
                {
                    info.JALTAROInterval = 10080;
                }

                byte arch = 6;

                // Requests up to four curves from archive 6. The four keys are used exactly as
                // written.
                AddCurve(info, record, arch, "T/+A_+A_C", 1);
                AddCurve(info, record, arch, "T/-A_-A_C", 1);
                AddCurve(info, record, arch, "T/+R-R_+R_C", 1);
                AddCurve(info, record, arch, "T/+R-R_-R_C", 1);
                // The graph is built with `rows` as its last argument. Its colCount is later
                // compared with that limit for the caption.
                GrafN g = new GrafN(info, null, mainForm.miop, MainForm.dataSource, true, false, false, false, null, null,
                    null, true, false, mainForm.Interval, 1, GraphStackyType.No, rows);
                CurveList cl = g.ZedGraf.GraphPane.CurveList;
                // i tracks the curve count alongside the removals, so it equals cl.Count once the
                // loop ends.
                int i = cl.Count;
                for (int j = 0; j < cl.Count; j++)
                {
                    FloatYArrayList fy = cl[j].Points as FloatYArrayList;

                    if (fy == null || fy.y == null)
                    {
                        // Curves without float-array points are removed. j is stepped back so the
                        // curve that moves into this index is checked too.
                        cl.RemoveAt(j);
                        j--;
                        i--;
                        continue;
                    }

                    bool zero = true;
                    foreach (float f1 in fy.y)
                    {
                        if (f1 != 0)
                        {
                            zero = false;
                            break;
                        }
                    }

                    // A curve whose values are all zero is removed in the same way, so no empty
                    // bars are drawn.
                    if (zero)
                    {
                        cl.RemoveAt(j);
                        j--;
                        i--;
                    }
                }

                // When no curve is left, the whole electricity-meter group is hidden.
                if (cl.Count == 0 )
                {
                    gcElectricityMeter.Visible = false;
                    return;
                }
                else
                {
                    gcElectricityMeter.Visible = true;
                }

                // Four slots cover the four requested curves. Only the first i are filled.
                elmers = new double[4];
                DateRange range2 = null;
                for (int j = 0; j < i; j++)
                {
                    FloatYArrayBarList fy = cl[j].Points as FloatYArrayBarList;
                    elmers[j] = fy.Total;
                    DateTime from;
                    DateTime to;
                    if (fy.GetRange(out from, out to))
                        range2 += new DateRange(from, to);
                }

                gcElectricityMeter.Text = GetCaption(Resources.GlobalTR.ElectricityMeter, g.colCount, rows, range2);
                // Maximises the graph inside the group with a 30-pixel top margin and no other
                // margins.
                g.MaxGraf(new Margin() { All = 0, Top = 30 }, false, true, false, false);
                g.ZedGraf.AfterPaintEvent += ZedGraf_AfterPaintEvent;
                g.ZedGraf.DoubleClickEvent += ZedGraf_DoubleClickEvent;
                g.ZedGraf.DragOver += new DragEventHandler(ZedGraf_DragOver);
                // Removes the graph built for any previous record before adding the new one.
                gcElectricityMeter.Controls.Clear();
                gcElectricityMeter.Controls.Add(g);
                g.ZedGraf.ContextMenuBuilder += ZedGraf_ContextMenuBuilder;
            }
            catch (Exception exp)
            {
                log.Error("Error in set elmeter in Dashboard", exp);
                gcElectricityMeter.Visible = false;
            }
        }
        #endregion


        #endregion
    }
}
