/*
 * Exports measurement records, their archives and instrument objects to files: a native package
 * built through UniDataStoreFile plus a temporary folder, XLS or CSV sheets (optionally zipped),
 * or an external export plugin. ExportArchive drives the interactive dialogs and ExportData serves
 * callers that already hold an export configuration. Both pack their arguments into a WIFile,
 * which the private ExportData runs on a BackgroundWorker. That method splits the output into file
 * groups by name template, archive and time interval, and hands each group to ExportArchOrPlug,
 * which calls ExportArch or the plugin. ExportArch loads the rows and applies ratio rescaling,
 * filtering and aggregation through ExportFileUni, ExportFileBin or ExportFileXlsCsv. One database
 * session and its transaction flag pass through all these calls, and whoever opened the session
 * commits and disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Business;
using ENVIS.DAL;
using ENVIS.Model;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ReportInterval = ENVIS.Model.ReportInterval;
using ReportIntervalEnum = ENVIS.Model.ReportIntervalEnum;

namespace ENVIS.Facade
{
	public class Export
	{
		/// <summary>
		/// Shared logger for every method here; many export steps catch exceptions and only log
		/// them, so this log is where such failures become visible.
		/// </summary>
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Export));

		/// <summary>
		/// Single-archive, single-record overload: the archive number and the record are wrapped in
		/// one-element arrays, the record is passed both as a record and as an object, and fileName
		/// becomes the save dialog's starting name.
		/// </summary>
		public static bool ExportArchive(
			string fileName,
			ArchDescriptionDB arch,
			SmpMeasNameDB measName,
			PanelExportMain panelExport,
			ExportConfig exportConfig,
			IDataSource ds,
			IWin32Window window,
			DateRange range)
		{
			return Export.ExportArchive(
				fileName,
				new QUADETOR.Structures.SMP.SmpArchiveTypes[] { (QUADETOR.Structures.SMP.SmpArchiveTypes)arch.ArchNum },
				new SmpMeasNameDB[] { measName },
				new IInstrumentList[] { measName },
				panelExport,
				exportConfig,
				ds,
				window,
				range);
		}

		/// <summary>
		/// Exports selected records and objects to selected format
		/// </summary>
		/// <param name="arch">array of SmpArchiveTypes or null if records are not neccessary</param>
		/// <param name="measName">array of SmpMeasNameDB or null if only objects are selected</param>
		/// <param name="objekts">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="panelExport">panel Export</param>
		/// <param name="exportConfig">spec config for export</param>
		/// <param name="ds">data source</param>
		/// <param name="window">owner of dialogs or progress panel</param>
		/// <param name="range">range to export</param>
		/// <param name="Props">selected quantity names</param>
		/// <param name="regIntervalPanel">prefix of IntervalForm config</param>
		/// <returns>result for showing</returns>
		public static bool ExportArchive(
			SmpArchiveTypes[] arch,
			SmpMeasNameDB[] measName,
			IInstrumentList[] objekts,
			PanelExportMain panelExport,
			ExportConfig exportConfig,
			IDataSource ds,
			IWin32Window window,
			DateRange range,
			string[] Props = null,
			string regIntervalPanel = "Export",
			UniDataStore.GroupInfo rootGroup = null)
		{
			// Uses the configuration's FileName as the starting name for the save dialog and
			// passes no result filters.
			return Export.ExportArchive(
				exportConfig.FileName,
				arch,
				measName,
				objekts,
				panelExport,
				exportConfig,
				ds,
				window,
				range,
				Props,
				regIntervalPanel,
				null,
				rootGroup);
		}

		/// <summary>
		/// Exports selected records and objects to selected format
		/// </summary>
		/// <param name="fileName">name to export</param>
		/// <param name="arch">array of SmpArchiveTypes or null if records are not neccessary</param>
		/// <param name="measName">array of SmpMeasNameDB or null if only objects are selected</param>
		/// <param name="objekts">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="panelExport">panel Export</param>
		/// <param name="exportConfig">spec config for export</param>
		/// <param name="ds">data source</param>
		/// <param name="window">owner of dialogs or progress panel</param>
		/// <param name="range">range to export</param>
		/// <param name="Props">selected quantity names</param>
		/// <param name="regIntervalPanel">prefix of IntervalForm config</param>
		/// <param name="filters">filter for results</param>
		/// <returns>result for showing</returns>
		public static bool ExportArchive(
			string fileName,
			SmpArchiveTypes[] arch,
			SmpMeasNameDB[] measName,
			IInstrumentList[] objekts,
			PanelExportMain panelExport,
			ExportConfig exportConfig,
			IDataSource ds,
			IWin32Window window,
			DateRange range,
			string[] Props = null,
			string regIntervalPanel = "Export",
			Dictionary<byte, IFilterCollection> filters = null,
			UniDataStore.GroupInfo rootGroup = null)
		{
			// Any exception from the dialogs or the plugin lookup is logged and reported in a
			// message box, and the method then returns false.
			try
			{
				// When quantities are given without archives, the archive list is derived from the
				// quantity names.
				if (Props != null && arch == null)
					arch = UniDataStore.GetArchsByNames(Props);

				int archL = arch == null ? 0 : arch.Length;
				int measL = measName == null ? 0 : measName.Length;
				int objL = objekts == null ? 0 : objekts.Length;
				// Records are exported only when there are both records and archives; objects
				// alone can still produce a file.
				bool haveRecords = archL > 0 && measL > 0;
				bool haveObjs = objL > 0;
				// haveOwnGroup marks the objects-only case with no group tree holding subgroups;
				// it later limits the save dialog to the native format and exports without
				// records, archives or range.
				bool haveOwnGroup = haveObjs && !haveRecords && (rootGroup == null || rootGroup.Subgroups?.Count == 0);

				// Nothing to export: no objects, no record/archive pair and no group tree with
				// subgroups.
				if (!haveObjs && !haveRecords && (rootGroup == null || rootGroup.Subgroups?.Count == 0))
					return false;

				string objFilter = null;
				IExportPlugin ep = null;
				// A non-blank FilePath means the configuration fixes the target: the save dialog
				// and plugin choice are skipped and only the interval dialog is shown.
				string fName = exportConfig.FilePath;
				if (!String.IsNullOrWhiteSpace(fName))
				{//export by config
					string pluginS = exportConfig.Plugin;
					string filter2 = Path.GetExtension(fName);
					// Without a plugin the extension decides the format: .xls and .csv give
					// sheets, and any other extension keeps the native format.
					var fileType = EFileType.CEA;
					if (pluginS == null)
					{
						if (filter2 == ".xls")
						{
							fileType = EFileType.XLS;
							if (exportConfig.Compress)
							{
								// Compression swaps the four-character extension for .zip, e.g.
								// out.xls becomes out.zip; the sheets are then written to a temp
								// folder and zipped into that name.
								fName = fName.Remove(fName.Length - 4) + ".zip";
							}
						}
						else if (filter2 == ".csv")
						{
							fileType = EFileType.CSV;
							if (exportConfig.Compress)
							{
								fName = fName.Remove(fName.Length - 4) + ".zip";
							}
						}
					}
					else
					{
						filter2 = "*" + filter2;
						foreach (IExportPlugin e in PluginCollection.GetPluginObjects<IExportPlugin>())
						{
							// Plugins are matched by full type name, the same string that is
							// written into exportConfig.Plugin when a plugin is chosen in the
							// dialog.
							if (e.GetType().ToString() == pluginS)
							{
								ep = e;
								// A plugin that cannot take quantity selections is given whole
								// archives instead.
								if (!e.SupportProps && Props != null)
									Props = null;
								var ss = e.SupportedArchives;
								// eq stays true only when none of the selected archives is in the
								// plugin's supported set; a single supported archive is enough to
								// accept the plugin.
								bool eq = true;
								if (arch != null)
									foreach (SmpArchiveTypes var in arch)
									{
										if (ss.Contains(var))
										{
											eq = false;
											break;
										}
									}
								if (!eq)
									break;
								else
								{
									// A matching plugin that supports none of the selected
									// archives ends the export; the warning is shown only when
									// there is a window to own it.
									if (window != null)
										AdvancedMessageBox.Show(window, string.Format(global::Resources.GlobalTR.Plugin0DoesNotSupportSelectedArchives, pluginS),
											global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
									return false;
								}
							}
						}
						// No installed plugin has the configured type name.
						if (ep == null)
						{
							if (window != null)
								AdvancedMessageBox.Show(window, string.Format(global::Resources.GlobalTR.Plugin0WasNotFound, exportConfig.Plugin),
									global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return false;
						}
					}
					// The interval dialog supplies the time range, the division into files, the
					// aggregation settings, the name processing and the group filters for the
					// export.
					using (IntervalForm f = new IntervalForm(measName, arch, ds.DefaultSession, range, ds.DataStore,
						new ArchivesContentGraph.GetRows(ds.GetRows), new ArchivesContentGraph.GetRowsCount(ds.GetRowsCount), regIntervalPanel))
					{
						// With explicit quantities the archive list is fixed, so the archive
						// choice is hidden.
						if (Props != null)
							f.HideArchives();
						if (f.ShowDialog(window) == DialogResult.OK)
						{
							// The group tree is pruned in place to the dialog's group, user and
							// config-type choices before it goes to the worker.
							rootGroup = FilterGroups(rootGroup, f.Groups, f.Users, f.GroupCfgs);
							// Starts the export on a progress form's background worker and returns
							// at once, so the export's outcome is not part of this method's return
							// value.
							ExportAsync(
								fName,
								fileType,
								exportConfig,
								arch,
								f.SelRange.ToUniversal(),
								(SmpArcConfig)panelExport.arcConfig,
								measName,
								objekts,
								ds,
								ep,
								Props,
								f.Division,
								f.Aggregation,
								f.AggPQ,
								f.AggJaltaro,
								f.AggRoundTime,
								f.AggSyncTick,
								f.AggAverage,
								f.EType,
								f.FixRatio,
								f.Conversations,
								f.NamesProcessing,
								f.RepRows,
								f.ClearInfo,
								filters,
								rootGroup);
						}
					}
					return true;
				}
				//show dialog for config
				List<IExportPlugin> plugins = PluginCollection.GetPluginObjects<IExportPlugin>();
				// expPlugins holds one entry per plugin filter entry, in dialog order, so a
				// save-dialog filter index can be mapped back to its plugin.
				List<IExportPlugin> expPlugins = new List<IExportPlugin>();
				if (haveOwnGroup)
				{
					objFilter = ExtFilter.Cea;
				}
				else
				{
					// The code below maps filter indexes 1 to 5 to native, XLS, CSV, zipped XLS
					// and zipped CSV, so this order must stay as it is.
					objFilter = ExtFilter.Cea + "|" + ExtFilter.Xls + "|" + ExtFilter.CSV + "|" + ExtFilter.ZipXls + "|" + ExtFilter.ZipCSV;
				}
				// Plugins are not offered for the objects-only case.
				if (plugins != null && !haveOwnGroup)
					foreach (IExportPlugin e in plugins)
					{
						// A plugin with no filter string is not offered in the dialog.
						string eF = e.GetFilter();
						if (eF != null)
						{
							var ss = e.SupportedArchives;
							bool eq = true;
							if (arch != null)
								foreach (SmpArchiveTypes var in arch)
								{
									if (ss.Contains(var))
									{
										eq = false;
										break;
									}
								}
							if (!eq)
							{
								// A filter string is pairs of description and pattern joined by
								// '|', so a well-formed one has an odd count of separators; e.g.
								// "A|*.a|B|*.b" has three, giving (3 + 1) / 2 = 2 entries, and the
								// plugin is added to expPlugins twice.
								int cc = 0;
								foreach (char c in eF)
								{
									if (c == '|')
										++cc;
								}
								// An even count cannot be paired, so the plugin is left out and
								// the problem is only logged.
								if (cc % 2 == 1)
								{
									objFilter = objFilter + "|" + eF;
									cc = (cc + 1) / 2;
									for (int j = 0; j < cc; j++)
										expPlugins.Add(e);
								}
								else
									log.Error("Incorrect filter format in plugin: " + e.ToString());
							}
						}
					}

				if (haveOwnGroup)
				{
					// OverwritePrompt is off because an existing file is handled later on the
					// worker by ExistFile, which can rename, overwrite or cancel.
					using (SaveFileDialog sf = new SaveFileDialog() { OverwritePrompt = false })
					{
						if (GuiHelper.ShowFileDialog(sf, fileName, objFilter, "Export"))
						{
							// Objects-only export: native format with no records, archives, range
							// or aggregation; only the objects and the group tree are written.
							ExportAsync(
								sf.FileName,
								EFileType.CEA,
								exportConfig,
								null,
								null,
								null,
								null,
								objekts,
								ds,
								null,
								null,
								null,
								0,
								0,
								0,
								false,
								false,
								0,
								default(EEnergyAggType),
								false,
								false,
								ReplaceRow.NamesProcessingE.None,
								null,
								false,
								null,
								rootGroup);
						}
					}
					return true;
				}

				// cluster becomes true when any selected record has an archive whose row type
				// derives from SmpSimonMainDBBase; only then is the main-archive quantity panel
				// shown.
				bool cluster = false;
				int rCount = measName == null ? 0 : measName.Length;
				int pCount = 0;
				if (haveRecords)
					foreach (SmpMeasNameDB sm in measName)
					{
						// pCount counts the records that are not UniArch; the panel title shows it
						// against the total.
						if (!((SmpIdentify)sm.identifyDB).IsUniArch)
							++pCount;
						foreach (SmpArchiveTypes arc in arch)
						{
							ArchDescriptionDB ad = ArchDescriptionDB.CreateArchiveDescription((byte)arc, sm.identifyDB);
							if (ad != null && typeof(SmpSimonMainDBBase).IsAssignableFrom(ad.archType))
							{
								cluster = true;
								// This break leaves only the archive loop; the outer loop still
								// visits every record, so pCount covers them all.
								break;
							}
						}
					}
				using (IntervalForm f = new IntervalForm(measName, arch, ds.DefaultSession, range, ds.DataStore,
					new ArchivesContentGraph.GetRows(ds.GetRows), new ArchivesContentGraph.GetRowsCount(ds.GetRowsCount), regIntervalPanel))
				{
					if (Props != null)
						f.HideArchives();
					// Cancelling the interval dialog or the save dialog falls through to the final
					// return false.
					if (f.ShowDialog(window) == DialogResult.OK)
					{
						using (SaveFileDialog sf = new SaveFileDialog() { OverwritePrompt = false })
						{
							if (GuiHelper.ShowFileDialog(sf, fileName, objFilter, "Export"))
							{
								// Filter indexes above 5 belong to plugins: index 6 maps to
								// expPlugins[0], index 7 to expPlugins[1], and so on.
								if (sf.FilterIndex > 5)
								{
									int pIndex = sf.FilterIndex - 6;
									if (pIndex < expPlugins.Count)
										ep = expPlugins[pIndex];
								}
								if (ep != null)
								{
									// The configuration is cloned before the plugin name and
									// settings are written, so the caller's instance keeps its
									// values.
									exportConfig = exportConfig.Clone();
									exportConfig.Plugin = ep.GetType().ToString();
									// A plugin may supply a settings panel; cancelling the form
									// that hosts it ends the export with false.
									using (SettingPanel panel = ep.CreatePanel())
									{
										if (panel != null)
										{
											using (ExportForm config = new ExportForm(ep, panel, true))
											{
												if (config != null && config.ShowDialog(window) != DialogResult.OK)
													return false;
												exportConfig.PluginConfig = config.Config.PluginConfig;
											}
										}
									}
								}
								// The main-archive quantity panel is skipped for plugins that hide
								// the main config and for the native format (filter index 1).
								if (
									(ep != null && !ep.ShowMainConfig) ||
									sf.FilterIndex == 1
									)
								{
									cluster = false;
								}
								#region Opts
								if (cluster)
								{
									// The title notes when only some records (pCount of rCount)
									// offer main-archive quantities to choose from.
									panelExport.Text = pCount == rCount ?
										global::Resources.GlobalTR.SelectMainArchiveQuantities :
										global::Resources.GlobalTR.SelectMainArchiveQuantities + $" ({string.Format(global::Resources.GlobalTR.Only0Of1, pCount, rCount)})";
									if (panelExport.ShowDialog(cluster, null, null, window) != DialogResult.OK)
										return false;
								}

								// The chosen range is converted to UTC for the export; file names
								// convert it back to local time.
								range = f.SelRange.ToUniversal();

								// Index 1 and the plugin indexes keep the native type; for sheets,
								// compression is set from the chosen index and so overrides the
								// configuration.
								EFileType fileType = EFileType.CEA;
								if (sf.FilterIndex == 2)
								{
									fileType = EFileType.XLS;
									exportConfig.Compress = false;
								}
								else if (sf.FilterIndex == 3)
								{
									fileType = EFileType.CSV;
									exportConfig.Compress = false;
								}
								else if (sf.FilterIndex == 4)
								{
									fileType = EFileType.XLS;
									exportConfig.Compress = true;
								}
								else if (sf.FilterIndex == 5)
								{
									fileType = EFileType.CSV;
									exportConfig.Compress = true;
								}
								rootGroup = FilterGroups(rootGroup, f.Groups, f.Users, f.GroupCfgs);
								#endregion
								// Archives: with quantities, the given list is used; otherwise the
								// dialog's archives, narrowed to those passed in when a list was
								// given. E.g. passed {A, B} and chosen {B, C} give {B}.
								SmpArchiveTypes[] archs = Props != null ? arch : (f.Archives == null ? arch : (arch == null ? f.Archives : f.Archives.Intersect(arch).ToArray()));
								ExportAsync(
									sf.FileName,
									fileType,
									exportConfig,
									archs,
									range,
									(SmpArcConfig)panelExport.arcConfig,
									measName,
									objekts,
									ds,
									ep,
									Props,
									f.Division,
									f.Aggregation,
									f.AggPQ,
									f.AggJaltaro,
									f.AggRoundTime,
									f.AggSyncTick,
									f.AggAverage,
									f.EType,
									f.FixRatio,
									f.Conversations,
									f.NamesProcessing,
									f.RepRows,
									f.ClearInfo,
									filters,
									rootGroup
									);
								// A cancelled save dialog falls through to the final return false.
								return true;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				log.Error("Error in exportArchive", exc);
				AdvancedMessageBox.Show(
					global::Resources.GlobalTR.AnUnexpectedErrorOccurredDuringExportingFile,
					global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			return false;
		}

		/// <summary>
		/// Prunes the group tree to the interval dialog's options and returns it; the tree passed
		/// in is modified, not copied. Keeping groups and users with no type filter returns it
		/// untouched, and keeping neither groups, users nor any config type returns null.
		/// </summary>
		public static UniDataStore.GroupInfo FilterGroups(UniDataStore.GroupInfo root, bool groups, bool users, UniDataStore.CfgTypeEnum[] cfgTypes)
		{
			if (root == null)
				return null;
			if (groups && users && cfgTypes == null)
				return root;
			bool remUsers = !users;
			if (!groups && remUsers && cfgTypes != null && cfgTypes.Length == 0)
				return null;
			// Keeping groups prunes each group in place. Otherwise the hierarchy is flattened:
			// every matching config from all levels moves to the root and the subgroups are
			// removed.
			if (groups)
				FilterGroup(root, remUsers, cfgTypes, new HashSet<UniDataStore.GroupInfo>());
			else
			{
				// A HashSet keeps a config that appears in several groups only once.
				var cfgs = new HashSet<UniDataStore.CfgInfo>();
				GetConfs(root, cfgs, cfgTypes);
				root.Subgroups.Clear();
				root.Cfgs = cfgs.ToList();
			}
			return root;
		}

		/// <summary>
		/// Collects the configs of this group and of all its descendants: all of them when cfgTypes
		/// is null, otherwise only those whose type is listed.
		/// </summary>
		private static void GetConfs(UniDataStore.GroupInfo g, HashSet<UniDataStore.CfgInfo> cfgs, UniDataStore.CfgTypeEnum[] cfgTypes)
		{
			var ics = g.Cfgs;
			if (ics != null)
			{
				if (cfgTypes == null)
				{
					foreach (var ic in ics)
						cfgs.Add(ic);
				}
				else
				{
					foreach (var ic in ics)
						if (cfgTypes.Contains(ic.Type))
							cfgs.Add(ic);
				}
			}
			if (g.Subgroups != null)
				foreach (var sub in g.Subgroups)
					GetConfs(sub, cfgs, cfgTypes);
		}

		/// <summary>
		/// Depth-first pruning in place; the processed set makes a group reached through several
		/// parents be handled once, and it also ends the recursion on a repeated group.
		/// </summary>
		private static void FilterGroup(UniDataStore.GroupInfo g, bool remUsers, UniDataStore.CfgTypeEnum[] cfgTypes, HashSet<UniDataStore.GroupInfo> processed)
		{
			if (!processed.Add(g))
				return;
			// Users are removed by clearing the group's Roles.
			if (remUsers)
				g.Roles = null;
			var ics = g.Cfgs;
			if (cfgTypes != null && ics != null)
				ics.RemoveAll(a => !cfgTypes.Contains(a.Type));
			if (g.Subgroups != null)
				foreach (var sub in g.Subgroups)
					FilterGroup(sub, remUsers, cfgTypes, processed);
		}

		/// <summary>
		/// Method to export XLS files using BackgroundWorker
		/// </summary>
		/// <param name="bw">BackgroundWorker for export</param>
		/// <param name="exportConfig">export EnvisConfig</param>
		/// <param name="measName">Recors</param>
		/// <param name="objectsToXml">Objects xml</param>
		/// <param name="ds">DataSource</param>
		/// <param name="arch">archives</param>
		/// <param name="range">range</param>
		/// <param name="QuantitySets">list of selected quantities sets</param>
		/// <param name="divison">divison</param>
		/// <param name="aggMain">aggregation value for main archives</param>
		/// <param name="aggPQ">aggregation value for PQ event archives</param>
		/// <param name="aggJaltaro">aggregation value for Electromer archives</param>
		/// <param name="roundTime">aggregation 'rounded time' value</param>
		/// <param name="syncTick">aggregation 'sinchronized time' value</param>
		/// <param name="average">aggregation other quantities int aggregation energies value</param>
		/// <param name="fixRatio">remove ratio from properties</param>
		/// <param name="conversations">save conversations to file</param>
		/// <param name="ResultMessage">export result message</param>
		/// <returns>exports time range</returns>
		public static DateRange ExportData(
			BackgroundWorker bw,
			ExportConfig exportConfig,
			SmpMeasNameDB[] measName,
			IInstrumentList[] objectsToXml,
			IDataSource ds,
			SmpArchiveTypes[] arch,
			DateRange range,
			List<string> QuantitySets,
			ReportInterval divison,
			uint aggMain,
			uint aggPQ,
			uint aggJaltaro,
			bool roundTime,
			bool syncTick,
			int average,
			EEnergyAggType eType,
			bool fixRatio,
			bool conversations,
			out string ResultMessage,
			Action<string> OnFileFinish = null)
		{
			// Without quantity sets, props and filters stay null and whole archives are exported.
			string[] props = null;
			Dictionary<byte, IFilterCollection> filters = null;
			if (QuantitySets != null && QuantitySets.Count > 0)
			{
				// The quantity tree comes from the "Quants.QTree" setting; each quantity set is a
				// path of node names separated by newlines.
				var tree = SettingTreeNode.LoadQuantNodes(ds.LoadSetting<ENVISSettings>("Quants.QTree", out var _));
				var pl = new List<string>();
				foreach (var qs in QuantitySets)
				{
					// Paths that are not found in the tree are skipped without notice.
					SettingTreeNode node = tree.FindByPath(qs.Split('\n'));
					if (node != null)
						GetProps(node, pl);
				}
				if (pl.Count > 0)
				{
					// The collected lines are deduplicated into props, and an event filter is
					// built when event quantities are among them.
					props = GetProps(pl, out filters);
				}
			}
			return Export.ExportData(
						bw,
						exportConfig,
						measName,
						objectsToXml,
						ds,
						arch,
						range,
						props,
						filters,
						divison,
						aggMain,
						aggPQ,
						aggJaltaro,
						roundTime,
						syncTick,
						average,
						eType,
						fixRatio,
						conversations,
						out ResultMessage,
						OnFileFinish);
		}

		/// <summary>
		/// Appends the newline-separated lines of a node's Data and then those of all its
		/// descendants, depth first, so selecting a folder node brings in every quantity below it.
		/// </summary>
		private static void GetProps(SettingTreeNode node, List<string> props)
		{
			if (node.Data != null)
			{
				props.AddRange(node.Data.Split('\n'));
			}
			if (node.Nodes != null)
			{
				foreach (SettingTreeNode node2 in node.Nodes)
				{
					GetProps(node2, props);
				}
			}
		}

		/// <summary>
		/// Turns raw quantity lines into the prop list used by the export and builds a result
		/// filter. Each line is split on '\r', and lines with fewer than six fields are dropped.
		/// Lines are deduplicated on their first two fields, and the first full line seen is kept.
		/// </summary>
		public static string[] GetProps(IEnumerable<string> props, out Dictionary<byte, IFilterCollection> filters)
		{
			if (props == null)
			{
				filters = null;
				return null;
			}
			List<string> eventsProps = new List<string>();
			List<string> rProps = new List<string>();
			HashSet<string> properties = new HashSet<string>();
			bool firstEventProp = true;
			foreach (string p in props)
			{
				if (p != null)
				{
					string[] ss = p.Split('\r');
					if (ss.Length >= 6)
					{
						// A first field of "5" matches the archive number under which the event
						// filter is stored below, and filters are looked up by archive number; for
						// these lines the sixth field is collected as an event name.
						if (ss[0] == "5")
						{
							// Before the first such line, four fixed columns of that archive are
							// added, so every event export carries them ahead of the chosen
							// quantities.
							if (firstEventProp)
							{
								firstEventProp = false;
								string s = "5\rTime_Start Time_C";
								if (!properties.Contains(s))
								{
									properties.Add(s);
									rProps.Add(s);
								}
								s = "5\rTime_Duration_C";
								if (!properties.Contains(s))
								{
									properties.Add(s);
									rProps.Add(s);
								}
								s = "5\rPhase_C";
								if (!properties.Contains(s))
								{
									properties.Add(s);
									rProps.Add(s);
								}
								s = "5\rType_C";
								if (!properties.Contains(s))
								{
									properties.Add(s);
									rProps.Add(s);
								}
							}
							eventsProps.Add(ss[5]);
						}
						// The key is the first field plus the second, e.g. two lines "2\rU1\r..."
						// that differ only in later fields count as one and only the first is
						// kept.
						string sfp = ss[0] + "\r" + ss[1];
						if (!properties.Contains(sfp))
						{
							properties.Add(sfp);
							rProps.Add(p);
						}
					}

				}
			}
			filters = null;
			// GetFilter returns null when every event bit is set; no filter is stored then, and
			// all events are kept.
			FilterPQEvent fPQE = FilterPQEvent.GetFilter(eventsProps);
			if (fPQE != null)
			{
				filters = new Dictionary<byte, IFilterCollection>();
				filters.Add(5, fPQE);
			}
			return rProps.ToArray();
		}

		/// <summary>
		/// Exports records and objects by the export configuration
		/// </summary>
		/// <param name="Props">selected quantity names</param>
		/// <param name="filters">filter for results</param>
		/// <param name="ResultMessage">export result message</param>
		/// <returns>exports time range</returns>
		public static DateRange ExportData(
			BackgroundWorker bw,
			ExportConfig exportConfig,
			SmpMeasNameDB[] measName,
			IInstrumentList[] objectsToXml,
			IDataSource ds,
			SmpArchiveTypes[] arch,
			DateRange range,
			string[] Props,
			Dictionary<byte, IFilterCollection> filters,
			ReportInterval divison,
			uint aggMain,
			uint aggPQ,
			uint aggJaltaro,
			bool roundTime,
			bool syncTick,
			int average,
			EEnergyAggType eType,
			bool fixRatio,
			bool conversations,
			out string ResultMessage,
			Action<string> OnFileFinish = null,
			UniDataStore.GroupInfo rootGroup = null)
		{
			// The debug dump is wrapped so that a failure while formatting it is only logged and
			// never stops the export.
			try
			{
				if (log.IsDebugEnabled)
				{
					string recs = null;
					if (measName != null)
						foreach (var rec in measName)
							recs = recs + (rec == null ? "NULL" : rec.ToString()) + ", ";
					string objs = null;
					if (objectsToXml != null)
						foreach (var obj in objectsToXml)
							objs = objs + (obj == null ? "NULL" : obj.ToString()) + ", ";
					string archs = null;
					if (arch != null)
						foreach (var a in arch)
							archs = archs + a.ToString() + ", ";
					string props = null;
					if (Props != null)
						foreach (var p in Props)
							props = props + (p == null ? "NULL" : p) + ", ";
					string filts = null;
					if (filters != null)
						foreach (var fl in filters)
							filts = filts + fl.Key.ToString() + "-" + fl.Value?.ToString() + ", ";
					log.Debug(string.Format("exportConfig.FileName={0}\r\nexportConfig.FilePath={1}\r\nexportConfig.CreateEmptyFiles={2}\r\nexportConfig.Plugin={3}\r\nmeasName={4}\r\nobjectsToXml={5}\r\narch={6}\r\nrange={7}\r\nProps={8}\r\nfilters={9}\r\ndivison={10}\r\naggMain={11}\r\naggPQ={12}\r\naggJaltaro={13}\r\nroundTime={14}\r\nsyncTick={15}\r\naverage={16}\r\nfixRatio={17}\r\nconversations={18}\r\n",
						exportConfig.FileName, exportConfig.FilePath, exportConfig.CreateEmptyFiles, exportConfig.Plugin, recs, objs, archs, range, props, filts,
						divison, aggMain, aggPQ, aggJaltaro, roundTime, syncTick, average, fixRatio, conversations));
				}
			}
			catch (Exception exc)
			{
				log.Error(exc);
			}
			ResultMessage = "OK";
			// This overload writes to exportConfig.FilePath; an empty path ends the call with a
			// message and a null range.
			string fName = exportConfig.FilePath;
			if (string.IsNullOrEmpty(fName))
			{
				ResultMessage = global::Resources.GlobalTR.FileNameIsEmpty;
				return null;
			}
			// Archives are derived from the quantity names only when none were given.
			if (Props != null)
			{
				if (arch == null || arch.Length < 1)
					arch = UniDataStore.GetArchsByNames(Props);
			}
			// Neither archives nor quantities that resolve to archives: nothing can be exported.
			if (arch == null || arch.Length < 1)
			{
				ResultMessage = global::Resources.GlobalTR.NoQuantitiesOrArchivesAreSelected;
				return null;
			}
			EFileType fileType = EFileType.CEA;
			string pluginS = exportConfig.Plugin;
			IExportPlugin ep = null;
			// Same format rule as the interactive path: without a plugin the extension decides,
			// and compression turns the name into .zip.
			if (pluginS == null)
			{
				string ext = Path.GetExtension(fName);
				if (ext == ".xls")
				{
					fileType = EFileType.XLS;
					if (exportConfig.Compress)
						fName = fName.Remove(fName.Length - 4) + ".zip";
				}
				else if (ext == ".csv")
				{
					fileType = EFileType.CSV;
					if (exportConfig.Compress)
						fName = fName.Remove(fName.Length - 4) + ".zip";
				}
			}
			else
			{
				// The plugin is matched by full type name; a match that supports none of the
				// chosen archives, or no match at all, returns null with a message.
				foreach (IExportPlugin e in PluginCollection.GetPluginObjects<IExportPlugin>())
				{
					if (e.GetType().ToString() == pluginS)
					{
						ep = e;
						if (!e.SupportProps && Props != null)
							Props = null;
						var ss = e.SupportedArchives;
						bool eq = true;
						if (arch != null)
							foreach (SmpArchiveTypes var in arch)
							{
								if (ss.Contains(var))
								{
									eq = false;
									break;
								}
							}
						// At least one chosen archive is supported, so the matched plugin is kept.
						if (!eq)
							break;
						ResultMessage = string.Format(global::Resources.GlobalTR.Plugin0DoesNotSupportSelectedArchives, pluginS);
						return null;
					}
				}
				if (ep == null)
				{
					ResultMessage = string.Format(global::Resources.GlobalTR.Plugin0WasNotFound, exportConfig.Plugin);
					return null;
				}
			}
			// Runs the export on the caller's worker and thread: there is no progress or parent
			// form, so existing files are renamed instead of prompted for, ratio rescaling stays
			// off, and no name processing is applied.
			return ExportData(bw, new WIFile(fName, measName, objectsToXml, arch, range, ds, fileType, exportConfig, null, ep, Props, divison,
				aggMain, aggPQ, aggJaltaro, roundTime, syncTick, average, eType, fixRatio, conversations, ReplaceRow.NamesProcessingE.None,
				null, false, null, null, filters, rootGroup), OnFileFinish);
		}

		/// <summary>
		/// Expands a file-name template for any item kind. A record uses its object's path, its
		/// name, the device number and the identification. An identify uses its object and NAStr
		/// for the record name, and a plain object fills every device field with NAStr. Other kinds
		/// give null.
		/// </summary>
		public static string ConvertFilename(string fileName, IInstrumentList item, string NAStr, DateTime tB, DateTime tE, string arch)
		{
			var rec = item as SmpMeasNameDB;
			if (rec != null)
			{
				return QUADETORConvert.ConvertFilename(fileName, rec.identifyDB.objekt.GetPath(null, 0), rec.measName,
					((SmpIdentify)rec.identifyDB).DeviceNo.ToString(), ((SmpIdentify)rec.identifyDB).IdentifyString, arch, tB, tE);
			}
			var ident = item as SmpIdentifyDB;
			if (ident != null)
			{
				return QUADETORConvert.ConvertFilename(fileName, ident.objekt.GetPath(null, 0), NAStr,
					((SmpIdentify)ident).DeviceNo.ToString(), ((SmpIdentify)ident).IdentifyString, arch, tB, tE);
			}
			var obj = item as SmpObjectDB;
			if (obj != null)
			{
				return QUADETORConvert.ConvertFilename(fileName, obj.GetPath(null, 0), NAStr, NAStr, NAStr, arch, tB, tE);
			}
			return null;
		}

		/// <summary>
		/// Record form: a null record expands every record-related placeholder to an empty string,
		/// leaving only the archive and the times.
		/// </summary>
		public static string ConvertFilename(string fileName, SmpMeasNameDB rec, DateTime tB, DateTime tE, string arch)
		{
			if (rec != null)
			{
				return QUADETORConvert.ConvertFilename(fileName, rec.identifyDB.objekt.GetPath(null, 0), rec.measName,
					((SmpIdentify)rec.identifyDB).DeviceNo.ToString(), ((SmpIdentify)rec.identifyDB).IdentifyString, arch, tB, tE);
			}
			return QUADETORConvert.ConvertFilename(fileName, "", "", "", "", arch, tB, tE);
		}

		/// <summary>
		/// One output file: its expanded name, the records and objects it holds and the archives to
		/// export for them.
		/// </summary>
		public class RecsAndObjects
		{
			public string FileName;
			public List<SmpMeasNameDB> Recs;
			public SmpArchiveTypes[] Archives;
			/// <summary>
			/// Objekts always starts empty so that groups can collect objects; every constructor
			/// sets Recs.
			/// </summary>
			public List<IInstrumentList> Objekts = new List<IInstrumentList>();

			public RecsAndObjects(string FileName)
			{
				this.FileName = FileName;
				Recs = new List<SmpMeasNameDB>();
			}

			public RecsAndObjects(string FileName, SmpMeasNameDB Rec, params SmpArchiveTypes[] Archives)
			{
				this.FileName = FileName;
				Recs = new List<SmpMeasNameDB>();
				Recs.Add(Rec);
				this.Archives = Archives;
			}

			public RecsAndObjects(string FileName, List<SmpMeasNameDB> Recs, params SmpArchiveTypes[] Archives)
			{
				this.FileName = FileName;
				this.Recs = Recs;
				this.Archives = Archives;
			}

			/// <summary>
			/// Expands a template with the range in local time, or MinValue without a range. It
			/// uses the first record, or the first object when there are no records, so at least
			/// one of the two lists must be non-empty.
			/// </summary>
			public string ConvertFilename(string fileName, DateRange range, string arch)
			{
				DateTime tB, tE;
				if (range == null)
				{
					tB = DateTime.MinValue;
					tE = DateTime.MinValue;
				}
				else
				{
					tB = range.DateMin.ToLocalTime();
					tE = range.DateMax.ToLocalTime();
				}
				if (Recs.Count > 0)
					return Export.ConvertFilename(fileName, Recs[0], tB, tE, arch);
				return Export.ConvertFilename(fileName, Objekts[0], global::Resources.GlobalTR.NA, tB, tE, arch);
			}
		}

		/// <summary>
		/// Result filter for event rows: GetFilter sets one bit of a 30-bit mask for each selected
		/// event name, and Filter computes a row's bit from its Type and Phase byte fields and
		/// tests it against the mask.
		/// </summary>
		public class FilterPQEvent : IFilterCollection
		{
			private int filter;

			private FilterPQEvent(int filter)
			{
				this.filter = filter;
			}

			/// <summary>
			/// Cache of the last row type and its field readers, so reflection runs only when the
			/// row type changes.
			/// </summary>
			private Type oldTyp;
			private FieldAcces.FieldGetDelegate<byte> getPhase, getTyp;
			private bool canFilter;

			/// <summary>
			/// Rows without byte fields named Type and Phase never pass. Phase gives one bit within
			/// a group of five: 0, 1, 2 and 4 give bits 0 to 3 and other values bit 4. With bit 7
			/// set, the low three bits are used, bit 3 is added, and bit 4 as well when any of bits
			/// 3 to 6 is set. Type picks the group: 1, 2, 3, 8, 9 and 10 shift by 0, 5, 10, 15, 20
			/// and 25; other types never pass.
			/// </summary>
			public bool Filter(UniArchiveBase obj)
			{
				if (obj == null)
					return false;
				var t = obj.GetType();
				// Both fields are looked up once per row type and then read through getter
				// delegates from FieldAcces.
				if (oldTyp != t)
				{
					var fieldTyp = t.GetField("Type");
					var fieldPhase = t.GetField("Phase");
					if (fieldTyp == null || fieldPhase == null || fieldTyp.FieldType != typeof(byte) || fieldPhase.FieldType != typeof(byte))
					{
						getPhase = null;
						getTyp = null;
						canFilter = false;
					}
					else
					{
						getPhase = FieldAcces.GetFieldGetDelegate<byte>(fieldPhase);
						getTyp = FieldAcces.GetFieldGetDelegate<byte>(fieldTyp);
						canFilter = true;
					}
					oldTyp = t;
				}
				if (canFilter)
				{
					byte phase = getPhase(obj);
					int a = 0;
					if ((phase & 0x80) == 0x80)
					{
						a = phase & 0x07 | 0x08;
						if ((phase & 0x78) != 0)
							a = a | 0x10;
					}
					else
					{
						switch (phase)
						{
							case 0: a = 0x01; break;
							case 1: a = 0x02; break;
							case 2: a = 0x04; break;
							case 4: a = 0x08; break;
							default: a = 0x10; break;
						}
					}
					// E.g. phase 2 and type 3: a = 0x04 shifted by 10 gives 0x1000, the bit
					// GetFilter sets for "U3int".
					switch (getTyp(obj))
					{
						// goto case 1 reaches the shared mask test after the shift.
						case 2: a <<= 5; goto case 1;
						case 3: a <<= 10; goto case 1;
						case 8: a <<= 15; goto case 1;
						case 9: a <<= 20; goto case 1;
						case 10: a <<= 25; goto case 1;

						case 1: return (a & filter) != 0;
					}
				}
				return false;
			}

			/// <summary>
			/// Each group of five bits holds four names in its low bits, and the fifth bit is added
			/// only when all four are chosen, so rows with other phase codes pass only then. E.g.
			/// U1swell through 3Uswell give 0x0F, and 0x10 is then added.
			/// </summary>
			public static FilterPQEvent GetFilter(List<string> eventsProps)
			{
				int filter = 0;
				foreach (string p in eventsProps)
				{
					switch (p)
					{
						case "U1swell": filter |= 1; break;
						case "U2swell": filter |= 2; break;
						case "U3swell": filter |= 4; break;
						case "3Uswell": filter |= 8; break;

						case "U1res": filter |= 32; break;
						case "U2res": filter |= 64; break;
						case "U3res": filter |= 128; break;
						case "3Ures": filter |= 256; break;

						case "U1int": filter |= 1024; break;
						case "U2int": filter |= 2048; break;
						case "U3int": filter |= 4096; break;
						case "3Uint": filter |= 8192; break;

						case "I1max": filter |= 32768; break;
						case "I2max": filter |= 65536; break;
						case "I3max": filter |= 131072; break;
						case "3Imax": filter |= 262144; break;

						// Both names of each pair set the same bit.
						case "ΔU1max":
						case "ΔU1ss": filter |= 1048576; break;
						case "ΔU2max":
						case "ΔU2ss": filter |= 2097152; break;
						case "ΔU3max":
						case "ΔU3ss": filter |= 4194304; break;
						case "Δ3Umax":
						case "Δ3Uss": filter |= 8388608; break;

						case "U1RCS": filter |= 33554432; break;
						case "U2RCS": filter |= 67108864; break;
						case "U3RCS": filter |= 134217728; break;
						case "3URCS": filter |= 268435456; break;
					}
				}
				// Each check adds a group's fifth bit when its four lower bits are all set: 0x00F
				// adds 0x010, 0x1E0 adds 0x200, and so on in steps of five bits.
				if ((filter & 0x00F) == 0x00F) filter |= 0x010;
				if ((filter & 0x1E0) == 0x1E0) filter |= 0x200;
				if ((filter & 0x3C00) == 0x3C00) filter |= 0x4000;
				if ((filter & 0x78000) == 0x78000) filter |= 0x80000;
				if ((filter & 0xF00000) == 0xF00000) filter |= 0x1000000;
				if ((filter & 0x1E000000) == 0x1E000000) filter |= 0x20000000;
				// All 30 bits set means every event passes, so no filter object is needed.
				if (filter == 0x3FFFFFFF) return null;
				return new FilterPQEvent(filter);
			}
		}

		/// <summary>
		/// Export info per record and archive: the selected prop names, the output indexes of the
		/// virtual archive's source records that those props use, the resulting index remapping,
		/// the virtual archive itself and the loaded rows.
		/// </summary>
		private class ArchPropInfo
		{
			public HashSet<int> UsedOutIndexes;
			public Dictionary<int, int> changes;
			public HashSet<string> Props;
			public VirtualArch VA;
			public RowCollection RC;

			public ArchPropInfo()
			{

			}

			/// <summary>
			/// Only the quantity-selection path uses Props and UsedOutIndexes, so only that path
			/// creates them.
			/// </summary>
			public ArchPropInfo(bool isProps)
			{
				if (isProps)
				{
					this.Props = new HashSet<string>();
					this.UsedOutIndexes = new HashSet<int>();
				}
			}

			/// <summary>
			/// Trims the virtual archive to the source records that the selected props use. The
			/// indexes are sorted and renumbered from 0, e.g. used {0, 3, 5} gives changes 0 to 0,
			/// 3 to 1 and 5 to 2, and UsedRecs keeps those three entries in that order. With no
			/// used index, or none below the UsedRecs count, the virtual archive is dropped. A
			/// stored definition is rebuilt from the selected props only.
			/// </summary>
			public void Set()
			{
				if (VA != null)
				{
					if (UsedOutIndexes.Count == 0)
					{
						VA = null;
						return;
					}
					List<int> tmpU = new List<int>(UsedOutIndexes);
					tmpU.Sort();
					int NewIndex = 0;
					changes = new Dictionary<int, int>();
					foreach (int i in tmpU)
						changes.Add(i, NewIndex++);
					var usedR = VA.UsedRecs;
					int usedRC = usedR.Count;
					List<RecArch> NewUsedRec = new List<RecArch>();
					foreach (var ch in changes)
					{
						if (ch.Key < usedRC)
							NewUsedRec.Add(usedR[ch.Key]);
					}
					int lastCh = changes.Count - 1;
					// An identity mapping (the largest of the sorted indexes is n-1, so they are
					// 0..n-1) needs no remapping, so changes is set to null.
					if (tmpU[lastCh] == lastCh)
						changes = null;
					VA.UsedRecs = NewUsedRec;
					if (NewUsedRec.Count == 0)
					{
						VA = null;
						return;
					}

					if (VA.ArchDef != null)
					{
						// The parsed type description is cached on the definition the first time
						// it is needed.
						if (VA.ArchDef.tbd == null)
							VA.ArchDef.tbd = UniTypeDescription.Deserialize(VA.ArchDef.TypeXML);
						var pList = VA.ArchDef.tbd.GetSelectedProps(Props, null, null);
						UniTypeDescription tbd = new UniTypeDescription() { Props = pList };
						// The rebuilt definition replaces the one on the virtual archive, so it is
						// this one that is saved into the package later.
						VA.ArchDef = new UniArchiveDefinition(tbd, DevExpress.Xpo.Session.DefaultSession);
					}
				}
			}
		}

		public interface IFilterCollection
		{
			bool Filter(UniArchiveBase obj);
		}

		/// <summary>
		/// Everything the worker needs for one export run, passed as the BackgroundWorker argument.
		/// </summary>
		private class WIFile
		{
			public DateRange range;
			public SmpArchiveTypes[] archList;
			public SmpMeasNameDB[] Records;
			public IInstrumentList[] Objekts;
			public string FileName;
			public IDataSource ds;
			public EFileType FileType;
			public ExportConfig exportConfig;
			public SmpArcConfig arc;
			public IExportPlugin IExport;
			/// <summary>
			/// cc and cUIc hold the starting thread's cultures so the worker formats names and
			/// numbers the same way; they stay null when no thread is given.
			/// </summary>
			public System.Globalization.CultureInfo cc;
			public System.Globalization.CultureInfo cUIc;
			public string[] Props;
			public ReportInterval division;
			public uint aggregation;
			public uint aggPQ;
			public uint aggJaltaro;
			public bool aggRoundTime;
			public bool aggSyncTick;
			public int aggAverage;
			public bool fixRatio;
			public bool conversations;
			/// <summary>
			/// When set, dialogs from the worker are shown on this form; when null, existing files
			/// are renamed automatically.
			/// </summary>
			public Form parentForm;
			public Dictionary<byte, IFilterCollection> filters;
			public ReplaceRow.NamesProcessingE namesProcessing;
			public List<ReplaceRow> repRows;
			public bool ClearInfo;
			public EEnergyAggType EType;
			public UniDataStore.GroupInfo rootGroup;

			public WIFile(string FileName, SmpMeasNameDB[] Records, IInstrumentList[] Objekts,
				SmpArchiveTypes[] archList, DateRange range, IDataSource ds, EFileType FileType,
				ExportConfig exportConfig, SmpArcConfig arc, IExportPlugin export, string[] Props,
				ReportInterval division, uint aggregation, uint aggPQ, uint aggJaltaro, bool aggRoundTime,
				bool aggSyncTick, int aggAverage, EEnergyAggType eType, bool fixRatio, bool conversations,
				ReplaceRow.NamesProcessingE namesProcessing, List<ReplaceRow> repRows, bool ClearInfo,
				Form parentForm, System.Threading.Thread currentThread,
				Dictionary<byte, IFilterCollection> filters,
				UniDataStore.GroupInfo rootGroup)
			{
				this.archList = archList;
				this.range = range;
				this.Records = Records;
				this.Objekts = Objekts;
				this.FileName = FileName;
				this.ds = ds;
				this.FileType = FileType;
				this.exportConfig = exportConfig;
				this.arc = arc;
				this.IExport = export;
				if (currentThread != null)
				{
					this.cc = currentThread.CurrentCulture;
					this.cUIc = currentThread.CurrentUICulture;
				}
				this.Props = Props;
				this.division = division;
				this.aggregation = aggregation;
				this.aggPQ = aggPQ;
				this.aggJaltaro = aggJaltaro;
				this.aggRoundTime = aggRoundTime;
				this.aggSyncTick = aggSyncTick;
				this.aggAverage = aggAverage;
				this.EType = eType;
				this.fixRatio = fixRatio;
				this.conversations = conversations;
				this.parentForm = parentForm;
				this.filters = filters;
				this.repRows = repRows;
				this.namesProcessing = namesProcessing;
				this.ClearInfo = ClearInfo;
				this.rootGroup = rootGroup;
			}
		}

		/// <summary>
		/// Rescales the values of exported rows after their configuration was edited in
		/// EditConfigs. rats is a time-ordered list of multiplier sets, each valid until its
		/// NextTime, and curR points at the current one. The last set keeps NextTime at MaxValue,
		/// which ends the search in GetNext.
		/// </summary>
		private class FixRatio
		{
			private int curR;
			private List<RatioMul> rats;
			private DateTime nextTime;
			private double[] mulU, mulI, mulP;

			/// <summary>
			/// Starts with the first set, so rats must contain at least one entry.
			/// </summary>
			public FixRatio(List<RatioMul> rats, byte archNum)
			{
				this.rats = rats;
				this.curR = 0;
				var t = rats[0];
				this.nextTime = t.NextTime;
				this.mulU = t.U;
				this.mulI = t.I;
				this.mulP = t.P;
				this.archNum = archNum;
			}

			/// <summary>
			/// Moves to the set whose validity covers time, e.g. with NextTime values t1, t2 and
			/// MaxValue and a time between t1 and t2, it moves from the first set to the second. It
			/// returns false without change when the current set is already the last.
			/// </summary>
			private bool GetNext(DateTime time, ref DateTime nextTime)
			{
				if (nextTime != DateTime.MaxValue)
				{
					RatioMul t;
					do
					{
						t = rats[++curR];
						nextTime = t.NextTime;
					} while (time >= nextTime);
					this.mulU = t.U;
					this.mulI = t.I;
					this.mulP = t.P;
					return true;
				}
				return false;
			}

			private List<FieldAcces.FieldMulDelegate> ratDels;
			private byte archNum;

			/// <summary>
			/// Builds one multiply delegate for each field of the row type whose unit is V, A or
			/// one of the power and energy units, using the current multipliers; fields with other
			/// units are left unchanged.
			/// </summary>
			private List<FieldAcces.FieldMulDelegate> GetDels(Type t)
			{
				List<FieldAcces.FieldMulDelegate> dels = new List<FieldAcces.FieldMulDelegate>();
				foreach (var f in PropertyDescEx.GetFields(t, false))
				{
					var unit = f.atribProp.unit;
					switch (unit)
					{
						case "V":
							AddDelegate(dels, f, this.mulU, this.archNum);
							break;
						case "A":
							AddDelegate(dels, f, this.mulI, this.archNum);
							break;
						case "var":
						case "VAh":
						case "VA":
						case "Wh":
						case "varh":
						case "W":
							AddDelegate(dels, f, this.mulP, this.archNum);
							break;
					}
				}
				return dels;
			}

			/// <summary>
			/// Chooses the multiplier by phase. Archive 5 treats every field as phase 0, and a
			/// field named "INc" keeps the 0xFF marker. Phase 0 uses mul[0] only when the first
			/// three slots agree, and 0xFF only when all slots agree. Other phases use slot phase %
			/// 100 - 1, e.g. 102 uses mul[1]. A multiplier of 1 adds no delegate.
			/// </summary>
			private void AddDelegate(List<FieldAcces.FieldMulDelegate> dels, FieldQuant f, double[] mul, byte archID)
			{
				EPhase phase = (EPhase)0xFF;
				string fName;
				if (archID == 5)
					phase = 0;
				else if (f.atribProp.userName != "INc")
					phase = f.atribProp.GetPhase(out fName);
				FieldAcces.FieldMulDelegate fmd;
				switch (phase)
				{
					case 0:
						{
							var m = mul[0];
							if (m != 1 && m == mul[1] && m == mul[2])
							{
								fmd = FieldAcces.GetFieldMulDelegate(f, m);
								if (fmd != null)
									dels.Add(fmd);
							}
							break;
						}
					case (EPhase)0xFF:
						{
							var m = mul[0];
							if (m != 1)
							{
								for (int i = 1; i < mul.Length; ++i)
									if (mul[i] != m)
										return;
								fmd = FieldAcces.GetFieldMulDelegate(f, m);
								if (fmd != null)
									dels.Add(fmd);
							}
							break;
						}
					default:
						{
							int i = (int)phase % 100 - 1;
							var m = mul[i];
							if (m != 1)
							{
								fmd = FieldAcces.GetFieldMulDelegate(f, m);
								if (fmd != null)
									dels.Add(fmd);
							}
							break;
						}
				}
			}

			private Type ot;

			/// <summary>
			/// Called for each exported row in time order. A row at or past nextTime moves to the
			/// next set, and the delegates are rebuilt when the set or the row type changes.
			/// </summary>
			public void Fix(UniArchiveBase obj)
			{
				var t = obj.GetType();
				bool hasN = obj.Time >= nextTime ? GetNext(obj.Time, ref nextTime) : false;
				if (t != ot || hasN)
				{
					ot = t;
					ratDels = GetDels(t);
				}
				foreach (var d in ratDels)
					d(obj);
			}
		}

		private class RatioMul
		{
			public double[] U;
			public double[] I;
			public double[] P;
			/// <summary>
			/// MaxValue marks the last set; EditConfigs overwrites it on every set but the newest.
			/// </summary>
			public DateTime NextTime = DateTime.MaxValue;

			public RatioMul(double rUold, double rUNold, double rIold, double rINold, double rI5old, QUADETOR.Structures.UniversalConfigs ucfgN)
			{
				double rU, rUN, rI, rIN, rI5;
				GetVals(ucfgN, out rU, out rUN, out rI, out rIN, out rI5);
				double U = rU / rUold;
				double UN = rUN / rUNold;
				double I = rI / rIold;
				double IN = rIN / rINold;
				double I5 = rI5 / rI5old;
				this.U = new double[] { U, U, U, UN, U, U, U, U, U, U };
				this.I = new double[] { I, I, I, IN, I5, I, I, I, I, I };
				int iii = this.U.Length;
				P = new double[iii];
				for (int i = 0; i < iii; ++i)
					P[i] = this.U[i] * this.I[i];
			}

			/// <summary>
			/// Reads five ratios from the config's "Install" item; every value is read with a
			/// default of 1, so an absent value does not change the product.
			/// </summary>
			public static void GetVals(QUADETOR.Structures.UniversalConfigs ucfg, out double rU, out double rUN, out double rI, out double rIN, out double rI5)
			{
				int iInstall = ucfg.GetConfIC("Install");
				rU = ucfg.GetValue<ushort>(iInstall, "MTN", 1);
				rU = rU / ucfg.GetValue<ushort>(iInstall, "MTNs", 1);
				rU = rU * ucfg.GetValue<float>(iInstall, "MultU", 1);
				rUN = ucfg.GetValue<ushort>(iInstall, "MTN_N", 1);
				rUN = rUN * ucfg.GetValue<ushort>(iInstall, "MTNs_N", 1);
				rUN = rUN / ucfg.GetValue<float>(iInstall, "MultU_N", 1);
				rI = ucfg.GetValue<ushort>(iInstall, "MTP", 1);
				rI = rI / ucfg.GetValue<ushort>(iInstall, "MTPs", 1);
				rI = rI * ucfg.GetValue<float>(iInstall, "MultI", 1);
				rIN = ucfg.GetValue<ushort>(iInstall, "MTP_N", 1);
				rIN = rIN / ucfg.GetValue<ushort>(iInstall, "MTPs_N", 1);
				rIN = rIN * ucfg.GetValue<float>(iInstall, "MultI_N", 1);
				rI5 = ucfg.GetValue<ushort>(iInstall, "MT5_N", 1);
				rI5 = rI5 / ucfg.GetValue<ushort>(iInstall, "MT5s_N", 1);
				rI5 = rI5 * ucfg.GetValue<float>(iInstall, "Mult5_N", 1);
			}
		}

		/// <summary>
		/// Worker entry: applies the starting thread's cultures, then runs the export described by
		/// the WIFile passed to RunWorkerAsync.
		/// </summary>
		private static void bw_DoWorkExport(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = sender as BackgroundWorker;
			WIFile wi = e.Argument as WIFile;
			System.Threading.Thread.CurrentThread.CurrentCulture = wi.cc;
			System.Threading.Thread.CurrentThread.CurrentUICulture = wi.cUIc;
			ExportData(bw, wi);
		}

		/// <summary>
		/// Only logs a worker failure; other completion handlers that callers attached still run.
		/// </summary>
		private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
				log.Error(e.Error.Message, e.Error);
		}

		/// <summary>
		/// Takes a row limit from a "%TOPn%" marker and removes the marker from the name, e.g.
		/// "data%TOP100%.csv" becomes "data.csv" and returns 100. Without a valid positive number
		/// the name stays as it is and int.MaxValue means no limit.
		/// </summary>
		private static int GetTop(ref string fileName)
		{
			try
			{
				if (fileName != null)
				{
					int start = fileName.IndexOf("%TOP");
					if (start >= 0)
					{
						// The search starts past "%TO", so the marker's own leading '%' is not
						// found as the closing one.
						int end = fileName.IndexOf('%', start + 3);
						int top;
						if (end > start && int.TryParse(fileName.Substring(start + 4, end - start - 4), out top) && top > 0)
						{
							fileName = fileName.Remove(start, end - start + 1);
							return top;
						}
					}
				}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
			return int.MaxValue;
		}

		/// <summary>
		/// Runs one export on the worker. It applies name processing, reads the row limit, splits
		/// output into file groups and, for a time division, into one file per interval, and calls
		/// ExportArchOrPlug for each. Progress channel 1 counts intervals and channel 2 file
		/// groups, and the row-level methods report on channel 0.
		/// </summary>
		private static DateRange ExportData(BackgroundWorker bw, WIFile wi, Action<string> OnFileFinish = null)
		{
			try
			{
				if (log.IsDebugEnabled)
				{
					string info = string.Format("Export to '{0}'({1}) started:", wi.FileName,
						wi.IExport == null ? wi.FileType.ToString() : wi.IExport.GetType().Name);
					if (wi.range != null)
					{
						info += "\r\nRange:" + wi.range.ToString("dd.MM.yyyy HH:mm:ss", true, " - ");
					}
					if (wi.archList != null && wi.archList.Length > 0)
					{
						int i = wi.archList.Length;
						info += "\r\nArchive:";
						for (int ii = 0; ii < i; ++ii)
						{
							if (ii % 5 == 0 && ii != 0)
								info += "\r\n\t";
							info += " " + wi.archList[ii].ToString() + ";";
						}
					}
					if (wi.Records != null && wi.Records.Length > 0)
					{
						int i = wi.Records.Length;
						info += string.Format("\r\nRecords[{0}]:", i);
						for (int ii = 0; ii < wi.Records.Length; ++ii)
						{
							if (ii % 5 == 0 & ii != 0)
								info += "\r\n\t";
							info += " '" + wi.Records[ii].MeasurementPath + "';";
						}
					}
					if (wi.Objekts != null && wi.Objekts.Length > 0)
					{
						info += "\r\nObjects saved to XML Tree: " + wi.Objekts.Length;
					}
					log.Debug(info);
				}
			}
			catch { }
			// Aggregation settings are copied into the configuration only when it has none yet.
			if (wi.exportConfig != null && wi.exportConfig.Agregate == null)
			{
				wi.exportConfig.Agregate = new AgregateCfg(wi.aggregation, wi.aggJaltaro, wi.aggPQ, wi.aggAverage, wi.aggSyncTick, wi.aggRoundTime);
			}

			DateRange retRange = null;
			// Without a parent form no dialog can be shown, so existing files are renamed
			// automatically.
			EFileOperation Auto = wi.parentForm == null ? EFileOperation.Rename : EFileOperation.None;
			DateRange range = wi.range;

			string name = wi.FileName;
			// Name processing replaces records and objects in wi with renamed clones before file
			// names are built from them; FindReplace with no rows changes nothing.
			if (wi.namesProcessing != ReplaceRow.NamesProcessingE.None)
			{
				var rows = wi.repRows;
				if (wi.namesProcessing != ReplaceRow.NamesProcessingE.FindReplace || (rows != null && rows.Count > 0))
				{
					if (wi.Records != null)
					{
						for (int i = 0; i < wi.Records.Length; i++)
							ReplaceRec(ref wi.Records[i], rows, wi.namesProcessing);
					}
					if (wi.Objekts != null)
					{
						for (int i = 0; i < wi.Objekts.Length; i++)
							ReplaceItem(ref wi.Objekts[i], rows, wi.namesProcessing);
					}
				}
			}
			// The %TOPn% marker is removed before the template is expanded.
			int top = GetTop(ref name);
			bool divByArchs;
			var rF = GetFileGroups(range, ref name, wi.Records, wi.Objekts, wi.archList, wi.IExport, wi.FileType, wi.exportConfig.Compress, out divByArchs);

			// EXPORTED, CONFIGHT and AllData do not split output into time-interval files.
			bool isDivByFile = wi.division != null && wi.division.Value != ReportIntervalEnum.EXPORTED
					&& wi.division.Value != ReportIntervalEnum.CONFIGHT && wi.division.Value != ReportIntervalEnum.AllData;
			int needCntr = rF.Count;
			int haveCntr = 0;
			bool transactionStarted = false;
			bool multifile = needCntr > 1;
			ReportInterval div = wi.division;
			DateTime endOfRangeL = DateTime.MinValue;
			DateTime endOfRange = DateTime.MinValue;
			DateTime curRL = DateTime.MinValue;
			var rootGroup = wi.rootGroup;
			QUADETOR.Types.DownloadProgressSummary dp1 = null;
			QUADETOR.Types.DownloadProgressSummary dp2 = null;
			// For a time division, endOfRange starts as the UTC range start and curRL as the local
			// start of the interval containing it, and haveCntr is the interval count shown in
			// progress.
			if (isDivByFile)
			{
				endOfRangeL = range.DateMax.ToLocalTime();
				endOfRange = range.DateMin;
				var curRangeL = range.DateMin.ToLocalTime();
				curRL = div.GetStartOfInterval(curRangeL);
				haveCntr = div.GetIntervals(curRangeL, endOfRangeL);
				dp1 = new QUADETOR.Types.DownloadProgressSummary((uint)haveCntr, null);
				bw.ReportProgress(1, dp1);
			}
			if (multifile)
			{
				dp2 = new QUADETOR.Types.DownloadProgressSummary((uint)needCntr, null);
				bw.ReportProgress(2, dp2);
			}
			IDisposable session = null;
			try
			{
				bool auto = true;
				// One session serves every file of this run, so transactions opened by the files
				// share it.
				session = wi.ds.NewSession();
				var opManager = new BWOperationManager(bw);
				// No file group but a group tree to store in the native format: a single call
				// writes just the tree, with exportWithoutData so the file is created despite
				// having no rows.
				if (rF.Count == 0 && wi.IExport == null && wi.FileType == EFileType.CEA && rootGroup != null)
				{
					if (ExportArchOrPlug(wi.IExport, name, wi, null, null, null, bw, session, range, opManager, divByArchs, ref transactionStarted, ref Auto, ref retRange, ref auto, OnFileFinish, top, rootGroup, true))
					{
						return retRange;
					}

				}
				else
					foreach (Export.RecsAndObjects r in rF)
					{
						SmpMeasNameDB[] recs = r.Recs.ToArray();
						IInstrumentList[] objs = r.Objekts.ToArray();
						SmpArchiveTypes[] archs = r.Archives;
						string arch;
						// The first archive's name fills the archive placeholder of the file name,
						// or the NA text when there are no archives.
						if (archs == null || archs.Length < 1)
							arch = global::Resources.GlobalTR.NA;
						else
							arch = ArchDescriptionDB.GetName((byte)archs[0]);
						if (isDivByFile)
						{
							// Each interval file starts where the previous one ended, and the
							// first starts at the real range start, not at the interval start.
							// E.g. a daily division from 10:00 on day 1 to 00:00 on day 3 gives
							// two files, 10:00 day 1 to 00:00 day 2 and 00:00 day 2 to 00:00 day
							// 3. Ends are computed in local time and converted to UTC.
							DateTime startTime = endOfRange;
							DateTime nextTime = curRL;
							bool last = false;
							dp1.OperationsCompleted = 0;
							do
							{
								div.AddInterval(nextTime, ref nextTime);
								last = nextTime >= endOfRangeL;
								DateTime endTime = (last ? endOfRangeL : nextTime).ToUniversalTime();
								range = new DateRange(startTime, endTime);
								startTime = endTime;
								// exportWithoutData is set only for the last interval of the last
								// group while nothing has been exported yet and a group tree
								// exists, so the tree still reaches a file. A true result means
								// cancel or an unlicensed plugin and ends the run.
								if (ExportArchOrPlug(wi.IExport, r.ConvertFilename(name, range, arch), wi, recs, archs, objs, bw, session, range, opManager, divByArchs,
										ref transactionStarted, ref Auto, ref retRange, ref auto, OnFileFinish, top, rootGroup, last && retRange == null && r == rF[rF.Count - 1] && rootGroup != null))
								{
									return retRange;
								}
								if (last)
								{
									dp1.OperationsCompleted = haveCntr;
									bw.ReportProgress(1, dp1);
									break;
								}
								else
								{
									++dp1.OperationsCompleted;
									bw.ReportProgress(1, dp1);
								}
							} while (!bw.CancellationPending);
							// Leaving the loop before the last interval means the run was
							// cancelled.
							if (!last)
								return retRange;
						}
						else
						{
							// Undivided output: one call per group, ending the run on a true
							// result or on cancellation.
							if (ExportArchOrPlug(wi.IExport, r.FileName, wi, recs, archs, objs, bw, session, range, opManager, divByArchs,
									ref transactionStarted, ref Auto, ref retRange, ref auto, OnFileFinish, top, rootGroup, retRange == null && r == rF[rF.Count - 1] && rootGroup != null) || bw.CancellationPending)
							{
								return retRange;
							}
						}
						// Group progress advances only when there is more than one group.
						if (multifile)
						{
							++dp2.OperationsCompleted;
							bw.ReportProgress(2, dp2);
						}
					}
			}
			finally
			{
				// The session is shared by all files of this run, so its transaction is committed
				// once here.
				if (transactionStarted)
				{
					wi.ds.DataStore.CommitTransactionG(session as DevExpress.Xpo.Session);
				}
				session.Dispose();
			}
			return retRange;
		}

		/// <summary>
		/// Exports one file natively or through a plugin and adds its range to retRange. It returns
		/// true to end the whole run: when the user chose Cancel for an existing file or, for
		/// plugins, when the license check fails.
		/// </summary>
		private static bool ExportArchOrPlug(IExportPlugin plugin, string fn, WIFile wi, SmpMeasNameDB[] recs,
			SmpArchiveTypes[] archs, IInstrumentList[] objs, BackgroundWorker bw, IDisposable s,
			DateRange range, BWOperationManager op, bool divByArchs, ref bool transactionStarted,
			ref EFileOperation Auto, ref DateRange retRange, ref bool testLicence,
			Action<string> OnFileFinish = null, int top = int.MaxValue, UniDataStore.GroupInfo rootGroup = null, bool exportWithoutData = false)
		{
			if (plugin == null)
			{
				retRange += ExportArch(fn, wi.FileType, wi.exportConfig, archs, range, wi.arc, recs,
										objs, wi.ds, wi.Props, bw, s, ref transactionStarted, wi.aggregation, wi.aggPQ, wi.aggJaltaro, wi.aggRoundTime,
										wi.aggSyncTick, wi.aggAverage, wi.EType, wi.fixRatio, wi.conversations, wi.parentForm, ref Auto, wi.ClearInfo, wi.filters, OnFileFinish, top, rootGroup, exportWithoutData);
			}
			else
			{
				// The license is checked once per run, since testLicence is cleared, and only
				// after an earlier file produced data; an unlicensed plugin therefore stops before
				// its second file.
				if (testLicence && retRange != null)
				{
					testLicence = false;
					var licGuard = new VerifyPluginLicense();
					if (!licGuard.isPluginLicensed(plugin.GetType()))
					{
						if (wi.parentForm != null)
						{
							// The warning is sent to the UI thread because this code runs on the
							// worker.
							wi.parentForm.Invoke(new System.Windows.Forms.MethodInvoker(() =>
							{
								AdvancedMessageBox.Show(wi.parentForm, string.Format(global::Resources.GlobalTR.ExportOfRecordsInto0IsLimitedInThisUnregisteredVersionOfPluginPleaseAppl595C31BC, plugin.GetType().Name),
									global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							}));
						}
						return true;
					}
				}
				retRange += plugin.Export(fn, wi.exportConfig, archs, wi.Props, range, wi.arc, recs, wi.ds, op, s,
											ref transactionStarted, wi.parentForm, ref Auto, divByArchs);
				// The callback is reported only for a file the plugin actually created.
				if (OnFileFinish != null && System.IO.File.Exists(fn))
					OnFileFinish(fn);
			}
			// Auto becomes Cancel when the user cancels at an existing file.
			return Auto == EFileOperation.Cancel;
		}

		/// <summary>
		/// Renamed copies are numbered from 1.
		/// </summary>
		public static bool ExistFile(ref string file, Form f, ref EFileOperation Auto)
		{
			int i = 1;
			return ExistFile(ref file, f, ref Auto, ref i);
		}

		/// <summary>
		/// Resolves a clash with an existing file. With Auto None the user is asked on f's thread,
		/// and a ticked box keeps the choice in Auto for later files. Rename tries name(Cntr).ext
		/// upward, e.g. "a.csv" gives "a(1).csv", then "a(2).csv" if that exists, storing the next
		/// number in Cntr; past number 999 it throws. Overwrite returns false and keeps the name.
		/// Cancel sets Auto to Cancel and returns true. An absent file returns false.
		/// </summary>
		public static bool ExistFile(ref string file, Form f, ref EFileOperation Auto, ref int Cntr)
		{
			if (File.Exists(file))
			{
				EFileOperation res = Auto;
				// f must not be null whenever Auto is None; callers without a form pass Rename.
				if (Auto == EFileOperation.None)
				{
					bool ch = false;
					// The name is copied to a local for use inside the lambda.
					string fil = file;
					f.Invoke(new System.Windows.Forms.MethodInvoker(() =>
					{
						using (AdvancedMessageBox ww = new AdvancedMessageBox(global::Resources.GlobalTR.Warning, string.Format(global::Resources.GlobalTR.File0AlreadyExistsOverwrite, fil),
						MessageBoxIcon.Warning,
						true, false,
						DialogResult.OK, global::Resources.GlobalTR.Rename,
						DialogResult.Yes, global::Resources.GlobalTR.Overwrite,
						DialogResult.Cancel, global::Resources.GlobalTR.Cancel,
						DialogResult.None, null,
						DialogResult.None, null))
						{
							ww.Checked = false;
							ww.SetCheckEditText(global::Resources.GlobalTR.DoTheSelectedActionForAllOtherFiles);
							var r = ww.ShowDialog(f);
							if (r == DialogResult.OK)
							{
								res = EFileOperation.Rename;
							}
							else if (r == DialogResult.Yes)
							{
								res = EFileOperation.Overwrite;
							}
							else
							{
								res = EFileOperation.Cancel;
							}
							ch = ww.Checked;
						}
					}));
					if (ch)
						Auto = res;
				}
				else
					res = Auto;
				if (res == EFileOperation.Rename)
				{
					string ext = Path.GetExtension(file);
					// E.g. "C:\out\a.csv" gives first "C:\out\a(" and ext ").csv".
					string first = file.Remove(file.Length - ext.Length) + "(";
					ext = ")" + ext;
					for (int i = Cntr; i < 1000; ++i)
					{
						file = first + i.ToString() + ext;
						if (!File.Exists(file))
						{
							Cntr = i + 1;
							return false;
						}
					}
					Cntr = 1000;
					throw new Exception(string.Format("Can't rename to file '{0}'", file));
				}
				else if (res == EFileOperation.Overwrite)
					return false;
				else
				{
					Auto = EFileOperation.Cancel;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Splits the export into output files by the file-name template. %RPATH% is replaced
		/// first. Native format without a plugin, or compressed sheets, gather records under equal
		/// expanded names; uncompressed sheets, or plugins without multi-record support, get one
		/// file per record. divByArchs also splits by archive, which %DT% in the name forces.
		/// </summary>
		public static List<RecsAndObjects> GetFileGroups(DateRange range, ref string fileName, SmpMeasNameDB[] Records, IInstrumentList[] Objekts,
			SmpArchiveTypes[] archs, IExportPlugin plugin, EFileType fileType, bool compress, out bool divByArchs)
		{
			string recPath = global::Resources.GlobalTR.NA;
			if (Records != null)
			{
				// One record contributes its own name; several give a padded text built from the
				// record count.
				if (Records.Length == 1)
					recPath = Records[0].ToString();
				else
					recPath = string.Format(QUADETOR.Structures.ReportInterval.GetPadString("Record", Records.Length));
			}
			// Characters not valid in file names are replaced with '_'.
			recPath = QUADETORConvert.CorrectFileName(recPath, '_');
			fileName = fileName.Replace("%RPATH%", recPath);
			DateTime tB, tE;
			if (range == null)
			{
				// Without a range the current time fills both time placeholders.
				tB = DateTime.Now;
				tE = tB;
			}
			else
			{
				tB = range.DateMin.ToLocalTime();
				tE = range.DateMax.ToLocalTime();
			}
			bool perRecord;
			if (plugin == null)
			{
				perRecord = !compress && fileType != EFileType.CEA;
				divByArchs = perRecord || fileName.Contains("%DT%");
			}
			else
			{
				perRecord = !plugin.SupportMultyRecords;
				divByArchs = fileName.Contains("%DT%");
			}
			// Without an archive list there is nothing to split by.
			if (archs == null)
				divByArchs = false;
			List<RecsAndObjects> groups = new List<RecsAndObjects>();
			if (perRecord)
			{
				if (Records != null)
				{
					foreach (SmpMeasNameDB rec in Records)
					{
						// E.g. two records and archives A and B give four files, each with one
						// record and one archive.
						if (divByArchs)
						{
							foreach (SmpArchiveTypes a in archs)
								groups.Add(new RecsAndObjects(ConvertFilename(fileName, rec, tB, tE, ArchDescriptionDB.GetName((byte)a)), rec, a));
						}
						else
							groups.Add(new RecsAndObjects(ConvertFilename(fileName, rec, tB, tE, null), rec, archs));
					}
				}
				return groups;
			}
			// Records and objects whose names expand to the same text share one file, e.g. a
			// template without record placeholders puts all of them in one group.
			var byName = new Dictionary<string, RecsAndObjects>();
			string fn;
			RecsAndObjects group;
			if (Records != null)
			{
				foreach (SmpMeasNameDB rec in Records)
				{
					fn = ConvertFilename(fileName, rec, tB, tE, null);
					if (!byName.TryGetValue(fn, out group))
					{
						group = new RecsAndObjects(fn);
						group.Archives = archs;
						byName.Add(fn, group);
					}
					group.Recs.Add(rec);
				}
			}
			if (Objekts != null)
			{
				// This marker is passed as the NA text; an object whose expanded name contains it
				// lacks a field the template needs and is left out of every file.
				string naMark = "☠🎄☠🎄☠";
				foreach (IInstrumentList obj in Objekts)
				{
					fn = ConvertFilename(fileName, obj, naMark, tB, tE, null);
					if (fn != null && !fn.Contains(naMark))
					{
						if (!byName.TryGetValue(fn, out group))
						{
							group = new RecsAndObjects(fn);
							group.Archives = archs;
							byName.Add(fn, group);
						}
						group.Objekts.Add(obj);
					}
				}
			}
			// Otherwise each group is split per archive by expanding its name again with the
			// archive name and no record.
			if (!divByArchs)
				return byName.Values.ToList();
			foreach (RecsAndObjects g in byName.Values)
			{
				foreach (SmpArchiveTypes a in archs)
					groups.Add(new RecsAndObjects(ConvertFilename(g.FileName, null, tB, tE, ArchDescriptionDB.GetName((byte)a)), g.Recs, a));
			}
			return groups;
		}

		/// <summary>
		/// Exports selected records and objects to selected format
		/// </summary>
		/// <param name="archList">array of SmpArchiveTypes or null if records are not neccessary</param>
		/// <param name="objekts">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="config">spec config for export</param>
		/// <param name="ds">data source</param>
		/// <param name="dr">range to export</param>
		/// <param name="Props">selected quantity names</param>
		public static void ExportAsync(
			BackgroundWorker bw,
			RunWorkerCompletedEventHandler cw,
			string fileName,
			EFileType fileType,
			ExportConfig config,
			SmpArchiveTypes[] archList,
			DateRange dr,
			SmpArcConfig arc,
			SmpMeasNameDB[] record,
			IInstrumentList[] objekts,
			IDataSource ds,
			IExportPlugin iExport,
			string[] Props,
			ReportInterval division,
			uint aggregation,
			uint aggPQ,
			uint aggJaltaro,
			bool aggRoundTime,
			bool aggSyncTick,
			int aggAverage,
			EEnergyAggType eType,
			bool fixRatio,
			bool Conversations,
			Dictionary<byte, IFilterCollection> filters,
			UniDataStore.GroupInfo rootGroup = null)
		{
			// The handlers are added to the caller's worker. The WIFile has no parent form, so
			// existing files are renamed and ExportArch turns ratio rescaling off.
			bw.DoWork += new DoWorkEventHandler(bw_DoWorkExport);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			bw.RunWorkerCompleted += cw;
			bw.RunWorkerAsync(new WIFile(
				fileName, record, objekts, archList, dr, ds, fileType, config, arc, iExport, Props, division, aggregation, aggPQ, aggJaltaro,
				aggRoundTime, aggSyncTick, aggAverage, eType, fixRatio, Conversations, ReplaceRow.NamesProcessingE.None, null,
				false, null, System.Threading.Thread.CurrentThread, filters, rootGroup));
		}

		/// <summary>
		/// Exports selected records and objects to selected format
		/// </summary>
		/// <param name="archList">array of SmpArchiveTypes or null if records are not neccessary</param>
		/// <param name="objekts">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="config">spec config for export</param>
		/// <param name="ds">data source</param>
		/// <param name="dr">range to export</param>
		/// <param name="Props">selected quantity names</param>
		private static void ExportAsync(
			string fileName,
			EFileType fileType,
			ExportConfig config,
			SmpArchiveTypes[] archList,
			DateRange dr,
			SmpArcConfig arc,
			SmpMeasNameDB[] record,
			IInstrumentList[] objekts,
			IDataSource ds,
			IExportPlugin iExport,
			string[] Props,
			ReportInterval division,
			uint aggregation,
			uint aggPQ,
			uint aggJaltaro,
			bool aggRoundTime,
			bool aggSyncTick,
			int aggAverage,
			EEnergyAggType eType,
			bool fixRatio,
			bool Conversations,
			ReplaceRow.NamesProcessingE namesProcessing,
			List<ReplaceRow> repRows,
			bool ClearInfo,
			Dictionary<byte, IFilterCollection> filters,
			UniDataStore.GroupInfo rootGroup)
		{
			// The progress form's captions Rows, Intervals and Groups match progress channels 0, 1
			// and 2, and the form becomes the parent form for dialogs raised on the worker.
			FormMultiProgress fmp = new FormMultiProgress(global::Resources.GlobalTR.Export, new DoWorkEventHandler(bw_DoWorkExport), global::Resources.GlobalTR.Rows, global::Resources.GlobalTR.Intervals, global::Resources.GlobalTR.Groups);
			fmp.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			fmp.Show();
			fmp.bw.RunWorkerAsync(new WIFile(
				fileName, record, objekts, archList, dr, ds, fileType, config, arc, iExport, Props, division, aggregation, aggPQ, aggJaltaro,
				aggRoundTime, aggSyncTick, aggAverage, eType, fixRatio, Conversations, namesProcessing, repRows,
				ClearInfo, fmp, System.Threading.Thread.CurrentThread, filters, rootGroup));
		}

		/// <summary>
		/// Export selected records
		/// </summary>
		/// <param name="archList">array of SmpArchiveTypes</param>
		/// <param name="record">array of SmpMeasNameDB</param>
		/// <param name="objectsToXml">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="fileType">type of file to export</param>
		/// <param name="config">spec config for export</param>
		/// <param name="fileName">name of main file to export</param>
		/// <param name="ds">data source</param>
		public static void ExportArch(
			string fileName,
			EFileType fileType,
			ExportConfig config,
			SmpArchiveTypes[] archList,
			DateRange dr,
			SmpArcConfig arc,
			SmpMeasNameDB[] record,
			IInstrumentList[] objectsToXml,
			IDataSource ds,
			BackgroundWorker bw,
			EFileOperation fileOperation = EFileOperation.Rename)
		{
			// Void overload with no quantities, callback or row limit.
			ExportArch(fileName, fileType, config, archList, dr, arc, record, objectsToXml, ds, null, bw, null, int.MaxValue, fileOperation);
		}

		/// <summary>
		/// Export selected records
		/// </summary>
		/// <param name="archList">array of SmpArchiveTypes</param>
		/// <param name="record">array of SmpMeasNameDB</param>
		/// <param name="objectsToXml">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="fileType">type of file to export</param>
		/// <param name="config">spec config for export</param>
		/// <param name="fileName">name of main file to export</param>
		/// <param name="ds">data source</param>
		public static DateRange ExportArch(
			string fileName,
			EFileType fileType,
			ExportConfig config,
			SmpArchiveTypes[] archList,
			DateRange dr,
			SmpArcConfig arc,
			SmpMeasNameDB[] record,
			IInstrumentList[] objectsToXml,
			IDataSource ds,
			string[] Props,
			BackgroundWorker bw,
			Action<string> OnFileFinish = null,
			int top = int.MaxValue,
			EFileOperation fileOperation = EFileOperation.Rename)
		{
			// Standalone export: its own session and transaction, no aggregation, no parent form,
			// and comments included.
			bool transactionStarted = false;
			return ExportArch(fileName, fileType, config, archList, dr, arc, record, objectsToXml, ds,
				Props, bw, null, ref transactionStarted, 0, 0, 0, false, false, 0, default(EEnergyAggType), false, true, null, ref fileOperation, false, null, OnFileFinish, top);
		}

		/// <summary>
		/// Export selected records
		/// </summary>
		/// <param name="archList">array of SmpArchiveTypes</param>
		/// <param name="record">array of SmpMeasNameDB</param>
		/// <param name="objectsToXml">array of SmpObjectDB or null if only objects are selected</param>
		/// <param name="fileType">type of file to export</param>
		/// <param name="config">spec config for export</param>
		/// <param name="fileName">name of main file to export</param>
		/// <param name="ds">data source</param>
		public static DateRange ExportArch(
			string fileName,
			EFileType fileType,
			ExportConfig config,
			SmpArchiveTypes[] archList,
			DateRange dr,
			SmpArcConfig arc,
			SmpMeasNameDB[] record,
			IInstrumentList[] objectsToXml,
			IDataSource ds,
			String[] Props,
			BackgroundWorker bw,
			IDisposable session,
			ref bool transactionStarted,
			uint aggMain,
			uint aggPQ,
			uint aggJaltaro,
			bool roundTime,
			bool syncTick,
			int average,
			EEnergyAggType eType,
			bool fixRatio,
			bool conversations,
			Form parentForm,
			ref EFileOperation Auto,
			bool clearInfo = false,
			Dictionary<byte, IFilterCollection> filters = null,
			Action<string> OnFileFinish = null,
			int top = int.MaxValue,
			UniDataStore.GroupInfo rootGroup = null,
			bool exportWithoutData = false)
		{
			// Writes one output file. Row collections are opened first for every record/archive
			// pair so the total row count is known for progress, and then written. The native
			// format resolves virtual archives and builds a UniDataStoreFile package with configs,
			// statuses, settings and definitions. Sheets are written directly, or into a temp
			// folder that is zipped. Returns the combined range of the written rows, or null when
			// nothing was written.
			DateRange retVal = null;
			IDisposable session2 = null;
			UniDataStoreFile zipStorage = null;
			Dictionary<RecArch, ArchPropInfo> recArchN = null;
			string tmpDir = null;
			try
			{
				// Editing ratios needs a form for its dialog, so without one it is off.
				if (parentForm == null)
					fixRatio = false;
				if (Props != null)
					if (archList == null || archList.Length == 0)
						archList = UniDataStore.GetArchsByNames(Props);
				// Null lists become empty so the loops below need no null checks.
				archList = archList ?? new SmpArchiveTypes[] { };
				record = record ?? new SmpMeasNameDB[] { };
				// Native exports always go through a temp folder: binary archives are written
				// there and added to the package at the end.
				bool compress = fileType == EFileType.CEA || config.Compress;
				if (compress)
				{
					tmpDir = CreateNewENVISTempDir() + "\\";
				}
				// A bare file name (e_export dest=Output.csv) has the working directory as its folder.
				string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));

				RowCollection rc = null;

				// A session passed in belongs to the caller and stays open; otherwise one is
				// created here and committed and disposed in finally.
				session2 = session == null ? ds.NewSession() : session;
				DevExpress.Xpo.Session s2x;
				// A file data source keeps its records in their own session, so the first record's
				// session is used to resolve virtual archives.
				if (ds is FileDataSource && record != null && record.Length != 0 && record[0] != null)
				{
					s2x = record[0].Session;
				}
				else
				{
					s2x = DBDataSource.GetSessionFromDS(session2);
				}
				int opCount = 0;

				ArchDescriptionDB tArc;
				DownloadProgressSummary dps = new DownloadProgressSummary((uint)opCount, null);
				// recArchN lists the pairs whose rows are loaded, recsN the records stored with
				// data, configs and statuses, recsV the records that only back stored virtual
				// archives, and Virtuals the virtual archives to store; the int values are unused,
				// so the dictionaries act as sets.
				recArchN = new Dictionary<RecArch, ArchPropInfo>();
				Dictionary<SmpMeasNameDB, int> recsN = new Dictionary<SmpMeasNameDB, int>();
				Dictionary<SmpMeasNameDB, int> recsV = new Dictionary<SmpMeasNameDB, int>();
				Dictionary<VirtualArch, int> Virtuals = new Dictionary<VirtualArch, int>();
				if (fileType == EFileType.CEA)
				{//Finds, converts and sorts for copying
					// Whole archives: virtual archives are followed to their sources, so those
					// rows and records are exported too.
					if (Props == null)
					{
						foreach (SmpMeasNameDB rec in record)
						{
							foreach (SmpArchiveTypes arc2 in archList)
							{
								SortVirtualRecord(rec, (byte)arc2, recArchN, recsN, Virtuals, recsV, ds.DataStore, s2x);
							}
							// Every selected record is stored in the package, even one that adds
							// no archive.
							if (!recsV.ContainsKey(rec) && !recsN.ContainsKey(rec))
								recsN.Add(rec, 0);
						}
					}
					else
					{
						// Selected quantities: FindProps gathers the props needed per record and
						// archive, following virtual sources, and SortRecordProps then places each
						// pair.
						Dictionary<RecArch, ArchPropInfo> propsX = new Dictionary<RecArch, ArchPropInfo>();
						foreach (SmpMeasNameDB rec in record)
						{
							foreach (SmpArchiveTypes arc2 in archList)
							{
								// The quantity names are narrowed to those of this archive and
								// record.
								var prps = UniDataStore.GetPropNames(Props, (byte)arc2, rec.Id);
								FindProps(rec, (byte)arc2, propsX, ds.DataStore, s2x, dr, prps);
							}
							if (!recsV.ContainsKey(rec) && !recsN.ContainsKey(rec))
								recsN.Add(rec, 0);
						}
						foreach (var it in propsX)
						{
							SortRecordProps(it.Key, it.Value, recArchN, recsN, Virtuals, recsV, zipStorage, s2x);
						}
					}
				}
				else
					foreach (SmpMeasNameDB rec in record)
					{
						// Sheets: every record with every archive, without virtual resolution.
						if (!recsN.ContainsKey(rec))
							recsN.Add(rec, 0);
						foreach (SmpArchiveTypes arc2 in archList)
							recArchN.Add(new RecArch(rec, (byte)arc2), new ArchPropInfo());
					}
				foreach (var item in recArchN)
				{
					var sItem = item.Key;
					var rec = sItem.Rec;
					tArc = ArchDescriptionDB.CreateArchiveDescription(sItem.Arch, rec.identifyDB);
					// A pair whose archive cannot be described for the record's identify gets no
					// rows.
					if (tArc == null)
					{
						item.Value.RC = null;
						continue;
					}
					// UniArchiveBase rows are read inside a transaction, opened once on the
					// session and flagged through the ref parameter so the session's owner commits
					// it.
					if (tArc.archType == typeof(UniArchiveBase))
					{
						if (!transactionStarted)
						{
							ds.DataStore.BeginTransactionG(session2 as DevExpress.Xpo.Session);
							transactionStarted = true;
						}
					}
					// Empty collections are disposed at once and stored as null, which the later
					// steps treat as nothing to write.
					rc = (RowCollection)ds.GetRows(rec, tArc, dr, session2, 0, false, false, true);
					if (rc.Count > 0)
					{
						opCount += rc.Count;
						bw.ReportProgress(0, dps);
						dps.OperationCount = (uint)opCount;
					}
					else
					{
						rc.Dispose();
						rc = null;
					}
					item.Value.RC = rc;
				}

				// Nothing to write, and neither empty files nor a group-only package were asked
				// for.
				if (opCount == 0 && !config.CreateEmptyFiles && !exportWithoutData)
				{
					return null;
				}

				zipStorage = null;
				if (fileType == EFileType.CEA)
				{
					// The existing target may be renamed, overwritten, or cancel the export.
					if (ExistFile(ref fileName, parentForm, ref Auto))
						return null;
					//Create Folder
					if (!Directory.Exists(dir))
						Directory.CreateDirectory(dir);
					if (File.Exists(fileName))
						File.Delete(fileName);
					// Every record in recsN is stored before any rows are added.
					zipStorage = new UniDataStoreFile(fileName);
					foreach (var ch in recsN)
						zipStorage.SaveRecord(ch.Key);
				}

				List<RatioMul> RataUNew = null;
				Dictionary<SmpMeasNameDB, List<RatioMul>> configs = null;
				// Edited configs are saved into the package here, which is why the plain config
				// copy further down is skipped when ratios are rescaled; a cancelled dialog ends
				// the export with null.
				if (fixRatio)
				{
					configs = EditConfigs(recsN, ds.DataStore, zipStorage, dr, parentForm, session2 as DevExpress.Xpo.Session, clearInfo);
					if (configs == null)
						return null;
				}
				#region Export
				string fileRecord;
				List<PropertyDescEx> DescAll = null;
				uint period = 0;
				// A non-empty header template replaces the default caption of each sheet.
				string header = config != null ? config.Header : null;
				bool exhd = !string.IsNullOrEmpty(header);
				bool remopt = config != null ? config.AddEmptyProps : false;
				// Second pass per pair; cancelling stops writing, but the package or zip is still
				// finished below.
				foreach (var item in recArchN)
				{
					if (bw.CancellationPending)
						break;
					SmpMeasNameDB rec = item.Key.Rec;
					fileRecord = rec.MeasurementPath;
					rc = item.Value.RC;
					tArc = ArchDescriptionDB.CreateArchiveDescription(item.Key.Arch, rec.identifyDB);
					if (tArc == null)
						continue;
					string fileRecord2;
					// The header template is filled with aliases, device data, the archive name
					// and the range in local time; without a template the record's full path is
					// the caption.
					if (exhd)
					{
						fileRecord2 = QUADETORConvert.ConvertFilename(header,
							rec.identifyDB.objekt.Alias, rec.Alias,
							((SmpIdentify)rec.identifyDB).DeviceNo.ToString(), ((SmpIdentify)rec.identifyDB).IdentifyString,
							tArc.Name, (dr == null ? DateTime.MinValue : dr.DateMin.ToLocalTime()), (dr == null ? DateTime.MinValue : dr.DateMax.ToLocalTime()));
					}
					else
						fileRecord2 = rec.MeasurementPathFull;
					string file;
					if (compress)
					{
						// Temp file name: record path, archive name and the current time, cleaned
						// by CorrectFileName, with the format's extension added.
						file = QUADETORConvert.CorrectFileName(fileRecord + "_" + tArc.Name + "_" + DateTime.Now.ToString("ddMMyyyy-HHmmss"));
						file = tmpDir + file;
						switch (fileType)
						{
							case EFileType.CEA:
								file += ".arch";
								break;
							case EFileType.XLS:
								file += ".xls";
								break;
							case EFileType.CSV:
								file += ".csv";
								break;
						}
					}
					else
					{
						file = fileName;
					}

					if (fileType == EFileType.CEA)
					{
						// Native: fixed archives are written now as binary files in the temp
						// folder, while UniArchiveBase archives stay open and go into the package
						// later.
						if (rc != null && tArc.archType != typeof(UniArchiveBase))
						{
							retVal += ExportFileBin(file, rec, tArc, rc, bw, ds, dr, dps, session2);
							rc.Dispose();
							item.Value.RC = null;
						}
					}
					else
					{
						// When compressing, only the final zip name is checked, further down.
						if (!compress)
						{
							if (ExistFile(ref file, parentForm, ref Auto))
								return null;
							//Create Folder
							if (!Directory.Exists(dir))
								Directory.CreateDirectory(dir);
						}

						// Columns for this archive, limited to the quantities when given;
						// AddEmptyProps decides whether empty columns are kept.
						DescAll = ds.DataStore.GetProperties(Props, tArc.ArchNum, rec, dr, remopt);

						// Data is written when rows exist and either the quantities matched
						// columns or whole archives are wanted; otherwise a file with only the
						// caption is created.
						if (rc != null && (DescAll != null && DescAll.Count > 0 || Props == null))
						{
							// Aggregation applies only to main, event and Jaltaro archives, each
							// with its own period.
							switch (tArc.ArchNum)
							{
								case (byte)SmpArchiveTypes.Main:
									period = aggMain;
									break;
								case (byte)SmpArchiveTypes.PQEvent:
									period = aggPQ;
									break;
								case (byte)SmpArchiveTypes.Jaltaro:
									period = aggJaltaro;
									break;
								default:
									period = 0;
									break;
							}
							if (fixRatio)
								RataUNew = configs[rec];

							IFilterCollection filter = null;
							// Filters are looked up by archive number.
							if (filters == null || !filters.TryGetValue(tArc.ArchNum, out filter))
								filter = null;
							// The file callback is passed only for final files, not for temp files
							// that will be zipped.
							retVal += ExportFileXlsCsv(file, rec, tArc, rc, bw, ds, dr, dps, session2, fileRecord2, arc,
								fileType, config, DescAll, period, roundTime, syncTick, average, eType, RataUNew, filter, compress ? null : OnFileFinish, top);
						}
						else
						{
							// Caption-only file: the caption goes into the first cell.
							ExportToXlsCsv ret = null;
							try
							{
								ret = new ExportToXlsCsv(file, fileType, config);
								ret.SetRange(1, 1, true);
								ret.SetCellData(fileRecord2);
							}
							finally
							{
								if (ret != null)
								{
									ret.Close();
									if (!compress && OnFileFinish != null)
										OnFileFinish(file);
								}
							}
						}
						if (rc != null)
							rc.Dispose();
						// Rows are released as soon as their file is written.
						item.Value.RC = null;
					}
				}
				#endregion
				if (bw.CancellationPending)
				{
					log.Debug(string.Format("Export to '{0}' canceled by user", fileName));
				}
				if (fileType == EFileType.CEA)
				{
					log.Debug(string.Format("Exported {0}/{1} to '{2}'. Uni started.", dps.OperationsCompleted, dps.OperationCount, fileName));
					// Settings and archive definitions are written into the temp folder, whose
					// files are added to the package at Finish.
					AddSettings(ds, tmpDir, s2x);
					List<IInstrumentList> objs = new List<IInstrumentList>();
					foreach (var ch in recsN)
						objs.Add(ch.Key);
					if (objectsToXml != null)
						foreach (var obj in objectsToXml)
						{
							objs.Add(obj);
						}
					SaveArchDefToDir(tmpDir + "\\UniArchives", objs);
					foreach (var item in recArchN)
					{
						if (bw.CancellationPending)
							break;
						var rec = item.Key.Rec;

						rc = item.Value.RC;
						if (rc != null)
						{
							tArc = ArchDescriptionDB.CreateArchiveDescription(item.Key.Arch, rec.identifyDB);
							if (tArc == null)
								continue;

							switch (tArc.ArchNum)
							{
								case (byte)SmpArchiveTypes.Main:
									period = aggMain;
									break;
								case (byte)SmpArchiveTypes.PQEvent:
									period = aggPQ;
									break;
								case (byte)SmpArchiveTypes.Jaltaro:
									period = aggJaltaro;
									break;
								default:
									period = 0;
									break;
							}
							if (fixRatio)
								RataUNew = configs[rec];
							// pn holds the selected prop names of this pair, used only in the
							// quantity branch below.
							var pn = item.Value.Props;

							IFilterCollection filter = null;
							if (filters == null || !filters.TryGetValue(tArc.ArchNum, out filter))
								filter = null;

							// Whole archives store rows unchanged; selected quantities copy only
							// the chosen props, renumbered through changes.
							if (Props == null)
								retVal += ExportFileUni(zipStorage, rec, tArc, rc, bw, dr, dps, session2, period, roundTime, syncTick, average, RataUNew, top);
							else
								retVal += ExportFileUni(zipStorage, rec, tArc, rc, bw, dr, dps, session2, pn, item.Value.changes, period, roundTime, syncTick, average, RataUNew, filter, top);
							rc.Dispose();
							item.Value.RC = null;
							// Comments are copied per pair only when conversations is set.
							if (conversations)
							{
								ExportComments(rec, tArc.ArchNum, ds, zipStorage, dr);
							}
						}
					}
					if (!fixRatio)
					{
						// With clearInfo each config is decoded, cleared and re-encoded before
						// storing; otherwise its bytes are stored as read.
						if (clearInfo)
						{
							foreach (var item in recsN)
							{
								foreach (var cfg in ds.DataStore.GetConfs(item.Key, dr, session2 as DevExpress.Xpo.Session))
								{
									var nCfg = new QUADETOR.Structures.UniversalConfigs();
									nCfg.SetConfigDescription(new QUADETOR.Structures.ByteArray(cfg.Description.Data));
									nCfg.SetConfigData(new QUADETOR.Structures.ByteArray(cfg.Data.Data));
									nCfg.ClearInfo();
									var uc = new UniConfig(
										zipStorage.SaveRecord(item.Key),
										cfg.key.Time,
										nCfg.GetConfigDescriptionBA().bytes,
										nCfg.GetConfigDataBA().bytes,
										DevExpress.Xpo.Session.DefaultSession);
									zipStorage.SaveConf(uc);
								}
							}
						}
						else
						{
							foreach (var item in recsN)
							{
								foreach (var cfg in ds.DataStore.GetConfs(item.Key, dr, session2 as DevExpress.Xpo.Session))
								{
									var uc = new UniConfig(
										zipStorage.SaveRecord(item.Key),
										cfg.key.Time,
										cfg.Description.Data,
										cfg.Data.Data,
										DevExpress.Xpo.Session.DefaultSession);
									zipStorage.SaveConf(uc);
								}
							}
						}
					}
					// Statuses are copied for every record in recsN.
					foreach (var item in recsN)
					{
						foreach (var st in ds.DataStore.GetStatus(item.Key, 0, true))
						{
							var nSt = new UniStatus(
									zipStorage.SaveRecord(item.Key),
									st.key.Time,
									st.Description.Data,
									st.Data.Data,
									DevExpress.Xpo.Session.DefaultSession);
							zipStorage.SaveStatus(nSt);
						}
					}
					// Records that only back stored virtual archives are saved before the archives
					// themselves.
					foreach (var item in recsV)
					{
						zipStorage.SaveRecord(item.Key);
					}
					foreach (var item in Virtuals)
					{
						var va = item.Key;
						if (va.ArchDef == null)
						{
							zipStorage.SaveVirtualArchive(va);
						}
						else
						{
							// The definition is saved first and the returned one is set on the
							// virtual archive before the archive is stored.
							va.ArchDef = zipStorage.SaveArchiveDef(va.ArchDef);
							zipStorage.SaveVirtualArchive(va);
							if (conversations)
							{
								ExportComments(item.Key.key.measName, item.Key.key.ArchID, ds, zipStorage, dr);
							}
						}
					}
					// At Finish every file in the temp folder is added under its path relative to
					// that folder with forward slashes, e.g. tmp\UniArchives\1.xml becomes
					// UniArchives/1.xml.
					zipStorage.AddFilesToEnd = (zipF) =>
					{
						try
						{
							int tmpLen = tmpDir.Length;
							var files = Directory.GetFiles(tmpDir, "*.*", SearchOption.AllDirectories);
							if (files != null)
							{
								foreach (var f in files)
								{
									var fn = f.Remove(0, tmpLen).Replace('\\', '/');
									zipF.Add(f, fn);
								}
							}
						}
						catch (Exception e)
						{
							log.Error(e);
						}
					};
					bw.ReportProgress(0, global::Resources.GlobalTR.Compressing);
					// The group tree is stored only when the run was not cancelled.
					if (rootGroup != null && !bw.CancellationPending)
					{
						zipStorage.Store(rootGroup, ds.DataStore, session2 as DevExpress.Xpo.Session);
					}
					zipStorage.Finish();
					// Cleared so that finally does not close or report the package again.
					zipStorage = null;
					if (OnFileFinish != null)
						OnFileFinish(fileName);
					bw.ReportProgress(0, dps);
				}
				else if (compress)
				{
					log.Debug(string.Format("Exported {0}/{1} to '{2}'. Compression started.", dps.OperationsCompleted, dps.OperationCount, fileName));
					if (ExistFile(ref fileName, parentForm, ref Auto))
						return null;
					//Create Folder
					if (!Directory.Exists(dir))
						Directory.CreateDirectory(dir);
					Compress(fileName, tmpDir, bw, fileType == EFileType.CEA);
					if (OnFileFinish != null)
						OnFileFinish(fileName);
				}
				if (bw.CancellationPending)
				{
					log.Debug(string.Format("Export to '{0}' canceled by user", fileName));
				}
				log.Debug(string.Format("Exported {0}/{1} to '{2}'.", dps.OperationsCompleted, dps.OperationCount, fileName));
				log.Debug(string.Format("Export to '{0}' finished.", fileName));
			}
			finally
			{
				// Cleanup runs on every path: open row collections, the session when created here,
				// an unfinished package (closed and still reported) and the temp folder.
				try
				{
					if (recArchN != null)
					{
						foreach (var item in recArchN)
						{
							if (item.Value.RC != null)
								item.Value.RC.Dispose();
						}
					}
				}
				catch (Exception)
				{
				}
				if (session == null && session2 != null)
				{
					if (transactionStarted)
					{
						ds.DataStore.CommitTransactionG(session2 as DevExpress.Xpo.Session);
						transactionStarted = false;
					}
					session2.Dispose();
				}
				// zipStorage is still set only when the package was not finished.
				if (zipStorage != null)
				{
					zipStorage.Close();
					if (OnFileFinish != null)
						OnFileFinish(fileName);
				}
				try
				{
					if (tmpDir != null && Directory.Exists(tmpDir))
					{
						Directory.Delete(tmpDir, true);
					}
				}
				catch (Exception)
				{
				}
			}
			return retVal;
		}

		/// <summary>
		/// Copies four settings streams from the data source into the temp folder; the filters file
		/// goes into an ENVISSettings subfolder. An absent setting is skipped and any error is only
		/// logged.
		/// </summary>
		private static void AddSettings(IDataSource ds, string dir, DevExpress.Xpo.Session ss)
		{
			try
			{
				if (!dir.EndsWith("\\"))
					dir += "\\";
				DateTime dt;
				using (var strm = ds.LoadSetting<ENVISSettings>("Quants.QTree", out dt))
				{
					if (strm != null)
					{
						using (FileStream fileStream = File.Create(dir + "Quants.QTree"))
						{
							strm.CopyTo(fileStream);
						}
					}
				}
				using (var strm = ds.LoadSetting<ENVISSettings>("Reports.RepCfgs", out dt))
				{
					if (strm != null)
					{
						using (FileStream fileStream = File.Create(dir + "Reports.RepCfgs"))
						{
							strm.CopyTo(fileStream);
						}
					}
				}
				using (var strm = ds.LoadSetting<ENVISSettings>("Exports.EnvExports", out dt))
				{
					if (strm != null)
					{
						using (FileStream fileStream = File.Create(dir + "Exports.EnvExports"))
						{
							strm.CopyTo(fileStream);
						}
					}
				}
				using (var strm = ds.LoadSetting<ENVISSettings>("Filters.EnvFilters", out dt))
				{
					if (strm != null)
					{
						dir += "ENVISSettings\\";
						if (!Directory.Exists(dir))
							Directory.CreateDirectory(dir);
						using (FileStream fileStream = File.Create(dir + "Filters.EnvFilters"))
						{
							strm.CopyTo(fileStream);
						}
					}
				}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Gathers, per record and archive, the prop names matching prps and, for virtual archives,
		/// the source props they need. ssI maps a source's output index to the names needed from
		/// it, and the call recurses into that source with the names deduplicated. Array props add
		/// one name per index, e.g. "U" with indexes 1 and 2 adds "U1" and "U2". Recursion ends
		/// after 100 levels with an error log.
		/// </summary>
		private static void FindProps(SmpMeasNameDB record, byte arch, Dictionary<RecArch, ArchPropInfo> propsX, UniDataStore uds, DevExpress.Xpo.Session s, DateRange dr, List<string> prps, int rekurze = 100)
		{
			if (rekurze <= 0)
			{
				log.Error("Max recurse reached!");
				return;
			}
			Dictionary<int, List<string>> ssI = new Dictionary<int, List<string>>();
			// All definitions of this archive over the range are searched, since the row layout
			// can change within it.
			var archDefs = uds.GetArchDefs(record, arch, dr);
			RecArch rArch = new RecArch(record, arch);
			ArchPropInfo api;
			if (!propsX.TryGetValue(rArch, out api))
			{
				api = new ArchPropInfo(true);
				propsX.Add(rArch, api);
			}
			foreach (var ust in archDefs)
			{
				// The parsed description is cached on the definition.
				if (ust.tbd == null)
					ust.tbd = UniTypeDescription.Deserialize(ust.TypeXML);
				foreach (PropDesc pd in ust.tbd.GetSelectedProps(prps, ssI, null))
				{
					UniPropDesc upd = pd as UniPropDesc;
					if (upd != null && upd.ArrayIndexes != null)
					{
						foreach (int item in upd.ArrayIndexes)
						{
							api.Props.Add(pd.PropName + item);
						}
					}
					else
					{
						var vpd = pd as VirtualPropDesc;
						if (vpd != null && vpd.ArrayIndexes != null)
						{
							foreach (int item in vpd.ArrayIndexes)
							{
								api.Props.Add(pd.PropName + item);
							}
						}
						else
							api.Props.Add(pd.PropName);

					}
				}
			}
			VirtualArch va;
			// The virtual archive is looked up once per pair and reused when the pair comes up
			// again.
			if (api.VA == null)
			{
				va = uds.GetVirtualArchive(record, arch, s);
				api.VA = va;
			}
			else
				va = api.VA;
			api.VA = va;
			if (va != null)
			{
				int usedRC = va.UsedRecs.Count;
				foreach (var idxl in ssI)
				{
					int idx = idxl.Key;
					api.UsedOutIndexes.Add(idx);
					// Indexes beyond UsedRecs are recorded but not followed.
					if (idx < usedRC)
					{
						var recArch = va.UsedRecs[idx];
						FindProps(recArch.Rec, recArch.Arch, propsX, uds, s, dr, RemoveDuplicates(idxl.Value), rekurze - 1);
					}
				}
			}
		}

		/// <summary>
		/// Places one pair after Set() has trimmed it. Plain archives, and virtual ones without a
		/// stored definition, have their rows exported; a virtual archive with a definition is
		/// stored itself, and its record goes to recsV. Pairs with no selected props are dropped.
		/// </summary>
		private static void SortRecordProps(RecArch ra, ArchPropInfo ArchiveInfo, Dictionary<RecArch, ArchPropInfo> recArchN, Dictionary<SmpMeasNameDB, int> recsN,
			Dictionary<VirtualArch, int> Virtuals, Dictionary<SmpMeasNameDB, int> recsV, UniDataStore uds, DevExpress.Xpo.Session s)
		{
			if (ArchiveInfo.Props.Count == 0)
				return;
			ArchiveInfo.Set();
			VirtualArch va = ArchiveInfo.VA;
			SmpMeasNameDB rec = ra.Rec;
			if (va == null)
			{
				if (!recArchN.ContainsKey(ra))
					recArchN.Add(ra, ArchiveInfo);
				if (!recsN.ContainsKey(rec))
					recsN.Add(rec, 0);
			}
			else
			{
				if (!Virtuals.ContainsKey(va))
					Virtuals.Add(va, 0);
				if (va.ArchDef == null)
				{
					if (!recArchN.ContainsKey(ra))
						recArchN.Add(ra, ArchiveInfo);
					if (!recsN.ContainsKey(rec))
						recsN.Add(rec, 0);
				}
				else if (!recsV.ContainsKey(rec))
					recsV.Add(rec, 0);
			}
		}

		/// <summary>
		/// Sorts the list in place and removes adjacent equal entries, e.g. [b, a, b] becomes [a,
		/// b]; the same list is returned.
		/// </summary>
		private static List<string> RemoveDuplicates(List<string> list)
		{
			list.Sort();
			string last = null;
			list.RemoveAll(x =>
			{
				if (last == x)
					return true;
				last = x;
				return false;
			});
			return list;
		}

		/// <summary>
		/// Copies the tickets of one record and archive within the range into the package; errors
		/// are logged and the export goes on.
		/// </summary>
		private static void ExportComments(SmpMeasNameDB rec, byte arch, IDataSource ds, UniDataStoreFile uds, DateRange dr)
		{
			try
			{
				List<SmpMeasNameDB> recs = new List<SmpMeasNameDB>();
				recs.Add(rec);
				DevExpress.Xpo.Session session = DevExpress.Xpo.Session.DefaultSession;
				var tickets = ds.DataStore.GetTickets(rec.Session, recs, arch, 0, dr, TicketsOrderE.Time, TicketStatus.All, null, false, 0, TicketsOrderE.Id, false);
				if (tickets != null)
				{
					foreach (Ticket ticket in tickets)
						uds.ImportTicket(ticket, session, false);
				}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Classifies a pair for whole-archive native export. A record from another session is
		/// replaced by its copy in s when ids and names match. Without a virtual archive the rows
		/// are exported. A virtual archive without a definition has its rows exported and is
		/// stored; one with a definition is only stored, its record going to recsV. Both virtual
		/// cases classify every source recursively.
		/// </summary>
		private static void SortVirtualRecord(SmpMeasNameDB record, byte arch, Dictionary<RecArch, ArchPropInfo> recArchN, Dictionary<SmpMeasNameDB, int> recsN,
			Dictionary<VirtualArch, int> Virtuals, Dictionary<SmpMeasNameDB, int> recsV, UniDataStore uds, DevExpress.Xpo.Session s)
		{
			try
			{
				if (record.Session != s)
				{
					SmpMeasNameDB sRec = s.GetObjectByKey<SmpMeasNameDB>(record.Id);
					if (sRec != null && record.measName == sRec.measName)
						record = sRec;
				}
			}
			catch (Exception e)
			{
				log.Error("Error in get record from session", e);
			}
			VirtualArch va = uds.GetVirtualArchive(record, arch, s);
			if (va == null)
			{
				RecArch ra = new RecArch(record, arch);
				if (!recArchN.ContainsKey(ra))
					recArchN.Add(ra, new ArchPropInfo());
				if (!recsN.ContainsKey(record))
					recsN.Add(record, 0);
			}
			else if (va.ArchDef == null)
			{
				RecArch ra = new RecArch(record, arch);
				if (!recArchN.ContainsKey(ra))
					recArchN.Add(ra, new ArchPropInfo());
				if (!recsN.ContainsKey(record))
					recsN.Add(record, 0);
				if (!Virtuals.ContainsKey(va))
					Virtuals.Add(va, 0);
				foreach (RecArch used in va.UsedRecs)
					SortVirtualRecord(used.Rec, used.Arch, recArchN, recsN, Virtuals, recsV, uds, s);
			}
			else
			{
				if (!Virtuals.ContainsKey(va))
					Virtuals.Add(va, 0);
				if (!recsV.ContainsKey(record))
					recsV.Add(record, 0);
				foreach (RecArch used in va.UsedRecs)
					SortVirtualRecord(used.Rec, used.Arch, recArchN, recsN, Virtuals, recsV, uds, s);
			}
		}

		/// <summary>
		/// Writes each distinct archive definition of the identifies behind records and identifies
		/// as numbered files 1.xml, 2.xml and so on; plain objects are skipped and errors are only
		/// logged.
		/// </summary>
		private static void SaveArchDefToDir(string dir, ICollection<IInstrumentList> objects)
		{
			try
			{
				if (objects == null || objects.Count <= 0)
					return;
				List<ArchiveDefinition> defs = new List<ArchiveDefinition>();
				foreach (IInstrumentList item in objects)
				{
					SmpIdentifyDB ident;
					if (item is SmpObjectDB)
						continue;
					if (item is SmpMeasNameDB)
					{
						ident = (item as SmpMeasNameDB).identifyDB;
						if (ident == null)
							continue;
					}
					else if (item is SmpIdentifyDB)
						ident = item as SmpIdentifyDB;
					else
						continue;
					ArchiveDefinition def = ((SmpIdentify)ident).ArchiveDef;
					if (def != null && !defs.Contains(def))
						defs.Add(def);
				}
				if (defs.Count > 0)
				{
					if (!Directory.Exists(dir))
						Directory.CreateDirectory(dir);
					for (int i = 0; i < defs.Count; i++)
					{
						using (FileStream fs = new FileStream(dir + "\\" + (i + 1).ToString() + ".xml", FileMode.Create))
						{
							TypeBuildDesc.formatter.Serialize(fs, defs[i].GetTypeBuilder());
						}
					}
				}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Applies name processing to one item and replaces it with a renamed clone when anything
		/// changes; the item passed in is left unchanged.
		/// </summary>
		private static void ReplaceItem(ref IInstrumentList obj, List<ReplaceRow> rr, ReplaceRow.NamesProcessingE np)
		{
			SmpMeasNameDB rec = obj as SmpMeasNameDB;
			if (rec != null)
			{
				if (ReplaceRec(ref rec, rr, np))
					obj = rec;
				return;
			}
			SmpIdentifyDB ident = obj as SmpIdentifyDB;
			if (ident != null)
			{
				SmpObjectDB objekt = ident.objekt;
				if (ReplaceObject(ref objekt, rr, np))
				{
					// The identify is cloned so that the renamed object is not attached to the
					// shared instance.
					ident = ident.Clone(ident.Session, false);
					ident.objekt = objekt;
					obj = ident;
				}
				return;
			}
			SmpObjectDB so = obj as SmpObjectDB;
			if (so != null && ReplaceObject(ref so, rr, np))
				obj = so;
		}

		/// <summary>
		/// Renames an object and its ancestors, up to 100 levels. A renamed parent forces a clone
		/// of this object pointing at it, and the method returns whether a clone was made.
		/// </summary>
		private static bool ReplaceObject(ref SmpObjectDB obj, List<ReplaceRow> rr, ReplaceRow.NamesProcessingE np, int maxRecurse = 100)
		{
			string name = obj.objekt;
			string user = obj.UserName;
			string newName = ReplaceRow.Filter(name, np, rr, ReplaceRow.WhereE.Object);
			string newUser = user == null ? null : ReplaceRow.Filter(user, np, rr, ReplaceRow.WhereE.Object);
			SmpObjectDB parent = obj.Parent;
			if (parent != null && maxRecurse > 0)
			{
				if (ReplaceObject(ref parent, rr, np, maxRecurse - 1))
				{
					obj = obj.Clone(obj.Session, 0);
					obj.Parent = parent;
					if (name != newName || user != newUser)
					{
						obj.objekt = newName;
						obj.UserName = newUser;
					}
					return true;
				}
			}
			if (name != newName || user != newUser)
			{
				obj = obj.Clone(obj.Session, 0);
				obj.objekt = newName;
				obj.UserName = newUser;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A record is cloned, with a cloned identify, whenever its name, its user name or any
		/// object above it changes.
		/// </summary>
		private static bool ReplaceRec(ref SmpMeasNameDB obj, List<ReplaceRow> rr, ReplaceRow.NamesProcessingE np)
		{
			string name = obj.measName;
			string user = obj.UserName;
			string newName = ReplaceRow.Filter(name, np, rr, ReplaceRow.WhereE.Record);
			string newUser = user == null ? null : ReplaceRow.Filter(user, np, rr, ReplaceRow.WhereE.Record);
			SmpObjectDB objekt = obj.identifyDB.objekt;
			if (ReplaceObject(ref objekt, rr, np) || name != newName || user != newUser)
			{
				SmpIdentifyDB ident = obj.identifyDB.Clone(obj.identifyDB.Session, false);
				ident.objekt = objekt;
				obj = obj.Clone(obj.Session, false);
				obj.identifyDB = ident;
				if (name != newName || user != newUser)
				{
					obj.measName = newName;
					obj.UserName = newUser;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Public form without ratio rescaling or row limit.
		/// </summary>
		public static DateRange ExportFileUni(UniDataStore ds, SmpMeasNameDB record, ArchDescriptionDB archive, RowCollection rc,
			BackgroundWorker worker, DateRange range, DownloadProgressSummary dps, object s, uint aggregation, bool roundTime, bool syncTick, int average)
		{
			return ExportFileUni(ds, record, archive, rc, worker, range, dps, s, aggregation, roundTime, syncTick, average, null, int.MaxValue);
		}

		/// <summary>
		/// Stores one UniArchiveBase archive in the package. A new appender opens whenever the row
		/// definition or the period changes. Rows with a nonzero period shorter than aggregation
		/// are aggregated, e.g. period 1 with aggregation 10 is stored at period 10. It stops after
		/// top output rows, returns the combined range, and returns null for other archive types.
		/// </summary>
		private static DateRange ExportFileUni(UniDataStore ds, SmpMeasNameDB record, ArchDescriptionDB archive, RowCollection rc,
			BackgroundWorker worker, DateRange range, DownloadProgressSummary dps, object s, uint aggregation, bool roundTime, bool syncTick, int average, List<RatioMul> rats, int top)
		{
			DateRange retVal = null;
			if (archive.archType != typeof(UniArchiveBase))
				return null;
			try
			{
				DevExpress.Xpo.Session session = DBDataSource.GetSessionFromDS(s as IDisposable);
				// The record is saved into the package, and the returned record is the one rows
				// are attached to.
				record = ds.SaveRecord(record);
				UniArchiveDefinition archDesc = null;
				uint period = 0;
				UniAppender ua = null;
				bool AllRecordsSaved = true;
				DateTime lastReport = DateTime.Now;

				var arg = UniAgregate.Create(record, aggregation, roundTime, syncTick, average, null, archive.ArchNum);
				bool aggr = false;
				bool ratio = rats != null && rats.Count > 0;
				FixRatio Fx = ratio ? new FixRatio(rats, archive.ArchNum) : null;

				IEnumerator<QuadetorStructure> iEn = rc.GetEnumerator();
				if (iEn.MoveNext())
				{
					UniArchiveBase obj = iEn.Current as UniArchiveBase;
					retVal = obj.GetDateRange();
					int outO = 0;
					UniArchiveBase lastO = null;
					do
					{
						obj = iEn.Current as UniArchiveBase;
						if (!ReferenceEquals(obj.uad, archDesc) || period != obj.Period)
						{
							if (ua != null)
								ua.Finish(true);
							archDesc = obj.uad;

							period = obj.Period;
							aggr = period != 0 && period < aggregation;
							ua = new UniAppender(record, ds.SaveArchiveDef(archDesc), archive.ArchNum, aggr ? aggregation : period, ds, session, 0, true);
						}
						if (aggr)
						{
							lastO = arg.Add(obj);
							if (lastO != null)
							{
								if (ratio)
									Fx.Fix(lastO);
								if (!ua.AddRow(lastO.toByteArray(), out AllRecordsSaved))
								{
									// A row that fails to store is recorded as a store error at
									// the current progress position, and the export goes on.
									dps.AddStoreError((uint)dps.OperationsCompleted);
								}
								++outO;
								if (outO >= top)
									break;
							}
						}
						else
						{
							if (ratio)
								Fx.Fix(obj);
							if (!ua.AddRow(obj.toByteArray(), out AllRecordsSaved))
							{
								dps.AddStoreError((uint)dps.OperationsCompleted);
							}
							++outO;
							if (outO >= top)
								break;
						}
						dps.OperationsCompleted++;
						if (worker != null)
						{
							// Progress and cancellation are checked at most every 200 ms.
							if ((DateTime.Now - lastReport).TotalMilliseconds > 200)
							{
								worker.ReportProgress(0, dps);
								lastReport = DateTime.Now;
								if (worker.CancellationPending)
								{
									if (ua != null)
										ua.Finish(true);
									retVal += obj.GetDateRange();
									return retVal;
								}
							}
						}
						if (dps.OperationsCompleted % 500000 == 0)
							GC.Collect();
					}
					while (iEn.MoveNext());
					if (aggr)
					{
						if (lastO != null)
							retVal += lastO.GetDateRange();
						// When the collection is not marked isLast and the limit was not reached,
						// the aggregator's pending row is written too.
						if (!rc.isLast && outO < top)
						{
							lastO = arg.GetLast();
							if (lastO != null)
							{
								retVal += lastO.GetDateRange();
								if (ratio)
									Fx.Fix(lastO);
								if (!ua.AddRow(lastO.toByteArray(), out AllRecordsSaved))
								{
									dps.AddStoreError((uint)dps.OperationsCompleted);
								}
							}
						}
					}
					else if (obj != null)
						retVal += obj.GetDateRange();
				}
				if (worker != null)
				{
					worker.ReportProgress(0, dps);
				}
				if (ua != null)
					ua.Finish(true);
			}
			catch (Exception ex)
			{
				log.Error("Error in ExportFileBin", ex);
			}
			return retVal;
		}

		/// <summary>
		/// Quantity form: each row that passes the filter is copied into a row type holding only
		/// the selected props, rebuilt whenever the definition or period changes. Rows dropped by
		/// the filter lower the progress total instead of counting as done.
		/// </summary>
		private static DateRange ExportFileUni(UniDataStore ds, SmpMeasNameDB record, ArchDescriptionDB archive, RowCollection rc,
			BackgroundWorker worker, DateRange range, DownloadProgressSummary dps, object s, HashSet<string> Props, Dictionary<int, int> OutPropsMove, uint aggregation, bool roundTime, bool syncTick, int average, List<RatioMul> rats, IFilterCollection filter, int top)
		{
			DateRange retVal = null;
			if (archive.archType != typeof(UniArchiveBase) || Props == null || Props.Count == 0)
				return null;
			try
			{
				DBDataSource.GetSessionFromDS(s as IDisposable);
				record = ds.SaveRecord(record);
				UniArchiveDefinition archDesc = null;
				UniArchiveDefinition newArcDesc = null;
				uint period = 0;
				UniAppender ua = null;
				bool AllRecordsSaved = true;
				DateTime lastReport = DateTime.Now;
				Type newType;
				var arg = UniAgregate.Create(record, aggregation, roundTime, syncTick, average, null, archive.ArchNum);
				bool aggr = false;
				bool ratio = rats != null && rats.Count > 0;
				FixRatio Fx = ratio ? new FixRatio(rats, archive.ArchNum) : null;

				IEnumerator<QuadetorStructure> iEn = rc.GetEnumerator();
				if (iEn.MoveNext())
				{
					UniArchiveBase obj = iEn.Current as UniArchiveBase;
					retVal = obj.GetDateRange();
					int outO = 0;
					UniArchiveBase selectedObj = null;
					UniArchiveBase lastO = null;
					List<UniTypeDescription.CopyPair> copyPairs = null;
					do
					{
						if (worker.CancellationPending)
						{
							if (ua != null)
								ua.Finish(true);
							retVal += obj.GetDateRange();
							return retVal;
						}

						obj = iEn.Current as UniArchiveBase;
						if (filter == null || filter.Filter(obj))
						{
							if (!ReferenceEquals(obj.uad, archDesc) || period != obj.Period)
							{
								if (ua != null)
									ua.Finish(true);
								archDesc = obj.uad;

								period = obj.Period;
								Type type = archDesc.CreateType();
								// OutPropsMove renumbers virtual source indexes to match the
								// trimmed virtual archive.
								List<PropDesc> props = archDesc.tbd.GetSelectedProps(Props, null, OutPropsMove);
								newArcDesc = new UniArchiveDefinition(new UniTypeDescription() { Props = props }, DevExpress.Xpo.Session.DefaultSession);
								newType = newArcDesc.CreateType();
								newArcDesc = ds.SaveArchiveDef(newArcDesc);
								aggr = period != 0 && period < aggregation;
								ua = new UniAppender(record, newArcDesc, archive.ArchNum, aggr ? aggregation : period, ds, DevExpress.Xpo.Session.DefaultSession, 0, true);
								// One row object is reused: each row is copied into it through
								// copyPairs and serialized before the next row overwrites it.
								selectedObj = Activator.CreateInstance(newType, DevExpress.Xpo.Session.DefaultSession) as UniArchiveBase;
								selectedObj.Period = period;
								var l1 = PropertyDescEx.GetProperties(type);
								var l2 = PropertyDescEx.GetProperties(newType);
								copyPairs = UniTypeDescription.CreateCopyPairs(l1, l2);
							}

							UniTypeDescription.Copy(obj, selectedObj, copyPairs);
							if (aggr)
							{
								lastO = arg.Add(selectedObj);
								if (lastO != null)
								{
									if (ratio)
										Fx.Fix(lastO);
									if (!ua.AddRow(lastO.toByteArray(), out AllRecordsSaved))
									{
										dps.AddStoreError((uint)dps.OperationsCompleted);
									}
									++outO;
									if (outO >= top)
										break;
								}
							}
							else
							{
								if (ratio)
									Fx.Fix(selectedObj);
								if (!ua.AddRow(selectedObj.toByteArray(), out AllRecordsSaved))
								{
									dps.AddStoreError((uint)dps.OperationsCompleted);
								}
								++outO;
								if (outO >= top)
									break;
							}
							dps.OperationsCompleted++;
						}
						else
							--dps.OperationCount;
						if ((DateTime.Now - lastReport).TotalMilliseconds > 200)
						{
							worker.ReportProgress(0, dps);
							lastReport = DateTime.Now;
						}
						if (dps.OperationsCompleted % 500000 == 0)
							GC.Collect();
					}
					while (iEn.MoveNext());
					if (aggr)
					{
						if (lastO != null)
							retVal += lastO.GetDateRange();
						if (!rc.isLast && outO < top)
						{
							lastO = arg.GetLast();
							// The pending aggregated row must pass the filter as well.
							if (lastO != null && (filter == null || filter.Filter(lastO)))
							{
								retVal += lastO.GetDateRange();
								if (ratio)
									Fx.Fix(lastO);
								if (!ua.AddRow(lastO.toByteArray(), out AllRecordsSaved))
								{
									dps.AddStoreError((uint)dps.OperationsCompleted);
								}
							}
						}
					}
					else if (selectedObj != null)
						retVal += selectedObj.GetDateRange();
				}
				worker.ReportProgress(0, dps);
				if (ua != null)
					ua.Finish(true);
			}
			catch (Exception ex)
			{
				log.Error("Error in ExportFileBin", ex);
			}
			return retVal;
		}

		/// <summary>
		/// Writes one fixed archive as a binary file with its configs first. Event archives go
		/// through ExportBinSort with a memory buffer sized for all rows, row length times row
		/// count.
		/// </summary>
		private static DateRange ExportFileBin(string FileName, SmpMeasNameDB record, ArchDescriptionDB archive, RowCollection rc,
			BackgroundWorker worker, IDataSource ds, DateRange range, DownloadProgressSummary dps, object s)
		{
			DateRange retVal = null;
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(FileName, FileMode.Create);

				ExportBin exportBin;
				if (archive.archType == typeof(SmpArchivePQEventDB))
				{
					ushort recLen = (new SmpArchivePQEventDB()).getArcLen();
					int needSize = rc.Count;
					Stream needStream = new MemoryStream(recLen * needSize);
					exportBin = new ExportBinSort(fileStream, needStream, record, archive.ArchNum, needSize, recLen);
				}
				else
					exportBin = new ExportBin(fileStream, record, archive, false);

				exportBin.WriteConfig(ds.GetConfigs(record, archive, range, s));
				DateTime lastReport = DateTime.Now;
				IEnumerator<QuadetorStructure> iEn = rc.GetEnumerator();
				if (iEn.MoveNext())
				{
					QuadetorStructure obj = iEn.Current;
					retVal = obj.GetDateRange();
					do
					{
						if (worker.CancellationPending)
						{
							exportBin.Finish();
							retVal += obj.GetDateRange();
							return retVal;
						}
						obj = iEn.Current;
						// A row that fails to write is recorded as a store error, and the export
						// goes on.
						if (!exportBin.WriteRecord(obj))
						{
							dps.AddStoreError((uint)dps.OperationsCompleted);
						}
						dps.OperationsCompleted++;
						if ((DateTime.Now - lastReport).TotalMilliseconds > 200)
						{
							worker.ReportProgress(0, dps);
							lastReport = DateTime.Now;
						}
						if (dps.OperationsCompleted % 5000 == 0)
							GC.Collect();
					}
					while (iEn.MoveNext());
					retVal += obj.GetDateRange();
				}
				worker.ReportProgress(0, dps);
				exportBin.Finish();
			}
			catch (Exception ex)
			{
				log.Error("Error in ExportFileBin", ex);
			}
			finally
			{
				if (fileStream != null && fileStream.CanWrite)
					fileStream.Close();
			}
			return retVal;
		}

		/// <summary>
		/// Writes one sheet. With an aggregator and XLS, aggregated rows first go to a temp file,
		/// since the sheet needs the row count before any data; otherwise rows stream straight into
		/// the sheet. Delta energy aggregation drops the first aggregated row and raises the period
		/// to at least 20.
		/// </summary>
		private static DateRange ExportFileXlsCsv(string FileName, SmpMeasNameDB record,
			ArchDescriptionDB archive, RowCollection rc, BackgroundWorker worker, IDataSource ds,
			DateRange range, DownloadProgressSummary dps, object s, string Caption,
			SmpArcConfig arc, EFileType fileType, ExportConfig cfg, List<PropertyDescEx> Props, uint aggregation, bool roundTime, bool syncTick, int average, EEnergyAggType eType,
			List<RatioMul> rats, IFilterCollection filter, Action<string> OnFileFinish = null, int top = int.MaxValue)
		{
			DateRange retVal = null;
			ExportToXlsCsv result = null;
			FileStream fileStreamTmp = null;
			try
			{
				QuadetorStructure obj;
				UniArchiveBase tobj = null;
				DateTime lastReport = DateTime.Now;
				DevExpress.Xpo.Session session = s as DevExpress.Xpo.Session;
				if (session == null)
					session = DevExpress.Xpo.Session.DefaultSession;
				byte archNum = archive.ArchNum;
				// The energy aggregation type applies only to Jaltaro archives.
				EEnergyAggType energyAgg = archNum == (byte)SmpArchiveTypes.Jaltaro ? eType : default(EEnergyAggType);
				bool skipFirst = energyAgg == EEnergyAggType.Delta;
				if (skipFirst && aggregation < 20)
					aggregation = 20;
				var arg = UniAgregate.Create(record, aggregation, roundTime, syncTick, average, null, archNum, energyAgg);
				// canAggr is false when UniAgregate.Create gives no aggregator for these settings,
				// and rows are then written as read.
				bool canAggr = arg != null;
				bool aggr = false;
				bool ratio = rats != null && rats.Count > 0;
				FixRatio Fx = ratio ? new FixRatio(rats, archive.ArchNum) : null;
				bool isVirtual = rc is VirtualRowCollection;
				FieldAcces.FieldCopyDelegate zCopyer = null;
				Type zCopyType = null;
				List<string> zfields = null;
				uint period = 0;
				Type lastZotype = null;
				Type lastType = null;

				// Virtual rows are copied into generated field types so the aggregator can work on
				// them; the types are every base type behind multi-source props except
				// UniArchiveBase, and TimeLocal is not copied.
				if (isVirtual && canAggr)
				{
					if (Props == null)
					{
						Props = ds.DataStore.GetProperties(record, archive.ArchNum, range, false).Select(x => (PropertyDescEx)x).ToList();
						Props = QuantityDescriptAttribute.sortProps(Props, SmpSimonMainDBBase.BandOrder);
					}
					HashSet<Type> types = new HashSet<Type>();
					foreach (PropertyDescEx prop in Props)
					{
						var needProp = prop as PropDescMulty;
						if (needProp != null)
						{
							foreach (var p in needProp.Props)
								types.Add(p.GetBaseType());
						}
					}
					types.Remove(typeof(UniArchiveBase));
					zfields = Props.Select(x => x.GetName()).Where(x => x != "TimeLocal").ToList();
					foreach (var ty in types)
					{
						zCopyType = UniAgregate.CreateCopyRowType(ty, zfields);
						foreach (var prop in Props)
						{
							var needProp = prop as PropDescMulty;
							if (needProp != null)
								needProp.Add(zCopyType);
						}
					}
				}
				if (canAggr && fileType == EFileType.XLS)
				{
					// The dropped first row is offset by allowing one more row.
					if (skipFirst && top != int.MaxValue)
						top++;
					// The temp file is deleted right after opening; FileShare.Delete keeps it
					// usable until the handle closes, so it disappears even if the export fails.
					fileStreamTmp = new FileStream(FileName + "_tmp", FileMode.Create, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete);
					File.Delete(FileName + "_tmp");
					byte[] bt;
					int rowCnt = 0;
					int lastLen = 0;
					// types records runs of equal row type as end row count, type and row byte
					// length, e.g. three rows of A then two of B give (3, A, lenA) and (5, B,
					// lenB); the read-back loop rebuilds rows from these.
					List<TupleC<int, Type, int>> types = new List<TupleC<int, Type, int>>();
					foreach (UniArchiveBase row in rc)
					{
						if (worker.CancellationPending)
							return retVal;
						if (filter == null || filter.Filter(row))
						{
							if (period != row.Period)
							{
								period = row.Period;
								// Aggregation is chosen per period: a nonzero period shorter than
								// aggregation, or always in delta mode.
								aggr = period != 0 && period < aggregation || energyAgg == EEnergyAggType.Delta;
							}
							if (isVirtual)
							{
								var ot = row.GetType();
								if (ot != lastZotype)
								{
									zCopyType = UniAgregate.CreateCopyRowType(ot, zfields);
									zCopyer = FieldAcces.GetPropsToFieldsCopyDelegate(ot, zCopyType, zfields);
									lastZotype = ot;
								}
								tobj = (UniArchiveBase)Activator.CreateInstance(zCopyType, session);
								zCopyer(row, tobj);
							}
							else
								tobj = row;

							if (aggr)
								tobj = arg.Add(tobj);
							if (tobj != null)
							{
								var t = tobj.GetType();
								if (t != lastType)
								{
									if (lastType != null)
										types.Add(new TupleC<int, Type, int>(rowCnt, lastType, lastLen));
									lastType = t;
								}
								if (ratio)
									Fx.Fix(tobj);
								bt = tobj.toByteArray().bytes;
								lastLen = bt.Length;
								fileStreamTmp.Write(bt, 0, lastLen);
								++rowCnt;
								// Reaching top counts this row and stops reading.
								if (rowCnt >= top)
								{
									++dps.OperationsCompleted;
									break;
								}
							}
							++dps.OperationsCompleted;
						}
						else
							--dps.OperationCount;
						if ((DateTime.Now - lastReport).TotalMilliseconds > 200)
						{
							worker.ReportProgress(0, dps);
							lastReport = DateTime.Now;
						}
					}
					// The aggregator's pending row is flushed unless the collection is marked
					// isLast or the limit was reached.
					if (aggr && !rc.isLast && rowCnt < top)
					{
						tobj = arg.GetLast();
						if (tobj != null)
						{
							if (ratio)
								Fx.Fix(tobj);
							bt = tobj.toByteArray().bytes;
							fileStreamTmp.Write(bt, 0, bt.Length);
							++rowCnt;
						}
					}
					if (lastType != null)
						types.Add(new TupleC<int, Type, int>(rowCnt, lastType, lastLen));

					fileStreamTmp.Flush();
					// The temp file is rewound so the rows can be read back.
					fileStreamTmp.Seek(0, SeekOrigin.Begin);
					// With the row count now known, the sheet header is set up before the rows are
					// added.
					result = new ExportToXlsCsv(FileName, fileType, cfg)
					{
						AddDeltaToCounters = energyAgg == EEnergyAggType.Delta
					};
					if (Props != null)
					{
						result.SetProps(Props, rowCnt, Caption, archive.ArchNum, ds.DataStore, record, range);
					}
					else
					{
						result.SetProps(ds.DataStore, archive, record, rowCnt, Caption, range);
					}
					result.column = 0;
					result.row = 0;
					result.AddExportColumns();
					int cntr = 0;
					tobj = null;
					var ba = new QUADETOR.Structures.ByteArray();
					foreach (var tp in types)
					{
						int siz = tp.Item3;
						bt = new byte[siz];
						ba.SetBytes(bt);
						Type curT = tp.Item2;
						int mCntr = tp.Item1;
						// A run is read only when rows remain; its first row alone goes through
						// the delta skip, the rest are added in the inner loop.
						if (mCntr > cntr)
						{
							fileStreamTmp.Read(bt, 0, siz);
							tobj = Activator.CreateInstance(curT, ba, session) as UniArchiveBase;
							if (skipFirst)
								skipFirst = false;
							else
								result.AddCellsData(tobj);
							retVal += tobj.GetDateRange();
							++cntr;
							for (; cntr < mCntr; ++cntr)
							{
								fileStreamTmp.Read(bt, 0, siz);
								tobj = Activator.CreateInstance(curT, ba, session) as UniArchiveBase;
								result.AddCellsData(tobj);
								if (worker.CancellationPending)
								{
									retVal += tobj.GetDateRange();
									return retVal;
								}
							}
						}
					}
					if (tobj != null)
						retVal += tobj.GetDateRange();
					worker.ReportProgress(0, dps);

					return retVal;
				}

				result = new ExportToXlsCsv(FileName, fileType, cfg)
				{
					AddDeltaToCounters = energyAgg == EEnergyAggType.Delta
				};
				if (Props != null)
				{
					result.SetProps(Props, rc.Count, Caption, archive.ArchNum, ds.DataStore, record, range);
				}
				else
				{
					SmpArcConfig arCfg = null;
					// For main-derived archives the record's summed archive config is intersected
					// with the panel's config to choose columns.
					if (archive.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
					{
						arCfg = SmpArcConfigDB.GetSumArcConfig(ds.GetAllArcConfigs(record));
						if (arc != null && arCfg != null)
							arCfg = arCfg & arc;
					}
					// The status flags of all SMY configs are combined to choose the columns.
					if (archive.archType == typeof(SmyzArchiveDataDB) && archive.ArchNum == 0)
					{
						SmyzStatusDB st = null;
						var cfgs = ds.GetConfigs(record, archive, null, ds.DefaultSession);
						for (int i = 0; i < cfgs.Length; ++i)
						{
							if (cfgs[i] is SMYConfigs)
								st |= (cfgs[i] as SMYConfigs).status;
						}
						result.SetProps(archive.archType, st, rc.Count, Caption);
					}
					else if (archive.archType == typeof(UniArchiveBase))
					{
						result.SetProps(ds.DataStore, archive, record, rc.Count, Caption, range);
					}
					else
					{
						result.SetProps(archive.archType, arCfg, rc.Count, Caption, (SmpIdentify)record.identifyDB);
					}
					CIdentification ci = ((SmpIdentify)record.identifyDB).Identifycation;
					if (archive.archType == typeof(SmpArchiveJaltaroDB))
					{
						if (ci.isDeviceType(EDeviceType.JaltaroM) ||
							ci.isDeviceType(EDeviceType.JaltaroMs) ||
							ci.isDeviceType(EDeviceType.JaltaroR))
						{
							// For these device types the column list is adjusted from a row found
							// through ds.FindRow.
							PropertyFunctions.GetByData((DevExpress.Xpo.XPLiteObject)ds.FindRow(record, archive, true, DateTime.MaxValue, false, ds.DefaultSession), ref result.exportedProperties);
						}
					}
				}
				result.column = 0;
				result.row = 0;
				result.AddExportColumns();
				IEnumerator<QuadetorStructure> iEn = rc.GetEnumerator();
				if (iEn.MoveNext())
				{
					obj = iEn.Current;
					retVal = obj.GetDateRange();
					int outRows = 0;
					do
					{
						// Stops on cancel or once top rows are written.
						if (worker.CancellationPending || outRows >= top)
						{
							retVal += obj.GetDateRange();
							worker.ReportProgress(0, dps);
							return retVal;
						}
						obj = iEn.Current;
						UniArchiveBase uObj = obj as UniArchiveBase;
						if (filter == null || filter.Filter(uObj))
						{
							if (canAggr)
							{
								if (period != uObj.Period)
								{
									period = uObj.Period;
									aggr = period != 0 && period < aggregation || energyAgg == EEnergyAggType.Delta;
								}
								if (aggr)
								{
									if (isVirtual)
									{
										var ot = obj.GetType();
										if (ot != lastZotype)
										{
											zCopyType = UniAgregate.CreateCopyRowType(ot, zfields);
											zCopyer = FieldAcces.GetPropsToFieldsCopyDelegate(ot, zCopyType, zfields);
											lastZotype = ot;
										}
										tobj = (UniArchiveBase)Activator.CreateInstance(zCopyType, session);
										zCopyer(obj, tobj);
										tobj = arg.Add(tobj);
									}
									else
										tobj = arg.Add(uObj);
								}
								else
									tobj = uObj;

								if (tobj != null)
								{
									if (ratio)
										Fx.Fix(tobj);
									if (skipFirst)
										skipFirst = false;
									else
									{
										result.AddCellsData(tobj);
										++outRows;
									}
								}
							}
							else
							{
								if (ratio)
									Fx.Fix(uObj);
								result.AddCellsData((DevExpress.Xpo.XPLiteObject)obj);
								++outRows;
							}
							++dps.OperationsCompleted;
						}
						else
							--dps.OperationCount;
						if ((DateTime.Now - lastReport).TotalMilliseconds > 200)
						{
							worker.ReportProgress(0, dps);
							lastReport = DateTime.Now;
						}
					}
					while (iEn.MoveNext());
					// The aggregator's pending row is flushed unless the collection is marked
					// isLast or the limit was reached, and it must pass the filter.
					if (aggr)
					{
						if (tobj != null)
							retVal += tobj.GetDateRange();
						if (!rc.isLast && outRows < top)
						{
							tobj = arg.GetLast();
							if (tobj != null && (filter == null || filter.Filter(tobj)))
							{
								retVal += tobj.GetDateRange();
								if (ratio)
									Fx.Fix(tobj);
								result.AddCellsData(tobj);
							}
						}
					}
					else if (obj != null)
						retVal += obj.GetDateRange();
				}
				worker.ReportProgress(0, dps);
			}
			catch (Exception ex)
			{
				log.Error("Error in ExportFileXlsCsv", ex);
			}
			finally
			{
				// Closing the temp stream also removes the temp file; the sheet is closed and
				// reported even after an error.
				if (fileStreamTmp != null)
				{
					fileStreamTmp.Close();
				}
				if (result != null)
				{
					result.Close();
					if (OnFileFinish != null)
						OnFileFinish(FileName);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Compresses the directory into the zip file and deletes the directory
		/// </summary>
		private static void Compress(string zip, string dir, BackgroundWorker bw, bool Heslo)
		{
			// Zips dir recursively into zip, deletes dir, and ends with a null progress report.
			bw.ReportProgress(0, global::Resources.GlobalTR.Compressing);
			FastZip fastZip = new FastZip();
			if (Heslo)
			{
				fastZip.Password = null;
			}

			fastZip.CreateZip(zip, dir, true, null);
			Directory.Delete(dir, true);
			bw.ReportProgress(0, null);
		}

		/// <summary>
		/// Create New Temp Dir
		/// </summary>
		/// <returns></returns>
		private static string CreateNewENVISTempDir()
		{
			// A random folder name under the system temp ENVIS folder gives each export its own
			// folder.
			string ret = SystemInfo.GetTempPath() + @"ENVIS\" + Path.GetRandomFileName();
			if (!Directory.Exists(ret))
				Directory.CreateDirectory(ret);
			return ret;
		}

		/// <summary>
		/// For each UniArch record, the user edits every config in range on the form's thread, and
		/// a multiplier set is built from the old and edited values. Each set's NextTime becomes
		/// the time of the next config, so the sets cover consecutive periods. Edited configs are
		/// saved into uds when given, and null means the user cancelled.
		/// </summary>
		private static Dictionary<SmpMeasNameDB, List<RatioMul>> EditConfigs(Dictionary<SmpMeasNameDB, int> recN, UniDataStore ds,
			UniDataStoreFile uds, DateRange dr, Form parentForm, DevExpress.Xpo.Session s, bool clearInfo)
		{
			List<RatioMul> retConfig = null;
			Dictionary<SmpMeasNameDB, List<RatioMul>> confs = new Dictionary<SmpMeasNameDB, List<RatioMul>>();
			double rUold, rUNold, rIold, rINold, rI5old;
			RatioMul newValR;
			QUADETOR.Structures.UniversalConfigs newValU;

			// rrcc is the index of the last added set, reset per record so sets of different
			// records are never linked.
			int rrcc = -1;
			foreach (var item in recN)
			{
				var rec = item.Key;
				if (rec != null && ((SmpIdentify)rec.identifyDB).IsUniArch)
				{
					retConfig = new List<RatioMul>();
					confs.Add(rec, retConfig);
					rrcc = -1;
					foreach (UniConfig el in ds.GetConfs(rec, dr, s))
					{
						newValU = new QUADETOR.Structures.UniversalConfigs();
						newValU.SetConfigDescription(new QUADETOR.Structures.ByteArray(el.Description.Data));
						newValU.SetConfigData(new QUADETOR.Structures.ByteArray(el.Data.Data));
						if (clearInfo)
						{
							newValU.ClearInfo();
						}
						// Old ratios come from the config as read, after the optional clearing.
						RatioMul.GetVals(newValU, out rUold, out rUNold, out rIold, out rINold, out rI5old);

						newValU = EditCfg(parentForm, newValU, rec);
						if (newValU == null)
							return null;
						newValR = new RatioMul(rUold, rUNold, rIold, rINold, rI5old, newValU);
						if (rrcc >= 0)
						{
							retConfig[rrcc].NextTime = el.key.Time;
						}
						++rrcc;
						retConfig.Add(newValR);
						if (uds != null)
						{
							var uc = new UniConfig(
								uds.SaveRecord(rec),
								el.key.Time,
								newValU.GetConfigDescriptionBA().bytes,
								newValU.GetConfigDataBA().bytes,
								DevExpress.Xpo.Session.DefaultSession);
							uds.SaveConf(uc);
						}
					}
				}
			}
			return confs;
		}

		/// <summary>
		/// Shows the config editor on frm's UI thread and waits; returns the edited config, or null
		/// on cancel.
		/// </summary>
		private static QUADETOR.Structures.UniversalConfigs EditCfg(Form frm, QUADETOR.Structures.UniversalConfigs cfg, SmpMeasNameDB record)
		{
			frm.Invoke(new System.Windows.Forms.MethodInvoker(() =>
			{
				using (SettingFormUNI sf = new SettingFormUNI(cfg, (SmpIdentify)record.identifyDB, record.MeasurementPath, typeof(C_UNI_Install_KLASA), true, record.identifyDB.Archives))
				{
					sf.StartPosition = FormStartPosition.CenterScreen;
					cfg = (sf.ShowDialog(frm) == DialogResult.OK) ? sf.GetCFG() : null;
				}
			}));
			return cfg;
		}

		/// <summary>
		/// Calls the plugin directly without a parent form.
		/// </summary>
		public static DateRange ExportPlugin(IExportPlugin plugin, string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr,
			SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager opManager,
			IDisposable session, ref bool transactionStarted, ref EFileOperation Auto, bool firstArchOnly)
		{
			return plugin.Export(fileName, config, archList, Props, dr, arc, record, ds, opManager, session, ref transactionStarted, null, ref Auto, firstArchOnly);
		}
	}
}
