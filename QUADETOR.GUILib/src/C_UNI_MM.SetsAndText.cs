/*
 * Moves a register-map configuration between a UniversalConfigs object and this panel's controls
 * and tree, and lets the user edit, reorder, copy and store the sets of register items. SetToGUI
 * reads the enable flag, intervals, UDP push, archive and sampler settings, then rebuilds the item
 * nodes under each set node. SetFromGUI writes them back, and ends with cs.SetToConf followed by
 * con.ToUni. The button handlers change cs.list in place and keep each item's n pointing at its
 * tree node, tagging nodes with cs so they can be found again; after each change they refresh the
 * summary texts. Files and the clipboard share one text format: six semicolon-separated fields per
 * line, '%' starting a comment, and a literal '%' in names or units written as #PERCENT#.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraTreeList.Nodes;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_MM : AbstractSettingUniPanel
    {
        /// <summary>
        /// Returns early when uni or devM is null. Any exception stops the filling at that point
        /// without a message, and the tree layout is still resumed after the catch.
        /// </summary>
        public override void SetToGUI(QUADETOR.Structures.UniversalConfigs uni)
        {
            if (uni == null) return;
            if (devM == null) return;
            try
            {
                tl.SuspendLayout();
                // Bit 0 of CFG is the enable flag.
                cEnabled.Checked = (uni.GetValue<byte>(ic, "CFG") & 1) == 1;
                // The stored interval counts steps of 0.2, so a stored 25 shows as 5.0; SetFromGUI
                // multiplies by 5 to reverse this.
                tInterval.Value = (decimal)uni.GetValue<Int32>(ic, "Interval") * 0.2M;
                // Only the low four bits count. The codes 0, 1, 3 and 5 map to combo indices 0 to
                // 3, and any other code falls back to index 0.
                Int32 udp = uni.GetValue<byte>(ic, "UDP_Cfg") & 15;
                switch (udp)
                {
                    case 0: default: cUDPpush.SelectedIndex = 0; break;
                    case 1: cUDPpush.SelectedIndex = 1; break;
                    case 3: cUDPpush.SelectedIndex = 2; break;
                    case 5: cUDPpush.SelectedIndex = 3; break;
                }

                tUDPid.Text = uni.GetValue<Int32>(ic, "UDP_MM_ID").ToString();
                tUDPip.Text = Lib.Zapamatuj.IPToStr(uni.GetValue<UInt32>(ic, "UDP_IP"));
                tUDPinterval.Text = (uni.GetValue<Int32>(ic, "UDP_Interval") * 0.2f).ToString();
                nUDPport.Value = uni.GetValue<decimal>(ic, "UDP_Port");

                // The UDP interval box is editable only for code 1, and the sampler group only for
                // code 5.
                tUDPinterval.Enabled = cUDPpush.SelectedIndex == 1;
                gSampler.Enabled = cUDPpush.SelectedIndex == 3;

                samplerControl1.SetToGUI(uni);

                // The lookup's default is -1, so a -1 result hides the archive tab. SetFromGUI
                // then writes no archive keys.
                if (uni.GetValue<Int32>(ic, "Arch_Cfg", -1) == -1)
                    tpArchive.PageVisible = false;
                else
                    tpArchive.PageVisible = true;

                // Bit 0 of Arch_Cfg enables archiving and bit 1 turns on max/min recording.
                cArchEnabled.Checked = (uni.GetValue<byte>(ic, "Arch_Cfg") & 1) == 1;
                cArchMaxMin.Checked = (uni.GetValue<byte>(ic, "Arch_Cfg") & 2) == 2;
                tArchInterval.Value = (decimal)uni.GetValue<Int32>(ic, "Arch_Interval") * 0.2M;

                // The check list gets one entry per con.MTVT_CNT, labelled 1 to N. It is rebuilt
                // only when that count changes, so existing check states are otherwise overwritten
                // just below.
                con.FromUni(uni);
                if (con.MTVT_CNT != clbArchSet.Items.Count)
                {
                    clbArchSet.Items.Clear();
                    for (int i = 0; i < con.MTVT_CNT; i++)
                        clbArchSet.Items.Add(i + 1);
                }

                // Bit i of Arch_Sets checks entry i. For example, sets = 5 (binary 101) checks
                // entries 1 and 3.
                int sets = uni.GetValue<Int32>(ic, "Arch_Sets");
                for (int i = 0; i < clbArchSet.Items.Count; i++)
                    clbArchSet.Items[i].CheckState = (sets & (1 << i)) == 0 ? CheckState.Unchecked : CheckState.Checked;


                // cs is refreshed before its set list is walked below.
                cs.ConfToSet();

                // Item nodes sit on the third tree level and are recognised by Tag == cs. Only
                // these are removed; the set nodes above them stay and are reused.
                for (int i = 0; i < tl.Nodes.Count; i++)//Delete old nodes
                    for (int j = 0; j < tl.Nodes[i].Nodes.Count; j++)
                        for (int k = 0; k < tl.Nodes[i].Nodes[j].Nodes.Count; k++)
                            if (tl.Nodes[i].Nodes[j].Nodes[k].Tag == cs)//contoset base node
                            {
                                tl.Nodes[i].Nodes[j].Nodes.RemoveAt(k);
                                // RemoveAt shifts the next sibling into slot k, so k is stepped
                                // back to avoid skipping it.
                                k--;
                            }

                TreeListNode n;
                TreeListNode a;
                // Walks the first con.MTVT_CNT sets of cs.list. Each item gets a child node whose
                // text is its register, whose column 0 is its display name, and whose Tag is cs.
                // The node is stored back in item.n so later removals can find it.
                for (int i = 0; i < con.MTVT_CNT; i++)
                {
                    n = cs.list[i].n as TreeListNode;
                    for (int j = 0; j < cs.list[i].list.Count; j++)
                    {
                        a = tl.AppendNode(cs.list[i].list[j].Reg.ToString(), n);
                        a.SetValue(tl.Columns[0], GetItemName(cs.list[i].list[j]));
                        a.Tag = cs;
                        cs.list[i].list[j].n = a;
                    }
                }
                // Set captions are refreshed for every set in cs.list once the items are in place.
                for (int i = 0; i < cs.list.Count; i++)//MTVT set names
                    (cs.list[i].n as TreeListNode).SetValue(tl.Columns[0], GetSetName(cs.list[i]));

                SetMapsName();
                SetUDPmessage();
                SetSamplerMessage();
                SetToGUI104(uni);
            }
            catch { }
            tl.ResumeLayout();
        }
        /// <summary>
        /// Each write goes straight into uni. If a step throws, the error is logged and shown, and
        /// the writes made before it remain.
        /// </summary>
        public override void SetFromGUI(QUADETOR.Structures.UniversalConfigs uni)
        {
            try
            {
                uni.SetValue<byte>(ic, "CFG", cEnabled.Checked ? (byte)1 : (byte)0);
                // Multiplying by 5 reverses the 0.2 scaling, and the cast truncates: 5.1 becomes
                // 25.5 and is stored as 25.
                uni.SetValue<Int32>(ic, "Interval", (Int32)(tInterval.Value * 5));

                // This is the inverse of the mapping in SetToGUI, so UDP_Cfg is always written as
                // exactly 0, 1, 3 or 5.
                switch (cUDPpush.SelectedIndex)
                {
                    case 0: default: uni.SetValue<byte>(ic, "UDP_Cfg", 0); break;
                    case 1: uni.SetValue<byte>(ic, "UDP_Cfg", 1); break;
                    case 2: uni.SetValue<byte>(ic, "UDP_Cfg", 3); break;
                    case 3: uni.SetValue<byte>(ic, "UDP_Cfg", 5); break;
                }

                // The ID text is parsed as a float and truncated to an integer.
                uni.SetValue<Int32>(ic, "UDP_MM_ID", (Int32)Lib.Zapamatuj.ToFloat(tUDPid.Text));
                uni.SetValue<UInt32>(ic, "UDP_IP", Lib.Zapamatuj.IPFromStr(tUDPip.Text));
                // The interval text uses the same 0.2 step as the other intervals, so 1.0 is
                // stored as 5.
                uni.SetValue<Int32>(ic, "UDP_Interval", (Int32)(Lib.Zapamatuj.ToFloat(tUDPinterval.Text) * 5));
                uni.SetValue<Int32>(ic, "UDP_Port", (Int32)nUDPport.Value);

                samplerControl1.SetFromGUI(uni);

                // Archive keys are written only when the tab is visible, which means Arch_Cfg was
                // present when the panel was loaded.
                if (tpArchive.PageVisible)
                {
                    int tmp = 0;
                    if (cArchEnabled.Checked) tmp |= 1;
                    if (cArchMaxMin.Checked) tmp |= 2;
                    uni.SetValue<byte>(ic, "Arch_Cfg", (byte)tmp);
                    uni.SetValue<Int32>(ic, "Arch_Interval", (Int32)(tArchInterval.Value * 5));
                    tmp = 0;
                    // Checked entry i sets bit i, which is the inverse of the reading loop in
                    // SetToGUI.
                    for (int i = 0; i < clbArchSet.Items.Count; i++)
                        if (clbArchSet.Items[i].CheckState == CheckState.Checked)
                            tmp |= 1 << i;
                    uni.SetValue<Int32>(ic, "Arch_Sets", tmp);
                }
                // Order matters here: the set edits go into con through cs.SetToConf first, and
                // only then does con.ToUni write con into uni.
                SetFromGUI104(uni);
                cs.SetToConf();
                con.ToUni(uni);
            }
            catch (Exception e)
            {
                log.Error(e);
                AdvancedMessageBox.Show(e.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        private void tsEdit_Click(object sender, EventArgs e)
        {
        }
        private void tsLoad_Click(object sender, EventArgs e)
        {
        }
        private void tsSave_Click(object sender, EventArgs e)
        {
        }
        private void tsClear_Click(object sender, EventArgs e)
        {
        }
        private void tl_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }
        /// <summary>
        /// The context menu opens on a right click only while the selected node is nMap.
        /// </summary>
        private void tl_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                if (nSel == nMap)
                    menuMM.Show(Cursor.Position);
        }

        /// <summary>
        /// Appends one item to the selected set. With an empty set it uses the defaults below
        /// (function 4, multiplier 1, register 0). Otherwise it copies the last item and moves the
        /// register on by that item's conversion width: if old.Reg is 3214 and GetPRbyETtype
        /// returns 2, the new item gets 3216.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {
            QUADETOR.Types.MM.Set set = Getset(nSel);
            if (set == null) return;

            QUADETOR.Types.MM.Item old = null;
            if (set.list.Count > 0)
                old = set.list[set.list.Count - 1];

            QUADETOR.Types.MM.Item item = new QUADETOR.Types.MM.Item();
            // When DeviceOnly is set, every item address is forced to 0; otherwise the item takes
            // the set's address.
            item.Adr = DeviceOnly ? 0 : set.Adr;
            item.Convert = 0;
            item.Fnc = 4;
            item.Mul = 1;
            item.Name = "";
            item.Reg = 0;
            item.Unit = "";

            if (old != null)
            {
                item.Name = old.Name;
                item.Unit = old.Unit;
                item.Mul = old.Mul;
                item.Fnc = old.Fnc;
                item.Convert = old.Convert;
                item.Reg = old.Reg + cs.GetPRbyETtype(old.Convert);
            }
            set.list.Add(item);
            TreeListNode n;
            // The new node goes under the set's node, tagged with cs, so SetToGUI's cleanup will
            // treat it as an item node.
            n = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
            n.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
            n.Tag = cs;
            set.list[set.list.Count - 1].n = n;
            (set.n as TreeListNode).Expanded = true;
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }
        /// <summary>
        /// Clears every item of the selected set, whichever node is selected. Each item's tree node
        /// is removed before the list is emptied.
        /// </summary>
        private void bRemove_Click(object sender, EventArgs e)
        {
            QUADETOR.Types.MM.Set set = Getset(nSel);
            QUADETOR.Types.MM.Item item = Getitem(nSel);

            if (set == null)
                return;
            for (int i = 0; i < set.list.Count; i++)
                tl.Nodes.Remove(set.list[i].n as TreeListNode);
            set.list.Clear();

            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }

        /// <summary>
        /// Opens in the "example" folder next to the executable. The whole file text goes to
        /// LoadFromText, which replaces the selected set's items.
        /// </summary>
        private void bLoadFromFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog o = new OpenFileDialog();
                o.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + "\\example";
                o.Filter = QUADETOR.Types.ExtFilter.QuadetorMMset;
                if (o.ShowDialog() == DialogResult.OK)
                {
                    StreamReader r = new StreamReader(o.FileName);
                    LoadFromText(r.ReadToEnd());
                    r.Close();
                    r.Dispose();
                }
            }
            catch (Exception ee)
            {
                AdvancedMessageBox.Show(ee.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// The suggested name is built from the selected set, for example "Meter_Id(3)_Adr(1)".
        /// Errors are only logged, not shown.
        /// </summary>
        private void bSaveToFile_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog o = new SaveFileDialog())
                {
                    o.Filter = QUADETOR.Types.ExtFilter.QuadetorMMset;
                    QUADETOR.Types.MM.Set a = Getset(nSel);
                    if (a != null)
                        o.FileName = a.Name + "_Id(" + a.Id.ToString() + ")_Adr(" + a.Adr.ToString() + ")";
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        StreamWriter w = File.CreateText(o.FileName);
                        w.Write(SaveToText());
                        w.Close();
                        w.Dispose();
                    }
                }
            }
            catch (Exception ee)
            {
                log.Error(ee);
            }
        }
        /// <summary>
        /// Reads a whole map file and passes its text to LoadFromTextM.
        /// </summary>
        private void bLoadFromFileM_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog o = new OpenFileDialog();
                o.Filter = QUADETOR.Types.ExtFilter.QuadetorMMmap;
                if (o.ShowDialog() == DialogResult.OK)
                {
                    StreamReader r = new StreamReader(o.FileName);
                    LoadFromTextM(r.ReadToEnd());
                    r.Close();
                    r.Dispose();
                }
            }
            catch (Exception ee)
            {
                AdvancedMessageBox.Show(ee.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        private void bSaveToFileM_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog o = new SaveFileDialog())
                {
                    o.Filter = QUADETOR.Types.ExtFilter.QuadetorMMmap;
                    // The suggested file name is "MM_" followed by the device's identify string.
                    o.FileName = "MM_" + devM.ident.IdentifyString;
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        StreamWriter w = File.CreateText(o.FileName);
                        w.Write(SaveToTextM());
                        w.Close();
                        w.Dispose();
                    }
                }
            }
            catch (Exception ee)
            {
                log.Error(ee);
            }
        }

        /// <summary>
        /// Copies the selected set in the same text form as a set file.
        /// </summary>
        private void bSetCopy_Click(object sender, EventArgs e)
        {
            ClipboardSetText(SaveToText());
        }
        /// <summary>
        /// Clipboard text that begins with the item marker is appended to the selected set without
        /// clearing it. Any other text replaces the set's items through LoadFromText.
        /// </summary>
        private void bSetPaste_Click(object sender, EventArgs e)
        {
            string s = ClipboardGetText();
            if (string.IsNullOrEmpty(s))
                return;
            if (s.StartsWith("%ITEM%\r\n"))//added without file load to other
            {
                QUADETOR.Types.MM.Set set = Getset(nSel);
                if (set == null)
                    return;
                // After splitting on '\n', the marker line becomes "%ITEM%\r". LoadFromTextItem
                // cuts it at its leading '%', finds no ';' and returns null, so the line is
                // skipped.
                string[] ss = s.Split(new char[] { '\n' });
                QUADETOR.Types.MM.Item item;
                for (int i = 0; i < ss.Length; i++)
                {
                    item = LoadFromTextItem(ss[i], DeviceOnly ? 0 : set.Adr);
                    if (item == null) continue;
                    set.list.Add(item);
                    TreeListNode n;
                    n = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
                    n.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
                    n.Tag = cs;
                    set.list[set.list.Count - 1].n = n;
                }
                (set.n as TreeListNode).Expanded = true;
                (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                SetMapsName();
                SetUDPmessage();
                Refresh104();
                return;
            }
            LoadFromText(s);
        }
        /// <summary>
        /// Swaps the selected set with the next one. The set objects and their nodes stay in place
        /// and only their contents move. Name, Adr and Id are exchanged through the two temporary
        /// sets, and the items are swapped by serialising both sets first, clearing both, then
        /// re-parsing crosswise. Selection then moves to the lower node, which now holds the moved
        /// content.
        /// </summary>
        private void bSetDown_Click(object sender, EventArgs e)
        {
            try
            {
                QUADETOR.Types.MM.Set ss = Getset(nSel);
                QUADETOR.Types.MM.Set dds = null;
                QUADETOR.Types.MM.Set ts = new QUADETOR.Types.MM.Set();
                QUADETOR.Types.MM.Set tds = new QUADETOR.Types.MM.Set();
                if (ss == null)
                    return;
                // Nothing happens with fewer than two sets, or when the last set is selected.
                if (cs.list.Count < 2)
                    return;
                if (ss == cs.list[cs.list.Count - 1])
                    return;
                dds = cs.list[cs.list.IndexOf(ss) + 1];
                // Both texts must be captured before the lists are cleared below.
                string s1 = SaveToText(ss);
                string s2 = SaveToText(dds);
                CopySet(ts, ss);
                CopySet(tds, dds);
                CopySet(ss, tds);
                CopySet(dds, ts);
                for (int i = 0; i < ss.list.Count; i++)
                    tl.Nodes.Remove(ss.list[i].n as TreeListNode);
                ss.list.Clear();
                for (int i = 0; i < dds.list.Count; i++)
                    tl.Nodes.Remove(dds.list[i].n as TreeListNode);
                dds.list.Clear();
                PasteSet(s2, ss);
                PasteSet(s1, dds);
                SetMapsName();
                SetUDPmessage();
                Refresh104();
                (dds.n as TreeListNode).Selected = true;
            }
            catch { }
        }
        /// <summary>
        /// Mirrors bSetDown but swaps with the previous set, and it has no exception guard.
        /// </summary>
        private void bSetUp_Click(object sender, EventArgs e)
        {
            QUADETOR.Types.MM.Set ss = Getset(nSel);
            QUADETOR.Types.MM.Set dds = null;
            QUADETOR.Types.MM.Set ts = new QUADETOR.Types.MM.Set();
            QUADETOR.Types.MM.Set tds = new QUADETOR.Types.MM.Set();
            if (ss == null)
                return;
            if (cs.list.Count < 2)
                return;
            if (ss == cs.list[0])
                return;
            dds = cs.list[cs.list.IndexOf(ss) - 1];
            string s1 = SaveToText(ss);
            string s2 = SaveToText(dds);
            CopySet(ts, ss);
            CopySet(tds, dds);
            CopySet(ss, tds);
            CopySet(dds, ts);
            for (int i = 0; i < ss.list.Count; i++)
                tl.Nodes.Remove(ss.list[i].n as TreeListNode);
            ss.list.Clear();
            for (int i = 0; i < dds.list.Count; i++)
                tl.Nodes.Remove(dds.list[i].n as TreeListNode);
            dds.list.Clear();
            PasteSet(s2, ss);
            PasteSet(s1, dds);
            (dds.n as TreeListNode).Selected = true;
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }
        /// <summary>
        /// Copies only the header fields; the item list is left alone. The address becomes 0 when
        /// DeviceOnly is set.
        /// </summary>
        public void CopySet(QUADETOR.Types.MM.Set setD, QUADETOR.Types.MM.Set setS)
        {
            setD.Name = setS.Name;
            setD.Adr = DeviceOnly ? 0 : setS.Adr;
            setD.Id = setS.Id;
        }
        /// <summary>
        /// Appends the parsed items to the set without clearing it first, so the caller must clear
        /// it. Comment and header lines come back as null from LoadFromTextItem and are skipped.
        /// </summary>
        private void PasteSet(string s, QUADETOR.Types.MM.Set set)
        {
            string[] ss = s.Split(new char[] { '\n' });
            QUADETOR.Types.MM.Item item;
            for (int i = 0; i < ss.Length; i++)
            {
                item = LoadFromTextItem(ss[i], DeviceOnly ? 0 : set.Adr);
                if (item == null) continue;
                set.list.Add(item);
                TreeListNode n;
                n = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
                n.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
                n.Tag = cs;
                set.list[set.list.Count - 1].n = n;
            }
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
        }
        /// <summary>
        /// The handler does nothing while GUI is set. With DeviceOnly, the editor is reset to 0
        /// before its value is read, so the set address stays 0.
        /// </summary>
        private void tSda_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI)
                return;
            if (DeviceOnly)
                sSda.Value = decimal.Zero;
            QUADETOR.Types.MM.Set set = Getset(nSel);
            if (set == null)
                return;
            set.Adr = (int)sSda.Value;
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }
        private void tSn_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI)
                return;
            QUADETOR.Types.MM.Set set = Getset(nSel);
            if (set == null)
                return;
            set.Name = tSn.Text;
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }
        private void tSid_EditValueChanged(object sender, EventArgs e)
        {
            if (GUI)
                return;
            QUADETOR.Types.MM.Set set = Getset(nSel);
            if (set == null)
                return;
            // The Id text is parsed as a float and truncated.
            set.Id = (int)Lib.Zapamatuj.ToFloat(tSid.Text);
            (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
            SetMapsName();
            SetUDPmessage();
            Refresh104();
        }

        // -------- Load & Save ----------
        private QUADETOR.Types.MM.Item LoadFromTextItem(string s, int Adr)
        {
            // Parses one line in the form Reg;Name;Unit;Function;Conversion;Multiplier. It strips
            // an optional item marker, cuts everything from the first '%', and needs exactly six
            // fields, otherwise it returns null. A function that parses to 0 becomes 4, and a
            // multiplier that parses to 0 becomes 1.
            if (string.IsNullOrEmpty(s))
                return null;
            if (s.StartsWith("%ITEM%\r\n"))
                s = s.Remove(0, "%ITEM%\r\n".Length);
            if (string.IsNullOrEmpty(s))
                return null;
            // Because '%' starts a comment, a literal percent sign only survives as #PERCENT#,
            // which is turned back into '%' below.
            int indx = s.IndexOf('%');
            if (indx != -1)
                s = s.Remove(indx);
            if (s.IndexOf(';') == -1)
                return null;
            s = s.Replace("\r", "");
            string[] ss = s.Split(new char[] { ';' });
            // For example, "3219;I1; ; ;int8    ;" has six fields and is accepted, while
            // "3214;U1;V;4" has four and is rejected.
            if (ss.Length != 6)
                return null;
            QUADETOR.Types.MM.Item item = new QUADETOR.Types.MM.Item();
            item.Adr = Adr;
            item.Reg = (int)Lib.Zapamatuj.ToFloat(ss[0]);
            item.Name = ss[1].Replace("#PERCENT#", "%");
            item.Unit = ss[2].Replace("#PERCENT#", "%");
            item.Fnc = (int)Lib.Zapamatuj.ToFloat(ss[3]);
            item.Convert = cs.GetConvertion(ss[4]);
            item.Mul = Lib.Zapamatuj.ToFloat(ss[5]);
            if (item.Fnc == 0) item.Fnc = 4;
            if (item.Mul == 0) item.Mul = 1;
            return item;
        }
        /// <summary>
        /// Replaces the set's items with the valid lines of s. It does nothing while GUI is set,
        /// for a null set, or for empty text. Errors are shown with their full text, and the layout
        /// is resumed afterwards.
        /// </summary>
        public void LoadFromText(string s, QUADETOR.Types.MM.Set set)
        {
            if (GUI)
                return;
            if (set == null)
                return;
            if (string.IsNullOrEmpty(s))
                return;
            try
            {
                bool isClear = true;
                string[] ss = s.Split(new char[] { '\n' });
                tl.SuspendLayout();
                for (int i = 0; i < ss.Length; i++)
                {
                    if (string.IsNullOrEmpty(ss[i])) continue;
                    int indx = ss[i].IndexOf('%');
                    if (indx != -1)
                        ss[i] = ss[i].Remove(indx);
                    if (ss[i].IndexOf(';') == -1) continue;
                    ss[i] = ss[i].Replace("\r", "");
                    string[] s1 = ss[i].Split(new char[] { ';' });
                    if (s1.Length != 6) continue;

                    // Clearing waits for the first valid line, so text with no valid line leaves
                    // the existing items untouched.
                    if (isClear)
                    {
                        isClear = false;
                        for (int j = 0; j < set.list.Count; j++)
                            tl.Nodes.Remove(set.list[j].n as TreeListNode);
                        set.list.Clear();
                    }
                    QUADETOR.Types.MM.Item item = new QUADETOR.Types.MM.Item();
                    item.Adr = DeviceOnly ? 0 : set.Adr;
                    item.Reg = (int)Lib.Zapamatuj.ToFloat(s1[0]);
                    item.Name = s1[1].Replace("#PERCENT#", "%");
                    item.Unit = s1[2].Replace("#PERCENT#", "%");
                    item.Fnc = (int)Lib.Zapamatuj.ToFloat(s1[3]);
                    item.Convert = cs.GetConvertion(s1[4]);
                    item.Mul = Lib.Zapamatuj.ToFloat(s1[5]);
                    if (item.Fnc == 0) item.Fnc = 4;
                    if (item.Mul == 0) item.Mul = 1;
                    set.list.Add(item);
                    TreeListNode n;
                    n = tl.AppendNode(set.list[set.list.Count - 1].Reg.ToString(), set.n as TreeListNode);
                    n.SetValue(tl.Columns[0], GetItemName(set.list[set.list.Count - 1]));
                    n.Tag = cs;
                    set.list[set.list.Count - 1].n = n;
                }
                (set.n as TreeListNode).Expanded = true;
                (set.n as TreeListNode).SetValue(tl.Columns[0], GetSetName(set));
                SetMapsName();
                SetUDPmessage();
                Refresh104();
            }
            catch (Exception e)
            {
                AdvancedMessageBox.Show(e.ToString(), global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            tl.ResumeLayout();
        }
        /// <summary>
        /// Targets the currently selected set.
        /// </summary>
        internal void LoadFromText(string s)
        {
            if (GUI)
                return;
            LoadFromText(s, Getset(nSel));
        }
        /// <summary>
        /// Writes one item behind the item marker that bSetPaste recognises. Function 4, conversion
        /// 4 and multiplier 1 are written as empty fields, so Reg 3214, Name "U1", Unit "%" with
        /// those values gives "%ITEM%\r\n3214;U1;#PERCENT#;;;\r\n".
        /// </summary>
        private string SaveToTextItem(QUADETOR.Types.MM.Item v)
        {
            return "%ITEM%\r\n" + v.Reg.ToString() + ";"
                                + v.Name.Replace("%", "#PERCENT#") + ";"
                                + v.Unit.Replace("%", "#PERCENT#") + ";"
                                + (v.Fnc == 4 ? "" : v.Fnc.ToString()) + ";"
                                + (v.Convert == 4 ? "" : cs.GetConvertion(v.Convert)) + ";"
                                + (v.Mul == 1 ? "" : v.Mul.ToString())
                                + "\r\n";
        }
        /// <summary>
        /// Returns " " while GUI is set or when there is no set, and "" after logging an exception.
        /// Otherwise it returns a '%'-commented header followed by one line per item.
        /// </summary>
        private string SaveToText(QUADETOR.Types.MM.Set set)
        {
            try
            {
                if (GUI)
                    return " ";
                if (set == null)
                    return " ";
                string s = "";
                string p = "";
                QUADETOR.Types.MM.Item item;

                // Lists the names of conversion codes 0 to 99 that are not reported as "N/A",
                // joined with ", ", for the header text.
                for (int i = 0; i < 100; i++)
                {
                    s = cs.GetConvertion(i);
                    if (s == "N/A") continue;
                    p = p + s + ", ";
                }
                s = "";
                // Every header line starts with '%', so the loaders cut it to nothing and skip it.
                s = "%ModBus Master register description file\r\n%Comments starts with %\r\n\r\n%Columns description:\r\n%Register (mandatory)\r\n%Name (optional, default = \")\r\n%Unit (optional, default = \")\r\n%Function (optional, default = 4)\r\n%Conversion (optional, default = float (be), possible conversions: " + p + ")\r\n%Multiplier (optional, default = 1.0)\r\n\r\n%Examples:\r\n%3214;U1;V;4;uint16 (be);1\r\n%3216;U2; ; ;        ;\r\n%3218;U3;;;;\r\n%3219;I1; ; ;int8    ;\r\n\r\n%Register;Name;Unit;Function;Conversion;Multiplier\r\n";
                for (int i = 0; i < set.list.Count; i++)
                {
                    item = set.list[i];
                    p = "";
                    p = p + item.Reg.ToString() + ";";
                    p = p + item.Name.Replace("%", "#PERCENT#") + ";";
                    p = p + item.Unit.Replace("%", "#PERCENT#") + ";";
                    // Default values are written as empty fields, the same way SaveToTextItem does
                    // it.
                    p = p + (item.Fnc == 4 ? "" : item.Fnc.ToString()) + ";";
                    p = p + (item.Convert == 4 ? "" : cs.GetConvertion(item.Convert)) + ";";
                    p = p + (item.Mul == 1 ? "" : item.Mul.ToString());

                    s = s + p + "\r\n";
                }

                return s;
            }
            catch (System.Exception e)
            {
                log.Error(e);
            }
            return "";
        }
        /// <summary>
        /// Serialises the currently selected set.
        /// </summary>
        private string SaveToText()
        {
            if (GUI)
                return " ";
            QUADETOR.Types.MM.Set set = Getset(nSel);
            return SaveToText(set);
        }
    }
}
