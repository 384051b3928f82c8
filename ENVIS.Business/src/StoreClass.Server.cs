/*
 * Turns a device's archive description into a download plan and pulls its records through the
 * device's Get calls into memory. ResolveArchive keeps the items marked for saving and maps each
 * one twice: first through GetUniPropDesc to build the type descriptions, then through
 * GetUniPropDescE against the built types. It drops the archive when the two passes disagree in
 * count. Download takes its time range from the download manager's mode, estimates the sample
 * period with FindPeriod and moves the start forward with FindFirst, then fetches each column in
 * windows through ResolveRecords and merges the values into timestamp-keyed rows. SaveMeasName and
 * PrepareSave set up the measurement record, archive definition and appender for storing, and
 * Archive holds the parallel lists and row dictionaries these steps share.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                public partial class SREST
                {
                    /// <summary>
                    /// Maps a device item name to the descriptor tuple looked up in the built types
                    /// t and te. Fixed names go to GetUPE with a fixed key, names with an "_FFT_"
                    /// prefix go to GetUPEHarm with their bracketed harmonic index, and any other
                    /// name falls back to an "Others_avg_..._C" key. Comparison uses ==, so
                    /// matching is ordinal and case-sensitive; a name that differs only in case
                    /// takes the fallback path.
                    /// </summary>
                    public TupleC<PropertyDescEx, PropertyDescEx, PropertyDescEx, bool> GetUniPropDescE(string n, Type t, Type te)	//представление _Name в User PropertyDescEx
                    {
                        // A null or empty name yields null, and ResolveArchive then skips the
                        // item; this test also guards the n[0] access at the end.
                        if (string.IsNullOrEmpty(n))
                        {
                            return null;
                        }

                        // Averaged quantities pass false as the second GetUPE argument; the keys
                        // follow a "<quantity>_avg_<channel>_C" pattern, with index [3] mapped to
                        // the three-phase variant (for example "3I", "3P").
                        if (n == "_FREQ")
                        {
                            return GetUPE("f_avg_f10s_C", false, t, te);
                        }
                        if (n == "_ULN[0]")
                        {
                            return GetUPE("U_avg_U1_C", false, t, te);
                        }
                        if (n == "_ULN[1]")
                        {
                            return GetUPE("U_avg_U2_C", false, t, te);
                        }
                        if (n == "_ULN[2]")
                        {
                            return GetUPE("U_avg_U3_C", false, t, te);
                        }
                        if (n == "_ULN[3]")
                        {
                            return GetUPE("U_avg_U4_C", false, t, te);
                        }
                        if (n == "_ULL[0]")
                        {
                            return GetUPE("U_avg_U12_C", false, t, te);
                        }
                        if (n == "_ULL[1]")
                        {
                            return GetUPE("U_avg_U23_C", false, t, te);
                        }
                        if (n == "_ULL[2]")
                        {
                            return GetUPE("U_avg_U31_C", false, t, te);
                        }
                        if (n == "_ILN[0]")
                        {
                            return GetUPE("I_avg_I1_C", false, t, te);
                        }
                        if (n == "_ILN[1]")
                        {
                            return GetUPE("I_avg_I2_C", false, t, te);
                        }
                        if (n == "_ILN[2]")
                        {
                            return GetUPE("I_avg_I3_C", false, t, te);
                        }
                        if (n == "_ILN[3]")
                        {
                            return GetUPE("I_avg_3I_C", false, t, te);
                        }
                        if (n == "_PLN[0]")
                        {
                            return GetUPE("P_avg_P1_C", false, t, te);
                        }
                        if (n == "_PLN[1]")
                        {
                            return GetUPE("P_avg_P2_C", false, t, te);
                        }
                        if (n == "_PLN[2]")
                        {
                            return GetUPE("P_avg_P3_C", false, t, te);
                        }
                        if (n == "_PLN[3]")
                        {
                            return GetUPE("P_avg_3P_C", false, t, te);
                        }
                        if (n == "_SLN[0]")
                        {
                            return GetUPE("S_avg_S1_C", false, t, te);
                        }
                        if (n == "_SLN[1]")
                        {
                            return GetUPE("S_avg_S2_C", false, t, te);
                        }
                        if (n == "_SLN[2]")
                        {
                            return GetUPE("S_avg_S3_C", false, t, te);
                        }
                        if (n == "_SLN[3]")
                        {
                            return GetUPE("S_avg_3S_C", false, t, te);
                        }
                        if (n == "_QLN[0]")
                        {
                            return GetUPE("Q_avg_Q1_C", false, t, te);
                        }
                        if (n == "_QLN[1]")
                        {
                            return GetUPE("Q_avg_Q2_C", false, t, te);
                        }
                        if (n == "_QLN[2]")
                        {
                            return GetUPE("Q_avg_Q3_C", false, t, te);
                        }
                        if (n == "_QLN[3]")
                        {
                            return GetUPE("Q_avg_3Q_C", false, t, te);
                        }
                        if (n == "_COS_PHI[0]")
                        {
                            return GetUPE("Cos_Cosφ1_C", false, t, te);
                        }
                        if (n == "_COS_PHI[1]")
                        {
                            return GetUPE("Cos_Cosφ2_C", false, t, te);
                        }
                        if (n == "_COS_PHI[2]")
                        {
                            return GetUPE("Cos_Cosφ3_C", false, t, te);
                        }
                        if (n == "_COS_PHI[3]")
                        {
                            return GetUPE("Cos_3Cosφ_C", false, t, te);
                        }

                        // Only three THD indices are mapped for voltage and current; a
                        // "_THD_ULN[3]" name would fall through to the Others fallback key.
                        if (n == "_THD_ULN[0]")
                        {
                            return GetUPE("Harmonics/THDU_avg_THDU1_C", false, t, te);
                        }
                        if (n == "_THD_ULN[1]")
                        {
                            return GetUPE("Harmonics/THDU_avg_THDU2_C", false, t, te);
                        }
                        if (n == "_THD_ULN[2]")
                        {
                            return GetUPE("Harmonics/THDU_avg_THDU3_C", false, t, te);
                        }
                        if (n == "_THD_ILN[0]")
                        {
                            return GetUPE("Harmonics/THDI_avg_THDI1_C", false, t, te);
                        }
                        if (n == "_THD_ILN[1]")
                        {
                            return GetUPE("Harmonics/THDI_avg_THDI2_C", false, t, te);
                        }
                        if (n == "_THD_ILN[2]")
                        {
                            return GetUPE("Harmonics/THDI_avg_THDI3_C", false, t, te);
                        }

                        if (n == "_PF[0]")
                        {
                            return GetUPE("PF_PF1_C", false, t, te);
                        }
                        if (n == "_PF[1]")
                        {
                            return GetUPE("PF_PF2_C", false, t, te);
                        }
                        if (n == "_PF[2]")
                        {
                            return GetUPE("PF_PF3_C", false, t, te);
                        }
                        if (n == "_PF[3]")
                        {
                            return GetUPE("PF_3PF_C", false, t, te);
                        }

                        if (n == "_DLN[0]")
                        {
                            return GetUPE("D_avg_D1_C", false, t, te);
                        }
                        if (n == "_DLN[1]")
                        {
                            return GetUPE("D_avg_D2_C", false, t, te);
                        }
                        if (n == "_DLN[2]")
                        {
                            return GetUPE("D_avg_D3_C", false, t, te);
                        }
                        if (n == "_DLN[3]")
                        {
                            return GetUPE("D_avg_3D_C", false, t, te);
                        }

                        if (n == "_P0[0]")
                        {
                            return GetUPE("Harmonics/Pfh_avg_Pfh1_C", false, t, te);
                        }
                        if (n == "_P0[1]")
                        {
                            return GetUPE("Harmonics/Pfh_avg_Pfh2_C", false, t, te);
                        }
                        if (n == "_P0[2]")
                        {
                            return GetUPE("Harmonics/Pfh_avg_Pfh3_C", false, t, te);
                        }
                        if (n == "_P0[3]")
                        {
                            return GetUPE("Harmonics/Pfh_avg_3Pfh_C", false, t, te);
                        }
                        
                        // The energy-style counters below are the only fixed mappings that pass
                        // true to GetUPE; each is known only with index [0], and SUM names map to
                        // the three-phase "3E..." keys.
                        if (n == "_WH0[0]")
                        {
                            return GetUPE("Phase 1_EP1_C", true, t, te);
                        }
                        if (n == "_WH1[0]")
                        {
                            return GetUPE("Phase 2_EP2_C", true, t, te);
                        }
                        if (n == "_WH2[0]")
                        {
                            return GetUPE("Phase 3_EP3_C", true, t, te);
                        }
                        if (n == "_WHSUM[0]")
                        {
                            return GetUPE("3EP_C", true, t, te);
                        }
                        if (n == "_WH_V0[0]")
                        {
                            return GetUPE("Phase 1_EP1+_C", true, t, te);
                        }
                        if (n == "_WH_V1[0]")
                        {
                            return GetUPE("Phase 2_EP2+_C", true, t, te);
                        }
                        if (n == "_WH_V2[0]")
                        {
                            return GetUPE("Phase 3_EP3+_C", true, t, te);
                        }
                        if (n == "_WH_VSUM[0]")
                        {
                            return GetUPE("3EP+_C", true, t, te);
                        }
                        if (n == "_WH_Z0[0]")
                        {
                            return GetUPE("Phase 1_EP1-_C", true, t, te);
                        }
                        if (n == "_WH_Z1[0]")
                        {
                            return GetUPE("Phase 2_EP2-_C", true, t, te);
                        }
                        if (n == "_WH_Z2[0]")
                        {
                            return GetUPE("Phase 3_EP3-_C", true, t, te);
                        }
                        if (n == "_WH_ZSUM[0]")
                        {
                            return GetUPE("3EP-_C", true, t, te);
                        }
                        if (n == "_WH_S0[0]")
                        {
                            return GetUPE("Phase 1_ES1_C", true, t, te);
                        }
                        if (n == "_WH_S1[0]")
                        {
                            return GetUPE("Phase 2_ES2_C", true, t, te);
                        }
                        if (n == "_WH_S2[0]")
                        {
                            return GetUPE("Phase 3_ES3_C", true, t, te);
                        }
                        if (n == "_WH_SSUM[0]")
                        {
                            return GetUPE("3ES_C", true, t, te);
                        }

                        if (n == "_QH0[0]")
                        {
                            return GetUPE("Phase 1_EQ1_C", true, t, te);
                        }
                        if (n == "_QH1[0]")
                        {
                            return GetUPE("Phase 2_EQ2_C", true, t, te);
                        }
                        if (n == "_QH2[0]")
                        {
                            return GetUPE("Phase 3_EQ3_C", true, t, te);
                        }
                        if (n == "_QHSUM[0]")
                        {
                            return GetUPE("3EQ_C", true, t, te);
                        }
                        
                        if (n == "_CQH0[0]")
                        {
                            return GetUPE("Phase 1_EQC1_C", true, t, te);
                        }
                        if (n == "_CQH1[0]")
                        {
                            return GetUPE("Phase 2_EQC2_C", true, t, te);
                        }
                        if (n == "_CQH2[0]")
                        {
                            return GetUPE("Phase 3_EQC3_C", true, t, te);
                        }
                        if (n == "_CQHSUM[0]")
                        {
                            return GetUPE("3EQC_C", true, t, te);
                        }

                        if (n == "_IQH0[0]")
                        {
                            return GetUPE("Phase 1_EQL1_C", true, t, te);
                        }
                        if (n == "_IQH1[0]")
                        {
                            return GetUPE("Phase 2_EQL2_C", true, t, te);
                        }
                        if (n == "_IQH2[0]")
                        {
                            return GetUPE("Phase 3_EQL3_C", true, t, te);
                        }
                        if (n == "_IQHSUM[0]")
                        {
                            return GetUPE("3EQL_C", true, t, te);
                        }

                        // The offset passed as r equals the length of the matched prefix, so
                        // GetUPEHarm reads the index starting just after the '['.
                        if (n.StartsWith("_FFT_UL1["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Uh", "U1", t, te);
                        }
                        if (n.StartsWith("_FFT_UL2["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Uh", "U2", t, te);
                        }
                        if (n.StartsWith("_FFT_UL3["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Uh", "U3", t, te);
                        }
                        if (n.StartsWith("_FFT_UL4["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Uh", "U4", t, te);
                        }

                        // The line-to-line prefixes are one character longer ("ULL" instead of
                        // "UL"), hence offset 10 instead of 9.
                        if (n.StartsWith("_FFT_ULL1["))
                        {
                            return GetUPEHarm(n, 10, "Harmonics/Uh", "U12", t, te);
                        }
                        if (n.StartsWith("_FFT_ULL2["))
                        {
                            return GetUPEHarm(n, 10, "Harmonics/Uh", "U23", t, te);
                        }
                        if (n.StartsWith("_FFT_ULL3["))
                        {
                            return GetUPEHarm(n, 10, "Harmonics/Uh", "U31", t, te);
                        }

                        if (n.StartsWith("_FFT_IL1["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Ih", "I1", t, te);
                        }
                        if (n.StartsWith("_FFT_IL2["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Ih", "I2", t, te);
                        }
                        if (n.StartsWith("_FFT_IL3["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Ih", "I3", t, te);
                        }
                        if (n.StartsWith("_FFT_IL4["))
                        {
                            return GetUPEHarm(n, 9, "Harmonics/Ih", "I4", t, te);
                        }

                        // Fallback for any name not matched above: one leading underscore is
                        // dropped, so "_XYZ" and "XYZ" both become "Others_avg_XYZ_C". The string
                        // is non-empty here because of the check at the top.
                        if (n[0] == '_')
                        {
                            n = n.Remove(0, 1);
                        }
                        return GetUPE("Others_avg_" + n + "_C", false, t, te);
                    }

                    /// <summary>
                    /// Builds the descriptor for a harmonic item. r is where the index digits
                    /// start, g the group path and sg the channel label. Only t is searched, and
                    /// the tuple always has null max/min and false, so ResolveArchive files it
                    /// under the main description with a single avg column. Returns null when the
                    /// name is too short or the bracket contents do not parse as an integer.
                    /// </summary>
                    private TupleC<PropertyDescEx, PropertyDescEx, PropertyDescEx, bool> GetUPEHarm(string n, int r, string g, string sg, Type t, Type te)
                    {
                        // The last character (the closing bracket) is cut off. For example,
                        // "_FFT_UL1[4]" has length 11, Substring(9, 1) is "4", x is 4 and the key
                        // is "Harmonics/Uh_U1_h,5_C"; "_FFT_ULL2[12]" gives Substring(10, 2) =
                        // "12" and the key "Harmonics/Uh_U23_h,13_C". "_FFT_UL1[]" has length 10,
                        // which is not greater than 10, so the result is null.
                        if (n.Length > r + 1 && int.TryParse(n.Substring(r, n.Length - 1 - r), out var x))
                        {
                            // The key shifts the parsed index up by one, so bracket index 0
                            // becomes harmonic number 1 in the type.
                            return new TupleC<PropertyDescEx, PropertyDescEx, PropertyDescEx, bool>(
                               PropertyDescEx.GetByName2((g+"_" + sg + "_h," + (x+1).ToString() + "_C"), t), null, null, false);
                        }

                        return null;
                    }

                    /// <summary>
                    /// Builds an Archive from a device archive listing, or returns null when
                    /// nothing usable is saved. It returns null when no item is flagged, when no
                    /// descriptor resolves, when CheckProps throws, or when the second mapping pass
                    /// does not produce as many properties as the first.
                    /// </summary>
                    public ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive ResolveArchive(ResArchive ra)
                    {
                        // Quick exit: the listing is used only if at least one item has Save or
                        // Save2 set. The later passes look only at Save, so an item with only
                        // Save2 set contributes nothing.
                        bool s = false;
                        foreach (var i in ra.list)
                        {
                            if (i.Save || i.Save2)
                            {
                                s = true;
                                break;
                            }
                        }

                        if (!s)
                        {
                            return null;
                        }

                        var a = new ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive();
                        a.name = ra.name;
                        // The display measurement name falls back to the archive's own name when
                        // the user name is null or empty.
                        a.MeasName = ra.UserName;
                        if (string.IsNullOrEmpty(a.MeasName))
                        {
                            a.MeasName = ra.name;
                        }

                        // First pass. It fills TypeDescription.Props and dataName in lockstep, so
                        // index k of dataName names the column whose descriptor is Props[k].
                        // Download relies on this order when it places values into row slot k.
                        foreach (var i in ra.list)
                        {
                            if (i.Save)
                            {
                                var p = GetUniPropDesc(i);
                                if (p != null)
                                {
                                    if (!p.Item4)
                                    {
                                        a.TypeDescription.Props.Add(p.Item1);
                                        a.dataName.Add(new TupleC<string, string>(i.name, "avg"));
                                        // Max and min columns are added only when Save2 is set and
                                        // both descriptors exist, always in the order avg, max,
                                        // min for one item; with only one of them present, the
                                        // item keeps just its avg column.
                                        if (i.Save2 && p.Item2 != null && p.Item3 != null)
                                        {
                                            a.TypeDescription.Props.Add(p.Item2);
                                            a.dataName.Add(new TupleC<string, string>(i.name, "max"));
                                            a.TypeDescription.Props.Add(p.Item3);
                                            a.dataName.Add(new TupleC<string, string>(i.name, "min"));
                                        }
                                    }
                                    else
                                    {
                                        // Items whose tuple has Item4 true go to the extra
                                        // (energy) description and contribute only an avg column,
                                        // whatever Save2 says.
                                        a.ExtraTypeDescription.Props.Add(p.Item1);
                                        a.dataNameE.Add( new TupleC<string, string>(i.name, "avg"));
                                    }
                                }
                            }
                        }

                        // No resolved column in either description means nothing to download.
                        if (a.TypeDescription.Props.Count == 0 && a.ExtraTypeDescription.Props.Count == 0)
                        {
                            return null;
                        }

                        // CheckProps is run only on non-empty descriptions; any exception from
                        // either makes the whole archive unusable.
                        try
                        {
                            if (a.TypeDescription.Props.Count > 0)
                            {
                                a.TypeDescription.CheckProps();
                            }

                            if (a.ExtraTypeDescription.Props.Count > 0)
                            {
                                a.ExtraTypeDescription.CheckProps();
                            }
                        }
                        catch
                        {
                            return null;
                        }

                        // The built types are passed to GetUniPropDescE so that the second pass
                        // resolves properties on the actual types rather than on the descriptions.
                        var t = a.TypeDescription.Get();
                        var te = a.ExtraTypeDescription.Get();

                        // Second pass. It must visit items in the same order and apply the same
                        // Save2/Item4 branching as the first pass, so that Lprop and LpropE line
                        // up with the Props lists. Entries whose Item1 is null are skipped here,
                        // while the first pass added them regardless.
                        foreach (var i in ra.list)
                        {
                            if (i.Save)
                            {
                                var p = GetUniPropDescE(i.name, t, te);
                                if (p != null && p.Item1 != null)
                                {
                                    if (!p.Item4)
                                    {
                                        a.Lprop.Add(p.Item1);
                                        if (i.Save2 && p.Item2 != null && p.Item3 != null)
                                        {
                                            a.Lprop.Add(p.Item2);
                                            a.Lprop.Add(p.Item3);
                                        }
                                    }
                                    else
                                    {
                                        a.LpropE.Add(p.Item1);
                                    }
                                }
                            }
                        }

                        // A count mismatch on either side means the two passes disagreed, and the
                        // archive is dropped rather than stored with shifted columns.
                        if (a.TypeDescription.Props.Count != a.Lprop.Count || a.ExtraTypeDescription.Props.Count != a.LpropE.Count)
                        {
                            return null;
                        }

                        return a;
                    }

                    /// <summary>
                    /// Fetches one column of an archive over a time range and parses the reply into
                    /// (timestamp, value) pairs. EL selects the energy list, id the column index,
                    /// and Any replaces the range with the last 24 hours. Returns null on an empty
                    /// reply, an unexpected shape, no entries or any exception, so callers treat
                    /// null as "no data in this window".
                    /// </summary>
                    private List<TupleS<long, float>> ResolveRecords(ResDevice d, ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive a, bool EL, int id, long time1, long time2, bool Any)
                    {
                        try
                        {
                            string s = "";

                            // Probe mode, used by FindPeriod and FindFirst: the caller's
                            // time1/time2 are ignored and the window runs from 24 hours before now
                            // to now, both in UTC.
                            if (Any)
                            {
                                DateTime t = DateTime.Now;
                                t = t.ToUniversalTime();
                                time1 = QUADETORTime.ToUnixTime(t.AddSeconds(-1L * 24L * 3600L));
                                t = DateTime.Now;
                                time2 = QUADETORTime.ToUnixTime(t.ToUniversalTime());
                                if (!EL)
                                {
                                    // Request path is
                                    // "<url>/data/records/<archive>/<item>/<avg|max|min>" with
                                    // start and end times as query values; the kind comes from the
                                    // second element of the dataName entry.
                                    s = d.Get(string.Format(d.url + "/data/records/{0}/{1}/{2}?_data_stime={3}&_data_etime={4}", a.name, a.dataName[id].Item1, a.dataName[id].Item2, time1, time2), ResDevice.EGM.json);
                                }
                                else
                                {
                                    // Energy columns always request the "avg" series.
                                    s = d.Get(string.Format(d.url + "/data/records/{0}/{1}/{2}?_data_stime={3}&_data_etime={4}", a.name, a.dataNameE[id].Item1, "avg", time1, time2), ResDevice.EGM.json);
                                }
                            }
                            else
                            {
                                if (!EL)
                                {
                                    s = d.Get(string.Format(d.url + "/data/records/{0}/{1}/{2}?_data_stime={3}&_data_etime={4}", a.name, a.dataName[id].Item1, a.dataName[id].Item2, time1, time2), ResDevice.EGM.json);
                                }
                                else
                                {
                                    s = d.Get(string.Format(d.url + "/data/records/{0}/{1}/{2}?_data_stime={3}&_data_etime={4}", a.name, a.dataNameE[id].Item1, "avg", time1, time2), ResDevice.EGM.json);
                                }
                            }

                            // An empty reply means no records.
                            if (string.IsNullOrEmpty(s))
                            {
                                return null;
                            }

                            // The reply must contain exactly two colons; the records are taken
                            // from the text after the second one, and any other count yields null.
                            var u = s.Split(':');
                            if (u.Length != 3)
                            {
                                return null;
                            }
                            // Strips the closing "]]" plus newline and brace and the opening "
                            // [[", leaving entries separated by "],[". For example, a third part
                            // of ` [[100,1.5],[160,"x"]]` followed by a newline and "}" becomes
                            // `100,1.5],[160,"x"`, which is then cut at "],[".
                            s = u[2].Replace("]]\n}", "").Replace(" [[", "");

                            u = Zapamatuj.Split(s, "],[");
                            if (u.Length == 0)
                            {
                                return null;
                            }

                            var l = new List<TupleS<long, float>>();

                            for (int i = 0; i < u.Length; i++)
                            {
                                // Each entry is "timestamp,value"; the timestamp goes through
                                // Convert.ToInt64, so a malformed one throws and the whole call
                                // returns null through the catch.
                                var c = u[i].Split(',');

                                // An entry without a value keeps its timestamp with NaN, so the
                                // row still exists downstream.
                                if (c.Length == 1)
                                {
                                    l.Add(new TupleS<long, float>(Convert.ToInt64(c[0]), float.NaN));
                                }
                                else
                                {
                                    // A quoted value (any field containing a double quote) is
                                    // stored as NaN rather than parsed; in the example above, 160
                                    // gets NaN and 100 gets 1.5.
                                    if (c[1].Contains("\""))
                                    {
                                        l.Add(new TupleS<long, float>(Convert.ToInt64(c[0]), float.NaN));    //Null hodnota se neprovede
                                    }
                                    else
                                    {
                                        l.Add(new TupleS<long, float>(Convert.ToInt64(c[0]), Zapamatuj.ToFloat(c[1])));
                                    }
                                }
                            }

                            if (l.Count == 0)
                            {
                                return null;
                            }

                            return l;
                        }
                        catch
                        {
                        }

                        // Reached only when an exception was swallowed; callers cannot tell a
                        // failure from an empty window.
                        return null;
                    }

                    /// <summary>
                    /// Estimates the archive's sample period in milliseconds from the spacing of
                    /// the last day's records and stores it in a.period; it falls back to 60000
                    /// when there are too few records or anything fails. Download calls it before
                    /// FindFirst, which uses a.period to size its probe windows.
                    /// </summary>
                    private void FindPeriod(ResDevice d, ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive a)
                    {
                        try
                        {
                            // Probes the first main column, or the first energy column when the
                            // main list is empty, over the last 24 hours.
                            var r = ResolveRecords(d, a,
                                a.dataName.Count == 0,
                                0, 1L, 2L, true);

                            // At least three records are needed, giving at least two gaps to
                            // compare.
                            if (r != null && r.Count > 2)
                            {
                                TupleC<int> t = null;
                                Dictionary<int, TupleC<int>> p = new Dictionary<int, TupleC<int>>();

                                // Looks at no more than the first 99 gaps: with 5 records q is 4,
                                // and with 500 records q is 99.
                                int q = r.Count < 100 ? r.Count - 1 : 99;
                                for (int l = 0; l < q; l++)
                                {
                                    // The gap is taken in timestamp units, which are treated as
                                    // seconds, and counted in a histogram. For timestamps 0, 60,
                                    // 120, 180 and 200 the gaps are 60, 60, 60 and 20, so 60 is
                                    // counted three times and 20 once.
                                    int c = (int)(r[l + 1].Item1 - r[l].Item1);
                                    if (p.TryGetValue(c, out t))
                                    {
                                        t.Item++;
                                    }
                                    else
                                    {
                                        p.Add(c, new TupleC<int>(1));
                                    }
                                }

                                // Picks the most frequent gap; on a tie the strict ">" keeps
                                // whichever gap the dictionary enumerates first.
                                int b = 0;
                                int h = 0;
                                foreach (var i in p)
                                {
                                    if (i.Value.Item > h)
                                    {
                                        h = i.Value.Item;
                                        b = i.Key;
                                    }
                                }
                                if (h > 0)
                                {
                                    // Converts the gap from seconds to milliseconds, so a
                                    // 60-second spacing becomes 60000. A zero gap (duplicate
                                    // timestamps) gives period 0, and Download then divides by
                                    // zero; its catch turns that into a false result.
                                    a.period = b * 1000;
                                    return;
                                }
                            }
                            a.period = 60000;

                        }
                        catch
                        {
                            a.period = 60000;
                        }
                    }

                    /// <summary>
                    /// Searches backwards for the earliest point with data no earlier than time, so
                    /// that Download does not walk empty windows. It steps back 30 days at a time
                    /// for up to 36 steps, then refines by single days once a month-sized step
                    /// finds nothing. Returns time once data reaches back to or before it, a later
                    /// timestamp when the data starts later, and 0 when the probe fails, an
                    /// exception occurs or all 36 monthly probes found data. Download moves its
                    /// start only when the result is greater than its own, so 0 leaves the start
                    /// unchanged.
                    /// </summary>
                    private long FindFirst(ResDevice d, ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive a, long time)
                    {
                        try
                        {
                            // Starts from the earliest record of the last 24 hours; a null result
                            // here skips the search and the method returns 0.
                            var r = ResolveRecords(d, a,
                                a.dataName.Count == 0,
                                0, 1L, 2L, true);
                            if (r != null)
                            {
                                // If even the last day reaches back before time, the requested
                                // start already has data.
                                long k = r[0].Item1;
                                if (k < time)
                                {
                                    return time;
                                }

                                long f;
                                // Each step probes the point 30 days earlier, clamped so it never
                                // goes before time.
                                for (int n = 0; n < 36; n++)
                                {
                                    k = k - 30 * 24 * 3600;
                                    if (k < time)
                                    {
                                        f = time;
                                    }
                                    else
                                    {
                                        f = k;
                                    }

                                    // The probe window runs from one period before f to three
                                    // periods after it, using a.period from FindPeriod in seconds;
                                    // with period 60000 the window is f-60 to f+180.
                                    r = ResolveRecords(d, a,
                                        a.dataName.Count == 0,
                                        0, (f - a.period / 1000), (f + a.period / 1000 * 3), false);

                                    // The month step found nothing, so k returns to the last point
                                    // known to have data and the search continues one day at a
                                    // time over that month.
                                    if (r == null)
                                    {
                                        k += 30 * 24 * 3600;
                                        for (int x = 0; x < 30; x++)
                                        {
                                            k = k - 1L * 24L * 3600L;
                                            if (k < time)
                                            {
                                                f = time;
                                            }
                                            else
                                            {
                                                f = k;
                                            }

                                            r = ResolveRecords(d, a,
                                                a.dataName.Count == 0,
                                                0, (f - a.period / 1000), (f + a.period / 1000 * 3), false);

                                            // An empty day window means the data starts after it,
                                            // so the method returns the day after the probe, not
                                            // earlier than time.
                                            if (r == null)
                                            {
                                                k += 1L * 24L * 3600L;
                                                return k <= time ? time : k;
                                            }

                                            // The earliest record in the window becomes the next
                                            // starting point, which may land slightly before f
                                            // because the window opens one period early.
                                            k = r[0].Item1;
                                            if (k <= time)
                                            {
                                                return time;
                                            }
                                        }

                                        // Thirty days were checked without an empty probe; the
                                        // last found point (clamped to time) is returned.
                                        return k <= time ? time : k;
                                    }
                                    // Data exists a month back; the search continues from its
                                    // earliest record unless that is already at or before time.
                                    k = r[0].Item1;
                                    if (k <= time)
                                    {
                                        return time;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        return 0;
                    }

                    /// <summary>
                    /// Downloads every column of an archive into a.data and a.dataE for the range
                    /// chosen by the manager's mode. Returns true when finished or when a stop/skip
                    /// flag is seen; returns false after logging any exception.
                    /// </summary>
                    public bool Download(ServiceBll.UniversalArchiveDownloader.StoreClass.SREST.Archive a)
                    {
                        try
                        {
                            // Default range is the last 24 hours in UTC; the modes below may
                            // replace it.
                            ResDevice d = downloadManager.identREST;
                            DateTime t = DateTime.Now;
                            t = t.ToUniversalTime();
                            long t1 = QUADETORTime.ToUnixTime(t.AddSeconds(-1L * 24L * 3600L));
                            long t2 = QUADETORTime.ToUnixTime(t.ToUniversalTime());

                            if (downloadManager.TypStahovani == EZpusobStahovani.FromToTime)
                            {
                                t1 = QUADETORTime.ToUnixTime(downloadManager.time1.ToUniversalTime());
                                t2 = QUADETORTime.ToUnixTime(downloadManager.time2.ToUniversalTime());
                            }

                            // All mode starts at time 0, and FindFirst later moves the start up to
                            // where data begins.
                            if (downloadManager.TypStahovani == EZpusobStahovani.All)
                            {
                                t1 = 0;
                                t = DateTime.Now;
                                t2 = QUADETORTime.ToUnixTime(t.ToUniversalTime());
                            }

                            if (downloadManager.TypStahovani == EZpusobStahovani.OnlyLast)
                            {
                                // SaveMeasName must run first here, since it sets mName, which
                                // GetLastTimeInDB uses to find where the stored main archive ends.
                                this.SaveMeasName(a.MeasName);
                                t1 = QUADETORTime.ToUnixTime(ModelFunc.GetLastTimeInDB((byte)EArchiveType.UserArchive, mName));
                                t = DateTime.Now;
                                t2 = QUADETORTime.ToUnixTime(t.ToUniversalTime());
                            }

                            // FindPeriod sets a.period before FindFirst and the window size below
                            // read it.
                            FindPeriod(d, a);
                            // Window length is the period truncated to whole seconds and
                            // multiplied by 1000, then added to times that are in seconds, so each
                            // window spans about a thousand samples. With period 60000, p is
                            // 60000.
                            long p = (a.period / 1000) * 1000;

                            long n = FindFirst(d, a, t1);
                            if (n > t1)
                            {
                                t1 = n;
                            }
                            // The end is clamped to at most one day after the current UTC time.
                            if (t2 > QUADETORTime.ToUnixTime((DateTime.Now.ToUniversalTime()).AddSeconds(86400.0))) t2 = QUADETORTime.ToUnixTime((DateTime.Now.ToUniversalTime()).AddSeconds(86400.0));
                            // An inverted range collapses to a single point, giving one window.
                            if (t2 < t1)
                            {
                                t2 = t1;
                            }

                            List<TupleS<long, float>> r = null;
                            // Width of every row array in a.data; slot c holds the value of
                            // dataName[c].
                            int b = a.dataName.Count;

                            for (int c = 0; c < b; c++)
                            {
                                downloadManager.downloadItem.ArchiveCnt = 0;
                                // Windows per column: for a 86400 range and p 60000 this is
                                // 86400/60000 + 1 = 2. At most 100 windows are requested, so data
                                // beyond t1 + 100 * p is not fetched.
                                int count = (int)((t2 - t1)/p + 1);
                                if (count > 100)
                                {
                                    count = 100;
                                }

                                for (int ind = 0; ind < count; ind++)
                                {
                                    // Stop flags are checked before each request, and an
                                    // interrupted download still returns true.
                                    if (downloadManager.Stop || downloadManager.SkipDownload || downloadManager.downloadItem.Stop)
                                    {
                                        return true;
                                    }
                                    // Consecutive windows share their endpoints; a record at a
                                    // shared end lands in the same row key, so only its cell is
                                    // written again.
                                    long t3 = t1 + (ind) * p;
                                    long t4 = t1 + (ind + 1) * p;
                                    if (t4 > t2)
                                    {
                                        t4 = t2;
                                    }

                                    r = ResolveRecords(d, a, false,
                                    c, t3, t4, false);

                                    if (r != null)
                                    {
                                        foreach (var i in r)
                                        {
                                            // Rows are merged by timestamp across columns. A new
                                            // row starts as zeros, so a timestamp that an earlier
                                            // column never returned keeps 0 in those slots, not
                                            // NaN.
                                            if (a.data.TryGetValue(i.Item1, out float[] h))
                                            {
                                                h[c] = i.Item2;
                                            }
                                            else
                                            {
                                                h = new float[b];
                                                h[c] = i.Item2;
                                                a.data.Add(i.Item1, h);
                                            }
                                        }
                                        // ArchiveCnt counts records for the current column only,
                                        // since it is reset at the start of each column.
                                        downloadManager.downloadItem.ArchiveCnt += r.Count;

                                        // Progress text shows archive number over archive count,
                                        // column number over total main and energy columns, and
                                        // records so far for this column.
                                        downloadManager.downloadItem.sProgress = "A:" + (downloadManager.downloadItem.ArchiveNumber + 1).ToString()
                                            + "/" + this.list.Count.ToString()
                                            + " Q:" + (c + 1).ToString()
                                            + "/" + (a.dataName.Count + a.dataNameE.Count).ToString()
                                            + " R:" + downloadManager.downloadItem.ArchiveCnt.ToString();

                                        // Percent done across all archives; for example, archive
                                        // index 1 of 4 at column 2 of 8 gives (1/4 + (2/8)/4) *
                                        // 100 = 31.25.
                                        downloadManager.downloadItem.vProgress = (downloadManager.downloadItem.ArchiveNumber / (float)this.list.Count
                                            + ((float)c / (float)(a.dataName.Count + a.dataNameE.Count)) / (float)this.list.Count)
                                            * 100;
                                        if (downloadManager.bw != null)
                                        {
                                            downloadManager.bw.ReportProgress(0, downloadManager);
                                        }
                                    }
                                }
                            }

                            // In OnlyLast mode the energy columns resume from the end of the
                            // stored energy archive, which can differ from the main archive's end,
                            // so the start and FindFirst are computed again. In other modes they
                            // reuse the main range.
                            if (a.dataNameE.Count > 0 && downloadManager.TypStahovani == EZpusobStahovani.OnlyLast)
                            {
                                t1 = QUADETORTime.ToUnixTime(ModelFunc.GetLastTimeInDB((byte)EArchiveType.UserEnergyArchive, mName));
                                t = DateTime.Now;
                                t2 = QUADETORTime.ToUnixTime(t.ToUniversalTime());

                                n = FindFirst(d, a, t1);
                                if (n > t1)
                                {
                                    t1 = n;
                                }

                                if (t2 < t1)
                                {
                                    t2 = t1;
                                }
                            }

                            #region ENERGY

                            // Energy rows in a.dataE are sized by the energy column count, and
                            // slot c holds dataNameE[c].
                            int s = a.dataNameE.Count;

                            for (int c = 0; c < s; c++)
                            {
                                downloadManager.downloadItem.ArchiveCnt = 0;
                                int count = (int)((t2 - t1) / p + 1);
                                if (count > 100)
                                {
                                    count = 100;
                                }

                                for (int ind = 0; ind < count; ind++)
                                {
                                    if (downloadManager.Stop || downloadManager.SkipDownload || downloadManager.downloadItem.Stop)
                                    {
                                        return true;
                                    }
                                    long t3 = t1 + (ind) * p;
                                    long t4 = t1 + (ind + 1) * p;
                                    if (t4 > t2)
                                    {
                                        t4 = t2;
                                    }

                                    r = ResolveRecords(d, a, true,
                                    c, t3, t4, false);

                                    if (r != null)
                                    {
                                        foreach (var i in r)
                                        {
                                            if (a.dataE.TryGetValue(i.Item1, out float[] h))
                                            {
                                                h[c] = i.Item2;
                                            }
                                            else
                                            {
                                                h = new float[s];
                                                h[c] = i.Item2;
                                                a.dataE.Add(i.Item1, h);
                                            }
                                        }
                                        downloadManager.downloadItem.ArchiveCnt += r.Count;

                                        // Column numbering continues after the main columns so the
                                        // progress counter runs across both lists.
                                        downloadManager.downloadItem.sProgress = "A:" + (downloadManager.downloadItem.ArchiveNumber + 1).ToString()
                                            + "/" + this.list.Count.ToString()
                                            + " Q:" + (a.dataName.Count + c + 1).ToString()
                                            + "/" + (a.dataName.Count + a.dataNameE.Count).ToString()
                                            + " R:" + downloadManager.downloadItem.ArchiveCnt.ToString();

                                        downloadManager.downloadItem.vProgress = (downloadManager.downloadItem.ArchiveNumber / (float)this.list.Count
                                            + ((float)(a.dataName.Count + c) / (float)(a.dataName.Count + a.dataNameE.Count)) / (float)this.list.Count)
                                            * 100;
                                        if (downloadManager.bw != null)
                                        {
                                            downloadManager.bw.ReportProgress(0, downloadManager);
                                        }
                                    }
                                }
                            }
                            #endregion

                            return true;

                        }
                        catch (Exception e)
                        {
                            // Any exception, including from the mode setup or the helpers, is
                            // logged and reported as false.
                            ServiceBll.log.Error(e);
                        }

                        return false;
                    }

                    /// <summary>
                    /// Sets up mName, the measurement record for this download, with a fresh device
                    /// identity copied from the manager's device. It optionally renames the
                    /// manager's RecPath first and, for database targets, registers the record and
                    /// device URL. Returns false when mName ends up null.
                    /// </summary>
                    public bool SaveMeasName(string NewMeasName)
                    {
                        if (!string.IsNullOrEmpty(NewMeasName))
                        {
                            // RecPath must be an SmpMeasNameDB; any other type makes the as-cast
                            // null and Clone throws. A new name replaces RecPath with a clone that
                            // carries that name and an empty Alias.
                            var m1 = (downloadManager.RecPath as ENVIS.Model.SmpMeasNameDB).Clone(downloadManager.session, true);
                            m1.measName = NewMeasName;
                            m1.Alias = "";

                            downloadManager.RecPath = m1;
                        }

                        // A new identity record is built in the session from the device's
                        // identification fields instead of reusing the one attached to RecPath.
                        identDB = new ENVIS.Model.SmpIdentifyDB(downloadManager.session);
                        identDB.Identifycation = downloadManager.devM.ident.Identifycation;
                        identDB.DeviceNo = downloadManager.devM.ident.DeviceNo;
                        identDB.DeviceAddr = downloadManager.devM.ident.DeviceAddr;
                        identDB.BootloaderVersion = downloadManager.devM.ident.BootloaderVersion;
                        identDB.HardwareVersion = downloadManager.devM.ident.HardwareVersion;
                        identDB.SoftwareModules = downloadManager.devM.ident.SoftwareModules;
                        identDB.SoftwareVersion = downloadManager.devM.ident.SoftwareVersion;
                        identDB.Archives = 65ul;

                        // mName is cloned from RecPath after any rename, so the renamed
                        // measurement is the one stored.
                        mName = (downloadManager.RecPath as ENVIS.Model.SmpMeasNameDB).Clone(downloadManager.session, true);
                        // The new identity keeps the objekt reference of the identity it replaces.
                        identDB.objekt = mName.identifyDB.objekt;
                        mName.identifyDB = identDB;

                        if (downloadManager.DestStahovani == EDestinationStahovani.ToDb)
                        {
                            // For database targets the record and its parents are added, and the
                            // returned instance replaces mName; the device URL is then tied to
                            // that record's identity.
                            mName = (downloadManager.devM.envisBusiness as ENVIS.Business.EnvisBusiness).AddRecordAndParents(mName);
                            (downloadManager.devM.envisBusiness as ENVIS.Business.EnvisBusiness).addDeviceUrl(downloadManager.devM.deviceUrl.UrlString, mName.identifyDB);
                        }

                        if (mName == null)
                        {
                            return false;
                        }

                        return true;
                    }

                    /// <summary>
                    /// Prepares storage for one archive type. mName is saved through dataStore, the
                    /// archive definition built from utd is saved and its type checked, and an
                    /// appender is created for the saved pair with the given type and period. Needs
                    /// SaveMeasName to have set mName first.
                    /// </summary>
                    public void PrepareSave(ENVIS.Model.UniTypeDescription utd, EArchiveType at, int period)
                    {
                        // The saved record replaces mName, so the appender refers to the stored
                        // instance.
                        mName = dataStore.SaveRecord(mName);

                        archiveDefinition = dataStore.SaveArchiveDef(new ENVIS.Model.UniArchiveDefinition(utd, downloadManager.session));
                        archiveDefinition.tbd.CheckProps();

                        appender = new ENVIS.Model.UniAppender(mName, archiveDefinition, (byte)at, (uint)period, dataStore, downloadManager.session, 0, false);
                    }

                    /// <summary>
                    /// State for one archive shared by ResolveArchive, FindPeriod, FindFirst and
                    /// Download. Main and energy columns are kept apart, each with its description,
                    /// resolved properties, request names and value rows, all indexed in the same
                    /// order.
                    /// </summary>
                    public class Archive
                    {
                        /// <summary>
                        /// Period in milliseconds; FindPeriod overwrites this default before it is
                        /// used for downloading.
                        /// </summary>
                        public int period = 3600000;
                        public string name = "";
                        public string MeasName = "DEFAULT";
                        public ENVIS.Model.UniTypeDescription TypeDescription = new ENVIS.Model.UniTypeDescription();
                        public ENVIS.Model.UniTypeDescription ExtraTypeDescription = new ENVIS.Model.UniTypeDescription();

                        /// <summary>
                        /// Properties resolved on the built types, one per column and in the same
                        /// order as the matching description's Props.
                        /// </summary>
                        public List<PropertyDescEx> Lprop = new List<PropertyDescEx>();
                        public List<PropertyDescEx> LpropE = new List<PropertyDescEx>();
                        /// <summary>
                        /// Per-column request names as (item name, "avg"/"max"/"min"); the index
                        /// matches the slot in each data row.
                        /// </summary>
                        public List<TupleC<string, string>> dataName = new List<TupleC<string, string>>();
                        public List<TupleC<string, string>> dataNameE = new List<TupleC<string, string>>();
                        /// <summary>
                        /// Rows keyed by record timestamp; each array has one slot per column of
                        /// the matching name list.
                        /// </summary>
                        public Dictionary<long, float[]> data = new Dictionary<long, float[]>();
                        public Dictionary<long, float[]> dataE = new Dictionary<long, float[]>();

                    }
                }
            }
        }
    }
}
