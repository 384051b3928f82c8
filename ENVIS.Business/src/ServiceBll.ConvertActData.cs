/*
 * Builds the property descriptions used to show and archive a device's live measurement values. A
 * name-keyed conversion table is built on the first call and handed back through the ref
 * parameter, so later calls reuse the same table. When a download dictionary is given, its entries
 * fill one basic description, virtual cos φ and PFC bit properties are inserted into it, and the
 * MM and EMI sets each add one or two more descriptions. Without a dictionary, the basic
 * description is filled from the third and fourth lists of the universal config instead. Every
 * list returned has the basic description as its first entry.
 */
using System;
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Types.MM;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Each returned tuple holds a description, the set name, the set index, a display name and
        /// an archive type. The basic entry uses empty names and index 0. It returns null only when
        /// both dict and data are null.
        /// </summary>
        public List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> ConvertActData(QUADETOR.Structures.UniversalConfigs data, Dictionary<string, QUADETOR.Structures.UniversalConfigs.InfoDataDownload> dict, QUADETOR.Types.MM.ActData mm_act, QUADETOR.Types.MM.ActData emi_act, ref object convertActTable)
        {
            //Převodní tabulka
            Dictionary<string, UniPropDesc> convTable = convertActTable as Dictionary<string, UniPropDesc>;
            // A table passed in from an earlier call is reused as is. Anything else, including
            // null or an object of another type, makes a new table.
            if (convTable == null)
            {
                convTable = new Dictionary<string, UniPropDesc>();
                // The new table is written back through the ref parameter before it is filled, so
                // the caller holds the same instance that the following lines populate.
                convertActTable = convTable;
                //základ
                convTable.Add(nameof(QUADETOR.Types.InstantMeasurement.InstantData.F), new UniPropDesc(typeof(float), "f", "Hz", "f", null, 1));
                convTable.Add("Temp1", new UniPropDesc(typeof(float), "Ti", "°C", "Inputs/Temperature", null, 1));

                //U
                AddConvertTable(convTable, nameof(QUADETOR.Types.InstantMeasurement.InstantData.U), "V");
                // The line-to-line voltages are added one by one under the U group instead of
                // through AddConvertTable.
                convTable.Add("U12", new UniPropDesc(typeof(float), "U12", "V", nameof(QUADETOR.Types.InstantMeasurement.InstantData.U), null, 1));
                convTable.Add("U23", new UniPropDesc(typeof(float), "U23", "V", nameof(QUADETOR.Types.InstantMeasurement.InstantData.U), null, 1));
                convTable.Add("U31", new UniPropDesc(typeof(float), "U31", "V", nameof(QUADETOR.Types.InstantMeasurement.InstantData.U), null, 1));
                AddConvertTable(convTable, "THDu", "THDU", "%", "THD");

                //I
                AddConvertTable(convTable, nameof(QUADETOR.Types.InstantMeasurement.InstantData.I), "A");
                AddConvertTable(convTable, "THDi", "THDI", "%", "THD");

                //Harm
                AddConvertTableFH(convTable, "Ufh", "fh", "V", "Fund.Harmonic", "U");
                AddConvertTableFH(convTable, "FiU", "fh", "°", "Fund.Harmonic", "φU");
                AddConvertTableFH(convTable, "Ifh", "fh", "A", "Fund.Harmonic", "I");
                AddConvertTableFH(convTable, "FiI", "fh", "°", "Fund.Harmonic", "φI");

                // The three unbalance values are plain float scalars under Symmetrical Components,
                // so the dictionary loop adds them as is.
                convTable.Add("UnbU", new UniPropDesc(typeof(float), "UnbU", "%", "Symmetrical Components", null, 1));
                convTable.Add("UnbI", new UniPropDesc(typeof(float), "UnbI", "%", "Symmetrical Components", null, 1));
                convTable.Add("UnbFi", new UniPropDesc(typeof(float), "φnsI", "°", "Symmetrical Components", null, 1));

                AddConvertTable(convTable, "P", "W");
                AddConvertTable(convTable, "Pfh", "W");
                AddConvertTable(convTable, "Q", "var");
                AddConvertTable(convTable, "Qfh", "var");
                AddConvertTable(convTable, "S", "VA");
                AddConvertTable(convTable, "D", "VA");
                AddConvertTable(convTable, "PF", "");

                AddConvertTableHarm(convTable, "HarmU", "h,", "V", "Harmonics/Uh", "U");
                AddConvertTableHarm(convTable, "HarmI", "h,", "A", "Harmonics/Ih", "I");
                AddConvertTable(convTable, "dQ", "dQ", "var", "PFC");
                AddConvertTable(convTable, "CHL", "CHL", "%", "PFC");
                AddConvertTable(convTable, "rlQ", "rlQ", "var", "PFC");
                AddConvertTable(convTable, "rcQ", "rcQ", "var", "PFC");
                // The virtual alarm and output formulas further down refer to 'PFC_Alarms_Alarm'
                // and 'PFC_Outputs_Outputs'. Those names join the group, subgroup and name given
                // in these two entries, so the strings here and in those formulas must change
                // together.
                convTable.Add("PFC_Alarm", new UniPropDesc(typeof(uint), "Alarm", "", "PFC", "Alarms", 1, DataTypeEnum.Bit, 10, 0, 4));
                convTable.Add("PFC_ActSwitS", new UniPropDesc(typeof(uint), "Outputs", "", "PFC", "Outputs", 1, DataTypeEnum.Bit, 10, 0, 4));
                // These entries are typed uint[], not float[]. The dictionary loop therefore adds
                // them through the scalar branch, without cloning and without per-download array
                // indexes.
                convTable.Add("PFC_E_OutputSwitchNo", new UniPropDesc(typeof(uint[]), "No", "", "PFC", "OutputSwitch", 1, DataTypeEnum.Int, 7, 0, 18));
                convTable.Add("PFC_E_OutputSwitchOnTime", new UniPropDesc(typeof(uint[]), "OnTime", "", "PFC", "OutputSwitch", 1, DataTypeEnum.Int, 7, 0, 18));
            }

            // These flags are set only from dictionary keys. They decide whether the MM and EMI
            // act data get processed at all.
            bool mm_exist = false;
            bool emi_exist = false;
            UniPropDesc par;

            var ud = new UniTypeDescription();
            UniTypeDescription ud2;
            var lRes = new List<TupleC<UniTypeDescription, string, int, string, EArchiveType>>();
            // The basic description is placed in the result before it is filled. Later additions
            // still show in the result because the list holds the reference, even after the local
            // ud is reassigned in the MM and EMI loops.
            lRes.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(ud, "", 0, "", EArchiveType.ARCH_TYPE_BASIC_SET));

            if (dict != null)
            {
                // One flag per active and reactive fundamental power key. A cos φ virtual is
                // created only when both halves of a pair exist. "Pfh3" and "Qfh3" use the names
                // ending in 1 because have3Pfh and have3Qfh already belong to the "3Pfh" and
                // "3Qfh" keys.
                bool have3Pfh = false;
                bool have1Pfh = false;
                bool have2Pfh = false;
                bool have3Pfh1 = false;
                bool have4Pfh = false;
                bool have5Pfh = false;
                bool have6Pfh = false;
                bool have7Pfh = false;
                bool have8Pfh = false;
                bool have3Qfh = false;
                bool have1Qfh = false;
                bool have2Qfh = false;
                bool have3Qfh1 = false;
                bool have4Qfh = false;
                bool have5Qfh = false;
                bool have6Qfh = false;
                bool have7Qfh = false;
                bool have8Qfh = false;
                bool haveAlarm = false;
                // This is the index at which the virtual properties get inserted. -1 means no
                // power factor key has been added yet.
                int insPf = -1;

                //instant
                foreach (var pair in dict)
                {
                    // Harm, FF and EFF entries are never looked up in the table and never become
                    // properties. They only mark that MM or EMI data is present.
                    if (pair.Value.Atype == QUADETOR.Structures.UniversalConfigs.InfoDataDownload.EActType.Harm)//Act3_Harm
                    {
                        mm_exist = true;
                    }
                    else if (pair.Value.Atype == QUADETOR.Structures.UniversalConfigs.InfoDataDownload.EActType.Act && pair.Key == "FF") //Act1_Fast
                    {
                        emi_exist = true;
                    }
                    else if (pair.Value.Atype == QUADETOR.Structures.UniversalConfigs.InfoDataDownload.EActType.Act && pair.Key == "EFF") //Act1_Fast
                    {
                        emi_exist = true;
                    }
                    else if (convTable.TryGetValue(pair.Key, out par))
                    {
                        // Array values need indexes from this download. An array entry whose ind
                        // is null or empty is dropped completely.
                        if (par.Type == typeof(float[]))
                        {
                            if (pair.Value.ind != null && pair.Value.ind.Length > 0)
                            {
                                // The table entry is cloned so the cached shared descriptor keeps
                                // no per-download length or indexes. The zero-based indexes are
                                // shifted to one-based: ind {0, 2} gives len 2 and ArrayIndexes
                                // {1, 3}.
                                par = par.Clone();
                                par.len = (ushort)pair.Value.ind.Length;
                                var ii = new int[par.len];
                                for (int i = 0; i < par.len; i++)
                                    ii[i] = pair.Value.ind[i] + 1;
                                par.ArrayIndexes = ii;
                                ud.Props.Add(par);
                            }
                        }
                        else
                        {
                            // Scalar entries are added as the shared table instance itself. The
                            // same object can therefore appear in descriptions from several calls.
                            ud.Props.Add(par);

                            // The presence flags are set only for keys that were found in the
                            // table. A key that is missing from the table sets no flag, even if it
                            // is listed here.
                            switch (pair.Key)
                            {
                                case "PFC_Alarm":
                                    haveAlarm = true;
                                    break;
                                case "3Pfh":
                                    have3Pfh = true;
                                    break;
                                case "Pfh1":
                                    have1Pfh = true;
                                    break;
                                case "Pfh2":
                                    have2Pfh = true;
                                    break;
                                case "Pfh3":
                                    have3Pfh1 = true;
                                    break;
                                case "Pfh4":
                                    have4Pfh = true;
                                    break;
                                case "Pfh5":
                                    have5Pfh = true;
                                    break;
                                case "Pfh6":
                                    have6Pfh = true;
                                    break;
                                case "Pfh7":
                                    have7Pfh = true;
                                    break;
                                case "Pfh8":
                                    have8Pfh = true;
                                    break;
                                case "3Qfh":
                                    have3Qfh = true;
                                    break;
                                case "Qfh1":
                                    have1Qfh = true;
                                    break;
                                case "Qfh2":
                                    have2Qfh = true;
                                    break;
                                case "Qfh3":
                                    have3Qfh1 = true;
                                    break;
                                case "Qfh4":
                                    have4Qfh = true;
                                    break;
                                case "Qfh5":
                                    have5Qfh = true;
                                    break;
                                case "Qfh6":
                                    have6Qfh = true;
                                    break;
                                case "Qfh7":
                                    have7Qfh = true;
                                    break;
                                case "Qfh8":
                                    have8Qfh = true;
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
                                    // Only the first power factor key met in dictionary order
                                    // counts. Count is read after that key was added, so the
                                    // virtuals go right after it. With props [f, U, PF1], insPf
                                    // becomes 3.
                                    if (insPf == -1)
                                        insPf = ud.Props.Count;
                                    break;
                            }
                        }
                    }
                }
                // With no power factor key, the virtual properties are appended at the end of the
                // list.
                if (insPf == -1)
                    insPf = ud.Props.Count;
                var virtPars = new List<PropDesc>();
                // Each cos φ formula names its P and Q inputs as group_name, for example
                // 'Pfh_3Pfh'. Those names must match the Pfh and Qfh entries registered in the
                // table.
                if (have3Pfh && have3Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("3Cosφ", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_3Pfh';'Qfh_3Qfh')"
                    });
                }
                if (have1Pfh && have1Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ1", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh1';'Qfh_Qfh1')"
                    });
                }
                if (have2Pfh && have2Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ2", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh2';'Qfh_Qfh2')"
                    });
                }
                if (have3Pfh1 && have3Qfh1)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ3", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh3';'Qfh_Qfh3')"
                    });
                }
                if (have4Pfh && have4Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ4", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh4';'Qfh_Qfh4')"
                    });
                }
                if (have5Pfh && have5Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ5", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh5';'Qfh_Qfh5')"
                    });
                }
                if (have6Pfh && have6Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ6", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh6';'Qfh_Qfh6')"
                    });
                }
                if (have7Pfh && have7Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ7", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh7';'Qfh_Qfh7')"
                    });
                }
                if (have8Pfh && have8Qfh)
                {
                    virtPars.Add(new VirtualPropDesc("Cosφ8", "(COS)", "Cos")
                    {
                        Vzorec = "CosFi('Pfh_Pfh8';'Qfh_Qfh8')"
                    });
                }
                // The alarm bits 0 to 18 and the output bits 0 to 17 below are all added when
                // PFC_Alarm is present. Whether PFC_ActSwitS was in the dictionary plays no part
                // here.
                if (haveAlarm)
                {
                    // Each virtual reads one bit of the packed alarm word through Bit(index;name).
                    // The order of these additions is the order in which they appear in the
                    // description.
                    virtPars.Add(new VirtualPropDesc("U<<", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(0;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("U<", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(1;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("U>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(2;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("I<", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(3;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("I>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(4;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("CHL>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(5;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("THDU>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(6;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("THDI<", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(7;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("P><", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(8;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("PF><", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(9;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("NS>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(10;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("OE", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(11;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("T1><", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(12;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("T2><", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(13;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("EXT", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(14;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("OoC", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(15;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("RCF", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(16;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("PF>", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(17;'PFC_Alarms_Alarm')"
                    });
                    virtPars.Add(new VirtualPropDesc("PF<", "", "PFC", "Alarms")
                    {
                        Vzorec = "Bit(18;'PFC_Alarms_Alarm')"
                    });
                    // The output virtuals number from 1 while their bit index starts at 0, so On
                    // reads bit n-1. For example, O1 reads bit 0 and O18 reads bit 17.
                    virtPars.Add(new VirtualPropDesc("O1", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(0;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O2", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(1;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O3", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(2;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O4", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(3;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O5", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(4;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O6", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(5;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O7", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(6;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O8", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(7;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O9", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(8;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O10", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(9;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O11", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(10;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O12", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(11;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O13", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(12;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O14", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(13;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O15", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(14;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O16", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(15;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O17", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(16;'PFC_Outputs_Outputs')"
                    });
                    virtPars.Add(new VirtualPropDesc("O18", "", "PFC", "Outputs")
                    {
                        Vzorec = "Bit(17;'PFC_Outputs_Outputs')"
                    });
                }
                // The virtuals are inserted as one block, in the order cos φ, then alarms, then
                // outputs, so the real properties after insPf move down.
                if (virtPars.Count > 0)
                    ud.Props.InsertRange(insPf, virtPars);
                // CheckProps runs only after the virtual properties are in place, so it sees the
                // final list of the basic description.
                ud.CheckProps();

                //MM
                if (mm_exist && mm_act != null)
                {
                    // Sets with no items are skipped. Each other set can add zero, one or two
                    // result entries, all tagged with the set index j.
                    for (int j = 0; j < mm_act.list.Count; j++)
                    {
                        if (mm_act.list[j].list.Count > 0)
                        {
                            ud = new UniTypeDescription();
                            ud2 = new UniTypeDescription();
                            for (int i = 0; i < mm_act.list[j].list.Count; i++)
                            {
                                // The group and name strings are joined before parsing. In the
                                // constructor, Item3 is used as the property name, Item1 as the
                                // group and Item2 as the subgroup. Item5 sends the item to the
                                // second description.
                                var nn = GetGroupSgNamePn(mm_act.list[j].list[i].group + mm_act.list[j].list[i].name);
                                if (nn.Item5)
                                {
                                    // Items flagged by Item5 are always float with
                                    // DataTypeEnum.Int. They go to ud2, whose entry is archived as
                                    // ARCH_TYPE_DEFAULT_TYPE instead of as the basic set.
                                    par = new UniPropDesc(typeof(float), nn.Item3, mm_act.list[j].list[i].unit, nn.Item1, nn.Item2, 1, DataTypeEnum.Int, 0, 0);
                                    ud2.Props.Add(par);
                                }
                                else
                                {
                                    string uu = mm_act.list[j].list[i].unit;
                                    // The item type picks the stored type: timeValue becomes uint
                                    // with unit "ts", binaryValue becomes bool without a unit, and
                                    // anything else becomes float with the device's unit.
                                    if (mm_act.list[j].list[i].type == Aset.Etype.timeValue)
                                    {
                                        par = new UniPropDesc(typeof(uint), nn.Item3, "ts", nn.Item1, nn.Item2);
                                    }
                                    else if (mm_act.list[j].list[i].type == Aset.Etype.binaryValue)
                                    {
                                        par = new UniPropDesc(typeof(bool), nn.Item3, "", nn.Item1, nn.Item2);
                                    }
                                    else
                                    {
                                        par = new UniPropDesc(typeof(float), nn.Item3, uu, nn.Item1, nn.Item2);
                                    }
                                    ud.Props.Add(par);
                                }
                            }
                            // Each description is added only if it got properties. A set whose
                            // items all went to one side yields a single entry.
                            if (ud.Props.Count > 0)
                            {
                                ud.CheckProps();
                                // The display name replaces every "SET_" in SetNameD, so "SET_2"
                                // becomes "MM Set 2". SetName itself is passed unchanged.
                                lRes.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(ud, mm_act.list[j].SetName, j, mm_act.list[j].SetNameD.Replace("SET_", "MM Set "), EArchiveType.ARCH_TYPE_BASIC_SET));
                            }
                            if (ud2.Props.Count > 0)
                            {
                                ud2.CheckProps();
                                lRes.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(ud2, mm_act.list[j].SetName, j, mm_act.list[j].SetNameD.Replace("SET_", "MM Set "), EArchiveType.ARCH_TYPE_DEFAULT_TYPE));

                            }
                        }
                    }
                }
                //EMH
                if (emi_exist && emi_act != null)
                {
                    // The EMI sets keep names in listQ and units in listU at matching positions.
                    // listU must be at least as long as listQ.
                    for (int j = 0; j < emi_act.list.Count; j++)
                    {
                        if (emi_act.list[j].listQ.Count > 0)
                        {
                            ud = new UniTypeDescription();
                            ud2 = new UniTypeDescription();
                            for (int i = 0; i < emi_act.list[j].listQ.Count; i++)
                            {
                                var nn = GetGroupSgNamePn(emi_act.list[j].listQ[i]);
                                if (nn.Item5)
                                {
                                    par = new UniPropDesc(typeof(float), nn.Item3, emi_act.list[j].listU[i], nn.Item1, nn.Item2, 1, DataTypeEnum.Int, 0, 0);
                                    ud2.Props.Add(par);
                                }
                                else
                                {
                                    string uu = emi_act.list[j].listU[i];
                                    // EMI items have no type field here, so a "ts" unit alone
                                    // makes the property uint. All other units make it float.
                                    if (uu == "ts")
                                    {
                                        par = new UniPropDesc(typeof(uint), nn.Item3, "ts", nn.Item1, nn.Item2);
                                    }
                                    else
                                    {
                                        par = new UniPropDesc(typeof(float), nn.Item3, uu, nn.Item1, nn.Item2);
                                    }
                                    ud.Props.Add(par);
                                }

                            }
                            if (ud.Props.Count > 0)
                            {
                                ud.CheckProps();
                                // Unlike the MM path, the EMI display name is used exactly as the
                                // set gives it.
                                lRes.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(ud, emi_act.list[j].SetName, j, emi_act.list[j].SetNameD, EArchiveType.ARCH_TYPE_BASIC_SET));
                            }
                            if (ud2.Props.Count > 0)
                            {
                                ud2.CheckProps();
                                lRes.Add(new TupleC<UniTypeDescription, string, int, string, EArchiveType>(ud2, emi_act.list[j].SetName, j, emi_act.list[j].SetNameD, EArchiveType.ARCH_TYPE_DEFAULT_TYPE));
                            }

                        }
                    }
                }

                // The dictionary path returns here, so data is never read when dict is non-null.
                return lRes;
            }

            // The fallback needs the config data. Without it the method returns null instead of
            // the list made above.
            if (data == null)
                return null;
            // The scalar names come from the third config list. Names that are not in the table
            // are skipped, and matches are added as shared table instances.
            foreach (var it in data.lInfoConfig[2].lDataInfo)
            {
                if (convTable.TryGetValue(it.name, out par))
                {
                    ud.Props.Add(par);
                }
            }
            // The fourth config list holds arrays. An entry is used only when its current value
            // really is a float[], because the array length is taken from that value.
            foreach (var it in data.lInfoConfig[3].lDataInfo)
            {
                if (convTable.TryGetValue(it.name, out par) && it.val is float[])
                {
                    // Here the indexes are simply 1 to n, with no download index list. A value of
                    // length 3 gives ArrayIndexes {1, 2, 3}.
                    par = par.Clone();
                    par.len = (ushort)(it.val as float[]).Length;
                    var ii = new int[par.len];
                    for (int i = 0; i < par.len; i++)
                        ii[i] = i + 1;
                    par.ArrayIndexes = ii;
                    ud.Props.Add(par);
                }
            }
            // The fallback fills only the basic description. No virtual properties are added and
            // the MM and EMI data are not processed, so the list returned has exactly one entry.
            ud.CheckProps();

            return lRes;
        }
    }
}
