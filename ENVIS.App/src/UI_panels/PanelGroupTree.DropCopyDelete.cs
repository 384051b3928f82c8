/*
 * Handles drag-and-drop, key-triggered unlinking, permanent deletion and selection queries for a
 * tree of groups, configurations and measure records. A drop arrives as one BeforeDropNode call
 * per dragged node: the first call picks the mode from the modifier keys and asks for
 * confirmation, each call then applies its node in a shared transaction, and the last call commits
 * or starts a background deep copy. Shared fields (NodesToDrop, msgRes, dropType, tr, copyNodes)
 * carry that state between calls. Every data change ends with UpdateTreeInternal, because the tree
 * is rebuilt from the store rather than edited in place.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Microsoft.Win32;
using DevExpress.Export;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Menu;
using System.Collections.Generic;
using Easy.Logger;
using ENVIS.Model;
using ENVIS.Facade;
using QUADETOR.GUILib;
using DevExpress.XtraTreeList.DragDrop;
using DevExpress.XtraTreeList.Nodes;
using static ENVIS.Model.UniDataStore;
using System.Linq;

namespace ENVIS.App.UI_panels
{
    public partial class PanelGroupTree : XtraUserControl
    {
        #region Not Designable
        /// <summary>
        /// Applies one dragged node to the store: dropType 0 moves, 1 copies, and 2 adds a
        /// connection under the destination without removing the old one. A null dNode means the
        /// top level, which is the root group when root is set and the user's own group list when
        /// root is Guid.Empty.
        /// </summary>
        void DropNode(TreeListNode sNode, TreeListNode dNode, UniDataStore ds, DevExpress.Xpo.Session s, int dropType)
        {
            // For every mode except copy, dropping onto the node's current parent would only
            // duplicate the existing connection, so it is a no-op.
            if (dropType != 1 && sNode.ParentNode == dNode) return;
            Guid guid = (Guid)sNode.GetValue(colGUID);
            if (sNode.GetValue(colType) is CfgTypeEnum)
            {
                // Configurations can only hang under a group, so with no destination and no root
                // group (Guid.Empty) nothing is attached.
                Guid child = dNode == null ? root : (Guid)dNode.GetValue(colGUID);
                if (child != Guid.Empty)
                {
                    if (dropType == 1) ds.AddCfgCopy(guid, child, ds.UserID, s);
                    else
                    {
                        ds.AddCfgConnection(child, guid, s);
                        // The old parent link is removed only for a move; with dropType 2 the
                        // configuration ends up under both parents.
                        if (dropType == 0 && sNode.ParentNode != null) ds.RemoveCfgConnection((Guid)sNode.ParentNode.GetValue(colGUID), guid, false, s);
                    }
                }
            }
            else
            {
                // With no root group, level-0 nodes are groups attached directly to the user
                // rather than to a parent group.
                if (root == Guid.Empty)
                {
                    if (dNode == null)
                    {
                        // Dropping onto empty space attaches the group (or a copy of it) to the
                        // current user with RoleAdminId.
                        if (dropType == 1) ds.AddUserGroupCopy(guid, ds.UserID, UniDataStore.RoleAdminId, s);
                        else ds.AddUserToExistingGroup(guid, ds.UserID, UniDataStore.RoleAdminId, s);
                    }
                    else
                    {
                        Guid gId = (Guid)dNode.GetValue(colGUID);
                        if (dropType == 1) ds.AddShallowCopy(guid, gId, s);
                        else ds.AddGroupConnection(gId, guid, s);
                    }
                    if (dropType == 0)
                    {
                        // A level-0 source is held by a user connection and has no parent node, so
                        // a move detaches it from the user instead of from a parent group.
                        if (sNode.Level == 0) ds.RemoveGroupConnectionToUser(guid, ds.UserID, false, s);
                        else ds.RemoveGroupConnection((Guid)sNode.ParentNode.GetValue(colGUID), guid, false, s);
                    }
                }
                else
                {
                    Guid gId = dNode == null ? root : (Guid)dNode.GetValue(colGUID);
                    if (dropType == 1) ds.AddShallowCopy(guid, gId, s);
                    else ds.AddGroupConnection(gId, guid, s);
                    // With a root group, level-0 sources keep their existing connection and only
                    // deeper sources are detached from their parent.
                    if (dropType == 0 && sNode.Level != 0) ds.RemoveGroupConnection((Guid)sNode.ParentNode.GetValue(colGUID), guid, false, s);
                }
            }
        }
        /// <summary>
        /// Called once per dragged node; NodesToDrop counts the nodes still to come, so the last
        /// call can finish the whole operation.
        /// </summary>
        void treeList1_BeforeDropNode(object sender, BeforeDropNodeEventArgs e)
        {
            ENVIS.Model.UniDataStore ds = null;
            DevExpress.Xpo.Session s = null;
            try
            {
                if (NodesToDrop <= 0)
                    return;
                TreeListNode dragNode = e.SourceNode, dNode = e.DestinationNode;
                s = DevExpress.Xpo.Session.DefaultSession;
                var ids = getIDS();
                ds = ids.DataStore;
                // The mode and the confirmation are decided only while msgRes is None, so in a
                // multi-node drop the first call's answer applies to all later calls.
                if (msgRes == DialogResult.None)
                {
                    // Shift is ignored: Ctrl alone or Ctrl+Shift both give a copy, and Ctrl+Alt
                    // gives mode 2, which connects without removing the old parent link.
                    switch (Control.ModifierKeys & (Keys.Shift | Keys.Control | Keys.Alt))
                    {
                        case Keys.Control:
                        case Keys.Shift | Keys.Control:
                            dropType = 1; /* copy */ break;
                        case Keys.Control | Keys.Alt:
                        case Keys.Shift | Keys.Control | Keys.Alt:
                            dropType = 2; break;
                        case Keys.Alt:
                        case Keys.Shift | Keys.Alt:
                            dropType = 3; /* soft link */ break;
                        default:
                            dropType = 0; /* move */ break;
                    }

                    msgRes = NodesToDrop > 1 ?
                                DropMSG(NodesToDrop, dropType, dNode) :
                                DropMSG(dragNode, dropType, dNode);
                    // Copies run later in a background worker with their own session, so only the
                    // other modes open a transaction on the default session here; tr tells the
                    // error handler that a transaction is open.
                    if (msgRes == DialogResult.OK && dropType != 1 /*not copy*/)
                    {
                        tr = true;
                        ds.BeginTransaction(s);
                    }
                }
                NodesToDrop--;
                // The control's own node move is always cancelled; the store is changed instead
                // and the tree is rebuilt from it.
                e.Cancel = true;

                // After a refusal the counter has already been decremented, so the remaining calls
                // of the same drop also stop here.
                if (msgRes != DialogResult.OK)
                {
                    return;
                }

                if (ds != null)
                {
                    if (dropType == 3) SaveSoftLink(dragNode, dNode, ds, s);
                    else if (dropType != 1) DropNode(dragNode, dNode, ds, s, dropType);

                    if (NodesToDrop <= 0)
                    {
                        if (dropType == 1)
                        {
                            CopyGroups(copyNodes, ids, dNode);
                        }
                        else
                        {
                            // Commit and rebuild happen once, after the last node, so a failure on
                            // any node leaves the transaction open for CatchSQL to handle.
                            ds.CommitTransaction(s);
                            tr = false;
                            UpdateTreeInternal();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, ds, s, tr);
            }
        }
        /// <summary>
        /// Splits the nodes into configuration and group GUIDs and starts a background deep copy
        /// under dNode; without a destination GUID nothing is copied.
        /// </summary>
        void CopyGroups(List<DevExpress.XtraTreeList.Nodes.TreeListNode> copyNodes, IDataSource ids, TreeListNode dNode)
        {
            Guid pId;
            var guidObj = dNode?.GetValue(colGUID);
            if (guidObj is Guid guid1) pId = guid1;
            else return;
            // Grouping by "is a configuration" yields at most two groups: key true collects
            // configuration GUIDs and key false collects group GUIDs.
            var req = from a in copyNodes
                      group a by a.GetValue(colType) is CfgTypeEnum
                      into g
                      select (g.Key,
                              g.Select(a => (Guid)a.GetValue(colGUID)).ToArray());
            copyNodes = null;
            Guid[] ctList = null;
            Guid[] grList = null;
            foreach (var ttt in req)
            {
                var a = ttt.Key;
                var b = ttt.Item2;
                // The true key (configurations) fills grList and the false key fills ctList, and
                // that order is passed on to AddDeepCopy.
                if (a) grList = b;
                else ctList = b;
            }

            FormProgress fp = new FormProgress(Resources.GlobalTR.Copy, copyGroupsWork);
            fp.StartPosition = FormStartPosition.CenterParent;
            fp.TopMost = false;
            fp.Show(this);
            // The tree is rebuilt when the worker finishes, whether it completed or was cancelled.
            fp.bw.RunWorkerCompleted += delegate (object ss, RunWorkerCompletedEventArgs ee)
            {
                UpdateTreeInternal();
            };
            fp.bw.RunWorkerAsync(new object[] { ids, pId, ctList, grList, fp });
        }

        /// <summary>
        /// Runs on the worker thread with its own session from ids.NewSession(). The argument array
        /// order must match the RunWorkerAsync call in CopyGroups.
        /// </summary>
        void copyGroupsWork(object sender, DoWorkEventArgs e)
        {
            object[] o = e.Argument as object[];

            IDataSource ids = (IDataSource)o[0];
            var ds = ids.DataStore;
            Guid pId = (Guid)o[1];
            Guid[] ctList = (Guid[])o[2];
            Guid[] grList = (Guid[])o[3];
            FormProgress fp = (FormProgress)o[4];

            var bw = sender as BackgroundWorker;

            using (System.IDisposable uow = ids.NewSession())
            {
                var s = uow as DevExpress.Xpo.Session;
                string unit = null;
                int div = 1;
                QUADETOR.Types.DownloadProgressSummary dps = default;
                bw.ReportProgress(0, Resources.GlobalTR.Prepare);
                // The first delegate lets the copy poll for cancellation from the progress form.
                // The second receives byte counts and reports them as a DownloadProgressSummary.
                ds.AddDeepCopy(pId, ds.UserID, ctList, grList, null, s,
                    () => bw.CancellationPending,
                    delegate (long copied, long total)
                    {
                        // The unit and divisor are chosen once, from the total in the first
                        // callback. That callback only sets up the summary; later callbacks update
                        // the copied amount and the speed.
                        if (unit == null)
                        {
                            // Example: a total of 5,000,000,000,000 is above 1e12 but not 1e15, so
                            // div becomes 1,000,000, the unit is MB and the summary total is
                            // 5,000,000.
                            if (total > 1000000000)
                            {
                                if (total > 1000000000000)
                                {
                                    if (total > 1000000000000000)
                                    {
                                        div = 1000000000;
                                        unit = "GB";
                                    }
                                    else
                                    {
                                        div = 1000000;
                                        unit = "MB";
                                    }
                                }
                                else
                                {
                                    div = 1000;
                                    unit = "kB";
                                }
                            }
                            else
                            {
                                div = 1;
                                unit = "B";
                            }
                            // The total is cast to uint, so the scaled value is what must fit.
                            dps = new QUADETOR.Types.DownloadProgressSummary((uint)(total / div), null);
                            fp.StrRecord = Resources.GlobalTR.Data + "\u2009[" + unit + "]";
                        }
                        else
                        {
                            dps.OperationsCompleted = (int)(copied / div);
                            dps.TransferSpeed = (float)((copied / (dps.lastOperationTime - dps.StartTime).TotalSeconds) / 1000.0);
                        }
                        bw.ReportProgress(0, dps);
                    });
                if (bw.CancellationPending)
                    e.Cancel = true;
            }
        }
        /// <summary>
        /// The Delete key unlinks the selected nodes from their parents, or from the user at the
        /// top level; it does not delete records. Compare DeleteSelectedNodes.
        /// </summary>
        void treeList1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            bool tr = false;
            UniDataStore ds = null;
            DevExpress.Xpo.Session s = null;
            try
            {
                if (e.KeyCode == Keys.Delete && treeList1.Selection.Count > 0)
                {
                    ds = getIDS()?.DataStore;
                    if (ds != null)
                    {
                        var selNodes = treeList1.Selection.ToList();
                        // Drops any selected node that has a selected ancestor, because unlinking
                        // the ancestor already takes it out of the tree. For example, selecting A
                        // and its child A/B leaves only A.
                        selNodes.RemoveAll(a => selNodes.FirstOrDefault(b => a.HasAsParent(b)) != null);
                        string ss = selNodes.Count == 1 ? string.Format(Resources.GlobalTR.AreYouSureYouWantToRemove0, selNodes[0].GetValue(colGroup)) : Resources.GlobalTR.AreYouSureYouWantToRemoveAllSelectedNodes;
                        if (AdvancedMessageBox.Show(this, ss, Resources.GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {
                            s = DevExpress.Xpo.Session.DefaultSession;
                            tr = true;
                            ds.BeginTransaction(s);

                            // Permission identifiers: configurations are checked against
                            // ConfigurationEdit and all other nodes against RecordMeasures, each
                            // along the node's full GUID path.
                            var RecordMeasures = new Guid("b734bca7-4cc7-4e17-8f25-6c3bf3fe8273");
                            var ConfigurationEdit = new Guid("68b50613-3641-4482-941a-a32a0055de66");
                            // Every permission is checked before anything is removed, so a single
                            // refusal leaves the whole selection untouched. The open transaction
                            // is closed before returning.
                            foreach (var nn in selNodes)
                            {
                                if (!ds.HasPermission(GetFullPathGUID(nn), ds.UserID, nn.GetValue(colType) is CfgTypeEnum ? ConfigurationEdit : RecordMeasures, s))
                                {
                                    ds.CommitTransaction(s);
                                    tr = false;
                                    AdvancedMessageBox.Show(this, Resources.GlobalTR.YouDontHaveRequiredPermissions, Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                    UpdateTreeInternal();
                                    return;
                                }
                            }

                            foreach (var nn in selNodes)
                            {
                                var guidObj = nn.GetValue(colGUID);
                                if (guidObj is Guid guid)
                                {
                                    if (root == Guid.Empty)
                                    {
                                        // The final true argument is passed to every removal in
                                        // this method, whereas the drag-and-drop move passes
                                        // false.
                                        if (nn.Level == 0) ds.RemoveGroupConnectionToUser(guid, ds.UserID, true, s);
                                        else if (nn.GetValue(colType) is CfgTypeEnum) ds.RemoveCfgConnection((Guid)nn.ParentNode.GetValue(colGUID), guid, true, s);
                                        else ds.RemoveGroupConnection((Guid)nn.ParentNode.GetValue(colGUID), guid, true, s);
                                    }
                                    else
                                    {
                                        // With a root group, level-0 nodes have no parent node, so
                                        // Guid.Empty is passed as their parent.
                                        Guid pId = (Guid)(nn.ParentNode?.GetValue(colGUID) ?? Guid.Empty);
                                        if (nn.GetValue(colType) is CfgTypeEnum) ds.RemoveCfgConnection(pId, guid, true, s);
                                        else ds.RemoveGroupConnection(pId, guid, true, s);
                                    }
                                }
                            }
                            ds.CommitTransaction(s);
                            tr = false;
                            UpdateTreeInternal();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, ds, s, tr);
            }
        }
        /// <summary>
        /// Chooses each node's icon. Configuration icons start at index 5 plus the enum value.
        /// Groups get index 2 when they are a leaf repeating an ancestor's GUID; otherwise the icon
        /// reflects no-permission, root or default-group status. Nodes with a measure name get the
        /// record icon.
        /// </summary>
        void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            var node = e.Node;
            if (node != null && !(node is TreeListAutoFilterNode))
            {
                var cfgTypeObj = node.GetValue(colType);
                if (cfgTypeObj is CfgTypeEnum cfgType)
                {
                    e.NodeImageIndex = (int)cfgType + 5;
                }
                else
                {
                    var nameobj = node.GetValue(colMeasName);
                    if (nameobj == null)
                    {
                        var guidObj = node.GetValue(colGUID);
                        if (guidObj is Guid guid)
                        {
                            // Only childless nodes are checked, by walking up the ancestors for
                            // the same GUID. Such a node is a group shown again inside itself.
                            if (node.Nodes == null || node.Nodes.Count == 0)
                                for (var n = node.ParentNode; n != null; n = n.ParentNode)
                                {
                                    var gGuidObj = n.GetValue(colGUID);
                                    if (gGuidObj is Guid gGuid && gGuid == guid)
                                    {
                                        e.NodeImageIndex = 2;
                                        return;
                                    }
                                }

                            var npObj = node.GetValue(colNoPerms);
                            if (npObj is bool noPerms && noPerms)
                                e.NodeImageIndex = 5; // Grey group
                            else if (guid == root)
                                e.NodeImageIndex = 4; // Public global group icon
                            else if (guid == DefaultGroupId || guid == DefaultGroupReportTemlateId)
                                e.NodeImageIndex = 3; // Private global group icon
                            else
                                e.NodeImageIndex = 0; // normal group icon
                        }
                    }
                    else e.NodeImageIndex = 1; // my measure icon
                }
            }
        }

        /// <summary>
        /// Returns the distinct GUIDs of the selected nodes, or null when nothing is selected. The
        /// HashSet removes duplicates when the same group appears at several places in the tree.
        /// </summary>
        public Guid[] GetSelectedGroupsId()
        {
            if (treeList1.Selection.Count <= 0)
                return null;
            var selNodes = new HashSet<Guid>();
            foreach (var nn in treeList1.Selection)
                selNodes.Add((Guid)nn.GetValue(colGUID));
            return selNodes.ToArray();
        }
        public List<SmpMeasNameDB> GetSelectedRecords()
        {
            return GetSelectedRecords(out _);
        }
        /// <summary>
        /// Collects the records of the visible selected nodes and their visible descendants. It
        /// falls back to the navigator's MeasureSelected when nothing is selected or nothing was
        /// collected, and addSel reports whether that fallback was used. It returns null only when
        /// there is no selection and no current measure.
        /// </summary>
        public List<SmpMeasNameDB> GetSelectedRecords(out bool addSel)
        {
            addSel = false;
            var sel = mainForm.panelDataNavig.MeasureSelected;
            if (treeList1.Selection.Count <= 0)
            {
                if (sel == null)
                    return null;
                addSel = true;
                return new List<SmpMeasNameDB>() { sel };
            }
            var selNodes = new HashSet<SmpMeasNameDB>();
            foreach (var nn in treeList1.Selection.Where(a => a.Visible))
                AddRecs(nn, selNodes);
            if (selNodes.Count == 0 && sel != null)
            {
                addSel = true;
                selNodes.Add(sel);
            }
            return selNodes.ToList();
        }
        /// <summary>
        /// Recursive walk that skips hidden children, so records filtered out of view are not
        /// collected; the HashSet keeps each record once even if it is reached through several
        /// groups.
        /// </summary>
        void AddRecs(TreeListNode node, HashSet<SmpMeasNameDB> recs)
        {
            if (node.GetValue(colMeasName) is SmpMeasNameDB rec)
                recs.Add(rec);
            foreach (var child in node.Nodes.Where(a => a.Visible))
                AddRecs(child, recs);
        }

        /// <summary>
        /// Searches the whole tree for nodes of the given configuration type and returns each as a
        /// Group made of its GUID and display name.
        /// </summary>
        Group[] GetCfgs(CfgTypeEnum type)
        {
            var nodes = treeList1.FindNodes(a =>
            {
                var aType = a.GetValue(colType);
                if (aType is CfgTypeEnum cType)
                    return cType == type;
                return false;
            });
            return nodes.Select(a => new Group((Guid)a.GetValue(colGUID), a.GetValue(colGroup) as string)).ToArray();
        }

        /// <summary>
        /// Joins display texts from the node up to the top, root first, and stops below MaxLevel.
        /// For C under B under A (levels 2, 1 and 0), the default call gives "A\B\C", and MaxLevel
        /// 1 gives "B\C".
        /// </summary>
        string GetFullPath(TreeListNode node, object ColumnID, string separator = "\\", int MaxLevel = 0)
        {
            if (node == null) return null;
            string current = "";
            do
            {
                if (node.Level < MaxLevel) return current;
                current = node.GetDisplayText(ColumnID) + (current == "" ? "" : separator + current);
                node = node.ParentNode;
            } while (node != null);
            return current;
        }
        /// <summary>
        /// Lists GUIDs from the node up to the top, with the node first. A null node returns null
        /// when root is Guid.Empty and an empty array otherwise.
        /// </summary>
        Guid[] GetFullPathGUID(TreeListNode node)
        {
            if (node == null && root == Guid.Empty) return null;
            List<Guid> current = new List<Guid>();
            for (; node != null; node = node.ParentNode)
            {
                current.Add((Guid)node.GetValue(colGUID));
            }
            return current.ToArray();
        }
        #endregion
        /// <summary>
        /// After a rebuild the focused node may be detached (its TreeList is null). Focus then
        /// moves to the first top-level node, or is cleared if the tree is empty.
        /// </summary>
        void FixFocusedNode()
        {
            if (treeList1.FocusedNode != null)
                if (treeList1.FocusedNode.TreeList == null)
                {
                    if (treeList1.Nodes.Count > 0)
                        treeList1.SetFocusedNode(treeList1.Nodes[0]);
                    else
                        treeList1.SetFocusedNode(null);
                }
        }
        /// <summary>
        /// Permanently deletes the chosen groups after a confirmation that lists the records
        /// involved. Only fully visible subtrees are chosen, so nodes hidden by a filter are not
        /// deleted. Afterwards it raises DeleteMeasures with the records so that listeners can
        /// react.
        /// </summary>
        public void DeleteSelectedNodes()
        {
            try
            {
                if (treeList1.Selection.Count <= 0)
                    return;

                var selNodesSet = new HashSet<TreeListNode>();

                foreach (TreeListNode nn in treeList1.Selection)
                    AddVisibleChilds(nn, selNodesSet);

                if (selNodesSet.Count <= 0)
                    return;

                var ds = getDS();
                if (ds != null)
                {
                    var s = DevExpress.Xpo.Session.DefaultSession;
                    string str;
                    if (selNodesSet.Count == 1)
                        str = GetFullPath(selNodesSet.ToArray()[0], colGroup, "\\ ", 0);
                    else
                        str = Resources.GlobalTR.AllSelectedItems;

                    var recs = new HashSet<SmpMeasNameDB>();
                    foreach (TreeListNode selN in selNodesSet)
                        AddRecs(selN, recs);

                    int c = recs.Count;
                    // More than 11 records lists the first 10 plus a remainder line, and the count
                    // picks between two resource strings. For example, 13 records give "and 3
                    // more" from And0MoreRecordsNum2, and 20 records give "and 10 more" from
                    // And0MoreRecordsNum5. Up to 11 records are all listed.
                    string recsStr = c > 11 ? string.Join("\r\n", recs.Take(10)) + "\r\n" + string.Format(c < 15 ? Resources.GlobalTR.And0MoreRecordsNum2 : Resources.GlobalTR.And0MoreRecordsNum5, c - 10) : string.Join("\r\n", recs);

                    // Cancel is the default button here, so pressing Enter does not delete.
                    if (AdvancedMessageBox.Show(this, string.Format(Resources.GlobalTR.AreYouSureYouWantToDelete0, str) + "\r\n" + Resources.GlobalTR.ThisWillPermanentlyDeleteTheFollowingRecordsFromAllFolders + "\r\n" + recsStr, Resources.GlobalTR.Delete, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                        return;

                    var DeleteGroup = new Guid("a06d122e-ffa6-4e4d-be50-59a30f98679d");
                    // All permissions are checked before any deletion, so one refusal leaves
                    // everything in place; no transaction is opened in this method.
                    foreach (var nn in selNodesSet)
                    {
                        if (!ds.HasPermission(GetFullPathGUID(nn), ds.UserID, DeleteGroup, s))
                        {
                            AdvancedMessageBox.Show(this, Resources.GlobalTR.YouDontHaveRequiredPermissions, Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            UpdateTreeInternal();
                            return;
                        }
                    }

                    foreach (var nn in selNodesSet)
                        ds.DeleteGroup((Guid)nn.GetValue(colGUID), s);
                    UpdateTreeInternal();
                    FixFocusedNode();
                    if (DeleteMeasures != null && recs.Count > 0)
                        DeleteMeasures(this, new DeleteMeasuresArgs(recs));
                    Focus();
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
        }

        /// <summary>
        /// Returns true when every descendant at every depth is visible; a node with no children
        /// counts as fully visible.
        /// </summary>
        bool IsAllChildVisible(TreeListNode node)
        {
            foreach (TreeListNode child in node.Nodes)
            {
                if (!child.Visible || !IsAllChildVisible(child))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Adds the node itself when its whole subtree is visible; otherwise it descends and adds
        /// the largest fully visible subtrees below it. Hidden nodes and everything under them are
        /// never added.
        /// </summary>
        void AddVisibleChilds(TreeListNode node, HashSet<TreeListNode> nodes)
        {
            if (!node.Visible) return;
            if (IsAllChildVisible(node))
                nodes.Add(node);
            else
            {
                foreach (TreeListNode child in node.Nodes)
                    AddVisibleChilds(child, nodes);
            }
        }
    }
}
