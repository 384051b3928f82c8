/*
 * Starts the installer's WinForms message loop on a form built from the given parameters.
 * Exceptions raised in UI event handlers, or escaping the loop itself, go to one handler that
 * shows the message and offers to restart.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ENVIS.Plugin.Installer;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace VELRAREN.Plugin.Installer
{
    public static class RunMain
    {
        public static void Run(string[] parameters)
        {
            try
            {
                // Subscribed before Application.Run so that exceptions from UI event handlers
                // reach this handler rather than the default dialog.
                Application.ThreadException += Application_ThreadException;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1(parameters));
            }
            catch (Exception e)
            {
                HandleUnexpectedException(e);
            }
        }
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                HandleUnexpectedException(e.Exception);
            }
            catch (Exception)
            {

            }
        }
        private static void HandleUnexpectedException(Exception ex)
        {
            // A null exception or message is shown as "Unknown". Choosing Yes calls
            // Application.Restart, and No returns without further action.
            if (MessageBox.Show(string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?", ex != null && ex.Message != null ? ex.Message :"Unknown"), string.Format("Unexpected exception of {0}", Application.ProductName), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                Application.Restart();
            }
        }
    }
}
