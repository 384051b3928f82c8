/*
 * Holds build version details as compile-time string constants and joins the assembly name, file
 * version and release type into one display string through a read-only property.
 */
namespace IconsResc
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        /// <summary>
        /// The file and assembly versions are the major and minor parts joined with a dot.
        /// </summary>
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:06";
        public const string ReleaseType = "R";
        public const string AssemblyName = "ZedGraph";
        /// <summary>Return AssemblyName, AssemblyFileVersion and ReleaseType in a string.</summary>
        public static string FullVersionInfo { get { return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion); } }
    }
}
