/*
 * Installs or removes the ENVIS.Online Windows service from a small window, running the work on a
 * background worker and logging each step into a list box. On load it works out where the service
 * executable should be. If "-u" is among the arguments it removes the service; otherwise it makes
 * sure MSMQ is present, asks before reinstalling an existing service, then registers and starts
 * it. Worker-thread code writes through ReportStatus, which hands the text to the UI thread. The
 * fields MSMQsucces, RestartOnline and timeout carry results from one step to the next. A negative
 * timeout after a failure leaves the close button without a countdown; otherwise the form closes
 * itself.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Messaging;
using System.Collections.Specialized;
using DevExpress.XtraEditors;

namespace ENVIS.Online.Installer
{
    public partial class Form1 : DevExpress.XtraEditors.XtraForm
    {
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created afresh in each InstallMSMQ call; its ExitCode is read only after Install
        /// returns.
        /// </summary>
        MSMQInstall.Instalator inst;
        /// <summary>
        /// Seconds until the form closes itself once work ends; failures set it to -1 so no
        /// countdown starts, and a finished uninstall forces it to 1.
        /// </summary>
        int timeout = 15;
        /// <summary>
        /// Filled in by Form1_Load before the worker starts; InstallService stops if no file exists
        /// at this path.
        /// </summary>
        string pathtoEnvisOnline = "";
        /// <summary>
        /// Set to true only by CheckMSMQ or InstallMSMQ; Install goes on to the service steps only
        /// when it is true.
        /// </summary>
        bool MSMQsucces = false;
        string ServiceName = "ENVIS.Online";
        /// <summary>
        /// Set when the MSMQ installer reports success and cleared after a successful uninstall in
        /// CheckService; when the user declines a reinstall, Install uses it to restart the
        /// existing service.
        /// </summary>
        bool RestartOnline = false;
        /// <summary>
        /// Form1_Load attaches either the install handlers or the uninstall handlers to this
        /// worker, never both.
        /// </summary>
        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

        #region Methods

        /// <summary>
        /// The queue lookup only probes whether the MSMQ API works, and its result is discarded;
        /// any exception is taken to mean MSMQ is missing and starts InstallMSMQ.
        /// </summary>
        private bool CheckMSMQ()
        {
            try
            {
                ReportStatus("Verifying MSMQ support.");
                MessageQueue.Exists(@".\Private$\QUADETOR_ENVIS_Online_Service");
                ReportStatus("MSMQ support installed.");
                MSMQsucces = true;
            }
            catch 
            {
                InstallMSMQ();
            }
            return MSMQsucces;
        }

        /// <summary>
        /// Runs the installer with an empty state dictionary and maps ExitCode to a status line.
        /// Both -3 (runtime already loadable) and -10 (setup tool was run) count as success and set
        /// RestartOnline. Codes -4, -5, -6 and any other value leave MSMQsucces false, so Install
        /// skips the service steps.
        /// </summary>
        private void InstallMSMQ()
        {
            ReportStatus("Installing MSMQ support");
            inst = new MSMQInstall.Instalator();
            Hashtable d = new System.Collections.Hashtable();
            int e = 0;
            inst.Install(d);
            e = inst.ExitCode;
            switch (e)
            {
                case -3:
                    ReportStatus("MSMQ support installed.");
                    MSMQsucces = true;
                    RestartOnline = true;
                    break;

                case -4:
                    ReportStatus("MSMQ not supported.");
                    break;

                case -5:
                    ReportStatus("Failed to get OS version information. Contact support-");
                    break;

                case -6:
                    ReportStatus("Failed to initialize MSMQ installation process. Contact support.");
                    break;

                case -10:
                    ReportStatus("MSMQ support installed.");
                    MSMQsucces = true;
                    RestartOnline = true;
                    break;

                default:
                    ReportStatus(string.Format("MSMQ instalation exited with code {0}. Contact support.", e));
                    break;
            }
        }

        /// <summary>
        /// Returns true when the caller should go on to install. For an existing service the user
        /// answers a modal Yes/No box: Yes removes the service first and fails if that removal
        /// fails, No returns false, so Install may only restart the existing service.
        /// </summary>
        private bool CheckService()
        {
            if (ServiceExists() == true)
            {
                ReportStatus(ServiceName + " is already installed.");
                DialogResult answer;
                answer = MessageBox.Show(ServiceName + " service is already installed. Would you like to re-install it?", ServiceName + " service exists.", MessageBoxButtons.YesNo);
                if (answer == System.Windows.Forms.DialogResult.Yes)
                {
                    if (UninstallService() == false)
                    {
                        ReportStatus(string.Format("Failed to uninstall {0}. Contact support.", ServiceName));
                        return false;
                    }
                    else
                        RestartOnline = false;
                }
                else
                    return false;
            }
            else
                ReportStatus(ServiceName + " is not installed. Installing...");
            return true;
        }

        /// <summary>
        /// Compares names with ordinal, case-sensitive string equality, so a service whose name
        /// differs only in case is not found.
        /// </summary>
        private bool ServiceExists()
        {
            ReportStatus("Locating " + ServiceName + ".");
            ServiceController[] services = ServiceController.GetServices();
            if (services == null)
                return false;

            foreach (ServiceController service in services)
                if (service.ServiceName == ServiceName)
                    return true;

            return false;
        }

        delegate void VoidDelegate();

        /// <summary>
        /// When called from the worker thread it re-invokes itself on the button's thread before
        /// changing the text.
        /// </summary>
        private void SetBtnTime()
        {
            if (BTN_close.InvokeRequired) BTN_close.Invoke(new VoidDelegate(SetBtnTime));

            else
            {
                BTN_close.Text = "Close (" + timeout + ")";
            }
        }

        /// <summary>
        /// Removes the service through a ServiceInstaller given only the name and an empty context.
        /// On error it logs the inner exception's message when there is one, and sets timeout to -1
        /// so the window stays open for reading.
        /// </summary>
        private bool UninstallService()
        {
            try
            {
                ReportStatus("Removing " + ServiceName + "...");
                ServiceInstaller u = new ServiceInstaller();
                InstallContext w = new InstallContext();
                u.Context = w;
                u.ServiceName = ServiceName;
                u.Uninstall(null);
                ReportStatus(ServiceName + " was removed.");
                return true;
            }
            catch (Exception m)
            {
                if (m.InnerException != null)
                {
                    ReportStatus(m.InnerException.Message);

                }
                else
                    ReportStatus(m.Message);
                this.timeout = -1;
                return false;
            }
        }

        private void SCCommited(object sender, InstallEventArgs e)
        {

        }

        /// <summary>
        /// Registers the executable as an automatic LocalSystem service (the account comes from the
        /// parent ServiceProcessInstaller), sets recovery actions, then starts it and waits. The
        /// "/assemblypath=" parameter tells the installer which binary the service runs. Any
        /// exception shows a message box, is logged twice, sets timeout to -1 and returns false.
        /// </summary>
        private bool InstallService()
        {
            try
            {
                ServiceProcessInstaller l = new ServiceProcessInstaller();
                l.Account = ServiceAccount.LocalSystem;
                ServiceInstaller installer = new ServiceInstaller();
                InstallContext context = new InstallContext();
                string[] op = new string[1] { "/assemblypath=" + pathtoEnvisOnline };
                // The check comes before anything is registered, so a missing binary leaves the
                // system unchanged.
                if (!System.IO.File.Exists(pathtoEnvisOnline))
                {
                    ReportStatus(ServiceName + " binnary file not found.");
                    return false;
                }
                context = new InstallContext("", op);
                installer.Context = context;
                installer.Committed += new InstallEventHandler(SCCommited);

                installer.DisplayName = ServiceName;
                installer.Description = ServiceName + " service for automatic data acquisition.";
                installer.ServiceName = ServiceName;
                installer.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
                installer.Parent = l;
                ListDictionary d = new ListDictionary();
                installer.Install(d);

               

                // Asks sc to restart the service 60000 ms after each of the first two failures and
                // to reset the failure count after 1800 seconds; errors starting sc are swallowed
                // and installation still counts as successful.
                try
                {
                    using (Process process2 = new Process())
                    {
                        ProcessStartInfo psi = process2.StartInfo;
                        psi.FileName = "sc";
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        psi.Arguments = string.Format("failure \"{0}\" actions= restart/60000/restart/60000// reset= 1800", ServiceName);
                        process2.Start();
                        process2.WaitForExit();
                    }
                }
                catch
                {
                }
                ReportStatus(ServiceName + " succesfully installed.");

                //START//
                ServiceController sc = new ServiceController(ServiceName);
                ReportStatus("Launching " + ServiceName + "...");
                if (sc != null)
                {


                    // Start is requested only when the service is neither running nor starting;
                    // the loop then refreshes until Running and throws if the service falls back
                    // to Stopped.
                    if ((sc.Status != ServiceControllerStatus.Running) && (sc.Status != ServiceControllerStatus.StartPending))
                        sc.Start();
                    while (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Refresh();
                        if (sc.Status == ServiceControllerStatus.Stopped)
                            throw new InvalidOperationException(ServiceName + " stopped during startup.");
                        Application.DoEvents();
                    }
                    ReportStatus(ServiceName + " is running.");
                }

                //END//

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                ReportStatus(e.ToString());
                ReportStatus(e.Message);
                this.timeout = -1;
                return false;
            }
        }

        /// <summary>
        /// launching installation process
        /// </summary>       
        private void Form1_Load(object sender, EventArgs e)
        {
            var args = Environment.GetCommandLineArgs();
            // The executable is looked for in a "lib" folder beside the installer's own folder: a
            // startup path C:\App\bin, cut at its last backslash, gives
            // C:\App\lib\ENVIS.Online.exe.
            pathtoEnvisOnline = System.Windows.Forms.Application.StartupPath;
            pathtoEnvisOnline = pathtoEnvisOnline.Substring(0, pathtoEnvisOnline.LastIndexOf("\\"));
            pathtoEnvisOnline += "\\lib\\" + ServiceName + ".exe";

            // The first argument is the program path, so in practice only a separate "-u" argument
            // switches to uninstall mode.
            bool uninstall = false;
            foreach (string s in args)
            {
                if (s == "-u")
                {
                    uninstall = true;
                }
            }
            if (uninstall)
            {
                bw.DoWork += Uninstall;
                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted2);
                bw.RunWorkerAsync();
            }
            else
            {
                bw.DoWork += Install;
                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Makes the close button visible; for a non-negative timeout it shows the count and starts
        /// the one-second timer, while a negative one shows a plain Close so the log can be read.
        /// </summary>
        private void ShowBtnAndStartCountdown()
        {
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(ShowBtnAndStartCountdown));
            else
            {
                BTN_close.Visible = true;

                if (timeout < 0)
                {
                    BTN_close.Text = "Close";
                }
                else
                {
                    BTN_close.Text = "Close (" + timeout + ")";
                    timer1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Forcing 1 overrides the -1 set by a failed uninstall, so the window closes on the first
        /// timer tick.
        /// </summary>
        private void bw_RunWorkerCompleted2(object sender, RunWorkerCompletedEventArgs e)
        {
            timeout = 1;
            ShowBtnAndStartCountdown();
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowBtnAndStartCountdown();
        }

        private void Uninstall(object sender, EventArgs e)
        {
            if (ServiceExists())
            {
                UninstallService();
            }
        }

        /// <summary>
        /// Worker body for installation. If the user declined a reinstall but MSMQ was installed
        /// now, the existing service is stopped (5 s wait) and started (10 s wait); WaitForStatus
        /// throws on timeout, and that is only logged. The final line is written on every path.
        /// </summary>
        private void Install(object sender, EventArgs e)
        {
            CheckMSMQ();
            if (MSMQsucces == true)
            {
                if (CheckService())
                {

                    if (InstallService())
                    {
                        Succesfull();
                    }
                }
                else if (RestartOnline)
                {
                    ReportStatus("Restarting " + ServiceName + "...");
                    try
                    {
                        ServiceController sc = new ServiceController(ServiceName);
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5));
                        sc.Start();
                        ReportStatus("Starting " + ServiceName + "...");
                        sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                        ReportStatus(ServiceName + "is running");
                    }
                    catch (Exception ce)
                    {
                        ReportStatus("Error while restarting ");
                        ReportStatus(ce.Message);
                    }
                }
            }
            ReportStatus("Client application will restart...");
        }

        private void Succesfull()
        {

        }
        #endregion

        #region ControlEvents

        delegate void delegat(string text);
        /// <summary>
        /// The worker thread calls this; Invoke is synchronous, so lines reach the list box in call
        /// order.
        /// </summary>
        private void ReportStatus(string text)
        {
            if (this.InvokeRequired)
            {
                delegat d = new delegat(ReportStatus);
                this.Invoke(d, new object[] { text });
            }
            else
                listBox1.Items.Add(text);
        }

        /// <summary>
        /// The text shows the value before the decrement: starting from 15, the first tick shows 15
        /// and leaves 14, and the form closes on the fifteenth tick, when it reaches 0.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            SetBtnTime();
            timeout--;
            if (timeout == 0)
                this.Close();
        }

        private void BTN_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
