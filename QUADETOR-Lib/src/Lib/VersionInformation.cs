/*
 * Compile-time version constants for the library: the file and assembly versions are built from
 * the major, minor and revision parts, plus a formatted summary.
 */
using System;

namespace QUADETOR.Lib
{
    public static class VersionInformation
    {
        public const String WCREV = "17692";

        public const String MajorVersion = "2.5";
        public const String MinorVersion = "24" + "." + WCREV;
        public const String AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const String AssemblyVersion = MajorVersion + "." + MinorVersion;

        public const String WCDATE = "2026/07/29 08:15:24";
        public const String WCBUILD = "2026/07/29 08:21:59";
        /// <summary>
        /// R = Revision
        /// P = Prerelease
        /// M = Modified
        /// X = Exsperimental
        /// U = UNKNOWN
        /// </summary>
        public const String ReleaseType = "R";

        public static String FullVersionInfo
        {
            get
            {
                // The placeholders are out of argument order: the text reads name, file version,
                // assembly version in parentheses, then release type.
                return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }

        public const string AssemblyName = "QUADETOR-Lib";

    }
}
