/*
 * Builds the control's UI: a toolbar, a chart with its scrollbar and hidden progress bar, and a
 * side ticket panel.
 */
namespace ENVIS.Facade
{
	using System;
	using System.Drawing;
	using DevExpress.XtraEditors;
	using DevExpress.XtraBars;
	using System.Windows.Forms;
	using ZedGraph;
	using QUADETOR.GUILib;

	/// <summary>
	/// Summary description for GrafN.
	/// </summary>
	public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Layout stays suspended until every child is set up, then resumes once; all Subplot check
		/// buttons share one group and one handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainerControl1 = new SplitContainerControl();
			this.panel = new PanelControl();
			this.pb = new MarqueeProgressBarControl();
			this.barManager1 = new BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.BZoomMinus = new BarButtonItem();
			this.BZoomPlus = new BarButtonItem();
			this.BScaleToDefault = new BarButtonItem();
			this.BAutoScale = new BarButtonItem();
			this.BautoScaleDisplayed = new BarButtonItem();
			this.BSeparateAxis = new BarButtonItem();
			this.BLeft = new BarButtonItem();
			this.BRight = new BarButtonItem();
			this.BNextCurve = new BarButtonItem();
			this.BPrevCurve = new BarButtonItem();
			this.BNextHigher = new BarButtonItem();
			this.BPrevHigher = new BarButtonItem();
			this.BNextLower = new BarButtonItem();
			this.BPrevLower = new BarButtonItem();
			this.BShowAll = new BarButtonItem();
			this.BHideSelected = new BarButtonItem();
			this.BHidePhase = new BarButtonItem();
			this.BHideName = new BarButtonItem();
			this.BHideAxis = new BarButtonItem();
			this.BSetTime = new BarButtonItem();
			this.BPrint = new BarButtonItem();
			this.BPageSetup = new BarButtonItem();
			this.BRefresh = new BarButtonItem();
			this.BCalculateEnergy = new BarButtonItem();
			this.BRemoveSelected = new BarButtonItem();
			this.BRemovePhase = new BarButtonItem();
			this.BRemoveName = new BarButtonItem();
			this.BRemoveAxis = new BarButtonItem();
			this.BsSubplot = new BarSubItem();
			this.barStaticItem1 = new BarStaticItem();
			this.BPaneSeparateAxis = new BarButtonItem();
			this.BPaneSeparateCurves = new BarButtonItem();
			this.BPaneSeparateRecords = new BarButtonItem();
			this.BPaneSeparateAxisRecords = new BarButtonItem();
			this.BPaneSeparatePhases = new BarButtonItem();
			this.BPaneSeparatePhasesRecords = new BarButtonItem();
			this.BPaneNoSeparate = new BarButtonItem();
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			this.ZedGraf = new ZedGraphControl();
			this.Hscroll = new GrafHScrollBar();
			this.ticketPanel1 = new TicketPanel();
			this.cmLOG = new ContextMenuStrip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
			this.splitContainerControl1.Dock = DockStyle.Fill;
			this.splitContainerControl1.FixedPanel = SplitFixedPanel.Panel2;
			this.splitContainerControl1.Location = new Point(0, 36);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.panel);
			this.splitContainerControl1.Panel1.MinSize = 300;
			this.splitContainerControl1.Panel1.Text = "Panel1";
			this.splitContainerControl1.Panel2.Controls.Add(this.ticketPanel1);
			this.splitContainerControl1.Panel2.MinSize = 200;
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new Size(1144, 554);
			this.splitContainerControl1.SplitterPosition = 350;
			this.splitContainerControl1.TabIndex = 10;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// panel
			// 
			this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel.Controls.Add(this.pb);
			this.panel.Controls.Add(this.ZedGraf);
			this.panel.Controls.Add(this.Hscroll);
			this.panel.Dock = DockStyle.Fill;
			this.panel.Location = new Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new Size(784, 554);
			this.panel.TabIndex = 5;
			// 
			// pb
			// 
			this.pb.Anchor = AnchorStyles.None;
			this.pb.EditValue = 0;
			this.pb.Location = new Point(188, 252);
			this.pb.MenuManager = this.barManager1;
			this.pb.Name = "pb";
			this.pb.Size = new Size(408, 27);
			this.pb.TabIndex = 5;
			this.pb.Visible = false;
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.BZoomPlus,
			this.BZoomMinus,
			this.BLeft,
			this.BRight,
			this.BScaleToDefault,
			this.BPrint,
			this.BPageSetup,
			this.BSetTime,
			this.BAutoScale,
			this.BautoScaleDisplayed,
			this.BSeparateAxis,
			this.BRefresh,
			this.BCalculateEnergy,
			this.BNextCurve,
			this.BPrevCurve,
			this.BNextHigher,
			this.BNextLower,
			this.BPrevHigher,
			this.BPrevLower,
			this.BShowAll,
			this.BHideSelected,
			this.BHideAxis,
			this.BHidePhase,
			this.BHideName,
			this.BRemoveSelected,
			this.BRemovePhase,
			this.BRemoveName,
			this.BRemoveAxis,
			this.BPaneSeparateAxis,
			this.BPaneSeparateCurves,
			this.BPaneSeparateRecords,
			this.BPaneNoSeparate,
			this.BsSubplot,
			this.BPaneSeparateAxisRecords,
			this.barStaticItem1,
			this.BPaneSeparatePhases,
			this.BPaneSeparatePhasesRecords});
			this.barManager1.MaxItemId = 43;
			// 
			// bar1
			// 
			this.bar1.BarAppearance.Normal.Options.UseTextOptions = true;
			this.bar1.BarAppearance.Normal.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
			this.bar1.BarItemHorzIndent = 1;
			this.bar1.BarItemVertIndent = 1;
			this.bar1.BarName = "Zoom Tools";
			this.bar1.CanDockStyle = BarCanDockStyle.Left | BarCanDockStyle.Top | BarCanDockStyle.Right | BarCanDockStyle.Bottom | BarCanDockStyle.Standalone;
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = BarDockStyle.Top;
			this.bar1.FloatLocation = new Point(355, 141);
			this.bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
			new LinkPersistInfo(this.BZoomMinus),
			new LinkPersistInfo((BarLinkUserDefines)16, this.BZoomPlus, "", false, true, true, 0, null, BarItemPaintStyle.Standard, "", ""),
			new LinkPersistInfo(this.BScaleToDefault),
			new LinkPersistInfo(this.BAutoScale),
			new LinkPersistInfo(this.BautoScaleDisplayed),
			new LinkPersistInfo(this.BSeparateAxis),
			new LinkPersistInfo(this.BLeft),
			new LinkPersistInfo(this.BRight),
			new LinkPersistInfo(this.BNextCurve),
			new LinkPersistInfo(this.BPrevCurve),
			new LinkPersistInfo(this.BNextHigher),
			new LinkPersistInfo(this.BPrevHigher),
			new LinkPersistInfo(this.BNextLower),
			new LinkPersistInfo(this.BPrevLower),
			new LinkPersistInfo(this.BShowAll),
			new LinkPersistInfo(this.BHideSelected),
			new LinkPersistInfo(this.BHidePhase),
			new LinkPersistInfo(this.BHideName),
			new LinkPersistInfo(this.BHideAxis),
			new LinkPersistInfo(this.BSetTime),
			new LinkPersistInfo(this.BPrint),
			new LinkPersistInfo(this.BPageSetup),
			new LinkPersistInfo(this.BRefresh),
			new LinkPersistInfo(this.BCalculateEnergy),
			new LinkPersistInfo(this.BRemoveSelected),
			new LinkPersistInfo(this.BRemovePhase),
			new LinkPersistInfo(this.BRemoveName),
			new LinkPersistInfo(this.BRemoveAxis),
			new LinkPersistInfo(this.BsSubplot)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.MultiLine = true;
			this.bar1.Text = "Zoom Tools";
			// 
			// BZoomMinus
			// 
			this.BZoomMinus.Caption = "Zoom-";
			this.BZoomMinus.Id = 1;
			this.BZoomMinus.Name = "BZoomMinus";
			this.BZoomMinus.ItemClick += new ItemClickEventHandler(this.BZoomMinus_ItemClick);
			// 
			// BZoomPlus
			// 
			this.BZoomPlus.Caption = "Zoom+";
			this.BZoomPlus.Id = 0;
			this.BZoomPlus.Name = "BZoomPlus";
			this.BZoomPlus.ItemClick += new ItemClickEventHandler(this.BZoomPlus_ItemClick);
			// 
			// BScaleToDefault
			// 
			this.BScaleToDefault.Caption = "Scale to Default";
			this.BScaleToDefault.Hint = "Set graph scale to default values";
			this.BScaleToDefault.Id = 8;
			this.BScaleToDefault.Name = "BScaleToDefault";
			this.BScaleToDefault.ItemClick += new ItemClickEventHandler(this.BSacelToDefault);
			// 
			// BAutoScale
			// 
			this.BAutoScale.ButtonStyle = BarButtonStyle.Check;
			this.BAutoScale.Caption = "Auto Scale All";
			this.BAutoScale.Id = 12;
			this.BAutoScale.Name = "BAutoScale";
			this.BAutoScale.DownChanged += new ItemClickEventHandler(this.BAutoScale_DownChanged);
			// 
			// BautoScaleDisplayed
			// 
			this.BautoScaleDisplayed.ButtonStyle = BarButtonStyle.Check;
			this.BautoScaleDisplayed.Caption = "Auto Scale Displayed";
			this.BautoScaleDisplayed.Id = 13;
			this.BautoScaleDisplayed.Name = "BautoScaleDisplayed";
			this.BautoScaleDisplayed.DownChanged += new ItemClickEventHandler(this.BautoScaleDisplayed_DownChanged);
			// 
			// BSeparateAxis
			// 
			this.BSeparateAxis.ButtonStyle = BarButtonStyle.Check;
			this.BSeparateAxis.Caption = "Separate Axis";
			this.BSeparateAxis.Id = 15;
			this.BSeparateAxis.Name = "BSeparateAxis";
			this.BSeparateAxis.DownChanged += new ItemClickEventHandler(this.BSeparateAxis_DownChanged);
			// 
			// BLeft
			// 
			this.BLeft.Caption = "Move left";
			this.BLeft.Enabled = false;
			this.BLeft.Hint = "Moves the cursor backward by one point";
			this.BLeft.Id = 6;
			this.BLeft.Name = "BLeft";
			this.BLeft.ItemClick += new ItemClickEventHandler(this.BLeft_ItemClick);
			// 
			// BRight
			// 
			this.BRight.Caption = "Move right";
			this.BRight.Enabled = false;
			this.BRight.Hint = "Moves the cursor forward by one point";
			this.BRight.Id = 7;
			this.BRight.Name = "BRight";
			this.BRight.ItemClick += new ItemClickEventHandler(this.BRight_ItemClick);
			// 
			// BNextCurve
			// 
			this.BNextCurve.Caption = "Next Curve";
			this.BNextCurve.Id = 18;
			this.BNextCurve.Name = "BNextCurve";
			this.BNextCurve.ItemClick += new ItemClickEventHandler(this.BNextCurve_ItemClick);
			// 
			// BPrevCurve
			// 
			this.BPrevCurve.Caption = "Prev Curve";
			this.BPrevCurve.Id = 19;
			this.BPrevCurve.Name = "BPrevCurve";
			this.BPrevCurve.ItemClick += new ItemClickEventHandler(this.BPrevCurve_ItemClick);
			// 
			// BNextHigher
			// 
			this.BNextHigher.Caption = "Next Higher";
			this.BNextHigher.Enabled = false;
			this.BNextHigher.Id = 20;
			this.BNextHigher.Name = "BNextHigher";
			this.BNextHigher.ItemClick += new ItemClickEventHandler(this.BNextHigher_ItemClick);
			// 
			// BPrevHigher
			// 
			this.BPrevHigher.Caption = "Prev Higher";
			this.BPrevHigher.Enabled = false;
			this.BPrevHigher.Id = 22;
			this.BPrevHigher.Name = "BPrevHigher";
			this.BPrevHigher.ItemClick += new ItemClickEventHandler(this.BPrevHigher_ItemClick);
			// 
			// BNextLower
			// 
			this.BNextLower.Caption = "Next Lower";
			this.BNextLower.Enabled = false;
			this.BNextLower.Id = 21;
			this.BNextLower.Name = "BNextLower";
			this.BNextLower.ItemClick += new ItemClickEventHandler(this.BNextLower_ItemClick);
			// 
			// BPrevLower
			// 
			this.BPrevLower.Caption = "Prev Lower";
			this.BPrevLower.Enabled = false;
			this.BPrevLower.Id = 23;
			this.BPrevLower.Name = "BPrevLower";
			this.BPrevLower.ItemClick += new ItemClickEventHandler(this.BPrevLower_ItemClick);
			// 
			// BShowAll
			// 
			this.BShowAll.Caption = "Show All";
			this.BShowAll.Id = 24;
			this.BShowAll.Name = "BShowAll";
			this.BShowAll.ItemClick += new ItemClickEventHandler(this.BShowAll_ItemClick);
			// 
			// BHideSelected
			// 
			this.BHideSelected.Caption = "Hide Selected";
			this.BHideSelected.Id = 25;
			this.BHideSelected.Name = "BHideSelected";
			this.BHideSelected.ItemClick += new ItemClickEventHandler(this.BHideSelected_ItemClick);
			// 
			// BHidePhase
			// 
			this.BHidePhase.Caption = "Hide Phase";
			this.BHidePhase.Id = 27;
			this.BHidePhase.Name = "BHidePhase";
			this.BHidePhase.ItemClick += new ItemClickEventHandler(this.BHidePhase_ItemClick);
			// 
			// BHideName
			// 
			this.BHideName.Caption = "Hide Name";
			this.BHideName.Id = 28;
			this.BHideName.Name = "BHideName";
			this.BHideName.ItemClick += new ItemClickEventHandler(this.BHideName_ItemClick);
			// 
			// BHideAxis
			// 
			this.BHideAxis.Caption = "Hide Axis";
			this.BHideAxis.Id = 26;
			this.BHideAxis.Name = "BHideAxis";
			this.BHideAxis.ItemClick += new ItemClickEventHandler(this.BHideAxis_ItemClick);
			// 
			// BSetTime
			// 
			this.BSetTime.Caption = "Set Time";
			this.BSetTime.Id = 11;
			this.BSetTime.Name = "BSetTime";
			this.BSetTime.ItemClick += new ItemClickEventHandler(this.barButtonItem2_ItemClick);
			// 
			// BPrint
			// 
			this.BPrint.Caption = "Print";
			this.BPrint.Id = 9;
			this.BPrint.Name = "BPrint";
			this.BPrint.ItemClick += new ItemClickEventHandler(this.BPrint_ItemClick);
			// 
			// BPageSetup
			// 
			this.BPageSetup.Caption = "Page setup";
			this.BPageSetup.Id = 10;
			this.BPageSetup.Name = "BPageSetup";
			this.BPageSetup.ItemClick += new ItemClickEventHandler(this.BPageSetup_ItemClick);
			// 
			// BRefresh
			// 
			this.BRefresh.Caption = "Refresh";
			this.BRefresh.Hint = "Reload data and refresh graph";
			this.BRefresh.Id = 16;
			this.BRefresh.Name = "BRefresh";
			this.BRefresh.ItemClick += new ItemClickEventHandler(this.BRefresh_ItemClick);
			// 
			// BCalculateEnergy
			// 
			this.BCalculateEnergy.Caption = "Calculate Energy";
			this.BCalculateEnergy.Id = 17;
			this.BCalculateEnergy.Name = "BCalculateEnergy";
			this.BCalculateEnergy.ItemClick += new ItemClickEventHandler(this.BCalculateEnergy_ItemClick);
			// 
			// BRemoveSelected
			// 
			this.BRemoveSelected.Caption = "Remove Selected";
			this.BRemoveSelected.Id = 29;
			this.BRemoveSelected.Name = "BRemoveSelected";
			this.BRemoveSelected.ItemClick += new ItemClickEventHandler(this.BRemoveSelected_ItemClick);
			// 
			// BRemovePhase
			// 
			this.BRemovePhase.Caption = "Remove Phase";
			this.BRemovePhase.Id = 30;
			this.BRemovePhase.Name = "BRemovePhase";
			this.BRemovePhase.ItemClick += new ItemClickEventHandler(this.BRemovePhase_ItemClick);
			// 
			// BRemoveName
			// 
			this.BRemoveName.Caption = "Remove Name";
			this.BRemoveName.Id = 31;
			this.BRemoveName.Name = "BRemoveName";
			this.BRemoveName.ItemClick += new ItemClickEventHandler(this.BRemoveName_ItemClick);
			// 
			// BRemoveAxis
			// 
			this.BRemoveAxis.Caption = "Remove Axis";
			this.BRemoveAxis.Id = 32;
			this.BRemoveAxis.Name = "BRemoveAxis";
			this.BRemoveAxis.ItemClick += new ItemClickEventHandler(this.BRemoveAxis_ItemClick);
			// 
			// BsSubplot
			// 
			this.BsSubplot.Caption = "Subplot";
			this.BsSubplot.Id = 38;
			this.BsSubplot.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
			new LinkPersistInfo(this.barStaticItem1),
			new LinkPersistInfo(this.BPaneSeparateAxis),
			new LinkPersistInfo(this.BPaneSeparateCurves),
			new LinkPersistInfo(this.BPaneSeparateRecords),
			new LinkPersistInfo(this.BPaneSeparateAxisRecords),
			new LinkPersistInfo(this.BPaneSeparatePhases),
			new LinkPersistInfo(this.BPaneSeparatePhasesRecords),
			new LinkPersistInfo(this.BPaneNoSeparate)});
			this.BsSubplot.Name = "BsSubplot";
			this.BsSubplot.PaintStyle = BarItemPaintStyle.CaptionInMenu;
			// 
			// barStaticItem1
			// 
			this.barStaticItem1.Caption = "Split by:";
			this.barStaticItem1.Id = 40;
			this.barStaticItem1.ItemAppearance.Normal.FontStyleDelta = FontStyle.Bold;
			this.barStaticItem1.ItemAppearance.Normal.Options.UseFont = true;
			this.barStaticItem1.Name = "barStaticItem1";
			// 
			// BPaneSeparateAxis
			// 
			this.BPaneSeparateAxis.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparateAxis.Caption = "Axis";
			this.BPaneSeparateAxis.Down = true;
			this.BPaneSeparateAxis.GroupIndex = 1;
			this.BPaneSeparateAxis.Id = 33;
			this.BPaneSeparateAxis.Name = "BPaneSeparateAxis";
			this.BPaneSeparateAxis.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneSeparateCurves
			// 
			this.BPaneSeparateCurves.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparateCurves.Caption = "Quantities";
			this.BPaneSeparateCurves.GroupIndex = 1;
			this.BPaneSeparateCurves.Id = 34;
			this.BPaneSeparateCurves.Name = "BPaneSeparateCurves";
			this.BPaneSeparateCurves.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneSeparateRecords
			// 
			this.BPaneSeparateRecords.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparateRecords.Caption = "Records";
			this.BPaneSeparateRecords.GroupIndex = 1;
			this.BPaneSeparateRecords.Id = 35;
			this.BPaneSeparateRecords.Name = "BPaneSeparateRecords";
			this.BPaneSeparateRecords.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneSeparateAxisRecords
			// 
			this.BPaneSeparateAxisRecords.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparateAxisRecords.Caption = "Axis & Records";
			this.BPaneSeparateAxisRecords.GroupIndex = 1;
			this.BPaneSeparateAxisRecords.Id = 39;
			this.BPaneSeparateAxisRecords.ItemAppearance.Normal.Options.UseTextOptions = true;
			this.BPaneSeparateAxisRecords.ItemAppearance.Normal.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
			this.BPaneSeparateAxisRecords.Name = "BPaneSeparateAxisRecords";
			this.BPaneSeparateAxisRecords.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneSeparatePhases
			// 
			this.BPaneSeparatePhases.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparatePhases.Caption = "Phases";
			this.BPaneSeparatePhases.GroupIndex = 1;
			this.BPaneSeparatePhases.Id = 41;
			this.BPaneSeparatePhases.Name = "BPaneSeparatePhases";
			this.BPaneSeparatePhases.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneSeparatePhasesRecords
			// 
			this.BPaneSeparatePhasesRecords.ButtonStyle = BarButtonStyle.Check;
			this.BPaneSeparatePhasesRecords.Caption = "Phases & Records";
			this.BPaneSeparatePhasesRecords.GroupIndex = 1;
			this.BPaneSeparatePhasesRecords.Id = 42;
			this.BPaneSeparatePhasesRecords.ItemAppearance.Normal.Options.UseTextOptions = true;
			this.BPaneSeparatePhasesRecords.ItemAppearance.Normal.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
			this.BPaneSeparatePhasesRecords.Name = "BPaneSeparatePhasesRecords";
			this.BPaneSeparatePhasesRecords.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// BPaneNoSeparate
			// 
			this.BPaneNoSeparate.ButtonStyle = BarButtonStyle.Check;
			this.BPaneNoSeparate.Caption = "None";
			this.BPaneNoSeparate.GroupIndex = 1;
			this.BPaneNoSeparate.Id = 36;
			this.BPaneNoSeparate.Name = "BPaneNoSeparate";
			this.BPaneNoSeparate.DownChanged += new ItemClickEventHandler(this.BPaneSeparateAxis_DownChanged);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = DockStyle.Top;
			this.barDockControlTop.Location = new Point(0, 0);
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlTop.Size = new Size(1144, 36);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = DockStyle.Bottom;
			this.barDockControlBottom.Location = new Point(0, 590);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new Size(1144, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = DockStyle.Left;
			this.barDockControlLeft.Location = new Point(0, 36);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new Size(0, 554);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = DockStyle.Right;
			this.barDockControlRight.Location = new Point(1144, 36);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new Size(0, 554);
			// 
			// ZedGraf
			// 
			this.ZedGraf.Dock = DockStyle.Fill;
			this.ZedGraf.IsAutoScrollRange = true;
			this.ZedGraf.IsEnableHPan = false;
			this.ZedGraf.IsEnableVPan = false;
			this.ZedGraf.IsEnableWheelZoom = false;
			this.ZedGraf.IsShowHScrollBar = true;
			this.ZedGraf.IsShowPointValues = true;
			this.ZedGraf.IsShowVScrollBar = true;
			this.ZedGraf.IsSynchronizeXAxes = true;
			this.ZedGraf.Location = new Point(0, 0);
			this.ZedGraf.Name = "ZedGraf";
			this.ZedGraf.ScrollGrace = 0D;
			this.ZedGraf.ScrollMaxX = 0D;
			this.ZedGraf.ScrollMaxY = 0D;
			this.ZedGraf.ScrollMaxY2 = 0D;
			this.ZedGraf.ScrollMinX = 0D;
			this.ZedGraf.ScrollMinY = 0D;
			this.ZedGraf.ScrollMinY2 = 0D;
			this.ZedGraf.Size = new Size(784, 537);
			this.ZedGraf.TabIndex = 0;
			this.ZedGraf.ToolTipPopDelay = 5000;
			this.ZedGraf.UseSkinColors = true;
			this.ZedGraf.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.Graf_ContextMenuBuilder);
			this.ZedGraf.ZoomEvent += new ZedGraphControl.ZoomEventHandler(this.Graf_ZoomEvent);
			this.ZedGraf.ScrollEvent += new ScrollEventHandler(this.Graf_ScrollEvent);
			this.ZedGraf.PointValueEvent += new ZedGraphControl.PointValueHandler(this.ZedGraf_PointValueEvent);
			this.ZedGraf.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseDownEvent);
			this.ZedGraf.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseUpEvent);
			this.ZedGraf.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(this.Graf_MouseMoveEvent);
			this.ZedGraf.DragDrop += new DragEventHandler(this.Graf_DragDrop);
			this.ZedGraf.DragEnter += new DragEventHandler(this.Graf_DragEnter);
			this.ZedGraf.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Graf_PreviewKeyDown);
			this.ZedGraf.Resize += new EventHandler(this.Graf_Resize);
			// 
			// Hscroll
			// 
			this.Hscroll.Dock = DockStyle.Bottom;
			this.Hscroll.Location = new Point(0, 537);
			this.Hscroll.Name = "Hscroll";
			this.Hscroll.Size = new Size(784, 17);
			this.Hscroll.TabIndex = 4;
			this.Hscroll.Scroll += new ScrollEventHandler(this.Hscroll_Scroll);
			this.Hscroll.MouseLeave += new EventHandler(this.Hscroll_MouseLeave);
			// 
			// ticketPanel1
			// 
			this.ticketPanel1.AddCommentCollapsed = false;
			this.ticketPanel1.BorderStyle = BorderStyle.FixedSingle;
			this.ticketPanel1.Dock = DockStyle.Fill;
			this.ticketPanel1.Location = new Point(0, 0);
			this.ticketPanel1.Name = "ticketPanel1";
			this.ticketPanel1.ShowCloseButton = false;
			this.ticketPanel1.SimpleText = true;
			this.ticketPanel1.Size = new Size(350, 554);
			this.ticketPanel1.TabIndex = 0;
			this.ticketPanel1.TicketChanged += new EventHandler<TicketPanel.TicketArgs>(this.ticketPanel1_TicketChanged);
			this.ticketPanel1.TicketsDelete += new EventHandler<TicketPanel.TicketsDeleteArgs>(this.ticketPanel1_TicketsDelete);
			// 
			// cmLOG
			// 
			this.cmLOG.Name = "cmLOG";
			this.cmLOG.Size = new Size(61, 4);
			this.cmLOG.Closing += new ToolStripDropDownClosingEventHandler(this.cmLOG_Closing);
			this.cmLOG.ItemClicked += new ToolStripItemClickedEventHandler(this.cmLOG_ItemClicked);
			// 
			// timer1
			// 
			this.timer1.Interval = 1200;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// GrafN
			// 
			this.Appearance.Font = new Font("Arial", 9F);
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainerControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "GrafN";
			this.Size = new Size(1144, 590);
			this.Enter += new EventHandler(this.Graf_Enter);
			this.Leave += new EventHandler(this.Graf_Leave);
			this.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Graf_PreviewKeyDown);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
