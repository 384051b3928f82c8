/*
 * Finds assemblies that the runtime cannot locate by searching a plugins folder, a lib folder and
 * each lib subfolder, either beside or one level above the application base. It also configures
 * log4net. AddResolve computes those folders once and then hooks the normal and reflection-only
 * resolve events. The handlers, the logging fallback and the lazy logger all share the same static
 * fields. SetupLog4Net builds a size-rolled log whose full files are zipped. That log is wrapped
 * in a buffering forwarder, which is asynchronous when Easy.Logger can be loaded and synchronous
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Util;
using Easy.Logger;
using QUADETOR;
using Resources;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal static class AssemblyResolve
{
    /// <summary>
    /// Created lazily on the first error or debug message, not at type initialization.
    /// </summary>
    private static ILog Log = null;
    /// <summary>
    /// Set by InitPaths and null until AddResolve or the logging fallback calls it.
    /// </summary>
    private static string plugsDir;
    private static string libDir;
    private static string baseDir;
    /// <summary>
    /// Holds the immediate subfolders of libDir, probed in the order Directory.GetDirectories
    /// returns them. It is empty when libDir does not exist.
    /// </summary>
    private static string[] libSubDirs;
    public static void AddResolve()
    {
        // Must run before the handlers are attached, because every resolve reads the folder
        // fields.
        InitPaths();

        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
    }

    private static void InitPaths()
    {
        string aName = AppDomain.CurrentDomain.BaseDirectory;
        // BaseDirectory ends with a separator. Dropping it makes Directory.GetParent return the
        // real parent rather than the same folder.
        aName = aName.Remove(aName.Length - 1);
        baseDir = aName;
        plugsDir = Path.Combine(aName, "plugins");
        libDir = Path.Combine(aName, "lib");
        string parent = Directory.GetParent(aName)?.ToString();
        // Each folder falls back independently to a sibling of the base folder. For example, base
        // C:\App\bin with no bin\lib uses C:\App\lib. With no parent, the base-folder paths are
        // kept even if they are missing.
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
        libSubDirs = Directory.Exists(libDir) ? Directory.GetDirectories(libDir) : new string[0];
    }

    public static void RemoveResolve()
    {
        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
    }

    /// <summary>
    /// Returns null when no file is found, so the runtime reports its usual load failure. A file
    /// that exists but fails to load is logged in the catch and also yields null.
    /// </summary>
    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            Assembly asm = null;
            string name = args.Name;
            if (name.Contains(".resources,"))
            {
                int ix = name.IndexOf("Culture=");
                if (ix >= 0)
                {
                    ix += 8;
                    int ix2 = name.IndexOf(',', ix);
                    if (ix2 > 0)
                    {
                        string lang = name.Substring(ix, ix2 - ix);
                        ix = lang.IndexOf('-');
                        if (ix > 0)
                        {
                            lang = lang.Remove(ix);
                        }
                        var fName = Path.Combine(lang, name.Substring(0, name.IndexOf(",")) + ".dll");
                        if (LoadAssembly(Path.Combine(libDir, fName), ref asm)) return asm;
                        foreach (var d in libSubDirs)
                        {
                            if (LoadAssembly(Path.Combine(d, fName), ref asm)) return asm;
                        }
                        if (LoadAssembly(Path.Combine(plugsDir, fName), ref asm)) return asm;
                    }
                }
            }
            else
            {
                int ix = name.IndexOf(",");
                var f = (ix > 0 ? name.Substring(0, ix) : name);
                // PQDIFNet maps to PQDIFNet32.dll in a 32-bit process and to PQDIFNet.dll
                // otherwise. Every other simple name just gets .dll appended.
                var dll = f + (f== "PQDIFNet"  && !Environment.Is64BitProcess? "32" : "") +".dll";

                // Ordinary assemblies are searched in plugins, then lib, then lib subfolders, so a
                // copy in plugins wins over one in lib.
                if (LoadAssembly(Path.Combine(plugsDir, dll), ref asm)) return asm;
                if (LoadAssembly(Path.Combine(libDir, dll), ref asm)) return asm;
                foreach (var d in libSubDirs)
                {
                    if (LoadAssembly(Path.Combine(d, dll), ref asm)) return asm;
                }
                if (!name.Contains("log4net") && !name.Contains(".XmlSerializers"))
                    LogujStack("Can't find dll: " + name);
            }
        }
        catch (Exception ex)
        {
            // Failures while resolving log4net itself are rethrown rather than passed to Loguj,
            // which needs log4net to record them.
            if (args.Name.Contains("log4net"))
                throw;
            Loguj(ex);
        }
        return null;
    }

    /// <summary>
    /// First tries the standard reflection-only load by full name, ignoring any failure, then
    /// searches the same folders as ordinary assemblies. Resource names and the PQDIFNet suffix get
    /// no special handling here.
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
            catch { }


            int ix = name.IndexOf(",");
            var dll = (ix > 0 ? name.Substring(0, ix) : name) + ".dll";
            if (ReflectionOnlyLoadAssembly(Path.Combine(plugsDir, dll), ref asm)) return asm;
            if (ReflectionOnlyLoadAssembly(Path.Combine(libDir, dll), ref asm)) return asm;
            foreach (var d in libSubDirs)
            {
                if (ReflectionOnlyLoadAssembly(Path.Combine(d, dll), ref asm)) return asm;
            }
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
    /// Returns true as soon as the file exists. A load failure throws to the caller's catch instead
    /// of returning false, so later folders are not tried.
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
            Log = LogManager.GetLogger("AssemblyResolve");

        Log.Error(message);
    }

    /// <summary>
    /// Resolutions requested from inside log4net code are not logged, since the captured stack then
    /// contains log4net frames and logging would re-enter the logger.
    /// </summary>
    private static void LogujStack(string message)
    {
        string stack = new StackTrace(true).ToString();  
        if (!stack.Contains("log4net"))
        {
            LogujStackI(message, stack);
        }
    }

    /// <summary>
    /// At Debug level the message is logged together with the stack trace. Otherwise only the
    /// message is logged, at Error.
    /// </summary>
    private static void LogujStackI(string message, string stack)
    {
        if (Log == null)
            Log = LogManager.GetLogger("AssemblyResolve");
        if (Log.IsDebugEnabled)
        {
            Log.Debug(message + "\r\n" + stack);
        }
        else
            Log.Error(message);
    }

    private static bool LoadAssembly(string path, ref Assembly asm)
    {
        if (File.Exists(path))
        {
            asm = Assembly.LoadFrom(path);
            return true;
        }
        return false;
    }

    public static string Company { get { return GetCompany(); } }

    /// <summary>
    /// Returns "NA" when the attribute is missing (the null dereference is caught) or cannot be
    /// read. The value becomes a folder name in the log path.
    /// </summary>
    private static string GetCompany()
    {
        try
        {
            AssemblyCompanyAttribute attribute = (AssemblyCompanyAttribute) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false);
            return attribute.Company;
        }
        catch
        {
            return "NA";
        }
    }

    /// <summary>
    /// Runs in this order: optional translation setup, then the caller's appenders (non-IAppender
    /// values are skipped), then a buffered rolling file appender on the root. With
    /// LocalApplicationData, Company X and Name App, the file is %LOCALAPPDATA%\X\App\Log\Log.txt.
    /// </summary>
    public static void SetupLog4Net(string Name, string Ver, bool CommonApplicationData, params  object[] Appenders)
    {
        try
        {
            // Any failure of the translation setup, including a missing assembly, is ignored so
            // that logging still gets configured.
            RMInject();
        }
        catch {    }
        var hier = (Hierarchy)LogManager.GetRepository();
        foreach (object o in Appenders)
        {
            var a = o as IAppender;
            if (a != null)
            {
                hier.Root.AddAppender(a);
            }

        }


        // The header gives start time, name, version, process bitness and WMI system info, and the
        // system info is queried once here.
        var patternLayout = new PatternLayout
        {
            ConversionPattern = "%date{yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} %-5level [%thread] %logger %message%newline",
            Header = string.Format("[Header]{0:yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} INFO  [0] App {1} {2} {3}\r\nOS Info:\r\n{4}\r\n",
                DateTime.Now, Name, Ver, IntPtr.Size == 4 ? "32-bit" : "64-bit", GetSystemInfo()),
            Footer = "[Footer]"

        };
        patternLayout.ActivateOptions();
        var str =
            Environment.GetFolderPath(CommonApplicationData ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
        str = Path.Combine(str, Company, Name, "Log", "Log.txt");
        // Rolls by size at 50 MB and keeps 10 numbered backups, which ZipRollingFileAppender
        // stores as zip files. MinimalLock opens the file only while writing.
        ZipRollingFileAppender app = new ZipRollingFileAppender
        {
            File = str,
            PreserveLogFileNameExtension = true,
            AppendToFile = true,
            MaxSizeRollBackups = 10,
            MaximumFileSize = "50MB",
            RollingStyle = RollingFileAppender.RollingMode.Size,
            StaticLogFileName = true,
            LockingModel = new FileAppender.MinimalLock(),
            Layout = patternLayout
        };
        app.ActivateOptions();
       
        // if we can add EasyLogger, use it
        try
        {
            // LoadEasyLogger is kept out of line, so a missing Easy.Logger.dll surfaces as an
            // exception when that method is called and is caught below. It cannot fail the
            // compilation of this method.
            LoadEasyLogger(hier, app);
        }
        catch (Exception)
        {
            // otherwise use buffer appender in log4net
            if (baseDir == null)
            {
                // baseDir is null when AddResolve was never called.
                InitPaths();
            }

            Assembly easy = null;
            // Looks in the base folder, then lib, then each lib subfolder, and stops at the first
            // file that exists.
            if (!LoadAssembly(Path.Combine(baseDir, "Easy.Logger.dll"), ref easy) && !LoadAssembly(Path.Combine(libDir, "Easy.Logger.dll"), ref easy))
            {
                foreach (var d in libSubDirs)
                {
                    if (LoadAssembly(Path.Combine(d, "Easy.Logger.dll"), ref easy))
                        break;
                }
            }
            if (easy == null)
            {
                // Without Easy.Logger, a synchronous, non-lossy buffer flushes every 512 events.
                // Message, thread name and exception are fixed at logging time because the events
                // are written later.
                var fa = new BufferingForwardingAppender
                {
                    Lossy = false,
                    BufferSize = 512,
                    Fix = FixFlags.Message | FixFlags.ThreadName | FixFlags.Exception
                   
                };

                fa.AddAppender(app);
                fa.ActivateOptions();

                hier.Root.AddAppender(fa);
                hier.Threshold = Level.All;
                hier.Configured = true;

                Loguj("Can't find Easy.Logger.dll");
            }
            else
            {
                // Creates the asynchronous forwarder by reflection from the loaded file, so this
                // path needs no compile-time binding to it.
                BufferingForwardingAppender ea = Activator.CreateInstance(easy.GetType("Easy.Logger.AsyncBufferingForwardingAppender")) as BufferingForwardingAppender;
                ea.Lossy = false;
                ea.BufferSize = 512;
                ea.Fix = FixFlags.Message | FixFlags.ThreadName | FixFlags.Exception;
                ea.AddAppender(app);
                ea.ActivateOptions();

                hier.Root.AddAppender(ea);
                hier.Threshold = Level.All;
                hier.Configured = true;

                Loguj("Easy.Logger.dll loaded indirectly");
            }
        }
    }

    /// <summary>
    /// Kept out of line like LoadEasyLogger, so a missing QUADETOR or Resources assembly fails
    /// inside the try in SetupLog4Net. AddTranslationID is read with 0 as the default, and only the
    /// value 1 enables it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RMInject()
    {
        ResourceManagerWithID.Set(QUADETOR.Lib.RegENVIS.Read("Setting", "AddTranslationID", 0) == 1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LoadEasyLogger(Hierarchy r, RollingFileAppender rol)
    {
        // Uses the same buffer settings as the fallback, but with Easy.Logger's asynchronous
        // forwarder.
        var app = new AsyncBufferingForwardingAppender
        {
            Lossy = false,
            BufferSize = 512,
            Fix = FixFlags.Message | FixFlags.ThreadName | FixFlags.Exception
        };
        app.AddAppender(rol);
        app.ActivateOptions();

        r.Root.AddAppender(app);
        r.Threshold = Level.All;
        r.Configured = true;
    }

    public static string GetSystemInfo()
    {
        return GetSystemInfoWin();
    }

    private static string GetSystemInfoWin()
    {
        // Sections are concatenated as tab-separated name/value pairs. On failure, the text
        // gathered so far is kept and the error message is appended.
        var info = "";
        try
        {
            info += GetSystemInfo(new[]
            {
                "Name", "OSArchitecture",
                "Manufacturer", "FreePhysicalMemory",
                "SystemDirectory"
            }, "Win32_OperatingSystem");
            info += GetSystemInfo(new[]
            {
                "TotalPhysicalMemory"
            }, "Win32_ComputerSystem");
            info += "\r\n";
            info += "CPU Info:\t";
            info += GetSystemInfo(new[]
            {
                "Name", "NumberOfCores", "AddressWidth", "DataWidth", "CurrentClockSpeed"
            }, "Win32_Processor");

            return info;
        }
        catch (Exception e)
        {
            return info + ", " + e.Message;
        }
    }

    /// <summary>
    /// Joins the names into one WQL query. For example, {"TotalPhysicalMemory"} with
    /// Win32_ComputerSystem gives SELECT TotalPhysicalMemory FROM Win32_ComputerSystem and writes
    /// "TotalPhysicalMemory:  \t&lt;value&gt;\t". Missing values print N/A, and an error returns
    /// the text so far plus the message.
    /// </summary>
    private static string GetSystemInfo(string[] info, string what)
    {
        StringBuilder bld = new StringBuilder();
        try
        {
            var bl = new StringBuilder();

            var en = info.GetEnumerator();

            if (en.MoveNext())
            {
                    bl.Append(en.Current);
                    while(en.MoveNext())
                    {
                        bl.Append(",");
                        bl.Append(en.Current);
                    }
                }


            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT " + bl + " FROM " + what);
            ManagementObjectCollection moc = mos.Get();
                foreach (var inf in info)
                {
                    var vl = getProperty(moc, inf)?.Value;
                    bld.Append(inf);
                    bld.Append(":  \t");
                    bld.Append(vl ?? "N/A");
                    bld.Append('\t');
                }

        }
        catch (Exception e)
        {
            return bld.ToString() + ", " + e.Message;
        }
        return bld.ToString();
    }

    /// <summary>
    /// Uses the first object whose property lookup does not throw, so only one processor is
    /// reported on multi-processor machines. Returns null for an empty result.
    /// </summary>
    private static PropertyData getProperty(ManagementObjectCollection col, string property)
    {
        foreach (ManagementObject obj in col)
        {
            try
            {
                return obj.Properties[property];
            }
            catch { }
        }
        return null;
    }

    /// <summary>
    /// Matching is case-insensitive, so "Debug" sets Debug. An unset variable, or any value other
    /// than debug, error or info, sets Error.
    /// </summary>
    public static void SetLogByEnvironmentVariable(string name)
    {
        try
        {
            Level level;
            var v = Environment.GetEnvironmentVariable(name);
            switch (v?.ToLower())
            {
                case "debug":
                    level = Level.Debug;
                    break;
                case "error":
                    level = Level.Error;
                    break;
                case "info":
                    level = Level.Info;
                    break;
                default:
                    level = Level.Error;
                    break;
            }
            LogManager.GetRepository().Threshold = level;
        }
        catch { }
    }

    /// <summary>
    /// Zips each full log instead of renaming it, producing Log.1.zip to Log.N.zip beside Log.txt.
    /// </summary>
    private class ZipRollingFileAppender : RollingFileAppender
    {
        /// <summary>
        /// Base rolling runs only if the size check or the zipping throws, for example when
        /// QuietWriter is not a counting writer. Otherwise the file is either zipped or left as it
        /// is.
        /// </summary>
        protected override void AdjustFileBeforeAppend()
        {
            try
            {
                string f = File;
                if (f != null && ((CountingQuietTextWriter)QuietWriter).Count >= MaxFileSize)
                {
                    Zip(f);
                }
            }
            catch
            {
                base.AdjustFileBeforeAppend();
            }
        }

        /// <summary>
        /// With 10 backups and Log.txt, Log.10.zip is deleted and Log.9.zip to Log.1.zip each move
        /// up by one. The full log then goes into a new Log.1.zip, and Log.txt is deleted and
        /// reopened. With 0 or fewer backups, the log is deleted without an archive.
        /// </summary>
        private void Zip(string f)
        {
            CloseFile();

            // Delete the oldest file, to keep Windows happy.
            string fileWihoutExtension = Path.ChangeExtension(f, null) + ".";
            var ext = ".zip";
            int MaxSizeRollBackups = this.MaxSizeRollBackups;
            if (MaxSizeRollBackups > 0)
            {
                // With a single backup the loop does not run, so from and to both name Log.1.zip,
                // which is deleted and then recreated.
                string from, to = fileWihoutExtension + MaxSizeRollBackups + ext;
                from = to;
                if (System.IO.File.Exists(to))
                {
                    System.IO.File.Delete(to);
                }
                // Map {(MaxBackupIndex - 1), ..., 2, 1} to {MaxBackupIndex, ..., 3, 2}
                for (int i = MaxSizeRollBackups - 1; i > 0; i--)
                {
                    from = fileWihoutExtension + i + ext;
                    if (System.IO.File.Exists(from))
                    {
                        System.IO.File.Move(from, to);
                    }
                    to = from;
                }
                using (FileStream newFile = new FileStream(from, FileMode.Create))
                {
                    using (ZipArchive arch = new ZipArchive(newFile, ZipArchiveMode.Create))
                    {
                        // Add the log file to the archive.
                       arch.CreateEntryFromFile(f, Path.GetFileName(f));
                    }
                }
            }

            // We may not have space to create the new file before deleting files, so delete afterwards
            System.IO.File.Delete(f);

            // Reopening with append set to false starts a new, empty file.
            SafeOpenFile(f, false);
        }
    }
}
