/*
 * Runs the installer's Windows Forms message loop with Form1. Any exception, whether raised on the
 * UI thread or escaping Run, goes to one error dialog that offers to restart the application.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace ENVIS.Online.Installer
{
    public static class RunMain
    {
        public static void Run(string[] parameters)
        {
            try
            {
                // The handler is attached before the message loop starts, so UI-thread exceptions
                // reach the restart dialog instead of the default exception window.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                RunForm();
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        static void RunForm()
        {
            Application.Run(new Form1());
        }


        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Anything the dialog itself throws is swallowed, so this handler cannot raise a
            // second exception inside the message loop.
            try
            {
                HandleUnexpectedException(e.Exception);
            }
            catch (Exception)
            { }
        }

        private static void HandleUnexpectedException(Exception ex)
        {
            if (MessageBox.Show(
                string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?",
                    ex != null && ex.Message != null ? ex.Message : "Unknown")
                , string.Format("Unexpected exception of {0}", Application.ProductName), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
            {
                Application.Restart();
            }
        }
    }
}
