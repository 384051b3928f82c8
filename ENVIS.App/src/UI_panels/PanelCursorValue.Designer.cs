namespace ENVIS.App.UI_panels
{
    partial class PanelCursorValue
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                try
                {
                    components.Dispose();
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex);
                }
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary> 
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.navBarControl2 = new QUADETOR.GUILib.AdvancedNavBarControl();
            this.navBarI = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer6 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCCurrent = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.autoHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bestFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GridVCurrent = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.checkPercent = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.check1 = new DevExpress.XtraBars.BarCheckItem();
            this.check2 = new DevExpress.XtraBars.BarCheckItem();
            this.check3 = new DevExpress.XtraBars.BarCheckItem();
            this.check4 = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.checkOdd = new DevExpress.XtraBars.BarCheckItem();
            this.checkEven = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.checkMin = new DevExpress.XtraBars.BarCheckItem();
            this.checkAvg = new DevExpress.XtraBars.BarCheckItem();
            this.checkMax = new DevExpress.XtraBars.BarCheckItem();
            this.bSet = new DevExpress.XtraBars.BarStaticItem();
            this.barCheckCursor1 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckCursor2 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckTable = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCVoltage = new DevExpress.XtraGrid.GridControl();
            this.GridVVoltage = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCFlicker = new DevExpress.XtraGrid.GridControl();
            this.GridVFlikr = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCPowerMinus = new DevExpress.XtraGrid.GridControl();
            this.GridVPowerMinus = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.navBarGroupControlContainer5 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCPower = new DevExpress.XtraGrid.GridControl();
            this.GridVPower = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.navBarGroupControlContainer7 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.harmonicsTable1 = new QUADETOR.GUILib.HarmonicsTable();
            this.navBarGroupControlContainer8 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCPowerPlus = new DevExpress.XtraGrid.GridControl();
            this.GridVPowerPlus = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.navBarGroupControlContainer9 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCState = new DevExpress.XtraGrid.GridControl();
            this.GridVState = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCFHarm = new DevExpress.XtraGrid.GridControl();
            this.GridVFHarm = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.navBarGroupControlContainer10 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCPowerfh = new DevExpress.XtraGrid.GridControl();
            this.GridVPowerFh = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.navBarGroupControlContainer11 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.gridCIO = new DevExpress.XtraGrid.GridControl();
            this.GridVIO = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.bandQ = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandIO = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colIO1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO9 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO10 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO11 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO12 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO13 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO14 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO15 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO16 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO17 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colIO18 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.navBarU = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarP = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarPfh = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarPp = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarPm = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarFHarm = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarFlikr = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarHarmT = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarIO = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarState = new DevExpress.XtraNavBar.NavBarGroup();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.labelControlNoData = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).BeginInit();
            this.navBarControl2.SuspendLayout();
            this.navBarGroupControlContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCCurrent)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridVCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.navBarGroupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVVoltage)).BeginInit();
            this.navBarGroupControlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCFlicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVFlikr)).BeginInit();
            this.navBarGroupControlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerMinus)).BeginInit();
            this.navBarGroupControlContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.navBarGroupControlContainer7.SuspendLayout();
            this.navBarGroupControlContainer8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerPlus)).BeginInit();
            this.navBarGroupControlContainer9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVState)).BeginInit();
            this.navBarGroupControlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCFHarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVFHarm)).BeginInit();
            this.navBarGroupControlContainer10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerfh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerFh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.navBarGroupControlContainer11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCIO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVIO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // navBarControl2
            // 
            this.navBarControl2.ActiveGroup = this.navBarI;
            this.navBarControl2.Appearance.GroupHeaderHotTracked.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.navBarControl2.Appearance.GroupHeaderHotTracked.ForeColor = System.Drawing.Color.Black;
            this.navBarControl2.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
            this.navBarControl2.Appearance.GroupHeaderHotTracked.Options.UseForeColor = true;
            this.navBarControl2.Appearance.GroupHeaderPressed.ForeColor = System.Drawing.Color.Blue;
            this.navBarControl2.Appearance.GroupHeaderPressed.Options.UseForeColor = true;
            this.navBarControl2.ContentButtonHint = null;
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer2);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer4);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer5);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer6);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer7);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer8);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer9);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer10);
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer11);
            this.navBarControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl2.ExplorerBarGroupInterval = 1;
            this.navBarControl2.ExplorerBarGroupOuterIndent = 0;
            this.navBarControl2.ExplorerBarShowGroupButtons = false;
            this.navBarControl2.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarU,
            this.navBarI,
            this.navBarP,
            this.navBarPfh,
            this.navBarPp,
            this.navBarPm,
            this.navBarFHarm,
            this.navBarFlikr,
            this.navBarHarmT,
            this.navBarIO,
            this.navBarState});
            this.navBarControl2.Location = new System.Drawing.Point(0, 22);
            this.navBarControl2.Name = "navBarControl2";
            this.navBarControl2.NavigationPaneMaxVisibleGroups = 0;
            this.navBarControl2.OptionsNavPane.ExpandedWidth = 819;
            this.navBarControl2.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl2.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.ExplorerBar;
            this.navBarControl2.ShowHintInterval = 100;
            this.navBarControl2.Size = new System.Drawing.Size(819, 639);
            this.navBarControl2.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this.navBarControl2.TabIndex = 0;
            this.navBarControl2.Text = "navBarControl2";
            this.navBarControl2.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            this.navBarControl2.Visible = false;
            // 
            // navBarI
            // 
            this.navBarI.Caption = "I,THDI";
            this.navBarI.ControlContainer = this.navBarGroupControlContainer6;
            this.navBarI.Expanded = true;
            this.navBarI.GroupClientHeight = 256;
            this.navBarI.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarI.Name = "navBarI";
            // 
            // navBarGroupControlContainer6
            // 
            this.navBarGroupControlContainer6.Controls.Add(this.gridCCurrent);
            this.navBarGroupControlContainer6.Name = "navBarGroupControlContainer6";
            this.navBarGroupControlContainer6.Size = new System.Drawing.Size(794, 252);
            this.navBarGroupControlContainer6.TabIndex = 4;
            // 
            // gridCCurrent
            // 
            this.gridCCurrent.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCCurrent.Location = new System.Drawing.Point(0, 0);
            this.gridCCurrent.MainView = this.GridVCurrent;
            this.gridCCurrent.MenuManager = this.barManager1;
            this.gridCCurrent.Name = "gridCCurrent";
            this.gridCCurrent.Size = new System.Drawing.Size(794, 252);
            this.gridCCurrent.TabIndex = 0;
            this.gridCCurrent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVCurrent});
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoHeightToolStripMenuItem,
            this.bestFitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // autoHeightToolStripMenuItem
            // 
            this.autoHeightToolStripMenuItem.Checked = true;
            this.autoHeightToolStripMenuItem.CheckOnClick = true;
            this.autoHeightToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoHeightToolStripMenuItem.Name = "autoHeightToolStripMenuItem";
            this.autoHeightToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.autoHeightToolStripMenuItem.Text = "Auto Height";
            this.autoHeightToolStripMenuItem.Click += new System.EventHandler(this.autoHeightToolStripMenuItem_Click);
            // 
            // bestFitToolStripMenuItem
            // 
            this.bestFitToolStripMenuItem.Name = "bestFitToolStripMenuItem";
            this.bestFitToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.bestFitToolStripMenuItem.Text = "Best Fit";
            this.bestFitToolStripMenuItem.Click += new System.EventHandler(this.bestFitToolStripMenuItem_Click);
            // 
            // GridVCurrent
            // 
            this.GridVCurrent.GridControl = this.gridCCurrent;
            this.GridVCurrent.Name = "GridVCurrent";
            this.GridVCurrent.OptionsCustomization.AllowBandMoving = false;
            this.GridVCurrent.OptionsCustomization.AllowColumnMoving = false;
            this.GridVCurrent.OptionsCustomization.AllowFilter = false;
            this.GridVCurrent.OptionsCustomization.AllowSort = false;
            this.GridVCurrent.OptionsDetail.EnableMasterViewMode = false;
            this.GridVCurrent.OptionsMenu.EnableColumnMenu = false;
            this.GridVCurrent.OptionsSelection.MultiSelect = true;
            this.GridVCurrent.OptionsView.ShowDetailButtons = false;
            this.GridVCurrent.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVCurrent.OptionsView.ShowGroupPanel = false;
            this.GridVCurrent.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVCurrent.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.checkPercent,
            this.check1,
            this.check2,
            this.check3,
            this.check4,
            this.barStaticItem1,
            this.barStaticItem3,
            this.checkOdd,
            this.checkEven,
            this.barStaticItem4,
            this.checkAvg,
            this.checkMin,
            this.checkMax,
            this.bSet,
            this.barStaticItem2,
            this.barCheckCursor1,
            this.barCheckCursor2,
            this.barCheckTable});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 53;
            // 
            // bar2
            // 
            this.bar2.BarItemHorzIndent = 3;
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.checkPercent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.check1),
            new DevExpress.XtraBars.LinkPersistInfo(this.check2),
            new DevExpress.XtraBars.LinkPersistInfo(this.check3),
            new DevExpress.XtraBars.LinkPersistInfo(this.check4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkOdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkEven),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkMin),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkAvg),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkMax),
            new DevExpress.XtraBars.LinkPersistInfo(this.bSet),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeepBeginsGroup, this.barCheckCursor1, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckCursor2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckTable)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // checkPercent
            // 
            this.checkPercent.Caption = "%";
            this.checkPercent.Id = 4;
            this.checkPercent.Name = "checkPercent";
            this.checkPercent.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckPercent_CheckedChanged);
            this.checkPercent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "Phase:";
            this.barStaticItem1.Id = 19;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // check1
            // 
            this.check1.BindableChecked = true;
            this.check1.Caption = "L1";
            this.check1.Checked = true;
            this.check1.Id = 14;
            this.check1.Name = "check1";
            this.check1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check2
            // 
            this.check2.BindableChecked = true;
            this.check2.Caption = "L2";
            this.check2.Checked = true;
            this.check2.Id = 15;
            this.check2.Name = "check2";
            this.check2.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check3
            // 
            this.check3.BindableChecked = true;
            this.check3.Caption = "L3";
            this.check3.Checked = true;
            this.check3.Id = 16;
            this.check3.Name = "check3";
            this.check3.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // check4
            // 
            this.check4.BindableChecked = true;
            this.check4.Caption = "N";
            this.check4.Checked = true;
            this.check4.Id = 17;
            this.check4.Name = "check4";
            this.check4.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.check1_CheckedChanged);
            this.check4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = " ";
            this.barStaticItem3.Id = 21;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // checkOdd
            // 
            this.checkOdd.BindableChecked = true;
            this.checkOdd.Caption = "odd";
            this.checkOdd.Checked = true;
            this.checkOdd.Id = 22;
            this.checkOdd.Name = "checkOdd";
            this.checkOdd.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckOddEven_CheckedChanged);
            this.checkOdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkEven
            // 
            this.checkEven.BindableChecked = true;
            this.checkEven.Caption = "even";
            this.checkEven.Checked = true;
            this.checkEven.Id = 23;
            this.checkEven.Name = "checkEven";
            this.checkEven.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckOddEven_CheckedChanged);
            this.checkEven.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Caption = " ";
            this.barStaticItem4.Id = 24;
            this.barStaticItem4.Name = "barStaticItem4";
            // 
            // checkMin
            // 
            this.checkMin.BindableChecked = true;
            this.checkMin.Caption = "min";
            this.checkMin.Checked = true;
            this.checkMin.Id = 26;
            this.checkMin.Name = "checkMin";
            this.checkMin.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckAvgMinMax_CheckedChanged);
            this.checkMin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkAvg
            // 
            this.checkAvg.BindableChecked = true;
            this.checkAvg.Caption = "avg";
            this.checkAvg.Checked = true;
            this.checkAvg.Id = 25;
            this.checkAvg.Name = "checkAvg";
            this.checkAvg.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckAvgMinMax_CheckedChanged);
            this.checkAvg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // checkMax
            // 
            this.checkMax.BindableChecked = true;
            this.checkMax.Caption = "max";
            this.checkMax.Checked = true;
            this.checkMax.Id = 27;
            this.checkMax.Name = "checkMax";
            this.checkMax.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckAvgMinMax_CheckedChanged);
            this.checkMax.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkPercent_ItemClick);
            // 
            // bSet
            // 
            this.bSet.Caption = "Feeder:";
            this.bSet.Id = 28;
            this.bSet.Name = "bSet";
            this.bSet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barCheckCursor1
            // 
            this.barCheckCursor1.Caption = "Cur1";
            this.barCheckCursor1.Enabled = false;
            this.barCheckCursor1.GroupIndex = 1;
            this.barCheckCursor1.Id = 48;
            this.barCheckCursor1.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Red;
            this.barCheckCursor1.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barCheckCursor1.Name = "barCheckCursor1";
            this.barCheckCursor1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor1_ItemClick);
            // 
            // barCheckCursor2
            // 
            this.barCheckCursor2.Caption = "Cur2";
            this.barCheckCursor2.Enabled = false;
            this.barCheckCursor2.GroupIndex = 1;
            this.barCheckCursor2.Id = 49;
            this.barCheckCursor2.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Blue;
            this.barCheckCursor2.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barCheckCursor2.Name = "barCheckCursor2";
            this.barCheckCursor2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor1_ItemClick);
            // 
            // barCheckTable
            // 
            this.barCheckTable.BindableChecked = true;
            this.barCheckTable.Caption = "Chart";
            this.barCheckTable.Checked = true;
            this.barCheckTable.Enabled = false;
            this.barCheckTable.GroupIndex = 1;
            this.barCheckTable.Id = 50;
            this.barCheckTable.Name = "barCheckTable";
            this.barCheckTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckCursor1_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(819, 22);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 661);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(819, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 639);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(819, 22);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 639);
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStaticItem2.Id = 43;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.Size = new System.Drawing.Size(32, 0);
            this.barStaticItem2.Width = 32;
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.gridCVoltage);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer1.Size = new System.Drawing.Size(794, 303);
            this.navBarGroupControlContainer1.TabIndex = 0;
            // 
            // gridCVoltage
            // 
            this.gridCVoltage.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCVoltage.Location = new System.Drawing.Point(0, 0);
            this.gridCVoltage.MainView = this.GridVVoltage;
            this.gridCVoltage.MenuManager = this.barManager1;
            this.gridCVoltage.Name = "gridCVoltage";
            this.gridCVoltage.Size = new System.Drawing.Size(794, 303);
            this.gridCVoltage.TabIndex = 0;
            this.gridCVoltage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVVoltage});
            // 
            // GridVVoltage
            // 
            this.GridVVoltage.GridControl = this.gridCVoltage;
            this.GridVVoltage.Name = "GridVVoltage";
            this.GridVVoltage.OptionsCustomization.AllowBandMoving = false;
            this.GridVVoltage.OptionsCustomization.AllowColumnMoving = false;
            this.GridVVoltage.OptionsCustomization.AllowFilter = false;
            this.GridVVoltage.OptionsCustomization.AllowSort = false;
            this.GridVVoltage.OptionsDetail.EnableMasterViewMode = false;
            this.GridVVoltage.OptionsMenu.EnableColumnMenu = false;
            this.GridVVoltage.OptionsSelection.MultiSelect = true;
            this.GridVVoltage.OptionsView.ShowDetailButtons = false;
            this.GridVVoltage.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVVoltage.OptionsView.ShowGroupPanel = false;
            this.GridVVoltage.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVVoltage.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.gridCFlicker);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer2.Size = new System.Drawing.Size(794, 136);
            this.navBarGroupControlContainer2.TabIndex = 1;
            // 
            // gridCFlicker
            // 
            this.gridCFlicker.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCFlicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCFlicker.Location = new System.Drawing.Point(0, 0);
            this.gridCFlicker.MainView = this.GridVFlikr;
            this.gridCFlicker.MenuManager = this.barManager1;
            this.gridCFlicker.Name = "gridCFlicker";
            this.gridCFlicker.Size = new System.Drawing.Size(794, 136);
            this.gridCFlicker.TabIndex = 0;
            this.gridCFlicker.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVFlikr});
            // 
            // GridVFlikr
            // 
            this.GridVFlikr.GridControl = this.gridCFlicker;
            this.GridVFlikr.Name = "GridVFlikr";
            this.GridVFlikr.OptionsCustomization.AllowBandMoving = false;
            this.GridVFlikr.OptionsCustomization.AllowColumnMoving = false;
            this.GridVFlikr.OptionsCustomization.AllowFilter = false;
            this.GridVFlikr.OptionsCustomization.AllowSort = false;
            this.GridVFlikr.OptionsDetail.EnableMasterViewMode = false;
            this.GridVFlikr.OptionsMenu.EnableColumnMenu = false;
            this.GridVFlikr.OptionsSelection.MultiSelect = true;
            this.GridVFlikr.OptionsView.ShowDetailButtons = false;
            this.GridVFlikr.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVFlikr.OptionsView.ShowGroupPanel = false;
            this.GridVFlikr.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVFlikr.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // navBarGroupControlContainer4
            // 
            this.navBarGroupControlContainer4.Controls.Add(this.gridCPowerMinus);
            this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
            this.navBarGroupControlContainer4.Size = new System.Drawing.Size(794, 236);
            this.navBarGroupControlContainer4.TabIndex = 2;
            // 
            // gridCPowerMinus
            // 
            this.gridCPowerMinus.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCPowerMinus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCPowerMinus.Location = new System.Drawing.Point(0, 0);
            this.gridCPowerMinus.MainView = this.GridVPowerMinus;
            this.gridCPowerMinus.MenuManager = this.barManager1;
            this.gridCPowerMinus.Name = "gridCPowerMinus";
            this.gridCPowerMinus.Size = new System.Drawing.Size(794, 236);
            this.gridCPowerMinus.TabIndex = 0;
            this.gridCPowerMinus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVPowerMinus});
            // 
            // GridVPowerMinus
            // 
            this.GridVPowerMinus.GridControl = this.gridCPowerMinus;
            this.GridVPowerMinus.Name = "GridVPowerMinus";
            this.GridVPowerMinus.OptionsCustomization.AllowBandMoving = false;
            this.GridVPowerMinus.OptionsDetail.EnableMasterViewMode = false;
            this.GridVPowerMinus.OptionsSelection.MultiSelect = true;
            this.GridVPowerMinus.OptionsView.ShowDetailButtons = false;
            this.GridVPowerMinus.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVPowerMinus.OptionsView.ShowGroupPanel = false;
            this.GridVPowerMinus.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVPowerMinus.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // navBarGroupControlContainer5
            // 
            this.navBarGroupControlContainer5.Controls.Add(this.gridCPower);
            this.navBarGroupControlContainer5.Name = "navBarGroupControlContainer5";
            this.navBarGroupControlContainer5.Size = new System.Drawing.Size(794, 236);
            this.navBarGroupControlContainer5.TabIndex = 3;
            // 
            // gridCPower
            // 
            this.gridCPower.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCPower.Location = new System.Drawing.Point(0, 0);
            this.gridCPower.MainView = this.GridVPower;
            this.gridCPower.MenuManager = this.barManager1;
            this.gridCPower.Name = "gridCPower";
            this.gridCPower.Size = new System.Drawing.Size(794, 236);
            this.gridCPower.TabIndex = 0;
            this.gridCPower.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVPower,
            this.gridView2});
            // 
            // GridVPower
            // 
            this.GridVPower.GridControl = this.gridCPower;
            this.GridVPower.Name = "GridVPower";
            this.GridVPower.OptionsCustomization.AllowBandMoving = false;
            this.GridVPower.OptionsCustomization.AllowColumnMoving = false;
            this.GridVPower.OptionsCustomization.AllowFilter = false;
            this.GridVPower.OptionsCustomization.AllowSort = false;
            this.GridVPower.OptionsDetail.EnableMasterViewMode = false;
            this.GridVPower.OptionsMenu.EnableColumnMenu = false;
            this.GridVPower.OptionsSelection.MultiSelect = true;
            this.GridVPower.OptionsView.ShowDetailButtons = false;
            this.GridVPower.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVPower.OptionsView.ShowGroupPanel = false;
            this.GridVPower.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVPower.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridCPower;
            this.gridView2.Name = "gridView2";
            // 
            // navBarGroupControlContainer7
            // 
            this.navBarGroupControlContainer7.Controls.Add(this.harmonicsTable1);
            this.navBarGroupControlContainer7.Name = "navBarGroupControlContainer7";
            this.navBarGroupControlContainer7.Size = new System.Drawing.Size(794, 184);
            this.navBarGroupControlContainer7.TabIndex = 5;
            // 
            // harmonicsTable1
            // 
            this.harmonicsTable1.colors = null;
            this.harmonicsTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.harmonicsTable1.Location = new System.Drawing.Point(0, 0);
            this.harmonicsTable1.Name = "harmonicsTable1";
            this.harmonicsTable1.Size = new System.Drawing.Size(794, 184);
            this.harmonicsTable1.TabIndex = 0;
            // 
            // navBarGroupControlContainer8
            // 
            this.navBarGroupControlContainer8.Controls.Add(this.gridCPowerPlus);
            this.navBarGroupControlContainer8.Name = "navBarGroupControlContainer8";
            this.navBarGroupControlContainer8.Size = new System.Drawing.Size(794, 236);
            this.navBarGroupControlContainer8.TabIndex = 6;
            // 
            // gridCPowerPlus
            // 
            this.gridCPowerPlus.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCPowerPlus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCPowerPlus.Location = new System.Drawing.Point(0, 0);
            this.gridCPowerPlus.MainView = this.GridVPowerPlus;
            this.gridCPowerPlus.MenuManager = this.barManager1;
            this.gridCPowerPlus.Name = "gridCPowerPlus";
            this.gridCPowerPlus.Size = new System.Drawing.Size(794, 236);
            this.gridCPowerPlus.TabIndex = 1;
            this.gridCPowerPlus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVPowerPlus});
            // 
            // GridVPowerPlus
            // 
            this.GridVPowerPlus.GridControl = this.gridCPowerPlus;
            this.GridVPowerPlus.Name = "GridVPowerPlus";
            this.GridVPowerPlus.OptionsCustomization.AllowBandMoving = false;
            this.GridVPowerPlus.OptionsDetail.EnableMasterViewMode = false;
            this.GridVPowerPlus.OptionsSelection.MultiSelect = true;
            this.GridVPowerPlus.OptionsView.ShowDetailButtons = false;
            this.GridVPowerPlus.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVPowerPlus.OptionsView.ShowGroupPanel = false;
            this.GridVPowerPlus.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVPowerPlus.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // navBarGroupControlContainer9
            // 
            this.navBarGroupControlContainer9.Controls.Add(this.gridCState);
            this.navBarGroupControlContainer9.Name = "navBarGroupControlContainer9";
            this.navBarGroupControlContainer9.Size = new System.Drawing.Size(794, 131);
            this.navBarGroupControlContainer9.TabIndex = 7;
            // 
            // gridCState
            // 
            this.gridCState.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCState.Location = new System.Drawing.Point(0, 0);
            this.gridCState.MainView = this.GridVState;
            this.gridCState.MenuManager = this.barManager1;
            this.gridCState.Name = "gridCState";
            this.gridCState.Size = new System.Drawing.Size(794, 131);
            this.gridCState.TabIndex = 1;
            this.gridCState.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVState});
            // 
            // GridVState
            // 
            this.GridVState.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand4});
            this.GridVState.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.bandedGridColumn1,
            this.bandedGridColumn2});
            this.GridVState.GridControl = this.gridCState;
            this.GridVState.Name = "GridVState";
            this.GridVState.OptionsBehavior.Editable = false;
            this.GridVState.OptionsBehavior.ReadOnly = true;
            this.GridVState.OptionsCustomization.AllowColumnMoving = false;
            this.GridVState.OptionsCustomization.AllowFilter = false;
            this.GridVState.OptionsCustomization.AllowGroup = false;
            this.GridVState.OptionsCustomization.AllowSort = false;
            this.GridVState.OptionsDetail.EnableMasterViewMode = false;
            this.GridVState.OptionsMenu.EnableColumnMenu = false;
            this.GridVState.OptionsSelection.MultiSelect = true;
            this.GridVState.OptionsView.ShowBands = false;
            this.GridVState.OptionsView.ShowColumnHeaders = false;
            this.GridVState.OptionsView.ShowDetailButtons = false;
            this.GridVState.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVState.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand4
            // 
            this.gridBand4.Caption = "gridBand4";
            this.gridBand4.Columns.Add(this.bandedGridColumn1);
            this.gridBand4.Columns.Add(this.bandedGridColumn2);
            this.gridBand4.Name = "gridBand4";
            this.gridBand4.VisibleIndex = 0;
            this.gridBand4.Width = 432;
            // 
            // bandedGridColumn1
            // 
            this.bandedGridColumn1.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.bandedGridColumn1.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bandedGridColumn1.AppearanceCell.Options.UseBackColor = true;
            this.bandedGridColumn1.AppearanceCell.Options.UseFont = true;
            this.bandedGridColumn1.Caption = "Quantity";
            this.bandedGridColumn1.FieldName = "name";
            this.bandedGridColumn1.Name = "bandedGridColumn1";
            this.bandedGridColumn1.Visible = true;
            this.bandedGridColumn1.Width = 100;
            // 
            // bandedGridColumn2
            // 
            this.bandedGridColumn2.Caption = "value";
            this.bandedGridColumn2.FieldName = "val";
            this.bandedGridColumn2.Name = "bandedGridColumn2";
            this.bandedGridColumn2.Visible = true;
            this.bandedGridColumn2.Width = 332;
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.gridCFHarm);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Size = new System.Drawing.Size(794, 196);
            this.navBarGroupControlContainer3.TabIndex = 9;
            // 
            // gridCFHarm
            // 
            this.gridCFHarm.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCFHarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCFHarm.Location = new System.Drawing.Point(0, 0);
            this.gridCFHarm.MainView = this.GridVFHarm;
            this.gridCFHarm.MenuManager = this.barManager1;
            this.gridCFHarm.Name = "gridCFHarm";
            this.gridCFHarm.Size = new System.Drawing.Size(794, 196);
            this.gridCFHarm.TabIndex = 1;
            this.gridCFHarm.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVFHarm});
            // 
            // GridVFHarm
            // 
            this.GridVFHarm.GridControl = this.gridCFHarm;
            this.GridVFHarm.Name = "GridVFHarm";
            this.GridVFHarm.OptionsCustomization.AllowBandMoving = false;
            this.GridVFHarm.OptionsCustomization.AllowColumnMoving = false;
            this.GridVFHarm.OptionsCustomization.AllowFilter = false;
            this.GridVFHarm.OptionsCustomization.AllowSort = false;
            this.GridVFHarm.OptionsDetail.EnableMasterViewMode = false;
            this.GridVFHarm.OptionsMenu.EnableColumnMenu = false;
            this.GridVFHarm.OptionsSelection.MultiSelect = true;
            this.GridVFHarm.OptionsView.ShowDetailButtons = false;
            this.GridVFHarm.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVFHarm.OptionsView.ShowGroupPanel = false;
            this.GridVFHarm.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVFHarm.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // navBarGroupControlContainer10
            // 
            this.navBarGroupControlContainer10.Controls.Add(this.gridCPowerfh);
            this.navBarGroupControlContainer10.Name = "navBarGroupControlContainer10";
            this.navBarGroupControlContainer10.Size = new System.Drawing.Size(794, 196);
            this.navBarGroupControlContainer10.TabIndex = 11;
            // 
            // gridCPowerfh
            // 
            this.gridCPowerfh.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCPowerfh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCPowerfh.Location = new System.Drawing.Point(0, 0);
            this.gridCPowerfh.MainView = this.GridVPowerFh;
            this.gridCPowerfh.MenuManager = this.barManager1;
            this.gridCPowerfh.Name = "gridCPowerfh";
            this.gridCPowerfh.Size = new System.Drawing.Size(794, 196);
            this.gridCPowerfh.TabIndex = 1;
            this.gridCPowerfh.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVPowerFh,
            this.gridView3});
            // 
            // GridVPowerFh
            // 
            this.GridVPowerFh.GridControl = this.gridCPowerfh;
            this.GridVPowerFh.Name = "GridVPowerFh";
            this.GridVPowerFh.OptionsCustomization.AllowBandMoving = false;
            this.GridVPowerFh.OptionsCustomization.AllowColumnMoving = false;
            this.GridVPowerFh.OptionsCustomization.AllowFilter = false;
            this.GridVPowerFh.OptionsCustomization.AllowSort = false;
            this.GridVPowerFh.OptionsDetail.EnableMasterViewMode = false;
            this.GridVPowerFh.OptionsMenu.EnableColumnMenu = false;
            this.GridVPowerFh.OptionsSelection.MultiSelect = true;
            this.GridVPowerFh.OptionsView.ShowDetailButtons = false;
            this.GridVPowerFh.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVPowerFh.OptionsView.ShowGroupPanel = false;
            this.GridVPowerFh.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVPowerFh.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVVoltage_CustomColumnDisplayText);
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridCPowerfh;
            this.gridView3.Name = "gridView3";
            // 
            // navBarGroupControlContainer11
            // 
            this.navBarGroupControlContainer11.Controls.Add(this.gridCIO);
            this.navBarGroupControlContainer11.Name = "navBarGroupControlContainer11";
            this.navBarGroupControlContainer11.Size = new System.Drawing.Size(794, 131);
            this.navBarGroupControlContainer11.TabIndex = 13;
            // 
            // gridCIO
            // 
            this.gridCIO.ContextMenuStrip = this.contextMenuStrip1;
            this.gridCIO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCIO.Location = new System.Drawing.Point(0, 0);
            this.gridCIO.MainView = this.GridVIO;
            this.gridCIO.MenuManager = this.barManager1;
            this.gridCIO.Name = "gridCIO";
            this.gridCIO.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.gridCIO.Size = new System.Drawing.Size(794, 131);
            this.gridCIO.TabIndex = 1;
            this.gridCIO.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridVIO});
            // 
            // GridVIO
            // 
            this.GridVIO.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandQ,
            this.bandIO});
            this.GridVIO.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colName,
            this.colIO1,
            this.colIO2,
            this.colIO3,
            this.colIO4,
            this.colIO5,
            this.colIO6,
            this.colIO7,
            this.colIO8,
            this.colIO9,
            this.colIO10,
            this.colIO11,
            this.colIO12,
            this.colIO13,
            this.colIO14,
            this.colIO15,
            this.colIO16,
            this.colIO17,
            this.colIO18});
            this.GridVIO.GridControl = this.gridCIO;
            this.GridVIO.Name = "GridVIO";
            this.GridVIO.OptionsCustomization.AllowBandMoving = false;
            this.GridVIO.OptionsCustomization.AllowColumnMoving = false;
            this.GridVIO.OptionsCustomization.AllowFilter = false;
            this.GridVIO.OptionsCustomization.AllowSort = false;
            this.GridVIO.OptionsDetail.EnableMasterViewMode = false;
            this.GridVIO.OptionsMenu.EnableColumnMenu = false;
            this.GridVIO.OptionsSelection.MultiSelect = true;
            this.GridVIO.OptionsView.ShowBands = false;
            this.GridVIO.OptionsView.ShowDetailButtons = false;
            this.GridVIO.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.GridVIO.OptionsView.ShowGroupPanel = false;
            this.GridVIO.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.GridVIO_CustomDrawColumnHeader);
            this.GridVIO.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridVVoltage_CustomDrawCell);
            this.GridVIO.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.GridVIO_CustomRowCellEdit);
            this.GridVIO.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridVIO_CustomColumnDisplayText);
            // 
            // bandQ
            // 
            this.bandQ.Columns.Add(this.colName);
            this.bandQ.Name = "bandQ";
            this.bandQ.VisibleIndex = 0;
            this.bandQ.Width = 75;
            // 
            // colName
            // 
            this.colName.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.colName.AppearanceCell.Options.UseBackColor = true;
            this.colName.Caption = " ";
            this.colName.FieldName = "o1";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            // 
            // bandIO
            // 
            this.bandIO.Columns.Add(this.colIO1);
            this.bandIO.Columns.Add(this.colIO2);
            this.bandIO.Columns.Add(this.colIO3);
            this.bandIO.Columns.Add(this.colIO4);
            this.bandIO.Columns.Add(this.colIO5);
            this.bandIO.Columns.Add(this.colIO6);
            this.bandIO.Columns.Add(this.colIO7);
            this.bandIO.Columns.Add(this.colIO8);
            this.bandIO.Columns.Add(this.colIO9);
            this.bandIO.Columns.Add(this.colIO10);
            this.bandIO.Columns.Add(this.colIO11);
            this.bandIO.Columns.Add(this.colIO12);
            this.bandIO.Columns.Add(this.colIO13);
            this.bandIO.Columns.Add(this.colIO14);
            this.bandIO.Columns.Add(this.colIO15);
            this.bandIO.Columns.Add(this.colIO16);
            this.bandIO.Columns.Add(this.colIO17);
            this.bandIO.Columns.Add(this.colIO18);
            this.bandIO.Name = "bandIO";
            this.bandIO.VisibleIndex = 1;
            this.bandIO.Width = 360;
            // 
            // colIO1
            // 
            this.colIO1.Caption = "1";
            this.colIO1.FieldName = "o2";
            this.colIO1.Name = "colIO1";
            this.colIO1.OptionsColumn.AllowEdit = false;
            this.colIO1.OptionsColumn.ReadOnly = true;
            this.colIO1.Visible = true;
            this.colIO1.Width = 20;
            // 
            // colIO2
            // 
            this.colIO2.Caption = "2";
            this.colIO2.FieldName = "o3";
            this.colIO2.Name = "colIO2";
            this.colIO2.OptionsColumn.AllowEdit = false;
            this.colIO2.OptionsColumn.ReadOnly = true;
            this.colIO2.Visible = true;
            this.colIO2.Width = 20;
            // 
            // colIO3
            // 
            this.colIO3.Caption = "3";
            this.colIO3.FieldName = "o4";
            this.colIO3.Name = "colIO3";
            this.colIO3.OptionsColumn.AllowEdit = false;
            this.colIO3.OptionsColumn.ReadOnly = true;
            this.colIO3.Visible = true;
            this.colIO3.Width = 20;
            // 
            // colIO4
            // 
            this.colIO4.Caption = "4";
            this.colIO4.FieldName = "o5";
            this.colIO4.Name = "colIO4";
            this.colIO4.OptionsColumn.AllowEdit = false;
            this.colIO4.OptionsColumn.ReadOnly = true;
            this.colIO4.Visible = true;
            this.colIO4.Width = 20;
            // 
            // colIO5
            // 
            this.colIO5.Caption = "5";
            this.colIO5.FieldName = "o6";
            this.colIO5.Name = "colIO5";
            this.colIO5.OptionsColumn.AllowEdit = false;
            this.colIO5.OptionsColumn.ReadOnly = true;
            this.colIO5.Visible = true;
            this.colIO5.Width = 20;
            // 
            // colIO6
            // 
            this.colIO6.Caption = "6";
            this.colIO6.FieldName = "o7";
            this.colIO6.Name = "colIO6";
            this.colIO6.OptionsColumn.AllowEdit = false;
            this.colIO6.OptionsColumn.ReadOnly = true;
            this.colIO6.Visible = true;
            this.colIO6.Width = 20;
            // 
            // colIO7
            // 
            this.colIO7.Caption = "7";
            this.colIO7.FieldName = "o8";
            this.colIO7.Name = "colIO7";
            this.colIO7.OptionsColumn.AllowEdit = false;
            this.colIO7.OptionsColumn.ReadOnly = true;
            this.colIO7.Visible = true;
            this.colIO7.Width = 20;
            // 
            // colIO8
            // 
            this.colIO8.Caption = "8";
            this.colIO8.FieldName = "o9";
            this.colIO8.Name = "colIO8";
            this.colIO8.OptionsColumn.AllowEdit = false;
            this.colIO8.OptionsColumn.ReadOnly = true;
            this.colIO8.Visible = true;
            this.colIO8.Width = 20;
            // 
            // colIO9
            // 
            this.colIO9.Caption = "9";
            this.colIO9.FieldName = "o10";
            this.colIO9.Name = "colIO9";
            this.colIO9.OptionsColumn.AllowEdit = false;
            this.colIO9.OptionsColumn.ReadOnly = true;
            this.colIO9.Visible = true;
            this.colIO9.Width = 20;
            // 
            // colIO10
            // 
            this.colIO10.Caption = "10";
            this.colIO10.FieldName = "o11";
            this.colIO10.Name = "colIO10";
            this.colIO10.OptionsColumn.AllowEdit = false;
            this.colIO10.OptionsColumn.ReadOnly = true;
            this.colIO10.Visible = true;
            this.colIO10.Width = 20;
            // 
            // colIO11
            // 
            this.colIO11.Caption = "11";
            this.colIO11.FieldName = "o12";
            this.colIO11.Name = "colIO11";
            this.colIO11.OptionsColumn.AllowEdit = false;
            this.colIO11.OptionsColumn.ReadOnly = true;
            this.colIO11.Visible = true;
            this.colIO11.Width = 20;
            // 
            // colIO12
            // 
            this.colIO12.Caption = "12";
            this.colIO12.FieldName = "o13";
            this.colIO12.Name = "colIO12";
            this.colIO12.OptionsColumn.AllowEdit = false;
            this.colIO12.OptionsColumn.ReadOnly = true;
            this.colIO12.Visible = true;
            this.colIO12.Width = 20;
            // 
            // colIO13
            // 
            this.colIO13.Caption = "13";
            this.colIO13.FieldName = "o14";
            this.colIO13.Name = "colIO13";
            this.colIO13.OptionsColumn.AllowEdit = false;
            this.colIO13.OptionsColumn.ReadOnly = true;
            this.colIO13.Visible = true;
            this.colIO13.Width = 20;
            // 
            // colIO14
            // 
            this.colIO14.Caption = "14";
            this.colIO14.FieldName = "o15";
            this.colIO14.Name = "colIO14";
            this.colIO14.OptionsColumn.AllowEdit = false;
            this.colIO14.OptionsColumn.ReadOnly = true;
            this.colIO14.Visible = true;
            this.colIO14.Width = 20;
            // 
            // colIO15
            // 
            this.colIO15.Caption = "15";
            this.colIO15.FieldName = "o16";
            this.colIO15.Name = "colIO15";
            this.colIO15.OptionsColumn.AllowEdit = false;
            this.colIO15.OptionsColumn.ReadOnly = true;
            this.colIO15.Visible = true;
            this.colIO15.Width = 20;
            // 
            // colIO16
            // 
            this.colIO16.Caption = "16";
            this.colIO16.FieldName = "o17";
            this.colIO16.Name = "colIO16";
            this.colIO16.OptionsColumn.AllowEdit = false;
            this.colIO16.OptionsColumn.ReadOnly = true;
            this.colIO16.Visible = true;
            this.colIO16.Width = 20;
            // 
            // colIO17
            // 
            this.colIO17.Caption = "17";
            this.colIO17.FieldName = "o18";
            this.colIO17.Name = "colIO17";
            this.colIO17.OptionsColumn.AllowEdit = false;
            this.colIO17.OptionsColumn.ReadOnly = true;
            this.colIO17.Visible = true;
            this.colIO17.Width = 20;
            // 
            // colIO18
            // 
            this.colIO18.Caption = "18";
            this.colIO18.FieldName = "o19";
            this.colIO18.Name = "colIO18";
            this.colIO18.OptionsColumn.AllowEdit = false;
            this.colIO18.OptionsColumn.ReadOnly = true;
            this.colIO18.Visible = true;
            this.colIO18.Width = 20;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AllowGrayed = true;
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.DisplayValueGrayed = "XXX";
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            this.repositoryItemCheckEdit2.NullText = "YYY";
            // 
            // navBarU
            // 
            this.navBarU.Caption = "U,f,T";
            this.navBarU.ControlContainer = this.navBarGroupControlContainer1;
            this.navBarU.Expanded = true;
            this.navBarU.GroupClientHeight = 307;
            this.navBarU.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarU.Name = "navBarU";
            // 
            // navBarP
            // 
            this.navBarP.Caption = "P,Q,S,PF";
            this.navBarP.ControlContainer = this.navBarGroupControlContainer5;
            this.navBarP.Expanded = true;
            this.navBarP.GroupClientHeight = 240;
            this.navBarP.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarP.Name = "navBarP";
            // 
            // navBarPfh
            // 
            this.navBarPfh.Caption = "Pfh,Qfh,D, cos";
            this.navBarPfh.ControlContainer = this.navBarGroupControlContainer10;
            this.navBarPfh.Expanded = true;
            this.navBarPfh.GroupClientHeight = 200;
            this.navBarPfh.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarPfh.Name = "navBarPfh";
            // 
            // navBarPp
            // 
            this.navBarPp.Caption = "P,Q+";
            this.navBarPp.ControlContainer = this.navBarGroupControlContainer8;
            this.navBarPp.Expanded = true;
            this.navBarPp.GroupClientHeight = 240;
            this.navBarPp.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarPp.Name = "navBarPp";
            this.navBarPp.Visible = false;
            // 
            // navBarPm
            // 
            this.navBarPm.Caption = "P,Q-";
            this.navBarPm.ControlContainer = this.navBarGroupControlContainer4;
            this.navBarPm.Expanded = true;
            this.navBarPm.GroupClientHeight = 240;
            this.navBarPm.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarPm.Name = "navBarPm";
            this.navBarPm.Visible = false;
            // 
            // navBarFHarm
            // 
            this.navBarFHarm.Caption = "Fundamental Harmonic";
            this.navBarFHarm.ControlContainer = this.navBarGroupControlContainer3;
            this.navBarFHarm.Expanded = true;
            this.navBarFHarm.GroupClientHeight = 200;
            this.navBarFHarm.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarFHarm.Name = "navBarFHarm";
            // 
            // navBarFlikr
            // 
            this.navBarFlikr.Caption = "Flicker,unb";
            this.navBarFlikr.ControlContainer = this.navBarGroupControlContainer2;
            this.navBarFlikr.Expanded = true;
            this.navBarFlikr.GroupClientHeight = 140;
            this.navBarFlikr.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarFlikr.Name = "navBarFlikr";
            // 
            // navBarHarmT
            // 
            this.navBarHarmT.Caption = "Harmonics";
            this.navBarHarmT.ControlContainer = this.navBarGroupControlContainer7;
            this.navBarHarmT.Expanded = true;
            this.navBarHarmT.GroupClientHeight = 188;
            this.navBarHarmT.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarHarmT.Name = "navBarHarmT";
            // 
            // navBarIO
            // 
            this.navBarIO.Caption = "IO";
            this.navBarIO.ControlContainer = this.navBarGroupControlContainer11;
            this.navBarIO.Expanded = true;
            this.navBarIO.GroupClientHeight = 135;
            this.navBarIO.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarIO.Name = "navBarIO";
            // 
            // navBarState
            // 
            this.navBarState.Caption = "State";
            this.navBarState.ControlContainer = this.navBarGroupControlContainer9;
            this.navBarState.Expanded = true;
            this.navBarState.GroupClientHeight = 135;
            this.navBarState.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarState.Name = "navBarState";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = -1;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand2";
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = -1;
            // 
            // gridBand3
            // 
            this.gridBand3.Caption = "gridBand3";
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.VisibleIndex = -1;
            // 
            // labelControlNoData
            // 
            this.labelControlNoData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlNoData.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.labelControlNoData.Appearance.FontSizeDelta = 6;
            this.labelControlNoData.Appearance.Options.UseFont = true;
            this.labelControlNoData.Appearance.Options.UseTextOptions = true;
            this.labelControlNoData.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlNoData.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlNoData.Location = new System.Drawing.Point(0, 343);
            this.labelControlNoData.Name = "labelControlNoData";
            this.labelControlNoData.Size = new System.Drawing.Size(819, 25);
            this.labelControlNoData.TabIndex = 5;
            this.labelControlNoData.Text = "No Data";
            // 
            // PanelCursorValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navBarControl2);
            this.Controls.Add(this.labelControlNoData);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PanelCursorValue";
            this.Size = new System.Drawing.Size(819, 661);
            this.VisibleChanged += new System.EventHandler(this.PanelCursorGraph_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).EndInit();
            this.navBarControl2.ResumeLayout(false);
            this.navBarGroupControlContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCCurrent)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridVCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.navBarGroupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVVoltage)).EndInit();
            this.navBarGroupControlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCFlicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVFlikr)).EndInit();
            this.navBarGroupControlContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerMinus)).EndInit();
            this.navBarGroupControlContainer5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.navBarGroupControlContainer7.ResumeLayout(false);
            this.navBarGroupControlContainer8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerPlus)).EndInit();
            this.navBarGroupControlContainer9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVState)).EndInit();
            this.navBarGroupControlContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCFHarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVFHarm)).EndInit();
            this.navBarGroupControlContainer10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCPowerfh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVPowerFh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.navBarGroupControlContainer11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCIO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridVIO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarCheckItem checkPercent;
        private DevExpress.XtraBars.BarCheckItem check1;
        private DevExpress.XtraBars.BarCheckItem check3;
        private DevExpress.XtraBars.BarCheckItem check4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarCheckItem checkOdd;
        private DevExpress.XtraBars.BarCheckItem checkEven;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarCheckItem checkAvg;
        private DevExpress.XtraBars.BarCheckItem checkMin;
        private DevExpress.XtraBars.BarCheckItem checkMax;
        private DevExpress.XtraBars.BarCheckItem check2;
        private DevExpress.XtraGrid.GridControl gridCPowerMinus;
        private DevExpress.XtraGrid.GridControl gridCCurrent;
        private DevExpress.XtraGrid.GridControl gridCPower;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraBars.BarStaticItem bSet;
        private DevExpress.XtraGrid.GridControl gridCVoltage;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVVoltage;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVCurrent;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVPower;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVPowerMinus;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.GridControl gridCFlicker;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVFlikr;
        private QUADETOR.GUILib.AdvancedNavBarControl navBarControl2;
        private DevExpress.XtraNavBar.NavBarGroup navBarU;
        private DevExpress.XtraNavBar.NavBarGroup navBarI;
        private DevExpress.XtraNavBar.NavBarGroup navBarP;
        private DevExpress.XtraNavBar.NavBarGroup navBarPm;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer5;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer6;
        private DevExpress.XtraNavBar.NavBarGroup navBarFlikr;
        private DevExpress.XtraNavBar.NavBarGroup navBarHarmT;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer7;
        private QUADETOR.GUILib.HarmonicsTable harmonicsTable1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarCheckItem barCheckCursor1;
        private DevExpress.XtraBars.BarCheckItem barCheckCursor2;
        private DevExpress.XtraBars.BarCheckItem barCheckTable;
        private DevExpress.XtraEditors.LabelControl labelControlNoData;
        private DevExpress.XtraNavBar.NavBarGroup navBarPp;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer8;
        private DevExpress.XtraGrid.GridControl gridCPowerPlus;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVPowerPlus;
        private DevExpress.XtraNavBar.NavBarGroup navBarState;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer9;
        private DevExpress.XtraGrid.GridControl gridCState;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem autoHeightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bestFitToolStripMenuItem;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        private DevExpress.XtraGrid.GridControl gridCFHarm;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVFHarm;
        private DevExpress.XtraNavBar.NavBarGroup navBarFHarm;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer10;
        private DevExpress.XtraGrid.GridControl gridCPowerfh;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVPowerFh;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraNavBar.NavBarGroup navBarPfh;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer11;
        private DevExpress.XtraGrid.GridControl gridCIO;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridVIO;
        private DevExpress.XtraNavBar.NavBarGroup navBarIO;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO6;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO7;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO8;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO9;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO10;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO11;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO12;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO13;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO14;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO15;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO16;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView GridVState;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO17;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIO18;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandQ;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandIO;
    }
}
