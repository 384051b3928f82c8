/*
 * Shows reactive power compensation results: a graph of the data and three read-only grids with
 * statistics before compensation, statistics after compensation and one row per compensator
 * section. The constructor builds the designer layout, swaps in translated captions, gives the
 * shared data object to the graph and then fills all three grids once through CalculateStats.
 * CalculateStats works out the sampling step in hours from the time axis, reduces each phase
 * series and the sum series with GetEnergy and GetMinMax, and turns the results into StatsRow
 * lists. Each grid column binds by FieldName to the read-only N properties of StatsRow and
 * SectionRow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using p = Resources.GlobalTR;

namespace QCompensation
{
	public partial class QCompPanel : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Set in the constructor before CalculateStats runs; CalculateStats reads every series
		/// from it.
		/// </summary>
		private QCompensationPlugin.Data data;

		#region Overrides

		#region _____________________________________________________________

		/// <summary>
		/// Overwrites the captions set by InitializeComponent, so it must run after it. Phase0 is a
		/// format string filled with the phase number, for example 2 for the second phase.
		/// </summary>
		private void Translate()
		{
			colPhase1.Caption = string.Format(p.Phase0, 1);
			colPhase2.Caption = string.Format(p.Phase0, 2);
			colPhase3.Caption = string.Format(p.Phase0, 3);
			colPhaseS.Caption = p.Phases_SUM;
			colQuantity.Caption = p.Quantity;
			colSwitchTime.Caption = p.SwitchonTime;
			colType.Caption = p.Type;

			gridColumn1.Caption = p.Quantity;
			gridColumn2.Caption = string.Format(p.Phase0, 1);
			gridColumn3.Caption = string.Format(p.Phase0, 2);
			gridColumn4.Caption = string.Format(p.Phase0, 3);
			gridColumn5.Caption = p.Phases_SUM;

			gvSections.ViewCaption = p.SectionsStats;
			gvStats.ViewCaption = p.BeforeCompensation;
			gvStatsC.ViewCaption = p.AfterCompensation;
		}

		#endregion

		#endregion

		#region ========= CONSTRACTION

		#region Constructor
		/// <summary>
		/// The order matters: controls must exist before Translate and before the graph receives
		/// data.
		/// </summary>
		public QCompPanel(QCompensationPlugin.Data data)
		{
			InitializeComponent();
			Translate();
			this.data = data;
			qCompGraph1.SetData(data);
			CalculateStats(0, data.Q1.Length);
		}

		#endregion

		#endregion

		#region private Methods

		#region Metoda	: CalculateStats(int start, int end)
		private void CalculateStats(int start, int end)
		{
			// Both time values are ZedGraph XDate numbers, so the step is taken from the gap
			// between the second and third samples; the series needs at least three samples and an
			// even spacing for this step to hold for every sample.
			TimeSpan Length = ZedGraph.XDate.XLDateToDateTime(data.Time[2]) -
			ZedGraph.XDate.XLDateToDateTime(data.Time[1]); //krok měření v hodinách

			List<StatsRow> rows = new List<StatsRow>();

			float min, max, min1, max1, min2, max2, min3, max3;
			float avg, avg1, avg2, avg3;
			float hours = (float)Length.TotalHours;	//převod času na energii

			// Each call overwrites the shared min/max locals, so every block of calls must finish
			// before its rows are built. GetEnergy puts the positive sum in the first out value
			// and the negative sum in the second, so "Inductive E" holds positive reactive energy
			// and "Capacitive E" negative.
			bool bEnerg1 = GetEnergy(data.Q1, out min, out max, hours);
			bool bEnerg2 = GetEnergy(data.Q2, out min1, out max1, hours);
			bool bEnerg3 = GetEnergy(data.Q3, out min2, out max2, hours);
			bool bEnergS = GetEnergy(data.QS, out min3, out max3, hours);

			// The two rows are added when at least one of the four series has a finite value.
			if (bEnerg1 || bEnerg2 || bEnerg3 || bEnergS)
			{
				rows.Add(new StatsRow("Inductive E", "varh", min, min1, min2, min3));
				rows.Add(new StatsRow("Capacitive E", "varh", max, max1, max2, max3));
			}
			bool bMinMax1 = GetMinMax(data.dQ1, out min, out max, out avg);
			bool bMinMax2 = GetMinMax(data.dQ2, out min1, out max1, out avg1);
			bool bMinMax3 = GetMinMax(data.dQ3, out min2, out max2, out avg2);
			bool bMinMaxS = GetMinMax(data.dQS, out min3, out max3, out avg3);

			if (bMinMax1 || bMinMax2 || bMinMax3 || bMinMaxS)
			{
				rows.Add(new StatsRow("min.\u0394Q", "var", min, min1, min2, min3));
				rows.Add(new StatsRow("max.\u0394Q", "var", max, max1, max2, max3));
			}

			bool bCos1 = GetMinMax(data.Cos1, out min, out max, out avg);
			bool bCos2 = GetMinMax(data.Cos2, out min1, out max1, out avg1);
			bool bCos3 = GetMinMax(data.Cos3, out min2, out max2, out avg2);
			bool bCosS = GetMinMax(data.CosS, out min3, out max3, out avg3);

			if (bCos1 || bCos2 || bCos3 || bCosS)
			{
				rows.Add(StatsRow.Cos("min.cos \u03c6", min, min1, min2, min3));
				rows.Add(StatsRow.Cos("max.cos \u03c6", max, max1, max2, max3));
			}

			// The second half repeats the same three blocks on the compensated series, whose names
			// end in c, for the right-hand grid.
			gcStats.DataSource = rows;

			rows = new List<StatsRow>();

			bEnerg1 = GetEnergy(data.Q1c, out min, out max, hours);
			bEnerg2 = GetEnergy(data.Q2c, out min1, out max1, hours);
			bEnerg3 = GetEnergy(data.Q3c, out min2, out max2, hours);
			bEnergS = GetEnergy(data.QSc, out min3, out max3, hours);

			if (bEnerg1 || bEnerg2 || bEnerg3 || bEnergS)
			{
				rows.Add(new StatsRow("Inductive E", "varh", min, min1, min2, min3));
				rows.Add(new StatsRow("Capacitive E", "varh", max, max1, max2, max3));
			}

			bMinMax1 = GetMinMax(data.dQ1c, out min, out max, out avg);
			bMinMax2 = GetMinMax(data.dQ2c, out min1, out max1, out avg1);
			bMinMax3 = GetMinMax(data.dQ3c, out min2, out max2, out avg2);
			bMinMaxS = GetMinMax(data.dQSc, out min3, out max3, out avg3);

			if (bMinMax1 || bMinMax2 || bMinMax3 || bMinMaxS)
			{
				rows.Add(new StatsRow("min.\u0394Q", "var", min, min1, min2, min3));
				rows.Add(new StatsRow("max.\u0394Q", "var", max, max1, max2, max3));
			}

			bCos1 = GetMinMax(data.Cos1c, out min, out max, out avg);
			bCos2 = GetMinMax(data.Cos2c, out min1, out max1, out avg1);
			bCos3 = GetMinMax(data.Cos3c, out min2, out max2, out avg2);
			bCosS = GetMinMax(data.CosSc, out min3, out max3, out avg3);

			if (bCos1 || bCos2 || bCos3 || bCosS)
			{
				rows.Add(StatsRow.Cos("min.cos \u03c6", min, min1, min2, min3));
				rows.Add(StatsRow.Cos("max.cos \u03c6", max, max1, max2, max3));
			}

			gcStatsC.DataSource = rows;

			List<SectionRow> secRows = new List<SectionRow>();
			foreach (Compensator item in data.comp)
				secRows.Add(new SectionRow(item));

			gcSections.DataSource = secRows;
		}
		#endregion

		#region Metoda	: GetMinMax(float[] data, out float min, out float max, out float avg)
		/// <summary>
		/// Skips NaN and infinite samples. With no finite sample min stays at float.MaxValue, so
		/// the method returns false, and avg becomes 0/0, which is NaN.
		/// </summary>
		private bool GetMinMax(float[] data, out float min, out float max, out float avg)
		{
			min = float.MaxValue;
			max = float.MinValue;
			avg = float.NaN;
			int cnt = 0;
			float sum = 0;
			foreach (float value in data)
			{
				if (!QUADETOR.Types.QUADETORConvert.IsNaNorInfinity(value))
				{
					if (value < min)
						min = value;
					if (value > max)
						max = value;
					sum += value;
					cnt++;
				}
			}
			avg = sum / cnt;
			return min != float.MaxValue;
		}
		#endregion

		#region Metoda	: GetEnergy(float[] data, out float Eplus, out float Eminus, float div)
		/// <summary>
		/// Adds positive samples to Eplus and the magnitudes of negative samples to Eminus, then
		/// scales both by the step in hours. Example: samples 100, -50 and 200 var with a 0.25 h
		/// step give Eplus 75 varh and Eminus 12.5 varh. Returns true if any sample was finite.
		/// </summary>
		private bool GetEnergy(float[] data, out float Eplus, out float Eminus, float div)
		{
			Eplus = 0;
			Eminus = 0;
			int cnt = 0;
			bool bRet = false;
			foreach (float value in data)
			{
				if (!QUADETOR.Types.QUADETORConvert.IsNaNorInfinity(value))
				{
					bRet = true;
					if (value < 0)
						Eminus -= value;
					else
						Eplus += value;
					cnt++;
				}
			}
			Eminus *= div;
			Eplus *= div;
			return bRet;
		}
		#endregion

		#region Metoda	: gvSections_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		/// <summary>
		/// Colors each section row by the phase in its type, using the same colors as the Phase 1,
		/// 2 and 3 columns of the statistics grids. Any other type keeps the default appearance.
		/// </summary>
		private void gvSections_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			string type = (gvSections.GetRow(e.RowHandle) as SectionRow).Type;
			switch (type)
			{
				case "C1":
				case "L1":
					e.Appearance.BackColor = Color.FromArgb(192, 255, 192);
					break;
				case "C2":
				case "L2":
					e.Appearance.BackColor = Color.FromArgb(192, 255, 255);
					break;
				case "C3":
				case "L3":
					e.Appearance.BackColor = Color.FromArgb(255, 192, 192);
					break;
			}
		}
		#endregion

		#endregion

		#region Statistcs Classes
		public class StatsRow
		{
			public string Quantity;
			public string Phase1;
			public string Phase2;
			public string Phase3;
			public string PhaseS;

			public StatsRow() { }
			/// <summary>
			/// Scales all four values by one shared unit prefix chosen from the largest magnitude,
			/// so a row never mixes prefixes. Example: 1500, -2500, 800 and 4800 give 4800 as the
			/// magnitude passed to GetPrefixUnit, which returns the prefixed unit and sets div to
			/// the factor applied to every value.
			/// </summary>
			public StatsRow(string Quantity, string unit, float p1, float p2, float p3, float pS)
			{
				float max = p1 > 0 ? p1 : -p1;
				float tmp = p2 > 0 ? p2 : -p2;
				if (tmp > max) max = tmp;
				tmp = p3 > 0 ? p3 : -p3;
				if (tmp > max) max = tmp;
				tmp = pS > 0 ? pS : -pS;
				if (tmp > max) max = tmp;
				float div = 1;
				unit = QUADETOR.Types.QUADETORConvert.GetPrefixUnit(unit, max, ref div);
				this.Quantity = Quantity + "[" + unit + "]";
				Phase1 = QUADETOR.Types.QUADETORConvert.DoubleToString(p1 * div, 4);
				Phase2 = QUADETOR.Types.QUADETORConvert.DoubleToString(p2 * div, 4);
				Phase3 = QUADETOR.Types.QUADETORConvert.DoubleToString(p3 * div, 4);
				PhaseS = QUADETOR.Types.QUADETORConvert.DoubleToString(pS * div, 4);
			}

			public static StatsRow Cos(string quantity, float p1, float p2, float p3, float pS)
			{
				StatsRow ret = new StatsRow();
				ret.Quantity = quantity;
				ret.Phase1 = getCos(p1);
				ret.Phase2 = getCos(p2);
				ret.Phase3 = getCos(p3);
				ret.PhaseS = getCos(pS);
				return ret;
			}

			/// <summary>
			/// Values above 1 hold a leading factor stored as 2 minus the cosine. Example: 1.05
			/// shows as 0.95L and 0.92 shows as 0.92C. Any formatted text starting with "1" is
			/// shown as plain "1" without a suffix.
			/// </summary>
			private static string getCos(float value)
			{
				if (value > 1)
				{
					string str = QUADETOR.Types.QUADETORConvert.DoubleToString(2 - value, 4);
					return str.StartsWith("1") ? "1" : str + 'L';	// Leading cos
				}
				else
				{
					string str = QUADETOR.Types.QUADETORConvert.DoubleToString(value, 4);
					return str.StartsWith("1") ? "1" : str + 'C';   // normal cos
				}
			}
			/// <summary>
			/// The grid columns bind to these properties through their FieldName.
			/// </summary>
			public string QuantityN { get { return Quantity; } }
			public string Phase1N { get { return Phase1; } }
			public string Phase2N { get { return Phase2; } }
			public string Phase3N { get { return Phase3; } }
			public string PhaseSN { get { return PhaseS; } }
		}

		public class SectionRow
		{
			public string Section;
			public string Type;
			public float Value;
			public TimeSpan SwitchTime;

			public string SectionN { get { return Section; } }
			public string TypeN { get { return Type; } }
			public float ValueN { get { return Value; } }
			public TimeSpan SwitchTimeN { get { return SwitchTime; } }

			/// <summary>
			/// Section numbers shown in the grid start at 1. Value is the magnitude of the summed
			/// phase values divided by 1000, matching the kvar column caption: phases of -5000 each
			/// give 15.
			/// </summary>
			public SectionRow(Compensator c)
			{
				Section = (c.Index + 1).ToString();
				float v = (c.Phase1 + c.Phase2 + c.Phase3) / 1000;
				Value = v > 0 ? v : -v;
				SwitchTime = c.TotalSwitch;
				Type = c.GetTypeC();
			}
		}
		#endregion
	}
}
