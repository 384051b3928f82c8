using System;

namespace Prerequisities.Installer
{
    /// <summary>
    /// Prerequisities.Installer.exe: "-PRE" runs the prerequisites installer, "-FS" the FILESTREAM
    /// enabler (its own elevated relaunch passes "-FS -A ..."), anything else the plug-in installer
    /// (I/, Idir/, U/, UL/, L/, a bare .eplug or .zip path, -A, NOMSG, -YesToAll).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            AssemblyResolve.AddResolve();
            AssemblyResolve.SetupLog4Net("Prerequisities.Installer", System.Windows.Forms.Application.ProductVersion, false);

            if (Array.IndexOf(args, "-PRE") >= 0)
                RunMain.Run(args);
            else if (Array.IndexOf(args, "-FS") >= 0)
                Filestream.Installer.RunMain.Run(args);
            else
                VELRAREN.Plugin.Installer.RunMain.Run(args);
        }
    }
}
