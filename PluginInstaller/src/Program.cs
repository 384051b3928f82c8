/*
 * Runs the installer through RunMain.Run; if any exception escapes, it shows the exception's
 * message in an error box and offers to restart the application.
 */
using System;
using System.Windows.Forms;
using PluginInstaller.Forms;

namespace PluginInstaller
{
    static class Program
    {
        [STAThread]
        static void Main(string[] parameters)
        {
            try
            {
                RunMain.Run(parameters);
            }
            catch (Exception ex)
            {
                var ms = string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?", ex != null && ex.Message != null ? ex.Message : "Unknown");
                if (MessageBox.Show(ms, string.Format("Unexpected exception of {0}", Application.ProductName), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    // Restart launches a new instance. Answering No lets Main return, which ends
                    // the process.
                    Application.Restart();
                }
            }
        }
    }
}
