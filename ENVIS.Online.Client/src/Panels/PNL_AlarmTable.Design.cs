/*
 * Builds the alarm table's controls: a toolstrip docked at the bottom, a DevExpress grid with
 * seven read-only columns, and a 5000 ms timer that is not started here. The toolstrip always
 * shows Create New, while Edit, Remove and their separators start hidden. Each grid column finds
 * its value on the bound row objects through its FieldName. The click, key, row-style, focus and
 * tick events are wired to handlers in the other part of this class.
 */
namespace Client.Panels
{
    partial class PNL_AlarmTable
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
                // timer1 was created inside components, so disposing the container also disposes
                // the polling timer.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNL_AlarmTable));
            this.TS_OperMenu = new System.Windows.Forms.ToolStrip();
            this.TS_BTN_CreateNew = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.TS_BTN_Edit = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep2 = new System.Windows.Forms.ToolStripSeparator();
            this.TS_BTN_Remove = new System.Windows.Forms.ToolStripButton();
            this.TS_Sep3 = new System.Windows.Forms.ToolStripSeparator();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.dName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dOperator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dTrigValTresh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dPeriod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dEmailGroups = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.TS_OperMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // TS_OperMenu
            // 
            this.TS_OperMenu.BackColor = System.Drawing.SystemColors.Control;
            this.TS_OperMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TS_OperMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TS_OperMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TS_BTN_CreateNew,
            this.TS_Sep1,
            this.TS_BTN_Edit,
            this.TS_Sep2,
            this.TS_BTN_Remove,
            this.TS_Sep3});
            this.TS_OperMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TS_OperMenu.Location = new System.Drawing.Point(0, 276);
            this.TS_OperMenu.Name = "TS_OperMenu";
            this.TS_OperMenu.Padding = new System.Windows.Forms.Padding(0);
            this.TS_OperMenu.Size = new System.Drawing.Size(627, 25);
            this.TS_OperMenu.TabIndex = 21;
            // 
            // TS_BTN_CreateNew
            // 
            this.TS_BTN_CreateNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_CreateNew.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_CreateNew.Image")));
            this.TS_BTN_CreateNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_CreateNew.Name = "TS_BTN_CreateNew";
            this.TS_BTN_CreateNew.Size = new System.Drawing.Size(72, 22);
            this.TS_BTN_CreateNew.Text = "Create New";
            this.TS_BTN_CreateNew.Click += new System.EventHandler(this.TS_BTN_CreateNew_Click);
            // 
            // TS_Sep1
            // 
            this.TS_Sep1.Name = "TS_Sep1";
            this.TS_Sep1.Size = new System.Drawing.Size(6, 25);
            // 
            // TS_BTN_Edit
            // 
            this.TS_BTN_Edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_Edit.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_Edit.Image")));
            this.TS_BTN_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_Edit.Name = "TS_BTN_Edit";
            this.TS_BTN_Edit.Size = new System.Drawing.Size(31, 22);
            this.TS_BTN_Edit.Text = "Edit";
            this.TS_BTN_Edit.Visible = false;
            this.TS_BTN_Edit.Click += new System.EventHandler(this.TS_BTN_Edit_Click);
            // 
            // TS_Sep2
            // 
            this.TS_Sep2.Name = "TS_Sep2";
            this.TS_Sep2.Size = new System.Drawing.Size(6, 25);
            this.TS_Sep2.Visible = false;
            // 
            // TS_BTN_Remove
            // 
            this.TS_BTN_Remove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TS_BTN_Remove.Image = ((System.Drawing.Image)(resources.GetObject("TS_BTN_Remove.Image")));
            this.TS_BTN_Remove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TS_BTN_Remove.Name = "TS_BTN_Remove";
            this.TS_BTN_Remove.Size = new System.Drawing.Size(54, 22);
            this.TS_BTN_Remove.Text = "Remove";
            this.TS_BTN_Remove.Visible = false;
            this.TS_BTN_Remove.Click += new System.EventHandler(this.TS_BTN_Remove_Click);
            // 
            // TS_Sep3
            // 
            this.TS_Sep3.Name = "TS_Sep3";
            this.TS_Sep3.Size = new System.Drawing.Size(6, 25);
            this.TS_Sep3.Visible = false;
            // 
            // gridControl1
            // 
            this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl1.Location = new System.Drawing.Point(272, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2});
            this.gridControl1.Size = new System.Drawing.Size(355, 276);
            this.gridControl1.TabIndex = 22;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.gridControl1_ProcessGridKey);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.Olive;
            this.gridView1.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.dName,
            this.dQuantity,
            this.dValue,
            this.dOperator,
            this.dTrigValTresh,
            this.dPeriod,
            this.dEmailGroups});
            this.gridView1.CustomizationFormBounds = new System.Drawing.Rectangle(254, -919, 216, 178);
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // dName
            // 
            this.dName.Caption = "Name";
            this.dName.FieldName = "dName";
            this.dName.Name = "dName";
            this.dName.OptionsColumn.AllowEdit = false;
            this.dName.OptionsColumn.AllowFocus = false;
            this.dName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dName.OptionsColumn.AllowMove = false;
            this.dName.OptionsColumn.ReadOnly = true;
            this.dName.Visible = true;
            this.dName.VisibleIndex = 0;
            // 
            // dQuantity
            // 
            this.dQuantity.Caption = "Quantity";
            this.dQuantity.DisplayFormat.FormatString = "d";
            this.dQuantity.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dQuantity.FieldName = "dQuantity";
            this.dQuantity.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.dQuantity.Name = "dQuantity";
            this.dQuantity.OptionsColumn.AllowEdit = false;
            this.dQuantity.OptionsColumn.AllowFocus = false;
            this.dQuantity.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dQuantity.OptionsColumn.AllowIncrementalSearch = false;
            this.dQuantity.OptionsColumn.AllowMove = false;
            this.dQuantity.OptionsColumn.ReadOnly = true;
            this.dQuantity.OptionsColumn.ShowInCustomizationForm = false;
            this.dQuantity.OptionsColumn.TabStop = false;
            this.dQuantity.Visible = true;
            this.dQuantity.VisibleIndex = 1;
            // 
            // dValue
            // 
            this.dValue.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.dValue.AppearanceCell.Options.UseFont = true;
            this.dValue.Caption = "Actual Value";
            this.dValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dValue.FieldName = "dValue";
            this.dValue.Name = "dValue";
            this.dValue.OptionsColumn.AllowEdit = false;
            this.dValue.OptionsColumn.AllowFocus = false;
            this.dValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dValue.OptionsColumn.AllowIncrementalSearch = false;
            this.dValue.OptionsColumn.AllowMove = false;
            this.dValue.OptionsColumn.ReadOnly = true;
            this.dValue.OptionsColumn.ShowInCustomizationForm = false;
            this.dValue.OptionsColumn.TabStop = false;
            this.dValue.Visible = true;
            this.dValue.VisibleIndex = 2;
            // 
            // dOperator
            // 
            this.dOperator.Caption = "Operator";
            this.dOperator.FieldName = "dOperator";
            this.dOperator.Name = "dOperator";
            this.dOperator.OptionsColumn.AllowEdit = false;
            this.dOperator.OptionsColumn.AllowFocus = false;
            this.dOperator.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dOperator.OptionsColumn.AllowIncrementalSearch = false;
            this.dOperator.OptionsColumn.AllowMove = false;
            this.dOperator.OptionsColumn.ReadOnly = true;
            this.dOperator.OptionsColumn.ShowInCustomizationForm = false;
            this.dOperator.OptionsColumn.TabStop = false;
            this.dOperator.Visible = true;
            this.dOperator.VisibleIndex = 3;
            // 
            // dTrigValTresh
            // 
            this.dTrigValTresh.Caption = "Trig. Value (Treshold)";
            this.dTrigValTresh.FieldName = "dTrigValTresh";
            this.dTrigValTresh.Name = "dTrigValTresh";
            this.dTrigValTresh.OptionsColumn.AllowEdit = false;
            this.dTrigValTresh.OptionsColumn.AllowFocus = false;
            this.dTrigValTresh.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dTrigValTresh.OptionsColumn.AllowIncrementalSearch = false;
            this.dTrigValTresh.OptionsColumn.AllowMove = false;
            this.dTrigValTresh.OptionsColumn.ReadOnly = true;
            this.dTrigValTresh.OptionsColumn.ShowInCustomizationForm = false;
            this.dTrigValTresh.OptionsColumn.TabStop = false;
            this.dTrigValTresh.Visible = true;
            this.dTrigValTresh.VisibleIndex = 4;
            // 
            // dPeriod
            // 
            this.dPeriod.Caption = "Period";
            this.dPeriod.FieldName = "dPeriod";
            this.dPeriod.Name = "dPeriod";
            this.dPeriod.OptionsColumn.AllowEdit = false;
            this.dPeriod.OptionsColumn.AllowFocus = false;
            this.dPeriod.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dPeriod.OptionsColumn.AllowIncrementalSearch = false;
            this.dPeriod.OptionsColumn.AllowMove = false;
            this.dPeriod.OptionsColumn.ReadOnly = true;
            this.dPeriod.OptionsColumn.ShowInCustomizationForm = false;
            this.dPeriod.OptionsColumn.TabStop = false;
            this.dPeriod.Visible = true;
            this.dPeriod.VisibleIndex = 5;
            // 
            // dEmailGroups
            // 
            this.dEmailGroups.Caption = "Email Groups";
            this.dEmailGroups.FieldName = "dEmailGroups";
            this.dEmailGroups.Name = "dEmailGroups";
            this.dEmailGroups.OptionsColumn.AllowEdit = false;
            this.dEmailGroups.OptionsColumn.AllowFocus = false;
            this.dEmailGroups.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.dEmailGroups.OptionsColumn.AllowMove = false;
            this.dEmailGroups.OptionsColumn.ReadOnly = true;
            this.dEmailGroups.Visible = true;
            this.dEmailGroups.VisibleIndex = 6;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AllowFocused = false;
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PNL_AlarmTable
            // 
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.TS_OperMenu);
            this.Name = "PNL_AlarmTable";
            this.Size = new System.Drawing.Size(627, 301);
            this.TS_OperMenu.ResumeLayout(false);
            this.TS_OperMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The buttons are public so outside code can reach them. Their captions are replaced at
        /// run time by Translate.
        /// </summary>
        public System.Windows.Forms.ToolStripButton TS_BTN_CreateNew;
        private System.Windows.Forms.ToolStrip TS_OperMenu;
        private System.Windows.Forms.ToolStripSeparator TS_Sep1;
        public System.Windows.Forms.ToolStripButton TS_BTN_Edit;
        private System.Windows.Forms.ToolStripSeparator TS_Sep2;
        public System.Windows.Forms.ToolStripButton TS_BTN_Remove;
        private System.Windows.Forms.ToolStripSeparator TS_Sep3;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn dQuantity;
        private DevExpress.XtraGrid.Columns.GridColumn dValue;
        private DevExpress.XtraGrid.Columns.GridColumn dOperator;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn dTrigValTresh;
        private DevExpress.XtraGrid.Columns.GridColumn dPeriod;
        private DevExpress.XtraGrid.Columns.GridColumn dEmailGroups;
        /// <summary>
        /// Ticks every 5000 ms once enabled. In this class only the two config-panel button
        /// handlers enable it.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraGrid.Columns.GridColumn dName;
    }
}
