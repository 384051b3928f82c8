/*
 * Builds and manages the instrument tree of the PanelTree control. The constructors set translated
 * captions, wire drag-and-drop and hide handlers, and restore the alias column, identify option
 * and View from the registry; PanelTree_Disposed writes those settings back. Zobraz_pristroje
 * clears and rebuilds the tree, picking one of four recursive builders by View, then focuses a
 * node found by record, by record ID or as the first record. SelectMeasure passes the chosen
 * node's model object to panelDataNavig. DeleteNode queues a background removal and takes nodes
 * out of the tree, using GetDateRange in View 1 to turn date nodes into a range.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

using DevExpress.XtraEditors;
using QUADETOR.GUILib;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Layout;
using QUADETOR.Lib;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.App.UI_panels
{
	public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Identification popup; the constructors hide it when the pointer enters its first control
		/// or when the main form deactivates.
		/// </summary>
		private FormIdentify identInfo = new FormIdentify();
		private DateTime lastErr = DateTime.MinValue;

		private bool AutoInvalidate = true;
		private string param = "";

		DateTime lclick = DateTime.MinValue;
		Point old = new Point(0, 0);
		/// <summary>
		/// Sets each menu item and column caption from Resources.GlobalTR. It must run after
		/// InitializeComponent, because it writes to the designer-created items. Some items share
		/// one resource, for example both ShowConfigs items and both Export items.
		/// </summary>
		private void Translate()
		{			
			acquireDataToolStripMenuItem.Text = Resources.GlobalTR.OpenDevice;
			actualDataToolStripMenuItem.Text = Resources.GlobalTR.ActualData;
			calculateEnergyToolStripMenuItem.Text = Resources.GlobalTR.CalculateEnergy;
			cBEMASetIntervalToolStripMenuItem.Text = Resources.GlobalTR.CBEMASetInterval;
			connectDeviceToolStripMenuItem.Text = Resources.GlobalTR.ConnectDevice;
			copyNodeToolStripMenuItem.Text = Resources.GlobalTR.CopyNode;
			createNewNodeToolStripMenuItem.Text = Resources.GlobalTR.CreateNewNode;
			createNewSettingToolStripMenuItem.Text = Resources.GlobalTR.CreateNewReportSetting;
			createReportToolStripMenuItem.Text = Resources.GlobalTR.CreateReport;
			createVirtualDeviceToolStripMenuItem.Text = Resources.GlobalTR.CreateVirtualDevice;
			deleteByTimeToolStripMenuItem.Text = Resources.GlobalTR.DeleteByTime;
			deleteNodeToolStripMenuItem.Text = Resources.GlobalTR.DeleteNode;
			deleteSelectedItemToolStripMenuItem.Text = Resources.GlobalTR.DeleteSelectedItems;
			dISDIPTableToolStripMenuItem.Text = Resources.GlobalTR.DISDIPTable;
			downloadToolStripMenuItem.Text = Resources.GlobalTR.DownloadData;
			editVirtualDeviceToolStripMenuItem.Text = Resources.GlobalTR.EditVirtualDevice;
			electricityToolStripMenuItem.Text = Resources.GlobalTR.ElectricityMeter;
			evaluateEN50160ComplianceToolStripMenuItem.Text = Resources.GlobalTR.EvaluateEN50160Compliance;
			exportSelectedQuantitiesToolStripMenuItem.Text = Resources.GlobalTR.ExportSelectedQuantities;

			exportToolStripMenuItem.Text = Resources.GlobalTR.Export;
			importToolStripMenuItem.Text = Resources.GlobalTR.ImportData;
			importToolStripMenuItem1.Text = Resources.GlobalTR.Import;
			newGraphSelectedRecordsToolStripMenuItem.Text = Resources.GlobalTR.NewGraph + "(" + Resources.GlobalTR.SelectedRecords + ")";
			// In ToolStrip item text a single & marks an access key, so "&&" shows one literal
			// ampersand between the two captions.
			newGraphSetIntervalSelectedRecordsToolStripMenuItem.Text = Resources.GlobalTR.NewGraph + "(" + Resources.GlobalTR.SetInterval + "&&" + Resources.GlobalTR.SelectedRecords + ")";			
			// This line holds two statements; the plain New Graph item gets the bare NewGraph
			// caption with no suffix.
			newGraphSetIntervalToolStripMenuItem.Text = Resources.GlobalTR.NewGraph + "(" + Resources.GlobalTR.SetInterval + ")";			newGraphToolStripMenuItem.Text = Resources.GlobalTR.NewGraph;
			openConversationToolStripMenuItem.Text = Resources.GlobalTR.OpenConversation;
			openReportSettingToolStripMenuItem.Text = Resources.GlobalTR.OpenReportSetting;
			openReportWizardToolStripMenuItem.Text = Resources.GlobalTR.OpenReportWizard;
			refreshToolStripMenuItem.Text = Resources.GlobalTR.RefreshList;
			renameToolStripMenuItem.Text = Resources.GlobalTR.Rename;
			reportsToolStripMenuItem.Text = Resources.GlobalTR.Reports;
			selectToolStripMenuItem.Text = Resources.GlobalTR.Select;
			showAliasColumnToolStripMenuItem.Text = Resources.GlobalTR.ShowAliasColumn;
			showConfigsToolStripMenuItem.Text = Resources.GlobalTR.ShowConfigs;
			showConfigToolStripMenuItem.Text = Resources.GlobalTR.ShowConfigs;
			showIdentifyDetailsToolStripMenuItem.Text = Resources.GlobalTR.ShowIdentificationPanel;
			showStatusToolStripMenuItem.Text = Resources.GlobalTR.ShowStatus;
			showValuesToolStripMenuItem.Text = Resources.GlobalTR.TableOfAllValues;
			showWebToolStripMenuItem.Text = Resources.GlobalTR.ShowWeb;
			tableOfSelectedValuesToolStripMenuItem.Text = Resources.GlobalTR.TableOfSelectedValues;
			tableOfSelectedValues2019ToolStripMenuItem.Text = Resources.GlobalTR.DataGrid;
			tableOfSelectedValues2021ToolStripMenuItem.Text = Resources.GlobalTR.DataGrid + " (" + Resources.GlobalTR.GroupRecords + ")";
			toolStripMenuItemExport.Text = Resources.GlobalTR.ExportData;
			treeListColumnName.Caption = Resources.GlobalTR.Name;
			treeListColumnAlias.Caption = Resources.GlobalTR.Alias;
			viewToolStripMenuItem.Text = Resources.GlobalTR.View;
			colName.Caption = Resources.GlobalTR.Name;
			createNewExportSettingToolStripMenuItem.Text = Resources.GlobalTR.CreateNewExportSetting;
			exportSettingToolStripMenuItem.Text = Resources.GlobalTR.Export;
			openExportSettingToolStripMenuItem.Text = Resources.GlobalTR.OpenExportSetting;
			createNewFilterSettingToolStripMenuItem.Text = Resources.GlobalTR.CreateNewFilterSetting;
			openFilterSettingToolStripMenuItem.Text = Resources.GlobalTR.OpenFilterSetting;
			applyFilterToolStripMenuItem.Text = Resources.GlobalTR.ApplyFilter;
            refreshToolStripMenuItem1.Text = Resources.GlobalTR.Refresh;

        }

        #region Public

        /// <summary>
        /// Order matters: InitializeComponent creates the controls, Translate captions them, and
        /// only then are handlers attached and the extra status label inserted.
        /// ShortcutKeyDisplayString only sets the hint text shown beside an item and binds no key,
        /// so the double-click and modifier combinations named here must be handled elsewhere.
        /// </summary>
        public PanelTree()
		{
			InitializeComponent();

			Translate();


            Disposed += PanelTree_Disposed;

			// Controls[0] assumes the popup has at least one child control; the pointer entering
			// it dismisses the popup.
			identInfo.Controls[0].MouseEnter += new EventHandler(identInfo_MouseEnter);

            InitRepDefaultTree();
            InitQuantDefaultTree();
            InitFilterDefaultTree();
            selRecToolStrip = new ToolStripStatusLabel();
            // The label is inserted at the index of the Create Report item, so it appears directly
            // above that item in the values menu.
            MenuValueList.Items.Insert(MenuValueList.Items.IndexOf(createReportToolStripMenuItem), selRecToolStrip);
            createReportToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Shift";
            openReportSettingToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick;
            openReportWizardToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Ctrl";

            deleteNodeToolStripMenuItem.ShortcutKeyDisplayString = "Del";
            exportSettingToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Shift";
            openExportSettingToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick;

            openFilterSettingToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick;
            applyFilterToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Shift";

            selectToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick;
            newGraphToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick;
            newGraphSelectedRecordsToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Shift";
            newGraphSetIntervalSelectedRecordsToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Ctrl+Shift";
            newGraphSetIntervalToolStripMenuItem.ShortcutKeyDisplayString = Resources.GlobalTR.DoubleClick + "+Ctrl";
        }

        void identInfo_MouseEnter(object sender, EventArgs e)
		{
			HideIdent();
		}

        /// <summary>
        /// Chains to the parameterless constructor first. When mainForm is null, the deactivate and
        /// drag-and-drop handlers are skipped and the popup gets no owner, but the field is still
        /// assigned.
        /// </summary>
        public PanelTree(MainForm mainForm) : this()
		{
			if (mainForm != null)
			{
				mainForm.Deactivate += new EventHandler(mainForm_Deactivate);
				ValuesList.DragDrop += new DragEventHandler(mainForm.MainForm_DragDrop);
				ValuesList.DragEnter += new DragEventHandler(mainForm.MainForm_DragEnter);
				// Handlers run in the order they were added, so this lambda sees the Effect
				// already set by MainForm_DragEnter and sets canDrag only for a Link drop.
				ValuesList.DragEnter += new System.Windows.Forms.DragEventHandler((sender, e) => { if (e.Effect == DragDropEffects.Link) canDrag = true; });
				InstrumentList.DragDrop += new DragEventHandler(mainForm.MainForm_DragDrop);
				InstrumentList.DragEnter += new DragEventHandler(mainForm.MainForm_DragEnter);
				// Records the effect chosen by the main form's DragEnter handler, which was added
				// just above.
				InstrumentList.DragEnter += new System.Windows.Forms.DragEventHandler((sender, e) => { curEff = e.Effect; });
                identInfo.Owner = mainForm;
            }
			this.mainForm = mainForm;

            Dock = DockStyle.Fill;
            LoadProfiles();
            toolStripMenuItemExport.DropDown.Closing += DropDown_Closing;
            // With the default of 1 the alias column is visible unless the registry holds another
            // value. The key "AhowIdentify" is used as spelled and must match the write in
            // PanelTree_Disposed.
            treeListColumnAlias.Visible = QUADETOR.Lib.RegENVIS.Read("ObjectList", "Alias", 1) == 1;
            showIdentifyDetailsToolStripMenuItem.Checked = QUADETOR.Lib.RegENVIS.Read("ObjectList", "AhowIdentify", 0) == 1;
            View = QUADETOR.Lib.RegENVIS.Read("ObjectList", "View", 0);
            // Any stored value outside 0..3, for example 7 or -1, falls back to View 0.
            if (View < 0 || View > 3)
                View = 0;
            viewToolStrip1.Checked = View == 0;
            viewToolStrip2.Checked = View == 1;
            viewToolStrip3.Checked = View == 2;
            viewToolStrip4.Checked = View == 3;
            // Only View 1 uses custom sorting of the name column; all other views use the default.
            treeListColumnName.SortMode = View == 1 ? DevExpress.XtraGrid.ColumnSortMode.Custom : DevExpress.XtraGrid.ColumnSortMode.Default;
		}

        /// <summary>
        /// Saves the three settings under the same registry keys that the constructor reads, so the
        /// next instance restores them.
        /// </summary>
        private void PanelTree_Disposed(object sender, EventArgs e)
        {
            RegENVIS.writeInt("ObjectList", "Alias", treeListColumnAlias.Visible ? 1 : 0);
            RegENVIS.writeInt("ObjectList", "AhowIdentify", showIdentifyDetailsToolStripMenuItem.Checked ? 1 : 0);
            RegENVIS.writeInt("ObjectList", "View", View);
        }

        void mainForm_Deactivate(object sender, EventArgs e)
		{
			HideIdent();
		}
		bool AutoExpand1 = true;
		/// <summary>
		/// When an item click happens while CancelClose is set, the export dropdown stays open, and
		/// the flag is reset so that only that one close is cancelled.
		/// </summary>
		private  void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && CancelClose)
			{
				e.Cancel = true;
				CancelClose = false;
			}
		}

        DateTime lastEnterTime = DateTime.MinValue;

		/// <summary>
		/// Passes refresh as false, so the values list is also refilled.
		/// </summary>
		public void Zobraz_pristroje(bool AutoSelectMeasure, int recID, ENVIS.Model.SmpMeasNameDB recF)
		{
			Zobraz_pristroje(AutoSelectMeasure, recID, recF, false);
		}
		/// <summary>
		/// Fills tree of instruments
		/// </summary>
		public void Zobraz_pristroje(bool AutoSelectMeasure, int recID, ENVIS.Model.SmpMeasNameDB recF, bool refresh)
		{
			try
			{
				// BeginUpdate and BeginSort are paired with EndSort and EndUpdate in the finally
				// block, so the tree is never left locked, even after an exception.
				InstrumentList.BeginUpdate();
				InstrumentList.BeginSort();
				// A refresh rebuilds only the instrument tree and keeps the current values list.
				if (!refresh)
				{
					FillValuesList();
				}

				HideIdent();

				InstrumentList.Nodes.Clear();
				treeListColumnName.SortMode = View == 1 ? DevExpress.XtraGrid.ColumnSortMode.Custom : DevExpress.XtraGrid.ColumnSortMode.Default;

				var ds = MainForm.dataSource;
				// View 1 calls the parameterless GetObjects, while the other views pass null.
				// CreateObjectNodeV2 does not descend into child objects, so in View 1 the
				// top-level nodes are exactly the objects returned here.
				var objs = View == 1 ? ds.GetObjects() : ds.GetObjects(null);


                // A null result leaves the tree empty; SetProfileButtons still runs.
                if (objs != null)
				{
					// cntRec counts every record node the builders append, and firstRecNode keeps
					// the first one in build order; both feed the auto-selection below.
					int cntRec = 0;
					DevExpress.XtraTreeList.Nodes.TreeListNode firstRecNode = null;
                    // View 3 uses builder V4, View 2 uses V3, View 1 uses V2, and View 0 uses V1.
                    if (View == 3)
                    {
                        foreach (var objekt in objs)
                            CreateObjectNodeV4(objekt, null, ref cntRec, ref firstRecNode);
					}
					else if (View == 2)
					{
                        foreach (var objekt in objs)
                            CreateObjectNodeV3(objekt, null, ref cntRec, ref firstRecNode);
					}
                    else if (View == 1)
                    {
                        foreach (var objekt in objs)
                            CreateObjectNodeV2(objekt, null, ref cntRec, ref firstRecNode);
                    }
                    else
					{
                        foreach (var objekt in objs)
                            CreateObjectNodeV1(objekt, null, ref cntRec, ref firstRecNode);
					}


                    // Only views 0 and 3 are auto-expanded after building.
                    if (View == 0 || View == 3)
                        ExpandMaxNodes(InstrumentList);


					// Priority: an explicit record object, then a record ID, where int.MinValue
					// means none, then the first record, taken only when AutoSelectMeasure is set
					// and the tree has at most three records. With five records nothing is
					// auto-selected; with two records the first record node is selected. With no
					// records, firstRecNode is null.
					var nodeF = recF != null ? FindNodeByRecord(recF, InstrumentList.Nodes) :
						recID != int.MinValue ? FindNodeByRecordID(recID, InstrumentList.Nodes) :
						AutoSelectMeasure && cntRec <= 3 ? firstRecNode : null;

					if (nodeF != null)
					{
						InstrumentList.MakeNodeVisible(nodeF);
						// The selection is cleared before focusing, so nodeF ends up as the only
						// selected node before SelectMeasure loads it.
						InstrumentList.Selection.Clear();
						InstrumentList.FocusedNode = nodeF;
						nodeF.Selected = true;
						SelectMeasure(nodeF);
					}
				}

                SetProfileButtons();
            }
			catch (Exception ex)
			{
				// Errors while building the tree are reported through the main form's CatchSQL and
				// not rethrown.
				mainForm.CatchSQL(ex, null, null, false, false);
			}
			finally
			{
				InstrumentList.EndSort();
				InstrumentList.EndUpdate();
				// SelectedRecords is recomputed even after an error, so it always reflects what
				// the tree now holds.
				SelectedRecords = GetSelectedObjects<ENVIS.Model.SmpMeasNameDB>();
			}
		}

        /// <summary>
        /// Layout for View 0: object, then its child objects recursively, then its identify nodes,
        /// then each identify's records. The model object is stored in each node next to its text
        /// and alias, so the finders can read it back through the "Objekt" field. Identify nodes
        /// carry no alias.
        /// </summary>
        void CreateObjectNodeV1(ENVIS.Model.SmpObjectDB objekt, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, ref int cntRec, ref DevExpress.XtraTreeList.Nodes.TreeListNode firstRecNode)
        {
            var ds = MainForm.dataSource;

            // The parameter is reused to hold the new node, so child objects, identifies and
            // records all attach beneath this object.
            parentNode = InstrumentList.AppendNode(new object[] { objekt.objekt, objekt, null, objekt.Alias }, parentNode);

            var child = ds.GetObjects(objekt);
            if (child != null)
                foreach (var o in child)
                    CreateObjectNodeV1(o, parentNode, ref cntRec, ref firstRecNode);


            var idens = ds.GetIdents(objekt);
            if (idens != null)
                foreach (ENVIS.Model.SmpIdentifyDB iden in idens)
                {
                    var nodeJ = InstrumentList.AppendNode(new object[] { iden.ToString(), iden, null, null }, parentNode);

                    var mrs = ds.GetRecords(iden);
                    if (mrs != null)
                        foreach (var mr in mrs)
                        {
                            var node = InstrumentList.AppendNode(new object[] { mr.measName, mr, null, mr.Alias }, nodeJ);

                            if (firstRecNode == null)
                                firstRecNode = node;
                            cntRec++;
                        }
                }
        }

        /// <summary>
        /// Layout for View 3: like V1, but records hang directly under their object, with no
        /// identify level, and show only measName.
        /// </summary>
        void CreateObjectNodeV4(ENVIS.Model.SmpObjectDB objekt, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, ref int cntRec, ref DevExpress.XtraTreeList.Nodes.TreeListNode firstRecNode)
        {
            var ds = MainForm.dataSource;

            parentNode = InstrumentList.AppendNode(new object[] { objekt.objekt, objekt, null, objekt.Alias }, parentNode);

            var child = ds.GetObjects(objekt);
            if (child != null)
                foreach (var o in child)
                    CreateObjectNodeV4(o, parentNode, ref cntRec, ref firstRecNode);
            
            var mrs = ds.GetRecords(objekt);
            if (mrs != null)
                foreach (var mr in mrs)
                {
                    var node = InstrumentList.AppendNode(new object[] { mr.measName, mr, null, mr.Alias }, parentNode);

                    if (firstRecNode == null)
                        firstRecNode = node;
                    cntRec++;
                }
        }


        /// <summary>
        /// Layout for View 2: the same recursion as V4, but each record's text adds its identify in
        /// brackets, as measName + " [" + identify + "]", so records from different identifies
        /// under one object stay distinguishable.
        /// </summary>
        void CreateObjectNodeV3(ENVIS.Model.SmpObjectDB objekt, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, ref int cntRec, ref DevExpress.XtraTreeList.Nodes.TreeListNode firstRecNode)
        {
            var ds = MainForm.dataSource;

            parentNode = InstrumentList.AppendNode(new object[] { objekt.objekt, objekt, null, objekt.Alias }, parentNode);

            var child = ds.GetObjects(objekt);
            if (child != null)
                foreach (var o in child)
                    CreateObjectNodeV3(o, parentNode, ref cntRec, ref firstRecNode);

            var mrs = ds.GetRecords(objekt);
            if (mrs != null)
                foreach (var mr in mrs)
                {
                    var node = InstrumentList.AppendNode(new object[] { mr.measName + " [" + mr.identifyDB.ToString() + "]", mr, null, mr.Alias }, parentNode);

                    if (firstRecNode == null)
                        firstRecNode = node;
                    cntRec++;
                }
        }

        /// <summary>
        /// Layout for View 1: one node per object with its records beneath, text as in V3. Child
        /// objects are not visited.
        /// </summary>
        void CreateObjectNodeV2(ENVIS.Model.SmpObjectDB objekt, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, ref int cntRec, ref DevExpress.XtraTreeList.Nodes.TreeListNode firstRecNode)
        {
            var ds = MainForm.dataSource;

            parentNode = InstrumentList.AppendNode(new object[] { objekt.objekt, objekt, null, objekt.Alias }, parentNode);
            var mrs = ds.GetRecords(objekt);
            if (mrs != null)
                foreach (var mr in mrs)
                {
                    var node = InstrumentList.AppendNode(new object[] { mr.measName + " [" + mr.identifyDB.ToString() + "]", mr, null, mr.Alias }, parentNode);

                    if (firstRecNode == null)
                        firstRecNode = node;
                    cntRec++;
                }
        }
        #endregion
        #region nahled zarizeni
        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose stored object is a
        /// record with the given Id. Nodes holding objects or identifies are skipped but still
        /// searched beneath. It returns null when nothing matches.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode FindNodeByRecordID(int ID, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
		{
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
			{
				var mr = node.GetValue("Objekt") as ENVIS.Model.SmpMeasNameDB;
				if (mr != null
					&& mr.Id == ID)
					return node;
				DevExpress.XtraTreeList.Nodes.TreeListNode node2 = FindNodeByRecordID(ID, node.Nodes);
				if (node2 != null)
					return node2;
			}
			return null;
		}
        /// <summary>
        /// Same traversal as FindNodeByRecordID, but it matches with rec.Equals. The call is made
        /// on rec, so rec must be non-null, while mr may be null for nodes that are not records;
        /// the caller checks recF before calling.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode FindNodeByRecord(ENVIS.Model.SmpMeasNameDB rec, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                var mr = node.GetValue("Objekt") as ENVIS.Model.SmpMeasNameDB;
                if (rec.Equals(mr) )
                    return node;
                DevExpress.XtraTreeList.Nodes.TreeListNode node2 = FindNodeByRecord(rec, node.Nodes);
                if (node2 != null)
                    return node2;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search for the first node whose "Ident" value, read as a string, equals
        /// ident. A value that is not a string reads as null.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode FindNodeByIdent(string ident, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                if (node.GetValue("Ident") as string == ident)
                    return node;
                DevExpress.XtraTreeList.Nodes.TreeListNode node2 = FindNodeByIdent(ident, node.Nodes);
                if (node2 != null)
                    return node2;
            }
            return null;
        }

		/// <summary>
		/// Empties both trees, refreshes the profile buttons against the empty state, then disables
		/// the whole control.
		/// </summary>
		public void Disable()
		{
			InstrumentList.Nodes.Clear();
			ValuesList.Nodes.Clear();
            SetProfileButtons();
            Enabled = false;
		}
		private void SelectMeasure(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// The main form stays disabled while the selection loads. It is re-enabled after
				// the try/catch, so both the success and the error path restore it.
				StaticFunctions.disable(mainForm);
				HideIdent();
                // Walks down single-child chains, up to 100 levels, and expands the first node
                // that has zero or several children. For example, an object with one identify
                // holding one record resolves to that record node.
                for (int i = 0; i < 100; i++)
                {
                    if (node.Nodes.Count == 1) node = node.Nodes[0];
                    else
                    {
                        ExpandNode(node);
                        break;
                    }
                }
                var rec = node.GetValue("Objekt") as IInstrumentList;
				
                // The rest runs only when the navigation panel accepts the object. Then the choice
                // is logged by kind, the docking panel is shown unless groups are active, and the
                // dashboard gets the record, or null when the object is not a record.
                if (mainForm.panelDataNavig.SelectMeasure(rec, selRange))
				{
					if (rec is ENVIS.Model.SmpObjectDB)
						log.Info(string.Format("Objekt was selected:{0}", (rec as ENVIS.Model.SmpObjectDB).ToString(true)));
					if (rec is ENVIS.Model.SmpIdentifyDB)
					{
						var ident = rec as ENVIS.Model.SmpIdentifyDB;
						if (ident.objekt != null)
							log.Info(string.Format("Identify was selected:{0}/ {1}", ident.objekt.ToString(true), ident));
					}
					if (rec is ENVIS.Model.SmpMeasNameDB)
						log.Info(string.Format("Record was selected:{0}", (rec as ENVIS.Model.SmpMeasNameDB).MeasurementPathFull));


					if (!mainForm.isGroups && Parent != null && Parent.Parent is DevExpress.XtraBars.Docking.DockPanel)
						(Parent.Parent as DevExpress.XtraBars.Docking.DockPanel).Show();
					mainForm.SetDashboardMeasure(rec as ENVIS.Model.SmpMeasNameDB);
				}
                // Runs even when the selection was refused, so the group tree mirrors whatever the
                // navigation panel now holds.
                mainForm.panelGroupTree.SelectedMeasure = mainForm.panelDataNavig.MeasureSelected;
                InstrumentList.Refresh();
			}
			catch (Exception e)
			{
				// Unexpected errors are shown to the user and logged, not rethrown.
				string err = Resources.GlobalTR.AnErrorOccurred + ":\r\n\r\n" + QUADETORConvert.GetExceptionMsg(e) + "\r\n\r\n" + string.Format(Resources.GlobalTR.Update0OrContactOurTechnicalSupport, Application.ProductName);
				AdvancedMessageBox.Show(this, err, Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Error("Unexpected exception.", e);
			}
			StaticFunctions.enable(mainForm);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Looks the record up through the "Objekt" field and returns false, doing nothing, when it
		/// is not in the tree.
		/// </summary>
		public bool SelectMeasure(ENVIS.Model.SmpMeasNameDB record)
		{
			var n = InstrumentList.FindNodeByFieldValue("Objekt", record);
			if (n == null) return false;
			SelectMeasure(n);
			return true;
		}

		/// <summary>
		/// Only View 1 maps nodes to time ranges. A node without a Tag is replaced by its parent
		/// once. A level-1 int Tag is a year, giving one year. A level-2 int Tag is a month, with
		/// the year taken from the parent's Tag, giving one month; month 12 ends at the start of
		/// the next year because AddMonths rolls the year. A level-3 Tag is used as a DateRange
		/// directly. Any other case gives null.
		/// </summary>
		private DateRange GetDateRange(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (View != 1)
                return null;
            if (node == null) return null;
            if (node.Tag == null)
                node = node.ParentNode;
            if (node == null) return null;
            DateTime dt;
            if (node.Level == 1)
            {
                if (node.Tag is int)
                {
                    int year = (int)node.Tag;
                    dt = new DateTime(year, 1, 1);
                    // The DateTime is built without a Kind, so ToUniversalTime treats it as local
                    // time and both ends are converted from local midnight.
                    return new DateRange(dt.ToUniversalTime(), dt.AddYears(1).ToUniversalTime());
                }
            }
            else if (node.Level == 2)
            {
                if (node.Tag is int)
                {
                    int month = (int)node.Tag;
                    int year = 2000;
                    if (node.ParentNode.Tag is int)
                    {
                        year = (int)node.ParentNode.Tag;
                        dt = new DateTime(year, month, 1);
                        return new DateRange(dt.ToUniversalTime(), dt.AddMonths(1).ToUniversalTime());
                    }
                }
            }
            else if (node.Level == 3)
                return (node.Tag as DateRange);
            return null;
        }
		/// <summary>
		/// Combines the ranges of all selected nodes with DateRange's + operator, starting from
		/// null. It returns null outside View 1.
		/// </summary>
		public DateRange  GetDateRange()
		{
            if (View != 1)
                return null;
			DateRange ret = null;

			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in InstrumentList.Selection)
				ret +=GetDateRange(node);

			return ret;
		}
        /// <summary>
        /// Returns false when the node is null, when the user cancels the confirmation (shown only
        /// when mb is true), or on an exception, which is logged. Otherwise it queues the removal
        /// and updates the tree.
        /// </summary>
        private bool DeleteNode(DevExpress.XtraTreeList.Nodes.TreeListNode node, bool mb)
        {
            try
            {
                if (node == null) return false;

                var titulok = GetFullPath(node, "Name", "\\ ", 0);
                HideIdent();
				if (mb && AdvancedMessageBox.Show(this, String.Format(Resources.GlobalTR.AreYouSureYouWantToDelete0, titulok), "",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					return false;

                QUADETOR.Types.DateRange dr = null;
                IInstrumentList obj;
                if (View == 1)
                {
                    dr = GetDateRange(node);
                    obj = node.GetValue("Objekt") as IInstrumentList;
                    // Date nodes in View 1 hold no model object, so the root object is used and
                    // the removal is limited by dr instead.
                    if (obj == null)
                        obj = node.RootNode.GetValue("Objekt") as IInstrumentList;
                }
                else
                    obj = node.GetValue("Objekt") as IInstrumentList;


                var rm = mainForm.panelDataNavig.MeasureSelected;
                bool hideMS = false;
                if (rm != null)
                {
                    // These are reference comparisons: deleting the object, identify or record of
                    // the currently selected measure clears the navigation, measure text and
                    // quantities afterwards.
                    if (rm.identifyDB.objekt == obj)
                        hideMS = true;
                    else if (rm.identifyDB == obj)
                        hideMS = true;
                    else if (rm == obj)
                        hideMS = true;
                }


                var pz = new MySqlTimerPanel(mainForm.dockManager1, Resources.GlobalTR.Erase + " " + titulok, Resources.GlobalTR.Erase.ToUpper() + " " + titulok,
                    string.Format(Resources.GlobalTR.DeletingAllFrom0, titulok), string.Format(Resources.GlobalTR.DeletedAllFrom0, titulok), 500, 10);
                // The deletion runs as a queued operation shown in a timer panel. dr is null
                // outside View 1, where the whole object is removed.
                MainForm.AddRemoveOperation(new MainForm.WIRem(obj, null, null, pz, dr));

                if (View == 1)
                {
                    var nd = node;
                    var ident = node.GetValue("Ident") as string;

                    // In View 1 a record may appear under more than one date node. dnd is the
                    // node's level-1 ancestor, and up to two nodes with the same Ident, at level 3
                    // or 4 below dnd, are removed.
                    if (node.Level >= 3 && !string.IsNullOrEmpty(ident))
                    {
                        ident = node.GetValue("Ident") as string;
                        var dnd = node.Level == 3 ? node.ParentNode.ParentNode : node.ParentNode.ParentNode.ParentNode;
                        for (int i = 0; i < 2; i++)
                        {
                            nd = FindNodeByIdent(ident, dnd.Nodes);
                            if (nd == null) break;
                            if (nd.Level == 3 && nd.ParentNode.ParentNode == dnd ||
                                nd.Level == 4 && nd.ParentNode.ParentNode.ParentNode == dnd)
                                RemoveNode(nd);
                        }
                    }
                    else RemoveNode(nd);
                }
                else
                    InstrumentList.DeleteNode(node);
                // Removing nodes can leave focus on a detached node, so focus is repaired before
                // the measure is cleared.
                FixFocusedNode();
                if (hideMS)
                {
					mainForm.panelDataNavig.clearDataNavig();
                    mainForm.SetMeasureTxt(null);
                    ClearVeliciny();
                }
            }
			catch (Exception e)
			{
				log.Error("Unexpected exception.", e);
				return false;
			}
            return true;
        }

        /// <summary>
        /// A focused node whose TreeList is null has been removed; focus moves to the first root
        /// node, or to none when the tree is empty.
        /// </summary>
        private void FixFocusedNode()
        {
            if (InstrumentList.FocusedNode != null && InstrumentList.FocusedNode.TreeList == null)
            {
                if (InstrumentList.Nodes.Count > 0)
                    InstrumentList.SetFocusedNode(InstrumentList.Nodes[0]);
                else
                    InstrumentList.SetFocusedNode(null);
            }
        }

        /// <summary>
        /// Orders nodes by Level first, then by ascending Id. A level-1 node sorts before a level-2
        /// node whatever their Ids, and equal Ids on one level compare as 0.
        /// </summary>
        private int SortById(TreeListNode A, TreeListNode B)
        {
            if (A.Level != B.Level)
                return (A.Level <= B.Level) ? -1 : 1;

            
            return (A.Id <= B.Id) ? ((A.Id != B.Id) ? -1 : 0) : 1;
        }

        #endregion
    }
}
