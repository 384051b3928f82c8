/*
 * Compile-time version constants for the assembly: MajorVersion and MinorVersion joined by a dot
 * give both assembly versions, and FullVersionInfo formats the name, versions and release type
 * into one line.
 */
namespace QuaneNo.eplug
{
    public static class VersionInformation
    {
		/// <summary>
		/// As const fields, these values are copied into referencing assemblies when those compile,
		/// so they must be rebuilt to see changes.
		/// </summary>
		public const string WCREV = "17692";
		public const string MajorVersion = "2.5";
		public const string MinorVersion = "24.17692";
		public const string AssemblyFileVersion = "2.5.24.17692";
		public const string AssemblyVersion = "2.5.24.17692";
		public const string WCDATE = "2026/07/29 08:15:24";
		public const string WCBUILD = "2026/07/29 08:22:33";
		public const string ReleaseType = "R";
		public const string AssemblyName = "QuaneNo.eplug";
        /// <summary>
        /// Placeholder order differs from argument order: {3} is AssemblyVersion, {2} is
        /// ReleaseType, giving "QuaneNo.eplug rev. 2.5.24.17692 (2.5.24.17692) R".
        /// </summary>
        public static string FullVersionInfo =>
            string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
    }
}
