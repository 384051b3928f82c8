using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : XtraUserControl
    {
        /// <summary>
        /// Designer-generated layout; BeginInit/EndInit and Suspend/ResumeLayout pairs must stay
        /// balanced.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject appearance5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject appearance9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject appearance12 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.InstrumentList = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colObjekt = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnAlias = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.contextMenuInstrumentList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStrip1 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStrip2 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStrip3 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStrip4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.showAliasColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteByTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showIdentifyDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showConfigsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.connectDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.acquireDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.actualDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.electricityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.showConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.showWebToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.createVirtualDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editVirtualDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ValuesList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colExist = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInFilter = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDisableCheck = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.MenuValueList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGraphSetIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGraphSelectedRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cBEMAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cBEMASetIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSelectedQuantitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dISDIPTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableOfSelectedValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableOfSelectedValues2019ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableOfSelectedValues2021ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.evaluateEN50160ComplianceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateEnergyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openReportSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openReportWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openConversationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openExportSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFilterSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorReport = new System.Windows.Forms.ToolStripSeparator();
            this.createNewNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewExportSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewFilterSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ProfileCB = new DevExpress.XtraEditors.ComboBoxEdit();
            this.tTT = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InstrumentList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.contextMenuInstrumentList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValuesList)).BeginInit();
            this.MenuValueList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileCB.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.InstrumentList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.ValuesList);
            this.splitContainer1.Panel2.Controls.Add(this.ProfileCB);
            this.splitContainer1.Size = new System.Drawing.Size(306, 782);
            this.splitContainer1.SplitterDistance = 357;
            this.splitContainer1.TabIndex = 10;
            // 
            // InstrumentList
            // 
            this.InstrumentList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.colObjekt,
            this.treeListColumnId,
            this.treeListColumnAlias});
            this.InstrumentList.ContextMenuStrip = this.contextMenuInstrumentList;
            this.InstrumentList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InstrumentList.Location = new System.Drawing.Point(0, 0);
            this.InstrumentList.Name = "InstrumentList";
            this.InstrumentList.OptionsBehavior.AllowExpandOnDblClick = false;
            this.InstrumentList.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseUp;
            this.InstrumentList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.InstrumentList.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.InstrumentList.OptionsDragAndDrop.ExpandNodeOnDrag = false;
            this.InstrumentList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.InstrumentList.OptionsMenu.EnableColumnMenu = false;
            this.InstrumentList.OptionsMenu.EnableFooterMenu = false;
            this.InstrumentList.OptionsMenu.EnableNodeMenu = false;
            this.InstrumentList.OptionsNavigation.MoveOnEdit = false;
            this.InstrumentList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.InstrumentList.OptionsSelection.KeepSelectedOnClick = false;
            this.InstrumentList.OptionsSelection.MultiSelect = true;
            this.InstrumentList.OptionsView.EnableAppearanceEvenRow = true;
            this.InstrumentList.OptionsView.ShowHorzLines = false;
            this.InstrumentList.OptionsView.ShowIndicator = false;
            this.InstrumentList.OptionsView.ShowVertLines = false;
            this.InstrumentList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemMemoEdit1});
            this.InstrumentList.Size = new System.Drawing.Size(306, 357);
            this.InstrumentList.TabIndex = 7;
            this.InstrumentList.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.InstrumentList_CompareNodeValues);
            this.InstrumentList.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.InstrumentList_CustomNodeCellEditForEditing);
            this.InstrumentList.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
            this.InstrumentList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.InstrumentList_BeforeDragNode);
            this.InstrumentList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.ValuesList_AfterExpand);
            this.InstrumentList.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.ValuesList_AfterCollapse);
            this.InstrumentList.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.InstrumentList_AfterDragNode);
            this.InstrumentList.CustomColumnSort += new DevExpress.XtraTreeList.CustomColumnSortEventHandler(this.InstrumentList_CustomColumnSort);
            this.InstrumentList.SelectionChanged += new System.EventHandler(this.InstrumentList_SelectionChanged);
            this.InstrumentList.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.InstrumentList_CalcNodeDragImageIndex);
            this.InstrumentList.HiddenEditor += new System.EventHandler(this.InstrumentList_HiddenEditor);
            this.InstrumentList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.InstrumentList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.InstrumentList_CellValueChanged);
            this.InstrumentList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.InstrumentList_ShowingEditor);
            this.InstrumentList.Load += new System.EventHandler(this.InstrumentList_Load);
            this.InstrumentList.FontChanged += new System.EventHandler(this.InstrumentList_FontChanged);
            this.InstrumentList.Click += new System.EventHandler(this.InstrumentList_Click);
            this.InstrumentList.DragOver += new System.Windows.Forms.DragEventHandler(this.InstrumentList_DragOver);
            this.InstrumentList.Enter += new System.EventHandler(this.InstrumentList_Enter);
            this.InstrumentList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InstrumentList_KeyDown);
            this.InstrumentList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.InstrumentList_MouseDoubleClick);
            this.InstrumentList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            this.InstrumentList.MouseLeave += new System.EventHandler(this.treeList1_MouseLeave);
            this.InstrumentList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseMove);
            this.InstrumentList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.treeList1_PreviewKeyDown);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.ColumnEdit = this.repositoryItemMemoEdit1;
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.treeListColumnName.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            this.treeListColumnName.Width = 91;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // colObjekt
            // 
            this.colObjekt.Caption = " ";
            this.colObjekt.FieldName = "Objekt";
            this.colObjekt.Name = "colObjekt";
            // 
            // treeListColumnId
            // 
            this.treeListColumnId.Caption = " ";
            this.treeListColumnId.FieldName = "Ident";
            this.treeListColumnId.Name = "treeListColumnId";
            // 
            // treeListColumnAlias
            // 
            this.treeListColumnAlias.Caption = "Alias";
            this.treeListColumnAlias.ColumnEdit = this.repositoryItemTextEdit1;
            this.treeListColumnAlias.FieldName = "Alias";
            this.treeListColumnAlias.Name = "treeListColumnAlias";
            this.treeListColumnAlias.Visible = true;
            this.treeListColumnAlias.VisibleIndex = 1;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.MaxLength = 100;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.Click += new System.EventHandler(this.repositoryItemTextEdit1_Click);
            this.repositoryItemTextEdit1.DoubleClick += new System.EventHandler(this.repositoryItemTextEdit1_DoubleClick);
            // 
            // contextMenuInstrumentList
            // 
            this.contextMenuInstrumentList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.selectToolStripMenuItem,
            this.deleteSelectedItemToolStripMenuItem,
            this.deleteByTimeToolStripMenuItem,
            this.showIdentifyDetailsToolStripMenuItem,
            this.showConfigsToolStripMenuItem,
            this.showStatusToolStripMenuItem,
            this.toolStripSeparator5,
            this.toolStripMenuItemExport,
            this.importToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.toolStripSeparator4,
            this.connectDeviceToolStripMenuItem,
            this.createVirtualDeviceToolStripMenuItem,
            this.editVirtualDeviceToolStripMenuItem,
            this.toolStripSeparator10});
            this.contextMenuInstrumentList.Name = "contextMenuStrip1";
            this.contextMenuInstrumentList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuInstrumentList.ShowCheckMargin = true;
            this.contextMenuInstrumentList.ShowImageMargin = false;
            this.contextMenuInstrumentList.Size = new System.Drawing.Size(211, 330);
            this.contextMenuInstrumentList.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuInstrumentList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuInstrumentList.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.refreshToolStripMenuItem.Text = "Refresh List";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStrip1,
            this.viewToolStrip2,
            this.viewToolStrip3,
            this.viewToolStrip4,
            this.toolStripSeparator9,
            this.showAliasColumnToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // viewToolStrip1
            // 
            this.viewToolStrip1.Checked = true;
            this.viewToolStrip1.CheckOnClick = true;
            this.viewToolStrip1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewToolStrip1.Name = "viewToolStrip1";
            this.viewToolStrip1.Size = new System.Drawing.Size(276, 22);
            this.viewToolStrip1.Text = "1st (Object-Instrument-Measurement)";
            this.viewToolStrip1.Click += new System.EventHandler(this.viewToolStrip1_Click);
            // 
            // viewToolStrip2
            // 
            this.viewToolStrip2.CheckOnClick = true;
            this.viewToolStrip2.Name = "viewToolStrip2";
            this.viewToolStrip2.Size = new System.Drawing.Size(276, 22);
            this.viewToolStrip2.Text = "2nd (Object-Time-Measurement)";
            this.viewToolStrip2.Click += new System.EventHandler(this.viewToolStrip1_Click);
            // 
            // viewToolStrip3
            // 
            this.viewToolStrip3.CheckOnClick = true;
            this.viewToolStrip3.Name = "viewToolStrip3";
            this.viewToolStrip3.Size = new System.Drawing.Size(276, 22);
            this.viewToolStrip3.Text = "3rd (Object-Interval-Measurement)";
            this.viewToolStrip3.Click += new System.EventHandler(this.viewToolStrip1_Click);
            // 
            // viewToolStrip4
            // 
            this.viewToolStrip4.CheckOnClick = true;
            this.viewToolStrip4.Name = "viewToolStrip4";
            this.viewToolStrip4.Size = new System.Drawing.Size(276, 22);
            this.viewToolStrip4.Text = "4rd(Object-Measurement)";
            this.viewToolStrip4.Click += new System.EventHandler(this.viewToolStrip1_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(273, 6);
            // 
            // showAliasColumnToolStripMenuItem
            // 
            this.showAliasColumnToolStripMenuItem.Checked = true;
            this.showAliasColumnToolStripMenuItem.CheckOnClick = true;
            this.showAliasColumnToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showAliasColumnToolStripMenuItem.Name = "showAliasColumnToolStripMenuItem";
            this.showAliasColumnToolStripMenuItem.Size = new System.Drawing.Size(276, 22);
            this.showAliasColumnToolStripMenuItem.Text = "Show Alias Column";
            this.showAliasColumnToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showAliasColumnToolStripMenuItem_CheckedChanged);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.selectToolStripMenuItem.Text = "Select";
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // deleteSelectedItemToolStripMenuItem
            // 
            this.deleteSelectedItemToolStripMenuItem.Name = "deleteSelectedItemToolStripMenuItem";
            this.deleteSelectedItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteSelectedItemToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.deleteSelectedItemToolStripMenuItem.Text = "Delete Selected Items";
            this.deleteSelectedItemToolStripMenuItem.Click += new System.EventHandler(this.deleteObjectToolStripMenuItem_Click);
            // 
            // deleteByTimeToolStripMenuItem
            // 
            this.deleteByTimeToolStripMenuItem.Name = "deleteByTimeToolStripMenuItem";
            this.deleteByTimeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.deleteByTimeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.deleteByTimeToolStripMenuItem.Text = "Delete By Time";
            this.deleteByTimeToolStripMenuItem.Click += new System.EventHandler(this.deleteByTimeToolStripMenuItem_Click);
            // 
            // showIdentifyDetailsToolStripMenuItem
            // 
            this.showIdentifyDetailsToolStripMenuItem.CheckOnClick = true;
            this.showIdentifyDetailsToolStripMenuItem.Name = "showIdentifyDetailsToolStripMenuItem";
            this.showIdentifyDetailsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.showIdentifyDetailsToolStripMenuItem.Text = "Show Identify Details";
            // 
            // showConfigsToolStripMenuItem
            // 
            this.showConfigsToolStripMenuItem.Name = "showConfigsToolStripMenuItem";
            this.showConfigsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.showConfigsToolStripMenuItem.Text = "Show Configs";
            // 
            // showStatusToolStripMenuItem
            // 
            this.showStatusToolStripMenuItem.Name = "showStatusToolStripMenuItem";
            this.showStatusToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.showStatusToolStripMenuItem.Text = "Show Status";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(207, 6);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemExport.Text = "Export Data";
            this.toolStripMenuItemExport.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.importToolStripMenuItem.Text = "Import Data";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(207, 6);
            // 
            // connectDeviceToolStripMenuItem
            // 
            this.connectDeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.acquireDataToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.actualDataToolStripMenuItem,
            this.electricityToolStripMenuItem,
            this.showConfigToolStripMenuItem,
            this.showWebToolStripMenuItem});
            this.connectDeviceToolStripMenuItem.Name = "connectDeviceToolStripMenuItem";
            this.connectDeviceToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.connectDeviceToolStripMenuItem.Text = "Connect Device";
            this.connectDeviceToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // acquireDataToolStripMenuItem
            // 
            this.acquireDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2});
            this.acquireDataToolStripMenuItem.Name = "acquireDataToolStripMenuItem";
            this.acquireDataToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.acquireDataToolStripMenuItem.Text = "Open Device";
            this.acquireDataToolStripMenuItem.DropDownOpening += new System.EventHandler(this.downloadToolStripMenuItem_DropDownOpening);
            this.acquireDataToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(57, 6);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1});
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.downloadToolStripMenuItem.Text = "Download Data";
            this.downloadToolStripMenuItem.DropDownOpening += new System.EventHandler(this.downloadToolStripMenuItem_DropDownOpening);
            this.downloadToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(57, 6);
            // 
            // actualDataToolStripMenuItem
            // 
            this.actualDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3});
            this.actualDataToolStripMenuItem.Name = "actualDataToolStripMenuItem";
            this.actualDataToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.actualDataToolStripMenuItem.Text = "Actual Data";
            this.actualDataToolStripMenuItem.DropDownOpening += new System.EventHandler(this.downloadToolStripMenuItem_DropDownOpening);
            this.actualDataToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(57, 6);
            // 
            // electricityToolStripMenuItem
            // 
            this.electricityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator7});
            this.electricityToolStripMenuItem.Name = "electricityToolStripMenuItem";
            this.electricityToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.electricityToolStripMenuItem.Text = "Electricity Meter";
            this.electricityToolStripMenuItem.DropDownOpening += new System.EventHandler(this.downloadToolStripMenuItem_DropDownOpening);
            this.electricityToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(57, 6);
            // 
            // showConfigToolStripMenuItem
            // 
            this.showConfigToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6});
            this.showConfigToolStripMenuItem.Name = "showConfigToolStripMenuItem";
            this.showConfigToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.showConfigToolStripMenuItem.Text = "Show Config";
            this.showConfigToolStripMenuItem.DropDownOpening += new System.EventHandler(this.downloadToolStripMenuItem_DropDownOpening);
            this.showConfigToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(57, 6);
            // 
            // showWebToolStripMenuItem
            // 
            this.showWebToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8});
            this.showWebToolStripMenuItem.Name = "showWebToolStripMenuItem";
            this.showWebToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.showWebToolStripMenuItem.Text = "Show Web";
            this.showWebToolStripMenuItem.DropDownOpening += new System.EventHandler(this.showWebToolStripMenuItem_DropDownOpening);
            this.showWebToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(57, 6);
            // 
            // createVirtualDeviceToolStripMenuItem
            // 
            this.createVirtualDeviceToolStripMenuItem.Name = "createVirtualDeviceToolStripMenuItem";
            this.createVirtualDeviceToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.createVirtualDeviceToolStripMenuItem.Text = "Create Virtual Device";
            this.createVirtualDeviceToolStripMenuItem.Visible = false;
            this.createVirtualDeviceToolStripMenuItem.Click += new System.EventHandler(this.createVirtualDeviceToolStripMenuItem_Click);
            // 
            // editVirtualDeviceToolStripMenuItem
            // 
            this.editVirtualDeviceToolStripMenuItem.Name = "editVirtualDeviceToolStripMenuItem";
            this.editVirtualDeviceToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.editVirtualDeviceToolStripMenuItem.Text = "Edit Virtual Device";
            this.editVirtualDeviceToolStripMenuItem.Click += new System.EventHandler(this.editVirtualDeviceToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(207, 6);
            // 
            // ValuesList
            // 
            this.ValuesList.AllowDrop = true;
            this.ValuesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ValuesList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colID,
            this.colExist,
            this.colInFilter,
            this.colDisableCheck});
            this.ValuesList.ContextMenuStrip = this.MenuValueList;
            this.ValuesList.Location = new System.Drawing.Point(0, 0);
            this.ValuesList.Name = "ValuesList";
            this.ValuesList.OptionsBehavior.AllowExpandOnDblClick = false;
            this.ValuesList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.ValuesList.OptionsBehavior.Editable = false;
            this.ValuesList.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseUp;
            this.ValuesList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.ValuesList.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.ValuesList.OptionsDragAndDrop.ExpandNodeOnDrag = false;
            this.ValuesList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.ValuesList.OptionsMenu.EnableColumnMenu = false;
            this.ValuesList.OptionsMenu.EnableFooterMenu = false;
            this.ValuesList.OptionsMenu.EnableNodeMenu = false;
            this.ValuesList.OptionsNavigation.MoveOnEdit = false;
            this.ValuesList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.ValuesList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.ValuesList.OptionsView.EnableAppearanceEvenRow = true;
            this.ValuesList.OptionsView.ShowHorzLines = false;
            this.ValuesList.OptionsView.ShowIndicator = false;
            this.ValuesList.OptionsView.ShowVertLines = false;
            this.ValuesList.Size = new System.Drawing.Size(306, 401);
            this.ValuesList.TabIndex = 8;
            this.ValuesList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.ValuesList_BeforeDragNode);
            this.ValuesList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.ValuesList_AfterExpand);
            this.ValuesList.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.ValuesList_AfterCollapse);
            this.ValuesList.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.ValuesList_AfterDragNode);
            this.ValuesList.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.ValuesList_BeforeCheckNode);
            this.ValuesList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.ValuesList_AfterCheckNode);
            this.ValuesList.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.ValuesList_NodeChanged);
            this.ValuesList.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.ValuesList_CalcNodeDragImageIndex);
            this.ValuesList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.ValuesList_CustomDrawNodeCell);
            this.ValuesList.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.ValuesList_CustomDrawNodeCheckBox);
            this.ValuesList.DragDrop += new System.Windows.Forms.DragEventHandler(this.ValuesList_DragDrop);
            this.ValuesList.DragEnter += new System.Windows.Forms.DragEventHandler(this.ValuesList_DragEnter);
            this.ValuesList.DragOver += new System.Windows.Forms.DragEventHandler(this.ValuesList_DragOver);
            this.ValuesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValuesList_KeyDown);
            this.ValuesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ValuesList_MouseDoubleClick);
            this.ValuesList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ValuesList_MouseDown);
            this.ValuesList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ValuesList_MouseMove);
            this.ValuesList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ValuesList_MouseUp);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Text";
            this.colName.MinWidth = 32;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colName.OptionsColumn.AllowSize = false;
            this.colName.OptionsColumn.AllowSort = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.OptionsFilter.AllowAutoFilter = false;
            this.colName.OptionsFilter.AllowFilter = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 91;
            // 
            // colID
            // 
            this.colID.Caption = "ID";
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colExist
            // 
            this.colExist.Caption = "Exist";
            this.colExist.FieldName = "Exist";
            this.colExist.Name = "colExist";
            // 
            // colInFilter
            // 
            this.colInFilter.Caption = "InFilter";
            this.colInFilter.FieldName = "InFilter";
            this.colInFilter.Name = "colInFilter";
            // 
            // colDisableCheck
            // 
            this.colDisableCheck.Caption = "DisableCheck";
            this.colDisableCheck.FieldName = "DisableCheck";
            this.colDisableCheck.Name = "colDisableCheck";
            // 
            // MenuValueList
            // 
            this.MenuValueList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem1,
            this.newGraphToolStripMenuItem,
            this.newGraphSetIntervalToolStripMenuItem,
            this.newGraphSelectedRecordsToolStripMenuItem,
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem,
            this.cBEMAToolStripMenuItem,
            this.cBEMASetIntervalToolStripMenuItem,
            this.exportSelectedQuantitiesToolStripMenuItem,
            this.dISDIPTableToolStripMenuItem,
            this.showValuesToolStripMenuItem,
            this.tableOfSelectedValuesToolStripMenuItem,
            this.tableOfSelectedValues2019ToolStripMenuItem,
            this.tableOfSelectedValues2021ToolStripMenuItem,
            this.evaluateEN50160ComplianceToolStripMenuItem,
            this.calculateEnergyToolStripMenuItem,
            this.createReportToolStripMenuItem,
            this.openReportSettingToolStripMenuItem,
            this.openReportWizardToolStripMenuItem,
            this.openConversationToolStripMenuItem,
            this.exportSettingToolStripMenuItem,
            this.openExportSettingToolStripMenuItem,
            this.applyFilterToolStripMenuItem,
            this.openFilterSettingToolStripMenuItem,
            this.toolStripSeparatorReport,
            this.createNewNodeToolStripMenuItem,
            this.createNewSettingToolStripMenuItem,
            this.createNewExportSettingToolStripMenuItem,
            this.createNewFilterSettingToolStripMenuItem,
            this.copyNodeToolStripMenuItem,
            this.deleteNodeToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.importToolStripMenuItem1,
            this.exportToolStripMenuItem,
            this.tTT});
            this.MenuValueList.Name = "MenuValueList";
            this.MenuValueList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.MenuValueList.Size = new System.Drawing.Size(308, 758);
            this.MenuValueList.Opening += new System.ComponentModel.CancelEventHandler(this.MenuValueList_Opening);
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(307, 22);
            this.refreshToolStripMenuItem1.Text = "Refresh";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.RefreshToolStripMenuItem1_Click);
            // 
            // newGraphToolStripMenuItem
            // 
            this.newGraphToolStripMenuItem.Name = "newGraphToolStripMenuItem";
            this.newGraphToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.newGraphToolStripMenuItem.Text = "New Graph";
            this.newGraphToolStripMenuItem.Click += new System.EventHandler(this.newGraphToolStripMenuItem_Click);
            // 
            // newGraphSetIntervalToolStripMenuItem
            // 
            this.newGraphSetIntervalToolStripMenuItem.Name = "newGraphSetIntervalToolStripMenuItem";
            this.newGraphSetIntervalToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.newGraphSetIntervalToolStripMenuItem.Text = "New Graph (Set Interval)";
            this.newGraphSetIntervalToolStripMenuItem.Click += new System.EventHandler(this.newGraphSetIntervalToolStripMenuItem_Click);
            // 
            // newGraphSelectedRecordsToolStripMenuItem
            // 
            this.newGraphSelectedRecordsToolStripMenuItem.Name = "newGraphSelectedRecordsToolStripMenuItem";
            this.newGraphSelectedRecordsToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.newGraphSelectedRecordsToolStripMenuItem.Text = "New Graph (Selected Records)";
            this.newGraphSelectedRecordsToolStripMenuItem.Click += new System.EventHandler(this.newGraphSelectedRecordsToolStripMenuItem_Click);
            // 
            // newGraphSetIntervalSelectedRecordsToolStripMenuItem
            // 
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem.Name = "newGraphSetIntervalSelectedRecordsToolStripMenuItem";
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem.Text = "New Graph (Set interval && Selected Records)";
            this.newGraphSetIntervalSelectedRecordsToolStripMenuItem.Click += new System.EventHandler(this.newGraphSetIntervalSelectedRecordsToolStripMenuItem_Click);
            // 
            // cBEMAToolStripMenuItem
            // 
            this.cBEMAToolStripMenuItem.Name = "cBEMAToolStripMenuItem";
            this.cBEMAToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.cBEMAToolStripMenuItem.Text = "CBEMA";
            this.cBEMAToolStripMenuItem.Click += new System.EventHandler(this.cBEMAToolStripMenuItem_Click);
            // 
            // cBEMASetIntervalToolStripMenuItem
            // 
            this.cBEMASetIntervalToolStripMenuItem.Name = "cBEMASetIntervalToolStripMenuItem";
            this.cBEMASetIntervalToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.cBEMASetIntervalToolStripMenuItem.Text = "CBEMA (Set Interval)";
            this.cBEMASetIntervalToolStripMenuItem.Click += new System.EventHandler(this.cBEMASetIntervalToolStripMenuItem_Click);
            // 
            // exportSelectedQuantitiesToolStripMenuItem
            // 
            this.exportSelectedQuantitiesToolStripMenuItem.Name = "exportSelectedQuantitiesToolStripMenuItem";
            this.exportSelectedQuantitiesToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.exportSelectedQuantitiesToolStripMenuItem.Text = "Export Selected Quantities";
            this.exportSelectedQuantitiesToolStripMenuItem.Click += new System.EventHandler(this.exportSelectedQuantitiesToolStripMenuItem_Click);
            // 
            // dISDIPTableToolStripMenuItem
            // 
            this.dISDIPTableToolStripMenuItem.Name = "dISDIPTableToolStripMenuItem";
            this.dISDIPTableToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.dISDIPTableToolStripMenuItem.Text = "DISDIP Table";
            this.dISDIPTableToolStripMenuItem.Click += new System.EventHandler(this.dISDIPTableToolStripMenuItem_Click);
            // 
            // showValuesToolStripMenuItem
            // 
            this.showValuesToolStripMenuItem.Name = "showValuesToolStripMenuItem";
            this.showValuesToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.showValuesToolStripMenuItem.Text = "Table of All Values";
            this.showValuesToolStripMenuItem.Click += new System.EventHandler(this.showValuesToolStripMenuItem_Click);
            // 
            // tableOfSelectedValuesToolStripMenuItem
            // 
            this.tableOfSelectedValuesToolStripMenuItem.Name = "tableOfSelectedValuesToolStripMenuItem";
            this.tableOfSelectedValuesToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.tableOfSelectedValuesToolStripMenuItem.Text = "Table of Selected Values";
            this.tableOfSelectedValuesToolStripMenuItem.Click += new System.EventHandler(this.tableOfSelectedValuesToolStripMenuItem_Click);
            // 
            // tableOfSelectedValues2019ToolStripMenuItem
            // 
            this.tableOfSelectedValues2019ToolStripMenuItem.Name = "tableOfSelectedValues2019ToolStripMenuItem";
            this.tableOfSelectedValues2019ToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.tableOfSelectedValues2019ToolStripMenuItem.Text = "Table of Selected Values 2019";
            this.tableOfSelectedValues2019ToolStripMenuItem.Click += new System.EventHandler(this.tableOfSelectedValues2019ToolStripMenuItem_Click);
            // 
            // tableOfSelectedValues2021ToolStripMenuItem
            // 
            this.tableOfSelectedValues2021ToolStripMenuItem.Name = "tableOfSelectedValues2021ToolStripMenuItem";
            this.tableOfSelectedValues2021ToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.tableOfSelectedValues2021ToolStripMenuItem.Text = "Table of Selected Values 2021";
            this.tableOfSelectedValues2021ToolStripMenuItem.Click += new System.EventHandler(this.tableOfSelectedValues2019ToolStripMenuItem_Click);
            // 
            // evaluateEN50160ComplianceToolStripMenuItem
            // 
            this.evaluateEN50160ComplianceToolStripMenuItem.Name = "evaluateEN50160ComplianceToolStripMenuItem";
            this.evaluateEN50160ComplianceToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.evaluateEN50160ComplianceToolStripMenuItem.Text = "Evaluate EN 50160 Compliance";
            this.evaluateEN50160ComplianceToolStripMenuItem.Click += new System.EventHandler(this.evaluateEN50160ComplianceToolStripMenuItem_Click);
            // 
            // calculateEnergyToolStripMenuItem
            // 
            this.calculateEnergyToolStripMenuItem.Name = "calculateEnergyToolStripMenuItem";
            this.calculateEnergyToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.calculateEnergyToolStripMenuItem.Text = "Calculate Energy";
            this.calculateEnergyToolStripMenuItem.Click += new System.EventHandler(this.calculateEnergyToolStripMenuItem_Click);
            // 
            // createReportToolStripMenuItem
            // 
            this.createReportToolStripMenuItem.Name = "createReportToolStripMenuItem";
            this.createReportToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.createReportToolStripMenuItem.Text = "Create report";
            this.createReportToolStripMenuItem.Click += new System.EventHandler(this.createReportToolStripMenuItem_Click);
            // 
            // openReportSettingToolStripMenuItem
            // 
            this.openReportSettingToolStripMenuItem.Name = "openReportSettingToolStripMenuItem";
            this.openReportSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.openReportSettingToolStripMenuItem.Text = "Open report setting";
            this.openReportSettingToolStripMenuItem.Click += new System.EventHandler(this.openReportSettingToolStripMenuItem_Click);
            // 
            // openReportWizardToolStripMenuItem
            // 
            this.openReportWizardToolStripMenuItem.Name = "openReportWizardToolStripMenuItem";
            this.openReportWizardToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.openReportWizardToolStripMenuItem.Text = "Open report wizard";
            this.openReportWizardToolStripMenuItem.Click += new System.EventHandler(this.openReportWizardToolStripMenuItem_Click);
            // 
            // openConversationToolStripMenuItem
            // 
            this.openConversationToolStripMenuItem.Name = "openConversationToolStripMenuItem";
            this.openConversationToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.openConversationToolStripMenuItem.Text = "Open Conversation";
            this.openConversationToolStripMenuItem.Click += new System.EventHandler(this.openConversationToolStripMenuItem_Click);
            // 
            // exportSettingToolStripMenuItem
            // 
            this.exportSettingToolStripMenuItem.Name = "exportSettingToolStripMenuItem";
            this.exportSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.exportSettingToolStripMenuItem.Text = "Export";
            this.exportSettingToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // openExportSettingToolStripMenuItem
            // 
            this.openExportSettingToolStripMenuItem.Name = "openExportSettingToolStripMenuItem";
            this.openExportSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.openExportSettingToolStripMenuItem.Text = "Open export setting";
            this.openExportSettingToolStripMenuItem.Click += new System.EventHandler(this.openExportSettingToolStripMenuItem_Click);
            // 
            // applyFilterToolStripMenuItem
            // 
            this.applyFilterToolStripMenuItem.Name = "applyFilterToolStripMenuItem";
            this.applyFilterToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.applyFilterToolStripMenuItem.Text = "Apply filter";
            this.applyFilterToolStripMenuItem.Click += new System.EventHandler(this.applyFilterToolStripMenuItem_Click);
            // 
            // openFilterSettingToolStripMenuItem
            // 
            this.openFilterSettingToolStripMenuItem.Name = "openFilterSettingToolStripMenuItem";
            this.openFilterSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.openFilterSettingToolStripMenuItem.Text = "Open filter setting";
            this.openFilterSettingToolStripMenuItem.Click += new System.EventHandler(this.openFilterSettingToolStripMenuItem_Click);
            // 
            // toolStripSeparatorReport
            // 
            this.toolStripSeparatorReport.Name = "toolStripSeparatorReport";
            this.toolStripSeparatorReport.Size = new System.Drawing.Size(304, 6);
            // 
            // createNewNodeToolStripMenuItem
            // 
            this.createNewNodeToolStripMenuItem.Name = "createNewNodeToolStripMenuItem";
            this.createNewNodeToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.createNewNodeToolStripMenuItem.Text = "Create new node";
            this.createNewNodeToolStripMenuItem.Click += new System.EventHandler(this.createNewNodeToolStripMenuItem_Click);
            // 
            // createNewSettingToolStripMenuItem
            // 
            this.createNewSettingToolStripMenuItem.Name = "createNewSettingToolStripMenuItem";
            this.createNewSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.createNewSettingToolStripMenuItem.Text = "Create new report setting";
            this.createNewSettingToolStripMenuItem.Click += new System.EventHandler(this.createNewSettingToolStripMenuItem_Click);
            // 
            // createNewExportSettingToolStripMenuItem
            // 
            this.createNewExportSettingToolStripMenuItem.Name = "createNewExportSettingToolStripMenuItem";
            this.createNewExportSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.createNewExportSettingToolStripMenuItem.Text = "Create new export setting";
            this.createNewExportSettingToolStripMenuItem.Click += new System.EventHandler(this.createNewExportSettingToolStripMenuItem_Click);
            // 
            // createNewFilterSettingToolStripMenuItem
            // 
            this.createNewFilterSettingToolStripMenuItem.Name = "createNewFilterSettingToolStripMenuItem";
            this.createNewFilterSettingToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.createNewFilterSettingToolStripMenuItem.Text = "Create new filter setting";
            this.createNewFilterSettingToolStripMenuItem.Click += new System.EventHandler(this.createNewFilterSettingToolStripMenuItem_Click);
            // 
            // copyNodeToolStripMenuItem
            // 
            this.copyNodeToolStripMenuItem.Name = "copyNodeToolStripMenuItem";
            this.copyNodeToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.copyNodeToolStripMenuItem.Text = "Copy node";
            this.copyNodeToolStripMenuItem.Click += new System.EventHandler(this.copyNodeToolStripMenuItem_Click);
            // 
            // deleteNodeToolStripMenuItem
            // 
            this.deleteNodeToolStripMenuItem.Name = "deleteNodeToolStripMenuItem";
            this.deleteNodeToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.deleteNodeToolStripMenuItem.Text = "Delete node";
            this.deleteNodeToolStripMenuItem.Click += new System.EventHandler(this.deleteNodeToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem1
            // 
            this.importToolStripMenuItem1.Name = "importToolStripMenuItem1";
            this.importToolStripMenuItem1.Size = new System.Drawing.Size(307, 22);
            this.importToolStripMenuItem1.Text = "Import";
            this.importToolStripMenuItem1.Click += new System.EventHandler(this.importToolStripMenuItem1_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(307, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // ProfileCB
            // 
            this.ProfileCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProfileCB.Location = new System.Drawing.Point(0, 401);
            this.ProfileCB.Name = "ProfileCB";
            this.ProfileCB.Properties.AutoHeight = false;
            this.ProfileCB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, false, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), appearance5, appearance6, appearance7, appearance8, "Save Actual Selection", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), appearance9, appearance10, appearance11, appearance12, "Delete Selected Item", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ProfileCB.Properties.NullValuePrompt = null;
            this.ProfileCB.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ProfileCB_Properties_ButtonClick);
            this.ProfileCB.Size = new System.Drawing.Size(306, 20);
            this.ProfileCB.TabIndex = 9;
            this.ProfileCB.SelectedIndexChanged += new System.EventHandler(this.ProfileCB_SelectedIndexChanged);
            this.ProfileCB.TextChanged += new System.EventHandler(this.ProfileCB_TextChanged);
            // 
            // tTT
            // 
            this.tTT.Name = "tTT";
            this.tTT.Size = new System.Drawing.Size(307, 22);
            this.tTT.Text = "TT";
            this.tTT.Visible = false;
            // 
            // PanelTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PanelTree";
            this.Size = new System.Drawing.Size(306, 782);
            this.Enter += new System.EventHandler(this.PanelTree_Enter);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InstrumentList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.contextMenuInstrumentList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValuesList)).EndInit();
            this.MenuValueList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ProfileCB.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
