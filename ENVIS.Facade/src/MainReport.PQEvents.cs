/*
 * Builds pieces of a power-quality report. It turns archived JALTARO counter readings into
 * per-interval consumption points for a ZedGraph chart, counts voltage events into a
 * duration-by-magnitude matrix for each report interval, and renders such a matrix as a table in a
 * DevExpress report panel. CalculatePQEvents adds counts to the uint[,] that IntervalData.Add
 * returns, indexed as [duration class 0–8, magnitude class 0–9]. AddDISDIPTable reads a matrix
 * with that same layout, with magnitude columns 0–4 as overvoltage and 5–9 as undervoltage.
 * AddPanel supplies a fresh panel and resets the caller's in-panel offset.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Net.Mail;

using QUADETOR.Types;
using QUADETOR.Structures;

using ENVIS.Model;
using ENVIS.DAL;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraCharts.Localization;
using ZedGraph;
using System.Xml.Serialization;
using DevExpress.XtraReports.Parameters;
using System.Diagnostics.CodeAnalysis;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.GUILib;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        /// <summary>
        /// Each point's Y is the counter difference across one bucket of JALTAROInterval × 15
        /// minutes, and its X is the midpoint of the bucket's first and last reading. The point's
        /// label gives the value in Wh and the time span. Every collection item is cast to
        /// SmpArchiveJaltaroDB, and the value is read by reflection from the member named in
        /// Data.velicina.
        /// </summary>
        PointPairList NactiBodyJALTARO(ref DevExpress.Xpo.XPBaseCollection xPcol, CurveData Data,  int JALTAROInterval)
        {
            PointPairList retval = new PointPairList();

            DateTime t = DateTime.Now;

            // The first pass looks for the recording period: the largest gap between consecutive
            // readings whose gap differs from the previous gap by less than 4 minutes. Gaps of 15,
            // 15, 30 give 15, because 30 differs from 15 by more than 4.
            DateTime tt = default(DateTime), t0 = default(DateTime);
            int interval = 0;
            int maxInterval = 0, actualInterval = 0;
            if (xPcol.Count > 1)
            {
                t0 = (xPcol.BaseIndexer(0) as SmpArchiveJaltaroDB).key.Time;
                maxInterval = actualInterval = 0;
                for (int i = 1; i < xPcol.Count; i++)
                {
                    tt = (xPcol.BaseIndexer(i) as SmpArchiveJaltaroDB).key.Time;
                    interval = (int)(tt - t0).TotalMinutes;
                    // porovnáme se vzdálenosti (obrácenost pro interval 4)
                    if (((actualInterval - 4) < interval) && ((interval - 4) < actualInterval) && (maxInterval < interval))
                    {
                        maxInterval = Math.Max(interval, actualInterval);
                    }
                    actualInterval = interval;
                    t0 = tt;
                }
            }
            // Whatever the detected period, the bucket is never shorter than one 15-minute record.
            if (maxInterval < 15) maxInterval = 15; // min velikost JALTARO záznamu
            // The bucket size is raised to fit at least one recording period, using integer
            // division. For example, maxInterval 44 gives 44 / 15 = 2, so JALTAROInterval becomes at
            // least 2 (30 minutes).
            if (maxInterval / 15 > JALTAROInterval) JALTAROInterval = maxInterval / 15; // znovu spočteme v násobcích

            double e;
            double hodnota = 0;
            double hodnota0 = 0;
            object oHodnota;

            int lastJALTAROIndex;
            // mpm is the bucket length in minutes; a caller passing 0 or a negative value still
            // gets 15.
            int mpm = JALTAROInterval * 15;// interval v minutách - min 15 minut !!!
            if (mpm < 15) mpm = 15;
            t0 = default(DateTime);
            DateTime lastT = default(DateTime);// čas předchozího záznamu

            // Buckets are numbered as whole minutes since 1 Jan 2001 divided by mpm. Buckets
            // longer than an hour count from local time, so they line up with local clock hours
            // and days. Shorter ones count from the raw stored time against the same date taken as
            // local and converted to UTC.
            DateTime jTed = new DateTime(2001, 1, 1);
            DateTime jntTed=jTed.ToUniversalTime();

            // The collection must hold at least one SmpArchiveJaltaroDB item, because item 0 is read
            // without a check. With a single item the loop below never runs and the list comes
            // back empty.
            SmpArchiveJaltaroDB itemFirst = xPcol.BaseIndexer(0) as SmpArchiveJaltaroDB;
            t0 = itemFirst.key.Time;

            if (mpm > 60)
                lastJALTAROIndex = (int)(t0.ToLocalTime() - jTed).TotalMinutes / mpm;
            else
                lastJALTAROIndex = (int)(t0 - jntTed).TotalMinutes / mpm;

            // A null member value leaves the previous value in place, here 0 for the first
            // reading.
            oHodnota = PropertyFunctions.GetMemberValue(itemFirst, Data.velicina);
            if (oHodnota != null)
                hodnota0 = Convert.ToSingle(oHodnota);


            int JALTAROIndex;
            double lastHodnota=hodnota0;
            // t0 and hodnota0 hold the time and counter value where the current bucket started.
            // lastT and lastHodnota hold the reading just before the current one.
            for (int i = 1; i < xPcol.Count; i++)
            {
                SmpArchiveJaltaroDB items = xPcol.BaseIndexer(i) as SmpArchiveJaltaroDB;
                tt = items.key.Time;

                oHodnota = PropertyFunctions.GetMemberValue(items, Data.velicina);
                if (oHodnota != null)
                    hodnota = Convert.ToSingle(oHodnota);

                // This must stay equal to the test used for lastJALTAROIndex above, or the two
                // indexes would be counted from different references.
                bool newLogic = mpm > 60;

                if (newLogic)
                    JALTAROIndex = (int)(tt.ToLocalTime() - jTed).TotalMinutes / mpm;
                else
                    JALTAROIndex = (int)(tt - jntTed).TotalMinutes / mpm;

                    // Closing happens on the first reading of a new bucket, and also on the final
                    // reading so a partial last bucket is still emitted.
                    if (JALTAROIndex > lastJALTAROIndex || i == xPcol.Count - 1)// další interval
                    {
                        lastJALTAROIndex = JALTAROIndex;
                      
                        interval = GetInterval(tt, t0, newLogic);

                        // A span longer than mpm + 5 minutes means readings are missing. The
                        // bucket is then closed at the previous reading if that part fits. With
                        // mpm 60, t0 11:00, lastT 11:30 and tt 13:00, a point for 11:00–11:30 is
                        // emitted. The 11:30–13:00 span is still too long, so it is dropped.
                        if (interval > mpm + 5) // čas poslední záznam a datum, určit začátek intervalu - 5 minut je z interval 4
                        {
                            interval = GetInterval(lastT, t0, newLogic);
                            if (interval < mpm + 5)
                            {
                                if (interval > 0)
                                {
                                    e = lastHodnota - hodnota0;
                                    // A negative difference means the counter went backwards, and
                                    // the later reading itself is used as the consumption.
                                    if (e<0)
                                        e=lastHodnota;

                                    // XDate converts both times to double day numbers, so the
                                    // point sits halfway between the bucket's start and end.
                                    double d=((((double)new XDate(lastT)) + ((double)new XDate(t0))) / 2.0);
                                    retval.Add(d,e,e.ToString()+"Wh\n"+t0.ToLocalTime().ToString(F)+" - "+
                                        lastT.ToLocalTime().ToString(F));
                                }
                                hodnota0 = lastHodnota;
                                t0 = lastT;
                                interval = GetInterval(tt, t0, newLogic);
                            }
                        }
                        // Spans of zero or more than mpm + 5 minutes give no point, but the bucket
                        // still restarts at tt below.
                        if (interval <= mpm + 5 && interval > 0)
                        {
                            e = hodnota - hodnota0;
                            if (e < 0)
                                e = hodnota;

                            double d = ((((double)new XDate(tt)) + ((double)new XDate(t0))) / 2.0);
                            retval.Add(d, e, e.ToString() + "Wh\n"+t0.ToLocalTime().ToString(F)+" - "+tt.ToLocalTime().ToString(F));
                        }
                        // The current reading becomes the start of the next bucket, so consecutive
                        // points share their boundary reading.
                        hodnota0 = hodnota;
                        t0 = tt;
                    
                }
                lastT = tt;
                lastHodnota = hodnota;
            }


            return retval;
        }

        /// <summary>
        /// Gives whole minutes from t2 to t1, truncated toward zero. With Local set, both times are
        /// converted to local time first, so a span crossing a daylight-saving change is measured
        /// in local clock minutes.
        /// </summary>
        private int GetInterval(DateTime t1, DateTime t2, bool Local)
        {
            if(Local)
                return (int)((t1.ToLocalTime() - t2.ToLocalTime()).TotalMinutes);
            return (int)((t1 - t2).TotalMinutes);

        }
 
        /// <summary>
        /// Writes a centered heading and a 13-row table into the panel at y, then moves y below the
        /// table plus 5 units. Row 0 holds the nine duration classes as column headers. Row 1
        /// carries the overvoltage title, rows 2–6 take magnitude columns 0–4, row 7 carries the
        /// undervoltage title, and rows 8–12 take columns 5–9.
        /// </summary>
        private void AddDISDIPTable(uint[,] data, XRPanel panel, ref float y)
        {
            panel.Controls.Add(Report_UT.CreateLabel(global::Resources.GlobalTR.VoltageEventsInDISDIPTable, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y));

            Report_UT tb = new Report_UT(13, 10, 1.19f);
            tb.Table.LocationF=new DevExpress.Utils.PointFloat(0,y);
            for(int i=0;i<13;i++)
                tb.Table.Rows[i].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            tb.SetText(0, null,
                    "10ms≤t <100ms", "100ms≤t <200ms", "200ms≤t <500ms", "500ms≤t <1s",
                       "1s≤t<3s", "3s≤t<20s", "20s≤t <1min", "1min≤t <3min", "t≥3min");
            tb.Table.Rows[0].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            tb.Table.Rows[0].Cells[0].BorderWidth = 1;
            tb.Table.Rows[0].Cells[0].BackColor = Color.Transparent;
            // The title rows are merged across the data columns, so the title spans the table
            // width.
            tb.MergeCells(1, 0, 9);
            tb.SetText(1, global::Resources.GlobalTR.Overvoltage);
            tb.Table.Rows[1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // These labels follow the magnitude classes of CalculatePQEvents: index 0 is above 200
            // %, and index 4 is above 110 % up to 120 %.
            SetTable(tb, data, 2, 0, "U>200", "160<U≤200", "140<U≤160", "120<U≤140", "110<U≤120");
            tb.MergeCells(7, 0, 9);
            tb.SetText(7, global::Resources.GlobalTR.Undervoltage);
            tb.Table.Rows[7].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // startData 5 starts the undervoltage rows at magnitude column 5, so "85≤U<90" matches
            // index 5 and "U<5" matches index 9.
            SetTable(tb, data, 8, 5, "85≤U<90", "70≤U<85", "40≤U<70", "5≤U<40", "U<5");
            // y is passed by reference, so the caller's next element is placed after this table.
            y += tb.Table.SizeF.Height + 5;
            panel.Controls.Add(tb.Table);
        }

        /// <summary>
        /// Fills one table row per label, from startRow on. Row i shows magnitude column i +
        /// startData of data, and cell j + 1 shows duration class j, so the table needs
        /// data.GetLength(0) + 1 cells per row. The number of labels must not take startData past
        /// data's second dimension.
        /// </summary>
        private void SetTable(Report_UT table, uint[,] data, int startRow, int startData, params string[] str)
        {
            int cols = str.Length;
            int rows = data.GetLength(0);
            for (int i = 0; i < cols; i++)
            {
                int row = i + startRow;
                table.Table.Rows[row].Cells[0].Text = str[i];

                for (int j = 0; j < rows; j++)
                {
                    uint val = data[j, i + startData];
                    var c = table.Table.Rows[row].Cells[j + 1];
                    c.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

                    // Zero counts show PQZeroValue in green, and non-zero counts show the number
                    // in red with the report font, so occupied classes stand out.
                    if (val == 0)
                    {
                        c.Text = this.PQZeroValue;
                        c.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        c.Text = val.ToString();
                        c.ForeColor = System.Drawing.Color.Red;
                        c.Font = Report_UT.font;
                    }
                }
            }
        }


        /// <summary>
        /// Reads archive 5 of rec for range and adds each qualifying event to the matrix of the
        /// report interval it falls in. IntervalData entries are looked up in Data by end time or
        /// appended to it. Two archive layouts are handled: UniArchiveBase rows with an absolute
        /// maximum and a duration in seconds, and SmpArchivePQEventDB rows with a percentage and a
        /// TimeSpan. mUnder and mOver set how many under- and overvoltage events are kept per
        /// interval, and cyc picks a cyclic list instead of a sorted one.
        /// </summary>
        private void CalculatePQEvents(SmpMeasNameDB rec, List<IntervalData> Data,
           DateTime sTL, DateTime eTL, DateRange range,
            ReportInterval interval, IDataSource ds,
            IDisposable session, IList<UniConfig> confsUNI, int mUnder, int mOver, bool cyc)
        {
            uint[,] ret = null;
            int ind1, ind2;
            float Size, Max;
            long T;
            DateTime stime = sTL, ctime = eTL, t;
            int idx = 0;
            float U = 230;
            Type type = null;
            PropertyDescEx pMax = null;
            PropertyDescEx pTime = null;
            PropertyDescEx pPhase = null;
            QUADETOR.Types.FieldAcces.FieldGetDelegate<byte> fTypeGet = null;
            bool notTypes = true;

            IntervalData idata = null;
            DateTime time = DateTime.MinValue;
            byte evType;

            // In the continuous modes a row moves the interval forward by at most one step, even
            // when it lies further ahead.
            bool eaa = interval.Value == ReportIntervalEnum.ContTab || interval.Value == ReportIntervalEnum.ContGraf;

            // A non-positive limit turns off collecting that event list; its list then stays null
            // and is never added to.
            bool exUnder = mUnder > 0;
            bool exOver = mOver > 0;
            SortedList<EventRow> under = null;
            SortedList<EventRow> over = null;
            EventRow er;
            // If the description cannot be created, the method returns without touching Data.
            var desc = ArchDescriptionDB.CreateArchiveDescription(5, rec.identifyDB);
            if (desc == null) return;
            RowCollection rows = ds.GetRows(rec, desc, range, session, 0, false);
            // The first interval is taken before the rows, so a row at the range's very start
            // joins it (and, over all data, the rows after it the same interval entry).
            interval.AddInterval(stime, ref ctime);
            stime = ctime;

            if (desc.archType == typeof(UniArchiveBase))
            {
                foreach (UniArchiveBase row in rows)
                {
                    t = row.TimeLocal;
                    // stime holds the end of the current interval. Each step asks interval for the
                    // next end in ctime and clears idata, so the matching IntervalData is looked
                    // up again.
                    while (t > stime)
                    {
                        interval.AddInterval(stime, ref ctime);
                        stime = ctime;
                        idata = null;
                        if (eaa)
                            break;
                    }
                    // An entry already in Data for this interval end is reused, so counts from
                    // several records add into one matrix.
                    if (idata == null)
                    {
                        foreach (var item in Data)
                        {
                            if (item.time == ctime) { idata = item; break; }
                        }
                        if (idata == null)
                        {
                            idata = new IntervalData(ctime);
                            Data.Add(idata);
                        }
                        // Overvoltage events are ordered by descending Max and undervoltage events
                        // by ascending Max, so each sorted list keeps the largest or deepest
                        // events. The lists are rebuilt for every interval.
                        if (cyc)
                        {
                            if (exOver)
                                over = new CyclicList<EventRow>(null, mOver);
                            if (exUnder)
                                under = new CyclicList<EventRow>(null, mUnder);
                        }
                        else
                        {
                            if (exOver)
                                over = new SortedList<EventRow>(new EventRow.CompByMaxDesc(), mOver);
                            if (exUnder)
                                under = new SortedList<EventRow>(new EventRow.CompByMax(), mUnder);
                        }

                        // ret is the matrix that the classification below increments for this
                        // interval.
                        ret = idata.Add(rec, over, under);


                    }
                    // Member accessors are resolved only when the row's runtime type changes. Rows
                    // whose type lacks Max_C, Time_Duration_C or a byte Type field are skipped.
                    Type typeItem = row.GetType();
                    if (typeItem != type)
                    {
                        pMax = PropertyDescEx.GetByName2("Max_C", typeItem);
                        pTime = PropertyDescEx.GetByName2("Time_Duration_C", typeItem);
                        pPhase = PropertyDescEx.GetByName2("Phase_C", typeItem);
                        var fi = typeItem.GetField("Type");
                        fTypeGet = fi == null || fi.FieldType != typeof(byte) ? null : QUADETOR.Types.FieldAcces.GetFieldGetDelegate<byte>(fi);

                        type = typeItem;
                        notTypes = pMax == null || pTime == null || fTypeGet == null;
                    }
                    if (!notTypes)
                    {
                        evType = fTypeGet(row);

                        // Only event types 1 to 3 take part in the lists and the matrix; other
                        // types are skipped.
                        if (evType >= 1 && evType <= 3) // jen U,I
                        {
                            // time is the start of the next configuration, so the nominal voltage
                            // is looked up again only when a row reaches it. It starts at
                            // MinValue, which forces a lookup on the first row.
                            if (t >= time)
                            {
                                if (confsUNI == null || confsUNI.Count == 0)
                                {
                                    U = 230;
                                    time = DateTime.MaxValue;
                                }
                                else
                                {
                                    // idx advances until the next configuration starts after t or
                                    // the list runs out. The configuration at idx − 1 is then the
                                    // one in force, and confsUNI[0] is used for anything before
                                    // confsUNI[1].
                                    do
                                    {
                                        idx++;
                                        if (idx >= confsUNI.Count)
                                        {
                                            time =DateTime.MaxValue;
                                            break;
                                        }
                                        time = confsUNI[idx].key.Time;
                                    }
                                    while (t >= time);
                                    // Unom is read from the Install section with 230 as the
                                    // fallback. For cType 3 or 4 it is scaled by √3, so 230
                                    // becomes about 398.4.
                                    var cfgs = confsUNI[idx - 1].ToUniversalConfigs();
                                    int iInstall = cfgs.GetConfIC("Install");
                                    U = cfgs.GetValue<float>(iInstall, "Unom", 230);
                                    byte cT = cfgs.GetValue<byte>(iInstall, "cType", 0);
                                    if (cT == 3 || cT == 4)
                                        U *= (float)Math.Sqrt(3);
                                }
                            }
                            // T is the duration in 100 ns ticks: 0.25 s gives 2 500 000 ticks.
                            T = TimeSpan.FromSeconds(Convert.ToDouble(pTime.GetValue(row))).Ticks;
                            Max = (float)pMax.GetValue(row);
                            // Size is the event maximum as a fraction of the nominal voltage.
                            // Below 1 the event goes to the undervoltage list, otherwise to the
                            // overvoltage list.
                            Size = Max / U;
                            if (Size < 1)
                            {
                                if (exUnder)
                                {
                                    er = new EventRow()
                                    {
                                        Duration = T,
                                        Max = Max,
                                        Start = t,
                                        Phase = pPhase.GetValue(row) as string,
                                        Typ = UniArchiveBase.GetVEType(evType)
                                    };
                                    under.AddSort(er);
                                }
                            }
                            else if (exOver)
                            {
                                er = new EventRow()
                                {
                                    Duration = T,
                                    Max = Max,
                                    Start = t,
                                    Phase = pPhase.GetValue(row) as string,
                                    Typ = UniArchiveBase.GetVEType(evType)
                                };
                                over.AddSort(er);
                            }
                            // 100 000 ticks is 10 ms. Shorter events, and events within 90–110 %
                            // of nominal, still enter the lists above but are not counted in the
                            // matrix.
                            if (T >= 100000) // Události delší než 10ms
                            {
                                if (Size > 1.1 || Size < .9)
                                {
                                    // Duration class bounds are 100 ms, 200 ms, 500 ms, 1 s, 3 s,
                                    // 20 s, 1 min and 3 min, matching the table's column headers.
                                    if (T < 1000000)
                                        ind2 = 0;
                                    else if (T < 2000000)
                                        ind2 = 1;
                                    else if (T < 5000000)
                                        ind2 = 2;
                                    else if (T < 10000000)
                                        ind2 = 3;
                                    else if (T < 30000000)
                                        ind2 = 4;
                                    else if (T < 200000000)
                                        ind2 = 5;
                                    else if (T < 600000000)
                                        ind2 = 6;
                                    else if (T < 1800000000)
                                        ind2 = 7;
                                    else ind2 = 8;
                                    // Magnitude classes run from 0 (above 200 %) to 9 (below 5 %).
                                    // Max 180 V on 230 V gives Size 0.78, so ind1 is 6. Max 300 V
                                    // gives 1.30, so ind1 is 3. With 0.25 s duration the first
                                    // event increments ret[2, 6].
                                    if (Size < 0.05f)
                                        ind1 = 9;
                                    else if (Size < 0.4f)
                                        ind1 = 8;
                                    else if (Size < 0.7f)
                                        ind1 = 7;
                                    else if (Size < 0.85f)
                                        ind1 = 6;
                                    else if (Size < 0.9f)
                                        ind1 = 5;
                                    else if (Size <= 1.2f)
                                        ind1 = 4;
                                    else if (Size <= 1.4f)
                                        ind1 = 3;
                                    else if (Size <= 1.6f)
                                        ind1 = 2;
                                    else if (Size <= 2)
                                        ind1 = 1;
                                    else
                                        ind1 = 0;
                                    ret[ind2, ind1]++;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Here each row is assigned to an interval by its stop time, and no event lists
                // are kept.
                foreach (QuadetorStructure item in rows)
                {
                    SmpArchivePQEventDB row = (SmpArchivePQEventDB)item;
                    t = row.key.stopTimeLocal;
                    while (t > stime)
                    {
                        interval.AddInterval(stime, ref ctime);
                        stime = ctime;
                        idata = null;
                        if (eaa)
                            break;
                    }
                    if (idata == null)
                    {
                        foreach (var dataItem in Data)
                        {
                            if (dataItem.time == ctime) { idata = dataItem; break; }
                        }
                        if (idata == null)
                        {
                            idata = new IntervalData(ctime);
                            Data.Add(idata);
                        }
                        ret = idata.Add(rec, null, null);
                    }
                    if (row.Trvani.Ticks >= 100000) // Události delší než 10ms
                    {

                        // MinMaxProc is already a percentage, so the thresholds and classes are
                        // the same as above scaled by 100.
                        if (row.MinMaxProc > 110 || row.MinMaxProc < 90)
                        {
                            T = row.Trvani.Ticks;
                            if (T < 1000000)
                                ind2 = 0;
                            else if (T < 2000000)
                                ind2 = 1;
                            else if (T < 5000000)
                                ind2 = 2;
                            else if (T < 10000000)
                                ind2 = 3;
                            else if (T < 30000000)
                                ind2 = 4;
                            else if (T < 200000000)
                                ind2 = 5;
                            else if (T < 600000000)
                                ind2 = 6;
                            else if (T < 1800000000)
                                ind2 = 7;
                            else ind2 = 8;
                            Size = row.MinMaxProc;
                            if (Size < 5)
                                ind1 = 9;
                            else if (Size < 40)
                                ind1 = 8;
                            else if (Size < 70)
                                ind1 = 7;
                            else if (Size < 85)
                                ind1 = 6;
                            else if (Size < 90)
                                ind1 = 5;
                            else if (Size <= 120)
                                ind1 = 4;
                            else if (Size <= 140)
                                ind1 = 3;
                            else if (Size <= 160)
                                ind1 = 2;
                            else if (Size <= 200)
                                ind1 = 1;
                            else
                                ind1 = 0;
                            ret[ind2, ind1]++;
                        }
                    }
                }
            }
            // The row collection is released only when the loops finish without throwing.
            rows.Dispose();
        }


        /// <summary>
        /// The new panel is placed 10 units below y, and y itself is advanced by those 10 units. yy
        /// is reset to 0 as the caller's running offset inside the new panel.
        /// </summary>
        private XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            XRPanel panel = new XRPanel()
            {
                WidthF = 650,
                HeightF = 5,
                LocationF = new DevExpress.Utils.PointFloat(0, y += 10)
            };
            report.Detail.Controls.Add(panel);
            yy = 0;
            return panel;
        }

    }
}
