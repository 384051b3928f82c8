using System.Windows.Forms;
using System.Drawing;

namespace Client.Panels
{
    partial class OperationsPanel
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationsPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.OperationsTable = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArcType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DwnMeth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DBnm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SQLnm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RepTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NextTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Stats = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SucDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NmOfAt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TB_OperTab = new DevExpress.XtraTab.XtraTabControl();
            this.TB_OperTab_ArcOps = new DevExpress.XtraTab.XtraTabPage();
            this.TB_OperTab_Other = new DevExpress.XtraTab.XtraTabPage();
            this.TL_OtherOp = new DevExpress.XtraTreeList.TreeList();
            this.TL_OtherOp_OtherOperID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TL_OtherOp_OperType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TL_OtherOp_RepeatTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TL_OtherOp_Description = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TL_OtherOp_Status = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TS_OperMenu = new System.Windows.Forms.ToolStrip();
            this.TS_BTN_AddLoop = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.TS_BTN_RemoveLoop = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.TS_BTN_EditLoop = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep3 = new System.Windows.Forms.ToolStripSeparator();
            this.TS_BTN_Alarms = new System.Windows.Forms.ToolStripButton();
            this.AddLoopBtn = new System.Windows.Forms.Button();
            this.RemoveLoopBtn = new System.Windows.Forms.Button();
            this.BTN_alarms = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OperationsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TB_OperTab)).BeginInit();
            this.TB_OperTab.SuspendLayout();
            this.TB_OperTab_Other.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TL_OtherOp)).BeginInit();
            this.TS_OperMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.OperationsTable);
            this.splitContainer1.Panel1.Controls.Add(this.TB_OperTab);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TS_OperMenu);
            this.splitContainer1.Panel2.Controls.Add(this.AddLoopBtn);
            this.splitContainer1.Panel2.Controls.Add(this.RemoveLoopBtn);
            this.splitContainer1.Panel2.Controls.Add(this.BTN_alarms);
            this.splitContainer1.Panel2MinSize = 30;
            this.splitContainer1.Size = new System.Drawing.Size(769, 439);
            this.splitContainer1.SplitterDistance = 405;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 6;
            // 
            // OperationsTable
            // 
            this.OperationsTable.AllowUserToAddRows = false;
            this.OperationsTable.AllowUserToDeleteRows = false;
            this.OperationsTable.AllowUserToOrderColumns = true;
            this.OperationsTable.AllowUserToResizeRows = false;
            this.OperationsTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.OperationsTable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.OperationsTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.OperationsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.OperationsTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.ArcType,
            this.DwnMeth,
            this.DBnm,
            this.SQLnm,
            this.RepTime,
            this.NextTime,
            this.Stats,
            this.SucDown,
            this.NmOfAt,
            this.FileName,
            this.LastResult});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.OperationsTable.DefaultCellStyle = dataGridViewCellStyle2;
            this.OperationsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OperationsTable.Location = new System.Drawing.Point(0, 0);
            this.OperationsTable.Name = "OperationsTable";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.OperationsTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.OperationsTable.RowHeadersVisible = false;
            this.OperationsTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.OperationsTable.Size = new System.Drawing.Size(769, 405);
            this.OperationsTable.TabIndex = 3;
            this.OperationsTable.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.OperationsTable_ColumnDisplayIndexChanged);
            this.OperationsTable.SelectionChanged += new System.EventHandler(this.OperationsTable_SelectionChanged_1);
            // 
            // ID
            // 
            this.ID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ID.FillWeight = 50F;
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ID.Width = 43;
            // 
            // ArcType
            // 
            this.ArcType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ArcType.HeaderText = "Archive type";
            this.ArcType.Name = "ArcType";
            this.ArcType.ReadOnly = true;
            // 
            // DwnMeth
            // 
            this.DwnMeth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DwnMeth.HeaderText = "Download Method";
            this.DwnMeth.Name = "DwnMeth";
            this.DwnMeth.ReadOnly = true;
            this.DwnMeth.Visible = false;
            // 
            // DBnm
            // 
            this.DBnm.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DBnm.FillWeight = 71F;
            this.DBnm.HeaderText = "Database name";
            this.DBnm.Name = "DBnm";
            this.DBnm.ReadOnly = true;
            // 
            // SQLnm
            // 
            this.SQLnm.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SQLnm.FillWeight = 80F;
            this.SQLnm.HeaderText = "SQL name";
            this.SQLnm.Name = "SQLnm";
            this.SQLnm.ReadOnly = true;
            // 
            // RepTime
            // 
            this.RepTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RepTime.FillWeight = 90F;
            this.RepTime.HeaderText = "Repeat time";
            this.RepTime.Name = "RepTime";
            // 
            // NextTime
            // 
            this.NextTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NextTime.FillWeight = 80F;
            this.NextTime.HeaderText = "Next Attempt";
            this.NextTime.Name = "NextTime";
            this.NextTime.ReadOnly = true;
            this.NextTime.Visible = false;
            // 
            // Stats
            // 
            this.Stats.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Stats.HeaderText = "Status";
            this.Stats.Name = "Stats";
            this.Stats.ReadOnly = true;
            // 
            // SucDown
            // 
            this.SucDown.HeaderText = "Successful Downloads";
            this.SucDown.Name = "SucDown";
            this.SucDown.ReadOnly = true;
            this.SucDown.Visible = false;
            // 
            // NmOfAt
            // 
            this.NmOfAt.HeaderText = "Number Of Attempts";
            this.NmOfAt.Name = "NmOfAt";
            this.NmOfAt.ReadOnly = true;
            this.NmOfAt.Visible = false;
            // 
            // FileName
            // 
            this.FileName.HeaderText = "File Name";
            this.FileName.Name = "FileName";
            this.FileName.Visible = false;
            // 
            // LastResult
            // 
            this.LastResult.HeaderText = "Last Result";
            this.LastResult.Name = "LastResult";
            // 
            // TB_OperTab
            // 
            this.TB_OperTab.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.TB_OperTab.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.TB_OperTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_OperTab.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.WhenNeeded;
            this.TB_OperTab.Location = new System.Drawing.Point(0, 0);
            this.TB_OperTab.Name = "TB_OperTab";
            this.TB_OperTab.SelectedTabPage = this.TB_OperTab_ArcOps;
            this.TB_OperTab.Size = new System.Drawing.Size(769, 405);
            this.TB_OperTab.TabIndex = 4;
            this.TB_OperTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TB_OperTab_ArcOps,
            this.TB_OperTab_Other});
            this.TB_OperTab.Visible = false;
            this.TB_OperTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TB_OperTab_SelectedPageChanged);
            // 
            // TB_OperTab_ArcOps
            // 
            this.TB_OperTab_ArcOps.Name = "TB_OperTab_ArcOps";
            this.TB_OperTab_ArcOps.Size = new System.Drawing.Size(767, 380);
            this.TB_OperTab_ArcOps.Text = "Archives Downloading";
            // 
            // TB_OperTab_Other
            // 
            this.TB_OperTab_Other.Controls.Add(this.TL_OtherOp);
            this.TB_OperTab_Other.Name = "TB_OperTab_Other";
            this.TB_OperTab_Other.Size = new System.Drawing.Size(767, 380);
            this.TB_OperTab_Other.Text = "Other Operations";
            // 
            // TL_OtherOp
            // 
            this.TL_OtherOp.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.TL_OtherOp_OtherOperID,
            this.TL_OtherOp_OperType,
            this.TL_OtherOp_RepeatTime,
            this.TL_OtherOp_Description,
            this.TL_OtherOp_Status});
            this.TL_OtherOp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TL_OtherOp.Location = new System.Drawing.Point(0, 0);
            this.TL_OtherOp.Name = "TL_OtherOp";
            this.TL_OtherOp.OptionsMenu.EnableColumnMenu = false;
            this.TL_OtherOp.OptionsMenu.EnableFooterMenu = false;
            this.TL_OtherOp.Size = new System.Drawing.Size(767, 380);
            this.TL_OtherOp.TabIndex = 5;
            // 
            // TL_OtherOp_OtherOperID
            // 
            this.TL_OtherOp_OtherOperID.Caption = "OtherOperID";
            this.TL_OtherOp_OtherOperID.FieldName = "OtherOperID";
            this.TL_OtherOp_OtherOperID.Name = "TL_OtherOp_OtherOperID";
            this.TL_OtherOp_OtherOperID.OptionsColumn.AllowEdit = false;
            this.TL_OtherOp_OtherOperID.OptionsColumn.AllowFocus = false;
            this.TL_OtherOp_OtherOperID.OptionsColumn.AllowMove = false;
            this.TL_OtherOp_OtherOperID.OptionsColumn.ReadOnly = true;
            // 
            // TL_OtherOp_OperType
            // 
            this.TL_OtherOp_OperType.Caption = "Operation Type";
            this.TL_OtherOp_OperType.FieldName = "Operation Type";
            this.TL_OtherOp_OperType.MinWidth = 38;
            this.TL_OtherOp_OperType.Name = "TL_OtherOp_OperType";
            this.TL_OtherOp_OperType.OptionsColumn.AllowEdit = false;
            this.TL_OtherOp_OperType.OptionsColumn.AllowFocus = false;
            this.TL_OtherOp_OperType.OptionsColumn.AllowMove = false;
            this.TL_OtherOp_OperType.OptionsColumn.ReadOnly = true;
            this.TL_OtherOp_OperType.Visible = true;
            this.TL_OtherOp_OperType.VisibleIndex = 0;
            // 
            // TL_OtherOp_RepeatTime
            // 
            this.TL_OtherOp_RepeatTime.Caption = "Repeat Time";
            this.TL_OtherOp_RepeatTime.FieldName = "Repeat Time";
            this.TL_OtherOp_RepeatTime.Name = "TL_OtherOp_RepeatTime";
            this.TL_OtherOp_RepeatTime.OptionsColumn.AllowEdit = false;
            this.TL_OtherOp_RepeatTime.OptionsColumn.AllowFocus = false;
            this.TL_OtherOp_RepeatTime.OptionsColumn.AllowMove = false;
            this.TL_OtherOp_RepeatTime.OptionsColumn.ReadOnly = true;
            this.TL_OtherOp_RepeatTime.Visible = true;
            this.TL_OtherOp_RepeatTime.VisibleIndex = 1;
            // 
            // TL_OtherOp_Description
            // 
            this.TL_OtherOp_Description.Caption = "Description";
            this.TL_OtherOp_Description.FieldName = "Description";
            this.TL_OtherOp_Description.Name = "TL_OtherOp_Description";
            this.TL_OtherOp_Description.OptionsColumn.AllowEdit = false;
            this.TL_OtherOp_Description.OptionsColumn.AllowFocus = false;
            this.TL_OtherOp_Description.OptionsColumn.AllowMove = false;
            this.TL_OtherOp_Description.OptionsColumn.ReadOnly = true;
            this.TL_OtherOp_Description.Visible = true;
            this.TL_OtherOp_Description.VisibleIndex = 2;
            // 
            // TL_OtherOp_Status
            // 
            this.TL_OtherOp_Status.Caption = "Status";
            this.TL_OtherOp_Status.FieldName = "Status";
            this.TL_OtherOp_Status.Name = "TL_OtherOp_Status";
            this.TL_OtherOp_Status.OptionsColumn.AllowEdit = false;
            this.TL_OtherOp_Status.OptionsColumn.AllowFocus = false;
            this.TL_OtherOp_Status.OptionsColumn.AllowMove = false;
            this.TL_OtherOp_Status.OptionsColumn.ReadOnly = true;
            this.TL_OtherOp_Status.Visible = true;
            this.TL_OtherOp_Status.VisibleIndex = 3;
            // 
            // TS_OperMenu
            // 
            this.TS_OperMenu.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.TS_OperMenu.BackColor = System.Drawing.Color.Transparent;
            this.TS_OperMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.TS_OperMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TS_OperMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TS_BTN_AddLoop,
            this.TS_Sep1,
            this.TS_BTN_RemoveLoop,
            this.TS_Sep2,
            this.TS_BTN_EditLoop,
            this.TS_Sep3,
            this.TS_BTN_Alarms});
            this.TS_OperMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TS_OperMenu.Location = new System.Drawing.Point(0, 3);
            this.TS_OperMenu.Name = "TS_OperMenu";
            this.TS_OperMenu.Padding = new System.Windows.Forms.Padding(0);
            this.TS_OperMenu.Size = new System.Drawing.Size(462, 25);
            this.TS_OperMenu.TabIndex = 20;
            // 
            // TS_BTN_AddLoop
            // 
            this.TS_BTN_AddLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_AddLoop.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_AddLoop.Image")));
            this.TS_BTN_AddLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_AddLoop.Name = "TS_BTN_AddLoop";
            this.TS_BTN_AddLoop.Size = new System.Drawing.Size(89, 22);
            this.TS_BTN_AddLoop.Text = "Add Operation";
            // 
            // TS_Sep1
            // 
            this.TS_Sep1.Name = "TS_Sep1";
            this.TS_Sep1.Size = new System.Drawing.Size(6, 25);
            // 
            // TS_BTN_RemoveLoop
            // 
            this.TS_BTN_RemoveLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_RemoveLoop.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_RemoveLoop.Image")));
            this.TS_BTN_RemoveLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_RemoveLoop.Name = "TS_BTN_RemoveLoop";
            this.TS_BTN_RemoveLoop.Size = new System.Drawing.Size(110, 22);
            this.TS_BTN_RemoveLoop.Text = "Remove Operation";
            // 
            // TS_Sep2
            // 
            this.TS_Sep2.Name = "TS_Sep2";
            this.TS_Sep2.Size = new System.Drawing.Size(6, 25);
            // 
            // TS_BTN_EditLoop
            // 
            this.TS_BTN_EditLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_EditLoop.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_EditLoop.Image")));
            this.TS_BTN_EditLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_EditLoop.Name = "TS_BTN_EditLoop";
            this.TS_BTN_EditLoop.Size = new System.Drawing.Size(87, 22);
            this.TS_BTN_EditLoop.Text = "Edit Operation";
            // 
            // TS_Sep3
            // 
            this.TS_Sep3.Name = "TS_Sep3";
            this.TS_Sep3.Size = new System.Drawing.Size(6, 25);
            // 
            // TS_BTN_Alarms
            // 
            this.TS_BTN_Alarms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_Alarms.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_Alarms.Image")));
            this.TS_BTN_Alarms.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_Alarms.Name = "TS_BTN_Alarms";
            this.TS_BTN_Alarms.Size = new System.Drawing.Size(125, 22);
            this.TS_BTN_Alarms.Text = "Alarms Configuration";
            // 
            // AddLoopBtn
            // 
            this.AddLoopBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.AddLoopBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.AddLoopBtn.Location = new System.Drawing.Point(264, 6);
            this.AddLoopBtn.Name = "AddLoopBtn";
            this.AddLoopBtn.Size = new System.Drawing.Size(93, 28);
            this.AddLoopBtn.TabIndex = 17;
            this.AddLoopBtn.Text = "New Operation";
            this.AddLoopBtn.UseVisualStyleBackColor = true;
            // 
            // RemoveLoopBtn
            // 
            this.RemoveLoopBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.RemoveLoopBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.RemoveLoopBtn.Location = new System.Drawing.Point(365, 6);
            this.RemoveLoopBtn.Name = "RemoveLoopBtn";
            this.RemoveLoopBtn.Size = new System.Drawing.Size(110, 28);
            this.RemoveLoopBtn.TabIndex = 18;
            this.RemoveLoopBtn.Text = "Remove operation";
            this.RemoveLoopBtn.UseVisualStyleBackColor = true;
            // 
            // BTN_alarms
            // 
            this.BTN_alarms.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BTN_alarms.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BTN_alarms.Location = new System.Drawing.Point(481, 6);
            this.BTN_alarms.Name = "BTN_alarms";
            this.BTN_alarms.Size = new System.Drawing.Size(47, 28);
            this.BTN_alarms.TabIndex = 19;
            this.BTN_alarms.Text = "Alarms";
            this.BTN_alarms.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // OperationsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OperationsPanel";
            this.Size = new System.Drawing.Size(769, 439);
            this.Load += new System.EventHandler(this.OperationsPanel_Load);
            this.SizeChanged += new System.EventHandler(this.OperationsPanel_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OperationsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TB_OperTab)).EndInit();
            this.TB_OperTab.ResumeLayout(false);
            this.TB_OperTab_Other.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TL_OtherOp)).EndInit();
            this.TS_OperMenu.ResumeLayout(false);
            this.TS_OperMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer splitContainer1;
        public System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.DataGridView OperationsTable;
        private DevExpress.XtraTab.XtraTabControl TB_OperTab;
        private DevExpress.XtraTab.XtraTabPage TB_OperTab_ArcOps;
        private DevExpress.XtraTab.XtraTabPage TB_OperTab_Other;
        private ToolStrip TS_OperMenu;
        public ToolStripButton TS_BTN_AddLoop;
        private ToolStripSeparator TS_Sep1;
        public ToolStripButton TS_BTN_RemoveLoop;
        private ToolStripSeparator TS_Sep2;
        public ToolStripButton TS_BTN_EditLoop;
        private ToolStripSeparator TS_Sep3;
        public ToolStripButton TS_BTN_Alarms;
        public Button BTN_alarms;
        public Button AddLoopBtn;
        public Button RemoveLoopBtn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TL_OtherOp_OperType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TL_OtherOp_RepeatTime;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TL_OtherOp_Description;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TL_OtherOp_Status;
        public DevExpress.XtraTreeList.TreeList TL_OtherOp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TL_OtherOp_OtherOperID;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn ArcType;
        private DataGridViewTextBoxColumn DwnMeth;
        private DataGridViewTextBoxColumn DBnm;
        private DataGridViewTextBoxColumn SQLnm;
        private DataGridViewTextBoxColumn RepTime;
        private DataGridViewTextBoxColumn NextTime;
        private DataGridViewTextBoxColumn Stats;
        private DataGridViewTextBoxColumn SucDown;
        private DataGridViewTextBoxColumn NmOfAt;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn LastResult;
    }
}
