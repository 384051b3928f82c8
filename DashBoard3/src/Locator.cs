using System;
using System.Collections.Generic;
using System.Threading;
using QUADETOR.Structures.ESmodule;
using Resources;

namespace DashBoard3
{
    /// <summary>
    /// Devices ▸ Locator: e_get's locator (ENVIS.Get, ENVIS.Get.Locator, compiled here by link)
    /// broadcasts the locator message three times over about seven seconds; each instrument that
    /// answers is handed to the tree (Manager.LocatorNodeEvent) under the "Discovered instruments"
    /// node d. The status row's Stop ends the search early.
    /// </summary>
    public class Locator
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Locator));

        private readonly Manager m;
        /// <summary>The tree node the found instruments go under.</summary>
        public Device d;
        private volatile bool stop;
        private Thread thread;

        public Locator(Manager m)
        {
            this.m = m;
        }

        public void StartNew(Device d)
        {
            Stop();
            this.d = d;
            stop = false;
            Status st = new Status("Locator", "", Status.EState.Work, GlobalTR.Running, Status.EState.Work, DateTime.Now, DateTime.Now, "", d.cNote);
            st.loc = this;
            m.AddStatus(st);
            thread = new Thread(() => Run(st)) { IsBackground = true, Name = "DashBoard3 locator" };
            thread.Start();
        }

        private void Run(Status st)
        {
            ENVIS.Get.Locator loc = new ENVIS.Get.Locator();
            string error = null;
            try
            {
                loc.Start();
                List<ESLocator> seen = new List<ESLocator>();
                for (int i = 0; i < 30 && !stop; i++)
                {
                    if (i % 10 == 0)
                        loc.Locate();
                    Thread.Sleep(350);
                    List<ESLocator> found;
                    lock (loc.items)
                        found = new List<ESLocator>(loc.items);
                    foreach (ESLocator e in found)
                        if (!seen.Contains(e))
                        {
                            seen.Add(e);
                            m.OnLocatorNode(e);
                        }
                }
                st.cProgress = seen.Count.ToString();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                error = ex.Message;
            }
            finally
            {
                loc.Close();
            }
            m.Finish(st, error);
        }

        public void Stop()
        {
            stop = true;
        }
    }
}
