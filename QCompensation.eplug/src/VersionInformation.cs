using System;

namespace QCompensation
{
    /// <summary>
    /// Version information.
    /// </summary>
    public static class VersionInformation
    { 		
		/// <summary>
		/// Other assemblies copy const values in at compile time, so changes need them rebuilt.
		/// </summary>
		public const string WCREV = "17692"; // Revision number
		public const string MajorVersion = "2.5"; // Major Revision number	
		/// <summary>
		/// Gives four dot parts, e.g. "2.5.24.17692". Each part of an assembly version must stay at
		/// or below 65535, so WCREV beyond that breaks the version.
		/// </summary>
		public const string MinorVersion = "24." + WCREV; // Minor Revision number
		public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion; // Release assembly file number
		public const string AssemblyVersion = MajorVersion + "." + MinorVersion; // Assembly entry version		
		public const string WCDATE = "2026/07/29 08:15:24"; // Revision date
		public const string WCBUILD = "2026/07/29 08:22:30"; // Build date
		public const string ReleaseType = "R";
		public const string AssemblyName = "QCompensation.eplug";


		/// <summary>
		/// Produces "QCompensation.eplug rev. 2.5.24.17692 (2.5.24.17692) R".
		/// </summary>
		public static string FullVersionInfo {
			get { 
				return AssemblyName + " rev. " + AssemblyVersion + " (" + AssemblyFileVersion + ") " + ReleaseType;
			}
		}
    }
}
