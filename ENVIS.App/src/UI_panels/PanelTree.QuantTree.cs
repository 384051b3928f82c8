/*
 * Builds the quantity-set branch of the tree list and keeps it in step with its stored forms. It
 * also builds report drop-down menus from tree nodes and sets context-menu state, drop handling
 * and export column lists from the tree. InitQuantDefaultTree fills QuantDEF from an embedded
 * resource. AddQuantTree then loads the per-user file and the data-source setting and puts all
 * three sets under one root whose ID is "QUANT", in the fixed order default, user, data source,
 * which later code reaches by child index. Quantity leaves carry a string[] tag in their ID
 * column: GetQuantStr joins tags with '\r' and rows with '\n', and CreateQuantsNodes splits that
 * same format when loading.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraLayout.Accessibility;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Mirrors a tree node into a ToolStrip menu, so the menu has the same nesting as the tree.
        /// Report nodes become clickable items whose Tag holds the node. Any other node becomes a
        /// submenu, filled by recursing over its children. A node counts as a report when its ID
        /// string is longer than 25 characters or equals "REPLAST". A null ID always takes the
        /// folder branch.
        /// </summary>
        private void AddSubMenu(ToolStripMenuItem parent, DevExpress.XtraTreeList.Nodes.TreeListNode node, bool defIcons, SvgPalette palette)
        {
            string text = node.GetValue("Text") as string;
            string id = node.GetValue("ID") as string;
            if (id != null && (id.Length > 25 || id == "REPLAST")) // u pitanju je report node
            {
                Image img = null;
                // Specific icons apply only when defIcons is set and the node is at level 2. They
                // are picked by the node's position among its siblings: indexes 0, 1, 3 and 4 get
                // their own icon, while index 2 or any index above 4 falls through to the generic
                // icon below.
                if (defIcons && node.Level == 2)
                {
                    switch (ValuesList.GetNodeIndex(node))
                    {
                        case 0:
                            img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_multiple_outline, new Size(18, 18), palette);
                            break;
                        case 1:
                            img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_list_outline, new Size(18, 18), palette);
                            break;
                        case 3:
                            img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_check_outline, new Size(18, 18), palette);
                            break;
                        case 4:
                            img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_pulse_outline, new Size(18, 18), palette);
                            break;
                    }
                }
           
                    if (img == null)
                        img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_outline, new Size(18, 18), palette);
                    // Storing the node in Tag is what lets tsi_ItemClick find the report to open.
                    parent.DropDownItems.Add(text, img, new EventHandler(tsi_ItemClick)).Tag = node;
            }
            else // nije report node nego mora biti folder node
            {
                // Folder entries get the generic icon and no click handler, so only report leaves
                // act when clicked. A folder with no children still appears as an empty submenu.
                ToolStripMenuItem folder = parent.DropDownItems.Add(text, GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_outline, new Size(18, 18), palette)) as ToolStripMenuItem;
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode repnode in node.Nodes)
                {
                    AddSubMenu(folder, repnode, defIcons, palette);
                }
            }
        }


        /// <summary>
        /// Opens the report that AddSubMenu stored in the clicked item's Tag. It passes OpenReport
        /// two flags: whether Control is held and whether Shift is held at the moment of the click.
        /// </summary>
        private void tsi_ItemClick(object sender, EventArgs e)
        {
            ToolStripItem tsi = sender as ToolStripItem;
            OpenReport(tsi.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode, (ModifierKeys & Keys.Control) == Keys.Control, (ModifierKeys & Keys.Shift) == Keys.Shift);

        }
        /// <summary>
        /// Creates a setting node at a slash-separated path below node, reusing folders that
        /// already exist and creating missing ones, then focuses the new node and saves it. Empty
        /// segments are dropped, so "A//B/" acts like "A/B". Name needs at least one non-empty
        /// segment, because the last segment is always read as the setting name. For "A/B/C",
        /// folders A and B are found or created and C is appended under B with nset as its ID.
        /// </summary>
        internal void AddNewSettingByPath(DevExpress.XtraTreeList.Nodes.TreeListNode node, string Name, string nset)
        {
            string[] pathNodes = Name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int count = pathNodes.Length - 1;
            DevExpress.XtraTreeList.Nodes.TreeListNode tmpnode;
            for (int i = 0; i < count; i++)
            {
                tmpnode = FindNode(node, "Text", pathNodes[i]);
                // Only a match whose ID is null counts as a folder. A match that is itself a
                // setting is not descended into; a new folder with the same text is appended
                // beside it instead.
                if (tmpnode != null && tmpnode.GetValue("ID") == null)
                    node = tmpnode;
                else
                    node = ValuesList.AppendNode(new object[] { pathNodes[i], null, true,false,true }, node);
            }
            // Always appends, so a setting whose name already exists gets a second sibling rather
            // than replacing the first.
            node = ValuesList.AppendNode(new object[] { pathNodes[count], nset, true, false, true }, node);
            ValuesList.FocusedNode = node;
            SaveRepQuantNodeChanges(node);
        }
        /// <summary>
        /// Chooses the target parent from repNode: DS 0 maps to its child at index 2 and any other
        /// value to index 3. It then delegates to the node-based overload.
        /// </summary>
        internal void AddNewSettingByPath(int DS, string Name, string nset)
        {
         
            AddNewSettingByPath(repNode.Nodes[(DS == 0 ? 2 : 3)], Name, nset);
         
        }
        /// <summary>
        /// Sets visibility and enablement of the context-menu items for the focused node. It
        /// returns true only when that node lies under the "QUANT" root. Graph items are hidden
        /// entirely when no measurement is selected in the data navigator.
        /// </summary>
        private bool USTreeMenu(bool selectedAny)
        {
            
            var selected = GetSelectedObjects<SmpMeasNameDB>();
            // anyselected is separate from the caller's selectedAny. The items that act on
            // selected records need both to be true.
            bool anyselected = selected != null && selected.Count > 0;
            DevExpress.XtraTreeList.Nodes.TreeListNode node = ValuesList.FocusedNode;
            if (node != null && node.RootNode.GetValue("ID") as string == "QUANT")
            {
                if (mainForm.panelDataNavig.MeasureSelected == null)
                {
                    newGraphSetIntervalToolStripMenuItem.Visible = false;
                    newGraphToolStripMenuItem.Visible = false;
                    tableOfSelectedValuesToolStripMenuItem.Enabled = false;
                }
                else
                {
                    newGraphSetIntervalToolStripMenuItem.Visible = true;
                    newGraphToolStripMenuItem.Visible = true;
                    newGraphSetIntervalToolStripMenuItem.Enabled = selectedAny;
                    newGraphToolStripMenuItem.Enabled = selectedAny;
                    tableOfSelectedValuesToolStripMenuItem.Enabled = selectedAny;
                }
                tableOfSelectedValues2019ToolStripMenuItem.Enabled = (selectedAny && anyselected);
                tableOfSelectedValues2021ToolStripMenuItem.Enabled = (selectedAny && anyselected);
                newGraphSetIntervalSelectedRecordsToolStripMenuItem.Visible = true;
                newGraphSelectedRecordsToolStripMenuItem.Visible = true;
                newGraphSetIntervalSelectedRecordsToolStripMenuItem.Enabled = selectedAny && anyselected;
                newGraphSelectedRecordsToolStripMenuItem.Enabled = selectedAny && anyselected;
                exportSelectedQuantitiesToolStripMenuItem.Visible = true;
                cBEMAToolStripMenuItem.Visible = false;
                cBEMASetIntervalToolStripMenuItem.Visible = false;
                dISDIPTableToolStripMenuItem.Visible = false;
                showValuesToolStripMenuItem.Visible = false;
                tableOfSelectedValuesToolStripMenuItem.Visible = true;
                tableOfSelectedValues2019ToolStripMenuItem.Visible = true;
                tableOfSelectedValues2021ToolStripMenuItem.Visible = true;
                evaluateEN50160ComplianceToolStripMenuItem.Visible = false;
                calculateEnergyToolStripMenuItem.Visible = false;
                createNewNodeToolStripMenuItem.Visible = true;
                createNewSettingToolStripMenuItem.Visible = false;
                deleteNodeToolStripMenuItem.Visible = true;
                createReportToolStripMenuItem.Visible = false;
                openReportSettingToolStripMenuItem.Visible = false;
                openReportWizardToolStripMenuItem.Visible = false;
                renameToolStripMenuItem.Visible = true;
                importToolStripMenuItem1.Visible = true;
                exportToolStripMenuItem.Visible = true;
              
                DevExpress.XtraTreeList.Nodes.TreeListNode setnode = GetParentOnLevel(node, 1);
                // The level-1 ancestor tells which set the focused node belongs to. In the default
                // set ("QUANTDEF"), creating, renaming and importing are disabled, while export
                // stays enabled for every set.
                bool quantSettingNode = setnode != null && (setnode.GetValue("ID") as string != "QUANTDEF");
                createNewNodeToolStripMenuItem.Enabled = quantSettingNode;
                // Rename needs a node below set level that is not a quantity leaf (leaves hold a
                // string[] ID), so only folders inside the user or data-source sets qualify.
                renameToolStripMenuItem.Enabled = quantSettingNode && node.Level > 1 && !(node.GetValue("ID") is string[]);
                importToolStripMenuItem1.Enabled = quantSettingNode;
                // Delete depends on check marks in the user set (child 1) and the data-source set
                // (child 2) of quantNode, matching what RemoveQuantNodes removes. Checks in the
                // default set do not enable it.
                var anyChecked = ((quantNode.Nodes[1].CheckState != CheckState.Unchecked) ||
                                 (quantNode.Nodes[2].CheckState != CheckState.Unchecked));
                deleteNodeToolStripMenuItem.Enabled = anyChecked;
                if (setnode != null)
                {
                    string text = setnode.GetDisplayText("Text");

                    // The import and export captions name the set that the focused node belongs
                    // to, using the display text of its level-1 ancestor.
                    importToolStripMenuItem1.Text = string.Format(Resources.GlobalTR.Import0Node,text);
                    exportToolStripMenuItem.Text = string.Format(Resources.GlobalTR.Export0Node, text);
                    exportToolStripMenuItem.Enabled = true;
                }
                else
                    exportToolStripMenuItem.Enabled = false;
                deleteNodeToolStripMenuItem.Text = Resources.GlobalTR.DeleteCheckedNodes;
                return true;
            }
            else
            {
                // Outside the quantity tree, only the tree-editing items are hidden. The graph,
                // table and quantity-export items keep whatever state they already had.
                createReportToolStripMenuItem.Visible = false;
                openReportSettingToolStripMenuItem.Visible = false;
                openReportWizardToolStripMenuItem.Visible = false;
                createNewNodeToolStripMenuItem.Visible = false;
                createNewSettingToolStripMenuItem.Visible = false;
                deleteNodeToolStripMenuItem.Visible = false;
                renameToolStripMenuItem.Visible = false;
                importToolStripMenuItem1.Visible = false;
                exportToolStripMenuItem.Visible = false;
            }
            return false;
        }
        #region QuantTree
        /// <summary>
        /// Marks the data source as changed before writing, so the flag is set even when quantNode
        /// is null or serialization fails. The data-source set (child 2) is converted to a
        /// SettingTreeNode and written to the target that SaveSetting returns for "Quants.QTree",
        /// the key AddQuantTree loads from. Failures go to CatchSQL.
        /// </summary>
        private void SaveQuantNodeDS()
        {
            try
            {
                MainForm.dataSource.SetUnsavedChange();
                if(quantNode != null)
                    GetQuantNode(quantNode.Nodes[2]).SaveQuantNode(MainForm.dataSource.SaveSetting<ENVISSettings>("Quants.QTree", null, null));
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null, null, false);
            }
        }
        /// <summary>
        /// Writes the user set (child 1) to User.QTree, the same path AddQuantTree reads. That
        /// folder is two levels above Application.LocalUserAppDataPath, above its product and
        /// version subfolders. FileMode.Create truncates an existing file, and failures are only
        /// logged.
        /// </summary>
        private void SaveQuantNodeUser()
        {
            try
            {
                if (quantNode != null)
                {
                    string FileName = Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User.QTree";
                    GetQuantNode(quantNode.Nodes[1]).SaveQuantNode(new FileStream(FileName, FileMode.Create));
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// Loads the built-in sets into QuantDEF from an embedded resource and replaces names at
        /// fixed positions with localized text. The resource needs at least four top-level nodes,
        /// with the third and fourth holding at least two children each. Otherwise the exception is
        /// logged, and because QuantDEF is assigned first, the remaining names stay as stored.
        /// AddQuantTree copies whatever QuantDEF holds when it runs.
        /// </summary>
        private void InitQuantDefaultTree()
        {
            try
            {
                QuantDEF = SettingTreeNode.LoadQuantNodes(new MemoryStream(QUADETOR.GUILib.Properties.Resources.DefaultQuants));
                QuantDEF.Nodes[0].Name = Resources.GlobalTR.FUIPQStar;
                QuantDEF.Nodes[1].Name = Resources.GlobalTR.FUIPQDelta;
                QuantDEF.Nodes[2].Name = Resources.GlobalTR.Meter + "(" + Resources.GlobalTR.Threephase + ")";
                QuantDEF.Nodes[2].Nodes[0].Name = Resources.GlobalTR.ActiveEnergy;
                QuantDEF.Nodes[2].Nodes[1].Name = Resources.GlobalTR.ReactiveEnergy;
                QuantDEF.Nodes[3].Name = Resources.GlobalTR.Meter + " (" + Resources.GlobalTR.PerPhase + ")";
                QuantDEF.Nodes[3].Nodes[0].Name = Resources.GlobalTR.ActiveEnergy;
                QuantDEF.Nodes[3].Nodes[1].Name = Resources.GlobalTR.ReactiveEnergy;
               
            }
            catch (Exception ex)
            {
                log.Error("Cant' read report settings", ex);
            }
        }
        /// <summary>
        /// Loads the user set from the per-user file and the data-source set from the
        /// "Quants.QTree" setting, then builds the root and its three children. A missing file, or
        /// a logged load failure, leaves that set empty. Each set still gets its own node, because
        /// SetQuantNodes accepts a null SettingTreeNode.
        /// </summary>
        private void AddQuantTree()
        {
            SettingTreeNode userSetting = null;
            SettingTreeNode dataSetting = null;
           
            try
            {
                string FileName = Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User.QTree";
                if (File.Exists(FileName))
                    userSetting = SettingTreeNode.LoadQuantNodes(new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read));
            }
            catch (Exception ex)
            {
                log.Error("Cant' read report settings", ex);
            }
            try
            {
                dataSetting = SettingTreeNode.LoadQuantNodes(MainForm.dataSource.LoadSetting<ENVISSettings>("Quants.QTree", out _, false));
            }
            catch (Exception ex)
            {
                // Offline exceptions are rethrown to the caller rather than logged and turned into
                // an empty data-source set.
                if (UniDataStoreDB.IsOfflineEx(ex)) throw;
                log.Error("Cant' read report settings", ex);
            }
            try
            {
                // The children must be appended in this order: default at index 0, user at 1 and
                // data source at 2. SaveQuantNodeUser, SaveQuantNodeDS, USTreeMenu and
                // RemoveQuantNodes address them by these indexes.
                quantNode = ValuesList.AppendNode(new object[] { Resources.GlobalTR.QuantitiesSets, "QUANT", true, false, false}, null);
                
                DevExpress.XtraTreeList.Nodes.TreeListNode defNode = ValuesList.AppendNode(new object[] { Resources.GlobalTR.Default, "QUANTDEF", true, false, false}, quantNode);
                SetQuantNodes(QuantDEF, defNode, ValuesList, true);
                defNode = ValuesList.AppendNode(new object[] { Resources.GlobalTR.User_DEFINED, "QUANTUSER", true, false, false}, quantNode);
                SetQuantNodes(userSetting, defNode, ValuesList, true);
                // With SourceText "Plant", the label is the DataSource text followed by " -
                // Plant". With an empty SourceText, it is the DataSource text alone.
                string Source = String.IsNullOrEmpty(mainForm.SourceText) ? Resources.GlobalTR.DataSource :  Resources.GlobalTR.DataSource + " - " + mainForm.SourceText;
                defNode = ValuesList.AppendNode(new object[] { Source, "QUANTDS", true, false, false}, quantNode);
                SetQuantNodes(dataSetting, defNode, ValuesList, true);
        
            }
            catch (Exception ex)
            {
                if (UniDataStoreDB.IsOfflineEx(ex))
                    throw;
                log.Error("Cant' set report settings treelist", ex);
            }
        }
        /// <summary>
        /// Copies a SettingTreeNode hierarchy under trnode, depth first. Each child becomes a tree
        /// node whose ID column holds the child's Data string, and its subfolders are added first.
        /// When showQuants is set, the child's quantity leaves are then parsed from that same Data
        /// string and appended after the subfolders. A null node or a null child list adds nothing.
        /// </summary>
        private void SetQuantNodes(SettingTreeNode node, DevExpress.XtraTreeList.Nodes.TreeListNode trnode, DevExpress.XtraTreeList.TreeList list,bool showQuants)
        {
            if (node != null && node.Nodes != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode tmpNode;
                foreach (SettingTreeNode nd in node.Nodes)
                {
                    tmpNode = list.AppendNode(new object[] { nd.Name, nd.Data,true, false, false}, trnode);
                    SetQuantNodes(nd, tmpNode, list,showQuants);
                    if(showQuants)
                        CreateQuantsNodes(list, tmpNode, mainForm.panelDataNavig.MeasureSelected, nd.Data);
                }
            }
    }
      
      
        /// <summary>
        /// Parses a stored quantity list into leaf nodes under usNode. Rows are separated by '\n',
        /// and fields within a row by '\r': collection type byte, name, unit, group, subgroup, user
        /// name, then any further fields. Rows with fewer than six fields, or whose first field is
        /// not a byte, are skipped silently. The whole field array becomes the leaf's ID, so
        /// GetQuantStr writes it back unchanged.
        /// </summary>
        private void CreateQuantsNodes(DevExpress.XtraTreeList.TreeList list, DevExpress.XtraTreeList.Nodes.TreeListNode usNode, SmpMeasNameDB record, string dataStr)
        {
            if (string.IsNullOrEmpty(dataStr)) return;
            var rows = dataStr.Split('\n');
            string[] items;
            int count = rows.Length;
            object[] nd;
            string name, unit, group, subgroup, username;
            byte cType;
            // Type lookups are cached per collection type, for this call only. The 256 slots cover
            // every byte value, so cType indexes the array directly and GetTypes runs at most once
            // per type.
            Type[][] tps = new Type[256][];
            Type[] totalTypes;
            UniDataStore dataStore = MainForm.dataSource.DataStore;
            for (int i = 0; i < count; i++)
            {

                items = rows[i].Split('\r');
                if (items.Length < 6 || !byte.TryParse(items[0], out cType))
                    continue;
                name = items[1];
                unit = items[2];
                group = items[3];
                subgroup = items[4];
                username = items[5];
               
                // DOWNERROR rows need no property lookup. They are shown as the collection's short
                // name plus ".DERR" and keep the type byte in the last column, the same shape
                // CurveDataToQuantsData produces.
                if (name == "DOWNERROR")
                {
                    nd = new object[] { ArchDescriptionDB.GetShortName(cType) + ".DERR", items, true,false, cType };
                    list.AppendNode(nd, usNode);
                }
                else
                {
                    object obj = items;
                    PropertyDescEx prop;
                    PropertyDescEx qProp;
                    // Without a selected measurement no property can be resolved, so every row
                    // builds its description from its own stored fields.
                    if (record == null)
                    {
                        prop = null;
                    }
                    else
                    {
                        totalTypes = tps[cType];
                        if (totalTypes == null)
                        {
                            totalTypes=dataStore.GetTypes(record, cType);
                            tps[cType] = totalTypes;
                        }
                        prop = dataStore.GetProperty(name, unit, totalTypes);
                    }
                    // A property missing from the data store still gets a label built from the
                    // stored user name, unit, group and subgroup. The leaf's last column stores
                    // prop, though, which stays null; qProp only feeds the label.
                    if (prop == null)
                    {
                        qProp = new PropertyDescEx() { QuantityAtribute = new QUADETOR.Structures.QuantityDescriptAttribute(username, unit, group, subgroup) };
                    }
                    else
                    {
                        qProp = prop;
                    }
                    // Rows of the events collection keep the stored user name as their label. For
                    // other rows, the unit is appended in brackets unless it is empty or one or
                    // two spaces; unit "V" gives the user name followed by " [V]". The unit also
                    // goes into the node's Tag.
                    if (cType != (byte)CollectionType.Events)
                        username = String.IsNullOrEmpty(unit) || unit == " " || unit == "  " ? qProp.GetUserName(false, false) : qProp.GetUserName(false, false) + " [" + unit + "]";

                    nd = new object[] { username, obj,true,false,prop};
                    list.AppendNode(nd, usNode).Tag = unit;
                }
            }
        }
        /// <summary>
        /// Converts a tree branch back into a SettingTreeNode hierarchy for saving. The root is
        /// created empty here and filled by GetQuantNodes.
        /// </summary>
        private SettingTreeNode GetQuantNode(DevExpress.XtraTreeList.Nodes.TreeListNode trnode)
        {
            SettingTreeNode nd = new SettingTreeNode();
            GetQuantNodes(nd, trnode);
            return nd;
        }
        /// <summary>
        /// Walks folder children only, skipping quantity leaves by their string[] ID. Each folder's
        /// data is rebuilt from its current leaves by GetQuantStr rather than read from its ID
        /// column, so drops and deletions are included. The new SettingTreeNode gets node as its
        /// parent argument and becomes the parent for the recursive call.
        /// </summary>
        private void GetQuantNodes(SettingTreeNode node, DevExpress.XtraTreeList.Nodes.TreeListNode trnode)
        {
            string str;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nd in trnode.Nodes)
            {
                if (!(nd.GetValue("ID") is string[]))
                {
                    str = GetQuantStr(nd.Nodes);
                    GetQuantNodes(new SettingTreeNode(nd.GetValue("Text") as string, str, node), nd);
                }
            }
        }
        /// <summary>
        /// Serializes the quantity leaves among nodes into the format CreateQuantsNodes parses.
        /// Each tag's fields are joined with '\r' and rows with '\n', and the final '\n' is cut
        /// off. Folder children and empty tags are skipped, and null is returned when no row was
        /// written. For example, tags {"1","U","V"} and {"1","I","A"} give "1\rU\rV\n1\rI\rA".
        /// </summary>
        private string GetQuantStr(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            if (nodes == null || nodes.Count == 0)
                return null;
            StringBuilder sb = new StringBuilder();
            object obj;
            string format;
            int length;
            string[] range;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nd in nodes)
            {
                obj = nd.GetValue("ID");
                if (obj is string[])
                {
                    range = obj as string[];
                    length = range.Length;
                    if (length > 0)
                    {
                        format = range[0];
                        for (int i = 1; i < length; i++)
                            format += "\r" + range[i];
                        sb.Append(format + "\n");
                    }
                }
            }
            if (sb.Length >= 1)
                return sb.ToString(0, sb.Length - 1);
            else
                return null;
        }

        /// <summary>
        /// Adds dragged curves (cd) and prepared node rows (data) to a folder in the user or
        /// data-source set, and reports whether the target was accepted. Targets at level 0 or 1,
        /// and any target in the default set, are refused. It returns true even if every curve
        /// converts to null. It saves only when at least one node was added.
        /// </summary>
        private bool DropToQuantTree(CurveData[] cd, List<object[]> data, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (node == null || node.Level < 2 || (cd == null && data == null))
                return false;
            DevExpress.XtraTreeList.Nodes.TreeListNode nodeSettings = GetParentOnLevel(node, 1);
            string ID = nodeSettings.GetValue("ID") as string;
            if (ID != "QUANTDS" && ID != "QUANTUSER")
                return false;
            object obj = node.GetValue("ID");
            int insertIndex = -1;
            // Dropping onto a quantity leaf inserts before that leaf, inside its parent. A leaf
            // whose parent is the set node itself is refused, so leaves only land in folders at
            // level 2 or deeper.
            if (obj is string[])
            {
                insertIndex = ValuesList.GetNodeIndex(node);
                node = node.ParentNode;
                if (node == null || node.Level < 2)
                    return false;
            }
            object[] nd;
            bool modified = false;
            // For example, two curves dropped on the leaf at index 3 take indexes 3 and 4, and the
            // former leaf moves to index 5. Curves are placed before prepared rows.
            if (insertIndex >= 0)
            {
                if (cd != null)
                    foreach (CurveData cdValues in cd)
                    {
                        nd = CurveDataToQuantsData(cdValues);
                        if (nd != null)
                        {
                            // insertIndex++ keeps the dropped entries in drop order, one after another.
                            ValuesList.SetNodeIndex(ValuesList.AppendNode(nd, node), insertIndex++);
                            modified = true;
                        }
                    }
                if (data != null)
                    foreach (object[] nds in data)
                        if (nds != null)
                        {
                            ValuesList.SetNodeIndex(ValuesList.AppendNode(nds, node), insertIndex++);
                            modified = true;
                        }
            }
            else
            {
                // Dropping on a folder appends everything at its end, in the order received.
                if (cd != null)
                    foreach (CurveData cdValues in cd)
                    {
                        nd = CurveDataToQuantsData(cdValues);
                        if (nd != null)
                        {
                            ValuesList.AppendNode(nd, node);
                            modified = true;
                        }
                    }
                if (data != null)
                    foreach (object[] nds in data)
                        if (nds != null)
                        {
                            ValuesList.AppendNode(nds, node);
                            modified = true;
                        }
            }
            // The set node is passed to the save, not the folder that received the items.
            if (modified) SaveRepQuantNodeChangesN1(nodeSettings);
            return true;
        }
        /// <summary>
        /// Turns a curve into a row shaped like the ones CreateQuantsNodes builds: display text, a
        /// seven-field string tag, two flags and the property. The tag holds collection number,
        /// property name, unit, group, subgroup, user name (velicina for the events collection) and
        /// the first character of the data type name. Fields 0 to 5 therefore line up with what
        /// CreateQuantsNodes reads. A curve without a property yields a row only for DOWNERROR;
        /// otherwise null is returned, and callers skip it.
        /// </summary>
        private object[] CurveDataToQuantsData(CurveData cd)
        {
            if (cd == null)
                return null;
            PropDescMulty prop = cd.prop;
            if (prop == null)
            {
                if (cd.velicina == "DOWNERROR")
                {
                    string[] tag = new string[] { cd.collectionNum.ToString(), "DOWNERROR", null, null, null, null, null };
                    return new object[] { ArchDescriptionDB.GetShortName((byte)cd.collectionNum) + ".DERR", tag,true,false, (byte)cd.collectionNum };
                }
            }
            else
            {
                string[] tag = new string[] {cd.collectionNum.ToString(), prop.Name, cd.jednotka,prop.QuantityAtribute.group ,prop.QuantityAtribute.subgroup , cd.collectionNum == (byte)CollectionType.Events ? cd.velicina : prop.QuantityAtribute.userName, prop.QuantityAtribute.DataType.ToString().Remove(1) };
                return new object[] { cd.collectionNum == (byte)CollectionType.Events ? cd.velicina : prop.GetUserName(false, false), tag,true,false, prop };
            }
            return null;
        }
        /// <summary>
        /// Collects a row for every checked quantity leaf under the whole "QUANT" root, the default
        /// set included. It returns null only when the tree has not been built.
        /// </summary>
        private List<object[]> GetSelQuantsData()
        {
            List<object[]> list = new List<object[]>();
            if (quantNode == null)
                return null;
            AddQuantData(quantNode, list);
            return list;
        }
        /// <summary>
        /// Each row reuses the leaf's text, its tag and its DisableCheck column value, so it
        /// matches the shape CurveDataToQuantsData returns. Subtrees whose check state is Unchecked
        /// are not descended into.
        /// </summary>
        private void AddQuantData(DevExpress.XtraTreeList.Nodes.TreeListNode node, List<object[]> data)
        {
            string[] tag = node.GetValue("ID") as string[];
            if (tag != null && node.Checked)
                data.Add(new object[] { node.GetValue("Text"), tag,true,false, node.GetValue("DisableCheck") });

            if (node.CheckState != CheckState.Unchecked)
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nd in node.Nodes)
                    AddQuantData(nd, data);
        }
    
        /// <summary>
        /// Goes from the last child to the first, so deleting a node does not shift the indexes
        /// still to be visited. A checked node is deleted with its whole subtree; an indeterminate
        /// one is searched further.
        /// </summary>
        private void RemoveCheckedNodes(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            int cnt = node.Nodes.Count-1;
            DevExpress.XtraTreeList.Nodes.TreeListNode tmpnode;
            CheckState state;
            
            for (int i = cnt; i >= 0; i--)
            {
                tmpnode = node.Nodes[i];
                state = tmpnode.CheckState;
                if (state == CheckState.Checked)
                    ValuesList.DeleteNode(tmpnode);
                else if (state == CheckState.Indeterminate)
                    RemoveCheckedNodes(tmpnode);
            }
        }
        /// <summary>
        /// Saves only when the set holds a check, so an untouched set is not rewritten.
        /// </summary>
        private void RemoveQNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (node.CheckState != CheckState.Unchecked)
            {
                RemoveCheckedNodes(node);
                SaveRepQuantNodeChanges(node);
            }
        }
        /// <summary>
        /// Deletes the checked nodes of the user and data-source sets; the default set is never
        /// touched. When nothing is checked, the focused node inside the quantity tree is checked
        /// first, so Delete acts on it. With showMSG false, the confirmation is skipped. Check
        /// boxes are cleared whether the user confirms or cancels, which also removes that
        /// automatic check after a cancel.
        /// </summary>
        private void RemoveQuantNodes(bool showMSG)
        {
            if (quantNode.CheckState == CheckState.Unchecked)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = ValuesList.FocusedNode;
                if (node != null && node.RootNode == quantNode)
                    SetNodeCheck(node, CheckState.Checked);
            }
            ValuesList.BeginUpdate();

            if (quantNode.CheckState == CheckState.Unchecked)
                UnSelectAllCheckBox();
            else
            {
                string question = Resources.GlobalTR.AreYouSureYouWantToRemoveAllSelectedNodesFromQuantitiesSets;
                       
                if (!showMSG || QUADETOR.GUILib.AdvancedMessageBox.Show(this, question
                    , Resources.GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    RemoveQNode(quantNode.Nodes[1]);
                    RemoveQNode(quantNode.Nodes[2]);
                }
                UnSelectAllCheckBox();                
            }
            ValuesList.EndUpdate();
        }

        /// <summary>
        /// The drop point comes in screen coordinates and is converted to client coordinates before
        /// hit testing. Quantity data and ticket arrays are checked separately, so a drop carrying
        /// both runs both handlers. A null hit.Node is refused by DropToQuantTree. Check boxes are
        /// cleared only after an accepted quantity drop.
        /// </summary>
        private void ValuesList_DragDrop(object sender, DragEventArgs e)
        {
            var desktopPoint = ValuesList.PointToClient(new Point(e.X, e.Y));
            var hit = ValuesList.CalcHitInfo(desktopPoint);
            if (e.Data.GetData(typeof(DragDropData)) is DragDropData)
            {
                ValuesList.BeginUpdate();
                if (DropToQuantTree(((DragDropData)e.Data.GetData(typeof(DragDropData))).Data, ((DragDropData)e.Data.GetData(typeof(DragDropData))).RData as List<object[]>, hit.Node))
                    UnSelectAllCheckBox();
                ValuesList.EndUpdate();
            }
            Ticket[] array = e.Data.GetData(typeof(Ticket[])) as Ticket[];
            if (array != null)
            {
                AddComments(array, hit.Node);
            }
        }
        /// <summary>
        /// While canDrag is false, the effect is forced to the stored eff value; otherwise the
        /// current effect is left as it is.
        /// </summary>
        private void ValuesList_DragOver(object sender, DragEventArgs e)
        {
            if (!canDrag)
                e.Effect = this.eff;
        }
        /// <summary>
        /// Delete is handled here by RemoveQRepNode with confirmation and is not forwarded. Every
        /// other key goes on to InstrumentList_KeyDown. An empty tree ignores all keys.
        /// </summary>
        private void ValuesList_KeyDown(object sender, KeyEventArgs e)
        {
            if (ValuesList.Nodes.Count <= 0) return;
            if (e.KeyCode == Keys.Delete)
            {
                RemoveQRepNode(true);
                return;
            }
            InstrumentList_KeyDown(sender, e);
         }

        /// <summary>
        /// Builds export columns from the tree-list curves for the selected measurement plus all
        /// checked quantity leaves, then deduplicates them with GetPropsExport. Each tag with at
        /// least six fields is joined with '\r'. Tags whose first field is "5" also add their sixth
        /// field to ExportEvents. With a null or empty recs, both the result and ExportEvents are
        /// null.
        /// </summary>
        public List<string> GetPropsToExport(List<SmpMeasNameDB> recs,out List<string> ExportEvents)
        {
            ExportEvents = null;
            if (recs != null && recs.Count > 0)
            {
                List<object[]> listRes = new List<object[]>();
                CurveData[] data = GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected);
                object[] nd;
                if (data != null)
                    foreach (CurveData cd in data)
                    {
                        nd = CurveDataToQuantsData(cd);
                        if (nd != null)
                        {
                            listRes.Add(nd);
                        }
                    }
                List<object[]> quants = GetSelQuantsData();
                if (quants != null) listRes.AddRange(quants);

                ExportEvents = new List<string>();
                List<string> PropsB = new List<string>();
                string[] tag;
                foreach (object[] objects in listRes)
                {
                    if (objects != null && objects.Length > 2)
                    {
                        tag = objects[1] as string[];
                        if (tag != null && tag.Length >= 6)
                        {
                            PropsB.Add(String.Join("\r", tag));
                            if (tag[0] == "5")
                            {
                                ExportEvents.Add(tag[5]);
                            }
                        }
                    }
                }
                return GetPropsExport(PropsB);   
            }
            return null;
        }
        /// <summary>
        /// Removes duplicates while keeping first-seen order, and inserts fixed companion entries.
        /// Four fixed entries go before the first string starting with '5', once per call. One
        /// fixed entry goes before the first string starting with "14". A "14" string is collapsed
        /// to its text before the last 'C' plus "C_C" when the text between that 'C' and the last
        /// two characters is an integer; the search for that 'C' skips the final character.
        /// </summary>
        private List<string> GetPropsExport(List<string> PropsB)
        {
            char type;
            int begin,act;
            bool 
                evt = true, 
                end = true;
            List<string> PropsE = new List<string>();
            HashSet<string> Props = new HashSet<string>();
            string CorCCurve;
            foreach (string str in PropsB)
            {
                type = str[0];
                if (type == '5' && evt)
                {
                    CorCCurve = "5\rTime_Start Time_C";
                    if (!Props.Contains(CorCCurve))
                    {
                        Props.Add(CorCCurve);
                        PropsE.Add(CorCCurve);
                    }
                    CorCCurve = "5\rTime_Duration_C";
                    if (!Props.Contains(CorCCurve))
                    {
                        Props.Add(CorCCurve);
                        PropsE.Add(CorCCurve);
                    }
                    CorCCurve = "5\rPhase_C";
                    if (!Props.Contains(CorCCurve))
                    {
                        Props.Add(CorCCurve);
                        PropsE.Add(CorCCurve);
                    }
                    CorCCurve = "5\rType_C";
                    if (!Props.Contains(CorCCurve))
                    {
                        Props.Add(CorCCurve);
                        PropsE.Add(CorCCurve);
                    }
                    
                    // evt makes the four entries appear once. The current string still falls
                    // through to the general check below and is added itself.
                    evt = false;
                }
                else if (type == '1' && str[1] == '4')
                {
                    if (end)
                    {
                        CorCCurve = "14\rTime_Clear Time_C";
                        if (!Props.Contains(CorCCurve))
                        {
                            Props.Add(CorCCurve);
                            PropsE.Add(CorCCurve);
                        }
                        end = false;
                    }
                    int length = str.Length;
                    // For example, in "14\rAC3_C" the search starts before the final C and finds
                    // the C at index 4. It reads "3" as an integer and yields "14\rAC_C", so a
                    // later "14\rAC7_C" maps to the same entry and is dropped. If the text does
                    // not parse, the string takes the general check instead.
                    begin = str.LastIndexOf('C', length - 2);
                    if (begin >= 0 && int.TryParse(str.Substring(begin + 1, length - begin - 3), out act))
                    {
                        CorCCurve = str.Remove(begin)+ "C_C";
                        if (Props.Contains(CorCCurve))
                        {
                            continue;
                        }
                        Props.Add(CorCCurve);
                        PropsE.Add(CorCCurve);
                        continue;
                    }
                }
                if (!Props.Contains(str))
                {
                    Props.Add(str);
                    PropsE.Add(str);
                }

            }
            return PropsE;
        }

        #endregion QuantTree
    }
}
