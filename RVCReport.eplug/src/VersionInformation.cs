/*
 * Holds build and version constants as compile-time strings. FullVersionInfo joins the assembly
 * name, the version string twice and the release type into one display line.
 */
namespace RVCReport.eplug
{
	public static class VersionInformation
	{
		public const string WCREV = "17692";

		public const string MajorVersion = "2.5";

		public const string MinorVersion = "24.17692";

		public const string AssemblyFileVersion = "2.5.24.17692";

		public const string AssemblyVersion = "2.5.24.17692";

		public const string WCDATE = "2026/07/29 08:15:24";

		public const string WCBUILD = "2026/07/29 08:22:29";

		public const string ReleaseType = "R";

		public const string AssemblyName = "RVCReport.eplug";

		public static string FullVersionInfo => $"{AssemblyName} rev. {"2.5.24.17692"} ({"2.5.24.17692"}) {"R"}";
	}
}
