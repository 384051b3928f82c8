/*
 * Opens the settings dialog for each kind of stored configuration in the group tree: export,
 * e-mail list, SMTP, online export, online download and connection. Each handler builds a
 * SaveChangesN delegate from an SChanges object, so the dialog can save back under the set name,
 * tree path, type, id and parent node. ExportSet also runs an export, either straight from stored
 * settings or after three dialogs: settings, record selection in this panel and quantity selection
 * in the main panel tree. SelectedRecordsTmp is shared between ExportSet and
 * ValueList_AfterCheckNode, and errors go to mainForm.CatchSQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraWizard;
using QUADETOR.GUILib;
using QUADETOR.Misc;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using MD = ENVIS.Model;
using DAL = ENVIS.DAL;
using Resources;

namespace ENVIS.App.UI_panels
{
	partial class PanelGroupTree
	{
		private void ExportSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				List<MD.SmpMeasNameDB> lN = GetSelectedRecords();
				MD.ExportConfig cEx;
				if (hideSetting)
				{
					// With hideSetting no dialog is shown, so the stored config is the only source
					// of settings and the currently selected records are the only input; either
					// missing ends the export silently.
					if (lN == null || lN.Count == 0 || cfgD == null) return;
					cEx = ENVIS.Facade.ExportFilter.DeserializeExportConfig(cfgD.Data);
				}
				else
				{
					string exportTxt = GlobalTR.Continue;
					using (ENVIS.Facade.ExportForm expF = new ENVIS.Facade.ExportForm(MD.PluginCollection.GetPluginObjects<ENVIS.Facade.IExportPlugin>(), exportTxt, setName))
					{
						if (cfgD == null)
						{
							// With no stored config, a fresh config gets these defaults and a .cea
							// file path in the user's Personal folder, named from the global
							// setup.
							cEx = new MD.ExportConfig { MaxXls = 65534 };
							cEx.FilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + MainForm.setup.exportConfig.FileName + ".cea";
						}
						else cEx = ENVIS.Facade.ExportFilter.DeserializeExportConfig(cfgD.Data);
						// SetConfig fails when the configured plugin is missing or incompatible;
						// incompS picks which of the two warnings is shown before giving up.
						if (expF.SetConfig(cEx, true, out bool incompS))
						{
							string path = GetFullPath(parentNode, colGroup);
							// Guid.Empty goes to SChanges instead of the stored id whenever there
							// is no stored config or no tree node.
							expF.SetGDesign(new SaveChangesN(new SChanges(setName, path, MD.UniDataStore.CfgTypeEnum.Export, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root).SaveChanges), path + "\\" + setName);
							if (expF.ShowDialog(this) != DialogResult.OK) return;
							cEx = expF.Config;
						}
						else
						{
							AdvancedMessageBox.Show(this, string.Format(incompS ? GlobalTR.IncompatibleExportSettingForPlugin0 : GlobalTR.Plugin0WasNotFound, cEx.Plugin), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
					}
					Form pForm = ParentForm;
					using (FormNext fN = new FormNext())
					{
						// Showing the panel inside FormNext can move it to another parent; the
						// finally block adds it back to the original parent if that happened.
						Control parent = this.Parent;
						try
						{
							fN.Width = 700;
							fN.Set(this, GlobalTR.SelectRecords, GlobalTR.Select);
							// The handler runs once before subscribing, so the OK button and
							// caption match the current selection before the user changes
							// anything.
							TreeList1_SelectionChanged(treeList1, null);
							treeList1.SelectionChanged += TreeList1_SelectionChanged;
							if (fN.ShowDialog(pForm) != DialogResult.OK) return;
						}
						finally
						{
							treeList1.SelectionChanged -= TreeList1_SelectionChanged; if (parent != this.Parent) parent.Controls.Add(this);
						}
					}
					lN = GetSelectedRecords();
					if (lN == null || lN.Count == 0) return;
					// Kept here so ValueList_AfterCheckNode can count quantities for these records
					// while the next dialog is open; the outer finally clears it.
					SelectedRecordsTmp = lN;
					using (FormNext fN = new FormNext())
					{
						Control parent = mainForm.panelTree.Parent;
						try
						{
							fN.Set(mainForm.panelTree, GlobalTR.SelectQuantities, GlobalTR.Select);
							ValueList_AfterCheckNode(mainForm.panelTree.ValueList, null);
							mainForm.panelTree.ValueList.AfterCheckNode += ValueList_AfterCheckNode;
							mainForm.panelTree.AdvNodesVisible(false);
							if (fN.ShowDialog(pForm) != DialogResult.OK) return;
						}
						finally
						{
							// Unsubscribing and showing the advanced nodes again happen in
							// finally, so the main panel tree is restored even on cancel or
							// exception.
							mainForm.panelTree.ValueList.AfterCheckNode -= ValueList_AfterCheckNode;
							mainForm.panelTree.AdvNodesVisible(true);
							if (parent != mainForm.panelTree) parent.Controls.Add(mainForm.panelTree);
						}
					}
				}
				// lAllPQ is the full quantity list used for export, while lPQ only feeds an
				// optional filter; filterCs stays null unless FilterPQEvent.GetFilter returns one.
				List<string> lAllPQ = mainForm.panelTree.GetPropsToExport(lN, out List<string> lPQ);
				Dictionary<byte, ENVIS.Facade.Export.IFilterCollection> filterCs = null;
				if (lPQ != null)
				{
					ENVIS.Facade.Export.FilterPQEvent fPQ = ENVIS.Facade.Export.FilterPQEvent.GetFilter(lPQ);
					if (fPQ != null)
					{
						filterCs = new Dictionary<byte, ENVIS.Facade.Export.IFilterCollection>();
						filterCs.Add((byte)5, fPQ);
					}
				}

				// An empty quantity list becomes null, which sends the export down the
				// archive-type path below.
				string[] pQ = lAllPQ == null || lAllPQ.Count == 0 ? null : lAllPQ.ToArray();

				SmpArchiveTypes[] aArchT = null;
				// lArchT and lArchTNA are parallel lists; only archive types whose flag is true
				// are kept. For example, types [A, B, C] with flags [true, false, true] give [A,
				// C].
				if (pQ == null)
				{
					mainForm.panelTree.GetArchives(lN, out List<SmpArchiveTypes> lArchT, out List<bool> lArchTNA, out List<MD.ArchDescriptionDB> lArchTNAD);
					int n = lArchT.Count;
					List<SmpArchiveTypes> lArchC = new List<SmpArchiveTypes>();
					for (int i = 0; i < n; i++)
					{
						if (lArchTNA[i]) lArchC.Add(lArchT[i]);
					}
					aArchT = lArchC.ToArray();
				}

				var aArch = lN.ToArray();
				// The same selected records are passed both as archives and as the instrument
				// list.
				MD.IInstrumentList[] aInstruments = lN.ToArray();
				ENVIS.Facade.Export.ExportArchive(null, aArchT, aArch, aInstruments, mainForm.panelExport, cEx, MainForm.dataSource, mainForm, null, pQ, "Export", filterCs, null);
			}
			catch (System.Exception ex)
			{
				// Every exception, including one from the dialogs, is reported through CatchSQL;
				// the finally clears SelectedRecordsTmp on every exit, including early returns.
				mainForm.CatchSQL(ex);
			}
			finally { SelectedRecordsTmp = null; }
		}
		private void ValueList_AfterCheckNode(object sender, NodeEventArgs e)
		{
			// The checked tree may not sit inside a FormNext; then the handler does nothing.
			FormNext frm = (sender as Control)?.FindForm() as FormNext;
			if (frm == null) return;
			var lProp = mainForm.panelTree.GetPropsToExport(SelectedRecordsTmp, out _);
			// No quantity checked shows the export-all text; one shows its name, more show a count
			// such as 3.
			if (lProp == null || lProp.Count <= 0) { frm.SetGCText(GlobalTR.ExportAll); return; }
			frm.SetGCText(lProp.Count == 1 ? $"{GlobalTR.SelectedQuantity}: {lProp[0].ToString()}" : $"{GlobalTR.SelectedQuantities}: {lProp.Count.ToString()}");
		}
		private void TreeList1_SelectionChanged(object sender, EventArgs e)
		{
			// The FormNext is found three parents up, which depends on how FormNext.Set nests the
			// panel; any other layout makes the handler a no-op.
			FormNext frm = (sender as Control)?.Parent?.Parent?.Parent as FormNext;
			if (frm == null) return;
			var lN = GetSelectedRecords();
			// An empty selection disables OK, so the record dialog cannot be confirmed without at
			// least one record.
			if (lN == null || lN.Count <= 0) { frm.SetOKBtnEnabled(false); frm.SetGCText(GlobalTR.NoRecordsSelected); return; }
			frm.SetOKBtnEnabled(true);
			frm.SetGCText(lN.Count == 1 ? $"{GlobalTR.SelectedRecord}: {lN[0].ToString()}" : $"{GlobalTR.SelectedRecords}: {lN.Count.ToString()}");
		}

		private void EmailSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				var strPath = GetFullPath(parentNode, colGroup);
				// The form gets the raw stored data and the save delegate in its constructor;
				// nothing is read back after it closes, as saving goes through the delegate.
				using (EmailGroupForm upgF = new EmailGroupForm(cfgD?.Data, strPath + "\\" + setName, new SaveChangesN(new SChanges(setName, strPath, MD.UniDataStore.CfgTypeEnum.Emails, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root).SaveChanges)))
				{
					upgF.ShowDialog(this);
				}
			}
			catch (System.Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}
		private void SMTPSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				var strPath = GetFullPath(parentNode, colGroup);
				using (SMTPSettingForm upgF = new SMTPSettingForm())
				{
					upgF.SetGDesign(new SaveChangesN(new SChanges(setName, strPath, MD.UniDataStore.CfgTypeEnum.SMTP, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root).SaveChanges), strPath + "\\" + setName);
					var xmlS = new System.Xml.Serialization.XmlSerializer(typeof(MailStruct));
					// The stored XML is turned into a MailStruct only when a config exists;
					// otherwise the form keeps its own defaults.
					if (cfgD != null) upgF.SetCfg(QUADETORConvert.Deserialize<MailStruct>(xmlS, cfgD.Data));
					upgF.ShowDialog(this);
				}
			}
			catch (System.Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}
		private void OnlineExportSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				var strPath = GetFullPath(parentNode, colGroup);
				using (ExportOnlineForm expF = new ExportOnlineForm())
				{
					expF.SetGDesign(new SaveChangesN(new SChanges(setName, strPath, MD.UniDataStore.CfgTypeEnum.OnlineExport, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root).SaveChanges), strPath + "\\" + setName);
					var xmlS = new System.Xml.Serialization.XmlSerializer(typeof(MD.ExportOnlineConfig));
					// The dialog is offered all existing export, SMTP and e-mail configs to link
					// to.
					expF.SetAvailableExport(GetCfgs(MD.UniDataStore.CfgTypeEnum.Export));
					expF.SetAvailableSMTP(GetCfgs(MD.UniDataStore.CfgTypeEnum.SMTP));
					expF.SetAvailableEmails(GetCfgs(MD.UniDataStore.CfgTypeEnum.Emails));
					// Linked sub-configs are split by type: the first export and first SMTP
					// entries, and every e-mail entry, each converted to a group.
					if (cfgD != null) expF.SetCfg(QUADETORConvert.Deserialize<MD.ExportOnlineConfig>(xmlS, cfgD.Data), cfgD.SubCfgs.FirstOrDefault(a => a.Type == MD.UniDataStore.CfgTypeEnum.Export)?.ToGroup(), cfgD.SubCfgs.FirstOrDefault(a => a.Type == MD.UniDataStore.CfgTypeEnum.SMTP)?.ToGroup(), cfgD.SubCfgs.Where(a => a.Type == MD.UniDataStore.CfgTypeEnum.Emails).Select(a => a.ToGroup()).ToArray());
					expF.ShowDialog(this);
				}
			}
			catch (System.Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}
		private void OnlineDownloadSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				var strPath = GetFullPath(parentNode, colGroup);
				using (DownloadOnlineForm expF = new DownloadOnlineForm())
				{
					expF.SetGDesign(new SaveChangesN(new SChanges(setName, strPath, MD.UniDataStore.CfgTypeEnum.OnlineDownload, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), getDS(), root).SaveChanges), strPath + "\\" + setName);
					// The stored bytes are wrapped in a ByteArray to build the download config,
					// and the id and state are shown as status.
					if (cfgD != null) { expF.SetCfg(new MD.DownloadOnlineConfig(new ByteArray(cfgD.Data))); expF.SetStatus(cfgD.Id, cfgD.State); }
					expF.ShowDialog(this);
				}
			}
			catch (System.Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}
		private void ConnectionSet(string setName, TreeListNode parentNode, TreeListNode node, MD.UniDataStore.CfgData cfgD, bool hideSetting, object tag)
		{
			try
			{
				var dS = getDS();
				var strPath = GetFullPath(parentNode, colGroup);
				using (ConnectionsForm conF = new ConnectionsForm())
				{
					conF.SetGDesign(new SaveChangesN(new SChanges(setName, strPath, MD.UniDataStore.CfgTypeEnum.Connection, cfgD == null || node == null ? System.Guid.Empty : cfgD.Id, this, parentNode, cfgD?.Data, cfgD?.SubCfgs?.Select(a => a.Id)?.ToArray(), dS, root).SaveChanges), strPath + "\\" + setName);
					if (cfgD != null)
					{
						conF.SetCfg(new MD.ConnectionOnlineConfig(cfgD.Data));
						// Status is shown only when the stored config carries state data.
						if (cfgD.State != null) conF.SetStatus(new MD.ConnectionOnlineStatus(cfgD.State));
					}
					conF.ShowDialog(this);
				}
			}
			catch (System.Exception ex)
			{
				mainForm.CatchSQL(ex);
			}
		}
	}
}
