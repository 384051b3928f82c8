namespace Histogram {
    /// <summary>
    /// Provides version information constants.
    /// </summary>
    public static class VersionInformation {
        /// <summary>
        /// Current revision number
        /// </summary>
        public const string WCREV = "17692";
        /// <summary>
        /// Major version for generated version strings
        /// </summary>
        public const string MajorVersion = "2.5";
        /// <summary>
        /// Minor version for generated version strings
        /// </summary>
        public const string MinorVersion = "24." + WCREV;
        /// <summary>
        /// Assembly file version string
        /// </summary>
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        /// <summary>
        /// Assembly version string
        /// </summary>
        public const string AssemblyVersion = AssemblyFileVersion;
        /// <summary>
        /// Working copy date string
        /// </summary>
        public const string WCDATE = "2026/07/29 08:15:24";
        /// <summary>
        /// Build date string
        /// </summary>
        public const string WCBUILD = "2026/07/29 08:22:25";
        /// <summary>
        /// Production release type
        /// </summary>
        public const string ReleaseType = "R"; // P = pre-release; R = release
        /// <summary>
        /// Assembly name string
        /// </summary>
        public const string AssemblyName = "Histogram.eplug";

        /// <summary>
        /// Generated version information: assembly name, file version, assembly version and release type
        /// </summary>
        public static string FullVersionInfo {
            get {
                // The placeholders are out of order: the assembly version goes in parentheses, and
                // the release type comes last.
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }
}
