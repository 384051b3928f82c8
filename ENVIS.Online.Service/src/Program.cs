/*
 * Starts the Windows service process. Assembly resolving and log4net are set up first, so later
 * type loading and logging work. Then one Service1 instance is handed to ServiceBase.Run.
 */
using System;
using System.ServiceProcess;

using ENVIS.Online;


namespace ENVIS.Online_serv
{
    static class Program
    {
        /// <summary>
        /// Hlavní metoda. Veškerá příchozí logika projektu začíná touto funkcí.
        /// </summary>
        static void Main()
        {
            try
            {
				AssemblyResolve.AddResolve();
            	AssemblyResolve.SetupLog4Net(VersionInformation.AssemblyName, VersionInformation.AssemblyFileVersion, true);
                

                ServiceBase[] ServicesToRun;
                ServicesToRun = new Service1[]
                                { new Service1()};
                // Blocks while the service control manager runs the service; an exception from any
                // step above ends Main without output.
                ServiceBase.Run(ServicesToRun);
                
            }
            catch(Exception ex) { }
        }
    }
}
