/*
 * Builds the flicker, unbalance and frequency section of the report from the measured statistics
 * in MP, as up to four tables: Pst and Plt for three columns, then u2 and f for one column each.
 * Each table is filled from MP at fixed index ranges (52 to 54, 55 to 57, 58 and 43) and goes into
 * the report only when table.used is set. y2 is the shared vertical cursor that AddTable advances,
 * and SomethingToShow records that at least one table was placed. RemoveEmptyRows separately drops
 * a table's rows that have no text outside the label column.
 */
using System;
using System.Linq;

using Resources;

using ENVIS.Model;
using ENVIS.Business;
using ENVIS.DAL;

using QUADETOR;
using QUADETOR.Controls;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib.DT;

using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;


namespace ENVIS.Facade
{
    public partial class MainReport
    {
        /// <summary>
        /// Column 0 holds the row label, so a row counts as empty when every cell from index 1 on
        /// has null or empty text; a row with a single cell is therefore always removed.
        /// </summary>
        private void RemoveEmptyRows(Report_UT table)
        {
            bool uplneprazdny;
            int celkem;
            var rows = table.Table.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                uplneprazdny = true;
                celkem = row.Cells.Count;
                for (int j = 1; j < celkem; j++)
                {
                    if (!string.IsNullOrEmpty(row.Cells[j].Text))
                    {
                        uplneprazdny = false;
                        break;
                    }
                }
                if (uplneprazdny)
                {
                    // Removing shifts later rows down by one, so i is stepped back to recheck the
                    // same index; for rows A, empty, B, the loop removes index 1 and then tests B
                    // at index 1.
                    rows.RemoveAt(i);
                    i--;
                    // row still refers to the removed row, so its height can be taken off the
                    // table to keep the table's height equal to the sum of its remaining rows.
                    table.Table.HeightF -= row.HeightF;
                }
            }
        }

        private void AddFlickerUnbFreq(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2)
        {
            // Without this statistics option, nothing is added and y2 is left unchanged.
            if (!StatAOther)
            {
                return;
            }

            float nasobitel = 1;

            int i;

            Report_UT table;

            table = new Report_UT(6, 5, FCW2);
            table.SetText(0, "Pst []", "1", "2", "3", "");
            table.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
            table.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
            table.SetText(3, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
            table.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
            table.SetText(5, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;


            // Pst values sit at indexes 52, 53 and 54, one for each of the columns 1, 2 and 3.
            i = 52;
            SetCells2(table, nasobitel, 1, MP.sum[i], MP.min[i], MP.max[i], MP.minT[i], MP.maxT[i]);
            SetCells2(table, nasobitel, 2, MP.sum[i + 1], MP.min[i + 1], MP.max[i + 1], MP.minT[i + 1], MP.maxT[i + 1]);
            SetCells2(table, nasobitel, 3, MP.sum[i + 2], MP.min[i + 2], MP.max[i + 2], MP.minT[i + 2], MP.maxT[i + 2]);

            if (table.used)
            {
                table.Table.KeepTogether = true;
                // The table is placed 5 units above the current cursor, and the 5 is added back
                // after AddTable moves y2, so the next section starts where it would without the
                // shift.
                y2 -= 5;
                report.AddTable(table.Table, ref y2);
                y2 += 5;
                SomethingToShow = true;
            }


            table = new Report_UT(6, 5, FCW2);
            table.SetText(0, "Plt []", "1", "2", "3", "");
            table.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
            table.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
            table.SetText(3, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
            table.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
            table.SetText(5, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

            // Plt values follow Pst at indexes 55, 56 and 57, with the same three-column layout.
            i = 55;
            SetCells2(table, nasobitel, 1, MP.sum[i], MP.min[i], MP.max[i], MP.minT[i], MP.maxT[i]);
            SetCells2(table, nasobitel, 2, MP.sum[i + 1], MP.min[i + 1], MP.max[i + 1], MP.minT[i + 1], MP.maxT[i + 1]);
            SetCells2(table, nasobitel, 3, MP.sum[i + 2], MP.min[i + 2], MP.max[i + 2], MP.minT[i + 2], MP.maxT[i + 2]);

            if (table.used)
            {
                table.Table.KeepTogether = true;
                y2 -= 5;
                report.AddTable(table.Table, ref y2);
                y2 += 5;
                SomethingToShow = true;
            }


            nasobitel = 1;
            i = 58;
            // Math.Max keeps the factor at 1 or more, whatever Nasobitel returns for the value at
            // index 58.
            nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[i], MP.min[i], MP.max[i]));
            NasobitelJednotka(nasobitel);

            table = new Report_UT(6, 5, FCW2);
            table.SetText(0, "u2 [%]", "", "", "", "");
            table.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
            table.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
            table.SetText(3, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
            table.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
            table.SetText(5, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

            i = 58;
            // Only column 1 is filled here, so columns 2 to 4 keep the empty text set in the
            // header rows.
            SetCells2(table, 4, nasobitel, 1, MP.sum[i], MP.min[i], MP.max[i], MP.minT[i], MP.maxT[i]);

            if (table.used)
            {
                table.Table.KeepTogether = true;
                y2 -= 5;
                report.AddTable(table.Table, ref y2);
                y2 += 5;
                SomethingToShow = true;
            }


            nasobitel = 1;
            // The frequency statistics are read from index 43, apart from the flicker and
            // unbalance range.
            i = 43;
            nasobitel = Math.Max(nasobitel, Nasobitel(MP.sum[i], MP.min[i], MP.max[i]));
            NasobitelJednotka(nasobitel);

            table = new Report_UT(6, 5, FCW2);
            table.SetText(0, "f [Hz]", "", "", "", "");
            table.SetText(1, global::Resources.GlobalTR.Average, "", "", "", "");
            table.SetText(2, global::Resources.GlobalTR.Minimum, "", "", "", "");
            table.SetText(3, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[3].Cells[0].TextAlignment = TextAlignment.MiddleRight;
            table.SetText(4, global::Resources.GlobalTR.Maximum, "", "", "", "");
            table.SetText(5, global::Resources.GlobalTR.Time, "", "", "", ""); table.Table.Rows[5].Cells[0].TextAlignment = TextAlignment.MiddleRight;

            i = 43;
            SetCells2(table, 4, nasobitel, 1, MP.sum[i], MP.min[i], MP.max[i], MP.minT[i], MP.maxT[i]);

            if (table.used)
            {
                table.Table.KeepTogether = true;
                // Unlike the other tables, this one is raised by 3 but followed by +5, leaving y2
                // 2 units further down than AddTable alone would.
                y2 -= 3;
                report.AddTable(table.Table, ref y2);
                y2 += 5;
                SomethingToShow = true;
            }
        }
    }
}
