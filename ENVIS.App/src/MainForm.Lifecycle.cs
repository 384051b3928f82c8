/*
 * Runs the main window's life cycle, from start-up through command-line handling and keyboard
 * shortcuts to shutdown. The constructor starts bwMain and then runs MainFormPost. MainForm_Shown
 * restores and wires the dock panels, cancels bwMain, opens whatever the command line names, and
 * connects the database automatically only if nothing was opened. ShowDockPanelByArch maps an
 * archive description to its dock panel and prepares that panel's grid columns or filter. On
 * closing, SaveChanges decides whether the window may close; once closed, button states, size and
 * registry markers are written.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

using log4net;
using Config;


using DevExpress.Data;
using DevExpress.Diagram.Core.Serialization;
using DevExpress.LookAndFeel;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;

using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Model;

using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;

using ResGraphics;
using Resources;

namespace ENVIS.App
	{
	public partial class MainForm : Form
		{
		/// <summary>
		/// Assigns localized text from GlobalTR to bars, menus, dock panels and navigation groups.
		/// Cursor panels get both TabText and Text, so the tab label and the panel caption show the
		/// same string.
		/// </summary>
		private void Translate()
			{
			bar3.Text = GlobalTR.StatusBar;

			barBAbout.Caption = string.Format(GlobalTR.About0, Application.ProductName);
			barButtonFileOpen.Caption = GlobalTR.Open;
			barButtonItem10.Caption = GlobalTR.CheckForUpdates;
			barButtonItem15.Caption = GlobalTR.CopyPlugins;
			barButtonItem16.Caption = GlobalTR.InstallDriver;
			barButtonItem27.Caption = GlobalTR.AddPlugin;
			barButtonItem3.Caption = GlobalTR.RefreshDatabase;
			barButtonItem30.Caption = GlobalTR.ApplicationSetup;
			barButtonItem31.Caption = GlobalTR.Debug;
			barButtonItem6.Caption = GlobalTR.Exit;
			barButtonItem7.Caption = GlobalTR.DataNavigator;
			barButtonItemAddObject.Caption = GlobalTR.AddObject;
			barButtonItemAddRecords.Caption = GlobalTR.AddRecordName;
			barButtonItemAutomaticDownloading.Caption = GlobalTR.Downloading;
			barButtonItemDataManagement.Caption = GlobalTR.DataManagement;
			barButtonItemDeviceManagement.Caption = GlobalTR.DeviceManagement;
			barButtonItemEraseObject.Caption = GlobalTR.EraseObjectDirectory;
			barButtonItemEraseRecords.Caption = GlobalTR.EraseRecord;
			barButtonItemPlugins.Caption = GlobalTR.Plugins;
			barButtonRunDaq.Caption = GlobalTR.AcquireData;

			barConnectDatabase.Caption = GlobalTR.ConnectDatabase;
			barDataAcquisitiion.Caption = GlobalTR.AcquireData;
			barRecentDownloads.Caption = GlobalTR.RecentImportExport + ":";
			barRecentFiles.Caption = GlobalTR.RecentlyOpened + ":";
			// A leading "&" makes the first letter of the caption its keyboard mnemonic.
			barSubItemAutomatization.Caption = "&" + GlobalTR.Automatization;

			barSubItemDaqLog.Caption = GlobalTR.ShowLOGs;
			barSubItemData.Caption = GlobalTR.Data;
			barSubItemDebug.Caption = GlobalTR.Debug;
			barSubItemDS.Caption = GlobalTR.File;
			barSubItemHelp.Caption = GlobalTR.Help;

			// "&&" shows as one literal ampersand, so the caption reads Objects&Records instead of
			// underlining the first letter of the records text.
			barSubItemObjectsRecords.Caption = GlobalTR.Objects + "&&" + GlobalTR.Records;
			barSubItemPlugins.Caption = GlobalTR.Plugins;
			barSubItemReport.Caption = GlobalTR.Reports;
			barSubItemReports.Caption = "&" + GlobalTR.Reports;
			barSubItemSetup.Caption = GlobalTR.Setup;

			barSubItemToolsData.Caption = GlobalTR.Data;
			barSubItemView.Caption = GlobalTR.View;
			bBBackUp.Caption = GlobalTR.BackupDatabase;
			bBClose.Caption = GlobalTR.Close;
			bbEOnlineClient.Caption = "ENVIS.Online Client";

			bbFlikrPinst.Caption = GlobalTR.Flicker + " Pinst";
			bbCheckDB.Caption = GlobalTR.CheckDatabase;
			bbDiagnoseDB.Caption = GlobalTR.DiagnoseDB;
			bbSetDBtoOnline.Caption = GlobalTR.SetDBToOnline;
			bbDeviceLog.Caption = GlobalTR.DeviceLog;

			bsiShrink.Caption = GlobalTR.ShrinkDatabase;
			bbShrinkDatabase.Caption = GlobalTR.ShrinkDatabase;
			bbShrinkFiles.Caption = GlobalTR.ShrinkFiles;
			bBImport.Caption = GlobalTR.ImportData;
			bBNewWindow.Caption =  GlobalTR.NewWindow;
			bBOpenFile.Caption = GlobalTR.OpenFile;
			bbRestoreDB.Caption = GlobalTR.RestoreDatabase;
			bBSave.Caption = GlobalTR.Save;
			bBSaveAs.Caption = GlobalTR.SaveAs;
			bBStatistics.Caption = GlobalTR.Content;
			bsiDocumentation.Caption = GlobalTR.Documentation;
			bsiExportSelOld.Caption = GlobalTR.ExportData;
			bsiExportSel.Caption = GlobalTR.ExportData;
			bsiRepDefault.Caption = GlobalTR.Default;

			dockPanelCursorGraph.TabText = GlobalTR.CursorGraphs;
			dockPanelCursorGraph.Text = GlobalTR.CursorGraphs;
			dockPanelCursorValue.TabText = GlobalTR.CursorValues;
			dockPanelCursorValue.Text = GlobalTR.CursorValues;
			dockPanelCursorsStats.TabText = GlobalTR.CursorStatistics;
			dockPanelCursorsStats.Text = GlobalTR.CursorStatistics;
			dockPanelDashboard.Text = GlobalTR.Dashboard;
			dockPanelJaltaro.Text = GlobalTR.ElectricityMeterReadings;
			dockPanelLog.Text = GlobalTR.Log;
			dockPanelLog4Net.Text = GlobalTR.LogConsole;
			dockPanelMain.Text = GlobalTR.Main;
			dockPanelNRC.Text = GlobalTR.Main;
			dockPanelPA33.Text = GlobalTR.Main;
			dockPanelPmax.Text = GlobalTR.PmaxMonth;
			dockPanelPQEvents.Text = GlobalTR.PQVoltageEvents;
			dockPanelPQHalfWaves.Text = GlobalTR.PQEventTrend;
			dockPanelPQMain.Text = GlobalTR.PQMain;
			dockPanelPQWave.Text = GlobalTR.PQOscillogram;
			dockPanelPQWeek.Text = GlobalTR.PQWeek;
			dockPanelProfil.Text = GlobalTR.Profile;
			dockPanelSMD.Text = GlobalTR.Main;
			dockPanelSMZJaltaro.Text = GlobalTR.ElectricityMeter;
			dockPanelSMZMain.Text = GlobalTR.Main;
			dockPanelSMZMProflie.Text = GlobalTR.SMProfile;
			dockPanelTickets.Text = GlobalTR.Comments;
			dockPanelTree.Text = GlobalTR.ObjectList;
			dockPanelGroupTree.Text = GlobalTR.Folders;
			dockPanelUni.Text = GlobalTR.Main;
			dockPanelUniJaltaro.Text = GlobalTR.ElectricityMeterReadings;
			dockPanelUniElog.Text = GlobalTR.EventLog;
			dockPanelUniHistogram.Text = GlobalTR.Histogram;
			dockPanelUniLog.Text = GlobalTR.Log;
			dockPanelUniMaxMin.Text = GlobalTR.MinMax;
			dockPanelUniMprofile.Text = GlobalTR.MProfile;
			dockPanelUniPQEvent.Text = GlobalTR.PQVoltageEvents;
			dockPanelUniPQMain.Text = GlobalTR.PQMain;
			dockPanelUniSprofile.Text = GlobalTR.SProfile;
			dockPanelUniTrend.Text = GlobalTR.Trend;
			dockPanelUniWave.Text = GlobalTR.Oscillogram;


			EnvisMainMenu.Text = GlobalTR.MainMenu;
			importToolStripMenuItem.Text = GlobalTR.Import;
			menuDeleteDB.Caption = GlobalTR.DeleteDB;

			navBarGroup1.Caption = GlobalTR.RecentlyOpened + ":";
			navBarGroup2.Caption = GlobalTR.RecentlyOpened + ":";
			openInNewAppInstanceToolStripMenuItem.Text = GlobalTR.OpenInNewWindow;
			openToolStripMenuItem.Text = GlobalTR.Open;
			toolbarJALTARO.Text = GlobalTR.ElectricityMeter;
			toolbarMain.Text = GlobalTR.Main;
			toolbarOther.Text = GlobalTR.Toolbar;
			}

		/// <summary>
		/// An instance field initializer cannot read another instance field, so panelDir must be
		/// static or const for this path to build; it is fixed when the form object is created.
		/// </summary>
		private string panel_File = panelDir + @"\ENVIS_Panels.xml";
		/// <summary>
		/// Reflection lookup of BarManager's non-public instance property SelectionInfo; the value
		/// is null if that type has no such property.
		/// </summary>
		private PropertyInfo barManagerSelectionInfo = typeof(BarManager).GetProperty("SelectionInfo", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// bwMain runs bw_DoWork on a pool thread while MainFormPost continues, so both run at
		/// once. The CancelAsync call in MainForm_Shown only raises CancellationPending, which
		/// bw_DoWork has to poll to stop.
		/// </summary>
		public MainForm(string[] parameters)
			{
			bwMain = new BackgroundWorker();
			bwMain.WorkerSupportsCancellation = true;
			bwMain.DoWork += new DoWorkEventHandler(bw_DoWork);
			bwMain.RunWorkerAsync();

			MainFormPost(parameters);
			}

		public void ShowDockPanelByArch(ArchDescriptionDB arch)
			{
			// Passes no curves and no column reset, so a PanelUni target also gets its filter
			// cleared.
			ShowDockPanelByArch(arch, null, false);
			}

		/// <summary>
		/// Chooses the panel from the exact archType, and by ArchNum for UniArchiveBase and
		/// SmyzArchiveDataDB; any unmatched combination leaves panel null and nothing happens.
		/// Example: UniArchiveBase with ArchNum 14 selects dockPanelUniHistogram and switches it to
		/// table view first.
		/// </summary>
		public void ShowDockPanelByArch(ArchDescriptionDB arch, List<CurveData> curves, bool resetColumns = false)
			{
			if (arch == null)
				{
				return;
				}
			DockPanel panel = null;

			// The == test on Type objects matches only these exact types, so a derived archive
			// type falls through every branch.
			if (arch.archType == typeof(UniArchiveBase))
				{
				// Uni archive numbers without a case, such as 7 or 18, leave panel null.
				switch (arch.ArchNum)
					{
					case 0:
						panel = dockPanelUni;
						break;
					case 1:
						panel = dockPanelUniSprofile;
						break;
					case 2:
						panel = dockPanelUniMprofile;
						break;
					case 3:
						panel = dockPanelUniLog;
						break;
					case 4:
						panel = dockPanelUniPQMain;
						break;
					case 5:
						panel = dockPanelUniPQEvent;
						break;
					case 6:
						panel = dockPanelUniJaltaro;
						break;
					case 11:
						panel = dockPanelUniWave;
						break;
					case 14:
						panel = dockPanelUniHistogram;
						panelUniHistogram.ShowTable();
						break;
					case 15:
						panel = dockPanelUniUnbalance;
						break;
					case 16:
						panel = dockPanelUniElog;
						break;
					case 17:
						panel = dockPanelUniTrend;
						break;
					case 19:
						panel = dockPanelUniMaxMin;
						break;
					}
				}
			else if (arch.archType == typeof(SmpArchiveMainDB) || arch.archType == typeof(SIMONArchiveMainDB))
				{
				panel = dockPanelMain;
				}
			else if (arch.archType == typeof(SmpArchiveJaltaroDB))
				{
				panel = dockPanelJaltaro;
				}
			else if (arch.archType == typeof(SmpArchiveLogDB))
				{
				panel = dockPanelLog;
				}
			else if (arch.archType == typeof(SmpArchivePmaxDB))
				{
				panel = dockPanelPmax;
				}
			else if (arch.archType == typeof(SmpArchivePQEventDB))
				{
				panel = dockPanelPQEvents;
				}
			else if (arch.archType == typeof(SmpArchivePqEventTrendArchiveDB))
				{
				panel = dockPanelPQHalfWaves;
				}
			else if (arch.archType == typeof(SmpArchivePQMainDB))
				{
				panel = dockPanelPQMain;
				}
			else if (arch.archType == typeof(SmpArchivePqOscilogramDB))
				{
				panel = dockPanelPQWave;
				}
			else if (arch.archType == typeof(SmpArchiveHDODB))
				{
				panel = dockPanelHDO;
				}
			else if (arch.archType == typeof(SmpArchiveRawDataDB))
				{
				panel = dockPanelRawWave;
				}
			else if (arch.archType == typeof(SmpArchiveSMProfileRecDB))
				{
				panel = dockPanelProfil;
				// The profile panel gets true only for ArchNum 1; any other number shows it with
				// false.
				panelMProfile.ShowProfile(arch.ArchNum == 1);
				}
			else if (arch.archType == typeof(PA33ArchivedActDataDB))
				{
				panel = dockPanelPA33;
				}
			else if (arch.archType == typeof(SmlmnAllActDataDB))
				{
				panel = dockPanelSML;
				}
			else if (arch.archType == typeof(NovStateDB))
				{
				panel = dockPanelNovar;
				}
			else if (arch.archType == typeof(SmyzJaltaroActDataDB))
				{
				panel = dockPanelSMZJaltaro;
				}
			else if (arch.archType == typeof(NRCstatusDB))
			{
				panel = dockPanelNRC;
			}
			else if (arch.archType == typeof(SMCActDataDB))
				{
				panel = dockPanelSMD;
				}
			else if (arch.archType == typeof(SmyzArchiveDataDB))
				{
				// ArchNum 0 opens the main panel; every other number opens the profile panel.
				// Example: ArchNum 2 opens dockPanelSMZMProflie with ShowProfile(false).
				if (arch.ArchNum == 0)
					{
					panel = dockPanelSMZMain;
					}
				else
					{
					panel = dockPanelSMZMProflie;
					panelSMZMProfile.ShowProfile(arch.ArchNum == 1);
					}
				}

			// The hosted panel is expected as the first child of the first child. If the dock
			// panel is empty or hosts another control, columns and filter are left untouched but
			// the panel is still shown.
			if (panel != null && panel.Controls.Count > 0 && panel.Controls[0].Controls.Count > 0 && panel.Controls[0].Controls[0] is PanelWithDataNavig)
				{
				var tmpPanel = panel.Controls[0].Controls[0] as PanelWithDataNavig;
				// A column reset takes precedence, and curves are ignored when it is requested;
				// the reset only runs when some grid columns are hidden.
				if (resetColumns)
					{
					var gv = tmpPanel.dataNavigator1.grid.MainView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView;
					if (gv.VisibleColumns.Count != gv.Columns.Count)
						{
						tmpPanel.OnResetButton(null, null);
						}
					}
				else if (curves != null)
					{
					tmpPanel.ShowColumnsByCurves(curves, arch);
					}
				// A table opened without curves lists all its rows: the filter of an earlier
				// Table of Selected Values does not stay on it.
				if (curves == null && tmpPanel is PanelUni)
					{
					(tmpPanel as PanelUni).SetFilter(null);
					}
				}
			// When the dock manager's form is nested inside another control, that form's
			// grandparent is shown first if it is a DockPanel, so the target opens inside a
			// visible outer panel.
			if (panel != null && panel.DockManager != null && panel.DockManager.Form != null && panel.DockManager.Form.Parent != null)
				{
				var parentPanel = panel.DockManager.Form.Parent.Parent as DockPanel;
				if (parentPanel != null)
					{
					parentPanel.Show();
					}

				}
			if (panel != null)
				{
				panel.Show();
				}
			}

		/// <summary>
		/// Follows the same archive numbers as the Uni branch of ShowDockPanelByArch but returns
		/// the hosted PanelUni. Numbers 11, 15, 17 and any number without a case give null.
		/// </summary>
		public PanelUni GetUniPanelByArch(byte arch)
			{
			switch (arch)
				{
				case 0:
					return panelUni;
				case 1:
					return panelUniSprofile;
				case 2:
					return panelUniMprofile;
				case 3:
					return panelUniLog;
				case 4:
					return panelUniPQMain;
				case 5:
					return panelUniPQEvent;
				case 6:
					return panelUniJaltaro;
				case 11:
					return null;
				case 14:
					return panelUniHistogram;
				case 15:
					return null;
				case 16:
					return panelUniELog;
				case 17:
					return null;
				case 19:
					return panelUniMaxMin;
				}
			return null;
			}

		/// <summary>
		/// Builds the window title and status caption. Without a record, the title is DefaultText
		/// when SourceText is empty, otherwise SourceText, with "*" in front for a file source with
		/// unsaved changes. Example: record text "X", source "S", unsaved file gives "X - *S".
		/// </summary>
		public void SetMeasureTxt(SmpMeasNameDB record)
			{
			if (record == null)
				{
				Text = string.IsNullOrEmpty(SourceText) ? DefaultText : (dataSource is FileDataSource && dataSource.UnsavedChanges ? "*" + SourceText : SourceText);
				barStaticItem1.Caption = null;
				return;
				}
			Text = record.RecordAndObject + (dataSource is FileDataSource && dataSource.UnsavedChanges ? " - *" : " - ") + SourceText;
			barStaticItem1.Caption = GlobalTR.SelectedRecord + ": " + record.MeasurementPathFull;
			}

		/// <summary>
		/// Set by MainForm_Activated and cleared by MainForm_Deactivate.
		/// </summary>
		public bool IsActivated
			{
			get
				{
				return _IsActivated;
				}
			}

		public DefaultLookAndFeel defaultLookAndFeel
			{
			get
				{
				return defaultLookAndFeel1;
				}
			}

		private void MainForm_Load(object sender, EventArgs e)
			{
			}

		/// <summary>
		/// The start-up order matters: panel layout, controls, formats and associations are set
		/// before the view and the dashboard are shown. The labelled SystemInfo.StopW checkpoints
		/// bracket each stage, and EndStopW closes them before drawing resumes.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
			{
			SystemInfo.StopW("Show Start");
			// The saved layout is restored only when SavePanelsToMemory returns true.
			if (SavePanelsToMemory())
				{
				restorePanels();
				}
			SystemInfo.StopW("Restore Panels");
			AddPanelsControls();
			GridFunctions.SetEnergyFormat(setup.JaltaroFormat);
			panelArcJaltaro.SetFormat();
			SystemInfo.StopW("Set Panels");
			SetPanelsAssociation();
			setView();
			GuiHelper.AutoUnderLine(EnvisMainMenu);
			SetPanels(null, false);
			if (dockPanelTree.Visibility == DockVisibility.Visible)
				{
				dockPanelTree.Show();
				}
			dockPanelDashboard.Show();

			Activate();

			// Cancellation is requested only once the window is fully set up and activated.
			bwMain.CancelAsync();
			AssociateCea();
			bool ok = ProccedParameters();

			SystemInfo.EndStopW();
			ResumeDrawing();

			// Connects automatically only when setup.AutoConnectDB is on and the command line
			// opened neither a file nor a database. int.MinValue is the same record id that
			// ProccedParameters uses when RECID: is absent.
			if (setup.AutoConnectDB && !ok)
				{
				DBReConnect(null, null, null, null, true, int.MinValue, null, null, null);
				}
			}

		/// <summary>
		/// Returns true only if a file or database was opened. Each later argument with the same
		/// prefix overwrites an earlier one, and SERVER:/DB: take precedence over FILE:. Any
		/// exception is logged and the method returns false.
		/// </summary>
		private bool ProccedParameters()
			{
			try
				{
				// A first argument that is not an existing path falls through to prefix parsing
				// below.
				if (parameters != null && parameters.Length > 0 && File.Exists(parameters[0]))    //Otevreni souboru zadaneho jako parametr
					{
					OpenFileI(parameters[0]);
					return true;
					}
				string server = null;
				string db = null;
				string uid = null;
				string pwd = null;
				string euid = null;
				string epwd = null;
				string tmp;
				int recId = int.MinValue;
				string file = null;
				foreach (string par in parameters)
					{
					// Prefixes are matched with case-sensitive StartsWith. "EPASSWORD:x" does not
					// start with "PASSWORD:", so the check order never mixes the two; likewise
					// "REPORT" is an exact match and "REPORT:x" falls to the prefix test.
					if (GetPar("SERVER:", par, out tmp))
						{
						server = tmp;
						continue;
						}
					if (GetPar("DB:", par, out tmp))
						{
						db = tmp;
						continue;
						}
					if (GetPar("PASSWORD:", par, out tmp))
						{
						pwd = tmp;
						continue;
						}
					if (GetPar("USER:", par, out tmp))
						{
						uid = tmp;
						continue;
						}
					if (GetPar("EPASSWORD:", par, out tmp))
						{
						epwd = tmp;
						continue;
						}
					if (GetPar("EUSER:", par, out tmp))
						{
						euid = tmp;
						continue;
						}
					if (GetPar("RECID:", par, out tmp))
						{
						// A RECID: value that is not a number makes TryParse set recId to 0, not
						// int.MinValue.
						int.TryParse(tmp, out recId);
						continue;
						}
					if (GetPar("FILE:", par, out tmp))
						{
						file = tmp;
						continue;
						}
					if (par == "REPORT")
						{
						// The report flags are set even if no source ends up being opened.
						ReportMode = true;
						continue;
						}
					if (GetPar("REPORT:", par, out tmp))
						{
						ReportParam = tmp;
						continue;
						}
					}

				// Both SERVER: and DB: are required; user and password may stay null.
				if (server != null && db != null)
					{
					DBReConnect(server, db, uid, pwd, true, recId, null, euid, epwd);
					return true;
					}
				if (file != null)
					{
					OpenFileI(file);
					return true;
					}
				}
			catch (Exception ex)
				{
				log.Error("Error while procced parameters", ex);
				}
			return false;
			}

		/// <summary>
		/// Returns the remainder after the prefix. Example: "DB:Main" with prefix "DB:" gives
		/// "Main" and true; a bare "DB:" gives an empty string and true.
		/// </summary>
		private static bool GetPar(string name, string par, out string ret)
			{
			if (par.StartsWith(name))
				{
				var l = name.Length;
				ret = par.Substring(l, par.Length - l);
				return true;
				}
			ret = null;
			return false;
			}

		/// <summary>
		/// Pride clickove logovani do vsech Forms
		/// </summary>
		private void ClickLoggerInit()
			{
			// The count covers every nested control reached through Controls, not the form itself.
			int cnt = 0;
			AddItem(this, ref cnt);
			log.Debug($"Click on {cnt} items is Logged.");
			}

		/// <summary>
		/// Recurses depth-first through the control tree and subscribes each control. Controls
		/// added later are not hooked, and a second call subscribes them again, so each click would
		/// be logged twice.
		/// </summary>
		private void AddItem(Control c, ref int cnt)
			{
			foreach (Control item in c.Controls)
				{
				item.MouseClick += new MouseEventHandler(item_MouseClick);
				cnt++;
				AddItem(item, ref cnt);
				}
			}

		private void item_MouseClick(object sender, MouseEventArgs e)
			{
			// Senders that are not Controls are logged through ToString only.
			if (!(sender is Control item))
				{
				log.Debug($"Click on Item: {sender.ToString()}");
				return;
				}
			log.Debug($"Click on Item: {item.Name}/{item.Text}/{item.GetType().ToString()}, Position:{e.Location.ToString()}");
			}

		/// <summary>
		/// Logs every bar item click; an item with an empty name is logged as "---".
		/// </summary>
		private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
			{
			BarItem item = e.Item;
			var name = item.Name;
			if (string.IsNullOrEmpty(name))
				{
				name= "---";
				}
			log.Debug($"Item: {item.Caption}[{name}]");
			}

		/// <summary>
		/// SetupForm.Restart is cleared first. Only when SaveChanges returns true is IsClosing set,
		/// the data source cleared and closed, leftover panels killed and the layout saved;
		/// otherwise closing is cancelled.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
			{
			QUADETOR.GUILib.SetupForm.Restart = false;

			if (SaveChanges())
				{
				IsClosing = true;
				ClearDataSource();
				if (dataSource != null)
					{
					dataSource.Close();
					}
				KillZombiesPanels();
				SavePanels();
				}
			else
				{
				e.Cancel = true;
				}
			}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
			{
			PanelWithDataNavig.SavePanels();

			if (wRecent != null)
				{
				wRecent.Stop();
				wRecent.Dispose();
				wRecent = null;
				}

			// Writes one character per button, with "1" for a pressed or null entry. Example:
			// pressed, null, released gives "110".
			if (Buttons != null)
				{
				string s = "";
				for (int i = 0; i < Buttons.Length; i++)
					{
					s += Buttons[i] == null || Buttons[i].Down ? "1" : "0";
					}
				RegENVIS.writeString("Buttons", s);
				}
			SaveSize();
			// The UnexpectedClose entry is emptied only on this normal close path.
			RegENVIS.writeString("UnexpectedClose", "");
			RegENVIS.writeString("Comments", "UserName", _TicketAutor);
			LogFnc.LogFinish();
			}

		private void MainForm_Activated(object sender, EventArgs e)
			{
			_IsActivated = true;
			}

		private void MainForm_Deactivate(object sender, EventArgs e)
			{
			_IsActivated = false;
			}

		private void MainForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
			{
			}

		/// <summary>
		/// Ctrl chords drive the debug word and panel navigation, and any key without Ctrl resets
		/// the debug counter.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
			{
			if (e.Control)
				{
				var str = e.KeyCode.ToString();
				// The Ctrl-chord "DEBUG" is typed one letter at a time; debugLettersTyped counts the letters
				// matched so far and must stay below 5 so it can index the word. A
				// single-character key name is needed because names like "Tab" or "F4" are longer
				// and must not count as letters.
				if (str != null && str.Length == 1 && "DEBUG"[debugLettersTyped] == str[0])
					{
					debugLettersTyped++;
					// After the fifth letter the debug menu flips between shown and hidden, and
					// UniDataStore.IsDebug follows it; debugLettersTyped goes back to 0 so typing the word again
					// flips it back.
					if (debugLettersTyped >= 5)
						{
						var vis = barSubItemDebug.Visibility != BarItemVisibility.Always;
						barSubItemDebug.Visibility = vis ? BarItemVisibility.Always : BarItemVisibility.Never;
						UniDataStore.IsDebug = vis;
						debugLettersTyped = 0;
						}
					}
				else
					{
					debugLettersTyped = 0;
					}
				switch (e.KeyCode)
					{
					case Keys.Tab:
						// Ctrl+Shift+Tab passes true and moves in the other direction.
						MoveToNextPanel(e.Shift);
						break;

					case Keys.F4:
						ClosePanel();
						// Marking the key handled keeps Ctrl+F4 from also reaching other handlers.
						e.Handled = true;
						break;
					}
				}
			else
				{
				debugLettersTyped = 0;
				}
			// This switch is outside the Ctrl branch, so F5–F10 open reports whether or not Ctrl
			// is held; Ctrl+F5 also opens the last report.
			switch (e.KeyCode)
				{
				case Keys.F5:
					panelTree.OpenLastReport();
					break;

				case Keys.F6:
					panelTree.OpenDefaultReport(Config.Report.Overall);
					break;

				case Keys.F7:
					panelTree.OpenDefaultReport(Config.Report.SlowVariations);
					break;

				case Keys.F8:
					panelTree.OpenDefaultReport(Config.Report.Flicker);
					break;

				case Keys.F9:
					panelTree.OpenDefaultReport(Config.Report.DipOccurs);
					break;
				
				case Keys.F10:
					panelTree.OpenDefaultReport(Config.Report.MaxUnbalance);
					break;
				}
			}

		#region Ridici polozky menu a toolbaru

		private void bBAbout_ItemClick(object sender, ItemClickEventArgs e)
			{
			showAboutDialog();
			}

		private void bBConnectDatabase_ItemClick(object sender, ItemClickEventArgs e)
			{
			DBReConnect(null, null, null, null, false, int.MinValue, null, null, null);
			}

		/// <summary>
		/// For a database source, the current server, database and user are written to the "DS"
		/// registry section before runDaq. The last device URL of the selected identification is
		/// added as a quoted -DEVURL argument, after a reload from the database. Example: URLs [a,
		/// b] give extData ' -DEVURL:"b"'.
		/// </summary>
		private void bBRunDaq_ItemClick(object sender, ItemClickEventArgs e)
			{
			string extData = "";
			bool isDB = dataSource is DBDataSource;
			if (isDB)
				{//zjistit link pro DAQ podle aktualniho objektu v DB
				RegENVIS.writeString("DS", "lastSqlServerInstance", DataLayerHelper.serverName);
				RegENVIS.writeString("DS", "lastSqlDatabaseName", DataLayerHelper.databaseName);
				RegENVIS.writeString("DS", "lastSqlUserName", DataLayerHelper.userId);
				}
			SmpIdentifyDB idf = panelDataNavig.IdentifySelected;
			if (idf != null)
				{
				if (isDB)
					{
					idf.deviceUrl.Reload();
					}
				if (idf.deviceUrl.Count > 0)
					{
					extData += " -DEVURL:\"" + idf.deviceUrl[idf.deviceUrl.Count - 1].key.deviceUrl + "\"";
					}
				}
			runDaq(extData);
			}

		#endregion Ridici polozky menu a toolbaru
		}
	}
