using System;
using QUADETOR.Lib.DT;
namespace ENVIS.Business
{
	/// <summary>
	/// Contains version info for ENVIS.Business assembly
	/// </summary>
		/// * **********************************************************************
	/// * Custom Version Information
	/// * **********************************************************************
	public static class VersionInformation
	{
		/// <summary>
		/// MinorVersion repeats this value as its last part, so change both together.
		/// </summary>
		public const System.String WCREV = "17692";
		public const System.String MajorVersion = "2.5";
		public const System.String MinorVersion = "24.17692";
		/// <summary>
		/// Built at compile time from both parts, "2.5" + "." + "24.17692" gives "2.5.24.17692",
		/// four dot-separated numbers.
		/// </summary>
		public const String AssemblyFileVersion = MajorVersion + "."+ MinorVersion;
		public const System.String AssemblyVersion = MajorVersion + "."+ MinorVersion;
		public const System.String WCDATE = "2026/07/29 08:15:24";
		public const System.String WCBUILD = "2026/07/29 08:22:05";
		public const String ReleaseType = "R";
		public const String AssemblyName = "ENVIS.Business";
		/// <summary>
		/// Short information about version, used in application main form.
		/// </summary>
		public static String FullVersionInfo
		{
			get
			{
				// Placeholders are not in argument order: {3} is the file version and {2} the
				// release type, giving "ENVIS.Business rev. 2.5.24.17692 (2.5.24.17692) R".
				return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
			}
		}

	}
}
