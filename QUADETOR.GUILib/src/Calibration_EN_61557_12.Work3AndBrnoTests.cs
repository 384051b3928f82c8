/*
 * Runs two calibration procedures that fill a grid of string cells, data, row by row. Work3 steps
 * through frequency, voltage, current, P, Q, S and power-factor stages, plus two level stages when
 * the cmk flag is set. For each point it fills an Mpoint with the source settings, calls AddW3
 * with the expected reading, and records limits from a shared five-slot poz array through SetPoz
 * and AddOdch, while the shared row cursor Gy moves down the table. After each point it checks
 * Stop and returns at once when that flag is set. The Brno handlers instead send text commands to
 * the calibrator with SendCmd, wait a fixed settle time, call M.Measure, and copy averages and
 * standard deviations from M.r into fixed columns of row y before UpdateGrid. ReadInputBrno is
 * what turns on bk.measure, which gates every hardware step in them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using System.Resources;
using System.Globalization;
using DevExpress.XtraGrid.Columns;
using QUADETOR.GUILib.Properties;
using System.Data.SqlTypes;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using DevExpress.XtraReports;
using DevExpress.XtraSplashScreen;
using static QUADETOR.GUILib.Calibration_EN_61557_12;

namespace QUADETOR.GUILib
{
	public partial class Calibration_EN_61557_12 : DevExpress.XtraEditors.XtraForm
	{
		#region Normal

		/// <summary>
		/// Runs the whole table in a fixed order; each stage builds a new Mpoint, sets limits and
		/// writes its points. Any return on Stop leaves DoNotRefresh as the current stage set it
		/// and skips the closing UpdateGrid.
		/// </summary>
		public void Work3()
		{
			// These are only starting values; the P, Q, S and PF loops overwrite both before each
			// use.
			float u1 = 1;
			float i1 = 1;

			float Unom = Zapamatuj.ToFloat(this.tUnom.Text);
			float Inom = Zapamatuj.ToFloat(this.tInom.Text);
			float Fnom = Zapamatuj.ToFloat(this.tFnom.Text);

			// Ik is the reciprocal of the tIzavit entry, so dividing a current by Ik multiplies it
			// by that entry: with 100 entered, Ik is 0.01, and Inom 5 at 1.5× (7.5) gives a
			// reference of 750.
			Ik = 1 / Zapamatuj.ToFloat(this.tIzavit.Text);

			Mpoint mp;
			// Five limit strings shared by every SetPoz, AddOdch and AddH3 call; each stage
			// refills it before use.
			string[] poz = new string[5];
			bool now = true;
			#region F
			// Gy is the row cursor into data, as the data[Gy - 1] writes below show; this stage
			// starts from 26, and the next increment makes it 27.
			Gy = 26;
			Gy++;
			// When a stage's checkbox is clear, DoNotRefresh is true for its points, and now is
			// passed to every AddW3 of the stage.
			now = cF.Checked;
			this.DoNotRefresh = !now;
			mp = new Mpoint(Fnom, 230f, 230f, 230f, 0, 120, 240, 0, 0, 0, 0, 120, 240);
			SetPoz(poz, "", "", "0,05", "0,1", "0,2");
			Gy++;
			AddOdch(poz);
			// Eight frequency points: 50, 45 and 55 each at 1.2 and 0.5 times Unom, then 42.5 and
			// 57.5 at Unom. They pass 22000 where the other stages pass tim1.
			mp.f = 50;
			mp.u = Unom * 1.2F;
			AddW3("F", 50f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			mp.f = 50;
			mp.u = Unom * 0.5F;
			AddW3("F", 50f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			mp.f = 45;
			mp.u = Unom * 1.2F;
			AddW3("F", 45f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			mp.f = 45;
			mp.u = Unom * 0.5F;
			AddW3("F", 45f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			mp.f = 55;
			mp.u = Unom * 1.2F;
			AddW3("F", 55f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			mp.f = 55;
			mp.u = Unom * 0.5F;
			AddW3("F", 55f, mp, M.r.F, 22000, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			// The two outermost frequencies are closed with AddPoz("ad") instead of AddOdch(poz).
			mp.f = 42.5f;
			mp.u = Unom * 1;
			AddW3("F", 42.5f, mp, M.r.F, 22000, now, false);
			AddPoz("ad");

			if (Stop) { return; }
			mp.f = 57.5f;
			mp.u = Unom * 1;
			AddW3("F", 57.5f, mp, M.r.F, 22000, now, false);
			AddPoz("ad");
			#endregion 

			if (Stop) { return; }
			Gy++;
			#region U

			now = cU.Checked;
			this.DoNotRefresh = !now;
			// Three-phase voltage points at 1.2, 1, 0.5 and 0.2 times Unom, all checked against
			// M.r.U[4], with mp.u itself as the reference.
			mp = new Mpoint(Fnom, 230f, 230f, 230f, 0, 120, 240, 0, 0, 0, 0, 120, 240);
			SetPoz(poz, "", "Phase: 123", "0,1", "0,2", "0,5");
			Gy++;
			AddOdch(poz);

			mp.u = Unom * 1.2F;
			AddW3("U", mp.u, mp, M.r.U[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.u = Unom * 1F;
			AddW3("U", mp.u, mp, M.r.U[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.u = Unom * 0.5F;
			AddW3("U", mp.u, mp, M.r.U[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.u = Unom * 0.2F;
			AddW3("U", mp.u, mp, M.r.U[4], tim1, now, false);
			AddOdch(poz);

			if (Stop) { return; }
			// With the cmk flag set, the four per-phase voltage sets below are skipped, and Gy is
			// advanced sixteen times instead.
			if (cmk.fluke)
			{
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
				Gy++;
			}
			else
			{
				Gy++;
				now = cU.Checked;
				this.DoNotRefresh = !now;
				// Each phase gets its own level, and U1, U2 and U3 are checked against M.r.U[0],
				// U[1] and U[2], with that phase's level as the reference: for Unom 230, U2
				// expects 0.8 × 230 = 184.
				mp = new Mpoint(Fnom, Unom * 0.73f, Unom * 0.8f, Unom * 0.87f, 0, 120, 240, 0, 0, 0, 0, 120, 240);
				SetPoz(poz, "", "Phase: 123", "0,1", "0,2", "0,5");
				Gy++;
				AddOdch(poz);

				AddW3("U1", Unom * 0.73f, mp, M.r.U[0], tim1, now, false);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U2", Unom * 0.8f, mp, M.r.U[1], tim1, now, true);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U3", Unom * 0.87f, mp, M.r.U[2], tim1, now, true);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				Gy++;
				now = cU.Checked;
				this.DoNotRefresh = !now;
				// The same three checks with the high levels 1.2, 1.12 and 1.02 times Unom.
				mp = new Mpoint(Fnom, Unom * 1.2f, Unom * 1.12f, Unom * 1.02f, 0, 120, 240, 0, 0, 0, 0, 120, 240);
				SetPoz(poz, "", "Phase: 123", "0,1", "0,2", "0,5");
				Gy++;
				AddOdch(poz);

				AddW3("U1", Unom * 1.2f, mp, M.r.U[0], tim1, now, false);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U2", Unom * 1.12f, mp, M.r.U[1], tim1, now, true);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U3", Unom * 1.02f, mp, M.r.U[2], tim1, now, true);
				AddOdch(poz);

				if (Stop) { return; }
				Gy++;
				now = cU.Checked;
				this.DoNotRefresh = !now;
				// The angle arguments 0, 240, 120, in place of 0, 120, 240, swap the second and
				// third phases for the 132 sequence; the low and high levels then repeat.
				mp = new Mpoint(Fnom, Unom * 0.73f, Unom * 0.8f, Unom * 0.87f, 0, 240, 120, 0, 0, 0, 0, 120, 240);
				SetPoz(poz, "", "Phase: 132", "0,1", "0,2", "0,5");
				Gy++;
				AddOdch(poz);

				AddW3("U1", Unom * 0.73f, mp, M.r.U[0], tim1, now, false);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U2", Unom * 0.8f, mp, M.r.U[1], tim1, now, true);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U3", Unom * 0.87f, mp, M.r.U[2], tim1, now, true);
				AddOdch(poz);

				if (Stop) { return; }
				Gy++;
				now = cU.Checked;
				this.DoNotRefresh = !now;
				mp = new Mpoint(Fnom, Unom * 1.2f, Unom * 1.12f, Unom * 1.02f, 0, 240, 120, 0, 0, 0, 0, 120, 240);
				SetPoz(poz, "", "Phase: 132", "0,1", "0,2", "0,5");
				Gy++;
				AddOdch(poz);

				AddW3("U1", Unom * 1.2f, mp, M.r.U[0], tim1, now, false);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U2", Unom * 1.12f, mp, M.r.U[1], tim1, now, true);
				AddOdch(poz);
				if (Stop)
				{
					return;
				}
				AddW3("U3", Unom * 1.02f, mp, M.r.U[2], tim1, now, true);
				AddOdch(poz);


				if (Stop) { return; }
			}
			#endregion
			#region I

			Gy++;
			now = cI.Checked;
			this.DoNotRefresh = !now;
			// Current points at 1.5, 1.2, 1, 0.5, 0.1 and 0.01 times Inom with voltage at Unom;
			// the first and last are closed with AddPoz("ad").
			mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, 0, 0, 0, 0, 120, 240);
			SetPoz(poz, "", "", "0,1", "0,2", "0,5");
			Gy++;
			AddOdch(poz);

			mp.i = Inom * 1.5f;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddPoz("ad");
			if (Stop) { return; }

			mp.i = Inom * 1.2f;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.i = Inom;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.i = Inom * 0.5f;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.i = Inom * 0.1f;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddOdch(poz);
			if (Stop) { return; }

			mp.i = Inom * 0.01f;
			AddW3("I", mp.i / Ik, mp, M.r.I[4], tim1, now, false);
			AddPoz("ad");

			if (Stop) { return; }
			#endregion
			#region P
			Gy++;
			cmk.init = false;
			now = cP.Checked;
			this.DoNotRefresh = !now;
			mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
			SetPoz(poz, "", "", "0,2", "0,5", "1");
			Gy++;
			AddOdch(poz);

			// 36 points: three angles × two voltages × six currents. The reference is u1 · i1 ·
			// cos(fi · rad); taking fi in degrees, 0, 36.86989 and 60 give cosines 1, 0.8 and 0.5.
			// So Unom 230 and Inom 5 at 1.2 and 1.2 with fi 60 give 276 · 6 · 0.5 = 828.
			for (int ik = 0; ik < 3; ik++)
			{
				for (int iup = 0; iup < 2; iup++)
				{
					for (int ij = 0; ij < 6; ij++)
					{
						if (iup == 0) { u1 = Unom * 1.2f; }
						if (iup == 1) { u1 = Unom * 0.8f; }
						if (ij == 0) { i1 = Inom * 1.2f; }
						if (ij == 1) { i1 = Inom * 1f; }
						if (ij == 2) { i1 = Inom * 0.1f; }
						if (ij == 3) { i1 = Inom * 0.05f; }
						if (ij == 4) { i1 = Inom * 0.02f; }
						if (ij == 5) { i1 = Inom * 0.01f; }
						if (ik == 0) { mp.fi = 0f; }
						if (ik == 1) { mp.fi = 36.86989f; }
						if (ik == 2) { mp.fi = 60f; }
						mp.u = u1;
						mp.i = i1;
						AddW3("P", (float)(u1 * i1 * Math.Cos(mp.fi * rad)), mp, M.r.P[4], tim1, now, false);
						if (Stop) { return; }

						// Limits are chosen after the point is run and before AddOdch: first the
						// base set, then a wider set for a nonzero angle, then per-current
						// overrides. The calls run in this order, so ij 3 at a nonzero angle ends
						// with the 0,355 set, and ij 4 or 5 ends with its own set.
						SetPoz(poz, "", "", "0,2", "0,5", "1");
						if (ik != 0)
						{
							SetPoz(poz, "", "", "0,3", "0,6", "1");
							if (ij == 3)
							{
								SetPoz(poz, "", "", "0,355", "1", "1.5");
							}
						}
						if (ij == 4)
						{
							if (ik == 0)
							{
								SetPoz(poz, "", "", "0,4", "1", "nedef.");
							}
							else
							{
								SetPoz(poz, "", "", "0,355", "1", "nedef.");
							}
						}
						if (ij == 5)
						{
							if (ik == 0)
							{
								SetPoz(poz, "", "", "0,4", "1", "1.5");
							}
							else
							{
								SetPoz(poz, "", "", "0,4", "1", "nedef.");
							}
						}
						
						// Column 19 of row Gy - 1 gets the cosine used for this point, formatted
						// with the current culture.
						data[Gy - 1][19] = ((float)Math.Cos(mp.fi * rad)).ToString();
						AddOdch(poz);
					}
					// Gy moves one extra row after each group of six currents.
					Gy++;
				}
			}
			#endregion

			if (Stop) { return; }
			Gy++;
			#region Q
			now = cQ.Checked;
			this.DoNotRefresh = !now;
			mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
			SetPoz(poz, "", "", "1", "2", "3");
			Gy++;
			AddOdch(poz);

			// Six angles × two voltages × five currents, minus skipped pairs: 30°, -30° and
			// ±14.47751° drop the 0.02 × Inom point, and ±14.47751° also drop 0.05 ×, leaving 20 +
			// 16 + 12 = 48 points. The reference is u1 · i1 · sin(fi · rad); in degrees, ±90, ±30
			// and ±14.47751 give sines ±1, ±0.5 and ±0.25.
			for (int ik = 0; ik < 6; ik++)
			{
				for (int iup = 0; iup < 2; iup++)
				{
					for (int ij = 0; ij < 5; ij++)
					{
						if (iup == 0) { u1 = Unom * 1.2f; }
						if (iup == 1) { u1 = Unom * 0.8f; }
						if (ij == 0) { i1 = Inom * 1.2f; }
						if (ij == 1) { i1 = Inom * 1f; }
						if (ij == 2) { i1 = Inom * 0.1f; }
						if (ij == 3) { i1 = Inom * 0.05f; }
						if (ij == 4) { i1 = Inom * 0.02f; }
						if (ik == 0) { mp.fi = 90f; }
						if (ik == 1) { mp.fi = -90f; }
						if (ik == 2) { mp.fi = 30f; }
						if (ik == 3) { mp.fi = -30f; }
						if (ik == 4) { mp.fi = 14.47751f; }
						if (ik == 5) { mp.fi = -14.47751f; }
						// continue skips AddW3, the limit choice, the column-19 write and AddOdch
						// for that pair.
						if (ik == 2 || ik == 3 || ik == 4 || ik == 5) { if (ij == 4) { continue; } }
						if ((ik == 4 || ik == 5) && ij == 3) { continue; }
						mp.u = u1;
						mp.i = i1;
						AddW3("Q", (float)(u1 * i1 * Math.Sin(mp.fi * rad)), mp, M.r.Q[4], tim1, now, false);
						if (Stop) { return; }

						// The wider limits apply at 0.02 × Inom for ±90°, at 0.05 × Inom for ±30°,
						// and at every remaining current for ±14.47751°.
						SetPoz(poz, "", "", "1", "2", "3");
						if (ik == 0 || ik == 1)
						{
							if (ij == 4)
							{
								SetPoz(poz, "", "", "1,25", "2,5", "4");
							}
						}
						if (ik == 2 || ik == 3)
						{
							if (ij == 3)
							{
								SetPoz(poz, "", "", "1,25", "2,5", "4");
							}
						}
						if (ik == 4 || ik == 5)
						{
							SetPoz(poz, "", "", "1,25", "2,5", "4");
						}
						data[Gy - 1][19] = ((float)Math.Sin(mp.fi * rad)).ToString();
						AddOdch(poz);
					}
					Gy++;
				}
			}
			#endregion

			if (Stop) { return; }
			Gy++;
			#region S
			now = cS.Checked;
			this.DoNotRefresh = !now;
			mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
			SetPoz(poz, "", "", "0,2", "0,5", "1");
			Gy++;
			AddOdch(poz);

			// Ten points: two voltages × five currents. mp.fi is never set in this loop, so the
			// reference and column 19 use the cosine of whatever angle the new Mpoint holds.
			for (int iup = 0; iup < 2; iup++)
			{
				for (int ij = 0; ij < 5; ij++)
				{
					if (iup == 0) { u1 = Unom * 1.2f; }
					if (iup == 1) { u1 = Unom * 0.8f; }
					if (ij == 0) { i1 = Inom * 1.2f; }
					if (ij == 1) { i1 = Inom * 1f; }
					if (ij == 2) { i1 = Inom * 0.1f; }
					if (ij == 3) { i1 = Inom * 0.05f; }
					if (ij == 4) { i1 = Inom * 0.02f; }
					mp.u = u1;
					mp.i = i1;
					AddW3("S", (float)(u1 * i1 * Math.Cos(mp.fi * rad)), mp, M.r.S[4], tim1, now, false);
					if (Stop) { return; }

					SetPoz(poz, "", "", "0,2", "0,5", "1");
					// The two lowest currents, 0.05 and 0.02 × Inom, get the wider limits.
					if (ij == 3 || ij == 4)
					{
						SetPoz(poz, "", "", "0,4", "1", "1.5");
					}
					data[Gy - 1][19] = ((float)Math.Cos(mp.fi * rad)).ToString();
					AddOdch(poz);
				}
				Gy++;
			}
			#endregion

			if (Stop) { return; }
			Gy++;
			#region PF
			now = cPF.Checked;
			this.DoNotRefresh = !now;
			mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
			SetPoz(poz, "", "", "0,5", "1", "2");
			Gy++;
			AddOdch(poz);

			// Eight points where the reference is cos(fi) alone. In degrees, 60 and -36.86989 give
			// 0.5 and 0.8, since cosine ignores the sign. Voltages of 1.2 and 0.5 × Unom and
			// currents of 1.2 and 0.1 × Inom change the source settings but not the reference.
			for (int ik = 0; ik < 2; ik++)
			{
				for (int iup = 0; iup < 2; iup++)
				{
					for (int ij = 0; ij < 2; ij++)
					{
						if (iup == 0) { u1 = Unom * 1.2f; }
						if (iup == 1) { u1 = Unom * 0.5f; }
						if (ij == 0) { i1 = Inom * 1.2f; }
						if (ij == 1) { i1 = Inom * 0.1f; }
						if (ik == 0) { mp.fi = 60f; }
						if (ik == 1) { mp.fi = -36.86989f; }
						mp.u = u1;
						mp.i = i1;
						AddW3("PF", (float)Math.Cos(mp.fi * rad), mp, M.r.PF[4], tim1, now, false);
						if (Stop) { return; }

						// Every power-factor point carries the same absolute limits.
						SetPoz(poz, "", "", "0,05(abs)", "0,1(abs)", "0,2(abs)");
						data[Gy - 1][19] = ((float)Math.Cos(mp.fi * rad)).ToString();
						AddOdch(poz);
					}
					Gy++;
				}
			}
			#endregion

			// These two stages run only with the cmk flag set, and each follows its own checkbox
			// instead of now. DoNotRefresh is forced false for both.
			if (cmk.fluke)
			{
				#region THDa
				if (cTHDu.Checked)
				{
					this.DoNotRefresh = false;
					mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
					// H_Amp and H_Ampi start at 46, and the one each stage uses is replaced before
					// every AddH3 call.
					mp.H_Unom = Unom;
					mp.H_Inom = Inom / 2;
					mp.H_Amp = 46;
					mp.H_Ampi = 46;
					SetPoz(poz, "", "", "1", "2", "5");
					Gy++;
					AddOdch(poz);
					// The first SetPoz goes to AddOdch for the stage's opening row; this one is
					// the set AddH3 receives for the first three points.
					SetPoz(poz, "", "", "5", "5", "5");

					// Six points with H_Amp at 0.2, 0.1, 0.05, 0.03, 0.02 and 0.01 × Unom; for
					// Unom 230, the fifth point is 4.6.
					mp.H_Amp = Unom * 0.2f;
					AddH3(true, "Hu", Unom * 0.2f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Amp = Unom * 0.1f;
					AddH3(true, "Hu", Unom * 0.1f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Amp = Unom * 0.05f;
					AddH3(true, "Hu", Unom * 0.05f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					// From 0.03 × Unom down, AddH3 receives limits written as an absolute share of
					// Un.
					SetPoz(poz, "", "", "0,15% Un (abs)", "0,30% Un (abs)", "0,75% Un (abs)");
					mp.H_Amp = Unom * 0.03f;
					AddH3(true, "Hu", Unom * 0.03f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Amp = Unom * 0.02f;
					AddH3(true, "Hu", Unom * 0.02f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Amp = Unom * 0.01f;
					AddH3(true, "Hu", Unom * 0.01f, mp, 1000, true, false, poz);
					if (Stop) { return; }

				}
				#endregion

				#region THDi
				if (cTHDi.Checked)
				{
					this.DoNotRefresh = false;
					mp = new Mpoint(Fnom, Unom, Unom, Unom, 0, 120, 240, Inom, Inom, Inom, 0, 120, 240);
					mp.H_Unom = Unom;
					mp.H_Inom = Inom / 2;
					mp.H_Amp = 46;
					mp.H_Ampi = 46;
					SetPoz(poz, "", "", "1", "2", "5");
					Gy++;
					AddOdch(poz);
					SetPoz(poz, "", "", "0,5% In (abs)", "1,0% In (abs)", "2,5% In (abs)");


					// H_Ampi runs from 0.2 down to 0.01 of Inom / 2, the same base as H_Inom: Inom
					// 5 at 0.1 gives 0.25. All six points share the limits set above.
					mp.H_Ampi = Inom / 2 * 0.2f;
					AddH3(false, "Hi", Inom / 2 * 0.2f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Ampi = Inom / 2 * 0.1f;
					AddH3(false, "Hi", Inom / 2 * 0.1f, mp, 1000, true, false, poz);
					if (Stop) { return; }



					mp.H_Ampi = Inom / 2 * 0.05f;
					AddH3(false, "Hi", Inom / 2 * 0.05f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Ampi = Inom / 2 * 0.03f;
					AddH3(false, "Hi", Inom / 2 * 0.03f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Ampi = Inom / 2 * 0.02f;
					AddH3(false, "Hi", Inom / 2 * 0.02f, mp, 1000, true, false, poz);
					if (Stop) { return; }

					mp.H_Ampi = Inom / 2 * 0.01f;
					AddH3(false, "Hi", Inom / 2 * 0.01f, mp, 1000, true, false, poz);
					if (Stop) { return; }

				}
				#endregion
			}
			// Reached only when no Stop return fired: refresh is re-enabled and the grid is
			// redrawn once.
			this.DoNotRefresh = false;
			UpdateGrid();
		}

		/// <summary>
		/// Writes the grid view to the chosen .xls file with the DevExpress ExportToXls call;
		/// cancelling the dialog does nothing.
		/// </summary>
		private void bSaveToF_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog fd = new SaveFileDialog();
			fd.Filter = ".xls|*.xls";
			if (fd.ShowDialog() == DialogResult.OK)
			{
				this.gv1.ExportToXls(fd.FileName);
			}
		}
		#endregion
		#region BRNO
		/// <summary>
		/// Each of the three buttons passes one number above its own index to bk.SetState, so
		/// bState0 selects 1, and shows the matching label.
		/// </summary>
		private void bState0_Click(object sender, System.EventArgs e)
		{
			bk.SetState(1);
			lBrnoState.Text = "Stav 1";
		}
		private void bState1_Click(object sender, System.EventArgs e)
		{
			bk.SetState(2);
			lBrnoState.Text = "Stav 2";
		}
		private void bState2_Click(object sender, System.EventArgs e)
		{
			bk.SetState(3);
			lBrnoState.Text = "Stav 3";
		}
		/// <summary>
		/// Blanks the first 300 rows and 100 columns of data, so data must be at least that large.
		/// It then refreshes the grid and fits its columns.
		/// </summary>
		private void ClearTableBrno()
		{
			for (int x = 0; x < 300; x++)
			{
				for (int y = 0; y < 100; y++)
				{
					data[x][y] = "";
				}
			}
			grc1.RefreshDataSource();
			grc1.Refresh();
			gv1.BestFitColumns();
		}
		/// <summary>
		/// Copies the form inputs into bk and sets measure to true and stop to false. The Brno
		/// helpers below drive the calibrator only while bk.measure is true.
		/// </summary>
		private void ReadInputBrno()
		{
			bk.measure = true;
			bk.stop = false;
			bk.delay20s = cBrnoDelay.Checked;
			bk.Unom = Zapamatuj.ToFloat(tBrnoUnom.Text);
			bk.Inom = Zapamatuj.ToFloat(tBrnoInom.Text);
		}
		/// <summary>
		/// Does nothing unless bk.measure is set. Otherwise output is switched off, each phase gets
		/// one of two range commands by its flag, and output is switched back on, with 500 ms
		/// pauses between steps. That is 1.5 s in all, plus a further blocking 20 s when delay20s
		/// is set.
		/// </summary>
		private void BrnoRangeU(bool H1, bool H2, bool H3)
		{
			if (!bk.measure)
			{
				return;
			}
			FlukeKalibrator.SendCmd("OUTPut OFF");
			Thread.Sleep(500);
			if (H1)
			{
				FlukeKalibrator.SendCmd("PHAS1:VOLT:RANG 56,1008");
			}
			else
			{
				FlukeKalibrator.SendCmd("PHAS1:VOLT:RANG 23,336");
			}
			if (H2)
			{
				FlukeKalibrator.SendCmd("PHAS2:VOLT:RANG 56,1008");
			}
			else
			{
				FlukeKalibrator.SendCmd("PHAS2:VOLT:RANG 23,336");
			}
			if (H3)
			{
				FlukeKalibrator.SendCmd("PHAS3:VOLT:RANG 56,1008");
			}
			else
			{
				FlukeKalibrator.SendCmd("PHAS3:VOLT:RANG 23,336");
			}
			Thread.Sleep(500);
			FlukeKalibrator.SendCmd("OUTPut ON");
			Thread.Sleep(500);
			if (bk.delay20s) Thread.Sleep(20000);
		}
		private void BrnoF(float v, int y)
		{
			DataItem gf = M.r.F;
			if (bk.measure)
			{
				// The value is formatted with the invariant culture, so the decimal separator is a
				// point whatever the system culture; the 22 s wait comes before the column-0 time
				// stamp and the measurement.
				FlukeKalibrator.SendCmd("FREQ " + v.ToString(NumberFormatInfo.InvariantInfo));
				Thread.Sleep(22000);
				data[y][0] = DateTime.Now.ToString();
				data[y][0] = DateTime.Now.ToString();
				M.Measure();
				// A second M.Measure runs when max / min strays more than 10 % from 1: 50.1 / 49.9
				// ≈ 1.004 keeps the first result, while 55 / 45 ≈ 1.22 measures again. With min 0,
				// a positive max gives infinity and a rerun, while 0 / 0 gives NaN and none.
				if (Math.Abs(gf.max / gf.min - 1f) > 0.1f) { M.Measure(); }
			}
			// Written even when bk.measure is false, in which case it shows whatever gf.avg
			// already holds.
			data[y][2] = ((float)gf.avg).ToString();
			UpdateGrid();
		}
		/// <summary>
		/// Sends one amplitude per phase, waits 5 s and measures. Only U[1] decides a rerun; the
		/// averages of U[0], U[1] and U[2] go to columns 7 to 9, and their standard deviations to
		/// 10 to 12.
		/// </summary>
		private void BrnoU(float v1, float v2, float v3, int y)
		{
			DataItem gu = M.r.U[1];
			if (bk.measure)
			{
				FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:AMPL " + v1.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:AMPL " + v2.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:AMPL " + v3.ToString(NumberFormatInfo.InvariantInfo));
				Thread.Sleep(5000);
				data[y][0] = DateTime.Now.ToString();
				data[y][0] = DateTime.Now.ToString();
				M.Measure();
				if (Math.Abs(gu.max / gu.min - 1f) > 0.1f) { M.Measure(); }

			}
			data[y][7] = ((float)M.r.U[0].avg).ToString();
			data[y][8] = ((float)M.r.U[1].avg).ToString();
			data[y][9] = ((float)M.r.U[2].avg).ToString();
			data[y][10] = ((float)M.r.U[0].std).ToString();
			data[y][11] = ((float)M.r.U[1].std).ToString();
			data[y][12] = ((float)M.r.U[2].std).ToString();
			UpdateGrid();
		}
		/// <summary>
		/// Sends the same value to all three phases through the HARM1 command, with 0 as the second
		/// argument. The columns match BrnoU but are taken from I[0] to I[2], and I[1] alone
		/// decides a rerun.
		/// </summary>
		private void BrnoI(float v1, int y)
		{
			DataItem gi = M.r.I[1];
			if (bk.measure)
			{
				FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM1 " + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + 0.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM1 " + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + 0.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM1 " + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + 0.ToString(NumberFormatInfo.InvariantInfo));
				Thread.Sleep(5000);
				data[y][0] = DateTime.Now.ToString();
				data[y][0] = DateTime.Now.ToString();
				M.Measure();
				if (Math.Abs(gi.max / gi.min - 1f) > 0.1f) { M.Measure(); }
			}
			data[y][7] = ((float)M.r.I[0].avg).ToString();
			data[y][8] = ((float)M.r.I[1].avg).ToString();
			data[y][9] = ((float)M.r.I[2].avg).ToString();
			data[y][10] = ((float)M.r.I[0].std).ToString();
			data[y][11] = ((float)M.r.I[1].std).ToString();
			data[y][12] = ((float)M.r.I[2].std).ToString();
			UpdateGrid();
		}
		/// <summary>
		/// Like BrnoI but with Fi as the second argument on each phase. typ picks the columns: 0
		/// writes P to 4–6 and Q to 7–9, 1 writes P to 3–5, 2 writes Q to 3–5, and any other value
		/// writes nothing but still calls UpdateGrid.
		/// </summary>
		private void BrnoP(float I, float Fi, int y, int typ)
		{
			DataItem gi = M.r.I[1];
			if (bk.measure)
			{
				FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM1 " + I.ToString(NumberFormatInfo.InvariantInfo) + "," + Fi.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM1 " + I.ToString(NumberFormatInfo.InvariantInfo) + "," + Fi.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM1 " + I.ToString(NumberFormatInfo.InvariantInfo) + "," + Fi.ToString(NumberFormatInfo.InvariantInfo));
				Thread.Sleep(5000);
				data[y][0] = DateTime.Now.ToString();
				data[y][0] = DateTime.Now.ToString();
				M.Measure();
				if (Math.Abs(gi.max / gi.min - 1f) > 0.1f) { M.Measure(); }

			}
			if (typ == 0)
			{
				data[y][4] = ((float)M.r.P[0].avg).ToString();
				data[y][5] = ((float)M.r.P[1].avg).ToString();
				data[y][6] = ((float)M.r.P[2].avg).ToString();
				data[y][7] = ((float)M.r.Q[0].avg).ToString();
				data[y][8] = ((float)M.r.Q[1].avg).ToString();
				data[y][9] = ((float)M.r.Q[2].avg).ToString();
			}
			if (typ == 1)
			{
				data[y][3] = ((float)M.r.P[0].avg).ToString();
				data[y][4] = ((float)M.r.P[1].avg).ToString();
				data[y][5] = ((float)M.r.P[2].avg).ToString();
			}
			if (typ == 2)
			{
				data[y][3] = ((float)M.r.Q[0].avg).ToString();
				data[y][4] = ((float)M.r.Q[1].avg).ToString();
				data[y][5] = ((float)M.r.Q[2].avg).ToString();
			}
			UpdateGrid();
		}
		/// <summary>
		/// Sets each phase's own level with angle arguments 0, 120 and -120, then stores the UnbU
		/// average in column 5 and its standard deviation in column 6. The rerun test uses UnbU.
		/// </summary>
		private void BrnoUnb(float v1, float v2, float v3, int y)
		{
			DataItem gun = M.r.UnbU;
			if (bk.measure)
			{
				FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM1 " + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + 0.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM1 " + v2.ToString(NumberFormatInfo.InvariantInfo) + "," + 120.ToString(NumberFormatInfo.InvariantInfo));
				FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM1 " + v3.ToString(NumberFormatInfo.InvariantInfo) + "," + (-120).ToString(NumberFormatInfo.InvariantInfo));
				Thread.Sleep(5000);
				data[y][0] = DateTime.Now.ToString();
				data[y][0] = DateTime.Now.ToString();
				M.Measure();
				if (Math.Abs(gun.max / gun.min - 1f) > 0.1f) { M.Measure(); }

			}
			data[y][5] = ((float)M.r.UnbU.avg).ToString();
			data[y][6] = ((float)M.r.UnbU.std).ToString();
			UpdateGrid();
		}
		#endregion BRNO
	}
}
