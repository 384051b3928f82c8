/*
 * Build metadata constants for the assembly, combined into one display string.
 */
using System;

namespace FSEnabler
{
    /// <summary>
    /// Version information for this project.
    /// </summary>
    public static class VersionInformation
    {
        public const string AssemblyName = "FSEnabler";
        public const string WCREV = "8828";
        public const string MajorVersion = "1.2";
        public const string MinorVersion = "37.8828";
        public const string AssemblyFileVersion = "1.2.37.8828";
        public const string AssemblyVersion = "1.2.37.8828";
        public const string WCDATE = "2017/07/26 14:45:42";
        public const string WCBUILD = "2017/08/10 15:30:02";
        public const string ReleaseType = "R";


        /// <summary>
        /// The placeholders are out of order: {3} is MajorVersion.MinorVersion, so the result is
        /// FSEnabler rev. 1.2.37.8828 (1.2.37.8828) R.
        /// </summary>
        public static string FullVersionInfo =>
            string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, MajorVersion + "." + MinorVersion);
    }
}
