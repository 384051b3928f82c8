using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("ENVIS 2.5 Reports")]
[assembly: AssemblyDescription("This file is the main ENVIS 2.5 Reports configuration file.")]
[assembly: AssemblyConfiguration("Production")]
[assembly: AssemblyCompany("Contoso Instruments")]
[assembly: AssemblyProduct("ENVIS 2.5 Reports")]
[assembly: AssemblyCopyright("Copyright © 2022 by Contoso Instruments")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("2.5.24.17692")]
[assembly: AssemblyFileVersion("2.5.24.17692")]

[assembly: InternalsVisibleTo("EN50160Report.eplug.PluginTests")]
[assembly: InternalsVisibleTo("EN50160Report.UnitTests")]
