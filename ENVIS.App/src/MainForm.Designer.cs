namespace ENVIS.App
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.EnvisMainMenu = new DevExpress.XtraBars.Bar();
            this.barSubItemDS = new DevExpress.XtraBars.BarSubItem();
            this.bBOpenFile = new DevExpress.XtraBars.BarButtonItem();
            this.barConnectDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.bBSave = new DevExpress.XtraBars.BarButtonItem();
            this.bBSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.bBClose = new DevExpress.XtraBars.BarButtonItem();
            this.bBNewWindow = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentFiles = new DevExpress.XtraBars.BarStaticItem();
            this.barSubItemView = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemData = new DevExpress.XtraBars.BarSubItem();
            this.bBImport = new DevExpress.XtraBars.BarButtonItem();
            this.bsiExportSel = new DevExpress.XtraBars.BarButtonItem();
            this.bsiExportSelOld = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRunDaq = new DevExpress.XtraBars.BarButtonItem();
            this.bbEOnlineClient = new DevExpress.XtraBars.BarButtonItem();
            this.bBStatistics = new DevExpress.XtraBars.BarButtonItem();
            this.bBBackUp = new DevExpress.XtraBars.BarButtonItem();
            this.bbRestoreDB = new DevExpress.XtraBars.BarButtonItem();
            this.bbCheckDB = new DevExpress.XtraBars.BarButtonItem();
            this.bsiShrink = new DevExpress.XtraBars.BarSubItem();
            this.bbShrinkDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.bbShrinkFiles = new DevExpress.XtraBars.BarButtonItem();
            this.bbDiagnoseDB = new DevExpress.XtraBars.BarButtonItem();
            this.bbSetDBtoOnline = new DevExpress.XtraBars.BarButtonItem();
            this.bbDeviceLog = new DevExpress.XtraBars.BarButtonItem();
            this.barRecentDownloads = new DevExpress.XtraBars.BarStaticItem();
            this.barSubItemReport = new DevExpress.XtraBars.BarSubItem();
            this.bsiRepDefault = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemDebug = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem31 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemPlugins = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.bbFlikrPinst = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
            this.bBCreatePlugs = new DevExpress.XtraBars.BarButtonItem();
            this.bbRawtoCEA = new DevExpress.XtraBars.BarButtonItem();
            this.bbHash = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSetup = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem30 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem16 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barBAbout = new DevExpress.XtraBars.BarButtonItem();
            this.bsiDocumentation = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDaqLog = new DevExpress.XtraBars.BarSubItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.toolbarOther = new DevExpress.XtraBars.Bar();
            this.barBDashboard = new DevExpress.XtraBars.BarButtonItem();
            this.barBTree = new DevExpress.XtraBars.BarButtonItem();
            this.barBGroups = new DevExpress.XtraBars.BarButtonItem();
            this.barBCursorValue = new DevExpress.XtraBars.BarButtonItem();
            this.barBCursorGraph = new DevExpress.XtraBars.BarButtonItem();
            this.barBCursorsStats = new DevExpress.XtraBars.BarButtonItem();
            this.barSPanelsLayout = new DevExpress.XtraBars.BarSubItem();
            this.barBLayout1 = new DevExpress.XtraBars.BarButtonItem();
            this.barBLayout2 = new DevExpress.XtraBars.BarButtonItem();
            this.barBLayout3 = new DevExpress.XtraBars.BarButtonItem();
            this.barBLayout4 = new DevExpress.XtraBars.BarButtonItem();
            this.barBLog4Net = new DevExpress.XtraBars.BarButtonItem();
            this.barBComments = new DevExpress.XtraBars.BarButtonItem();
            this.barPopupInterval = new DevExpress.XtraBars.BarEditItem();
            this.riPopupInterval = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerInterval = new DevExpress.XtraEditors.PopupContainerControl();
            this.intervalPanel1 = new QUADETOR.GUILib.IntervalPanel();
            this.toolbarPQ = new DevExpress.XtraBars.Bar();
            this.barBPQMain = new DevExpress.XtraBars.BarButtonItem();
            this.barBPQEvents = new DevExpress.XtraBars.BarButtonItem();
            this.barBPQWeek = new DevExpress.XtraBars.BarButtonItem();
            this.barBPQOscilogram = new DevExpress.XtraBars.BarButtonItem();
            this.barBPQTrend = new DevExpress.XtraBars.BarButtonItem();
            this.barBTrend = new DevExpress.XtraBars.BarButtonItem();
            this.barBHDO = new DevExpress.XtraBars.BarButtonItem();
            this.barBRawData = new DevExpress.XtraBars.BarButtonItem();
            this.barBUnbalance = new DevExpress.XtraBars.BarButtonItem();
            this.toolbarJALTARO = new DevExpress.XtraBars.Bar();
            this.barBJaltaro = new DevExpress.XtraBars.BarButtonItem();
            this.barBPmax = new DevExpress.XtraBars.BarButtonItem();
            this.toolbarMain = new DevExpress.XtraBars.Bar();
            this.barBMain = new DevExpress.XtraBars.BarButtonItem();
            this.barBLog = new DevExpress.XtraBars.BarButtonItem();
            this.barBMProfile = new DevExpress.XtraBars.BarButtonItem();
            this.barBHistogram = new DevExpress.XtraBars.BarButtonItem();
            this.barBELog = new DevExpress.XtraBars.BarButtonItem();
            this.barBSProfileUNI = new DevExpress.XtraBars.BarButtonItem();
            this.barBMProfileUNI = new DevExpress.XtraBars.BarButtonItem();
            this.barBMaxMin = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.menuDeleteDB = new DevExpress.XtraBars.BarButtonItem();
            this.menuItemJK = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barDataAcquisitiion = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemObjectsRecords = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAddObject = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEraseObject = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSplitObjectDir = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMergeObjectDir = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAddRecords = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEraseRecords = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSplitRecords = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemToolsData = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemMountSource = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUnmountSource = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEraseSource = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemAutomatization = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAutomaticDownloading = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeviceManagement = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDataManagement = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemReports = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem27 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPlugins = new DevExpress.XtraBars.BarButtonItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.barButtonFileOpen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
            this.dockPanelPmax = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelJaltaro = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniJaltaro = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer28 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniUnbalance = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer33 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPQWeek = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel7_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPQMain = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer21 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPQEvents = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPQHalfWaves = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer7 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPQWave = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer6 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelHDO = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer24 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelRawWave = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer25 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniWave = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer29 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniPQMain = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer30 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniPQEvent = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer31 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniTrend = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer35 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUni = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer23 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelMain = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer17 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelLog = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer19 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelProfil = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer20 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelNovar = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer10 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelSML = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer9 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelSMZMProflie = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer16 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelSMZMain = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel5_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelSMZJaltaro = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer11 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPA33 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer13 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelNRC = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer14 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelSMD = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer15 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniLog = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer27 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniHistogram = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer26 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniElog = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer34 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniSprofile = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer36 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniMprofile = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelUniMaxMin = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer37 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.xtraUserControlMain = new DevExpress.XtraEditors.XtraUserControl();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelGroupTree = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer18 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelTree = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelCursorValue = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer8 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelCursorGraph = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer12 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelCursorsStats = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelContainer6 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelDashboard = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer32 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelDashboard = new ENVIS.App.UI_panels.PanelDashboard();
            this.dockPanelLog4Net = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer22 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelTickets = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelComments1 = new ENVIS.App.UI_panels.PanelComments();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.timerGCCollect = new System.Windows.Forms.Timer(this.components);
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.CMFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openInNewAppInstanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerInterval)).BeginInit();
            this.popupContainerInterval.SuspendLayout();
            this.dockPanelPmax.SuspendLayout();
            this.dockPanelJaltaro.SuspendLayout();
            this.dockPanelUniJaltaro.SuspendLayout();
            this.dockPanelUniUnbalance.SuspendLayout();
            this.dockPanelPQWeek.SuspendLayout();
            this.dockPanelPQMain.SuspendLayout();
            this.dockPanelPQEvents.SuspendLayout();
            this.dockPanelPQHalfWaves.SuspendLayout();
            this.dockPanelPQWave.SuspendLayout();
            this.dockPanelHDO.SuspendLayout();
            this.dockPanelRawWave.SuspendLayout();
            this.dockPanelUniWave.SuspendLayout();
            this.dockPanelUniPQMain.SuspendLayout();
            this.dockPanelUniPQEvent.SuspendLayout();
            this.dockPanelUniTrend.SuspendLayout();
            this.dockPanelUni.SuspendLayout();
            this.dockPanelMain.SuspendLayout();
            this.dockPanelLog.SuspendLayout();
            this.dockPanelProfil.SuspendLayout();
            this.dockPanelNovar.SuspendLayout();
            this.dockPanelSML.SuspendLayout();
            this.dockPanelSMZMProflie.SuspendLayout();
            this.dockPanelSMZMain.SuspendLayout();
            this.dockPanelSMZJaltaro.SuspendLayout();
            this.dockPanelPA33.SuspendLayout();
            this.dockPanelNRC.SuspendLayout();
            this.dockPanelSMD.SuspendLayout();
            this.dockPanelUniLog.SuspendLayout();
            this.dockPanelUniHistogram.SuspendLayout();
            this.dockPanelUniElog.SuspendLayout();
            this.dockPanelUniSprofile.SuspendLayout();
            this.dockPanelUniMprofile.SuspendLayout();
            this.dockPanelUniMaxMin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.xtraUserControlMain.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.panelContainer2.SuspendLayout();
            this.dockPanelGroupTree.SuspendLayout();
            this.dockPanelTree.SuspendLayout();
            this.dockPanelCursorValue.SuspendLayout();
            this.dockPanelCursorGraph.SuspendLayout();
            this.dockPanelCursorsStats.SuspendLayout();
            this.panelContainer6.SuspendLayout();
            this.dockPanelDashboard.SuspendLayout();
            this.controlContainer32.SuspendLayout();
            this.dockPanelLog4Net.SuspendLayout();
            this.dockPanelTickets.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.CMFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.EnvisMainMenu,
            this.bar3,
            this.toolbarOther,
            this.toolbarPQ,
            this.toolbarJALTARO,
            this.toolbarMain});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStaticItem1,
            this.menuDeleteDB,
            this.menuItemJK,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barSubItemSetup,
            this.barButtonItem7,
            this.barBTree,
            this.barBMain,
            this.barBJaltaro,
            this.barBLog,
            this.barBPQMain,
            this.barBPQEvents,
            this.barBCursorValue,
            this.barBMProfile,
            this.barBPQWeek,
            this.barBPQOscilogram,
            this.barSubItemHelp,
            this.barBAbout,
            this.barConnectDatabase,
            this.barDataAcquisitiion,
            this.barBPmax,
            this.barBPQTrend,
            this.barButtonItem30,
            this.barSubItemDebug,
            this.barButtonItem31,
            this.barSubItemObjectsRecords,
            this.barSubItemToolsData,
            this.barSubItemAutomatization,
            this.barButtonItemAutomaticDownloading,
            this.barButtonItemDeviceManagement,
            this.barButtonItemDataManagement,
            this.barButtonItemMountSource,
            this.barButtonItemUnmountSource,
            this.barButtonItemEraseSource,
            this.barButtonItemAddObject,
            this.barButtonItemEraseObject,
            this.barButtonItemAddRecords,
            this.barButtonItemEraseRecords,
            this.barButtonItemSplitRecords,
            this.barButtonItemSplitObjectDir,
            this.barButtonItemMergeObjectDir,
            this.barSubItemReports,
            this.barButtonItem27,
            this.barButtonItemPlugins,
            this.barButtonRunDaq,
            this.barSubItemData,
            this.bBImport,
            this.barSubItemDS,
            this.bBStatistics,
            this.bBBackUp,
            this.bsiDocumentation,
            this.barSubItemPlugins,
            this.barSubItemView,
            this.barToolbarsListItem1,
            this.barButtonItem10,
            this.barSubItemDaqLog,
            this.barButtonFileOpen,
            this.bBOpenFile,
            this.bBSaveAs,
            this.barBCursorGraph,
            this.barRecentFiles,
            this.barSubItemReport,
            this.barButtonItem6,
            this.barButtonItem9,
            this.barButtonItem1,
            this.barCheckItem2,
            this.barButtonItem4,
            this.barButtonItem12,
            this.bsiExportSelOld,
            this.bBSave,
            this.bBClose,
            this.barBLog4Net,
            this.barBHDO,
            this.barRecentDownloads,
            this.barBRawData,
            this.bbEOnlineClient,
            this.barButtonItem8,
            this.bbFlikrPinst,
            this.barBDashboard,
            this.barButtonItem13,
            this.bBNewWindow,
            this.barButtonItem14,
            this.barButtonItem15,
            this.bBCreatePlugs,
            this.barButtonItem16,
            this.bsiRepDefault,
            this.barBHistogram,
            this.barBUnbalance,
            this.barBELog,
            this.bbRestoreDB,
            this.barBTrend,
            this.bbCheckDB,
            this.barBSProfileUNI,
            this.barBMProfileUNI,
            this.barBMaxMin,
            this.barBComments,
            this.barPopupInterval,
            this.barBCursorsStats,
            this.barSPanelsLayout,
            this.barBLayout1,
            this.barBLayout2,
            this.barBLayout3,
            this.barBLayout4,
            this.barBGroups,
            this.bbSetDBtoOnline,
            this.bbDeviceLog,
            this.bbRawtoCEA,
            this.bsiShrink,
            this.bbShrinkDatabase,
            this.bbShrinkFiles,
            this.bbHash,
            this.bbDiagnoseDB,
            this.bsiExportSel,
            this.barButtonItem5});
            this.barManager1.MainMenu = this.EnvisMainMenu;
            this.barManager1.MaxItemId = 257;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPopupInterval});
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.barManager1_ShortcutItemClick);
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            this.barManager1.CreateCustomizationForm += new DevExpress.XtraBars.CreateCustomizationFormEventHandler(this.barManager1_CreateCustomizationForm);
            // 
            // EnvisMainMenu
            // 
            this.EnvisMainMenu.BarName = "Main menu";
            this.EnvisMainMenu.DockCol = 0;
            this.EnvisMainMenu.DockRow = 0;
            this.EnvisMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.EnvisMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDS),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemView),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDebug),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
            this.EnvisMainMenu.OptionsBar.MultiLine = true;
            this.EnvisMainMenu.Text = "Main menu";
            // 
            // barSubItemDS
            // 
            this.barSubItemDS.Caption = "File";
            this.barSubItemDS.Id = 107;
            this.barSubItemDS.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.bBOpenFile, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.barConnectDatabase),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBClose),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBNewWindow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentFiles, true)});
            this.barSubItemDS.Name = "barSubItemDS";
            this.barSubItemDS.Popup += new System.EventHandler(this.barSubItemDS_Popup);
            // 
            // bBOpenFile
            // 
            this.bBOpenFile.Caption = "Open File";
            this.bBOpenFile.Id = 143;
            this.bBOpenFile.Name = "bBOpenFile";
            this.bBOpenFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBOpenFile_ItemClick);
            // 
            // barConnectDatabase
            // 
            this.barConnectDatabase.Caption = "Connect Database";
            this.barConnectDatabase.Id = 65;
            this.barConnectDatabase.Name = "barConnectDatabase";
            this.barConnectDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBConnectDatabase_ItemClick);
            // 
            // bBSave
            // 
            this.bBSave.Caption = "Save";
            this.bBSave.Id = 179;
            this.bBSave.Name = "bBSave";
            this.bBSave.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bBSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBSave_ItemClick);
            // 
            // bBSaveAs
            // 
            this.bBSaveAs.Caption = "Save As..";
            this.bBSaveAs.Enabled = false;
            this.bBSaveAs.Id = 146;
            this.bBSaveAs.Name = "bBSaveAs";
            this.bBSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBSaveAs_ItemClick);
            // 
            // bBClose
            // 
            this.bBClose.Caption = "Close";
            this.bBClose.Enabled = false;
            this.bBClose.Id = 180;
            this.bBClose.Name = "bBClose";
            this.bBClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBClose_ItemClick);
            // 
            // bBNewWindow
            // 
            this.bBNewWindow.Caption = "New Window";
            this.bBNewWindow.Id = 209;
            this.bBNewWindow.Name = "bBNewWindow";
            this.bBNewWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBNewWindow_ItemClick);
            // 
            // barRecentFiles
            // 
            this.barRecentFiles.Caption = "Recently Opened:";
            this.barRecentFiles.Id = 151;
            this.barRecentFiles.ItemAppearance.Normal.FontSizeDelta = -2;
            this.barRecentFiles.ItemAppearance.Normal.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.barRecentFiles.ItemAppearance.Normal.Options.UseFont = true;
            this.barRecentFiles.Name = "barRecentFiles";
            this.barRecentFiles.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItemView
            // 
            this.barSubItemView.Caption = "View";
            this.barSubItemView.Id = 121;
            this.barSubItemView.Name = "barSubItemView";
            this.barSubItemView.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barSubItemData
            // 
            this.barSubItemData.Caption = "Data";
            this.barSubItemData.Id = 102;
            this.barSubItemData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bBImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiExportSel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiExportSelOld),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRunDaq),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbEOnlineClient),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBStatistics),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBBackUp, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRestoreDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCheckDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiShrink),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDiagnoseDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSetDBtoOnline),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDeviceLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRecentDownloads, true)});
            this.barSubItemData.Name = "barSubItemData";
            this.barSubItemData.Popup += new System.EventHandler(this.bBData_Popup);
            // 
            // bBImport
            // 
            this.bBImport.Caption = "Import Data";
            this.bBImport.Id = 105;
            this.bBImport.Name = "bBImport";
            this.bBImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bBImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBImport_ItemClick);
            // 
            // bsiExportSel
            // 
            this.bsiExportSel.Caption = "Export Data";
            this.bsiExportSel.Id = 255;
            this.bsiExportSel.Name = "bsiExportSel";
            this.bsiExportSel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bsiExportSel_ItemClick);
            // 
            // bsiExportSelOld
            // 
            this.bsiExportSelOld.Caption = "Export Data";
            this.bsiExportSelOld.Id = 176;
            this.bsiExportSelOld.Name = "bsiExportSelOld";
            this.bsiExportSelOld.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonRunDaq
            // 
            this.barButtonRunDaq.Caption = "Acquire Data";
            this.barButtonRunDaq.Id = 100;
            this.barButtonRunDaq.Name = "barButtonRunDaq";
            this.barButtonRunDaq.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBRunDaq_ItemClick);
            // 
            // bbEOnlineClient
            // 
            this.bbEOnlineClient.Caption = "ENVIS.Online Client";
            this.bbEOnlineClient.Id = 195;
            this.bbEOnlineClient.Name = "bbEOnlineClient";
            this.bbEOnlineClient.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbEOnlineClient_ItemClick);
            // 
            // bBStatistics
            // 
            this.bBStatistics.Caption = "Content";
            this.bBStatistics.Enabled = false;
            this.bBStatistics.Id = 108;
            this.bBStatistics.Name = "bBStatistics";
            this.bBStatistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBStatistics_ItemClick);
            // 
            // bBBackUp
            // 
            this.bBBackUp.Caption = "Backup Database";
            this.bBBackUp.Id = 109;
            this.bBBackUp.Name = "bBBackUp";
            this.bBBackUp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bBBackUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBBackUp_ItemClick);
            // 
            // bbRestoreDB
            // 
            this.bbRestoreDB.Caption = "Restore Database";
            this.bbRestoreDB.Id = 220;
            this.bbRestoreDB.Name = "bbRestoreDB";
            this.bbRestoreDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbRestoreDB_ItemClick);
            // 
            // bbCheckDB
            // 
            this.bbCheckDB.Caption = "Check Database";
            this.bbCheckDB.Id = 223;
            this.bbCheckDB.Name = "bbCheckDB";
            this.bbCheckDB.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbCheckDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCheckDB_ItemClick);
            // 
            // bsiShrink
            // 
            this.bsiShrink.Caption = "Shrink Database";
            this.bsiShrink.Id = 250;
            this.bsiShrink.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbShrinkDatabase),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbShrinkFiles)});
            this.bsiShrink.Name = "bsiShrink";
            this.bsiShrink.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbShrinkDatabase
            // 
            this.bbShrinkDatabase.Caption = "Shrink Database";
            this.bbShrinkDatabase.Id = 251;
            this.bbShrinkDatabase.Name = "bbShrinkDatabase";
            this.bbShrinkDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbShrinkDatabase_ItemClick);
            // 
            // bbShrinkFiles
            // 
            this.bbShrinkFiles.Caption = "Shrink Files";
            this.bbShrinkFiles.Id = 252;
            this.bbShrinkFiles.Name = "bbShrinkFiles";
            this.bbShrinkFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbShrinkFiles_ItemClick);
            // 
            // bbDiagnoseDB
            // 
            this.bbDiagnoseDB.Caption = "Diagnose DB";
            this.bbDiagnoseDB.Id = 254;
            this.bbDiagnoseDB.Name = "bbDiagnoseDB";
            this.bbDiagnoseDB.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbDiagnoseDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDiagnoseDB_ItemClick);
            // 
            // bbSetDBtoOnline
            // 
            this.bbSetDBtoOnline.Caption = "Set DB to Online";
            this.bbSetDBtoOnline.Id = 247;
            this.bbSetDBtoOnline.Name = "bbSetDBtoOnline";
            this.bbSetDBtoOnline.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbSetDBtoOnline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSetDBtoOnline_ItemClick);
            // 
            // bbDeviceLog
            // 
            this.bbDeviceLog.Caption = "Device Log";
            this.bbDeviceLog.Id = 248;
            this.bbDeviceLog.Name = "bbDeviceLog";
            this.bbDeviceLog.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbDeviceLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDeviceLog_ItemClick);
            // 
            // barRecentDownloads
            // 
            this.barRecentDownloads.Caption = "Recent Import/Export:";
            this.barRecentDownloads.Id = 188;
            this.barRecentDownloads.ItemAppearance.Normal.FontSizeDelta = -2;
            this.barRecentDownloads.ItemAppearance.Normal.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.barRecentDownloads.ItemAppearance.Normal.Options.UseFont = true;
            this.barRecentDownloads.Name = "barRecentDownloads";
            this.barRecentDownloads.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItemReport
            // 
            this.barSubItemReport.Caption = "Reports";
            this.barSubItemReport.Enabled = false;
            this.barSubItemReport.Id = 163;
            this.barSubItemReport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiRepDefault)});
            this.barSubItemReport.Name = "barSubItemReport";
            this.barSubItemReport.Popup += new System.EventHandler(this.barSubItemReport_Popup);
            // 
            // bsiRepDefault
            // 
            this.bsiRepDefault.Caption = "Default";
            this.bsiRepDefault.Id = 217;
            this.bsiRepDefault.Name = "bsiRepDefault";
            // 
            // barSubItemDebug
            // 
            this.barSubItemDebug.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barSubItemDebug.Caption = "Debug";
            this.barSubItemDebug.Id = 72;
            this.barSubItemDebug.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem31),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemPlugins),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbFlikrPinst),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem13),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem14),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem15),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBCreatePlugs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRawtoCEA),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHash),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5)});
            this.barSubItemDebug.Name = "barSubItemDebug";
            this.barSubItemDebug.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem31
            // 
            this.barButtonItem31.Caption = "Debug";
            this.barButtonItem31.Id = 73;
            this.barButtonItem31.Name = "barButtonItem31";
            this.barButtonItem31.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBTest_ItemClick);
            // 
            // barSubItemPlugins
            // 
            this.barSubItemPlugins.Caption = "Plugins";
            this.barSubItemPlugins.Id = 117;
            this.barSubItemPlugins.Name = "barSubItemPlugins";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "Turn Phases";
            this.barButtonItem8.Id = 199;
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem8_ItemClick_1);
            // 
            // bbFlikrPinst
            // 
            this.bbFlikrPinst.Caption = "Flicker Pinst";
            this.bbFlikrPinst.Id = 202;
            this.bbFlikrPinst.Name = "bbFlikrPinst";
            this.bbFlikrPinst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbFlikrPinst_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "GC Collect";
            this.barButtonItem13.Id = 208;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick);
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "Create Plugin Table";
            this.barButtonItem14.Id = 210;
            this.barButtonItem14.Name = "barButtonItem14";
            this.barButtonItem14.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem14_ItemClick);
            // 
            // barButtonItem15
            // 
            this.barButtonItem15.Caption = "Copy Plugins";
            this.barButtonItem15.Id = 211;
            this.barButtonItem15.Name = "barButtonItem15";
            this.barButtonItem15.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem15_ItemClick);
            // 
            // bBCreatePlugs
            // 
            this.bBCreatePlugs.Caption = "Create Plugins Install";
            this.bBCreatePlugs.Id = 212;
            this.bBCreatePlugs.Name = "bBCreatePlugs";
            this.bBCreatePlugs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBCreatePlugs_ItemClick);
            // 
            // bbRawtoCEA
            // 
            this.bbRawtoCEA.Caption = "Raw data to Cea";
            this.bbRawtoCEA.Id = 249;
            this.bbRawtoCEA.Name = "bbRawtoCEA";
            this.bbRawtoCEA.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbRawtoCEA_ItemClick);
            // 
            // bbHash
            // 
            this.bbHash.Caption = "Hash Password";
            this.bbHash.Id = 253;
            this.bbHash.Name = "bbHash";
            this.bbHash.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick);
            // 
            // barSubItemSetup
            // 
            this.barSubItemSetup.Caption = "Setup";
            this.barSubItemSetup.Id = 43;
            this.barSubItemSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem30),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem16)});
            this.barSubItemSetup.Name = "barSubItemSetup";
            // 
            // barButtonItem30
            // 
            this.barButtonItem30.Caption = "Application Setup";
            this.barButtonItem30.Id = 70;
            this.barButtonItem30.Name = "barButtonItem30";
            this.barButtonItem30.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBSetup_ItemClick);
            // 
            // barButtonItem16
            // 
            this.barButtonItem16.Caption = "Install driver";
            this.barButtonItem16.Id = 213;
            this.barButtonItem16.Name = "barButtonItem16";
            this.barButtonItem16.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem16_ItemClick);
            // 
            // barSubItemHelp
            // 
            this.barSubItemHelp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barSubItemHelp.Caption = "Help";
            this.barSubItemHelp.Id = 63;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiDocumentation),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem10),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDaqLog)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            this.barSubItemHelp.Popup += new System.EventHandler(this.barSubItemHelp_Popup);
            // 
            // barBAbout
            // 
            this.barBAbout.Caption = "About ENVIS";
            this.barBAbout.Id = 64;
            this.barBAbout.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F1));
            this.barBAbout.Name = "barBAbout";
            this.barBAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBAbout_ItemClick);
            // 
            // bsiDocumentation
            // 
            this.bsiDocumentation.Caption = "Documentation";
            this.bsiDocumentation.Id = 116;
            this.bsiDocumentation.Name = "bsiDocumentation";
            // 
            // barButtonItem10
            // 
            this.barButtonItem10.Caption = "Check for Updates";
            this.barButtonItem10.Id = 131;
            this.barButtonItem10.Name = "barButtonItem10";
            this.barButtonItem10.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBCheckForUpdates);
            // 
            // barSubItemDaqLog
            // 
            this.barSubItemDaqLog.Caption = "Show LOGs";
            this.barSubItemDaqLog.Id = 139;
            this.barSubItemDaqLog.Name = "barSubItemDaqLog";
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem1, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticItem1.Id = 4;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.Size = new System.Drawing.Size(32, 0);
            this.barStaticItem1.Width = 32;
            // 
            // toolbarOther
            // 
            this.toolbarOther.BarName = "Toolbar";
            this.toolbarOther.DockCol = 0;
            this.toolbarOther.DockRow = 1;
            this.toolbarOther.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbarOther.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBDashboard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barBTree, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBCursorValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBCursorGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBCursorsStats),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSPanelsLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLog4Net),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBComments),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barPopupInterval, "", false, true, true, 287)});
            this.toolbarOther.Text = "Toolbar";
            // 
            // barBDashboard
            // 
            this.barBDashboard.Caption = "Dashboard";
            this.barBDashboard.Id = 204;
            this.barBDashboard.Name = "barBDashboard";
            this.barBDashboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDashboard_ItemClick);
            // 
            // barBTree
            // 
            this.barBTree.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBTree.Caption = "Object list";
            this.barBTree.Down = true;
            this.barBTree.Id = 48;
            this.barBTree.Name = "barBTree";
            this.barBTree.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBGroups
            // 
            this.barBGroups.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBGroups.Caption = "Groups";
            this.barBGroups.Down = true;
            this.barBGroups.Id = 245;
            this.barBGroups.Name = "barBGroups";
            this.barBGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBCursorValue
            // 
            this.barBCursorValue.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBCursorValue.Caption = "Cursor reading - Values";
            this.barBCursorValue.Down = true;
            this.barBCursorValue.Id = 55;
            this.barBCursorValue.Name = "barBCursorValue";
            this.barBCursorValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBCursorGraph
            // 
            this.barBCursorGraph.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBCursorGraph.Caption = "Cursor reading - Graphs";
            this.barBCursorGraph.Down = true;
            this.barBCursorGraph.Id = 147;
            this.barBCursorGraph.Name = "barBCursorGraph";
            this.barBCursorGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBCursorsStats
            // 
            this.barBCursorsStats.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBCursorsStats.Caption = "Cursors Stats";
            this.barBCursorsStats.Id = 233;
            this.barBCursorsStats.Name = "barBCursorsStats";
            this.barBCursorsStats.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barSPanelsLayout
            // 
            this.barSPanelsLayout.Caption = "Panel Layout";
            this.barSPanelsLayout.Id = 235;
            this.barSPanelsLayout.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLayout1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLayout2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLayout3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLayout4)});
            this.barSPanelsLayout.Name = "barSPanelsLayout";
            this.barSPanelsLayout.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barBLayout1
            // 
            this.barBLayout1.Caption = "Layout 1";
            this.barBLayout1.Id = 237;
            this.barBLayout1.Name = "barBLayout1";
            this.barBLayout1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBLayout1_ItemClick);
            // 
            // barBLayout2
            // 
            this.barBLayout2.Caption = "Layout 2";
            this.barBLayout2.Id = 238;
            this.barBLayout2.Name = "barBLayout2";
            this.barBLayout2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBLayout2_ItemClick);
            // 
            // barBLayout3
            // 
            this.barBLayout3.Caption = "Layout 3";
            this.barBLayout3.Id = 239;
            this.barBLayout3.Name = "barBLayout3";
            this.barBLayout3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBLayout3_ItemClick);
            // 
            // barBLayout4
            // 
            this.barBLayout4.Caption = "Layout 4";
            this.barBLayout4.Id = 240;
            this.barBLayout4.Name = "barBLayout4";
            this.barBLayout4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBLayout4_ItemClick);
            // 
            // barBLog4Net
            // 
            this.barBLog4Net.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBLog4Net.Caption = "Log Console";
            this.barBLog4Net.Id = 181;
            this.barBLog4Net.Name = "barBLog4Net";
            this.barBLog4Net.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBComments
            // 
            this.barBComments.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBComments.Caption = "Comments";
            this.barBComments.Down = true;
            this.barBComments.Id = 230;
            this.barBComments.Name = "barBComments";
            this.barBComments.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barPopupInterval
            // 
            this.barPopupInterval.AutoHideEdit = false;
            this.barPopupInterval.Caption = "Selected Interval";
            this.barPopupInterval.Edit = this.riPopupInterval;
            this.barPopupInterval.EditValue = "01.09.2018 22:22:22 - 01.09.2019 22:22:22";
            this.barPopupInterval.Enabled = false;
            this.barPopupInterval.Id = 232;
            this.barPopupInterval.Name = "barPopupInterval";
            this.barPopupInterval.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // riPopupInterval
            // 
            this.riPopupInterval.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
            this.riPopupInterval.AllowMouseWheel = false;
            this.riPopupInterval.AutoHeight = false;
            this.riPopupInterval.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Edit Interval", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinLeft, "", -1, false, true, true, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Left)), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Previous Interval", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.SpinRight, "", -1, false, true, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Right)), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Following Interval", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riPopupInterval.CloseOnLostFocus = false;
            this.riPopupInterval.CloseOnOuterMouseClick = false;
            this.riPopupInterval.Name = "riPopupInterval";
            this.riPopupInterval.PopupControl = this.popupContainerInterval;
            this.riPopupInterval.ShowPopupCloseButton = false;
            this.riPopupInterval.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.riPopupInterval_Closed);
            this.riPopupInterval.Popup += new System.EventHandler(this.riPopupInterval_Popup);
            this.riPopupInterval.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riPopupInterval_ButtonClick);
            // 
            // popupContainerInterval
            // 
            this.popupContainerInterval.Controls.Add(this.intervalPanel1);
            this.popupContainerInterval.Location = new System.Drawing.Point(197, 105);
            this.popupContainerInterval.Name = "popupContainerInterval";
            this.popupContainerInterval.Size = new System.Drawing.Size(923, 339);
            this.popupContainerInterval.TabIndex = 0;
            // 
            // intervalPanel1
            // 
            this.intervalPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.intervalPanel1.HideGraph = false;
            this.intervalPanel1.Location = new System.Drawing.Point(0, 0);
            this.intervalPanel1.Name = "intervalPanel1";
            this.intervalPanel1.ShowAggregation = true;
            this.intervalPanel1.ShowEType = true;
            this.intervalPanel1.ShowFix = false;
            this.intervalPanel1.ShowGroupBy = false;
            this.intervalPanel1.ShowReplace = false;
            this.intervalPanel1.ShowSelection = false;
            this.intervalPanel1.ShowSubdivision = true;
            this.intervalPanel1.Size = new System.Drawing.Size(923, 339);
            this.intervalPanel1.TabIndex = 0;
            this.intervalPanel1.ChangeAggregation += new System.EventHandler<System.EventArgs>(this.intervalPanel1_ChangeAggregation);
            this.intervalPanel1.ChangeRange += new System.EventHandler<QUADETOR.GUILib.IntervalPanel.ChangeRangeArgs>(this.intervalPanel1_ChangeRange);
            // 
            // toolbarPQ
            // 
            this.toolbarPQ.BarName = "Toolbar PQ";
            this.toolbarPQ.DockCol = 3;
            this.toolbarPQ.DockRow = 1;
            this.toolbarPQ.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbarPQ.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPQMain),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPQEvents),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPQWeek),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPQOscilogram),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPQTrend),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBTrend),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBHDO),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBRawData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBUnbalance)});
            this.toolbarPQ.OptionsBar.AllowRename = true;
            this.toolbarPQ.Text = "PQ";
            // 
            // barBPQMain
            // 
            this.barBPQMain.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPQMain.Caption = "PQ Main";
            this.barBPQMain.Down = true;
            this.barBPQMain.Id = 53;
            this.barBPQMain.Name = "barBPQMain";
            this.barBPQMain.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBPQEvents
            // 
            this.barBPQEvents.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPQEvents.Caption = "PQ-Voltage Event";
            this.barBPQEvents.Down = true;
            this.barBPQEvents.Id = 54;
            this.barBPQEvents.Name = "barBPQEvents";
            this.barBPQEvents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBPQWeek
            // 
            this.barBPQWeek.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPQWeek.Caption = "PQ-Week";
            this.barBPQWeek.Down = true;
            this.barBPQWeek.Id = 60;
            this.barBPQWeek.Name = "barBPQWeek";
            this.barBPQWeek.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBPQOscilogram
            // 
            this.barBPQOscilogram.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPQOscilogram.Caption = "PQ-Oscillogram";
            this.barBPQOscilogram.Down = true;
            this.barBPQOscilogram.Id = 61;
            this.barBPQOscilogram.Name = "barBPQOscilogram";
            this.barBPQOscilogram.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBPQTrend
            // 
            this.barBPQTrend.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPQTrend.Caption = "PQ Trend";
            this.barBPQTrend.Down = true;
            this.barBPQTrend.Id = 69;
            this.barBPQTrend.Name = "barBPQTrend";
            this.barBPQTrend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBTrend
            // 
            this.barBTrend.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBTrend.Caption = "Trend";
            this.barBTrend.Down = true;
            this.barBTrend.Id = 222;
            this.barBTrend.Name = "barBTrend";
            this.barBTrend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBHDO
            // 
            this.barBHDO.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBHDO.Caption = "RCS";
            this.barBHDO.Down = true;
            this.barBHDO.Id = 187;
            this.barBHDO.Name = "barBHDO";
            this.barBHDO.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBRawData
            // 
            this.barBRawData.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBRawData.Caption = "Raw Data";
            this.barBRawData.Down = true;
            this.barBRawData.Id = 194;
            this.barBRawData.Name = "barBRawData";
            this.barBRawData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBUnbalance
            // 
            this.barBUnbalance.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBUnbalance.Caption = "Unbalance";
            this.barBUnbalance.Down = true;
            this.barBUnbalance.Id = 219;
            this.barBUnbalance.Name = "barBUnbalance";
            this.barBUnbalance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // toolbarJALTARO
            // 
            this.toolbarJALTARO.BarName = "Toolbar Electricity meter";
            this.toolbarJALTARO.DockCol = 2;
            this.toolbarJALTARO.DockRow = 1;
            this.toolbarJALTARO.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbarJALTARO.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBJaltaro),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBPmax)});
            this.toolbarJALTARO.OptionsBar.AllowRename = true;
            this.toolbarJALTARO.Text = "Electricity meter";
            // 
            // barBJaltaro
            // 
            this.barBJaltaro.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBJaltaro.Caption = "Electricity meter";
            this.barBJaltaro.Down = true;
            this.barBJaltaro.Id = 50;
            this.barBJaltaro.Name = "barBJaltaro";
            this.barBJaltaro.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBPmax
            // 
            this.barBPmax.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBPmax.Caption = "PmaxMonth";
            this.barBPmax.Down = true;
            this.barBPmax.Id = 68;
            this.barBPmax.Name = "barBPmax";
            this.barBPmax.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // toolbarMain
            // 
            this.toolbarMain.BarName = "Toolbar Main";
            this.toolbarMain.DockCol = 1;
            this.toolbarMain.DockRow = 1;
            this.toolbarMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolbarMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBMain),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBLog),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barBMProfile, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBHistogram),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBELog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBSProfileUNI),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBMProfileUNI),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBMaxMin)});
            this.toolbarMain.OptionsBar.AllowRename = true;
            this.toolbarMain.Text = "Main";
            // 
            // barBMain
            // 
            this.barBMain.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBMain.Caption = "Main";
            this.barBMain.Down = true;
            this.barBMain.Id = 49;
            this.barBMain.Name = "barBMain";
            this.barBMain.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBLog
            // 
            this.barBLog.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBLog.Caption = "Log";
            this.barBLog.Down = true;
            this.barBLog.Id = 52;
            this.barBLog.Name = "barBLog";
            this.barBLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBMProfile
            // 
            this.barBMProfile.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBMProfile.Caption = "S&M Profile";
            this.barBMProfile.Down = true;
            this.barBMProfile.Id = 58;
            this.barBMProfile.Name = "barBMProfile";
            this.barBMProfile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBHistogram
            // 
            this.barBHistogram.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBHistogram.Caption = "Histogram";
            this.barBHistogram.Down = true;
            this.barBHistogram.Id = 218;
            this.barBHistogram.Name = "barBHistogram";
            this.barBHistogram.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBELog
            // 
            this.barBELog.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBELog.Caption = "Event Log";
            this.barBELog.Down = true;
            this.barBELog.Id = 220;
            this.barBELog.Name = "barBELog";
            this.barBELog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBSProfileUNI
            // 
            this.barBSProfileUNI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBSProfileUNI.Caption = "S Profile";
            this.barBSProfileUNI.Down = true;
            this.barBSProfileUNI.Id = 226;
            this.barBSProfileUNI.Name = "barBSProfileUNI";
            this.barBSProfileUNI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBMProfileUNI
            // 
            this.barBMProfileUNI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBMProfileUNI.Caption = "M Profile";
            this.barBMProfileUNI.Down = true;
            this.barBMProfileUNI.Id = 227;
            this.barBMProfileUNI.Name = "barBMProfileUNI";
            this.barBMProfileUNI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barBMaxMin
            // 
            this.barBMaxMin.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBMaxMin.Caption = "Max/Min";
            this.barBMaxMin.Down = true;
            this.barBMaxMin.Id = 228;
            this.barBMaxMin.Name = "barBMaxMin";
            this.barBMaxMin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barB1_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(784, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 502);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 29);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 453);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 49);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 453);
            // 
            // menuDeleteDB
            // 
            this.menuDeleteDB.Caption = "Delete DB";
            this.menuDeleteDB.Id = 23;
            this.menuDeleteDB.Name = "menuDeleteDB";
            // 
            // menuItemJK
            // 
            this.menuItemJK.Caption = "JK";
            this.menuItemJK.Id = 33;
            this.menuItemJK.Name = "menuItemJK";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "test database";
            this.barButtonItem2.Id = 37;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "refresh database";
            this.barButtonItem3.Id = 38;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "DataNavig";
            this.barButtonItem7.Id = 47;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barDataAcquisitiion
            // 
            this.barDataAcquisitiion.Caption = "Acquire Data";
            this.barDataAcquisitiion.Id = 66;
            this.barDataAcquisitiion.Name = "barDataAcquisitiion";
            this.barDataAcquisitiion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBRunDaq_ItemClick);
            // 
            // barSubItemObjectsRecords
            // 
            this.barSubItemObjectsRecords.Caption = "Objects && Records";
            this.barSubItemObjectsRecords.Id = 76;
            this.barSubItemObjectsRecords.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddObject),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEraseObject),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSplitObjectDir),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMergeObjectDir),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddRecords),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEraseRecords),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSplitRecords)});
            this.barSubItemObjectsRecords.Name = "barSubItemObjectsRecords";
            // 
            // barButtonItemAddObject
            // 
            this.barButtonItemAddObject.Caption = "Add Object Directory";
            this.barButtonItemAddObject.Id = 87;
            this.barButtonItemAddObject.Name = "barButtonItemAddObject";
            // 
            // barButtonItemEraseObject
            // 
            this.barButtonItemEraseObject.Caption = "Erase Object Directory";
            this.barButtonItemEraseObject.Id = 88;
            this.barButtonItemEraseObject.Name = "barButtonItemEraseObject";
            // 
            // barButtonItemSplitObjectDir
            // 
            this.barButtonItemSplitObjectDir.Caption = "Split Object Directory";
            this.barButtonItemSplitObjectDir.Id = 93;
            this.barButtonItemSplitObjectDir.Name = "barButtonItemSplitObjectDir";
            // 
            // barButtonItemMergeObjectDir
            // 
            this.barButtonItemMergeObjectDir.Caption = "Merge Object Directory";
            this.barButtonItemMergeObjectDir.Id = 94;
            this.barButtonItemMergeObjectDir.Name = "barButtonItemMergeObjectDir";
            // 
            // barButtonItemAddRecords
            // 
            this.barButtonItemAddRecords.Caption = "Add Record";
            this.barButtonItemAddRecords.Id = 89;
            this.barButtonItemAddRecords.Name = "barButtonItemAddRecords";
            // 
            // barButtonItemEraseRecords
            // 
            this.barButtonItemEraseRecords.Caption = "Erase Record";
            this.barButtonItemEraseRecords.Id = 90;
            this.barButtonItemEraseRecords.Name = "barButtonItemEraseRecords";
            // 
            // barButtonItemSplitRecords
            // 
            this.barButtonItemSplitRecords.Caption = "Split Record";
            this.barButtonItemSplitRecords.Id = 91;
            this.barButtonItemSplitRecords.Name = "barButtonItemSplitRecords";
            // 
            // barSubItemToolsData
            // 
            this.barSubItemToolsData.Caption = "Data";
            this.barSubItemToolsData.Id = 77;
            this.barSubItemToolsData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barDataAcquisitiion),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMountSource),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUnmountSource),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEraseSource)});
            this.barSubItemToolsData.Name = "barSubItemToolsData";
            // 
            // barButtonItemMountSource
            // 
            this.barButtonItemMountSource.Caption = "Mount Source";
            this.barButtonItemMountSource.Id = 82;
            this.barButtonItemMountSource.Name = "barButtonItemMountSource";
            // 
            // barButtonItemUnmountSource
            // 
            this.barButtonItemUnmountSource.Caption = "Unmount Source";
            this.barButtonItemUnmountSource.Id = 83;
            this.barButtonItemUnmountSource.Name = "barButtonItemUnmountSource";
            // 
            // barButtonItemEraseSource
            // 
            this.barButtonItemEraseSource.Caption = "Erase Source";
            this.barButtonItemEraseSource.Id = 84;
            this.barButtonItemEraseSource.Name = "barButtonItemEraseSource";
            // 
            // barSubItemAutomatization
            // 
            this.barSubItemAutomatization.Caption = "&Automatization";
            this.barSubItemAutomatization.Id = 78;
            this.barSubItemAutomatization.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAutomaticDownloading),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeviceManagement),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDataManagement)});
            this.barSubItemAutomatization.Name = "barSubItemAutomatization";
            // 
            // barButtonItemAutomaticDownloading
            // 
            this.barButtonItemAutomaticDownloading.Caption = "Do&wnloading...";
            this.barButtonItemAutomaticDownloading.Id = 79;
            this.barButtonItemAutomaticDownloading.Name = "barButtonItemAutomaticDownloading";
            // 
            // barButtonItemDeviceManagement
            // 
            this.barButtonItemDeviceManagement.Caption = "Device &Management...";
            this.barButtonItemDeviceManagement.Id = 80;
            this.barButtonItemDeviceManagement.Name = "barButtonItemDeviceManagement";
            // 
            // barButtonItemDataManagement
            // 
            this.barButtonItemDataManagement.Caption = "Data Ma&nagement...";
            this.barButtonItemDataManagement.Id = 81;
            this.barButtonItemDataManagement.Name = "barButtonItemDataManagement";
            // 
            // barSubItemReports
            // 
            this.barSubItemReports.Caption = "&Reports";
            this.barSubItemReports.Id = 96;
            this.barSubItemReports.Name = "barSubItemReports";
            // 
            // barButtonItem27
            // 
            this.barButtonItem27.Caption = "Add Plugin";
            this.barButtonItem27.Id = 98;
            this.barButtonItem27.Name = "barButtonItem27";
            // 
            // barButtonItemPlugins
            // 
            this.barButtonItemPlugins.Caption = "Plugins";
            this.barButtonItemPlugins.Id = 99;
            this.barButtonItemPlugins.Name = "barButtonItemPlugins";
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Caption = "barToolbarsListItem1";
            this.barToolbarsListItem1.Id = 125;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            this.barToolbarsListItem1.ShowDockPanels = true;
            this.barToolbarsListItem1.ShowMenuCaption = true;
            // 
            // barButtonFileOpen
            // 
            this.barButtonFileOpen.Caption = "Open";
            this.barButtonFileOpen.Id = 142;
            this.barButtonFileOpen.Name = "barButtonFileOpen";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Exit ENVIS";
            this.barButtonItem6.Id = 164;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "barButtonItem9";
            this.barButtonItem9.GroupIndex = 5;
            this.barButtonItem9.Id = 167;
            this.barButtonItem9.Name = "barButtonItem9";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "b";
            this.barButtonItem1.Id = 170;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barCheckItem2
            // 
            this.barCheckItem2.Caption = "AAAA";
            this.barCheckItem2.Id = 173;
            this.barCheckItem2.Name = "barCheckItem2";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.ActAsDropDown = true;
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 174;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem12
            // 
            this.barButtonItem12.Caption = "barButtonItem12";
            this.barButtonItem12.Id = 175;
            this.barButtonItem12.Name = "barButtonItem12";
            // 
            // dockPanelPmax
            // 
            this.dockPanelPmax.Controls.Add(this.controlContainer5);
            this.dockPanelPmax.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPmax.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPmax.ID = new System.Guid("65f81786-3275-484b-acaf-faee29a90e88");
            this.dockPanelPmax.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPmax.Name = "dockPanelPmax";
            this.dockPanelPmax.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPmax.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPmax.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPmax.Text = "Pmax Month";
            this.dockPanelPmax.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer5
            // 
            this.controlContainer5.Location = new System.Drawing.Point(0, 0);
            this.controlContainer5.Name = "controlContainer5";
            this.controlContainer5.Size = new System.Drawing.Size(553, 403);
            this.controlContainer5.TabIndex = 0;
            // 
            // dockPanelJaltaro
            // 
            this.dockPanelJaltaro.Controls.Add(this.controlContainer4);
            this.dockPanelJaltaro.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelJaltaro.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelJaltaro.FloatVertical = true;
            this.dockPanelJaltaro.ID = new System.Guid("b52f0ec0-ece0-42c7-9286-bdfb17fe8bc5");
            this.dockPanelJaltaro.Location = new System.Drawing.Point(3, 47);
            this.dockPanelJaltaro.Name = "dockPanelJaltaro";
            this.dockPanelJaltaro.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelJaltaro.Size = new System.Drawing.Size(553, 403);
            this.dockPanelJaltaro.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelJaltaro.Text = "Electricity Meter Readings";
            this.dockPanelJaltaro.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer4
            // 
            this.controlContainer4.Location = new System.Drawing.Point(0, 0);
            this.controlContainer4.Name = "controlContainer4";
            this.controlContainer4.Size = new System.Drawing.Size(553, 403);
            this.controlContainer4.TabIndex = 0;
            // 
            // dockPanelUniJaltaro
            // 
            this.dockPanelUniJaltaro.Controls.Add(this.controlContainer28);
            this.dockPanelUniJaltaro.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniJaltaro.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniJaltaro.ID = new System.Guid("cd2ca95b-8c9b-4ffc-b98b-0486d47adbd0");
            this.dockPanelUniJaltaro.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniJaltaro.Name = "dockPanelUniJaltaro";
            this.dockPanelUniJaltaro.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniJaltaro.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniJaltaro.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniJaltaro.Text = "Electricity Meter Readings";
            this.dockPanelUniJaltaro.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer28
            // 
            this.controlContainer28.Location = new System.Drawing.Point(0, 0);
            this.controlContainer28.Name = "controlContainer28";
            this.controlContainer28.Size = new System.Drawing.Size(553, 403);
            this.controlContainer28.TabIndex = 0;
            // 
            // dockPanelUniUnbalance
            // 
            this.dockPanelUniUnbalance.Controls.Add(this.controlContainer33);
            this.dockPanelUniUnbalance.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniUnbalance.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniUnbalance.ID = new System.Guid("c384bc97-7df7-4fd4-99af-04bda58b8e57");
            this.dockPanelUniUnbalance.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniUnbalance.Name = "dockPanelUniUnbalance";
            this.dockPanelUniUnbalance.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniUnbalance.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniUnbalance.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniUnbalance.Text = "V-dip";
            this.dockPanelUniUnbalance.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer33
            // 
            this.controlContainer33.Location = new System.Drawing.Point(0, 0);
            this.controlContainer33.Name = "controlContainer33";
            this.controlContainer33.Size = new System.Drawing.Size(553, 403);
            this.controlContainer33.TabIndex = 0;
            // 
            // dockPanelPQWeek
            // 
            this.dockPanelPQWeek.Controls.Add(this.dockPanel7_Container);
            this.dockPanelPQWeek.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPQWeek.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPQWeek.ID = new System.Guid("01143931-d516-4812-802d-012b111fdd70");
            this.dockPanelPQWeek.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPQWeek.Name = "dockPanelPQWeek";
            this.dockPanelPQWeek.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPQWeek.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPQWeek.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPQWeek.Text = "PQ Week";
            this.dockPanelPQWeek.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // dockPanel7_Container
            // 
            this.dockPanel7_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel7_Container.Name = "dockPanel7_Container";
            this.dockPanel7_Container.Size = new System.Drawing.Size(553, 403);
            this.dockPanel7_Container.TabIndex = 0;
            // 
            // dockPanelPQMain
            // 
            this.dockPanelPQMain.Controls.Add(this.controlContainer21);
            this.dockPanelPQMain.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPQMain.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPQMain.FloatVertical = true;
            this.dockPanelPQMain.ID = new System.Guid("5aee7c14-c725-4fbc-800b-c50797691362");
            this.dockPanelPQMain.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPQMain.Name = "dockPanelPQMain";
            this.dockPanelPQMain.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPQMain.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPQMain.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPQMain.Text = "PQ Main";
            this.dockPanelPQMain.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer21
            // 
            this.controlContainer21.Location = new System.Drawing.Point(0, 0);
            this.controlContainer21.Name = "controlContainer21";
            this.controlContainer21.Size = new System.Drawing.Size(553, 403);
            this.controlContainer21.TabIndex = 0;
            // 
            // dockPanelPQEvents
            // 
            this.dockPanelPQEvents.Controls.Add(this.dockPanel4_Container);
            this.dockPanelPQEvents.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPQEvents.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPQEvents.FloatVertical = true;
            this.dockPanelPQEvents.ID = new System.Guid("ff99262b-7461-4042-a839-2fc5071501fd");
            this.dockPanelPQEvents.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPQEvents.Name = "dockPanelPQEvents";
            this.dockPanelPQEvents.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPQEvents.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPQEvents.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPQEvents.Text = "PQ-Voltage Events";
            this.dockPanelPQEvents.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // dockPanel4_Container
            // 
            this.dockPanel4_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel4_Container.Name = "dockPanel4_Container";
            this.dockPanel4_Container.Size = new System.Drawing.Size(553, 403);
            this.dockPanel4_Container.TabIndex = 0;
            // 
            // dockPanelPQHalfWaves
            // 
            this.dockPanelPQHalfWaves.Controls.Add(this.controlContainer7);
            this.dockPanelPQHalfWaves.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPQHalfWaves.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPQHalfWaves.FloatVertical = true;
            this.dockPanelPQHalfWaves.ID = new System.Guid("ed6b9ca1-93bd-44bb-92b7-1445c234548b");
            this.dockPanelPQHalfWaves.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPQHalfWaves.Name = "dockPanelPQHalfWaves";
            this.dockPanelPQHalfWaves.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPQHalfWaves.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPQHalfWaves.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPQHalfWaves.Text = "PQ-Event Trends";
            this.dockPanelPQHalfWaves.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer7
            // 
            this.controlContainer7.Location = new System.Drawing.Point(0, 0);
            this.controlContainer7.Name = "controlContainer7";
            this.controlContainer7.Size = new System.Drawing.Size(553, 403);
            this.controlContainer7.TabIndex = 0;
            // 
            // dockPanelPQWave
            // 
            this.dockPanelPQWave.Controls.Add(this.controlContainer6);
            this.dockPanelPQWave.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPQWave.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPQWave.FloatVertical = true;
            this.dockPanelPQWave.ID = new System.Guid("a33b7686-f56c-4934-b3fb-07d124b7c27e");
            this.dockPanelPQWave.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPQWave.Name = "dockPanelPQWave";
            this.dockPanelPQWave.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPQWave.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPQWave.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPQWave.Text = "PQ-Oscillogram";
            this.dockPanelPQWave.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer6
            // 
            this.controlContainer6.Location = new System.Drawing.Point(0, 0);
            this.controlContainer6.Name = "controlContainer6";
            this.controlContainer6.Size = new System.Drawing.Size(553, 403);
            this.controlContainer6.TabIndex = 0;
            // 
            // dockPanelHDO
            // 
            this.dockPanelHDO.Controls.Add(this.controlContainer24);
            this.dockPanelHDO.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelHDO.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelHDO.ID = new System.Guid("38e464a5-26ac-444c-9952-46b01c3e9298");
            this.dockPanelHDO.Location = new System.Drawing.Point(3, 47);
            this.dockPanelHDO.Name = "dockPanelHDO";
            this.dockPanelHDO.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelHDO.Size = new System.Drawing.Size(553, 403);
            this.dockPanelHDO.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelHDO.Text = "HDO";
            this.dockPanelHDO.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer24
            // 
            this.controlContainer24.Location = new System.Drawing.Point(0, 0);
            this.controlContainer24.Name = "controlContainer24";
            this.controlContainer24.Size = new System.Drawing.Size(553, 403);
            this.controlContainer24.TabIndex = 0;
            // 
            // dockPanelRawWave
            // 
            this.dockPanelRawWave.Controls.Add(this.controlContainer25);
            this.dockPanelRawWave.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelRawWave.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelRawWave.ID = new System.Guid("e4004333-4bab-4a18-ba75-a04476cae278");
            this.dockPanelRawWave.Location = new System.Drawing.Point(3, 47);
            this.dockPanelRawWave.Name = "dockPanelRawWave";
            this.dockPanelRawWave.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelRawWave.Size = new System.Drawing.Size(553, 403);
            this.dockPanelRawWave.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelRawWave.Text = "Raw Wave";
            this.dockPanelRawWave.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer25
            // 
            this.controlContainer25.Location = new System.Drawing.Point(0, 0);
            this.controlContainer25.Name = "controlContainer25";
            this.controlContainer25.Size = new System.Drawing.Size(553, 403);
            this.controlContainer25.TabIndex = 0;
            // 
            // dockPanelUniWave
            // 
            this.dockPanelUniWave.Controls.Add(this.controlContainer29);
            this.dockPanelUniWave.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniWave.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniWave.ID = new System.Guid("3e68e046-0491-4abc-808e-2f04ccd339ed");
            this.dockPanelUniWave.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniWave.Name = "dockPanelUniWave";
            this.dockPanelUniWave.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniWave.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniWave.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniWave.Text = "Oscillogram";
            this.dockPanelUniWave.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer29
            // 
            this.controlContainer29.Location = new System.Drawing.Point(0, 0);
            this.controlContainer29.Name = "controlContainer29";
            this.controlContainer29.Size = new System.Drawing.Size(553, 403);
            this.controlContainer29.TabIndex = 0;
            // 
            // dockPanelUniPQMain
            // 
            this.dockPanelUniPQMain.Controls.Add(this.controlContainer30);
            this.dockPanelUniPQMain.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniPQMain.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniPQMain.ID = new System.Guid("cd8f9bed-d437-476d-a13a-1d29173e6b10");
            this.dockPanelUniPQMain.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniPQMain.Name = "dockPanelUniPQMain";
            this.dockPanelUniPQMain.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniPQMain.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniPQMain.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniPQMain.Text = "PQ Main";
            this.dockPanelUniPQMain.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer30
            // 
            this.controlContainer30.Location = new System.Drawing.Point(0, 0);
            this.controlContainer30.Name = "controlContainer30";
            this.controlContainer30.Size = new System.Drawing.Size(553, 403);
            this.controlContainer30.TabIndex = 0;
            // 
            // dockPanelUniPQEvent
            // 
            this.dockPanelUniPQEvent.Controls.Add(this.controlContainer31);
            this.dockPanelUniPQEvent.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniPQEvent.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniPQEvent.ID = new System.Guid("cf3d625b-1ff9-4939-9dc7-a77e98248a5f");
            this.dockPanelUniPQEvent.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniPQEvent.Name = "dockPanelUniPQEvent";
            this.dockPanelUniPQEvent.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniPQEvent.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniPQEvent.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniPQEvent.Text = "PQ-Voltage Events";
            this.dockPanelUniPQEvent.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer31
            // 
            this.controlContainer31.Location = new System.Drawing.Point(0, 0);
            this.controlContainer31.Name = "controlContainer31";
            this.controlContainer31.Size = new System.Drawing.Size(553, 403);
            this.controlContainer31.TabIndex = 0;
            // 
            // dockPanelUniTrend
            // 
            this.dockPanelUniTrend.Controls.Add(this.controlContainer35);
            this.dockPanelUniTrend.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniTrend.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniTrend.ID = new System.Guid("79c07cd4-8323-407b-a8ef-af836699f6f6");
            this.dockPanelUniTrend.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniTrend.Name = "dockPanelUniTrend";
            this.dockPanelUniTrend.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniTrend.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniTrend.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniTrend.Text = "Trend";
            this.dockPanelUniTrend.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer35
            // 
            this.controlContainer35.Location = new System.Drawing.Point(0, 0);
            this.controlContainer35.Name = "controlContainer35";
            this.controlContainer35.Size = new System.Drawing.Size(553, 403);
            this.controlContainer35.TabIndex = 0;
            // 
            // dockPanelUni
            // 
            this.dockPanelUni.Controls.Add(this.controlContainer23);
            this.dockPanelUni.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUni.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUni.ID = new System.Guid("fb3ee0d1-e914-4cad-bdad-849e026dd50a");
            this.dockPanelUni.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUni.Name = "dockPanelUni";
            this.dockPanelUni.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUni.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUni.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUni.Text = "Main";
            this.dockPanelUni.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer23
            // 
            this.controlContainer23.Location = new System.Drawing.Point(0, 0);
            this.controlContainer23.Name = "controlContainer23";
            this.controlContainer23.Size = new System.Drawing.Size(553, 403);
            this.controlContainer23.TabIndex = 0;
            // 
            // dockPanelMain
            // 
            this.dockPanelMain.Controls.Add(this.controlContainer17);
            this.dockPanelMain.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelMain.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelMain.FloatVertical = true;
            this.dockPanelMain.ID = new System.Guid("a36a1d0c-a691-4031-985a-84d933993342");
            this.dockPanelMain.Location = new System.Drawing.Point(3, 47);
            this.dockPanelMain.Name = "dockPanelMain";
            this.dockPanelMain.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelMain.SavedIndex = 1;
            this.dockPanelMain.Size = new System.Drawing.Size(553, 403);
            this.dockPanelMain.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelMain.Text = "Main";
            this.dockPanelMain.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer17
            // 
            this.controlContainer17.Location = new System.Drawing.Point(0, 0);
            this.controlContainer17.Name = "controlContainer17";
            this.controlContainer17.Size = new System.Drawing.Size(553, 403);
            this.controlContainer17.TabIndex = 0;
            // 
            // dockPanelLog
            // 
            this.dockPanelLog.Controls.Add(this.controlContainer19);
            this.dockPanelLog.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelLog.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelLog.ID = new System.Guid("7c7860da-b8d6-45af-9699-8570f663afa2");
            this.dockPanelLog.Location = new System.Drawing.Point(3, 47);
            this.dockPanelLog.Name = "dockPanelLog";
            this.dockPanelLog.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelLog.Size = new System.Drawing.Size(553, 403);
            this.dockPanelLog.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelLog.Text = "Log";
            this.dockPanelLog.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer19
            // 
            this.controlContainer19.Location = new System.Drawing.Point(0, 0);
            this.controlContainer19.Name = "controlContainer19";
            this.controlContainer19.Size = new System.Drawing.Size(553, 403);
            this.controlContainer19.TabIndex = 0;
            // 
            // dockPanelProfil
            // 
            this.dockPanelProfil.Controls.Add(this.controlContainer20);
            this.dockPanelProfil.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelProfil.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelProfil.ID = new System.Guid("59c4cdf2-bd6d-4596-ae8f-732acd94d84a");
            this.dockPanelProfil.Location = new System.Drawing.Point(3, 47);
            this.dockPanelProfil.Name = "dockPanelProfil";
            this.dockPanelProfil.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelProfil.Size = new System.Drawing.Size(553, 403);
            this.dockPanelProfil.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelProfil.Text = "Profile";
            this.dockPanelProfil.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer20
            // 
            this.controlContainer20.Location = new System.Drawing.Point(0, 0);
            this.controlContainer20.Name = "controlContainer20";
            this.controlContainer20.Size = new System.Drawing.Size(553, 403);
            this.controlContainer20.TabIndex = 0;
            // 
            // dockPanelNovar
            // 
            this.dockPanelNovar.Controls.Add(this.controlContainer10);
            this.dockPanelNovar.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelNovar.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelNovar.ID = new System.Guid("22837cc5-7fed-4b78-a0f2-8bc50f59da59");
            this.dockPanelNovar.Location = new System.Drawing.Point(3, 47);
            this.dockPanelNovar.Name = "dockPanelNovar";
            this.dockPanelNovar.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelNovar.Size = new System.Drawing.Size(553, 403);
            this.dockPanelNovar.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelNovar.Text = "Novar";
            this.dockPanelNovar.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer10
            // 
            this.controlContainer10.Location = new System.Drawing.Point(0, 0);
            this.controlContainer10.Name = "controlContainer10";
            this.controlContainer10.Size = new System.Drawing.Size(553, 403);
            this.controlContainer10.TabIndex = 0;
            // 
            // dockPanelSML
            // 
            this.dockPanelSML.Controls.Add(this.controlContainer9);
            this.dockPanelSML.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelSML.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelSML.ID = new System.Guid("df0183b5-e0ce-470a-ad82-1845567c7b38");
            this.dockPanelSML.Location = new System.Drawing.Point(3, 47);
            this.dockPanelSML.Name = "dockPanelSML";
            this.dockPanelSML.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelSML.Size = new System.Drawing.Size(553, 403);
            this.dockPanelSML.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelSML.Text = "SML";
            this.dockPanelSML.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer9
            // 
            this.controlContainer9.Location = new System.Drawing.Point(0, 0);
            this.controlContainer9.Name = "controlContainer9";
            this.controlContainer9.Size = new System.Drawing.Size(553, 403);
            this.controlContainer9.TabIndex = 0;
            // 
            // dockPanelSMZMProflie
            // 
            this.dockPanelSMZMProflie.Controls.Add(this.controlContainer16);
            this.dockPanelSMZMProflie.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelSMZMProflie.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelSMZMProflie.ID = new System.Guid("ef17b410-8236-410a-8d49-6a991028ae1d");
            this.dockPanelSMZMProflie.Location = new System.Drawing.Point(3, 47);
            this.dockPanelSMZMProflie.Name = "dockPanelSMZMProflie";
            this.dockPanelSMZMProflie.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelSMZMProflie.Size = new System.Drawing.Size(553, 403);
            this.dockPanelSMZMProflie.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelSMZMProflie.Text = "SMZ Profile";
            this.dockPanelSMZMProflie.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer16
            // 
            this.controlContainer16.Location = new System.Drawing.Point(0, 0);
            this.controlContainer16.Name = "controlContainer16";
            this.controlContainer16.Size = new System.Drawing.Size(553, 403);
            this.controlContainer16.TabIndex = 0;
            // 
            // dockPanelSMZMain
            // 
            this.dockPanelSMZMain.Controls.Add(this.dockPanel5_Container);
            this.dockPanelSMZMain.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelSMZMain.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelSMZMain.ID = new System.Guid("1bf4bde3-8b5b-4196-b010-3b1e368e57c5");
            this.dockPanelSMZMain.Location = new System.Drawing.Point(3, 47);
            this.dockPanelSMZMain.Name = "dockPanelSMZMain";
            this.dockPanelSMZMain.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelSMZMain.Size = new System.Drawing.Size(553, 403);
            this.dockPanelSMZMain.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelSMZMain.Text = "SMZ Main";
            this.dockPanelSMZMain.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // dockPanel5_Container
            // 
            this.dockPanel5_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel5_Container.Name = "dockPanel5_Container";
            this.dockPanel5_Container.Size = new System.Drawing.Size(553, 403);
            this.dockPanel5_Container.TabIndex = 0;
            // 
            // dockPanelSMZJaltaro
            // 
            this.dockPanelSMZJaltaro.Controls.Add(this.controlContainer11);
            this.dockPanelSMZJaltaro.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelSMZJaltaro.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelSMZJaltaro.ID = new System.Guid("cf67b967-4d4e-48b8-9054-29ec488ef750");
            this.dockPanelSMZJaltaro.Location = new System.Drawing.Point(3, 47);
            this.dockPanelSMZJaltaro.Name = "dockPanelSMZJaltaro";
            this.dockPanelSMZJaltaro.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelSMZJaltaro.Size = new System.Drawing.Size(553, 403);
            this.dockPanelSMZJaltaro.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelSMZJaltaro.Text = "Electricity meter";
            this.dockPanelSMZJaltaro.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer11
            // 
            this.controlContainer11.Location = new System.Drawing.Point(0, 0);
            this.controlContainer11.Name = "controlContainer11";
            this.controlContainer11.Size = new System.Drawing.Size(553, 403);
            this.controlContainer11.TabIndex = 0;
            // 
            // dockPanelPA33
            // 
            this.dockPanelPA33.Controls.Add(this.controlContainer13);
            this.dockPanelPA33.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPA33.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelPA33.ID = new System.Guid("c1c74a52-0204-472b-930e-a036971deda3");
            this.dockPanelPA33.Location = new System.Drawing.Point(3, 47);
            this.dockPanelPA33.Name = "dockPanelPA33";
            this.dockPanelPA33.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelPA33.Size = new System.Drawing.Size(553, 403);
            this.dockPanelPA33.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelPA33.Text = "Main";
            this.dockPanelPA33.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer13
            // 
            this.controlContainer13.Location = new System.Drawing.Point(0, 0);
            this.controlContainer13.Name = "controlContainer13";
            this.controlContainer13.Size = new System.Drawing.Size(553, 403);
            this.controlContainer13.TabIndex = 0;
            // 
            // dockPanelNRC
            // 
            this.dockPanelNRC.Controls.Add(this.controlContainer14);
            this.dockPanelNRC.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelNRC.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelNRC.ID = new System.Guid("b6c3d34a-8731-4743-94e7-2b4c5c44f545");
            this.dockPanelNRC.Location = new System.Drawing.Point(3, 47);
            this.dockPanelNRC.Name = "dockPanelNRC";
            this.dockPanelNRC.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelNRC.Size = new System.Drawing.Size(553, 403);
            this.dockPanelNRC.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelNRC.Text = "Main";
            this.dockPanelNRC.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer14
            // 
            this.controlContainer14.Location = new System.Drawing.Point(0, 0);
            this.controlContainer14.Name = "controlContainer14";
            this.controlContainer14.Size = new System.Drawing.Size(553, 403);
            this.controlContainer14.TabIndex = 0;
            // 
            // dockPanelSMD
            // 
            this.dockPanelSMD.Controls.Add(this.controlContainer15);
            this.dockPanelSMD.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelSMD.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelSMD.ID = new System.Guid("c090291b-53fb-4917-9485-0b69cbd45697");
            this.dockPanelSMD.Location = new System.Drawing.Point(3, 47);
            this.dockPanelSMD.Name = "dockPanelSMD";
            this.dockPanelSMD.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelSMD.Size = new System.Drawing.Size(553, 403);
            this.dockPanelSMD.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelSMD.Text = "Main";
            this.dockPanelSMD.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer15
            // 
            this.controlContainer15.Location = new System.Drawing.Point(0, 0);
            this.controlContainer15.Name = "controlContainer15";
            this.controlContainer15.Size = new System.Drawing.Size(553, 403);
            this.controlContainer15.TabIndex = 0;
            // 
            // dockPanelUniLog
            // 
            this.dockPanelUniLog.Controls.Add(this.controlContainer27);
            this.dockPanelUniLog.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniLog.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniLog.ID = new System.Guid("47c88d99-25c0-4b78-930e-75fd9b342c98");
            this.dockPanelUniLog.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniLog.Name = "dockPanelUniLog";
            this.dockPanelUniLog.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniLog.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniLog.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniLog.Text = "Log";
            this.dockPanelUniLog.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer27
            // 
            this.controlContainer27.Location = new System.Drawing.Point(0, 0);
            this.controlContainer27.Name = "controlContainer27";
            this.controlContainer27.Size = new System.Drawing.Size(553, 403);
            this.controlContainer27.TabIndex = 0;
            // 
            // dockPanelUniHistogram
            // 
            this.dockPanelUniHistogram.Controls.Add(this.controlContainer26);
            this.dockPanelUniHistogram.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniHistogram.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniHistogram.ID = new System.Guid("e3439551-bb87-4b06-981d-479525170e25");
            this.dockPanelUniHistogram.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniHistogram.Name = "dockPanelUniHistogram";
            this.dockPanelUniHistogram.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniHistogram.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniHistogram.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniHistogram.Text = "Histogram";
            this.dockPanelUniHistogram.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer26
            // 
            this.controlContainer26.Location = new System.Drawing.Point(0, 0);
            this.controlContainer26.Name = "controlContainer26";
            this.controlContainer26.Size = new System.Drawing.Size(553, 403);
            this.controlContainer26.TabIndex = 0;
            // 
            // dockPanelUniElog
            // 
            this.dockPanelUniElog.Controls.Add(this.controlContainer34);
            this.dockPanelUniElog.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniElog.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniElog.ID = new System.Guid("dbd01ee5-f19f-484c-950a-159a75bdc28d");
            this.dockPanelUniElog.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniElog.Name = "dockPanelUniElog";
            this.dockPanelUniElog.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniElog.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniElog.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniElog.Text = "Event Log";
            this.dockPanelUniElog.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer34
            // 
            this.controlContainer34.Location = new System.Drawing.Point(0, 0);
            this.controlContainer34.Name = "controlContainer34";
            this.controlContainer34.Size = new System.Drawing.Size(553, 403);
            this.controlContainer34.TabIndex = 0;
            // 
            // dockPanelUniSprofile
            // 
            this.dockPanelUniSprofile.Controls.Add(this.controlContainer36);
            this.dockPanelUniSprofile.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniSprofile.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniSprofile.ID = new System.Guid("2df4c79f-f5f4-4402-abe5-62702800cc67");
            this.dockPanelUniSprofile.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniSprofile.Name = "dockPanelUniSprofile";
            this.dockPanelUniSprofile.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniSprofile.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniSprofile.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniSprofile.Text = "S Profile";
            this.dockPanelUniSprofile.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer36
            // 
            this.controlContainer36.Location = new System.Drawing.Point(0, 0);
            this.controlContainer36.Name = "controlContainer36";
            this.controlContainer36.Size = new System.Drawing.Size(553, 403);
            this.controlContainer36.TabIndex = 0;
            // 
            // dockPanelUniMprofile
            // 
            this.dockPanelUniMprofile.Controls.Add(this.dockPanel3_Container);
            this.dockPanelUniMprofile.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniMprofile.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniMprofile.ID = new System.Guid("ead59de7-55f1-432e-a862-aed93aab9f2b");
            this.dockPanelUniMprofile.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniMprofile.Name = "dockPanelUniMprofile";
            this.dockPanelUniMprofile.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniMprofile.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniMprofile.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniMprofile.Text = "M Profile";
            this.dockPanelUniMprofile.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(553, 403);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // dockPanelUniMaxMin
            // 
            this.dockPanelUniMaxMin.Controls.Add(this.controlContainer37);
            this.dockPanelUniMaxMin.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelUniMaxMin.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelUniMaxMin.ID = new System.Guid("ebd310e4-6a10-4d97-8624-de887de481c0");
            this.dockPanelUniMaxMin.Location = new System.Drawing.Point(3, 47);
            this.dockPanelUniMaxMin.Name = "dockPanelUniMaxMin";
            this.dockPanelUniMaxMin.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelUniMaxMin.Size = new System.Drawing.Size(553, 403);
            this.dockPanelUniMaxMin.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelUniMaxMin.Text = "Max/Min";
            this.dockPanelUniMaxMin.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer37
            // 
            this.controlContainer37.Location = new System.Drawing.Point(0, 0);
            this.controlContainer37.Name = "controlContainer37";
            this.controlContainer37.Size = new System.Drawing.Size(553, 403);
            this.controlContainer37.TabIndex = 0;
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this.xtraUserControlMain;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.dockManager1.SerializationOptions.RestoreDockPanelsText = false;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager1.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager1_ClosedPanel);
            // 
            // xtraUserControlMain
            // 
            this.xtraUserControlMain.Controls.Add(this.panelContainer1);
            this.xtraUserControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraUserControlMain.Location = new System.Drawing.Point(0, 49);
            this.xtraUserControlMain.Name = "xtraUserControlMain";
            this.xtraUserControlMain.Size = new System.Drawing.Size(784, 453);
            this.xtraUserControlMain.TabIndex = 7;
            // 
            // panelContainer1
            // 
            this.panelContainer1.ChildPanelOrientation = DevExpress.XtraBars.Docking.LayoutOrientation.Horizontal;
            this.panelContainer1.Controls.Add(this.panelContainer2);
            this.panelContainer1.Controls.Add(this.panelContainer6);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer1.FloatSize = new System.Drawing.Size(200, 551);
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("b809b50a-8737-4b1e-a8ff-81ced82dc6b0");
            this.panelContainer1.Location = new System.Drawing.Point(0, 0);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(987, 200);
            this.panelContainer1.Size = new System.Drawing.Size(784, 453);
            this.panelContainer1.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.panelContainer1.Text = "panelContainer1";
            // 
            // panelContainer2
            // 
            this.panelContainer2.ActiveChild = this.dockPanelGroupTree;
            this.panelContainer2.Controls.Add(this.dockPanelGroupTree);
            this.panelContainer2.Controls.Add(this.dockPanelTree);
            this.panelContainer2.Controls.Add(this.dockPanelCursorValue);
            this.panelContainer2.Controls.Add(this.dockPanelCursorGraph);
            this.panelContainer2.Controls.Add(this.dockPanelCursorsStats);
            this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer2.FloatSize = new System.Drawing.Size(200, 551);
            this.panelContainer2.FloatVertical = true;
            this.panelContainer2.ID = new System.Guid("6cd9545e-fa3c-4599-8a65-b68e28748048");
            this.panelContainer2.Location = new System.Drawing.Point(0, 0);
            this.panelContainer2.Name = "panelContainer2";
            this.panelContainer2.OriginalSize = new System.Drawing.Size(225, 468);
            this.panelContainer2.Size = new System.Drawing.Size(225, 453);
            this.panelContainer2.Tabbed = true;
            this.panelContainer2.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.panelContainer2.Text = "panelContainer2";
            // 
            // dockPanelGroupTree
            // 
            this.dockPanelGroupTree.Controls.Add(this.controlContainer18);
            this.dockPanelGroupTree.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelGroupTree.ID = new System.Guid("6866975d-1302-4db8-a92a-dc86f7c62ca2");
            this.dockPanelGroupTree.Location = new System.Drawing.Point(3, 47);
            this.dockPanelGroupTree.Name = "dockPanelGroupTree";
            this.dockPanelGroupTree.OriginalSize = new System.Drawing.Size(218, 412);
            this.dockPanelGroupTree.Size = new System.Drawing.Size(218, 403);
            this.dockPanelGroupTree.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelGroupTree.Text = "Groups";
            this.dockPanelGroupTree.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer18
            // 
            this.controlContainer18.Location = new System.Drawing.Point(0, 0);
            this.controlContainer18.Name = "controlContainer18";
            this.controlContainer18.Size = new System.Drawing.Size(218, 403);
            this.controlContainer18.TabIndex = 0;
            // 
            // dockPanelTree
            // 
            this.dockPanelTree.Controls.Add(this.controlContainer3);
            this.dockPanelTree.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelTree.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelTree.FloatVertical = true;
            this.dockPanelTree.ID = new System.Guid("622b8493-61af-47af-8144-d3ff2783050e");
            this.dockPanelTree.Location = new System.Drawing.Point(3, 47);
            this.dockPanelTree.Name = "dockPanelTree";
            this.dockPanelTree.OriginalSize = new System.Drawing.Size(218, 412);
            this.dockPanelTree.Size = new System.Drawing.Size(218, 403);
            this.dockPanelTree.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelTree.Text = "Object List";
            this.dockPanelTree.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer3
            // 
            this.controlContainer3.Location = new System.Drawing.Point(0, 0);
            this.controlContainer3.Name = "controlContainer3";
            this.controlContainer3.Size = new System.Drawing.Size(218, 403);
            this.controlContainer3.TabIndex = 0;
            // 
            // dockPanelCursorValue
            // 
            this.dockPanelCursorValue.Controls.Add(this.controlContainer8);
            this.dockPanelCursorValue.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelCursorValue.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelCursorValue.ID = new System.Guid("83f40999-107e-49d0-a409-5e87cd56866a");
            this.dockPanelCursorValue.Location = new System.Drawing.Point(3, 47);
            this.dockPanelCursorValue.Name = "dockPanelCursorValue";
            this.dockPanelCursorValue.OriginalSize = new System.Drawing.Size(218, 412);
            this.dockPanelCursorValue.Size = new System.Drawing.Size(218, 403);
            this.dockPanelCursorValue.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelCursorValue.TabText = "Cursor Values";
            this.dockPanelCursorValue.Text = "Cursor Values";
            this.dockPanelCursorValue.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer8
            // 
            this.controlContainer8.Location = new System.Drawing.Point(0, 0);
            this.controlContainer8.Name = "controlContainer8";
            this.controlContainer8.Size = new System.Drawing.Size(218, 403);
            this.controlContainer8.TabIndex = 0;
            // 
            // dockPanelCursorGraph
            // 
            this.dockPanelCursorGraph.Controls.Add(this.controlContainer12);
            this.dockPanelCursorGraph.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelCursorGraph.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelCursorGraph.ID = new System.Guid("5fa8fcec-56a9-4765-b098-cae3bbf02c00");
            this.dockPanelCursorGraph.Location = new System.Drawing.Point(3, 47);
            this.dockPanelCursorGraph.Name = "dockPanelCursorGraph";
            this.dockPanelCursorGraph.OriginalSize = new System.Drawing.Size(218, 412);
            this.dockPanelCursorGraph.Size = new System.Drawing.Size(218, 403);
            this.dockPanelCursorGraph.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelCursorGraph.TabText = "Cursor Graphs";
            this.dockPanelCursorGraph.Text = "Cursor Graphs";
            this.dockPanelCursorGraph.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer12
            // 
            this.controlContainer12.Location = new System.Drawing.Point(0, 0);
            this.controlContainer12.Name = "controlContainer12";
            this.controlContainer12.Size = new System.Drawing.Size(218, 403);
            this.controlContainer12.TabIndex = 0;
            // 
            // dockPanelCursorsStats
            // 
            this.dockPanelCursorsStats.Controls.Add(this.dockPanel1_Container);
            this.dockPanelCursorsStats.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelCursorsStats.FloatVertical = true;
            this.dockPanelCursorsStats.ID = new System.Guid("65346123-7526-4b52-90d3-ac13dd7d201e");
            this.dockPanelCursorsStats.Location = new System.Drawing.Point(3, 47);
            this.dockPanelCursorsStats.Name = "dockPanelCursorsStats";
            this.dockPanelCursorsStats.OriginalSize = new System.Drawing.Size(218, 412);
            this.dockPanelCursorsStats.Size = new System.Drawing.Size(218, 403);
            this.dockPanelCursorsStats.TabText = "Cursors Stats";
            this.dockPanelCursorsStats.Text = "Cursors Stats";
            this.dockPanelCursorsStats.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(218, 403);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // panelContainer6
            // 
            this.panelContainer6.ActiveChild = this.dockPanelDashboard;
            this.panelContainer6.Controls.Add(this.dockPanelDashboard);
            this.panelContainer6.Controls.Add(this.dockPanelMain);
            this.panelContainer6.Controls.Add(this.dockPanelLog);
            this.panelContainer6.Controls.Add(this.dockPanelProfil);
            this.panelContainer6.Controls.Add(this.dockPanelNovar);
            this.panelContainer6.Controls.Add(this.dockPanelSML);
            this.panelContainer6.Controls.Add(this.dockPanelSMZMProflie);
            this.panelContainer6.Controls.Add(this.dockPanelSMZMain);
            this.panelContainer6.Controls.Add(this.dockPanelSMZJaltaro);
            this.panelContainer6.Controls.Add(this.dockPanelPA33);
            this.panelContainer6.Controls.Add(this.dockPanelNRC);
            this.panelContainer6.Controls.Add(this.dockPanelSMD);
            this.panelContainer6.Controls.Add(this.dockPanelUni);
            this.panelContainer6.Controls.Add(this.dockPanelUniLog);
            this.panelContainer6.Controls.Add(this.dockPanelUniHistogram);
            this.panelContainer6.Controls.Add(this.dockPanelUniElog);
            this.panelContainer6.Controls.Add(this.dockPanelUniSprofile);
            this.panelContainer6.Controls.Add(this.dockPanelUniMprofile);
            this.panelContainer6.Controls.Add(this.dockPanelUniMaxMin);
            this.panelContainer6.Controls.Add(this.dockPanelJaltaro);
            this.panelContainer6.Controls.Add(this.dockPanelPmax);
            this.panelContainer6.Controls.Add(this.dockPanelUniJaltaro);
            this.panelContainer6.Controls.Add(this.dockPanelPQWeek);
            this.panelContainer6.Controls.Add(this.dockPanelPQMain);
            this.panelContainer6.Controls.Add(this.dockPanelPQEvents);
            this.panelContainer6.Controls.Add(this.dockPanelPQHalfWaves);
            this.panelContainer6.Controls.Add(this.dockPanelPQWave);
            this.panelContainer6.Controls.Add(this.dockPanelHDO);
            this.panelContainer6.Controls.Add(this.dockPanelRawWave);
            this.panelContainer6.Controls.Add(this.dockPanelUniWave);
            this.panelContainer6.Controls.Add(this.dockPanelUniPQMain);
            this.panelContainer6.Controls.Add(this.dockPanelUniPQEvent);
            this.panelContainer6.Controls.Add(this.dockPanelUniUnbalance);
            this.panelContainer6.Controls.Add(this.dockPanelUniTrend);
            this.panelContainer6.Controls.Add(this.dockPanelLog4Net);
            this.panelContainer6.Controls.Add(this.dockPanelTickets);
            this.panelContainer6.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer6.FloatSize = new System.Drawing.Size(200, 551);
            this.panelContainer6.ID = new System.Guid("a4df7352-c416-477f-9aca-c28a80624abc");
            this.panelContainer6.Location = new System.Drawing.Point(225, 0);
            this.panelContainer6.Name = "panelContainer6";
            this.panelContainer6.OriginalSize = new System.Drawing.Size(559, 468);
            this.panelContainer6.Size = new System.Drawing.Size(559, 453);
            this.panelContainer6.Tabbed = true;
            this.panelContainer6.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.panelContainer6.Text = "panelContainer6";
            // 
            // dockPanelDashboard
            // 
            this.dockPanelDashboard.Controls.Add(this.controlContainer32);
            this.dockPanelDashboard.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelDashboard.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelDashboard.FloatVertical = true;
            this.dockPanelDashboard.ID = new System.Guid("9ad0040f-e2f5-4b5c-8417-cbf6c024a461");
            this.dockPanelDashboard.Location = new System.Drawing.Point(3, 47);
            this.dockPanelDashboard.Name = "dockPanelDashboard";
            this.dockPanelDashboard.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelDashboard.Size = new System.Drawing.Size(553, 403);
            this.dockPanelDashboard.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelDashboard.Text = "Dashboard";
            // 
            // controlContainer32
            // 
            this.controlContainer32.Controls.Add(this.panelDashboard);
            this.controlContainer32.Location = new System.Drawing.Point(0, 0);
            this.controlContainer32.Name = "controlContainer32";
            this.controlContainer32.Size = new System.Drawing.Size(553, 403);
            this.controlContainer32.TabIndex = 0;
            // 
            // panelDashboard
            // 
            this.panelDashboard.AutoScroll = true;
            this.panelDashboard.AutoScrollMargin = new System.Drawing.Size(0, 3);
            this.panelDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboard.Location = new System.Drawing.Point(0, 0);
            this.panelDashboard.Name = "panelDashboard";
            this.panelDashboard.Size = new System.Drawing.Size(553, 403);
            this.panelDashboard.TabIndex = 0;
            // 
            // dockPanelLog4Net
            // 
            this.dockPanelLog4Net.Controls.Add(this.controlContainer22);
            this.dockPanelLog4Net.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelLog4Net.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelLog4Net.ID = new System.Guid("42e319f1-03d2-4480-9b02-735a259d3397");
            this.dockPanelLog4Net.Location = new System.Drawing.Point(3, 47);
            this.dockPanelLog4Net.Name = "dockPanelLog4Net";
            this.dockPanelLog4Net.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelLog4Net.Size = new System.Drawing.Size(553, 403);
            this.dockPanelLog4Net.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelLog4Net.Text = "Log Console";
            this.dockPanelLog4Net.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer22
            // 
            this.controlContainer22.Location = new System.Drawing.Point(0, 0);
            this.controlContainer22.Name = "controlContainer22";
            this.controlContainer22.Size = new System.Drawing.Size(553, 403);
            this.controlContainer22.TabIndex = 0;
            // 
            // dockPanelTickets
            // 
            this.dockPanelTickets.Controls.Add(this.controlContainer1);
            this.dockPanelTickets.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelTickets.FloatSize = new System.Drawing.Size(200, 551);
            this.dockPanelTickets.ID = new System.Guid("5209ad8d-024d-4002-b8e8-b97d77886126");
            this.dockPanelTickets.Location = new System.Drawing.Point(3, 47);
            this.dockPanelTickets.Name = "dockPanelTickets";
            this.dockPanelTickets.OriginalSize = new System.Drawing.Size(553, 412);
            this.dockPanelTickets.Size = new System.Drawing.Size(553, 403);
            this.dockPanelTickets.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            this.dockPanelTickets.Text = "Comments";
            this.dockPanelTickets.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelMain_VisibilityChanged);
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.panelComments1);
            this.controlContainer1.Location = new System.Drawing.Point(0, 0);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(553, 403);
            this.controlContainer1.TabIndex = 0;
            // 
            // panelComments1
            // 
            this.panelComments1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelComments1.Location = new System.Drawing.Point(0, 0);
            this.panelComments1.Name = "panelComments1";
            this.panelComments1.Size = new System.Drawing.Size(553, 403);
            this.panelComments1.TabIndex = 12;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "iMaginary";
            // 
            // timerGCCollect
            // 
            this.timerGCCollect.Enabled = true;
            this.timerGCCollect.Interval = 30000;
            this.timerGCCollect.Tick += new System.EventHandler(this.timerGCCollect_Tick);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Recent Opened:";
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "Recent Opened:";
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // CMFile
            // 
            this.CMFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.openInNewAppInstanceToolStripMenuItem,
            this.importToolStripMenuItem});
            this.CMFile.Name = "CMFile";
            this.CMFile.Size = new System.Drawing.Size(187, 70);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openInNewAppInstanceToolStripMenuItem
            // 
            this.openInNewAppInstanceToolStripMenuItem.Name = "openInNewAppInstanceToolStripMenuItem";
            this.openInNewAppInstanceToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.openInNewAppInstanceToolStripMenuItem.Text = "Open in new window";
            this.openInNewAppInstanceToolStripMenuItem.Click += new System.EventHandler(this.openInNewAppInstanceToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Location = new System.Drawing.Point(551, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Visible = false;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Show DEBUG Info";
            this.barButtonItem5.Id = 256;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick_1);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 531);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.xtraUserControlMain);
            this.Controls.Add(this.popupContainerInterval);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ENVIS";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResizeBegin += new System.EventHandler(this.MainForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.MainForm_PreviewKeyDown);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPopupInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerInterval)).EndInit();
            this.popupContainerInterval.ResumeLayout(false);
            this.dockPanelPmax.ResumeLayout(false);
            this.dockPanelJaltaro.ResumeLayout(false);
            this.dockPanelUniJaltaro.ResumeLayout(false);
            this.dockPanelUniUnbalance.ResumeLayout(false);
            this.dockPanelPQWeek.ResumeLayout(false);
            this.dockPanelPQMain.ResumeLayout(false);
            this.dockPanelPQEvents.ResumeLayout(false);
            this.dockPanelPQHalfWaves.ResumeLayout(false);
            this.dockPanelPQWave.ResumeLayout(false);
            this.dockPanelHDO.ResumeLayout(false);
            this.dockPanelRawWave.ResumeLayout(false);
            this.dockPanelUniWave.ResumeLayout(false);
            this.dockPanelUniPQMain.ResumeLayout(false);
            this.dockPanelUniPQEvent.ResumeLayout(false);
            this.dockPanelUniTrend.ResumeLayout(false);
            this.dockPanelUni.ResumeLayout(false);
            this.dockPanelMain.ResumeLayout(false);
            this.dockPanelLog.ResumeLayout(false);
            this.dockPanelProfil.ResumeLayout(false);
            this.dockPanelNovar.ResumeLayout(false);
            this.dockPanelSML.ResumeLayout(false);
            this.dockPanelSMZMProflie.ResumeLayout(false);
            this.dockPanelSMZMain.ResumeLayout(false);
            this.dockPanelSMZJaltaro.ResumeLayout(false);
            this.dockPanelPA33.ResumeLayout(false);
            this.dockPanelNRC.ResumeLayout(false);
            this.dockPanelSMD.ResumeLayout(false);
            this.dockPanelUniLog.ResumeLayout(false);
            this.dockPanelUniHistogram.ResumeLayout(false);
            this.dockPanelUniElog.ResumeLayout(false);
            this.dockPanelUniSprofile.ResumeLayout(false);
            this.dockPanelUniMprofile.ResumeLayout(false);
            this.dockPanelUniMaxMin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.xtraUserControlMain.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.panelContainer2.ResumeLayout(false);
            this.dockPanelGroupTree.ResumeLayout(false);
            this.dockPanelTree.ResumeLayout(false);
            this.dockPanelCursorValue.ResumeLayout(false);
            this.dockPanelCursorGraph.ResumeLayout(false);
            this.dockPanelCursorsStats.ResumeLayout(false);
            this.panelContainer6.ResumeLayout(false);
            this.dockPanelDashboard.ResumeLayout(false);
            this.controlContainer32.ResumeLayout(false);
            this.dockPanelLog4Net.ResumeLayout(false);
            this.dockPanelTickets.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.CMFile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
