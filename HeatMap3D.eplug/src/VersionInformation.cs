/*
 * Holds the build constants from which the plugin's version strings are composed; both version
 * constants join the major part with a minor part that ends in the revision constant.
 */
using System;

namespace HeatMap3D.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24." + WCREV;
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const string AssemblyVersion = MajorVersion + "." + MinorVersion;
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:47";
        public const string ReleaseType = "R";
        public const string AssemblyName = "HeatMap3D.eplug";

        /// <summary>
        /// Gets the full version info string.
        /// </summary>
        /// <value>The full version due build state.</value>
        public static string FullVersionInfo
        {
            get
            {
                // The placeholders are reordered: name, file version, assembly version in
                // parentheses, then release type.
                return System.String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }
}
