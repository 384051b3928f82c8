/*
 * Holds the fixed build and version strings for the setup assembly and combines them into a single
 * display line.
 */
namespace ENVIS.Setup.SqlInstal
{
    public static class VersionInformation
    {
        public const string WCREV = "8828";
        public const string MajorVersion = "1.2";
        public const string MinorVersion = "37.8828";
        public const string AssemblyFileVersion = "1.2.37.8828";
        public const string AssemblyVersion = "1.2.37.8828";
        public const string WCDATE = "2017/07/26 14:45:42";
        public const string WCBUILD = "2017/08/10 15:31:35";
        public const string ReleaseType = "R";
        public const string AssemblyName = "SqlInstal";

        public static string FullVersionInfo
        {
            get
            {
                // Format index 2 is ReleaseType and index 3 is AssemblyVersion, so the release
                // type comes last, giving "SqlInstal rev. 1.2.37.8828 (1.2.37.8828) R".
                return string.Format("{0} rev. {1} ({3}) {2}",
                    AssemblyName,
                    AssemblyFileVersion,
                    ReleaseType,
                    AssemblyVersion);
            }
        }
    }
}
