/*
 * Edits a device configuration section of power-quality limits through a three-column tree grid
 * (property, value or lower limit, upper limit) and, when enabled, a group of flicker period
 * controls. The second constructor fetches the section handle ic and an integer flag word read
 * with key n + "S". Initialize then appends the rows, each identified by a string Tag that the
 * lookup helpers search for. SetToGUI copies stored keys into rows by tag and shows optional rows
 * according to the Cfg mask, and SetFromGUI reads the rows back and rebuilds that mask from which
 * rows are visible. UpdateLine regenerates the parent summary texts after loads and edits, and the
 * flicker handlers keep the spin boxes and the d.hh:mm text boxes in step. Initialize has to run
 * before SetToGUI or SetFromGUI, because both look rows up by tag and read their Visible property
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Structures;
using DevExpress.XtraTreeList;
using Resources;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraTab;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_MainPQ : AbstractSettingUniPanel
    {
        /// <summary>
        /// These are seconds per riCBIntervals item; "150 T" is stored as 3. The index order must
        /// match the combo items in Translate and in the designer.
        /// </summary>
        int[] PERIODA = new int[] { 3, 10, 60, 300, 600, 900 };
        /// <summary>
        /// Flag word read in the constructor from key n + "S" at index 0, with a default of 0. Only
        /// bit 0 is tested, and it decides whether the flicker group is shown.
        /// </summary>
        int gc = 0;
        /// <summary>
        /// This is set while UpdateLine writes summary cells. It stops CellValueChanged from
        /// calling UpdateLine again for its own writes.
        /// </summary>
        bool GUIline = false;
        /// <summary>
        /// Overwrites captions and combo items with GlobalTR text. Both constructors call it right
        /// after InitializeComponent, so anything InitializeComponent put into these properties is
        /// replaced.
        /// </summary>
        private void Translate()
        {
            this.cFlickerKL.Properties.Caption = GlobalTR.FloatingAverage+" Plt"; 
            this.G1.Text = GlobalTR.Flicker;
            this.lblPst.Text = "Pst [min]:";
            this.lblPlt.Text = "Plt [d.hh:mm]:";
            this.lblPltStart.Text = GlobalTR.StartAt + " [d.hh:mm]:";
            // These combos are refilled with translated text. SetFromGUI compares against the same
            // GlobalTR strings, and riCBIntervals must keep the PERIODA order.
            this.riCBeventRef.Items.Clear();
            this.riCBeventRef.Items.AddRange(new object[] {
            GlobalTR.Unom,
            GlobalTR.SlidingVoltage});
            this.riCBeventType.Items.Clear();
            this.riCBeventType.Items.AddRange(new object[] {
            "3P",
            "3*1P"});
            this.riCBIntervals.Items.Clear();
            this.riCBIntervals.Items.AddRange(new object[] {
            "150 T",
            "10 s",
            "1 min",
            "5 min",
            "10 min",
            "15 min"});
            this.riCBLine.Items.Clear();
            this.riCBLine.Items.AddRange(new object[] {
            "LN",
            "LL"});
            
            // Column order follows Columns.AddRange: treeListColumn10 is column 0 (property),
            // treeListColumn11 is column 1 (lower limit or single value) and treeListColumn1 is
            // column 2 (upper limit). Every index-based SetNode and GetNode call relies on that
            // order.
            this.treeListColumn1.Caption = GlobalTR.Value+" (" + GlobalTR.HighLimit + "[%])";
            this.treeListColumn10.Caption = GlobalTR.Property;
            this.treeListColumn11.Caption = GlobalTR.Value + " ("+GlobalTR.LowLimit+ "[%])";

            this.cEN50160.Properties.Items.Clear();
            this.cEN50160.Properties.Items.AddRange(new object[] { "EN 50160 ed. 3", "EN 50160 ed. 3/A3" });
            // Index 1 selects the ed. 3/A3 entry. btn50160_Click reads it to choose the H15 and
            // H21 defaults, 1.0 and 0.75 instead of 0.5 and 0.5.
            this.cEN50160.SelectedIndex = 1;
            this.cEN50160.Visible = true;
            this.btn50160.Text = GlobalTR.DefaultValues;
        }

        /// <summary>
        /// Builds the controls only. devM, uni and ic are not assigned here, and SetToGUI and
        /// SetFromGUI return early when devM is null.
        /// </summary>
        public C_UNI_MainPQ()
        {
            InitializeComponent();
            Translate();
            this.list3.OptionsBehavior.EnableFiltering = false;
        }

        /// <summary>
        /// devM and uni are stored before InitializeComponent and Translate run. uni is then used
        /// to resolve ic and the flag word, and the devM null check gates SetToGUI and SetFromGUI.
        /// </summary>
        public C_UNI_MainPQ(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni, string n)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            this.list3.OptionsBehavior.EnableFiltering = false;

            // Every GetValue and SetValue call in SetToGUI and SetFromGUI passes ic as its first
            // argument, so the handle fetched here decides which stored section the panel reads
            // and writes.
            ic = uni.GetConfIC("PowerQuality");

            // This one key is read at index 0 rather than at ic. A missing key gives 0, which
            // hides the flicker group.
            gc = uni.GetValue<int>(0, n + "S", 0); //scale
            // Bit 0 shows the flicker group. G1.Tag marks it, and SetToGUI and SetFromGUI read or
            // write the flicker keys only when the tag is set.
            if ((gc & 1) != 0)
            {//Integra
                this.G1.Tag = 1;
                this.G1.Visible = true;
            }
            else
            {   
                this.G1.Visible = false;
                // With the flicker group hidden, the grid is docked to fill the whole panel
                // instead of keeping its anchored size.
                this.list3.Dock = DockStyle.Fill;
            }


            // The designer fills this combo with strings, but the flicker handlers unbox
            // SelectedItem as byte. The items are therefore replaced with bytes. Values are Pst
            // lengths in minutes.
            flikrPstComboBox.Properties.Items.Clear();
            flikrPstComboBox.Properties.Items.Add((byte)1);
            flikrPstComboBox.Properties.Items.Add((byte)2);
            flikrPstComboBox.Properties.Items.Add((byte)3);
            flikrPstComboBox.Properties.Items.Add((byte)4);
            flikrPstComboBox.Properties.Items.Add((byte)5);
            flikrPstComboBox.Properties.Items.Add((byte)10);
            flikrPstComboBox.Properties.Items.Add((byte)15);
        }

        public override string GetName()
        {
            return (GlobalTR.PowerQuality);
        }

        /// <summary>
        /// Appends every row in display order. Each row's object array is {caption, column 1,
        /// column 2}. Its Tag is the key that SetNode, GetNode, the editor handlers and the
        /// load/save code use to find it, so a renamed tag must be changed in all of them.
        /// </summary>
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            int id = (int)devM.ident.DeviceNo;

            TreeListNode nd;
            // Column 1 holds the int 0 until SetToGUI or btn50160_Click replaces it with one of
            // the riCBIntervals item strings, which SetFromGUI then matches by text.
            nd = list3.AppendNode(new object[] { GlobalTR.RecordInterval, 0, "" }, null);
            nd.Tag = "RecInt";
            // The archive-content row exists only when the device sets this Cfg bit. SetFromGUI
            // sets the bit again from the row's presence.
            if ((uni.GetValue<uint>(ic, "Cfg", 0) & 0x20000000) == 0x20000000)
            {
                nd = list3.AppendNode(new object[] { GlobalTR.ArchiveContent, 0, "" }, null);
                nd.Tag = "AContent";
                // These items are added only here, so riCBAcontent stays empty when the row is
                // absent. SetToGUI's bounds check and SetFromGUI's Count >= 3 test both depend on
                // the three items in this order, where index 0, 1 and 2 match Cfg bits 4–5 values
                // 0, 1 and 2.
                riCBAcontent.Items.Clear();
                riCBAcontent.Items.Add(GlobalTR.Basic);
                riCBAcontent.Items.Add(GlobalTR.Advanced);
                riCBAcontent.Items.Add(GlobalTR.Full);
            }
            // Parent rows carry a summary text in column 1 that UpdateLine rewrites from their
            // children. The starting text mirrors the children's starting limits, for example
            // 94/104 and 99/101.
            nd = list3.AppendNode(new object[] { GlobalTR.Frequency, "94-104; 99-101", "" }, null);
            nd.Tag = "F";
            // Child limit rows keep the lower limit in column 1 and the upper limit in column 2.
            // These match the ...L and ...H keys that SetFromGUI writes.
            list3.AppendNode(new object[] { GlobalTR.Num100Values, 94, 104 }, nd).Tag = "F100";
            list3.AppendNode(new object[] { GlobalTR.Num995Values, 99, 101 }, nd).Tag = "F95";

            nd = list3.AppendNode(new object[] { GlobalTR.Voltage, "94-104; 99-101", "" }, null);
            nd.Tag = "U";
            list3.AppendNode(new object[] { GlobalTR.Num100Values, 94, 104 }, nd).Tag = "U100";
            list3.AppendNode(new object[] { GlobalTR.Num95Values, 99, 101 }, nd).Tag = "U95";

            // For unbalance, only column 2 is loaded and saved. The column-1 zeros stay fixed, and
            // the editing handler makes those cells read-only.
            nd = list3.AppendNode(new object[] { GlobalTR.Unbalance, "0-120; 0-2", "" }, null);
            nd.Tag = "Unb";
            list3.AppendNode(new object[] { GlobalTR.Num100Values, 0, 120 }, nd).Tag = "Unb100";
            list3.AppendNode(new object[] { GlobalTR.Num95Values, 0, 2}, nd).Tag = "Unb95";

            nd = list3.AppendNode(new object[] { GlobalTR.Flicker, "0-1; 0-1", "" }, null);
            nd.Tag = "Flc";
            // The Pst and Plt limit rows follow the same pattern, with only column 2 stored, under
            // keys PST and PLT.
            list3.AppendNode(new object[] { "Pst", 0, 1}, nd).Tag = "PST";
            list3.AppendNode(new object[] { "Plt", 0, 1}, nd).Tag = "PLT";

            nd = list3.AppendNode(new object[] { "RCS", "0-9", "" }, null);
            nd.Tag = "hdo";
            list3.AppendNode(new object[] { "RCS", 0, 9}, nd).Tag = "HDO";

            nd = list3.AppendNode(new object[] { "THDu", "0-8", "" }, null);
            nd.Tag = "THD";
            list3.AppendNode(new object[] { "THDu", 0, 8 }, nd).Tag = "THDu";

            nd = list3.AppendNode(new object[] { GlobalTR.Harmonics, "", "" }, null);
            nd.Tag = "HARM";
            // Tags run from H2 to H25, matching the 24-entry HARM array used in SetToGUI and
            // SetFromGUI.
            for (int i = 2; i <= 25; i++)
                list3.AppendNode(new object[] { i.ToString(), 0, 1}, nd).Tag = "H" + i.ToString();


            // Voltage-event rows keep a single value in column 1 and an empty column 2. The
            // editing handler locks column 2 for VEpre, VEpod, VEv and VEh.
            nd = list3.AppendNode(new object[] { GlobalTR.VoltageEvents, ">110; <90; <5", "" }, null);
            nd.Tag = "VE";
            // The rows for VEType, VEref, VEimaxType and RVC start hidden. SetToGUI shows each one
            // only when the stored Cfg mask reports that feature.
            TreeListNode nd1 = list3.AppendNode(new object[] { GlobalTR.Type, 2, "" }, nd);
            nd1.Tag = "VEType";
            nd1.Visible = false;
            TreeListNode nd2 = list3.AppendNode(new object[] { GlobalTR.Reference, 2, "" }, nd);
            nd2.Tag = "VEref";
            nd2.Visible = false;
            list3.AppendNode(new object[] { GlobalTR.Swell, 110, "" }, nd).Tag = "VEpre";
            list3.AppendNode(new object[] { GlobalTR.Dip, 90, "" }, nd).Tag = "VEpod";
            list3.AppendNode(new object[] { GlobalTR.Interruption, 5, "" }, nd).Tag = "VEv";
            list3.AppendNode(new object[] { GlobalTR.Hysteresis, 2, "" }, nd).Tag = "VEh";
            // The initial 5 in VEimaxType is replaced with a unit string by SetToGUI or
            // btn50160_Click. SetFromGUI and the change handler read this cell as a string.
            TreeListNode nd3 = list3.AppendNode(new object[] { "Imax Type", 5, "" }, nd);
            nd3.Tag = "VEimaxType";
            nd3.Visible = false;
            // VEimax is the only event child that is not hidden here. SetToGUI decides its
            // visibility from whether a VEimax key is stored.
            list3.AppendNode(new object[] { "Imax", 5, "" }, nd).Tag = "VEimax";

            // The whole RVC group starts hidden. SetToGUI makes only the parent node visible, and
            // the three children are displayed under it.
            nd = list3.AppendNode(new object[] { GlobalTR.RapidVoltageChanges, "tr 5%; h 1%", "" }, null);
            nd.Tag = "RVC";
            nd.Visible = false;
            list3.AppendNode(new object[] { GlobalTR.Record_SAVE, 2, "" }, nd).Tag = "RVCr";
            list3.AppendNode(new object[] { GlobalTR.Threshold, 2, "" }, nd).Tag = "RVCt";
            list3.AppendNode(new object[] { GlobalTR.Hysteresis, 2, "" }, nd).Tag = "RVCh";

            AddChangeDetect();
        }

        /// <summary>
        /// Recomputes every parent summary from its children. It is called at the end of SetToGUI
        /// and from CellValueChanged, and the GUIline flag brackets the whole rebuild.
        /// </summary>
        void UpdateLine()
        {
            GUIline = true;
            try
            {
                // This rebuilds each parent row's summary from its children. For example, F100
                // 94/104 and F95 99/101 give "94-104; 99-101".
                SetNode("F", list3.Nodes, 1, GetNode("F100", list3.Nodes, 1) + "-" + GetNode("F100", list3.Nodes, 2) + "; " + GetNode("F95", list3.Nodes, 1) + "-" + GetNode("F95", list3.Nodes, 2));
                SetNode("U", list3.Nodes, 1, GetNode("U100", list3.Nodes, 1) + "-" + GetNode("U100", list3.Nodes, 2) + "; " + GetNode("U95", list3.Nodes, 1) + "-" + GetNode("U95", list3.Nodes, 2));
                // The unbalance, flicker, THDu and RCS summaries show only the upper limit after a
                // fixed "0-", matching the read-only lower cells. For example, Unb100 100 and
                // Unb95 2 give "0-100; 0-2".
                SetNode("Unb", list3.Nodes, 1, "0-" + GetNode("Unb100", list3.Nodes, 2) + "; 0-" + GetNode("Unb95", list3.Nodes, 2));
                SetNode("Flc", list3.Nodes, 1, "0-" + GetNode("PST", list3.Nodes, 2) + "; 0-" + GetNode("PLT", list3.Nodes, 2));

                SetNode("THD", list3.Nodes, 1, "0-" + GetNode("THDu", list3.Nodes, 2));
                SetNode("hdo", list3.Nodes, 1, "0-" + GetNode("HDO", list3.Nodes, 2));
                // The event summary gains a hysteresis part that the initial text lacks. VEpre
                // 110, VEpod 90, VEv 5 and VEh 2 give ">110; <90; <5; h 2".
                SetNode("VE", list3.Nodes, 1, ">" + GetNode("VEpre", list3.Nodes, 1) + "; <" + GetNode("VEpod", list3.Nodes, 1) + "; <" + GetNode("VEv", list3.Nodes, 1) + "; h " + GetNode("VEh", list3.Nodes, 1));
                if (GetNode("RVC", list3.Nodes).Visible) {
                    // RVCr starts as the int 2. RVC becomes visible only in SetToGUI, right after
                    // RVCr is set to a bool, so this cast sees a bool.
                    SetNode("RVC", list3.Nodes, 1, ((bool)GetNode("RVCr", list3.Nodes, 1) ? GlobalTR.Enabled : GlobalTR.Disabled) + "; " + GetNode("RVCt", list3.Nodes, 1) + "% Unom; h " + GetNode("RVCh", list3.Nodes, 1) + "% Unom");
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining summaries for this pass and is only logged, so
                // those rows keep their previous texts.
                log.Error(ex);
            }
            // The catch above swallows every exception, so this reset always runs.
            GUIline = false;
        }

        /// <summary>
        /// A match ends the loop only at its own level, so tags must be unique across the tree for
        /// exactly one cell to change.
        /// </summary>
        public void SetNode(string id, TreeListNodes nodes, int col, object val)
        {
            foreach (TreeListNode nd in nodes)
            {
                if ((nd.Tag as string) == id)
                {
                    nd.SetValue(col, val);
                    break;
                }
                else
                {
                    if (nd.HasChildren)
                        SetNode(id, nd.Nodes, col, val);
                }
            }
        }


        /// <summary>
        /// This searches depth-first and returns null when no node has the tag. Convert.ToSingle
        /// turns that null into 0 in SetFromGUI.
        /// </summary>
        public object GetNode(string id, TreeListNodes nodes, int col)
        {
            foreach (TreeListNode nd in nodes)
            {
                if ((nd.Tag as string) == id)
                {
                    return nd.GetValue(col);
                }
                else
                {
                    if (nd.HasChildren)
                    {
                        object ret = GetNode(id, nd.Nodes, col);
                        // A match whose cell value is null counts as not found here. The search
                        // then moves on, and the method can return null even though the row
                        // exists.
                        if (ret != null) return ret;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This returns null for an unknown tag. Callers read .Visible directly, so Initialize must
        /// have created the node first.
        /// </summary>
        public TreeListNode GetNode(string id, TreeListNodes nodes)
        {
            foreach (TreeListNode nd in nodes)
            {
                if ((nd.Tag as string) == id)
                {
                    return nd;
                }
                else
                {
                    if (nd.HasChildren)
                    {
                        // The first match in depth-first order wins, and a parent is checked
                        // before its children.
                        TreeListNode ret = GetNode(id, nd.Nodes);
                        if (ret != null) return ret;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// id is matched only among the given nodes, and id2 only among that node's direct
        /// children.
        /// </summary>
        public void SetNode1(string id, string id2, TreeListNodes nodes, int col, object val)
        {
            // An empty id2 sets the cell of the row tagged id at this level only. The recursive
            // call below uses this branch.
            if (string.IsNullOrEmpty(id2))
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        nd.SetValue(col, val);
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        // A matching row without children ends the search with nothing written.
                        if (!nd.HasChildren) break;
                        SetNode1(id2, "", nd.Nodes, col, val);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// id is matched only at this level. id2 is then searched through that node's whole
        /// subtree.
        /// </summary>
        public object GetNode1(string id, string id2, TreeListNodes nodes, int col)
        {
            if (string.IsNullOrEmpty(id2))
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        return nd.GetValue(col);
                    }
                }

           }
           else
           {
              foreach (TreeListNode nd in nodes)
              {
                if ((nd.Tag as string) == id)
                {
                     // If this match has no children, the loop continues with later siblings,
                     // unlike SetNode1, which stops at the first match.
                     if (nd.HasChildren) return GetNode(id2, nd.Nodes, col);
                }
             }
           }
            return null;
        }


        /// <summary>
        /// Uses the same lookup as SetNode1: id is matched at this level, id2 among the matched
        /// row's direct children, and an empty id2 sets id's own cell.
        /// </summary>
        public void SetNode2(string id, string id2, TreeListNodes nodes, int col, object val)
        {
            if (string.IsNullOrEmpty(id2))
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        nd.SetValue(col, val);
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        if (!nd.HasChildren) break;
                        SetNode2(id2, "", nd.Nodes, col, val);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as GetNode1: id is matched at this level, then a depth-first
        /// GetNode search for id2 runs in the matched row's subtree. It returns null when nothing
        /// matches.
        /// </summary>
        public object GetNode2(string id, string id2, TreeListNodes nodes, int col)
        {
            if (string.IsNullOrEmpty(id2))
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        return nd.GetValue(col);
                    }
                }

            }
            else
            {
                foreach (TreeListNode nd in nodes)
                {
                    if ((nd.Tag as string) == id)
                    {
                        if (nd.HasChildren) return GetNode(id2, nd.Nodes, col);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Fills the grid and the flicker controls with a fixed default set. Nothing is written to
        /// uni until SetFromGUI runs.
        /// </summary>
        private void btn50160_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Stopwatch f = new System.Diagnostics.Stopwatch(); //TOTAL Time
            f.Start();
            // The edition choice changes only the H15 and H21 defaults.
            bool ed3A3 = cEN50160.SelectedIndex == 1;
            // BeginUpdate and EndUpdate batch the many single-cell writes into one repaint.
            list3.BeginUpdate();
            SetNode("F100", list3.Nodes, 1, 94);
            SetNode("F100", list3.Nodes, 2, 104);
            SetNode("F95", list3.Nodes, 1, 99);
            SetNode("F95", list3.Nodes, 2, 101);
            // The voltage defaults differ from Initialize's starting values: 85–110 and 90–110.
            // They give the summary "85-110; 90-110" when UpdateLine next runs.
            SetNode("U100", list3.Nodes, 1, 85);
            SetNode("U100", list3.Nodes, 2, 110);
            SetNode("U95", list3.Nodes, 1, 90);
            SetNode("U95", list3.Nodes, 2, 110);
            SetNode("Unb100", list3.Nodes, 2, 100);
            SetNode("Unb95", list3.Nodes, 2, 2);
            SetNode("PST", list3.Nodes, 2, 1);
            SetNode("PLT", list3.Nodes, 2, 1);

            SetNode("HDO", list3.Nodes, 2, 9);
            SetNode("THDu", list3.Nodes, 2, 8);
            SetNode("VEpre", list3.Nodes, 1, 110);
            SetNode("VEpod", list3.Nodes, 1, 90);
            SetNode("VEv", list3.Nodes, 1, 5);
            SetNode("VEh", list3.Nodes, 1, 2);
            // The unit text keeps the VEimax cell in the "number unit" form that SetFromGUI and
            // the unit handler strip, so "0 A" is parsed as "0".
            SetNode("VEimaxType", list3.Nodes, 1, "A");
            SetNode("VEimax", list3.Nodes, 1, "0 A");
            SetNode("RVCt", list3.Nodes, 1,5);
            SetNode("RVCh", list3.Nodes, 1, 1);
            
            // Writing the GlobalTR.Unom string makes SetFromGUI leave bit 0x02 clear when VEref is
            // visible.
            SetNode("VEref", list3.Nodes, 1, GlobalTR.Unom);
            SetNode("VEType", list3.Nodes, 1, "3P");
            // Harmonic limits are written as floats into column 2 only, the same column SetFromGUI
            // reads into the 24-entry HARM array.
            SetNode("H2", list3.Nodes, 2, 2.0F);
            SetNode("H3", list3.Nodes, 2, 5.0F);
            SetNode("H4", list3.Nodes, 2, 1.0F);
            SetNode("H5", list3.Nodes, 2, 6.0F);
            SetNode("H6", list3.Nodes, 2, 0.5F);
            SetNode("H7", list3.Nodes, 2, 5.0F);
            SetNode("H8", list3.Nodes, 2, 0.5F);
            SetNode("H9", list3.Nodes, 2, 1.5F);
            SetNode("H10", list3.Nodes, 2, 0.5F);
            SetNode("H11", list3.Nodes, 2, 3.5F);
            SetNode("H12", list3.Nodes, 2, 0.5F);
            SetNode("H13", list3.Nodes, 2, 3.0F);
            SetNode("H14", list3.Nodes, 2, 0.5F);
            SetNode("H15", list3.Nodes, 2, ed3A3 ? 1.0F : 0.5F);
            SetNode("H16", list3.Nodes, 2, 0.5F);
            SetNode("H17", list3.Nodes, 2, 2.0F);
            SetNode("H18", list3.Nodes, 2, 0.5F);
            SetNode("H19", list3.Nodes, 2, 1.5F);
            SetNode("H20", list3.Nodes, 2, 0.5F);
            SetNode("H21", list3.Nodes, 2, ed3A3 ? 0.75F : 0.5F);
            SetNode("H22", list3.Nodes, 2, 0.5F);
            SetNode("H23", list3.Nodes, 2, 1.5F);
            SetNode("H24", list3.Nodes, 2, 0.5F);
            SetNode("H25", list3.Nodes, 2, 1.5F);
            // Item 4 is "10 min".
            SetNode("RecInt", list3.Nodes, 1, riCBIntervals.Items[4]);
            list3.EndUpdate();

            // Pst must be set before Plt, because the Plt spin handler reads Pst from SelectedItem
            // to format the Plt text.
            flikrPstComboBox.EditValue = (byte)10;
            // Setting Plt to 12 runs flikrPltSpinChange. That handler reduces the offset modulo
            // 12, sets the offset maximum to 11 and, with Pst 10, writes "0.02:00" into the Plt
            // text.
            flikrPltspin.Value = 12;
            int flikrOfset = 6;
            if (flikrOfset < 1008)
            {
                // An offset of 6 intervals at Pst 10 is 60 minutes, which flikrOfsetSpinChange
                // shows as "0.01:00". Unchecking cFlickerKL enables the offset controls.
                flikrOfsetspin.Value = (decimal)flikrOfset;
                cFlickerKL.Checked = false;
            }
            else
            {
                cFlickerKL.Checked = true;
            }
            f.Stop();
        }

        /// <summary>
        /// Loads stored values into the rows by tag inside one BeginUpdate/EndUpdate block, then
        /// loads the flicker controls when that group is enabled. A null uni or devM leaves the
        /// panel unchanged.
        /// </summary>
        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null) return;
            if (devM == null) return;

            list3.BeginUpdate();
            // Stored values replace Initialize's ints with floats. A missing key gives 0, so a
            // section without limits shows zeros rather than the defaults.
            SetNode("F100", list3.Nodes, 1, uni.GetValue<float>(ic, "F100L", 0));
            SetNode("F100", list3.Nodes, 2, uni.GetValue<float>(ic, "F100H", 0));
            SetNode("F95", list3.Nodes, 1, uni.GetValue<float>(ic, "F95L", 0));
            SetNode("F95", list3.Nodes, 2, uni.GetValue<float>(ic, "F95H", 0));
            SetNode("U100", list3.Nodes, 1, uni.GetValue<float>(ic, "U100L", 0));
            SetNode("U100", list3.Nodes, 2, uni.GetValue<float>(ic, "U100H", 0));
            SetNode("U95", list3.Nodes, 1, uni.GetValue<float>(ic, "U95L", 0));
            SetNode("U95", list3.Nodes, 2, uni.GetValue<float>(ic, "U95H", 0));
            SetNode("Unb100", list3.Nodes, 2, uni.GetValue<float>(ic, "Unb100", 0));
            SetNode("Unb95", list3.Nodes, 2, uni.GetValue<float>(ic, "Unb95", 0));
            SetNode("PST", list3.Nodes, 2, uni.GetValue<float>(ic, "PST", 0));
            SetNode("PLT", list3.Nodes, 2, uni.GetValue<float>(ic, "PLT", 0));

            SetNode("HDO", list3.Nodes, 2, uni.GetValue<float>(ic, "HDO", 0));
            SetNode("THDu", list3.Nodes, 2, uni.GetValue<float>(ic, "THDu", 0));
            SetNode("VEpre", list3.Nodes, 1, uni.GetValue<float>(ic, "VEpre", 0));
            SetNode("VEpod", list3.Nodes, 1, uni.GetValue<float>(ic, "VEpod", 0));
            SetNode("VEv", list3.Nodes, 1, uni.GetValue<float>(ic, "VEv", 0));
            SetNode("VEh", list3.Nodes, 1, uni.GetValue<float>(ic, "VEh", 0));
            // The number is joined with " A" here. It is rewritten below with the stored unit when
            // the Imax-type bit is set.
            SetNode("VEimax", list3.Nodes, 1, uni.GetValue<float>(ic, "VEimax", 0) + " A");

            TreeListNode nd = GetNode("VEimax", list3.Nodes);
            // -1 is a sentinel default. When VEimax is not stored, the row is hidden and
            // SetFromGUI skips it.
            if (uni.GetValue<float>(ic, "VEimax", -1) == -1)
            {
                nd.Visible = false;
            }
            else
            {
                nd.Visible = true;
            }
            
            // 0xFFFF is the default when Cfg is absent. In that case every optional node keeps its
            // Initialize visibility. A stored mask uses bit 0 for 3*1P, 0x02 for sliding
            // reference, 0x04 for RVC recording and 0x40 for Imax in % Inom. The top four bits
            // mark which optional features are present.
            uint Vemask = uni.GetValue<uint>(ic, "Cfg", 0xFFFF);
            if (Vemask != 0xFFFF)
            {
                nd = GetNode("VEType", list3.Nodes);
                nd.Visible = true;
                // VEType needs no presence bit, because any stored mask shows it, and bit 0 alone
                // picks "3P" or "3*1P".
                SetNode("VEType", list3.Nodes, 1, (Vemask & 0x01) == 0 ? "3P" : "3*1P");
                if ((Vemask & 0x80000000) == 0x80000000)
                {
                    nd = GetNode("VEref", list3.Nodes);
                    nd.Visible = true;
                    SetNode("VEref", list3.Nodes, 1, (Vemask & 0x02) == 0 ? GlobalTR.Unom : GlobalTR.SlidingVoltage);
                }
                if ((Vemask & 0x40000000) == 0x40000000)
                {
                    nd = GetNode("RVC", list3.Nodes);
                    nd.Visible = true;
                    SetNode("RVCr", list3.Nodes, 1, ((Vemask & 0x04) != 0));
                    // The RVCt row is stored under the key "RVCv", so the row tag and the key name
                    // differ.
                    SetNode("RVCt", list3.Nodes, 1, uni.GetValue<float>(ic, "RVCv", 0));
                    SetNode("RVCh", list3.Nodes, 1, uni.GetValue<float>(ic, "RVCh", 0));
                }
                if ((Vemask & 0x20000000) == 0x20000000)
                {
                    // Bits 4 and 5 of Cfg hold the archive-content index. For example, a mask of
                    // 0x20 gives 2, which is "Full". The value 3 has no item, so the cell is left
                    // unchanged.
                    int ct = ((int)Vemask>>4)&0x3;
                    if (ct < riCBAcontent.Items.Count) SetNode("AContent", list3.Nodes, 1, riCBAcontent.Items[ct]);
                }
                if ((Vemask & 0x10000000) == 0x10000000)
                {
                    nd = GetNode("VEimaxType", list3.Nodes);
                    nd.Visible = true;
                    // For example, a mask of 0x10000040 with VEimax 50 shows the type "% Inom" and
                    // the cell "50 % Inom".
                    string unit = (Vemask & 0x40) == 0  ? "A" : "% Inom";
                    SetNode("VEimaxType", list3.Nodes, 1, unit);
                    SetNode("VEimax", list3.Nodes, 1, uni.GetValue<float>(ic, "VEimax", 0) + " " + unit);
                }
            }

            // Index i holds harmonic i+2, so vf[0] is H2 and vf[23] is H25. The stored array must
            // have at least 24 entries.
            float[] vf = uni.GetValue<float[]>(ic, "HARM", new float[24]);

            for (int i = 0; i < 24; i++) SetNode("H" + (i + 2).ToString(), list3.Nodes, 2, vf[i]);
            //interval

            int vt = uni.GetValue<int>(ic, "RecInt", 0);
            int id = 0;

            // This picks the first interval that is at least the stored value. For example, 200
            // gives index 3 ("5 min"). A value above 900 matches nothing and falls back to index
            // 0.
            for (int i = 0; i < PERIODA.Length; i++)
            {
                if (vt <= PERIODA[i])
                {
                    id = i;
                    break;
                }
            }
            // Column 1 receives the item object itself, so its text matches the combo entry that
            // SetFromGUI compares against.
            SetNode("RecInt", list3.Nodes, 1, riCBIntervals.Items[id]);

            // This runs inside BeginUpdate, so the refreshed summaries appear together with the
            // loaded values.
            UpdateLine();
            list3.EndUpdate();

            // G1.Tag is set only in the constructor, when bit 0 of the flag word is set.
            if (this.G1.Tag != null)
            {
                // The boxed byte matches the byte items added in the constructor. Pst is set
                // before Plt for the same reason as in btn50160_Click.
                flikrPstComboBox.EditValue = (uni.GetValue<byte>(ic, "FlickerTshort", 10));
                flikrPltspin.Value = (uni.GetValue<ushort>(ic, "FlickerTlong", 12));

                // An offset of 1008 or more means floating-average Plt. SetFromGUI writes
                // ushort.MaxValue for that case.
                int flikrOfset = (uni.GetValue<ushort>(ic, "FlickerOffset", 6));
                if (flikrOfset < 1008)
                {
                    flikrOfsetspin.Value = (decimal)flikrOfset;
                    cFlickerKL.Checked = false;
                }
                else
                {
                    cFlickerKL.Checked = true;
                }
            }
        }


        /// <summary>
        /// Writes every row back to uni by key, then rebuilds Cfg from the visible rows. It also
        /// maps the RecInt text back to seconds, packs the harmonic limits and stores the flicker
        /// settings when that group is enabled.
        /// </summary>
        public override void SetFromGUI(UniversalConfigs uni)
        {
            if (uni == null) return;
            if (devM == null) return;
            // Convert.ToSingle accepts both the boxed ints left by Initialize or btn50160_Click
            // and the floats stored by SetToGUI.
            uni.SetValue<float>(ic, "F100L", Convert.ToSingle(GetNode("F100", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "F100H", Convert.ToSingle(GetNode("F100", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "F95L", Convert.ToSingle(GetNode("F95", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "F95H", Convert.ToSingle(GetNode("F95", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "U100L", Convert.ToSingle(GetNode("U100", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "U100H", Convert.ToSingle(GetNode("U100", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "U95L", Convert.ToSingle(GetNode("U95", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "U95H", Convert.ToSingle(GetNode("U95", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "Unb100", Convert.ToSingle(GetNode("Unb100", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "Unb95", Convert.ToSingle(GetNode("Unb95", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "PST", Convert.ToSingle(GetNode("PST", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "PLT", Convert.ToSingle(GetNode("PLT", list3.Nodes, 2)));

            uni.SetValue<float>(ic, "HDO", Convert.ToSingle(GetNode("HDO", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "THDu", Convert.ToSingle(GetNode("THDu", list3.Nodes, 2)));
            uni.SetValue<float>(ic, "VEpre", Convert.ToSingle(GetNode("VEpre", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "VEpod", Convert.ToSingle(GetNode("VEpod", list3.Nodes, 1)));
            uni.SetValue<float>(ic, "VEv", Convert.ToSingle(GetNode("VEv", list3.Nodes, 1)));            
            uni.SetValue<float>(ic, "VEh", Convert.ToSingle(GetNode("VEh", list3.Nodes, 1)));
            string imax;
            // VEimax is written only when its row is visible. A section where SetToGUI found no
            // VEimax key therefore gets no VEimax written.
            if (GetNode("VEimax", list3.Nodes).Visible)
            {
                // The unit suffix is stripped before parsing. For example, "5 % Inom" becomes "5 %
                // INOM" after ToUpper, and "5" after the removals.
                imax = (string)GetNode("VEimax", list3.Nodes, 1);
                imax = imax.ToUpper();
                imax = imax.Replace("A", "").Replace("%", "").Replace("INOM", "");
                imax = imax.Trim();
                uni.SetValue<float>(ic, "VEimax", QUADETOR.Lib.Zapamatuj.ToFloat(imax));
            }
            uint mask = 0;
            if ((GetNode("VEType", list3.Nodes).Visible))
            {
                string s = (string)GetNode("VEType", list3.Nodes, 1);
                // Only the exact text "3*1P" sets bit 0. Any other value leaves it clear.
                if (s == "3*1P") mask |= 0x01;
            }
            if ((GetNode("VEref", list3.Nodes).Visible))
            {
                mask |= 0x80000000;
                string s = (string)GetNode("VEref", list3.Nodes, 1);
                // This compares text with the GlobalTR string. It works because Translate fills
                // riCBeventRef with the same GlobalTR strings.
                if (s == GlobalTR.SlidingVoltage) mask |= 0x02;
            }
            if ((GetNode("RVC", list3.Nodes).Visible))
            {
                mask |= 0x40000000;
                // This is the same bool cast as in UpdateLine. It is reached only after SetToGUI
                // has made RVC visible and stored a bool in RVCr.
                if ((bool)GetNode("RVCr", list3.Nodes, 1)) mask |= 0x04;
                uni.SetValue<float>(ic, "RVCv", Convert.ToSingle(GetNode("RVCt", list3.Nodes, 1)));
                uni.SetValue<float>(ic, "RVCh", Convert.ToSingle(GetNode("RVCh", list3.Nodes, 1)));
            }
            // The AContent row exists only when Initialize saw bit 0x20000000, so a non-null value
            // here sets that bit again.
            var aCont = GetNode("AContent", list3.Nodes, 1);
            if (aCont != null)
            {
                mask |= 0x20000000;
                if (riCBAcontent.Items.Count >= 3)
                {
                    // Both sides are typed object, so == compares references. It matches only when
                    // the cell holds the same item instance that SetToGUI stored. "Basic" leaves
                    // both bits clear.
                    if (aCont == riCBAcontent.Items[1]) mask |= 0x10;
                    if (aCont == riCBAcontent.Items[2]) mask |= 0x20;
                }

            }
            if ((GetNode("VEimaxType", list3.Nodes).Visible))
            {
                mask |= 0x10000000;
                string s = (string)GetNode("VEimaxType", list3.Nodes, 1);
                // "% Inom" contains "%" and "A" does not, so the unit choice maps to bit 0x40 in
                // the same way SetToGUI reads it.
                if (s.Contains("%")) mask |= 0x40; 
            }


            // The mask is rebuilt from node visibility on every save. Visibility is therefore the
            // record of which optional features the device reported, and hidden features are
            // written with their bits cleared.
            uni.SetValue<uint>(ic, "Cfg", mask);

            int vt = 0;
            string PerS = (string)GetNode("RecInt", list3.Nodes, 1);
            // The item text is mapped back to seconds by position in PERIODA. If no item matches,
            // 0 is written.
            for (int i=0;i< riCBIntervals.Items.Count ; i++)
            {
                // The loop does not stop at a match. For example, "5 min" at index 3 gives 300.
                if (PerS == (riCBIntervals.Items[i] as string)) vt = PERIODA[i];
            }
            if (vt < 0) vt = 0;
            uni.SetValue<int>(ic, "RecInt", vt);

            float[] vf = new float[24];
            // Index i reads row H(i+2), so vf[0] comes from H2 and vf[23] from H25.
            for (int i = 0; i < 24; i++) vf[i] = Convert.ToSingle(GetNode("H" + (i + 2).ToString(), list3.Nodes, 2));
            uni.SetValue<float[]>(ic, "HARM", vf);

            if (this.G1.Tag != null)
            {
                // 65535 is above 1008, so reloading this value checks floating average again.
                uni.SetValue<ushort>(ic, "FlickerOffset", cFlickerKL.Checked?  ushort.MaxValue : (ushort)flikrOfsetspin.Value);
                uni.SetValue<ushort>(ic, "FlickerTlong", (ushort)flikrPltspin.Value);
                // EditValue is unboxed as byte. This relies on the byte items from the constructor
                // and the byte that SetToGUI or the button stores.
                uni.SetValue<byte>(ic, "FlickerTshort", (byte)flikrPstComboBox.EditValue);
            }
        }

        /// <summary>
        /// Runs when a cell editor opens and sets ReadOnly on the repository item chosen for that
        /// cell. Every path sets the flag one way or the other. One item such as
        /// repositoryItemSpinEdit1 serves many rows, so a flag left from one row would otherwise
        /// carry over to the next.
        /// </summary>
        private void list3_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Column 2 is the upper-limit column and column 1 is the value or lower-limit column,
            // following the order in Columns.AddRange.
            bool col2 = (e.Column == list3.Columns[2]);
            var val = e.Node.Tag as string;
            if (col2)
            {
                // In column 2, the summary rows, the single-value event rows and the combo rows
                // RecInt and AContent are locked.
                switch (val)
                {
                    case "AContent": e.RepositoryItem.ReadOnly = true; return;
                    case "RecInt": e.RepositoryItem.ReadOnly = true; return;
                    case "F": e.RepositoryItem.ReadOnly = true; return;
                    case "U": e.RepositoryItem.ReadOnly = true; return;
                    case "Unb": e.RepositoryItem.ReadOnly = true; return;
                    case "Flc": e.RepositoryItem.ReadOnly = true; return;
                    case "THD": e.RepositoryItem.ReadOnly = true; return;
                    case "hdo": e.RepositoryItem.ReadOnly = true; return;
                    case "HARM": e.RepositoryItem.ReadOnly = true; return;
                    case "VE": e.RepositoryItem.ReadOnly = true; return;
                    case "VEpre": e.RepositoryItem.ReadOnly = true; return;
                    case "VEpod": e.RepositoryItem.ReadOnly = true; return;
                    case "VEv": e.RepositoryItem.ReadOnly = true; return;
                    case "VEh": e.RepositoryItem.ReadOnly = true; return;
                    case "RVCr": e.RepositoryItem.ReadOnly = true; return;
                    case "RVCt": e.RepositoryItem.ReadOnly = true; return;
                    case "RVCh": e.RepositoryItem.ReadOnly = true; return;
                    case "RVC": e.RepositoryItem.ReadOnly = true; return;
                }
                // Rows reaching this point, such as F100, U95, PST or any H row, have an editable
                // upper limit.
                e.RepositoryItem.ReadOnly = false;
                return;
            }
            int h;

            // Harmonic rows have only an upper limit, so their column-1 cell is read-only.
            if (val !=null && val.Length>=2 && val[0] == 'H' &&  int.TryParse(val.Remove(0,1), out h))
            {
                e.RepositoryItem.ReadOnly = true;
                return;
            }

            // In column 1, the summary rows and the rows with a fixed lower bound are locked.
            switch (val)
            {
                case "F": e.RepositoryItem.ReadOnly = true; return;
                case "U": e.RepositoryItem.ReadOnly = true; return;
                case "Unb": e.RepositoryItem.ReadOnly = true; return;
                // Rows whose summary begins with "0-" have a fixed lower bound, so only their
                // upper limit can be edited.
                case "Unb100": e.RepositoryItem.ReadOnly = true; return;
                case "Unb95": e.RepositoryItem.ReadOnly = true; return;
                case "Flc": e.RepositoryItem.ReadOnly = true; return;
                case "PST": e.RepositoryItem.ReadOnly = true; return;
                case "PLT": e.RepositoryItem.ReadOnly = true; return;
                case "hdo": e.RepositoryItem.ReadOnly = true; return;
                case "THD": e.RepositoryItem.ReadOnly = true; return;
                case "THDu": e.RepositoryItem.ReadOnly = true; return;
                case "HARM": e.RepositoryItem.ReadOnly = true; return;
                case "VE": e.RepositoryItem.ReadOnly = true; return;
                case "RVC": e.RepositoryItem.ReadOnly = true; return;
            }

            // Editable column-1 cells include the F and U lower limits, the event values, RecInt
            // and AContent.
            e.RepositoryItem.ReadOnly = false;

        }

        /// <summary>
        /// Assigns an editor per row for columns 1 and 2, while column 0 keeps the default. Tags
        /// not listed, such as the summary rows, also keep the default editor.
        /// </summary>
        private void list3_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            bool col0 = (e.Column == list3.Columns[0]);
            if (col0) return;

            var val = e.Node.Tag as string; 
            int h;
            // A tag like "H17" passes this test, while "HARM" fails TryParse on "ARM" and falls
            // through to the switch.
            if (val != null && val.Length >= 2 && val[0]=='H' && int.TryParse(val.Remove(0, 1), out h))
            {
                
                e.RepositoryItem = repositoryItemSpinEdit1;
                return;
            }

            switch (val)
            {
                case "F100": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "F95": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "U100": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "U95": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "Unb100": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "Unb95": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "PST": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "PLT": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "HDO": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "THDu": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "VEpre": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "VEpod": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "VEv": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "VEh": e.RepositoryItem = repositoryItemSpinEdit1; return;
                // The event type, reference, Imax unit, interval and content rows get combo
                // editors. SetFromGUI and CellValueChanged compare against their item strings.
                case "VEType": e.RepositoryItem = riCBeventType; return;
                case "VEref": e.RepositoryItem = riCBeventRef; return;
                // The check box is used only in the value column. The other column keeps the
                // default editor.
                case "RVCr":
                    {
                        if (e.Column == list3.Columns[1]) e.RepositoryItem = riCE;
                        return;
                    }
                case "RVCt": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "RVCh": e.RepositoryItem = repositoryItemSpinEdit1; return;
                case "VEimaxType": e.RepositoryItem = riCBImaxType; return;
                case "RecInt": e.RepositoryItem = riCBIntervals; return;
                case "AContent": e.RepositoryItem = riCBAcontent; return;
            }
        }

        /// <summary>
        /// Reacts to edits in columns 1 and 2. It refreshes the summaries, passes the event type to
        /// the first C_UNI_IO tab and converts the Imax text when its unit changes.
        /// </summary>
        private void list3_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (e.Column == list3.Columns[0]) return;

            // Summary writes made from UpdateLine itself are skipped by this guard.
            if (!GUIline) UpdateLine();

            if ((e.Node.Tag as string) == "VEType" && e.Column == list3.Columns[1])
            {
                if (riCBeventType.Items.Count >= 2)
                {
                    // vet is true when the chosen value equals item 0, which Translate sets to
                    // "3P".
                    bool vet = riCBeventType.Items[0].ToString() == e.Value.ToString(); //true ak je 3p
                    // This expects the panel to sit directly on a tab page, so Parent.Parent is
                    // the XtraTabControl. Only the first C_UNI_IO tab found gets the flag.
                    if (Parent != null && (Parent.Parent is XtraTabControl) == true)
                    {
                        foreach (XtraTabPage tp in (Parent.Parent as XtraTabControl).TabPages)
                        {
                            if (tp.Controls.Count > 0 && (tp.Controls[0] is C_UNI_IO) == true)
                            {
                                (tp.Controls[0] as C_UNI_IO).SetVE3P(vet);
                                break;
                            }
                        }
                    }
                }
            }

            if ((e.Node.Tag as string) == "VEimaxType" && e.Column == list3.Columns[1])
            {
                bool pinom = (e.Value.ToString().Contains("%")); 
                // The VEimax cell is read as a string, the form that SetToGUI, the button and this
                // handler write.
                string val = (string)GetNode("VEimax", list3.Nodes, 1);
                val = val.ToUpper();
                val = val.Replace("A", "").Replace("%", "").Replace("INOM", "");
                val = val.Trim();
                // This keeps the number and swaps the unit. For example, "5 A" becomes "5 % Inom".
                string m = pinom ? "% Inom": "A";
                SetNode("VEimax", list3.Nodes, 1, val + " " + m);
            }

        }

        /// <summary>
        /// This converts a "d.hh:mm" text to a count of Pst intervals, truncating any remainder.
        /// For example, "0.02:05" with Pst 10 is 125/10, which gives 12.
        /// </summary>
        private ushort StrToPlt(string str, byte Pst)
        {
            // TimeSpan.Parse reads "d.hh:mm" as days, hours and minutes. For example, "7.00:00" is
            // 10080 minutes, which gives 1008 with Pst 10.
            TimeSpan ts = TimeSpan.Parse(str);
            // Pst comes from the combo's byte items, the smallest of which is 1.
            return (ushort)(ts.TotalMinutes / Pst);
        }

        /// <summary>
        /// The span is Plt × Pst minutes, since 600,000,000 ticks make one minute. For example, Plt
        /// 12 with Pst 10 is 120 minutes, giving "0.02:00". Plt 1008 with Pst 10 gives "7.00:00".
        /// </summary>
        private string PltToStr(ushort Plt, byte Pst)
        {
            TimeSpan ts = new TimeSpan(10L * 60000000L * Plt * Pst);
            string r;
            // Under one day, TimeSpan.ToString gives "hh:mm:ss" with no day part, so "0." is
            // prefixed. For example, "02:00:00" becomes "0.02:00:00" and then "0.02:00".
            if (ts.TotalDays < 1)
                r = string.Format("0.{0}", ts.ToString());
            else
                r = ts.ToString();
            // This drops the ":ss" seconds so the text fits the d.hh:mm mask.
            return r.Substring(0, r.Length - 3);
        }

        /// <summary>
        /// Shared handler for the Pst combo, the Plt text and the offset text, as wired in
        /// InitializeComponent. It converts both texts to interval counts with the current Pst,
        /// clamps and normalises them, and writes the results to the texts and the spin boxes.
        /// </summary>
        private void flikrTextEditChange()
        {
            try
            {
                // A non-byte or missing selection, or text that TimeSpan.Parse rejects, throws
                // here. The catch logs it and the rest of the update is skipped.
                byte Pst = (byte)flikrPstComboBox.SelectedItem;
                ushort plt = StrToPlt(flikrPltEdit.Text, Pst);

                // This clamp keeps Plt inside the flikrPltspin range of 2 to 1008.
                if (plt > 1008) plt = 1008;
                if (plt < 2) plt = 2;

                // Writing the text back can re-enter this handler. The formatted text parses back
                // to the same counts, so a second pass changes nothing.
                flikrPltEdit.Text = PltToStr(plt, Pst);
                ushort ofset = StrToPlt(flikrOfsetEdit.Text, Pst);
                // The start offset is reduced modulo Plt, so it always falls inside one Plt
                // period. For example, an offset of 15 with Plt 12 becomes 3.
                ofset %= plt;
                flikrOfsetEdit.Text = PltToStr(ofset, Pst);

                // For example, the Plt text "0.02:05" at Pst 10 gives 12, is rewritten as
                // "0.02:00", and the spin is set to 12.
                flikrPltspin.Value = plt;
                flikrOfsetspin.Value = ofset;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void flikrOfsetSpinChange()
        {
            // This value is the start offset in Pst intervals, despite the variable name.
            ushort plt = (ushort)flikrOfsetspin.Value;
            byte Pst = (byte)flikrPstComboBox.SelectedItem;
            // For example, an offset of 3 at Pst 5 is 15 minutes, shown as "0.00:15".
            flikrOfsetEdit.Text = PltToStr(plt, Pst);
        }

        private void flikrPltSpinChange()
        {
            ushort plt = (ushort)flikrPltspin.Value;

            // Plt is at least 2 by the spin minimum, so the modulo never divides by zero. The
            // offset maximum follows Plt so the start stays below one period.
            flikrOfsetspin.Value = flikrOfsetspin.Value % plt;
            flikrOfsetspin.Properties.MaxValue = plt - 1;

            byte Pst = (byte)flikrPstComboBox.SelectedItem;

            flikrPltEdit.Text = PltToStr(plt, Pst);

            // Floating-average Plt is allowed only up to 12 intervals. This handler and
            // cFlickerKL_CheckedChanged enforce that rule from both sides.
            if (plt > 12 && cFlickerKL.Checked) cFlickerKL.Checked = false;
        }


        #region FlickerEvents
        private void flikrPltspin_ValueChanged(object sender, EventArgs e)
        {
            flikrPltSpinChange();
        }
        private void flikrOfsetspin_ValueChanged(object sender, EventArgs e)
        {
            flikrOfsetSpinChange();
        }

        /// <summary>
        /// This handler is also bound to flikrPstComboBox.SelectedIndexChanged and
        /// flikrOfsetEdit.EditValueChanged, so a Pst change recomputes both counts from the texts.
        /// </summary>
        private void flikrPltEdit_EditValueChanged(object sender, EventArgs e)
        {
            flikrTextEditChange();
        }

        private void cFlickerKL_CheckedChanged(object sender, EventArgs e)
        {
            // The offset controls are disabled under floating average, because SetFromGUI then
            // writes ushort.MaxValue and ignores the spin value.
            flikrOfsetEdit.Enabled = !cFlickerKL.Checked;
            flikrOfsetspin.Enabled = !cFlickerKL.Checked;
            // Turning floating average on caps Plt at 12. This matches the uncheck rule in
            // flikrPltSpinChange.
            if (cFlickerKL.Checked && flikrPltspin.Value > 12) flikrPltspin.Value = 12;
        }

        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the components container when disposing, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.list3 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riCBLine = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riCBeventType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCBeventRef = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCE = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.riCBIntervals = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riCBAcontent = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.G1 = new DevExpress.XtraEditors.GroupControl();
            this.flikrPstComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cFlickerKL = new DevExpress.XtraEditors.CheckEdit();
            this.flikrOfsetspin = new DevExpress.XtraEditors.SpinEdit();
            this.flikrPltspin = new DevExpress.XtraEditors.SpinEdit();
            this.lblPltStart = new System.Windows.Forms.Label();
            this.flikrOfsetEdit = new DevExpress.XtraEditors.TextEdit();
            this.lblPlt = new System.Windows.Forms.Label();
            this.flikrPltEdit = new DevExpress.XtraEditors.TextEdit();
            this.lblPst = new System.Windows.Forms.Label();
            this.riCBImaxType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btn50160 = new DevExpress.XtraEditors.SimpleButton();
            this.cEN50160 = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.list3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBeventType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBeventRef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBAcontent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.G1)).BeginInit();
            this.G1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flikrPstComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFlickerKL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrOfsetspin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrPltspin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrOfsetEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrPltEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEN50160.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBImaxType)).BeginInit();
            this.SuspendLayout();
            // 
            // list3
            // 
            this.list3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.list3.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn10,
            this.treeListColumn11,
            this.treeListColumn1});

            this.list3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.list3.Location = new System.Drawing.Point(0, 3);
            this.list3.Name = "list3";
            this.list3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.list3.OptionsSelection.EnableAppearanceFocusedRow = false;

            this.list3.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCBLine,
            this.repositoryItemSpinEdit1,
            this.riCBeventType,
            this.riCBeventRef,
            this.riCE,this.riCBImaxType});
            this.list3.Size = new System.Drawing.Size(559, 277);

            this.list3.TabIndex = 68;
            this.list3.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.list3_CustomNodeCellEdit);
            this.list3.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.list3_CustomNodeCellEditForEditing);
            this.list3.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.list3_CellValueChanged);
            // 
            // treeListColumn10
            // 
            this.treeListColumn10.Caption = "Property";
            this.treeListColumn10.FieldName = "Property";
            this.treeListColumn10.Name = "treeListColumn10";
            this.treeListColumn10.OptionsColumn.AllowEdit = false;
            this.treeListColumn10.OptionsColumn.ReadOnly = true;
            this.treeListColumn10.Visible = true;
            this.treeListColumn10.VisibleIndex = 0;
            // 
            // treeListColumn11
            // 
            this.treeListColumn11.Caption = "Value (Lover Limit[%]) ";
            this.treeListColumn11.FieldName = "Value";
            this.treeListColumn11.Name = "treeListColumn11";
            this.treeListColumn11.Visible = true;
            this.treeListColumn11.VisibleIndex = 1;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Value (Higher Limit[%]) ";
            this.treeListColumn1.FieldName = "Value2";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 2;
            // 
            // riCBLine
            // 
            this.riCBLine.AutoHeight = false;
            this.riCBLine.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBLine.Items.AddRange(new object[] {
            "LN",
            "LL"});
            this.riCBLine.Name = "riCBLine";
            this.riCBLine.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});

            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // riCBeventType
            // 
            this.riCBeventType.AutoHeight = false;
            this.riCBeventType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBeventType.Items.AddRange(new object[] {
            "3P",
            "3*1P"});
            this.riCBeventType.Name = "riCBeventType";
            this.riCBeventType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riCBeventRef
            // 
            this.riCBeventRef.AutoHeight = false;
            this.riCBeventRef.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBeventRef.Items.AddRange(new object[] {
            "Unom",
            "Sliding voltage"});
            this.riCBeventRef.Name = "riCBeventRef";
            this.riCBeventRef.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riCE
            // 
            this.riCE.AutoHeight = false;
            this.riCE.Name = "riCE";
            // 
            // riCBIntervals
            // 
            this.riCBIntervals.AutoHeight = false;
            this.riCBIntervals.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBIntervals.Items.AddRange(new object[] {
            "150 T",
            "10 s",
            "1 min",
            "5 min",
            "10 min",
            "15 min"});
            this.riCBIntervals.Name = "riCBIntervals";
            this.riCBIntervals.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riCBAcontent
            // 
            this.riCBAcontent.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.riCBAcontent.DropDownRows = 8;
            this.riCBAcontent.Name = "riCBAcontent";
            this.riCBAcontent.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.AutoHeight = false;
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemTimeEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemTimeEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemTimeEdit1.Mask.EditMask = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // G1
            // 
            this.G1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.G1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.G1.Appearance.Options.UseFont = true;
            this.G1.Controls.Add(this.flikrPstComboBox);
            this.G1.Controls.Add(this.cFlickerKL);
            this.G1.Controls.Add(this.flikrOfsetspin);
            this.G1.Controls.Add(this.flikrPltspin);
            this.G1.Controls.Add(this.lblPltStart);
            this.G1.Controls.Add(this.flikrOfsetEdit);
            this.G1.Controls.Add(this.lblPlt);
            this.G1.Controls.Add(this.flikrPltEdit);
            this.G1.Controls.Add(this.lblPst);
            this.G1.Location = new System.Drawing.Point(3, 286);
            this.G1.Name = "G1";
            this.G1.Size = new System.Drawing.Size(284, 128);
            this.G1.TabIndex = 72;
            this.G1.Text = "Flicker";
            this.G1.Visible = false;
            // 
            // flikrPstComboBox
            // 
            this.flikrPstComboBox.EditValue = "1";
            this.flikrPstComboBox.Location = new System.Drawing.Point(140, 26);
            this.flikrPstComboBox.Name = "flikrPstComboBox";
            this.flikrPstComboBox.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.flikrPstComboBox.Properties.Appearance.Options.UseFont = true;
            this.flikrPstComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});

            this.flikrPstComboBox.Properties.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15"});
            this.flikrPstComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.flikrPstComboBox.Size = new System.Drawing.Size(68, 20);
            this.flikrPstComboBox.TabIndex = 65;
            this.flikrPstComboBox.SelectedIndexChanged += new System.EventHandler(this.flikrPltEdit_EditValueChanged);
            // 
            // cFlickerKL
            // 
            this.cFlickerKL.Location = new System.Drawing.Point(138, 104);
            this.cFlickerKL.Name = "cFlickerKL";
            this.cFlickerKL.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cFlickerKL.Properties.Appearance.Options.UseFont = true;
            this.cFlickerKL.Properties.Caption = "Floating Average Plt";

            this.cFlickerKL.Size = new System.Drawing.Size(146, 20);
            this.cFlickerKL.TabIndex = 64;
            this.cFlickerKL.CheckedChanged += new System.EventHandler(this.cFlickerKL_CheckedChanged);
            // 
            // flikrOfsetspin
            // 
            this.flikrOfsetspin.EditValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.flikrOfsetspin.Location = new System.Drawing.Point(214, 78);
            this.flikrOfsetspin.Name = "flikrOfsetspin";
            this.flikrOfsetspin.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.flikrOfsetspin.Properties.Appearance.Options.UseFont = true;
            this.flikrOfsetspin.Properties.AutoHeight = false;
            this.flikrOfsetspin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.flikrOfsetspin.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.flikrOfsetspin.Properties.IsFloatValue = false;
            this.flikrOfsetspin.Properties.Mask.EditMask = "d";
            this.flikrOfsetspin.Properties.MaxValue = new decimal(new int[] {
            1008,
            0,
            0,
            0});
            this.flikrOfsetspin.Size = new System.Drawing.Size(56, 20);
            this.flikrOfsetspin.TabIndex = 4;
            this.flikrOfsetspin.ValueChanged += new System.EventHandler(this.flikrOfsetspin_ValueChanged);
            // 
            // flikrPltspin
            // 
            this.flikrPltspin.EditValue = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.flikrPltspin.Location = new System.Drawing.Point(214, 52);
            this.flikrPltspin.Name = "flikrPltspin";
            this.flikrPltspin.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.flikrPltspin.Properties.Appearance.Options.UseFont = true;
            this.flikrPltspin.Properties.AutoHeight = false;
            this.flikrPltspin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.flikrPltspin.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.flikrPltspin.Properties.IsFloatValue = false;
            this.flikrPltspin.Properties.Mask.EditMask = "d";
            this.flikrPltspin.Properties.MaxValue = new decimal(new int[] {
            1008,
            0,
            0,
            0});
            this.flikrPltspin.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.flikrPltspin.Size = new System.Drawing.Size(56, 20);
            this.flikrPltspin.TabIndex = 2;
            this.flikrPltspin.ValueChanged += new System.EventHandler(this.flikrPltspin_ValueChanged);
            // 
            // lblPltStart
            // 
            this.lblPltStart.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPltStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPltStart.Location = new System.Drawing.Point(5, 78);
            this.lblPltStart.Name = "lblPltStart";
            this.lblPltStart.Size = new System.Drawing.Size(129, 20);
            this.lblPltStart.TabIndex = 49;
            this.lblPltStart.Text = "Start at [d.hh:mm]:";
            this.lblPltStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // flikrOfsetEdit
            // 
            this.flikrOfsetEdit.EditValue = "00.1:00";
            this.flikrOfsetEdit.Location = new System.Drawing.Point(140, 78);
            this.flikrOfsetEdit.Name = "flikrOfsetEdit";
            this.flikrOfsetEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.flikrOfsetEdit.Properties.Appearance.Options.UseFont = true;
            this.flikrOfsetEdit.Properties.AutoHeight = false;
            this.flikrOfsetEdit.Properties.Mask.EditMask = "(0?\\d|1\\d)\\.(0?\\d|1\\d|2[0-3])\\:[0-5]\\d";
            this.flikrOfsetEdit.Properties.Mask.IgnoreMaskBlank = false;
            this.flikrOfsetEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.flikrOfsetEdit.Properties.Mask.SaveLiteral = false;
            this.flikrOfsetEdit.Properties.Mask.ShowPlaceHolders = false;
            this.flikrOfsetEdit.Size = new System.Drawing.Size(68, 20);
            this.flikrOfsetEdit.TabIndex = 3;
            this.flikrOfsetEdit.EditValueChanged += new System.EventHandler(this.flikrPltEdit_EditValueChanged);
            // 
            // lblPlt
            // 
            this.lblPlt.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPlt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPlt.Location = new System.Drawing.Point(5, 52);
            this.lblPlt.Name = "lblPlt";
            this.lblPlt.Size = new System.Drawing.Size(129, 20);
            this.lblPlt.TabIndex = 48;
            this.lblPlt.Text = "Plt [d.hh:mm]:";
            this.lblPlt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // flikrPltEdit
            // 
            this.flikrPltEdit.EditValue = "00.2:00";
            this.flikrPltEdit.Location = new System.Drawing.Point(140, 52);
            this.flikrPltEdit.Name = "flikrPltEdit";
            this.flikrPltEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.flikrPltEdit.Properties.Appearance.Options.UseFont = true;
            this.flikrPltEdit.Properties.AutoHeight = false;
            this.flikrPltEdit.Properties.Mask.EditMask = "(0?\\d|1\\d)\\.(0?\\d|1\\d|2[0-3])\\:[0-5]\\d";
            this.flikrPltEdit.Properties.Mask.IgnoreMaskBlank = false;
            this.flikrPltEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.flikrPltEdit.Properties.Mask.SaveLiteral = false;
            this.flikrPltEdit.Properties.Mask.ShowPlaceHolders = false;
            this.flikrPltEdit.Size = new System.Drawing.Size(68, 20);
            this.flikrPltEdit.TabIndex = 1;
            this.flikrPltEdit.EditValueChanged += new System.EventHandler(this.flikrPltEdit_EditValueChanged);
            // 
            // lblPst
            // 
            this.lblPst.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPst.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPst.Location = new System.Drawing.Point(5, 25);
            this.lblPst.Name = "lblPst";
            this.lblPst.Size = new System.Drawing.Size(129, 20);
            this.lblPst.TabIndex = 47;
            this.lblPst.Text = "Pst [min]:";
            this.lblPst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // riCBImaxType
            // 
            this.riCBImaxType.AutoHeight = false;
            this.riCBImaxType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCBImaxType.Items.AddRange(new object[] {
            "A",
            "% Inom"});
            this.riCBImaxType.Name = "riCBImaxType";
            this.riCBImaxType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btn50160
            // 
            this.btn50160.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn50160.Location = new System.Drawing.Point(435, 285);
            this.btn50160.Name = "btn50160";
            this.btn50160.Size = new System.Drawing.Size(124, 23);
            this.btn50160.TabIndex = 73;
            this.btn50160.Text = "Default Values";
            this.btn50160.ToolTip = "Set values by ....";
            this.btn50160.Click += new System.EventHandler(this.btn50160_Click);
            // 
            // cEN50160
            // 
            this.cEN50160.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cEN50160.EditValue = "EN 50160 ed. 3/A3";
            this.cEN50160.Location = new System.Drawing.Point(293, 287);
            this.cEN50160.Name = "cEN50160";
            this.cEN50160.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cEN50160.Properties.Appearance.Options.UseFont = true;
            this.cEN50160.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cEN50160.Properties.Items.AddRange(new object[] {
            "EN 50160 ed. 3",
            "EN 50160 ed. 3/A3"});
            this.cEN50160.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cEN50160.Size = new System.Drawing.Size(136, 20);
            this.cEN50160.TabIndex = 74;
            // 
            // C_UNI_MainPQ
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.cEN50160);
            this.Controls.Add(this.btn50160);
            this.Controls.Add(this.G1);
            this.Controls.Add(this.list3);
            this.Name = "C_UNI_MainPQ";
            this.Size = new System.Drawing.Size(562, 417);
            ((System.ComponentModel.ISupportInitialize)(this.list3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBeventType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBeventRef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBAcontent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.G1)).EndInit();
            this.G1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flikrPstComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFlickerKL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrOfsetspin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrPltspin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrOfsetEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flikrPltEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEN50160.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBImaxType)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Grid with columns 0 (property), 1 ("Value", lower limit or single value) and 2
        /// ("Value2", upper limit). Rows are found by their string Tag.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList list3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        /// <summary>
        /// Its items are stored in row cells as objects, and SetFromGUI maps their text back to
        /// PERIODA seconds by position.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBIntervals;
        /// <summary>
        /// Filled in Initialize only when the content row exists. SetFromGUI compares cell values
        /// with these items by reference.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBAcontent;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBLine;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        /// <summary>
        /// Group holding the flicker controls. A non-null Tag marks it as enabled for loading and
        /// saving.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl G1;
        /// <summary>
        /// Holds Pst lengths as boxed bytes, which the flicker handlers unbox directly.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit flikrPstComboBox;
        private DevExpress.XtraEditors.CheckEdit cFlickerKL;
        /// <summary>
        /// Offset in Pst intervals. Its maximum tracks Plt − 1 once flikrPltSpinChange runs.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit flikrOfsetspin;
        /// <summary>
        /// Plt in Pst intervals, limited to 2–1008 in InitializeComponent. Each change updates the
        /// Plt text and the offset limits.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit flikrPltspin;
        private System.Windows.Forms.Label lblPltStart;
        private DevExpress.XtraEditors.TextEdit flikrOfsetEdit;
        private System.Windows.Forms.Label lblPlt;
        private DevExpress.XtraEditors.TextEdit flikrPltEdit;
        private System.Windows.Forms.Label lblPst;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBeventType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBeventRef;
        /// <summary>
        /// Check box editor for column 1 of the RVCr row, which SetToGUI fills with a bool.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCE;
        private DevExpress.XtraEditors.SimpleButton btn50160;
        /// <summary>
        /// Edition choice, read only by btn50160_Click for the H15 and H21 defaults.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cEN50160;
        /// <summary>
        /// Holds the items "A" and "% Inom". Their text decides bit 0x40 through the "%" test.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBImaxType;
        #endregion
    }
}
