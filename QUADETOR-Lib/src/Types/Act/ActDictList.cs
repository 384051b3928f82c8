/*
 * Selects which measurements to download by matching user-chosen ActDictItem entries against the
 * data descriptors in a UniversalConfigs, producing a name-keyed dictionary of InfoDataDownload
 * objects. Both static builders first index the items by NameD. They then walk each InfoConfig,
 * derive a category from its name, and add a descriptor only when the matching item has Download
 * set. Harmonic items carry a bool mask, pH, which the builders trim to MaxHarm and turn into a
 * zero-based index list. The builders change their inputs: masks are trimmed in place, and the
 * averaging variant also copies max and min values into the average configuration.
 */
using QUADETOR.Structures;
using System.Collections.Generic;

namespace QUADETOR.Types.Act
{
    public class ActDictList
    {
        /// <summary>
        /// One selectable measurement: Download is the selection flag, NameD is the key the
        /// builders look up, and pH is a per-index mask used by harmonic entries.
        /// </summary>
        public class ActDictItem
        {
            public bool Download;
            public string Name;
            public string NameD;
            public string Unit;
            public UniversalConfigs.InfoDataDownload.EActType Category;
            /// <summary>
            /// Mask of selected indices; the text form in pHs covers positions 0 to 143, while the
            /// builders skip index 0 and map index i to position i - 1.
            /// </summary>
            public bool[] pH;

            public ActDictItem()
            {
            }

            /// <summary>
            /// Creates an unselected item with its display name and lookup key.
            /// </summary>
            public ActDictItem(string n, string nd)
            {
                Name = n;
                NameD = nd;
                Download = false;
            }

            /// <summary>
            /// Text form of pH as comma-separated indices and inclusive ranges of consecutive set
            /// entries, e.g. entries 3, 4, 5 and 10 set give "3-5,10".
            /// </summary>
            private string pHs
            {
                get {
                    // Null or empty masks give an empty string; a non-empty mask is read up to
                    // index 143, so it needs at least 144 entries.
                    if (pH == null || pH.Length == 0) return "";
                    string s = "";
                    int sh, eh;
                    sh = eh = 0;
                    for (int i = 0; i < 24 * 6; i++)
                    {
                        if (pH[i])
                        {
                            // Scans forward through the run of set entries, so eh ends on the last
                            // true index before the first false entry or the end at 143.
                            sh = eh = i;
                            for (int ei = sh; ei < 144; ei++)
                                if (!pH[ei])
                                    break;
                                else
                                    eh = ei;
                            // A run of one entry is written alone and a longer run as start-end,
                            // each followed by a comma.
                            if (sh == eh) s += sh.ToString() + ",";
                            else s += $"{sh}-{eh},";

                            // Jumps past the run, so the loop's increment resumes at eh + 1 and
                            // the run is not written again.
                            i = eh;
                        }
                    }
                    // Drops the trailing comma left after the last token.
                    if (!string.IsNullOrEmpty(s) && s.Length > 0)
                        s = s.Remove(s.Length - 1, 1);

                    return s;
                }
                // Parses the same text form back into pH: the mask is cleared first, then each
                // comma-separated token sets one index or an inclusive range.
                set {
                    int maxp = 24 * 6;
                    // Does nothing, not even clearing, when the mask is missing or shorter than
                    // 144 entries.
                    if (pH == null || pH.Length < 24 * 6)
                        return;
                    for (int i = 0; i < pH.Length; i++)
                        pH[i] = false;
                    var ms = value.Split(',');
                    // Each token is parsed inside its own try, so a token that is not a number or
                    // overflows a 16-bit integer is skipped without affecting the others.
                    for (int i = 0; i < ms.Length; i++)
                        try
                        {
                            // A range token such as "3-5" sets indices 3, 4 and 5; a token with
                            // more than one dash splits into more than two parts and is ignored.
                            if (ms[i].Contains("-"))
                            {
                                var s = ms[i].Split('-');
                                if (s.Length == 2)
                                {
                                    int ss, es;
                                    ss = System.Convert.ToInt16(s[0]);
                                    es = System.Convert.ToInt16(s[1]);
                                    // Both ends are clamped to 143, so "140-200" sets 140 through
                                    // 143; a start above the end sets nothing.
                                    if (ss >= 143)
                                        ss = 143;
                                    if (es >= 143)
                                        es = 143;
                                    for (int x = ss; x < es + 1; x++)
                                        if (x <= maxp)
                                        {
                                            if (x % 2 != 0)
                                                pH[x] = true;
                                            if (x % 2 == 0)
                                                pH[x] = true;
                                        }
                                }
                            }
                            else
                            {
                                // A single index of 144 or more is skipped.
                                int x = System.Convert.ToInt16(ms[i]);
                                if (x >= 144)
                                    continue;
                                if (x > maxp)
                                    continue;
                                pH[x] = true;
                            }
                        }
                        catch { }
                }
            }
            /// <summary>
            /// Joins Name and the mask text with no separator, e.g. Name "U" with indices 1 to 3
            /// set gives "U1-3".
            /// </summary>
            public override string ToString()
            {
                return Name + pHs;
            }
        }
        /// <summary>
        /// Items offered for selection; the builders index them with Dictionary.Add, which throws
        /// on a duplicate or null NameD.
        /// </summary>
        public List<ActDictItem> list = new List<ActDictItem>();

        public int Cnfgchange;
        /// <summary>
        /// Highest mask index the builders keep; set entries above it are cleared in the item's own
        /// pH array before the index list is built.
        /// </summary>
        public int MaxHarm;

        /// <summary>
        /// Rebuilds dict from scratch for configuration UNI. A null or empty item list sets dict to
        /// null rather than to an empty dictionary, so callers must handle both. Each descriptor is
        /// keyed by its data name, and dict.Add throws if two selected descriptors share a name.
        /// </summary>
        public static void UpdateuniActDict(UniversalConfigs UNI, ref Dictionary<string, UniversalConfigs.InfoDataDownload> dict, ActDictList ActDictList)
        {
            if (ActDictList == null || ActDictList.list.Count == 0)
            {
                dict = null;
                return;
            }
            ActDictItem item;
            var tmpd = new Dictionary<string, ActDictItem>();
            for (int i = 0; i < ActDictList.list.Count; i++)
                tmpd.Add(ActDictList.list[i].NameD, ActDictList.list[i]);
            dict = new Dictionary<string, UniversalConfigs.InfoDataDownload>();
            for (int iii = 0; iii < UNI.lInfoConfig.Count; iii++)
            {
                UniversalConfigs.InfoConfig ic = UNI.lInfoConfig[iii];
                UniversalConfigs.InfoDataDownload.EActType tp = UniversalConfigs.InfoDataDownload.EActType.None;

                // The configuration name alone decides the category; any other name leaves None,
                // and its data is skipped by the main loop below.
                if (ic.name == "Act") tp = UniversalConfigs.InfoDataDownload.EActType.Act;
                if (ic.name == "Harm") tp = UniversalConfigs.InfoDataDownload.EActType.Harm;
                if (ic.name == "MM") tp = UniversalConfigs.InfoDataDownload.EActType.MM;
                if (ic.name == "Device") tp = UniversalConfigs.InfoDataDownload.EActType.Device;

                // "El" is not a category of its own: only its first "EFF" entry is considered, and
                // it is added as an Act descriptor with Download set when the "EMIE" item is
                // selected.
                if (ic.name == "El")
                {
                    foreach (UniversalConfigs.InfoData id in ic.lDataInfo)
                    {
                        if (id.name == "EFF")
                        {
                            if (tmpd.TryGetValue("EMIE", out item) && item.Download)
                                dict.Add(id.name, new UniversalConfigs.InfoDataDownload(id, UniversalConfigs.InfoDataDownload.EActType.Act) { Download = true });
                            // Stops at the first "EFF" entry whether or not it was added.
                            break;
                        }
                    }
                }

                if (tp != UniversalConfigs.InfoDataDownload.EActType.None)
                    for (int iiii = 0; iiii < ic.lDataInfo.Count; iiii++)
                    {
                        // Every MM data entry is governed by the single item keyed "MM", so
                        // selecting that item adds the whole configuration.
                        if (ic.name == "MM")
                        {
                            if (tmpd.TryGetValue("MM", out item) && item.Download)
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                        }
                        else if (ic.name == "Act" && ic.lDataInfo[iiii].name == "FF")
                        {
                            // The Act entry "FF" is governed by the item keyed "EMI" rather than
                            // by its own name.
                            if (tmpd.TryGetValue("EMI", out item) && item.Download)
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                        }
                        else if (ic.name == "Harm")
                        {
                            // Harmonic data needs a selected item under the same name with a
                            // non-empty mask.
                            if (tmpd.TryGetValue(ic.lDataInfo[iiii].name, out item) && item.Download
                                && item.pH != null && item.pH.Length > 0)
                            {
                                int cnt = 0;
                                // Trims the mask in place, so the caller's item loses any
                                // selection above MaxHarm; with MaxHarm 0, every entry from index
                                // 1 on is cleared.
                                for (int i = 1; i < item.pH.Length; i++)
                                    if (i > ActDictList.MaxHarm)
                                        item.pH[i] = false;
                                // Counting first lets the index array be sized exactly.
                                for (int i = 1; i < item.pH.Length; i++)
                                {
                                    if (item.pH[i])
                                        cnt++;
                                }
                                // A mask with nothing left set adds no descriptor.
                                if (cnt > 0)
                                {
                                    var ind = new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp);
                                    ind.ind = new int[cnt];
                                    cnt = 0;
                                    for (int i = 1; i < item.pH.Length; i++)
                                    {
                                        if (item.pH[i])
                                        {
                                            // Stores mask index i as i - 1, e.g. entries 1 and 3
                                            // set with MaxHarm 5 give ind = {0, 2}; entry 0 is
                                            // never read.
                                            ind.ind[cnt] = i - 1;
                                            cnt++;
                                        }
                                    }
                                    dict.Add(ic.lDataInfo[iiii].name, ind);
                                }
                            }
                        }
                        else
                        {
                            // Remaining categories are matched by data name.
                            if (tmpd.TryGetValue(ic.lDataInfo[iiii].name, out item) && item.Download)
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                        }
                    }
            }
        }

        /// <summary>
        /// Builds the same kind of dictionary from the average configuration UNIavg, using the same
        /// selection rules as UpdateuniActDict but without the "El" handling. UNImax and UNImin are
        /// read at the same configuration and data positions as UNIavg, so all three must share one
        /// layout. Otherwise the lookups throw or pair the wrong values.
        /// </summary>
        public static void UpdateuniAvgDict(UniversalConfigs UNIavg, UniversalConfigs UNImax, UniversalConfigs UNImin, ref Dictionary<string, UniversalConfigs.InfoDataDownload> dict, ActDictList ActDictList, bool Avg, bool Max, bool Min)
        {
            if (ActDictList == null || ActDictList.list.Count == 0)
            {
                dict = null;
                return;
            }
            ActDictItem item;
            var tmpd = new Dictionary<string, ActDictItem>();
            for (int i = 0; i < ActDictList.list.Count; i++)
                tmpd.Add(ActDictList.list[i].NameD, ActDictList.list[i]);
            dict = new Dictionary<string, UniversalConfigs.InfoDataDownload>();
            for (int iii = 0; iii < UNIavg.lInfoConfig.Count; iii++)
            {
                UniversalConfigs.InfoConfig ic = UNIavg.lInfoConfig[iii];
                // The maximum and minimum configurations are taken at the same position as the
                // average one.
                UniversalConfigs.InfoConfig icmax = UNImax.lInfoConfig[iii];
                UniversalConfigs.InfoConfig icmin = UNImin.lInfoConfig[iii];
                UniversalConfigs.InfoDataDownload.EActType tp = UniversalConfigs.InfoDataDownload.EActType.None;

                if (ic.name == "Act") tp = UniversalConfigs.InfoDataDownload.EActType.Act;
                if (ic.name == "Harm") tp = UniversalConfigs.InfoDataDownload.EActType.Harm;
                if (ic.name == "MM") tp = UniversalConfigs.InfoDataDownload.EActType.MM;
                if (ic.name == "Device") tp = UniversalConfigs.InfoDataDownload.EActType.Device;

                if (tp != UniversalConfigs.InfoDataDownload.EActType.None)
                    for (int iiii = 0; iiii < ic.lDataInfo.Count; iiii++)
                    {
                        if (ic.name == "MM")
                        {
                            if (tmpd.TryGetValue("MM", out item) && item.Download)
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                        }
                        else if (ic.name == "Act" && ic.lDataInfo[iiii].name == "FF")
                        {
                            if (tmpd.TryGetValue("EMI", out item) && item.Download)
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                        }
                        else if (ic.name == "Harm")
                        {
                            if (tmpd.TryGetValue(ic.lDataInfo[iiii].name, out item) && item.Download
                                && item.pH != null && item.pH.Length > 0)
                            {
                                int cnt = 0;
                                // As in UpdateuniActDict, the mask is trimmed in place to MaxHarm,
                                // and each set index i becomes i - 1 in ind.
                                for (int i = 1; i < item.pH.Length; i++)
                                    if (i > ActDictList.MaxHarm)
                                        item.pH[i] = false;
                                for (int i = 1; i < item.pH.Length; i++)
                                {
                                    if (item.pH[i])
                                        cnt++;
                                }
                                if (cnt > 0)
                                {
                                    var ind = new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp);
                                    ind.ind = new int[cnt];
                                    cnt = 0;
                                    for (int i = 1; i < item.pH.Length; i++)
                                    {
                                        if (item.pH[i])
                                        {
                                            ind.ind[cnt] = i - 1;
                                            cnt++;
                                        }
                                    }
                                    dict.Add(ic.lDataInfo[iiii].name, ind);
                                }
                            }
                        }
                        else
                        {
                            if (tmpd.TryGetValue(ic.lDataInfo[iiii].name, out item) && item.Download)
                            {
                                // For plain entries the average descriptor is changed in place:
                                // its max and min take the val of the entries at the same position
                                // in the maximum and minimum configurations before it is wrapped
                                // for download. Harmonic and MM entries get no such copy.
                                ic.lDataInfo[iiii].max = icmax.lDataInfo[iiii].val;
                                ic.lDataInfo[iiii].min = icmin.lDataInfo[iiii].val;
                                dict.Add(ic.lDataInfo[iiii].name, new UniversalConfigs.InfoDataDownload(ic.lDataInfo[iiii], tp));
                            }
                        }
                    }
            }
        }
    }
}
