/*
 * Turns the LocalBus section of an archive record description into per-channel read entries, and
 * builds a list of measurement items from the device's decoder settings. The constructor calls
 * ProcessUtd, which first runs Init to fill Items from an EMIdecoder read out of Configs. It then
 * walks TypeDescription.Props in byte order, sending LocalBus properties through Add and all
 * others through AddM, and both append Dinfo entries to data. LocalBus properties are cut out of
 * the shared type description and its Len shrinks by their total length, so the caller's
 * description is changed. The static helpers CreateAP and WriteEMI build an archive processor and
 * check its LocalBus configuration entry, and GetLastTimeInDB combines them to find the newest
 * stored time over the items it keeps.
 */
using System;
using System.Data;
using System.Linq;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using ENVIS.Model;
using ENVIS.DAL;
namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                public partial class EmiArchiveBuilder
                {
                    /// <summary>
                    /// Stores the download manager, the type description, the store, the processor
                    /// and mName, then builds all entries in ProcessUtd before returning. ds and
                    /// mName may be null, as GetLastTimeInDB passes null for both.
                    /// </summary>
                    public EmiArchiveBuilder(DownloadManager dowM, UniversalConfigs.ArchiveProcessor AP, UniTypeDescription utd, UniDataStore ds, SmpMeasNameDB mName)
                    {
                        this.Downloader = dowM;
                        // devM and Configs are taken from the download manager rather than passed
                        // in, so dowM must carry a device with its uni configuration.
                        this.devM = dowM.devM;
                        this.Configs = dowM.devM.uni;
                        this.TypeDescription = utd;
                        this.DataStore = ds;
                        this.ArchiveProcessor = AP;
                        this.mName = mName;
                        // Must stay after the assignments above: Init reads Configs and
                        // ArchiveProcessor.AT, and the property walk reads TypeDescription.
                        ProcessUtd();
                    }
                    private void ProcessUtd()
                    {
                        Init();
                        // Byte position of the first property in the raw record is RemBytes plus
                        // eight; with RemBytes = 2 the first property starts at 10.
                        int offset = TypeDescription.RemBytes + 8;
                        int lenRemove = 0;
                        // Worked out before the loop because the loop removes LocalBus properties
                        // from Props. Add reads this flag to name the EPi channels and the fourth
                        // entry of each energy group.
                        IsEnergyV2 = TypeDescription.Props.Any(p => p.Group == "LocalBus" && p.UserName == "EPii");
                        for (Int32 i = 0; i < TypeDescription.Props.Count; i++)
                        {
                            PropDesc prop = TypeDescription.Props[i];
                            // pLen is the property's full size and moves the offset on; lti.Item2
                            // is what Add and AddM store as each entry's len.
                            int pLen = prop.GetLenAndSet();
                            var lti = prop.GetLenFromType();
                            if (prop.Group == "LocalBus")
                            {
                                Add(prop, offset, lti.Item2);
                                // Only the first LocalBus property sets StartPos, while it still
                                // holds -1; StopPos moves on with each one, so the two span from
                                // the first to the end of the last. Example: lengths 4, 12
                                // (LocalBus) and 4 from offset 10 give StartPos 14 and StopPos 26.
                                if (StartPos == -1) StartPos = offset;
                                StopPos = offset + pLen;
                                lenRemove += pLen;
                                // RemoveAt shifts the next property into slot i, so stepping i
                                // back keeps it from being skipped.
                                TypeDescription.Props.RemoveAt(i);
                                i--;
                            }
                            else
                            {
                                // Non-LocalBus properties stay in the description; AddM adds an
                                // entry only for the PropNames it recognises.
                                AddM(prop, offset, lti.Item2);
                            }
                            // The offset grows for removed properties too, so every position
                            // handed to Add and AddM is a byte position in the full record layout,
                            // not in the shortened description.
                            offset += pLen;
                        }
                        // Len loses exactly the bytes of the removed properties; in the example
                        // above it drops by 12, and RemoveLen keeps that figure.
                        TypeDescription.Len -= lenRemove;
                        RemoveLen = lenRemove;
                        // Runs only after Init and the loop have filled both Items and data.
                        AddVirtual();
                        SortAndMakeUtd();
                    }
                    public void Init()
                    {
                        // The decoder is read from Configs; id starts at 0 and counts channels
                        // across all decoder entries that are read.
                        DecoderState state = default(DecoderState);
                        state.decoder = new EMIdecoder();
                        state.decoder.GetFromUNI(Configs);
                        state.id = 0;
                        int start = 0;
                        // By default entries 0 up to C/2 are read, with integer division, so C = 7
                        // reads entries 0, 1 and 2.
                        int stop = state.decoder.C/2;
                        // For EnviMax3EMIV2 archives with an extended decoder holding at least ten
                        // entries, entries 5 to 9 are read instead; the count checks keep list[5]
                        // to list[9] in range.
                        if(ArchiveProcessor.AT == EArchiveType.EnviMax3EMIV2 && state.decoder.extended && state.decoder.C >= 10 && state.decoder.list.Count >= 10)
                        {
                            start = 5;
                            stop = 10;
                        }
                        
                        for (int i = start; i < stop; i++)
                        {
                            // Cleared at each entry, so state holds no item from the previous
                            // entry when CreateItemsForDecoder is called.
                            state.ItemA = state.ItemE = null;
                            // en needs Status bit 7 (value 128) and CT[3] equal to 5; it is used
                            // only to set terL in the single-item branch.
                            Boolean en = (state.decoder.list[i].Status & 128) != 0 && state.decoder.list[i].install.CT[3] == 5;
                            for (int j = 0; j < 4; j++)
                            {
                                // Slot j is handled only when Status bit 4 + j is set, which is
                                // mask 16, 32, 64 or 128 for j = 0 to 3.
                                if ((state.decoder.list[i].Status & (1 << (4 + j))) != 0)
                                {
                                    // CT[j] == 1 makes up to three sub-items for slot j, one for
                                    // each set Polarity bit; any other CT value makes a single
                                    // item for the slot.
                                    if (state.decoder.list[i].install.CT[j] == 1)
                                    {
                                        for (int l = 0; l < 3; l++)
                                        {
                                            // Polarity holds three values per slot at index 3*j +
                                            // l; bit 0 decides whether that sub-item exists.
                                            int Polear = state.decoder.list[i].install.Polarity[3 * j + l];
                                            if ((Polear & 1) == 1)
                                            {
                                                // Index 1 + j*3 + l points into names and the key is
                                                // 100*j + l; for j = 1, l = 2 that is names[6], key
                                                // 102 and label F2.3.
                                                CreateItemsForDecoder(i, 1 + j * 3 + l, 100 * j + l, $"F{j + 1}.{l + 1}", j + 1, l + 1, ref state);
                                                int phase = l;
                                                // Bits 6 and 7 of the polarity value override the
                                                // phase: 64 gives 0, 128 gives 1, 192 gives 2, and
                                                // with both bits clear the phase stays l.
                                                if ((Polear & 192) == 64) phase = 0;
                                                if ((Polear & 192) == 128) phase = 1;
                                                if ((Polear & 192) == 192) phase = 2;
                                                // ItemA and ItemE receive identical Fitem, cType and
                                                // Inom values and both go into Items, so each
                                                // sub-item adds two items.
                                                state.ItemA.Fid.Add(new Fitem(state.id, true, false, false, i, j, $"F{j + 1}.{l + 1}", l, phase, state.decoder.list[i].names[1 + j * 3 + l]));
                                                state.ItemE.Fid.Add(new Fitem(state.id, true, false, false, i, j, $"F{j + 1}.{l + 1}", l, phase, state.decoder.list[i].names[1 + j * 3 + l]));
                                                state.ItemA.cType = state.ItemE.cType = (byte)state.decoder.list[i].install.CT[j];
                                                // Inom is read per sub-item at 3*j + l, while the
                                                // single-item branch reads only Inom[3*j].
                                                state.ItemA.Inom = state.ItemE.Inom = state.decoder.list[i].install.Inom[3 * j + l];
                                                this.Items.Add(state.ItemA);
                                                this.Items.Add(state.ItemE);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // One item per slot, using the slot's first name, index 1
                                        // + j*3 and key 100*j; for j = 2 that is names[7], key 200
                                        // and label F3.
                                        CreateItemsForDecoder(i, 1 + j * 3, 100 * j, $"F{j + 1}", j + 1, 0, ref state);
                                        Boolean terP = (state.decoder.list[i].install.CT[j] == 5);
                                        // terP is CT[j] == 5, and terL needs en, CT[j] == 2 and
                                        // not terP, so the two are never both true.
                                        Boolean terL = (en && !terP && state.decoder.list[i].install.CT[j] == 2);
                                        state.ItemA.Fid.Add(new Fitem(state.id, false, terP, terL, i, j, $"F{j + 1}", 0, 0, state.decoder.list[i].names[1 + j * 3]));
                                        state.ItemE.Fid.Add(new Fitem(state.id, false, terP, terL, i, j, $"F{j + 1}", 0, 0, state.decoder.list[i].names[1 + j * 3]));
                                        state.ItemA.cType = state.ItemE.cType = (byte)state.decoder.list[i].install.CT[j];
                                        state.ItemA.Inom = state.ItemE.Inom = state.decoder.list[i].install.Inom[3 * j];
                                        this.Items.Add(state.ItemA);
                                        this.Items.Add(state.ItemE);
                                    }
                                    // id moves on once per enabled slot, so the up to three
                                    // sub-items of one slot share the same id.
                                    state.id++;
                                }
                            }
                        }
                    }
                    public static DateTime GetLastTimeInDB(DownloadManager dowMan)
                    {
                        // Stays MinValue when WriteEMI finds no matching LocalBus entry or no item
                        // yields a later time.
                        DateTime ldt = DateTime.MinValue;
                        // CreateAP can return null; WriteEMI then returns false and the method
                        // returns MinValue.
                        UniversalConfigs.ArchiveProcessor AP = CreateAP(dowMan.devM.uni, dowMan.devM.uniA);
                        if (WriteEMI(AP))
                        {
                            // A throwaway builder over the fresh processor's description; its
                            // constructor removes LocalBus properties from that description and
                            // fills Items, the only field read here.
                            EmiArchiveBuilder el = new EmiArchiveBuilder(dowMan, AP, AP.UniDB as UniTypeDescription, null, null);
                            foreach (Mitem it in el.Items)
                            {
                                // Items with no properties of their own and those with DeviceNo
                                // 65534 are skipped; each remaining item gets a name record from
                                // StoreMeasName and a last-time lookup.
                                if (it.utd.Props.Count == 0) continue;
                                if (it.ident.DeviceNo == 65534) continue;
                                SmpMeasNameDB mName = el.StoreMeasName(it.name, it.ident);
                                // ModelFunc.GetLastTimeInDB gets 6 for Elmeter items and 0 for the
                                // rest; the loop keeps the latest time found.
                                DateTime dt = ModelFunc.GetLastTimeInDB(it.Elmeter ? (byte)6 : (byte)0, mName);
                                if (dt > ldt) ldt = dt;
                            }
                        }
                        return ldt;
                    }
                    public static Boolean WriteEMI(UniversalConfigs.ArchiveProcessor AP)
                    {
                        // Returns true at the first lac entry that matches AP.ic, is named
                        // LocalBus and has at least one lInfoArchiveD item, the first of which is
                        // named FF with zapis set; a null processor or no match gives false.
                        if (AP == null) return false;
                        for (int i = 0; i < AP.lac.Count; i++)
                        {
                            if (AP.ic != AP.lac[i].idx) continue;
                            if (AP.lac[i].name != "LocalBus") continue;
                            if (AP.lac[i].lInfoArchiveD.Count <= 0) continue;
                            if (AP.lac[i].lInfoArchiveD[0].name != "FF") continue;
                            if (AP.lac[i].lInfoArchiveD[0].zapis == false) continue;
                            return true;
                        }
                        return false;
                    }
                    public static UniversalConfigs.ArchiveProcessor CreateAP(UniversalConfigs uni, UniversalConfigs uniA)
                    {
                        // The processor is always built for EnviMax3EMI, and a failed Initialize2
                        // yields null.
                        EArchiveType atq = EArchiveType.EnviMax3EMI;
                        UniversalConfigs.ArchiveProcessor ap = new UniversalConfigs.ArchiveProcessor();
                        if (!ap.Initialize2(uniA.lInfoArchiveC, uniA.lInfoArchiveD, atq, uni)) return null;
                        int ic = uni.GetConfIC("Install");
                        // HW_U and HW_I are read from the Install configuration, with 4 passed as
                        // the default.
                        int HW_U = uni.GetValue<int>(ic, "HW_U", 4);
                        int HW_I = uni.GetValue<int>(ic, "HW_I", 4);
                        UniTypeDescription utd = new UniTypeDescription(uniA.lInfoArchiveD, uniA.lInfoArchiveC, ap.ic, atq, HW_U, HW_I);
                        ap.UniDB = utd;
                        ap.Len = utd.Len + 2;
                        // Record length is the description length plus an amount set by
                        // ArchiveVersion: 2, 4, 8, or 8 plus EccPB for versions 3 and 4; any other
                        // version keeps the +2 set just above. Example: Len 100, version 3, EccPB
                        // 4 gives 112.
                        switch (ap.ArchiveVersion)
                        {
                            case 0: ap.Len = utd.Len + 2; break;
                            case 1: ap.Len = utd.Len + 4; break;
                            case 2: ap.Len = utd.Len + 8; break;
                            case 3: ap.Len = utd.Len + 8 + ap.EccPB; break;
                            case 4: ap.Len = utd.Len + 8 + ap.EccPB; break;
                        }
                        // UniDB is the new description, which the builder constructed in
                        // GetLastTimeInDB then shortens.
                        return ap;
                    }
                    private void Add(PropDesc p, int pos, int len)
                    {
                        // Only the UserNames listed below are expanded; any other LocalBus
                        // property gets no data entry but is still removed from the description by
                        // ProcessUtd.
                        Boolean AddEMi = false;
                        if (p.UserName == "I") AddEMi = true;
                        if (p.UserName == "Ifh") AddEMi = true;
                        if (p.UserName == "Ifi") AddEMi = true;
                        if (p.UserName == "Idc") AddEMi = true;
                        if (p.UserName == "THDi") AddEMi = true;
                        if (p.UserName == "P") AddEMi = true;
                        if (p.UserName == "Pfh") AddEMi = true;
                        if (p.UserName == "Q") AddEMi = true;
                        if (p.UserName == "Qfh") AddEMi = true;
                        if (p.UserName == "S") AddEMi = true;
                        if (p.UserName == "D") AddEMi = true;
                        if (p.UserName == "EPi") AddEMi = true;
                        if (p.UserName == "EPe") AddEMi = true;
                        if (p.UserName == "ELi") AddEMi = true;
                        if (p.UserName == "ELe") AddEMi = true;
                        if (p.UserName == "ECi") AddEMi = true;
                        if (p.UserName == "ECe") AddEMi = true;
                        if (p.UserName == "EPi") AddEMi = true;
                        if (p.UserName == "EPii") AddEMi = true;
                        if (p.UserName == "EPiii") AddEMi = true;
                        if (p.UserName == "EPiv") AddEMi = true;
                        if (p.UserName == "EQi") AddEMi = true;
                        if (p.UserName == "EQii") AddEMi = true;
                        if (p.UserName == "EQiii") AddEMi = true;
                        if (p.UserName == "EQiv") AddEMi = true;
                        if (!AddEMi) return;
                        int cnt = 0;
                        Boolean EL = false;
                        String pr = "";
                        // Works on a clone so the caller's property is untouched; the clone is
                        // read as a big-endian Single, which fits the 4-byte stride used for
                        // StartPos below.
                        PropDesc p2 = p.Clone();
                        (p2 as UniPropDesc).BigEndian = true;
                        (p2 as UniPropDesc).Type = typeof(Single);

                        // Each case sets cnt, whether the group is an energy group (EL), the unit
                        // and naming templates. For the first three entries $$ is removed and $
                        // becomes the entry number 1 to 3; the fourth entry is named in the loop
                        // below.
                        switch (p.UserName)
                        {
                            case "ECe":
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.Group = "Phase $";
                                p2.SubGroup = null;
                                p2.UserName = "EQC$-";
                                p2.PropName = "Phase $_EQC$-";
                                // pr is the fourth-entry name used by the Phase $ energy groups
                                // when IsEnergyV2 is false.
                                pr = "3EQC-";
                                break;
                            case "ECi":
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.Group = "Phase $";
                                p2.SubGroup = null;
                                p2.UserName = "EQC$+";
                                p2.PropName = "Phase $_EQC$+";
                                pr = "3EQC+";
                                break;
                            case "ELe":                     
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.Group = "Phase $";
                                p2.SubGroup = null;
                                p2.UserName = "EQL$-";
                                p2.PropName = "Phase $_EQL$-";
                                pr = "3EQL-";
                                break;
                            case "ELi":                    
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.Group = "Phase $";
                                p2.SubGroup = null;
                                p2.UserName = "EQL$+";
                                p2.PropName = "Phase $_EQL$+";
                                pr = "3EQL+";
                                break;
                            case "EPe":                     
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "Wh";
                                p2.Group = "Phase $";
                                p2.SubGroup = null;
                                p2.UserName = "EP$-";
                                p2.PropName = "Phase $_EP$-";
                                pr = "3EP-";
                                break;
                            case "EPi":                    
                                EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "Wh";
                                p2.SubGroup = null;
                                // With IsEnergyV2 set, EPi goes into the T/Aq group like EPii to
                                // EPiv; otherwise it follows the Phase $ pattern of EPe.
                                if (IsEnergyV2)
                                {
                                    p2.Group = "T/Aq";
                                    p2.UserName = "+Ai$";
                                    p2.PropName = "T/Aq_+Ai$";
                                }
                                else
                                {
                                    p2.Group = "Phase $";
                                    p2.UserName = "EP$+";
                                    p2.PropName = "Phase $_EP$+";
                                    pr = "3EP+";
                                }
                                break;
                            // EPii to EPiv and EQi to EQiv always use the T/Aq or T/Rq group and
                            // set no pr.
                            case "EPii": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "Wh";
                                p2.SubGroup = null;
                                p2.Group = "T/Aq";
                                p2.UserName = "-Ac$";
                                p2.PropName = "T/Aq_-Ac$";
                                break;
                            case "EPiii": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "Wh";
                                p2.SubGroup = null;
                                p2.Group = "T/Aq";
                                p2.UserName = "-Ai$";
                                p2.PropName = "T/Aq_-Ai$";
                                break;
                            case "EPiv": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "Wh";
                                p2.SubGroup = null;
                                p2.Group = "T/Aq";
                                p2.UserName = "+Ac$";
                                p2.PropName = "T/Aq_+Ac$";
                                break;
                            case "EQi": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.SubGroup = null;
                                p2.Group = "T/Rq";
                                p2.UserName = "+Ri$";
                                p2.PropName = "T/Rq_+Ri$";
                                break;
                            case "EQii": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.SubGroup = null;
                                p2.Group = "T/Rq";
                                p2.UserName = "+Rc$";
                                p2.PropName = "T/Rq_+Rc$";
                                break;
                            case "EQiii": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.SubGroup = null;
                                p2.Group = "T/Rq";
                                p2.UserName = "-Ri$";
                                p2.PropName = "T/Rq_-Ri$";
                                break;
                            case "EQiv": EL = true;
                                cnt = 4;
                                p2.DataType = DataTypeEnum.Energy;
                                p2.Unit = "varh";
                                p2.SubGroup = null;
                                p2.Group = "T/Rq";
                                p2.UserName = "-Rc$";
                                p2.PropName = "T/Rq_-Rc$";
                                break;
                            // For P the template $$P$ yields P1, P2 and P3 for the first three
                            // entries and 3P for the fourth, with PropNames P_avg_P1 up to
                            // P_avg_3P.
                            case "P":
                                cnt = 4;
                                p2.Unit = "W";
                                p2.Group = "P";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$P$";
                                p2.PropName = "P_avg_$$P$";
                                break;
                            case "Pfh": cnt = 4;
                                p2.Unit = "W";
                                p2.Group = "Harmonics/Pfh";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$Pfh$";
                                p2.PropName = "Harmonics/Pfh_avg_$$Pfh$";
                                break;
                            case "Q":
                                cnt = 4;
                                p2.Unit = "var";
                                p2.Group = "Q";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$Q$";
                                p2.PropName = "Q_avg_$$Q$";
                                break;
                            case "Qfh": cnt = 4;
                                p2.Unit = "var";
                                p2.Group = "Harmonics/Qfh";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$Qfh$";
                                p2.PropName = "Harmonics/Qfh_avg_$$Qfh$";
                                break;
                            case "S":
                                cnt = 4;
                                p2.Unit = "VA";
                                p2.Group = "S";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$S$";
                                p2.PropName = "S_avg_$$S$";
                                break;
                            case "D":
                                cnt = 4;
                                p2.Unit = "VA";
                                p2.Group = "D";
                                p2.SubGroup = "avg";
                                p2.UserName = "$$D$";
                                p2.PropName = "D_avg_$$D$";
                                break;
                            // The I, Ifh, Ifi, Idc and THDi cases set cnt to 3, so they never
                            // reach the fourth-entry branch and get no secondary entry.
                            case "I":
                                cnt = 3;
                                p2.Unit = "A";
                                p2.Group = "I";
                                p2.SubGroup = "avg";
                                p2.UserName = "I$";
                                p2.PropName = "I_avg_I$";
                                break;
                            case "Ifh": cnt = 3;
                                p2.Unit = "A";
                                p2.Group = "Harmonics/Ifh";
                                p2.SubGroup = "I";
                                p2.UserName = "$fh";
                                p2.PropName = "Harmonics/Ifh_I_$fh";
                                break;
                            case "Ifi": cnt = 3;
                                p2.Unit = "°";
                                p2.Group = "Harmonics/Ifh";
                                p2.SubGroup = "φI";
                                p2.UserName = "$fh";
                                p2.PropName = "Harmonics/Ifh_φI_$fh";
                                break;
                            case "Idc":
                                cnt = 3;
                                p2.Unit = "A";
                                p2.Group = "DC/I";
                                p2.SubGroup = "avg";
                                p2.UserName = "I$dc";
                                p2.PropName = "DC/I_avg_I$dc";
                                break;
                            case "THDi":
                                cnt = 3;
                                p2.Unit = "%";
                                p2.Group = "Harmonics/THDI";
                                p2.SubGroup = "avg";
                                p2.UserName = "THDI$";
                                p2.PropName = "Harmonics/THDI_avg_THDI$";
                                break;
                        }
                        // Expands the template into cnt entries. Example for EPe without
                        // IsEnergyV2: entry 1 gets Group Phase 2, UserName EP2- and PropName Phase
                        // 2_EP2-, and entry 3 drops the group and is named 3EP-.
                        for (int i = 0; i < cnt; i++)
                        {
                            PropDesc p3 = p2.Clone();
                            if (i == 3)
                            {
                                if (EL)
                                {
                                    // With IsEnergyV2 the fourth energy entry keeps its group and
                                    // only loses the $ placeholder, so +Ai$ becomes +Ai.
                                    if (IsEnergyV2)
                                    {
                                        p3.UserName = p3.UserName.Replace("$", "");
                                        p3.PropName = p3.PropName.Replace("$", "");
                                    }
                                    else
                                    {
                                        // Without IsEnergyV2 the fourth energy entry has no group
                                        // and takes pr as both names, such as 3EQC- for ECe.
                                        p3.Group = null;
                                        p3.UserName = p3.PropName = pr;
                                    }
                                }
                                else
                                {
                                    // For non-energy groups the fourth entry turns $$ into 3 and
                                    // drops $, so $$Q$ becomes 3Q and S_avg_$$S$ becomes S_avg_3S.
                                    p3.UserName = p3.UserName.Replace("$$", "3");
                                    p3.PropName = p3.PropName.Replace("$$", "3");
                                    p3.UserName = p3.UserName.Replace("$", "");
                                    p3.PropName = p3.PropName.Replace("$", "");
                                }
                            }
                            else
                            {
                                if(p3.Group != null)
                                    p3.Group = p3.Group.Replace("$", (i + 1).ToString());
                                p3.UserName = p3.UserName.Replace("$$", "");
                                p3.PropName = p3.PropName.Replace("$$", "");
                                p3.UserName = p3.UserName.Replace("$", (i + 1).ToString());
                                p3.PropName = p3.PropName.Replace("$", (i + 1).ToString());
                            }
                            Dinfo d = new Dinfo();
                            // name keeps the unexpanded UserName of the source property, so all
                            // entries from one property share it; the expanded names live in
                            // Descriptor.
                            d.name = p.UserName;
                            // Entries sit 4 bytes apart from the property's start: from pos 14
                            // they start at 14, 18, 22 and 26.
                            d.StartPos = pos + i * 4;
                            d.len = len;
                            d.cnt = cnt;
                            d.IsEl = EL;
                            d.Descriptor = p3.Clone();
                            // The fourth entry is marked secondary with phase 0; the others carry
                            // their index 0 to 2 as phase.
                            if (i == 3)
                            {
                                d.IsSecondary = true;
                                d.phase = 0;
                            }
                            else
                            {
                                d.IsSecondary = false;
                                d.phase = i;
                            }
                            data.Add(d);
                        }
                    }
                    private void AddM(PropDesc p, int pos, int len)
                    {
                        // uph stays -1 for every PropName not matched below, and such properties
                        // get no entry; 0 to 2 select a phase and 3 marks a secondary value.
                        int uph = -1;
                        if (p.PropName == "U_avg_U1") uph = 0;
                        if (p.PropName == "U_avg_U2") uph = 1;
                        if (p.PropName == "U_avg_U3") uph = 2;
                        if (p.PropName == "U_avg_U12") uph = 0;
                        if (p.PropName == "U_avg_U23") uph = 1;
                        if (p.PropName == "U_avg_U31") uph = 2;
                        if (p.PropName == "f_avg_f") uph = 3;
                        if (p.PropName == "DC/U_avg_U1dc") uph = 0;
                        if (p.PropName == "DC/U_avg_U2dc") uph = 1;
                        if (p.PropName == "DC/U_avg_U3dc") uph = 2;
                        if (p.PropName == "Harmonics/Ufh_U_1fh") uph = 0;
                        if (p.PropName == "Harmonics/Ufh_U_2fh") uph = 1;
                        if (p.PropName == "Harmonics/Ufh_U_3fh") uph = 2;
                        if (p.PropName == "Harmonics/Ufh_φU_1fh") uph = 0;
                        if (p.PropName == "Harmonics/Ufh_φU_2fh") uph = 1;
                        if (p.PropName == "Harmonics/Ufh_φU_3fh") uph = 2;
                        if (p.PropName == "Symmetrical Components_Unba") uph = 3;
                        // Both status flag properties record their byte position in DataPosStatus;
                        // if both occur, the later one in the record wins.
                        if (p.PropName == "Status_Flags")
                        {
                            uph = 3;
                            DataPosStatus = pos;
                        }
                        if (p.PropName == "Status_Measurement_Flags")
                        {
                            uph = 3;
                            DataPosStatus = pos;
                        }
                        // Other Status/ and Status_Time properties are kept only when their len is
                        // 0 or 4.
                        if (p.PropName.StartsWith("Status/")) if (len == 0 || len == 4) uph = 3;
                        if (p.PropName.StartsWith("Status_Time")) if (len == 0 || len == 4) uph = 3;
                        if (uph == -1) return;
                        Dinfo d = new Dinfo();
                        d.name = p.UserName;
                        d.StartPos = pos;
                        d.len = len;
                        d.cnt = 1;
                        d.IsEl = false;
                        // Unlike Add, a secondary entry here keeps phase 3; entries from AddM are
                        // single (cnt 1) and marked master.
                        d.IsSecondary = uph == 3;
                        d.phase = uph;
                        d.master = true;
                        d.Descriptor = p.Clone();
                        this.data.Add(d);
                    }

                    /// <summary>
                    /// Maps a channel name to a numeric rank; null, empty and unknown names get
                    /// 10000.
                    /// </summary>
                    private int ValueByName(string n)
                    {
                        if (String.IsNullOrEmpty(n)) return 10000;
                        // Exact names are checked before digit stripping, because stripping would
                        // fold them into another name: U12 would become U and rank 10 instead of
                        // 11, and Pst2 would become Pst and fall to 10000.
                        if (n == "U12") return 11;
                        if (n == "U23") return 12;
                        if (n == "U31") return 13;
                        if (n == "U1dc") return 70;
                        if (n == "U2dc") return 71;
                        if (n == "U3dc") return 72;
                        if (n == "I1dc") return 73;
                        if (n == "I2dc") return 74;
                        if (n == "I3dc") return 75;
                        if (n == "UIP1") return 3000;
                        if (n == "UIP2") return 3001;
                        if (n == "UIP3") return 3002;
                        if (n == "Pst1") return 3003;
                        if (n == "Pst2") return 3004;
                        if (n == "Pst3") return 3005;
                        if (n == "Plt1") return 3006;
                        if (n == "Plt2") return 3007;
                        if (n == "Plt3") return 3008;
                        if (n == "LW1") return 3009;
                        if (n == "LW2") return 3010;
                        if (n == "LW3") return 3011;
                        if (n == "Freq") return 3012;
                        if (n == "FLEX") return 3013;
                        if (n == "Time") return 3014;
                        if (n == "10mTick") return 3015;
                        if (n == "SyncError") return 3016;
                        if (n == "SlaveTimeout") return 3017;
                        if (n == "ADCdesync") return 3018;
                        n = n.Replace("1", "").Replace("2", "").Replace("3", "");
                        switch (n)
                        {
                            case "U": return 10;
                            case "I": return 20;
                            case "P": return 30;
                            case "Q": return 40;
                            case "S": return 50;
                            case "PF": return 55;
                            case "Cosφ": return 58;
                            case "D": return 60;
                            case "f": return 65;
                            case "THDi": return 80;
                            case "Pfh": return 85;
                            case "Qfh": return 86;
                            case "Ifh": return 90;
                            case "Ifi": return 91;
                            case "Unba": return 103;
                            case "Flags": return 110;
                            case "EP": return 980;
                            case "EQ": return 990;
                            case "ES": return 1000;
                            case "EPi": return 1020;
                            case "EPe": return 1021;
                            case "EQL": return 1030;
                            case "EQC": return 1040;
                            case "ELi": return 1050;
                            case "ELe": return 1051;
                            case "ECi": return 1060;
                            case "ECe": return 1061;
                            case "+A": return 2000;
                            case "-A": return 2010;
                            case "+R": return 2020;
                            case "-R": return 2030;
                            case "Ri": return 2040;
                            case "Rc": return 2050;
                            case "+PF": return 2060;
                            case "-PF": return 2070;
                            case "A": return 2080;
                            case "|A|": return 2090;
                            case "+S": return 2100;
                            case "-S": return 2110;
                            case "+Ai": return 2120;
                            case "-Ac": return 2130;
                            case "-Ai": return 2140;
                            case "+Ac": return 2150;
                            case "+Ri": return 2160;
                            case "+Rc": return 2170;
                            case "-Ri": return 2180;
                            case "-Rc": return 2190;
                        }
                        return 10000;
                    }
                }
            }
        }
    }
}
