namespace Client.Panels
{
    partial class DeviceTablePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        public System.Windows.Forms.DataGridView DeviceTable;
        public DevExpress.XtraEditors.CheckedListBoxControl CLB_GroupBy;
        public System.Windows.Forms.ComboBox CB_GroupBy;
        public DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        
        private System.Windows.Forms.Label LBL_DevicesInfoLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevType;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceLoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConnTO;
        private System.Windows.Forms.DataGridViewTextBoxColumn RWTO;
        private System.Windows.Forms.DataGridViewTextBoxColumn mName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Object;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lic;
        private System.Windows.Forms.DataGridViewTextBoxColumn ErrCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn SucDown;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotDown;
        private System.Windows.Forms.DataGridViewTextBoxColumn DownRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn OpStat;
        private System.Windows.Forms.DataGridViewTextBoxColumn PacketSize;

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
            this.DeviceTable = new System.Windows.Forms.DataGridView();
            this.DeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConnTO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RWTO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Object = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lic = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SucDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DownRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpStat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PacketSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.CB_GroupBy = new System.Windows.Forms.ComboBox();
            this.CLB_GroupBy = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.LBL_DevicesInfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerLeft.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CLB_GroupBy)).BeginInit();
            this.SuspendLayout();
            // 
            // DeviceTable
            // 
            this.DeviceTable.AllowUserToAddRows = false;
            this.DeviceTable.AllowUserToDeleteRows = false;
            this.DeviceTable.AllowUserToOrderColumns = true;
            this.DeviceTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DeviceTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DeviceTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceID,
            this.DevType,
            this.DeviceAddr,
            this.DeviceLoc,
            this.Speed,
            this.ConnTO,
            this.RWTO,
            this.mName,
            this.Object,
            this.Lic,
            this.ErrCode,
            this.SucDown,
            this.TotDown,
            this.DownRate,
            this.DevNo,
            this.OpStat,
            this.PacketSize});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DeviceTable.DefaultCellStyle = dataGridViewCellStyle2;
            this.DeviceTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeviceTable.Location = new System.Drawing.Point(21, 0);
            this.DeviceTable.Name = "DeviceTable";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DeviceTable.RowHeadersVisible = false;
            this.DeviceTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DeviceTable.Size = new System.Drawing.Size(815, 139);
            this.DeviceTable.TabIndex = 9;
            this.DeviceTable.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DeviceTable_CellMouseUp);
            this.DeviceTable.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DeviceTable_MouseUp);
            // 
            // DeviceID
            // 
            this.DeviceID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeviceID.FillWeight = 60F;
            this.DeviceID.HeaderText = "ID";
            this.DeviceID.MinimumWidth = 20;
            this.DeviceID.Name = "DeviceID";
            this.DeviceID.ReadOnly = true;
            this.DeviceID.Width = 30;
            // 
            // DevType
            // 
            this.DevType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DevType.HeaderText = "Device Type";
            this.DevType.Name = "DevType";
            this.DevType.ReadOnly = true;
            this.DevType.Width = 93;
            // 
            // DeviceAddr
            // 
            this.DeviceAddr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeviceAddr.FillWeight = 85F;
            this.DeviceAddr.HeaderText = "Device Address";
            this.DeviceAddr.Name = "DeviceAddr";
            this.DeviceAddr.ReadOnly = true;
            this.DeviceAddr.Width = 90;
            // 
            // DeviceLoc
            // 
            this.DeviceLoc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DeviceLoc.HeaderText = "Device Location";
            this.DeviceLoc.Name = "DeviceLoc";
            this.DeviceLoc.ReadOnly = true;
            this.DeviceLoc.Width = 110;
            // 
            // Speed
            // 
            this.Speed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Speed.HeaderText = "Port Speed";
            this.Speed.Name = "Speed";
            this.Speed.ReadOnly = true;
            // 
            // ConnTO
            // 
            this.ConnTO.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ConnTO.HeaderText = "Connnection Time Out";
            this.ConnTO.Name = "ConnTO";
            this.ConnTO.ReadOnly = true;
            // 
            // RWTO
            // 
            this.RWTO.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RWTO.HeaderText = "R/W Time Out";
            this.RWTO.Name = "RWTO";
            this.RWTO.ReadOnly = true;
            // 
            // mName
            // 
            this.mName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mName.HeaderText = "Measure Name";
            this.mName.Name = "mName";
            this.mName.ReadOnly = true;
            // 
            // Object
            // 
            this.Object.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Object.HeaderText = "Object";
            this.Object.Name = "Object";
            this.Object.ReadOnly = true;
            // 
            // Lic
            // 
            this.Lic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Lic.FillWeight = 50F;
            this.Lic.HeaderText = "License";
            this.Lic.Name = "Lic";
            this.Lic.ReadOnly = true;
            this.Lic.Width = 65;
            // 
            // ErrCode
            // 
            this.ErrCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ErrCode.HeaderText = "Status";
            this.ErrCode.Name = "ErrCode";
            this.ErrCode.ReadOnly = true;
            // 
            // SucDown
            // 
            this.SucDown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SucDown.HeaderText = "Succ. Downloads";
            this.SucDown.Name = "SucDown";
            this.SucDown.ReadOnly = true;
            this.SucDown.ToolTipText = "Successful Downloads";
            // 
            // TotDown
            // 
            this.TotDown.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TotDown.HeaderText = "Tot. Down.";
            this.TotDown.Name = "TotDown";
            this.TotDown.ReadOnly = true;
            this.TotDown.ToolTipText = "Total Downloads";
            // 
            // DownRate
            // 
            this.DownRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DownRate.HeaderText = "Succ. Rate";
            this.DownRate.Name = "DownRate";
            this.DownRate.ReadOnly = true;
            this.DownRate.ToolTipText = "Download Success Rate";
            // 
            // DevNo
            // 
            this.DevNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DevNo.HeaderText = "Dev. No";
            this.DevNo.Name = "DevNo";
            this.DevNo.ReadOnly = true;
            this.DevNo.ToolTipText = "Device Number";
            // 
            // OpStat
            // 
            this.OpStat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OpStat.HeaderText = "Oper. Status";
            this.OpStat.Name = "OpStat";
            this.OpStat.ToolTipText = "Status of Operations";
            // 
            // PacketSize
            // 
            this.PacketSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PacketSize.HeaderText = "Packet Size";
            this.PacketSize.Name = "PacketSize";
            this.PacketSize.ReadOnly = true;
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerLeft});
            this.dockManager1.DockingOptions.CloseActiveTabOnly = false;
            this.dockManager1.DockingOptions.FloatOnDblClick = false;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.DockingOptions.ShowMaximizeButton = false;
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // hideContainerLeft
            // 
            this.hideContainerLeft.BackColor = System.Drawing.SystemColors.Control;
            this.hideContainerLeft.Controls.Add(this.dockPanel1);
            this.hideContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.hideContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.hideContainerLeft.Name = "hideContainerLeft";
            this.hideContainerLeft.Size = new System.Drawing.Size(21, 139);
            // 
            // dockPanel1
            // 
            this.dockPanel1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.dockPanel1.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
            this.dockPanel1.Appearance.BorderColor = System.Drawing.SystemColors.Control;
            this.dockPanel1.Appearance.ForeColor = System.Drawing.SystemColors.Control;
            this.dockPanel1.Appearance.Options.UseBackColor = true;
            this.dockPanel1.Appearance.Options.UseBorderColor = true;
            this.dockPanel1.Appearance.Options.UseForeColor = true;
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.ID = new System.Guid("990770ab-54ff-476e-b090-455de0e41332");
            this.dockPanel1.Location = new System.Drawing.Point(21, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.AllowDockBottom = false;
            this.dockPanel1.Options.AllowDockFill = false;
            this.dockPanel1.Options.AllowDockRight = false;
            this.dockPanel1.Options.AllowDockTop = false;
            this.dockPanel1.Options.AllowFloating = false;
            this.dockPanel1.Options.FloatOnDblClick = false;
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.Options.ShowMaximizeButton = false;
            this.dockPanel1.OriginalSize = new System.Drawing.Size(158, 200);
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Size = new System.Drawing.Size(158, 139);
            this.dockPanel1.TabStop = false;
            this.dockPanel1.Text = "Filter";
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.CB_GroupBy);
            this.dockPanel1_Container.Controls.Add(this.CLB_GroupBy);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 26);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(151, 110);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // CB_GroupBy
            // 
            this.CB_GroupBy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CB_GroupBy.FormattingEnabled = true;
            this.CB_GroupBy.Items.AddRange(new object[] {
            "Show All",
            "Show by Measure Name",
            "Show by Location",
            "Show by Device Type",
            "Show by Object"});
            this.CB_GroupBy.Location = new System.Drawing.Point(0, 89);
            this.CB_GroupBy.Name = "CB_GroupBy";
            this.CB_GroupBy.Size = new System.Drawing.Size(151, 21);
            this.CB_GroupBy.TabIndex = 1;
            this.CB_GroupBy.SelectedIndexChanged += new System.EventHandler(this.CB_GroupBy_SelectedIndexChanged);
            // 
            // CLB_GroupBy
            // 
            this.CLB_GroupBy.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.False;
            this.CLB_GroupBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.CLB_GroupBy.CheckOnClick = true;
            this.CLB_GroupBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CLB_GroupBy.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.CLB_GroupBy.Location = new System.Drawing.Point(0, 0);
            this.CLB_GroupBy.Name = "CLB_GroupBy";
            this.CLB_GroupBy.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.CLB_GroupBy.Size = new System.Drawing.Size(151, 110);
            this.CLB_GroupBy.TabIndex = 3;
            this.CLB_GroupBy.TabStop = false;
            this.CLB_GroupBy.SelectedIndexChanged += new System.EventHandler(this.CLB_GroupBy_SelectedIndexChanged);
            // 
            // LBL_DevicesInfoLabel
            // 
            this.LBL_DevicesInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.LBL_DevicesInfoLabel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.LBL_DevicesInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.LBL_DevicesInfoLabel.ForeColor = System.Drawing.SystemColors.Control;
            this.LBL_DevicesInfoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBL_DevicesInfoLabel.Location = new System.Drawing.Point(26, 27);
            this.LBL_DevicesInfoLabel.Name = "LBL_DevicesInfoLabel";
            this.LBL_DevicesInfoLabel.Size = new System.Drawing.Size(769, 104);
            this.LBL_DevicesInfoLabel.TabIndex = 11;
            this.LBL_DevicesInfoLabel.Text = "All instruments were filtered.";
            this.LBL_DevicesInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_DevicesInfoLabel.Visible = false;
            // 
            // DeviceTablePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.LBL_DevicesInfoLabel);
            this.Controls.Add(this.DeviceTable);
            this.Controls.Add(this.hideContainerLeft);
            this.Name = "DeviceTablePanel";
            this.Size = new System.Drawing.Size(836, 139);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerLeft.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CLB_GroupBy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
