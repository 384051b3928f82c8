/*
 * Holds the helper types and formatting routines that fill a report's summary tables with archive
 * counts, time spans and percentile results. A DeviceReport owns one DeviceArchive per archive
 * kind. Each archive first fills its time span and row count in GetTimes. GetArchive then picks
 * one archive as the current one, and SetHeaderText writes every shown archive into the header
 * table, with clickable page numbers. The Perc*ToStr* and SetRow* methods turn Percentile results
 * into table cells and colour out-of-limit cells red. IntervalData, RecData, EventRow and the
 * capped lists group recorded events per time interval and keep them ordered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using static QUADETOR.GUILib.TT.Reports.SettingReport;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Model;
using Resources;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MainReport));

        /// <summary>
        /// Date and time format used for every start and end time written into the header table;
        /// the times are converted to local time first.
        /// </summary>
        public static string F = "dd.MM.yyyy HH:mm:ss";

        /// <summary>
        /// State for one device's section of the report. The caller fills archive, t1, MN and the
        /// page and label fields, then calls GetArchive and SetHeaderText, which read them.
        /// </summary>
        public class DeviceReport
        {
            public MainReport mr;
            public Report_UT t1;
            public SmpMeasNameDB MN;
            public ArchDescriptionDB ad;
            public XtraReport_TT thh;

            public XRLabel lheader;
            public int HeaderPage;

            public DeviceArchive ar;
            public PrumerneHodnoty hodnoty;
            /// <summary>
            /// Running row cursor and record total shared by the report code; SetHeaderText resets
            /// count and rebuilds it from the archives.
            /// </summary>
            public List<PrumerneHodnoty.JaltaroValues> Elist;
            public bool[] Sets;
            public int row;
            public int count;
            public QUADETOR.GUILib.ArchivesContentGraph graph;

            public List<DeviceArchive> archive = new List<DeviceArchive>();

            public DeviceReport(MainReport mr) { this.mr = mr; }
            /// <summary>
            /// Makes the first archive whose ad.ArchNum equals the byte value of archType the
            /// current one in ar and ad. It does this even when it then returns false. It returns
            /// true only when the archive has both times set and at least one row.
            /// </summary>
            public bool GetArchive(SmpArchiveTypes archType)
            {
                for (int i = 0; i < archive.Count; i++)
                    if (archive[i].ad.ArchNum == (byte)archType)
                    {
                        ar = archive[i];
                        ad = archive[i].ad;

                        // A MinValue time means GetTimes never found bounding records, so the
                        // archive has no usable span.
                        if (ar.timeS == DateTime.MinValue)
                            return false;

                        if (ar.timeE == DateTime.MinValue)
                            return false;

                        // The date range is built lazily once and reused by later calls.
                        if (ar.dr == null)
                            ar.dr = new DateRange(ar.timeS, ar.timeE);

                        // Rows are counted only on the first call. An empty result is stored as
                        // -1, so later calls skip the query and still return false.
                        if (ar.count == 0)
                        {
                            RowCollection rows = ar.DS.GetRows(MN, ad, ar.dr, ar.session, 0, false, false, false);
                            ar.count = rows.Count;
                            if (ar.count == 0)
                                ar.count = -1;
                        }
                        if (ar.count <= 0)
                            return false;

                        return true;
                    }
                return false;
            }

            /// <summary>
            /// Fills table row 1 with the device summary and rows 2 onwards with one row per shown
            /// archive. Hidden archives take no row because i advances only for shown ones. For
            /// example, with archives shown, hidden, shown, the third one lands in row 3.
            /// </summary>
            public void SetHeaderText()
            {
                DateRange total = null;

                count = 0;
                int i = 0;
                foreach (DeviceArchive r in archive)
                {
                    // An archive without times still gets its name in its row, but its count and
                    // dates stay blank, and it adds nothing to the total span or count.
                    if (r.timeS == DateTime.MinValue)
                    {
                        if (r.Show)
                            t1.SetText(2 + i, new string[] { r.ad.Name, "", "", "" });
                    }
                    else
                    {
                        // Accumulates the overall span across all timed archives; it stays null
                        // when none has times, which selects the shorter summary below.
                        total += new DateRange(r.timeS, r.timeE);
                        // The -1 marker for an empty archive is skipped, so it does not lower the
                        // total.
                        if (r.count > 0)
                            count += r.count;

                        if (r.Show)
                        {
                            t1.SetText(2 + i,
                                new string[] { 
                               r.ad.Name,
                               r.count > 0 ? r.count.ToString() : "0",
                                r.timeS.ToLocalTime().ToString(MainReport.F),
                                r.timeE.ToLocalTime().ToString(MainReport.F),
                                r.PageNumber == 0 ? "" : r.PageNumber.ToString()
                            });
                            // A page link is wired only when a target label and a page exist and
                            // the row really has a fifth cell. Setting NavigateUrl makes the cell
                            // look like a link in preview, and the click handler does the
                            // navigation.
                            if (r.lheader != null && r.PageNumber > 0 && t1.Table.Rows[2 + i].Cells.Count >= 5)
                            {
                                t1.Table.Rows[2 + i].Cells[4].NavigateUrl = "AAA";
                                AddPreviewClickShowBrick(t1.Table.Rows[2 + i].Cells[4], r.lheader, r.PageNumber, mr.printControl);
                            }
                        }
                    }
                    if (r.Show)
                        i++;
                }


                string title = MN.MeasurementPath;
                // A title already present in row 1 is kept; MN.MeasurementPath is used only when
                // that cell is missing or empty.
                if (t1.Table.Rows.Count > 1 && t1.Table.Rows[1].Cells.Count > 0 && !string.IsNullOrEmpty(t1.Table.Rows[1].Cells[0].Text))
                    title = t1.Table.Rows[1].Cells[0].Text;

                // With no timed archive the summary row gets only the title and the count, and the
                // method ends without adding a page link.
                if (total == null)
                {
                    t1.SetText(1, new string[] {
                            title,                        
                            this.count.ToString(),                       
                        });
                    return;
                }

                t1.SetText(1, new string[] {
                    title,
                    count.ToString(),
                    total.DateMin.ToLocalTime().ToString(MainReport.F),
                    total.DateMax.ToLocalTime().ToString(MainReport.F),
                    HeaderPage == 0 ? "" : HeaderPage.ToString()
                });

                if (HeaderPage > 0)
                {
                    XRLabel l = lheader;
                    if (l != null && t1.Table.Rows[1].Cells.Count >= 5)
                    {
                        t1.Table.Rows[1].Cells[4].NavigateUrl = "AAA";
                        AddPreviewClickShowBrick(t1.Table.Rows[1].Cells[4], l, HeaderPage, mr.printControl);
                    }
                }
            }
            /// <summary>
            /// Hooks a preview click on cntrl that jumps to label l on the given one-based page.
            /// The lambda captures l, page and pc at wiring time.
            /// </summary>
            private void AddPreviewClickShowBrick(XRControl cntrl, XRControl l, int page, DevExpress.XtraPrinting.Control.PrintControl pc)
            {
                cntrl.PreviewClick += new PreviewMouseEventHandler((sender, e) => ShowBrick(l, page, pc));
            }

            /// <summary>
            /// Clears every brick highlight in the document, then finds the first brick on the
            /// target page drawn by the label c, highlights it and scrolls the preview to it. It
            /// does nothing when any input is missing or the page number is out of range.
            /// </summary>
            void ShowBrick(XRControl c, int page, DevExpress.XtraPrinting.Control.PrintControl pc)
            {
                if (c == null || pc == null || page < 1 || pc.PrintingSystem == null || pc.PrintingSystem.Pages == null || pc.PrintingSystem.Pages.Count < page)
                    return;

                PrintingSystemBase psb = pc.PrintingSystem;
                foreach (Page p in psb.Pages)
                {
                    foreach (Brick b in p)
                    {
                        psb.UnmarkBrick(b, p);
                    }
                }
                
                // The page argument is one-based, while the Pages collection is zero-based.
                Page pj = psb.Pages[page - 1];
                if (pj == null)
                    return;

                foreach (Brick b in pj)
                {
                    // Only a VisualBrick exposes BrickOwner. Matching by owner finds the label's
                    // rendered output; break keeps a single highlight when the label appears more
                    // than once.
                    if (b is VisualBrick && (((VisualBrick)b).BrickOwner as XRLabel) == c)
                    {                        
                        psb.MarkBrick(b, pj);                        
                        pc.ShowBrick(b, pj);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// One archive of a device: its data source, session, description, row count, date range,
        /// and where its section starts in the printed output.
        /// </summary>
        public class DeviceArchive
        {
            public IDataSource DS;
            public IDisposable session;
            public ArchDescriptionDB ad;

            public int count;
            public DateRange dr;

            public int PageNumber;
            public XRLabel lheader;

            /// <summary>
            /// When false, SetHeaderText gives this archive no table row.
            /// </summary>
            public bool Show;

            /// <summary>
            /// Finds the records at the requested edges, fills timeS and timeE from them, and
            /// counts the rows in the span. timS and timE are swapped first when reversed, so the
            /// order of the two parameters does not matter.
            /// </summary>
            public void GetTimes(IDataSource DS, IDisposable session, SmpMeasNameDB MN, DateTime timE, DateTime timS)
            {
                this.DS = DS;
                this.session = session;

                if (timS > timE)
                {
                    DateTime t = timS;
                    timS = timE;
                    timE = t;
                }
                // For these measurements, the requested span is first narrowed to the range that
                // actually holds data, inside a store transaction.
                if (MN.identifyDB.IsUniArch)
                {
                    try
                    {
                        object sh = DS.DataStore.BeginTransaction(session as Session);
                        bool lastP;
                        DateRange dr = DS.DataStore.GetDataRange(MN, ad.ArchNum, new DateRange(timS, timE), session as Session, sh, out lastP);
                        if (dr != null)
                        {
                            // The start is moved one millisecond before the earliest data time.
                            timS = dr.DateMin.AddMilliseconds(-1);
                            timE = dr.DateMax;
                        }
                    }
                    finally
                    {
                        // The commit sits in finally, so the transaction opened above is closed
                        // even when GetDataRange throws.
                        DS.DataStore.CommitTransaction(session as Session);
                    }
                }
                // r1 is looked up at the start and r2 at the end; the two calls differ only in the
                // boolean flag. If either lookup finds nothing, timeS and timeE keep their earlier
                // values, which start as MinValue and make GetArchive return false.
                QuadetorStructure r1 = DS.FindRow(MN, ad, false, timS, false, session);
                QuadetorStructure r2 = DS.FindRow(MN, ad, true, timE, false, session);
                DateRange drJ = new DateRange();
                if (r2 != null && r1 != null)
                {
                    drJ = r1.GetDateRange();
                    drJ.Sort();
                    // Snaps to the edge record. If the record begins before timS, its end is used,
                    // otherwise its start. For example, timS 10:00 and a record 09:55–10:05 give
                    // timeS 10:05. timeE below uses the mirror rule.
                    this.timeS = drJ.DateMin < timS ? drJ.DateMax : drJ.DateMin;
                    drJ = r2.GetDateRange();
                    drJ.Sort();
                    this.timeE = drJ.DateMax > timE ? drJ.DateMin : drJ.DateMax;
                }
                // The row count uses the range built from timS and timE, not from the snapped
                // timeS and timeE. This range is kept in dr and reused by GetArchive.
                dr = new DateRange(timS, timE);                
                RowCollection rows = DS.GetRows(MN, ad, dr, session, 0, false, false, false);
                
                if (rows == null)
                {
                    count = 0;
                    return;
                }

                // Only the count is kept; the rows are disposed right after counting.
                count = rows.Count;
                rows.Dispose();
            }
            public DateTime timeS = DateTime.MinValue;
            public DateTime timeE = DateTime.MinValue;
        }

        /// <summary>
        /// Lets code that expects an IOperationManager poll and request cancellation of a
        /// BackgroundWorker. Progress reports are ignored.
        /// </summary>
        public class CancelOP : IOperationManager
        {
            private BackgroundWorker parent;

            public CancelOP(BackgroundWorker parent)
            {
                this.parent = parent;
            }


            public bool isCanceling { get { return parent.CancellationPending; } }

            public void CancelOperation()
            {
                // CancelAsync only raises CancellationPending; the worker has to poll isCanceling
                // to stop.
                parent.CancelAsync();
            }

            public void ReportProgress(DownloadProgressSummary DPS, string Text)
            {
            }
        }


        /// <summary>
        /// Builds the column caption that goes with the chosen percentile mode. It names the
        /// percentile or discard setting that is shown, followed by the out-of-limits share. Any
        /// mode or flag combination not handled falls back to the share caption alone.
        /// </summary>
        private string GetPQDesc(PercSet set)
        {
            switch (set.pType)
            {
                case 0: //Percentile
                    if (set.Perc1Show)
                    {
                        if (set.Perc2Show)
                            return string.Format(GlobalTR.Num0ThPercentile, set.Perc1) + " - " + 
                                string.Format(GlobalTR.Num0ThPercentile, set.Perc2) + " / " +
                                "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";

                        return string.Format(GlobalTR.Num0ThPercentile, set.Perc1) +
                            " / " +
                            "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";
                    }
                    if (set.Perc2Show)
                        return string.Format(GlobalTR.Num0ThPercentile, set.Perc2) +
                            " / " +
                            "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";
                    break;
                case 1://Min-Max w Discard
                    if (set.Perc1Show)
                        return string.Format(GlobalTR.MinMaxDiscard0Worst, set.Perc1) +
                            " / " +
                            "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";                    
                    break;
                case 2://Min-Max w Discard in % of ...
                    if (set.Perc1Show)
                        return string.Format(GlobalTR.MinMaxDiscard0WorstByLimits, set.Perc1) + 
                            " / " +
                            "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";                    
                    break;
            }
            return "% " + GlobalTR.Values + " (" + GlobalTR.OutOfLimits + ")";
        }
        /// <summary>
        /// Formats one result as percentile values plus the share of values out of limits. "- - -"
        /// is returned when Min still holds a float extreme, and null when there is no result. For
        /// example, with fV "0.00", a single percentile value of 230.1 and Err95 of 2, the text is
        /// "230.10 / 2%".
        /// </summary>
        private string Perc95ToStrMinV(Percentile p, string fV)
        {
            if (p == null)
                return null;

            if (p.Min == float.MinValue ||
                p.Min == float.MaxValue)
                return "- - -";

            // When the sPerc flag is off, or no percentiles are configured, only the share is
            // printed. Only the first two configured percentiles are ever shown.
            if (sPerc)
            {
                float[] perc = p.Percentiles;
                if (perc == null || perc.Length == 0)
                    return string.Format("{0:0.#}%", p.Err95);

                if (perc.Length == 1)
                    return string.Format("{0:" + fV + "} / {1:0.#}%", p.GetPercentile(perc[0]), p.Err95);

                return string.Format("{0:" + fV + "} - {1:" + fV + "} / {2:0.#}%", p.GetPercentile(perc[0]), p.GetPercentile(perc[1]), p.Err95);
            }
            return string.Format("{0:0.#}%", p.Err95);
        }
        /// <summary>
        /// Uses the 95-based share Err95 together with the main distribution data.
        /// </summary>
        private string Perc95ToStrMinVU(Percentile p, string fV, PercSet perc)
        {
            return PercToStrMinVU(p, fV, perc, p.Err95, false);
        }
        /// <summary>
        /// Uses the share Err100 and prefers the Dif2 data over Dif for the discard modes.
        /// </summary>
        private string Perc100ToStrMinVU(Percentile p, string fV, PercSet perc)
        {
            return PercToStrMinVU(p, fV, perc, p.Err100, true);
        }
        /// <summary>
        /// Formats a result according to a PercSet. Mode 0 prints one or two percentile values,
        /// depending on the show flags. Other modes print the low and high bounds from Dif (or
        /// Dif2) for the discard setting Perc1. Every other path prints the share err alone.
        /// </summary>
        private string PercToStrMinVU(Percentile p, string fV, PercSet perc, float err, bool p100)
        {
            if (p == null)
                return null;

            if (p.Min == float.MinValue ||
                p.Min == float.MaxValue)
                return "- - -";

            if (sPerc)
            {
                // A missing PercSet means the configuration did not supply one, so only the share
                // is shown.
                if (perc == null)
                    return string.Format("{0:0.#}%", err);

                if (perc.pType == 0) //Percentile
                {
                    if (perc.Perc1Show)
                    {
                        if (perc.Perc2Show)
                            return string.Format("{0:" + fV + "} - {1:" + fV + "} / {2:0.#}%",
                                p.GetPercentile(perc.Perc1),
                                p.GetPercentile(perc.Perc2),
                                err);

                        return string.Format("{0:" + fV + "} / {1:0.#}%",
                            p.GetPercentile(perc.Perc1),
                            err);
                    }
                    else if (perc.Perc2Show)
                        return string.Format("{0:" + fV + "} / {1:0.#}%",
                            p.GetPercentile(perc.Perc2),
                            err);

                }
                else if (p.Dif != null)
                {
                    float v1, v2;
                    ((p100 && p.Dif2 != null) ? p.Dif2 : p.Dif).Get(perc.Perc1, out v1, out v2);
                    return string.Format("{0:" + fV + "} - {1:" + fV + "} / {2:0.#}%", v1, v2, err);
                }
            }

            return string.Format("{0:0.#}%", err);
        }

        /// <summary>
        /// Writes one table row: two caption cells, then three results taken from PQ at val, val+1
        /// and val+2. Each value cell whose Err95 exceeds 5 is coloured red, and cells 2–4 line up
        /// with those three entries.
        /// </summary>
        private void SetRow95(PrumerneHodnoty MP, Report_UT table, int row, string fCel, string sCel, PrumerneHodnoty.EPQValues val, string valF)
        {
            table.SetText(row,
                new string[] { 
                    fCel,
                    sCel,
                    Perc95ToStrMinV(MP.PQ[(int)val], valF),
                    Perc95ToStrMinV(MP.PQ[(int)val + 1], valF),
                    Perc95ToStrMinV(MP.PQ[(int)val + 2], valF)
                });
            if (MP.PQ[(int)val].Err95 > 5)
                table.Table.Rows[row].Cells[2].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 1].Err95 > 5)
                table.Table.Rows[row].Cells[3].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 2].Err95 > 5)
                table.Table.Rows[row].Cells[4].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
        }
        private void SetRow95U(PrumerneHodnoty MP, Report_UT table, int row, string fCel, string sCel, PrumerneHodnoty.EPQValues val, string valF)
        {
            // The second PercSet configures the 95 rows; it is null when fewer than two are
            // configured, which leads to share-only text.
            PercSet p = MP.Percentile == null || MP.Percentile.Length < 2 ? null : MP.Percentile[1];
            table.SetText(row,
                new string[] { 
                    fCel,
                    sCel,
                    Perc95ToStrMinVU(MP.PQ[(int)val], valF, p),
                    Perc95ToStrMinVU(MP.PQ[(int)val + 1], valF, p),
                    Perc95ToStrMinVU(MP.PQ[(int)val + 2], valF, p)
                });
            if (MP.PQ[(int)val].Err95 > 5)
                table.Table.Rows[row].Cells[2].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 1].Err95 > 5)
                table.Table.Rows[row].Cells[3].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 2].Err95 > 5)
                table.Table.Rows[row].Cells[4].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
        }
        private void SetRow100U(PrumerneHodnoty MP, Report_UT table, int row, string fCel, string sCel, PrumerneHodnoty.EPQValues val, string valF)
        {
            // The third PercSet configures the 100 rows. These cells turn red on any nonzero
            // Err100, a stricter test than the 95 rows use.
            PercSet p = MP.Percentile == null || MP.Percentile.Length < 3 ? null : MP.Percentile[2];
            table.SetText(row,
                new string[] { 
                    fCel,
                    sCel,
                    Perc100ToStrMinVU(MP.PQ[(int)val], valF, p),
                    Perc100ToStrMinVU(MP.PQ[(int)val + 1], valF, p),
                    Perc100ToStrMinVU(MP.PQ[(int)val + 2], valF, p)
                });
            if (MP.PQ[(int)val].Err100 > 0)
                table.Table.Rows[row].Cells[2].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 1].Err100 > 0)
                table.Table.Rows[row].Cells[3].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
            if (MP.PQ[(int)val + 2].Err100 > 0)
                table.Table.Rows[row].Cells[4].BackColor = System.Drawing.Color.FromArgb(255, 30, 30);
        }

        /// <summary>
        /// Releases the settings form, master report, the pr object and the preview control,
        /// skipping any that are null.
        /// </summary>
        public void Dispose()
        {
            if (SettingForm != null)
                SettingForm.Dispose();
            if (MasterReport != null)
                MasterReport.Dispose();
            if (pr != null)
                pr.Dispose();
            if (printControl != null)
                printControl.Dispose();
        }
                    
        delegate void SimpleDelegate();

        /// <summary>
        /// Groups per-record data for one point in time; a list of these can be ordered with
        /// CompareByTime.
        /// </summary>
        private class IntervalData
        {
            public DateTime time;
            public List<RecData> data;

            public IntervalData(DateTime time)
            {
                this.time = time;
                this.data = new List<RecData>();
            }
                                    
            /// <summary>
            /// Adds a new record entry with its two event lists and returns that entry's zeroed
            /// 9×10 counter table, so the caller can fill it directly.
            /// </summary>
            public uint[,] Add(SmpMeasNameDB rec, SortedList<EventRow> lstOver, SortedList<EventRow> lstUnder)
            {
                RecData r = new RecData(rec);
                r.lstOver = lstOver;
                r.lstUnder = lstUnder;                
                data.Add(r);
                return r.table;
            }

            /// <summary>
            /// Sets PQWeek on the entry for the same record object, found by reference, or appends
            /// a new entry with no counter table.
            /// </summary>
            public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                foreach (RecData r in data)
                    if (r.rec == rec)
                    {
                        r.PQWeek = PQWeek;
                        return;
                    }
                data.Add(new RecData(rec, PQWeek));
            }

            public static int CompareByTime(IntervalData a, IntervalData b)
            {
                return a.time.CompareTo(b.time);
            }
        }
        /// <summary>
        /// Per-record results: the weekly status, a 9×10 counter table and the lists of events over
        /// and under limit.
        /// </summary>
        private class RecData
        {
            public SmpMeasNameDB rec;
            public TWeekStatus PQWeek;            
            
            public uint[,] table;
            public SortedList<EventRow> lstOver;            
            public SortedList<EventRow> lstUnder;

            /// <summary>
            /// The explicit zero loop repeats what array creation already does.
            /// </summary>
            public RecData(SmpMeasNameDB rec) 
            { 
                this.rec = rec;
                this.table = new uint[9, 10];
                for (int i = 0; i < 9; i++)
                    for (int j = 0; j < 10; j++)
                        this.table[i, j] = 0;
            }

            /// <summary>
            /// This constructor leaves table null, which isZeroDISDIP treats as all zero.
            /// </summary>
            public RecData(SmpMeasNameDB rec, TWeekStatus PQWeek)
            {
                this.rec = rec;                
                this.PQWeek = PQWeek;
            }
            /// <summary>
            /// Returns true when the table is missing or every counter is zero, and false at the
            /// first nonzero cell.
            /// </summary>
            public bool isZeroDISDIP()
            {
                if (table == null)
                    return true;
                uint[,] a = table;
                int UBout_0 = a.GetUpperBound(0);
                int UBout_1 = a.GetUpperBound(1);
                for (int LBout_0 = a.GetLowerBound(0); LBout_0 <= UBout_0; LBout_0++)
                    for (int LBout_1 = a.GetLowerBound(1); LBout_1 <= UBout_1; LBout_1++)
                        if (a[LBout_0, LBout_1] > 0)
                            return false;
                return true;
            }

            /// <summary>
            /// Drops null slots, such as the unfilled ones a CyclicList holds, then orders each
            /// list. Sort == 1 orders both lists by start time. Otherwise Selection == 1 orders
            /// over-limit events by largest Max first and under-limit events by smallest Max first.
            /// </summary>
            public void SortEvents(byte Sort, byte Selection)
            {
                if (lstOver != null)
                {
                    lstOver.RemoveAll(ISNULL);
                    if (Sort == 1)//podle casu od nejstarsi
                        lstOver.Sort(new EventRow.CompByStart());
                    else if (Selection == 1)//nejvetsi udalosti vyberu
                        lstOver.Sort(new EventRow.CompByMaxDesc());
                }
                if (lstUnder != null)
                {
                    lstUnder.RemoveAll(ISNULL);
                    if (Sort == 1)//podle casu od nejstarsi
                        lstUnder.Sort(new EventRow.CompByStart());
                    else if (Selection == 1)
                        lstUnder.Sort(new EventRow.CompByMax());
                }
            }            
            private bool ISNULL(EventRow a) { return a == null; }
        }
        private class EventRow
        {
            public DateTime Start;
            public long Duration;
            public float Max;
            public string Phase;
            public string Typ;

            public override string ToString()
            {
                return Start.ToString("F") + " " +
                    QUADETOR.Structures.ReportInterval.GetInflectedStringShort(Duration / 10000L) + " " + Phase + " " + Typ + " " + Max.ToString();
            }

            /// <summary>
            /// Fills the first five cells: start, duration, phase, type and Max. Max is rescaled by
            /// the multiplier that GetPrefixUnit returns for a volt unit and gets the matching
            /// prefixed unit.
            /// </summary>
            public void WriteToXR(XRTableRow r)
            {
                r.Cells[0].Text = Start.ToString("F");
                r.Cells[1].Text = QUADETOR.Structures.ReportInterval.GetInflectedStringShort(Duration / 10000L);
                r.Cells[2].Text = Phase;
                r.Cells[3].Text = Typ;
                double m = 1;
                string u = QUADETORConvert.GetPrefixUnit("V", Max, ref m);
                r.Cells[4].Text = QUADETORConvert.DoubleToString2(Max * m, GridFunctions.Digits) + u;
            }

            public class CompByMax : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {
                    return x.Max.CompareTo(y.Max);
                }
            }
            public class CompByMaxDesc : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {
                    return y.Max.CompareTo(x.Max);
                }
            }
            public class CompByStart : IComparer<EventRow>
            {
                public int Compare(EventRow x, EventRow y)
                {
                    return x.Start.CompareTo(y.Start);
                }
            }
        }
        /// <summary>
        /// A list capped at max items that keeps its order by comparer. Total counts every offered
        /// item, including those dropped.
        /// </summary>
        private class SortedList<T> : List<T> 
        {
            public int Total;
            internal int max;
            private int max1;
            private IComparer<T> comparer;
            public SortedList(IComparer<T> comparer, int maxCapacity)
            {
                this.comparer = comparer;
                this.max = maxCapacity;                
                this.max1 = max - 1;
            }

            /// <summary>
            /// Inserts at the binary-search position and drops the last item when full. For
            /// example, with max 3 and [1,3,5], adding 2 gives [1,2,3]. Adding 7 lands at index 3,
            /// which is not below max, so it is discarded and only Total grows.
            /// </summary>
            public virtual void AddSort(T val)
            {
                Total++;

                int ind = this.BinarySearch(val, comparer);
                if (ind < 0)
                    ind = ~ind;
                if (ind < max)
                {
                    if (Count == max)
                        RemoveAt(max1);
                    this.Insert(ind, val);
                }
            }
        }
        /// <summary>
        /// A fixed ring of max slots, filled with default values up front so the indexer can write
        /// any slot. The comparer argument is not used.
        /// </summary>
        private class CyclicList<T> : SortedList<T> 
        {
            public CyclicList(IComparer<T> comparer, int maxCapacity)
                : base(null, maxCapacity)
            {
                AddRange(new T[maxCapacity]);                
            }

            public override void AddSort(T val)
            {                
                // Overwrites slots in turn, keeping only the latest max items. For example, with
                // max 3, the fourth item replaces slot 0.
                this[Total++ % max] = val;
            }
        }
    }    
}
