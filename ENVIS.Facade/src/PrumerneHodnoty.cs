/*
 * Turns archived measurement rows of several device archive layouts into report statistics:
 * per-slot sums, counts and timed minima and maxima, integrated energy, and power-quality
 * percentile counters. A caller feeds each row to Add, AddE or AddPQ on one instance and then
 * reads the public arrays, calling Sum once to turn sums into averages. The static CreateElist
 * reads one device's rows and builds an energy table in one of two ways: from counter readings
 * through the SetElmers overloads, or, for E50 data, by integrating power with AddE and closing
 * intervals with SetElmersM. Universal archive rows are read through property descriptors looked
 * up by name and cached per row type, and all three feeding methods share the single ltype field
 * for that cache. Slot positions come from the EValues and EPQValues layouts, where the gap
 * between two members is the number of channels a quantity holds.
 */
using System;
using System.Collections.Generic;
using ENVIS.Model;
using System.Reflection;
using QUADETOR;
using QUADETOR.Structures;
using QUADETOR.Lib;
using ENVIS.Business;
using QUADETOR.GUILib.TT.Reports;
using System.Collections;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo;
using ENVIS.DAL;
using QUADETOR.Types;
using Resources;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace ENVIS.Facade
{
    /// <summary>
    /// Accumulates archived readings of one device into per-quantity sums, counts, minima and
    /// maxima (indexed by EValues) and energy totals (sumE), and holds the power-quality percentile
    /// counters (PQ, indexed by EPQValues).
    /// </summary>
    public class PrumerneHodnoty
    {
        /// <summary>
        /// Builds the energy table for a report. The result starts with four header rows (caption,
        /// Initial, Total, Difference), followed by one row per interval. Returns null when drr is
        /// null, when the selected archive is unavailable, when no rows are found, or when an
        /// exception is thrown.
        /// </summary>
        public static List<JaltaroValues> CreateElist(IDataSource DS, IDisposable session, MainReport.DeviceReport drr, int elmDS, int MaxRow,
             ReportInterval interval, out bool[] sets)
        {
            // sets is cleared first so that every early return leaves the out parameter null; only
            // the E50 path later replaces it with an array.
            sets = null;
            // Any exception inside the block is logged and turned into a null result, so to the
            // caller a failure looks the same as a report with no data.
            try
            {
                if (drr == null)
                    return null;
                // E50 marks that the Jaltaro archive was selected. It forces interval grouping,
                // selects the AddE-based path and is written into the caption row at the end.
                bool E50 = false;
                // elmDS 0 forces the main archive and 1 forces the E50 archive. Any other value
                // tries the main archive first and falls back to E50.
                switch (elmDS)
                {
                    case 0:
                        if (drr.GetArchive(SmpArchiveTypes.Main) == false)
                            return null;
                        break;
                    case 1:
                        if (drr.GetArchive(SmpArchiveTypes.Jaltaro) == false)
                            return null;
                        E50 = true;
                        break;
                    default:
                        if (drr.GetArchive(SmpArchiveTypes.Main) == false)
                        {
                            if (drr.GetArchive(SmpArchiveTypes.Jaltaro) == false)
                                return null;
                            E50 = true;
                        }
                        break;
                }

                // Elist receives one row per emitted interval or reading. The four header rows are
                // inserted at its front only after all loops finish, so the interval rows start at
                // index 4.
                List<JaltaroValues> Elist = new List<JaltaroValues>();
                // Elist2 mirrors Elist for a second, nested interval size and is filled only on
                // the nested branches.
                List<JaltaroValues> Elist2 = new List<JaltaroValues>();

                // The range is widened by 400 ms on each side, so rows stamped a little before or
                // after the report bounds are still read.
                QUADETOR.Types.DateRange tr = new DateRange(drr.ar.dr.DateMin.AddMilliseconds(-400), drr.ar.dr.DateMax.AddMilliseconds(400));
                // rc owns the fetched rows and is disposed explicitly on both the empty exit and
                // the normal exit below.
                RowCollection rc = DS.GetRows(drr.MN, drr.ad, tr, session, 0, false);
                // An empty result is disposed here because the normal dispose further down is
                // never reached on this path.
                if (rc.Count == 0)
                {
                    rc.Dispose();
                    return null;
                }
                // Caption collects the interval label shown in the first header row, for example "
                // - " followed by the week text. It stays empty when rows are not grouped, and the
                // yearly step adds nothing to it.
                string Caption = "";
                string Caption2 = "";
                // changeToInterval makes the counter-based loops emit rows only when an interval
                // boundary is crossed, instead of once for every row.
                bool changeToInterval = false;
                bool nested = false;
                // reqPer is the chosen interval length in minutes. It stays 0 when no grouping
                // takes place, and in that case end is never advanced.
                float reqPer = 0;
                float reqPer2 = 0;
                // end is the next interval boundary in local time. It starts at the report start
                // and is aligned and advanced below.
                DateTime end = drr.ar.dr.DateMin.ToLocalTime();
                // Stays equal to end because reqPer2 is never raised above 0 and nested is never
                // set to true. The second list therefore stays empty.
                DateTime end2 = end.AddSeconds(0);
                // cnt serves both for the MaxRow test and for recognising the last row in the
                // loops, which is always handled as a closing row.
                int cnt = rc.Count;
                // Rows are grouped into intervals when there are more rows than MaxRow, and always
                // for E50 data.
                if (cnt > MaxRow || E50)
                {
                    changeToInterval = true;
                    // The span is measured between timeS and timeE, both converted to local time,
                    // and not between the widened read range used for GetRows.
                    var period = drr.ar.timeE.ToLocalTime() - drr.ar.timeS.ToLocalTime();
                    // This is the number of minutes each output row must cover to fit within
                    // MaxRow rows. Example: a 30-day report (43200 min) with MaxRow 100 gives 432,
                    // which rounds up to the 720-minute (12 h) step.
                    reqPer = (float)period.TotalMinutes / MaxRow;
                    bool skip = false;
                    // reqPer is rounded up to the next fixed step: 15, 30, 60, 120, 240, 360, 720
                    // or 1440 minutes, a week (10080), a month (43200) or a year (525600).
                    if (reqPer > 43200)
                    { reqPer = 525600; }
                    else if (reqPer > 10080)
                    {
                        // Steps above a week round up to 43200 minutes. Later code treats any
                        // reqPer of 43200 or more as whole calendar months, so 43200 means one
                        // month and 525600 twelve months.
                        reqPer = 43200;
                        Caption += " - " + GlobalTR.Month;
                    }
                    else
                        if (reqPer > 1440)
                        {
                            reqPer = 10080;
                            Caption += " - " + GlobalTR.Week;
                            // A week-long interval starts on the start of the week, and skip stops
                            // the minute/hour alignment below from moving it again.
                            end = QUADETORTime.GetStartOfWeek(end);
                            skip = true;
                        }
                        else
                            if (reqPer > 720)
                            {
                                // Steps of an hour or more pass their length in hours to
                                // GetInflectedString under the klic24 key, so 1440 passes 24 and
                                // 120 passes 2. The 30- and 15-minute steps below pass minutes
                                // under the minut key.
                                reqPer = 1440;
                                Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                            }
                            else
                                if (reqPer > 360)
                                {
                                    reqPer = 720;
                                    Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                                }
                                else
                                    if (reqPer > 240)
                                    {
                                        reqPer = 360;
                                        Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                                    }
                                    else
                                        if (reqPer > 120)
                                        {
                                            reqPer = 240;
                                            Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                                        }
                                        else
                                            if (reqPer > 60)
                                            {
                                                reqPer = 120;
                                                Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                                            }
                                            else
                                                if (reqPer > 30)
                                                {
                                                    reqPer = 60;
                                                    Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.klic24, (int)reqPer / 60);
                                                }
                                                else
                                                    if (reqPer > 15)
                                                    {
                                                        reqPer = 30;
                                                        Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.minut, (int)reqPer);
                                                    }
                                                    else
                                                    {
                                                        // Anything at or below 15 minutes ends here,
                                                        // including a reqPer of 0 from a zero-length period,
                                                        // so the shortest output step is always 15 minutes.
                                                        reqPer = 15;
                                                        Caption += " - " + ReportInterval.GetInflectedString(ReportIntervalEnum.minut, (int)reqPer);
                                                    }
                    // This aligns the first interval boundary down to a round value of the chosen
                    // step. Example: at 10:47:33 with a 15-minute step, end becomes 10:45:00.
                    if (!skip)
                    {
                        // Milliseconds and seconds are removed first, so the minute arithmetic
                        // below lands exactly on a boundary.
                        end = end.AddMilliseconds(-end.Millisecond);
                        end = end.AddSeconds(-end.Second);
                        // Steps under an hour here are 15 or 30 minutes, which divide an hour
                        // evenly, so minute % reqPer is the distance back to the last boundary.
                        // Example: minute 47 with a 30-minute step gives 17, so end moves to
                        // minute 30.
                        if (reqPer < 60)
                        {
                            end = end.AddMinutes(-(end.Minute % reqPer)); //změna začátku na zaokrouhlený interval
                        }
                        else
                        {
                            // From one hour upward the minutes are zeroed, and any further
                            // alignment works on the hour.
                            end = end.AddMinutes(-end.Minute);
                            if (reqPer < 1440)
                            {
                                // For multi-hour steps the hour is aligned the same way. Example:
                                // 13:xx with a 4-hour step becomes 12:00.
                                end = end.AddHours(-(end.Hour % (reqPer / 60))); //změna začátku na zaokrouhlený interval
                            }
                            else
                            {
                                // Day-long and longer steps start at midnight, and a one-day step
                                // keeps the current day.
                                end = end.AddHours(-end.Hour);
                                // Monthly steps start on day 1, and yearly steps also start in
                                // January.
                                if (reqPer >= 43200)
                                {
                                    // AddDays(-Day + 1) moves to the first of the month. Example:
                                    // day 17 moves back 16 days to day 1.
                                    end = end.AddDays(-end.Day + 1);
                                    if (reqPer >= 525600)//43200*12
                                        end = end.AddMonths(-end.Month + 1); //změna začátku na zaokrouhlený interval
                                }
                            }
                        }
                    }
                }
                // laste and last2e hold the previous SMP row for the main and nested lists. They
                // are passed by ref, so SetElmers can replace them with the row it just emitted.
                SmpArchiveJaltaroDB laste = null;
                SmpArchiveJaltaroDB last2e = null;
                // first1 and first2 let the SetElmers overloads capture the initial values into
                // fEL and fEL2 exactly once per list.
                bool first1 = true;
                bool first2 = true;
                // SIMON E50 data carries 16 sets of 4 channels (64 values). Every other source
                // carries 4.
                int FF = (E50 && drr.ad.archType == typeof(SIMONArchiveMainDB)) ? 64 : 4;
                // The caller's EL2 is passed in the current-value position of the SetElmers
                // overloads and SetElmersM, and EL1 in the previous-reading or running-total
                // position. After the loops, EL2 therefore holds the last reading and EL1 the
                // reading before it; on the E50 path, EL1 instead holds the running total.
                JaltaroValues fEL = new JaltaroValues(FF);
                JaltaroValues EL = new JaltaroValues(FF);
                JaltaroValues EL1 = new JaltaroValues(FF);
                JaltaroValues EL2 = new JaltaroValues(FF);
                JaltaroValues fEL2 = new JaltaroValues(FF);
                JaltaroValues EL02 = new JaltaroValues(FF);
                JaltaroValues EL12 = new JaltaroValues(FF);
                JaltaroValues EL22 = new JaltaroValues(FF);
                // cc counts rows as they are read, so each loop can recognise the final row by cc
                // == cnt.
                int cc = 0;
                if (E50)
                {
                    // pr integrates the energy of the current interval, and pr2 does the same for
                    // the nested interval. SetElmersM clears each one after emitting its row.
                    PrumerneHodnoty pr = new PrumerneHodnoty();
                    PrumerneHodnoty pr2 = new PrumerneHodnoty();
                    // Only the 64-value SIMON layout needs the per-set flags. With 4 values
                    // pr.sets stays null, and SetElmersM does not read it in that case.
                    if (FF == 64)
                    {
                        pr.sets = new bool[16];
                        pr2.sets = new bool[16];
                    }
                    // The caller receives the same array that AddE marks for each SIMON set it
                    // finds.
                    sets = pr.sets;

                    // end is moved to the close of the first interval. Values of 43200 or more
                    // count in whole months.
                    if (reqPer >= 43200)
                        end = end.AddMonths((int)(reqPer / 43200));
                    else
                        end = end.AddMinutes(reqPer);

                    if (reqPer2 >= 43200)
                        end2 = end2.AddMonths((int)(reqPer2 / 43200));
                    else
                        end2 = end2.AddMinutes(reqPer2);


                    // Each row is integrated into pr before the boundary test, so the row that
                    // crosses a boundary is counted in the interval being closed.
                    foreach (object o1 in rc)
                    {
                        cc++;
                        // A row that is not a QuadetorStructure arrives as null, and AddE then
                        // throws when it reads the record period. The method returns null through
                        // the catch.
                        pr.AddE(o1 as QuadetorStructure);
                        if (nested)
                        { pr2.AddE(o1 as QuadetorStructure); }
                        // The last row is never closed here; the flush after the loop emits it, so
                        // the final partial interval is still output.
                        if (cc != cnt)
                        {
                            // Several empty intervals may be skipped at once. Only one row is
                            // emitted for them, stamped with the time of the row that crossed the
                            // boundary.
                            if (pr.time >= end)
                            {
                                // The do loop steps end forward until it passes pr.time. Example:
                                // with 15-minute steps, end 10:15 and a row at 10:47, end goes to
                                // 10:30, 10:45 and finally 11:00.
                                do
                                {
                                    // Monthly steps use AddMonths so that calendar month lengths
                                    // are kept. 43200/43200 gives 1 month, and 525600/43200 =
                                    // 12.17 is cut to 12 months by the int cast.
                                    if (reqPer >= 43200)
                                        end = end.AddMonths((int)(reqPer / 43200));
                                    else
                                        end = end.AddMinutes(reqPer);
                                } while (pr.time >= end);
                                SetElmersM(Elist, EL2, EL1, pr);
                            }
                            if (nested && pr.time >= end2)
                            {
                                do
                                {
                                    if (reqPer2 >= 43200)
                                        end2 = end2.AddMonths((int)(reqPer2 / 43200));
                                    else
                                        end2 = end2.AddMinutes(reqPer2);
                                } while (pr.time >= end2);

                                SetElmersM(Elist2, EL22, EL12, pr2);
                            }
                        }
                    }
                    // This flushes the final interval. EL1 then holds the running total, copied to
                    // EL2 for the Total header row.
                    SetElmersM(Elist, EL2, EL1, pr);
                    EL2.Set(EL1);
                    if (nested)
                    {
                        EL22.Set(EL12);
                    }
                }
                else
                    if (drr.ad.archType == typeof(UniArchiveBase))
                {
                    // e1 keeps the property lookups for the current row type and the latest
                    // counter values, and it is reused for every row of the pass.
                    UniProps e1 = new UniProps();
                    // The typed foreach casts every row to UniArchiveBase, so a row of another
                    // type throws InvalidCastException and the method returns null through the
                    // catch.
                    foreach (UniArchiveBase e in rc)
                    {
                        cc++;
                        // With interval grouping, a row is emitted only when a boundary is
                        // crossed, and also on the last row. Without grouping, every row is
                        // emitted.
                        if (changeToInterval && cc != cnt)
                        {
                            if (e.TimeLocal >= end)
                            {
                                do
                                {
                                    if (reqPer >= 43200)
                                        end = end.AddMonths((int)(reqPer / 43200));
                                    else
                                        end = end.AddMinutes(reqPer);
                                } while (e.TimeLocal >= end);
                                SetElmers(Elist, EL2, EL1, EL, e1, ref first1, ref fEL, e);
                            }
                        }
                        else
                        {
                            SetElmers(Elist, EL2, EL1, EL, e1, ref first1, ref fEL, e);
                        }
                    }
                }
                else
                {
                    // Rows that are not SmpArchiveJaltaroDB are skipped but still counted in cc,
                    // because cc is incremented before the type test.
                    foreach (var row in rc)
                    {
                        cc++;
                        SmpArchiveJaltaroDB e = row as SmpArchiveJaltaroDB;
                        if (e != null)
                        {
                            // When grouping, laste changes only when SetElmers is called. Each
                            // emitted difference therefore spans from the previously emitted row
                            // to the row that crosses the boundary.
                            if (changeToInterval && cc != cnt)
                            {
                                if (e.key.TimeLocal >= end)
                                {
                                    do
                                    {
                                        if (reqPer >= 43200)
                                            end = end.AddMonths((int)(reqPer / 43200));
                                        else
                                            end = end.AddMinutes(reqPer);
                                    } while (e.key.TimeLocal >= end);
                                    SetElmers(Elist, EL2, EL1, EL, e, ref laste, ref first1, ref fEL);
                                }
                                if (nested)
                                {
                                    if (e.key.TimeLocal >= end2)
                                    {
                                        do
                                        {
                                            if (reqPer2 >= 43200)
                                                end2 = end2.AddMonths((int)(reqPer2 / 43200));
                                            else
                                                end2 = end2.AddMinutes(reqPer2);
                                        } while (e.key.TimeLocal >= end2);
                                        SetElmers(Elist2, EL22, EL12, EL02, e, ref last2e, ref first2, ref fEL2);
                                    }

                                }
                            }
                            else
                            {
                                SetElmers(Elist, EL2, EL1, EL, e, ref laste, ref first1, ref fEL);
                                if (nested)
                                    SetElmers(Elist2, EL22, EL12, EL02, e, ref last2e, ref first2, ref fEL2);
                            }
                        }
                    }
                }
                // rc is always non-null at this point, because an earlier line already read
                // rc.Count.
                if (rc != null)
                {
                    rc.Dispose();
                }
                // The header rows are inserted at the front in a fixed order (0..3). Consumers
                // read Elist[0].I[3] as the E50 flag.
                if (Elist.Count >= 1)
                {
                    // The caption row carries FF zeroed channels plus the interval caption, and
                    // its I[3] is overwritten below with the E50 flag.
                    Elist.Insert(0, new JaltaroValues(FF) { Caption = Caption });
                    // Initial copies fEL. For universal rows fEL is the first absolute reading;
                    // for SMP and E50 rows it is the zero first difference.
                    Elist.Insert(1, new JaltaroValues(GlobalTR.Initial, fEL));
                    Elist.Insert(2, new JaltaroValues(GlobalTR.Total, EL2));
                    // Difference = Total - Initial, computed per channel and stored in EL1.
                    EL1.Diff(EL1, EL2, fEL);
                    Elist.Insert(3, new JaltaroValues(GlobalTR.Difference, EL1));
                    Elist[0].I[3] = E50 ? 1 : 0;
                    // The Initial and Total header rows carry the report start and end times,
                    // while the interval rows carry the times of their own rows.
                    Elist[1].Time = drr.ar.timeS.ToLocalTime();
                    Elist[2].Time = drr.ar.timeE.ToLocalTime();
                }
                if (Elist2.Count >= 1)
                {
                    Elist2.Insert(0, new JaltaroValues(FF) { Caption = Caption2 });
                    Elist2.Insert(1, new JaltaroValues(GlobalTR.Initial, fEL2));
                    Elist2.Insert(2, new JaltaroValues(GlobalTR.Total, EL22));
                    EL12.Diff(EL12, EL22, fEL2);
                    Elist2.Insert(3, new JaltaroValues(GlobalTR.Difference, EL12));
                    Elist2[0].I[3] = E50 ? 1 : 0;
                    Elist2[1].Time = drr.ar.timeS.ToLocalTime();
                    Elist2[2].Time = drr.ar.timeE.ToLocalTime();
                }
                // If no row was emitted, Elist is returned empty and without header rows, which
                // differs from the null returned when there is no data at all.
                return Elist;
            }
            catch (Exception ex)
            {
                LogFnc.LogDebug(ex, "CreateElist");
            }
            return null;
        }

        /// <summary>
        /// Counter-based energy for SMP rows. EL1 receives the current meter readings, EL2 the
        /// previous ones, and EL their difference. The first call only stores the row in laste, so
        /// the first output row is produced on the second call.
        /// </summary>
        public static void SetElmers(List<JaltaroValues> Elist, JaltaroValues EL1, JaltaroValues EL2, JaltaroValues EL,
            SmpArchiveJaltaroDB e1, ref SmpArchiveJaltaroDB laste, ref bool first, ref JaltaroValues fEL)
        {
            // The 24 values are the three phases of I/E/L/C and of their tariff counterparts. Set
            // derives index 3 from the sum of the tariff values.
            EL1.Set(
                e1.I0c, e1.I1c, e1.I2c,
                e1.E0c, e1.E1c, e1.E2c,
                e1.L0c, e1.L1c, e1.L2c,
                e1.C0c, e1.C1c, e1.C2c,
                e1.IT0c, e1.IT1c, e1.IT2c,
                e1.ET0c, e1.ET1c, e1.ET2c,
                e1.LT0c, e1.LT1c, e1.LT2c,
                e1.CT0c, e1.CT1c, e1.CT2c);
            // With no previous row, EL2 keeps what it already held; on the first call that is the
            // zeros from construction.
            if (laste != null)
                EL2.Set(laste.I0c, laste.I1c, laste.I2c,
                    laste.E0c, laste.E1c, laste.E2c,
                    laste.L0c, laste.L1c, laste.L2c,
                    laste.C0c, laste.C1c, laste.C2c,
                    laste.IT0c, laste.IT1c, laste.IT2c,
                    laste.ET0c, laste.ET1c, laste.ET2c,
                    laste.LT0c, laste.LT1c, laste.LT2c,
                    laste.CT0c, laste.CT1c, laste.CT2c);
            // Diff writes EL1 minus EL2 into EL for every channel, including the index-3 totals
            // that Set built from the tariff values.
            EL.Diff(EL, EL1, EL2);
            // fEL keeps the first computed difference, which is zero on the very first call
            // because laste is still null and EL2 still holds zeros.
            if (first)
            {
                first = false;
                fEL.Set(EL);
            }
            if (laste == null)
            {
                laste = e1;
                return;
            }
            // laste moves to this row only when a row is emitted, so the next difference is taken
            // from here.
            laste = e1;
            // The JaltaroValues(DateTime, JaltaroValues) constructor copies every array, so later
            // changes to EL do not alter the listed row.
            Elist.Add(new JaltaroValues(e1.key.TimeLocal, EL));
        }
        /// <summary>
        /// Counter-based energy for universal-archive rows. EL2 keeps the previous readings between
        /// calls, so it must not be reset by the caller within one pass.
        /// </summary>
        public static void SetElmers(List<JaltaroValues> Elist, JaltaroValues EL1, JaltaroValues EL2, JaltaroValues EL,
            UniProps e1, ref bool first, ref JaltaroValues fEL, UniArchiveBase row)
        {
            // e1 reads the current counters into its double arrays, and Set(UniProps) then rotates
            // them into the phase-first order used by JaltaroValues.
            e1.Set(row);
            EL1.Set(e1);
            // On the first call EL2 still holds zeros, so EL equals the full first reading, and
            // that reading becomes fEL.
            EL.Diff(EL, EL1, EL2);
            // The first row only sets fEL and is not listed, because no earlier reading exists to
            // take a difference from.
            if (first)
            {
                first = false;
                fEL.Set(EL);
            }
            else
            {
                Elist.Add(new JaltaroValues(row.TimeLocal, EL));
            }
            // Copying the current reading into EL2 makes it the baseline for the difference on the
            // next call.
            EL2.Set(EL1);
        }
        /// <summary>
        /// Converts the accumulated E50 energy (pr.sumE) into one output row, adds it to the
        /// running total EL2, and clears the accumulators for the next interval.
        /// </summary>
        public static void SetElmersM(List<JaltaroValues> Elist, JaltaroValues EL1, JaltaroValues EL2, PrumerneHodnoty pr)
        {
            // With 4 channels, indexes 19..34 of sumE hold P+, Q+, P-, Q-. This matches Addee,
            // where negative values shift by 8.
            int cnt = EL1.I.Length;
            if (cnt == 4)
            {
                #region 1 Set
                // The sumE order P, Q, P-, Q- (from index 19) maps to I, L, E, C. That is why E
                // reads from 27 and L from 23.
                EL1.SetPpm(EL1.I, EL1.It, 0, (float)pr.sumE[19], (float)pr.sumE[20], (float)pr.sumE[21], (float)pr.sumE[22], 0);
                EL1.SetPpm(EL1.E, EL1.Et, 0, (float)pr.sumE[27], (float)pr.sumE[28], (float)pr.sumE[29], (float)pr.sumE[30], 0);
                EL1.SetPpm(EL1.L, EL1.Lt, 0, (float)pr.sumE[23], (float)pr.sumE[24], (float)pr.sumE[25], (float)pr.sumE[26], 0);
                EL1.SetPpm(EL1.C, EL1.Ct, 0, (float)pr.sumE[31], (float)pr.sumE[32], (float)pr.sumE[33], (float)pr.sumE[34], 0);
                #endregion
            }
            else
            {
                // In the 16-set layout each set takes 16 consecutive sumE slots starting at 19.
                // Sets with no data are skipped, but ind still advances by 16.
                int ind = 19;
                // i steps by 4 through the 64 channels, so i / 4 is the set number 0..15, matching
                // the 16 flags AddE sets for SIMON rows.
                for (int i = 0; i < cnt; i += 4)
                {
                    if (pr.sets[i / 4])
                    {
                        #region 16 Set
                        // Example: set 2 (i = 8) gives ind = 19 + 32 = 51. P is read from 51..54
                        // into I, Q from 55..58 into L, negative P from 59..62 into E, and
                        // negative Q from 63..66 into C.
                        EL1.SetPpm(EL1.I, EL1.It, i, (float)pr.sumE[ind], (float)pr.sumE[ind + 1], (float)pr.sumE[ind + 2], (float)pr.sumE[ind + 3], 0);
                        EL1.SetPpm(EL1.E, EL1.Et, i, (float)pr.sumE[ind + 8], (float)pr.sumE[ind + 9], (float)pr.sumE[ind + 10], (float)pr.sumE[ind + 11], 0);
                        EL1.SetPpm(EL1.L, EL1.Lt, i, (float)pr.sumE[ind + 4], (float)pr.sumE[ind + 5], (float)pr.sumE[ind + 6], (float)pr.sumE[ind + 7], 0);
                        EL1.SetPpm(EL1.C, EL1.Ct, i, (float)pr.sumE[ind + 12], (float)pr.sumE[ind + 13], (float)pr.sumE[ind + 14], (float)pr.sumE[ind + 15], 0);
                    }
                    ind += 16;
                    #endregion
                }
            }
            // EL2 accumulates every emitted interval. The caller copies this running total into
            // the Total header row after the loop.
            EL2.Add(EL1);
            Elist.Add(new JaltaroValues(pr.time.ToLocalTime(), EL1));
            // This must run after the row is emitted, so that the next interval starts from zero.
            pr.ClearE();
        }

        /// <summary>
        /// Time of the last added row. AddAvgMM and related methods stamp it on new minima and
        /// maxima, and AddE uses it for energy time steps.
        /// </summary>
        public DateTime time = DateTime.MinValue;
        public List<JaltaroValues> Elist;
        /// <summary>
        /// avg, avgMin, avgMax and avgMM hold the property-to-slot mappings built for the current
        /// universal row type. Add reads every row through all four lists.
        /// </summary>
        List<Stat> avg;
        List<StatM> avgMin;
        List<StatM> avgMax;
        List<StatMM> avgMM;
        /// <summary>
        /// EE holds signed power properties that Addee splits by sign. EESep holds properties that
        /// are already split, and AddeeSep writes them to fixed slots.
        /// </summary>
        List<EvalUni> EE;
        List<EvalUni> EESep;

        /// <summary>
        /// ltype is the row type the cached lookups were last built for. null forces a build on the
        /// first universal row, and Add, AddE and AddPQ all compare against this same field.
        /// </summary>
        Type ltype = null;
        public DateTime timeE1 = DateTime.MinValue;
        public DateTime timeE2 = DateTime.MinValue;
        /// <summary>
        /// All accumulator arrays are sized to EValues.len, with min and max set to sentinels so
        /// that the first value always replaces them.
        /// </summary>
        public PrumerneHodnoty()
        {
            Initialize();
        }
        /// <summary>
        /// Adds one archived row to the avg/min/max accumulators. The source type decides which
        /// fields are read and where they go in the EValues index space.
        /// </summary>
        public void Add(QuadetorStructure d)
        {
            Session sm = d.Session;
            // Each branch sets time first, because the min/max helpers stamp minT and maxT with
            // it.
            if (d is SmpArchiveMainDB)
            {
                SmpArchiveMainDB sad = d as SmpArchiveMainDB;
                // Add stores key.Time while AddE stores key.TimeLocal, so the minT and maxT stamps
                // use key.Time.
                time = sad.key.Time;
                if (sad.fdb != null)
                    AddAvgMM((int)EValues.f, sad.fdb.avg_fC);
                Add((int)EValues.U, sad.avg_uLN, sad.min_uLN, sad.max_uLN);
                AddULL((int)EValues.ULL, sad.avg_uLL, sad.min_uLL, sad.max_uLL);

                Add((int)EValues.I, sad.avg_iL, sad.min_iL, sad.max_iL);

                Add((int)EValues.THDu, sad.avg_uTHD, sad.min_uTHD, sad.max_uTHD);

                Add((int)EValues.THDi, sad.avg_iTHD, sad.min_iTHD, sad.max_iTHD);

                Add((int)EValues.P, sad.avg_Pc, sad.min_Pc, sad.max_Pc);

                Add((int)EValues.Q, sad.avg_Qc, sad.min_Qc, sad.max_Qc);

                Add((int)EValues.Pfh, sad.avg_Pfhc, sad.min_Pfhc, sad.max_Pfhc);
                Add((int)EValues.Qfh, sad.avg_Qfhc, sad.min_Qfhc, sad.max_Qfhc);

                Add((int)EValues.S, sad.avg_S, sad.min_S, sad.max_S);

                Add((int)EValues.D, sad.avg_D, sad.min_D, sad.max_D);

                // Power factor and cos values have no min or max records. AddAvg only adds to the
                // sum and count, so these slots keep their min and max sentinels.
                if (sad.PF != null)
                {
                    AddAvg((int)EValues.PF, sad.PF.PF1C);
                    AddAvg((int)EValues.PF + 1, sad.PF.PF2C);
                    AddAvg((int)EValues.PF + 2, sad.PF.PF3C);
                    AddAvg((int)EValues.PF + 3, sad.PF.PF3PC);
                }

                // Flicker values go into three-slot blocks: Pst takes 52..54 and Plt takes 55..57.
                if (sad.flikr != null)
                {
                    AddAvgMM((int)EValues.Plt, sad.flikr.flikr_Plt1C);
                    AddAvgMM((int)EValues.Plt + 1, sad.flikr.flikr_Plt2C);
                    AddAvgMM((int)EValues.Plt + 2, sad.flikr.flikr_Plt3C);

                    AddAvgMM((int)EValues.Pst, sad.flikr.flikr_Pst1C);
                    AddAvgMM((int)EValues.Pst + 1, sad.flikr.flikr_Pst2C);
                    AddAvgMM((int)EValues.Pst + 2, sad.flikr.flikr_Pst3C);
                }
                // Unbalance has a single value per row, so its minimum and maximum are tracked
                // from that value alone.
                AddAvgMM((int)EValues.Unb, sad.UNBuc);
                AddAvg((int)EValues.COS, sad.cos1C.Val);
                AddAvg((int)EValues.COS + 1, sad.cos2C.Val);
                AddAvg((int)EValues.COS + 2, sad.cos3C.Val);
                AddAvg((int)EValues.COS + 3, sad.cos3PC.Val);

                // At most 4 channels of harmonics are stored, each in a 50-slot block.
                // _MaxHarmonic never exceeds 50, so blocks cannot overlap.
                if (_MaxHarmonic > 0)
                {
                    // cnt and ind are shared by the four harmonic blocks below and are set again
                    // in each one.
                    int cnt;
                    int ind;
                    {
                        float[][] f = sad.HarmU;
                        float[] tf;
                        if (f != null)
                        {
                            // Rows with more than four channels keep only the first four. Rows
                            // with fewer leave the remaining blocks untouched, and null channels
                            // are skipped.
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    // Array element j goes to offset j, so element 0 lands at the
                                    // block start. Example: channel 2, element 7 goes to 60 + 100
                                    // + 7 = 167.
                                    ind = (int)EValues.HarmU + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.InterHarmU;
                        if (f != null)
                        {
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    // Interharmonics use the same 50-slot layout, starting at
                                    // HarmUi (460).
                                    ind = (int)EValues.HarmUi + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.HarmI;
                        if (f != null)
                        {
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    ind = (int)EValues.HarmI + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.InterHarmI;
                        if (f != null)
                        {
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    ind = (int)EValues.HarmIi + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (d is SIMONArchiveMainDB)
            {
                // This flag is set permanently on the first SIMON row. It later selects the
                // 8-channel property mapping in the universal-archive branch.
                isSIMONPQ = true;
                SIMONArchiveMainDB sad = d as SIMONArchiveMainDB;
                time = sad.key.Time;

                if (sad.fdb != null)
                    AddAvgMM((int)EValues.f, sad.fdb.avg_fC);

                Add((int)EValues.U, sad.avg_uLN, sad.min_uLN, sad.max_uLN);
                AddULL((int)EValues.ULL, sad.avg_uLL, sad.min_uLL, sad.max_uLL);

                Add((int)EValues.THDu, sad.avg_uTHD, sad.min_uTHD, sad.max_uTHD);

                SIMONSetDB setdb = sad.set1;
                if (setdb != null)
                {
                    Add((int)EValues.I, setdb.avg_iL, setdb.min_iL, setdb.max_iL);
                    Add((int)EValues.THDi, setdb.avg_iTHD, setdb.min_iTHD, setdb.max_iTHD);
                    Add((int)EValues.P, setdb.avg_Pc, setdb.min_Pc, setdb.max_Pc);
                    Add((int)EValues.Q, setdb.avg_Qc, setdb.min_Qc, setdb.max_Qc);
                    Add((int)EValues.Pfh, setdb.avg_Pfhc, setdb.min_Pfhc, setdb.max_Pfhc);
                    Add((int)EValues.Qfh, setdb.avg_Qfhc, setdb.min_Qfhc, setdb.max_Qfhc);
                    Add((int)EValues.S, setdb.avg_S, setdb.min_S, setdb.max_S);
                    Add((int)EValues.D, setdb.avg_D, setdb.min_D, setdb.max_D);
                    if (setdb.PF != null)
                    {
                        AddAvg((int)EValues.PF, setdb.PF.PF1C);
                        AddAvg((int)EValues.PF + 1, setdb.PF.PF2C);
                        AddAvg((int)EValues.PF + 2, setdb.PF.PF3C);
                        AddAvg((int)EValues.PF + 3, setdb.PF.PF3PC);
                    }
                    AddAvg((int)EValues.COS, setdb.cos1C.Val);
                    AddAvg((int)EValues.COS + 1, setdb.cos2C.Val);
                    AddAvg((int)EValues.COS + 2, setdb.cos3C.Val);
                    AddAvg((int)EValues.COS + 3, setdb.cos3PC.Val);
                }
                if (sad.flikr != null)
                {
                    AddAvgMM((int)EValues.Plt, sad.flikr.flikr_Plt1C);
                    AddAvgMM((int)EValues.Plt + 1, sad.flikr.flikr_Plt2C);
                    AddAvgMM((int)EValues.Plt + 2, sad.flikr.flikr_Plt3C);

                    AddAvgMM((int)EValues.Pst, sad.flikr.flikr_Pst1C);
                    AddAvgMM((int)EValues.Pst + 1, sad.flikr.flikr_Pst2C);
                    AddAvgMM((int)EValues.Pst + 2, sad.flikr.flikr_Pst3C);
                }

                AddAvgMM((int)EValues.Unb, sad.UNBuc);

                SIMONSetDB sdb;
                int ind2;
                // Set 0 was handled above as set1. Sets 1..15 go into per-feeder blocks of 4 slots
                // each. Example: set 3 writes from If + 8.
                for (int i = 1; i < 16; i++)
                {
                    // sad.set must hold at least 16 entries. A shorter array throws
                    // IndexOutOfRangeException out of Add, which has no catch.
                    sdb = sad.set[i];
                    if (sdb != null)
                    {
                        ind2 = (i - 1) * 4;

                        // Each feeder block is 4 slots, and the If block spans 60 slots
                        // (860..919), exactly enough for sets 1..15.
                        Add((int)EValues.If + ind2, sdb.avg_iL, sdb.min_iL, sdb.max_iL);
                        Add((int)EValues.THDif + ind2, sdb.avg_iTHD, sdb.min_iTHD, sdb.max_iTHD);
                        Add((int)EValues.Pf + ind2, sdb.avg_Pc, sdb.min_Pc, sdb.max_Pc);
                        Add((int)EValues.Qf + ind2, sdb.avg_Qc, sdb.min_Qc, sdb.max_Qc);
                        Add((int)EValues.Pfhf + ind2, sdb.avg_Pfhc, sdb.min_Pfhc, sdb.max_Pfhc);
                        Add((int)EValues.Qfhf + ind2, sdb.avg_Qfhc, sdb.min_Qfhc, sdb.max_Qfhc);
                        Add((int)EValues.Sf + ind2, sdb.avg_S, sdb.min_S, sdb.max_S);
                        Add((int)EValues.Df + ind2, sdb.avg_D, sdb.min_D, sdb.max_D);

                        if (sdb.PF != null)
                        {
                            AddAvg((int)EValues.PFf + ind2, sdb.PF.PF1C);
                            AddAvg((int)EValues.PFf + ind2 + 1, sdb.PF.PF2C);
                            AddAvg((int)EValues.PFf + ind2 + 2, sdb.PF.PF3C);
                            AddAvg((int)EValues.PFf + ind2 + 3, sdb.PF.PF3PC);
                        }
                        AddAvg((int)EValues.COSf + ind2, sdb.cos1C.Val);
                        AddAvg((int)EValues.COSf + ind2 + 1, sdb.cos2C.Val);
                        AddAvg((int)EValues.COSf + ind2 + 2, sdb.cos3C.Val);
                        AddAvg((int)EValues.COSf + ind2 + 3, sdb.cos3PC.Val);
                    }
                }

                if (_MaxHarmonic > 0)
                {
                    int cnt;
                    int ind;
                    {
                        float[][] f = sad.HarmU;
                        float[] tf;
                        if (f != null)
                        {
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    ind = (int)EValues.HarmU + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.InterHarmU;
                        if (f != null)
                        {
                            cnt = f.Length;
                            if (cnt > 4)
                                cnt = 4;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    ind = (int)EValues.HarmUi + i * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.HarmI;
                        if (f != null)
                        {
                            cnt = f.Length;


                            // Up to 64 current channels are read. The first 4 go to HarmI, and the
                            // rest go to the per-feeder HarmIf blocks, 50 slots each.
                            if (cnt > 64)
                                cnt = 64;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    // Example: channel 6 goes to HarmIf + (6 - 4) * 50 = 1560, and
                                    // channel 63, the last one allowed by the cap, starts at 4410.
                                    if (i < 4)
                                        ind = (int)EValues.HarmI + i * 50;
                                    else
                                        ind = (int)EValues.HarmIf + (i - 4) * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                    {
                        float[][] f = sad.InterHarmI;
                        if (f != null)
                        {
                            cnt = f.Length;
                            // Interharmonic currents follow the same split: channels 0..3 go to
                            // HarmIi and channels 4..63 to HarmIif.
                            if (cnt > 64)
                                cnt = 64;
                            for (int i = 0; i < cnt; i++)
                            {
                                float[] tf = f[i];
                                if (tf != null)
                                {
                                    int cnt2 = tf.Length;
                                    if (cnt2 > _MaxHarmonic)
                                        cnt2 = _MaxHarmonic;
                                    if (i < 4)
                                        ind = (int)EValues.HarmIi + i * 50;
                                    else
                                        ind = (int)EValues.HarmIif + (i - 4) * 50;
                                    for (int j = 0; j < cnt2; j++)
                                    {
                                        AddAvgMM(ind + j, tf[j]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                if (d is SmyzArchiveDataDB)
            {
                // These rows carry one value per quantity, so Addp uses it as the average and as
                // the min and max candidate.
                SmyzArchiveDataDB sad = d as SmyzArchiveDataDB;
                time = sad.key.Time;

                Addp(EValues.f, sad.Frc);

                Addp(EValues.U, sad.U1c);
                Addp(EValues.U + 1, sad.U2c);
                Addp(EValues.U + 2, sad.U3c);

                Addp(EValues.I, sad.I1c);
                Addp(EValues.I + 1, sad.I2c);
                Addp(EValues.I + 2, sad.I3c);

                Addp(EValues.THDu, sad.ThdU1c);
                Addp(EValues.THDu + 1, sad.ThdU2c);
                Addp(EValues.THDu + 2, sad.ThdU3c);

                Addp(EValues.THDi, sad.ThdI1c);
                Addp(EValues.THDi + 1, sad.ThdI2c);
                Addp(EValues.THDi + 2, sad.ThdI3c);

                Addp(EValues.P, sad.P1c);
                Addp(EValues.P + 1, sad.P2c);
                Addp(EValues.P + 2, sad.P3c);
                Addp(EValues.P + 3, sad.P3Fc);

                Addp(EValues.Q, sad.Q1c);
                Addp(EValues.Q + 1, sad.Q2c);
                Addp(EValues.Q + 2, sad.Q3c);
                Addp(EValues.Q + 3, sad.Q3Fc);

                Addp(EValues.S, sad.S1c);
                Addp(EValues.S + 1, sad.S2c);
                Addp(EValues.S + 2, sad.S3c);
                Addp(EValues.S + 3, sad.S3Fc);
            }
            else
                if (d is SmlmnAllActDataDB)
            {
                // This layout also provides a fourth current i4C and line-to-line voltages, which
                // fill ULL..ULL+2.
                SmlmnAllActDataDB sad = d as SmlmnAllActDataDB;
                time = sad.key.Time;

                Addp(EValues.f, sad.frequencyc);

                Addp(EValues.U, sad.uLN1C);
                Addp(EValues.U + 1, sad.uLN2C);
                Addp(EValues.U + 2, sad.uLN3C);

                Addp(EValues.ULL, sad.uLL1C);
                Addp(EValues.ULL + 1, sad.uLL2C);
                Addp(EValues.ULL + 2, sad.uLL3C);

                Addp(EValues.I, sad.i1C);
                Addp(EValues.I + 1, sad.i2C);
                Addp(EValues.I + 2, sad.i3C);
                Addp(EValues.I + 3, sad.i4C);

                Addp(EValues.THDu, sad.uTHD1C);
                Addp(EValues.THDu + 1, sad.uTHD2C);
                Addp(EValues.THDu + 2, sad.uTHD3C);

                Addp(EValues.THDi, sad.iTHD1C);
                Addp(EValues.THDi + 1, sad.iTHD2C);
                Addp(EValues.THDi + 2, sad.iTHD3C);

                Addp(EValues.P, sad.p1C);
                Addp(EValues.P + 1, sad.p2C);
                Addp(EValues.P + 2, sad.p3C);
                Addp(EValues.P + 3, sad.p3PC);

                Addp(EValues.Q, sad.var1C);
                Addp(EValues.Q + 1, sad.var2C);
                Addp(EValues.Q + 2, sad.var3C);
                Addp(EValues.Q + 3, sad.var3PC);

                Addp(EValues.S, sad.S1C);
                Addp(EValues.S + 1, sad.S2C);
                Addp(EValues.S + 2, sad.S3C);
                Addp(EValues.S + 3, sad.S3PC);
            }
            else
                if (d is NovStateDB)
            {
                // Only the first slot of each block is filled for this layout, and it has no power
                // values.
                NovStateDB sad = d as NovStateDB;
                time = sad.key.Time;
                Addp(EValues.f, sad.frC);
                Addp(EValues.U, sad.uC);
                Addp(EValues.I, sad.iC);
                Addp(EValues.THDu, sad.ThdUC);
                Addp(EValues.THDi, sad.ThdIC);
            }
            else
                    if (d is PA33ArchivedActDataDB)
            {
                // This layout maps into the same slots as the previous ones, with three voltage
                // and current channels and four power channels.
                PA33ArchivedActDataDB sad = d as PA33ArchivedActDataDB;
                time = sad.key.Time;

                Addp(EValues.f, sad.FreqC);

                Addp(EValues.U, sad.ULN1C);
                Addp(EValues.U + 1, sad.ULN2C);
                Addp(EValues.U + 2, sad.ULN3C);

                Addp(EValues.ULL, sad.ULL1C);
                Addp(EValues.ULL + 1, sad.ULL2C);
                Addp(EValues.ULL + 2, sad.ULL3C);

                Addp(EValues.I, sad.I1C);
                Addp(EValues.I + 1, sad.I2C);
                Addp(EValues.I + 2, sad.I3C);

                Addp(EValues.THDu, sad.THDU1C);
                Addp(EValues.THDu + 1, sad.THDU2C);
                Addp(EValues.THDu + 2, sad.THDU3C);

                Addp(EValues.THDi, sad.THDI1C);
                Addp(EValues.THDi + 1, sad.THDI2C);
                Addp(EValues.THDi + 2, sad.THDI3C);

                Addp(EValues.P, sad.P1C);
                Addp(EValues.P + 1, sad.P2C);
                Addp(EValues.P + 2, sad.P3C);
                Addp(EValues.P + 3, sad.P3PC);

                Addp(EValues.Q, sad.Q1C);
                Addp(EValues.Q + 1, sad.Q2C);
                Addp(EValues.Q + 2, sad.Q3C);
                Addp(EValues.Q + 3, sad.Q3PC);


                Addp(EValues.S, sad.S1C);
                Addp(EValues.S + 1, sad.S2C);
                Addp(EValues.S + 2, sad.S3C);
                Addp(EValues.S + 3, sad.S3PC);
            }
            else
            if (d is UniArchiveBase)
            {
                UniArchiveBase sad = d as UniArchiveBase;
                time = sad.Time;
                // The exact runtime type is compared, so two row classes with the same properties
                // still cause a rebuild when they alternate.
                Type t = d.GetType();
                // The property lookups are cached per row type, so the reflection work runs only
                // when the type changes. avg and the related lists are rebuilt, dropping the old
                // mappings.
                if (t != ltype)
                {
                    avg = new List<Stat>();
                    avgMax = new List<StatM>();
                    avgMin = new List<StatM>();
                    avgMM = new List<StatMM>();

                    // The four-name GetPropS tries the avg name first and the plain name second.
                    // The min and max names only decide which list the mapping joins.
                    GetPropS(t, "f_avg_f_C", "f_min_f_C", "f_max_f_C", "f_f_C", (int)EValues.f);

                    // GetPropS4MM builds names such as U_avg_U1_C through U_avg_U4_C for slots
                    // U..U+3, together with the matching min, max and plain names.
                    GetPropS4MM(t, "U", "U", (int)EValues.U);
                    GetPropS(t, "U_avg_U12_C", "U_min_U12_C", "U_max_U12_C", "U_U12_C", (int)EValues.ULL);
                    GetPropS(t, "U_avg_U23_C", "U_min_U23_C", "U_max_U23_C", "U_U23_C", (int)EValues.ULL + 1);
                    GetPropS(t, "U_avg_U31_C", "U_min_U31_C", "U_max_U31_C", "U_U31_C", (int)EValues.ULL + 2);

                    // Older type layouts name THD without the "Harmonics/" group. The old naming
                    // is tried only when the new one yields nothing.
                    if (!GetPropS4MM(t, "Harmonics/THDU", "THDU", (int)EValues.THDu))
                        GetPropS4(t, "THD", "THDU", (int)EValues.THDu);

                    GetPropS(t, "Flicker_Pst_Pst1_C", (int)EValues.Pst);
                    GetPropS(t, "Flicker_Pst_Pst2_C", (int)EValues.Pst + 1);
                    GetPropS(t, "Flicker_Pst_Pst3_C", (int)EValues.Pst + 2);

                    GetPropS(t, "Flicker_Plt_Plt1_C", (int)EValues.Plt);
                    GetPropS(t, "Flicker_Plt_Plt2_C", (int)EValues.Plt + 1);
                    GetPropS(t, "Flicker_Plt_Plt3_C", (int)EValues.Plt + 2);

                    GetPropS4MM(t, "I", "I", (int)EValues.I);

                    if (!GetPropS4MM(t, "Harmonics/THDI", "THDI", (int)EValues.THDi))
                        GetPropS4(t, "THD", "THDI", (int)EValues.THDi);

                    // DC voltages are optional. A type without these properties simply registers
                    // nothing for these slots.
                    GetPropS(t, "DC/U_avg_U1dc_C", "DC/U_min_U1dc_C", "DC/U_max_U1dc_C", "DC/U_U1dc_C", (int)EValues.dcUdc);

                    GetPropS(t, "DC/U_avg_U2dc_C", "DC/U_min_U2dc_C", "DC/U_max_U2dc_C", "DC/U_U2dc_C", (int)EValues.dcUdc + 1);
                    GetPropS(t, "DC/U_avg_U3dc_C", "DC/U_min_U3dc_C", "DC/U_max_U3dc_C", "DC/U_U3dc_C", (int)EValues.dcUdc + 2);
                    GetPropS(t, "DC/U_avg_U4dc_C", "DC/U_min_U4dc_C", "DC/U_max_U4dc_C", "DC/U_U4dc_C", (int)EValues.dcUdc + 3);
                    GetPropS(t, "DC/U_avg_U12dc_C", "DC/U_min_U12dc_C", "DC/U_max_U12dc_C", "DC/U_U12dc_C", (int)EValues.dcULLdc);
                    GetPropS(t, "DC/U_avg_U23dc_C", "DC/U_min_U23dc_C", "DC/U_max_U23dc_C", "DC/U_U23dc_C", (int)EValues.dcULLdc + 1);
                    GetPropS(t, "DC/U_avg_U31dc_C", "DC/U_min_U31dc_C", "DC/U_max_U31dc_C", "DC/U_U31dc_C", (int)EValues.dcULLdc + 2);

                    GetPropS(t, "DC/U_avg_U1rms_C", "DC/U_min_U1rms_C", "DC/U_max_U1rms_C", "DC/U_U1rms_C", (int)EValues.dcUrms);
                    GetPropS(t, "DC/U_avg_U2rms_C", "DC/U_min_U2rms_C", "DC/U_max_U2rms_C", "DC/U_U2rms_C", (int)EValues.dcUrms + 1);
                    GetPropS(t, "DC/U_avg_U3rms_C", "DC/U_min_U3rms_C", "DC/U_max_U3rms_C", "DC/U_U3rms_C", (int)EValues.dcUrms + 2);
                    GetPropS(t, "DC/U_avg_U4rms_C", "DC/U_min_U4rms_C", "DC/U_max_U4rms_C", "DC/U_U4rms_C", (int)EValues.dcUrms + 3);
                    GetPropS(t, "DC/U_avg_U12rms_C", "DC/U_min_U12rms_C", "DC/U_max_U12rms_C", "DC/U_U12rms_C", (int)EValues.dcULLrms);
                    GetPropS(t, "DC/U_avg_U23rms_C", "DC/U_min_U23rms_C", "DC/U_max_U23rms_C", "DC/U_U23rms_C", (int)EValues.dcULLrms + 1);
                    GetPropS(t, "DC/U_avg_U31rms_C", "DC/U_min_U31rms_C", "DC/U_max_U31rms_C", "DC/U_U31rms_C", (int)EValues.dcULLrms + 2);

                    GetPropS(t, "DC/U_avg_U1ac_C", "DC/U_min_U1ac_C", "DC/U_max_U1ac_C", "DC/U_U1ac_C", (int)EValues.dcUac);
                    GetPropS(t, "DC/U_avg_U2ac_C", "DC/U_min_U2ac_C", "DC/U_max_U2ac_C", "DC/U_U2ac_C", (int)EValues.dcUac + 1);
                    GetPropS(t, "DC/U_avg_U3ac_C", "DC/U_min_U3ac_C", "DC/U_max_U3ac_C", "DC/U_U3ac_C", (int)EValues.dcUac + 2);
                    GetPropS(t, "DC/U_avg_U4ac_C", "DC/U_min_U4ac_C", "DC/U_max_U4ac_C", "DC/U_U4ac_C", (int)EValues.dcUac + 3);
                    GetPropS(t, "DC/U_avg_U12ac_C", "DC/U_min_U12ac_C", "DC/U_max_U12ac_C", "DC/U_U12ac_C", (int)EValues.dcULLac);
                    GetPropS(t, "DC/U_avg_U23ac_C", "DC/U_min_U23ac_C", "DC/U_max_U23ac_C", "DC/U_U23ac_C", (int)EValues.dcULLac + 1);
                    GetPropS(t, "DC/U_avg_U31ac_C", "DC/U_min_U31ac_C", "DC/U_max_U31ac_C", "DC/U_U31ac_C", (int)EValues.dcULLac + 2);

                    // isSIMONPQ is read only when a type is first mapped. A SIMON row added later
                    // does not rebuild a universal type that is already cached.
                    if (isSIMONPQ)
                    {
                        // Currents 5..8 go to If..If+3, the first feeder block, and the THD of
                        // currents 5..8 goes to THDif.
                        GetPropS5to8MM(t, "I", "I", (int)EValues.If);
                        if (!GetPropS5to8MM(t, "Harmonics/THDI", "THDI", (int)EValues.THDif))
                            GetPropS5to8(t, "THD", "THDI", (int)EValues.THDif);
                        GetPropS4MM(t, "P", "P", (int)EValues.P);
                        GetPropS4MM(t, "Q", "Q", (int)EValues.Q);

                        GetPropS4MM(t, "S", "S", (int)EValues.S);
                        GetPropS4MM(t, "D", "D", (int)EValues.D);
                        if (!GetPropS4MM(t, "Harmonics/Pfh", "Pfh", (int)EValues.Pfh))
                            GetPropS4MM(t, "Pfh", "Pfh", (int)EValues.Pfh);
                        if (!GetPropS4MM(t, "Harmonics/Qfh", "Qfh", (int)EValues.Qfh))
                            GetPropS4MM(t, "Qfh", "Qfh", (int)EValues.Qfh);
                        GetPropS5to8MM(t, "P", "P", (int)EValues.Pf);
                        GetPropS5to8MM(t, "Q", "Q", (int)EValues.Qf);
                        GetPropS5to8MM(t, "S", "S", (int)EValues.Sf);
                        GetPropS5to8MM(t, "D", "D", (int)EValues.Df);
                        if (!GetPropS5to8MM(t, "Harmonics/Pfh", "Pfh", (int)EValues.Pfhf))
                            GetPropS5to8MM(t, "Pfh", "Pfh", (int)EValues.Pfhf);
                        if (!GetPropS5to8MM(t, "Harmonics/Qfh", "Qfh", (int)EValues.Qfhf))
                            GetPropS5to8MM(t, "Qfh", "Qfh", (int)EValues.Qfhf);

                        // PF5..PF8 and cos 5..8 fill the first four feeder slots, PFf and COSf.
                        GetPropS(t, "PF_PF1_C", (int)EValues.PF);
                        GetPropS(t, "PF_PF2_C", (int)EValues.PF + 1);
                        GetPropS(t, "PF_PF3_C", (int)EValues.PF + 2);
                        GetPropS(t, "PF_PF4_C", (int)EValues.PF + 3);
                        GetPropS(t, "PF_PF5_C", (int)EValues.PFf);
                        GetPropS(t, "PF_PF6_C", (int)EValues.PFf + 1);
                        GetPropS(t, "PF_PF7_C", (int)EValues.PFf + 2);
                        GetPropS(t, "PF_PF8_C", (int)EValues.PFf + 3);
                        // Each cos name is tried with the φ spelling first and the plain spelling
                        // second.
                        GetPropScos(t, "Cos_Cosφ1_C", "Cos_Cos1_C", (int)EValues.COS, ref isLC);
                        GetPropScos(t, "Cos_Cosφ2_C", "Cos_Cos2_C", (int)EValues.COS + 1, ref isLC);
                        GetPropScos(t, "Cos_Cosφ3_C", "Cos_Cos3_C", (int)EValues.COS + 2, ref isLC);
                        GetPropScos(t, "Cos_Cosφ4_C", "Cos_Cos4_C", (int)EValues.COS + 3, ref isLC);
                        GetPropScos(t, "Cos_Cosφ5_C", "Cos_Cos5_C", (int)EValues.COSf, ref isLC);
                        GetPropScos(t, "Cos_Cosφ6_C", "Cos_Cos6_C", (int)EValues.COSf + 1, ref isLC);
                        GetPropScos(t, "Cos_Cosφ7_C", "Cos_Cos7_C", (int)EValues.COSf + 2, ref isLC);
                        GetPropScos(t, "Cos_Cosφ8_C", "Cos_Cos8_C", (int)EValues.COSf + 3, ref isLC);

                        // Sixteen DC current and power channels fill the 64-slot dc blocks, for
                        // example dcIrms 7481..7544.
                        for (int i = 0; i < 16; i++)
                        {
                            int q = i + 1;
                            string h = q.ToString();
                            string hs;

                            hs = h + "dc_C";
                            // Example: for i = 0 the avg name looked up is DC/I_avg_I1dc_C.
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIdc + i);
                            hs = h + "ac_C";
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIac + i);
                            hs = h + "rms_C";
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIrms + i);
                            // Power reuses the rms suffix, so its avg name reads like
                            // DC/P_avg_P1rms_C.
                            GetPropS(t, "DC/P_avg_P" + hs, "DC/P_min_P" + hs, "DC/P_max_P" + hs, "DC/P_P" + hs, (int)EValues.dcPrms + i);
                        }
                    }
                    else
                    {
                        // The non-SIMON layout names its fourth power channel as a three-phase
                        // total, which GetPropS4MMP maps to P+3, Q+3, S+3 and D+3.
                        GetPropS4MMP(t, "P", "P", (int)EValues.P);
                        GetPropS4MMP(t, "Q", "Q", (int)EValues.Q);

                        GetPropS4MMP(t, "S", "S", (int)EValues.S);
                        GetPropS4MMP(t, "D", "D", (int)EValues.D);
                        if (!GetPropS4MMP(t, "Harmonics/Pfh", "Pfh", (int)EValues.Pfh))
                            GetPropS4MMP(t, "Pfh", "Pfh", (int)EValues.Pfh);
                        if (!GetPropS4MMP(t, "Harmonics/Qfh", "Qfh", (int)EValues.Qfh))
                            GetPropS4MMP(t, "Qfh", "Qfh", (int)EValues.Qfh);

                        GetPropS(t, "PF_PF1_C", (int)EValues.PF);
                        GetPropS(t, "PF_PF2_C", (int)EValues.PF + 1);
                        GetPropS(t, "PF_PF3_C", (int)EValues.PF + 2);
                        GetPropS(t, "PF_3PF_C", (int)EValues.PF + 3);
                        GetPropScos(t, "Cos_Cosφ1_C", "Cos_Cos1_C", (int)EValues.COS, ref isLC);
                        GetPropScos(t, "Cos_Cosφ2_C", "Cos_Cos2_C", (int)EValues.COS + 1, ref isLC);
                        GetPropScos(t, "Cos_Cosφ3_C", "Cos_Cos3_C", (int)EValues.COS + 2, ref isLC);
                        GetPropScos(t, "Cos_3Cosφ_C", "Cos_3Cos_C", (int)EValues.COS + 3, ref isLC);

                        // Three spellings of the unbalance property are tried in order, and the
                        // first one found is used.
                        if (!GetPropS(t, "Symmetrical Components_u2_C", (int)EValues.Unb))
                            if (!GetPropS(t, "Symmetrical Components_unbU_C", (int)EValues.Unb))
                                GetPropS(t, "Symmetrical components_UnbU_C", (int)EValues.Unb);


                        // This layout has only four DC current channels, so the upper 60 slots of
                        // each dc current block stay untouched.
                        for (int i = 0; i < 4; i++)
                        {
                            int q = i + 1;
                            string h = q.ToString();
                            string hs;

                            hs = h + "dc_C";
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIdc + i);
                            hs = h + "ac_C";
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIac + i);
                            hs = h + "rms_C";
                            GetPropS(t, "DC/I_avg_I" + hs, "DC/I_min_I" + hs, "DC/I_max_I" + hs, "DC/I_I" + hs, (int)EValues.dcIrms + i);
                            GetPropS(t, "DC/P_avg_P" + hs, "DC/P_min_P" + hs, "DC/P_max_P" + hs, "DC/P_P" + hs, (int)EValues.dcPrms + i);
                        }
                    }
                    #region Harmonics
                    if (_MaxHarmonic > 0)
                    {
                        // fp 1 numbers the channels 1..4. The call with 5 below maps currents 5..8
                        // of the same name pattern into HarmIf.
                        GetPropSHarm(t, "Harmonics/Uh_U", (int)EValues.HarmU, _MaxHarmonic, 1);
                        GetPropSHarm(t, "Harmonics/Ih_I", (int)EValues.HarmI, _MaxHarmonic, 1);
                        if (isSIMONPQ)
                        {
                            GetPropSHarm(t, "Harmonics/Ih_I", (int)EValues.HarmIf, _MaxHarmonic, 5);
                        }
                    }
                    #endregion
                    // SHarm must be set before the first universal row of a type is added, because
                    // the mapping is built only at that point.
                    if (SHarm)
                    {
                        // Each block spans 160 slots (7737..7896 and 7897..8056), which is four
                        // channels of 40.
                        GetPropSSHarm(t, "Sharm9/Ush_U", (int)EValues.SHarmU);
                        GetPropSSHarm(t, "Sharm9/Ish_I", (int)EValues.SHarmI);
                    }
                    // This is set last so that a failure part-way through rebuilds the lists on
                    // the next row.
                    ltype = t;
                }
                // Every row is read through all four lists. The four-name GetPropS does not check
                // the property type, so a non-float value throws out of Add on the unbox in Stat.
                foreach (Stat s in avg)
                {
                    s.Add(sad, this);
                }
                foreach (StatM s in avgMin)
                {
                    s.AddMin(sad, this);
                }
                foreach (StatM s in avgMax)
                {
                    s.AddMax(sad, this);
                }
                foreach (StatMM s in avgMM)
                {
                    s.Add(sad, this);
                }
            }
        }

        /// <summary>
        /// The return value is true if at least one of the four channel properties exists. The
        /// non-short-circuit '|' makes sure all four are still registered.
        /// </summary>
        public bool GetPropS4(Type t, string group, string name, int To)
        {
            bool ret = false;
            return
                ret | GetPropS(t, group + "_" + name + "1_C", To) |
                GetPropS(t, group + "_" + name + "2_C", To + 1) |
                GetPropS(t, group + "_" + name + "3_C", To + 2) |
                GetPropS(t, group + "_" + name + "4_C", To + 3);
        }
        /// <summary>
        /// Example: group "I", name "I", channel 2 gives I_avg_I2_C, I_min_I2_C, I_max_I2_C and
        /// I_I2_C for slot To + 1. The result is true when any channel was registered.
        /// </summary>
        public bool GetPropS4MM(Type t, string group, string name, int To)
        {
            bool ret = false;
            return
                ret | GetPropS(t, group + "_avg_" + name + "1_C", group + "_min_" + name + "1_C", group + "_max_" + name + "1_C", group + "_" + name + "1_C", To) |
                GetPropS(t, group + "_avg_" + name + "2_C", group + "_min_" + name + "2_C", group + "_max_" + name + "2_C", group + "_" + name + "2_C", To + 1) |
                GetPropS(t, group + "_avg_" + name + "3_C", group + "_min_" + name + "3_C", group + "_max_" + name + "3_C", group + "_" + name + "3_C", To + 2) |
                GetPropS(t, group + "_avg_" + name + "4_C", group + "_min_" + name + "4_C", group + "_max_" + name + "4_C", group + "_" + name + "4_C", To + 3);
        }
        /// <summary>
        /// Like GetPropS4MM, except that the fourth channel is the three-phase total, named "_3" +
        /// name.
        /// </summary>
        public bool GetPropS4MMP(Type t, string group, string name, int To)
        {
            bool ret = false;
            return
                ret | GetPropS(t, group + "_avg_" + name + "1_C", group + "_min_" + name + "1_C", group + "_max_" + name + "1_C", group + "_" + name + "1_C", To) |
                GetPropS(t, group + "_avg_" + name + "2_C", group + "_min_" + name + "2_C", group + "_max_" + name + "2_C", group + "_" + name + "2_C", To + 1) |
                GetPropS(t, group + "_avg_" + name + "3_C", group + "_min_" + name + "3_C", group + "_max_" + name + "3_C", group + "_" + name + "3_C", To + 2) |
                GetPropS(t, group + "_avg_3" + name + "_C", group + "_min_3" + name + "_C", group + "_max_3" + name + "_C", group + "_3" + name + "_C", To + 3);
        }
        /// <summary>
        /// Maps harmonics 1..MaxHarmonic of 4 channels into 50-slot blocks. Harmonic j goes to To +
        /// i*50 + j - 1. fp gives the number of the first channel in the property names (for
        /// example 5 for the second group of current inputs).
        /// </summary>
        public void GetPropSHarm(Type t, string name, int To, int MaxHarmonic, int fp)
        {
            for (int i = 0; i < 4; i++)
            {
                // Example: To = 60, channel i = 1 and harmonic j = 3 give 60 - 1 + 50 + 3 = 112,
                // under the name Harmonics/Uh_U2_h,3_C. Harmonic 1 therefore lands at the block
                // start.
                int tr = To - 1 + i * 50;
                string trs = name + (i + fp).ToString() + "_h,";
                for (int j = 1; j <= MaxHarmonic; j++)
                {
                    GetPropS(t, trs + j.ToString() + "_C", tr + j);
                }
            }
        }
        /// <summary>
        /// Maps groups 10..44 of 4 channels into 40-slot blocks. Group j goes to ToEnum + i*40 + j
        /// - 10.
        /// </summary>
        public void GetPropSSHarm(Type t, string name, int ToEnum)
        {
            for (int i = 0; i < 4; i++)
            {
                // Example: channel 1, group 10 goes to ToEnum and group 44 to ToEnum + 34, so five
                // slots of each 40-slot block are never mapped.
                int tr = ToEnum - 10 + i * 40;
                string trs = name + (i + 1).ToString() + "_sh,g";
                for (int j = 10; j <= 44; j++)
                {
                    GetPropS(t, trs + j.ToString() + "_C", tr + j);
                }
            }
        }
        /// <summary>
        /// Registers a quantity under index To. The avg property is tried first and the plain
        /// property second. Which stat list it joins depends on whether min and/or max properties
        /// exist. It returns false when neither value property exists, or when the lookup throws.
        /// </summary>
        public bool GetPropS(Type t, string propAvg, string propMin, string propMax, string prop, int To)
        {
            try
            {
                // Lookup exceptions are swallowed by the empty catch and reported as false, and
                // the caller then tries its next spelling.
                PropertyDescEx pd = PropertyDescEx.GetByName(propAvg, t);
                if (pd == null)
                {
                    pd = PropertyDescEx.GetByName(prop, t);
                }
                if (pd != null)
                {
                    PropertyDescEx pdMin = PropertyDescEx.GetByName(propMin, t);
                    PropertyDescEx pdMax = PropertyDescEx.GetByName(propMax, t);
                    if (pdMin == null)
                    {
                        if (pdMax == null)
                            avg.Add(new Stat() { index = To, prop = pd });
                        else
                            avgMax.Add(new StatM() { index = To, prop = pd, propM = pdMax });
                    }
                    else
                        if (pdMax == null)
                        avgMin.Add(new StatM() { index = To, prop = pd, propM = pdMin });
                    else
                        avgMM.Add(new StatMM() { index = To, prop = pd, propMax = pdMax, propMin = pdMin });
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// This variant registers only an avg mapping and accepts only float properties, unlike the
        /// four-name overload.
        /// </summary>
        public bool GetPropS(Type t, string propAvg, int To)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(propAvg, t);
                // Only float properties are accepted, because Stat.Add unboxes the value as a
                // float.
                if (pd != null && pd.GetReturnType() == typeof(float))
                {
                    avg.Add(new Stat() { index = To, prop = pd });
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Works like the single-name GetPropS, but tries a second name. The LC flag is reported
        /// through the ref argument, and callers pass the isLC field itself.
        /// </summary>
        public bool GetPropScos(Type t, string propAvg, string propAvg2, int To, ref bool isLC)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(propAvg, t);
                if (pd == null)
                {
                    pd = PropertyDescEx.GetByName(propAvg2, t);
                }
                if (pd != null && pd.GetReturnType() == typeof(float))
                {
                    avg.Add(new Stat() { index = To, prop = pd });
                    // The LC flag is set once any cos property reports the unit "(COS)". It is
                    // never cleared afterwards.
                    if (isLC == false && pd.QuantityAtribute.unit == "(COS)")
                        isLC = true;

                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Same as GetPropS4MM, but for channel numbers 5..8, so channel 5 goes to slot To.
        /// </summary>
        public bool GetPropS5to8MM(Type t, string group, string name, int To)
        {
            bool ret = false;
            return
                ret | GetPropS(t, group + "_avg_" + name + "5_C", group + "_min_" + name + "5_C", group + "_max_" + name + "5_C", group + "_" + name + "5_C", To) |
                GetPropS(t, group + "_avg_" + name + "6_C", group + "_min_" + name + "6_C", group + "_max_" + name + "6_C", group + "_" + name + "6_C", To + 1) |
                GetPropS(t, group + "_avg_" + name + "7_C", group + "_min_" + name + "7_C", group + "_max_" + name + "7_C", group + "_" + name + "7_C", To + 2) |
                GetPropS(t, group + "_avg_" + name + "8_C", group + "_min_" + name + "8_C", group + "_max_" + name + "8_C", group + "_" + name + "8_C", To + 3);
        }
        /// <summary>
        /// Plain-name variant for channels 5..8, used as the older-layout fallback for feeder THD.
        /// </summary>
        public bool GetPropS5to8(Type t, string group, string name, int To)
        {
            bool ret = false;
            return
                ret | GetPropS(t, group + "_" + name + "5_C", To) |
                GetPropS(t, group + "_" + name + "6_C", To + 1) |
                GetPropS(t, group + "_" + name + "7_C", To + 2) |
                GetPropS(t, group + "_" + name + "8_C", To + 3);
        }
        /// <summary>
        /// Adds one four-channel record. When min or max records are missing, the average stands in
        /// for them in the min/max tracking.
        /// </summary>
        private void Add(int index, SmpArchiveMainPsumDB avg, SmpArchiveMainPsumDB min, SmpArchiveMainPsumDB max)
        {
            // A missing avg record skips all four channels, even when min or max records are
            // present.
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.p1C);
                    AddAvgMM(index + 1, avg.p2C);
                    AddAvgMM(index + 2, avg.p3C);
                    AddAvgMM(index + 3, avg.p3PC);
                }
                else
                {
                    AddAvgMax(index, avg.p1C, max.p1C);
                    AddAvgMax(index + 1, avg.p2C, max.p2C);
                    AddAvgMax(index + 2, avg.p3C, max.p3C);
                    AddAvgMax(index + 3, avg.p3PC, max.p3PC);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.p1C, min.p1C);
                    AddAvgMin(index + 1, avg.p2C, min.p2C);
                    AddAvgMin(index + 2, avg.p3C, min.p3C);
                    AddAvgMin(index + 3, avg.p3PC, min.p3PC);
                }
                else
                {
                    AddAvgMM(index, avg.p1C, min.p1C, max.p1C);
                    AddAvgMM(index + 1, avg.p2C, min.p2C, max.p2C);
                    AddAvgMM(index + 2, avg.p3C, min.p3C, max.p3C);
                    AddAvgMM(index + 3, avg.p3PC, min.p3PC, max.p3PC);
                }
            }

        }
        /// <summary>
        /// Same pattern as the overload above, for SmpArchiveMainPDB records.
        /// </summary>
        private void Add(int index, SmpArchiveMainPDB avg, SmpArchiveMainPDB min, SmpArchiveMainPDB max)
        {
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.p1C);
                    AddAvgMM(index + 1, avg.p2C);
                    AddAvgMM(index + 2, avg.p3C);
                    AddAvgMM(index + 3, avg.p3PC);
                }
                else
                {
                    AddAvgMax(index, avg.p1C, max.p1C);
                    AddAvgMax(index + 1, avg.p2C, max.p2C);
                    AddAvgMax(index + 2, avg.p3C, max.p3C);
                    AddAvgMax(index + 3, avg.p3PC, max.p3PC);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.p1C, min.p1C);
                    AddAvgMin(index + 1, avg.p2C, min.p2C);
                    AddAvgMin(index + 2, avg.p3C, min.p3C);
                    AddAvgMin(index + 3, avg.p3PC, min.p3PC);
                }
                else
                {
                    AddAvgMM(index, avg.p1C, min.p1C, max.p1C);
                    AddAvgMM(index + 1, avg.p2C, min.p2C, max.p2C);
                    AddAvgMM(index + 2, avg.p3C, min.p3C, max.p3C);
                    AddAvgMM(index + 3, avg.p3PC, min.p3PC, max.p3PC);
                }
            }

        }
        /// <summary>
        /// Same pattern for voltage records. Here the fourth channel is u4C.
        /// </summary>
        private void Add(int index, SmpArchiveMainUDB avg, SmpArchiveMainUDB min, SmpArchiveMainUDB max)
        {
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.u1C);
                    AddAvgMM(index + 1, avg.u2C);
                    AddAvgMM(index + 2, avg.u3C);
                    AddAvgMM(index + 3, avg.u4C);
                }
                else
                {
                    AddAvgMax(index, avg.u1C, max.u1C);
                    AddAvgMax(index + 1, avg.u2C, max.u2C);
                    AddAvgMax(index + 2, avg.u3C, max.u3C);
                    AddAvgMax(index + 3, avg.u4C, max.u4C);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.u1C, min.u1C);
                    AddAvgMin(index + 1, avg.u2C, min.u2C);
                    AddAvgMin(index + 2, avg.u3C, min.u3C);
                    AddAvgMin(index + 3, avg.u4C, min.u4C);
                }
                else
                {
                    AddAvgMM(index, avg.u1C, min.u1C, max.u1C);
                    AddAvgMM(index + 1, avg.u2C, min.u2C, max.u2C);
                    AddAvgMM(index + 2, avg.u3C, min.u3C, max.u3C);
                    AddAvgMM(index + 3, avg.u4C, min.u4C, max.u4C);
                }
            }

        }
        /// <summary>
        /// Line-to-line voltage has only three channels, so the u4C value is not used.
        /// </summary>
        private void AddULL(int index, SmpArchiveMainUDB avg, SmpArchiveMainUDB min, SmpArchiveMainUDB max)
        {
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.u1C);
                    AddAvgMM(index + 1, avg.u2C);
                    AddAvgMM(index + 2, avg.u3C);
                }
                else
                {
                    AddAvgMax(index, avg.u1C, max.u1C);
                    AddAvgMax(index + 1, avg.u2C, max.u2C);
                    AddAvgMax(index + 2, avg.u3C, max.u3C);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.u1C, min.u1C);
                    AddAvgMin(index + 1, avg.u2C, min.u2C);
                    AddAvgMin(index + 2, avg.u3C, min.u3C);
                }
                else
                {
                    AddAvgMM(index, avg.u1C, min.u1C, max.u1C);
                    AddAvgMM(index + 1, avg.u2C, min.u2C, max.u2C);
                    AddAvgMM(index + 2, avg.u3C, min.u3C, max.u3C);
                }
            }

        }
        /// <summary>
        /// Same pattern for current records, with channels i1C..i4C.
        /// </summary>
        private void Add(int index, SmpArchiveMainIDB avg, SmpArchiveMainIDB min, SmpArchiveMainIDB max)
        {
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.i1C);
                    AddAvgMM(index + 1, avg.i2C);
                    AddAvgMM(index + 2, avg.i3C);
                    AddAvgMM(index + 3, avg.i4C);
                }
                else
                {
                    AddAvgMax(index, avg.i1C, max.i1C);
                    AddAvgMax(index + 1, avg.i2C, max.i2C);
                    AddAvgMax(index + 2, avg.i3C, max.i3C);
                    AddAvgMax(index + 3, avg.i4C, max.i4C);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.i1C, min.i1C);
                    AddAvgMin(index + 1, avg.i2C, min.i2C);
                    AddAvgMin(index + 2, avg.i3C, min.i3C);
                    AddAvgMin(index + 3, avg.i4C, min.i4C);
                }
                else
                {
                    AddAvgMM(index, avg.i1C, min.i1C, max.i1C);
                    AddAvgMM(index + 1, avg.i2C, min.i2C, max.i2C);
                    AddAvgMM(index + 2, avg.i3C, min.i3C, max.i3C);
                    AddAvgMM(index + 3, avg.i4C, min.i4C, max.i4C);
                }
            }
        }
        /// <summary>
        /// Same pattern for THD records, with channels t1C..t4C.
        /// </summary>
        private void Add(int index, SmpArchiveMainTHDDB avg, SmpArchiveMainTHDDB min, SmpArchiveMainTHDDB max)
        {
            if (avg == null)
                return;
            if (min == null)
            {
                if (max == null)
                {
                    AddAvgMM(index, avg.t1C);
                    AddAvgMM(index + 1, avg.t2C);
                    AddAvgMM(index + 2, avg.t3C);
                    AddAvgMM(index + 3, avg.t4C);
                }
                else
                {
                    AddAvgMax(index, avg.t1C, max.t1C);
                    AddAvgMax(index + 1, avg.t2C, max.t2C);
                    AddAvgMax(index + 2, avg.t3C, max.t3C);
                    AddAvgMax(index + 3, avg.t4C, max.t4C);
                }
            }
            else
            {
                if (max == null)
                {
                    AddAvgMin(index, avg.t1C, min.t1C);
                    AddAvgMin(index + 1, avg.t2C, min.t2C);
                    AddAvgMin(index + 2, avg.t3C, min.t3C);
                    AddAvgMin(index + 3, avg.t4C, min.t4C);
                }
                else
                {
                    AddAvgMM(index, avg.t1C, min.t1C, max.t1C);
                    AddAvgMM(index + 1, avg.t2C, min.t2C, max.t2C);
                    AddAvgMM(index + 2, avg.t3C, min.t3C, max.t3C);
                    AddAvgMM(index + 3, avg.t4C, min.t4C, max.t4C);
                }
            }
        }
        /// <summary>
        /// Sentinel and invalid values are skipped completely, so they affect neither the count nor
        /// the min/max.
        /// </summary>
        private void AddAvgMM(int index, float avg)
        {
            if(avg.IsNaNInfinityOrMaxMin())
                return;
            sum[index] += avg;
            cnt[index]++;
            // The comparisons are strict, so a later row that only equals an extreme keeps the
            // earlier time in minT and maxT.
            if (min[index] > avg)
            {
                min[index] = avg;
                minT[index] = time;
            }
            if (max[index] < avg)
            {
                max[index] = avg;
                maxT[index] = time;
            }
        }
        /// <summary>
        /// The average always goes to the sum and count. The min and max arguments only feed the
        /// extremes, each falling back to the average when it is invalid.
        /// </summary>
        private void AddAvgMM(int index, float avgV, float minV, float maxV)
        {
            if (avgV.IsNaNInfinityOrMaxMin())
                return;

            sum[index] += avgV;
            cnt[index]++;


            // An invalid min falls back to the average, so the minimum is still tracked from valid
            // data.
            if (minV.IsNaNInfinityOrMaxMin())
            {
                if (min[index] > avgV)
                {
                    min[index] = avgV;
                    minT[index] = time;
                }
            }
            else
                if (min[index] > minV)
                {
                    min[index] = minV;
                    minT[index] = time;
                }
            if (maxV.IsNaNInfinityOrMaxMin())
            {
                if (max[index] < avgV)
                {
                    max[index] = avgV;
                    maxT[index] = time;
                }
            }
            else
                if (max[index] < maxV)
                {
                    max[index] = maxV;
                    maxT[index] = time;
                }
        }
        private void AddAvgMin(int index, float avgV, float minV)
        {
            if (avgV.IsNaNInfinityOrMaxMin())
                return;

            sum[index] += avgV;
            cnt[index]++;


            if (minV.IsNaNInfinityOrMaxMin())
            {
                if (min[index] > avgV)
                {
                    min[index] = avgV;
                    minT[index] = time;
                }
            }
            else
                if (min[index] > minV)
                {
                    min[index] = minV;
                    minT[index] = time;
                }
            // Without a max record, the average stands in for the maximum.
            if (max[index] < avgV)
            {
                max[index] = avgV;
                maxT[index] = time;
            }
        }
        private void AddAvgMax(int index, float avgV, float maxV)
        {
            if (avgV.IsNaNInfinityOrMaxMin())
                return;

            sum[index] += avgV;
            cnt[index]++;


            // Without a min record, the average stands in for the minimum.
            if (min[index] > avgV)
            {
                min[index] = avgV;
                minT[index] = time;
            }
            if (maxV.IsNaNInfinityOrMaxMin())
            {
                if (max[index] < avgV)
                {
                    max[index] = avgV;
                    maxT[index] = time;
                }
            }
            else
                if (max[index] < maxV)
                {
                    max[index] = maxV;
                    maxT[index] = time;
                }
        }
        /// <summary>
        /// Only the mean is kept, so min and max stay at their sentinels for slots fed only this
        /// way.
        /// </summary>
        private void AddAvg(int index, float avg)
        {
            if (avg.IsNaNInfinityOrMaxMin())
                return;
            sum[index] += avg;
            cnt[index]++;
        }

        /// <summary>
        /// Chooses between a signed property (EE, where Addee splits by sign) and separate +/-
        /// properties (EESep). When both + and - exist, the - one is stored at eval + 8. This
        /// mirrors Addee's negative offset.
        /// </summary>
        private bool AddEUni(string name, string namePlus, string nameMinus, EValues eval, Type cT)
        {
            // Cases are decided in this order: no + property means the signed property goes to EE;
            // + with - puts both into EESep, with - at eval + 8; + without - but with a signed
            // property puts only the signed one into EE; + alone goes to EESep at eval.
            PropertyDescEx pd = PropertyDescEx.GetByName2(namePlus, cT);
            if (pd == null)
            {
                pd = PropertyDescEx.GetByName2(name, cT);
                if (pd != null)
                {
                    EE.Add(new EvalUni() { EN = eval, Prop = pd });
                    return true;
                }
            }
            else
            {
                PropertyDescEx pd2 = PropertyDescEx.GetByName2(nameMinus, cT);
                if (pd2 == null)
                {
                    pd2 = PropertyDescEx.GetByName2(name, cT);
                    if (pd2 == null)
                        EESep.Add(new EvalUni() { EN = eval, Prop = pd });
                    else
                        EE.Add(new EvalUni() { EN = eval, Prop = pd2 });
                }
                else
                {
                    EESep.Add(new EvalUni() { EN = eval, Prop = pd });
                    EESep.Add(new EvalUni() { EN = eval + 8, Prop = pd2 });
                }
                return true;
            }
            // The result is false only when neither the + name nor the signed name exists, and
            // this lets the caller retry with the non-avg names.
            return false;
        }
        /// <summary>
        /// Accumulates energy per row into sumE. ArchInterval is derived from the record period;
        /// int.MaxValue marks a missing period, in which case the energy is integrated over the
        /// actual time gaps between rows.
        /// </summary>
        public void AddE(QuadetorStructure d)
        {
            int k = d.GetRecordPeriod();
            // ArchInterval is recomputed for every row, so each row uses its own period. Example:
            // k = 9000 gives 0.25, so an average of 400 adds 100 to its slot.
            ArchInterval = k == int.MaxValue ? double.MaxValue : k / 36000.0;
            if (d is SmpArchiveMainDB)
            {
                SmpArchiveMainDB sad = d as SmpArchiveMainDB;
                time = sad.key.TimeLocal;
                // The three-phase totals always go through Addee, so a negative total lands 8
                // slots higher: P+3 = 22 becomes 30, and Q+3 = 26 becomes 34.
                Addee(EValues.P + 3, sad.avg_Pc.p3PC);
                Addee(EValues.Q + 3, sad.avg_Qc.p3PC);
                // With separate negative records, phases use AddeeSep. Negative P goes to S..S+2
                // (27..29) and negative Q to D..D+2 (31..33), which are the same slots Addee uses
                // for negative values (P+8 = 27, Q+8 = 31).
                if (sad.avg_Pminus == null)
                {
                    Addee(EValues.P + 0, sad.avg_Pc.p1C);
                    Addee(EValues.P + 1, sad.avg_Pc.p2C);
                    Addee(EValues.P + 2, sad.avg_Pc.p3C);
                    Addee(EValues.Q + 0, sad.avg_Qc.p1C);
                    Addee(EValues.Q + 1, sad.avg_Qc.p2C);
                    Addee(EValues.Q + 2, sad.avg_Qc.p3C);
                }
                else
                {
                    AddeeSep(EValues.P + 0, sad.avg_P.p1C);
                    AddeeSep(EValues.P + 1, sad.avg_P.p2C);
                    AddeeSep(EValues.P + 2, sad.avg_P.p3C);
                    AddeeSep(EValues.Q + 0, sad.avg_Q.p1C);
                    AddeeSep(EValues.Q + 1, sad.avg_Q.p2C);
                    AddeeSep(EValues.Q + 2, sad.avg_Q.p3C);
                    AddeeSep(EValues.S + 0, sad.avg_Pminus.p1C);
                    AddeeSep(EValues.S + 1, sad.avg_Pminus.p2C);
                    AddeeSep(EValues.S + 2, sad.avg_Pminus.p3C);

                    AddeeSep(EValues.D + 0, sad.avg_Qminus.p1C);
                    AddeeSep(EValues.D + 1, sad.avg_Qminus.p2C);
                    AddeeSep(EValues.D + 2, sad.avg_Qminus.p3C);
                }

            }
            if (d is SIMONArchiveMainDB)
            {
                SIMONArchiveMainDB sad = d as SIMONArchiveMainDB;
                time = sad.key.TimeLocal;
                SIMONSetDB[] sdbs = sad.set;
                SIMONSetDB tsdb;
                // ev starts at P (19) and advances 16 per set, so set 15 starts at 19 + 240 = 259.
                EValues ev = EValues.P;
                for (int i = 0; i < 16; i++)
                {
                    tsdb = sdbs[i];
                    if (tsdb != null)
                    {
                        // sets must already be allocated (16 entries) by the caller. Otherwise
                        // this throws for SIMON rows.
                        sets[i] = true;
                        // In the SIMON layout Q starts at ev + 4, so the totals sit at ev + 3 and
                        // ev + 7, and their negative parts land at ev + 11 and ev + 15.
                        Addee(ev + 3, tsdb.avg_Pc.p3PC);
                        Addee(ev + 7, tsdb.avg_Qc.p3PC);
                        if (tsdb.avg_Pminus == null)
                        {
                            Addee(ev + 0, tsdb.avg_Pc.p1C);
                            Addee(ev + 1, tsdb.avg_Pc.p2C);
                            Addee(ev + 2, tsdb.avg_Pc.p3C);
                            Addee(ev + 4, tsdb.avg_Qc.p1C);
                            Addee(ev + 5, tsdb.avg_Qc.p2C);
                            Addee(ev + 6, tsdb.avg_Qc.p3C);
                        }
                        else
                        {
                            AddeeSep(ev + 0, tsdb.avg_P.p1C);
                            AddeeSep(ev + 1, tsdb.avg_P.p2C);
                            AddeeSep(ev + 2, tsdb.avg_P.p3C);
                            AddeeSep(ev + 4, tsdb.avg_Q.p1C);
                            AddeeSep(ev + 5, tsdb.avg_Q.p2C);
                            AddeeSep(ev + 6, tsdb.avg_Q.p3C);
                            AddeeSep(ev + 8, tsdb.avg_Pminus.p1C);
                            AddeeSep(ev + 9, tsdb.avg_Pminus.p2C);
                            AddeeSep(ev + 10, tsdb.avg_Pminus.p3C);
                            AddeeSep(ev + 12, tsdb.avg_Qminus.p1C);
                            AddeeSep(ev + 13, tsdb.avg_Qminus.p2C);
                            AddeeSep(ev + 14, tsdb.avg_Qminus.p3C);
                        }
                    }
                    // Each SIMON set takes 16 energy slots: P 0..3, Q 4..7, and the negative
                    // values at +8.
                    ev += 16;
                }
            }
            else if (d is SmyzArchiveDataDB)
            {
                SmyzArchiveDataDB sad = d as SmyzArchiveDataDB;
                time = sad.key.TimeLocal;
                Addee(EValues.P, sad.P1c);
                Addee(EValues.P + 1, sad.P2c);
                Addee(EValues.P + 2, sad.P3c);
                Addee(EValues.P + 3, sad.P3Fc);

                Addee(EValues.Q, sad.Q1c);
                Addee(EValues.Q + 1, sad.Q2c);
                Addee(EValues.Q + 2, sad.Q3c);
                Addee(EValues.Q + 3, sad.Q3Fc);
            }
            else if (d is SmlmnAllActDataDB)
            {
                SmlmnAllActDataDB sad = d as SmlmnAllActDataDB;
                time = sad.key.TimeLocal;
                Addee(EValues.P, sad.p1C);
                Addee(EValues.P + 1, sad.p2C);
                Addee(EValues.P + 2, sad.p3C);
                Addee(EValues.P + 3, sad.p3PC);

                Addee(EValues.Q, sad.var1C);
                Addee(EValues.Q + 1, sad.var2C);
                Addee(EValues.Q + 2, sad.var3C);
                Addee(EValues.Q + 3, sad.var3PC);
            }
            else if (d is NovStateDB)
            {
                // This layout only updates time and adds no energy.
                NovStateDB sad = d as NovStateDB;
                time = sad.key.TimeLocal;
            }
            else if (d is PA33ArchivedActDataDB)
            {
                PA33ArchivedActDataDB sad = d as PA33ArchivedActDataDB;
                time = sad.key.TimeLocal;

                Addee(EValues.P, sad.P1C);
                Addee(EValues.P + 1, sad.P2C);
                Addee(EValues.P + 2, sad.P3C);
                Addee(EValues.P + 3, sad.P3PC);

                Addee(EValues.Q, sad.Q1C);
                Addee(EValues.Q + 1, sad.Q2C);
                Addee(EValues.Q + 2, sad.Q3C);
                Addee(EValues.Q + 3, sad.Q3PC);
            }
            else
            if (d is UniArchiveBase)
            {
                UniArchiveBase sad = d as UniArchiveBase;
                time = sad.TimeLocal;
                Type t = d.GetType();
                if (t != ltype)
                {
                    EE = new List<EvalUni>();
                    EESep = new List<EvalUni>();
                    // Each of the eight power quantities tries the avg names first and falls back
                    // to the plain names only when no avg name exists.
                    if (!AddEUni("P_avg_P1_C", "P_avg_P1+_C", "P_avg_P1-_C", EValues.P, t))
                        AddEUni("P_P1_C", "P_P1+_C", "P_P1-_C", EValues.P, t);
                    if (!AddEUni("P_avg_P2_C", "P_avg_P2+_C", "P_avg_P2-_C", EValues.P + 1, t))
                        AddEUni("P_P2_C", "P_P2+_C", "P_P2-_C", EValues.P + 1, t);
                    if (!AddEUni("P_avg_P3_C", "P_avg_P3+_C", "P_avg_P3-_C", EValues.P + 2, t))
                        AddEUni("P_P3_C", "P_P3+_C", "P_P3-_C", EValues.P + 2, t);
                    if (!AddEUni("P_avg_3P_C", "P_avg_3P+_C", "P_avg_3P-_C", EValues.P + 3, t))
                        AddEUni("P_3P_C", "P_3P+_C", "P_3P-_C", EValues.P + 3, t);

                    if (!AddEUni("Q_avg_Q1_C", "Q_avg_Q1+_C", "Q_avg_Q1-_C", EValues.Q, t))
                        AddEUni("Q_Q1_C", "Q_Q1+_C", "Q_Q1-_C", EValues.Q, t);
                    if (!AddEUni("Q_avg_Q2_C", "Q_avg_Q2+_C", "Q_avg_Q2-_C", EValues.Q + 1, t))
                        AddEUni("Q_Q2_C", "Q_Q2+_C", "Q_Q2-_C", EValues.Q + 1, t);
                    if (!AddEUni("Q_avg_Q3_C", "Q_avg_Q3+_C", "Q_avg_Q3-_C", EValues.Q + 2, t))
                        AddEUni("Q_Q3_C", "Q_Q3+_C", "Q_Q3-_C", EValues.Q + 2, t);
                    if (!AddEUni("Q_avg_3Q_C", "Q_avg_3Q+_C", "Q_avg_3Q-_C", EValues.Q + 3, t))
                        AddEUni("Q_3Q_C", "Q_3Q+_C", "Q_3Q-_C", EValues.Q + 3, t);

                    ltype = t;
                }
                foreach (EvalUni ev in EE)
                {
                    // Signed values go through Addee, which moves negatives 8 slots up. A property
                    // that does not hold a float throws out of AddE on the unbox.
                    Addee(ev.EN, (float)ev.Prop.GetValue(d));
                }
                foreach (EvalUni ev in EESep)
                {
                    // Already-split values are added to the slot AddEUni chose, with no sign
                    // handling.
                    AddeeSep(ev.EN, (float)ev.Prop.GetValue(d));
                }
            }
        }
        /// <summary>
        /// PQ must already exist, so InitializePQ has to run first; AddPQ ensures this by
        /// initialising before it maps properties. A found property is stored in PQ[To] and joins
        /// usedPerc, which AddPQ reads on every row.
        /// </summary>
        public void GetProp(Type t, string prop, int To)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(prop, t);
                if (pd != null)
                {
                    PQ[To].Prop = pd;
                    usedPerc.Add(PQ[To]);
                }
            }
            catch { }
        }
        /// <summary>
        /// Two spellings are tried in order, and the first one found is used.
        /// </summary>
        public void GetProp(Type t, string prop, string prop2, int To)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(prop, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop2, t);

                if (pd != null)
                {
                    PQ[To].Prop = pd;
                    usedPerc.Add(PQ[To]);
                }
            }
            catch { }
        }
        /// <summary>
        /// Four spellings are tried in order, and the first one found is used.
        /// </summary>
        public void GetProp(Type t, string prop, string prop2, string prop3, string prop4, int To)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(prop, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop2, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop3, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop4, t);

                if (pd != null)
                {
                    PQ[To].Prop = pd;
                    usedPerc.Add(PQ[To]);
                }
            }
            catch { }
        }
        /// <summary>
        /// Five spellings are tried in order, and the first one found is used.
        /// </summary>
        public void GetProp(Type t, string prop, string prop2, string prop3, string prop4, string prop5, int To)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(prop, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop2, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop3, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop4, t);
                if (pd == null)
                    pd = PropertyDescEx.GetByName(prop5, t);

                if (pd != null)
                {
                    PQ[To].Prop = pd;
                    usedPerc.Add(PQ[To]);
                }
            }
            catch { }
        }

        /// <summary>
        /// The counter joins usedPercP instead of usedPerc, with p100 stored as the reference
        /// property for AddUniPerc.
        /// </summary>
        public void GetPropPerc(Type t, string prop, int To, PropertyDescEx p100)
        {
            try
            {
                PropertyDescEx pd = PropertyDescEx.GetByName(prop, t);
                if (pd != null)
                {
                    PQ[To].Prop = pd;
                    PQ[To].PropPerc = p100;
                    usedPercP.Add(PQ[To]);
                }
            }
            catch { }
        }
        /// <summary>
        /// PQinterval is copied into each counter's TimeAVG by InitializePQ, so changing it
        /// afterwards does not affect counters already created.
        /// </summary>
        public TimeSpan PQinterval = new TimeSpan(0, 10, 0);
        /// <summary>
        /// Feeds one row into the power-quality statistics. The first row fixes the settings
        /// through InitializePQ, because later rows skip initialisation once pqSet is set.
        /// </summary>
        public void AddPQ(QuadetorStructure d, int DataCnt, bool UseConf, SmpPqSettings pqSetI, IDataSource DS, SmpMeasNameDB rec)
        {
            try
            {
                // sm is the row's session and is passed to GetConfs when configurations are read
                // for universal rows.
                Session sm = d.Session;
                if (d is SmpArchivePQMainDB)
                {
                    // These rows carry device-evaluated status bits rather than values, so each
                    // counter receives either its OKValue or its ErrValue.
                    SmpArchivePQMainDB sdb = d as SmpArchivePQMainDB;
                    time = sdb.key.Time;
                    if (pqSet == null)
                    {
                        // When the row has no configuration, InitializePQ receives null and builds
                        // default settings.
                        SmpPqSettings set = null;
                        if (sdb.conf != null)
                        {
                            set = sdb.conf.pqSetting;
                            // NomU is replaced with the value computed from the install
                            // configuration for this device's identification.
                            if (sdb.conf.installConfig != null)
                                set.NomU = sdb.conf.installConfig.GetNomUMul(rec.identifyDB.Identifycation);
                        }
                        InitializePQ(set, DataCnt);
                        if (sdb.conf != null && sdb.conf.config != null)
                        {
                            // PQflickerConfig becomes true only for the flicker time pair 10 and
                            // 12. Every other combination leaves it unchanged.
                            if (sdb.conf.config.FlickerTshort == 10 && sdb.conf.config.FlickerTlong == 12)
                                PQflickerConfig = true;
                        }
                    }

                    // Frequency comes from device counters here. Err95cnt effectively counts above
                    // + below, and Err100cnt counts the total minus f_always.
                    PQ[(int)EPQValues.F].Acnt += sdb.f_above + sdb.f_below + sdb.f_usualy;
                    PQ[(int)EPQValues.F].Err95cnt += sdb.f_above + sdb.f_below + sdb.f_usualy - sdb.f_usualy;
                    PQ[(int)EPQValues.F].Err100cnt += sdb.f_above + sdb.f_below + sdb.f_usualy - sdb.f_always;

                    // An unbalance status of 2 counts as OK, and any other value feeds ErrValue.
                    PQ[(int)EPQValues.UNB].Add(sdb.unbalance == 2 ? PQ[(int)EPQValues.UNB].OKValue : PQ[(int)EPQValues.UNB].ErrValue, time);

                    // Each phase state is a 2-bit field in U (bits 0-1, 2-3, 4-5). The value 2
                    // counts as OK.
                    PQ[(int)EPQValues.U].Add((sdb.U & 3) == 2 ? PQ[(int)EPQValues.U].OKValue : PQ[(int)EPQValues.U].ErrValue, time);
                    PQ[(int)EPQValues.U + 1].Add((sdb.U >> 2 & 3) == 2 ? PQ[(int)EPQValues.U + 1].OKValue : PQ[(int)EPQValues.U + 1].ErrValue, time);
                    PQ[(int)EPQValues.U + 2].Add((sdb.U >> 4 & 3) == 2 ? PQ[(int)EPQValues.U + 2].OKValue : PQ[(int)EPQValues.U + 2].ErrValue, time);

                    PQ[(int)EPQValues.ULL].Add((sdb.U & 3) == 2 ? PQ[(int)EPQValues.ULL].OKValue : PQ[(int)EPQValues.ULL].ErrValue, time);
                    PQ[(int)EPQValues.ULL + 1].Add((sdb.U >> 2 & 3) == 2 ? PQ[(int)EPQValues.ULL + 1].OKValue : PQ[(int)EPQValues.ULL + 1].ErrValue, time);
                    PQ[(int)EPQValues.ULL + 2].Add((sdb.U >> 4 & 3) == 2 ? PQ[(int)EPQValues.ULL + 2].OKValue : PQ[(int)EPQValues.ULL + 2].ErrValue, time);

                    // Flicker status comes from bits 4, 5 and 6, one per phase, and a set bit
                    // counts as OK.
                    PQ[(int)EPQValues.FLICKER].Add((sdb.flicker & (1 << 4)) != 0 ? PQ[(int)EPQValues.FLICKER].OKValue : PQ[(int)EPQValues.FLICKER].ErrValue, time);
                    PQ[(int)EPQValues.FLICKER + 1].Add((sdb.flicker & (1 << 5)) != 0 ? PQ[(int)EPQValues.FLICKER + 1].OKValue : PQ[(int)EPQValues.FLICKER + 1].ErrValue, time);
                    PQ[(int)EPQValues.FLICKER + 2].Add((sdb.flicker & (1 << 6)) != 0 ? PQ[(int)EPQValues.FLICKER + 2].OKValue : PQ[(int)EPQValues.FLICKER + 2].ErrValue, time);

                    // THD status comes from bits 0, 1 and 2, one per phase, and a set bit counts
                    // as OK.
                    PQ[(int)EPQValues.THD].Add((sdb.THD & 1) != 0 ? PQ[(int)EPQValues.THD].OKValue : PQ[(int)EPQValues.THD].ErrValue, time);
                    PQ[(int)EPQValues.THD + 1].Add((sdb.THD & (1 << 1)) != 0 ? PQ[(int)EPQValues.THD + 1].OKValue : PQ[(int)EPQValues.THD + 1].ErrValue, time);
                    PQ[(int)EPQValues.THD + 2].Add((sdb.THD & (1 << 2)) != 0 ? PQ[(int)EPQValues.THD + 2].OKValue : PQ[(int)EPQValues.THD + 2].ErrValue, time);

                    // Bit i-1 of each HarmU mask gives the status of harmonic i. Each phase uses a
                    // 25-slot block.
                    for (int i = 1; i < 25; i++)
                    {
                        // Example: i = 3 tests mask 4 (bit 2), and the phase-2 result goes to HARM
                        // + 25 + 3. Slot 0 of each 25-slot block is not written for these rows.
                        int harmBit = 1 << i - 1;
                        PQ[(int)EPQValues.HARM + i].Add((sdb.HarmU1 & harmBit) == harmBit ? PQ[(int)EPQValues.HARM + i].OKValue : PQ[(int)EPQValues.HARM + i].ErrValue, time);
                        PQ[(int)EPQValues.HARM + 25 + i].Add((sdb.HarmU2 & harmBit) == harmBit ? PQ[(int)EPQValues.HARM + 25 + i].OKValue : PQ[(int)EPQValues.HARM + 25 + i].ErrValue, time);
                        PQ[(int)EPQValues.HARM + 50 + i].Add((sdb.HarmU3 & harmBit) == harmBit ? PQ[(int)EPQValues.HARM + 50 + i].OKValue : PQ[(int)EPQValues.HARM + 50 + i].ErrValue, time);
                    }
                }
                else if (d is SmpArchiveMainDB)
                {
                    SmpArchiveMainDB sad = d as SmpArchiveMainDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        SmpPqSettings set = null;
                        // UseConf takes the caller's settings as they are; otherwise the row's own
                        // configuration supplies them.
                        if (UseConf)
                            set = pqSetI;
                        else
                        {
                            if (sad.conf != null && sad.conf.pqSetting != null)
                            {
                                set = sad.conf.pqSetting;
                                if (sad.key.measName.identifyDB.Identifycation.isDeviceType(
                                    EDeviceType.e80))
                                {
                                    // For e80 devices the stored settings are reset with
                                    // SetDefaultValues(false) before NomU is taken from the
                                    // install configuration.
                                    set.SetDefaultValues(false);
                                }
                                if (sad.conf.installConfig != null)
                                    set.NomU = sad.conf.installConfig.GetNomUMul(rec.identifyDB.Identifycation);
                            }
                        }
                        InitializePQ(set, DataCnt);
                        if (sad.conf != null && sad.conf.config != null)
                        {
                            if (sad.conf.config.FlickerTshort == 10 && sad.conf.config.FlickerTlong == 12)
                                PQflickerConfig = true;
                        }
                    }
                    if (sad.fdb != null)
                    {
                        // Non-zero frequency counters switch the evaluation to counters for the
                        // rest of the pass, and averaged frequency is used only while varianta is
                        // still 0.
                        if (sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly > 0)
                        {
                            // varianta 1 switches frequency evaluation to counters. The first
                            // switch resets earlier counts so that the two methods are never
                            // mixed.
                            if (PQ[0].varianta == 0)
                            {
                                PQ[0].varianta = 1;
                                PQ[0].Acnt = 0;
                                PQ[0].Err95cnt = 0;
                                PQ[0].Err100cnt = 0;
                            }
                            PQ[(int)EPQValues.F].Acnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly;
                            PQ[(int)EPQValues.F].Err95cnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly - sad.fdb.f_mostly;
                            PQ[(int)EPQValues.F].Err100cnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly - sad.fdb.f_always;
                        }
                        else
                            if (PQ[0].varianta == 0)
                            PQ[(int)EPQValues.F].Add(sad.fdb.avg_fC, time);
                    }
                    // Unbalance is added as a raw value here, unlike the status-based branch
                    // above.
                    PQ[(int)EPQValues.UNB].Add(sad.UNBuc, time);
                    // Ull comes from bit 0 of pqSetup in InitializePQ. It selects line-to-line or
                    // phase voltages together with the matching slot block.
                    SmpArchiveMainUDB sdb = Ull ? sad.avg_uLL : sad.avg_uLN;
                    if (sdb != null)
                    {
                        int i = Ull ? (int)EPQValues.ULL : (int)EPQValues.U;
                        // i++ walks the three phase slots; for example, ULL fills 13, 14 and 15.
                        PQ[i++].Add(sdb.u1C, time);
                        PQ[i++].Add(sdb.u2C, time);
                        PQ[i++].Add(sdb.u3C, time);
                    }

                    if (sad.flikr != null)
                    {
                        // Only long-term flicker values are evaluated, one per phase.
                        PQ[(int)EPQValues.FLICKER].Add(sad.flikr.flikr_Plt1C, time);
                        PQ[(int)EPQValues.FLICKER + 1].Add(sad.flikr.flikr_Plt2C, time);
                        PQ[(int)EPQValues.FLICKER + 2].Add(sad.flikr.flikr_Plt3C, time);
                    }
                    if (sad.avg_uTHD != null)
                    {
                        PQ[(int)EPQValues.THD].Add(sad.avg_uTHD.t1C, time);
                        PQ[(int)EPQValues.THD + 1].Add(sad.avg_uTHD.t2C, time);
                        PQ[(int)EPQValues.THD + 2].Add(sad.avg_uTHD.t3C, time);
                    }
                    if (sad.HarmU != null)
                    {
                        // At most three phases and 25 entries per phase are used, which matches
                        // the 75-slot HARM block (16..90).
                        for (int i = 0; i < Math.Min(3, sad.HarmU.Length); i++)
                        {
                            if (sad.HarmU[i] != null)
                            {
                                for (int j = 0; j < Math.Min(25, sad.HarmU[i].Length); j++)
                                {
                                    // Harmonics are stored as a percentage of the fundamental.
                                    // Example: 2.3 over 230 gives 1.0. When j is 0, the result is
                                    // always 100 unless the fundamental is zero.
                                    PQ[(int)EPQValues.HARM + i * 25 + j].Add((sad.HarmU[i][j] / sad.HarmU[i][0] * 100), time);
                                }
                            }

                        }
                    }
                }
                else if (d is SIMONArchiveMainDB)
                {
                    // This branch handles settings, frequency, voltages, flicker, THD and
                    // harmonics the same way as the SmpArchiveMainDB branch.
                    SIMONArchiveMainDB sad = d as SIMONArchiveMainDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        SmpPqSettings set = null;
                        if (UseConf)
                            set = pqSetI;
                        else
                        {
                            if (sad.conf != null)
                            {
                                set = sad.conf.pqSetting;
                                if (sad.conf.installConfig != null)
                                    set.NomU = sad.conf.installConfig.GetNomUMul(rec.identifyDB.Identifycation);
                            }
                        }

                        InitializePQ(set, DataCnt);
                        if (sad.conf != null && sad.conf.config != null)
                        {
                            if (sad.conf.config.FlickerTshort == 10 && sad.conf.config.FlickerTlong == 12)
                                PQflickerConfig = true;
                        }
                    }
                    if (sad.fdb != null)
                    {
                        if (sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly > 0)
                        {
                            if (PQ[0].varianta == 0)
                            {
                                PQ[0].varianta = 1;
                                PQ[0].Acnt = 0;
                                PQ[0].Err95cnt = 0;
                                PQ[0].Err100cnt = 0;
                            }
                            PQ[(int)EPQValues.F].Acnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly;
                            PQ[(int)EPQValues.F].Err95cnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly - sad.fdb.f_mostly;
                            PQ[(int)EPQValues.F].Err100cnt += sad.fdb.f_above + sad.fdb.f_below + sad.fdb.f_mostly - sad.fdb.f_always;
                        }
                        else
                            if (PQ[0].varianta == 0)
                            PQ[(int)EPQValues.F].Add(sad.fdb.avg_fC, time);
                    }
                    PQ[(int)EPQValues.UNB].Add(sad.UNBuc, time);
                    SmpArchiveMainUDB sdb = Ull ? sad.avg_uLL : sad.avg_uLN;
                    if (sdb != null)
                    {
                        int i = Ull ? (int)EPQValues.ULL : (int)EPQValues.U;
                        PQ[i++].Add(sdb.u1C, time);
                        PQ[i++].Add(sdb.u2C, time);
                        PQ[i++].Add(sdb.u3C, time);
                    }

                    if (sad.flikr != null)
                    {
                        PQ[(int)EPQValues.FLICKER].Add(sad.flikr.flikr_Plt1C, time);
                        PQ[(int)EPQValues.FLICKER + 1].Add(sad.flikr.flikr_Plt2C, time);
                        PQ[(int)EPQValues.FLICKER + 2].Add(sad.flikr.flikr_Plt3C, time);
                    }
                    if (sad.avg_uTHD != null)
                    {
                        PQ[(int)EPQValues.THD].Add(sad.avg_uTHD.t1C, time);
                        PQ[(int)EPQValues.THD + 1].Add(sad.avg_uTHD.t2C, time);
                        PQ[(int)EPQValues.THD + 2].Add(sad.avg_uTHD.t3C, time);
                    }
                    if (sad.HarmU != null)
                    {
                        for (int i = 0; i < Math.Min(3, sad.HarmU.Length); i++)
                        {
                            if (sad.HarmU[i] != null)
                            {
                                for (int j = 0; j < Math.Min(25, sad.HarmU[i].Length); j++)
                                {
                                    PQ[(int)EPQValues.HARM + i * 25 + j].Add((sad.HarmU[i][j] / sad.HarmU[i][0] * 100), time);
                                }
                            }

                        }
                    }
                }
                else if (d is SmyzArchiveDataDB)
                {
                    SmyzArchiveDataDB sad = d as SmyzArchiveDataDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        // Without UseConf, the nominal voltage comes from the row's configuration,
                        // and InitializePQ(float, int) builds zeroed settings around it.
                        if (UseConf)
                            InitializePQ(pqSetI, DataCnt);
                        else if (sad.conf == null || sad.conf.config == null)
                            InitializePQ(null, DataCnt);
                        else
                            InitializePQ((float)sad.conf.config.NomU, DataCnt);
                    }
                    PQ[(int)EPQValues.F].Add(sad.Frc, time);

                    PQ[(int)EPQValues.U].Add(sad.U1c, time);
                    PQ[(int)EPQValues.U + 1].Add(sad.U2c, time);
                    PQ[(int)EPQValues.U + 2].Add(sad.U3c, time);

                    PQ[(int)EPQValues.THD].Add(sad.ThdU1c, time);
                    PQ[(int)EPQValues.THD + 1].Add(sad.ThdU2c, time);
                    PQ[(int)EPQValues.THD + 2].Add(sad.ThdU3c, time);
                }
                else if (d is SmlmnAllActDataDB)
                {
                    SmlmnAllActDataDB sad = d as SmlmnAllActDataDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        if (UseConf)
                            InitializePQ(pqSetI, DataCnt);
                        else
                            InitializePQ(null, DataCnt);
                    }
                    PQ[(int)EPQValues.F].Add(sad.frequencyc, time);

                    PQ[(int)EPQValues.U].Add(sad.uLN1C, time);
                    PQ[(int)EPQValues.U + 1].Add(sad.uLN2C, time);
                    PQ[(int)EPQValues.U + 2].Add(sad.uLN3C, time);

                    PQ[(int)EPQValues.ULL].Add(sad.uLL1C, time);
                    PQ[(int)EPQValues.ULL + 1].Add(sad.uLL2C, time);
                    PQ[(int)EPQValues.ULL + 2].Add(sad.uLL3C, time);

                    PQ[(int)EPQValues.THD].Add(sad.uTHD1C, time);
                    PQ[(int)EPQValues.THD + 1].Add(sad.uTHD2C, time);
                    PQ[(int)EPQValues.THD + 2].Add(sad.uTHD3C, time);
                }
                else if (d is NovStateDB)
                {
                    NovStateDB sad = d as NovStateDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        if (UseConf)
                            InitializePQ(pqSetI, DataCnt);
                        else
                            InitializePQ(null, DataCnt);
                    }
                    PQ[(int)EPQValues.F].Add(sad.frC, time);
                    PQ[(int)EPQValues.U].Add(sad.uC, time);
                    PQ[(int)EPQValues.THD].Add(sad.ThdUC, time);
                    // The odd harmonics 3, 5, ..., 17 are read through GetHarmU into HARM + i, so
                    // only phase 1 slots are used.
                    for (int i = 3; i < 19; i += 2)
                    {
                        PQ[(int)EPQValues.HARM + i].Add(sad.GetHarmU(i), time);
                    }
                }
                else if (d is PA33ArchivedActDataDB)
                {
                    PA33ArchivedActDataDB sad = d as PA33ArchivedActDataDB;
                    time = sad.key.Time;
                    if (pqSet == null)
                    {
                        if (UseConf)
                            InitializePQ(pqSetI, DataCnt);
                        else
                            InitializePQ(null, DataCnt);
                    }
                    PQ[(int)EPQValues.F].Add(sad.FreqC, time);

                    PQ[(int)EPQValues.U].Add(sad.ULN1C, time);
                    PQ[(int)EPQValues.U + 1].Add(sad.ULN2C, time);
                    PQ[(int)EPQValues.U + 2].Add(sad.ULN3C, time);

                    PQ[(int)EPQValues.ULL].Add(sad.ULL1C, time);
                    PQ[(int)EPQValues.ULL + 1].Add(sad.ULL2C, time);
                    PQ[(int)EPQValues.ULL + 2].Add(sad.ULL3C, time);

                    PQ[(int)EPQValues.THD].Add(sad.THDU1C, time);
                    PQ[(int)EPQValues.THD + 1].Add(sad.THDU2C, time);
                    PQ[(int)EPQValues.THD + 2].Add(sad.THDU3C, time);
                }
                else
                    if (d is UniArchiveBase)
                {
                    UniArchiveBase sad = d as UniArchiveBase;
                    time = sad.Time;
                    // Counter properties may be typed as byte, uint or ushort. The value is
                    // unboxed to its actual type before widening.
                    int GetPQ(PropertyDescEx pd)
                    {
                        object o = pd.GetValue(sad);
                        if (o is byte)
                            return (byte)o;
                        else if (o is uint)
                            return (int)(uint)o;
                        // (ushort)o throws for any other boxed type, and the outer catch logs the
                        // error.
                        return (ushort)o;
                    }
                    if (pqSet == null)
                    {
                        // The latest configuration valid up to this row is used; if there is none,
                        // any configuration is used. Under UseConf, only HDO limit, type and
                        // nominal frequency are copied from the device.
                        IList<UniConfig> rcs = DS.DataStore.GetConfs(rec, new DateRange(new DateTime(2000, 1, 1), sad.key.Time), sm);
                        if (rcs == null || rcs.Count == 0)
                            rcs = DS.DataStore.GetConfs(rec, null, sm);
                        if (rcs == null || rcs.Count == 0)
                            InitializePQ(UseConf ? pqSetI : null, DataCnt);
                        else
                        {
                            // GetSMPPQSetting receives PQflickerConfig by ref, so the flicker flag
                            // can come from the stored configuration.
                            SmpPqSettings tfirs = rcs[rcs.Count - 1].ToUniversalConfigs().GetSMPPQSetting(ref PQflickerConfig);
                            if (UseConf)
                            {
                                // pqSetI is a reference type and is changed in place, so the
                                // caller's settings object keeps these three values after the
                                // call.
                                pqSetI.HDOcompLimit = tfirs.HDOcompLimit;
                                pqSetI.cType = tfirs.cType;
                                pqSetI.NomF = tfirs.NomF;
                            }
                            InitializePQ(UseConf ? pqSetI : tfirs, DataCnt);
                        }
                    }
                    Type cT = d.GetType();
                    if (cT != ltype)
                    {
                        // Counter and frequency descriptors are cached per row type. All four
                        // counters must exist before evaluation switches to counters.
                        this.f_above = QUADETOR.Types.PropertyDescEx.GetByName("Frequency_Counters_Above_C", cT);
                        this.f_bellow = QUADETOR.Types.PropertyDescEx.GetByName("Frequency_Counters_Bellow_C", cT);
                        this.f_mostly = QUADETOR.Types.PropertyDescEx.GetByName("Frequency_Counters_Mostly_C", cT);
                        this.f_always = QUADETOR.Types.PropertyDescEx.GetByName("Frequency_Counters_Always_C", cT);
                        this.f_avg = QUADETOR.Types.PropertyDescEx.GetByName("Frequency_f_C", cT);
                        if (f_above != null && f_always != null && f_bellow != null && f_mostly != null)
                        {
                            if (PQ[0].varianta == 0)
                            {
                                PQ[0].varianta = 1;
                                PQ[0].Acnt = 0;
                                PQ[0].Err95cnt = 0;
                                PQ[0].Err100cnt = 0;
                            }
                        }
                        else
                        {
                            // Without counters, the average frequency is looked up under three
                            // names in turn.
                            if (f_avg == null)
                                f_avg = QUADETOR.Types.PropertyDescEx.GetByName("f_avg_f_C", cT);
                            if (f_avg == null)
                                f_avg = QUADETOR.Types.PropertyDescEx.GetByName("f_f_C", cT);
                        }
                        // Each RCS descriptor stays null when the type lacks it, and the matching
                        // HDO counting below is skipped.
                        hdoT = QUADETOR.Types.PropertyDescEx.GetByName("RCS_Total_RCS_C", cT);
                        hdo1 = QUADETOR.Types.PropertyDescEx.GetByName("RCS_Out of limit_RCS1_C", cT);
                        hdo2 = QUADETOR.Types.PropertyDescEx.GetByName("RCS_Out of limit_RCS2_C", cT);
                        hdo3 = QUADETOR.Types.PropertyDescEx.GetByName("RCS_Out of limit_RCS3_C", cT);
                        // The percentile lists are rebuilt for every new row type. Counters mapped
                        // for an earlier type keep their counts but stop receiving rows.
                        usedPerc = new List<Percentile>();
                        usedPercP = new List<Percentile>();

                        // Unbalance is looked up under four spellings that differ in wording and
                        // capitalisation.
                        GetProp(cT, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C", "Symmetrical components_UnbU_C", "Symmetrical Components_UnbU_C", (int)EPQValues.UNB);

                        string nI1 = "1";
                        string nI2 = "2";
                        string nI3 = "3";
                        int ind = (int)EPQValues.U;
                        // When the settings flag line-to-line evaluation, the voltage, flicker and
                        // THD names use the phase pairs 12/23/31 instead of the phases 1/2/3.
                        if (Ull)
                        {
                            nI1 = "12";
                            nI2 = "23";
                            nI3 = "31";
                            ind = (int)EPQValues.ULL;
                        }
                        // Example: with Ull, the first names tried are U_avg_U12_C and U_U12_C,
                        // mapped to slot 13.
                        GetProp(cT, "U_avg_U" + nI1 + "_C", "U_U" + nI1 + "_C", ind);
                        GetProp(cT, "U_avg_U" + nI2 + "_C", "U_U" + nI2 + "_C", ind + 1);
                        GetProp(cT, "U_avg_U" + nI3 + "_C", "U_U" + nI3 + "_C", ind + 2);

                        // Flicker is tried with and without the inner Plt group, but always into
                        // FLICKER..FLICKER+2, regardless of Ull.
                        GetProp(cT, "Flicker_Plt" + nI1 + "_C", "Flicker_Plt_Plt" + nI1 + "_C", (int)EPQValues.FLICKER);
                        GetProp(cT, "Flicker_Plt" + nI2 + "_C", "Flicker_Plt_Plt" + nI2 + "_C", (int)EPQValues.FLICKER + 1);
                        GetProp(cT, "Flicker_Plt" + nI3 + "_C", "Flicker_Plt_Plt" + nI3 + "_C", (int)EPQValues.FLICKER + 2);

                        // THD is tried under five spellings, from the grouped avg name down to the
                        // older THD_THDU form.
                        GetProp(cT, "Harmonics/THDU_avg_THDU" + nI1 + "_C", "Harmonics/THDU_THDU" + nI1 + "_C", "THDU_avg_THDU" + nI1 + "_C", "THDU_THDU" + nI1 + "_C", "THD_THDU" + nI1 + "_C", (int)EPQValues.THD);
                        GetProp(cT, "Harmonics/THDU_avg_THDU" + nI2 + "_C", "Harmonics/THDU_THDU" + nI2 + "_C", "THDU_avg_THDU" + nI2 + "_C", "THDU_THDU" + nI2 + "_C", "THD_THDU" + nI2 + "_C", (int)EPQValues.THD + 1);
                        GetProp(cT, "Harmonics/THDU_avg_THDU" + nI3 + "_C", "Harmonics/THDU_THDU" + nI3 + "_C", "THDU_avg_THDU" + nI3 + "_C", "THDU_THDU" + nI3 + "_C", "THD_THDU" + nI3 + "_C", (int)EPQValues.THD + 2);
                        {
                            PropertyDescEx pd = PropertyDescEx.GetByName("Harmonics/Uh_U" + nI1 + "_h,1_C", cT);
                            if (pd != null)
                            {
                                // Harmonics 2..25 are read as a percentage of harmonic 1, which is
                                // passed as the reference property.
                                for (int i = 1; i < 25; i++)
                                {
                                    // Example: phase 1 with i = 4 maps Harmonics/Uh_U1_h,5_C to
                                    // HARM + 4 = 20, so slot HARM + 0 of each phase stays
                                    // unmapped.
                                    GetPropPerc(cT, "Harmonics/Uh_U" + nI1 + "_h," + (i + 1).ToString() + "_C", (int)EPQValues.HARM + i, pd);
                                }
                            }
                            pd = PropertyDescEx.GetByName("Harmonics/Uh_U" + nI2 + "_h,1_C", cT);
                            if (pd != null)
                            {
                                for (int i = 1; i < 25; i++)
                                {
                                    GetPropPerc(cT, "Harmonics/Uh_U" + nI2 + "_h," + (i + 1).ToString() + "_C", (int)EPQValues.HARM + i + 25, pd);
                                }
                            }
                            pd = PropertyDescEx.GetByName("Harmonics/Uh_U" + nI3 + "_h,1_C", cT);
                            if (pd != null)
                            {
                                for (int i = 1; i < 25; i++)
                                {
                                    GetPropPerc(cT, "Harmonics/Uh_U" + nI3 + "_h," + (i + 1).ToString() + "_C", (int)EPQValues.HARM + i + 50, pd);
                                }
                            }
                        }
                        {
                            // The status flags are a field, not a property, and are read through a
                            // getter delegate from FieldAcces. Two field names are tried.
                            FieldInfo fi = cT.GetField("Status_Measurement_Flags");
                            if (fi == null)
                                fi = cT.GetField("Status_Flags");
                            FFlag = fi == null ? null : QUADETOR.Types.FieldAcces.GetFieldGetDelegate<uint>(fi);
                        }

                        ltype = cT;
                    }
                    // A row takes part only when none of the PQFlag bits are set in its status
                    // flags. A type without a flag field always takes part.
                    bool usp = (((FFlag == null ? 0 : FFlag(sad)) & PQFlag) == 0);
                    foreach (Percentile p in usedPerc)
                    {
                        p.AddUni(sad, time, usp);
                    }
                    foreach (Percentile p in usedPercP)
                    {
                        p.AddUniPerc(sad, time, usp);
                    }
                    // The average frequency is used while varianta is 0. Once counters were seen
                    // on any row type, only counters are added.
                    if (PQ[0].varianta == 0)
                    {
                        if (f_avg != null)
                        {
                            float tf2 = (float)f_avg.GetValue(sad);
                            PQ[(int)EPQValues.F].Add(tf2, time, usp);
                        }
                    }
                    else
                        if (f_above != null && f_always != null && f_bellow != null && f_mostly != null && usp)
                    {
                        // Each counter is widened through GetPQ, so byte, uint and ushort
                        // properties can be mixed.
                        int above = GetPQ(f_above);
                        int below = GetPQ(f_bellow);
                        int mostly = GetPQ(f_mostly);
                        int always = GetPQ(f_always);
                        PQ[(int)EPQValues.F].Acnt += above + below + always;
                        PQ[(int)EPQValues.F].Err95cnt += above + below + always - mostly;
                        PQ[(int)EPQValues.F].Err100cnt += above + below + always - always;
                    }
                    if (hdoT != null && usp)
                    {
                        // hdoT is unboxed as byte. A property of another type throws into the
                        // outer catch after this row's percentile and frequency counts were
                        // already added.
                        byte t = (byte)hdoT.GetValue(sad);
                        if (hdo1 != null)
                        {
                            // Every HDO phase counts the same total t in Acnt and its own
                            // out-of-limit count in Err95cnt.
                            PQ[(int)EPQValues.HDO].Acnt += t;
                            PQ[(int)EPQValues.HDO].Err95cnt += (byte)hdo1.GetValue(sad);
                        }
                        if (hdo2 != null)
                        {
                            PQ[(int)EPQValues.HDO + 1].Acnt += t;
                            PQ[(int)EPQValues.HDO + 1].Err95cnt += (byte)hdo2.GetValue(sad);
                        }
                        if (hdo3 != null)
                        {
                            PQ[(int)EPQValues.HDO + 2].Acnt += t;
                            PQ[(int)EPQValues.HDO + 2].Err95cnt += (byte)hdo3.GetValue(sad);
                        }
                    }
                }
            }
            catch (Exception ex)
            { LogFnc.LogDebug(ex, "AddPQ"); }
        }

        /// <summary>
        /// Accepts an avg value, or an avg/min/max triple. When the min element is invalid, or when
        /// fewer than three values are given, the average stands in for min and max. The array
        /// passed in is modified.
        /// </summary>
        void Addp(EValues index1, params float[] value)
        {
            try
            {
                // Validity is tested on the first element, the average, and an invalid average
                // drops the whole sample, including its min and max.
                if (float.IsInfinity(value[0]))
                    return;
                if (float.IsNaN(value[0]))
                    return;
                if (value[0] == float.MaxValue)
                    return;
                if (value[0] == float.MinValue)
                    return;
                // isOk decides whether value[1] and value[2] replace the average as the min and
                // max candidates.
                bool isOk = true;
                if (value.Length != 3)
                    isOk = false;
                else
                {
                    if (float.IsInfinity(value[1]))
                        isOk = false;
                    if (float.IsNaN(value[1]))
                        isOk = false;
                    if (value[1] == float.MaxValue)
                        isOk = false;
                    if (value[1] == float.MinValue)
                        isOk = false;
                }
                int ind = (int)index1;
                // Example: Addp(EValues.f, 50.02f) adds 50.02 to the sum and count and tests the
                // same value against both min and max.
                sum[ind] += value[0];
                cnt[ind]++;
                // value[0] is overwritten first with the min and then with the max, which is why
                // the average has to be added to the sum before this point.
                if (isOk)
                    value[0] = value[1];
                if (min[ind] > value[0])
                {
                    min[ind] = value[0];
                    minT[ind] = time;
                }
                if (isOk)
                    value[0] = value[2];
                if (max[ind] < value[0])
                {
                    max[ind] = value[0];
                    maxT[ind] = time;
                }
            }
            catch (Exception ex)
            {
                // An empty argument list, or an index outside the arrays, is logged here instead
                // of being thrown.
                LogFnc.LogDebug(ex, "Addp");
            }
        }
        /// <summary>
        /// Energy integration for signed values. Negative values are stored 8 slots higher as a
        /// magnitude. Example: P1 = -500 W over an interval of 0.25 adds 125 to slot P+8.
        /// </summary>
        void Addee(EValues index1, float value)
        {
            try
            {
                if (value.IsNaNInfinityOrMaxMin())
                    return;

                int ind = (int)index1;
                if (value < 0)
                {
                    ind += 8;
                    value = -value;
                }
                // Without a fixed period, the first row of each slot only sets timeE. Energy is
                // counted from the second row onward, over the actual gap.
                if (ArchInterval == double.MaxValue)
                {
                    // Example: rows at 10:00 and 10:15 with a value of 400 give TotalHours 0.25,
                    // so the second row adds 100.
                    if (timeE[ind] != DateTime.MinValue)
                    {
                        sumE[ind] += (time - timeE[ind]).TotalHours * value;
                    }
                }
                else
                {
                    sumE[ind] += ArchInterval * value;
                }
                // timeE is updated even on the first row, when nothing is summed, so the next gap
                // is measured from this row.
                timeE[ind] = time;
            }
            catch { }
        }
        /// <summary>
        /// Same as Addee but without the sign split. The caller chooses the target slot for each
        /// direction.
        /// </summary>
        void AddeeSep(EValues index1, float value)
        {
            try
            {
                if (value.IsNaNInfinityOrMaxMin())
                    return;

                int ind = (int)index1;
                // Negative values are added as they are, so a negative input lowers the slot's sum
                // instead of moving to another slot.
                if (ArchInterval == double.MaxValue)
                {
                    if (timeE[ind] != DateTime.MinValue)
                    {
                        sumE[ind] += (time - timeE[ind]).TotalHours * value;
                    }
                }
                else
                {
                    sumE[ind] += ArchInterval * value;
                }
                timeE[ind] = time;
            }
            catch { }
        }

        private int _MaxHarmonic = 50;
        /// <summary>
        /// Setting 0 or less turns off harmonic accumulation in Add, because every harmonic block
        /// checks _MaxHarmonic &gt; 0.
        /// </summary>
        public int MaxHarmonics
        {
            get
            {
                return _MaxHarmonic;
            }
            set
            {
                // The value is capped at 50 because each harmonic block is 50 slots wide.
                _MaxHarmonic = value > 50 ? 50 : value;
            }
        }
        /// <summary>
        /// SHarm enables the Sharm9 mappings for universal rows in Add. It is off by default.
        /// </summary>
        public bool SHarm = false;
        private void Initialize()
        {
            // Every array gets EValues.len (8057) slots, so any EValues offset plus its channel
            // index must stay below that.
            int MaxValue = (int)EValues.len;
            sum = new double[MaxValue];
            cnt = new uint[MaxValue];
            min = new double[MaxValue];
            max = new double[MaxValue];
            minT = new DateTime[MaxValue];
            maxT = new DateTime[MaxValue];

            timeE = new DateTime[MaxValue];
            sumE = new double[MaxValue];
            cntE = new uint[MaxValue];
            valE = new double[MaxValue];
            for (int i = 0; i < MaxValue; i++)
            {
                sum[i] = 0;
                cnt[i] = 0;
                sumE[i] = 0;
                cntE[i] = 0;
                valE[i] = 0;
                min[i] = double.MaxValue;
                max[i] = double.MinValue;
                minT[i] = DateTime.MinValue;
                maxT[i] = DateTime.MinValue;

                timeE[i] = DateTime.MinValue;
            }
            // sets is reset to null here, and CreateElist allocates it afterwards for the 64-value
            // SIMON layout.
            sets = null;
        }
        public bool[] sets;

        public bool PQflickerConfig = false;
        /// <summary>
        /// pqSet doubles as the initialisation flag, because AddPQ calls InitializePQ only while it
        /// is null.
        /// </summary>
        public SmpPqSettings pqSet;
        /// <summary>
        /// Ull is set by InitializePQ from bit 0 of pqSetup and selects line-to-line voltage slots
        /// and names in AddPQ.
        /// </summary>
        public bool Ull;
        /// <summary>
        /// PQ is created by InitializePQ and indexed directly by AddPQ and GetProp, so neither may
        /// run on a null PQ.
        /// </summary>
        public Percentile[] PQ;
        /// <summary>
        /// isSIMONPQ is set by Add on a SIMON row and is never cleared.
        /// </summary>
        public bool isSIMONPQ = false;
        /// <summary>
        /// isLC is raised by GetPropScos when a cos property reports the "(COS)" unit.
        /// </summary>
        public bool isLC = false;
        /// <summary>
        /// These percentile settings are indexed by SettingReport.EPercType. They must be assigned
        /// before InitializePQ runs to take effect.
        /// </summary>
        public SettingReport.PercSet[] Percentile = null;

        /// <summary>
        /// usedPerc and usedPercP list the counters that AddPQ feeds for the current universal row
        /// type.
        /// </summary>
        private List<Percentile> usedPerc;
        private List<Percentile> usedPercP;
        public void InitializePQ(float NomU, int DataCnt)
        {
            // A new settings object is zeroed by CheckToZeroes before NomU is applied, and the
            // other overload calls CheckToZeroes on it again.
            SmpPqSettings pqSet = new SmpPqSettings();
            pqSet.CheckToZeroes();
            pqSet.NomU = NomU;
            InitializePQ(pqSet, DataCnt);
        }
        /// <summary>
        /// Every PQ counter is replaced, so earlier counts are discarded. AddPQ calls this only
        /// once, on the first row.
        /// </summary>
        public void InitializePQ(SmpPqSettings pqSet, int DataCnt)
        {
            // Custom percentiles are used only when at least 6 percentile settings are configured.
            bool setPerc = this.Percentile != null && this.Percentile.Length >= 6;

            if (pqSet == null)
                pqSet = new SmpPqSettings();
            pqSet.CheckToZeroes();
            this.pqSet = pqSet;

            // The array is sized to EPQValues.len (95).
            PQ = new Percentile[95];

            #region Settings
            float Fnom = pqSet.NomF;
            float Unom = pqSet.NomU;
            // Bit 0 of pqSetup selects line-to-line evaluation for the whole pass.
            Ull = (pqSet.pqSetup & 1) != 0;
            // Example: 230 V nominal gives about 398.4 V for the line-to-line nominal.
            float UllNomTemp = Unom * (float)Math.Sqrt(3);
            int temp = 0;
            #endregion
            #region PQ values/limits
            temp = (int)EPQValues.F;
            PQ[temp] = new Percentile(DataCnt);
            PQ[temp].TimeAVG = PQinterval;
            // OKValue and ErrValue are what the status-bit branch of AddPQ feeds in place of a
            // measured value: the nominal frequency for OK and 0 for an error.
            PQ[temp].OKValue = Fnom;
            PQ[temp].ErrValue = 0;
            // Frequency bands are stored in units of 0.01 %. Example: 10100 at 50 Hz gives 50.5
            // Hz.
            PQ[temp].Limit100max = pqSet.f_allHighBand / 10000f * Fnom;
            PQ[temp].Limit100min = pqSet.f_allLowBand / 10000f * Fnom;
            PQ[temp].Limit95max = pqSet.f_mostHighBand / 10000f * Fnom;
            PQ[temp].Limit95min = pqSet.f_mostLowBand / 10000f * Fnom;

            temp = (int)EPQValues.UNB;
            for (int i = 0; i < 3; i++)
            {
                // This loop covers indexes UNB..UNB+2. U is recreated afterwards, so only the UNB
                // entry remains in effect.
                PQ[temp + i] = setPerc ? CreatePerc(DataCnt, this.Percentile[(int)SettingReport.EPercType.Neharm]) : new Percentile(DataCnt);
                PQ[temp + i].TimeAVG = PQinterval;
                PQ[temp + i].OKValue = 0;
                PQ[temp + i].ErrValue = 100;
                PQ[temp + i].Limit100max = float.MaxValue;
                PQ[temp + i].Limit100min = float.MinValue;
                // Percent limits are stored in hundredths. Example: a setting of 200 gives a 95 %
                // limit of 2.
                PQ[temp + i].Limit95max = pqSet.UNB_U_mostLimit / 100f;
                PQ[temp + i].Limit95min = float.MinValue;
            }

            temp = (int)EPQValues.U;
            for (int i = 0; i < 3; i++)
            {
                CreatePercU(temp + i, DataCnt, pqSet, Unom, setPerc);
            }

            temp = (int)EPQValues.ULL;
            for (int i = 0; i < 3; i++)
            {
                CreatePercU(temp + i, DataCnt, pqSet, UllNomTemp, setPerc);
            }

            temp = (int)EPQValues.FLICKER;
            for (int i = 0; i < 3; i++)
            {
                PQ[temp + i] = setPerc ? CreatePerc(DataCnt, this.Percentile[(int)SettingReport.EPercType.Plt]) : new Percentile(DataCnt);
                PQ[temp + i].TimeAVG = PQinterval;
                PQ[temp + i].OKValue = 0;
                // Flicker status feeds 0 for OK and 2 for an error.
                PQ[temp + i].ErrValue = 2;
                PQ[temp + i].Limit100max = float.MaxValue;
                PQ[temp + i].Limit100min = float.MinValue;
                PQ[temp + i].Limit95max = pqSet.Plt_mostLimit / 100f;
                PQ[temp + i].Limit95min = float.MinValue;
            }

            temp = (int)EPQValues.THD;
            for (int i = 0; i < 3; i++)
            {
                PQ[temp + i] = setPerc ? CreatePerc(DataCnt, this.Percentile[(int)SettingReport.EPercType.THDU]) : new Percentile(DataCnt);
                PQ[temp + i].TimeAVG = PQinterval;
                PQ[temp + i].OKValue = 0;
                // THD status feeds 0 for OK and float.MaxValue for an error.
                PQ[temp + i].ErrValue = float.MaxValue;
                PQ[temp + i].Limit100max = float.MaxValue;
                PQ[temp + i].Limit100min = float.MinValue;
                PQ[temp + i].Limit95max = pqSet.THDU_Limit / 100f;
                PQ[temp + i].Limit95min = float.MinValue;
            }
            // HDO counters are always plain Percentile objects and never use the PercSet settings.
            temp = (int)EPQValues.HDO;
            for (int i = 0; i < 3; i++)
            {
                PQ[temp + i] = new Percentile(DataCnt);
                PQ[temp + i].TimeAVG = PQinterval;
                PQ[temp + i].OKValue = 0;
                PQ[temp + i].ErrValue = float.MaxValue;
                PQ[temp + i].Limit100max = float.MaxValue;
                PQ[temp + i].Limit100min = float.MinValue;
                PQ[temp + i].Limit95max = pqSet.HDOcompLimit / 100f;
                PQ[temp + i].Limit95min = float.MinValue;
            }
            temp = (int)EPQValues.HARM;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 25; j++)
                {
                    PQ[temp + i * 25 + j] = setPerc ? CreatePerc(DataCnt, this.Percentile[(int)SettingReport.EPercType.Harm]) : new Percentile(DataCnt);
                    PQ[temp + i * 25 + j].TimeAVG = PQinterval;
                    PQ[temp + i * 25 + j].OKValue = 0;
                    PQ[temp + i * 25 + j].ErrValue = float.MaxValue;
                    PQ[temp + i * 25 + j].Limit100max = float.MaxValue;
                    PQ[temp + i * 25 + j].Limit100min = float.MinValue;
                    // Slot j of every phase takes harm_Limit[j], so the array needs at least 25
                    // entries, and one limit is shared by that harmonic across the three phases.
                    PQ[temp + i * 25 + j].Limit95max = pqSet.harm_Limit[j] / 100f;
                    PQ[temp + i].Limit95min = float.MinValue;
                }
            }
            #endregion
        }
        private Percentile CreatePerc(int DataCnt, SettingReport.PercSet set)
        {
            // Both percentile values and their show flags come from the setting. No difference
            // percentile is attached for these quantities.
            return new Percentile(DataCnt, set.Perc1, set.Perc1Show, set.Perc2, set.Perc2Show);
        }
        /// <summary>
        /// Voltage band limits are in 0.01 % of nominal. Example: 9000 at 230 V gives 207 V.
        /// </summary>
        private void CreatePercU(int val, int DataCnt, SmpPqSettings pqSet, float Unom, bool setPerc)
        {
            float Vmin95 = pqSet.U_mostLowBand / 10000f * Unom;
            float Vmax95 = pqSet.U_mostHighBand / 10000f * Unom;
            float Vmin100 = pqSet.U_allLowBand / 10000f * Unom;
            float Vmax100 = pqSet.U_allHighBand / 10000f * Unom;
            Percentile p;
            if (setPerc)
            {
                SettingReport.PercSet pf = this.Percentile[(int)SettingReport.EPercType.UN];
                SettingReport.PercSet uh = this.Percentile[(int)SettingReport.EPercType.UH];
                // Only settings with pType 0 contribute plain percentile values. Settings with
                // pType above 0 are turned into difference percentiles below.
                List<float> l = new List<float>();
                if (pf.pType == 0)
                {
                    if (pf.Perc1Show)
                        l.Add(pf.Perc1);
                    if (pf.Perc2Show)
                        l.Add(pf.Perc2);
                }
                if (uh.pType == 0)
                {
                    if (uh.Perc1Show)
                        l.Add(uh.Perc1);
                    if (uh.Perc2Show)
                        l.Add(uh.Perc2);
                }
                p = new Percentile(DataCnt, l.ToArray());
                bool dif = false;
                // Separate normal and high difference percentiles are used only when both are
                // active and their types or bands differ.
                if (pf.Perc1Show && uh.Perc2Show && pf.pType > 0 && uh.pType > 0)
                {
                    if (pf.pType != uh.pType)
                        dif = true;
                    if (pf.pType == 2 && uh.pType == 2)
                        if (Vmin95 != Vmin100 || Vmax95 != Vmax100)
                            dif = true;
                }
                if (dif)
                {
                    p.Dif = pf.pType == 2 ? new PercDif(pf.Perc1, DataCnt, Unom, Vmin95, Vmax95) : new PercDif(pf.Perc1, DataCnt, Unom);
                    p.Dif2 = uh.pType == 2 ? new PercDif(uh.Perc1, DataCnt, Unom, Vmin100, Vmax100) : new PercDif(uh.Perc1, DataCnt, Unom);
                }
                else
                {
                    // Without separate settings, the high setting's value wins when both are
                    // active, because it is tested second.
                    float pv = -1;
                    if (pf.Perc1Show && pf.pType > 0)
                        pv = pf.Perc1;
                    if (uh.Perc1Show && uh.pType > 0)
                        pv = uh.Perc1;
                    // pType 2 selects the band-limited PercDif: the 95 % band for the normal
                    // setting, or the 100 % band for the high one.
                    if (pv >= 0)
                        if (pf.pType == 2)
                            p.Dif = new PercDif(pv, DataCnt, Unom, Vmin95, Vmax95);
                        else if (uh.pType == 2)
                            p.Dif = new PercDif(pv, DataCnt, Unom, Vmin100, Vmax100);
                        else
                            p.Dif = new PercDif(pv, DataCnt, Unom);
                }
            }
            else
                p = new Percentile(DataCnt);
            p.Limit100max = Vmax100;
            p.Limit100min = Vmin100;
            p.Limit95max = Vmax95;
            p.Limit95min = Vmin95;
            p.TimeAVG = PQinterval;
            // The nominal voltage is the OK value for the status-based branch, and 0 is the error
            // value.
            p.OKValue = Unom;
            p.ErrValue = 0;
            PQ[val] = p;
        }
        /// <summary>
        /// A slot with a count of zero becomes NaN (0/0) and must be treated by consumers as having
        /// no data.
        /// </summary>
        public void Sum()
        {
            for (int i = 0; i < sum.Length; i++)
            {
                // Sum divides in place, so it must run exactly once; a second call would divide
                // the averages again.
                sum[i] /= cnt[i];
            }
        }
        public void SumE()
        {
            for (int i = 0; i < sumE.Length; i++)
            {
                // SumE also divides in place, using cntE as the divisor.
                sumE[i] /= cntE[i];
            }
        }
        public void ClearE()
        {
            // Only sumE and cntE are reset. timeE keeps the last time per slot, so gap-based
            // integration continues across interval boundaries.
            for (int i = 0; i < sumE.Length; i++)
            {
                sumE[i] = 0;
                cntE[i] = 0;
            }
            timeE1 = DateTime.MinValue;
            timeE2 = DateTime.MinValue;
        }
        /// <summary>
        /// Stat reads one property of a row and passes it as the average. The (float) unbox
        /// requires the property to be exactly float.
        /// </summary>
        public class Stat
        {
            public int index;
            public PropertyDescEx prop;
            public void Add(object data, PrumerneHodnoty pm)
            {
                object o = prop.GetValue(data);
                pm.AddAvgMM(index, (float)o);
            }
        }
        /// <summary>
        /// StatM pairs the average with either a min or a max property, and the caller picks AddMin
        /// or AddMax according to the list it is in.
        /// </summary>
        public class StatM
        {
            public int index;
            public PropertyDescEx prop;
            public PropertyDescEx propM;
            public void AddMin(object data, PrumerneHodnoty pm)
            {
                object o = prop.GetValue(data);
                object oM = propM.GetValue(data);
                pm.AddAvgMin(index, (float)o, (float)oM);
            }
            public void AddMax(object data, PrumerneHodnoty pm)
            {
                object o = prop.GetValue(data);
                object oM = propM.GetValue(data);
                pm.AddAvgMax(index, (float)o, (float)oM);
            }
        }
        /// <summary>
        /// StatMM reads the average, min and max properties of one quantity and feeds all three to
        /// AddAvgMM.
        /// </summary>
        public class StatMM
        {
            public int index;
            public PropertyDescEx prop;
            public PropertyDescEx propMin;
            public PropertyDescEx propMax;
            public void Add(object data, PrumerneHodnoty pm)
            {
                object oV = prop.GetValue(data);
                object oMin = propMin.GetValue(data);
                object oMax = propMax.GetValue(data);
                pm.AddAvgMM(index, (float)oV, (float)oMin, (float)oMax);
            }
        }
        /// <summary>
        /// Holds one energy table row: I, E, L and C and their tariff counterparts It, Et, Lt and
        /// Ct, each with one entry per channel.
        /// </summary>
        public class JaltaroValues
        {
            public float[] I;
            public float[] E;
            public float[] L;
            public float[] C;
            public float[] It;
            public float[] Et;
            public float[] Lt;
            public float[] Ct;
            public CosVal[] Cos;
            public CosVal[] CosT;
            public string Caption = "";
            public DateTime Time = DateTime.MinValue;
            public JaltaroValues(int max)
            {
                I = new float[max];
                E = new float[max];
                L = new float[max];
                C = new float[max];
                It = new float[max];
                Et = new float[max];
                Lt = new float[max];
                Ct = new float[max];
            }
            /// <summary>
            /// The default row has four channels, the size used for every layout except the
            /// 64-value SIMON E50 layout.
            /// </summary>
            public JaltaroValues() : this(4)
            { }

            public JaltaroValues(DateTime time, JaltaroValues EL)
            {
                // The row caption is the time formatted day first, with seconds.
                Caption = time.ToString("dd.MM.yyyy HH:mm:ss");
                Time = time;
                var max = EL.I.Length;
                I = new float[max];
                E = new float[max];
                L = new float[max];
                C = new float[max];
                It = new float[max];
                Et = new float[max];
                Lt = new float[max];
                Ct = new float[max];
                for (int i = 0; i < max; i++)
                {
                    I[i] = EL.I[i];
                    E[i] = EL.E[i];
                    L[i] = EL.L[i];
                    C[i] = EL.C[i];
                    It[i] = EL.It[i];
                    Et[i] = EL.Et[i];
                    Lt[i] = EL.Lt[i];
                    Ct[i] = EL.Ct[i];
                }

            }
            public JaltaroValues(string caption, JaltaroValues EL)
            {
                Caption = caption;
                var max = EL.I.Length;
                I = new float[max];
                E = new float[max];
                L = new float[max];
                C = new float[max];
                It = new float[max];
                Et = new float[max];
                Lt = new float[max];
                Ct = new float[max];
                for (int i = 0; i < max; i++)
                {
                    I[i] = EL.I[i];
                    E[i] = EL.E[i];
                    L[i] = EL.L[i];
                    C[i] = EL.C[i];
                    It[i] = EL.It[i];
                    Et[i] = EL.Et[i];
                    Lt[i] = EL.Lt[i];
                    Ct[i] = EL.Ct[i];
                }
            }
            #region Sets
            /// <summary>
            /// Writes four values from offset ind and turns NaN or infinity into 0. It then copies
            /// the fourth value into DataTarif at t + ind and at 3 + ind, so with t = 0 both slots
            /// hold it.
            /// </summary>
            public void SetPpm(float[] Data, float[] DataTarif, int ind, float p1, float p2, float p3, float pS, int t)
            {
                Data[ind] = p1.IsNaNorInfinity() ? 0 : p1;
                Data[1 + ind] = p2.IsNaNorInfinity() ? 0 : p2;
                Data[2 + ind] = p3.IsNaNorInfinity() ? 0 : p3;
                Data[3 + ind] = pS.IsNaNorInfinity() ? 0 : pS;
                DataTarif[t + ind] = Data[3 + ind];
                DataTarif[3 + ind] = Data[3 + ind];
            }
            /// <summary>
            /// The arrays must have at least four entries, because indexes 0..3 are written and
            /// anything beyond index 3 is left unchanged.
            /// </summary>
            public void Set(
                float i1, float i2, float i3,
                float e1, float e2, float e3,
                float l1, float l2, float l3,
                float c1, float c2, float c3,
                float it1, float it2, float it3,
                float et1, float et2, float et3,
                float lt1, float lt2, float lt3,
                float ct1, float ct2, float ct3)
            {
                if (float.IsNaN(i1) || float.IsInfinity(i1))
                    i1 = 0;
                if (float.IsNaN(i2) || float.IsInfinity(i2))
                    i2 = 0;
                if (float.IsNaN(i3) || float.IsInfinity(i3))
                    i3 = 0;

                if (float.IsNaN(e1) || float.IsInfinity(e1))
                    e1 = 0;
                if (float.IsNaN(e2) || float.IsInfinity(e2))
                    e2 = 0;
                if (float.IsNaN(e3) || float.IsInfinity(e3))
                    e3 = 0;

                if (float.IsNaN(l1) || float.IsInfinity(l1))
                    l1 = 0;
                if (float.IsNaN(l2) || float.IsInfinity(l2))
                    l2 = 0;
                if (float.IsNaN(l3) || float.IsInfinity(l3))
                    l3 = 0;

                if (float.IsNaN(c1) || float.IsInfinity(c1))
                    c1 = 0;
                if (float.IsNaN(c2) || float.IsInfinity(c2))
                    c2 = 0;
                if (float.IsNaN(c3) || float.IsInfinity(c3))
                    c3 = 0;

                I[0] = i1;
                I[1] = i2;
                I[2] = i3;
                E[0] = e1;
                E[1] = e2;
                E[2] = e3;
                L[0] = l1;
                L[1] = l2;
                L[2] = l3;
                C[0] = c1;
                C[1] = c2;
                C[2] = c3;

                if (float.IsNaN(it1) || float.IsInfinity(it1))
                    it1 = 0;
                if (float.IsNaN(it2) || float.IsInfinity(it2))
                    it2 = 0;
                if (float.IsNaN(it3) || float.IsInfinity(it3))
                    it3 = 0;

                if (float.IsNaN(et1) || float.IsInfinity(et1))
                    et1 = 0;
                if (float.IsNaN(et2) || float.IsInfinity(et2))
                    et2 = 0;
                if (float.IsNaN(et3) || float.IsInfinity(et3))
                    et3 = 0;

                if (float.IsNaN(lt1) || float.IsInfinity(lt1))
                    lt1 = 0;
                if (float.IsNaN(lt2) || float.IsInfinity(lt2))
                    lt2 = 0;
                if (float.IsNaN(lt3) || float.IsInfinity(lt3))
                    lt3 = 0;

                if (float.IsNaN(ct1) || float.IsInfinity(ct1))
                    ct1 = 0;
                if (float.IsNaN(ct2) || float.IsInfinity(ct2))
                    ct2 = 0;
                if (float.IsNaN(ct3) || float.IsInfinity(ct3))
                    ct3 = 0;

                It[3] = it1 + it2 + it3;
                Et[3] = et1 + et2 + et3;
                Lt[3] = lt1 + lt2 + lt3;
                Ct[3] = ct1 + ct2 + ct3;

                I[3] = it1 + it2 + it3;
                E[3] = et1 + et2 + et3;
                L[3] = lt1 + lt2 + lt3;
                C[3] = ct1 + ct2 + ct3;

                It[0] = it1;
                It[1] = it2;
                It[2] = it3;
                Et[0] = et1;
                Et[1] = et2;
                Et[2] = et3;
                Lt[0] = lt1;
                Lt[1] = lt2;
                Lt[2] = lt3;
                Ct[0] = ct1;
                Ct[1] = ct2;
                Ct[2] = ct3;
            }
            /// <summary>
            /// Copies EL.I.Length entries, so this row must be at least as long as EL.
            /// </summary>
            public void Set(JaltaroValues EL)
            {
                int cnt = EL.I.Length;
                for (int i = 0; i < cnt; i++)
                {
                    I[i] = EL.I[i];
                    E[i] = EL.E[i];
                    L[i] = EL.L[i];
                    C[i] = EL.C[i];
                    It[i] = EL.It[i];
                    Et[i] = EL.Et[i];
                    Lt[i] = EL.Lt[i];
                    Ct[i] = EL.Ct[i];
                }
            }
            /// <summary>
            /// Adds entry by entry over EL.I.Length channels. CreateElist uses it to build the
            /// running E50 total.
            /// </summary>
            public void Add(JaltaroValues EL)
            {
                int cnt = EL.I.Length;
                for (int i = 0; i < cnt; i++)
                {
                    I[i] += EL.I[i];
                    E[i] += EL.E[i];
                    L[i] += EL.L[i];
                    C[i] += EL.C[i];
                    It[i] += EL.It[i];
                    Et[i] += EL.Et[i];
                    Lt[i] += EL.Lt[i];
                    Ct[i] += EL.Ct[i];
                }
            }
            /// <summary>
            /// EL may be the same object as EL1 or EL2, because each entry is read before it is
            /// written, as in EL1.Diff(EL1, EL2, fEL).
            /// </summary>
            public void Diff(JaltaroValues EL, JaltaroValues EL1, JaltaroValues EL2)
            {
                int cnt = EL1.I.Length;
                for (int i = 0; i < cnt; i++)
                {
                    EL.I[i] = EL1.I[i] - EL2.I[i];
                    EL.E[i] = EL1.E[i] - EL2.E[i];
                    EL.L[i] = EL1.L[i] - EL2.L[i];
                    EL.C[i] = EL1.C[i] - EL2.C[i];
                    EL.It[i] = EL1.It[i] - EL2.It[i];
                    EL.Et[i] = EL1.Et[i] - EL2.Et[i];
                    EL.Lt[i] = EL1.Lt[i] - EL2.Lt[i];
                    EL.Ct[i] = EL1.Ct[i] - EL2.Ct[i];
                }
            }
            #endregion
            #region UniAnalysis
            /// <summary>
            /// Universal properties store the total at index 0 and the phases after it. This
            /// rotates them so that the phases come first and the total goes last.
            /// </summary>
            public void Set(UniProps u)
            {
                Set(I, u.I);
                Set(E, u.E);
                Set(L, u.L);
                Set(C, u.C);
                Set(It, u.IT);
                Set(Et, u.ET);
                Set(Lt, u.LT);
                Set(Ct, u.CT);
            }
            private void Set(float[] If, double[] I)
            {
                // Example: I = [total, p1, p2, p3] becomes If = [p1, p2, p3, total], so If must be
                // exactly as long as I.
                int cnt = If.Length - 1;
                for (int i = 0; i < cnt; i++)
                {
                    If[i] = (float)I[i + 1];
                }
                If[cnt] = (float)I[0];
            }
            public void CalcCos()
            {
                int cnt = I.Length;
                Cos = new CosVal[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    Cos[i] = new CosVal(I[i] - E[i], L[i] - C[i]);
                }
            }
            #endregion
        }
        /// <summary>
        /// Reads the +A, -A, +R and -R counters of a universal row, per phase and per tariff,
        /// through name lookups cached for the last row type.
        /// </summary>
        public class UniProps
        {
            public Type t;
            private PropertyDescEx[] propI;
            private PropertyDescEx[] propE;
            private PropertyDescEx[] propL;
            private PropertyDescEx[] propC;
            public double[] I;
            public double[] E;
            public double[] L;
            public double[] C;

            private PropertyDescEx[] propIT;
            private PropertyDescEx[] propET;
            private PropertyDescEx[] propLT;
            private PropertyDescEx[] propCT;
            public double[] IT;
            public double[] ET;
            public double[] LT;
            public double[] CT;

            /// <summary>
            /// Property lookups are rebuilt only when the row type changes.
            /// </summary>
            public void Set(UniArchiveBase row)
            {
                Type t0 = row.GetType();
                if (t0 != t)
                {
                    // A count of 3 gives arrays of four: index 0 for the total and 1..3 for the
                    // phases or tariffs.
                    SetPhase(t0, 3);
                    SetTarif(t0, 3);
                    t = t0;
                }
                SetVals(row, propI, I);
                SetVals(row, propE, E);
                SetVals(row, propL, L);
                SetVals(row, propC, C);

                SetVals(row, propIT, IT);
                SetVals(row, propET, ET);
                SetVals(row, propLT, LT);
                SetVals(row, propCT, CT);
            }
            private void SetVals(UniArchiveBase row, PropertyDescEx[] prop, double[] vals)
            {
                // Each value is unboxed as double, so the counter properties must be double-typed
                // or the read throws.
                int cnt = prop.Length;
                PropertyDescEx pd;
                for (int i = 0; i < cnt; i++)
                {
                    pd = prop[i];
                    // Missing properties read as 0, so absent channels add nothing to the
                    // differences.
                    vals[i] = pd != null ? (double)pd.GetValue(row) : 0;
                }
            }
            private void SetPhase(Type t, int cnt)
            {
                int len = cnt + 1;
                propI = new PropertyDescEx[len];
                propE = new PropertyDescEx[len];
                propL = new PropertyDescEx[len];
                propC = new PropertyDescEx[len];
                I = new double[len];
                E = new double[len];
                L = new double[len];
                C = new double[len];

                // Example: phase 2 looks up T/+A_+A2_C, and index 0 uses the name without a
                // number.
                propI[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+A_+A_C", t);
                propE[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/-A_-A_C", t);
                propL[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_+R_C", t);
                propC[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_-R_C", t);
                string temp;
                for (int i = 1; i <= cnt; i++)
                {
                    temp = i.ToString();
                    propI[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+A_+A" + temp + "_C", t);
                    propE[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T/-A_-A" + temp + "_C", t);
                    propL[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_+R" + temp + "_C", t);
                    propC[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_-R" + temp + "_C", t);
                }
            }
            private void SetTarif(Type t, int cnt)
            {
                int len = cnt + 1;
                PropertyDescEx[] tprop = QUADETOR.Types.PropertyDescEx.GetProperties(t).ToArray();
                propIT = new PropertyDescEx[len];
                propET = new PropertyDescEx[len];
                propLT = new PropertyDescEx[len];
                propCT = new PropertyDescEx[len];
                IT = new double[len];
                ET = new double[len];
                LT = new double[len];
                CT = new double[len];

                // Index 0 of the tariff arrays uses the same total names as SetPhase.
                propIT[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+A_+A_C", t);
                propET[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/-A_-A_C", t);
                propLT[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_+R_C", t);
                propCT[0] = QUADETOR.Types.PropertyDescEx.GetByName2("T/+R-R_-R_C", t);
                string temp;
                for (int i = 1; i <= cnt; i++)
                {
                    temp = i.ToString();
                    // Tariff i uses a numbered prefix; for example, tariff 1 looks up T1/+A_+A_C.
                    propIT[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T" + temp + "/+A_+A_C", t);
                    propET[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T" + temp + "/-A_-A_C", t);
                    propLT[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T" + temp + "/+R-R_+R_C", t);
                    propCT[i] = QUADETOR.Types.PropertyDescEx.GetByName2("T" + temp + "/+R-R_-R_C", t);
                }
            }
        }

        /// <summary>
        /// PQFlag is the mask of status bits that exclude a universal row from PQ statistics. 0
        /// lets every row take part.
        /// </summary>
        public int PQFlag;
        /// <summary>
        /// Slot layout of PQ: F at 0, then three phases each for U (1..3), UNB (4..6), THD (7..9),
        /// FLICKER (10..12) and ULL (13..15). HARM takes 75 slots (16..90), followed by F2 at 91
        /// and HDO at 92..94.
        /// </summary>
        public enum EPQValues
        {
            F = 0,
            U = 1,
            UNB = 4,
            THD = 7,
            FLICKER = 10,
            ULL = 13,
            HARM = 16,
            F2 = 91,
            HDO = 92,
            len = 95
        }
        /// <summary>
        /// Enum hodnot
        /// </summary>
        public enum EValues
        {
            U = 0,
            ULL = 4,
            I = 7,
            THDu = 11,
            THDi = 15,

            /// <summary>
            /// P, Q, S and D each take four slots, which AddE also uses as the energy layout:
            /// negative P and Q land in the S and D slots.
            /// </summary>
            P = 19,
            Q = 23,
            S = 27,
            D = 31,

            PF = 35,
            COS = 39,
            f = 43,

            Pfh = 44,
            Qfh = 48,

            Pst = 52,
            Plt = 55,
            Unb = 58,

            /// <summary>
            /// Four harmonic blocks of 200 slots follow, each holding four channels of 50.
            /// </summary>
            HarmU = 60,
            HarmI = 260,
            HarmUi = 460,
            HarmIi = 660,

            /// <summary>
            /// The feeder blocks are 60 slots each and hold 15 sets of four values.
            /// </summary>
            If = 860,
            THDif = 920,
            Pf = 980,
            Qf = 1040,
            Sf = 1100,
            Df = 1160,

            PFf = 1220,
            COSf = 1280,
            Pfhf = 1340,
            Qfhf = 1400,
            /// <summary>
            /// HarmIf and HarmIif each span 3000 slots, which is 60 channels of 50.
            /// </summary>
            HarmIf = 1460,
            HarmIif = 4460,

            /// <summary>
            /// The DC voltage blocks alternate between four and three channels. The current and
            /// power blocks from dcIrms onward hold 64 slots each.
            /// </summary>
            dcUrms = 7460,
            dcULLrms = 7464,
            dcUdc = 7467,
            dcULLdc = 7471,
            dcUac = 7474,
            dcULLac = 7478,
            dcIrms = 7481,
            dcIdc = 7545,
            dcIac = 7609,
            dcPrms = 7673,

            /// <summary>
            /// The two Sharm9 blocks take 160 slots each, which brings the total length to 7897 +
            /// 160 = 8057.
            /// </summary>
            SHarmU = 7737,
            SHarmI = 7897,
            len = 8057
        }


        /// <summary>
        /// timeE holds the last time each energy slot was updated, and DateTime.MinValue means no
        /// row yet.
        /// </summary>
        public DateTime[] timeE;
        public double[] sumE;
        /// <summary>
        /// cntE and valE have the same size as sumE. SumE divides by cntE, and ClearE resets cntE.
        /// </summary>
        public uint[] cntE;
        public double[] valE;

        /// <summary>
        /// sum and cnt give the mean after Sum, and min and max start at their sentinels until a
        /// valid value arrives.
        /// </summary>
        public double[] sum;
        public uint[] cnt;
        public double[] min;
        public double[] max;
        public DateTime[] minT;
        public DateTime[] maxT;
        /// <summary>
        /// ArchInterval is the per-row integration factor set by AddE. double.MaxValue selects
        /// integration over the measured time gaps instead.
        /// </summary>
        public double ArchInterval;

        /// <summary>
        /// Frequency counter descriptors are cached by AddPQ per universal row type, and a null
        /// entry blocks counter evaluation.
        /// </summary>
        private PropertyDescEx f_always;
        private PropertyDescEx f_mostly;
        private PropertyDescEx f_bellow;
        private PropertyDescEx f_above;
        private PropertyDescEx f_avg;
        /// <summary>
        /// RCS descriptors: a total and three per-phase out-of-limit counts, each null when the
        /// type lacks it.
        /// </summary>
        private PropertyDescEx hdoT;
        private PropertyDescEx hdo1;
        private PropertyDescEx hdo2;
        private PropertyDescEx hdo3;

        /// <summary>
        /// FFlag is null when the type has no flags field, and every row then takes part in the PQ
        /// statistics.
        /// </summary>
        FieldAcces.FieldGetDelegate<uint> FFlag;
        /// <summary>
        /// EvalUni pairs a target energy slot with the property read for it on every row.
        /// </summary>
        public struct EvalUni
        {
            public EValues EN;
            public PropertyDescEx Prop;
        }

        /// <summary>
        /// NaN and infinite elements are ignored. The result is NaN only when every element is
        /// invalid or the list is empty.
        /// </summary>
        public static float FloatSum(params float[] f)
        {
            // Example: FloatSum(1, NaN, 2) returns 3, and FloatSum(NaN) returns NaN.
            float ret = float.NaN;
            for (int i = 0; i < f.Length; i++)
            {
                if (!float.IsNaN(f[i]) && !float.IsInfinity(f[i]))
                {
                    if (float.IsNaN(ret))
                        ret = 0;
                    ret += f[i];
                }
            }
            return ret;
        }
    }
}
