/*
 * Prepares a report run for a list of selected measurements from a data source: it stores the
 * inputs, opens a session, builds the settings dialog and fills it with saved choices. The full
 * constructor opens a new session and calls Init. It then shows SettingForm modally when
 * ShowSettingPanel is set, and calls FinishReport once the dialog has closed. Init gathers setting
 * panels from discovered report plugins and adds an energy plugin first when any measurement is a
 * universal archive. It fills the dialog's controls from RegENVIS values, or takes a SettingReport
 * parsed from settingXML. When the dialog will be shown, Init starts a background worker on the
 * form before returning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using RegENVIS = QUADETOR.Lib.RegENVIS;
using SmpIdentify = QUADETOR.Structures.SMP.SmpIdentify;
using Types = QUADETOR.Types;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using ENVIS.Model;
using static ENVIS.Facade.Export;
using Resources;
using DevExpress.XtraReports.UI;
using System.Threading;
using QUADETOR.Structures;
using System.ComponentModel;
using QUADETOR.GUILib.TT.Reports;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using System.Xml.Serialization;
using System.Reflection;
using log4net;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraBars;
using System.Xml.XPath;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        #region Variable
        /// <summary>
        /// Dock manager whose form, when present, becomes the owner of the settings dialog and of
        /// the error and warning message boxes.
        /// </summary>
        DockManager DM;
        /// <summary>
        /// The default of 31 matches the fallback used when Init reads the Jaltaro MaxRow value
        /// into the dialog.
        /// </summary>
        private int MaxRow = 31;
        IDataSource DS;
        /// <summary>
        /// Set to DS.DefaultSession by the short constructor, or to a fresh DS.NewSession() by the
        /// full constructor when create is true; otherwise it stays null.
        /// </summary>
        public System.IDisposable session;
        private List<SmpMeasNameDB> list;
        public XtraReport_TT MasterReport;
        /// <summary>
        /// The default 2 is the same fallback Init uses for the Jaltaro data-source radio group.
        /// </summary>
        public int JaltaroDS = 2;
        /// <summary>
        /// The default 10 is the same fallback Init uses for the PQ time interval editor.
        /// </summary>
        int PQinterval = 10;
        public bool JaltaroSumTables;
        public bool JaltaroSumGraphs;
        public bool JaltaroTables;
        public bool JaltaroGraphs;
        #endregion
        /// <summary>
        /// Field initializers run before any constructor body, so these two capture the cultures of
        /// the thread that constructs the object.
        /// </summary>
        public CultureInfo cc = Thread.CurrentThread.CurrentCulture;
        public CultureInfo cUIc = Thread.CurrentThread.CurrentUICulture;
        public bool ShowMain;
        public bool ShowJaltaro;

        public string WatermarkText = string.Empty;
        public bool ShowWatermark;
        public bool ShowPQ;
        public bool UsePQConfig;
        public SmpPqSettings pqConf;
        /// <summary>
        /// Uses the same codes as the PQharmShow value read in Init: 0 for none, 2 for
        /// non-compliant only, and any other value for all.
        /// </summary>
        public int PQHarmonicsShow = 1;
        public bool PQShowDescription = true;
        public bool PQShowDISDIP;
        public int PQFlags;
        public bool PQEmptyDISDIP;
        public string PQZeroValue = "";

        public bool HeaderCreate;
        public bool HeaderCreationTime;
        public bool HeaderTimeInterval;
        public bool HeaderDataSource;
        public bool Abbreviations;
        public string HeaderText = "";
        public string HeaderSubtitle = "";
        public string HeaderReporter = "";
        public string HeaderDescription = "";

        FormProgress pr;

        /// <summary>
        /// Starts at AllData until another interval is chosen.
        /// </summary>
        public ReportInterval Interval = ReportInterval.AllData;

        private int PQsource;

        PrintControl printControl;

        public List<SmpArchiveTypes> selArchives;
        public bool ShowArchives;
        public bool ArchivesTable;
        public bool ArchivesGraph;
        public bool ArchivesSummary;
        public bool ArchivesDetails;
        public bool Explanatory;
        public bool DeviceImages;
        public bool Configs;
        public bool ArchivesSummaryInterval;
        public bool ArchivesDetailInterval;

        public bool StatAVoltage;
        public bool StatACurrent;
        public bool StatAPower;
        public bool StatAOther;
        public bool StatAAC;
        public bool StatADC;

        public string[] StatsPlugs;

        public bool HarmEnabled;
        public bool HarmSude;
        public int HarmOrder;
        public bool HarmInterharm;
        public bool SHarmEnabled;

        public bool Show3Phase;
        public bool ShowTariffs;
        public bool ShowPhases;
        public bool ShowActiveEnergy;
        public bool ShowReactiveEnergy;

        private List<IReportPlugin> plugins;
        /// <summary>
        /// Init passes selRange, not this field, to the interval panel.
        /// </summary>
        private QUADETOR.Types.DateRange range;
        private QUADETOR.Types.DateRange selRange;
        private List<DeviceReport> listD = new List<DeviceReport>();
        public event EventHandler ReportSetupInitialized;
        private MainInputForm.SaveChanges saveChanges;
        public MainInputForm SettingForm;
        public QUADETOR.GUILib.TT.Reports.SettingReport.PercSet[] PercentileSet;
        private string p3s = "3p";
        /// <summary>
        /// Both times start at the construction time, but Init resets them to DateTime.MinValue and
        /// DateTime.MaxValue.
        /// </summary>
        private DateTime timeEnd = DateTime.Now;
        private DateTime timeStart = DateTime.Now;
        private bool ShowSettingPanel = false;
        private int index;
        private bool[] presented = new bool[4];
        private bool sPerc = true;
        public string settingXML;
        private string saveChangesDesc;
        private MethodInvoker OnReportFinished;
        private BarButtonItem BtnAddChapter;
        private BarButtonItem BtnRemoveLastChapter;
        private BarButtonItem BtnPaste;
        private BarButtonItem BtnOpen;
        private string erExe;
        private string erFile;
        private string erArgs;
        private string erName;
        private BarItem bbi;
        private DockPanel MapPanel;
        private float Ry;

        private bool CancelWork;
        private bool SomethingToShow = false;
        private float y;
        private XRLabel elmLabel;
        private XRTable tab;
        private string lblTxt;
        private string lblJaltaroRecordTxt;
        public bool ImageReady;

        /// <summary>
        /// Lightweight constructor: it only stores the inputs and uses the data source's default
        /// session, so no settings form is built and no report is produced. DS must not be null,
        /// because DefaultSession is read from it.
        /// </summary>
        public MainReport(List<SmpMeasNameDB> list, IDataSource DS, QUADETOR.Types.DateRange selRange,string settingXML)
        {
            // Copies the range into a new DateRange so that later changes to the caller's object
            // do not reach this report. A null range stays null.
            this.selRange = selRange == null ? null : new QUADETOR.Types.DateRange(selRange.DateMin, selRange.DateMax);
            this.DS = DS;
            this.session = DS.DefaultSession;
            this.list = list;
            this.settingXML = settingXML;
        }
        /// <summary>
        /// Chains to the full constructor with create set to true, so the report is set up
        /// immediately.
        /// </summary>
        public MainReport(List<SmpMeasNameDB> list, IDataSource DS, DockManager DM, bool ShowSettingPanel,  QUADETOR.Types.DateRange selRange, int index, string settingXML, string savechangesDesc, MainInputForm.SaveChanges saveChanges, MethodInvoker OnReportFinished)
            : this(list, DS, DM, ShowSettingPanel,  selRange, index, true,settingXML,savechangesDesc,saveChanges,OnReportFinished) { }
        /// <summary>
        /// Full constructor: it stores every argument first, because Init and the dialog read these
        /// fields. When create is true it then runs the whole setup, dialog and finish sequence.
        /// </summary>
        public MainReport(List<SmpMeasNameDB> list, IDataSource DS, DockManager DM, bool ShowSettingPanel, QUADETOR.Types.DateRange selRange, int index, bool create, string settingXML, string savechangesDesc, MainInputForm.SaveChanges saveChanges, MethodInvoker OnReportFinished)
        {
            this.OnReportFinished = OnReportFinished;
            this.saveChanges = saveChanges;
            this.saveChangesDesc = savechangesDesc;
            this.settingXML = settingXML;
            this.DS = DS;
            this.list = list;
            this.DM = DM;
            this.index = index;
            this.ShowSettingPanel = ShowSettingPanel;
            this.selRange = selRange == null ? null : new QUADETOR.Types.DateRange(selRange.DateMin, selRange.DateMax);
            // With create false, no session is opened, Init is not called and SettingForm is left
            // unassigned.
            if (create)
                try
                {
                    // Each report run gets its own session instead of the shared default session.
                    session =  DS.NewSession();
                    Init();
                    // ShowDialog blocks, so the background worker started in Init runs while the
                    // user sees the form.
                    if (ShowSettingPanel)
                    {
                        if (DM != null && DM.Form != null) // show top form  !!
                        {
                            // Uses the form that hosts the dock manager as the dialog owner, so
                            // the settings form opens modally on top of it. Without a hosting
                            // form, the dialog opens with no owner.
                            var parentForm = DM.Form.FindForm();
                            if (parentForm == null)
                                SettingForm.ShowDialog();
                            else SettingForm.ShowDialog(parentForm);
                        }
                        else SettingForm.ShowDialog();
                    }
                    // Runs only after the dialog has closed, or straight away when no settings
                    // panel is shown.
                    FinishReport();

                }
                catch (Exception ex)
                {
                    // Any exception from session creation, Init, the dialog or FinishReport ends
                    // up here. It is logged and shown to the user, and the constructor returns
                    // normally without rethrowing.
                    log.Error(ex.Message, ex);
                    AdvancedMessageBox.Show(this.DM?.Form, GlobalTR.UnexpectedErrorOccurred + "\r\n\r\n" + ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
        }

        /// <summary>
        /// Builds the MainInputForm and loads its controls. The order matters: plugin panels are
        /// gathered first, then the form is created, then values are restored, and finally an
        /// optional XML setting replaces them.
        /// </summary>
        public void Init()
        {
            // This is a static DevExpress switch, so it affects every data controller in the
            // process, not just this report.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;
            // With no measurements or no data source, Init warns the user and returns before
            // SettingForm is assigned.
            if (list == null || list.Count == 0 || DS == null)
            {
                AdvancedMessageBox.Show(this.DM?.Form, GlobalTR.NoInstrumentSelected, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Widens the time bounds to the full DateTime range before any interval is chosen.
            timeStart = DateTime.MinValue;
            timeEnd = DateTime.MaxValue;
            List<ReportPage> setPanel = new List<ReportPage>();
            try
            {
                // Each plugin panel gets its registry key, Reports\ followed by the plugin's type
                // name, before LoadSetting runs, so every plugin type keeps its settings
                // separately.
                this.plugins = PluginCollection.GetPluginObjects<IReportPlugin>();
                if (plugins != null)
                    foreach (IReportPlugin plug in plugins)
                    {
                        ReportPage setupPan = plug.SettingPanel;
                        setupPan.regKey = @"Reports\" + plug.GetType().Name;
                        setupPan.LoadSetting();
                        setPanel.Add(setupPan);
                    }
            }  
            catch (Exception ex)
            {
                // If a plugin fails, the loop stops there, and setPanel keeps only the panels
                // added before the failure.
                log.Error("Error while create settings panels from plugins!", ex);
            }
            // Guarantees a list for the Insert calls below, even when discovery returned null or
            // threw an exception.
            if (plugins == null)
                plugins = new List<IReportPlugin>();

            // check univerzal archive plugin 
            bool hasUniArch = false;
            // One universal-archive measurement is enough, so the search stops at the first match.
            foreach (var item in list)
            {
                if (item.identifyDB.IsUniArch)
                {
                    hasUniArch = true;
                    break;
                }
            }
            if (hasUniArch)
            {
                // Puts EnergyReportN at index 0 of both the plugin list and the panel list, so its
                // page comes first. Its panel is configured exactly like the discovered ones.
                IReportPlugin uniArch = new EnergyReportN();
                this.plugins.Insert(0, uniArch);
                ReportPage setupPan = uniArch.SettingPanel;
                setupPan.regKey = @"Reports\" + uniArch.GetType().Name;
                setupPan.LoadSetting();
                setPanel.Insert(0, setupPan);
            }

            // The built-in graph and histogram plugins are placed at positions 0 and 1, ahead of
            // any discovered value-list functions.
            List<PluginInfo> mapPlugins = PluginCollection.GetPlugins<IValueListFunction>();
            if (mapPlugins == null)
                mapPlugins = new List<PluginInfo>();
            mapPlugins.Insert(0, new PluginInfo(typeof(GrafPlugin)));
            mapPlugins.Insert(1, new PluginInfo(typeof(HistogramGrafPlugin)));

            MainInputForm setup = new MainInputForm(setPanel, list, mapPlugins);
            this.SettingForm = setup;

            // For each archive type found in the measurements, the saved overview decides whether
            // it starts checked. The rb list follows the order of arhList.
            List<SmpArchiveTypes> arhList = GetArchives(list);
            List<bool> rb = new List<bool>();
            SettingReport.ArchivesOverview rbSet = setup.setting.archiveOverview;

            // Load must run before GetArch, so the per-archive states come from the saved
            // overview.
            rbSet.Load();
            foreach (SmpArchiveTypes item in arhList)
                rb.Add(rbSet.GetArch(item));
            setup.SetArchives(arhList, rb);

            //load index(report(main,pq,jaltaro)) settings 0 - show all page
            try
            {
                //Hide All
                setup.CheckPage(setup.xtraTabStatAnalysis, false);
                // These built-in pages are hidden first, so that only the pages chosen by the
                // switch below end up visible.
                setup.CheckPage(setup.xtraTabEnergy, false);
                setup.CheckPage(setup.xtraTabPQSet, false);
                setup.CheckPage(setup.xtraTabHeader, false);
                setup.CheckPage(setup.xtraTabArchiveOverview, false);

                //show page index
                switch (index)
                {
                    // Index 0 restores the saved page choices with these defaults: statistics,
                    // energy and archive overview on; PQ and header off. Indexes 1 to 3 each show
                    // one page, and any other index leaves all five hidden.
                    case 0:
                        setup.CheckPage(setup.xtraTabStatAnalysis, RegENVIS.Read(@"Reports", "ShowMain", 1) == 1);
                        setup.CheckPage(setup.xtraTabEnergy, RegENVIS.Read(@"Reports", "ShowJaltaro", 1) == 1);
                        setup.CheckPage(setup.xtraTabPQSet, RegENVIS.Read(@"Reports", "ShowPQ", 0) == 1);
                        setup.CheckPage(setup.xtraTabHeader, RegENVIS.Read(@"Reports", "HeaderCreate", 0) == 1);
                        setup.CheckPage(setup.xtraTabArchiveOverview, RegENVIS.Read(@"Reports\ArchivesOverview", "Show", 1) == 1);
                        break;
                    case 1:
                        setup.CheckPage(setup.xtraTabStatAnalysis, true);
                        break;
                    case 2:
                        setup.CheckPage(setup.xtraTabEnergy, true);
                        break;
                    case 3:
                        setup.CheckPage(setup.xtraTabPQSet, true);
                        break;
                }

                // Header texts and flags come from the Reports key. Each has a fixed fallback used
                // when nothing is saved.
                setup.tHeaderText.Text = RegENVIS.Read(@"Reports", "HeaderText", "Report");
                setup.teHeaderSubtitle.Text = RegENVIS.Read(@"Reports", "HeaderSubtitle", GlobalTR.MeasurementEvaluationReport);
                setup.meHeaderName.Text = RegENVIS.Read(@"Reports", "HeaderName", "Reporter");
                setup.mHeaderDescription.Text = RegENVIS.Read(@"Reports", "HeaderDescription", "Description");
                setup.chkHeaderCreationTime.Checked = RegENVIS.Read(@"Reports", "HeaderCreationTime", 1) == 1;
                setup.chkHeaderDataSource.Checked = RegENVIS.Read(@"Reports", "HeaderDataSource", 1) == 1;
                setup.chkHeaderInterval.Checked = RegENVIS.Read(@"Reports", "HeaderTimeInterval", 1) == 1;
                setup.chkAbbreviations.Checked = RegENVIS.Read(@"Reports", "Abbreviations", 1) == 1;

                // The PQ settings use fallbacks of a 10 interval, source index 0 and the PQ config
                // switch off.
                setup.sePQtimeInterval.Value = RegENVIS.Read(@"Reports", "PQinterval", 10);
                setup.cPQDataSource.SelectedIndex = RegENVIS.Read(@"Reports", "PQsource", 0);
                setup.cPQconfig.Checked = RegENVIS.Read(@"Reports", "PQconf", 0) == 1;


                // Maps the saved code to radio buttons: 0 selects None, 2 selects NonCompliant,
                // and any other value, including the default 1, selects All.
                int PQharmShow = RegENVIS.Read(@"Reports", "PQharmShow", 1);
                if (PQharmShow == 0)
                    setup.rPQNone.Checked = true;
                else
                if (PQharmShow == 2)
                    setup.rPQNonCompliant.Checked = true;
                else
                    setup.rPQAll.Checked = true;
                setup.cPQShowDescription.Checked = RegENVIS.Read(@"Reports", "PQShowDescription", 1) == 1;
                setup.cbShowDISDIP.Checked = RegENVIS.Read(@"Reports", "PQShowDISDIP", 1) == 1;
                setup.cbDISDIPZero.Text = RegENVIS.Read(@"Reports", "PQZeroValue", "");
                setup.chkShowZeroDD.Checked = RegENVIS.Read(@"Reports", "PQEmptyDISDIP", 0) == 1;
                // PQFlags is a bit mask. An item is checked when its value shares a bit with it,
                // so a saved value of 5 checks items valued 1 and 4, but not 2.
                int flags = RegENVIS.Read(@"Reports", "PQFlags", 0);
                foreach (CheckedListBoxItem item in setup.chkPQFlags.Items)
                {
                    item.CheckState = ((int)item.Value & flags) > 0 ? CheckState.Checked : CheckState.Unchecked;
                }
                setup.chkArchivesGraphs.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Graphs", 1) == 1;
                setup.chkArchivesTable.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Table", 1) == 1;
                setup.chkSummary.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Summary", 1) == 1;
                setup.chkDetails.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Details", 1) == 1;
                setup.chkExplanatoryNotes.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Explanatory", 1) == 1;
                setup.chkDeviceImages.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "DeviceImages", 1) == 1;
                setup.chkSummaryAllIntervals.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "SummaryInterval", 1) == 1;
                setup.chkDetailsIntervals.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "DetailInterval", 1) == 1;
                setup.chkConfigs.Checked = RegENVIS.Read(@"Reports\ArchivesOverview", "Configs", 1) == 1;

                setup.chkStatACurrent.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "Current", 1) == 1;
                setup.chkStatAOther.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "Other", 1) == 1;
                setup.chkStatAPower.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "Power", 1) == 1;
                setup.chkStatAVoltage.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "Voltage", 1) == 1;
                setup.chkStatAAC.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "AC", 1) == 1;
                setup.chkStatADC.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "DC", 1) == 1;

                setup.chkHarmEnabled.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "HarmEnabled", 1) == 1;
                setup.chkHarmSude.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "HarmSude", 1) == 1;
                setup.cmbHarmOrder.SelectedIndex = RegENVIS.Read(@"Reports\StatAnalysis", "HarmOrder", 0);
                setup.chkHarmInterharm.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "HarmInterharm", 1) == 1;
                setup.chkSupraharmonics.Checked = RegENVIS.Read(@"Reports\StatAnalysis", "SHarmEnabled", 1) == 1;

                // All plugin entries are unchecked first. When no list is saved, or the list is
                // empty, they stay unchecked. Otherwise, only items whose string matches a saved
                // name exactly are checked.
                string[] plugs = RegENVIS.Read(@"Reports\StatAnalysis", "Plugs", (string[])null);
                setup.chkPlugins.UnCheckAll();
                if (plugs != null && plugs.Length > 0)
                {
                    foreach (CheckedListBoxItem item in setup.chkPlugins.Items)
                    {
                        string plug = (item.Value as MainInputForm.StringLocal).str;
                        if (Array.Exists<string>(plugs, str => str == plug))
                            item.CheckState = CheckState.Checked;
                    }
                }
                // The registry names differ from the control names: SumGraphs and SumTables drive
                // the summary checkboxes, and Graphs and Details drive the element detail
                // checkboxes.
                setup.cJaltaroGraphs.Checked = RegENVIS.Read(@"Reports\Jaltaro", "SumGraphs", 1) == 1;
                setup.cJaltaroDetails.Checked = RegENVIS.Read(@"Reports\Jaltaro", "SumTables", 1) == 1;
                setup.cElmDetailGraph.Checked = RegENVIS.Read(@"Reports\Jaltaro", "Graphs", 1) == 1;
                setup.cElmDetailTable.Checked = RegENVIS.Read(@"Reports\Jaltaro", "Details", 1) == 1;
                setup.sedit_MaxRow.Value = RegENVIS.Read(@"Reports\Jaltaro", "MaxRow", 31);
                setup.rgJaltaroDS.SelectedIndex = RegENVIS.Read(@"Reports\Jaltaro", "DS", 2);

                // The items are addressed by position: 0 is Show3Phase, 1 is ShowTariffs and 2 is
                // ShowPhases. Each is set only when the list has that many items.
                if (setup.chkBoxType.Items.Count > 0)
                    setup.chkBoxType.Items[0].CheckState = RegENVIS.Read(@"Reports\Jaltaro", "Show3Phase", 1) == 1 ? CheckState.Checked : CheckState.Unchecked;
                if (setup.chkBoxType.Items.Count > 1)
                    setup.chkBoxType.Items[1].CheckState = RegENVIS.Read(@"Reports\Jaltaro", "ShowTariffs", 1) == 1 ? CheckState.Checked : CheckState.Unchecked;
                if (setup.chkBoxType.Items.Count > 2)
                    setup.chkBoxType.Items[2].CheckState = RegENVIS.Read(@"Reports\Jaltaro", "ShowPhases", 1) == 1 ? CheckState.Checked : CheckState.Unchecked;

                // Position 0 holds active energy and position 1 holds reactive energy, guarded by
                // count in the same way.
                if (setup.chkBoxEnergy.Items.Count > 0)
                    setup.chkBoxEnergy.Items[0].CheckState = RegENVIS.Read(@"Reports\Jaltaro", "ShowActiveEnergy", 1) == 1 ? CheckState.Checked : CheckState.Unchecked;
                if (setup.chkBoxEnergy.Items.Count > 1)
                    setup.chkBoxEnergy.Items[1].CheckState = RegENVIS.Read(@"Reports\Jaltaro", "ShowReactiveEnergy", 1) == 1 ? CheckState.Checked : CheckState.Unchecked;

                // Plugin pages follow the report index: index 0 uses each panel's saved Enabled
                // flag, index 2 shows only EnergyReportNSettingPanel, index 3 shows only
                // PQEventsReport, and index 1 or any other hides them all. Panels without a parent
                // tab are skipped.
                if (setPanel != null)
                    foreach (var setPan in setPanel)
                        try
                        {
                            if (setPan.parentTab == null) continue;
                            switch (index)
                            {
                                case 0:
                                    setup.CheckPage(setPan.parentTab, setPan.setting.Enabled);
                                    break;
                                case 2:
                                    setup.CheckPage(setPan.parentTab, setPan.GetType().Name == "EnergyReportNSettingPanel");
                                    break;
                                case 3:
                                    setup.CheckPage(setPan.parentTab, setPan.GetType().Name == "PQEventsReport");
                                    break;
                                default:
                                    setup.CheckPage(setPan.parentTab, false);
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing panel is logged and the loop moves on to the next panel.
                            log.Error("Can't get Setting From report plugin", ex);
                        }


                // Copies the percentile set from the form's current settings at this point, before
                // any XML setting replaces them.
                PercentileSet = setup.setting.pqSet.PercentileSet;
            }
            catch (Exception ex)
            {
                // An error anywhere in this restore block skips the remaining assignments in it,
                // but Init carries on, so the form may open with only part of its values loaded.
                log.Error(ex);
            }
            // Without settingXML, the interval panel loads its saved interval together with the
            // selected range. With XML, a setting is parsed against the form's event table. When
            // parsing returns null, the same interval fallback is used.
            if (settingXML == null)
                setup.intervalPanel1.LoadAndSetInterval(selRange);
            else
            {
                var evTable = setup.GetET();
                SettingReport sr = SettingReport.LoadFromString(settingXML, evTable);
                if (sr == null)
                    setup.intervalPanel1.LoadAndSetInterval(selRange);
                else
                {
                    try
                    {
                        // Before the parsed setting is applied, every plugin page is hidden.
                        // Errors while hiding are ignored.
                        if (setPanel != null)
                            foreach (var setPan in setPanel)
                            {
                                if (setPan.parentTab != null)
                                    setup.CheckPage(setPan.parentTab, false);
                            }
                    }
                    catch { }
                    // Replaces the form's setting object with the parsed one. The interval is then
                    // set from selRange only, without loading a saved interval.
                    setup.setting = sr;
                    setup.intervalPanel1.SetInterval(selRange);
                }
            }
            // The save-changes hook and its description are attached only when a delegate was
            // supplied.
            if (saveChanges != null)
                setup.SetSaveChanges(saveChangesDesc, saveChanges);

            // The background worker is started only when the dialog will be shown. The form is
            // passed as its argument, and the marquee signals work in progress while it runs.
            if (ShowSettingPanel)
            {

                BackgroundWorker bwInit = new BackgroundWorker() { WorkerSupportsCancellation = true };
                bwInit.DoWork += new DoWorkEventHandler(bwInit_DoWork);
                bwInit.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwInit_RunWorkerCompleted);

                bwInit.RunWorkerAsync(setup);
                setup.Marquee(true);
            }
        }
    }
}
