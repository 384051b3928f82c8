/*
 * Drives a calibrator through a flicker test, issuing one setting per timer tick under the control
 * of MeasStep. Negative MeasStep values only count up toward zero. From zero upward the step
 * indexes the rectangular table, then the sine table, then the pairs of phase-harmonic
 * frequencies. The tables are chosen by fl_60Hz and fl_120nom. Once past the last pair, the timer
 * is stopped, the flicker and output are switched off, and the finish time is appended to m1.
 */
namespace QUADETOR.GUILib
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	public partial class Calibration_EN_61557_12 : DevExpress.XtraEditors.XtraForm
	{
		#region Flicker

		private void t_TickPinst(object sender, EventArgs e)
		{
			// Ticks while MeasStep < 0 are the settling wait: they only count up.
			if (MeasStep < 0) { MeasStep++; return; }
			// These initial tables stay in use only for 50 Hz without fl_120nom, as no branch
			// below replaces them in that case.
			double[] FlickRfr = { 0.5, 3.5, 8.8, 18.0, 21.5, 25.0, 28.0, 30.5, 33.333 };
			double[] FlickRfr120V = { 0.509, 0.342, 0.196, 0.446, 0.592, 0.764, 0.915, 0.847, 1.671 };
			double[] FlickSinfr = { 0.5, 1.5, 8.8, 20.0, 25.0, 33.333 };
			double[] FlickSin120V = { 2.325, 1.067, 0.25, 0.704, 1.037, 2.128 };
			double[] FlickPHsfr = { 150, 200, 250, 300, 400, 500, 550, 600, 700, 1400, 1500, 1600, 2100, 2200, 2300, 2400 };

			if (fl_60Hz)
			{
				if (fl_120nom)
				{
					FlickRfr = new double[] { 0.5, 3.5, 8.8, 18.0, 22.0, 25.5, 33.333, 37.0, 40 };
					FlickRfr120V = new double[] { 0.598, 0.408, 0.252, 0.626, 0.851, 1.072, 1.823, 1.304, 3.451 };
					FlickSinfr = new double[] { 0.5, 1.5, 8.8, 20.0, 25.0, 33.333, 40.0 };
					FlickSin120V = new double[] { 2.453, 1.126, 0.321, 0.977, 1.464, 2.570, 4.393 };
				}
				else
				{
					FlickRfr = new double[] { 0.5, 3.5, 8.8, 18.0, 22.0, 25.5, 33.333, 37.0, 40 };
					FlickRfr120V = new double[] { 0.510, 0.342, 0.196, 0.457, 0.611, 0.768, 1.258, 0.975, 2.327 };
					FlickSinfr = new double[] { 0.5, 1.5, 8.8, 20.0, 33.333, 40.0 };
					FlickSin120V = new double[] { 2.325, 1.067, 0.250, 0.703, 1.758, 2.963 };
				}

				// Both 60 Hz variants share this phase-harmonic table, while both 50 Hz variants
				// keep the initial one.
				FlickPHsfr = new double[] { 180, 240, 300, 360, 420, 540, 600, 660, 840, 1380, 1500, 1620, 2100, 2220, 2280, 2400 };
			}
			else //50Hz
			{
				if (fl_120nom)
				{
					FlickRfr = new double[] { 0.5, 3.5, 8.8, 18.0, 21.5, 25.0, 28.0, 30.5, 33.333 };
					FlickRfr120V = new double[] { 0.597, 0.408, 0.252, 0.611, 0.820, 1.087, 1.303, 1.144, 2.443 };
					FlickSinfr = new double[] { 0.5, 1.5, 8.8, 20.0, 25.0, 33.333 };
					FlickSin120V = new double[] { 2.453, 1.126, 0.321, 0.978, 1.476, 3.111 };
				}
			}




			// The lengths set the step ranges. For 50 Hz without fl_120nom these are 9, 6 and 16,
			// so steps 0–8 are rectangular, 9–14 sine, 15–30 phase-harmonic, and step 31 finishes.
			int iLenFlRfr = FlickRfr120V.Length;
			int iLenFlSfr = FlickSin120V.Length;
			int iLenPHsfr = FlickPHsfr.Length;

			if (MeasStep < iLenFlRfr)
			{

				bBrnoFlicker.Text = string.Format("Flicker Rect {0}Hz", FlickRfr[MeasStep]);
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SetFlicker(FlickRfr[MeasStep], false, FlickRfr120V[MeasStep], false, true);


			}
			else if (MeasStep < (iLenFlRfr + iLenFlSfr))
			{
				bBrnoFlicker.Text = string.Format("Flicker Sin {0}Hz", FlickSinfr[MeasStep - iLenFlRfr]);
				// The sine table is indexed from zero by subtracting the rectangular count.
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SetFlicker(FlickSinfr[MeasStep - iLenFlRfr], false, FlickSin120V[MeasStep - iLenFlRfr], true, true);

			}/// PhaseHarmonic
			else if (MeasStep < (iLenFlRfr + iLenFlSfr + iLenPHsfr))
			{
				bBrnoFlicker.Text = string.Format("Flicker {0}Hz & {1}Hz", FlickPHsfr[MeasStep - iLenFlRfr - iLenFlSfr], FlickPHsfr[MeasStep - iLenFlRfr - iLenFlSfr] + 10.0);
				// Flicker is switched off only on the first phase-harmonic step, so the following
				// steps leave it alone.
				if (MeasStep == iLenFlRfr + iLenFlSfr)
				{
					QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
				}
				// The interharmonic output is switched off and the tick blocks for 2 seconds
				// before the new pair is programmed.
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("SOUR:PHAS1:VOLT:IHAR:STAT OFF");
				Thread.Sleep(2000);
				// The level is fixed when fl_120nom is set; otherwise it is proportional to
				// bk.Unom.
				float val =fl_120nom?  4.9512f :   bk.Unom * 0.03611f;

				// Replace(',', '.') keeps decimal points in the command when the culture formats
				// numbers with a comma.
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd(string.Format("SOUR:PHAS1:VOLT:IHAR:SIGN1 ON, {0}, {1}", val.ToString().Replace(',', '.'), FlickPHsfr[MeasStep - iLenFlRfr - iLenFlSfr].ToString().Replace(',', '.')));
				// The second signal sits 10 Hz above the first, matching the button text.
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd(string.Format("SOUR:PHAS1:VOLT:IHAR:SIGN2 ON, {0}, {1}", val.ToString().Replace(',', '.'), (FlickPHsfr[MeasStep - iLenFlRfr - iLenFlSfr] + 10.0).ToString().Replace(',', '.')));
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("SOUR:PHAS1:VOLT:IHAR:STAT ON");
			}
			else
			{/// Final
				((System.Windows.Forms.Timer)sender).Enabled = false;
				bBrnoFlicker.Enabled = true;
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");
				QUADETOR.Structures.Calibrators.FlukeKalibrator.SendCmd("OUTP OFF");
				bBrnoFlicker.Text = "Flicker" ;
				m1.Text += "Flikr TEST finished at" + DateTime.Now.ToString("F") + "\r\n";
				return;
			}
			// The step only advances after a setting has been sent; the final branch returns
			// before reaching this line, so the timer stops on the final step.
			MeasStep++;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// Designer-created components are released only when disposing from managed code.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
