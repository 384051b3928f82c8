/*
 * Holds the state of the main Windows Forms window in fields only, with no methods or properties.
 * It keeps references to dockable content panels, the DevExpress bar and dock managers with their
 * menu and toolbar items, two background workers, a timer, a WMI event watcher, and assorted flags
 * and counters. Most fields have no initializer, so they stay null, false or zero until something
 * assigns them. The exceptions are RecentFiles, ReportMode, panelLog4Net, IsClosing and selRecsID.
 * Many panel fields are public, so code outside the form can reach them directly.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.Xpo;
using DevExpress.XtraEditors;

using QUADETOR;
using QUADETOR.GUILib;
using Microsoft.Web.WebView2.WinForms;
using ENVIS.Facade;

namespace ENVIS.App
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        public MainFormIOP miop;
        /// <summary>
        /// Null until assigned, so code that indexes it must check for null and for length first.
        /// </summary>
        private string[] parameters;
        /// <summary>
        /// This stream is a field, so it is not disposed by a using block. It stays open until some
        /// code disposes it.
        /// </summary>
        private Stream panelStream;
        /// <summary>
        /// DoWork handlers of a BackgroundWorker run on a thread-pool thread, so they must not
        /// touch controls directly. ProgressChanged and RunWorkerCompleted come back on the UI
        /// thread only when RunWorkerAsync was called from that thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwMain;

        /// <summary>
        /// This field has no access modifier, so C# makes it private. SourceText and DSName next to
        /// it are public.
        /// </summary>
        string DefaultText;
        public string SourceText;
        public string DSName;
        /// <summary>
        /// Null until assigned. The array length is fixed when it is created, so adding a button
        /// means creating a new array.
        /// </summary>
        BarButtonItem[] Buttons;
        /// <summary>
        /// Created together with each form instance, so every MainForm has its own RecentFiles
        /// object. It is built from null and the string "RecentFiles" before any constructor body
        /// runs.
        /// </summary>
        public ENVIS.Model.RecentFiles RecentFiles = new ENVIS.Model.RecentFiles(null, "RecentFiles");
        /// <summary>
        /// Starts false for every new form. Only an explicit assignment turns it on.
        /// </summary>
        public bool ReportMode = false;
        string ReportParam;
        int panelLayoutId;
        public PanelExportMain panelExport;

        /// <summary>
        /// Static, so all MainForm instances in the process share this value. Assigning it from one
        /// window changes it for every other window.
        /// </summary>
        public static ENVISSetup setup;
        /// <summary>
        /// Also static and shared across windows, like setup. Replacing it affects every open form
        /// at once.
        /// </summary>
        public static ENVIS.Facade.IDataSource dataSource;
        /// <summary>
        /// Private and false until set. It is not visible outside the form.
        /// </summary>
        private bool _IsActivated;

        #region Panels

        public UI_panels.PanelArchivElektromeru panelArcJaltaro;
        public UI_panels.PanelPQEvents panelPQEvents;
        public UI_panels.PanelLOG panelLog;
        /// <summary>
        /// panelMProfile and panelSProfile share the PanelProfily type, so a type check cannot tell
        /// them apart.
        /// </summary>
        public UI_panels.PanelProfily panelMProfile;
        public UI_panels.PanelProfily panelSProfile;
        public UI_panels.PanelPQMain panelPQMain;
        public UI_panels.PanelMain panelMain;
        public UI_panels.PanelDataNavig panelDataNavig;
        public UI_panels.PanelTree panelTree;
        public UI_panels.PanelGroupTree panelGroupTree;
        public QUADETOR.GUILib.TT.SmpPqWeekPanel panelPQweek;
        public UI_panels.PanelCursorGraph panelCursorGraph;
        public UI_panels.PanelCursorValue panelCursorValue;
        public UI_panels.PanelPQWave panelPQWave;
        public UI_panels.PanelPmax panelPmax;
        public UI_panels.PanelPQHalfWave panelPQEventTrend;
        /// <summary>
        /// Three fields share PanelSMZArchive, and panelSMZJaltaro reuses the PanelArchivElektromeru
        /// type of panelArcJaltaro. Pick these panels by field, not by type.
        /// </summary>
        public UI_panels.PanelSMZArchive panelSMZMain;
        public UI_panels.PanelSMZArchive panelSMZMProfile;
        public UI_panels.PanelSMZArchive panelSMZSProfile;
        public UI_panels.PanelArchivElektromeru panelSMZJaltaro;
        /// <summary>
        /// Six fields, from panelSml to panelHDO, are all PanelSml. Each needs its own instance,
        /// and a type test cannot identify which one a reference is.
        /// </summary>
        public UI_panels.PanelSml panelSml;
        public UI_panels.PanelSml panelNovar;
        public UI_panels.PanelSml panelPA33;
        public UI_panels.PanelSml panelNRC;
        public UI_panels.PanelSml panelSMD;
        public UI_panels.PanelSml panelHDO;
        public UI_panels.PanelRawWave panelRawWave;
        /// <summary>
        /// This is the only panel field created at declaration. It exists from construction onward,
        /// while every other panel field here is null until assigned.
        /// </summary>
        public UI_panels.PanelLog4Net panelLog4Net = new UI_panels.PanelLog4Net();

        /// <summary>
        /// Nine fields in this group are PanelUni: panelUni, panelUniJaltaro, panelUniLog,
        /// panelUniPQMain, panelUniPQEvent, panelUniELog, panelUniSprofile, panelUniMprofile and
        /// panelUniMaxMin. Three are PanelGOUni: panelUniGO, panelUniUnbalance and panelUniTrend.
        /// </summary>
        public UI_panels.PanelUni panelUni;
        public UI_panels.PanelUni panelUniJaltaro;
        public UI_panels.PanelUni panelUniLog;
        public UI_panels.PanelUni panelUniPQMain;
        public UI_panels.PanelUni panelUniPQEvent;
        public UI_panels.PanelGOUni panelUniGO;
        /// <summary>
        /// panelUniHistogram has its own type, PanelUniHistogram, unlike its PanelUni neighbours.
        /// </summary>
        public UI_panels.PanelUniHistogram panelUniHistogram;
        public UI_panels.PanelGOUni panelUniUnbalance;
        public UI_panels.PanelUni panelUniELog;
        public UI_panels.PanelGOUni panelUniTrend;
        public UI_panels.PanelUni panelUniSprofile;
        public UI_panels.PanelUni panelUniMprofile;
        public UI_panels.PanelUni panelUniMaxMin;

        /// <summary>
        /// The three cursor panels each have a distinct type: PanelCursorValUni,
        /// PanelCursorGraphUni and PanelMultiStats.
        /// </summary>
        public UI_panels.PanelCursorValUni panelCursorValueUni;
        public UI_panels.PanelCursorGraphUni panelCursorGraphUni;
        public UI_panels.PanelMultiStats panelCursorsStats;

        #endregion Panels
        /// <summary>
        /// Internal, so any code in the same assembly can read or set it. It starts false.
        /// </summary>
        internal bool IsClosing = false;
        /// <summary>
        /// A private int that starts at zero. It is not reset by its declaration between uses.
        /// </summary>
        private int debugLettersTyped;
        internal bool isGroups;
        /// <summary>
        /// PQBW and PQProgress are separate from bwMain. The same thread rules apply: a
        /// ProgressBarControl must be updated on the UI thread, not from DoWork.
        /// </summary>
        private BackgroundWorker PQBW;
        private ProgressBarControl PQProgress;
        #region Recent Files Monitor

        /// <summary>
        /// A WMI event watcher from System.Management. It raises EventArrived only between Start
        /// and Stop, and its handlers run on a non-UI thread.
        /// </summary>
        System.Management.ManagementEventWatcher wRecent;

        #endregion

        /// <summary>
        /// False until set.
        /// </summary>
        bool resizing;
        int ow, oh;
        #region Backup
        /// <summary>
        /// Both counters start at zero when the form is created. Nothing in their declarations
        /// resets them, so they keep their values across repeated uses unless assigned.
        /// </summary>
        int copied;
        int sameFiles;

        #endregion
        /// <summary>
        /// Holds one RestoreEventArgs per form, and it stays null until assigned.
        /// </summary>
        ENVIS.Facade.RestoreDBForm.RestoreEventArgs resp;

        private string _TicketAutor;
        private SimpleButton btnIntervalApply;
        /// <summary>
        /// Starts as an empty list, not null, so it can be enumerated or counted right away. The
        /// field is not readonly, though, so it can be replaced with another list or with null.
        /// </summary>
        private System.Collections.Generic.List<int> selRecsID = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Public and null until assigned. External code can both read and replace it.
        /// </summary>
        public IntervalSetting Interval;

#region Designer

    /// <summary>
    /// Fields in this region have no initializers and stay null until assigned. DevExpress bars,
    /// bar items and dock panels each need a BarManager or DockManager to show.
    /// </summary>
    private Bar EnvisMainMenu;
    private Bar bar3;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private BarStaticItem barStaticItem1;
    private BarButtonItem menuDeleteDB;
    /// <summary>
    /// In DevExpress, each content DockPanel has a ControlContainer that holds its controls, which
    /// is why most DockPanel fields here have a ControlContainer field next to them.
    /// </summary>
    private DockPanel dockPanelTree;
    private ControlContainer controlContainer3;
    private BarSubItem menuItemJK;
    private BarButtonItem barButtonItem2;
    private BarButtonItem barButtonItem3;
    private BarSubItem barSubItemSetup;

    private BarButtonItem barButtonItem7;
    private Bar toolbarOther;
    private BarButtonItem barBTree;
    private BarButtonItem barBMain;
    private BarButtonItem barBJaltaro;
    private BarButtonItem barBLog;
    private BarButtonItem barBPQMain;
    private BarButtonItem barBPQEvents;
    private BarButtonItem barBMProfile;
     
    private BarButtonItem barBPQWeek;

    private BarButtonItem barBPQOscilogram;
    private BarSubItem barSubItemHelp;
    private BarButtonItem barBAbout;
    private BarButtonItem barConnectDatabase;
    private BarButtonItem barDataAcquisitiion;
    private BarButtonItem barBPmax;
    private BarButtonItem barBPQTrend;
    private BarButtonItem barButtonItem30;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    private BarSubItem barSubItemDebug;
    private BarButtonItem barButtonItem31;
    private BarSubItem barSubItemObjectsRecords;
    private BarSubItem barSubItemToolsData;
    private BarSubItem barSubItemAutomatization;
    private BarButtonItem barButtonItemAutomaticDownloading;
    private BarButtonItem barButtonItemDeviceManagement;
    private BarButtonItem barButtonItemDataManagement;
    private BarButtonItem barButtonItemMountSource;
    private BarButtonItem barButtonItemUnmountSource;
    private BarButtonItem barButtonItemEraseSource;
    private BarButtonItem barButtonItemAddObject;
    private BarButtonItem barButtonItemEraseObject;
    private BarButtonItem barButtonItemAddRecords;
    private BarButtonItem barButtonItemEraseRecords;
    private BarButtonItem barButtonItemSplitObjectDir;
    private BarButtonItem barButtonItemMergeObjectDir;
    private BarButtonItem barButtonItemSplitRecords;
    private BarSubItem barSubItemReports;
    private BarButtonItem barButtonItemPlugins;
    private BarButtonItem barButtonItem27;

    private BarButtonItem barButtonRunDaq;

    private BarSubItem barSubItemData;
    private BarButtonItem bBImport;
    private BarSubItem barSubItemDS;

    private BarButtonItem bBStatistics;
    private BarButtonItem bBBackUp;

    /// <summary>
    /// Public, so code outside the form can reach the dock manager and change the panel layout.
    /// </summary>
    public DockManager dockManager1;

    private BarSubItem bsiDocumentation;
    private BarSubItem barSubItemPlugins;







    private DockPanel dockPanelLog;
    private ControlContainer controlContainer19;
    private DockPanel dockPanelMain;
    private ControlContainer controlContainer17;
    private DockPanel dockPanelProfil;
    private ControlContainer controlContainer20;
    private DockPanel dockPanelPQWave;
    private ControlContainer controlContainer6;
    private DockPanel dockPanelPQHalfWaves;
    private ControlContainer controlContainer7;
    private DockPanel dockPanelPQEvents;
    private ControlContainer dockPanel4_Container;
    private DockPanel dockPanelPQMain;
    private ControlContainer controlContainer21;
    private ControlContainer dockPanel7_Container;
    private DockPanel dockPanelPmax;
    private ControlContainer controlContainer5;
    private DockPanel dockPanelJaltaro;
    private ControlContainer controlContainer4;
    private DockPanel dockPanelCursorValue;
    private ControlContainer controlContainer8;
    private DockPanel dockPanelSML;
    private ControlContainer controlContainer9;
    private DockPanel dockPanelSMZMProflie;
    private ControlContainer controlContainer16;
    private DockPanel dockPanelSMZMain;
    private ControlContainer dockPanel5_Container;
    private DockPanel dockPanelNovar;
    private ControlContainer controlContainer10;
    private BarSubItem barSubItemView;
    private BarToolbarsListItem barToolbarsListItem1;
    private BarButtonItem barButtonItem10;
    private DockPanel dockPanelSMZJaltaro;
    private ControlContainer controlContainer11;
    private BarSubItem barSubItemDaqLog;
    private BarButtonItem barButtonFileOpen;



    private BarButtonItem bBOpenFile;
    private Bar toolbarPQ;
    private Bar toolbarJALTARO;
    private Bar toolbarMain;
    public DockPanel dockPanelPQWeek;

    private BarButtonItem bBSaveAs;

    /// <summary>
    /// This DockPanel has no ControlContainer field beside it, unlike the content panels.
    /// panelContainer1 and panelContainer2 are the same.
    /// </summary>
    private DockPanel panelContainer6;
    private DockPanel dockPanelCursorGraph;
    private ControlContainer controlContainer12;
    private DockPanel dockPanelCursorsStats;
    private ControlContainer dockPanel1_Container;
    private BarButtonItem barBCursorGraph;
    private BarButtonItem barBCursorValue;
    /// <summary>
    /// A Windows Forms timer raises Tick on the UI thread through the message loop, so a long Tick
    /// handler blocks the window.
    /// </summary>
    private System.Windows.Forms.Timer timerGCCollect;
    private DockPanel dockPanelPA33;
    private ControlContainer controlContainer13;
    private BarStaticItem barRecentFiles;
    private DockPanel dockPanelNRC;
    private ControlContainer controlContainer14;
    private DockPanel dockPanelSMD;
    private ControlContainer controlContainer15;
    private BarButtonItem barButtonItem6;
    private BarButtonItem barButtonItem9;
    private BarButtonItem barButtonItem1;
    private BarCheckItem barCheckItem2;
    private BarButtonItem barButtonItem4;


    private BarButtonItem barButtonItem12;
    /// <summary>
    /// bsiExportSelOld is a BarSubItem, while bsiExportSel is a BarButtonItem, so the two cannot be
    /// swapped for each other.
    /// </summary>
    private BarSubItem bsiExportSelOld;
    private BarButtonItem bBSave;


    private BarButtonItem bBClose;
    private DevExpress.XtraEditors.XtraUserControl xtraUserControlMain;
    private DockPanel dockPanelLog4Net;
    private ControlContainer controlContainer22;
    private BarButtonItem barBLog4Net;
    /// <summary>
    /// Internal rather than private, so other types in the assembly can add items to this submenu.
    /// </summary>
    internal BarSubItem barSubItemReport;
    private DockPanel dockPanelUni;
    private ControlContainer controlContainer23;
    private DockPanel dockPanelHDO;
    private ControlContainer controlContainer24;
    private BarButtonItem barBHDO;
    private BarStaticItem barRecentDownloads;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
    private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
    /// <summary>
    /// Public, like dockManager1, so outside code can reach every bar and bar item through it.
    /// </summary>
    public BarManager barManager1;
    private DockPanel dockPanelRawWave;
    private ControlContainer controlContainer25;
    private BarButtonItem barBRawData;
    private BarButtonItem bbEOnlineClient;
    /// <summary>
    /// A standard ContextMenuStrip with three ToolStripMenuItem fields: open, open in a new
    /// instance and import. It is separate from the DevExpress bars.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip CMFile;
    private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem openInNewAppInstanceToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
    private BarButtonItem barButtonItem8;
    private DockPanel dockPanelUniLog;
    private ControlContainer controlContainer27;

    private DockPanel dockPanelUniJaltaro;
    private ControlContainer controlContainer28;
    private DockPanel dockPanelUniWave;
    private ControlContainer controlContainer29;
    private DockPanel dockPanelUniPQMain;
    private ControlContainer controlContainer30;
    private DockPanel dockPanelUniPQEvent;
    private ControlContainer controlContainer31;

    private BarButtonItem bbFlikrPinst;

    private DockPanel dockPanelDashboard;
    private ControlContainer controlContainer32;
    /// <summary>
    /// Public and of type PanelDashboard, hosted through controlContainer32 next to it.
    /// </summary>
    public ENVIS.App.UI_panels.PanelDashboard panelDashboard;
        private BarButtonItem barBDashboard;
        private BarButtonItem barButtonItem13;
        private BarButtonItem bBNewWindow;
        private BarButtonItem barButtonItem14;
        private BarButtonItem barButtonItem15;
        private BarButtonItem bBCreatePlugs;
        private BarButtonItem barButtonItem16;
        private BarSubItem bsiRepDefault;
        private BarButtonItem barBHistogram;
        private DockPanel dockPanelUniHistogram;
        private ControlContainer controlContainer26;
        private DockPanel dockPanelUniUnbalance;
        private ControlContainer controlContainer33;
        private BarButtonItem barBUnbalance;
        private BarButtonItem barBELog;
        private DockPanel dockPanelUniElog;
        private ControlContainer controlContainer34;
        private BarButtonItem bbRestoreDB;
        private BarButtonItem barBTrend;
        private DockPanel dockPanelUniTrend;
        private ControlContainer controlContainer35;
        private BarButtonItem bbCheckDB;
        private DockPanel dockPanelUniMprofile;

        private ControlContainer dockPanel3_Container;
        private DockPanel dockPanelUniSprofile;
        private ControlContainer controlContainer36;
        private BarButtonItem barBSProfileUNI;
        private BarButtonItem barBMProfileUNI;
        private DockPanel dockPanelUniMaxMin;
        private ControlContainer controlContainer37;
        private BarButtonItem barBMaxMin;
        private BarButtonItem barBComments;
        /// <summary>
        /// In DevExpress, a BarEditItem can use a RepositoryItemPopupContainerEdit as its editor,
        /// and that editor drops down a PopupContainerControl. These four fields have types that
        /// fit that chain, but no assignment here links them.
        /// </summary>
        private BarEditItem barPopupInterval;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit riPopupInterval;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerInterval;
        private IntervalPanel intervalPanel1;
        private DockPanel panelContainer1;
        private BarButtonItem barBCursorsStats;
        private DockPanel dockPanelTickets;
        private ControlContainer controlContainer1;
        private UI_panels.PanelComments panelComments1;
        /// <summary>
        /// barSPanelsLayout is a submenu with four layout buttons. Each button is a separate field.
        /// </summary>
        private BarSubItem barSPanelsLayout;
        private BarButtonItem barBLayout1;
        private BarButtonItem barBLayout2;
        private BarButtonItem barBLayout3;
        private BarButtonItem barBLayout4;
        private DockPanel panelContainer2;
        private DockPanel dockPanelGroupTree;
        private ControlContainer controlContainer18;
        private BarButtonItem barBGroups;
        private BarButtonItem bbSetDBtoOnline;
        private BarButtonItem bbDeviceLog;
        private BarButtonItem bbRawtoCEA;
        private BarSubItem bsiShrink;
        private BarButtonItem bbShrinkDatabase;
        private BarButtonItem bbShrinkFiles;
        private BarButtonItem bbHash;
        private BarButtonItem bbDiagnoseDB;
        private BarButtonItem bsiExportSel;
        private LabelControl labelControl1;
        private BarButtonItem barButtonItem5;
    #endregion
    }
}
