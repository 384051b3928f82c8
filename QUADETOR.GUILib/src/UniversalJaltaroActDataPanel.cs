/*
 * Reads an electricity meter's registers over Modbus according to a data-source description, fills
 * a UniversalElmeterData with the scaled values, and shows them in a banded grid of import,
 * export, inductive and capacitive energy. The constructor loads the data once through NactiData
 * and then calls UpdateData. Each tab change calls UpdateData again. It picks one group from the
 * outer page (total, current month or last month) and the inner page (3p or phases), then builds
 * one row per tariff or phase plus a Total row. The export button writes the loaded data to an XML
 * file, and a static helper builds and saves a sample source description.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTab;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.KWZ;
using Resources;

namespace QUADETOR.GUILib
{
	/// <summary>
	/// Třída pro zobrazení univerzálního elektroměru
	/// </summary>
	public class UniversalJaltaroActDataPanel : XtraUserControl
	{
		/// <summary>
		/// Supplies the source description (e_uds), the device URL and the object that performs
		/// Modbus reads; NactiData reads all three.
		/// </summary>
		public DeviceManager devM;
		/// <summary>
		/// One grid row. The constructor rounds each value through FloatFormat with 3 requested
		/// decimals, while the setters store values as given.
		/// </summary>
		class ELGridData1
		{
			string text;
			float import;
			float export;
			float induktivni;
			float kapacitni;
			public ELGridData1(string text,float import, float export, float induktivni, float kapacitni)
			{
				Text = text;
				Import = FloatFormat(import, 3);
				Export = FloatFormat(export, 3);
				Induktivni = FloatFormat(induktivni, 3);
				Kapacitni = FloatFormat(kapacitni, 3);

			}
			public string Text { get => text; set => text = value; }
			public float Import { get => import; set => import = value; }
			public float Export { get => export; set => export = value; }
			public float Induktivni { get => induktivni; set => induktivni = value; }
			public float Kapacitni { get => kapacitni; set => kapacitni = value; }
			/// <summary>
			/// Leaves Text null and every value 0.
			/// </summary>
			public ELGridData1()
			{

			}

		}
		/// <summary>
		/// Used by bSaveToFile_Click to run the save dialog either directly or through Invoke.
		/// </summary>
		private delegate void SimpleDelegate();
		/// <summary>
		/// Rebuilt on every UpdateData call and bound as the grid's DataSource.
		/// </summary>
		private ELGridData1[] pole1;
		/// <summary>
		/// Loaded once in the constructor; tab switches reuse it and never read the meter again.
		/// </summary>
		private UniversalElmeterData data;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraGrid.GridControl gridJaltaro1;
		private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn2;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn4;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn5;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageTotal;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageCM;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageLM;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
		private DevExpress.XtraTab.XtraTabPage xtraTab3p;
		private DevExpress.XtraTab.XtraTabPage xtraTabPhases;
		private DevExpress.XtraEditors.SimpleButton bExportUEData;
		/// <summary>
		/// Replaces the designer captions with localized GlobalTR strings, appending units to the
		/// energy columns. It needs the controls created by InitializeComponent, so it must run
		/// after it.
		/// </summary>
		void Translate()
		{
			bandedGridColumn1.Caption = GlobalTR.Import + " [kWh]";
			bandedGridColumn2.Caption = GlobalTR.Export + " [kWh]";
			bandedGridColumn3.Caption = GlobalTR.Inductive + " [kvarh]";
			bandedGridColumn4.Caption = GlobalTR.Capacitive + " [kvarh]";
			bandedGridColumn5.Caption = GlobalTR.Description;
			bExportUEData.Text = GlobalTR.Export;
			gridBand1.Caption = GlobalTR.ActiveEnergy;
			gridBand2.Caption = GlobalTR.ReactiveEnergy;
			gridColumn1.Caption = GlobalTR.Time;
			xtraTabPageCM.Text = GlobalTR.CurrentMonth;
			xtraTabPageLM.Text = GlobalTR.LastMonth;
			xtraTabPageTotal.Text = GlobalTR.Total;
			xtraTabPhases.Text = GlobalTR.Phases;
		}
		/// <summary>
		/// Konstruktor zobrazovacího panelu
		/// </summary>
		public UniversalJaltaroActDataPanel(DeviceManager devM)
		{
			InitializeComponent();
			Translate();
			// Must be set before NactiData, which reads devM.devOp and devM.deviceUrl.
			this.devM = devM;
			// Without a data source, data stays null and UpdateData returns at once.
			if (devM.e_uds == null) return;
			data = NactiData(devM.e_uds);
			UpdateData();
		}

		/// <summary>
		/// Rounds to fewer decimals as the value grows. For example, 999.1234 gives 999.123,
		/// 1234.567 gives 1234.6 and 12345.67 gives 12346. Values at or below 1000, including
		/// negatives, keep the requested decimals.
		/// </summary>
		public static float FloatFormat(float value,int Mist)
		{

			if (value > 1000 && Mist > 1) Mist = 1;
			if (value > 10000) Mist = 0;
			return (float)Math.Round(value, Mist);
		}
		/// <summary>
		/// Nacte data z elektromeru podle zadaneho vzoru
		/// </summary>
		public UniversalElmeterData NactiData(UniversalElmeterData.DataSource Sdata)
		{
			// Stays null only when the UniversalElmeterData constructor throws; the outer catch
			// then returns null, and UpdateData shows nothing.
			UniversalElmeterData elmeterData = null;
			try
			{
				elmeterData = new UniversalElmeterData(Sdata);


				ByteArray ba;
				UniversalElmeterData.DataSource.Element E = null;
				UniversalElmeterData.Group Gr = null;
				float value = 0;
				// The same MTN*MTP factor applies to every group in the list.
				float k = Sdata.MTN * Sdata.MTP;
				for (int i = 0; i < Sdata.list.Count; i++)
				{
					// Only Modbus groups are requested; a group of any other type, such as None,
					// is passed over with its items.
					if (Sdata.list[i].DataType == UniversalElmeterData.DataSource.EInformation.Modbus)
					{
						// One request per group, using its function code, start address and
						// register count; the group's items then pick their values out of this
						// single reply.
						ba = devM.devOp.GetModbusData(devM.deviceUrl, Sdata.list[i].fnc, Sdata.list[i].StartAddr, Sdata.list[i].Count);
						// When no reply comes back, the whole group is skipped and its values keep
						// their initial state.
						if (ba != null)
						{
							for (int j = 0; j < Sdata.list[i].items.Count; j++)
							{
								// A failing element is skipped without stopping the others. This
								// covers a destination not listed below (such as Time), which
								// leaves Gr null, and an index outside the group's array.
								try
								{
									E = Sdata.list[i].items[j];
									// RelativeAddr counts 16-bit Modbus registers, so it is
									// doubled to get the byte offset in the reply. For example,
									// RelativeAddr 6 starts at byte 12.
									ba.counter = (ushort)(E.RelativeAddr * 2);
									// The _be and _nbe conversions choose between ByteArray's BE
									// and plain read methods. An unknown conversion gives 0, which
									// is still scaled and stored.
									switch (E.convert)
									{
										case PropBuildDesc.EConversionType.u16_be:
											value = ba.read_u16_BE();
											break;
										case PropBuildDesc.EConversionType.u32_be:
											value = ba.read_u32_BE();
											break;
										case PropBuildDesc.EConversionType.float_be:
											value = ba.read_float_BE();
											break;
										case PropBuildDesc.EConversionType.u16_nbe:
											value = ba.read_u16();
											break;
										case PropBuildDesc.EConversionType.u32_nbe:
											value = ba.read_u32();
											break;
										case PropBuildDesc.EConversionType.float_nbe:
											value = ba.read_float();
											break;
										default:
											value = 0;
											break;
									}
									// Each value is scaled by its group's k and by MTN*MTP. For
									// example, a raw 12345 with k 0.01 and MTN*MTP 40 becomes
									// 4938.
									value = value * Sdata.list[i].k * k;
									// Reset for each element, so an unmatched destination cannot
									// write into the group chosen for the previous element.
									Gr = null;
									switch (E.destGroup)
									{
										case UniversalElmeterData.DataSource.EDestination.CM:
											Gr = elmeterData.CM;
											break;
										case UniversalElmeterData.DataSource.EDestination.LM:
											Gr = elmeterData.LM;
											break;
										case UniversalElmeterData.DataSource.EDestination.Tot:
											Gr = elmeterData.Tot;
											break;
										case UniversalElmeterData.DataSource.EDestination.CM_T:
											Gr = elmeterData.CM_T;
											break;
										case UniversalElmeterData.DataSource.EDestination.LM_T:
											Gr = elmeterData.LM_T;
											break;
										case UniversalElmeterData.DataSource.EDestination.Tot_T:
											Gr = elmeterData.Tot_T;
											break;
									}
									// A type not listed here, such as None, stores nothing for
									// that element.
									switch (E.destGroupType)
									{
										case UniversalElmeterData.DataSource.EDestinationType.Import:
											Gr.I[E.index] = value;
											break;
										case UniversalElmeterData.DataSource.EDestinationType.Export:
											Gr.E[E.index] = value;
											break;
										case UniversalElmeterData.DataSource.EDestinationType.Capacitive:
											Gr.C[E.index] = value;
											break;
										case UniversalElmeterData.DataSource.EDestinationType.Inductive:
											Gr.L[E.index] = value;
											break;
									}
								}
								catch (Exception)
								{

								}
							}

						}
					}
				}
			}
			catch (Exception)
			{

			}

			return elmeterData;
		}
		/// <summary>
		/// Aktualizace obrazovky
		/// </summary>
		public void UpdateData()
		{
			if (data == null) return;
			// Pages are only removed here and never added back, so a page whose data is absent
			// stays hidden for the life of the panel.
			if (!data.isCM())xtraTabControl1.TabPages.Remove(xtraTabPageCM);
			if (!data.isLM())xtraTabControl1.TabPages.Remove(xtraTabPageLM);
			if (!data.isTot()) xtraTabControl1.TabPages.Remove(xtraTabPageTotal);
			if (!data.isPhase())xtraTabControl2.TabPages.Remove(xtraTabPhases);
			if (!data.isTariff()) xtraTabControl2.TabPages.Remove(xtraTab3p);
            try
            {
				// One inner tab control and one grid are shared by all pages. They are moved under
				// whichever outer and inner page is selected, and the tab removals above must come
				// first so SelectedTabPage points at a page that is still present.
				xtraTabControl2.Parent = xtraTabControl1.SelectedTabPage;
				gridJaltaro1.Parent = xtraTabControl2.SelectedTabPage;
			}
			catch
            {

            }
			
			// Reached with null when every outer page has been removed.
			if (xtraTabControl1.SelectedTabPage == null) return;
			
			UniversalElmeterData.Group Gr = null;
			// These strings must equal the page Name values set in InitializeComponent. An unknown
			// name falls back to the totals.
			switch (xtraTabControl1.SelectedTabPage.Name)
			{
				case "xtraTabPageTotal":
				default:
					// The 3p inner tab selects the tariff groups (_T), and the Phases tab selects
					// the per-phase groups.
					if (xtraTabControl2.SelectedTabPage == xtraTab3p) Gr = data.Tot_T; else Gr = data.Tot;
					break;
				case "xtraTabPageCM":
					if (xtraTabControl2.SelectedTabPage == xtraTab3p) Gr = data.CM_T; else Gr = data.CM;
					break;
				case "xtraTabPageLM":
					if (xtraTabControl2.SelectedTabPage == xtraTab3p) Gr = data.LM_T; else Gr = data.LM;
					break;

			}
			// A group that the data never created leaves the grid unchanged.
			if (Gr == null) return;
			int count = 0;
			string PhaseTariff = GlobalTR.Tariff;
			// Rows are labelled from index 0. For example, with TariffCount 4, pole1 has 5
			// entries: Tariff 0 to Tariff 3 and the Total row at index 4.
			if (xtraTabControl2.SelectedTabPage == xtraTab3p) { count = data.TariffCount(); PhaseTariff = GlobalTR.Tariff; }
			else { count = data.PhaseCount(); PhaseTariff = GlobalTR.Phase; }
			// Holds one row per tariff or phase plus the Total row at index count. With count 0,
			// only a Total row of zeros is shown.
			pole1 = new ELGridData1[count + 1];
			// Running sums in the order import, export, inductive, capacitive.
			float[] Ctotals = new float[4];
			for (int i = 0; i < count; i++)
			{
				float IM =0, EX =0, XL =0, XC =0;
				// A missing or shorter array gives 0 for that row.
				if (!(Gr.I == null) && Gr.I.Length > i) IM = Gr.I[i];
				if (!(Gr.E == null) && Gr.E.Length > i) EX = Gr.E[i];
				if (!(Gr.C == null) && Gr.C.Length > i) XC = Gr.C[i];
				if (!(Gr.L == null) && Gr.L.Length > i) XL = Gr.L[i];
				// Totals are summed from the unrounded readings and rounded once in the
				// ELGridData1 constructor. The order here is import, export, inductive (L),
				// capacitive (C), matching the constructor parameters.
				Ctotals[0] += IM;
				Ctotals[1] += EX;
				Ctotals[2] += XL;
				Ctotals[3] += XC;
				pole1[i] = new ELGridData1(PhaseTariff + " " + i.ToString(),
					IM, EX, XL, XC
					);
			}
			pole1[count] = new ELGridData1(GlobalTR.Total,
				Ctotals[0], Ctotals[1], Ctotals[2], Ctotals[3]);
			gridJaltaro1.DataSource = pole1;
			// Column i gets the name of the i-th property, so the property order in ELGridData1
			// (Text, Import, Export, Induktivni, Kapacitni) must match the column order added in
			// InitializeComponent (bandedGridColumn5, 1, 2, 3, 4).
			var props = typeof(ELGridData1).GetProperties();
			for (int i = 0; i < props.Length; i++)
				advBandedGridView1.Columns[i].FieldName = props[i].Name;
			// A column is hidden only when its array is null. An array of zeros still shows.
			advBandedGridView1.Columns["Import"].Visible = (Gr.I != null);
			advBandedGridView1.Columns["Export"].Visible = (Gr.E != null);
			advBandedGridView1.Columns["Induktivni"].Visible = (Gr.L != null);
			advBandedGridView1.Columns["Kapacitni"].Visible = (Gr.C != null);
			// Bands[1] is Active energy and Bands[2] is Reactive energy, following the AddRange
			// order gridBand3, gridBand1, gridBand2. A band shows only while one of its columns is
			// visible.
			advBandedGridView1.Bands[1].Visible = advBandedGridView1.Columns["Import"].Visible | advBandedGridView1.Columns["Export"].Visible;
			advBandedGridView1.Bands[2].Visible = advBandedGridView1.Columns["Induktivni"].Visible | advBandedGridView1.Columns["Kapacitni"].Visible;
		}
		/// <summary>
		/// Korekce času
		/// </summary>
		public DateTime CorTime(DateTime time)
		{
			// A DateTime with Kind Unspecified is treated as UTC here.
			return time.ToLocalTime();
		}
		/// <summary>
		/// Zpracuje události kliknutí na prostřední záložky po přepínání
		/// </summary>
		private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// Rebuilds the rows from the already loaded data for the newly selected outer page.
			UpdateData();
		}
		private void xtraTabControl1_Click(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Zpracuje události kliknutí na záložky s 3P a jednotlivějými fázemi po přepínání
		/// </summary>
		private void xtraTabControl2_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// Switches between the tariff (_T) groups and the per-phase groups of the same outer
			// page.
			UpdateData();
		}


		private void bElmeterClear_Click(object sender, EventArgs e)
		{
		}

		private void bSaveToFile_Click(object sender, EventArgs e)
		{
			// Reads the data field when the delegate runs, so the export holds the values loaded
			// by the constructor.
			SimpleDelegate del = delegate
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				var elmeterData = data;
				if (elmeterData == null) return;
				var name = elmeterData.GetType().Name;
				saveFileDialog.AddExtension = true;
				saveFileDialog.DefaultExt = name;
				// Uses the type name as the extension, for example "*.UniversalElmeterData".
				saveFileDialog.Filter = "*."+ name+" | *."+ name;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					System.IO.Stream fs = null;
					try
					{
						fs = saveFileDialog.OpenFile();
						// Serializes the whole UniversalElmeterData to XML. Any failure is shown
						// in a message box rather than thrown.
						System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UniversalElmeterData));
						xs.Serialize(fs, elmeterData);
					}
					catch (Exception ex)
					{
						AdvancedMessageBox.Show(ex.Message, GlobalTR.Error,
										MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
					finally
					{
						// Runs whether serialization succeeded or failed, so the file is not left
						// open.
						if (fs != null) fs.Close();
					}
				}
			};
			// The dialog is shown on the UI thread.
			if (this.InvokeRequired)
				this.Invoke(del);
			else
				del();
		}

		/// <summary>
		/// Static and independent of any panel: it builds a fixed source description in code and
		/// asks where to save it.
		/// </summary>
		public static void CreateUniversalJaltaroConfig()
		{




			// Builds a sample source definition. Function 3 reads holding registers 0 to 13, and
			// the four U32BE values (two registers each, hence the step of 2) are import totals
			// for tariffs 0 to 3, scaled by 0.01.
			UniversalElmeterData.DataSource dataSource = new UniversalElmeterData.DataSource();
			var dg = new UniversalElmeterData.DataSource.DataGroup();
			dg.StartAddr = 0;
			dg.fnc = 3;
			dg.Count = 14;
			dg.k = 0.01f;
			dg.DataType = UniversalElmeterData.DataSource.EInformation.Modbus;
			// Offsets 6, 8, 10 and 12 with two registers each end at register 13, which stays
			// inside Count 14 registers from StartAddr 0.
			dg.items.Add(new UniversalElmeterData.DataSource.Element(6, UniversalElmeterData.DataSource.EDestination.Tot_T, UniversalElmeterData.DataSource.EDestinationType.Import, 0, PropBuildDesc.EConversionType.u32_be));
			dg.items.Add(new UniversalElmeterData.DataSource.Element(8, UniversalElmeterData.DataSource.EDestination.Tot_T, UniversalElmeterData.DataSource.EDestinationType.Import, 1, PropBuildDesc.EConversionType.u32_be));
			dg.items.Add(new UniversalElmeterData.DataSource.Element(10, UniversalElmeterData.DataSource.EDestination.Tot_T, UniversalElmeterData.DataSource.EDestinationType.Import, 2, PropBuildDesc.EConversionType.u32_be));
			dg.items.Add(new UniversalElmeterData.DataSource.Element(12, UniversalElmeterData.DataSource.EDestination.Tot_T, UniversalElmeterData.DataSource.EDestinationType.Import, 3, PropBuildDesc.EConversionType.u32_be));
			
			// Only this first group is read by NactiData; the second one below is marked None.
			dataSource.list.Add(dg);

			dg = new UniversalElmeterData.DataSource.DataGroup();
			dg.StartAddr = 0;
			dg.fnc = 3;
			dg.Count = 14;
			dg.k = 1f;
			// DataType None means NactiData never reads this group.
			dg.DataType = UniversalElmeterData.DataSource.EInformation.None;
			dg.items.Add(new UniversalElmeterData.DataSource.Element(2, UniversalElmeterData.DataSource.EDestination.Time, UniversalElmeterData.DataSource.EDestinationType.None, 0, PropBuildDesc.EConversionType.u32_be));
			dataSource.list.Add(dg);
			dataSource.MeasureName = "KWZ";
			dataSource.ObjectName = "KWZ";
			dataSource.Name = "KWZ_3PHD";

			SaveFileDialog saveFileDialog = new SaveFileDialog();
			var name = "JaltaroDataSource";
			saveFileDialog.AddExtension = true;
			saveFileDialog.DefaultExt = name;
			// Uses its own extension, so these files are kept apart from the panel's data exports
			// named after UniversalElmeterData.
			saveFileDialog.Filter = "*." + name + " | *." + name;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				System.IO.Stream fs = null;
				try
				{
					fs = saveFileDialog.OpenFile();
					// Serializes only the DataSource type, which NactiData later takes as its
					// Sdata argument.
					System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(UniversalElmeterData.DataSource));
					xs.Serialize(fs, dataSource);
				}
				catch (Exception ex)
				{
					AdvancedMessageBox.Show(ex.Message, GlobalTR.Error,
									MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				}
				finally
				{
					if (fs != null) fs.Close();
				}
			}
		}

		/// <summary>
		/// Controls added to Controls, including the tab controls and the grid placed inside them,
		/// are disposed by base.Dispose.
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
		/// Designer layout. The grid starts on the 3p page and the inner tab control on the Total
		/// page, and UpdateData later moves both. Page names set here must match the strings in
		/// UpdateData's switch, and the column order must match the property order of ELGridData1.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridJaltaro1 = new DevExpress.XtraGrid.GridControl();
			this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
			this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bandedGridColumn5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandedGridColumn2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bandedGridColumn3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bandedGridColumn4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand6 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPageTotal = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTab3p = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPhases = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPageCM = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPageLM = new DevExpress.XtraTab.XtraTabPage();
			this.bExportUEData = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gridJaltaro1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPageTotal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
			this.xtraTabControl2.SuspendLayout();
			this.xtraTab3p.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridJaltaro1
			// 
			this.gridJaltaro1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridJaltaro1.Location = new System.Drawing.Point(3, 3);
			this.gridJaltaro1.MainView = this.advBandedGridView1;
			this.gridJaltaro1.Name = "gridJaltaro1";
			this.gridJaltaro1.Size = new System.Drawing.Size(531, 174);
			this.gridJaltaro1.TabIndex = 0;
			this.gridJaltaro1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.advBandedGridView1});
			// 
			// advBandedGridView1
			// 
			this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
			this.gridBand3,
			this.gridBand1,
			this.gridBand2});
			this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
			this.bandedGridColumn5,
			this.bandedGridColumn1,
			this.bandedGridColumn2,
			this.bandedGridColumn3,
			this.bandedGridColumn4});
			this.advBandedGridView1.GridControl = this.gridJaltaro1;
			this.advBandedGridView1.Name = "advBandedGridView1";
			this.advBandedGridView1.OptionsBehavior.Editable = false;
			this.advBandedGridView1.OptionsView.ColumnAutoWidth = true;
			this.advBandedGridView1.OptionsView.ShowDetailButtons = false;
			this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
			this.advBandedGridView1.OptionsView.ShowIndicator = false;
			// 
			// gridBand3
			// 
			this.gridBand3.Columns.Add(this.bandedGridColumn5);
			this.gridBand3.Name = "gridBand3";
			this.gridBand3.OptionsBand.AllowSize = false;
			this.gridBand3.VisibleIndex = 0;
			this.gridBand3.Width = 75;
			// 
			// bandedGridColumn5
			// 
			this.bandedGridColumn5.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(241)))), ((int)(((byte)(234)))));
			this.bandedGridColumn5.AppearanceCell.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(225)))), ((int)(((byte)(207)))));
			this.bandedGridColumn5.AppearanceCell.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(116)))), ((int)(((byte)(100)))));
			this.bandedGridColumn5.AppearanceCell.ForeColor = System.Drawing.Color.Black;
			this.bandedGridColumn5.AppearanceCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.bandedGridColumn5.AppearanceCell.Options.HighPriority = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseBackColor = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseBorderColor = true;
			this.bandedGridColumn5.AppearanceCell.Options.UseForeColor = true;
			this.bandedGridColumn5.Caption = "Popisek";
			this.bandedGridColumn5.Name = "bandedGridColumn5";
			this.bandedGridColumn5.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn5.OptionsColumn.AllowFocus = false;
			this.bandedGridColumn5.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.bandedGridColumn5.OptionsColumn.AllowIncrementalSearch = false;
			this.bandedGridColumn5.OptionsColumn.AllowMove = false;
			this.bandedGridColumn5.OptionsColumn.AllowSize = false;
			this.bandedGridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.bandedGridColumn5.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn5.OptionsColumn.ShowCaption = false;
			this.bandedGridColumn5.OptionsFilter.AllowAutoFilter = false;
			this.bandedGridColumn5.OptionsFilter.AllowFilter = false;
			this.bandedGridColumn5.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.bandedGridColumn5.Visible = true;
			// 
			// gridBand1
			// 
			this.gridBand1.Caption = "Active energy";
			this.gridBand1.Columns.Add(this.bandedGridColumn1);
			this.gridBand1.Columns.Add(this.bandedGridColumn2);
			this.gridBand1.Name = "gridBand1";
			this.gridBand1.VisibleIndex = 1;
			this.gridBand1.Width = 150;
			// 
			// bandedGridColumn1
			// 
			this.bandedGridColumn1.Caption = "Import [kWh]";
			this.bandedGridColumn1.Name = "bandedGridColumn1";
			this.bandedGridColumn1.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn1.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn1.Visible = true;
			// 
			// bandedGridColumn2
			// 
			this.bandedGridColumn2.Caption = "Export [kWh]";
			this.bandedGridColumn2.Name = "bandedGridColumn2";
			this.bandedGridColumn2.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn2.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn2.Visible = true;
			// 
			// gridBand2
			// 
			this.gridBand2.Caption = "Reactive energy";
			this.gridBand2.Columns.Add(this.bandedGridColumn3);
			this.gridBand2.Columns.Add(this.bandedGridColumn4);
			this.gridBand2.Name = "gridBand2";
			this.gridBand2.VisibleIndex = 2;
			this.gridBand2.Width = 150;
			// 
			// bandedGridColumn3
			// 
			this.bandedGridColumn3.Caption = "Inductive [kvarh]";
			this.bandedGridColumn3.Name = "bandedGridColumn3";
			this.bandedGridColumn3.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn3.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn3.Visible = true;
			// 
			// bandedGridColumn4
			// 
			this.bandedGridColumn4.Caption = "Capacitive [kvarh]";
			this.bandedGridColumn4.Name = "bandedGridColumn4";
			this.bandedGridColumn4.OptionsColumn.AllowEdit = false;
			this.bandedGridColumn4.OptionsColumn.ReadOnly = true;
			this.bandedGridColumn4.Visible = true;
			// 
			// gridBand6
			// 
			this.gridBand6.Name = "gridBand6";
			this.gridBand6.VisibleIndex = -1;
			this.gridBand6.Width = 75;
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "Time";
			this.gridColumn1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.ReadOnly = true;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 1;
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPageTotal;
			this.xtraTabControl1.Size = new System.Drawing.Size(563, 248);
			this.xtraTabControl1.TabIndex = 3;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.xtraTabPageTotal,
			this.xtraTabPageCM,
			this.xtraTabPageLM});
			this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
			this.xtraTabControl1.Click += new System.EventHandler(this.xtraTabControl1_Click);
			// 
			// xtraTabPageTotal
			// 
			this.xtraTabPageTotal.Controls.Add(this.xtraTabControl2);
			this.xtraTabPageTotal.Name = "xtraTabPageTotal";
			this.xtraTabPageTotal.Size = new System.Drawing.Size(557, 220);
			this.xtraTabPageTotal.Text = "Total";
			// 
			// xtraTabControl2
			// 
			this.xtraTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.xtraTabControl2.Location = new System.Drawing.Point(5, 7);
			this.xtraTabControl2.Name = "xtraTabControl2";
			this.xtraTabControl2.SelectedTabPage = this.xtraTab3p;
			this.xtraTabControl2.Size = new System.Drawing.Size(546, 209);
			this.xtraTabControl2.TabIndex = 2;
			this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.xtraTab3p,
			this.xtraTabPhases});
			this.xtraTabControl2.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl2_SelectedPageChanged);
			// 
			// xtraTab3p
			// 
			this.xtraTab3p.Controls.Add(this.gridJaltaro1);
			this.xtraTab3p.Name = "xtraTab3p";
			this.xtraTab3p.Size = new System.Drawing.Size(540, 181);
			this.xtraTab3p.Text = "3p";
			// 
			// xtraTabPhases
			// 
			this.xtraTabPhases.Name = "xtraTabPhases";
			this.xtraTabPhases.Size = new System.Drawing.Size(540, 181);
			this.xtraTabPhases.Text = "Phases";
			// 
			// xtraTabPageCM
			// 
			this.xtraTabPageCM.Name = "xtraTabPageCM";
			this.xtraTabPageCM.Size = new System.Drawing.Size(557, 220);
			this.xtraTabPageCM.Text = "Current month";
			// 
			// xtraTabPageLM
			// 
			this.xtraTabPageLM.Name = "xtraTabPageLM";
			this.xtraTabPageLM.Size = new System.Drawing.Size(557, 220);
			this.xtraTabPageLM.Text = "Last month";
			// 
			// bExportUEData
			// 
			this.bExportUEData.Location = new System.Drawing.Point(12, 266);
			this.bExportUEData.Name = "bExportUEData";
			this.bExportUEData.Size = new System.Drawing.Size(75, 23);
			this.bExportUEData.TabIndex = 5;
			this.bExportUEData.Text = "Export";
			this.bExportUEData.Click += new System.EventHandler(this.bSaveToFile_Click);
			// 
			// UniversalJaltaroActDataPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bExportUEData);
			this.Controls.Add(this.xtraTabControl1);
			this.Name = "UniversalJaltaroActDataPanel";
			this.Size = new System.Drawing.Size(590, 297);
			((System.ComponentModel.ISupportInitialize)(this.gridJaltaro1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPageTotal.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
			this.xtraTabControl2.ResumeLayout(false);
			this.xtraTab3p.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
