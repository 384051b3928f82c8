/*
 * Finds dependency assemblies that the runtime cannot locate by itself, and sets up process-wide
 * logging. AddResolve first fixes the plugins, lib and lib-subfolder search paths, then hooks the
 * normal and reflection-only resolve events; each handler turns the requested name into a file
 * name, tries those folders in turn and loads the first file that exists. SetupLog4Net builds a
 * size-limited file appender whose full logs are zipped into numbered backups. It wraps that
 * appender in a buffering forwarder, using the asynchronous one from Easy.Logger when that can be
 * loaded, and attaches it to the root logger. Each log header carries machine details gathered
 * through WMI queries.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using System.Management;
using log4net.Layout;
using log4net.Core;
using log4net.Repository.Hierarchy;
using log4net.Appender;
using System.Runtime.CompilerServices;

internal static class AssemblyResolve {
	/// <summary>
	/// Created on first use by Loguj or LogujStackI, so a resolve event that fires before
	/// SetupLog4Net can still log.
	/// </summary>
	private static log4net.ILog Log;

	/// <summary>
	/// Search folders filled by InitPaths; the handlers pass them to Path.Combine, which throws on
	/// null, so InitPaths must run first.
	/// </summary>
	private static string plugsDir;
	private static string libDir;
	private static string baseDir;
	/// <summary>
	/// Only the direct subfolders of libDir, read once; folders created later are not searched, and
	/// the array is empty when libDir does not exist.
	/// </summary>
	private static string[] libSubDirs;

	public static void AddResolve() {
		InitPaths();
		AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
	}

	private static void InitPaths()
	{
		var baseDirX = AppDomain.CurrentDomain.BaseDirectory;
		// Assumes BaseDirectory ends with a separator: "C:\App\bin\" becomes "C:\App\bin", so
		// GetParent below yields "C:\App" instead of the same folder.
		baseDir = baseDirX.Remove(baseDirX.Length - 1);
		plugsDir = Path.Combine(baseDir, "plugins");
		libDir = Path.Combine(baseDir, "lib");
		// Each folder falls back to the parent's one only when the base folder lacks it, e.g.
		// "C:\App\bin" without lib gives "C:\App\lib"; at a drive root the parent is null and the
		// base paths stay.
		var pc = Directory.GetParent(baseDir)?.ToString();
		if (pc != null) {
			if (!Directory.Exists(plugsDir)) {
				plugsDir = Path.Combine(pc, "plugins");
			}
			if (!Directory.Exists(libDir)) {
				libDir = Path.Combine(pc, "lib");
			}
		}
		libSubDirs = Directory.Exists(libDir) ? Directory.GetDirectories(libDir) : new string[0];
	}

	public static void RemoveResolve() {
		AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
		AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
	}

	/// <summary>
	/// Returns null when no file matches, which leaves the load failure to the runtime; plain
	/// assemblies are searched in plugins, then lib, then each lib subfolder.
	/// </summary>
	private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
		try {
			Assembly asm = null;
			var name = args.Name;
			//恢复多国语言编译后资源引用无效的问题
			if (name.Contains(".resources,")) {
				int x = name.IndexOf("Culture=");
				if (x < 0)
					return null;
				x = x + 8;
				int e = name.IndexOf(',', x);
				if (e <= 0)
					return null;
				var n = name.Substring(x, e - x);
				x = n.IndexOf('-');
				if (x > 0)
					n = n.Remove(x);
				var l = Path.Combine(n, name.Substring(0, name.IndexOf(",")) + ".dll");
				// Satellite assemblies use a different order from plain ones: lib, then lib
				// subfolders, then plugins.
				if (LoadAssembly(Path.Combine(libDir, l), ref asm))
					return asm;
				foreach (var item in libSubDirs) {
					if (LoadAssembly(Path.Combine(item, l), ref asm))
						return asm;
				}
				if (LoadAssembly(Path.Combine(plugsDir, l), ref asm)) {
					return asm;
				}
				return null;
			}

			var p = name.IndexOf(",");
			var fileName = p > 0 ? name.Substring(0, p) : name;
			// A name without a comma is used whole; only PQDIFNet in a 32-bit process maps to a
			// different file, "PQDIFNet32.dll".
			var f = fileName == "PQDIFNet" && !Environment.Is64BitProcess ? fileName + "32.dll" : fileName + ".dll";
			if (LoadAssembly(Path.Combine(plugsDir, f), ref asm)) {
				return asm;
			}
			if (LoadAssembly(Path.Combine(libDir, f), ref asm))
				return asm;
			foreach (var item in libSubDirs) {
				if (LoadAssembly(Path.Combine(item, f), ref asm))
					return asm;
			}

			// Misses for log4net itself are not logged, since logging needs log4net loaded; every
			// other miss is logged with a stack trace.
			if (!name.Contains("log4net") && !name.Contains(".XmlSerializers"))
				LogujStack("Can't find dll: " + name);
		}
		catch(Exception x) {
			// A failure while resolving log4net is rethrown, because Loguj would need log4net to
			// report it.
			if(args.Name.Contains("log4net"))
				throw;
			Loguj(x);
		}
		return null;
	}

	/// <summary>
	/// Tries a reflection-only load by full name first, ignoring its errors, then the same folder
	/// order as plain assemblies; there is no satellite or PQDIFNet handling and no miss logging
	/// here.
	/// </summary>
	private static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args) {
		try {
			var name = args.Name;
			Assembly asm = null;
			try {
				asm = Assembly.ReflectionOnlyLoad(name);
				if (asm != null) return asm;
			}
			catch { }

			int p = name.IndexOf(",");
			string f =  name.Substring(0, p > 0 ? p : name.Length) + ".dll";
			if (ReflectionOnlyLoadAssembly(Path.Combine(plugsDir, f), ref asm)) {
				return asm;
			}
			if (ReflectionOnlyLoadAssembly(Path.Combine(libDir, f), ref asm))
				return asm;
			foreach (var item in libSubDirs) {
				if (ReflectionOnlyLoadAssembly(Path.Combine(item, f), ref asm))
					return asm;
			}
		}
		catch(Exception x) {
			if(args.Name.Contains("log4net"))
				throw;
			Loguj(x);
		}
		return null;
	}

	/// <summary>
	/// Returns false only when the file is absent; a file that exists but fails to load throws to
	/// the handler's catch, which ends the search instead of trying the next folder.
	/// </summary>
	private static bool ReflectionOnlyLoadAssembly(string path, ref Assembly asm)
	{
		if (!File.Exists(path))
			return false;
		asm = Assembly.ReflectionOnlyLoadFrom(path);
		return true;
	}

	private static void Loguj(object message) {
		if (Log == null)
			Log = log4net.LogManager.GetLogger("AssemblyResolve");
		Log.Error(message);
	}

	/// <summary>
	/// Skips logging when log4net is already on the call stack, i.e. when the lookup was started
	/// from inside logging.
	/// </summary>
	private static void LogujStack(string message) {
		var stack = new StackTrace(true).ToString();
		if (!stack.Contains("log4net"))
			LogujStackI(message, stack);
	}

	private static void LogujStackI(string message, string stack) {
		if (Log == null)
			Log = log4net.LogManager.GetLogger("AssemblyResolve");
		// With Debug enabled the full stack is written; otherwise only the message is written, at
		// Error level.
		if (Log.IsDebugEnabled)
			Log.Debug(message + "\r\n" + stack);
		else
			Log.Error(message);
	}

	private static bool LoadAssembly(string path, ref Assembly asm)
	{
		if (!File.Exists(path))
			return false;
		asm = Assembly.LoadFrom(path);
		return true;
	}

	public static string Company
	{
		get
		{
			return GetCompany();
		}
	}

	/// <summary>
	/// Falls back to "NA" when the executing assembly has no company attribute (the null cast then
	/// throws); the result names a folder in the log path.
	/// </summary>
	private static string GetCompany()
	{
		try
		{
			return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
		}
		catch
		{
			return "NA";
		}
	}

	/// <summary>
	/// Appenders items that are not IAppender are skipped; a failure in RMInject is ignored so
	/// logging still starts.
	/// </summary>
	public static void SetupLog4Net(string Name, string Ver, bool CommonApplicationData, params object[] Appenders)
	{
		try {
			RMInject();
		} catch {
		}

		var root = (Hierarchy)log4net.LogManager.GetRepository();
		foreach (var item in Appenders)
		{
			var ap = item as log4net.Appender.IAppender;
			if (ap != null)
				root.Root.AddAppender(ap);
		}

		var pl = new PatternLayout() {
			ConversionPattern = "%date{yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} %-5level [%thread] %logger %message%newline",
			Header = string.Format("[Header]{0:yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffK} INFO  [0] App {1} {2} {3}{5}OS Info:{5}{4}{5}", DateTime.Now, Name, Ver, IntPtr.Size == 4 ? "32-bit" : "64-bit", GetSystemInfo(), "\r\n"),
			Footer = "[Footer]",
		};
		pl.ActivateOptions();
		var path = Environment.GetFolderPath(CommonApplicationData ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
		// E.g. Name "e_export" with CommonApplicationData false gives
		// LocalApplicationData\<Company>\e_export\Log\Log.txt.
		path = Path.Combine(new[] { path, Company, Name, "Log", "Log.txt" });
		// MinimalLock opens the file only while writing; the size limit and backup count drive the
		// zipping in ZipRollingFileAppender rather than ordinary rolling.
		var appender = new ZipRollingFileAppender() {
			File = path,
			PreserveLogFileNameExtension = true,
			AppendToFile = true,
			MaxSizeRollBackups = 10,
			MaximumFileSize = "50MB",
			RollingStyle = RollingFileAppender.RollingMode.Size,
			StaticLogFileName = true,
			LockingModel = new FileAppender.MinimalLock(),
			Layout = pl,
		};
		appender.ActivateOptions();

		try {
			LoadEasyLogger(root, appender);
		}
		catch (Exception) {
			if(baseDir == null)
				InitPaths();
			Assembly loggerAsm = null;
			if (!LoadAssembly(Path.Combine(baseDir, "Easy.Logger.dll"), ref loggerAsm)) {
				if(!LoadAssembly(Path.Combine(libDir, "Easy.Logger.dll"), ref loggerAsm)) {
					// The first lib subfolder that holds the file wins.
					foreach (var item in libSubDirs) {
						if (LoadAssembly(Path.Combine(item, "Easy.Logger.dll"), ref loggerAsm))
							break;
					}
				}
			}
			if(loggerAsm == null) {
				// Non-lossy, so a full 512-event buffer is flushed rather than dropped; the
				// FixFlags values capture message, exception and thread name when each event is
				// logged, because buffered events are written later.
				var bAppender = new BufferingForwardingAppender() {
					Lossy = false,
					BufferSize = 512,
					Fix = FixFlags.Exception | FixFlags.Message | FixFlags.ThreadName,
				};
				bAppender.AddAppender(appender);
				bAppender.ActivateOptions();

				root.Root.AddAppender(bAppender);
				// Lets every level through; SetLogByEnvironmentVariable must be called after this,
				// or this assignment replaces its threshold.
				root.Threshold = Level.All;
				root.Configured = true;
				Loguj("Can't find Easy.Logger.dll");
			}
			else {
				// Created by reflection with the same settings as LoadEasyLogger because the type
				// could not be bound at compile time.
				var bAppender = Activator.CreateInstance(loggerAsm.GetType("Easy.Logger.AsyncBufferingForwardingAppender")) as BufferingForwardingAppender;
				bAppender.Lossy = false;
				bAppender.BufferSize = 512;
				bAppender.Fix = FixFlags.Exception | FixFlags.Message | FixFlags.ThreadName;
				bAppender.AddAppender(appender);
				bAppender.ActivateOptions();

				root.Root.AddAppender(bAppender);
				root.Threshold = Level.All;
				root.Configured = true;
				Loguj("Easy.Logger.dll loaded indirectly");
			}
		}
	}

	/// <summary>
	/// NoInlining keeps this method's references to other assemblies inside it, so a load failure
	/// is raised at the call, within SetupLog4Net's try, and not when SetupLog4Net is compiled.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void RMInject()
	{
		Resources.ResourceManagerWithID.Set(QUADETOR.Lib.RegENVIS.Read("Setting", "AddTranslationID", 0)==1);
	}

	/// <summary>
	/// Not inlined for the same reason as RMInject: a missing Easy.Logger then fails at this call
	/// and lands in the caller's catch.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void LoadEasyLogger(Hierarchy r, log4net.Appender.RollingFileAppender rol) {
		var bAppender = new Easy.Logger.AsyncBufferingForwardingAppender() {
			Lossy = false,
			BufferSize = 512,
			Fix = FixFlags.Exception | FixFlags.Message | FixFlags.ThreadName,
		};
		bAppender.AddAppender(rol);
		bAppender.ActivateOptions();

		r.Root.AddAppender(bAppender);
		r.Threshold = Level.All;
		r.Configured = true;
	}

	private class ZipRollingFileAppender : RollingFileAppender {
		/// <summary>
		/// Replaces the base size check completely; the base rolling runs only when this check
		/// throws, for example when QuietWriter is not a counting writer.
		/// </summary>
		protected override void AdjustFileBeforeAppend() {
			try {
				var f = this.File;
				if (f != null) {
					// only check filesize when we need to
					if (((log4net.Util.CountingQuietTextWriter)QuietWriter).Count >= this.MaxFileSize)
						Zip(f);
				}
			}
			catch {
				base.AdjustFileBeforeAppend();
				return;
			}
		}

		private void Zip(string f) {
			// The file is closed first so it can be read into the archive and deleted.
			CloseFile();

			// For "Log.txt" with 10 backups: Log.10.zip is deleted, Log.9 moves to Log.10 and so
			// on down to Log.1 moving to Log.2, then the current log is zipped as Log.1.zip;
			// missing numbers are skipped.
			var x = System.IO.Path.ChangeExtension(f, null) + ".";
			var z = ".zip";

			var bk = MaxSizeRollBackups;
			// With no backups allowed, the full log is deleted without being archived.
			if (bk > 0) {
				var filePath1 = x + bk + z;
				var filePath2 = filePath1;
				if (System.IO.File.Exists(filePath1))
					System.IO.File.Delete(filePath1);

				for (int i = bk - 1; i > 0; i--) {
					filePath2 = x + i + z;
					if (System.IO.File.Exists(filePath2)) {
						System.IO.File.Move(filePath2, filePath1);
					}
					filePath1 = filePath2;
				}

				using (FileStream s = new FileStream(filePath2, FileMode.Create)) {
					using (var za = new ZipArchive(s, ZipArchiveMode.Create)) {
						za.CreateEntryFromFile(f, Path.GetFileName(f));
					}
				}
			}

			System.IO.File.Delete(f);
			// Reopens a new, empty log under the same name.
			SafeOpenFile(f, false);
		}
	}

	public static string GetSystemInfo()
	{
		return GetSystemInfoWin();
	}

	private static string GetSystemInfoWin() {
		var sb = "";
		try {
			sb += GetSystemInfo(new[] { "Name", "OSArchitecture", "Manufacturer", "FreePhysicalMemory", "SystemDirectory", }, "Win32_OperatingSystem");
			sb += GetSystemInfo(new[] { "TotalPhysicalMemory" }, "Win32_ComputerSystem");
			sb += "\r\n";
			sb += "CPU Info:\t";
			sb += GetSystemInfo(new[] { "Name", "NumberOfCores", "AddressWidth", "DataWidth", "CurrentClockSpeed" }, "Win32_Processor");
			return sb;
		} catch (Exception exc) {
			return sb + ", " + exc.Message;
		}
	}

	/// <summary>
	/// Joins the property names into a WQL SELECT, then writes "Name:  \tvalue\t" for each; a null
	/// or unreadable value shows "N/A", and a failure returns the text built so far plus the error
	/// message.
	/// </summary>
	private static string GetSystemInfo(string[] info, string what)
	{
		var sbInfo = new StringBuilder();
		try
		{
			var sbSelect = new StringBuilder();
			var select = info.GetEnumerator();
			if (select.MoveNext()) {
				sbSelect.Append(select.Current);
				while (select.MoveNext()) {
					sbSelect.Append(",");
					sbSelect.Append(select.Current);
				}
			}
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + sbSelect + " FROM " + what);
			var QueryCollection = searcher.Get();
			foreach (var n in info)
			{
				object Value = getProperty(QueryCollection, n)?.Value;
				sbInfo.Append(n); sbInfo.Append(":  \t");
				sbInfo.Append(Value ?? "N/A"); sbInfo.Append('\t');
			}
		}
		catch (Exception exc)
		{
			return sbInfo.ToString() + ", " + exc.Message;
		}
		return sbInfo.ToString();
	}

	/// <summary>
	/// Returns the property from the first object that has it, so for classes with several
	/// instances, such as processors, only the first one is reported.
	/// </summary>
	private static PropertyData getProperty(ManagementObjectCollection col, string property)
    {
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

	/// <summary>
	/// Matches case-insensitively: "DEBUG" gives Debug, while an unset or unknown value such as
	/// "warn" gives Error.
	/// </summary>
	public static void SetLogByEnvironmentVariable(string name) {
		try {
			var EV = Environment.GetEnvironmentVariable(name)?.ToLower();
			Level lv;
			switch (EV) {
				case "debug":
					lv = Level.Debug;
					break;
				case "error":
					lv = Level.Error;
					break;
				case "info":
					lv = Level.Info;
					break;
				default:
					lv = Level.Error;
					break;
			}
			log4net.LogManager.GetRepository().Threshold = lv;
        }
        catch { }
    }
}
