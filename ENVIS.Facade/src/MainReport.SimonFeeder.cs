/*
 * Builds the per-feeder section of the main report: up to three groups of statistic tables
 * (current, power, and power factor/cos), followed by four harmonic sections. Each table reads
 * four consecutive entries of the averaged-value arrays in MP, from a block base plus a per-feeder
 * offset k. It finds one scale multiplier with Nasobitel and turns it into a unit prefix with
 * NasobitelJednotka. SetCells2 then fills the table, and only tables whose used flag ends up set
 * are placed on the report. The vertical cursor y2, the newFcTableAdded flag and the class field
 * SomethingToShow are shared by every table placed here, so the order of calls sets both the
 * layout and the shared flags.
 */
using ENVIS.Model;
using Resources;
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using QUADETOR;

namespace ENVIS.Facade
{
    public partial class MainReport : IDisposable
    {
		/// <summary>
		/// Adds the tables of one feeder to report, moving y2 down past each table it places. Parts
		/// are controlled by the StatACurrent, StatAPower and StatAOther group flags and the
		/// StatAAC and StatADC subflags. The four harmonic calls at the end run whatever those
		/// flags are. FCW2 is passed to every Report_UT as its width argument.
		/// </summary>
		private void AddSimonFeeder(XtraReport_TT report, int Feeder, ref float y2, PrumerneHodnoty MP, float FCW2)
		{
			// Column header prefix is based on Feeder + 1, so Feeder = 1 labels the columns
			// "F2.1", "F2.2" and so on.
			var prfx = "F" + (Feeder + 1).ToString() + ".";

			// Local to this call and passed by reference to AddFC and to the harmonic methods, so
			// all tables of this feeder share one value of it.
			var newFcTableAdded = false;
			float nasobitel;
			int I1;
			var fn = "";
			Report_UT table;

			// Per-feeder offset into the MP arrays, with four entries per feeder: Feeder = 1 gives
			// k = 0, and Feeder = 3 gives k = 8, so block 860 is read at 868..871.
			var k = (Feeder - 1) * 4;

			// Current group: the AC table, then the three DC tables, then THDi, which is shown
			// whenever this group flag is on, independent of StatAAC and StatADC.
			if (StatACurrent) // zastřešující kategorie
			{
				// AC current table; a single block of four channels starting at 860 + k.
				if (StatAAC)
				{
					#region 1 I

					// Starting at 1.0 and combining with Math.Max keeps the multiplier at least
					// 1.0 whatever Nasobitel returns.
					nasobitel = 1.0f;
					// The four channels of this feeder are I1 + 0 to I1 + 3, so with k = 4 they
					// are entries 864..867.
					I1 = 860 + k;
					// Taking the maximum over all four channels gives one shared multiplier for
					// the table; for example, per-channel results 1, 1, 1000, 1 give 1000 for
					// every column.
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					// The unit prefix derived from the shared multiplier goes into the header, so
					// the header unit and all four columns use the same scale.
					fn = NasobitelJednotka(nasobitel);

					// Six rows by five columns: a header row, then average, minimum, time of
					// minimum, maximum and time of maximum, with a label column plus one column
					// per channel.
					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "I [" + fn + "A]", prfx + "1", prfx + "2", prfx + "3", prfx + "4");
					table.SetText(1, GlobalTR.Average, "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "");
					// Right-aligns the "time" labels in the first column so they read as sub-rows
					// of the minimum and maximum rows above them.
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// Column index 1..4 matches channel I1 + 0..3; the object array is ordered
					// sum, min, max, minT, maxT, the same order as rows 1..5 below the header.
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					// The table is placed only if its used flag is set after the four SetCells2
					// calls; otherwise it is dropped and y2 stays unchanged.
					if (table.used)
					{
						// Keeps the six rows of the table on one page in the rendered report.
						table.Table.KeepTogether = true;
						// AddFC runs before y2 is pulled back, because it takes y2 by reference
						// and may itself move the cursor before this table is placed.
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						// The first table of each group pulls the cursor up by 3, and later tables
						// pull it up by 5; with the +5 after AddTable this leaves a net gap of 2
						// after the first table and 0 after the others.
						y2 -= 3;
						// AddTable takes y2 by reference, so after this call y2 lies below the
						// table just placed.
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						// Class-level flag; once any table of any feeder is placed it becomes
						// true, and nothing here sets it back.
						SomethingToShow = true;
					}

					#endregion
				}

				// DC current tables: three tables, each from its own block (7481, 7545 and 7609),
				// each read at base + k + 4.
				if (StatADC)
				{
					#region 1 DC/Irms

					nasobitel = 1.0f;
					// The extra 4 moves the read one feeder-sized step further, so Feeder = 1 (k =
					// 0) reads 7485..7488.
					I1 = 7481 + k + 4;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					fn = NasobitelJednotka(nasobitel);

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "DC/Irms [" + fn + "A]", prfx + "1", prfx + "2", prfx + "3", prfx + "4");
					table.SetText(1, GlobalTR.Average, "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						// Uses -5, not -3, even when the AC table above was not placed and this is
						// the first table of the group.
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					#endregion

					#region 1 DC/Idc

					nasobitel = 1.0f;
					// Same layout as the DC/Irms block, 64 entries further on; Feeder = 1 reads
					// 7549..7552.
					I1 = 7545 + k + 4;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					fn = NasobitelJednotka(nasobitel);

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "DC/Idc [" + fn + "A]", prfx + "1", prfx + "2", prfx + "3", prfx + "4");
					table.SetText(1, GlobalTR.Average, "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					#endregion

					#region 1 DC/Iac

					nasobitel = 1.0f;
					// Again 64 entries further; Feeder = 1 reads 7613..7616.
					I1 = 7609 + k + 4;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					fn = NasobitelJednotka(nasobitel);

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "DC/Iac [" + fn + "A]", prfx + "1", prfx + "2", prfx + "3", prfx + "4");
					table.SetText(1, GlobalTR.Average, "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					#endregion
				}

				#region 1 THDi

				// The multiplier and prefix fn are computed here, but the header below uses a
				// fixed "%" unit and does not include fn.
				nasobitel = 1.0f;
				I1 = 920 + k;
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
				fn = NasobitelJednotka(nasobitel);

				table = new Report_UT(6, 5, FCW2); //Row, Col
				// The fourth-column header here is prfx + "4".
				table.SetText(0, "THDi [%]", prfx + "1", prfx + "2", prfx + "3", prfx + "4", "", "");
				table.SetText(1, GlobalTR.Average, "", "", "");
				table.SetText(2, GlobalTR.Minimum, "", "", "");
				table.SetText(3, GlobalTR.Time, "", "", "");
				table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
				table.SetText(4, GlobalTR.Maximum, "", "", "");
				table.SetText(5, GlobalTR.Time, "", "", "");
				table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

				SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
				SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
				SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
				SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

				if (table.used)
				{
					table.Table.KeepTogether = true;
					AddFC(report, Feeder, ref y2, ref newFcTableAdded);
					y2 -= 5;
					report.AddTable(table.Table, ref y2);
					y2 += 5;//a je to... usednout a užívat si.
					SomethingToShow = true;
				}

				#endregion
			}

			// Power group: one multiplier is shared by every power table (AC and DC), so all of
			// them show the same unit prefix.
			if (StatAPower) // zastřešující kategorie
			{
				#region 1 P

				// Reset once for the whole group, then raised by every block scanned below.
				nasobitel = 1.0f;
				// With AC enabled, five blocks of this feeder are scanned: 980, 1040, 1100, 1340
				// and 1400, each at + k; a large value in any one of them changes the scale of
				// every power table.
				if (StatAAC)
				{
					I1 = 980 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					I1 = 1040 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					I1 = 1100 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					I1 = 1340 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
					I1 = 1400 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
				}

				// With DC enabled, the block at 7673 + k is also taken into the shared multiplier.
				if (StatADC)
				{
					I1 = 7673 + k;
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2]));
					nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3]));
				}

				// fn is computed once after all the scans and is reused in every power header
				// below, with the unit letters W, var or VA added after it.
				fn = NasobitelJednotka(nasobitel);

				if (StatAAC)
				{
					table = new Report_UT(6, 5, FCW2); //Row, Col
					// The fourth AC power column is labelled with the p3s field instead of "4";
					// the DC power header below uses "4".
					table.SetText(0, "P [" + fn + "W]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// For the cells, the P block is read at the same offset that the multiplier
					// above scanned, 980 + k.
					I1 = 980 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						// P is the first power table, so it uses the smaller -3 pull-up, like the
						// first tables of the other groups.
						y2 -= 3;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}
				}

				// DC power table; it uses the shared multiplier, so its scale also depends on the
				// AC blocks whenever StatAAC is on.
				if (StatADC)
				{
					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "DC/Prms [" + fn + "W]", prfx + "1", prfx + "2", prfx + "3", prfx + "4");
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// Cells read 7673 + k + 4, following the same base-plus-k-plus-4 layout as the
					// DC current tables; Feeder = 1 reads 7677..7680.
					I1 = 7673 + k + 4;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}
				}

				// The remaining AC power tables in order Pfh, Q, Qfh, S and D, each placed
				// independently depending on its own used flag.
				if (StatAAC)
				{
					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "Pfh [" + fn + "W]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// Pfh cells come from block 1340 + k, one of the blocks scanned for the
					// multiplier.
					I1 = 1340 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "Q [" + fn + "var]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// Q reads block 1040 + k; the rows follow the same sum, min, max, minT, maxT
					// order as P.
					I1 = 1040 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "Qfh [" + fn + "var]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// Qfh reads block 1400 + k.
					I1 = 1400 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "S [" + fn + "VA]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// S reads block 1100 + k.
					I1 = 1100 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}

					table = new Report_UT(6, 5, FCW2); //Row, Col
					table.SetText(0, "D [" + fn + "VA]", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
					table.SetText(1, GlobalTR.Average, "", "", "", "");
					table.SetText(2, GlobalTR.Minimum, "", "", "", "");
					table.SetText(3, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
					table.SetText(4, GlobalTR.Maximum, "", "", "", "");
					table.SetText(5, GlobalTR.Time, "", "", "", "");
					table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

					// D reads block 1160 + k and is scaled with the same shared multiplier and
					// prefix as the other power tables.
					I1 = 1160 + k;
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0], MP.minT[I1 + 0], MP.maxT[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1], MP.min[I1 + 1], MP.max[I1 + 1], MP.minT[I1 + 1], MP.maxT[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2], MP.min[I1 + 2], MP.max[I1 + 2], MP.minT[I1 + 2], MP.maxT[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3], MP.min[I1 + 3], MP.max[I1 + 3], MP.minT[I1 + 3], MP.maxT[I1 + 3] });

					if (table.used)
					{
						table.Table.KeepTogether = true;
						AddFC(report, Feeder, ref y2, ref newFcTableAdded);
						y2 -= 5;
						report.AddTable(table.Table, ref y2);
						y2 += 5;//a je to... usednout a užívat si.
						SomethingToShow = true;
					}
				}

				#endregion
			}

			// Other group: power factor and cos tables, each with only a header row and an average
			// row.
			if (StatAOther) // zastřešující kategorie
			{
				#region PF

				// Only channel I1 + 0 is scanned here, so the multiplier depends on the first
				// channel alone.
				nasobitel = 1.0f;
				I1 = 1220 + k;
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
				fn = NasobitelJednotka(nasobitel);

				// Two rows by five columns, so only the sum value is passed to SetCells2 below.
				table = new Report_UT(2, 5, FCW2); //Row, Col
				table.SetText(0, "PF []", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
				table.SetText(1, GlobalTR.Average, "", "", "", "");

				I1 = 1220 + k;
				// A one-element array fills just the average row; with Feeder = 1, column 1 shows
				// MP.sum[1220].
				SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0] });
				SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1] });
				SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2] });
				SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3] });

				if (table.used)
				{
					table.Table.KeepTogether = true;
					AddFC(report, Feeder, ref y2, ref newFcTableAdded);
					y2 -= 3;
					report.AddTable(table.Table, ref y2);
					y2 += 5;//a je to... usednout a užívat si.
					SomethingToShow = true;
				}

				#endregion

				#region Cos

				// Cos uses block 1280 + k; as for PF, only its first channel sets the multiplier.
				nasobitel = 1.0f;
				I1 = 1280 + k;
				nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[I1 + 0], MP.min[I1 + 0], MP.max[I1 + 0]));
				fn = NasobitelJednotka(nasobitel);

				table = new Report_UT(2, 5, FCW2); //Row, Col
				table.SetText(0, "Cos []", prfx + "1", prfx + "2", prfx + "3", prfx + p3s);
				table.SetText(1, GlobalTR.Average, "", "", "", "");

				I1 = 1280 + k;
				// MP.isLC selects the SetCells2Cos filler instead of SetCells2; both receive the
				// same column index and one-element sum array.
				if (MP.isLC)
				{
					SetCells2Cos(table, nasobitel, 1, new object[] { MP.sum[I1 + 0] });
					SetCells2Cos(table, nasobitel, 2, new object[] { MP.sum[I1 + 1] });
					SetCells2Cos(table, nasobitel, 3, new object[] { MP.sum[I1 + 2] });
					SetCells2Cos(table, nasobitel, 4, new object[] { MP.sum[I1 + 3] });
				}
				else
				{
					SetCells2(table, nasobitel, 1, new object[] { MP.sum[I1 + 0] });
					SetCells2(table, nasobitel, 2, new object[] { MP.sum[I1 + 1] });
					SetCells2(table, nasobitel, 3, new object[] { MP.sum[I1 + 2] });
					SetCells2(table, nasobitel, 4, new object[] { MP.sum[I1 + 3] });
				}

				if (table.used)
				{
					table.Table.KeepTogether = true;
					AddFC(report, Feeder, ref y2, ref newFcTableAdded);
					y2 -= 5;
					report.AddTable(table.Table, ref y2);
					y2 += 5;//a je to... usednout a užívat si.
					SomethingToShow = true;
				}

				#endregion
			}

			// The harmonic sections run in this fixed order after the tables above. They share y2
			// and newFcTableAdded with those tables, so their position depends on how many tables
			// were placed before them.
			AddHarmI(report, ref y2, MP, FCW2, Feeder, ref newFcTableAdded);
			AddHarmIi(report, ref y2, MP, FCW2, Feeder, ref newFcTableAdded);
			AddHarmIMax(report, ref y2, MP, FCW2, Feeder, ref newFcTableAdded);
			AddHarmIiMax(report, ref y2, MP, FCW2, Feeder, ref newFcTableAdded);
		}
	}
}
