/*
 * Drives a three-phase calibrator through voltage dips, harmonics, interharmonic signals and
 * frequency steps, then copies per-phase results into rows of the shared data table and refreshes
 * the grid. Each test method follows the same order: when bk.measure is set it sends text commands
 * through SendCmd, waits with Thread.Sleep for the output to settle, and takes readings through M.
 * Whether or not it measured, it then copies values from M's result arrays into fixed columns of
 * data[y]. The button handlers read the inputs, clear the table and start one background thread,
 * stored in TClist, that runs a sequence of these steps and checks bk.stop between them. Because
 * the steps block for seconds at a time, the click handlers only start that thread and return.
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;
using System;
using System.Globalization;
using System.Threading;

namespace QUADETOR.GUILib;

public partial class Calibration_EN_61557_12 : XtraForm
{
	/// <summary>
	/// Applies the same dip to all three phases, with v1, v2 and v3 going into each phase's
	/// envelope, and retries until the readings match. It then writes each phase's Max and Time to
	/// columns 8-13 of row y. dlouhy selects the long variant: 9.99 and 5 in the envelope and a 12
	/// s hold, instead of 0.09 and 1 and a 3 s hold.
	/// </summary>
	private void BrnoPodpeti(float v1, float v2, float v3, int y, bool dlouhy)
	{
		if (bk.measure)
		{
			// Dips are switched off before the envelopes are rewritten, so no dip is active while
			// the new values are loaded.
			FlukeKalibrator.SendCmd("SOUR:PHAS1:VOLT:DIP:STAT OFF");
			FlukeKalibrator.SendCmd("SOUR:PHAS2:VOLT:DIP:STAT OFF");
			FlukeKalibrator.SendCmd("SOUR:PHAS3:VOLT:DIP:STAT OFF");
			if (dlouhy)
			{
				// InvariantInfo keeps '.' as the decimal separator in the command text whatever
				// the current culture. The grid values written further down use the current
				// culture instead.
				FlukeKalibrator.SendCmd($"PHAS1:VOLT:DIP:ENV {v1.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 9.99, 0.0001, 5");
				FlukeKalibrator.SendCmd($"PHAS2:VOLT:DIP:ENV {v2.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 9.99, 0.0001, 5");
				FlukeKalibrator.SendCmd($"PHAS3:VOLT:DIP:ENV {v3.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 9.99, 0.0001, 5");
			}
			else
			{
				FlukeKalibrator.SendCmd($"PHAS1:VOLT:DIP:ENV {v1.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 0.09, 0.0001, 1");
				FlukeKalibrator.SendCmd($"PHAS2:VOLT:DIP:ENV {v2.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 0.09, 0.0001, 1");
				FlukeKalibrator.SendCmd($"PHAS3:VOLT:DIP:ENV {v3.ToString(NumberFormatInfo.InvariantInfo)}, 0.0001, 0.09, 0.0001, 1");
			}
			// The retry count and tolerance come from text boxes as percentages or counts and are
			// parsed once, before the loop starts.
			int attempts = (int)Zapamatuj.ToFloat(tBrnoVEcnt.Text);
			// v1 is taken as a percent of bk.Unom and compared with every phase, not only phase 1.
			// With Unom 230 and v1 70, expected is 161; a tolerance entry of 1 gives 2.3, so
			// readings from 158.7 to 163.3 pass.
			float expected = bk.Unom * v1 / 100f;
			float tolerance = (float)(Zapamatuj.ToFloat(tBrnoVEtol.Text) * bk.Unom) / 100f;
			// The loop makes count + 1 passes, because attempts is decremented at the top and
			// tested for >= 0. With a count of 10, the passes see attempts 9 down to -1. The first
			// five (9..5) must match both level and duration, and the last six accept duration
			// alone. If no pass is accepted, the last reading stands.
			while (attempts >= 0)
			{
				attempts--;
				if (bk.stop)
				{
					return;
				}
				// A 1 s pause before each dip separates it from the previous pass's dip.
				Thread.Sleep(1000);
				FlukeKalibrator.SendCmd("SOUR:PHAS1:VOLT:DIP:STAT ON");
				FlukeKalibrator.SendCmd("SOUR:PHAS2:VOLT:DIP:STAT ON");
				FlukeKalibrator.SendCmd("SOUR:PHAS3:VOLT:DIP:STAT ON");
				if (dlouhy)
				{
					Thread.Sleep(12000);
				}
				else
				{
					Thread.Sleep(3000);
				}
				FlukeKalibrator.SendCmd("SOUR:PHAS1:VOLT:DIP:STAT OFF");
				FlukeKalibrator.SendCmd("SOUR:PHAS2:VOLT:DIP:STAT OFF");
				FlukeKalibrator.SendCmd("SOUR:PHAS3:VOLT:DIP:STAT OFF");
				// Readings are fetched only after all three phases are switched off again.
				M.ActDataC.UpdateData();
				// A missing phase-1 event ends the retries at once and also skips the write-back
				// below, so row y keeps whatever it held.
				if (M.ActDataC.VE[0] == null)
				{
					break;
				}
				if (dlouhy)
				{
					// While more than four attempts remain, every phase must be within tolerance
					// of expected and report Time 10000. Any miss starts another pass.
					if (attempts > 4)
					{
						if (!(Math.Abs(M.ActDataC.VE[0].Max - expected) <= tolerance) || !(Math.Abs(M.ActDataC.VE[1].Max - expected) <= tolerance) || !(Math.Abs(M.ActDataC.VE[2].Max - expected) <= tolerance) || M.ActDataC.VE[0].Time != 10000 || M.ActDataC.VE[1].Time != 10000 || M.ActDataC.VE[2].Time != 10000)
						{
							continue;
						}
						break;
					}
					// In the final passes only Time is checked, so a level outside tolerance is
					// still accepted and recorded.
					if (M.ActDataC.VE[0].Time != 10000 || M.ActDataC.VE[1].Time != 10000 || M.ActDataC.VE[2].Time != 10000)
					{
						continue;
					}
					break;
				}
				// The short variant repeats the same two-stage rule with Time 100 instead of
				// 10000.
				if (attempts > 4)
				{
					if (!(Math.Abs(M.ActDataC.VE[0].Max - expected) <= tolerance) || !(Math.Abs(M.ActDataC.VE[1].Max - expected) <= tolerance) || !(Math.Abs(M.ActDataC.VE[2].Max - expected) <= tolerance) || M.ActDataC.VE[0].Time != 100 || M.ActDataC.VE[1].Time != 100 || M.ActDataC.VE[2].Time != 100)
					{
						continue;
					}
					break;
				}
				if (M.ActDataC.VE[0].Time == 100 && M.ActDataC.VE[1].Time == 100 && M.ActDataC.VE[2].Time == 100)
				{
					break;
				}
			}
		}
		// This also runs when bk.measure is false, writing whatever VE already holds.
		if (M.ActDataC.VE[0] != null)
		{
			data[y][8] = M.ActDataC.VE[0].Max.ToString();
			data[y][9] = M.ActDataC.VE[1].Max.ToString();
			data[y][10] = M.ActDataC.VE[2].Max.ToString();
			// Time is divided by 1000 for display: 10000 becomes 10 and 100 becomes 0.1.
			data[y][11] = ((float)(M.ActDataC.VE[0].Time / 1000f)).ToString();
			data[y][12] = ((float)(M.ActDataC.VE[1].Time / 1000f)).ToString();
			data[y][13] = ((float)(M.ActDataC.VE[2].Time / 1000f)).ToString();
		}
		UpdateGrid();
	}

	/// <summary>
	/// Builds the same harmonic set on every phase's voltage, with levels v1, v2 and v3, and writes
	/// the per-phase average and std of six orders into rows spaced four apart, starting at y.
	/// </summary>
	private void BrnoHarmU(float v1, float v2, float v3, int y)
	{
		if (bk.measure)
		{
			// The output stays off while the harmonic tables are enabled, cleared and rewritten,
			// with 3 s pauses between the steps.
			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:VOLT:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe1:VOLT:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:MHAR:CLEar");
			Thread.Sleep(3000);
			// The fundamental is bk.Unom at phase angles 0, 120 and -120 on phases 1 to 3. Orders
			// 3, 5, 9 and 17 follow at angle 0, order 25 at 180, and order 50 at one fifth of the
			// level, so v1 = 10 gives 2.
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM1 " + bk.Unom.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM3 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM5 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM9 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM17 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM25 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS1:VOLT:MHAR:HARM50 " + (v1 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(3000);
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM1 " + bk.Unom.ToString(NumberFormatInfo.InvariantInfo) + ",120");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM3 " + v2.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM5 " + v2.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM9 " + v2.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM17 " + v2.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM25 " + v2.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS2:VOLT:MHAR:HARM50 " + (v2 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(3000);
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM1 " + bk.Unom.ToString(NumberFormatInfo.InvariantInfo) + ",-120");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM3 " + v3.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM5 " + v3.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM9 " + v3.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM17 " + v3.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM25 " + v3.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS3:VOLT:MHAR:HARM50 " + (v3 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(3000);
			// After switching on, the code waits 7 s, and a further 20 s when bk.delay20s is set,
			// before measuring.
			FlukeKalibrator.SendCmd("OUTPut ON");
			Thread.Sleep(7000);
			if (bk.delay20s)
			{
				Thread.Sleep(20000);
			}
			M.Measure();
		}
		// Results are read even when bk.measure is false, so the rows then show whatever M.r.Hu
		// already holds. Hu is indexed [phase, order - 1], so order 3 is column 2.
		DataItem[,] hu = M.r.Hu;
		int order = 3;
		int row = y;
		// The switch maps i = 0..5 to orders 3, 5, 9, 17, 25 and 50. The rows are y, y+4, ...,
		// y+20, with averages in columns 9-11 and std in columns 12-14.
		for (int i = 0; i < 6; i++)
		{
			switch (i)
			{
			case 0:
				order = 3;
				break;
			case 1:
				order = 5;
				break;
			case 2:
				order = 9;
				break;
			case 3:
				order = 17;
				break;
			case 4:
				order = 25;
				break;
			case 5:
				order = 50;
				break;
			}
			row = y + i * 4;
			data[row][9] = ((float)hu[0, order - 1].avg).ToString();
			data[row][10] = ((float)hu[1, order - 1].avg).ToString();
			data[row][11] = ((float)hu[2, order - 1].avg).ToString();
			data[row][12] = ((float)hu[0, order - 1].std).ToString();
			data[row][13] = ((float)hu[1, order - 1].std).ToString();
			data[row][14] = ((float)hu[2, order - 1].std).ToString();
		}
		UpdateGrid();
	}

	/// <summary>
	/// Current counterpart of BrnoHarmU. v1 is used on all three phases, each phase's fundamental
	/// is 0.05 at angle 0, and the pauses are 1 s.
	/// </summary>
	private void BrnoHarmI(float v1, int y)
	{
		if (bk.measure)
		{
			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe2:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe3:CURR:MHAR:CLEar");
			Thread.Sleep(1000);
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM1 0.05,0");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM3 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM5 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM9 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM17 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM25 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS1:CURR:MHAR:HARM50 " + (v1 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(1000);
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM1 0.05,0");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM3 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM5 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM9 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM17 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM25 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS2:CURR:MHAR:HARM50 " + (v1 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(1000);
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM1 0.05,0");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM3 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM5 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM9 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM17 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",0");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM25 " + v1.ToString(NumberFormatInfo.InvariantInfo) + ",180");
			FlukeKalibrator.SendCmd("PHAS3:CURR:MHAR:HARM50 " + (v1 / 5f).ToString(NumberFormatInfo.InvariantInfo) + ",0");
			Thread.Sleep(1000);
			FlukeKalibrator.SendCmd("OUTPut ON");
			Thread.Sleep(7000);
			if (bk.delay20s)
			{
				Thread.Sleep(20000);
			}
			M.Measure();
		}
		DataItem[,] hi = M.r.Hi;
		int order = 3;
		int row = y;
		for (int i = 0; i < 6; i++)
		{
			switch (i)
			{
			case 0:
				order = 3;
				break;
			case 1:
				order = 5;
				break;
			case 2:
				order = 9;
				break;
			case 3:
				order = 17;
				break;
			case 4:
				order = 25;
				break;
			case 5:
				order = 50;
				break;
			}
			// The rows here are two apart: y, y+2, ..., y+10.
			row = y + i * 2;
			data[row][9] = ((float)hi[0, order - 1].avg).ToString();
			data[row][10] = ((float)hi[1, order - 1].avg).ToString();
			data[row][11] = ((float)hi[2, order - 1].avg).ToString();
			data[row][12] = ((float)hi[0, order - 1].std).ToString();
			data[row][13] = ((float)hi[1, order - 1].std).ToString();
			data[row][14] = ((float)hi[2, order - 1].std).ToString();
		}
		UpdateGrid();
	}

	/// <summary>
	/// Turns on two interharmonic voltage signals of level v1 on each phase, at 3.5 and 7.5 times
	/// fnom. For fnom 50 that is 175 and 375. The two results go to rows y and y+4.
	/// </summary>
	private void BrnoIHarmU(float v1, float fnom, int y)
	{
		if (bk.measure)
		{
			FlukeKalibrator.SendCmd("OUTPut OFF");
			// A 2 s wait after switching the output off comes before the interharmonic settings
			// are changed.
			Thread.Sleep(2000);
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 3.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 3.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 3.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:SIGN2 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 7.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:SIGN2 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 7.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:SIGN2 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + (fnom * 7.5f).ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("OUTPut ON");
			Thread.Sleep(7000);
			if (bk.delay20s)
			{
				Thread.Sleep(20000);
			}
			M.Measure();
		}
		DataItem[,] ihu = M.r.iHu;
		int order = 3;
		int row = y;
		// Indexes 3 and 7 are used directly here, without the order - 1 shift of the harmonic
		// methods.
		data[row][9] = ((float)ihu[0, order].avg).ToString();
		data[row][10] = ((float)ihu[1, order].avg).ToString();
		data[row][11] = ((float)ihu[2, order].avg).ToString();
		data[row][12] = ((float)ihu[0, order].std).ToString();
		data[row][13] = ((float)ihu[1, order].std).ToString();
		data[row][14] = ((float)ihu[2, order].std).ToString();
		order = 7;
		row = y + 4;
		data[row][9] = ((float)ihu[0, order].avg).ToString();
		data[row][10] = ((float)ihu[1, order].avg).ToString();
		data[row][11] = ((float)ihu[2, order].avg).ToString();
		data[row][12] = ((float)ihu[0, order].std).ToString();
		data[row][13] = ((float)ihu[1, order].std).ToString();
		data[row][14] = ((float)ihu[2, order].std).ToString();
		UpdateGrid();
	}

	/// <summary>
	/// Puts one interharmonic signal of level v1 at freq on every phase and writes each phase's HDO
	/// average and std to row y.
	/// </summary>
	private void BrnoHDO(float v1, float freq, int y)
	{
		if (bk.measure)
		{
			FlukeKalibrator.SendCmd("OUTPut OFF");
			Thread.Sleep(2000);
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:STAT ON");
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + freq.ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + freq.ToString(NumberFormatInfo.InvariantInfo));
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:SIGN1 ON ," + v1.ToString(NumberFormatInfo.InvariantInfo) + "," + freq.ToString(NumberFormatInfo.InvariantInfo));
			// Signal 2 is turned off so only the signal at freq is present, whatever an earlier
			// step left enabled.
			FlukeKalibrator.SendCmd("PHASe1:VOLT:IHAR:SIGN2 OFF");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:IHAR:SIGN2 OFF");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:IHAR:SIGN2 OFF");
			FlukeKalibrator.SendCmd("OUTPut ON");
			// Unlike the other steps, this one has only the fixed 7 s wait; bk.delay20s is not
			// checked.
			Thread.Sleep(7000);
			M.Measure();
		}
		int row = y;
		data[row][9] = ((float)M.r.HDO[0].avg).ToString();
		data[row][10] = ((float)M.r.HDO[1].avg).ToString();
		data[row][11] = ((float)M.r.HDO[2].avg).ToString();
		data[row][12] = ((float)M.r.HDO[0].std).ToString();
		data[row][13] = ((float)M.r.HDO[1].std).ToString();
		data[row][14] = ((float)M.r.HDO[2].std).ToString();
		UpdateGrid();
	}

	private void BrnoTemp()
	{
	}

	private void bBrnoF_Click(object sender, EventArgs e)
	{
		// Only one calibration thread runs at a time. A click while TClist is alive returns before
		// the inputs are re-read and the table cleared, and starts nothing.
		if (TClist != null && TClist.IsAlive) return;
		ReadInputBrno();
		ClearTableBrno();
		// OUTPut OFF is sent after WBrnoF returns on every path, including a stop through bk.stop.
		// WBrnoF itself switches the output off only after its last step.
		ThreadStart start = delegate
		{
			WBrnoF();
			FlukeKalibrator.SendCmd("OUTPut OFF");
		};
		TClist = new Thread(start);
		TClist.Start();
	}

	/// <summary>
	/// Runs three passes, with bk.SetState(1), (2) and (3). Each pass sweeps 42.5, 46, 50, 54 and
	/// 57.5 into rows 8-12, 15-19 and 22-26. Once bk.stop is set, no later step starts, but the
	/// step already running finishes.
	/// </summary>
	private void WBrnoF()
	{
		bk.SetState(1);
		FlukeKalibrator.SendCmd("OUTPut ON");
		BrnoF(42.5f, 8);
		if (!bk.stop)
		{
			BrnoF(46f, 9);
			if (!bk.stop)
			{
				BrnoF(50f, 10);
				if (!bk.stop)
				{
					BrnoF(54f, 11);
					if (!bk.stop)
					{
						BrnoF(57.5f, 12);
						if (!bk.stop)
						{
							// Each pass sends OUTPut ON again before its first frequency.
							bk.SetState(2);
							FlukeKalibrator.SendCmd("OUTPut ON");
							BrnoF(42.5f, 15);
							if (!bk.stop)
							{
								BrnoF(46f, 16);
								if (!bk.stop)
								{
									BrnoF(50f, 17);
									if (!bk.stop)
									{
										BrnoF(54f, 18);
										if (!bk.stop)
										{
											BrnoF(57.5f, 19);
											if (!bk.stop)
											{
												bk.SetState(3);
												FlukeKalibrator.SendCmd("OUTPut ON");
												BrnoF(42.5f, 22);
												if (!bk.stop)
												{
													BrnoF(46f, 23);
													if (!bk.stop)
													{
														BrnoF(50f, 24);
														if (!bk.stop)
														{
															BrnoF(54f, 25);
															if (!bk.stop)
															{
																BrnoF(57.5f, 26);
																if (!bk.stop)
																{
																	// This is reached only when the whole sweep ran
																	// without bk.stop being set.
																	FlukeKalibrator.SendCmd("OUTPut OFF");
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same start pattern as bBrnoF_Click, running WBrnoU on the single TClist thread.
	/// </summary>
	private void bBrnoU_Click(object sender, EventArgs e)
	{
		if (TClist != null && TClist.IsAlive) return;
		ReadInputBrno();
		ClearTableBrno();
		ThreadStart start = delegate
		{
			// The output is switched off after WBrnoU returns, however it ended.
			WBrnoU();
			FlukeKalibrator.SendCmd("OUTPut OFF");
		};
		TClist = new Thread(start);
		TClist.Start();
	}
}
