/*
 * Turns on FILESTREAM for a SQL Server instance in two stages: first on the Windows service
 * through the WMI SQL Server computer-management provider, then on the instance through SMO's
 * FilestreamAccessLevel setting. EnableFilestream connects with SMO, limits the level and runs the
 * service stage. It skips the server stage once an elevated copy has been started. When WMI
 * reports access denied, StartAsAdmin relaunches this program elevated with the same arguments,
 * adopts its exit code and echoes the error text it left in the registry. Results are reported
 * through Environment.ExitCode, console error output and message boxes.
 */
using System;
using System.Management;
using System.Windows.Forms;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Resources;

namespace Filestream.Installer
{
	internal partial class RunMain
	{
		public static class FilestreamEnabler
		{
			private const uint RESTART_REQUIRED = 0x80070BC3;
			private const uint ADMIN_REQ = 0x80070005;

			public static void EnableFilestream(string serverName, string userName, string password, uint level)
			{
				Server svr = getServer(serverName, userName, password);

				// Levels above 3 are capped, so 7 becomes 3.
				if (level > 3)
					level = 3;

				// The service accepts 0 to 3 but the instance setting gets at most 2: level 3
				// gives sqlLevel 2, while levels 0 to 2 pass through unchanged.
				int sqlLevel = (int)(level == 3 ? 2 : level);

				EnableFilestreamOnService(svr, serverName, userName, password, level);

				// After an elevated copy was started, that copy runs both stages itself, so this
				// process leaves the instance alone.
				if (!adminRunStarted)
					EnableFilestreamOnServer(svr, sqlLevel);
			}

			private static void EnableFilestreamOnService(Server svr, string serverName, string userName, string password, uint level)
			{
				// The WMI namespace carries the server's major version, so major version 15
				// connects to ComputerManagement15.
				ManagementScope scope =
					new ManagementScope(@"\\" + svr.NetName + @"\root\Microsoft\SqlServer\ComputerManagement" + svr.VersionMajor);
				bool is64bit = is64BitOS();
				// The WMI provider context selects the 64-bit or 32-bit provider to match the
				// operating system's bitness.
				scope.Options.Context.Add("__ProviderArchitecture", is64bit ? 64 : 32);
				scope.Connect();

				string serviceName = svr.ServiceName;

				ManagementObject ms = GetFilestreamObject(scope, serviceName);

				// If the service already has the requested level, nothing is changed and the
				// service is not restarted.
				if ((uint)ms["AccessLevel"] == level)
				{
					return;
				}

				ManagementBaseObject inParams = ms.GetMethodParameters("EnableFileStream");
				inParams["AccessLevel"] = level;
				inParams["ShareName"] = string.Empty;

				inParams = ms.InvokeMethod("EnableFileStream", inParams, null);

				// A null result leaves the exit code as it was.
				if (inParams == null)
					return;

				uint ret = (uint)inParams.GetPropertyValue("ReturnValue");

				// Success and RESTART_REQUIRED both restart the service, allowing 20 as the
				// timeout. After that, EnableFilestream still runs the server stage.
				if (ret == 0 || ret == RESTART_REQUIRED)
				{
					if (RestartService(GetServiceName(svr, serviceName), svr.NetName, 20))
					{
						Environment.ExitCode = 1;
					}
					else
					{
						ConsoleErrorWrite("server resart failed");
						MessageBox.Show(GlobalTR.FileStreamEnabledSuccessfullyButServerRestartFailedRestartItManuallyToCorrectFunction5548FC93, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.ExitCode = -3;
					}
					return;
				}
				else if (ret == ADMIN_REQ && !adminRun) // AccessDenied
				{
					// Only a non-elevated run relaunches. An elevated run that is still denied
					// falls through to the last branch and exits with -2.
					StartAsAdmin(serverName, userName, password, level);
					return;
				}
				else if (ret == 0x80041008)
				{
					// svr64 is true when the platform string ends in "x64". The message and exit
					// code depend on whether that differs from the operating system's bitness.
					bool svr64 = svr.Platform.EndsWith("x64");
					// A 64-bit OS with 32-bit SQL gives -4, the reverse gives -5, and matching
					// bitness gives -6.
					if (is64bit && !svr64)
					{
						ConsoleErrorWrite("32bit sql vs 64bit OS");
						MessageBox.Show(string.Format(GlobalTR.YouCannotEnableFILESTREAMOnA0BitVersionOfSQLServerRunningOnA1BitOperatingSystem, 32, 64), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.ExitCode = -4;
					}
					else if (!is64bit && svr64)
					{
						ConsoleErrorWrite("64bit sql vs 32bit OS");
						MessageBox.Show(string.Format(GlobalTR.YouCannotEnableFILESTREAMOnA0BitVersionOfSQLServerRunningOnA1BitOperatingSystem, 64, 32), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.ExitCode = -5;
					}

					else
					{
						ConsoleErrorWrite("service enabled unexpected result 0x" + ret.ToString("X"));
						MessageBox.Show(GlobalTR.FileStreamEnableOnServiceReturnedUnexpectedResult0x + ret.ToString("X") + "\r\n" + GlobalTR.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Environment.ExitCode = -6;
					}
				}
				else
				{
					ConsoleErrorWrite("service enabled unexpected result 0x" + ret.ToString("X"));
					MessageBox.Show(GlobalTR.FileStreamEnableOnServiceReturnedUnexpectedResult0x + ret.ToString("X") + "\r\n" + GlobalTR.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);

					System.Environment.ExitCode = -2;
				}
			}

			public static void StartAsAdmin(string serverName, string userName, string password, uint level)
			{
				// This is set before launching, so EnableFilestream and Run's error handler do not
				// alter the instance or relaunch a second time.
				adminRunStarted = true;
				// -A marks the new process as the elevated run. Each value is escaped by QuoteArg
				// so that it survives command-line splitting.
				System.Diagnostics.ProcessStartInfo info =
					new System.Diagnostics.ProcessStartInfo(
						System.Windows.Forms.Application.ExecutablePath,
						string.Format("-FS -A SERVER:\"{0}\" USER:\"{1}\" PASSWORD:\"{2}\" LEVEL:\"{3}\"", QuoteArg(serverName), QuoteArg(userName), QuoteArg(password), level));
				info.UseShellExecute = true;
				// With shell execute, the runas verb asks Windows to start the process with
				// administrator rights.
				info.Verb = "runas";

				System.Diagnostics.Process p = new System.Diagnostics.Process();
				p.StartInfo = info;
				p.Start();
				// This blocks until the elevated copy finishes and then takes its exit code as
				// this process's result.
				p.WaitForExit();
				Environment.ExitCode = p.ExitCode;

				try
				{
					// An elevated run collects its messages in err and stores them in this value
					// when Run ends. They are echoed here on this process's console.
					Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.Users.OpenSubKey(@".DEFAULT\SOFTWARE\ENVIS-2.5");
					if (key != null)
					{
						string tmpErr = key.GetValue("LastFSEnablerERR", null) as string;
						if (!string.IsNullOrEmpty(tmpErr))
						{
							Console.Error.WriteLine(tmpErr);
						}
					}
				}
				catch (Exception eLastFSEnablerERR)
				{
					Console.Error.WriteLine(eLastFSEnablerERR.ToString());
				}
			}

			/// <summary>
			/// Escapes a value for the quotes it stands in on the elevated copy's command line, which
			/// splits its arguments by the Windows rules: a quote becomes \" and backslashes before a
			/// quote or before the closing quote are doubled.
			/// </summary>
			private static string QuoteArg(string value)
			{
				// Null becomes empty. For C:\dir\ the trailing backslash sits before the end, so
				// it is doubled to C:\dir\\ and the closing quote stays a real quote.
				return System.Text.RegularExpressions.Regex.Replace(value ?? string.Empty, @"(\\*)(""|\z)",
					m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Length > 0 ? "\\\"" : ""));
			}

			private static void EnableFilestreamOnServer(Server svr, int level)
			{
				ConfigProperty conf = svr.Configuration.FilestreamAccessLevel;
				// 2 is the value Run sets at start. It becomes 1 only when the service stage left
				// it unchanged, and error codes from that stage are kept.
				if (conf.ConfigValue != level)
				{
					conf.ConfigValue = level;
					svr.Alter();
					if (Environment.ExitCode == 2) Environment.ExitCode = 1;
				}
			}

			private static ManagementObject GetFilestreamObject(ManagementScope scope, string instanceName)
			{
				// Backslashes and single quotes are escaped for the WQL string literal, so a'b
				// becomes a\'b.
				string escapedName = instanceName == null ? null : instanceName.Replace("\\", "\\\\").Replace("'", "\\'");
				string WqlText = string.Format("SELECT * FROM FileStreamSettings WHERE InstanceName = \'{0}\'", escapedName);
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new WqlObjectQuery(WqlText)))
				{
					ManagementObjectCollection searchCollection = searcher.Get();
					if (searchCollection != null)
					{
						foreach (ManagementBaseObject obj in searchCollection)
						{
							// Only the first match is used. With no match the method returns null.
							return obj as ManagementObject;
						}
					}
					return null;
				}
			}

			private static string GetServiceName(Server svr, string instanceName)
			{
				// A default instance keeps the name it was given. A named instance gets the MSSQL$
				// prefix, so X becomes MSSQL$X.
				if (String.IsNullOrEmpty(svr.InstanceName))
					return instanceName;
				return "MSSQL$" + instanceName;
			}

			private static Server getServer(string serverName, string userName, string password)
			{
				ServerConnection con;
				// A user name selects SQL authentication. Otherwise the single-argument connection
				// uses Windows authentication.
				if (!String.IsNullOrEmpty(userName))
					con = new ServerConnection(serverName, userName, password);
				else
					con = new ServerConnection(serverName);
				return new Server(con);
			}

			private static bool RestartService(string service, string Machine, int timeout)
			{
				try
				{
					// Any exception from the restart is logged and counts as failure, which makes
					// the caller ask for a manual restart.
					return SC.RunMain.RestartService(service, Machine, timeout);
				}
				catch (Exception restartServiceEx)
				{
					ConsoleErrorWrite("Error in RestartService:" + restartServiceEx.ToString());
					return false;
				}
			}

			/// <summary>
			/// Returns true when any Win32_OperatingSystem entry has an OSArchitecture containing
			/// "64". Errors on single entries are skipped, other errors are logged, and the default
			/// result is false.
			/// </summary>
			private static bool is64BitOS()
			{
				try
				{
					ManagementObjectSearcher searcher =
						new ManagementObjectSearcher("SELECT OSArchitecture FROM Win32_OperatingSystem");
					ManagementObjectCollection moc = searcher.Get();
					PropertyData prop = null;
					foreach (ManagementBaseObject o in moc)
					{
						try
						{
							prop = o.Properties["OSArchitecture"];
							if (prop == null || prop.Value == null)
								continue;
							if (prop.Value.ToString().Contains("64"))
								return true;
						}
						catch { }
					}
				}
				catch (Exception eIs64BitOS)
				{
					ConsoleErrorWrite("Error in is64BitOS:" + eIs64BitOS);
				}
				return false;
			}
		}
	}
}
