/*
 * Edits a register map held in cs.list, where each Set has its own list of Items, and each Set and
 * Item keeps its tree node in n. Map changes here update both the model and the tree tl, then call
 * SetMapsName, SetUDPmessage and Refresh104. LoadFromTextM and SaveToTextM turn the map into, and
 * back from, semicolon-separated text: % starts a comment, a $SET$ line selects a set slot, each
 * following line adds an item, and % inside names is written as #PERCENT#. Selecting a node fills
 * the editors and the pendingItem copy, and Apply copies that copy into the item. The GUI flag and
 * ignoreSelectionChange make change handlers return early while code itself updates editors or
 * selection.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types.MM;
using Resources;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_MM : AbstractSettingUniPanel
    {
        /// <summary>
        /// Rebuilds the map from text. It first empties every set, then reads each line. Only lines
        /// with a ';' that split into exactly six fields count. A $SET$ line picks the set that
        /// later lines fill, and any other six-field line becomes an item of that set. Lines that
        /// match neither are skipped without notice.
        /// </summary>
        private void LoadFromTextM(string s)
        {
            try
            {
                // GUI is true while code fills the editors, and loading must not run during that.
                if (GUI)
                    return;

                if (string.IsNullOrEmpty(s))
                    return;

                Set set = null;

                string[] lines = s.Split('\n');

                // Layout stays suspended for the rebuild. ResumeLayout sits after the catch, so it
                // also runs when a line throws.
                tl.SuspendLayout();

                //ak je mapa nacitana, vymazat vsetko
                {
                    // The sets stay in cs.list and only their contents are reset. This keeps the
                    // slot numbers written by SaveToTextM valid as indexes here.
                    for (int si = 0; si < cs.list.Count; si++)
                    {
                        set = cs.list[si];

                        //odstranit itemy z gui
                        for (int ii = 0; ii < set.list.Count; ii++)
                            tl.Nodes.Remove(set.list[ii].n as TreeListNode);

                        set.list.Clear();
                        set.Adr = 0;
                        set.Id = 0;
                        set.Name = "";
                    }
                }

                // Starting with no set means item lines that come before the first $SET$ line are
                // dropped.
                set = null;

                for (int i = 0; i < lines.Length; i++)
                {
                    //start of comments
                    if (!string.IsNullOrEmpty(lines[i]))
                    {
                        // Everything from '%' to the end of the line is a comment. That is why a
                        // literal % in a name is stored as #PERCENT#.
                        int j = lines[i].IndexOf('%');
                        if (j != -1)
                            lines[i] = lines[i].Remove(j);

                        if (lines[i].IndexOf(';') != -1)
                        {
                            // Splitting on '\n' leaves a '\r' at the end of CRLF lines, and it
                            // would otherwise stay in the last field.
                            lines[i] = lines[i].Replace("\r", "");
                            string[] tokens = lines[i].Split(';');
                            // Both line kinds give six fields. "3218;U3;;;;" splits into "3218",
                            // "U3" and four empty fields, and "$SET$;0;Name;3;5;" ends in an empty
                            // sixth field because of its trailing ';'.
                            if (tokens.Length == 6)
                            {
                                if (tokens[0] == "$SET$")
                                {
                                    //nastavi item ako ten na ktory bude aplikovat data
                                    int adrid = (int)Zapamatuj.ToFloat(tokens[1]);
                                    // The second field is the slot index. An index outside cs.list
                                    // throws, and the catch below then ends the load, keeping only
                                    // the lines read before it.
                                    set = cs.list[adrid];
                                    set.Name = tokens[2].Replace("#PERCENT#", "%");
                                    set.Id = (int)Zapamatuj.ToFloat(tokens[3]);
                                    // In DeviceOnly mode every address is forced to 0, both here
                                    // and for items.
                                    set.Adr = DeviceOnly ? 0 : (int)Zapamatuj.ToFloat(tokens[4]);
                                }
                                else if (set != null)
                                {
                                    //ak je este nejake set, pridaj item
                                    Item item = new Item();
                                    // The item takes its address from the set chosen by the last
                                    // $SET$ line, not from the item line.
                                    item.Adr = DeviceOnly ? 0 : set.Adr;
                                    item.Reg = (int)Zapamatuj.ToFloat(tokens[0]);
                                    item.Name = tokens[1].Replace("#PERCENT#", "%");
                                    item.Unit = tokens[2].Replace("#PERCENT#", "%");
                                    item.Fnc = (int)Zapamatuj.ToFloat(tokens[3]);
                                    item.Convert = cs.GetConvertion(tokens[4]);
                                    item.Mul = Zapamatuj.ToFloat(tokens[5]);
                                    // 0 becomes the default function 4. SaveToTextM writes 4 as an
                                    // empty field, so the two sides agree on the default.
                                    if (item.Fnc == 0)
                                        item.Fnc = 4;
                                    // A multiplier of 0 becomes 1, the value SaveToTextM writes as
                                    // an empty field.
                                    if (item.Mul == 0)
                                        item.Mul = 1;
                                    set.list.Add(item);

                                    //pridanie do gridu
                                    TreeListNode m1 = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
                                    m1.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
                                    m1.Tag = cs;
                                    set.list[set.list.Count - 1].n = m1;
                                }
                            }
                        }
                    }
                }

                // Set captions are refreshed after all lines are read, so they show the final item
                // count and name. Sets the text did not mention are refreshed too.
                for (int si = 0; si < cs.list.Count; si++)
                {
                    set = cs.list[si];
                    (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                }

                SetMapsName();
                SetUDPmessage();
                Refresh104();
            }
            catch (Exception ex)
            {
                // A parse error is shown to the user, not logged. Items added before the failing
                // line stay in the map.
                AdvancedMessageBox.Show(ex.ToString(), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            tl.ResumeLayout();
        } //LoadFromText

        /// <summary>
        /// Writes the map in the format LoadFromTextM reads. It returns "" when GUI is set or when
        /// anything throws, and in that case the exception is logged.
        /// </summary>
        private string SaveToTextM()
        {
            try
            {
                if (GUI)
                    return "";

                string s = "";
                string conversionsList = "";

                //zostav zoznam podporovanych konversii
                {
                    // Conversion codes 0 to 99 are probed, and every code whose name is not "N/A"
                    // is listed in the header comment.
                    for (int idE = 0; idE < 100; idE++)
                    {
                        // This local cs hides the field, which is why the field is reached as
                        // this.cs inside the loop.
                        string cs = this.cs.GetConvertion(idE);

                        if (cs == "N/A")
                            continue;

                        conversionsList += cs + ", ";
                    }
                }

                s = "";

                // Every header line starts with %, so LoadFromTextM strips them all. The example
                // lines are comments too and load nothing.
                s = "%ModBus Master register description file\r\n" +
                    "%Comments starts with %\r\n" +
                    "\r\n" +
                    "%Columns description:\r\n" +
                    "%Register (mandatory)\r\n" +
                    "%Name (optional, default = \")\r\n" +
                    "%Unit (optional, default = \")\r\n" +
                    "%Function (optional, default = 4)\r\n" +
                    "%Conversion (optional, default = float (be), possible conversions: " + conversionsList + ")\r\n" +
                    "%Multiplier (optional, default = 1.0)\r\n" +
                    "\r\n" +
                    "%Examples:\r\n" +
                    "%3214;U1;V;4;uint16 (be);1\r\n" +
                    "%3216;U2; ; ;        ;\r\n" +
                    "%3218;U3;;;;\r\n" +
                    "%3219;I1; ; ;int8    ;\r\n\r\n";

                s += "%Register;Name;Unit;Function;Conversion;Multiplier\r\n";
                string l = "";
                for (int setid = 0; setid < cs.list.Count; setid++)
                {
                    Set set = cs.list[setid];

                    // A set with no items is not written at all, so its name, Id and address are
                    // lost on the next load, which resets every set first.
                    if (set.list.Count == 0)
                        continue;

                    l = "";
                    l += "$SET$;";
                    // The slot index is written, not the Id, because LoadFromTextM uses this field
                    // to index cs.list.
                    l += setid.ToString() + ";";
                    l += set.Name.Replace("%", "#PERCENT#") + ";";
                    l += set.Id.ToString() + ";";
                    l += set.Adr.ToString() + ";";

                    // The trailing ';' after the address gives the $SET$ line the six fields
                    // LoadFromTextM requires.
                    s += l + "\r\n";

                    for (int i = 0; i < set.list.Count; i++)
                    {
                        Item item = set.list[i];

                        l = "";
                        l += item.Reg.ToString() + ";";
                        l += item.Name.Replace("%", "#PERCENT#") + ";";
                        l += item.Unit.Replace("%", "#PERCENT#") + ";";
                        // Default values are written as empty fields. An item with register 3214,
                        // name U1, unit V, function 4, conversion 4 and multiplier 1 becomes
                        // "3214;U1;V;;;".
                        l += (item.Fnc == 4 ? "" : item.Fnc.ToString()) + ";";
                        l += (item.Convert == 4 ? "" : cs.GetConvertion(item.Convert)) + ";";
                        // The last field has no trailing ';', so five separators make six fields.
                        l += (item.Mul == 1 ? "" : item.Mul.ToString());

                        s += l + "\r\n";
                    }
                    s += "\r\n";
                }

                return s;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return "";
        } //SaveToTextM
        /// <summary>
        /// Empties every set the same way LoadFromTextM does and refreshes each set caption. The
        /// sets themselves stay in cs.list. Exceptions are swallowed so the refresh calls and
        /// ResumeLayout still run.
        /// </summary>
        private void bMapClearAll_Click(object sender, EventArgs e)
        {
            tl.SuspendLayout();
            try
            {
                //ak je mapa nacitana, vymazat vsetko
                for (int si = 0; si < cs.list.Count; si++)
                {
                    Set set = cs.list[si];

                    //odstranit itemy z gui
                    for (int ii = 0; ii < set.list.Count; ii++)
                        tl.Nodes.Remove(set.list[ii].n as TreeListNode);

                    set.list.Clear();
                    set.Adr = 0;
                    set.Id = 0;
                    set.Name = "";
                    (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                }
            }
            catch { }

            SetMapsName();
            SetUDPmessage();
            Refresh104();

            tl.ResumeLayout();
        }//bMapClearAll_Click

        /// <summary>
        /// Copies only when the selected node resolves to an item, using the same item text that
        /// the paste paths read back.
        /// </summary>
        private void bItemCopy_Click(object sender, EventArgs e)
        {
            Item item = Getitem(nSel);
            if (item == null)
                return;
            ClipboardSetText(SaveToTextItem(item));
        }//bItemCopy_Click
        /// <summary>
        /// The new item goes to the end of the set that owns the selected item, not next to it. Its
        /// address comes from that set, or is 0 in DeviceOnly mode.
        /// </summary>
        private void bItemPaste_Click(object sender, EventArgs e)
        {
            Item item = Getitem(nSel);
            Set set = Getset(item);
            if (set == null)
                return;
            Item nitem = (LoadFromTextItem(ClipboardGetText(), DeviceOnly ? 0 : set.Adr));
            if (nitem == null)
                return;
            set.list.Add(nitem);

            TreeListNode m1 = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
            m1.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
            m1.Tag = cs;
            set.list[set.list.Count - 1].n = m1;
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }//bItemPaste_Click
        /// <summary>
        /// Works only for two or more selected nodes. If any of them is not an item, nothing is
        /// copied at all, because the loop returns before the clipboard is set.
        /// </summary>
        private void bMScopy_Click(object sender, EventArgs e)
        {
            if (tl.Selection.Count < 2)
                return;

            Item item = null;
            TreeListNode node;
            string s = "";

            string l = "";

            for (int i = 0; i < tl.Selection.Count; i++)
            {
                node = tl.Selection[i];
                item = Getitem(node);
                if (item == null)
                    return;

                l = SaveToTextItem(item);
                s = s + l;
            }

            ClipboardSetText(s);
        }//bMScopy_Click
        /// <summary>
        /// The loop removes the items from their sets but leaves the tree nodes alone, so
        /// tl.Selection keeps its order while being indexed. DeleteSelectedNodes then removes all
        /// those nodes in one call.
        /// </summary>
        private void bMSdelete_Click(object sender, EventArgs e)
        {
            if (tl.Selection.Count < 2)
                return;

            // A delete that arrives while code is already changing the selection is ignored.
            if (ignoreSelectionChange)
                return;

            // ignoreSelectionChange makes tl_SelectionChanged return early while nodes are removed, so the panel is
            // not rebuilt in the middle of the loop.
            ignoreSelectionChange = true;
            tl.BeginUpdate();

            try
            {
                Item item;
                Set set;
                TreeListNode node;
                for (int i = 0; i < tl.Selection.Count; i++)
                {
                    node = tl.Selection[i];
                    item = Getitem(node);
                    set = Getset(item);
                    if (item != null && set != null)
                    {
                        set.list.Remove(item);
                        (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                    }
                }

                tl.DeleteSelectedNodes();
                SetMapsName();
                SetUDPmessage();
                Refresh104();
            }
            catch { }

            // EndUpdate and the ignoreSelectionChange reset sit outside the try, so the tree is released even when
            // deletion throws.
            tl.EndUpdate();
            ignoreSelectionChange = false;
        }//bMSdelete_Click

        /// <summary>
        /// Appends a register to the set of the selected item and focuses its node. With no item in
        /// the set it gets defaults. Otherwise it copies the set's last item and moves past it: if
        /// GetPRbyETtype returns 2 for that item's conversion, last register 3214 gives 3216.
        /// </summary>
        private void bRnew_Click(object sender, EventArgs e)
        {
            Item it = Getitem(nSel);
            Set set = Getset(it);
            if (set == null)
                return;

            // Clearing it makes the template the last item of the set, not the item that was
            // selected.
            it = null;

            if (set.list.Count > 0)
                it = set.list[set.list.Count - 1];

            Item m1 = new Item();
            m1.Adr = DeviceOnly ? 0 : set.Adr;

            m1.Convert = 0;
            m1.Fnc = 4;
            m1.Mul = 1;
            m1.Name = "";
            m1.Reg = 0;
            m1.Unit = "";

            if (it != null)
            {
                m1.Name = it.Name;
                m1.Unit = it.Unit;
                m1.Mul = it.Mul;
                m1.Fnc = it.Fnc;
                m1.Convert = it.Convert;
                m1.Reg = it.Reg + cs.GetPRbyETtype(it.Convert);
            }

            set.list.Add(m1);

            TreeListNode m2 = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
            m2.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
            m2.Tag = cs;
            set.list[set.list.Count - 1].n = m2;
            tl.SetFocusedNode(m2);
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }//bRnew_Click
        /// <summary>
        /// Removes the selected item from both the tree and its set, then refreshes the set caption
        /// so its count stays right.
        /// </summary>
        private void bRremove_Click(object sender, EventArgs e)
        {
            Item item = Getitem(nSel);
            Set set = Getset(item);
            if (set == null)
                return;

            tl.Nodes.Remove(item.n as TreeListNode);
            set.list.Remove(item);
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }//bRremove_Click

        /// <summary>
        /// A register edit goes through MRn_ChangeEvent with the current name, so all editors are
        /// read into pendingItem again.
        /// </summary>
        private void tRr_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI)
                return;

            if (Getitem(nSel) == null)
                return;

            MRn_ChangeEvent(tRn.Text);
        }
        /// <summary>
        /// Reads every register editor into pendingItem and shows a preview. With name U1, register
        /// 3214 and conversion text "uint16 (be)" it shows "U1 @ 3214 uint16 (be)", and "N/A"
        /// replaces an empty name. Apply is then enabled.
        /// </summary>
        private void MRn_ChangeEvent(string text)//MemoEdit
        {
            if (GUI)
                return;

            if (Getitem(nSel) == null)
                return;

            // Edits go only into the pending copy, pendingItem. The item itself changes only when bItemApply
            // copies pendingItem across.
            pendingItem.Name = text;
            pendingItem.Reg = (int)Zapamatuj.ToFloat(tRr.Text);
            pendingItem.Unit = tRu.Text;
            pendingItem.Convert = cs.GetConvertion(cRc.Text);
            pendingItem.Fnc = (int)Zapamatuj.ToFloat(tRf.Text);
            pendingItem.Mul = Zapamatuj.ToFloat(tRk.Text);

            // The name can come from another editor, so tRn is updated only when it differs, which
            // avoids a needless change event.
            if (text != tRn.Text)//MemoEdit
                tRn.Text = text;

            tItemResult.Text = string.Format("{0} @ {1} {2}", string.IsNullOrEmpty(tRn.Text) ? "N/A" : tRn.Text, (int)Zapamatuj.ToFloat(tRr.Text), cRc.Text);

            bItemApply.Enabled = true;
        } //MRn_ChangeEvent
        /// <summary>
        /// Copies the pending values into the selected item and refreshes its node caption. Edits
        /// are lost if the selection moves before Apply, because tl_SelectionChanged refills
        /// pendingItem from the new item.
        /// </summary>
        private void bItemApply_Click(object sender, EventArgs e)
        {
            if (GUI)
                return;

            Item item = Getitem(nSel);
            if (item == null)
                return;

            // The name comes from tRn. MRn_ChangeEvent keeps tRn and pendingItem.Name the same.
            item.Name = tRn.Text;
            item.Reg = pendingItem.Reg;
            item.Unit = pendingItem.Unit;
            item.Convert = pendingItem.Convert;
            item.Fnc = pendingItem.Fnc;
            item.Mul = pendingItem.Mul;
            (item.n as TreeListNode).SetValue(tl.Columns[0], GetItemName(item));
            SetMapsName();
            SetUDPmessage();
            Refresh104();

            //nothing changed, disable
            bItemApply.Enabled = false;
        } //bItemApply_Click


        /// <summary>
        /// Keyboard shortcuts on the tree. Delete removes the selection. Ctrl+C and Ctrl+V copy and
        /// paste, with a different path for a set node and an item node. Ctrl+Up and Ctrl+Down call
        /// bSetUp_Click and bSetDown_Click when a single node is selected.
        /// </summary>
        private void tl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (tl.Selection.Count > 1)
                {
                    bMSdelete_Click(null, null);
                }
                else
                {
                    Item item = Getitem(nSel);
                    Set set = Getset(item);

                    // No owning set was found through an item, so the selection is not an item. If
                    // it is a set node, Delete empties that set like Clear All does for one set.
                    // Either way the handler ends here.
                    if (set == null)
                    {
                        if (nSel != null)
                        {
                            set = Getset(nSel);
                            if (set != null)
                            {
                                for (int i = 0; i < set.list.Count; i++)
                                    tl.Nodes.Remove(set.list[i].n as TreeListNode);
                                set.list.Clear();
                                set.Adr = 0;
                                set.Id = 0;
                                set.Name = "";
                                (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                                SetMapsName();
                                SetUDPmessage();
                                Refresh104();
                            }
                        }
                        return;
                    }

                    tl.Nodes.Remove(item.n as TreeListNode);
                    set.list.Remove(item);
                    (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                    SetMapsName();
                    SetUDPmessage();
                    Refresh104();
                }
            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.C))
            {
                if (tl.Selection.Count > 1)
                {
                    bMScopy_Click(null, null);
                }
                else
                {
                    // The set check comes first. A set node copies the whole map through
                    // SaveToText, and an item node copies just that item.
                    if (Getset(nSel) != null)
                        ClipboardSetText(SaveToText());
                    else if (Getitem(nSel) != null)
                        bItemCopy_Click(null, null);
                }
            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V))
            {
                Set set = Getset(nSel);
                if (set != null)
                {
                    string s = ClipboardGetText();
                    if (string.IsNullOrEmpty(s))
                        return;
                    // Text starting with "%ITEM%\r\n" is item text from a copy, and each line is
                    // added to the selected set. Any other text replaces the whole map through
                    // LoadFromText.
                    if (s.StartsWith("%ITEM%\r\n"))
                    {
                        set = Getset(nSel);
                        if (set == null)
                            return;

                        string[] lines = s.Split('\n');

                        // Every line is offered to LoadFromTextItem, and any line it returns null
                        // for is skipped. The set node is expanded afterwards so the pasted items
                        // show.
                        for (int i = 0; i < lines.Length; i++)
                        {
                            Item nitem = (LoadFromTextItem(lines[i], set.Adr));
                            if (nitem != null)
                            {
                                set.list.Add(nitem);

                                TreeListNode m1 = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
                                m1.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
                                m1.Tag = cs;
                                set.list[set.list.Count - 1].n = m1;
                            }
                        }
                        (set.n as TreeListNode).Expanded = true;
                        (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                        SetMapsName();
                        SetUDPmessage();
                        Refresh104();
                    }
                    else
                    {
                        LoadFromText(s);
                    }
                }
                else if (Getitem(nSel) != null)
                {
                    bItemPaste_Click(null, null);
                }
            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.Up))
            {
                if (tl.Selection.Count > 1)
                    return;
                bSetUp_Click(null, null);
            }
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.Down))
            {
                if (tl.Selection.Count > 1)
                    return;
                bSetDown_Click(null, null);
            }
        } //tl_KeyDown

        /// <summary>
        /// Sends the RESET_UDP_MD reset command to the device and reports success or failure
        /// through BackGroudInfo.
        /// </summary>
        private void bUDPsendD_Click(object sender, EventArgs e)
        {
            if (devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_UDP_MD))
                devM.BackGroudInfo = new BackGroundInfo(GlobalTR.Complete);
            else
                devM.BackGroudInfo = new BackGroundInfo(GlobalTR.OperationFail, true);
        }//bUDPsendD_Click

        /// <summary>
        /// Shows the editor groups that match the focused node. With several nodes selected, it
        /// first deselects every set node and every non-item node, so a multi-selection holds only
        /// items.
        /// </summary>
        private void tl_SelectionChanged(object sender, EventArgs e)
        {
            if (ignoreSelectionChange)
                return;

            Set set;
            Item item;

            if (tl.Selection.Count > 1)
            {
                // ignoreSelectionChange blocks re-entry, because each Selected = false raises SelectionChanged again.
                ignoreSelectionChange = true;
                try
                {
                    for (int i = 0; i < tl.Selection.Count; i++)
                    {
                        TreeListNode node = tl.Selection[i];

                        set = Getset(node);
                        item = Getitem(node);

                        if (set != null || item == null)//set ma vzdy prioritu
                        {
                            tl.Selection[i].Selected = false;
                            // Deselecting removes the node from tl.Selection, so the next node
                            // moves down to index i. The loop steps back so that node is not
                            // skipped.
                            i--;
                        }
                    }
                }
                catch { }
                ignoreSelectionChange = false;
            } //if (tl.Selection.Count > 1)

            // Several items still selected, or a focused node that is not selected, shows only the
            // multi-select group.
            if (tl.Selection.Count > 1 || tl.FocusedNode.Selected == false)
            {
                TCMain.Visible = false;
                gGeneral.Visible = false;
                gRegister.Visible = false;
                gMaps.Visible = false;
                gMaps2.Visible = false;
                gMultiSelect.Visible = true;
                return;
            }
            else
                gMultiSelect.Visible = false;


            nSel = tl.FocusedNode;
            // The general group shows for nSet, or for any node when nSet is null. The advanced
            // tab control follows the cAdvanced check box.
            if (tl.FocusedNode == nSet || nSet == null)
            {
                TCMain.Visible = cAdvanced.Checked;
                gGeneral.Visible = true;
            }
            else
            {
                TCMain.Visible = false;
                gGeneral.Visible = false;
            }

            if (tl.FocusedNode == nMap)
            {
                gMaps2.Visible = true;
            }
            else
            {
                gMaps2.Visible = false;
            }

            set = Getset(tl.FocusedNode);
            item = Getitem(tl.FocusedNode);

            if (set != null)
            {
                gMaps.Visible = true;
                // GUI stays true while the editors are filled, so their change handlers return
                // early. Otherwise they would overwrite pendingItem and enable Apply for an unchanged item.
                GUI = true;
                tSn.Text = set.Name;
                tSid.Text = set.Id.ToString();
                // In DeviceOnly mode the set's own address is reset to 0 here, not only in the
                // editor.
                if (DeviceOnly)
                    set.Adr = 0;
                sSda.Value = set.Adr;
                GUI = false;
            }
            else
                gMaps.Visible = false;

            // Only nodes tagged with cs are register nodes, as set when nodes are appended. For
            // these the register group shows.
            if (tl.FocusedNode.Tag == cs)
            {
                gRegister.Visible = true;

                if (item != null)
                {
                    GUI = true;
                    tRr.Text = item.Reg.ToString();
                    tRn.Text = item.Name;
                    tRu.Text = item.Unit;
                    cRc.Text = cs.GetConvertion(item.Convert);
                    tRf.Text = item.Fnc.ToString();
                    tRk.Text = item.Mul.ToString();
                    // pendingItem starts as a copy of the item. Apply stays disabled until an
                    // editor changes it.
                    pendingItem.Name = item.Name;
                    pendingItem.Reg = item.Reg;
                    pendingItem.Unit = item.Unit;
                    pendingItem.Convert = item.Convert;
                    pendingItem.Fnc = item.Fnc;
                    pendingItem.Mul = item.Mul;
                    mRn.Set(tRn.Text, tRu.Text);
                    tItemResult.Text = string.Format("{0} @ {1} {2}", string.IsNullOrEmpty(tRn.Text) ? "N/A" : tRn.Text, (int)Zapamatuj.ToFloat(tRr.Text), cRc.Text);
                    bItemApply.Enabled = false;
                    GUI = false;
                }
            }
            else
                gRegister.Visible = false;
        } //tl_SelectionChanged

        /// <summary>
        /// Opens the wizard as a modal dialog for this panel and disposes it once the dialog
        /// closes.
        /// </summary>
        private void bWizard_Click(object sender, EventArgs e)
        {
            MMwizard2 m = new MMwizard2(this);
            m.ShowDialog(this);
            m.Dispose();
        }

        private void cAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (cAdvanced.Checked)
                TCMain.Visible = true;
            else
                TCMain.Visible = false;
        }//cAdvanced_CheckedChanged

        /// <summary>
        /// Centers bWizard over the width of tl. A tree 300 wide and a button 100 wide give a left
        /// of 100, and a tree narrower than the button gives 0.
        /// </summary>
        private void tl_SizeChanged(object sender, EventArgs e)
        {
            int tmp = (tl.Width - bWizard.Width) / 2;
            if (tmp < 0) tmp = 0;

            bWizard.Left = tmp;
        }//tl_SizeChanged

        /// <summary>
        /// The interval and advanced controls are enabled only while cEnabled is checked.
        /// Unchecking it also unchecks cAdvanced, whose handler then hides TCMain.
        /// </summary>
        private void cEnabled_CheckedChanged(object sender, EventArgs e)
        {
            tInterval.Enabled = cAdvanced.Enabled = cEnabled.Checked;
            if (!cEnabled.Checked)
                cAdvanced.Checked = false;
        }//cEnabled_CheckedChanged

        private void tRn_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }//tRn_ButtonClick

        /// <summary>
        /// Spinning up from the minimum jumps straight to 1. Marking the event handled stops the
        /// normal increment from being applied on top.
        /// </summary>
        private void tInterval_Spin(object sender, SpinEventArgs e)
        {           
            DevExpress.XtraEditors.SpinEdit spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            int val = (int)spinEdit.Value;
            if (e.IsSpinUp && spinEdit.Value == spinEdit.Properties.MinValue)
            {
                spinEdit.Value = 1;
                e.Handled = true;
            }
        }//tInterval_Spin
        
        /// <summary>
        /// Index 1 enables the UDP interval and send button, and index 3 enables the sampler group.
        /// Index 3 shows only the fourth tab page, and any other index shows the first three.
        /// </summary>
        private void cUDPpush_SelectedIndexChanged(object sender, EventArgs e)
        {
            tUDPinterval.Enabled = bUDPsendD.Enabled = cUDPpush.SelectedIndex == 1;
            gSampler.Enabled = cUDPpush.SelectedIndex == 3;

            // A device that is not a sampler cannot keep index 3. Setting index 0 raises this
            // handler again, and that call applies the index-0 layout, so this call just returns.
            if (!devM.DevV.isSampler && cUDPpush.SelectedIndex == 3)
            {
                cUDPpush.SelectedIndex = 0;
                return;
            }
            if (cUDPpush.SelectedIndex == 3)
            {
                xtraTabPage1.PageVisible = false;
                xtraTabPage2.PageVisible = false;
                xtraTabPage3.PageVisible = false;
                xtraTabPage4.PageVisible = true;
                return;
            }
            else
            {
                xtraTabPage1.PageVisible = true;
                xtraTabPage2.PageVisible = true;
                xtraTabPage3.PageVisible = true;
                xtraTabPage4.PageVisible = false;
            }
        }//cUDPpush_SelectedIndexChanged
        
        /// <summary>
        /// A dEON_USB device gets the pEON panel. Any other device gets pQUADETOR, moved to pEON's
        /// location so both use the same spot.
        /// </summary>
        private void Init104()
        {
            if (devM.isD(EDeviceType.dEON_USB))
            {
                pQUADETOR.Visible = false;
                pEON.Visible = true;
            }
            else
            {
                pQUADETOR.Visible = true;
                pEON.Visible = false;
                // Both panels share one spot. pQUADETOR is moved to where pEON sits.
                pQUADETOR.Location = pEON.Location;
            }
        }//Init104

        /// <summary>
        /// Only starts timer104. Its Tick handler, as shown, just stops the timer again, so each
        /// call leads to one tick.
        /// </summary>
        private void Refresh104()
        {
            timer104.Enabled = true;
        }
        private void timer104_Tick(object sender, EventArgs e)
        {
            timer104.Enabled = false;
        }//timer104_Tick

        /// <summary>
        /// Loads the 104 settings into their controls. Version 0 loads nothing, and only version 1
        /// is read, so other versions leave the controls as they are. Errors are logged and the
        /// load stops.
        /// </summary>
        private void SetToGUI104(UniversalConfigs uni)
        {
            try
            {
                ver104 = uni.GetValue<int>(ic, "104_Ver", 0);
                if (ver104 == 0)
                    return;

                if (ver104 == 1)
                {
                    GuiHelper.setNumValueTT(n104CA, uni.GetValue<int>(ic, "104CA", 0));
                    GuiHelper.setNumValueTT(n104sOfCA, uni.GetValue<int>(ic, "104sCA", 0));
                    GuiHelper.setNumValueTT(n104sOfCOT, uni.GetValue<int>(ic, "104sCOT", 0));
                    GuiHelper.setNumValueTT(n104sOfOA, uni.GetValue<int>(ic, "104sOA", 0));
                    GuiHelper.setNumValueTT(n104Port, uni.GetValue<int>(ic, "104port", 0));
                    GuiHelper.setNumValueTT(n104K, uni.GetValue<int>(ic, "104K", 0));
                    GuiHelper.setNumValueTT(n104W, uni.GetValue<int>(ic, "104W", 0));
                    GuiHelper.setNumValueTT(n104T1, uni.GetValue<int>(ic, "104T1", 0));
                    GuiHelper.setNumValueTT(n104T2, uni.GetValue<int>(ic, "104T2", 0));
                    GuiHelper.setNumValueTT(n104T3, uni.GetValue<int>(ic, "104T3", 0));

                    // Each EON value packs three fields as bytes. % 256 takes the low byte, / 256
                    // % 256 the second and / 65536 % 256 the third, so 104Esd = 197121 (3·65536 +
                    // 2·256 + 1) gives 1, 2 and 3.
                    GuiHelper.setNumValueTT(n104EONStavD1, (uni.GetValue<int>(ic, "104Esd", 0) % 256));
                    GuiHelper.setNumValueTT(n104EONDI31, (uni.GetValue<int>(ic, "104Edi3", 0) % 256));
                    GuiHelper.setNumValueTT(n104EONDI41, (uni.GetValue<int>(ic, "104Edi4", 0) % 256));
                    GuiHelper.setNumValueTT(n104EONNes1, (uni.GetValue<int>(ic, "104Enes", 0) % 256));
                    GuiHelper.setNumValueTT(n104EONU121, (uni.GetValue<int>(ic, "104Eu12", 0) % 256));
                    GuiHelper.setNumValueTT(n104EON3P1, (uni.GetValue<int>(ic, "104E3p", 0) % 256));
                    GuiHelper.setNumValueTT(n104EON3Q1, (uni.GetValue<int>(ic, "104E3q", 0) % 256));

                    GuiHelper.setNumValueTT(n104EONStavD2, ((uni.GetValue<int>(ic, "104Esd", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EONDI32, ((uni.GetValue<int>(ic, "104Edi3", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EONDI42, ((uni.GetValue<int>(ic, "104Edi4", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EONNes2, ((uni.GetValue<int>(ic, "104Enes", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EONU122, ((uni.GetValue<int>(ic, "104Eu12", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EON3P2, ((uni.GetValue<int>(ic, "104E3p", 0) / 256) % 256));
                    GuiHelper.setNumValueTT(n104EON3Q2, ((uni.GetValue<int>(ic, "104E3q", 0) / 256) % 256));

                    GuiHelper.setNumValueTT(n104EONStavD3, ((uni.GetValue<int>(ic, "104Esd", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EONDI33, ((uni.GetValue<int>(ic, "104Edi3", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EONDI43, ((uni.GetValue<int>(ic, "104Edi4", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EONNes3, ((uni.GetValue<int>(ic, "104Enes", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EONU123, ((uni.GetValue<int>(ic, "104Eu12", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EON3P3, ((uni.GetValue<int>(ic, "104E3p", 0) / 65536) % 256));
                    GuiHelper.setNumValueTT(n104EON3Q3, ((uni.GetValue<int>(ic, "104E3q", 0) / 65536) % 256));

                    GuiHelper.setNumValueTT(n104EONpersend, uni.GetValue<int>(ic, "104Eps", 0));
                }
            }
            catch (Exception e) { log.Error(e); return; }
        }//SetToGUI104
    }
}
