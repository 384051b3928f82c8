/*
 * Holds build and version details as compile-time string constants and joins some of them into one
 * display line.
 */
namespace NeQualExport.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:38";
        public const string ReleaseType = "R";
        public const string AssemblyName = "NeQualExport.eplug";
        public static string FullVersionInfo
        {
            get
            {
                // Placeholders {3} and {2} are out of argument order, so the file version sits in
                // parentheses and the release type comes last, giving "NeQualExport.eplug rev.
                // 2.5.24.17692 (2.5.24.17692) R".
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
            }
        }
    }
}
