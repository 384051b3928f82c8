/*
 * Holds build constants for the assembly. FullVersionInfo composes the name, assembly version,
 * file version and release type into one display string.
 */
namespace PowerReport.eplug
{
	public static class VersionInformation
	{
		public const string WCREV = "17692";
		public const string MajorVersion = "2.5";
		public const string MinorVersion = "24.17692";

		public const string AssemblyFileVersion = "2.5.24.17692";
		public const string AssemblyVersion = "2.5.24.17692";

		public const string WCDATE = "2026/07/29 08:15:24";
		public const string WCBUILD = "2026/07/29 08:22:42";

		public const string ReleaseType = "R";
		public const string AssemblyName = "PowerReport.eplug";
		public static string FullVersionInfo { get { return $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}"; } }
	}
}
