/*
 * Runs the service. OnStart configures log4net, moves the working directory to the executable's
 * folder, hooks two assembly resolvers and creates the ServiceMainThread. It then hands the Run
 * loop to a background thread, which retries every five seconds until Run succeeds. OnStop and
 * OnShutdown both run CloseAll on another thread and wait about a minute for it.
 */
using System;
using System.ServiceProcess;
using log4net;
using ENVIS;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace ENVIS.Online_serv
{
    public partial class Service1 : ServiceBase
    {
        string AppName = VersionInformation.AssemblyName;
        /// <summary>
        /// Static so the static Run method can share it. It is reassigned in OnStart and again on
        /// every Run attempt.
        /// </summary>
        protected static ILog log = null;
        private Thread thr;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// ServiceName is set after InitializeComponent, so AssemblyName replaces the designer
        /// value.
        /// </summary>
        public Service1()
        {
            InitializeComponent();

            ServiceName = AppName;
            CanPauseAndContinue = false;
        }
        protected override void OnStart(string[] args)
        {
            try
            {
                GlobalContext.Properties["ApplicationName"] = VersionInformation.AssemblyName;
                GlobalContext.Properties["ThreadInfo"] = AppDomain.GetCurrentThreadId().ToString();
                GlobalContext.Properties["CompanyName"] = GetAssemblyCompany();

                log4net.Config.XmlConfigurator.Configure();
                
                log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                // Services start in a system directory, so relative paths would otherwise resolve
                // there. Cutting at the last backslash keeps only the folder:
                // C:\Svc\ENVIS.Online.exe becomes C:\Svc.
                System.IO.Directory.SetCurrentDirectory(currentProcess.MainModule.FileName.Substring(0, currentProcess.MainModule.FileName.LastIndexOf("\\")));

                Thread thrSOAP;

                try
                {
                    // Both resolvers are registered before ServiceMainThread is created, so the
                    // assemblies it needs can be found in the lib or plugins folders.
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve_Plugin);

                    mainThread = new ENVIS.Online.ServiceMainThread();
                    

                    thrSOAP = new Thread(new ThreadStart(StartCode));
                    thrSOAP.IsBackground = true;
                    thrSOAP.Start();
                }
                catch (Exception ee)
                {
                    log.Fatal("Unhandled exception- FAILED TO START", ee);
                    return;
                }
            }
            catch
            {
            }
        }
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string exePath = Application.StartupPath;
            string fileName = args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
            System.Reflection.Assembly classAssembly = null;

            //grab it from the application folder
            classAssembly = LoadAssembly(exePath + "\\" + fileName);
            if (classAssembly != null)
                return classAssembly;

            //grab it from the 'lib' folder in the PARENT folder of the app folder
            classAssembly = LoadAssembly(Directory.GetParent(exePath).ToString() + "\\lib\\" + fileName);
            if (classAssembly != null)
                return classAssembly;

            //not found, try in the 'lib' folder under the executing assembly.
            classAssembly = LoadAssembly(exePath + "\\lib\\" + fileName);
            return classAssembly;          
        }

        /// <summary>
        /// Same search as CurrentDomain_AssemblyResolve, but with plugins in place of lib.
        /// </summary>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve_Plugin(object sender, ResolveEventArgs args)
        {
            string exePath = Application.StartupPath;
            string fileName = args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
            System.Reflection.Assembly classAssembly = null;

            //grab it from the application folder
            classAssembly = LoadAssembly(exePath + "\\" + fileName);
            if (classAssembly != null)
                return classAssembly;

            //grab it from the 'plugins' folder in the PARENT folder of the app folder
            classAssembly = LoadAssembly(Directory.GetParent(exePath).ToString() + "\\plugins\\" + fileName);
            if (classAssembly != null)
                return classAssembly;

            //not found, try in the 'plugins' folder under the executing assembly.
            classAssembly = LoadAssembly(exePath + "\\plugins\\" + fileName);
            return classAssembly;    
        }

        /// <summary>
        /// Returns null both when the file is missing and when LoadFrom throws, so callers simply
        /// move on to the next folder.
        /// </summary>
        static Assembly LoadAssembly(string path)
        {
            try
            {
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Runs on the background thread. Each pass makes one Run call, pauses 5 seconds after a
        /// failure, and the loop ends only when Run returns true.
        /// </summary>
        static void StartCode()
        {
            while (!Run())
            {
                Thread.Sleep(5*1000);
            }
           
        }

        /// <summary>
        /// True only when mainThread.Run returns true. A false result or any exception is logged
        /// and returns false, so StartCode tries again.
        /// </summary>
        static bool Run()
        {
            try
            {
                log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                if (!mainThread.Run())
                {
                    if (log != null)
                        log.Error("Error occured, restarting service");

                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log != null)
                    log.Fatal("FATAL ERROR OCURRED, RESTARTING SERVICE", ex);
                return false;
            }
            
        }
        /// <summary>
        /// Polls once a second and stops waiting after the 61st poll, about 61 seconds, even if
        /// CloseAll is still running; the thread is not aborted.
        /// </summary>
        protected override void OnShutdown()
        {
            thr = new Thread(new ThreadStart(mainThread.CloseAll));
            thr.IsBackground = true;
            thr.Start();

            int cnt = 0;
            while (thr.IsAlive)
            {
                cnt++;
                Thread.Sleep(1000);
                if (cnt > 60)
                    break;
            }
            base.OnShutdown();
        }
        
        /// <summary>
        /// Waits in 2-second steps. Once the count reaches 30, it calls Abort on every further pass
        /// until the thread ends, so OnStop returns only after CloseAll finishes or is aborted.
        /// </summary>
        protected override void OnStop()
        {
            thr = new Thread(new ThreadStart(mainThread.CloseAll));
            thr.IsBackground = true;
            thr.Start();

            int cnt = 0;
            while (thr.IsAlive)
            {
                cnt++;
                Thread.Sleep(2000);
                if (cnt >= 30) //60 sec
                {
                    thr.Abort();
                }
            }
        }
        /// <summary>
        /// Reads AssemblyCompany from the executing assembly. When the attribute is absent, the
        /// null cast makes .Company throw and the catch returns "N/A".
        /// </summary>
        public static string GetAssemblyCompany()
        {
            try
            {
                System.Reflection.Assembly rAsm = System.Reflection.Assembly.GetExecutingAssembly();
                AssemblyCompanyAttribute atribut = (System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(rAsm, typeof(AssemblyCompanyAttribute), false);
                return (atribut).Company;

            }
            catch
            {
                return "N/A";
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // Service1
            // 
            this.ServiceName = "ENVIS.Online";

        }
    }
}
