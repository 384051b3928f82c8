/*
 * Installs or removes the ENVIS.Online 2.5 Windows service, logging each step to the list box.
 * Form1_Load picks the mode from the command line and hands the work to a BackgroundWorker. An
 * install run makes sure MSMQ is usable, installing it if needed, then handles an existing service
 * and registers, configures and starts a new one. Worker code reaches the UI only through
 * ReportStatus, SetBtnTime and ShowBtnAndStartCountdown, which marshal to the UI thread. The
 * shared timeout field drives the close button after the worker finishes: a positive count starts
 * an auto-close countdown, while the -1 left by a failed step shows a plain Close button.
 */
using System;
using MSMQ.Installer;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Messaging;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ENVIS.Online.Installer
{
    public partial class Form1 : XtraForm
    {
        private Instalator inst;
        /// <summary>
        /// Set true when the MSMQ probe succeeds or the MSMQ installer returns a success code;
        /// Install does nothing further unless it is true.
        /// </summary>
        private bool MSMQsucces;
        /// <summary>
        /// Seconds left before the form closes itself; -1 means no countdown.
        /// </summary>
        private int timeout = 15;
        /// <summary>
        /// Filled in by Form1_Load before the worker starts; this executable is what gets
        /// registered as the service.
        /// </summary>
        private String pathtoEnvisOnline = "";
        /// <summary>
        /// Used unchanged as the lookup name, the installed service name, the display name and the
        /// sc argument, so they all match.
        /// </summary>
        private String ServiceName = "ENVIS.Online 2.5";
        private BackgroundWorker bw = new BackgroundWorker();
        /// <summary>
        /// Set when MSMQ was installed during this run; Install uses it to restart an existing
        /// service that was not reinstalled.
        /// </summary>
        private bool RestartOnline;

        public Form1()
        {
            Text = "ENVIS.Online Component Installer";
            InitializeComponent();
        }

        /// <summary>
        /// The result of MessageQueue.Exists is ignored; only whether the call throws matters. Any
        /// exception is taken to mean MSMQ is missing and hands off to InstallMSMQ. The probed
        /// queue name becomes ENVIS_Online_2_5_Service after the dot replacement.
        /// </summary>
        private bool CheckMSMQ()
        {
            try
            {
                ReportStatus("Verifying MSMQ support.");
                MessageQueue.Exists(@".\Private$\" + "ENVIS.Online_2.5_Service".Replace('.', '_'));
                ReportStatus("MSMQ support installed.");
                MSMQsucces = true;
            }
            catch
            {
                InstallMSMQ();
            }
            return MSMQsucces;
        }

        private void InstallMSMQ()
        {
            ReportStatus("Installing MSMQ support");
            inst = new Instalator();
            int rez = 0;
            inst.Install(new System.Collections.Hashtable());
            rez = inst.ExitCode;
            // Codes -3 and -10 are both treated as success and also request a service restart;
            // every other code leaves MSMQsucces false, so Install stops after this step.
            switch (rez)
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
                    ReportStatus(String.Format("MSMQ instalation exited with code {0}. Contact support.", rez));
                    break;
            }
        }

        /// <summary>
        /// Returns true when installing may go ahead: either no service exists, or one existed and
        /// was removed after the user chose Yes. Choosing No or a failed removal returns false. The
        /// message box is shown from the worker thread.
        /// </summary>
        private bool CheckService()
        {

            if (ServiceExists())
            {
                ReportStatus(ServiceName + " is already installed.");
                if (MessageBox.Show(ServiceName + " service is already installed. Would you like to re-install it?",
                        ServiceName + " service exists.", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (!UninstallService())
                    {
                        ReportStatus(String.Format("Failed to uninstall {0}. Contact support.", ServiceName));
                        return false;
                    }
                    RestartOnline = false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                ReportStatus(ServiceName + " is not installed.");
            }
            return true;
        }

        private bool ServiceExists()
        {
            ReportStatus("Locating " + ServiceName + ".");
            // The name is compared with ==, so a match must be exact and case-sensitive.
            var services = ServiceController.GetServices();
            if (services == null)
            {
                return false;
            }
            foreach (var s in services)
            {
                if (s.ServiceName == ServiceName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself there and returns, so the label is
        /// only set on the UI thread.
        /// </summary>
        private void SetBtnTime()
        {
            if (BTN_close.InvokeRequired)
            {
                BTN_close.Invoke(new VoidDelegate(this.SetBtnTime));
                return;
            }
            BTN_close.Text = String.Format("Close ({0})", timeout);
        }

        /// <summary>
        /// Only the service name is set, with an empty context and a null saved state. On failure
        /// the inner exception's message is preferred, and timeout becomes -1 so an install run
        /// ends without a countdown.
        /// </summary>
        private bool UninstallService()
        {
            try
            {
                ReportStatus("Removing " + ServiceName + "...");
                var pi = new ServiceInstaller();
                var ctx = new InstallContext();
                pi.Context = ctx;
                pi.ServiceName = ServiceName;
                pi.Uninstall(null);
                ReportStatus(ServiceName + " was removed.");
                return true;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    ReportStatus(ex.InnerException.Message);
                }
                else
                {
                    ReportStatus(ex.Message);
                }
                timeout = -1;
                return false;
            }
        }

        private void SCCommited(object sender, InstallEventArgs e)
        {

        }

        private bool InstallService()
        {
            try
            {
                var spi = new ServiceProcessInstaller();
                // The process installer is made the parent of the service installer below, which
                // is how the LocalSystem account reaches the installation.
                spi.Account = ServiceAccount.LocalSystem;

                var pi = new ServiceInstaller();
                var ctx = new InstallContext();
                // InstallContext parses the /assemblypath argument, which points the service at
                // the executable found in Form1_Load.
                string p = String.Format("/assemblypath={0}", pathtoEnvisOnline);
                string[] args = { p };
                // The check runs before anything is registered, so a missing binary leaves the
                // machine unchanged.
                if (!File.Exists(pathtoEnvisOnline))
                {
                    ReportStatus(ServiceName + " binnary file not found.");
                    return false;
                }
                ctx = new InstallContext("", args);

                pi.Context = ctx;
                pi.Committed += SCCommited;
                pi.DisplayName = ServiceName;
               
                pi.Description = ServiceName + " service for automatic data acquisition.";
                pi.ServiceName = ServiceName;
                pi.StartType = ServiceStartMode.Automatic;
                pi.Parent = spi;
                var state = new ListDictionary();


                pi.Install(state);

                try
                {
                    using (Process process = new Process())
                    {
                        var psi = process.StartInfo;
                        psi.FileName = "sc";
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        // Uses sc failure: the first two failures restart the service after 60000
                        // ms, and the failure count resets after 1800 seconds without failures.
                        psi.Arguments = $"failure \"{ ServiceName}\" actions= restart/60000/restart/60000// reset= 1800";
                        process.Start();
                        process.WaitForExit();
                    }
                } catch { }
                


                ReportStatus(ServiceName + " succesfully installed.");
                var sc = new ServiceController(ServiceName);

                ReportStatus("Launching " + ServiceName + "...");
                if (sc != null)
                {
                    // Start is only called when the service is neither running nor already
                    // starting.
                    if (sc.Status != ServiceControllerStatus.Running && sc.Status != ServiceControllerStatus.StartPending)
                    {
                        sc.Start();
                    }
                    // Polls with no time limit until the service reports Running; a service that stops
                    // during startup ends the wait with an error. DoEvents keeps messages flowing.
                    while (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Refresh();
                        if (sc.Status == ServiceControllerStatus.Stopped)
                            throw new InvalidOperationException(ServiceName + " stopped during startup.");
                        Application.DoEvents();
                    }
                    ReportStatus(ServiceName + " is running.");
                }

                return true;
            }
            catch (Exception ex)
            {
                // A failure in registration or startup is shown in full in a message box and the
                // list, and timeout -1 turns off auto-close.
                MessageBox.Show(ex.ToString());
                ReportStatus(ex.ToString());
                ReportStatus(ex.Message);
                timeout = -1;
                return false;
            }
        }


        private void Form1_Load(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            // For example, a startup path of X\Installer gives X\bin\ENVIS.Online 2.5.exe: one
            // folder up, then bin.
            pathtoEnvisOnline = Application.StartupPath;
            pathtoEnvisOnline = Path.GetDirectoryName(pathtoEnvisOnline);
            pathtoEnvisOnline = Path.Combine(pathtoEnvisOnline, "bin", ServiceName + ".exe");

            bool uninstall = false;
            foreach (string arg in args)
            {
                // Every argument is checked, including the executable path, and only an exact "-u"
                // selects uninstall.
                if (arg == "-u") uninstall = true;
            }
            if (uninstall)
            {
                // Each mode wires exactly one work handler and one completion handler before
                // RunWorkerAsync.
                bw.DoWork += Uninstall;
                bw.RunWorkerCompleted += this.bw_RunWorkerCompleted2;
                bw.RunWorkerAsync();
                return;
            }
            bw.DoWork += Install;
            bw.RunWorkerCompleted += this.bw_RunWorkerCompleted;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Re-invokes itself on the UI thread. With timeout 15 the button reads Close (15) and the
        /// one-second timer starts; with a negative value it reads Close and the timer stays off.
        /// </summary>
        private void ShowBtnAndStartCountdown()
        {
            if (this.InvokeRequired)
            {
                Invoke(new VoidDelegate(this.ShowBtnAndStartCountdown));
                return;
            }
            BTN_close.Visible = true;
            if (timeout < 0)
            {
                BTN_close.Text = "Close";
            }
            else
            {
                BTN_close.Text = String.Format("Close ({0})", timeout);
                timer1.Enabled = true;
            }
        }

        private void bw_RunWorkerCompleted2(object sender, RunWorkerCompletedEventArgs e)
        {
            // An uninstall run always ends with a one-second countdown, overriding any -1 set by
            // UninstallService.
            timeout = 1;
            ShowBtnAndStartCountdown();
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowBtnAndStartCountdown();
        }

        /// <summary>
        /// Removal only happens when a service with the exact name exists; otherwise the run
        /// finishes without logging a result.
        /// </summary>
        private void Uninstall(object sender, EventArgs e)
        {
            if (ServiceExists())
            {
                UninstallService();
            }
        }

        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role.
        /// </summary>
        public bool IsElevated
        {
            get
            {
                return new WindowsPrincipal(WindowsIdentity.GetCurrent())
                    .IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        private void Install(object sender, EventArgs e)
        {
            CheckMSMQ();
            // CheckService runs only when MSMQ is available; when it clears the way the service is
            // installed. The restart runs only when CheckService returned false (reinstall
            // declined or uninstall failed) and MSMQ was installed during this run.
            if (MSMQsucces && CheckService())
            {
                InstallService();
            }
            else if (MSMQsucces && RestartOnline)
            {
                ReportStatus("Restarting " + ServiceName + "...");
                try
                {
                    // Allows 5 seconds to stop and 10 to start; WaitForStatus throws on timeout,
                    // and the catch below logs that exception like any other.
                    ServiceController sc = new ServiceController(ServiceName);
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 5));
                    sc.Start();
                    ReportStatus("Starting " + ServiceName + "...");


                    sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
                    ReportStatus(ServiceName + "is running");
                }
                catch (Exception exc)
                {
                    ReportStatus("Error while restarting ");
                    ReportStatus(exc.Message);
                }
            }
            // Logged at the end of every install run, whichever branch was taken.
            ReportStatus("Client application will restart...");

        }

        private void Succesfull()
        {

        }

        delegate void delegat(string text);

        delegate void VoidDelegate();

        /// <summary>
        /// Invoke is synchronous, so the worker waits until the item is added, which keeps the
        /// messages in order.
        /// </summary>
        private void ReportStatus(string text)
        {
            if (this.InvokeRequired)
            {
                Invoke(new delegat(this.ReportStatus), new object[] { text });
                return;
            }
            listBox1.Items.Add(text);
        }

        /// <summary>
        /// The label is updated before the decrement. Starting at 15, the first tick still shows 15
        /// and the fifteenth shows 1, then timeout reaches 0 and the form closes after about 15
        /// seconds.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            SetBtnTime();
            timeout--;
            if (timeout == 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Closes immediately, whether or not a countdown is running.
        /// </summary>
        private void BTN_close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
