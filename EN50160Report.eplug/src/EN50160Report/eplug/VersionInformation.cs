/*
 * Holds the plugin's build and version strings as compile-time constants and joins several of them
 * into one descriptive version line.
 */
using System.Reflection;

namespace EN50160Report.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:32";
        public const string ReleaseType = "R";
        public const string AssemblyName = "EN50160Report.eplug";

        /// <summary>
        /// Evaluated on each read; with the values shown it yields the assembly name, then rev.
        /// 2.5.24.17692, the file version in parentheses, and R.
        /// </summary>
        public static string FullVersionInfo => $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}";
    }
}
