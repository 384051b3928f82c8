/*
 * Shows the prerequisites window: enables visual styles and default text rendering, then blocks in
 * Application.Run on Form1 until it closes; parameters is unused.
 */
using Prerequisities_Installer.Properties;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace Prerequisities.Installer
{
    public class RunMain
    {
        /// <summary>
        /// Program Entry.
        /// </summary>
        public static void Run(string[] parameters)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
