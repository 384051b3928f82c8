/*
 * Holds compile-time build and version constants for the plugin assembly and composes one display
 * string from them.
 */
using System.Reflection;

namespace DemandReport.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string ReleaseType = "R";
        public const string WCBUILD = "2026/07/29 08:22:31";
        public const string AssemblyName = "DemandReport.eplug";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";

        /// <summary>
        /// Because the arguments are reordered, the output reads: assembly name, "rev.", the
        /// version, the same version in parentheses, then the release type.
        /// </summary>
        public static string FullVersionInfo => string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, "2.5.24.17692", ReleaseType, "2.5.24.17692");
    }
}
