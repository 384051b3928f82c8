/*
 * Holds fixed version and build constants and joins some of them into one display string.
 */
namespace PQTrendOscilogramReport
{
    public static class VersionInformation
    {
        /// <summary>
        /// As consts, these values are compiled into any assembly that reads them, so those callers
        /// must be rebuilt to see a change.
        /// </summary>
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:28";
        public const string ReleaseType = "R";
        public const string AssemblyName = "PQTrendOscilogramReport.eplug";
        /// <summary>
        /// The placeholders are out of argument order, giving "PQTrendOscilogramReport.eplug rev.
        /// 2.5.24.17692 (2.5.24.17692) R".
        /// </summary>
        public static string FullVersionInfo => string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
    }
}
