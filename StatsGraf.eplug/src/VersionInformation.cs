/*
 * Holds the build and version details as compile-time string constants, and exposes a single
 * formatted version line built from the assembly name, the file version and the release type.
 */
using System.Reflection;

namespace StatsGraf.eplug {
    public static class VersionInformation {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        /// <summary>
        /// Equals MajorVersion and MinorVersion joined by a dot, as 2.5 plus 24.17692, and its last
        /// part repeats WCREV.
        /// </summary>
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:37";
        public const string ReleaseType = "R";
        public const string AssemblyName = "StatsGraf.eplug";

        public static string FullVersionInfo {
            get { return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion); }
        }
    }
}
