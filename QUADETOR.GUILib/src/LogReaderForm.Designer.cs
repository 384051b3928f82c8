namespace QUADETOR.GUILib
{
    partial class LogReaderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogReaderForm));
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.colTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCnt = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colThread = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colTime,
            this.colCnt,
            this.colLevel,
            this.colThread,
            this.colLocation,
            this.colDescription});
            this.treeList1.Location = new System.Drawing.Point(12, 12);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList1.OptionsSelection.MultiSelect = true;
            this.treeList1.OptionsView.AutoWidth = false;
            this.treeList1.OptionsView.EnableAppearanceEvenRow = true;
            this.treeList1.OptionsView.EnableAppearanceOddRow = true;
            this.treeList1.Size = new System.Drawing.Size(829, 609);
            this.treeList1.TabIndex = 0;
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            // 
            // colTime
            // 
            this.colTime.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.colTime.AppearanceCell.Options.UseBackColor = true;
            this.colTime.Caption = "Time";
            this.colTime.FieldName = "Time";
            this.colTime.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
            this.colTime.Format.FormatString = "dd.MM.yy HH:mm:ss";
            this.colTime.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colTime.Name = "colTime";
            this.colTime.OptionsColumn.AllowEdit = false;
            this.colTime.OptionsColumn.AllowFocus = false;
            this.colTime.OptionsColumn.AllowMove = false;
            this.colTime.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colTime.OptionsColumn.FixedWidth = true;
            this.colTime.OptionsColumn.ReadOnly = true;
            this.colTime.OptionsColumn.ShowInCustomizationForm = false;
            this.colTime.Visible = true;
            this.colTime.VisibleIndex = 0;
            this.colTime.Width = 150;
            // 
            // colCnt
            // 
            this.colCnt.Caption = "Cnt";
            this.colCnt.FieldName = "Cnt";
            this.colCnt.Name = "colCnt";
            this.colCnt.OptionsColumn.AllowEdit = false;
            this.colCnt.OptionsColumn.AllowFocus = false;
            this.colCnt.OptionsColumn.AllowMove = false;
            this.colCnt.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colCnt.OptionsColumn.FixedWidth = true;
            this.colCnt.OptionsColumn.ReadOnly = true;
            this.colCnt.OptionsColumn.ShowInCustomizationForm = false;
            this.colCnt.Visible = true;
            this.colCnt.VisibleIndex = 1;
            this.colCnt.Width = 31;
            // 
            // colLevel
            // 
            this.colLevel.Caption = "Level";
            this.colLevel.FieldName = "Level";
            this.colLevel.Name = "colLevel";
            this.colLevel.OptionsColumn.AllowEdit = false;
            this.colLevel.OptionsColumn.AllowFocus = false;
            this.colLevel.OptionsColumn.AllowMove = false;
            this.colLevel.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colLevel.OptionsColumn.FixedWidth = true;
            this.colLevel.OptionsColumn.ReadOnly = true;
            this.colLevel.OptionsColumn.ShowInCustomizationForm = false;
            this.colLevel.Visible = true;
            this.colLevel.VisibleIndex = 2;
            this.colLevel.Width = 44;
            // 
            // colThread
            // 
            this.colThread.Caption = "Thread";
            this.colThread.FieldName = "Thread";
            this.colThread.Name = "colThread";
            this.colThread.OptionsColumn.AllowEdit = false;
            this.colThread.OptionsColumn.AllowFocus = false;
            this.colThread.OptionsColumn.AllowMove = false;
            this.colThread.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colThread.OptionsColumn.FixedWidth = true;
            this.colThread.OptionsColumn.ReadOnly = true;
            this.colThread.OptionsColumn.ShowInCustomizationForm = false;
            this.colThread.Visible = true;
            this.colThread.VisibleIndex = 3;
            this.colThread.Width = 43;
            // 
            // colLocation
            // 
            this.colLocation.Caption = "Location";
            this.colLocation.FieldName = "Location";
            this.colLocation.Name = "colLocation";
            this.colLocation.OptionsColumn.AllowEdit = false;
            this.colLocation.OptionsColumn.AllowFocus = false;
            this.colLocation.OptionsColumn.AllowMove = false;
            this.colLocation.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colLocation.OptionsColumn.ReadOnly = true;
            this.colLocation.OptionsColumn.ShowInCustomizationForm = false;
            this.colLocation.Visible = true;
            this.colLocation.VisibleIndex = 4;
            this.colLocation.Width = 198;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowFocus = false;
            this.colDescription.OptionsColumn.AllowMove = false;
            this.colDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.OptionsColumn.ShowInCustomizationForm = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 5;
            this.colDescription.Width = 635;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Location = new System.Drawing.Point(766, 627);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "Open File";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Location = new System.Drawing.Point(685, 627);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 2;
            this.simpleButton2.Text = "Open Folder";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton3.Location = new System.Drawing.Point(592, 627);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(87, 23);
            this.simpleButton3.TabIndex = 3;
            this.simpleButton3.Text = "Open in Editor";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton4
            // 
            this.simpleButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButton4.Location = new System.Drawing.Point(12, 627);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(87, 23);
            this.simpleButton4.TabIndex = 4;
            this.simpleButton4.Text = "Refresh";
            this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // simpleButtonClear
            // 
            this.simpleButtonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonClear.Location = new System.Drawing.Point(511, 627);
            this.simpleButtonClear.Name = "simpleButtonClear";
            this.simpleButtonClear.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonClear.TabIndex = 5;
            this.simpleButtonClear.Text = "Clear LOG";
            this.simpleButtonClear.Click += new System.EventHandler(this.simpleButtonClear_Click);
            // 
            // LogReaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 662);
            this.Controls.Add(this.simpleButtonClear);
            this.Controls.Add(this.simpleButton4);
            this.Controls.Add(this.simpleButton3);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.treeList1);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("LogReaderForm.IconOptions.Icon")));
            this.KeyPreview = true;
            this.Name = "LogReaderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log Reader";
            this.Activated += new System.EventHandler(this.LogReaderForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LogReaderForm_FormClosed);
            this.SizeChanged += new System.EventHandler(this.LogReaderForm_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogReaderForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTime;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCnt;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClear;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colThread;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLevel;
    }
}
