using System.Reflection;
using System.Windows.Forms;

namespace RCMReport.eplug
{
    /// <summary>
    /// Class to provide version information about the application.
    /// </summary>
    public static class VersionInformation
    {
        #region Constants

        /// <summary>
        /// These values are const, so they are copied into any assembly that references them;
        /// callers see a change only after they are rebuilt.
        /// </summary>
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:40";
        public const string ReleaseType = "R";

        public const string AssemblyName = "RCMReport.eplug";

        /// <summary>
        /// Returns a single sting containing the assembly name and full version information.
        /// </summary>
        public static string FullVersionInfo
        {
            // Placeholders are out of numeric order: {2} is ReleaseType, printed last, and {3} is
            // AssemblyVersion, in parentheses, giving "RCMReport.eplug rev. 2.5.24.17692
            // (2.5.24.17692) R".
            get { return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion); }
        }

        #endregion
    }
}
