namespace DashBoard3
{
    partial class StatusControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusControl));
            this.tlStatus = new DevExpress.XtraTreeList.TreeList();
            this.cAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cStop = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cDeviceType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.bStop = new DevExpress.XtraEditors.SimpleButton();
            this.cProgress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tlStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlStatus
            // 
            this.tlStatus.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.cAction,
            this.cType,
            this.cState,
            this.cStart,
            this.cStop,
            this.cDeviceType,
            this.cDescription,
            this.cProgress});
            this.tlStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlStatus.Location = new System.Drawing.Point(0, 49);
            this.tlStatus.Name = "tlStatus";
            this.tlStatus.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlStatus.OptionsBehavior.PopulateServiceColumns = true;
            this.tlStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlStatus.OptionsSelection.KeepSelectedOnClick = false;
            this.tlStatus.OptionsSelection.UseIndicatorForSelection = true;
            this.tlStatus.OptionsView.ShowHorzLines = false;
            this.tlStatus.OptionsView.ShowVertLines = false;
            this.tlStatus.Size = new System.Drawing.Size(469, 261);
            this.tlStatus.TabIndex = 0;
            this.tlStatus.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlStatus_FocusedNodeChanged);
            this.tlStatus.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tlStatus_CustomDrawNodeCell);
            // 
            // cAction
            // 
            this.cAction.Caption = "Action";
            this.cAction.FieldName = "cAction";
            this.cAction.MaxWidth = 200;
            this.cAction.Name = "cAction";
            this.cAction.OptionsColumn.AllowEdit = false;
            this.cAction.OptionsColumn.ReadOnly = true;
            this.cAction.Visible = true;
            this.cAction.VisibleIndex = 0;
            this.cAction.Width = 184;
            // 
            // cType
            // 
            this.cType.Caption = "Type";
            this.cType.FieldName = "cType";
            this.cType.MaxWidth = 100;
            this.cType.Name = "cType";
            this.cType.OptionsColumn.AllowEdit = false;
            this.cType.OptionsColumn.ReadOnly = true;
            this.cType.Visible = true;
            this.cType.VisibleIndex = 1;
            this.cType.Width = 59;
            // 
            // cState
            // 
            this.cState.Caption = "State";
            this.cState.FieldName = "cState";
            this.cState.MaxWidth = 150;
            this.cState.Name = "cState";
            this.cState.OptionsColumn.AllowEdit = false;
            this.cState.OptionsColumn.ReadOnly = true;
            this.cState.Visible = true;
            this.cState.VisibleIndex = 2;
            this.cState.Width = 52;
            // 
            // cStart
            // 
            this.cStart.Caption = "Start Time";
            this.cStart.FieldName = "cStart";
            this.cStart.MaxWidth = 120;
            this.cStart.Name = "cStart";
            this.cStart.OptionsColumn.AllowEdit = false;
            this.cStart.OptionsColumn.ReadOnly = true;
            this.cStart.Visible = true;
            this.cStart.VisibleIndex = 3;
            this.cStart.Width = 52;
            // 
            // cStop
            // 
            this.cStop.Caption = "Last Time";
            this.cStop.FieldName = "cStop";
            this.cStop.MaxWidth = 120;
            this.cStop.Name = "cStop";
            this.cStop.OptionsColumn.AllowEdit = false;
            this.cStop.OptionsColumn.ReadOnly = true;
            this.cStop.Visible = true;
            this.cStop.VisibleIndex = 4;
            this.cStop.Width = 52;
            // 
            // cDeviceType
            // 
            this.cDeviceType.Caption = "Device Type";
            this.cDeviceType.FieldName = "cDeviceType";
            this.cDeviceType.MaxWidth = 150;
            this.cDeviceType.Name = "cDeviceType";
            this.cDeviceType.OptionsColumn.AllowEdit = false;
            this.cDeviceType.OptionsColumn.ReadOnly = true;
            this.cDeviceType.Visible = true;
            this.cDeviceType.VisibleIndex = 5;
            this.cDeviceType.Width = 60;
            // 
            // cDescription
            // 
            this.cDescription.Caption = "Description";
            this.cDescription.FieldName = "cDescription";
            this.cDescription.Name = "cDescription";
            this.cDescription.OptionsColumn.AllowEdit = false;
            this.cDescription.OptionsColumn.ReadOnly = true;
            this.cDescription.Visible = true;
            this.cDescription.VisibleIndex = 6;
            this.cDescription.Width = 452;
            // 
            // imageList1
            // 
            // The five icons (a serialized ImageListStreamer, which Mono can neither write nor read from a resource) are blank placeholders.
            for (int i = 0; i < 5; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OK.png");
            this.imageList1.Images.SetKeyName(1, "ERR.png");
            this.imageList1.Images.SetKeyName(2, "Stop.png");
            this.imageList1.Images.SetKeyName(3, "Info.png");
            this.imageList1.Images.SetKeyName(4, "Work.png");
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.bStop);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(469, 49);
            this.panelControl1.TabIndex = 1;
            // 
            // bStop
            // 
            this.bStop.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bStop.Appearance.Options.UseFont = true;
            this.bStop.Enabled = false;
            this.bStop.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.bStop.Location = new System.Drawing.Point(5, 8);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(70, 32);
            this.bStop.TabIndex = 13;
            this.bStop.Text = "Stop";
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // cProgress
            // 
            this.cProgress.Caption = "Progress";
            this.cProgress.FieldName = "cProgress";
            this.cProgress.Name = "cProgress";
            this.cProgress.OptionsColumn.AllowEdit = false;
            this.cProgress.OptionsColumn.ReadOnly = true;
            this.cProgress.Visible = true;
            this.cProgress.VisibleIndex = 7;
            this.cProgress.Width = 482;
            // 
            // StatusControl
            // 
            this.Controls.Add(this.tlStatus);
            this.Controls.Add(this.panelControl1);
            this.Name = "StatusControl";
            this.Size = new System.Drawing.Size(469, 310);
            ((System.ComponentModel.ISupportInitialize)(this.tlStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public DevExpress.XtraTreeList.TreeList tlStatus;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cAction;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cStart;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cStop;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cDescription;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cType;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cState;
        private System.Windows.Forms.ImageList imageList1;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cDeviceType;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton bStop;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cProgress;
    }
}
