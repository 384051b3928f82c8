/*
 * Holds the build's constant version strings and assembly name; Main passes the name and file
 * version to the log setup.
 */
namespace ENVIS.Report
{
    /// <summary>
    /// Static version info class.
    /// </summary>
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:40";
        public const string ReleaseType = "R";
        public const string AssemblyName = "e_report";

        /// <summary>
        /// Example: yields "e_report rev. 2.5.24.17692 (2.5.24.17692) R".
        /// </summary>
        public static string FullVersionInfo => $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}";
    }
}
