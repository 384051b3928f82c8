/*
 * Rebuilds the group/config tree in a DevExpress TreeList from the data store, reusing existing
 * nodes whose GUID matches and deleting those no longer reached. UpdateTreeInternal marks every
 * node stale through Tag = true, loads group info (the whole tree for a root view, otherwise the
 * user's groups), fills the role and user-group lookups, then walks the subgroups through
 * UpdateGroupNode. UpdateGroupNode recurses and calls UpdateCfgGroupNode, and every node they
 * touch has its Tag cleared, so the final sweep removes only unreached nodes. Hovering a node with
 * more than one clone sets ID, which repaints the tree. CustomDrawNodeCell then highlights that
 * node and its ancestors, next to the selected-record highlighting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraBars;
using QUADETOR.GUILib;
using ICSharpCode.SharpZipLib.Zip;
using ENVIS.Model;
using static ENVIS.Model.UniDataStore;
using ENVIS.Facade;
using ENVIS.Business;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraNavBar;
using ZedGraph;
using QUADETOR.Structures.SMP;
using Resources;


namespace ENVIS.App.UI_panels
{
    public partial class PanelGroupTree : DevExpress.XtraEditors.XtraUserControl
    {
        private void UpdateTreeInternal()
        {
            // Three timers feed the debug log line at the end. That line is skipped when an
            // exception leaves the try block.
            Stopwatch swtotal = new Stopwatch();
            Stopwatch swGetGroupInfo = new Stopwatch();
            Stopwatch swRefreshByGroups = new Stopwatch();
            swtotal.Start();
            try
            {
                // Stays true for the whole rebuild. The finally block resets it even on failure.
                creatingTree = true;
                // Suppresses repainting until EndUpdate in the finally block, so the many SetValue
                // and Add calls below redraw once.
                treeList1.BeginUpdate();
                // Marks every node stale. UpdateGroupNode and UpdateCfgGroupNode set Tag to null
                // on each node they reach, and the sweep after this block deletes the rest.
                treeList1.NodesIterator.Do(a => a.Tag = true);
                var uds = getDS();
                bool useVTree = true;

                TreeListNodes groups = treeList1.Nodes;
                // With no data store the whole build is skipped, so every node keeps its stale
                // mark and the sweep empties the tree.
                if (uds != null)
                {
                    Session session = Session.DefaultSession;
                    InfoFilter ifilter = new InfoFilter() { infoType = ArchiveInfoType.GroupsOnly };
                    Guid uID = uds.UserID;
                    userID = uID;
                    root = uds.GetRoot(uID, session);
                    isRootView = false;
                    try
                    {
                        // Root view is granted only when a root exists and the permission check on
                        // it succeeds.
                        if (root != Guid.Empty && uds.HasPermission(new Guid[] { root }, uID, new Guid("6e3d016e-64c5-4a84-8eac-4bbe0946214b"), session))
                        {
                            isRootView = true;
                        }
                    }
                    catch (Exception ee)
                    {
                        // Offline errors abort the rebuild. Any other failure is only logged, and
                        // isRootView stays false.
                        if (UniDataStoreDB.IsOfflineEx(ee)) throw;
                        log.Error(ee);
                    }

                    swGetGroupInfo.Start();
                    GroupInfo root1;
                    List<User> allUsers;
                    if (isRootView)
                    {
                        // Root view loads every group below the root.
                        root1 = uds.GetAllGroupInfos(root, session, out allUsers);
                    }
                    else if (useVTree)
                    {
                        ifilter.IDisGroup = false;
                        // Otherwise only the groups visible to this user are loaded.
                        root1 = uds.GetGroupInfos(uID, ifilter, session, out allUsers);
                        CreateMyGroupsTree(root1, root);
                    }
                    else
                    {
                        root1 = new GroupInfo { Subgroups = new List<GroupInfo> { uds.GetGroupInfos(root, ifilter, session, out allUsers) } };
                    }
                    swGetGroupInfo.Stop();

                    // newroot supplies the root's display name and the current user's roles on it.
                    GroupInfo newroot = root1.GetByID(root);
                    rootName = newroot.Name;

                    // Users are grouped by their root value, each group sorted by Login.
                    homeUsers = allUsers.GroupBy(a => a.root).ToDictionary(a => a.Key, a => a.OrderBy(b => b.Login).ToArray());

                    // Null when the root has no role list, which later makes noReadRole true.
                    rootRoleIDs = newroot.Roles?.Where(a => a.User.ID == uID).Select(a => a.RoleID).ToArray();

                    Users = allUsers;

                    root1.GetAllRoleIDs(uID);
                    allRolesD = uds.GetRoles(null, session).ToDictionary(a => a.Id);
                    // Guid.Empty stands for the break-inheritance pseudo-role. Dictionary.Add
                    // throws if the store already returned a role with an empty Id.
                    allRolesD.Add(Guid.Empty, new Role(Guid.Empty, GlobalTR.BreakInheritance, null));
                    // A null result becomes an empty dictionary so the Everyone entry below can
                    // still be added.
                    allUGD = uds.GetUserGroups(session)?.ToDictionary(a => a.Id) ?? new Dictionary<Guid, UserGroup>();
                    allUGD.Add(Guid.Empty, new UserGroup { Id = Guid.Empty, Name = GlobalTR.Everyone });
                    curUserGroups = uds.GetUserGroupsForUser(uID, session);

                    // The nineteen flags are positional arguments of FilterPerms, so their order
                    // must match its parameters. Each flag comes from HasHomePermission through
                    // the local Permitted.
                    IntervalPanel.LimitByPermsAll(new IntervalPanel.FilterPerms(
                        Permitted("b026e94d-ed69-461a-9ac5-912031471e9f"),
                        Permitted("d1ad8c8c-e24a-4368-84e8-1688bff2d4d0"),
                        Permitted("9330f29a-7ac6-4419-9ed0-4903f11e2f2c"),
                        Permitted("d1ecf3bd-48b0-4875-92b4-3566d1004329"),
                        Permitted("3d8304de-3481-4bae-8936-fa06dbfd736e"),
                        Permitted("abf16351-42d8-48dc-9d06-aa74b23f7c12"),
                        Permitted("00652f0d-fe39-4014-861b-7e9653cddfc0"),
                        Permitted("9c3fdb4f-2c98-4327-a1a7-baa5663d6421"),
                        Permitted("6a9a3432-dd45-43d1-bafa-8e7c1ac46518"),
                        Permitted("20c30b52-898d-492e-b724-fc380414c178"),
                        Permitted("567bfac4-b63c-4206-8da9-07c4307e46a0"),
                        Permitted("95eadb80-2497-4574-b4e8-3b2f1c7abcf9"),
                        Permitted("7f63bccb-c6b8-4b95-9423-3c61233b7b25"),
                        Permitted("411f6998-8d05-45fb-8c1a-779c167041b7"),
                        Permitted("ff79df30-f162-4573-8b29-e65af3091078"),
                        Permitted("9f2efccb-d5bc-4cd1-b9db-7a2615c2337a"),
                        Permitted("b387fde7-4ecc-4809-b06f-fd972d32b523"),
                        Permitted("1b806224-c168-4e71-a3e5-c5edbad9d439"),
                        Permitted("cbf9be72-502d-45d0-8ec6-76b29c8f8916"))
                        );
                    // Runs after the limits are set, so the interval is applied under the new
                    // restrictions.
                    mainForm.SetInterval();

                    var denyReadPermID = new Guid("7dfbfb5e-ea79-4323-a6b6-b0bb7b7c80fc");
                    var roleAllow = GetRolesWithPermissions(denyReadPermID);
                    HashSet<Guid> defaultCfgs = null;
                    // noReadRole is true when no role holds the read permission, or when the user has no
                    // root roles matching one. In that case deny filtering and default configs are
                    // skipped, and every top-level group is built with deny set.
                    bool noReadRole = roleAllow == null || roleAllow.Count == 0 || rootRoleIDs == null || !rootRoleIDs.Intersect(roleAllow).Any();
                    if (!noReadRole)
                    {
                        // Only computed when the user can read at all. It feeds DenyPermission in
                        // UpdateGroupNode.
                        this.denyReadRoles = GetRolesWithPermissionsDeny(denyReadPermID);
                        // An empty set becomes null, so UpdateGroupNode skips the DenyPermission
                        // check entirely.
                        if (denyReadRoles != null && denyReadRoles.Count == 0) denyReadRoles = null;

                        // defaultCfgs can remain null; UpdateCfgGroupNode then marks no config
                        // as default.
                        defaultCfgs = uds.GetCfgUserDefault(uID, session)?.ToHashSet();
                    }

                    // List.Find yields null when the logged-in user is not among the loaded users.
                    curUser = Users.Find(a => a.ID == uds.UserID);
                    if (root1.Subgroups != null)
                    {
                        // Shared by all top-level subtrees, so a group that appears under several
                        // parents is registered only at its first occurrence.
                        Dictionary<Guid, TreeListNode> used = new Dictionary<Guid, TreeListNode>();
                        foreach (var sg in root1.Subgroups)
                        {
                            // noReadRole is passed as deny, so in that case each top-level group
                            // becomes a greyed node with no children or configs.
                            UpdateGroupNode(groups, sg, defaultCfgs, noReadRole, used);
                        }
                    }

                    if (!noReadRole)
                    {
                        // Configs attached directly to the loaded root are added at the top level,
                        // beside the groups.
                        UpdateCfgGroupNode(groups, root1, defaultCfgs);
                    }
                }

                // Nodes still marked were not reached in this pass (moved away or deleted).
                foreach (TreeListNode node in treeList1.GetNodeList().Where(a => a.Tag is bool stale && stale).ToArray()) treeList1.DeleteNode(node);

                // ToArray takes a snapshot, so expanding nodes does not disturb the enumeration.
                foreach (TreeListNode node in treeList1.Nodes.ToArray())
                {
                    ExpandGroup(node);
                }

                // Drops a trailing empty-GUID top-level node when it ended up with no children.
                // For example, a tree of [my groups, empty-GUID node with 0 children] is reduced
                // to one node.
                if (useVTree && groups.Count == 2 && groups[1].GetValue(colGUID) is Guid ux && ux == Guid.Empty && groups[1].Nodes.Count == 0)
                {
                    groups.RemoveAt(1);
                }

                swRefreshByGroups.Start();
                // Called only after the tree is fully rebuilt and swept.
                mainForm.panelTree.RefreshByGroups();
                swRefreshByGroups.Stop();
            }
            finally
            {
                // Runs even when the offline exception propagates, so the control is never left
                // stuck in update mode.
                treeList1.EndUpdate();
                creatingTree = false;
            }

            // A local function, so it can be used above its declaration.
            bool Permitted(string uuid) => HasHomePermission(uuid);

            swtotal.Stop();
            log.Debug($"UpdateTreeIn {swtotal.Elapsed}, GetGroupInfos in {swGetGroupInfo.Elapsed}, RefreshByGroups in {swRefreshByGroups.Elapsed}");
        }

        /// <summary>
        /// Creates or refreshes the node for g under parentNodes, then recurses into subgroups
        /// unless the group is denied or forms a cycle.
        /// </summary>
        private void UpdateGroupNode(TreeListNodes parentNodes, GroupInfo g, HashSet<Guid> defCfgs, bool deny, Dictionary<Guid, TreeListNode> used)
        {
            var gID = g.ID;
            // uw is true only at the first occurrence of this group in the current pass.
            bool uw = true;
            // At a repeated occurrence under an empty-GUID parent, no node is built. The clone
            // count on the first node is lowered by one instead. Elsewhere a second node is built
            // but not registered in used.
            if (used.TryGetValue(gID, out var df))
            {
                uw = false;
                if (parentNodes.ParentNode?.GetValue(colGUID) is Guid gu && gu == Guid.Empty)
                {
                    if (df.GetValue(colClones) is int clones)
                        df.SetValue(colClones, clones - 1);
                    return;
                }
            }

            // Nodes are matched by GUID only among the siblings, so a group moved to another
            // parent gets a new node and its old one is swept.
            TreeListNode creatingNode = parentNodes.FirstOrDefault(a => (Guid)a.GetValue(colGUID) == gID);
            // An inherited deny is kept. Otherwise this group's own roles decide.
            if (!deny)
            {
                deny =
                    denyReadRoles != null && DenyPermission(g, denyReadRoles);
            }

            if (creatingNode == null)
            {
                creatingNode = parentNodes.Add(CreateNodeData(g, deny));
            }
            else
            {
                creatingNode.SetValue(colGroup, g.Name);
                creatingNode.SetValue(colUsers, new UserList(g.Roles, g.UGRoles));
                creatingNode.SetValue(colClones, g.CurrentClones);
                // Stores true or null rather than false. The drawing code checks for a bool that
                // is true.
                creatingNode.SetValue(colNoPerms, deny ? (object)true : null);

                // Clears the record columns so values from an earlier pass don't linger on denied
                // or record-less groups.
                if (deny || g.Record == null)
                {
                    creatingNode.SetValue(colMeasName, null);
                    creatingNode.SetValue(colObject, null);
                    creatingNode.SetValue(colRecord, null);
                    creatingNode.SetValue(colDevice, null);
                    creatingNode.SetValue(colSN, null);
                }
                else
                {
                    creatingNode.SetValue(colMeasName, g.Record);
                    creatingNode.SetValue(colObject, g.Record.identifyDB.objekt.GetPath("", 0));
                    creatingNode.SetValue(colRecord, g.Record.ToString(false));
                    // The direct cast throws InvalidCastException when identifyDB is not an
                    // SmpIdentify.
                    creatingNode.SetValue(colDevice, ((SmpIdentify)g.Record.identifyDB).IdentifyString);
                    creatingNode.SetValue(colSN, ((SmpIdentify)g.Record.identifyDB).DeviceNo);
                }
            }

            // Removes the stale mark so the sweep keeps this node.
            creatingNode.Tag = null;
            if (uw)
            {
                used.Add(gID, creatingNode);
            }

            // A denied group shows as a leaf. Its old child nodes keep their stale mark and are
            // deleted by the sweep.
            if (deny) return;

            //Kontrola na ciklus v parentech
            for (var pn = parentNodes.ParentNode; pn != null; pn = pn.ParentNode)
            {
                // Stops when this group already appears among its ancestors. For A→B→A, the inner
                // A is drawn but not expanded, which prevents endless recursion.
                if ((Guid)pn.GetValue(colGUID) == gID) return;
            }

            if (g.Subgroups != null)
            {
                foreach (GroupInfo sg in g.Subgroups)
                {
                    // Children start with deny false. This point is only reached when the parent
                    // itself was not denied.
                    UpdateGroupNode(creatingNode.Nodes, sg, defCfgs, false, used);
                }
            }
            UpdateCfgGroupNode(creatingNode.Nodes, g, defCfgs);
        }

        /// <summary>
        /// Adds or refreshes one node per config of g among gnodes, matched by config Id, and
        /// clears each one's stale mark.
        /// </summary>
        private void UpdateCfgGroupNode(TreeListNodes gnodes, GroupInfo g, HashSet<Guid> defCfgs)
        {
            Guid cID;
            if (g.Cfgs != null)
            {
                TreeListNode creatingCN;
                foreach (CfgInfo c in g.Cfgs)
                {
                    cID = c.Id;
                    creatingCN = gnodes.FirstOrDefault(a => (Guid)a.GetValue(colGUID) == cID);
                    if (creatingCN == null)
                    {
                        creatingCN = gnodes.Add(CreateNodeData(c));
                    }
                    else
                    {
                        creatingCN.SetValue(colGroup, c.Name);
                        creatingCN.SetValue(colClones, c.CurrentClones);
                    }
                    // A null defCfgs means no config is marked as default.
                    creatingCN.SetValue(colIsDefault, defCfgs != null && defCfgs.Contains(c.Id));
                    creatingCN.Tag = null;
                }
            }
        }


        /// <summary>
        /// Setter only. Repainting happens only on a real change, so repeated mouse moves over the
        /// same node don't redraw the tree.
        /// </summary>
        private Guid ID
        {
            set
            {
                if (value != _ID)
                {
                    _ID = value;
                    treeList1.Refresh();
                }
            }
        }

        /// <summary>
        /// Hovering a node with a clone count above 1 highlights every node with its GUID. Any
        /// other position clears the highlight.
        /// </summary>
        private void treeList1_MouseMove(object sender, MouseEventArgs e)
        {

            var hi = treeList1.CalcHitInfo(e.Location);
            if (hi?.Node is TreeListNode node)
            {
                if (node.GetValue(colClones) is int clone && clone > 1)
                {
                    if (node.GetValue(colGUID) is Guid gu)
                    {
                        ID = gu;
                        return;
                    }
                }
            }
            ID = Guid.Empty;
        }


        //selectedRecord a ColorSelecteRec určují barvu vybraného záznamu
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Handled = true skips default painting, so cells with no default flag show blank.
            if (e.Column == colIsDefault && e.CellValue == null)
            {
                e.Handled = true;
                return;
            }

            bool CONDITIONTEST;
            // Denied nodes are drawn grey and get no selection or clone highlighting.
            if (e.Node.GetValue(colNoPerms) is bool np && np)
            {
                CONDITIONTEST = true;
            }
            else
            {
                CONDITIONTEST = false;
            }
            if (CONDITIONTEST)
            {
                e.Appearance.ForeColor = Color.Gray;
                return;
            }

            //SPECIÁLNÍ BARVA PRO USERS GROUPS config SQL (typ == 2)
            if (e.Column == colGroup)
            {
                if (e.Node.GetValue(colIsDefault) is bool isDefault && isDefault)
                {
                    e.Appearance.FontStyleDelta = FontStyle.Bold;
                }

                // SQL user-group configs are greyed unless isRepXPlugin is set.
                if (!isRepXPlugin && e.Node.GetValue(colType) is CfgTypeEnum cfgType && cfgType == CfgTypeEnum.TYPE_SQL_USERSGROUPS)
                {
                    e.Appearance.ForeColor = Color.Gray;
                }
            }

            var obj = e.Node.GetValue(colMeasName);
            // Reads the field once so both comparisons below use the same record.
            var recToSelect = _SelectedMeasure;
            if (recToSelect != null)
            {
                // == on object values compares references, so only the very record instance
                // matches.
                if (obj == recToSelect)
                {
                    // Painting records the GUID of the node holding the selected record as a side
                    // effect.
                    selRecGUID = (Guid)e.Node.GetValue(colGUID);
                    e.Appearance.BackColor = ColorSelectedRec;
                    e.Appearance.BackColor2 = ColorSelectedRec;
                    return;
                }
                else
                {
                    // Ancestors of the selected record get the parent colour. IsParentNode walks
                    // the whole subtree for each painted cell.
                    if (IsParentNode(e.Node, (object)recToSelect))
                    {
                        e.Appearance.BackColor = ColorSelectedRecParent;
                        e.Appearance.BackColor2 = ColorSelectedRecParent;
                        return;
                    }
                }
            }
            // Clone highlighting applies only when no selected-record colour was set above.
            if (_ID != Guid.Empty)
            {
                if (e.Node.GetValue(colGUID) is Guid gu && _ID == gu)
                {
                    e.Appearance.BackColor = ColorClones;
                    e.Appearance.BackColor2 = ColorClones;
                    return;
                }
                if (IsParentNode(e.Node, _ID))
                {
                    e.Appearance.BackColor = ColorClonesParent;
                    e.Appearance.BackColor2 = ColorClonesParent;
                }
            }
        }

        /// <summary>
        /// Returns true when any descendant of parentNode, at any depth, holds childData by
        /// reference in colMeasName. The node itself is not checked.
        /// </summary>
        bool IsParentNode(TreeListNode parentNode, object childData)
        {
            if (parentNode.Nodes != null)
            {
                foreach (TreeListNode node in parentNode.Nodes)
                {
                    if (node.GetValue(colMeasName) == childData || IsParentNode(node, childData))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        bool IsParentNode(TreeListNode parentNode, Guid childData)
        {
            if (parentNode.Nodes != null)
            {
                foreach (TreeListNode node in parentNode.Nodes)
                {
                    // && binds tighter than ||, so this tests the GUID match first and otherwise
                    // recurses into the child.
                    if (node.GetValue(colGUID) is Guid gu && gu == childData || IsParentNode(node, childData))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// When the focused node is a leaf, focus moves to the nearest ancestor with the same GUID
        /// if there is one, such as the unexpanded repeat left by the cycle check. Open then gets
        /// that node.
        /// </summary>
        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListNode focusedNode = treeList1.FocusedNode;

            if (focusedNode != null && (focusedNode.Nodes == null || focusedNode.Nodes.Count == 0))
            {
                // The direct cast requires every node to hold a Guid in colGUID.
                Guid guid = (Guid)focusedNode.GetValue(colGUID);
                focusedNode = focusedNode.ParentNode;

                while (focusedNode != null)
                {
                    if (guid == (Guid)focusedNode.GetValue(colGUID))
                    {
                        treeList1.SetFocusedNode(focusedNode);
                        break;
                    }
                    focusedNode = focusedNode.ParentNode;
                }
            }

            Open(sender, treeList1.FocusedNode);
        }
    }
}
