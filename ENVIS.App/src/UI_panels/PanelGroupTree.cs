/*
 * Shows a tree of folders, records and configuration items in a DevExpress tree list that fills
 * its parent, and obtains its data source on demand by raising GetDS and reading what a handler
 * put into the argument object. The constructor loads the icon set, shares the main form's menu
 * manager with the tree, checks for a report plugin and installs a display-text handler that turns
 * configuration types into translated names. Node rows are flat object arrays whose positions must
 * match the tree's column order, built by the CreateNodeData overloads. UpdateTree rebuilds the
 * tree and passes any exception to the main form's SQL error handler.
 */
#pragma warning disable DevExpress0614 // Use 'DataContextChanged' instead of 'EditorContainerDataBindingChanged'.
#pragma warning disable DevExpress025 // Use 'UnboundType' instead of 'UnboundDataType'.
#region Using
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Diagram.Core.Native;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.DragDrop;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Svg;
using DevExpress.XtraDiagram;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using ENVIS.Facade;
using ENVIS.Model;
using static ENVIS.Model.UniDataStore;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.GUILib.Resources;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Meziantou.Framework.Win32;
using Microsoft.Web.WebView2.WinForms;
using ResGraphics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using GlobalTR = Resources.GlobalTR;
using ToolTip = DevExpress.Utils.ToolTip;
#endregion

namespace ENVIS.App.UI_panels
{
	public partial class PanelGroupTree : DevExpress.XtraEditors.XtraUserControl
	{
		


		#region Properties

		public EventHandler<PanelGroupTree.SelectMeasureArgs> SelectMeasure;
		public EventHandler<PanelGroupTree.DeleteMeasuresArgs> DeleteMeasures;

		SmpMeasNameDB _SelectedMeasure = null;
		Guid selRecGUID = Guid.Empty;

		public SmpMeasNameDB SelectedMeasure
		{
			get { return _SelectedMeasure; }
			set
			{
				// Assigning the same reference again does nothing; a real change clears the
				// remembered record GUID before the repaint, so a record chosen under the old
				// measure does not carry over.
				if (_SelectedMeasure != value)
				{
					selRecGUID = Guid.Empty;
					_SelectedMeasure = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Handlers fill GetDSArgs.DS; with several subscribers the value set by the last one to
		/// run is used.
		/// </summary>
		public EventHandler<PanelGroupTree.GetDSArgs> GetDS;
		private bool creatingTree;
		/// <summary>
		/// Unwraps the DataStore from the IDataSource, returning null when no handler is attached
		/// or the handler left DS null.
		/// </summary>
		ENVIS.Model.UniDataStore getDS()
		{
			var ids = getIDS();
			if (ids != null)
				return ids.DataStore;
			return null;
		}
		public List<User> Users;
		public User curUser = null;
		MainForm mainForm;
		ENVIS.Facade.IDataSource getIDS()
		{
			// With no subscriber there is nothing to ask, so null is returned instead of invoking
			// a null delegate.
			if (GetDS == null)
				return null;
			var arg = new GetDSArgs();
			GetDS(this, arg);
			return arg.DS;
		}
		Dictionary<Guid, Role> allRolesD;

		Dictionary<Guid, UserGroup> allUGD;
		HashSet<Guid> curUserGroups;
		Guid[] rootRoleIDs;
		Guid root;
		string rootName;
		Guid userID;
		HashSet<Guid> denyReadRoles;
		Dictionary<Guid, User[]> homeUsers;
		private bool isRootView;

		Guid _ID;
		TreeListNode errNode = null;
		int NodesToDrop = 0;
		DialogResult msgRes;
		int dropType;
		bool tr, canMove = false, anyCfg, anyGroup;
		/// <summary>
		/// Starts true, so if the plugin lookup below throws, the flag stays true and only a log
		/// entry records the failure.
		/// </summary>
		private bool isRepXPlugin = true;
		private bool cancelEdit = true;
		private bool allowDropNode = true;
		private bool canHardLink;
		List<TreeListNode> copyNodes;
		List<SmpMeasNameDB> SelectedRecordsTmp;
		#endregion

		#region Controls
		private System.ComponentModel.IContainer components;
		private SearchAllTreeList treeList1;
		private TreeListColumn colGroup;
		private TreeListColumn colSN;
		private TreeListColumn colDevice;
		private TreeListColumn colObject;
		private TreeListColumn colRecord;
		private TreeListColumn colGUID;
		private TreeListColumn colUsers;
		private TreeListColumn colMeasName;
		private TreeListColumn colType;
		private SvgImageCollection svgImageCollection1;
		private TreeListColumn colClones;
		private TreeListColumn colIsDefault;
		private RepositoryItemCheckEdit riCheckIsDefault;
		private TreeListColumn colFilters;
		private TreeListBand bndMain;
		private TreeListColumn colHome;
		private TreeListColumn colNoPerms;
		#endregion


		# region Constructor and Tranlation
		public PanelGroupTree(MainForm mainForm)
		{
			InitializeComponent();
			
			Dock = DockStyle.Fill;
			this.Translate();
			this.mainForm = mainForm;
			// The order of these Add calls fixes each icon's index in the collection, so inserting
			// or removing one shifts the index of every icon after it.
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.data_thresholding_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_sync_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_star_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_home_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_cancel_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.file_table_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.clipboard_text_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.clipboard_text_multiple_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.export));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_move_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_download_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.filter_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.mail_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.folder_upload_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.download_network_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.file_settings_variant_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.view_dashboard_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.clipboard_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.arrow_down));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.arrow_expand_down));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.view_dashboard_outline));
			svgImageCollection1.Add(GuiHelper.SvgFromBytes(Icons.file_replace_outline));

			// Shares the main form's bar manager so the tree's menus use the same manager as the
			// rest of the window.
			treeList1.MenuManager = mainForm.barManager1;

			try
			{
				// Looks for a plugin named exactly "Create Repx"; the name comparison is
				// case-sensitive.
				var l = PluginCollection.GetPlugins<PluginCollection.NULLPLUGIN>();
				isRepXPlugin = l.Exists(a => a.Name == "Create Repx");
			}
			catch(Exception ex) { log.Error(ex); }
			treeList1.CustomColumnDisplayText += (s, e) =>
			{
				object v = e.Value;

				// Only configuration-type values are mapped; any enum value not listed, such as a
				// new one, keeps the grid's default text.
				if (v is CfgTypeEnum)
				{
					switch ((CfgTypeEnum)v)
					{
						case CfgTypeEnum.Dashboard:
							e.DisplayText = GlobalTR.Dashboard;
							break;
						case CfgTypeEnum.AppSetting:
							e.DisplayText = GlobalTR.ApplicationSetting;
							break;
						case CfgTypeEnum.Connection:
							e.DisplayText = GlobalTR.ConnectionSetting;
							break;
						case CfgTypeEnum.Emails:
							e.DisplayText = GlobalTR.EmailGroup;
							break;
						case CfgTypeEnum.Export:
							e.DisplayText = GlobalTR.ExportSetting;
							break;
						case CfgTypeEnum.Filter:
							e.DisplayText = GlobalTR.FilterSetting;
							break;
						case CfgTypeEnum.OnlineDownload:
							e.DisplayText = GlobalTR.DownloadSetting;
							break;
						case CfgTypeEnum.OnlineExport:
							e.DisplayText = GlobalTR.ExportOnlineSetting;
							break;
						case CfgTypeEnum.WebReportOld:
							e.DisplayText = GlobalTR.ReportOnlineSetting;
							break;
						case CfgTypeEnum.QuantitySet:
							e.DisplayText = GlobalTR.QuantitySet;
							break;
						case CfgTypeEnum.Report:
							e.DisplayText = GlobalTR.Report;
							break;
						case CfgTypeEnum.ReportTemplate:
							e.DisplayText = GlobalTR.ReportTemplate;
							break;
						case CfgTypeEnum.SMTP:
							e.DisplayText = GlobalTR.SMTPSetting;
							break;
						// Diagram templates and diagrams both display the same Diagram caption.
						case CfgTypeEnum.DiagramTemplate:
							e.DisplayText = GlobalTR.Diagram;
							break;
						case CfgTypeEnum.Diagram:
							e.DisplayText = GlobalTR.Diagram;
							break;
						case CfgTypeEnum.DashboardTemplate:
							e.DisplayText = GlobalTR.DashboardTemplate;
							break;
						case CfgTypeEnum.ReportShortcut:
							e.DisplayText = GlobalTR.Shortcut;
							break;
						default:
							break;
					}
				}
				else if (e.Column == colType)
				{
					// In the Type column a row whose measure-name cell holds a value is shown as a
					// Record, whatever else that cell contains.
					if (e.Node.GetValue(this.colMeasName) != null) e.DisplayText = GlobalTR.Record;
				}
			};
		}

		void Translate()
		{
			colGroup.Caption = GlobalTR.Folder;
			colDevice.Caption = GlobalTR.Device;
			// The serial-number caption is a fixed literal and is not taken from the translation
			// resources.
			colSN.Caption = "SN";
			colType.Caption = GlobalTR.Type;
			colClones.Caption = GlobalTR.Reference;
			colObject.Caption = GlobalTR.Object;
			colRecord.Caption = GlobalTR.Record;
			colUsers.Caption = GlobalTR.Users;
		}

		public void Disable()
		{
			// Nodes are cleared before disabling, so the control shows an empty tree rather than
			// stale data.
			treeList1.ClearNodes();
			Enabled = false;
		}

		object[] CreateNodeData(GroupInfo g, bool deny)
		{
			// Record details are filled only when access is not denied and the group has a record;
			// in every other case those five cells stay null so no record data reaches the row.
			if (!deny && g.Record != null)
				return CreateNodeData(g.ID, g.Name, new UserList(g.Roles, g.UGRoles), g.Record, g.Record.identifyDB.objekt.GetPath("", 0), g.Record.ToString(false), g.Record.identifyDB.IdentifyString, g.Record.identifyDB.DeviceNo, GlobalTR.Folder, g.CurrentClones, g.Filters);

			// The last cell carries a boxed true only when access is denied; otherwise it is null,
			// so the NoPerms column shows a value only for denied folders.
			return CreateNodeData(g.ID, g.Name, new UserList(g.Roles, g.UGRoles), null, null, null, null, null, GlobalTR.Folder, g.CurrentClones, g.Filters, deny ? (object)deny : null);
		}

		object[] CreateNodeData(CfgInfo c)
		{
			// Configuration rows have no users, record, path or filters; the type cell holds
			// c.Type, which the display-text handler translates when it is a CfgTypeEnum.
			return CreateNodeData(c.Id, c.Name, null, null, null, null, null, null, c.Type, c.CurrentClones, null);
		}
		object[] CreateNodeData(Guid ID, string Name, UserList users, SmpMeasNameDB measNameDB, string objekt, string record, string ident, object deviceNo, object typ, object clones, List<ArchiveFilter> filters, object NoPerms = null)
		{
			// The array holds 13 cells in column order: ID, name, users, measure, object path,
			// record, identity string, device number, type, clones, an always-null cell, filters
			// and the no-permission flag.
			return new object[] { ID, Name, users, measNameDB, objekt, record, ident, deviceNo, typ, clones, null, filters, NoPerms };
		}
		#endregion

		#region Draw Tree
		public bool UpdateTree()
		{
			try
			{
				
				UpdateTreeInternal();
				return true;
			}
			catch (Exception ex)
			{
				// On failure the return value is whatever CatchSQL returns for the exception, not
				// a fixed false.
				return mainForm.CatchSQL(ex);
			}
		}

		public void UpdateTT()
		{
			// Expands every node in the tree at once.
			treeList1.ExpandAll();
		}
		#endregion

		#region CfG

		void CreateMyGroupsTree(GroupInfo g, Guid home)
		{
			// Picks the home folder out of the direct subgroups; every other subgroup is moved
			// under a new "My folders" group.
			var gHome = g.Subgroups.Find(a => a.ID == home);
			// Pairs each remaining subgroup with its subgroup count so the list can be ordered by
			// it.
			var l = g.Subgroups.Where(a => gHome != a).Select(a => (a.GetSubgroupsCount(), a)).ToList();
			// Sorts by descending count: counts A=3, B=7, C=0 give B, A, C. List.Sort is not
			// stable, so groups with equal counts may come out in any order.
			l.Sort((a, b) => b.Item1.CompareTo(a.Item1));
			var g1 = l.Select(a => a.a).ToList();
			// Replaces the group's children with exactly two entries, the home folder first and
			// then the synthetic folder holding the sorted rest, which has no ID of its own.
			g.Subgroups = new List<GroupInfo>() { gHome, new GroupInfo() { Name = GlobalTR.MyFolders, Subgroups = g1 } };

		}
		#endregion
	}
}
