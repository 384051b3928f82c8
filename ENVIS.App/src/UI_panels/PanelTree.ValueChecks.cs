/*
 * Drives the values tree of PanelTree. It fills the profile combo box from stored value profiles
 * and turns checked tree nodes into CurveData lists, walking down from the root so that each
 * root's Tag decides the column and the traversal used. It custom-draws check boxes and cells by
 * the node's ID, root ID and the DisableCheck and Exist columns. It also runs bulk checking driven
 * by modifier keys and digit keys. BeforeCheckNode stores beforeChecked for AfterCheckNode,
 * lastCheckedNode is the anchor for range checks, and FntBold is cached against oldFntPrototype
 * between cell draws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Types;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using QUADETOR.GUILib;
using DevExpress.XtraEditors.ButtonPanel;
using ENVIS.Model;
using QUADETOR;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : XtraUserControl
    {
        /// <summary>
        /// Rebuilds ProfileCB from the "ValueProfiles" values read through RegENVIS; any exception
        /// is logged and the combo box is left as far as it got.
        /// </summary>
        private void LoadProfiles()
        {
            try
            {
                // When the read reports failure, nothing is cleared, so the combo box keeps
                // whatever items it already had.
                if (RegENVIS.ReadAllValuesFromKey("ValueProfiles", out string[] names, out object[] profiles))
                {
                    ProfileCB.Properties.Items.Clear();
                    // The built-in DEFAULT profile, made from DefaultProfile, is added first, so
                    // it always sits at index 0 after a rebuild.
                    ProfileCB.Properties.Items.Add(new ValueProfile("DEFAULT", DefaultProfile));

                    if (names != null && profiles != null)
                    {
                        for (int i = 0, cnt = names.Length; i < cnt; i++)
                        {
                            // Only string values become profiles; a value of any other type is
                            // skipped, and its name is dropped with it.
                            if (profiles[i] is string)
                                ProfileCB.Properties.Items.Add(new ValueProfile(names[i], (string)profiles[i]));
                        }
                    }

                    // DEFAULT was just added, so the count is at least 1 here, and index 0 selects
                    // DEFAULT rather than the last profile used.
                    if (ProfileCB.Properties.Items.Count > 0)
                        ProfileCB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in PanelTree.LoadProfiles", ex);
            }
        }


        /// <summary>
        /// Searches only the direct children of parentNode, not deeper levels, and returns the
        /// first child whose value in the given column Equals value. Null cell values never match,
        /// and the result is null when nothing matches.
        /// </summary>
        private TreeListNode FindNode(TreeListNode parentNode, object ColumnID, object value)
        {
            object nodeValue;
            foreach (TreeListNode subNode in parentNode.Nodes)
            {
                nodeValue = subNode.GetValue(ColumnID);
                if (nodeValue != null && nodeValue.Equals(value))
                    return subNode;
            }
            return null;
        }

        /// <summary>
        /// Returns the cell value when it is of type T and default(T) otherwise, so for value types
        /// a missing cell and a real 0 or false look the same.
        /// </summary>
        private T GetNodeValue<T>(string FieldName, TreeListNode node)
        {
            object value = node.GetValue(FieldName);
            if (value is T)
                return (T)value;
            else
                return default(T);
        }

        /// <summary>
        /// Collects CurveData for every root node, in root order, by its Tag. A byte Tag is itself
        /// the column number and uses the U traversal. An ArchDescriptionDB Tag gives ArchNum as
        /// the column and uses the U traversal only when archType is exactly UniArchiveBase. Roots
        /// with any other Tag add nothing.
        /// </summary>
        private CurveData[] GetCurveDataFromList(TreeList list, SmpMeasNameDB record)
        {
            List<CurveData> data = new List<CurveData>();
            int col;
            foreach (TreeListNode rootNode in list.Nodes)
            {
                if (rootNode.Tag is byte)
                {
                    col = (byte)rootNode.Tag;
                    data.AddRange(getDataFromChildNodesU(rootNode, col, record));
                }
                else if (rootNode.Tag is ArchDescriptionDB)
                {
                    var arcDesc = rootNode.Tag as ArchDescriptionDB;
                    col = arcDesc.ArchNum;
                    // This is an exact Type comparison, so a type derived from UniArchiveBase
                    // takes the plain getDataFromChildNodes path.
                    if (arcDesc.archType == typeof(UniArchiveBase))
                    {
                        data.AddRange(getDataFromChildNodesU(rootNode, col, record));
                    }
                    else
                    {
                        data.AddRange(getDataFromChildNodes(rootNode, col, record));
                    }
                }
            }

            return data.ToArray();
        }


        /// <summary>
        /// Does the same dispatch as GetCurveDataFromList, but the column and traversal come from
        /// the node's root while the data comes only from the subtree of the given node. A root Tag
        /// that is neither a byte nor an ArchDescriptionDB gives an empty list.
        /// </summary>
        private List<CurveData> GetCurveDataFromNode(TreeListNode node, SmpMeasNameDB record)
        {
            var rootNode = node.RootNode;
            if (rootNode.Tag is byte)
                return getDataFromChildNodesU(node, (byte)rootNode.Tag, record);
            else if (rootNode.Tag is ArchDescriptionDB)
            {
                var arcDesc = rootNode.Tag as ArchDescriptionDB;
                if (arcDesc.archType == typeof(UniArchiveBase))
                    return getDataFromChildNodesU(node, arcDesc.ArchNum, record);
                else
                    return getDataFromChildNodes(node, arcDesc.ArchNum, record);
            }

            return new List<CurveData>();
        }

        /// <summary>
        /// Wrapper that starts the recursive U traversal with a fresh list; the node passed in is
        /// not itself tested, only its descendants.
        /// </summary>
        private List<CurveData> getDataFromChildNodesU(TreeListNode node, int colNum, SmpMeasNameDB record)
        {
            List<CurveData> data = new List<CurveData>();
            getDataFromChildNodesU(node, ref data, colNum, record);
            return data;
        }
        
        /// <summary>
        /// Walks all descendants depth first and appends one CurveData for each checked node that
        /// qualifies. Children of an unchecked node are still visited, so a checked grandchild
        /// under an unchecked parent is still collected.
        /// </summary>
        private void getDataFromChildNodesU(TreeListNode node, ref List<CurveData> data, int colNum, SmpMeasNameDB record)
        {
            // counterKind falls back to 0 when MainForm.setup is null, and it is read once per
            // recursion level.
            var counterKind = MainForm.setup == null ? 0 : MainForm.setup.CountersView;
            byte col;
            object obj;
            foreach (TreeListNode child in node.Nodes)
            {
                if (child.Checked)
                {
                    // A colNum of 255 means each child supplies its own column through a byte in
                    // DisableCheck; a child without a byte there also gets 255. Any other colNum
                    // is cast to byte and used for every child.
                    if (colNum == 255)
                    {
                        obj = child.GetValue("DisableCheck");
                        col = obj is byte ? (byte)obj : (byte)255;
                    }
                    else
                        col = (byte)colNum;

                    if (child.Tag is string)
                    {
                        // A string Tag adds a curve only when the ID cell holds a PropDescMulty; a
                        // string Tag with any other ID adds nothing.
                        if (child.GetValue("ID") is PropDescMulty propD)
                            data.Add(new CurveData((string)child.Tag, propD, null, col, counterKind, record, Session.DefaultSession));
                    }
                    else if (child.GetValue("ID") is string sID && sID == "DOWNERROR")
                    {
                        data.Add(new CurveData((string)child.Tag, "DOWNERROR", null, col, counterKind, record, Session.DefaultSession));
                    }
                }
                // Recursion happens whether or not the child was checked or added.
                if (child.Nodes.Count > 0)
                {
                    getDataFromChildNodesU(child, ref data, colNum, record);
                }
            }
        }

        /// <summary>
        /// Unlike the U variant, this one also tests the start node itself before collecting its
        /// checked descendants. A string Tag uses the Tag and the ID cell. An ArchDescriptionDB Tag
        /// with ArchNum 3 is added under the name "LOG".
        /// </summary>
        private List<CurveData> getDataFromChildNodes(TreeListNode node, int colNum, SmpMeasNameDB record)
        {
            var data = new List<CurveData>();

            if (node.Checked)
            {
                var counterKind = (MainForm.setup == null) ? 0 : MainForm.setup.CountersView;
                // When the ID cell is not a string, the "as string" cast passes null as the second
                // CurveData argument.
                if (node.Tag is string)
                    data.Add(new CurveData((string)node.Tag, node.GetValue("ID") as string, null, colNum, counterKind, record, Session.DefaultSession));
                else if (node.Tag is ArchDescriptionDB && ((ArchDescriptionDB)node.Tag).ArchNum == 3)
                    data.Add(new CurveData("LOG", node.GetValue("ID") as string, null, colNum, counterKind, record, Session.DefaultSession));
            }
            // Descendants are added after the start node, so the start node's curve, if any, comes
            // first in the list.
            getDataFromChildNodes(node, ref data, colNum, record);
            return data;
        }

        /// <summary>
        /// Recursive helper that adds each checked descendant whose Tag is a string, in depth-first
        /// order, and descends into every child that has children, checked or not.
        /// </summary>
        private void getDataFromChildNodes(TreeListNode node, ref List<CurveData> data, int colNum, SmpMeasNameDB record)
        {
            var counterKind = (MainForm.setup == null) ? 0 : MainForm.setup.CountersView;
            foreach (TreeListNode child in node.Nodes)
            {
                if (child.Checked && child.Tag != null && child.Tag is string)
                {
                    data.Add(new CurveData((string)child.Tag, child.GetValue("ID") as string, null, colNum, counterKind, record, Session.DefaultSession));
                }
                if (child.Nodes.Count > 0)
                {
                    getDataFromChildNodes(child, ref data, colNum, record);
                }
            }
        }

        /// <summary>
        /// When a node's DisableCheck is true, the usual check box is replaced by an SVG icon. The
        /// icon is chosen by the root node's ID (REP, COM, EXPORT or FILTER) and by the node's own
        /// ID, drawn with the skin's normal-state palette at the box's size. Any exception is
        /// swallowed, so a failed draw leaves the box blank or default.
        /// </summary>
        private void ValuesList_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            try
            {
                var obj = e.Node.GetValue("DisableCheck");
                if (obj is bool && (bool)obj)
                {
                    // Handled is set before the root ID is checked, so a disabled node under any
                    // other root gets no check box drawn at all.
                    e.Handled = true;
                    string id = e.Node.RootNode.GetValue("ID") as string;
                    if (id == "REP")
                    {
                        Image img = null;
                        var palette = DevExpress.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[DevExpress.Utils.Drawing.ObjectState.Normal];
                        string ID = e.Node.GetValue("ID") as string;
                        if (ID != null)
                        {
                            // Under REP, IDs longer than 25 characters and the "REPLAST" ID get a
                            // clipboard icon; shorter IDs fall through to the folder icon.
                            if(ID.Length > 25 || ID == "REPLAST")
                            {
                                // Only second-level nodes whose level-1 parent has ID "REPDEF" get
                                // position-specific icons, by their index among siblings: 0, 1, 3
                                // and 4. Index 2 and any later index fall back to the plain
                                // clipboard icon below.
                                if (e.Node.Level == 2)
                                {
                                    var parent = GetParentOnLevel(e.Node, 1);
                                    if (parent != null && parent.GetValue("ID") as string == "REPDEF")
                                        switch (ValuesList.GetNodeIndex(e.Node))
                                        {
                                            case 0:
                                                img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_multiple_outline, e.Bounds.Size, palette, true);
                                                break;
                                            case 1:
                                                img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_list_outline, e.Bounds.Size, palette, true);
                                                break;
                                            case 3:
                                                img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_check_outline, e.Bounds.Size, palette, true);
                                                break;
                                            case 4:
                                                img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_pulse_outline, e.Bounds.Size, palette, true);
                                                break;
                                        }
                                }
                                // This is the fallback for a long or REPLAST ID that got no
                                // position-specific icon.
                                if (img == null)
                                    img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.clipboard_text_outline, e.Bounds.Size, palette, true);
                            }
                        }
                        // Nodes with a null ID or a short ID end up with the folder icon.
                        if (img == null)
                            img = GuiHelper.SvgImageFromBytes(ResGraphics.Icons.folder_outline, e.Bounds.Size, palette, true);

                        e.Graphics.DrawImageUnscaled(img, e.Bounds);
                    }
                    else if (id == "COM")
                    {
                        var palette = DevExpress.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[DevExpress.Utils.Drawing.ObjectState.Normal];
                        string ID = e.Node.GetValue("ID") as string;
                        // COM, EXPORT and FILTER use the same rule with their own pair of icons:
                        // an item icon for IDs over 25 characters, and a folder icon for shorter
                        // or null IDs.
                        Image img = GuiHelper.SvgImageFromBytes(ID != null && ID.Length > 25 ? ResGraphics.Icons.comment_text_outline : ResGraphics.Icons.folder_text_outline, e.Bounds.Size, palette, true);

                        e.Graphics.DrawImageUnscaled(img, e.Bounds);
                    }
                    else if (id == "EXPORT")
                    {
                        var palette = DevExpress.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[DevExpress.Utils.Drawing.ObjectState.Normal];
                        string ID = e.Node.GetValue("ID") as string;
                        Image img = GuiHelper.SvgImageFromBytes(ID != null && ID.Length > 25 ? ResGraphics.Icons.export : ResGraphics.Icons.folder_move_outline, e.Bounds.Size, palette, true);

                        e.Graphics.DrawImageUnscaled(img, e.Bounds);
                    }
                    else if (id == "FILTER")
                    {
                        var palette = DevExpress.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[DevExpress.Utils.Drawing.ObjectState.Normal];
                        string ID = e.Node.GetValue("ID") as string;
                        Image img = GuiHelper.SvgImageFromBytes(ID != null && ID.Length > 25 ? ResGraphics.Icons.filter : ResGraphics.Icons.folder_outline_filters, e.Bounds.Size, palette, true);

                        e.Graphics.DrawImageUnscaled(img, e.Bounds);
                    }
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Styles each cell. A node whose Exist cell is false is grayed out and gets no other
        /// styling. Under REP, COM, EXPORT, FILTER and QUANT roots, only the root row is bolded.
        /// Elsewhere, IDs "US" and "DIR" are bold (DIR also dark blue), and an int ID of 666 is
        /// blue. Exceptions are swallowed.
        /// </summary>
        private void ValuesList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                var fnt = e.Appearance.Font;

                // The bold font is rebuilt only when the appearance's font object changes, so a
                // new Font is not made for every cell draw.
                if (!object.ReferenceEquals(oldFntPrototype, fnt))
                {
                    FntBold = new Font(fnt, FontStyle.Bold);
                    oldFntPrototype = fnt;
                }

                var obj = e.Node.GetValue("Exist");
                // A missing or non-bool Exist value counts as existing; only an explicit false
                // grays the row.
                if(obj is bool && !(bool)obj)
                {
                    e.Appearance.ForeColor = Color.Gray;
                    return;
                }

                obj = e.Node.GetValue("ID");
                string id = obj as string;
                string idRoot = e.Node.RootNode.GetValue("ID") as string;
                // For these roots, id equals idRoot only on the root row itself, because RootNode
                // of a root is the node itself.
                if (idRoot == "REP" || idRoot == "COM" || idRoot == "EXPORT" || idRoot == "FILTER")
                {
                    if (id == idRoot)
                        e.Appearance.Font = FntBold;
                    return;
                }
                else if (idRoot == "QUANT")
                {
                    if (id == "QUANT")
                        e.Appearance.Font = FntBold;
                    return;
                }

                // These rules apply only to nodes outside the REP, COM, EXPORT, FILTER and QUANT
                // roots.
                if (id == "US")
                {
                    e.Appearance.Font = FntBold;
                }
                else if (id == "DIR")
                {
                    e.Appearance.Font = FntBold;
                    e.Appearance.ForeColor = Color.DarkBlue;
                }
                else if (obj is int && (int)obj == 666)
                {
                    e.Appearance.ForeColor = Color.Blue;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Runs before a check change. It stores the node's current checked flag for AfterCheckNode
        /// and blocks the change when DisableCheck holds true; a byte in DisableCheck does not
        /// block.
        /// </summary>
        private void ValuesList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            if (e.Node != null)
            {
                // This is stored even when the change is then blocked, so beforeChecked always
                // reflects the last node the user tried to toggle.
                beforeChecked = e.Node.Checked;
                var obj = e.Node.GetValue("DisableCheck");
                if (obj is bool && (bool)obj)
                    e.CanCheck = false;
            }
        }

        /// <summary>
        /// Applies a check state to a node through ValueList, with a second call when the state did
        /// not take.
        /// </summary>
        private void SetNodeCheck(TreeListNode node, CheckState check)
        {
            ValueList.SetNodeCheckState(node, check, true);
            // <-- похоже, что в этом компоненте есть баг: при смене состояния дочернего узла,
            //     у родительского может не измениться состояние -->
            if (node.CheckState != check)
                ValueList.SetNodeCheckState(node, check, true);
        }

        /// <summary>
        /// Finishes a user check. It turns an indeterminate result into a definite state, then
        /// either records the node as the range anchor or, when Shift or a digit key 2–9 is held,
        /// applies the clicked state to every step-th sibling between the anchor and this node.
        /// Exceptions are logged.
        /// </summary>
        private void ValuesList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            try
            {
                var node = e.Node;
                // An indeterminate result is flipped against the state stored by BeforeCheckNode:
                // a node that was checked becomes Unchecked, otherwise Checked.
                if (node.CheckState == CheckState.Indeterminate)
                    SetNodeCheck(node, beforeChecked ? CheckState.Unchecked : CheckState.Checked);

                bool curChecked = node.Checked;
                var parentNode = node.ParentNode;

                // A held digit key 2–9, main row or numpad, sets the step; the lowest digit wins
                // when several are held. Shift alone gives step 1, and a digit takes priority over
                // Shift.
                int step = 0;
                if (Keyboard.IsKeyDown((int)Keys.D2) || Keyboard.IsKeyDown((int)Keys.NumPad2))
                    step = 2;
                else if (Keyboard.IsKeyDown((int)Keys.D3) || Keyboard.IsKeyDown((int)Keys.NumPad3))
                    step = 3;
                else if (Keyboard.IsKeyDown((int)Keys.D4) || Keyboard.IsKeyDown((int)Keys.NumPad4))
                    step = 4;
                else if (Keyboard.IsKeyDown((int)Keys.D5) || Keyboard.IsKeyDown((int)Keys.NumPad5))
                    step = 5;
                else if (Keyboard.IsKeyDown((int)Keys.D6) || Keyboard.IsKeyDown((int)Keys.NumPad6))
                    step = 6;
                else if (Keyboard.IsKeyDown((int)Keys.D7) || Keyboard.IsKeyDown((int)Keys.NumPad7))
                    step = 7;
                else if (Keyboard.IsKeyDown((int)Keys.D8) || Keyboard.IsKeyDown((int)Keys.NumPad8))
                    step = 8;
                else if (Keyboard.IsKeyDown((int)Keys.D9) || Keyboard.IsKeyDown((int)Keys.NumPad9))
                    step = 9;
                else if (ModifierKeys.HasFlag(Keys.Shift))
                    step = 1;

                // A range needs a different anchor that shares this node's parent; otherwise this
                // node becomes the new anchor. After a range the anchor is left unchanged, so
                // repeated range clicks all count from the same node.
                if (step > 0 && lastCheckedNode != null && !ReferenceEquals(lastCheckedNode, node) &&
                    ReferenceEquals(lastCheckedNode.ParentNode, parentNode))
                {
                    // With Control held, the anchor is first set to the opposite of the clicked
                    // state.
                    if (ModifierKeys.HasFlag(Keys.Control))
                        lastCheckedNode.Checked = !curChecked;

                    // GetNodeIndex gives positions within the shared parent's collection, so both
                    // indexes refer to parentNodes below.
                    var idx1 = ValueList.GetNodeIndex(lastCheckedNode);
                    var idx2 = ValueList.GetNodeIndex(node);
                    int min = Math.Min(idx1, idx2);
                    int max = Math.Max(idx1, idx2);


                    // Root-level siblings have no parent node, so the tree's own Nodes collection
                    // is used.
                    TreeListNodes parentNodes = (parentNode == null ? ValueList.Nodes : parentNode.Nodes);
                    var checkState = curChecked ? CheckState.Checked : CheckState.Unchecked;
                    // Example: anchor at index 2, click at index 9 with 3 held: indexes 2, 5 and 8
                    // are set, and 9 is skipped unless (max - min) is a multiple of step.
                    for (int i = min; i <= max; i += step)
                        SetNodeCheck(parentNodes[i], checkState);
                }
                else
                    lastCheckedNode = node;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Splits the phase digits out of a value name. A leading "3" gives 4 and is removed. "12",
        /// "23" and "31" give 1, 2 and 3 and are replaced by "LL". A single "1", "2" or "3" gives
        /// that phase and is removed. Any other name gives 0 and is returned unchanged.
        /// </summary>
        private int GetPhase(string name, out string nameP)
        {
            string s = QUADETORConvert.FindFirstNum(name, out int i);
            // Example: "3P" gives 4 and "P", while "31P" does not match here (s is "31") and gives
            // 3 and "LLP".
            if (i == 0 && s == "3")
            {
                nameP = name.Remove(0, 1);
                return 4;
            }
            // Example: "U12" (s "12" at index 1) gives "U" + "LL" + "" = "ULL" and phase 1.
            if (s == "12")
            {
                nameP = name.Remove(i) + "LL" + name.Remove(0, i + 2);
                return 1;
            }
            if (s == "23")
            {
                nameP = name.Remove(i) + "LL" + name.Remove(0, i + 2);
                return 2;
            }
            if (s == "31")
            {
                nameP = name.Remove(i) + "LL" + name.Remove(0, i + 2);
                return 3;
            }
            // Example: "I2a" (s "2" at index 1) takes the branch below and gives "Ia" and phase 2,
            // so "I1a", "I2a" and "I3a" all share the stripped name "Ia".
            if (s == "1")
            {
                nameP = name.Remove(i) + name.Remove(0, i + 1);
                return 1;
            }
            if (s == "2")
            {
                nameP = name.Remove(i) + name.Remove(0, i + 1);
                return 2;
            }
            if (s == "3")
            {
                nameP = name.Remove(i) + name.Remove(0, i + 1);
                return 3;
            }
            nameP = name;
            return 0;
        }

        /// <summary>
        /// Parses a leaf's colName text into its phase (0 none, 1–3, 4 for a leading '3'), its
        /// tariff (from a "Tn." prefix or the parent's "Tn" name, else 0) and the base name with
        /// the prefix and phase digit removed. Names of 2 characters or fewer are returned
        /// unchanged with phase and tariff 0.
        /// </summary>
        private (int Phase, int Tarif, string baseName) GetPhaseAndTarif(TreeListNode node)
        {
            var name = node.GetValue(colName) as string;
            if (name.Length > 2)
            {
                // в значении "T1." первый символ - 'T', а второй - кол-во тарифов,
                // поэтому проверяем и присваиваем
                int Tarif = 0, Phase;
                if (name[0] == 'T' && name[2] == '.')
                {
                    // Example: "T2.P1+" gives Tarif 2 and name "P1+", which the phase step below
                    // turns into "P+" with Phase 1.
                    Tarif = name[1] - 48; // '0' = 48
                    name = name.Remove(0, 3);
                }
                else if (node.ParentNode != null)
                {
                    // Without its own prefix, a leaf takes its tariff from a parent whose name
                    // starts with 'T', using the character after it.
                    var parentName = node.ParentNode.GetValue(colName) as string;
                    if (parentName != null && parentName.Length > 1 && parentName[0] == 'T')
                        Tarif = parentName[1] - 48; // '0' = 48
                }

                // Unlike GetPhase, a leading '3' here is phase 4 whatever follows it.
                if (name[0] == '3')
                {
                    Phase = 4;
                    name = name.Remove(0, 1);
                }
                else
                {
                    // Only a single-digit run 1–3 sets a phase here; a run like "12" gives phase 0
                    // and leaves the name as is.
                    var idStr = QUADETORConvert.FindFirstNum(name, out int idx);

                    if (idStr == "1")
                    {
                        Phase = 1;
                        name = name.Remove(idx) + name.Remove(0, idx + 1);
                    }
                    else if (idStr == "2")
                    {
                        Phase = 2;
                        name = name.Remove(idx) + name.Remove(0, idx + 1);
                    }
                    else if (idStr == "3")
                    {
                        Phase = 3;
                        name = name.Remove(idx) + name.Remove(0, idx + 1);
                    }
                    else
                        Phase = 0;
                }

                return (Phase, Tarif, name);
            }
            else
                return (0, 0, name);
        }

        /// <summary>
        /// After a leaf's checked state changes, this spreads the new state to related leaves.
        /// Under the root with ArchNum 6 this is done by SetJaltaroChecks. Elsewhere, Alt copies
        /// the state to the sibling phases of the same value, and Control copies it to same-named
        /// leaves under every child of the grandparent. Errors go to LogFnc.
        /// </summary>
        void ValuesList_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            try
            {
                if (e.ChangeType == NodeChangeTypeEnum.CheckedState)
                {
                    bool ctrDown = ModifierKeys.HasFlag(Keys.Control);
                    bool altDown = ModifierKeys.HasFlag(Keys.Alt);

                    // Only leaves trigger the spread; nodes with children are left alone.
                    if (!e.Node.HasChildren)
                    {
                        var node = e.Node;
                        var state = node.CheckState;
                        var name = node.GetValue(colName) as string;
                        // получаем родительский узел
                        var parentNode = node.ParentNode;
                        var parent2Node = parentNode?.ParentNode;

                        ArchDescriptionDB arcDesc = node.RootNode.Tag as ArchDescriptionDB;
                        if (arcDesc?.ArchNum == 6) // если это JALTARO, то выделяем все подряд
                            SetJaltaroChecks(node, state);
                        else
                        {
                            // Alt only has an effect on a leaf that has a parent.
                            if (altDown && parentNode != null) // если была нажата клавиша Alt
                            {
                                // если это 3-сь уровень "Напряжение, Ток, Мощность..."
                                if (parent2Node != null && new[] { "Uh", "Ih", "Ph", "Qh", "Sh" }.Contains(parent2Node.GetValue(colID) as string))
                                    ctrDown = true;
                                else // иначе - 4-й... "Ua, Ub, Uc"
                                {
                                    // The clicked leaf needs a phase of its own; temp is its
                                    // stripped name, which siblings are compared with.
                                    if (GetPhase(name, out string temp) != 0)
                                    {
                                        foreach (TreeListNode tNode in parentNode.Nodes)
                                        {
                                            if (tNode != null && tNode.CheckState != state)
                                            {
                                                var phase = GetPhase(tNode.GetValue(colName) as string, out string nameP);
                                                // Phase 4 siblings are excluded. Example: clicking
                                                // "I1" checks "I2" and "I3" (all strip to "I"), but
                                                // not "I12" (it strips to "ILL").
                                                if (phase > 0 && phase <= 3 && nameP == temp)
                                                    SetNodeCheck(tNode, state);
                                            }
                                        }
                                    }
                                }
                            }

                            // Control, or Alt under one of the listed groups, walks every child of
                            // the grandparent and sets the first grandchild whose colName exactly
                            // equals the clicked name.
                            if (ctrDown && parent2Node != null) // если была нажата клавиша Control, то выделяем все "Uh" совпадающие по имени
                            {
                                foreach (TreeListNode child in parent2Node.Nodes)
                                {
                                    // Only the first exact match in each child is changed;
                                    // skipping nodes already in the state avoids extra
                                    // SetNodeCheck calls.
                                    var cNode = child.Nodes.FirstOrDefault(a => (a.GetValue(colName) as string) == name);
                                    if (cNode != null && cNode.CheckState != state)
                                        SetNodeCheck(cNode, state);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogFnc.LogDebug(ex, "ValuesList_NodeChanged", 3675);
            }
        }

        /// <summary>
        /// Chooses which leaves under the same root to set, using the clicked leaf's phase, tariff
        /// and base name together with the Alt and Control keys. Alt with a phase and Control
        /// widens by phase group, Alt alone matches tariff, Control alone matches phase, and with
        /// neither key only the clicked node changes.
        /// </summary>
        private void SetJaltaroChecks(TreeListNode node, CheckState chk)
        {
            // Под именем имеет ввиду не Имя\Десрипшен, а его идентификатор -
            // то, что без последних символов и номера тарифа и т.п. префиксов.
            // Например: node.GetValue(colName) -> "T3.Ua+" 
            var (Phase, Tarif, name) = GetPhaseAndTarif(node);
            bool c = ModifierKeys.HasFlag(Keys.Control);
            bool a = ModifierKeys.HasFlag(Keys.Alt);
            bool ct = c;

            // This branch needs a phase; without one, Alt has no effect here and Control falls to
            // SetCheckP with phase 0.
            if (Phase > 0 && a)
            {
                if (ct)
                {
                    // A phase 4 leaf with Alt and Control sets every leaf with the same base name,
                    // or only tariffed ones when the clicked leaf has a tariff.
                    if (Phase == 4)
                    {
                        if (Tarif == 0)
                        {
                            foreach (TreeListNode child in node.RootNode.Nodes)
                                SetCheckPT(child, name, chk);
                        }
                        else
                        {
                            foreach (TreeListNode child in node.RootNode.Nodes)
                                SetCheckPT0(child, name, chk);
                        }
                    }
                    else
                    {
                        // A phase 1–3 leaf with no tariff sets every same-named leaf except phase
                        // 4 ones.
                        if (Tarif == 0)
                        {
                            foreach (TreeListNode child in node.RootNode.Nodes)
                                SetCheckP4T(child, name, chk);
                        }
                        else
                        {
                            foreach (TreeListNode child in node.RootNode.Nodes)
                                SetCheckP4T0(child, name, chk);
                        }
                    }
                }
                else
                {
                    // Alt alone sets same-named leaves with the clicked tariff, excluding phase 4.
                    foreach (TreeListNode child in node.RootNode.Nodes)
                        SetCheckT(child, Tarif, name, chk);
                }
            }
            else if (ct)
            {
                // Control alone sets same-named leaves with the clicked phase, but only those that
                // carry a tariff.
                foreach (TreeListNode child in node.RootNode.Nodes)
                    SetCheckP(child, Phase, name, chk);
            }
        }

        /// <summary>
        /// Recursively visits leaves only and sets those whose base name and tariff match,
        /// excluding phase 4.
        /// </summary>
        private void SetCheckT(TreeListNode node, int T, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var (Phase, Tarif, bName) = GetPhaseAndTarif(node);
                if (bName == name && Tarif == T && Phase != 4)
                    SetNodeCheck(node, chk);
            }
            else
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    SetCheckT(child, T, name, chk);
                }
            }
        }

        /// <summary>
        /// Recursively sets leaves with the same base name and phase that have a non-zero tariff.
        /// </summary>
        private void SetCheckP(TreeListNode node, int ph, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var (Phase, Tarif, bName) = GetPhaseAndTarif(node);
                if (bName == name && ph == Phase && Tarif != 0)
                    SetNodeCheck(node, chk);
            }
            else
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    SetCheckP(child, ph, name, chk);
                }
            }
        }

        /// <summary>
        /// Recursively sets every leaf whose base name matches, whatever its phase or tariff.
        /// </summary>
        private void SetCheckPT(TreeListNode node, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var tuple = GetPhaseAndTarif(node);
                if (tuple.baseName == name)
                    SetNodeCheck(node, chk);
            }
            else
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    SetCheckPT(child, name, chk);
                }
            }
        }

        /// <summary>
        /// Recursively sets leaves whose base name matches, except phase 4 ones.
        /// </summary>
        private void SetCheckP4T(TreeListNode node, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var (Phase, Tarif, bName) = GetPhaseAndTarif(node);
                if (bName == name && Phase != 4)
                    SetNodeCheck(node, chk);
            }
            else
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    SetCheckP4T(child, name, chk);
                }
            }
        }

        /// <summary>
        /// Recursively sets leaves whose base name matches and whose tariff is not 0.
        /// </summary>
        private void SetCheckPT0(TreeListNode node, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var tuple = GetPhaseAndTarif(node);
                if (tuple.baseName == name && tuple.Tarif != 0)
                    SetNodeCheck(node, chk);
            }
            else
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    SetCheckPT0(child, name, chk);
                }
            }
        }
    }
}
