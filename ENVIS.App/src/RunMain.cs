/*
 * Starts the WinForms application with Segoe UI as the DevExpress default font and runs a MainForm
 * built from the command-line parameters. Exceptions thrown out of Run and exceptions raised on
 * the UI thread both go to one handler. That handler logs a fatal entry when the logger exists,
 * then shows RestartForm and restarts, continues or exits depending on the user's choice.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using QUADETOR.GUILib;

namespace ENVIS.App
{
    public class RunMain
    {
        protected static ILog log;

        public RunMain()
        {
        }

        public void Run(string[] parameters)
        {
            try
            {
                // Subscribed before anything else so that UI-thread exceptions reach the restart
                // dialog; HandleUnexpectedException skips logging while log is still null.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                log = LogManager.GetLogger(typeof(RunMain));

                DevExpress.XtraEditors.WindowsFormsSettings.DefaultFont = new System.Drawing.Font("Segoe UI", 9F);
                DevExpress.XtraEditors.WindowsFormsSettings.DefaultMenuFont = new System.Drawing.Font("Segoe UI", 9F);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm(parameters));
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                HandleUnexpectedException(e.Exception);
            }
            catch (Exception)
            {
                // Can't show MsgBox, can't do anything
                // else then logger and terminate application.
            }
        }

        private void HandleUnexpectedException(Exception ex)
        {
            if (log != null)
            {
                log.Fatal("Unhandled exception", ex);
            }
            RestartForm restartForm = new RestartForm(ex);
            // Yes restarts the application, and Ignore returns so execution continues. Any other
            // result, such as closing the dialog, ends the process with exit code 1.
            DialogResult restartResult = restartForm.ShowDialog();
            if (restartResult == DialogResult.Yes)
            {
                Application.Restart();
            }
            else if (restartResult == DialogResult.Ignore)
            {
                return;
            }
            else
            {
                Environment.Exit(1);
            }
        }
    }
}
