/*
 * Builds the compliance section of the main report, one block per device for each report interval
 * between the start and end times. A first pass over the devices collects voltage event data into
 * a time-sorted list. A second pass walks the intervals in order; for each device it picks the
 * archive set by PQsource, reads its rows for that interval and feeds them into a PrumerneHodnoty
 * accumulator. It then lays out setup, limits and per-phase tables and an optional event table on
 * report panels. The shared y1 cursor and AddPanel calls set the vertical layout, and the
 * background worker can cancel the work between steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures.SMP;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    public partial class MainReport
    {
        /// <summary>
        /// Writes the compliance section into MasterReport and appends a localized message to
        /// errsMsgs when nothing could be built or an exception is raised. Tables are only created
        /// once a device yields data or once the first device has been visited, so a run over an
        /// empty device list adds nothing but the message.
        /// </summary>
        public void AddPQ(List<string> errsMsgs)
        {
            try
            {
                bool doneSomething = false;
                bool overAll;
                // The loop variable first starts at the beginning of the interval that holds the
                // local start time, so the first block can begin before timeStart. The value of
                // last here is replaced by AddInterval in the first loop pass, while fullend keeps
                // the real end for the loop test.
                DateTime first = Interval.GetStartOfInterval(timeStart.ToLocalTime());
                DateTime last = timeEnd.ToLocalTime();
                DateTime fullend = last;
                QUADETOR.Types.DateRange range;
                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MinValue;
                int interval;
                XRLabel labelOrg = null;
                // The worker is optional; every CancellationPending check below is skipped when no
                // progress object exists.
                BackgroundWorker bw = pr == null ? null : pr.bw;
                SmpMeasNameDB id;
                IList<UniConfig> confs;
                List<IntervalData> lid = new List<IntervalData>();
                // The full UTC range is used for configuration lookup and event gathering, not the
                // per-interval ranges.
                QUADETOR.Types.DateRange full = new QUADETOR.Types.DateRange(timeStart, timeEnd);
                Session sess = session as Session;
                // First pass: gathers voltage event data for every device into lid, so the
                // interval loop can look it up by end time.
                foreach (DeviceReport drep in listD)
                {
                    if (bw != null && bw.CancellationPending) return;
                    id = drep.MN;
                    // Configurations are fetched only for devices whose identify record reports a
                    // uni-archive; for others null is passed on to the event calculation.
                    confs = ((id.identifyDB as QUADETOR.Structures.SMP.SmpIdentify).IsUniArch) ? DS.DataStore.GetConfs(id, full, sess) : null;

                    if (PQShowDISDIP)
                        CalculatePQEvents(id, lid, first, fullend, full, Interval, DS, session, confs, 0, 0, false);
                }

                // Sorting lets the interval loop scan lid with a single cursor j that never goes
                // backwards.
                lid.Sort(IntervalData.CompareByTime);
                int count = lid.Count, j = 0;
                XtraReport_TT table = null;
                float last1 = -10, y1 = 0;
                XRPanel panel = null;
                // All-zero 9×10 count array, drawn as the event table when PQEmptyDISDIP asks for
                // a table even though no events exist.
                uint[,] empty = new uint[9, 10];
                Color errColor = Color.FromArgb(255, 30, 30);
                Color warnColor = Color.FromArgb(255, 255, 100);
                // One pass per report interval; each pass renders every device for the range
                // first..last.
                do
                {
                    // Reset per interval so the first device heading of each interval is marked
                    // differently from the rest.
                    overAll = false;
                    // Advances last by one report interval from first, through the ref parameter.
                    Interval.AddInterval(first, ref last);
                    IntervalData idata = null;

                    // j keeps its value across intervals. Entries earlier than last are skipped,
                    // and the cursor stops at the first entry at or after last. Only an entry
                    // stamped exactly at last is taken as this interval's event data; an entry
                    // later than last stays for a later interval.
                    for (; j < count; j++)
                        if (lid[j].time >= last)
                        {
                            if (lid[j].time == last)
                                idata = lid[j];
                            break;
                        }
                    foreach (DeviceReport drep in listD)
                    {
                        // Set once a heading label for this device has been written in this
                        // interval, so the fallback heading further down is not added twice.
                        bool lastIntervalInList = false;
                        if (bw != null && bw.CancellationPending) return;
                        id = drep.MN;
                        if (drep != null)
                        {
                            DeviceArchive bestArch = null;
                            // Archive 0 is wanted when PQsource is 0, otherwise archive 4. The
                            // loop does not break, so if several entries share that number the
                            // last one wins, and drep.ad and drep.ar are left pointing at it.
                            for (int archi = 0; archi < drep.archive.Count; archi++)
                                if (drep.archive[archi].ad.ArchNum == ((PQsource == 0) ? 0 : 4))
                                {
                                    drep.ad = drep.archive[archi].ad;
                                    drep.ar = drep.archive[archi];
                                    bestArch = drep.archive[archi];
                                }
                            if (bestArch != null)
                            {
                                ENVIS.Model.ArchDescriptionDB adb = bestArch.ad;
                                // sPerc becomes true for any archive type other than the main PQ
                                // archive type.
                                sPerc = adb.archType != typeof(ENVIS.Model.SmpArchivePQMainDB);
                                // The interval is in local time; GetRows is given the same range
                                // converted back to UTC.
                                QUADETOR.Types.DateRange dr = new QUADETOR.Types.DateRange(first.ToUniversalTime(), last.ToUniversalTime());
                                ENVIS.Model.RowCollection coll = DS.GetRows(drep.MN, adb, dr, session, 0, false, false, true);
                                // The row count is stored on the archive entry even when it is
                                // zero.
                                bestArch.count = coll.Count;
                                if (coll.Count == 0)
                                {
                                    coll.Dispose();
                                }
                                else
                                {
                                    int count_coll = coll.Count;
                                    // The accumulator is configured with the percentile set, flags
                                    // and aggregation length in minutes before any row is added,
                                    // because AddPQ uses these settings.
                                    PrumerneHodnoty values = new PrumerneHodnoty();
                                    values.Percentile = PercentileSet;
                                    values.PQFlag = PQFlags;
                                    values.PQinterval = new TimeSpan(0, PQinterval, 0);
                                    IEnumerator<QUADETOR.Structures.QuadetorStructure> items = coll.GetEnumerator();
                                    QUADETOR.Structures.QuadetorStructure item;
                                    // The measured span runs from the first row's range start to
                                    // the last row's range end; both are read around the
                                    // accumulating loop.
                                    if (items.MoveNext())
                                    {
                                        item = items.Current;
                                        range = item.GetDateRange();
                                        if (range != null)
                                        {
                                            start = range.DateMin.ToLocalTime();
                                            interval = item.GetRecordPeriod();
                                            // int.MaxValue means no record period is known.
                                            // Otherwise start moves back by a tenth of the period,
                                            // e.g. a 600 s period moves it back 60 s, so the
                                            // measured duration covers the first record's period.
                                            if (interval != int.MaxValue)
                                                start = start.AddSeconds(-interval * 0.1);
                                        }
                                        else
                                        {
                                            // Rows with no date range fall back to the interval
                                            // bounds for the duration check.
                                            start = first;
                                        }
                                        // The first item is already current, so a do-while is used
                                        // to include it; after the loop, item holds the last row.
                                        do
                                        {
                                            item = items.Current;
                                            values.AddPQ(item, count_coll, UsePQConfig, pqConf, DS, drep.MN);
                                            // On cancellation the collection is disposed before
                                            // returning; the partly built report is left as it is.
                                            if (bw != null && bw.CancellationPending)
                                            {
                                                coll.Dispose();
                                                return;
                                            }
                                        } while (items.MoveNext());
                                        range = item.GetDateRange();
                                        if (range != null)
                                            end = range.DateMax.ToLocalTime();
                                        else
                                            end = last;
                                    }
                                    coll.Dispose();
                                    // The first device that yields rows creates the report
                                    // section, its first panel and the bookmarked section heading.
                                    // The same block is repeated further down for when no device
                                    // has data.
                                    if (!doneSomething)
                                    {
                                        table = Report_UT.AddReport(MasterReport, false, false, ref y);
                                        panel = AddPanel(table, ref last1, ref y1);
                                        doneSomething = true;
                                        labelOrg = Report_UT.CreateLabel(global::Resources.GlobalTR.ComplianceReport, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y1);
                                        labelOrg.Bookmark = labelOrg.Text;
                                        labelOrg.BookmarkParent = null;
                                        panel.Controls.Add(labelOrg);
                                        if (PQShowDescription)
                                        {
                                            AddPQDescription(panel, ref y1);
                                            // The description goes on its own panel, so a new
                                            // panel is started before the device blocks.
                                            panel = AddPanel(table, ref last1, ref y1);
                                        }
                                    }
                                    // The last argument is true only for the first heading of an
                                    // interval, and only when the report is split into intervals
                                    // rather than covering all data.
                                    panel.Controls.Add(Report_UT.CreateLabels(drep.MN.MeasurementPath, new QUADETOR.Types.DateRange(first, last).InteliString(false), ref y1, labelOrg, Interval != ReportInterval.AllData && !overAll));
                                    overAll = true;
                                    lastIntervalInList = true;
                                    SmpPqSettings pqSetup = values.pqSet;
                                    // Without PQ settings no limits can be shown: the whole
                                    // section is hidden and the method returns, so no later device
                                    // or interval is processed.
                                    if (pqSetup == null)
                                    {
                                        table.Visible = false; return;
                                    }
                                    else
                                    {
                                        int nonw = 0, harms = 0;
                                        Report_UT table2;
                                        int rowN = 0;
                                        // A non-negative connection type adds a connection-type
                                        // row, so the setup table needs 5 rows instead of 4.
                                        bool isSet4 = pqSetup.cType >= 0;
                                        //setup
                                        table2 = new Report_UT(isSet4 ? 5 : 4, 2, 190, true, 1.6f, Report_UT.HeaderColor);
                                        table2.SetText(rowN++, global::Resources.GlobalTR.Quantity, global::Resources.GlobalTR.Value);
                                        table2.SetText(rowN++, global::Resources.GlobalTR.Archive, QUADETOR.Structures.SMP.SmpArchiveBase.archiveNames[(PQsource == 0) ? 0 : 4]);
                                        if (isSet4)
                                            table2.SetText(rowN++, global::Resources.GlobalTR.ConnectionType, QUADETOR.GUILib.GridFunctions.GetCTyp(pqSetup.cType, "- - -"));
                                        float nom_u = values.pqSet.NomU;
                                        PrumerneHodnoty.EPQValues val_u = values.Ull ? ENVIS.Facade.PrumerneHodnoty.EPQValues.ULL : ENVIS.Facade.PrumerneHodnoty.EPQValues.U;
                                        // Line-to-line values need a line-to-line nominal. A 230 V
                                        // nominal is shown as 400 V rather than 230·√3 ≈ 398.4 V;
                                        // any other value is multiplied by √3, e.g. 100 → 173.2.
                                        if (values.Ull)
                                        {
                                            if (nom_u == (float)230.0)
                                                nom_u = (float)400.0;
                                            else nom_u *= (float)Math.Sqrt(3);
                                        }
                                        float mult = 1;
                                        // GetPrefixUnit returns the prefixed unit text and sets
                                        // mult; the nominal is scaled by mult and formatted with
                                        // one decimal in front of that unit.
                                        string nomText = QUADETOR.Types.QUADETORConvert.GetPrefixUnit("V", nom_u, ref mult);
                                        nomText = (nom_u * mult).ToString("0.#") + nomText;
                                        table2.SetText(rowN++, global::Resources.GlobalTR.NominalVoltage + (values.Ull ? " LL" : " LN"), nomText);
                                        table2.SetText(rowN++, global::Resources.GlobalTR.NominalFrequency, pqSetup.NomF.ToString() + "Hz");
                                        table2.Table.LocationFloat = new DevExpress.Utils.PointFloat(460, y1);
                                        panel.Controls.Add(table2.Table);

                                        // duration, aggregation, frequency, unbalance
                                        table2 = new Report_UT(6, 3, 455, true, 1, Report_UT.HeaderColor);
                                        table2.SetText(0, global::Resources.GlobalTR.Quantity, global::Resources.GlobalTR.Limits, global::Resources.GlobalTR.Values + " (" + global::Resources.GlobalTR.OutOfLimits + ")");
                                        // Measured is the span covered by data; expected is the
                                        // length of the interval.
                                        TimeSpan measured = end - start;
                                        TimeSpan expected = last - first;
                                        // Rounds to the nearest whole second before display, e.g.
                                        // 3599.6 s → 3600 s → 01:00:00.
                                        TimeSpan measuredRounded = new TimeSpan((long)(measured.TotalSeconds + 0.5) * TimeSpan.TicksPerSecond);
                                        table2.SetText(1, global::Resources.GlobalTR.MeasureDuration, Interval.ToString(), measuredRounded.ToString());
                                        // The duration cell is marked red when measured is more
                                        // than about 5% off expected. For a 604800 s week this
                                        // means measured below 576000 s (604800/1.05) or above
                                        // about 636632 s (604800/0.95).
                                        if (measured.TotalSeconds * 1.05f < expected.TotalSeconds || measured.TotalSeconds * 0.95f > expected.TotalSeconds)
                                            table2.Table.Rows[1].Cells[2].BackColor = errColor;
                                        // An aggregation length of zero minutes is shown as no
                                        // aggregation and marked as an error.
                                        if (values.PQinterval.TotalMinutes == 0)
                                        {
                                            table2.SetText(2, global::Resources.GlobalTR.AggregationInterval, global::Resources.GlobalTR.Min, global::Resources.GlobalTR.NoAggregation);
                                            table2.Table.Rows[2].Cells[2].BackColor = errColor;
                                        }
                                        else
                                            table2.SetText(2, global::Resources.GlobalTR.AggregationInterval, global::Resources.GlobalTR.Min, values.PQinterval.TotalMinutes.ToString());
                                        // Band settings are in hundredths of a percent around
                                        // 10000, e.g. a high band of 10050 gives +0.5% and a low
                                        // band of 9950 gives −0.5%.
                                        table2.SetText(3, global::Resources.GlobalTR.Frequency + " 99.5%",
                                            string.Format("{0}Hz +{1:0.##}% -{2:0.##}%", pqSetup.NomF, (pqSetup.f_mostHighBand - 10000) / 100f, (10000 - pqSetup.f_mostLowBand) / 100f),
                                            float.IsNaN(values.PQ[0].Err95) ? "- - -" : string.Format("{0:0.##}%", values.PQ[0].Err95));
                                        // The 99.5% frequency row is red above 0.5; the 100% row
                                        // below is red for any value above zero. NaN values fail
                                        // these comparisons, so missing data is never marked red.
                                        if (values.PQ[0].Err95 > 0.5)
                                            table2.Table.Rows[3].Cells[2].BackColor = errColor;
                                        table2.SetText(4, global::Resources.GlobalTR.Frequency + " 100%",
                                            string.Format("{0}Hz +{1:0.##}% -{2:0.##}%", pqSetup.NomF, (pqSetup.f_allHighBand - 10000) / 100f, (10000 - pqSetup.f_allLowBand) / 100f),
                                            float.IsNaN(values.PQ[0].Err100) ? "- - -" : string.Format("{0:0.##}%", values.PQ[0].Err100));
                                        if (values.PQ[0].Err100 > 0f)
                                            table2.Table.Rows[4].Cells[2].BackColor = errColor;
                                        // Index 4 holds unbalance. Its limit is in hundredths of a
                                        // percent, e.g. 200 → 2%.
                                        if (float.IsNaN(values.PQ[4].Err95))
                                            table2.SetText(5, global::Resources.GlobalTR.Unbalance + " 95%", string.Format("{0:0.##}%", pqSetup.UNB_U_mostLimit / 100f), "- - -", "- - -", "- - -");
                                        else
                                            table2.SetText(5, global::Resources.GlobalTR.Unbalance + " 95%", string.Format("{0:0.##}%", pqSetup.UNB_U_mostLimit / 100f), Perc95ToStrMinV(values.PQ[4], "0.##"));
                                        if (values.PQ[4].Err95 > 5f)
                                            table2.Table.Rows[5].Cells[2].BackColor = errColor;
                                        // Marks the table as filled before it is placed; the
                                        // panel's vertical cursor moves down by the table height
                                        // plus a 5-unit gap.
                                        table2.used = true;
                                        table2.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, y1);
                                        y1 += table2.Table.SizeF.Height + 5;
                                        panel.Controls.Add(table2.Table);

                                        // voltage, flicker, THD, RCS, harmonics
                                        int rows = 6;
                                        if (PQHarmonicsShow > 0)
                                            rows += 24;
                                        table2 = new Report_UT(rows, 5, 650, true, 0.77f, Report_UT.HeaderColor);
                                        table2.SetColumnWeight(1, 1.09f);
                                        table2.SetText(0, global::Resources.GlobalTR.Quantity, global::Resources.GlobalTR.Limits, "L1", "L2", "L3");
                                        // val_u selects the line-to-line or line-to-neutral
                                        // voltage entries, matching the nominal chosen above. A
                                        // NaN first entry fills all three phase cells with dashes.
                                        if (float.IsNaN(values.PQ[(int)val_u].Err95))
                                            table2.SetText(1, global::Resources.GlobalTR.Voltage + " 95%", string.Format(nomText + " +{0:0.##}% -{1:0.##}%", (pqSetup.U_mostHighBand - 10000) / 100f, (10000 - pqSetup.U_mostLowBand) / 100f), "- - -", "- - -", "- - -");
                                        else
                                            SetRow95U(values, table2, 1, global::Resources.GlobalTR.Voltage + " 95%", string.Format(nomText + "+{0:0.##}%-{1:0.##}%", (pqSetup.U_mostHighBand - 10000) / 100f, (10000 - pqSetup.U_mostLowBand) / 100f), val_u, "0.#");
                                        if (float.IsNaN(values.PQ[(int)val_u].Err100))
                                            table2.SetText(2, global::Resources.GlobalTR.Voltage + " 100%", string.Format(nomText + " +{0:0.##}% -{1:0.##}%", (pqSetup.U_allHighBand - 10000) / 100f, (10000 - pqSetup.U_allLowBand) / 100f), "- - -", "- - -", "- - -");
                                        else
                                            SetRow100U(values, table2, 2, global::Resources.GlobalTR.Voltage + " 100%", string.Format(nomText + "+{0:0.##}%-{1:0.##}%", (pqSetup.U_allHighBand - 10000) / 100f, (10000 - pqSetup.U_allLowBand) / 100f), val_u, "0.#");
                                        // Indices 10 to 12 are the flicker values for L1 to L3.
                                        // The row is hidden when L1 has no value; the red checks
                                        // below then do nothing, since NaN > 5 is false.
                                        if (float.IsNaN(values.PQ[10].Err95))
                                            table2.Table.Rows[3].Visible = false;
                                        else
                                            table2.SetText(3, global::Resources.GlobalTR.Flicker + " Plt 95%", string.Format("{0:0.##}", pqSetup.Plt_mostLimit / 100f), Perc95ToStrMinV(values.PQ[10], "0.00"), Perc95ToStrMinV(values.PQ[11], "0.00"), Perc95ToStrMinV(values.PQ[12], "0.00"));
                                        if (values.PQ[10].Err95 > 5f)
                                            table2.Table.Rows[3].Cells[2].BackColor = errColor;
                                        if (values.PQ[11].Err95 > 5f)
                                            table2.Table.Rows[3].Cells[3].BackColor = errColor;
                                        if (values.PQ[12].Err95 > 5f)
                                            table2.Table.Rows[3].Cells[4].BackColor = errColor;
                                        // When the flicker evaluation does not use the standard
                                        // configuration, the limits cell is marked yellow and
                                        // tagged as a custom setting.
                                        if (!values.PQflickerConfig)
                                        {
                                            XRTableCell cell = table2.Table.Rows[3].Cells[1];
                                            cell.BackColor = warnColor;
                                            cell.Text = cell.Text + " (" + global::Resources.GlobalTR.CustomSetting + ")";
                                        }
                                        if (float.IsNaN(values.PQ[7].Err95))
                                            table2.SetText(4, "THD 95%", string.Format("{0:0.##}%", pqSetup.THDU_Limit / 100f), "- - -", "- - -", "- - -");
                                        else
                                            SetRow95(values, table2, 4, "THD 95%", string.Format("{0:0.##}%", pqSetup.THDU_Limit / 100f), PrumerneHodnoty.EPQValues.THD, "0.00");
                                        // Indices 92 to 94 hold the three RCS values; each is
                                        // shown on its own, and the row is hidden only when all
                                        // three are missing.
                                        table2.SetText(5, "RCS 99%", string.Format("{0:0.##}%", pqSetup.HDOcompLimit / 100f),
                                            float.IsNaN(values.PQ[92].Err95) ? "- - -" : string.Format("{0:0.##}%", values.PQ[92].Err95),
                                            float.IsNaN(values.PQ[93].Err95) ? "- - -" : string.Format("{0:0.##}%", values.PQ[93].Err95),
                                            float.IsNaN(values.PQ[94].Err95) ? "- - -" : string.Format("{0:0.##}%", values.PQ[94].Err95));
                                        if (float.IsNaN(values.PQ[92].Err95) && float.IsNaN(values.PQ[93].Err95) && float.IsNaN(values.PQ[94].Err95))
                                            table2.Table.Rows[5].Visible = false;
                                        else
                                        {
                                            // RCS cells turn red above 1, unlike the threshold of
                                            // 5 used for flicker, THD and harmonics.
                                            if (values.PQ[92].Err95 > 1f)
                                                table2.Table.Rows[5].Cells[2].BackColor = errColor;
                                            if (values.PQ[93].Err95 > 1f)
                                                table2.Table.Rows[5].Cells[3].BackColor = errColor;
                                            if (values.PQ[94].Err95 > 1f)
                                                table2.Table.Rows[5].Cells[4].BackColor = errColor;
                                        }
                                        table2.used = true;
                                        if (PQHarmonicsShow > 0)
                                        {
                                            // Harmonic h goes in row h + 4, so harmonics 2 to 25
                                            // fill rows 6 to 29 after the six fixed rows. The
                                            // per-phase entries are at 15+h, 40+h and 65+h, e.g. h
                                            // = 2 → 17, 42, 67 and h = 25 → 40, 65, 90.
                                            int rowOffset = 4;
                                            List<XRTableRow> toRemove = new List<XRTableRow>();
                                            for (int h = 2; h <= 25; h++)
                                            {
                                                string harmName = string.Format(global::Resources.GlobalTR.Num0Harm, h) + " 95%";
                                                string harmLimit = string.Format("{0:0.##}%", pqSetup.harm_Limit[h - 1] / 100f);
                                                // A harmonic with no value in any phase is queued
                                                // for removal and recorded in bit h of harms and in
                                                // bit 64 of nonw for the missing-values note.
                                                if (float.IsNaN(values.PQ[16 + h - 1].Err95) && float.IsNaN(values.PQ[41 + h - 1].Err95) && float.IsNaN(values.PQ[66 + h - 1].Err95))
                                                {
                                                    toRemove.Add(table2.Table.Rows[rowOffset + h]);
                                                    table2.SetText(rowOffset + h, harmName, harmLimit, "- - -", "- - -", "- - -");
                                                    nonw |= 64;
                                                    harms |= 1 << h;
                                                }
                                                else
                                                    table2.SetText(rowOffset + h, harmName, harmLimit, Perc95ToStrMinV(values.PQ[16 + h - 1], "0.00"), Perc95ToStrMinV(values.PQ[41 + h - 1], "0.00"), Perc95ToStrMinV(values.PQ[66 + h - 1], "0.00"));
                                                if (values.PQ[16 + h - 1].Err95 > 5f)
                                                    table2.Table.Rows[rowOffset + h].Cells[2].BackColor = errColor;
                                                if (values.PQ[41 + h - 1].Err95 > 5f)
                                                    table2.Table.Rows[rowOffset + h].Cells[3].BackColor = errColor;
                                                if (values.PQ[66 + h - 1].Err95 > 5f)
                                                    table2.Table.Rows[rowOffset + h].Cells[4].BackColor = errColor;
                                                // In mode 2 only harmonics with a phase above the
                                                // limit are kept. NaN comparisons are false, so an
                                                // all-missing row is never queued a second time
                                                // here.
                                                if (PQHarmonicsShow == 2 && values.PQ[16 + h - 1].Err95 <= 5f && values.PQ[41 + h - 1].Err95 <= 5f && values.PQ[66 + h - 1].Err95 <= 5f)
                                                    toRemove.Add(table2.Table.Rows[rowOffset + h]);
                                            }
                                            // Rows are removed after the loop so row indices stay
                                            // fixed while filling. Each removal shrinks the table
                                            // height by one row height to keep the later layout
                                            // tight.
                                            for (int i = 0; i < toRemove.Count; i++)
                                            {
                                                table2.Table.Rows.Remove(toRemove[i]);
                                                table2.Table.HeightF -= Report_UT.RowHeight;
                                            }
                                        }
                                        table2.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, y1);
                                        y1 += table2.Table.SizeF.Height + 5;
                                        panel.Controls.Add(table2.Table);

                                        // quantities without values
                                        if (float.IsNaN(values.PQ[0].Err100))
                                            nonw |= 1;
                                        if (float.IsNaN(values.PQ[4].Err95))
                                            nonw |= 2;
                                        // Bit 0 of the setup word decides whether the line-to-line
                                        // entries (13–15) or the line-to-neutral entries (1–3) are
                                        // required.
                                        if ((pqSetup.pqSetup & 1u) == 1u)
                                        {
                                            if (float.IsNaN(values.PQ[13].Err95))
                                                nonw |= 4;
                                            if (float.IsNaN(values.PQ[14].Err95))
                                                nonw |= 4;
                                            if (float.IsNaN(values.PQ[15].Err95))
                                                nonw |= 4;
                                        }
                                        else
                                        {
                                            if (float.IsNaN(values.PQ[1].Err95))
                                                nonw |= 8;
                                            if (float.IsNaN(values.PQ[2].Err95))
                                                nonw |= 8;
                                            if (float.IsNaN(values.PQ[3].Err95))
                                                nonw |= 8;
                                        }
                                        if (float.IsNaN(values.PQ[10].Err95))
                                            nonw |= 16;
                                        if (float.IsNaN(values.PQ[11].Err95))
                                            nonw |= 16;
                                        if (float.IsNaN(values.PQ[12].Err95))
                                            nonw |= 16;
                                        if (float.IsNaN(values.PQ[7].Err95))
                                            nonw |= 32;
                                        if (float.IsNaN(values.PQ[8].Err95))
                                            nonw |= 32;
                                        if (float.IsNaN(values.PQ[9].Err95))
                                            nonw |= 32;
                                        // A one-cell yellow note lists the missing groups below
                                        // the tables.
                                        if (nonw != 0)
                                        {
                                            y1 += 10;
                                            table2 = new Report_UT(1, 1, 650, true, 1, warnColor);
                                            table2.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, y1);
                                            y1 += table2.Table.SizeF.Height + 5;
                                            panel.Controls.Add(table2.Table);
                                            string missing = "";
                                            if ((nonw & 1) != 0)
                                                missing += "Freq, ";
                                            if ((nonw & 2) != 0)
                                                missing += "Unb, ";
                                            if ((nonw & 4) != 0)
                                                missing += "Ull, ";
                                            if ((nonw & 8) != 0)
                                                missing += "Uln, ";
                                            if ((nonw & 16) != 0)
                                                missing += "Flicker, ";
                                            if ((nonw & 32) != 0)
                                                missing += "THD, ";
                                            // Every harmonic number whose bit is set in harms is
                                            // appended, e.g. harms with bits 3 and 5 gives "(3,5),
                                            // ". Bit 64 is only set when at least one harmonic was
                                            // recorded, so the trailing comma is always there to
                                            // strip.
                                            if ((nonw & 64) != 0)
                                            {
                                                missing = missing + global::Resources.GlobalTR.Harmonics + " (";
                                                for (int i = 0; i < 26; i++)
                                                    if ((harms & 1 << i) != 0)
                                                        missing = missing + i.ToString() + ",";
                                                if (missing.Length > 1)
                                                    missing = missing.Substring(0, missing.Length - 1);
                                                missing += "), ";
                                            }
                                            // Removes the final ", ", e.g. nonw = 1 | 32 gives
                                            // "Freq, THD, " → "Freq, THD".
                                            if (missing.Length > 1)
                                                missing = missing.Substring(0, missing.Length - 2);
                                            table2.SetText(0, global::Resources.GlobalTR.TheAnalysedRecordDoesNotContainValuesForTheFollowingRequiredQuantities + ": " + missing);
                                        }
                                        // Each device's limit tables end its panel, so the event
                                        // table starts on a new one.
                                        panel = AddPanel(table, ref last1, ref y1);
                                        SomethingToShow = true;
                                    }
                                }
                            }
                            // Reached for every visited device, whether or not it had rows, so the
                            // section and heading are created even for a device without data.
                            if (!doneSomething)
                            {
                                table = Report_UT.AddReport(MasterReport, false, false, ref y);
                                panel = AddPanel(table, ref last1, ref y1);
                                doneSomething = true;
                                labelOrg = Report_UT.CreateLabel(global::Resources.GlobalTR.ComplianceReport, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y1);
                                labelOrg.Bookmark = labelOrg.Text;
                                labelOrg.BookmarkParent = null;
                                panel.Controls.Add(labelOrg);
                                if (PQShowDescription)
                                {
                                    AddPQDescription(panel, ref y1);
                                    panel = AddPanel(table, ref last1, ref y1);
                                }
                            }
                            // A device with no rows still gets its heading here, so its event
                            // results appear under its own name.
                            if (!lastIntervalInList)
                            {
                                panel.Controls.Add(Report_UT.CreateLabels(drep.MN.MeasurementPath, new QUADETOR.Types.DateRange(first, last).InteliString(false), ref y1, labelOrg, Interval != ReportInterval.AllData && !overAll));
                                overAll = true;
                                lastIntervalInList = true;
                            }
                            SomethingToShow = true;
                            if (PQShowDISDIP)
                            {
                                RecData data = null;
                                // Looks up this device's record in the event data for this
                                // interval end by comparing against the measurement identity.
                                if (idata != null)
                                    foreach (RecData rd in idata.data)
                                        if (rd.rec == id)
                                        {
                                            data = rd;
                                            break;
                                        }
                                // With no events, PQEmptyDISDIP chooses between an all-zero table
                                // and a one-line "no events" label; otherwise the recorded count
                                // table is drawn.
                                if (data == null || data.isZeroDISDIP())
                                    if (PQEmptyDISDIP)
                                    {
                                        AddDISDIPTable(empty, panel, ref y1);
                                    }
                                    else
                                        panel.Controls.Add(Report_UT.CreateLabel(global::Resources.GlobalTR.VoltageEvents + ": " + global::Resources.GlobalTR.NoEventsHaveBeenFound, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y1));
                                else
                                    AddDISDIPTable(data.table, panel, ref y1);
                            }
                            // Every device block ends by starting a new panel, so the last panel
                            // of the run is left empty.
                            panel = AddPanel(table, ref last1, ref y1);
                        }
                    }
                    // The next interval begins where this one ended; the loop stops once it
                    // reaches or passes the original end time.
                    first = last;
                } while (first < fullend);
                if (panel != null)
                {
                    // Drops the trailing empty panel left by the last AddPanel call.
                    if (panel.Controls.Count == 0)
                    {
                        table.Detail.Controls.Remove(panel);
                    }
                }
                // doneSomething stays false only when no device was visited at all.
                if (!doneSomething)
                {
                    errsMsgs.Add(global::Resources.GlobalTR.ComplianceReport + "\r\n" + global::Resources.GlobalTR.ThereIsNoRequiredDataToCreateReport);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and a generic message is added. Sections already added
                // to MasterReport are left in place.
                log.Error(e);
                errsMsgs.Add(global::Resources.GlobalTR.ComplianceReport + "\r\n" + global::Resources.GlobalTR.AnErrorOccurred);
            }
        }

        /// <summary>
        /// Adds the table that explains the percentile columns, then moves the caller's y cursor
        /// below it plus a 5-unit gap.
        /// </summary>
        void AddPQDescription(XRPanel panel, ref float yy)
        {
            // Six percentile entries are read below, so shorter or missing sets add nothing.
            if (PercentileSet == null || PercentileSet.Length < 6)
                return;
            // Eight rows: the header, a fixed frequency row, then one row for each of the first
            // six percentile entries (rows 2 to 7).
            Report_UT table = new Report_UT(8, 2, 650, true, .302f, Report_UT.HeaderColor);
            table.SetText(0, global::Resources.GlobalTR.Quantity, global::Resources.GlobalTR.Description);
            table.SetText(1, global::Resources.GlobalTR.Frequency, "% " + global::Resources.GlobalTR.Values + " (" + global::Resources.GlobalTR.OutOfLimits + ")");
            for (int i = 0; i < 6; i++)
                table.SetText(i + 2, PercentileSet[i].NameTranslated, GetPQDesc(PercentileSet[i]));
            table.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, yy);
            yy += table.Table.SizeF.Height + 5;
            panel.Controls.Add(table.Table);
        }
    }
}
