namespace PluginInstaller {

    /// <summary>
    /// Values are constants, so they are compiled into any assembly that references them.
    /// </summary>
    public static class VersionInformation {
        public const string AssemblyName = @"PluginInstaller";
        /// <summary>
        /// The SVN Revision Number
        /// </summary>
        public const string WCREV = @"8828";
        /// <summary>
        /// The Major version of the assembly
        /// </summary>
        public const string MajorVersion = @"1.2";
        /// <summary>
        /// The Minor version of the assembly
        /// </summary>
        public const string MinorVersion = @"37.8828";
        /// <summary>
        /// The full file version of the assembly
        /// </summary>
        public const string AssemblyFileVersion = @"1.2.37.8828";
        /// <summary>
        /// The full version of the assembly
        /// </summary>
        public const string AssemblyVersion = @"1.2.37.8828";
        /// <summary>
        /// The SVN WCDATE
        /// </summary>
        public const string WCDATE = @"2017/07/26 14:45:42";
        /// <summary>
        /// The SVN Modified Time
        /// </summary>
        public const string WCBUILD = @"2017/08/10 15:30:50";

        /// <summary>
        /// Values are:
        /// Default (Local build, e.g. Debug version)
        /// C (Continuous integration build)
        /// R (Release build)
        /// </summary>
        public const string ReleaseType = @"R";
        public static string FullVersionInfo {
            get {
                // Placeholders are out of order: {1} is the file version, {3} the assembly version
                // and {2} the release type, so the result reads "PluginInstaller rev. 1.2.37.8828
                // (1.2.37.8828) R".
                return string.Format(@"{0} rev. {1} ({3}) {2}", new object[] {
                        AssemblyName,
                        AssemblyFileVersion,
                        ReleaseType,
                        AssemblyVersion});
            }
        }
    }
}
