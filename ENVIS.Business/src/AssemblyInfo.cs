using System.Reflection;

// The version TestAndConnect and CreateSession compare with the one stored in DatabaseUpdates.
[assembly: AssemblyVersion(ENVIS.Business.VersionInformation.AssemblyVersion)]
[assembly: AssemblyFileVersion(ENVIS.Business.VersionInformation.AssemblyFileVersion)]
[assembly: AssemblyTitle(ENVIS.Business.VersionInformation.AssemblyName)]
