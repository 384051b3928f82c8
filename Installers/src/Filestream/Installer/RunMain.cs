/*
 * Parses SERVER:, USER:, PASSWORD:, LEVEL: and -A arguments, runs
 * FilestreamEnabler.EnableFilestream, and turns failures into exit codes and message boxes. A run
 * given -A is the elevated copy. It buffers messages in err and writes them to the registry at the
 * end so the launching process can print them.
 */
using System;
using System.Windows.Forms;
using Easy.Logger;
using log4net;

using QUADETOR;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Resources;

namespace Filestream.Installer
{
	internal partial class RunMain
	{
		/// <summary>
		/// Text gathered by ConsoleErrorWrite during an elevated run.
		/// </summary>
		public static string err;
		public static bool adminRun;
		public static bool adminRunStarted;

		public static void Run(string[] args)
		{
			string server = null;
			string user = null;
			string password = null;
			// This is the level used when no LEVEL: argument is given.
			uint level = 2;

			try
			{
				Environment.ExitCode = 2;

				string lvl = null;
				foreach (string arg in args)
				{
					if (arg == "-A")
					{
						adminRun = true;
					}
					else
					{
						// The chain stops at the first prefix that matches, so LEVEL: is parsed
						// only for an argument that matched no other prefix. An unparsable value
						// such as LEVEL:x sets level to 0, because TryParse outputs 0 on failure.
						if (!DecodeParam("SERVER:", arg, ref server) &&
							!DecodeParam("USER:", arg, ref user) &&
							!DecodeParam("PASSWORD:", arg, ref password) &&
							DecodeParam("LEVEL:", arg, ref lvl)
							)
						{
							UInt32.TryParse(lvl, out level);
						}
					}
				}

				// With no server, the run ends with exit code 0 and a warning.
				if (server == null)
				{
					Environment.ExitCode = 0;
					ConsoleErrorWrite("Server name is empty");

					MessageBox.Show(GlobalTR.ServerNameIsEmpty, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				RunMain.FilestreamEnabler.EnableFilestream(server, user, password, level);
			}
			catch (Exception ex)
			{
				// Severity class 14 marks SQL Server security errors such as permission denied.
				// These trigger one elevated relaunch unless this run is already elevated or has
				// already relaunched.
				if ((ex is Microsoft.Data.SqlClient.SqlException && (ex as Microsoft.Data.SqlClient.SqlException).Class == 14) ||
					(ex.InnerException is Microsoft.Data.SqlClient.SqlException && (ex.InnerException as Microsoft.Data.SqlClient.SqlException).Class == 14))
				{
					if (!adminRun && !adminRunStarted)
					{
						try
						{
							RunMain.FilestreamEnabler.StartAsAdmin(server, user, password, level);
							return;
						}
						catch (Exception ex2)
						{
							ConsoleErrorWrite(ex2.ToString());
						}
					}
				}
				ConsoleErrorWrite(ex.ToString());

				Environment.ExitCode = -1;
				MessageBox.Show(GlobalTR.SomeUnexpectedErrorOccurredDuringFileStreamEnable + "\r\n" + GlobalTR.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual + "\r\n" + GlobalTR.Error + ": " + ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				try
				{
					if (adminRun)
					{
						var key = Microsoft.Win32.Registry.Users.CreateSubKey(@".DEFAULT\SOFTWARE\ENVIS-2.5");
						if (key != null)
						{
							key.SetValue("LastFSEnablerERR", err, Microsoft.Win32.RegistryValueKind.String);
						}
					}
				}
				catch { }
			}
		}

		private static bool DecodeParam(string Name, string arg, ref string val)
		{
			// Matching is case-sensitive, and the prefix is removed, so SERVER:db1 yields db1.
			if (arg.StartsWith(Name))
			{
				val = arg.Remove(0, Name.Length);
				return true;
			}
			return false;
		}

		public static void ConsoleErrorWrite(string str)
		{
			if (adminRun)
				err += (str + "\r\n");
			else
				Console.Error.WriteLine(str);
		}
	}
}
