/*
 * Builds the harmonics tables of a printed report from the averaged-value arrays of a
 * PrumerneHodnoty object (sum, min, max and maxT), which are read at fixed slot offsets. Each
 * method follows the same steps: check the enable flags, scan a whole block of slots to pick one
 * shared scale (NAS) and its unit prefix (JED), write the header and row labels into a Report_UT
 * table, fill data columns 1 to 4 from four consecutive sets through SetCells2, and append the
 * table at y2 only if it ends up used. The average tables print MP.sum, and the max tables print
 * MP.max paired with the time from MP.maxT on the row below. The y2 position is passed by
 * reference from method to method, and SomethingToShow is raised whenever a table is added. The
 * current tables also pass y2 and showFC to AddFC before their own table, so one feeder's tables
 * can share that call's state.
 */
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpo;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using Resources;
using System;
using System.Linq;
using System.Windows.Forms;


namespace ENVIS.Facade
{
    public partial class MainReport : System.IDisposable
    {
        /// <summary>
        /// Average voltage harmonics table built from the 200 slots starting at index 60 of MP.sum.
        /// It returns without touching the report, y2 or SomethingToShow when HarmEnabled is false
        /// or when the finished table is not used.
        /// </summary>
        private void AddHarmU(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2)
        {
            if (!HarmEnabled)
                return;
            object[] val = new object[this.HarmOrder];
            float NAS = 1f;
            // The block holds four consecutive 50-slot sets, one per data column: set n (1 to 4)
            // begins at start + 50*(n-1), which is why the fill loops below add 0, 50, 100 and
            // 150.
            int start = 60; // start of first harm set
            int end = start + 200;
            // The scale is taken over all 200 slots and over sum, min and max together, so all
            // four columns share one multiplier even though only sum is printed. NAS starts at 1
            // and can only grow through Math.Max.
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            // JED is the unit prefix that goes with NAS and is placed in front of V in the header
            // cell.
            string JED = this.NasobitelJednotka(NAS);
            // One header row plus one row per order, and five columns: the order label followed by
            // data columns 1 to 4.
            Report_UT t = new Report_UT(this.HarmOrder + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmU avg [" + JED + "V]", "1", "2", "3", "4"});
            // With HarmSude every order gets a row (1., 2., 3., ...). Otherwise only odd orders
            // are listed, so row 1+i is labelled 2i+1; for example, i=3 gives "7.".
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i, new string[] { (i+1).ToString() + ".", "", "", "" });
                }
                else
                {
                    t.SetText(1 + i, new string[] { (i*2 + 1).ToString() + ".", "", "", "" });
                }
            }
            // The slot offset follows the same rule as the labels: in odd-only mode it steps by
            // two, so with HarmOrder 25 the last row reads offset 48 of the set, the 49th order.
            // To stay inside one 50-slot set, HarmOrder must be at most 50 in all-orders mode or
            // 25 in odd-only mode.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + i];
                }
                else
                {
                    val[i] = MP.sum[start + i*2 ];
                }
            }
            // val is reused for every column. Each loop overwrites all HarmOrder entries before
            // SetCells2 reads them, so no value from the previous column survives.
            SetCells2(t, NAS, 1, val);

            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 50 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 100 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 150 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            // If the table is not marked as used after the four SetCells2 calls, it is dropped and
            // neither the report nor y2 changes.
            if (!t.used)
            {
                return;
            }
            // KeepTogether asks the report engine not to split this table across a page break.
            t.Table.KeepTogether = true;
            y2 -= 0f;
            // y2 is passed by reference so AddTable can move it. The 5 added afterwards sets the
            // gap before whatever the caller places next.
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            // Each method here only ever sets this flag to true and never clears it, so the caller
            // can tell that at least one table was added.
            SomethingToShow = true;
        }

        /// <summary>
        /// Average current harmonics table for one feeder, with the same layout as AddHarmU. Feeder
        /// chooses both the slot block and the "F&lt;n&gt;." prefix on the column headers, and
        /// showFC is handed on to AddFC.
        /// </summary>
        private void AddHarmI(XtraReport_TT report
          ,ref float y2
          ,PrumerneHodnoty MP
          ,float FCW2
          ,int Feeder
          ,ref bool showFC)
        {
            if (!this.HarmEnabled)
            {
                return;
            }
            object[] val = new object[this.HarmOrder];
            float NAS = 1f;

            // Feeder -1 gives no prefix, Feeder 0 gives "F1." and Feeder 2 gives "F3.", so the
            // printed number is one more than the index.
            string FDr = Feeder < 0 ? "" : "F" + (Feeder+1).ToString() + ".";
            // Feeder below 1 (including -1) reads the block at 260. Feeder 1 reads 1460, Feeder 2
            // reads 1660, and each further feeder is 200 slots on. Feeder 0 and no feeder
            // therefore read the same block and differ only in the prefix.
            int start = Feeder < 1 ? 260 : 1460 + ((Feeder-1) * 200); // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            Report_UT t = new Report_UT(this.HarmOrder + 1, 5, FCW2);
            // With a prefix the column headers read, for example, "F2.1" to "F2.4", tying each
            // column to the selected feeder.
            t.SetText(0, new string[] { "HarmI avg [" + JED + "A]", FDr + "1", FDr + "2", FDr + "3", FDr + "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i, new string[] { (i+1).ToString() + ".", "", "", "" });
                }
                else
                {
                    t.SetText(1 + i, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                }
            }
            // Same indexing as the voltage table: the set offset plus i in all-orders mode, or 2i
            // in odd-only mode.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + i];
                }
                else
                {
                    val[i] = MP.sum[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 50 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 100 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 150 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            // A table that is not used returns here, before AddFC, so an empty current table
            // neither calls AddFC nor changes showFC.
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            // AddFC receives y2 before AddTable does and takes showFC by reference, so whatever it
            // places comes ahead of this table, and the flag carries from one table to the next
            // for the caller.
            this.AddFC(report, Feeder, ref y2, ref showFC);
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Voltage table in the same layout as AddHarmU, read from the 200 slots starting at 460.
        /// It needs HarmInterharm as well as HarmEnabled, so turning off either flag skips it.
        /// </summary>
        private void AddHarmUi(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2)
        {
            if ((!this.HarmEnabled) || !this.HarmInterharm)
            {
                return;
            }
            object[] val = new object[this.HarmOrder];
            float NAS = 1f;
            int start = 460; // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            Report_UT t = new Report_UT(this.HarmOrder + 1, 5, FCW2);
            // The header follows the AddHarmU pattern, with the "HarmUi" label and V as the unit.
            t.SetText(0, new string[] { "HarmUi avg [" + JED + "V]", "1", "2", "3", "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i, new string[] { (i + 1).ToString() + ".", "", "", "" });
                }
                else
                {
                    t.SetText(1 + i, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                }
            }
            // The four sets sit at 460, 510, 560 and 610, read with the same order indexing as the
            // other tables.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + i];
                }
                else
                {
                    val[i] = MP.sum[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);

            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 50 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 100 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 150 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);

            // As in the other tables, nothing is added and y2 stays put when no cell was used.
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Current table in the same layout as AddHarmI, gated by both HarmEnabled and
        /// HarmInterharm, with its own slot blocks.
        /// </summary>
        private void AddHarmIi(XtraReport_TT report
          , ref float y2
          , PrumerneHodnoty MP
          , float FCW2
          , int Feeder
          , ref bool showFC)
        {
            if ((!this.HarmEnabled) || !this.HarmInterharm)
            {
                return;
            }
            object[] val = new object[this.HarmOrder];
            float NAS = 1f;
            NAS = 1f;
            // Same prefix rule as AddHarmI: Feeder -1 gives no prefix, otherwise "F" followed by
            // Feeder+1.
            string FDr = Feeder < 0 ? "" : "F" + (Feeder + 1).ToString() + ".";
            // Feeder below 1 reads the block at 660. Feeder 1 reads 4460 and Feeder 3 reads 4460 +
            // 2*200 = 4860.
            int start = Feeder < 1 ? 660 : 4460 + ((Feeder - 1) * 200); // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            Report_UT t = new Report_UT(this.HarmOrder + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmIi avg [" + JED + "A]", FDr + "1", FDr + "2", FDr + "3", FDr + "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i, new string[] { (i + 1).ToString() + ".", "", "", "" });
                }
                else
                {
                    t.SetText(1 + i, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                }
            }
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + i];
                }
                else
                {
                    val[i] = MP.sum[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 50 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 100 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i] = MP.sum[start + 150 + i];
                }
                else
                {
                    val[i] = MP.sum[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            // As in AddHarmI, AddFC runs only for a used table and before AddTable, sharing y2 and
            // showFC.
            this.AddFC(report, Feeder, ref y2, ref showFC);
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Maximum voltage harmonics table over the same 60-based block as AddHarmU. Each order
        /// takes two rows: its maximum value, then the time of that maximum taken from MP.maxT.
        /// </summary>
        private void AddHarmUMax(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2)
        {
            if (!this.HarmEnabled)
            {
                return;
            }
            // Two entries per order (max value, then time) plus one extra last slot holding the
            // "HARMmax" string, which travels to SetCells2 with the values. It is set once and
            // never overwritten by the fill loops, which only reach index 2*HarmOrder-1.
            object[] val = new object[this.HarmOrder*2 + 1];
            val[this.HarmOrder *2] = "HARMmax";

            float NAS = 1f;
            int start = 60; // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                // The scale is still taken from sum, min and max, not from maxT, so the time
                // entries do not affect NAS.
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            // Header plus two rows per order; for example, HarmOrder 25 gives 51 rows.
            Report_UT t = new Report_UT(this.HarmOrder * 2 + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmU max [" + JED + "V]", "1", "2", "3", "4" });
            // Row 1+2i carries the order label and row 2+2i the GlobalTR.Time label, right-aligned
            // so it sits apart from the order numbers in the first column. For example, i=0 fills
            // rows 1 and 2.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i*2, new string[] { (i + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2 +1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

                }
                else
                {
                    t.SetText(1 + i*2, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2 + 1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
                }
            }
            // val[2i] and val[2i+1] match rows 1+2i and 2+2i, so each value sits directly above
            // its time. The slot offset uses the same i or 2i rule as the labels.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + i];
                    val[i*2+1] = MP.maxT[start + i]; 
                }
                else
                {
                    val[i*2] = MP.max[start + i * 2];
                    val[i*2+1] = MP.maxT[start + i * 2];
                }
            }
            // Column 1 is the first set. The loops that follow shift the slot by 50, 100 and 150
            // for columns 2 to 4, reusing val.
            SetCells2(t, NAS, 1, val);

            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 50 + i];
                    val[i*2+1] = MP.maxT[start + 50 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 50 + i * 2];
                    val[i*2+1] = MP.maxT[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 100 + i];
                    val[i*2+1] = MP.maxT[start + 100 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 100 + i * 2];
                    val[i*2+1] = MP.maxT[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 150 + i];
                    val[i*2+1] = MP.maxT[start + 150 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 150 + i * 2];
                    val[i*2+1] = MP.maxT[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            // The used check, KeepTogether, AddTable and the 5-unit gap follow the same rules as
            // in the average tables.
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Maximum current table for one feeder, combining AddHarmI's feeder block and prefix rules
        /// with AddHarmUMax's value-and-time row pairs.
        /// </summary>
        private void AddHarmIMax(XtraReport_TT report
          ,ref float y2
          ,PrumerneHodnoty MP
          ,float FCW2
          ,int Feeder
          ,ref bool showFC)
        {
            if (!this.HarmEnabled)
            {
                return;
            }

            object[] val = new object[this.HarmOrder*2 + 1];
            val[this.HarmOrder *2] = "HARMmax";

            float NAS = 1f;
            // Feeder -1 leaves the headers without a prefix, and Feeder n (0 or more) gives "F"
            // followed by n+1.
            string FDr = Feeder < 0 ? "" : "F" + (Feeder+1).ToString() + ".";
            // The same block choice as AddHarmI: 260 for Feeder below 1, otherwise 1460 +
            // (Feeder-1)*200.
            int start = Feeder < 1 ? 260 : 1460 + ((Feeder - 1) * 200); // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            // The row count is 2*HarmOrder + 1, matching the val layout of value/time pairs.
            Report_UT t = new Report_UT(this.HarmOrder*2 + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmI max [" + JED + "A]", FDr + "1", FDr + "2", FDr + "3", FDr + "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i *2, new string[] { (i + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2+1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

                }
                else
                {
                    t.SetText(1 + i * 2, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i * 2 + 1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
                }
            }

            // Each order writes its maximum and its time into adjacent val entries, which
            // SetCells2 places in the two rows built above.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + i];
                    val[i* 2+1] = MP.maxT[start + i];
                }
                else
                {
                    val[i*2] = MP.max[start + i * 2];
                    val[i*2+1] = MP.maxT[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 50 + i];
                    val[i*2+1] = MP.maxT[start + 50 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 50 + i * 2];
                    val[i*2+1] = MP.maxT[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 100 + i];
                    val[i*2+1] = MP.maxT[start + 100 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 100 + i * 2];
                    val[i*2+1] = MP.maxT[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 150 + i];
                    val[i*2+1] = MP.maxT[start + 150 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 150 + i * 2];
                    val[i*2+1] = MP.maxT[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            // AddFC runs only after the table proves used and before it is added, the same
            // ordering as in the average current tables.
            this.AddFC(report, Feeder, ref y2, ref showFC);
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Maximum table for the 460-based block, with the value-and-time rows of AddHarmUMax. It
        /// needs both HarmEnabled and HarmInterharm.
        /// </summary>
        private void AddHarmUiMax(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2)
        {
            if ((!this.HarmEnabled) || !this.HarmInterharm)
            {
                return;
            }
            object[] val = new object[this.HarmOrder*2 + 1];
            // The trailing "HARMmax" slot sits at index 2*HarmOrder, just past the last time
            // entry.
            val[this.HarmOrder *2] = "HARMmax";
            float NAS = 1f;
            int start = 460; // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            // Header plus two rows per order, the same size as val without its marker slot.
            Report_UT t = new Report_UT(this.HarmOrder*2 + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmUi max [" + JED + "V]", "1", "2", "3", "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i *2, new string[] { (i + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2+1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

                }
                else
                {
                    t.SetText(1 + i *2, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2+1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
                }
            }
            // The four columns read the sets at 460, 510, 560 and 610 from MP.max and MP.maxT.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + i];
                    val[i*2+1] = MP.maxT[start + i];
                }
                else
                {
                    val[i*2] = MP.max[start + i * 2];
                    val[i*2+1] = MP.maxT[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);

            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 50 + i];
                    val[i*2+1] = MP.maxT[start + 50 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 50 + i * 2];
                    val[i*2+1] = MP.maxT[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 100 + i];
                    val[i*2+1] = MP.maxT[start + 100 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 100 + i * 2];
                    val[i*2+1] = MP.maxT[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 150 + i];
                    val[i*2+1] = MP.maxT[start + 150 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 150 + i * 2];
                    val[i*2+1] = MP.maxT[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Maximum table for one feeder, using AddHarmIi's blocks (660, or 4460 + (Feeder-1)*200)
        /// and the value/time row pairs. It needs both HarmEnabled and HarmInterharm.
        /// </summary>
        private void AddHarmIiMax(XtraReport_TT report
          , ref float y2
          , PrumerneHodnoty MP
          , float FCW2
          , int Feeder
          , ref bool showFC)
        {
            if ((!this.HarmEnabled) || !this.HarmInterharm)
            {
                return;
            }
            object[] val = new object[this.HarmOrder*2 + 1];
            val[this.HarmOrder *2] = "HARMmax";
            float NAS = 1f;
            NAS = 1f;
            string FDr = Feeder < 0 ? "" : "F" + (Feeder+1).ToString() + ".";
            // For example, Feeder 2 starts at 4660 and its column 4 begins at 4810.
            int start = Feeder < 1 ? 660 : 4460 + ((Feeder - 1) * 200); // start of first harm set
            int end = start + 200;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.Nasobitel(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotka(NAS);
            Report_UT t = new Report_UT(this.HarmOrder*2 + 1, 5, FCW2);
            t.SetText(0, new string[] { "HarmIi max [" + JED + "A]", FDr + "1", FDr + "2", FDr + "3", FDr + "4" });
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    t.SetText(1 + i *2, new string[] { (i + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i *2+1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

                }
                else
                {
                    t.SetText(1 + i * 2, new string[] { (i * 2 + 1).ToString() + ".", "", "", "" });
                    t.SetText(1 + i * 2 + 1, new string[] { GlobalTR.Time, "", "", "", "" });
                    t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
                }
            }
            // Each order contributes a max/time pair, written at 2i and 2i+1 to match the two
            // table rows.
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + i];
                    val[i*2+1] = MP.maxT[start + i];
                }
                else
                {
                    val[i*2] = MP.max[start + i * 2];
                    val[i*2+1] = MP.maxT[start + i * 2];
                }
            }
            SetCells2(t, NAS, 1, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 50 + i];
                    val[i*2+1] = MP.maxT[start + 50 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 50 + i * 2];
                    val[i*2+1] = MP.maxT[start + 50 + i * 2];
                }
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 100 + i];
                    val[i*2+1] = MP.maxT[start + 100 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 100 + i * 2];
                    val[i*2+1] = MP.maxT[start + 100 + i * 2];
                }
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < this.HarmOrder; i++)
            {
                if (this.HarmSude)
                {
                    val[i*2] = MP.max[start + 150 + i];
                    val[i*2+1] = MP.maxT[start + 150 + i];
                }
                else
                {
                    val[i*2] = MP.max[start + 150 + i * 2];
                    val[i*2+1] = MP.maxT[start + 150 + i * 2];
                }
            }
            SetCells2(t, NAS, 4, val);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            // AddFC shares y2 and showFC with the other current tables and is called just before
            // AddTable.
            this.AddFC(report, Feeder, ref y2, ref showFC);
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Fixed 40-row frequency table whose slot block starts at the numeric value of valTyp. The
        /// caller chooses the block, label text and unit, and no enable flag is checked here.
        /// </summary>
        private void AddSHarm(XtraReport_TT report
          ,ref float y2
          ,PrumerneHodnoty MP
          ,float FCW2
          ,PrumerneHodnoty.EValues valTyp
          ,string txt
          ,string unit)
        {
            object[] val = new object[40];
            // NAS starts at 0 here rather than 1 and uses the Mili helpers. The result is
            // therefore just the largest NasobitelMili value over the 160 slots, with no lower
            // bound of 1.
            float NAS = 0f;
            int start = (int)valTyp; // start of first harm set
                                     //2100 to 10000 Hz in 200 Hz steps
            int end = start + 160;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.NasobitelMili(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotkaMili(NAS);
            // 41 rows: one header plus one per frequency. The label column is 0.2 wider than the
            // FCW2 used by the harmonics tables.
            Report_UT t = new Report_UT(41, 5, FCW2 + 0.2f);
            t.SetText(0, new string[] { txt + "[" + JED + unit + "]", "1", "2", "3", "4" });
            for (int i = 0; i < 40; i++)
            {
                // Row 1+i is labelled i*200+2100, so i=0 gives "2100Hz" and i=1 gives "2300Hz".
                t.SetText(1 + i, new string[] { (i * 200 + 2100).ToString() + "Hz", "", "", "" });
            }
            for (int i = 0; i < 40; i++)
            {
                // Column 1 takes the first 40 slots in order. The later loops add 40, 80 and 120
                // for columns 2 to 4.
                val[i] = MP.sum[start + i];
            }
            SetCells2(t, NAS, 1, val);
            for (int i = 0; i < 40; i++)
            {
                val[i] = MP.sum[start + 40 + i];
            }
            SetCells2(t, NAS, 2, val);
            for (int i = 0; i < 40; i++)
            {
                val[i] = MP.sum[start + 80 + i];
            }
            SetCells2(t, NAS, 3, val);
            for (int i = 0; i < 40; i++)
            {
                val[i] = MP.sum[start + 120 + i];
            }
            SetCells2(t, NAS, 4, val);
            // RemoveEmptyRows runs after all four columns are filled and before the used check, so
            // the check sees the table as trimmed.
            this.RemoveEmptyRows(t);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }

        /// <summary>
        /// Maximum version of AddSHarm: 40 frequencies, each shown as a value row from MP.max and a
        /// time row from MP.maxT, over the same 160-slot block.
        /// </summary>
        private void AddSHarmMax(XtraReport_TT report, ref float y2, PrumerneHodnoty MP, float FCW2, PrumerneHodnoty.EValues valTyp, string txt, string unit)
        {
            // 80 entries for 40 value/time pairs plus the "HARMmax" marker in the last slot, the
            // same pattern as the harmonics maximum tables.
            object[] val = new object[81];
            val[80] = "HARMmax";
            // Unlike AddSHarm, NAS starts at 1 here, so the shared scale never drops below 1 even
            // if every NasobitelMili result is smaller.
            float NAS = 1f;
            int start = (int)valTyp; // start of first harm set
                                     //2100 to 10000 Hz in 200 Hz steps
            int end = start + 160;
            for (int i = start; i < end; i++)
            {
                NAS = Math.Max(NAS, this.NasobitelMili(new object[]
                  {
                    MP.sum[i],
                    MP.min[i],
                    MP.max[i]
                  }));
            }
            string JED = this.NasobitelJednotkaMili(NAS);
            // 81 rows: the header plus two per frequency, with the same 0.2 wider label column as
            // AddSHarm.
            Report_UT t = new Report_UT(81, 5, FCW2 + 0.2f);
            t.SetText(0, new string[] { txt + "[" + JED + unit + "]", "1", "2", "3", "4" });
            for (int i = 0; i < 40; i++)
            {
                // Row 1+2i carries the frequency, for example i=1 gives "2300Hz" in row 3, and row
                // 2+2i carries the right-aligned time label.
                t.SetText(1 + i * 2, new string[] { (i * 200 + 2100).ToString() + "Hz", "", "", "" });
                t.SetText(1 + i * 2 + 1, new string[] { GlobalTR.Time, "", "", "", "" });
                t.Table.Rows[1 + i * 2 + 1].Cells[0].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            }
            // k selects the set and the column. point = 40*k, so k=2 reads slots start+80 to
            // start+119 into column 3.
            for (int k = 0; k < 4; k++)
            {
                int point = k * 40;
                for (int i = 0; i < 40; i++)
                {
                    val[i * 2] = MP.max[start + point + i];
                    val[i * 2 + 1] = MP.maxT[start + point + i];
                }
                SetCells2(t, NAS, k + 1, val);
            }
            // Empty rows are removed only after all four sets are written, just before the used
            // check decides whether the table is added.
            this.RemoveEmptyRows(t);
            if (!t.used)
            {
                return;
            }
            t.Table.KeepTogether = true;
            y2 -= 0f;
            report.AddTable(t.Table, ref y2);
            y2 += 5f;
            SomethingToShow = true;
        }
    }
}
