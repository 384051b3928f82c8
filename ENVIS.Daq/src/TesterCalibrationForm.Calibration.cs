// Calibration members of the factory calibration form: step flags and list, the KLASA calibration worker, constants computation, protocol values, limits.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using static QUADETOR.GUILib.Calibration_EN_61557_12;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : XtraForm
    {
        #region KLASA - parametry kroku

        // Set by the handlers before KRP.StartBW(..., kalibraceKLASA_U_DoWork2); the worker only reads them.
        // Set row / Read row of the Meatest page: u, i (set on the calibrator), im (what the reference reads);
        // u2, i2, im2 the second point (a second point equal to the first gives a one point calibration).
        private float Klasa_f = 50f;
        private float Klasa_u;
        private float Klasa_i;
        private float Klasa_im;
        private float Klasa_u2;
        private float Klasa_i2;
        private float Klasa_im2;
        /// <summary>
        /// Turns of the current loop: the calibrator gives Klasa_i / Klasa_ikrat.
        /// </summary>
        private float Klasa_ikrat = 1f;
        /// <summary>
        /// Current ranges R1..R3 of a TypOfCalibrTab 7 table (steps 3, 4, 5): _1 set on the calibrator, _2 read by the reference.
        /// </summary>
        private float Klasa_i_R1_1;
        private float Klasa_i_R1_2;
        private float Klasa_i_R2_1;
        private float Klasa_i_R2_2;
        private float Klasa_i_R3_1;
        private float Klasa_i_R3_2;
        private float Klasa_uLtL;

        /// <summary>
        /// 4 voltages and 4 currents (else 3 and 3).
        /// </summary>
        private bool Klasa_p4;
        /// <summary>
        /// Currents in series from calibrator output 1 (p4s, p1s) or 8 currents in series (p8s, one voltage).
        /// </summary>
        private bool Klasa_p4s;
        private bool Klasa_p1s;
        private bool Klasa_p8s;
        /// <summary>
        /// 3 currents only.
        /// </summary>
        private bool Klasa_p3i;
        /// <summary>
        /// 3 voltages and 4 currents.
        /// </summary>
        private bool Klasa_3U4I;
        /// <summary>
        /// Which constants the steps compute: gains U, I, phase, residual current (kIe), DC offsets with the U/I steps.
        /// </summary>
        private bool Klasa_U;
        private bool Klasa_I;
        private bool Klasa_Fi;
        /// <summary>
        /// Phase measured on the first current only and copied to the others.
        /// </summary>
        private bool Klasa_Fi1p;
        /// <summary>
        /// Phase from two currents (i and i2): offset Fi and slope kFi.
        /// </summary>
        private bool Klasa_FiTwoStep;
        private bool Klasa_Ie;
        private bool Klasa_SS;
        private bool Klasa_Tr;
        /// <summary>
        /// Write the computed constants to the device (flash) at the end.
        /// </summary>
        private bool Klasa_SetCalib;

        /// <summary>
        /// Steps kalibraceKLASA_U_DoWork2 runs, in order: 1 U, 2 I, 3/4/5 I range R1/R2/R3, 6 Fi, 7 DC offsets,
        /// 8 temperature, 23/24 flex probes range 1/2, 51 IO (Test_51_IO), 52 write the flex constants.
        /// </summary>
        private List<int> lKrok = new List<int>();

        #endregion

        #region Konstanty, kalibrator, protokol

        /// <summary>
        /// Constants of the device (UniversalConstants, as DeviceManager.GetUniversalConstants gives them).
        /// </summary>
        private object Const;
        private FlexConstants ConstFlex;
        private FlexCalibrationPoints F4Flex = new FlexCalibrationPoints();
        private SmyzConstants SMYconst;
        private CmkL cmk = new CmkL();
        private CPCalibrate pcal;
        private EcalT pcalT;
        private CULtL ultl;
        /// <summary>
        /// Sonde resistance read by the protocol (Super_my, Mys_my): S_TI[0] * 10.
        /// </summary>
        private float ProtSondR;
        private bool protokolEmi;
        /// <summary>
        /// Protocol in single phase mode: phase 1 stands for all three.
        /// </summary>
        private bool R1phase;
        private bool FirstViewOftpConstants = true;

        /// <summary>
        /// Limits file ("name=min;max" a line): Novar K1..K11, SMY k1..k12, A1, A2, E1..E3.
        /// </summary>
        private string PathMezeNovar = "";
        private Dictionary<string, float[]> Meze = new Dictionary<string, float[]>();

        #endregion

        /// <summary>
        /// Opens the calibrator chosen on the form (port, speed, type, IP), as the other calibrator buttons do.
        /// </summary>
        private bool ConnectToMeatest()
        {
            if (CalibratorsBasic.Globls.connected)
                return true;
            return CalibratorsBasic.OpenPort((int)QUADETOR.Types.ECalibrators.MTspVSYM, cbMeatest.Text, Convert.ToInt16(cbPortSpeed.Text), cKalibrator.SelectedIndex, ipMeatest.Text);
        }

        /// <summary>
        /// Constants with the H7 channel table (H10 devices).
        /// </summary>
        private bool isH10(object c)
        {
            UniversalConstants uc = c as UniversalConstants;
            return uc != null && uc.main != null && uc.M_H7 != null;
        }

        #region Meze

        private void ReadMeze()
        {
            Meze.Clear();
            if (!File.Exists(PathMezeNovar))
                return;
            foreach (string line in File.ReadAllLines(PathMezeNovar))
            {
                string[] kv = line.Split('=');
                if (kv.Length != 2) continue;
                string[] mm = kv[1].Split(';');
                if (mm.Length != 2) continue;
                Meze[kv[0].Trim()] = new float[] { Zapamatuj.ToFloat(mm[0].Trim()), Zapamatuj.ToFloat(mm[1].Trim()) };
            }
            LabelControl[] lm = { lM1, lM2, lM3, lM4, lM5, lM6, lM7, lM8, lM9, lM10, lM11 };
            for (int i = 0; i < lm.Length; i++)
            {
                float[] m;
                if (Meze.TryGetValue("K" + (i + 1).ToString(), out m))
                    lm[i].Text = m[0].ToString() + " - " + m[1].ToString();
            }
            LabelsMezeY();
        }

        /// <summary>
        /// Limits of the SMY constants beside them; a constant out of its limits turns red.
        /// </summary>
        private void LabelsMezeY()
        {
            string[] n = { "k1", "k2", "k3", "k4", "k5", "k6", "k7", "k8", "k9", "k10", "k11", "k12", "A1", "A2", "E1", "E2", "E3" };
            LabelControl[] lm = { lM1Y, lM2Y, lM3Y, lM4Y, lM5Y, lM6Y, lM7Y, lM8Y, lM9Y, lM10Y, lM11Y, lM12Y, lMA1, lMA2, lME1, lME2, lME3 };
            LabelControl[] lk = { lK1Y, lK2Y, lK3Y, lK4Y, lK5Y, lK6Y, lK7Y, lK8Y, lK9Y, lK10Y, lK11Y, lK12Y, lKA1, lKA2, lKE1, lKE2, lKE3 };
            ushort[] v = null;
            if (SMYconst != null)
                v = new ushort[] { SMYconst.k1, SMYconst.k2, SMYconst.k3, SMYconst.k4, SMYconst.k5, SMYconst.k6, SMYconst.k7, SMYconst.k8, SMYconst.k9,
                    SMYconst.k10, SMYconst.k11, SMYconst.k12, SMYconst.A1, SMYconst.A2, SMYconst.E1, SMYconst.E2, SMYconst.E3 };
            for (int i = 0; i < n.Length; i++)
            {
                float[] m;
                if (!Meze.TryGetValue(n[i], out m))
                    continue;
                lm[i].Text = m[0].ToString() + " - " + m[1].ToString();
                if (v != null)
                    lk[i].ForeColor = (v[i] < m[0] || v[i] > m[1]) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
            }
        }

        #endregion

        #region Protokol - kontrola bodu

        /// <summary>
        /// Takes the meter's reading into the point (ValuesU, ValuesI, ValuesFi, ValuesH) and tells whether every
        /// phase is within the point's limits (phase 1 only for an asymmetric point, whose phases differ).
        /// </summary>
        private bool CheckMeasuredData(SmpActDataC d, CprValues a)
        {
            int[] orders = { 3, 9, 19, 31, 47 };
            float krad = (float)(180.0 / Math.PI);
            int n = a.Nesym > 0 ? 1 : 3;
            bool ok = true;
            float def;
            switch (a.Val)
            {
                case CprValues.EVal.U:
                case CprValues.EVal.UI:
                    for (int ph = 0; ph < 3; ph++)
                    {
                        a.ValuesU[ph] = d.uLN[ph];
                        if (ph < n) ok &= Math.Abs(d.uLN[ph] - a.U) <= a.LimitU;
                    }
                    if (a.Val == CprValues.EVal.UI)
                        for (int ph = 0; ph < 3; ph++)
                        {
                            a.ValuesI[ph] = d.iL[ph];
                            if (ph < n) ok &= Math.Abs(d.iL[ph] - a.I) <= a.LimitI;
                        }
                    break;
                case CprValues.EVal.I:
                    for (int ph = 0; ph < 3; ph++)
                    {
                        a.ValuesI[ph] = d.iL[ph];
                        if (ph < n) ok &= Math.Abs(d.iL[ph] - a.I) <= a.LimitI;
                    }
                    break;
                case CprValues.EVal.Fi:
                    // The angle of the current from the powers, with the protocol's sign (Q = U*I*sin(-Fi)).
                    for (int ph = 0; ph < 3; ph++)
                    {
                        a.ValuesFi[ph] = (float)Math.Atan2(-d.var[ph], d.pwr[ph]);
                        float dif = a.ValuesFi[ph] * krad - a.Fi;
                        while (dif > 180) dif -= 360;
                        while (dif < -180) dif += 360;
                        if (ph < n) ok &= Math.Abs(dif) <= a.LimitFi;
                    }
                    break;
                case CprValues.EVal.P:
                    def = a.I * a.U * (float)Math.Cos(a.Fi / 180.0 * Math.PI);
                    for (int ph = 0; ph < 3; ph++)
                    {
                        a.ValuesI[ph] = d.pwr[ph];
                        if (ph < n) ok &= Math.Abs(d.pwr[ph] - def) <= a.LimitI;
                    }
                    break;
                case CprValues.EVal.Q:
                    def = a.I * a.U * (float)Math.Sin(-a.Fi / 180.0 * Math.PI);
                    for (int ph = 0; ph < 3; ph++)
                    {
                        a.ValuesI[ph] = d.var[ph];
                        if (ph < n) ok &= Math.Abs(d.var[ph] - def) <= a.LimitI;
                    }
                    break;
                case CprValues.EVal.Unb:
                    a.ValuesU[0] = d.unbU;
                    ok = Math.Abs(d.unbU - a.UtolRel) <= a.UtolAbs;
                    break;
                case CprValues.EVal.HarmU:
                case CprValues.EVal.HarmI:
                    {
                        float[][] h = a.Val == CprValues.EVal.HarmU ? d.HsgU : d.HsgI;
                        def = (a.Val == CprValues.EVal.HarmU ? a.U : a.I) / 10.0f;
                        for (int ph = 0; ph < 3; ph++)
                            for (int c = 0; c < orders.Length; c++)
                            {
                                a.ValuesH[ph, c] = h[ph][orders[c] - 1];
                                // Fluke gives all five orders, the Meatest only the 19th (column 2).
                                if (ph < n && (cmk.fluke || c == 2))
                                    ok &= Math.Abs(a.ValuesH[ph, c] - def) <= a.Limit(def);
                            }
                    }
                    break;
            }
            return ok;
        }

        #endregion

        #region KLASA kalibrace

        /// <summary>
        /// Runs the steps of lKrok on the device (devM) and the calibrator, computes the constants from the
        /// averaged readings (KlasaKonstanty) and, with Klasa_SetCalib, writes them to the device.
        /// The report panel (KRP) shows the steps; Stop cancels, Skip leaves out the running step.
        /// </summary>
        private void kalibraceKLASA_U_DoWork2(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke;
            cmk.basicCalib = !cmk.fluke && CalibratorsBasic.Globls.TypKalibratoru != CalibratorsBasic.ETyp_Kalibratoru.Meatest_New;
            cmk.init = false;

            int nU = Klasa_p8s ? 1 : ((Klasa_p4 && !Klasa_3U4I) ? 4 : 3);
            int nI = Klasa_p8s ? 8 : ((Klasa_p4 || Klasa_3U4I) ? 4 : 3);
            if (Klasa_p3i) nI = 3;
            bool serie = Klasa_p1s || Klasa_p4s || Klasa_p8s;
            float ik = Klasa_ikrat == 0 ? 1f : Klasa_ikrat;

            UniversalConstants uc = null;
            bool zmena = false;

            // Calibrator output: voltages 0/120/240, currents shifted by fi; in series only output 1 gives current.
            Action<float, float, float, float, bool> setKalibrator = (f, u, i, fi, s) =>
            {
                cmk.Set(new Mpoint(f, u, u, u, 0, 120, 240, i, s ? 0 : i, s ? 0 : i, 0 + fi, 120 + fi, 240 + fi));
                Thread.Sleep(2000);
            };
            // Averaged measurement frame, or null on Stop / Skip.
            Func<float[], float[], CalibrationData> measure = (nomU, nomI) =>
            {
                CalibrationData m = MeasureCalibrationData(devM, nomU, nomI,
                    () => worker.CancellationPending || KRP.SkipTask,
                    x => KRP.Report.AddMeasuredValues(MeasuredValues(x, nU, nI)));
                if (m == null && KRP.SkipTask)
                {
                    KRP.SkipTask = false;
                    KRP.Report.AddActionResult(false);
                }
                return m;
            };
            Action<string> report = s =>
            {
                if (s != null) KRP.Report.AddAction(s);
            };

            // The constants the steps 1..8 compute are read before the device goes to calibration mode.
            if (lKrok.Exists(k => k >= 1 && k <= 8))
            {
                uc = Const as UniversalConstants;
                if (uc == null)
                {
                    Const = devM.GetUniversalConstants();
                    uc = Const as UniversalConstants;
                }
                if (uc == null || uc.main == null)
                {
                    KRP.Report.Stop("Nemohu precist konstanty");
                    return;
                }
            }

            // The device measures in calibration mode (frames with step 200).
            devM.SetData(new CalibrationData() { Krok = 200 });

            foreach (int krok in lKrok.ToArray())
            {
                if (worker.CancellationPending)
                    break;
                CalibrationData A, B;
                switch (krok)
                {
                    case 1:
                        if (!Klasa_U) break;
                        KRP.Report.AddAction(string.Format("U: {0} V", Klasa_u));
                        KRP.Report.AddInputValues(string.Format("{0} V  {1} Hz", Klasa_u, Klasa_f));
                        setKalibrator(Klasa_f, Klasa_u, Klasa_i / ik, 0, serie);
                        A = measure(Nominal(Klasa_u, nU), new float[0]);
                        if (A == null) break;
                        B = null;
                        if (Klasa_u2 > 0 && Klasa_u2 != Klasa_u)
                        {
                            KRP.Report.AddAction(string.Format("U: {0} V", Klasa_u2));
                            setKalibrator(Klasa_f, Klasa_u2, Klasa_i / ik, 0, serie);
                            B = measure(Nominal(Klasa_u2, nU), new float[0]);
                            if (B == null) break;
                        }
                        for (int n = 1; n <= nU; n++)
                        {
                            report(KlasaKonstanty.Gain(uc, true, n, 0, Klasa_u, A.U[n - 1], B == null ? float.NaN : Klasa_u2, B == null ? float.NaN : B.U[n - 1]));
                            if (Klasa_SS) report(KlasaKonstanty.Offset(uc, true, n, A.Uss[n - 1]));
                        }
                        zmena = true;
                        break;

                    case 2:
                        if (!Klasa_I) break;
                        KRP.Report.AddAction(string.Format("I: {0} A", Klasa_im));
                        KRP.Report.AddInputValues(string.Format("{0} A  ({1} A x {2})", Klasa_im, Klasa_i / ik, ik));
                        setKalibrator(Klasa_f, Klasa_u, Klasa_i / ik, 0, serie);
                        A = measure(new float[0], Nominal(Klasa_im, nI));
                        if (A == null) break;
                        B = null;
                        if (Klasa_i2 > 0 && Klasa_i2 != Klasa_i)
                        {
                            KRP.Report.AddAction(string.Format("I: {0} A", Klasa_im2));
                            setKalibrator(Klasa_f, Klasa_u, Klasa_i2 / ik, 0, serie);
                            B = measure(new float[0], Nominal(Klasa_im2, nI));
                            if (B == null) break;
                        }
                        for (int n = 1; n <= nI; n++)
                        {
                            report(KlasaKonstanty.Gain(uc, false, n, 0, Klasa_im, A.I[n - 1], B == null ? float.NaN : Klasa_im2, B == null ? float.NaN : B.I[n - 1]));
                            if (Klasa_SS) report(KlasaKonstanty.Offset(uc, false, n, A.Iss[n - 1]));
                            if (Klasa_Ie && n <= A.Irc.Length) report(KlasaKonstanty.GainIe(uc, n, Klasa_im, A.Irc[n - 1]));
                        }
                        zmena = true;
                        break;

                    case 3:
                    case 4:
                    case 5:
                        {
                            // One current range at a time: the device holds the range (step 29: U gain, I gain).
                            int r = krok - 2;
                            float iset = r == 1 ? Klasa_i_R1_1 : (r == 2 ? Klasa_i_R2_1 : Klasa_i_R3_1);
                            float iread = r == 1 ? Klasa_i_R1_2 : (r == 2 ? Klasa_i_R2_2 : Klasa_i_R3_2);
                            KRP.Report.AddAction(string.Format("I R{0}: {1} A", r, iread));
                            CalibrationData g = new CalibrationData() { Krok = 29 };
                            g.Input[0] = 0;
                            g.Input[1] = r - 1;
                            devM.SetData(g);
                            setKalibrator(Klasa_f, Klasa_u, iset / ik, 0, serie);
                            A = measure(new float[0], Nominal(iread, nI));
                            if (A == null) break;
                            for (int n = 1; n <= nI; n++)
                                report(KlasaKonstanty.Gain(uc, false, n, r, iread, A.I[n - 1], float.NaN, float.NaN));
                            zmena = true;
                        }
                        break;

                    case 6:
                        if (!Klasa_Fi) break;
                        {
                            // Current in phase with the voltage: the measured angle is the channel's phase error.
                            int nF = Klasa_Fi1p ? 1 : nI;
                            KRP.Report.AddAction(string.Format("Fi: {0} V {1} A", Klasa_u, Klasa_im));
                            setKalibrator(Klasa_f, Klasa_u, Klasa_i / ik, 0, false);
                            A = measure(Nominal(Klasa_u, Math.Min(nU, 3)), Nominal(Klasa_im, nF));
                            if (A == null) break;
                            B = null;
                            if (Klasa_FiTwoStep)
                            {
                                KRP.Report.AddAction(string.Format("Fi: {0} V {1} A", Klasa_u, Klasa_im2));
                                setKalibrator(Klasa_f, Klasa_u, Klasa_i2 / ik, 0, false);
                                B = measure(Nominal(Klasa_u, Math.Min(nU, 3)), Nominal(Klasa_im2, nF));
                                if (B == null) break;
                            }
                            for (int n = 1; n <= nF; n++)
                                report(KlasaKonstanty.Phase(uc, n, 0, A.Fi[n - 1], Klasa_im, B == null ? float.NaN : 0, B == null ? float.NaN : B.Fi[n - 1], Klasa_im2));
                            if (Klasa_Fi1p)
                                for (int n = 2; n <= nI; n++)
                                    report(KlasaKonstanty.CopyPhase(uc, 1, n));
                            zmena = true;
                        }
                        break;

                    case 7:
                        // DC offsets with the calibrator off.
                        KRP.Report.AddAction("Uss, Iss");
                        CalibratorsBasic.Vypni();
                        Thread.Sleep(2000);
                        A = measure(new float[0], new float[0]);
                        if (A == null) break;
                        for (int n = 1; n <= nU; n++)
                            report(KlasaKonstanty.Offset(uc, true, n, A.Uss[n - 1]));
                        for (int n = 1; n <= nI; n++)
                            report(KlasaKonstanty.Offset(uc, false, n, A.Iss[n - 1]));
                        zmena = true;
                        break;

                    case 8:
                        {
                            // Temperature: the device's Te onto the room temperature of the protocol (tRTeplota).
                            float tref = Zapamatuj.ToFloat(tRTeplota.Text);
                            KRP.Report.AddAction(string.Format("Te: {0} °C", tref));
                            CalibratorsBasic.Vypni();
                            A = measure(new float[0], new float[0]);
                            if (A == null) break;
                            report(KlasaKonstanty.Temperature(uc, tref, A.Te));
                            zmena = true;
                        }
                        break;

                    case 23:
                    case 24:
                        {
                            // Flex probes: every point of the range, gain by least squares through zero and the mean phase.
                            int r = krok - 23;
                            int nCh = (int)Math.Min(F4Flex.Icnt, 4);
                            if (ConstFlex == null) ConstFlex = new FlexConstants();
                            float[] svr = new float[4], srr = new float[4], sfi = new float[4];
                            int pts = 0;
                            for (int p = 0; p < F4Flex.Cnt && p < FlexCalibrationPoints.MaxPoints; p++)
                            {
                                KRP.Report.AddAction(string.Format("Flex R{0}: {1} A", r + 1, F4Flex.Im[r, 0, p]));
                                cmk.Set(new Mpoint(Klasa_f, Klasa_u, Klasa_u, Klasa_u, 0, 120, 240, F4Flex.Is[r, 0, p], F4Flex.Is[r, 1, p], F4Flex.Is[r, 2, p], 0, 120, 240));
                                Thread.Sleep(2000);
                                float[] nom = new float[nCh];
                                for (int ch = 0; ch < nCh; ch++) nom[ch] = F4Flex.Im[r, ch, p];
                                A = measure(new float[0], nom);
                                if (A == null) break;
                                for (int ch = 0; ch < nCh; ch++)
                                {
                                    int ix = r * 4 + ch;
                                    float raw = A.I[ch] / (ConstFlex.k[ix] == 0 ? 1f : ConstFlex.k[ix]);
                                    svr[ch] += nom[ch] * raw;
                                    srr[ch] += raw * raw;
                                    sfi[ch] += A.Fi[ch] + ConstFlex.Fi[ix];
                                }
                                pts++;
                            }
                            if (pts == 0) break;
                            for (int ch = 0; ch < nCh; ch++)
                            {
                                int ix = r * 4 + ch;
                                if (srr[ch] > 0) ConstFlex.k[ix] = svr[ch] / srr[ch];
                                ConstFlex.Fi[ix] = sfi[ch] / pts;
                                report(string.Format("Flex k{0} = {1}  Fi{0} = {2}", ix + 1, ConstFlex.k[ix], ConstFlex.Fi[ix]));
                            }
                        }
                        break;

                    case 51:
                        {
                            // IO test: the device reports inputs / outputs in Values[0] / Values[1] of its calibration step.
                            SimonI2KalibrationPhase Data = new SimonI2KalibrationPhase();
                            Data.Krok = 51;
                            int krok2 = 0;
                            int cnt = 0;
                            bool pokracuj = false;
                            while (!pokracuj && !worker.CancellationPending)
                            {
                                if (KRP.SkipTask)
                                {
                                    KRP.SkipTask = false;
                                    KRP.Report.AddActionResult(false);
                                    break;
                                }
                                SimonI2KalibrationPhase r = devM.GetData<SimonI2KalibrationPhase>();
                                if (r != null)
                                    Data.Values = r.Values;
                                Test_51_IO(ref krok2, ref cnt, ref Data, ref pokracuj);
                                Thread.Sleep(200);
                            }
                        }
                        break;

                    case 52:
                        KRP.Report.AddAction("Flex - zapis");
                        KRP.Report.AddActionResult(ConstFlex != null && devM.SetData(ConstFlex));
                        break;

                    default:
                        KRP.Report.AddAction("Krok " + krok.ToString() + " neni");
                        KRP.Report.AddActionResult(false);
                        break;
                }
            }

            CalibratorsBasic.Vypni();
            if (worker.CancellationPending)
            {
                KRP.Report.Stop("Kalibrace prerusena");
                return;
            }
            if (zmena && Klasa_SetCalib)
            {
                if (uc.special != null && uc.special.d is UniversalConstants.TCalibSpecial.S_F4)
                    ((UniversalConstants.TCalibSpecial.S_F4)uc.special.d).SaveToFlash = 1;
                KRP.Report.AddAction("Zapis konstant");
                KRP.Report.AddActionResult(devM.SetUniversalConstants(uc));
            }
            e.Result = uc;
        }

        /// <summary>
        /// The same nominal value for the first cnt channels.
        /// </summary>
        private static float[] Nominal(float v, int cnt)
        {
            float[] r = new float[cnt];
            for (int i = 0; i < cnt; i++) r[i] = v;
            return r;
        }

        private static float[] MeasuredValues(CalibrationData m, int nU, int nI)
        {
            float[] r = new float[nU + nI];
            for (int i = 0; i < nU; i++) r[i] = m.U[i];
            for (int i = 0; i < nI; i++) r[nU + i] = m.I[i];
            return r;
        }

        /// <summary>
        /// Reads the device's measurement frames (CalibrationData, step 200) every 200 ms. Every channel given a
        /// nominal (not 0 / NaN) must be within 10 % of it, or the count starts again; after 5 good frames the next
        /// 15 are averaged (as H7_CalibrationManager does). Returns the averages, null when stop says so.
        /// </summary>
        public static CalibrationData MeasureCalibrationData(DeviceManager dm, float[] nomU, float[] nomI, Func<bool> stop, Action<CalibrationData> report)
        {
            const int MeasureOk = 5;
            const int MeasureAvg = 15;
            CalibrationData avg = NewSums();
            int ok = 0;
            int cnt = 0;
            while (!stop())
            {
                Thread.Sleep(200);
                CalibrationData m = dm.GetData<CalibrationData>();
                if (m == null || m.Krok != 200)
                    continue;
                if (report != null)
                    report(m);
                bool inTol = true;
                for (int i = 0; i < nomU.Length; i++) inTol &= InTolerance(m.U[i], nomU[i]);
                for (int i = 0; i < nomI.Length; i++) inTol &= InTolerance(m.I[i], nomI[i]);
                if (!inTol)
                {
                    ok = cnt = 0;
                    avg = NewSums();
                    continue;
                }
                if (++ok < MeasureOk)
                    continue;
                Sum(avg.U, m.U); Sum(avg.I, m.I); Sum(avg.Fi, m.Fi);
                Sum(avg.Uss, m.Uss); Sum(avg.Iss, m.Iss); Sum(avg.Irc, m.Irc);
                avg.Te += m.Te;
                if (++cnt < MeasureAvg)
                    continue;
                foreach (float[] s in new float[][] { avg.U, avg.I, avg.Fi, avg.Uss, avg.Iss, avg.Irc })
                    for (int i = 0; i < s.Length; i++) s[i] /= MeasureAvg;
                avg.Te /= MeasureAvg;
                return avg;
            }
            return null;
        }

        private static CalibrationData NewSums()
        {
            CalibrationData s = new CalibrationData();
            s.Krok = 200;
            s.U = new float[4];
            s.I = new float[8];
            s.Fi = new float[8];
            s.Uss = new float[4];
            s.Iss = new float[8];
            s.Irc = new float[4];
            return s;
        }

        private static void Sum(float[] s, float[] v)
        {
            for (int i = 0; i < s.Length && i < v.Length; i++) s[i] += v[i];
        }

        private static bool InTolerance(float v, float nom)
        {
            if (float.IsNaN(nom) || nom == 0)
                return true;
            return Math.Abs(v - nom) <= 0.1f * Math.Abs(nom);
        }

        /// <summary>
        /// Computation of the F4 constants (UniversalConstants main table, types 6..9) from averaged readings,
        /// with the formulas of H7_CalibrationManager: a reading is k*raw - sm*T (T = TU/TI of the correction
        /// table, 1 when not set), the phase raw - Fi - kFi*I/TI, the DC part raw - ss; the raw value is taken
        /// back out of the reading with the constants in the table. Each returns what it set, or null when the
        /// table has no such channel.
        /// </summary>
        public static class KlasaKonstanty
        {
            /// <summary>
            /// Gain (and offset with a second point: vB, avgB not NaN) of voltage (U) or current channel n (1..);
            /// r is the current range of a TypOfCalibrTab 7 table (1..3).
            /// </summary>
            public static string Gain(UniversalConstants uc, bool U, int n, int r, float vA, float avgA, float vB, float avgB)
            {
                object d = uc.main.d;
                bool r3 = d is UniversalConstants.TCalibMain.M_F4_R3;
                string kn = U ? (r3 ? "kU" : "kUL") + n.ToString() : (r3 ? "kI" + n.ToString() + "_R" + r.ToString() : "kIL" + n.ToString());
                string smn = (U ? "smU" : "smI") + n.ToString() + (!U && r3 ? "_R" + r.ToString() : "");
                float k, sm;
                if (!Get(d, kn, out k))
                    return null;
                bool hasSm = Get(d, smn, out sm);
                if (k == 0) k = 1;
                float T = Scale(uc, U, n);
                float rawA = (avgA + sm * T) / k;
                if (float.IsNaN(vB) || float.IsNaN(avgB) || !hasSm)
                {
                    k = vA / rawA;
                    sm = 0;
                }
                else
                {
                    float rawB = (avgB + sm * T) / k;
                    k = (vA - vB) / (rawA - rawB);
                    sm = -(vA - rawA * k) / T;
                }
                Set(d, kn, k);
                if (hasSm) Set(d, smn, sm);
                return kn + " = " + k.ToString() + (hasSm ? "  " + smn + " = " + sm.ToString() : "");
            }

            /// <summary>
            /// Phase of current channel n from the angle avgA [rad] read at the nominal vA (current IA); with a
            /// second point (B not NaN) also the slope kFi over the current (dropped when above 0.01, as H7 does).
            /// </summary>
            public static string Phase(UniversalConstants uc, int n, float vA, float avgA, float IA, float vB, float avgB, float IB)
            {
                object d = uc.main.d;
                string fn = "Fi" + n.ToString(), kfn = "kFi" + n.ToString();
                float fi, kfi;
                if (!Get(d, fn, out fi))
                    return null;
                bool hasK = Get(d, kfn, out kfi);
                float T = Scale(uc, false, n);
                float eA = avgA + fi + (hasK ? kfi * IA / T : 0) - vA;
                if (float.IsNaN(vB) || float.IsNaN(avgB) || !hasK)
                {
                    fi = eA;
                    kfi = 0;
                }
                else
                {
                    float eB = avgB + fi + kfi * IB / T - vB;
                    kfi = (eA - eB) / ((IA - IB) / T);
                    fi = eA - (IA / T) * kfi;
                    if (kfi > 0.01f) kfi = 0;
                }
                Set(d, fn, fi);
                if (hasK) Set(d, kfn, kfi);
                return fn + " = " + fi.ToString() + (hasK ? "  " + kfn + " = " + kfi.ToString() : "");
            }

            /// <summary>
            /// Phase correction of channel from copied to channel to (the phase measured on one current only).
            /// </summary>
            public static string CopyPhase(UniversalConstants uc, int from, int to)
            {
                object d = uc.main.d;
                float fi, kfi;
                if (!Get(d, "Fi" + from.ToString(), out fi) || !Get(d, "Fi" + to.ToString(), out kfi))
                    return null;
                Set(d, "Fi" + to.ToString(), fi);
                if (Get(d, "kFi" + from.ToString(), out kfi))
                    Set(d, "kFi" + to.ToString(), kfi);
                return "Fi" + to.ToString() + " = " + fi.ToString();
            }

            /// <summary>
            /// DC offset of a voltage (U) or current channel n from the DC part read (avg).
            /// </summary>
            public static string Offset(UniversalConstants uc, bool U, int n, float avg)
            {
                object d = uc.main.d;
                string sn = (U ? "ssU" : "ssI") + n.ToString();
                float ss;
                if (!Get(d, sn, out ss))
                    return null;
                ss = ss + avg;
                Set(d, sn, ss);
                return sn + " = " + ss.ToString();
            }

            /// <summary>
            /// Gain of the residual current channel n (kIe) from the residual current read (avg) at v.
            /// </summary>
            public static string GainIe(UniversalConstants uc, int n, float v, float avg)
            {
                object d = uc.main.d;
                string kn = "kIe" + n.ToString();
                float k;
                if (!Get(d, kn, out k) || avg == 0)
                    return null;
                if (k == 0) k = 1;
                k = k * v / avg;
                Set(d, kn, k);
                return kn + " = " + k.ToString();
            }

            /// <summary>
            /// Offset of the temperature (Te = kTe * raw + qTe) from the temperature read (avg) at tref.
            /// </summary>
            public static string Temperature(UniversalConstants uc, float tref, float avg)
            {
                UniversalConstants.TCalibCorection.C_F4 c = uc.corection == null ? null : uc.corection.d as UniversalConstants.TCalibCorection.C_F4;
                if (c == null)
                    return null;
                float k = c.kTe == 0 ? 1f : c.kTe;
                float raw = (avg - c.qTe) / k;
                c.kTe = k;
                c.qTe = tref - k * raw;
                return "qTe = " + c.qTe.ToString();
            }

            /// <summary>
            /// TU / TI of channel n in the correction table (channels above 4 and zero values count as 1).
            /// </summary>
            private static float Scale(UniversalConstants uc, bool U, int n)
            {
                float t;
                if (uc.corection == null || uc.corection.d == null || !Get(uc.corection.d, (U ? "TU" : "TI") + n.ToString(), out t) || t == 0)
                    return 1f;
                return t;
            }

            private static bool Get(object d, string name, out float v)
            {
                v = 0;
                FieldInfo f = d == null ? null : d.GetType().GetField(name);
                if (f == null || f.FieldType != typeof(float))
                    return false;
                v = (float)f.GetValue(d);
                return true;
            }

            private static void Set(object d, string name, float v)
            {
                d.GetType().GetField(name).SetValue(d, v);
            }
        }

        #endregion

        #region CPCalibrate

        public partial class CPCalibrate
        {
            /// <summary>
            /// Calibration (pcalT Kalibrace) or IO test (pcalT IO) of one device of the line. All devices run it in
            /// parallel; the first drives the calibrator (set_cmk: 50 Hz, 230 V, 5 A), each one measures itself,
            /// computes its gains and phases and writes its constants.
            /// </summary>
            public void Start(CDevices.DeviceItem it)
            {
                // Wait (the devices' barrier) goes through d.
                if (d == null) d = devices;
                DeviceManager dm = it.devM;
                string p1 = dm.ident == null ? "" : dm.ident.DeviceNo.ToString() + " ";

                if (pt.CalibrationForm.pcalT == EcalT.IO)
                {
                    // Outputs O1, O2 wired back to inputs I1, I2: each output alone must be read back on its input.
                    SimonI2KalibrationPhase Data = new SimonI2KalibrationPhase();
                    Data.Krok = 51;
                    bool ok = true;
                    for (int o = 0; o < 2 && !Stop; o++)
                    {
                        Data.SetInput(1 << o, 0, 0, 0);
                        dm.SetData(Data);
                        System.Threading.Thread.Sleep(1000);
                        SimonI2KalibrationPhase r = dm.GetData<SimonI2KalibrationPhase>();
                        ok &= r != null && ((int)r.Values[0] & 3) == (1 << o) && (int)r.Values[1] == (1 << o);
                    }
                    Data.SetInput(0, 0, 0, 0);
                    dm.SetData(Data);
                    pt.ReportLB(it.id, p1 + (ok ? "IO OK" : "IO Fail"));
                    return;
                }

                UniversalConstants uc = dm.GetUniversalConstants() as UniversalConstants;
                if (uc == null || uc.main == null)
                {
                    pt.ReportLB(it.id, p1 + "Cannot read Calibration");
                    return;
                }
                if (it.id == 0)
                {
                    pt.CalibrationForm.cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke;
                    pt.CalibrationForm.cmk.basicCalib = pt.CalibrationForm.cPcalib.SelectedIndex == 0;
                    pt.CalibrationForm.cmk.init = false;
                }
                const float F = 50f, U = 230f, I = 5f;
                dm.SetData(new CalibrationData() { Krok = 200 });
                set_cmk(F, U, I, 3000, it);
                CalibrationData m = null;
                if (!Stop)
                {
                    pt.ReportLB(it.id, p1 + "Measure");
                    m = MeasureCalibrationData(dm, Nominal(U, 3), Nominal(I, 3), () => Stop, x => pt.ReportVV(it.id, MeasuredValues(x, 3, 3)));
                }
                // Everyone has measured before the calibrator goes off.
                Wait(2, it);
                if (it.id == 0) CalibratorsBasic.Vypni();
                if (m == null || Stop)
                    return;
                for (int n = 1; n <= 3; n++)
                {
                    KlasaKonstanty.Gain(uc, true, n, 1, U, m.U[n - 1], float.NaN, float.NaN);
                    KlasaKonstanty.Gain(uc, false, n, 1, I, m.I[n - 1], float.NaN, float.NaN);
                    KlasaKonstanty.Phase(uc, n, 0, m.Fi[n - 1], I, float.NaN, float.NaN, float.NaN);
                }
                if (uc.special != null && uc.special.d is UniversalConstants.TCalibSpecial.S_F4)
                    ((UniversalConstants.TCalibSpecial.S_F4)uc.special.d).SaveToFlash = 1;
                pt.ReportLB(it.id, p1 + (dm.SetUniversalConstants(uc) ? "Calibration OK" : "Calibration write Fail"));
            }
        }

        #endregion

        #region CprValues

        /// <summary>
        /// One point of the protocol (input ini file): what is set, the tolerance and what the meter read.
        /// </summary>
        public class CprValues
        {
            public enum EVal { U, I, UI, Fi, P, Q, Unb, HarmU, HarmI }

            public EVal Val;
            public string Akce = "";
            public float F = 50f;
            public float U;
            public float I;
            /// <summary>
            /// Angle of the current [°].
            /// </summary>
            public float Fi;
            /// <summary>
            /// Asymmetry, a fraction of the set value (phase 2 +, phase 3 -).
            /// </summary>
            public float Nesym;
            /// <summary>
            /// Tolerances: Rel a fraction of the nominal, Abs in its unit. For Unb points UtolRel is the nominal
            /// unbalance [%] and UtolAbs its tolerance.
            /// </summary>
            public float UtolRel;
            public float UtolAbs;
            public float ItolRel;
            public float ItolAbs;
            public float FItolAbs;
            /// <summary>
            /// Already measured (values from an ini): the protocol does not measure it again.
            /// </summary>
            public bool Measured;

            /// <summary>
            /// Readings of the three phases: U [V], I [A] (P/Q points: W / var), Fi [rad], harmonics of the
            /// orders 3, 9, 19, 31, 47.
            /// </summary>
            public float[] ValuesU = new float[3];
            public float[] ValuesI = new float[3];
            public float[] ValuesFi = new float[3];
            public float[,] ValuesH = new float[3, 5];

            public float LimitU
            {
                get { return Math.Abs(U) * UtolRel + UtolAbs; }
            }

            /// <summary>
            /// Of the current, for P / Q points of the nominal power.
            /// </summary>
            public float LimitI
            {
                get
                {
                    if (Val == EVal.P)
                        return Math.Abs(U * I * (float)Math.Cos(Fi / 180.0 * Math.PI)) * ItolRel + ItolAbs;
                    if (Val == EVal.Q)
                        return Math.Abs(U * I * (float)Math.Sin(Fi / 180.0 * Math.PI)) * ItolRel + ItolAbs;
                    return Math.Abs(I) * ItolRel + ItolAbs;
                }
            }

            public float LimitFi
            {
                get { return FItolAbs; }
            }

            /// <summary>
            /// Limit of a value v of this point's quantity (harmonics: HarmI current, else voltage).
            /// </summary>
            public float Limit(float v)
            {
                if (Val == EVal.HarmI || Val == EVal.I)
                    return Math.Abs(v) * ItolRel + ItolAbs;
                return Math.Abs(v) * UtolRel + UtolAbs;
            }
        }

        #endregion

        #region CULtL

        /// <summary>
        /// Line-to-line voltage calibration (U - LtoL): the calibrator gives ULtL between the phases, the device's
        /// U12, U23, U31 set the operative voltage gains (kU1_op..kU3_op of a 1500 byte TypOfCalibrTab 7 table).
        /// </summary>
        public class CULtL
        {
            private DeviceManager devM;
            private object Const;
            public float ULtL = 270f;

            public CULtL(DeviceManager devM, object Const)
            {
                this.devM = devM;
                this.Const = Const;
            }

            public void Calibrate()
            {
                UniversalConstants uc = Const as UniversalConstants;
                if (uc == null)
                    uc = devM.GetUniversalConstants() as UniversalConstants;
                UniversalConstants.TCalibMain.M_F4_R3 t = (uc == null || uc.main == null) ? null : uc.main.d as UniversalConstants.TCalibMain.M_F4_R3;
                if (t == null || t.len < 1500)
                {
                    AdvancedMessageBox.Show("Konstanty nemaji U LtoL (kU_op)", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    return;
                }
                CalibratorsBasic.SetValues(50f, ULtL / (float)Math.Sqrt(3), 0f);
                Thread.Sleep(3000);
                SmpActDataC d = new SmpActDataC(devM);
                d.configVersion = -1;
                float[] s = new float[3];
                int cnt = 0;
                // 5 readings to settle, 15 averaged.
                for (int j = 0; j < 20; j++)
                {
                    Thread.Sleep(200);
                    d.UpdateData();
                    if (j < 5 || d.uLL == null) continue;
                    for (int ph = 0; ph < 3; ph++) s[ph] += d.uLL[ph];
                    cnt++;
                }
                CalibratorsBasic.Vypni();
                if (cnt == 0 || s[0] <= 0 || s[1] <= 0 || s[2] <= 0)
                {
                    AdvancedMessageBox.Show("U LtoL: nejsou data", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    return;
                }
                t.kU1_op = (t.kU1_op == 0 ? 1f : t.kU1_op) * ULtL / (s[0] / cnt);
                t.kU2_op = (t.kU2_op == 0 ? 1f : t.kU2_op) * ULtL / (s[1] / cnt);
                t.kU3_op = (t.kU3_op == 0 ? 1f : t.kU3_op) * ULtL / (s[2] / cnt);
                if (uc.special != null && uc.special.d is UniversalConstants.TCalibSpecial.S_F4)
                    ((UniversalConstants.TCalibSpecial.S_F4)uc.special.d).SaveToFlash = 1;
                bool ok = devM.SetUniversalConstants(uc);
                AdvancedMessageBox.Show(string.Format("kU_op: {0} {1} {2} - {3}", t.kU1_op, t.kU2_op, t.kU3_op, ok ? "OK" : "zapis neuspesny"), null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion
    }

    /// <summary>
    /// Constants of the flex current probes of an F4 device: gain k and phase Fi [rad] of each input, index
    /// range * 4 + channel (range 0 high, 1 low). Read / written with the device's calibration read / write
    /// commands (get_calibration / set_calibration; assumed, no file gives them for these constants).
    /// </summary>
    public class FlexConstants : CMstructure
    {
        public float[] k = new float[8];
        public float[] Fi = new float[8];

        public FlexConstants()
        {
            for (int i = 0; i < k.Length; i++) k[i] = 1f;
        }

        public override void fromByteArray(ByteArray ba)
        {
            k = ba.read_floats_BE(8);
            Fi = ba.read_floats_BE(8);
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(64);
            for (int i = 0; i < 8; i++) ba.append_float_BE(k[i]);
            for (int i = 0; i < 8; i++) ba.append_float_BE(Fi[i]);
            return ba;
        }

        public override byte GetCMD()
        {
            return (byte)SmpDevice.SmpCommandTypes.get_calibration;
        }

        public override byte SetCMD()
        {
            return (byte)SmpDevice.SmpCommandTypes.set_calibration;
        }

        public override bool HasPin()
        {
            return true;
        }
    }
}
