using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace ENVIS.App.UI_panels
{
	/// <summary>Image indices of the object list (device and faded device).</summary>
	public enum TreeListImages { InstrumentList = 0, InstrumentListFaded = 1 }

	/// <summary>Collection (archive) numbers of quantities: the PQ event archive lists events, not values.</summary>
	public enum CollectionType : byte { Main = 0, Events = (byte)SmpArchiveTypes.PQEvent }

	/// <summary>Archive numbers of the special (event) archives of the universal devices.</summary>
	public static class SpecArchives
	{
		/// <summary>Config is no archive number (the configurations are kept apart from the archives): no archive tree is built for it.</summary>
		public enum eSMPArchiveType : byte { Main = 0, PQMain = 4, PQEvent = 5, Config = 255 }
	}

	/// <summary>
	/// Bit of the device type marking three-phase electronic meters (TEP 565): their analog
	/// quantities are shown. The project names no value; the high bit of the byte is taken.
	/// </summary>
	public enum EDeviceTypeDB : byte { ThreePhaseElectronic = 0x80 }

	/// <summary>Property-type codes of devices: nZInform records (0x8002) hold no data to delete by time.</summary>
	public enum DataPropertyDivType { nZInform = 0x8002 }

	/// <summary>Enables or disables the main window while a long action runs.</summary>
	public static class StaticFunctions
	{
		public static void disable(Control c)
		{
			if (c != null) c.Enabled = false;
		}

		public static void enable(Control c)
		{
			if (c != null) c.Enabled = true;
		}
	}

	public partial class PanelTree
	{
		/// <summary>The quantity (values) tree.</summary>
		public TreeList ValueList { get { return ValuesList; } }

		/// <summary>True while an editor of the tree is open (Escape closes it, not the window).</summary>
		public bool EscapeWanted;
		bool hiddenInstrumentList;

		/// <summary>With groups (Users and Folders) the object list is hidden and the groups tree is used.</summary>
		public bool HiddenInstrumentList
		{
			get { return hiddenInstrumentList; }
			set
			{
				hiddenInstrumentList = value;
				InstrumentList.Visible = !value;
			}
		}

		public void Zobraz_pristroje(bool AutoSelectMeasure)
		{
			Zobraz_pristroje(AutoSelectMeasure, int.MinValue, null);
		}

		/// <summary>Rebuilds the object list keeping the selected record.</summary>
		public void RefreshInstrumentList()
		{
			Zobraz_pristroje(false, int.MinValue, mainForm.panelDataNavig.MeasureSelected, true);
		}

		/// <summary>Rebuilds the object list after the groups tree changed.</summary>
		public void RefreshByGroups()
		{
			RefreshInstrumentList();
		}

		/// <summary>The selected nodes' objects of type T; an object or device stands for all its records.</summary>
		public List<T> GetSelectedObjects<T>() where T : class
		{
			var list = new List<T>();
			foreach (TreeListNode node in InstrumentList.Selection)
				AddObjects(node, list);
			return list;
		}

		void AddObjects<T>(TreeListNode node, List<T> list) where T : class
		{
			var o = node.GetValue("Objekt") as T;
			if (o != null)
			{
				if (!list.Contains(o)) list.Add(o);
				return;
			}
			foreach (TreeListNode n in node.Nodes)
				AddObjects(n, list);
			// Nodes built on demand (by time) have no children yet: the records come from the data source.
			if (node.Nodes.Count == 0 && typeof(T) == typeof(SmpMeasNameDB))
			{
				SmpMeasNameDB[] recs = null;
				var obj = node.GetValue("Objekt");
				if (obj is SmpIdentifyDB) recs = MainForm.dataSource?.GetRecords(obj as SmpIdentifyDB);
				else if (obj is SmpObjectDB) recs = MainForm.dataSource?.GetRecords(obj as SmpObjectDB);
				if (recs != null)
					foreach (var r in recs)
						if (!list.Contains(r as T)) list.Add(r as T);
			}
		}

		/// <summary>
		/// The archive types of the records, and for each whether every record has data in it; the
		/// descriptions are those of the first record that has the type.
		/// </summary>
		public void GetArchives(List<SmpMeasNameDB> records, out List<SmpArchiveTypes> types, out List<bool> allowed, out List<ArchDescriptionDB> descriptions)
		{
			types = new List<SmpArchiveTypes>();
			allowed = new List<bool>();
			descriptions = new List<ArchDescriptionDB>();
			if (records == null)
				return;
			foreach (var rec in records)
			{
				if (rec == null || rec.identifyDB == null) continue;
				foreach (var arch in ArchDescriptionDB.GetArchiveList(rec.identifyDB))
				{
					if (arch == null || arch.archType == null) continue;
					var t = (SmpArchiveTypes)arch.ArchNum;
					bool has = MainForm.dataSource.GetRowsCount(rec, arch) > 0;
					int i = types.IndexOf(t);
					if (i < 0)
					{
						types.Add(t);
						allowed.Add(has);
						descriptions.Add(arch);
					}
					else if (has)
						allowed[i] = true;
				}
			}
		}

		/// <summary>
		/// The export-setting menu lists the archives of the selected records in a checked list, checked when a record has
		/// data in the archive; its last item runs the export setting on the checked archives.
		/// </summary>
		void setExportedArchive(ToolStripMenuItem item, List<SmpMeasNameDB> records, List<SmpArchiveTypes> types, List<bool> allowed)
		{
			item.Enabled = records != null && records.Count > 0 && allowed.Any(a => a);
			item.DropDownItems.Clear();
			var list = new CheckedListBox() { CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false, Width = 220, Font = item.Font };
			for (int i = 0; i < types.Count; i++)
				list.Items.Add(ArchDescriptionDB.GetName((byte)types[i]), allowed[i]);
			list.Height = list.PreferredHeight;
			item.DropDownItems.Add(new ToolStripControlHost(list));
			item.DropDownItems.Add(new ToolStripSeparator());
			item.DropDownItems.Add(new ToolStripMenuItem(GlobalTR.Export, null, (s, e) =>
			{
				var arch = list.CheckedIndices.Cast<int>().Select(i => types[i]).ToArray();
				if (arch.Length > 0 && ValuesList.FocusedNode != null) ExportSet(ValuesList.FocusedNode, GetNodeStr(ValuesList.FocusedNode), true, arch);
			}));
		}

		/// <summary>Text of "Export Selected Quantities"; valid when quantities and records are selected.</summary>
		string SetExportQuantsMenu(out bool valid)
		{
			valid = ValuesList.Nodes.Cast<TreeListNode>().Any(n => n.Tag is ArchDescriptionDB && n.CheckState != CheckState.Unchecked)
				&& GetSelectedObjects<SmpMeasNameDB>().Count > 0;
			return GlobalTR.Export;
		}

		#region Archives of an object by time (views 2 and 3)
		static void AddArchiveTypes(ref List<ArchDescriptionDB> types, ArchDescriptionDB[] list)
		{
			if (list == null) return;
			foreach (var a in list)
				if (a != null && !types.Any(t => t.ArchNum == a.ArchNum && t.archType == a.archType))
					types.Add(a);
		}

		/// <summary>True when some record of the object has data between from and to.</summary>
		bool exist(ObjectInfo info, DateTime from, DateTime to)
		{
			var range = new DateRange(from, to);
			foreach (var rec in info.records)
				foreach (var arch in info.types)
					if (MainForm.dataSource.ExistSomeArchives(rec, arch, range))
						return true;
			return false;
		}

		/// <summary>The records of the object that have data in the range.</summary>
		SmpMeasNameDB[] GetRecords(ObjectInfo info, DateRange range)
		{
			return info.records.Where(rec => info.types.Any(arch => MainForm.dataSource.ExistSomeArchives(rec, arch, range))).ToArray();
		}

		/// <summary>First day of the week that contains the date (week starting on firstDay).</summary>
		static DateTime getFirstDayInWeek(DateTime date, DayOfWeek firstDay)
		{
			int diff = ((int)date.DayOfWeek - (int)firstDay + 7) % 7;
			return date.Date.AddDays(-diff);
		}
		#endregion

		#region Bookmarks, export and filter setting trees
		void InitFilterDefaultTree()
		{
			try
			{
				filterDEF = SettingTreeNode.LoadNodes(new MemoryStream(QUADETOR.GUILib.Properties.Resources.DefaultFilter), "FILTER");
			}
			catch (Exception e) { log.Error("Cant' read filter settings", e); }
		}

		static string UserSettingFile(string ext)
		{
			return Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User" + ext;
		}

		/// <summary>Adds a setting tree (root, default, user, data source folders) like the report tree.</summary>
		TreeListNode AddSettingTree(string caption, string id, string kind, string userExt, string dsName, SettingTreeNode def, string userId, string dsId)
		{
			SettingTreeNode childnodesUser = null;
			SettingTreeNode childnodesDS = null;
			try
			{
				string fileName = UserSettingFile(userExt);
				if (File.Exists(fileName))
					using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						childnodesUser = SettingTreeNode.LoadNodes(fs, kind);
			}
			catch (Exception e) { log.Error("Cant' read settings " + kind, e); }
			try
			{
				childnodesDS = SettingTreeNode.LoadNodes(MainForm.dataSource.LoadSetting<ENVISSettings>(dsName, out _, false, null), kind);
			}
			catch (Exception e) { if (UniDataStoreDB.IsOfflineEx(e)) throw; log.Error("Cant' read settings " + kind, e); }
			TreeListNode root = ValuesList.AppendNode(new object[] { caption, id, true, false, true }, null);
			if (def != null)
			{
				TreeListNode defFolder = ValuesList.AppendNode(new object[] { GlobalTR.Default, id + "DEF", true, false, true }, root);
				SetRepNodes(def, defFolder, ValuesList);
			}
			TreeListNode folder = ValuesList.AppendNode(new object[] { GlobalTR.User_DEFINED, userId, true, false, true }, root);
			SetRepNodes(childnodesUser, folder, ValuesList);
			string DisplayedStr = string.IsNullOrEmpty(mainForm.SourceText) ? GlobalTR.DataSource : GlobalTR.DataSource + " - " + mainForm.SourceText;
			folder = ValuesList.AppendNode(new object[] { DisplayedStr, dsId, true, false, true }, root);
			SetRepNodes(childnodesDS, folder, ValuesList);
			return root;
		}

		void AddComTree()
		{
			comNode = AddSettingTree(GlobalTR.Bookmarks, "COM", "COMM", ".EnvBookmarks", "Bookmarks.EnvBookmarks", null, "COMUSER", "COMDS");
		}

		void AddExportTree()
		{
			exportNode = AddSettingTree(GlobalTR.Export, "EXPORT", "EXPORT", ".EnvExports", "Exports.EnvExports", null, "EXPORTUSER", "EXPORTDS");
		}

		void AddFilterTree()
		{
			filterNode = AddSettingTree(GlobalTR.Filter, "FILTER", "FILTER", ".EnvFilters", "Filters.EnvFilters", filterDEF, "FILTERTUSER", "FILTERTDS");
		}

		void SaveSettingNodeUser(TreeListNode root, string userId, string kind, string userExt)
		{
			try
			{
				var folder = root == null ? null : root.Nodes.Cast<TreeListNode>().FirstOrDefault(n => n.GetValue("ID") as string == userId);
				if (folder != null)
					using (var fs = new FileStream(UserSettingFile(userExt), FileMode.Create))
						GetRepNode(folder).SaveNodes(fs, kind);
			}
			catch (Exception e) { log.Error(e.Message, e); }
		}

		void SaveSettingNodeDS(TreeListNode root, string dsId, string kind, string dsName)
		{
			try
			{
				MainForm.dataSource.SetUnsavedChange();
				var folder = root == null ? null : root.Nodes.Cast<TreeListNode>().FirstOrDefault(n => n.GetValue("ID") as string == dsId);
				if (folder != null)
					GetRepNode(folder).SaveNodes(MainForm.dataSource.SaveSetting<ENVISSettings>(dsName, null, null), kind);
			}
			catch (Exception ex) { mainForm.CatchSQL(ex, null); }
		}

		void SaveComNodeUser() { SaveSettingNodeUser(comNode, "COMUSER", "COMM", ".EnvBookmarks"); }
		void SaveComNodeDS() { SaveSettingNodeDS(comNode, "COMDS", "COMM", "Bookmarks.EnvBookmarks"); }
		void SaveExportNodeUser() { SaveSettingNodeUser(exportNode, "EXPORTUSER", "EXPORT", ".EnvExports"); }
		void SaveExportNodeDS() { SaveSettingNodeDS(exportNode, "EXPORTDS", "EXPORT", "Exports.EnvExports"); }
		void SaveFilterNodeUser() { SaveSettingNodeUser(filterNode, "FILTERTUSER", "FILTER", ".EnvFilters"); }
		void SaveFilterNodeDS() { SaveSettingNodeDS(filterNode, "FILTERTDS", "FILTER", "Filters.EnvFilters"); }

		internal void AddNewSettingExportByPath(int DS, string Name, string nset)
		{
			if (exportNode != null)
				AddNewSettingByPath(exportNode.Nodes[exportNode.Nodes.Count - (DS == 0 ? 2 : 1)], Name, nset);
		}

		internal void AddNewSettingFilterByPath(int DS, string Name, string nset)
		{
			if (filterNode != null)
				AddNewSettingByPath(filterNode.Nodes[filterNode.Nodes.Count - (DS == 0 ? 2 : 1)], Name, nset);
		}

		/// <summary>Path of the node in its tree (names from the root).</summary>
		string GetNodeStr(TreeListNode node)
		{
			var names = new List<string>();
			for (var n = node; n != null; n = n.ParentNode)
				names.Insert(0, n.GetValue("Text") as string);
			return string.Join("\\", names);
		}

		/// <summary>Bookmark: the stored tickets (comments) are shown in the comments panel and their graph opened.</summary>
		void OpenConversation(TreeListNode node)
		{
			var data = node.GetValue("ID") as string;
			if (data == null || data.Length <= 25) return;
			Ticket[] tickets;
			using (var sr = new StringReader(data))
				tickets = new XmlSerializer(typeof(Ticket[])).Deserialize(sr) as Ticket[];
			if (tickets == null) return;
			mainForm.RefreshTicketsInCommentPanel(tickets.ToList());
			foreach (var t in tickets)
				mainForm.AddNewGrafTicket(t);
		}

		/// <summary>Stores the tickets as a new bookmark in the user's bookmarks.</summary>
		public void TicketsToBookmark(IList<Ticket> tickets)
		{
			AddComments(tickets.ToArray(), comNode == null ? null : comNode.Nodes.Cast<TreeListNode>().FirstOrDefault(n => n.GetValue("ID") as string == "COMUSER"));
		}

		void AddComments(Ticket[] tickets, TreeListNode node)
		{
			if (tickets == null || tickets.Length == 0 || comNode == null) return;
			if (node == null || node.RootNode != comNode)
				node = comNode.Nodes.Cast<TreeListNode>().FirstOrDefault(n => n.GetValue("ID") as string == "COMUSER");
			string data;
			using (var ms = new MemoryStream())
			{
				new XmlSerializer(typeof(Ticket[])).Serialize(ms, tickets);
				data = System.Text.Encoding.UTF8.GetString(ms.ToArray());
			}
			ValuesList.AppendNode(new object[] { tickets[0].Title ?? GlobalTR.Comments, data, true, false, true }, node);
			SaveRepQuantNodeChanges(node);
		}

		/// <summary>
		/// Runs the export setting of the node on the selected records, on the given archives or those with data; without
		/// hideSetting (Shift) the setting is first shown in the export-setting form (as the group tree's), whose Save stores
		/// it in the node and whose Continue exports with it.
		/// </summary>
		void ExportSet(TreeListNode node, string path, bool hideSetting, SmpArchiveTypes[] arch = null)
		{
			var data = node.GetValue("ID") as string;
			if (data == null || data.Length <= 25) return;
			ExportConfig config;
			using (var sr = new StringReader(data))
				config = new XmlSerializer(typeof(ExportConfig)).Deserialize(sr) as ExportConfig ?? MainForm.setup.exportConfig;
			if (!hideSetting)
				using (var form = new ExportForm(PluginCollection.GetPluginObjects<IExportPlugin>(), GlobalTR.Continue, node.GetDisplayText("Text")))
				{
					if (!form.SetConfig(config, out bool incompS))
					{
						AdvancedMessageBox.Show(this, string.Format(incompS ? GlobalTR.IncompatibleExportSettingForPlugin0 : GlobalTR.Plugin0WasNotFound, config.Plugin), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					form.SetSaveChanges(string.Format(GlobalTR.SaveSettingTo0, node.GetDisplayText("Text")), new ExportForm.SaveChanges(new SChangesExport(node, this).SaveChanges));
					if (form.ShowDialog(this) != DialogResult.OK) return;
					config = form.Config;
				}
			var records = GetSelectedObjects<SmpMeasNameDB>();
			if (arch == null)
			{
				GetArchives(records, out var types, out var allowed, out _);
				arch = types.Where((t, i) => allowed[i]).ToArray();
			}
			Export.ExportArchive(null, arch, records.ToArray(), records.Cast<IInstrumentList>().ToArray(), mainForm.panelExport, config, MainForm.dataSource, mainForm, selRange);
		}

		/// <summary>
		/// Applies the time filter of the node as the selected interval; without hideSetting (Shift) it is first shown in
		/// the time-filter form (as the group tree's), whose Save stores it in the node and whose OK applies it.
		/// </summary>
		void FilterSet(TreeListNode node, string path, bool hideSetting)
		{
			var data = node.GetValue("ID") as string;
			if (data == null || data.Length <= 25) return;
			var filter = IntervalSetting.LoadFromString(data);
			if (!hideSetting)
			{
				var ds = MainForm.dataSource;
				var records = GetSelectedObjects<SmpMeasNameDB>();
				GetArchives(records, out var types, out var allowed, out _);
				using (var form = new TimeFilterForm(filter, node.GetDisplayText("Text"), records, types.Where((t, i) => allowed[i]).ToList(), ds.DefaultSession, ds.DataStore, ds.GetRows, ds.GetRowsCount))
				{
					form.SetGDesign((Form f, byte[] d, Guid[] c, BtnTypeE b, out Guid id) => { id = Guid.Empty; new SChangesFilter(node, this).SaveChanges(f, form.Config, false); return null; }, path);
					if (form.ShowDialog(this) != DialogResult.OK) return;
					filter = form.Config;
				}
			}
			if (filter != null)
				mainForm.SetInterval(filter);
		}

		/// <summary>Event filter of the checked event quantities (null: all events).</summary>
		DevExpress.Data.Filtering.CriteriaOperator GetEventFilter(List<CurveData> curves)
		{
			return GetEventFilter(curves.Select(c => c.velicina).ToList());
		}

		/// <summary>Event filter of the event kinds checked under the node (null: all events).</summary>
		DevExpress.Data.Filtering.CriteriaOperator GetEventFilter(TreeListNode node)
		{
			var kinds = new List<string>();
			Action<TreeListNode> add = null;
			add = n => { foreach (TreeListNode c in n.Nodes) { if (c.Checked && c.Tag is string) kinds.Add((string)c.Tag); add(c); } };
			add(node);
			return GetEventFilter(kinds);
		}

		/// <summary>
		/// Event filter of the kinds (null: none or all of them): the Type and Phase of the rows Export.FilterPQEvent keeps
		/// for an export of them, asked of it for each event type it knows and each phase.
		/// </summary>
		static DevExpress.Data.Filtering.CriteriaOperator GetEventFilter(List<string> kinds)
		{
			var filter = kinds.Count == 0 ? null : Export.FilterPQEvent.GetFilter(kinds);
			if (filter == null) return null;
			var row = new EventKind();
			var ops = new List<DevExpress.Data.Filtering.CriteriaOperator>();
			foreach (byte type in new byte[] { 1, 2, 3, 8, 9, 10 })
			{
				row.Type = type;
				var phases = Enumerable.Range(0, 256).Select(p => (byte)p).Where(p => { row.Phase = p; return filter.Filter(row); }).ToList();
				if (phases.Count == 256) ops.Add(new DevExpress.Data.Filtering.BinaryOperator("Type", type));
				else if (phases.Count > 0) ops.Add(new DevExpress.Data.Filtering.BinaryOperator("Type", type) & new DevExpress.Data.Filtering.InOperator("Phase", phases));
			}
			return DevExpress.Data.Filtering.GroupOperator.Combine(DevExpress.Data.Filtering.GroupOperatorType.Or, ops.ToArray());
		}

		/// <summary>An event row of a Type and Phase only, to ask Export.FilterPQEvent which events it keeps.</summary>
		[DevExpress.Xpo.NonPersistent]
		class EventKind : UniArchiveBase
		{
			public byte Type, Phase;
			public EventKind() : base(DevExpress.Xpo.Session.DefaultSession) { }
		}
		#endregion

		#region Quantity tree and the report mode
		/// <summary>Report mode: the quantity tree is moved to the main window's report area.</summary>
		public void ValueListToMain()
		{
			ValuesList.Visible = true;
		}

		/// <summary>Called by the report when it is done: the quantity tree is shown again.</summary>
		public void ValueListBack()
		{
			ValuesList.Visible = true;
		}

		/// <summary>Shows or hides the setting trees (reports, bookmarks, export, filters) in the quantity tree.</summary>
		public void AdvNodesVisible(bool visible)
		{
			foreach (var n in new[] { repNode, comNode, exportNode, filterNode })
				if (n != null) n.Visible = visible;
		}
		#endregion

		#region Object list handlers
		private void PanelTree_Enter(object sender, EventArgs e)
		{
			HideIdent();
		}

		private void InstrumentList_Enter(object sender, EventArgs e)
		{
			HideIdent();
		}

		private void InstrumentList_Load(object sender, EventArgs e)
		{
		}

		private void InstrumentList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && InstrumentList.FocusedNode != null)
				SelectMeasure(InstrumentList.FocusedNode);
			else if (e.KeyCode == Keys.Delete)
				deleteObjectToolStripMenuItem_Click(sender, e);
			else if (e.KeyCode == Keys.F5)
				RefreshInstrumentList();
		}

		private void InstrumentList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only the alias column is edited.
			e.Cancel = InstrumentList.FocusedColumn != treeListColumnAlias;
			EscapeWanted = !e.Cancel;
		}

		private void InstrumentList_HiddenEditor(object sender, EventArgs e)
		{
			EscapeWanted = false;
		}

		/// <summary>A changed alias is stored with its object, device or record.</summary>
		private void InstrumentList_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column != treeListColumnAlias) return;
			try
			{
				var o = e.Node.GetValue("Objekt");
				string alias = e.Value as string;
				if (o is SmpObjectDB) (o as SmpObjectDB).Alias = alias;
				else if (o is SmpMeasNameDB) (o as SmpMeasNameDB).Alias = alias;
				else return;
				(o as DevExpress.Xpo.XPBaseObject).Save();
				MainForm.dataSource.SetUnsavedChange();
			}
			catch (Exception ex) { mainForm.CatchSQL(ex, null); }
		}

		/// <summary>View 2 (by time): names are sorted by the time range in the node's tag.</summary>
		private void InstrumentList_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			var r1 = e.Node1.Tag as DateRange;
			var r2 = e.Node2.Tag as DateRange;
			if (r1 != null && r2 != null)
				e.Result = r1.DateMin.CompareTo(r2.DateMin);
			else
				e.Result = string.Compare(e.Value1 as string, e.Value2 as string, StringComparison.CurrentCulture);
		}

		private void InstrumentList_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = curEff;
		}

		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RefreshInstrumentList();
		}

		private void selectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (InstrumentList.FocusedNode != null)
				SelectMeasure(InstrumentList.FocusedNode);
		}

		private void deleteObjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedNodes();
		}

		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Import(null);
		}

		/// <summary>View 1..4 of the object list (Object-Instrument-Measurement, -Time-, -Interval-, Object-Measurement).</summary>
		private void viewToolStrip1_Click(object sender, EventArgs e)
		{
			var items = new[] { viewToolStrip1, viewToolStrip2, viewToolStrip3, viewToolStrip4 };
			int v = Array.IndexOf(items, sender as ToolStripMenuItem);
			if (v < 0) return;
			View = v;
			for (int i = 0; i < items.Length; i++)
				items[i].Checked = i == v;
			QUADETOR.Lib.RegENVIS.writeInt("ObjectList", "View", View);
			Zobraz_pristroje(false, int.MinValue, mainForm.panelDataNavig.MeasureSelected, true);
		}

		private void showAliasColumnToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			treeListColumnAlias.Visible = showAliasColumnToolStripMenuItem.Checked;
		}

		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var node = InstrumentList.FocusedNode;
			var o = node == null ? null : node.GetValue("Objekt");
			selectToolStripMenuItem.Enabled = o != null;
			deleteSelectedItemToolStripMenuItem.Enabled = InstrumentList.Selection.Count > 0;
			showAliasColumnToolStripMenuItem.Checked = treeListColumnAlias.Visible;
			importToolStripMenuItem.Visible = !(MainForm.dataSource is FileDataSource);
			CreateReportMenu(reportsToolStripMenuItem);
			var rec = o as SmpMeasNameDB;
			CreateUniHistoryMenu(showConfigsToolStripMenuItem, rec, rec == null ? null : MainForm.dataSource.DataStore.GetConfs(rec, null, rec.Session), ConfigShow_Click);
			CreateUniHistoryMenu(showStatusToolStripMenuItem, rec, rec == null ? null : MainForm.dataSource.DataStore.GetStatus(rec, null, rec.Session), StatusShow_Click);
		}

		/// <summary>
		/// Show Configs / Show Status of a universal record: its stored configurations or status
		/// snapshots, the 10 newest first (as in the groups tree); disabled when there are none.
		/// </summary>
		void CreateUniHistoryMenu<T>(ToolStripMenuItem menu, SmpMeasNameDB rec, IList<T> items, EventHandler click) where T : class
		{
			menu.DropDownItems.Clear();
			menu.Tag = rec;
			menu.Enabled = false;
			if (rec == null || items == null || items.Count == 0 || ArchDescriptionDB.GetArchiveType(0, rec) != typeof(UniArchiveBase))
				return;
			menu.Enabled = true;
			int i0 = items.Count - 1;
			int startIdx = i0 < 10 ? 0 : i0 - 9;
			for (int i = i0; i >= startIdx; i--)
			{
				var key = items[i] is UniConfig ? (items[i] as UniConfig).key : (items[i] as UniStatus).key;
				menu.DropDownItems.Add(new ToolStripMenuItem(key.TimeLocal.ToString("F"), null, click) { Tag = items[i] });
			}
		}

		private void ConfigShow_Click(object sender, EventArgs e)
		{
			var item = sender as ToolStripMenuItem;
			var rsp = item == null ? null : item.Tag as UniConfig;
			var rec = showConfigsToolStripMenuItem.Tag as SmpMeasNameDB;
			if (rsp == null || rec == null) return;
			try
			{
				var cfg = new QUADETOR.Structures.UniversalConfigs();
				cfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(((UniConfigBin)rsp.Description).Data));
				cfg.SetConfigData(new QUADETOR.Structures.ByteArray(((UniConfigBin)rsp.Data).Data));
				using (var f = new SettingFormUNI(cfg, rec.identifyDB, rec.MeasurementPath, null, false, rec.identifyDB.Archives))
				{
					f.StartPosition = FormStartPosition.CenterParent;
					f.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}

		private void StatusShow_Click(object sender, EventArgs e)
		{
			var item = sender as ToolStripMenuItem;
			var rsp = item == null ? null : item.Tag as UniStatus;
			var rec = showStatusToolStripMenuItem.Tag as SmpMeasNameDB;
			if (rsp == null || rec == null) return;
			try
			{
				// As in the groups tree: the status is shown with the configuration valid now.
				QUADETOR.Structures.UniversalConfigs cfg = null;
				var conf = MainForm.dataSource.DataStore.GetConf(rec, DateTime.Now, rec.Session);
				if (conf != null)
				{
					cfg = new QUADETOR.Structures.UniversalConfigs();
					cfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(((UniConfigBin)conf.Description).Data));
					cfg.SetConfigData(new QUADETOR.Structures.ByteArray(((UniConfigBin)conf.Data).Data));
				}
				var stat = new QUADETOR.Structures.UniversalConfigs();
				stat.SetConfigDescription(new QUADETOR.Structures.ByteArray(((UniStatusBin)rsp.Description).Data));
				stat.SetConfigData(new QUADETOR.Structures.ByteArray(((UniStatusBin)rsp.Data).Data));
				using (var f = new StatusFormUNI(stat, rec.identifyDB, cfg, rec.identifyDB.objekt.objekt, rec.measName))
				{
					f.StartPosition = FormStartPosition.CenterParent;
					f.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}

		private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
		}

		/// <summary>
		/// Connect Device ▸ Open Device / Download Data / Actual Data / Electricity Meter / Show Config:
		/// one item per stored address of the focused device, each starting the acquisition program
		/// (ENVIS.Daq) for it with the submenu's switch; without an address, the connect dialog.
		/// </summary>
		private void downloadToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			var item = sender as ToolStripMenuItem;
			if (item == null) return;
			string param = item == downloadToolStripMenuItem ? "-PATCH" : item == actualDataToolStripMenuItem ? "-ACTDATA"
				: item == electricityToolStripMenuItem ? "-JALTARO" : item == showConfigToolStripMenuItem ? "-CFGS" : "";
			item.DropDownItems.Clear();
			foreach (string url in FocusedDeviceUrls())
				item.DropDownItems.Add(new ToolStripMenuItem(url, null, (s, a) => MainForm.runDaq(param + " -DEVURL:\"" + url + "\"")));
			if (item.DropDownItems.Count == 0)
				item.DropDownItems.Add(new ToolStripMenuItem(GlobalTR.ConnectDevice, null, (s, a) =>
				{
					using (var f = new ConnectForm(param, DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession)))
						f.ShowDialog(this);
				}));
		}

		/// <summary>Addresses stored with the focused device (or the device of the focused record), newest last.</summary>
		List<string> FocusedDeviceUrls()
		{
			var node = InstrumentList.FocusedNode;
			var o = node == null ? null : node.GetValue("Objekt");
			var idf = o is SmpMeasNameDB ? (o as SmpMeasNameDB).identifyDB : o as SmpIdentifyDB;
			var urls = new List<string>();
			if (idf != null)
				foreach (SmpDeviceUrl u in idf.deviceUrl)
					urls.Add(u.key.deviceUrl);
			return urls;
		}

		/// <summary>Show Web: the web page of each stored TCP address of the device.</summary>
		private void showWebToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			var item = sender as ToolStripMenuItem;
			if (item == null) return;
			item.DropDownItems.Clear();
			foreach (string url in FocusedDeviceUrls())
			{
				var devUrl = new QUADETOR.Communication.DeviceUrl(url);
				if (devUrl.isTCP)
					item.DropDownItems.Add(new ToolStripMenuItem(url, null, (s, a) =>
					{
						try { System.Diagnostics.Process.Start("http://" + devUrl.IP); }
						catch (Exception ex) { log.Error("Show web", ex); }
					}));
			}
		}

		/// <summary>Create Virtual Device: the editor over the selected records; a saved device is listed.</summary>
		private void createVirtualDeviceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var records = GetSelectedObjects<SmpMeasNameDB>();
			if (records.Count == 0) return;
			using (var f = new VirtualDeviceForm(records, MainForm.dataSource.DataStore, records[0].Session))
			{
				f.ShowDialog(this);
				if (f.Saved) RefreshInstrumentList();
			}
		}

		/// <summary>Edit Virtual Device: the editor of the focused record's virtual archives; a record without any creates one over the selected records.</summary>
		private void editVirtualDeviceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var node = InstrumentList.FocusedNode;
			var rec = node == null ? null : node.GetValue("Objekt") as SmpMeasNameDB;
			if (rec == null) return;
			if (MainForm.dataSource.DataStore.GetVirtualArchives(rec, rec.Session).Count == 0) { createVirtualDeviceToolStripMenuItem_Click(sender, e); return; }
			using (var f = new VirtualDeviceForm(rec, MainForm.dataSource.DataStore, rec.Session))
			{
				f.ShowDialog(this);
				if (f.Saved) RefreshInstrumentList();
			}
		}
		#endregion

		#region Quantity tree menu handlers
		/// <summary>Export Selected Quantities: exports the checked quantities of the selected records.</summary>
		private void exportSelectedQuantitiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var records = GetSelectedObjects<SmpMeasNameDB>();
			var curves = GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected);
			if (curves == null || curves.Length == 0 || records.Count == 0) return;
			var props = curves.Select(c => c.velicina).Distinct().ToArray();
			Export.ExportArchive(null, null, records.ToArray(), records.Cast<IInstrumentList>().ToArray(), mainForm.panelExport, MainForm.setup.exportConfig, MainForm.dataSource, mainForm, selRange, props);
			UnSelectAllCheckBox();
		}

		/// <summary>
		/// Table of Selected Values 2019 / 2021: the checked quantities (archive trees and quantity sets) of the selected
		/// records in one table (2021: a row per record), the PQ events filtered to the checked kinds as for an export.
		/// </summary>
		private void tableOfSelectedValues2019ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var records = GetSelectedObjects<SmpMeasNameDB>();
			if (records.Count == 0 && mainForm.panelDataNavig.MeasureSelected != null) records.Add(mainForm.panelDataNavig.MeasureSelected);
			var checkedCurves = GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected);
			var quants = checkedCurves.Select(CurveDataToQuantsData).Where(q => q != null).ToList();
			quants.AddRange(GetSelQuantsData() ?? new List<object[]>());
			GetPropsToExport(records, out List<string> events);
			var pqFilter = events == null ? null : Export.FilterPQEvent.GetFilter(events);
			var filters = pqFilter == null ? null : new Dictionary<byte, Export.IFilterCollection> { { (byte)SmpArchiveTypes.PQEvent, pqFilter } };
			// A classic quantity has no quantity definition (CurveDataToQuantsData gives none): its curve goes as it is.
			var data = new DragDropData(checkedCurves.Where(c => CurveDataToQuantsData(c) == null).ToArray(), null) { RData = quants, Rrec = records, curRec = mainForm.panelDataNavig.MeasureSelected };
			var curves = data.GetAllCurves(MainForm.dataSource, out List<object[]> unavail);
			if (curves == null || curves.Length == 0) return;
			var dt = new MultyRecordTable();
			dt.Set(curves.ToList(), mainForm.Interval, filters, sender == tableOfSelectedValues2021ToolStripMenuItem);
			mainForm.AddPanel(dt, dt.tableName + " - " + GlobalTR.DataGrid, null);
			UnSelectAllCheckBox();
		}

		private void openConversationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ValuesList.FocusedNode != null) OpenConversation(ValuesList.FocusedNode);
		}

		private void openExportSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ValuesList.FocusedNode != null) ExportSet(ValuesList.FocusedNode, GetNodeStr(ValuesList.FocusedNode), false);
		}

		private void applyFilterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ValuesList.FocusedNode != null) FilterSet(ValuesList.FocusedNode, GetNodeStr(ValuesList.FocusedNode), true);
		}

		private void openFilterSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ValuesList.FocusedNode != null) FilterSet(ValuesList.FocusedNode, GetNodeStr(ValuesList.FocusedNode), false);
		}

		/// <summary>
		/// Create new export setting: a setting beside the focused one (or in the focused folder) made from the setup's
		/// export defaults, to a .cea in Documents named after their export file name (as the group tree's new export
		/// setting), edited in the export-setting form, whose Save stores it in the node.
		/// </summary>
		private void createNewExportSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var config = MainForm.setup.exportConfig.Clone();
			config.FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + config.FileName + ".cea";
			TreeListNode selNode = AppendNewSetting(config.SerializeToString());
			if (selNode == null) return;
			string name = selNode.GetDisplayText("Text");
			using (var form = new ExportForm(PluginCollection.GetPluginObjects<IExportPlugin>(), null, name))
			{
				form.SetConfig(config, true, out _);
				form.SetSaveChanges(string.Format(GlobalTR.SaveSettingTo0, name), new ExportForm.SaveChanges(new SChangesExport(selNode, this).SaveChanges));
				form.ShowDialog(this);
			}
			SaveRepQuantNodeChanges(selNode);
		}

		/// <summary>
		/// Create new filter setting: a time filter beside the focused one (or in the focused folder) made from a new
		/// interval setting, then opened as an existing one (FilterSet: the time-filter form, whose Save stores it).
		/// </summary>
		private void createNewFilterSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TreeListNode selNode = AppendNewSetting(new IntervalSetting().SaveToString());
			if (selNode == null) return;
			FilterSet(selNode, GetNodeStr(selNode), false);
			SaveRepQuantNodeChanges(selNode);
		}

		/// <summary>
		/// A new setting holding data, under the name the user gives, beside the focused setting (or in the focused folder),
		/// and focused; null when there is no such place or the name is cancelled.
		/// </summary>
		TreeListNode AppendNewSetting(string data)
		{
			TreeListNode selNode = ValuesList.FocusedNode;
			if (selNode == null || selNode.Level == 0) return null;
			var id = selNode.GetValue("ID") as string;
			TreeListNode parentNode = id != null && id.Length > 25 ? selNode.ParentNode : selNode;
			using (AdvancedMessageBox PopUp = new AdvancedMessageBox(GlobalTR.SettingName, GlobalTR.EnterNameOfNewSetting, MessageBoxIcon.Question, GlobalTR.NewSetting, false, MessageBoxButtons.OKCancel))
			{
				PopUp.IgnoredChars = "/|";
				if (PopUp.ShowDialog(this) != DialogResult.OK) return null;
				selNode = ValuesList.AppendNode(new object[] { PopUp.EditText, data, true, false, true }, parentNode);
			}
			ValuesList.FocusedNode = selNode;
			return selNode;
		}
		#endregion
	}
}
