/*
 * Holds compile-time build constants and combines them into one display string for the assembly.
 */
using System;

namespace StationExport.eplug {
  public static class VersionInformation {
    public const string WCREV = "17692";
    public const string MajorVersion = "2.5";
    public const string MinorVersion = "24.17692";
    /// <summary>
    /// Joins major and minor with a dot, giving "2.5.24.17692"; the next line builds the same
    /// value.
    /// </summary>
    public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
    public const string AssemblyVersion = MajorVersion + "." + MinorVersion;
    public const string WCDATE = "2026/07/29 08:15:24";
    public const string WCBUILD = "2026/07/29 08:22:41";
    public const string ReleaseType = "R";
    public const string AssemblyName = "StationExport.eplug";

    public static string FullVersionInfo {
      // Arguments {3} and {2} appear out of index order, so this yields "StationExport.eplug rev.
      // 2.5.24.17692 (2.5.24.17692) R".
      get {return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);}
    }
  }
}
