using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Paths and timing helpers of the machine the program runs on.
    /// </summary>
    public static class SystemInfo
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SystemInfo));
        private static readonly Stopwatch sw = Stopwatch.StartNew();

        /// <summary>
        /// The special folder with the company folder of the program (its AssemblyCompany) below it.
        /// </summary>
        public static string GetPathWithCompanyName(Environment.SpecialFolder folder)
        {
            Assembly a = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            AssemblyCompanyAttribute c = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(a, typeof(AssemblyCompanyAttribute));
            string company = c == null || string.IsNullOrEmpty(c.Company) ? "ENVIS" : c.Company;
            return Path.Combine(Environment.GetFolderPath(folder), company);
        }

        public static string GetTempPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Logs the time since the previous mark, for start-up timing.
        /// </summary>
        public static void StopW(string text)
        {
            log.Debug(text + ": " + sw.ElapsedMilliseconds + " ms");
            sw.Restart();
        }

        public static void EndStopW()
        {
            sw.Stop();
        }
    }
}
