namespace QUADETOR
{
    /// <summary>
    /// Logging helpers shared by the libraries.
    /// </summary>
    public static class LogFnc
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LogFnc));

        /// <summary>
        /// Logs a caught exception at debug level, with the place (and line) it was caught at.
        /// </summary>
        public static void LogDebug(System.Exception e, string place = null, int line = 0)
        {
            if (log.IsDebugEnabled)
                log.Debug((place ?? "") + (line != 0 ? ":" + line : ""), e);
        }

        /// <summary>
        /// Ends logging when the program closes: writes the closing line and shuts the appenders
        /// down (their files are flushed and closed).
        /// </summary>
        public static void LogFinish()
        {
            log.Info("Finish");
            log4net.LogManager.Shutdown();
        }

        /// <summary>
        /// File name of the first rolling-file appender of the logger, or null.
        /// </summary>
        public static string GetLogRollingFileName(log4net.ILog logger)
        {
            foreach (log4net.Appender.IAppender a in logger.Logger.Repository.GetAppenders())
                if (a is log4net.Appender.RollingFileAppender r)
                    return r.File;
            return null;
        }
    }
}
