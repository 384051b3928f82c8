/*
 * Builds an energy-consumption report. Each selected quantity setting is expanded into concrete
 * archive column descriptors, and every row of every qualifying archive record is fed through one
 * MoneyEnergyCalc per descriptor. The results go into time-bucketed rows shared across records,
 * plus one grand-total row. CreateReport drives the whole process: FindInterval and GetMoney
 * supply its bucketing and pricing, AddSummaryTable and AddTableByTimeSumRecords turn the rows
 * into tables, and CreatePoints, AddGraf and CreateGraf turn them into stacked bar charts in a
 * second, connected report. The DDescription objects collected while totalling are the shared link
 * between these steps, and each table or chart builder rewrites their CurID to map values onto its
 * own columns or series. The lastControl field remembers the last table cell drawn, so its print
 * event can tell the chart report on which page to continue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
 
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using ENVIS.Model;

using Resources;

namespace ENVIS.Facade
{
    /// <summary>
    /// Report plugin registered under localized names. The setting panel supplies the quantities,
    /// interval and table and chart options that CreateReport reads when the report is generated.
    /// </summary>
    [PluginDesc("Energy Consumption", "Create Energy Consumption report."),
    PluginDesc("cs", "Spotřeba energie", "Vytvoří report spotřeby energie"),
    PluginDesc("de", "Energieverbrauch", "Create Energy Consumption report.")]
    public class EnergyReportN : IReportPlugin
    {
        /// <summary>
        /// Get Setting Panel for the Report.
        /// </summary>
        public QUADETOR.GUILib.TT.Reports.ReportPage SettingPanel
        {
            // The panel is created on first access and then kept. CreateReport therefore reads the
            // settings from the same panel instance the user edited.
            get
            {
                if (settingPanel == null) { settingPanel = new EnergyReportNSettingPanel(); }
                return settingPanel;
            }
        }
        /// <summary>
        /// Backing field for SettingPanel; it stays null until the property is first read.
        /// </summary>
        private EnergyReportNSettingPanel settingPanel;

        /// <summary>
        /// Create Report for all records or no records.
        /// If Panel == null Measurements boxes is for all or no records.
        /// </summary>
        /// <param name="records">List of font.Data.SmpMeasureNameDB</param>
        /// <param name="range">DateRange for selected records from font.Data.</param>
        /// <param name="interval">ReportInterval for report table numer</param>
        /// <returns>Returns XtraSubreport with report or null.</returns>
        public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range,
            IDataSource ds, IDisposable session, QUADETOR.Structures.ReportInterval interval, IOperationManager opManager)
        {
            // Only records whose identifyDB reports a universal archive take part. If none of the
            // records qualifies, no subreport is built and the method returns null.
            bool anyRec = false;
            foreach (SmpMeasNameDB rec in records)
            {
                if (rec.identifyDB.IsUniArch)
                {
                    anyRec = true;
                    break;
                }
            }
            if (!anyRec) { return null; }

            EnergyReportNSetting set;
            // If the panel holds no EnergyReportNSetting, the defaults of a new
            // EnergyReportNSetting(null) are used instead, so the rest of the method always has a
            // setting object.
            set = SettingPanel.setting as EnergyReportNSetting;
            if (set == null) { set = new EnergyReportNSetting(null); }

            QUADETOR.Structures.ReportInterval iTable = QUADETOR.Structures.ReportInterval.GetByValue(set.Interval);
            // The interval chosen in the settings is only a starting point. FindInterval may
            // replace it with a neighbouring entry that cuts one division period into between 3
            // and 199 buckets.
            iTable = FindInterval(iTable, interval, range); // pokusi se najit nejvhodnejsi interval dle zadaneho rozsahu dat a rozdeleni grafu

            // When the table interval is a day-mode one (zohlDP), the per-period tables and charts
            // are skipped and only the summary table is produced. When the division itself is
            // day-mode (zohlDP2), tables and charts cover the whole range in one piece instead of
            // one per division period.
            bool zohlDP = iTable.Value == QUADETOR.Structures.ReportIntervalEnum.DayNT || iTable.Value == QUADETOR.Structures.ReportIntervalEnum.DayVT; // zohlednovat intervalove zaznamy v datech podle denniho rezimu nebo ne
            bool zohlDP2 = interval.Value == QUADETOR.Structures.ReportIntervalEnum.DayNT || interval.Value == QUADETOR.Structures.ReportIntervalEnum.DayVT;

            // Each selected setting is expanded below into one or more copies. Every copy keeps
            // the source's options and receives a running ID, a trName (often holding a {0}
            // placeholder) and a prName column name. Later code treats each copy as an independent
            // quantity.
            QuantSetting[] quantsInp = set.GetSelectedQuants();

            List<QuantSetting> quantsList = new List<QuantSetting>();
            string convType = null;
            int id = 0;
            foreach (QuantSetting qi in quantsInp)
            {
                string m = qi.Name;
                
                // "Rq" expands into four descriptors, one per quadrant, in the fixed order +Ri,
                // +Rc, -Rc, -Ri.
                if (m == "Rq")
                {
                    quantsList.Add(new QuantSetting(qi) { Name = "+Ri", trName = "T{0}/Rq_+Ri_C", prName = "T/Rq_+Ri_C", ID = id++ });
                    quantsList.Add(new QuantSetting(qi) { Name = "+Rc", trName = "T{0}/Rq_+Rc_C", prName = "T/Rq_+Rc_C", ID = id++ });
                    quantsList.Add(new QuantSetting(qi) { Name = "-Rc", trName = "T{0}/Rq_-Rc_C", prName = "T/Rq_-Rc_C", ID = id++ });
                    quantsList.Add(new QuantSetting(qi) { Name = "-Ri", trName = "T{0}/Rq_-Ri_C", prName = "T/Rq_-Ri_C", ID = id++ });
                }
                else if (m == "Rq (phases)")
                {
                    string ph;
                    // Nine phases times four quadrants give 36 descriptors. Because string.Format
                    // is given 0 here, the tariff part of trName is fixed to T0, e.g.
                    // "T0/Rq_+Ri1_C" for phase 1.
                    for (int i = 1; i <= 9; i++)
                    {
                        ph = i.ToString();
                        quantsList.Add(new QuantSetting(qi) { Name = "+Ri" + ph, trName = string.Format("T{0}/Rq_+Ri{1}_C", 0, ph), prName = "T/Rq_+Ri" + ph + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = "+Rc" + ph, trName = string.Format("T{0}/Rq_+Rc{1}_C", 0, ph), prName = "T/Rq_+Rc" + ph + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = "-Rc" + ph, trName = string.Format("T{0}/Rq_-Rc{1}_C", 0, ph), prName = "T/Rq_-Rc" + ph + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = "-Ri" + ph, trName = string.Format("T{0}/Rq_-Ri{1}_C", 0, ph), prName = "T/Rq_-Ri" + ph + "_C", ID = id++ });
                    }
                }
                else if (m == "Rq (tariffs)")
                {
                    string tar;
                    // Eight tariffs times four quadrants give 32 descriptors. UsedTariff carries
                    // the zero-based tariff index (0 to 7) and trName stays null, so only prName
                    // names the column.
                    for (int i = 0; i < 8; i++)
                    {
                        tar = "T" + (i + 1).ToString();
                        quantsList.Add(new QuantSetting(qi) { Name = tar + ".+Ri", trName = null, prName = tar + "/Rq_+Ri_C", UsedTariff = i, ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = tar + ".+Rc", trName = null, prName = tar + "/Rq_+Rc_C", UsedTariff = i, ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = tar + ".-Rc", trName = null, prName = tar + "/Rq_-Rc_C", UsedTariff = i, ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = tar + ".-Ri", trName = null, prName = tar + "/Rq_-Ri_C", UsedTariff = i, ID = id++ });
                    }
                }
                else
                {
                    // ALT formats the chosen alt pattern with its two slots and returns it as a
                    // one-element array, or null when no pattern applies. convType is assigned
                    // only in the four matching branches below; any other name keeps the value it
                    // already had, which is null until the first match.
                    string alt; // alternativni nazev pro CR
                    string[] ALT(string tr, string kb) { if (alt != null) { return new string[] { string.Format(alt, tr, kb) }; } return null; }

                    // Trace: for a name containing "EP+", ALT("{0}", "1") formats
                    // "T{0}/+A_+A{1}_C" into "T{0}/+A_+A1_C", keeping a {0} placeholder. ALT("",
                    // "1") gives "T/+A_+A1_C".
                    if (m.Contains("EP+")) { alt = "T{0}/+A_+A{1}_C"; convType = "+A"; }
                    else if (m.Contains("EP-")) { alt = "T{0}/-A_-A{1}_C"; convType = "-A"; }
                    else if (m.Contains("EQL")) { alt = "T{0}/+R-R_+R{1}_C"; convType = "+R"; }
                    else if (m.Contains("EQC")) { alt = "T{0}/+R-R_-R{1}_C"; convType = "-R"; }
                    else { alt = null; }

                    // A leading '∑' is stripped, and the remaining name is tried under seven
                    // prefixes (9, 8, 7, 6, 5, 4, 2). All seven share the Name convType + "x", and
                    // only the 4 variant carries alternative names.
                    if (m[0] == '∑')
                    {
                        m = m.Remove(0, 1);
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "9E_T{0}9_" + m + "_C", prName = "9E_9" + m + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "8E_T{0}8_" + m + "_C", prName = "8E_8" + m + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "7E_T{0}7_" + m + "_C", prName = "7E_7" + m + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "6E_T{0}6_" + m + "_C", prName = "6E_6" + m + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "5E_T{0}5_" + m + "_C", prName = "5E_5" + m + "_C", ID = id++ });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "4E_T{0}4_" + m + "_C", prName = "4E_4" + m + "_C", ID = id++, trNameAlt = ALT("{0}", "x"), prNameAlt = ALT("", "x") });
                        quantsList.Add(new QuantSetting(qi) { Name = convType + "x", trName = "2E_T{0}2_" + m + "_C", prName = "2E_2" + m + "_C", ID = id++ });
                    }
                    else if (m.Contains("phases"))
                    {
                        // The sign at m[2] is moved behind the phase number. Trace: "EP+ (phases)"
                        // becomes "EP+", loses its last character to give "EP", and sets pm = "+".
                        // Phase 1 then gets trName "Phase 1_T{0}_EP1+_C". Without a sign, pm is
                        // null and concatenates as nothing.
                        m = m.Replace(" (phases)", "");
                        string pm;
                        if (m[2] == '+') { m = m.Remove(m.Length - 1); pm = "+"; }
                        else if (m[2] == '-') { m = m.Remove(m.Length - 1); pm = "-"; }
                        else { pm = null; }
                        // Nine entries follow, one per phase 1 to 9. They differ only in the digit
                        // placed into Name, trName, prName and the alternative names.
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "1",
                            trName = "Phase 1_T{0}_" + m + "1" + pm + "_C",
                            prName = "Phase 1_" + m + "1" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "1"),
                            prNameAlt = ALT("", "1")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "2",
                            trName = "Phase 2_T{0}_" + m + "2" + pm + "_C",
                            prName = "Phase 2_" + m + "2" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "2"),
                            prNameAlt = ALT("", "2")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "3",
                            trName = "Phase 3_T{0}_" + m + "3" + pm + "_C",
                            prName = "Phase 3_" + m + "3" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "3"),
                            prNameAlt = ALT("", "3")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "4",
                            trName = "Phase 4_T{0}_" + m + "4" + pm + "_C",
                            prName = "Phase 4_" + m + "4" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "4"),
                            prNameAlt = ALT("", "4")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "5",
                            trName = "Phase 5_T{0}_" + m + "5" + pm + "_C",
                            prName = "Phase 5_" + m + "5" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "5"),
                            prNameAlt = ALT("", "5")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "6",
                            trName = "Phase 6_T{0}_" + m + "6" + pm + "_C",
                            prName = "Phase 6_" + m + "6" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "6"),
                            prNameAlt = ALT("", "6")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "7",
                            trName = "Phase 7_T{0}_" + m + "7" + pm + "_C",
                            prName = "Phase 7_" + m + "7" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "7"),
                            prNameAlt = ALT("", "7")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "8",
                            trName = "Phase 8_T{0}_" + m + "8" + pm + "_C",
                            prName = "Phase 8_" + m + "8" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "8"),
                            prNameAlt = ALT("", "8")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType + "9",
                            trName = "Phase 9_T{0}_" + m + "9" + pm + "_C",
                            prName = "Phase 9_" + m + "9" + pm + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", "9"),
                            prNameAlt = ALT("", "9")
                        });
                    }
                    else if (m.Contains("tariffs"))
                    {
                        // Eight per-tariff descriptors follow, with UsedTariff 0 to 7 and trName
                        // null. With the EP+ pattern, ALT("1", "") yields prNameAlt "T1/+A_+A_C"
                        // for the first one.
                        m = m.Replace(" (tariffs)", "");
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T1." + convType,
                            trName = null,
                            prName = "T1_T1." + m + "_C",
                            UsedTariff = 0,
                            ID = id++,
                            prNameAlt = ALT("1", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T2." + convType,
                            trName = null,
                            prName = "T2_T2." + m + "_C",
                            UsedTariff = 1,
                            ID = id++,
                            prNameAlt = ALT("2", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T3." + convType,
                            trName = null,
                            prName = "T3_T3." + m + "_C",
                            UsedTariff = 2,
                            ID = id++,
                            prNameAlt = ALT("3", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T4." + convType,
                            trName = null,
                            prName = "T4_T4." + m + "_C",
                            UsedTariff = 3,
                            ID = id++,
                            prNameAlt = ALT("4", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T5." + convType,
                            trName = null,
                            prName = "T5_T5." + m + "_C",
                            UsedTariff = 4,
                            ID = id++,
                            prNameAlt = ALT("5", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T6." + convType,
                            trName = null,
                            prName = "T6_T6." + m + "_C",
                            UsedTariff = 5,
                            ID = id++,
                            prNameAlt = ALT("6", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T7." + convType,
                            trName = null,
                            prName = "T7_T7." + m + "_C",
                            UsedTariff = 6,
                            ID = id++,
                            prNameAlt = ALT("7", "")
                        });
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = "T8." + convType,
                            trName = null,
                            prName = "T8_T8." + m + "_C",
                            UsedTariff = 7,
                            ID = id++,
                            prNameAlt = ALT("8", "")
                        });
                    }
                    else
                    {
                        // Any other name maps to a single descriptor whose trName carries the {0}
                        // placeholder twice, once in the prefix and once in the name part.
                        quantsList.Add(new QuantSetting(qi)
                        {
                            Name = convType,
                            trName = "T{0}_T{0}." + qi.Name + "_C",
                            prName = qi.Name + "_C",
                            ID = id++,
                            trNameAlt = ALT("{0}", ""),
                            prNameAlt = ALT("", "")
                        });
                    }
                }
            }
            // From here on, quantsInp is the expanded list, and its positions line up with the
            // MECs array created next.
            quantsInp = quantsList.ToArray();

            int quantsCount = quantsInp.Length;
            // One calculator per expanded descriptor. The calculators are created once and reset
            // for each record, so they never carry values between records.
            MoneyEnergyCalc[] MECs = new MoneyEnergyCalc[quantsCount];
            for (int i = 0; i < quantsCount; i++)
            {
                MECs[i] = new MoneyEnergyCalc(quantsInp[i]);
            }

            // MECsR is the subset of MECs that accepts the concrete row type currently being read.
            // Only these calculators take archive rows.
            List<MoneyEnergyCalc> MECsR = null; // potrebne pro aktualni archiv
            Type actRecordType = null;  // typ aktualniho zaznamu

            // MSTime is the archive time at which the next price configuration takes effect.
            // MaxValue means no further switch is pending.
            DateTime MSTime = DateTime.MaxValue;    // cas dalsi zmeny CR 
            int iMS = 0;                            // id aktualni konfigurace s penezmi
            int lMS = 0;                            // celkovy pocet konfiguraci s penezmi
            IList<UniConfig> configs = null;        // konfigurace s penezmi
            UniConfig nextMS = null;                // dalsi konfigurace s penezmi
            string actMoney = "-";
            string lastMoney = "-";
            bool anySetMoney = false;

            // The total row is keyed with DateTime.MaxValue, and the table code recognises that
            // key to print the Total label. rows is shared by all records, so rows from different
            // records with the same interval start land in one DRow.
            DRow total = new DRow(DateTime.MaxValue);
            Dictionary<DateTime, DRow> rows = new Dictionary<DateTime, DRow>();

            // lastTimeRow is the row of the interval currently being accumulated. It also receives
            // the error values when a gap follows that interval.
            DRow lastTimeRow = null;    // radek s rozdilovymi hodnotami pro odchytavani chyb

            bool anyErr = false;    // U predchoziho zaznamu byla chyba?


            List<DDescription> descs = new List<DDescription>();    // popisy pro generovani grafu a tabulek
            DateTime errorMinTime = DateTime.MinValue;  // cas, od ktereho je povazovan zaznam za chybovy
            DateTime lastTime = DateTime.MinValue;      // cas posledniho zaznamu

            // iVals is the tolerance in seconds after an interval ends before the next archive row
            // counts as a gap. Each case is a tenth of the interval's length, e.g. 8640 s of an
            // 86400 s day or 90 s of 15 minutes; other intervals keep 600 s.
            double iVals = 600;


            switch (iTable.Value)
            {
                case QUADETOR.Structures.ReportIntervalEnum._1Hour:
                    iVals = 360;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Day:
                    iVals = 8640;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Week:
                    iVals = 7 * 8640;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Month:
                    iVals = 30 * 8640;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Quarter:
                    iVals = 90 * 8640;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Year:
                    iVals = 360 * 8640;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._15Min:
                    iVals = 90;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._1Min:
                    iVals = 6;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._10Min:
                    iVals = 60;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._2Hour:
                    iVals = 720;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._4Hour:
                    iVals = 1440;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._6Hour:
                    iVals = 2160;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum._8Hour:
                    iVals = 2880;
                    break;
            }

            RowCollection Rows;
            ArchDescriptionDB archDesc;
            double[] listMoney;

            // The opaque session is passed to the data store as an XPO session; it is null when
            // the object is not one.
            DevExpress.Xpo.Session xpoSession = session as DevExpress.Xpo.Session;
            foreach (SmpMeasNameDB srec in records)
            {
                if (!srec.identifyDB.IsUniArch) { continue; }
                // Per record, every calculator is reset and the price state is restarted, so
                // prices and currencies never leak from the previous record.
                foreach (MoneyEnergyCalc MEC in MECs) { MEC.Reset(); }
                
                MSTime = DateTime.MaxValue;
                lastMoney = "-";
                anySetMoney = false;

                for (int i = 0; i < quantsCount; i++)
                {
                    // Descriptors with ConvType 0 and Money set take their prices from the meter
                    // configuration loaded below. Every other descriptor gets its own Tariffs and
                    // Currency immediately. anySetMoney records whether configurations must be
                    // loaded at all.
                    if (quantsInp[i].ConvType == 0 && quantsInp[i].Money) { anySetMoney = true; continue; }
                    MECs[i].SetMoney(quantsInp[i].Tariffs);
                    lastMoney = quantsInp[i].Currency;
                    MECs[i].SetVals(srec, lastMoney);
                }

                if (anySetMoney)
                {
                    // The first configuration returned for the record and range supplies the
                    // opening prices. A second configuration, if present, sets MSTime, the first
                    // moment prices must change. Without any configuration, eight prices of 0.001
                    // and the currency "-" are used.
                    configs = ds.DataStore.GetConfs(srec, range, xpoSession);

                    lMS = configs.Count;
                    if (lMS > 0)
                    {
                        nextMS = configs[0];
                        lastMoney = GetMoney(nextMS, out listMoney);
                    }
                    else
                    {
                        lastMoney = "-";
                        listMoney = new double[] { 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001 };
                    }
                    if (lMS > 1)
                    {
                        nextMS = configs[1];
                        MSTime = nextMS.key.Time;
                        iMS = 1;
                    }
                    for (int i = 0; i < quantsCount; i++)
                    {
                        if (quantsInp[i].ConvType == 0 && quantsInp[i].Money)
                        {
                            MECs[i].SetMoney(listMoney);
                            MECs[i].SetVals(srec, lastMoney);
                        }
                    }
                }

                actRecordType = null;
                DateTime lastDate = DateTime.MinValue, nextDate = DateTime.MinValue;
                errorMinTime = DateTime.MaxValue;

                archDesc = ArchDescriptionDB.CreateArchiveDescription(6, srec.identifyDB);

                // The row collection is disposed by the using block once enumeration ends, whether
                // or not it ends normally.
                using (Rows = ds.GetRows(srec, archDesc, range, session, 0, false, false, true))
                {
                    foreach (UniArchiveBase aA in Rows)
                    {
                        Type itemType = aA.GetType();
                        // A change of concrete row type rebuilds MECsR from the calculators whose
                        // Set accepts the new type. It also raises anyErr, so the next flush
                        // writes through every calculator, including those that just dropped out.
                        if (itemType != actRecordType)
                        {
                            anyErr = true;
                            MECsR = new List<MoneyEnergyCalc>();
                            foreach (MoneyEnergyCalc MEC in MECs)
                            {
                                if (MEC.Set(itemType)) 
                                    MECsR.Add(MEC);
                            }
                            actRecordType = itemType;
                        }

                        DateTime actTime = aA.Time;
                        // When a row reaches MSTime, configurations are walked forward until the
                        // next switch lies after the row or none remains. The latest prices are
                        // loaded, and SetVals runs again only if the currency string changed.
                        // Example: with switches at t1 and t2 and a row after t2, both are
                        // consumed in one pass and t2's prices apply.
                        if (actTime >= MSTime)
                        {
                            actMoney = lastMoney;
                            do
                            {
                                lastMoney = GetMoney(nextMS, out listMoney);
                                iMS++;
                                if (iMS < lMS)
                                {
                                    nextMS = configs[iMS];
                                    MSTime = nextMS.key.Time;
                                }
                                else
                                {
                                    MSTime = DateTime.MaxValue;
                                    break;
                                }
                            }
                            while (actTime >= MSTime);
                            for (int i = 0; i < quantsCount; i++)
                            {
                                if (quantsInp[i].ConvType == 0 && quantsInp[i].Money)
                                {
                                    MECs[i].SetMoney(listMoney);
                                    if (lastMoney != actMoney)
                                    {
                                        MECs[i].SetVals(srec, lastMoney);
                                    }
                                }
                            }
                        }

                        // A row at or after lastDate, the UTC end of the open interval, closes
                        // that interval and opens the one the row belongs to.
                        if (actTime >= lastDate)
                        {
                            // This is the gap case: the row arrives more than iVals seconds after
                            // the open interval's end. The span from lastTime to this row is
                            // written as error values into the open row. The row's own values then
                            // go to a difference row (Rozdilovy) keyed 10 ms after the open row's
                            // time, so it sorts directly behind that row.
                            if (actTime > errorMinTime)
                            {
                                if (anyErr)
                                {
                                    foreach (MoneyEnergyCalc MEC in MECs)
                                        MEC.AddToRowERR(lastTimeRow.Data, lastTime, actTime);
                                    anyErr = false;
                                }
                                else
                                {
                                    foreach (MoneyEnergyCalc MEC in MECsR)
                                        MEC.AddToRowERR(lastTimeRow.Data, lastTime, actTime);
                                }

                                nextDate = lastTimeRow.Time.AddMilliseconds(10);    // Tick = 100ns, 10 ms je dostatecne

                                // Another record may already have created the difference row for
                                // the same interval, in which case it is reused so their values
                                // share one row.
                                if (!rows.TryGetValue(nextDate, out lastTimeRow))
                                {
                                    lastTimeRow = new DRow(nextDate) { Rozdilovy = true };
                                    rows.Add(nextDate, lastTimeRow);
                                }

                                foreach (MoneyEnergyCalc MEC in MECsR)
                                {
                                    MEC.Add(aA);
                                    MEC.AddToRow(lastTimeRow.Data);
                                }
                            }
                            else
                            {
                                // This is the normal case: the row is accumulated, then the
                                // finished interval is flushed into its row. The flush is skipped
                                // on the record's first row, where lastDate is still MinValue.
                                foreach (MoneyEnergyCalc MEC in MECsR)
                                {
                                    MEC.Add(aA);
                                }
                                if (lastDate != DateTime.MinValue)
                                {
                                    if (anyErr)
                                    {
                                        foreach (MoneyEnergyCalc MEC in MECs)
                                            MEC.AddToRow(lastTimeRow.Data);
                                        anyErr = false;
                                    }
                                    else
                                    {
                                        foreach (MoneyEnergyCalc MEC in MECsR)
                                            MEC.AddToRow(lastTimeRow.Data);
                                    }
                                    // For day-mode table intervals, lastDate is handed to
                                    // AddInterval below as MaxValue instead of the previous
                                    // interval end.
                                    if (zohlDP)
                                    {
                                        lastDate = DateTime.MaxValue;
                                    }
                                }
                            }
                            // Opens the interval containing this row. Its start in local time
                            // becomes the row key, its end is converted back to UTC to compare
                            // with archive times, and the gap threshold is set to the end plus
                            // iVals seconds.
                            nextDate = iTable.GetStartOfInterval(actTime.ToLocalTime());
                            iTable.AddInterval(nextDate, ref lastDate);
                            lastDate = lastDate.ToUniversalTime();
                            errorMinTime = lastDate.AddSeconds(iVals);

                            if (!rows.TryGetValue(nextDate, out lastTimeRow))
                            {
                                lastTimeRow = new DRow(nextDate);
                                rows.Add(nextDate, lastTimeRow);
                            }
                        }
                        else
                        {
                            // The row lies inside the open interval and is only accumulated; no
                            // row is flushed.
                            foreach (MoneyEnergyCalc MEC in MECsR)
                            {
                                MEC.Add(aA);
                            }
                        }

                        lastTime = actTime;
                    }
                }

                // After a record's last row, the open row is flushed. The record's totals are then
                // appended to the total row, which also adds a DDescription to descs for each
                // descriptor that was filled.
                foreach (MoneyEnergyCalc MEC in MECs)
                {
                    if (lastTimeRow != null)
                        MEC.AddToRow(lastTimeRow.Data);
                    MEC.AddTotalToRow(total.Data, descs);
                }
            }

            int rowCount = rows.Count;
            DRow[] data = new DRow[rowCount];
            int ir = 0;
            foreach (DRow dR in rows.Values)
            {
                data[ir++] = dR;
            }
            // Sorting by time places each difference row 10 ms after its interval row. It also
            // gives the ascending order that the per-period slicing and chart reading below depend
            // on.
            Array.Sort(data, DRow.CompareByTime);
            rows = null;

            SmpMeasNameDB lastRecord = null;
            List<SmpMeasNameDB> records_WhichIsEnough = new List<SmpMeasNameDB>();
            // descs is appended record by record, so comparing with the previous record lists each
            // record once. Each described quantity is marked as having data and collects every
            // currency string its values used.
            foreach (DDescription d in descs)   // urceni quantit ktere byli vyuzity a povedly se vyplnit
            {
                if (d.Record != lastRecord)
                {
                    lastRecord = d.Record;
                    records_WhichIsEnough.Add(lastRecord);
                }
                d.Quantity.AnyData = true;
                if (!d.Quantity.mUnits.Contains(d.MoneyS))
                    d.Quantity.mUnits.Add(d.MoneyS);
            }

            List<QuantSetting> quantsEx = new List<QuantSetting>();
            // IDs are renumbered 0..n-1 over the quantities that have data. AddSummaryTable uses
            // these numbers as column positions.
            id = 0;
            foreach (QuantSetting q in quantsInp)   // tabulky a graf, ktere nebudou prazdne
            {
                if (q.AnyData)
                {
                    quantsEx.Add(q);
                    q.ID = id++;
                }
            }

            bool anyRecex = false;

            // Universal-archive records that produced no description are collected for a warning
            // list. If none produced data, the method returns null instead of an empty report.
            List<SmpMeasNameDB> recsMiss = new List<SmpMeasNameDB>();
            foreach (SmpMeasNameDB rec in records)
            {
                if (rec.identifyDB.IsUniArch)
                {
                    if (records_WhichIsEnough.Contains(rec))
                        anyRecex = true;
                    else
                    {
                        recsMiss.Add(rec);
                    }
                }
            }

            if (!anyRecex) { return null; }

            float top = 0;
            // lastControl is cleared so a control from an earlier call cannot be wired to this
            // report's print event.
            lastControl = null;
            XtraReport_TT report = new XtraReport_TT(false, false);
            XRSubreport sr = new XRSubreport();
            sr.ReportSource = report;
            XRPanel panel;
            // The top panel holds the title, range, warnings and summary. Inside it, x is a
            // vertical position that each CreateLabel call advances.
            report.Detail.Controls.Add(panel = new XRPanel()
            {
                WidthF = 650,
                HeightF = 10,
                LocationF = new DevExpress.Utils.PointFloat(0, top += 25)
            });

            XRLabel Label, rootBookmark = null;
            float x = 0;
            rootBookmark = Report_UT.CreateLabel(GlobalTR.EnergyConsumption, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref x);
            // The title label is the root bookmark, and the table and chart bookmarks are hung
            // beneath it.
            rootBookmark.Bookmark = rootBookmark.Text;
            rootBookmark.BookmarkParent = null;
            panel.Controls.Add(rootBookmark);
            panel.Controls.Add(Report_UT.CreateLabel(range.InteliString(true), DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref x));
            
            if (recsMiss.Count > 0)
            {
                x += 8;
                Label = Report_UT.CreateLabel(GlobalTR.ThereIsNoRequiredDataToCreateReportInFollowedRecords + ":", DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref x);
                Label.BackColor = Report_UT.WarningColor;
                panel.Controls.Add(Label);
                foreach (SmpMeasNameDB r in recsMiss)
                {
                    panel.Controls.Add(Label = Report_UT.CreateLabel(r.MeasurementPath, 10, x, 650, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 
                            Report_UT.fontN, ref x));
                }
                x += 20;
            }

            AddSummaryTable(panel, ref x, total, quantsEx, records_WhichIsEnough);

            // With a day-mode table interval, nothing beyond the summary table is added.
            if (!zohlDP)
            {
                DateTime STime = DateTime.MinValue;
                DateTime ETime = DateTime.MaxValue;
                if (set.Tables)
                {
                    // For a day-mode division, one table is built per quantity (and per currency
                    // for money quantities). It spans all rows and ends with the total row.
                    if (zohlDP2)
                    {
                        foreach (QuantSetting q in quantsEx)
                        {
                            if (q.Money)
                            {
                                foreach (string mUnit in q.mUnits)
                                {
                                    AddTableByTimeSumRecords(report, ref top, q, mUnit, descs, set.TotalDetail, data, total, iTable, ref rootBookmark);
                                }
                            }
                            else
                                AddTableByTimeSumRecords(report, ref top, q, null, descs, set.TotalDetail, data, total, iTable, ref rootBookmark);
                        }
                    }
                    else
                    {
                        // Otherwise a set of tables is built per division period. STime and ETime
                        // start at the period containing the range start, and each pass moves them
                        // forward by one division until STime passes the range end.
                        STime = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
                        DateTime RETime = range.DateMax.ToLocalTime();
                        ETime = RETime;
                        interval.AddInterval(STime, ref ETime);
                        int ie = 0;
                        int ib;
                        DateRange mDR = new DateRange();

                        do
                        {
                            mDR.DateMin = STime;
                            mDR.DateMax = ETime;

                            // Climbs back from the previous period's label to the Tables label, so
                            // each period's bookmark becomes a sibling under Tables rather than a
                            // child of the previous period.
                            if (rootBookmark.Text != GlobalTR.Tables && rootBookmark.BookmarkParent != null)
                            {
                                rootBookmark = rootBookmark.BookmarkParent as XRLabel;
                            }

                            // Finds the slice [ie, ib) of rows earlier than ETime. Because data is
                            // sorted and ie carries over from the previous period, each row is
                            // placed in one period only.
                            for (ib = ie; ib < rowCount; ib++)
                            {
                                if (data[ib].Time >= ETime)
                                    break;
                            }

                            foreach (QuantSetting q in quantsEx)
                            {
                                if (q.Money)
                                {
                                    foreach (string mUnit in q.mUnits)
                                    {
                                        AddTableByTimeSumRecords(report, ref top, q, mUnit, descs, set.TotalDetail, data, null, iTable, ref rootBookmark, ie, ib, mDR);
                                    }
                                }
                                else
                                    AddTableByTimeSumRecords(report, ref top, q, null, descs, set.TotalDetail, data, null, iTable, ref rootBookmark, ie, ib, mDR);
                            }

                            ie = ib;
                            STime = ETime;
                            interval.AddInterval(ETime, ref ETime);
                        }
                        while (STime < RETime);
                    }
                //end table
                }
                // Charts go into a separate report. set.Charts is the number of charts stacked on
                // one page and divides the printable height between them; one chart per page
                // switches to landscape.
                if (set.Charts > 0 && quantsEx.Count > 0)
                {   // graf (23.11.09)
                    top = 0;
                    XtraReport_TT report2 = new XtraReport_TT(false, true); // graf report
                    report2.Margins = new System.Drawing.Printing.Margins(22, 22, 22, 22);
                    report2.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
                    if (set.Charts == 1)
                        report2.Landscape = true;
                    float sw = report2.PageWidth - report2.Margins.Left - report2.Margins.Right;
                    float sh = report2.PageHeight - report2.Margins.Top - report2.Margins.Bottom - 22;

                    sh = sh / set.Charts;

                    report2.PageNumbers();
                    // The chart report is linked to the main report, and its starting page is
                    // filled in later by lastControl_PrintOnPage.
                    report.connectedReport = new ConnectedReport(report2);

                    // grData is built once per quantity: one GrafData for energy and one per
                    // currency for money. Period charts then cut slices from it.
                    List<GrafData> grData = new List<GrafData>();   // data pro graf

                    foreach (QuantSetting q in quantsEx)
                    {
                        if (q.Money)
                        {
                            foreach (string mUnit in q.mUnits)
                            {
                                CreatePoints(q, mUnit, descs, data, iTable, grData);
                            }
                        }
                        else
                            CreatePoints(q, null, descs, data, iTable, grData);
                    }

                    XRLabel bookmark = null;
                    XRLabel bookmarkGlob;
                    report2.Detail.Controls.Add(bookmarkGlob = Report_UT.CreateLabel(GlobalTR.Graphs, 0, top, sw, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Report_UT.fontL));
                    bookmarkGlob.BookmarkParent = null;
                    // The global chart bookmark joins the report title and "Graphs" with "$$$",
                    // the same form AddGraf uses when it is given no root label.
                    bookmarkGlob.Bookmark = GlobalTR.EnergyConsumption + "$$$" + GlobalTR.Graphs;
                    if (zohlDP2)
                    {
                        // With a day-mode division, each chart covers its own full data span,
                        // because AddGraf with all set ignores STime and ETime.
                        foreach (GrafData d in grData)
                        {
                            AddGraf(d, report2, iTable, STime, ETime, sw, sh, ref top, true, bookmarkGlob, ref bookmark);
                        }
                    }
                    else
                    {
                        // Otherwise charts are drawn per division period, and bookmark is reset so
                        // each period gets its own range label. GrafData.lastP carries the reading
                        // position between periods, so periods must be processed in ascending
                        // order.
                        STime = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
                        DateTime RETime = range.DateMax.ToLocalTime();
                        ETime = RETime;
                        interval.AddInterval(STime, ref ETime);

                        do
                        {
                            bookmark = null;
                            foreach (GrafData d in grData)
                            {
                                AddGraf(d, report2, iTable, STime, ETime, sw, sh, ref top, false, bookmarkGlob, ref bookmark);
                            }

                            STime = ETime;
                            interval.AddInterval(ETime, ref ETime);
                        }
                        while (STime < RETime);
                    }
                    
                    // The last table cell's print event passes its page number to the connected
                    // chart report.
                    if (lastControl != null)
                    {
                        lastControl.PrintOnPage += new PrintOnPageEventHandler(lastControl_PrintOnPage);
                    }
                }
            }
            return sr;
        }

        /// <summary>
        /// Finds the interval, starting at the selected one, that splits the division into a sensible number of parts.
        /// </summary>
        public QUADETOR.Structures.ReportInterval FindInterval(QUADETOR.Structures.ReportInterval subinterval, QUADETOR.Structures.ReportInterval Division, DateRange range)
        {
            // The candidate list is shared with the setting panel. Its order decides the search
            // below.
            QUADETOR.Structures.ReportInterval[] intervals = EnergyReportNSettingPanel.intervals;
            DateTime from = range.DateMin.ToLocalTime();
            DateTime to = range.DateMax.ToLocalTime();
            // For a non-day-mode division, from and to are replaced by one full division period
            // starting at a fixed reference date. The choice then depends only on the division
            // type, not on the selected range. For day-mode divisions, the real range is measured.
            if (Division.Value != QUADETOR.Structures.ReportIntervalEnum.DayNT && Division.Value != QUADETOR.Structures.ReportIntervalEnum.DayVT)
            {
                from = Division.GetStartOfInterval(new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Local));
                Division.AddInterval(from, ref to);
            }

            int count = intervals.Length;
            int start;
            // Locates the requested interval among the candidates. If it is not in the list, the
            // search starts at index 2.
            for (start = 0; start < count; start++)
            {
                if (intervals[start] == subinterval)
                    break;
            }
            if (start == count) { start = 2; }

            int parts;
            // Later candidates are tried first, then earlier ones, and the first whose
            // GetIntervals count lies between 3 and 199 wins. A count of 24 is accepted, while 2
            // or 200 are not. Year is returned when no candidate fits.
            for (int i = start; i < count; i++)
            {
                parts = intervals[i].GetIntervals(from, to);
                if (parts > 2 && parts < 200)
                    return intervals[i];
            }
            for (int i = start - 1; i >= 0; i--)
            {
                parts = intervals[i].GetIntervals(from, to);
                if (parts > 2 && parts < 200)
                    return intervals[i];
            }
            return QUADETOR.Structures.ReportInterval.Year;
        }

        /// <summary>
        /// Reads the tariff prices and the currency code from the meter configuration.
        /// </summary>
        private string GetMoney(UniConfig cfg, out double[] MoneyTable)
        {
            // The stored configuration description and data are loaded into UniversalConfigs, and
            // the "Elmeter" section is located.
            UniversalConfigs configs = new UniversalConfigs();
            configs.SetConfigDescription(new ByteArray(cfg.Description.Data));
            configs.SetConfigData(new ByteArray(cfg.Data.Data));
            int ic = configs.GetConfIC("Elmeter");
            // Eight "CR" values are read, defaulting to zeros, and each is divided by 1000, e.g.
            // 2500 gives 2.5 per unit. The currency code is converted from the "CurCode" bytes,
            // with a fixed three-byte default when the value is missing.
            float[] cr = configs.GetValue<float[]>(ic, "CR", new float[8]);
            MoneyTable = new double[8];
            for (int i = 0; i < 8; i++)
            {
                MoneyTable[i] = cr[i] / 1000d;
            }
            return QUADETORConvert.BytesToString(configs.GetValue<byte[]>(ic, "CurCode", new byte[] { 36, 0, 0 }));
        }

        /// <summary>
        /// Holds one chart's title and its paired series. lastP keeps, per series, the index where
        /// the next period's slice resumes. sTime and eTime give the span of all points.
        /// </summary>
        class GrafData
        {
            public string Title;
            public SeriesPointCollection[] Points;
            public int[] lastP;
            public DateTime sTime;
            public DateTime eTime;
            public GrafData(string Title, SeriesPointCollection[] Points, DateTime sTime, DateTime eTime)
            {
                this.Title = Title;
                this.Points = Points;
                lastP = new int[Points.Length];
                this.sTime = sTime;
                this.eTime = eTime;
            }
        }

        /// <summary>
        /// Metoda pro vytvoreni dat do grafu.
        /// </summary>
        private void CreatePoints(QuantSetting qset, string mUnit, List<DDescription> descs, DRow[] data, QUADETOR.Structures.ReportInterval interval, List<GrafData> grData)
        {
            // A money quantity gets one chart per currency, so only descriptions with the matching
            // currency take part.
            bool money = qset.Money;

            int curCount = 0;
            List<DDescription> curDescs = new List<DDescription>();
            foreach (DDescription d in descs)
            {
                if (d.Quantity == qset)
                {
                    if (!money || d.MoneyS == mUnit)
                    {
                        curDescs.Add(d);
                        d.CurID = curCount;
                        // Matching descriptions get even IDs 0, 2, 4 and so on. The even series
                        // holds normal interval values and the odd series after it holds gap
                        // values. All other descriptions get -1 and are skipped.
                        curCount = curCount + 2;
                        continue;
                    }
                }
                d.CurID = -1;
            }

            // Without matching descriptions, no chart data is added for this quantity and unit.
            if (curCount == 0) { return; }

            string unit = qset.Unit;
            string eUnit = qset.GetPrefix() + unit;
            double div = qset.GetDiv();
            bool energy = qset.Energy;

            // Separate series sets are built for money and for energy, and both exist when both
            // flags are set.
            SeriesPointCollection[] SeriesPoints = money ? InitSeries(curDescs) : null;
            SeriesPointCollection[] SeriesPointsE = energy ? InitSeries(curDescs) : null;

            DateTime actDate = DateTime.MinValue;
            DateTime sTime = DateTime.MinValue;
            DateTime eTime = DateTime.MinValue;

            DateTime arDate = DateTime.MinValue;

            int dataCount = data.Length;
            if (dataCount > 0)
            {
                sTime = data[0].Time;
                eTime = sTime;
            }

            for (int i = 0; i < dataCount; i++)
            {
                DRow dR = data[i];
                actDate = dR.Time;
                // A difference row's value covers the gap from DV.From to DV.To. Its row time
                // minus 10 ms is the start of the interval before the gap, and points are placed
                // from there. The value is spread over the intervals the gap touches in proportion
                // to the days each one covers.
                if (dR.Rozdilovy)
                {
                    actDate = actDate.AddMilliseconds(-10); // Tick = 100ns, 10 ms je dostatecne
                    foreach (DValueRange DV in dR.Data)
                    {
                        curCount = DV.Desc.CurID;
                        if (curCount >= 0)
                        {
                            curCount++;

                            // Worked example: a gap from S+12 h to S+60 h holding 48 units (div 1)
                            // with daily intervals starting at S. That is 2 days at 24 per day, so
                            // the points are 12 at S, 24 at S+1 day and 12 at S+2 days, totalling
                            // 48.
                            double days = (DV.To - DV.From).TotalDays;

                            double do_T = DV.Money / days;
                            double de_T = DV.Value / div / days;
                            DateTime RDAte = DV.From.ToLocalTime();

                            DateTime MRDate = DV.To.ToLocalTime();
                            DateTime rDate;
                            double dayC;
                            rDate = actDate;
                            arDate = actDate;
                            while (true)
                            {
                                // Each step advances one interval, capped at the gap end. dayC
                                // measures from the previous step's end, or from DV.From on the
                                // first step.
                                interval.AddInterval(rDate, ref rDate);
                                if (rDate > MRDate)
                                    rDate = MRDate;
                                dayC = (rDate - RDAte).TotalDays;

                                if (money)
                                    AddPoint(SeriesPoints[curCount], arDate, do_T * dayC);

                                if (energy)
                                    AddPoint(SeriesPointsE[curCount], arDate, de_T * dayC);

                                if (rDate >= MRDate)
                                    break;

                                arDate = rDate;
                                RDAte = rDate;
                            }
                            eTime = arDate;
                        }
                    }
                }
                else
                {
                    // An ordinary row puts each matching value straight into the even series at
                    // the row's interval start.
                    foreach (DValue DV in dR.Data)
                    {
                        curCount = DV.Desc.CurID;
                        if (curCount >= 0)
                        {
                            eTime = actDate;
                            if (money)
                                SeriesPoints[curCount].Add(new SeriesPoint(actDate, DV.Money));

                            if (energy)
                                SeriesPointsE[curCount].Add(new SeriesPoint(actDate, DV.Value / div));
                        }
                    }
                }
            }

            // The energy chart is added before the money chart. Both titles have the form "name
            // [unit]".
            if (energy)
            {
                grData.Add(new GrafData(qset.Name + " [" + eUnit + "]", SeriesPointsE, sTime, eTime));
            }

            if (money)
            {
                grData.Add(new GrafData(qset.Name + " [" + mUnit + "]", SeriesPoints, sTime, eTime));
            }
        }

        /// <summary>
        /// Metoda pro vkladani grafu do reportu.
        /// </summary>
        private void AddGraf(GrafData data, XtraReport_TT report, QUADETOR.Structures.ReportInterval interval,
            DateTime sTime, DateTime eTime, float w, float h, ref float y, bool all, XRLabel rootBookmark, ref XRLabel bookmark)
        {
            XRLabel Label;
            int j;
            string btxt;

            if (all)
            {
                // With all set, a single chart covers the whole data span. The bookmark is the
                // title without its unit: Remove(j - 1) also drops the space before '[', so "Name
                // [unit]" becomes "Name".
                btxt = data.Title;
                Label = Report_UT.CreateLabel(btxt, 0, y, w, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, Report_UT.fontL);
                j = btxt.LastIndexOf('[');
                if (j > 0)
                {
                    btxt = data.Title.Remove(j - 1);
                }
                Label.Bookmark = rootBookmark == null ? GlobalTR.EnergyConsumption + "$$$" + btxt : btxt;
                Label.BookmarkParent = rootBookmark;
                report.Detail.Controls.Add(Label);

                CreateGraf(report, w, h, ref y, data.Points, interval, data.sTime, data.eTime);
                return;
            }

            //Aktualni data
            SeriesPointCollection[] Points = data.Points;
            int pl = Points.Length;
            SeriesPointCollection[] gPoints = new SeriesPointCollection[pl];

            int[] lastP = data.lastP;

            int l; // delka aktualni adresy
            int i; // zvolena adresa
            SeriesPointCollection me;   // plne body grafu
            SeriesPointCollection ne;   // nove body grafu
            SeriesPoint p;              // aktualni bod grafu

            DateTime minp = DateTime.MaxValue;
            DateTime maxp = DateTime.MinValue;
            DateTime pomt = DateTime.MinValue;

            // Each series is copied into a new Series with the same name and legend flag. The
            // first loop skips points before sTime, starting at the stored position. The second
            // copies points until eTime, storing the index of the first point at or after eTime in
            // lastP for the next period. minp and maxp track the real span copied.
            for (int o = 0; o < pl; o++)
            {
                me = Points[o];
                Series ser = new Series(me.Owner.Name, ViewType.Bar);
                ser.ArgumentScaleType = ScaleType.DateTime;
                ser.ShowInLegend = me.Owner.ShowInLegend;
                ser.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                ne = ser.Points;
                gPoints[o] = ne;

                l = me.Count;
                i = lastP[o];

                for (; i < l; i++)
                {
                    pomt = me[i].DateTimeArgument;

                    if (pomt >= sTime)
                    {
                        if (pomt < minp)
                            minp = pomt;
                        break;
                    }
                }
                for (; i < l; i++)
                {
                    p = me[i];
                    pomt = p.DateTimeArgument;
                    if (pomt >= eTime) { lastP[o] = i; break; }
                    if (pomt > maxp)
                        maxp = pomt;

                    ne.Add(new SeriesPoint(pomt, p.Values[0]));
                }
            }

            string Range = new DateRange(sTime, eTime).InteliString(false);
            // One invisible label per period, with transparent text, carries the range bookmark.
            // All charts of that period hang beneath it through the ref bookmark.
            if (bookmark == null)
            {
                bookmark = Report_UT.CreateLabel("", 0, y, w, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Report_UT.fontL);
                bookmark.ForeColor = Color.Transparent;
                bookmark.Bookmark = rootBookmark == null ? GlobalTR.EnergyConsumption + "$$$" + Range : Range;
                bookmark.BookmarkParent = rootBookmark;

                report.Detail.Controls.Add(bookmark);
            }

            btxt = data.Title;

            Label = Report_UT.CreateLabel(Range + " - " + btxt, 0, y, w, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, Report_UT.fontL);
            j = btxt.LastIndexOf('[');
            if (j > 0)
            {
                btxt = data.Title.Remove(j - 1);
            }

            Label.Bookmark = btxt;
            Label.BookmarkParent = bookmark;
            report.Detail.Controls.Add(Label);

            // If the period holds no points, the axis spans the period bounds instead of the data.
            if (maxp == DateTime.MinValue || minp == DateTime.MaxValue)
            {
                minp = sTime;
                maxp = eTime;
            }
            CreateGraf(report, w, h, ref y, gPoints, interval, minp, maxp);
        }

        /// <summary>
        /// Spreading gap values can yield several values at the same time. A value at the same time
        /// as the series' last point is therefore added to that point instead of creating a second
        /// bar.
        /// </summary>
        private void AddPoint(SeriesPointCollection ser, DateTime time, double val)
        {
            int j = ser.Count - 1;
            if (j >= 0 && ser[j].DateTimeArgument == time)
            {  // sectu stejne datumy v mezivypoctech grafu, sblicuje se to v inti intervalu - mal by byt mensi, 10 ms ok
                ser[j].Values[0] += val;
            }
            else
            {
                ser.Add(new SeriesPoint(time, val));
            }
        }

        /// <summary>
        /// Builds two series per description. The even one is named after the record (cut to 58
        /// characters) and shown in the legend; the odd one is named by index, hidden from the
        /// legend, and receives gap values.
        /// </summary>
        private SeriesPointCollection[] InitSeries(List<DDescription> curDescs)
        {
            int curCount = curDescs.Count;
            SeriesPointCollection[] res = new SeriesPointCollection[curCount * 2];
            DDescription d;
            Series ser;
            for (int i = 0; i < curCount; i++)
            {
                d = curDescs[i];
                ser = new Series(CutString(d.Record.RecordAndObject, 58), ViewType.Bar);
                ser.ArgumentScaleType = ScaleType.DateTime;
                ser.ShowInLegend = true;
                ser.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                res[i * 2] = ser.Points;
                ser = new Series(i.ToString(), ViewType.Bar);
                ser.ArgumentScaleType = ScaleType.DateTime;
                ser.ShowInLegend = false;
                ser.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                res[i * 2 + 1] = ser.Points;
            }
            return res;
        }

        private string CutString(string str, int maxLen)
        {
            // Strings longer than maxLen keep maxLen - 3 characters plus "...": with 58, a
            // 70-character name becomes its first 55 characters plus three dots.
            if (str.Length <= maxLen) { return str; }
            return str.Substring(0, maxLen - 3) + "...";
        }

        /// <summary>
        /// Create SubReport with Graf.
        /// </summary>
        /// <param name="report">XtraReport_UT for graf.</param>
        /// <param name="w">Width for graf panel.</param>
        /// <param name="h">Height for graf panel.</param>
        /// <param name="y">Start position.</param>
        /// <param name="Points">Points for Graf.</param>
        /// <param name="sTime">Start Date.</param>
        /// <param name="eTime">End Date.</param>
        private void CreateGraf(XtraReport_TT report, float w, float h, ref float y, 
            SeriesPointCollection[] Points, QUADETOR.Structures.ReportInterval interval, DateTime sTime, DateTime eTime)
        {
            // The chart is wrapped in BeginInit and EndInit so its settings are applied together
            // once it has been placed in the report.
            XRChart gCh = new XRChart();
            ((System.ComponentModel.ISupportInitialize)(gCh)).BeginInit();
            gCh.LeftF = 0;
            gCh.WidthF = w;

            // The top 14 units are left for the label AddGraf places at y. y then advances by the
            // full h, so the next chart starts below this one.
            gCh.TopF = y + 14;
            gCh.HeightF = h - 14;
            y += h;

            gCh.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Right;
            gCh.Legend.AlignmentVertical = LegendAlignmentVertical.BottomOutside;
            gCh.Legend.HorizontalIndent = 2;
            gCh.Legend.Margins.All = 0;
            gCh.Legend.MarkerSize = new System.Drawing.Size(16, 16);
            gCh.Legend.Padding.All = 1;
            gCh.Legend.VerticalIndent = 2;
            gCh.Legend.Direction = LegendDirection.LeftToRight;

            TimeSpan Interval = eTime - sTime;
            bool StackedArea = false;

            // Days is the whole number of days in the span. It selects grid alignment and label
            // format: hours up to 1 day, 4-hour steps up to 3, days up to 35, weeks up to 155,
            // months up to 1825, then years.
            int Days = (int)Interval.TotalDays;

            XYDiagram Diag = new XYDiagram();
            AxisX dX = Diag.AxisX;
            Diag.AxisY.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dot;
            dX.Label.ResolveOverlappingOptions.AllowRotate = false;
            dX.Label.ResolveOverlappingOptions.AllowStagger = false;
            dX.Label.ResolveOverlappingOptions.MinIndent = 1;
            dX.DateTimeScaleOptions.ScaleMode = ScaleMode.Automatic;
            dX.MinorCount = 1;
            dX.GridLines.Visible = true;
            dX.GridLines.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dot;

            double wid = 1;

            switch (interval.Value)
            {
                // Weekly data uses the custom labels from Ch_CustomDrawAxisLabel up to 1825 days,
                // and yearly labels beyond that. The bar width of 10080 is seven days of 1440
                // minutes, matching the minute measure unit.
                case QUADETOR.Structures.ReportIntervalEnum.Week:
                    dX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Minute;
                    if (Days <= 1825)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Week;
                        gCh.CustomDrawAxisLabel += new CustomDrawAxisLabelEventHandler(Ch_CustomDrawAxisLabel);
                    }
                    else
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Year;
                        dX.Label.TextPattern = "{A:yyyy}";
                    }
                    wid = 10080;
                    break;
                case QUADETOR.Structures.ReportIntervalEnum.Month:
                    // Monthly data is measured in months, so wid stays 1 and each bar spans one
                    // month.
                    dX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Month;
                    if (Days <= 1825)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Month;
                        dX.Label.TextPattern = "{A:MMM yyyy}"; 
                    }
                    else
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Year;
                        dX.Label.TextPattern = "{A:yyyy}";
                    }
                    break;
                default:
                    dX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Minute;

                    if (Days <= 1)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Hour;
                        dX.Label.TextPattern = "{A:HH:mm}";
                    }
                    else if (Days <= 3)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Hour;
                        dX.Label.TextPattern = "{A:d.M H}h";
                        dX.DateTimeScaleOptions.GridSpacing = 4;
                    }
                    else if (Days <= 35)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Day;
                        dX.Label.TextPattern = "{A:d.MM}";
                    }
                    else if (Days <= 155)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Week;
                        dX.Label.TextPattern = "{A:d.MM}";
                    }
                    else if (Days <= 1825)
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Month;
                        dX.Label.TextPattern = "{A:MMM yyyy}";
                    }
                    else
                    {
                        dX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Year;
                        dX.Label.TextPattern = "{A:yyyy}";
                    }

                    // The remaining widths are mostly the interval length in minutes, such as 60
                    // for an hour or 1440 for a day, matching the minute measure unit set above.
                    switch (interval.Value)
                    {
                        case QUADETOR.Structures.ReportIntervalEnum._1Hour:
                            wid = 60;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum.Day:
                            wid = 1440;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum.Quarter:
                            wid = 131490;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum.Year:
                            wid = 525960;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._15Min:
                            wid = 15;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._1Min:
                            wid = 1;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._10Min:
                            wid = 6;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._2Hour:
                            wid = 120;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._4Hour:
                            wid = 240;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._6Hour:
                            wid = 360;
                            break;
                        case QUADETOR.Structures.ReportIntervalEnum._8Hour:
                            wid = 480;
                            break;
                    }
                    break;
            }

            gCh.Diagram = Diag;
            // Side margins of half a bar keep the first and last bars fully visible, and the
            // visible range is pinned to sTime..eTime.
            dX.VisualRange.SideMarginsValue = wid / 2;
            dX.VisualRange.SetMinMaxValues(sTime, eTime);
            List<Color> colors = new List<Color>();

            {
                int cCount = Points.Length;
                SeriesPointCollection me;

                // Series are consumed in pairs, with i advanced twice per pass, so Points must
                // have an even length, as InitSeries provides. Both series of a pair get the same
                // colour from Graf.FindNewColor, so a record's gap portion stacks on its measured
                // bar in that colour but hatched.
                for (int i = 0; i < cCount; i++)
                {
                    me = Points[i];
                    Color tr = Graf.FindNewColor(colors);
                    colors.Add(tr);

                    if (StackedArea)
                    {
                        SetSerViewArea(me.Owner, tr, wid);
                    }
                    else
                    {
                        SetSerViewBar(me.Owner, tr, wid);
                    }

                    gCh.Series.Add(me.Owner);

                    me = Points[++i];

                    if (StackedArea)
                    {
                        SetSerViewAreaERR(me.Owner, tr, wid);
                    }
                    else
                    {
                        SetSerViewBarERR(me.Owner, tr, wid);
                    }

                    gCh.Series.Add(me.Owner);
                }
            }

            report.Detail.Controls.Add(gCh);
            ((System.ComponentModel.ISupportInitialize)(gCh)).EndInit();
        }

        /// <summary>
        /// Week axis labels are replaced with the week interval's short text for the label's
        /// DateTime value.
        /// </summary>
        private void Ch_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            switch (e.Item.AxisValue)
            {
                case DateTime d:
                    e.Item.Text = QUADETOR.Structures.ReportInterval.Week.TimeToStringShort(d);
                    return;
            }
        }

        private void SetSerViewBar(Series ser, Color c, double bw)
        {
            // A solid stacked bar at 75 transparency, with bar width bw in the axis measure unit.
            StackedBarSeriesView BarV = new StackedBarSeriesView();
            BarV.Color = c;
            BarV.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            BarV.Transparency = 75;
            BarV.BarWidth = bw;
            ser.View = BarV;
        }

        private void SetSerViewArea(Series ser, Color c, double bw)
        {
            // The area view has no bar width, so bw is not applied here.
            StackedAreaSeriesView AreaV = new StackedAreaSeriesView();
            AreaV.Color = c;
            AreaV.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            AreaV.Transparency = 75;
            ser.View = AreaV;
        }

        private void SetSerViewBarERR(Series ser, Color c, double bw)
        {
            // A hatched bar marks gap values: a diagonal cross in the record's colour over a
            // transparent second colour, at the same width as the measured bar.
            StackedBarSeriesView BarV = new StackedBarSeriesView();
            BarV.Transparency = 75;
            BarV.BarWidth = bw;
            BarV.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Hatch;
            HatchFillOptions Hatch = BarV.FillStyle.Options as HatchFillOptions;
            BarV.Color = c;
            Hatch.Color2 = Color.Transparent;
            Hatch.HatchStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            ser.View = BarV;
        }

        private void SetSerViewAreaERR(Series ser, Color c, double bw)
        {
            StackedAreaSeriesView AreaV = new StackedAreaSeriesView();
            AreaV.Transparency = 75;
            AreaV.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Hatch;
            HatchFillOptions Hatch = AreaV.FillStyle.Options as HatchFillOptions;
            AreaV.Color = c;
            Hatch.Color2 = Color.Transparent;
            Hatch.HatchStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            ser.View = AreaV;
        }

        /// <summary>
        /// The last table cell drawn, set by both table builders. CreateReport subscribes to its
        /// print event when charts follow.
        /// </summary>
        XRControl lastControl = null;

        private void lastControl_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            // Sets the connected chart report to start on the page after the one where the last
            // table cell printed, i.e. the zero-based PageIndex plus one.
            XtraReport_TT re = (sender as XRControl).Report as XtraReport_TT;
            if (re.connectedReport != null)
            {
                re.connectedReport.ToPage = e.PageIndex + 1;
            }
        }

        /// <summary>
        /// Lays out a grid with one column per quantity, wrapped into blocks of at most six
        /// columns. There is one block per record and a final block of totals per currency.
        /// </summary>
        private void AddSummaryTable(XRPanel panel, ref float y, DRow total,
            List<QuantSetting> quantsEx, List<SmpMeasNameDB> recs)
        {// pocet sloupcu quantEX
            int columnMax = 6;
            int quantsCount = quantsEx.Count;
            if (quantsCount == 0) { return; }
            int iR = recs.Count;
            // Example: 8 quantities give section 2 and tColumns 4. With 3 records, tRows = (3+2)*2
            // = 10: the header block is rows 0-1, the records occupy 2-3, 4-5 and 6-7, and the
            // total block starts at tSRows 8.
            int section = (quantsCount + columnMax - 1) / columnMax;
            int tColumns = (quantsCount + section - 1) / section;

            int tRows = (iR + 2) * section;
            int tSRows = tRows - section;

            Report_UT reportE = new Report_UT(tRows, tColumns + 1, 2f);
            string[] items = new string[tColumns + 1];
            int iS, iSS;

            for (int i = 0; i < tColumns + 1; i++)
            {
                items[i] = null;
            }
            reportE.SetText(0, new string[] { GlobalTR.Record });
            XRTableCell xTC;
            int pomm = section - 1;
            // The first-column borders make each block read as one tall cell: full borders on its
            // first row, a right border inside it, and a bottom border on its last row.
            for (int i = 1; i < tRows; i++)
            {
                reportE.SetText(i, items);
                iSS = i % section;
                xTC = reportE.Table.Rows[i].Cells[0];
                xTC.BorderWidth = 2;
                if (iSS == 0)
                {
                    xTC.Borders = DevExpress.XtraPrinting.BorderSide.All;
                }
                else
                {
                    xTC.BackColor = Color.Transparent;
                    if (iSS == pomm)
                    {
                        xTC.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
                    }
                    else
                    {
                        xTC.Borders = DevExpress.XtraPrinting.BorderSide.Right;
                    }
                }
            }
            if (section > 1)
                reportE.Table.Rows[tRows - 1].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Right;

            // Quantity i's header sits at row i / tColumns and column i % tColumns + 1, which
            // requires the compact IDs 0..n-1 assigned in CreateReport.
            for (int i = 0; i < quantsCount; i++)
            {
                iR = i / tColumns;
                iS = i % tColumns + 1;
                xTC = reportE.Table.Rows[iR].Cells[iS];
                xTC.Text = quantsEx[i].Name;
                xTC.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                xTC.BackColor = Report_UT.HeaderColor;
                xTC.Font = Report_UT.font;
                xTC.BorderWidth = 2;
            }

            xTC = reportE.Table.Rows[tSRows].Cells[0];
            xTC.BackColor = Report_UT.HeaderColor;
            xTC.Text = GlobalTR.Total;
            xTC.Font = Report_UT.font;
            xTC.Multiline = true;

            Dictionary<string, DValue>[] dVs = new Dictionary<string, DValue>[quantsCount];
            for (int i = 0; i < quantsCount; i++)
                dVs[i] = new Dictionary<string, DValue>();

            int iRow = 0;
            SmpMeasNameDB lastRec = null;
            DValue selT;
            // total.Data is appended record by record, so each change of record moves iRow down
            // one block. Values are appended as lines because a quantity may hold values in
            // several currencies. They are also summed per currency string in dVs for the total
            // block.
            foreach (DValue DV in total.Data)
            {
                DDescription d = DV.Desc;
                iS = d.Quantity.ID;
                if (lastRec != d.Record)
                {
                    lastRec = d.Record;
                    iRow += section;
                    xTC = reportE.Table.Rows[iRow].Cells[0];
                    xTC.Text = lastRec.identifyDB.objekt.GetPath(null, 0, false) + "\r\n" + lastRec.ToString(false);
                    xTC.Multiline = true;
                }
                xTC = reportE.Table.Rows[iRow + iS / tColumns].Cells[iS % tColumns + 1];
                xTC.Multiline = true;
                xTC.Text += DV.GetValString() + "\r\n";
                if (dVs[iS].TryGetValue(DV.Desc.MoneyS, out selT))
                {
                    selT.Add(DV);
                }
                else
                {
                    dVs[iS].Add(DV.Desc.MoneyS, new DValue(DV));
                }
            }

            // The total block gets one line per currency that a quantity used, taken from the sums
            // in dVs.
            for (int i = 0; i < quantsCount; i++)
            {
                Dictionary<string, DValue> dV = dVs[i];
                iR = tSRows + i / tColumns;
                iS = i % tColumns + 1;
                xTC = reportE.Table.Rows[iR].Cells[iS];
                xTC.BackColor = Report_UT.HeaderColor;
                xTC.Font = Report_UT.font;
                xTC.Multiline = true;
                foreach (DValue d in dV.Values)
                {
                    xTC.Text += d.GetValString() + "\r\n";
                }
            }
            reportE.SetHeightByTextCLRF();
            reportE.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, y);
            y += reportE.Table.HeightF + 10;
            panel.Controls.Add(reportE.Table);
            // The last cell is remembered so the chart report's start page can be taken from where
            // it prints.
            XRTableRow r = reportE.Table.Rows.LastRow;
            lastControl = r.Cells[r.Cells.Count - 1];
        }

        /// <summary>
        /// Create Table with row the selected Quantity and in each column total for one record.
        /// </summary>
        /// <param name="report">Report in which will be the table.</param>
        /// <param name="qset">QuantSetting selected Quantity</param>
        /// <param name="tot">True is will be show Сounter on row.</param>
        private void AddTableByTimeSumRecords(XtraReport_TT report, ref float y, QuantSetting qset, string mUnit,
            List<DDescription> descs, bool tot, DRow[] data, DRow total, QUADETOR.Structures.ReportInterval interval, ref XRLabel parBookMark)
        {
            // Covers all rows and appends the total row; it passes no period range, so no period
            // bookmark is created.
            AddTableByTimeSumRecords(report, ref y, qset, mUnit, descs, tot, data, total, interval, ref parBookMark, 0, data.Length, null);
        }

        private void AddTableByTimeSumRecords(XtraReport_TT report, ref float y, QuantSetting qset, string mUnit, 
            List<DDescription> descs, bool tot, DRow[] data, DRow total, QUADETOR.Structures.ReportInterval interval, ref XRLabel parBookMark, int start, int stop, DateRange drint)
        {
            bool money = qset.Money;

            int curCount = 0;
            List<DDescription> curDescs = new List<DDescription>();
            foreach (DDescription d in descs)
            {
                if (d.Quantity == qset)
                {
                    if (!money || d.MoneyS == mUnit)
                    {
                        curDescs.Add(d);
                        // Matching descriptions get consecutive CurIDs that index record columns,
                        // unlike the even numbering used for charts. All others get -1.
                        d.CurID = curCount++;
                        continue;
                    }
                }
                d.CurID = -1;
            }

            int curLen = curDescs.Count;
            if (curLen == 0) { return; }

            string unit = qset.Unit;
            string eUnit = qset.GetPrefix() + unit;
            double div = qset.GetDiv();
            bool energy = qset.Energy;
            bool energymoney = energy && money;

            // Column layout example with money and energy, a summary and 2 records: colN =
            // (2+1)*2+1 = 7. Column 0 is time, 1-2 are the summary money and energy, 3-4 are
            // record 0 and 5-6 record 1. Without energy it is 4 columns: time, summary, record 0
            // and record 1.
            int colN = tot ? curLen + 1 : curLen;
            colN = energymoney ? colN * 2 + 1 : colN + 1;

            int selFrom;
            int selTo;

            // Rows are sized for two header rows, one per sliced data row, and one more for the
            // total row when it is given.
            string[,] pttable = new string[stop - start + 3, colN];

            pttable[0, 0] = qset.Name;
            pttable[1, 0] = GlobalTR.Unit;
            curCount = 1;
            if (tot)
            {
                pttable[0, curCount] = GlobalTR.Summary;
                if (money)
                {
                    pttable[1, curCount++] = mUnit;
                }
                if (energy)
                {
                    pttable[1, curCount++] = eUnit;
                }
            }
            foreach (DDescription DD in curDescs)
            {
                string rec = DD.Record.RecordAndObject;
                pttable[0, curCount] = rec;
                if (money)
                {
                    pttable[1, curCount++] = mUnit;
                }
                if (energy)
                {
                    pttable[1, curCount++] = eUnit;
                }
            }
            curCount = 2;
            bool both = false;
            double d_e = 0;
            double d_o = 0;

            // selFrom and selTo are the offsets of a record's first and second column. Record cur
            // lands at cur*2 + offset when both kinds are shown, or cur + selFrom otherwise.
            selFrom = 1;
            selTo = 2;

            if (tot)
            {
                selFrom = energymoney ? 3 : 2;
                selTo = 4;
            }

            // stop2 adds one extra pass in which the total row is read in place of data[stop].
            int stop2 = total == null ? stop : stop + 1;
            bool ROZD = false;
            DateTime maxFrom = DateTime.MinValue;
            DateTime minFrom = DateTime.MinValue;
            DateTime minTo = DateTime.MinValue;
            DateTime maxTo = DateTime.MinValue;   // nejnizsi cas do a nejvyssi cas do

            int maxTimeSecepare = 420;// 7 minut

            for (int ig = start; ig < stop2; ig++)
            {
                DRow dR = (ig == stop) ? total : data[ig];
                ROZD = dR.Rozdilovy;

                // For difference rows, maxFrom collects the earliest From, minFrom the latest
                // From, minTo the earliest To and maxTo the latest To across the row's values.
                if (ROZD)
                {
                    maxFrom = DateTime.MaxValue;
                    minFrom = DateTime.MinValue;
                    minTo = DateTime.MaxValue;
                    maxTo = DateTime.MinValue;
                }

                foreach (DValue DV in dR.Data)
                {
                    int cur = DV.Desc.CurID;
                    if (cur >= 0)
                    {
                        if (money)
                        {
                            d_o += DV.Money;
                            if (energy)
                            {
                                d_e += DV.Value;
                                pttable[curCount, cur * 2 + selFrom] = DV.Money.ToString("0.##");
                                pttable[curCount, cur * 2 + selTo] = QUADETORConvert.DoubleToString2(DV.Value / div, GridFunctions.Digits);
                            }
                            else
                            {
                                pttable[curCount, cur + selFrom] = DV.Money.ToString("0.##");
                            }
                        }
                        else
                        {
                            d_e += DV.Value;
                            pttable[curCount, cur + selFrom] = QUADETORConvert.DoubleToString2(DV.Value / div, GridFunctions.Digits);
                        }
                        both = true;

                        if (ROZD)
                        {
                            DValueRange DVR = DV as DValueRange;
                            DateTime frOrg = DVR.From;
                            DateTime toOrg = DVR.To;

                            if (frOrg < maxFrom)
                                maxFrom = frOrg;
                            if (frOrg > minFrom)
                                minFrom = frOrg;
                            if (toOrg < minTo)
                                minTo = toOrg;
                            if (toOrg > maxTo)
                                maxTo = toOrg;
                        }
                    }
                }
                // A table row is written only when at least one value matched. Otherwise curCount
                // does not advance and the slot is reused.
                if (both)
                {
                    if (ROZD)
                    {
                        // A leading 'X' marks a warning row. The label shows exact times only when
                        // all gap starts lie within 420 s of each other and all gap ends do too;
                        // otherwise it stays "X...". The day and month follow the start time only
                        // when the start and end days differ.
                        pttable[curCount, 0] = "X...";
                        if (maxFrom != DateTime.MaxValue)
                        {
                            TimeSpan ts1 = minFrom - maxFrom;
                            if (ts1.TotalSeconds < maxTimeSecepare)
                            {
                                ts1 = maxTo - minTo;
                                if (ts1.TotalSeconds < maxTimeSecepare)
                                {
                                    pttable[curCount, 0] = "X" + maxFrom.ToLocalTime().ToString("HH:mm" + (maxFrom.ToLocalTime().Day == maxTo.ToLocalTime().Day ? "" : "\u00A0d.MM")) + " - " + maxTo.ToLocalTime().ToString("HH:mm\u00A0d.MM");
                                }
                            }
                        }
                    }
                    else
                    {
                        // The total row's MaxValue key prints as the Total label, and other rows
                        // show their interval start.
                        pttable[curCount, 0] = dR.Time == DateTime.MaxValue ? GlobalTR.Total : interval.TimeToStringShort(dR.Time);
                    }
                    if (tot)
                    {
                        if (money)
                        {
                            if (energy)
                            {
                                pttable[curCount, 1] = d_o.ToString("0.##");
                                pttable[curCount, 2] = QUADETORConvert.DoubleToString2(d_e / div, GridFunctions.Digits);
                            }
                            else
                            {
                                pttable[curCount, 1] = d_o.ToString("0.##");
                            }
                        }
                        else
                        {
                            pttable[curCount, 1] = QUADETORConvert.DoubleToString2(d_e / div, GridFunctions.Digits);
                        }
                    }
                    curCount++;
                    d_e = 0;
                    d_o = 0;
                    both = false;
                }
            }

            // With no data row beyond the two headers, no table is added.
            if (curCount <= 2)
                return;

            XRPanel panel1 = new XRPanel();
            panel1.WidthF = 650;
            panel1.HeightF = 10;
            panel1.LocationF = new DevExpress.Utils.PointFloat(0, y += 25);
            report.Detail.Controls.Add(panel1);

            float x = 0;

            // The first table under the root bookmark creates the Tables label. The first table of
            // a period under Tables adds that period's label. Because parBookMark is passed by
            // ref, the caller keeps the deepest label.
            if (parBookMark.BookmarkParent == null)
            {
                XRLabel _bookmark = Report_UT.CreateLabel(GlobalTR.Tables, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref x);
                _bookmark.Bookmark = _bookmark.Text;
                _bookmark.BookmarkParent = parBookMark;
                panel1.Controls.Add(_bookmark);
                parBookMark = _bookmark;
            }

            if (parBookMark.BookmarkParent.BookmarkParent == null && drint != null)
            {
                XRLabel _bookmark = Report_UT.CreateLabel(drint.InteliString(false), DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref x);
                _bookmark.Bookmark = _bookmark.Text;
                _bookmark.BookmarkParent = parBookMark;
                panel1.Controls.Add(_bookmark);
                parBookMark = _bookmark;
            }

            // Wide tables are split into chunks of at most 8 data columns. Example: sC = 14 with
            // money and energy gives iC 2 and iiC 7, which is raised to 8 so a money/energy pair
            // is never split. Chunk one gets columns 1-8 and chunk two 9-14.
            int maxSl = 8;
            int sC = colN - 1;
            int iC = (sC + maxSl - 1) / maxSl;  // pocet rozdeleni na pocet prvku na jednotlive radky
            int iiC = (sC + iC - 1) / iC;   // pocet adres v jednom radku

            if (energymoney && iiC % 2 == 1) { iiC++; }

            Report_UT reportC = null;

            for (int i = 0; i < iC; i++)
            {
                if (i > 0)
                {
                    // Each further chunk goes into a new panel placed 15 units below the previous
                    // one.
                    y -= 10;
                    report.Detail.Controls.Add(panel1 = new XRPanel()
                    {
                        WidthF = 650,
                        HeightF = 10,
                        LocationF = new DevExpress.Utils.PointFloat(0, y += 25)
                    });
                    x = 0;
                }

                int f = i * iiC;
                int t = f + iiC;
                if (t > sC) { t = sC; }
                int u = t - f;
                reportC = new Report_UT(curCount, u + 1);
                XRTableCellCollection rowC;

                // The top-left corner cell is left blank apart from its right and bottom borders.
                reportC.Table.Rows[0].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
                reportC.Table.Rows[0].Cells[0].BackColor = Color.Transparent;

                for (selTo = 0; selTo <= u; selTo++)
                {
                    XRTableCell xC;
                    xC = reportC.Table.Rows[1].Cells[selTo];
                    xC.BackColor = Report_UT.HeaderColor;
                    xC.BorderWidth = 2;
                    xC.Font = Report_UT.font;
                    xC.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                    // When the total row was included, it is the last table row and is styled like
                    // the header.
                    if (total != null)
                    {
                        xC = reportC.Table.Rows[curCount - 1].Cells[selTo];
                        xC.BackColor = Report_UT.HeaderColor;
                        xC.Font = Report_UT.font;
                    }
                }

                for (int j = 0; j < curCount; j++)
                {
                    rowC = reportC.Table.Rows[j].Cells;
                    string T = pttable[j, 0];
                    // The 'X' marker is removed from the shown text, and the row is coloured as a
                    // warning instead.
                    if (!string.IsNullOrEmpty(T) && T[0] == 'X')
                    {
                        T = T.Substring(1);
                        reportC.SetRowBackColor(j, Report_UT.WarningColor);
                    }
                    rowC[0].Text = T;
                    for (selTo = 1; selTo <= u; selTo++)
                    {
                        rowC[selTo].Text = pttable[j, f + selTo];
                    }
                }

                // Record names sit over pairs of money and energy columns, so each pair of header
                // cells in row 0 is merged, starting from the rightmost pair.
                if (energymoney)
                {
                    for (selTo = u; selTo >= 2; selTo -= 2)
                        reportC.MergeCells(0, (selTo - 1), selTo);
                }
                reportC.Table.Rows[0].Cells[0].Bookmark = qset.Name;
                reportC.Table.Rows[0].Cells[0].BookmarkParent = parBookMark;

                // Here x serves as the vertical offset of the chunk inside the panel, stacking
                // chunks that share a panel.
                reportC.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, x);
                x += reportC.Table.HeightF + 10;
                panel1.Controls.Add(reportC.Table);
            }

            // The last cell of the final chunk becomes lastControl, so the chart report's start
            // page follows the last table printed.
            if (reportC != null)
            {
                XRTableRow r = reportC.Table.Rows.LastRow;
                lastControl = r.Cells[r.Cells.Count - 1];
            }
        }
    }
}
