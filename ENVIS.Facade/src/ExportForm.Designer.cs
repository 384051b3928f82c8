namespace ENVIS.Facade
{
	partial class ExportForm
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
			this.components = new System.ComponentModel.Container();
			this.cbTyp = new DevExpress.XtraEditors.ComboBoxEdit();
			this.gcType = new DevExpress.XtraEditors.GroupControl();
			this.cbFileName = new DevExpress.XtraEditors.ComboBoxEdit();
			this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
			this.chkCsvEmptyColumns = new DevExpress.XtraEditors.CheckEdit();
			this.chkCsvDaylightSaving = new DevExpress.XtraEditors.CheckEdit();
			this.chkCsvBOM = new DevExpress.XtraEditors.CheckEdit();
			this.eCsvTimeZone = new DevExpress.XtraEditors.ComboBoxEdit();
			this.chkCreateEmptyFiles = new DevExpress.XtraEditors.CheckEdit();
			this.chkCompress = new DevExpress.XtraEditors.CheckEdit();
			this.bePath = new DevExpress.XtraEditors.ButtonEdit();
			this.eCsvUndefined = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eCsvEmpty = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eCsvHeader = new DevExpress.XtraEditors.TextEdit();
			this.lCsvTimeS = new DevExpress.XtraEditors.LabelControl();
			this.eCsvTime = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eXlsHeader = new DevExpress.XtraEditors.TextEdit();
			this.eCsvSeparator = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eXlsNumber = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lXlsNumS = new DevExpress.XtraEditors.LabelControl();
			this.lCsvNumS = new DevExpress.XtraEditors.LabelControl();
			this.eXlsTimeZone = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eXlsEmpty = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eCsvNumber = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eCsvDecSeparator = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eXlsTime = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lXlsTimeS = new DevExpress.XtraEditors.LabelControl();
			this.chkXlsDaylightSaving = new DevExpress.XtraEditors.CheckEdit();
			this.eXlsUndefined = new DevExpress.XtraEditors.ComboBoxEdit();
			this.eXlsMax = new DevExpress.XtraEditors.ComboBoxEdit();
			this.chkXlsEmptyColumns = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcPath = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcFileName = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCompress = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblFilenameExample = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lcCreateEmptyFiles = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgXLS = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcXlsHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsNumber = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsTime = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsTimeZone = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsDaylightSaving = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsEmpty = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsUndefined = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsMax = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsEmptyColumns = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsTimeS = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcXlsNumS = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcgCSV = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcCsvHeader = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvSeparator = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvDecSeparator = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvNumber = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvNumS = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvTime = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCscTimeS = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvTimeZone = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvDaylightSaving = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvEmpty = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvUndefined = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvBOM = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCsvEmptyColumns = new DevExpress.XtraLayout.LayoutControlItem();
			this.gcSetting = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnSaveAs = new DevExpress.XtraEditors.SimpleButton();
			this.btnSaveChanges = new DevExpress.XtraEditors.SimpleButton();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcTypeG = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcSettingG = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcCancel = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcSaveChanges = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcSaveAs = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcOK = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lblCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.cbTyp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcType)).BeginInit();
			this.gcType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbFileName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
			this.layoutControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkCsvEmptyColumns.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCsvDaylightSaving.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCsvBOM.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvTimeZone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreateEmptyFiles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCompress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bePath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvUndefined.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvEmpty.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvHeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsHeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvSeparator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsTimeZone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsEmpty.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvDecSeparator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkXlsDaylightSaving.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsUndefined.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsMax.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkXlsEmptyColumns.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcFileName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCompress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFilenameExample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCreateEmptyFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgXLS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTimeZone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsDaylightSaving)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsEmpty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsUndefined)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsEmptyColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTimeS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsNumS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgCSV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvSeparator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvDecSeparator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvNumS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCscTimeS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvTimeZone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvDaylightSaving)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvEmpty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvUndefined)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvBOM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvEmptyColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcSetting)).BeginInit();
			this.gcSetting.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcTypeG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSettingG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSaveChanges)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSaveAs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
			this.SuspendLayout();
			// 
			// cbTyp
			// 
			this.cbTyp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbTyp.Location = new System.Drawing.Point(2, 23);
			this.cbTyp.Name = "cbTyp";
			this.cbTyp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTyp.Properties.DropDownRows = 20;
			this.cbTyp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbTyp.Size = new System.Drawing.Size(556, 20);
			this.cbTyp.TabIndex = 0;
			this.cbTyp.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
			// 
			// gcType
			// 
			this.gcType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gcType.Controls.Add(this.cbTyp);
			this.gcType.Location = new System.Drawing.Point(12, 29);
			this.gcType.Name = "gcType";
			this.gcType.Size = new System.Drawing.Size(560, 45);
			this.gcType.TabIndex = 0;
			this.gcType.Text = "Type";
			// 
			// cbFileName
			// 
			this.cbFileName.Location = new System.Drawing.Point(129, 26);
			this.cbFileName.Name = "cbFileName";
			this.cbFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbFileName.Size = new System.Drawing.Size(334, 20);
			this.cbFileName.StyleController = this.layoutControl2;
			this.cbFileName.TabIndex = 3;
			// 
			// layoutControl2
			// 
			this.layoutControl2.Controls.Add(this.chkCsvEmptyColumns);
			this.layoutControl2.Controls.Add(this.chkCsvDaylightSaving);
			this.layoutControl2.Controls.Add(this.chkCsvBOM);
			this.layoutControl2.Controls.Add(this.eCsvTimeZone);
			this.layoutControl2.Controls.Add(this.chkCreateEmptyFiles);
			this.layoutControl2.Controls.Add(this.chkCompress);
			this.layoutControl2.Controls.Add(this.cbFileName);
			this.layoutControl2.Controls.Add(this.bePath);
			this.layoutControl2.Controls.Add(this.eCsvUndefined);
			this.layoutControl2.Controls.Add(this.eCsvEmpty);
			this.layoutControl2.Controls.Add(this.eCsvHeader);
			this.layoutControl2.Controls.Add(this.lCsvTimeS);
			this.layoutControl2.Controls.Add(this.eCsvTime);
			this.layoutControl2.Controls.Add(this.eXlsHeader);
			this.layoutControl2.Controls.Add(this.eCsvSeparator);
			this.layoutControl2.Controls.Add(this.eXlsNumber);
			this.layoutControl2.Controls.Add(this.lXlsNumS);
			this.layoutControl2.Controls.Add(this.lCsvNumS);
			this.layoutControl2.Controls.Add(this.eXlsTimeZone);
			this.layoutControl2.Controls.Add(this.eXlsEmpty);
			this.layoutControl2.Controls.Add(this.eCsvNumber);
			this.layoutControl2.Controls.Add(this.eCsvDecSeparator);
			this.layoutControl2.Controls.Add(this.eXlsTime);
			this.layoutControl2.Controls.Add(this.lXlsTimeS);
			this.layoutControl2.Controls.Add(this.chkXlsDaylightSaving);
			this.layoutControl2.Controls.Add(this.eXlsUndefined);
			this.layoutControl2.Controls.Add(this.eXlsMax);
			this.layoutControl2.Controls.Add(this.chkXlsEmptyColumns);
			this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl2.Location = new System.Drawing.Point(2, 23);
			this.layoutControl2.Name = "layoutControl2";
			this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2549, 540, 650, 400);
			this.layoutControl2.Root = this.layoutControlGroup1;
			this.layoutControl2.Size = new System.Drawing.Size(556, 402);
			this.layoutControl2.TabIndex = 7;
			this.layoutControl2.Text = "layoutControl2";
			// 
			// chkCsvEmptyColumns
			// 
			this.chkCsvEmptyColumns.AutoSizeInLayoutControl = true;
			this.chkCsvEmptyColumns.Location = new System.Drawing.Point(308, 523);
			this.chkCsvEmptyColumns.Name = "chkCsvEmptyColumns";
			this.chkCsvEmptyColumns.Properties.Caption = "";
			this.chkCsvEmptyColumns.Size = new System.Drawing.Size(20, 20);
			this.chkCsvEmptyColumns.StyleController = this.layoutControl2;
			this.chkCsvEmptyColumns.TabIndex = 17;
			// 
			// chkCsvDaylightSaving
			// 
			this.chkCsvDaylightSaving.Location = new System.Drawing.Point(129, 451);
			this.chkCsvDaylightSaving.Name = "chkCsvDaylightSaving";
			this.chkCsvDaylightSaving.Properties.Caption = "";
			this.chkCsvDaylightSaving.Size = new System.Drawing.Size(408, 20);
			this.chkCsvDaylightSaving.StyleController = this.layoutControl2;
			this.chkCsvDaylightSaving.TabIndex = 23;
			this.chkCsvDaylightSaving.CheckedChanged += new System.EventHandler(this.eCsvTimeZone_SelectedIndexChanged);
			// 
			// chkCsvBOM
			// 
			this.chkCsvBOM.AutoSizeInLayoutControl = true;
			this.chkCsvBOM.Location = new System.Drawing.Point(129, 523);
			this.chkCsvBOM.Name = "chkCsvBOM";
			this.chkCsvBOM.Properties.Caption = "";
			this.chkCsvBOM.Size = new System.Drawing.Size(20, 20);
			this.chkCsvBOM.StyleController = this.layoutControl2;
			this.chkCsvBOM.TabIndex = 16;
			// 
			// eCsvTimeZone
			// 
			this.eCsvTimeZone.EditValue = "";
			this.eCsvTimeZone.Location = new System.Drawing.Point(129, 427);
			this.eCsvTimeZone.Name = "eCsvTimeZone";
			this.eCsvTimeZone.Properties.AutoComplete = false;
			this.eCsvTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvTimeZone.Properties.NullValuePrompt = null;
			this.eCsvTimeZone.Size = new System.Drawing.Size(408, 20);
			this.eCsvTimeZone.StyleController = this.layoutControl2;
			this.eCsvTimeZone.TabIndex = 22;
			this.eCsvTimeZone.SelectedIndexChanged += new System.EventHandler(this.eCsvTimeZone_SelectedIndexChanged);
			// 
			// chkCreateEmptyFiles
			// 
			this.chkCreateEmptyFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.chkCreateEmptyFiles.AutoSizeInLayoutControl = true;
			this.chkCreateEmptyFiles.Location = new System.Drawing.Point(129, 67);
			this.chkCreateEmptyFiles.Name = "chkCreateEmptyFiles";
			this.chkCreateEmptyFiles.Properties.Caption = "Create Empty Files";
			this.chkCreateEmptyFiles.Size = new System.Drawing.Size(113, 20);
			this.chkCreateEmptyFiles.StyleController = this.layoutControl2;
			this.chkCreateEmptyFiles.TabIndex = 6;
			// 
			// chkCompress
			// 
			this.chkCompress.AutoSizeInLayoutControl = true;
			this.chkCompress.Location = new System.Drawing.Point(467, 26);
			this.chkCompress.Name = "chkCompress";
			this.chkCompress.Properties.Caption = "Compress";
			this.chkCompress.Size = new System.Drawing.Size(70, 20);
			this.chkCompress.StyleController = this.layoutControl2;
			this.chkCompress.TabIndex = 4;
			this.chkCompress.Visible = false;
			// 
			// bePath
			// 
			this.bePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.bePath.Location = new System.Drawing.Point(129, 2);
			this.bePath.Name = "bePath";
			this.bePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.bePath.Size = new System.Drawing.Size(408, 20);
			this.bePath.StyleController = this.layoutControl2;
			this.bePath.TabIndex = 1;
			this.bePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bePath_ButtonClick);
			// 
			// eCsvUndefined
			// 
			this.eCsvUndefined.Location = new System.Drawing.Point(129, 499);
			this.eCsvUndefined.Name = "eCsvUndefined";
			this.eCsvUndefined.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvUndefined.Size = new System.Drawing.Size(408, 20);
			this.eCsvUndefined.StyleController = this.layoutControl2;
			this.eCsvUndefined.TabIndex = 15;
			// 
			// eCsvEmpty
			// 
			this.eCsvEmpty.Location = new System.Drawing.Point(129, 475);
			this.eCsvEmpty.Name = "eCsvEmpty";
			this.eCsvEmpty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvEmpty.Size = new System.Drawing.Size(408, 20);
			this.eCsvEmpty.StyleController = this.layoutControl2;
			this.eCsvEmpty.TabIndex = 13;
			// 
			// eCsvHeader
			// 
			this.eCsvHeader.Location = new System.Drawing.Point(129, 307);
			this.eCsvHeader.Name = "eCsvHeader";
			this.eCsvHeader.Size = new System.Drawing.Size(408, 20);
			this.eCsvHeader.StyleController = this.layoutControl2;
			this.eCsvHeader.TabIndex = 1;
			// 
			// lCsvTimeS
			// 
			this.lCsvTimeS.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lCsvTimeS.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lCsvTimeS.Appearance.Options.UseFont = true;
			this.lCsvTimeS.Appearance.Options.UseForeColor = true;
			this.lCsvTimeS.Location = new System.Drawing.Point(509, 403);
			this.lCsvTimeS.Name = "lCsvTimeS";
			this.lCsvTimeS.Size = new System.Drawing.Size(28, 13);
			this.lCsvTimeS.StyleController = this.layoutControl2;
			this.lCsvTimeS.TabIndex = 11;
			this.lCsvTimeS.Text = "Time";
			this.lCsvTimeS.ToolTip = "Show actual time in selected format.";
			// 
			// eCsvTime
			// 
			this.eCsvTime.EditValue = "";
			this.eCsvTime.Location = new System.Drawing.Point(129, 403);
			this.eCsvTime.Name = "eCsvTime";
			this.eCsvTime.Properties.AutoComplete = false;
			this.eCsvTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvTime.Properties.NullValuePrompt = null;
			this.eCsvTime.Size = new System.Drawing.Size(376, 20);
			this.eCsvTime.StyleController = this.layoutControl2;
			this.eCsvTime.TabIndex = 10;
			this.eCsvTime.ToolTip = "Set Time Format in exported file(xls,csv...)";
			this.eCsvTime.TextChanged += new System.EventHandler(this.eCsvTime_TextChanged);
			// 
			// eXlsHeader
			// 
			this.eXlsHeader.Location = new System.Drawing.Point(129, 91);
			this.eXlsHeader.Name = "eXlsHeader";
			this.eXlsHeader.Size = new System.Drawing.Size(408, 20);
			this.eXlsHeader.StyleController = this.layoutControl2;
			this.eXlsHeader.TabIndex = 1;
			// 
			// eCsvSeparator
			// 
			this.eCsvSeparator.EditValue = "";
			this.eCsvSeparator.Location = new System.Drawing.Point(129, 331);
			this.eCsvSeparator.Name = "eCsvSeparator";
			this.eCsvSeparator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvSeparator.Properties.NullValuePrompt = null;
			this.eCsvSeparator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.eCsvSeparator.Size = new System.Drawing.Size(408, 20);
			this.eCsvSeparator.StyleController = this.layoutControl2;
			this.eCsvSeparator.TabIndex = 3;
			this.eCsvSeparator.ToolTip = "This char is used to separate two columns in csv or text file.";
			// 
			// eXlsNumber
			// 
			this.eXlsNumber.EditValue = "";
			this.eXlsNumber.Location = new System.Drawing.Point(129, 115);
			this.eXlsNumber.Name = "eXlsNumber";
			this.eXlsNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsNumber.Properties.NullValuePrompt = null;
			this.eXlsNumber.Size = new System.Drawing.Size(326, 20);
			this.eXlsNumber.StyleController = this.layoutControl2;
			this.eXlsNumber.TabIndex = 3;
			this.eXlsNumber.ToolTip = "Set Number Format in exported file(xls,csv...)";
			this.eXlsNumber.EditValueChanged += new System.EventHandler(this.eXlsNumber_EditValueChanged);
			// 
			// lXlsNumS
			// 
			this.lXlsNumS.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lXlsNumS.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lXlsNumS.Appearance.Options.UseFont = true;
			this.lXlsNumS.Appearance.Options.UseForeColor = true;
			this.lXlsNumS.Location = new System.Drawing.Point(459, 115);
			this.lXlsNumS.Name = "lXlsNumS";
			this.lXlsNumS.Size = new System.Drawing.Size(78, 13);
			this.lXlsNumS.StyleController = this.layoutControl2;
			this.lXlsNumS.TabIndex = 4;
			this.lXlsNumS.Text = "-1234,123456";
			this.lXlsNumS.ToolTip = "Show number -1234.123456 in selected format.";
			// 
			// lCsvNumS
			// 
			this.lCsvNumS.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lCsvNumS.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lCsvNumS.Appearance.Options.UseFont = true;
			this.lCsvNumS.Appearance.Options.UseForeColor = true;
			this.lCsvNumS.Location = new System.Drawing.Point(459, 379);
			this.lCsvNumS.Name = "lCsvNumS";
			this.lCsvNumS.Size = new System.Drawing.Size(78, 13);
			this.lCsvNumS.StyleController = this.layoutControl2;
			this.lCsvNumS.TabIndex = 8;
			this.lCsvNumS.Text = "-1234,123456";
			this.lCsvNumS.ToolTip = "Show number -1234.123456 in selected format.";
			// 
			// eXlsTimeZone
			// 
			this.eXlsTimeZone.EditValue = "";
			this.eXlsTimeZone.Location = new System.Drawing.Point(129, 163);
			this.eXlsTimeZone.Name = "eXlsTimeZone";
			this.eXlsTimeZone.Properties.AutoComplete = false;
			this.eXlsTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsTimeZone.Properties.NullValuePrompt = null;
			this.eXlsTimeZone.Size = new System.Drawing.Size(408, 20);
			this.eXlsTimeZone.StyleController = this.layoutControl2;
			this.eXlsTimeZone.TabIndex = 22;
			this.eXlsTimeZone.SelectedIndexChanged += new System.EventHandler(this.eXlsTimeZone_SelectedIndexChanged);
			// 
			// eXlsEmpty
			// 
			this.eXlsEmpty.Location = new System.Drawing.Point(129, 211);
			this.eXlsEmpty.Name = "eXlsEmpty";
			this.eXlsEmpty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsEmpty.Size = new System.Drawing.Size(408, 20);
			this.eXlsEmpty.StyleController = this.layoutControl2;
			this.eXlsEmpty.TabIndex = 9;
			// 
			// eCsvNumber
			// 
			this.eCsvNumber.EditValue = "";
			this.eCsvNumber.Location = new System.Drawing.Point(129, 379);
			this.eCsvNumber.Name = "eCsvNumber";
			this.eCsvNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvNumber.Properties.NullValuePrompt = null;
			this.eCsvNumber.Size = new System.Drawing.Size(326, 20);
			this.eCsvNumber.StyleController = this.layoutControl2;
			this.eCsvNumber.TabIndex = 7;
			this.eCsvNumber.ToolTip = "Set Number Format in exported file(xls,csv...)";
			this.eCsvNumber.EditValueChanged += new System.EventHandler(this.eCsvNumber_EditValueChanged);
			// 
			// eCsvDecSeparator
			// 
			this.eCsvDecSeparator.EditValue = "";
			this.eCsvDecSeparator.Location = new System.Drawing.Point(129, 355);
			this.eCsvDecSeparator.Name = "eCsvDecSeparator";
			this.eCsvDecSeparator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eCsvDecSeparator.Properties.NullValuePrompt = null;
			this.eCsvDecSeparator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.eCsvDecSeparator.Size = new System.Drawing.Size(408, 20);
			this.eCsvDecSeparator.StyleController = this.layoutControl2;
			this.eCsvDecSeparator.TabIndex = 5;
			this.eCsvDecSeparator.ToolTip = "Set Decimal separator in exported file(xls,csv...)";
			this.eCsvDecSeparator.SelectedIndexChanged += new System.EventHandler(this.eCsvDecSeparator_SelectedIndexChanged);
			// 
			// eXlsTime
			// 
			this.eXlsTime.EditValue = "";
			this.eXlsTime.Location = new System.Drawing.Point(129, 139);
			this.eXlsTime.Name = "eXlsTime";
			this.eXlsTime.Properties.AutoComplete = false;
			this.eXlsTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsTime.Properties.NullValuePrompt = null;
			this.eXlsTime.Size = new System.Drawing.Size(376, 20);
			this.eXlsTime.StyleController = this.layoutControl2;
			this.eXlsTime.TabIndex = 6;
			this.eXlsTime.ToolTip = "Set Time Format in exported file(xls,csv...)";
			this.eXlsTime.TextChanged += new System.EventHandler(this.eXlsTime_TextChanged);
			// 
			// lXlsTimeS
			// 
			this.lXlsTimeS.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lXlsTimeS.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lXlsTimeS.Appearance.Options.UseFont = true;
			this.lXlsTimeS.Appearance.Options.UseForeColor = true;
			this.lXlsTimeS.Location = new System.Drawing.Point(509, 139);
			this.lXlsTimeS.Name = "lXlsTimeS";
			this.lXlsTimeS.Size = new System.Drawing.Size(28, 13);
			this.lXlsTimeS.StyleController = this.layoutControl2;
			this.lXlsTimeS.TabIndex = 7;
			this.lXlsTimeS.Text = "Time";
			this.lXlsTimeS.ToolTip = "Show actual time in selected format.";
			// 
			// chkXlsDaylightSaving
			// 
			this.chkXlsDaylightSaving.AutoSizeInLayoutControl = true;
			this.chkXlsDaylightSaving.Location = new System.Drawing.Point(129, 187);
			this.chkXlsDaylightSaving.Name = "chkXlsDaylightSaving";
			this.chkXlsDaylightSaving.Properties.Caption = "";
			this.chkXlsDaylightSaving.Size = new System.Drawing.Size(20, 20);
			this.chkXlsDaylightSaving.StyleController = this.layoutControl2;
			this.chkXlsDaylightSaving.TabIndex = 23;
			this.chkXlsDaylightSaving.CheckedChanged += new System.EventHandler(this.eXlsTimeZone_SelectedIndexChanged);
			// 
			// eXlsUndefined
			// 
			this.eXlsUndefined.Location = new System.Drawing.Point(129, 235);
			this.eXlsUndefined.Name = "eXlsUndefined";
			this.eXlsUndefined.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsUndefined.Size = new System.Drawing.Size(408, 20);
			this.eXlsUndefined.StyleController = this.layoutControl2;
			this.eXlsUndefined.TabIndex = 11;
			// 
			// eXlsMax
			// 
			this.eXlsMax.Location = new System.Drawing.Point(129, 259);
			this.eXlsMax.Name = "eXlsMax";
			this.eXlsMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eXlsMax.Properties.MaxLength = 5;
			this.eXlsMax.Size = new System.Drawing.Size(408, 20);
			this.eXlsMax.StyleController = this.layoutControl2;
			this.eXlsMax.TabIndex = 13;
			// 
			// chkXlsEmptyColumns
			// 
			this.chkXlsEmptyColumns.AutoSizeInLayoutControl = true;
			this.chkXlsEmptyColumns.Location = new System.Drawing.Point(129, 283);
			this.chkXlsEmptyColumns.Name = "chkXlsEmptyColumns";
			this.chkXlsEmptyColumns.Properties.Caption = "";
			this.chkXlsEmptyColumns.Size = new System.Drawing.Size(20, 20);
			this.chkXlsEmptyColumns.StyleController = this.layoutControl2;
			this.chkXlsEmptyColumns.TabIndex = 18;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lcPath,
			this.lcFileName,
			this.lcCompress,
			this.lblFilenameExample,
			this.lcCreateEmptyFiles,
			this.lcgXLS,
			this.lcgCSV});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(539, 545);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lcPath
			// 
			this.lcPath.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcPath.AppearanceItemCaption.Options.UseFont = true;
			this.lcPath.Control = this.bePath;
			this.lcPath.Location = new System.Drawing.Point(0, 0);
			this.lcPath.Name = "lcPath";
			this.lcPath.Size = new System.Drawing.Size(539, 24);
			this.lcPath.Text = "Path:";
			this.lcPath.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcFileName
			// 
			this.lcFileName.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcFileName.AppearanceItemCaption.Options.UseFont = true;
			this.lcFileName.Control = this.cbFileName;
			this.lcFileName.Location = new System.Drawing.Point(0, 24);
			this.lcFileName.Name = "lcFileName";
			this.lcFileName.Size = new System.Drawing.Size(465, 24);
			this.lcFileName.Text = "Filename:";
			this.lcFileName.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCompress
			// 
			this.lcCompress.Control = this.chkCompress;
			this.lcCompress.Location = new System.Drawing.Point(465, 24);
			this.lcCompress.Name = "lcCompress";
			this.lcCompress.Size = new System.Drawing.Size(74, 24);
			this.lcCompress.TextSize = new System.Drawing.Size(0, 0);
			this.lcCompress.TextVisible = false;
			// 
			// lblFilenameExample
			// 
			this.lblFilenameExample.AllowHotTrack = false;
			this.lblFilenameExample.Location = new System.Drawing.Point(0, 48);
			this.lblFilenameExample.Name = "lblFilenameExample";
			this.lblFilenameExample.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
			this.lblFilenameExample.Size = new System.Drawing.Size(539, 17);
			this.lblFilenameExample.Text = "FilenameExample";
			this.lblFilenameExample.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lblFilenameExample.TextSize = new System.Drawing.Size(82, 13);
			// 
			// lcCreateEmptyFiles
			// 
			this.lcCreateEmptyFiles.Control = this.chkCreateEmptyFiles;
			this.lcCreateEmptyFiles.Location = new System.Drawing.Point(0, 65);
			this.lcCreateEmptyFiles.Name = "lcCreateEmptyFiles";
			this.lcCreateEmptyFiles.Size = new System.Drawing.Size(539, 24);
			this.lcCreateEmptyFiles.Text = " ";
			this.lcCreateEmptyFiles.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcgXLS
			// 
			this.lcgXLS.GroupBordersVisible = false;
			this.lcgXLS.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lcXlsHeader,
			this.lcXlsNumber,
			this.lcXlsTime,
			this.lcXlsTimeZone,
			this.lcXlsDaylightSaving,
			this.lcXlsEmpty,
			this.lcXlsUndefined,
			this.lcXlsMax,
			this.lcXlsEmptyColumns,
			this.lcXlsTimeS,
			this.lcXlsNumS});
			this.lcgXLS.Location = new System.Drawing.Point(0, 89);
			this.lcgXLS.Name = "lcgXLS";
			this.lcgXLS.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgXLS.Size = new System.Drawing.Size(539, 216);
			this.lcgXLS.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcXlsHeader
			// 
			this.lcXlsHeader.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsHeader.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsHeader.Control = this.eXlsHeader;
			this.lcXlsHeader.Location = new System.Drawing.Point(0, 0);
			this.lcXlsHeader.Name = "lcXlsHeader";
			this.lcXlsHeader.Size = new System.Drawing.Size(539, 24);
			this.lcXlsHeader.Text = "Header:";
			this.lcXlsHeader.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsNumber
			// 
			this.lcXlsNumber.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsNumber.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsNumber.Control = this.eXlsNumber;
			this.lcXlsNumber.Location = new System.Drawing.Point(0, 24);
			this.lcXlsNumber.Name = "lcXlsNumber";
			this.lcXlsNumber.Size = new System.Drawing.Size(457, 24);
			this.lcXlsNumber.Text = "Number Format:";
			this.lcXlsNumber.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsTime
			// 
			this.lcXlsTime.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsTime.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsTime.Control = this.eXlsTime;
			this.lcXlsTime.Location = new System.Drawing.Point(0, 48);
			this.lcXlsTime.Name = "lcXlsTime";
			this.lcXlsTime.Size = new System.Drawing.Size(507, 24);
			this.lcXlsTime.Text = "Time Format:";
			this.lcXlsTime.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsTimeZone
			// 
			this.lcXlsTimeZone.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsTimeZone.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsTimeZone.Control = this.eXlsTimeZone;
			this.lcXlsTimeZone.Location = new System.Drawing.Point(0, 72);
			this.lcXlsTimeZone.Name = "lcXlsTimeZone";
			this.lcXlsTimeZone.Size = new System.Drawing.Size(539, 24);
			this.lcXlsTimeZone.Text = "Time Zone:";
			this.lcXlsTimeZone.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsDaylightSaving
			// 
			this.lcXlsDaylightSaving.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsDaylightSaving.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsDaylightSaving.Control = this.chkXlsDaylightSaving;
			this.lcXlsDaylightSaving.Location = new System.Drawing.Point(0, 96);
			this.lcXlsDaylightSaving.Name = "lcXlsDaylightSaving";
			this.lcXlsDaylightSaving.Size = new System.Drawing.Size(539, 24);
			this.lcXlsDaylightSaving.Text = "Daylight Saving:";
			this.lcXlsDaylightSaving.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsEmpty
			// 
			this.lcXlsEmpty.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsEmpty.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsEmpty.Control = this.eXlsEmpty;
			this.lcXlsEmpty.Location = new System.Drawing.Point(0, 120);
			this.lcXlsEmpty.Name = "lcXlsEmpty";
			this.lcXlsEmpty.Size = new System.Drawing.Size(539, 24);
			this.lcXlsEmpty.Text = "Empty Value:";
			this.lcXlsEmpty.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsUndefined
			// 
			this.lcXlsUndefined.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsUndefined.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsUndefined.Control = this.eXlsUndefined;
			this.lcXlsUndefined.Location = new System.Drawing.Point(0, 144);
			this.lcXlsUndefined.Name = "lcXlsUndefined";
			this.lcXlsUndefined.Size = new System.Drawing.Size(539, 24);
			this.lcXlsUndefined.Text = "Undefined Value:";
			this.lcXlsUndefined.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsMax
			// 
			this.lcXlsMax.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsMax.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsMax.Control = this.eXlsMax;
			this.lcXlsMax.Location = new System.Drawing.Point(0, 168);
			this.lcXlsMax.Name = "lcXlsMax";
			this.lcXlsMax.Size = new System.Drawing.Size(539, 24);
			this.lcXlsMax.Text = "Maximum XLS Rows:";
			this.lcXlsMax.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsEmptyColumns
			// 
			this.lcXlsEmptyColumns.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcXlsEmptyColumns.AppearanceItemCaption.Options.UseFont = true;
			this.lcXlsEmptyColumns.Control = this.chkXlsEmptyColumns;
			this.lcXlsEmptyColumns.Location = new System.Drawing.Point(0, 192);
			this.lcXlsEmptyColumns.Name = "lcXlsEmptyColumns";
			this.lcXlsEmptyColumns.Size = new System.Drawing.Size(539, 24);
			this.lcXlsEmptyColumns.Text = "Add Empty Columns:";
			this.lcXlsEmptyColumns.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcXlsTimeS
			// 
			this.lcXlsTimeS.Control = this.lXlsTimeS;
			this.lcXlsTimeS.Location = new System.Drawing.Point(507, 48);
			this.lcXlsTimeS.Name = "lcXlsTimeS";
			this.lcXlsTimeS.Size = new System.Drawing.Size(32, 24);
			this.lcXlsTimeS.TextSize = new System.Drawing.Size(0, 0);
			this.lcXlsTimeS.TextVisible = false;
			// 
			// lcXlsNumS
			// 
			this.lcXlsNumS.Control = this.lXlsNumS;
			this.lcXlsNumS.Location = new System.Drawing.Point(457, 24);
			this.lcXlsNumS.Name = "lcXlsNumS";
			this.lcXlsNumS.Size = new System.Drawing.Size(82, 24);
			this.lcXlsNumS.TextSize = new System.Drawing.Size(0, 0);
			this.lcXlsNumS.TextVisible = false;
			// 
			// lcgCSV
			// 
			this.lcgCSV.GroupBordersVisible = false;
			this.lcgCSV.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lcCsvHeader,
			this.lcCsvSeparator,
			this.lcCsvDecSeparator,
			this.lcCsvNumber,
			this.lcCsvNumS,
			this.lcCsvTime,
			this.lcCscTimeS,
			this.lcCsvTimeZone,
			this.lcCsvDaylightSaving,
			this.lcCsvEmpty,
			this.lcCsvUndefined,
			this.lcCsvBOM,
			this.lcCsvEmptyColumns});
			this.lcgCSV.Location = new System.Drawing.Point(0, 305);
			this.lcgCSV.Name = "lcgCSV";
			this.lcgCSV.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgCSV.Size = new System.Drawing.Size(539, 240);
			this.lcgCSV.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcCsvHeader
			// 
			this.lcCsvHeader.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvHeader.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvHeader.Control = this.eCsvHeader;
			this.lcCsvHeader.Location = new System.Drawing.Point(0, 0);
			this.lcCsvHeader.Name = "lcCsvHeader";
			this.lcCsvHeader.Size = new System.Drawing.Size(539, 24);
			this.lcCsvHeader.Text = "Header:";
			this.lcCsvHeader.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvSeparator
			// 
			this.lcCsvSeparator.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvSeparator.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvSeparator.Control = this.eCsvSeparator;
			this.lcCsvSeparator.Location = new System.Drawing.Point(0, 24);
			this.lcCsvSeparator.Name = "lcCsvSeparator";
			this.lcCsvSeparator.Size = new System.Drawing.Size(539, 24);
			this.lcCsvSeparator.Text = "Separator:";
			this.lcCsvSeparator.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvDecSeparator
			// 
			this.lcCsvDecSeparator.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvDecSeparator.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvDecSeparator.Control = this.eCsvDecSeparator;
			this.lcCsvDecSeparator.Location = new System.Drawing.Point(0, 48);
			this.lcCsvDecSeparator.Name = "lcCsvDecSeparator";
			this.lcCsvDecSeparator.Size = new System.Drawing.Size(539, 24);
			this.lcCsvDecSeparator.Text = "Decimal Separator:";
			this.lcCsvDecSeparator.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvNumber
			// 
			this.lcCsvNumber.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvNumber.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvNumber.Control = this.eCsvNumber;
			this.lcCsvNumber.Location = new System.Drawing.Point(0, 72);
			this.lcCsvNumber.Name = "lcCsvNumber";
			this.lcCsvNumber.Size = new System.Drawing.Size(457, 24);
			this.lcCsvNumber.Text = "Number Format:";
			this.lcCsvNumber.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvNumS
			// 
			this.lcCsvNumS.Control = this.lCsvNumS;
			this.lcCsvNumS.Location = new System.Drawing.Point(457, 72);
			this.lcCsvNumS.Name = "lcCsvNumS";
			this.lcCsvNumS.Size = new System.Drawing.Size(82, 24);
			this.lcCsvNumS.TextSize = new System.Drawing.Size(0, 0);
			this.lcCsvNumS.TextVisible = false;
			// 
			// lcCsvTime
			// 
			this.lcCsvTime.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvTime.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvTime.Control = this.eCsvTime;
			this.lcCsvTime.Location = new System.Drawing.Point(0, 96);
			this.lcCsvTime.Name = "lcCsvTime";
			this.lcCsvTime.Size = new System.Drawing.Size(507, 24);
			this.lcCsvTime.Text = "Time Fromat:";
			this.lcCsvTime.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCscTimeS
			// 
			this.lcCscTimeS.Control = this.lCsvTimeS;
			this.lcCscTimeS.Location = new System.Drawing.Point(507, 96);
			this.lcCscTimeS.Name = "lcCscTimeS";
			this.lcCscTimeS.Size = new System.Drawing.Size(32, 24);
			this.lcCscTimeS.TextSize = new System.Drawing.Size(0, 0);
			this.lcCscTimeS.TextVisible = false;
			// 
			// lcCsvTimeZone
			// 
			this.lcCsvTimeZone.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvTimeZone.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvTimeZone.Control = this.eCsvTimeZone;
			this.lcCsvTimeZone.Location = new System.Drawing.Point(0, 120);
			this.lcCsvTimeZone.Name = "lcCsvTimeZone";
			this.lcCsvTimeZone.Size = new System.Drawing.Size(539, 24);
			this.lcCsvTimeZone.Text = "Time Zone:";
			this.lcCsvTimeZone.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvDaylightSaving
			// 
			this.lcCsvDaylightSaving.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvDaylightSaving.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvDaylightSaving.Control = this.chkCsvDaylightSaving;
			this.lcCsvDaylightSaving.Location = new System.Drawing.Point(0, 144);
			this.lcCsvDaylightSaving.Name = "lcCsvDaylightSaving";
			this.lcCsvDaylightSaving.Size = new System.Drawing.Size(539, 24);
			this.lcCsvDaylightSaving.Text = "Daylight Saving:";
			this.lcCsvDaylightSaving.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvEmpty
			// 
			this.lcCsvEmpty.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvEmpty.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvEmpty.Control = this.eCsvEmpty;
			this.lcCsvEmpty.Location = new System.Drawing.Point(0, 168);
			this.lcCsvEmpty.Name = "lcCsvEmpty";
			this.lcCsvEmpty.Size = new System.Drawing.Size(539, 24);
			this.lcCsvEmpty.Text = "Empty Value:";
			this.lcCsvEmpty.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvUndefined
			// 
			this.lcCsvUndefined.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvUndefined.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvUndefined.Control = this.eCsvUndefined;
			this.lcCsvUndefined.Location = new System.Drawing.Point(0, 192);
			this.lcCsvUndefined.Name = "lcCsvUndefined";
			this.lcCsvUndefined.Size = new System.Drawing.Size(539, 24);
			this.lcCsvUndefined.Text = "Undefined Value:";
			this.lcCsvUndefined.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvBOM
			// 
			this.lcCsvBOM.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvBOM.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvBOM.Control = this.chkCsvBOM;
			this.lcCsvBOM.Location = new System.Drawing.Point(0, 216);
			this.lcCsvBOM.Name = "lcCsvBOM";
			this.lcCsvBOM.Size = new System.Drawing.Size(151, 24);
			this.lcCsvBOM.Text = "Add BOM bytes:";
			this.lcCsvBOM.TextSize = new System.Drawing.Size(115, 13);
			// 
			// lcCsvEmptyColumns
			// 
			this.lcCsvEmptyColumns.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lcCsvEmptyColumns.AppearanceItemCaption.Options.UseFont = true;
			this.lcCsvEmptyColumns.Control = this.chkCsvEmptyColumns;
			this.lcCsvEmptyColumns.Location = new System.Drawing.Point(151, 216);
			this.lcCsvEmptyColumns.Name = "lcCsvEmptyColumns";
			this.lcCsvEmptyColumns.Padding = new DevExpress.XtraLayout.Utils.Padding(30, 2, 2, 2);
			this.lcCsvEmptyColumns.Size = new System.Drawing.Size(388, 24);
			this.lcCsvEmptyColumns.Text = "Add Empty Columns:";
			this.lcCsvEmptyColumns.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lcCsvEmptyColumns.TextSize = new System.Drawing.Size(115, 13);
			this.lcCsvEmptyColumns.TextToControlDistance = 12;
			// 
			// gcSetting
			// 
			this.gcSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gcSetting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gcSetting.Controls.Add(this.layoutControl2);
			this.gcSetting.Controls.Add(this.panelControl1);
			this.gcSetting.Location = new System.Drawing.Point(12, 78);
			this.gcSetting.Name = "gcSetting";
			this.gcSetting.Size = new System.Drawing.Size(560, 427);
			this.gcSetting.TabIndex = 1;
			this.gcSetting.Text = "Setting";
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(2, 23);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(556, 402);
			this.panelControl1.TabIndex = 8;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(12, 509);
			this.btnCancel.MinimumSize = new System.Drawing.Size(75, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 22);
			this.btnCancel.StyleController = this.layoutControl1;
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Close";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.btnOK);
			this.layoutControl1.Controls.Add(this.btnSaveAs);
			this.layoutControl1.Controls.Add(this.btnSaveChanges);
			this.layoutControl1.Controls.Add(this.btnCancel);
			this.layoutControl1.Controls.Add(this.gcType);
			this.layoutControl1.Controls.Add(this.gcSetting);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(852, 87, 650, 400);
			this.layoutControl1.Root = this.Root;
			this.layoutControl1.Size = new System.Drawing.Size(584, 543);
			this.layoutControl1.TabIndex = 6;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.AutoWidthInLayoutControl = true;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(497, 509);
			this.btnOK.MinimumSize = new System.Drawing.Size(75, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 22);
			this.btnOK.StyleController = this.layoutControl1;
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Export";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAs.AutoWidthInLayoutControl = true;
			this.btnSaveAs.Location = new System.Drawing.Point(418, 509);
			this.btnSaveAs.MinimumSize = new System.Drawing.Size(75, 0);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(75, 22);
			this.btnSaveAs.StyleController = this.layoutControl1;
			this.btnSaveAs.TabIndex = 5;
			this.btnSaveAs.Text = "Save As...";
			this.btnSaveAs.ToolTip = "Saves as new setting.";
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveChanges_Click);
			// 
			// btnSaveChanges
			// 
			this.btnSaveChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveChanges.AutoWidthInLayoutControl = true;
			this.btnSaveChanges.Location = new System.Drawing.Point(339, 509);
			this.btnSaveChanges.MinimumSize = new System.Drawing.Size(75, 0);
			this.btnSaveChanges.Name = "btnSaveChanges";
			this.btnSaveChanges.Size = new System.Drawing.Size(75, 22);
			this.btnSaveChanges.StyleController = this.layoutControl1;
			this.btnSaveChanges.TabIndex = 4;
			this.btnSaveChanges.Text = "Save";
			this.btnSaveChanges.ToolTip = "Saves changes to selected setting.";
			this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lcTypeG,
			this.lcSettingG,
			this.lcCancel,
			this.lcSaveChanges,
			this.lcSaveAs,
			this.lcOK,
			this.emptySpaceItem1,
			this.lblCaption});
			this.Root.Name = "Root";
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 0, 10);
			this.Root.Size = new System.Drawing.Size(584, 543);
			this.Root.TextVisible = false;
			// 
			// lcTypeG
			// 
			this.lcTypeG.Control = this.gcType;
			this.lcTypeG.Location = new System.Drawing.Point(0, 27);
			this.lcTypeG.Name = "lcTypeG";
			this.lcTypeG.Size = new System.Drawing.Size(564, 49);
			this.lcTypeG.TextSize = new System.Drawing.Size(0, 0);
			this.lcTypeG.TextVisible = false;
			// 
			// lcSettingG
			// 
			this.lcSettingG.Control = this.gcSetting;
			this.lcSettingG.Location = new System.Drawing.Point(0, 76);
			this.lcSettingG.Name = "lcSettingG";
			this.lcSettingG.Size = new System.Drawing.Size(564, 431);
			this.lcSettingG.TextSize = new System.Drawing.Size(0, 0);
			this.lcSettingG.TextVisible = false;
			// 
			// lcCancel
			// 
			this.lcCancel.Control = this.btnCancel;
			this.lcCancel.Location = new System.Drawing.Point(0, 507);
			this.lcCancel.Name = "lcCancel";
			this.lcCancel.Size = new System.Drawing.Size(79, 26);
			this.lcCancel.TextSize = new System.Drawing.Size(0, 0);
			this.lcCancel.TextVisible = false;
			// 
			// lcSaveChanges
			// 
			this.lcSaveChanges.Control = this.btnSaveChanges;
			this.lcSaveChanges.Location = new System.Drawing.Point(327, 507);
			this.lcSaveChanges.Name = "lcSaveChanges";
			this.lcSaveChanges.Size = new System.Drawing.Size(79, 26);
			this.lcSaveChanges.TextSize = new System.Drawing.Size(0, 0);
			this.lcSaveChanges.TextVisible = false;
			this.lcSaveChanges.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcSaveAs
			// 
			this.lcSaveAs.Control = this.btnSaveAs;
			this.lcSaveAs.Location = new System.Drawing.Point(406, 507);
			this.lcSaveAs.Name = "lcSaveAs";
			this.lcSaveAs.Size = new System.Drawing.Size(79, 26);
			this.lcSaveAs.TextSize = new System.Drawing.Size(0, 0);
			this.lcSaveAs.TextVisible = false;
			this.lcSaveAs.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcOK
			// 
			this.lcOK.Control = this.btnOK;
			this.lcOK.Location = new System.Drawing.Point(485, 507);
			this.lcOK.Name = "lcOK";
			this.lcOK.Size = new System.Drawing.Size(79, 26);
			this.lcOK.TextSize = new System.Drawing.Size(0, 0);
			this.lcOK.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(79, 507);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(248, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblCaption
			// 
			this.lblCaption.AllowHotTrack = false;
			this.lblCaption.AppearanceItemCaption.FontSizeDelta = 6;
			this.lblCaption.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.lblCaption.AppearanceItemCaption.Options.UseFont = true;
			this.lblCaption.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblCaption.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(564, 27);
			this.lblCaption.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lblCaption.TextSize = new System.Drawing.Size(149, 23);
			this.lblCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// ExportForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 543);
			this.Controls.Add(this.layoutControl1);
			this.IconOptions.ShowIcon = false;
			this.MinimumSize = new System.Drawing.Size(500, 377);
			this.Name = "ExportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Setting";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportForm_FormClosed);
			this.Shown += new System.EventHandler(this.ExportForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.cbTyp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcType)).EndInit();
			this.gcType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbFileName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
			this.layoutControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkCsvEmptyColumns.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCsvDaylightSaving.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCsvBOM.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvTimeZone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreateEmptyFiles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCompress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bePath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvUndefined.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvEmpty.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvHeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsHeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvSeparator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsTimeZone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsEmpty.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eCsvDecSeparator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkXlsDaylightSaving.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsUndefined.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eXlsMax.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkXlsEmptyColumns.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcFileName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCompress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFilenameExample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCreateEmptyFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgXLS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTimeZone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsDaylightSaving)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsEmpty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsUndefined)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsEmptyColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsTimeS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcXlsNumS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgCSV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvSeparator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvDecSeparator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvNumS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCscTimeS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvTimeZone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvDaylightSaving)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvEmpty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvUndefined)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvBOM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCsvEmptyColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcSetting)).EndInit();
			this.gcSetting.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcTypeG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSettingG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSaveChanges)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSaveAs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraEditors.ComboBoxEdit cbTyp;
		private DevExpress.XtraEditors.GroupControl gcType;
		private DevExpress.XtraEditors.GroupControl gcSetting;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsTime;
		private DevExpress.XtraEditors.LabelControl lXlsTimeS;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsMax;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsNumber;
		private DevExpress.XtraEditors.LabelControl lXlsNumS;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvTime;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvSeparator;
		private DevExpress.XtraEditors.LabelControl lCsvTimeS;
		private DevExpress.XtraEditors.LabelControl lCsvNumS;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvDecSeparator;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvNumber;
		private System.Windows.Forms.Timer timer1;
		private DevExpress.XtraEditors.ButtonEdit bePath;
		private DevExpress.XtraEditors.ComboBoxEdit cbFileName;
		private DevExpress.XtraEditors.TextEdit eCsvHeader;
		private DevExpress.XtraEditors.TextEdit eXlsHeader;
		private DevExpress.XtraEditors.CheckEdit chkCompress;
		private DevExpress.XtraEditors.CheckEdit chkCreateEmptyFiles;
		private DevExpress.XtraEditors.SimpleButton btnSaveAs;
		private DevExpress.XtraEditors.SimpleButton btnSaveChanges;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsEmpty;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsUndefined;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvEmpty;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvUndefined;
		private DevExpress.XtraEditors.CheckEdit chkCsvEmptyColumns;
		private DevExpress.XtraEditors.CheckEdit chkCsvBOM;
		private DevExpress.XtraEditors.CheckEdit chkXlsEmptyColumns;
		private DevExpress.XtraEditors.CheckEdit chkCsvDaylightSaving;
		private DevExpress.XtraEditors.ComboBoxEdit eCsvTimeZone;
		private DevExpress.XtraEditors.CheckEdit chkXlsDaylightSaving;
		private DevExpress.XtraEditors.ComboBoxEdit eXlsTimeZone;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem lcTypeG;
		private DevExpress.XtraLayout.LayoutControlItem lcSettingG;
		private DevExpress.XtraLayout.LayoutControlItem lcCancel;
		private DevExpress.XtraLayout.LayoutControlItem lcSaveChanges;
		private DevExpress.XtraLayout.LayoutControlItem lcSaveAs;
		private DevExpress.XtraLayout.LayoutControlItem lcOK;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.SimpleLabelItem lblCaption;
		private DevExpress.XtraLayout.LayoutControl layoutControl2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem lcPath;
		private DevExpress.XtraLayout.LayoutControlItem lcFileName;
		private DevExpress.XtraLayout.LayoutControlItem lcCompress;
		private DevExpress.XtraLayout.SimpleLabelItem lblFilenameExample;
		private DevExpress.XtraLayout.LayoutControlItem lcCreateEmptyFiles;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsHeader;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsNumber;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsNumS;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsTimeZone;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsEmpty;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsTime;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsTimeS;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsDaylightSaving;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsUndefined;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsMax;
		private DevExpress.XtraLayout.LayoutControlItem lcXlsEmptyColumns;
		private DevExpress.XtraLayout.LayoutControlGroup lcgXLS;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvHeader;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvSeparator;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvDecSeparator;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvNumber;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvTime;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvNumS;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvTimeZone;
		private DevExpress.XtraLayout.LayoutControlItem lcCscTimeS;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvDaylightSaving;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvEmpty;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvUndefined;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvBOM;
		private DevExpress.XtraLayout.LayoutControlItem lcCsvEmptyColumns;
		private DevExpress.XtraLayout.LayoutControlGroup lcgCSV;
		private DevExpress.XtraEditors.PanelControl panelControl1;
	}
}
