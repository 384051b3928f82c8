/*
 * Command-line entry that restarts one Windows service, optionally on another machine, within a
 * time limit, and reports the outcome through the process exit code. Run parses the arguments and
 * maps RestartService's result to an exit code. It records any exception in the registry or, if
 * that fails, on standard error.
 */
using System;
using Microsoft.Win32;
using System.ServiceProcess;

namespace SC
{
    public class RunMain
    {
        public static void Run(string[] args)
        {
            try
            {
                string sName = null;
                string sMachine = null;
                int timeout = 60;
                // Arguments of two characters or fewer are ignored. One starting with m gives the
                // machine and one starting with t the timeout, both after dropping their first two
                // characters. Any other argument becomes the service name, and the last one wins.
                foreach (var arg in args)
                {
                    if (arg.Length > 2)
                    {
                        switch (arg[0])
                        {
                            case 'm':
                                sMachine = arg.Remove(0, 2);
                                break;
                            case 't':
                                // An unparsable value leaves timeout at 0, so any later wait fails
                                // at once.
                                int.TryParse(arg.Remove(0, 2), out timeout);
                                break;
                            default:
                                sName = arg;
                                break;
                        }
                    }
                }

                // Exit codes: 0 when no service is named, 1 when restarted, -2 when timed out, -1
                // on an exception.
                if (string.IsNullOrEmpty(sName))
                {
                    Environment.ExitCode = 0;
                    return;
                }

                if (RestartService(sName, sMachine, timeout))
                    Environment.ExitCode = 1;
                else
                    Environment.ExitCode = -2;
            }
            catch (Exception e)
            {
                try
                {
                    var r = Registry.Users.CreateSubKey(@".DEFAULT\SOFTWARE\ENVIS-2.5");
                    r?.SetValue("LastSCERR", e.ToString(), RegistryValueKind.String);
                }
                catch
                {
                    Console.Error.WriteLine(e.ToString());
                }
                Environment.ExitCode = -1;
            }
        }

        /// <summary>
        /// Waits out any pending state, stops the service unless it is already stopped, waits for
        /// it to stop, starts it, and waits until it is Running. The timeout in seconds covers all
        /// of these waits together, measured from the call, and false is returned as soon as it
        /// passes.
        /// </summary>
        public static bool RestartService(string service, string Machine, int timeout)
        {
            var tmStart = DateTime.Now;
            var sc = Machine == null ? new ServiceController(service) : new ServiceController(service, Machine);
            var status = sc.Status;
            while (status == ServiceControllerStatus.StartPending
              || status == ServiceControllerStatus.StopPending
              || status == ServiceControllerStatus.PausePending
              || status == ServiceControllerStatus.ContinuePending)
            {
                if ((DateTime.Now - tmStart).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
                status = sc.Status;
            }

            // If the service is running -- stop the service
            if (sc.Status != ServiceControllerStatus.Stopped)
                sc.Stop();

            // Wait until the service is stopped
            sc.Refresh();
            while (sc.Status == ServiceControllerStatus.StopPending)
            {
                if ((DateTime.Now - tmStart).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            // Starting the service
            sc.Start();

            // Wait until the service is starting
            sc.Refresh();
            while (sc.Status != ServiceControllerStatus.Running)
            {
                if ((DateTime.Now - tmStart).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            return true;
        }
    }
}
