/*
 * Computes per-phase electrical power quantities from archive rows and totals them per report
 * entry, then renders the totals as DevExpress report tables. PowerCalc resolves, once per row
 * type, which of up to eight phases expose the needed voltage, current, active and reactive power
 * properties, and recomputes each such phase's PowerVals for every row. PowerValsSum keeps one
 * PowerValsSumPh per phase slot plus an optional three-phase Power3PSum; their Add methods feed
 * Sum accumulators that track count, total, minimum and maximum. AddToReport then writes either
 * averages or the largest-magnitude values into tables inside panels, advancing the shared y
 * (report) and yy (panel) layout offsets.
 */
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using Resources;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace PowerReport.eplug
{
	
	
	public class PowerCalc
	{
		/// <summary>
		/// Holds only the phases whose eight properties all resolved for oType, so it may have
		/// fewer than eight entries. It stays null until the first call to Calculate with a
		/// UniArchiveBase row.
		/// </summary>
		public PowerVals[] Phases;
		/// <summary>
		/// Row type that Phases was built for; a row of a different type triggers a rebuild.
		/// </summary>
		public Type oType;
		
		/// <summary>
		/// Returns false without touching Phases for rows that are not UniArchiveBase. Results are
		/// written into the reused PowerVals objects, so callers must pass them on (for example
		/// with PowerValsSum.Add) before the next call overwrites them.
		/// </summary>
		public bool Calculate(QuadetorStructure row)
		{
			if (!(row is UniArchiveBase)) return false;
			Type type = row.GetType();
			if (oType != type)
			{
				List<PowerVals> d = new List<PowerVals>();
				// Phase indexes 0 to 7 are tried; any phase missing one of its properties is
				// dropped rather than kept with null descriptors.
				for (int i = 0; i < 8; i++)
				{
					PowerVals l = new PowerVals(i);
					if (l.SetProps(type)) d.Add(l);					
				}
				Phases = d.ToArray();
				oType = type;
			}

			foreach (PowerVals wal in Phases) wal.Calc(row);
			return true;
		}
	}
	
	
	
	
	public class PowerVals
	{
		public int Phase;
		public string PhaseStr;
		/// <summary>
		/// Descriptors for total and fundamental-harmonic ("1" suffix) voltage, current, active and
		/// reactive power of this phase, resolved by SetProps.
		/// </summary>
		PropertyDescEx propV, propV1, propI, propI1, propP, propP1, propQ, propQ1;

		/// <summary>
		/// Filled by Calc from the most recent row; derived values depend on the ones read before
		/// them in Calc.
		/// </summary>
		public float V, VH, V1, THDV, I, IH, I1, THDI, P, P1, PH, Q, Q1, S, S1, SN, DI, DV, SH, DH, N, PF1, PF, SNS1;

		public PowerVals(int Phase)
		{
			this.Phase = Phase;
			// One-based text used in property names, so Phase 0 looks up names such as
			// "U_avg_U1_C".
			PhaseStr = (Phase + 1).ToString();
		}
		
		/// <summary>
		/// For each fundamental-harmonic value the "Harmonics/" name is tried first, then the
		/// alternative name. Returns true only when all eight descriptors resolved; Calc relies on
		/// this because it dereferences them without null checks.
		/// </summary>
		public bool SetProps(Type t)
		{
			PropertyDescEx.GetProperties(t,null);		
			propV = PropertyDescEx.GetByName2("U_avg_U" + PhaseStr + "_C", t);
			propV1 = PropertyDescEx.GetByName2("Harmonics/Ufh_U_" + PhaseStr + "fh_C", t);
			if (propV1 == null) propV1 = PropertyDescEx.GetByName2("Fund. Harmonic_U_" + PhaseStr + "fh_C", t);
			propI = PropertyDescEx.GetByName2("I_avg_I" + PhaseStr + "_C", t);
			propI1 = PropertyDescEx.GetByName2("Harmonics/Ifh_I_" + PhaseStr + "fh_C", t);
			if (propI1 == null) propI1 = PropertyDescEx.GetByName2("Fund. Harmonic_I_" + PhaseStr + "fh_C", t);
			propP = PropertyDescEx.GetByName2("P_avg_P" + PhaseStr + "_C", t);
			propP1 = PropertyDescEx.GetByName2("Harmonics/Pfh_avg_Pfh" + PhaseStr + "_C", t);
			if (propP1 == null) propP1 = PropertyDescEx.GetByName2("Pfh_avg_Pfh" + PhaseStr + "_C", t);
			propQ = PropertyDescEx.GetByName2("Q_avg_Q" + PhaseStr + "_C", t);
			propQ1 = PropertyDescEx.GetByName2("Harmonics/Qfh_avg_Qfh" + PhaseStr + "_C", t);
			if (propQ1 == null) propQ1 = PropertyDescEx.GetByName2("Qfh_avg_Qfh" + PhaseStr + "_C", t);
			return (propV != null && propV1 != null && propI != null && propI1 != null && propP != null && propP1 != null && propQ != null && propQ1 != null);
		}
		
		/// <summary>
		/// Returns sqrt(a² − b²), or 0 when |a| ≤ |b| instead of NaN. Example: a=5, b=3 gives 4;
		/// a=3, b=5 gives 0.
		/// </summary>
		private float SqrtAB(float a, float b)
		{
			a *= a;
			b *= b;
			if (a > b) return (float)Math.Sqrt(a - b);
			return 0;
		}
		
		/// <summary>
		/// Each property value is unboxed straight to float, so the property must hold a float.
		/// Float division by zero yields Infinity or NaN rather than throwing; Sum.Add filters such
		/// values through QUADETORConvert.IsNaNInfinityOrMaxMin before counting them.
		/// </summary>
		public void Calc(QuadetorStructure row)
		{
			V = (float)propV.GetValue(row);
			V1 = (float)propV1.GetValue(row);
			VH = SqrtAB(V,V1);
			// Example: V=230, V1=229 gives VH = sqrt(52900 − 52441) ≈ 21.42 and THDV ≈ 0.0935.
			THDV = VH / V1;
			I = (float)propI.GetValue(row);
			I1 = (float)propI1.GetValue(row);
			IH = SqrtAB(I,I1);
			THDI = IH / I1;
			P = (float)propP.GetValue(row);
			P1 = (float)propP1.GetValue(row);
			// Plain difference, so PH can be negative, unlike the SqrtAB results, which are never
			// negative.
			PH = P - P1;
			Q = (float)propQ.GetValue(row);
			Q1 = (float)propQ1.GetValue(row);
			S = V * I;
			S1 = V1 * I1;
			SN = SqrtAB(S,S1);
			// Cross products of fundamental and harmonic parts: DI uses harmonic current, DV uses
			// harmonic voltage, SH uses both.
			DI = V1 * IH;
			DV = VH * I1;
			SH = VH * IH;
			DH = SqrtAB(SH,PH);
			// Example: S=100, P=60 gives N = sqrt(10000 − 3600) = 80.
			N = SqrtAB(S,P);
			PF1 = P1 / S1; 
			PF = P / S;
			SNS1 = SN / S1;
		}
	}


    #region Sumy

	/// <summary>
	/// A value type: calls such as P.Add(...) on a field change that field in place, but a copy
	/// taken into a local variable or read through a property would accumulate separately.
	/// </summary>
	public struct Sum
	{
		public float sum;
		public int cnt;
		public float max, min;

		/// <summary>
		/// Parameter order is (min, max). Callers seed min with float.MaxValue and max with
		/// float.MinValue, so the first accepted value replaces both.
		/// </summary>
		public Sum(float min, float max)
		{
			this.max = max;
			this.min = min;
			cnt = 0;
			sum = 0;

		}

		public void Add(float val)
		{
			// Rejected values change neither count nor extremes, so averages cover only accepted
			// samples.
			if (QUADETORConvert.IsNaNInfinityOrMaxMin(val)) return;
			if (val > max) max = val;
			if (val < min) min = val;
			sum += val;
			cnt += 1;
		}

		/// <summary>
		/// Keeps the sign of whichever extreme is larger in magnitude. Example: min=-7, max=5 gives
		/// -7; on equal magnitudes min is returned. An empty sum gives NegativeInfinity.
		/// </summary>
		public float maxAbs
		{
			get
			{
				if (cnt == 0) return float.NegativeInfinity;
				if (Math.Abs(max) > Math.Abs(min)) return max;
				return min;
			}
		}

		public float val
		{
			get
			{
				// NegativeInfinity marks "no samples" rather than dividing 0 by 0.
				if (cnt == 0) return float.NegativeInfinity;
				return sum / cnt;
			}
		}
	}

	/// <summary>
	/// Accumulators for one phase. Only the quantities listed here are totalled; V, I, Q and the
	/// THD values from PowerVals are not.
	/// </summary>
	public class PowerValsSumPh
		{
			public int Phase;
			public Sum S, S1, SN, SH, P, P1, PH, N, Q1, DI, DV, DH, PF1, PF, SNS1;

		public PowerValsSumPh()
		{

			S = new Sum(float.MaxValue, float.MinValue);
			S1 = new Sum(float.MaxValue, float.MinValue);
			SN = new Sum(float.MaxValue, float.MinValue);
			SH = new Sum(float.MaxValue, float.MinValue);
			P = new Sum(float.MaxValue, float.MinValue);
			P1 = new Sum(float.MaxValue, float.MinValue);
			PH = new Sum(float.MaxValue, float.MinValue);
			N = new Sum(float.MaxValue, float.MinValue);
			Q1 = new Sum(float.MaxValue, float.MinValue);
			DI = new Sum(float.MaxValue, float.MinValue);
			DV = new Sum(float.MaxValue, float.MinValue);
			DH = new Sum(float.MaxValue, float.MinValue);
			PF = new Sum(float.MaxValue, float.MinValue);
			PF1 = new Sum(float.MaxValue, float.MinValue);
			SNS1 = new Sum(float.MaxValue, float.MinValue);

		}
		/// <summary>
		/// Each call adds one row's values to every accumulator; each Sum still skips its own
		/// rejected values independently.
		/// </summary>
		public void Add(PowerVals vals)
			{
				P.Add(vals.P);
				P1.Add(vals.P1);
				PH.Add(vals.PH);
				Q1.Add(vals.Q1);
				S.Add(vals.S);
				S1.Add(vals.S1);
				SN.Add(vals.SN);
				DI.Add(vals.DI);
				DV.Add(vals.DV);
				SH.Add(vals.SH);
				DH.Add(vals.DH);
				N.Add(vals.N);
				PF1.Add(vals.PF1);
				PF.Add(vals.PF);
				SNS1.Add(vals.SNS1);
			}

		}

		public class PowerValsSum
	{
		public int RecID;
		public DateTime eTime;
		public PowerValsSumPh[] Phases;
		public Power3PSum P3;

		/// <summary>
		/// With phases set there are eight slots indexed by PowerVals.Phase; with ph3 set P3 is
		/// created. If a flag is false, the matching field stays null and Add or Add3P throws
		/// NullReferenceException.
		/// </summary>
		public PowerValsSum(DateTime eTime , int RecID, bool phases, bool ph3)
		{
			this.RecID = RecID;
			this.eTime = eTime;
			if (phases)
			{
				Phases = new PowerValsSumPh[8];
				for (int i = 0; i < 8; i++) Phases[i] = new PowerValsSumPh();
			}
			if (ph3)
			{
				P3 = new Power3PSum();
			}
		}

		/// <summary>
		/// The P accumulator's count is used as the marker that a phase or the three-phase total
		/// received data.
		/// </summary>
		public bool AnyData
		{
			get
			{
				if (Phases != null)
				{
					foreach (PowerValsSumPh p in Phases)
					{
						if (p != null && p.P.cnt > 0) return true;
					}
				}
				if (P3 != null && P3.P.cnt > 0) return true;
				return false;
			}
		}
		/// <summary>
		/// Only phases present in pwr.Phases are updated; the other slots keep their earlier
		/// totals.
		/// </summary>
		public void Add(PowerCalc pwr)
		{
			foreach (PowerVals p in pwr.Phases)
			{
				Phases[p.Phase].Add(p);
			}
		}

		public void Add3P(Power3PCalc pwr)
		{
			P3.Add(pwr);
		}

		/// <summary>
		/// Comparison for sorting by eTime, with RecID as tie-breaker for entries at the same time.
		/// </summary>
		public static int SortByDate(PowerValsSum a, PowerValsSum b)
		{
			int res = a.eTime.CompareTo(b.eTime);
			if (res != 0) return res;
			return a.RecID.CompareTo(b.RecID);
		}

		public void AddToReport(XtraReport_TT report, SmpMeasNameDB rec, DevExpress.XtraReports.UI.XRLabel parBookMark, ReportInterval interval, ref float y, bool bookmark, bool phases, bool ph3, bool max, DevExpress.XtraReports.UI.XRPanel panel, ref float yy, string cultureName, bool isNL)
		{

			// A panel is created here only when the caller passes none; y moves down 20 for it and
			// yy restarts at 0, since yy is relative to the panel.
			if (panel == null)
			{
				panel = new DevExpress.XtraReports.UI.XRPanel();
				panel.WidthF = 650;
				panel.HeightF = 10;
				panel.LocationF = new DevExpress.Utils.PointFloat(0, y += 20);
				report.Detail.Controls.Add(panel);
				yy = 0;
			}

			DateTime time = this.eTime;
			// time is updated by reference through interval.SubInterval and then used for the
			// heading label.
			interval.SubInterval(this.eTime, ref time);
			var pc = panel.Controls;

			pc.Add(Report_UT.CreateLabels(rec.MeasurementPath, interval.TimeToString(time), ref yy, parBookMark, bookmark));
			bool created = false;

			if (phases)
			{
				List<string> cels = new List<string>();
				List<PowerValsSumPh> vals = new List<PowerValsSumPh>();
				cels.Add(GlobalTR.Quantity);
				// A column appears only for a phase with at least one P sample, headed by its
				// one-based phase number; vals keeps the same order as the header cells.
				if (this.Phases[0] != null && this.Phases[0].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 1)); vals.Add(this.Phases[0]); }
				if (this.Phases[1] != null && this.Phases[1].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 2)); vals.Add(this.Phases[1]); }
				if (this.Phases[2] != null && this.Phases[2].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 3)); vals.Add(this.Phases[2]); }
				if (this.Phases[3] != null && this.Phases[3].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 4)); vals.Add(this.Phases[3]); }
				if (this.Phases[4] != null && this.Phases[4].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 5)); vals.Add(this.Phases[4]); }
				if (this.Phases[5] != null && this.Phases[5].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 6)); vals.Add(this.Phases[5]); }
				if (this.Phases[6] != null && this.Phases[6].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 7)); vals.Add(this.Phases[6]); }
				if (this.Phases[7] != null && this.Phases[7].P.cnt > 0) { cels.Add(string.Format(GlobalTR.Phase0, 8)); vals.Add(this.Phases[7]); }

				if (cels.Count > 0)
				{
					created = true;
					int cnt = vals.Count;
					float[] P = new float[cnt], P1=new float[cnt], PH = new float[cnt], N = new float[cnt], Q1 = new float[cnt], DI = new float[cnt], DV = new float[cnt],
						DH= new float[cnt], S = new float[cnt], S1 = new float[cnt], SN = new float[cnt], SH = new float[cnt], PF = new float[cnt], PF1 = new float[cnt], SNS1 = new float[cnt];
					// max selects the value of largest magnitude per accumulator; otherwise the
					// mean is shown.
					if (max)
					{
						for (int i = 0; i < cnt; i++)
						{

							P[i] = vals[i].P.maxAbs;
							P1[i] = vals[i].P1.maxAbs;
							PH[i] = vals[i].PH.maxAbs;
							N[i] = vals[i].N.maxAbs;
							Q1[i] = vals[i].Q1.maxAbs;
							DI[i] = vals[i].DI.maxAbs;
							DV[i] = vals[i].DV.maxAbs;
							DH[i] = vals[i].DH.maxAbs;
							S[i] = vals[i].S.maxAbs;
							S1[i] = vals[i].S1.maxAbs;
							SN[i] = vals[i].SN.maxAbs;
							SH[i] = vals[i].SH.maxAbs;
							PF[i] = vals[i].PF.maxAbs;
							PF1[i] = vals[i].PF1.maxAbs;
							SNS1[i] = vals[i].SNS1.maxAbs;
						}

					}
					else
					{
						for (int i = 0; i < cnt; i++)
						{

							P[i] = vals[i].P.val;
							P1[i] = vals[i].P1.val;
							PH[i] = vals[i].PH.val;
							N[i] = vals[i].N.val;
							Q1[i] = vals[i].Q1.val;
							DI[i] = vals[i].DI.val;
							DV[i] = vals[i].DV.val;
							DH[i] = vals[i].DH.val;
							S[i] = vals[i].S.val;
							S1[i] = vals[i].S1.val;
							SN[i] = vals[i].SN.val;
							SH[i] = vals[i].SH.val;
							PF[i] = vals[i].PF.val;
							PF1[i] = vals[i].PF1.val;
							SNS1[i] = vals[i].SNS1.val;
						}
					}

					// 21 rows with cnt+1 columns: row 0 is the header, rows 1, 5, 11, 16 and 19
					// are group titles merged across the value columns, and the rows between them
					// hold values.
					Report_UT t = new Report_UT(21,cnt+1,1f);
					for (int i = 1; i < 21; i++) t.Table.Rows[i].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

					t.SetText(0, cels.ToArray());
					t.MergeCells(1, 0, cnt);
					t.SetText(1, GlobalTR.Active);
					t.Table.Rows[1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
					t.SetRowBackColor(1, Report_UT.HeaderColor);
					SetRow("P", "W", P, 2, t);
					SetRow("P1", "W", P1, 3, t);
					SetRow("PH", "W", PH, 4, t);
					t.MergeCells(5, 0, cnt);
					t.SetText(5, GlobalTR.Nonactive);
					t.Table.Rows[5].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
					t.SetRowBackColor(5, Report_UT.HeaderColor);
					SetRow("N", "var", N, 6, t);
					SetRow("Q1", "var", Q1, 7, t);
					SetRow("DI", "var", DI, 8, t);
					SetRow("DV", "var", DV, 9, t);
					SetRow("DH", "var", DH, 10, t);
					t.MergeCells(11, 0, cnt);
					t.SetText(11, GlobalTR.Apparent);
					t.Table.Rows[11].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
					t.SetRowBackColor(11, Report_UT.HeaderColor);
					SetRow("S", "VA", S, 12, t);
					SetRow("S1", "VA", S1, 13, t);
					SetRow("SN", "VA", SN, 14, t);
					SetRow("SH", "VA", SH, 15, t);
					t.MergeCells(16, 0, cnt);
					t.SetText(16, GlobalTR.LineUtilization);
					t.Table.Rows[16].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
					t.SetRowBackColor(16, Report_UT.HeaderColor);
					SetRow("PF", null, PF, 17, t);
					SetRow("PF1", null, PF1, 18, t);
					t.MergeCells(19, 0, cnt);
					t.SetText(19, GlobalTR.HarmonicPollution);
					t.Table.Rows[19].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
					t.SetRowBackColor(19, Report_UT.HeaderColor);
					SetRow("SN/S1", null, SNS1, 20 , t);

					// The non-licence text is sized to the table's height and placed at the same
					// yy, so yy must not yet be advanced.
					if (isNL) pc.Add(Report_UT.CreateNonLicenceText(yy,t.Table.HeightF));

					t.Table.TopF = yy;
					t.Table.LeftF = 0;
					// Leaves 15 units below the table for whatever is added next to this panel.
					yy += t.Table.HeightF + 15;

					pc.Add(t.Table);
				}
			}

			if (ph3)
			{
				// The three-phase table is written only when P3 has P samples.
				if (P3.P.cnt > 0)
				{
					// When the per-phase table was already written, the three-phase table gets its
					// own new panel below it, with y advanced and yy reset.
					if (created)
					{
						panel = new DevExpress.XtraReports.UI.XRPanel();
						panel.WidthF = 650;
						panel.HeightF = 10;
						panel.LocationF = new DevExpress.Utils.PointFloat(0, y += 20);
						report.Detail.Controls.Add(panel);
						pc = panel.Controls;

						yy = 0;
					}

						// 13 rows × 8 columns; the width factor passed for "de-DE" is larger than
						// for other cultures.
						Report_UT t = new Report_UT(13, 8, cultureName == "de-DE" ? 2.25f : 1.7f);
						t.MergeCells(0, 2, 4);
						t.MergeCells(0, 3, 5);
						t.SetText(0, GlobalTR.Quantity + "/" + GlobalTR.Indicator, GlobalTR.Combined, GlobalTR.FundamentalPowers, GlobalTR.NonfundamentalPowers);
						t.SetText(1, GlobalTR.Apparent);
						t.SetText(2, null);
						t.SetText(3, GlobalTR.Active); t.MergeCells(3, 2, 4); t.MergeCells(3, 3, 5);
						t.SetText(4, null); t.MergeCells(4, 2, 4); t.MergeCells(4, 3, 5);
						t.SetText(5, GlobalTR.Nonactive); t.MergeCells(5, 2, 4);
						t.SetText(6, null); t.MergeCells(6, 2, 4);
						t.SetText(7, GlobalTR.LineUtilization); t.MergeCells(7, 2, 4); t.MergeCells(7, 3, 5);
						t.SetText(8, null); t.MergeCells(8, 2, 4); t.MergeCells(8, 3, 5);
						t.SetText(9, GlobalTR.HarmonicPollution); t.MergeCells(9, 2, 4); t.MergeCells(9, 3, 5);
						t.SetText(10, null); t.MergeCells(10, 2, 4); t.MergeCells(10, 3, 5);
						t.SetText(11, GlobalTR.LoadUnbalance); t.MergeCells(11, 2, 4); t.MergeCells(11, 3, 5);
						t.SetText(12, null); t.MergeCells(12, 2, 4); t.MergeCells(12, 3, 5);
						
						
						Color shadeBackCol = Color.FromArgb(200, 255, 200);
						// Odd rows take names with units and even rows below them take numbers,
						// matching SetValCel writing row and row+1.
						for (int i = 1; i < 13; i += 2)
						{
							t.SetRowBackColor(i, shadeBackCol);

							t.Table.Rows[i].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
							t.SetRowBackColor(i+1, Color.White);
						}
						
						

						if (max)
						{
							SetValCel("Se", "VA", P3.Se.maxAbs, 1, 1, t);
							SetValCel("Se1", "VA", P3.Se1.maxAbs, 1, 2, t);
							SetValCel("S1⁺", "VA", P3.S1Plus.maxAbs, 1, 3, t);
							SetValCel("S1U", "VA", P3.S1U.maxAbs, 1, 4, t);
							SetValCel("SeN", "VA", P3.SeN.maxAbs, 1, 5, t);
							SetValCel("SeH", "VA", P3.SeH.maxAbs, 1, 7, t);

							SetValCel("P", "W", P3.P.maxAbs, 3, 1, t);
							SetValCel("P1⁺", "W", P3.P1Plus.maxAbs, 3, 2, t);
							SetValCel("PH", "W", P3.PH.maxAbs, 3, 3, t);

							SetValCel("N", "var", P3.N.maxAbs, 5, 1, t);
							SetValCel("Q1⁺", "var", P3.Q1Plus.maxAbs, 5, 2, t);
							SetValCel("DeI", "var", P3.DeI.maxAbs, 5, 3, t);
							SetValCel("DeV", "var", P3.DeV.maxAbs, 5, 4, t);
							SetValCel("DeH", "var", P3.DeH.maxAbs, 5, 5, t);

							SetValCel("PF", null, P3.PF.maxAbs, 7, 1, t);
							SetValCel("PF1⁺", null, P3.PFPlus.maxAbs, 7, 2, t);

							// These ratios are placed under the column for their group, unlike the
							// other rows, which start at column 1.
							SetValCel("SeN/Se1", null, P3.SeNSe1.maxAbs, 9, 3, t);
							SetValCel("S1U/S1⁺", null, P3.S1US1Plus.maxAbs, 11, 2, t);
						}
						else
						{
							SetValCel("Se", "VA", P3.Se.val, 1, 1, t);
							SetValCel("Se1", "VA", P3.Se1.val, 1, 2, t);
							SetValCel("S1⁺", "VA", P3.S1Plus.val, 1, 3, t);
							SetValCel("S1U", "VA", P3.S1U.val, 1, 4, t);
							SetValCel("SeN", "VA", P3.SeN.val, 1, 5, t);
							SetValCel("SeH", "VA", P3.SeH.val, 1, 7, t);
							SetValCel("P", "W", P3.P.val, 3, 1, t);
							SetValCel("P1⁺", "W", P3.P1Plus.val, 3, 2, t);
							SetValCel("PH", "W", P3.PH.val, 3, 3, t);

							SetValCel("N", "var", P3.N.val, 5, 1, t);
							SetValCel("Q1⁺", "var", P3.Q1Plus.val, 5, 2, t);
							SetValCel("DeI", "var", P3.DeI.val, 5, 3, t);
							SetValCel("DeV", "var", P3.DeV.val, 5, 4, t);
							SetValCel("DeH", "var", P3.DeH.val, 5, 5, t);

							SetValCel("PF", null, P3.PF.val, 7, 1, t);
							SetValCel("PF1⁺", null, P3.PFPlus.val, 7, 2, t);

							SetValCel("SeN/Se1", null, P3.SeNSe1.val, 9, 3, t);
							SetValCel("S1U/S1⁺", null, P3.S1US1Plus.val, 11, 2, t);
						}

					if(isNL) pc.Add(Report_UT.CreateNonLicenceText(yy, t.Table.HeightF));
					t.Table.TopF = yy;
					t.Table.LeftF = 0;
					yy += t.Table.HeightF + 15;

					pc.Add(t.Table);
				}
			}
		}



		/// <summary>
		/// The unit prefix is chosen from the largest absolute value in the row, so all phases in a
		/// row share one scale factor m, and each value is multiplied by m before formatting.
		/// </summary>
		private void SetRow(string Name, string unit, float[] data, int row, Report_UT t)
		{
			float max = 0;
			int cnt = data.Length;
			for (int i = 0; i < cnt; i++)
			{
				float v = data[i];
				if (v < 0) v = -v;
				if (max < v) max = v;
			}
			double m = 1;
			unit = QUADETORConvert.GetPrefixUnit(unit, max, ref m);
			List<string> cels = new List<string>();
			// Quantities without a unit (PF, PF1, SN/S1) show the bare name with no brackets.
			cels.Add(String.IsNullOrEmpty(unit) ? Name : Name + " [" + unit + "]");
			for (int i = 0; i < cnt; i++)
			{
				cels.Add(QUADETORConvert.DoubleToString(data[i] * m, GridFunctions.Digits));
			}
			t.SetText(row, cels.ToArray());
		}

		/// <summary>
		/// The prefix is chosen per single value. The name and unit go in the given row and the
		/// scaled number in the row below, so row+1 must exist in the table.
		/// </summary>
		private void SetValCel( string Name, string unit, float val, int row, int cel, Report_UT t)
		{

			double m = 1;
			unit = QUADETORConvert.GetPrefixUnit(unit, val, ref m);
			t.Table.Rows[row].Cells[cel].Text = unit == null ? Name : Name + "[" + unit + "]";
			t.Table.Rows[row].Cells[cel].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			t.Table.Rows[row].Cells[cel].Font = Report_UT.font;

			t.Table.Rows[row+1].Cells[cel].Text = QUADETORConvert.DoubleToString( val * m, GridFunctions.Digits);
		}
	}
	#endregion

}
