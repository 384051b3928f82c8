/*
 * Builds the statistical analysis section of a master report in two passes over the device list.
 * The first pass works out, for each measurement, which archive columns the selected chart plugins
 * will receive. Universal archives are searched by path-like names with fallbacks, older archives
 * by short property names, and the result is stored in a dictionary keyed by measurement. The
 * second pass walks the report range one sub-interval at a time. For each device it reads the rows
 * of its ArchNum 0 archive into a fresh PrumerneHodnoty accumulator, turns the resulting slots
 * into voltage, current, power, factor and harmonic tables, and then appends the plugin charts.
 * Page position is carried across devices and intervals in the members y and Ry and in the flag
 * SomethingToShow, and HarmOrder is adjusted between the two passes, so the first pass always sees
 * the unadjusted order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraReports.UI;
using log4net;
using System.Windows.Forms;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using ENVIS.Model;
using QUADETOR.GUILib.TT.Reports;
using System.IO;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.Data;
using Microsoft.Data.SqlClient;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        /// <summary>
        /// Builds the statistical analysis section of the master report. Every device in listD is
        /// covered for every sub-interval between timeStart and timeEnd. Any exception is logged
        /// and turned into one generic message in errsMsgs, so a caller only ever sees a message,
        /// never the exception. A cancellation from the background worker returns without adding a
        /// message.
        /// </summary>
        public void AddMainData(List<string> errsMsgs)
        {
            // Declared ahead of the try block. It ends up holding one created instance per plugin
            // whose name appears in StatsPlugs. That instance is created once and reused for every
            // device in every sub-interval.
            List<IValueListFunction> plugins = null;
            try
            {
                // Lives for the whole run, across all intervals and devices. It turns true on the
                // first block that has rows. From then on it stops the unconditional page break,
                // the repeated section title and the final no-data message.
                Boolean first = false;
                // Declared without a value and assigned false at the top of every interval before
                // any read, which satisfies definite assignment.
                Boolean first2;
                // The loop runs in local time so that interval boundaries fall on local calendar
                // edges. The start is snapped back to the beginning of its interval, so the first
                // block can begin before timeStart.
                DateTime rozsahStart = Interval.GetStartOfInterval(timeStart.ToLocalTime());
                // The loop compares each new interval start against this local bound. The end of
                // each interval itself comes from AddInterval, not from this value.
                DateTime rozsahEnd = timeEnd.ToLocalTime();
                // A ref argument must be definitely assigned, so it starts as rozsahEnd. The value
                // actually used for each interval is the one AddInterval leaves in it.
                DateTime rozsahKoniec = rozsahEnd;
                
                // Replaced with a new instance for each device in each interval, so nothing
                // accumulated for one block is ever read in another.
                PrumerneHodnoty prumerneHodnoty;
                // Stays null until the first block with data creates the section title. That
                // happens just before the first CreateLabels call, so every heading label is
                // created with this title label already set.
                DevExpress.XtraReports.UI.XRLabel xRLabelReportNadpis = null;
                // Receives one heading label per block. That label goes into the detail band of
                // the block's own sub-report.
                XRLabel xRLabelReportPodmienky;

                // Null when no progress object is attached. Every cancellation check below tests
                // bw for null first, so the report still builds without a worker.
                BackgroundWorker bw = pr?.bw;

                // Created instances of the matched plugins, in pluginsO order. Its count is cached
                // in pluginsCount once matching is over.
                plugins = new List<IValueListFunction>();

                // Metadata for exactly the plugins in plugins, kept at the same indices. Only its
                // Name is read later, as the chart title.
                List<PluginInfo> pluginsI = new List<PluginInfo>();
                // All discovered IValueListFunction plugin descriptions. The two built-in chart
                // plugins are inserted into this list before any name matching takes place.
                List<PluginInfo> pluginsO = PluginCollection.GetPlugins<IValueListFunction>();
                // The two built-in chart plugins are inserted at positions 0 and 1. They therefore
                // come before any discovered plugin whenever they are selected.
                pluginsO.Insert(0, new PluginInfo(typeof(GrafPlugin)));
                pluginsO.Insert(1, new PluginInfo(typeof(HistogramGrafPlugin)));

                // A null or empty StatsPlugs means no plugin charts are appended at all.
                if (StatsPlugs != null && StatsPlugs.Length > 0)
                {
                    // The outer loop runs over the available plugins, so each one is considered
                    // once. A requested name that matches no available plugin adds nothing and
                    // raises no error.
                    foreach (PluginInfo p in pluginsO)
                    {
                        // The plugin's Name serves twice: it is the key matched against
                        // StatsPlugs, and it is the title later printed above the plugin's first
                        // chart.
                        String v = p.Name;

                        // Matching is an exact, case-sensitive name comparison. The break means a
                        // name listed twice in StatsPlugs still adds its plugin only once. The
                        // plugins come out in pluginsO order, not in StatsPlugs order.
                        foreach (string s in StatsPlugs)
                        {
                            if (v == s)
                            {
                                // plugins and pluginsI are filled together. Index i in one must
                                // describe the same plugin as index i in the other, because the
                                // chart titles later read pluginsI[i].Name.
                                plugins.Add(p.Create() as IValueListFunction);
                                pluginsI.Add(p);
                                break;
                            }
                        }
                    }
                }

                // i and j are shared counters reused by every loop in the method, including the
                // device, plugin and feeder loops. Nested loops pair j outside with i inside, so a
                // new nested loop must not reuse the counter of the loop around it.
                Int32 i;
                Int32 j;

                // Cached once. plugins is not modified after matching, so the same count bounds
                // the plugin loop for every device and interval.
                Int32 pluginsCount = plugins.Count;

                // Holds the controls returned by the most recent plugin call. It is reassigned for
                // each plugin and may be null.
                List<Control> controlList = null;

                DateRange dr = null;

                // Maps each measurement to the columns its plugins should receive. It is keyed by
                // device.MN, so listD must not contain the same measurement twice, or Add throws
                // and the whole report falls into the catch.
                Dictionary<SmpMeasNameDB, List<ArchProps>> archPropDic = new Dictionary<SmpMeasNameDB, List<ArchProps>>();

                // Built once from bw, which may be null. The same wrapper is passed unchanged to
                // every plugin Do call in every block.
                CancelOP co = new CancelOP(bw);

                // Spans the unconverted timeStart to timeEnd, not the local, snapped range that
                // drives the interval loop. It is used only for column discovery in the first
                // pass, so each measurement's column list reflects the whole report period rather
                // than any single interval.
                dr = new DateRange(timeStart, timeEnd);

                // First pass: decide, per device, which archive columns the plugins get. No row
                // data is read here.
                foreach (DeviceReport archDev in listD)
                {
                    // Archive number 0x00 matches the ArchNum == 0 archive that is later chosen
                    // for the row data.
                    ENVIS.Model.ArchDescriptionDB ad = ENVIS.Model.ArchDescriptionDB.CreateArchiveDescription(0x00, archDev.MN.identifyDB);

                    // Columns chosen for this device. Every AddProp or AddPropO call below may
                    // append to it. It is finally wrapped in the measurement's single ArchProps
                    // entry, which every plugin call for this device receives.
                    List<PropertyDescEx> columns = new List<PropertyDescEx>();

                    // Two column-naming schemes exist. The universal archive is looked up by
                    // path-like names with fallbacks. The other archive types are looked up by
                    // their own short property names.
                    if (((SmpIdentify)archDev.MN.identifyDB).IsUniArch)
                    {
                        // Used only to widen the channel counts below. Every other
                        // universal-archive naming rule applies to all device types alike.
                        bool vIs4 = ((SmpIdentify)archDev.MN.identifyDB).Identifycation.isDeviceType(EDeviceType.PQI09);

                        // PQI09 devices expose 8 current and power channels instead of 4 (or 3 for
                        // THD and harmonic currents). These counts drive every per-phase loop
                        // below.
                        int vPhases12 = vIs4 ? 8 : 4;
                        // Example: a non-PQI09 device asks for I1 to I4 through vPhases12 but only
                        // THDI1 to THDI3 through vPhases9. A PQI09 device asks for eight of each.
                        int vPhases9 = vIs4 ? 8 : 3;

                        // Lists the property types present in this measurement over the whole
                        // report range. AddProp picks from these only.
                        var types = DS.DataStore.GetTypes(archDev.MN, 0x00, dr);

                        // The four Stat flags act independently, and each adds its own group of
                        // names. The AC and DC selections nest inside voltage, current and power,
                        // and both may be set at once.
                        if (StatAVoltage)
                        {
                            // AC adds seven voltage averages: four phase values, then the three
                            // line-to-line pairs 12, 23 and 31. In every array the averaged
                            // spelling comes first and the plain spelling second.
                            if (StatAAC)
                            {
                                // Each string array lists alternative names for one quantity.
                                // AddProp is given every spelling, so archives that store the
                                // value under a different name still contribute a column.
                                AddProp(columns, types, new string[] { "U_avg_U1_C", "U_U1_C" });
                                AddProp(columns, types, new string[] { "U_avg_U2_C", "U_U2_C" });
                                AddProp(columns, types, new string[] { "U_avg_U3_C", "U_U3_C" });
                                AddProp(columns, types, new string[] { "U_avg_U4_C", "U_U4_C" });
                                AddProp(columns, types, new string[] { "U_avg_U12_C", "U_U12_C" });
                                AddProp(columns, types, new string[] { "U_avg_U23_C", "U_U23_C" });
                                AddProp(columns, types, new string[] { "U_avg_U31_C", "U_U31_C" });
                            }
                            // DC adds three groups of seven names each, for the rms, dc and ac
                            // components. Each group uses the same phase and line order as the AC
                            // voltages, and every name sits under the DC/ prefix in both
                            // spellings.
                            if (StatADC)
                            {
                                AddProp(columns, types, new string[] { "DC/U_avg_U1rms_C", "DC/U_U1rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U2rms_C", "DC/U_U2rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U3rms_C", "DC/U_U3rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U4rms_C", "DC/U_U4rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U12rms_C", "DC/U_U12rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U23rms_C", "DC/U_U23rms_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U31rms_C", "DC/U_U31rms_C" });

                                // The dc component group, with the same seven channels and the
                                // same averaged-first order.
                                AddProp(columns, types, new string[] { "DC/U_avg_U1dc_C", "DC/U_U1dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U2dc_C", "DC/U_U2dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U3dc_C", "DC/U_U3dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U4dc_C", "DC/U_U4dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U12dc_C", "DC/U_U12dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U23dc_C", "DC/U_U23dc_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U31dc_C", "DC/U_U31dc_C" });

                                // The ac component group completes the DC voltage selection,
                                // giving 21 DC names in all.
                                AddProp(columns, types, new string[] { "DC/U_avg_U1ac_C", "DC/U_U1ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U2ac_C", "DC/U_U2ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U3ac_C", "DC/U_U3ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U4ac_C", "DC/U_U4ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U12ac_C", "DC/U_U12ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U23ac_C", "DC/U_U23ac_C" });
                                AddProp(columns, types, new string[] { "DC/U_avg_U31ac_C", "DC/U_U31ac_C" });
                            }
                            // THD has a third fallback name without the "Harmonics/" prefix.
                            AddProp(columns, types, new string[] { "Harmonics/THDU_avg_THDU1_C", "Harmonics/THDU_THDU1_C", "THD_THDU1_C" });
                            // The three THD voltage names are requested for phases 1 to 3 only,
                            // even on devices with a fourth voltage channel.
                            AddProp(columns, types, new string[] { "Harmonics/THDU_avg_THDU2_C", "Harmonics/THDU_THDU2_C", "THD_THDU2_C" });
                            AddProp(columns, types, new string[] { "Harmonics/THDU_avg_THDU3_C", "Harmonics/THDU_THDU3_C", "THD_THDU3_C" });
                        }
                        // Current names are generated in loops over vPhases12 and vPhases9 rather
                        // than listed, because the channel count depends on the device type.
                        if (StatACurrent)
                        {
                            if (StatAAC)
                            {
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    // Example: for i = 2 the alternatives are I_avg_I2_C and then
                                    // I_I2_C.
                                    AddProp(columns, types, new string[] { "I_avg_I" + i.ToString() + "_C", "I_I" + i.ToString() + "_C" });
                                }
                            }
                            if (StatADC)
                            {
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    // The three DC current loops run one after another. All rms
                                    // columns therefore come before all dc columns, which come
                                    // before all ac columns. Example for channel 1:
                                    // DC/I_avg_I1rms_C with fallback DC/I_I1rms_C.
                                    AddProp(columns, types, new string[] { "DC/I_avg_I" + i.ToString() + "rms_C", "DC/I_I" + i.ToString() + "rms_C" });
                                }
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "DC/I_avg_I" + i.ToString() + "dc_C", "DC/I_I" + i.ToString() + "dc_C" });
                                }
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "DC/I_avg_I" + i.ToString() + "ac_C", "DC/I_I" + i.ToString() + "ac_C" });
                                }
                            }
                            // THD of currents uses vPhases9 (3 or 8), not vPhases12. A fourth
                            // current channel gets no THD column on non-PQI09 devices.
                            for (i = 1; i <= vPhases9; i++)
                            {
                                // Example: i = 1 tries Harmonics/THDI_avg_THDI1_C, then
                                // Harmonics/THDI_THDI1_C, then THD_THDI1_C.
                                AddProp(columns, types, new string[] { "Harmonics/THDI_avg_THDI" + i.ToString() + "_C", "Harmonics/THDI_THDI" + i.ToString() + "_C", "THD_THDI" + i.ToString() + "_C" });
                            }
                        }
                        // Power names follow the current channel count, so a PQI09 device asks for
                        // eight of each power quantity instead of four.
                        if (StatAPower)
                        {
                            if (StatAAC)
                            {
                                // Each quantity has its own loop, so the columns are grouped by
                                // quantity: all P channels, then all Pfh, Q, Qfh, S and D
                                // channels, in that order.
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "P_avg_P" + i.ToString() + "_C", "P_P" + i.ToString() + "_C" });
                                }

                                for (i = 1; i <= vPhases12; i++)
                                {
                                    // Pfh and Qfh have a third spelling without the Harmonics/
                                    // prefix, as THD does. Example for i = 1:
                                    // Harmonics/Pfh_avg_Pfh1_C, then Harmonics/Pfh_Pfh1_C, then
                                    // Pfh_Pfh1_C.
                                    AddProp(columns, types, new string[] { "Harmonics/Pfh_avg_Pfh" + i.ToString() + "_C", "Harmonics/Pfh_Pfh" + i.ToString() + "_C", "Pfh_Pfh" + i.ToString() + "_C" });
                                }
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "Q_avg_Q" + i.ToString() + "_C", "Q_Q" + i.ToString() + "_C" });
                                }

                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "Harmonics/Qfh_avg_Qfh" + i.ToString() + "_C", "Harmonics/Qfh_Qfh" + i.ToString() + "_C", "Qfh_Qfh" + i.ToString() + "_C" });
                                }

                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "S_avg_S" + i.ToString() + "_C", "S_S" + i.ToString() + "_C" });
                                }

                                for (i = 1; i <= vPhases12; i++)
                                {
                                    AddProp(columns, types, new string[] { "D_avg_D" + i.ToString() + "_C", "D_D" + i.ToString() + "_C" });
                                }
                            }
                            if (StatADC)
                            {
                                for (i = 1; i <= vPhases12; i++)
                                {
                                    // DC power asks only for the rms component. Unlike voltage and
                                    // current, no dc or ac power names are requested.
                                    AddProp(columns, types, new string[] { "DC/P_avg_P" + i.ToString() + "rms_C", "DC/P_P" + i.ToString() + "rms_C" });
                                }
                            }
                        }
                        // Power factor and cos are requested per channel. Flicker, unbalance and
                        // frequency are requested as fixed single names.
                        if (StatAOther)
                        {
                            for (i = 1; i <= vPhases12; i++)
                            {
                                // Power factor and cos have only one name each, with no averaged
                                // variant to fall back from.
                                AddProp(columns, types, new string[] { "PF_PF" + i.ToString() + "_C" });
                            }
                            for (i = 1; i <= vPhases12; i++)
                            {
                                AddProp(columns, types, new string[] { "Cos_Cos" + i.ToString() + "_C" });
                            }
                            // Flicker is requested for three phases only, as short-term Pst and
                            // long-term Plt, whatever the channel count.
                            AddProp(columns, types, new string[] { "Flicker_Pst_Pst1_C" });
                            AddProp(columns, types, new string[] { "Flicker_Pst_Pst2_C" });
                            AddProp(columns, types, new string[] { "Flicker_Pst_Pst3_C" });
                            AddProp(columns, types, new string[] { "Flicker_Plt_Plt1_C" });
                            AddProp(columns, types, new string[] { "Flicker_Plt_Plt2_C" });
                            AddProp(columns, types, new string[] { "Flicker_Plt_Plt3_C" });
                            // Two of the spellings differ only in the case of "components".
                            // Lookups are case-sensitive, so both are kept.
                            AddProp(columns, types, new string[] { "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C", "Symmetrical components_UnbU_C" });
                            // Frequency is a single value with an averaged and a plain spelling.
                            AddProp(columns, types, new string[] { "f_avg_f_C", "f_f_C" });
                        }
                        if (HarmEnabled)
                        {
                            // Universal archives name harmonics by order, and the loop runs up to
                            // HarmOrder + 1 inclusive. With only odd orders (HarmSude false) it
                            // starts at 3 and steps by 2. Example: HarmOrder 5 gives orders 3 and
                            // 5 when odd only, and 2 to 6 when HarmSude is true.
                            Int32 maxHarm = HarmOrder + 1;
                            // multHarm is the loop step and startHarm the first order. Both switch
                            // together with HarmSude, so odd-only runs 3, 5, 7 and all-orders runs
                            // 2, 3, 4.
                            Int32 multHarm = HarmSude ? 1 : 2;
                            Int32 startHarm = HarmSude ? 2 : 3;

                            // Example: order 3 for phase 1 looks up Harmonics/Uh_U1_h,3_C. There
                            // is one exact name per order, and no fallback spelling is tried.
                            for (i = startHarm; i <= maxHarm; i += multHarm)
                            {
                                // GetProperty returns null when the archive has no such harmonic.
                                // Missing orders are skipped rather than added as empty columns.
                                PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uh_U1_h," + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = startHarm; i <= maxHarm; i += multHarm)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uh_U2_h," + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = startHarm; i <= maxHarm; i += multHarm)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uh_U3_h," + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            // Harmonic currents loop over vPhases9 channels, while harmonic
                            // voltages are fixed at three phases.
                            for (j = 1; j <= vPhases9; j++)
                            {
                                // Channel is the outer loop and order the inner one, so the
                                // columns come out channel by channel. Example with vPhases9 = 3
                                // and orders 3 and 5: I1 h3, I1 h5, I2 h3, I2 h5, I3 h3, I3 h5.
                                for (i = startHarm; i <= maxHarm; i += multHarm)
                                {
                                    PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Ih_I" + j.ToString() + "_h," + i.ToString() + "_C", types);
                                    if (x != null)
                                        columns.Add(x);
                                }
                            }

                            // Interharmonics reuse the start, step and upper bound of the
                            // harmonics, so they cover the same index range.
                            if (HarmInterharm)
                            {
                                for (i = startHarm; i <= maxHarm; i += multHarm)
                                {
                                    // Example: index 3 for phase 1 looks up
                                    // Harmonics/Uih_U1_ih,3_C.
                                    PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uih_U1_ih," + i.ToString() + "_C", types);
                                    if (x != null)
                                        columns.Add(x);
                                }

                                for (i = startHarm; i <= maxHarm; i += multHarm)
                                {
                                    PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uih_U2_ih," + i.ToString() + "_C", types);
                                    if (x != null)
                                        columns.Add(x);
                                }

                                for (i = startHarm; i <= maxHarm; i += multHarm)
                                {
                                    PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Uih_U3_ih," + i.ToString() + "_C", types);
                                    if (x != null)
                                        columns.Add(x);
                                }

                                // Interharmonic currents follow the harmonic-current layout over
                                // vPhases9 channels, with the channel in the outer loop.
                                for (j = 1; j <= vPhases9; j++)
                                {
                                    for (i = startHarm; i <= maxHarm; i += multHarm)
                                    {
                                        PropertyDescEx x = DS.DataStore.GetProperty("Harmonics/Iih_I" + j.ToString() + "_ih," + i.ToString() + "_C", types);
                                        if (x != null)
                                            columns.Add(x);
                                    }
                                }
                            }
                        }
                        if (SHarmEnabled)
                        {
                            // Subharmonic groups 10 to 44 are taken for all four voltage and all
                            // four current channels, whatever the device type. Absent groups are
                            // skipped by the null check.
                            for (i = 10; i <= 44; i++)
                            {
                                // Example: group 10 for voltage channel 1 looks up
                                // Sharm9/Ush_U1_sh,g10_C. Each channel tries 35 groups, so at most
                                // 280 columns come from the eight channels together.
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ush_U1_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ush_U2_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ush_U3_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ush_U4_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            // The four current channels follow the four voltage channels, with the
                            // same group range of 10 to 44.
                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ish_I1_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ish_I2_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ish_I3_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }

                            for (i = 10; i <= 44; i++)
                            {
                                PropertyDescEx x = DS.DataStore.GetProperty("Sharm9/Ish_I4_sh,g" + i.ToString() + "_C", types);
                                if (x != null)
                                    columns.Add(x);
                            }
                        }
                    }
                    else
                    {
                        // Older archive types: every available property is indexed by name. A
                        // duplicate name from GetProps makes Add throw, which ends the report
                        // through the catch.
                        Dictionary<string, PropertyDescEx> colNames = new Dictionary<string, PropertyDescEx>();

                        // GetProps is asked for this measurement's ArchNum 0 description over the
                        // whole report range with the current session. Each returned property is
                        // indexed by the name that AddPropO later receives.
                        foreach (PropertyDescEx x in DSFunctions.GetProps(this.DS, archDev.MN, ad, dr, null, session))
                        {
                            // The key is GetName(), the same short-name form that every AddPropO
                            // call below passes in.
                            colNames.Add(x.GetName(), x);
                        }

                        // This archive type stores single values per phase under short names, with
                        // only three phases and no sets.
                        if (ad.archType == typeof(SmyzArchiveDataDB))
                        {
                            // This layout names each quantity by phase with a trailing c. Voltage
                            // brings the three phase values and their three THD values.
                            if (StatAVoltage)
                            {
                                AddPropO(columns, colNames, "U1c");
                                AddPropO(columns, colNames, "U2c");
                                AddPropO(columns, colNames, "U3c");
                                AddPropO(columns, colNames, "ThdU1c");
                                AddPropO(columns, colNames, "ThdU2c");
                                AddPropO(columns, colNames, "ThdU3c");
                            }
                            if (StatACurrent)
                            {
                                AddPropO(columns, colNames, "I1c");
                                AddPropO(columns, colNames, "I2c");
                                AddPropO(columns, colNames, "I3c");
                                AddPropO(columns, colNames, "ThdI1c");
                                AddPropO(columns, colNames, "ThdI2c");
                                AddPropO(columns, colNames, "ThdI3c");
                            }
                            // Power adds P, Q and S for three phases. No Pfh, Qfh or D names are
                            // requested from this layout.
                            if (StatAPower)
                            {
                                AddPropO(columns, colNames, "P1c");
                                AddPropO(columns, colNames, "P2c");
                                AddPropO(columns, colNames, "P3c");
                                AddPropO(columns, colNames, "Q1c");
                                AddPropO(columns, colNames, "Q2c");
                                AddPropO(columns, colNames, "Q3c");
                                AddPropO(columns, colNames, "S1c");
                                AddPropO(columns, colNames, "S2c");
                                AddPropO(columns, colNames, "S3c");
                            }
                            // Power factor, cos and frequency. No flicker or unbalance names are
                            // requested from this layout.
                            if (StatAOther)
                            {
                                AddPropO(columns, colNames, "PF1c");
                                AddPropO(columns, colNames, "PF2c");
                                AddPropO(columns, colNames, "PF3c");
                                AddPropO(columns, colNames, "Cos1c");
                                AddPropO(columns, colNames, "Cos2c");
                                AddPropO(columns, colNames, "Cos3c");
                                AddPropO(columns, colNames, "Frc");
                            }

                            if (HarmEnabled)
                            {
                                // Older archives index harmonics from 1 and stop before HarmOrder,
                                // which is exclusive. This differs from the universal range above.
                                // Example: HarmOrder 5 with odd orders only gives indices 2 and 4.
                                // With HarmSude true it gives 1 to 4.
                                Int32 maxHarm = HarmOrder;
                                Int32 multHarm = HarmSude ? 1 : 2;
                                Int32 startHarm = HarmSude ? 1 : 2;

                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    // Example: with HarmOrder 5 and odd orders only, this tries
                                    // HarmU[0[2 and HarmU[0[4. Across these six loops the first
                                    // bracket value runs 0 to 2 for voltage and current alike, and
                                    // the second is the harmonic index.
                                    AddPropO(columns, colNames, "HarmU[0[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmU[1[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmU[2[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmI[0[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmI[1[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmI[2[" + i.ToString());
                                }
                            }
                        }
                        else
                        {
                            // SIMONArchiveMainDB holds 16 current and power sets and 64 harmonic
                            // current instances. Other archive types hold a single set and 3
                            // instances.
                            Int32 sets = ad.archType == typeof(SIMONArchiveMainDB) ? 16 : 1;
                            Int32 instsH = ad.archType == typeof(SIMONArchiveMainDB) ? 64 : 3;
                            // Assigned per set from ciasts and then concatenated with each field
                            // name.
                            String name;

                            // With a single set, the prefix entry stays null. Concatenating null
                            // with a string in C# yields just the string, so single-set names
                            // carry no prefix.
                            String[] ciasts = new String[sets];

                            // Only multi-set archives fill the prefixes. A single-set archive
                            // keeps its one null entry.
                            if (sets > 1)
                            {
                                for (i = 0; i < sets; i++)
                                {
                                    // Set prefixes are 1-based: set1. to set16.
                                    ciasts[i] = "set" + (i + 1).ToString() + ".";
                                }
                            }

                            if (StatAVoltage)
                            {
                                // Voltages are common to all sets, so they are added once and not
                                // per set.
                                AddPropO(columns, colNames, "avg_uLN.u1C");
                                AddPropO(columns, colNames, "avg_uLN.u2C");
                                AddPropO(columns, colNames, "avg_uLN.u3C");
                                AddPropO(columns, colNames, "avg_uLN.u4C");
                                AddPropO(columns, colNames, "avg_uLL.u1C");
                                AddPropO(columns, colNames, "avg_uLL.u2C");
                                AddPropO(columns, colNames, "avg_uLL.u3C");
                                AddPropO(columns, colNames, "avg_uTHD.t1C");
                                AddPropO(columns, colNames, "avg_uTHD.t2C");
                                AddPropO(columns, colNames, "avg_uTHD.t3C");
                            }
                            if (StatACurrent)
                            {
                                // Example with 16 sets: j = 0 gives set1.avg_iL.i1C. With one set,
                                // the same call asks for avg_iL.i1C. Each set contributes four
                                // currents and three current THD values.
                                for (j = 0; j < sets; j++)
                                {
                                    name = ciasts[j];

                                    AddPropO(columns, colNames, name + "avg_iL.i1C");
                                    AddPropO(columns, colNames, name + "avg_iL.i2C");
                                    AddPropO(columns, colNames, name + "avg_iL.i3C");
                                    AddPropO(columns, colNames, name + "avg_iL.i4C");

                                    AddPropO(columns, colNames, name + "avg_iTHD.t1C");
                                    AddPropO(columns, colNames, name + "avg_iTHD.t2C");
                                    AddPropO(columns, colNames, name + "avg_iTHD.t3C");
                                }
                            }
                            if (StatAPower)
                            {
                                // Each set asks for 24 power names: P, Pfh, Q, Qfh, S and D, each
                                // for p1C to p4C. With 16 sets that makes 384 lookups.
                                for (j = 0; j < sets; j++)
                                {
                                    name = ciasts[j];

                                    AddPropO(columns, colNames, name + "avg_Pc.p1C");
                                    AddPropO(columns, colNames, name + "avg_Pc.p2C");
                                    AddPropO(columns, colNames, name + "avg_Pc.p3C");
                                    AddPropO(columns, colNames, name + "avg_Pc.p4C");
                                    AddPropO(columns, colNames, name + "avg_Pfhc.p1C");
                                    AddPropO(columns, colNames, name + "avg_Pfhc.p2C");
                                    AddPropO(columns, colNames, name + "avg_Pfhc.p3C");
                                    AddPropO(columns, colNames, name + "avg_Pfhc.p4C");

                                    AddPropO(columns, colNames, name + "avg_Qc.p1C");
                                    AddPropO(columns, colNames, name + "avg_Qc.p2C");
                                    AddPropO(columns, colNames, name + "avg_Qc.p3C");
                                    AddPropO(columns, colNames, name + "avg_Qc.p4C");
                                    AddPropO(columns, colNames, name + "avg_Qfhc.p1C");
                                    AddPropO(columns, colNames, name + "avg_Qfhc.p2C");
                                    AddPropO(columns, colNames, name + "avg_Qfhc.p3C");
                                    AddPropO(columns, colNames, name + "avg_Qfhc.p4C");

                                    AddPropO(columns, colNames, name + "avg_S.p1C");
                                    AddPropO(columns, colNames, name + "avg_S.p2C");
                                    AddPropO(columns, colNames, name + "avg_S.p3C");
                                    AddPropO(columns, colNames, name + "avg_S.p4C");
                                    AddPropO(columns, colNames, name + "avg_D.p1C");
                                    AddPropO(columns, colNames, name + "avg_D.p2C");
                                    AddPropO(columns, colNames, name + "avg_D.p3C");
                                    AddPropO(columns, colNames, name + "avg_D.p4C");
                                }
                            }
                            if (StatAOther)
                            {
                                // Each set asks for four power factor and four cos names, using
                                // the same set prefix as currents and power.
                                for (j = 0; j < sets; j++)
                                {
                                    name = ciasts[j];

                                    AddPropO(columns, colNames, name + "PF.PF1C");
                                    AddPropO(columns, colNames, name + "PF.PF2C");
                                    AddPropO(columns, colNames, name + "PF.PF3C");
                                    AddPropO(columns, colNames, name + "PF.PF4C");

                                    AddPropO(columns, colNames, name + "cos1C");
                                    AddPropO(columns, colNames, name + "cos2C");
                                    AddPropO(columns, colNames, name + "cos3C");
                                    AddPropO(columns, colNames, name + "cos4C");
                                }
                                // Flicker, unbalance and frequency sit outside the set loop
                                // because they are not per-set quantities.
                                AddPropO(columns, colNames, "flikr.flikr_Pst1C");
                                AddPropO(columns, colNames, "flikr.flikr_Pst2C");
                                AddPropO(columns, colNames, "flikr.flikr_Pst3C");
                                AddPropO(columns, colNames, "flikr.flikr_Plt1C");
                                AddPropO(columns, colNames, "flikr.flikr_Plt2C");
                                AddPropO(columns, colNames, "flikr.flikr_Plt3C");
                                // Unbalance and frequency are single names with no set prefix.
                                AddPropO(columns, colNames, "UNBuc");
                                AddPropO(columns, colNames, "fdb.avg_fC");
                            }
                            if (HarmEnabled)
                            {
                                // Same index range as the Smyz branch: it starts at 1 or 2, steps
                                // by 1 or 2, and stops before HarmOrder.
                                Int32 maxHarm = HarmOrder;
                                Int32 multHarm = HarmSude ? 1 : 2;
                                Int32 startHarm = HarmSude ? 1 : 2;

                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmU[0[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmU[1[" + i.ToString());
                                }
                                for (i = startHarm; i < maxHarm; i += multHarm)
                                {
                                    AddPropO(columns, colNames, "HarmU[2[" + i.ToString());
                                }

                                // Harmonic current names carry the instance index as the first
                                // bracket value, running from 0 to instsH - 1.
                                for (j = 0; j < instsH; j++)
                                {
                                    for (i = startHarm; i < maxHarm; i += multHarm)
                                    {
                                        // Example with instsH 64, odd orders only and HarmOrder 5:
                                        // HarmI[0[2, HarmI[0[4, HarmI[1[2 and so on up to
                                        // HarmI[63[4, which makes 128 lookups.
                                        AddPropO(columns, colNames, "HarmI[" + j.ToString() + "[" + i.ToString());
                                    }
                                }

                                // Interharmonic names mirror the harmonic ones with the InterHarm
                                // prefix. They use the same index range and the same instance
                                // count.
                                if (HarmInterharm)
                                {
                                    for (i = startHarm; i < maxHarm; i += multHarm)
                                    {
                                        AddPropO(columns, colNames, "InterHarmU[0[" + i.ToString());
                                    }
                                    for (i = startHarm; i < maxHarm; i += multHarm)
                                    {
                                        AddPropO(columns, colNames, "InterHarmU[1[" + i.ToString());
                                    }
                                    for (i = startHarm; i < maxHarm; i += multHarm)
                                    {
                                        AddPropO(columns, colNames, "InterHarmU[2[" + i.ToString());
                                    }

                                    for (j = 0; j < instsH; j++)
                                    {
                                        for (i = startHarm; i < maxHarm; i += multHarm)
                                        {
                                            AddPropO(columns, colNames, "InterHarmI[" + j.ToString() + "[" + i.ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The plugin Do call receives this list as its archive argument. Here it
                    // always holds exactly one entry.
                    List<ArchProps> archProps = new List<ArchProps>();
                    archProps.Add(new ArchProps(ad, columns));
                    // Each measurement gets exactly one ArchProps entry, built from the ArchNum 0
                    // description.
                    archPropDic.Add(archDev.MN, archProps);
                }

                // cisloHarm keeps the pre-adjustment order plus one for
                // PrumerneHodnoty.MaxHarmonics. It must be read before HarmOrder is changed below.
                Int32 cisloHarm = HarmEnabled ? (HarmOrder + 1) : 0;
                if (HarmEnabled)
                {
                    // HarmOrder is changed in place and stays changed on this object after the
                    // method ends. When only odd orders are used it is halved first, then always
                    // increased by one. Example: 40 becomes 21 for odd only, and 41 for all
                    // orders. A second call would start from the changed value.
                    if (!HarmSude)
                    {
                        HarmOrder /= 2;
                    }
                    HarmOrder += 1;
                }

                // Second pass: one block of tables per device for each sub-interval. AddInterval
                // moves rozsahKoniec to the end of the interval that starts at rozsahStart. The
                // loop ends only because that end lies after the start.
                do
                {
                    // Reset per interval, so only the first device in each interval gets the
                    // interval heading variant in CreateLabels.
                    first2 = false;

                    Interval.AddInterval(rozsahStart, ref rozsahKoniec);

                    // Every interval visits listD in the same order. Blocks are therefore grouped
                    // by interval first and device second.
                    foreach (DeviceReport device in listD)
                    {
                        // Stays null unless the device's archive list holds an ArchNum 0 entry.
                        DeviceArchive archDevI = null;

                        if (device == null)
                            continue;

                        // If several archives have ArchNum 0, the last one wins. device.ad and
                        // device.ar are overwritten on the shared DeviceReport as a side effect.
                        for (j = 0; j < device.archive.Count; j++)
                        {
                            if (device.archive[j].ad.ArchNum == 0)
                            {
                                device.ad = device.archive[j].ad;
                                device.ar = device.archive[j];

                                archDevI = device.archive[j];
                            }
                        }

                        // A device with no ArchNum 0 archive is skipped silently for this
                        // interval.
                        if (archDevI == null)
                            continue;

                        var aditem = archDevI.ad;

                        // Stored data is queried in UTC, while the loop bounds stay local. Across
                        // a daylight-saving change the two can differ in length.
                        var datestart = rozsahStart.ToUniversalTime();
                        var dateend = rozsahKoniec.ToUniversalTime();

                        // This UTC range is used both for reading the rows and for every plugin
                        // call in this block, so plugins chart only the current sub-interval.
                        DateRange range = new DateRange(datestart, dateend);

                        // A fresh accumulator per device and interval. Sums, minima and maxima
                        // never leak between blocks.
                        prumerneHodnoty = new PrumerneHodnoty();

                        // Assigned before any row is added, so it is already in place for every
                        // Add call that follows.
                        prumerneHodnoty.MaxHarmonics = cisloHarm;

                        // Copies the report's subharmonic setting onto this accumulator before any
                        // row is added.
                        prumerneHodnoty.SHarm = SHarmEnabled;

                        // Label for the fourth (sum) column of the power tables. The fourth column
                        // shows the total, except on PQI09, where it is the fourth channel.
                        p3s = "3p"; // pocet pojmov pre pocet faz je variabilny, lebo v SIMONoch plus sumu reprezentuje 3
                        // Both the universal-archive flag and the PQI09 device type are required.
                        // A PQI09 identity on a non-universal archive keeps the 3p label and the
                        // plain layout.
                        if (((SmpIdentify)device.MN.identifyDB).IsUniArch && ((SmpIdentify)device.MN.identifyDB).Identifycation.isDeviceType(EDeviceType.PQI09))
                        {
                            // p3s is a member, not a local, but it is reset to 3p at the start of
                            // every block, so the 4 label never carries over to the next device.
                            p3s = "4";
                            // From here on, the isSIMONPQ flag picks the feeder-oriented layout
                            // below instead of the plain harmonic tables.
                            prumerneHodnoty.isSIMONPQ = true; // detekcia ze ide o premerovanie obsahu SIMON PQ datovej obalky
                        }

                        // The RowCollection is disposed at the end of the using block, including
                        // on the cancellation returns inside it.
                        using (RowCollection rows = DS.GetRows(device.MN, aditem, range, session, 0, false, false, true))
                        {
                            // Checked after the rows are fetched and before they are counted. A
                            // return here ends the whole method, so neither the no-data message
                            // nor an error message is added. The using block still disposes rows.
                            if (bw != null && bw.CancellationPending) return;

                            // The count is recorded even when it is zero, so the caller can see
                            // which archives had no data in this interval.
                            archDevI.count = rows.Count;

                            // With no rows the device adds nothing and no page break is made. The
                            // continue leaves the using block, so rows is still disposed.
                            if (rows.Count == 0)
                                continue;

                            // Rows are fed to the accumulator one at a time, in the order the
                            // collection yields them, with a cancellation check after each row.
                            foreach (var structure in rows)
                            {
                                prumerneHodnoty.Add(structure);

                                if (bw != null && bw.CancellationPending) return;
                            }
                        }

                        // Sum must run after all rows are added. The sum, min, max, minT and maxT
                        // arrays read below are only valid after it.
                        prumerneHodnoty.Sum();

                        // Vertical position inside this block's sub-report. It starts with a
                        // 5-unit margin, and every label and table below moves it on by reference.
                        float sy = 5f;

                        // A new page is started before the very first block, and whenever the
                        // running height Ry passes 500. Otherwise blocks follow on the same page
                        // with a 5-unit top margin.
                        if (Ry > 500 || !first)
                        {
                            // The page break goes into the master detail band at y, which
                            // CreatePageBreak moves by reference. Ry and sy then restart from zero
                            // for the new page.
                            MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                            Ry = 0;
                            sy = 0;
                        }

                        // One sub-report is created per device block and placed in the master
                        // report at y. y is passed by reference, so the next block lands below
                        // this one.
                        XtraReport_TT report = Report_UT.AddReport(MasterReport, false, false, ref y);

                        // The section title appears once in the whole report, above the first
                        // block that has data. first also decides whether the "no data" message is
                        // added at the end.
                        if (!first)
                        {
                            first = true;
                            // CreateLabel moves sy past the title, so the heading created next
                            // starts underneath it.
                            xRLabelReportNadpis = Report_UT.CreateLabel(global::Resources.GlobalTR.StatisticalAnalysis, TextAlignment.MiddleCenter, ref sy);
                            report.AddLabelBM(xRLabelReportNadpis, null);
                        }

                        // The heading lists the measurement path and this sub-interval. The
                        // interval variant is used only when the report is split into intervals,
                        // and only for the first device of each interval.
                        xRLabelReportPodmienky = Report_UT.CreateLabels(device.MN.MeasurementPath, (new DateRange(rozsahStart, rozsahKoniec)).InteliString(false), ref sy, xRLabelReportNadpis, Interval != ReportInterval.AllData && !first2);

                        // The heading goes straight into the detail band, while the section title
                        // was added through AddLabelBM.
                        report.Detail.Controls.Add(xRLabelReportPodmienky);
                        // Set after the first heading of the interval, so the remaining devices of
                        // the same interval get the plain heading variant.
                        first2 = true;

                        // The first accumulator slot of the quantity being shown. Each table reads
                        // o to o + 3, or o to o + 2 for line values, from the sum, min, max, minT
                        // and maxT arrays.
                        Int32 o = 0;

                        // Unit multiplier shared by the tables of one group. Every group resets it
                        // to 1 before taking its maximum.
                        float multD = 1;
                        // Unit prefix text placed inside the brackets of each header, derived from
                        // multD through NasobitelJednotka.
                        string jednotka = "";
                        // Ruler factor passed to every table in this block.
                        float rulerD = 0.8f;

                        // Gap after the heading. Each table later subtracts it again before
                        // placing itself and adds it back afterwards.
                        sy += 5;

                        if (StatAVoltage)
                        {
                            if (StatAAC)
                            {
                                // All tables in one group share a single multiplier. It is the
                                // largest that Nasobitel gives for any cell in the group, so phase
                                // and line values use the same unit prefix. Slots 0 to 3 hold
                                // phase values and 4 to 6 hold line-to-line values.
                                multD = 1;
                                // Because Math.Max starts from 1, multD never drops below 1,
                                // whatever Nasobitel returns. Example: if one phase yields 1000
                                // and the other six slots yield 1, all seven voltage cells are
                                // scaled by 1000 and share the prefix for 1000.
                                o = 0;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 4;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));

                                // Turns the shared multiplier into the unit prefix written in the
                                // header, for example "k" before "V".
                                jednotka = NasobitelJednotka(multD);

                                // Six rows: header, average, minimum, its time, maximum, its time.
                                // The time rows are right-aligned so they read as belonging to the
                                // value above.
                                Report_UT item = new Report_UT(6, 5, rulerD);
                                // Header row: the quantity with its prefixed unit in column 0, and
                                // phase numbers 1 to 4 in columns 1 to 4 of this 6-row, 5-column
                                // table.
                                item.SetText(0, "U [" + jednotka + "V]", "1", "2", "3", "4");
                                // Labels for the body rows. Their value cells start blank, and
                                // SetCells2 fills only the columns it is given.
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                // Indexes 3 and 5 are the two time rows, one under the minimum and
                                // one under the maximum.
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 0;

                                // Column k of the table shows slot o + k - 1. The Average row
                                // comes from the sum array, the extremes from min and max, and
                                // their times from minT and maxT. Values are scaled by the shared
                                // multD.
                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                // A table is added only if SetCells2 filled at least one cell, so
                                // quantities with no data leave no empty table.
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    // The table is pulled up 5 units to cancel the gap left after
                                    // the previous element, then 5 is added back to space the next
                                    // one.
                                    sy -= 5;
                                    // AddTable places the table at sy and moves sy past it. The 5
                                    // added back afterwards becomes the gap before the next
                                    // element.
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    // Marks that this block produced content. It is checked once
                                    // all plugins have run.
                                    SomethingToShow = true;
                                }

                                // The line-to-line table reuses the item variable together with
                                // the multiplier already computed across phase and line slots.
                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "ULL [" + jednotka + "V]", "12", "23", "31");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 4;

                                // Only columns 1 to 3 are filled, from slots 4 to 6, so column 4
                                // keeps the text SetText gave it.
                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }

                            if (StatADC)
                            {
                                // DC voltage takes three separate multipliers, one each for the
                                // rms, dc and ac components. The AC voltage tables need only one.
                                multD = 1;
                                // DC voltage statistics sit in a separate slot range. Seven
                                // consecutive slots hold four phase values and three line values,
                                // as in the AC group.
                                o = 7460;

                                // Phase rms values sit in slots 7460 to 7463 and line rms values
                                // in 7464 to 7466. Together they set the rms multiplier.
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 7464;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));

                                jednotka = NasobitelJednotka(multD);

                                Report_UT item = new Report_UT(6, 5, rulerD);
                                // Same 6-by-5 layout and row labels as the AC voltage table, with
                                // the rms header.
                                item.SetText(0, "DC/Urms [" + jednotka + "V]", "1", "2", "3", "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7460;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/ULLrms [" + jednotka + "V]", "12", "23", "31");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7464;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                                //--------------------------
                                multD = 1;
                                // DC and AC component groups each get a fresh multiplier, so rms,
                                // dc and ac tables can show different prefixes.
                                o = 7467;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 7471;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));

                                jednotka = NasobitelJednotka(multD);

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/Udc [" + jednotka + "V]", "1", "2", "3", "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7467;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/ULLdc [" + jednotka + "V]", "12", "23", "31");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7471;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                                //--------------------------
                                multD = 1;
                                o = 7474;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 7478;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));

                                jednotka = NasobitelJednotka(multD);

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/Uac [" + jednotka + "V]", "1", "2", "3", "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7474;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/ULLac [" + jednotka + "V]", "12", "23", "31");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7478;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }

                            // THD tables are built whenever voltage is selected, regardless of
                            // AC/DC. The multiplier is fixed at 1 because the values are in
                            // percent.
                            Report_UT itemU = new Report_UT(6, 5, rulerD);
                            itemU.SetText(0, "THDU [%]", "1", "2", "3", "4");
                            itemU.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                            itemU.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                            itemU.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                            itemU.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                            itemU.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                            itemU.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                            itemU.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                            // THDU values come from slots 11 to 14. They are scaled by 1, so no
                            // prefix is applied and the header keeps the fixed percent unit.
                            o = 11;

                            SetCells2(itemU, 1f, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                            SetCells2(itemU, 1f, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                            SetCells2(itemU, 1f, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                            SetCells2(itemU, 1f, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                            if (itemU.used)
                            {
                                itemU.Table.KeepTogether = true;
                                sy -= 5;
                                report.AddTable(itemU.Table, ref sy);
                                sy += 5;
                                SomethingToShow = true;
                            }
                        }

                        // A new first1 is made per device. Whatever AddFC stores in it never
                        // carries over to the next block.
                        Boolean first1 = false;
                        // Column-label prefix for the current, power and factor headers only. The
                        // voltage tables above are built before it can be set.
                        string vybranyCiast = null;

                        // For SIMON PQ, voltage-side flicker and harmonic tables come here, before
                        // the current tables. Current channel headers get the "F1." prefix.
                        // Otherwise vybranyCiast stays null and headers read "1" to "4".
                        if (prumerneHodnoty.isSIMONPQ)
                        {
                            // None of the voltage-side helpers receive vybranyCiast. The F1.
                            // prefix therefore affects only headers built in this method after
                            // this point.
                            AddFlickerUnbFreq(report, ref sy, prumerneHodnoty, rulerD);
                            vybranyCiast = "F1.";
                            // Averaged harmonics, interharmonics and then their maxima, all
                            // voltage-side, before any current table of the SIMON PQ block.
                            AddHarmU(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmUi(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmUMax(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmUiMax(report, ref sy, prumerneHodnoty, rulerD);
                        }
                        if (StatACurrent)
                        {
                            if (StatAAC)
                            {
                                multD = 1;
                                // AC current slots 7 to 10 fill columns 1 to 4 and get a
                                // multiplier of their own.
                                o = 7;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                jednotka = NasobitelJednotka(multD);

                                Report_UT item = new Report_UT(6, 5, rulerD);
                                // Example: for SIMON PQ the header reads F1.1 to F1.4. Otherwise
                                // vybranyCiast is null and the labels stay 1 to 4.
                                item.SetText(0, "I [" + jednotka + "A]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);

                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    // AddFC is handed first1 by reference and is called before
                                    // every current, power and other table. first1 is shared
                                    // across all of them and reset per device.
                                    AddFC(report, 0, ref sy, ref first1);
                                    // Only 3 units are subtracted here, not 5, so the first
                                    // current table sits slightly lower than the following ones.
                                    sy -= 3;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }
                            if (StatADC)
                            {
                                multD = 1;
                                // Each DC current group takes four slots: rms from 7481, dc from
                                // 7545 and ac from 7609. Each group starts 64 slots after the
                                // previous one and gets its own multiplier and prefix.
                                o = 7481;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                jednotka = NasobitelJednotka(multD);

                                Report_UT item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/Irms [" + jednotka + "A]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7481;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                multD = 1;
                                // dc current slots 7545 to 7548. A table is added only when at
                                // least one of the four cells was filled.
                                o = 7545;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                jednotka = NasobitelJednotka(multD);

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/Idc [" + jednotka + "A]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7545;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }


                                multD = 1;
                                // ac current slots 7609 to 7612, with the same header prefix rule
                                // as the other current tables.
                                o = 7609;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                jednotka = NasobitelJednotka(multD);

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "DC/Iac [" + jednotka + "A]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7609;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }

                            Report_UT itemI = new Report_UT(6, 5, rulerD);
                            // THDI comes from slots 15 to 18 and is unscaled, like THDU. It is
                            // built whenever current is selected, regardless of AC or DC.
                            itemI.SetText(0, "THDI [%]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4", "", "");
                            itemI.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                            itemI.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                            itemI.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                            itemI.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                            itemI.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                            itemI.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                            itemI.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                            // Slots 15 to 18 follow directly after the THDU slots 11 to 14.
                            o = 15;

                            SetCells2(itemI, 1f, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                            SetCells2(itemI, 1f, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                            SetCells2(itemI, 1f, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                            SetCells2(itemI, 1f, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                            if (itemI.used)
                            {
                                itemI.Table.KeepTogether = true;
                                AddFC(report, 0, ref sy, ref first1);
                                sy -= 5;
                                report.AddTable(itemI.Table, ref sy);
                                sy += 5;
                                SomethingToShow = true;
                            }
                        }

                        if (StatAPower)
                        {
                            // One multiplier covers P, Q, S, D, Pfh and Qfh, plus DC P when
                            // selected. All power tables of a block therefore share a unit prefix.
                            multD = 1;
                            if (StatAAC)
                            {
                                // The power multiplier is fed by P in slots 19 to 22, Q in 23 to
                                // 26, S in 27 to 30, Pfh in 44 to 47 and Qfh in 48 to 51. The D
                                // slots 31 to 34 are not among these, so the D table takes its
                                // prefix from the other power quantities.
                                o = 19;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 23;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 27;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 44;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));

                                o = 48;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));
                            }
                            if (StatADC)
                            {
                                // DC rms power slots 7673 to 7676 join the same maximum, so when
                                // AC and DC are both selected, all power tables share one prefix.
                                o = 7673;

                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2]));
                                multD = Math.Max(multD, Nasobitel(prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3]));
                            }

                            // Computed once for all power tables. The W, var and VA headers all
                            // get the same prefix.
                            jednotka = NasobitelJednotka(multD);

                            // Non-universal archives give only an average for the fourth column.
                            // Its min, max and times are passed as null.
                            bool IsUni = ((SmpIdentify)device.MN.identifyDB).IsUniArch;

                            if (StatAAC)
                            {
                                Report_UT item = new Report_UT(6, 5, rulerD);
                                // The fourth header label is p3s, either 3p or 4. Example for
                                // SIMON PQ: F1.1, F1.2, F1.3, F1.4. For a plain device: 1, 2, 3,
                                // 3p.
                                item.SetText(0, "P [" + jednotka + "W]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 19;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                // Drops rows left empty, for example the min and max rows when
                                // only averages exist.
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    // Like the first current table, the P table subtracts only 3,
                                    // so it sits slightly lower than the power tables after it.
                                    sy -= 3;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }
                            if (StatADC)
                            {
                                Report_UT item = new Report_UT(6, 5, rulerD);
                                // DC power appears between P and Pfh because it is built in its
                                // own block between the two AC blocks. Its fourth label is always
                                // 4, never p3s, and its column 4 always receives min and max.
                                item.SetText(0, "DC/Prms [" + jednotka + "W]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + "4");
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                o = 7673;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }

                            if (StatAAC)
                            {
                                Report_UT item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "Pfh [" + jednotka + "W]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                // Pfh uses slots 44 to 47, with the same IsUni rule for column 4
                                // as P.
                                o = 44;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                // Runs before the used check, so a table left with only its header
                                // and average rows can still be added.
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "Q [" + jednotka + "var]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                // Q uses slots 23 to 26.
                                o = 23;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "Qfh [" + jednotka + "var]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                // Qfh uses slots 48 to 51.
                                o = 48;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "S [" + jednotka + "VA]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                // S uses slots 27 to 30.
                                o = 27;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }

                                item = new Report_UT(6, 5, rulerD);
                                item.SetText(0, "D [" + jednotka + "VA]", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                                item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                                item.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
                                item.SetText(3, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
                                item.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
                                item.SetText(5, global::Resources.GlobalTR.Time, "", "", "", "");
                                item.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

                                // D uses slots 31 to 34 but is scaled by the shared power
                                // multiplier.
                                o = 31;

                                SetCells2(item, multD, 1, prumerneHodnoty.sum[o], prumerneHodnoty.min[o], prumerneHodnoty.max[o], prumerneHodnoty.minT[o], prumerneHodnoty.maxT[o]);
                                SetCells2(item, multD, 2, prumerneHodnoty.sum[o + 1], prumerneHodnoty.min[o + 1], prumerneHodnoty.max[o + 1], prumerneHodnoty.minT[o + 1], prumerneHodnoty.maxT[o + 1]);
                                SetCells2(item, multD, 3, prumerneHodnoty.sum[o + 2], prumerneHodnoty.min[o + 2], prumerneHodnoty.max[o + 2], prumerneHodnoty.minT[o + 2], prumerneHodnoty.maxT[o + 2]);
                                if (IsUni)
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], prumerneHodnoty.min[o + 3], prumerneHodnoty.max[o + 3], prumerneHodnoty.minT[o + 3], prumerneHodnoty.maxT[o + 3]);
                                }
                                else
                                {
                                    SetCells2(item, multD, 4, prumerneHodnoty.sum[o + 3], null, null, null, null);
                                }
                                RemoveEmptyRows(item);
                                if (item.used)
                                {
                                    item.Table.KeepTogether = true;
                                    AddFC(report, 0, ref sy, ref first1);
                                    sy -= 5;
                                    report.AddTable(item.Table, ref sy);
                                    sy += 5;
                                    SomethingToShow = true;
                                }
                            }
                        }
                        if (StatAOther)
                        {
                            // Power factor tables have only a header and an average row, with no
                            // min or max.
                            Report_UT item = new Report_UT(2, 5, rulerD);
                            item.SetText(0, "PF []", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                            item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
                            // PF uses slots 35 to 38 and is unscaled. Only the average is shown.
                            o = 35;

                            // This SetCells2 overload is called with a single value per column,
                            // which fills the one body row.
                            SetCells2(item, 1f, 1, prumerneHodnoty.sum[o]);
                            SetCells2(item, 1f, 2, prumerneHodnoty.sum[o + 1]);
                            SetCells2(item, 1f, 3, prumerneHodnoty.sum[o + 2]);
                            SetCells2(item, 1f, 4, prumerneHodnoty.sum[o + 3]);

                            if (item.used)
                            {
                                item.Table.KeepTogether = true;
                                AddFC(report, 0, ref sy, ref first1);
                                // The first factor table also subtracts only 3, matching the first
                                // current and power tables.
                                sy -= 3;
                                report.AddTable(item.Table, ref sy);
                                sy += 5;
                                SomethingToShow = true;
                            }

                            item = new Report_UT(2, 5, rulerD);
                            item.SetText(0, "cos φ []", vybranyCiast + "1", vybranyCiast + "2", vybranyCiast + "3", vybranyCiast + p3s);
                            item.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");

                            // cos uses slots 39 to 42, directly after the PF slots.
                            o = 39;

                            // When isLC is set, cos values go through SetCells2Cos instead of
                            // SetCells2.
                            if (prumerneHodnoty.isLC)
                            {
                                SetCells2Cos(item, 1f, 1, prumerneHodnoty.sum[o]);
                                SetCells2Cos(item, 1f, 2, prumerneHodnoty.sum[o + 1]);
                                SetCells2Cos(item, 1f, 3, prumerneHodnoty.sum[o + 2]);
                                SetCells2Cos(item, 1f, 4, prumerneHodnoty.sum[o + 3]);
                            }
                            else
                            {
                                SetCells2(item, 1f, 1, prumerneHodnoty.sum[o]);
                                SetCells2(item, 1f, 2, prumerneHodnoty.sum[o + 1]);
                                SetCells2(item, 1f, 3, prumerneHodnoty.sum[o + 2]);
                                SetCells2(item, 1f, 4, prumerneHodnoty.sum[o + 3]);
                            }

                            if (item.used)
                            {
                                item.Table.KeepTogether = true;
                                AddFC(report, 0, ref sy, ref first1);
                                sy -= 5;
                                report.AddTable(item.Table, ref sy);
                                sy += 5;
                                SomethingToShow = true;
                            }
                        }

                        if (prumerneHodnoty.isSIMONPQ)
                        {
                            // The current-side harmonic tables share first1 with the current,
                            // power and factor tables above, so the AddFC state continues through
                            // them.
                            AddHarmI(report, ref sy, prumerneHodnoty, rulerD, 0, ref first1);
                            AddHarmIi(report, ref sy, prumerneHodnoty, rulerD, 0, ref first1);
                            AddHarmIMax(report, ref sy, prumerneHodnoty, rulerD, 0, ref first1);
                            AddHarmIiMax(report, ref sy, prumerneHodnoty, rulerD, 0, ref first1);

                            // Feeder tables for sets 1 to 15. The F1 set was already covered by
                            // the current tables above with the "F1." prefix.
                            for (i = 1; i < 16; i++)
                            {
                                // AddSimonFeeder gets the set number together with the same
                                // accumulator and sy. i runs 1 to 15 here, and the counter is free
                                // because no enclosing loop uses it.
                                AddSimonFeeder(report, i, ref sy, prumerneHodnoty, rulerD);
                            }
                        }
                        else
                        {
                            // Non-SIMON order: flicker, then average, interharmonic and maximum
                            // harmonic tables, with voltage and current alternating. A current
                            // index of -1 is passed instead of 0.
                            AddFlickerUnbFreq(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmU(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmI(report, ref sy, prumerneHodnoty, rulerD, -1, ref first1);
                            AddHarmUi(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmIi(report, ref sy, prumerneHodnoty, rulerD, -1, ref first1);
                            AddHarmUMax(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmIMax(report, ref sy, prumerneHodnoty, rulerD, -1, ref first1);
                            AddHarmUiMax(report, ref sy, prumerneHodnoty, rulerD);
                            AddHarmIiMax(report, ref sy, prumerneHodnoty, rulerD, -1, ref first1);
                        }

                        if (SHarmEnabled)
                        {
                            // Subharmonic averages and maxima, for voltage in V and current in A.
                            AddSHarm(report, ref sy, prumerneHodnoty, rulerD, PrumerneHodnoty.EValues.SHarmU, "SHarmU avg ", "V");
                            AddSHarm(report, ref sy, prumerneHodnoty, rulerD, PrumerneHodnoty.EValues.SHarmI, "SHarmI avg ", "A");
                            AddSHarmMax(report, ref sy, prumerneHodnoty, rulerD, PrumerneHodnoty.EValues.SHarmU, "SHarmU max ", "V");
                            AddSHarmMax(report, ref sy, prumerneHodnoty, rulerD, PrumerneHodnoty.EValues.SHarmI, "SHarmI max ", "A");
                        }

                        // The same measurement key is used for the column dictionary lookup and
                        // for every plugin call.
                        SmpMeasNameDB smpMeasName = device.MN;

                        // Throws KeyNotFoundException if the measurement was not in listD during
                        // the first pass, which ends the report through the catch.
                        List<ArchProps> ap = archPropDic[smpMeasName];

                        for (i = 0; i < pluginsCount; i++)
                        {
                            // Each plugin draws over the same sub-interval range and the ArchNum 0
                            // columns chosen earlier. A null result adds nothing.
                            controlList = plugins[i].Do(smpMeasName, range, ap, DS, null, co, session, false);

                            if (controlList != null)
                            {
                                Boolean first51 = true;

                                // Every control a plugin returns is converted through GetXRControl
                                // and placed one after another.
                                foreach (Control xr in controlList)
                                {
                                    // Only the first control of each plugin is wrapped in a
                                    // 650-wide panel together with the plugin name as a title.
                                    // Later controls are placed straight in the detail band.
                                    if (first51)
                                    {
                                        XRPanel xRPanel = new XRPanel();
                                        // The panel is 650 wide. Its height starts at 5 and grows
                                        // by the height of the title and first chart laid out
                                        // inside it.
                                        xRPanel.WidthF = 650;
                                        xRPanel.HeightF = 5;
                                        // The assignment inside the argument moves sy down by 10
                                        // before the panel is placed.
                                        xRPanel.LocationF = new DevExpress.Utils.PointFloat(0, sy += 10);

                                        var xrPanel = xRPanel;

                                        report.Detail.Controls.Add(xrPanel);

                                        // The title and the first chart are laid out inside the
                                        // panel starting from 0. Their height is then added to
                                        // both the panel and sy.
                                        float titleH = 0f;

                                        // pluginsI[i] describes the same plugin as plugins[i], so
                                        // the title always names the chart that follows.
                                        xrPanel.Controls.Add(Report_UT.CreateLabel(pluginsI[i].Name, TextAlignment.MiddleCenter, ref titleH));

                                        first51 = false;

                                        // GetXRControl is given a 650 by 315 box and titleH by
                                        // reference. It places the chart below the title inside
                                        // the panel and moves titleH past the chart.
                                        XRControl item = Report_UT.GetXRControl(xr, 650, 315, ref titleH);

                                        xrPanel.Controls.Add(item);

                                        // Example: if the title takes 20 and the chart 315, titleH
                                        // ends at 335, the panel reaches 340 and sy moves on by
                                        // 335.
                                        xrPanel.HeightF += titleH;

                                        sy += titleH;
                                    }
                                    else
                                    {
                                        // Later controls go straight into the detail band at sy,
                                        // outside the panel, and each one moves sy on by its own
                                        // height.
                                        XRControl item = Report_UT.GetXRControl(xr, 650, 315, ref sy);

                                        report.Detail.Controls.Add(item);
                                    }
                                }
                            }

                            // Called after every plugin, including ones that returned nothing, to
                            // release memory held by the generated charts.
                            GC.Collect();
                        }

                        // A block with no tables from this device hides this sub-report. The
                        // continue then moves on to the next device, so later devices and intervals
                        // are still processed. SomethingToShow is not reset per device, so this applies only
                        // while nothing has been shown yet.
                        if (!SomethingToShow)
                        {
                            // The sub-report stays in the master report but is hidden. Its height
                            // is not added to Ry.
                            report.Visible = false;
                            continue;
                        }

                        // Adds this block's height to the running page position that decides the
                        // next page break.
                        Ry += sy;
                        // Ry tracks the position within the current page. Example: with a page
                        // height of 1000, Ry 900 plus sy 300 gives 200.
                        Ry %= Report_UT.PageHeight;
                    }

                    // The next interval starts exactly where this one ended, so intervals neither
                    // overlap nor leave gaps.
                    rozsahStart = rozsahKoniec;
                    
                } while (rozsahStart < rozsahEnd);

                // first stays false when no device had any rows in any interval, so the user gets
                // a "no data" message instead of an empty section.
                if (!first)
                {
                    // Reached only when the loop ran to the end without cancellation and no device
                    // had rows in any interval.
                    errsMsgs.Add(global::Resources.GlobalTR.StatisticalAnalysis + "\r\n" + global::Resources.GlobalTR.ThereIsNoRequiredDataToCreateReport);
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the class's log member. The caller receives only the
                // generic text added next.
                log.Error(ex);
                // Same title line as the no-data message, followed by the generic error text
                // instead.
                errsMsgs.Add(global::Resources.GlobalTR.StatisticalAnalysis + "\r\n" + global::Resources.GlobalTR.AnErrorOccurred);
            }
        }
    }
}
