/*
 * Formats one measurement-report row: a value, up to four readings, the value's distance from the
 * lower bound and the range, and decides pass or fail from whether the counted readings lie inside
 * the range. AddToTable writes the strings plus a coloured verdict cell into a table row. It then
 * removes unused reading cells according to cnt.
 */
using System;
using DevExpress.XtraPrinting;
using Resources;

namespace QUADETOR.GUILib
{
	public class MPTableRow
	{
		public string Val;
		public string L1;
		public string L2;
		public string L3;
		public string L4;
		public string From;
		public string To;
		public bool Pass;
		public int cnt = 3;

		public MPTableRow(string unit, float Val, float[] L, int start, int cnt, float From, float To, string format, bool Nesim)
		{
			// The bounds are swapped when given in reverse, so every later check and the range
			// text run low to high.
			if (From > To)
			{
				float c = To;
				To = From;
				From = c;
			}

			// This distance is shown in the From column; e.g. Val 5 with range 4..6 gives 1.
			float a = (float)Math.Abs(Val - From);
			// With Nesim only one reading counts, and this.cnt is the number checked; e.g. start 2
			// and cnt 5 checks L[2..4]. L needs at least start+3 elements, since three readings
			// are always formatted.
			if (Nesim) cnt = start + 1;
			this.cnt = cnt - start;
			Pass = true;
			for (int i = 0; i < cnt - start; i++)
			{
				// Comparisons with NaN are false, so a NaN reading never clears Pass.
				if (L[start + i] < From || L[start + i] > To) Pass = false;
			}

			this.Val = Val.ToString(format) + unit;
			L1 = L[start].ToString(format) + unit;
			L2 = L[1 + start].ToString(format) + unit;
			if (float.IsNaN(L[1 + start])) L2 = "";
			L3 = L[2 + start].ToString(format) + unit;
			if (float.IsNaN(L[2 + start])) L3 = "";
			// A fourth reading is formatted only if the array reaches it; otherwise it is blank.
			if (L.Length > 3 + start)
			{
				L4 = L[3 + start].ToString(format) + unit;
				if (float.IsNaN(L[3 + start])) L4 = "";
			}
			else L4 = "";
			this.From = a.ToString(format) + unit;
			this.To = From.ToString(format) + "÷" + To.ToString(format);
		}
		public MPTableRow(string unit, float Val, float L1, float L2, float L3, float From, float To, string format, bool Nesim)
		{
			if (From > To)
			{
				float b = To;
				To = From;
				From = b;
			}

			float a = (float)Math.Abs(Val - From);
			// Only L1 is checked with Nesim or a missing L2; otherwise L1, L2 and L3 must all lie
			// in range.
			if (Nesim) Pass = L1 >= From && L1 <= To;
			else if (float.IsNaN(L2)) Pass = L1 >= From && L1 <= To;
			else Pass = L1 >= From && L1 <= To && L2 >= From && L2 <= To && L3 >= From && L3 <= To;
			this.Val = Val.ToString(format) + unit;
			this.L1 = L1.ToString(format) + unit;
			this.L2 = L2.ToString(format) + unit;
			if (float.IsNaN(L2)) this.L2 = "";
			this.L3 = L3.ToString(format) + unit;
			if (float.IsNaN(L3)) this.L3 = "";
			this.From = a.ToString(format) + unit;
			this.To = From.ToString(format) + " ÷ " + To.ToString(format);
		}

		public MPTableRow(string unit, float Val, float L1, float L2, float L3, float L4, float From, float To, string format, bool Nesim)
		{
			if (From > To)
			{
				float b = To;
				To = From;
				From = b;
			}

			float a = (float)Math.Abs(Val - From);
			// L4 is only displayed here, while cnt = 4 keeps its cell in the table.
			if (Nesim) Pass = L1 >= From && L1 <= To;
			else if (float.IsNaN(L2)) Pass = L1 >= From && L1 <= To;
			else Pass = L1 >= From && L1 <= To && L2 >= From && L2 <= To && L3 >= From && L3 <= To;
			this.Val = Val.ToString(format) + unit;
			this.L1 = L1.ToString(format) + unit;
			this.L2 = L2.ToString(format) + unit;
			if (float.IsNaN(L2)) this.L2 = "";
			this.L3 = L3.ToString(format) + unit;
			if (float.IsNaN(L3)) this.L3 = "";
			this.L4 = L4.ToString(format) + unit;
			if (float.IsNaN(L4)) this.L4 = "";
			cnt = 4;
			this.From = a.ToString(format) + unit;
			this.To = From.ToString(format) + " ÷ " + To.ToString(format);
		}

		/// <summary>
		/// This takes preformatted text; L4 stays null and cnt keeps its default of 3.
		/// </summary>
		public MPTableRow(string Val, string L1, string L2, string L3, string From, string To, bool Pass)
		{
			this.Val = Val;
			this.L1 = L1;
			this.L2 = L2;
			this.L3 = L3;
			this.From = From;
			this.To = To;
			this.Pass = Pass;
		}

		public void AddToTable(GUILib.TT.Reports.Report_UT table, ref int row)
		{
			table.SetText(row, Val, L1, L2, L3, L4, From, To, (Pass ? GlobalTR.Pass : GlobalTR.Fail).ToUpper());
			table.Table.Rows[row].Cells[7].Font = GUILib.TT.Reports.Report_UT.font;
			for (int i = 0; i < 7; i++) table.Table.Rows[row].Cells[i].TextAlignment = TextAlignment.MiddleRight;
			table.Table.Rows[row].Cells[7].TextAlignment = TextAlignment.MiddleCenter;
			table.Table.Rows[row].Cells[7].ForeColor = Pass ? System.Drawing.Color.Green : System.Drawing.Color.Red;
			// Cells are removed from index 4 down, after the verdict cell 7 has been styled, so no
			// removal shifts an index used later; e.g. cnt 2 drops the L4 and L3 cells.
			if (cnt < 4) table.Table.Rows[row].Cells.RemoveAt(4);
			if (cnt < 3) table.Table.Rows[row].Cells.RemoveAt(3);
			if (cnt < 2) table.Table.Rows[row].Cells.RemoveAt(2);
			row++;
		}
	}
}
