/*
 * Builds the opening part of a report into MasterReport: an optional title page, an optional
 * introduction page and abbreviations, then archive sections for every measurement record in list.
 * For each record it finds which archives hold data in the chosen time range and builds a
 * per-device table and graph. Later blocks turn those results into summary tables and graphs,
 * per-device details, record tables with graphs cut into time slices, and decoded configuration
 * tables. Most sections gather controls in one ReportBlok and flush it into the current sub-report
 * with AddToReport. The vertical cursor showY carries layout from step to step, and the page break
 * at the end decides whether later content starts on a new page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using QUADETOR;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib.TT.Reports;
using Resources;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Data;
using ZedGraph;
using ENVIS.Model;
using log4net;
using System.ComponentModel;
using QUADETOR.Types;
using QUADETOR.GUILib;
using DevExpress.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        /// <summary>
        /// Uses the header flags and texts, the archive options, list, selArchives, Interval, DS
        /// and session. It fills listD with one DeviceReport per record, and leaves y, Ry and
        /// possibly CancelWork updated for whatever is appended next.
        /// </summary>
        public void AddHeader()
        {
            // The whole timeStart to timeEnd span as one range, used for summary graph scales,
            // per-record graphs, configuration lookups and as the start point of interval slicing.
            DateRange range = new DateRange(timeStart, timeEnd, true);

            XRLabel label;
            XRLabel abtBM = null;
            XtraReport_TT report = null;
            // The title block starts 200 units down the panel. showY is then moved by fixed steps,
            // while plusY only receives the ref output of calls whose own height must not change
            // that layout.
            float showY = 200;
            float plusY = 0;

            // A title page is built only when HeaderCreate is set and at least one description
            // flag or non-empty header text exists, so with all texts empty and all three flags
            // off nothing is added here.
            Boolean CreateDescription = HeaderCreationTime || HeaderDataSource || HeaderTimeInterval;
            Boolean HasHeaderText = !isStringEmpty(HeaderText);
            Boolean HasHeaderSubtitle = !isStringEmpty(HeaderSubtitle);
            Boolean HasHeaderReporter = !isStringEmpty(HeaderReporter);
            Boolean HasHeaderDesctiption = !isStringEmpty(HeaderDescription);
            Boolean CreatePage = HasHeaderText || HasHeaderReporter || HasHeaderDesctiption || HasHeaderSubtitle;
            if (HeaderCreate && (CreateDescription || CreatePage))
            {
                string DBName = null;
                // Turns the data source into one display name. For a database source, the
                // connection string's first two parts are reduced, so "Data Source=srv;Initial
                // Catalog=db;..." gives "srv\db". This relies on those two keys coming first in
                // that order. For a file source only the file name is kept. Any exception here is
                // caught and ignored, and the title page is still built.
                if (HeaderDataSource)
                {
                    try
                    {
                        if (DS is DBDataSource)
                        {
                            DBName = (session as Session).ConnectionString;
                            string[] sp = DBName.Split(';');
                            DBName = sp[0].Replace("Data Source=", "") + "\\" + sp[1].Replace("Initial Catalog=", "");
                        }
                        else
                        {
                            DBName = Path.GetFileName((DS as FileDataSource).FileName);
                        }
                    }
                    catch
                    { }
                }
                // Adds a new sub-report for the title page and moves the shared y cursor by
                // reference, and a fixed, non-growing 650-wide panel holds the title block.
                report = Report_UT.AddReport(MasterReport, false, false, ref y);
                XRPanel panel = new XRPanel() { CanGrow = false, TopF = 0, WidthF = 650, HeightF = 200 };
                report.Detail.Controls.Add(panel);

                #region Page header

                if (HasHeaderText)
                {
                    // The main title takes the panel's width in a large bold font. This overload
                    // gets showY by reference, so the following rows are placed relative to where
                    // the title call leaves it.
                    label = Report_UT.CreateLabel(HeaderText, TextAlignment.MiddleCenter, ref showY);
                    label.Font = new DevExpress.Drawing.DXFont("Times New Roman", 33, DXFontStyle.Bold);
                    panel.Controls.Add(label);
                }
                showY += 0;
                if (HasHeaderSubtitle)
                {
                    panel.Controls.Add(Report_UT.CreateLabel(HeaderSubtitle, 0, showY, 650, TextAlignment.MiddleCenter, ref plusY));
                }
                showY += 30;
                if (HasHeaderReporter)
                {
                    // Author rows are split at 290: the caption is right-aligned in the left
                    // column and the multiline reporter text starts 3 units to the right, filling
                    // the rest of the 647 width.
                    float leftSideWidth = 290;
                    label = Report_UT.CreateLabel(GlobalTR.Author, 0, showY, leftSideWidth, TextAlignment.TopRight, ref plusY);
                    panel.Controls.Add(label);

                    label = Report_UT.CreateLabel(HeaderReporter, leftSideWidth + 3, showY, 647 - leftSideWidth, TextAlignment.TopLeft, ref plusY);
                    label.Multiline = true;
                    panel.Controls.Add(label);
                }
                showY += 23;
                if (HeaderCreationTime)
                {
                    float leftSideWidth = 290;

                    label = Report_UT.CreateLabel(GlobalTR.ReportedOn + ": ", 0, showY, leftSideWidth, TextAlignment.MiddleRight, ref plusY);
                    panel.Controls.Add(label);

                    // Uses the "F" full date/time pattern of the current culture for the moment
                    // the report is generated.
                    label = Report_UT.CreateLabel((DateTime.Now).ToString("F"), leftSideWidth + 3, showY, 647 - leftSideWidth, TextAlignment.MiddleLeft, ref plusY);
                    panel.Controls.Add(label);
                }
                // Reserves a fixed 330 below the last header row and sizes the panel to that, so
                // the title block has the same height whatever rows were present.
                showY += 330;
                panel.HeightF = showY;
                showY += 20;

                #endregion

                #region Content header

                // The content header sits below the panel. Time interval and data source labels
                // are positioned from showY, but their own height does not advance it.
                showY += 130;
                if (HeaderTimeInterval)
                {
                    report.Detail.Controls.Add(Report_UT.CreateLabel(GlobalTR.TimeInterval + timeStart.ToLocalTime().ToString(F) + " - " + timeEnd.ToLocalTime().ToString(F), 50, showY, 650 - 100, TextAlignment.TopLeft, ref plusY));
                }
                // The data source label appears only when a name was found, with the caption and
                // the name stacked 20 apart and the name label fixed at height 20.
                if (!isStringEmpty(DBName))
                {
                    showY += 33;
                    report.Detail.Controls.Add(Report_UT.CreateLabel(GlobalTR.DataSource, 50, showY, 250, TextAlignment.TopLeft, ref plusY));
                    showY += 20;
                    label = Report_UT.CreateLabel(DBName, 50, showY, 370, TextAlignment.TopLeft, ref plusY);
                    label.HeightF = 20;
                    report.Detail.Controls.Add(label);
                }
                #endregion

                // Sets the master report's SupressfirstPage flag once the title page exists, then
                // breaks the page so the next content starts afresh.
                MasterReport.SupressfirstPage = true;
                MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                // The introduction gets its own sub-report and page. Because showY is reset to 0
                // it is positioned from the top of that sub-report, and the description label is
                // fixed at height 130 before the next page break.
                if (HasHeaderDesctiption)
                {
                    report = Report_UT.AddReport(MasterReport, false, false, ref y);

                    showY = 0;
                    report.Detail.Controls.Add(Report_UT.CreateLabel(GlobalTR.Introduction, 0, showY, 650, TextAlignment.TopCenter, ref showY));
                    showY += 20;
                    label = Report_UT.CreateLabel(HeaderDescription, 50, showY, 550, TextAlignment.TopJustify, Report_UT.fontN, ref showY);
                    label.Multiline = true;
                    label.HeightF = 130;
                    report.Detail.Controls.Add(label);
                    MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                }
            }
            if (HeaderCreate)
            {
                // Abbreviations follow whenever HeaderCreate is set, even if no title page was
                // built because every header text and flag was empty.
                AddAbbreviations();
            }

            // The archive overview is needed when archives are shown and either summary or details
            // will produce a graph or table, or interval sections or configs are requested.
            bool CreateArchives = ShowArchives && (((ArchivesSummary || ArchivesDetails) && (ArchivesGraph || ArchivesTable)) || ArchivesDetailInterval || ArchivesSummaryInterval || Configs);

            // Collects controls for the archive sections. Labels added through AddLabelBM become
            // bookmarks, and abtBM is the parent bookmark for the later section headings. It stays
            // null when CreateArchives is false.
            ReportBlok rb = new ReportBlok(0);
            if (CreateArchives)
            {
                report = Report_UT.AddReport(MasterReport, false, false, ref y);

                showY = 0;
                abtBM = Report_UT.CreateLabel(GlobalTR.ArchivesOverview, TextAlignment.MiddleCenter, ref showY);
                rb.AddLabelBM(abtBM, null);
            }

            if (ShowArchives && Explanatory)
            {
                // The graph explanation is added only when at least one archive graph will
                // actually be drawn.
                if (((ArchivesSummary || ArchivesDetails) && ArchivesGraph) || (ArchivesDetailInterval || ArchivesSummaryInterval))
                {
                    AddArchiveGraphDescription(rb, report, ref showY, abtBM);
                }
            }
            
            int arCount = 0;
            ArchivesContentGraph rGraph = null;
            // One entry per archive type holding the running record count and date range across
            // all devices. The ContainsKey guard skips a repeated numeric value, which
            // Enum.GetValues returns once for each member sharing it.
            Dictionary<SmpArchiveTypes, ArchiveInfo> archDict = new Dictionary<SmpArchiveTypes, ArchiveInfo>();
            foreach (SmpArchiveTypes archType in Enum.GetValues(typeof(SmpArchiveTypes)))
                if (!archDict.ContainsKey(archType))
                    archDict.Add(archType, new ArchiveInfo(0, null, ArchDescriptionDB.GetName((byte)archType)));
            
            // With details on and a single record, the summary is switched off because it would
            // only repeat that record's numbers.
            if (ArchivesSummary && ArchivesDetails && list.Count == 1)
            {
                ArchivesSummary = false;
            }

            SmpMeasNameDB measName;
            Report_UT recordCount;
            for (int j = 0; j < list.Count; j++)
            {
                // A cancel request from the background worker stops the build at the start of the
                // next record and sets CancelWork, leaving the sections built so far in place.
                if (pr != null && pr.bw.CancellationPending)
                {
                    CancelWork = true;
                    return;
                }
                measName = list[j];

                DeviceReport dr = new DeviceReport(this);
                dr.MN = measName;

                arCount = 0;
                // For each archive defined for the record's device, GetTimes fills count and the
                // first and last record times within the range. Archives with no records are
                // dropped from the device report.
                foreach (ArchDescriptionDB ARD in ArchDescriptionDB.GetArchiveList(measName.identifyDB))
                {
                    DeviceArchive DA = new DeviceArchive();
                    DA.ad = ARD;

                    DA.GetTimes(DS, session, measName, timeEnd, timeStart);
                    
                    if (DA.count > 0 && archDict.ContainsKey((SmpArchiveTypes)ARD.ArchNum))
                    {
                        archDict[(SmpArchiveTypes)ARD.ArchNum].RecordCount += DA.count;
                        // Counts and ranges add up across devices, so one archive type's summary
                        // covers all records. An archive is marked shown, and counted in arCount,
                        // only if its number matches one of selArchives.
                        archDict[(SmpArchiveTypes)ARD.ArchNum].DateRange += new DateRange(DA.timeS, DA.timeE);
                        if(selArchives != null)
                            foreach (var selArch in selArchives)
                            {
                                if ((byte)selArch == ARD.ArchNum)
                                {
                                    archDict[selArch].show = true;
                                    DA.Show = true;
                                    arCount++;
                                    break;
                                }
                            }
                        dr.archive.Add(DA);
                    }
                }

                // Rows are header, "All" and one row per shown archive; with two shown archives
                // that is 4 rows. The table narrows to 500 when device images need room beside it.
                recordCount = new Report_UT(2 + arCount, 4, DeviceImages ? 500 : 650, true, 1.3f, Report_UT.HeaderColor);
                recordCount.SetText(0, new string[] { GlobalTR.Archive, GlobalTR.Count, GlobalTR.From, GlobalTR.To });

                // Only the first cell of each row gets text here, and column 1 is narrowed to
                // weight 0.45 on every row.
                recordCount.SetText(1, new string[] { GlobalTR.All });
                int row = 2;
                for (int i = 0; i < dr.archive.Count; i++)
                {
                    if (dr.archive[i].Show)
                    {
                        recordCount.SetText(row++, new string[] { dr.archive[i].ad.Name });
                    }
                }

                for (int i = 0; i < recordCount.Table.Rows.Count; i++)
                {
                    recordCount.Table.Rows[i].Cells[1].Weight = 0.45;
                }
                if (ArchivesGraph && ShowArchives && arCount > 0)
                {
                    // rGraph is passed by reference on every call, so the same object reaches
                    // CreateGraph for each record. The summary section renders it after the loop
                    // if it is not null.
                    dr.graph = ReportDSContent.CreateGraph(measName, range, DS, session, selArchives, Interval, ref rGraph);
                }

                dr.t1 = recordCount;
                listD.Add(dr);
            }

            if (ShowArchives && ArchivesSummary)//*****summary tables and graph***************
            {
                if (ArchivesTable || ArchivesGraph)
                {
                    rb.AddLabelBM(Report_UT.CreateLabel(GlobalTR.Summary, TextAlignment.MiddleLeft, ref showY), abtBM);
                }

                // The first entry is the "All" total, added to by every archive type with records,
                // even types not selected. Only selected types get their own row.
                List<ArchiveInfo> listInfo = new List<ArchiveInfo>();
                if (ArchivesTable)
                {
                    ArchiveInfo AI = new ArchiveInfo(0, null, GlobalTR.All);
                    listInfo.Add(AI);
                    foreach (var archInfo in archDict.Values)
                    {
                        if (archInfo.RecordCount > 0 && archInfo.DateRange != null)
                        {
                            AI.RecordCount += archInfo.RecordCount;
                            AI.DateRange += archInfo.DateRange;
                            if (archInfo.show)
                            {
                                listInfo.Add(archInfo);
                            }
                        }
                    }

                    // More than one entry means at least one selected archive had data. The table
                    // gets a header plus one row per entry, so "All" plus two archives gives 4
                    // rows.
                    if (listInfo.Count > 1)
                    {
                        arCount = listInfo.Count;
                        recordCount = new Report_UT(1 + arCount, 4, 1.3f);
                        for (int i = 0; i < recordCount.Table.Rows.Count; i++)
                        {
                            recordCount.Table.Rows[i].Cells[1].Weight = 0.45;
                        }
                        recordCount.SetText(0, new string[] { GlobalTR.Archive, GlobalTR.Count, GlobalTR.From, GlobalTR.To });

                        for (int i = 0; i < arCount; i++)
                        {
                            AI = listInfo[i];
                            recordCount.SetText(i + 1, new string[] { AI.Name, AI.RecordCount.ToString(), AI.DateRange.DateMin.ToLocalTime().ToString(F), AI.DateRange.DateMax.ToLocalTime().ToString(F) });
                        }
                        recordCount.Table.LocationFloat = new PointFloat(0, showY);
                        showY += recordCount.Table.SizeF.Height + 10;
                        rb.Add(recordCount.Table);
                    }
                }

                // Finishes the shared summary graph, scales it to the whole range at the report
                // interval, renders it to an image placed at showY, moves showY by the image
                // height and disposes the graph.
                if (rGraph != null && ArchivesGraph)
                { 
                    rGraph.FinishSummaryGraph(true);
                    rGraph.SetScale(range.DateMin, range.DateMax, ENVIS.Model.ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)Interval.Value));
                    SetGraphSize(rGraph);
                    using (Image im = (rGraph as ZedGraphControl).ImageRender())
                    {
                        rb.Add(CreateImage(im, 0, showY));
                        showY += im.Height;
                    }
                    rGraph.Dispose();
                }

                // Writes the collected block into the current sub-report up to showY.
                rb.AddToReport(report, showY);
            }

            #region Archives
            if (ShowArchives && ArchivesDetails)
            {
                foreach (var kvp in listD)
                {
                    if (ArchivesTable)
                    {
                        // Each device's table takes its own height plus 10. With device images
                        // that space is at least 130, so a picture placed 3 below the label
                        // position has room.
                        float tableHeaderShow = kvp.t1.Table.SizeF.Height + 10;
                        if (DeviceImages)
                        {
                            if (tableHeaderShow < 130)
                                tableHeaderShow = 130;
                            XRCompressedPictureBox image = CreateDeviceImage(kvp.MN.identifyDB.Identifycation, showY - 20 + 23);
                            if (image != null)
                                rb.Add(image);
                        }

                        rb.Add(Report_UT.CreateLabel(kvp.MN.MeasurementPath, TextAlignment.MiddleLeft, ref showY));
                        kvp.t1.Table.LocationFloat = new PointFloat(0, showY);
                        rb.Add(kvp.t1.Table);
                        showY += tableHeaderShow;
                    }
                    if (ArchivesGraph && kvp.graph != null)
                    {
                        // Without tables the device path label is not added above, so the graph
                        // gets its own heading, bookmarked under the archive overview.
                        if (!ArchivesTable)
                        {
                            rb.AddLabelBM(Report_UT.CreateLabel(kvp.MN.MeasurementPath, TextAlignment.MiddleLeft, ref showY), abtBM);
                        }
                        SetGraphSize(kvp.graph);
                        using (Image im = (kvp.graph as ZedGraphControl).ImageRender())
                        {
                            // The image was already rendered, so the graph control can be disposed
                            // before the image is placed.
                            kvp.graph.Dispose();
                            rb.Add(CreateImage(im, 0, showY));
                            showY += im.Height;
                        }
                    }
                    // Flushes after every device, so each device's table and graph go into the
                    // report in order.
                    rb.AddToReport(report, showY);
                }
            }

            #endregion

            var Session1 = session as Session;

            #region Arch Date Interval
            // Builds one multi-record graph per selected archive; selArchives must be non-null
            // here. Empty graphs are disposed and stored as null, so graphs[i] still lines up with
            // selArchives[i] for the later label lookups.
            if (ShowArchives && (ArchivesSummaryInterval || ArchivesDetailInterval))
            {
                int iter = selArchives.Count;
                ArchivesContentGraph zgc = null;
                ArchivesContentGraph[] graphs = new ArchivesContentGraph[iter];
                for (int i = 0; i < iter; i++)
                {
                    zgc = new ArchivesContentGraph() { Width = 650 };
                    zgc.GraphPane.Border.IsVisible = false;
                    zgc.CreateMultiRecordArchiveGraph(list, selArchives[i], session, range, DS.DataStore, DS.GetRows, DS.GetRowsCount, false);
                    if (zgc.isEmpty)
                    {
                        zgc.Dispose();
                        zgc = null;
                    }
                    graphs[i] = zgc;
                }

                rb.AddLabelBM(Report_UT.CreateLabel(GlobalTR.RecordTable, TextAlignment.MiddleLeft, ref showY), abtBM);
                arCount = list.Count;
                // If any record uses a uni archive, the table gets a sixth "Cfg" column for its
                // configuration count, weighted 0.20.
                bool uni = false;
                for (int i = 0; i < arCount; i++)
                {
                    if (list[i].identifyDB.IsUniArch)
                    {
                        uni = true;
                        break;
                    }
                }

                recordCount = new Report_UT(arCount + 1, uni ? 6 : 5, 650, true, 0.28f, Report_UT.HeaderColor);
                recordCount.SetColumnWeight(4, 0.25f);
                if (uni)
                {
                    recordCount.SetColumnWeight(5, 0.20f);
                    recordCount.SetText(0, GlobalTR.Index, GlobalTR.Object, GlobalTR.Record, GlobalTR.Device, GlobalTR.Nr, GlobalTR.Cfg);
                }
                else
                {
                    recordCount.SetText(0, GlobalTR.Index, GlobalTR.Object, GlobalTR.Record, GlobalTR.Device, GlobalTR.Nr);
                }

                // Each row is compared only with the previous one, so repeated record or object
                // names in consecutive rows are blanked and a cell border is changed to Right
                // only. Records A, A, B show as A, blank, B.
                String recordName = null, objectName = null, tmp = null, tmpObject = null;
                for (int i = 0; i < arCount; i++)
                {
                    measName = list[i];
                    recordName = measName.ToString(false);
                    objectName = measName.identifyDB.objekt.GetPath(null, 0, false);
                    if (recordName == tmp)
                    {
                        recordName = null;
                        recordCount.Table.Rows[i].Cells[2].Borders = BorderSide.Right;
                    }
                    else
                    {
                        tmp = recordName;
                    }
                    if (objectName == tmpObject)
                    {
                        objectName = null;
                        recordCount.Table.Rows[i].Cells[1].Borders = BorderSide.Right;
                    }
                    else
                    {
                        tmpObject = objectName;
                    }

                    recordCount.SetText(i + 1, new String[] { (i + 1).ToString(), objectName, recordName, ((SmpIdentify)measName.identifyDB).IdentifyStringL, ((SmpIdentify)measName.identifyDB).DeviceNo.ToString() });
                    if (uni)
                    {
                        try
                        {
                            // The configuration count is shown only when positive, and more than
                            // one also switches the cell to Report_UT.font. If the lookup fails,
                            // the error is logged with the record name. If building that message
                            // fails too, it is logged without the name.
                            int c = DS.DataStore.GetConfs(measName, range, Session1).Count;
                            if (c > 1)
                            {
                                recordCount.Table.Rows[i + 1].Cells[5].Font = Report_UT.font;
                            }
                            if (c > 0)
                            {
                                recordCount.Table.Rows[i + 1].Cells[5].Text = c.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                log.Error("Can't add configs count:" + measName, ex);
                            }
                            catch (Exception ex2)
                            {
                                log.Error("Can't add configs count", ex2);
                            }
                        }
                    }
                }
                // The record table goes at showY, and the cursor moves past it plus 10 before the
                // block is flushed.
                recordCount.Table.LocationFloat = new PointFloat(0, showY);
                showY += recordCount.Table.SizeF.Height + 10;
                rb.Add(recordCount.Table);
                rb.AddToReport(report, showY);

                if (ArchivesSummaryInterval)
                {
                    rb.AddLabelBM(Report_UT.CreateLabel(GlobalTR.ArchivesOverview, TextAlignment.MiddleLeft, ref showY), abtBM);
                    // Each selected archive's non-empty graph is scaled to the whole range at the
                    // report interval and drawn under its archive name.
                    for (int i = 0; i < iter; i++)
                    {
                        zgc = graphs[i];
                        if (zgc != null)
                        {
                            rb.Add(Report_UT.CreateLabel(ArchDescriptionDB.GetName((byte)selArchives[i]), TextAlignment.MiddleCenter, ref showY));
                            zgc.SetScale(range.DateMin, range.DateMax, ENVIS.Model.ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)Interval.Value));
                            SetGraphSize(zgc);

                            using (Image im = zgc.ImageRender())
                            {
                                rb.Add(CreateImage(im, 0, showY));
                                showY += im.Height;
                            }
                            rb.AddToReport(report, showY);
                        }
                    }
                }


                // Slicing needs a regular interval, so AllData and Custom are skipped. The first
                // slice starts at the interval boundary that contains the range start in local
                // time, and slices continue until that start reaches the range end.
                if (ArchivesDetailInterval && Interval != ReportInterval.AllData && Interval != ReportInterval.Custom)
                {
                    DateTime StartTime = Interval.GetStartOfInterval(range.DateMin.ToLocalTime());
                    DateTime EndTime = range.DateMax;
                    DateTime dt1 = StartTime.ToUniversalTime();
                    DateTime dt2;
                    bool firstSlice = true;
                    XRLabel GraphHeader = null;

                    // Each pass is one slice from dt1 to the next boundary dt2. For example, a
                    // daily interval over a range from mid-morning of one day to early on the
                    // third day gives three slices. The section heading is created on the first
                    // pass only, so no heading appears if there are no slices.
                    while (dt1 < EndTime)
                    {
                        if (firstSlice)
                        {
                            GraphHeader = Report_UT.CreateLabel(GlobalTR.ArchivesByIntervals, TextAlignment.MiddleLeft, ref showY);
                            rb.AddLabelBM(GraphHeader, abtBM);
                            firstSlice = false;
                        }

                        // The next slice boundary comes back through StartTime. Its UTC form ends
                        // this slice, and the label shows the local range from dt1.
                        Interval.AddInterval(StartTime, ref StartTime);
                        dt2 = StartTime.ToUniversalTime();
                        rb.AddLabelBM(Report_UT.CreateLabel(new DateRange(dt1.ToLocalTime(), StartTime).InteliString(false), TextAlignment.MiddleLeft, ref showY), GraphHeader);

                        for (int i = 0; i < iter; i++)
                        {
                            zgc = graphs[i];
                            if (zgc != null)
                            {
                                rb.Add(Report_UT.CreateLabel(ArchDescriptionDB.GetName((byte)selArchives[i]), TextAlignment.MiddleCenter, ref showY));
                                // The same graph objects are re-scaled to each slice and rendered
                                // again, so one graph per archive serves every slice.
                                zgc.SetScale(dt1, dt2);
                                SetGraphSize(zgc);

                                using (Image im = zgc.ImageRender())
                                {
                                    rb.Add(CreateImage(im, 0, showY));
                                    showY += im.Height;
                                }
                                rb.AddToReport(report, showY);
                            }
                        }
                        dt1 = dt2;
                    }
                }
            }
            #endregion

            #region Configs

            if (ShowArchives && Configs)
            {
                // The section heading is bookmarked under the archive overview with its own text
                // as the bookmark name.
                label = Report_UT.CreateLabel(GlobalTR.Configs, TextAlignment.MiddleCenter, ref showY);
                label.Bookmark = label.Text;
                label.BookmarkParent = abtBM;
                report.Detail.Controls.Add(label);
                XRPanel panel;

                IList<UniConfig> configs;
                UniversalConfigs uComapre;
                List<ConfigSummaryString.SummaryRow> summaryRows = new List<ConfigSummaryString.SummaryRow>();
                string sValue;
                float startY;
                UniDataStore ds = DS.DataStore;
                // Only records on uni archives are listed. Each configuration found in the range
                // gets a panel 15 below the previous one, with the record path and the
                // configuration's local time as its heading.
                foreach (var measRec in list)
                {
                    var item = measRec.identifyDB; 
                    if (item.IsUniArch)
                    {
                        configs = ds.GetConfs(measRec, range, Session1);
                        if (configs != null && configs.Count > 0)
                        {
                            foreach (var conf in configs)
                            {
                                panel = new XRPanel() { WidthF = 650, HeightF = 10, LocationF = new PointFloat(0, showY += 15) };
                                report.Detail.Controls.Add(panel);
                                startY = 0;

                                panel.Controls.Add(Report_UT.CreateLabels(measRec.MeasurementPath, conf.key.TimeLocal.ToString("F"), ref startY, null, false));

                                uComapre = new UniversalConfigs();
                                // The configuration is decoded from its description and data
                                // bytes, then turned into name/value summary rows.
                                uComapre.SetConfigDescription(new ByteArray(conf.Description.Data));
                                uComapre.SetConfigData(new ByteArray(conf.Data.Data));

                                // summaryRows is reused for each configuration, and null entries are
                                // removed before the rows are counted.
                                ConfigSummaryString.CreateList(summaryRows, uComapre);
                                summaryRows.RemoveAll(ISNULL);
                                arCount = summaryRows.Count;
                                recordCount = new Report_UT(arCount + 1, 2, 650, true, 0.21f, Report_UT.HeaderColor);
                                recordCount.SetText(0, GlobalTR.Name, GlobalTR.Value);
                                for (int i = 0; i < arCount; i++)
                                {
                                    // The value strings use the HTML "&nbsp;", which is turned
                                    // into a real non-breaking space for the report text.
                                    sValue = summaryRows[i].cValue.Replace("&nbsp;", "\u00A0");
                                    recordCount.SetText(i + 1, summaryRows[i].cName, sValue);
                                }
                                recordCount.Table.LocationFloat = new PointFloat(0, startY);
                                startY += recordCount.Table.SizeF.Height + 10;
                                panel.Controls.Add(recordCount.Table);
                            }
                            // Skips the warning panel, which is only added for uni-archive records
                            // with no configurations in the range.
                            continue;
                        }
                        panel = new XRPanel() { WidthF = 650, HeightF = 10, LocationF = new PointFloat(0, showY += 15) };
                        report.Detail.Controls.Add(panel);
                        startY = 0;
                        panel.Controls.Add(Report_UT.CreateLabel(measRec.MeasurementPath, TextAlignment.MiddleLeft, ref startY));

                        label = Report_UT.CreateLabel(GlobalTR.NoConfigsFound, TextAlignment.MiddleLeft, ref startY);
                        // A record with no configurations gets its path and a warning-coloured "no
                        // configs" label.
                        label.BackColor = Report_UT.WarningColor;
                        panel.Controls.Add(label);
                    }
                }
            }
            #endregion

            XRPageBreak pBr = Report_UT.CreatePageBreak(ref y);
            MasterReport.Detail.Controls.Add(pBr);
            // Ry becomes the position within the current page. Under 500, the final page break is
            // hidden and later content continues on this page from Ry. Otherwise the break stays
            // and Ry is reset to 0 for the new page.
            Ry = y + showY;
            Ry = Ry % Report_UT.PageHeight;
            if (Ry < 500)
            {
                pBr.Visible = false;
            }
            else
            {
                Ry = 0;
            }
        }
    }
}
