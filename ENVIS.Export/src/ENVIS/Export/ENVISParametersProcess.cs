/*
 * Runs a command-line export. Run parses name=value arguments, requires a destination and an open
 * default session, and then calls DoExport. DoExport picks the format from the export argument or
 * from the destination's extension. It runs the export on a BackgroundWorker and polls every 200
 * ms, so Run returns only after the worker stops. Progress is redrawn on the console row saved in
 * the line field before the start. The exit code is set to 1 when help is shown and to 0 only at
 * the end of DoWork.
 */
using QUADETOR.Types;
using ENVIS.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using QUADETOR.Structures.SMP;
using ENVIS.Facade;

namespace ENVIS.Export {
	public class ENVISParametersProcess {
		/// <summary>
		/// Help is checked on the first argument only; other arguments are matched by
		/// case-insensitive prefix, unknown ones are ignored, and a repeated name keeps its last
		/// value.
		/// </summary>
		public void Run(string[] parameters)
		{
			try
			{
				if (parameters == null || parameters.Length == 0)
				{
					WriteLineToConsole("No parameter!");
					return;
				}
				var p1 = parameters[0];
				if(p1 == "?" || p1 == "/?" || p1 == "-?") {
					ShowHelp();
					Environment.ExitCode = 1;
					return;
				}
				string exportTo = null;
				string eTyp = null;
				string file = null;
				string value;
				foreach (var arg in parameters)
				{
					if (GetPar("dest=", arg, out value))
						exportTo = value;
					else if (GetPar("export=", arg, out value))
						eTyp = value;
					else if (GetPar("file=", arg, out value))
						file = value;
				}

				// Only the destination is checked here; the source file is validated later in
				// DoExport.
				if (exportTo == null)
				{
					WriteLineToConsole("Destination is not specified. Add parameter 'dest' with correct filename.");
					return;
				}
				WriteLineToConsole("");
				if (!ENVIS.Model.DataLayerHelper.DefaultSessionInit())
				{
					WriteLineToConsole("Error while init default session!");
					return;
				}

				DoExport(exportTo, eTyp, file);
			}
			catch(Exception e)
			{
				WriteLineToConsole("Unexpected Error while export by parameters\r\n" + e.ToString());
			}
		}

		/// <summary>
		/// Lists the three built-in types plus, for each export plugin file ending in ".eplug.dll",
		/// the text before that 10-character suffix, e.g. "PQDIF.eplug.dll" adds "PQDIF".
		/// </summary>
		private void ShowHelp() {
			PluginCollection.LoadPlugins(typeof(Facade.IExportPlugin));
			List<PluginInfo> eps = PluginCollection.GetPlugins<Facade.IExportPlugin>();
			var etyp = "CEA|CSV|XLS";
			foreach (var item in eps) {
				var p = item.File;
				if (p.EndsWith(".eplug.dll"))
				{
					p = p.Remove(p.Length - 10);
					etyp += "|" + p;
				}
			}
			WriteLineToConsole("SYNOPSIS\r\n\te_export.exe file=sourceFile dest=outputFilePath\r\n\t\t[export=" + etyp + "]\r\n\r\nDESCRIPTION\r\n\tfile\tSource specification.\r\n\tsourceFile\tSource file path.\r\n\tdest\tDestination specification.\r\n\toutputFilePath\tExported file path.\r\n\texport\tExport type specification\r\n\r\nEXAMPLES\r\n\tExport file\"Input.cea\" to file \"Output.pqd\" in PQDIF format:\r\n\r\n\t\te_export.exe file=Input.cea dest=Output.pqd export=PQDIF");
		}

		private void DoExport(string exportTo, string eTyp, string file)
		{
			try
			{
				if (file == null)
				{
					WriteLineToConsole("Source is not specified. Add parameter 'file' with correct filename.");
					return;
				}
				if (!File.Exists(file))
				{
					WriteLineToConsole("Input file does not exists!");
					return;
				}

				IExportPlugin plugin = null;
				EFileType extType = EFileType.CEA;

				// An explicit type wins; "CEA", "CSV" and "XLS" match case-sensitively, and any
				// other value is loaded as a plugin by that name.
				if (eTyp != null)
				{
					switch(eTyp) {
						case "CEA":
							extType = EFileType.CEA;
							break;

						case "CSV":
							extType = EFileType.CSV;
							break;

						case "XLS":
							extType = EFileType.XLS;
							break;

						default:
							plugin = PluginCollection.LoadPluginDirect<IExportPlugin>(eTyp);
							if (plugin == null)
							{
								WriteLineToConsole("Unsupported export type: " + eTyp);
								return;
							}
							break;
					}
				}
				else {
					// Without export=, the extension decides case-insensitively, e.g. "out.CSV"
					// gives CSV; a ".zip" or extension-less destination is rejected here.
					var ext = Path.GetExtension(exportTo);
					if (ext != null)
						ext = ext.ToLower();
					switch (ext) {
						case ".cea":
							extType = EFileType.CEA;
							break;

						case ".xls":
							extType = EFileType.XLS;
							break;

						case ".csv":
							extType = EFileType.CSV;
							break;

						default:
							WriteLineToConsole("Unsupported export type: " + ext);
							return;
					}
				}

				WriteLineToConsole("Export start at: " + DateTime.Now.ToString());
				// Stores the current row so that progress lines overwrite each other instead of
				// scrolling.
				GetCursorPos();

				// The order of this array must match the unpacking in bwExport_DoWork.
				var args = new object[] { file, exportTo, extType, plugin };
				var bw = new BackgroundWorker();
				bw.WorkerReportsProgress = true;
				bw.WorkerSupportsCancellation = true;

				bw.ProgressChanged += bwExport_ProgressChanged;
				bw.DoWork += bwExport_DoWork;
				bw.RunWorkerCompleted += bwExport_RunWorkerCompleted;
				bw.RunWorkerAsync(args);

				while (bw.IsBusy)
					Thread.Sleep(200);
				return;
			}
			catch (Exception e)
			{
				WriteLineToConsole("Unexpected Error while export by parameters\r\n" + e.ToString());
			}
		}

		private void bwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				WriteLineToConsole("Error while export at: " + DateTime.Now.ToString() + "\r\n" + e.Error.ToString());
				return;
			}
			WriteLineToConsole("Export finished at: " + DateTime.Now.ToString());
		}
		/// <summary>
		/// Console row for progress output, set once by GetCursorPos; it stays 0 when no console is
		/// available.
		/// </summary>
		private int line;

		private void bwExport_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState is string)
			{
				ConsoleSetPos(0, line);
				// Trailing spaces blank out the rest of a longer earlier message on the same row.
				WriteLineToConsole((e.UserState as string) + "..." + new string(' ', 40));
			}
			else if (e.UserState is DownloadProgressSummary)
			{
				var progress = e.UserState as DownloadProgressSummary;
				ConsoleSetPos(0, line);
				// Written as completed/total, e.g. "3/12"; other UserState types are ignored.
				WriteLineToConsole(progress.OperationsCompleted.ToString() + "/" + progress.OperationCount.ToString());
			}
		}

		private void bwExport_DoWork(object sender, DoWorkEventArgs e)
		{
			var op = e.Argument as object[];
			var file = op[0] as string;
			var exportTo = op[1] as string;
			var extType = (EFileType)op[2];
			var extPlugin = op[3] as IExportPlugin;

			IDataSource ds = new Facade.FileDataSource(file);
			ds.Init(sender as BackgroundWorker);
			var instruments = ds.GetRecords((SmpObjectDB)null);
			var archTypes = new[] {
					SmpArchiveTypes.Reference1,
					SmpArchiveTypes.Reference2,
					SmpArchiveTypes.Reference3,
					SmpArchiveTypes.Reference4,
					SmpArchiveTypes.Preset,
					SmpArchiveTypes.Interval_10m,
					SmpArchiveTypes.Interval_15m,
					SmpArchiveTypes.Interval_30m,
					SmpArchiveTypes.Interval_1h,
					SmpArchiveTypes.Interval_2h,
					SmpArchiveTypes.Interval_3h,
					SmpArchiveTypes.Event
			};
			var zip = false;
			// Only CSV and XLS output without a ".zip" destination can be switched to a zip; CEA
			// and plugin exports keep the given name.
			if (!exportTo.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase))//指定フォルダが.zipで終わっていない場合
			{
				if (extType == EFileType.XLS || extType == EFileType.CSV)//拡張子がcsvやexcelの場合
				{
					// One instrument keeps only the archive types it actually has and zips only
					// when more than one remains; zero or several instruments always zip, so
					// "out.csv" becomes "out.csv.zip".
					if (instruments.Length == 1)
					{
						var list = new List<SmpArchiveTypes>();
						foreach (var item in archTypes) {
							if (ds.ExistSomeArchives(instruments[0], new ArchDescriptionDB((byte)(ushort)item, instruments[0].identifyDB), null)) {
								list.Add(item);
							}
						}
						archTypes = list.ToArray();
						zip = list.Count > 1;
					}
					else
					{//デバイスの台数が複数台の場合は　Excel も CSV も.zipになる仕様
						zip = true;
					}
					if (zip) {
						exportTo = exportTo + ".zip";
					}

				}
			}

			// A ".zip" destination (given or appended above) is written compressed: the archives'
			// files are staged and zipped into it.
			if (extPlugin == null)
				Facade.Export.ExportArch(exportTo, extType, new ExportConfig(true) { Compress = exportTo.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase) }, archTypes, null, null, instruments, null, ds, null, sender as BackgroundWorker, null, Int32.MaxValue, EFileOperation.Rename);
			else
			{
				// Plugin exports report progress through the worker wrapper; the by-ref overwrite
				// and file-operation results are not used afterwards, and compression is not
				// requested.
				var mgr = new BWOperationManager(sender as BackgroundWorker);
				var overWite = false;
				var fileOperation = EFileOperation.Rename;

				Facade.Export.ExportPlugin(extPlugin, exportTo, new ExportConfig(true), archTypes, null, null, null, instruments, ds, mgr, null, ref overWite, ref fileOperation, false);
			}

			// Reached only if the export did not throw; an exception becomes e.Error and leaves
			// the exit code set by the caller.
			Environment.ExitCode = 0;
		}

		/// <summary>
		/// Console errors are swallowed, so output is silently dropped when no console is attached.
		/// </summary>
		private void WriteLineToConsole(string Text)
		{
			try
			{
				Console.WriteLine(Text);
			}
			catch { }
		}

		private void ConsoleSetPos(int left, int top)
		{
			try
			{
				Console.SetCursorPosition(left, top);
			}
			catch { }
		}		

		private void GetCursorPos()
		{
			try
			{
				line = Console.CursorTop;
			}
			catch { }
		}

		/// <summary>
		/// Case-insensitive prefix match; the value is everything after the prefix and may be
		/// empty, e.g. "file=" gives "".
		/// </summary>
		private bool GetPar(string name, string par, out string ret)
		{
			if (par.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
			{
				var l = name.Length;
				ret = par.Substring(l, par.Length - l);
				return true;
			}
			ret = null;
			return false;
		}


	}
}
