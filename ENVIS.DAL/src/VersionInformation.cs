namespace ENVIS.Dal {
    using ENVIS.Model;
    using System;

    /// <summary>
    /// Version constants that are combined into the strings shown in title bars and assembly
    /// attributes.
    /// </summary>
    public static class VersionInformation
    {
        /// <summary>
        /// SubWCREV-expanded code revision, which also defines the
        /// revision-dependent field in the version number.
        /// </summary>
        public const string WCREV = "17692";

        /// <summary>
        /// Manually coded major version information
        /// </summary>
        public const string MajorVersion = "2.5";

        /// <summary>
        /// Automatically generated minor version information which includes
        /// the code revision number (from subversion's WCREV) in a certain format
        /// </summary>
        public const string MinorVersion = "24." + WCREV;

        /// <summary>
        /// A human-readable string representation of the version number
        /// </summary>
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;

        /// <summary>
        /// A manually-defined ASSEMBLY version that machines can look at, to keep it more managable when we need strong-names
        /// </summary>
        public const string AssemblyVersion = MajorVersion + "." + MinorVersion;

        /// <summary>
        /// A human-readable string representation of the date when the code was built
        /// </summary>
        public const string WCDATE = "2026/07/29 08:15:24";

        /// <summary>
        /// A human-readable string representation of the date when the code was built
        /// </summary>
        public const string WCBUILD = "2026/07/29 08:21:59";

        /// <summary>
        /// A automatically extracted copy on the current release type from the build script.
        /// </summary>
        public const string ReleaseType = "R";

        /// <summary>
        /// A manually generated textual application name
        /// </summary>
        public const string AssemblyName = "ENVIS";

        /// <summary>
        /// Returns a standard string for all applications to display the full version information in their titlebar
        /// </summary>
        public static string FullVersionInfo {
            // With the values below this yields "ENVIS rev. 2.5.24.17692 (2.5.24.17692) R": the
            // file version is shown first, the assembly version in brackets, and the release type
            // last.
            get {
                // The placeholders are used out of order on purpose. {3} is the assembly version
                // and {2} is the release type, so reorder the arguments and the indices together.
                return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }
    }
}
