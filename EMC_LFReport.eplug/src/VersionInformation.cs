namespace EMC_LFReport.eplug {
    public static class VersionInformation {
        public const string WCREV = "17692";
        public const string MajorVersion = "2.5";
        public const string MinorVersion = "24.17692";
        public const string AssemblyFileVersion = "2.5.24.17692";
        public const string AssemblyVersion = "2.5.24.17692";
        public const string WCDATE = "2026/07/29 08:15:24";
        public const string WCBUILD = "2026/07/29 08:22:39";
        public const string ReleaseType = "R";
        public const string AssemblyName = "EMC_LFReport.eplug";

        public static string FullVersionInfo {
            get {
#if forGermany
            return string.Format("{0} rev. {1}__Germany ({3}) {2}", AssemblyName, WCREV, ReleaseType, AssemblyVersion);
#else
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, WCREV, ReleaseType, AssemblyVersion);
#endif
            }
        }

    }
}
