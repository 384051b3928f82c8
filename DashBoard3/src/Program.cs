using System;
using System.Windows.Forms;

namespace DashBoard3
{
    static class Program
    {
        /// <summary>
        /// DashBoard3.exe: hooks assembly resolution and logging as the other programs do, then
        /// runs the dashboard window (its constructor holds the beta gate).
        /// </summary>
        [STAThread]
        static void Main(string[] parameters)
        {
            AssemblyResolve.AddResolve();
            AssemblyResolve.SetupLog4Net("DashBoard3", Application.ProductVersion, false);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Dashboard3Form());
        }
    }
}
