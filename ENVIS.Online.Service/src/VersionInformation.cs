using System;

namespace ENVIS.Online_serv
{
	/// <summary>
	/// Static class holding version information about the solution/assembly/executable.
	/// </summary>
	public static class VersionInformation
	{
		/// <summary>
		/// SVN revision. For updating this information you must execute the subwcrev tool from the post-build event
		/// or the build server and then recompile.
		/// </summary>
		public const string WCREV = "17692";
		/// <summary>
		/// Version tag for the major version number
		/// </summary>
		public const string MajorVersion = "2.5";
		/// <summary>
		/// Version tag for the minor version number
		/// Useful for displaying only those details that will help, e.g. for users to report bugs
		/// </summary>
		public const string MinorVersion = "24.17692";
		/// <summary>
		/// The version number for the assemblies
		/// </summary>
		public const string AssemblyFileVersion = "2.5.24.17692";
		/// <summary>
		/// The version number for the assemblies
		/// </summary>
		public const string AssemblyVersion = "2.5.24.17692";
		/// <summary>
		/// Last modification date
		/// </summary>
		public const string WCDATE = "2026/07/29 08:15:24";
		/// <summary>
		/// Build date
		/// </summary>
		public const string WCBUILD = "2026/07/29 08:22:23";
		/// <summary>
		/// Release type, e.g. official, pre-release, beta
		/// </summary>
		public const string ReleaseType = "R";
		/// <summary>
		/// Name of assembly
		/// </summary>
		public const string AssemblyName = "ENVIS.Online 2.5";
		/// <summary>
		/// Property returning full version information about the assembly
		/// </summary>
		public static string FullVersionInfo
		{
			get
			{
				// Both {1} and {3} take AssemblyFileVersion, and {2} takes ReleaseType. Example
				// result: "ENVIS.Online 2.5 rev. 2.5.24.17692 (2.5.24.17692) R".
				return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion);
			}
		}
	}
}
