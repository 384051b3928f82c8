/*
 * Builds the on-screen preview once a background report job finishes, handles the preview's
 * toolbar actions for editing the report, and works out the time range a report covers. Worker
 * threads run bw_DoWork or bw_DoWorkShow, which read the data range and create the report.
 * bw_RunWorkerCompleted then runs on the UI side: it either loads an exported document from erFile
 * or shows MasterReport in a ReportPanel inside a dock panel. Later edits (paste, add or remove
 * chapter) add or remove controls in MasterReport.Detail at the running y position and call
 * RefreshReport. The zoom choice is saved to and restored from the registry across previews.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrinting.Lines;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using ENVIS.Model;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using QUADETOR.Types;
using log4net;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts.Native;
using QUADETOR.GUILib;
using System.Linq;
using QUADETOR.Lib;
using DevExpress.DocumentView.Controls;
using System.Drawing.Drawing2D;
using System.Resources;
using QUADETOR.Lib.DT;
using DevExpress.XtraEditors.CodedUISupport;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
        /// <summary>
        /// Completion handler for the report worker. Cleanup (listeners, session, input form) runs
        /// before any checks, so it happens even when the job failed or was cancelled. The checks
        /// then run in a fixed order: worker error, cancellation, no data, and for an external file
        /// its exit code and the file's existence. Only after all of them pass is the preview
        /// built. Any exception is logged and shown rather than rethrown.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (OnReportFinished != null)
                {
                    OnReportFinished();
                }

                if (session != null)
                {
                    session.Dispose();
                }

                // The worker stores the input form in e.Result, so the form is disposed here once
                // its values are no longer needed.
                if (e.Result is QUADETOR.GUILib.TT.Reports.MainInputForm)
                {
                    var mif = e.Result as QUADETOR.GUILib.TT.Reports.MainInputForm;

                    if (!mif.IsDisposed)
                    {
                        mif.Dispose();
                    }
                }

                if (e.Error != null)
                {
                    AdvancedMessageBox.Show(DM != null ? DM.Form : null, global::Resources.GlobalTR.UnexpectedErrorOccurred + "\r\n\r\n" + e.Error.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (CancelWork)
                {
                    return;
                }

                // With no external file and no data range, the report has nothing to show.
                if (erFile == null && this.range == null)
                {
                    ShowMessageNoData();
                    return;
                }

                // When erFile is set, the report comes from a file-based run that reports its
                // outcome as an integer in e.Result. Zero means success, so no message is shown.
                // Any other code shows its text and stops before the file is opened. A non-int
                // result skips the code check and goes straight to the file test.
                if (erFile != null)
                {
                    int res;
                    var obj = e.Result;
                    if (obj is int)
                    {
                        res = (int)obj;
                        string s = null;
                        switch (res)
                        {
                            // Code 0 leaves s null and falls through to the file check; the other
                            // non-negative codes are also reported through the error box and end
                            // the handler.
                            case 0:
                                s = null;
                                break;
                            case 1:
                                s = "Help shown.";
                                break;
                            case 2:
                                s = "Time out. Report generation exceeded specified time period (aborted).";
                                break;
                            case 3:
                                s = "All non-report operations successfully executed.";
                                break;

                            case -1:
                                s = "Cea file not found.";
                                break;
                            case -2:
                                s = "Report setting file not found.";
                                break;
                            case -3:
                                s = "Report template file not found";
                                break;
                            case -4:
                                s = "Envis setting file not found.";
                                break;
                            case -5:
                                s = "Failed to connect to DB.";
                                break;
                            case -6:
                                s = "Failed to login as Envis user.";
                                break;
                            case -7:
                                s = "Loading of report setting in datasource failed.";
                                break;
                            case -8:
                                s = "Loading of report template in datasource failed.";
                                break;
                            case -9:
                                s = "Loading of envis setting in datasource failed.";
                                break;
                            case -10:
                                s = "Group not found in datasource.";
                                break;
                            case -11:
                                s = "Unknown parameter.";
                                break;
                            case -12:
                                s = "Failed to parse parameter.";
                                break;
                            case -13:
                                s = "Unsupported output file type.";
                                break;
                            case -14:
                                s = "Destination directory does not exist.";
                                break;
                            case -15:
                                s = "Essential parameter was not specified.";
                                break;
                            case -17:
                                s = "Loading groups from datasource failed.";
                                break;
                            case -18:
                                s = "File does not contain the Groups&Users structures.";
                                break;
                            case -19:
                                s = "Report creation failed.";
                                break;
                            case -20:
                                s = "No quantities found inside record.";
                                break;
                            case -21:
                                s = "Establishing DB connection failed.";
                                break;
                            default:
                                s = "Unknown error code.";
                                break;
                        }
                        if (s != null)
                        {
                            AdvancedMessageBox.Show(DM != null ? DM.Form : null, s, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    if (!File.Exists(erFile))
                    {
                        AdvancedMessageBox.Show(DM != null ? DM.Form : null, global::Resources.GlobalTR.FileNotFound, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // An in-process report takes its page width from MasterReport. A file-based one
                // takes it from the loaded document's page bounds below.
                QUADETOR.GUILib.TT.Reports.ReportPanel rp = new QUADETOR.GUILib.TT.Reports.ReportPanel();
                if (erFile == null)
                {
                    rp.PageWidth = MasterReport.PageWidth;
                }
                printControl = rp.printControl;
                if (erFile != null)
                {
                    // The exported document is loaded into its own printing system, and the file
                    // is deleted right after loading. A second completion for the same erFile
                    // would then fail the File.Exists check.
                    var ps = new DevExpress.XtraPrinting.PrintingSystemBase();
                    ps.LoadDocument(erFile);
                    rp.PageWidth = ps.PageBounds.Width;
                    System.IO.File.Delete(erFile);

                    printControl.PrintingSystem = ps;
                }
                else
                    printControl.PrintingSystem = MasterReport.PrintingSystem;
                // Page margins, scroll bars and page borders are turned off, so the preview shows
                // the pages edge to edge inside the docked ReportPanel.
                printControl.ShowPageMargins = false;
                printControl.SetDocumentMapVisibility(true);




                printControl.VerticalScroll.Visible = false;
                printControl.HorizontalScroll.Visible = false;

                printControl.PageBorderVisibility = DevExpress.DocumentView.PageBorderVisibility.None;
                printControl.PageBorderWidth = 0;
                printControl.PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = "";
                printControl.VerticalScroll.Enabled = false;
                printControl.HorizontalScroll.Enabled = false;
                rp.Dock = System.Windows.Forms.DockStyle.Fill;
                // The toolbar is created in code and bound to this print control. The file-open
                // command is hidden and cleared. The open-file button is kept in BtnOpen so
                // printControl_DocumentChanged can tell when a user-loaded document has replaced
                // the report.
                var barManager = new PrintBarManager();
                barManager.ShortcutItemClick += new ShortcutItemClickEventHandler(barManager_ShortcutItemClick);
                rp.barManager = barManager;

                barManager.Form = rp.printControl;
                barManager.Initialize(rp.printControl);
                barManager.MainMenu.Visible = false;
                barManager.StatusBar.Visible = false;

                for (int i = 0; i < barManager.Items.Count; i++)
                {
                    var item = barManager.Items[i] as PrintPreviewBarItem;
                    if (item != null)
                    {
                        if (item.Command == PrintingSystemCommand.FileOpen)
                        {
                            item.Visibility = BarItemVisibility.Never;
                            item.Command = PrintingSystemCommand.None;
                        }
                        if (item.Command == PrintingSystemCommand.OpenFile)
                        {
                            BtnOpen = item;
                        }
                    }
                }
                // Zoom changes made in the toolbar combo are written to the registry by
                // zitem_EditValueChanged and read back by SetZoomFromReg for the next preview.
                var zitem = barManager.Items["bbiZoom"] as ZoomBarEditItem;
                if (zitem != null)
                {
                    zitem.EditValueChanged += zitem_EditValueChanged;
                    var name = barManager.Items["bbiZoom"].Name;
                }
                printControl.DocumentChanged += new EventHandler(printControl_DocumentChanged);
                barManager.ItemPress += new ItemClickEventHandler(barManager_ItemPress);

                var bar = barManager.Bars["Toolbar"];

                // The chapter and paste buttons are added only for an in-process report, because
                // they change MasterReport. A document loaded from erFile has no MasterReport
                // controls to edit.
                if (bar != null && erFile == null)
                {
                    BtnAddChapter = AddBB(bar, global::Resources.GlobalTR.AddChapter, null, QUADETOR.GUILib.Resources.UserIcons.AddChapter, new DevExpress.XtraBars.ItemClickEventHandler(this.bbAddChapter_ItemClick), Shortcut.CtrlA);
                    BtnRemoveLastChapter = AddBB(bar, global::Resources.GlobalTR.RemoveLastChapter, null, QUADETOR.GUILib.Resources.UserIcons.RemoveChapter, new DevExpress.XtraBars.ItemClickEventHandler(this.bbRemoveLastChapter_ItemClick), Shortcut.Del);
                    BtnPaste = AddBB(bar, global::Resources.GlobalTR.Paste, global::Resources.GlobalTR.PasteImageOrTextFromClipboard, QUADETOR.GUILib.Resources.UserIcons.Paste, new DevExpress.XtraBars.ItemClickEventHandler(this.bbPaste_ItemClick), Shortcut.CtrlV);
                }

                // Without a dock manager the panel is never added or shown, though zoom and map
                // setup still run on the control.
                if (DM != null)
                {
                    var dp = QUADETOR.GUILib.GuiHelper.AddPanel(DM, null, QUADETOR.GUILib.GuiHelper.ReportTag);
                    dp.ClosedPanel += new DockPanelEventHandler(dp_ClosedPanel);
                    // The title starts with the first character of the localized report caption
                    // and a dash. After that comes the record name for a single record, or a
                    // padded record count when there are several.
                    string s = global::Resources.GlobalTR.Report[0].ToString() + "-";
                    if (erFile == null)
                    {
                        if (list.Count == 1)
                        {
                            dp.Text = s + list[0].RecordAndObject;
                        }
                        else
                        {
                            dp.Text = s + " " + ReportInterval.GetPadString("Record", list.Count);
                        }
                    }
                    else
                    {
                        dp.Text = erName;

                    }
                    dp.Controls.Add(rp);
                    dp.Show();
                }

                SetZoomFromReg();

                // The print control's first DockPanel child is taken as the document map panel. It
                // is set to auto-hide so it starts collapsed but stays reachable.
                foreach (Control c in printControl.Controls)
                {
                    if (c is DockPanel)
                    {
                        MapPanel = c as DockPanel;
                        break;
                    }
                }
                if (MapPanel != null)
                {
                    MapPanel.Visibility = DockVisibility.AutoHide;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                AdvancedMessageBox.Show(DM != null ? DM.Form : null, global::Resources.GlobalTR.UnexpectedErrorOccurred + "\r\n\r\n" + ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closing the preview panel disposes MasterReport and clears it, so its resources are
        /// released together with the view. The panel is also removed from its dock manager.
        /// </summary>
        void dp_ClosedPanel(object sender, DevExpress.XtraBars.Docking.DockPanelEventArgs e)
        {
            if (MasterReport != null) MasterReport.Dispose();
            MasterReport = null;
            if (e.Panel.DockManager != null)
                e.Panel.DockManager.RemovePanel(e.Panel);


        }

        /// <summary>
        /// Restores the last zoom from the registry, with "ZoomToPageWidth" as the default. A value
        /// ending in % is a percentage: "150%" becomes a zoom factor of 1.5. Any other value has
        /// its spaces removed and is parsed, ignoring case, as a PrintingSystemCommand name, so
        /// "Zoom To Page Width" also matches. Parse or command errors are only logged, and the zoom
        /// is left unchanged.
        /// </summary>
        void SetZoomFromReg()
        {
            try
            {
                string zoom = RegENVIS.Read("Reports", "Zoom", "ZoomToPageWidth");
                if (zoom.EndsWith("%"))
                {
                    zoom = zoom.Remove(zoom.Length - 1);
                    int percent = int.Parse(zoom);
                    printControl.ExecCommand(PrintingSystemCommand.Zoom, new object[] { percent / 100f });
                }
                else
                {
                    zoom = zoom.Replace(" ", "");
                    var o = Enum.Parse(typeof(PrintingSystemCommand), zoom, true);
                    if (o is PrintingSystemCommand)
                    {
                        printControl.ExecCommand((PrintingSystemCommand)o, new object[] { true });
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Saves the chosen zoom in the form that SetZoomFromReg reads. For a plain zoom entry it
        /// stores the item's text. For a fit command such as page width it stores the command name.
        /// </summary>
        void zitem_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ZoomBarEditItem item = sender as ZoomBarEditItem;
                if (item != null)
                {
                    ZoomComboBoxItem zitem = item.EditValue as ZoomComboBoxItem;
                    if (zitem != null)
                    {
                        RegENVIS.writeString("Reports", "Zoom", zitem.Command == PrintingSystemCommand.Zoom ? zitem.ToString() : zitem.Command.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

        }
        /// <summary>
        /// Remembers the last toolbar item pressed, so printControl_DocumentChanged can tell
        /// whether a document change came from the open-file button.
        /// </summary>
        void barManager_ItemPress(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bbi = e.Item;

        }

        /// <summary>
        /// A document opened through the toolbar replaces the generated report in the view. The
        /// editing buttons act on MasterReport, so they are disabled. RefreshReport clears bbi
        /// first, so regenerating the report never disables them.
        /// </summary>
        void printControl_DocumentChanged(object sender, EventArgs e)
        {
            if (bbi == BtnOpen && bbi != null)
            {
                if (BtnAddChapter != null)
                {
                    BtnAddChapter.Enabled = false;
                }
                if (BtnPaste != null)
                {
                    BtnPaste.Enabled = false;
                }
                if (BtnRemoveLastChapter != null)
                {
                    BtnRemoveLastChapter.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Toolbar shortcuts such as Ctrl+V, Ctrl+A and Del are cancelled unless the preview
        /// control holds focus. Without this, they would act on the report while the user works in
        /// another panel.
        /// </summary>
        void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
        {

            BarManager barManager = sender as BarManager;
            if (barManager == null)
            {
                return;
            }
            if (barManager.Form.ContainsFocus == false)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Short form for a button without tooltip text or a shortcut; its result is discarded.
        /// </summary>
        private void AddBB(DevExpress.XtraBars.Bar bar, string ttTitle, System.Drawing.Image img, DevExpress.XtraBars.ItemClickEventHandler ic)
        {
            AddBB(bar, ttTitle, null, img, ic, Shortcut.None);
        }
        /// <summary>
        /// Creates a toolbar button whose tooltip has the title, then the optional text, and then,
        /// for a real shortcut, a separator and the shortcut's text. The click handler is attached,
        /// the button is linked into the bar, and it is returned so its Enabled state can be
        /// changed later.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem AddBB(DevExpress.XtraBars.Bar bar, string ttTitle, string ttText, System.Drawing.Image img, DevExpress.XtraBars.ItemClickEventHandler ic, Shortcut shortCut)
        {
            var stt = new DevExpress.Utils.SuperToolTip();
            stt.Items.AddTitle(ttTitle);
            if (ttText != null) stt.Items.Add(ttText);
            var xitem = new DevExpress.XtraBars.BarButtonItem(bar.Manager, ttTitle) { Glyph = img, SuperTip = stt, ItemShortcut = new BarShortcut(shortCut) };
            if (shortCut != Shortcut.None)
            {
                stt.Items.AddSeparator();
                stt.Items.Add(xitem.ItemShortcut.ToString());
            }
            xitem.ItemClick += ic;
            bar.ItemLinks.Add(xitem);
            return xitem;
        }

        /// <summary>
        /// Pastes clipboard content at the current y position. Text that forms a table (see
        /// GetTable) becomes a table control. Other text becomes a multiline label at x 50 with
        /// width 550. The image check only requires that no table was made, so text that is not a
        /// table and an image can both be added in one paste. The report is regenerated only if
        /// something was added, and errors are only logged.
        /// </summary>
        private void bbPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                bool refresh = false;
                Report_UT table = null;
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    string text = System.Windows.Forms.Clipboard.GetText();
                    table = GetTable(text);
                    if (table == null)
                    {
                        var label = Report_UT.CreateLabel(text, 50, y, 550, TextAlignment.TopLeft, ref y);
                        label.Multiline = true;
                        label.AutoWidth = true;
                        MasterReport.Detail.Controls.Add(label);
                    }
                    else
                    {
                        // The table's top is placed at y, and y moves down by its height plus a
                        // 5-unit gap for the next insert.
                        table.Table.TopF = y;
                        y += table.Table.HeightF + 5f;
                        MasterReport.Detail.Controls.Add(table.Table);
                    }
                    refresh = true;
                }
                if (table == null && Clipboard.ContainsImage())
                {
                    using (Image img = Clipboard.GetImage())
                    {
                        // The image width is capped at 650 and centred within 650, and its height
                        // keeps the aspect ratio. For example, 1300x400 gives width 650, left 0
                        // and height 200. A 300x100 image gives width 300, left 175 and height
                        // 100. y then grows by the height plus 5.
                        var pb = new XRCompressedPictureBox(img) { TopF = y, WidthF = img.Width > 650 ? 650 : img.Width };
                        pb.LeftF = (650 - pb.WidthF) / 2;
                        pb.HeightF = img.Height * pb.WidthF / img.Width;
                        y += pb.HeightF + 5f;
                        MasterReport.Detail.Controls.Add(pb);
                    }
                    refresh = true;
                }

                if (refresh) RefreshReport();
            }
            catch (Exception ex)
            {
                log.Error("Error while paste data from clipboard to report", ex);
            }
        }

        /// <summary>
        /// Reads text as a table only if it has at least two non-empty CRLF lines, every line has
        /// the same number of tab-separated cells, and there are at least two columns.
        /// "a\tb\r\nc\td" gives a 2x2 table. "a\tb\r\nc" returns null, so the caller pastes it as a
        /// label. Empty cells between tabs are kept, so column positions stay aligned.
        /// </summary>
        private Report_UT GetTable(string text)
        {

            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            int rows = lines.Length;
            if (rows < 2) return null;

            var cells = new string[rows][];
            int columns = 0;
            for (int i = 0; i < rows; i++)
            {
                cells[i] = lines[i].Split(new char[] { '\t' }, StringSplitOptions.None);
                if (columns == 0)
                {
                    columns = cells[i].Length;
                }
                else if (columns != cells[i].Length)
                {
                    return null;
                }
            }
            if (columns < 2) return null;

            var r = new Report_UT(rows, columns);
            for (int i = 0; i < rows; i++)
            {
                r.SetText(i, cells[i]);
            }
            return r;
        }

        /// <summary>
        /// Adds a chapter: a page break at y, then a new sub-report appended through
        /// Report_UT.AddReport, which advances y. The new sub-report holds a centred title label,
        /// taken as its bookmark, and a multiline text label placed below the title by localY,
        /// which starts at 0 inside the new sub-report. The page break placed first is what
        /// RemoveLastChapter uses as the chapter boundary.
        /// </summary>
        private void bbAddChapter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var ac = new AddChapterForm();
            if (ac.ShowDialog(DM.Form) == DialogResult.OK)
            {
                MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                var newHour = Report_UT.AddReport(MasterReport, false, false, ref y);
                float localY = 0;
                newHour.AddLabelBM(Report_UT.CreateLabel(ac.Title, TextAlignment.MiddleCenter, ref localY), null);
                var label = Report_UT.CreateLabel(ac.ChapterText, 50, localY, 550, TextAlignment.TopLeft, ref localY);
                label.Multiline = true;
                label.AutoWidth = true;
                newHour.Detail.Controls.Add(label);
                RefreshReport();
            }
        }

        private void bbRemoveLastChapter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (AdvancedMessageBox.Show(global::Resources.GlobalTR.AreYouSureYouWantToDeleteLastChapter, global::Resources.GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                RemoveLastChapter();
            }
        }

        /// <summary>
        /// Removes controls from the end of the detail band up to and including the nearest page
        /// break, which undoes the last chapter that bbAddChapter_ItemClick added. If no page break
        /// is found, the loop empties the band and stops at the count check. The y position is not
        /// moved back.
        /// </summary>
        private void RemoveLastChapter()
        {
            XRControl c;
            do
            {
                int last = MasterReport.Detail.Controls.Count - 1;
                if (last < 0) break;
                c = MasterReport.Detail.Controls[last];
                MasterReport.Detail.Controls.RemoveAt(last);
            } while (!(c is XRPageBreak));

            RefreshReport();
        }

        /// <summary>
        /// Regenerates the document after the report's controls change. bbi is cleared so the
        /// DocumentChanged handler does not treat this as a file open. The map panel's visibility
        /// is saved before CreateDocument and put back afterwards unless the panel ended up hidden.
        /// The view is then zoomed to page width.
        /// </summary>
        private void RefreshReport()
        {
            bbi = null;
            var vis = MapPanel == null ? DockVisibility.Visible : MapPanel.Visibility;
            MasterReport.CreateDocument();

            if (MapPanel != null && MapPanel.Visibility != DockVisibility.Hidden)
            {
                MapPanel.Visibility = vis;
            }

            if (MasterReport.PrintingSystem != null)
            {
                MasterReport.PrintingSystem.ExecCommand(PrintingSystemCommand.ZoomToPageWidth);
            }
        }

        #region BackGround

        /// <summary>
        /// The worker thread is given the stored cc and cUIc cultures, so dates, numbers and
        /// resource text produced while the report is built match those of the caller.
        /// </summary>
        private void bw_DoWorkShow(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = cc;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cUIc;
            CreateReport();
        }
        /// <summary>
        /// Puts the input form in e.Result so the completion handler can dispose it. The report is
        /// built only if the data range was read. A null range or a cancellation skips creation,
        /// and the completion handler then shows no data or returns quietly.
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = cc;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cUIc;
            var mif = e.Argument as QUADETOR.GUILib.TT.Reports.MainInputForm;
            e.Result = mif;

            BackgroundWorker bw = sender as BackgroundWorker;
            if (ReadAndSetRange(mif, bw))
            {
                Init2(mif);
                CreateReport();
            }
        }

        /// <summary>
        /// Public entry that uses SettingForm as the input form.
        /// </summary>
        public bool ReadAndSetRange(System.ComponentModel.BackgroundWorker bw)
        {
            return ReadAndSetRange(SettingForm, bw);
        }
        /// <summary>
        /// Stores the full data range in this.range and shows its bounds in the form's interval
        /// panel. It returns false when no range was found or the read was cancelled.
        /// </summary>
        private bool ReadAndSetRange(QUADETOR.GUILib.TT.Reports.MainInputForm mif, BackgroundWorker bw)
        {
            this.range = ReadRange(mif, bw);
            if (this.range == null)
            {
                return false;
            }
            mif.intervalPanel1.SetDataRange(range.DateMin, range.DateMax);
            return true;
        }

        /// <summary>
        /// Joins, with the DateRange + operator, the date ranges of every archive of every record
        /// in list, starting from null. The loop stops early with null and sets CancelWork when the
        /// form is closed or disposed or the worker asks to cancel. It checks after each archive,
        /// so a long scan can still be stopped. An end later than 1 Jan 9900 is capped at that
        /// date. If the start then falls after the cap, it is set to one day before it.
        /// </summary>
        private QUADETOR.Types.DateRange ReadRange(QUADETOR.GUILib.TT.Reports.MainInputForm mif, BackgroundWorker bw)
        {
            QUADETOR.Types.DateRange dr = null;
            QUADETOR.Types.DateRange drAll;
            foreach (var item in list)
            {
                foreach (var adb in ENVIS.Model.ArchDescriptionDB.GetArchiveList(item.identifyDB))
                {

                    drAll = this.DS.GetDateRange(item, adb, this.session);

                    dr += drAll;

                    if (mif.isClosed || mif.IsDisposed || (bw != null && bw.CancellationPending))
                    {
                        CancelWork = true;
                        return null;
                    }
                }
            }

            if (dr != null && dr.DateMax > new DateTime(9900, 1, 1))
            {
                dr.DateMax = new DateTime(9900, 1, 1);
                if (dr.DateMin > dr.DateMax)
                {
                    dr.DateMin = dr.DateMax.AddDays(-1);
                }
            }
            return dr;
        }

        /// <summary>
        /// Finds the latest stored time at or before findTime across all records and archives. For
        /// each archive, the row found near findTime gives a range. An exact match on its end or
        /// start returns findTime at once. Otherwise its end is used if it is earlier than findTime
        /// and later than the best so far, and if not, its start is tested the same way. Example:
        /// findTime 12:00, with one row running 09:00–11:00 and another 10:00–13:00, gives 11:00.
        /// Returns DateTime.MinValue when nothing qualifies or the work is cancelled, and callers
        /// treat that as no result.
        /// </summary>
        private DateTime FindPrevTime(QUADETOR.GUILib.TT.Reports.MainInputForm mif, BackgroundWorker bw, DateTime findTime)
        {
            QUADETOR.Types.DateRange dr;
            QUADETOR.Structures.QuadetorStructure kmbstr;
            DateTime prev = DateTime.MinValue;
            DateTime item;
            foreach (var record in list)
            {
                foreach (var adb in ENVIS.Model.ArchDescriptionDB.GetArchiveList(record.identifyDB))
                {
                    kmbstr = this.DS.FindRow(record, adb, true, findTime, false, this.session);
                    if (kmbstr != null)
                    {
                        dr = kmbstr.GetDateRange();
                        item = dr.DateMax;
                        if (item == findTime) return findTime;
                        if (item < findTime && item > prev)
                        {
                            prev = item;
                        }
                        else
                        {
                            item = dr.DateMin;
                            if (item == findTime) return findTime;
                            if (item < findTime && item > prev)
                            {
                                prev = item;
                            }
                        }

                    }

                    if (mif.isClosed || mif.IsDisposed || (bw != null && bw.CancellationPending))
                    {
                        CancelWork = true;
                        return DateTime.MinValue;
                    }
                }
            }
            return prev;
        }

        /// <summary>
        /// Builds a range of IntervalCount intervals that ends at the start of the interval
        /// containing t, or one interval later when include is set. The start is found by stepping
        /// back IntervalCount intervals from that end. For example, with hour steps, t 10:37,
        /// include false and a count of 3, the end is 10:00 and the start is 07:00. With include
        /// true they become 11:00 and 08:00. Both bounds are converted from local time to UTC and
        /// also stored in timeStart and timeEnd.
        /// </summary>
        private QUADETOR.Types.DateRange SetRange(DateTime t, ReportInterval Interval, bool include, int IntervalCount)
        {
            DateTime tt = Interval.GetStartOfInterval(t);
            if (include) Interval.AddInterval(tt, ref tt);
            DateTime pt = tt;

            Interval.AddIntervals(tt, ref pt, -IntervalCount);

            timeStart = pt.ToUniversalTime();
            timeEnd = tt.ToUniversalTime();
            return new QUADETOR.Types.DateRange(timeStart, timeEnd);
        }

        /// <summary>
        /// Picks the report range from the interval settings, and the first matching case wins. ALL
        /// uses the full data range. OwnRange uses the stored from/to dates as they are. Sys ends
        /// at customEnd, or at the current time when customEnd is MinValue. Custom ends at the
        /// stored end date and never adds the current interval. In the remaining case the end comes
        /// from the data: the latest stored time when no customEnd is given, or else the latest
        /// stored time at or before customEnd. A null result means no data was found or the work
        /// was cancelled.
        /// </summary>
        public QUADETOR.Types.DateRange SetRange(BackgroundWorker bw, DateTime customEnd)
        {
            QUADETOR.GUILib.TT.Reports.MainInputForm mif = this.SettingForm;
            var is1 = mif.intervalPanel1.setting;

            var ie = is1.IntervalE;
            var ifrom = is1.From;

            QUADETOR.Types.DateRange r;

            if (ie == ReportIntervalEnum.ALL)
            {
                r = ReadRange(mif, bw);
                if (r != null)
                {
                    timeStart = r.DateMin;
                    timeEnd = r.DateMax;
                }
                return r;
            }

            if (ie == ReportIntervalEnum.OwnRange)
            {
                timeStart = is1.DateFromR;
                timeEnd = is1.DateToR;
                return new QUADETOR.Types.DateRange(timeStart, timeEnd);
            }

            if (ifrom == QUADETOR.GUILib.IntervalSetting.IntervalFrom.Sys)
            {
                return SetRange(customEnd == DateTime.MinValue ? DateTime.Now : customEnd, is1.Interval, is1.Include, is1.IntervalCount);
            }

            if (ifrom == QUADETOR.GUILib.IntervalSetting.IntervalFrom.Custom)
            {
                return SetRange(is1.DateToR.ToLocalTime(), is1.Interval, false, is1.IntervalCount);
            }

            if (customEnd == DateTime.MinValue)
            {
                r = ReadRange(mif, bw);
                if (r != null)
                {
                    return SetRange(r.DateMax.ToLocalTime(), is1.Interval, is1.Include, is1.IntervalCount);
                }
                return null;
            }
            else
            {
                var tim = FindPrevTime(mif, bw, customEnd.ToUniversalTime());
                if (tim != DateTime.MinValue)
                {
                    return SetRange(tim.ToLocalTime(), is1.Interval, is1.Include, is1.IntervalCount);
                }
                return null;
            }
        }


        /// <summary>
        /// Reports whether the worker in pr has been asked to cancel, and sets CancelWork when it
        /// has, so later steps and the completion handler stop. With no pr it always returns false.
        /// </summary>
        bool Cancel()
        {
            if (pr != null && pr.bw.CancellationPending)
            {
                CancelWork = true;
                return true;
            }
            return false;
        }
        #endregion

    }
}
