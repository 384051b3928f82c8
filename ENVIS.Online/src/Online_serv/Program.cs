/*
 * Hosts the Windows service by handing one Service1 instance to the service control manager.
 */
using System;
using System.Windows.Forms;
using log4net;
using ENVIS;
using ENVIS.Online_serv;


namespace ENVIS.Online_serv
{
    static class Program
    {
        static void Main()
        {
            try
            {
                try
                {
                    // Run blocks until the service stops, and any exception it throws is
                    // discarded.
                    System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] { new Service1() });
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
 }
