/*
 * Drives a three-phase calibrator through fixed current test points and through timed flicker
 * sequences, while devM configures the meter being tested. The current sequences call BrnoP for a
 * list of amplitude, angle and index values and check bk.stop after each point, returning early
 * when it is set. Every range change is wrapped in output off/on followed by a 500 ms wait. The
 * flicker tests share one WinForms timer t, so their ticks run on the UI thread.
 * FlicerMeasureState and t_Tick step through pairs of modulation rate and amplitude using
 * MeasStep, FlickerState and the fl_60Hz and fl_120nom flags that are set at start.
 */
using DevExpress.XtraCharts;
using QUADETOR.Lib;
using QUADETOR.Structures.Calibrators;
using static QUADETOR.Structures.UniversalConfigs;
using QUADETOR.Types;
using log4net;
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace QUADETOR.GUILib
{
    partial class Calibration_EN_61557_12
    {
        /// <summary>
        /// Runs the current points scaled from bk.Inom. First come seven angles at full Inom
        /// (indices 8 to 14, last argument 0). Then come 1.2, 1, 0.5, 0.2, 0.1 and 0.05 × Inom at
        /// 0° (indices 19 to 24) and at −90° (indices 29 to 34). Each bk.stop return leaves the
        /// calibrator output as it is.
        /// </summary>
        private void WBrnoP()
        {
            bk.SetState(1);
            FlukeKalibrator.SendCmd("OUTPut OFF");
            System.Threading.Thread.Sleep(500);
            FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
            FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
            FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
            // Picks the starting current range from Inom, the same for all three phases: below 0.5
            // it uses 0.05,0.5, otherwise 0.5,5.
            if (bk.Inom < 0.5)
            {
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.05,0.5");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.05,0.5");
            }
            else
            {
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
            }
            // Clears the MHAR setting on each phase current so earlier settings do not carry into
            // these points.
            FlukeKalibrator.SendCmd("PHASe1:CURR:MHAR:CLEar");
            FlukeKalibrator.SendCmd("PHASe2:CURR:MHAR:CLEar");
            FlukeKalibrator.SendCmd("PHASe3:CURR:MHAR:CLEar");

            // The pauses give the calibrator time to apply the sent settings before output is
            // enabled and the points start.
            System.Threading.Thread.Sleep(500);
            FlukeKalibrator.SendCmd("OUTPut ON");

            BrnoP(bk.Inom, -45, 8, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, -90, 9, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, -135, 10, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, -180, 11, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, 135, 12, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, 90, 13, 0);
            if (bk.stop) { return; }
            BrnoP(bk.Inom, 45, 14, 0);
            if (bk.stop) { return; }
            // zmena rozsahu proudu u >1In
            if (bk.Inom > 1)
            {
                // The 1,10 range is used only when Inom is above 1. For example, Inom = 5 gives
                // 1.2 × 5 = 6 A, which is above the 5 of the 0.5,5 range. Output is off while the
                // range changes, and 0.5,5 is restored afterwards for the lower points.
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
                BrnoP(1.2f * bk.Inom, 0, 19, 1);
                if (bk.stop) { return; }
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
            }
            else
            {
                // For an Inom of 1 or less, the 1.2 × Inom point stays on the range chosen at the
                // start.
                BrnoP(1.2f * bk.Inom, 0, 19, 1);
                if (bk.stop) { return; }
            }
            // Descending points at 0° with last argument 1. With Inom = 5 they are about 5, 2.5,
            // 1, 0.5 and 0.25 A.
            BrnoP(1f * bk.Inom, 0, 20, 1);
            if (bk.stop) { return; }
            BrnoP(0.5f * bk.Inom, 0, 21, 1);
            if (bk.stop) { return; }
            BrnoP(0.2f * bk.Inom, 0, 22, 1);
            if (bk.stop) { return; }
            BrnoP(0.1f * bk.Inom, 0, 23, 1);
            if (bk.stop) { return; }
            BrnoP(0.05f * bk.Inom, 0, 24, 1);
            if (bk.stop) { return; }
            // zmena rozsahu proudu u >1In
            if (bk.Inom > 1)
            {
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
                // Same range switch as before, this time for the 1.2 × Inom point at −90°, index
                // 29.
                BrnoP(1.2f * bk.Inom, -90, 29, 2);
                if (bk.stop) { return; }
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
            }
            else
            {
                BrnoP(1.2f * bk.Inom, -90, 29, 2);
                if (bk.stop) { return; }
            }
            // zmena rozsahu proudu u >1In
            if (bk.Inom > 1)
            {
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
                BrnoP(1.2f * bk.Inom, -90, 29, 2);
                if (bk.stop) { return; }
                FlukeKalibrator.SendCmd("OUTPut OFF");
                FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
                FlukeKalibrator.SendCmd("OUTPut ON");
                System.Threading.Thread.Sleep(500);
            }
            else
            {
                BrnoP(1.2f * bk.Inom, -90, 29, 2);
                if (bk.stop) { return; }
            }
            // The −90° points mirror the 0° set, using indices 30 to 34 and last argument 2.
            BrnoP(1f * bk.Inom, -90, 30, 2);
            if (bk.stop) { return; }
            BrnoP(0.5f * bk.Inom, -90, 31, 2);
            if (bk.stop) { return; }
            BrnoP(0.2f * bk.Inom, -90, 32, 2);
            if (bk.stop) { return; }
            BrnoP(0.1f * bk.Inom, -90, 33, 2);
            if (bk.stop) { return; }
            BrnoP(0.05f * bk.Inom, -90, 34, 2);
            if (bk.stop) { return; }

            // Output and all three current channels are switched off only when the run finishes
            // without a bk.stop return.
            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
            FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
            FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");
        }

        // Brno test 5A
        private void bBrnoP5A_Click(object sender, EventArgs e)
        {
            // A second click while the earlier test thread is alive does nothing, so two sequences
            // are not started side by side.
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            // The sequence runs on its own thread so the form stays responsive. OUTPut OFF follows
            // WBrnoP5A whether it ran to the end or returned on bk.stop, because an early return
            // skips the shutdown at its end.
            ThreadStart ts = delegate ()
            {
                WBrnoP5A();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(ts);
            TClist.Start();
        }


        // Brno test 5A
        private void WBrnoP5A()
        {
            // Same sequence as WBrnoP with a fixed nominal of 5 A. The 0.5,5 range is set
            // directly, and each 6 A point (1.2 × 5) switches to the 1,10 range and back.
            bk.SetState(1);
            FlukeKalibrator.SendCmd("OUTPut OFF");
            System.Threading.Thread.Sleep(500);
            FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
            FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
            FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
            FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHASe1:CURR:MHAR:CLEar");
            FlukeKalibrator.SendCmd("PHASe2:CURR:MHAR:CLEar");
            FlukeKalibrator.SendCmd("PHASe3:CURR:MHAR:CLEar");

            System.Threading.Thread.Sleep(500);
            FlukeKalibrator.SendCmd("OUTPut ON");

            BrnoP(5, -45, 8, 0);
            if (bk.stop) { return; }
            BrnoP(5, -90, 9, 0);
            if (bk.stop) { return; }
            BrnoP(5, -135, 10, 0);
            if (bk.stop) { return; }
            BrnoP(5, -180, 11, 0);
            if (bk.stop) { return; }
            BrnoP(5, 135, 12, 0);
            if (bk.stop) { return; }
            BrnoP(5, 90, 13, 0);
            if (bk.stop) { return; }
            BrnoP(5, 45, 14, 0);
            if (bk.stop) { return; }

            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("OUTPut ON");
            System.Threading.Thread.Sleep(500);
            BrnoP(6, 0, 19, 1);
            if (bk.stop) { return; }
            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("OUTPut ON");
            System.Threading.Thread.Sleep(500);
            BrnoP(5, 0, 20, 1);
            if (bk.stop) { return; }
            
            // The remaining 0° points are 0.5, 0.2, 0.1 and 0.05 × 5 A, written out as constants.
            BrnoP(2.5f, 0, 21, 1);
            if (bk.stop) { return; }
            BrnoP(1.0f, 0, 22, 1);
            if (bk.stop) { return; }
            BrnoP(0.50f, 0, 23, 1);
            if (bk.stop) { return; }
            BrnoP(0.25f, 0, 24, 1);
            if (bk.stop) { return; }
            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
            FlukeKalibrator.SendCmd("OUTPut ON");
            System.Threading.Thread.Sleep(500);
            BrnoP(6, -90, 29, 2);
            if (bk.stop) { return; }
            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
            FlukeKalibrator.SendCmd("OUTPut ON");
            System.Threading.Thread.Sleep(500);

            BrnoP(5, -90, 30, 2);
            if (bk.stop) { return; }
            BrnoP(2.5f, -90, 31, 2);
            if (bk.stop) { return; }
            BrnoP(1, -90, 32, 2);
            if (bk.stop) { return; }
            BrnoP(0.5f, -90, 33, 2);
            if (bk.stop) { return; }
            BrnoP(0.25f, -90, 34, 2);
            if (bk.stop) { return; }
            
            // This shutdown runs only on a complete run; the click handler's OUTPut OFF covers the
            // early returns.
            FlukeKalibrator.SendCmd("OUTPut OFF");
            FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
            FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
            FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");

        }


        private void bBrnoFlicker_Click(object sender, EventArgs e)
        {
            FlicerMeasureState();
        }

        private void bBrnoFlickerInst_Click(object sender, EventArgs e)
        {
            FlicerMeasurePinst();
        }
        /// <summary>
        /// Starts the flicker sequence when the shared timer is idle and aborts it while the timer
        /// runs. t_Tick also calls it in one of its end-of-pass cases. The start path runs on the
        /// calling (UI) thread.
        /// </summary>
        private void FlicerMeasureState()
        {
            if (t == null || t.Enabled == false)
            {
                // fl_sm fixes the timing. The archive interval becomes 300 × 10 / 2 = 1500 and
                // FlickerTshort becomes 10. The timer interval is 1000 × 10 × 2 × 60 = 1,200,000
                // ms, which is 20 minutes per step.
                int fl_sm = 10;

                if (FlickerState == 1)
                {

                    // The 120 coefficient tables in t_Tick are chosen only when the parsed value
                    // is exactly 120. fl_60Hz chooses the 60 Hz tables.
                    bk.Unom = Zapamatuj.ToFloat(tBrnoUnom.Text);
                    fl_120nom = (bk.Unom == 120.0f);
                    fl_60Hz = chk60.Checked;


                    bBrnoFlicker.Text = "Stop Flicker";
                    m1.Text += "Flikr TEST start at " + DateTime.Now.ToString("F") + "\r\n";
                    bk.SetState(FlickerState);
                    if (fl_60Hz)
                        FlukeKalibrator.SendCmd("FREQ 60");
                    // Flicker is turned off on every phase before output is enabled, so the first
                    // 20-minute interval runs without modulation.
                    FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
                    FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
                    FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");
                    FlukeKalibrator.SendCmd("OUTP ON");
                    DateTime now = DateTime.Now;
                    // Blocks this thread, polling every 500 ms, until an even minute at second 30.
                    // Started at minute 3, second 10, it leaves at minute 4, second 30, so the
                    // wait can last up to about two minutes.
                    for (now = DateTime.Now; (now.Minute % 2 != 0 || now.Second != 30); now = DateTime.Now)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    // The meter is set up only when devM.uni exists, and its clock is then set to
                    // UTC now, just after the aligned start.
                    if (devM.uni != null)
                    {
                        int id = devM.uni.GetConfIC("Archive");
                        devM.uni.SetValue<UInt16>(id, "Interval_0", 300 * fl_sm / 2);
                        devM.uni.SetValue<Byte>(id, "flic_0", 7);
                        id = devM.uni.GetConfIC("PowerQuality");
                        devM.uni.SetValue<UInt16>(id, "FlickerOffset", 0);
                        devM.uni.SetValue<byte>(id, "FlickerTshort", fl_sm);
                        devM.uni.SetData(EDataType.Config);
                        SmpRTCTime DTC = new SmpRTCTime {  deviceDateUTC = DateTime.UtcNow };
                        devM.SetData(DTC);
                    }
                    m1.Text += "Flikr measurement start at " + DateTime.Now.ToString("F") + "\r\n";
                }

                // When FlickerState is above 1, it is reset to 1 and the method ends without
                // starting the timer.
                if (FlickerState > 1)
                {
                    FlickerState = 1;
                    bBrnoFlicker.Text = "Flicker";
                    m1.Text += "Flikr TEST finished at" + DateTime.Now.ToString("F") + "\r\n";
                    return;
                }

                // MeasStep values below 2 are idle ticks that t_Tick only counts up. With fl_sm =
                // 10 the default case sets 2, so the first tick already applies the first flicker
                // point.
                switch (fl_sm)
                {
                    case 1: MeasStep = -2; break;
                    case 2: MeasStep = 0; break;
                    case 3:
                    case 4: MeasStep = 1; break;
                    default: MeasStep = 2; break;
                }

                StartFlickerTimer(1000 * fl_sm * 2 * 60, new EventHandler(t_Tick));
                return;
            }
            // A click while the timer runs aborts, even when the instantaneous test owns the
            // shared timer. FlickerState returns to 1, and the calibrator output is left as it is.
            FlickerState = 1;
            m1.Text += "Flikr TEST aborted at " + DateTime.Now.ToString("F") + "\r\n";
            t.Enabled = false;
            bBrnoFlicker.Text = "Flicker";
        }
        /// <summary>
        /// The timer is built only once and shared by both flicker methods, so its interval and
        /// Tick handler are set on each start.
        /// </summary>
        private void StartFlickerTimer(int interval, EventHandler tick)
        {
            // Created on first use and reused afterwards.
            if (t == null)
            {
                t = new System.Windows.Forms.Timer();
            }
            t.Interval = interval;
            // Both possible handlers are removed before the requested one is added. Delegate
            // equality matches by target and method, so a fresh EventHandler removes the earlier
            // subscription, and a restart does not leave two handlers running per tick.
            t.Tick -= new EventHandler(t_Tick);
            t.Tick -= new EventHandler(t_TickPinst);
            t.Tick += tick;
            t.Enabled = true;
        }
        void t_Tick(object sender, EventArgs e)
        {
            // Idle ticks before the first point; these are skipped when MeasStep starts at 2.
            if (MeasStep < 2)
            {
                MeasStep++;
                return;
            }
            int mm = MeasStep - 2;
            // The default tables serve 50 Hz with an Unom other than 120. The branches below
            // replace all three arrays for 60 Hz, and for 50 Hz with Unom 120. Each koef entry
            // belongs to the mhz entry at the same index.
            int[] mhz = { 1, 2, 7, 39, 110, 1620, 4000 };
            Double[] koef = { 2.715, 2.191, 1.45, 0.894, 0.722, 0.407, 2.343 };
            Double[] Amod = { 0.1, 0.2, 0.4, 1.0, 4.0, 15.0, 20.0 };

            if (fl_60Hz)
            {
                if (fl_120nom)
                {
                    mhz = new int[] { 1, 2, 7, 39, 110, 1620, 4800 };
                    koef = new double[] { 3.181, 2.564, 1.694, 1.04, 0.844, 0.548, 4.837 };
                    Amod = new double[] { 0.1, 0.2, 0.4, 1, 4, 10, 12.4 };
                }
                else
                {
                    mhz = new int[] { 1, 2, 7, 39, 110, 1620, 4800 };
                    koef = new double[] { 2.719, 2.194, 1.45, 0.895, 0.723, 0.409, 3.263 };
                    Amod = new double[] { 0.1, 0.2, 0.4, 1.0, 4.0, 15.0, 18.0 };
                }
            }
            else
            {
                if (fl_120nom)
                {
                    mhz = new int[] { 1, 2, 7, 39, 110, 1620, 4000 };
                    koef = new double[] { 3.178, 2.561, 1.694, 1.045, 0.844, 0.545, 3.426 };
                    Amod = new double[] { 0.1, 0.2, 0.4, 1.0, 4.0, 15.0, 17.5 };
                }
            }
            // mm walks a 7 × 7 grid: am = mm % 7 picks the rate and ki = mm / 7 picks the Amod
            // step, so the rate cycles fastest. For example, mm = 10 gives am = 3 and ki = 1,
            // which is 39 CPM with amplitude 0.894 × 0.2 = 0.1788 in the default tables. mm = 49
            // gives ki = 7 and ends the pass.
            int l_mhz = mhz.Length;
            int am = mm % l_mhz;
            int ki = mm / l_mhz;
            // The timer is disabled first so that the FlicerMeasureState call below finds it idle
            // and starts rather than aborts. A FlickerState of 1 becomes 2, so the pass finishes
            // with output off. The restart branch runs only if FlickerState was 0 or less.
            if (ki >= Amod.Length)
            {
                ((System.Windows.Forms.Timer)sender).Enabled = false;
                FlickerState++;
                if (FlickerState > 1)
                {
                    FlickerState = 1;
                    bBrnoFlicker.Text = "Flicker";
                    m1.Text += "Flikr TEST finished at" + DateTime.Now.ToString("F") + "\r\n";
                    FlukeKalibrator.SendCmd("OUTP OFF");
                    return;
                }
                bk.SetState(FlickerState);
                FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("OUTP ON");
                this.FlicerMeasureState();
                return;
            }
            bBrnoFlicker.Text = string.Format("Flicker {0}CPM; {1:0.#}", mhz[am], Amod[ki]);
            // The amplitude is koef × Amod, rounded through float and then passed as a double. The
            // button text shows the rate and the Amod step.
            FlukeKalibrator.SetFlicker((double)mhz[am], true, (double)(float)(koef[am] * Amod[ki]), false, true);
            MeasStep++;
        }

        /// <summary>
        /// Prepares the instantaneous flicker run and hands stepping to t_TickPinst every 30 s. A
        /// click while the shared timer runs aborts instead.
        /// </summary>
        private void FlicerMeasurePinst()
        {
            if (t == null || t.Enabled == false)
            {
                bk.Unom = Zapamatuj.ToFloat(tBrnoUnom.Text);
                fl_120nom = (bk.Unom == 120.0f);
                fl_60Hz = chk60.Checked;
                bk.SetState(1);
                if (fl_60Hz)
                    FlukeKalibrator.SendCmd("FREQ 60");
                FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");
                FlukeKalibrator.SendCmd("OUTP ON");
                // Only the archive interval (set to 1) and the flicker flag are written here;
                // unlike the state test, the PowerQuality settings are not touched.
                if (devM.uni != null)
                {
                    int id = devM.uni.GetConfIC("Archive");
                    devM.uni.SetValue<UInt16>(id, "Interval_0", 1);
                    devM.uni.SetValue<Byte>(id, "flic_0", 7);
                    devM.uni.SetData(EDataType.Config);
                }
                // Blocks this thread, polling every 50 ms, until the minute changes. This takes up
                // to about 60 s and starts the run at a minute boundary, where the meter clock is
                // then set.
                DateTime t0 = DateTime.Now;
                for (; t0.Minute == DateTime.Now.Minute;)
                {
                    Thread.Sleep(50);
                }
                m1.Text += "Flikr TEST start at " + DateTime.Now.ToString("F") + "\r\n";
                SmpRTCTime rtcTime = new SmpRTCTime {  deviceDateUTC = DateTime.UtcNow};
                devM.SetData(rtcTime);
                // The first 20 ticks (10 minutes) only count MeasStep up to 0, so the meter settles
                // while the form stays usable and a second click aborts.


                MeasStep = -20;
                StartFlickerTimer(30000, new EventHandler(t_TickPinst));
                return;
            }
            // Abort disables the shared timer and resets bBrnoFlicker's text. FlickerState and the
            // calibrator output are left as they are.
            m1.Text += "Flikr TEST aborted at " + DateTime.Now.ToString("F") + "\r\n";
            t.Enabled = false;
            bBrnoFlicker.Text = "Flicker";
        }



    }



}
