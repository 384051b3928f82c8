using System;

namespace ENVIS.Online.Installer
{
    /// <summary>
    /// "ENVIS.Online Installer.exe" [-u]: installs MSMQ and the ENVIS.Online 2.5 service, or with
    /// -u removes the service.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            RunMain.Run(args);
        }
    }
}
