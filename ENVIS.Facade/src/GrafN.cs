/*
 * Hosts a ZedGraph chart inside a DevExpress user control, with a docked toolbar of zoom, cursor
 * stepping, hide, remove, subplot, print and refresh commands. The private constructor builds the
 * designer controls, applies localized captions through Translate, assigns SVG icons, sets bar
 * spacing and the tooltip, and reads cursor-value display and the row limit from the ENVIS
 * registry settings. The public constructors fill in defaults and chain into richer overloads.
 * Legend label backgrounds are derived from each curve's stored color and the chart background,
 * and are recomputed whenever the look-and-feel style changes. Time-axis constants are expressed
 * as fractions of a day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using Resources;
using ENVIS.Model;
using ZedGraph;
namespace ENVIS.Facade
{
    public partial class GrafN : XtraUserControl
    {
        #region Class specific
        public DockManager DockManager;
        public bool ShowCursorValues;
        /// <summary>
        /// Data source handed in by the public constructors; the chart's curves are read through
        /// it.
        /// </summary>
        public IDataSource DS;
        /// <summary>
        /// Row limit for loading; it stays 0 until the constructor replaces it with the registry
        /// value.
        /// </summary>
        int GraphRow;
        bool refreshGraphRow;

        /// <summary>
        /// The first public constructor passes false here, so only callers of the longer overloads
        /// can turn aggregation on.
        /// </summary>
        public bool AggregateData = false;
        bool aggSync = true, aggRoundTime = false;
        uint aggMain, aggPQ, aggJaltaro;
        int aggAverage = 1;
        const float LogDiv = 2.5f;
        /// <summary>
        /// Axis dates are counted in days, so 0.1 s is 1/864000 of a day, about 1.157E-6.
        /// </summary>
        const double minZoomX = 1.0 / 24 / 60 / 60 / 10; // =0.1 second
        const double minZoomY = 1E-5; // graph must allow to zoom out: current value is minimum, also zoom in limit (1/LogDiv times)
        const double maxZoomY = 1E+17; //less then 7%E20 to prevent out of range exception


        List<CurveData> curveDataIO = new List<CurveData>();
        /// <summary>
        /// Starts at -1, which is outside any valid index of curveDataIO.
        /// </summary>
        int IOSelected = -1;

        const int MouseTolerance = 6;

        double tmp;
        /// <summary>
        /// Fractions of a day: second = 1/86400 ≈ 1.157E-5, minute = 1/1440 ≈ 6.94E-4, hour = 1/24,
        /// and milisecond is one thousandth of second.
        /// </summary>
        const double second = 1.0 / 24 / 60 / 60;
        const double milisecond = second / 1000;
        const double minute = 1.0 / 24 / 60;
        const double hour = 1.0 / 24;
        IDisposable session = null;
        List<GraphPaneInfo> paneInfos;

        System.Windows.Forms.Timer tX;
        FloatYArrayList pointsX;
        public ToolTip toolTip;
        Point p;
        int bwcount;
        bool canRefresh = true;
        PointPair point;
        public int colCount;
        public object lastObj;
        public object firstObj;
        public bool toolTipShow = true;

        LabelControl scrollLabel;
        private bool AutoResizeScroll = true;
        Axis AxisMoved;
        Stopwatch sw = new Stopwatch();
        private bool Percent = false;
        public GrafData grdata;
        public GrafInfo grInfo;

        private MainInterop mainform;
        private bool load;
        bool showCM = true;
        bool zoomedData = true;
        bool ShowPrewievInMenu = true;

        bool CancelClose = false;
        PointD max = new PointD(3600d, 200d);
        #endregion
        #region Translate
        /// <summary>
        /// Copies localized strings from GlobalTR onto the toolbar and its buttons. It touches bar
        /// items that are created by InitializeComponent, so it has to run after that call, as the
        /// constructor does.
        /// </summary>
        void Translate()
        {
            bar1.Text = GlobalTR.Tools;
            BZoomMinus.Caption = GlobalTR.ZoomMINUS;
            BZoomPlus.Caption = GlobalTR.ZoomPLUS;
            BScaleToDefault.Caption = GlobalTR.ScaleToDefault;
            BAutoScale.Caption = GlobalTR.AutoScaleAll;
            BautoScaleDisplayed.Caption = GlobalTR.AutoScaleDisplayed;


            BSeparateAxis.Caption = GlobalTR.SeparateAxis;
            BLeft.Caption = GlobalTR.MoveLeft;
            BRight.Caption = GlobalTR.MoveRight;

            BNextCurve.Caption = GlobalTR.NextCurve;
            BPrevCurve.Caption = GlobalTR.PreviousCurve;
            BNextHigher.Caption = GlobalTR.NextHigher;
            BPrevHigher.Caption = GlobalTR.PreviousHigher;
            BNextLower.Caption = GlobalTR.NextLower;
            BPrevLower.Caption = GlobalTR.PreviousLower;

            BShowAll.Caption = GlobalTR.ShowAll;
            BHideSelected.Caption = GlobalTR.HideSelected;
            BHidePhase.Caption = GlobalTR.HideByPhase;
            BHideName.Caption = GlobalTR.HideByName;
            BHideAxis.Caption = GlobalTR.HideAxis;
            BSetTime.Caption = GlobalTR.SetTime;

            BPrint.Caption = GlobalTR.Print;
            BPageSetup.Caption = GlobalTR.PageSetup;

            BRefresh.Caption = GlobalTR.Refresh;
            BCalculateEnergy.Caption = GlobalTR.CalculateEnergy;
            BRemoveSelected.Caption = GlobalTR.RemoveSelected;
            BRemovePhase.Caption = GlobalTR.RemoveByPhase;
            BRemoveName.Caption = GlobalTR.RemoveByName;
            BRemoveAxis.Caption = GlobalTR.RemoveAxis;

            BsSubplot.Caption = GlobalTR.Subplot;
            // The static item labels the subplot menu, so a colon is appended to the translated
            // text.
            barStaticItem1.Caption = GlobalTR.SplitBy + ":";
            BPaneSeparateAxis.Caption = GlobalTR.Axis;
            BPaneSeparateCurves.Caption = GlobalTR.Quantities;
            BPaneSeparateRecords.Caption = GlobalTR.Records;
            BPaneSeparateAxisRecords.Caption = GlobalTR.AxisRecords;
            BPaneSeparatePhases.Caption = GlobalTR.Phases;
            BPaneSeparatePhasesRecords.Caption = GlobalTR.PhasesRecords;
            BPaneNoSeparate.Caption = GlobalTR.None;


            // Only these four buttons get a translated hint; the hints of the other buttons are
            // not changed here.
            BScaleToDefault.Hint = GlobalTR.SetGraphScaleToDefaultValues;
            BLeft.Hint = GlobalTR.MovesTheCursorBackwardByOnePoint;
            BRight.Hint = GlobalTR.MovesTheCursorForwardByOnePoint;
            BRefresh.Hint = GlobalTR.ReloadDataAndRefreshGraph;

        }
        #endregion
        #region Settings
        /// <summary>
        /// if true - shows measurement units after legend item (ie IL1 [V] -> IL1[V] [A])
        /// if false - item is shown only with first symbol of unit (ie IL1[V] -> IL1[V] A)
        /// </summary>
        public bool ShowUnitInLegend = true;
        /// <summary>
        /// if true if true - shows cursor value and labels on bot graph sides and cursor value tooltip
        /// if false - hides everything except cursor value tooltip
        /// </summary>
        public bool ShowCursors = true; //Timebar
        bool createThread = true;
        bool autoSave = true;
        /// <summary>
        /// if true - temporary hides curve and axises on legend item click, 
        /// click on legend item moves hidden item to bottom and at same time shows next hidden item (if it exists)
        /// </summary>
        public bool DoAutoHide = true;
        /// <summary>
        /// if true - changes y axis correspondingly to movement of graph scroll bar
        /// if false - y axis is not changed
        /// </summary>
        bool ChangingScale = true;
        /// <summary>
        /// <para>Represents maximum number of curves in one pane</para>
        /// </summary>
        public int MaxCurves = 200;

        /// <summary>
        /// Eight light background colors for legend labels; light tones keep dark label text
        /// readable.
        /// </summary>
        public Color[] LabelPalete = new Color[]
        {
            Color.White,
            Color.LightGreen,
            Color.LightGoldenrodYellow,
            Color.LightBlue,
            Color.LightCyan,
            Color.LightSalmon,
            Color.LightSeaGreen,
            Color.Lime
        };
        #endregion




        /// <summary>
        /// Shared setup that every construction path is expected to run: it creates the controls,
        /// translates them, assigns icons and reads settings. It is private, so outside code must
        /// go through the public overloads, which add the graph info, data source and dock manager.
        /// </summary>
        private GrafN()
        {
            // Must come first: the bar items, the chart control and the split container are null
            // until this call creates them.
            InitializeComponent();
            Translate();
            // The legend colors depend on the current skin's background, so a style switch has to
            // recolor them (see LookAndFeel_StyleChanged).
            LookAndFeel.StyleChanged += LookAndFeel_StyleChanged;
            // Keeps all toolbar commands on a single row instead of wrapping them onto extra lines
            // when the control is narrow.
            bar1.OptionsBar.MultiLine = false;
            // Each icon is rebuilt from its embedded SVG bytes, so every button gets its own image
            // instance.
            BZoomMinus.ImageOptions.SvgImage = global::ResGraphics.Icons.magnify_minus_outline.SvgFromBytes();
            BZoomPlus.ImageOptions.SvgImage = global::ResGraphics.Icons.magnify_plus_outline.SvgFromBytes();
            BScaleToDefault.ImageOptions.SvgImage = global::ResGraphics.Icons.magnify_scan.SvgFromBytes();
            BAutoScale.ImageOptions.SvgImage = global::ResGraphics.Icons.magnify_scale_auto.SvgFromBytes();
            BautoScaleDisplayed.ImageOptions.SvgImage = global::ResGraphics.Icons.magnify_scale_auto_displayed.SvgFromBytes();

            BSeparateAxis.ImageOptions.SvgImage = global::ResGraphics.Icons.menu_swap_outline.SvgFromBytes();

            BSetTime.ImageOptions.SvgImage = global::ResGraphics.Icons.calendar_clock.SvgFromBytes();
            BRefresh.ImageOptions.SvgImage = global::ResGraphics.Icons.cached.SvgFromBytes();
            BCalculateEnergy.ImageOptions.SvgImage = global::ResGraphics.Icons.counter.SvgFromBytes();

            BLeft.ImageOptions.SvgImage = global::ResGraphics.Icons.arrow_expand_left.SvgFromBytes();
            BRight.ImageOptions.SvgImage = global::ResGraphics.Icons.arrow_expand_right.SvgFromBytes();
            
            BPrint.ImageOptions.SvgImage = global::ResGraphics.Icons.printer.SvgFromBytes();
            BPageSetup.ImageOptions.SvgImage = global::ResGraphics.Icons.printer_settings.SvgFromBytes();

            BNextCurve.ImageOptions.SvgImage = global::ResGraphics.Icons.arrow_up.SvgFromBytes();
            BPrevCurve.ImageOptions.SvgImage = global::ResGraphics.Icons.arrow_down.SvgFromBytes();
            BNextHigher.ImageOptions.SvgImage = global::ResGraphics.Icons.cursor_pageup.SvgFromBytes();
            BNextLower.ImageOptions.SvgImage = global::ResGraphics.Icons.cursor_pagedown.SvgFromBytes();
            BPrevHigher.ImageOptions.SvgImage = global::ResGraphics.Icons.cursor_ctrl_pageup.SvgFromBytes();
            BPrevLower.ImageOptions.SvgImage = global::ResGraphics.Icons.cursor_ctrl_pagedown.SvgFromBytes();

            BShowAll.ImageOptions.SvgImage = global::ResGraphics.Icons.show_all.SvgFromBytes();
            BHideSelected.ImageOptions.SvgImage = svgHideSelected;
            BHideAxis.ImageOptions.SvgImage = svgHideAxis;
            BHidePhase.ImageOptions.SvgImage = svgHidePhase;
            BHideName.ImageOptions.SvgImage = svgHideName;

            BRemoveSelected.ImageOptions.SvgImage = global::ResGraphics.Icons.remove_selected.SvgFromBytes();
            BRemovePhase.ImageOptions.SvgImage = global::ResGraphics.Icons.remove_phase.SvgFromBytes();
            BRemoveName.ImageOptions.SvgImage = global::ResGraphics.Icons.remove_name.SvgFromBytes();
            BRemoveAxis.ImageOptions.SvgImage = global::ResGraphics.Icons.remove_axis.SvgFromBytes();

            BsSubplot.ImageOptions.SvgImage = global::ResGraphics.Icons.cards_variant.SvgFromBytes();

            // Only the first panel, which holds the chart, is visible at start; the second panel
            // is collapsed until something switches visibility.
            splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel1;
            ticketPanel1.AddToBookMark.Visible = true;
            // The ticket panel's bookmark button is shown and routed to this control's handler.
            ticketPanel1.AddToBookMark.Click += AddToBookMark_Click;
        

            // With zero gap, bars within one cluster touch; clusters are spaced at 0.12 of a bar
            // width.
            ZedGraf.GraphPane.BarSettings.MinBarGap = 0;
            ZedGraf.GraphPane.BarSettings.MinClusterGap = 0.12F;

            CreateToolTip();

            // Registry value 0, the default, means off; any other stored number turns cursor
            // values on.
            ShowCursorValues = RegENVIS.Read("Graph", "ShowCursorValues", 0) != 0;

            // GraphRow is still 0 at this point, so the stored row limit is read; the registry
            // default is 20000 * 10 = 200000 rows.
            refreshGraphRow = GraphRow == 0;
            if (refreshGraphRow)
            {
                GraphRow = RegENVIS.Read("Setting", "GraphRows", 20000 * 10);
            } 
            // OLE drag and drop works only on a single-threaded-apartment thread, and enabling
            // AllowDrop elsewhere would throw, so the chart accepts drops only when it is built on
            // an STA thread.
            ZedGraf.AllowDrop = Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;
        }

        /// <summary>
        /// Runs when the skin changes. It repaints the load-message text in red and recomputes each
        /// legend label fill against the new background.
        /// </summary>
        private void LookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            TextObj t = null;
            // The message is looked up by its tag name; if no such text object is on the pane,
            // this step is skipped.
            if ((t = ZedGraf.GraphPane.GraphObjList["LoadMessage"] as TextObj) != null)
            {
                t.FontSpec.FontColor = Color.Red;
            }
            CurveData cd;
            // Curves whose Tag is not a CurveData have no stored label color and keep their
            // current fill.
            foreach (CurveItem ci in ZedGraf.GraphPane.CurveList)
            {
                cd = ci.Tag as CurveData;
                if (cd != null)
                {
                    ci.Label.FontSpec.Fill.Color = GetLegendColor(cd.LabelColorDB);
                }
            }
        }
        /// <summary>
        /// Maps a stored ARGB integer to a legend fill that suits the chart background. The value
        /// -1, which as ARGB would be opaque white, is treated as "no color" and yields the
        /// background itself. On a light background, where R+G+B exceeds 600, the color is used
        /// unchanged. For example, white 255,255,255 sums to 765, so LightGreen 144,238,144 stays
        /// as it is.
        /// </summary>
        Color GetLegendColor(int cint)
        {
            Color back = ZedGraf.cBack;
            if (cint == -1)
            {
                return back;
            }
            else if (back.R + back.G + back.B > 3 * 200)
            {
                return Color.FromArgb(cint);
            }
            else
            {
                // On a dark background each channel is halved with integer division while alpha is
                // kept: LightGreen 144,238,144 becomes 72,119,72, dark enough for light text.
                Color c = Color.FromArgb(cint);
                return Color.FromArgb(c.A, c.R / 2, c.G / 2, c.B / 2);
            }
        }
        /// <summary>
        /// Used for graph from ELEGANT
        /// </summary>
        /// <param name="grInfo"></param>
        /// <param name="dockmanager"></param>
        /// <param name="mainform"></param>
        /// <param name="DS"></param>
        /// <param name="load"></param>
        public GrafN(GrafInfo grInfo, DockManager dockmanager, MainInterop mainform, IDataSource DS, bool load, QUADETOR.GUILib.IntervalSetting Interval = null, int scaleType = int.MaxValue, GraphStackyType stackType = GraphStackyType.Default)
            : this(grInfo, dockmanager, mainform, DS, load, true, true, true, null, null, null, true, false, Interval, scaleType, stackType)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="grInfo"></param>
        /// <param name="dockmanager"></param>
        /// <param name="mainform"></param>
        /// <param name="DS"></param>
        /// <param name="load"></param>
        /// <param name="autoSave">Autosave not used anymore</param>
        /// <param name="createThread"></param>
        /// <param name="drawLoadMessage"></param>
        public GrafN(GrafInfo grInfo, DockManager dockmanager, MainInterop mainform, IDataSource DS, bool load, bool autoSave, bool createThread, bool drawLoadMessage, PointPair cursor1, PointPair cursor2, IDisposable session, bool ShowUnitInLegend, bool AggregateData, QUADETOR.GUILib.IntervalSetting Interval = null, int scaleType = int.MaxValue, GraphStackyType stackType = GraphStackyType.Default, int maxRows = 0) //create graph from GDS
            : this(grInfo, dockmanager, mainform, DS, load, autoSave, createThread, drawLoadMessage, new List<GraphPaneInfo>() { new GraphPaneInfo() { Kursors = new Kursors(cursor1, cursor2) } }, session, ShowUnitInLegend, AggregateData, double.MinValue, double.MinValue, 0, 0, Interval, scaleType, stackType, maxRows)
        {
        }

        /// <summary>
        /// Designer-created controls. InitializeComponent assigns them, and the constructor and
        /// Translate then set their icons, captions and hints.
        /// </summary>
        private IContainer components;
        private BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private BarButtonItem BZoomPlus;
        private BarButtonItem BZoomMinus;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PanelControl panel;
        /// <summary>
        /// Public so owners can reach the ZedGraph pane directly, for example its GraphPane, curve
        /// list and background color.
        /// </summary>
        public ZedGraphControl ZedGraf;
        /// <summary>
        /// Public horizontal scroll bar below the chart; the AutoResizeScroll and ChangingScale
        /// settings concern how it relates to the axes.
        /// </summary>
        public GrafHScrollBar Hscroll;
        private BarButtonItem BLeft;
        private BarButtonItem BRight;
        private BarButtonItem BScaleToDefault;
        private BarButtonItem BPrint;
        private BarButtonItem BPageSetup;
        private MarqueeProgressBarControl pb;
        private ContextMenuStrip cmLOG;
        private System.Windows.Forms.Timer timer1;
        private BarButtonItem BSetTime;
        private BarButtonItem BAutoScale;
        private BarButtonItem BautoScaleDisplayed;
        private BarButtonItem BSeparateAxis;
        private BarButtonItem BRefresh;
        private BarButtonItem BCalculateEnergy;
        private SplitContainerControl splitContainerControl1;
        private QUADETOR.GUILib.TicketPanel ticketPanel1;
        private BarButtonItem BNextCurve;
        private BarButtonItem BPrevCurve;
        private BarButtonItem BNextHigher;
        private BarButtonItem BNextLower;
        private BarButtonItem BPrevHigher;
        private BarButtonItem BPrevLower;
        private BarButtonItem BShowAll;
        private BarButtonItem BHideSelected;
        private BarButtonItem BHideAxis;
        private BarButtonItem BHidePhase;
        private BarButtonItem BHideName;
        private BarButtonItem BRemoveSelected;
        private BarButtonItem BRemovePhase;
        private BarButtonItem BRemoveName;
        private BarButtonItem BRemoveAxis;
        private BarButtonItem BPaneSeparateAxis;
        private BarButtonItem BPaneSeparateCurves;
        private BarButtonItem BPaneSeparateRecords;
        private BarButtonItem BPaneNoSeparate;
        private BarSubItem BsSubplot;
        private BarButtonItem BPaneSeparateAxisRecords;
        private BarStaticItem barStaticItem1;
        private BarButtonItem BPaneSeparatePhases;
        private BarButtonItem BPaneSeparatePhasesRecords;
    }
}
