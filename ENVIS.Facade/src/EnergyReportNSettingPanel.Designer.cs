namespace ENVIS.Facade
{
	partial class EnergyReportNSettingPanel : QUADETOR.GUILib.TT.Reports.ReportPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.riCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.GridMain = new DevExpress.XtraGrid.GridControl();
			this.gridview = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.bnd1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colEnabled = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colUnit = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riCB = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.bndShow = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colEnergy = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colMoney = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bndConversionRate = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colConvType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riCBTyp = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colCurrency = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riCur = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colTariff1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riTar = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colTariff2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colTariff8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.chkTables = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.cbInterval = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cbCharts = new DevExpress.XtraEditors.ComboBoxEdit();
			this.chkTotalDetail = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.riCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCBTyp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCur)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riTar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTables.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbInterval.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCharts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTotalDetail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			this.SuspendLayout();
			// 
			// riCheck
			// 
			this.riCheck.AutoHeight = false;
			this.riCheck.Name = "riCheck";
			// 
			// GridMain
			// 
			this.GridMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GridMain.Location = new System.Drawing.Point(2, 2);
			this.GridMain.MainView = this.gridview;
			this.GridMain.Name = "GridMain";
			this.GridMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCB,
            this.riCBTyp,
            this.riTar,
            this.riCur});
			this.GridMain.Size = new System.Drawing.Size(736, 365);
			this.GridMain.TabIndex = 0;
			this.GridMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridview});
			// 
			// gridview
			// 
			this.gridview.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bnd1,
            this.bndShow,
            this.bndConversionRate});
			this.gridview.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colEnabled,
            this.colUnit,
            this.colEnergy,
            this.colMoney,
            this.colConvType,
            this.colTariff1,
            this.colTariff2,
            this.colTariff3,
            this.colTariff4,
            this.colTariff5,
            this.colTariff6,
            this.colTariff7,
            this.colTariff8,
            this.colCurrency});
			this.gridview.GridControl = this.GridMain;
			this.gridview.IndicatorWidth = 80;
			this.gridview.Name = "gridview";
			this.gridview.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridview.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridview.OptionsCustomization.AllowBandMoving = false;
			this.gridview.OptionsCustomization.AllowChangeBandParent = true;
			this.gridview.OptionsCustomization.AllowChangeColumnParent = true;
			this.gridview.OptionsCustomization.AllowFilter = false;
			this.gridview.OptionsCustomization.AllowGroup = false;
			this.gridview.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridview.OptionsCustomization.AllowSort = false;
			this.gridview.OptionsCustomization.ShowBandsInCustomizationForm = false;
			this.gridview.OptionsDetail.EnableMasterViewMode = false;
			this.gridview.OptionsDetail.ShowDetailTabs = false;
			this.gridview.OptionsView.ColumnAutoWidth = true;
			this.gridview.OptionsView.EnableAppearanceEvenRow = true;
			this.gridview.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridview.OptionsView.ShowGroupPanel = false;
			this.gridview.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gidview_CustomDrawRowIndicator);
			this.gridview.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridview_RowCellStyle);
			this.gridview.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridview_CustomRowCellEditForEditing);
			this.gridview.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridview_ShowingEditor);
			this.gridview.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridview_CellValueChanged);
			this.gridview.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridview_CellValueChanging);
			this.gridview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridview_MouseDown);
			// 
			// bnd1
			// 
			this.bnd1.AppearanceHeader.Options.UseTextOptions = true;
			this.bnd1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bnd1.Caption = " ";
			this.bnd1.Columns.Add(this.colEnabled);
			this.bnd1.Columns.Add(this.colUnit);
			this.bnd1.Name = "bnd1";
			this.bnd1.VisibleIndex = 0;
			// 
			// colEnabled
			// 
			this.colEnabled.AppearanceHeader.Options.UseTextOptions = true;
			this.colEnabled.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colEnabled.Caption = "Show";
			this.colEnabled.ColumnEdit = this.riCheck;
			this.colEnabled.FieldName = "Enabled";
			this.colEnabled.Name = "colEnabled";
			this.colEnabled.Visible = true;
			this.colEnabled.Width = 36;
			// 
			// colUnit
			// 
			this.colUnit.AppearanceHeader.Options.UseTextOptions = true;
			this.colUnit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colUnit.Caption = "Unit";
			this.colUnit.ColumnEdit = this.riCB;
			this.colUnit.FieldName = "UnitC";
			this.colUnit.Name = "colUnit";
			this.colUnit.Visible = true;
			this.colUnit.Width = 34;
			// 
			// riCB
			// 
			this.riCB.AutoHeight = false;
			this.riCB.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riCB.Items.AddRange(new object[] {
            "Wh",
            "kWh",
            "MWh",
            "GWh",
            "TWh"});
			this.riCB.Name = "riCB";
			this.riCB.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// bndShow
			// 
			this.bndShow.AppearanceHeader.Options.UseTextOptions = true;
			this.bndShow.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bndShow.Caption = "Show...";
			this.bndShow.Columns.Add(this.colEnergy);
			this.bndShow.Columns.Add(this.colMoney);
			this.bndShow.Name = "bndShow";
			this.bndShow.VisibleIndex = 1;
			this.bndShow.Width = 82;
			// 
			// colEnergy
			// 
			this.colEnergy.AppearanceHeader.Options.UseTextOptions = true;
			this.colEnergy.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colEnergy.Caption = "Energy";
			this.colEnergy.ColumnEdit = this.riCheck;
			this.colEnergy.FieldName = "Energy";
			this.colEnergy.Name = "colEnergy";
			this.colEnergy.Visible = true;
			this.colEnergy.Width = 44;
			// 
			// colMoney
			// 
			this.colMoney.AppearanceHeader.Options.UseTextOptions = true;
			this.colMoney.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colMoney.Caption = "Costs";
			this.colMoney.ColumnEdit = this.riCheck;
			this.colMoney.FieldName = "Money";
			this.colMoney.Name = "colMoney";
			this.colMoney.Visible = true;
			this.colMoney.Width = 38;
			// 
			// bndConversionRate
			// 
			this.bndConversionRate.AppearanceHeader.Options.UseTextOptions = true;
			this.bndConversionRate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.bndConversionRate.Caption = " Conversion Rate";
			this.bndConversionRate.Columns.Add(this.colConvType);
			this.bndConversionRate.Columns.Add(this.colCurrency);
			this.bndConversionRate.Columns.Add(this.colTariff1);
			this.bndConversionRate.Columns.Add(this.colTariff2);
			this.bndConversionRate.Columns.Add(this.colTariff3);
			this.bndConversionRate.Columns.Add(this.colTariff4);
			this.bndConversionRate.Columns.Add(this.colTariff5);
			this.bndConversionRate.Columns.Add(this.colTariff6);
			this.bndConversionRate.Columns.Add(this.colTariff7);
			this.bndConversionRate.Columns.Add(this.colTariff8);
			this.bndConversionRate.Name = "bndConversionRate";
			this.bndConversionRate.VisibleIndex = 2;
			this.bndConversionRate.Width = 506;
			// 
			// colConvType
			// 
			this.colConvType.AppearanceHeader.Options.UseTextOptions = true;
			this.colConvType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colConvType.Caption = "Type";
			this.colConvType.ColumnEdit = this.riCBTyp;
			this.colConvType.FieldName = "ConvTypeC";
			this.colConvType.Name = "colConvType";
			this.colConvType.Visible = true;
			this.colConvType.Width = 90;
			// 
			// riCBTyp
			// 
			this.riCBTyp.AutoHeight = false;
			this.riCBTyp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.riCBTyp.Items.AddRange(new object[] {
            "User Defined",
            "Instrument Settings"});
			this.riCBTyp.Name = "riCBTyp";
			this.riCBTyp.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// colCurrency
			// 
			this.colCurrency.AppearanceHeader.Options.UseTextOptions = true;
			this.colCurrency.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colCurrency.Caption = "Currency";
			this.colCurrency.ColumnEdit = this.riCur;
			this.colCurrency.FieldName = "Currency";
			this.colCurrency.Name = "colCurrency";
			this.colCurrency.Visible = true;
			this.colCurrency.Width = 56;
			// 
			// riCur
			// 
			this.riCur.AutoHeight = false;
			this.riCur.MaxLength = 3;
			this.riCur.Name = "riCur";
			// 
			// colTariff1
			// 
			this.colTariff1.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff1.Caption = "Tariff 1";
			this.colTariff1.ColumnEdit = this.riTar;
			this.colTariff1.DisplayFormat.FormatString = "0.00";
			this.colTariff1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff1.FieldName = "Tariff1";
			this.colTariff1.Name = "colTariff1";
			this.colTariff1.Visible = true;
			this.colTariff1.Width = 45;
			// 
			// riTar
			// 
			this.riTar.AutoHeight = false;
			this.riTar.Mask.EditMask = "f";
			this.riTar.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.riTar.Mask.ShowPlaceHolders = false;
			this.riTar.Mask.UseMaskAsDisplayFormat = true;
			this.riTar.Name = "riTar";
			this.riTar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.riTar_KeyPress);
			// 
			// colTariff2
			// 
			this.colTariff2.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff2.Caption = "Tariff 2";
			this.colTariff2.ColumnEdit = this.riTar;
			this.colTariff2.DisplayFormat.FormatString = "0.00";
			this.colTariff2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff2.FieldName = "Tariff2";
			this.colTariff2.Name = "colTariff2";
			this.colTariff2.Visible = true;
			this.colTariff2.Width = 45;
			// 
			// colTariff3
			// 
			this.colTariff3.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff3.Caption = "Tariff 3";
			this.colTariff3.ColumnEdit = this.riTar;
			this.colTariff3.DisplayFormat.FormatString = "0.00";
			this.colTariff3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff3.FieldName = "Tariff3";
			this.colTariff3.Name = "colTariff3";
			this.colTariff3.Visible = true;
			this.colTariff3.Width = 45;
			// 
			// colTariff4
			// 
			this.colTariff4.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff4.Caption = "Tariff 4";
			this.colTariff4.ColumnEdit = this.riTar;
			this.colTariff4.DisplayFormat.FormatString = "0.00";
			this.colTariff4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff4.FieldName = "Tariff4";
			this.colTariff4.Name = "colTariff4";
			this.colTariff4.Visible = true;
			this.colTariff4.Width = 45;
			// 
			// colTariff5
			// 
			this.colTariff5.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff5.Caption = "Tariff 5";
			this.colTariff5.ColumnEdit = this.riTar;
			this.colTariff5.DisplayFormat.FormatString = "0.00";
			this.colTariff5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff5.FieldName = "Tariff5";
			this.colTariff5.Name = "colTariff5";
			this.colTariff5.Visible = true;
			this.colTariff5.Width = 45;
			// 
			// colTariff6
			// 
			this.colTariff6.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff6.Caption = "Tariff 6";
			this.colTariff6.ColumnEdit = this.riTar;
			this.colTariff6.DisplayFormat.FormatString = "0.00";
			this.colTariff6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff6.FieldName = "Tariff6";
			this.colTariff6.Name = "colTariff6";
			this.colTariff6.Visible = true;
			this.colTariff6.Width = 45;
			// 
			// colTariff7
			// 
			this.colTariff7.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff7.Caption = "Tariff 7";
			this.colTariff7.ColumnEdit = this.riTar;
			this.colTariff7.DisplayFormat.FormatString = "0.00";
			this.colTariff7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff7.FieldName = "Tariff7";
			this.colTariff7.Name = "colTariff7";
			this.colTariff7.Visible = true;
			this.colTariff7.Width = 45;
			// 
			// colTariff8
			// 
			this.colTariff8.AppearanceHeader.Options.UseTextOptions = true;
			this.colTariff8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colTariff8.Caption = "Tariff 8";
			this.colTariff8.ColumnEdit = this.riTar;
			this.colTariff8.DisplayFormat.FormatString = "0.00";
			this.colTariff8.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTariff8.FieldName = "Tariff8";
			this.colTariff8.Name = "colTariff8";
			this.colTariff8.Visible = true;
			this.colTariff8.Width = 45;
			// 
			// chkTables
			// 
			this.chkTables.AutoSizeInLayoutControl = true;
			this.chkTables.EditValue = true;
			this.chkTables.Location = new System.Drawing.Point(250, 371);
			this.chkTables.Name = "chkTables";
			this.chkTables.Properties.Caption = "Tables";
			this.chkTables.Size = new System.Drawing.Size(54, 20);
			this.chkTables.StyleController = this.layoutControl1;
			this.chkTables.TabIndex = 0;
			this.chkTables.TabStop = false;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.AutoScroll = false;
			this.layoutControl1.Controls.Add(this.GridMain);
			this.layoutControl1.Controls.Add(this.cbInterval);
			this.layoutControl1.Controls.Add(this.cbCharts);
			this.layoutControl1.Controls.Add(this.chkTables);
			this.layoutControl1.Controls.Add(this.chkTotalDetail);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(830, 181, 250, 350);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(740, 393);
			this.layoutControl1.TabIndex = 2;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// cbInterval
			// 
			this.cbInterval.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.cbInterval.EditValue = "";
			this.cbInterval.Location = new System.Drawing.Point(146, 371);
			this.cbInterval.MaximumSize = new System.Drawing.Size(100, 0);
			this.cbInterval.MinimumSize = new System.Drawing.Size(100, 0);
			this.cbInterval.Name = "cbInterval";
			this.cbInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbInterval.Properties.DropDownRows = 15;
			this.cbInterval.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbInterval.Size = new System.Drawing.Size(100, 20);
			this.cbInterval.StyleController = this.layoutControl1;
			this.cbInterval.TabIndex = 3;
			this.cbInterval.SelectedValueChanged += new System.EventHandler(this.cbInterval_SelectedValueChanged);
			// 
			// cbCharts
			// 
			this.cbCharts.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.cbCharts.EditValue = "2 charts per page";
			this.cbCharts.Location = new System.Drawing.Point(2, 371);
			this.cbCharts.MaximumSize = new System.Drawing.Size(140, 0);
			this.cbCharts.MinimumSize = new System.Drawing.Size(140, 0);
			this.cbCharts.Name = "cbCharts";
			this.cbCharts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCharts.Properties.ItemAutoHeight = true;
			this.cbCharts.Properties.Items.AddRange(new object[] {
            "Without Charts",
            "1 chart per page",
            "2 charts per page",
            "3 charts pre page"});
			this.cbCharts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbCharts.Size = new System.Drawing.Size(140, 20);
			this.cbCharts.StyleController = this.layoutControl1;
			this.cbCharts.TabIndex = 1;
			// 
			// chkTotalDetail
			// 
			this.chkTotalDetail.AutoSizeInLayoutControl = true;
			this.chkTotalDetail.EditValue = true;
			this.chkTotalDetail.Location = new System.Drawing.Point(308, 371);
			this.chkTotalDetail.Name = "chkTotalDetail";
			this.chkTotalDetail.Properties.Caption = "Summary Column";
			this.chkTotalDetail.Size = new System.Drawing.Size(105, 20);
			this.chkTotalDetail.StyleController = this.layoutControl1;
			this.chkTotalDetail.TabIndex = 1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
			this.layoutControlGroup1.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Horizontal;
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem1,
            this.layoutControlItem5,
            this.layoutControlItem6});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(740, 393);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			this.layoutControlItem2.Control = this.chkTables;
			this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
			this.layoutControlItem2.Location = new System.Drawing.Point(248, 369);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(58, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			this.layoutControlItem3.Control = this.chkTotalDetail;
			this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
			this.layoutControlItem3.Location = new System.Drawing.Point(306, 369);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(434, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.cbCharts;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 369);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(144, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.cbInterval;
			this.layoutControlItem5.Location = new System.Drawing.Point(144, 369);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.GridMain;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(740, 369);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.cbInterval;
			this.layoutControlItem4.Location = new System.Drawing.Point(65, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(65, 24);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(50, 20);
			// 
			// EnergyReportNSettingPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "EnergyReportNSettingPanel";
            this.Size = new System.Drawing.Size(740, 393);
			this.Load += new System.EventHandler(this.EnergyReportNSettingPanel_Load);
			((System.ComponentModel.ISupportInitialize)(this.riCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCBTyp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCur)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riTar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTables.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbInterval.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCharts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTotalDetail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl GridMain;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gridview;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEnabled;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnit;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEnergy;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMoney;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colConvType;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff4;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff5;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff6;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff7;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTariff8;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bnd1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndShow;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndConversionRate;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCurrency;
		private DevExpress.XtraEditors.CheckEdit chkTables;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheck;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCB;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBTyp;
		private DevExpress.XtraEditors.CheckEdit chkTotalDetail;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTar;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riCur;
		private DevExpress.XtraEditors.ComboBoxEdit cbCharts;
		private DevExpress.XtraEditors.ComboBoxEdit cbInterval;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
	}
}
