namespace QCompensation {
	partial class CompensationSettingForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompensationSettingForm));
			this.gcCompensation = new DevExpress.XtraGrid.GridControl();
			this.gvCompensation = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.bndName = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colIndex = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bndPhase1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colPhase1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.colPhase1CL = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.riCheckCL = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.images = new System.Windows.Forms.ImageList(this.components);
			this.bndPhase2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colPhase2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colPhase2CL = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bndPhase3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colPhase3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colPhase3CL = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
			this.seCosFi = new DevExpress.XtraEditors.SpinEdit();
			this.lblreqQ = new DevExpress.XtraEditors.LabelControl();
			this.lblUnom = new DevExpress.XtraEditors.LabelControl();
			this.seUnom = new DevExpress.XtraEditors.SpinEdit();
			this.lblV = new DevExpress.XtraEditors.LabelControl();
			this.btnAnalyze = new DevExpress.XtraEditors.SimpleButton();
			this.progress = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			((System.ComponentModel.ISupportInitialize)(this.gcCompensation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvCompensation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckCL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seCosFi.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seUnom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// gcCompensation
			// 
			this.gcCompensation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcCompensation.Location = new System.Drawing.Point(12, 38);
			this.gcCompensation.MainView = this.gvCompensation;
			this.gcCompensation.Name = "gcCompensation";
			this.gcCompensation.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.riSpinEdit,
			this.riCheckCL});
			this.gcCompensation.Size = new System.Drawing.Size(555, 422);
			this.gcCompensation.TabIndex = 0;
			this.gcCompensation.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvCompensation});
			// 
			// gvCompensation
			// 
			this.gvCompensation.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.bndName,
			this.bndPhase1,
			this.bndPhase2,
			this.bndPhase3});
			this.gvCompensation.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.colIndex,
			this.colPhase1,
			this.colPhase1CL,
			this.colPhase2,
			this.colPhase2CL,
			this.colPhase3,
			this.colPhase3CL});
			this.gvCompensation.GridControl = this.gcCompensation;
			this.gvCompensation.Name = "gvCompensation";
			this.gvCompensation.OptionsView.ColumnAutoWidth = true;
			this.gvCompensation.OptionsView.EnableAppearanceEvenRow = true;
			this.gvCompensation.OptionsView.ShowColumnHeaders = false;
			this.gvCompensation.OptionsView.ShowGroupPanel = false;
			// 
			// bndName
			// 
			this.bndName.Caption = " ";
			this.bndName.Columns.Add(this.colIndex);
			this.bndName.Name = "bndName";
			this.bndName.VisibleIndex = 0;
			this.bndName.Width = 54;
			// 
			// colIndex
			// 
			this.colIndex.Caption = " ";
			this.colIndex.FieldName = "IndexP";
			this.colIndex.Name = "colIndex";
			this.colIndex.OptionsColumn.AllowEdit = false;
			this.colIndex.OptionsColumn.ReadOnly = true;
			this.colIndex.Visible = true;
			this.colIndex.Width = 54;
			// 
			// bndPhase1
			// 
			this.bndPhase1.Caption = "Phase 1 [kvar]";
			this.bndPhase1.Columns.Add(this.colPhase1);
			this.bndPhase1.Columns.Add(this.colPhase1CL);
			this.bndPhase1.Name = "bndPhase1";
			this.bndPhase1.VisibleIndex = 1;
			this.bndPhase1.Width = 172;
			// 
			// colPhase1
			// 
			this.colPhase1.Caption = " ";
			this.colPhase1.ColumnEdit = this.riSpinEdit;
			this.colPhase1.FieldName = "Phase1P";
			this.colPhase1.Name = "colPhase1";
			this.colPhase1.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.colPhase1.Visible = true;
			this.colPhase1.Width = 137;
			// 
			// riSpinEdit
			// 
			this.riSpinEdit.AutoHeight = false;
			this.riSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riSpinEdit.MaxValue = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this.riSpinEdit.Name = "riSpinEdit";
			// 
			// colPhase1CL
			// 
			this.colPhase1CL.Caption = " ";
			this.colPhase1CL.ColumnEdit = this.riCheckCL;
			this.colPhase1CL.FieldName = "Phase1CL";
			this.colPhase1CL.Name = "colPhase1CL";
			this.colPhase1CL.Visible = true;
			this.colPhase1CL.Width = 35;
			// 
			// riCheckCL
			// 
			this.riCheckCL.AutoHeight = false;
			this.riCheckCL.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.riCheckCL.ImageOptions.ImageIndexChecked = 0;
			this.riCheckCL.ImageOptions.ImageIndexUnchecked = 1;
			this.riCheckCL.ImageOptions.Images = this.images;
			this.riCheckCL.Name = "riCheckCL";
			// 
			// images
			// 
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Transparent;
			this.images.Images.SetKeyName(0, "Cap.bmp");
			this.images.Images.SetKeyName(1, "Choke.bmp");
			// 
			// bndPhase2
			// 
			this.bndPhase2.Caption = "Phase 2 [kvar]";
			this.bndPhase2.Columns.Add(this.colPhase2);
			this.bndPhase2.Columns.Add(this.colPhase2CL);
			this.bndPhase2.Name = "bndPhase2";
			this.bndPhase2.VisibleIndex = 2;
			this.bndPhase2.Width = 226;
			// 
			// colPhase2
			// 
			this.colPhase2.Caption = " ";
			this.colPhase2.ColumnEdit = this.riSpinEdit;
			this.colPhase2.FieldName = "Phase2P";
			this.colPhase2.Name = "colPhase2";
			this.colPhase2.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.colPhase2.Visible = true;
			this.colPhase2.Width = 192;
			// 
			// colPhase2CL
			// 
			this.colPhase2CL.Caption = " ";
			this.colPhase2CL.ColumnEdit = this.riCheckCL;
			this.colPhase2CL.FieldName = "Phase2CL";
			this.colPhase2CL.Name = "colPhase2CL";
			this.colPhase2CL.Visible = true;
			this.colPhase2CL.Width = 34;
			// 
			// bndPhase3
			// 
			this.bndPhase3.Caption = "Phase 3 [kvar]";
			this.bndPhase3.Columns.Add(this.colPhase3);
			this.bndPhase3.Columns.Add(this.colPhase3CL);
			this.bndPhase3.Name = "bndPhase3";
			this.bndPhase3.VisibleIndex = 3;
			this.bndPhase3.Width = 235;
			// 
			// colPhase3
			// 
			this.colPhase3.Caption = " ";
			this.colPhase3.ColumnEdit = this.riSpinEdit;
			this.colPhase3.FieldName = "Phase3P";
			this.colPhase3.Name = "colPhase3";
			this.colPhase3.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.colPhase3.Visible = true;
			this.colPhase3.Width = 200;
			// 
			// colPhase3CL
			// 
			this.colPhase3CL.Caption = " ";
			this.colPhase3CL.ColumnEdit = this.riCheckCL;
			this.colPhase3CL.FieldName = "Phase3CL";
			this.colPhase3CL.Name = "colPhase3CL";
			this.colPhase3CL.Visible = true;
			this.colPhase3CL.Width = 35;
			// 
			// btnCalculate
			// 
			this.btnCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCalculate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCalculate.Location = new System.Drawing.Point(492, 466);
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Size = new System.Drawing.Size(75, 23);
			this.btnCalculate.TabIndex = 1;
			this.btnCalculate.Text = "Calculate";
			this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
			// 
			// seCosFi
			// 
			this.seCosFi.EditValue = new decimal(new int[] {
			8,
			0,
			0,
			65536});
			this.seCosFi.Location = new System.Drawing.Point(138, 12);
			this.seCosFi.Name = "seCosFi";
			this.seCosFi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seCosFi.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.seCosFi.Properties.MaxValue = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.seCosFi.Size = new System.Drawing.Size(100, 20);
			this.seCosFi.TabIndex = 2;
			// 
			// lblreqQ
			// 
			this.lblreqQ.Appearance.Options.UseTextOptions = true;
			this.lblreqQ.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblreqQ.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblreqQ.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblreqQ.Location = new System.Drawing.Point(12, 12);
			this.lblreqQ.Name = "lblreqQ";
			this.lblreqQ.Size = new System.Drawing.Size(120, 20);
			this.lblreqQ.TabIndex = 3;
			this.lblreqQ.Text = "Required CosFi:";
			// 
			// lblUnom
			// 
			this.lblUnom.Appearance.Options.UseTextOptions = true;
			this.lblUnom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblUnom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUnom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUnom.Location = new System.Drawing.Point(280, 12);
			this.lblUnom.Name = "lblUnom";
			this.lblUnom.Size = new System.Drawing.Size(120, 20);
			this.lblUnom.TabIndex = 4;
			this.lblUnom.Text = "Unom:";
			// 
			// seUnom
			// 
			this.seUnom.EditValue = new decimal(new int[] {
			230,
			0,
			0,
			0});
			this.seUnom.Location = new System.Drawing.Point(406, 12);
			this.seUnom.Name = "seUnom";
			this.seUnom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seUnom.Size = new System.Drawing.Size(100, 20);
			this.seUnom.TabIndex = 5;
			// 
			// lblV
			// 
			this.lblV.Location = new System.Drawing.Point(512, 15);
			this.lblV.Name = "lblV";
			this.lblV.Size = new System.Drawing.Size(6, 13);
			this.lblV.TabIndex = 6;
			this.lblV.Text = "V";
			// 
			// btnAnalyze
			// 
			this.btnAnalyze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAnalyze.Location = new System.Drawing.Point(388, 466);
			this.btnAnalyze.Name = "btnAnalyze";
			this.btnAnalyze.Size = new System.Drawing.Size(98, 23);
			this.btnAnalyze.TabIndex = 7;
			this.btnAnalyze.Text = "Analyze && Autofill";
			this.btnAnalyze.Click += new System.EventHandler(this.btnAnalyze_Click);
			// 
			// progress
			// 
			this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.progress.EditValue = 0;
			this.progress.Location = new System.Drawing.Point(12, 236);
			this.progress.Name = "progress";
			this.progress.Size = new System.Drawing.Size(555, 18);
			this.progress.TabIndex = 8;
			this.progress.Visible = false;
			// 
			// CompensationSettingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(579, 501);
			this.Controls.Add(this.progress);
			this.Controls.Add(this.btnAnalyze);
			this.Controls.Add(this.lblV);
			this.Controls.Add(this.seUnom);
			this.Controls.Add(this.lblUnom);
			this.Controls.Add(this.lblreqQ);
			this.Controls.Add(this.seCosFi);
			this.Controls.Add(this.btnCalculate);
			this.Controls.Add(this.gcCompensation);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompensationSettingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Compensation Setting";
			((System.ComponentModel.ISupportInitialize)(this.gcCompensation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvCompensation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckCL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seCosFi.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seUnom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progress.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraGrid.GridControl gcCompensation;
		private DevExpress.XtraEditors.SimpleButton btnCalculate;
		private DevExpress.XtraEditors.SpinEdit seCosFi;
		private DevExpress.XtraEditors.LabelControl lblreqQ;
		private DevExpress.XtraEditors.LabelControl lblUnom;
		private DevExpress.XtraEditors.SpinEdit seUnom;
		private DevExpress.XtraEditors.LabelControl lblV;
		public DevExpress.XtraEditors.SimpleButton btnAnalyze;
		private DevExpress.XtraEditors.MarqueeProgressBarControl progress;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckCL;
		private System.Windows.Forms.ImageList images;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gvCompensation;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIndex;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase1CL;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase3;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndName;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndPhase1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndPhase2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase2CL;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndPhase3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPhase3CL;
	}
}
