namespace QUADETOR.GUILib
{
    partial class FormREST
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl TC1;
        private DevExpress.XtraTab.XtraTabPage TPAD;
        private DevExpress.XtraTab.XtraTabPage TPARCH;
        private GridIO.PanelCenter pcREST;
        private DevExpress.XtraGrid.GridControl gcREST;
        private DevExpress.XtraGrid.Views.Grid.GridView gvREST;
        private DevExpress.XtraEditors.CheckEdit cUpdateAct;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraTreeList.TreeList list1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colQuant;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAvg;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinMax;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rIC1;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit ADcombobox1;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.PanelControl nbPanTime;
        private DevExpress.XtraEditors.DateEdit ADdateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.DateEdit ADdateEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.LabelControl lConfIdentifyIdent;
        public DevExpress.XtraEditors.TextEdit teConfIdentifyObject;
        public DevExpress.XtraEditors.TextEdit teConfIdentifyMeasName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton bDownload;
        public DevExpress.XtraEditors.TextEdit tServerName;
        public DevExpress.XtraEditors.TextEdit tDatabaseName;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.SimpleButton bDB;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        public DevExpress.XtraEditors.RadioGroup cbDestination;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rIC1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.TC1 = new DevExpress.XtraTab.XtraTabControl();
            this.TPAD = new DevExpress.XtraTab.XtraTabPage();
            this.pcREST = new GridIO.PanelCenter();
            this.gcREST = new DevExpress.XtraGrid.GridControl();
            this.gvREST = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cUpdateAct = new DevExpress.XtraEditors.CheckEdit();
            this.TPARCH = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.cbDestination = new DevExpress.XtraEditors.RadioGroup();
            this.tServerName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.tDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.bDB = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.bDownload = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lConfIdentifyIdent = new DevExpress.XtraEditors.LabelControl();
            this.teConfIdentifyObject = new DevExpress.XtraEditors.TextEdit();
            this.teConfIdentifyMeasName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.ADcombobox1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.nbPanTime = new DevExpress.XtraEditors.PanelControl();
            this.ADdateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.ADdateEdit = new DevExpress.XtraEditors.DateEdit();
            this.list1 = new DevExpress.XtraTreeList.TreeList();
            this.colQuant = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAvg = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinMax = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.rIC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TC1)).BeginInit();
            this.TC1.SuspendLayout();
            this.TPAD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcREST)).BeginInit();
            this.pcREST.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcREST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvREST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUpdateAct.Properties)).BeginInit();
            this.TPARCH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tServerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ADcombobox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbPanTime)).BeginInit();
            this.nbPanTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.list1)).BeginInit();
            this.SuspendLayout();
            // 
            // rIC1
            // 
            this.rIC1.AutoHeight = false;
            this.rIC1.Caption = "";
            this.rIC1.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rIC1.Name = "rIC1";
            // 
            // TC1
            // 
            this.TC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TC1.Location = new System.Drawing.Point(0, 0);
            this.TC1.Name = "TC1";
            this.TC1.SelectedTabPage = this.TPAD;
            this.TC1.Size = new System.Drawing.Size(661, 477);
            this.TC1.TabIndex = 0;
            this.TC1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TPAD,
            this.TPARCH});
            // 
            // TPAD
            // 
            this.TPAD.Controls.Add(this.pcREST);
            this.TPAD.Name = "TPAD";
            this.TPAD.Size = new System.Drawing.Size(655, 449);
            this.TPAD.Text = "Actual Data";
            // 
            // pcREST
            // 
            this.pcREST.Controls.Add(this.gcREST);
            this.pcREST.Controls.Add(this.cUpdateAct);
            this.pcREST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcREST.Height_max = 0;
            this.pcREST.Location = new System.Drawing.Point(0, 0);
            this.pcREST.Name = "pcREST";
            this.pcREST.Size = new System.Drawing.Size(655, 449);
            this.pcREST.TabIndex = 2;
            this.pcREST.Width_max = 0;
            // 
            // gcREST
            // 
            this.gcREST.Location = new System.Drawing.Point(26, 19);
            this.gcREST.MainView = this.gvREST;
            this.gcREST.Name = "gcREST";
            this.gcREST.Size = new System.Drawing.Size(545, 137);
            this.gcREST.TabIndex = 0;
            this.gcREST.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvREST});
            // 
            // gvREST
            // 
            this.gvREST.GridControl = this.gcREST;
            this.gvREST.Name = "gvREST";
            // 
            // cUpdateAct
            // 
            this.cUpdateAct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cUpdateAct.Location = new System.Drawing.Point(498, 5);
            this.cUpdateAct.Name = "cUpdateAct";
            this.cUpdateAct.Properties.Appearance.Options.UseTextOptions = true;
            this.cUpdateAct.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cUpdateAct.Properties.Caption = "Update (10s)";
            this.cUpdateAct.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cUpdateAct.Size = new System.Drawing.Size(150, 19);
            this.cUpdateAct.TabIndex = 1;
            this.cUpdateAct.CheckedChanged += new System.EventHandler(this.cUpdateAct_CheckedChanged);
            // 
            // TPARCH
            // 
            this.TPARCH.Controls.Add(this.panelControl5);
            this.TPARCH.Controls.Add(this.bDownload);
            this.TPARCH.Controls.Add(this.panelControl1);
            this.TPARCH.Controls.Add(this.panelControl6);
            this.TPARCH.Controls.Add(this.list1);
            this.TPARCH.Name = "TPARCH";
            this.TPARCH.Size = new System.Drawing.Size(655, 449);
            this.TPARCH.Text = "Archives";
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.cbDestination);
            this.panelControl5.Controls.Add(this.tServerName);
            this.panelControl5.Controls.Add(this.labelControl5);
            this.panelControl5.Controls.Add(this.tDatabaseName);
            this.panelControl5.Controls.Add(this.labelControl19);
            this.panelControl5.Controls.Add(this.bDB);
            this.panelControl5.Controls.Add(this.labelControl21);
            this.panelControl5.Location = new System.Drawing.Point(374, 251);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(270, 117);
            this.panelControl5.TabIndex = 74;
            // 
            // cbDestination
            // 
            this.cbDestination.Location = new System.Drawing.Point(95, 5);
            this.cbDestination.Name = "cbDestination";
            this.cbDestination.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbDestination.Properties.Appearance.Options.UseFont = true;
            this.cbDestination.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Database"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "File")});
            this.cbDestination.Size = new System.Drawing.Size(165, 22);
            this.cbDestination.TabIndex = 68;
            this.cbDestination.SelectedIndexChanged += new System.EventHandler(this.cbDestination_SelectedIndexChanged);
            // 
            // tServerName
            // 
            this.tServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tServerName.EditValue = "";
            this.tServerName.Location = new System.Drawing.Point(95, 33);
            this.tServerName.Name = "tServerName";
            this.tServerName.Properties.ReadOnly = true;
            this.tServerName.Size = new System.Drawing.Size(165, 20);
            this.tServerName.TabIndex = 2;
            this.tServerName.TabStop = false;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl5.Appearance.ForeColor = System.Drawing.Color.FromArgb(68, 112, 185);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Appearance.Options.UseForeColor = true;
            this.labelControl5.Location = new System.Drawing.Point(7, 5);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(65, 13);
            this.labelControl5.TabIndex = 51;
            this.labelControl5.Text = "Destination";
            // 
            // tDatabaseName
            // 
            this.tDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tDatabaseName.EditValue = "";
            this.tDatabaseName.Location = new System.Drawing.Point(95, 59);
            this.tDatabaseName.Name = "tDatabaseName";
            this.tDatabaseName.Properties.ReadOnly = true;
            this.tDatabaseName.Size = new System.Drawing.Size(165, 20);
            this.tDatabaseName.TabIndex = 3;
            this.tDatabaseName.TabStop = false;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl19.Appearance.Options.UseFont = true;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(17, 36);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(72, 13);
            this.labelControl19.TabIndex = 66;
            this.labelControl19.Text = "Server:";
            // 
            // bDB
            // 
            this.bDB.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bDB.Appearance.Options.UseFont = true;
            this.bDB.Location = new System.Drawing.Point(95, 85);
            this.bDB.Name = "bDB";
            this.bDB.Size = new System.Drawing.Size(75, 23);
            this.bDB.TabIndex = 4;
            this.bDB.Text = "Database";
            this.bDB.Click += new System.EventHandler(this.bDB_Click);
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl21.Appearance.Options.UseFont = true;
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl21.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl21.Location = new System.Drawing.Point(21, 62);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(72, 13);
            this.labelControl21.TabIndex = 67;
            this.labelControl21.Text = "Database:";
            // 
            // bDownload
            // 
            this.bDownload.Location = new System.Drawing.Point(374, 374);
            this.bDownload.Name = "bDownload";
            this.bDownload.Size = new System.Drawing.Size(270, 58);
            this.bDownload.TabIndex = 73;
            this.bDownload.Text = "Download Selected";
            this.bDownload.Click += new System.EventHandler(this.bDownload_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Controls.Add(this.labelControl9);
            this.panelControl1.Controls.Add(this.lConfIdentifyIdent);
            this.panelControl1.Controls.Add(this.teConfIdentifyObject);
            this.panelControl1.Controls.Add(this.teConfIdentifyMeasName);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Location = new System.Drawing.Point(374, 12);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(270, 110);
            this.panelControl1.TabIndex = 72;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl7.Appearance.ForeColor = System.Drawing.Color.FromArgb(68, 112, 185);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseForeColor = true;
            this.labelControl7.Location = new System.Drawing.Point(7, 8);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(109, 13);
            this.labelControl7.TabIndex = 39;
            this.labelControl7.Text = "Device Information";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(21, 33);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(68, 13);
            this.labelControl9.TabIndex = 36;
            this.labelControl9.Text = "Model:";
            // 
            // lConfIdentifyIdent
            // 
            this.lConfIdentifyIdent.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lConfIdentifyIdent.Appearance.Options.UseFont = true;
            this.lConfIdentifyIdent.Location = new System.Drawing.Point(95, 33);
            this.lConfIdentifyIdent.Name = "lConfIdentifyIdent";
            this.lConfIdentifyIdent.Size = new System.Drawing.Size(18, 13);
            this.lConfIdentifyIdent.TabIndex = 37;
            this.lConfIdentifyIdent.Text = "N/A";
            // 
            // teConfIdentifyObject
            // 
            this.teConfIdentifyObject.EditValue = "";
            this.teConfIdentifyObject.Location = new System.Drawing.Point(95, 52);
            this.teConfIdentifyObject.Name = "teConfIdentifyObject";
            this.teConfIdentifyObject.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.teConfIdentifyObject.Properties.Appearance.Options.UseFont = true;
            this.teConfIdentifyObject.Size = new System.Drawing.Size(165, 20);
            this.teConfIdentifyObject.TabIndex = 32;
            this.teConfIdentifyObject.EditValueChanged += new System.EventHandler(this.teConfIdentifyObject_EditValueChanged);
            // 
            // teConfIdentifyMeasName
            // 
            this.teConfIdentifyMeasName.Location = new System.Drawing.Point(95, 78);
            this.teConfIdentifyMeasName.Name = "teConfIdentifyMeasName";
            this.teConfIdentifyMeasName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.teConfIdentifyMeasName.Properties.Appearance.Options.UseFont = true;
            this.teConfIdentifyMeasName.Size = new System.Drawing.Size(165, 20);
            this.teConfIdentifyMeasName.TabIndex = 33;
            this.teConfIdentifyMeasName.TextChanged += new System.EventHandler(this.teConfIdentifyMeasName_TextChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(3, 81);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(86, 13);
            this.labelControl3.TabIndex = 35;
            this.labelControl3.Text = "Record Name:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(21, 55);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(68, 13);
            this.labelControl2.TabIndex = 34;
            this.labelControl2.Text = "Object:";
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.ADcombobox1);
            this.panelControl6.Controls.Add(this.labelControl10);
            this.panelControl6.Controls.Add(this.nbPanTime);
            this.panelControl6.Location = new System.Drawing.Point(374, 128);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(270, 117);
            this.panelControl6.TabIndex = 71;
            // 
            // ADcombobox1
            // 
            this.ADcombobox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ADcombobox1.EditValue = "Find missing";
            this.ADcombobox1.Location = new System.Drawing.Point(7, 21);
            this.ADcombobox1.Name = "ADcombobox1";
            this.ADcombobox1.Properties.AllowFocused = false;
            this.ADcombobox1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ADcombobox1.Properties.Appearance.Options.UseFont = true;
            this.ADcombobox1.Properties.AutoHeight = false;
            this.ADcombobox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ADcombobox1.Properties.NullValuePrompt = null;
            this.ADcombobox1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ADcombobox1.Size = new System.Drawing.Size(253, 20);
            this.ADcombobox1.TabIndex = 54;
            this.ADcombobox1.ToolTip = "Type of limits for downloading.";
            this.ADcombobox1.SelectedIndexChanged += new System.EventHandler(this.ADcombobox1_SelectedIndexChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl10.Appearance.ForeColor = System.Drawing.Color.FromArgb(68, 112, 185);
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.Appearance.Options.UseForeColor = true;
            this.labelControl10.Location = new System.Drawing.Point(7, 5);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(117, 13);
            this.labelControl10.TabIndex = 52;
            this.labelControl10.Text = "Download Properties";
            // 
            // nbPanTime
            // 
            this.nbPanTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nbPanTime.Controls.Add(this.ADdateEdit2);
            this.nbPanTime.Controls.Add(this.labelControl11);
            this.nbPanTime.Controls.Add(this.labelControl12);
            this.nbPanTime.Controls.Add(this.ADdateEdit);
            this.nbPanTime.Enabled = false;
            this.nbPanTime.Location = new System.Drawing.Point(7, 47);
            this.nbPanTime.Name = "nbPanTime";
            this.nbPanTime.Size = new System.Drawing.Size(253, 61);
            this.nbPanTime.TabIndex = 55;
            this.nbPanTime.Visible = false;
            // 
            // ADdateEdit2
            // 
            this.ADdateEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ADdateEdit2.EditValue = null;
            this.ADdateEdit2.Location = new System.Drawing.Point(64, 35);
            this.ADdateEdit2.Name = "ADdateEdit2";
            this.ADdateEdit2.Properties.AutoHeight = false;
            this.ADdateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ADdateEdit2.Properties.CalendarTimeProperties.AutoHeight = false;
            this.ADdateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ADdateEdit2.Properties.CalendarTimeProperties.Mask.EditMask = null;
            this.ADdateEdit2.Properties.CalendarTimeProperties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit2.Properties.CalendarTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit2.Properties.CalendarTimeProperties.Mask.SaveLiteral = false;
            this.ADdateEdit2.Properties.CalendarTimeProperties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit2.Properties.CalendarTimeProperties.NullValuePrompt = null;
            this.ADdateEdit2.Properties.DisplayFormat.FormatString = "F";
            this.ADdateEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit2.Properties.EditFormat.FormatString = "F";
            this.ADdateEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit2.Properties.Mask.EditMask = "";
            this.ADdateEdit2.Properties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit2.Properties.Mask.SaveLiteral = false;
            this.ADdateEdit2.Properties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit2.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
            this.ADdateEdit2.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.ADdateEdit2.Properties.NullValuePrompt = null;
            this.ADdateEdit2.Size = new System.Drawing.Size(136, 20);
            this.ADdateEdit2.TabIndex = 14;
            this.ADdateEdit2.ToolTip = "End time for downloading archive.";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl11.Appearance.Options.UseFont = true;
            this.labelControl11.Location = new System.Drawing.Point(5, 11);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(53, 13);
            this.labelControl11.TabIndex = 12;
            this.labelControl11.Text = "From Time:";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Location = new System.Drawing.Point(5, 38);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(41, 13);
            this.labelControl12.TabIndex = 13;
            this.labelControl12.Text = "To Time:";
            // 
            // ADdateEdit
            // 
            this.ADdateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ADdateEdit.EditValue = null;
            this.ADdateEdit.Location = new System.Drawing.Point(64, 8);
            this.ADdateEdit.Name = "ADdateEdit";
            this.ADdateEdit.Properties.AutoHeight = false;
            this.ADdateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ADdateEdit.Properties.CalendarTimeProperties.AutoHeight = false;
            this.ADdateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ADdateEdit.Properties.CalendarTimeProperties.Mask.EditMask = null;
            this.ADdateEdit.Properties.CalendarTimeProperties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit.Properties.CalendarTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit.Properties.CalendarTimeProperties.Mask.SaveLiteral = false;
            this.ADdateEdit.Properties.CalendarTimeProperties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit.Properties.CalendarTimeProperties.NullValuePrompt = null;
            this.ADdateEdit.Properties.DisplayFormat.FormatString = "F";
            this.ADdateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit.Properties.EditFormat.FormatString = "F";
            this.ADdateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit.Properties.Mask.EditMask = "";
            this.ADdateEdit.Properties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit.Properties.Mask.SaveLiteral = false;
            this.ADdateEdit.Properties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
            this.ADdateEdit.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.ADdateEdit.Properties.NullValuePrompt = null;
            this.ADdateEdit.Size = new System.Drawing.Size(136, 20);
            this.ADdateEdit.TabIndex = 10;
            this.ADdateEdit.ToolTip = "Start time of the download archive.";
            // 
            // list1
            // 
            this.list1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.list1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colQuant,
            this.colAvg,
            this.colMinMax});
            this.list1.Location = new System.Drawing.Point(9, 12);
            this.list1.Name = "list1";
            this.list1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.list1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.list1.Size = new System.Drawing.Size(359, 419);
            this.list1.TabIndex = 68;
            this.list1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.list1_FocusedNodeChanged);
            this.list1.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.list1_CellValueChanging);
            this.list1.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.list1_CellValueChanged);
            // 
            // colQuant
            // 
            this.colQuant.Caption = "Archive/Quantity";
            this.colQuant.FieldName = "Quantity";
            this.colQuant.Name = "colQuant";
            this.colQuant.OptionsColumn.AllowEdit = false;
            this.colQuant.OptionsColumn.AllowSort = false;
            this.colQuant.OptionsColumn.ReadOnly = true;
            this.colQuant.Visible = true;
            this.colQuant.VisibleIndex = 0;
            this.colQuant.Width = 196;
            // 
            // colAvg
            // 
            this.colAvg.Caption = "avg";
            this.colAvg.ColumnEdit = this.rIC1;
            this.colAvg.FieldName = "avg";
            this.colAvg.Name = "colAvg";
            this.colAvg.OptionsColumn.AllowSort = false;
            this.colAvg.Visible = true;
            this.colAvg.VisibleIndex = 1;
            this.colAvg.Width = 56;
            // 
            // colMinMax
            // 
            this.colMinMax.Caption = "min/max";
            this.colMinMax.ColumnEdit = this.rIC1;
            this.colMinMax.FieldName = "minmax";
            this.colMinMax.Name = "colMinMax";
            this.colMinMax.OptionsColumn.AllowSort = false;
            this.colMinMax.Visible = true;
            this.colMinMax.VisibleIndex = 2;
            this.colMinMax.Width = 89;
            // 
            // timer1
            // 
            this.timer1.Interval = 10000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormREST
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 477);
            this.Controls.Add(this.TC1);
            this.Name = "FormREST";
            this.Text = "REST";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormREST_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.rIC1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TC1)).EndInit();
            this.TC1.ResumeLayout(false);
            this.TPAD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcREST)).EndInit();
            this.pcREST.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcREST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvREST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUpdateAct.Properties)).EndInit();
            this.TPARCH.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.panelControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tServerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.panelControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ADcombobox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbPanTime)).EndInit();
            this.nbPanTime.ResumeLayout(false);
            this.nbPanTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.list1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
