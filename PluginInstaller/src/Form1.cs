/*
 * Runs plugin installs and uninstalls requested on the command line, then closes. The constructor
 * loads the translation and resolves the plugin and language folders, then starts a
 * BackgroundWorker. Its DoWork parses the arguments and processes uninstalls, installs and
 * language removals in that order. Each step reports progress and may stop the run. The worker
 * never touches controls directly: every prompt goes through Invoke helpers that block it until
 * the user answers. If a file operation fails and the process is not elevated, RestartAsAdmin
 * relaunches the tool with rebuilt arguments and ends this process. Processes and services stopped
 * along the way are recorded, and the ones that are services are started again when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;
using DevExpress.XtraEditors;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using PluginInstaller.Resources;

namespace PluginInstaller
{
    /// <summary>
    /// Small fixed dialog with a progress bar. Apart from closing it, the user interacts only
    /// through the dialogs that the worker raises.
    /// </summary>
    public class Form1 : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Filled by RemoveFileN from the close-applications dialog whenever a locked file forces
        /// processes or services to stop. Form1_FormClosed reads it to start services again.
        /// </summary>
        List<ProcInfo> stopedProcs = new List<ProcInfo>();
        #region start
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lbl = new DevExpress.XtraEditors.LabelControl();
            this.bw = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControl1.Location = new System.Drawing.Point(12, 12);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.DisplayFormat.FormatString = "Installing Plugins\\.\\.\\.";
            this.progressBarControl1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.progressBarControl1.Properties.ShowTitle = true;
            this.progressBarControl1.Properties.UseParentBackground = true;
            this.progressBarControl1.Size = new System.Drawing.Size(260, 18);
            this.progressBarControl1.TabIndex = 0;
            // 
            // lbl
            // 
            this.lbl.Location = new System.Drawing.Point(12, 36);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(0, 13);
            this.lbl.TabIndex = 1;
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 43);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.progressBarControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Plugin Installer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
        /// <summary>
        /// Worker created in InitializeComponent. Each progress report carries the processed item
        /// count as ProgressPercentage and the total as UserState. Cancellation is requested only
        /// from Form1_FormClosing.
        /// </summary>
        BackgroundWorker bw;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.LabelControl lbl;
        /// <summary>
        /// Set when "-A" is among the arguments, marking an already relaunched instance.
        /// RestartAsAdmin then returns at once, so the tool cannot relaunch itself in a loop.
        /// </summary>
        bool adminRun = false;
        /// <summary>
        /// Original argument array, kept so RestartAsAdmin can rebuild a command line for the
        /// elevated instance.
        /// </summary>
        string[] pars = null;
        /// <summary>
        /// Both folders are resolved once in the constructor and are read by every install and
        /// uninstall helper; GetRelativePath also shortens messages with DirPlugins.
        /// </summary>
        string DirPlugins = null;
        string DirLang = null;
        /// <summary>
        /// Thread running DoWork, captured so Form1_FormClosing can pause it while the cancel
        /// question is shown. It is null before the worker starts and after it completes.
        /// </summary>
        System.Threading.Thread bwThread = null;
        /// <summary>
        /// Builds only the controls: no translation is loaded, the folders stay null and the worker
        /// is not started.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }
        public Form1(string[] parameters)
        {
            pars = parameters;
            // Sets the UI culture on the constructing thread only, before any control or
            // translation is created.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-GB"); 
            
            InitializeComponent();
            // Must run before the next two lines, because RT is null until SetLanguage assigns it.
            SetLanguage(parameters);
            this.Text = RT.PluginInstaller;
            // The backslashes escape each dot for the custom display format, so three literal dots
            // follow the translated text, as in the designer default.
            progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPlugins + "\\.\\.\\.";

            #region Determine plugin directory
            // Example: started from C:\App next to a known host executable gives DirLang
            // C:\App\lib and DirPlugins C:\App\plugins. Started from C:\App\lib without one gives
            // DirLang C:\App\lib and DirPlugins C:\App\plugins.
            string exe = Application.StartupPath;
            if (File.Exists(exe + "\\ENVIS.exe") || File.Exists(exe + "\\AlfaEval.exe"))
            {
                DirLang = exe + "\\lib";
                DirPlugins = exe + "\\plugins";
            }
            else
            {
                string lib = Path.GetFileName(exe);
                string top = Path.GetDirectoryName(exe);
                // The comparison ignores case, so a folder named "Lib" or "LIB" is treated the
                // same way.
                if (lib.ToLower() == "lib") // je ve složce lib
                {
                    DirLang = exe;
                    DirPlugins = top + "\\plugins";
                }
                else  // Není ve složce lib
                {
                    DirLang = exe + "\\lib";
                    DirPlugins = exe + "\\plugins";
                }
            }
            #endregion

            // Reading Handle forces the window handle to exist before the worker starts, since the
            // worker's Invoke calls need one even if the form is not yet shown.
            IntPtr handle = this.Handle;
            // The same array reaches DoWork through e.Argument.
            bw.RunWorkerAsync(parameters);
        }
        /// <summary>
        /// Translation shared by every message in the tool. SetLanguage always leaves it non-null.
        /// </summary>
        public static Translation RT = null;
        /// <summary>
        /// The first argument starting with "L/" wins, so "L/de" loads translation "de". Without
        /// one, the current user's Language registry value is used if it is a string. If neither
        /// applies, or anything throws, including LoadTranslation, RT falls back to a default
        /// Translation.
        /// </summary>
        void SetLanguage(string[] parameters)
        {
            try
            {
                foreach (string p in parameters) //Parameters send by main application
                {
                    if (p.StartsWith("L/"))
                    {
                        string lang = p.Remove(0, 2);
                        RT = Translation.LoadTranslation(lang);
                        return;
                    }
                }
                {
                    // Opens the host application's key under the current user; a missing key just
                    // skips this source.
                    Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ENVIS");
                    if (rk != null)
                    {
                        object o = rk.GetValue("Language");
                        if (o is string)
                        {
                            RT = Translation.LoadTranslation((string)o);
                            return;
                        }
                    }
                }
            }
            catch (Exception) { }
            // Reached only when no explicit or registry language was loaded successfully.
            RT = new Translation();
        }
        /// <summary>
        /// Argument prefixes are checked in order: "-A", "NOMSG", "-YesToAll", "I/", "Idir/", "U/",
        /// "UL/", "L/". Anything else is taken as an archive path, such as a file dropped onto the
        /// executable. Each work phase checks CancellationPending between items only, so a cancel
        /// takes effect after the current item finishes.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Published for Form1_FormClosing, which suspends and resumes this thread around its
            // confirmation prompt.
            bwThread = System.Threading.Thread.CurrentThread;
            string[] parameters = e.Argument as string[];
            List<string> uninstall = new List<string>();
            List<string> uninstallLang = new List<string>();
            List<string> install = new List<string>();
            List<string> installLang = new List<string>();
            bool withmsg = true;

            foreach (string p in parameters)
            {
                if (p == "-A")
                {
                    adminRun = true;
                }
                else if (p == "NOMSG")
                {
                    withmsg = false;
                }
                else if (p == "-YesToAll")
                {
                    YesToAll = true;
                }
                else if (p.StartsWith("I/"))
                {
                    install.Add(p.Remove(0, 2));
                }
                else if (p.StartsWith("Idir/"))
                {
                    // An "Idir/" argument comes from RestartAsAdmin after CopyPlugs. Every
                    // top-level file in that folder is queued for install, and the folder itself
                    // is deleted in bw_RunWorkerCompleted.
                    DirToRemove = p.Remove(0, 5);
                    string[] files = Directory.GetFiles(DirToRemove);
                    foreach (string f in files)
                        install.Add(f);
                }
                else if (p.StartsWith("U/"))
                {
                    uninstall.Add(p.Remove(0, 2));
                }
                else if (p.StartsWith("UL/"))
                {
                    uninstallLang.Add(p.Remove(0, 3));
                }
                else if (p.StartsWith("L/"))
                {
                    // Do nothing, parameter for reading by main application
                }
                else // parameter didnt define by switch..ATTEMPT TO INSTALL BY DRAG AND DROP
                {
                    install.Add(p);
                }
            }
            // Total item count used as the progress maximum.
            int max = uninstall.Count + install.Count + uninstallLang.Count + installLang.Count;
            // Exit code 1 marks that work was requested, whatever the outcome.
            // bw_RunWorkerCompleted treats 0 as a run with nothing to do.
            System.Environment.ExitCode = (max > 0) ? 1 : 0;
            // Confirmation is asked only for install-only runs without NOMSG. "I/a.zip" alone
            // prompts, while "I/a.zip U/b.eplug.dll" does not. Answering Cancel ends the run as
            // cancelled.
            if (withmsg && install.Count > 0 && uninstall.Count == 0 && uninstallLang.Count == 0 && installLang.Count == 0 && !ShowMSG(install))
            {
                e.Cancel = true;
                return;
            }
            // The first report sets the bar maximum before any item is processed.
            bw.ReportProgress(0, max);
            int curPos = 0;

            #region Uninstall
            // Without a plugin folder there is nothing to uninstall. The folder is created instead
            // and the counter advances by the uninstall count, so later positions still reach max.
            if (Directory.Exists(DirPlugins))
            {
                foreach (string s in uninstall)
                {
                    if (bw.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // False means the user chose Cancel in a delete prompt, which aborts every
                    // remaining phase.
                    if (!Uninstal(s))
                    {
                        e.Cancel = true;
                        return;
                    }
                    curPos++;
                    bw.ReportProgress(curPos, max);
                }
            }
            else
            {
                CreateDir(DirPlugins);
                curPos += uninstall.Count;
                bw.ReportProgress(curPos, max);
            }
            #endregion

            #region Install
            foreach (string s in install)
            {
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Exceptions from Instal, such as an unreadable archive or a rejected entry path,
                // are turned into a continue-or-cancel prompt for that archive.
                try
                {
                    if (!Instal(s))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // OK moves on to the next archive, and the failed one still counts towards
                    // progress.
                    if (MessageBoxShow(this, string.Format(RT.SomeErrorOccuredWhileInstallingPlugin0 + "\r\n" + RT.ContinueAnyway, s) + "\r\n\r\n" + ex.Message, RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                curPos++;
                bw.ReportProgress(curPos, max);
            }
            #endregion

            #region UninstallLang
            // Language removals run only after all plugin installs have finished.
            foreach (string s in uninstallLang)
            {
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (!UninstalLang(s))
                {
                    e.Cancel = true;
                    return;
                }
                curPos++;
                bw.ReportProgress(curPos, max);
            }
            #endregion

            #region InstallLang
            // Same pattern as the plugin install loop: a false result cancels the run, and an
            // exception asks whether to continue.
            foreach (string s in installLang)
            {
                if (bw.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    if (!InstalLang(s))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    if (MessageBoxShow(this, string.Format(RT.SomeErrorOccuredWhileInstallingPlugin0 + "\r\n" + RT.ContinueAnyway, s) + "\r\n\r\n" + ex.Message, RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                curPos++;
                bw.ReportProgress(curPos, max);
            }
            #endregion
        }
        /// <summary>
        /// Runs on the UI thread. UserState must be the boxed int total, and the position is an
        /// item count, not a percentage.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarControl1.Properties.Maximum = (int)e.UserState;
            progressBarControl1.Position = e.ProgressPercentage;
        }
        /// <summary>
        /// The relaunch temp folder is deleted first, so it is removed after an error, a cancel or
        /// a success alike.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (DirToRemove != null)
            {
                RemoveDir(DirToRemove);
            }
            bwThread = null;
            // An exception escaping DoWork, for example from CreateDir, ends up here.
            if (e.Error != null)
            {
                progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsFailed;
                string errMsg = RT.InstallingPluginsFailed + "\r\n\r\n" + e.Error.Message;
                MessageBox.Show(this, errMsg, "",MessageBoxButtons.OK,MessageBoxIcon.Error);
                this.Close();
                return;
            }
            if (e.Cancelled)
            {
                progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsCanceled;
                this.Close();
                return;
            }
            progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsFinished;
            // 0 means no argument produced any work.
            if (System.Environment.ExitCode==0)
            {
                MessageBox.Show(this, RT.ThisToolIsNotIntendedForAStandaloneExecution, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, RT.InstallingPluginsFinished, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            this.Close();
        }

        /// <summary>
        /// Called from the worker. Invoke blocks until the message box closes, so ret holds the
        /// answer when it is returned. msg starts null, and concatenation treats null as empty:
        /// installing C:\x\a.zip and b.zip lists "\r\na.zip\r\nb.zip".
        /// </summary>
        private bool ShowMSG(List<string> install)
        {
            bool ret = false;
            this.Invoke((System.Windows.Forms.MethodInvoker)(() =>

            {
                string msg = null;
                foreach (string f in install)
                {
                    msg += "\r\n" + Path.GetFileName(f);
                }
                ret = System.Windows.Forms.MessageBox.Show(this, RT.AreYouSureYouWantToInstallFollowingPlugins + msg, RT.Question, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.OK;
            }
                ));
            return ret;
        }
        #region Uninstal
        /// <summary>
        /// A missing file counts as success. After a failed delete, No (skip) also counts as
        /// success, and only Cancel stops the run.
        /// </summary>
        bool UninstalLang(string lang)
        {
            string fileToDel = DirPlugins + "\\" + lang + ".Lang";
            if (!File.Exists(fileToDel)) return true;
            if (RemoveFileN(fileToDel) == DialogResult.Cancel) return false;
            return true;
        }
        /// <summary>
        /// Validates the archive, extracts it into a random folder under the user temp path and
        /// looks for .Lang files at any depth. An archive without any asks the user, and OK
        /// continues the run.
        /// </summary>
        bool InstalLang(string fileInst)
        {
            FastZip fz = new FastZip();
            string tmpDir = Path.GetTempPath() + "ENVIS\\" + Path.GetRandomFileName();
            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);
            CheckZipEntries(fileInst);
            fz.ExtractZip(fileInst, tmpDir, null);
            string[] files = Directory.GetFiles(tmpDir, "*.Lang", SearchOption.AllDirectories);
            if (files.Length <= 0)
            {
                return MessageBoxShow(this, string.Format(RT.Archive0DoesNotContainAnySupportedPlugin, fileInst), RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK;
            }
            string toDest;
            List<string> itemsToRollback = new List<string>();
            List<string> itemsToAttrib = new List<string>();
            bool isNewFile;
            bool failed = false;
            foreach (string item in files)
            {
                // Example: tmpDir C:\T\r1 and item C:\T\r1\sub\x.Lang give "\sub\x.Lang", which is
                // appended to DirLang. tmpDir has no trailing separator, so the remainder starts
                // with a backslash.
                toDest = item.Remove(0, tmpDir.Length);
                toDest = DirLang + toDest;
                if (!MoveFileN(item, toDest, out isNewFile))
                {
                    failed = true;
                    break;
                }
                itemsToAttrib.Add(toDest);
                if (isNewFile)
                    itemsToRollback.Add(toDest);
            }
            // The temp folder is removed on success and failure alike, before any rollback.
            RemoveDir(tmpDir);
            if (failed)
            {
                // Rollback deletes only files that did not exist before; files that were
                // overwritten are not restored.
                RemoveFiles(itemsToRollback);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Uninstall - vrací false, pokud se má zastavit
        /// 
        /// </summary>
        /// <param name="filePlugin"></param>
        /// <returns></returns>
        bool Uninstal(string filePlugin)
        {
            string name = Path.GetFileNameWithoutExtension(filePlugin);
            string[] files = Directory.GetFiles(DirPlugins, name + "*", SearchOption.AllDirectories);
            foreach (string f in files)
            {
                if (RemoveFileN(f) == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region Instal
        /// <summary>
        /// Retries the delete while the user answers Yes and returns OK after a successful attempt,
        /// No to skip the file, or Cancel to abort. On failure it offers to stop processes and
        /// services found by CloseApplicationsForm.GetProcesAndServices. If none are found, it
        /// first tries RestartAsAdmin, which ends this process when a relaunch starts, and then
        /// asks Yes, No or Cancel.
        /// </summary>
        DialogResult RemoveFileN(string file)
        {
            DialogResult dres = DialogResult.OK;
            do
            {
                try
                {
                    // Reset on each attempt, so a delete that succeeds after a retry returns OK
                    // instead of the previous Yes.
                    dres = DialogResult.OK;
                    System.IO.File.Delete(file);
                }
                catch (Exception ex)
                {
                    List<ProcInfo> l = CloseApplicationsForm.GetProcesAndServices(this);
                    if (l.Count > 0)
                    {
                        CloseApplicationsForm frm = new CloseApplicationsForm(RT.StopProcesses, string.Format(RT.CanNotDeleteFile0, GetRelativePath(file)) + " " + RT.ThisMayBeBecauseItIsUsedByAnotherProcess + "\r\n" + RT.DoYouWantToStopFollowingProcesses, l, this);
                        dres = ShowFormDialog(frm);
                        // Whatever the user stopped is remembered, so Form1_FormClosed can start
                        // services again.
                        stopedProcs.AddRange(frm.StopedProc);
                    }
                    else
                    {
                        RestartAsAdmin();
                        dres = MessageBoxShow(this, string.Format(RT.CanNotDeleteFile0 + " " + RT.TryAgain + "?\r\n\r\n" + ex.Message, GetRelativePath(file)), PluginInstaller.Resources.Translation.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    }
                }
            } while (dres == DialogResult.Yes);
            return dres;
        }
        /// <summary>
        /// Strips the DirPlugins prefix and leading backslashes for shorter messages. With
        /// DirPlugins C:\App\plugins, C:\App\plugins\a\b.dll becomes a\b.dll, while paths outside
        /// it are returned unchanged.
        /// </summary>
        private string GetRelativePath(string path)
        {
            if (path == null || string.IsNullOrEmpty(DirPlugins)) return path;
            return path.Replace(DirPlugins, "").TrimStart('\\');
        }

        /// <summary>
        /// Accepts an archive only if its top level holds at least one *.eplug.dll or *.Lang file,
        /// then moves every extracted file, at any depth, into DirPlugins under the same relative
        /// path. Files already present are handled by MoveFileN's prompts, and newly created files
        /// are rolled back if a move is cancelled.
        /// </summary>
        bool Instal(string fileInst)
        {
            FastZip fz = new FastZip();
            string tmpDir = System.IO.Path.GetTempPath() + "ENVIS\\" + System.IO.Path.GetRandomFileName();
            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);
            CheckZipEntries(fileInst);
            fz.ExtractZip(fileInst, tmpDir, null);
            string[] files = Directory.GetFiles(tmpDir, "*.eplug.dll", SearchOption.TopDirectoryOnly);
            string[] filesLang = Directory.GetFiles(tmpDir, "*.Lang", SearchOption.TopDirectoryOnly);
            if (filesLang.Length <= 0 && files.Length <= 0)
            {
                // OK skips this archive and continues the run, while Cancel stops it.
                return MessageBoxShow(this, string.Format(RT.Archive0DoesNotContainAnySupportedPlugin, fileInst), RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK;
            }
            string[] allFiles = Directory.GetFiles(tmpDir, "*.*", SearchOption.AllDirectories);
            string toDest, relativePath;
            List<string> itemsToRollback = new List<string>();
            List<string> okItems = new List<string>();
            bool isNewFile;
            bool failed = false;
            foreach (string item in allFiles)
            {
                relativePath = item.Remove(0, tmpDir.Length);
                // Entries under a top-level $SUBDIR$ folder go beside the plugin folder instead of
                // inside it. "\$SUBDIR$\lib\x.dll" loses its 9-character prefix and lands at
                // DirPlugins\..\lib\x.dll.
                if (relativePath.StartsWith("\\$SUBDIR$"))
                {
                    toDest = DirPlugins + "\\..\\" + relativePath.Remove(0, 9);
                }
                else
                {
                    toDest = DirPlugins + relativePath;
                }
                if (!MoveFileN(item, toDest, out isNewFile))
                {
                    failed = true;
                    break;
                }
                okItems.Add(toDest);
                if (isNewFile)
                    itemsToRollback.Add(toDest);
            }
            RemoveDir(tmpDir);
            if (failed)
            {
                RemoveFiles(itemsToRollback);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Opens the archive before extraction and throws InvalidDataException when any entry name
        /// contains a colon or has a path segment made only of dots and spaces that includes "..".
        /// "a/../b.dll" is rejected, while "a..b.dll" is accepted. Separators are normalised first,
        /// so forward and back slashes are treated alike.
        /// </summary>
        private static void CheckZipEntries(string zipFile)
        {
            using (ZipFile zf = new ZipFile(zipFile))
            {
                foreach (ZipEntry entry in zf)
                {
                    string name = entry.Name.Replace('/', '\\').TrimStart('\\');
                    if (name.IndexOf(':') >= 0)
                        throw new InvalidDataException("Invalid entry path: " + entry.Name);
                    foreach (string part in name.Split('\\'))
                    {
                        if (part.Contains("..") && part.TrimEnd(' ', '.').Length == 0)
                            throw new InvalidDataException("Invalid entry path: " + entry.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Set by "-YesToAll" or by the overwrite-all choice. Once true, existing files are
        /// overwritten without asking, and RestartAsAdmin forwards the flag.
        /// </summary>
        bool YesToAll=false;
        /// <param name="From"></param>
        /// <param name="To"></param>
        /// <returns>OK  ... true; Cancel ... false;</returns>
        bool MoveFileN(string From, string To, out bool newFile)
        {
            newFile = false;
            try
            {
                string dir = Path.GetDirectoryName(To);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                if (File.Exists(To))
                {
                    DialogResult dres;
                    if (YesToAll)
                        dres = DialogResult.Yes;
                    else
                    {
                        dres = AdvMessageBoxShow(this, string.Format(RT.File0AlreadyExistsOverwrite, GetRelativePath(To)), RT.Warning, SystemIcons.Warning, RT.Overwrite, RT.OverwriteAll, RT.Skip, RT.Cancel);
                        if (dres == DialogResult.Ignore)
                        {
                            dres = DialogResult.Yes;
                            YesToAll = true;
                        }
                    }
                    if (dres == DialogResult.Cancel)
                        return false;
                    if (dres == DialogResult.Yes)
                    {
                        // The old file must be deleted before File.Move, which cannot overwrite. A
                        // skipped delete leaves the existing file in place and still returns true.
                        dres = RemoveFileN(To);
                        if (dres == DialogResult.Cancel)
                            return false;
                        if (dres == DialogResult.No)
                            return true;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    newFile = true;
                }
                File.Move(From, To);
                // Grants the built-in Users group read and execute on every file this tool places.
                AddRules(To, WellKnownSidType.BuiltinUsersSid, FileSystemRights.ReadAndExecute);

            }
            catch (Exception ex)
            {
                RestartAsAdmin();
                DialogResult dres = MessageBoxShow(this, string.Format(PluginInstaller.Resources.Translation.CanNotAddFile0ContinueAnyway + "\r\n\r\n" + ex.Message, GetRelativePath(To)), PluginInstaller.Resources.Translation.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (dres != DialogResult.Yes)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Create directory
        /// </summary>
        /// <param name="dir">Direvtory to create</param>
        void CreateDir(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
            }
            catch (Exception ex)
            {
                RestartAsAdmin();
                throw ex;
            }
        }
        /// <summary>
        /// Delete files          
        /// </summary>
        /// <param name="files">List of files to delete</param>
        void RemoveFiles(List<string> files)
        {
            foreach (string f in files)
            {
                try
                {
                    File.Delete(f);
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Delete directory
        /// </summary>
        /// <param name="dir"></param>
        void RemoveDir(string dir)
        {
            try
            {
                Directory.Delete(dir, true);
            }
            catch (Exception) { }
        }
        /// <summary>
        ///Needed for operation with files in readony dir.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="typ">Account</param>
        /// <param name="rights">Which right we want to add</param>
        void AddRules(string file, WellKnownSidType typ, FileSystemRights rights)
        {
            FileInfo fi = new FileInfo(file); //NEVER USE SYSTEM.IO.FILE !!!!! - doesnt update SecurityDescriptor correctly !!
            FileSecurity fs = fi.GetAccessControl();
            // A null domain SID is accepted for built-in account types such as Users and
            // Administrators.
            SecurityIdentifier user = new SecurityIdentifier(typ, null);
            FileSystemAccessRule access = new FileSystemAccessRule(user, rights, AccessControlType.Allow);
            fs.AddAccessRule(access);
            fi.SetAccessControl(fs);
        }

        #endregion
        /// <summary>
        /// While the worker runs, closing is always refused. The worker thread is paused during the
        /// question so it cannot raise other dialogs at the same time. Yes only requests
        /// cancellation, which the worker notices at its next item; the form is then closed by
        /// bw_RunWorkerCompleted.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bw.IsBusy)
            {
                if (bwThread != null && bwThread.IsAlive)
                    bwThread.Suspend();
                e.Cancel = true;
                if (MessageBox.Show(this, PluginInstaller.Resources.Translation.AreYouSureYouWantToCancelInstallationUninstallation, PluginInstaller.Resources.Translation.Cancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    bw.CancelAsync();
                if (bwThread != null && bwThread.IsAlive)
                    bwThread.Resume();
            }
        }
        /// <summary>
        /// Folder passed with "Idir/". Besides being deleted when the worker completes, it makes
        /// RestartAsAdmin forward the original arguments unchanged.
        /// </summary>
        private string DirToRemove;
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Parameterless delegate used to run dialog code on the UI thread through Invoke.
        /// </summary>
        private delegate void SimpleDelegate();
        /// <summary>
        /// Shows the four-button box on the UI thread and blocks the calling worker until it
        /// closes. The result is captured through the closure.
        /// </summary>
        private DialogResult AdvMessageBoxShow(System.Windows.Forms.IWin32Window owner, string text, string caption, System.Drawing.Icon icon, string btn1, string btn2, string btn3, string btn4)
        {
            DialogResult dr = System.Windows.Forms.DialogResult.None;
            SimpleDelegate sd = delegate()
            {
                using (AdvMessageBox amb = new AdvMessageBox(caption, text, icon, btn1, btn2, btn3, btn4))
                {
                    dr = amb.ShowDialog(owner);
                }
            };

            this.Invoke(sd);
            return dr;
        }
        /// <summary>
        /// Worker-side MessageBox wrapper: Invoke runs it on the UI thread and returns the user's
        /// answer.
        /// </summary>
        private DialogResult MessageBoxShow(System.Windows.Forms.IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult dr = System.Windows.Forms.DialogResult.None;
            SimpleDelegate sd = delegate()
            {
                dr = MessageBox.Show(owner, text, caption, buttons, icon);
            };
            this.Invoke(sd);
            return dr;
        }
        /// <summary>
        /// Places the dialog centred horizontally, above the form if there is room, otherwise below
        /// it. With Left 500, Width 284, Top 300 and a 400x200 dialog, it goes to x 442, y 100. If
        /// that spot leaves the screen, the dialog is centred on the screen instead.
        /// </summary>
        private DialogResult ShowFormDialog(Form frm)
        {
            DialogResult dr = System.Windows.Forms.DialogResult.None;
            SimpleDelegate sd = delegate()
            {
                int x = this.Left + (this.Width - frm.Width) / 2;
                int y = this.Top >= frm.Height ? this.Top - frm.Height : this.Bottom;

                Rectangle screen = Screen.FromControl(this).Bounds;
                if (x >= screen.Left && x <= screen.Right - frm.Width && y >= screen.Top && y <= screen.Bottom - frm.Height)
                {
                    frm.Left = x;
                    frm.Top = y;
                }
                else frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

                dr = frm.ShowDialog(this);
            };
            this.Invoke(sd);
            return dr;
        }
        /// <summary>
        /// Calls Start only for recorded entries that carry a service; plain processes that were
        /// stopped are not started again.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var i in stopedProcs)
            {
                if (i.service != null)
                {
                    i.Start();
                }
            }
        }
        /// <summary>
        /// Does nothing if already relaunched with "-A" or already an administrator. Otherwise it
        /// starts this executable with the "runas" verb and exits this process with code 0. "NOMSG"
        /// is always added, so the new instance does not ask for confirmation again. Any failure,
        /// such as the user declining elevation, is swallowed, and the caller continues with its
        /// own prompt.
        /// </summary>
        public void RestartAsAdmin()
        {
            try
            {
                if (this.adminRun) return;
                if (IsUserAdministrator()) return;
                string prez = "-A NOMSG";
                if (YesToAll) prez += " -YesToAll";
                // Example: arguments "I/C:\x\a.zip" and "U/b.eplug.dll" become -A NOMSG
                // "Idir/<copy folder>" "U/b.eplug.dll". If copying fails, each archive is passed
                // as its own "I/" argument instead.
                if (DirToRemove == null)
                {
                    List<string> instal = new List<string>();
                    string others = null;
                    foreach (string p in pars)
                    {
                        if (p == "-A" || p == "NOMSG" || p == "-YesToAll")
                            continue;
                        if (p.StartsWith("I/"))
                        {
                            instal.Add(p.Remove(0, 2));
                        }
                        else if (p.StartsWith("U/") || p.StartsWith("UL/") || p.StartsWith("L/"))
                        {
                            others += " \"" + p + "\"";
                        }
                        else
                        {
                            instal.Add(p);
                        }
                    }
                    string d = CopyPlugs(instal);
                    if (d == null)
                    {
                        foreach (string p in instal)
                        {
                            prez += " \"I/" + p + "\"";
                        }
                    }
                    else
                    {
                        prez += " \"Idir/" + d + "\"";
                    }
                    prez += others;
                }
                else
                {
                    // With an existing "Idir/" run, every original argument is forwarded as it was
                    // given.
                    foreach (string p in pars)
                    {
                        prez += " \"" + p + "\"";
                    }
                }
                ProcessStartInfo psi = new ProcessStartInfo(Application.ExecutablePath);
                psi.Verb = "runas";
                psi.Arguments = prez;
                Process p1 = new Process();
                p1.StartInfo = psi;

                p1.Start();
                Environment.Exit(0);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Copies the archives into a new random folder under Temp, two levels above
        /// Application.CommonAppDataPath, and gives Administrators full control of each copy. It
        /// returns null for an empty list or on any failure. Two archives with the same file name
        /// make File.Copy throw, which also returns null.
        /// </summary>
        string CopyPlugs(List<string> instal)
        {
            try
            {
                if (instal.Count == 0) return null;
                string tmpDir = System.IO.Directory.GetParent(Application.CommonAppDataPath).Parent.FullName + "\\Temp\\" + Path.GetRandomFileName();
                if (!Directory.Exists(tmpDir))
                    Directory.CreateDirectory(tmpDir);
                string dest;
                foreach (string f in instal)
                {
                    dest = tmpDir + "\\" + Path.GetFileName(f);
                    File.Copy(f, dest);
                    try
                    {
                        AddRules(dest, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl);
                    }
                    catch (Exception) { }
                }
                return tmpDir;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Checks whether the current process token is in the Administrators role. Any exception
        /// counts as not an administrator.
        /// </summary>
        public bool IsUserAdministrator()
        {
            bool isAdmin;
            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }
            return isAdmin;
        }
    }



}
