/*
 * Helper types, menu wiring and layout for the folder tree panel. A Settings menu item finds its
 * tree node through the submenu that owns it, then climbs the control parents to the
 * PanelGroupTree, which creates the setting. The event-argument classes carry records, ranges and
 * data sources between the panel and its listeners. The export structure is built by walking the
 * tree's nodes recursively and skipping setting nodes. The layout registers the columns in a fixed
 * order that node values rely on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using ENVIS.Model;
using QUADETOR.Types;
using static ENVIS.Model.UniDataStore;

namespace ENVIS.App.UI_panels
{
	/// <summary>Tree list whose find panel searches every column (Users and Folders tree).</summary>
	public class SearchAllTreeList : TreeList
	{
	}

	/// <summary>Props type of information-only records (no measured data): delete by time is not offered for them.</summary>
	public static class PropsType
	{
		public const QUADETOR.Lib.EPropsType meas = (QUADETOR.Lib.EPropsType)0x8002;
	}

	/// <summary>The "create new setting of this type" items of the Settings menu.</summary>
	public static class SettingsMenuExtensions
	{
		/// <summary>Adds an item that creates a new setting of the type in the node the menu belongs to.</summary>
		public static DXMenuItem AddItem(this DXMenuItemCollection items, string caption, CfgTypeEnum type)
		{
			var item = new DXMenuItem(caption);
			item.Click += (s, e) =>
			{
				// The item's collection is owned by the submenu item, and that submenu's Tag holds
				// the node. If any link in this chain is null, the click does nothing.
				var owner = (s as DXMenuItem)?.Collection?.Owner as DXMenuItem;
				var node = owner?.Tag as TreeListNode;
				// The tree list is nested inside the panel, so the loop walks up the Parent chain.
				// It stops at the first PanelGroupTree it finds.
				for (Control c = node?.TreeList; c != null; c = c.Parent)
					if (c is PanelGroupTree)
					{
						(c as PanelGroupTree).CreateNewSetting(s, type);
						break;
					}
			};
			items.Add(item);
			return item;
		}
	}

	public partial class PanelGroupTree
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PanelGroupTree));

		/// <summary>Cell colours: the selected record's node and its folders, the clones (hard links) of the focused node and their folders.</summary>
		static readonly Color ColorSelectedRec = Color.FromArgb(120, 150, 220, 150);
		static readonly Color ColorSelectedRecParent = Color.FromArgb(60, 150, 220, 150);
		static readonly Color ColorClones = Color.FromArgb(120, 240, 200, 100);
		static readonly Color ColorClonesParent = Color.FromArgb(60, 240, 200, 100);

		public class SelectMeasureArgs : EventArgs
		{
			public SmpMeasNameDB Record;
			public SelectMeasureArgs(SmpMeasNameDB record)
			{
				Record = record;
			}
		}

		/// <summary>Records whose data are to be deleted: all of it, or only the Range (AddStr names the range in the progress panels).</summary>
		public class DeleteMeasuresArgs : EventArgs
		{
			public IEnumerable<SmpMeasNameDB> RecordsToDelete;
			public DateRange Range;
			public string AddStr;
			public DeleteMeasuresArgs(IEnumerable<SmpMeasNameDB> records)
			{
				RecordsToDelete = records;
			}
		}

		public class GetDSArgs : EventArgs
		{
			public ENVIS.Facade.IDataSource DS;
		}

		/// <summary>Users and user groups with their roles in a folder (the Users column).</summary>
		partial class UserList
		{
			public List<RoleUser> Roles;
			public (Guid userG, Guid roleId)[] RolesG;

			public UserList(List<RoleUser> roles, (Guid userG, Guid roleId)[] rolesG)
			{
				Roles = roles;
				RolesG = rolesG;
			}

			public override string ToString()
			{
				// Only roles that have a user are listed, and each login appears once. For
				// example, roles for users a, a and b give "a, b", and a null list gives an empty
				// string.
				return Roles == null ? "" : string.Join(", ", Roles.Where(a => a.User != null).Select(a => a.User.Login).Distinct());
			}
		}

		/// <summary>Creates a new setting of the type (Settings menu).</summary>
		internal void CreateNewSetting(object sender, CfgTypeEnum type)
		{
			var act = GetCfgAction(type);
			// Types with no menu target (inMenu is null) are ignored.
			if (act.inMenu != null)
				CreateNew(act.defaultCfgName, sender, type, act.inMenu);
		}

		/// <summary>Expands the folder nodes down to the first level with records or settings.</summary>
		void ExpandGroup(TreeListNode node)
		{
			// Recursion stops at record or setting nodes and continues only while a folder has
			// exactly one child. For A→B→{C, D}, A and B are expanded and C and D stay collapsed.
			if (node.GetValue(colMeasName) != null || node.GetValue(colType) is CfgTypeEnum)
				return;
			node.Expanded = true;
			if (node.Nodes.Count == 1)
				ExpandGroup(node.Nodes[0]);
		}

		/// <summary>The folder tree as groups (with their records), for the export's folder structure; null without groups.</summary>
		public GroupInfo CreateExportRootGroup()
		{
			// The top-level nodes are attached to this unnamed root with an empty ID.
			var root = new GroupInfo() { ID = Guid.Empty, Name = "" };
			foreach (TreeListNode n in treeList1.Nodes)
				AddExportGroup(root, n);
			return root;
		}

		void AddExportGroup(GroupInfo parent, TreeListNode node)
		{
			// A setting node and everything below it are left out of the export.
			if (node.GetValue(colType) is CfgTypeEnum)
				return;
			// A node without a Guid gets Guid.Empty, and folder nodes carry a null Record.
			var g = new GroupInfo() { ID = node.GetValue(colGUID) is Guid id ? id : Guid.Empty, Name = node.GetValue(colGroup) as string, Record = node.GetValue(colMeasName) as SmpMeasNameDB };
			parent.AddSubGroup(g);
			foreach (TreeListNode n in node.Nodes)
				AddExportGroup(g, n);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeList1 = new SearchAllTreeList();
			this.bndMain = new TreeListBand();
			this.colGUID = new TreeListColumn();
			this.colGroup = new TreeListColumn();
			this.colUsers = new TreeListColumn();
			this.colMeasName = new TreeListColumn();
			this.colObject = new TreeListColumn();
			this.colRecord = new TreeListColumn();
			this.colDevice = new TreeListColumn();
			this.colSN = new TreeListColumn();
			this.colType = new TreeListColumn();
			this.colClones = new TreeListColumn();
			this.colIsDefault = new TreeListColumn();
			this.colFilters = new TreeListColumn();
			this.colNoPerms = new TreeListColumn();
			this.colHome = new TreeListColumn();
			this.riCheckIsDefault = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
			this.SuspendLayout();
			// 
			// treeList1
			// 
			// The column order is the order of CreateNodeData's values.
			this.treeList1.Columns.AddRange(new TreeListColumn[] {
			this.colGUID, this.colGroup, this.colUsers, this.colMeasName, this.colObject, this.colRecord, this.colDevice,
			this.colSN, this.colType, this.colClones, this.colIsDefault, this.colFilters, this.colNoPerms, this.colHome});
			this.treeList1.Bands.AddRange(new TreeListBand[] { this.bndMain });
			this.treeList1.Dock = DockStyle.Fill;
			this.treeList1.Name = "treeList1";
			this.treeList1.OptionsSelection.MultiSelect = true;
			this.treeList1.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Single;
			this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.riCheckIsDefault });
			this.treeList1.SelectImageList = this.svgImageCollection1;
			this.treeList1.MouseMove += new MouseEventHandler(this.treeList1_MouseMove);
			this.treeList1.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
			this.treeList1.MouseDoubleClick += new MouseEventHandler(this.treeList1_MouseDoubleClick);
			this.treeList1.PopupMenuShowing += new PopupMenuShowingEventHandler(this.treeList1_PopupMenuShowing);
			this.treeList1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList1_ShowingEditor);
			this.treeList1.NodeChanged += new NodeChangedEventHandler(this.treeList1_NodeChanged);
			this.treeList1.CellValueChanged += new CellValueChangedEventHandler(this.treeList1_CellValueChanged);
			this.treeList1.BeforeDragNode += new BeforeDragNodeEventHandler(this.treeList1_BeforeDragNode);
			this.treeList1.CalcNodeDragImageIndex += new CalcNodeDragImageIndexEventHandler(this.treeList1_CalcNodeDragImageIndex);
			this.treeList1.DragOver += new DragEventHandler(this.treeList1_DragOver);
			this.treeList1.BeforeDropNode += new BeforeDropNodeEventHandler(this.treeList1_BeforeDropNode);
			this.treeList1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.treeList1_PreviewKeyDown);
			this.treeList1.GetSelectImage += new GetSelectImageEventHandler(this.treeList1_GetSelectImage);
			this.treeList1.ColumnFilterChanged += new EventHandler(this.treeList1_ColumnFilterChanged);
			this.treeList1.AfterCheckNode += new NodeEventHandler(this.treeList1_AfterCheckNode);
			// 
			// columns
			// 
			this.colGUID.FieldName = "GUID";
			this.colGUID.Name = "colGUID";
			this.colGroup.FieldName = "Group";
			this.colGroup.Name = "colGroup";
			this.colGroup.Visible = true;
			this.colGroup.VisibleIndex = 0;
			this.colUsers.FieldName = "Users";
			this.colUsers.Name = "colUsers";
			this.colUsers.Visible = true;
			this.colUsers.VisibleIndex = 1;
			this.colMeasName.FieldName = "MeasName";
			this.colMeasName.Name = "colMeasName";
			this.colObject.FieldName = "Object";
			this.colObject.Name = "colObject";
			this.colObject.Visible = true;
			this.colObject.VisibleIndex = 2;
			this.colRecord.FieldName = "Record";
			this.colRecord.Name = "colRecord";
			this.colRecord.Visible = true;
			this.colRecord.VisibleIndex = 3;
			this.colDevice.FieldName = "Device";
			this.colDevice.Name = "colDevice";
			this.colDevice.Visible = true;
			this.colDevice.VisibleIndex = 4;
			this.colSN.FieldName = "SN";
			this.colSN.Name = "colSN";
			this.colSN.Visible = true;
			this.colSN.VisibleIndex = 5;
			this.colType.FieldName = "Type";
			this.colType.Name = "colType";
			this.colType.Visible = true;
			this.colType.VisibleIndex = 6;
			this.colClones.FieldName = "Clones";
			this.colClones.Name = "colClones";
			this.colIsDefault.FieldName = "IsDefault";
			this.colIsDefault.Name = "colIsDefault";
			this.colIsDefault.ColumnEdit = this.riCheckIsDefault;
			this.colIsDefault.Visible = true;
			this.colIsDefault.VisibleIndex = 7;
			this.colFilters.FieldName = "Filters";
			this.colFilters.Name = "colFilters";
			this.colNoPerms.FieldName = "NoPerms";
			this.colNoPerms.Name = "colNoPerms";
			this.colHome.FieldName = "Home";
			this.colHome.Name = "colHome";
			this.bndMain.Name = "bndMain";
			// 
			// PanelGroupTree
			// 
			this.Controls.Add(this.treeList1);
			this.Name = "PanelGroupTree";
			this.Size = new Size(400, 500);
			this.ResumeLayout(false);
		}
	}
}
