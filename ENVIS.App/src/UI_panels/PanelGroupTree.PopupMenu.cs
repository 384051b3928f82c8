/*
 * Builds the group tree's right-click menu and decides which entries are enabled by walking role
 * assignments up the tree. When a node or user menu opens, the tree list's built-in items are
 * moved into a holding submenu. The clipboard, expand and collapse items are then picked back out
 * by their string-id tags and relabelled, next to new entries for the clicked node, for the
 * current selection and for users. Enabling relies on the shared fields userID, curUserGroups,
 * rootRoleIDs and root, together with role sets looked up per permission GUID. The graph entry
 * turns the chosen quantity-set configurations into a drag-and-drop payload of distinct curves and
 * hands it to the graph panel.
 */
using DevExpress.Data.Access;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using static ENVIS.App.QuantitySetForm;
using Resources;
using ENVIS.Model;
using static ENVIS.Model.UniDataStore;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static DevExpress.XtraEditors.Mask.Design.MaskSettings;

namespace ENVIS.App.UI_panels
{
    public partial class PanelGroupTree : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Decides a permission at root level from rootRoleIDs alone, with deny winning over grant:
        /// a root role found in the deny set returns false before the grant set is checked. A null
        /// or empty grant set, or null rootRoleIDs, gives false.
        /// </summary>
        private bool HasHomePermission(HashSet<Guid> rolesWithPerms, HashSet<Guid> rolesWithPermsDeny)
        {
            if (rolesWithPerms == null || rolesWithPerms.Count == 0) return false;

            if (rootRoleIDs != null)
            {
                if (rootRoleIDs.Any(a => rolesWithPermsDeny.Contains(a))) return false;
                if (rootRoleIDs.Any(a => rolesWithPerms.Contains(a))) return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the current user holds, on group g, at least one role from denyRoles.
        /// When root is empty and g is the user's own entry it is never denied. Example: g has role
        /// A for this user and role B for another user, and denyRoles is {A}, so the result is
        /// true.
        /// </summary>
        private bool DenyPermission(ENVIS.Model.UniDataStore.GroupInfo g, HashSet<Guid> denyRoles)
        {
            if (root == Guid.Empty && g.ID == userID) return false;
            List<RoleUser> roles = g.Roles;
            if (roles == null || roles.Count == 0) return false;
            roles = roles.Where(a => a.User.ID == userID).ToList();
            if (roles == null || roles.Count == 0) return false;
            return denyRoles.Intersect(roles.Select(r => r.RoleID)).Any();
        }

        /// <summary>
        /// Climbs from node through its ancestors, and the first node whose UserList decides wins.
        /// At each node a deny role gives false, then a grant role gives true, then Break gives
        /// false, so a break on a lower node hides grants made higher up. Example: the node has no
        /// matching role and its parent grants, giving true; if the node's Break matched first, the
        /// result is false.
        /// </summary>
        private bool HasPermission(TreeListNode node, HashSet<Guid> rolesWithPerms, HashSet<Guid> rolesWithPermsDeny)
        {
            if (rolesWithPerms == null || rolesWithPerms.Count == 0) return false;

            while (node != null)
            {
                if (node.GetValue(colUsers) is UserList u)
                {
                    if (u.HasRole(userID, rolesWithPermsDeny, curUserGroups)) return false;
                    if (u.HasRole(userID, rolesWithPerms, curUserGroups)) return true;
                    if (u.Break(userID, curUserGroups)) return false;
                }
                // A node whose GUID is Guid.Empty ends the climb, so nothing above it is
                // consulted.
                Guid gg;
                object g = node.GetValue(colGUID);
                if (g is Guid)
                {
                    gg = (Guid)g;
                    if (gg == Guid.Empty) break;
                }
                node = node.ParentNode;
            }

            return false;
        }

        /// <summary>
        /// True only if every node, climbing as HasPermission does, meets a grant before any deny
        /// or break. Unlike HasPermission, the climb does not stop at an empty GUID. An empty node
        /// sequence returns true as long as some role holds the permission at all.
        /// </summary>
        private bool HasAllPermission(IEnumerable<TreeListNode> nodes, string permissionGUID)
        {
            if (nodes == null) return false;

            // A malformed GUID string throws here and ends up in the menu handler's catch.
            Guid permGUID = new Guid(permissionGUID);
            HashSet<Guid> rolesWithPerms = GetRolesWithPermissions(permGUID);
            if (rolesWithPerms == null || rolesWithPerms.Count == 0) return false;
            HashSet<Guid> rolesWithPermsDeny = GetRolesWithPermissionsDeny(permGUID);

            foreach (var item in nodes)
            {
                TreeListNode node = item;
                while (node != null)
                {
                    if (node.GetValue(colUsers) is UserList u)
                    {
                        if (u.HasRole(userID, rolesWithPermsDeny, curUserGroups))
                        {
                            return false;
                        }
                        else if (u.HasRole(userID, rolesWithPerms, curUserGroups))
                        {
                            // Leaves the climb with node still set, so the null check below treats
                            // this node as granted.
                            break;
                        }
                        else if (u.Break(userID, curUserGroups))
                        {
                            return false;
                        }
                    }
                    node = node.ParentNode;
                }
                // A null node means the climb passed the top without any grant, so one ungranted
                // node fails the whole set.
                if (node == null) return false;
            }
            return true;
        }


        private void treeList1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            try
            {
                // Raises the nesting limit so deep submenus built below are not cut off.
                DXPopupMenu.MaxSubMenuLevel = 100;
                if (e.MenuType == TreeListMenuType.Node || e.MenuType == TreeListMenuType.User)
                {
                    // This holding submenu is never added to the menu, so built-in items that are
                    // not moved back out of it do not appear.
                    DXSubMenuItem grMenu = new DXSubMenuItem("X");
                    ((DXSubMenuItem)e.Menu).Items.MoveTo(grMenu);

                    DXSubMenuItem selMenu = null;

                    DXMenuItem ccutem;
                    TreeListNode node = e.HitInfo.Node;
                    if (node != null)
                    {
                        // The caption is the node's full path, built from colGroup values joined
                        // with backslashes.
                        selMenu = new DXSubMenuItem(GetFullPath(node, colGroup, "\\"));

                        ((DXSubMenuItem)e.Menu).Items.Add(selMenu);

                        // Built-in items are identified by the TreeListStringId in their Tag;
                        // moving the existing item keeps its built-in action.
                        ccutem = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuCutToClipboard);
                        if (ccutem != null)
                        {
                            selMenu.Items.Add(ccutem);
                            ccutem.BeginGroup = false;
                        }

                        ccutem = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuCopyToClipboard);
                        if (ccutem != null)
                        {
                            selMenu.Items.Add(ccutem);
                            ccutem.BeginGroup = false;
                        }

                        ccutem = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuPasteFromClipboard);
                        if (ccutem != null)
                        {
                            // Paste becomes "add folder" and is checked against the parent's
                            // permission, whereas the child-folder entry below checks the node
                            // itself; a top-level node has no parent, so the entry is disabled
                            // there.
                            ccutem.Caption = GlobalTR.AddFolder;
                            ccutem.BeginGroup = false;
                            ccutem.Enabled = node?.ParentNode != null && HasPermission(node?.ParentNode, "e5fa0f46-2350-4a9e-8525-23538c8900ac");
                            selMenu.Items.Add(ccutem);
                        }

                        DXMenuItem ccutem2 = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuPasteNodeFromClipboard);
                        if (ccutem2 != null)
                        {
                            ccutem.BeginGroup = false;
                            ccutem2.Caption = GlobalTR.AddChildFolder;
                            ccutem2.Enabled = HasPermission(node, "e5fa0f46-2350-4a9e-8525-23538c8900ac");
                            selMenu.Items.Add(ccutem2);
                        }

                        selMenu.Items.Add(new DXMenuItem(GlobalTR.Rename, renameToolStripMenuItem_Click) { Tag = node, Enabled = HasPermission(node, "b8765350-4184-4b54-8d16-6b27da93020a") });

                        // Configuration nodes carry a CfgTypeEnum in colType; they get open and
                        // use-as-default entries, and the child-folder entry is disabled for them.
                        if (node.GetValue(colType) is CfgTypeEnum cfgType)
                        {
                            if (ccutem2 != null) ccutem2.Enabled = false;

                            // GetCfgAction returns a pair: Item1 is used here as the open caption
                            // and Item2 as the create caption in CreateSettingsMenu.
                            selMenu.Items.Add(new DXMenuItem(GetCfgAction(cfgType).Item1 + " (" + GlobalTR.DoubleClick + ")", openToolStripMenuItem_Click) { Tag = node });
                            selMenu.Items.Add(new DXMenuItem(GlobalTR.UseAsDefault, usAsDefaultToolStripMenuItem_Click) { Tag = node });
                        }
                        else
                        {
                            selMenu.Items.Add(new DXMenuItem(GlobalTR.AssignRole, assignRoleToolStripMenuItem_Click) { Tag = node, Enabled = HasPermission(node, "e56047af-88b6-4227-ab63-e2629b3cafaa") });

                            // Non-configuration nodes offer record entries only when findRecord
                            // resolves a record for the node.
                            SmpMeasNameDB meas = findRecord(node);
                            if (meas != null)
                            {
                                selMenu.Items.Add(new DXMenuItem(GlobalTR.OpenRecord + " (" + GlobalTR.DoubleClick + ")", openToolStripMenuItem_Click) { Tag = node }); ;
                                CreateUniConfsMenu(meas, selMenu);
                                CreateUniStatsMenu(meas, selMenu);
                            }
                        }

                        CreateSettingsMenu(selMenu, node);

                        selMenu.Items.Add(new DXMenuItem(GlobalTR.AddUnassignedRecords, addUnassignedRecordsMenuItem_Click) { Enabled = HasPermission(node, "aeea31a1-957c-4dcc-862e-3b1dbccf89e6") });

                        CreateConnectionMenu(selMenu.Items, node);
                        // The diagram entry sits at top level, not under the node submenu, and
                        // appears only while this beta feature is enabled.
                        if (BetaRow.IsEnabled("Schematic View"))
                        {
                            ((DXSubMenuItem)e.Menu).Items.Add(new DXMenuItem(GlobalTR.CreateDiagram, createDiagramMenuItem_Click) { Tag = node });
                        }
                    }
                    var selNodes = treeList1.Selection.ToList();
                    // Removes selected nodes that have another selected node as an ancestor, so
                    // each action runs once per subtree. Example: selecting A and A\B leaves only
                    // A, so count is 1.
                    selNodes.RemoveAll(a => selNodes.FirstOrDefault(b => a.HasAsParent(b)) != null);
                    var count = selNodes.Count;
                    if (count > 0)
                    {
                        DXSubMenuItem selSubMenu;

                        // When the selection is exactly the clicked node, its entries join the
                        // node submenu instead of a second submenu with the same path.
                        if (count == 1 && selNodes[0] == node)
                        {
                            selSubMenu = selMenu;
                        }
                        else
                        {
                            selSubMenu = new DXSubMenuItem(count == 1 ? GetFullPath(selNodes[0], colGroup, "\\") : GlobalTR.SelectedNodes + $" ({count})");
                            ((DXSubMenuItem)e.Menu).Items.Add(selSubMenu);
                        }

                        // treeList1.Nodes holds the top-level nodes; when every one of them is
                        // selected, the move, copy, shortcut and link entries are disabled.
                        bool hasNotSelections = count > 0 && treeList1.Nodes.Any(a => !a.IsSelected);

                        // Configuration nodes and other nodes need different permissions. Each
                        // half passes on its own when it has no nodes, so a selection of folders
                        // only is judged by the second permission alone.
                        bool delDataPerm = HasAllPermission(selNodes.Where(a => a.GetValue(colType) is CfgTypeEnum), "68b50613-3641-4482-941a-a32a0055de66")
                            && HasAllPermission(selNodes.Where(a => !(a.GetValue(colType) is CfgTypeEnum)), "b734bca7-4cc7-4e17-8f25-6c3bf3fe8273");
                        bool assignRolePermission = HasHomePermission("108caae1-4684-4f2f-82ea-2bf247f544d5");

                        CreateMoveMenu(GlobalTR.MoveTo + " (Drag && Drop)", selSubMenu.Items, selNodes, hasNotSelections && delDataPerm, 0, selSubMenu == selMenu);
                        CreateMoveMenu(GlobalTR.CopyTo + " (Drag && Drop + Ctrl)", selSubMenu.Items, selNodes, hasNotSelections, 1);
                        CreateMoveMenu(GlobalTR.Shortcut + " (Drag && Drop + Alt)", selSubMenu.Items, selNodes, hasNotSelections, 3);
                        CreateMoveMenu(GlobalTR.LinkFrom + " (Drag && Drop + Ctrl + Alt)", selSubMenu.Items, selNodes, hasNotSelections && assignRolePermission, 2);

                        List<SmpMeasNameDB> selectedRecords = GetSelectedRecords();

                        // Delete by time is enabled only if at least one selected record is not of
                        // type meas.
                        bool notRec = false;
                        foreach (var item in selectedRecords)
                        {
                            if (item.identifyDB.PropsTypeDB != PropsType.meas)
                            {
                                notRec = true;
                                break;
                            }
                        }

                        // Delete data needs at least one selected record and the delete permission
                        // on every remaining selected node.
                        bool hasSelectedRecord = selectedRecords != null && selectedRecords.Count > 0;

                        selSubMenu.Items.Add(new DXMenuItem(GlobalTR.DeleteData, deleteDataToolStripMenuItem_Click) { Tag = node, Enabled = hasSelectedRecord && HasAllPermission(selNodes, "a06d122e-ffa6-4e4d-be50-59a30f98679d") });
                        selSubMenu.Items.Add(new DXMenuItem(GlobalTR.DeleteByTime, deleteByTimeDataToolStripMenuItem_Click) { Tag = node, Enabled = notRec && HasAllPermission(selNodes, "a06d122e-ffa6-4e4d-be50-59a30f98679d") });

                        Dictionary<Guid, string> cfgIDs = new Dictionary<Guid, string>();
                        // Gathers the quantity-set configurations for the selected nodes into a
                        // map from ID to name; the names form the header text.
                        foreach (TreeListNode n in selNodes)
                        {
                            GetCfg(n, CfgTypeEnum.QuantitySet, cfgIDs);
                        }
                        if (cfgIDs.Count > 0 && selectedRecords?.Count > 0)
                        {
                            string str = GuiHelper.GetSelectedRecordsStr(selectedRecords) + "\r\n" + GlobalTR.QuantitiesSets + ":\r\n" + QUADETORConvert.GetArrayString(cfgIDs.Values, 50, ", ", "...");
                            // One key set is shared as the Tag of all three entries, and the
                            // handlers read it back as HashSet<Guid>.
                            var ccids = cfgIDs.Keys.ToHashSet();
                            selSubMenu.Items.Add((DXMenuItem)new DXMenuHeaderItem() { BeginGroup = true, Caption = str });
                            selSubMenu.Items.Add(new DXMenuItem(GlobalTR.DataGrid, datagridToolStripMenuItem_Click) { Tag = ccids, BeginGroup = true });
                            selSubMenu.Items.Add(new DXMenuItem(GlobalTR.DataGrid + " (" + GlobalTR.GroupRecords + ")", datagridToolStripMenuItem_Click) { Tag = ccids });
                            selSubMenu.Items.Add(new DXMenuItem(GlobalTR.NewGraph, newGraphToolStripMenuItem_Click) { Tag = ccids });
                        }
                    }

                    ((DXSubMenuItem)e.Menu).Items.Add(new DXMenuItem(GlobalTR.Refresh, refreshToolStripMenuItem_Click));

                    // Expand and collapse are always added at top level, even when no node was
                    // hit.
                    ccutem = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuExpandAll);
                    if (ccutem != null)
                    {
                        ((DXSubMenuItem)e.Menu).Items.Add(ccutem);
                        ccutem.Caption = GlobalTR.ExpandAll;
                        ccutem.BeginGroup = false;
                    }
                    ccutem = grMenu.Items.FirstOrDefault(a => a.Tag is TreeListStringId id && id == TreeListStringId.MenuCollapseAll);
                    if (ccutem != null)
                    {
                        ((DXSubMenuItem)e.Menu).Items.Add(ccutem);
                        ccutem.Caption = GlobalTR.CollapseAll;
                        ccutem.BeginGroup = false;
                    }

                    // The Users submenu is added even when no node was hit, in which case the
                    // entries' Tag is null.
                    DXSubMenuItem perMenu = new DXSubMenuItem(GlobalTR.Users);
                    perMenu.Items.Add(new DXMenuItem(GlobalTR.Management, userstableToolStripMenuItem_Click) { Tag = node, Enabled = HasHomePermission("86cec8aa-f40c-41d7-b6fc-60a3a2027b2e") });
                    perMenu.Items.Add(new DXMenuItem(GlobalTR.EditRole, editRoleToolStripMenuItem_Click) { Tag = node, Enabled = HasHomePermission("4680e1db-e172-427b-8e49-88a72bd60f83") });

                    DXSubMenuItem useri = new DXSubMenuItem(getDS().EUser);
                    useri.Items.Add(new DXMenuItem(GlobalTR.ChangePassword, changePasswordToolStripMenuItem_Click));
                    perMenu.Items.Add(useri);

                    ((DXSubMenuItem)e.Menu).Items.Add(perMenu);
                }

            }
            catch (Exception ex)
            {
                // Any exception while building the menu is passed to CatchSQL, and entries added
                // before it stay in the menu.
                mainForm.CatchSQL(ex);
            }
        }

        /// <summary>
        /// Settings submenu for a node. It is always added but enabled, and filled with create
        /// entries, only with the settings permission on the node. The report-creation entry needs
        /// the "Create Repx" plugin to be present and enabled; its Tag carries the reporter path
        /// and the plugin's license flag.
        /// </summary>
        private void CreateSettingsMenu(DXSubMenuItem parent, TreeListNode node)
        {
            PluginInfo plug = PluginCollection.GetPlugins<PluginCollection.NULLPLUGIN>().FirstOrDefault(a => a.Name == "Create Repx");
            bool repxEnabled = false;
            bool repxLicensed = false;

            if (plug != null && plug.Enabled)
            {
                repxEnabled = true;
                repxLicensed = plug.IsLicensed;
            }

            bool hasSettPermission = HasPermission(node, "f5d5dce3-e5d5-43ff-9018-eec1eef56755");
            DXSubMenuItem settMenu = new DXSubMenuItem(GlobalTR.Settings) { Tag = node, Enabled = hasSettPermission };
            parent.Items.Add(settMenu);

            // The reporter path comes from the registry, falling back to erx.exe next to the
            // application. It is null when neither file exists, and then the captions get a
            // set-path suffix.
            string reporterPath = RegENVIS.Read("EReporterPath", (string)null);
            if (reporterPath == null || !File.Exists(reporterPath))
            {
                reporterPath = Path.Combine(Application.StartupPath, "erx.exe");
                if (!File.Exists(reporterPath)) { reporterPath = null; }
            }
            if (hasSettPermission)
            {
                // Enum.GetValues returns members in value order, and the loop stops after
                // AntrHist, so members ordered after it get no create entry.
                foreach (var t in (CfgTypeEnum[])Enum.GetValues(typeof(CfgTypeEnum)))
                {
                    if (t == CfgTypeEnum.Report)
                    {
                        if (repxEnabled)
                        {
                            settMenu.Items.AddItem(reporterPath == null ? GlobalTR.CreateNewReportSetting + " (" + GlobalTR.SetPath + ")" : GlobalTR.CreateNewReportSetting, CfgTypeEnum.Report).Tag = new object[] { reporterPath, repxLicensed }; ;
                        }
                    }
                    else
                    {
                        var act = GetCfgAction(t);
                        settMenu.Items.AddItem(act.Item2, t);

                        if (t == CfgTypeEnum.AntrHist)
                        {
                            break;
                        }
                    }
                }
            }

            // The import entry does not depend on the settings permission; it is enabled by a
            // root-level permission and carries the reporter path, possibly null, in its Tag.
            parent.Items.Add(new DXMenuItem(reporterPath == null ? GlobalTR.ImportReportTemplates + " (" + GlobalTR.SetPath + ")" : GlobalTR.ImportReportTemplates, importReportTemplateMenuItem_Click) { Tag = reporterPath, Enabled = HasHomePermission("fd9245d9-a23d-4ea7-8b06-dd4add53e57a") });
        }

        /// <summary>
        /// Builds the curve payload for a new graph. It returns null when neither a navigator
        /// measurement nor any selected record exists. Each quantity set is deserialized and its
        /// quantities are deduplicated by GetKey. Example: sets {q1,q2} and {q2,q3} yield three
        /// entries.
        /// </summary>
        private DragDropData PrepareDDCurves(HashSet<Guid> cfgIDs)
        {
            UniDataStore store = MainForm.dataSource.DataStore;
            SmpMeasNameDB meas = mainForm.panelDataNavig.MeasureSelected;
            var recs = GetSelectedRecords();
            if (meas == null && (recs == null || recs.Count == 0)) return null;
            Dictionary<Guid, CfgData> cfgsD = store.ReadCfgData(cfgIDs, Session.DefaultSession);
            Dictionary<string, object[]> curveLib = new Dictionary<string, object[]>();
            foreach (var item in cfgIDs.Select(a => cfgsD[a]))
            {
                QuantitySet qs = QUADETORConvert.Deserialize<QuantitySet>(QuantitySet.Serializer, item.Data);
                if (qs.Quantities != null)
                {
                    foreach (var q in qs.Quantities)
                    {
                        var key = q.GetKey();
                        if (!curveLib.ContainsKey(key))
                        {
                            // Each curve is a five-slot array in which only slot 1 is filled:
                            // archive, property name with "_C", unit, group, subgroup and name.
                            curveLib.Add(key, new object[]
                            {
                                null,
                                new string[] { q.Archive.ToString(),
                                            q.PropName + "_C",
                                            q.Unit,
                                            q.Group,
                                            q.SubGroup,
                                            q.Name },
                                null,
                                null,
                                null
                            });
                        }
                    }
                }
            }

            var curRD = curveLib.Values.ToList();

            // The payload carries the curves, the selected records and the current measurement.
            return new DragDropData(null, null) { RData = curRD, Rrec = recs, curRec = meas };
        }

        private void newGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is the configuration key set attached when the graph entry was built.
                var ccids = (sender as DXMenuItem).Tag as HashSet<Guid>;
                var dd = PrepareDDCurves(ccids);
                if (dd != null)
                {
                    // GetAllCurves resolves the payload into curves plus color categories, and
                    // both go to the graph panel; nothing happens when PrepareDDCurves returned
                    // null.
                    var curves = dd.GetAllCurves(MainForm.dataSource, out List<string> colorCategories);
                    mainForm.panelTree.SelectNewGraf(curves, colorCategories, false);
                }
            }
            catch (Exception ex)
            {
                // Errors while opening the graph go through the same CatchSQL path as menu
                // building.
                mainForm.CatchSQL(ex);
            }
        }
    }
}
