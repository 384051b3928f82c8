/*
 * Build-stamped version constants; AssemblyVersion is written into every log header, and
 * FullVersionInfo joins the name, both versions and the release type into one line.
 */
namespace ENVIS.Export {
	public static class VersionInformation
	{
		public const string WCREV = "17692";
		public const string MajorVersion = "2.5";
		public const string MinorVersion = "24.17692";

		public const string AssemblyFileVersion = "2.5.24.17692";
		public const string AssemblyVersion = "2.5.24.17692";
		public const string WCDATE = "2026/07/29 08:15:24";
		public const string WCBUILD = "2026/07/29 08:22:36";
		public const string ReleaseType = "R";
		public const string AssemblyName = "e_export";
		public static string FullVersionInfo
		{
			get
			{
				return $"{AssemblyName} rev. {AssemblyFileVersion} ({AssemblyVersion}) {ReleaseType}";
			}
		}
	}
}
