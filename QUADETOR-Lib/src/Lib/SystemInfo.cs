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
    
        /// <summary>
        /// Free bytes on the drive (e.g. "C:").
        /// </summary>
        public static long GetDiskFreeSpace(string drive)
        {
            return new DriveInfo(drive).AvailableFreeSpace;
        }

        /// <summary>
        /// The languages the program is translated into: en-US and every culture with a folder of
        /// resource assemblies beside the program.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<System.Globalization.CultureInfo> GetInstalledLanguages()
        {
            System.Collections.Generic.List<System.Globalization.CultureInfo> list = new System.Collections.Generic.List<System.Globalization.CultureInfo>();
            list.Add(new System.Globalization.CultureInfo("en-US"));
            try
            {
                foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
                {
                    if (Directory.GetFiles(dir, "*.resources.dll").Length == 0)
                        continue;
                    try
                    {
                        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(Path.GetFileName(dir));
                        if (!list.Exists(c => c.Name == ci.Name))
                            list.Add(ci);
                    }
                    catch (System.Globalization.CultureNotFoundException)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return list;
        }
}
}
