using System.Reflection;
using ENVIS.App;

// The program's name and version (About, title bar, splash screen, error texts) from VersionInformation.
[assembly: AssemblyTitle(VersionInformation.AssemblyName)]
[assembly: AssemblyProduct(VersionInformation.AssemblyName)]
[assembly: AssemblyVersion(VersionInformation.AssemblyVersion)]
[assembly: AssemblyFileVersion(VersionInformation.AssemblyFileVersion)]
