namespace DashBoard3
{
    partial class DeviceTreeList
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceTreeList));
            this.tlDevices = new DevExpress.XtraTreeList.TreeList();
            this.cNote = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cDT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cOB = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cRN = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cSN = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cIP = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cFW = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cUser = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cProgress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rProgress = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tlDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // tlDevices
            // 
            this.tlDevices.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(122)))), ((int)(((byte)(245)))), ((int)(((byte)(143)))));
            this.tlDevices.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tlDevices.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(122)))), ((int)(((byte)(245)))), ((int)(((byte)(143)))));
            this.tlDevices.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tlDevices.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(122)))), ((int)(((byte)(245)))), ((int)(((byte)(143)))));
            this.tlDevices.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tlDevices.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.cNote,
            this.cStatus,
            this.cDT,
            this.cOB,
            this.cRN,
            this.cSN,
            this.cIP,
            this.cFW,
            this.cUser,
            this.cProgress});
            this.tlDevices.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlDevices.Location = new System.Drawing.Point(0, 0);
            this.tlDevices.Name = "tlDevices";
            this.tlDevices.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlDevices.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.DoubleClick;
            this.tlDevices.OptionsBehavior.PopulateServiceColumns = true;
            this.tlDevices.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.tlDevices.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.tlDevices.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlDevices.OptionsSelection.MultiSelect = true;
            this.tlDevices.OptionsSelection.UseIndicatorForSelection = true;
            this.tlDevices.OptionsView.ShowHorzLines = false;
            this.tlDevices.OptionsView.ShowVertLines = false;
            this.tlDevices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rProgress});
            this.tlDevices.Size = new System.Drawing.Size(576, 204);
            this.tlDevices.TabIndex = 2;
            // 
            // cNote
            // 
            this.cNote.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cNote.AppearanceCell.Options.UseBackColor = true;
            this.cNote.Caption = "Node";
            this.cNote.FieldName = "cNote";
            this.cNote.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
            this.cNote.Name = "cNote";
            this.cNote.OptionsColumn.AllowMove = false;
            this.cNote.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.cNote.Visible = true;
            this.cNote.VisibleIndex = 0;
            // 
            // cStatus
            // 
            this.cStatus.Caption = "Status";
            this.cStatus.FieldName = "cStatus";
            this.cStatus.Name = "cStatus";
            this.cStatus.OptionsColumn.AllowEdit = false;
            this.cStatus.OptionsColumn.AllowFocus = false;
            this.cStatus.OptionsColumn.ReadOnly = true;
            this.cStatus.Visible = true;
            this.cStatus.VisibleIndex = 1;
            // 
            // cDT
            // 
            this.cDT.Caption = "Device Type";
            this.cDT.FieldName = "cDT";
            this.cDT.Name = "cDT";
            this.cDT.OptionsColumn.AllowEdit = false;
            this.cDT.OptionsColumn.AllowFocus = false;
            this.cDT.OptionsColumn.ReadOnly = true;
            this.cDT.Visible = true;
            this.cDT.VisibleIndex = 2;
            // 
            // cOB
            // 
            this.cOB.Caption = "Object";
            this.cOB.FieldName = "cOB";
            this.cOB.Name = "cOB";
            this.cOB.OptionsColumn.AllowEdit = false;
            this.cOB.OptionsColumn.AllowFocus = false;
            this.cOB.OptionsColumn.ReadOnly = true;
            this.cOB.Visible = true;
            this.cOB.VisibleIndex = 3;
            // 
            // cRN
            // 
            this.cRN.Caption = "Record Name";
            this.cRN.FieldName = "cRN";
            this.cRN.Name = "cRN";
            this.cRN.OptionsColumn.AllowEdit = false;
            this.cRN.OptionsColumn.AllowFocus = false;
            this.cRN.OptionsColumn.ReadOnly = true;
            this.cRN.Visible = true;
            this.cRN.VisibleIndex = 4;
            // 
            // cSN
            // 
            this.cSN.Caption = "Serial Number";
            this.cSN.FieldName = "cSN";
            this.cSN.Name = "cSN";
            this.cSN.OptionsColumn.AllowEdit = false;
            this.cSN.OptionsColumn.AllowFocus = false;
            this.cSN.OptionsColumn.ReadOnly = true;
            this.cSN.Visible = true;
            this.cSN.VisibleIndex = 5;
            // 
            // cIP
            // 
            this.cIP.Caption = "IP";
            this.cIP.FieldName = "cIP";
            this.cIP.Name = "cIP";
            this.cIP.OptionsColumn.AllowEdit = false;
            this.cIP.OptionsColumn.AllowFocus = false;
            this.cIP.OptionsColumn.ReadOnly = true;
            this.cIP.Visible = true;
            this.cIP.VisibleIndex = 6;
            // 
            // cFW
            // 
            this.cFW.Caption = "FW";
            this.cFW.FieldName = "cFW";
            this.cFW.Name = "cFW";
            this.cFW.OptionsColumn.AllowEdit = false;
            this.cFW.OptionsColumn.AllowFocus = false;
            this.cFW.OptionsColumn.ReadOnly = true;
            this.cFW.Visible = true;
            this.cFW.VisibleIndex = 7;
            // 
            // cUser
            // 
            this.cUser.Caption = "User";
            this.cUser.FieldName = "cUser";
            this.cUser.Name = "cUser";
            this.cUser.OptionsColumn.AllowEdit = false;
            this.cUser.OptionsColumn.AllowFocus = false;
            this.cUser.OptionsColumn.ReadOnly = true;
            this.cUser.Visible = true;
            this.cUser.VisibleIndex = 8;
            // 
            // cProgress
            // 
            this.cProgress.Caption = "Progress";
            this.cProgress.ColumnEdit = this.rProgress;
            this.cProgress.FieldName = "cProgress";
            this.cProgress.Name = "cProgress";
            this.cProgress.OptionsColumn.AllowEdit = false;
            this.cProgress.OptionsColumn.AllowFocus = false;
            this.cProgress.OptionsColumn.ReadOnly = true;
            this.cProgress.Visible = true;
            this.cProgress.VisibleIndex = 9;
            // 
            // rProgress
            // 
            this.rProgress.AllowFocused = false;
            this.rProgress.Name = "rProgress";
            this.rProgress.PercentView = false;
            this.rProgress.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.rProgress.ShowTitle = true;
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
            // DeviceTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlDevices);
            this.Name = "DeviceTreeList";
            this.Size = new System.Drawing.Size(576, 204);
            ((System.ComponentModel.ISupportInitialize)(this.tlDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rProgress)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public DevExpress.XtraTreeList.TreeList tlDevices;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cNote;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cStatus;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cDT;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cOB;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cRN;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cSN;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cIP;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cProgress;
        public DevExpress.XtraEditors.Repository.RepositoryItemProgressBar rProgress;
        private System.Windows.Forms.ImageList imageList1;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cFW;
        public DevExpress.XtraTreeList.Columns.TreeListColumn cUser;
    }
}
