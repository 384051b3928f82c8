/*
 * Builds the column descriptions for archive tables from downloaded instrument configuration, and
 * fills one archive row with measured values. ConvertAvgData keeps a lookup table of known
 * quantity keys in the caller-held convertActTable object and reuses it on later calls. It returns
 * a list whose first entry is the main average description, followed by entries for the MM or EMI
 * sets that have quantities. A download dictionary, when given, decides which quantities are
 * selected; otherwise one configuration block supplies the quantity list. CreateRowMM creates an
 * archive object of a given type and copies one MM set's float array into its properties, walking
 * the set's items in the same order ConvertAvgData used to build that set's descriptions.
 */
using DevExpress.Xpo;
using ENVIS.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using QUADETOR;
using QUADETOR.Types.MM;
using QUADETOR.Types;
using QUADETOR.Structures;
using DevExpress.Xpo.DB;
using ENVIS.DAL;
using System.Data.SqlClient;
using QUADETOR.Types.Stat;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
    #region QUADETOR.NEXT
        /// <summary>
        /// Avg, Max and Min select which statistic variants become columns. Each returned tuple
        /// carries a description, the set name, the set's position in its act list, a display name
        /// and the archive type. The first entry is always propAvg with empty names, position 0 and
        /// RMS. Null is returned only on the path without a dictionary, when a requested statistic
        /// has no config.
        /// </summary>
        public List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> ConvertAvgData(UniversalConfigs dataAvg, UniversalConfigs dataMax, UniversalConfigs dataMin, Dictionary<string, UniversalConfigs.InfoDataDownload> dict, ActData mm_act, ActData emi_act, ref object convertActTable, bool Avg, bool Max, bool Min)
        {
            // The table is cached through the ref argument. A caller that passes the same object
            // back skips the rebuild, and an object of any other type is replaced by a fresh
            // table.
            Dictionary<string, UniPropDesc> d_info = convertActTable as Dictionary<string, UniPropDesc>;
            if (d_info == null)
            {
                // The table is stored back into the ref argument before it is filled, so the
                // caller receives the finished table.
                d_info = new Dictionary<string, UniPropDesc>();
                convertActTable = d_info;
                // Each entry maps a download key to a description given by element type, name,
                // unit, group and subgroup. AddConvertTable receives the same fields and fills the
                // table by its own rules.
                d_info.Add("F", new UniPropDesc(typeof(float), "f10s", "Hz", "f", "avg"));
                d_info.Add("Temp1", new UniPropDesc(typeof(float), "Ti", "°C", "Inputs/Temperature", "avg"));
                d_info.Add("Temp2", new UniPropDesc(typeof(float), "Te", "°C", "Inputs/Temperature", "avg"));
                AddConvertTable(d_info, "U", "U", "V", "U", "avg");
                d_info.Add("U12", new UniPropDesc(typeof(float), "U12", "V", "U", "avg"));
                d_info.Add("U23", new UniPropDesc(typeof(float), "U23", "V", "U", "avg"));
                d_info.Add("U31", new UniPropDesc(typeof(float), "U31", "V", "U", "avg"));
                AddConvertTable(d_info, "THDu", "THDU", "%", "Harmonics/THDU", "avg");
                AddConvertTable(d_info, "I", "I", "A", "I", "avg");
                AddConvertTable(d_info, "THDi", "THDI", "%", "Harmonics/THDI", "avg");
                d_info.Add("UnbU", new UniPropDesc(typeof(float), "u2", "%", "Symmetrical Components"));
                d_info.Add("UnbI", new UniPropDesc(typeof(float), "i2", "%", "Symmetrical Components"));
                AddConvertTable(d_info, "P", "P", "W", "P", "avg");
                AddConvertTable(d_info, "Pfh", "Pfh", "W", "Harmonics/Pfh", "avg");
                AddConvertTable(d_info, "Q", "Q", "var", "Q", "avg");
                AddConvertTable(d_info, "Qfh", "Qfh", "var", "Harmonics/Qfh", "avg");
                AddConvertTable(d_info, "S", "S", "VA", "S", "avg");
                AddConvertTable(d_info, "D", "D", "VA", "D", "avg");
                AddConvertTable(d_info, "PF", "PF", "", "PF", "avg");
            }

            // These flags are set while the dictionary is scanned. They decide whether the MM and
            // EMI act sets are expanded after the main loop.
            bool mmUse = false;
            bool emiACT = false;

            UniPropDesc prop;
            UniTypeDescription propAvg = new UniTypeDescription();
            UniTypeDescription propAct;
            UniTypeDescription propEnergy;

            // propAvg is added to the result before it is filled. The list holds the reference, so
            // properties added later still appear in this first entry.
            List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> types = new List<TupleC<UniTypeDescription, string, int, string, EArchiveType>>();
            types.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(propAvg, "", 0, "", EArchiveType.RMS));
            if (dict != null)
            {
                // Each flag records that the avg branch saw the matching harmonic quantity. A
                // matching Pfh and Qfh pair later yields a virtual cos φ column. The flags are set
                // only when Avg is true.
                bool Pfh1 = false, Pfh2 = false, Pfh3 = false, Pfh4 = false, Pfh5 = false, Pfh6 = false, Pfh7 = false, Pfh8 = false, Pfh_3 = false, Qfh1 = false, Qfh2 = false, Qfh3 = false, Qfh4 = false, Qfh5 = false, Qfh6 = false, Qfh7 = false, Qfh8 = false, Qfh_3 = false;
                // This is the insert position for the virtual cos φ columns. It stays -1 until the
                // first PF key is seen.
                int index = -1;
                foreach (KeyValuePair<string, UniversalConfigs.InfoDataDownload> item in dict)
                {
                    // MM items only switch on the set expansion below and are never looked up in
                    // the table. An EMI item switches on the EMI expansion only under the key FF;
                    // EMI items with other keys fall through to the table lookup.
                    if (item.Value.Atype == UniversalConfigs.InfoDataDownload.EActType.MM)
                    {
                        mmUse = true;
                    }
                    else if (item.Value.Atype == UniversalConfigs.InfoDataDownload.EActType.EMI && item.Key == "FF")
                    {
                        emiACT = true;
                    }
                    else if (d_info.TryGetValue(item.Key, out prop))
                    {
                        if (Avg)
                        {
                            // This assignment changes the cached table entry itself, so the avg
                            // subgroup persists for later calls that share the table.
                            if (prop.PropName.Contains("_avg_"))
                                prop.SubGroup = "avg";
                            if (prop.Type == typeof(float[]))
                            {
                                // Array quantities get an avg column only when the download lists
                                // the selected elements. With no indexes the avg column is
                                // skipped, but the min and max copies below are still made from
                                // the uncloned table entry.
                                if (item.Value.ind != null && item.Value.ind.Length > 0)
                                {
                                    // The entry is cloned so that the element count and indexes
                                    // belong to this call only, and the shared table entry keeps
                                    // its defaults.
                                    prop = prop.Clone();
                                    prop.len = (ushort)item.Value.ind.Length;
                                    int[] ai = new int[prop.len];
                                    for (int _i = 0; _i < prop.len; _i++)
                                    {
                                        // Downloaded indexes are zero-based and ArrayIndexes are
                                        // one-based. For example, ind {0, 2} becomes {1, 3} with
                                        // len 2.
                                        ai[_i] = item.Value.ind[_i] + 1;
                                    }
                                    prop.ArrayIndexes = ai;
                                    propAvg.Props.Add(prop);
                                }
                            }
                            else
                            {
                                propAvg.Props.Add(prop);
                                switch (item.Key)
                                {
                                    case "3Pfh":
                                        Pfh_3 = true;
                                        break;
                                    case "Pfh1":
                                        Pfh1 = true;
                                        break;
                                    case "Pfh2":
                                        Pfh2 = true;
                                        break;
                                    case "Pfh3":
                                        Pfh3 = true;
                                        break;
                                    case "Pfh4":
                                        Pfh4 = true;
                                        break;
                                    case "Pfh5":
                                        Pfh5 = true;
                                        break;
                                    case "Pfh6":
                                        Pfh6 = true;
                                        break;
                                    case "Pfh7":
                                        Pfh7 = true;
                                        break;
                                    case "Pfh8":
                                        Pfh8 = true;
                                        break;
                                    case "3Qfh":
                                        Qfh_3 = true;
                                        break;
                                    case "Qfh1":
                                        Qfh1 = true;
                                        break;
                                    case "Qfh2":
                                        Qfh2 = true;
                                        break;
                                    case "Qfh3":
                                        Qfh3 = true;
                                        break;
                                    case "Qfh4":
                                        Qfh4 = true;
                                        break;
                                    case "Qfh5":
                                        Qfh5 = true;
                                        break;
                                    case "Qfh6":
                                        Qfh6 = true;
                                        break;
                                    case "Qfh7":
                                        Qfh7 = true;
                                        break;
                                    case "Qfh8":
                                        Qfh8 = true;
                                        break;
                                    case "3PF":
                                    case "PF1":
                                    case "PF2":
                                    case "PF3":
                                    case "PF4":
                                    case "PF5":
                                    case "PF6":
                                    case "PF7":
                                    case "PF8":
                                        // Count is read after the PF entry was added. The cos φ
                                        // columns therefore go directly after the first PF column
                                        // seen and ahead of that column's min and max copies.
                                        if (index == -1)
                                        {
                                            index = propAvg.Props.Count;
                                        }
                                        break;
                                }
                            }
                        }
                        // This runs whether or not Avg is set, so min and max columns can exist
                        // without their average. For array quantities with indexes, prop is the
                        // clone here, so the copies inherit its length and indexes.
                        if (prop.PropName.Contains("_avg_"))
                        {
                            if (Min)
                            {
                                UniPropDesc newProp = prop.Clone();
                                newProp.SubGroup = "min";
                                newProp.PropName = newProp.PropName.Replace("_avg_", "_min_");
                                propAvg.Props.Add(newProp);
                            }
                            if (Max)
                            {
                                UniPropDesc newProp = prop.Clone();
                                newProp.SubGroup = "max";
                                newProp.PropName = newProp.PropName.Replace("_avg_", "_max_");
                                propAvg.Props.Add(newProp);
                            }
                        }
                    }
                }
                // When no PF key was seen, the virtual columns go at the end of the list.
                if (index == -1)
                {
                    index = propAvg.Props.Count;
                }
                List<PropDesc> addProps = new List<PropDesc>();
                // A cos φ column is added only when both the Pfh and the Qfh quantity with the
                // same suffix were downloaded. Vzorec holds the expression that names the two
                // source columns by group and property name.
                if (Pfh_3 & Qfh_3)
                {
                    addProps.Add(new VirtualPropDesc("3Cosφ", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_3Pfh';'Harmonics/Qfh_avg_3Qfh'))" });
                }
                if (Pfh1 & Qfh1)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ1", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh1';'Harmonics/Qfh_avg_Qfh1'))" });
                }
                if (Pfh2 & Qfh2)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ2", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh2';'Harmonics/Qfh_avg_Qfh2'))" });
                }
                if (Pfh3 & Qfh3)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ3", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh3';'Harmonics/Qfh_avg_Qfh3'))" });
                }
                if (Pfh4 & Qfh4)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ4", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh4';'Harmonics/Qfh_avg_Qfh4'))" });
                }
                if (Pfh5 & Qfh5)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ5", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh5';'Harmonics/Qfh_avg_Qfh5'))" });
                }
                if (Pfh6 & Qfh6)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ6", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh6';'Harmonics/Qfh_avg_Qfh6'))" });
                }
                if (Pfh7 & Qfh7)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ7", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh7';'Harmonics/Qfh_avg_Qfh7'))" });
                }
                if (Pfh8 & Qfh8)
                {
                    addProps.Add(new VirtualPropDesc("Cosφ8", "(COS)", "Cos", null, 0, null) { Vzorec = "CosFi('Harmonics/Pfh_avg_Pfh8';'Harmonics/Qfh_avg_Qfh8'))" });
                }
                if (addProps.Count > 0)
                {
                    // InsertRange keeps the cos φ order: the total comes first, then suffixes 1 to
                    // 8, all placed as one block.
                    propAvg.Props.InsertRange(index, addProps);
                }
                propAvg.CheckProps();

                if (mmUse)
                {
                    // If mm_act is null, MM keys in the dictionary produce no extra entries.
                    if (mm_act != null)
                    {
                        for (int i = 0; i < mm_act.list.Count; i++)
                        {
                            // Sets with no items are skipped. The position i stored in the tuple
                            // can therefore skip numbers, but it always equals the set's position
                            // in mm_act.list, which is the form CreateRowMM takes as MMi.
                            if (mm_act.list[i].list.Count > 0)
                            {
                                propAct = new UniTypeDescription();
                                propEnergy = new UniTypeDescription();
                                string u;
                                for (int j = 0; j < mm_act.list[i].list.Count; j++)
                                {
                                    // The helper's tuple is used by position. The third item
                                    // becomes the name argument, and the first and second fill the
                                    // same argument positions as in the table entries above. The
                                    // fifth item routes the quantity to the energy description.
                                    TupleC<string, string, string, string, bool> gn = GetGroupSgNamePn(mm_act.list[i].list[j].group + mm_act.list[i].list[j].name);
                                    if (gn.Item5)
                                    {
                                        // Energy quantities are always float and carry the
                                        // DataTypeEnum.Energy marker. They go into a separate
                                        // description that is archived as Energy.
                                        prop = new UniPropDesc(typeof(float), gn.Item3, mm_act.list[i].list[j].unit, gn.Item1, gn.Item2, 1f, DataTypeEnum.Energy, 0, 0, 0);
                                        propEnergy.Props.Add(prop);
                                    }
                                    else
                                    {
                                        u = mm_act.list[i].list[j].unit;
                                        // Time values are stored as UInt32 with unit ts, binary
                                        // values as bool with no unit, and everything else as
                                        // float in the item's own unit.
                                        if (mm_act.list[i].list[j].type == Aset.Etype.timeValue)
                                        {
                                            prop = new UniPropDesc(typeof(UInt32), gn.Item3, "ts", gn.Item1, gn.Item2);
                                        }
                                        else if (mm_act.list[i].list[j].type == Aset.Etype.binaryValue)
                                        {
                                            prop = new UniPropDesc(typeof(bool), gn.Item3, "", gn.Item1, gn.Item2);
                                        }
                                        else
                                        {
                                            prop = new UniPropDesc(typeof(float), gn.Item3, u, gn.Item1, gn.Item2);
                                        }
                                        propAct.Props.Add(prop);
                                    }
                                }
                                if (propAct.Props.Count > 0)
                                {
                                    propAct.CheckProps();
                                    // As an example of the display name, SET_2 becomes MM Set 2.
                                    // The act and energy descriptions of one set share its name
                                    // and position and differ only in archive type.
                                    types.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(propAct, mm_act.list[i].SetName, i, mm_act.list[i].SetNameD.Replace("SET_", "MM Set "), EArchiveType.RMS));
                                }
                                if (propEnergy.Props.Count > 0)
                                {
                                    propEnergy.CheckProps();
                                    types.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(propEnergy, mm_act.list[i].SetName, i, mm_act.list[i].SetNameD.Replace("SET_", "MM Set "), EArchiveType.Energy));
                                }
                            }
                        }
                    }
                }
                if (emiACT)
                {
                    if (emi_act != null)
                    {
                        for (int i = 0; i < emi_act.list.Count; i++)
                        {
                            // listQ and listU are read at the same index j, so each quantity's
                            // unit must sit at the same position in listU.
                            if (emi_act.list[i].listQ.Count > 0)
                            {
                                propAct = new UniTypeDescription();
                                propEnergy = new UniTypeDescription();
                                string u;
                                for (int j = 0; j < emi_act.list[i].listQ.Count; j++)
                                {
                                    // Unlike the MM case, the helper receives the quantity string
                                    // directly rather than a group and name joined together.
                                    TupleC<string, string, string, string, bool> gn = GetGroupSgNamePn(emi_act.list[i].listQ[j]);
                                    if (gn.Item5)
                                    {
                                        prop = new UniPropDesc(typeof(float), gn.Item3, emi_act.list[i].listU[j], gn.Item1, gn.Item2, 1f, DataTypeEnum.Energy, 0, 0, 0);
                                        propEnergy.Props.Add(prop);
                                    }
                                    else
                                    {
                                        u = emi_act.list[i].listU[j];
                                        // An EMI item whose unit is ts is treated as a time value.
                                        // Unlike MM, there is no bool case here.
                                        prop = u == "ts" ? new UniPropDesc(typeof(UInt32), gn.Item3, "ts", gn.Item1, gn.Item2) : new UniPropDesc(typeof(float), gn.Item3, u, gn.Item1, gn.Item2);
                                        // Here the choice uses the subgroup rather than the
                                        // property name. Only avg items are expanded by the Avg,
                                        // Min and Max flags, and all other act items are kept
                                        // unconditionally. Energy items above are never expanded.
                                        if (prop.SubGroup == "avg")
                                        {
                                            if (Avg)
                                            {
                                                propAct.Props.Add(prop);
                                            }
                                            if (Min)
                                            {
                                                UniPropDesc newProp = prop.Clone();
                                                newProp.SubGroup = "min";
                                                newProp.PropName = newProp.PropName.Replace("_avg_", "_min_");
                                                propAct.Props.Add(newProp);
                                            }
                                            if (Max)
                                            {
                                                UniPropDesc newProp = prop.Clone();
                                                newProp.SubGroup = "max";
                                                newProp.PropName = newProp.PropName.Replace("_avg_", "_max_");
                                                propAct.Props.Add(newProp);
                                            }
                                        }
                                        else
                                        {
                                            propAct.Props.Add(prop);
                                        }
                                    }
                                }
                                if (propAct.Props.Count > 0)
                                {
                                    propAct.CheckProps();
                                    // EMI display names are passed through unchanged, unlike the
                                    // MM renaming.
                                    types.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(propAct, emi_act.list[i].SetName, i, emi_act.list[i].SetNameD, EArchiveType.RMS));
                                }
                                if (propEnergy.Props.Count > 0)
                                {
                                    propEnergy.CheckProps();
                                    types.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(propEnergy, emi_act.list[i].SetName, i, emi_act.list[i].SetNameD, EArchiveType.Energy));
                                }
                            }
                        }
                    }
                }
                // The dictionary path ends here, so the checks below apply only when dict is null.
                return types;
            }


            // Each requested statistic needs its config. A missing one makes the whole call return
            // null rather than a partial list.
            if (Avg && dataAvg == null)
                return null;
            if (Max && dataMax == null)
                return null;
            if (Min && dataMin == null)
                return null;

            // The average config is preferred; without it, the max or min config supplies the
            // quantity list. Only configuration slot 2 supplies the quantity list.
            List<UniversalConfigs.InfoData> listAvg = (dataAvg ?? dataMax ?? dataMin).lInfoConfig[2].lDataInfo;

            // Items whose names are not in the table are skipped. Unlike the dictionary path, any
            // array entries are added as stored, without element indexes, and no cos φ columns are
            // derived.
            foreach (UniversalConfigs.InfoData item in listAvg)
            {
                if (d_info.TryGetValue(item.name, out prop))
                {
                    if (prop.PropName.Contains("_avg_"))
                    {
                        if (Avg)
                        {
                            // This again changes the shared table entry, as in the dictionary
                            // path.
                            prop.SubGroup = "avg";
                            propAvg.Props.Add(prop);
                        }
                        if (Min)
                        {
                            UniPropDesc newProp = prop.Clone();
                            newProp.SubGroup = "min";
                            newProp.PropName = newProp.PropName.Replace("_avg_", "_min_");
                            propAvg.Props.Add(newProp);
                        }
                        if (Max)
                        {
                            UniPropDesc newProp = prop.Clone();
                            newProp.SubGroup = "max";
                            newProp.PropName = newProp.PropName.Replace("_avg_", "_max_");
                            propAvg.Props.Add(newProp);
                        }
                    }
                    else
                    {
                        // Entries without _avg_ in the name are added once, whatever the Avg, Min
                        // and Max flags are.
                        propAvg.Props.Add(prop);
                    }
                }
            }
            propAvg.CheckProps();
            // This path returns only the single average description.
            return types;
        }

        /// <summary>
        /// Reads the MM set at position MMi of mm_act from data and writes its values into a new
        /// archive object of type t.
        /// </summary>
        public UniArchiveBase CreateRowMM(Type t, UniversalConfigs data, Dictionary<string, UniversalConfigs.InfoDataDownload> dict, Session s, Dictionary<string, UniPropDesc> cat, ActData mm_act, int MMi)
        {
            PropertyDescEx pde;

            // t must have a constructor that takes the Session, as XPO persistent classes do. The
            // row is stamped with the current time in UTC.
            UniArchiveBase ua = Activator.CreateInstance(t, s) as UniArchiveBase;
            ua.Time = DateTime.Now.ToUniversalTime();
            UniversalConfigs.InfoData[] lInfoData = data.lInfoData.ToArray();
            TupleC<string, string, string, string, bool> gn;
            // A value of -1 means the config holds no MM block, and the row is then returned with
            // only its time set.
            int index = data.GetConfIC("MM");
            if (index != -1)
            {
                float val;
                int act = 0;
                // This array holds one float per value slot of the set and is looked up by the
                // set's SetNameD. If it is missing, the row again carries only the time.
                float[] arr_act = data.GetValue<float[]>(index, mm_act.list[MMi].SetNameD);
                if (arr_act != null)
                {
                    // act is a cursor into arr_act. It moves in step with the items, in the same
                    // order that ConvertAvgData walked them to build the descriptions.
                    for (int j = 0; j < mm_act.list[MMi].list.Count; j++)
                    {
                        Aset.Item ai = mm_act.list[MMi].list[j];
                        gn = GetGroupSgNamePn(ai.group + ai.name);
                        // Items whose property the type lacks are skipped, but they still advance
                        // the cursor below, which keeps later values aligned with their slots.
                        pde = PropertyDescEx.GetByName2(gn.Item4, t);
                        if (pde != null)
                        {
                            val = arr_act[act];
                            if (ai.type == Aset.Etype.binaryValue)
                            {
                                // Binary items share packed slots: the float is rounded to an
                                // unsigned integer and one bit is tested. For example, 5.0 gives
                                // 5, binary 101, so bit 0 and bit 2 read true and bit 1 reads
                                // false.
                                pde.SetValue(ua, (((uint)(val + 0.5f) & (1 << ai.bit)) != 0));
                            }
                            else if (pde.GetReturnType() == typeof(DateTime))
                            {
                                // DateTime properties are filled through the public field named
                                // like the property without its last two characters, using the
                                // integer ByteArray.FloatToInt gives for the float. If no such
                                // field exists, the value is dropped.
                                FieldInfo fi = t.GetField(gn.Item4.Remove(gn.Item4.Length - 2));
                                if (fi != null)
                                    fi.SetValue(ua, ByteArray.FloatToInt(val));
                            }
                            else
                            {
                                pde.SetValue(ua, val);
                            }
                        }
                        // A binary item advances the cursor only when it is marked as the last bit
                        // of its slot, so a run of binary items reads one float. Every other item
                        // uses a slot of its own.
                        if (ai.type == Aset.Etype.binaryValue)
                        {
                            if (ai.lastbit)
                            {
                                act++;
                            }
                        }
                        else
                        {
                            act++;
                        }

                    }
                }
            }
            return ua;
        }
#endregion //QUADETOR.NEXT
    }
}
