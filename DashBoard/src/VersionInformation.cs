/*
 * Holds compile-time version constants and builds a display string from them. With these values
 * AssemblyVersion is "2.5.24.17692", and FullVersionInfo gives "DashBoard rev. 2.5.24.17692
 * (2.5.24.17692) R".
 */
using System;
using System.Reflection;

namespace DashBoard
{
    public static class VersionInformation
    {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24." + WCREV;
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const string AssemblyVersion = MajorVersion + "." + MinorVersion;

        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:43";

        public const string ReleaseType = "R";
        public const string AssemblyName = "DashBoard";
        public static string FullVersionInfo
        {
            get
            {
                // The placeholders are used out of order: {3}, the assembly version, goes in
                // parentheses, and the release type {2} comes last.
                return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }

}
