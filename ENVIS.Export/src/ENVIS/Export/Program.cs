/*
 * Installs assembly resolving and logging, presets exit code -1 for failure, then runs the
 * command-line export.
 */
using System;

namespace ENVIS.Export {
	class Program {
		static void Main(string[] args) {
			AssemblyResolve.AddResolve();
			AssemblyResolve.SetupLog4Net("e_export", VersionInformation.AssemblyVersion, false);

			Environment.ExitCode = -1;
			var p = new ENVISParametersProcess();
			p.Run(args);
			
		}
	}
}
