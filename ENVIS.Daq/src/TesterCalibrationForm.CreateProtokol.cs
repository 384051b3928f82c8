/*
 * Runs on a BackgroundWorker thread and works through the list of calibration points, building the
 * calibration report one point at a time. For each point that passes the mode filter, it writes
 * the expected range to KRP.Report. Unless bINItoPDF is set, it then drives the selected
 * calibrator (Fluke or Meatest for harmonic points, CalibratorsBasic or cmk otherwise) to that
 * point. It then polls the device's actual data, scaled by the primary ratios, and logs each
 * reading until CheckMeasuredData accepts it, the user skips, or the worker is cancelled. State is
 * shared with the rest of the form through cmk, ReportList, devM, KRP, R1phase and bINItoPDF, and
 * the completion handler is attached only when the whole list finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.Calibrators;
using QUADETOR.GUILib;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
    {
        private void CreateProtokol2_DoWork(object sender, DoWorkEventArgs e)
        {
            // The calibrator family comes from the global calibrator type, so cmk.fluke and the
            // later Fluke/Meatest choice for harmonic points follow whatever is configured
            // globally, not this form.
            cmk.fluke = CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke;
            cmk.init = false;
            // Selection index 0 picks basic calibration, where points go straight to
            // CalibratorsBasic.SetValues; any other index builds Mpoint objects for cmk.Set.
            if (cPcalib.SelectedIndex == 0)
                cmk.basicCalib = true;
            else
                cmk.basicCalib = false;

            SmpActDataC d = new SmpActDataC(devM);
            d.configVersion = -1;

            // Tik is read once here, so every current sent to a calibrator uses the same divisor
            // even if Tik changes during the run.
            float d0 = Tik;

            // Both ratios start at 1 and stay at 1 in PDF mode, and also when devM.uni is not
            // null, so readings are then used unscaled.
            float Uprim = 1;
            float Iprim = 1;
            // This copies the reference, not the list, so LocalReport and ReportList are the same
            // List object.
            List<CprValues> LocalReport = ReportList;

            SmpInstallConfig smpi=null;
            if(!bINItoPDF)
                if (!devM.DeviceConnected.isDeviceType(EDeviceType.Smy_z))
                {
                    if (devM.uni == null)
                    {
                        // If the install config cannot be read, the report is stopped before any
                        // calibrator is touched, and no completion handler gets attached.
                        smpi = devM.GetData<SmpInstallConfig>();
                        if (smpi == null)
                        {
                            KRP.Report.Stop("Nemohu precist config");
                            return;
                        }

                        Uprim = smpi.MTNc;
                        Iprim = smpi.MTPc;
                        // For these two device types, the code leaves the voltage ratio at MTNc
                        // and the current ratio at 1.
                        if (devM.DeviceConnected.isDeviceType(EDeviceType.Sumy_z_alfa, EDeviceType.Sumy_z_alfaPro))
                        {
                            switch (smpi.MTP & 3)
                            {
                                case 0: Iprim = 10; break;
                                case 1: Iprim = 30; break;
                                case 2: Iprim = 100; break;
                                case 3: Iprim = 300; break;
                                default:
                                    Iprim = 10;
                                    break;
                            }
                            Uprim = smpi.MTNc;
                            Iprim = 1;
                        }

                        // These types are read unscaled, and one UpdateData is done here just to
                        // set ProtSondR from the first S_TI value times 10.
                        if (devM.DeviceConnected.isDeviceType(EDeviceType.Super_my, EDeviceType.Mys_my))
                        {
                            Uprim = 1;
                            Iprim = 1;
                            d.UpdateData();
                            ProtSondR = d.S_TI[0] * 10;
                        }
                        if (devM.DeviceConnected.isDeviceType(EDeviceType.Simo_me))
                        {
                            Uprim = 1;
                            Iprim = 1;
                        }
                        if (devM.DeviceConnected.isDeviceType(EDeviceType.Ii866))
                        {
                            Uprim = 1;
                            Iprim = 1;
                        }
                    }
                }
                else
                {
                    // Smy_z devices have no SmpInstallConfig, so one is built from SmyzConfig and
                    // its MTNc/MTPc give the ratios.
                    SmyzConfig sc=devM.GetData<SmyzConfig>();
                    smpi = new SmpInstallConfig();
                    smpi.MTN = (ushort)sc.Mtn;
                    smpi.MTNN = (ushort)sc.Mtn;
                    smpi.MTP = (ushort)sc.Mtp;
                    // The ushort cast drops bit 31 of Mtp, so that flag is moved into bit 15 by
                    // hand. For example, Mtp 0x80000005 becomes MTP 0x8005.
                    if ((sc.Mtp & 0x80000000) != 0) smpi.MTP |= 0x8000;
                    smpi.MTPN = (ushort)sc.Mtp;
                    if ((sc.Mtp & 0x80000000) != 0) smpi.MTPN |= 0x8000;
                    Uprim = smpi.MTNc;
                    Iprim = smpi.MTPc;
                }

            CprValues a = null;
            bool bMeasured;
            for (int i = 0; i < LocalReport.Count; i++)
            {
                a = LocalReport[i];

                // A point is processed when extended mode is on with a non-Fluke calibrator and
                // the phase selection is not 1. Otherwise only points with Nesym 0 that are not
                // Unb are processed. For example, in basic mode a point with Nesym 0.05 is
                // skipped, and so is every Unb point.
                if (!((!cmk.basicCalib && !cmk.fluke && cPphase.SelectedIndex != 1)
                    || (a.Val != CprValues.EVal.Unb && a.Nesym == 0.0F)))
                    continue;
                KRP.Report.AddAction(a.Akce);
                
                switch (a.Val)
                {
                    case CprValues.EVal.U:
                        // The expected value is shown as nominal: low - high. For example, U 230
                        // with LimitU 2.3 prints "230.00: 227.70 - 232.30 [V]".
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]", a.U, (a.U - a.LimitU), (a.U + a.LimitU)));
                        break;
                    case CprValues.EVal.I:
                        KRP.Report.AddInputValues(String.Format("{0:0.000}: {1:0.000} - {2:0.000} [A]", a.I, (a.I - a.LimitI), (a.I + a.LimitI)));
                        break;
                    case CprValues.EVal.UI:
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]", a.U, (a.U - a.LimitU), (a.U + a.LimitU)),
                            String.Format("{0:0.000}: {1:0.000} - {2:0.000} [A]", a.I, (a.I - a.LimitI), (a.I + a.LimitI)));
                        break;
                    case CprValues.EVal.Fi:
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [°]", a.Fi, (a.Fi - a.FItolAbs), (a.Fi + a.FItolAbs)));
                        break;
                    case CprValues.EVal.P:
                        // Expected active power is U·I·cos(Fi) with Fi in degrees, and the band
                        // reuses LimitI. For example, 230 V, 5 A and 60° gives 575.00.
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [W]",
                            (a.I * a.U * (float)Math.Cos(a.Fi / 180 * Math.PI)),
                            (a.I * a.U * (float)Math.Cos(a.Fi / 180 * Math.PI) - a.LimitI),
                            (a.I * a.U * (float)Math.Cos(a.Fi / 180 * Math.PI) + a.LimitI)));
                        break;
                    case CprValues.EVal.Q:
                        // Reactive power uses sin(-Fi), so a negative Fi gives a positive expected
                        // value. For example, Fi -90° with 230 V and 5 A gives 1150.00.
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [Var]",
                            (a.I * a.U * (float)Math.Sin(-a.Fi / 180 * Math.PI)),
                            (a.I * a.U * (float)Math.Sin(-a.Fi / 180 * Math.PI) - a.LimitI),
                            (a.I * a.U * (float)Math.Sin(-a.Fi / 180 * Math.PI) + a.LimitI)));
                        break;
                    case CprValues.EVal.Unb:
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [%]", a.UtolRel, (a.UtolRel - a.UtolAbs), (a.UtolRel + a.UtolAbs)));
                        break;
                    case CprValues.EVal.HarmU:
                        // Harmonic points expect one tenth of the nominal value, with a.Limit
                        // applied to that tenth. For example, U 230 is checked as 23.00 ±
                        // Limit(23).
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]", a.U / 10, (a.U / 10 - a.Limit(a.U / 10)), (a.U / 10 + a.Limit(a.U / 10))));
                        break;
                    case CprValues.EVal.HarmI:
                        KRP.Report.AddInputValues(String.Format("{0:0.00}: {1:0.00} - {2:0.00} [A]", a.I / 10, (a.I / 10 - a.Limit(a.I / 10)), (a.I / 10 + a.Limit(a.I / 10))));
                        break;
                }

                if (!bINItoPDF)
                {
                    #region Poskladani rozsahu kalibratoru
                    float U0 = a.U;
                    // Current and the Nesym tolerances are derived here, so U0 230 with Nesym 0.1
                    // gives Utol 23, and the Mpoint later receives 253 and 207 around 230.
                    float I0 = a.I / d0;
                    float Utol = U0 * a.Nesym;
                    float Itol = I0 * a.Nesym;
                    #endregion
                    if (a.Val == CprValues.EVal.HarmU || a.Val == CprValues.EVal.HarmI)
                    {
                        // Harmonic amplitudes are set to one tenth of the fundamental values.
                        float Uh0 = U0 / 10;
                        float Ih0 = I0 / 10;

                        if (cmk.fluke)
                        {
                            // The harmonic lists are static Fluke state, so they are cleared
                            // before each point to stop the previous point's harmonics from piling
                            // up.
                            FlukeKalibrator.ClearHarmonics();
                            FlukeKalibrator.Gvalues.Uh.Clear();
                            FlukeKalibrator.Gvalues.Ih.Clear();

                            // The voltage fundamental at U0 is always added, so even a
                            // current-harmonic point keeps its voltage output.
                            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, U0, 0));
                            if (a.Val == CprValues.EVal.HarmU)
                            {
                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(3, Uh0, 0));
                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(9, Uh0, 0));
                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(19, Uh0, 0));
                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(31, Uh0, 0));
                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(47, Uh0, 0));
                            }
                            if (a.Val == CprValues.EVal.HarmI)
                            {
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, Ih0, 0));
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(3, Ih0, 0));
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(9, Ih0, 0));
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(19, Ih0, 0));
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(31, Ih0, 0));
                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(47, Ih0, 0));
                            }
                            // The current range is set to twice the harmonic current amplitude,
                            // and SetHarmonics must follow SetRange and the list fill so the
                            // filled lists are what gets applied.
                            FlukeKalibrator.SetRange(U0, Ih0 * 2);
                            FlukeKalibrator.SetHarmonics();

                            // For a voltage-harmonic point the current output is switched off, so
                            // only the voltage waveform is applied.
                            if (a.Val == CprValues.EVal.HarmU)
                                FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
                            else
                                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                            FlukeKalibrator.SendCmd("OUTPut ON");

                            // This waits five seconds for the output and the meter reading to
                            // settle before polling starts.
                            Thread.Sleep(5000);
                        }
                        else
                        {
                            // Remote mode is requested first, before the following PHAR commands.
                            MeatestNewKalibrator.Comunicate("SYST:REM");
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1:ENAB ON");
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2:ENAB ON");
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3:ENAB ON");
                            if (a.Val == CprValues.EVal.HarmI)
                            {
                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB ON");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB ON");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB ON");
                            }
                            else
                            {
                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB OFF");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB OFF");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB OFF");
                            }
                            // Numbers are formatted with the invariant culture so a decimal comma
                            // from the local culture never reaches the command text. The three
                            // phases are set at 0, 120 and 240 degrees.
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1 " + U0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1:PHAS 0");
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2 " + U0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2:PHAS 120");
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3 " + U0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3:PHAS 240");
                            if (a.Val == CprValues.EVal.HarmI)
                            {
                                MeatestNewKalibrator.Comunicate("PHAR:CURR1 " + Ih0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:PHAS 0");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR2 " + Ih0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:PHAS 120");
                                MeatestNewKalibrator.Comunicate("PHAR:CURR3 " + Ih0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:PHAS 240");
                            }
                            if (a.Val == CprValues.EVal.HarmU)
                            {
                                // Only the 19th harmonic is set, to 10.0, on all three phases.
                                // This matches the harmonic index read back when the point is
                                // measured.
                                MeatestNewKalibrator.Comunicate("PHAR:VOLT1:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:VOLT2:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:VOLT3:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                            }
                            if (a.Val == CprValues.EVal.HarmI)
                            {
                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:HARM19 " + (10.0F).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                            }
                            MeatestNewKalibrator.Comunicate("OUTP:STAT ON");

                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        if (cmk.basicCalib)
                        {
                            // Basic mode sends the point directly, with current divided by Tik as
                            // in I0.
                            CalibratorsBasic.SetValues(a.F, a.U, a.I / d0, a.Fi);
                        }
                        else
                        {
                            // The arguments are frequency, then voltage nominal/high/low with
                            // phases 0/120/240, then current nominal/high/low with the same phases
                            // shifted by the point's Fi.
                            QUADETOR.GUILib.Calibration_EN_61557_12.Mpoint MeasPoint = new QUADETOR.GUILib.Calibration_EN_61557_12.Mpoint(a.F,
                            U0, U0 + Utol, U0 - Utol, 0,
                            120,
                                240,
                            I0, I0 + Itol, I0 - Itol, 0 + a.Fi,
                            120 + a.Fi,
                            240 + a.Fi);
                            cmk.Set(MeasPoint);
                        }

                        // This waits two seconds so the meter follows the new output before the
                        // first poll.
                        Thread.Sleep(2000);
                    }
                }

                bMeasured = false;
                // Points already flagged Measured still had the calibrator set above, but they
                // skip polling entirely.
                if (a.Measured)
                {
                    bMeasured = true;
                }

                while (!bMeasured)
                {
                    // Each poll re-reads the device, so scaling below applies to fresh raw values
                    // and is never applied twice.
                    d.UpdateData();

                    for (int ch = 0; ch < 3; ch++)
                    {
                        // Raw values are divided by the primary ratios and power by their product.
                        // For example, Uprim 100 and Iprim 5 divide pwr by 500.
                        d.uLN[ch] /= Uprim;
                        d.iL[ch] /= Iprim;
                        d.pwr[ch] /= (Uprim * Iprim);
                        d.var[ch] /= (Uprim * Iprim);

                        if (d.HsgU != null)
                        {
                            // The harmonics of phase ch are scaled, and the code assumes HsgI exists
                            // whenever HsgU does.
                            for (int l = 0; l < d.HsgU[ch].Length; l++)
                            {
                                d.HsgU[ch][l] /= Uprim;
                                d.HsgI[ch][l] /= Iprim;
                            }
                        }
                    }
                    // In single-phase mode phase 0 is copied to phases 1 and 2 after scaling, so
                    // checks and the report show identical values on all three.
                    if (R1phase)
                    {
                        d.uLN[1] = d.uLN[2] = d.uLN[0];
                        d.iL[1] = d.iL[2] = d.iL[0];
                        d.pwr[1] = d.pwr[2] = d.pwr[0];
                        d.var[1] = d.var[2] = d.var[0];

                        if (d.HsgU != null)
                        {
                            for (int l = 0; l < d.HsgU[0].Length; l++)
                            {
                                d.HsgU[1][l] = d.HsgU[2][l] = d.HsgU[0][l];
                                d.HsgI[1][l] = d.HsgI[2][l] = d.HsgI[0][l];
                            }
                        }
                    }

                    // The acceptance test decides whether polling stops. A failed check waits one
                    // second before the next read, while the reading is still logged below.
                    if (CheckMeasuredData(d, a))
                    {
                        bMeasured = true;
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }
                    // A skip request is consumed (reset) and ends polling for this point only,
                    // moving on to the next one.
                    if (KRP.SkipTask)
                    {
                        KRP.SkipTask = false;
                        bMeasured = true;
                    }

                    // The measured line is appended on every poll, including failed ones, so one
                    // point can produce several lines in the report.
                    switch (a.Val)
                    {
                        case CprValues.EVal.U:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.00} {1:0.00} {2:0.00} [V]", 
                                d.uLN[0], d.uLN[1], d.uLN[2]));
                            break;
                        case CprValues.EVal.I:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.000} {1:0.000} {2:0.000} [A]", 
                                d.iL[0], d.iL[1], d.iL[2]));
                            break;
                        case CprValues.EVal.UI:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.00} {1:0.00} {2:0.00} [V]",
                                d.uLN[0], d.uLN[1], d.uLN[2]));
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.000} {1:0.000} {2:0.000} [A]",
                                d.iL[0], d.iL[1], d.iL[2]));
                            break;
                        case CprValues.EVal.Fi:
                            // The angle is logged from a.ValuesFi, not from d, and converted from
                            // radians. For example, 0.5236 rad prints 30.000.
                            float tod=180.0F/(float)Math.PI;
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.000} {1:0.000} {2:0.000} [°]",
                                a.ValuesFi[0]*tod, a.ValuesFi[1] * tod, a.ValuesFi[2] * tod));
                            break;
                        case CprValues.EVal.P:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.00} {1:0.00} {2:0.00} [W]",
                                d.pwr[0], d.pwr[1], d.pwr[2]));
                            break;
                        case CprValues.EVal.Q:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.00} {1:0.00} {2:0.00} [var]",
                                d.var[0], d.var[1], d.var[2]));	
                            break;
                        case CprValues.EVal.Unb:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.00} [%]", d.unbU));
                            break;
                        case CprValues.EVal.HarmU:
                            // Element 18 of each phase's harmonic array is logged, so HsgU and
                            // HsgI must be non-null here with at least 19 entries per phase.
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.000} {1:0.000} {2:0.000} [V]",
                                d.HsgU[0][18], d.HsgU[1][18], d.HsgU[2][18]));
                            break;
                        case CprValues.EVal.HarmI:
                            KRP.Report.AddMeasuredValues(String.Format("{0:0.0000} {1:0.0000} {2:0.0000} [A]",
                                d.HsgI[0][18], d.HsgI[1][18], d.HsgI[2][18]));
                            break;
                    }

                    BackgroundWorker worker = sender as BackgroundWorker;
                    // Cancellation is checked only after a poll, so the calibrator keeps its
                    // output until then. Cancelling switches it off and stops the report even in
                    // PDF mode.
                    if (worker.CancellationPending)
                    {
                        CalibratorsBasic.Vypni();
                        KRP.Report.Stop("Protokol Prerusen");
                        return;
                    }
                }
            }
            KRP.Report.AddAction("Protokol Dokoncen");
            // In PDF mode no calibrator was driven, so it is switched off only after a real run.
            if(!bINItoPDF)
                CalibratorsBasic.Vypni();

            // The handler is attached only on normal completion, because the early-return paths
            // above never reach this point.
            ReportList = LocalReport;
            (sender as BackgroundWorker).RunWorkerCompleted += new
            RunWorkerCompletedEventHandler(TesterCalibrationForm_RunWorkerCompleted2);
        }
    }
}
