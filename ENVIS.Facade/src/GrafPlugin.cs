/*
 * Builds trend graph controls from the selected archive properties. Do turns every property into a
 * CurveData in one GrafInfo and builds a main GrafN from it. It then groups that graph's curves
 * under keys from GetKeyG, which start with the unit and may add quantity-group details. The group
 * the dictionary enumerator yields first stays in the main graph. Each later group goes to
 * SplitGraf, which builds a new GrafN, hands over the points already loaded and removes those
 * curves from the main graph. Finally the main graph drops Y axes no remaining curve uses and is
 * rescaled.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars;
using System.Windows.Forms;
using QUADETOR.Types;
using ZedGraph;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR;
using QUADETOR.Structures.SMP;
using System.Drawing.Drawing2D;
using ENVIS.DAL;
using System.Xml.Serialization;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.Xpo;

namespace ENVIS.Facade
{
    [PluginDesc("Trends", "Create trend graphs")]
    [PluginDesc("cs", "Trendy", "Vytvaří trend grafy")]
    public class GrafPlugin : IValueListFunction
    {
        #region IValueListFunction Members

        public List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps,
            IDataSource ds, DockManager DM,IOperationManager opManager, IDisposable session, bool showMesages)
        {
            // For ranges longer than 60 seconds the end is moved 290 ms later on the passed range
            // object itself. A null range skips this and is passed to GrafInfo as is.
            if (range!=null && (range.DateMax - range.DateMin).TotalSeconds>60)
                range.DateMax = range.DateMax.AddMilliseconds(290);

            GrafInfo GI = new GrafInfo(range,record.Session);

            ArchDescriptionDB arch;
            CurveData cd;
            PropDescMulty pm;
            foreach (ArchProps ap in ArchProps)
            {
                arch = ap.arch;
                foreach (PropertyDescEx pe in ap.Props)
                {
                    // Properties that are not already PropDescMulty are wrapped, so every
                    // CurveData is built from the same type.
                    if (pe is PropDescMulty)
                        pm = pe as PropDescMulty;
                    else
                        pm = new PropDescMulty(pe);

                    cd = new CurveData(pm.QuantityAtribute.unit, pm, (pe.GetUserName(false,false)), (int)arch.ArchNum, 0,
                           record, record.Session);

                    GI.AddCurve(cd);
                }
            }

            MainInterop miop = new MainInterop();
            List<Control> list = new List<Control>();
            // Curves are grouped from grafN.grInfo after construction, not from GI, so the
            // grouping sees the graph's own curve list.
            GrafN grafN = new GrafN(GI, null, miop, ds, true, false, false, false, null, null, session, false, true, null);
            grafN.MaxGraf(new Margin() { All = 0, Top = 0, Left = 28 },true,false, true, true);
            list.Add(grafN);

            Dictionary<string, List<CurveData>> dict = new Dictionary<string, List<CurveData>>();
            List<CurveData> lcd;
            GrafInfo gi = grafN.grInfo;
            string key;

            // This start value is overwritten by GetKeyG for each curve.
            int limit = 25;
            foreach (CurveData cda in gi.curves)
            {
                key = GetKeyG(cda, out limit);

                // A group holds at most limit curves, and later ones go to a second key ending in
                // "\r2". That overflow group has no cap: with limit 18 and 40 matching curves, the
                // split is 18 and 22.
                if (!dict.TryGetValue(key, out lcd))
                {
                    lcd = new List<CurveData>();
                    dict.Add(key, lcd);
                }
                else if (lcd.Count >= limit)
                {
                    key = key + "\r2";
                    if (!dict.TryGetValue(key, out lcd))
                    {
                        lcd = new List<CurveData>();
                        dict.Add(key, lcd);
                    }
                }

                lcd.Add(cda);
            }

            GrafN grafNN;
            // The first MoveNext skips the first group, which stays in grafN. With an empty
            // dictionary both calls return false and no graph is split off.
            var en = dict.GetEnumerator();
            en.MoveNext();
            while (en.MoveNext())
            {
                grafNN = SplitGraf(en.Current.Value, grafN, miop, session);
                list.Add(grafNN);
            }

            //Remove unused YAxises
            int YAxisesCount = grafN.ZedGraf.GraphPane.YAxisList.Count;
            // Axes are marked by the YAxisIndex of the curves still in the main pane after
            // splitting. Removal runs from the highest index down, so each removal leaves lower
            // indices in place.
            bool[] used = new bool[YAxisesCount];
            foreach (CurveItem it in grafN.ZedGraf.GraphPane.CurveList)
                used[it.YAxisIndex] = true;

            for (int i = YAxisesCount - 1; i >= 0; i--)
                if (!used[i])
                    grafN.ZedGraf.GraphPane.YAxisList.RemoveAt(i);

            grafN.AutoScaleAll(true);
            grafN.ZedGraf.GraphPane.YAxis.MajorGrid.IsVisible = true;

            return list;
        }

        GrafN SplitGraf(List<CurveData> data, GrafN g,MainInterop miop,IDisposable session)
        {
            GrafInfo GI = g.grInfo;

            // The new GrafInfo takes no range but copies the time window, selection and graph
            // type, so split graphs show the same span.
            GrafInfo GI1 = new GrafInfo(null,GI.Session)
            { minTime = GI.minTime, maxTime = GI.maxTime, selMinTime=GI.selMinTime, selMaxTime = GI.selMaxTime, GraphType = GI.GraphType };

            foreach (CurveData it in data)
            {
                it.colorDB = 0;
                GI1.AddCurve(it);
                // Each moved curve is taken out of the source GrafInfo, so it is listed in only
                // one graph.
                GI.curves.Remove(it);
            }

            var g1 = new GrafN(GI1, null, miop, g.DS, false, false, false, false, null, null,session,false,true,null,int.MaxValue,
                GraphStackyType.No,0) 
                { StackType = GraphStackyType.No};
            g1.MaxGraf(new Margin() { All = 0, Top = 0, Left = 28 }, true, false, true, true);

            ZedGraph.GraphPane gp = g.ZedGraf.GraphPane;
            ZedGraph.GraphPane gp1 = g1.ZedGraf.GraphPane;
            // Curve items are matched by reference between the CurveData and the Tag of the item
            // in each pane. Points are handed over, not reloaded.
            foreach (CurveData it in data)
            {
                foreach (CurveItem it1 in gp.CurveList)
                {
                    if (it1.Tag == it)
                    {
                        foreach (CurveItem it2 in gp1.CurveList)
                        {
                            if (it2.Tag == it)
                            {
                                it2.Points = it1.Points;
                                // The item is removed from gp.CurveList while that list is being
                                // enumerated. The break right after it ends both loops over that
                                // list before the enumerator can be used again.
                                gp.CurveList.Remove(it1);
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            g1.AutoScaleAll(true);
            return g1;
        }

        string GetKeyG(CurveData cd,out int limit)
        {
            // The key starts with the unit. Without a prop the key is just the unit and the limit
            // stays 25.
            limit = 25;
            string s = cd.jednotka;
            if (cd.prop != null)
            {
                var quantityAttribute = cd.prop.QuantityAtribute;
                var userName = quantityAttribute.userName; //quantity name within group
                var group = quantityAttribute.group;
                var subGroup = quantityAttribute.subgroup;
                switch (group)
                {
                    case "Sharm9/Ush":
                    case "Sharm9/Ish":
                        // Sharm9 groups are split per group and subgroup with a smaller cap of 18
                        // curves per graph.
                        s=s+group+subGroup;
                        limit = 18;
                        break;
                    case "Harmonics/Uh":
                    case "Harmonics/Ih":
                    case "Harmonics/Uih":
                    case "Harmonics/Iih":
                    case "Harmonics/φUh":
                    case "Harmonics/φIh":
                        // The last character of userName must exist, because an empty name fails
                        // here. A final even digit adds "Even". For example, unit "V", group
                        // "Harmonics/Uh" and a name ending in "4" give "VHarmonics/Uh" plus the
                        // subgroup plus "Even", which separates even from odd orders.
                        var c = userName[userName.Length - 1];
                        s += (c == '0' || c == '2' || c == '4' || c == '6' || c == '8')  //jen sude harmonicke 
                             ? group + subGroup + "Even"  //rozdily mezi liche a sude licime
                             : group + subGroup;
                        break;
                    case "U": //fazove nebo sdruzene napeti?
                            // Names ending in U12, U23 or U31 get "_LL", so these voltages are
                            // grouped apart from the other U quantities with the same unit.
                            if (userName.EndsWith("U12") || userName.EndsWith("U23") || userName.EndsWith("U31"))
                                s += "_LL";
                            break;
                    case "Symmetrical Components":
                            s += group;
                            break;
                    default:
                        const string HARM_TERM = "Harmonics";

                        if (group == HARM_TERM) //Jen sude harmonicke
                        {
                            // This uses the curve's userName, not the attribute's. The part before
                            // the first comma keeps each quantity separate: "U1Harmonics,2" adds
                            // "U1Harmonics" and then "Even".
                            userName = cd.userName;
                            var lastChar = userName[userName.Length - 1];
                            s += userName.Split(',')[0];
                                //udelame zvlast pro jednotlive fyzicke veliciny. napr "U1Harmonics,2"
                            s += (lastChar == '0' || lastChar == '2' || lastChar == '4' || lastChar == '6' || lastChar == '8') ? "Even" : "";
                        }
                        break; //neni co nastavit
                }
            }
            return s;
        }
        #endregion
    }
}
