/*
 * Opens editors for the configuration sets stored in the group tree (reports, application
 * settings, time filters, report templates and quantity sets) and handles selection and checking
 * in the tree. Each Set method builds an SChanges object from the set name, the tree path of the
 * parent node, the configuration type and any existing CfgData. It hands that object's SaveChanges
 * callback to a modal form, so saving is routed back through SChanges. CreateNew picks a unique
 * name and calls one of these methods with a null node, which makes the configuration id
 * Guid.Empty. Exceptions are passed to mainForm.CatchSQL.
 */
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using log4net;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace ENVIS.App.UI_panels
	{
	public partial class PanelGroupTree : DevExpress.XtraEditors.XtraUserControl
		{

		/// <summary>
		/// Unless hideSetting is set, lets the user edit report settings and then choose records.
		/// It then builds a quoted argument string (source, dest, user, records, quantities,
		/// report-setting) and starts MainReport on the reporter executable. With hideSetting, both
		/// dialogs are skipped and only a non-empty current selection is required.
		/// </summary>
		void ReportSet(string setName, TreeListNode parentNode, TreeListNode node, UniDataStore.CfgData cfgD, bool hideSetting, object tag)
			{
			try
				{
				string reppath;
				// Without a tag, a plugin named "Create Repx" must exist or the method returns
				// silently. The reporter path comes from the EReporterPath registry value, falling
				// back to erx.exe beside the application. If neither exists, reppath stays null
				// and a file dialog asks for it later.
				if (tag == null)
					{
					var plugin = PluginCollection.GetPlugins<PluginCollection.NULLPLUGIN>().FirstOrDefault(a => a.Name == "Create Repx");
					if (plugin == null) return;
					bool licensed1 = plugin.IsLicensed;
					reppath = RegENVIS.Read("EReporterPath", null);
					if (reppath == null || !File.Exists(reppath))
						{
						reppath = Path.Combine(System.Windows.Forms.Application.StartupPath, "erx.exe");
						if (!File.Exists(reppath)) reppath = null;
						}


					}
				else
					{
					// A non-null tag is read as an object array whose first element is the
					// reporter path.
					var a = tag as object[];
					reppath = a[0] as string;
					bool repx = (bool)a[1];
					}
				#region reporter
				bool all;
				// The 'all' flag later decides whether only selRecGUID or the selected group ids
				// are sent as records.
				var objs2 = GetSelectedRecords(out all);

				Guid reportsetid = cfgD == null || node == null ? Guid.Empty : cfgD.Id;
				SChanges saveC = null;
				if (hideSetting)
					{
					if (objs2 == null || objs2.Count == 0)
						return;
					}
				else
					{
					// One settings page is created per IReportPlugin, each loading its settings
					// from the registry under Reports\ plus its type name. An exception ends the
					// loop and is only logged; pages added before it are kept.
					List<ReportPage> pages = new List<ReportPage>();
					var functions = new List<string>();
					List<IReportPlugin> reports = null;
					try
						{
						reports = PluginCollection.GetPluginObjects<IReportPlugin>();
						if (reports != null)
							{
							foreach (var item in reports)
								{
								var ppage = item.SettingPanel;
								ppage.regKey = @"Reports\" + item.GetType().Name;
								ppage.LoadSetting();
								pages.Add(ppage);
								}
							}
						}
					catch (Exception ex)
						{
						log.Error("Error while create settings panels from plugins!", ex);
						}

					if (reports == null) reports = new List<IReportPlugin>();

					// The built-in EnergyReportN goes to index 0 of both lists, so its page comes
					// first.
					var envisreport = new EnergyReportN();
					reports.Insert(0, envisreport);
					var ppage1 = envisreport.SettingPanel;
					ppage1.regKey = @"Reports\" + envisreport.GetType().Name;
					ppage1.LoadSetting();
					pages.Insert(0, ppage1);

					var plugins = PluginCollection.GetPlugins<IValueListFunction>();
					if (plugins == null) plugins = new List<PluginInfo>();
					plugins.Insert(0, new PluginInfo(typeof(GrafPlugin)));
					plugins.Insert(1, new PluginInfo(typeof(HistogramGrafPlugin)));




					pages.Add(new EReporterPanel());


					string path = GetFullPath(parentNode, colGroup, "\\", 0);

					saveC = new SChanges(setName, path, UniDataStore.CfgTypeEnum.Report, reportsetid, this, parentNode,
					  cfgD?.Data,
					   cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root)
						{ OkBtns = System.Windows.Forms.MessageBoxButtons.OKCancel };
					using (MainInputForm form = new MainInputForm(pages, null, plugins))
						{
						var archtypes = new List<SmpArchiveTypes>() {
				SmpArchiveTypes.Analog ,
				SmpArchiveTypes.Alarm ,
				SmpArchiveTypes.CalculationAnalog ,
				SmpArchiveTypes.CalculationTotal,
				SmpArchiveTypes.Total ,
				SmpArchiveTypes.User,
				SmpArchiveTypes.Action,
				SmpArchiveTypes.AuditTrail,
				SmpArchiveTypes.CalculationEnergy,
				SmpArchiveTypes.Energy,
				SmpArchiveTypes.Message,
				SmpArchiveTypes.Event,
				SmpArchiveTypes.Pulse};


						// The flags are parallel to archtypes by index. They are read from the
						// form's initial setting, before any stored setting replaces form.setting
						// below.
						var AllowedArchives = new List<bool>();
						var ao = form.setting.archiveOverview;
						ao.Load();
						foreach (var item in archtypes)
							{
							AllowedArchives.Add(ao.GetArch(item));
							}

						form.SetArchives(archtypes, AllowedArchives);

						form.SetAvailableTemplates(GetCfgs(UniDataStore.CfgTypeEnum.ReportTemplate));

						form.SetEreporter(path + "\\" + setName, reportsetid, saveC.SaveChanges, getDS(), cfgD?.SubCfgs?.FirstOrDefault(a => a.Type == UniDataStore.CfgTypeEnum.ReportTemplate)?.ToGroup());
						if (cfgD != null)
							{
							var types = form.GetET().Concat(PropGridCfg.Ntypes).ToArray();
							// A buffer of more than one byte starting with 66 holds two
							// length-prefixed strings, a repx path and then the setting text. Any
							// other buffer is treated as UTF-8 setting text.
							if (cfgD.Data.Length > 1 && cfgD.Data[0] == 66)
								{
								using (var stream = new MemoryStream(cfgD.Data))
									using (var reader = new BinaryReader(stream, System.Text.Encoding.UTF8))
									{
									var s1 = reader.ReadString();
									form.setting = SettingReport.LoadFromString(reader.ReadString(), types);
									form.setting.repXSetting = new SettingReport.RepXSetting() { Path = s1 };
									}
								}
							else
								{

								form.setting = SettingReport.LoadFromString(System.Text.Encoding.UTF8.GetString(cfgD.Data), types);
								}

							}

						form.ShowDialog(this);
						// Cancelling the settings dialog ends the method, so no report is run.
						if (form.OK)
							{
							var rptype = form.ReportType;

							}
						else
							{
							return;
							}
						}
					// The id is re-read from saveC after the dialog instead of being kept from
					// cfgD.
					reportsetid = saveC.CfgID;
					var p = ParentForm;

					// The dialog hosts this panel so the user can pick records. The selection
					// handler is attached only while the dialog is open, and the finally block
					// puts the control back into its original parent if the dialog moved it.
					using (FormNext dlg = new FormNext())
						{
						dlg.Width = 700;
						var p1 = this.Parent;
						try
							{

							dlg.Set(this, global::Resources.GlobalTR.SelectRecords, global::Resources.GlobalTR.Select);
							TreeList1_SelectionChanged(treeList1, null); //проверить выбраный
							treeList1.SelectionChanged += TreeList1_SelectionChanged;
							if (dlg.ShowDialog(p) != System.Windows.Forms.DialogResult.OK)
								return;
							}
						finally
							{
							treeList1.SelectionChanged -= TreeList1_SelectionChanged;
							if (p1 != this.Parent)
								p1.Controls.Add(this);
							}


						}

					// The selection is read again because the user may have changed it in the
					// dialog.
					objs2 = GetSelectedRecords(out all);
					if (objs2 == null || objs2.Count == 0)
						return;
					}
				#endregion
				var ds = getDS();
				if (ds != null)
					{


					string source;
					var dsfile = ds as UniDataStoreFile;
					// For a file store, pending changes must be saved first; if SaveChanges
					// returns false, no report is made. The zip file name is then the source.
					if (dsfile != null)
						{

						if (!this.mainForm.SaveChanges(true, true))
							return;
						source = "source=\"" + dsfile.GetZipFile().Name + "\"";

						}
					else
						{
						var sNameDB = ENVIS.Model.DataLayerHelper.serverName;
						var dbNameDB = ENVIS.Model.DataLayerHelper.databaseName;
						var userNameDB = ENVIS.Model.DataLayerHelper.userId;
						var userPasswordDB = ENVIS.Model.DataLayerHelper.password;

						// Quotes inside each value are doubled, so a"b becomes a""b and stays
						// inside its quoted argument.
						source = "source=\"DB:" + userNameDB?.Replace("\"", "\"\"") + ":" + userPasswordDB?.Replace("\"", "\"\"")
						   + "@" + sNameDB?.Replace("\"", "\"\"") + "/" + dbNameDB?.Replace("\"", "\"\"") + "\"";

						}

					// The ids are joined as GUID:x;GUID:y in the records argument.
					var guids = all ? new[] { selRecGUID } : GetSelectedGroupsId();

					var user = ds.EUser;
					var pass = ds.EPsw;

					// The report is written to a randomly named .prnx file in the temp folder,
					// passed as dest.
					var temp = QUADETOR.Lib.SystemInfo.GetTempPath() + Path.GetRandomFileName() + ".prnx";


					source += " dest=\"" + temp + "\"";
					source += " user=\"" + user?.Replace("\"", "\"\"") + ":" + pass?.Replace("\"", "\"\"") + "\" records=\"GUID:" + string.Join(";GUID:", guids) + "\"";
					var qList = this.mainForm.panelTree.GetPropsToExport(GetSelectedRecords(), out var qMult);
					if (qList != null && qList.Count > 0)
						{

						// A trailing _C is removed and carriage returns become underscores, so
						// "P_C" is sent as "P". Names are joined with ';'.
						source += " quantities=\"" + string.Join(";", qList.Select(a => (a.EndsWith("_C") ? a.Remove(a.Length - 2) : a).Replace('\r', '_'))) + "\"";

						}
					source += string.Format(" report-setting=GUID:{0}", reportsetid);

					// The chosen reporter path is stored as EReporterPath so later runs find it.
					// Cancelling the dialog aborts the report.
					if (reppath == null)
						{
						using (var dlg = new System.Windows.Forms.OpenFileDialog())
							{
							dlg.InitialDirectory = System.Windows.Forms.Application.StartupPath;
							dlg.Filter = "erx|erx.exe";
							if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
								return;
							reppath = dlg.FileName;
							RegENVIS.writeString("EReporterPath", reppath);
							}

						}
					new MainReport(reppath, "ER-" + setName, temp, source, mainForm.dockManager1);




					}
				}
			catch (Exception ex)
				{
				mainForm.CatchSQL(ex);
				}

			}
		/// <summary>
		/// Deserializes ENVISSetup from the stored XML, or starts from a new one when there is no
		/// data. SetupForm saves through SChanges under path\setName.
		/// </summary>
		void AppSet(string setName, TreeListNode parentNode, TreeListNode node, UniDataStore.CfgData cfgD, bool hideSetting, object tag)
			{

			try
				{
				#region settings

				XmlSerializer stpSerializer = new XmlSerializer(typeof(ENVISSetup));
				var stp = cfgD == null ? new ENVISSetup() : QUADETOR.Types.QUADETORConvert.Deserialize<ENVISSetup>(stpSerializer, cfgD.Data);

				string path = GetFullPath(parentNode, colGroup, "\\", 0);



				var gvexchg = new SChanges(setName, path, UniDataStore.CfgTypeEnum.AppSetting,
					cfgD == null || node == null ? Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root);
				using (SetupForm form = new SetupForm(stp, mainForm.defaultLookAndFeel, true))
					{
					form.SetGDesign(gvexchg.SaveChanges, path + "\\" + setName);
					form.ShowDialog(this);

					}


				#endregion
				}
			catch (Exception ex)
				{
				mainForm.CatchSQL(ex);
				}
			}
		/// <summary>
		/// With hideSetting, a stored filter is applied directly without a dialog, and nothing
		/// happens if no data is stored. Otherwise the user edits the filter in TimeFilterForm
		/// first.
		/// </summary>
		void FilterSet(string setName, TreeListNode parentNode, TreeListNode node, UniDataStore.CfgData cfgD, bool hideSetting, object tag)
			{
			try
				{
				#region settings

				IntervalSetting filter = null;

				if (hideSetting)
					{
					if (cfgD == null)
						return;
					filter = QUADETOR.Types.QUADETORConvert.Deserialize<IntervalSetting>(new XmlSerializer(typeof(IntervalSetting)), cfgD.Data);
					}
				else
					{
					if (cfgD != null)
						filter = QUADETOR.Types.QUADETORConvert.Deserialize<IntervalSetting>(new XmlSerializer(typeof(IntervalSetting)), cfgD.Data);
					var ds = MainForm.dataSource;
					var objs = GetSelectedRecords();


					// The archive lists are parallel by index; only archive types whose IsSelected
					// flag is true are offered to the form.
					mainForm.panelTree.GetArchives(objs, out List<SmpArchiveTypes> vidList, out List<bool> IsSelected, out List<ArchDescriptionDB> currentArchDescriptions);
					int count = vidList.Count;
					List<SmpArchiveTypes> AvailableArchives = new List<SmpArchiveTypes>();

					for (int i = 0; i < count; i++)
						if (IsSelected[i]) AvailableArchives.Add(vidList[i]);


					string path = GetFullPath(parentNode, colGroup, "\\", 0);


					var gvexchg = new SChanges(setName, path, UniDataStore.CfgTypeEnum.Filter,
						cfgD == null || node == null ? Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root);

					using (TimeFilterForm form = new TimeFilterForm(filter, setName, objs, AvailableArchives, ds.DefaultSession, ds.DataStore, ds.GetRows, ds.GetRowsCount))
						{


						form.SetGDesign(gvexchg.SaveChanges, path + "\\" + setName);

						// Cancelling leaves the main form's interval unchanged; OK applies
						// form.Config.
						if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
							return;

						filter = form.Config;
						}
					}
				mainForm.SetInterval(filter);


				#endregion
				}
			catch (Exception ex)
				{
				mainForm.CatchSQL(ex);
				}
			}

		/// <summary>
		/// The form gets the raw stored data and both SChanges callbacks, so it can save and also
		/// rename the set.
		/// </summary>
		void ReportTemplateSet(string setName, TreeListNode parentNode, TreeListNode node, UniDataStore.CfgData cfgD, bool hideSetting, object tag)
				{
				try
					{
					#region reporte

					string path = GetFullPath(parentNode, colGroup, "\\", 0);

					var saveC = new SChanges(setName, path, UniDataStore.CfgTypeEnum.ReportTemplate,
						cfgD == null || node == null ? Guid.Empty : cfgD.Id, this, parentNode,
						cfgD?.Data,
						 cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root);

					using (ReportTemplateForm form = new ReportTemplateForm(cfgD?.Data, path, setName, saveC.SaveChanges, saveC.SetNewName))
						{
						form.ShowDialog(this);
						}
					#endregion
					}
				catch (Exception ex)
					{
					mainForm.CatchSQL(ex);
					}
				}
		/// <summary>
		/// The form also receives the main form's MeasureSelected and SourceText.
		/// </summary>
		void QuantitySetSet(string setName, TreeListNode parentNode, TreeListNode node, UniDataStore.CfgData cfgD, bool hideSetting, object tag)
			{
			try
				{
				#region reporte

				string path = GetFullPath(parentNode, colGroup, "\\", 0);

				var saveC = new SChanges(setName, path, UniDataStore.CfgTypeEnum.QuantitySet,
					cfgD == null || node == null ? Guid.Empty : cfgD.Id, this, parentNode,
					cfgD?.Data,
					 cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root);


				using (QuantitySetForm form = new QuantitySetForm(cfgD?.Data, path + "\\" + setName, saveC.SaveChanges,
						 mainForm.panelDataNavig.MeasureSelected, mainForm.SourceText))
					{
					form.ShowDialog(this);
					}
				#endregion
				}
			catch (Exception ex)
				{
				mainForm.CatchSQL(ex);
				}
			}


		/// <summary>
		/// The new set goes under the clicked node. If the clicked node is itself a set of the same
		/// type, the new set is a copy, placed beside it with its data loaded.
		/// </summary>
		private void CreateNew(string name, object sender, UniDataStore.CfgTypeEnum cfgType, Action<string, TreeListNode, TreeListNode, UniDataStore.CfgData, bool, object> Set)
			{

			try
				{

				var item = sender as DXMenuItem;
				// The tree node is taken from the Tag of the menu item that owns this item;
				// without a node nothing is created.
				TreeListNode node = (item.Collection.Owner as DXMenuItem).Tag as TreeListNode;

				if (node != null)
					{
					var parentNode = node;
					UniDataStore.CfgData cfgD = null;
					if (node.Level > 0)
						{

						// Any configuration node moves the parent up one level. Only a matching
						// type takes the node's name, with its bracketed number stripped, and
						// reads its data.
						if (node.GetValue(colType) is UniDataStore.CfgTypeEnum g)
							{
							parentNode = node.ParentNode;
							if (g == cfgType)
								{
								name = node.GetValue(colGroup) as string;
								QUADETOR.Types.QUADETORConvert.GetNumberFromBracketAtEnd(ref name, true);
								Guid id = (Guid)node.GetValue(colGUID);
								cfgD = getDS().ReadCfgData(id, false, true, DevExpress.Xpo.Session.DefaultSession);
								}
							}
						}


					// Only sibling names starting with the base name are considered.
					var names = parentNode.Nodes
						.Select(a => a.GetValue(colGroup) as string)
						.Where(a => a.StartsWith(name)).ToHashSet();

					if (names.Contains(name))
						{
						// Takes the highest bracket number among siblings whose base name equals
						// name; others count as -1. For example, with "Report" and "Report (2)",
						// the new name is "Report (3)". If the highest number is below 1, it
						// becomes "(2)".
						int copyNumber = names.Select(a => { var b = a; int n = QUADETOR.Types.QUADETORConvert.GetNumberFromBracketAtEnd(ref b, true); return b == name ? n : -1; }).Max();

						if (copyNumber < 1)
							copyNumber = 1;
						name = string.Format("{0} ({1})", name, ++copyNumber);

						}
					// A null node makes the Set method use Guid.Empty as the id. item.Tag is
					// passed on as the tag, which only ReportSet reads.
					Set(name, parentNode, null, cfgD, false, item.Tag);

					}
				}

			catch (Exception ex)
				{
				mainForm.CatchSQL(ex);
				}
			}


		private void treeList1_ColumnFilterChanged(object sender, EventArgs e)
			{
			// Collapsing first means the filter result is shown without keeping earlier expansion.
			treeList1.CollapseAll();
			treeList1.FilterNodes();

			}

		private void treeList1_SelectionChanged_1(object sender, EventArgs e)
			{
			// The selection is copied to an array because selecting nodes inside the loop changes
			// it. For every selected node with no selected children, all its children are
			// selected. Begin/EndSelection groups this into one change.
			var parentNode = treeList1.Selection.ToArray();
			treeList1.BeginSelection();

			foreach (var node in parentNode)
				if (!node.Nodes.Any(a => a.IsSelected))
					foreach (var item in node.Nodes)
						if (!item.IsSelected)
							treeList1.SelectNode(item);

			treeList1.EndSelection();
			}

		private void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
			{
			// The checked node's state is copied to every selected node. Expanded nodes get only
			// their own state; collapsed ones pass it to their whole subtree.
			// BeginUpdate/EndUpdate groups the changes into one repaint.
			treeList1.BeginUpdate();
			CheckState s = e.Node.CheckState;
			foreach (var node in treeList1.Selection)
				if (node.Expanded)
					node.CheckState = s;
				else
					CheckChilds(node, s);
			treeList1.EndUpdate();
			}
		/// <summary>
		/// Recurses through all descendants, so the recursion is as deep as the subtree.
		/// </summary>
		void CheckChilds(TreeListNode node, CheckState state)
			{
			node.CheckState = state;
			foreach (var item in node.Nodes)
				CheckChilds(item, state);
			}

		}

	}
