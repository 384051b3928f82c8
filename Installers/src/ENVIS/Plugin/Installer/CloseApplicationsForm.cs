using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using log4net;
using PluginInstaller;

namespace ENVIS.Plugin.Installer
{
  /// <summary>
  /// Asks to stop the processes and services that keep the application's files in use. "Stop
  /// processes" stops every listed one and waits until they have ended, then answers Yes (the
  /// caller tries the file again); Cancel answers Cancel. A checked entry is started again when the
  /// installer closes (services only; see Form1_FormClosed).
  /// </summary>
  public class CloseApplicationsForm : XtraForm
  {
    protected static readonly ILog log = log4net.LogManager.GetLogger(typeof(CloseApplicationsForm));

    List<ProcInfo> procs;
    Form1 mForm;
    Timer timer = new Timer() { Interval = 100 };

    /// <summary>The entries stopped in this dialog that are to be started again.</summary>
    public List<ProcInfo> StopedProc = new List<ProcInfo>();

    private LabelControl lblText;
    private CheckedListBox list;
    private SimpleButton btnStop;
    private SimpleButton btnCancel;

    public CloseApplicationsForm(string caption, string text, List<ProcInfo> procs, Form1 mForm)
    {
      this.procs = procs;
      this.mForm = mForm;
      InitializeComponent();
      Text = caption;
      lblText.Text = text;
      list.Items.Clear();
      foreach (var p in procs)
        list.Items.Add(p.Application, p.Restart);
      timer.Tick += timer_Tick;
    }

    private void InitializeComponent()
    {
      this.lblText = new LabelControl();
      this.list = new CheckedListBox();
      this.btnStop = new SimpleButton();
      this.btnCancel = new SimpleButton();
      this.SuspendLayout();
      // 
      // lblText
      // 
      this.lblText.AutoSize = false;
      this.lblText.Location = new System.Drawing.Point(12, 12);
      this.lblText.Size = new System.Drawing.Size(396, 48);
      this.lblText.Name = "lblText";
      // 
      // list: checked = start again when the installer closes
      // 
      this.list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.list.CheckOnClick = true;
      this.list.Location = new System.Drawing.Point(12, 66);
      this.list.Size = new System.Drawing.Size(396, 120);
      this.list.Name = "list";
      this.list.ItemCheck += list_ItemCheck;
      // 
      // btnStop
      // 
      this.btnStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnStop.Location = new System.Drawing.Point(212, 194);
      this.btnStop.Size = new System.Drawing.Size(110, 23);
      this.btnStop.Name = "btnStop";
      this.btnStop.Text = Form1.RT.StopProcessesB;
      this.btnStop.Click += btnStop_Click;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(328, 194);
      this.btnCancel.Size = new System.Drawing.Size(80, 23);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Text = Form1.RT.Cancel;
      // 
      // CloseApplicationsForm
      // 
      this.AcceptButton = this.btnStop;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(420, 229);
      this.Controls.Add(this.lblText);
      this.Controls.Add(this.list);
      this.Controls.Add(this.btnStop);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Name = "CloseApplicationsForm";
      this.FormClosed += (s, e) => timer.Stop();
      this.ResumeLayout(false);
    }

    private void list_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      procs[e.Index].Restart = e.NewValue == CheckState.Checked;
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
      btnStop.Enabled = false;
      list.Enabled = false;
      lblText.Text = Form1.RT.WaitingForProcessesStop;
      foreach (var p in procs)
        p.Close(mForm);
      timer.Start();
    }

    /// <summary>
    /// Waits until each entry that accepted the close request has ended; those that refused are
    /// not waited for.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
      foreach (var p in procs)
      {
        if (!p.CloseErr && !p.Closed)
          return;
      }
      timer.Stop();
      foreach (var p in procs)
      {
        if (!p.CloseErr && p.Restart)
          StopedProc.Add(p);
      }
      DialogResult = DialogResult.Yes;
    }

    /// <summary>
    /// The other processes started from the application folder and the services whose executable
    /// lies there (the folder of Resources.dll, or its parent, as the installer finds its plugins).
    /// </summary>
    public static List<ProcInfo> GetProcesAndServices(Form1 form)
    {
      List<ProcInfo> ret = new List<ProcInfo>();
      string dir = Application.StartupPath;
      if (!File.Exists(Path.Combine(dir, "Resources.dll")))
        dir = Path.GetDirectoryName(dir);
      dir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

      int self = Process.GetCurrentProcess().Id;
      foreach (var proc in Process.GetProcesses())
      {
        try
        {
          if (proc.Id == self)
            continue;
          var pi = new ProcInfo(proc);
          if (pi.procesFile != null && pi.procesFile.StartsWith(dir, StringComparison.OrdinalIgnoreCase))
            ret.Add(pi);
        }
        catch (Exception)
        {
          // MainModule of a process of another bitness or user can't be read.
        }
      }

      try
      {
        foreach (var sc in ServiceController.GetServices())
        {
          try
          {
            if (sc.Status == ServiceControllerStatus.Stopped)
              continue;
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + sc.ServiceName))
            {
              string image = key?.GetValue("ImagePath") as string;
              if (image != null && image.Trim('"', ' ').StartsWith(dir, StringComparison.OrdinalIgnoreCase))
                ret.Add(new ProcInfo(sc));
            }
          }
          catch (Exception ex)
          {
            log.Error(ex);
          }
        }
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }

      return ret;
    }
  }
}
