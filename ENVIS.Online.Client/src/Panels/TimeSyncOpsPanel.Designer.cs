namespace Client.Panels
{
    partial class TimeSyncOpsPanel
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
            this.DGV_devices = new System.Windows.Forms.DataGridView();
            this.Check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DevLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SyncInterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.UD_Interval = new System.Windows.Forms.NumericUpDown();
            this.BTN_Save = new System.Windows.Forms.Button();
            this.PB_bar = new System.Windows.Forms.ProgressBar();
            this.BTN_ChkAll = new System.Windows.Forms.Button();
            this.BTN_ChkSel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_devices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Interval)).BeginInit();
            this.SuspendLayout();
            // 
            // DGV_devices
            // 
            this.DGV_devices.AllowUserToAddRows = false;
            this.DGV_devices.AllowUserToDeleteRows = false;
            this.DGV_devices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_devices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Check,
            this.ID,
            this.DevType,
            this.DevAddress,
            this.DevLocation,
            this.SyncInterval});
            this.DGV_devices.Dock = System.Windows.Forms.DockStyle.Top;
            this.DGV_devices.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.DGV_devices.Location = new System.Drawing.Point(0, 0);
            this.DGV_devices.Name = "DGV_devices";
            this.DGV_devices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_devices.Size = new System.Drawing.Size(557, 198);
            this.DGV_devices.TabIndex = 0;
            this.DGV_devices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_devices_CellContentClick);
            this.DGV_devices.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DGV_devices_CellMouseUp);
            this.DGV_devices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DGV_devices_MouseUp);
            // 
            // Check
            // 
            this.Check.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Check.HeaderText = "";
            this.Check.Name = "Check";
            this.Check.TrueValue = "";
            this.Check.Width = 25;
            // 
            // ID
            // 
            this.ID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Width = 43;
            // 
            // DevType
            // 
            this.DevType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DevType.HeaderText = "Dev. Type";
            this.DevType.Name = "DevType";
            this.DevType.ReadOnly = true;
            this.DevType.Width = 82;
            // 
            // DevAddress
            // 
            this.DevAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DevAddress.HeaderText = "Dev. Address";
            this.DevAddress.Name = "DevAddress";
            this.DevAddress.ReadOnly = true;
            this.DevAddress.Width = 96;
            // 
            // DevLocation
            // 
            this.DevLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.DevLocation.HeaderText = "Dev. Location";
            this.DevLocation.Name = "DevLocation";
            this.DevLocation.ReadOnly = true;
            this.DevLocation.Width = 99;
            // 
            // SyncInterval
            // 
            this.SyncInterval.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SyncInterval.HeaderText = "Sync. Interval";
            this.SyncInterval.Name = "SyncInterval";
            this.SyncInterval.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Synchronization Interval (hours):";
            // 
            // UD_Interval
            // 
            this.UD_Interval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UD_Interval.Location = new System.Drawing.Point(183, 207);
            this.UD_Interval.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.UD_Interval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Interval.Name = "UD_Interval";
            this.UD_Interval.Size = new System.Drawing.Size(42, 20);
            this.UD_Interval.TabIndex = 2;
            this.UD_Interval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UD_Interval.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // BTN_Save
            // 
            this.BTN_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Save.Location = new System.Drawing.Point(489, 215);
            this.BTN_Save.Name = "BTN_Save";
            this.BTN_Save.Size = new System.Drawing.Size(65, 29);
            this.BTN_Save.TabIndex = 3;
            this.BTN_Save.Text = "Save";
            this.BTN_Save.UseVisualStyleBackColor = true;
            // 
            // PB_bar
            // 
            this.PB_bar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_bar.Location = new System.Drawing.Point(157, 102);
            this.PB_bar.Name = "PB_bar";
            this.PB_bar.Size = new System.Drawing.Size(226, 23);
            this.PB_bar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.PB_bar.TabIndex = 4;
            // 
            // BTN_ChkAll
            // 
            this.BTN_ChkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTN_ChkAll.Location = new System.Drawing.Point(3, 231);
            this.BTN_ChkAll.Name = "BTN_ChkAll";
            this.BTN_ChkAll.Size = new System.Drawing.Size(75, 23);
            this.BTN_ChkAll.TabIndex = 5;
            this.BTN_ChkAll.Text = "Check All";
            this.BTN_ChkAll.UseVisualStyleBackColor = true;
            this.BTN_ChkAll.Click += new System.EventHandler(this.BTN_ChkAll_Click);
            // 
            // BTN_ChkSel
            // 
            this.BTN_ChkSel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTN_ChkSel.Location = new System.Drawing.Point(84, 231);
            this.BTN_ChkSel.Name = "BTN_ChkSel";
            this.BTN_ChkSel.Size = new System.Drawing.Size(107, 23);
            this.BTN_ChkSel.TabIndex = 6;
            this.BTN_ChkSel.Text = "Check Selected";
            this.BTN_ChkSel.UseVisualStyleBackColor = true;
            this.BTN_ChkSel.Click += new System.EventHandler(this.BTN_ChkSel_Click);
            // 
            // TimeSyncOpsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.BTN_ChkSel);
            this.Controls.Add(this.BTN_ChkAll);
            this.Controls.Add(this.PB_bar);
            this.Controls.Add(this.BTN_Save);
            this.Controls.Add(this.UD_Interval);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DGV_devices);
            this.Name = "TimeSyncOpsPanel";
            this.Size = new System.Drawing.Size(557, 257);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_devices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UD_Interval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button BTN_Save;
        public System.Windows.Forms.DataGridView DGV_devices;
        public System.Windows.Forms.NumericUpDown UD_Interval;
        public System.Windows.Forms.ProgressBar PB_bar;
        private System.Windows.Forms.Button BTN_ChkAll;
        private System.Windows.Forms.Button BTN_ChkSel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Check;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevType;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn SyncInterval;
    }
}
