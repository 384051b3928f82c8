namespace EN50160Report.eplug
{
    partial class SettingPanel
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
            this.cbShowGraph = new DevExpress.XtraEditors.CheckEdit();
            this.bPQconfig = new DevExpress.XtraEditors.SimpleButton();
            this.chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            this.cPQDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPQconfig = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowGraphLegend = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowTable = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowHarmLimits = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowEventTable = new DevExpress.XtraEditors.CheckEdit();
            this.cbZero = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblZeroText = new DevExpress.XtraEditors.LabelControl();
            this.chkPlugins = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.seUnder = new DevExpress.XtraEditors.SpinEdit();
            this.lblMaxUnder = new DevExpress.XtraEditors.LabelControl();
            this.seOver = new DevExpress.XtraEditors.SpinEdit();
            this.lblMaxOver = new DevExpress.XtraEditors.LabelControl();
            this.cbSelection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbSort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSortBy = new DevExpress.XtraEditors.LabelControl();
            this.lblSelection = new DevExpress.XtraEditors.LabelControl();
            this.chkShowOvervoltage = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowUndervoltage = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowPQ = new DevExpress.XtraEditors.CheckEdit();
            this.lblDS = new DevExpress.XtraEditors.LabelControl();
            this.gcSummary = new DevExpress.XtraEditors.GroupControl();
            this.chkSummary = new DevExpress.XtraEditors.CheckEdit();
            this.panelSummary = new DevExpress.XtraEditors.PanelControl();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.gcDetails = new DevExpress.XtraEditors.GroupControl();
            this.panelDetails = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraph.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQconfig.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraphLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowHarmLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowEventTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZero.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seUnder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOvervoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowUndervoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSummary)).BeginInit();
            this.gcSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).BeginInit();
            this.panelSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetails)).BeginInit();
            this.gcDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelDetails)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbShowGraph
            // 
            this.cbShowGraph.EditValue = true;
            this.cbShowGraph.Location = new System.Drawing.Point(1, 4);
            this.cbShowGraph.Name = "cbShowGraph";
            this.cbShowGraph.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowGraph.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraph.Properties.Caption = "Graph: ";
            this.cbShowGraph.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraph.Size = new System.Drawing.Size(181, 19);
            this.cbShowGraph.TabIndex = 0;
            this.cbShowGraph.CheckedChanged += new System.EventHandler(this.cbShowGraph_CheckedChanged);
            // 
            // bPQconfig
            // 
            this.bPQconfig.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.bPQconfig.Location = new System.Drawing.Point(204, 25);
            this.bPQconfig.Name = "bPQconfig";
            this.bPQconfig.Size = new System.Drawing.Size(61, 19);
            this.bPQconfig.TabIndex = 4;
            this.bPQconfig.Text = "Edit";
            this.bPQconfig.Click += new System.EventHandler(this.bPQconfig_Click);
            // 
            // chkHideOK
            // 
            this.chkHideOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkHideOK.EditValue = true;
            this.chkHideOK.Location = new System.Drawing.Point(271, 3);
            this.chkHideOK.Name = "chkHideOK";
            this.chkHideOK.Properties.Appearance.Options.UseTextOptions = true;
            this.chkHideOK.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkHideOK.Properties.Caption = "Hide Compliant Intervals: ";
            this.chkHideOK.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkHideOK.Size = new System.Drawing.Size(234, 19);
            this.chkHideOK.TabIndex = 2;
            // 
            // cPQDataSource
            // 
            this.cPQDataSource.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cPQDataSource.EditValue = "Main Archive";
            this.cPQDataSource.Location = new System.Drawing.Point(181, 2);
            this.cPQDataSource.Name = "cPQDataSource";
            this.cPQDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cPQDataSource.Properties.Items.AddRange(new object[] {
            "Main Archive",
            "PQ Archive"});
            this.cPQDataSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cPQDataSource.Size = new System.Drawing.Size(84, 20);
            this.cPQDataSource.TabIndex = 1;
            this.cPQDataSource.SelectedIndexChanged += new System.EventHandler(this.cPQDataSource_SelectedIndexChanged);
            // 
            // cPQconfig
            // 
            this.cPQconfig.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cPQconfig.AutoSizeInLayoutControl = true;
            this.cPQconfig.EditValue = true;
            this.cPQconfig.Location = new System.Drawing.Point(0, 25);
            this.cPQconfig.Name = "cPQconfig";
            this.cPQconfig.Properties.Appearance.Options.UseTextOptions = true;
            this.cPQconfig.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPQconfig.Properties.Caption = "Use Custom Limits: ";
            this.cPQconfig.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPQconfig.Size = new System.Drawing.Size(198, 19);
            this.cPQconfig.TabIndex = 3;
            // 
            // cbShowGraphLegend
            // 
            this.cbShowGraphLegend.EditValue = true;
            this.cbShowGraphLegend.Location = new System.Drawing.Point(1, 29);
            this.cbShowGraphLegend.Name = "cbShowGraphLegend";
            this.cbShowGraphLegend.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowGraphLegend.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraphLegend.Properties.Caption = "Graph Legend: ";
            this.cbShowGraphLegend.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraphLegend.Size = new System.Drawing.Size(181, 19);
            this.cbShowGraphLegend.TabIndex = 1;
            // 
            // cbShowTable
            // 
            this.cbShowTable.EditValue = true;
            this.cbShowTable.Location = new System.Drawing.Point(1, 54);
            this.cbShowTable.Name = "cbShowTable";
            this.cbShowTable.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowTable.Properties.Caption = "Table: ";
            this.cbShowTable.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowTable.Size = new System.Drawing.Size(181, 19);
            this.cbShowTable.TabIndex = 2;
            this.cbShowTable.CheckedChanged += new System.EventHandler(this.cbShowTable_CheckedChanged);
            // 
            // cbShowHarmLimits
            // 
            this.cbShowHarmLimits.EditValue = true;
            this.cbShowHarmLimits.Location = new System.Drawing.Point(1, 79);
            this.cbShowHarmLimits.Name = "cbShowHarmLimits";
            this.cbShowHarmLimits.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowHarmLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowHarmLimits.Properties.Caption = "Harmonic Details: ";
            this.cbShowHarmLimits.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowHarmLimits.Size = new System.Drawing.Size(181, 19);
            this.cbShowHarmLimits.TabIndex = 3;
            // 
            // cbShowEventTable
            // 
            this.cbShowEventTable.EditValue = true;
            this.cbShowEventTable.Location = new System.Drawing.Point(1, 127);
            this.cbShowEventTable.Name = "cbShowEventTable";
            this.cbShowEventTable.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowEventTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowEventTable.Properties.Caption = "DISDIP Table: ";
            this.cbShowEventTable.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowEventTable.Size = new System.Drawing.Size(160, 19);
            this.cbShowEventTable.TabIndex = 5;
            this.cbShowEventTable.CheckedChanged += new System.EventHandler(this.cbShowEventTable_CheckedChanged);
            // 
            // cbZero
            // 
            this.cbZero.EditValue = "- -";
            this.cbZero.Location = new System.Drawing.Point(277, 127);
            this.cbZero.Name = "cbZero";
            this.cbZero.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbZero.Properties.Items.AddRange(new object[] {
            "0",
            "- -",
            ""});
            this.cbZero.Properties.MaxLength = 6;
            this.cbZero.Size = new System.Drawing.Size(95, 20);
            this.cbZero.TabIndex = 13;
            this.cbZero.ToolTip = "This text is shown in DISDIP table instead of zero values.";
            // 
            // lblZeroText
            // 
            this.lblZeroText.Appearance.Options.UseTextOptions = true;
            this.lblZeroText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblZeroText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblZeroText.Location = new System.Drawing.Point(158, 130);
            this.lblZeroText.Name = "lblZeroText";
            this.lblZeroText.Size = new System.Drawing.Size(113, 13);
            this.lblZeroText.TabIndex = 10;
            this.lblZeroText.Text = "Text for Zero:";
            this.lblZeroText.ToolTip = "This text is shown in DISDIP table instead of zero values.";
            // 
            // chkPlugins
            // 
            this.chkPlugins.CheckOnClick = true;
            this.chkPlugins.Location = new System.Drawing.Point(188, 4);
            this.chkPlugins.Name = "chkPlugins";
            this.chkPlugins.Size = new System.Drawing.Size(185, 95);
            this.chkPlugins.TabIndex = 4;
            this.chkPlugins.Visible = false;
            // 
            // seUnder
            // 
            this.seUnder.EditValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seUnder.Location = new System.Drawing.Point(144, 179);
            this.seUnder.Name = "seUnder";
            this.seUnder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seUnder.Properties.IsFloatValue = false;
            this.seUnder.Properties.Mask.EditMask = "N00";
            this.seUnder.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seUnder.Size = new System.Drawing.Size(57, 20);
            this.seUnder.TabIndex = 9;
            this.seUnder.EditValueChanged += new System.EventHandler(this.seUnder_EditValueChanged);
            // 
            // lblMaxUnder
            // 
            this.lblMaxUnder.Appearance.Options.UseTextOptions = true;
            this.lblMaxUnder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxUnder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxUnder.Location = new System.Drawing.Point(1, 182);
            this.lblMaxUnder.Name = "lblMaxUnder";
            this.lblMaxUnder.Size = new System.Drawing.Size(137, 13);
            this.lblMaxUnder.TabIndex = 7;
            this.lblMaxUnder.Text = "Undervoltage Count:";
            // 
            // seOver
            // 
            this.seOver.EditValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seOver.Location = new System.Drawing.Point(144, 152);
            this.seOver.Name = "seOver";
            this.seOver.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seOver.Properties.IsFloatValue = false;
            this.seOver.Properties.Mask.EditMask = "N00";
            this.seOver.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seOver.Size = new System.Drawing.Size(57, 20);
            this.seOver.TabIndex = 8;
            this.seOver.EditValueChanged += new System.EventHandler(this.seUnder_EditValueChanged);
            // 
            // lblMaxOver
            // 
            this.lblMaxOver.Appearance.Options.UseTextOptions = true;
            this.lblMaxOver.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxOver.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxOver.Location = new System.Drawing.Point(1, 156);
            this.lblMaxOver.Name = "lblMaxOver";
            this.lblMaxOver.Size = new System.Drawing.Size(137, 13);
            this.lblMaxOver.TabIndex = 6;
            this.lblMaxOver.Text = "Overvoltage Count:";
            // 
            // cbSelection
            // 
            this.cbSelection.EditValue = "Most severe";
            this.cbSelection.Location = new System.Drawing.Point(277, 153);
            this.cbSelection.Name = "cbSelection";
            this.cbSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSelection.Properties.Items.AddRange(new object[] {
            "Most severe",
            "Most actual"});
            this.cbSelection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbSelection.Size = new System.Drawing.Size(95, 20);
            this.cbSelection.TabIndex = 14;
            // 
            // cbSort
            // 
            this.cbSort.EditValue = "Severity";
            this.cbSort.Location = new System.Drawing.Point(277, 179);
            this.cbSort.Name = "cbSort";
            this.cbSort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSort.Properties.Items.AddRange(new object[] {
            "Severity",
            "Time"});
            this.cbSort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbSort.Size = new System.Drawing.Size(95, 20);
            this.cbSort.TabIndex = 15;
            // 
            // lblSortBy
            // 
            this.lblSortBy.Appearance.Options.UseTextOptions = true;
            this.lblSortBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSortBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSortBy.Location = new System.Drawing.Point(198, 182);
            this.lblSortBy.Name = "lblSortBy";
            this.lblSortBy.Size = new System.Drawing.Size(73, 13);
            this.lblSortBy.TabIndex = 12;
            this.lblSortBy.Text = "Sort by:";
            // 
            // lblSelection
            // 
            this.lblSelection.Appearance.Options.UseTextOptions = true;
            this.lblSelection.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelection.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSelection.Location = new System.Drawing.Point(198, 156);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(73, 13);
            this.lblSelection.TabIndex = 11;
            this.lblSelection.Text = "Selection:";
            // 
            // chkShowOvervoltage
            // 
            this.chkShowOvervoltage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowOvervoltage.EditValue = true;
            this.chkShowOvervoltage.Location = new System.Drawing.Point(3, 54);
            this.chkShowOvervoltage.Name = "chkShowOvervoltage";
            this.chkShowOvervoltage.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowOvervoltage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowOvervoltage.Properties.Caption = "Overvoltage: ";
            this.chkShowOvervoltage.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowOvervoltage.Size = new System.Drawing.Size(190, 19);
            this.chkShowOvervoltage.TabIndex = 1;
            this.chkShowOvervoltage.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
            // 
            // chkShowUndervoltage
            // 
            this.chkShowUndervoltage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowUndervoltage.EditValue = true;
            this.chkShowUndervoltage.Location = new System.Drawing.Point(3, 79);
            this.chkShowUndervoltage.Name = "chkShowUndervoltage";
            this.chkShowUndervoltage.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowUndervoltage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowUndervoltage.Properties.Caption = "Undervoltage: ";
            this.chkShowUndervoltage.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowUndervoltage.Size = new System.Drawing.Size(190, 19);
            this.chkShowUndervoltage.TabIndex = 2;
            this.chkShowUndervoltage.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
            // 
            // chkShowPQ
            // 
            this.chkShowPQ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowPQ.EditValue = true;
            this.chkShowPQ.Location = new System.Drawing.Point(3, 4);
            this.chkShowPQ.Name = "chkShowPQ";
            this.chkShowPQ.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowPQ.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowPQ.Properties.Caption = "PQ statistics: ";
            this.chkShowPQ.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowPQ.Size = new System.Drawing.Size(190, 19);
            this.chkShowPQ.TabIndex = 0;
            this.chkShowPQ.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
            // 
            // lblDS
            // 
            this.lblDS.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDS.Appearance.Options.UseTextOptions = true;
            this.lblDS.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDS.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDS.Location = new System.Drawing.Point(0, 6);
            this.lblDS.Name = "lblDS";
            this.lblDS.Size = new System.Drawing.Size(175, 13);
            this.lblDS.TabIndex = 0;
            this.lblDS.Text = "Data Source:";
            // 
            // gcSummary
            // 
            this.gcSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gcSummary.Controls.Add(this.chkSummary);
            this.gcSummary.Controls.Add(this.panelSummary);
            this.gcSummary.Location = new System.Drawing.Point(3, 54);
            this.gcSummary.Name = "gcSummary";
            this.gcSummary.Size = new System.Drawing.Size(200, 125);
            this.gcSummary.TabIndex = 5;
            // 
            // chkSummary
            // 
            this.chkSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSummary.EditValue = true;
            this.chkSummary.Location = new System.Drawing.Point(5, 1);
            this.chkSummary.Name = "chkSummary";
            this.chkSummary.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkSummary.Properties.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.chkSummary.Properties.Appearance.Options.UseBackColor = true;
            this.chkSummary.Properties.Appearance.Options.UseFont = true;
            this.chkSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Properties.Caption = "Summary: ";
            this.chkSummary.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Size = new System.Drawing.Size(190, 19);
            this.chkSummary.TabIndex = 0;
            this.chkSummary.CheckedChanged += new System.EventHandler(this.chkSummary_CheckedChanged);
            // 
            // panelSummary
            // 
            this.panelSummary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSummary.Controls.Add(this.chkShowUndervoltage);
            this.panelSummary.Controls.Add(this.chkShowPQ);
            this.panelSummary.Controls.Add(this.chkShowOvervoltage);
            this.panelSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSummary.Location = new System.Drawing.Point(2, 20);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new System.Drawing.Size(196, 103);
            this.panelSummary.TabIndex = 1;
            // 
            // chkDetails
            // 
            this.chkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkDetails.EditValue = true;
            this.chkDetails.Location = new System.Drawing.Point(5, 1);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkDetails.Properties.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.chkDetails.Properties.Appearance.Options.UseBackColor = true;
            this.chkDetails.Properties.Appearance.Options.UseFont = true;
            this.chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Properties.Caption = "Details: ";
            this.chkDetails.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Size = new System.Drawing.Size(370, 19);
            this.chkDetails.TabIndex = 0;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // gcDetails
            // 
            this.gcDetails.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gcDetails.Controls.Add(this.chkDetails);
            this.gcDetails.Controls.Add(this.panelDetails);
            this.gcDetails.Location = new System.Drawing.Point(209, 54);
            this.gcDetails.Name = "gcDetails";
            this.gcDetails.Size = new System.Drawing.Size(380, 228);
            this.gcDetails.TabIndex = 6;
            // 
            // panelDetails
            // 
            this.panelDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelDetails.Controls.Add(this.seOver);
            this.panelDetails.Controls.Add(this.seUnder);
            this.panelDetails.Controls.Add(this.chkPlugins);
            this.panelDetails.Controls.Add(this.cbShowGraph);
            this.panelDetails.Controls.Add(this.lblMaxUnder);
            this.panelDetails.Controls.Add(this.cbShowGraphLegend);
            this.panelDetails.Controls.Add(this.lblZeroText);
            this.panelDetails.Controls.Add(this.cbShowTable);
            this.panelDetails.Controls.Add(this.cbShowHarmLimits);
            this.panelDetails.Controls.Add(this.cbZero);
            this.panelDetails.Controls.Add(this.cbShowEventTable);
            this.panelDetails.Controls.Add(this.lblMaxOver);
            this.panelDetails.Controls.Add(this.cbSort);
            this.panelDetails.Controls.Add(this.lblSortBy);
            this.panelDetails.Controls.Add(this.lblSelection);
            this.panelDetails.Controls.Add(this.cbSelection);
            this.panelDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetails.Location = new System.Drawing.Point(2, 20);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Size = new System.Drawing.Size(376, 206);
            this.panelDetails.TabIndex = 1;
            // 
            // SettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcDetails);
            this.Controls.Add(this.gcSummary);
            this.Controls.Add(this.bPQconfig);
            this.Controls.Add(this.cPQDataSource);
            this.Controls.Add(this.lblDS);
            this.Controls.Add(this.cPQconfig);
            this.Controls.Add(this.chkHideOK);
            this.Name = "SettingPanel";
            this.Size = new System.Drawing.Size(592, 285);
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraph.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQconfig.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraphLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowHarmLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowEventTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZero.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seUnder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOvervoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowUndervoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSummary)).EndInit();
            this.gcSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).EndInit();
            this.panelSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetails)).EndInit();
            this.gcDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelDetails)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public DevExpress.XtraEditors.CheckEdit cbShowGraph;
        public DevExpress.XtraEditors.SimpleButton bPQconfig;
        public DevExpress.XtraEditors.CheckEdit cPQconfig;
        public DevExpress.XtraEditors.ComboBoxEdit cPQDataSource;
        public DevExpress.XtraEditors.CheckEdit cbShowGraphLegend;
        public DevExpress.XtraEditors.CheckEdit cbShowTable;
        public DevExpress.XtraEditors.CheckEdit cbShowHarmLimits;
        public DevExpress.XtraEditors.CheckEdit cbShowEventTable;
        private DevExpress.XtraEditors.ComboBoxEdit cbZero;
        private DevExpress.XtraEditors.LabelControl lblZeroText;
        private DevExpress.XtraEditors.CheckedListBoxControl chkPlugins;
        private DevExpress.XtraEditors.SpinEdit seUnder;
        private DevExpress.XtraEditors.LabelControl lblMaxUnder;
        private DevExpress.XtraEditors.SpinEdit seOver;
        private DevExpress.XtraEditors.LabelControl lblMaxOver;
        public DevExpress.XtraEditors.ComboBoxEdit cbSelection;
        public DevExpress.XtraEditors.ComboBoxEdit cbSort;
        private DevExpress.XtraEditors.LabelControl lblSortBy;
        private DevExpress.XtraEditors.LabelControl lblSelection;
        public DevExpress.XtraEditors.CheckEdit chkHideOK;
        public DevExpress.XtraEditors.CheckEdit chkShowOvervoltage;
        public DevExpress.XtraEditors.CheckEdit chkShowUndervoltage;
        public DevExpress.XtraEditors.CheckEdit chkShowPQ;
        private DevExpress.XtraEditors.LabelControl lblDS;
        private DevExpress.XtraEditors.GroupControl gcSummary;
        private DevExpress.XtraEditors.CheckEdit chkSummary;
        private DevExpress.XtraEditors.CheckEdit chkDetails;
        private DevExpress.XtraEditors.GroupControl gcDetails;
        private DevExpress.XtraEditors.PanelControl panelDetails;
        private DevExpress.XtraEditors.PanelControl panelSummary;
    }
}
