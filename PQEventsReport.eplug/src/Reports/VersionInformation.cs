/*
 * Holds build version values as compile-time string constants and joins them into one display
 * string.
 */
namespace Reports
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";

        /// <summary>
        /// Concatenation gives 2.5.24.17692, and AssemblyVersion is built the same way, so the two
        /// stay equal.
        /// </summary>
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const string AssemblyVersion = MajorVersion + "." + MinorVersion;

        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:26";

        public const string ReleaseType = "R";

        public const string AssemblyName = "PQEventsReport.eplug";

        /// <summary>
        /// Placeholders are out of argument order: the file version goes in parentheses and the
        /// release type comes last, giving "PQEventsReport.eplug rev. 2.5.24.17692 (2.5.24.17692)
        /// R".
        /// </summary>
        public static string FullVersionInfo => string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
    }
}
