// The assembly's name and version as the about box and the window title read them.
[assembly: System.Reflection.AssemblyTitle(ENVIS.Daq.VersionInformation.AssemblyName)]
[assembly: System.Reflection.AssemblyProduct(ENVIS.Daq.VersionInformation.AssemblyName)]
[assembly: System.Reflection.AssemblyVersion(ENVIS.Daq.VersionInformation.AssemblyVersion)]
[assembly: System.Reflection.AssemblyFileVersion(ENVIS.Daq.VersionInformation.AssemblyFileVersion)]

namespace ENVIS.Daq {
    /// <summary>
    /// Fixed build and version values of ENVIS.Daq (the name and version Program.Main gives the log); FullVersionInfo combines them into one display string.
    /// </summary>
    public static class VersionInformation {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string ReleaseType = "R";
        public const string AssemblyName = "ENVIS.Daq";

        public static string FullVersionInfo
        {
            get { return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion); }
        }
    }
}
