/*
 * Computes energy totals for one measurement record over an interval the user picks, and shows
 * them in a banded grid with active (import/export) and reactive (inductive/capacitive) columns.
 * Create first checks that the record has profile data, builds a per-minute tariff table from the
 * device configuration for one archive type, then constructs and shows the form. The Calculate
 * button starts a BackgroundWorker that runs JaltaroCalculator, and the completion handler turns
 * its result into JALTAROData rows bound to the grid. NaN and infinity act as row markers that the
 * draw and display-text handlers render specially, while other values are scaled by Ediv and
 * formatted with EFormat.
 */
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using QUADETOR.GUILib;

using log4net;

namespace ENVIS.Facade
{
	public class EnergyForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Used only by the catch in BW_RunWorkerCompleted, to log calculation or result-handling
		/// errors.
		/// </summary>
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(EnergyForm));

		/// <summary>
		/// One grid row. The columns bind to these properties by FieldName: popis to the label
		/// column, and I, E, L, C to Import, Export, Inductive and Capacitive. All four NaN marks a
		/// feeder heading row, and negative infinity marks a quantity with no data.
		/// </summary>
		private class JALTAROData
		{
			public JALTAROData(string popis, double I, double E, double L, double C){ this.popis = popis; this.I = I; this.E = E; this.L = L; this.C = C; }
			public string popis { get; set; }
			public double I { get; set; }
			public double E { get; set; }
			public double L { get; set; }
			public double C { get; set; }
		}

		/// <summary>
		/// Display scaling: every nonzero value is divided by Ediv and formatted with EFormat, and
		/// Epref replaces the "!" in column headers. Example: a value of 1234567 with Ediv 1000 and
		/// EFormat "0.00" shows as "1234.57".
		/// </summary>
		private uint Ediv;
		private string Epref;
		private string EFormat;
		/// <summary>
		/// Set only by the seven-argument constructor. The calculation reads both record and DS.
		/// </summary>
		private SmpMeasNameDB record;
		private IDataSource DS;
		/// <summary>
		/// The device tariff table from Create, or null. It is kept so that unchecking the
		/// user-defined option can restore it.
		/// </summary>
		private byte[] DevTarifTable;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gridJaltaroTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView GridViewTotal;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn5;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndActive;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colImport;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colExport;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndReactive;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colInductive;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCapacitive;
		private System.ComponentModel.BackgroundWorker BW;
		private DevExpress.XtraEditors.SimpleButton sbClose;
		private DevExpress.XtraEditors.ProgressBarControl pb;
		private DevExpress.XtraEditors.LabelControl lblWarning;
		private System.Windows.Forms.PictureBox pbWarning;
		private DevExpress.XtraEditors.XtraUserControl MainPanel;
		private DevExpress.XtraBars.Docking.DockManager dockManager1;
		private DevExpress.XtraBars.Docking.DockPanel dpSetting;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
		private DevExpress.XtraEditors.SimpleButton btnCalculate;
		private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
		private DevExpress.XtraBars.Docking.DockPanel dpTariff;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
		private QUADETOR.GUILib.TariffControll tarifs;
		private DevExpress.XtraEditors.CheckEdit chkUserDefined;
		private QUADETOR.GUILib.IntervalPanel intervalPanel1;

		/// <summary>
		/// Must run before the constructor appends the unit templates, because those are appended
		/// to the translated captions and then copied into Tag.
		/// </summary>
		private void Translate()
		{
			this.Text = global::Resources.GlobalTR.CalculatedEnergy;
			bndActive.Caption = global::Resources.GlobalTR.ActiveEnergy;
			bndReactive.Caption = global::Resources.GlobalTR.ReactiveEnergy;
			btnCalculate.Text = global::Resources.GlobalTR.Calculate;
			colCapacitive.Caption = global::Resources.GlobalTR.Capacitive;
			colExport.Caption = global::Resources.GlobalTR.Export;
			colImport.Caption = global::Resources.GlobalTR.Import;
			colInductive.Caption = global::Resources.GlobalTR.Inductive;
			dpSetting.Text = global::Resources.GlobalTR.Setting;
			dpTariff.Text = global::Resources.GlobalTR.Tariffs;
			chkUserDefined.Properties.Caption = global::Resources.GlobalTR.UserDefinedTariffs;
			sbClose.Text = global::Resources.GlobalTR.Close;
		}

		/// <summary>
		/// Builds and translates the controls. The seven-argument constructor chains here first so
		/// that every control exists before it is used.
		/// </summary>
		public EnergyForm()
		{
			InitializeComponent();
			Translate();

			// Registry key under which intervalPanel1 loads and saves its interval. It must be set
			// before LoadFromReg in the other constructor.
			intervalPanel1.RegKey = "EnergyCalc";

			// The "!" is a placeholder for the unit prefix, which
			// GridViewTotal_CustomDrawColumnHeader fills in from Epref. Tag keeps the template
			// because Caption is overwritten with the replaced text on every draw.
			colImport.Caption += " [!Wh]";
			colImport.Tag = colImport.Caption;
			colExport.Caption += " [!Wh]"; 
			colExport.Tag = colExport.Caption;
			colInductive.Caption += " [!varh]";
			colInductive.Tag = colInductive.Caption;
			colCapacitive.Caption += " [!varh]"; 
			colCapacitive.Tag = colCapacitive.Caption;


			GridFunctions.SetGridViewProps(this.GridViewTotal);
		}


		/// <summary>
		/// Activates the settings tab of the tabbed container, so the interval panel rather than
		/// the tariff panel is in front when the form appears.
		/// </summary>
		private void EnergyForm_Shown(object sender, EventArgs e)
		{
			dpSetting.Show();
		}

		/// <summary>
		/// Stores the display settings and data source, then prepares the interval panel for this
		/// record's Sprof archive, using the session, data store and row-reading delegates taken
		/// from ds.
		/// </summary>
		public EnergyForm(SmpMeasNameDB record, IDataSource ds, DateRange selRange, byte[] tariffs, uint Ediv, string Epref, string EFormat):this()
		{
			this.Ediv = Ediv;
			this.Epref = Epref;
			this.EFormat = EFormat;
			this.Text = record.RecordAndObject;
			this.record = record;
			this.DS = ds;

			// Order matters: the registry interval is loaded first, then the archive info, and an
			// explicit range overrides both.
			intervalPanel1.LoadFromReg();

			intervalPanel1.ReadArchiveInfo(
				new List<SmpMeasNameDB>() { record },
				new List<SmpArchiveTypes>() { SmpArchiveTypes.Sprof },
				ds.DefaultSession,
				null,
				ds.DataStore,
				DS.GetRows, DS.GetRowsCount
			);

			// A null range keeps the interval loaded from the registry.
			if (selRange != null) intervalPanel1.SetInterval(selRange);

			DevTarifTable = tariffs;

			if (tariffs == null)
				dpTariff.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			else
				tarifs.SetTariffs(DevTarifTable);
		}


		/// <summary>
		/// Factory used to open the window: it validates, builds the tariff table, then shows the
		/// form as a modeless window owned by parent and returns it.
		/// </summary>
		public static EnergyForm Create(SmpMeasNameDB record, IDataSource ds, DateRange selRange, IWin32Window parent, uint Ediv, string Epref, string EFormat)
		{
			// Returns null, after a warning, when there is no record or no profile data. Callers
			// must handle a null form.
			if (record == null) { AdvancedMessageBox.Show(parent, global::Resources.GlobalTR.ThereIsNoDataToCalculateEnergy, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); return null; }
			// Description of the record's Sprof archive. Its archType decides below whether device
			// tariffs are read.
			ArchDescriptionDB desc = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.Sprof, record.identifyDB);

			// A null date range means the archive holds no profile data for this record.
			if (ds.GetDateRange(record, desc, record.Session) == null) { AdvancedMessageBox.Show(parent, global::Resources.GlobalTR.ThereIsNoDataToCalculateEnergy, global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); return null; }

			byte[] tariffs = null;
			// Only this archive type gets a device tariff table. Otherwise tariffs stays null and
			// the constructor hides the tariff panel.
			if (desc.archType == typeof(UniArchiveBase))
			{
				// One tariff number per minute of the day, 1440 in all; index 0 is the first
				// minute after midnight.
				tariffs = new byte[1440];
				// Takes the configuration valid at the end of the selected range. With no range,
				// or no configuration at that time, it retries with a date far in the future.
				UniConfig conf = (selRange == null) ? null : ds.DataStore.GetConf(record, selRange.DateMax, Session.DefaultSession);
				if (conf == null)
					conf = ds.DataStore.GetConf(record, new DateTime(9000, 1, 1), Session.DefaultSession);

				if (conf != null)
				{
					// Parses the stored configuration from its description and data bytes, then
					// reads the Elmeter item's tariff values, start minutes, end minutes and
					// default tariff (0 when absent).
					UniversalConfigs uniConfs = new UniversalConfigs();
					uniConfs.SetConfigDescription(new ByteArray(conf.Description.Data));
					uniConfs.SetConfigData(new ByteArray(conf.Data.Data));

					int elmCiID = uniConfs.GetConfIC("Elmeter");
					byte[] TrVal = uniConfs.GetValue<byte[]>(elmCiID, "Tr", null);
					int[] TrFrom = uniConfs.GetValue<int[]>(elmCiID, "TrFrom", null);
					int[] TrTo = uniConfs.GetValue<int[]>(elmCiID, "TrTo", null);
					byte TrDef = uniConfs.GetValue<byte>(elmCiID, "TrDef", 0);
					// If any of the three arrays is missing, the table stays all zeros, so every
					// minute gets tariff 0.
					if (TrVal != null && TrFrom != null && TrTo != null)
					{ // predpoklada se, šems je poøadí zhruba od rána
						byte tariff = 0;
						// The entry count comes from TrVal. TrFrom and TrTo are indexed with the
						// same count.
						int iTrs = TrVal.Length;
						for (int i = 0; i < 1440; i++)
						{
							tariff = TrDef;
							for (int tr = 0; tr < iTrs; tr++)
							{
								// The entries are taken to be ordered by start minute. The scan
								// stops at the first entry that is empty (From equals To) or
								// starts after this minute, and any later entries are never looked
								// at. Example: TrDef = 1 and a single entry 360..1320 with value 2
								// gives tariff 1 for minutes 0–359 and 1320–1439, and tariff 2 for
								// minutes 360–1319. The end minute is exclusive.
								if (TrFrom[tr] == TrTo[tr] || TrFrom[tr] > i) break;
								if (i >= TrFrom[tr] && i < TrTo[tr])
								{
									tariff = TrVal[tr];
									break;
								}
							}
							// Each minute keeps TrDef unless an entry matched it.
							tariffs[i] = tariff;
						}
					}
				}
			}

			EnergyForm retVal = new EnergyForm(
						record, ds, selRange,
						 tariffs, Ediv, Epref, EFormat
			);
			retVal.Show(parent);
			return retVal;
		}

		/// <summary>
		/// Builds the range from the interval panel's setting, adds it to the window title, and
		/// hands it to the worker as its argument.
		/// </summary>
		private void btnCalculate_Click(object sender, EventArgs e)
		{
			// The interval is saved before the calculation starts, so the next opening of the form
			// restores it.
			intervalPanel1.SaveToReg();

			dpSetting.HideSliding();
			// Resets the bar. BW_ProgressChanged moves it and may change its maximum during the
			// run.
			pb.Position = 0;
			pb.Visible = true;
			// The grid and settings stay disabled until BW_RunWorkerCompleted re-enables them,
			// which prevents a second run while one is busy.
			this.gridJaltaroTotal.Enabled = false;
			dpSetting.Enabled = false;
			IntervalSetting setting = intervalPanel1.setting;
			DateRange range = new DateRange(setting.DateFromR, setting.DateToR);
			this.Text = record.RecordAndObject + " " + range.ToLocal();
			this.BW.RunWorkerAsync(range);
		}

		/// <summary>
		/// Runs off the UI thread and only produces the calculator. All grid work happens in
		/// BW_RunWorkerCompleted, which reads it back from e.Result.
		/// </summary>
		private void BW_DoWork(object sender, DoWorkEventArgs e)
		{
			JaltaroCalculator el = new JaltaroCalculator();
			DateRange dr = e.Argument as DateRange;
			// Runs on the worker thread, so it uses its own new session rather than the form's
			// default one. The tariffs are read from the tariff control, which holds either the
			// device table or the user-defined one.
			el.Calculate(record, DS, dr, DS.NewSession() , sender as BackgroundWorker, null, tarifs.GetTariffs((byte)SmpArchiveTypes.Sprof));
			e.Result = el;
		}


		/// <summary>
		/// Adds one row from active (P) and reactive (Q) sums, using plus sums for import/inductive
		/// and minus sums for export/capacitive. A side with no data gets negative infinity, shown
		/// as "- -". When neither side has data, no row is added.
		/// </summary>
		private void AddRowST(string name, List<JALTAROData> data, JaltaroCalculator.SumPUni P, JaltaroCalculator.SumPUni Q)
		{
			if (P.ExistAny)
			{
				if (Q.ExistAny)
					data.Add(new JALTAROData(name, P.GetSumTarifsPlus(), P.GetSumTarifsMinus(), Q.GetSumTarifsPlus(), Q.GetSumTarifsMinus()));
				else
					data.Add(new JALTAROData(name, P.GetSumTarifsPlus(), P.GetSumTarifsMinus(), double.NegativeInfinity, double.NegativeInfinity));
			}
			else
			{
				if (Q.ExistAny)
					data.Add(new JALTAROData(name, double.NegativeInfinity, double.NegativeInfinity, Q.GetSumTarifsPlus(), Q.GetSumTarifsMinus()));					
			}

		}

		/// <summary>
		/// Adds one row per tariff rate, numbered from 1. Example: three rates named "Tariff" give
		/// rows "Tariff 1" to "Tariff 3". The same infinity rule applies as in AddRowST.
		/// </summary>
		private void AddRowsTarifs(string name, List<JALTAROData> data, JaltaroCalculator.SumPUni P, JaltaroCalculator.SumPUni Q)
		{
			// The rate count is taken from P. Q is expected to have the same number of rates.
			int iRates = P.SumPlus.Length;
			if (P.ExistAny)
			{
				if (Q.ExistAny)
					for(int rate = 0; rate < iRates; rate++) 
						data.Add(new JALTAROData(name + " " + (rate+1).ToString(), P.SumPlus[rate], P.SumMinus[rate], Q.SumPlus[rate], Q.SumMinus[rate]));
				else
					for (int rate = 0; rate < iRates; rate++)
						data.Add(new JALTAROData(name + " " + (rate + 1).ToString(), P.SumPlus[rate], P.SumMinus[rate], double.NegativeInfinity, double.NegativeInfinity));
			}
			else
			{
				if (Q.ExistAny)
					for (int rate = 0; rate < iRates; rate++)
						data.Add(new JALTAROData(name + " " + (rate + 1).ToString(), double.NegativeInfinity, double.NegativeInfinity, Q.SumPlus[rate], Q.SumMinus[rate]));
			}
		}

		/// <summary>
		/// Runs on the UI thread after the worker ends, and rebuilds the grid from scratch on each
		/// run.
		/// </summary>
		private void BW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// The form may already be closed, because closing only requests cancellation of
				// the worker.
				if (IsDisposed) return;
				// Cleared first, so the grid shows no old results if anything below throws.
				this.gridJaltaroTotal.DataSource = null;
				// Re-enabled before the result is read, so the user can change the interval and
				// retry even after a failure.
				dpSetting.Enabled = true;
				// Reading e.Result rethrows any exception raised in BW_DoWork. The catch below
				// logs it and shows it to the user.
				JaltaroCalculator el = e.Result as JaltaroCalculator;
				// Appends a second warning when the data mixes delta and star wiring.
				if (el.moreConfigs)
				{
					lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
					pbWarning.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
					lblWarning.Text = global::Resources.GlobalTR.InputDataContainedMoreThanOneInstrumentConfiguration;
					if (el.isDelta && el.isStar)
						lblWarning.Text += global::Resources.GlobalTR.SinglePhaseAndThreePhaseValuesDoNotCorrespondPartOfTheDataIsMeasuredWithDeltaWiriE20B781A;
				}

				pb.Visible = false;
				gridJaltaroTotal.Enabled = true;

				List<JALTAROData> total = new List<JALTAROData>();
	
				// A P/Q result produces a three-phase row, one row per phase from index 1 up, and
				// tariff rows from index 0. Otherwise the flat TotSum layout is used.
				if (el.P != null)
				{
					if (el.Q != null)
					{
						AddRowST(global::Resources.GlobalTR.Num3Phase, total, el.P[0], el.Q[0]);
						// Index 0 holds the three-phase sums, and the phases follow. Example:
						// P.Length 4 gives rows Phase 1 to Phase 3.
						int iP = el.P.Length;
						for (int p = 1; p < iP; p++)
							AddRowST(global::Resources.GlobalTR.Phase + " " + p.ToString(), total, el.P[p], el.Q[p]);
						AddRowsTarifs(global::Resources.GlobalTR.Tariff, total, el.P[0], el.Q[0]);
					}
				}else
					if (el.SetsExist == null)
					{
						// TotSum holds 16 values per feeder, at index quantity*4 + phase. The
						// quantities are import, export, inductive and capacitive. Phases 0–2 are
						// single phases and 3 is the three-phase total. Example: inductive for
						// phase 2 is 2*4 + 1 = 9.
						total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 1", el.TotSum[0], el.TotSum[4], el.TotSum[8], el.TotSum[12]));
						total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 2", el.TotSum[1], el.TotSum[5], el.TotSum[9], el.TotSum[13]));
						total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 3", el.TotSum[2], el.TotSum[6], el.TotSum[10], el.TotSum[14]));
						total.Add(new JALTAROData(global::Resources.GlobalTR.Num3Phase, el.TotSum[3], el.TotSum[7], el.TotSum[11], el.TotSum[15]));
						// TotSumT uses the same quantity stride of 4, but the slot within it is
						// the tariff, and only tariffs 1–3 are shown.
						total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 1", el.TotSumT[0], el.TotSumT[4], el.TotSumT[8], el.TotSumT[12]));
						total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 2", el.TotSumT[1], el.TotSumT[5], el.TotSumT[9], el.TotSumT[13]));
						total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 3", el.TotSumT[2], el.TotSumT[6], el.TotSumT[10], el.TotSumT[14]));
					}
					else
					{
						// Each existing feeder yields eight rows: a heading, three phases, the
						// three-phase total and three tariffs.
						int iSets = el.SetsExist.Length;
						int offset = 0;
						for (int i = 0; i < iSets; i++)
						{
							if (el.SetsExist[i])
							{
								// The NaN values mark a feeder heading row. It is drawn gray with
								// empty cells by the custom draw and display-text handlers.
								total.Add(new JALTAROData(global::Resources.GlobalTR.Feeder + (i + 1).ToString(), double.NaN, double.NaN, double.NaN, double.NaN));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 1", el.TotSum[offset + 0], el.TotSum[offset + 4], el.TotSum[offset + 8], el.TotSum[offset + 12]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 2", el.TotSum[offset + 1], el.TotSum[offset + 5], el.TotSum[offset + 9], el.TotSum[offset + 13]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Phase + " 3", el.TotSum[offset + 2], el.TotSum[offset + 6], el.TotSum[offset + 10], el.TotSum[offset + 14]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Num3Phase, el.TotSum[offset + 3], el.TotSum[offset + 7], el.TotSum[offset + 11], el.TotSum[offset + 15]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 1", el.TotSumT[offset + 0], el.TotSumT[offset + 4], el.TotSumT[offset + 8], el.TotSumT[offset + 12]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 2", el.TotSumT[offset + 1], el.TotSumT[offset + 5], el.TotSumT[offset + 9], el.TotSumT[offset + 13]));
								total.Add(new JALTAROData(global::Resources.GlobalTR.Tariff + " 3", el.TotSumT[offset + 2], el.TotSumT[offset + 6], el.TotSumT[offset + 10], el.TotSumT[offset + 14]));
							}
							// The offset advances even for feeders that do not exist, so feeder i
							// always starts at i*16.
							offset += 16;
						}
					}


				// Bound only after the whole list is built, so the grid never shows a partial
				// result.
				this.gridJaltaroTotal.DataSource = total;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				AdvancedMessageBox.Show(this, global::Resources.GlobalTR.AnErrorOccurred + ":\r\n" + QUADETORConvert.GetExceptionMsg(ex), global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		private void BW_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// When the worker passes an int as user state, it becomes the bar's maximum, so the
			// progress value is a count of steps rather than a percentage.
			if (e.UserState is int) pb.Properties.Maximum = (int)e.UserState;
			pb.Position = e.ProgressPercentage;
		}


		/// <summary>
		/// Also reached through Escape, because InitializeComponent makes sbClose the form's
		/// CancelButton.
		/// </summary>
		private void sbClose_Click(object sender, EventArgs e)
		{
			// Cancellation is only requested, and the worker may still complete after the form is
			// closed.
			if (BW.IsBusy)
				BW.CancelAsync();
			this.Close();
		}

		/// <summary>
		/// The label column holds strings, so only the numeric cells of a heading row turn gray.
		/// </summary>
		private void GridViewFocused_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if (e.CellValue is double)
			{//gray row
				double dVal = (double)e.CellValue;
				if (double.IsNaN(dVal))
					e.Appearance.BackColor = System.Drawing.Color.LightGray;
				else
					if (double.IsInfinity(dVal))
					{ // canNot display
						e.DisplayText = "- -";
					}
			}
		}

		/// <summary>
		/// Order of checks: NaN gives empty text, infinity gives "- -", zero gives "0", and
		/// anything else is scaled and formatted. Any exception is swallowed, leaving the grid's
		/// default text.
		/// </summary>
		private void GridViewJALTARO_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			try
			{
				if (e.Value is double) {
					double dVal = (double)e.Value;

					if (double.IsNaN(dVal)) //hide row
						e.DisplayText = "";
					else
						if (double.IsInfinity(dVal))
						{ // canNot display
							e.DisplayText = "- -";
						}
						else
						{
							// Zero is shown as plain "0" instead of being scaled and formatted.
							if(dVal == 0)
								e.DisplayText = "0";
							else
								e.DisplayText = (((double)e.Value) / Ediv).ToString(EFormat);
						}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only columns whose Tag holds a template are rewritten, so the label column is untouched.
		/// Example: Epref "k" turns "Import [!Wh]" into "Import [kWh]". Setting e.Info.Caption
		/// changes the header being painted now.
		/// </summary>
		private void GridViewTotal_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
		{
			if (e.Column != null)
			{
				string text = e.Column.Tag as string;
				if (text != null)
				{
					text = text.Replace("!", Epref);
					e.Column.Caption = text;
					e.Info.Caption = text;
				}
			}
		}

		
		/// <summary>
		/// The tariff control is editable only while the box is checked. InitializeComponent starts
		/// it disabled.
		/// </summary>
		private void chkUserDefined_CheckedChanged(object sender, EventArgs e)
		{
			bool val = chkUserDefined.Checked;
			tarifs.Enabled = val;
			// Unchecking discards the user's edits and restores the device table; checking keeps
			// whatever the control currently shows.
			if (!val)
			{
				tarifs.SetTariffs(DevTarifTable);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Disposes the designer's container, which owns dockManager1, along with the base form's
		/// resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. The grid starts disabled until the first calculation
		/// completes. The worker is set to report progress and accept cancellation, and the grid
		/// view's header-draw, cell-draw and display-text events are hooked to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnergyForm));
			this.gridJaltaroTotal = new DevExpress.XtraGrid.GridControl();
			this.GridViewTotal = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bandedGridColumn5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bndActive = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colImport = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colExport = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bndReactive = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.colInductive = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.colCapacitive = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.BW = new System.ComponentModel.BackgroundWorker();
			this.sbClose = new DevExpress.XtraEditors.SimpleButton();
			this.pb = new DevExpress.XtraEditors.ProgressBarControl();
			this.lblWarning = new DevExpress.XtraEditors.LabelControl();
			this.pbWarning = new System.Windows.Forms.PictureBox();
			this.MainPanel = new DevExpress.XtraEditors.XtraUserControl();
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
			this.dpSetting = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.intervalPanel1 = new QUADETOR.GUILib.IntervalPanel();
			this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
			this.dpTariff = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.chkUserDefined = new DevExpress.XtraEditors.CheckEdit();
			this.tarifs = new QUADETOR.GUILib.TariffControll();
			((System.ComponentModel.ISupportInitialize)(this.gridJaltaroTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridViewTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
			this.MainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
			this.panelContainer1.SuspendLayout();
			this.dpSetting.SuspendLayout();
			this.dockPanel1_Container.SuspendLayout();
			this.dpTariff.SuspendLayout();
			this.controlContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkUserDefined.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// gridJaltaroTotal
			// 
			this.gridJaltaroTotal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridJaltaroTotal.Enabled = false;
			this.gridJaltaroTotal.Location = new System.Drawing.Point(0, 0);
			this.gridJaltaroTotal.MainView = this.GridViewTotal;
			this.gridJaltaroTotal.Name = "gridJaltaroTotal";
			this.gridJaltaroTotal.Size = new System.Drawing.Size(798, 278);
			this.gridJaltaroTotal.TabIndex = 2;
			this.gridJaltaroTotal.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.GridViewTotal});
			// 
			// GridViewTotal
			// 
			this.GridViewTotal.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.gridBand3,
			this.bndActive,
			this.bndReactive});
			this.GridViewTotal.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.bandedGridColumn5,
			this.colImport,
			this.colExport,
			this.colInductive,
			this.colCapacitive});
			this.GridViewTotal.GridControl = this.gridJaltaroTotal;
			this.GridViewTotal.Name = "GridViewTotal";
			this.GridViewTotal.OptionsBehavior.Editable = false;
			this.GridViewTotal.OptionsSelection.MultiSelect = true;
			this.GridViewTotal.OptionsView.ColumnAutoWidth = true;
			this.GridViewTotal.OptionsView.ShowDetailButtons = false;
			this.GridViewTotal.OptionsView.ShowGroupPanel = false;
			this.GridViewTotal.OptionsView.ShowIndicator = false;
			this.GridViewTotal.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.GridViewTotal_CustomDrawColumnHeader);
			this.GridViewTotal.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridViewFocused_CustomDrawCell);
			this.GridViewTotal.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewJALTARO_CustomColumnDisplayText);
			// 
			// gridBand3
			// 
			this.gridBand3.Columns.Add(this.bandedGridColumn5);
			this.gridBand3.Name = "gridBand3";
			this.gridBand3.OptionsBand.AllowSize = false;
			this.gridBand3.VisibleIndex = 0;
			this.gridBand3.Width = 79;
			// 
			// bandedGridColumn5
			// 
			this.bandedGridColumn5.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(244, 241, 234);
			this.bandedGridColumn5.AppearanceCell.BackColor2 = System.Drawing.Color.FromArgb(232, 225, 207);
			this.bandedGridColumn5.AppearanceCell.BorderColor = System.Drawing.Color.FromArgb(140, 116, 100);
			this.bandedGridColumn5.AppearanceCell.ForeColor = System.Drawing.Color.Black;
			this.bandedGridColumn5.AppearanceCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.bandedGridColumn5.AppearanceCell.Options.HighPriority = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseBackColor = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseBorderColor = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseForeColor = true;
			this.bandedGridColumn5.Caption = " ";
			this.bandedGridColumn5.FieldName = "popis";
			this.bandedGridColumn5.Name = "bandedGridColumn5";
			this.bandedGridColumn5.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn5.OptionsColumn.AllowFocus = false;
			this.bandedGridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.bandedGridColumn5.OptionsColumn.AllowIncrementalSearch = false;
			this.bandedGridColumn5.OptionsColumn.AllowMove = false;
			this.bandedGridColumn5.OptionsColumn.AllowSize = false;
			this.bandedGridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.bandedGridColumn5.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn5.OptionsFilter.AllowAutoFilter = false;
			this.bandedGridColumn5.OptionsFilter.AllowFilter = false;
			this.bandedGridColumn5.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.bandedGridColumn5.Visible = true;
			this.bandedGridColumn5.Width = 79;
			// 
			// bndActive
			// 
			this.bndActive.Caption = "Active energy";
			this.bndActive.Columns.Add(this.colImport);
			this.bndActive.Columns.Add(this.colExport);
			this.bndActive.Name = "bndActive";
			this.bndActive.VisibleIndex = 1;
			this.bndActive.Width = 149;
			// 
			// colImport
			// 
			this.colImport.Caption = "Import";
			this.colImport.FieldName = "I";
			this.colImport.Name = "colImport";
			this.colImport.OptionsColumn.AllowEdit = false;
			this.colImport.OptionsColumn.ReadOnly = true;
			this.colImport.Visible = true;
			this.colImport.Width = 68;
			// 
			// colExport
			// 
			this.colExport.Caption = "Export";
			this.colExport.FieldName = "E";
			this.colExport.Name = "colExport";
			this.colExport.OptionsColumn.AllowEdit = false;
			this.colExport.OptionsColumn.ReadOnly = true;
			this.colExport.Visible = true;
			this.colExport.Width = 81;
			// 
			// bndReactive
			// 
			this.bndReactive.Caption = "Reactive energy";
			this.bndReactive.Columns.Add(this.colInductive);
			this.bndReactive.Columns.Add(this.colCapacitive);
			this.bndReactive.Name = "bndReactive";
			this.bndReactive.VisibleIndex = 2;
			this.bndReactive.Width = 149;
			// 
			// colInductive
			// 
			this.colInductive.Caption = "Inductive";
			this.colInductive.FieldName = "L";
			this.colInductive.Name = "colInductive";
			this.colInductive.OptionsColumn.AllowEdit = false;
			this.colInductive.OptionsColumn.ReadOnly = true;
			this.colInductive.Visible = true;
			this.colInductive.Width = 64;
			// 
			// colCapacitive
			// 
			this.colCapacitive.Caption = "Capacitive";
			this.colCapacitive.FieldName = "C";
			this.colCapacitive.Name = "colCapacitive";
			this.colCapacitive.OptionsColumn.AllowEdit = false;
			this.colCapacitive.OptionsColumn.ReadOnly = true;
			this.colCapacitive.Visible = true;
			this.colCapacitive.Width = 85;
			// 
			// BW
			// 
			this.BW.WorkerReportsProgress = true;
			this.BW.WorkerSupportsCancellation = true;
			this.BW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BW_DoWork);
			this.BW.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BW_ProgressChanged);
			this.BW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BW_RunWorkerCompleted);
			// 
			// sbClose
			// 
			this.sbClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.sbClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.sbClose.Location = new System.Drawing.Point(711, 287);
			this.sbClose.Name = "sbClose";
			this.sbClose.Size = new System.Drawing.Size(75, 23);
			this.sbClose.TabIndex = 4;
			this.sbClose.Text = "Close";
			this.sbClose.Click += new System.EventHandler(this.sbClose_Click);
			// 
			// pb
			// 
			this.pb.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pb.Location = new System.Drawing.Point(12, 152);
			this.pb.Name = "pb";
			this.pb.Size = new System.Drawing.Size(774, 18);
			this.pb.TabIndex = 5;
			this.pb.Visible = false;
			// 
			// lblWarning
			// 
			this.lblWarning.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblWarning.Appearance.Options.UseTextOptions = true;
			this.lblWarning.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblWarning.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblWarning.Location = new System.Drawing.Point(33, 278);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(672, 43);
			this.lblWarning.TabIndex = 6;
			// 
			// pbWarning
			// 
			this.pbWarning.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.pbWarning.Location = new System.Drawing.Point(5, 286);
			this.pbWarning.Name = "pbWarning";
			this.pbWarning.Size = new System.Drawing.Size(24, 24);
			this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbWarning.TabIndex = 7;
			this.pbWarning.TabStop = false;
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.pbWarning);
			this.MainPanel.Controls.Add(this.lblWarning);
			this.MainPanel.Controls.Add(this.pb);
			this.MainPanel.Controls.Add(this.sbClose);
			this.MainPanel.Controls.Add(this.gridJaltaroTotal);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(0, 256);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(798, 322);
			this.MainPanel.TabIndex = 8;
			// 
			// dockManager1
			// 
			this.dockManager1.Form = this;
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
			this.panelContainer1});
			this.dockManager1.TopZIndexControls.AddRange(new string[] {
			"DevExpress.XtraBars.BarDockControl",
			"DevExpress.XtraBars.StandaloneBarDockControl",
			"System.Windows.Forms.StatusBar",
			"DevExpress.XtraBars.Ribbon.RibbonStatusBar",
			"DevExpress.XtraBars.Ribbon.RibbonControl"});
			// 
			// panelContainer1
			// 
			this.panelContainer1.ActiveChild = this.dpSetting;
			this.panelContainer1.Controls.Add(this.dpSetting);
			this.panelContainer1.Controls.Add(this.dpTariff);
			this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
			this.panelContainer1.FloatVertical = true;
			this.panelContainer1.ID = new System.Guid("30c03c44-c1de-457c-bc53-e1cb60eac619");
			this.panelContainer1.Location = new System.Drawing.Point(0, 0);
			this.panelContainer1.Name = "panelContainer1";
			this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 256);
			this.panelContainer1.Size = new System.Drawing.Size(798, 256);
			this.panelContainer1.Tabbed = true;
			this.panelContainer1.Text = "panelContainer1";
			// 
			// dpSetting
			// 
			this.dpSetting.Controls.Add(this.dockPanel1_Container);
			this.dpSetting.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.dpSetting.FloatVertical = true;
			this.dpSetting.ID = new System.Guid("2082164a-9981-4291-9ad1-563aff6bed59");
			this.dpSetting.Location = new System.Drawing.Point(3, 26);
			this.dpSetting.Name = "dpSetting";
			this.dpSetting.Options.ShowCloseButton = false;
			this.dpSetting.Options.ShowMaximizeButton = false;
			this.dpSetting.OriginalSize = new System.Drawing.Size(713, 174);
			this.dpSetting.Size = new System.Drawing.Size(792, 200);
			this.dpSetting.Text = "Setting";
			// 
			// dockPanel1_Container
			// 
			this.dockPanel1_Container.Controls.Add(this.intervalPanel1);
			this.dockPanel1_Container.Controls.Add(this.btnCalculate);
			this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			this.dockPanel1_Container.Size = new System.Drawing.Size(792, 200);
			this.dockPanel1_Container.TabIndex = 0;
			// 
			// intervalPanel1
			// 
			this.intervalPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.intervalPanel1.HideGraph = false;
			this.intervalPanel1.Location = new System.Drawing.Point(0, 0);
			this.intervalPanel1.Name = "intervalPanel1";
			this.intervalPanel1.ShowAggregation = false;
			this.intervalPanel1.ShowEType = false;
			this.intervalPanel1.ShowFix = false;
			this.intervalPanel1.ShowGroupBy = false;
			this.intervalPanel1.ShowReplace = false;
			this.intervalPanel1.ShowSubdivision = false;
			this.intervalPanel1.Size = new System.Drawing.Size(792, 170);
			this.intervalPanel1.TabIndex = 4;
			// 
			// btnCalculate
			// 
			this.btnCalculate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCalculate.Location = new System.Drawing.Point(714, 174);
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Size = new System.Drawing.Size(75, 23);
			this.btnCalculate.TabIndex = 3;
			this.btnCalculate.Text = "Calculate";
			this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
			// 
			// dpTariff
			// 
			this.dpTariff.Controls.Add(this.controlContainer1);
			this.dpTariff.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.dpTariff.ID = new System.Guid("c4070488-d118-4056-b758-2850bb4fd315");
			this.dpTariff.Location = new System.Drawing.Point(3, 26);
			this.dpTariff.Name = "dpTariff";
			this.dpTariff.Options.ShowCloseButton = false;
			this.dpTariff.Options.ShowMaximizeButton = false;
			this.dpTariff.OriginalSize = new System.Drawing.Size(713, 174);
			this.dpTariff.Size = new System.Drawing.Size(792, 200);
			this.dpTariff.Text = "Tariffs";
			// 
			// controlContainer1
			// 
			this.controlContainer1.Controls.Add(this.chkUserDefined);
			this.controlContainer1.Controls.Add(this.tarifs);
			this.controlContainer1.Location = new System.Drawing.Point(0, 0);
			this.controlContainer1.Name = "controlContainer1";
			this.controlContainer1.Size = new System.Drawing.Size(792, 200);
			this.controlContainer1.TabIndex = 0;
			// 
			// chkUserDefined
			// 
			this.chkUserDefined.Location = new System.Drawing.Point(3, 3);
			this.chkUserDefined.Name = "chkUserDefined";
			this.chkUserDefined.Properties.Caption = "User Defined Tariffs";
			this.chkUserDefined.Size = new System.Drawing.Size(147, 20);
			this.chkUserDefined.TabIndex = 1;
			this.chkUserDefined.CheckedChanged += new System.EventHandler(this.chkUserDefined_CheckedChanged);
			// 
			// tarifs
			// 
			this.tarifs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tarifs.Enabled = false;
			this.tarifs.LegendPosition = QUADETOR.GUILib.TariffControll.LegendPosE.Right;
			this.tarifs.Location = new System.Drawing.Point(156, 0);
			this.tarifs.Name = "tarifs";
			this.tarifs.SelectedIndex = 0;
			this.tarifs.Size = new System.Drawing.Size(636, 200);
			this.tarifs.TabIndex = 0;
			// 
			// EnergyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.sbClose;
			this.ClientSize = new System.Drawing.Size(798, 578);
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.panelContainer1);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("EnergyForm.IconOptions.Icon")));
			this.Name = "EnergyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calculated Energy";
			this.Shown += new System.EventHandler(this.EnergyForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.gridJaltaroTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridViewTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pb.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
			this.MainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
			this.panelContainer1.ResumeLayout(false);
			this.dpSetting.ResumeLayout(false);
			this.dockPanel1_Container.ResumeLayout(false);
			this.dpTariff.ResumeLayout(false);
			this.controlContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkUserDefined.Properties)).EndInit();
			this.ResumeLayout(false);
		}

	}
}
