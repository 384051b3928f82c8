/*
 * Builds per-feeder archive items from one device archive and writes their rows to storage. Fitem
 * holds one feeder's settings and Mitem one output item: its property list (utd), the byte slices
 * to copy from each source record (DataPos) and where its phase currents lie. AddVirtual appends
 * derived energy and power-factor formulas to the shared data list. SortAndMakeUtd then orders
 * that list and expands it into each item's properties and DataPos, renaming phases and wiring I4
 * placeholders. SaveAll runs last: per item it stores the measurement name, config and archive
 * definition, then copies each sorted source record into an output row.
 */
using ENVIS.Model;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Slave.DAL;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Utilities;
using log4net;
using Microsoft.Data.SqlClient;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        #region UniversalArchiveDownloader
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                public partial class EmiArchiveBuilder
                {
                    /// <summary>
                    /// One feeder's settings inside an Mitem: its slot index id, the CT3 mode
                    /// flags, whether an I4 current is added, the device and feeder ids used to
                    /// match I4 sources, and the phase remapping.
                    /// </summary>
                    public class Fitem
                    {
                        public int id;//IO id
                        public bool Ct3YesMode;// Yes
                        public bool Ct3NoMode;// No
                        public bool AddIN;
                        public int idDevice;
                        public int idFeeder;
                        public string Name;
                        /// <summary>
                        /// Zero-based phase indices; ChangePropNameF adds 1 before replacing them
                        /// in names, so 0 becomes "1".
                        /// </summary>
                        public int originPhase;
                        public int newPhase;
                        public string Alias;
                        public Fitem(int id, bool CT3Y1, bool CT3N, bool AddIN, int idDevice, int idFeeder, string Name, int originPhase, int newPhase, string Alias)
                        {
                            this.id = id;
                            this.Ct3YesMode = CT3Y1;
                            this.Ct3NoMode = CT3N;
                            this.AddIN = AddIN;
                            this.idDevice = idDevice;
                            this.idFeeder = idFeeder;
                            this.Name = Name;
                            this.originPhase = originPhase;
                            this.newPhase = newPhase;
                            this.Alias = Alias;
                        }
                    }
                    /// <summary>
                    /// One output archive item. CreateItemsForDecoder builds them in pairs, one
                    /// with Elmeter false for values and one with Elmeter true for energy.
                    /// SortAndMakeUtd fills Props and DataPos, and SaveAll writes them.
                    /// </summary>
                    public class Mitem
                    {
                        /// <summary>
                        /// Feeders merged into this item; SortAndMakeUtd appends one set of
                        /// properties per entry, in list order.
                        /// </summary>
                        public List<Fitem> Fid = new List<Fitem>();
                        public UniTypeDescription utd;
                        public SmpMeasNameDB mName;
                        public SmpIdentify ident;
                        public string name;
                        public string nameOld;
                        public int len;
                        public bool Elmeter;
                        public int iocnt;
                        public int id;
                        /// <summary>
                        /// (start, length) byte slices read from each source record, in the order
                        /// their non-virtual properties were added to utd.Props. SaveAll copies
                        /// them in this order after the timestamp.
                        /// </summary>
                        public List<(int, int)> DataPos = new List<(int, int)>();
                        public float Inom;
                        public byte cType = 2; //u16
                        /// <summary>
                        /// SaveAll uses these offsets to mark a record invalid when every known
                        /// phase current is NaN.
                        /// </summary>
                        public int[] DataPosI = new int[3] { -1, -1, -1 };//Data position of I per phase, -1 = not found

                        public Mitem(string name)
                        {
                            this.name = name;
                            this.len = 0;
                        }
                    }

                    /// <summary>
                    /// Comparison for data.Sort. Non-energy entries come before energy entries.
                    /// Among energy entries, secondary ones come first, then by the ValueByName
                    /// rank of UserName (energy V2) or name. Non-energy entries go by the name
                    /// rank, then secondary first. Ties fall through to phase, then StartPos.
                    /// </summary>
                    private int Sort1(Dinfo A, Dinfo B)
                    {//1-R, 2-EL1, 3-EL2, 4-EL3, 5-LG3, 6-LG1
                        // Reference equality only; equal entries that are distinct objects still
                        // reach the phase and StartPos tie-breaks.
                        if (A == B) return 0;
                        if (A.IsEl && !B.IsEl) return 1;
                        if (!A.IsEl && B.IsEl) return -1;
                        if (A.IsEl)
                        {
                            if (A.IsSecondary && !B.IsSecondary) return -1;
                            if (!A.IsSecondary && B.IsSecondary) return 1;
                            if (IsEnergyV2)
                            {
                                int v1 = ValueByName(A.Descriptor.UserName);
                                int v2 = ValueByName(B.Descriptor.UserName);
                                if (v1 < v2) return -1;
                                if (v1 > v2) return 1;
                            }
                            else
                            {
                                int v1 = ValueByName(A.name);
                                int v2 = ValueByName(B.name);
                                if (v1 < v2) return -1;
                                if (v1 > v2) return 1;
                            }
                        }
                        else
                        {
                            int v1 = ValueByName(A.name);
                            int v2 = ValueByName(B.name);
                            if (v1 < v2) return -1;
                            if (v1 > v2) return 1;
                            if (A.IsSecondary && !B.IsSecondary) return -1;
                            if (!A.IsSecondary && B.IsSecondary) return 1;
                        }
                        // Final tie-breaks, so entries with the same rank and kind keep a stable
                        // phase-then-offset order.
                        if (A.phase < B.phase) return -1;
                        if (A.phase > B.phase) return 1;
                        if (A.StartPos < B.StartPos) return -1;
                        if (A.StartPos > B.StartPos) return 1;
                        return 0;
                    }

                    /// <summary>
                    /// Prefixes a property with the feeder name sF: Group becomes sF or "sF/Group",
                    /// and PropName is rebuilt from Group, SubGroup and UserName. For a virtual
                    /// property, every quoted name in its formula gets the same prefix, so the
                    /// formula points at this feeder's own properties.
                    /// </summary>
                    private void SetPropNameF(PropDesc p,string sF)
                    {
                        bool ELM = false;
                        if (string.IsNullOrEmpty(p.Group)) 
                        { 
                            p.Group = sF;
                            //Када ELM  -> Постојеће групе A+,A- ...имају имена 3EP+A, 3EP-A...
                            ELM = p.UserName.StartsWith("3E");
                        }
                        else p.Group = sF + "/" + p.Group;
                        if (string.IsNullOrEmpty(p.SubGroup)) p.PropName = p.Group + "_" + p.UserName;
                        else p.PropName = p.Group + "_" + p.SubGroup + "_" + p.UserName;
						// Splitting on apostrophes puts the quoted property names at odd indexes.
						// For example, "'T/Sq_fn-d3'" with sF "F1" splits to ["", "T/Sq_fn-d3",
						// ""] and is rebuilt as "'F1/T/Sq_fn-d3'".
						if(p is VirtualPropDesc)
						{
						    VirtualPropDesc pv = p as VirtualPropDesc;
							string[] terms = pv.Vzorec.Split(new char[] { '\'' });//'T/Sq_fn-d3'
							string fnew = "";
							for (int i = 0; i < terms.Length; i++)
							{
								if (i % 2 == 0)
								{
									fnew += terms[i];//out, then in
									continue;
								}
								// Names carrying the 🎄 marker keep it and get no feeder prefix.
								// When ELM is set (empty group and a UserName starting "3E"), the
								// prefix is joined with "_" instead of "/", matching PropNames of
								// the form Group_UserName.
								if (terms[i].Contains("🎄"))
								{
									terms[i] = terms[i].Replace("🎄", "");
									fnew = fnew + "'🎄" + terms[i] + "'";
								}
								else if (ELM) fnew = fnew + "'" + sF + "_" + terms[i] + "'"; else fnew = fnew + "'" + sF + "/" + terms[i] + "'";
							}
							pv.Vzorec = fnew;
						}
					}

                    /// <summary>
                    /// Renames a property from phase op to phase np, using one-based digits,
                    /// without touching the feeder name sF or a squared term.
                    /// </summary>
                    private void ChangePropNameF(PropDesc p,int op,int np,string sF)
                    {//old phase,new phase
                        string nps = (np + 1).ToString();
                        string ops = (op + 1).ToString();
                        string f = p.Group;
                        // The feeder name is swapped for a placeholder first, so digits inside it
                        // survive. Example: op 0, np 2, sF "F1", Group "F1/Phase 1" becomes
                        // "$||$/Phase 1", then "$||$/Phase 3", then "F1/Phase 3".
                        f = f.Replace(sF, "$||$");
                        f = f.Replace(ops, nps);
                        f = f.Replace("$||$", sF);
                        p.Group = f;
                        // UserName and SubGroup have no feeder protection, so every occurrence of
                        // the old digit in them changes.
                        p.UserName = p.UserName.Replace(ops, nps);
                        if (string.IsNullOrEmpty(p.SubGroup)) p.PropName = p.Group + "_" + p.UserName;
                        else
                        {
                            p.SubGroup = p.SubGroup.Replace(ops, nps);
                            p.PropName = p.Group + "_" + p.SubGroup + "_" + p.UserName;
                        }
                        // In formulas "^2" is also shielded, so remapping phase 2 does not turn a
                        // square into "^3".
                        VirtualPropDesc pv = p as VirtualPropDesc;
                        if (pv != null)
                        {
                            f = pv.Vzorec;
                            f = f.Replace(sF, "$||$");
                            f = f.Replace("^2", "$|A$");
                            f = f.Replace(ops, nps);
                            f = f.Replace("$|A$", "^2");
                            f = f.Replace("$||$", sF);
                            pv.Vzorec = f;
                        }
                    }
                    /// <summary>
                    /// Sorts the shared data list, then gives every feeder of every item its own
                    /// copies of the matching data descriptors. For each non-virtual copy it
                    /// records where the feeder's value sits in the source record. Each feeder uses
                    /// a 16-byte slot, so a value lies at StartPos + id*16.
                    /// </summary>
                    private void SortAndMakeUtd()
                    {
                        // Sorting comes first because Props and DataPos are appended in data
                        // order, and that order fixes the column layout written by SaveAll.
                        data.Sort(Sort1);
                        // I4 placeholders that are still open. An AddIN feeder adds them, and a
                        // later CT3-No feeder with the same device replaces them. A CT3-No feeder
                        // that comes earlier in the loop finds no entry and leaves nothing behind.
                        List<I4Info> l4 = new List<I4Info>();
                        for (int itno = 0; itno < Items.Count; itno++)
                        {
                            for (int fno = 0; fno < Items[itno].Fid.Count; fno++)
                            {
                                for (int dataI = 0; dataI < data.Count; dataI++)
                                {
                                    // Energy data goes only to energy items (Elmeter true), and
                                    // value data only to value items.
                                    if (data[dataI].IsEl != Items[itno].Elmeter) continue;
                                    // A CT3-No feeder adds no properties of its own. Its
                                    // non-master phase currents (phases 0 to 2) only supply data
                                    // to pending I4 placeholders.
                                    if (Items[itno].Fid[fno].Ct3NoMode)
                                    {
                                        if (data[dataI].name != "I" || data[dataI].phase >= 3 || data[dataI].master) continue;
                                        for (int j = 0; j < l4.Count; j++)
                                        {
                                            if (l4[j].idDevice != Items[itno].Fid[fno].idDevice) continue;
                                            if (l4[j].idFeeder != data[dataI].phase) continue;
                                            //Заменити податке о I4
                                            l4[j].Item.DataPos[l4[j].idDataPos] = (data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4, 4);
                                            l4.RemoveAt(j);//Удвостручавање није потребно
                                            break;//Следећи dataI
                                        }
                                        continue;
                                    }
                                    // Cloning keeps the renames below off the shared descriptor,
                                    // which later feeders and items still use.
                                    ENVIS.Model.PropDesc p = data[dataI].Descriptor.Clone();
                                    var pv = p as ENVIS.Model.VirtualPropDesc;
                                        // CT3-Yes feeders keep only part of the data: phase 100
                                        // entries pass unfiltered, and phase 101 entries and
                                        // secondary energy entries are dropped.
                                        if (Items[itno].Fid[fno].Ct3YesMode && data[dataI].phase != 100)
                                        {
                                            if (data[dataI].phase == 101 || (data[dataI].IsEl && data[dataI].IsSecondary)) continue;
                                            // Master entries and marker formulas are kept only for
                                            // phase 3 or the feeder's new phase. Other entries
                                            // must come from the feeder's origin phase and are
                                            // renamed to the new phase.
                                            if (data[dataI].master || (pv != null && pv.Vzorec.Contains("🎄")))
                                            {
                                                if (data[dataI].phase != 3 && data[dataI].phase != Items[itno].Fid[fno].newPhase) continue;
                                            }
                                            else
                                            {
                                                //LGX
                                                if (data[dataI].phase != Items[itno].Fid[fno].originPhase) continue;
                                                if (data[dataI].IsEl && data[dataI].IsSecondary) continue;
                                                // The rename runs only when the phase actually
                                                // moves, so unchanged feeders keep their names.
                                                if (Items[itno].Fid[fno].originPhase != Items[itno].Fid[fno].newPhase)
                                                {
                                                    ChangePropNameF(p, Items[itno].Fid[fno].originPhase, Items[itno].Fid[fno].newPhase, Items[itno].Fid[fno].Name);
                                                }
                                                // For V2 energy, an extra virtual alias is added. It
                                                // drops the last character of the name and reads the
                                                // renamed property. For example, "+A2" yields "+A"
                                                // with formula "'T/+A_+A2'".
                                                if (data[dataI].IsEl && IsEnergyV2)
                                                {//Нема Group, па ајде само за нове ELM
                                                    VirtualPropDesc p1 = new VirtualPropDesc();
                                                    p1.DataType = p.DataType;
                                                    p1.retType = p.retType;
                                                    p1.Unit = p.Unit;
                                                    p1.Group = p.Group;
                                                    p1.SubGroup = p.SubGroup;
                                                    p1.UserName = p.UserName.Remove(p.UserName.Length - 1);
                                                    p1.PropName = p.PropName.Remove(p.PropName.Length - 1);
                                                    p1.Vzorec = "'" + p.PropName + "'";
                                                    Items[itno].utd.Props.Add(p1);
                                                }
                                            }
                                        }
                                        //Промени 🎄 у 0.
                                        if (pv != null)
                                        {
                                            // Any 🎄 marker still in a formula becomes a literal
                                            // "0." prefix on the name that follows it.
                                            pv.Vzorec = pv.Vzorec.Replace("🎄", "0.");
                                            Items[itno].utd.Props.Add(p);
                                        }
                                        //Невиртуелна компонента
                                        else
                                        {
                                            // Only non-virtual properties get a DataPos entry;
                                            // virtual ones are computed from the others, so
                                            // DataPos stays aligned with the stored columns.
                                            Items[itno].utd.Props.Add(p);
                                            // Master entries are read at their own offset and
                                            // length, not from a feeder slot; other entries are
                                            // 4-byte floats in the feeder slot.
                                            if (data[dataI].master)
                                            {
                                                Items[itno].DataPos.Add((data[dataI].StartPos, data[dataI].len));
                                            }
                                            else
                                            {
                                                // DataPosI is per item, so when an item has several
                                                // feeders, the last feeder's current offsets win.
                                                Items[itno].DataPos.Add((data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4, 4));
                                                if (data[dataI].name == "I" && data[dataI].phase == 0) Items[itno].DataPosI[0] = data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4;
                                                if (data[dataI].name == "I" && data[dataI].phase == 1) Items[itno].DataPosI[1] = data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4;
                                                if (data[dataI].name == "I" && data[dataI].phase == 2) Items[itno].DataPosI[2] = data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4;
                                            }
                                            // After I3 is added, an I4 copy is added that points
                                            // at I3's offset for now. Its DataPos index is queued
                                            // in l4 so that a matching CT3-No feeder can redirect
                                            // it.
                                            if (Items[itno].Fid[fno].AddIN && data[dataI].name == "I" && data[dataI].phase == 2 && !data[dataI].master)
                                            {//LGX: Add I4 first
                                                p = p.Clone();
                                                p.PropName = p.PropName.Replace("I3", "I4");
                                                p.UserName = p.UserName.Replace("I3", "I4");
                                                Items[itno].utd.Props.Add(p);
                                                Items[itno].DataPos.Add((data[dataI].StartPos + Items[itno].Fid[fno].id * 4 * 4, 4));//I3
                                                I4Info i4 = new I4Info();
                                                i4.idDevice = Items[itno].Fid[fno].idDevice;
                                                i4.idFeeder = Items[itno].Fid[fno].idFeeder;
                                                i4.idDataPos = Items[itno].DataPos.Count - 1;//I4
                                                i4.Item = Items[itno];
                                                l4.Add(i4);
                                            }
                                        }
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Builds a three-phase energy formula with no group, marked secondary at phase
                    /// 0. This is the form used when energy V2 is off.
                    /// </summary>
                    private Dinfo GetEL3(string UserName, string Unit, string Vzorec)
                    {
                        VirtualPropDesc p = new VirtualPropDesc();
                        p.DataType = DataTypeEnum.Energy;
                        p.Unit = Unit;
                        p.UserName = UserName;
                        p.PropName = UserName;
                        p.Vzorec = Vzorec;
                        return new Dinfo() { name = p.UserName, IsEl = true, Descriptor = p, IsSecondary = true, phase = 0 };
                    }
                    /// <summary>
                    /// Adds four energy entries for one quantity: a total with an empty suffix and
                    /// IsSecondary true, then phases "1" to "3" at indices 0 to 2. Every "$" in the
                    /// formula becomes that suffix.
                    /// </summary>
                    private void GetELv2(List<Dinfo> data, string group, string UserName, string Unit, string Vzorec, DataTypeEnum datatype = DataTypeEnum.Energy)
                    {
                        EnergyArgs a;
                        a.datatype = datatype;
                        a.Unit = Unit;
                        a.group = group;
                        a.UserName = UserName;
                        a.Vzorec = Vzorec;
                        // The total comes first. For example, with "+A" and group "T/+A", UserName
                        // is "+A" and PropName "T/+A_+A". The phase entry for "2" gets "+A2",
                        // "T/+A_+A2" and formula "'T/Aq_+Ai2'+'T/Aq_+Ac2'".
                        data.Add(CreatePhaseDataItem("", 0, true, ref a));
                        data.Add(CreatePhaseDataItem("1", 0, false, ref a));
                        data.Add(CreatePhaseDataItem("2", 1, false, ref a));
                        data.Add(CreatePhaseDataItem("3", 2, false, ref a));
                    }
                    /// <summary>
                    /// Builds one formula entry from the arguments in a. The phase suffix is added
                    /// to both names and fills every "$" in the formula.
                    /// </summary>
                    internal static Dinfo CreatePhaseDataItem(string phase, int phasei, bool p3, ref EnergyArgs a)
                    {
                        VirtualPropDesc p = new VirtualPropDesc();
                        p.DataType = a.datatype;
                        p.Unit = a.Unit;
                        p.Group = a.group;
                        p.UserName = a.UserName + phase;
                        p.PropName = a.group + "_" + a.UserName + phase;
                        p.Vzorec = a.Vzorec.Replace("$", phase);
                        Dinfo d = new Dinfo();
                        d.name = p.UserName;
                        d.IsEl = true;
                        d.Descriptor = p;
                        d.IsSecondary = true;
                        d.phase = phasei;
                        // This second assignment wins, so IsSecondary ends up equal to p3.
                        d.IsSecondary = p3;
                        return d;
                    }
                    /// <summary>
                    /// Starts a new pair of items for one decoder channel and stores them in
                    /// state.ItemA (values) and state.ItemE (energy). Both share the same name, id
                    /// and a tagged copy of the device identity.
                    /// </summary>
                    internal static void CreateItemsForDecoder(int deviceIndex, int nameIndex, int number, string defaultName, int feeder, int channel, ref DecoderState state)
                    {
                        var names = state.decoder.list[deviceIndex].names;
                        // The item name is names[0] plus "." plus names[nameIndex], or plus
                        // defaultName when that entry is empty.
                        string itemName = string.IsNullOrEmpty(names[nameIndex]) ? names[0] + "." + defaultName : names[0] + "." + names[nameIndex];
                        SmpIdentify ident = state.decoder.list[deviceIndex].ident;
                        if (ident == null) ident = state.decoder.CreateNewIdentForDevice(deviceIndex);
                        // Feeder goes into bits 8 and up, channel into bits 13 and up; for
                        // example, feeder 3 and channel 1 give 0x300 | 0x2000 = 0x2300. The ushort
                        // cast drops anything above bit 15.
                        ushort typeBits = (ushort)(feeder << 8 | channel << 13);

                        // Each item gets its own identity clone, so ORing the type bits into the
                        // device type does not change the decoder's stored identity.
                        state.ItemA = new Mitem(itemName);
                        state.ItemA.nameOld = names[0];
                        state.ItemA.utd = new UniTypeDescription();
                        state.ItemA.utd.RemBytes = 0;
                        state.ItemA.Elmeter = false;
                        state.ItemA.id = state.id;
                        state.ItemA.ident = ident.Clone();
                        state.ItemA.ident.Identifycation.deviceType |= typeBits;

                        state.ItemE = new Mitem(itemName);
                        state.ItemE.nameOld = names[0];
                        state.ItemE.utd = new UniTypeDescription();
                        state.ItemE.utd.RemBytes = 0;
                        state.ItemE.Elmeter = true;
                        state.ItemE.id = state.id;
                        state.ItemE.ident = ident.Clone();
                        state.ItemE.ident.Identifycation.deviceType |= typeBits;
                    }
                    /// <summary>
                    /// Builds one per-phase energy formula from a zero-based phase. For example,
                    /// phase 0 with "EP$" gives UserName "EP1", Group "Phase 1" and PropName "Phase
                    /// 1_EP1", and the formula "'Phase $_EP$+'+'Phase $_EP$-'" becomes "'Phase
                    /// 1_EP1+'+'Phase 1_EP1-'".
                    /// </summary>
                    private Dinfo GetEL1(int phase, string UserName, string Unit, string Vzorec)
                    {
                        VirtualPropDesc p = new VirtualPropDesc();
                        string phases = (phase + 1).ToString();
                        p.DataType = DataTypeEnum.Energy;
                        p.Unit = Unit;
                        p.UserName = UserName.Replace("$", phases);
                        p.Group = "Phase " + phases;
                        p.PropName = p.Group + "_" + p.UserName;
                        p.Vzorec = Vzorec.Replace("$", phases);
                        return new Dinfo() { name = p.UserName, IsEl = true, Descriptor = p, IsSecondary = false, phase = phase };
                    }
                    /// <summary>
                    /// Builds a non-energy formula. p3 becomes IsSecondary, which Sort1 uses to put
                    /// three-phase entries ahead of per-phase ones with the same rank.
                    /// </summary>
                    private Dinfo GetV(bool p3, int phase, string Group, string SubGroup, string UserName, string Unit, string Vzorec)
                    {
                        VirtualPropDesc p = new VirtualPropDesc();
                        p.DataType = DataTypeEnum.Value;
                        p.Unit = Unit;
                        p.UserName = UserName;
                        p.Group = Group;
                        p.SubGroup = SubGroup;
                        if (string.IsNullOrEmpty(SubGroup)) p.PropName = p.Group + "_" + p.UserName;
                        else p.PropName = p.Group + "_" + p.SubGroup + "_" + p.UserName;
                        p.Vzorec = Vzorec;
                        return new Dinfo() { name = p.UserName, IsEl = false, Descriptor = p, IsSecondary = p3, phase = phase };
                    }

                    /// <summary>
                    /// Linear search of TypeDescription.Props for an exact PropName match; it
                    /// returns false when nothing matches.
                    /// </summary>
                    private bool utdContains(string n)
                    {
                        foreach (PropDesc pd in TypeDescription.Props)
                        {
                            if (pd.PropName == n) return true;
                        }
                        return false;
                    }

                    /// <summary>
                    /// Appends derived formulas to data, before SortAndMakeUtd sorts it. Energy
                    /// formulas are added only if some entry is energy, and power-factor and cosine
                    /// formulas only if an entry is named "P".
                    /// </summary>
                    private void AddVirtual()
                    {
                        bool HasEL = false;
                        bool HasSTATSEL = false;
                        for (int i = 0; i < data.Count; i++)
                        {
                            if (data[i].IsEl) HasEL = true;//data have EL props
                            if (data[i].name == "P") HasSTATSEL = true;
                        }
                        if (HasEL)
                        {//Always on the end 
                            // The V2 formulas refer to group-qualified names such as 'T/+A_+A$'.
                            // They are added through GetELv2, so each quantity gets a total and
                            // three phases.
                            if (IsEnergyV2)
                            {
                                GetELv2(data, "T/+A", "+A", "Wh", "'T/Aq_+Ai$'+'T/Aq_+Ac$'");
                                GetELv2(data, "T/-A", "-A", "Wh", "'T/Aq_-Ai$'+'T/Aq_-Ac$'");

                                GetELv2(data, "T/+R-R", "+R", "varh", "'T/Rq_+Ri$'+'T/Rq_+Rc$'");
                                GetELv2(data, "T/+R-R", "-R", "varh", "'T/Rq_-Ri$'+'T/Rq_-Rc$'");

                                GetELv2(data, "T/RiRc", "Ri", "varh", "'T/Rq_+Ri$'+'T/Rq_-Ri$'");
                                GetELv2(data, "T/RiRc", "Rc", "varh", "'T/Rq_+Rc$'+'T/Rq_-Rc$'");

                                GetELv2(data, "T/+PF-PF", "+PF", "", "'T/+A_+A$'/'T/+S-S_+S$'", DataTypeEnum.Value);
                                GetELv2(data, "T/+PF-PF", "-PF", "", "'T/-A_-A$'/'T/+S-S_-S$'", DataTypeEnum.Value);

                                GetELv2(data, "T/A", "A", "Wh", "'T/+A_+A$'-'T/-A_-A$'");
                                GetELv2(data, "T/|A|", "|A|", "Wh", "'T/+A_+A$'+'T/-A_-A$'");

                                GetELv2(data, "T/+S-S", "+S", "VAh", "Sqrt(('T/+A_+A$')^2+('T/Rq_+Ri$'+'T/Rq_-Rc$')^2)");
                                GetELv2(data, "T/+S-S", "-S", "VAh", "Sqrt(('T/-A_-A$')^2+('T/Rq_+Rc$'+'T/Rq_-Ri$')^2)");
                            }
                            else
                            {
                                // Without V2, the three-phase formulas use bare names such as
                                // '3EP+', and SetPropNameF later prefixes them with "_" because
                                // they start with "3E".
                                data.Add(GetEL3("3EP", "Wh", "'3EP+'+'3EP-'"));
                                data.Add(GetEL3("3EQ", "varh", "'3EQL'+'3EQC'"));
                                data.Add(GetEL3("3ES", "VAh", "Sqrt('3EP'^2+'3EQ'^2)"));
                                data.Add(GetEL3("3EQL", "varh", "'3EQL+'+'3EQL-'"));
                                data.Add(GetEL3("3EQC", "varh", "'3EQC+'+'3EQC-'"));
                                // Per-phase formulas for phases 0 to 2, named "Phase 1" to "Phase
                                // 3" by GetEL1.
                                for (int i = 0; i < 3; i++)
                                {
                                    data.Add(GetEL1(i, "EP$", "Wh", "'Phase $_EP$+'+'Phase $_EP$-'"));
                                    data.Add(GetEL1(i, "EQ$", "varh", "'Phase $_EQL$'+'Phase $_EQC$'"));
                                    data.Add(GetEL1(i, "ES$", "VAh", "Sqrt('Phase $_EP$'^2+'Phase $_EQ$'^2)"));
                                    data.Add(GetEL1(i, "EQL$", "varh", "'Phase $_EQL$+'+'Phase $_EQL$-'"));
                                    data.Add(GetEL1(i, "EQC$", "varh", "'Phase $_EQC$+'+'Phase $_EQC$-'"));
                                }
                            }
                        }
                        // Power factor is |P|/S from averaged values, and cosφ is computed by
                        // CosFi from fundamental P and Q. The three-phase versions are marked
                        // secondary and the per-phase versions take phases 0 to 2.
                        if (HasSTATSEL)
                        {//Always on the end 
                            data.Add(GetV(true, 0, "PF", null, "3PF", "", "Abs('P_avg_3P')/'S_avg_3S'"));
                            data.Add(GetV(false, 0, "PF", null, "PF1", "", "Abs('P_avg_P1')/'S_avg_S1'"));
                            data.Add(GetV(false, 1, "PF", null, "PF2", "", "Abs('P_avg_P2')/'S_avg_S2'"));
                            data.Add(GetV(false, 2, "PF", null, "PF3", "", "Abs('P_avg_P3')/'S_avg_S3'"));

                            data.Add(GetV(true, 0, "Cos", null, "3Cosφ", "(COS)", "CosFi('Harmonics/Pfh_avg_3Pfh';'Harmonics/Qfh_avg_3Qfh')"));
                            data.Add(GetV(false, 0, "Cos", null, "Cosφ1", "(COS)", "CosFi('Harmonics/Pfh_avg_Pfh1';'Harmonics/Qfh_avg_Qfh1')"));
                            data.Add(GetV(false, 1, "Cos", null, "Cosφ2", "(COS)", "CosFi('Harmonics/Pfh_avg_Pfh2';'Harmonics/Qfh_avg_Qfh2')"));
                            data.Add(GetV(false, 2, "Cos", null, "Cosφ3", "(COS)", "CosFi('Harmonics/Pfh_avg_Pfh3';'Harmonics/Qfh_avg_Qfh3')"));
                        }
                    }
                    #region Store
                    /// <summary>
                    /// Creates and saves a measurement-name record for one item. It copies the
                    /// item's identity fields and reuses a clone of the object from
                    /// Downloader.RecPath, which must be an SmpMeasNameDB or the cast gives null.
                    /// </summary>
                    public SmpMeasNameDB StoreMeasName(string measName, SmpIdentify ident)
                    {
                        SmpIdentifyDB si = new SmpIdentifyDB(Downloader.session);
                        si.Identifycation = ident.Identifycation;
                        si.DeviceNo = ident.DeviceNo;
                        si.DeviceAddr = ident.DeviceAddr;
                        si.BootloaderVersion = ident.BootloaderVersion;
                        si.HardwareVersion = ident.HardwareVersion;
                        si.SoftwareModules = ident.SoftwareModules;
                        si.SoftwareVersion = ident.SoftwareVersion;
                        si.Archives = 65ul;
                        SmpObjectDB so = (Downloader.RecPath as SmpMeasNameDB).identifyDB.objekt.Clone(Downloader.session);
                        si.objekt = so;
                        SmpMeasNameDB mName1 = new SmpMeasNameDB(measName, Downloader.session, si);
                        // A local-database target saves through DataStore. Any other target goes
                        // through EnvisBusiness, which also adds the parent records and registers
                        // the device URL for the new identity.
                        if (Downloader.DestStahovani == EDestinationStahovani.LocalDB)
                        {
                            mName1 = DataStore.SaveRecord(mName1);
                        }
                        else
                        {
                            mName1 = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(mName1);
                            (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, mName1.identifyDB);
                        }
                        return mName1;
                    }
                    /// <summary>
                    /// Writes every item as its own archive. Each sorted source record is read from
                    /// the shared stream and the item's DataPos slices are packed into an output
                    /// row. Items is cleared only after all items finish.
                    /// </summary>
                    public void SaveAll(StoreList storeList, UniConfig ucfg)
                    {
                        bool status = true;
                        UniAppender ua = null;
                        try
                        {
                            bool Finished;
                            int count = storeList.Records.Count;
                            int nLen = storeList.Processor.Len;
                            System.IO.Stream stream = storeList.stream;
                            QUADETOR.Structures.ByteArray ba = new QUADETOR.Structures.ByteArray(nLen);
                            QUADETOR.Structures.ByteArray baw;

                            foreach (Mitem item in Items)
                            {
                                // Items with no properties are skipped, and so are items whose
                                // DeviceNo is 65534. Each skip is logged at debug level and writes
                                // nothing.
                                if (item.utd.Props.Count == 0)
                                {
                                    log.Debug(string.Format("Emi.SaveAll({0}, ELM={1}): item.utd.Props.Count==0", item.name, item.Elmeter));
                                    continue;
                                }
                                if (item.ident.DeviceNo == 65534)
                                {
                                    log.Debug(string.Format("Emi.SaveAll({0}, ELM={1}): item.ident.DeviceNo==65534", item.name, item.Elmeter));
                                    continue;
                                }
                                using var lex = new LogEx(string.Format("Emi.SaveAll({0}, ELM={1})", item.name, item.Elmeter), true);
                                // Props are converted and checked before utd.Len sizes the output
                                // row buffer, so this order must stay.
                                if (item.Elmeter) item.utd.ConvertJaltaroProps();
                                item.utd.CheckProps();
                                baw = new ByteArray(item.utd.Len);

                                byte Energy = 0;
                                // Energy items pass 6 as the energy argument to UniAppender; value
                                // items pass 0.
                                if (item.Elmeter) Energy = 6;
                                item.mName = StoreMeasName(item.name, item.ident);
                                // The config is stored only when ucfg is given. It holds the
                                // device's CfgSetTime, Unom (230 if it can't be read) and the
                                // item's Inom and cType.
                                if (ucfg != null)
                                {
                                    QUADETOR.Structures.UniversalConfigs uc = new QUADETOR.Structures.UniversalConfigs();
                                    var ic = new QUADETOR.Structures.UniversalConfigs.InfoConfig(0, 0, "Message");
                                    var id = new QUADETOR.Structures.UniversalConfigs.InfoData("CfgSetTime", 0, 3, 4, 0) { val = devM.uni.GetValue<ulong>(0, "CfgSetTime", 0) };
                                    ic.lDataInfo.Add(id); uc.lInfoData.Add(id);
                                    uc.lInfoConfig.Add(ic);

                                    ic = new QUADETOR.Structures.UniversalConfigs.InfoConfig(2, 0, "Install");
                                    id = new QUADETOR.Structures.UniversalConfigs.InfoData("Unom", 2, 4, 4, 0) { val = devM.uni.GetValue<float>(devM.uni.GetConfIC("Install"), "Unom", 230) };
                                    ic.lDataInfo.Add(id); uc.lInfoData.Add(id);
                                    id = new QUADETOR.Structures.UniversalConfigs.InfoData("Inom", 2, 4, 4, 0) { val = item.Inom };
                                    ic.lDataInfo.Add(id); uc.lInfoData.Add(id);
                                    id = new QUADETOR.Structures.UniversalConfigs.InfoData("cType", 2, 0, 2, 0) { val = item.cType };
                                    ic.lDataInfo.Add(id); uc.lInfoData.Add(id);
                                    uc.lInfoConfig.Add(ic);

                                    DataStore.SaveConf(new UniConfig(item.mName, ArchiveProcessor.cfgTime, uc.GetConfigDescriptionBA().bytes, uc.GetConfigDataBAfix().bytes, Downloader.session));
                                }
                                // The saved definition, not the local utd, is handed to the
                                // appender. The last argument turns on when the estimated size
                                // utd.Len * record count is over 9,900,000.
                                UniArchiveDefinition uarch1 = DataStore.SaveArchiveDef(new UniArchiveDefinition(item.utd, Downloader.session));
                                uarch1.tbd.CheckProps();
                                ua = new UniAppender(item.mName, uarch1, Energy, ArchiveProcessor.period, DataStore, Downloader.session, 0, item.utd.Len * count > 9900000);

                                foreach (SortedRec srec in storeList.Records)
                                {
                                    try
                                    {
                                        // Records lie back to back with Processor.Len bytes each;
                                        // for example, index 3 with length 200 starts at byte 600.
                                        stream.Position = nLen * srec.index;
                                        stream.Read(ba.bytes, 0, nLen);
                                        bool VOK = true;
                                        bool HasString = false;
                                        bool ACOnly = false;
                                        // When the item knows any phase current offset, the record
                                        // counts as valid only if at least one of those currents
                                        // is not NaN. Items with no known currents stay valid.
                                        for (int i = 0; i < item.DataPosI.Length; i++)
                                        {
                                            if (item.DataPosI[i] != -1)
                                            {
                                                ACOnly = true;
                                                ba.counter = item.DataPosI[i];
                                                if (!float.IsNaN(ba.read_float_BE()))
                                                {
                                                    HasString |= status;
                                                    break;
                                                }
                                            }
                                        }
                                        if (ACOnly && !HasString) VOK = false;
                                        baw.counter = 0;
                                        baw.append_DateTime_BE(srec.Time);
                                        // Each output row is the record time followed by the
                                        // DataPos slices in order. The status word is copied as a
                                        // u32, 4-byte slices as floats and 8-byte slices as u64.
                                        // Slices of any other length are not written.
                                        foreach ((int start, int len) in item.DataPos)
                                        {
                                            if (DataPosStatus == start)
                                            {
                                                ba.counter = start;
                                                uint val = ba.read_u32_BE();
                                                // An invalid record keeps its status word but gets
                                                // bit 21 set (0x20 << 16 = 0x200000).
                                                if (!VOK) val |= (0x00000020 << 0x10);
                                                baw.append_u32_BE(val);
                                            }
                                            else if (len == 4)
                                            {
                                                ba.counter = start;
                                                baw.append_float_BE(ba.read_float_BE());
                                            }
                                            else if (len == 8)
                                            {
                                                ba.counter = start;
                                                baw.append_u64_BE(ba.read_u64_BE());
                                            }
                                        }
                                        ua.AddRow(baw, out Finished);
                                    }
                                    catch (AddRowException) { throw; }
                                    catch (Exception e1)
                                    {
                                        // Other per-record errors are collected in the log scope
                                        // and the loop goes on with the next record. An
                                        // AddRowException is rethrown and stops the whole save.
                                        lex.Add(e1);
                                    }
                                }
                                // A normal finish, then ua is nulled so the finally block does not
                                // close the same appender a second time with false.
                                ua.Finish(true);
                                ua = null;
                                lex.Finished();
                            }
                            Items.Clear();
                        }
                        finally
                        {
                            // On any exception, the appender still open is closed with false.
                            // Items is not cleared then.
                            if (ua != null) ua.Finish(false);
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion UniversalArchiveDownloader
    }
}
