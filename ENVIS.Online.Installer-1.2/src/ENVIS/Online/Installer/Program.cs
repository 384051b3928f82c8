/*
 * Starts the installer window inside two layers of exception handling and resolves missing
 * assemblies from nearby folders. Main calls RunMain.Run, which hooks assembly resolution and
 * UI-thread exceptions before running Form1. An exception reaching either layer shows its message
 * and offers Application.Restart. VersionInformation holds build constants and a formatted version
 * string.
 */
using System;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace ENVIS.Online.Installer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] parameters)
        {
            try
            {
                // This catch only sees exceptions that escape Run itself, such as one thrown by
                // its own error dialog.
                RunMain.Run(parameters);
            }
            catch (Exception ex)
            {
                string ms = string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?", ((ex != null && ex.Message != null) ? ex.Message : "Unknown"));
                if (MessageBox.Show(ms, "Unexpected exception of " + Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes) Application.Restart();
            }
        }
    }

    public static class VersionInformation
    {
        public const string WCREV = "8828";
        public const string MajorVersion = "1.2";
        public const string MinorVersion = "37.8828";
        public const string AssemblyFileVersion = "1.2.37.8828";
        public const string AssemblyVersion = "1.2.37.8828";
        public const string WCDATE = "2017/07/26 14:45:42";
        public const string WCBUILD = "2017/08/10 15:33:30";
        public const string ReleaseType = "R";
        public const string AssemblyName = "ENVIS.Online Installer";

        public static string FullVersionInfo
        {
            get
            {
                // The file version goes in parentheses before the release type, e.g. "ENVIS.Online
                // Installer rev. 1.2.37.8828 (1.2.37.8828) R".
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
            }
        }
    }

    public static class RunMain
    {
        public static void Run(string[] parameters)
        {
            try
            {
                // Both handlers are hooked before the form is constructed, so assemblies the form
                // needs can already be found through the resolver.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                Application.ThreadException += Application_ThreadException;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
              
                   RunForm();
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }

        private static void RunForm()
        {
            Application.Run(new Form1());
        }
      
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string rootPath = Application.StartupPath;
            string neededFileName = args.Name.Substring(0, args.Name.IndexOf(",")) + ".dll";
            System.Reflection.Assembly ass = null;
            ass = LoadAssembly(rootPath + "\\" + neededFileName);

            if (ass != null) return ass;

            ass = LoadAssembly(System.IO.Directory.GetParent(rootPath).ToString() + "\\lib\\" + neededFileName); //hack to find files in the library folder

            if (ass != null) return ass;

            ass = LoadAssembly(rootPath + "\\lib\\" + neededFileName);

            return ass;
        }

        /// <summary>
        /// A missing file or a load error both give null, so the caller moves on to the next
        /// location.
        /// </summary>
        private static System.Reflection.Assembly LoadAssembly(string path)
        {
            try
            {
                if (System.IO.File.Exists(path)) return System.Reflection.Assembly.LoadFrom(path);
            }
            catch (Exception) {}
            return null;
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                // Errors thrown while showing the dialog are swallowed, so the handler itself
                // never throws.
                HandleUnexpectedException(e.Exception);
            }
            catch (Exception) { }
        }

        private static void HandleUnexpectedException(Exception ex)
        {
            string ms = string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?", ((ex != null && ex.Message != null) ? ex.Message : "Unknown"));
            if (MessageBox.Show(ms, "Unexpected exception of " + Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes) Application.Restart();
        }

        public static string GetAssemblyCompany()
        {
            // A missing attribute makes the cast yield null and the property access throw, so
            // "N/A" is returned.
            try { return ((System.Reflection.AssemblyCompanyAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Reflection.AssemblyCompanyAttribute), false)).Company; }
            catch { return "N/A"; }
        }
    }
}
