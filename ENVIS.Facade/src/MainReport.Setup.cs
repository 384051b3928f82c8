/*
 * Turns the choices made in the report setup form into report settings, stores them in the
 * registry and starts building the report on a background worker behind a progress window.
 * FinishReport copies the form state into fields through Init2, writes those fields and form
 * controls to the registry, and then runs bw_DoWorkShow or bw_DoWork. The bwInit pair loads
 * archive information on a worker thread and then checks whether any data was found. A second
 * constructor skips the form: it runs an external executable and waits for it to exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

using log4net;
using DevExpress.XtraBars.Docking;

namespace ENVIS.Facade
{
	using ENVIS.Model;
	using QUADETOR.GUILib;
	using QUADETOR.GUILib.TT.Reports;
	using QUADETOR.Structures;
	using QUADETOR.Structures.SMP;
	using QUADETOR.Types;
using ReportInterval = QUADETOR.Structures.ReportInterval;

	public partial class MainReport:IDisposable {
		
		/// <summary>
		/// Ends the setup step. With the setting panel shown, a cancelled form (OK false) is
		/// disposed and nothing else happens. A confirmed form has its values copied and saved, and
		/// is disposed before the worker starts. Without the panel, the form is handed to bw_DoWork
		/// as its argument.
		/// </summary>
		public void FinishReport() {
			MainInputForm eif = this.SettingForm;
			
			if(ShowSettingPanel)
			{
				// [save wizard input for later tunning]
				if(eif.OK) {
	   				// Must run before the registry writes below. Many of the saved values
	   				// (PQinterval, Archives*, StatA*, Harm*, Show3Phase and more) are read from
	   				// the fields Init2 fills, not from the form controls.
	   				Init2(eif);
					// * Header
					QUADETOR.Lib.RegENVIS.writeString("Reports", "HeaderText", eif.tHeaderText.Text);
					QUADETOR.Lib.RegENVIS.writeString("Reports", "HeaderSubtitle", eif.teHeaderSubtitle.Text);
					QUADETOR.Lib.RegENVIS.writeString("Reports", "HeaderName", eif.meHeaderName.Text);
					QUADETOR.Lib.RegENVIS.writeString("Reports", "HeaderDescription",  eif.mHeaderDescription.Text);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "HeaderCreationTime", eif.chkHeaderCreationTime.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "HeaderDataSource", eif.chkHeaderDataSource.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "HeaderTimeInterval", eif.chkHeaderInterval .Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "Abbreviations", eif.chkAbbreviations.Checked ? 1 : 0);

					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQinterval", PQinterval);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQsource", eif.cPQDataSource.SelectedIndex);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQconf", eif.cPQconfig.Checked?1:0);
					// Encodes the harmonics display choice as 0 for none, 2 for non-compliant only
					// and 1 otherwise. Init2 uses the same encoding for PQHarmonicsShow.
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQharmShow", eif.rPQNone.Checked ? 0 : eif.rPQNonCompliant.Checked ? 2 : 1);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQShowDescription",  eif.cPQShowDescription.Checked?1:0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQShowDISDIP",  eif.cbShowDISDIP.Checked?1:0);
					QUADETOR.Lib.RegENVIS.writeString("Reports", "PQZeroValue", eif.cbDISDIPZero.Text);
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQEmptyDISDIP",  eif.chkShowZeroDD.Checked?1:0);
					// Combines the checked flag values with bitwise OR. For example, checked
					// values 1 and 4 give 5, and nothing checked gives 0.
					int pqFlags = 0;
					foreach(var o in eif.chkPQFlags.Items.GetCheckedValues()){
						pqFlags|=(int)o;
					}
					QUADETOR.Lib.RegENVIS.writeInt("Reports", "PQFlags",  pqFlags);
				
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Graphs", ArchivesGraph ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Table",  ArchivesTable ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Summary",  ArchivesSummary ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Details",  ArchivesDetails ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Explanatory",  Explanatory ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "DeviceImages",  DeviceImages ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "SummaryInterval",  ArchivesSummaryInterval ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "DetailInterval",  ArchivesDetailInterval ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Configs", Configs ? 1 : 0);
					// With ShowAll, Init2 forces ShowArchives to true, so skipping the write keeps
					// the user's stored choice from being overwritten by that forced value.
					if(!eif.ShowAll)
						QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", "Show", ShowArchives ? 1 : 0);

					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "Current", StatACurrent ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "Other", StatAOther ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "Power", StatAPower ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "Voltage", StatAVoltage ? 1 : 0);
                    QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "AC", StatAAC ? 1 : 0);
                    QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "DC", StatADC ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "HarmEnabled", HarmEnabled ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "HarmSude", HarmSude ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "HarmOrder", HarmOrder);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "HarmInterharm", HarmInterharm ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\StatAnalysis", "SHarmEnabled", SHarmEnabled ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeStringArray("Reports\\StatAnalysis", "Plugs", StatsPlugs);

					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "SumGraphs", eif.cJaltaroGraphs.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "SumTables",  eif.cJaltaroDetails.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "Graphs", eif.cElmDetailGraph.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "Details",  eif.cElmDetailTable.Checked ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt( "Reports\\Jaltaro", "MaxRow", (int)eif.sedit_MaxRow.Value);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "DS", eif.rgJaltaroDS.SelectedIndex);

					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "Show3Phase", Show3Phase ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "ShowTariffs", ShowTariffs ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "ShowPhases", ShowPhases ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "ShowActiveEnergy", ShowActiveEnergy ? 1 : 0);
					QUADETOR.Lib.RegENVIS.writeInt("Reports\\Jaltaro", "ShowReactiveEnergy", ShowReactiveEnergy ? 1 : 0);

					// * Page Selections from first sheet for quick setup is not available
					if(index == 0 && !eif.ShowAll) {
						// Page selections are stored only when index is 0 and ShowAll is off. The
						// same condition is passed to each plugin's Save below.
						QUADETOR.Lib.RegENVIS.writeInt("Reports", "ShowMain", ShowMain ? 1 : 0);
						QUADETOR.Lib.RegENVIS.writeInt("Reports", "ShowJaltaro",  ShowJaltaro ? 1 : 0);
						QUADETOR.Lib.RegENVIS.writeInt("Reports", "ShowPQ", ShowPQ ? 1 : 0);
						QUADETOR.Lib.RegENVIS.writeInt("Reports", "HeaderCreate", HeaderCreate ? 1 : 0);
					}

					// Each plugin saves in its own try block. A failure is only logged, so the
					// remaining plugins and the archive saving still run.
					foreach(IReportPlugin plug in plugins)
					{
						try
						{
							plug.SettingPanel.Save(index == 0 && !eif.ShowAll);
						}
							catch(Exception e)
						{
							log.Error("Error in ReportPlugin.Save()", e);
						}
					}
	
					// * Save selected archives
					foreach(SmpArchiveTypes arch in selArchives) {
						// Checked archives are written as 1 under their enum name and unchecked
						// ones as 0. Archives in any other check state keep whatever value the
						// registry already holds.
						QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", arch.ToString(), 1);
					}
					// * clear not selected
					foreach(SmpArchiveTypes arch in eif.GetSelectedArchives(CheckState.Unchecked)) {
						QUADETOR.Lib.RegENVIS.writeInt("Reports\\ArchivesOverview", arch.ToString(), 0);
					}

					// PercentileSet stays null unless Init2 has seen a PercSet[] as the grid's
					// data source.
					if(this.PercentileSet != null)
						foreach(SettingReport.PercSet ps in this.PercentileSet)
							ps.Save();
					eif.intervalPanel1.SaveToReg();	// interval dates save
					// All needed values are already in fields or the registry at this point, so
					// this branch passes no argument to the worker.
					eif.Dispose();

				} else {
					eif.Dispose();
					return;
				}
				this.pr = new FormProgress(global::Resources.GlobalTR.CreatingReport , new DoWorkEventHandler(bw_DoWorkShow), "");
			}
			else
				this.pr = new FormProgress(global::Resources.GlobalTR.CreatingReport , new DoWorkEventHandler(bw_DoWork), "");
			
			// The completion handler is attached before RunWorkerAsync so the completion event
			// cannot be missed.
			BackgroundWorker bw = pr.bw;
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			pr.countDown = 0;
			// Stop (or closing the window) cancels the work, which CreateReport checks between its
			// steps; the window stays until the work has stopped.
			pr.CLoseOnClose = false;
			pr.Show();
			
			// Sends an initial zero progress report with blank text, so the progress window shows
			// a first tick before the work begins.
			DownloadProgressSummary dps = new DownloadProgressSummary(0, null);
			dps.AdditionText = " ";
			bw.ReportProgress(0, dps);			// tick
			
			if (ShowSettingPanel) bw.RunWorkerAsync();
			else bw.RunWorkerAsync(eif);
		}

		#region backgroundworker
		/// <summary>
		/// Runs after bwInit_DoWork and acts only when its result is the setup form. It returns
		/// quietly if the form is closed or disposed, or if CancelWork is set. A null range means
		/// no archive data was found: the form is closed and a warning is shown. Otherwise the
		/// marquee stops and ReportSetupInitialized is raised with null event arguments.
		/// </summary>
		void bwInit_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

			// check if data are available only if wizard shown
			if(e.Result is MainInputForm) {
				MainInputForm eif = e.Result as MainInputForm;
				if(eif.isClosed || CancelWork || eif.IsDisposed)
					return;
				
				if(range == null) {
					eif.Close();
					eif.Refresh();
					ShowMessageNoData();
					return;
				}
				eif.Marquee(false);
				if (ReportSetupInitialized != null) ReportSetupInitialized(this, null);
			}
		}
		
		/// <summary>
		/// Runs on the worker thread. It fills range through the interval panel, using the data
		/// store's GetRows and GetRowsCount as callbacks, and returns the form as the result for
		/// the completion handler to check.
		/// </summary>
		void bwInit_DoWork(object sender, DoWorkEventArgs e) {
			MainInputForm eif = e.Argument as MainInputForm;
			this.range = eif.intervalPanel1.ReadArchiveInfo(list, null, session, null, this.DS.DataStore, new QUADETOR.GUILib.ArchivesContentGraph.GetRows(this.DS.GetRows), new QUADETOR.GUILib.ArchivesContentGraph.GetRowsCount(this.DS.GetRowsCount));
			e.Result = eif;
		}
		#endregion

	

		#region data
		/// <summary>
		/// Uses the SettingForm property as the source form.
		/// </summary>
		public void Init2() {
			Init2(SettingForm);
		}

		/// <summary>
		/// Copies the current form state into the report's fields without touching the registry.
		/// FinishReport relies on it before saving, and report creation reads these fields.
		/// </summary>
		public void Init2(MainInputForm eif) {
			IntervalSetting isSet = eif.intervalPanel1.setting;
			timeStart = isSet.DateFromR;		// precise
			timeEnd = isSet.DateToR;
			
			// ShowAll turns on all five sections. Otherwise each section follows whether its tab
			// is checked.
			if(eif.ShowAll) {
				ShowMain = true;
				ShowJaltaro = true;
				ShowPQ = true;
				ShowArchives = true;
				HeaderCreate = true;
			} else {
				// * processed tabs
				ShowMain = eif.IsPageChecked(eif.xtraTabStatAnalysis, false);
				ShowJaltaro = eif.IsPageChecked(eif.xtraTabEnergy, false);
				ShowPQ = eif.IsPageChecked(eif.xtraTabPQSet, false);
				ShowArchives = eif.IsPageChecked(eif.xtraTabArchiveOverview, false);
				HeaderCreate = eif.IsPageChecked(eif.xtraTabHeader, false);
			}

			JaltaroSumGraphs = eif.cJaltaroGraphs.Checked;			// Jaltaro
			JaltaroSumTables = eif.cJaltaroDetails.Checked;
			JaltaroGraphs = eif.cElmDetailGraph.Checked;
			JaltaroTables = eif.cElmDetailTable.Checked;
			JaltaroDS = eif.rgJaltaroDS.SelectedIndex;
			MaxRow = (int) eif.sedit_MaxRow.Value;

			HeaderText = eif.tHeaderText.Text;							// * Header
			HeaderSubtitle = eif.teHeaderSubtitle.Text;
			HeaderReporter = eif.meHeaderName.Text;
			HeaderDescription = eif.mHeaderDescription.Text;
			HeaderCreationTime = eif.chkHeaderCreationTime.Checked;
			HeaderDataSource = eif.chkHeaderDataSource.Checked;
			HeaderTimeInterval = eif.chkHeaderInterval.Checked;
			Abbreviations = eif.chkAbbreviations.Checked;

			PQinterval = (int)eif.sePQtimeInterval.Value;
			PQsource = eif.cPQDataSource.SelectedIndex; 				// PQdata
			UsePQConfig = eif.cPQconfig.Checked;
			pqConf = eif.setting.pqSet.userSetting;
			// Same encoding as the registry value PQharmShow: 0 none, 2 non-compliant, 1
			// otherwise.
			PQHarmonicsShow = eif.rPQNone.Checked ? 0 : eif.rPQNonCompliant.Checked ? 2 : 1;
			PQShowDescription = eif.cPQShowDescription.Checked;
			PQShowDISDIP = eif.cbShowDISDIP.Checked;
			PQZeroValue = eif.cbDISDIPZero.Text;
			PQEmptyDISDIP = eif.chkShowZeroDD.Checked;

			// * percentil set
			SettingReport.PercSet[] ps = eif.gridPercentil.DataSource as SettingReport.PercSet[];
			// When the grid's data source is not a PercSet[], the previous PercentileSet is kept.
			if(ps != null) {
				this.PercentileSet = ps;
			}		

			int pqFlags = 0;
			foreach(var o in eif.chkPQFlags.Items.GetCheckedValues()){
				pqFlags|=(int)o;
			}
			PQFlags = pqFlags;
			
			ArchivesGraph = eif.chkArchivesGraphs.Checked;
			ArchivesTable = eif.chkArchivesTable.Checked;
			ArchivesSummary = eif.chkSummary.Checked;
			ArchivesDetails = eif.chkDetails.Checked;
			Explanatory = eif.chkExplanatoryNotes.Checked;
			DeviceImages = eif.chkDeviceImages.Checked;
			ArchivesSummaryInterval = eif.chkSummaryAllIntervals.Checked;
			ArchivesDetailInterval = eif.chkDetailsIntervals.Checked;
			Configs = eif.chkConfigs.Checked;
			
			StatACurrent = eif.chkStatACurrent.Checked;
			StatAOther = eif.chkStatAOther.Checked;
			StatAPower = eif.chkStatAPower.Checked;
			StatAVoltage = eif.chkStatAVoltage.Checked;
			StatAAC = eif.chkStatAAC.Checked;
            StatADC = eif.chkStatADC.Checked;
            List<string> l= new List<string>();
			foreach(DevExpress.XtraEditors.Controls.CheckedListBoxItem s in eif.chkPlugins.CheckedItems){
				// Stores the str of each checked plugin item, in the order CheckedItems returns
				// them.
				l.Add((s.Value as MainInputForm.StringLocal).str);
			} 
			StatsPlugs = l.ToArray();

			selArchives = eif.GetSelectedArchives(CheckState.Checked);
			
			HarmEnabled = eif.chkHarmEnabled.Checked;
			HarmSude = eif.chkHarmSude.Checked;
			HarmOrder = eif.cmbHarmOrder.SelectedIndex;
			HarmInterharm = eif.chkHarmInterharm.Checked;
			SHarmEnabled = eif.chkSupraharmonics.Checked;

			// The items are read by position: items 0, 1 and 2 of chkBoxType and items 0 and 1 of
			// chkBoxEnergy. A missing item counts as unchecked; for example, with only two type
			// items, ShowPhases is false.
			Show3Phase = eif.chkBoxType.Items.Count > 0  ? eif.chkBoxType.Items[0].CheckState == CheckState.Checked : false;
			ShowTariffs = eif.chkBoxType.Items.Count > 1 ? eif.chkBoxType.Items[1].CheckState == CheckState.Checked : false;
			ShowPhases = eif.chkBoxType.Items.Count > 2 ? eif.chkBoxType.Items[2].CheckState == CheckState.Checked : false;
			ShowActiveEnergy = eif.chkBoxEnergy.Items.Count > 0  ? eif.chkBoxEnergy.Items[0].CheckState == CheckState.Checked : false;
			ShowReactiveEnergy = eif.chkBoxEnergy.Items.Count > 1 ? eif.chkBoxEnergy.Items[1].CheckState == CheckState.Checked : false;

			// * plugins tabs	
			if(plugins != null) { 
				// Plugins without a setting panel are skipped. A panel without a parent tab keeps
				// its Enabled value. Otherwise Enabled follows ShowAll or the tab's checked state.
				// Errors are logged per plugin.
				foreach(IReportPlugin plug in plugins) { 
					try
					{
						if (plug.SettingPanel == null)
							continue;

						if (plug.SettingPanel.parentTab != null)
							plug.SettingPanel.setting.Enabled = eif.ShowAll ? true : eif.IsPageChecked(plug.SettingPanel.parentTab, false);
					}
					catch(Exception e)
					{
						log.Error("Error in Report plugin!", e);
					}
				}
			}

			// Builds F from the culture's full date-time pattern by dropping day names, shortening
			// month names to MM and removing fraction digits. For example, "dddd, MMMM d, yyyy
			// h:mm:ss tt" becomes " MM d, yyyy h:mm:ss tt", with a leading space left over.
			F = cc.DateTimeFormat.FullDateTimePattern;		// * fix time format
			F = F.Replace("dddd,", "").Replace("ddd,", "").Replace("MMMM,", "MM,");
			F = F.Replace("dddd", "").Replace("ddd", "").Replace("MMMM", "MM");
			F = F.Replace(".f", "").Replace("f", "");
			
			// Divides the report by the chosen division only when division is enabled. Otherwise
			// the whole range is one interval.
			Interval = eif.intervalPanel1.setting.DivisionEnabled ? eif.intervalPanel1.setting.Division : ReportInterval.AllData;
		}
		
		/// <summary>
		/// The message box is owned by DM.Form when DM is set, and has no owner otherwise.
		/// </summary>
		private void ShowMessageNoData() {
			QUADETOR.GUILib.AdvancedMessageBox.Show(DM!=null?DM.Form:null, global::Resources.GlobalTR.ThereAreNoMainArchiveData, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}
		
		// * help
		public List<SmpArchiveTypes> GetArchives(List<SmpMeasNameDB> Records) {
			// Returns null for null or empty input. Otherwise it returns the union of archive
			// numbers across all records, in ascending order. For example, records holding
			// archives {0,2} and {2,5} give [0,2,5]. Archive numbers at or beyond
			// archiveNames.Length are ignored.
			List<SmpArchiveTypes> res = null;
			if(Records == null || Records.Count == 0)
				return null;
			
			bool [] flags = new bool[SmpArchiveBase.archiveNames.Length];		// false every value
			for(int j = 0; j < flags.Length; j++)
				flags[j] = false;
			
			// * look for whats in
			foreach(SmpMeasNameDB Rec in Records) {
				foreach(ArchDescriptionDB dbl in ArchDescriptionDB.GetArchiveList(Rec.identifyDB)) {
					if (dbl.ArchNum < flags.Length)
						flags[dbl.ArchNum] = true;
				}
			}

			res = new List<SmpArchiveTypes>();
			for(int j = 0; j < flags.Length; j++)
				if (flags[j])
					res.Add((SmpArchiveTypes) j);
			return res;
		}

		#endregion
		
		#region constructor

		// Empty report constructor
		public MainReport(string erExe, string erName,  string erFile, string erArgs, DockManager DM) {
			// This constructor starts work at once. The fields are set first because
			// bw_DoWorkEREPORTER reads erExe and erArgs, and waits for erFile.
			this.erExe = erExe;
			this.erFile = erFile;
			this.erArgs = erArgs;
			this.erName = erName;
			
			// **** start working process
			this.DM = DM;
			
			
			// ** no choosing of wizards -> direct progress
			this.pr = new FormProgress(global::Resources.GlobalTR.CreatingReport , new DoWorkEventHandler(bw_DoWorkEREPORTER), "");
			
			// As in FinishReport, the completion handler is attached and a first progress tick is
			// sent before the worker starts.
			BackgroundWorker bw = pr.bw;
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			pr.countDown = 0;
			pr.Show();
			
			DownloadProgressSummary dps = new DownloadProgressSummary(0, null);
			dps.AdditionText = " ";
			bw.ReportProgress(0, dps);			// tick
			bw.RunWorkerAsync();	
		}

		/// <summary>
		/// Starts erExe with erArgs and no window, then polls it. If the process exits, the result
		/// is its exit code. If the polling runs out, the result is 2.
		/// </summary>
		private void bw_DoWorkEREPORTER(object sender, DoWorkEventArgs e)
		{
			// Start the process with the info we specified.
            Process exeProcess = new Process();

			// set process
			exeProcess.StartInfo = new ProcessStartInfo(this.erExe,this.erArgs);
			exeProcess.StartInfo.CreateNoWindow = true;
			exeProcess.StartInfo.UseShellExecute = false;

			// start process
			exeProcess.Start();

			// This is a count of polling rounds, not milliseconds. With the 10 ms sleep below,
			// 60000 rounds take at least about 600 seconds.
			int howLongWait = 60000;
			for (int i = 0; i < howLongWait; i++)
			{
				if (exeProcess.HasExited)
				{
                    e.Result = exeProcess.ExitCode;
					// Gives the output file up to 100 checks 10 ms apart, about one second, to
					// appear. The method returns the exit code whether or not the file shows up.
					for (int j = 0; j < 100; j++)
					{
                        if (File.Exists(erFile))
							break;
						Thread.Sleep(10);
					}
					
					return;
				}
								
				// The pending cancel is only read here; once the process is killed, the next HasExited check
				// ends the loop through the exit path, not the timeout path.
				if (((BackgroundWorker)sender).CancellationPending) //user abort
				{
					exeProcess.Kill();
				}

				Thread.Sleep(10);
			}

            // Reached only when the process is still running after every polling round.
            e.Result = 2;   // timeout
		}
		#endregion
	}
}
