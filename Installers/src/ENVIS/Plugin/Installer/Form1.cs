/*
 * Installs and removes plugin archives and language files, as directed by the command-line
 * arguments. Form1_Shown starts the background worker, which reads the arguments and works in a
 * fixed order: plugin removals, plugin archives, then language removals and language archives.
 * Each archive is extracted to a random temp folder and its files are moved into place. Dialogs
 * raised on the worker thread are shown on the UI thread through Invoke. The worker and
 * FormClosing share the wait and isClosed flags so the user can pause and cancel between steps.
 * Files that are locked lead to CloseApplicationsForm, and services stopped there are started
 * again in Form1_FormClosed. Missing rights lead to RestartAsAdmin, which relaunches the program
 * elevated and ends this one.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using log4net;
using PluginInstaller;

namespace ENVIS.Plugin.Installer
{
  public partial class Form1 : DevExpress.XtraEditors.XtraForm
  {
    protected static readonly ILog log = log4net.LogManager.GetLogger(typeof(Form1));

    /// <summary>
    /// Set by "-A", which marks an instance launched by RestartAsAdmin, so it never relaunches
    /// itself again.
    /// </summary>
    bool adminRun = false;
    string[] pars;
    string DirPlugins;
    string DirLang;
    bool YesToAll = false;
    /// <summary>
    /// Set by an "Idir/" argument: a folder of copied archives that bw_RunWorkerCompleted deletes
    /// when the run ends.
    /// </summary>
    string DirToRemove = null;
    /// <summary>
    /// Loaded once by SetLanguage in the constructor and read by both forms for every visible text.
    /// </summary>
    public static Translation RT;

    /// <summary>
    /// Collects every entry that CloseApplicationsForm reports as stopped and marked to restart,
    /// over all the dialogs shown in a run.
    /// </summary>
    List<ProcInfo> stopedProcs = new List<ProcInfo>();
    /// <summary>
    /// Written by FormClosing on the UI thread and polled by the worker after each step: isClosed
    /// stops the run, and wait holds the worker while the cancel question is open.
    /// </summary>
    bool isClosed = false;
    bool wait = false;

    private delegate void SimpleDelegate();

    #region Form1

    public Form1()
    {
      InitializeComponent();
    }

    public Form1(string[] parameters)
    {
      pars = parameters;

      // Set before InitializeComponent so the designer code runs under en-US; the visible texts
      // come from RT instead.
      System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
      InitializeComponent();
      SetLanguage(parameters);

      this.Text = RT.PluginInstaller;
      progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPlugins + @"\.\.\.";
      string currentDir = System.Windows.Forms.Application.StartupPath;
      // Startup folder holding Resources.dll means the plugins and lib folders sit beside the exe;
      // otherwise they sit one level up. CloseApplicationsForm.GetProcesAndServices uses the same
      // rule.
      if (File.Exists(currentDir + @"\Resources.dll"))
      {
        DirLang = currentDir + @"\lib";
        DirPlugins = currentDir + @"\plugins";
      }
      else
      {
        currentDir = Path.GetDirectoryName(currentDir);
        DirLang = currentDir + @"\lib";
        DirPlugins = currentDir + @"\plugins";
      }
    }

    private void Form1_Shown(object sender, EventArgs e)
    {
      bw.RunWorkerAsync();
    }

    /// <summary>
    /// An "L/&lt;name&gt;" argument wins, then the Language value under HKCU\SOFTWARE\ENVIS-2.5,
    /// then a default Translation, which is also used when loading throws.
    /// </summary>
    private void SetLanguage(string[] parameters)
    {
      try
      {
        foreach (var item in parameters)
        {
          if (item.StartsWith("L/"))
          {
            RT = Translation.LoadTranslation(item.Remove(0, 2));
            return;
          }
        }

        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ENVIS-2.5");
        if (key != null)
        {
          object values = key.GetValue("Language");
          if (values is string)
          {
            RT = Translation.LoadTranslation(values as string);
            return;
          }
        }
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }

      RT = new Translation();
    }
    #endregion

    #region bw
    /// <summary>
    /// Runs on the worker thread and returns early on cancel; e.Cancel or isClosed makes
    /// bw_RunWorkerCompleted report the run as cancelled.
    /// </summary>
    private void bw_DoWork(object sender, DoWorkEventArgs e)
    {
      List<string> instal = new List<string>();
      List<string> unInstal = new List<string>();
      List<string> installLang = new List<string>();
      List<string> unInstalLang = new List<string>();
      bool ask = true;

      foreach (var item in pars)
      {
        // Arguments without a known prefix are taken as archive paths, so "a.zip U/b.dll" installs
        // a.zip and removes b.
        if (item == "-A")
        {
          adminRun = true;
        }
        else if (item == "NOMSG")
        {
          ask = false;
        }
        else if (item == "-YesToAll")
        {
          YesToAll = true;
        }
        else if (item.StartsWith("I/"))
        {
          instal.Add(item.Remove(0, 2));
        }
        else if (item.StartsWith("Idir/"))
        {
          // An Idir/ argument replaces archive paths given one by one: every file in that folder
          // is queued for installation.
          DirToRemove = item.Remove(0, 5);
          foreach (var fileInDir in Directory.GetFiles(DirToRemove))
          {
            instal.Add(fileInDir);
          }
        }
        else if (item.StartsWith("U/"))
        {
          unInstal.Add(item.Remove(0, 2));
        }
        else if (item.StartsWith("UL/"))
        {
          unInstalLang.Add(item.Remove(0, 3));
        }
        else if (item.StartsWith("L/"))
        {
        }
        else
        {
          instal.Add(item);
        }
      }

      int count = unInstal.Count + instal.Count + unInstalLang.Count + installLang.Count;
      // Exit code 1 tells the caller that there was work to do; 0 means no archive or removal was
      // given, which bw_RunWorkerCompleted reports as a standalone start.
      System.Environment.ExitCode = count > 0 ? 1 : 0;

      // The confirmation appears only for pure installs. NOMSG, which RestartAsAdmin always
      // passes, skips it.
      if (ask && instal.Count > 0 && unInstal.Count == 0 && unInstalLang.Count == 0 && installLang.Count == 0)
      {
        if (!ShowMSG(instal))
        {
          e.Cancel = true;
          return;
        }
      }

      bw.ReportProgress(0, count);
      // Holds here while FormClosing shows its question, then leaves if the user confirmed. The
      // same check follows every later step.
      while (wait)
      {
        System.Threading.Thread.Sleep(100);
      }
      if (isClosed)
        return;

      int cnt = 0;

      // A missing plugins folder has nothing to remove: it is created and the removal steps are
      // counted as done so the bar stays in step.
      if (Directory.Exists(DirPlugins))
      {
        // Remove plugins
        foreach (var item in unInstal)
        {
          if (!Uninstal(item))
          {
            e.Cancel = true;
            return;
          }

          cnt++;
          bw.ReportProgress(cnt, count);
          while (wait)
          {
            System.Threading.Thread.Sleep(100);
          }
          if (isClosed)
            return;
        }
      }
      else
      {
        CreateDir(DirPlugins);
        cnt += unInstal.Count;
        bw.ReportProgress(cnt, count);
        while (wait)
        {
          System.Threading.Thread.Sleep(100);
        }
        if (isClosed)
          return;
      }


      // Instal plugins
      foreach (var item in instal)
      {
        try
        {
          if (!Instal(item))
          {
            e.Cancel = true;
            return;
          }
        }
        catch (Exception ex)
        {
          // An exception from one archive asks whether to go on; OK counts the archive as done and
          // moves to the next, anything else cancels the rest.
          if (MessageBoxShow(this, string.Format(RT.SomeErrorOccuredWhileInstallingPlugin0 + "\r\n" + RT.ContinueAnyway, item) + "\r\n\r\n" + ex.Message, RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
          {
            e.Cancel = true;
            return;
          }
        }

        cnt++;
        bw.ReportProgress(cnt, count);
        while (wait)
        {
          System.Threading.Thread.Sleep(100);
        }
        if (isClosed)
          return;
      }

      //---- lang

      // Remove Lang
      foreach (var item in unInstalLang)
      {
        if (!UninstalLang(item))
        {
          e.Cancel = true;
          return;
        }

        cnt++;
        bw.ReportProgress(cnt, count);
        while (wait)
        {
          System.Threading.Thread.Sleep(100);
        }
        if (isClosed)
          return;
      }


      // Instal lang
      foreach (var item in installLang)
      {
        try
        {
          if (!InstalLang(item))
          {
            e.Cancel = true;
            return;
          }
        }
        catch (Exception ex)
        {
          if (MessageBoxShow(this, string.Format(RT.SomeErrorOccuredWhileInstallingPlugin0 + "\r\n" + RT.ContinueAnyway, item) + "\r\n\r\n" + ex.Message, RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
          {
            e.Cancel = true;
            return;
          }
        }

        cnt++;
        bw.ReportProgress(cnt, count);
        while (wait)
        {
          System.Threading.Thread.Sleep(100);
        }
        if (isClosed)
          return;
      }
    }

    private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // UserState carries the total step count, so the bar reads e.g. 3 of 5 rather than a
      // percentage.
      progressBarControl1.Properties.Maximum = (int)e.UserState;
      progressBarControl1.Position = e.ProgressPercentage;
    }

    private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Runs before the result is shown so the copied archives of an elevated run are deleted even
      // on failure or cancel.
      if (DirToRemove != null)
        RemoveDir(DirToRemove);


      if (e.Error != null)
      {
        progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsFailed;
        string msg = RT.InstallingPluginsFailed + "\r\n\r\n" + e.Error.Message;
        MessageBox.Show(this, msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      else if (e.Cancelled || isClosed)
      {
        progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsCanceled;
        this.Close();
      }
      else
      {
        progressBarControl1.Properties.DisplayFormat.FormatString = RT.InstallingPluginsFinished;
        if (Environment.ExitCode == 0)
          MessageBox.Show(this, RT.ThisToolIsNotIntendedForAStandaloneExecution, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
          MessageBox.Show(this, RT.InstallingPluginsFinished, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        this.Close();
      }
    }

    /// <summary>
    /// Called from the worker, so the question is shown through Invoke and the answer read once
    /// Invoke returns. Two archives give "\r\na.zip\r\nb.zip" after the question text; msg1 starts
    /// null, which concatenation treats as empty.
    /// </summary>
    private bool ShowMSG(List<string> install)
    {
      bool ret = false;
      this.Invoke(new MethodInvoker(delegate
      {
        string msg1 = null;
        foreach (var item in install)
        {
          msg1 += "\r\n" + Path.GetFileName(item);
        }

        ret = MessageBox.Show(this, RT.AreYouSureYouWantToInstallFollowingPlugins + msg1,
          RT.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
      }));

      return ret;
    }
    #endregion

    #region Instal
    #region Instal Lang
    /// <summary>
    /// A missing language file counts as removed; only Cancel in RemoveFileN fails the step.
    /// </summary>
    private bool UninstalLang(string lang)
    {
      string fileDest = DirPlugins + @"\" + lang + ".Lang";
      if (!File.Exists(fileDest))
        return true;

      return RemoveFileN(fileDest) != DialogResult.Cancel;
    }

    private bool InstalLang(string fileInst)
    {
      ICSharpCode.SharpZipLib.Zip.FastZip zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
      string tmp = Path.GetTempPath() + @"ENVIS\" + Path.GetRandomFileName();
      if (!Directory.Exists(tmp))
        Directory.CreateDirectory(tmp);
      zip.ExtractZip(fileInst, tmp, null);

      // Language archives are searched at every depth, and each file keeps its path below the temp
      // folder under DirLang.
      string[] filesToInstal = Directory.GetFiles(tmp, "*.Lang", SearchOption.AllDirectories);

      if (filesToInstal.Length == 0)
      {
        return MessageBoxShow(this, string.Format(RT.Archive0DoesNotContainAnySupportedPlugin, fileInst),
          RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
      }

      List<string> newFilesU = new List<string>();
      List<string> filePlugsU = new List<string>();
      string fileDest;
      bool newFile;
      bool cancel = false;

      foreach (var file in filesToInstal)
      {
        fileDest = file.Remove(0, tmp.Length);
        fileDest = DirLang + fileDest;
        if (!MoveFileN(file, fileDest, out newFile))
        {
          cancel = true;
          break;
        }
        filePlugsU.Add(fileDest);

        if (newFile)
          newFilesU.Add(fileDest);
      }

      RemoveDir(tmp);

      // Rollback deletes only the files this archive created. Files it overwrote stay replaced.
      if (cancel)
      {
        RemoveFiles(newFilesU);
        return false;
      }

      return true;
    }
    #endregion
    #region Instal Plugin
    /// <summary>
    /// Removes every file under the plugins folder, at any depth, whose name starts with the
    /// plugin's name without extension; "Foo.eplug.dll" matches "Foo.eplug.dll.config" and
    /// "Foo.eplug.xml".
    /// </summary>
    private bool Uninstal(string filePlugin)
    {
      string strFile = Path.GetFileNameWithoutExtension(filePlugin);
      // Get files
      string[] files = Directory.GetFiles(DirPlugins, strFile + "*", SearchOption.AllDirectories);

      foreach (var delItem in files)
      {
        if (RemoveFileN(delItem) == DialogResult.Cancel)
          return false;
      }

      return true;
    }

    /// <summary>
    /// Retries the delete for as long as the answer is Yes. CloseApplicationsForm answers Yes once
    /// the listed entries have stopped, and the message box answers Yes for Try again. No skips the
    /// file and Cancel stops the caller.
    /// </summary>
    private DialogResult RemoveFileN(string file)
    {
      DialogResult dr;

      do
      {
        try
        {
          dr = DialogResult.OK;
          System.IO.File.Delete(file);
        }
        catch (Exception ex)
        {
          List<ProcInfo> p = CloseApplicationsForm.GetProcesAndServices(this);
          if (p.Count > 0)
            dr = ShowCloseApplicationFormDialog(p, stopedProcs, file);
          else
          {
            // Returns only when already elevated or when the relaunch fails; otherwise the process
            // ends here.
            RestartAsAdmin();
            dr = MessageBoxShow(this, string.Format(RT.CanNotDeleteFile0 + " " + RT.TryAgain + "?\r\n\r\n" + ex.Message, GetRelativePath(file)), RT.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
          }
        }
      } while (dr == DialogResult.Yes);

      return dr;
    }

    private string GetRelativePath(string path)
    {
      if (path == null || string.IsNullOrEmpty(DirPlugins))
        return path;

      // Strips the plugins folder from the path for messages: "<DirPlugins>\Sub\a.dll" becomes
      // "Sub\a.dll".
      return path.Replace(DirPlugins, "").TrimStart('\\');
    }

    private bool Instal(string fileInst)
    {
      ICSharpCode.SharpZipLib.Zip.FastZip zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
      string tmp = Path.GetTempPath() + @"ENVIS\" + Path.GetRandomFileName();
      if (!Directory.Exists(tmp))
        Directory.CreateDirectory(tmp);
      zip.ExtractZip(fileInst, tmp, null);

      // Test whether the archive contains anything to install
      string[] files = Directory.GetFiles(tmp, "*.Lang", SearchOption.TopDirectoryOnly);
      string[] files2 = Directory.GetFiles(tmp, "*.eplug.dll", SearchOption.TopDirectoryOnly);
      if (files.Length == 0 && files2.Length == 0)
      {
        return MessageBoxShow(this, string.Format(RT.Archive0DoesNotContainAnySupportedPlugin, fileInst),
          RT.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
      }

      // Apply data

      string[] filesToInstal = Directory.GetFiles(tmp, "*.*", SearchOption.AllDirectories);

      string fileDest;
      string fileDest2;
      List<string> newFilesU = new List<string>();
      List<string> filePlugsU = new List<string>();
      bool cancel = false;
      bool newFile;
      foreach (var file in filesToInstal)
      {
        fileDest2 = file.Remove(0, tmp.Length);

        // A top-level "$SUBDIR$" folder in the archive is mapped to the parent of the plugins
        // folder. The 9 removed characters are "\$SUBDIR$".
        if (fileDest2.StartsWith(@"\$SUBDIR$"))
        {
          fileDest = DirPlugins + @"\..\" + fileDest2.Remove(0, 9);
        }
        else
        {
          fileDest = DirPlugins + fileDest2;
        }

        if (!MoveFileN(file, fileDest, out newFile))
        {
          cancel = true;
          break;
        }
        filePlugsU.Add(fileDest);

        if (newFile)
          newFilesU.Add(fileDest);
      }

      RemoveDir(tmp);

      if (cancel)
      {
        RemoveFiles(newFilesU);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns false only to cancel the run. A skipped file, or a failure the user chose to accept,
    /// returns true without setting newFile, so rollback never deletes a file that was already
    /// there.
    /// </summary>
    private bool MoveFileN(string From, string To, out bool newFile)
    {
      newFile = false;

      try
      {
        string dir = Path.GetDirectoryName(To);
        if (!Directory.Exists(dir))
          Directory.CreateDirectory(dir);

        if (File.Exists(To))
        {
          DialogResult dr;

          if (YesToAll)
            dr = DialogResult.Yes;
          else
          {
            dr = AdvMessageBoxShow(this, string.Format(RT.File0AlreadyExistsOverwrite, GetRelativePath(To)), RT.Warning, System.Drawing.SystemIcons.Warning, RT.Overwrite, RT.OverwriteAll, RT.Skip, RT.Cancel);

            // The second button (Overwrite all) arrives as Ignore. It overwrites this file and
            // sets YesToAll for all later files and for any relaunch.
            if (dr == DialogResult.Ignore)
            {
              dr = DialogResult.Yes;
              YesToAll = true;
            }
          }

          if (dr == DialogResult.Cancel)
            return false;
          else if (dr == DialogResult.Yes)
          {
            dr = RemoveFileN(To);

            if (dr == DialogResult.Cancel)
              return false;

            // No from RemoveFileN means the old file could not be deleted and the user skipped it.
            // The new copy stays in temp and is deleted with it.
            if (dr == DialogResult.No)
              return true;
          }
          else
            return true;
        }
        else
          newFile = true;

        File.Move(From, To);
        // Gives the built-in Users group read and execute rights on the placed file.
        AddRules(To, WellKnownSidType.BuiltinUsersSid, FileSystemRights.ReadAndExecute);
      }
      catch (Exception ex)
      {
        // Any failure while placing a file first tries an elevated relaunch; if this process goes
        // on, the user decides between skipping the file and cancelling.
        RestartAsAdmin();

        if (MessageBoxShow(this, string.Format(RT.CanNotAddFile0ContinueAnyway + "\r\n\r\n" + ex.Message, GetRelativePath(To)),
            RT.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
          return false;
      }

      return true;
    }
    #endregion

    private void CreateDir(string dir)
    {
      try
      {
        Directory.CreateDirectory(dir);
      }
      catch (Exception ex)
      {
        RestartAsAdmin();
        // Rethrowing makes the worker end with e.Error, so the run is reported as failed.
        throw ex;
      }
    }
    private void RemoveFiles(List<string> files)
    {
      foreach (var item in files)
      {
        try
        {
          File.Delete(item);
        }
        catch (Exception ex)
        {
          log.Error(ex);
        }
      }
    }

    private void RemoveDir(string dir)
    {
      try
      {
        Directory.Delete(dir, true);
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }

    private void AddRules(string file, WellKnownSidType typ, FileSystemRights rights)
    {
      FileInfo fi = new FileInfo(file);
      System.Security.AccessControl.FileSecurity fSecurity;
      // Windows ACLs are not available here, so the file keeps the folder's rights.
      try { fSecurity = fi.GetAccessControl(); }
      catch (PlatformNotSupportedException) { return; } // Mono has no Windows ACLs: the file keeps the folder's rights
      System.Security.AccessControl.FileSystemAccessRule accessRule = new System.Security.AccessControl.FileSystemAccessRule(
                  new SecurityIdentifier(typ, null),
                  rights, AccessControlType.Allow);

      fSecurity.AddAccessRule(accessRule);
      fi.SetAccessControl(fSecurity);
    }

    /// <summary>
    /// Closing while the worker runs is always refused. Only a Yes sets isClosed, and the form
    /// closes later from bw_RunWorkerCompleted.
    /// </summary>
    private void Form1_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (bw.IsBusy)
      {
        wait = true;
        e.Cancel = true;
        if (MessageBox.Show(this, RT.AreYouSureYouWantToCancelInstallationUninstallation, RT.Cancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          isClosed = true;
        wait = false;
      }
    }

    private DialogResult AdvMessageBoxShow(IWin32Window owner, string text, string caption, System.Drawing.Icon icon, string btn1, string btn2, string btn3, string btn4)
    {
      DialogResult dr = DialogResult.None;

      // Called from the worker thread, so the dialog is built and shown on the UI thread; dr is
      // read after Invoke returns.
      SimpleDelegate del = new SimpleDelegate(delegate
      {
        using (var mb = new AdvMessageBox(caption, text, icon, btn1, btn2, btn3, btn4))
        {
          dr = mb.ShowDialog(owner);
        }
      });

      this.Invoke(del);
      return dr;
    }

    private DialogResult MessageBoxShow(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      DialogResult dr = DialogResult.None;

      SimpleDelegate del = new SimpleDelegate(delegate
      {
        dr = MessageBox.Show(owner, text, caption, buttons, icon);
      });

      this.Invoke(del);
      return dr;
    }

    private DialogResult ShowCloseApplicationFormDialog(List<ProcInfo> pi, List<ProcInfo> stopedProcs, string file)
    {
      DialogResult dr = DialogResult.None;

      SimpleDelegate del = new SimpleDelegate(delegate
      {
        CloseApplicationsForm f = new CloseApplicationsForm(RT.StopProcesses, string.Format(RT.CanNotDeleteFile0, GetRelativePath(file)) + " " + RT.ThisMayBeBecauseItIsUsedByAnotherProcess + "\r\n" + RT.DoYouWantToStopFollowingProcesses, pi, this);
        // Centered horizontally on the installer, placed above it when there is room, else below.
        // With Top 300 and a dialog 229 high, its top is 71. Positions that leave the screen fall
        // back to the screen center.
        int left = this.Left + (this.Width - f.Width) / 2;
        int top = this.Top >= f.Height ? this.Top - f.Height : this.Bottom;
        var rect = System.Windows.Forms.Screen.FromControl(this).Bounds;
        if (left < rect.Left || left > rect.Right - f.Width
          || top < rect.Top || top > rect.Bottom - f.Height)
          f.StartPosition = FormStartPosition.CenterScreen;
        else
        {
          f.Left = left;
          f.Top = top;
        }

        dr = f.ShowDialog(this);
        stopedProcs.AddRange(f.StopedProc);
      });

      this.Invoke(del);
      return dr;
    }

    /// <summary>
    /// Only services are started again; stopped processes stay stopped.
    /// </summary>
    private void Form1_FormClosed(object sender, FormClosedEventArgs e)
    {
      foreach (ProcInfo p in stopedProcs)
      {
        if (p.service != null)
          p.Start();
      }
    }

    public void RestartAsAdmin()
    {
      try
      {
        if (adminRun)
        {
          return;
        }

        if (IsUserAdministrator())
        {
          return;
        }

        // The relaunched copy gets -A so it never relaunches again, NOMSG so it skips the
        // confirmation, and -YesToAll when Overwrite all was chosen.
        string arg = "-A NOMSG";

        if (YesToAll)
          arg += " -YesToAll";

        // In the first instance, archive paths are copied to a shared folder and passed as one
        // Idir/ argument. If copying fails, they are passed as separate I/ arguments. U/, UL/ and
        // L/ arguments are passed on unchanged.
        if (DirToRemove == null)
        {
          List<string> instal = new List<string>();
          string otherArgs = null;
          foreach (var item in pars)
          {
            if (item == "-A")
              continue;
            else if (item == "NOMSG")
              continue;
            else if (item == "-YesToAll")
              continue;
            else if (item.StartsWith("I/"))
            {
              instal.Add(item.Remove(0, 2));
              continue;
            }
            else if (item.StartsWith("U/") || item.StartsWith("UL/") || item.StartsWith("L/"))
            {
              otherArgs += " \"" + item + "\"";
              continue;
            }
            else
            {
              instal.Add(item);
              continue;
            }
          }

          string newDir = CopyPlugs(instal);
          if (newDir == null)
          {
            foreach (var item in instal)
              arg += " \"I/" + item + "\"";
          }
          else
            arg += " \"Idir/" + newDir + "\"";

          arg += otherArgs;
        }
        else
        {
          foreach (var item in pars)
          {
            arg += " \"" + item + "\"";
          }
        }

        // Restart program and run it as an admin
        ProcessStartInfo ePSI = new ProcessStartInfo(System.Windows.Forms.Application.ExecutablePath) { Verb = "runas", Arguments = arg };

        Process p = new Process();
        p.StartInfo = ePSI;
        p.Start();
        Environment.Exit(0);
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }

    /// <summary>
    /// Copies each archive into a new random folder under Temp, two levels above CommonAppDataPath,
    /// and grants built-in Administrators full control on each copy. Any copy failure returns null
    /// so the caller falls back to the original paths.
    /// </summary>
    private string CopyPlugs(List<string> instal)
    {
      try
      {
        if (instal.Count == 0)
          return null;

        string newDir = Directory.GetParent(System.Windows.Forms.Application.CommonAppDataPath).Parent.FullName + @"\Temp\" + Path.GetRandomFileName();
        if (!Directory.Exists(newDir))
          Directory.CreateDirectory(newDir);

        string to;
        foreach (var item in instal)
        {
          to = newDir + @"\" + Path.GetFileName(item);
          File.Copy(item, to);
          try
          {
            AddRules(to, WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl);
          }
          catch (Exception ex)
          {
            log.Error(ex);
          }
        }

        return newDir;
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }

      return null;
    }

    /// <summary>
    /// Any error while checking the role counts as not an administrator, so the caller will try to
    /// relaunch.
    /// </summary>
    public bool IsUserAdministrator()
    {
      try
      {
        return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
      catch (Exception ex)
      {
        log.Error(ex);
        return false;
      }
    }
    #endregion
  }
}
