/*
 * Entry point of the command-line tool. It prepares assembly resolution and logging, applies
 * optional console size options, and handles unknown parameters and help requests. Otherwise it
 * hands the arguments to Manager, whose Result becomes the exit code. The help text depends on
 * whether the application domain's name contains "e_set", so the same code serves two executables.
 */
using System;

using QUADETOR;
using QUADETOR.Types;
using System.Reflection;


namespace ENVIS.Get
{
    class Program
    {
        static int Main(string[] args)
        {
            AssemblyResolve.AddResolve();
            AssemblyResolve.SetupLog4Net("e_get", VersionInformation.AssemblyVersion, false);
            return Run(args);
        }
        static int Run(string[] args)
        {            
            try
            {
                #region -ww windows width
                    try
                    {
                        string wws = Manager.FindParam("-ww", args);                        
                        string wws_h = Manager.FindParam("-wh", args);                        
                        if (!string.IsNullOrEmpty(wws))
                        {
                            // Any '=' is stripped, so a value of "=120" sets both window and
                            // buffer width to 120; a bad number or size throws and the empty catch
                            // ignores it.
                            int ww = Convert.ToInt32(wws.Replace("=", ""));
                            Console.WindowWidth = ww;
                            Console.BufferWidth = ww;
                        }
                        if (!string.IsNullOrEmpty(wws_h))
                        {
                            Console.WindowHeight = Convert.ToInt32(wws_h.Replace("=", ""));
                        }                        
                    }
                    catch
                    {
                    }
                #endregion
                bool QuestHelp = (!string.IsNullOrEmpty( Manager.FindParam("-?", args)) || !string.IsNullOrEmpty(Manager.FindParam("/?", args)));

                // CheckParams gives the index of an unknown argument or a negative number; an
                // unknown argument is printed and the run ends with exit code 0.
                int unknownParam = Manager.CheckParams(args);
                if (unknownParam >= 0)
                {
                    Console.BackgroundColor = ConsoleColor.Red;
                    Console.ForegroundColor = ConsoleColor.Black;
                    Console.WriteLine(Resources.GlobalTR.UnknownParameter + ": " + args[unknownParam]);
                    Console.ResetColor();
                    Console.WriteLine(Resources.GlobalTR.TryHelp + " -?");
                    Console.WriteLine("");
                    Console.ResetColor();
                    // With -debug the console waits for a key before exiting, so the output stays
                    // visible.
                    if (!string.IsNullOrEmpty(Manager.FindParam("-debug", args)))
                    {
                        Console.ReadKey();
                    }
                    return 0;
                }
                if (QuestHelp)
                {
                    if (AppDomain.CurrentDomain.FriendlyName.Contains("e_set"))
                    {
                        Console.WriteLine(Resources.GlobalTR.SYNOPSISEsetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddresA67B51D);
                    }
                    else
                    {
                        Console.WriteLine(Resources.GlobalTR.SYNOPSISEgetexeUrlPacketmaxPacketSizeTcpIpportComComPortbaudRateAddress5BE0F2E5);
                    }
                    if (!string.IsNullOrEmpty(Manager.FindParam("-debug", args)))
                    {
                        Console.ReadKey();
                    }
                    return 0;
                }
                // In debug mode each argument is echoed on its own line before Manager is created.
                bool deb = (!string.IsNullOrEmpty(Manager.FindParam("-debug", args)));
                if (deb) {
                    foreach (string tmp in args)
                    {
                        Console.WriteLine(tmp);
                    }
                    Console.WriteLine("");
                }
               // Result is read from the constructed Manager and returned as the process exit
               // code.
               Manager m = new Manager(args);
               if (deb)
               {
                   Console.ReadKey();
               }

                return (m.Result);
            }
            finally
            {
                // Runs on every return path, including the early exits for unknown parameters and
                // help.
                LogFnc.LogFinish();
            }

        }
    }
}
