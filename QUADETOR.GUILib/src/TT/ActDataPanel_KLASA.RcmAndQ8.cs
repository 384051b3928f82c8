/*
 * Builds and fills three grids on this panel: the RCM grid, the Q8 power grid and the 9K grid.
 * Each Init method lays out the fixed labels, merges, colors and sizes, then stores its
 * MyGridFunctions helper in the grid control's Tag. The matching Update method takes the helper
 * back from the Tag and writes values into the same row positions, so it must run after its Init
 * method and use the same row arithmetic driven by ActDataC. UpdateQ8 combines a flat array of
 * forty active and reactive power entries into signed, per-group and absolute sums. Init9K builds
 * the 9K grid on its first call and, on every call, relabels its rows from the U/I and phase
 * checkboxes. Small helpers turn NaN into 0 or "---" and pick unit prefixes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Types;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ENVIS.Model;
using Resources;

namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        #region INIT
        /// <summary>
        /// Инициализация RCM сетки - один раз при создании панели
        /// </summary>
        private void InitRCM()
        {
            // Any exception is logged and swallowed, which can leave the grid only partly built.
            try
            {
				// The number of active channels sets the grid height. Each active channel takes
				// two rows in the actual block and two in the average block, and each block has
				// two heading rows, so rows = 4 + count*4. For example, active {true,false,true}
				// gives count 2 and 12 rows.
				int count = 0;
                for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                {
                    if (ActDataC.RCM.active[i]) count++;
                }

                // Row background for each channel, picked by channel index modulo 4, so a fifth
                // channel reuses the first color.
                Color[] colorG = new Color[4] {
                    Color.FromArgb(255, 230, 230)
                    , Color.FromArgb(225, 255, 225)
                    , Color.FromArgb(230, 230, 255)
                    , Color.LightCyan
                };
                
                // Four columns: one label column and three value columns. The row count is the one
                // derived above. The helper is kept in gcRCM.Tag so that UpdateRCM writes through
                // the same instance.
                MyGridFunctions f = new MyGridFunctions(gcRCM, gvRCM, 4, 4 + count * 4);
                f.colorG = new MyGridFunctions.ColorG(f);
                gcRCM.Tag = f;

                int nrow = 0;
                // Row 0 is the title row of the actual-values block; its text goes in column 3.
                f.Merger.AddMergedCell(nrow, 0, 1, "", true);
                f.Merger.AddMergedCell(nrow, 1, 2, "", true);
                f.Merger.AddMergedCell(nrow, 2, 3, "", true);
                f.SetValue(3, nrow, GlobalTR.ActualValues);

                nrow++;
                // Row 1 holds the column headings. The mA unit matches UpdateRCM, which multiplies
                // the values by 1000.
                f.Merger.AddMergedCell(nrow, 0, 0, "", true);
                f.Merger.AddMergedCell(nrow, 1, 1, "", true);
                f.Merger.AddMergedCell(nrow, 2, 2, "", true);
                f.Merger.AddMergedCell(nrow, 3, 3, "", true);
                f.SetValue(1, nrow, GlobalTR.Act + " [mA]");
                f.SetValue(2, nrow, GlobalTR.Maximum + " [mA]");
                f.SetValue(3, nrow, GlobalTR.Minimum + " [mA]");

                nrow++;

                // Each active channel gets two rows. The first row holds the label and values, and
                // the second row holds the times of the maximum and minimum. The label uses the
                // channel number i+1, not its position among active channels, so gaps show: IΔ1 is
                // followed by IΔ3 when the second channel is off.
                for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                {
                    if (ActDataC.RCM.active[i])
                    {
                        f.Merger.AddMergedCell(nrow,     0, 0, "", true);
                        f.Merger.AddMergedCell(nrow + 1, 0, 0, "", true);
                        f.SetValue(0, nrow, "IΔ" + (i + 1).ToString());
                        // Coloring starts at column 1, so the label column keeps its default
                        // background.
                        f.colorG.SetRow(nrow, 1, 4, colorG[i % 4]);
                        f.colorG.SetRow(nrow + 1, 1, 4, colorG[i % 4]);
                        nrow += 2;
                    }
                }
                // A horizontal line at the first row of the average block separates it from the
                // actual-values block.
                f.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Horizontal, 0, nrow, 4, nrow));
                

                // The average block repeats the two-row heading layout of the actual block,
                // starting right after the last channel pair.
                f.Merger.AddMergedCell(nrow, 0, 1, "", true);
                f.Merger.AddMergedCell(nrow, 1, 2, "", true);
                f.Merger.AddMergedCell(nrow, 2, 3, "", true);
                f.SetValue(3, nrow, GlobalTR.AverageValues);

                nrow++;
                f.Merger.AddMergedCell(nrow, 0, 0, "", true);
                f.Merger.AddMergedCell(nrow, 1, 1, "", true);
                f.Merger.AddMergedCell(nrow, 2, 2, "", true);
                f.Merger.AddMergedCell(nrow, 3, 3, "", true);
                f.SetValue(1, nrow, GlobalTR.Avg + " [mA]");
                f.SetValue(2, nrow, GlobalTR.Maximum + " [mA]");
                f.SetValue(3, nrow, GlobalTR.Minimum + " [mA]");

                nrow++;

                // This loop visits the same channels in the same order as the first loop.
                // UpdateRCM depends on both blocks having the same row sequence, and so does the
                // count used to size the grid.
                for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                {
                    if (ActDataC.RCM.active[i])
                    {
                        f.Merger.AddMergedCell(nrow, 0, 0, "", true);
                        f.Merger.AddMergedCell(nrow + 1, 0, 0, "", true);
                        f.SetValue(0, nrow, "IΔ" + (i + 1).ToString());
                        f.colorG.SetRow(nrow, 1, 4, colorG[i % 4]);
                        f.colorG.SetRow(nrow + 1, 1, 4, colorG[i % 4]);
                        nrow += 2;
                    }
                }
                gvRCM.Columns[0].Width = 35;

                // The panel may grow to 1.4 times the minimum width: 440 gives 616.
                f.Width_min = 440;
                pcRCM.Width_max = (int)(f.Width_min * 1.4f);
                // The grid height is measured inside a large 1000×1000 area so the result covers
                // every row. That height, plus the margin, becomes the panel's height limit.
                int gridH = gvRCM.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, 1000, 1000), true);
                pcRCM.Height = 500;
                pcRCM.Height_max = gridH + 18;//ячейки + верхний заголовок + скролбар
                pcRCM.Recalculate();
                
            }
			catch (Exception ex) { Zapamatuj.LogException(ex); }
		}
        /// <summary>
        /// Заполнение RCM сетки значениями - при каждом обновлении значений
        /// </summary>
        private void UpdateRCM()
        {
            try
            {
                // This is the helper stored by InitRCM. If InitRCM never ran, f is null and the
                // first SetValue throws into the catch below.
                MyGridFunctions f = gcRCM.Tag as MyGridFunctions;

                // Rows 0 and 1 are the title and heading rows, so the first channel pair starts at
                // row 2.
                int Nrow = 2;
                for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                {
                    if (ActDataC.RCM.active[i])
                    {
                        // Values are multiplied by 1000 to match the [mA] headings. For example,
                        // 0.0123 becomes 12.3 before it is formatted with GridFunctions.Digits.
                        f.SetValue(1, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.act[i] * 1000, GridFunctions.Digits));
                        f.SetValue(2, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.max[i] * 1000, GridFunctions.Digits));
                        f.SetValue(3, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.min[i] * 1000, GridFunctions.Digits));
                        // Timestamps are shown only when the device reports isRTC; otherwise
                        // dashes fill the second row. The time of the maximum goes under the
                        // Maximum column and the time of the minimum under the Minimum column.
                        if (devM.DevV.isRTC)
                        {
                            // Stored times are converted with ToLocalTime before they are
                            // formatted; the "$FAR$" prefix is kept as given.
                            f.SetValue(2, Nrow + 1, "$FAR$" + ActDataC.RCM.Tmax[i].ToLocalTime().ToString());
                            f.SetValue(3, Nrow + 1, "$FAR$" + ActDataC.RCM.Tmin[i].ToLocalTime().ToString());
                        }
                        else
                        {
                            f.SetValue(2, Nrow + 1, "$FAR$---");
                            f.SetValue(3, Nrow + 1, "$FAR$---");
                        }
                        // Moves past the value row and the time row of this channel.
                        Nrow += 2;
                    }
                }
                // Skips the title and heading rows of the average block. With two active channels,
                // Nrow goes from 6 to 8, which is the first average channel row laid out by
                // InitRCM.
                Nrow += 2;
                for (int i = 0; i < ActDataC.RCM.active.Length; i++)
                {
                    if (ActDataC.RCM.active[i])
                    {
                        // The average block reads the acta, maxa and mina arrays and the Tmaxa and
                        // Tmina times, with the same scaling and layout as above.
                        f.SetValue(1, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.acta[i] * 1000, GridFunctions.Digits));
                        f.SetValue(2, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.maxa[i] * 1000, GridFunctions.Digits));
                        f.SetValue(3, Nrow, QUADETORConvert.DoubleToString(ActDataC.RCM.mina[i] * 1000, GridFunctions.Digits));
                        if (devM.DevV.isRTC)
                        {
                            f.SetValue(2, Nrow + 1, "$FAR$" + ActDataC.RCM.Tmaxa[i].ToLocalTime().ToString());
                            f.SetValue(3, Nrow + 1, "$FAR$" + ActDataC.RCM.Tmina[i].ToLocalTime().ToString());
                        }
                        else
                        {
                            f.SetValue(2, Nrow + 1, "$FAR$---");
                            f.SetValue(3, Nrow + 1, "$FAR$---");
                        }
                        Nrow += 2;
                    }
                }
            }
			catch (Exception ex) { Zapamatuj.LogException(ex); }
			}



        private void InitQ8()
        {
            try
            {
                // Only arrays of 40 or 60 entries are handled. For any other length no grid is
                // built and gcQ8.Tag is not set; UpdateQ8 makes the same check.
                if (ActDataC.PQ8act.Length != 40 && ActDataC.PQ8act.Length != 60) return;

                // Six columns: a label and two watt columns, then a label and two var columns.
                // There are 56 fixed rows: row 0 for headings and rows 1 to 55 for quantities.
                MyGridFunctions f = new MyGridFunctions(gcQ8, gvQ8, 6, 56);
                f.colorG = new MyGridFunctions.ColorG(f);
                gcQ8.Tag = f;

                #region Q8

                f.Merger.AddMergedCell(0, 0, 0, "", true);
                f.Merger.AddMergedCell(0, 1, 1, "", true);
                f.Merger.AddMergedCell(0, 2, 2, "", true);
                f.Merger.AddMergedCell(0, 3, 3, "", true);
                f.Merger.AddMergedCell(0, 4, 4, "", true);
                f.Merger.AddMergedCell(0, 5, 5, "", true);

                // In rows 1 to 55, the two label columns 0 and 3 are merged cell by cell.
                for (int r = 1; r < 56; r++)
                {
                    f.Merger.AddMergedCell(r, 0, 0, "", true);
                    f.Merger.AddMergedCell(r, 3, 3, "", true);
                }
                f.SetValue(1, 0, GlobalTR.Actual + " [W]");
                f.SetValue(2, 0, GlobalTR.Avg + " 1s [W]");
                f.SetValue(4, 0, GlobalTR.Actual + " [var]");
                f.SetValue(5, 0, GlobalTR.Avg + " 1s [var]");

                {
                    // Column 0 layout: rows 1 to 10 hold the signed P sums, rows 11 to 30 the
                    // twenty per-group entries Ⅰ to Ⅳ, and rows 31 to 35 the absolute sums.
                    // UpdateQ8 writes to these exact row numbers.
                    int Nrow = 1;
                    f.SetValue(0, Nrow, "P1+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3P+");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P1-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4-");
                    Nrow ++;
                    f.SetValue(0, Nrow, "3P-");
                    Nrow ++;
                    // Nrow is already 11 at this point; the assignment pins the start of the group
                    // block.
                    Nrow = 11;
                    f.SetValue(0, Nrow, "P1Ⅰ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2Ⅰ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3Ⅰ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4Ⅰ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PⅠ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P1Ⅱ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2Ⅱ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3Ⅱ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4Ⅱ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PⅡ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P1Ⅲ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2Ⅲ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3Ⅲ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4Ⅲ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PⅢ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P1Ⅳ");
                    Nrow ++;
                    f.SetValue(0, Nrow, "P2Ⅳ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P3Ⅳ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "P4Ⅳ"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PⅣ");
                    Nrow ++;
                    // Pins the absolute-sum block to row 31, where UpdateQ8 writes it.
                    Nrow = 31;
                    f.SetValue(0, Nrow, "|3P|"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "|P1|"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "|P2|"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "|P3|"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "|P4|");
                }

                {
                    // Rows 36 to 45 hold S labels and rows 46 to 55 hold PF labels. UpdateQ8 fills
                    // them only in columns 1 and 2, and only when PQ8Sact is present.
                    int Nrow = 36;
                    f.SetValue(0, Nrow, "S1+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S2+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S3+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S4+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3S+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S1-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S2-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S3-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "S4-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3S-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF1+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF2+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF3+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF4+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PF+"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF1-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF2-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF3-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "PF4-"); 
                    Nrow ++;
                    f.SetValue(0, Nrow, "3PF-"); 
                    Nrow ++;
                }

                {
                    // Column 3 mirrors the P layout for rows 1 to 30. It then uses rows 31 to 42
                    // for twelve reactive sums in the order UpdateQ8 writes them; rows 43 to 55 of
                    // column 3 stay blank.
                    int Nrow = 1;
                    f.SetValue(3, Nrow, "Q1+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3Q+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1-"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2-"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3-"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4-"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3Q-"); 
                    Nrow ++;
                    Nrow = 11;
                    f.SetValue(3, Nrow, "Q1Ⅰ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2Ⅰ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3Ⅰ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4Ⅰ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3QⅠ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1Ⅱ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2Ⅱ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3Ⅱ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4Ⅱ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3QⅡ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1Ⅲ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2Ⅲ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3Ⅲ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4Ⅲ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3QⅢ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1Ⅳ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2Ⅳ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3Ⅳ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4Ⅳ"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3QⅣ"); 
                    Nrow ++;
                    Nrow = 31;
                    f.SetValue(3, Nrow, "3QL"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3QC"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3Q+"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "3Q-"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1L");
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2L"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3L"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4L"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q1C"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q2C"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q3C"); 
                    Nrow ++;
                    f.SetValue(3, Nrow, "Q4C"); 
                    Nrow ++;
                }

				#endregion
                gvQ8.Columns[0].Width = 35;
                gvQ8.Columns[3].Width = 35;

                // 660 gives a maximum panel width of 924.
                f.Width_min = 660;
                pcQ8.Width_max = (int)(f.Width_min * 1.4f);
                int gridH = gvQ8.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, 1000, 1000), true);
                pcQ8.Height = 500;
                pcQ8.Height_max = gridH + 18;//ячейки + верхний заголовок + скролбар
                pcQ8.Recalculate();
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
            }
        }

        #endregion
        #region UPDATE
        /// <summary>
        /// NaN is the only float value not equal to itself, so this returns 0 for NaN and passes
        /// every other value through unchanged, infinities included.
        /// </summary>
        private float NANz(float x)
        {
            if (x == x) return x;
            else return 0;
        }
        /// <summary>
        /// Shows NaN as "---"; any other value is formatted with GridFunctions.Digits.
        /// </summary>
        private string NANp(float x)
        {
            if (x != x) return "---";
            return QUADETORConvert.DoubleToString(x, GridFunctions.Digits);
        }

        /// <summary>
        /// Formats with one decimal using the current culture, so 3.14159 gives "3.1"; NaN gives
        /// "---".
        /// </summary>
        private string NANpE(float x)
        {
            if (x != x) return "---";
            return x.ToString("0.0");
        }
        /// <summary>
        /// Adds a unit with a thin-space separator and a prefix chosen by magnitude. For example,
        /// 0.05 with "A" gives 50 mA, 12345 with "W" is shown in kW after division by 1000, 2.5e7
        /// is shown in MW, and values of 1e13 or more fall through unscaled.
        /// </summary>
        private string NANp(float x, string U)
        {
            if (x != x) return "---";
            
            // Magnitudes below 0.001 print as "0" plus the unit before any prefix is chosen, so
            // 0.0004 V gives "0 V" rather than 0.4 mV.
            if (Math.Abs(x) < 0.001f) return "0\u2009" + U;

            // An empty unit, "%" and "°" are never given a prefix, whatever the magnitude.
            if (string.IsNullOrEmpty(U) || U == "%" || U == "°")
                return QUADETORConvert.DoubleToString(x, GridFunctions.Digits) + "\u2009" + U;
            else if (Math.Abs(x) < 0.1f)
                return QUADETORConvert.DoubleToString(x * 1000, GridFunctions.Digits) + "\u2009m" + U;
            else if (Math.Abs(x) < 10000f)
                return QUADETORConvert.DoubleToString(x, GridFunctions.Digits) + "\u2009" + U;
            else if (Math.Abs(x) < 10000000f)
                return QUADETORConvert.DoubleToString(x / 1000, GridFunctions.Digits) + "\u2009k" + U;
            else if (Math.Abs(x) < 10000000000f)
                return QUADETORConvert.DoubleToString(x / 1000000, GridFunctions.Digits) + "\u2009M" + U;
            else if (Math.Abs(x) < 10000000000000f)
                return QUADETORConvert.DoubleToString(x / 1000000000, GridFunctions.Digits) + "\u2009G" + U;
            else return QUADETORConvert.DoubleToString(x, GridFunctions.Digits) + "\u2009" + U;
                
        }
        /// <summary>
        /// Заполнение Q8 сетки значениями - при каждом обновлении значений
        /// </summary>
        private void UpdateQ8()
        {
            try
            {
                // Same length guard as InitQ8, so values are written only to a grid that InitQ8
                // laid out. Only entries 0 to 39 are read below.
                if (ActDataC.PQ8act.Length != 40 && ActDataC.PQ8act.Length != 60) return;
                // Helper stored by InitQ8; it is null if InitQ8 returned early for another reason,
                // in which case the catch logs the error.
                MyGridFunctions f = gcQ8.Tag as MyGridFunctions;

                int Nrow = 1;

                //активные
                #region Active
                Nrow = 1;
                // Entries 0 to 19 are active and 20 to 39 reactive, each in four groups of five: Ⅰ
                // at 0–4, Ⅱ at 5–9, Ⅲ at 10–14 and Ⅳ at 15–19, with the fifth entry of each group
                // being the 3P one. The "+" rows sum groups Ⅰ and Ⅳ for active and Ⅰ and Ⅱ for
                // reactive; the "−" rows use the other two groups. For example, i=4 puts
                // PQ8act[4]+PQ8act[19] in row 5 (3P+), column 1.
                for (int i = 0; i < 5; i++)
                {
                    // NANz is applied to the sum, so a NaN in either addend shows the whole cell
                    // as 0.
                    f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[0 + i] + ActDataC.PQ8act[15 + i]));
                    f.SetValue(1, Nrow + 5, NANz(ActDataC.PQ8act[5 + i] + ActDataC.PQ8act[10 + i]));

                    f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[0 + i] + ActDataC.PQ8avg1s[15 + i]));
                    f.SetValue(2, Nrow + 5, NANz(ActDataC.PQ8avg1s[5 + i] + ActDataC.PQ8avg1s[10 + i]));

                    f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[0 + 20 + i] + ActDataC.PQ8act[5 + 20 + i]));
                    f.SetValue(4, Nrow + 5, NANz(ActDataC.PQ8act[10 + 20 + i] + ActDataC.PQ8act[15 + 20 + i]));

                    f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[0 + 20 + i] + ActDataC.PQ8avg1s[5 + 20 + i]));
                    f.SetValue(5, Nrow + 5, NANz(ActDataC.PQ8avg1s[10 + 20 + i] + ActDataC.PQ8avg1s[15 + 20 + i]));
                    Nrow++;
                }

                Nrow = 11;
                // Rows 11 to 30 map directly to the array: row 11+i gets entry i in the active
                // columns and entry i+20 in the reactive columns.
                for (int i = 0; i < 20; i++)
                {
                    f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[i]));
                    f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[i]));
                    f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[i + 20]));
                    f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[i + 20]));
                    Nrow++;
                }
                
                Nrow = 31;
                // |3P| adds the 3P entry of all four groups (indices 4, 9, 14 and 19). Each
                // following row adds one phase across the groups; for example, |P1| adds indices
                // 0, 5, 10 and 15.
                f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[4] + ActDataC.PQ8act[9] + ActDataC.PQ8act[14] + ActDataC.PQ8act[19]));
                Nrow++;
                f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[0] + ActDataC.PQ8act[5] + ActDataC.PQ8act[10] + ActDataC.PQ8act[15]));
                Nrow++;
                f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[1] + ActDataC.PQ8act[6] + ActDataC.PQ8act[11] + ActDataC.PQ8act[16]));
                Nrow++;
                f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[2] + ActDataC.PQ8act[7] + ActDataC.PQ8act[12] + ActDataC.PQ8act[17]));
                Nrow++;
                f.SetValue(1, Nrow, NANz(ActDataC.PQ8act[3] + ActDataC.PQ8act[8] + ActDataC.PQ8act[13] + ActDataC.PQ8act[18]));
                Nrow++;
                
                //усредненные
                Nrow = 31;
                // Same four-group sums as above, taken from the one-second averages for column 2.
                f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[4] + ActDataC.PQ8avg1s[9] + ActDataC.PQ8avg1s[14] + ActDataC.PQ8avg1s[19]));
                Nrow++;
                f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[0] + ActDataC.PQ8avg1s[5] + ActDataC.PQ8avg1s[10] + ActDataC.PQ8avg1s[15]));
                Nrow++;
                f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[1] + ActDataC.PQ8avg1s[6] + ActDataC.PQ8avg1s[11] + ActDataC.PQ8avg1s[16]));
                Nrow++;
                f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[2] + ActDataC.PQ8avg1s[7] + ActDataC.PQ8avg1s[12] + ActDataC.PQ8avg1s[17]));
                Nrow++;
                f.SetValue(2, Nrow, NANz(ActDataC.PQ8avg1s[3] + ActDataC.PQ8avg1s[8] + ActDataC.PQ8avg1s[13] + ActDataC.PQ8avg1s[18]));
                Nrow++;
                
                //реактивные
                Nrow = 31;
                // Rows 31 to 42 of the reactive column follow the column 3 labels. 3QL adds the
                // totals of Ⅰ and Ⅲ (24 and 34), 3QC adds Ⅱ and Ⅳ (29 and 39), 3Q+ adds Ⅰ and Ⅱ,
                // and 3Q− adds Ⅲ and Ⅳ. The per-phase L rows then add Ⅰ and Ⅲ, and the C rows add
                // Ⅱ and Ⅳ.
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[24] + ActDataC.PQ8act[34]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[29] + ActDataC.PQ8act[39]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[24] + ActDataC.PQ8act[29]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[34] + ActDataC.PQ8act[39]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[20] + ActDataC.PQ8act[30]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[21] + ActDataC.PQ8act[31]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[22] + ActDataC.PQ8act[32]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[23] + ActDataC.PQ8act[33]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[25] + ActDataC.PQ8act[35]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[26] + ActDataC.PQ8act[36]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[27] + ActDataC.PQ8act[37]));
                Nrow++;
                f.SetValue(4, Nrow, NANz(ActDataC.PQ8act[28] + ActDataC.PQ8act[38]));
                Nrow++;

                
                //усредненные реактивные
                Nrow = 31;
                // Same twelve reactive sums taken from the one-second averages for column 5.
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[24] + ActDataC.PQ8avg1s[34]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[29] + ActDataC.PQ8avg1s[39]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[24] + ActDataC.PQ8avg1s[29]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[34] + ActDataC.PQ8avg1s[39]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[20] + ActDataC.PQ8avg1s[30]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[21] + ActDataC.PQ8avg1s[31]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[22] + ActDataC.PQ8avg1s[32]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[23] + ActDataC.PQ8avg1s[33]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[25] + ActDataC.PQ8avg1s[35]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[26] + ActDataC.PQ8avg1s[36]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[27] + ActDataC.PQ8avg1s[37]));
                Nrow++;
                f.SetValue(5, Nrow, NANz(ActDataC.PQ8avg1s[28] + ActDataC.PQ8avg1s[38]));
                #endregion
                // Only PQ8Sact is tested. When it is null, rows 36 to 55 are not written and keep
                // their previous contents.
                if (ActDataC.PQ8Sact != null)
                {
                    #region кажущиеся и коэффициенты мощности
                    // Ten S entries and ten PF entries: row 36+i gets S[i] and row 46+i gets
                    // PF[i], in the watt columns 1 and 2 only.
                    Nrow = 36;
                    for (int i = 0; i < 10; i++)
                    {
                        f.SetValue(1, Nrow, NANz(ActDataC.PQ8Sact[i]));
                        f.SetValue(1, Nrow + 10, NANz(ActDataC.PQ8PFact[i]));
                        f.SetValue(2, Nrow, NANz(ActDataC.PQ8Savg1s[i]));
                        f.SetValue(2, Nrow + 10, NANz(ActDataC.PQ8PFavg1s[i]));
                        Nrow++;
                    }
                    #endregion
                }
                
            }
            catch (Exception ex)
            { 
                Zapamatuj.LogException(ex);
            }
        }


        #endregion
        #region 9K9I
		/// <summary>
		/// Lays out the 9K grid only on the first call, when Tag is still null. On every call it
		/// rebuilds the row labels from the U/I and phase checkboxes; it writes no measured values.
		/// </summary>
		void Init9K()
		{
            // Light gray for the two heading rows; colorG is indexed by phase, not by row.
            Color colorAll = Color.FromArgb(235,235,235);
            Color[] colorG = new Color[4] {
                Color.FromArgb(255, 230, 230)
                , Color.FromArgb(225, 255, 225)
                , Color.FromArgb(230, 230, 255)
                , Color.LightCyan
            };

            MyGridFunctions f; 
            if (gc9K.Tag == null)
            {
                #region Init
                string txtg = GlobalTR.HarmonicsGroup + " [kHz]";
                // 37 columns: quantity, unit and 35 frequency columns. 8 rows: two heading rows
                // plus up to six U/I rows.
                f = new MyGridFunctions(gc9K, gv9K, 37, 8);
                f.colorG = new MyGridFunctions.ColorG(f);
                gc9K.Tag = f;

                f.colorG.SetRow(0, 0, 37, colorAll);
                f.colorG.SetRow(1, 0, 37, colorAll);
                f.Merger.AddMergedCell(0, 0, 0, "", true);
                f.SetValue(0, 0, GlobalTR.Quantity);
                f.Merger.AddMergedCell(0, 0, 1, "", true);
                f.SetValue(1, 0, GlobalTR.Quantity);
                for (int i = 2; i < 36; i++) f.Merger.AddMergedCell(0, i, i + 1, "", true);
                f.SetValue(36, 0, txtg);

                f.Merger.AddMergedCell(1, 0, 0, "", true);
                for (int i = 1; i < 36; i++)
                {
                    // Headings for columns 2 to 36 use an integer numerator divided by a float:
                    // i=1 gives 21/10.0 = 2.1 and i=35 gives 89/10.0 = 8.9, so the columns run
                    // from 2.1 to 8.9 kHz in 0.2 steps.
                    f.SetValue(i + 1, 1, ((i * 2 + 19) / 10.0f).ToString("0.0"));
                }
                
                // Every column first gets 50 px, then the quantity and unit columns are
                // overridden.
                for (int i = 0; i < 37; i++) gv9K.Columns[i].Width = 50;
                gv9K.Columns[0].Width = 80;
                gv9K.Columns[1].Width = 20;

                f.Width_min = 1500;

                
                // Graph settings are applied inside the first-call branch, so they are set once
                // together with the grid layout.
                harmonicGraf_9KU.supraharms = true;
                harmonicGraf_9KU.GraphPane.XAxis.Title.Text = txtg;
                harmonicGraf_9KI.GraphPane.XAxis.Title.Text = txtg;
                #endregion
            }
            else f = gc9K.Tag as MyGridFunctions;

            // The checkbox states are copied into the class fields k9U, k9I and k9P on every call.
            k9U = barCheckU.Checked;
            k9I = barCheckI.Checked;
            k9P[0] = actPanel.bPhase[0].Checked;
            k9P[1] = actPanel.bPhase[1].Checked;
            k9P[2] = actPanel.bPhase[2].Checked;

            
            byte Nrow = 2;
            if (k9U && k9P[0])
            {
                f.SetValue(0, Nrow, "U1");
                f.SetValue(1, Nrow, "V");
                f.colorG.SetRow(Nrow, 0, 37, colorG[0]);
                Nrow++;
            }
            if (k9U && k9P[1])
            {
                f.SetValue(0, Nrow, "U2");
                f.SetValue(1, Nrow, "V");
                f.colorG.SetRow(Nrow, 0, 37, colorG[1]);
                Nrow++;
            }
            if (k9U && k9P[2])
            {
                f.SetValue(0, Nrow, "U3");
                f.SetValue(1, Nrow, "V");
                f.colorG.SetRow(Nrow, 0, 37, colorG[2]);
                Nrow++;
            }

            if (k9I && k9P[0])
            {
                f.SetValue(0, Nrow, "I1");
                f.SetValue(1, Nrow, "A");
                f.colorG.SetRow(Nrow, 0, 37, colorG[0]);
                Nrow++;
            }
            if (k9I && k9P[1])
            {
                f.SetValue(0, Nrow, "I2");
                f.SetValue(1, Nrow, "A");
                f.colorG.SetRow(Nrow, 0, 37, colorG[1]);
                Nrow++;
            }

            if (k9I && k9P[2])
            {
                f.SetValue(0, Nrow, "I3");
                f.SetValue(1, Nrow, "A");
                f.colorG.SetRow(Nrow, 0, 37, colorG[2]);
                Nrow++;
            }

            // Leftover rows (6 and 7 in the example above) are reset to white and emptied in all
            // 37 columns. This clears labels left by an earlier call that showed more quantities.
            for (int row = Nrow; row < 8; row++)
            {
                f.colorG.SetRow(row, 0, 37, Color.White);
                for (int i = 0; i < 37; i++) f.SetValue(i, row, "");
            }
			// Repaints the grid so the new labels and colors show at once.
			gc9K.Refresh();
		}
        #endregion

    }
}
