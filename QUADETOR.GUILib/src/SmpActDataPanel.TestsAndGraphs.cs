/*
 * Adds test, export and graph handlers to SmpActDataPanel. They drive the FlukeKalibrator
 * settings, read measured values back from ActDataC and collect them as tab-separated text in the
 * shared Zaloha field for the clipboard. bFluke2_Click runs one sweep on a BackgroundWorker:
 * bw_Test1_Work fills Zaloha, bw_Test1_ProgresChanged shows each step, and bw_Test1_Complete
 * copies the result. Other handlers save ActDataC.data to a file, check live readings against
 * fixed limits and switch dock layouts. GrafINI sets up the grInfo objects and curves of graf1 and
 * graf2, and UpdateGraf then appends one time-stamped point per curve on each call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Types;
using ENVIS.Business;
using ENVIS.Model;
using DevExpress.XtraPrinting.BarCode;
using System.Drawing.Printing;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;

namespace QUADETOR.GUILib {
    public partial class SmpActDataPanel : DevExpress.XtraEditors.XtraUserControl {

        /// <summary>
        /// Opens the port only when not yet connected, and gives up silently if that fails. Each
        /// click builds a new BackgroundWorker, so DoWork runs off the UI thread while the progress
        /// and completion handlers run back on the UI thread.
        /// </summary>
        private void bFluke2_Click(object sender, EventArgs e) {
            if (!FlukeKalibrator.Globls.connected) {
                if(!FlukeKalibrator.OpenPort(18)) { return; }
            }
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(bw_Test1_ProgresChanged);
            backgroundWorker1.DoWork += new DoWorkEventHandler(bw_Test1_Work);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_Test1_Complete);
            backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// Treats a null, empty or tabs-only Zaloha as a failure. For example, a sweep whose 25
        /// steps all failed leaves 25 tabs, which trims to nothing and shows the error text.
        /// </summary>
        void bw_Test1_Complete(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null || string.IsNullOrEmpty(Zaloha) || Zaloha.Trim('\t').Length == 0) {
                if (e.Error != null) { log.Error(e.Error); }
                lFLuke.Text = global::Resources.GlobalTR.Error;
                return;
            }
            // The guard above keeps SetText from being called with an empty string, which
            // Clipboard.SetText rejects with an exception.
            Clipboard.SetText(Zaloha);
            lFLuke.Text = "Hotovo";
        }
        /// <summary>
        /// Runs 25 steps, k = 0..24. Each step waits about 1.5 + 5 + 0.5 = 7 s, so a full sweep
        /// takes roughly three minutes. Zaloha is written only once, after the loop, so the
        /// completion handler never sees a partial row.
        /// </summary>
        void bw_Test1_Work(object sender, DoWorkEventArgs e) {
            float[] Uh1 = { 0, 3, 6, 1.5f, 8, 1, 7, 1, 2.5f, 1, 5, 1, 4.5f, 1, 2, 1, 4, 1, 3.526f, 1, 1.75f, 1, 2.826f, 1, 2.56f, 1, 1.0f, 1, 2.138f, 1, 1.968f, 1, 1.0f, 1, 1.686f, 1, 1.568f, 1, 1.0f, 1, 1.366f, 1, 1.279f, 1, 1.0f, 1, 1.128f, 1, 1.061f};
            float[] Ih1 = { 0, 3, 6, 1.5f, 8, 1, 7, 1, 2.5f, 1, 5, 1, 4.5f, 1, 2, 1, 4, 1, 3.526f, 1, 1.75f, 1, 2.826f, 1, 2.56f, 1, 1.0f, 1, 2.138f, 1, 1.968f, 1, 1.0f, 1, 1.686f, 1, 1.568f, 1, 1.0f, 1, 1.366f, 1, 1.279f, 1, 1.0f, 1, 1.128f, 1, 1.061f};
            // Gets one tab-terminated column per step, so a full run has 25 columns.
            string pom = "";
            // Any exception inside a step is logged and the step adds an empty column, so the
            // columns after it keep their place.
            for(int k = 0; k < 25; k++) {
                // k1 is the even index read back from FiHsgUI and the base for the odd first
                // argument added below. For example, k = 3 gives k1 = 6, an added entry 7 and a
                // read of index 6.
                int k1 = k * 2;

                // Clears the harmonics on the calibrator and rebuilds both Gvalues lists from
                // scratch. Each step therefore carries only the two base entries plus at most one
                // added entry, never leftovers from the previous step.
                FlukeKalibrator.ClearHarmonics();
                System.Threading.Thread.Sleep(1500);
                FlukeKalibrator.Gvalues.Uh.Clear();
                FlukeKalibrator.Gvalues.Ih.Clear();
                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, 200, 0));
                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, 1, 0));
                try {
                    // Step k = 0 sends only the base entries, while k = 1..24 add one entry each
                    // with first argument 3, 5, ... 49.
                    if (k > 0) {
                        FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(k1 + 1, 10, 0));
                        FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(k1 + 1, 0.5f, 0));
                    }
                    // The 5 s pause lets the output settle before UpdateData refreshes ActDataC
                    // and the value is read.
                    FlukeKalibrator.SetHarmonics();
                    System.Threading.Thread.Sleep(5000);
                    ActDataC.UpdateData();
                    // Reads row 1 at index k1 and formats it with the current culture; PromerU and
                    // PromerI instead replace '.' with ','.
                    pom += ActDataC.FiHsgUI[1][k1].ToString() + "\t";

                    (sender as BackgroundWorker).ReportProgress(k1 + 1);
                    System.Threading.Thread.Sleep(500);
                }
                catch(Exception ex) {
                    log.Error(ex);
                    pom += "\t";
                }
            }
            Zaloha = pom;
        }

        /// <summary>
        /// Builds a two-row table. The "Fluke" row holds the set values 10..400 in steps of 10 (40
        /// columns). The "Pristroj" row holds the uLN[0] reading taken after each one. It starts at
        /// U = 10 to record the initial Urozsah.
        /// </summary>
        void PromerU() {
            FlukeKalibrator.Gvalues.U = 10;
            FlukeKalibrator.Gvalues.Zapnuto = true;
            FlukeKalibrator.SetByValues();
            System.Threading.Thread.Sleep(3000);
            int rozsah = FlukeKalibrator.Gvalues.Urozsah;
            string data = "Fluke\t";
            for(int k = 1; k < 41; k++) {
                data += (k * 10).ToString() + "\t";
            }
            data += "\nPristroj\t";
            for(int k = 1; k < 41; k++) {
                FlukeKalibrator.Gvalues.U = k * 10;
                FlukeKalibrator.SetByValues();
                // When a new setting moves Urozsah, waits an extra 20 s before the normal 3 s
                // settle. For example, a range change at some step costs 23 s instead of 3 s.
                if(rozsah != FlukeKalibrator.Gvalues.Urozsah) {
                    rozsah = FlukeKalibrator.Gvalues.Urozsah;
                    System.Threading.Thread.Sleep(20000);
                }
                System.Threading.Thread.Sleep(3000);
                ActDataC.UpdateData();
                // Replaces '.' with ',' so the numbers use a decimal comma.
                data += ActDataC.uLN[0].ToString().Replace('.', ',') + "\t";
            }
            Zaloha = data;
        }

        /// <summary>
        /// Same two-row layout as PromerU, but over 25 current settings read back from iL[0]. The
        /// header row holds k * 10 (10..250), while the current actually set is k * 10 / 50 =
        /// 0.2..5.0. For example, k = 25 writes 250 in the header and sets I = 5.0.
        /// </summary>
        void PromerI() {
            FlukeKalibrator.Gvalues.U = 20;
            FlukeKalibrator.Gvalues.Zapnuto = true;
            FlukeKalibrator.SetByValues();
            System.Threading.Thread.Sleep(3000);
            int rozsah = FlukeKalibrator.Gvalues.Irozsah;
            string data = "Fluke\t";
            for(int k = 1; k < 26; k++) {
                data += (k * 10).ToString() + "\t";
            }
            data += "\nPristroj\t";
            for(int k = 1; k < 26; k++) {
                FlukeKalibrator.Gvalues.I = (k * 10) / 50.0f;
                FlukeKalibrator.SetByValues();
                // Waits the extra 20 s only when Irozsah differs from the last recorded range.
                if(rozsah != FlukeKalibrator.Gvalues.Irozsah) {
                    rozsah = FlukeKalibrator.Gvalues.Irozsah;
                    System.Threading.Thread.Sleep(20000);
                }
                System.Threading.Thread.Sleep(3000);
                ActDataC.UpdateData();
                data += ActDataC.iL[0].ToString().Replace('.', ',') + "\t";
            }
            Zaloha = data;
        }

        /// <summary>
        /// Refresh repaints the control at once so the step number shows while the sweep runs.
        /// </summary>
        void bw_Test1_ProgresChanged(object sender, ProgressChangedEventArgs e) {
            lFLuke.Text = e.ProgressPercentage.ToString();
            this.Refresh();
        }

        /// <summary>
        /// Sets one fixed combination of entries 1, 3, 5, 7, 11, 25, 39 and 49 on both lists and
        /// sends it. It runs on the UI thread, so the 1.5 s sleep freezes the panel, and it reads
        /// nothing back and leaves Zaloha unchanged.
        /// </summary>
        private void bFluke3_Click(object sender, EventArgs e) {
            FlukeKalibrator.ClearHarmonics();
            System.Threading.Thread.Sleep(1500);
            FlukeKalibrator.Gvalues.Uh.Clear();
            FlukeKalibrator.Gvalues.Ih.Clear();
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, 200, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(3, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(5, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(7, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(11, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(25, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(39, 10, 0));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(49, 10, 0));

            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, 1, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(3, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(5, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(7, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(11, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(25, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(39, 0.5f, 0));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(49, 0.5f, 0));
            FlukeKalibrator.SetHarmonics();
        }

        private void button2_Click(object sender, EventArgs e) {
            // Each '|'-separated part of Zaloha goes to the clipboard in turn (a sweep's table has
            // none, so it is the one part), and the whole text last.
            string[] s = Zaloha.Split('|');
            foreach (string part in s) Clipboard.SetText(part);
            Clipboard.SetText(Zaloha);
        }

        /// <summary>
        /// Returns without a dialog when ActDataC.data is null. The file extension and filter come
        /// from the runtime type name of the data, so a subclass gets its own extension.
        /// </summary>
        private void bXML_Click(object sender, EventArgs e) {
            QUADETOR.Structures.QuadetorStructure dataSave = ActDataC.data;
            if(dataSave == null) {
                return;
            }
            string name = dataSave.GetType().Name;
            SaveFileDialog sfdKMButility_setup = new SaveFileDialog();
            sfdKMButility_setup.AddExtension = true;
            sfdKMButility_setup.DefaultExt = name;
            sfdKMButility_setup.Filter = "*." + name + " | *." + name;
            if(sfdKMButility_setup.ShowDialog() == DialogResult.OK) {
                Stream s = null;
                try {
                    // The dialog's OpenFile opens the chosen file for writing. Any failure while
                    // opening or saving is shown in a message box, and the finally block closes
                    // the stream in either case.
                    s = sfdKMButility_setup.OpenFile();
                    QUADETOR.Structures.QuadetorStructure.saveStructureToStream(s, dataSave);
                }
                catch(Exception ex) {
                    AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                finally {
                    if(s != null) {
                        s.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the current ActDataC values as they are, without calling UpdateData. Each failing
        /// check appends its tag, so one tag can repeat. For example, iL outside 2.8..3.2 on all
        /// three phases gives "Test: FAIL: I,I,I,".
        /// </summary>
        private void bOtestujPristroj_Click(object sender, EventArgs e) {
            bool Test_OK = true;
            string kde = "";
            for (int i = 0; i < 3; i++) {
                if (ActDataC.uLL[i] > 5) { Test_OK = false; kde += "ULL,"; }
                if (ActDataC.uLN[i] < 250) { Test_OK = false; kde += "ULN,"; }
                if (ActDataC.iL[i] > 3.2) { Test_OK = false; kde += "I,"; }
                if (ActDataC.iL[i] < 2.8) { Test_OK = false; kde += "I,"; }
                if (ActDataC.FiI[i] > 2) { Test_OK = false; kde += "FiI,"; }
                if (ActDataC.FiI[i] < -2) { Test_OK = false; kde += "FiI,"; }
                if (ActDataC.FiU[i] > 2) { Test_OK = false; kde += "FiU,"; }
                if (ActDataC.FiU[i] < -2) { Test_OK = false; kde += "FiU,"; }
            }
            // NaN fails every comparison, so the two range checks below would pass it; this
            // explicit test is the only thing that catches a missing frequency.
            if (float.IsNaN(ActDataC.frekvence)) { Test_OK = false; kde += "F,"; }
            if (ActDataC.frekvence > 51) { Test_OK = false; kde += "F,"; }
            if (ActDataC.frekvence < 49) { Test_OK = false; kde += "F,"; }
            // Also checks FiI index 3, so FiI must hold at least four entries.
            if (ActDataC.FiI[3] > 2) { Test_OK = false; kde += "FiI,"; }
            if (ActDataC.FiI[3] < -2) { Test_OK = false; kde += "FiI,"; }
            if (Test_OK) {
                label2.Text = "Test: OK";
            }
            else {
                label2.Text = "Test: FAIL: " + kde;
            }
        }

        private void button3_Click(object sender, EventArgs e) {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void tabToolStripMenuItem_Click(object sender, EventArgs e) {
            // Delegates the tabbed layout of dockManager1 to GridFunctions.DockTab.
            GridFunctions.DockTab(dockManager1);
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void tilePanelsToolStripMenuItem_Click(object sender, EventArgs e) {
            // Delegates the tiled layout of dockManager1 to GridFunctions.DockTile.
            GridFunctions.DockTile(dockManager1);
        }

        // ************** grafy *****************

        private void barEditItem2_EditValueChanged(object sender, EventArgs e) {
            // Finds the selected item by reference equality and passes its index minus one. For
            // example, the first item gives -1 and the third gives 1; if nothing matches,
            // UpdateRefreshTime is not called.
            for(int k1 = 0; k1 < repositoryItemComboBox1.Items.Count; k1++) {
                if(barEditItem2.EditValue == repositoryItemComboBox1.Items[k1]) {
                    UpdateRefreshTime(k1 - 1);
                    break;
                }
            }
        }

        private void bPolinom_Click(object sender, EventArgs e) {
            // Reuses the open form, or creates a new one when none exists or it was closed and
            // disposed. Show is modeless, so the panel stays usable.
            if (poliForm == null || poliForm.IsDisposed) {
                poliForm = new PolinomRegresForm();
            }
            poliForm.Show();
        }

        /// <summary>
        /// Gives each graph a fresh GrafInfo, an empty title, a legend at the top and one fewer Y
        /// axis before adding curves. graf2 always gets P1..P3 in W and Q1..Q3 in var. Any
        /// exception is logged, leaving the graphs partly set up.
        /// </summary>
        public void GrafINI() {
            try {
                /* pro Graf 1 */
                GrafInfo grInfo1 = new GrafInfo(null);
                CurveData zobrazovanaData;
                graf1.grInfo = grInfo1;
                graf1.ZedGraf.GraphPane.Title.Text = "";
                graf1.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Top;
                if (graf1.ZedGraf.GraphPane.YAxisList.Count > 0) {
                    graf1.ZedGraf.GraphPane.YAxisList.RemoveAt(0);

                }
                // Devices of type MM_4A or MMS_6A_M get Idc1, Iac1 and T on graf1; every other
                // device gets U1..U3 in V and I1..I3 in A.
                if(devM.DeviceConnected.isDeviceType(EDeviceType.MM_4A, EDeviceType.MMS_6A_M)) {
                    zobrazovanaData = new CurveData();
                    zobrazovanaData.jednotka = "A";
                    zobrazovanaData.velicina = "Idc1";
                    graf1.Graf_Pridat_radu(zobrazovanaData);
                    zobrazovanaData = new CurveData();
                    zobrazovanaData.jednotka = "A";
                    zobrazovanaData.velicina = "Iac1";
                    graf1.Graf_Pridat_radu(zobrazovanaData);
                    zobrazovanaData = new CurveData();
                    zobrazovanaData.jednotka = "°C";
                    zobrazovanaData.velicina = "T";
                    graf1.Graf_Pridat_radu(zobrazovanaData);
                }
                else {
                    for(int k1 = 0; k1 < 3; k1++) {
                        zobrazovanaData = new CurveData();
                        zobrazovanaData.jednotka = "V";
                        zobrazovanaData.velicina = "U" + (k1 + 1).ToString();
                        graf1.Graf_Pridat_radu(zobrazovanaData);
                    }
                    for(int k1 = 0; k1 < 3; k1++) {
                        zobrazovanaData = new CurveData();
                        zobrazovanaData.jednotka = "A";
                        zobrazovanaData.velicina = "I" + (k1 + 1).ToString();
                        graf1.Graf_Pridat_radu(zobrazovanaData);
                    }
                }
                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                
                /* pro Graf 2 */
                grInfo1 = new GrafInfo(null);
                zobrazovanaData = null;
                graf2.grInfo = grInfo1;
                graf2.ZedGraf.GraphPane.Title.Text = "";
                graf2.ZedGraf.GraphPane.Legend.Position = ZedGraph.LegendPos.Top;
                if (graf2.ZedGraf.GraphPane.YAxisList.Count > 0) {
                    graf2.ZedGraf.GraphPane.YAxisList.RemoveAt(0);
                }
                for (int k1 = 0; k1 < 3; k1++) {
                    zobrazovanaData = new CurveData();
                    zobrazovanaData.jednotka = "W";
                    zobrazovanaData.velicina = "P" + (k1 + 1).ToString();
                    graf2.Graf_Pridat_radu(zobrazovanaData);
                }
                for (int k1 = 0; k1 < 3; k1++) {
                    zobrazovanaData = new CurveData();
                    zobrazovanaData.jednotka = "var";
                    zobrazovanaData.velicina = "Q" + (k1 + 1).ToString();
                    graf2.Graf_Pridat_radu(zobrazovanaData);
                }
                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
            }
            catch(Exception ex) {
                log.Error(ex);
            }
        }

        /// <summary>
        /// aktualizuje grafy z aktualnich dat
        /// </summary>
        public void UpdateGraf() {
            // One timestamp is used for every point and time bound in this call, so both graphs
            // share the same x value.
            DateTime novyCas = DateTime.Now;
            try {
                //grInfoGrf1:
                if (graf1.grInfo.selMinTime == DateTime.MinValue) {//uprava casu u prvniho bodu
                    graf1.grInfo.selMinTime = novyCas;
                    graf1.grInfo.minTime = novyCas;
                }
                graf1.grInfo.selMaxTime = novyCas;
                graf1.grInfo.maxTime = novyCas;
                //grInfoGrf2:
                if (graf2.grInfo.selMinTime == DateTime.MinValue) {//uprava casu u prvniho bodu
                    graf2.grInfo.selMinTime = novyCas;
                    graf2.grInfo.minTime = novyCas;
                }
                graf2.grInfo.selMaxTime = novyCas;
                graf2.grInfo.maxTime = novyCas;

                // Without working communication, adds a NaN point to every curve of both graphs
                // and returns, so the lines show a gap at this time. The axes are not rescaled or
                // redrawn on this path.
                if (!ActDataC.FunkcniKomunikace) {
                    for (int k1 = 0; k1 < graf1.ZedGraf.GraphPane.CurveList.Count; k1++) {
                        graf1.ZedGraf.GraphPane.CurveList[k1].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), Double.NaN);
                    }
                    for (int k1 = 0; k1 < graf2.ZedGraf.GraphPane.CurveList.Count; k1++) {
                        graf2.ZedGraf.GraphPane.CurveList[k1].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), Double.NaN);
                    }
                    return;
                }

                // Each lookup is guarded, so a curve label missing from the pane is skipped. For
                // MM_4A/MMS_6A_M, Idc1, Iac1 and T take iL indexes 4, 0 and 8.
                if (devM.DeviceConnected.isDeviceType(EDeviceType.MM_4A, EDeviceType.MMS_6A_M)) {
                    if (graf1.ZedGraf.GraphPane.CurveList["Idc1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["Idc1[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[4]);
                    if (graf1.ZedGraf.GraphPane.CurveList["Iac1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["Iac1[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["T[°C]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["T[°C]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[8]);
                }
                else if (devM.DeviceConnected.isDeviceType(EDeviceType.MMS_4A)) {
                    if (graf1.ZedGraf.GraphPane.CurveList["U1[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U1[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.uLN1C);
                    if (graf1.ZedGraf.GraphPane.CurveList["U2[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U2[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.uLN2C);
                    if (graf1.ZedGraf.GraphPane.CurveList["U3[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U3[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.uLN3C);
                    if (graf1.ZedGraf.GraphPane.CurveList["I1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I1[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.i1C);
                    if (graf1.ZedGraf.GraphPane.CurveList["I2[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I2[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.i2C);
                    if (graf1.ZedGraf.GraphPane.CurveList["I3[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I3[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.i3C);
                }
                else {
                    if (graf1.ZedGraf.GraphPane.CurveList["U1[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U1[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.uLN[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["U2[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U2[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.uLN[1]);
                    if (graf1.ZedGraf.GraphPane.CurveList["U3[V]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["U3[V]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.uLN[2]);
                    if (graf1.ZedGraf.GraphPane.CurveList["I1[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I1[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[0]);
                    if (graf1.ZedGraf.GraphPane.CurveList["I2[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I2[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[1]);
                    if (graf1.ZedGraf.GraphPane.CurveList["I3[A]"] != null)
                        graf1.ZedGraf.GraphPane.CurveList["I3[A]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.iL[2]);
                }
                // Turning the X scale back to automatic before AxisChange lets the range grow with
                // the new point, and LimitScale then runs on the recomputed axes.
                graf1.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf1.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf1.ZedGraf.GraphPane.AxisChange();
                graf1.LimitScale();
                graf1.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf1.ZedGraf.Refresh();
                // graf2 gets points only for devices other than MM_4A/MMS_6A_M, but its axes are
                // rescaled and redrawn below in every case.
                if(!devM.DeviceConnected.isDeviceType(EDeviceType.MM_4A, EDeviceType.MMS_6A_M)) {
                    if(devM.DeviceConnected.isDeviceType(EDeviceType.MMS_4A)) {
                        if (graf2.ZedGraf.GraphPane.CurveList["P1[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P1[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.p1C);
                        if (graf2.ZedGraf.GraphPane.CurveList["P2[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P2[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.p2C);
                        if (graf2.ZedGraf.GraphPane.CurveList["P3[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P3[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.p3C);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q1[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q1[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.var1C);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q2[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q2[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.var2C);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q3[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q3[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.dataSML.var3C);


                    }
                    else {
                        if (graf2.ZedGraf.GraphPane.CurveList["P1[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P1[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.pwr[0]);
                        if (graf2.ZedGraf.GraphPane.CurveList["P2[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P2[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.pwr[1]);
                        if (graf2.ZedGraf.GraphPane.CurveList["P3[W]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["P3[W]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.pwr[2]);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q1[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q1[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.var[0]);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q2[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q2[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.var[1]);
                        if (graf2.ZedGraf.GraphPane.CurveList["Q3[var]"] != null)
                            graf2.ZedGraf.GraphPane.CurveList["Q3[var]"].AddPoint((double)ZedGraph.XDate.DateTimeToXLDate(novyCas), ActDataC.var[2]);
                    }
                }
                graf2.ZedGraf.GraphPane.XAxis.Scale.MinAuto = true;
                graf2.ZedGraf.GraphPane.XAxis.Scale.MaxAuto = true;
                graf2.ZedGraf.GraphPane.AxisChange();
                graf2.LimitScale();
                graf2.ZedGraf.GraphPane.XAxis.Title.IsVisible = false;
                graf2.ZedGraf.Refresh();
            }
            catch (Exception) {
                throw;
            }
        }

        private void harmonicsTable1_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then always
        /// passes on to the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
