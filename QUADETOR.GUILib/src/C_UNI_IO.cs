/*
 * Moves the I/O page's blocks and items between a UniversalConfigs and typed objects, and shows
 * the items in a list beside a C_IO_Item editor. SetToGUI reads each block through Load, which
 * uses reflection to read one array per public field (prefix_field) and builds one object per
 * slot. Items are then sorted into groups by the parallel IO_group array. SetFromGUI flattens the
 * groups in order and writes blocks, items and group numbers back through Save. Items reach the
 * shared blocks through their con reference, and Delete and UpdateButton call back into the page's
 * RefreshList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// I/O management (InputOutput group): the conditions and actions of the device, in groups of
    /// items, and the blocks the items point into (RCM, analog and digital inputs and outputs,
    /// messages, logs...). Each item is edited in a C_IO_Item.
    /// Every block is kept in the config as one array per field, named Block_field (for example
    /// RCM_lUP), one element per slot; items are kept the same way under IO_.
    /// </summary>
    public class C_UNI_IO : AbstractSettingUniPanel
    {
        /// <summary>Kind of item: a condition on a measured value (I), a condition on an input, an output action (O) or a command.</summary>
        public enum EIO { I, O, Input, Cmd }
        /// <summary>Kind of condition: on an actual value (Act) or on a device state (DS).</summary>
        public enum EI { Act, DS }
        /// <summary>How an item joins the one before it.</summary>
        public enum EC { And, Or }

        /// <summary>One RCM limit as RCMReport.eplug's report takes it over: the channel, the upper (warning and critical) and lower limits in A. NaN where the device sets none.</summary>
        public class RCMVals
        {
            /// <summary>
            /// Set by GetRCM to Ch for version 0 slots, and to the bit number taken from the Ch
            /// mask for version 1 slots.
            /// </summary>
            public int Phase;
            public float HighLimit;
            /// <summary>
            /// GetRCM always sets this to NaN, since RCMcfg holds no second upper limit.
            /// </summary>
            public float HighestLimit;
            public float LowLimit;
        }

        /// <summary>RCM slot. Version 0: Ch is the channel, lUP/lDW the limits. Version 1: Ch is a channel bit mask, lUP the limit.</summary>
        public class RCMcfg { public int version; public int Ch; public int Cnf; public float lUP; public float lDW; public float Hist; public uint dUP; public uint dDW; public int cmd; }
        /// <summary>
        /// The public field names of these classes are part of the config keys, because Load and
        /// Save build names such as AI_k and AI_q from them. Renaming a field changes which stored
        /// values it reads and writes.
        /// </summary>
        public class AIcfg { public float k; public float q; public string nVelicina = ""; public string nJednotka = ""; }
        /// <summary>
        /// k starts at 1 because Load only overwrites a field where its stored array has a non-null
        /// element at that slot, so a slot beyond a shorter AO_k array keeps a gain of 1.
        /// </summary>
        public class AOcfg { public float k = 1; public float q; public float d; }
        public class DIcfg { public float k1; public float k2; public float Offset; public string nVal1 = ""; public string nQua1 = ""; public string nVal2 = ""; public string nQua2 = ""; }
        public class EOOcfg { public int Typ; public int P; public float V; }
        public class CMcfg
        {
            public const int Len = 16;
            /// <summary>
            /// COM_DL defaults to Len and d to a 16-byte buffer, but Load replaces d with whatever
            /// byte array is stored for that slot, so its length can differ.
            /// </summary>
            public int com; public int l; public int COM_DL = Len; public byte[] d = new byte[Len];
        }
        public class LOGcfg { public int Id; public int Type; public string Name = ""; }
        public class HMcfg { public int cmd; public string Name = ""; }
        public class TRENDcfg { public int U; public int I; public int Pre; public int Post; }
        public class HISTEcfg { public float dP; public float dU; public ushort Tmin; public ushort Cfg; }
        public class PEONcfg { public float Umin; public float Unes1; public float Unes2; public uint TimHJ; public uint TimUnes1; public uint TimUnes2; public uint mode; public byte ZNVN_N; public float ZNVN_Unom; }
        /// <summary>
        /// Array fields are stored as float[][] or int[][], with one inner array per slot.
        /// </summary>
        public class PUFcfg { public float[] U = new float[4]; public int[] Ud = new int[4]; public float[] F = new float[4]; public int[] Fd = new int[4]; public int ok; public int phase; }
        public class VFcfg { public float dU; public uint Tmin; public uint Tmax; public byte N; public int Cfg; }
        /// <summary>Names of the data messages offered for an item.</summary>
        public class DMcfg { public List<string> list = new List<string>(); }

        /// <summary>One condition or action. The blocks are shared by all items of the page.</summary>
        public class Item
        {
            /// <summary>
            /// Load leaves this null, because ReadArray has no mapping for C_UNI_IO, and Save skips
            /// it. SetToGUI assigns it after loading.
            /// </summary>
            public C_UNI_IO con;
            /// <summary>
            /// Enum fields are saved as int arrays and converted back with Enum.ToObject on load.
            /// </summary>
            public EIO TypIO;
            public EI TypI;
            public EC TypC;
            public int I_typ1, I_typ2, I_rule, I_delay;
            public float I_val, I_his;
            public int O_typ1, O_typ2, O_delay;
            public int GO_U, GO_I, GO_Nth, GO_TE, GO_TEl, GO_Typ, GO_Spp;
            public float GO_Sps;
            public string DMs = "";
            public string EMAIL_S = "", EMAIL_D = "";

            /// <summary>
            /// These are properties, not fields, so Save and Load ignore them. They always return
            /// the page's current arrays, even after SetToGUI replaces those arrays.
            /// </summary>
            public RCMcfg[] RCM { get { return con.RCM; } }
            public AIcfg[] AI { get { return con.AI; } }
            public AOcfg[] AO { get { return con.AO; } }
            public DIcfg[] DI { get { return con.DI; } }
            public EOOcfg[] EOO { get { return con.EOO; } }
            public CMcfg[] CM { get { return con.CM; } }
            public LOGcfg[] LOG { get { return con.LOG; } }
            public HMcfg[] HM { get { return con.HM; } }
            public TRENDcfg TREND { get { return con.TREND; } }
            public HISTEcfg HISTE { get { return con.HISTE; } }
            public PEONcfg PEON { get { return con.PEON; } }
            public PUFcfg PUF { get { return con.PUF; } }
            public VFcfg VF { get { return con.VF; } }
            public DMcfg DM { get { return con.DM; } }

            /// <summary>Refreshes the item's line in the page's list.</summary>
            public void UpdateButton()
            {
                // con is null for an item not yet attached to a page.
                if (con != null)
                    con.RefreshList();
            }

            /// <summary>Removes the item from its group, asking first when ask is set.</summary>
            public void Delete(bool ask)
            {
                if (con == null)
                    return;
                if (ask && AdvancedMessageBox.Show(global::Resources.GlobalTR.Delete + "?", global::Resources.GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                // List.Remove drops only the first match by reference. A group left empty stays in
                // the list and keeps its number.
                foreach (Group g in con.list)
                    g.list.Remove(this);
                con.RefreshList();
            }

            public override string ToString()
            {
                // The ListBox shows this text. For example, an output with O_typ2 5 reads "O 5".
                if (TypIO == EIO.O || TypIO == EIO.Cmd)
                    return string.Format("{0} {1}", TypIO, O_typ2);
                if (TypI == EI.DS)
                    return string.Format("{0} {1}", TypC, C_IO_Item.ConvertActDStoString(I_typ2));
                // Only the low bit of I_rule selects the rule text.
                return string.Format("{0} {1} {2} {3}", TypC, C_IO_Item.ConvertActVtoString(I_typ1), C_IO_Item.ConvertActRtoString(I_rule & 1), I_val);
            }
        }

        /// <summary>The items that act together: conditions joined by TypC and the actions they trigger.</summary>
        public class Group
        {
            public List<Item> list = new List<Item>();
        }

        /// <summary>
        /// An item's group number, saved in IO_group, is its group's index in this list.
        /// </summary>
        public List<Group> list = new List<Group>();
        /// <summary>
        /// The arrays start empty, so SetFromGUI before SetToGUI writes zero-length arrays.
        /// </summary>
        public RCMcfg[] RCM = new RCMcfg[0];
        public AIcfg[] AI = new AIcfg[0];
        public AOcfg[] AO = new AOcfg[0];
        public DIcfg[] DI = new DIcfg[0];
        public EOOcfg[] EOO = new EOOcfg[0];
        public CMcfg[] CM = new CMcfg[0];
        public LOGcfg[] LOG = new LOGcfg[0];
        public HMcfg[] HM = new HMcfg[0];
        /// <summary>
        /// The single-slot blocks are null until loaded, and SetFromGUI skips a null block, leaving
        /// its stored values untouched.
        /// </summary>
        public TRENDcfg TREND;
        public HISTEcfg HISTE;
        public PEONcfg PEON;
        public PUFcfg PUF;
        public VFcfg VF;
        public DMcfg DM = new DMcfg();

        ListBox lbItems;
        C_IO_Item editor;
        bool readOnly;

        public C_UNI_IO()
        {
            InitializeComponent();
        }

        public C_UNI_IO(DeviceManager devM, UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            // ic is negative when the config has no InputOutput group. SetToGUI and SetFromGUI
            // then return without doing anything.
            ic = uni.GetConfIC("InputOutput");
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.InputOutput;
        }

        /// <summary>The RCM slots of a config, one entry per channel they watch.</summary>
        public static List<RCMVals> GetRCM(UniversalConfigs uni)
        {
            // An empty list is returned when there is no config or no InputOutput group.
            List<RCMVals> ret = new List<RCMVals>();
            if (uni == null)
                return ret;
            int ic = uni.GetConfIC("InputOutput");
            if (ic < 0)
                return ret;
            foreach (RCMcfg r in Load<RCMcfg>(uni, ic, "RCM"))
            {
                // Version 1 slots are expanded per set bit. For example, Ch 5 (bits 0 and 2)
                // yields two entries, Phase 0 and Phase 2, with the same HighLimit and a NaN
                // LowLimit. A version 0 slot with Ch 3 yields one entry, Phase 3.
                if (r.version == 0)
                    ret.Add(new RCMVals { Phase = r.Ch, HighLimit = r.lUP, HighestLimit = float.NaN, LowLimit = r.lDW });
                else
                    for (int b = 0; b < 32; b++)
                        if ((r.Ch & (1 << b)) != 0)
                            ret.Add(new RCMVals { Phase = b, HighLimit = r.lUP, HighestLimit = float.NaN, LowLimit = float.NaN });
            }
            return ret;
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null || ic < 0)
                return;
            RCM = Load<RCMcfg>(uni, ic, "RCM");
            AI = Load<AIcfg>(uni, ic, "AI");
            AO = Load<AOcfg>(uni, ic, "AO");
            DI = Load<DIcfg>(uni, ic, "DI");
            EOO = Load<EOOcfg>(uni, ic, "EOO");
            CM = Load<CMcfg>(uni, ic, "CM");
            LOG = Load<LOGcfg>(uni, ic, "LOG");
            HM = Load<HMcfg>(uni, ic, "HM");
            // First keeps only slot 0 and returns null when nothing is stored.
            TREND = First(Load<TRENDcfg>(uni, ic, "TREND"));
            HISTE = First(Load<HISTEcfg>(uni, ic, "HISTE"));
            PEON = First(Load<PEONcfg>(uni, ic, "PEON"));
            PUF = First(Load<PUFcfg>(uni, ic, "PUF"));
            VF = First(Load<VFcfg>(uni, ic, "VF"));
            string[] dm = uni.GetValue<string[]>(ic, "DM_list", null);
            // DM is rebuilt from scratch so names from an earlier load do not remain.
            DM = new DMcfg();
            if (dm != null)
                DM.list.AddRange(dm);

            // Items carry the number of their group in IO_group.
            list.Clear();
            int[] grp = uni.GetValue<int[]>(ic, "IO_group", null);
            Item[] items = Load<Item>(uni, ic, "IO");
            for (int i = 0; i < items.Length; i++)
            {
                // Items without a matching IO_group entry go to group 0. Groups are created up to
                // the highest number, so grp {0,2} gives groups 0, 1 and 2, with group 1 empty.
                int g = grp != null && i < grp.Length ? grp[i] : 0;
                while (list.Count <= g)
                    list.Add(new Group());
                items[i].con = this;
                list[g].list.Add(items[i]);
            }
            // The previous selection cannot be kept, since the reloaded items are new objects that
            // the list does not contain.
            RefreshList();
        }

        public override void SetFromGUI(UniversalConfigs uni)
        {
            if (uni == null || ic < 0)
                return;
            Save(uni, ic, "RCM", RCM);
            Save(uni, ic, "AI", AI);
            Save(uni, ic, "AO", AO);
            Save(uni, ic, "DI", DI);
            Save(uni, ic, "EOO", EOO);
            Save(uni, ic, "CM", CM);
            Save(uni, ic, "LOG", LOG);
            Save(uni, ic, "HM", HM);
            if (TREND != null) Save(uni, ic, "TREND", new[] { TREND });
            if (HISTE != null) Save(uni, ic, "HISTE", new[] { HISTE });
            if (PEON != null) Save(uni, ic, "PEON", new[] { PEON });
            if (PUF != null) Save(uni, ic, "PUF", new[] { PUF });
            if (VF != null) Save(uni, ic, "VF", new[] { VF });
            uni.SetValue<string[]>(ic, "DM_list", DM.list.ToArray());
            List<Item> items = new List<Item>();
            List<int> grp = new List<int>();
            // Groups are flattened in order. For example, groups [a,b], [], [c] give IO items a,
            // b, c and IO_group {0,0,2}. An empty group writes nothing, but the gap keeps later
            // numbers stable.
            for (int g = 0; g < list.Count; g++)
                foreach (Item it in list[g].list)
                {
                    items.Add(it);
                    grp.Add(g);
                }
            Save(uni, ic, "IO", items.ToArray());
            // IO and IO_group are parallel arrays: element i of IO_group is the group of item i.
            uni.SetValue<int[]>(ic, "IO_group", grp.ToArray());
        }

        /// <summary>Passes the connection type to the item editor (Install page).</summary>
        public void SetByCtype(int p, bool p4)
        {
            // The editor is created in InitializeComponent, so this works on any constructed page.
            editor.SetByCtype(p, p4);
        }

        /// <summary>Voltage events on three phases: the items' event choice is then fixed.</summary>
        public void SetVE3P(bool vet)
        {
            // The flag is static, so it applies to every C_IO_Item at once.
            C_IO_Item.isVE3P = vet;
        }

        public void SetReadOnly(bool readOnly)
        {
            this.readOnly = readOnly;
            // The editor starts disabled and becomes usable only through this call.
            editor.Enabled = !readOnly;
        }

        internal void RefreshList()
        {
            // The selection is restored by reference, so it survives only when the same Item
            // objects are listed again.
            object sel = lbItems.SelectedItem;
            lbItems.BeginUpdate();
            lbItems.Items.Clear();
            foreach (Group g in list)
                foreach (Item it in g.list)
                    lbItems.Items.Add(it);
            lbItems.EndUpdate();
            if (sel != null && lbItems.Items.Contains(sel))
                lbItems.SelectedItem = sel;
        }

        void lbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "as Item" gives null when nothing is selected.
            editor.SetItem(lbItems.SelectedItem as Item);
        }

        static T First<T>(T[] a) where T : class
        {
            return a.Length > 0 ? a[0] : null;
        }

        /// <summary>Reads the slots of a block: one array per public field, named prefix_field; the longest array gives the count.</summary>
        static T[] Load<T>(UniversalConfigs uni, int ic, string prefix) where T : new()
        {
            // Each field is matched by its own key name, so field order does not affect which
            // values are read.
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            Array[] vals = new Array[fields.Length];
            int n = 0;
            for (int f = 0; f < fields.Length; f++)
            {
                // Fields of types ReadArray does not map get null here and keep their default
                // value.
                vals[f] = ReadArray(uni, ic, prefix + "_" + fields[f].Name, fields[f].FieldType);
                // The longest array sets the slot count. For example, with AI_k of length 3 and
                // AI_q of length 2 there are three slots, and slot 2 keeps q = 0.
                if (vals[f] != null && vals[f].Length > n)
                    n = vals[f].Length;
            }
            T[] ret = new T[n];
            for (int i = 0; i < n; i++)
            {
                ret[i] = new T();
                for (int f = 0; f < fields.Length; f++)
                    if (vals[f] != null && i < vals[f].Length && vals[f].GetValue(i) != null)
                    {
                        object v = vals[f].GetValue(i);
                        if (fields[f].FieldType.IsEnum)
                            v = Enum.ToObject(fields[f].FieldType, v);
                        fields[f].SetValue(ret[i], v);
                    }
            }
            return ret;
        }

        static void Save<T>(UniversalConfigs uni, int ic, string prefix, T[] items)
        {
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Enums are stored as int. The con field is skipped so the back reference is not
                // saved.
                Type t = f.FieldType.IsEnum ? typeof(int) : f.FieldType;
                if (t == typeof(C_UNI_IO))
                    continue;
                // With zero items, each key is written as a zero-length array.
                Array a = Array.CreateInstance(t, items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    object v = f.GetValue(items[i]);
                    a.SetValue(f.FieldType.IsEnum ? Convert.ToInt32(v) : v, i);
                }
                // WriteArray writes nothing for array types it does not list, such as a List
                // field, so those fields are never saved.
                WriteArray(uni, ic, prefix + "_" + f.Name, a);
            }
        }

        static void WriteArray(UniversalConfigs uni, int ic, string name, Array a)
        {
            // The branch is chosen by the array's runtime element type, which Save took from the
            // field type.
            if (a is int[]) uni.SetValue<int[]>(ic, name, a);
            else if (a is uint[]) uni.SetValue<uint[]>(ic, name, a);
            else if (a is ushort[]) uni.SetValue<ushort[]>(ic, name, a);
            else if (a is byte[]) uni.SetValue<byte[]>(ic, name, a);
            else if (a is float[]) uni.SetValue<float[]>(ic, name, a);
            else if (a is string[]) uni.SetValue<string[]>(ic, name, a);
            else if (a is byte[][]) uni.SetValue<byte[][]>(ic, name, a);
            else if (a is int[][]) uni.SetValue<int[][]>(ic, name, a);
            else if (a is float[][]) uni.SetValue<float[][]>(ic, name, a);
        }

        /// <summary>
        /// This mirrors WriteArray: each field type maps to the array type it is stored as, with
        /// enums read as int[].
        /// </summary>
        static Array ReadArray(UniversalConfigs uni, int ic, string name, Type t)
        {
            if (t == typeof(int) || t.IsEnum) return uni.GetValue<int[]>(ic, name, null);
            if (t == typeof(uint)) return uni.GetValue<uint[]>(ic, name, null);
            if (t == typeof(ushort)) return uni.GetValue<ushort[]>(ic, name, null);
            if (t == typeof(byte)) return uni.GetValue<byte[]>(ic, name, null);
            if (t == typeof(float)) return uni.GetValue<float[]>(ic, name, null);
            if (t == typeof(string)) return uni.GetValue<string[]>(ic, name, null);
            if (t == typeof(byte[])) return uni.GetValue<byte[][]>(ic, name, null);
            if (t == typeof(int[])) return uni.GetValue<int[][]>(ic, name, null);
            if (t == typeof(float[])) return uni.GetValue<float[][]>(ic, name, null);
            return null;
        }

        /// <summary>
        /// The left pane holds the item list and the right pane the editor, which stays disabled
        /// until SetReadOnly(false).
        /// </summary>
        void InitializeComponent()
        {
            lbItems = new ListBox();
            editor = new C_IO_Item();
            SplitContainer split = new SplitContainer();
            SuspendLayout();
            split.Dock = DockStyle.Fill;
            split.SplitterDistance = 220;
            lbItems.Dock = DockStyle.Fill;
            lbItems.SelectedIndexChanged += lbItems_SelectedIndexChanged;
            editor.Dock = DockStyle.Fill;
            editor.Enabled = false;
            split.Panel1.Controls.Add(lbItems);
            split.Panel2.Controls.Add(editor);
            Controls.Add(split);
            Name = "C_UNI_IO";
            Size = new Size(800, 500);
            ResumeLayout(false);
        }
    }
}
