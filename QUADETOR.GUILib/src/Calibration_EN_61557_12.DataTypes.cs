/*
 * Holds the data types a calibration form uses to describe test points and to gather measured
 * statistics. Minputs turns pasted multi-line text into a list of Mpoint test points. Each new
 * point starts as a copy of the previous one, so a value left out keeps the value from the column
 * before it. MeasureD polls an SmpActDataC for a fixed number of samples and feeds each sample to
 * ResultData. ResultData is used in a fixed order: Clear, then Add once per sample, then Compute
 * once, which turns the running sums into means and deviations per phase and across phases.
 */
namespace QUADETOR.GUILib {
	using System.Collections.Generic;
	using QUADETOR.Structures.SMP;
	using QUADETOR.Lib;
	using System.Windows.Forms;
	using log4net;
	using System.Threading;
	using Meziantou.Framework.Win32;
	using System;
	using DevExpress.Xpo;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;

	//-----------------------------------------------------------------------------
	public partial class Calibration_EN_61557_12 : DevExpress.XtraEditors.XtraForm {
		protected static readonly ILog log = LogManager.GetLogger(typeof(Calibration_EN_61557_12));
		static float Ik = 1.0F;

		[NonPersistent]
		public class Row : XPLiteObject {
			[Key(true)] //required for LiteData
			public int key;
			public string c1 = null;
			public string c2 = null;
			public string c3 = null;
			public string c4 = null;
			public string c5 = null;
			public string c6 = null;
			public string c7 = null;
			public string c8 = null;
			public string c9 = null;
			public string c10 = null;
			public string c11 = null;
			public string c12 = null;
			public string c13 = null;
			public string c14 = null;
			public string c15 = null;
			public string c16 = null;
			public string c17 = null;
			public string c18 = null;
			public string c19 = null;
			public string c20 = null;
			public string c21 = null;
			public string c22 = null;
			public string c23 = null;
			public string c24 = null;
			public string c25 = null;
			public string c26 = null;
			public string c27 = null;
			public string c28 = null;
			public string c29 = null;
			public string c30 = null;
			public string c31 = null;
			public string c32 = null;
			public string c33 = null;
			public string c34 = null;
			public string c35 = null;
			public string c36 = null;
			public string c37 = null;
			public string c38 = null;
			public string c39 = null;
			public string c40 = null;
			public string c41 = null;
			public string c42 = null;
			public string c43 = null;
			public string c44 = null;
			public string c45 = null;
			public string c46 = null;
			public string c47 = null;
			public string c48 = null;
			public string c49 = null;
			public string c50 = null;
			public string c51 = null;
			public string c52 = null;
			public string c53 = null;
			public string c54 = null;
			public string c55 = null;
			public string c56 = null;
			public string c57 = null;
			public string c58 = null;
			public string c59 = null;
			public string c60 = null;
			public string c61 = null;
			public string c62 = null;
			public string c63 = null;
			public string c64 = null;
			public string c65 = null;
			public string c66 = null;
			public string c67 = null;
			public string c68 = null;
			public string c69 = null;
			public string c70 = null;
			public string c71 = null;
			public string c72 = null;
			public string c73 = null;
			public string c74 = null;
			public string c75 = null;
			public string c76 = null;
			public string c77 = null;
			public string c78 = null;
			public string c79 = null;
			public string c80 = null;
			public string c81 = null;
			public string c82 = null;
			public string c83 = null;
			public string c84 = null;
			public string c85 = null;
			public string c86 = null;
			public string c87 = null;
			public string c88 = null;
			public string c89 = null;
			public string c90 = null;
			public string c91 = null;
			public string c92 = null;
			public string c93 = null;
			public string c94 = null;
			public string c95 = null;
			public string c96 = null;
			public string c97 = null;
			public string c98 = null;
			public string c99 = null;
			public string c100 = null;

			public Row(int k) {
				key = k;              
			}
			/// <summary>
			/// Zero-based access by reflection: index 0 reads or writes field c1 and index 99 reads
			/// or writes c100. Any other index names no field, so GetField returns null and the
			/// GetValue or SetValue call throws.
			/// </summary>
			public string this[int index] {
				get {
					return (string)typeof(Calibration_EN_61557_12.Row).GetField("c" + (index + 1).ToString()).GetValue(this);
				}
				set {
					typeof(Calibration_EN_61557_12.Row).GetField("c" + (index + 1).ToString()).SetValue(this, value);
				}
			}
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// Jeden MerPoint
        /// </summary>
		public class Mpoint {
			public float f;
			public float u1;
			public float u2;
			public float u3;
			public float fiu1;
			public float fiu2;
			public float fiu3;
			public float i1;
			public float i2;
			public float i3;
			public float fi1;
			public float fi2;
			public float fi3;
			/// <summary>
			/// Setting u gives all three phases the same voltage, while reading it returns phase 1
			/// only.
			/// </summary>
			public float u {
				set { u1 = value; u2 = value; u3 = value; }
				get { return u1; }
			}
			public float i {
				set { i1 = value; i2 = value; i3 = value; }
				get { return i1; }
			}
			public float fi {
				// Each phase's current angle is its voltage angle plus the given shift, brought
				// back below 360 by a single subtraction. Example: fiu2 = 120 and value = 300
				// gives 420, which becomes 60.
				set {
					fi1 = fiu1 + value;
					fi2 = fiu2 + value;
					fi3 = fiu3 + value;
					if(fi1 >= 360) fi1 -= 360;
					if(fi2 >= 360) fi2 -= 360;
					if(fi3 >= 360) fi3 -= 360;
				}
				get {
					return fiu1 - fi1;
				}
			}
			public float H_Unom;
			public float H_Order;
			public float H_Amp;
			public float H_Inom;
			public float H_Orderi;
			public float H_Ampi;
			/// <summary>
			/// The parameter order is frequency, three voltages, three voltage angles, three
			/// currents, then three current angles.
			/// </summary>
			public Mpoint(float f,float u1,float u2,float u3,float fiu1,float fiu2,float fiu3,float i1,float i2,float i3,float fi1,float fi2,float fi3) {
				this.f = f;
				this.u1 = u1; this.u2 = u2; this.u3 = u3;
				this.fiu1 = fiu1; this.fiu2 = fiu2; this.fiu3 = fiu3;
				this.i1 = i1; this.i2 = i2; this.i3 = i3;
				this.fi1 = fi1; this.fi2 = fi2; this.fi3 = fi3;
			}
			public Mpoint(Mpoint p) {
				f = p.f;
				u1 = p.u1; u2 = p.u2; u3 = p.u3;
				fiu1 = p.fiu1; fiu2 = p.fiu2; fiu3 = p.fiu3;
				i1 = p.i1; i2 = p.i2; i3 = p.i3;
				fi1 = p.fi1; fi2 = p.fi2; fi3 = p.fi3;
			}
			/// <summary>
			/// Copies only the six harmonic fields; frequency, voltages, currents and angles stay
			/// zero. The bool only selects this overload and is not read.
			/// </summary>
			public Mpoint(Mpoint p, bool H) {
				H_Unom = p.H_Unom;
				H_Order = p.H_Order;
				H_Amp = p.H_Amp;
				H_Inom = p.H_Inom;
				H_Orderi = p.H_Orderi;
				H_Ampi = p.H_Ampi;
			}
			/// <summary>
			/// Copies the fundamental values but leaves the H_ fields alone; SetH does the reverse.
			/// Minputs relies on this split to carry each group forward separately.
			/// </summary>
			public void Set(Mpoint p) {
				f = p.f;
				u1 = p.u1; u2 = p.u2; u3 = p.u3;
				fiu1 = p.fiu1; fiu2 = p.fiu2; fiu3 = p.fiu3;
				i1 = p.i1; i2 = p.i2; i3 = p.i3;
				fi1 = p.fi1; fi2 = p.fi2; fi3 = p.fi3;
			}
			public void SetH(Mpoint p) {
				H_Unom = p.H_Unom;
				H_Order = p.H_Order;
				H_Amp = p.H_Amp;
				H_Inom = p.H_Inom;
				H_Orderi = p.H_Orderi;
				H_Ampi = p.H_Ampi;
			}
		}
		//-------------------------------------------------------------------------
		public class Minputs {
			/// <summary>
			/// Startovní bod
			/// </summary>
            public Mpoint Sp = new Mpoint(50, 230, 230, 230, 0, 120, 240, 0, 0, 0, 0, 120, 240);
            /// <summary>
            /// Running "last point": each parsed column is copied from it and then written back
            /// into it, which carries values forward between columns.
            /// </summary>
            public Mpoint Lp = new Mpoint(50, 230, 230, 230, 0, 120, 240, 0, 0, 0, 0, 120, 240);
			public List<Mpoint> list = new List<Mpoint>();
			public void Set(string s) {
				list.Clear();
				// Normalizes the text so that each line is one quantity and single spaces separate
				// tokens. Each pass of the following loop halves runs of spaces, so 50 passes
				// collapse any practical run.
				s = s.Replace('\t', ' ');

				for(int i = 0; i < 50; i++) //protection if someone tries to use 100s of spaces between values
					s = s.Replace("  ", " ");
				s = s.Replace(" \r\n", "\r\n");
				// Removes one trailing CR LF so the split does not yield an empty final line.
				if(s.Length > 2 && s[s.Length - 2] == '\r') s = s.Remove(s.Length - 2);
				s = s.Replace("\n", "");

				// Lines are expected in this order: frequency, U1 to U3, voltage angles 1 to 3, I1
				// to I3, current angles 1 to 3. The first token on each line is skipped by the
				// loop below.
				string[] l = s.Split('\r');
				string[] f = new string[1], un1 = new string[1], un2 = new string[1], un3 = new string[1], fiun1 = new string[1], fiun2 = new string[1], fiun3 = new string[1],
					ii1 = new string[1], ii2 = new string[1], ii3 = new string[1], fii1 = new string[1], fii2 = new string[1], fii3 = new string[1];
				int i13 = 13;
				if(l.Length < i13) i13 = l.Length;
				// With fewer than 13 lines, the index error is logged and the lines read so far
				// are kept. Quantities without a line keep their one-element arrays and therefore
				// only carry values forward.
				try {
					f = l[0].Split(' ');
					un1 = l[1].Split(' ');
					un2 = l[2].Split(' ');
					un3 = l[3].Split(' ');
					fiun1 = l[4].Split(' ');
					fiun2 = l[5].Split(' ');
					fiun3 = l[6].Split(' ');
					ii1 = l[7].Split(' ');
					ii2 = l[8].Split(' ');
					ii3 = l[9].Split(' ');
					fii1 = l[10].Split(' ');
					fii2 = l[11].Split(' ');
					fii3 = l[12].Split(' ');
				} catch(Exception e) {
					log.Error(e);
				}

				// The column count comes only from the frequency, U1, I1 and first current-angle
				// lines. Extra tokens on any other line are ignored.
				int cnt = 0;
				if(f.Length > cnt) cnt = f.Length;
				if(un1.Length > cnt) cnt = un1.Length;
				if(ii1.Length > cnt) cnt = ii1.Length;
				if(fii1.Length > cnt) cnt = fii1.Length;

				// Resetting Lp to Sp makes the first column inherit the start point. Example: "f
				// 50 60" with "U1 230" gives point 1 (50 Hz, 230 V) and point 2 (60 Hz, 230 V
				// carried over).
				Lp.Set(Sp);
				for(int i = 1; i < cnt; i++) {
					Mpoint p = new Mpoint(Lp);
					if(f.Length > i) p.f = Zapamatuj.ToFloat(f[i]);
					if(un1.Length > i) p.u1 = Zapamatuj.ToFloat(un1[i]);
					if(un2.Length > i) p.u2 = Zapamatuj.ToFloat(un2[i]);
					if(un3.Length > i) p.u3 = Zapamatuj.ToFloat(un3[i]);
					if(fiun1.Length > i) p.fiu1 = Zapamatuj.ToFloat(fiun1[i]);
					if(fiun2.Length > i) p.fiu2 = Zapamatuj.ToFloat(fiun2[i]);
					if(fiun3.Length > i) p.fiu3 = Zapamatuj.ToFloat(fiun3[i]);
					if(ii1.Length > i) p.i1 = Zapamatuj.ToFloat(ii1[i]);
					if(ii2.Length > i) p.i2 = Zapamatuj.ToFloat(ii2[i]);
					if(ii3.Length > i) p.i3 = Zapamatuj.ToFloat(ii3[i]);
					if(fii1.Length > i) p.fi1 = Zapamatuj.ToFloat(fii1[i]);
					if(fii2.Length > i) p.fi2 = Zapamatuj.ToFloat(fii2[i]);
					if(fii3.Length > i) p.fi3 = Zapamatuj.ToFloat(fii3[i]);
					Lp.Set(p);
					list.Add(p);
				}
			}
			public void SetH(string s) {
				list.Clear();
				s = s.Replace('\t', ' ');

				for(int i = 0; i < 50; i++) //protection if someone tries to use 100s of spaces between values
					s = s.Replace("  ", " ");
				s = s.Replace(" \r\n", "\r\n");
				if(s.Length > 2 && s[s.Length - 2] == '\r') s = s.Remove(s.Length - 2);
				s = s.Replace("\n", "");

				string[] l = s.Split('\r');
				// Harmonic input has six lines: voltage nominal, order and amplitude, then current
				// nominal, order and amplitude. The first token of each line is skipped.
				string[] Unom = new string[1], Order = new string[1], Amp = new string[1],
					Inom = new string[1], Orderi = new string[1], Ampi = new string[1];
				int i13 = 6;
				if(l.Length < i13) i13 = l.Length;
				try {
					Unom = l[0].Split(' ');
					Order = l[1].Split(' ');
					Amp = l[2].Split(' ');
					Inom = l[3].Split(' ');
					Orderi = l[4].Split(' ');
					Ampi = l[5].Split(' ');
				} catch(Exception e) {
					log.Error(e);
				}

				int cnt = 0;
				if(Unom.Length > cnt) cnt = Unom.Length;
				if(Order.Length > cnt) cnt = Order.Length;
				if(Inom.Length > cnt) cnt = Inom.Length;
				if(Orderi.Length > cnt) cnt = Orderi.Length;

				Lp.Set(Sp);
				// Only these two harmonic fields are reset. Lp's other H_ fields keep whatever the
				// previous SetH call left, and Set(Sp) does not touch them.
				Lp.H_Unom = 0;
				Lp.H_Inom = 0;
				for(int i = 1; i < cnt; i++) {
					// Points built here carry only harmonic values; their frequency, voltages and
					// currents are zero.
					Mpoint p = new Mpoint(Lp , true);
					if(Unom.Length > i) p.H_Unom = Zapamatuj.ToFloat(Unom[i]);
					if(Order.Length > i) p.H_Order = Zapamatuj.ToFloat(Order[i]);
					if(Amp.Length > i) p.H_Amp = Zapamatuj.ToFloat(Amp[i]);
					if(Inom.Length > i) p.H_Inom = Zapamatuj.ToFloat(Inom[i]);
					if(Orderi.Length > i) p.H_Orderi = Zapamatuj.ToFloat(Orderi[i]);
					if(Ampi.Length > i) p.H_Ampi = Zapamatuj.ToFloat(Ampi[i]);
					Lp.SetH(p);
					list.Add(p);
				}
			}
		}
		//-------------------------------------------------------------------------
		public class DataItem {
			/// <summary>
			/// Until Compute, avg holds the sum of samples and std the sum of their squares.
			/// Compute then turns them into the mean and the root mean square.
			/// </summary>
			public float max;
			public float min;
			public double avg;
			public double std;
			public DataItem() {
				Clear();
			}
			public void Clear() {
				// Opposite extremes act as sentinels so that the first Add replaces both max and
				// min.
				max = float.MinValue; min = float.MaxValue;
				avg = 0;
				std = 0;
			}
			public void Compute(int cnt) {
				// Example: samples 1 and 3 give sums 4 and 10; Compute(2) yields avg 2 and std
				// sqrt(5). ResultData later converts that to sqrt(5 - 4) = 1.
				avg /= cnt;
				std = Math.Sqrt(std / cnt);
			}
			public void Add(float val) {
				if(val > max) max = val;
				if(val < min) min = val;
				avg += (val);
				std += (val * val);
			}
		}
		public class ResultData {
			public int cnt;
			public DataItem F;
			public DataItem T;
			public DataItem UnbU;
			/// <summary>
			/// Indexes 0 to 2 are phases filled by Add, and index 4 receives the cross-phase result
			/// from Complete.
			/// </summary>
			public DataItem[] U = new DataItem[5];
			public DataItem[] Ufh = new DataItem[5];
			public DataItem[] THDu = new DataItem[5];
			public DataItem[] I = new DataItem[5];
			public DataItem[] Ifh = new DataItem[5];
			public DataItem[] THDi = new DataItem[5];
			public DataItem[] P = new DataItem[5];
			public DataItem[] Q = new DataItem[5];
			public DataItem[] S = new DataItem[5];
			public DataItem[] PF = new DataItem[5];
			public DataItem[] HDO = new DataItem[5];
			/// <summary>
			/// 121 harmonic slots are allocated per phase, but Clear, Compute and the Complete loop
			/// handle indexes 0 to 63.
			/// </summary>
			public DataItem[,] Hu = new DataItem[5, 121];
			public DataItem[,] Hi = new DataItem[5, 121];
			public DataItem[,] iHu = new DataItem[5, 121];
			public ResultData() {
				F = new DataItem();
				T = new DataItem();
				UnbU = new DataItem();
				int la = Hu.GetLength(0);
				int lb = Hu.GetLength(1);
				for(int i = 0; i < la; i++) {
					U[i] = new DataItem();
					Ufh[i] = new DataItem();
					THDu[i] = new DataItem();
					I[i] = new DataItem();
					Ifh[i] = new DataItem();
					THDi[i] = new DataItem();
					P[i] = new DataItem();
					Q[i] = new DataItem();
					S[i] = new DataItem();
					PF[i] = new DataItem();
					HDO[i] = new DataItem();
					for(int j = 0; j < lb; j++) {
						Hu[i, j] = new DataItem();
						Hi[i, j] = new DataItem();
						iHu[i, j] = new DataItem();
					}
				}
				Clear();
			}
			public void Clear() {
				cnt = 0;
				F.Clear(); T.Clear(); UnbU.Clear();
				for(int i = 0; i < 5; i++) {
					U[i].Clear();
					Ufh[i].Clear();
					THDu[i].Clear();
					I[i].Clear();
					Ifh[i].Clear();
					THDi[i].Clear();
					P[i].Clear();
					Q[i].Clear();
					S[i].Clear();
					PF[i].Clear();
					HDO[i].Clear();
					for(int g = 0; g < 64; g++) {
						Hu[i, g].Clear();
						Hi[i, g].Clear();
						iHu[i, g].Clear();
					}
				}
			}
			public void Complete(DataItem[] d) {
				// The combined entry takes the mean of the three phase means, and the max and min
				// over the three phases. Its std combines the phase RMS values, so it has to be
				// computed before the loop below turns those RMS values into deviations.
				d[4].avg = (d[0].avg + d[1].avg + d[2].avg) / 3;
				d[4].max = d[0].max;
				d[4].min = d[0].min;
				if(d[1].max > d[4].max) d[4].max = d[1].max;
				if(d[2].max > d[4].max) d[4].max = d[2].max;
				if(d[1].min < d[4].min) d[4].min = d[1].min;
				if(d[2].min < d[4].min) d[4].min = d[2].min;
				d[4].std = (float)Math.Sqrt((d[0].std * d[0].std + d[1].std * d[1].std + d[2].std * d[2].std) / 3);
				// RMS is never below the absolute mean, so avg > std can only come from rounding.
				// Setting std to 0 avoids taking the root of a negative number. Example: three
				// constant 230 V phases give RMS 230 and deviation 0.
				if(d[4].avg > d[4].std)
					d[4].std = 0;
				else
					d[4].std = (float)Math.Sqrt(d[4].std * d[4].std - d[4].avg * d[4].avg);

				for(int i = 0; i < 4; i++) {
					if(d[i].avg > d[i].std)
						d[i].std = 0;
					else
						d[i].std = (float)Math.Sqrt(d[i].std * d[i].std - d[i].avg * d[i].avg);
				}
				// Phases that received no samples still hold the sentinels and are shown as NaN.
				// The combined entry at index 4 is not converted this way.
				for(int i = 0; i < 4; i++) {
					if(d[i].max == float.MinValue) d[i].max = float.NaN;
					if(d[i].min == float.MaxValue) d[i].min = float.NaN;
				}
			}
			public void Compute() {
				F.Compute(cnt);T.Compute(cnt);UnbU.Compute(cnt);
				for(int i = 0; i < 5; i++) {
					U[i].Compute(cnt); Ufh[i].Compute(cnt); THDu[i].Compute(cnt);
					I[i].Compute(cnt); Ifh[i].Compute(cnt); THDi[i].Compute(cnt);
					P[i].Compute(cnt); Q[i].Compute(cnt); S[i].Compute(cnt);
					PF[i].Compute(cnt); HDO[i].Compute(cnt);
					for(int g = 0; g < 64; g++) {
						Hu[i, g].Compute(cnt);
						Hi[i, g].Compute(cnt);
						iHu[i, g].Compute(cnt);
					}
				}
				// UnbU is a single value outside the phase arrays, so its RMS is converted to a
				// deviation here rather than in Complete.
				if(UnbU.avg > UnbU.std)
					UnbU.std = 0;
				else
					UnbU.std = (float)Math.Sqrt(UnbU.std * UnbU.std - UnbU.avg * UnbU.avg);
				Complete(U); Complete(Ufh); Complete(THDu);
				Complete(I); Complete(Ifh); Complete(THDi);
				Complete(P); Complete(Q); Complete(S);
				Complete(PF); Complete(HDO);
				// The harmonic tables are two-dimensional, so each harmonic's five entries are
				// gathered into a temporary array. Because DataItem is a reference type, Complete
				// updates the table entries themselves.
				DataItem[] d = new DataItem[5];
				for(int i = 0; i < 64; i++) {
					d[0] = Hu[0, i]; d[1] = Hu[1, i]; d[2] = Hu[2, i]; d[3] = Hu[3, i]; d[4] = Hu[4, i]; Complete(d);
					d[0] = Hi[0, i]; d[1] = Hi[1, i]; d[2] = Hi[2, i]; d[3] = Hi[3, i]; d[4] = Hi[4, i]; Complete(d);
					d[0] = iHu[0, i]; d[1] = iHu[1, i]; d[2] = iHu[2, i]; d[3] = iHu[3, i]; d[4] = iHu[4, i]; Complete(d);
				}
			}
			public void Add(QUADETOR.Structures.SMP.SmpActDataC d) {
				cnt++;
				F.Add(d.frekvence); T.Add(d.Analog); UnbU.Add(d.unbU);
				for(int i = 0; i < 3; i++) {
					U[i].Add(d.uLN[i]); Ufh[i].Add(d.Uf[i]); THDu[i].Add(d.uTHD[i]);
					I[i].Add(d.iL[i]); Ifh[i].Add(d.If[i]); THDi[i].Add(d.iTHD[i]);
					P[i].Add(d.pwr[i]); Q[i].Add(d.var[i]); S[i].Add(d.S[i]);
					// The HDO value per phase is the mean of its four entries.
					PF[i].Add(d.PF[i]); HDO[i].Add((d.HDO[i, 0] + d.HDO[i, 1] + d.HDO[i, 2] + d.HDO[i, 3]) / 4);
					// Harmonic spectra are optional per sample. HsgI[i] is read over the same
					// length as HsgU[i], and interharmonics are added only when IHsgU[i] exists.
					if(d.HsgU == null || d.HsgU[i] == null) continue;
					for(int j = 0; j < d.HsgU[i].Length; j++) {
						Hu[i, j].Add(d.HsgU[i][j]);
						Hi[i, j].Add(d.HsgI[i][j]);
						if(d.IHsgU[i] != null) iHu[i, j].Add(d.IHsgU[i][j]);
					}
				}
			}
		}
		public class MeasureD {
			public SmpActDataC ActDataC;
			public ResultData r = new ResultData();
			public MeasureD(SmpActDataC ActDataC) {
				this.ActDataC = ActDataC;
			}
			public void Measure() {
				// Turns off the El and Wave update flags before polling. The first three
				// UpdateData calls, spaced 250 ms apart, are not recorded.
				ActDataC.cUpd.El = false;
				ActDataC.cUpd.Wave = false;
				ActDataC.UpdateData();
				Thread.Sleep(250);
				ActDataC.UpdateData();
				Thread.Sleep(250);
				ActDataC.UpdateData();
				r.Clear();
				// Collects 30 samples at 250 ms intervals, about 7.5 s. Together with the warm-up,
				// the calling thread is blocked for about 8 s.
				for(int i = 0; i < 30; i++) {
					Thread.Sleep(250);
					ActDataC.UpdateData();
					r.Add(ActDataC);
				}
				r.Compute();
			}
		}
		//-------------------------------------------------------------------------
		public partial class CmkL {
			public void Set(float f, float U, float I) {
				// Builds a balanced point: all phases get the same U and I, and both voltage and
				// current angles are 0, 120 and 240, so current is in phase with voltage.
				Mpoint p = new Mpoint(f, U, U, U, 0, 120, 240, I, I, I, 0, 120, 240);
				Set(p);                
			}
		}
	}
}
