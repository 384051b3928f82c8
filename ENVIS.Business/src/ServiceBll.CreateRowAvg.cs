/*
 * Fills one archive row from averaged, maximum and minimum measurement data, and builds the column
 * descriptions for energy-counter rows. CreateRowAvg looks up each measured value by name in a
 * descriptor table, like the ones the AddConvertTable helpers fill, and writes it into the row's
 * reflected members. The Jaltaro helpers add stored big-endian Double counters plus virtual
 * columns whose formulas combine other columns by their qualified name "group_subgroup_name".
 * CreateJaltaroUTD chooses which sets to add from Icnt, Tcnt and mode, and the sum* helpers build
 * formulas whose terms must spell the names those sets produce.
 */
using System;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Lib.DT;
using QUADETOR.Misc;
using System.Collections.Generic;
using QUADETOR.Types;
using QUADETOR.Structures;
using static QUADETOR.Structures.UniversalConfigs;

using DevExpress.Xpo;
using DevExpress.Printing;
using System.Reflection;
using QUADETOR.Stat;


namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Creates a row of type t bound to session s, stamps it with the current UTC time, and
        /// sets its average, minimum and maximum columns according to the Avg, Min and Max flags.
        /// With dict the values come from the download entries; without it they come from the third
        /// config entry of each UniversalConfigs. Names missing from cat are skipped silently.
        /// </summary>
        public UniArchiveBase CreateRowAvg(Type t, UniversalConfigs dataAvg, UniversalConfigs dataMax, UniversalConfigs dataMin, Dictionary<string, InfoDataDownload> dict, Session s, Dictionary<string, UniPropDesc> cat, bool Avg, bool Max, bool Min)
        {
            // A non-null dict selects the download path; null selects the config-list path below.
            if (dict != null)
            {
                // The type t must have a constructor that takes the session, and it must derive
                // from UniArchiveBase.
                UniArchiveBase uniArchive = Activator.CreateInstance(t, s) as UniArchiveBase;
                uniArchive.Time = DateTime.UtcNow;
                // The max and min lists are paired with the avg list by index, so they must be in
                // the same order and at least as long as the avg list.
                var lInfoDataAvg = dataAvg.lInfoData;
                var lInfoDataMax = dataMax.lInfoData;
                var lInfoDataMin = dataMin.lInfoData;
                for (int i = 0; i < lInfoDataAvg.Count; i++)
                {
                    lInfoDataAvg[i].max = lInfoDataMax[i].val;
                    lInfoDataAvg[i].min = lInfoDataMin[i].val;
                }

                foreach (var v in dict)
                {
                    UniPropDesc d;
                    // Entries whose action type is PLCREPORTFILE are never written to the row.
                    if (v.Value.Atype == InfoDataDownload.EActType.PLCREPORTFILE)
                        continue;
                    if (cat.TryGetValue(v.Key, out d))
                    {
                        if (Avg)
                        {
                            // Single[] descriptors, as added by AddConvertTableHarm, are packed
                            // into a byte array instead of being assigned directly.
                            if (d.Type == typeof(Single[]))
                            {
                                //harmoniky 
                                Single[] data = v.Value.d.val as Single[];

                                // The download entry's ind array selects which elements of data
                                // are stored, in that order, at 4 bytes per float. For example,
                                // with ind {1,3,40} and 40 values, data[1], data[3] and then 0 are
                                // stored, because index 40 is out of range.
                                int len = v.Value.ind.Length;
                                var by = new ByteArray(len * 4);
                                for(int j = 0; j < len; j++)
                                {
                                    int ix = v.Value.ind[j];
                                    if (ix < data.Length)
                                        by.append_float(data[ix]);
                                    else
                                        by.append_float(0);
                                }
                                // The packed bytes go into a public field named exactly PropName,
                                // without the "_C" suffix. If the type has no such field, nothing
                                // is stored.
                                var g = t.GetField(d.PropName);
                                if (g != null)
                                    g.SetValue(uniArchive, by.bytes);


                            }
                            else
                            {
                                // Scalar values go into the property named PropName plus "_C",
                                // resolved on t.
                                var pd = PropertyDescEx.GetByName2(d.PropName + "_C", t);
                                if (pd != null)
                                {
                                    var val = v.Value.d.val;
                                    // Only Single values in the "Fund.Harmonic" group with unit
                                    // "°" are converted from radians to degrees. For example,
                                    // 1.5708 becomes about 90.0. The factor is computed in double
                                    // and then cast to float.
                                    if (d.Unit == "°" && val is Single && d.Group == "Fund.Harmonic")
                                        val = (Single)val * (float)(180 / Math.PI);
                                    
                                    pd.SetValue(uniArchive, val);
                                }
                            }
                        }
                        if (Min)
                        {
                            // The min column is found by swapping "_avg_" for "_min_" in the
                            // descriptor name. For example, "U_avg_1" resolves to "U_min_1_C".
                            var pd = PropertyDescEx.GetByName2(d.PropName.Replace("_avg_", "_min_") + "_C", t);
                            if (pd != null)
                            {
                                // The minimum and maximum come from the download entry's own data,
                                // not from the lists paired in the copy step above.
                                var val = v.Value.d.min;
                                pd.SetValue(uniArchive, val);
                            }

                        }
                        if (Max)
                        {
                            // This mirrors the Min branch, with "_max_" swapped in.
                            var pd = PropertyDescEx.GetByName2(d.PropName.Replace("_avg_", "_max_") + "_C", t);
                            if (pd != null)
                            {

                                var val = v.Value.d.max;
                                pd.SetValue(uniArchive, val);
                            }

                        }
                    }
                }
                return uniArchive;
            }
            else
            {
                // Index 2 of lInfoConfig is assumed to exist in all three configs and to hold
                // matching lists.
                var lInfoDataAvg = dataAvg.lInfoConfig[2].lDataInfo;
                var lInfoDataMax = dataMax.lInfoConfig[2].lDataInfo;
                var lInfoDataMin = dataMin.lInfoConfig[2].lDataInfo;
                UniArchiveBase uniArchive = Activator.CreateInstance(t, s) as UniArchiveBase;
                uniArchive.Time = DateTime.UtcNow;
                // This applies the same index-based pairing as the dict path, so v.min and v.max
                // below hold the values just copied from the min and max configs.
                for (int i = 0; i < lInfoDataAvg.Count; i++)
                {
                    lInfoDataAvg[i].max = lInfoDataMax[i].val;
                    lInfoDataAvg[i].min = lInfoDataMin[i].val;
                }
                // Here the lookup key is the item's name, and there is no PLCREPORTFILE filter and
                // no Single[] packing.
                foreach (var v in lInfoDataAvg)
                {
                    UniPropDesc d;
                    if (cat.TryGetValue(v.name, out d))
                    {
                        if (Avg)
                        {
                            // Every avg value goes to PropName plus "_C", with the same degree
                            // conversion for "Fund.Harmonic" angles.
                            var pd = PropertyDescEx.GetByName2(d.PropName+"_C", t);
                            if (pd != null)
                            {
                                var val = v.val;
                                if (d.Unit == "°" && val is Single && d.Group == "Fund.Harmonic")
                                    val = (Single)val * (float)(180 / Math.PI);
                                pd.SetValue(uniArchive, val);
                            }
                        }
                        if (Min)
                        {
                            var pd = PropertyDescEx.GetByName2(d.PropName.Replace("_avg_","_min_") + "_C", t);
                            if (pd != null)
                            {
                                var val = v.min;
                                pd.SetValue(uniArchive, val);
                            }

                        }
                        if (Max)
                        {
                            var pd = PropertyDescEx.GetByName2(d.PropName.Replace("_avg_", "_max_") + "_C", t);
                            if (pd != null)
                            {
                                var val = v.max;
                                pd.SetValue(uniArchive, val);
                            }

                        }
                    }
                }
                return uniArchive;
            }
        }
        /// <summary>
        /// Uses name as the descriptor name, and also as the group.
        /// </summary>
        private void AddConvertTable(Dictionary<string, UniPropDesc> cat, string name, string unit)
        {
            AddConvertTable(cat, name, name, unit, name);
        }
        /// <summary>
        /// Uses name as the descriptor name, with a caller-given group.
        /// </summary>
        private void AddConvertTable(Dictionary<string, UniPropDesc> cat, string name, string unit, string group)
        {
            AddConvertTable(cat, name, name, unit, group);
        }
        /// <summary>
        /// Adds nine Single descriptors: key "3"+name maps to "3"+nName, and keys name+"1" to
        /// name+"8" map to nName+"1" to nName+"8". For example, name "U" adds "3U" and "U1" to
        /// "U8". Dictionary.Add throws if any key already exists.
        /// </summary>
        private void AddConvertTable(Dictionary<string, UniPropDesc> cat, string name, string nName, string unit, string group)
        {
            cat.Add("3" + name, new UniPropDesc(typeof(Single), "3" + nName, unit, group, null));
            for (int i = 1; i <= 8; i++)
            {
                cat.Add(name + i.ToString(), new UniPropDesc(typeof(Single), nName + i.ToString(), unit, group, null));
            }
        }
        /// <summary>
        /// Same as the overload above, but it also passes a subgroup to each descriptor.
        /// </summary>
        private void AddConvertTable(Dictionary<string, UniPropDesc> cat, string name, string nName, string unit, string group, string subgroup)
        {
            cat.Add("3" + name, new UniPropDesc(typeof(Single), "3" + nName, unit, group, subgroup));
            for (int i = 1; i <= 8; i++)
            {
                cat.Add(name + i.ToString(), new UniPropDesc(typeof(Single), nName + i.ToString(), unit, group, subgroup));
            }
        }
        /// <summary>
        /// Adds only the eight numbered keys, with the number placed before nName. For example,
        /// nName "H" gives names "1H" to "8H". No "3" entry is added.
        /// </summary>
        private void AddConvertTableFH(Dictionary<string, UniPropDesc> cat, string name, string nName, string unit, string group, string subgroup)
        {
            for (int i = 1; i <= 8; i++)
            {
                cat.Add(name + i.ToString(), new UniPropDesc(typeof(Single), i.ToString() + nName, unit, group, subgroup));
            }
        }
        /// <summary>
        /// All eight keys map to the same property name nName, typed Single[], and differ only by
        /// subgroup+i. CreateRowAvg packs these into bytes.
        /// </summary>
        private void AddConvertTableHarm(Dictionary<string, UniPropDesc> cat, string name, string nName, string unit, string group, string subgroup)
        {
            for (int i = 1; i <= 8; i++)
            {
                cat.Add(name + i.ToString(), new UniPropDesc(typeof(Single[]), nName, unit, group, subgroup + i.ToString()));
            }
        }
        /// <summary>
        /// Builds a tariff-sum formula over the three-phase totals. It starts with the literal "s"
        /// and joins the terms with ";". For example, Tcnt 2 and "3EP" give "sT1_T1.3EP;T2_T2.3EP".
        /// A Tcnt of 0 or less gives just "s".
        /// </summary>
        private string sumEIT(int Tcnt, string name)
        {
            string formula = "s";
            for (int i = 1; i < Tcnt; i++)
            {
                // The "T{i}_T{i}." prefix must match the qualified name that AddJaltaroPropsBase3
                // builds for group "T{i}" and name "T{i}.".
                formula = formula + $"T{i}_T{i}.{name};";
            }
            // The last term is appended separately so that no ";" follows it.
            if (Tcnt > 0)
            {
                formula = formula + $"T{Tcnt}_T{Tcnt}.{name}";
            }

            return formula;
        }
        /// <summary>
        /// Builds the terms "{n}{i}_{name}{x}{name2}" for i from 1 to Tcnt. For example, n "Phase
        /// 1_T", name "EP", x "1" and name2 "+" give "Phase 1_T1_EP1+". That matches
        /// AddJaltaroPropsBase with group "Phase 1", subgroup "T1" and name2 "1".
        /// </summary>
        private string sumET(int Tcnt, string n, string name, string name2, string x)
        {
            string formula = "s";
            for (int i = 1; i < Tcnt; i++)
            {
                formula = formula + $"{n}{i}_{name}{x}{name2};";
            }
            if (Tcnt > 0)
            {
                formula = formula + $"{n}{Tcnt}_{name}{x}{name2}";
            }

            return formula;
        }
        /// <summary>
        /// Builds the terms "Phase {i}_{name}{i}{name2}" for i from 1 to Icnt. For example, name
        /// "EP" and name2 "-" give "sPhase 1_EP1-;Phase 2_EP2-". With name "T1_EP", the terms
        /// become "Phase 1_T1_EP1-" and so on, matching the tariff-subgrouped per-phase columns.
        /// </summary>
        private string sumEP(int Icnt, string name, string name2)
        {
            string formula = "s";
            for (int i = 1; i < Icnt; i++)
            {
                formula = formula + $"Phase {i}_{name}{i}{name2};";
            }
            if (Icnt > 0)
            {
                formula = formula + $"Phase {Icnt}_{name}{Icnt}{name2}";
            }

            return formula;
        }
        /// <summary>
        /// Adds per-phase totals over all tariffs for phase x. Each term must match the qualified
        /// names from AddJaltaroPropsBase with group "Phase x" and subgroup "T{i}".
        /// </summary>
        private void AddJaltaroPropsSumT(List<PropDesc> props, int Tcnt, string x)
        {
            string group = "Phase " + x;
            // n ends in "_T", so sumET appends the tariff number and then "_". This forms the
            // "Phase x_T{i}_" prefix that AddJaltaroPropsBase builds.
            string n = group + "_T";
            props.Add(new VirtualPropDesc("EP" + x, "Wh", group, null) { Vzorec = sumET(Tcnt, n, "EP", null, x) });

            props.Add(new VirtualPropDesc("EQ" + x, "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQ", null, x) });

            props.Add(new VirtualPropDesc("ES" + x, "VAh", group, null) { Vzorec = sumET(Tcnt, n, "ES", null, x) });

            // A null name2 adds nothing in interpolation, so the plain totals reference columns
            // such as "EP1", and the signed variants reference "EP1+" or "EP1-".
            props.Add(new VirtualPropDesc("EP" + x + "+", "Wh", group, null) { Vzorec = sumET(Tcnt, n, "EP", "+", x) });
            props.Add(new VirtualPropDesc("EP" + x + "-", "Wh", group, null) { Vzorec = sumET(Tcnt, n, "EP", "-", x) });
            props.Add(new VirtualPropDesc("EQL" + x, "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQL", null, x) });

            props.Add(new VirtualPropDesc("EQC" + x, "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQC", null, x) });
            props.Add(new VirtualPropDesc("EQL" + x + "+", "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQL", "+", x) });
            props.Add(new VirtualPropDesc("EQL" + x + "-", "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQL", "-", x) });
            props.Add(new VirtualPropDesc("EQC" + x + "+", "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQC", "+", x) });
            props.Add(new VirtualPropDesc("EQC" + x + "-", "varh", group, null) { Vzorec = sumET(Tcnt, n, "EQC", "-", x) });
        }
        /// <summary>
        /// Adds ungrouped three-phase totals. Each one sums the same-named column of every tariff
        /// group built by AddJaltaroPropsBase3 with name "T{i}." and group "T{i}".
        /// </summary>
        private void AddJaltaroPropsSumIT(List<PropDesc> props, int Tcnt)
        {
            props.Add(new VirtualPropDesc("3EP", "Wh", null, null) { Vzorec = sumEIT(Tcnt, "3EP") });
            props.Add(new VirtualPropDesc("3EQ", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQ") });
            props.Add(new VirtualPropDesc("3ES", "VAh", null, null) { Vzorec = sumEIT(Tcnt, "3ES") });
            props.Add(new VirtualPropDesc("3EP+", "Wh", null, null) { Vzorec = sumEIT(Tcnt, "3EP+") });
            props.Add(new VirtualPropDesc("3EP-", "Wh", null, null) { Vzorec = sumEIT(Tcnt, "3EP-") });
            props.Add(new VirtualPropDesc("3EQL", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQL") });
            props.Add(new VirtualPropDesc("3EQC", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQC") });
            props.Add(new VirtualPropDesc("3EQL+", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQL+") });
            props.Add(new VirtualPropDesc("3EQL-", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQL-") });
            props.Add(new VirtualPropDesc("3EQC+", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQC+") });
            props.Add(new VirtualPropDesc("3EQC-", "varh", null, null) { Vzorec = sumEIT(Tcnt, "3EQC-") });
        }

        /// <summary>
        /// prname prefixes the new column names, and prname2 prefixes the per-phase names that the
        /// formulas reference. With group "T1", prname "T1." and prname2 "T1_", the column "T1.3EP"
        /// sums "Phase i_T1_EPi".
        /// </summary>
        private void AddJaltaroPropsSumI(List<PropDesc> props, int Icnt, string prname, string prname2, string group)
        {
            props.Add(new VirtualPropDesc(prname + "3EP", "Wh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EP", null) });

            props.Add(new VirtualPropDesc(prname + "3EQ", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQ", null) });

            props.Add(new VirtualPropDesc(prname + "3ES", "VAh", group, null) { Vzorec = sumEP(Icnt, prname2 + "ES", null) });

            props.Add(new VirtualPropDesc(prname + "3EP+", "Wh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EP", "+") });
            props.Add(new VirtualPropDesc(prname + "3EP-", "Wh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EP", "-") });
            props.Add(new VirtualPropDesc(prname + "3EQL", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQL", null) });

            props.Add(new VirtualPropDesc(prname + "3EQC", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQC", null) });
            props.Add(new VirtualPropDesc(prname + "3EQL+", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQL", "+") });
            props.Add(new VirtualPropDesc(prname + "3EQL-", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQL", "-") });
            props.Add(new VirtualPropDesc(prname + "3EQC+", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQC", "+") });
            props.Add(new VirtualPropDesc(prname + "3EQC-", "varh", group, null) { Vzorec = sumEP(Icnt, prname2 + "EQC", "-") });
        }
        /// <summary>
        /// Adds eleven columns for one three-phase set. Six are stored Double counters (3EP±, 3EQL±
        /// and 3EQC±) and five are virtual: 3EP adds EP+ and EP-, 3EQ adds EQL and EQC, 3EQL and
        /// 3EQC add their signed parts, and 3ES is Sqrt(3EP²+3EQ²).
        /// </summary>
        private void AddJaltaroPropsBase3(List<PropDesc> props, string name, string group, string subgroup)
        {
            // The qualified name used inside formulas is group_subgroup_name, with the null parts
            // left out. For example, group "T1" and name "T1." give "T1_T1.". If all three are
            // null, the prefix stays null and concatenates as empty.
            string prname = name;
            if (subgroup != null)
            {
                prname = subgroup + "_" + prname;
            }
            if (group != null)
            {
                prname = group + "_" + prname;
            }
            // Formula terms are wrapped in single quotes. For example, with no prefix this yields
            // "'3EP+'+'3EP-'".
            props.Add(new VirtualPropDesc(name + "3EP", "Wh", group, subgroup) { Vzorec = "'" + prname + "3EP+'+'" + prname + "3EP-'" });
            props.Add(new VirtualPropDesc(name + "3EQ", "varh", group, subgroup) { Vzorec = "'" + prname + "3EQL'+'" + prname + "3EQC'" });
            // 3ES refers to the virtual 3EP and 3EQ columns, not to the stored counters.
            props.Add(new VirtualPropDesc(name + "3ES", "VAh", group, subgroup) { Vzorec = "Sqrt('" + prname + "3EP'^2+'" + prname + "3EQ'^2)" });
            // The stored counters are read as big-endian Doubles with a factor of 1.
            props.Add(new UniPropDesc(typeof(Double), name + "3EP+", "Wh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "3EP-", "Wh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new VirtualPropDesc(name + "3EQL", "varh", group, subgroup) { Vzorec = "'" + prname + "3EQL+'+'" + prname + "3EQL-'" });
            props.Add(new VirtualPropDesc(name + "3EQC", "varh", group, subgroup) { Vzorec = "'" + prname + "3EQC+'+'" + prname + "3EQC-'" });
            props.Add(new UniPropDesc(typeof(Double), name + "3EQL+", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "3EQL-", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "3EQC+", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "3EQC-", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
        }
        /// <summary>
        /// This is the per-phase counterpart of AddJaltaroPropsBase3. name2 (the phase number) is
        /// inserted after the quantity and before the sign, giving for example "EP1+", and the
        /// formulas reference columns through the same group_subgroup_ prefix.
        /// </summary>
        private void AddJaltaroPropsBase(List<PropDesc> props, string name, string name2, string group, string subgroup)
        {
            string prname = name;
            if (subgroup != null)
            {
                prname = subgroup + "_" + prname;
            }
            if (group != null)
            {
                prname = group + "_" + prname;
            }
            // For example, group "Phase 1", subgroup "T2" and name2 "1" give the formula "'Phase
            // 1_T2_EP1+'+'Phase 1_T2_EP1-'".
            props.Add(new VirtualPropDesc(name + "EP" + name2, "Wh", group, subgroup) { Vzorec = "'" + prname + "EP" + name2 + "+'+'" + prname + "EP" + name2 + "-'" });
            props.Add(new VirtualPropDesc(name + "EQ" + name2, "varh", group, subgroup) { Vzorec = "'" + prname + "EQL" + name2 + "'+'" + prname + "EQC" + name2 + "'" });
            props.Add(new VirtualPropDesc(name + "ES" + name2, "VAh", group, subgroup) { Vzorec = "Sqrt('" + prname + "EP" + name2 + "'^2+'" + prname + "EQ" + name2 + "'^2)" });

            props.Add(new UniPropDesc(typeof(Double), name + "EP" + name2 + "+", "Wh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true } );
            props.Add(new UniPropDesc(typeof(Double), name + "EP" + name2 + "-", "Wh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new VirtualPropDesc(name + "EQL" + name2, "varh", group, subgroup) { Vzorec = "'" + prname + "EQL" + name2 + "+'+'" + prname + "EQL" + name2 + "-'" });
            props.Add(new VirtualPropDesc(name + "EQC" + name2, "varh", group, subgroup) { Vzorec = "'" + prname + "EQC" + name2 + "+'+'" + prname + "EQC" + name2 + "-'" });

            props.Add(new UniPropDesc(typeof(Double), name + "EQL" + name2 + "+", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "EQL" + name2 + "-", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "EQC" + name2 + "+", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });
            props.Add(new UniPropDesc(typeof(Double), name + "EQC" + name2 + "-", "varh", group, subgroup, 1f, DataTypeEnum.Double) { BigEndian = true });

        }
        /// <summary>
        /// Builds the type description for an energy row. It creates a "Phase j" group for each of
        /// the Icnt phases and a "T{i}" tariff set for each of the Tcnt tariffs. It adds summing
        /// columns over phases or tariffs only where more than one exists.
        /// </summary>
        private UniTypeDescription CreateJaltaroUTD(int Icnt, int Tcnt, int mode)
        {
            // Bit 0 of mode decides whether the three-phase counters are stored columns (set) or,
            // for 3 or more phases, virtual sums over the phases (clear).
            bool isUp = (mode & 1) != 0;

            UniTypeDescription uti = new UniTypeDescription();

            // Icnt 1 produces only three-phase sets, with no per-phase groups. Any Tcnt other than
            // 1, including 0, takes the tariff branch.
            if (Icnt == 1)
            {
                if (Tcnt == 1)
                {
                    AddJaltaroPropsBase3(uti.Props, null, null, null);
                }
                else
                {
                    // The totals over tariffs are added first, then one stored three-phase set per
                    // tariff. The sumEIT terms must match these sets.
                    AddJaltaroPropsSumIT(uti.Props, Tcnt);
                    for (int i = 1; i <= Tcnt; i++)
                    {
                        AddJaltaroPropsBase3(uti.Props, $"T{i}.", $"T{i}", null);
                    }
                }

            }
            else
            {
                if (Tcnt == 1)
                {
                    // With one tariff and bit 0 set, a stored three-phase set is added.
                    if (isUp)
                    {
                        AddJaltaroPropsBase3(uti.Props, null, null, null);
                    }
                    else if (Icnt >= 3)
                    {
                        // This branch is reached only when bit 0 is clear. With exactly two
                        // phases, no three-phase columns are added at all.
                        AddJaltaroPropsSumI(uti.Props, Icnt, null, null, null);
                    }
                    // Each phase gets its own counters in group "Phase j", with the phase number
                    // as the name suffix.
                    for (int j = 1; j <= Icnt; j++)
                    {
                        AddJaltaroPropsBase(uti.Props, null, j.ToString(), $"Phase {j}", null);

                    }
                }
                else
                {
                    // Stored three-phase counters per tariff, plus per-phase counters split by
                    // tariff subgroup, each phase with its own tariff totals.
                    if (isUp)
                    {
                        AddJaltaroPropsSumIT(uti.Props, Tcnt);
                        for (int i = 1; i <= Tcnt; i++)
                        {
                            AddJaltaroPropsBase3(uti.Props, $"T{i}.", $"T{i}", null);
                        }
                        for (int j = 1; j <= Icnt; j++)
                        {
                            string v = j.ToString();
                            // The per-phase tariff totals reference the "Phase v_T{i}_" columns
                            // added in the inner loop that follows.
                            AddJaltaroPropsSumT(uti.Props, Tcnt, v);
                            for (int i = 1; i <= Tcnt; i++)
                            {
                                AddJaltaroPropsBase(uti.Props, null, v, "Phase " + v, $"T{i}");

                            }
                        }
                    }
                    else
                    {
                        // With bit 0 clear, the three-phase values are virtual. For each tariff, a
                        // sum over the phases is placed in group "T{i}", and SumIT then sums those
                        // across tariffs.
                        if (Icnt >= 3)
                        {
                            AddJaltaroPropsSumIT(uti.Props, Tcnt);
                            for (int i = 1; i <= Tcnt; i++)
                            {
                                string g = $"T{i}";
                                // prname "T{i}." makes the qualified names "T{i}_T{i}.3EP", which
                                // sumEIT expects. prname2 "T{i}_" points the terms at the "Phase
                                // j_T{i}_" columns.
                                AddJaltaroPropsSumI(uti.Props, Icnt, g + '.', g + '_', g);
                            }
                        }
                        for (int j = 1; j <= Icnt; j++)
                        {
                            string v = j.ToString();
                            AddJaltaroPropsSumT(uti.Props, Tcnt, v);
                            for (int i = 1; i <= Tcnt; i++)
                            {

                                AddJaltaroPropsBase(uti.Props, null, v, "Phase " + v, $"T{i}");
                                
                            }
                        }
                    }
                }

            }
            // The description is complete only after CheckProps runs, which happens once all the
            // column sets have been added.
            uti.CheckProps();
            return uti;
        }

    }

}
