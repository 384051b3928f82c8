/*
 * Manages how the main window switches between data sources and how it registers itself with the
 * Windows shell. DBReConnect saves pending changes and runs the connect dialog. On success it
 * clears the old source, builds a database source and brings up the panels step by step under a
 * progress bar; on Abort it clears everything and calls Disable. InitGuI and Disable are the
 * connected and disconnected states of the toolbar and panels, and both follow ClearDataSource.
 * AssociateCea checks file associations and the Reports shell menu, and registers them if the user
 * agrees.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ENVIS.App
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gives each toolbar item an SVG icon decoded from embedded resources. Several items share
        /// one resource, and barSPanelsLayout reuses the image already decoded for barBLayout1.
        /// </summary>
        private void AddSVGIcons()
        {
            barBDashboard.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.gauge);
            barBTree.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.file_tree);
            barBGroups.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.file_tree);
            barBLog4Net.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.clipboard_alert_outline);
            barBComments.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.comment_text_outline);
            barBCursorValue.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.cursor_default_click_outline_table_tree);
            barBCursorGraph.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.cursor_default_click_outline_chart);
            barBCursorsStats.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.chart_boxplot);
            bBOpenFile.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_open_outline);
            barConnectDatabase.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.database);
            bBSave.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.content_save_outline);
            bBSaveAs.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.content_save_settings_outline);
            bBClose.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.file_remove_outline);
            barBMain.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            barBLog.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_information_outline);
            barBMProfile.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            barBSProfileUNI.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            barBMProfileUNI.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            barBHistogram.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.chart_histogram);
            barBELog.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_information_outline);
            barBMaxMin.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.format_wrap_MIN_MAX);
            barBJaltaro.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.counter);
            barBPmax.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.format_wrap_top_bottom);
            barBPQMain.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.file_check_outline);
            barBPQEvents.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_alert_outline);
            barBPQWeek.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.table_of_contents);
            barBPQOscilogram.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.current_ac);
            barBPQTrend.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.chart_bell_curve);
            barBTrend.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.chart_bell_curve);
            barBHDO.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.chart_timeline);
            barBRawData.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.current_ac);
            barBUnbalance.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.format_vertical_align_top);
            barBLayout1.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.view_2_column_outline);
            barSPanelsLayout.ImageOptions.SvgImage = barBLayout1.ImageOptions.SvgImage;
            barBLayout2.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.view_3_column_outline);
            barBLayout3.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.view_tabed_outline);
            barBLayout4.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.view_splitted_tabed_outline);
        }

        /// <summary>
        /// Probes the current skin's panel background by creating a throwaway PanelControl. A
        /// transparent result falls back to gray, so the form never gets a transparent back color.
        /// Any exception leaves the color as it was.
        /// </summary>
        private void LookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            try
            {
                var pc = new DevExpress.XtraEditors.PanelControl();
                BackColor = pc.BackColor == Color.Transparent ? Color.Gray : pc.BackColor;
                pc.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// Runs the splash screen's message loop on the background worker's thread, so
        /// Application.Run blocks this worker until the splash closes. The worker itself is handed
        /// to the splash.
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Mono's WinForms drives every window from one thread: a window made on this worker's
            // thread can take that over from the main window (it then hangs or crashes in libgdiplus),
            // so under Mono there is no splash.
            if (Type.GetType("Mono.Runtime") != null) return;
            Application.Run(new ENVIS.App.SplashScreen(sender as System.ComponentModel.BackgroundWorker, Application.ProductName, Application.ProductVersion));
        }
        /// <summary>
        /// Does nothing unless SaveChanges returns true. ConnectDbAndTest can rewrite server,
        /// database, user and the e-user credentials through ref, so the values seen before the
        /// dialog are copied first.
        /// </summary>
        internal void DBReConnect(string server, string database, string user, string password, bool autoConnect, int recID, ENVIS.Model.SmpMeasNameDB rec, string eUser, string ePsw)
        {
            if (SaveChanges())
            {
                string savePsw = password;
                // Snapshot of the previous connection. It is compared with the dialog's output to
                // decide whether the remembered entry for the old server and database is removed.
                string oldServer = server;
                string oldDatabase = database;
                string oldUser = user;

                // The result is cast to DialogResult. OK means a new connection to load, Abort
                // means no connection or a schema mismatch, and any other result leaves the
                // current source in place. An empty groupGuid means the connection has no group.
                var dr = (DialogResult)Facade.EnvisFacade.Instance.ConnectDbAndTest(Application.ProductName, Application.ProductVersion, autoConnect, ref server, ref database, ref user, 
                         ref savePsw, this, false, out Guid groupGuid, ref eUser, ref ePsw);

                DevExpress.XtraEditors.ProgressBarControl progress = null;
                try
                {
                    // Temporary progress bar, half the form's width and centered, ranging over 0
                    // to 9 with one step per load stage. On a form 1000 pixels wide it is 500 wide
                    // with Left at 250.
                    progress = new DevExpress.XtraEditors.ProgressBarControl() { Width = this.Width / 2 };
                    progress.Properties.ShowTitle = true;
                    progress.Properties.Minimum = 0;
                    progress.Properties.Maximum = 9;
                    progress.Left = (this.Width - progress.Width) / 2;
                    progress.Top = (this.Height - progress.Height) / 2;
                    this.Controls.Add(progress);
                    progress.BringToFront();
                    // Cursor.Current is set again before every step, keeping the wait cursor shown
                    // through stages that may change it.
                    Cursor.Current = Cursors.WaitCursor;
                    progress.Position = 0;
                    progress.Refresh();
                    if (dr == DialogResult.OK)
                    {
                        // A non-empty group GUID puts the window in group mode. This picks the
                        // tree caption here, and below it selects UpdateTree on the group tree
                        // instead of resetting the interval limits.
                        isGroups = groupGuid != Guid.Empty;
                        dockPanelTree.Text = isGroups ? Resources.GlobalTR.Quantities : Resources.GlobalTR.ObjectList;
                        // Clear
                        if (dataSource is Facade.FileDataSource) { dataSource.Close(); dataSource = null; }
                        ClearDataSource();
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 1;
                        progress.Refresh();
                        // The caption and source name join server and database with a backslash;
                        // server SRV and database DATA give SRV\DATA.
                        SourceText = server + "\\" + database;
                        DSName = SourceText;
                        this.Text = SourceText;

                        RecentFiles.AddRecentDB(server, database, user, eUser);
                        // Init
                        dataSource = new Facade.DBDataSource(ENVIS.Model.DataLayerHelper.DALSession);
                        dataSource.Init(null, groupGuid, eUser, ePsw);
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 2;
                        progress.Refresh();
                        // Passing true here builds the panels for a connected source; the Abort
                        // branch passes false.
                        SetPanels(null, true);
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 3;
                        progress.Refresh();
                        CheckBackUpWarning();
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 4;
                        progress.Refresh();
                        InitGuI();
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 5;
                        progress.Refresh();
                        // The first argument is true only when neither report mode nor a pending
                        // report parameter is set.
                        panelTree.Zobraz_pristroje(!ReportMode && ReportParam == null, recID, rec);
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 6;
                        progress.Refresh();
                        if (isGroups)
                        {
                            // If the group tree fails to update, the method returns at once. Steps
                            // 7 to 9, report handling and the recent-list cleanup below are
                            // skipped, but the finally block still removes the progress bar and
                            // restores the cursor.
                            if (!panelGroupTree.UpdateTree()) { return; }
                        }
                        else
                        {
                            QUADETOR.GUILib.IntervalPanel.ResetLimitsAll();
                        }
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 7;
                        progress.Refresh();
                        if (ReportMode)
                        {
                            panelTree.ValueListToMain();
                        }
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 8;
                        progress.Refresh();
                        
                        // A pending report parameter is opened once and then cleared, so a later
                        // reconnect will not open it again.
                        if (ReportParam != null)
                        {
                            panelTree.OpenReport(ReportParam, true, false);
                            ReportParam = null;
                        }
                        Cursor.Current = Cursors.WaitCursor;
                        progress.Position = 9;
                        progress.Refresh();
                    }
                    else if (dr == DialogResult.Abort)// NoConnection && Schema Mismatch
                    {
                        // Same teardown as on success, then Disable switches the window to its
                        // disconnected state instead of loading anything.
                        if (dataSource is Facade.FileDataSource) { dataSource.Close(); dataSource = null; }
                        ClearDataSource();
                        SetPanels(null, false);
                        Disable();
                    }
                    //--if conected to other than old db
                    if (!(string.IsNullOrEmpty(oldServer) || string.IsNullOrEmpty(oldDatabase)))
                    {
                        if (server != oldServer || oldDatabase != database)
                        {
                            if (string.IsNullOrEmpty(oldUser))
                            {
                                //--Remove login from registry for old server and database--
                                RecentFiles.RemoveDB(oldServer, oldDatabase);
                            }
                        }
                    }
                }
                finally
                {
                    // The null check covers the case where creating the progress bar itself threw;
                    // the cursor is restored on every exit path.
                    progress?.Dispose();
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// Warns only when backUpWarning is non-zero and the database is older than that many days.
        /// With 30, a database created 10 days ago gets no warning. One created 40 days ago whose
        /// last backup was 35 days ago gets a message showing 35. If that backup was 20 days ago,
        /// there is no message.
        /// </summary>
        private void CheckBackUpWarning()
        {
            if (setup.backUpWarning == 0) { return; }
            QUADETOR.SMO.DbInformation info = ENVIS.Business.ServiceFacade.instance.getDbInformation();
            TimeSpan diff = DateTime.Now - info.createDate;
            if (diff.TotalDays <= setup.backUpWarning) { return; }
            string message = null;
            DateTime backUpTime = info.lastBackupTime;
            // MinValue or the invalid-time marker is taken to mean that no backup was ever
            // recorded.
            if (backUpTime == DateTime.MinValue || backUpTime == QUADETOR.Types.QUADETORTime.QuadetorInvalidTime)
            {
                message = Resources.GlobalTR.DatabaseWasnTBackedUpYetBackupDatabase;
            }
            else
            {
                diff = DateTime.Now - backUpTime;
                if (diff.TotalDays > setup.backUpWarning)
                {
                    // The "0" format rounds the day count to a whole number, so 35.6 days is shown
                    // as 36.
                    message = string.Format(Resources.GlobalTR.DatabaseWasnTBackedUpFor0DaysBackupDatabase, diff.TotalDays.ToString("0"));
                }
            }
            if (message != null)
            {
                var res = QUADETOR.GUILib.AdvancedMessageBox.ShowIfCheck(this, Resources.GlobalTR.Warning, message, MessageBoxIcon.Warning, "BackUp_Database_Warning", true,
                    DialogResult.OK, Resources.GlobalTR.Backup, DialogResult.Cancel, Resources.GlobalTR.Continue);
                // OK is the Backup button and starts a backup at once. Cancel is the Continue
                // button and goes on without one.
                if (res == DialogResult.OK)
                {
                    BackUp();
                }
            }
        }
        /// <summary>
        /// Disconnected state, the opposite of InitGuI. It resets the default data-layer session,
        /// clears the caption, navigation and extra panels, disables both trees and hides the
        /// database tools. It then shows the dashboard with the recent list and starts wRecent.
        /// </summary>
        private void Disable()
        {
            selRecsID = null; //--Vyber nebudeme resit v disconected state

            ENVIS.Model.DataLayerHelper.DefaultSessionInit();

            barStaticItem1.Caption = null;
            Text = DefaultText;
            panelDataNavig.clearDataNavig();
            ClearAdvPanels();
            //--disable panels
            panelTree.Disable();
            panelGroupTree.Disable();
            bBStatistics.Enabled = false;

            bBImport.Enabled = false;
            bBImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bBSave.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bBBackUp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bbCheckDB.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bbDiagnoseDB.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bsiShrink.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bbDeviceLog.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bBSaveAs.Enabled = false;
            bBClose.Enabled = false;
            bBStatistics.Enabled = false;
            barPopupInterval.Enabled = false; 

            barSubItemReport.Enabled = false;

            // The dashboard drops the closed source first, so the recent list refreshed next is
            // what it shows.
            panelDashboard.CloseDS();
            SetNavBarRecent(panelDashboard.nbgRecentOpened, RecentFiles);
            wRecent?.Start();
            dockPanelDashboard.Show();
        }
        /// <summary>
        /// Connected state. It reads dataSource's type and its CanSave and CanBackUp flags, so it
        /// runs only after the new source is assigned.
        /// </summary>
        private void InitGuI()
        {
            barStaticItem1.Caption = null;
            panelTree.Enabled = true;
            panelGroupTree.Enabled = true;
            bBStatistics.Enabled = true;

            panelDataNavig.clearDataNavig();
            panelCursorGraph.Clear();
            panelCursorValue.Clear();
            ClearAdvPanels();

            // Import is hidden for file sources and shown for any other source. The check,
            // diagnose, online, device-log and shrink items appear only for a database source.
            bBImport.Visibility = dataSource is Facade.FileDataSource ? DevExpress.XtraBars.BarItemVisibility.Never : DevExpress.XtraBars.BarItemVisibility.Always;
            bBSave.Visibility = dataSource.CanSave ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bBBackUp.Visibility = dataSource.CanBackUp ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bbCheckDB.Visibility = dataSource is Facade.DBDataSource ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bbDiagnoseDB.Visibility = dataSource is Facade.DBDataSource ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bbSetDBtoOnline.Visibility = dataSource is Facade.DBDataSource ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bbDeviceLog.Visibility = dataSource is Facade.DBDataSource ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            bsiShrink.Visibility = dataSource is Facade.DBDataSource ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            bBImport.Enabled = true;
            bBSaveAs.Enabled = true;
            bBClose.Enabled = true;
            bBStatistics.Enabled = true;
            barPopupInterval.Enabled = true;

            if (dataSource != null)
            {
                // Close and content captions come from the source, so file and database sources
                // label these buttons differently.
                bBClose.Caption = dataSource.TxtClose;
                bBStatistics.Caption = dataSource.TxtContent;
            }
            barSubItemReport.Enabled = true;

            panelDashboard.OpenDS(dockPanelTree.Text);
            // The timer started in Disable is stopped once a source is open.
            wRecent?.Stop();
            dockPanelDashboard.Show();
        }
        /// <summary>
        /// Detaches every grid and panel from its data by handing it the same object-typed null,
        /// and forgets the selected record IDs. The source itself is not closed here.
        /// </summary>
        private void ClearDataSource()
        {
            selRecsID = null;
            object l = null;
            panelComments1.Clear();
            panelArcJaltaro.gridJALTARO.DataSource = l;
            panelLog.gridLOG.DataSource = l;
            panelMain.gridMAIN.DataSource = l;
            panelPQEvents.gridPQEVENT.DataSource = l;
            panelPQMain.gridPQMAIN.DataSource = l;
            panelSProfile.gridPROFILY.DataSource = l;
            panelMProfile.gridPROFILY.DataSource = l;
            panelPQWave.SetDataSource(l);
            panelPmax.SetDataSource(l);
            panelPQEventTrend.SetDataSource(l);

            panelSMZMain.SetDataSource(l);
            panelSMZMProfile.SetDataSource(l);
            panelSMZSProfile.SetDataSource(l);
            panelSMZJaltaro.gridJALTARO.DataSource = l;

            panelSml.SetDataSource(l);
            panelNovar.SetDataSource(l);
            panelPA33.SetDataSource(l);
            panelNRC.SetDataSource(l);
            panelSMD.SetDataSource(l);
            panelHDO.SetDataSource(l);
            panelRawWave.SetDataSource(l);

            panelUni.SetDataSource(l);
            panelUniJaltaro.SetDataSource(l);
            panelUniLog.SetDataSource(l);
            panelUniELog.SetDataSource(l);
            panelUniSprofile.SetDataSource(l);
            panelUniMprofile.SetDataSource(l);
            panelUniMaxMin.SetDataSource(l);

            // Cursor statistics are reset with no data and a zero count.
            panelCursorsStats.SetData(null, null, 0);
        }
        /// <summary>
        /// Prompts only when something is missing. The cases are: .cea does not open with this
        /// executable; the upgrade tool or plugin installer sits next to it but .frm or .eplug
        /// opens something else; or the Reports shell menu is absent. Each check is a
        /// case-insensitive substring test on the stored command, so a command that quotes the path
        /// and appends arguments still counts as associated.
        /// </summary>
        private void AssociateCea()
        {
            try
            {
                string envisPath = Application.ExecutablePath;
                string envisApp = QUADETOR.Types.Association.GetAssociatedApplication(".cea");
                bool ceaAssociated = !string.IsNullOrEmpty(envisApp) && envisApp.ToLower().Contains(envisPath.ToLower());

                string envisUpgToolPath = System.IO.Path.GetDirectoryName(envisPath) + "\\UpgradeFirmwareTool.exe";
                // Starts true, so when the tool file does not exist, its association never forces
                // the prompt.
                bool isEnvisUpgToolPath = true;
                string envisUpgToolApp = null;

                bool ut = System.IO.File.Exists(envisUpgToolPath);
                if (ut)
                {
                    envisUpgToolApp = QUADETOR.Types.Association.GetAssociatedApplication(".frm");
                    isEnvisUpgToolPath = !string.IsNullOrEmpty(envisUpgToolApp) && envisUpgToolApp.ToLower().Contains(envisUpgToolPath.ToLower());
                }

                string envisPluginInstPath = System.IO.Path.GetDirectoryName(envisPath) + "\\Prerequisities.Installer.exe";
                bool isEnvisPluginInstPath = System.IO.File.Exists(envisPluginInstPath);
                bool isEnvisPluginPath = true;
                string envisPluginInstApp = null;

                if (isEnvisPluginInstPath)
                {
                    envisPluginInstApp = QUADETOR.Types.Association.GetAssociatedApplication(".eplug");
                    isEnvisPluginPath = !string.IsNullOrEmpty(envisPluginInstApp) && envisPluginInstApp.ToLower().Contains(envisPluginInstPath.ToLower());
                }
                bool menu = ExistMenu();
                if (!(ceaAssociated && isEnvisUpgToolPath && isEnvisPluginPath && menu))
                {
                    string text = string.Format(Resources.GlobalTR.FileExtensionsCeaAndFrmAreNotAssociatedWithThis0ApplicationAssociate, Application.ProductName);
                    using (var per = new QUADETOR.GUILib.AdvancedMessageBox(Resources.GlobalTR.AssociateFile, text, MessageBoxIcon.Question, true, MessageBoxButtons.OKCancel))
                    {
                        // The prompt is shown through ShowIfCheck under the key "Asociate", and
                        // the registrations run only when the user answers OK.
                        if (per.ShowIfCheck(this, "Asociate") && per.DialogResult == DialogResult.OK)
                        {
                            // Every registration result is folded in with the non-short-circuiting
                            // &=, so all registrations are still attempted and any single failure
                            // produces the error message.
                            bool suc = QUADETOR.Types.Association.AssociateApplication(".cea", "cea_File", QUADETOR.Types.ExtName.Cea, null, envisPath);
                            if (ut)
                            {
                                suc &= QUADETOR.Types.Association.AssociateApplication(".frm", "frm_File", "Firmware file", null, envisUpgToolPath);
                            }
                            if (isEnvisPluginInstPath)
                            {
                                suc &= QUADETOR.Types.Association.AssociateApplication(".eplug", "eplug_File", Application.ProductName + "plugin file", null, envisPluginInstPath);
                            }
                            suc &= CreateWinMenu(envisPath);
                            if (!suc)
                            {
                                QUADETOR.GUILib.AdvancedMessageBox.Show(this, Resources.GlobalTR.CanTAssociateFile, Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, so association problems never stop the
                // caller.
                log.Error("Error in AssociateCea", e);
            }
        }
        /// <summary>
        /// The Reports verb counts as present when its key opens under the current user's classes.
        /// A registry error is logged and counts as absent, which makes AssociateCea prompt.
        /// </summary>
        private bool ExistMenu()
        {
            try
            {
                using (var shellKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\cea_File\Shell\Reports"))
                {
                    return shellKey != null;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }

        }
        /// <summary>
        /// Writes a per-user Reports verb for cea_File, using the executable as its icon. The
        /// command passes the clicked file prefixed with FILE: plus a REPORT argument, so X.cea
        /// becomes "exe path" "FILE:X.cea" "REPORT". It returns false and logs on any error.
        /// </summary>
        public static bool CreateWinMenu(string envisPath)
        {
            try
            {
                var folder = System.IO.Path.GetDirectoryName(envisPath);
                using (var shellKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes\cea_File\Shell\Reports"))
                {
                    shellKey.SetValue("Icon", envisPath);

                    // create the 'command' sub key under the shell key
                    // REPORT => OTEVRIT REZIM REPORT
                    using (var commandKey = shellKey.CreateSubKey("Command"))
                    {
                        commandKey.SetValue(null, "\"" + envisPath + "\" \"FILE:%1\" \"REPORT\"");
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Backs up the database named in the data layer over the current source's default session,
        /// so a source must be open.
        /// </summary>
        private void BackUp()
        {
            (Facade.EnvisFacade.Instance as Facade.EnvisFacade).BackUpDB(this, ENVIS.Model.DataLayerHelper.databaseName, dataSource.DefaultSession as DevExpress.Xpo.Session);
        }

        /// <summary>
        /// Proceeds only if SaveChanges allows it. A given name is opened directly. With null, a
        /// dialog filtered to the cea extension asks for the file, and Cancel does nothing.
        /// </summary>
        internal void OpenFile(string FileName)
        {
            if (SaveChanges())
            {
                if (FileName != null)
                {
                    OpenFileI(FileName);
                    return;
                }
                using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
                {
                    dlg.Filter = QUADETOR.Types.ExtFilter.Cea;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        OpenFileI(dlg.FileName);
                    }
                }
            }
        }
    }
}
