/*
 * Sends measurement points to one of three calibrator sources and holds a small settings class
 * with default values. CmkL.Set chooses a route: the basic calibrator when basicCalib is set, the
 * Fluke unit when fluke is set, and otherwise text commands to the Meatest unit. On the Meatest
 * route, the first call sends every setting; later calls send only values that differ from lp, the
 * last point stored. SetH does the same for harmonic points. Set and SetH share init and lp, so
 * clearing init makes the next Meatest call resend every setting.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR;
using QUADETOR.Structures.Calibrators;
using System.Globalization;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;

namespace QUADETOR.GUILib;

public partial class Calibration_EN_61557_12 : XtraForm
{
	public partial class CmkL
	{
		/// <summary>
		/// When true, Set hands off frequency, phase-1 voltage and phase-1 current and returns. It
		/// never reaches the output-on command or the update of lp.
		/// </summary>
		public bool basicCalib;

		/// <summary>
		/// Chooses the Fluke route in both Set and SetH. It is checked after basicCalib in Set, so
		/// basicCalib wins when both are true.
		/// </summary>
		public bool fluke;

		/// <summary>
		/// False means the next Meatest call sends every setting. On the Fluke route in Set it
		/// instead means the harmonics still need clearing.
		/// </summary>
		public bool init;

		/// <summary>
		/// Starts at frequency 50.001 with every other value zero. A first point at 50 Hz differs
		/// from this, so the first full setup still sends PACE:FREQ; a first point at exactly
		/// 50.001 would not.
		/// </summary>
		public Mpoint lp = new Mpoint(50.001f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f);

		public void Set(Mpoint p)
		{
			if (basicCalib)
			{
				// Only three values reach the basic calibrator; phases and channels 2 and 3 are
				// ignored.
				CalibratorsBasic.SetValues(p.f, p.u1, p.i1);
				return;
			}
			if (fluke)
			{
				// Harmonics are cleared once, on the first Fluke call after init was false, not on
				// every point.
				if (!init)
				{
					FlukeKalibrator.ClearHarmonics();
					init = true;
				}
				FlukeKalibrator.Gvalues.F = p.f;
				FlukeKalibrator.Gvalues.U = p.u1;
				FlukeKalibrator.Gvalues.I = p.i1;
				FlukeKalibrator.Gvalues.Fi = p.fi1;
				FlukeKalibrator.Gvalues.Zapnuto = true;
				// Only phase-1 frequency, voltage, current and angle are assigned before this call
				// applies them.
				FlukeKalibrator.SetByValues3P();
				return;
			}
			if (!init)
			{
				init = true;
				MeatestNewKalibrator.Comunicate("SYST:REM");
				// This compares against lp even on the first pass, so the starting 50.001 in lp
				// matters here.
				if (lp.f != p.f)
				{
					MeatestNewKalibrator.Comunicate("PACE:FREQ " + p.f.ToString(NumberFormatInfo.InvariantInfo));
				}
				// Each channel is enabled exactly when its amplitude is nonzero. A point with only
				// u1 = 230 turns on VOLT1 and turns off the other five channels.
				if (p.u1 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT1:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT1:ENAB OFF");
				}
				if (p.u2 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT2:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT2:ENAB OFF");
				}
				if (p.u3 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT3:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT3:ENAB OFF");
				}
				if (p.i1 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR1:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR1:ENAB OFF");
				}
				if (p.i2 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR2:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR2:ENAB OFF");
				}
				if (p.i3 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR3:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR3:ENAB OFF");
				}
				// Voltage amplitude and phase go out for all three channels, even disabled ones.
				// Invariant formatting keeps a dot as the decimal separator whatever the UI
				// culture is.
				MeatestNewKalibrator.Comunicate("PACE:VOLT1 " + p.u1.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PACE:VOLT1:PHAS " + p.fiu1.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PACE:VOLT2 " + p.u2.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PACE:VOLT2:PHAS " + p.fiu2.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PACE:VOLT3 " + p.u3.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PACE:VOLT3:PHAS " + p.fiu3.ToString(NumberFormatInfo.InvariantInfo));
				if (p.i1 != 0f)
				{
					// Current is scaled by Ik before sending, and is sent only for enabled
					// channels. For example, i1 = 5 with Ik = 2 sends "PACE:CURR1 10".
					MeatestNewKalibrator.Comunicate("PACE:CURR1 " + (p.i1 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PACE:CURR1:PHAS " + p.fi1.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.i2 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR2 " + (p.i2 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PACE:CURR2:PHAS " + p.fi2.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.i3 != 0f)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR3 " + (p.i3 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PACE:CURR3:PHAS " + p.fi3.ToString(NumberFormatInfo.InvariantInfo));
				}
			}
			else
			{
				// Incremental path: each command is sent only when its value differs from the
				// stored point in lp.
				if (lp.f != p.f)
				{
					MeatestNewKalibrator.Comunicate("PACE:FREQ " + p.f.ToString(NumberFormatInfo.InvariantInfo));
				}
				// The enable state changes only when the amplitude crosses zero. lp.u1 = 230 to
				// p.u1 = 0 sends ENAB OFF; 230 to 100 sends no ENAB, only "PACE:VOLT1 100".
				if ((lp.u1 == 0f && p.u1 != 0f) || (lp.u1 != 0f && p.u1 == 0f))
				{
					if (p.u1 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT1:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT1:ENAB OFF");
					}
				}
				if ((lp.u2 == 0f && p.u2 != 0f) || (lp.u2 != 0f && p.u2 == 0f))
				{
					if (p.u2 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT2:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT2:ENAB OFF");
					}
				}
				if ((lp.u3 == 0f && p.u3 != 0f) || (lp.u3 != 0f && p.u3 == 0f))
				{
					if (p.u3 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT3:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:VOLT3:ENAB OFF");
					}
				}
				if ((lp.i1 == 0f && p.i1 != 0f) || (lp.i1 != 0f && p.i1 == 0f))
				{
					if (p.i1 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR1:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR1:ENAB OFF");
					}
				}
				if ((lp.i2 == 0f && p.i2 != 0f) || (lp.i2 != 0f && p.i2 == 0f))
				{
					if (p.i2 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR2:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR2:ENAB OFF");
					}
				}
				if ((lp.i3 == 0f && p.i3 != 0f) || (lp.i3 != 0f && p.i3 == 0f))
				{
					if (p.i3 != 0f)
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR3:ENAB ON");
					}
					else
					{
						MeatestNewKalibrator.Comunicate("PACE:CURR3:ENAB OFF");
					}
				}
				if (p.u1 != lp.u1)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT1 " + p.u1.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fiu1 != lp.fiu1)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT1:PHAS " + p.fiu1.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.u2 != lp.u2)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT2 " + p.u2.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fiu2 != lp.fiu2)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT2:PHAS " + p.fiu2.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.u3 != lp.u3)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT3 " + p.u3.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fiu3 != lp.fiu3)
				{
					MeatestNewKalibrator.Comunicate("PACE:VOLT3:PHAS " + p.fiu3.ToString(NumberFormatInfo.InvariantInfo));
				}
				// The unscaled current is compared. If Ik changes while i1 stays the same, no new
				// current command is sent.
				if (p.i1 != lp.i1)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR1 " + (p.i1 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fi1 != lp.fi1)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR1:PHAS " + p.fi1.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.i2 != lp.i2)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR2 " + (p.i2 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fi2 != lp.fi2)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR2:PHAS " + p.fi2.ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.i3 != lp.i3)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR3 " + (p.i3 * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
				}
				if (p.fi3 != lp.fi3)
				{
					MeatestNewKalibrator.Comunicate("PACE:CURR3:PHAS " + p.fi3.ToString(NumberFormatInfo.InvariantInfo));
				}
			}
			// Reached only on the Meatest route, after both full and incremental setup; the other
			// routes returned earlier.
			MeatestNewKalibrator.Comunicate("OUTP:STAT ON");
			// lp records the point that was just sent, so the next call's comparisons are made
			// against it.
			lp = new Mpoint(p);
		}

		public void SetH(Mpoint p)
		{
			// The Fluke route rebuilds both harmonic lists on every call. Each list holds order 1
			// at the nominal level plus one harmonic, and all angles are 0.
			if (fluke)
			{
				FlukeKalibrator.ClearHarmonics();
				FlukeKalibrator.Gvalues.Uh.Clear();
				FlukeKalibrator.Gvalues.Ih.Clear();
				FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, p.H_Unom, 0f));
				FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm((int)p.H_Order, p.H_Amp, 0f));
				FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, p.H_Inom * Calibration_EN_61557_12.Ik, 0f));
				FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm((int)p.H_Orderi, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
				// The current range is twice the scaled nominal current. H_Inom = 5 with Ik = 1
				// gives range 10.
				FlukeKalibrator.SetRange(p.H_Unom, p.H_Inom * Calibration_EN_61557_12.Ik * 2f);
				FlukeKalibrator.SetHarmonics();
				// Phase-1 current output is switched off when the nominal current is zero; the
				// harmonic entries are still added.
				if (p.H_Inom == 0f)
				{
					FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
				}
				else
				{
					FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
				}
				FlukeKalibrator.SendCmd("OUTPut ON");
				// Blocks the calling thread for 5 seconds. This route changes neither init nor lp.
				Thread.Sleep(5000);
				return;
			}
			// Full harmonic setup runs on the first call, or when the nominal voltage or current
			// differs from lp. Otherwise only the harmonic levels below are resent.
			if (!init || p.H_Unom != lp.H_Unom || p.H_Inom != lp.H_Inom)
			{
				init = true;
				MeatestNewKalibrator.Comunicate("SYST:REM");
				// All three voltage channels share one enable state from H_Unom, and all three
				// current channels share one from H_Inom.
				if (p.H_Unom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT1:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT1:ENAB OFF");
				}
				if (p.H_Unom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT2:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT2:ENAB OFF");
				}
				if (p.H_Unom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT3:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:VOLT3:ENAB OFF");
				}
				if (p.H_Inom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB OFF");
				}
				if (p.H_Inom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB OFF");
				}
				if (p.H_Inom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB ON");
				}
				else
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB OFF");
				}
				MeatestNewKalibrator.Comunicate("PHAR:VOLT1 " + p.H_Unom.ToString(NumberFormatInfo.InvariantInfo));
				// Fundamentals use fixed phases 0, 120 and 240 for the three channels, whatever
				// the phase fields in p hold.
				MeatestNewKalibrator.Comunicate("PHAR:VOLT1:PHAS 0");
				MeatestNewKalibrator.Comunicate("PHAR:VOLT2 " + p.H_Unom.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PHAR:VOLT2:PHAS 120");
				MeatestNewKalibrator.Comunicate("PHAR:VOLT3 " + p.H_Unom.ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PHAR:VOLT3:PHAS 240");
				if (p.H_Inom != 0f)
				{
					MeatestNewKalibrator.Comunicate("PHAR:CURR1 " + (p.H_Inom * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PHAR:CURR1:PHAS 0");
					MeatestNewKalibrator.Comunicate("PHAR:CURR2 " + (p.H_Inom * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PHAR:CURR2:PHAS 120");
					MeatestNewKalibrator.Comunicate("PHAR:CURR3 " + (p.H_Inom * Calibration_EN_61557_12.Ik).ToString(NumberFormatInfo.InvariantInfo));
					MeatestNewKalibrator.Comunicate("PHAR:CURR3:PHAS 240");
				}
			}
			// The harmonic level is sent as a percent of nominal. H_Amp 23 with H_Unom 230 gives
			// "HARM5 10" when H_Order is 5. Voltage levels are sent without a zero check on
			// H_Unom.
			MeatestNewKalibrator.Comunicate("PHAR:VOLT1:HARM" + p.H_Order + " " + (p.H_Amp / p.H_Unom * 100f).ToString(NumberFormatInfo.InvariantInfo));
			MeatestNewKalibrator.Comunicate("PHAR:VOLT2:HARM" + p.H_Order + " " + (p.H_Amp / p.H_Unom * 100f).ToString(NumberFormatInfo.InvariantInfo));
			MeatestNewKalibrator.Comunicate("PHAR:VOLT3:HARM" + p.H_Order + " " + (p.H_Amp / p.H_Unom * 100f).ToString(NumberFormatInfo.InvariantInfo));
			// Current harmonic levels are sent only when the nominal current is nonzero, matching
			// the enable logic above.
			if (p.H_Inom != 0f)
			{
				MeatestNewKalibrator.Comunicate("PHAR:CURR1:HARM" + p.H_Orderi + " " + (p.H_Ampi / p.H_Inom * 100f).ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PHAR:CURR2:HARM" + p.H_Orderi + " " + (p.H_Ampi / p.H_Inom * 100f).ToString(NumberFormatInfo.InvariantInfo));
				MeatestNewKalibrator.Comunicate("PHAR:CURR3:HARM" + p.H_Orderi + " " + (p.H_Ampi / p.H_Inom * 100f).ToString(NumberFormatInfo.InvariantInfo));
			}
			MeatestNewKalibrator.Comunicate("OUTP:STAT ON");
			// Waits 50 seconds in total, in one-second sleeps, on the calling thread before the
			// point is recorded.
			for (int i = 0; i < 50; i++)
			{
				Thread.Sleep(1000);
			}
			// Stores p itself in lp. The next SetH compares H_Unom and H_Inom against it to decide
			// whether to rerun the full setup.
			lp = p;
		}

		/// <summary>
		/// Calls only the basic calibrator's Vypni, whatever fluke or basicCalib holds.
		/// </summary>
		public void Vypni()
		{
			CalibratorsBasic.Vypni();
		}
	}

	public partial class CBrno
	{
		public bool stop;

		public bool delay20s;

		/// <summary>
		/// cnt starts at 10 and time at 5000. The remaining fields here start with measure true,
		/// Unom 230 and Inom 5, and the bool fields without initializers start false.
		/// </summary>
		public int cnt = 10;

		public int time = 5000;

		public bool measure = true;

		public float Unom = 230f;

		public float Inom = 5f;
	}
}
