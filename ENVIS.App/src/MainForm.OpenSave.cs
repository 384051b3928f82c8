/*
 * Opens a file-backed data source on a background worker behind a modal progress dialog, then vets
 * the result before enabling the panels: load errors and warnings, the stored groups version, and
 * the user and folder structures, which may need a login or a new admin user. Saving follows the
 * same pattern: the worker starts first, then ShowDialog runs, and its outcome is read only after
 * the dialog returns; if the file can't be opened for writing, a save-as dialog is offered. A
 * static queue of archive and object removals is drained one item at a time by a shared
 * BackgroundWorker under a lock on RemoveQ. PQ week statistics are computed on a lazily created
 * worker that drives a progress bar and then fills the PQ week panel. Smaller handlers launch the
 * DAQ module, show cursor readings for a grid row, export the PQ grid and build the main report
 * from the tree selection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using ENVIS.App;
using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using static ENVIS.Model.UniDataStore;

using ZedGraph;

using QUADETOR.Structures;
using ENVIS.Business;

using log4net;
using Meziantou.Framework.Win32;

using QUADETOR.Types;
using resX = Resources.GlobalTR;
using DevExpress.Printing.Core.PdfExport.Metafile;
using ResGraphics.Keys;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using static QUADETOR.GUILib.IntervalPanel;
using QUADETOR.GUILib.TT;

namespace ENVIS.App {
    public partial class MainForm : Form {

        /// <summary>
        /// The flag cont starts true and any refusal along the way sets it false: a load error, a
        /// declined warning, a too-new groups version, a declined beta prompt, or a failed or
        /// cancelled login. The final block then either enables the panels and fills the tree, or
        /// calls Disable.
        /// </summary>
        private void OpenFileI(string file) {
            ClearDataSource();

            SetPanels(null, false);
            panelDashboard.CloseDS();

            DownloadProgressSummary dps = new DownloadProgressSummary(100, null);
            dps.AdditionText = resX.InitializingDataSource;
            bool cont = true;
            // The worker thread takes the UI thread's culture and UI culture, so that text
            // produced during Init is formatted in the same language as the rest of the UI.
            System.Threading.Thread mThred = System.Threading.Thread.CurrentThread;
            FormProgress progressDlgI = new FormProgress(resX.InitializingDataSource, new DoWorkEventHandler(delegate (object sender, DoWorkEventArgs e) {
                Thread.CurrentThread.CurrentCulture = mThred.CurrentCulture;
                Thread.CurrentThread.CurrentUICulture = mThred.CurrentUICulture;
                BackgroundWorker worker = sender as BackgroundWorker;

                worker.ReportProgress(0, dps);

                // The previous file data source is closed on the worker before it is replaced, so
                // its file is released before the new one is initialised.
                if (dataSource is FileDataSource) {
                    (dataSource as FileDataSource).Close();
                }
                FileDataSource fdataSource = new FileDataSource(file);
                // Unsaved-change notifications update the measure caption; the handler marshals to
                // the UI thread itself, because the event may be raised from a worker.
                fdataSource.UnsavedChanged += FdataSource_UnsavedChanged;
                dataSource = fdataSource; 
                // cont is captured by the closure, written on the worker thread and read only
                // after ShowDialog below has returned.
                cont = dataSource.Init(worker);
            }));
            progressDlgI.countDown = 0;
            progressDlgI.StartPosition = FormStartPosition.CenterParent;
            progressDlgI.bw.RunWorkerAsync(new object[] { file, dps });
           
            // These UI updates run while the worker is already loading, before the modal dialog is
            // shown.
            SourceText = GetFileStr(file);
            DSName = file;
            this.Text = SourceText;
            RecentFiles.AddRecentFile(file);
            
            // ShowDialog blocks here; from this point dataSource holds the newly initialised
            // FileDataSource.
            progressDlgI.ShowDialog(this);
            progressDlgI.Dispose();

            // An error always stops the open. A warning lets the user choose Yes to continue. If
            // both are set, both boxes are shown.
            if (dataSource is FileDataSource) {
                FileDataSource fds = dataSource as FileDataSource;
                if (fds.ErrorMsg != null) {
                    AdvancedMessageBox.Show(this, fds.ErrorMsg, resX.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cont = false;
                }
                if (fds.WarningMsg != null) {
                    if (AdvancedMessageBox.Show(this, fds.WarningMsg + "\r\n" + resX.ContinueAnyway, resX.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
                        cont = false;
                    }
                }
            }

            if (cont) {
                // A groups version above 1 is refused with a request to update the software;
                // nothing further is checked.
                UniDataStoreFile uds = dataSource.DataStore as UniDataStoreFile;
                if (uds.GetGroupsVersion() > 1) {
                    AdvancedMessageBox.Show(this, resX.FileIsNewerThanSoftwarePleaseUpdateSoftware, resX.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cont = false;
                } else {
                    string[] userNames = uds.GetUserNames();
                    int UserCount = userNames.Length;
                    
                    // The beta flag decides group mode. If it is off but the file already has
                    // users, OK enables group mode for this open only, and Cancel stops the open.
                    isGroups = BetaRow.IsEnabled("Users&Groups");
                    if (!isGroups) {
                        if (UserCount > 0) {
                            string Q = string.Format(resX.File0IsUsingThe1BetaFeature, Path.GetFileName(file), resX.UsersFolders) + "\r\n" +
                                string.Format(resX.Press0ToTemporarilyEnableItForTheCurrentConnectionInThe1Application, resX.OK, "ENVIS");
                            // Each & is doubled, the Windows Forms escape for a literal ampersand,
                            // so the text isn't read as a mnemonic marker.
                            Q = Q.Replace("&", "&&");
                            if (AdvancedMessageBox.Show(this, Q, resX.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK) {
                                isGroups = true;
                            } else {
                                cont = false;
                            }
                        }
                    }
                    dockPanelTree.Text = (isGroups) ? resX.Quantities : resX.ObjectList;
                    if (isGroups) {
                        cont = false; // Yet to be known, if accept the database!
                        if (UserCount == 0) {
                            // Yes adds an admin user and assigns all unassigned records to it. No
                            // opens the file without group mode. Cancel leaves cont false, so the
                            // form is disabled.
                            DialogResult aq = AdvancedMessageBox.Show(this, string.Format(resX.TheFileDoesNotContainTheStructuresNecessaryForTheFunction0, resX.UsersFolders.Replace("&", "&&")) + " " + resX.DoYouWantToAddThem + "\r\n" +
                                resX.Note + ": " + resX.ChangesWillNotAffectExistingDataAndWillTakeEffectOnlyAfterSavingTheFile, resX.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (aq == System.Windows.Forms.DialogResult.Yes) {
                                // Add Administrator
                                string user = "admin";
                                string pass = "";
                                // The admin gets the Admin root role and membership in the Admins
                                // group; the stored hash is derived from both login and password.
                                UserInfo ui = new UserInfo { Login = user, hashPassword = UniDataStore.HashPsw(user, pass), PSWX = pass, rootRoles = new HashSet<Guid>() { UniDataStore.RoleAdminId } };
                                ui.userGroupsGUID = new HashSet<Guid>() { UniDataStore.UG_Admins };
                                // Only when AddUser succeeds do the session credentials and UserID
                                // point at the new user, and the records without a group are moved
                                // to its root.
                                if (uds.AddUser(ui, null, out UserInfo resui)) {
                                    uds.EUser = user;
                                    uds.EPsw = pass;
                                    uds.UserID = ui.ID;
                                    cont = true;
                                    uds.AddUnassignedRecordsToGroup(ui.root);
                                } else {
                                    AdvancedMessageBox.Show(this, string.Format(resX.CreateUserFailedForUser0, "admin"), resX.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            } else if (aq == DialogResult.No) {
                                isGroups = false;
                                cont = true;
                            }
                            // Select one of user or unassigned
                        } else {
                            // With exactly one user, a silent login as that user is tried first; a
                            // non-empty Guid skips the dialog. This call uses the overload that
                            // takes the password string, while the dialog loop passes a hash.
                            if (UserCount == 1) {
                                Guid uss = uds.Login(userNames[0], "");
                                if (uss != Guid.Empty) {
                                    uds.EUser = userNames[0];
                                    uds.EPsw = "";
                                    uds.UserID = uss;
                                    cont = true;
                                }
                            }
                            if (!cont) {
                                using (QUADETOR.GUILib.UserLoginForm f = new QUADETOR.GUILib.UserLoginForm(null, null, null, userNames)) {
                                    // The dialog reopens after every failed login and ends only on
                                    // a successful login or on any result other than OK; in the
                                    // latter case cont stays false.
                                    for (; ; ) {
                                        if (f.ShowDialog(this) != DialogResult.OK) break;
                                        string lpsw = f.Password;
                                        string luser = f.UserId;
                                        byte[] hash = UniDataStore.HashPsw(luser, lpsw);
                                        Guid u = uds.Login(luser, hash);
                                        if (u != Guid.Empty) {
                                            uds.EUser = luser;
                                            uds.EPsw = lpsw;
                                            uds.UserID = u;
                                            cont = true;
                                            break;
                                        } else
                                            AdvancedMessageBox.Show(this, string.Format(resX.LoginFailedForUser0, luser), resX.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Order matters: the panels are enabled before InitGuI and the tree fill. In group
            // mode a failed UpdateTree returns early, skipping the report steps below.
            if (cont) {
                SetPanels(null, true);

                InitGuI();
                // The first argument is false in report mode or when a report parameter is still
                // pending.
                panelTree.Zobraz_pristroje(!ReportMode && ReportParam == null, int.MinValue, null);
                
                if (!isGroups) {
                    ResetLimitsAll();
                } else {
                    if (!panelGroupTree.UpdateTree()) {
                        return;
                    }
                }
                if (ReportMode) {
                    panelTree.ValueListToMain();
                }
                // ReportParam is consumed once and then cleared, so a later open doesn't reopen
                // the same report.
                if (ReportParam != null) {
                    panelTree.OpenReport(ReportParam, true, false);
                    ReportParam = null;
                }
           
            } else {
                Disable();
            }
        }

        /// <summary>
        /// The event can arrive on a non-UI thread, so InvokeRequired decides between a marshalled
        /// call and a direct call.
        /// </summary>
        private void FdataSource_UnsavedChanged(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                Invoke(new Action<SmpMeasNameDB>(this.SetMeasureTxt), panelDataNavig.MeasureSelected);
            } else {
                SetMeasureTxt(panelDataNavig.MeasureSelected);
            }
        }
        
        /// <summary>
        /// For example, C:\data\m1.x gives "m1.x, C:\data"; the result is used as both the window
        /// title and SourceText.
        /// </summary>
        private string GetFileStr(string file) {
            string shotName = Path.GetFileName(file);
            string dir = Path.GetDirectoryName(file);
            return shotName + ", " + dir;
        }
        
        /// <summary>
        /// If (ShowDialog == true) user is asked about saving, else save is ALWAYS PERFORMED
        /// </summary>
        private bool SaveChanges() {
            // needed is false here, so the user gets Yes/No/Cancel.
            return SaveChanges(true, false);
        }

        /// <summary>
        /// If (needed == true) user is offered only OK/Cancel, else Yes/No/Cancel
        /// </summary>
        public bool SaveChanges(bool ShowDialog, bool needed = false) {
            // true means the caller may go on: the data was saved, there was nothing to save, or
            // the user chose No. false means Cancel, a cancelled save-as, a failed save, or an
            // exception that was logged.
            try {
                // With ShowDialog false no box appears, so dr stays Yes and the save runs without
                // asking.
                DialogResult dr = DialogResult.Yes;    // default: save

                if (dataSource != null && dataSource.CanSave && dataSource.UnsavedChanges) {
                    // Zeptam přímo...
                    string shotName = Path.GetFileName(dataSource.FileName);
                    if (ShowDialog)
                    {
                        this.Activate();
                        // Button2 is the default, which is No in Yes/No/Cancel and Cancel in
                        // OK/Cancel.
                        dr = AdvancedMessageBox.Show(this, string.Format(resX.DoYouWantToSaveChangesTo0, shotName), resX.Save, (needed)? MessageBoxButtons.OKCancel : MessageBoxButtons. YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    }
                    if (dr == DialogResult.Yes || dr == DialogResult.OK)
                    {
                        string fileName = dataSource.FileName;
                        // If the current file can't be written, the user picks another name;
                        // cancelling that dialog returns false and leaves the changes unsaved.
                        if (!CanOwerWrite(fileName))
                        {
                            SaveFileDialog sfd = new SaveFileDialog();
                            sfd.InitialDirectory = Path.GetDirectoryName(fileName);
                            sfd.FileName = Path.GetFileName(fileName);
                            sfd.Filter = ExtFilter.Cea;

                            if (sfd.ShowDialog(this) == DialogResult.OK)
                            {
                                fileName = sfd.FileName;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return SaveToFile(fileName);
                    }
                    else if (dr != DialogResult.No)
                    {
                        return false; // Cancel or X
                    }
                }
                return true;
            } catch (Exception ex) {
                log.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the file opens for read/write. If opening throws and the source is a
        /// FileDataSource, its ReadOnly flag decides; for any other source the method falls through
        /// to true.
        /// </summary>
        private bool CanOwerWrite(string fileName) {
            FileStream fs = null;
            try
            {
               // 2023-07-31
               fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
            } catch {
                if (dataSource is FileDataSource) {
                    return !(dataSource as FileDataSource).ReadOnly;    // Privately known issue of read-only check
                }
            } finally {
                // The probe stream is closed so that this handle doesn't block the save that
                // follows.
                if (fs != null && fs.CanRead) {
                    // 2023-07-31
                    fs.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// The worker does the writing; ShowDialog waits for it. A press of Stop returns false
        /// before the title is updated. A non-null additionalInfo means the data source reported
        /// failure.
        /// </summary>
        private bool SaveToFile(string fileName) {
            FormProgress progressDlgS = new FormProgress(resX.SaveToFile, new DoWorkEventHandler(this.bwSave_DoWork));
            progressDlgS.StartPosition = FormStartPosition.CenterParent;
            progressDlgS.countDown = 0;
            // The dialog itself is passed in the argument array so that bwSave_DoWork can store
            // its result in additionalInfo.
            progressDlgS.bw.RunWorkerAsync(new object[] { fileName, progressDlgS });
            progressDlgS.ShowDialog(this);
            if (progressDlgS.stopClicked) return false;
            if (dataSource is FileDataSource) {
                SourceText = GetFileStr(fileName);
                DSName = fileName;
                if (this.InvokeRequired) {
                    this.Invoke(new Action<SmpMeasNameDB>(this.SetMeasureTxt), panelDataNavig.MeasureSelected);
                } else {
                    SetMeasureTxt(panelDataNavig.MeasureSelected);
                }
            }
            if (progressDlgS.additionalInfo != null) {
                AdvancedMessageBox.Show(this, resX.FileCanTBeSaved, resX.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Runs on the worker thread. additionalInfo is null on success and "Fail" otherwise, which
        /// SaveToFile checks after the dialog closes.
        /// </summary>
        private void bwSave_DoWork(object sender, DoWorkEventArgs e) {
            object[] args = e.Argument as object[];
            DownloadProgressSummary dps = new DownloadProgressSummary(100, null);
            dps.AdditionText = resX.Saving;
            (sender as BackgroundWorker).ReportProgress(0, dps);
            (args[1] as FormProgress).additionalInfo = dataSource.SaveToFile(args[0] as string, sender as BackgroundWorker) ? null : "Fail";
        }

        private void timerGCCollect_Tick(object sender, EventArgs e) {
        }

        /// <summary>
        /// The DAQ module is expected next to the application's executable. When the facade reports
        /// a failed launch, a warning names the path it tried.
        /// </summary>
        public static void runDaq(string arguments) {
            string exe = Path.Combine(Application.StartupPath, "ENVIS.Daq.exe");
            if (!EnvisFacade.Instance.ExecuteModule(exe, arguments)) {
              AdvancedMessageBox.Show(string.Format(resX.DAQExecutionFailedFor0PleaseSetupCorrectPathInTheSetup, exe), resX.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

       

        /// <summary>
        /// Hides the uni cursor panels, shows the plain value and graph panels, and feeds them the
        /// grid's focused row through the shared KurzorData store. Any exception is only logged.
        /// </summary>
        public void ShowCursorReading(DevExpress.XtraGrid.Views.Grid.GridView view) {
            try {
                // Trochu hack: použije se funkční implementace tabu "Hodnoty" a "Diagram"a skryje se 
                // uni varianta těchto panelů
                panelCursorValueUni.Visible = false;
                panelCursorGraphUni.Visible = false;
                panelCursorValue.Visible = true;
                panelCursorGraph.Visible = true;

                // The same source id is used to store the data and to tell both panels which data
                // to show.
                UI_panels.KurzorData.setData(view.GetFocusedRow() as QuadetorStructure, (int)KurzorData.Sources.TREE_FROM_LIST);
                panelCursorValue.ShowData((int)KurzorData.Sources.TREE_FROM_LIST);
                panelCursorGraph.ShowData((int)KurzorData.Sources.TREE_FROM_LIST);
            } catch (Exception ex) {
                log.Error("Error while show record values", ex);
            }
        }

        /// <summary>
        /// This must run before the first AddRemoveOperation, or the shared worker has no DoWork
        /// handler.
        /// </summary>
        public static void SetRemWorker() {
            bwRemove.DoWork += bw_DoWorkRemove;
            bwRemove.RunWorkerCompleted += bw_RemoveCompleted;
        }

        /// <summary>
        /// This catches items queued after the loop found the queue empty but while IsBusy was
        /// still true, which AddRemoveOperation itself would not start.
        /// </summary>
        private static void bw_RemoveCompleted(object sender, RunWorkerCompletedEventArgs e) {
            lock (RemoveQ) {
                if (RemoveQ.Count > 0 && !bwRemove.IsBusy) {
                    bwRemove.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Created on first use by panelPQweek_Evaluate. Progress reporting is enabled because the
        /// statistics calculation reports progress through this worker.
        /// </summary>
        private void InitPQBW() {
            PQBW = new System.ComponentModel.BackgroundWorker();
            PQBW.WorkerReportsProgress = true;
            PQBW.DoWork += PQBW_DoWork;
            PQBW.RunWorkerCompleted += PQBW_RunWorkerCompleted;
            PQBW.ProgressChanged += PQBW_ProgressChanged;
        }

        /// <summary>
        /// Source range produces no result, so the panel gets null. MainView uses the XPO
        /// collection already loaded in the PQ or main navigator. Otherwise rows are fetched for
        /// the selected measure and archive, limited to arg.Range only for the Range type and
        /// unlimited for the rest.
        /// </summary>
        private void PQBW_DoWork(object sender, DoWorkEventArgs e) {
            SmpPqWeekPanel.EvaluateEventArgs arg = e.Argument as SmpPqWeekPanel.EvaluateEventArgs;
            int Count = 0;
            System.Collections.IEnumerable data = null;
            
            if (arg.RangeType == SmpPqWeekPanel.ERangeType.Source) {
                return;
            }
            RowCollection hold = null;
            if (arg.RangeType == SmpPqWeekPanel.ERangeType.MainView) {
                DevExpress.Xpo.XPBaseCollection coll = (arg.PQ) ? panelPQMain.dataNavigator1.collection : panelMain.dataNavigator1.collection;
                data = coll;
                Count = coll.Count;
            } else {
                DateRange range = null;
                if (arg.RangeType == SmpPqWeekPanel.ERangeType.Range) {
                    range = arg.Range;
                }
                ArchDescriptionDB arch = (arg.PQ) ? panelPQMain.dataNavigator1.arch : panelMain.dataNavigator1.arch;
                hold = dataSource.GetRows(panelDataNavig.MeasureSelected, arch, range, (object)dataSource.DefaultSession, 0, false, false, false);
                Count = hold.Count;
                data = hold;
            }
            if (data != null) {
                // The first report carries the row count as UserState, so PQBW_ProgressChanged
                // sets the bar maximum before any real progress arrives.
                PQBW.ReportProgress(0, Count);
                e.Result = ENVIS.Facade.EnvisFacade.Instance.PqWeekCalculateStatistics(data, arg.byWeeks, panelPQweek.UserSetting, pqWeek_Progress);
                // Fetched rows are released once the statistics are done; the navigator collection
                // isn't owned here and isn't disposed.
                if (hold != null)
                    hold.Dispose();
            }
        }

        /// <summary>
        /// Progress from the facade is relayed through the worker, so that it arrives in
        /// PQBW_ProgressChanged on the UI thread.
        /// </summary>
        private void pqWeek_Progress(object sender, ProgressChangedEventArgs e) {
            PQBW.ReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Progress values are compared against the maximum, so they count rows rather than
        /// percent. With max 10000 the step is 50: from position 0, a report of 30 is skipped and
        /// 51 is applied. The final value is always applied. When max is under 200 the step is 0
        /// and every increase is shown.
        /// </summary>
        private void PQBW_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            if (e.UserState is int) {
                PQProgress.Properties.Maximum = (int)e.UserState;
            }
            int max = PQProgress.Properties.Maximum;
            if (e.ProgressPercentage - PQProgress.Position > max / 200 || e.ProgressPercentage == max) {
                PQProgress.Position = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// The progress bar is dropped before the results are shown. After an error the panel gets
        /// null statistics, and in every case it is re-enabled.
        /// </summary>
        private void PQBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            PQProgress.Dispose();
            PQProgress = null;
            if (e.Error != null) {
                log.Error(e.Error.Message, e.Error);
            }
            panelPQweek.NactiData((e.Error == null) ? e.Result as QUADETOR.Structures.PqStatistics : null);
            panelPQweek.Enabled = true;
        }

        /// <summary>
        /// Runs the same path as the panel's own Evaluate event, with no sender and no explicit
        /// range.
        /// </summary>
        public void ComputeAndShowPqWeek(bool PQ, SmpPqWeekPanel.ERangeType RangeType, bool byWeek) {
            dockPanelPQWeek.Show();
            panelPQweek_Evaluate(null, new SmpPqWeekPanel.EvaluateEventArgs(PQ, RangeType, byWeek, null));
        }
        
        /// <summary>
        /// A request made while the worker is busy is ignored. The panel stays disabled until
        /// PQBW_RunWorkerCompleted re-enables it.
        /// </summary>
        private void panelPQweek_Evaluate(object sender, SmpPqWeekPanel.EvaluateEventArgs e) {
            if (PQBW == null) {
                InitPQBW();
            }
            e.PQStatusData = null;
            
            if (!PQBW.IsBusy) {
                panelPQweek.PQ = e.PQ;
                panelPQweek.RangeType = e.RangeType;
                panelPQweek.ByWeek = e.byWeeks;
                PQProgress = QUADETOR.GUILib.GridFunctions.CreateProgressBar(panelPQweek, 100);
                panelPQweek.Enabled = false; 
                PQBW.RunWorkerAsync(e);
            }
        }

        /// <summary>
        /// Exports the PQ week grid under the name "PQ Week" using the export settings from setup.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e) {
            QUADETOR.GUILib.GridFunctions.UlozGridView(panelPQweek.advBandedGridView1, "PQ Week", setup.exportConfig);
        }

        /// <summary>
        /// A double click on a date cell filters the PQ main view to seven days from that day's
        /// midnight. A cell at 14:30 gives 00:00 that day up to 00:00 seven days later.
        /// </summary>
        private void advBandedGridView1_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e) {
            if (e.Clicks == 2 && e.CellValue is DateTime) {
                DateTime day = ((DateTime)e.CellValue).Date;
                panelPQMain.setFilterTime(day, day.AddDays(7));
                dockPanelPQMain.Show();
            }
        }

        /// <summary>
        /// Can be called from any thread, because every access to the static queue locks RemoveQ.
        /// </summary>
        public static void AddRemoveOperation(WIRem RemInfo) {
            lock (RemoveQ) {
                RemoveQ.Enqueue(RemInfo);
                // The worker is started by the item that makes the queue non-empty, or again on
                // completion when items remain; later
                // items are picked up by the running loop, which reads the queue under the same
                // lock.
                if (RemoveQ.Count == 1 && !bwRemove.IsBusy) {
                    bwRemove.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Items are dequeued under the lock but processed outside it, so callers can keep queueing
        /// during a removal. Callbacks already marked finished are skipped. With no range, the
        /// archive is removed. With a range and neither arch nor CIdent set, the object is removed
        /// by date. Each item is waited on until its callback reports finished, so removals run
        /// strictly one after another.
        /// </summary>
        private static void bw_DoWorkRemove(object sender, DoWorkEventArgs e) {
            while (true)
            {
                WIRem RemInfo;
                lock (RemoveQ)
                {
                    if (RemoveQ.Count <= 0) break;
                    RemInfo = RemoveQ.Dequeue();
                }
                if (RemInfo.callback.finished)
                    continue;
                if (RemInfo.range == null)
                {
                    RemInfo.callback.asyncResult = dataSource.RemoveArchive(RemInfo.objekt, RemInfo.arch, RemInfo.CIdent, RemInfo.callback);
                }
                else if (RemInfo.arch == null && RemInfo.CIdent == null)
                {
                    RemInfo.callback.asyncResult = dataSource.RemoveObjectByDate(RemInfo                .objekt, RemInfo.range, RemInfo.callback);
                }
                while (!RemInfo.callback.finished);
            }
        }

        #region AllGUIs
        /// <summary>
        /// An empty tree selection only shows a warning. Otherwise the report is built from the
        /// selected instruments and the tree's date range; the constructed object isn't kept, so
        /// its constructor does all the work.
        /// </summary>
        public void MainReport(bool show, string settingXML, string desc, QUADETOR.GUILib.TT.Reports.MainInputForm.SaveChanges saveChanges) {
            List<SmpMeasNameDB> selected = null;
            selected = panelTree.GetSelectedObjects<SmpMeasNameDB>();
            if (selected == null || selected.Count == 0) {
                AdvancedMessageBox.Show(resX.NoInstrumentSelected, resX.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DateRange range = panelTree.GetDateRange();
            new Facade.MainReport(selected, dataSource, dockManager1, show, range, 0, settingXML, desc, saveChanges, panelTree.ValueListBack);
        }

        #endregion
    }
}
