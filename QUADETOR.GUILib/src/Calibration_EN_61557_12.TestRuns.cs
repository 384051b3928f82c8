/*
 * Runs calibration test sequences on a measuring device driven by a calibrator and records the
 * results. Work walks a fixed list of test points through the Add_* helpers and writes a text
 * report. The second path is table-driven: a start button parses the input editor into input.list,
 * Start_Init2 clears and labels the shared data table, and Work2 or Work2H sets each point,
 * measures it and writes one column through AddValue, AddValueH, AddValueL and UpdateGrid. The row
 * offsets used by the label code and by the value writers must match.
 */
using System;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using Resources;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using ZedGraph;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars.Docking;
using Meziantou.Framework.Win32;

namespace QUADETOR.GUILib
{
	public partial class Calibration_EN_61557_12 : XtraForm
	{
		/// <summary>
		/// Runs the fixed test in this order: header, frequency, voltage, current, P, Q, S, power
		/// factor, voltage harmonics, current harmonics, then the closing call. Points passed
		/// cKChecked instead of Measure: true are the ones the cK check box controls, such as 150%
		/// Unom or 1% Inom.
		/// </summary>
		public void Work()
		{
			bool cKChecked = cK.Checked;
			float voltage = 1f;
			float current = 1f;
			int order = 1;
			float unom = tUnom.Text.ToFloat();
			float inom = tInom.Text.ToFloat();
			float fnom = tFnom.Text.ToFloat();
			// Ik is the reciprocal of the tIzavit entry; "5" gives 0.2. A value that parses to 0
			// gives float infinity rather than an exception.
			Ik = 1f / tIzavit.Text.ToFloat();
			tim1 = (int)tT1.Text.ToFloat();
			tim2 = (int)tT2.Text.ToFloat();
			FlukeKalibrator.ClearHarmonics();
			// The firmware text is ProjectVersion, a dot, then SoftwareVersion. With both defaults
			// it reads "0.0".
			string firmware = devM.uni.GetValue<string>(NemaRegistr.DEFAULT, "ProjectVersion", "0");
			firmware = firmware + "." + devM.uni.GetValue<int>(NemaRegistr.DEFAULT, "SoftwareVersion", 0);
			string deviceText = $"{devM.ident.IdentifyStringL}; v. č.:{devM.ident.DeviceNo}; fw:{firmware}";
			Report("");
			ReportLN("");
			ReportLN("Kalibrator", "Fluke 6100A SN:984958191");
			ReportLN("Datum testu", DateTime.Now.ToString());
			ReportLN("Teplota", ((int)tTeplota.Text.ToFloat()).ToString());
			ReportLN("");
			ReportLN("Pristroj", deviceText);
			ReportLN("Datum kalibrace", Const.basic.Cal_Date_Time.ToString());
			ReportLN("");
			ReportLN("Unom", tUnom.Text, "", "Inom", tInom.Text, "", "Fnom", tFnom.Text);
			ReportLN("");
			ReportLN("");
			ReportLN("");
			ReportLN("");
			ReportLN("");
			ReportLN("");
			ReportLN("");
			ReportLN("");
			// Column titles for the rows the Add_* helpers write later.
			ReportLN("Velicina", "Hodnota", "Order", "Avg", "Max", "Min", "Std", "", "U", "I", "Cos/Sin Fi", "", "Velicina", "Hodnota", "avg", "max", "min", "std", "", "L1 – Avg", "Max", "Min", "std", "L2 – Avg", "Max", "Min", "std", "L3 – Avg", "Max", "Min", "std", "L4 – Avg", "Max", "Min", "std", "", "T");
			ReportLN("");
			// The first six frequency points are always measured at 120% and 50% of Unom. The 42.5
			// and 57.5 points use Unom and depend on cK.
			Add_F(50f, unom * 1.2f, Measure: true);
			Add_F(50f, unom * 0.5f, Measure: true);
			Add_F(45f, unom * 1.2f, Measure: true);
			Add_F(45f, unom * 0.5f, Measure: true);
			Add_F(55f, unom * 1.2f, Measure: true);
			Add_F(55f, unom * 0.5f, Measure: true);
			Add_F(42.5f, unom * 1f, cKChecked);
			Add_F(57.5f, unom * 1f, cKChecked);
			ReportLN("");
			Add_U(unom * 1.5f, cKChecked);
			Add_U(unom * 1.2f, Measure: true);
			Add_U(unom * 1f, Measure: true);
			Add_U(unom * 0.5f, Measure: true);
			Add_U(unom * 0.2f, Measure: true);
			Add_U(unom * 0.01f, cKChecked);
			ReportLN("");
			Add_I(unom, inom * 1.5f, cKChecked);
			Add_I(unom, inom * 1.2f, Measure: true);
			Add_I(unom, inom * 1f, Measure: true);
			Add_I(unom, inom * 0.5f, Measure: true);
			Add_I(unom, inom * 0.1f, Measure: true);
			Add_I(unom, inom * 0.01f, cKChecked);
			ReportLN("");
			// Each if chain below assigns voltage and current exactly once for each index pair.
			// This block makes 2 voltages × 6 currents × 3 angles = 36 Add_P calls.
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 6; j++)
				{
					if (i == 0)
					{
						voltage = unom * 1.2f;
					}
					if (i == 1)
					{
						voltage = unom * 0.8f;
					}
					if (j == 0)
					{
						current = inom * 1.2f;
					}
					if (j == 1)
					{
						current = inom * 1f;
					}
					if (j == 2)
					{
						current = inom * 0.1f;
					}
					if (j == 3)
					{
						current = inom * 0.05f;
					}
					if (j == 4)
					{
						current = inom * 0.02f;
					}
					if (j == 5)
					{
						current = inom * 0.01f;
					}
					Add_P(voltage, current, 0f);
					Add_P(voltage, current, 60f);
					Add_P(voltage, current, -36.86989f);
				}
			}
			ReportLN("");
			// Q block: 2 voltages × 6 currents × 6 angles = 72 Add_Q calls. The angles come in
			// positive and negative pairs.
			for (int k = 0; k < 2; k++)
			{
				for (int l = 0; l < 6; l++)
				{
					if (k == 0)
					{
						voltage = unom * 1.2f;
					}
					if (k == 1)
					{
						voltage = unom * 0.8f;
					}
					if (l == 0)
					{
						current = inom * 1.2f;
					}
					if (l == 1)
					{
						current = inom * 1f;
					}
					if (l == 2)
					{
						current = inom * 0.1f;
					}
					if (l == 3)
					{
						current = inom * 0.05f;
					}
					if (l == 4)
					{
						current = inom * 0.02f;
					}
					if (l == 5)
					{
						current = inom * 0.01f;
					}
					Add_Q(voltage, current, 90f);
					Add_Q(voltage, current, -90f);
					Add_Q(voltage, current, 30f);
					Add_Q(voltage, current, -30f);
					Add_Q(voltage, current, 14.47751f);
					Add_Q(voltage, current, -14.47751f);
				}
			}
			ReportLN("");
			// S block: 2 voltages × 5 currents, stopping at 2% Inom, = 10 Add_S calls, all at
			// angle 0.
			for (int m = 0; m < 2; m++)
			{
				for (int n = 0; n < 5; n++)
				{
					if (m == 0)
					{
						voltage = unom * 1.2f;
					}
					if (m == 1)
					{
						voltage = unom * 0.8f;
					}
					if (n == 0)
					{
						current = inom * 1.2f;
					}
					if (n == 1)
					{
						current = inom * 1f;
					}
					if (n == 2)
					{
						current = inom * 0.1f;
					}
					if (n == 3)
					{
						current = inom * 0.05f;
					}
					if (n == 4)
					{
						current = inom * 0.02f;
					}
					Add_S(voltage, current, 0f);
				}
			}
			ReportLN("");
			// The inner loop takes only iStep = 0 and 1, so currents are 120% and 10% of Inom, at
			// 120% and 50% of Unom.
			for (int uStep = 0; uStep < 2; uStep++)
			{
				for (int iStep = 0; iStep < 2; iStep++)
				{
					if (uStep == 0)
					{
						voltage = unom * 1.2f;
					}
					if (uStep == 1)
					{
						voltage = unom * 0.5f;
					}
					if (iStep == 0)
					{
						current = inom * 1.2f;
					}
					if (iStep == 1)
					{
						current = inom * 0.1f;
					}
					if (iStep == 2)
					{
						current = inom * 0.1f;
					}
					if (iStep == 3)
					{
						current = inom * 0.05f;
					}
					if (iStep == 4)
					{
						current = inom * 0.02f;
					}
					if (iStep == 5)
					{
						current = inom * 0.01f;
					}
					Add_PF(voltage, current, 60f);
					Add_PF(voltage, current, -36.86989f);
				}
			}
			ReportLN("");
			// Voltage harmonics: 5 orders (3, 9, 19, 31, 49) × 6 amplitudes = 30 points on a Unom
			// fundamental. With Unom 230, the 0.2 step asks for 46.
			for (int hStep = 0; hStep < 5; hStep++)
			{
				if (hStep == 0)
				{
					order = 3;
				}
				if (hStep == 1)
				{
					order = 9;
				}
				if (hStep == 2)
				{
					order = 19;
				}
				if (hStep == 3)
				{
					order = 31;
				}
				if (hStep == 4)
				{
					order = 49;
				}
				Add_HU(unom, unom * 0.2f, order);
				Add_HU(unom, unom * 0.1f, order);
				Add_HU(unom, unom * 0.05f, order);
				Add_HU(unom, unom * 0.03f, order);
				Add_HU(unom, unom * 0.02f, order);
				Add_HU(unom, unom * 0.01f, order);
			}
			ReportLN("");
			for (int hStep = 0; hStep < 5; hStep++)
			{
				if (hStep == 0)
				{
					order = 3;
				}
				if (hStep == 1)
				{
					order = 9;
				}
				if (hStep == 2)
				{
					order = 19;
				}
				if (hStep == 3)
				{
					order = 31;
				}
				if (hStep == 4)
				{
					order = 49;
				}
				// The fundamental current is half of Inom, and each harmonic amplitude is a
				// fraction of that half. With Inom 5, the 0.2 step is 0.2 × 2.5 = 0.5.
				Add_HI(unom, inom / 2f, inom / 2f * 0.2f, order);
				Add_HI(unom, inom / 2f, inom / 2f * 0.1f, order);
				Add_HI(unom, inom / 2f, inom / 2f * 0.05f, order);
				Add_HI(unom, inom / 2f, inom / 2f * 0.03f, order);
				Add_HI(unom, inom / 2f, inom / 2f * 0.02f, order);
				Add_HI(unom, inom / 2f, inom / 2f * 0.01f, order);
			}
			CalibratorsBasic.Vypni();
		}

		/// <summary>
		/// Ctrl+A selects every grid row. The same handling is also in the editor key handler, so
		/// the shortcut is caught whether or not a cell editor has focus.
		/// </summary>
		private void grc1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				gv1.SelectAll();
			}
		}

		private void grc1_EditorKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				gv1.SelectAll();
			}
		}

		/// <summary>
		/// On Ctrl+V this rewrites the clipboard text. e.Handled is not set, so the key still
		/// reaches the control.
		/// </summary>
		private void m2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.V)
			{
				string text = Clipboard.GetText();
				text = text.Replace('\t', ' ');
				// Each pass shortens every run of spaces. Fifty passes collapse any run of
				// practical length to one space.
				for (int i = 0; i < 50; i++)
				{
					text = text.Replace("  ", " ");
				}
				text = text.Replace(" \r\n", "\r\n");
				// This drops the last two characters when the second-to-last is '\r', which
				// removes a final line break. Trace: "a\t\tb \r\n" becomes "a  b \r\n", then "a b
				// \r\n", then "a b\r\n", then "a b".
				if (text.Length > 2 && text[text.Length - 2] == '\r')
				{
					text = text.Remove(text.Length - 2);
				}
				// Empty results are not written, so the clipboard is left as it was.
				if (text.Length > 0)
				{
					Clipboard.SetText(text);
				}
			}
		}

		/// <summary>
		/// Common setup for both table runs. It selects the calibrator type, reads the timing and
		/// turns entries, and sets p4, which decides whether the fourth-channel rows get values.
		/// Rows 0–25 are filled here, and callers label rows 26 and beyond.
		/// </summary>
		private void Start_Init2()
		{
			DoNotRefresh = false;
			cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke6100a;
			_ = cK.Checked;
			// These parse results are discarded; only the Ik, tim1, tim2 and p4 assignments keep
			// state.
			tUnom.Text.ToFloat();
			tInom.Text.ToFloat();
			tFnom.Text.ToFloat();
			Ik = 1f / tIzavit.Text.ToFloat();
			tim1 = (int)tT1.Text.ToFloat();
			tim2 = (int)tT2.Text.ToFloat();
			p4 = c4p.Checked;
			// Clears the whole 300 × 100 table, so cells from an earlier run never show through,
			// including fourth-channel cells when p4 is off.
			for (int i = 0; i < 300; i++)
			{
				for (int j = 0; j < 100; j++)
				{
					data[i][j] = "";
				}
			}
			data[0][0] = "Kalibrator";
			data[0][1] = "Fluke 6100A SN:984958191";
			data[1][0] = "Typ pristroje";
			data[1][1] = devM.ident.IdentifyStringL;
			data[2][0] = "Seriove cislo";
			data[2][1] = devM.ident.DeviceNo.ToString();
			data[3][0] = "Teplota mistnosti";
			data[3][1] = tTeplota.Text.ToFloat().ToString();
			data[4][0] = "Datum mereni";
			data[4][1] = DateTime.Now.ToString();
			data[5][0] = "Cas mereni";
			// Row 5 keeps only its label; nothing here gives it a value.
			data[6][0] = "Datum kalibrace";
			data[6][1] = Const.basic.Cal_Date_Time.ToString();
			data[7][0] = "Verze HW";
			data[7][1] = devM.ident.HardwareVersion.ToString();
			data[8][0] = "Verze FW";
			data[8][1] = devM.uni.GetValue<string>(NemaRegistr.DEFAULT, "ProjectVersion", "0") + "." + devM.uni.GetValue<int>(NemaRegistr.DEFAULT, "SoftwareVersion", 0);
			data[9][0] = "Verze bootloaderu";
			data[9][1] = devM.ident.BootloaderVersion.ToString();
			data[10][0] = "";
			data[11][0] = "Unom";
			data[11][1] = tUnom.Text;
			data[12][0] = "Inom";
			data[12][1] = tInom.Text;
			data[13][0] = "Fnom";
			data[13][1] = tFnom.Text;
			data[14][0] = "";
			data[15][0] = "Zpusob zapojeni";
			data[16][0] = "MTN, nasobitel";
			data[17][0] = "MTP, nasobitel";
			data[18][0] = "";
			data[19][0] = "";
			data[20][0] = "";
			data[21][0] = "";
			data[22][0] = "";
			data[23][0] = "";
			data[24][0] = "";
			data[25][0] = "Vstupni data";
		}

		private void bStart2_Click(object sender, EventArgs e)
		{
			// A second click is ignored while the TClist thread is still alive.
			if (TClist != null && TClist.IsAlive) return;
			SaveToRegister();
			// The steps run in this order: the input editor is parsed into input.list before
			// Start_Init2 wipes and relabels the table. Start2 runs last, after the labels are
			// visible.
			input.Set(m2.Text);
			Start_Init2();
			// Rows 26–38 label the setpoint fields that AddValue copies from each Mpoint.
			data[26][0] = "f";
			data[27][0] = "U1";
			data[28][0] = "U2";
			data[29][0] = "U3";
			data[30][0] = "Fi1";
			data[31][0] = "Fi2";
			data[32][0] = "Fi3";
			data[33][0] = "I1";
			data[34][0] = "I2";
			data[35][0] = "I3";
			data[36][0] = "Fi1";
			data[37][0] = "Fi2";
			data[38][0] = "Fi3";
			data[39][0] = "";
			data[40][0] = "";
			data[41][0] = "Zmerene hodnoty";
			data[42][0] = "";
			data[43][0] = "Teplota ";
			data[44][0] = "Cas";
			data[45][0] = "";
			data[46][0] = "U vstup";
			data[47][0] = "";
			// Each quantity takes 16 rows from its base row: four avg, four min, four max, four
			// std. The bases 48, 67, 86 and 105 must match the calls in AddValue.
			data[48][0] = "U1 avg";
			data[49][0] = "U2 avg";
			data[50][0] = "U3 avg";
			data[51][0] = "U4 avg";
			data[52][0] = "U1 min";
			data[53][0] = "U2 min";
			data[54][0] = "U3 min";
			data[55][0] = "U4 min";
			data[56][0] = "U1 max";
			data[57][0] = "U2 max";
			data[58][0] = "U3 max";
			data[59][0] = "U4 max";
			data[60][0] = "STD U1";
			data[61][0] = "STD U2";
			data[62][0] = "STD U3";
			data[63][0] = "STD U4";
			data[64][0] = "";
			data[65][0] = "I vstup";
			data[66][0] = "";
			data[67][0] = "I1 avg";
			data[68][0] = "I2 avg";
			data[69][0] = "I3 avg";
			data[70][0] = "I4 avg";
			data[71][0] = "I1 min";
			data[72][0] = "I2 min";
			data[73][0] = "I3 min";
			data[74][0] = "I4 min";
			data[75][0] = "I1 max";
			data[76][0] = "I2 max";
			data[77][0] = "I3 max";
			data[78][0] = "I4 max";
			data[79][0] = "STD I1";
			data[80][0] = "STD I2";
			data[81][0] = "STD I3";
			data[82][0] = "STD I4";
			data[83][0] = "";
			data[84][0] = "P vstup";
			data[85][0] = "";
			data[86][0] = "P1 avg";
			data[87][0] = "P2 avg";
			data[88][0] = "P3 avg";
			data[89][0] = "P4 avg";
			data[90][0] = "P1 min";
			data[91][0] = "P2 min";
			data[92][0] = "P3 min";
			data[93][0] = "P4 min";
			data[94][0] = "P1 max";
			data[95][0] = "P2 max";
			data[96][0] = "P3 max";
			data[97][0] = "P4 max";
			data[98][0] = "STD P1";
			data[99][0] = "STD P2";
			data[100][0] = "STD P3";
			data[101][0] = "STD P4";
			data[102][0] = "";
			data[103][0] = "Q vstup";
			data[104][0] = "";
			data[105][0] = "Q1 avg";
			data[106][0] = "Q2 avg";
			data[107][0] = "Q3 avg";
			data[108][0] = "Q4 avg";
			data[109][0] = "Q1 min";
			data[110][0] = "Q2 min";
			data[111][0] = "Q3 min";
			data[112][0] = "Q4 min";
			data[113][0] = "Q1 max";
			data[114][0] = "Q2 max";
			data[115][0] = "Q3 max";
			data[116][0] = "Q4 max";
			data[117][0] = "STD Q1";
			data[118][0] = "STD Q2";
			data[119][0] = "STD Q3";
			data[120][0] = "STD Q4";
			data[121][0] = "";
			data[122][0] = "Unb vstup";
			data[123][0] = "";
			// Rows 124–127 receive UnbU avg, min, max and std with 3 decimals in AddValue.
			data[124][0] = "Unb avg";
			data[125][0] = "Unb min";
			data[126][0] = "Unb max";
			data[127][0] = "Unb std";
			grc1.RefreshDataSource();
			grc1.Refresh();
			gv1.BestFitColumns();
			Start2();
		}

		private void bStart2H_Click(object sender, EventArgs e)
		{
			if (TClist != null && TClist.IsAlive) return;
			SaveToRegister();
			// The same flow as bStart2_Click, but SetH parses the harmonic input format. Rows 86
			// and 105 hold THD blocks instead of P and Q.
			input.SetH(m2.Text);
			Start_Init2();
			// Rows 26–31 match the six H_* fields that AddValueH writes.
			data[26][0] = "Unom";
			data[27][0] = "Order";
			data[28][0] = "Amp";
			data[29][0] = "Inom";
			data[30][0] = "Order";
			data[31][0] = "Amp";
			data[32][0] = "";
			data[33][0] = "";
			data[34][0] = "";
			data[35][0] = "";
			data[36][0] = "";
			data[37][0] = "";
			data[38][0] = "";
			data[39][0] = "";
			data[40][0] = "";
			data[41][0] = "Zmerene hodnoty";
			data[42][0] = "";
			data[43][0] = "Teplota ";
			data[44][0] = "Cas";
			data[45][0] = "";
			data[46][0] = "U vstup";
			data[47][0] = "";
			data[48][0] = "U1 avg";
			data[49][0] = "U2 avg";
			data[50][0] = "U3 avg";
			data[51][0] = "U4 avg";
			data[52][0] = "U1 min";
			data[53][0] = "U2 min";
			data[54][0] = "U3 min";
			data[55][0] = "U4 min";
			data[56][0] = "U1 max";
			data[57][0] = "U2 max";
			data[58][0] = "U3 max";
			data[59][0] = "U4 max";
			data[60][0] = "STD U1";
			data[61][0] = "STD U2";
			data[62][0] = "STD U3";
			data[63][0] = "STD U4";
			data[64][0] = "";
			data[65][0] = "I vstup";
			data[66][0] = "";
			data[67][0] = "I1 avg";
			data[68][0] = "I2 avg";
			data[69][0] = "I3 avg";
			data[70][0] = "I4 avg";
			data[71][0] = "I1 min";
			data[72][0] = "I2 min";
			data[73][0] = "I3 min";
			data[74][0] = "I4 min";
			data[75][0] = "I1 max";
			data[76][0] = "I2 max";
			data[77][0] = "I3 max";
			data[78][0] = "I4 max";
			data[79][0] = "STD I1";
			data[80][0] = "STD I2";
			data[81][0] = "STD I3";
			data[82][0] = "STD I4";
			data[83][0] = "";
			data[84][0] = "THDu vstup";
			data[85][0] = "";
			data[86][0] = "THDu avg";
			data[87][0] = "THDu avg";
			data[88][0] = "THDu avg";
			data[89][0] = "THDu avg";
			data[90][0] = "THDu min";
			data[91][0] = "THDu min";
			data[92][0] = "THDu min";
			data[93][0] = "THDu min";
			data[94][0] = "THDu max";
			data[95][0] = "THDu max";
			data[96][0] = "THDu max";
			data[97][0] = "THDu max";
			data[98][0] = "STD THDu";
			data[99][0] = "STD THDu";
			data[100][0] = "STD THDu";
			data[101][0] = "STD THDu";
			data[102][0] = "";
			data[103][0] = "THDi vstup";
			data[104][0] = "";
			data[105][0] = "THDi avg";
			data[106][0] = "THDi avg";
			data[107][0] = "THDi avg";
			data[108][0] = "THDi avg";
			data[109][0] = "THDi min";
			data[110][0] = "THDi min";
			data[111][0] = "THDi min";
			data[112][0] = "THDi min";
			data[113][0] = "THDi max";
			data[114][0] = "THDi max";
			data[115][0] = "THDi max";
			data[116][0] = "THDi max";
			data[117][0] = "STD THDi";
			data[118][0] = "STD THDi";
			data[119][0] = "STD THDi";
			data[120][0] = "STD THDi";
			data[121][0] = "";
			grc1.RefreshDataSource();
			grc1.Refresh();
			gv1.BestFitColumns();
			Start2H();
		}

		private void bClear2_Click(object sender, EventArgs e)
		{
			// Default template for the table run: one name and value pair per line, tab-separated,
			// in the row order of labels 26–38.
			m2.Text = "F\t50\r\nU1\t230\r\nU2\t230\r\nU3\t230\r\nFi1\t0\r\nFi2\t0\r\nFi3\t0\r\nI1\t1\r\nI2\t1\r\nI3\t1\r\nFi1\t0\r\nFi2\t0\r\nFi3\t0";
		}

		private void bClearH2_Click(object sender, EventArgs e)
		{
			// Default harmonic template, aligned with spaces instead of tabs, for input.SetH.
			m2.Text = "Unom  230\r\nOrder 3\r\nAmp   10\r\nInom  5\r\nOrder 3\r\nAmp   0.5";
		}

		/// <summary>
		/// Writes one column of a 16-row block from the first four channel statistics in d. dm is
		/// the digit count passed to DoubleToString. Index 3 is read only when p4 is set, and its
		/// rows otherwise stay empty.
		/// </summary>
		private void AddValueL(DataItem[] d, int y, int x, int dm)
		{
			data[y][x] = QUADETORConvert.DoubleToString(d[0].avg, dm);
			data[y + 1][x] = QUADETORConvert.DoubleToString(d[1].avg, dm);
			data[y + 2][x] = QUADETORConvert.DoubleToString(d[2].avg, dm);
			if (p4)
			{
				data[y + 3][x] = QUADETORConvert.DoubleToString(d[3].avg, dm);
			}
			data[y + 4][x] = QUADETORConvert.DoubleToString(d[0].min, dm);
			data[y + 5][x] = QUADETORConvert.DoubleToString(d[1].min, dm);
			data[y + 6][x] = QUADETORConvert.DoubleToString(d[2].min, dm);
			if (p4)
			{
				data[y + 7][x] = QUADETORConvert.DoubleToString(d[3].min, dm);
			}
			data[y + 8][x] = QUADETORConvert.DoubleToString(d[0].max, dm);
			data[y + 9][x] = QUADETORConvert.DoubleToString(d[1].max, dm);
			data[y + 10][x] = QUADETORConvert.DoubleToString(d[2].max, dm);
			if (p4)
			{
				data[y + 11][x] = QUADETORConvert.DoubleToString(d[3].max, dm);
			}
			data[y + 12][x] = QUADETORConvert.DoubleToString(d[0].std, dm);
			data[y + 13][x] = QUADETORConvert.DoubleToString(d[1].std, dm);
			data[y + 14][x] = QUADETORConvert.DoubleToString(d[2].std, dm);
			if (p4)
			{
				data[y + 15][x] = QUADETORConvert.DoubleToString(d[3].std, dm);
			}
		}

		/// <summary>
		/// Same block layout, but reads harmonic r of each channel from the second dimension of d.
		/// A negative r, meaning an order of 0 or less, writes nothing.
		/// </summary>
		private void AddValueH(DataItem[,] d, int r, int y, int x, int dm)
		{
			if (r < 0)
			{
				return;
			}
			data[y][x] = QUADETORConvert.DoubleToString(d[0, r].avg, dm);
			data[y + 1][x] = QUADETORConvert.DoubleToString(d[1, r].avg, dm);
			data[y + 2][x] = QUADETORConvert.DoubleToString(d[2, r].avg, dm);
			if (p4)
			{
				data[y + 3][x] = QUADETORConvert.DoubleToString(d[3, r].avg, dm);
			}
			data[y + 4][x] = QUADETORConvert.DoubleToString(d[0, r].min, dm);
			data[y + 5][x] = QUADETORConvert.DoubleToString(d[1, r].min, dm);
			data[y + 6][x] = QUADETORConvert.DoubleToString(d[2, r].min, dm);
			if (p4)
			{
				data[y + 7][x] = QUADETORConvert.DoubleToString(d[3, r].min, dm);
			}
			data[y + 8][x] = QUADETORConvert.DoubleToString(d[0, r].max, dm);
			data[y + 9][x] = QUADETORConvert.DoubleToString(d[1, r].max, dm);
			data[y + 10][x] = QUADETORConvert.DoubleToString(d[2, r].max, dm);
			if (p4)
			{
				data[y + 11][x] = QUADETORConvert.DoubleToString(d[3, r].max, dm);
			}
			data[y + 12][x] = QUADETORConvert.DoubleToString(d[0, r].std, dm);
			data[y + 13][x] = QUADETORConvert.DoubleToString(d[1, r].std, dm);
			data[y + 14][x] = QUADETORConvert.DoubleToString(d[2, r].std, dm);
			if (p4)
			{
				data[y + 15][x] = QUADETORConvert.DoubleToString(d[3, r].std, dm);
			}
		}

		public void AddValue(int id)
		{
			// Column 0 holds the labels and column 1 the header values, so point id goes to column
			// id + 2.
			int x = id + 2;
			Mpoint mpoint = input.list[id];
			cmk.Set(mpoint);
			// Waits tim1 milliseconds after setting the calibrator so the output can settle before
			// measuring.
			System.Threading.Thread.Sleep(tim1);
			M.Measure();
			// Measures again if channel 1 spread exceeds 4% of its average. For example, avg 230,
			// max 236 and min 226 gives 10/230 ≈ 0.043. The check is skipped when the setpoint is
			// zero. At most two extra measurements are made, and the last result is used
			// unchecked.
			if (mpoint.i1 != 0f && Math.Abs(M.r.I[0].max - M.r.I[0].min) / M.r.I[0].avg > 0.04)
			{
				M.Measure();
			}
			if (mpoint.u1 != 0f && Math.Abs(M.r.U[0].max - M.r.U[0].min) / M.r.U[0].avg > 0.04)
			{
				M.Measure();
			}
			data[26][x] = mpoint.f.ToString();
			data[27][x] = mpoint.u1.ToString();
			data[28][x] = mpoint.u2.ToString();
			data[29][x] = mpoint.u3.ToString();
			data[30][x] = mpoint.fiu1.ToString();
			data[31][x] = mpoint.fiu2.ToString();
			data[32][x] = mpoint.fiu3.ToString();
			data[33][x] = mpoint.i1.ToString();
			data[34][x] = mpoint.i2.ToString();
			data[35][x] = mpoint.i3.ToString();
			data[36][x] = mpoint.fi1.ToString();
			data[37][x] = mpoint.fi2.ToString();
			data[38][x] = mpoint.fi3.ToString();
			data[43][x] = M.r.T.avg.ToString();
			data[44][x] = DateTime.Now.ToShortTimeString();
			AddValueL(M.r.U, 48, x, 6);
			AddValueL(M.r.I, 67, x, 6);
			AddValueL(M.r.P, 86, x, 6);
			AddValueL(M.r.Q, 105, x, 6);
			data[124][x] = QUADETORConvert.DoubleToString(M.r.UnbU.avg, 3);
			data[125][x] = QUADETORConvert.DoubleToString(M.r.UnbU.min, 3);
			data[126][x] = QUADETORConvert.DoubleToString(M.r.UnbU.max, 3);
			data[127][x] = QUADETORConvert.DoubleToString(M.r.UnbU.std, 3);
			UpdateGrid();
		}

		public void AddValueH(int id)
		{
			int x = id + 2;
			Mpoint mpoint = input.list[id];
			cmk.SetH(mpoint);
			System.Threading.Thread.Sleep(tim1);
			M.Measure();
			data[26][x] = mpoint.H_Unom.ToString();
			data[27][x] = mpoint.H_Order.ToString();
			data[28][x] = mpoint.H_Amp.ToString();
			data[29][x] = mpoint.H_Inom.ToString();
			data[30][x] = mpoint.H_Orderi.ToString();
			data[31][x] = mpoint.H_Ampi.ToString();
			data[43][x] = M.r.T.avg.ToString();
			data[44][x] = DateTime.Now.ToShortTimeString();
			AddValueH(M.r.Hu, (int)mpoint.H_Order - 1, 48, x, 6);
			AddValueH(M.r.Hi, (int)mpoint.H_Orderi - 1, 67, x, 6);
			// THD values reuse the four-channel block layout at the rows labelled by
			// bStart2H_Click.
			AddValueL(M.r.THDu, 86, x, 6);
			AddValueL(M.r.THDi, 105, x, 6);
			UpdateGrid();
		}

		public void Work2()
		{
			// cmk.init is cleared before the first point. Stop is checked only after a point
			// finishes, so a stop request lets the current point complete.
			cmk.init = false;
			for (int i = 0; i < input.list.Count; i++)
			{
				AddValue(i);
				if (Stop)
				{
					break;
				}
			}
			// The calibrator chosen in Start_Init2 is switched off, whether the loop ended
			// normally or through Stop.
			if (cmk.fluke)
			{
				FlukeKalibrator.Vypni();
			}
			else
			{
				MeatestNewKalibrator.Vypni();
			}
		}

		public void Work2H()
		{
			cmk.init = false;
			for (int i = 0; i < input.list.Count; i++)
			{
				AddValueH(i);
				if (Stop)
				{
					break;
				}
			}
			if (cmk.fluke)
			{
				// The first calibrator type also has its harmonics cleared before switching off,
				// so harmonic settings do not carry into the next run.
				FlukeKalibrator.ClearHarmonics();
				FlukeKalibrator.Vypni();
			}
			else
			{
				MeatestNewKalibrator.Vypni();
			}
		}

		/// <summary>
		/// Writes the strings across row y from column x onward, then refreshes the grid once.
		/// </summary>
		private void WriteLN(int y, int x, params string[] s)
		{
			for (int i = 0; i < s.Length; i++)
			{
				data[y][i + x] = s[i];
			}
			UpdateGrid();
		}
	}
}
