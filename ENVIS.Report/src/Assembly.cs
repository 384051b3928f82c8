/*
 * Hooks assembly resolution so referenced DLLs and satellite resource DLLs are found in plugins
 * and lib folders beside or above the executable, sets up log4net with a size-limited log file
 * rolled into zip archives behind a buffering forwarder, and runs a console PDF report export
 * driven by command-line arguments. Main installs the resolve handlers first, which also fills the
 * shared folder fields, then configures logging, sets the exit code to -1 and passes the arguments
 * to the parameter processor. The processor parses name=value arguments, picks a report setting,
 * loads the input file as a data source and exports a PDF. Only a finished export sets the exit
 * code to 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Easy.Logger;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Resources;
using QUADETOR.Lib;

//internal class file, for AssemblyResolve class, it doesnt need any namespace
internal static class AssemblyResolve
{
    /// <summary>
    /// Created on first use by Loguj or LogujStackI, so it stays null until something is logged
    /// from this class.
    /// </summary>
    static ILog Log;
    /// <summary>
    /// The folder fields are filled by InitPaths and read by every resolve handler and by the
    /// Easy.Logger fallback; they stay null until InitPaths runs.
    /// </summary>
    static string plugsDir;
    static string libDir;
    static string baseDir;
    static string[] libSubDirs;

    public static void AddResolve()
    {
        // InitPaths must run before the handlers are attached, because the handlers combine file
        // names with these fields.
        InitPaths();
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
    }

    static void InitPaths()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // Drops the final character, the trailing separator of BaseDirectory, so
        // Directory.GetParent returns the real parent folder rather than the same folder.
        dir = dir.Remove(dir.Length - 1);
        baseDir = dir;
        plugsDir = Path.Combine(dir, "plugins");
        libDir = Path.Combine(dir, "lib");

        string parent = Directory.GetParent(dir)?.ToString();

        // Each of plugins and lib moves to the parent folder on its own when missing beside the
        // executable; the parent folder is not checked for existence.
        if (parent != null)
        {
            if (!Directory.Exists(plugsDir))
                plugsDir = Path.Combine(parent, "plugins");
            if (!Directory.Exists(libDir))
                libDir = Path.Combine(parent, "lib");
        }
        // Only immediate subfolders of lib are listed, once; a missing lib yields an empty list,
        // so the subfolder loops do nothing.
        libSubDirs = Directory.Exists(libDir) ? Directory.GetDirectories(libDir) : new string[0];
    }

    public static void RemoveResolve()
    {
        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
    }
    /// <summary>
    /// Returns null when no file matches, leaving the runtime to report the load failure.
    /// </summary>
    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            Assembly asm = null;
            var name = args.Name;
            if (name.Contains(".resources,"))
            {
                int start = name.IndexOf("Culture=");
                if (start < 0) return null;
                start += 8;
                int end = name.IndexOf(',', start);
                if (end <= 0) return null;
                string culture = name.Substring(start, end - start);
                start = culture.IndexOf('-');
                if (start > 0) culture = culture.Remove(start);

                // With that example the relative path is "de\Foo.resources.dll", tried in lib,
                // each lib subfolder, then plugins.
                string path = Path.Combine(culture, name.Substring(0, name.IndexOf(",")) + ".dll");
                if (LoadAssembly(Path.Combine(libDir, path), ref asm)) return asm;
                foreach (var dir in libSubDirs)
                    if (LoadAssembly(Path.Combine(dir, path), ref asm))
                        return asm;
                if (LoadAssembly(Path.Combine(plugsDir, path), ref asm))
                    return asm;
            }
            else
            {
                int n = name.IndexOf(",");
                string nameDLL = n > 0 ? name.Substring(0, n) : name;
                // In a 32-bit process PQDIFNet is loaded from the file PQDIFNet32.dll instead of
                // PQDIFNet.dll.
                if (nameDLL == "PQDIFNet" && !Environment.Is64BitProcess) nameDLL += "32.dll";
                else nameDLL += ".dll";

                if (LoadAssembly(Path.Combine(plugsDir, nameDLL), ref asm))
                    return asm;
                if (LoadAssembly(Path.Combine(libDir, nameDLL), ref asm))
                    return asm;
                foreach (var dir in libSubDirs)
                    if (LoadAssembly(Path.Combine(dir, nameDLL), ref asm))
                        return asm;
                if (!name.Contains("log4net") && !name.Contains(".XmlSerializers"))
                    LogujStack("Can't find dll: " + name);
            }
        }
        catch (Exception ex)
        {
            // A failure for a log4net request is rethrown rather than logged, since Loguj itself
            // goes through log4net.
            if (args.Name.Contains("log4net"))
                throw;
            Loguj(ex);
        }

        return null;
    }

    private static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            string name = args.Name;
            Assembly asm = null;
            try
            {
                // Loads by full display name through the runtime's normal probing first; any
                // failure falls through to the folder search, which has no resources or PQDIFNet
                // handling.
                asm = Assembly.ReflectionOnlyLoad(name);
                if (asm != null) return asm;
            }
            catch { }

            int n = name.IndexOf(",");
            string nameDLL = n > 0 ? name.Substring(0, n) : name;
            nameDLL += ".dll";
            if (ReflectionOnlyLoadAssembly(Path.Combine(plugsDir, nameDLL), ref asm)) return asm;
            if (ReflectionOnlyLoadAssembly(Path.Combine(libDir, nameDLL), ref asm)) return asm;
            foreach (var dir in libSubDirs)
                if (ReflectionOnlyLoadAssembly(Path.Combine(dir, nameDLL), ref asm)) return asm;
        }
        catch (Exception ex)
        {
            if (args.Name.Contains("log4net"))
                throw;
            Loguj(ex);
        }
        return null;
    }

    /// <summary>
    /// Returns true as soon as the file exists; a load that then fails throws into the calling
    /// handler's catch instead of returning false.
    /// </summary>
    static bool ReflectionOnlyLoadAssembly(string path, ref Assembly asm)
    {
        if (File.Exists(path))
        {
            asm = Assembly.ReflectionOnlyLoadFrom(path);
            return true;
        }
        return false;
    }

    private static void Loguj(object message)
    {
        if (Log == null)
        {
            Log = LogManager.GetLogger("AssemblyResolve");
        }
        Log.Error(message);
    }

    private static void LogujStack(string message)
    {
        // Skipped when the current stack contains log4net, so misses raised while log4net itself
        // is resolving types are not logged.
        var stack = new StackTrace(true).ToString();
        if (!stack.Contains("log4net"))
            LogujStackI(message, stack);
    }
    private static void LogujStackI(string message, string stack)
    {
        if (Log == null)
        {
            Log = LogManager.GetLogger("AssemblyResolve");
        }
        // At Debug level the message carries the full stack trace; otherwise only the message is
        // written, at Error level.
        if (Log.IsDebugEnabled)
            Log.Debug(message + "\r\n" + stack);
        else
            Log.Error(message);
    }

    static bool LoadAssembly(string path, ref Assembly asm)
    {
        if (File.Exists(path))
        {
            asm = Assembly.LoadFrom(path);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Re-reads the attribute on every access.
    /// </summary>
    public static string Company => GetCompany();

    /// <summary>
    /// Return company name as specified in Assembly info.
    /// It is used in setting paths
    /// </summary>
    /// <returns>Company</returns>
    static string GetCompany()
    {
        try
        {
            // When the attribute is absent the cast yields null and reading Company throws, which
            // is caught and turned into "NA".
            return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
        }
        catch { return "NA"; }
    }

    /// <summary>
    /// Setup log4net appenders and set them as Root appender.
    /// </summary>
    /// <param name="Name">Application name</param>
    /// <param name="Appenders">List of additional appenders</param>
    public static void SetupLog4Net(string Name, string Ver, bool CommonApplicationData, params object[] Appenders)
    {
        try
        {
            // Any failure here, including a failed bind of the referenced assembly, is ignored so
            // logging setup still completes.
            RMInject();
        }
        catch { }

        Hierarchy hierarchy = (Hierarchy) LogManager.GetRepository();
        // Only items implementing IAppender are attached; other objects are skipped silently.
        foreach (var appender in Appenders)
        {
            if (appender is log4net.Appender.IAppender app)
                hierarchy.Root.AddAppender(app);
        }

        PatternLayout patternLayout = new PatternLayout();
        // Timestamp with seven fractional second digits and the zone offset, level padded to five
        // characters, then thread, logger name and message.
        patternLayout.ConversionPattern = "%date{yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} %-5level [%thread] %logger %message%newline";
        // The header text, including its timestamp and WMI system info, is built once here, so
        // every rolled file starts with the same header.
        patternLayout.Header = string.Format(
            "[Header]{0:yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} INFO  [0] App {1} {2} {3}\r\nOS Info:\r\n{4}\r\n",
            DateTime.Now, Name, Ver, (IntPtr.Size == 4 ? "32-bit" : "64-bit"), GetSystemInfo());
        patternLayout.Footer = "[Footer]";

        patternLayout.ActivateOptions();

        var baseloc = Environment.SpecialFolder.CommonApplicationData;
        if (!CommonApplicationData)
            baseloc = Environment.SpecialFolder.LocalApplicationData;
        string AppDataPath = Environment.GetFolderPath(baseloc);
        // With the false flag Main passes, this resolves to
        // LocalApplicationData\<Company>\e_report\Log\Log.txt.
        AppDataPath = Path.Combine(AppDataPath, Company, Name, "Log", "Log.txt");

        // Rolls by size at 50 MB keeping up to ten backups; StaticLogFileName keeps writing to
        // Log.txt, and MinimalLock holds the file only during each write.
        ZipRollingFileAppender roller = new ZipRollingFileAppender();
        roller.File = AppDataPath;
        roller.PreserveLogFileNameExtension = true;
        roller.AppendToFile = true;
        roller.MaxSizeRollBackups = 10;
        roller.MaximumFileSize = "50MB";
        roller.RollingStyle = RollingFileAppender.RollingMode.Size;
        roller.StaticLogFileName = true;
        roller.LockingModel = new log4net.Appender.FileAppender.MinimalLock();

        roller.Layout = patternLayout;

        roller.ActivateOptions();

        try
        {
            // If Easy.Logger cannot be bound, the exception lands in the catch below, which
            // searches for the DLL by hand.
            LoadEasyLogger(hierarchy, roller);
        }
        catch (Exception)
        {
            // baseDir is still null when SetupLog4Net is called without AddResolve having run.
            if (baseDir == null)
                InitPaths();

            Assembly easyLoggerAsm = null;
            // Tried in the executable folder, then lib, then each lib subfolder, stopping at the
            // first file found.
            if (!LoadAssembly(Path.Combine(baseDir, "Easy.Logger.dll"), ref easyLoggerAsm))
                if (!LoadAssembly(Path.Combine(libDir, "Easy.Logger.dll"), ref easyLoggerAsm))
                    foreach (var dir in libSubDirs)
                        if (LoadAssembly(Path.Combine(dir, "Easy.Logger.dll"), ref easyLoggerAsm))
                            break;

            if (easyLoggerAsm == null)
            {
                BufferingForwardingAppender bufferAppenders;
                {
                    // Synchronous fallback: Lossy false makes a full 512-event buffer flush
                    // instead of dropping events, and Fix captures message, thread name and
                    // exception when the event is buffered, since it is written later.
                    bufferAppenders = new BufferingForwardingAppender();
                    bufferAppenders.Lossy = false;
                    bufferAppenders.BufferSize = 512;
                    bufferAppenders.Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception;
                    bufferAppenders.AddAppender(roller);
                    bufferAppenders.ActivateOptions();
                    hierarchy.Root.AddAppender(bufferAppenders);
                    hierarchy.Threshold = log4net.Core.Level.All;
                    hierarchy.Configured = true;
                }

                // Written through the appenders just configured, so it lands in the log file.
                Loguj("Can't find Easy.Logger.dll");
            }
            else
            {
                BufferingForwardingAppender bufferAppenders;
                {
                    // Created by type name from the located assembly, because the direct type
                    // reference failed to bind.
                    bufferAppenders = Activator.CreateInstance(easyLoggerAsm.GetType("Easy.Logger.AsyncBufferingForwardingAppender")) as BufferingForwardingAppender;
                    bufferAppenders.Lossy = false;
                    bufferAppenders.BufferSize = 512;
                    bufferAppenders.Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception;
                    bufferAppenders.AddAppender(roller);
                    bufferAppenders.ActivateOptions();
                    hierarchy.Root.AddAppender(bufferAppenders);
                    hierarchy.Threshold = log4net.Core.Level.All;
                    hierarchy.Configured = true;

                    Loguj("Easy.Logger.dll loaded indirectly");
                }
            }
        }

    }
    /// <summary>
    /// NoInlining keeps the reference to the QUADETOR assembly inside this method, so a binding
    /// failure surfaces as a catchable exception at the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RMInject()
    {
        // Passes true only when the AddTranslationID setting reads exactly 1.
        ResourceManagerWithID.Set(QUADETOR.Lib.RegENVIS.Read("Setting", "AddTranslationID", 0) == 1);
    }

    /// <summary>
    /// NoInlining keeps the Easy.Logger type reference inside this method, so a missing assembly
    /// throws at the call in SetupLog4Net, where it is caught.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void LoadEasyLogger(Hierarchy hierarchy, RollingFileAppender rollingFileAppender)
    {
        BufferingForwardingAppender bufferAppenders;
        {
            // Same buffer configuration as both fallback branches in SetupLog4Net.
            bufferAppenders = new AsyncBufferingForwardingAppender();
            bufferAppenders.Lossy = false;
            bufferAppenders.BufferSize = 512;
            bufferAppenders.Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception;
            bufferAppenders.AddAppender(rollingFileAppender);
            bufferAppenders.ActivateOptions();
            hierarchy.Root.AddAppender(bufferAppenders);
            hierarchy.Threshold = log4net.Core.Level.All;
            hierarchy.Configured = true;
        }
    }

    public static string GetSystemInfo()
    {
        return GetSystemInfoWin();
    }

    static string GetSystemInfoWin()
    {
        // Each query appends "Property:  \tvalue\t" pairs; on failure the text gathered so far is
        // kept and the exception message is appended after ", ".
        string info = "";
        try
        {
            info += GetSystemInfo(new string[] { "Name", "OSArchitecture", "Manufacturer", "FreePhysicalMemory", "SystemDirectory" }, "Win32_OperatingSystem");
            info += GetSystemInfo(new string[] { "TotalPhysicalMemory" }, "Win32_ComputerSystem");
            info += "\r\n";
            info += "CPU Info:\t";
            info += GetSystemInfo(new string[] { "Name", "NumberOfCores", "AddressWidth", "DataWidth", "CurrentClockSpeed" }, "Win32_Processor");

            return info;
        }
        catch (Exception ex)
        {
            return info + ", " + ex.Message;
        }
    }

    static string GetSystemInfo(string[] info, string what)
    {
        var sr = new StringBuilder();
        try
        {
            var sb = new StringBuilder();
            {
                // Joins the names with commas, e.g. {"TotalPhysicalMemory"} gives "SELECT
                // TotalPhysicalMemory FROM Win32_ComputerSystem".
                var e = info.GetEnumerator();
                if (e.MoveNext())
                {
                    sb.Append(e.Current);
                    while (e.MoveNext())
                    {
                        sb.Append(",");
                        sb.Append(e.Current);
                    }
                }
            }
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + sb + " FROM " + what);
            ManagementObjectCollection collection = searcher.Get();
            object value;
            foreach (var pr in info)
            {
                value = getProperty(collection, pr)?.Value;
                sr.Append(pr);
                sr.Append(":  \t");
                // A property that is null or not found in any result object prints as "N/A".
                sr.Append(value ?? "N/A");
                sr.Append('\t');
            }
        }
        catch (Exception ex)
        {
            return sr.ToString() + ", " + ex.Message;
        }
        return sr.ToString();
    }

    static PropertyData getProperty(ManagementObjectCollection col, string property)
    {
        // Returns the property from the first object whose lookup does not throw, so with several
        // processors only the first is reported; an empty collection gives null.
        foreach (ManagementObject mo in col)
        {
            try
            {
                return mo.Properties[property];
            }
            catch { }
        }
        return null;
    }

    class ZipRollingFileAppender : RollingFileAppender
    {
        /// <summary>
        /// Replaces the base size check: once the written count reaches MaxFileSize the file is
        /// zipped; below the limit nothing happens, and any exception falls back to the base
        /// rolling.
        /// </summary>
        protected override void AdjustFileBeforeAppend()
        {
            try
            {
                var filePath = File;
                if (filePath != null && ((log4net.Util.CountingQuietTextWriter)QuietWriter).Count >= MaxFileSize)
                {
                    Zip(filePath);
                }
            }
            catch 
            {
                base.AdjustFileBeforeAppend(); 
            }
        }

        void Zip(string f)
        {
            CloseFile();
            // Example: "Log.txt" gives the prefix "Log.", so archives are named "Log.1.zip" and
            // up.
            var fnIndex = Path.ChangeExtension(f, null) + ".";//"Log-FileName."
            const string zip = ".zip";
            int maxSizeRollBackups = MaxSizeRollBackups;
            // With 10 backups: Log.10.zip is deleted, then for i = 9 down to 1 each Log.i.zip
            // moves to Log.(i+1).zip, leaving zipFile as Log.1.zip for the new archive.
            if (maxSizeRollBackups > 0)
            {
                var zipLast = fnIndex + maxSizeRollBackups + zip;
                var zipFile = zipLast;
                if (System.IO.File.Exists(zipLast))
                {
                    System.IO.File.Delete(zipLast);
                }

                // With one backup the loop does not run and zipFile is already Log.1.zip, which
                // was just deleted.
                for (int i = maxSizeRollBackups - 1; i > 0; i--)
                {
                    zipFile = fnIndex + i + zip;
                    if (System.IO.File.Exists(zipFile))
                    {
                        System.IO.File.Move(zipFile, zipLast);
                    }

                    zipLast = zipFile;
                }

                using (var f2 = new FileStream(zipFile, FileMode.Create))
                using (var archive = new ZipArchive(f2, ZipArchiveMode.Create))
                    archive.CreateEntryFromFile(f, Path.GetFileName(f));
            }

            // The log is deleted even when backups are zero or less, so its content is then
            // dropped rather than archived.
            System.IO.File.Delete(f);

            // Reopens the same name without appending, so writing continues in an empty file.
            SafeOpenFile(f, false);
        }
    }

    /// <summary>
    /// An unset or unrecognised value gives Error; matching is case-insensitive via ToLower.
    /// Calling this after SetupLog4Net overrides its All threshold.
    /// </summary>
    public static void SetLogByEnvironmentVariable(string name)
    {
        try
        {
            var v = System.Environment.GetEnvironmentVariable(name)?.ToLower();
            Level logLevel;
            switch (v)
            {
                case "debug":
                    logLevel = Level.Debug;
                    break;
                case "error":
                    logLevel = Level.Error;
                    break;
                case "info":
                    logLevel = Level.Info;
                    break;
                default:
                    logLevel = Level.Error;
                    break;
            }

            LogManager.GetRepository().Threshold = logLevel;
        }
        catch { }
    }
}

namespace ENVIS.Report
{
    // for call from application
    public class ENVISParametersProcess
    {
        /// <summary>
        /// Exit code stays at the -1 set by Main unless help (1) or a finished export (0) changes
        /// it.
        /// </summary>
        public void Run(string[] parameters)
        {
            bool waitForKey = false;
            bool showPdf = true;
            try
            {
                if (parameters == null || parameters.Length == 0)
                {
                    WriteLineToConsole("No parameter!");
                    return;
                }
                string query = parameters[0];
                // Help is recognised only as the first argument.
                if (query == "?" || query == "/?" || query == "-?")
                {
                    ShowHelp();
                    Environment.ExitCode = 1;
                    return;
                }

                string exportTo = null;
                string repTyp = null;
                string file = null;
                string st;
                // Unknown arguments are ignored and a later duplicate overrides an earlier one;
                // prefixes match case-insensitively, while "wfk" and "show" must match exactly.
                foreach (string par in parameters)
                {
                    if (GetPar("dest=", par, out st))
                        exportTo = st;
                    else if (GetPar("report=", par, out st))
                        repTyp = st;
                    else if (GetPar("file=", par, out st))
                        file = st;
                    else if (par == "wfk")
                        waitForKey = true;
                    else if (par == "show")
                        showPdf = true;
                }

                if (file == null)
                {
                    WriteLineToConsole("Source is not specified. Add parameter 'file' with correct filename.");
                }
                else
                {
                    if (exportTo == null)
                    {
                        // Example: "data\Input.cea" defaults to "data\Input.pdf".
                        exportTo = Path.GetDirectoryName(file) + "\\" +
                                         Path.GetFileNameWithoutExtension(file) + ".pdf";
                        if (showPdf)
                        {
                            using (System.Windows.Forms.SaveFileDialog sdg = new System.Windows.Forms.SaveFileDialog())
                            {
                                sdg.Filter = "Pdf document(*.Pdf)|*.Pdf";
                                sdg.FileName = Path.GetFileName(exportTo);
                                // Cancelling the dialog returns without exporting and without
                                // waiting for a key.
                                if (sdg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                {
                                    return;
                                }
                                exportTo = sdg.FileName;
                            }
                        }
                    }

                    if (repTyp == null)
                        repTyp = "LR";

                    WriteLineToConsole("");

                    // The default session must initialise before any report work.
                    if (!ENVIS.Model.DataLayerHelper.DefaultSessionInit())
                    {
                        WriteLineToConsole("Error while init default session!");
                        return;
                    }
                    DoReport(file, exportTo, repTyp);
                }
            }
            catch (Exception ex)
            {
                WriteLineToConsole("Unexpected Error while export by parameters\r\n" + ex.ToString());
            }
            // Reached only when Run falls through, after DoReport or a caught exception; early
            // returns skip the key wait.
            if (waitForKey)
            {
                WriteLineToConsole("Press any key to continue.");
                System.Console.ReadKey();
            }
        }
        void ShowHelp()
        {
            WriteLineToConsole("SYNOPSIS\r\n" +
"\te_report.exe file=sourceFile dest=outputFilePath\r\n" +
"\t\t[report=reportPath]\r\n" +
"\r\n" +
"DESCRIPTION\r\n" +
"\tfile\t        Source specification.\r\n" +
"\tsourceFile\t    Source file path.\r\n" +
"\tdest\t        Destination specification.\r\n" +
"\toutputFilePath\tReport file path.\r\n" +
"\treport\t        Report type specification\r\n" +
"    reportPath\t    Report setting path\r\n" +
"EXAMPLES\r\n" +
"\tCreate report from file\"Input.cea\" to file \"Report.pdf\" with report setting DEFAULT/Statistics:\r\n" +
"\r\n" +
"\t\te_report.exe file=Input.cea dest=Report.pdf report=USER/Statistics");
        }
        private void DoReport(string file, string exportTo, string repTyp)
        {
            try
            {
                if (File.Exists(file))
                {
                    WriteLineToConsole("Export start at: " + DateTime.Now.ToString());

                    ENVIS.Facade.IDataSource DS = new ENVIS.Facade.FileDataSource(file);
                    string repSetting;
                    // The setting is resolved before plugins load and before the data source is
                    // initialised, so an unknown setting stops early.
                    if (!GetReportSetting(repTyp, DS, out repSetting))
                    {
                        WriteLineToConsole("Specified export setting does not exists!");
                        return;
                    }
                    ENVIS.Model.PluginCollection.LoadPlugins(typeof(ENVIS.Facade.IValueListFunction),
                                              typeof(ENVIS.Facade.IReportPlugin));
                    DS.Init(null);
                    ENVIS.Facade.MainReport Report = new ENVIS.Facade.MainReport(
                        new System.Collections.Generic.List<ENVIS.Model.SmpMeasNameDB>(DS.GetRecords((ENVIS.Model.SmpObjectDB)null)),
                        DS, null, repSetting);
                    Report.Init();
                    Report.ReadAndSetRange(null);
                    Report.Init2();
                    Report.CreateReport();
                    DevExpress.XtraPrinting.PdfExportOptions pdfOptions = new DevExpress.XtraPrinting.PdfExportOptions();
                    pdfOptions.ImageQuality = DevExpress.XtraPrinting.PdfJpegImageQuality.High;
                    Report.ExportToPDF(exportTo, pdfOptions);
                    WriteLineToConsole("Export finished at: " + DateTime.Now.ToString());
                    // The only place that sets a success exit code; exceptions are written to the
                    // console and leave it unchanged.
                    Environment.ExitCode = 0;
                }
                else
                {
                    WriteLineToConsole("Input file does not exists!");
                }
            }
            catch (Exception ex)
            {
                WriteLineToConsole("Unexpected Error while export by parameters\r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns false for an unknown prefix or a path not found; an "LR" type succeeds with a
        /// null setting.
        /// </summary>
        bool GetReportSetting(string repTyp, ENVIS.Facade.IDataSource DS, out string repSetting)
        {
            ENVIS.Model.SettingTreeNode nodes = null;
            repSetting = null;

            if (repTyp.StartsWith("USER/", StringComparison.CurrentCultureIgnoreCase))
            {
                string nazev = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
                // Reads LocalApplicationData\<Company>\User.RepCfgs; when that file is missing
                // nodes stays null and the lookup returns false.
                string reportPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + nazev + "\\User.RepCfgs";
                if (File.Exists(reportPath))
                {
                    nodes = ENVIS.Model.SettingTreeNode.LoadReportNodes(new FileStream(reportPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                }
                // Example: "USER/Statistics" becomes "Statistics", then FindByPath receives
                // ["Statistics"].
                repTyp = repTyp.Remove(0, 5);
            }
            else if (repTyp.StartsWith("DEFAULT/", StringComparison.CurrentCultureIgnoreCase))
            {
                nodes = ENVIS.Model.SettingTreeNode.LoadReportNodes(new MemoryStream(QUADETOR.GUILib.Properties.Resources.DefaultReport));
                repTyp = repTyp.Remove(0, 8);
            }
            else if (repTyp.StartsWith("DS/", StringComparison.CurrentCultureIgnoreCase))
            {

                nodes = ENVIS.Model.SettingTreeNode.LoadReportNodes(DS.LoadSetting<ENVIS.Model.ENVISSettings>("Reports.RepCfgs", out var d, false));
                repTyp = repTyp.Remove(0, 3);
            }
            else
            {
                // Unlike the prefixes above, this check is case-sensitive.
                if (repTyp.StartsWith("LR"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // A nested path such as "Group/Stats" is split into ["Group", "Stats"]; a node without
            // Data counts as not found.
            nodes = nodes?.FindByPath(repTyp.Split('/'));
            if (nodes == null || nodes.Data == null)
            {
                return false;
            }
            repSetting = nodes.Data;
            return true;
        }

        /// <summary>
        /// Write line to console
        /// </summary>
        /// <param name="Text">Text</param>
        void WriteLineToConsole(string Text)
        {
            try
            {
                // Write failures are ignored.
                System.Console.WriteLine(Text);
            }
            catch { }
        }
        bool GetPar(string name, string par, out string ret)
        {
            if (par.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
            {
                int len = name.Length;
                // Example: name "file=" and "FILE=Input.cea" give "Input.cea".
                ret = par.Substring(len, par.Length - len);
                return true;
            }
            ret = null;
            return false;
        }
    }
}

namespace ENVIS.Report
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Resolution must be hooked before logging setup, since SetupLog4Net touches
            // assemblies located in plugins or lib.
            AssemblyResolve.AddResolve();
            AssemblyResolve.SetupLog4Net(VersionInformation.AssemblyName, VersionInformation.AssemblyFileVersion, false);
            // Default failure code; only a completed export or the help request replaces it.
            Environment.ExitCode = -1;

            ENVISParametersProcess pp = new ENVISParametersProcess();
            pp.Run(args);
        }
    }
}
