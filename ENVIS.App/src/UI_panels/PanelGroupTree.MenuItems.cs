/*
 * Handles the group tree panel's context menu. It opens a data grid from stored quantity
 * configurations, edits roles and users, adds unassigned records to a group, imports report
 * templates, shows a device's stored configurations and statuses, and builds the device connection
 * submenu. Most handlers read their input from the clicked menu item's Tag and pass exceptions to
 * mainForm.CatchSQL. The config and status submenus are tagged with the measurement record, and
 * their child items find it through Collection.Owner. In-place renaming depends on the cancelEdit
 * flag: a menu handler clears it just before ShowEditor, and treeList1_ShowingEditor cancels any
 * editor opened while it is set, then sets it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ENVIS.App.UI_panels
{
 partial class PanelGroupTree
 {
  /// <summary>
  /// The Tag holds the set of config GUIDs. Each config is deserialized into a QuantitySet, and its
  /// quantities become column descriptors. Quantities from archive "5" get special handling, curves
  /// are fetched for the selected records, and a MultyRecordTable panel opens with the result.
  /// </summary>
  private void datagridToolStripMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    DevExpress.Utils.Menu.DXMenuItem tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    ENVIS.Model.UniDataStore dataStore = MainForm.dataSource.DataStore;
    ENVIS.Model.SmpMeasNameDB measRec = mainForm.panelDataNavig.MeasureSelected;
    var nodeCfgs0 = tsmi.Tag as HashSet<Guid>;
    var nodeCfgs = dataStore.ReadCfgData(nodeCfgs0, DevExpress.Xpo.Session.DefaultSession);
    // The configs are read in the order the tag's GUID set enumerates them, using the dictionary
    // that ReadCfgData returned.
    var cfgs =
     from a in nodeCfgs0
     select nodeCfgs[a]
     ;

    // Maps each quantity key to a five-slot descriptor. Slot 1 is [archive, property name + "_C",
    // unit, group, subgroup, name] and the other slots stay null. When several configs share a
    // key, only the first quantity is kept.
    var dict0 = new Dictionary<string, object[]>();
    foreach (var cfg in cfgs)
    {
     QuantitySetForm.QuantitySet config = QUADETOR.Types.QUADETORConvert.Deserialize<QuantitySetForm.QuantitySet>(QuantitySetForm.QuantitySet.Serializer, cfg.Data);
     if (config.Quantities != null)
      foreach (var q in config.Quantities)
      {
       var k = q.GetKey();
       if (!dict0.ContainsKey(k))
        dict0.Add(k, new object[] { null, new string[] { q.Archive.ToString(), q.PropName + "_C", q.Unit, q.Group, q.SubGroup, q.Name }, null, null, null });
      }
    }

    var propList = dict0.Values.ToList();
    var pqEventIDs = new List<String>();
    var pqEventIDs1 = new HashSet<String>();
    var newPropList = new List<object[]>();
    bool first = true;
    var pqLines = new List<int>();
    // Copies descriptors into newPropList, treating archive "5" specially. The first such entry
    // inserts three fixed columns (Duration, Phase, Type), resolved from the selected measurement
    // when one exists. Each archive "5" entry adds its name to pqEventIDs but is copied only once
    // per property name. Example: three entries named A, B and C, all with property "X_C", give
    // Duration, Phase, Type, then one X_C descriptor, and pqEventIDs [A, B, C].
    for (int i = 0, iEnd = propList.Count; i < iEnd; i++)
    {
     var d = propList[i];
     var dd = d[1] as string[];
     if (dd[0] == "5")
     {
      if (first)
      {
       // Without a selected measurement, types is null and the three fixed columns get a null
       // property in slot 4.
       var types = measRec == null ? null : dataStore.GetTypes(measRec, (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQEvent, null);
       newPropList.Add(new object[] { "Duration", new string[] { "5", "Time_Duration_C", "s", "Time", null, "s" }, true, false, types == null ? null : dataStore.GetProperty("Time_Duration_C", types) });
       newPropList.Add(new object[] { "Phase", new string[] { "5", "Phase_C", "", null, null, "" }, true, false, types == null ? null : dataStore.GetProperty("Phase_C", types) });
       newPropList.Add(new object[] { "Type", new string[] { "5", "Type_C", "", null, null, "" }, true, false, types == null ? null : dataStore.GetProperty("Type_C", types) });
       first = false;
      }
      pqEventIDs.Add(dd[5]);
      var key = dd[1];
      if (!pqEventIDs1.Contains(key))
      {
       newPropList.Add(d);
       pqEventIDs1.Add(key);
      }
      pqLines.Add(i);
     }
     else
      newPropList.Add(d);
    }
    // filterColl stays null unless FilterPQEvent.GetFilter returns filters, which are then keyed
    // by the PQEvent archive byte.
    Dictionary<Byte, ENVIS.Facade.Export.IFilterCollection> filterColl = null;
    if (pqEventIDs != null)
    {
     var pqFilters = ENVIS.Facade.Export.FilterPQEvent.GetFilter(pqEventIDs);
     if (pqFilters != null)
     {
      filterColl = new Dictionary<byte, ENVIS.Facade.Export.IFilterCollection>();
      filterColl.Add((Byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQEvent, pqFilters);
     }
    }
    var dd1 = new ENVIS.Facade.DragDropData { RData = newPropList, Rrec = GetSelectedRecords(), curRec = measRec };
    var r0 = dd1.GetAllCurves(MainForm.dataSource, out bool[] perm);
    // When no curves are found, the handler returns without opening a panel.
    if (r0 == null || r0.Length == 0) 
     return;
    var dt = new MultyRecordTable();
    // The last argument is the negation of the clicked item's BeginGroup, so that menu flag also
    // selects this Set option.
    dt.Set(r0.ToList(), mainForm.Interval, filterColl, !tsmi.BeginGroup);
    mainForm.AddPanel(dt, dt.tableName + " - " + Resources.GlobalTR.DataGrid, null);

   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex);
   }
  }
  /// <summary>
  /// Depth-first search that collects GUID → group text for nodes whose type column equals cfgTyp.
  /// A matching node's children are not searched. Every other node, including configs of another
  /// type, is searched further. For a repeated GUID, the first name found is kept.
  /// </summary>
  private void GetCfg(DevExpress.XtraTreeList.Nodes.TreeListNode node, ENVIS.Model.UniDataStore.CfgTypeEnum cfgTyp, Dictionary<Guid, String> cfgs)
  {
   var oo = node.GetValue(colType);
   if (oo is ENVIS.Model.UniDataStore.CfgTypeEnum)
   {
    var ct = (ENVIS.Model.UniDataStore.CfgTypeEnum)oo;
    if (ct == cfgTyp)
    {
     var id = (Guid)node.GetValue(colGUID);
     if (!cfgs.ContainsKey(id))
      cfgs.Add(id, node.GetValue(colGroup) as String);
     return;
    }
   }
   if (node.Nodes != null)
    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nd in node.Nodes)
     GetCfg(nd, cfgTyp, cfgs);
  }

  /// <summary>
  /// Appends a top-level node and opens its name editor. cancelEdit is cleared first so
  /// treeList1_ShowingEditor lets this editor open.
  /// </summary>
  private void addNodeStripMenuItem_Click(object sender, EventArgs e)
  {
   cancelEdit = false;
   var node = treeList1.AppendNode(null, null);
   treeList1.FocusedNode = node;
   treeList1.FocusedColumn = colGroup;
   treeList1.ShowEditor();
  }

  private void editRoleToolStripMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    using (var f = new RolesForm(getDS(), DevExpress.Xpo.Session.DefaultSession))
    {
     // The tree is reloaded only when the roles dialog closes with OK.
     if (f.ShowDialog(this) == DialogResult.OK) UpdateTreeInternal();
    }
   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex);
   }
  }

  /// <summary>
  /// The Tag is the tree node whose roles are edited. The dialog gets its GUID, name and current
  /// roles. When the node has no UserList, both role lists are passed as null. Users are reduced to
  /// ID and login.
  /// </summary>
  private void assignRoleToolStripMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    DevExpress.Utils.Menu.DXMenuItem tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var n = tsmi.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
    var ds = getDS();
    if (ds != null)
    {
     var ses = DevExpress.Xpo.Session.DefaultSession;
     var id = (Guid)n.GetValue(colGUID);
     var name = n.GetValue(colGroup) as String;
     var data = n.GetValue(colUsers) as UserList;
     var users = ds.GetUsersInfo(ses);
     var gg = ds.GetUserGroups(ses);
     var rl = ds.GetRoles(null, ses);
     using (var f = new UserRoleForm(name, id, users.Select(a => new ENVIS.Model.UniDataStore.User(a.ID, a.Login)).ToList(), gg, rl, data?.Roles, data?.RolesG, ds, ses))
     {
      if (f.ShowDialog(this) == DialogResult.OK) UpdateTreeInternal();
     }
    }
   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex);
   }
  }

  /// <summary>
  /// Opens the users dialog with the user groups keyed by Id (null when there are none).
  /// SetFromTree hands the dialog the tree, its group, GUID and type columns, and the clicked node.
  /// The tree is not reloaded afterwards.
  /// </summary>
  private void userstableToolStripMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    var tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null) return;
    var nd = (DevExpress.XtraTreeList.Nodes.TreeListNode)tsmi.Tag;
    var ds = getDS();
    if (ds != null)
    {
     var ses = DevExpress.Xpo.Session.DefaultSession;
     var uls = ds.GetUsersInfo(ses);
     var rl = ds.GetRoles(null, ses);
     var gg = ds.GetUserGroups(ses);
     var ggd = gg == null ? null : gg.ToDictionary(a => a.Id);
     using (var f = new UsersForm(uls, rl, ggd, userID, ds, ses))
     {
      f.SetFromTree(treeList1, colGroup, colGUID
       , colType
       , nd
       );
      f.ShowDialog(this);
     }
    }
   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex);
   }
  }

  private void addUnassignedRecordsMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    var tn = treeList1.FocusedNode;
    // A focused config node is replaced by its parent group. With no focused node, the root id is
    // used.
    if (tn != null && tn.GetValue(colType) is ENVIS.Model.UniDataStore.CfgTypeEnum)
     tn = tn.ParentNode;
    var id = tn == null ? root : (Guid)tn.GetValue(colGUID);
    // An empty id adds nothing and shows no message.
    if (id != Guid.Empty)
    {
     var newids = getDS().AddUnassignedRecordsToGroup(id, DevExpress.Xpo.Session.DefaultSession);
     if (newids > 0)
     {
      UpdateTreeInternal();      
      if (tn != null)
       tn.Expand(false);
      // 1 uses the singular text. 2–4 use the Num0 format and 5 or more use the Num5 format, each
      // filled with the count. Example: 3 new records select the Num0 text.
      String s = newids == 1 ? Resources.GlobalTR.OneUnassignedRecordWasFoundAndAdded
       : String.Format(newids <5 ? Resources.GlobalTR.Num0UnassignedRecordsWereFoundAndAdded
      : Resources.GlobalTR.Num5UnassignedRecordsWereFoundAndAdded, newids);
      QUADETOR.GUILib.AdvancedMessageBox.Show(this,
      s,
      Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
     }
     else
     {
      QUADETOR.GUILib.AdvancedMessageBox.Show(this,
      Resources.GlobalTR.NoUnassignedRecordWasFound,
      Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
     }
    }
   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex);
   }
  }

  /// <summary>
  /// The template folder comes from the item's Tag or, failing that, from a file dialog whose
  /// choice is saved under "EReporterPath". ds and session are declared outside the try so the
  /// catch can pass them, with configChange, to CatchSQL.
  /// </summary>
  private void importReportTemplateMenuItem_Click(object sender, EventArgs e)
  {
   bool configChange = false;
   ENVIS.Model.UniDataStore ds = null;
   var session = DevExpress.Xpo.Session.DefaultSession;
   try
   {
    DevExpress.Utils.Menu.DXMenuItem tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var path = tsmi.Tag as string;
    if (path == null)
    {
     using (var op = new System.Windows.Forms.OpenFileDialog())
     {
      op.InitialDirectory = System.Windows.Forms.Application.StartupPath;
      op.Filter = "erx|erx.exe";
      if (op.ShowDialog(this) != DialogResult.OK)
       return;
      path = op.FileName;
      QUADETOR.Lib.RegENVIS.writeString("EReporterPath", path);
     }
    }
    var groupId = Guid.Empty;
    string groupName = null;
    // The default group id and name come from the tree. If that node is absent, Guid.Empty and a
    // null name are passed.
    var nd = treeList1.FindNodeByFieldValue(colGUID.FieldName, ENVIS.Model.UniDataStore.DefaultGroupId);
    if (nd != null)
    {
     groupId = (Guid)nd.GetValue(colGUID);
     groupName = nd.GetValue(colGroup) as String;
    }
    ds = getDS();
    // Called by ImportReportTemplate to ask about an existing folder. With a non-null pg it asks
    // OK/Cancel and returns mrOk or mrCancel. Otherwise it asks Yes/No/Cancel: Yes gives mrOk, No
    // gives mrNew, and anything else gives mrCancel.
    Func<String, String, ENVIS.Model.UniDataStore.MSGResult> message = new Func<String, String, ENVIS.Model.UniDataStore.MSGResult>((name, pg) =>
    {
     if(pg != null)
     {
      if(
       QUADETOR.GUILib.AdvancedMessageBox.Show(this,
       String.Format(Resources.GlobalTR.ThereIsAlreadyAFolder0WithDefaultReports,name)
       + "\r\n"+ Resources.GlobalTR.DoYouWantToUpdateIt,
      Resources.GlobalTR.Warning,MessageBoxButtons.OKCancel,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1) != DialogResult.OK)
       return ENVIS.Model.UniDataStore.MSGResult.mrCancel;
      return ENVIS.Model.UniDataStore.MSGResult.mrOk;
     }
     switch (QUADETOR.GUILib.AdvancedMessageBox.Show(this,
      String.Format(Resources.GlobalTR.ThereIsAlreadyAFolder0WithDefaultReportsButIsNotVisibleInYourCurrentTree, name)
       + "\r\n" + Resources.GlobalTR.DoYouAlsoWantToUpdateIt,
      Resources.GlobalTR.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
     {
      case DialogResult.No:
       return ENVIS.Model.UniDataStore.MSGResult.mrNew;
      case DialogResult.Yes:
       return ENVIS.Model.UniDataStore.MSGResult.mrOk;
     }
     return ENVIS.Model.UniDataStore.MSGResult.mrCancel;
    }
    );

    // Only the directory of the chosen file is imported. The tree reloads when the import returns
    // true.
    if (ds.ImportReportTemplate(System.IO.Path.GetDirectoryName(path), ds.UserID, groupId,groupName,session, message, out configChange))
     UpdateTreeInternal();
    // Focuses the report template group whether or not the import changed anything, if that node
    // is in the tree.
    nd = treeList1.FindNodeByFieldValue(colGUID.FieldName, ENVIS.Model.UniDataStore.DefaultGroupReportTemlateId);
    if (nd != null)
     treeList1.FocusedNode = nd;
   }
   catch (Exception ex)
   {
    mainForm.CatchSQL(ex, ds, session, configChange, false);
   }
  }

  /// <summary>
  /// Adds a "show configs" submenu only when archive type 0 of the record is UniArchiveBase. The
  /// submenu is tagged with the record so ConfigShow_Click can reach it, and stays disabled when no
  /// configs exist.
  /// </summary>
  private void CreateUniConfsMenu(ENVIS.Model.SmpMeasNameDB rec, DevExpress.Utils.Menu.DXSubMenuItem menu)
  {
   try
   {
    //test type is uni
    if (ENVIS.Model.ArchDescriptionDB.GetArchiveType(0, rec) == typeof(ENVIS.Model.UniArchiveBase))
    {
     DevExpress.Utils.Menu.DXSubMenuItem m = new DevExpress.Utils.Menu.DXSubMenuItem(Resources.GlobalTR.ShowConfigs);
     m.Tag = rec;
     m.Enabled = false;
     menu.Items.Add(m);
     var confs = MainForm.dataSource.DataStore.GetConfs(rec, null, rec.Session);
     if (confs != null && confs.Count > 0)
     {
      m.Enabled = true;
      int i0 = confs.Count - 1;
      // Lists at most the last ten configs, newest first. Example: 25 configs give i0 = 24 and
      // startIdx = 15, so items 24 down to 15. Four configs give items 3 down to 0.
      int startIdx = i0 < 10 ? 0 : i0 - 9;
      ENVIS.Model.UniConfig rsp;
      for (int i = i0; i >= startIdx; i--)
      {
       rsp = confs[i];
       m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(rsp.key.TimeLocal.ToString("F"), new EventHandler(ConfigShow_Click)) { Tag = rsp });
      }
     }
    }
   }
   catch (Exception ex)
   {
    // Offline exceptions propagate to the caller. Any other error is logged so the rest of the
    // menu can still be built.
    if (ENVIS.Model.UniDataStoreDB.IsOfflineEx(ex))
     throw;
    log.Error(ex);
   }
  }

  /// <summary>
  /// Takes the config from the item's Tag and the record from the parent submenu's Tag. It builds
  /// UniversalConfigs from the stored description and data blobs and shows them in a modal settings
  /// form.
  /// </summary>
  private void ConfigShow_Click(object sender, EventArgs e)
  {
   try
   {
    DevExpress.Utils.Menu.DXMenuItem tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var rsp = tsmi.Tag as ENVIS.Model.UniConfig;
    if (rsp == null)
     return;
    // The owner of the item's collection is the submenu built by CreateUniConfsMenu.
    tsmi = (tsmi.Collection.Owner) as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var rec = tsmi.Tag as ENVIS.Model.SmpMeasNameDB;
    if (rec == null)
     return;

    var cfg = new QUADETOR.Structures.UniversalConfigs();
    cfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniConfigBin)rsp.Description).Data));
    cfg.SetConfigData(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniConfigBin)rsp.Data).Data));
    using (var f = new QUADETOR.GUILib.SettingFormUNI(cfg, rec.identifyDB, rec.MeasurementPath, null, false, rec.identifyDB.Archives))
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

  /// <summary>
  /// Same structure as CreateUniConfsMenu, but for stored statuses. It lists up to the ten newest,
  /// newest first, each opening StatusShow_Click.
  /// </summary>
  private void CreateUniStatsMenu(ENVIS.Model.SmpMeasNameDB rec, DevExpress.Utils.Menu.DXSubMenuItem menu)
  {
   try
   {
    //test type is uni
    if (ENVIS.Model.ArchDescriptionDB.GetArchiveType(0, rec) == typeof(ENVIS.Model.UniArchiveBase))
    {
     DevExpress.Utils.Menu.DXSubMenuItem m = new DevExpress.Utils.Menu.DXSubMenuItem(Resources.GlobalTR.ShowStatus);
     m.Tag = rec;
     m.Enabled = false;
     menu.Items.Add(m);
     var stats = MainForm.dataSource.DataStore.GetStatus(rec, null, rec.Session);
     if (stats != null && stats.Count > 0)
     {
      m.Enabled = true;
      int i0 = stats.Count - 1;
      int startIdx = i0 < 10 ? 0 : i0 - 9;
      ENVIS.Model.UniStatus rsp;
      for (int i = i0; i >= startIdx; i--)
      {
       rsp = stats[i];
       m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(rsp.key.TimeLocal.ToString("F"), new EventHandler(StatusShow_Click)) { Tag = rsp });
      }
     }
    }
   }
   catch (Exception ex)
   {
    if (ENVIS.Model.UniDataStoreDB.IsOfflineEx(ex))
     throw;
    log.Error(ex);
   }
  }

  /// <summary>
  /// Shows a stored status together with the configuration GetConf returns for the current time.
  /// When there is no such configuration, cfg is passed as null.
  /// </summary>
  private void StatusShow_Click(object sender, EventArgs e)
  {
   try
   {
    DevExpress.Utils.Menu.DXMenuItem tsmi = sender as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var rsp = tsmi.Tag as ENVIS.Model.UniStatus;
    if (rsp == null)
     return;
    tsmi = (tsmi.Collection.Owner) as DevExpress.Utils.Menu.DXMenuItem;
    if (tsmi == null)
     return;
    var rec = tsmi.Tag as ENVIS.Model.SmpMeasNameDB;
    if (rec == null)
     return;
     //read config
     QUADETOR.Structures.UniversalConfigs cfg = null;
     var conf = MainForm.dataSource.DataStore.GetConf(rec, DateTime.Now, rec.Session);
    if (conf != null)
    {
     cfg = new QUADETOR.Structures.UniversalConfigs();
     cfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniConfigBin)conf.Description).Data));
     cfg.SetConfigData(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniConfigBin)conf.Data).Data));
    }
    var stat = new QUADETOR.Structures.UniversalConfigs();
    stat.SetConfigDescription(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniStatusBin)rsp.Description).Data));
    stat.SetConfigData(new QUADETOR.Structures.ByteArray(((ENVIS.Model.UniStatusBin)rsp.Data).Data));
    using (var f = new QUADETOR.GUILib.StatusFormUNI(stat, rec.identifyDB, cfg, rec.identifyDB.objekt.objekt, rec.measName))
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
  /// <summary>
  /// Renames the focused node by opening the group column editor. The flag is cleared so
  /// treeList1_ShowingEditor allows it.
  /// </summary>
  private void renameToolStripMenuItem_Click(object sender, EventArgs e)
  {
   treeList1.FocusedColumn = colGroup;
   cancelEdit = false;
   treeList1.ShowEditor();
  }
  /// <summary>
  /// Lets the editor open only right after a menu handler cleared cancelEdit. Any other attempt is
  /// cancelled, and a pending errNode is removed and the tree reloaded. The flag is then reset, so
  /// each menu request permits exactly one editor.
  /// </summary>
  private void treeList1_ShowingEditor(object sender, CancelEventArgs e)
  {
   if (cancelEdit)
   {
    if (errNode != null)
    {
     errNode.Remove();
     errNode = null;
     UpdateTreeInternal();
    }
    e.Cancel = true;
   }
   cancelEdit = true;
  }

  private void openToolStripMenuItem_Click(object sender, EventArgs e)
  {
   Open(this, (sender as DevExpress.Utils.Menu.DXMenuItem ).Tag as DevExpress.XtraTreeList.Nodes.TreeListNode);
  }


  private void usAsDefaultToolStripMenuItem_Click(object sender, EventArgs e)
  {
   UseAsDefault((sender as DevExpress.Utils.Menu.DXMenuItem).Tag as DevExpress.XtraTreeList.Nodes.TreeListNode);
  }

  /// <summary>
  /// Builds the "connect device" submenu for a node's measurement. isDaq checks whether
  /// ENVIS.Daq.exe sits next to the application. isMoreUnitok is true only for a known record that
  /// is not a uni archive.
  /// </summary>
  private void CreateConnectionMenu(DevExpress.Utils.Menu.DXMenuItemCollection parent, DevExpress.XtraTreeList.Nodes.TreeListNode node)
  {
   try
   {
   var isDaq = System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\ENVIS.Daq.exe");
   var m = new DevExpress.Utils.Menu.DXSubMenuItem(Resources.GlobalTR.ConnectDevice);
   var mr = node.GetValue(colMeasName) as ENVIS.Model.SmpMeasNameDB;
   var rec = mr?.identifyDB;
   m.Tag = mr;
   var isMoreUnitok = rec != null && !rec.IsUniArch;
   var isDB = MainForm.dataSource is ENVIS.Facade.DBDataSource;
   var urls = rec?.deviceUrl;
   // With a database data source, each URL and the collection are reloaded before listing.
   if(urls != null && isDB)
   {
    foreach (var a in urls.ToArray())
     a.Reload();
    urls.Reload();
   }
   if (urls != null && urls.Count > 0 )
   {
      foreach (var url in urls)
      {
       // Each URL gets its own submenu, labelled with every "-MODBUS:AUTO$" removed. Example:
       // "dev-MODBUS:AUTO$" shows as "dev".
       CreateURLItems(new DevExpress.Utils.Menu.DXSubMenuItem(url.key.deviceUrl.Replace("-MODBUS:AUTO$", "")) { Tag = url }, m, isMoreUnitok, isDaq);
      }
      // The first connection is shown in bold. The add, open-new and delete-all items follow after
      // a separator.
      m.Items[0].Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
      m.Items[0].AppearanceHovered.FontStyleDelta = System.Drawing.FontStyle.Bold;
      m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.GlobalTR.AddConnection, new EventHandler(addConnectionToolStripMenuItem_Click)) { BeginGroup = true });
      m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.GlobalTR.OpenNewConnection, new EventHandler(openNewConnectionToolStripMenuItem_Click)));
      m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.GlobalTR.DeleteAll, new EventHandler(itemDelAll_Click)));
   }
   else
   {
    // Without stored URLs, "add connection" appears only when the node has a record, while "open
    // new connection" always appears.
    if(rec != null)
     m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.GlobalTR.AddConnection, new EventHandler(addConnectionToolStripMenuItem_Click)));
    m.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(Resources.GlobalTR.OpenNewConnection, new EventHandler(openNewConnectionToolStripMenuItem_Click)));
   }
   parent.Add(m);
   }
   catch (Exception ex)
   {
    // Offline exceptions propagate to the caller. Any other failure is logged, and the submenu is
    // not added.
    if (ENVIS.Model.UniDataStoreDB.IsOfflineEx(ex))
     throw;
    log.Error(ex);
   }
  }
 }
}
