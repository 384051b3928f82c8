/*
 * Drives installation and removal of the Windows service through the .NET installer framework. The
 * constructor replaces the designer's service name and display name with AppName, and every helper
 * here uses that name to find the service. Install stops and unregisters an existing service of
 * that name, then installs it again. Uninstall stops the service before removing it. After
 * installation the service is started unless the INST context parameter is present with a value
 * other than "1". Failures are shown in message boxes and written to the log.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO.Compression;
using System.ServiceProcess;
using log4net;
using log4net.Layout;
using System.Windows.Forms;
using Microsoft.Win32;

using ENVIS.Online;


namespace ENVIS.Online_serv
{
    /// <summary>
    /// Instalovac serivce
    /// </summary>
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public readonly ILog ServiceLog = LogManager.GetLogger(typeof(ProjectInstaller));
        /// <summary>
        /// Name used to register, look up, start and stop the service; it must stay equal to
        /// Service1's AppName, which the running service reports as its ServiceName.
        /// </summary>
        public string AppName = "ENVIS.Online 2.5";


        public ProjectInstaller()
        {
            InitializeComponent();
            // Overrides the "ENVIS.Online" values set in InitializeComponent, so it must come
            // after that call.
            serviceInstaller1.ServiceName = AppName;
            serviceInstaller1.DisplayName = AppName;
        }

        private void serviceInstaller1_AfterInstall(object sender,
                                                    System.Configuration.Install.InstallEventArgs e)
        {
            // The start is skipped only when INST is passed with a value other than "1". For
            // example, INST=0 leaves the service stopped, while a missing INST or INST=1 starts
            // it.
            if ( !Context.Parameters.ContainsKey("INST") || Context.Parameters["INST"] == "1") {
                try
                {
                    var test = new ServiceController(AppName);
                    if (test != null && test.ServiceName == AppName)
                    {
                        test.Start();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to start service, try to start it manually. \n" + sender + "\n" + e);

                    // Shows ex and each inner exception that itself wraps another, with stack
                    // traces. For example, if ex wraps A and A wraps B, two boxes appear, for ex
                    // and A.
                    for (Exception x = ex; x.InnerException != null; x = x.InnerException)
                    {
                        MessageBox.Show(x + "\n" + x.StackTrace);
                    }

                    ServiceLog.Error("Failed to start service:", ex);
                }
            }
        }

        private void serviceProcessInstaller1_AfterInstall(object sender,
                                                           System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_BeforeUninstall(
                                                              object sender,
                                                              System.Configuration.Install.InstallEventArgs e)
        {
        }

        private void serviceInstaller1_BeforeUninstall(object sender,
                                                       System.Configuration.Install.InstallEventArgs e)
        {
        }

        /// <summary>
        /// Runs before the child installers remove the service, so the service is stopped before it
        /// is unregistered. Any failure is ignored so that the uninstall still goes ahead.
        /// </summary>
        private void ProjectInstaller_BeforeUninstall(object sender,
                                                      System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                if (ServiceExists()) StopService();
            }
            catch
            { }
        }


        /// <summary>
        /// Scans all installed services for an exact, case-sensitive match on AppName. If the
        /// lookup throws, the error is logged and the service is treated as absent.
        /// </summary>
        private bool ServiceExists()
        {
            try
            {
                var srvs = ServiceController.GetServices();
                if (srvs != null)
                {
                    foreach (var se in srvs)
                    {
                        if (se.ServiceName == this.AppName) return true;
                    }
                }
            }
            catch (Exception o)
            {
                ServiceLog.Error(o);
            }


            return false;
        }




        /// <summary>
        /// Requests a stop and waits at most 20 seconds for the Stopped state. Returns true only if
        /// the status read afterwards is Stopped. A timeout or an exception, such as stopping a
        /// service that is already stopped, is logged and gives false.
        /// </summary>
        private bool StopService()
        {
            try
            {
                var test = new ServiceController(AppName);
                if (test != null && test.ServiceName == AppName)
                {
                    test.Stop();
                    test.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));
                }


                if (test.Status == ServiceControllerStatus.Stopped) return true;
                else return false;
            }
            catch (Exception o)
            {
              ServiceLog.Error(o);
            }

            return false;


        }



          /// <summary>
          /// Stops the service when it is registered, logs whether the stop worked, then lets the
          /// base installers remove it. When ServiceExists finds nothing, base.Uninstall is not
          /// called. Errors are shown and logged and do not propagate to the caller.
          /// </summary>
          public override void Uninstall(IDictionary savedState)
        {
            try
            {
                if (ServiceExists())
                {
                    if (StopService())
                    {
                        // Both outcomes are logged at Error level.
                        ServiceLog.Error("Service stopped");
                    }
                    else
                    {
                        ServiceLog.Error("Service still running");
                    }

                    base.Uninstall(savedState);

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                ServiceLog.Error(e);
            }
        }

        /// <summary>
        /// Removes an existing registration of the same name first, because installing a service
        /// that already exists makes the service installer fail. Errors in that cleanup are shown
        /// and logged, and installation continues anyway.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            Installer _minstall = new Installer();


            try
            {



                if (ServiceExists())
                {
                    StopService();

                    try
                    {
                        // Runs the child installers' uninstall for the old registration with no
                        // saved state. Its own failures are caught here, so they do not reach the
                        // outer handlers.
                        base.Uninstall(null);
                    }
                    catch (Exception exx)
                    {
                        MessageBox.Show(exx.Message);
                        ServiceLog.Error(exx);
                    }


                }


            }
            catch (System.ComponentModel.Win32Exception e)
            {
                MessageBox.Show(e.Message);
                ServiceLog.Error(e);
            }
            catch (ArgumentException ae)
            {

                MessageBox.Show(ae.Message);
                ServiceLog.Error(ae);
            }
            catch (Exception ae)
            {

                MessageBox.Show(ae.Message);
                ServiceLog.Error(ae);
            }

            // Runs whether or not the cleanup above failed. It registers the service and then
            // raises AfterInstall, which starts it.
            base.Install(stateSaver);
        }


        #region MYMY

        private void serviceProcessInstaller1_BeforeRollback(
                                                             object sender,
                                                             System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_AfterRollback(
                                                            object sender,
                                                            System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceInstaller1_BeforeRollback(object sender,
                                                      System.Configuration.Install.InstallEventArgs e)
        {
        }

        private void serviceInstaller1_AfterRollback(object sender,
                                                     System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_BeforeInstall(
                                                            object sender,
                                                            System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceInstaller1_BeforeInstall(object sender,
                                                     System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceInstaller1_Committing(object sender,
                                                  System.Configuration.Install.InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_Committing(
                                                         object sender,
                                                         System.Configuration.Install.InstallEventArgs e)
        {

        }

        #endregion
    }
}
