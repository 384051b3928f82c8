/*
 * Manages the report branches of the ValuesList settings tree: it converts between SettingTreeNode
 * hierarchies and TreeList rows, removes and opens report settings, handles drag-and-drop copy and
 * move, and builds report menus from the tree. Nodes are classified by the string in their "ID"
 * column: level-0 roots such as "REP", "QUANT", "COM", "EXPORT" and "FILTER"; level-1 groups,
 * where the "DEF" groups are skipped by removal and dropping; and deeper nodes whose IDs longer
 * than 25 characters are openable report settings. Every edit is persisted by finding the node's
 * level-1 group with GetParentOnLevel and passing it to SaveRepQuantNodeChangesN1. In a drag,
 * BeforeDragNode records copyOnly, parentNod and nodeIndex, CalcNodeDragImageIndex sets eff, and
 * AfterDragNode uses the recorded origin to copy, restore or undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.GUILib;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using ENVIS.Facade;
using Resources;
using ENVIS.Model;
using ENVIS.Business;
using QUADETOR.GUILib.TT.Reports;
using DevExpress.Utils.Svg;
using DevExpress.Skins;
using DevExpress.Utils.Menu;
using ResGraphics;
using QUADETOR;
using QUADETOR.Types;

namespace ENVIS.App.UI_panels
{
	public partial class PanelTree: DevExpress.XtraEditors.XtraUserControl
	{
        /// <summary>
        /// Recursively appends the children of node under trnode in list, so the SettingTreeNode
        /// itself is not added, only its descendants; a null node or null child collection stops
        /// the recursion.
        /// </summary>
        private void SetRepNodes(SettingTreeNode node, TreeListNode trnode, TreeList list)
        {
            if (node != null && node.Nodes != null)
            {
                foreach (SettingTreeNode subNode in node.Nodes)
                {
                    // The row AppendNode returns becomes the parent for the next level, so the
                    // TreeList keeps the same nesting as the SettingTreeNode tree; the last three
                    // values are fixed as true, false, true for every row.
                    SetRepNodes(subNode, list.AppendNode(new object[] { subNode.Name, subNode.Data, true, false,true }, trnode), list);
                }
            }
        }

        /// <summary>
        /// Builds a SettingTreeNode tree mirroring the children of trnode; the root is made with
        /// the parameterless constructor rather than from trnode's own "Text" and "ID" values.
        /// </summary>
        private SettingTreeNode GetRepNode(TreeListNode trnode)
        {
            SettingTreeNode node = new SettingTreeNode();
            GetRepNodes(node, trnode);
            return node;
        }

        private void GetRepNodes(SettingTreeNode node, TreeListNode trnode)
        {
            if (trnode != null && trnode.Nodes != null)
            {
                foreach (TreeListNode subNode in trnode.Nodes)
                {
                    // Each new node takes its text from the "Text" column and its ID from the "ID"
                    // column, is constructed with its parent passed in, and then serves as the
                    // parent for its own subtree; values that are not strings become null through
                    // the as-casts.
                    GetRepNodes(new SettingTreeNode(subNode.GetValue("Text") as string, subNode.GetValue("ID") as string, node), subNode);
                }
            }
        }

 

        /// <summary>
        /// Removes either all the children of a level-1 group or a single deeper node, asks first
        /// when showMSG is true, and then saves the affected group.
        /// </summary>
        private void RemoveReportNode(TreeListNode treeListNode,bool showMSG)
        {
            UnSelectAllCheckBox();
            // Checkboxes are cleared before anything else, even when the method returns here
            // because the node is null or a level-0 root, which are never removed.
            if (treeListNode == null || treeListNode.Level == 0) return;

            if (treeListNode.Level == 1)
            {
                string ids = treeListNode.GetValue("ID") as string;
                // The default groups cannot be emptied, so the method ends without asking.
                if (ids == "REPDEF" || ids == "QUANTDEF" || ids == "COMDEF"|| ids == "EXPORTDEF") return;

                // The count is captured first and Nodes[0] is deleted that many times, because
                // every deletion shifts the remaining children down; with three children the loop
                // deletes index 0 three times. An empty group does nothing and saves nothing.
                int count = treeListNode.Nodes.Count;
                if (count > 0)
                {
                    string message = string.Format(GlobalTR.AreYouSureYouWantToRemoveAllNodesFrom0, treeListNode.GetDisplayText("Text"));

                    if (!showMSG || AdvancedMessageBox.Show(this, message, GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        for (int i = 0; i < count; i++)
                            ValuesList.DeleteNode(treeListNode.Nodes[0]);

                        SaveRepQuantNodeChangesN1(treeListNode);
                    }
                }

            }
            else
            {
                // For deeper nodes the owning level-1 group decides both whether removal is
                // allowed and which save method runs afterwards.
                TreeListNode parent = GetParentOnLevel(treeListNode, 1);
                if (parent == null)
                    return;
                string parentID = parent.GetValue("ID") as string;
                if (parentID == "REPDEF" || parentID == "QUANTDEF" || parentID == "COMDEF" || parentID == "EXPORTDEF") return;

                string message = string.Format(GlobalTR.AreYouSureYouWantToRemove0, treeListNode.GetDisplayText("Text"));

                if (!showMSG || AdvancedMessageBox.Show(this, message, GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    {
                        // The parent captured earlier is still used for saving after the node is
                        // deleted, because it points at the surviving level-1 group rather than at
                        // the removed node.
                        ValuesList.DeleteNode(treeListNode);
                        SaveRepQuantNodeChangesN1(parent);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the removal path from the root of the focused node: report, COM, export and
        /// filter trees use RemoveReportNode, and anything else, including no focused node, falls
        /// back to RemoveQuantNodes.
        /// </summary>
        private void RemoveQRepNode(bool showMSG)
        {
            TreeListNode trnode = ValuesList.FocusedNode;
            if (trnode == null)
            {
                RemoveQuantNodes(showMSG);
                return;
            }
            string rootID = trnode.RootNode.GetValue("ID") as string;
            if (rootID == "REP" || rootID == "COM" || rootID== "EXPORT" || rootID == "FILTER")
            {
                RemoveReportNode(trnode, showMSG);
            }
            else
            {
                RemoveQuantNodes(showMSG);
            }
        }

        /// <summary>
        /// Opens the report described by a tree node. When wizard is true it uses ReportWizard,
        /// otherwise MainReport; hideSetting opens the report directly with no settings callback.
        /// Nodes whose ID is neither a long setting ID nor "REPLAST", such as groups, are ignored.
        /// </summary>
        private void OpenReport(TreeListNode node, bool wizard, bool hideSetting)
        {
            if (node == null) return;
            

            TreeListNode parent = GetParentOnLevel(node, 1);
            string id = node.GetValue("ID") as string;
            // An ID longer than 25 characters is passed straight through as the stored setting for
            // the report.
            if (id != null && id.Length > 25)
            {
                if (hideSetting)
                    mainForm.MainReport(false, id, null,null);
                else
                {
                    // Settings outside the REPDEF group get a save caption built from the node's
                    // text, so changes can be written back to that node; defaults get a null
                    // caption. In both cases an SChanges wrapper around the node supplies the save
                    // callback.
                    if (parent != null && (parent.GetValue("ID") as string) != "REPDEF")                 
                    {
                        string text = node.GetDisplayText("Text");
                        text = string.Format(GlobalTR.SaveSettingTo0,text);
                        if (wizard)
                            mainForm.ReportWizard(id,text,new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                        else
                            mainForm.MainReport(true, id, text, new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                    }
                    else
                    {
                        if (wizard)
                            mainForm.ReportWizard(id, null, new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                        else
                            mainForm.MainReport(true, id, null, new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                    }
                }
            }
            else if (id == "REPLAST")
            {
                // For the "REPLAST" node a null setting ID is passed, leaving MainReport or
                // ReportWizard to work without a stored setting string.
                if (hideSetting)
                    mainForm.MainReport(false, null,null,null);
                else
                {
                    if (wizard)
                        mainForm.ReportWizard(null, null, new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                    else
                        mainForm.MainReport(true, null,null,new MainInputForm.SaveChanges(new SChanges(node, this).SaveChanges));
                }
            }

        }

        /// <summary>
        /// Opens repNode.Nodes[0], the first entry of the report root, with Ctrl selecting the
        /// wizard and Shift hiding the settings; it does nothing if the report tree is missing or
        /// empty.
        /// </summary>
        public void OpenLastReport()
        {
            if (repNode == null || repNode.Nodes.Count == 0) return;
            TreeListNode lastReport = repNode.Nodes[0];
            OpenReport(lastReport,
                (Control.ModifierKeys & Keys.Control) == Keys.Control,
                (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
        }

        public void OpenDefaultReport(int ID)
        {
            // ID indexes the children of the second report group; the checks make an ID beyond the
            // available children a silent no-op. For example, with five default reports, ID 5
            // opens nothing.
            if (repNode != null && repNode.Nodes.Count >= 2 && repNode.Nodes[1].Nodes.Count > ID)
            {
                TreeListNode lastReport = repNode.Nodes[1].Nodes[ID];
                OpenReport(lastReport,
                    (Control.ModifierKeys & Keys.Control) == Keys.Control,
                    (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            }
        }

        /// <summary>
        /// Resolves a text path to a report node and opens it. "LR" means repNode.Nodes[0], and the
        /// prefixes "DEFAULT/", "USER/" and "DS/" select repNode.Nodes[1], [2] and [3]; paths with
        /// any other prefix do nothing.
        /// </summary>
        public void OpenReport(string path, bool wizard, bool hideSetting)
        {
            // Every top-level instrument node is marked selected first, so the report runs for all
            // of them regardless of the earlier selection.
            foreach (TreeListNode tln in InstrumentList.Nodes)
                tln.Selected = true;

            if (path == "LR")
            {
                OpenReport(repNode.Nodes[0], wizard, hideSetting);
            }
            else if (path.StartsWith("DEFAULT/"))
            {
                path = path.Remove(0, 8);
                // The prefix comparison is case sensitive, but the name after "DEFAULT/" is
                // lowercased. "DEFAULT/Statistics" therefore maps to the fixed index 2, while
                // names that match no case here are looked up by text under the default group.
                switch (path.ToLower())
                {
                    case "all":
                        OpenReport(repNode.Nodes[1].Nodes[0], wizard, hideSetting);
                        break;
                    case "archive overview":
                        OpenReport(repNode.Nodes[1].Nodes[1], wizard, hideSetting);
                        break;
                    case "statistics":
                        OpenReport(repNode.Nodes[1].Nodes[2], wizard, hideSetting);
                        break;
                    case "compliance":
                        OpenReport(repNode.Nodes[1].Nodes[3], wizard, hideSetting);
                        break;
                    case "energy consumption":
                        OpenReport(repNode.Nodes[1].Nodes[4], wizard, hideSetting);
                        break;
                    default:
                        OpenReport(FindByPathS(repNode.Nodes[1], path), wizard, hideSetting);
                        break;
                }
            }
            else if (path.StartsWith("USER/"))
            {
                // The prefix length is removed before the lookup: "USER/Monthly/Energy|2" searches
                // for "Monthly/Energy|2" under repNode.Nodes[2].
                OpenReport(FindByPathS(repNode.Nodes[2], path.Remove(0,5)), wizard, hideSetting);
            }
            else if (path.StartsWith("DS/"))
            {
                OpenReport(FindByPathS(repNode.Nodes[3],path.Remove(0, 3)), wizard, hideSetting);
            }
        }

        /// <summary>
        /// Walks from node down through one child per '/'-separated segment, returning null for a
        /// null or empty path or as soon as a segment matches no child.
        /// </summary>
        private TreeListNode FindByPathS(TreeListNode node, string path)
        {
            if (path == null || path.Length == 0) return null;
            string[] pathParts = path.Split('/');
            foreach (string s in pathParts)
            {
                node = FindByNameS(node, s);
                if (node == null) return null;
            }
            return node;
        }


        /// <summary>
        /// Finds a direct child of parentNode by its exact "Text" value. "Energy" returns the first
        /// match, while "Energy|2" returns the second child with that text, counting from 1. A
        /// non-numeric suffix, an index beyond the matches, or more than one '|' all return null.
        /// </summary>
        private TreeListNode FindByNameS(TreeListNode parentNode, string name)
        {
            string[] nameParts = name.Split('|');
            if (nameParts.Length == 2)
            {
                name = nameParts[0];
                int index;
                if (int.TryParse(nameParts[1], out index))
                {
                    // Only children whose text matches advance the counter, so other siblings
                    // between the matches do not affect the 1-based position.
                    int currentIndex = 1;
                    foreach (TreeListNode subNode in parentNode.Nodes)
                        if (subNode.GetValue("Text") as string == name)
                        {
                            if (currentIndex == index) return subNode;
                            else currentIndex++;
                        }
                }
            }
            else if (nameParts.Length == 1)
            {
                name = nameParts[0];
                foreach (TreeListNode node in parentNode.Nodes)
                    if (node.GetValue("Text") as string == name) return node;
            }
            return null;
                
        }

        #region NODES CHANGES

        /// <summary>
        /// Saves the level-1 group that contains node, for callers that hold a node at any depth.
        /// </summary>
        private void SaveRepQuantNodeChanges(TreeListNode node)
        {
            node = GetParentOnLevel(node, 1);
            SaveRepQuantNodeChangesN1(node);
        }

        /// <summary>
        /// Runs the save method that matches the level-1 group's ID. Any ID not listed, such as the
        /// default groups, saves nothing, and a null node returns at once.
        /// </summary>
        private void SaveRepQuantNodeChangesN1(TreeListNode node)
        {
            if (node == null) return;

            switch (node.GetValue("ID") as string)
            {
                case "REPUSER": SaveReportNodeUser();
                    break;
                case "REPDS": SaveReportNodeDS();
                    break;
                case "QUANTUSER": SaveQuantNodeUser();
                    break;
                case "QUANTDS": SaveQuantNodeDS();
                    break;
                case "COMUSER": SaveComNodeUser();
                    break;
                case "COMDS": SaveComNodeDS();
                    break;
                case "EXPORTUSER": SaveExportNodeUser();
                    break;
                case "EXPORTDS": SaveExportNodeDS();
                    break;
                case "FILTERTUSER": SaveFilterNodeUser();
                    break;
                case "FILTERTDS": SaveFilterNodeDS();
                    break;
            }
        }

        /// <summary>
        /// Returns the ancestor of node at the given depth by walking up ParentNode, or null if
        /// node is null, not in a TreeList, or shallower than Level. A level-3 node asked for level
        /// 1 climbs two parents; a node already at that level is returned itself.
        /// </summary>
        private TreeListNode GetParentOnLevel(TreeListNode node, int Level)
        {
            if (node == null || node.TreeList == null || node.Level < Level) return null;
            while (node.Level > Level)
                node = node.ParentNode;
            return node;
        }

        /// <summary>
        /// Deep-copies sourceNode under destinationNode, or at the root of the source's own list
        /// when the destination is null, and returns the new top node of the copy.
        /// </summary>
        private TreeListNode CopyNode(TreeListNode sourceNode, TreeListNode destinationNode)
        {
            TreeList list = destinationNode == null ? sourceNode.TreeList : destinationNode.TreeList;
            int columns = list.Columns.Count;
            return CopyNode(sourceNode, destinationNode, list, columns);
        }

        /// <summary>
        /// Copies each column value by index, appends the row, then recurses into the children, so
        /// the copied subtree keeps its order and nesting; the column count is computed once by the
        /// caller and passed down.
        /// </summary>
        private TreeListNode CopyNode(TreeListNode sourceNode, TreeListNode destinationNode, TreeList list, int columns)
        {
            object[] obj = new object[columns];
            for (int i = 0; i < columns; i++)
            {
                obj[i] = sourceNode.GetValue(i);
            }
            TreeListNode child = list.AppendNode(obj, destinationNode);
            if (sourceNode.Nodes != null)
            {
                foreach (TreeListNode node in sourceNode.Nodes)
                    CopyNode(node, child, list, columns);
            }
            // The expanded state is set after the children exist, so the copy shows expanded or
            // collapsed the same way as the source.
            child.Expanded = sourceNode.Expanded;
            return child;
        }

        /// <summary>
        /// Runs when a drag begins: it decides whether the node may be dragged and records its
        /// original parent and index, which AfterDragNode needs to copy in place or undo the drop.
        /// </summary>
        private void ValuesList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            try
            {
                // A node inside a default group or "REPLAST" can only be copied, so the original
                // stays in place; nodes outside any level-1 group reset the flag to false.
                TreeListNode node = GetParentOnLevel(e.Node, 1);
                if (node == null)
                    copyOnly = false;
                else
                {
                    string id = node.GetValue("ID") as string;
                    copyOnly = id == "REPDEF" || id == "QUANTDEF" || id == "REPLAST" || id == "COMDEF" || id == "EXPORTDEF";
                }

                if (e.Node == null)
                {
                    e.CanDrag = false;
                }
                else
                {
                    object nodeObject = e.Node.GetValue("ID");
                    string rootNode = e.Node.RootNode.GetValue("ID") as string;

                    // Only non-root nodes under the REP, COM and EXPORT roots, or QUANT nodes
                    // whose ID is not a string array, can be dragged; filter and other roots
                    // cannot.
                    e.CanDrag = (rootNode == "REP" || rootNode == "COM" ||
                                 (rootNode == "QUANT" && !(nodeObject is string[]) ||
                                  rootNode == "EXPORT")) && !(e.Node == e.Node.RootNode);

                    parentNod = e.Node.ParentNode;
                    nodeIndex = ValuesList.GetNodeIndex(e.Node);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        private void ValuesList_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            try
            {
                if (canDrag)
                {
                    e.ImageIndex = -1;
                }
                else
                {
                    // An image index of 0 is taken to mean the node under the cursor is itself the
                    // drop target; any other value uses its parent.
                    TreeListNode trNode = e.ImageIndex == 0 ? e.Node : e.Node.ParentNode;
                    // Bit 8 of the drag key state is set while Ctrl is held, so Ctrl, or a
                    // copy-only source, turns the drop into a copy.
                    eff = copyOnly || ((e.DragArgs.KeyState & 8) != 0) ? DragDropEffects.Copy : DragDropEffects.Move;

                    // Drops onto a root, into a different root tree than the one the drag started
                    // from, or with no target are refused, and the drop indicator is hidden.
                    if (trNode == null || trNode.Level == 0 || (parentNod != null && trNode.RootNode != parentNod.RootNode))
                    {
                        eff = DragDropEffects.None;
                        e.ImageIndex = -1;
                    }
                    else
                    {
                        TreeListNode node = GetParentOnLevel(trNode, 1);
                        string parentId = node == null ? null : node.GetValue("ID") as string;
                        // Targets outside any level-1 group or inside a default group cannot
                        // receive nodes.
                        if (parentId == null || parentId == "REPDEF" || parentId == "QUANTDEF" || parentId == "COMDEF" || parentId== "EXPORTDEF")
                        {
                            eff = DragDropEffects.None;
                            e.ImageIndex = -1;
                        }
                        else if (trNode.RootNode.GetValue("ID") as string == "QUANT")
                        {
                            // Inside the QUANT tree, nodes whose ID is a string array are not
                            // valid containers.
                            if (trNode.GetValue("ID") is string[])
                            {
                                eff = DragDropEffects.None;
                                e.ImageIndex = -1;
                            }
                        }
                        else
                        {
                            string id = trNode.GetValue("ID") as string;
                            // Report-setting nodes, whose IDs are longer than 25 characters, are
                            // leaves, so nothing can be dropped into them.
                            if (id != null && id.Length > 25)
                            {
                                eff = DragDropEffects.None;
                                e.ImageIndex = -1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFnc.LogDebug(ex);
            }
        }

        /// <summary>
        /// Runs after the TreeList has already moved e.Node to its drop position, so every branch
        /// works from that moved state: it recreates the original for copies, asks for
        /// confirmation, and then saves or undoes the change.
        /// </summary>
        private void ValuesList_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            // saveOld tracks whether BeginUpdate is still open without a matching EndUpdate, so
            // the finally block closes the update exactly once, even when an exception is thrown.
            bool saveOld = false;
            try
            {
                saveOld = true;
                ValuesList.BeginUpdate();
                // Here Ctrl is read from the current modifier keys rather than from the drag
                // state.
                bool cpy = copyOnly || (Control.ModifierKeys & Keys.Control) == Keys.Control;
                // Dropping "REPLAST" never moves it: it is returned to its original parent and
                // index, and a new named setting is created at the drop position instead.
                if (e.Node.GetValue("ID") as string == "REPLAST")
                {
                    TreeListNode repLast = e.Node.ParentNode;
                    int repLastIndex = ValuesList.GetNodeIndex(e.Node);
                    ValuesList.MoveNode(e.Node, parentNod);
                    ValuesList.SetNodeIndex(e.Node, nodeIndex);
                    ValuesList.EndUpdate();
                    saveOld = false;
                    
                    // The typed name is stored as node text, and '/' and '|' are refused because
                    // FindByPathS and FindByNameS use them as separators.
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.SettingName, GlobalTR.EnterNameOfNewSetting, MessageBoxIcon.Question, showCheckbox: false, inputBoxButton: MessageBoxButtons.OKCancel))
                    {
                        amb.IgnoredChars = "/|";
                        TreeListNode node = null;
                        List<SmpMeasNameDB> recordList = GetSelectedObjects<SmpMeasNameDB>();
                        DateRange dateRange = GetDateRange();
                        // With no records selected, the report is built with a list holding one
                        // null entry.
                        if (recordList.Count == 0) recordList.Add(null);
                        {
                            MainReport mainReport = new MainReport(recordList, MainForm.dataSource, dateRange, null);
                            mainReport.Init();
                            
                            if (amb.ShowDialog(this) == DialogResult.OK)
                            {
                                // The report's current setting is serialized and becomes the new
                                // node's ID value, then the node is focused and its level-1 group
                                // saved.
                                string setting = mainReport.SettingForm.setting.SaveToString();
                                mainReport.SettingForm.Dispose();
                                node = ValuesList.AppendNode(new object[] {amb.EditText,setting,true,false,true},repLast);
                                ValuesList.SetNodeIndex(node, repLastIndex);
                                ValuesList.FocusedNode = node;
                                SaveRepQuantNodeChanges(node);
                            }
                        }
                    }
                    return;
                }


                // For a copy, a full copy is placed back at the original position, so the dragged
                // node acts as the new one.
                if (cpy)
                {
                    int nodeTempIndex = ValuesList.GetNodeIndex(e.Node);
                    // If the node moved ahead of its old slot within the same parent, that slot
                    // has shifted down by one. For example, when the node at index 3 is dropped at
                    // index 1, the copy goes to index 4.
                    if (parentNod == e.Node.ParentNode && nodeIndex > nodeTempIndex) nodeIndex++;
                    TreeListNode newNode = CopyNode(e.Node, parentNod);
                    ValuesList.SetNodeIndex(newNode, nodeIndex);
                }

                TreeListNode node2 = e.Node;
                List<TreeListNode> list = new List<TreeListNode>();

                // When the dragged node was a level-1 group, parentNod is a root, and only the
                // group's children change place; the group itself stays in its original position.
                bool isTopLevelDragDrop = parentNod != null && parentNod.Level == 0;

                if (isTopLevelDragDrop)
                {
                    // The children are moved one by one into the drop parent, starting at the
                    // group's drop index, and recorded in list so a cancel can undo them.
                    node2 = e.Node.ParentNode;
                    int index = ValuesList.GetNodeIndex(e.Node);
                    int subCount = e.Node.Nodes.Count;
                    for (int i = 0; i < subCount; i++)
                    {
                        TreeListNode node3 = e.Node.Nodes[0];
                        list.Add(node3);
                        ValuesList.MoveNode(node3, node2);
                        ValuesList.SetNodeIndex(node3, index++);
                    }
                    // After its children have been taken out, the dragged shell is deleted for a
                    // copy, because the full copy already sits at the origin, or returned to its
                    // original place for a move.
                    if (cpy)
                        ValuesList.DeleteNode(e.Node);
                    else
                    {
                        ValuesList.MoveNode(e.Node, parentNod);
                        ValuesList.SetNodeIndex(e.Node, nodeIndex);
                    }
                }
                ValuesList.EndUpdate();
                saveOld = false;
                // The change is already visible and EndUpdate has been called before the question
                // is shown, so the user confirms what the tree now displays.
                string message = cpy ?GlobalTR.AreYouSureYouWantToCopyNode :  GlobalTR.AreYouSureYouWantToMoveNode;
                if (AdvancedMessageBox.Show(this,message, 
                    GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // On confirmation the destination's level-1 group is saved and, for a move,
                    // the source group too when it differs; node1old comes from the recorded
                    // parent.
                    TreeListNode node1 = GetParentOnLevel(node2, 1);
                    SaveRepQuantNodeChangesN1(node1);
                    if (!cpy)
                    {
                        TreeListNode node1old = GetParentOnLevel(parentNod, 1);
                        if (node1 != node1old)
                            SaveRepQuantNodeChangesN1(node1old);
                    }

                }
                else
                {
                    // Cancelling reopens an update block and reverses the drop, so the finally
                    // block must close it.
                    saveOld = true;
                    ValuesList.BeginUpdate();
                    // For group drops, copied children are deleted and moved children are returned
                    // into the original group. Their earlier indexes are not set again.
                    if (isTopLevelDragDrop)
                    {
                        if (cpy)
                        {
                            foreach (TreeListNode node4 in list)
                                ValuesList.DeleteNode(node4);
                        }
                        else
                        {
                            foreach (TreeListNode node5 in list)
                                ValuesList.MoveNode(node5, e.Node);
                        }
                    }
                    else
                    {
                        // For a single-node copy the dragged node is deleted and the recreated
                        // copy remains; a move puts the node back at its recorded parent and
                        // index.
                        if (cpy)
                            ValuesList.DeleteNode(e.Node);
                        else
                        {
                            ValuesList.MoveNode(e.Node, parentNod);
                            ValuesList.SetNodeIndex(e.Node, nodeIndex);
                        }
                    }
                }
            }
            catch(Exception except)
            {
                mainForm.CatchSQL(except);
            }
            finally
            {
                if (saveOld)
                    ValuesList.EndUpdate();
            }
        }
        #endregion

        #region REPORT MENU

        /// <summary>
        /// Rebuilds a bar menu from the report tree, with an optional caption of the selected
        /// records as its first item, and then labels fixed positions with shortcut hints.
        /// </summary>
        public void CreateReportMenu(BarSubItem reportMenu)
        {
            try
            {
                // The selection is fetched again here and stored in SelectedRecords, which the
                // ToolStrip overload later reuses.
                SelectedRecords = GetSelectedObjects<SmpMeasNameDB>();
                reportMenu.Reset();
                reportMenu.ClearLinks();

                string staticString = GuiHelper.GetSelectedRecordsStr(SelectedRecords);
                int index = 0;
                if (staticString != null)
                {
                    BarStaticItem item = new BarStaticItem { Caption = staticString };
                    item.Appearance.Font = MainForm.FontStaticMenu;
                    reportMenu.AddItem(item);
                    // The static caption shifts the tree-built items by one, so index records
                    // where the first report entry starts.
                    index = 1;
                }

                BarManager bm = reportMenu.Manager;
                int length = repNode.Nodes.Count;
                // Only the second top-level entry, at i == 1, gets the per-position icons for
                // default reports.
                for (int i = 0; i < length; i++)
                    AddSubMenu(reportMenu, repNode.Nodes[i], bm, i == 1);

                // The hints assume the first entry is a report button and the next a submenu with
                // at least five items; the catch block logs any failure instead of letting it
                // escape the menu build.
                reportMenu.ItemLinks[index].Item.ShortcutKeyDisplayString = "F5+[Ctrl|Shift]";

                BarItemLinkCollection links = (reportMenu.ItemLinks[index + 1].Item as BarSubItem).ItemLinks;

                links[0].Item.ShortcutKeyDisplayString = "F6+[Ctrl|Shift]";
                links[1].Item.ShortcutKeyDisplayString = "F7+[Ctrl|Shift]";
                links[2].Item.ShortcutKeyDisplayString = "F8+[Ctrl|Shift]";
                links[3].Item.ShortcutKeyDisplayString = "F9+[Ctrl|Shift]";
                links[4].Item.ShortcutKeyDisplayString = "F10+[Ctrl|Shift]";

            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }

        /// <summary>
        /// Adds a button for a report setting or "REPLAST", or a submenu for any other node,
        /// recursing into the submenu's children, so the menu mirrors the tree structure.
        /// </summary>
        private void AddSubMenu(BarSubItem parent, TreeListNode node, BarManager bm, bool defIcons)
        {
            string caption = node.GetValue("Text") as string;
            string id = node.GetValue("ID") as string;
            if (id != null && (id.Length > 25 || id == "REPLAST"))
            {
                byte[] img = ResGraphics.Icons.clipboard_text_outline;
                // Default level-2 reports get icons by sibling index; index 2 and indexes above 4
                // keep the standard clipboard icon.
                if (defIcons && node.Level == 2)
                {
                    switch (ValuesList.GetNodeIndex(node))
                    {
                        case 0: img = ResGraphics.Icons.clipboard_text_multiple_outline; break;
                        case 1: img = ResGraphics.Icons.clipboard_list_outline; break;
                        case 3: img = ResGraphics.Icons.clipboard_check_outline; break;
                        case 4: img = ResGraphics.Icons.clipboard_pulse_outline; break;
                    }
                }
                BarButtonItem bbi = new BarButtonItem(bm, caption);
                // The Tag keeps the tree node so the click handler can open it without searching
                // again.
                bbi.Tag = node;
                bbi.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(img);
                bbi.ItemClick += new ItemClickEventHandler(bbi_ItemClick);
                parent.AddItem(bbi);
            }
            else
            {
                BarSubItem subParent = new BarSubItem(bm, caption);
                subParent.ImageOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_outline);
                // Long captions in the REPDS group are cut to 32 characters plus "...". A
                // 40-character name becomes 35 characters, while one of exactly 35 stays
                // unchanged.
                if (id== "REPDS" && caption.Length > 35)
                    subParent.Caption = caption.Remove(32) + "...";

                parent.AddItem(subParent);
                foreach (TreeListNode subNode in node.Nodes)
                    AddSubMenu(subParent, subNode, bm, defIcons);
            }
        }

        /// <summary>
        /// Opens the node stored in the clicked item's Tag, using Ctrl for the wizard and Shift to
        /// hide the settings.
        /// </summary>
        private void bbi_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenReport(e.Item.Tag as TreeListNode,
                (Control.ModifierKeys & Keys.Control) == Keys.Control,
                (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
        }

        /// <summary>
        /// Builds the same report tree into a ToolStrip menu, but it reuses SelectedRecords from
        /// the last bar-menu build instead of fetching the selection again.
        /// </summary>
        private void CreateReportMenu(ToolStripMenuItem reportMenu)
        {
            // The normal-state SVG palette of the current skin colours the menu icons, so they
            // match the active look and feel.
            SvgPalette palette = CommonSkins.GetSkin(base.LookAndFeel).SvgPalettes[DevExpress.Utils.Drawing.ObjectState.Normal];
            reportMenu.DropDownItems.Clear();
            reportMenu.Image = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_outline, new Size(18, 18), palette);
            string staticString = GuiHelper.GetSelectedRecordsStr(SelectedRecords);
            if (staticString != null)
                reportMenu.DropDownItems.Add(new ToolStripStatusLabel(staticString) { Font = MainForm.FontStaticMenu });

            for (int length = repNode.Nodes.Count, i = 0; i < length; i++)
            {
                // As in the bar menu, the second top-level entry is flagged to receive the
                // default-report icons.
                AddSubMenu(reportMenu, repNode.Nodes[i], i == 1, palette);
            }
        }
        #endregion
    }
}
