/*
 * Holds the build's version constants and combines them into one display string.
 */
namespace ENVIS.Get
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:33";
        public const string ReleaseType = "R";
        public const string AssemblyName = "e_get";

        public static string FullVersionInfo
        {
            get
            {
                // Format slots differ from argument order: the file version goes in parentheses
                // and the release type last, giving "e_get rev. 2.5.24.17692 (2.5.24.17692) R".
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
            }
        }
    }
}
