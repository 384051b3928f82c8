/*
 * Registers the service with the installer framework, named from VersionInformation.AssemblyName,
 * to run as LocalSystem with automatic start. On install it first stops and removes any existing
 * registration of that name, then installs, and afterwards starts the service unless told not to.
 * On uninstall it stops the running service, waiting up to 20 seconds, and removes the
 * registration only if the service is found. ServiceExists and StopService are the shared helpers.
 * Failures are logged through ServiceLog and, in most paths, also shown in message boxes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Windows.Forms;
using log4net;

namespace ENVIS.Online_serv
{
   
    
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// Logger for installer failures and for uninstall status messages.
        /// </summary>
        public readonly ILog ServiceLog = LogManager.GetLogger(typeof(ProjectInstaller));
        public string AppName = VersionInformation.AssemblyName;

        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

        /// <summary>
        /// InitializeComponent must run first, because it creates serviceInstaller1 and sets the
        /// designer names that the next two lines replace with AppName.
        /// </summary>
        public ProjectInstaller()
        {
            
            InitializeComponent();
            serviceInstaller1.ServiceName = AppName;
            serviceInstaller1.DisplayName = AppName;
        }
        /// <summary>
        /// Starts the service once it is registered, unless the INST installer parameter is given
        /// with a value other than "1". For example, INST=0 skips the start, while leaving INST out
        /// starts it.
        /// </summary>
        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
            // Start service after install is complete.
            if (!Context.Parameters.ContainsKey("INST") || Context.Parameters["INST"] == "1")
            {
                try
                {
                    ServiceController sc = new ServiceController(AppName);
                   
                    if (sc != null)
                    {
                        
                        if (sc.ServiceName == AppName)
                        {
                            sc.Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to start service, try to start it manually. \n" + sender + "\n" + e);
                    // Walks down the InnerException chain, showing each exception that still has
                    // an inner one, then logs the outer exception.
                    Exception exp;
                    for(exp= ex;exp.InnerException!=null;exp=exp.InnerException)                
                    MessageBox.Show(exp + "\n" + exp.StackTrace);

                    ServiceLog.Error("Failed to start service:", ex);
                }
            }
        }
        private void serviceProcessInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
        }

        private void serviceProcessInstaller1_BeforeUninstall(object sender, InstallEventArgs e)
        {
        }

        private void serviceInstaller1_BeforeUninstall(object sender, InstallEventArgs e)
        {
        }

        /// <summary>
        /// Raised from base.Uninstall, so during the Uninstall override below it runs after
        /// StopService has already been tried. It stops the service again if it is registered and
        /// ignores any failure.
        /// </summary>
        private void ProjectInstaller_BeforeUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                if (ServiceExists())
                {
                    StopService();
                }
            }
            catch
            {
            }
        }   

        /// <summary>
        /// Scans every installed service for an exact, case-sensitive match on AppName. Any error
        /// from the service query is logged and reported as false.
        /// </summary>
        private bool ServiceExists()
        {
            try
            {
                ServiceController[] sce = ServiceController.GetServices();
                if (sce != null)
                {
                    foreach (ServiceController sc in sce)
                    {
                        if (sc.ServiceName == AppName)
                            return true;
                    }                   
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the service reads Stopped after the stop request. WaitForStatus
        /// allows 20 seconds, and any exception, such as a timeout from that wait, is logged and
        /// gives false.
        /// </summary>
        private bool StopService()
        {
            try
            {
                ServiceController sc = new ServiceController(AppName);
                if (sc != null)
                {
                    if (sc.ServiceName == AppName)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));
                    }
                }
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Removes the registration only if the service exists; when it does not, base.Uninstall is
        /// skipped entirely. The stop result is logged either way, at Error level, before removal
        /// goes ahead.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            try
            {

                if (ServiceExists())
                {
                    if (StopService())
                    {
                        ServiceLog.Error("Service stopped");
                    }
                    else
                    {
                        ServiceLog.Error("Service still running");
                    }

                    base.Uninstall(savedState);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ServiceLog.Error(ex);
            }
        }
        /// <summary>
        /// An existing registration with the same name is stopped and removed through
        /// base.Uninstall(null), so base.Install can register the service again under that name.
        /// Errors during this cleanup are shown and logged, and base.Install runs regardless.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {

            Installer inst = new Installer();
            try
            {
                if (ServiceExists())
                {
                    StopService();

                    try
                    {
                        base.Uninstall(null);
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                        ServiceLog.Error(exc);
                    }
                }
            }
            catch (Win32Exception e)
            {
                MessageBox.Show(e.Message);
                ServiceLog.Error(e);
            }
            catch (ArgumentException aExc)
            {
                MessageBox.Show(aExc.Message);
                ServiceLog.Error(aExc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ServiceLog.Error(ex);
            }

            base.Install(stateSaver);
        } 


        private void serviceProcessInstaller1_BeforeRollback(object sender, InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_AfterRollback(object sender, InstallEventArgs e)
        {

        }

        private void serviceInstaller1_BeforeRollback(object sender, InstallEventArgs e)
        {

        }

        private void serviceInstaller1_AfterRollback(object sender, InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_BeforeInstall(object sender, InstallEventArgs e)
        {

        }

        
        private void serviceInstaller1_BeforeInstall(object sender, InstallEventArgs e)
        {

        }

        private void serviceInstaller1_Committing(object sender, InstallEventArgs e)
        {

        }

        private void serviceProcessInstaller1_Committing(object sender, InstallEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceProcessInstaller1.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_BeforeUninstall);
            this.serviceProcessInstaller1.BeforeRollback += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_BeforeRollback);
            this.serviceProcessInstaller1.Committing += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_Committing);
            this.serviceProcessInstaller1.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_BeforeInstall);
            this.serviceProcessInstaller1.AfterRollback += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_AfterRollback);
            this.serviceProcessInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_AfterInstall);

            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.DisplayName = "ENVIS.Online";
            this.serviceInstaller1.ServiceName = "ENVIS.Online";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller1.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_BeforeUninstall);
            this.serviceInstaller1.BeforeRollback += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_BeforeRollback);
            this.serviceInstaller1.Committing += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_Committing);
            this.serviceInstaller1.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_BeforeInstall);
            this.serviceInstaller1.AfterRollback += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_AfterRollback);
            this.serviceInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_AfterInstall);

            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
            this.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.ProjectInstaller_BeforeUninstall);
        }
        #endregion

    }
}
