/*
 * Edits an RVC report's settings: the summary and details flags, the data-source index and a grid
 * of per-interval limits. LoadSetting builds a Setting from regKey and assigns it through the
 * setting property, whose setter keeps it and pushes its values to the controls with RefreshUI.
 * The getter pulls the control values back with RefreshSetting before returning. The flags and
 * combo are copied both ways, while the grid edits the Setting's own RVCLimit objects. The
 * constructor runs Translate after InitializeComponent, replacing the designer's captions and
 * combo items.
 */
using System;
using QUADETOR.Structures;
using QUADETOR.Lib;
using System.Xml.Serialization;
using QUADETOR.GUILib.TT.Reports;

namespace RVCReport.eplug
{
	public class SettingPanel : ReportPage
	{
		/// <summary>
		/// The Setting the controls show; null until setting is assigned or RefreshSetting creates
		/// one.
		/// </summary>
		Setting set;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.CheckEdit chkSummary;
		/// <summary>
		/// Its CheckedChanged handler turns the limits grid on and off.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit chkDetails;

		private void Translate()
		{
			bndLimits.Caption = global::Resources.GlobalTR.Limits + " " + global::Resources.GlobalTR.RVC;
			// Item order defines the stored DataSource index: 0 is the main archive and 1 the PQ
			// archive. RefreshUI replaces this selection when a valid index is stored.
			cDataSource.Properties.Items.Clear();
			cDataSource.Properties.Items.AddRange(new object[] {
				   Resources.GlobalTR.MainArchive,
				   Resources.GlobalTR.PQArchive});
			cDataSource.SelectedIndex = 0;

			colInterval.Caption = global::Resources.GlobalTR.Interval;
			colMaximum.Caption = global::Resources.GlobalTR.Maximum;
			colStationary.Caption = global::Resources.GlobalTR.Stationary;
			chkDetails.Properties.Caption = global::Resources.GlobalTR.Details + ": ";
			chkSummary.Properties.Caption = global::Resources.GlobalTR.Summary + ": ";
			lblDS.Text = global::Resources.GlobalTR.DataSource + ":";
		}

		/// <summary>
		/// Also the text ReportPage.ToString returns.
		/// </summary>
		public override string caption
		{
			get
			{
				return global::Resources.GlobalTR.RVC;
			}
		}

		public override PageSetup setting
		{
			get
			{
				// Copies the current control values into set first, so callers get what the user
				// sees.
				RefreshSetting();
				return set;
			}
			set
			{
				// A value that is not a Setting leaves set null, and RefreshUI then changes
				// nothing.
				set = value as Setting;
				RefreshUI();
			}
		}
		public override void RefreshSetting()
		{
			// The new Setting gets default values from Load(null), but its Limits are replaced
			// just below by the grid's source, which is null if nothing was bound.
			if (set == null) { set = new Setting(); }

			set.Summary = chkSummary.Checked;
			set.Details = chkDetails.Checked;
			// This is -1 when nothing is selected; Setting.CheckAndFix turns any index outside 0
			// and 1 into 1.
			set.DataSource = cDataSource.SelectedIndex;
			// This is null if the grid holds anything other than an RVCLimit array, and Save then
			// writes no limits.
			set.Limits = gcLimits.DataSource as RVCLimit[];
		}
		public override void RefreshUI()
		{
			if (set == null) { return; }

			// Binds the array itself, so grid edits change these RVCLimit objects directly.
			gcLimits.DataSource = set.Limits;

			// Changing Checked here raises chkDetails_CheckedChanged, so the grid's enabled state
			// follows the loaded Details flag.
			chkSummary.Checked = set.Summary;
			chkDetails.Checked = set.Details;
			// An out-of-range index keeps the current selection.
			if (cDataSource.Properties.Items.Count > set.DataSource && set.DataSource >= 0)
			{
				cDataSource.SelectedIndex = set.DataSource;
			}
		}

		public override void LoadSetting()
		{
			// Assigning through the property runs RefreshUI, so the controls show the loaded
			// values at once. A null regKey gives defaults without reading anything.
			setting = new Setting(regKey);
		}

		public SettingPanel()
		{
			InitializeComponent();
			Translate();
			// Must follow Translate, which sets the column captions quoted here.
			colStationary.ToolTip =
				string.Format(global::Resources.GlobalTR.IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable, "\"" + colStationary.Caption + "\"");
			colMaximum.ToolTip =
				string.Format(global::Resources.GlobalTR.IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable, "\"" + colMaximum.Caption + "\"");
		}

		private void chkDetails_CheckedChanged(object sender, EventArgs e)
		{
			// Limits only mark the detail table, so they can be edited only while details are on.
			gcLimits.Enabled = chkDetails.Checked;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
            this.chkSummary = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.gcLimits = new DevExpress.XtraGrid.GridControl();
            this.gvLimits = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.bndLimits = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colInterval = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStationary = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colMaximum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.cDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDS = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDataSource.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkSummary
            // 
            this.chkSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkSummary.Location = new System.Drawing.Point(151, 92);
            this.chkSummary.Name = "chkSummary";
            this.chkSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Properties.AutoHeight = false;
            this.chkSummary.Properties.Caption = "Summary: ";
            this.chkSummary.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Size = new System.Drawing.Size(147, 19);
            this.chkSummary.TabIndex = 1;
            // 
            // chkDetails
            // 
            this.chkDetails.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkDetails.Location = new System.Drawing.Point(295, 92);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Properties.AutoHeight = false;
            this.chkDetails.Properties.Caption = "Details: ";
            this.chkDetails.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Size = new System.Drawing.Size(107, 19);
            this.chkDetails.TabIndex = 2;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // gcLimits
            // 
            this.gcLimits.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gcLimits.EmbeddedNavigator.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.gcLimits.EmbeddedNavigator.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gcLimits.EmbeddedNavigator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.gcLimits.EmbeddedNavigator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gcLimits.EmbeddedNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.None;
            this.gcLimits.EmbeddedNavigator.ToolTipIconType = DevExpress.Utils.ToolTipIconType.None;
            this.gcLimits.Location = new System.Drawing.Point(158, 117);
            this.gcLimits.MainView = this.gvLimits;
            this.gcLimits.Name = "gcLimits";
            this.gcLimits.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSpinEdit});
            this.gcLimits.Size = new System.Drawing.Size(242, 174);
            this.gcLimits.TabIndex = 3;
            this.gcLimits.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLimits});
            // 
            // gvLimits
            // 
            this.gvLimits.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bndLimits});
            this.gvLimits.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colInterval,
            this.colStationary,
            this.colMaximum});
            this.gvLimits.GridControl = this.gcLimits;
            this.gvLimits.Name = "gvLimits";
            this.gvLimits.OptionsBehavior.FocusLeaveOnTab = true;
            this.gvLimits.OptionsView.EnableAppearanceEvenRow = true;
            this.gvLimits.OptionsView.ShowGroupPanel = false;
            this.gvLimits.OptionsView.ShowIndicator = false;
            // 
            // bndLimits
            // 
            this.bndLimits.AppearanceHeader.Options.UseTextOptions = true;
            this.bndLimits.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.bndLimits.Caption = "RVC Limits";
            this.bndLimits.Columns.Add(this.colInterval);
            this.bndLimits.Columns.Add(this.colStationary);
            this.bndLimits.Columns.Add(this.colMaximum);
            this.bndLimits.Name = "bndLimits";
            this.bndLimits.VisibleIndex = 0;
            this.bndLimits.Width = 240;
            // 
            // colInterval
            // 
            this.colInterval.Caption = "Interval";
            this.colInterval.FieldName = "IntervalT";
            this.colInterval.Name = "colInterval";
            this.colInterval.OptionsColumn.AllowEdit = false;
            this.colInterval.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colInterval.OptionsColumn.AllowMove = false;
            this.colInterval.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colInterval.OptionsColumn.ReadOnly = true;
            this.colInterval.OptionsFilter.AllowFilter = false;
            this.colInterval.Visible = true;
            this.colInterval.Width = 80;
            // 
            // colStationary
            // 
            this.colStationary.Caption = "Stationary";
            this.colStationary.ColumnEdit = this.riSpinEdit;
            this.colStationary.FieldName = "StationaryT";
            this.colStationary.Name = "colStationary";
            this.colStationary.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colStationary.OptionsColumn.AllowMove = false;
            this.colStationary.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStationary.OptionsFilter.AllowFilter = false;
            this.colStationary.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colStationary.Visible = true;
            this.colStationary.Width = 80;
            // 
            // riSpinEdit
            // 
            this.riSpinEdit.AutoHeight = false;
            this.riSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riSpinEdit.IsFloatValue = false;
            this.riSpinEdit.Mask.EditMask = "N00";
            this.riSpinEdit.Mask.IgnoreMaskBlank = false;
            this.riSpinEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.riSpinEdit.Mask.SaveLiteral = false;
            this.riSpinEdit.Mask.ShowPlaceHolders = false;
            this.riSpinEdit.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.riSpinEdit.Name = "riSpinEdit";
            // 
            // colMaximum
            // 
            this.colMaximum.Caption = "Maximum";
            this.colMaximum.ColumnEdit = this.riSpinEdit;
            this.colMaximum.FieldName = "MaximumT";
            this.colMaximum.Name = "colMaximum";
            this.colMaximum.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colMaximum.OptionsColumn.AllowMove = false;
            this.colMaximum.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colMaximum.OptionsFilter.AllowFilter = false;
            this.colMaximum.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colMaximum.Visible = true;
            this.colMaximum.Width = 80;
            // 
            // cDataSource
            // 
            this.cDataSource.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cDataSource.EditValue = "Main Archive";
            this.cDataSource.Location = new System.Drawing.Point(281, 66);
            this.cDataSource.Name = "cDataSource";
            this.cDataSource.Properties.AutoHeight = false;
            this.cDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cDataSource.Properties.Items.AddRange(new object[] {
            "Main Archive",
            "PQ Archive"});
            this.cDataSource.Properties.NullValuePrompt = null;
            this.cDataSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cDataSource.Size = new System.Drawing.Size(119, 20);
            this.cDataSource.TabIndex = 0;
            // 
            // lblDS
            // 
            this.lblDS.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDS.Appearance.Options.UseTextOptions = true;
            this.lblDS.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDS.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDS.Location = new System.Drawing.Point(151, 69);
            this.lblDS.Name = "lblDS";
            this.lblDS.Size = new System.Drawing.Size(124, 13);
            this.lblDS.TabIndex = 33;
            this.lblDS.Text = "Data Source:";
            // 
            // SettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cDataSource);
            this.Controls.Add(this.lblDS);
            this.Controls.Add(this.gcLimits);
            this.Controls.Add(this.chkDetails);
            this.Controls.Add(this.chkSummary);
            this.Name = "SettingPanel";
            this.Size = new System.Drawing.Size(558, 357);
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDataSource.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private DevExpress.XtraEditors.LabelControl lblDS;
        private DevExpress.XtraEditors.ComboBoxEdit cDataSource;
        private DevExpress.XtraGrid.GridControl gcLimits;
        /// <summary>
        /// Shared by both limit columns, with a maximum of 10000 and whole numbers only.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvLimits;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndLimits;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colInterval;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStationary;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMaximum;
    }
}
