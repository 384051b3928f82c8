/*
 * Windows service whose real work is done by ServiceMainThread. OnStart sets the working directory
 * to the executable's folder and starts a background thread that calls ServiceMainThread.Run,
 * retrying every five seconds until it reports success. OnStop and OnShutdown run CloseAll on a
 * separate thread and wait for it with a time limit, then finish logging through LogFnc.
 * mainThread and log are static and shared between these paths.
 */
using System;
using System.Windows.Forms;

using System.IO;
using System.IO.Compression;
using ENVIS.Online;
using log4net.Layout;
using System.Security.Cryptography;
using System.ComponentModel;
using System.ServiceProcess;
using System.Diagnostics;

using System.Management;
using System.Threading;
using System.Reflection;

using log4net;



namespace ENVIS.Online_serv
{
    public class Service1 : ServiceBase
    {
        private static ServiceMainThread mainThread;
        protected static ILog log;
        private System.Threading.Thread thr = null;
        private System.ComponentModel.IContainer components = null;
        private string AppName = "ENVIS.Online 2.5";

        /// <summary>
        /// Inicializuje sluzbu
        /// </summary>
        public Service1()
        {
            InitializeComponent();
            // Replaces the name set by InitializeComponent; it must match the installer's AppName.
            this.ServiceName = AppName;
            CanPauseAndContinue = false;
        }

        /// <summary>
        /// Spusti sluzbu a inicializuje logování přes log4net
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            try
            {
                log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                Process proc = Process.GetCurrentProcess();
                // A service starts with the system folder as its current directory, so relative
                // paths resolve next to the executable only after this call.
                Directory.SetCurrentDirectory(Path.GetDirectoryName(proc.MainModule.FileName));


                try
                {
                    // Assigned before the worker thread starts, so StartCode never sees a null
                    // instance.
                    mainThread = new ServiceMainThread();

                    Thread serviceThr = new System.Threading.Thread(StartCode);
                    // A background thread does not keep the process alive once the service has
                    // stopped.
                    serviceThr.IsBackground = true;
                    serviceThr.Start();
                }
                catch (Exception ex)
                {
                    log.Fatal("Unhandled exception- FAILED TO START", ex);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Vlastní start serviceMainThread.
        /// </summary>
        private static void StartCode()
        {
            // Retries until Run returns true, with no limit on attempts. For example, two failures
            // followed by a success take about ten seconds of sleeping.
            while (!Run())
            {
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Returns false both when mainThread.Run reports failure and when it throws, so StartCode
        /// retries in either case.
        /// </summary>
        private static bool Run()
        {
            try
            {
                log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                if (!mainThread.Run())
                {
                    if (log != null) log.Error("Error occured, restarting service");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                if (log != null) log.Fatal("FATAL ERROR OCURRED, RESTARTING SERVICE", ex);
                return false;
            }
        }








        /// <summary>
        /// volano pri ukonceni (vypnuti) systemu
        /// </summary>
        protected override void OnShutdown()
        {
            thr = new System.Threading.Thread(mainThread.CloseAll);
            thr.IsBackground = true;
            thr.Start();


            // Polls once a second. The loop breaks when _i reaches 61, about 61 seconds, and
            // shutdown continues even if CloseAll is still running.
            int _i = 0;
            while (thr.IsAlive)
            {
                _i++;
                Thread.Sleep(1000);

                if (_i > 60) break;
            }


            base.OnShutdown();
            LogFnc.LogFinish();
        }

        protected override void OnStop()
        {
            thr = new System.Threading.Thread(mainThread.CloseAll);
            thr.IsBackground = true;
            thr.Start();

            // Polls every 2 seconds. Once _i reaches 30, about 60 seconds, the close thread is
            // aborted, and the loop keeps waiting until that thread has actually ended.
            int _i = 0;
            while (thr.IsAlive)
            {
                _i++;
                Thread.Sleep(2000);

                if (_i >= 30)
                {
                    thr.Abort();
                }
            }

            // Runs only after the close thread has finished.
            LogFnc.LogFinish();
        }

        #region MyRegion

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
            this.ServiceName = "ENVIS.Online";
        }

        #endregion
    }
}
