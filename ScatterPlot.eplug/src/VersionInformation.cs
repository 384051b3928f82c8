/*
 * Fixed build identifiers for this assembly. FullVersionInfo joins the assembly name, the
 * revision, the version in parentheses and the release type into one string.
 */
namespace ScatterPlot
{
	public static class VersionInformation
	{
		public static string FullVersionInfo
		{
			get
			{
				// The placeholders are out of order: {3} (the version) comes before {2} (the
				// release type).
				return string.Format("{0} rev. {1} ({3}) {2}", new object[]
				{
					"ScatterPlot.eplug",
					"2.5.24.17692",
					"R",
					"2.5.24.17692"
				});
			}
		}

		public const string WCREV = "17692";

		public const string MajorVersion = "2.5";

		public const string MinorVersion = "24.17692";

		public const string AssemblyFileVersion = "2.5.24.17692";

		public const string AssemblyVersion = "2.5.24.17692";

		public const string WCDATE = "2026/07/29 08:15:24";

		public const string WCBUILD = "2026/07/29 08:22:27";

		public const string ReleaseType = "R";

		public const string AssemblyName = "ScatterPlot.eplug";
	}
}
