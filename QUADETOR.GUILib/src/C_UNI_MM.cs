/*
 * Backs a settings panel whose tree list shows sets of register items and whose tabs hold the
 * controls declared here. Translate fills those controls' captions from the GlobalTR resource
 * strings. Tree nodes are tied back to data by linear searches of cs.list, where each Set and each
 * Item keeps its own TreeListNode in field n. The name builders turn a Set or Item into the text
 * shown for it in the tree. SetMapsName first calls cs.SetToConf and then puts register and string
 * usage counts into the caption of the nMap node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using Resources;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_MM : AbstractSettingUniPanel
    {
        private int gc = 0;
        private bool DeviceOnly;
        private bool GUI;
        public TreeListNode nSet;
        /// <summary>
        /// Tree node whose first-column caption SetMapsName rewrites with the usage counts; it must
        /// be assigned before SetMapsName runs.
        /// </summary>
        public TreeListNode nMap;
        public TreeListNode nSel;
        /// <summary>
        /// Supplies Value_CNT, the total shown after the slash in the register-table part of the
        /// maps caption.
        /// </summary>
        public Conf con;
        /// <summary>
        /// Holds every Set in display order. The lookup helpers search it, the one-based numbering
        /// in GetSetName comes from positions in it, and SetMapsName reads its con for the
        /// string-table counts.
        /// </summary>
        public ContoSet cs;
        private bool ignoreSelectionChange = false;
        private int ver104 = -1;

        private IContainer components;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private LabelControl labelControl38;
        private CheckEdit cEnabled;
        private LabelControl lUDPmode;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private TextEdit tUDPinterval;
        private LabelControl labelControl7;
        private TextEdit tUDPid;
        private TextEdit tUDPip;
        private SpinEdit nUDPport;
        private LabelControl labelControl8;
        private LabelControl labelControl6;
        private GroupControl gGeneral;
        private ContextMenuStrip menuMM;
        private ToolStripMenuItem tsAdd;
        private ToolStripMenuItem tsLoad;
        private ToolStripMenuItem tsSave;
        private ToolStripMenuItem tsClear;
        private GroupControl gProperty;
        private TreeList tl;
        private GroupControl gMaps;
        private SimpleButton bSaveToFile;
        private SimpleButton bLoadFromFile;
        private SimpleButton bAdd;
        private SimpleButton bRemove;
        private TreeListColumn treeListColumn1;
        private GroupControl gRegister;
        private TextEdit tRr;
        private SimpleButton bRremove;
        private SimpleButton bRnew;
        private LabelControl labelControl9;
        private LabelControl labelControl13;
        private TextEdit tRf;
        private LabelControl labelControl12;
        private LabelControl labelControl11;
        private TextEdit tRu;
        private LabelControl labelControl10;
        private LabelControl labelControl14;
        private TextEdit tRk;
        private LabelControl labelControl16;
        private TextEdit tSid;
        private LabelControl labelControl15;
        private TextEdit tSn;
        private LabelControl labelControl17;
        private ComboBoxEdit cRc;
        private MemoEdit mUDP;
        private SimpleButton bUDPsendD;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage3;
        private MemoEdit mUDPdt;
        private MemoEdit mUDPdv;
        private GroupControl gMaps2;
        private SimpleButton bSaveToFileM;
        private SimpleButton bLoadFromFileM;
        private SimpleButton bSetCopy;
        private SimpleButton bSetPaste;
        private SimpleButton bItemPaste;
        private SimpleButton bItemCopy;
        private SimpleButton bMapClearAll;
        private GroupControl gMultiSelect;
        private SimpleButton bMSdelete;
        private SimpleButton bMScopy;
        private XtraTabControl TCMain;
        private XtraTabPage tpArchive;
        private CheckedListBoxControl clbArchSet;
        private LabelControl labelControl18;
        private LabelControl labelControl19;
        private CheckEdit cArchEnabled;
        private LabelControl labelControl20;
        private LabelControl labelControl21;
        private LabelControl labelControl22;
        private CheckEdit cArchMaxMin;
        private SimpleButton bSetUp;
        private SimpleButton bSetDown;
        private SimpleButton bWizard;
        private CheckEdit cAdvanced;
        public PanelControl pUDP;
        private SpinEdit sSda;
        private SpinEdit tInterval;
        private SpinEdit tArchInterval;
        public PanelControl pIEC104;
        private LabelControl labelControl26;
        private CheckEdit checkEdit1;
        private System.Windows.Forms.Timer timer104;
        private LabelControl labelControl51;
        private SpinEdit n104EONpersend;
        private LabelControl labelControl35;
        private LabelControl labelControl50;
        private LabelControl labelControl45;
        private SpinEdit n104EON3Q1;
        private LabelControl labelControl44;
        private SpinEdit n104EON3P1;
        private LabelControl labelControl40;
        private LabelControl labelControl39;
        private SpinEdit n104EONU121;
        private SpinEdit n104EONNes1;
        private LabelControl labelControl37;
        private SpinEdit n104EONStavD1;
        private LabelControl labelControl34;
        private LabelControl labelControl33;
        private LabelControl labelControl32;
        private LabelControl labelControl31;
        private SpinEdit n104T3;
        private LabelControl labelControl30;
        private SpinEdit n104T2;
        private LabelControl labelControl29;
        private SpinEdit n104T1;
        private LabelControl labelControl28;
        private SpinEdit n104W;
        private LabelControl labelControl27;
        private SpinEdit n104K;
        private LabelControl labelControl52;
        private SpinEdit n104Port;
        private LabelControl labelControl48;
        private LabelControl labelControl47;
        private LabelControl labelControl36;
        private LabelControl labelControl46;
        private SpinEdit n104sOfOA;
        private LabelControl labelControl43;
        private SpinEdit n104sOfCOT;
        private LabelControl labelControl42;
        private SpinEdit n104sOfCA;
        private LabelControl labelControl41;
        private SpinEdit n104CA;
        private LabelControl labelControl53;
        private SpinEdit n104EON3Q3;
        private SpinEdit n104EON3P3;
        private SpinEdit n104EONU123;
        private SpinEdit n104EONNes3;
        private SpinEdit n104EONStavD3;
        private LabelControl labelControl49;
        private SpinEdit n104EON3Q2;
        private SpinEdit n104EON3P2;
        private SpinEdit n104EONU122;
        private SpinEdit n104EONNes2;
        private SpinEdit n104EONStavD2;
        private SimpleButton b104Default;
        private SpinEdit n104EONDI43;
        private SpinEdit n104EONDI42;
        private LabelControl labelControl55;
        private SpinEdit n104EONDI41;
        private SpinEdit n104EONDI33;
        private SpinEdit n104EONDI32;
        private LabelControl labelControl54;
        private SpinEdit n104EONDI31;
        private MMquantityPanel mRn;
        private SimpleButton bItemApply;
        private TextEdit tItemResult;
        private GroupControl gProperty2;
        private PanelControl pQUADETOR;
        private LabelControl labelControl60;
        private LabelControl labelControl59;
        private LabelControl labelControl58;
        private LabelControl labelControl57;
        private LabelControl labelControl56;
        private PanelControl pEON;
        private TextEdit tRn;
        private GroupControl gSampler;
        private SamplerControl samplerControl1;
        private ComboBoxEdit cUDPpush;
        private XtraTabPage xtraTabPage4;
        private MemoEdit mSampler;

        /// <summary>
        /// Assigns only display text and touches no data, so it can run again whenever the language
        /// changes. The copy and paste buttons get a shortcut hint added to the translated word,
        /// giving text shaped like Copy (Ctrl+C) built from GlobalTR.Copy and GlobalTR.Ctrl.
        /// Several group boxes share the General caption.
        /// </summary>
        private void Translate()
        {
            b104Default.Text = GlobalTR.DefaultValues;
            bAdd.Text = GlobalTR.AddRegister;
            bItemApply.Text = GlobalTR.Apply;
            bItemCopy.Text = GlobalTR.Copy;
            bItemPaste.Text = GlobalTR.Paste;
            bLoadFromFile.Text = GlobalTR.LoadSetFromFile;
            bLoadFromFileM.Text = GlobalTR.LoadMapFromFile;
            bMapClearAll.Text = GlobalTR.ClearAll;
            bMScopy.Text = GlobalTR.Copy;
            bMSdelete.Text = GlobalTR.Delete;
            bRemove.Text = GlobalTR.ClearRegisters;
            bRnew.Text = GlobalTR.New;
            bRremove.Text = GlobalTR.Remove;
            bSaveToFile.Text = GlobalTR.SaveSetToFile;
            bSaveToFileM.Text = GlobalTR.SaveMapToFile;
            bSetCopy.Text = GlobalTR.Copy + " (" + GlobalTR.Ctrl + "+C)";
            bSetDown.Text = GlobalTR.MoveDownCtrldown;
            bSetPaste.Text = GlobalTR.Paste + " (" + GlobalTR.Ctrl + "+V)";
            bSetUp.Text = GlobalTR.MoveUpCtrlUp;
            bUDPsendD.Text = GlobalTR.Send;
            bWizard.Text = GlobalTR.AutoConfigMM;
            cAdvanced.Properties.Caption = GlobalTR.Advanced + ":";
            gGeneral.Text = GlobalTR.General;
            gMaps.Text = GlobalTR.General;
            gMaps2.Text = GlobalTR.General;
            gMultiSelect.Text = GlobalTR.General;
            gProperty.Text = GlobalTR.Settings;
            gProperty2.Text = GlobalTR.Property;
            gRegister.Text = GlobalTR.General;
            labelControl1.Text = GlobalTR.Interval + ":";
            labelControl10.Text = GlobalTR.Name;
            labelControl11.Text = GlobalTR.Unit;
            labelControl12.Text = GlobalTR.Conversion;
            labelControl13.Text = GlobalTR.Fnc;
            labelControl14.Text = GlobalTR.Multiplier;
            labelControl15.Text = GlobalTR.Name;
            labelControl16.Text = GlobalTR.UserId;
            labelControl17.Text = GlobalTR.DeviceAddress;
            labelControl18.Text = GlobalTR.Enabled + ":";
            labelControl19.Text = GlobalTR.Interval + ":";
            labelControl21.Text = GlobalTR.Sets + ":";
            labelControl22.Text = GlobalTR.MinMax + ":";
            labelControl26.Text = GlobalTR.Enabled + ":";
            labelControl35.Text = GlobalTR.PeriodicTransmissionOfData;
            labelControl36.Text = GlobalTR.Octet;
            labelControl37.Text = GlobalTR.DEONStatusDI1DI2;
            labelControl38.Text = GlobalTR.Enabled + ":";
            labelControl39.Text = GlobalTR.Unbalance;
            labelControl41.Text = GlobalTR.CommunicationAddressASDU + ":";
            labelControl42.Text = GlobalTR.ComAddressLength + ":";
            labelControl43.Text = GlobalTR.TransmissionCauseLengthCOT + ":";
            labelControl46.Text = GlobalTR.LengthOfInformationObjectAddress + ":";
            labelControl47.Text = GlobalTR.Octet;
            labelControl48.Text = GlobalTR.Octet;
            labelControl5.Text = GlobalTR.Interval + ":";
            labelControl52.Text = GlobalTR.Port + ":";
            labelControl6.Text = GlobalTR.IPAddress + ":";
            labelControl8.Text = GlobalTR.Port + ":";
            labelControl9.Text = GlobalTR.Register;
            tpArchive.Text = GlobalTR.Archive;
            tsAdd.Text = GlobalTR.Add;
            tsClear.Text = GlobalTR.Remove;
            tsLoad.Text = GlobalTR.LoadFromFile;
            tsSave.Text = GlobalTR.SaveToFile;
            tUDPid.ToolTip = GlobalTR.OptionalUserdefinedIdentification04294967295;
            xtraTabPage1.Text = GlobalTR.Values;
            xtraTabPage2.Text = GlobalTR.DescriptionTables;
            xtraTabPage3.Text = GlobalTR.DescriptionValues;
        }
        /// <summary>
        /// Finds the Set that owns a given tree node by comparing each set's node n with ==,
        /// returning the first match. It returns null when no set matches, for example when the
        /// node belongs to an Item rather than a Set.
        /// </summary>
        private Set Getset(TreeListNode n)
        {
            // A plain linear scan, so its cost grows with the number of sets.
            foreach (Set S in cs.list)
            {
                if (S.n == n) return S;
            }
            return null;
        }
        /// <summary>
        /// Finds the Set whose item list contains the given Item, returning the first such set or
        /// null. Callers such as GetItemName rely on a null result to mean the item is not attached
        /// to any set.
        /// </summary>
        private Set Getset(Item vv)
        {

            // Without this guard a null item would be compared against every entry and could match
            // a null slot in some set's list.
            if (vv == null) return null;
            foreach (Set S in cs.list)
            {
                // Walks every item of every set, so its cost grows with the total item count, not
                // just the number of sets.
                foreach (Item v in S.list)
                {
                    if (v == vv) return S;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the Item whose tree node n equals the given node. Unlike the Item overload of
        /// Getset there is no null guard here, so a null node matches the first item whose own node
        /// is null. It returns null when only set nodes or unknown nodes are passed.
        /// </summary>
        private Item Getitem(TreeListNode n)
        {
            foreach (Set S in cs.list)
            {
                foreach (Item v in S.list)
                {
                    if (v.n == n) return v;
                }
            }
            return null;
        }
        /// <summary>
        /// Builds the tree caption for one register item as name, register, then conversion text.
        /// For example, an item with an empty Name and Reg 40001 gives N/A @ 40001 followed by a
        /// space and the text cs.GetConvertion returns for its Convert value.
        /// </summary>
        private string GetItemName(Item v)
        {
            // An item that is in no set gets an empty caption instead of raising an error.
            Set st = Getset(v); if (st == null) return "";
            int v_index = st.list.IndexOf(v); if (v_index == -1) return "";
            string s = (String.IsNullOrEmpty(v.Name) ? "N/A" : v.Name) + " @ " + v.Reg.ToString();
            s += " " + cs.GetConvertion(v.Convert);
            return s;
        }
        /// <summary>
        /// Builds the tree caption for a set from its one-based position in cs.list. It returns an
        /// empty string for null or for a set that is not in the list.
        /// </summary>
        private string GetSetName(Set st)
        {
            if (st == null) return "";
            int st_index = cs.list.IndexOf(st);
            if (st_index == -1) return "";
            // An empty set with no name shows only its number. For example, the third such set is
            // labelled 3.
            if (st.list.Count == 0 && String.IsNullOrEmpty(cs.list[st_index].Name)) return (st_index + 1).ToString();
            string s = (st_index + 1).ToString() + " : ";
            // Unnamed sets that hold items fall back to the literal word Set. The third set,
            // unnamed, at Adr 5 with two items reads 3 : Set @ 5 (Values: 2), with Values replaced
            // by its translation.
            if (String.IsNullOrEmpty(cs.list[st_index].Name)) s += "Set"; else s += cs.list[st_index].Name;
            s += " @ " + cs.list[st_index].Adr.ToString();
            s += " (" + GlobalTR.Values + ": " + st.list.Count.ToString() + ")";
            return s;
        }
        /// <summary>
        /// Call this after sets or items are added or removed so the map node caption matches the
        /// data.
        /// </summary>
        private void SetMapsName()
        {
            // Runs before any counter is read, so whatever it writes into the configuration is
            // already there when the caption is built below.
            cs.SetToConf();
            // build, store and set nodename
            int usedCNT = 0;
            // Adds up the items of all sets. For example, sets holding 3 and 5 items give a used
            // register count of 8.
            for (int i = 0; i < cs.list.Count; i++) usedCNT += cs.list[i].list.Count;
            // The register total comes from the panel's con, while both string-table figures come
            // from cs.con. With 8 used registers and a Value_CNT of 100 the first part reads
            // Register table: 8/100.
            nMap.SetValue(tl.Columns[0], "Maps (Register table: " + usedCNT.ToString() + "/" + con.Value_CNT.ToString() +
                ", String table: " + cs.con.used_str_cnt.ToString() + "/" + cs.con.String_CNT.ToString() + ")");
        }
    }
}
