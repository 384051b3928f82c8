namespace QUADETOR.GUILib
{
    partial class ArcLoopPanel
    {
        private System.ComponentModel.IContainer components;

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
            this.rIC1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.GC_time = new DevExpress.XtraEditors.GroupControl();
            this.pnL_TimeSchedule1 = new PNL_TimeSchedule();
            this.repeatTimePanel = new RepeatTimePanel();
            this.DownMethodTab = new DevExpress.XtraTab.XtraTabControl();
            this.DownArcTab = new DevExpress.XtraTab.XtraTabPage();
            this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nUD_Timeout = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nUD_SizeLimit = new System.Windows.Forms.NumericUpDown();
            this.fromLastInDBPanel1 = new FromLastInDBPanel();
            this.WaitLbl = new System.Windows.Forms.Label();
            this.LB_atype = new System.Windows.Forms.ListBox();
            this.FromTimeTab = new DevExpress.XtraTab.XtraTabPage();
            this.fromTimePanel1 = new FromTimePanel();
            this.FromRecTab = new DevExpress.XtraTab.XtraTabPage();
            this.fromRecPanel1 = new FromRecPanel();
            this.AllDataTab = new DevExpress.XtraTab.XtraTabPage();
            this.allDataPanel1 = new AllDataPanel();
            this.ActDataTab = new DevExpress.XtraTab.XtraTabPage();
            this.pnl_actfiltr = new System.Windows.Forms.Panel();
            this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_harmcnt = new DevExpress.XtraEditors.LabelControl();
            this.trackBarControl1 = new DevExpress.XtraEditors.TrackBarControl();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.lbActTypes = new System.Windows.Forms.ListBox();
            this.AscTab = new DevExpress.XtraTab.XtraTabPage();
            this.autoScanPanel1 = new AutoScanPanel();
            this.TB_DownMethodTab_ArcPatching = new DevExpress.XtraTab.XtraTabPage();
            this.LB_arctypepatch = new System.Windows.Forms.ListBox();
            this.RESTtab = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.teConfIdentifyObject = new DevExpress.XtraEditors.TextEdit();
            this.teConfIdentifyMeasName = new DevExpress.XtraEditors.TextEdit();
            this.list1 = new DevExpress.XtraTreeList.TreeList();
            this.colQuant = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAvg = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinMax = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.OperPShowBtn = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.SaveMethodTab = new DevExpress.XtraTab.XtraTabControl();
            this.toDBPage = new DevExpress.XtraTab.XtraTabPage();
            this.toDBPanel1 = new ToDBPanel();
            this.BTN_SvAsNew = new DevExpress.XtraEditors.SimpleButton();
            this.SendBtn = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.rIC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GC_time)).BeginInit();
            this.GC_time.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DownMethodTab)).BeginInit();
            this.DownMethodTab.SuspendLayout();
            this.DownArcTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Timeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_SizeLimit)).BeginInit();
            this.FromTimeTab.SuspendLayout();
            this.FromRecTab.SuspendLayout();
            this.AllDataTab.SuspendLayout();
            this.ActDataTab.SuspendLayout();
            this.pnl_actfiltr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.AscTab.SuspendLayout();
            this.TB_DownMethodTab_ArcPatching.SuspendLayout();
            this.RESTtab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.list1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SaveMethodTab)).BeginInit();
            this.SaveMethodTab.SuspendLayout();
            this.toDBPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // rIC1
            // 
            this.rIC1.AutoHeight = false;
            this.rIC1.Caption = "";
            this.rIC1.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rIC1.Name = "rIC1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2MinSize = 110;
            this.splitContainer1.Size = new System.Drawing.Size(656, 348);
            this.splitContainer1.SplitterDistance = 234;
            this.splitContainer1.TabIndex = 56;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.label1);
            this.splitContainer3.Panel1.Controls.Add(this.GC_time);
            this.splitContainer3.Panel1.Controls.Add(this.DownMethodTab);
            this.splitContainer3.Panel2.Controls.Add(this.btnOK);
            this.splitContainer3.Panel2.Controls.Add(this.OperPShowBtn);
            this.splitContainer3.Panel2MinSize = 80;
            this.splitContainer3.Size = new System.Drawing.Size(656, 234);
            this.splitContainer3.SplitterDistance = 569;
            this.splitContainer3.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(45, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 28);
            this.label1.TabIndex = 60;
            this.label1.Text = "N/A";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // GC_time
            // 
            this.GC_time.Controls.Add(this.pnL_TimeSchedule1);
            this.GC_time.Controls.Add(this.repeatTimePanel);
            this.GC_time.Location = new System.Drawing.Point(114, 31);
            this.GC_time.Name = "GC_time";
            this.GC_time.ShowCaption = false;
            this.GC_time.Size = new System.Drawing.Size(267, 73);
            this.GC_time.TabIndex = 59;
            // 
            // pnL_TimeSchedule1
            // 
            this.pnL_TimeSchedule1.Location = new System.Drawing.Point(9, 5);
            this.pnL_TimeSchedule1.Name = "pnL_TimeSchedule1";
            this.pnL_TimeSchedule1.Repeat = 14400;
            this.pnL_TimeSchedule1.Size = new System.Drawing.Size(256, 62);
            this.pnL_TimeSchedule1.StartNow = false;
            this.pnL_TimeSchedule1.StartTime = new System.DateTime(2019, 8, 5, 22, 0, 0, 0);
            this.pnL_TimeSchedule1.TabIndex = 58;
            // 
            // repeatTimePanel
            // 
            this.repeatTimePanel.AutoSize = true;
            this.repeatTimePanel.BackColor = System.Drawing.Color.Transparent;
            this.repeatTimePanel.Enabled = false;
            this.repeatTimePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.repeatTimePanel.Location = new System.Drawing.Point(2, 5);
            this.repeatTimePanel.Name = "repeatTimePanel";
            this.repeatTimePanel.Size = new System.Drawing.Size(177, 62);
            this.repeatTimePanel.TabIndex = 58;
            this.repeatTimePanel.Visible = false;
            // 
            // DownMethodTab
            // 
            this.DownMethodTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DownMethodTab.Location = new System.Drawing.Point(0, 0);
            this.DownMethodTab.Name = "DownMethodTab";
            this.DownMethodTab.SelectedTabPage = this.DownArcTab;
            this.DownMethodTab.Size = new System.Drawing.Size(569, 234);
            this.DownMethodTab.TabIndex = 59;
            this.DownMethodTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.DownArcTab,
            this.FromTimeTab,
            this.FromRecTab,
            this.AllDataTab,
            this.ActDataTab,
            this.AscTab,
            this.TB_DownMethodTab_ArcPatching,
            this.RESTtab});
            this.DownMethodTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.DownMethodTab_SelectedPageChanged);
            // 
            // DownArcTab
            // 
            this.DownArcTab.Controls.Add(this.checkEdit6);
            this.DownArcTab.Controls.Add(this.panel1);
            this.DownArcTab.Controls.Add(this.fromLastInDBPanel1);
            this.DownArcTab.Controls.Add(this.WaitLbl);
            this.DownArcTab.Controls.Add(this.LB_atype);
            this.DownArcTab.Name = "DownArcTab";
            this.DownArcTab.Size = new System.Drawing.Size(567, 209);
            this.DownArcTab.Text = "Download Archive";
            // 
            // checkEdit6
            // 
            this.checkEdit6.Location = new System.Drawing.Point(383, 6);
            this.checkEdit6.Name = "checkEdit6";
            this.checkEdit6.Properties.Caption = "Advanced";
            this.checkEdit6.Size = new System.Drawing.Size(75, 20);
            this.checkEdit6.TabIndex = 58;
            this.checkEdit6.CheckedChanged += new System.EventHandler(this.checkEdit6_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.nUD_Timeout);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.nUD_SizeLimit);
            this.panel1.Location = new System.Drawing.Point(532, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(143, 88);
            this.panel1.TabIndex = 57;
            this.panel1.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Timeout";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(62, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 56;
            this.label5.Text = "MB";
            // 
            // nUD_Timeout
            // 
            this.nUD_Timeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nUD_Timeout.Location = new System.Drawing.Point(6, 16);
            this.nUD_Timeout.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.nUD_Timeout.Name = "nUD_Timeout";
            this.nUD_Timeout.Size = new System.Drawing.Size(50, 20);
            this.nUD_Timeout.TabIndex = 51;
            this.nUD_Timeout.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(3, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 13);
            this.label6.TabIndex = 55;
            this.label6.Text = "Store to DB every";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(62, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 53;
            this.label4.Text = "min";
            // 
            // nUD_SizeLimit
            // 
            this.nUD_SizeLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nUD_SizeLimit.Location = new System.Drawing.Point(6, 58);
            this.nUD_SizeLimit.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.nUD_SizeLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUD_SizeLimit.Name = "nUD_SizeLimit";
            this.nUD_SizeLimit.Size = new System.Drawing.Size(50, 20);
            this.nUD_SizeLimit.TabIndex = 54;
            this.nUD_SizeLimit.Value = new decimal(new int[] {
            512,
            0,
            0,
            0});
            // 
            // fromLastInDBPanel1
            // 
            this.fromLastInDBPanel1.Location = new System.Drawing.Point(383, 26);
            this.fromLastInDBPanel1.Name = "fromLastInDBPanel1";
            this.fromLastInDBPanel1.Size = new System.Drawing.Size(143, 83);
            this.fromLastInDBPanel1.TabIndex = 50;
            this.fromLastInDBPanel1.Visible = false;
            // 
            // WaitLbl
            // 
            this.WaitLbl.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.WaitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F);
            this.WaitLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.WaitLbl.Location = new System.Drawing.Point(243, 87);
            this.WaitLbl.Name = "WaitLbl";
            this.WaitLbl.Size = new System.Drawing.Size(134, 23);
            this.WaitLbl.TabIndex = 1;
            this.WaitLbl.Text = "Please wait...";
            this.WaitLbl.Visible = false;
            // 
            // LB_atype
            // 
            this.LB_atype.Dock = System.Windows.Forms.DockStyle.Left;
            this.LB_atype.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LB_atype.FormattingEnabled = true;
            this.LB_atype.Location = new System.Drawing.Point(0, 0);
            this.LB_atype.Name = "LB_atype";
            this.LB_atype.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LB_atype.Size = new System.Drawing.Size(103, 209);
            this.LB_atype.TabIndex = 49;
            // 
            // FromTimeTab
            // 
            this.FromTimeTab.Controls.Add(this.fromTimePanel1);
            this.FromTimeTab.Name = "FromTimeTab";
            this.FromTimeTab.Size = new System.Drawing.Size(567, 209);
            this.FromTimeTab.Text = "From Time";
            // 
            // fromTimePanel1
            // 
            this.fromTimePanel1.Location = new System.Drawing.Point(116, 6);
            this.fromTimePanel1.Name = "fromTimePanel1";
            this.fromTimePanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.fromTimePanel1.Size = new System.Drawing.Size(273, 133);
            this.fromTimePanel1.TabIndex = 0;
            // 
            // FromRecTab
            // 
            this.FromRecTab.Controls.Add(this.fromRecPanel1);
            this.FromRecTab.Name = "FromRecTab";
            this.FromRecTab.Size = new System.Drawing.Size(567, 209);
            this.FromRecTab.Text = "From Rec.";
            // 
            // fromRecPanel1
            // 
            this.fromRecPanel1.Location = new System.Drawing.Point(6, 6);
            this.fromRecPanel1.Name = "fromRecPanel1";
            this.fromRecPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.fromRecPanel1.Size = new System.Drawing.Size(273, 133);
            this.fromRecPanel1.TabIndex = 0;
            // 
            // AllDataTab
            // 
            this.AllDataTab.Controls.Add(this.allDataPanel1);
            this.AllDataTab.Name = "AllDataTab";
            this.AllDataTab.Size = new System.Drawing.Size(567, 209);
            this.AllDataTab.Text = "All archives";
            // 
            // allDataPanel1
            // 
            this.allDataPanel1.Location = new System.Drawing.Point(116, 6);
            this.allDataPanel1.Name = "allDataPanel1";
            this.allDataPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.allDataPanel1.Size = new System.Drawing.Size(273, 133);
            this.allDataPanel1.TabIndex = 0;
            // 
            // ActDataTab
            // 
            this.ActDataTab.Controls.Add(this.pnl_actfiltr);
            this.ActDataTab.Controls.Add(this.lbActTypes);
            this.ActDataTab.Name = "ActDataTab";
            this.ActDataTab.Size = new System.Drawing.Size(567, 209);
            this.ActDataTab.Text = "Download Actual Data";
            // 
            // pnl_actfiltr
            // 
            this.pnl_actfiltr.Controls.Add(this.checkEdit5);
            this.pnl_actfiltr.Controls.Add(this.checkEdit4);
            this.pnl_actfiltr.Controls.Add(this.lbl_harmcnt);
            this.pnl_actfiltr.Controls.Add(this.trackBarControl1);
            this.pnl_actfiltr.Controls.Add(this.checkEdit3);
            this.pnl_actfiltr.Controls.Add(this.checkEdit2);
            this.pnl_actfiltr.Controls.Add(this.checkEdit1);
            this.pnl_actfiltr.Controls.Add(this.label7);
            this.pnl_actfiltr.Location = new System.Drawing.Point(383, 9);
            this.pnl_actfiltr.Name = "pnl_actfiltr";
            this.pnl_actfiltr.Size = new System.Drawing.Size(248, 94);
            this.pnl_actfiltr.TabIndex = 58;
            // 
            // checkEdit5
            // 
            this.checkEdit5.EditValue = true;
            this.checkEdit5.Location = new System.Drawing.Point(151, 16);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkEdit5.Properties.Appearance.Options.UseFont = true;
            this.checkEdit5.Properties.Caption = "Max";
            this.checkEdit5.Size = new System.Drawing.Size(43, 20);
            this.checkEdit5.TabIndex = 59;
            // 
            // checkEdit4
            // 
            this.checkEdit4.EditValue = true;
            this.checkEdit4.Location = new System.Drawing.Point(102, 16);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkEdit4.Properties.Appearance.Options.UseFont = true;
            this.checkEdit4.Properties.Caption = "Min";
            this.checkEdit4.Size = new System.Drawing.Size(43, 20);
            this.checkEdit4.TabIndex = 58;
            // 
            // lbl_harmcnt
            // 
            this.lbl_harmcnt.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_harmcnt.Appearance.Options.UseFont = true;
            this.lbl_harmcnt.Enabled = false;
            this.lbl_harmcnt.Location = new System.Drawing.Point(172, 44);
            this.lbl_harmcnt.Name = "lbl_harmcnt";
            this.lbl_harmcnt.Size = new System.Drawing.Size(27, 13);
            this.lbl_harmcnt.TabIndex = 57;
            this.lbl_harmcnt.Text = "1-25h";
            // 
            // trackBarControl1
            // 
            this.trackBarControl1.EditValue = 1;
            this.trackBarControl1.Enabled = false;
            this.trackBarControl1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trackBarControl1.Location = new System.Drawing.Point(108, 36);
            this.trackBarControl1.Name = "trackBarControl1";
            this.trackBarControl1.Properties.LargeChange = 1;
            this.trackBarControl1.Properties.Maximum = 3;
            this.trackBarControl1.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarControl1.Size = new System.Drawing.Size(58, 45);
            this.trackBarControl1.TabIndex = 56;
            this.trackBarControl1.Value = 1;
            this.trackBarControl1.EditValueChanged += new System.EventHandler(this.trackBarControl1_EditValueChanged);
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(4, 66);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkEdit3.Properties.Appearance.Options.UseFont = true;
            this.checkEdit3.Properties.Caption = "Modbus Master";
            this.checkEdit3.Size = new System.Drawing.Size(176, 20);
            this.checkEdit3.TabIndex = 55;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(4, 41);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkEdit2.Properties.Appearance.Options.UseFont = true;
            this.checkEdit2.Properties.Caption = "Harmonics";
            this.checkEdit2.Size = new System.Drawing.Size(98, 20);
            this.checkEdit2.TabIndex = 54;
            this.checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
            // 
            // checkEdit1
            // 
            this.checkEdit1.EditValue = true;
            this.checkEdit1.Location = new System.Drawing.Point(4, 16);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkEdit1.Properties.Appearance.Options.UseFont = true;
            this.checkEdit1.Properties.Caption = "Main Data";
            this.checkEdit1.Size = new System.Drawing.Size(98, 20);
            this.checkEdit1.TabIndex = 53;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(93, 13);
            this.label7.TabIndex = 52;
            this.label7.Text = "Data to Download";
            // 
            // lbActTypes
            // 
            this.lbActTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbActTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbActTypes.FormattingEnabled = true;
            this.lbActTypes.Location = new System.Drawing.Point(0, 0);
            this.lbActTypes.Name = "lbActTypes";
            this.lbActTypes.Size = new System.Drawing.Size(103, 209);
            this.lbActTypes.TabIndex = 50;
            this.lbActTypes.SelectedIndexChanged += new System.EventHandler(this.lbActTypes_SelectedIndexChanged);
            // 
            // AscTab
            // 
            this.AscTab.Controls.Add(this.autoScanPanel1);
            this.AscTab.Name = "AscTab";
            this.AscTab.Size = new System.Drawing.Size(567, 209);
            this.AscTab.Text = "GPRS AutoScan";
            // 
            // autoScanPanel1
            // 
            this.autoScanPanel1.Location = new System.Drawing.Point(6, 6);
            this.autoScanPanel1.Name = "autoScanPanel1";
            this.autoScanPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.autoScanPanel1.Size = new System.Drawing.Size(289, 140);
            this.autoScanPanel1.TabIndex = 0;
            // 
            // TB_DownMethodTab_ArcPatching
            // 
            this.TB_DownMethodTab_ArcPatching.Controls.Add(this.LB_arctypepatch);
            this.TB_DownMethodTab_ArcPatching.Name = "TB_DownMethodTab_ArcPatching";
            this.TB_DownMethodTab_ArcPatching.Size = new System.Drawing.Size(567, 209);
            this.TB_DownMethodTab_ArcPatching.Text = "Archive Patching";
            // 
            // LB_arctypepatch
            // 
            this.LB_arctypepatch.Dock = System.Windows.Forms.DockStyle.Left;
            this.LB_arctypepatch.FormattingEnabled = true;
            this.LB_arctypepatch.Location = new System.Drawing.Point(0, 0);
            this.LB_arctypepatch.Name = "LB_arctypepatch";
            this.LB_arctypepatch.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LB_arctypepatch.Size = new System.Drawing.Size(103, 209);
            this.LB_arctypepatch.TabIndex = 50;
            // 
            // RESTtab
            // 
            this.RESTtab.Controls.Add(this.labelControl2);
            this.RESTtab.Controls.Add(this.labelControl1);
            this.RESTtab.Controls.Add(this.teConfIdentifyObject);
            this.RESTtab.Controls.Add(this.teConfIdentifyMeasName);
            this.RESTtab.Controls.Add(this.list1);
            this.RESTtab.Name = "RESTtab";
            this.RESTtab.Size = new System.Drawing.Size(567, 209);
            this.RESTtab.Text = "REST";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 54);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(63, 13);
            this.labelControl2.TabIndex = 72;
            this.labelControl2.Text = "Record name";
            this.labelControl2.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(32, 13);
            this.labelControl1.TabIndex = 71;
            this.labelControl1.Text = "Object";
            // 
            // teConfIdentifyObject
            // 
            this.teConfIdentifyObject.EditValue = "DEFAULT";
            this.teConfIdentifyObject.Location = new System.Drawing.Point(7, 28);
            this.teConfIdentifyObject.Name = "teConfIdentifyObject";
            this.teConfIdentifyObject.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.teConfIdentifyObject.Properties.Appearance.Options.UseFont = true;
            this.teConfIdentifyObject.Size = new System.Drawing.Size(102, 20);
            this.teConfIdentifyObject.TabIndex = 69;
            // 
            // teConfIdentifyMeasName
            // 
            this.teConfIdentifyMeasName.EditValue = "DEFAULT";
            this.teConfIdentifyMeasName.Location = new System.Drawing.Point(7, 70);
            this.teConfIdentifyMeasName.Name = "teConfIdentifyMeasName";
            this.teConfIdentifyMeasName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.teConfIdentifyMeasName.Properties.Appearance.Options.UseFont = true;
            this.teConfIdentifyMeasName.Size = new System.Drawing.Size(102, 20);
            this.teConfIdentifyMeasName.TabIndex = 70;
            this.teConfIdentifyMeasName.Visible = false;
            // 
            // list1
            // 
            this.list1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.list1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colQuant,
            this.colAvg,
            this.colMinMax});
            this.list1.Location = new System.Drawing.Point(383, 6);
            this.list1.Name = "list1";
            this.list1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.list1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.list1.Size = new System.Drawing.Size(936, 405);
            this.list1.TabIndex = 68;
            this.list1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.list1_FocusedNodeChanged);
            this.list1.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.list1_CellValueChanging);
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
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Appearance.Options.UseTextOptions = true;
            this.btnOK.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnOK.Location = new System.Drawing.Point(9, 197);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 34);
            this.btnOK.TabIndex = 64;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            // 
            // OperPShowBtn
            // 
            this.OperPShowBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OperPShowBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.OperPShowBtn.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.OperPShowBtn.Location = new System.Drawing.Point(9, 3);
            this.OperPShowBtn.Name = "OperPShowBtn";
            this.OperPShowBtn.Size = new System.Drawing.Size(71, 49);
            this.OperPShowBtn.TabIndex = 61;
            this.OperPShowBtn.Text = "Show table of operations";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.SaveMethodTab);
            this.splitContainer2.Panel2.Controls.Add(this.BTN_SvAsNew);
            this.splitContainer2.Panel2.Controls.Add(this.SendBtn);
            this.splitContainer2.Panel2MinSize = 80;
            this.splitContainer2.Size = new System.Drawing.Size(656, 110);
            this.splitContainer2.SplitterDistance = 570;
            this.splitContainer2.TabIndex = 0;
            // 
            // SaveMethodTab
            // 
            this.SaveMethodTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SaveMethodTab.Location = new System.Drawing.Point(0, 0);
            this.SaveMethodTab.Name = "SaveMethodTab";
            this.SaveMethodTab.SelectedTabPage = this.toDBPage;
            this.SaveMethodTab.Size = new System.Drawing.Size(570, 110);
            this.SaveMethodTab.TabIndex = 59;
            this.SaveMethodTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.toDBPage});
            // 
            // toDBPage
            // 
            this.toDBPage.Controls.Add(this.toDBPanel1);
            this.toDBPage.Name = "toDBPage";
            this.toDBPage.Size = new System.Drawing.Size(568, 85);
            this.toDBPage.Text = "Store To:";
            // 
            // toDBPanel1
            // 
            this.toDBPanel1.Location = new System.Drawing.Point(6, 6);
            this.toDBPanel1.Name = "toDBPanel1";
            this.toDBPanel1.Size = new System.Drawing.Size(537, 78);
            this.toDBPanel1.TabIndex = 0;
            // 
            // BTN_SvAsNew
            // 
            this.BTN_SvAsNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_SvAsNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.BTN_SvAsNew.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.BTN_SvAsNew.Location = new System.Drawing.Point(8, 66);
            this.BTN_SvAsNew.Name = "BTN_SvAsNew";
            this.BTN_SvAsNew.Size = new System.Drawing.Size(71, 38);
            this.BTN_SvAsNew.TabIndex = 63;
            this.BTN_SvAsNew.Text = "Save as New";
            this.BTN_SvAsNew.Visible = false;
            // 
            // SendBtn
            // 
            this.SendBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SendBtn.Appearance.Options.UseTextOptions = true;
            this.SendBtn.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SendBtn.Enabled = false;
            this.SendBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.SendBtn.Location = new System.Drawing.Point(8, 26);
            this.SendBtn.Name = "SendBtn";
            this.SendBtn.Size = new System.Drawing.Size(71, 34);
            this.SendBtn.TabIndex = 62;
            this.SendBtn.Text = "Set";
            // 
            // ArcLoopPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ArcLoopPanel";
            this.Size = new System.Drawing.Size(656, 348);
            this.Load += new System.EventHandler(this.ArcLoopPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rIC1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GC_time)).EndInit();
            this.GC_time.ResumeLayout(false);
            this.GC_time.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DownMethodTab)).EndInit();
            this.DownMethodTab.ResumeLayout(false);
            this.DownArcTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Timeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_SizeLimit)).EndInit();
            this.FromTimeTab.ResumeLayout(false);
            this.FromRecTab.ResumeLayout(false);
            this.AllDataTab.ResumeLayout(false);
            this.ActDataTab.ResumeLayout(false);
            this.pnl_actfiltr.ResumeLayout(false);
            this.pnl_actfiltr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.AscTab.ResumeLayout(false);
            this.TB_DownMethodTab_ArcPatching.ResumeLayout(false);
            this.RESTtab.ResumeLayout(false);
            this.RESTtab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyObject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teConfIdentifyMeasName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.list1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SaveMethodTab)).EndInit();
            this.SaveMethodTab.ResumeLayout(false);
            this.toDBPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rIC1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevExpress.XtraTab.XtraTabPage toDBPage;
        public ToDBPanel toDBPanel1;
        public DevExpress.XtraEditors.SimpleButton BTN_SvAsNew;
        public DevExpress.XtraEditors.SimpleButton SendBtn;
        public RepeatTimePanel repeatTimePanel;
        public DevExpress.XtraTab.XtraTabControl DownMethodTab;
        public DevExpress.XtraTab.XtraTabPage DownArcTab;
        public FromLastInDBPanel fromLastInDBPanel1;
        private System.Windows.Forms.Label WaitLbl;
        public System.Windows.Forms.ListBox LB_atype;
        public DevExpress.XtraTab.XtraTabPage FromTimeTab;
        private FromTimePanel fromTimePanel1;
        public DevExpress.XtraTab.XtraTabPage FromRecTab;
        private FromRecPanel fromRecPanel1;
        public DevExpress.XtraTab.XtraTabPage AllDataTab;
        private AllDataPanel allDataPanel1;
        public DevExpress.XtraTab.XtraTabPage ActDataTab;
        public DevExpress.XtraTab.XtraTabPage AscTab;
        private AutoScanPanel autoScanPanel1;
        public DevExpress.XtraEditors.SimpleButton OperPShowBtn;
        public DevExpress.XtraTab.XtraTabPage TB_DownMethodTab_ArcPatching;
        public System.Windows.Forms.ListBox LB_arctypepatch;
        public System.Windows.Forms.Label label1;
        public DevExpress.XtraTab.XtraTabControl SaveMethodTab;
        public System.Windows.Forms.ListBox lbActTypes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nUD_Timeout;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nUD_SizeLimit;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel pnl_actfiltr;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.TrackBarControl trackBarControl1;
        private DevExpress.XtraEditors.LabelControl lbl_harmcnt;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraTreeList.TreeList list1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colQuant;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAvg;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinMax;
        public DevExpress.XtraTab.XtraTabPage RESTtab;
        public DevExpress.XtraEditors.TextEdit teConfIdentifyObject;
        public DevExpress.XtraEditors.TextEdit teConfIdentifyMeasName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private PNL_TimeSchedule pnL_TimeSchedule1;
        private DevExpress.XtraEditors.GroupControl GC_time;
        private DevExpress.XtraEditors.CheckEdit checkEdit6;
        public DevExpress.XtraEditors.SimpleButton btnOK;
    }
}
