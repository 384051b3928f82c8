using System;
using System.Windows.Forms;

namespace Client
{
    static class Program
    {
        /// <summary>
        /// The online client: assembly resolution and logging as the suite's other programs set them,
        /// then the main window, Devices_Form.
        /// </summary>
        [STAThread]
        private static void Main(string[] parameters)
        {
            AssemblyResolve.AddResolve();
            AssemblyResolve.SetupLog4Net("ENVIS.Online Client", VersionInformation.AssemblyFileVersion, false);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Devices_Form());
        }
    }
}
