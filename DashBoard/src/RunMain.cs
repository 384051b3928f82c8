/*
 * Starts the dashboard's Windows Forms message loop and sends unhandled failures, from startup or
 * from UI-thread events, to one handler that logs them and lets the user restart, continue or
 * exit.
 */
using System;
using System.Windows.Forms;
using log4net;
using QUADETOR.GUILib;

namespace DashBoard
{
    public class RunMain
    {
        private static ILog log;

        internal static void Run(string[] parameters)
        {
            try
            {
                // Registered before Application.Run, so exceptions thrown in UI event handlers
                // reach this class instead of the default error dialog.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                log = LogManager.GetLogger(typeof(RunMain));
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new DashboardForm());
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Any exception from the handler itself is swallowed here.
            try
            {
                HandleUnexpectedException(e.Exception);
            }
            catch
            {
            }
        }

        private static void HandleUnexpectedException(Exception ex)
        {
            // log is still null if the failure happens before the logger is fetched.
            if (log != null)
            {
                log.Fatal("Unhandled exception", ex);
            }
            // Yes restarts, Ignore keeps the application running, and any other result exits with
            // code 1.
            DialogResult res = new RestartForm(ex).ShowDialog();
            if (res == DialogResult.Yes)
            {
                Application.Restart();
            }
            else if (res != DialogResult.Ignore)
            {
                Environment.Exit(1);
            }
        }
    }
}
