/*
 * Holds build-identity values as public string constants and combines four of them into one
 * display string. Warning 1591 (missing XML comments on public members) is turned off for this
 * class and restored after it.
 */
#pragma warning disable 1591

namespace PQDif
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:28";
        public const string ReleaseType = "R";
        public const string AssemblyName = "PQDIF.eplug";

        public static string FullVersionInfo
        {
            get
            {
                // Placeholders are reordered, so the output reads AssemblyName, then
                // AssemblyFileVersion, then AssemblyVersion in parentheses, with ReleaseType last:
                // "PQDIF.eplug rev. 2.5.24.17692 (2.5.24.17692) R".
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }
}

#pragma warning restore 1591
