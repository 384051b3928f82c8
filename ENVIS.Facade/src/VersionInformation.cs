using System;

namespace ENVIS.Facade
{
/// <summary>
/// Assembly file properties
/// </summary>
public static class VersionInformation
{
    /// <summary>
    /// Revision number of working copy
    /// </summary>
    public const string  WorkingCopyRevision = "17692";
    /// <summary>
    /// The first two parts of the version number.
    /// </summary>
    public const string  MajorVersion        = "2.5";
    /// <summary>
    /// The last two parts of the version number.
    /// </summary>
    public const string  MinorVersion        = "24.17692";
    /// <summary>
    /// Full working copy version
    /// </summary>
    public const string  AssemblyFileVersion = MajorVersion + "." + MinorVersion;
    /// <summary>
    /// Full working copy version
    /// </summary>
    public const string  AssemblyVersion     = MajorVersion + "." + MinorVersion;
    /// <summary>
    /// The date of the last commit (In the internal C# date format).
    /// </summary>
    public const string  WorkingCopyDate     = "2026/07/29 08:15:24";
    /// <summary>
    /// The date of the current build (In the internal C# date format).
    /// </summary>
    public const string  WorkingCopyBuild    = "2026/07/29 08:22:13";
    /// <summary>
    /// Type of release - R, RC, B, A? 
    /// </summary>
    public const string  ReleaseType         = "R";
    /// <summary>
    /// Assembly Name 
    /// </summary>
    public const string AssemblyName = "ENVIS.Facade";


    /// <summary>
    /// With the current constants this gives "ENVIS.Facade rev. 2.5.24.17692 (2.5.24.17692) R". The
    /// two version fields are built from the same parts.
    /// </summary>
    public static string FullVersionInfo
    {
        get { return $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}"; }
    }
}
}
