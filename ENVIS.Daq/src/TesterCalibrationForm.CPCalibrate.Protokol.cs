/*
 * Calibrates one meter against a list of test points, then writes its result files. The points
 * come from the input ini as CprValues objects. For each point the expected band is shown, device
 * 0 sets the calibrator, and every device polls its own meter until CheckMeasuredData accepts the
 * reading. The same list is then read again to choose the protocol tables, fill their rows and
 * save the PDF beside the results ini and the settings file. Shared state lives in
 * CalibrationForm, the static calibrator classes, devices.list and Stop. The report stage changes
 * the thread's UI culture and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Structures.Calibrators;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib;
using static QUADETOR.GUILib.Calibration_EN_61557_12;
using System.Windows.Forms;
using System.Globalization;
using ENVIS.Facade;
namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : DevExpress.XtraEditors.XtraForm
    {
        public partial class CPCalibrate
        {


            /// <summary>
            /// Runs the whole calibration sequence for one device. Every device on the bench runs
            /// this in parallel, and only the one with id 0 drives the calibrator. Afterwards it
            /// writes the results ini, the device settings file and the PDF protocol. Any exception
            /// ends the run; the outer catch switches the calibrator off and shows the error.
            /// </summary>
            public void Protokol(CDevices.DeviceItem it)
            {
                // Everything in the run, including the report stage, is inside this try. The
                // report stage has its own catch, so a failure while building the PDF shows a
                // message there and never reaches the calibrator shutdown in the outer catch.
                try
                {


                    // All device access below goes through dm. Its ident fields supply the names
                    // and file names, uni supplies the configuration values for the protocol
                    // header, and the constants object taken from it is saved with SaveToFile.
                    QUADETOR.Lib.DeviceManager dm = it.devM;

                    // The as cast leaves uc null when the returned constants object is not a
                    // UniversalConstants. The settings-file step later handles this by using the
                    // extension UNDEFINED instead of the type name, and it still passes the null
                    // uc to SaveToFile.
                    UniversalConstants uc = dm.GetUniversalConstants() as UniversalConstants;
                    // Only device 0 writes the shared log and controls the calibrator. Other
                    // devices only read their own meter, so the calibrator is never commanded
                    // twice for one point.
                    if (it.id == 0)
                    {
                        pt.Report("List");
                        // The printed list holds the Identifycation of every device in
                        // devices.list, in list order, not only device 0's. It is printed once per
                        // run because only device 0 enters this block.
                        for (int i = 0; i < devices.list.Count; i++)
                        {
                            pt.Report(devices.list[i].devM.ident.Identifycation.ToString());
                        }
                    }
                    // ReportLB and ReportRS take the device id as their first argument. Report,
                    // the plain call, is issued only inside it.id == 0 checks, so every per-device
                    // line goes through the id-taking calls.
                    pt.ReportLB(it.id, "Initialize");
                    // Rebuilds and fully reloads the configuration before measuring. The protocol
                    // header later reads ProjectVersion, SoftwareVersion and the Install values
                    // from it.
                    dm.uni = new UniversalConfigs(dm);
                    dm.uni.UpdateConfig(UniversalConfigs.EDataType.All);
                    // One SmpActDataC object serves the whole run. UpdateData is called on this
                    // same object for every poll of every point, and the scaling and phase-copy
                    // steps below then change its arrays before each check.
                    QUADETOR.Structures.SMP.SmpActDataC dataSmpAct = new QUADETOR.Structures.SMP.SmpActDataC(dm);
                    dataSmpAct.configVersion = -1;
                    // Tik is read once, so the divisor stays fixed for all points of this run. For
                    // example, a 5 A point with Tikuj = 10 makes the calibrator current 0.5 A,
                    // while the expected value shown and checked stays 5 A.
                    var Tikuj = this.pt.CalibrationForm.Tik;
                    float div1 = 1.0f, div2 = 1.0f;

                    // The point list comes from the input ini file. The same list objects collect
                    // the measured values and are reused for the report below.
                    List<CprValues> rlv = pt.CalibrationForm.ReadINIFile(pt.CalibrationForm.tRVstupni.Text);
                    CprValues rlvds = null;
                    // Points run strictly in the order ReadINIFile returned them. The report
                    // tables later walk the same list in the same order, so rows appear in file
                    // order within each table.
                    for (int cy = 0; cy < rlv.Count; cy++)
                    {
                        Wait(10 + cy, it);
                        rlvds = rlv[cy];
                        // A point runs when the calibrator in use is not basicCalib, not fluke and
                        // phase selection index 1 is not chosen. Otherwise it runs only if it is
                        // neither an unbalance point nor carries an asymmetry (Nesym). With those
                        // calibrators, unbalance and asymmetric points are therefore skipped
                        // entirely.
                        if ((pt.CalibrationForm.cmk.basicCalib == false && pt.CalibrationForm.cmk.fluke == false && pt.CalibrationForm.cPphase.SelectedIndex != 1) || (rlvds.Val != CprValues.EVal.Unb && rlvds.Nesym == 0.0f))
                        {
                            // Only device 0 issues the point's Akce text. Every device then gets
                            // its own expected-band line from the switch below, built from the
                            // same point data, so all devices show identical bands.
                            if (it.id == 0) pt.Report(rlvds.Akce);
                            // This switch only formats the nominal value and its band for display.
                            // The pass or fail decision is made by CheckMeasuredData in the
                            // polling loop, and a kind not listed here produces no band line.
                            switch (rlvds.Val)
                            {
                                case CprValues.EVal.U:
                                    // The band is the nominal value plus or minus LimitU. For
                                    // example, U = 230 and LimitU = 0.5 give "230.00: 229.50 -
                                    // 230.50 [V]".
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]", rlvds.U, rlvds.U - rlvds.LimitU, rlvds.U + rlvds.LimitU));
                                    break;
                                case CprValues.EVal.I:
                                    // Currents are shown with three decimals. For example, I = 5
                                    // and LimitI = 0.01 give "5.000: 4.990 - 5.010 [A]". This uses
                                    // the undivided I, not the calibrator current divided by
                                    // Tikuj.
                                    pt.ReportRS(it.id, string.Format("{0:0.000}: {1:0.000} - {2:0.000} [A]", rlvds.I, rlvds.I - rlvds.LimitI, rlvds.I + rlvds.LimitI));
                                    break;
                                case CprValues.EVal.UI:
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]", rlvds.U, rlvds.U - rlvds.LimitU, rlvds.U + rlvds.LimitU), string.Format("{0:0.000}: {1:0.000} - {2:0.000} [A]", rlvds.I, rlvds.I - rlvds.LimitI, rlvds.I + rlvds.LimitI));
                                    break;
                                case CprValues.EVal.Fi:
                                    // The angle band here uses FItolAbs. For example, Fi = 60 and
                                    // FItolAbs = 0.5 give "60.00: 59.50 - 60.50 [°]".
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [°]", rlvds.Fi, rlvds.Fi - rlvds.FItolAbs, rlvds.Fi + rlvds.FItolAbs));
                                    break;
                                case CprValues.EVal.P:
                                    // Nominal active power is U*I*cos(Fi), with Fi in degrees. For
                                    // example, 230 V, 5 A and 60° give 575 W. LimitI is used here
                                    // directly as the tolerance in watts.
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [W]", rlvds.I * rlvds.U * (float)Math.Cos(rlvds.Fi / 180.0 * Math.PI), rlvds.I * rlvds.U * (float)Math.Cos(rlvds.Fi / 180.0 * Math.PI) - rlvds.LimitI, rlvds.I * rlvds.U * (float)Math.Cos(rlvds.Fi / 180.0 * Math.PI) + rlvds.LimitI));
                                    break;
                                case CprValues.EVal.Q:
                                    // Reactive power uses sin(-Fi), so a positive angle gives
                                    // negative var. For example, 230 V, 5 A and 30° give -575 var.
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [Var]", rlvds.I * rlvds.U * (float)Math.Sin(-rlvds.Fi / 180.0 * Math.PI), rlvds.I * rlvds.U * (float)Math.Sin(-rlvds.Fi / 180.0 * Math.PI) - rlvds.LimitI, rlvds.I * rlvds.U * (float)Math.Sin(-rlvds.Fi / 180.0 * Math.PI) + rlvds.LimitI));
                                    break;
                                case CprValues.EVal.Unb:
                                    // For unbalance points, UtolRel holds the nominal percentage
                                    // and UtolAbs its absolute tolerance.
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [%]", rlvds.UtolRel, rlvds.UtolRel - rlvds.UtolAbs, rlvds.UtolRel + rlvds.UtolAbs));
                                    break;
                                case CprValues.EVal.HarmU: //Harmonics U
                                    // The harmonic amplitude is one tenth of the point voltage.
                                    // For example, U = 230 gives 23 V nominal with a Limit(23)
                                    // band.
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [V]",rlvds.U/10.0f,(rlvds.U/10.0f)-rlvds.Limit(rlvds.U/10.0f),(rlvds.U/10.0f)+rlvds.Limit(rlvds.U/10.0f)));
                                    break;
                                case CprValues.EVal.HarmI: //Harmonics I
                                    // The current harmonic follows the same rule as the voltage
                                    // one: one tenth of I, with a Limit band around it. For
                                    // example, I = 5 gives 0.5 A nominal with a Limit(0.5) band.
                                    pt.ReportRS(it.id, string.Format("{0:0.00}: {1:0.00} - {2:0.00} [A]", rlvds.I/10.0f, (rlvds.I/10.0f) - rlvds.Limit(rlvds.I / 10.0f), (rlvds.I/10.0f) + rlvds.Limit(rlvds.I / 10.0f)));
                                    break;
                            }


                            // In ini-to-PDF mode this whole block is skipped, so nothing is sent
                            // to any calibrator and Tikuj is not applied. The polling loop below
                            // still runs for the point unless it is flagged Measured.
                            if (pt.CalibrationForm.bINItoPDF == false)
                            {
                                // The voltage is set unchanged. Only the current is divided by
                                // Tikuj, so uerr and ierr scale from different bases.
                                float u = rlvds.U;
                                // The calibrator current is the nominal current divided by the
                                // form's Tik factor. The meter is still checked against the
                                // undivided nominal value.
                                float i = rlvds.I / Tikuj;
                                // Asymmetry is applied as a fraction of the set value. For
                                // example, u = 230 and Nesym = 0.02 give uerr = 4.6, so the phases
                                // are set to 234.6, 230 and 225.4 V.
                                float uerr = u * rlvds.Nesym;
                                // For example, i = 2.5 and Nesym = 0.02 give ierr = 0.05, so the
                                // three currents become 2.5, 2.55 and 2.45 A in the Mpoint
                                // argument order. With Nesym = 0 both errors are 0 and all phases
                                // are equal.
                                float ierr = i * rlvds.Nesym;
                                // Harmonic points take a separate path that programs harmonic
                                // content. Every other kind goes either to
                                // CalibratorsBasic.SetValues or to an Mpoint in the else branch.
                                if (rlvds.Val == CprValues.EVal.HarmU || rlvds.Val == CprValues.EVal.HarmI) //Harmonics
                                {
                                    // Uh and Ih are one tenth of u and of the already divided i.
                                    // For example, u = 230 gives Uh = 23, and i = 2.5 gives Ih =
                                    // 0.25.
                                    float Uh = u / 10f;
                                    float Ih = i / 10f;

                                    // Every device, not only device 0, calls Wait(1, it) before
                                    // the calibrator block and Wait(100, it) after it, in both
                                    // this harmonic branch and the plain branch.
                                    Wait(1, it);
                                    if (it.id == 0)
                                    {
                                        // Only the fluke flag picks the calibrator class in this
                                        // branch. basicCalib is not checked here, so a harmonic
                                        // point that runs with fluke clear always goes to
                                        // MeatestNewKalibrator.
                                        if (pt.CalibrationForm.cmk.fluke)
                                        {
                                            // Clears the harmonic lists before each point.
                                            // Otherwise harmonics from the previous point would be
                                            // sent again.
                                            FlukeKalibrator.ClearHarmonics();
                                            FlukeKalibrator.Gvalues.Uh.Clear();
                                            FlukeKalibrator.Gvalues.Ih.Clear();

                                            // The fundamental voltage always goes first. Harmonic
                                            // orders 3, 9, 19, 31 and 47 follow in this order, and
                                            // the report maps columns 0..4 to these same orders.
                                            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, u, 0));

                                            if (rlvds.Val == CprValues.EVal.HarmU)//Priprava-U
                                            {
                                                // Each voltage order gets the same amplitude Uh with
                                                // phase 0. For example, u = 230 adds 23 V at orders
                                                // 3, 9, 19, 31 and 47.
                                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(3, Uh, 0));
                                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(9, Uh, 0));
                                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(19, Uh, 0));
                                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(31, Uh, 0));
                                                FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(47, Uh, 0));
                                            }

                                            if (rlvds.Val == CprValues.EVal.HarmI)//Priprava-I
                                            {
                                                // For current-harmonic points Uh keeps only the
                                                // fundamental, at the full u. The Ih list gets Ih
                                                // for the fundamental and for every order alike, so
                                                // with i = 5 all six entries are 0.5 A.
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, Ih, 0));
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(3, Ih, 0));
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(9, Ih, 0));
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(19, Ih, 0));
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(31, Ih, 0));
                                                FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(47, Ih, 0));
                                            }


                                            // The current range is set to twice the harmonic
                                            // amplitude, which leaves headroom above the harmonic
                                            // current.
                                            FlukeKalibrator.SetRange(u, Ih * 2);
                                            // SetHarmonics runs only after both lists are filled
                                            // and the range is set. The current output is then
                                            // switched per kind, and OUTPut ON comes last, so the
                                            // output starts only once all values are in place.
                                            FlukeKalibrator.SetHarmonics();
                                            if (rlvds.Val == CprValues.EVal.HarmU)
                                            {
                                                // Current output is switched off for
                                                // voltage-harmonic points, so only the voltage
                                                // waveform is checked.
                                                FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
                                            }
                                            else
                                            {
                                                // Current-harmonic points keep the current output
                                                // on, so the Ih list built above reaches the meter.
                                                FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
                                            }
                                            FlukeKalibrator.SendCmd("OUTPut ON");
                                            // Gives the calibrator output 5 s to settle before the
                                            // meter is read.
                                            Thread.Sleep(5000);
                                        }
                                        else
                                        {
                                            MeatestNewKalibrator.Comunicate("SYST:REM");
                                            // SYST:REM is the first command sent. Voltage harmonic
                                            // content is then enabled on all three phases for both
                                            // harmonic kinds, because the voltage carries the
                                            // fundamental in either case.
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1:ENAB ON");
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2:ENAB ON");
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3:ENAB ON");


                                            if (rlvds.Val == CprValues.EVal.HarmI)
                                            {
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB ON");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB ON");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB ON");

                                            }
                                            else
                                            {
                                                // For HarmU points the current harmonics are
                                                // disabled on all three phases. Only HarmI points
                                                // enable them above.
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:ENAB OFF");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:ENAB OFF");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:ENAB OFF");

                                            }

                                            // Invariant formatting keeps a dot as the decimal
                                            // separator. A comma under the cs-CZ culture would not
                                            // parse as a SCPI number.
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1 " + u.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT1:PHAS 0");
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2 " + u.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                            // The three phases are set 120° apart so they form a
                                            // symmetric three-phase system.
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT2:PHAS 120");
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3 " + u.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                            MeatestNewKalibrator.Comunicate("PHAR:VOLT3:PHAS 240");
                                            if (rlvds.Val == CprValues.EVal.HarmI)
                                            {
                                                // Here the current amplitude itself is Ih, one tenth
                                                // of i, on each phase at 0, 120 and 240°. For
                                                // example, i = 5 gives 0.5 A per phase. HarmU points
                                                // set no current amplitude at all.
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR1 " + Ih.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:PHAS 0");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR2 " + Ih.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:PHAS 120");
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR3 " + Ih.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:PHAS 240");
                                            }

                                            if (rlvds.Val == CprValues.EVal.HarmU)
                                            {
                                                // In this branch, only the 19th harmonic is set, at
                                                // 10 on each phase. The report therefore shows only
                                                // column 2 with the label "19" for non-fluke runs.
                                                MeatestNewKalibrator.Comunicate("PHAR:VOLT1:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:VOLT2:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:VOLT3:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                            }
                                            if (rlvds.Val == CprValues.EVal.HarmI)
                                            {
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR1:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR2:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                                MeatestNewKalibrator.Comunicate("PHAR:CURR3:HARM19 " + 10.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                                            }

                                            // The output is switched on only after every
                                            // amplitude, phase and harmonic command has been sent.
                                            // The following 5 s sleep matches the settling time of
                                            // the fluke path.
                                            MeatestNewKalibrator.Comunicate("OUTP:STAT ON");

                                            Thread.Sleep(5000);
                                        }
                                    }

                                    Wait(100, it);
                                }
                                else
                                {
                                    Wait(1, it);
                                    if (it.id == 0)
                                    {
                                        // basicCalib is checked only here, in the plain branch.
                                        // Harmonic points never reach CalibratorsBasic.SetValues.
                                        if (pt.CalibrationForm.cmk.basicCalib)
                                        {
                                            // basicCalib receives a single symmetric point and
                                            // ignores the asymmetry in uerr/ierr.
                                            CalibratorsBasic.SetValues(rlvds.F, rlvds.U, rlvds.I / Tikuj, rlvds.Fi);
                                        }
                                        else
                                        {

                                            // The phase angle is added on top of the 0/120/240°
                                            // phase positions, so every current keeps the same
                                            // shift relative to its voltage.
                                            Mpoint mp = new Mpoint(rlvds.F, u, u + uerr, u - uerr, 0, 120, 240, i, i + ierr, i - ierr, 0 + rlvds.Fi, 120 + rlvds.Fi, 240 + rlvds.Fi);
                                            // cmk.Set receives all three phases at once. For
                                            // example, F = 50, u = 230, uerr = 4.6, i = 2.5, ierr
                                            // = 0.05 and Fi = 30 give voltages 230, 234.6 and
                                            // 225.4 at 0, 120 and 240°, and currents 2.5, 2.55 and
                                            // 2.45 at 30, 150 and 270°.
                                            pt.CalibrationForm.cmk.Set(mp);
                                        }
                                        // Gives the output 2 s to settle before the first reading.
                                        Thread.Sleep(2000);
                                    }
                                    Wait(100, it);
                                }
                            }
                            // acceptdata is reset for every point, so a previous point's
                            // acceptance never carries over to the next one.
                            bool acceptdata = false;
                            // Points already flagged as Measured skip the reading loop.
                            if (rlvds.Measured)
                            {
                                acceptdata = true;
                            }

                            // Polls the meter until CheckMeasuredData accepts the reading, pausing
                            // 1 s between tries. The only other way out is Stop, so a value that
                            // never enters tolerance keeps this loop running.
                            while (acceptdata != true)
                            {
                                // Each pass takes a fresh reading before scaling and checking, so
                                // a rejected reading is never checked a second time.
                                dataSmpAct.UpdateData();
                                for (int r = 0; r < 3; r++)
                                {
                                    dataSmpAct.uLN[r] /= div1;
                                    dataSmpAct.iL[r] /= div2;

                                    // Power scales by the product of both divisors because it is
                                    // the product of a voltage and a current.
                                    dataSmpAct.pwr[r] /= div1 * div2;
                                    dataSmpAct.var[r] /= div1 * div2;

                                    if (dataSmpAct.HsgU != null)
                                    {
                                        // HsgI is indexed with the length of HsgU and assumed
                                        // non-null whenever HsgU is.
                                        for (int m = 0; m < dataSmpAct.HsgU[0].Length; m++)
                                        {
                                            dataSmpAct.HsgU[0][m] /= div1;
                                            dataSmpAct.HsgI[0][m] /= div2;
                                        }
                                    }
                                }
                                // In single-phase mode, phase 1 is copied to phases 2 and 3. The
                                // three-phase check then sees three equal phases.
                                if (pt.CalibrationForm.R1phase)
                                {

                                    // The chained assignment runs right to left: uLN[1] takes
                                    // uLN[0], then uLN[2] takes that value. All three phases end
                                    // equal to phase 1's reading.
                                    dataSmpAct.uLN[0 + 2] = dataSmpAct.uLN[0 + 1] = dataSmpAct.uLN[0];
                                    dataSmpAct.iL[0 + 2] = dataSmpAct.iL[0 + 1] = dataSmpAct.iL[0];

                                    dataSmpAct.pwr[0 + 2] = dataSmpAct.pwr[0 + 1] = dataSmpAct.pwr[0];
                                    dataSmpAct.var[0 + 2] = dataSmpAct.var[0 + 1] = dataSmpAct.var[0];

                                    if (dataSmpAct.HsgU != null)
                                    {
                                        for (int m = 0; m < dataSmpAct.HsgU[0].Length; m++)
                                        {
                                            // The harmonic spectra are copied element by element
                                            // for every order, so the index 18 display below shows
                                            // the same value in all three columns.
                                            dataSmpAct.HsgU[0 + 2][m] = dataSmpAct.HsgU[0 + 1][m] = dataSmpAct.HsgU[0][m];
                                            dataSmpAct.HsgI[0 + 2][m] = dataSmpAct.HsgI[0 + 1][m] = dataSmpAct.HsgI[0][m];
                                        }
                                    }

                                }


                                // CheckMeasuredData gets the scaled and, in single-phase mode,
                                // copied data together with the point. The report later reads
                                // ValuesU, ValuesI, ValuesFi and ValuesH from these same CprValues
                                // objects, and this loop writes none of them directly.
                                if (pt.CalibrationForm.CheckMeasuredData(dataSmpAct, rlvds))
                                {
                                    acceptdata = true;
                                }
                                else
                                {
                                    // The 1 s pause happens only after a rejection. An accepted
                                    // reading leads straight to the display and then to the next
                                    // point.
                                    Thread.Sleep(1000);
                                }

                                // The display comes after the check, so the last line shown for a
                                // point is the reading that was accepted. Rejected readings are
                                // shown too, once per try.
                                switch (rlvds.Val)
                                {
                                    case CprValues.EVal.U:
                                        pt.ReportLB(it.id, string.Format("{0:0.00} {1:0.00} {2:0.00} [V]", dataSmpAct.uLN[0], dataSmpAct.uLN[1], dataSmpAct.uLN[2]));
                                        break;
                                    case CprValues.EVal.I:
                                        pt.ReportLB(it.id, string.Format("{0:0.000} {1:0.000} {2:0.000} [A]", dataSmpAct.iL[0], dataSmpAct.iL[1], dataSmpAct.iL[2]));
                                        break;
                                    case CprValues.EVal.UI:
                                        pt.ReportLB(it.id, string.Format("{0:0.00} {1:0.00} {2:0.00} [V]", dataSmpAct.uLN[0], dataSmpAct.uLN[1], dataSmpAct.uLN[2]));
                                        pt.ReportLB(it.id, string.Format("{0:0.000} {1:0.000} {2:0.000} [A]", dataSmpAct.iL[0], dataSmpAct.iL[1], dataSmpAct.iL[2]));
                                        break;
                                    case CprValues.EVal.Fi:
                                        // krad converts radians to degrees, about 57.296 per
                                        // radian. For example, a stored 1.0472 shows as 60.000 °.
                                        // This case reads the point's ValuesFi, not dataSmpAct.
                                        float krad = (float)(180.0 / Math.PI);
                                        // ValuesFi is kept in radians and converted to degrees
                                        // only for display.
                                        pt.ReportLB(it.id, string.Format("{0:0.000} {1:0.000} {2:0.000} [°]", rlvds.ValuesFi[0] * krad, rlvds.ValuesFi[1] * krad, rlvds.ValuesFi[2] * krad));
                                        break;
                                    case CprValues.EVal.P:
                                        pt.ReportLB(it.id, string.Format("{0:0.00} {1:0.00} {2:0.00} [W]", dataSmpAct.pwr[0], dataSmpAct.pwr[1], dataSmpAct.pwr[2]));
                                        break;
                                    case CprValues.EVal.Q:
                                        pt.ReportLB(it.id, string.Format("{0:0.00} {1:0.00} {2:0.00} [var]", dataSmpAct.var[0], dataSmpAct.var[1], dataSmpAct.var[2]));
                                        break;
                                    case CprValues.EVal.Unb:
                                        // Unbalance is a single figure, not three phase values, so
                                        // only unbU is shown.
                                        pt.ReportLB(it.id, string.Format("{0:0.00} [%]", dataSmpAct.unbU));
                                        break;
                                    case CprValues.EVal.HarmU:
                                        // Index 18 is the 19th harmonic, counting the fundamental
                                        // as index 0. This matches the order set on the calibrator
                                        // above.
                                        pt.ReportLB(it.id, string.Format("{0:0.000} {1:0.000} {2:0.000} [V]", dataSmpAct.HsgU[0][18], dataSmpAct.HsgU[1][18], dataSmpAct.HsgU[2][18]));
                                        break;
                                    case CprValues.EVal.HarmI:
                                        // Harmonic currents are shown with four decimals against
                                        // three for voltages, since their amplitudes are one tenth
                                        // of the point current.
                                        pt.ReportLB(it.id, string.Format("{0:0.0000} {1:0.0000} {2:0.0000} [A]", dataSmpAct.HsgI[0][18], dataSmpAct.HsgI[1][18], dataSmpAct.HsgI[2][18]));
                                        break;
                                }


                                // Stop is checked only after each reading, so a waiting Sleep
                                // finishes first. Only device 0 switches the calibrator off, and
                                // no files are written on abort.
                                if (Stop == true)
                                {
                                    if (it.id == 0)
                                    {
                                        CalibratorsBasic.Vypni();
                                        pt.Report("Protokol Prerusen");
                                    }
                                    // The early return happens before the UI culture is changed,
                                    // so there is nothing to restore, and no ini, settings or PDF
                                    // file is written.
                                    return;
                                }
                            }
                        }
                    }
                    // Reached only when every point has finished. Hardware is switched off only
                    // when it was actually driven, that is, not in ini-to-PDF mode.
                    Wait(5, it);
                    if (it.id == 0) pt.Report("Protokol Dokoncen");
                    if (it.id == 0 && pt.CalibrationForm.bINItoPDF == false)
                    {
                        CalibratorsBasic.Vypni();
                    }

                    // This is the same list, not a copy, so the values measured above are what
                    // gets reported.
                    List<CprValues> rlvd = rlv;

                    // The UI culture selects the language of the resource strings in the protocol.
                    // It is restored after the inner try even when report creation fails, because
                    // that catch does not rethrow.
                    CultureInfo currentCult = Thread.CurrentThread.CurrentUICulture;
                    try
                    {
                        // Index 1 selects Czech. Any other index, including -1 when nothing is
                        // selected, selects English.
                        if (pt.CalibrationForm.cProtokolJazyk.SelectedIndex == 1)
                        {
                            // Only the UI culture is switched. Number formatting in the ToString
                            // calls below, such as Fnom, Unom, Pnom and the PF labels, still
                            // follows the thread's CurrentCulture.
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("cs-CZ");
                        }
                        else
                        {
                            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                        }

                        string stand0;
                        // stand0 names the reference calibrator in the ini and the protocol
                        // header. It is chosen from CalibratorsBasic.Globls.TypKalibratoru, not
                        // from the fluke or basicCalib flags used while measuring, and any type
                        // not listed falls into the last branch.
                        if (CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.Fluke) stand0 = "Fluke 6100A, SN: 984958191";
                        else if (CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.MET) stand0 = "Meatest M133";
                        else if (CalibratorsBasic.Globls.TypKalibratoru == CalibratorsBasic.ETyp_Kalibratoru.MET_133C) stand0 = "Meatest M133C, SN: 557101";
                        else stand0 = "MEATEST M-140, SN: 410501";

                        string stand = ((dm.ident.SoftwareVersion >> 14) == 0) ? ("0.9.0.") : ("1.0.0.");
                        // Devices of type ED_i010MC01_MasterHmi always get the "1.0.0." prefix,
                        // whatever their version bits hold.
                        if (dm.DeviceConnected.isDeviceType(EDeviceType.ED_i010MC01_MasterHmi))
                            stand = ("1.0.0.");
                        string calibname = string.Format("{0}; SN: {1}; FW: {2}", dm.ident.IdentifyStringL, dm.ident.DeviceNo, stand + (dm.ident.SoftwareVersion & 0x3fff).ToString());
                        // When configs are loaded, the firmware string comes from them instead and
                        // overrides the value built from the ident bits.
                        if (dm.uni != null)
                        {
                            // The configs give the firmware as ProjectVersion and SoftwareVersion
                            // joined by a dot. For example, "1.2" and 34 give "1.2.34". When both
                            // keys are missing, the defaults give "0.0".
                            calibname = string.Format("{0}; SN: {1}; FW: {2}", dm.ident.IdentifyStringL, dm.ident.DeviceNo, dm.uni.GetValue<string>(1, "ProjectVersion", "0") + "." + dm.uni.GetValue<int>(1, "SoftwareVersion", 0).ToString());
                        }
                        // Both the spaced and unspaced spellings are replaced, because the
                        // identify string may contain either.
                        if (pt.CalibrationForm.cbRChorvatsko.Checked)//Specialni protokol v chorvatstine
                        {
                            calibname = calibname.Replace("PA144", "ALVETEC-A");
                            calibname = calibname.Replace("PA 144", "ALVETEC-A");
                            // None of the replacement texts contains a search text, so the order
                            // of these four Replace calls does not change the result.
                            calibname = calibname.Replace("SMC144", "ALVETEC-B");
                            calibname = calibname.Replace("SMC 144", "ALVETEC-B");
                        }

                        // Each flag decides whether one table appears in the protocol, and each is
                        // set by the scans below. uerrdone is reused by both the voltage and the
                        // current tables as an "already listed" marker, and RoundS carries the
                        // number format for each row.
                        bool vyskytujese_u = false;
                        bool vyskytujese_i = false;
                        bool vyskytujese_fi = false;
                        bool vyskytujese_unb = false;
                        bool vyskytujese_p = false;
                        bool vyskytujese_q = false;
                        bool vyskytujese_HU = false;
                        bool vyskytujese_HI = false;
                        bool uerrdone;
                        string RoundS = "0.00";
                        bool unbincalib = false;
                        // For these calibrators, unbalance points were never measured, so no
                        // unbalance table is produced for them.
                        if (pt.CalibrationForm.cmk.basicCalib || pt.CalibrationForm.cmk.fluke || pt.CalibrationForm.cPphase.SelectedIndex == 1)
                            unbincalib = true;

                        // Tables are created only for kinds that have a point with U > 0. Current
                        // tables instead require I > 0.
                        for (int i = 0; i < rlvd.Count; i++)
                        {
                            if (rlvd[i].U > 0)
                            {
                                if (rlvd[i].Val == CprValues.EVal.U || rlvd[i].Val == CprValues.EVal.UI)
                                    vyskytujese_u = true;
                                if (rlvd[i].Val == CprValues.EVal.P)
                                    vyskytujese_p = true;
                                if (rlvd[i].Val == CprValues.EVal.Q)
                                    vyskytujese_q = true;
                                if (rlvd[i].Val == CprValues.EVal.HarmU)
                                    vyskytujese_HU = true;
                                if (rlvd[i].Val == CprValues.EVal.HarmI)
                                    vyskytujese_HI = true;
                                // Unbalance points can raise their flag only when unbincalib is
                                // false, which keeps the table out exactly in the modes where the
                                // measuring loop skipped those points.
                                if ((unbincalib==false) && (rlvd[i].Val == CprValues.EVal.Unb))
                                    vyskytujese_unb = true;
                            }
                        }
                        
                        // This scan depends only on I > 0, so a current table can appear even when
                        // the point's U is 0. The voltage-based flags above cannot.
                        for (int k = 0; k < rlvd.Count; k++)
                        {
                            if (rlvd[k].Val == CprValues.EVal.I || rlvd[k].Val == CprValues.EVal.UI)
                            {
                                if (rlvd[k].I > 0)
                                {
                                    vyskytujese_i = true;
                                }
                            }
                        }
                        


                        // Files are named by serial number and device type, inside a folder per
                        // device type. GetUniqueFileName gives each extension its own non-clashing
                        // name.
                        string prefixname = dm.ident.DeviceNo.ToString() + "_" + dm.ident.Identifycation.GetDeviceTypeString(true);
                        // tc is the output folder from tRVystupni, joined with a backslash to the
                        // device type string passed through CorrectFileName with '_'.
                        string tc = this.pt.CalibrationForm.tRVystupni.Text + "\\" + QUADETORConvert.CorrectFileName(dm.ident.Identifycation.GetDeviceTypeString(true), '_');
                        // ext is reused for every file. Each GetUniqueFileName call comes right
                        // before the file it names is written, so each extension gets its own name
                        // check.
                        string ext = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(tc, prefixname, "ini");
                        MeasProtocol mpp = null;
                        // Normal mode first saves the results ini and the device settings, then
                        // builds the header from live data. In ini-to-PDF mode, the header comes
                        // from the loaded ini and no device data is saved.
                        if (pt.CalibrationForm.bINItoPDF == false)
                        {
                            // DateTime.Now is read separately here and for the MeasProtocol below,
                            // so the ini and PDF timestamps can differ by the time the ini and
                            // settings saves take.
                            pt.CalibrationForm.CreateINIFile(ext, rlvd, calibname, DateTime.Now, this.pt.CalibrationForm.tRTeplota.Text, stand0, this.pt.CalibrationForm.tRMeril.Text);
                            // The settings file takes the constants' type name as its extension,
                            // or UNDEFINED when none is available.
                            ext = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(tc, prefixname, uc == null ? "UNDEFINED" : uc.GetType().Name);
                            pt.CalibrationForm.SaveToFile(dm, uc, ext);



                            ext = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(tc, prefixname, "pdf");

                            mpp = new MeasProtocol(calibname, DateTime.Now, this.pt.CalibrationForm.tRTeplota.Text, stand0, this.pt.CalibrationForm.tRMeril.Text);

                            if (dm.uni != null)
                            {
                                // ic is the index of the Install config, and all the header values
                                // below are read from it. Missing keys fall back to 50 Hz, 230 V
                                // and 1000 W.
                                int ic = dm.uni.GetConfIC("Install");
                                mpp.Info2 = true;
                                // With the defaults, Fnom becomes "50 Hz" and Unom becomes "230
                                // V". The numbers use the thread's CurrentCulture, which the UI
                                // culture switch above does not change.
                                mpp.Fnom = dm.uni.GetValue<float>(ic, "Fnom", 50).ToString() + " Hz";
                                mpp.Unom = dm.uni.GetValue<float>(ic, "Unom", 230).ToString() + " V";
                                // Pnom is stored in watts and shown in kilowatts. For example,
                                // 1000 becomes "1 KW".
                                mpp.Pnom = ((dm.uni.GetValue<float>(ic, "Pnom", 1000)) / (1000.0f)).ToString() + " KW";
                                // Unknown connection type codes fall back to "3Y".
                                switch (dm.uni.GetValue<int>(ic, "cType", 0))
                                {
                                    case 0:
                                        mpp.ConT = "1Y";
                                        break;
                                    case 1:
                                        mpp.ConT = "2Y";
                                        break;
                                    case 2:
                                        mpp.ConT = "3Y";
                                        break;
                                    case 3:
                                        mpp.ConT = "3D";
                                        break;
                                    case 4:
                                        mpp.ConT = "3A";
                                        break;
                                    case 5:
                                        mpp.ConT = "4Y";
                                        break;
                                    default:
                                        mpp.ConT = "3Y";
                                        break;
                                }

                            }
                        }
                        else
                        {
                            ext = QUADETOR.Lib.Zapamatuj.GetUniqueFileName(tc, prefixname, "pdf");
                            // In this mode the header fields come from dataini, the ini loaded
                            // earlier, and Info2, Fnom, Unom, Pnom and ConT are not set. Only a
                            // PDF name is taken, so no ini or settings file is written.
                            mpp = new MeasProtocol(pt.CalibrationForm.dataini.MeasureName, pt.CalibrationForm.dataini.Time, pt.CalibrationForm.dataini.Temperature, pt.CalibrationForm.dataini.CalibratorName, pt.CalibrationForm.dataini.WorkerName);
                        }

                        if (vyskytujese_u == true)
                        {
                            // The table titles that come from resources follow the UI culture
                            // chosen above. The unbalance and harmonic titles are fixed English
                            // strings.
                            MPTableVals tb = mpp.AddValTable(Resources.GlobalTR.Voltage + " [V]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.U || rlvd[i].Val == CprValues.EVal.UI)
                                {
                                    if (rlvd[i].U > 0)
                                    {
                                        uerrdone = false;
                                        
                                        // In calibrator modes that skip asymmetric points,
                                        // asymmetric rows are left out because they were never
                                        // measured.
                                        if (unbincalib && rlvd[i].Nesym > 0)
                                        {
                                            uerrdone = true;
                                        }

                                        // Only the first point of each nominal voltage is listed,
                                        // so repeated voltages (for example, UI points at several
                                        // currents) are not duplicated.
                                        for (int j = 0; j < i; j++)
                                        {
                                            if (rlvd[j].Val == CprValues.EVal.U || rlvd[j].Val == CprValues.EVal.UI)
                                            {
                                                if (rlvd[j].U == rlvd[i].U)
                                                {
                                                    uerrdone = true;
                                                }
                                            }
                                        }
                                        if (uerrdone == false)
                                        {
                                            if (pt.CalibrationForm.R1phase)
                                            {
                                                // In single-phase mode the second and third measured
                                                // columns are NaN. For example, U = 230 and LimitU =
                                                // 0.5 give a row with limits 229.5 and 230.5 in
                                                // "0.00" format, and the last argument marks the row
                                                // as asymmetric when Nesym > 0.
                                                tb.rows.Add(new MPTableRow("", rlvd[i].U, rlvd[i].ValuesU[0], float.NaN, float.NaN, rlvd[i].U - rlvd[i].LimitU, rlvd[i].U + rlvd[i].LimitU, "0.00", rlvd[i].Nesym > 0));
                                            }
                                            else
                                            {
                                                tb.rows.Add(new MPTableRow("", rlvd[i].U, rlvd[i].ValuesU[0], rlvd[i].ValuesU[1], rlvd[i].ValuesU[2], rlvd[i].U - rlvd[i].LimitU, rlvd[i].U + rlvd[i].LimitU, "0.00", rlvd[i].Nesym > 0));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (vyskytujese_unb == true)
                        {
                            MPTableVals tb = mpp.AddValTable("Unbalance [%]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.Unb)
                                {
                                    // Unbalance rows always have one measured column, ValuesU[0],
                                    // whatever R1phase is. For example, UtolRel = 2 and UtolAbs =
                                    // 0.2 give limits 1.8 and 2.2.
                                    tb.rows.Add(new MPTableRow("", rlvd[i].UtolRel, rlvd[i].ValuesU[0], float.NaN, float.NaN, rlvd[i].UtolRel - rlvd[i].UtolAbs, rlvd[i].UtolRel + rlvd[i].UtolAbs, "0.00", rlvd[i].Nesym > 0));
                                }
                            }
                        }

                        if (vyskytujese_i == true)
                        {
                            MPTableVals tb = mpp.AddValTable(Resources.GlobalTR.Current_EL + " [A]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.I || rlvd[i].Val == CprValues.EVal.UI)
                                {
                                    if (rlvd[i].I > 0)
                                    {
                                        {
                                            uerrdone = false;
                                            for (int j = 0; j < i; j++)
                                            {
                                                if (rlvd[j].Val == CprValues.EVal.I || rlvd[j].Val == CprValues.EVal.UI)
                                                {
                                                    // Duplicates are matched by exact float equality, so
                                                    // 5 and 5.0 count as the same current, but 5 and
                                                    // 5.0001 give two rows.
                                                    if (rlvd[j].I == rlvd[i].I)
                                                    {
                                                        uerrdone = true;
                                                    }
                                                }
                                            }
                                            if (uerrdone == false)
                                            {
                                                // Decimals shrink as the current grows. For example,
                                                // 5 A uses "0.0000", 50 A "0.000", 500 A "0.00" and
                                                // 5000 A "0.0".
                                                RoundS = "0.0000";
                                                if (Math.Abs(rlvd[i].I) > 10.0) RoundS = "0.000";
                                                if (Math.Abs(rlvd[i].I) > 100.0) RoundS = "0.00";
                                                if (Math.Abs(rlvd[i].I) > 1000.0) RoundS = "0.0";

                                                if (pt.CalibrationForm.R1phase)
                                                {
                                                    tb.rows.Add(new MPTableRow("", rlvd[i].I, rlvd[i].ValuesI[0], float.NaN, float.NaN, rlvd[i].I - rlvd[i].LimitI, rlvd[i].I + rlvd[i].LimitI, RoundS, rlvd[i].Nesym > 0));
                                                }
                                                else
                                                {
                                                    tb.rows.Add(new MPTableRow("", rlvd[i].I, rlvd[i].ValuesI[0], rlvd[i].ValuesI[1], rlvd[i].ValuesI[2], rlvd[i].I - rlvd[i].LimitI, rlvd[i].I + rlvd[i].LimitI, RoundS, rlvd[i].Nesym > 0));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        if (vyskytujese_p == true)
                        {
                            MPTableVals tb = mpp.AddValTable(Resources.GlobalTR.ActivePower + " [W]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.P)
                                {
                                    if (rlvd[i].U > 0)
                                    {
                                        // Power rows store the measured power in ValuesI, and the
                                        // tolerance is LimitI in watts, as in the live display
                                        // above.
                                        float def = rlvd[i].I * rlvd[i].U * (float)Math.Cos(rlvd[i].Fi / 180.0 * Math.PI);
                                        RoundS = "0.00";
                                        // Values of 1 kW or more are shown without decimals.
                                        if (Math.Abs(def) >= 1000.0)
                                        {
                                            RoundS = "0";
                                        }
                                        if (pt.CalibrationForm.R1phase)
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesI[0], float.NaN, float.NaN, def - rlvd[i].LimitI, def + rlvd[i].LimitI, RoundS,rlvd[i].Nesym>0));
                                        }
                                        else
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesI[0], rlvd[i].ValuesI[1], rlvd[i].ValuesI[2], def - rlvd[i].LimitI, def + rlvd[i].LimitI,RoundS, rlvd[i].Nesym>0));
                                        }
                                        MPTableRow mptr = tb.rows[tb.rows.Count - 1];
                                        // Appends the power factor to the row label. For example,
                                        // Fi = 60 gives "[PF=0.5]".
                                        mptr.Val = mptr.Val + " [PF=" + Math.Cos(rlvd[i].Fi / 180.0 * Math.PI).ToString("0.0") + "]";
                                    }
                                }
                            }
                        }
                        if (vyskytujese_q == true)
                        {
                            MPTableVals tb = mpp.AddValTable(Resources.GlobalTR.ReactivePower + " [var]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.Q)
                                {
                                    if (rlvd[i].U > 0)
                                    {
                                        // For example, U = 230, I = 5 and Fi = -30 give +575 var.
                                        // Points with U of 0 were already left out by the check
                                        // above.
                                        float def = rlvd[i].I * rlvd[i].U * (float)Math.Sin(-rlvd[i].Fi / 180.0 * Math.PI);
                                        RoundS = "0.00";
                                        if (Math.Abs(def) >= 1000.0)
                                        {
                                            RoundS = "0";
                                        }
                                        if (pt.CalibrationForm.R1phase)
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesI[0], float.NaN, float.NaN, def - rlvd[i].LimitI, def + rlvd[i].LimitI, RoundS, rlvd[i].Nesym > 0));
                                        }
                                        else
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesI[0], rlvd[i].ValuesI[1], rlvd[i].ValuesI[2], def - rlvd[i].LimitI, def + rlvd[i].LimitI, RoundS, rlvd[i].Nesym > 0));
                                        }
                                        MPTableRow mptr = tb.rows[tb.rows.Count - 1];
                                        // The reactive table labels its rows with cos(Fi) as well,
                                        // to one decimal. For example, Fi = 30 gives 0.866, shown
                                        // as [PF=0.9].
                                        mptr.Val = mptr.Val + " [PF=" + Math.Cos(rlvd[i].Fi / 180.0 * Math.PI).ToString("0.0") + "]";
                                    }
                                }
                            }

                        }

                        if (vyskytujese_fi == true)
                        {
                            MPTableVals tb = mpp.AddValTable("φ" + " [°]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                float krad = (float)(180.0 / Math.PI);
                                float def = rlvd[i].Fi;
                                if (pt.CalibrationForm.R1phase)
                                {
                                    tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesFi[0] * krad, float.NaN, float.NaN, def - rlvd[i].LimitFi, def + rlvd[i].LimitFi, "0.00", rlvd[i].Nesym > 0));
                                }
                                else
                                {
                                    tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesFi[0] * krad, rlvd[i].ValuesFi[1] * krad, rlvd[i].ValuesFi[2] * krad, def - rlvd[i].LimitFi, def + rlvd[i].LimitFi, "0.00", rlvd[i].Nesym > 0));
                                }
                            }
                        }

                        //Harmonics-U
                        if (vyskytujese_HU == true)
                        {
                            MPTableVals tb = mpp.AddValTable("Harmonics U [V]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.HarmU)
                                {
                                    // The harmonic nominal value is U/10, the same as the value
                                    // set on the calibrator.
                                    float def = rlvd[i].U/10.0f;
                                    // The band comes from Limit applied to the harmonic nominal
                                    // value, not to U. For example, U = 230 gives def = 23 and a
                                    // 23 ± Limit(23) band.
                                    float deflim = rlvd[i].Limit(def);
                                    // "0" is chosen only when def reaches 1000, which here needs a
                                    // point voltage of at least 10000.
                                    RoundS = "0.000";
                                    if (Math.Abs(def) >= 1000.0)
                                    {
                                        RoundS = "0";
                                    }
                                    if (pt.CalibrationForm.cmk.fluke)
                                    {
                                        // In fluke mode, five harmonic columns were measured. The
                                        // labels in he must stay in the same order as the SHarm
                                        // list.
                                        for (int c = 0; c < 5; c++)
                                        {
                                            if (pt.CalibrationForm.R1phase)
                                            {
                                                // ValuesH is indexed by phase first and by harmonic
                                                // column second, so column c holds the order listed
                                                // for c below.
                                                tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, c], float.NaN, float.NaN, def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                            }
                                            else
                                            {
                                                tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, c], rlvd[i].ValuesH[1, c], rlvd[i].ValuesH[2, c], def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                            }

                                            string he = "3";
                                            if (c == 0) he = "3";
                                            if (c == 1) he = "9";
                                            if (c == 2) he = "19";
                                            if (c == 3) he = "31";
                                            if (c == 4) he = "47";

                                            // The order label is put in front of the existing Val.
                                            // For example, c = 2 gives a row label that begins
                                            // with "[19] ".
                                            tb.rows[tb.rows.Count - 1].Val = "[" + he + "] " + tb.rows[tb.rows.Count - 1].Val;
                                        }
                                    }
                                    else
                                    {
                                        // Column 2 holds the 19th harmonic, the only one set in
                                        // this branch.
                                        if (pt.CalibrationForm.R1phase)
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, 2], float.NaN, float.NaN, def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                        }
                                        else
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, 2], rlvd[i].ValuesH[1, 2], rlvd[i].ValuesH[2, 2], def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                        }

                                        tb.rows[tb.rows.Count - 1].Val = "[" + "19" + "] " + tb.rows[tb.rows.Count - 1].Val;

                                    }
                                }
                            }
                        }
                        //Harmonicd-I
                        if (vyskytujese_HI == true)
                        {
                            MPTableVals tb = mpp.AddValTable("Harmonics I [A]");
                            for (int i = 0; i < rlvd.Count; i++)
                            {
                                if (rlvd[i].Val == CprValues.EVal.HarmI)
                                {
                                    // For example, I = 5 gives def = 0.5 A with a Limit(0.5) band
                                    // and four decimals.
                                    float def = rlvd[i].I / 10.0f;
                                    float deflim = rlvd[i].Limit(def);
                                    RoundS = "0.0000";
                                    if (Math.Abs(def) >= 1000.0)
                                    {
                                        RoundS = "0";
                                    }
                                    // The layout matches the voltage table: five rows per point
                                    // with fluke, each with the same nominal value and band, and a
                                    // single "[19]" row otherwise.
                                    if (pt.CalibrationForm.cmk.fluke)
                                    {
                                        for (int c = 0; c < 5; c++)
                                        {
                                            if (pt.CalibrationForm.R1phase)
                                            {
                                                tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, c], float.NaN, float.NaN, def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                            }
                                            else
                                            {
                                                tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, c], rlvd[i].ValuesH[1, c], rlvd[i].ValuesH[2, c], def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                            }

                                            string he = "3";
                                            if (c == 0) he = "3";
                                            if (c == 1) he = "9";
                                            if (c == 2) he = "19";
                                            if (c == 3) he = "31";
                                            if (c == 4) he = "47";

                                            tb.rows[tb.rows.Count - 1].Val = "[" + he + "] " + tb.rows[tb.rows.Count - 1].Val;
                                        }
                                    }
                                    else
                                    {
                                        if (pt.CalibrationForm.R1phase)
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, 2], float.NaN, float.NaN, def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                        }
                                        else
                                        {
                                            tb.rows.Add(new MPTableRow("", def, rlvd[i].ValuesH[0, 2], rlvd[i].ValuesH[1, 2], rlvd[i].ValuesH[2, 2], def - deflim, def + deflim, RoundS, rlvd[i].Nesym > 0));
                                        }

                                        tb.rows[tb.rows.Count - 1].Val = "[" + "19" + "] " + tb.rows[tb.rows.Count - 1].Val;

                                    }
                                }
                            }
                        }

                        // The finished PDF is opened only if it was created successfully.
                        if (mpp.CreatePDF(ext, null))
                        {
                            EnvisFacade.Instance.ExecuteModule(ext, null);
                        }

                    }
                    catch (Exception exc)
                    {
                        // A report failure shows its message here and does not rethrow. Files
                        // already written, such as the results ini and the settings file, stay on
                        // disk, and the culture line below still runs.
                        AdvancedMessageBox.Show(exc.Message, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    }
                    Thread.CurrentThread.CurrentUICulture = currentCult;
                }
                catch (Exception exc)
                {
                    // Only device 0 switches the calibrator off, and only when it was driven, that
                    // is, outside ini-to-PDF mode. An exception from Vypni is swallowed, so the
                    // original error still reaches the message box.
                    if (it.id == 0 && pt.CalibrationForm.bINItoPDF == false)
                    {
                        try
                        {
                            CalibratorsBasic.Vypni();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Each failing device shows its own message box. Other devices carry on with
                    // their own run.
                    AdvancedMessageBox.Show(exc.Message, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                }
            }
        }
    }
}
