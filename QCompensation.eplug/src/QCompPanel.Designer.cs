namespace QCompensation
{
	partial class QCompPanel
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.qCompGraph1 = new QCompensation.QCompGraph();
			this.gcSections = new DevExpress.XtraGrid.GridControl();
			this.gvSections = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colSection = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSwitchTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcStatsC = new DevExpress.XtraGrid.GridControl();
			this.gvStatsC = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcStats = new DevExpress.XtraGrid.GridControl();
			this.gvStats = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPhase1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPhase2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPhase3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPhaseS = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.splitControl)).BeginInit();
			this.splitControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcSections)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSections)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcStatsC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvStatsC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcStats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvStats)).BeginInit();
			this.SuspendLayout();
			// 
			// splitControl
			// 
			this.splitControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
			this.splitControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitControl.Location = new System.Drawing.Point(0, 0);
			this.splitControl.Name = "splitControl";
			this.splitControl.Panel1.Controls.Add(this.qCompGraph1);
			this.splitControl.Panel1.Text = "Panel1";
			this.splitControl.Panel2.Controls.Add(this.gcSections);
			this.splitControl.Panel2.Controls.Add(this.gcStatsC);
			this.splitControl.Panel2.Controls.Add(this.gcStats);
			this.splitControl.Panel2.Text = "Panel2";
			this.splitControl.Size = new System.Drawing.Size(929, 568);
			this.splitControl.SplitterPosition = 346;
			this.splitControl.TabIndex = 0;
			// 
			// qCompGraph1
			// 
			this.qCompGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.qCompGraph1.IsAutoScrollRange = true;
			this.qCompGraph1.IsEnableHPan = false;
			this.qCompGraph1.IsEnableVPan = false;
			this.qCompGraph1.IsEnableVZoom = false;
			this.qCompGraph1.IsShowHScrollBar = true;
			this.qCompGraph1.IsShowPointValues = true;
			this.qCompGraph1.IsSynchronizeXAxes = true;
			this.qCompGraph1.Location = new System.Drawing.Point(0, 0);
			this.qCompGraph1.Name = "qCompGraph1";
			this.qCompGraph1.ScrollGrace = 0D;
			this.qCompGraph1.ScrollMaxX = 0D;
			this.qCompGraph1.ScrollMaxY = 0D;
			this.qCompGraph1.ScrollMaxY2 = 0D;
			this.qCompGraph1.ScrollMinX = 0D;
			this.qCompGraph1.ScrollMinY = 0D;
			this.qCompGraph1.ScrollMinY2 = 0D;
			this.qCompGraph1.Size = new System.Drawing.Size(578, 568);
			this.qCompGraph1.TabIndex = 0;
			this.qCompGraph1.ToolTipPopDelay = 5000;
			// 
			// gcSections
			// 
			this.gcSections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcSections.Location = new System.Drawing.Point(1, 390);
			this.gcSections.MainView = this.gvSections;
			this.gcSections.Name = "gcSections";
			this.gcSections.Size = new System.Drawing.Size(345, 178);
			this.gcSections.TabIndex = 2;
			this.gcSections.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvSections});
			// 
			// gvSections
			// 
			this.gvSections.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colSection,
			this.colType,
			this.colValue,
			this.colSwitchTime});
			this.gvSections.GridControl = this.gcSections;
			this.gvSections.Name = "gvSections";
			this.gvSections.OptionsView.EnableAppearanceEvenRow = true;
			this.gvSections.OptionsView.ShowDetailButtons = false;
			this.gvSections.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gvSections.OptionsView.ShowGroupPanel = false;
			this.gvSections.OptionsView.ShowIndicator = false;
			this.gvSections.OptionsView.ShowViewCaption = true;
			this.gvSections.ViewCaption = "Sections Stats";
			this.gvSections.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvSections_CustomDrawCell);
			// 
			// colSection
			// 
			this.colSection.Caption = " ";
			this.colSection.FieldName = "SectionN";
			this.colSection.Name = "colSection";
			this.colSection.OptionsColumn.ReadOnly = true;
			this.colSection.Visible = true;
			this.colSection.VisibleIndex = 0;
			this.colSection.Width = 43;
			// 
			// colType
			// 
			this.colType.Caption = "Type";
			this.colType.FieldName = "TypeN";
			this.colType.Name = "colType";
			this.colType.OptionsColumn.ReadOnly = true;
			this.colType.Visible = true;
			this.colType.VisibleIndex = 1;
			this.colType.Width = 96;
			// 
			// colValue
			// 
			this.colValue.AppearanceCell.Options.UseTextOptions = true;
			this.colValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colValue.Caption = "[kvar]";
			this.colValue.FieldName = "ValueN";
			this.colValue.Name = "colValue";
			this.colValue.OptionsColumn.ReadOnly = true;
			this.colValue.Visible = true;
			this.colValue.VisibleIndex = 2;
			this.colValue.Width = 96;
			// 
			// colSwitchTime
			// 
			this.colSwitchTime.Caption = "Switch Time";
			this.colSwitchTime.FieldName = "SwitchTimeN";
			this.colSwitchTime.Name = "colSwitchTime";
			this.colSwitchTime.OptionsColumn.ReadOnly = true;
			this.colSwitchTime.Visible = true;
			this.colSwitchTime.VisibleIndex = 3;
			this.colSwitchTime.Width = 108;
			// 
			// gcStatsC
			// 
			this.gcStatsC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcStatsC.Location = new System.Drawing.Point(1, 195);
			this.gcStatsC.MainView = this.gvStatsC;
			this.gcStatsC.Name = "gcStatsC";
			this.gcStatsC.Size = new System.Drawing.Size(345, 196);
			this.gcStatsC.TabIndex = 1;
			this.gcStatsC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvStatsC});
			// 
			// gvStatsC
			// 
			this.gvStatsC.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2,
			this.gridColumn3,
			this.gridColumn4,
			this.gridColumn5});
			this.gvStatsC.GridControl = this.gcStatsC;
			this.gvStatsC.Name = "gvStatsC";
			this.gvStatsC.OptionsView.EnableAppearanceEvenRow = true;
			this.gvStatsC.OptionsView.ShowDetailButtons = false;
			this.gvStatsC.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gvStatsC.OptionsView.ShowGroupPanel = false;
			this.gvStatsC.OptionsView.ShowIndicator = false;
			this.gvStatsC.OptionsView.ShowViewCaption = true;
			this.gvStatsC.ViewCaption = "After Compensation";
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumn1.AppearanceCell.Options.UseBackColor = true;
			this.gridColumn1.Caption = "Quantity";
			this.gridColumn1.FieldName = "QuantityN";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			this.gridColumn1.Width = 106;
			// 
			// gridColumn2
			// 
			this.gridColumn2.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridColumn2.AppearanceCell.Options.UseBackColor = true;
			this.gridColumn2.Caption = "Phase 1";
			this.gridColumn2.FieldName = "Phase1N";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			this.gridColumn2.Width = 58;
			// 
			// gridColumn3
			// 
			this.gridColumn3.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.gridColumn3.AppearanceCell.Options.UseBackColor = true;
			this.gridColumn3.Caption = "Phase 2";
			this.gridColumn3.FieldName = "Phase2N";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowEdit = false;
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 2;
			this.gridColumn3.Width = 58;
			// 
			// gridColumn4
			// 
			this.gridColumn4.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.gridColumn4.AppearanceCell.Options.UseBackColor = true;
			this.gridColumn4.Caption = "Phase 3";
			this.gridColumn4.FieldName = "Phase3N";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowEdit = false;
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 3;
			this.gridColumn4.Width = 58;
			// 
			// gridColumn5
			// 
			this.gridColumn5.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.gridColumn5.AppearanceCell.Options.UseBackColor = true;
			this.gridColumn5.Caption = "\u2211 Phases";
			this.gridColumn5.FieldName = "PhaseSN";
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.OptionsColumn.AllowEdit = false;
			this.gridColumn5.Visible = true;
			this.gridColumn5.VisibleIndex = 4;
			this.gridColumn5.Width = 69;
			// 
			// gcStats
			// 
			this.gcStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcStats.Location = new System.Drawing.Point(1, 0);
			this.gcStats.MainView = this.gvStats;
			this.gcStats.Name = "gcStats";
			this.gcStats.Size = new System.Drawing.Size(345, 196);
			this.gcStats.TabIndex = 0;
			this.gcStats.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvStats});
			// 
			// gvStats
			// 
			this.gvStats.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colQuantity,
			this.colPhase1,
			this.colPhase2,
			this.colPhase3,
			this.colPhaseS});
			this.gvStats.GridControl = this.gcStats;
			this.gvStats.Name = "gvStats";
			this.gvStats.OptionsView.EnableAppearanceEvenRow = true;
			this.gvStats.OptionsView.ShowDetailButtons = false;
			this.gvStats.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gvStats.OptionsView.ShowGroupPanel = false;
			this.gvStats.OptionsView.ShowIndicator = false;
			this.gvStats.OptionsView.ShowViewCaption = true;
			this.gvStats.ViewCaption = "Before Compensation";
			// 
			// colQuantity
			// 
			this.colQuantity.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colQuantity.AppearanceCell.Options.UseBackColor = true;
			this.colQuantity.Caption = "Quantity";
			this.colQuantity.FieldName = "QuantityN";
			this.colQuantity.Name = "colQuantity";
			this.colQuantity.OptionsColumn.AllowEdit = false;
			this.colQuantity.Visible = true;
			this.colQuantity.VisibleIndex = 0;
			this.colQuantity.Width = 106;
			// 
			// colPhase1
			// 
			this.colPhase1.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.colPhase1.AppearanceCell.Options.UseBackColor = true;
			this.colPhase1.Caption = "Phase 1";
			this.colPhase1.FieldName = "Phase1N";
			this.colPhase1.Name = "colPhase1";
			this.colPhase1.OptionsColumn.AllowEdit = false;
			this.colPhase1.Visible = true;
			this.colPhase1.VisibleIndex = 1;
			this.colPhase1.Width = 58;
			// 
			// colPhase2
			// 
			this.colPhase2.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.colPhase2.AppearanceCell.Options.UseBackColor = true;
			this.colPhase2.Caption = "Phase 2";
			this.colPhase2.FieldName = "Phase2N";
			this.colPhase2.Name = "colPhase2";
			this.colPhase2.OptionsColumn.AllowEdit = false;
			this.colPhase2.Visible = true;
			this.colPhase2.VisibleIndex = 2;
			this.colPhase2.Width = 58;
			// 
			// colPhase3
			// 
			this.colPhase3.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.colPhase3.AppearanceCell.Options.UseBackColor = true;
			this.colPhase3.Caption = "Phase 3";
			this.colPhase3.FieldName = "Phase3N";
			this.colPhase3.Name = "colPhase3";
			this.colPhase3.OptionsColumn.AllowEdit = false;
			this.colPhase3.Visible = true;
			this.colPhase3.VisibleIndex = 3;
			this.colPhase3.Width = 58;
			// 
			// colPhaseS
			// 
			this.colPhaseS.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.colPhaseS.AppearanceCell.Options.UseBackColor = true;
			this.colPhaseS.Caption = "\u2211 Phases";
			this.colPhaseS.FieldName = "PhaseSN";
			this.colPhaseS.Name = "colPhaseS";
			this.colPhaseS.OptionsColumn.AllowEdit = false;
			this.colPhaseS.Visible = true;
			this.colPhaseS.VisibleIndex = 4;
			this.colPhaseS.Width = 69;
			// 
			// QCompPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitControl);
			this.Name = "QCompPanel";
			this.Size = new System.Drawing.Size(929, 568);
			((System.ComponentModel.ISupportInitialize)(this.splitControl)).EndInit();
			this.splitControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcSections)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSections)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcStatsC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvStatsC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcStats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvStats)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.SplitContainerControl splitControl;
		private QCompGraph qCompGraph1;
		private DevExpress.XtraGrid.GridControl gcStats;
		private DevExpress.XtraGrid.Views.Grid.GridView gvStats;
		private DevExpress.XtraGrid.Columns.GridColumn colQuantity;
		private DevExpress.XtraGrid.Columns.GridColumn colPhase1;
		private DevExpress.XtraGrid.Columns.GridColumn colPhase2;
		private DevExpress.XtraGrid.Columns.GridColumn colPhase3;
		private DevExpress.XtraGrid.Columns.GridColumn colPhaseS;
		private DevExpress.XtraGrid.GridControl gcStatsC;
		private DevExpress.XtraGrid.Views.Grid.GridView gvStatsC;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.GridControl gcSections;
		private DevExpress.XtraGrid.Views.Grid.GridView gvSections;
		private DevExpress.XtraGrid.Columns.GridColumn colSection;
		private DevExpress.XtraGrid.Columns.GridColumn colType;
		private DevExpress.XtraGrid.Columns.GridColumn colValue;
		private DevExpress.XtraGrid.Columns.GridColumn colSwitchTime;
	}
}
