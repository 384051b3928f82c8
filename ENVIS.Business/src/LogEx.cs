using System;
using System.Diagnostics;
using log4net;

namespace ENVIS.Business
{
    /// <summary>
    /// Logs one step of a save: used as "using (new LogEx(name, true))" around it, it counts the
    /// errors passed to Add (the first one is logged with its stack) and at Finished, or at the
    /// end of the using block when Finished was not reached, writes the name, the time taken and
    /// the error count. logStart also logs the start.
    /// </summary>
    public class LogEx : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LogEx));
        private readonly string name;
        private readonly Stopwatch sw = Stopwatch.StartNew();
        private int errors;
        private bool finished;

        public LogEx(string name, bool logStart)
        {
            this.name = name;
            if (logStart)
                log.Debug(name + " started");
        }

        public void Add(Exception ex)
        {
            if (errors == 0)
                log.Error(name, ex);
            errors++;
        }

        public void Finished()
        {
            finished = true;
            sw.Stop();
            if (errors > 0)
                log.Error(string.Format("{0} finished in {1}, errors: {2}", name, sw.Elapsed, errors));
            else
                log.Debug(string.Format("{0} finished in {1}", name, sw.Elapsed));
        }

        public void Dispose()
        {
            if (!finished)
            {
                sw.Stop();
                log.Debug(string.Format("{0} ended in {1}, errors: {2}", name, sw.Elapsed, errors));
            }
        }
    }
}
