using System;
using System.Windows.Forms;

namespace ENVIS.App
{
	static class Program
	{
		[STAThread]
		private static void Main(String[] parameters)
		{
			try
			{
				// Assembly resolution and logging are set up before Run; the log console panel is
				// fed by the appender given here.
				AssemblyResolve.AddResolve();
				AssemblyResolve.SetupLog4Net("ENVIS", VersionInformation.AssemblyFileVersion, false, new Object[] { new UI_panels.Log4NetLogEventSourceAppender() });
				new RunMain().Run(parameters);
			}
			catch (Exception err)
			{
				if (MessageBox.Show(String.Format("Application was closed because some Unhandled exception:\n\n{0}\n\nRestart application?", err != null && err.Message != null ? err.Message : "Unknown"), "Unexpected exception of ENVIS", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
				{
					Application.Restart();
				}
			}
		}
	} // App.Program
} // ENVIS.App
