namespace UserReport.eplug
{
    /// <summary>
    /// Class, which is used to read the version information.
    /// </summary>
    public static class VersionInformation
    {
        /// <summary>
        /// This is the revision number.
        /// </summary>
        public const string WCREV = "17692";

        /// <summary>
        /// This is the major ENVIS version.
        /// </summary>
        public const string MajorVersion = "2.5";

        /// <summary>
        /// This is the minor ENVIS version and the plugin revision.
        /// </summary>
        public const string MinorVersion = "24.17692";

        /// <summary>
        /// The assembly file version.
        /// </summary>
        public const string AssemblyFileVersion = "2.5.24.17692";

        /// <summary>
        /// The assemble  version of this assembly.
        /// </summary>
        public const string AssemblyVersion = "2.5.24.17692";

        /// <summary>
        /// The WC date.
        /// </summary>
        public const string WCDATE = "2026/07/29 08:15:24";

        /// <summary>
        /// The WC build.
        /// </summary>
        public const string WCBUILD = "2026/07/29 08:22:48";

        /// <summary>
        /// The release type (A = Aplha, B = Beta, R = Release)
        /// </summary>
        public const string ReleaseType = "R";

        /// <summary>
        /// The name of the assembly.
        /// </summary>
        public const string AssemblyName = "UserReport.eplug";

        /// <summary>
        /// This property returns the full qualified version information.
        /// </summary>
        public static string FullVersionInfo
        {
            // The text is built from constants only, so it changes only when this file is
            // regenerated with new values; nothing is read at run time.
            get
            {
                // With the current values this yields "UserReport.eplug rev. 2.5.24.17692
                // (2.5.24.17692) R", so the release type shows R here even though the plug-in
                // class is marked beta.
                return $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}";
            }
        }
    }
}
