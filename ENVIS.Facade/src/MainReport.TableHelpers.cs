/*
 * Builds pieces of the generated measurement report: it sizes a chart, adds an abbreviation table
 * and an archive-graph legend, places device and legend images, and fills value and time cells in
 * report tables. SetCells2 and SetCells2Cos split a mixed argument list into values and
 * timestamps, then write them into one table column by a fixed row layout. The Nasobitel methods
 * choose a power-of-thousand multiplier from the largest valid magnitude, and the
 * NasobitelJednotka methods map that multiplier to its unit prefix, so callers can scale values
 * and label units to match. Layout methods advance a shared vertical position passed by ref.
 */
using System;
using System.Drawing;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using Resources;

namespace ENVIS.Facade;

public partial class MainReport : IDisposable
{
    #region Graph size

    /// <summary>
    /// Keeps the chart's left and top offsets and stretches it so its right edge sits at x = 649
    /// and its bottom sits 30 units above the control's bottom. Example: left 60, top 20, control
    /// height 300 gives width 589 and height 250. The changed rectangle is assigned back through
    /// Chart.Rect so the new size takes effect.
    /// </summary>
    private void SetGraphSize(ZedGraph.ZedGraphControl graf)
    {
        var rect = graf.GraphPane.Chart.Rect;
        rect.Width = 649f - graf.GraphPane.Chart.Rect.Left;
        rect.Height = graf.Height - graf.GraphPane.Chart.Rect.Top - 30f;
        graf.GraphPane.Chart.Rect = rect;
    }
    #endregion
    #region Zkusebni zaver

    #region Tabulky v protokolu

    /// <summary>
    /// Plain reference comparison, so a boxed value type passed here is never reported as null.
    /// </summary>
    private bool ISNULL(object obj)
    {
        return obj == null;
    }
    #endregion Tabulky v protokolu

    /// <summary>
    /// Appends a page holding a two-column table of abbreviations and their localized descriptions,
    /// followed by a page break in the master report. Nothing is added when the Abbreviations flag
    /// is off. The shared y position is advanced by the sub-report and by the page break.
    /// </summary>
    public void AddAbbreviations()
    {
        if (Abbreviations == false)
        {
            return;
        }

        // Local vertical cursor inside the sub-report, separate from the master report's y.
        float y1 = 0;
        var r = Report_UT.AddReport(MasterReport, false, false, ref y);
        // The first row is the column header, and each later row pairs a symbol with its
        // resource-string description. The table below is created with exactly this many rows.
        var dataUT = new string[][]
        {
            new string[] {GlobalTR.Abbreviation,GlobalTR.Description},
            new string[] {"U1", GlobalTR.LineToNeutralVoltageL1 },
            new string[] {"U12", GlobalTR.LineToLineVoltageL1L2 },
            new string[] {"UN", GlobalTR.NeutralToPEVoltage },
            new string[] {"I1", GlobalTR.Line1Current },
            new string[] {"F1.2", GlobalTR.Feeder1Line2 },
            new string[] {"ΣIL", GlobalTR.SumOfAllLineCurrents },
            new string[] {"P", GlobalTR.ActivePower},
            new string[] {"P1+", GlobalTR.ActivePowerImportedInL1},
            new string[] {"P1-", GlobalTR.ActivePowerExportedInL1},
            new string[] {"PN, P4", GlobalTR.ActivePowerInNeutralFourthLine},
            new string[] { "3P", GlobalTR.SumOfP1P2P3ActivePowers },
            new string[] {"Q", GlobalTR.ReactivePower},
            new string[] {"S", GlobalTR.ApparentPower },
            new string[] {"Pfh", GlobalTR.ActivePowerOfTheFirstHarmonic },
            new string[] {"Qfh", GlobalTR.ReactivePowerOfTheFirstHarmonic },
            new string[] {"D", GlobalTR.DistortionPower},
            new string[] {"PF", GlobalTR.PowerFactorTheRatioOfTheRealPowerFlowingToTheLoadApparentPowerInTheCircuit},
            new string[] {"3PF", GlobalTR.ThreePhasePowerFactorCalculatedFrom3PAnd3Q},
            new string[] {"Cos1", GlobalTR.CosineFactorOfActiveAndReactivePowerOfTheFirstHarmonicInL1},
            new string[] {"3Cos", GlobalTR.ThreePhaseCosCalculatedFrom3PfhA3Qfh},
            new string[] {"u2", GlobalTR.NegativeSequenceVoltageUnbalanceComponentU2U2U1},
            new string[] {"u0", GlobalTR.ZeroSequenceVoltageUnbalanceComponentU0U0U1},
            new string[] {"i2", GlobalTR.NegativeSequenceCurrentUnbalanceComponentI2I2I1},
            new string[] {"i0", GlobalTR.ZeroSequenceCurrentUnbalanceComponentI0I0I1},
            new string[] {"U2, U1, U0", GlobalTR.NegativePositiveAndZeroSequenceComponentOfThreePhaseVoltageFortescue},
            new string[] {"I2, I1, I0", GlobalTR.NegativePositiveAndZeroSequenceComponentOfThreePhaseCurrentFortescue},
            new string[] {"φU2, φU1, φU0", GlobalTR.AngleOfNegativePositiveAndZeroVoltageSequenceComponent},
            new string[] {"φI2, φI1, φI0", GlobalTR.AngleOfNegativePositiveAndZeroCurrentSequenceComponent},
            new string[] {"φ2, φ1, φ0", GlobalTR.PhaseShiftBetweenEachCurrentAndVoltageComponent},
            new string[] {"THDU1, THDI1", GlobalTR.TotalHarmonicDistortionOfVoltageCurrentL1},
            new string[] {"TIDU1, TIDI1", GlobalTR.TotalInterharmonicsDistortionOfVoltageCurrentL1IsCalculatedFromInterharmonicsSavedIn57E76262},
            new string[] {"HarmU", GlobalTR.MagnitudeTRMSOfVoltageHarmonics},
            new string[] {"HarmI", GlobalTR.MagnitudeTRMSOfCurrentHarmonics},
            new string[] {"HarmAngle",GlobalTR.PhaseShiftBetweenTheCorrespondingVoltageAndCurrentHarmonicPhasors},
            new string[] {"U1h,5", GlobalTR.MagnitudeTRMSOfThe5thVoltageHarmonicForU1},
            new string[] {"I1h,7", GlobalTR.MagnitudeTRMSOfThe7thCurrentHarmonicForI1},
        };

        // CreateLabel moves y1 past the heading, so the table placed next starts just below it.
        r.AddLabelBM(Report_UT.CreateLabel(GlobalTR.DescriptionOfUsedAbbreviations, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y1), null);
        var ut2 = new Report_UT(dataUT.Length, 2, 0.2f);
        ut2.Table.LocationF = new PointF(0, y1 + 4);

        // Writes row i from dataUT[i], so the header lands in the table's first row.
        for (int j = dataUT.Length, i = 0; i < j; i++)
        {
            ut2.SetText(i, dataUT[i]);
        }
        r.Detail.Controls.Add(ut2.Table);

        MasterReport.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
    }
    #endregion
    /// <summary>
    /// Returns a 145 × 145 picture box at x = 505 and the given y, or null when no device image is
    /// available for the identification. The source bitmap is disposed when the using block ends,
    /// on both the null and the success path.
    /// </summary>
    private QUADETOR.GUILib.TT.Reports.XRCompressedPictureBox CreateDeviceImage(QUADETOR.Lib.CIdentification id, float y)
    {
        using (var bmp = GuiHelper.GetDeviceImage(id, GuiHelper.ImgType.P0_128))
        {
            if (bmp == null)
            {
                return null;
            }
            var picture = new QUADETOR.GUILib.TT.Reports.XRCompressedPictureBox(bmp, true);
            picture.LocationFloat = new DevExpress.Utils.PointFloat(505f, y);
            picture.SizeF = new Size(145, 145);
            return picture;
        }
    }

    /// <summary>
    /// Writes the legend for the archive-content graph. It adds a heading linked to parLbl, then
    /// two columns starting at x1 = 100 (continuous archive) and x2 = 300 (discontinuous archive).
    /// Under them go three colour swatches with labels and one marker symbol with its label. The
    /// block is then added to the report at the final y.
    /// </summary>
    private void AddArchiveGraphDescription(QUADETOR.GUILib.TT.Reports.ReportBlok rb,
        QUADETOR.GUILib.TT.Reports.XtraReport_TT report, ref float y, DevExpress.XtraReports.UI.XRLabel parLbl)
    {
        var lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.ExplanatoryNotes, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref y);
        rb.AddLabelBM(lbl, parLbl);
        // Small gap between the heading and the column titles.
        y += 3;

        float x1 = 100;
        float x2 = 300;
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.ContinuousArchive, x1, y, x2 - x1, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8B);
        rb.Add(lbl);
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.DiscontinuousArchive, x2, y, 650 - x2, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8B);
        rb.Add(lbl);

        // Moves below the column titles, plus 5 units of spacing.
        y += lbl.HeightF + 5;

        // Labels start 30 units right of the swatch image, which is 25 wide, and end 30 units
        // before the second column. With x1 = 100 and x2 = 300 that gives w = 170.
        float w = x2 - x1 - 30;
        // The three labels are 16 units apart (y-7, y+9, y+25), the same spacing as the 10-unit
        // colour bars drawn at 0, 16 and 32 in the 42-unit-high swatch bitmap. Each label
        // therefore lines up beside its bar.
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.GoodRecord, x1 + 30, y - 7, w, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8);
        rb.Add(lbl);
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.MissingRecord, x1 + 30, y + 9, w, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8);
        rb.Add(lbl);
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.RecordWithPowerFailureFlag, x1 + 30, y + 25, w, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8);
        rb.Add(lbl);
        lbl = QUADETOR.GUILib.TT.Reports.Report_UT.CreateLabel(GlobalTR.OneRecord, x2 + 30, y - 7, 620 - x2, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, QUADETOR.GUILib.TT.Reports.Report_UT.font8);
        rb.Add(lbl);
        // barvy
        using (var bmp = new Bitmap(25, 42))
        {
            // Bars from top to bottom use the OK, empty and bad colours, matching the good,
            // missing and power-failure labels in that order.
            var g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            g.FillRectangle(new SolidBrush(ArchivesContentGraph.cOK), 0, 0, 25, 10);
            g.FillRectangle(new SolidBrush(ArchivesContentGraph.cEmpty), 0, 16, 25, 10);
            g.FillRectangle(new SolidBrush(ArchivesContentGraph.cBad), 0, 32, 25, 10);
            g.Dispose();
            rb.Add(this.CreateImage(bmp, x1, y));
        }

        // Marker for the discontinuous column: a dashed black horizontal line through the middle
        // with a small red cross over it, placed beside the one-record label.
        using (var bmp = new Bitmap(25, 10))
        {
            var g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            var p = new Pen(Color.Black);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            p.DashPattern = new float[] { 2, 2 };
            g.DrawLine(p, 0, 5, 25, 5);
            g.DrawLine(Pens.Red, 9, 1, 16, 9);
            g.DrawLine(Pens.Red, 15, 1, 8, 9);
            g.Dispose();
            rb.Add(this.CreateImage(bmp, x2, y));
        }
        // 50 units clears the 42-unit swatch image plus a margin before the block is added to the
        // report.
        y += 50;
        rb.AddToReport(report, y);
    }

    /// <summary>
    /// The picture box takes the image's pixel width and height as its size, so the legend bitmaps
    /// appear at their drawn size.
    /// </summary>
    private QUADETOR.GUILib.TT.Reports.XRCompressedPictureBox CreateImage(Image img, float x, float y)
    {
        var picture = new QUADETOR.GUILib.TT.Reports.XRCompressedPictureBox(img);
        picture.LocationFloat = new DevExpress.Utils.PointFloat(x, y);
        picture.SizeF = new Size(img.Width, img.Height);
        return picture;
    }


    #region Zkusebni zaver
    /// <summary>
    /// Same as the overload below, using the global GridFunctions.Digits for the decimal places.
    /// </summary>
    private void SetCells2(QUADETOR.GUILib.TT.Reports.Report_UT table, float k, int column, params object[] val1)
    {
        SetCells2(table, QUADETOR.GUILib.GridFunctions.Digits, k, column, val1);
    }

    /// <summary>
    /// Writes scaled values, and optionally their timestamps, into one table column. Doubles are
    /// collected as values and DateTime entries as times, both in argument order; other types,
    /// boxed floats included, are skipped. A "HARMmax" string selects the paired layout. Values
    /// that are NaN, infinite, double.MaxValue or double.MinValue leave their cell unwritten. Each
    /// written value is cast to float, divided by k and formatted with the given digits. Any
    /// exception, such as a row index beyond the table, is logged and swallowed, so cells written
    /// before it remain.
    /// </summary>
    private void SetCells2(QUADETOR.GUILib.TT.Reports.Report_UT table, int digits, float k, int column, params object[] val1)
    {
        try
        {
            // First pass only counts entries so the value and time arrays can be sized exactly.
            bool isHARM = false;
            int v1 = 0;
            int v2 = 0;
            for (int i = 0; i < val1.Length; i++)
            {
                if (val1[i] is double)
                {
                    v1++;
                }
                else if (val1[i] is DateTime)
                {
                    v2++;
                }
                else if (val1[i] is string)
                {
                    if (val1[i].ToString() == "HARMmax")
                    {
                        isHARM = true;
                        continue;
                    }
                }
            }
            double[] val = new double[v1];
            DateTime[] time = new DateTime[v2];
            v1 = 0;
            v2 = 0;
            for (int i = 0; i < val1.Length; i++)
            {
                if (val1[i] is double)
                {
                    val[v1] = (double)val1[i];
                    v1++;
                }
                else if (val1[i] is DateTime)
                {
                    // Timestamps are shown in local time.
                    time[v2] = ((DateTime)val1[i]).ToLocalTime();
                    v2++;
                }
            }

            double min = float.MaxValue;
            double max = -float.MaxValue;
            double[] val_ = new double[v1];
            bool[] valsaved = new bool[v1];
            for (int i = 0; i < v1; i++)
            {
                if (!(
                double.IsInfinity(val[i])
                || double.IsNaN(val[i])
                || double.IsNegativeInfinity(val[i])
                || double.IsPositiveInfinity(val[i])
                || val[i] == double.MaxValue
                || val[i] == double.MinValue
                ))
                {
                    // Marks the table as holding at least one displayable value; it stays
                    // unchanged when every value is invalid.
                    table.used = true;
                    valsaved[i] = true;
                    val_[i] = val[i];
                    if (val[i] < min)
                    {
                        min = val[i];
                    }
                    if (val[i] > max)
                    {
                        max = val[i];
                    }
                }
            }
            // Paired layout, used only when the value and time counts match. Value i goes to row
            // 2i+1 and its time to row 2i+2, so three pairs fill rows 1 to 6 and row 0 is left
            // untouched.
            if (isHARM && v1 == v2)
            {
                for (int i = 0; i < v1; i++)
                {
                    if (valsaved[i])
                    {
                        table.Table.Rows[i * 2 + 1].Cells[column].Text = QUADETOR.Types.QUADETORConvert.DoubleToString((float)val_[i] / k, digits);
                        table.Table.Rows[i * 2 + 2].Cells[column].Text = time[i].ToString(F);
                    }
                }
            }
            else
            {
                // Default layout, where j is the row offset below row 0. With two or more times,
                // values 1 and 2 are each followed by a time row. Tracing values [a, b, c] and
                // times [t0, t1]: row 1 gets a, row 2 b, row 3 t0, row 4 c, row 5 t1. With fewer
                // than two times, values fill consecutive rows 1, 2, 3 and no time is written.
                int j = 0;
                for (int i = 0; i < v1; i++)
                {
                    if (valsaved[i])
                    {
                        table.Table.Rows[j + 1].Cells[column].Text = QUADETOR.Types.QUADETORConvert.DoubleToString((float)val_[i] / k, digits);
                        if (v2 > 1)
                        {
                            if (i == 1)
                            {
                                table.Table.Rows[j + 2].Cells[column].Text = time[0].ToString(F);
                            }
                            if (i == 2)
                            {
                                table.Table.Rows[j + 2].Cells[column].Text = time[1].ToString(F);
                            }
                        }
                    }
                    // The row offset advances even for an invalid value, so later values keep
                    // their fixed rows.
                    if (v2 > 1)
                    {
                        if (i == 1) j++;
                        if (i == 2) j++;
                    }
                    j++;
                }
            }
        }
        catch (Exception ex)
        {
            LogFnc.LogDebug(ex);
        }
    }

    /// <summary>
    /// Same argument parsing, validity filter and row layouts as SetCells2. Each value is formatted
    /// with CosFiToStr at the global GridFunctions.Digits precision rather than divided and
    /// formatted as a plain number.
    /// </summary>
    private void SetCells2Cos(QUADETOR.GUILib.TT.Reports.Report_UT table, float k, int column, params object[] val1)
    {
        try
        {
            int digits = QUADETOR.GUILib.GridFunctions.Digits;
            bool isHARM = false;
            int v1 = 0;
            int v2 = 0;
            for (int i = 0; i < val1.Length; i++)
            {
                if (val1[i] is double)
                {
                    v1++;
                }
                else if (val1[i] is DateTime)
                {
                    v2++;
                }
                else if (val1[i] is string)
                {
                    if (val1[i].ToString() == "HARMmax")
                    {
                        isHARM = true;
                        continue;
                    }
                }
            }
            double[] val = new double[v1];
            DateTime[] time = new DateTime[v2];
            v1 = 0;
            v2 = 0;
            for (int i = 0; i < val1.Length; i++)
            {
                if (val1[i] is double)
                {
                    val[v1] = (double)val1[i];
                    v1++;
                }
                else if (val1[i] is DateTime)
                {
                    time[v2] = ((DateTime)val1[i]).ToLocalTime();
                    v2++;
                }
            }

            double min = float.MaxValue;
            double max = -float.MaxValue;
            double[] val_ = new double[v1];
            bool[] valsaved = new bool[v1];
            for (int i = 0; i < v1; i++)
            {
                if (!(
                double.IsInfinity(val[i])
                || double.IsNaN(val[i])
                || double.IsNegativeInfinity(val[i])
                || double.IsPositiveInfinity(val[i])
                || val[i] == double.MaxValue
                || val[i] == double.MinValue
                ))
                {
                    table.used = true;
                    valsaved[i] = true;
                    val_[i] = val[i];
                    if (val[i] < min)
                    {
                        min = val[i];
                    }
                    if (val[i] > max)
                    {
                        max = val[i];
                    }
                }
            }
            // Paired layout: value i to row 2i+1 and time i to row 2i+2, applied only when the
            // value and time counts match.
            if (isHARM && v1 == v2)
            {
                for (int i = 0; i < v1; i++)
                {
                    if (valsaved[i])
                    {
                        table.Table.Rows[i * 2 + 1].Cells[column].Text = QUADETOR.Types.QUADETORConvert.CosFiToStr(val_[i], digits);
                        table.Table.Rows[i * 2 + 2].Cells[column].Text = time[i].ToString(F);
                    }
                }
            }
            else
            {
                // Same row walk as in SetCells2: with two or more times, rows run value, value,
                // time, value, time.
                int j = 0;
                for (int i = 0; i < v1; i++)
                {
                    if (valsaved[i])
                    {
                        table.Table.Rows[j + 1].Cells[column].Text = QUADETOR.Types.QUADETORConvert.CosFiToStr(val_[i], digits);
                        if (v2 > 1)
                        {
                            if (i == 1)
                            {
                                table.Table.Rows[j + 2].Cells[column].Text = time[0].ToString(F);
                            }
                            if (i == 2)
                            {
                                table.Table.Rows[j + 2].Cells[column].Text = time[1].ToString(F);
                            }
                        }
                    }
                    if (v2 > 1)
                    {
                        if (i == 1) j++;
                        if (i == 2) j++;
                    }
                    j++;
                }
            }
        }
        catch (Exception ex)
        {
            LogFnc.LogDebug(ex);
        }
    }


    /// <summary>
    /// Picks a divisor from the largest absolute value among the float and double arguments,
    /// skipping NaN, infinities and max/min markers. It returns 1e9, 1e6 or 1e3 when that maximum
    /// reaches the threshold, otherwise 1. Example: 2500.0 and -12000.0 give a maximum of 12000 and
    /// a result of 1e3. Empty input, or input with no valid numbers, returns 1.
    /// </summary>
    private float Nasobitel(params object[] val1)
    {
        float nas = 1f;
        float max1 = 0;
        float val = 0;

        for (int i = 0; i < val1.Length; i++)
        {
            if (val1[i] is float)
            {
                var fl = (float)val1[i];
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(fl))
                {
                    continue;
                }
                val = Math.Abs(fl);
                if (val > max1)
                {
                    max1 = val;
                }
            }
            if (val1[i] is double)
            {
                var dbl = (double)val1[i];
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(dbl))
                {
                    continue;
                }
                val = (float)Math.Abs(dbl);
                if (val > max1)
                {
                    max1 = val;
                }
            }
        }

        if (max1 >= 1e9f)
        {
            nas = 1e9f;
        }
        else
        {
            if (max1 >= 1e6f)
            {
                nas = 1e6f;
            }
            else
            {
                if (max1 >= 1e3f)
                {
                    nas = 1e3f;
                }
            }
        }

        return nas;
    }
    /// <summary>
    /// Maps a multiplier to its prefix: G at 1e9 or more, M at 1e6 or more, k at 1e3 or more, and
    /// an empty string below that. A result of Nasobitel passed here yields the matching prefix,
    /// such as 1e3 giving "k".
    /// </summary>
    private string NasobitelJednotka(float val)
    {
        string valStr = "";
        if (val >= 1e9f)
        {
            valStr = "G";
        }
        else
        {
            if (val >= 1e6f)
            {
                valStr = "M";
            }
            else
            {
                if (val >= 1e3f)
                {
                    valStr = "k";
                }
            }
        }
        return valStr;
    }

    /// <summary>
    /// Like Nasobitel, but it also scales down: 1 for maxima from 1 up to 1e3, 1e-3 for maxima from
    /// 1e-3 up to 1, and 1e-6 for any smaller non-zero maximum. Examples: 0.0042 gives 1e-3 and
    /// 0.0004 gives 1e-6. It returns 0 when the largest valid magnitude is zero, which includes
    /// empty input and input where every number is skipped.
    /// </summary>
    private float NasobitelMili(params object[] val1)
    {
        float val = 0;
        float max1 = 0;
        float nas;

        for (int i = 0; i < val1.Length; i++)
        {
            if (val1[i] is float)
            {
                var fl = (float)val1[i];
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(fl))
                {
                    continue;
                }
                val = Math.Abs(fl);
                if (val > max1)
                {
                    max1 = val;
                }
            }
            if (val1[i] is double)
            {
                var dbl = (double)val1[i];
                if (QUADETOR.Types.QUADETORConvert.IsNaNInfinityOrMaxMin(dbl))
                {
                    continue;
                }
                val = (float)Math.Abs(dbl);
                if (val > max1)
                {
                    max1 = val;
                }
            }
        }

        if (max1 >= 1e9f)
        {
            nas = 1e9f;
        }
        else
        {
            if (max1 >= 1e6f)
            {
                nas = 1e6f;
            }
            else
            {
                if (max1 >= 1e3f)
                {
                    nas = 1e3f;
                }
                else
                {
                    if (max1 >= 1f)
                    {
                        nas = 1f;
                    }
                    else
                    {
                        if (max1 >= 1e-3f)
                        {
                            nas = 1e-3f;
                        }
                        else
                        {
                            if (max1 == 0)
                            {
                                nas = 0;
                            }
                            else
                            {
                                nas = 1e-6f;
                            }
                        }
                    }
                }
            }
        }

        return nas;
    }

    /// <summary>
    /// Prefix for a NasobitelMili result: G, M or k for the large multipliers, empty for 1, "m" for
    /// 1e-3 up to 1, and "µ" for smaller non-zero values. A multiplier of 0 gives an empty prefix.
    /// </summary>
    private string NasobitelJednotkaMili(float val)
    {
        string valStr = "";
        if (val >= 1e9f)
        {
            valStr = "G";
        }
        else
        {
            if (val >= 1e6f)
            {
                valStr = "M";
            }
            else
            {
                if (val >= 1e3f)
                {
                    valStr = "k";
                }
                else
                {
                    if (val >= 1f)
                    {
                        valStr = "";
                    }
                    else
                    {
                        if (val >= 1e-3f)
                        {
                            valStr = "m";
                        }
                        else
                        {
                            if (val != 0)
                            {
                                valStr = "µ";
                            }
                        }
                    }
                }
            }
        }
        return valStr;
    }




    /// <summary>
    /// Adds the numbered feeder heading, such as "1. " plus the localized feeder word for index 0,
    /// only while isFeeder is true. It then clears the flag, so later calls for the same feeder add
    /// nothing until the caller sets it again. The label advances y2.
    /// </summary>
    private void AddFC(QUADETOR.GUILib.TT.Reports.XtraReport_TT report, int index,
        ref float y2, ref bool isFeeder)
    {
        if (isFeeder)
        {
            report.Detail.Controls.Add(Report_UT.CreateLabel((index + 1) + ". "
                + global::Resources.GlobalTR.Feeder, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref y2));
            isFeeder = false;
        }
    }
    /// <summary>
    /// Adds at most one property: the first of the given names, tried in order, for which
    /// GetProperty returns non-null. When no name matches, the list is left unchanged.
    /// </summary>
    private void AddProp(System.Collections.Generic.List<QUADETOR.Types.PropertyDescEx> prps,
        Type[] t, params string[] names)
    {
        foreach (var name in names)
        {
            var pr = DS.DataStore.GetProperty(name, t);
            if (pr != null)
            {
                prps.Add(pr);
                return;
            }
        }
    }

    /// <summary>
    /// Adds the property stored under name when the dictionary holds that key; a missing key adds
    /// nothing.
    /// </summary>
    private void AddPropO(System.Collections.Generic.List<QUADETOR.Types.PropertyDescEx> prps,
        System.Collections.Generic.Dictionary<string, QUADETOR.Types.PropertyDescEx> prD, string name)
    {
        QUADETOR.Types.PropertyDescEx pr;
        if (prD.TryGetValue(name, out pr))
        {
            prps.Add(pr);
        }
    }
    #endregion
}
