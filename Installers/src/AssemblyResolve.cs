/*
 * Hooks the app domain's assembly-resolve events so that assemblies and satellite resource
 * assemblies that normal probing misses are loaded from a plugins folder, a lib folder and the lib
 * folder's immediate subfolders. It also configures log4net with a size-rolled file log whose old
 * files are zipped. AddResolve fills the shared directory fields that both resolve handlers read,
 * and RemoveResolve unhooks the same handlers. SetupLog4Net sends the file log through a buffering
 * appender: it prefers the asynchronous Easy.Logger one and falls back to log4net's own when that
 * assembly cannot be found. Resolve failures are logged through a lazily created logger rather
 * than thrown, except for names containing log4net.
 */
using System;
using System.IO;
using System.Reflection;
using System.IO.Compression;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Appender;

static class AssemblyResolve
{
    /// <summary>
    /// Created on first use by Loguj or LogujStackI, so log4net is not touched until an error
    /// actually has to be written.
    /// </summary>
    private static ILog Log;

    /// <summary>
    /// Set by InitPaths and null until it runs; SetupLog4Net calls InitPaths itself when baseDir is
    /// still null.
    /// </summary>
    private static string plugsDir, libDir, baseDir;
    /// <summary>
    /// Only the immediate subfolders of libDir, captured once; folders added later are not
    /// searched.
    /// </summary>
    private static string[] libSubDirs;

    public static void AddResolve()
    {
        // The paths must be ready before either handler can fire.
        InitPaths();
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
    }

    private static void InitPaths()
    {
        string s = AppDomain.CurrentDomain.BaseDirectory;
        // BaseDirectory ends with a directory separator; dropping that last character makes
        // GetParent return the real parent instead of the same folder.
        string dir = s.Remove(s.Length - 1);
        baseDir = dir;
        plugsDir = Path.Combine(dir, "plugins");
        libDir = Path.Combine(dir, "lib");
        // Plugins and lib each fall back independently to a sibling of the base folder, e.g. base
        // C:\App\bin with no bin\lib gives C:\App\lib; the fallback is not checked for existence.
        string parent = Directory.GetParent(dir)?.ToString();
        if (parent != null)
        {
            if (!Directory.Exists(plugsDir))
            {
                plugsDir = Path.Combine(parent, "plugins");
            }

            if (!Directory.Exists(libDir))
            {
                libDir = Path.Combine(parent, "lib");
            }
        }

        // A missing lib folder gives an empty list, so the handlers' subfolder loops do nothing.
        libSubDirs = Directory.Exists(libDir) ? Directory.GetDirectories(libDir) : new string[0];
    }

    public static void RemoveResolve()
    {
        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
    }

    /// <summary>
    /// Handles normal loads and returns null when no file is found, so the runtime reports the load
    /// failure as it would without the handler.
    /// </summary>
    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            Assembly asm = null;
            string name = args.Name;

            // Satellite resource assemblies live in a culture folder and only the neutral culture
            // is tried: Foo.resources with Culture=pl-PL becomes pl\Foo.resources.dll. It is
            // looked for in lib, then each lib subfolder, then plugins.
            if (name.Contains(".resources,"))
            {
                // A name with no Culture part, or with no comma after it, cannot be mapped and is
                // left unresolved.
                int st = name.IndexOf("Culture=");
                if (st < 0) return null;
                st += 8;
                int end = name.IndexOf(',', st);
                if (end <= 0) return null;

                string culture = name.Substring(st, end - st);
                st = culture.IndexOf('-');
                if (st > 0)
                {
                    culture = culture.Remove(st);
                }

                string subName = Path.Combine(culture, name.Substring(0, name.IndexOf(",")) + ".dll");
                if (LoadAssembly(Path.Combine(libDir, subName), ref asm)) return asm;
                foreach (var libSubDir in libSubDirs)
                {
                    if (LoadAssembly(Path.Combine(libSubDir, subName), ref asm)) return asm;
                }

                if (LoadAssembly(Path.Combine(plugsDir, subName), ref asm)) return asm;
                return null;
            }

            // Other assemblies use the simple name before the first comma and are searched in
            // plugins first, then lib, then lib subfolders, so a copy in plugins wins.
            int iof = name.IndexOf(",");
            string shortName = iof > 0 ? name.Substring(0, iof) : name;
            // PQDIFNet is mapped to PQDIFNet32.dll in a 32-bit process.
            string fullName = (shortName == "PQDIFNet" && !Environment.Is64BitProcess) ? shortName + "32.dll" : shortName + ".dll";
            if (LoadAssembly(Path.Combine(plugsDir, fullName), ref asm)) return asm;
            if (LoadAssembly(Path.Combine(libDir, fullName), ref asm)) return asm;
            foreach (var libSubDir in libSubDirs)
            {
                if (LoadAssembly(Path.Combine(libSubDir, fullName), ref asm)) return asm;
            }

            // Misses for log4net and for XmlSerializers assemblies are not logged; the XML
            // serializer looks for the latter optionally.
            if (!name.Contains("log4net") && !name.Contains(".XmlSerializers"))
            {
                LogujStack("Can't find dll: " + name);
            }
        }
        catch (Exception e)
        {
            // Failures while resolving log4net are rethrown instead of logged, because logging
            // itself goes through log4net.
            if (args.Name.Contains("log4net")) throw;
            Loguj(e);
        }

        return null;
    }

    /// <summary>
    /// Performs the same folder search for reflection-only loads. The runtime's own reflection-only
    /// load by full name is tried first and any failure from it is ignored. No culture or PQDIFNet
    /// mapping is applied here.
    /// </summary>
    private static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            string name = args.Name;
            Assembly asm = null;
            try
            {
                asm = Assembly.ReflectionOnlyLoad(name);
                if (asm != null) return asm;
            }
            catch
            { }

            int iof = name.IndexOf(",");
            string shortName = iof > 0 ? name.Substring(0, iof) : name;
            string fullName = shortName + ".dll";
            if (ReflectionOnlyLoadAssembly(Path.Combine(plugsDir, fullName), ref asm)) return asm;
            if (ReflectionOnlyLoadAssembly(Path.Combine(libDir, fullName), ref asm)) return asm;
            foreach (var libSubDir in libSubDirs)
            {
                if (ReflectionOnlyLoadAssembly(Path.Combine(libSubDir, fullName), ref asm)) return asm;
            }
        }
        catch (Exception e)
        {
            if (args.Name.Contains("log4net")) throw;
            Loguj(e);
        }

        return null;
    }

    /// <summary>
    /// Returns true as soon as the file exists; a file that exists but fails to load throws into
    /// the handler's catch rather than returning false.
    /// </summary>
    private static bool ReflectionOnlyLoadAssembly(string path, ref Assembly asm)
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

    /// <summary>
    /// Logs a missing assembly together with the current stack trace so the requesting code can be
    /// seen. Nothing is logged when the stack already runs through log4net, so a resolve triggered
    /// by logging does not log again.
    /// </summary>
    private static void LogujStack(string message)
    {
        string stack = new System.Diagnostics.StackTrace(true).ToString();
        if (!stack.Contains("log4net"))
            LogujStackI(message, stack);
    }

    private static void LogujStackI(string message, string stack)
    {
        if (Log == null)
        {
            Log = LogManager.GetLogger("AssemblyResolve");
        }

        // The full stack is written only when debug logging is on; otherwise just the message is
        // written at error level.
        if (Log.IsDebugEnabled)
            Log.Debug(message + "\r\n" + stack);
        else
            Log.Error(message);
    }

    /// <summary>
    /// Same contract as ReflectionOnlyLoadAssembly, but loads the file for execution through
    /// Assembly.LoadFrom.
    /// </summary>
    private static bool LoadAssembly(string path, ref Assembly asm)
    {
        if (File.Exists(path))
        {
            asm = Assembly.LoadFrom(path);
            return true;
        }

        return false;
    }

    public static string Company
    {
        get
        {
            return GetCompany();
        }
    }

    /// <summary>
    /// Reads the executing assembly's company attribute. When the attribute is absent, the cast
    /// yields null, the property access throws, and NA is returned. The value becomes a folder in
    /// the log path.
    /// </summary>
    private static string GetCompany()
    {
        try
        {
            return ((AssemblyCompanyAttribute) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
        }
        catch
        {
            return "NA";
        }
    }

    /// <summary>
    /// Rolls the log by size like its base class, but keeps old logs as numbered zip archives.
    /// </summary>
    private class ZipRollingFileAppender : RollingFileAppender
    {
        protected override void AdjustFileBeforeAppend()
        {
            try
            {
                string file = File;
                // QuietWriter counts the bytes written, and the file is archived only once that
                // count reaches MaxFileSize. Any failure here, including the cast, falls back to
                // the base class's own roll check.
                if (file != null && ((log4net.Util.CountingQuietTextWriter) QuietWriter).Count >= MaxFileSize)
                {
                    Zip(file);
                }
            }
            catch
            {
                base.AdjustFileBeforeAppend();
            }
        }

        /// <summary>
        /// Shifts the archives up by one and zips the current log into slot 1. With
        /// MaxSizeRollBackups 10 and Log.txt: Log.10.zip is deleted, Log.9.zip moves to Log.10.zip,
        /// and so on down to Log.1.zip moving to Log.2.zip; then Log.txt is zipped into Log.1.zip.
        /// </summary>
        private void Zip(string fullPath)
        {
            // The log must be closed before it can be read into the archive and deleted.
            CloseFile();

            string baseFileName = Path.ChangeExtension(fullPath, null) + ".";
            const string zipExtName = ".zip";
            int maxSizeRollBackups = MaxSizeRollBackups;
            // With zero or fewer backups no archive is made and the current log is simply deleted.
            if (maxSizeRollBackups > 0)
            {
                string toFile = baseFileName + maxSizeRollBackups + zipExtName;
                string fromFile = toFile;
                if (System.IO.File.Exists(toFile))
                {
                    System.IO.File.Delete(toFile);
                }

                for (int i = maxSizeRollBackups - 1; i > 0; i--)
                {
                    fromFile = baseFileName + i + zipExtName;
                    if (System.IO.File.Exists(fromFile))
                    {
                        System.IO.File.Move(fromFile, toFile);
                    }

                    toFile = fromFile;
                }

                // After the loop fromFile names slot 1; with MaxSizeRollBackups 1 the loop is
                // skipped and slot 1 is the archive deleted just above.
                using (var fs = new FileStream(fromFile, FileMode.Create))
                using (var arch = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    arch.CreateEntryFromFile(fullPath, Path.GetFileName(fullPath));
                }
            }

            System.IO.File.Delete(fullPath);
            // Reopened with append off, so logging continues in a fresh file under the same name.
            SafeOpenFile(fullPath, false);
        }
    }

    /// <summary>
    /// Adds each given object that is a log4net appender to the root logger, then adds the file
    /// log. The file goes to Company\Name\Log\Log.txt under the common or per-user application data
    /// folder. It rolls at 50MB, keeps 10 zipped backups, and is fed through a non-lossy 512-event
    /// buffer.
    /// </summary>
    public static void SetupLog4Net(string Name, string Ver, bool CommonApplicationData, params object[] Appenders)
    {
        // A failure in RMInject, including an assembly it needs being unloadable, is ignored so
        // that logging setup still goes ahead.
        try { RMInject(); } catch { }
        var hierarchy = (Hierarchy) log4net.LogManager.GetRepository();
        foreach (var appender in Appenders)
        {
            if (appender is log4net.Appender.IAppender logAppender)
            {
                hierarchy.Root.AddAppender(logAppender);
            }
        }

        // The header is built once here, so its timestamp and system info describe the moment
        // setup ran.
        var layout = new log4net.Layout.PatternLayout
        {
            ConversionPattern = "%date{yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} %-5level [%thread] %logger %message%newline",
            Header = $@"[Header]{DateTime.Now:yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} INFO  [0] App {Name} {Ver} {(IntPtr.Size == 4 ? "32-bit" : "64-bit")}
OS Info:
{GetSystemInfo()}
",
            Footer = "[Footer]"
        };
        layout.ActivateOptions();

        string logPath = Environment.GetFolderPath(CommonApplicationData ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
        logPath = Path.Combine(logPath, Company, Name, "Log", "Log.txt");
        var fileAppender = new ZipRollingFileAppender
        {
            File = logPath,
            PreserveLogFileNameExtension = true,
            AppendToFile = true,
            MaxSizeRollBackups = 10,
            MaximumFileSize = "50MB",
            RollingStyle = RollingFileAppender.RollingMode.Size,
            StaticLogFileName = true,
            LockingModel = new log4net.Appender.FileAppender.MinimalLock(),
            Layout = layout
        };
        fileAppender.ActivateOptions();

        // LoadEasyLogger names Easy.Logger types directly. If that assembly cannot be resolved the
        // call throws here; the file is then searched for by path and its appender is created
        // through reflection.
        try
        {
            LoadEasyLogger(hierarchy, fileAppender);
        }
        catch (Exception)
        {
            // Paths are still unset when SetupLog4Net runs before AddResolve.
            if (baseDir == null)
                InitPaths();
            Assembly asm = null;
            // Searched in the base folder, then lib, then the lib subfolders, stopping at the
            // first file found.
            if (!LoadAssembly(Path.Combine(baseDir, "Easy.Logger.dll"), ref asm)
                && !LoadAssembly(Path.Combine(libDir, "Easy.Logger.dll"), ref asm))
            {
                foreach (var libSubDir in libSubDirs)
                {
                    if (LoadAssembly(Path.Combine(libSubDir, "Easy.Logger.dll"), ref asm)) 
                        break;
                }
            }

            // Without Easy.Logger, log4net's synchronous BufferingForwardingAppender is used with
            // the same settings.
            if (asm is null)
            {
                var buffer = new BufferingForwardingAppender
                {
                    Lossy = false,
                    BufferSize = 512,
                    Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception
                };
                buffer.AddAppender(fileAppender);
                buffer.ActivateOptions();

                hierarchy.Root.AddAppender(buffer);
                hierarchy.Threshold = log4net.Core.Level.All;
                hierarchy.Configured = true;
                Loguj("Can't find Easy.Logger.dll");
            }
            else
            {
                // The type is created by name, so no compile-time reference is needed; the cast
                // requires it to derive from BufferingForwardingAppender.
                var buffer = Activator.CreateInstance(asm.GetType("Easy.Logger.AsyncBufferingForwardingAppender")) as BufferingForwardingAppender;
                buffer.Lossy = false;
                buffer.BufferSize = 512;
                buffer.Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception;
                buffer.AddAppender(fileAppender);
                buffer.ActivateOptions();

                hierarchy.Root.AddAppender(buffer);
                hierarchy.Threshold = log4net.Core.Level.All;
                hierarchy.Configured = true;
                Loguj("Easy.Logger.dll loaded indirectly");
            }
        }
    }

    /// <summary>
    /// NoInlining keeps the assemblies this method references from being needed while its caller is
    /// compiled, so a missing one fails at this call where the caller can catch it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void RMInject()
    {
        Resources.ResourceManagerWithID.Set(QUADETOR.Lib.RegENVIS.Read("Setting", "AddTranslationID", 0) == 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void LoadEasyLogger(Hierarchy hierarchy, RollingFileAppender rol)
    {
        var buffer = new Easy.Logger.AsyncBufferingForwardingAppender
        {
            Lossy = false,
            BufferSize = 512,
            Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception
        };
        buffer.AddAppender(rol);
        buffer.ActivateOptions();

        hierarchy.Root.AddAppender(buffer);
        hierarchy.Threshold = log4net.Core.Level.All;
        // Threshold All lets every level through until SetLogByEnvironmentVariable narrows it;
        // Configured marks the repository as set up.
        hierarchy.Configured = true;
    }

    public static string GetSystemInfo()
    {
        return GetSystemInfoWin();
    }

    private static string GetSystemInfoWin()
    {
        // Each part appends to result, so a failure keeps what was already gathered and adds the
        // message after a comma.
        string result = "";
        try
        {
            result += GetSystemInfo(new[] { "Name", "OSArchitecture", "Manufacturer", "FreePhysicalMemory", "SystemDirectory" }, "Win32_OperatingSystem"); //RAM
            result += GetSystemInfo(new[] { "TotalPhysicalMemory" }, "Win32_ComputerSystem");
            result += "\r\n";
            result += "CPU Info:\t";
            result += GetSystemInfo(new[] { "Name", "NumberOfCores", "AddressWidth", "DataWidth", "CurrentClockSpeed" }, "Win32_Processor");
            return result;
        }
        catch (Exception e)
        {
            return result + ", " + e.Message;
        }
    }

    /// <summary>
    /// Runs one WMI query for the given columns of a class and renders each as column, colon, tab,
    /// value, tab, using N/A for a missing value. On failure the text built so far is returned with
    /// the exception message after a comma.
    /// </summary>
    private static string GetSystemInfo(string[] info, string what)
    {
        var sb = new System.Text.StringBuilder();
        try
        {
            var si = new System.Text.StringBuilder();
            var i = info.GetEnumerator();
            if (i.MoveNext())
            {
                si.Append(i.Current);
                while (i.MoveNext())
                {
                    si.Append(",");
                    si.Append(i.Current);
                }
            }

            // The columns are joined with commas, e.g. SELECT Name,NumberOfCores FROM
            // Win32_Processor.
            var mBoard = new System.Management.ManagementObjectSearcher($"SELECT {si} FROM {what}");
            var data = mBoard.Get();
            foreach (var column in info)
            {
                object value = getProperty(data, column)?.Value;
                sb.Append(column);
                sb.Append(":  \t");
                sb.Append(value ?? "N/A");
                sb.Append('\t');
            }
        }
        catch (Exception e)
        {
            return sb.ToString() + ", " + e.Message;
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns the property from the first object in the collection that has it; an object lacking
    /// it throws and the next object is tried. With several processors, only the first one's values
    /// are reported.
    /// </summary>
    private static System.Management.PropertyData getProperty(System.Management.ManagementObjectCollection col, string property)
    {
        foreach (System.Management.ManagementObject o in col)
        {
            try
            {
                return o.Properties[property];
            }
            catch
            {
                // ignored
            }
        }

        return null;
    }

    /// <summary>
    /// Sets the repository threshold from the named environment variable, ignoring case: debug,
    /// info or error. An unset variable or any other value gives Error, and any failure leaves the
    /// threshold unchanged.
    /// </summary>
    public static void SetLogByEnvironmentVariable(string name)
    {
        try
        {
            log4net.Core.Level level;
            switch (Environment.GetEnvironmentVariable(name)?.ToLower())
            {
                case "debug":
                    level = log4net.Core.Level.Debug;
                    break;
                case "error":
                    level = log4net.Core.Level.Error;
                    break;
                case "info":
                    level = log4net.Core.Level.Info;
                    break;
                default:
                    level = log4net.Core.Level.Error;
                    break;
            }
            log4net.LogManager.GetRepository().Threshold = level;
        }
        catch { }
    }
}
