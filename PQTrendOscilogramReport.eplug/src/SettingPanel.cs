/*
 * A report settings page that mirrors a Setting object in a panel of combo boxes and spin editors.
 * The constructor builds the controls, then Translate swaps the designer captions and items for
 * localized text. Reading the setting property copies control values into the shared set field
 * through RefreshSetting. Assigning it stores the object and pushes its values back into the
 * controls through RefreshUI, and LoadSetting builds one from regKey through that same setter. The
 * Show choice enables or disables the oscillogram and trend editors, and a spin handler snaps the
 * trend chart length to multiples of its increment at the range ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QUADETOR.GUILib.TT.Reports;
using Resources;

namespace PQTrendOscilogramReport
{
	public class SettingPanel : ReportPage
	{
		/// <summary>
		/// Shared Setting instance, null until the setting setter or RefreshSetting supplies one;
		/// both accessors and RefreshUI read and write it.
		/// </summary>
		private Setting set = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private DevExpress.XtraEditors.ComboBoxEdit cbShow;
		private DevExpress.XtraEditors.ComboBoxEdit cbTrendSource;
		private DevExpress.XtraEditors.LabelControl lblShow;
		private DevExpress.XtraEditors.LabelControl lblTrendSource;
		private DevExpress.XtraEditors.SpinEdit seOscilogramBefore;
		private DevExpress.XtraEditors.SpinEdit seOscilogramAfter;
		private DevExpress.XtraEditors.SpinEdit seOscilogramChartLen;
		private DevExpress.XtraEditors.LabelControl lblBeforeEvent;
		private DevExpress.XtraEditors.LabelControl lblAfterEvent;
		private DevExpress.XtraEditors.LabelControl lblChartLen;
		private DevExpress.XtraEditors.LabelControl lblTrend;
		private DevExpress.XtraEditors.SpinEdit seTrendChartLen;
		private DevExpress.XtraEditors.SpinEdit seTrendAfter;
		private DevExpress.XtraEditors.SpinEdit seTrendBefore;
		private DevExpress.XtraEditors.LabelControl lblChartsPerPage;
		private DevExpress.XtraEditors.ComboBoxEdit cbChartsPerPage;
		private DevExpress.XtraEditors.PanelControl panel;
        private DevExpress.XtraEditors.LabelControl lblOscillogram;
        private DevExpress.XtraEditors.LabelControl ldls;
        private DevExpress.XtraEditors.LabelControl lblms;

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
			this.cbShow = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cbTrendSource = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblShow = new DevExpress.XtraEditors.LabelControl();
			this.lblTrendSource = new DevExpress.XtraEditors.LabelControl();
			this.seOscilogramBefore = new DevExpress.XtraEditors.SpinEdit();
			this.seOscilogramAfter = new DevExpress.XtraEditors.SpinEdit();
			this.seOscilogramChartLen = new DevExpress.XtraEditors.SpinEdit();
			this.lblBeforeEvent = new DevExpress.XtraEditors.LabelControl();
			this.lblAfterEvent = new DevExpress.XtraEditors.LabelControl();
			this.lblChartLen = new DevExpress.XtraEditors.LabelControl();
			this.lblTrend = new DevExpress.XtraEditors.LabelControl();
			this.seTrendChartLen = new DevExpress.XtraEditors.SpinEdit();
			this.seTrendAfter = new DevExpress.XtraEditors.SpinEdit();
			this.seTrendBefore = new DevExpress.XtraEditors.SpinEdit();
			this.lblChartsPerPage = new DevExpress.XtraEditors.LabelControl();
			this.cbChartsPerPage = new DevExpress.XtraEditors.ComboBoxEdit();
			this.panel = new DevExpress.XtraEditors.PanelControl();
			this.ldls = new DevExpress.XtraEditors.LabelControl();
			this.lblms = new DevExpress.XtraEditors.LabelControl();
			this.lblOscillogram = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.cbShow.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTrendSource.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramBefore.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramAfter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramChartLen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendChartLen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendAfter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendBefore.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbChartsPerPage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbShow
			// 
			this.cbShow.EditValue = "Oscillograms & Trends";
			this.cbShow.Location = new System.Drawing.Point(162, 17);
			this.cbShow.Name = "cbShow";
			this.cbShow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbShow.Properties.Items.AddRange(new object[] {
            "Oscillograms & Trends",
            "Oscillograms",
            "Trends",
            "Table of events"});
			this.cbShow.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbShow.Size = new System.Drawing.Size(166, 20);
			this.cbShow.TabIndex = 3;
			this.cbShow.SelectedIndexChanged += new System.EventHandler(this.cbShow_SelectedIndexChanged);
			// 
			// cbTrendSource
			// 
			this.cbTrendSource.EditValue = "Oscillogram if no trend";
			this.cbTrendSource.Location = new System.Drawing.Point(162, 43);
			this.cbTrendSource.Name = "cbTrendSource";
			this.cbTrendSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTrendSource.Properties.Items.AddRange(new object[] {
            "Oscillogram if no trend",
            "Trend archive",
            "Oscillogram"});
			this.cbTrendSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbTrendSource.Size = new System.Drawing.Size(166, 20);
			this.cbTrendSource.TabIndex = 4;
			// 
			// lblShow
			// 
			this.lblShow.Appearance.Options.UseTextOptions = true;
			this.lblShow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblShow.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblShow.Location = new System.Drawing.Point(4, 20);
			this.lblShow.Name = "lblShow";
			this.lblShow.Size = new System.Drawing.Size(152, 13);
			this.lblShow.TabIndex = 6;
			this.lblShow.Text = "Show:";
			// 
			// lblTrendSource
			// 
			this.lblTrendSource.Appearance.Options.UseTextOptions = true;
			this.lblTrendSource.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblTrendSource.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblTrendSource.Location = new System.Drawing.Point(4, 46);
			this.lblTrendSource.Name = "lblTrendSource";
			this.lblTrendSource.Size = new System.Drawing.Size(152, 13);
			this.lblTrendSource.TabIndex = 7;
			this.lblTrendSource.Text = "Trend Source:";
			// 
			// seOscilogramBefore
			// 
			this.seOscilogramBefore.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.seOscilogramBefore.Location = new System.Drawing.Point(162, 142);
			this.seOscilogramBefore.Name = "seOscilogramBefore";
			this.seOscilogramBefore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seOscilogramBefore.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.seOscilogramBefore.Properties.IsFloatValue = false;
			this.seOscilogramBefore.Properties.Mask.EditMask = "N00";
			this.seOscilogramBefore.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.seOscilogramBefore.Size = new System.Drawing.Size(80, 20);
			this.seOscilogramBefore.TabIndex = 8;
			// 
			// seOscilogramAfter
			// 
			this.seOscilogramAfter.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.seOscilogramAfter.Location = new System.Drawing.Point(162, 168);
			this.seOscilogramAfter.Name = "seOscilogramAfter";
			this.seOscilogramAfter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seOscilogramAfter.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.seOscilogramAfter.Properties.IsFloatValue = false;
			this.seOscilogramAfter.Properties.Mask.EditMask = "N00";
			this.seOscilogramAfter.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.seOscilogramAfter.Size = new System.Drawing.Size(80, 20);
			this.seOscilogramAfter.TabIndex = 9;
			// 
			// seOscilogramChartLen
			// 
			this.seOscilogramChartLen.EditValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.seOscilogramChartLen.Location = new System.Drawing.Point(162, 116);
			this.seOscilogramChartLen.Name = "seOscilogramChartLen";
			this.seOscilogramChartLen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seOscilogramChartLen.Properties.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.seOscilogramChartLen.Properties.IsFloatValue = false;
			this.seOscilogramChartLen.Properties.Mask.EditMask = "N00";
			this.seOscilogramChartLen.Properties.MaxValue = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.seOscilogramChartLen.Properties.MinValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.seOscilogramChartLen.Size = new System.Drawing.Size(64, 20);
			this.seOscilogramChartLen.TabIndex = 10;
			// 
			// lblBeforeEvent
			// 
			this.lblBeforeEvent.Appearance.Options.UseTextOptions = true;
			this.lblBeforeEvent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblBeforeEvent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblBeforeEvent.Location = new System.Drawing.Point(4, 145);
			this.lblBeforeEvent.Name = "lblBeforeEvent";
			this.lblBeforeEvent.Size = new System.Drawing.Size(152, 13);
			this.lblBeforeEvent.TabIndex = 13;
			this.lblBeforeEvent.Text = "Max. Before Event:";
			// 
			// lblAfterEvent
			// 
			this.lblAfterEvent.Appearance.Options.UseTextOptions = true;
			this.lblAfterEvent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblAfterEvent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblAfterEvent.Location = new System.Drawing.Point(4, 171);
			this.lblAfterEvent.Name = "lblAfterEvent";
			this.lblAfterEvent.Size = new System.Drawing.Size(152, 13);
			this.lblAfterEvent.TabIndex = 14;
			this.lblAfterEvent.Text = "Max. After Event:";
			// 
			// lblChartLen
			// 
			this.lblChartLen.Appearance.Options.UseTextOptions = true;
			this.lblChartLen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblChartLen.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblChartLen.Location = new System.Drawing.Point(4, 119);
			this.lblChartLen.Name = "lblChartLen";
			this.lblChartLen.Size = new System.Drawing.Size(152, 13);
			this.lblChartLen.TabIndex = 15;
			this.lblChartLen.Text = "Chart Length:";
			// 
			// lblTrend
			// 
			this.lblTrend.Location = new System.Drawing.Point(248, 97);
			this.lblTrend.Name = "lblTrend";
			this.lblTrend.Size = new System.Drawing.Size(28, 13);
			this.lblTrend.TabIndex = 21;
			this.lblTrend.Text = "Trend";
			// 
			// seTrendChartLen
			// 
			this.seTrendChartLen.EditValue = new decimal(new int[] {
            600,
            0,
            0,
            0});
			this.seTrendChartLen.Location = new System.Drawing.Point(248, 116);
			this.seTrendChartLen.Name = "seTrendChartLen";
			this.seTrendChartLen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seTrendChartLen.Properties.Increment = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.seTrendChartLen.Properties.IsFloatValue = false;
			this.seTrendChartLen.Properties.Mask.EditMask = "N00";
			this.seTrendChartLen.Properties.MaxValue = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.seTrendChartLen.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.seTrendChartLen.Size = new System.Drawing.Size(72, 20);
			this.seTrendChartLen.TabIndex = 19;
			this.seTrendChartLen.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.seTrendChartLen_Spin);
			// 
			// seTrendAfter
			// 
			this.seTrendAfter.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.seTrendAfter.Location = new System.Drawing.Point(248, 168);
			this.seTrendAfter.Name = "seTrendAfter";
			this.seTrendAfter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seTrendAfter.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.seTrendAfter.Properties.IsFloatValue = false;
			this.seTrendAfter.Properties.Mask.EditMask = "N00";
			this.seTrendAfter.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.seTrendAfter.Size = new System.Drawing.Size(80, 20);
			this.seTrendAfter.TabIndex = 18;
			// 
			// seTrendBefore
			// 
			this.seTrendBefore.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.seTrendBefore.Location = new System.Drawing.Point(248, 142);
			this.seTrendBefore.Name = "seTrendBefore";
			this.seTrendBefore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.seTrendBefore.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.seTrendBefore.Properties.IsFloatValue = false;
			this.seTrendBefore.Properties.Mask.EditMask = "N00";
			this.seTrendBefore.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.seTrendBefore.Size = new System.Drawing.Size(80, 20);
			this.seTrendBefore.TabIndex = 17;
			// 
			// lblChartsPerPage
			// 
			this.lblChartsPerPage.Appearance.Options.UseTextOptions = true;
			this.lblChartsPerPage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblChartsPerPage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblChartsPerPage.Location = new System.Drawing.Point(4, 72);
			this.lblChartsPerPage.Name = "lblChartsPerPage";
			this.lblChartsPerPage.Size = new System.Drawing.Size(152, 13);
			this.lblChartsPerPage.TabIndex = 23;
			this.lblChartsPerPage.Text = "Charts per Page:";
			// 
			// cbChartsPerPage
			// 
			this.cbChartsPerPage.EditValue = "1 chart per page";
			this.cbChartsPerPage.Location = new System.Drawing.Point(162, 69);
			this.cbChartsPerPage.Name = "cbChartsPerPage";
			this.cbChartsPerPage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbChartsPerPage.Properties.Items.AddRange(new object[] {
            "1 chart per page",
            "2 charts per page",
            "3 charts per page",
            "4 charts per page"});
			this.cbChartsPerPage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbChartsPerPage.Size = new System.Drawing.Size(166, 20);
			this.cbChartsPerPage.TabIndex = 22;
			// 
			// panel
			// 
			this.panel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel.Controls.Add(this.ldls);
			this.panel.Controls.Add(this.lblms);
			this.panel.Controls.Add(this.lblTrendSource);
			this.panel.Controls.Add(this.lblChartsPerPage);
			this.panel.Controls.Add(this.cbShow);
			this.panel.Controls.Add(this.cbChartsPerPage);
			this.panel.Controls.Add(this.cbTrendSource);
			this.panel.Controls.Add(this.lblTrend);
			this.panel.Controls.Add(this.lblShow);
			this.panel.Controls.Add(this.seOscilogramBefore);
			this.panel.Controls.Add(this.seTrendChartLen);
			this.panel.Controls.Add(this.seOscilogramAfter);
			this.panel.Controls.Add(this.seTrendAfter);
			this.panel.Controls.Add(this.seOscilogramChartLen);
			this.panel.Controls.Add(this.seTrendBefore);
			this.panel.Controls.Add(this.lblOscillogram);
			this.panel.Controls.Add(this.lblChartLen);
			this.panel.Controls.Add(this.lblBeforeEvent);
			this.panel.Controls.Add(this.lblAfterEvent);
			this.panel.Location = new System.Drawing.Point(41, 34);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(377, 203);
			this.panel.TabIndex = 24;
			// 
			// ldls
			// 
			this.ldls.Location = new System.Drawing.Point(323, 119);
			this.ldls.Name = "ldls";
			this.ldls.Size = new System.Drawing.Size(5, 13);
			this.ldls.TabIndex = 25;
			this.ldls.Text = "s";
			// 
			// lblms
			// 
			this.lblms.Location = new System.Drawing.Point(229, 119);
			this.lblms.Name = "lblms";
			this.lblms.Size = new System.Drawing.Size(13, 13);
			this.lblms.TabIndex = 24;
			this.lblms.Text = "ms";
			// 
			// lblOscillogram
			// 
			this.lblOscillogram.Location = new System.Drawing.Point(162, 97);
			this.lblOscillogram.Name = "lblOscillogram";
			this.lblOscillogram.Size = new System.Drawing.Size(54, 13);
			this.lblOscillogram.TabIndex = 12;
			this.lblOscillogram.Text = "Oscillogram";
			// 
			// SettingPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Name = "SettingPanel";
			this.Size = new System.Drawing.Size(458, 271);
			((System.ComponentModel.ISupportInitialize)(this.cbShow.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTrendSource.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramBefore.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramAfter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seOscilogramChartLen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendChartLen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendAfter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.seTrendBefore.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbChartsPerPage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		private void Translate()
		{
			// Each list is rebuilt in the designer's order, because RefreshSetting and RefreshUI
			// store and restore positions, not texts; reordering items would change the meaning of
			// saved indices.
			cbChartsPerPage.Properties.Items.Clear();
			cbChartsPerPage.Properties.Items.AddRange(new[]{
				                                              string.Format(GlobalTR.Num0ChartPerPage_1, 1),
				                                              string.Format(GlobalTR.Num0ChartPerPage_2, 2),
				                                              string.Format(GlobalTR.Num0ChartPerPage_2, 3),
				                                              string.Format(GlobalTR.Num0ChartPerPage_2, 4)
			                                              });
			cbChartsPerPage.SelectedIndex = 0;
			cbShow.Properties.Items.Clear();
			cbShow.Properties.Items.AddRange(new[]{
				                                    GlobalTR.Oscillograms + "&" + GlobalTR.Trends,
				                                    GlobalTR.Oscillograms,
				                                    GlobalTR.Trends,
				                                    GlobalTR.TableOfEvents
			                                    });
			cbShow.SelectedIndex = 0;
			cbTrendSource.Properties.Items.Clear();
			cbTrendSource.Properties.Items.AddRange(new[]{
				                                             GlobalTR.OscillogramIfNoTrend,
				                                             GlobalTR.Trend,
				                                             GlobalTR.Oscillogram
			                                             });
			cbTrendSource.SelectedIndex = 0;
			lblAfterEvent.Text = GlobalTR.MaxAfterEvent + ":";
			lblBeforeEvent.Text = GlobalTR.MaxBeforeEvent + ":";
			lblChartLen.Text = GlobalTR.ChartLength + ":";
			lblChartsPerPage.Text = GlobalTR.ChartsPerPage + ":";
			lblOscillogram.Text = GlobalTR.Oscillogram;
			lblShow.Text = GlobalTR.Show + ":";
			lblTrend.Text = GlobalTR.Trend;
			lblTrendSource.Text = GlobalTR.TrendSource + ":";
		}

		 [Browsable(false)]
		public override string caption
		{
			get
			{
				return GlobalTR.PQEventTrendsOscillograms;
			}
		}

		[Browsable(false)]
		public override PageSetup setting
		{
			get
			{
				// Refreshing first makes the returned object match the current controls, creating
				// it if none was assigned.
				RefreshSetting();
				return set;
			}
			set
			{
				// A PageSetup that is not a Setting becomes null here, so RefreshUI leaves the
				// controls as they are.
				set = value as Setting;
				RefreshUI();
			}
		}

		public override void RefreshSetting()
		{
			if (set == null)
			{
				set = new Setting();
			}
			set.Show = cbShow.SelectedIndex;
			set.TrendSource = cbTrendSource.SelectedIndex;
			// Stored count is one-based: index 0 ("1 chart per page") saves 1, and RefreshUI
			// subtracts 1 to restore the index.
			set.GraphsPerPage = cbChartsPerPage.SelectedIndex + 1;
			// Spin values are whole numbers because IsFloatValue is false, so the int cast drops
			// no fraction within the configured ranges.
			set.OscBefore = (int)seOscilogramBefore.Value;
			set.OscAfter = (int)seOscilogramAfter.Value;
			set.OscLen = (int)seOscilogramChartLen.Value;
			set.TrendBefore = (int)seTrendBefore.Value;
			set.TrendAfter = (int)seTrendAfter.Value;
			set.TrendLen = (int)seTrendChartLen.Value;
		}

		public override void RefreshUI()
		{
			// Without a setting object the controls keep their current values.
			if (set == null)
			{
				return;
			}
			cbShow.SelectedIndex = set.Show;
			cbTrendSource.SelectedIndex = set.TrendSource;
			cbChartsPerPage.SelectedIndex = set.GraphsPerPage - 1;
			seOscilogramBefore.Value = set.OscBefore;
			seOscilogramAfter.Value = set.OscAfter;
			seOscilogramChartLen.Value = set.OscLen;
			seTrendBefore.Value = set.TrendBefore;
			seTrendAfter.Value = set.TrendAfter;
			seTrendChartLen.Value = set.TrendLen;
		}

		public override void LoadSetting()
		{
			// Assigning through the property, not the field, also refreshes the controls.
			setting = new Setting(regKey);
		}
		public SettingPanel()
		{
			// Translate must follow InitializeComponent, since it clears and refills lists on
			// controls created there.
			InitializeComponent();
			Translate();
		}

		private void cbShow_SelectedIndexChanged(object sender, EventArgs e)
		{
			var index = cbShow.SelectedIndex;
			// Index 0 enables both groups, 1 only oscillogram editors, 2 only trend editors, and 3
			// (table of events) neither, which also disables the charts-per-page choice.
			bool enableOsc = index == 1 || index == 0;
			bool enableTrend = index == 2 || index == 0;
			seOscilogramAfter.Enabled = enableOsc;
			seOscilogramBefore.Enabled = enableOsc;
			seOscilogramChartLen.Enabled = enableOsc;
			seTrendAfter.Enabled = enableTrend;
			seTrendBefore.Enabled = enableTrend;
			seTrendChartLen.Enabled = enableTrend;
			cbTrendSource.Enabled = enableTrend;
			cbChartsPerPage.Enabled = enableOsc | enableTrend;
		}

		private void seTrendChartLen_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
		{
			// Casting sender to SpinEdit and reading Value assumes this handler stays attached
			// only to seTrendChartLen or another SpinEdit.
			var edit = sender as DevExpress.XtraEditors.SpinEdit;
			int value = (int)edit.Value;
			if (e.IsSpinUp)
			{
				// Only a step up from the minimum is rounded: with MinValue 1 and Increment 60, (1
				// + 60 - 1) / 60 * 60 gives 60 rather than 61; Handled stops the default step.
				if ((decimal)value == edit.Properties.MinValue)
				{
					var step = (int)edit.Properties.Increment;
					edit.Value = (value + step - 1) / step * step;
					e.Handled = true;
				}
				return;
			}
			// A step down from the maximum goes to the multiple of the increment strictly below
			// it: with MaxValue 3600 and Increment 60, (3600 - 1) / 60 * 60 gives 3540. Values off
			// the range ends use the default spin.
			if ((decimal)value == edit.Properties.MaxValue)
			{
				var step = (int)edit.Properties.Increment;
				edit.Value = (value - 1) / step * step;
				e.Handled = true;
			}
		}
	}
}
