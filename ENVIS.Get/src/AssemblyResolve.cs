/*
 * Finds assemblies the runtime cannot locate by probing a plugins folder, a lib folder and lib's
 * immediate subfolders, located next to the base directory or, failing that, one level above it.
 * AddResolve fills the shared path fields through InitPaths and then hooks the normal and
 * reflection-only resolve events, so the paths are set before any probe runs. SetupLog4Net reuses
 * the same probing to find Easy.Logger. It builds a log4net root whose size-rolling file appender
 * packs full logs into numbered zip files, behind a buffering forwarding appender, and writes WMI
 * system details into the log header.
 */
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class AssemblyResolve
{
	/// <summary>
	/// The path fields stay null until InitPaths runs, through AddResolve or the fallback in
	/// SetupLog4Net.
	/// </summary>
	private static string plugsDir;
	private static string libDir;
	private static string baseDir;
	private static string[] libSubDirs;

	public static void AddResolve()
	{
		InitPaths();
		AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
	}

	private static void InitPaths()
	{
		var s = AppDomain.CurrentDomain.BaseDirectory;
		// Drops the last character, the trailing separator of BaseDirectory, so GetParent returns
		// the folder above; "C:\App\bin\" becomes "C:\App\bin" with parent "C:\App".
		var b = s.Remove(s.Length - 1);
		baseDir = b;
		plugsDir = Path.Combine(b, "plugins");
		libDir = Path.Combine(b, "lib");
		var p = Directory.GetParent(b)?.ToString();
		if (p != null)
		{
			// Each folder falls back to the parent only when it is missing beside the base
			// directory.
			if (!Directory.Exists(plugsDir))
				plugsDir = Path.Combine(p, "plugins");
			if (!Directory.Exists(libDir))
				libDir = Path.Combine(p, "lib");
		}
		// Subfolders are listed once here, so folders created later are never probed.
		libSubDirs = Directory.Exists(libDir) ? Directory.GetDirectories(libDir) : new string[0];
	}

	public static void RemoveResolve()
	{
		AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
		AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
	}

	private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
	{
		try
		{
			Assembly asm = null;
			string fullname = args.Name;
			if (fullname.Contains(".resources,"))
			{
				var co = "Culture=";
				int i1 = fullname.IndexOf(co);
				if (i1 >= 0)
				{
					i1 = i1 + co.Length;
					int i2 = fullname.IndexOf(',', i1);
					// A comma must follow the culture value; if Culture is the last field, nothing
					// is probed and null is returned.
					if (i2 > 0)
					{
						var culture = fullname.Substring(i1, i2 - i1);
						i1 = culture.IndexOf('-');
						if (i1 > 0)
							culture = culture.Remove(i1);
						var La = Path.Combine(culture, fullname.Substring(0, fullname.IndexOf(",")) + ".dll");

						if (LoadAssembly(Path.Combine(libDir, La), ref asm)) return asm;

						foreach (var d in libSubDirs)
							if (LoadAssembly(Path.Combine(d, La), ref asm)) return asm;

						if (LoadAssembly(Path.Combine(plugsDir, La), ref asm)) return asm;
					}
				}
			}
			else
			{
				var i = fullname.IndexOf(",");
				var name = i > 0 ? fullname.Substring(0, i) : fullname;
				// In a 32-bit process PQDIFNet is loaded from a file named PQDIFNet32.dll instead.
				var na = (name == "PQDIFNet" && !Environment.Is64BitProcess) ? name + "32.dll" : name + ".dll";

				// The first existing file wins; if LoadFrom throws on it, later folders are not
				// tried and the exception goes to the catch below.
				if (LoadAssembly(Path.Combine(plugsDir, na), ref asm)) return asm;

				if (LoadAssembly(Path.Combine(libDir, na), ref asm)) return asm;

				foreach (var d in libSubDirs)
					if (LoadAssembly(Path.Combine(d, na), ref asm)) return asm;

				// Misses for log4net and XmlSerializers assemblies are not logged.
				if (!fullname.Contains("log4net") && !fullname.Contains(".XmlSerializers"))
					LogujStack("Can't find dll: " + fullname);
			}
		}
		catch (Exception ex)
		{
			// A failure while resolving log4net is rethrown rather than reported through log4net
			// itself.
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
			var fullname = args.Name;
			Assembly asm = null;
			{
				try
				{
					// Binding by full name is tried first; any failure is ignored and file probing
					// follows.
					asm = Assembly.ReflectionOnlyLoad(fullname);
					if (asm != null)
						return asm;
				}
				catch
				{
				}
			}

			var i = fullname.IndexOf(",");
			var name = (i > 0 ? fullname.Substring(0, i) : fullname) + ".dll";

			if (ReflectionOnlyLoadAssembly(Path.Combine(plugsDir, name), ref asm)) return asm;

			if (ReflectionOnlyLoadAssembly(Path.Combine(libDir, name), ref asm)) return asm;

			foreach (var d in libSubDirs)
				if (ReflectionOnlyLoadAssembly(Path.Combine(d, name), ref asm)) return asm;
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
	/// Same contract as LoadAssembly: true once the file exists and loads; a load exception
	/// propagates to the caller's catch.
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

	/// <summary>
	/// Created lazily and shared by Loguj and LogujStackI.
	/// </summary>
	private static ILog Log;

	private static void Loguj(object message)
	{
		if (Log == null)
			Log = LogManager.GetLogger("AssemblyResolve");
		Log.Error(message);
	}

	private static void LogujStack(string message)
	{
		var s = new StackTrace(true).ToString();
		// Resolutions requested from inside log4net are not logged, which keeps logging from
		// re-entering the logger.
		if (!s.Contains("log4net"))
			LogujStackI(message, s);
	}

	private static void LogujStackI(string message, string stack)
	{
		if (Log == null)
			Log = LogManager.GetLogger("AssemblyResolve");
		// At Debug the full stack is written; otherwise only the message, at Error level.
		if (Log.IsDebugEnabled)
			Log.Debug(message + "\r\n" + stack);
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

	public static string Company
	{
		get { return GetCompany(); }
	}

	private static string GetCompany()
	{
		try
		{
			// A missing attribute makes the cast null and the property access throw, so "NA" is
			// returned; the result becomes a folder name in the log path.
			return (AssemblyCompanyAttribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute).Company;
		}
		catch
		{
		}
		return "NA";
	}

	public static void SetupLog4Net(string Name, string Ver, bool CommonApplicationData, params object[] Appenders)
	{
		try
		{
			// RMInject is kept separate and not inlined so that a failure to load the types it
			// uses is thrown inside this try rather than when SetupLog4Net itself is compiled.
			RMInject();
		}
		catch
		{
		}

		var h = (Hierarchy)LogManager.GetRepository();
		// Entries that are not IAppender are skipped without notice.
		foreach (var A in Appenders)
		{
			var ap = A as log4net.Appender.IAppender;
			if (ap != null)
				h.Root.AddAppender(ap);
		}

		var patternLayout = new log4net.Layout.PatternLayout
		{
			ConversionPattern = "%date{yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} %-5level [%thread] %logger %message%newline",
			Header = string.Format("[Header]{0:yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} INFO  [0] App {1} {2} {3}\r\nOS Info:\r\n{4}\r\n", DateTime.Now, Name, Ver, IntPtr.Size == 4 ? "32-bit" : "64-bit", GetSystemInfo()),
			Footer = "[Footer]"
		};
		patternLayout.ActivateOptions();

		var root = Environment.GetFolderPath(CommonApplicationData ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
		// Gives for example ApplicationData\Company\Name\Log\Log.txt.
		root = Path.Combine(root, Company, Name, "Log", "Log.txt");
		var roll = new ZipRollingFileAppender()
		{
			File = root,
			PreserveLogFileNameExtension = true,
			AppendToFile = true,
			MaxSizeRollBackups = 10,
			MaximumFileSize = "50MB",
			RollingStyle = RollingFileAppender.RollingMode.Size,
			StaticLogFileName = true,
			LockingModel = new FileAppender.MinimalLock(),

			Layout = patternLayout
		};
		roll.ActivateOptions();

		try
		{
			// If Easy.Logger cannot be bound directly, the catch probes the base directory, lib
			// and lib subfolders, but not plugins.
			LoadEasyLogger(h, roll);
		}
		catch (Exception)
		{
			// Covers callers that set up logging without calling AddResolve first.
			if (baseDir == null)
				InitPaths();
			Assembly asm = null;
			if (!LoadAssembly(Path.Combine(baseDir, "Easy.Logger.dll"), ref asm)
			 && !LoadAssembly(Path.Combine(libDir, "Easy.Logger.dll"), ref asm))
				foreach (var d in libSubDirs)
					if (LoadAssembly(Path.Combine(d, "Easy.Logger.dll"), ref asm))
						break;
			// Without Easy.Logger the standard synchronous buffering appender is used with the
			// same settings.
			if (asm == null)
			{
				var async = new log4net.Appender.BufferingForwardingAppender
				{
					Lossy = false,
					BufferSize = 512,
					Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception
				};
				async.AddAppender(roll);
				async.ActivateOptions();
				h.Root.AddAppender(async);
				h.Threshold = log4net.Core.Level.All;
				h.Configured = true;
				Loguj("Can't find Easy.Logger.dll");
			}
			else
			{
				// The type is looked up by name on the probed assembly, so no compile-time binding
				// to Easy.Logger is needed here.
				var async = Activator.CreateInstance(asm.GetType("Easy.Logger.AsyncBufferingForwardingAppender")) as log4net.Appender.BufferingForwardingAppender;
				async.Lossy = false;
				async.BufferSize = 512;
				async.Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception;
				async.AddAppender(roll);
				async.ActivateOptions();
				h.Root.AddAppender(async);
				h.Threshold = log4net.Core.Level.All;
				h.Configured = true;
				Loguj("Easy.Logger.dll loaded indirectly");
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void RMInject()
	{
		Resources.ResourceManagerWithID.Set(QUADETOR.Lib.RegENVIS.Read("Setting", "AddTranslationID", 0) == 1);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void LoadEasyLogger(Hierarchy r, RollingFileAppender rol)
	{
		var async = new Easy.Logger.AsyncBufferingForwardingAppender
		{
			Lossy = false,
			BufferSize = 512,
			Fix = log4net.Core.FixFlags.Message | log4net.Core.FixFlags.ThreadName | log4net.Core.FixFlags.Exception
		};
		async.AddAppender(rol);
		async.ActivateOptions();
		r.Root.AddAppender(async);
		r.Threshold = log4net.Core.Level.All;
		r.Configured = true;
	}

	public static string GetSystemInfo()
	{
		return GetSystemInfoWin();
	}

	private static string GetSystemInfoWin()
	{
		var S = "";
		try
		{
			// If a query throws, the text gathered so far is returned with the error message
			// appended.
			S += GetSystemInfo(new[] { "Name", "OSArchitecture", "Manufacturer", "FreePhysicalMemory", "SystemDirectory" }, "Win32_OperatingSystem");

			S += (GetSystemInfo(new[] { "TotalPhysicalMemory" }, "Win32_ComputerSystem"));

			S += "\r\n";

			S += ("CPU Info:\t");

			S += (GetSystemInfo(new[] { "Name", "NumberOfCores", "AddressWidth", "DataWidth", "CurrentClockSpeed" }, "Win32_Processor"));
			return S;
		}
		catch (Exception e)
		{
			return S + ", " + e.Message;
		}
	}

	private static string GetSystemInfo(string[] info, string what)
	{
		var ret = new System.Text.StringBuilder();
		try
		{
			var names = new System.Text.StringBuilder();
			// Joins the names with commas for the WMI select, e.g. "Name,NumberOfCores".
			var enumerator = info.GetEnumerator();
			if (enumerator.MoveNext())
			{
				names.Append(enumerator.Current);
				while (enumerator.MoveNext())
				{
					names.Append(",");
					names.Append(enumerator.Current);
				}
			}
			var s = new System.Management.ManagementObjectSearcher("SELECT " + names + " FROM " + what);
			var col = s.Get();
			foreach (var prog in info)
			{
				// Only the first instance that has the property is read, and an empty result
				// prints "N/A".
				var v = getProperty(col, prog)?.Value;
				ret.Append(prog);
				ret.Append(":  \t");
				ret.Append(v ?? "N/A");
				ret.Append('\t');
			}
		}
		catch (Exception e)
		{
			return ret + ", " + e.Message;
		}
		return ret.ToString();
	}

	private static System.Management.PropertyData getProperty(System.Management.ManagementObjectCollection col, string property)
	{
		foreach (System.Management.ManagementObject instance in col)
		{
			try
			{
				return instance.Properties[property];
			}
			catch
			{
			}
		}
		return null;
	}

	public static void SetLogByEnvironmentVariable(string name)
	{
		try
		{
			log4net.Core.Level l;
			// An unset or unrecognised value sets the Error threshold.
			switch (Environment.GetEnvironmentVariable(name)?.ToLower())
			{
				case "debug": l = log4net.Core.Level.Debug; break;
				case "error": l = log4net.Core.Level.Error; break;
				case "info": l = log4net.Core.Level.Info; break;
				default: l = log4net.Core.Level.Error; break;
			}
			log4net.LogManager.GetRepository().Threshold = l;
		}
		catch
		{
		}
	}

	private class ZipRollingFileAppender : RollingFileAppender
	{
		protected override void AdjustFileBeforeAppend()
		{
			try
			{
				var f = File;
				// If the writer is not a counting writer or anything here throws, the base class's
				// own rolling runs instead.
				if (f != null && ((log4net.Util.CountingQuietTextWriter)QuietWriter).Count >= MaxFileSize)
					Zip(f);
			}
			catch
			{
				base.AdjustFileBeforeAppend();
			}
		}

		private void Zip(string f)
		{
			CloseFile();
			// "...\Log\Log.txt" gives the prefix "...\Log\Log.", so archives are named Log.1.zip
			// up to Log.N.zip.
			var f0 = Path.ChangeExtension(f, null) + ".";
			var f1 = ".zip";
			var MaxRolls = MaxSizeRollBackups;
			if (MaxRolls > 0)
			{
				// With MaxRolls 3: Log.3.zip is deleted, Log.2 moves to Log.3, Log.1 moves to
				// Log.2, and the current log is zipped into the freed Log.1.zip.
				var to = f0 + MaxRolls + f1;
				var from = to;
				if (System.IO.File.Exists(to))
					System.IO.File.Delete(to);
				for (int i = MaxRolls - 1; i > 0; i--)
				{
					from = f0 + i + f1;
					if (System.IO.File.Exists(from))
						System.IO.File.Move(from, to);
					to = from;
				}
				using (FileStream zipToOpen = new FileStream(from, FileMode.Create))
				{
					using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
					{
						archive.CreateEntryFromFile(f, Path.GetFileName(f));
					}
				}
			}
			// When MaxSizeRollBackups is zero or less, the full log is deleted without an archive.
			System.IO.File.Delete(f);
			// Reopens the same file name empty, since append is false.
			SafeOpenFile(f, false);
		}
	}
}
