namespace QUADETOR.GUILib
{
    partial class SMYZJaltaroActDataPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMYZJaltaroActDataPanel));
            this.gridBand6 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridJaltaro3 = new DevExpress.XtraGrid.GridControl();
            this.gvTimes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.bandedGridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bElmeterClear = new DevExpress.XtraEditors.SimpleButton();
            this.bPmaxClear = new DevExpress.XtraEditors.SimpleButton();
            this.bRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageTotal = new DevExpress.XtraTab.XtraTabPage();
            this.gridJaltaro1 = new DevExpress.XtraGrid.GridControl();
            this.gvJaltaro = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridJaltaro2 = new DevExpress.XtraGrid.GridControl();
            this.gvPmax = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand5 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.bandedGridColumn7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTimes)).BeginInit();
            this.xtraTabPageTotal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvJaltaro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPmax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridBand6
            // 
            this.gridBand6.Name = "gridBand6";
            this.gridBand6.VisibleIndex = -1;
            this.gridBand6.Width = 75;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Time";
            this.gridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 1;
            // 
            // gridJaltaro3
            // 
            this.gridJaltaro3.Location = new System.Drawing.Point(200, 327);
            this.gridJaltaro3.MainView = this.gvTimes;
            this.gridJaltaro3.Name = "gridJaltaro3";
            this.gridJaltaro3.Size = new System.Drawing.Size(183, 45);
            this.gridJaltaro3.TabIndex = 2;
            this.gridJaltaro3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTimes});
            // 
            // gvTimes
            // 
            this.gvTimes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.bandedGridColumn10});
            this.gvTimes.GridControl = this.gridJaltaro3;
            this.gvTimes.Name = "gvTimes";
            this.gvTimes.OptionsBehavior.Editable = false;
            this.gvTimes.OptionsCustomization.AllowColumnMoving = false;
            this.gvTimes.OptionsCustomization.AllowColumnResizing = false;
            this.gvTimes.OptionsCustomization.AllowFilter = false;
            this.gvTimes.OptionsCustomization.AllowGroup = false;
            this.gvTimes.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvTimes.OptionsCustomization.AllowSort = false;
            this.gvTimes.OptionsView.ShowDetailButtons = false;
            this.gvTimes.OptionsView.ShowGroupPanel = false;
            this.gvTimes.OptionsView.ShowIndicator = false;
            // 
            // bandedGridColumn10
            // 
            this.bandedGridColumn10.Caption = "Clear Time";
            this.bandedGridColumn10.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.bandedGridColumn10.FieldName = "clrTime";
            this.bandedGridColumn10.Name = "bandedGridColumn10";
            this.bandedGridColumn10.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn10.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn10.Visible = true;
            this.bandedGridColumn10.VisibleIndex = 0;
            // 
            // bElmeterClear
            // 
            this.bElmeterClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bElmeterClear.Location = new System.Drawing.Point(40, 382);
            this.bElmeterClear.Name = "bElmeterClear";
            this.bElmeterClear.Size = new System.Drawing.Size(114, 23);
            this.bElmeterClear.TabIndex = 4;
            this.bElmeterClear.Text = "Reset el.-meter data";
            this.bElmeterClear.Click += new System.EventHandler(this.bElmeterClear_Click);
            // 
            // bPmaxClear
            // 
            this.bPmaxClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPmaxClear.Location = new System.Drawing.Point(410, 382);
            this.bPmaxClear.Name = "bPmaxClear";
            this.bPmaxClear.Size = new System.Drawing.Size(114, 23);
            this.bPmaxClear.TabIndex = 5;
            this.bPmaxClear.Text = "Reset Pmax data";
            this.bPmaxClear.Click += new System.EventHandler(this.bPmaxClear_Click);
            // 
            // bRefresh
            // 
            this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bRefresh.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bRefresh.ImageOptions.Image")));
            this.bRefresh.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.bRefresh.Location = new System.Drawing.Point(559, 3);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(28, 20);
            this.bRefresh.TabIndex = 7;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // xtraTabPageTotal
            // 
            this.xtraTabPageTotal.Controls.Add(this.gridJaltaro1);
            this.xtraTabPageTotal.Controls.Add(this.gridJaltaro2);
            this.xtraTabPageTotal.Name = "xtraTabPageTotal";
            this.xtraTabPageTotal.Size = new System.Drawing.Size(557, 281);
            this.xtraTabPageTotal.Text = "Total";
            // 
            // gridJaltaro1
            // 
            this.gridJaltaro1.Location = new System.Drawing.Point(9, 13);
            this.gridJaltaro1.MainView = this.gvJaltaro;
            this.gridJaltaro1.Name = "gridJaltaro1";
            this.gridJaltaro1.Size = new System.Drawing.Size(539, 127);
            this.gridJaltaro1.TabIndex = 0;
            this.gridJaltaro1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvJaltaro});
            // 
            // gvJaltaro
            // 
            this.gvJaltaro.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand3,
            this.gridBand1,
            this.gridBand2});
            this.gvJaltaro.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.bandedGridColumn5,
            this.bandedGridColumn1,
            this.bandedGridColumn2,
            this.bandedGridColumn3,
            this.bandedGridColumn4});
            this.gvJaltaro.GridControl = this.gridJaltaro1;
            this.gvJaltaro.Name = "gvJaltaro";
            this.gvJaltaro.OptionsBehavior.Editable = false;
            this.gvJaltaro.OptionsCustomization.AllowBandMoving = false;
            this.gvJaltaro.OptionsCustomization.AllowBandResizing = false;
            this.gvJaltaro.OptionsCustomization.AllowColumnMoving = false;
            this.gvJaltaro.OptionsCustomization.AllowColumnResizing = false;
            this.gvJaltaro.OptionsCustomization.AllowFilter = false;
            this.gvJaltaro.OptionsCustomization.AllowGroup = false;
            this.gvJaltaro.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvJaltaro.OptionsCustomization.AllowSort = false;
            this.gvJaltaro.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.gvJaltaro.OptionsView.ColumnAutoWidth = true;
            this.gvJaltaro.OptionsView.ShowDetailButtons = false;
            this.gvJaltaro.OptionsView.ShowGroupPanel = false;
            this.gvJaltaro.OptionsView.ShowIndicator = false;
            // 
            // gridBand3
            // 
            this.gridBand3.Columns.Add(this.bandedGridColumn5);
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.OptionsBand.AllowSize = false;
            this.gridBand3.VisibleIndex = 0;
            this.gridBand3.Width = 75;
            // 
            // bandedGridColumn5
            // 
            this.bandedGridColumn5.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(241)))), ((int)(((byte)(234)))));
            this.bandedGridColumn5.AppearanceCell.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(225)))), ((int)(((byte)(207)))));
            this.bandedGridColumn5.AppearanceCell.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(116)))), ((int)(((byte)(100)))));
            this.bandedGridColumn5.AppearanceCell.ForeColor = System.Drawing.Color.Black;
            this.bandedGridColumn5.AppearanceCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.bandedGridColumn5.AppearanceCell.Options.HighPriority = true;
            this.bandedGridColumn5.AppearanceCell.Options.UseBackColor = true;
            this.bandedGridColumn5.AppearanceCell.Options.UseBorderColor = true;
            this.bandedGridColumn5.AppearanceCell.Options.UseForeColor = true;
            this.bandedGridColumn5.Caption = "Popis";
            this.bandedGridColumn5.FieldName = "popis";
            this.bandedGridColumn5.Name = "bandedGridColumn5";
            this.bandedGridColumn5.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn5.OptionsColumn.AllowFocus = false;
            this.bandedGridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridColumn5.OptionsColumn.AllowIncrementalSearch = false;
            this.bandedGridColumn5.OptionsColumn.AllowMove = false;
            this.bandedGridColumn5.OptionsColumn.AllowSize = false;
            this.bandedGridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridColumn5.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn5.OptionsColumn.ShowCaption = false;
            this.bandedGridColumn5.OptionsFilter.AllowAutoFilter = false;
            this.bandedGridColumn5.OptionsFilter.AllowFilter = false;
            this.bandedGridColumn5.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.bandedGridColumn5.Visible = true;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Active energy";
            this.gridBand1.Columns.Add(this.bandedGridColumn1);
            this.gridBand1.Columns.Add(this.bandedGridColumn2);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 1;
            this.gridBand1.Width = 150;
            // 
            // bandedGridColumn1
            // 
            this.bandedGridColumn1.Caption = "Import [kWh]";
            this.bandedGridColumn1.FieldName = "I";
            this.bandedGridColumn1.Name = "bandedGridColumn1";
            this.bandedGridColumn1.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn1.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn1.Visible = true;
            // 
            // bandedGridColumn2
            // 
            this.bandedGridColumn2.Caption = "Export [kWh]";
            this.bandedGridColumn2.FieldName = "E";
            this.bandedGridColumn2.Name = "bandedGridColumn2";
            this.bandedGridColumn2.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn2.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn2.Visible = true;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "Reactive energy";
            this.gridBand2.Columns.Add(this.bandedGridColumn3);
            this.gridBand2.Columns.Add(this.bandedGridColumn4);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 2;
            this.gridBand2.Width = 150;
            // 
            // bandedGridColumn3
            // 
            this.bandedGridColumn3.Caption = "Inductive [kvarh]";
            this.bandedGridColumn3.FieldName = "L";
            this.bandedGridColumn3.Name = "bandedGridColumn3";
            this.bandedGridColumn3.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn3.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn3.Visible = true;
            // 
            // bandedGridColumn4
            // 
            this.bandedGridColumn4.Caption = "Capacitive [kvarh]";
            this.bandedGridColumn4.FieldName = "C";
            this.bandedGridColumn4.Name = "bandedGridColumn4";
            this.bandedGridColumn4.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn4.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn4.Visible = true;
            // 
            // gridJaltaro2
            // 
            this.gridJaltaro2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridJaltaro2.Location = new System.Drawing.Point(9, 146);
            this.gridJaltaro2.MainView = this.gvPmax;
            this.gridJaltaro2.Name = "gridJaltaro2";
            this.gridJaltaro2.Size = new System.Drawing.Size(539, 127);
            this.gridJaltaro2.TabIndex = 1;
            this.gridJaltaro2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPmax});
            // 
            // gvPmax
            // 
            this.gvPmax.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand4,
            this.gridBand5});
            this.gvPmax.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.bandedGridColumn6,
            this.bandedGridColumn7,
            this.bandedGridColumn8});
            this.gvPmax.GridControl = this.gridJaltaro2;
            this.gvPmax.Name = "gvPmax";
            this.gvPmax.OptionsBehavior.Editable = false;
            this.gvPmax.OptionsCustomization.AllowBandMoving = false;
            this.gvPmax.OptionsCustomization.AllowBandResizing = false;
            this.gvPmax.OptionsCustomization.AllowColumnMoving = false;
            this.gvPmax.OptionsCustomization.AllowColumnResizing = false;
            this.gvPmax.OptionsCustomization.AllowFilter = false;
            this.gvPmax.OptionsCustomization.AllowGroup = false;
            this.gvPmax.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvPmax.OptionsCustomization.AllowSort = false;
            this.gvPmax.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.gvPmax.OptionsView.ColumnAutoWidth = true;
            this.gvPmax.OptionsView.ShowDetailButtons = false;
            this.gvPmax.OptionsView.ShowGroupPanel = false;
            this.gvPmax.OptionsView.ShowIndicator = false;
            // 
            // gridBand4
            // 
            this.gridBand4.Columns.Add(this.bandedGridColumn6);
            this.gridBand4.Name = "gridBand4";
            this.gridBand4.VisibleIndex = 0;
            this.gridBand4.Width = 75;
            // 
            // bandedGridColumn6
            // 
            this.bandedGridColumn6.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(241)))), ((int)(((byte)(234)))));
            this.bandedGridColumn6.AppearanceCell.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(225)))), ((int)(((byte)(207)))));
            this.bandedGridColumn6.AppearanceCell.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(116)))), ((int)(((byte)(100)))));
            this.bandedGridColumn6.AppearanceCell.ForeColor = System.Drawing.Color.Black;
            this.bandedGridColumn6.AppearanceCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.bandedGridColumn6.AppearanceCell.Options.HighPriority = true;
            this.bandedGridColumn6.AppearanceCell.Options.UseBackColor = true;
            this.bandedGridColumn6.AppearanceCell.Options.UseBorderColor = true;
            this.bandedGridColumn6.AppearanceCell.Options.UseForeColor = true;
            this.bandedGridColumn6.Caption = "Popisek";
            this.bandedGridColumn6.FieldName = "popis";
            this.bandedGridColumn6.Name = "bandedGridColumn6";
            this.bandedGridColumn6.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn6.OptionsColumn.AllowFocus = false;
            this.bandedGridColumn6.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridColumn6.OptionsColumn.AllowIncrementalSearch = false;
            this.bandedGridColumn6.OptionsColumn.AllowMove = false;
            this.bandedGridColumn6.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.bandedGridColumn6.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn6.OptionsColumn.ShowCaption = false;
            this.bandedGridColumn6.OptionsFilter.AllowAutoFilter = false;
            this.bandedGridColumn6.OptionsFilter.AllowFilter = false;
            this.bandedGridColumn6.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.bandedGridColumn6.Visible = true;
            // 
            // gridBand5
            // 
            this.gridBand5.Caption = "Pmax";
            this.gridBand5.Columns.Add(this.bandedGridColumn7);
            this.gridBand5.Columns.Add(this.bandedGridColumn8);
            this.gridBand5.Name = "gridBand5";
            this.gridBand5.VisibleIndex = 1;
            this.gridBand5.Width = 150;
            // 
            // bandedGridColumn7
            // 
            this.bandedGridColumn7.Caption = "Value[kW]";
            this.bandedGridColumn7.FieldName = "Val";
            this.bandedGridColumn7.Name = "bandedGridColumn7";
            this.bandedGridColumn7.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn7.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn7.Visible = true;
            // 
            // bandedGridColumn8
            // 
            this.bandedGridColumn8.Caption = "Time";
            this.bandedGridColumn8.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.bandedGridColumn8.FieldName = "Time";
            this.bandedGridColumn8.Name = "bandedGridColumn8";
            this.bandedGridColumn8.OptionsColumn.AllowEdit = false;
            this.bandedGridColumn8.OptionsColumn.ReadOnly = true;
            this.bandedGridColumn8.Visible = true;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPageTotal;
            this.xtraTabControl1.Size = new System.Drawing.Size(563, 309);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageTotal});
            // 
            // SMYZJaltaroActDataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bRefresh);
            this.Controls.Add(this.bPmaxClear);
            this.Controls.Add(this.bElmeterClear);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.gridJaltaro3);
            this.Name = "SMYZJaltaroActDataPanel";
            this.Size = new System.Drawing.Size(590, 415);
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTimes)).EndInit();
            this.xtraTabPageTotal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvJaltaro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJaltaro2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPmax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTimes;
        private DevExpress.XtraGrid.Columns.GridColumn bandedGridColumn10;
        public DevExpress.XtraGrid.GridControl gridJaltaro3;
        public DevExpress.XtraEditors.SimpleButton bElmeterClear;
        public DevExpress.XtraEditors.SimpleButton bPmaxClear;
        private DevExpress.XtraEditors.SimpleButton bRefresh;
        public DevExpress.XtraTab.XtraTabPage xtraTabPageTotal;
        private DevExpress.XtraGrid.GridControl gridJaltaro1;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gvJaltaro;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn5;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn4;
        private DevExpress.XtraGrid.GridControl gridJaltaro2;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gvPmax;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn6;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn7;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn8;
        public DevExpress.XtraTab.XtraTabControl xtraTabControl1;
    }
}
