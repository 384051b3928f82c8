/*
 * Builds lists of named sets, each holding items or measured quantities, from a stored device
 * configuration. GetList reads the "ModbusMaster" part of the configuration, converts it through
 * ContoSet into Aset groups and hands them to the ActData(ContoSet) constructor, which copies the
 * items and makes names unique. GetListEMI decodes the "Slaves" (or "SlavesExt") part, walks every
 * enabled input of every decoded device, and creates one Item per input, or per phase, with
 * parallel lists of quantity names and units. Both paths end with the same renaming pass: a name
 * that repeats an earlier one gets "_1", "_2", … appended. Both return null on failure or missing
 * input.
 */
using System;
using System.Collections.Generic;

using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types.MM;

namespace QUADETOR.Types.MM
{
    public class ActData
    {
        /// <summary>
        /// One named set. SetNameD is the default name and SetName the shown name. list holds
        /// copied configuration items for the ContoSet path. listQ and listU hold quantity names
        /// and units for the device path, always added in pairs, so listU[k] is the unit of
        /// listQ[k]. emi is filled only by GetListEMI.
        /// </summary>
        public class Item
        {
            public EMI_F[] emi;
            public string SetNameD = "";
            public string SetName = "";
            public List<Aset.Item> list = new List<Aset.Item>();
            public List<string> listQ = new List<string>();
            public List<string> listU = new List<string>();
            /// <summary>
            /// An empty or null display name falls back to the default name, so SetName is
            /// non-empty whenever nD is.
            /// </summary>
            public Item(string nD, string n)
            {
                SetNameD = nD;
                SetName = n;
                if (String.IsNullOrEmpty(SetName))
                {
                    SetName = SetNameD;
                }
            }
        }
        public List<Item> list = new List<Item>();
        public int cnt = 0;
        /// <summary>
        /// Looks only at the first cnt sets (indices 0 to cnt-1). The renaming passes call it with
        /// the current index, so a set is compared only against those before it. The first
        /// occurrence of a name keeps it, and later ones are renamed.
        /// </summary>
        bool SetNameInList(String n, int cnt)
        {
            for (int i = 0; i < cnt; i++)
            {
                if (list[i].SetName == n)
                { return true; }
            }
            return false;
        }
        /// <summary>
        /// Same idea inside one set: checks whether n already appears among the first cnt quantity
        /// names of set i. cnt is the position of the quantity being checked.
        /// </summary>
        bool SetValueInList(int i, String n, int cnt)
        {
            for (int j = 0; j < cnt; j++)
            {
                if (list[i].listQ[j] == n)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// With a null ContoSet, a null listAct or an empty listAct, the object stays empty, and
        /// GetList then returns null. Each Aset becomes one Item whose default name is "SET_" plus
        /// the one-based set number, for example Num 0 gives "SET_1". The set's own Name overrides
        /// this when non-empty.
        /// </summary>
        public ActData(ContoSet cs)
        {
            if (cs == null)
            { return; }
            if (cs.listAct == null)
            { return; }
            if (cs.listAct.Count == 0)
            { return; }
            foreach (Aset setn in cs.listAct)
            {
                Item it = new Item(String.Format("SET_{0}", setn.set.Num + 1), setn.set.Name);
                // The Aset items are added as the same objects. The renaming below assigns to
                // their name members, so those changes are also seen through cs.
                foreach (Aset.Item i in setn.data)
                {
                    it.list.Add(i);
                }
                this.list.Add(it);
            }
            {
                String n;
                int j = 1;
                for (int i = 0; i < list.Count; i++)
                {
                    Item it = list[i];
                    n = it.SetName;
                    // Each retry builds the suffix from the saved original name n, not from the
                    // last attempt. Names "A", "A", "A" therefore become "A", "A_1", "A_2": the
                    // third tries "A" (taken), then "A_1" (taken by the second), then "A_2".
                    for (j = 1; SetNameInList(it.SetName, i); j++)
                    {
                        it.SetName = n + "_" + j.ToString();
                    }
                    for (int ii = 0; ii < it.list.Count; ii++)
                    {
                        // Unnamed items get a placeholder based on their one-based position, for
                        // example the third item becomes "Undefined_3". This runs before the
                        // duplicate check so the placeholder takes part in it.
                        if (String.IsNullOrEmpty(it.list[ii].name))
                        { it.list[ii].name = "Undefined_" + (ii + 1).ToString(); }
                        n = it.list[ii].name;
                        // FindIndex(0, ii, …) searches only the items before ii. Uniqueness is
                        // judged on group and name joined together, but only name receives the
                        // "_j" suffix.
                        for (j = 1; this.list[i].list.FindIndex(0, ii, x => x.group + x.name == it.list[ii].group + it.list[ii].name) != -1; j++)
                        {
                            it.list[ii].name = n + "_" + j.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty instance. GetListEMI uses it and fills list itself.
        /// </summary>
        public ActData()
        { }
        /// <summary>
        /// Returns null when uni is null, when there is no "ModbusMaster" configuration, when any
        /// step throws, or when no set results. Callers therefore only need a null check and never
        /// see an empty ActData from this method.
        /// </summary>
        public static ActData GetList(UniversalConfigs uni)
        {
            try
            {
                if (uni == null)
                { return null; }
                int n1 = uni.GetConfIC("ModbusMaster");
                if (n1 == -1)
                { return null; }
                Conf conf = new Conf(uni, n1);
                ContoSet cs = new ContoSet(conf);
                // cs.list gets MTVT_CNT empty Set entries before the configuration is loaded and
                // converted. ConfToSet therefore works on a list already sized to that count.
                for (int i = 0; i < conf.MTVT_CNT; i++) { cs.list.Add(new Set()); }
                // The order is fixed by the data flow: load conf from uni, turn it into Set
                // entries, then into the Aset groups in cs.listAct that the constructor reads.
                conf.FromUni(uni);
                cs.ConfToSet();
                cs.SetToAset();
                ActData a = new ActData(cs);
                if (a.list.Count == 0) { return null; }
                return a;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Per-input settings attached to a device-path Item. Only the entry for the item's own
        /// input is changed from the defaults. Enabled marks that entry. cntFI is 3 when the input
        /// is split into per-phase items, else 1. bP and PN record the phases used and their
        /// labels. b3 allows three-phase totals. AddIn is set when an I4 quantity was added. di is
        /// the input's address offset, and din is the offset of the fourth input (see below). ident
        /// is the cloned identification with input and phase bits.
        /// </summary>
        public class EMI_F
        {
            public bool Enabled = false;
            public bool AddIn = false;
            public int cntFI = 1;
            public bool[] bP = new bool[] { true, true, true };
            public bool b3 = true;
            public String[] FN = new string[] { "", "", "" };
            public String[] PN = new string[] { "1", "2", "3" };
            public int di = 0;
            public int din = 0;
            public SmpIdentify ident;
        }
        /// <summary>
        /// The decoding steps run in order and any failure returns null: there must be a "Slaves"
        /// or "SlavesExt" configuration, a decoded device with at least one enabled input, and a
        /// non-null dict. Unlike GetList, this can return an ActData with an empty list. That
        /// happens when every enabled input is skipped or has no usable phase.
        /// </summary>
        public static ActData GetListEMI(UniversalConfigs uni, Dictionary<String, UniversalConfigs.InfoDataDownload> dict)
        {
            try
            {
                if (uni == null)
                { return null; }
                int n1 = uni.GetConfIC("Slaves");
                if (n1 == -1)
                { n1 = uni.GetConfIC("SlavesExt"); }
                if (n1 == -1)
                { return null; }
                EMIdecoder decoder = new EMIdecoder();
                decoder.GetFromUNI(uni);
                bool anyInputEnabled = false;
                // Only the first C/2 decoded entries are treated as devices, here and in the main
                // loop below. Bits 0x10, 0x20, 0x40 and 0x80 of Status each enable one of four
                // inputs.
                for (int i = 0; i < decoder.C / 2; i++)
                {
                    if ((decoder.list[i].Status & 0xF0) != 0) { anyInputEnabled = true; }
                }
                if (!anyInputEnabled) { return null; }
                if (dict == null) { return null; }

                // bEFF is set by a key "FF" and bFF by a key "EFF". Further down, bEFF controls
                // the averaged quantities and bFF controls the "EM_" energy quantities.
                bool bFF = false, bEFF = false;
                foreach (KeyValuePair<String, QUADETOR.Structures.UniversalConfigs.InfoDataDownload> a in dict)
                {
                    if (a.Key == "FF") { bEFF = true; }
                    if (a.Key == "EFF") { bFF = true; }
                }

                ActData aa = new ActData();
                // Starts at -4 so the first enabled input gets offset 0. Each later enabled input,
                // across all devices, adds 4. For example, two devices with two enabled inputs
                // each give offsets 0, 4, 8 and 12.
                int cntAdr = -4;
                for (int n = 0; n < decoder.C / 2; n++)
                {
                    if ((decoder.list[n].Status & 0xF0) == 0) { continue; }
                    // _3 is true when input 4 is enabled and its CT value is 5. In that case input
                    // 4 gets no item of its own (see the CT 5 skip below). It is instead
                    // referenced through din and the optional I4 current.
                    bool _3 = ((decoder.list[n].Status & 0x80) != 0) && (decoder.list[n].install.CT[3] == 5);
                    for (int n2 = 0; n2 < 4; n2++)
                    {
                        if ((decoder.list[n].Status & (0x10 << n2)) == 0) { continue; }
                        // The offset grows before the CT 5 skip, so a skipped input still uses up
                        // its 4-wide slot and later inputs keep their positions.
                        cntAdr += 4;
                        if (decoder.list[n].install.CT[n2] == 5) { continue; }
                        String namePrefix = "";
                        bool[] pPhs = new bool[] { true, true, true };
                        int cntFI = 1;
                        // CT value 1 splits the input into three items, one per phase slot x = 0,
                        // 1, 2. Any other value (except 5) gives one three-phase item.
                        if (decoder.list[n].install.CT[n2] == 1) { cntFI = 3; }
                        for (int x = 0; x < cntFI; x++)
                        {
                            // Each pass creates a new Item with its own array of four EMI_F
                            // entries. Only entry n2, the current input, is configured. The name
                            // given here is provisional and is replaced below when the item is
                            // kept.
                            Item a = new Item("E" + (n + 1).ToString() + "." + 1, decoder.list[n].names[0]);
                            a.emi = new EMI_F[4];
                            for (int i = 0; i < 4; i++) { a.emi[i] = new EMI_F(); }
                            EMI_F f = a.emi[n2];
                            f.cntFI = cntFI;
                            f.Enabled = true;
                            f.di = cntAdr;
                            if (_3)
                            {
                                // din becomes the offset that input 4 receives. 4 is added for
                                // each enabled input from n2 up to input 3. With Status 0xF0 and
                                // n2 = 1: di = 4, and inputs 2 and 3 add 8, giving 12, which is
                                // input 4's offset. With Status 0xB0 and n2 = 0: di = 0, and
                                // inputs 1 and 2 add 8, giving 8. Again that matches input 4,
                                // because input 3 is off.
                                f.din = f.di;
                                if ((n2 <= 0) && ((decoder.list[n].Status & 0x10) != 0)) { f.din += 4; }
                                if ((n2 <= 1) && ((decoder.list[n].Status & 0x20) != 0)) { f.din += 4; }
                                if ((n2 <= 2) && ((decoder.list[n].Status & 0x40) != 0)) { f.din += 4; }
                            }
                            SmpIdentify ii = decoder.list[n].ident;
                            // A device without a decoded identification gets one made by the
                            // decoder. Every item then clones it, so the bits ORed in below are
                            // added per item.
                            if (ii == null) { ii = decoder.CreateNewIdentForDevice(n); }


                            // Per-phase branch: all phase flags and three-phase totals start off.
                            // A phase is enabled only if the polarity byte for this input and
                            // phase slot has bit 0x01 set. If that bit is clear, no phase is set
                            // and the item is dropped at the phase check below.
                            if (decoder.list[n].install.CT[n2] == 1)
                            {
                                f.bP[0] = f.bP[1] = f.bP[2] = false;
                                pPhs[0] = pPhs[1] = pPhs[2] = false;
                                f.b3 = false;
                                // Polarity holds three bytes per input, at index n2*3 + x. For
                                // input 2 (n2 = 1) and slot 3 (x = 2) that is index 5.
                                int ps = decoder.list[n].install.Polarity[n2 * 3 + x];
                                if ((ps & 0x01) == 0x01)
                                {
                                    // Bits 0xC0 select which phase this slot measures. 0x40 means
                                    // phase 1, 0x80 phase 2 and 0xC0 phase 3. A value of 0 means
                                    // the slot's own phase, x+1.
                                    if ((ps & 0xC0) == 0x040)
                                    {
                                        f.bP[0] = pPhs[0] = true; f.PN[x] = "1";
                                    }
                                    else if ((ps & 0xC0) == 0x080)
                                    {
                                        f.bP[1] = pPhs[1] = true;
                                        f.PN[x] = "2";
                                    }
                                    else if ((ps & 0xC0) == 0x0C0)
                                    {
                                        f.bP[2] = pPhs[2] = true;
                                        f.PN[x] = "3";
                                    }
                                    else
                                    {
                                        f.bP[x] = pPhs[x] = true;
                                        f.PN[x] = (x + 1).ToString();
                                    }
                                    namePrefix = f.FN[x] = "";
                                    // Per-phase names sit at names[1 + n2*3 + x]. For n2 = 1 and x
                                    // = 2 that is names[6]. When empty, the name is built from
                                    // names[0], for example "<names[0]>.F2.3". Either way the
                                    // device name names[0] is the prefix.
                                    a.SetName = string.IsNullOrEmpty(decoder.list[n].names[1 + n2 * 3 + x]) ? decoder.list[n].names[0] + "." + string.Format("F{0}.{1}", (n2 + 1), (x + 1)) : decoder.list[n].names[0] + "." + decoder.list[n].names[1 + n2 * 3 + x];
                                    f.ident = ii.Clone();
                                    // The input number goes into bits from 8 up and the phase slot
                                    // into bits from 13 up. For n2 = 1 and x = 2: 2<<8 = 0x200 and
                                    // 3<<13 = 0x6000, so 0x6200 is ORed into the existing device
                                    // type. OR only sets bits, so existing bits in the cloned
                                    // device type are kept.
                                    f.ident.Identifycation.deviceType |= (UInt16)((((UInt32)(n2 + 1) << 8) | ((UInt32)(x + 1) << 13)));
                                }
                            }
                            else
                            {
                                // Three-phase branch: the defaults stay, so all three phases and
                                // b3 are on. The name comes from names[1 + n2*3], or falls back to
                                // "<names[0]>.F<n2+1>". The phase bits in the identification are
                                // zero.
                                namePrefix = f.FN[0] = f.FN[1] = f.FN[2] = "";
                                a.SetName = string.IsNullOrEmpty(decoder.list[n].names[1 + n2 * 3]) ? decoder.list[n].names[0] + "." + string.Format("F{0}", (n2 + 1)) : decoder.list[n].names[0] + "." + decoder.list[n].names[1 + n2 * 3];
                                f.ident = ii.Clone();
                                f.ident.Identifycation.deviceType |= (UInt16)(((UInt32)(n2 + 1) << 8) | ((UInt32)(0) << 13));
                            }

                            // Only items with at least one phase reach aa.list. In the three-phase
                            // branch this is always true. In the per-phase branch it fails when
                            // polarity bit 0x01 was clear.
                            if (pPhs[0] || pPhs[1] || pPhs[2])
                            {
                                // The averaged quantities are added in a fixed order. Per-phase
                                // entries follow pPhs. Three-phase totals and line-to-line
                                // voltages follow b3, so only three-phase items have them.
                                // Frequency, phase order and unbalance are added whenever this
                                // block runs.
                                if (bEFF)
                                {
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U1"); a.listU.Add("V");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U2"); a.listU.Add("V");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U3"); a.listU.Add("V");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U12"); a.listU.Add("V");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U23"); a.listU.Add("V");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "U_avg_U31"); a.listU.Add("V");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "I_avg_I1"); a.listU.Add("A");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "I_avg_I2"); a.listU.Add("A");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "I_avg_I3"); a.listU.Add("A");
                                    }

                                    // The fourth current is offered only when input 4 is taken
                                    // over as an extra channel (_3) and this input's CT value is
                                    // 2. AddIn records that it was added.
                                    if (_3 && decoder.list[n].install.CT[n2] == 2)
                                    {
                                        a.listQ.Add(namePrefix + "I_avg_I4"); a.listU.Add("A");
                                        f.AddIn = true;
                                    }

                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "P_avg_3P"); a.listU.Add("W");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "P_avg_P1"); a.listU.Add("W");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "P_avg_P2"); a.listU.Add("W");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "P_avg_P3"); a.listU.Add("W");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "Q_avg_3Q"); a.listU.Add("var");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Q_avg_Q1"); a.listU.Add("var");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Q_avg_Q2"); a.listU.Add("var");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Q_avg_Q3"); a.listU.Add("var");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "S_avg_3S"); a.listU.Add("VA");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "S_avg_S1"); a.listU.Add("VA");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "S_avg_S2"); a.listU.Add("VA");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "S_avg_S3"); a.listU.Add("VA");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "PF_3PF"); a.listU.Add("");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "PF_PF1"); a.listU.Add("");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "PF_PF2"); a.listU.Add("");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "PF_PF3"); a.listU.Add("");
                                    }

                                    if (f.b3)
                                    {
                                        a.listQ.Add(namePrefix + "D_avg_3D"); a.listU.Add("VA");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "D_avg_D1"); a.listU.Add("VA");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "D_avg_D2"); a.listU.Add("VA");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "D_avg_D3"); a.listU.Add("VA");
                                    }

                                    // The two frequency entries do not depend on phase, so every
                                    // item with averaged quantities lists them.
                                    a.listQ.Add(namePrefix + "f_avg_f10s"); a.listU.Add("Hz");
                                    a.listQ.Add(namePrefix + "f_avg_f"); a.listU.Add("Hz");

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "DC/U_avg_U1dc"); a.listU.Add("V");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "DC/U_avg_U2dc"); a.listU.Add("V");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "DC/U_avg_U3dc"); a.listU.Add("V");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "DC/I_avg_I1dc"); a.listU.Add("A");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "DC/I_avg_I2dc"); a.listU.Add("A");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "DC/I_avg_I3dc"); a.listU.Add("A");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDU_avg_THDU1"); a.listU.Add("%");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDU_avg_THDU2"); a.listU.Add("%");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDU_avg_THDU3"); a.listU.Add("%");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_U_1fh"); a.listU.Add("V");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_φU_1fh"); a.listU.Add("°");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_U_2fh"); a.listU.Add("V");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_φU_2fh"); a.listU.Add("°");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_U_3fh"); a.listU.Add("V");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ufh_φU_3fh"); a.listU.Add("°");
                                    }

                                    // Phase order is added once per item, not per phase, and has
                                    // an empty unit.
                                    a.listQ.Add(namePrefix + "Harmonics/Ufh_Phase Order"); a.listU.Add("");

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDI_avg_THDI1"); a.listU.Add("%");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDI_avg_THDI2"); a.listU.Add("%");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/THDI_avg_THDI3"); a.listU.Add("%");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_I_1fh"); a.listU.Add("A");
                                    }
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_φI_1fh"); a.listU.Add("°");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_I_2fh"); a.listU.Add("A");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_φI_2fh"); a.listU.Add("°");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_I_3fh"); a.listU.Add("A");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add(namePrefix + "Harmonics/Ifh_φI_3fh"); a.listU.Add("°");
                                    }

                                    // Unbalance is the last averaged entry and is added once per
                                    // item.
                                    a.listQ.Add(namePrefix + "Symmetrical Components_Unba"); a.listU.Add("%");

                                }

                                // Energy quantities start with "EM_". The three-phase totals use
                                // the prefix with '/' replaced by '_'. Per-phase entries use the
                                // prefix unchanged.
                                if (bFF)
                                {
                                    string totalPrefix = namePrefix;
                                    totalPrefix = totalPrefix.Replace('/', '_');

                                    if (f.b3)
                                    {
                                        a.listQ.Add("EM_" + totalPrefix + "3EP+"); a.listU.Add("Wh");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add("EM_" + totalPrefix + "3EP-"); a.listU.Add("Wh");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add("EM_" + totalPrefix + "3EQL"); a.listU.Add("varh");
                                    }
                                    if (f.b3)
                                    {
                                        a.listQ.Add("EM_" + totalPrefix + "3EQC"); a.listU.Add("varh");
                                    }

                                    // The per-phase energy entries come in four groups (EP+, EP-,
                                    // EQL, EQC). Within each group they go phase 1, 2, 3, so each
                                    // phase's entries are spread across the groups rather than
                                    // kept together.
                                    if (pPhs[0])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 1_EP1+"); a.listU.Add("Wh");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 2_EP2+"); a.listU.Add("Wh");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 3_EP3+"); a.listU.Add("Wh");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 1_EP1-"); a.listU.Add("Wh");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 2_EP2-"); a.listU.Add("Wh");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 3_EP3-"); a.listU.Add("Wh");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 1_EQL1"); a.listU.Add("varh");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 2_EQL2"); a.listU.Add("varh");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 3_EQL3"); a.listU.Add("varh");
                                    }

                                    if (pPhs[0])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 1_EQC1"); a.listU.Add("varh");
                                    }
                                    if (pPhs[1])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 2_EQC2"); a.listU.Add("varh");
                                    }
                                    if (pPhs[2])
                                    {
                                        a.listQ.Add("EM_" + namePrefix + "Phase 3_EQC3"); a.listU.Add("varh");
                                    }

                                }
                                // The item is added even when dict had neither key. It then has a
                                // name and settings but empty listQ and listU.
                                aa.list.Add(a);
                            }
                        }
                    }
                }

                // Renaming pass for the device path, the same scheme as the constructor. Set names
                // repeated from earlier items get "_1", "_2", …, built from the original name. For
                // example, two items named "Dev.F1" become "Dev.F1" and "Dev.F1_1".
                int j = 1;
                for (int i = 0; i < aa.list.Count; i++)
                {
                    Item it = aa.list[i];
                    string n = it.SetName;
                    for (j = 1; aa.SetNameInList(it.SetName, i); j++)
                    {
                        it.SetName = n + "_" + j;
                    }
                    // Quantity names are made unique within their own item only, against the
                    // entries before them. Empty entries first become "Undefined_<position>". Only
                    // listQ is renamed, so listU stays aligned by index.
                    for (int ii = 0; ii < it.listQ.Count; ii++)
                    {
                        if (String.IsNullOrEmpty(it.listQ[ii]))
                        { it.listQ[ii] = "Undefined_" + (ii + 1); }
                        n = it.listQ[ii];
                        for (j = 1; aa.SetValueInList(i, it.listQ[ii], ii); j++)
                        {
                            it.listQ[ii] = n + "_" + j;
                        }
                    }
                }
                return aa;
            }
            catch
            {
            }
            return null;
        }
    }
}
