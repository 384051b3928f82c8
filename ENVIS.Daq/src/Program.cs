/*
 * Starts the application: records the start time, prepares assembly resolution and log4net, then
 * runs RunMain with the command-line parameters, catching any exception that escapes.
 */
using System;
using System.Windows.Forms;

namespace ENVIS.Daq
{
	static class Program
    {
        public static DateTime StartTime;
		[STAThread]
        private static void Main(String[] parameters)
        {
            StartTime = DateTime.Now;
            try
            {
                // Registered first, ahead of the log4net setup and RunMain calls that follow.
                AssemblyResolve.AddResolve();
                AssemblyResolve.SetupLog4Net("ENVIS.Daq", "2.5.24.17692", false, new Object[] { });
                new RunMain().Run(parameters);
            }
            catch (Exception err)
            {
                // Shows the exception message, or Unknown when none exists; Yes restarts the
                // process, otherwise Main returns.
                if (MessageBox.Show(String.Format("Application was closed because some Unhandled exception:\n\n{0}\n\nRestart application?", err != null && err.Message != null ? err.Message : "Unknown"), "Unexpected exception of ENVIS.Daq", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    Application.Restart();
                }
            }
        }
	} // Daq.Program
} // ENVIS.Daq
