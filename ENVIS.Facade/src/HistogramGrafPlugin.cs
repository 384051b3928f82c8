/*
 * Builds histogram graphs from a histogram archive. Do first reads the first letter of each
 * selected property's user name to decide which families to show: U, I, P or Q. For each family it
 * defines fixed HistogramData series, each tied to a HistogramGraph with its column name, value
 * range and count. HistogramCreate fills these from the data store over the date range. Only
 * graphs with visible curves are returned, and null is returned when the creator's FromRow is
 * still DateTime.MinValue.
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
using DevExpress.Xpo;

namespace ENVIS.Facade
{
    [PluginDesc("Archived Histograms", "Create histogram from histogram archive")]
    [PluginDesc("cs", "Archivované histogramy", "Vytvaří histogramy z archivu histogramů")]
    [PluginDesc("de", "Archivierte Histogramme", "Create histogram from histogram archive")]
    public class HistogramGrafPlugin : IValueListFunction
    {
        #region IValueListFunction Members

        public List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps,
            IDataSource ds, DockManager DM,IOperationManager opManager, IDisposable session, bool showMesages)
        {
            bool showU = false; bool showI = false; bool showP = false; bool showQ = false;

            foreach (ArchProps ap in ArchProps)
            {
                foreach (PropertyDescEx pe in ap.Props)
                {
                    string name = pe.QuantityAtribute.userName;

                    // The match is case-sensitive. Null or empty names and any other first letter
                    // add nothing, and if no family matches, no series are defined.
                    if (name != null && name.Length > 0)
                        switch (name[0])
                        {
                            case 'U': //Voltage
                                showU = true;
                                break;
                            case 'I': //Current
                                showI = true;
                                break;
                            case 'P': //Power
                                showP = true;
                                break;
                            case 'Q': //Reactive power
                                showQ = true;
                                break;
                        }
                }
            }
                

            HistogramCreate hcreator = new HistogramCreate();
            List<HistogramData> data = new List<HistogramData>();
            List<HistogramGraph> graphs = new List<HistogramGraph>();
            HistogramGraph hg;

            if (showU)
            {
                // The phase series of one family share one graph object, so they are drawn
                // together. The true flag is passed only on each graph's first series.
                hg = new HistogramGraph(0, 0, false, false, "U1",0) { Unit = "V" };
                graphs.Add(hg);
                data.Add(new HistogramData("U_U1_C", "U1", "V", 206, 254, 48, hg,true));
                data.Add(new HistogramData("U_U2_C", "U2", "V", 206, 254, 48, hg,false));
                data.Add(new HistogramData("U_U3_C", "U3", "V", 206, 254, 48, hg,false));
                // Each InitCategories call narrows its series range by one step at each end and
                // uses two fewer steps. Here 206 to 254 in 48 steps is 1 V a step, giving 207 to
                // 253 in 46. For I, 0 to 130 in 13 is 10 A a step, giving 10 to 120 in 11.
                hg.InitCategories(207, 253, 46);

                hg = new HistogramGraph(0, 0, false, false, "UVN",0) { Unit = "V" };
                graphs.Add(hg);
                data.Add(new HistogramData("U_UVN_C", "UVN", "V", 19700, 24300, 46, hg,true));
                // 19700 to 24300 in 46 steps is 100 V a step, giving 19800 to 24200 in 44.
                hg.InitCategories(19800, 24200, 44);
            }

            if (showI)
            {
                hg = new HistogramGraph(0, 0, false, false, "I1",0) { Unit = "A" };
                graphs.Add(hg);
                data.Add(new HistogramData("I_I1_C", "I1", "A", 0, 130, 13, hg,true));
                data.Add(new HistogramData("I_I2_C", "I2", "A", 0, 130, 13, hg,false));
                data.Add(new HistogramData("I_I3_C", "I3", "A", 0, 130, 13, hg,false));
                hg.InitCategories(10, 120, 11);

                hg = new HistogramGraph(0, 0, false, false, "Imax1",0) { Unit = "A" };
                graphs.Add(hg);
                data.Add(new HistogramData("I_Imax1_C", "Imax1", "A", 0, 140, 14, hg,true));
                data.Add(new HistogramData("I_Imax2_C", "Imax2", "A", 0, 140, 14, hg,false));
                data.Add(new HistogramData("I_Imax3_C", "Imax3", "A", 0, 140, 14, hg,false));
                hg.InitCategories(10, 130, 12);
            }

            if (showP)
            {
                hg = new HistogramGraph(0, 0, false, false, "P1",0) { Unit = "W" };
                graphs.Add(hg);
                data.Add(new HistogramData("P_P1_C", "P1", "W", -130, 130, 26, hg,true));
                data.Add(new HistogramData("P_P2_C", "P2", "W", -130, 130, 26, hg,false));
                data.Add(new HistogramData("P_P3_C", "P3", "W", -130, 130, 26, hg,false));
                data.Add(new HistogramData("P_3P_C", "3P", "W", -130, 130, 26, hg,false));
                hg.InitCategories(-120, 120, 24);
            }

            if (showQ)
            {
                hg = new HistogramGraph(0, 0, false, false, "Q1",0) { Unit = "var" };
                graphs.Add(hg);
                data.Add(new HistogramData("Q_Q1_C", "Q1", "var", -50, 55, 21, hg,true));
                data.Add(new HistogramData("Q_Q2_C", "Q2", "var", -50, 55, 21, hg,false));
                data.Add(new HistogramData("Q_Q3_C", "Q3", "var", -50, 55, 21, hg,false));
                data.Add(new HistogramData("Q_3Q_C", "3Q", "var", -50, 55, 21, hg,false));
                // -50 to 55 in 21 steps is 5 var a step, giving -45 to 50 in 19.
                hg.InitCategories(-45, 50, 19);
            }

            hcreator.Histograms = data;
            hcreator.Graphs = graphs;
            // The creator gets the session returned by DBDataSource.GetSessionFromDS, not the
            // IDisposable as passed.
            var cs = DBDataSource.GetSessionFromDS(session);
            // Unlike the trend plugin, range is used here without a null check.
            hcreator.CreateHistograms(record, range.DateMin, range.DateMax.AddMilliseconds(200), ds.DataStore,cs,false); //200 ms to upper border not included

            List<Control> gs = new List<Control>();
            foreach (HistogramGraph g in hcreator.Graphs)
                if (g.VisibleCurves() > 0)
                    gs.Add(g);

            // Callers must accept null as well as a possibly empty list.
            return hcreator.FromRow == DateTime.MinValue ? null : gs;
        }
        #endregion
    }
}
