/*
 * Builds one combined report: CreateReport lays out the header, main data, PQ and Jaltaro
 * sections, then the enabled plugin subreports and the collected error labels onto MasterReport's
 * detail band, moving the shared y coordinate down as it goes. Between steps it polls Cancel() and
 * returns early, which leaves the report partly built. After rendering, it splices in the pages of
 * connected plugin reports, drops pages that hold only a page-info brick, and nests bookmarks
 * marked with "$$$" under the bookmark before them. ExportToPDF and AddWaterMark work on the
 * MasterReport that CreateReport creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.GUILib.TT.Reports;
using DevExpress.XtraReports.UI;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using QUADETOR.Structures;
using Resources;
using ENVIS.Model;
using Meziantou.Framework.Win32;
using System.Diagnostics;
using log4net;
using QUADETOR.GUILib;
using DevExpress.XtraPrinting.BookmarkNavigation;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        public void CreateReport()
        {
            Stopwatch globalTimer = null;
            try
            {
                // The timer exists only when debug logging is on, and the finally block logs the
                // elapsed time only in that case.
                if (log.IsDebugEnabled)
                {
                    globalTimer = Stopwatch.StartNew();
                    var start = Interval.GetStartOfInterval(timeStart.ToLocalTime());
                    var end = timeEnd.ToLocalTime();
                    log.Debug($"Start: {timeStart:dd.MM.yyyy HH:mm:ss.fff}({start:dd.MM.yyyy HH:mm:ss.fff}) - {timeEnd:dd.MM.yyyy HH:mm:ss.fff}({end:dd.MM.yyyy HH:mm:ss.fff})\r\nDivision: {Interval}, Recs: {list.Count}");
                }
                // An end time within the first 290 ms of a whole minute is trimmed to the second;
                // for example, 12:00:00.150 becomes 12:00:00.000, while 12:00:00.300 is kept.
                if (timeEnd.Second == 0 && timeEnd.Millisecond < 290)
                    timeEnd = timeEnd.AddMilliseconds(-timeEnd.Millisecond);

                MasterReport = new XtraReport_TT(false, true);
                MasterReport.PageNumbers();
                Report_UT.PageHeight = 878;
                Report_UT.PageHeight = 1022;

                // Each entry is a title, then "\r\n", then a message; all entries are rendered
                // after the plugins, below the other content.
                var errors = new List<string>();

                if (Cancel()) return;
                AddHeader();
                if (ShowMain)
                {
                    AddMainData(errors);
                    if (Cancel()) return;
                }
                if (ShowPQ)
                {
                    AddPQ(errors);
                    if (Cancel()) return;
                }

                // The same range feeds the Jaltaro details, the graphs and every plugin.
                var dr = new QUADETOR.Types.DateRange(timeStart, timeEnd);

                if (ShowJaltaro)
                {
                    // hasData decides whether any per-device details or graphs are added at all.
                    elmLabel = JaltaroAddResume(out var hasData, errors);
                    if (hasData)
                    {

                        if (Cancel()) return;

                        foreach (var deviceReport in listD)
                        {
                            // With no Sets, the device gets one section with index 0. Otherwise
                            // each true entry gets its own section, labelled with a 1-based feeder
                            // number, so j = 2 gives "path; 3." followed by the feeder text.
                            if (deviceReport.Sets == null)
                            {
                                lblJaltaroRecordTxt = deviceReport.MN.MeasurementPath;
                                if (JaltaroTables)
                                    JaltaroAddDetails(deviceReport, dr, 0);
                                if (JaltaroGraphs)
                                    JaltaroAddGraf(deviceReport, dr, 0);
                                if (Cancel()) return;
                            }
                            else
                            {
                                for (var j = 0; j < deviceReport.Sets.Length; j++)
                                {
                                    if (deviceReport.Sets[j])
                                    {
                                        lblJaltaroRecordTxt = deviceReport.MN.MeasurementPath + "; " + (j + 1) + "." + GlobalTR.Feeder;
                                        if (JaltaroTables)
                                            JaltaroAddDetails(deviceReport, dr, j);
                                        if (JaltaroGraphs)
                                            JaltaroAddGraf(deviceReport, dr, j);
                                        if (Cancel()) return;
                                    }
                                }
                            }
                        }
                    }
                }

                if (ShowWatermark)
                    AddWaterMark(WatermarkText);

                var connectedReports = new List<ConnectedReport>();
                var pageNumber = 0;

                // Plugins get a manager only when pr is present, and null otherwise.
                var manager = this.pr != null ? new BWOperationManager(this.pr.bw) : null;

                if (plugins != null)
                {
                    foreach (var plugin in plugins)
                    {
                        try
                        {
                            if (!plugin.SettingPanel.setting.Enabled) continue;
                            var page = plugin.CreateReport(list, dr, DS, session, Interval, manager);
                            // A plugin that returns null, or a subreport with an empty detail
                            // band, is listed as having no data instead of being added.
                            if (page == null || ((XtraReport_TT)((XRSubreport)page).ReportSource).Detail.Controls.Count == 0)
                                errors.Add(GetRepName(plugin) + "\r\n" + GlobalTR.ThereIsNoRequiredDataToCreateReport);
                            else
                            {
                                // A page break goes before the subreport, except when its detail
                                // holds exactly one label.
                                if (!(((XtraReport_TT)((XRSubreport)page).ReportSource).Detail.Controls.Count == 1 && ((XtraReport_TT)((XRSubreport)page).ReportSource).Detail.Controls[0] is XRLabel))
                                    MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                                MasterReport.Detail.Controls.Add(page);
                                // The subreport is placed at the current y with a height of 25,
                                // and y moves on by 27.
                                page.LocationFloat = new PointFloat(0, y);
                                y += 27;
                                page.SizeF = new SizeF(650, 25);
                                var reportTT = ((XRSubreport)page).ReportSource as XtraReport_TT;
                                // Connected reports get consecutive IDs in plugin order, starting
                                // at 0.
                                if (reportTT != null && reportTT.connectedReport != null)
                                {
                                    reportTT.connectedReport.ID = pageNumber++;
                                    connectedReports.Add(reportTT.connectedReport);
                                }
                            }
                            if (Cancel()) return;
                        }
                        catch (Exception ex)
                        {
                            // A failing plugin becomes an error entry and is logged; the loop goes
                            // on with the next plugin.
                            errors.Add(GetRepName(plugin) + "\r\n" + GlobalTR.AnErrorOccurred);
                            log.Error(ex);
                        }
                    }
                }

                y += 30;
                foreach (var s in errors)
                {
                    // The split happens at the first CRLF only: the title becomes a centred,
                    // bookmarked label, and the rest becomes a bordered, multiline warning label
                    // followed by 10 extra units of space.
                    var parts = s.Split(new[] { "\r\n" }, 2, StringSplitOptions.None);
                    MasterReport.AddLabelBM(Report_UT.CreateLabel(parts[0], TextAlignment.MiddleCenter, ref y), null);
                    if (parts.Length > 1)
                    {
                        var lblError = Report_UT.CreateLabel(parts[1], TextAlignment.MiddleLeft, ref y);
                        y += 10;
                        lblError.Padding = new PaddingInfo(12, 12, 0, 0);
                        lblError.Multiline = true;
                        lblError.BackColor = Report_UT.WarningColor;
                        lblError.Borders = BorderSide.All;
                        lblError.KeepTogether = true;
                        MasterReport.Detail.Controls.Add(lblError);
                    }
                }

                if (Cancel()) return;
                MasterReport.ExportOptions.PrintPreview.DefaultFileName = HeaderText + " " + DateTime.Now.ToString("dd_MM_yy");
                MasterReport.Bookmark = HeaderText;
                // The document is rendered, then each device report sets its header text, and then
                // the document is rendered again so the pages carry those texts.
                MasterReport.CreateDocument();

                if (Cancel()) return;
                for (var i = 0; i < listD.Count; i++)
                {
                    this.listD[i].SetHeaderText();
                }
                if (Cancel()) return;
                MasterReport.CreateDocument();
                if (Cancel()) return;

                // pageOffset counts the pages already inserted. For example, a 2-page report at
                // ToPage 3 fills pages 3 and 4, so a later report at ToPage 5 starts at 7.
                connectedReports.Sort(ConnectedReport.SortByPage);

                var pageOffset = 0;
                foreach (var connectedReport in connectedReports)
                {
                    connectedReport.report.CreateDocument();
                    foreach (var page in connectedReport.report.Pages)
                    {
                        MasterReport.Pages.Insert(connectedReport.ToPage + pageOffset, page);
                        pageOffset++;
                    }
                }

                // A page is removed when its only inner brick is a CompositeBrick whose only inner
                // brick is a PageInfoTextBrick. Decrementing i and pageCount keeps the loop from
                // skipping the page that shifts into place.
                var pageCount = MasterReport.Pages.Count;
                for (int i = 0; i < pageCount; i++)
                {
                    if (MasterReport.Pages[i].InnerBricks.Count != 1 || !(MasterReport.Pages[i].InnerBricks[0] is CompositeBrick))
                        continue;
                    var brick = MasterReport.Pages[i].InnerBricks[0] as CompositeBrick;
                    if (brick.InnerBricks.Count != 1 || !(brick.InnerBricks[0] is PageInfoTextBrick))
                        continue;
                    MasterReport.Pages.RemoveAt(i);
                    i--;
                    pageCount--;
                }

                // A bookmark "A$$$B" that directly follows a node titled "A" becomes child "B" of
                // that node. If the node before it has a different title, the bookmark is still
                // renamed to "B" but stays at the top level. Text that does not split into exactly
                // two parts is left alone, and i > 0 makes sure a previous node exists.
                var nodes = MasterReport.PrintingSystem.Document.BookmarkNodes;

                for (var i = 0; i < nodes.Count; i++)
                {
                    var node = nodes[i];
                    if (node.Text.Contains("$$$") && i > 0)
                    {
                        var parts = node.Text.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            node.Text = parts[1];
                            if (nodes[i - 1].Text == parts[0])
                            {
                                nodes[i - 1].Nodes.Add(node);
                                nodes.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }
            }
            finally
            {
                // This runs after early cancel returns too, so the log records whether the build
                // was cancelled.
                if (globalTimer != null)
                    log.Debug($"Finished in {globalTimer.Elapsed}, {MasterReport.Pages.Count} pages, Canceled={Cancel()}");
            }
        }

        /// <summary>
        /// Returns null for a null plugin. Otherwise it returns the panel caption with doubled
        /// ampersands collapsed, or the plugin's ToString() when there is no caption.
        /// </summary>
        private string GetRepName(IReportPlugin item)
        {
            if (item == null) return null;
            var panel = item.SettingPanel;
            if (panel?.caption != null)
                return panel.caption.Replace("&&", "&");
            return item.ToString();
        }

        /// <summary>
        /// Returns false without writing anything when CreateReport has not built a report.
        /// </summary>
        public bool ExportToPDF(string path, PdfExportOptions options)
        {
            if (MasterReport == null)
                return false;
            MasterReport.ExportToPdf(path, options);
            return true;
        }
        
        /// <summary>
        /// The watermark appears on page 1 only, set diagonally in 20-point Arial at 50
        /// transparency, and is drawn in front of the content.
        /// </summary>
        public void AddWaterMark(string text)
        {
            MasterReport.Watermark.Font = new System.Drawing.Font("Arial", 20);
            MasterReport.Watermark.PageRange = "1";
            MasterReport.Watermark.Text = text;
            MasterReport.Watermark.ShowBehind = false;
            MasterReport.Watermark.ForeColor = System.Drawing.Color.Black;
            MasterReport.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
            MasterReport.Watermark.TextTransparency = 50;
        }
        
        /// <summary>
        /// True for null, for empty text and for text that is only whitespace.
        /// </summary>
        private bool isStringEmpty(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            return text.Trim() == "";
        }
    }
}
