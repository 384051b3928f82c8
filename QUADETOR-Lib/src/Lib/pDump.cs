namespace QUADETOR.Lib
{
    /// <summary>
    /// Trace lines of a program's steps (the dashboard's configuration read and write call it):
    /// written to the log at debug level as "source: text".
    /// </summary>
    public static class pDump
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(pDump));

        public static void dump(string text, string source)
        {
            log.Debug(source + ": " + text);
        }
    }
}
