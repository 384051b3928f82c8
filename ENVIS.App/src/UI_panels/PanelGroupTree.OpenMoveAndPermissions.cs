/*
 * Builds the configuration tree's open, shortcut, default-setting and drag-and-drop move/copy
 * actions, and checks role permissions for them. GetCfgAction maps each configuration type to its
 * menu captions and to the handler that Open calls once the node's stored data has been read.
 * SoftLink reads a stored GUID path from that data, finds the matching node, focuses it and passes
 * it back to Open. For drops, CreateMoveMenu puts the moved nodes and the drop type in the tag of
 * a submenu, and MoveSubMenu fills it with the target groups the user may use. MoveItem_Click
 * later climbs back up the menus to read that tag, asks DropMSG for confirmation, and copies,
 * moves or adds shortcuts inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using Resources;
using static ENVIS.Model.UniDataStore;


namespace ENVIS.App.UI_panels
{
    public partial class PanelGroupTree : XtraUserControl
    {
        #region Create New methods

        /// <summary>
        /// Returns the captions for opening and creating a configuration of the given type, its
        /// default name, and the handler that shows it. ReportMultiFileGeneratorSetting and any
        /// unlisted type give four nulls, so Open's null-conditional invoke does nothing for them.
        /// SoftLink has an open caption and handler but no create-new caption or default name.
        /// </summary>
        private (string openMenu, string createNewMenu, string defaultCfgName, Action<string, TreeListNode, TreeListNode, CfgData, bool, object> inMenu) GetCfgAction(CfgTypeEnum cfgType)
        {
            switch (cfgType)
            {
                case CfgTypeEnum.QuantitySet:
                    return (GlobalTR.OpenQuantitySet, GlobalTR.CreateNewQuantitySet, GlobalTR.NewQuantitySet, QuantitySetSet);
                case CfgTypeEnum.Report:
                    return (GlobalTR.OpenReportSetting, GlobalTR.CreateNewReportSetting, GlobalTR.NewReportSetting, ReportSet);
                case CfgTypeEnum.ReportMultiFileGeneratorSetting:
                    return (null, null, null, null);
                case CfgTypeEnum.Export:
                    return (GlobalTR.OpenExportSetting, GlobalTR.CreateNewExportSetting, GlobalTR.NewExportSetting, ExportSet);
                case CfgTypeEnum.OnlineExport:
                    return (GlobalTR.OpenExportOnlineSetting, GlobalTR.CreateNewExportOnlineSetting, GlobalTR.NewExportOnlineSetting, OnlineExportSet);
                case CfgTypeEnum.OnlineDownload:
                    return (GlobalTR.OpenDownloadSetting, GlobalTR.CreateNewDownloadSetting, GlobalTR.NewDownloadSetting, OnlineDownloadSet);
                case CfgTypeEnum.Filter:
                    return (GlobalTR.OpenFilterSetting, GlobalTR.CreateNewFilterSetting, GlobalTR.NewFilterSetting, FilterSet);
                case CfgTypeEnum.Emails:
                    return (GlobalTR.OpenEmailGroup, GlobalTR.CreateNewEmailGroup, GlobalTR.NewEmailGroup, EmailSet);
                case CfgTypeEnum.SMTP:
                    return (GlobalTR.OpenSMTPSetting, GlobalTR.CreateNewSMTPSetting, GlobalTR.NewSMTPSetting, SMTPSet);
                case CfgTypeEnum.Connection:
                    return (GlobalTR.OpenConnectionSetting, GlobalTR.CreateNewConnectionSetting, GlobalTR.NewConnectionSetting, ConnectionSet);
                case CfgTypeEnum.AppSetting:
                    return (GlobalTR.OpenApplicationSetting, GlobalTR.CreateNewApplicationSetting, GlobalTR.NewApplicationSetting, AppSet);
                case CfgTypeEnum.ReportTemplate:
                    return (GlobalTR.OpenReportTemplate, GlobalTR.CreateNewReportTemplate, GlobalTR.NewReportTemplate, ReportTemplateSet);
                case CfgTypeEnum.SoftLink:
                    return (GlobalTR.OpenSoftLink, null, null, SoftLink);
                default:
                    return (null, null, null, null);
            }
        }



        private void SoftLink(string setName, TreeListNode parentNode, TreeListNode node, CfgData cfgD, bool hideSetting, object tag)
        {
            try
            {


                // Data is laid out as a length-prefixed UTF-8 path string, then an Int32 count,
                // then that many 16-byte GUIDs. The string is used only in the warning message;
                // the GUIDs are used to find the node.
                if (cfgD?.Data != null)
                {
                    string path = null;
                    Guid[] guidPath = null;
                    using (MemoryStream ms = new MemoryStream(cfgD.Data))
                    using (BinaryReader br = new BinaryReader(ms, Encoding.UTF8))
                    {
                        path = br.ReadString();
                        int cnt = br.ReadInt32();
                        guidPath = new Guid[cnt];
                        for (int i = 0; i < cnt; i++)
                        {
                            guidPath[i] = new Guid(br.ReadBytes(16));
                        }
                        // Maps each GUID in the whole tree to the first node that carries it, in
                        // iterator order, so a duplicate GUID points to its first occurrence.
                        Dictionary<Guid, TreeListNode> nodeD = new Dictionary<Guid, TreeListNode>();
                        foreach (TreeListNode tn in treeList1.NodesIterator.All)
                        {
                            if (tn.GetValue(colGUID) is Guid g)
                            {
                                if (!nodeD.ContainsKey(g))
                                {
                                    nodeD.Add(g, tn);
                                }
                            }
                        }
                        // The first path GUID that exists anywhere in the tree becomes the anchor,
                        // and GUIDs before it that are not found are skipped. For a path [A, B,
                        // C], B must then be a direct child of A and C a direct child of B.
                        for (int i = 0; i < cnt; i++)
                        {
                            Guid guid = guidPath[i];
                            if (nodeD.TryGetValue(guid, out TreeListNode n))
                            {
                                // Advancing the shared index means the outer loop never resumes
                                // once an anchor is found; either the walk succeeds or the method
                                // returns.
                                for (i++; i < cnt; i++)
                                {
                                    guid = guidPath[i];
                                    n = n.Nodes.FirstOrDefault(a => a.GetValue(colGUID) is Guid g && g == guid);
                                    // A missing step below the anchor stops the search and shows
                                    // the stored path in the warning.
                                    if (n == null)
                                    {
                                        AdvancedMessageBox.Show(this, string.Format(GlobalTR.Path0NotExistsOrIsNotAccessible, path), GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                        return;
                                    }
                                }

                                TreeListNode result = n;


                                treeList1.SetFocusedNode(result);
                                n.Expand();
                                // Opening the target node again means a link to a configuration
                                // opens that configuration, and a link to a group raises
                                // SelectMeasure.
                                Open(this, result);
                                return;

                            }
                        }
                        // Reached only when no GUID in the path matches any node in the tree.
                        AdvancedMessageBox.Show(this, string.Format(GlobalTR.Path0NotExistsOrIsNotAccessible, path), GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }

            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
        }

        /// <summary>
        /// Opens a configuration node through its type's handler, or raises SelectMeasure for any
        /// other node using the first measurement record found under it.
        /// </summary>
        private void Open(object sender, TreeListNode node)
        {
            try
            {
                // When the control sits inside a FormNext, opening does nothing.
                if (this.Parent?.Parent is FormNext f)
                {
                    return;
                }

                if (node.GetValue(colType) is CfgTypeEnum cfgType)
                {
                    ENVIS.Model.UniDataStore ds = getDS();
                    Guid guid = (Guid)node.GetValue(colGUID);
                    // If no configuration data is returned for the node's GUID, nothing is opened
                    // and no message is shown.
                    CfgData cfgD = ds.ReadCfgData(guid, false, false, Session.DefaultSession);
                    if (cfgD != null)
                    {
                        var (openMenu, createNewMenu, defaultCfgName, inMenu) = GetCfgAction(cfgType);
                        // The handler receives the node's group caption as the name, the parent
                        // and the node itself, and a hideSetting flag that is true while Shift is
                        // held.
                        inMenu?.Invoke(node.GetValue(colGroup) as string, node.ParentNode, node, cfgD, (ModifierKeys & Keys.Shift) == Keys.Shift, null);
                    }
                    
                }
                else
                {
                    SmpMeasNameDB measNM = findRecord(node);
                    SelectMeasure?.Invoke(sender, new SelectMeasureArgs(measNM));
                }

            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
        }

        /// <summary>
        /// Makes the configuration node the default for the current user and then rebuilds the
        /// tree. Nodes that are not configurations are ignored.
        /// </summary>
        private void UseAsDefault(TreeListNode node)
        {
            try
            {
                if (node.GetValue(colType) is CfgTypeEnum cfgType)
                {
                    ENVIS.Model.UniDataStore ds = getDS();
                    Guid guid = (Guid)node.GetValue(colGUID);
                    ds.SetCfgAsUserDefault(guid, ds.UserID, Session.DefaultSession);

                    UpdateTreeInternal();
                    
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
        }

        #endregion

        #region drag'n'drop

        /// <summary>
        /// Depth-first search that returns the node's own measurement record, or else the first one
        /// found among its descendants in child order. It returns null when there is none or when
        /// the node is null.
        /// </summary>
        SmpMeasNameDB findRecord(TreeListNode node)
        {
            if (node == null) return null;
            if (node.GetValue(colMeasName) is SmpMeasNameDB r) return r;
            if (node.Nodes != null)
            {
                foreach (TreeListNode node1 in node.Nodes)
                {
                    SmpMeasNameDB r1 = findRecord(node1);
                    if (r1 != null) return r1;
                }
            }

            return null;
        }


        /// <summary>
        /// A list with exactly one node uses the caption-based message. Any other count, zero
        /// included, uses the count-based message.
        /// </summary>
        private DialogResult DropMSG(List<TreeListNode> nodes, int dropType, TreeListNode toNode)
        {
            if (nodes.Count != 1)
                return DropMSG(nodes.Count, dropType, toNode);
            else
                return DropMSG(nodes[0], dropType, toNode);
        }

        /// <summary>
        /// Drop types: 1 is a copy not synchronized with the original, 2 copies links, 3 creates
        /// shortcuts, and any other value is a move. A null target is shown as the root.
        /// </summary>
        private DialogResult DropMSG(TreeListNode node, int dropType, TreeListNode toNode)
        {
            string msg;
            string toName = toNode == null ? GlobalTR.Root : toNode.GetValue(colGroup) as string;
            if (dropType == 1)
                msg = string.Format(GlobalTR.AreYouSureYouWantToCopy0To1, node.GetValue(colGroup), toName) + "\r\n" + GlobalTR.TheDataWillBeCopiedAndWillNotBeSynchronizedWithTheOriginalData;
            else if (dropType == 2)
                msg = string.Format(GlobalTR.AreYouSureYouWantToCopyLinkOf0To1, node.GetValue(colGroup), toName);
            else if (dropType == 3)
                msg = string.Format(GlobalTR.AreYouSureYouWantToCreateShortcutOf0In1, node.GetValue(colGroup), toName);
            else
                msg = string.Format(GlobalTR.AreYouSureYouWantToMove0To1, node.GetValue(colGroup), toName);
            return AdvancedMessageBox.Show(this, msg, GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Same drop types as the single-node message. Counts of five or more use the x5 variants
        /// of the resource strings.
        /// </summary>
        private DialogResult DropMSG(int cnt, int dropType, TreeListNode toNode)
        {
            string msg;
            string toName = toNode == null ? GlobalTR.Root : toNode.GetValue(colGroup) as string;
            if (cnt < 5)
            {
                if (dropType == 1)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCopy0SelectedItemsTo1, cnt, toName) + "\r\n" + GlobalTR.TheDataWillBeCopiedAndWillNotBeSynchronizedWithTheOriginalData;
                else if (dropType == 2)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1, cnt, toName);
                else if (dropType == 3)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1, cnt, toName);
                else
                    msg = string.Format(GlobalTR.AreYouSureYouWantToMove0SelectedItemsTo1, cnt, toName);
            }
            else
            {
                if (dropType == 1)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCopy0SelectedItemsTo1x5, cnt, toName) + "\r\n" + GlobalTR.TheDataWillBeCopiedAndWillNotBeSynchronizedWithTheOriginalData;
                else if (dropType == 2)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCopyLinkOf0SelectedItemsTo1x5, cnt, toName);
                else if (dropType == 3)
                    msg = string.Format(GlobalTR.AreYouSureYouWantToCreateShortcutsOf0selectedItemsIn1x5, cnt, toName);
                else
                    msg = string.Format(GlobalTR.AreYouSureYouWantToMove0SelectedItemsTo1x5, cnt, toName);
            }
            return AdvancedMessageBox.Show(this, msg, GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }


        /// <summary>
        /// Handles a click on a target group in the move menu. The target node is the clicked
        /// item's tag, and the list of nodes and the drop type come from the nearest ancestor
        /// submenu whose tag holds that tuple.
        /// </summary>
        private void MoveItem_Click(object sender, EventArgs e)
        {

            bool needRollback = false;
            ENVIS.Model.UniDataStore ds = null;
            Session session = null;

            try
            {
                if (sender is DevExpress.Utils.Menu.DXMenuItem menuitem)
                {

                    if (menuitem.Owner is DevExpress.XtraBars.BarItem bt)
                    {
                        if (menuitem.Tag is TreeListNode toNode)
                        {
                            // Menus are closed before the confirmation dialog is shown.
                            bt.Manager.CloseMenus();

                            DevExpress.Utils.Menu.DXSubMenuItem parent = menuitem?.Collection?.Owner as DevExpress.Utils.Menu.DXSubMenuItem;
                            while (parent != null)
                            {
                                // Only the submenu built by CreateMoveMenu carries the tuple tag.
                                // The intermediate group submenus carry TreeListNode tags and are
                                // passed over.
                                if (parent.Tag is ValueTuple<List<TreeListNode>, int> tag)
                                {
                                    int dropType = tag.Item2;
                                    if (DropMSG(tag.Item1, dropType, toNode) != DialogResult.OK)
                                    {
                                        return;
                                    }

                                    IDataSource ids = this.getIDS();
                                    ds = ids.DataStore;
                                    // DataStore databaze
                                    if (ds != null)
                                    {
                                        // Copying goes through CopyGroups without the transaction
                                        // that the other drop types open here.
                                        if (dropType == 1)
                                        {
                                            CopyGroups(tag.Item1, ids, toNode);
                                        }
                                        else
                                        {
                                            session = Session.DefaultSession;
                                            // Set before BeginTransaction, so that if any save
                                            // fails, CatchSQL is told to roll back. It is cleared
                                            // only after a successful commit.
                                            needRollback = true;

                                            ds.BeginTransaction(session);

                                            if (dropType == 3)
                                            {
                                                foreach (TreeListNode tn2 in tag.Item1)
                                                {
                                                    SaveSoftLink(tn2, toNode, ds, session);
                                                }
                                            }
                                            else
                                            {
                                                foreach (TreeListNode tn2 in tag.Item1)
                                                {
                                                    DropNode(tn2, toNode, ds, session, dropType);
                                                }
                                            }

                                            ds.CommitTransaction(session);
                                            needRollback = false;

                                            // The tree is rebuilt only after links, shortcuts or
                                            // moves have been committed, not after a copy.
                                            UpdateTreeInternal();
                                        }
                                        
                                    }

                                    // Returns after the first tagged ancestor, whether or not the
                                    // data store was available.
                                    return;
                                }
                                parent = parent?.Collection?.Owner as DevExpress.Utils.Menu.DXSubMenuItem;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, ds, session, needRollback);
            }
        }

        /// <summary>
        /// The tuple stored in Tag is what MoveItem_Click reads back. A disabled entry gets no
        /// target submenu at all.
        /// </summary>
        private void CreateMoveMenu(string name, DevExpress.Utils.Menu.DXMenuItemCollection items, List<TreeListNode> moveNodes, bool enabled, int dropType, bool bg = false)
        {
            DevExpress.Utils.Menu.DXSubMenuItem subItem = new DevExpress.Utils.Menu.DXSubMenuItem(name)
            {
                Tag = (moveNodes, dropType),
                Enabled = enabled,
                BeginGroup = bg
            };

            items.Add(subItem);

            if (enabled)
                MoveSubMenu(treeList1.Nodes, subItem, moveNodes);
        }

        /// <summary>
        /// Adds one menu entry for each group under nodes that can be a target. Configuration nodes
        /// and the nodes being moved are left out. Because an excluded node is never descended
        /// into, nodes cannot be dropped into their own subtree.
        /// </summary>
        private void MoveSubMenu(TreeListNodes nodes, DevExpress.Utils.Menu.DXSubMenuItem parent, List<TreeListNode> moveNodes)
        {
            // Configuration nodes and other nodes are checked against separate fixed permission
            // ids. A mixed selection needs both, so a target is enabled only if each applicable
            // check passes.
            bool hashConfigPermission = moveNodes.Any(a => a.GetValue(colType) is CfgTypeEnum);
            bool hashOtherPermission = moveNodes.Any(a => !(a.GetValue(colType) is CfgTypeEnum));
            DevExpress.Utils.Menu.DXMenuItem subItem;

            // These role sets are looked up again on each recursive call, once for each nested
            // level.
            HashSet<Guid> hashSetConfFull = null;
            HashSet<Guid> hashSetConfDeny = null;
            HashSet<Guid> hashSetOtherFull = null;
            HashSet<Guid> hashSetOtherDeny = null;
            if (hashConfigPermission)
            {
                Guid guid = new Guid("f5d5dce3-e5d5-43ff-9018-eec1eef56755");
                hashSetConfFull = GetRolesWithPermissions(guid);
                hashSetConfDeny = GetRolesWithPermissionsDeny(guid);
            }

            if (hashOtherPermission)
            {
                Guid guid = new Guid("e5fa0f46-2350-4a9e-8525-23538c8900ac");
                hashSetOtherFull = GetRolesWithPermissions(guid);
                hashSetOtherDeny = GetRolesWithPermissionsDeny(guid);
            }

            foreach (TreeListNode node in nodes)
            {

                if (!(node.GetValue(colType) is CfgTypeEnum) && !moveNodes.Contains(node))
                {
                    bool enabled = true;
                    if (hashConfigPermission)
                    {
                        enabled &= HasPermission(node, hashSetConfFull, hashSetConfDeny);
                    }

                    if (hashOtherPermission)
                    {
                        enabled &= HasPermission(node, hashSetOtherFull, hashSetOtherDeny);
                    }

                    // A group with eligible children becomes a submenu. It stays clickable as a
                    // target when permitted, and is shown grayed when not, but it can still be
                    // expanded to reach its children. A group without eligible children becomes a
                    // plain item that is disabled when not permitted.
                    if (node.Nodes.Any(a => !(a.GetValue(colType) is CfgTypeEnum) && !moveNodes.Contains(a)))
                    {
                        subItem = new DevExpress.Utils.Menu.DXSubMenuItem(node.GetValue(colGroup) as string)
                        {
                            Tag = node
                        };

                        if (enabled)
                        {
                            subItem.Click += MoveItem_Click;
                        }
                        else
                        {
                            subItem.Appearance.ForeColor = Color.Gray;
                        }

                        MoveSubMenu(node.Nodes, subItem as DevExpress.Utils.Menu.DXSubMenuItem, moveNodes);
                    }
                    else
                    {
                        subItem = new DevExpress.Utils.Menu.DXMenuItem(node.GetValue(colGroup) as string, MoveItem_Click)
                        {
                            Tag = node,
                            Enabled = enabled
                        };
                    }

                    // Image index 1 marks a node that carries a measurement record directly; index
                    // 0 is used otherwise.
                    subItem.ImageOptions.SvgImage = svgImageCollection1[node.GetValue(colMeasName) != null ? 1 : 0];

                    parent.Items.Add(subItem);
                }
            }
        }
        #endregion

        #region Permissions

        /// <summary>
        /// Returns the ids of all roles that grant the given permission. The result is null, not
        /// empty, when allRolesD is null.
        /// </summary>
        private HashSet<Guid> GetRolesWithPermissions(Guid guid)
        {
            return allRolesD?.Values.Where(a => a.Permissions.Any(b => b.Id == guid)).Select(a => a.Id).ToHashSet();
        }

        /// <summary>
        /// Returns the ids of all roles that deny the given permission, with the same null result
        /// when allRolesD is null.
        /// </summary>
        private HashSet<Guid> GetRolesWithPermissionsDeny(Guid guid)
        {
            return allRolesD?.Values.Where(a => a.PermissionsDeny.Any(b => b.Id == guid)).Select(a => a.Id).ToHashSet();
        }

        /// <summary>
        /// A null node is allowed without any lookup only while root is Guid.Empty. Otherwise the
        /// string is parsed as a GUID, which throws for a malformed value, and both role sets are
        /// passed to the set-based overload.
        /// </summary>
        private bool HasPermission(TreeListNode node, string permissionGUID)
        {
            if (node == null && root == Guid.Empty)
            {
                return true;
            }

            Guid guid = new Guid(permissionGUID);
            return HasPermission(node, GetRolesWithPermissions(guid), GetRolesWithPermissionsDeny(guid));
        }

        /// <summary>
        /// Parses the permission GUID and checks the home level against the roles that grant and
        /// deny it.
        /// </summary>
        private bool HasHomePermission(string permissionGUID)
        {
            Guid guid = new Guid(permissionGUID);

            return HasHomePermission(GetRolesWithPermissions(guid), GetRolesWithPermissionsDeny(guid));
        }

        #endregion

    }
}
