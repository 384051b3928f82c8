
namespace ENVIS.App.UI_panels {
	partial class PanelDashboard {
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.popupRecentFiles = new DevExpress.XtraBars.PopupMenu(this.components);
			this.gcOscillograms = new DevExpress.XtraEditors.GroupControl();
			this.panelOSC = new ENVIS.App.UI_panels.PanelGOUni();
			this.gcPQMain = new DevExpress.XtraEditors.GroupControl();
			this.gridPQMain = new DevExpress.XtraGrid.GridControl();
			this.contextMenuPQMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.goToNewTrendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goToTableToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.gvPQMain = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.bandTime = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colComply = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandf = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colf = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandU = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colU1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colU2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colU3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandUnb = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colUnb = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandTHD = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colTHD1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTHD2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTHD3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandHarmonics = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colHarm1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colHarm2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colHarm3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandFlicker = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colPlt1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colPlt2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colPlt3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.gcMain = new DevExpress.XtraEditors.GroupControl();
			this.gridMain = new DevExpress.XtraGrid.GridControl();
			this.contextMenuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.goToTrendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goToTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gvMain = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.bandMain = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colMax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colAvg = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colMin = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colMaxTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colMinTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.smpIdentifyPanel1 = new QUADETOR.GUILib.SmpIdentifyPanel();
			this.gcElectricityMeter = new DevExpress.XtraEditors.GroupControl();
			this.gcVoltageEvents = new DevExpress.XtraEditors.GroupControl();
			this.gridVE = new DevExpress.XtraGrid.GridControl();
			this.gvVE = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.col10ms = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.col200ms = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.col500ms = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.col1s = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.col5s = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.col60s = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.toolTipControllerVE = new DevExpress.Utils.ToolTipController(this.components);
			this.panelArchivesContent1 = new PanelArchivesContent();
			this.gcLog = new DevExpress.XtraEditors.GroupControl();
            this.ugcLog = new ENVIS.App.UI_panels.UniGridControl();
			this.gcArchive = new DevExpress.XtraEditors.GroupControl();
			this.gcIdent = new DevExpress.XtraEditors.GroupControl();
			this.LabelContinue = new System.Windows.Forms.Label();
			this.btnOpenFile = new DevExpress.XtraEditors.DropDownButton();
			this.btnDatabase = new DevExpress.XtraEditors.DropDownButton();
			this.nbRecentOpened = new DevExpress.XtraNavBar.NavBarControl();
			this.nbgRecentOpened = new DevExpress.XtraNavBar.NavBarGroup();
			this.sBOpenFile = new DevExpress.XtraEditors.SimpleButton();
			this.sBConnect = new DevExpress.XtraEditors.SimpleButton();
			this.sBRestoreGraphs = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.popupRecentFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcOscillograms)).BeginInit();
			this.gcOscillograms.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcPQMain)).BeginInit();
			this.gcPQMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPQMain)).BeginInit();
			this.contextMenuPQMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvPQMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
			this.gcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
			this.contextMenuMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcElectricityMeter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcVoltageEvents)).BeginInit();
			this.gcVoltageEvents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridVE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvVE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcLog)).BeginInit();
			this.gcLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcArchive)).BeginInit();
			this.gcArchive.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcIdent)).BeginInit();
			this.gcIdent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nbRecentOpened)).BeginInit();
			this.SuspendLayout();
			//
			// popupRecentFiles
			//
			this.popupRecentFiles.Name = "popupRecentFiles";
			this.popupRecentFiles.ShowCaption = true;
			//
			// gcOscillograms
			//
			this.gcOscillograms.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcOscillograms.AppearanceCaption.Options.UseFont = true;
			this.gcOscillograms.Controls.Add(this.panelOSC);
			this.gcOscillograms.Location = new System.Drawing.Point(528, 500);
			this.gcOscillograms.Name = "gcOscillograms";
			this.gcOscillograms.Size = new System.Drawing.Size(519, 150);
			this.gcOscillograms.TabIndex = 10;
			this.gcOscillograms.Text = "Oscillograms";
			this.gcOscillograms.Visible = false;
			//
			// panelOSC
			//
			this.panelOSC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelOSC.Location = new System.Drawing.Point(2, 23);
			this.panelOSC.MinMode = false;
			this.panelOSC.Name = "panelOSC";
			this.panelOSC.Size = new System.Drawing.Size(515, 125);
			this.panelOSC.TabIndex = 0;
			//
			// gcPQMain
			//
			this.gcPQMain.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcPQMain.AppearanceCaption.Options.UseFont = true;
			this.gcPQMain.Controls.Add(this.gridPQMain);
			this.gcPQMain.Location = new System.Drawing.Point(3, 340);
			this.gcPQMain.Name = "gcPQMain";
			this.gcPQMain.Size = new System.Drawing.Size(519, 150);
			this.gcPQMain.TabIndex = 9;
			this.gcPQMain.Text = "PQ Main";
			this.gcPQMain.Visible = false;
			//
			// gridPQMain
			//
			this.gridPQMain.ContextMenuStrip = this.contextMenuPQMain;
			this.gridPQMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPQMain.Location = new System.Drawing.Point(2, 23);
			this.gridPQMain.MainView = this.gvPQMain;
			this.gridPQMain.Name = "gridPQMain";
			this.gridPQMain.Size = new System.Drawing.Size(515, 125);
			this.gridPQMain.TabIndex = 2;
			this.gridPQMain.ToolTipController = this.toolTipController1;
			this.gridPQMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvPQMain});
			//
			// contextMenuPQMain
			//
			this.contextMenuPQMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showConfigToolStripMenuItem,
			this.toolStripSeparator1,
			this.goToNewTrendToolStripMenuItem,
			this.goToTableToolStripMenuItem1});
			this.contextMenuPQMain.Name = "contextMenu";
			this.contextMenuPQMain.Size = new System.Drawing.Size(167, 76);
			this.contextMenuPQMain.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			//
			// showConfigToolStripMenuItem
			//
			this.showConfigToolStripMenuItem.Name = "showConfigToolStripMenuItem";
			this.showConfigToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.showConfigToolStripMenuItem.Text = "Show Last Config";
			this.showConfigToolStripMenuItem.Click += new System.EventHandler(this.showConfigToolStripMenuItem_Click);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(163, 6);
			//
			// goToNewTrendToolStripMenuItem
			//
			this.goToNewTrendToolStripMenuItem.Name = "goToNewTrendToolStripMenuItem";
			this.goToNewTrendToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.goToNewTrendToolStripMenuItem.Text = "Go to New Trend";
			this.goToNewTrendToolStripMenuItem.Click += new System.EventHandler(this.goToNewTrendToolStripMenuItem_Click);
			//
			// goToTableToolStripMenuItem1
			//
			this.goToTableToolStripMenuItem1.Name = "goToTableToolStripMenuItem1";
			this.goToTableToolStripMenuItem1.Size = new System.Drawing.Size(166, 22);
			this.goToTableToolStripMenuItem1.Text = "Go to Table";
			this.goToTableToolStripMenuItem1.Click += new System.EventHandler(this.goToTableToolStripMenuItem1_Click);
			//
			// gvPQMain
			//
			this.gvPQMain.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.bandTime,
			this.bandf,
			this.bandU,
			this.bandUnb,
			this.bandTHD,
			this.bandHarmonics,
			this.bandFlicker});
			this.gvPQMain.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.colTime,
			this.colComply,
			this.colf,
			this.colU1,
			this.colU2,
			this.colU3,
			this.colUnb,
			this.colTHD1,
			this.colTHD2,
			this.colTHD3,
			this.colHarm1,
			this.colHarm2,
			this.colHarm3,
			this.colPlt1,
			this.colPlt2,
			this.colPlt3});
			this.gvPQMain.GridControl = this.gridPQMain;
			this.gvPQMain.Name = "gvPQMain";
			this.gvPQMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvPQMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvPQMain.OptionsBehavior.AutoPopulateColumns = false;
			this.gvPQMain.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvPQMain.OptionsBehavior.AutoUpdateTotalSummary = false;
			this.gvPQMain.OptionsBehavior.Editable = false;
			this.gvPQMain.OptionsBehavior.ReadOnly = true;
			this.gvPQMain.OptionsCustomization.AllowFilter = false;
			this.gvPQMain.OptionsCustomization.AllowGroup = false;
			this.gvPQMain.OptionsCustomization.AllowQuickHideColumns = false;
			this.gvPQMain.OptionsCustomization.AllowSort = false;
			this.gvPQMain.OptionsSelection.MultiSelect = true;
			this.gvPQMain.OptionsView.ColumnAutoWidth = true;
			this.gvPQMain.OptionsView.EnableAppearanceEvenRow = true;
			this.gvPQMain.OptionsView.ShowGroupPanel = false;
			this.gvPQMain.OptionsView.ShowIndicator = false;
			this.gvPQMain.ViewCaption = "AAA";
			this.gvPQMain.ViewCaptionHeight = 10;
			this.gvPQMain.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gvPQMain_RowCellClick);
			this.gvPQMain.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvPQMain_CustomDrawCell);
			this.gvPQMain.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvPQMain_CustomColumnDisplayText);
			//
			// bandTime
			//
			this.bandTime.Columns.Add(this.colComply);
			this.bandTime.Columns.Add(this.colTime);
			this.bandTime.Name = "bandTime";
			this.bandTime.VisibleIndex = 0;
			this.bandTime.Width = 98;
			//
			// colComply
			//
			this.colComply.AppearanceCell.Options.UseTextOptions = true;
			this.colComply.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colComply.AppearanceHeader.Options.UseTextOptions = true;
			this.colComply.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colComply.Caption = "Comply";
			this.colComply.FieldName = "colComply";
			this.colComply.Name = "colComply";
			this.colComply.Visible = true;
			this.colComply.Width = 42;
			//
			// colTime
			//
			this.colTime.AppearanceHeader.Options.UseTextOptions = true;
			this.colTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTime.Caption = "Week";
			this.colTime.FieldName = "colTime";
			this.colTime.Name = "colTime";
			this.colTime.Visible = true;
			this.colTime.Width = 56;
			//
			// bandf
			//
			this.bandf.AppearanceHeader.Options.UseTextOptions = true;
			this.bandf.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandf.Caption = "f";
			this.bandf.Columns.Add(this.colf);
			this.bandf.Name = "bandf";
			this.bandf.VisibleIndex = 1;
			this.bandf.Width = 30;
			//
			// colf
			//
			this.colf.Caption = " ";
			this.colf.FieldName = "colf";
			this.colf.Name = "colf";
			this.colf.Visible = true;
			this.colf.Width = 30;
			//
			// bandU
			//
			this.bandU.AppearanceHeader.Options.UseTextOptions = true;
			this.bandU.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandU.Caption = "U";
			this.bandU.Columns.Add(this.colU1);
			this.bandU.Columns.Add(this.colU2);
			this.bandU.Columns.Add(this.colU3);
			this.bandU.Name = "bandU";
			this.bandU.VisibleIndex = 2;
			this.bandU.Width = 90;
			//
			// colU1
			//
			this.colU1.AppearanceHeader.Options.UseTextOptions = true;
			this.colU1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colU1.Caption = "1";
			this.colU1.FieldName = "colU1";
			this.colU1.Name = "colU1";
			this.colU1.Visible = true;
			this.colU1.Width = 30;
			//
			// colU2
			//
			this.colU2.AppearanceHeader.Options.UseTextOptions = true;
			this.colU2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colU2.Caption = "2";
			this.colU2.FieldName = "colU2";
			this.colU2.Name = "colU2";
			this.colU2.Visible = true;
			this.colU2.Width = 30;
			//
			// colU3
			//
			this.colU3.AppearanceHeader.Options.UseTextOptions = true;
			this.colU3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colU3.Caption = "3";
			this.colU3.FieldName = "colU3";
			this.colU3.Name = "colU3";
			this.colU3.Visible = true;
			this.colU3.Width = 30;
			//
			// bandUnb
			//
			this.bandUnb.AppearanceHeader.Options.UseTextOptions = true;
			this.bandUnb.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandUnb.Caption = "Unb";
			this.bandUnb.Columns.Add(this.colUnb);
			this.bandUnb.Name = "bandUnb";
			this.bandUnb.VisibleIndex = 3;
			this.bandUnb.Width = 30;
			//
			// colUnb
			//
			this.colUnb.AppearanceHeader.Options.UseTextOptions = true;
			this.colUnb.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colUnb.Caption = " u2";
			this.colUnb.FieldName = "colUnb";
			this.colUnb.Name = "colUnb";
			this.colUnb.Visible = true;
			this.colUnb.Width = 30;
			//
			// bandTHD
			//
			this.bandTHD.AppearanceHeader.Options.UseTextOptions = true;
			this.bandTHD.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandTHD.Caption = "THD";
			this.bandTHD.Columns.Add(this.colTHD1);
			this.bandTHD.Columns.Add(this.colTHD2);
			this.bandTHD.Columns.Add(this.colTHD3);
			this.bandTHD.Name = "bandTHD";
			this.bandTHD.VisibleIndex = 4;
			this.bandTHD.Width = 90;
			//
			// colTHD1
			//
			this.colTHD1.AppearanceHeader.Options.UseTextOptions = true;
			this.colTHD1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTHD1.Caption = "1";
			this.colTHD1.FieldName = "colTHD1";
			this.colTHD1.Name = "colTHD1";
			this.colTHD1.Visible = true;
			this.colTHD1.Width = 30;
			//
			// colTHD2
			//
			this.colTHD2.AppearanceHeader.Options.UseTextOptions = true;
			this.colTHD2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTHD2.Caption = "2";
			this.colTHD2.FieldName = "colTHD2";
			this.colTHD2.Name = "colTHD2";
			this.colTHD2.Visible = true;
			this.colTHD2.Width = 30;
			//
			// colTHD3
			//
			this.colTHD3.AppearanceHeader.Options.UseTextOptions = true;
			this.colTHD3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTHD3.Caption = "3";
			this.colTHD3.FieldName = "colTHD3";
			this.colTHD3.Name = "colTHD3";
			this.colTHD3.Visible = true;
			this.colTHD3.Width = 30;
			//
			// bandHarmonics
			//
			this.bandHarmonics.AppearanceHeader.Options.UseTextOptions = true;
			this.bandHarmonics.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandHarmonics.Caption = "Harmonics";
			this.bandHarmonics.Columns.Add(this.colHarm1);
			this.bandHarmonics.Columns.Add(this.colHarm2);
			this.bandHarmonics.Columns.Add(this.colHarm3);
			this.bandHarmonics.Name = "bandHarmonics";
			this.bandHarmonics.VisibleIndex = 5;
			this.bandHarmonics.Width = 90;
			//
			// colHarm1
			//
			this.colHarm1.AppearanceHeader.Options.UseTextOptions = true;
			this.colHarm1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colHarm1.Caption = "1";
			this.colHarm1.FieldName = "colHarm1";
			this.colHarm1.Name = "colHarm1";
			this.colHarm1.Visible = true;
			this.colHarm1.Width = 30;
			//
			// colHarm2
			//
			this.colHarm2.AppearanceHeader.Options.UseTextOptions = true;
			this.colHarm2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colHarm2.Caption = "2";
			this.colHarm2.FieldName = "colHarm2";
			this.colHarm2.Name = "colHarm2";
			this.colHarm2.Visible = true;
			this.colHarm2.Width = 30;
			//
			// colHarm3
			//
			this.colHarm3.AppearanceHeader.Options.UseTextOptions = true;
			this.colHarm3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colHarm3.Caption = "3";
			this.colHarm3.FieldName = "colHarm3";
			this.colHarm3.Name = "colHarm3";
			this.colHarm3.Visible = true;
			this.colHarm3.Width = 30;
			//
			// bandFlicker
			//
			this.bandFlicker.AppearanceHeader.Options.UseTextOptions = true;
			this.bandFlicker.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bandFlicker.Caption = "Flicker Plt";
			this.bandFlicker.Columns.Add(this.colPlt1);
			this.bandFlicker.Columns.Add(this.colPlt2);
			this.bandFlicker.Columns.Add(this.colPlt3);
			this.bandFlicker.Name = "bandFlicker";
			this.bandFlicker.VisibleIndex = 6;
			this.bandFlicker.Width = 90;
			//
			// colPlt1
			//
			this.colPlt1.AppearanceHeader.Options.UseTextOptions = true;
			this.colPlt1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPlt1.Caption = "1";
			this.colPlt1.FieldName = "col95Plt1";
			this.colPlt1.Name = "colPlt1";
			this.colPlt1.Visible = true;
			this.colPlt1.Width = 30;
			//
			// colPlt2
			//
			this.colPlt2.AppearanceHeader.Options.UseTextOptions = true;
			this.colPlt2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPlt2.Caption = "2";
			this.colPlt2.FieldName = "col95Plt2";
			this.colPlt2.Name = "colPlt2";
			this.colPlt2.Visible = true;
			this.colPlt2.Width = 30;
			//
			// colPlt3
			//
			this.colPlt3.AppearanceHeader.Options.UseTextOptions = true;
			this.colPlt3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPlt3.Caption = "3";
			this.colPlt3.FieldName = "col95Plt3";
			this.colPlt3.Name = "colPlt3";
			this.colPlt3.Visible = true;
			this.colPlt3.Width = 30;
			//
			// toolTipController1
			//
			this.toolTipController1.AutoPopDelay = 25000;
			this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
			this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
			this.toolTipController1.CustomDraw += new DevExpress.Utils.ToolTipControllerCustomDrawEventHandler(this.toolTipController1_CustomDraw);
			//
			// gcMain
			//
			this.gcMain.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcMain.AppearanceCaption.Options.UseFont = true;
			this.gcMain.Controls.Add(this.gridMain);
			this.gcMain.Location = new System.Drawing.Point(3, 184);
			this.gcMain.Name = "gcMain";
			this.gcMain.Size = new System.Drawing.Size(519, 150);
			this.gcMain.TabIndex = 8;
			this.gcMain.Text = "Main";
			this.gcMain.Visible = false;
			//
			// gridMain
			//
			this.gridMain.ContextMenuStrip = this.contextMenuMain;
			this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMain.Location = new System.Drawing.Point(2, 23);
			this.gridMain.MainView = this.gvMain;
			this.gridMain.Name = "gridMain";
			this.gridMain.Size = new System.Drawing.Size(515, 125);
			this.gridMain.TabIndex = 0;
			this.gridMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvMain});
			//
			// contextMenuMain
			//
			this.contextMenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.goToTrendToolStripMenuItem,
			this.goToTableToolStripMenuItem});
			this.contextMenuMain.Name = "contextMenuMain";
			this.contextMenuMain.Size = new System.Drawing.Size(163, 48);
			//
			// goToTrendToolStripMenuItem
			//
			this.goToTrendToolStripMenuItem.Name = "goToTrendToolStripMenuItem";
			this.goToTrendToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.goToTrendToolStripMenuItem.Text = "Go to New Trend";
			this.goToTrendToolStripMenuItem.Click += new System.EventHandler(this.goToTrendToolStripMenuItem_Click);
			//
			// goToTableToolStripMenuItem
			//
			this.goToTableToolStripMenuItem.Name = "goToTableToolStripMenuItem";
			this.goToTableToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.goToTableToolStripMenuItem.Text = "Go to Table";
			this.goToTableToolStripMenuItem.Click += new System.EventHandler(this.goToTableToolStripMenuItem_Click);
			//
			// gvMain
			//
			this.gvMain.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.bandMain});
			this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.colMax,
			this.colAvg,
			this.colMin,
			this.colMaxTime,
			this.colMinTime});
			this.gvMain.GridControl = this.gridMain;
			this.gvMain.IndicatorWidth = 75;
			this.gvMain.Name = "gvMain";
			this.gvMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvMain.OptionsBehavior.AutoPopulateColumns = false;
			this.gvMain.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvMain.OptionsBehavior.AutoUpdateTotalSummary = false;
			this.gvMain.OptionsBehavior.Editable = false;
			this.gvMain.OptionsBehavior.ReadOnly = true;
			this.gvMain.OptionsCustomization.AllowFilter = false;
			this.gvMain.OptionsCustomization.AllowGroup = false;
			this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
			this.gvMain.OptionsCustomization.AllowSort = false;
			this.gvMain.OptionsSelection.MultiSelect = true;
			this.gvMain.OptionsView.ColumnAutoWidth = true;
			this.gvMain.OptionsView.EnableAppearanceEvenRow = true;
			this.gvMain.OptionsView.ShowBands = false;
			this.gvMain.OptionsView.ShowGroupPanel = false;
			this.gvMain.ViewCaption = "AAA";
			this.gvMain.ViewCaptionHeight = 10;
			this.gvMain.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gvMain_RowCellClick);
			this.gvMain.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvMain_CustomDrawRowIndicator);
			this.gvMain.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvMain_CustomColumnDisplayText);
			//
			// bandMain
			//
			this.bandMain.Caption = "bandMain";
			this.bandMain.Columns.Add(this.colMax);
			this.bandMain.Columns.Add(this.colAvg);
			this.bandMain.Columns.Add(this.colMin);
			this.bandMain.Columns.Add(this.colMaxTime);
			this.bandMain.Columns.Add(this.colMinTime);
			this.bandMain.Name = "bandMain";
			this.bandMain.VisibleIndex = 0;
			this.bandMain.Width = 443;
			//
			// colMax
			//
			this.colMax.Caption = "Max";
			this.colMax.FieldName = "Max";
			this.colMax.Name = "colMax";
			this.colMax.Visible = true;
			this.colMax.Width = 88;
			//
			// colAvg
			//
			this.colAvg.Caption = "Avg";
			this.colAvg.FieldName = "Avg";
			this.colAvg.Name = "colAvg";
			this.colAvg.Visible = true;
			this.colAvg.Width = 88;
			//
			// colMin
			//
			this.colMin.Caption = "Min";
			this.colMin.FieldName = "Min";
			this.colMin.Name = "colMin";
			this.colMin.Visible = true;
			this.colMin.Width = 69;
			//
			// colMaxTime
			//
			this.colMaxTime.Caption = "Max Time";
			this.colMaxTime.DisplayFormat.FormatString = "F";
			this.colMaxTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colMaxTime.FieldName = "MaxTimeLocal";
			this.colMaxTime.Name = "colMaxTime";
			this.colMaxTime.Visible = true;
			this.colMaxTime.Width = 98;
			//
			// colMinTime
			//
			this.colMinTime.Caption = "Min Time";
			this.colMinTime.DisplayFormat.FormatString = "F";
			this.colMinTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colMinTime.FieldName = "MinTimeLocal";
			this.colMinTime.Name = "colMinTime";
			this.colMinTime.Visible = true;
			this.colMinTime.Width = 100;
			//
			// smpIdentifyPanel1
			//
			this.smpIdentifyPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smpIdentifyPanel1.isSMP = true;
			this.smpIdentifyPanel1.Location = new System.Drawing.Point(2, 23);
			this.smpIdentifyPanel1.Name = "smpIdentifyPanel1";
			this.smpIdentifyPanel1.ReadOnly = true;
			this.smpIdentifyPanel1.Size = new System.Drawing.Size(515, 125);
			this.smpIdentifyPanel1.TabIndex = 0;
			//
			// gcElectricityMeter
			//
			this.gcElectricityMeter.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcElectricityMeter.AppearanceCaption.Options.UseFont = true;
			this.gcElectricityMeter.Location = new System.Drawing.Point(528, 340);
			this.gcElectricityMeter.Name = "gcElectricityMeter";
			this.gcElectricityMeter.Size = new System.Drawing.Size(519, 150);
			this.gcElectricityMeter.TabIndex = 7;
			this.gcElectricityMeter.Text = "Electricity Meter";
			this.gcElectricityMeter.Visible = false;
			//
			// gcVoltageEvents
			//
			this.gcVoltageEvents.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcVoltageEvents.AppearanceCaption.Options.UseFont = true;
			this.gcVoltageEvents.Controls.Add(this.gridVE);
			this.gcVoltageEvents.Location = new System.Drawing.Point(3, 500);
			this.gcVoltageEvents.Name = "gcVoltageEvents";
			this.gcVoltageEvents.Size = new System.Drawing.Size(519, 150);
			this.gcVoltageEvents.TabIndex = 6;
			this.gcVoltageEvents.Text = "Voltage Events";
			this.gcVoltageEvents.Visible = false;
			//
			// gridVE
			//
			this.gridVE.ContextMenuStrip = this.contextMenuPQMain;
			this.gridVE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridVE.Location = new System.Drawing.Point(2, 23);
			this.gridVE.MainView = this.gvVE;
			this.gridVE.Name = "gridVE";
			this.gridVE.Size = new System.Drawing.Size(515, 125);
			this.gridVE.TabIndex = 1;
			this.gridVE.ToolTipController = this.toolTipControllerVE;
			this.gridVE.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvVE});
			this.gridVE.Paint += new System.Windows.Forms.PaintEventHandler(this.gridVE_Paint);
			//
			// gvVE
			//
			this.gvVE.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.gridBand1});
			this.gvVE.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.col10ms,
			this.col200ms,
			this.col500ms,
			this.col1s,
			this.col5s,
			this.col60s});
			this.gvVE.GridControl = this.gridVE;
			this.gvVE.IndicatorWidth = 90;
			this.gvVE.Name = "gvVE";
			this.gvVE.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvVE.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gvVE.OptionsBehavior.AutoPopulateColumns = false;
			this.gvVE.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvVE.OptionsBehavior.AutoUpdateTotalSummary = false;
			this.gvVE.OptionsBehavior.Editable = false;
			this.gvVE.OptionsBehavior.ReadOnly = true;
			this.gvVE.OptionsCustomization.AllowFilter = false;
			this.gvVE.OptionsCustomization.AllowGroup = false;
			this.gvVE.OptionsCustomization.AllowQuickHideColumns = false;
			this.gvVE.OptionsCustomization.AllowSort = false;
			this.gvVE.OptionsSelection.MultiSelect = true;
			this.gvVE.OptionsView.ColumnAutoWidth = true;
			this.gvVE.OptionsView.EnableAppearanceEvenRow = true;
			this.gvVE.OptionsView.ShowBands = false;
			this.gvVE.OptionsView.ShowGroupPanel = false;
			this.gvVE.ViewCaption = "AAA";
			this.gvVE.ViewCaptionHeight = 10;
			this.gvVE.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gvVE_RowCellClick);
			this.gvVE.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvVE_CustomDrawRowIndicator);
			this.gvVE.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvVE_CustomDrawCell);
			//
			// gridBand1
			//
			this.gridBand1.Caption = "bandMain";
			this.gridBand1.Columns.Add(this.col10ms);
			this.gridBand1.Columns.Add(this.col200ms);
			this.gridBand1.Columns.Add(this.col500ms);
			this.gridBand1.Columns.Add(this.col1s);
			this.gridBand1.Columns.Add(this.col5s);
			this.gridBand1.Columns.Add(this.col60s);
			this.gridBand1.Name = "gridBand1";
			this.gridBand1.VisibleIndex = 0;
			this.gridBand1.Width = 450;
			//
			// col10ms
			//
			this.col10ms.AppearanceCell.Options.UseTextOptions = true;
			this.col10ms.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col10ms.AppearanceHeader.Options.UseTextOptions = true;
			this.col10ms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col10ms.Caption = "10ms≤t≤200ms";
			this.col10ms.FieldName = "col10ms";
			this.col10ms.Name = "col10ms";
			this.col10ms.Visible = true;
			//
			// col200ms
			//
			this.col200ms.AppearanceCell.Options.UseTextOptions = true;
			this.col200ms.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col200ms.AppearanceHeader.Options.UseTextOptions = true;
			this.col200ms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col200ms.Caption = "200ms<t≤500ms";
			this.col200ms.FieldName = "col200ms";
			this.col200ms.Name = "col200ms";
			this.col200ms.Visible = true;
			//
			// col500ms
			//
			this.col500ms.AppearanceCell.Options.UseTextOptions = true;
			this.col500ms.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col500ms.AppearanceHeader.Options.UseTextOptions = true;
			this.col500ms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col500ms.Caption = "500ms<t≤1s";
			this.col500ms.FieldName = "col500ms";
			this.col500ms.Name = "col500ms";
			this.col500ms.Visible = true;
			//
			// col1s
			//
			this.col1s.AppearanceCell.Options.UseTextOptions = true;
			this.col1s.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col1s.AppearanceHeader.Options.UseTextOptions = true;
			this.col1s.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col1s.Caption = "1s<t≤5s";
			this.col1s.FieldName = "col1s";
			this.col1s.Name = "col1s";
			this.col1s.Visible = true;
			//
			// col5s
			//
			this.col5s.AppearanceCell.Options.UseTextOptions = true;
			this.col5s.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col5s.AppearanceHeader.Options.UseTextOptions = true;
			this.col5s.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col5s.Caption = "5s<t≤60s";
			this.col5s.FieldName = "col5s";
			this.col5s.Name = "col5s";
			this.col5s.Visible = true;
			//
			// col60s
			//
			this.col60s.AppearanceCell.Options.UseTextOptions = true;
			this.col60s.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col60s.AppearanceHeader.Options.UseTextOptions = true;
			this.col60s.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.col60s.Caption = "t>60s";
			this.col60s.FieldName = "col60s";
			this.col60s.Name = "col60s";
			this.col60s.Visible = true;
			//
			// toolTipControllerVE
			//
			this.toolTipControllerVE.AutoPopDelay = 25000;
			this.toolTipControllerVE.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
			this.toolTipControllerVE.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControllerVE_GetActiveObjectInfo);
			//
			// panelArchivesContent1
			//
			this.panelArchivesContent1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelArchivesContent1.Location = new System.Drawing.Point(2, 23);
			this.panelArchivesContent1.Name = "panelArchivesContent1";
			this.panelArchivesContent1.Size = new System.Drawing.Size(515, 125);
			this.panelArchivesContent1.TabIndex = 0;
			//
			// gcLog
			//
			this.gcLog.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcLog.AppearanceCaption.Options.UseFont = true;
			this.gcLog.Controls.Add(this.ugcLog);
			this.gcLog.Location = new System.Drawing.Point(528, 184);
			this.gcLog.Name = "gcLog";
			this.gcLog.Size = new System.Drawing.Size(519, 150);
			this.gcLog.TabIndex = 5;
			this.gcLog.Text = "Log";
			this.gcLog.Visible = false;
			//
			// ugcLog
			//
			this.ugcLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ugcLog.Location = new System.Drawing.Point(2, 23);
			this.ugcLog.Name = "ugcLog";
            this.ugcLog.Size = new System.Drawing.Size(515, 125);
			this.ugcLog.TabIndex = 0;
			//
			// gcArchive
			//
			this.gcArchive.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcArchive.AppearanceCaption.Options.UseFont = true;
			this.gcArchive.Controls.Add(this.panelArchivesContent1);
			this.gcArchive.Location = new System.Drawing.Point(3, 28);
			this.gcArchive.Name = "gcArchive";
			this.gcArchive.Size = new System.Drawing.Size(519, 150);
			this.gcArchive.TabIndex = 4;
			this.gcArchive.Text = "Archives Contents";
			this.gcArchive.Visible = false;
			//
			// gcIdent
			//
			this.gcIdent.AppearanceCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.gcIdent.AppearanceCaption.Options.UseFont = true;
			this.gcIdent.Controls.Add(this.smpIdentifyPanel1);
			this.gcIdent.Location = new System.Drawing.Point(528, 28);
			this.gcIdent.Name = "gcIdent";
			this.gcIdent.Size = new System.Drawing.Size(519, 150);
			this.gcIdent.TabIndex = 3;
			this.gcIdent.Text = "Selected Measurement";
			this.gcIdent.Visible = false;
			//
			// LabelContinue
			//
			this.LabelContinue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelContinue.Font = new System.Drawing.Font("Tahoma", 14.0F, System.Drawing.FontStyle.Bold);
			this.LabelContinue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LabelContinue.Location = new System.Drawing.Point(0, 0);
			this.LabelContinue.Name = "LabelContinue";
			this.LabelContinue.Size = new System.Drawing.Size(1050, 668);
			this.LabelContinue.TabIndex = 44;
			this.LabelContinue.Text = "Continue by selecting the object in a panel \"{0}\".";
			this.LabelContinue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LabelContinue.Visible = false;
			this.LabelContinue.Click += new System.EventHandler(this.LabelContinue_Click);
			//
			// btnOpenFile
			//
			this.btnOpenFile.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.btnOpenFile.Appearance.Options.UseFont = true;
			this.btnOpenFile.DropDownControl = this.popupRecentFiles;
			this.btnOpenFile.Location = new System.Drawing.Point(3, 2);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new System.Drawing.Size(160, 22);
			this.btnOpenFile.TabIndex = 0;
			this.btnOpenFile.Text = "Open File";
			this.btnOpenFile.Visible = false;
			this.btnOpenFile.Click += new System.EventHandler(this.sBOpenFile_Click);
			//
			// btnDatabase
			//
			this.btnDatabase.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.btnDatabase.Appearance.Options.UseFont = true;
			this.btnDatabase.DropDownControl = this.popupRecentFiles;
			this.btnDatabase.Location = new System.Drawing.Point(169, 2);
			this.btnDatabase.Name = "btnDatabase";
			this.btnDatabase.Size = new System.Drawing.Size(160, 22);
			this.btnDatabase.TabIndex = 1;
			this.btnDatabase.Text = "Connect Database";
			this.btnDatabase.Visible = false;
			this.btnDatabase.Click += new System.EventHandler(this.btnDatabase_Click);
			//
			// nbRecentOpened
			//
			this.nbRecentOpened.ActiveGroup = this.nbgRecentOpened;
			this.nbRecentOpened.AllowDrop = false;
			this.nbRecentOpened.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.nbRecentOpened.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
			this.nbRecentOpened.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
			this.nbgRecentOpened});
			this.nbRecentOpened.Location = new System.Drawing.Point(275, 60);
			this.nbRecentOpened.Name = "nbRecentOpened";
			this.nbRecentOpened.NavigationPaneMaxVisibleGroups = 0;
			this.nbRecentOpened.NavigationPaneOverflowPanelUseSmallImages = false;
			this.nbRecentOpened.OptionsNavPane.ExpandedWidth = 500;
			this.nbRecentOpened.OptionsNavPane.ShowExpandButton = false;
			this.nbRecentOpened.OptionsNavPane.ShowOverflowButton = false;
			this.nbRecentOpened.OptionsNavPane.ShowOverflowPanel = false;
			this.nbRecentOpened.OptionsNavPane.ShowSplitter = false;
			this.nbRecentOpened.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
			this.nbRecentOpened.ShowHintInterval = 100;
			this.nbRecentOpened.Size = new System.Drawing.Size(500, 444);
			this.nbRecentOpened.StoreDefaultPaintStyleName = true;
			this.nbRecentOpened.TabIndex = 15;
			this.nbRecentOpened.Text = "Recently Opened:";
			//
			// nbgRecentOpened
			//
			this.nbgRecentOpened.Caption = "Recently Opened:";
			this.nbgRecentOpened.Expanded = true;
			this.nbgRecentOpened.Name = "nbgRecentOpened";
			//
			// sBOpenFile
			//
			this.sBOpenFile.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.sBOpenFile.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.sBOpenFile.Appearance.Options.UseFont = true;
			this.sBOpenFile.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.BottomCenter;
			this.sBOpenFile.Location = new System.Drawing.Point(393, 3);
			this.sBOpenFile.Name = "sBOpenFile";
			this.sBOpenFile.Size = new System.Drawing.Size(130, 51);
			this.sBOpenFile.TabIndex = 17;
			this.sBOpenFile.Text = "Open File";
			this.sBOpenFile.Click += new System.EventHandler(this.sBOpenFile_Click);
			//
			// sBConnect
			//
			this.sBConnect.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.sBConnect.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.sBConnect.Appearance.Options.UseFont = true;
			this.sBConnect.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.BottomCenter;
			this.sBConnect.Location = new System.Drawing.Point(529, 3);
			this.sBConnect.Name = "sBConnect";
			this.sBConnect.Size = new System.Drawing.Size(130, 51);
			this.sBConnect.TabIndex = 18;
			this.sBConnect.Text = "Connect Database";
			this.sBConnect.Click += new System.EventHandler(this.btnDatabase_Click);
			//
			// sBRestoreGraphs
			//
			this.sBRestoreGraphs.AutoSize = true;
			this.sBRestoreGraphs.Location = new System.Drawing.Point(335, 2);
			this.sBRestoreGraphs.Name = "sBRestoreGraphs";
			this.sBRestoreGraphs.Size = new System.Drawing.Size(113, 22);
			this.sBRestoreGraphs.TabIndex = 45;
			this.sBRestoreGraphs.Text = "Restore Saved Charts";
			this.sBRestoreGraphs.Visible = false;
			this.sBRestoreGraphs.Click += new System.EventHandler(this.sBRestoreGraphs_Click);
			//
			// PanelDashboard
			//
			this.AutoScrollMargin = new System.Drawing.Size(0, 3);
			this.Controls.Add(this.sBRestoreGraphs);
			this.Controls.Add(this.gcElectricityMeter);
			this.Controls.Add(this.gcLog);
			this.Controls.Add(this.gcArchive);
			this.Controls.Add(this.btnOpenFile);
			this.Controls.Add(this.gcIdent);
			this.Controls.Add(this.btnDatabase);
			this.Controls.Add(this.gcOscillograms);
			this.Controls.Add(this.gcPQMain);
			this.Controls.Add(this.gcMain);
			this.Controls.Add(this.sBOpenFile);
			this.Controls.Add(this.gcVoltageEvents);
			this.Controls.Add(this.sBConnect);
			this.Controls.Add(this.nbRecentOpened);
			this.Controls.Add(this.LabelContinue);
			this.DoubleBuffered = true;
			this.Name = "PanelDashboard";
			this.Size = new System.Drawing.Size(1050, 668);
			this.Resize += new System.EventHandler(this.PanelDashboard_Resize);
			((System.ComponentModel.ISupportInitialize)(this.popupRecentFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcOscillograms)).EndInit();
			this.gcOscillograms.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcPQMain)).EndInit();
			this.gcPQMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridPQMain)).EndInit();
			this.contextMenuPQMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvPQMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
			this.gcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
			this.contextMenuMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcElectricityMeter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcVoltageEvents)).EndInit();
			this.gcVoltageEvents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridVE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvVE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcLog)).EndInit();
			this.gcLog.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcArchive)).EndInit();
			this.gcArchive.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcIdent)).EndInit();
			this.gcIdent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nbRecentOpened)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
