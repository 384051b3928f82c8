/*
 * Drives a three-phase calibrator through fixed lists of test points, one list per button on this
 * form. Each click handler refuses to start while the thread in TClist is alive. Otherwise it
 * calls ReadInputBrno and ClearTableBrno, runs a W-prefixed worker on a new thread, and sends
 * OUTPut OFF once that worker returns. Workers call bk.SetState before each block of points,
 * derive levels as percentages of bk.Unom or bk.Inom, and send text commands to FlukeKalibrator to
 * set ranges and switch channels. After each point a worker reads bk.stop and returns at once if
 * it is set, so a stop takes effect only between points.
 */
using System;
using System.Threading;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QUADETOR.Lib; using QUADETOR.Structures.Calibrators;
using static QUADETOR.Structures.UniversalConfigs;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Export;

namespace QUADETOR.GUILib {
    public partial class Calibration_EN_61557_12 : DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// The one worker thread shared by all the Brno buttons. Every click handler checks it, so
		/// a second sequence cannot start until the current one has returned.
		/// </summary>
		Thread TClist;

        #region Brno


        /// <summary>
        /// Runs three blocks of voltage points, one per bk.SetState value. State 1 applies equal
        /// levels to all phases, state 2 raises the second and third phases above the first, and
        /// state 3 lowers them below it.
        /// </summary>
        void WBrnoU() {
			// Levels below are written as percent of nominal. If bk.Unom is 400, q is 4 and the 73
			// percent point gives 292 on each phase.
			float q = bk.Unom / 100;

            bk.SetState(1);
            // The lower five points of each block use the false/false/false range.
            // BrnoRangeU(true, true, true) is called only before the highest point.
            BrnoRangeU(false, false, false);
            BrnoU(10 * q, 10 * q, 10 * q, 9);
            if (bk.stop) return;
            BrnoU(45 * q, 45 * q, 45 * q, 10);
            if (bk.stop) return;
            BrnoU(73 * q, 73 * q, 73 * q, 11);
            if (bk.stop) return;
            BrnoU(100 * q, 100 * q, 100 * q, 12);
            if (bk.stop) return;
            BrnoU(115 * q, 115 * q, 115 * q, 13);
            if (bk.stop) return;
            BrnoRangeU(true, true, true);
            BrnoU(150 * q, 150 * q, 150 * q, 14);
            if (bk.stop) return;

            bk.SetState(2);
            // Flicker is switched off on all three phases before the unbalanced blocks. The same
            // commands are sent again before state 3.
            FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
			FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
			FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");

            BrnoRangeU(false, false, false);
            // Phases 2 and 3 scale by about 1.096 and 1.192 of phase 1. With q of 4 this point
            // gives 40, 43.84 and 47.68.
            BrnoU(10 * q, 10.96f * q, 11.92f * q, 17);
            if (bk.stop) return;
            BrnoU(45 * q, 49.32f * q, 53.63f * q, 18);
            if (bk.stop) return;
            BrnoU(73 * q, 80 * q, 87 * q, 19);
            if (bk.stop) return;
            BrnoU(100 * q, 109.59f * q, 119.18f * q, 20);
            if (bk.stop) return;
            BrnoU(115 * q, 126.03f * q, 137.05f * q, 21);
            if (bk.stop) return;
            BrnoRangeU(true, true, true);
            // The ratios are kept, but the top point is capped so that phase 3 reaches exactly 150
            // percent. 150 / 1.192 gives about 125.86 for phase 1, and 125.86 × 1.096 gives about
            // 137.93 for phase 2.
            BrnoU(125.86f * q, 137.93f * q, 150 * q, 22);
            if (bk.stop) return;

            bk.SetState(3);

            FlukeKalibrator.SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
            FlukeKalibrator.SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
            FlukeKalibrator.SendCmd("PHASe3:VOLT:FLIC:STAT OFF");

            BrnoRangeU(false, false, false);
            // Phases 2 and 3 now scale by about 0.921 and 0.842 of phase 1. At the top point phase
            // 1 stays at 150 percent and the other two fall to 138.16 and 126.32.
            BrnoU(10 * q, 9.21f * q, 8.42f * q, 25);
            if (bk.stop) return;
            BrnoU(45 * q, 41.45f * q, 37.89f * q, 26);
            if (bk.stop) return;
            BrnoU(73 * q, 67.24f * q, 61.47f * q, 27);
            if (bk.stop) return;
            BrnoU(100 * q, 92.11f * q, 84.21f * q, 28);
            if (bk.stop) return;
            BrnoU(115 * q, 105.92f * q, 96.84f * q, 29);
            if (bk.stop) return;
            BrnoRangeU(true, true, true);
            BrnoU(150 * q, 138.16f * q, 126.32f * q, 30);
            if (bk.stop) return;

            // Reached only when every point finished. After an early return, the thread lambda in
            // the click handler still sends OUTPut OFF.
            FlukeKalibrator.SendCmd("OUTPut OFF");
        }
        private void bBrnoUnb_Click(object sender, EventArgs e) {
            // Only one sequence runs at a time. A click while TClist is alive returns before
            // ReadInputBrno and ClearTableBrno, so it starts nothing and leaves the inputs and
            // table untouched.
            if (TClist != null && TClist.IsAlive) return;
            // Both calls run on the UI thread and finish before the worker thread is created.
            ReadInputBrno();
            ClearTableBrno();
            // OUTPut OFF follows the worker whether it completed or returned early on bk.stop, so
            // the output ends off in both cases.
            ThreadStart s1 = () => {
                WBrnoUnb();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Keeps phase 1 at 100 percent and sets phases 2 and 3 to the same level, stepping through
        /// five pairs. The same five points repeat under states 1, 2 and 3, and only the last
        /// argument changes between blocks.
        /// </summary>
        void WBrnoUnb() {
			float q = bk.Unom / 100;

            bk.SetState(1);
            BrnoRangeU(false, false, false);

            // With q of 4 this point gives 400 on phase 1 and about 466.67 on phases 2 and 3.
            BrnoUnb(100 * q, 116.66652f * q, 116.66652f * q, 9);
            if (bk.stop) return;
            BrnoUnb(100 * q, 89.19826f * q, 89.19826f * q, 10);
            if (bk.stop) return;
            BrnoUnb(100 * q, 108.73f * q, 108.73f * q, 11);
            if (bk.stop) return;
            BrnoUnb(100 * q, 95.26435f * q, 95.26435f * q, 12);
            if (bk.stop) return;
            BrnoUnb(100 * q, 101.51522f * q, 101.51522f * q, 13);
            if (bk.stop) return;

            // BrnoRangeU(false, false, false) is repeated at the start of each state block. No
            // point here goes above about 117 percent, so the high range is never selected.
            bk.SetState(2);
            BrnoRangeU(false, false, false);
            BrnoUnb(100 * q, 116.66652f * q, 116.66652f * q, 16);
            if (bk.stop) return;
            BrnoUnb(100 * q, 89.19826f * q, 89.19826f * q, 17);
            if (bk.stop) return;
            BrnoUnb(100 * q, 108.73f * q, 108.73f * q, 18);
            if (bk.stop) return;
            BrnoUnb(100 * q, 95.26435f * q, 95.26435f * q, 19);
            if (bk.stop) return;
            BrnoUnb(100 * q, 101.51522f * q, 101.51522f * q, 20);
            if (bk.stop) return;

            bk.SetState(3);
            BrnoRangeU(false, false, false);
            BrnoUnb(100 * q, 116.66652f * q, 116.66652f * q, 23);
            if (bk.stop) return;
            BrnoUnb(100 * q, 89.19826f * q, 89.19826f * q, 24);
            if (bk.stop) return;
            BrnoUnb(100 * q, 108.73f * q, 108.73f * q, 25);
            if (bk.stop) return;
            BrnoUnb(100 * q, 95.26435f * q, 95.26435f * q, 26);
            if (bk.stop) return;
            BrnoUnb(100 * q, 101.51522f * q, 101.51522f * q, 27);
            if (bk.stop) return;

            FlukeKalibrator.SendCmd("OUTPut OFF");
        }

        /// <summary>
        /// Follows the same guard, read, clear and thread pattern as the other handlers, with
        /// WBrnoPodpeti as the worker.
        /// </summary>
        private void bBrnoPodpeti_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoPodpeti();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Unlike the other voltage workers, the values here are passed as given, not scaled by q.
        /// The output is switched on explicitly first, and all twelve points run under state 1.
        /// </summary>
        void WBrnoPodpeti() {
            bk.SetState(1);
			FlukeKalibrator.SendCmd("OUTPut ON");
            BrnoPodpeti(10 , 10f , 10f , 10, false);
            if (bk.stop) return;
            BrnoPodpeti(20 , 20f , 20f , 11, false);
            if (bk.stop) return;
            BrnoPodpeti(50 , 50f , 50f , 12, false);
            if (bk.stop) return;
            BrnoPodpeti(75 , 75f , 75f , 13, false);
            if (bk.stop) return;
            BrnoPodpeti(120 , 120f , 120f , 14, false);
            if (bk.stop) return;
            BrnoPodpeti(140 , 140f , 140f , 15, false);
            if (bk.stop) return;

            // The same six levels are repeated with the last flag set to true, using the next six
            // numbers for the final argument.
            BrnoPodpeti(10 , 10f , 10f , 16, true);
            if (bk.stop) return;
            BrnoPodpeti(20 , 20f , 20f , 17, true);
            if (bk.stop) return;
            BrnoPodpeti(50 , 50f , 50f , 18, true);
            if (bk.stop) return;
            BrnoPodpeti(75 , 75f , 75f , 19, true);
            if (bk.stop) return;
            BrnoPodpeti(120 , 120f , 120f , 20, true);
            if (bk.stop) return;
            BrnoPodpeti(140 , 140f , 140f , 21, true);
            if (bk.stop) return;
			FlukeKalibrator.SendCmd("OUTPut OFF");
		}

        private void bBrnoHarmU_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoHarmU();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Passes 0.5, 1, 5 and 10 percent of bk.Unom to every phase under each of three states.
        /// The last argument runs 9–12, 35–38 and 61–64 in the three blocks.
        /// </summary>
        void WBrnoHarmU() {
			float q = bk.Unom / 100;

            bk.SetState(1);
            BrnoHarmU(0.5f * q, 0.5f * q, 0.5f * q, 9);
            if (bk.stop) return;
            BrnoHarmU(1 * q, 1 * q, 1 * q, 10);
            if (bk.stop) return;
            BrnoHarmU(5 * q, 5 * q, 5 * q, 11);
            if (bk.stop) return;
            BrnoHarmU(10 * q, 10 * q, 10 * q, 12);
            if (bk.stop) return;

            bk.SetState(2);
            BrnoHarmU(0.5f * q, 0.5f * q, 0.5f * q, 35);
            if (bk.stop) return;
            BrnoHarmU(1 * q, 1 * q, 1 * q, 36);
            if (bk.stop) return;
            BrnoHarmU(5 * q, 5 * q, 5 * q, 37);
            if (bk.stop) return;
            BrnoHarmU(10 * q, 10 * q, 10 * q, 38);
            if (bk.stop) return;
            
            bk.SetState(3);
            BrnoHarmU(0.5f * q, 0.5f * q, 0.5f * q, 61);
            if (bk.stop) return;
            BrnoHarmU(1 * q, 1 * q, 1 * q, 62);
            if (bk.stop) return;
            BrnoHarmU(5 * q, 5 * q, 5 * q, 63);
            if (bk.stop) return;
            BrnoHarmU(10 * q, 10 * q, 10 * q, 64);
            if (bk.stop) return;
            FlukeKalibrator.SendCmd("OUTPut OFF");
        }


        private void bBrnoIharmU_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoIHarmU();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Uses the same four percentage levels under each state. The second argument is 50 in
        /// state 1, 49 in state 2 and 51 in state 3.
        /// </summary>
        void WBrnoIHarmU() {
			float q = bk.Unom / 100;

            bk.SetState(1);
            BrnoIHarmU(0.5f * q, 50, 9);
            if (bk.stop) return;
            BrnoIHarmU(1f * q, 50, 10);
            if (bk.stop) return;
            BrnoIHarmU(5f * q, 50, 11);
            if (bk.stop) return;
            BrnoIHarmU(10f * q, 50, 12);
            if (bk.stop) return;

            bk.SetState(2);
            BrnoIHarmU(0.5f * q, 49f, 19);
            if (bk.stop) return;
            BrnoIHarmU(1f * q, 49f, 20);
            if (bk.stop) return;
            BrnoIHarmU(5f * q, 49f, 21);
            if (bk.stop) return;
            BrnoIHarmU(10f * q, 49f, 22);
            if (bk.stop) return;

            bk.SetState(3);
            BrnoIHarmU(0.5f * q, 51, 29);
            if (bk.stop) return;
            BrnoIHarmU(1f * q, 51, 30);
            if (bk.stop) return;
            BrnoIHarmU(5f * q, 51, 31);
            if (bk.stop) return;
            BrnoIHarmU(10f * q, 51, 32);
            if (bk.stop) return;
			FlukeKalibrator.SendCmd("OUTPut OFF");
		}




        /// <summary>
        /// Runs WBrnoHDO. The handler below runs WBrnoHDO1060 under the same single-thread guard.
        /// </summary>
        private void bBrnoHDO_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoHDO();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        private void bBrnoHDO1060_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoHDO1060();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Writes 216.66 into field "f" of the device's "HDO" configuration item and pushes the
        /// configuration with SetData before any point is applied. This way the device holds the
        /// same value that each BrnoHDO call receives.
        /// </summary>
        void WBrnoHDO() {
            int idx = devM.uni.GetConfIC("HDO");
            devM.uni.SetValue<float>(idx, "f", 216.66f);
            devM.uni.SetData(EDataType.Config);

            bk.SetState(1);
            // Levels here are fractions of bk.Unom rather than multiples of q. With bk.Unom of
            // 400, the four points give 4, 20, 40 and 60.
            BrnoHDO(0.01f * bk.Unom, 216.66f, 9);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 216.66f, 10);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 216.66f, 11);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 216.66f, 12);
            if (bk.stop) return;

            bk.SetState(2);
            BrnoHDO(0.01f * bk.Unom, 216.66f, 19);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 216.66f, 20);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 216.66f, 21);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 216.66f, 22);
            if (bk.stop) return;

            bk.SetState(3);
            BrnoHDO(0.01f * bk.Unom, 216.66f, 29);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 216.66f, 30);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 216.66f, 31);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 216.66f, 32);
            if (bk.stop) return;
			FlukeKalibrator.SendCmd("OUTPut OFF");
		}

        /// <summary>
        /// Identical to WBrnoHDO except for the value 1060, which is written to the "HDO"
        /// configuration and passed to each point, and a different set of last arguments.
        /// </summary>
        void WBrnoHDO1060() {
            int idx = devM.uni.GetConfIC("HDO");
            devM.uni.SetValue<float>(idx, "f", 1060);
            devM.uni.SetData(EDataType.Config);

            bk.SetState(1);
            BrnoHDO(0.01f * bk.Unom, 1060, 13);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 1060, 14);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 1060, 15);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 1060, 16);
            if (bk.stop) return;

            bk.SetState(2);
            BrnoHDO(0.01f * bk.Unom, 1060, 23);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 1060, 24);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 1060, 25);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 1060, 26);
            if (bk.stop) return;

            bk.SetState(3);
            BrnoHDO(0.01f * bk.Unom, 1060, 33);
            if (bk.stop) return;
            BrnoHDO(0.05f * bk.Unom, 1060, 34);
            if (bk.stop) return;
            BrnoHDO(0.10f * bk.Unom, 1060, 35);
            if (bk.stop) return;
            BrnoHDO(0.15f * bk.Unom, 1060, 36);
            if (bk.stop) return;
            FlukeKalibrator.SendCmd("OUTPut OFF");
        }


        private void bBrnoI_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoI();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Current test. Each step is a percentage of bk.Inom: 5, 10, 20, 50, 100 and 120 percent
        /// of nominal.
        /// </summary>
        void WBrnoI() {
			float q = bk.Inom / 100;

            bk.SetState(1);
			// The output is switched off and given 500 ms before the current channels and ranges
			// change. It is switched on again only after a second 500 ms pause.
			FlukeKalibrator.SendCmd("OUTPut OFF");
            Thread.Sleep(500);
			FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
			// An Inom of 0.5 or less selects the 0.05,0.5 current range, and anything above
			// selects 0.5,5.
			if (bk.Inom <= 0.5) {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.05,0.5");
			} else {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
			}
			// Clears the MHAR setting on each phase. WBrnoHarmI and WBrnoHarmI5A switch MHARmonics
			// on, and that setting would otherwise remain.
			FlukeKalibrator.SendCmd("PHASe1:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe2:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe3:CURR:MHAR:CLEar");
			Thread.Sleep(500);
			FlukeKalibrator.SendCmd("OUTPut ON");
			BrnoI(5 * q, 9);
            if (bk.stop) return;
			BrnoI(10 * q, 10);
            if (bk.stop) return;
			BrnoI(20 * q, 11);
            if (bk.stop) return;
			BrnoI(50 * q, 12);
            if (bk.stop) return;
			BrnoI(100 * q, 13);
            if (bk.stop) return;
			// The 120 percent point keeps the low range. In the other branch the output is turned
			// off, the range is changed to 1,10, and the output is turned back on.
			if (bk.Inom <= 0.5) {
				BrnoI(120 * q, 14);
                if (bk.stop) return;
			} else {
				// When q is 0.05, 100 * q gives 5 and 120 * q gives 6, which is above the upper
				// figure of the 0.5,5 range.
				FlukeKalibrator.SendCmd("OUTPut OFF");
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
				FlukeKalibrator.SendCmd("OUTPut ON");
				BrnoI(120 * q, 14);
                if (bk.stop) return;
			}
			// Runs only on a full pass. It turns off the output and all three current channels,
			// and an early return skips these commands.
			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");
		}

        private void bBrnoHI_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoHarmI();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Enables current and MHARmonics on all phases, applies 5 and 20 percent of bk.Inom, then
        /// switches both features off again.
        /// </summary>
        void WBrnoHarmI() {
			float q = bk.Inom / 100;
            bk.SetState(1);

			FlukeKalibrator.SendCmd("OUTPut OFF");
            Thread.Sleep(500);
			FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe1:CURRent:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent:MHARmonics ON");
			// The comparison is strict here, so an Inom of exactly 0.5 takes the 0.5,5 range. In
			// WBrnoI and WBrnoI5A that value takes 0.05,0.5.
			if (bk.Inom < 0.5) {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.05,0.5");
            } else {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
            }
			Thread.Sleep(500);
			FlukeKalibrator.SendCmd("OUTPut ON");
			BrnoHarmI(5 * q, 9);
            if (bk.stop) return;
			// No bk.stop check follows this point, so the cleanup commands below run whenever the
			// first point was not stopped.
			BrnoHarmI(20 * q, 10);


			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");
		}

        private void bBrnoI5_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoI5A();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Follows WBrnoI up to the 100 percent point, then always moves to the 1,10 range for 120
        /// percent, whatever bk.Inom is.
        /// </summary>
        void WBrnoI5A() {
			float q = bk.Inom / 100;

            bk.SetState(1);
			FlukeKalibrator.SendCmd("OUTPut OFF");
            Thread.Sleep(500);
			FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
			if (bk.Inom <= 0.5) {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.05,0.5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.05,0.5");
			} else {
				FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
				FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
			}
			FlukeKalibrator.SendCmd("PHASe1:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe2:CURR:MHAR:CLEar");
			FlukeKalibrator.SendCmd("PHASe3:CURR:MHAR:CLEar");
			Thread.Sleep(500);
			FlukeKalibrator.SendCmd("OUTPut ON");
			BrnoI(5 * q, 9);
            if (bk.stop) return;
			BrnoI(10 * q, 10);
            if (bk.stop) return;
			BrnoI(20 * q, 11);
            if (bk.stop) return;
			BrnoI(50 * q, 12);
            if (bk.stop) return;
			BrnoI(100 * q, 13);
            if (bk.stop) return;

			FlukeKalibrator.SendCmd("OUTPut OFF");
			// Because this branch is unconditional, a low bk.Inom also takes the 1,10 range for
			// its final point.
			FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 1,10");
			FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 1,10");
			FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 1,10");
			FlukeKalibrator.SendCmd("OUTPut ON");
			// Unlike WBrnoI, this method waits 500 ms after switching the output on before it
			// applies the 120 percent point.
			Thread.Sleep(500);
			BrnoI(120 * q, 14);
            if (bk.stop) return;
			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");
		}

        private void bBrnoHI5A_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoHarmI5A();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }

        /// <summary>
        /// Uses a fixed 0.5,5 range and fixed currents, independent of bk.Inom. The sequence is
        /// otherwise the same as WBrnoHarmI.
        /// </summary>
        void WBrnoHarmI5A() {
            bk.SetState(1);

			FlukeKalibrator.SendCmd("OUTPut OFF");
            Thread.Sleep(500);
			FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent ON");
			FlukeKalibrator.SendCmd("PHASe1:CURRent:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe2:CURRent:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHASe3:CURRent:MHARmonics ON");
			FlukeKalibrator.SendCmd("PHAS1:CURR:RANG 0.5,5");
			FlukeKalibrator.SendCmd("PHAS2:CURR:RANG 0.5,5");
			FlukeKalibrator.SendCmd("PHAS3:CURR:RANG 0.5,5");
			Thread.Sleep(500);
			FlukeKalibrator.SendCmd("OUTPut ON");
			// The currents 0.25 and 1 are passed directly, with no q scaling.
			BrnoHarmI(0.25f, 9);
            if (bk.stop) return;
			BrnoHarmI(1, 10);


			FlukeKalibrator.SendCmd("OUTPut OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent:MHARmonics OFF");
			FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe2:CURRent OFF");
			FlukeKalibrator.SendCmd("PHASe3:CURRent OFF");
		}

        /// <summary>
        /// Same guarded start as the other handlers, running WBrnoP on the shared TClist thread and
        /// then sending OUTPut OFF.
        /// </summary>
        private void bBrnoP_Click(object sender, EventArgs e) {
            if (TClist != null && TClist.IsAlive) return;
            ReadInputBrno();
            ClearTableBrno();
            ThreadStart s1 = () => {
                WBrnoP();
                FlukeKalibrator.SendCmd("OUTPut OFF");
            };
            TClist = new Thread(s1);
            TClist.Start();
        }




        #endregion
    }
}
