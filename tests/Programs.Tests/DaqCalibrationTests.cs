// Tests of the factory calibration form's constants computation (ENVIS.Daq TesterCalibrationForm.KlasaKonstanty) and of a calibration step against the device stand-in.
using System;
using DeviceStandIn;
using ENVIS.DAL;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;
using TesterCalibrationForm = global::ENVIS.Daq.TesterCalibrationForm;

namespace ENVIS.Tests.Daq
{
    public class DaqCalibrationTests
    {
        /// <summary>
        /// The voltage step (U) with two points: the device read 229 V at 230 V and 22.9 V at 23 V; the F4 table gets the
        /// gain and offset that bring both readings onto the set values (reading = kUL1 * raw - smU1, TU1 unset = 1).
        /// </summary>
        [Fact]
        public void DaqCalibration_VoltageTwoPoints_GainAndOffset()
        {
            var uc = new UniversalConstants(EDeviceType.T_F4_V);
            var t = (UniversalConstants.TCalibMain.M_F4)uc.main.d;
            t.kUL1 = 1f;

            Assert.NotNull(TesterCalibrationForm.KlasaKonstanty.Gain(uc, true, 1, 0, 230f, 229f, 23f, 22.9f));

            Assert.Equal(207.0 / 206.1, t.kUL1, 5);
            Assert.Equal(230.0, t.kUL1 * 229f - t.smU1, 3);
            Assert.Equal(23.0, t.kUL1 * 22.9f - t.smU1, 3);
        }

        /// <summary>
        /// The DC offset step (7) of the KLASA worker against the device stand-in, through the form's own calls: the constants
        /// read from the device, the device put in calibration mode (step 200), the DC parts of the averaged measurement
        /// frames taken into ssU/ssI (KlasaKonstanty.Offset), the constants written and read back; the next measurement
        /// reads DC 0 (no calibrator: the stand-in's own DC errors alone).
        /// </summary>
        [Fact]
        public void DaqCalibration_DcOffsetStep_ConstantsFromReadingsWrittenAndReadBack()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.Start();
            var dm = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "Programs.Tests", "1");
            try
            {
                dm.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1/3000/2000"));
                Assert.True(dm.Connect(false, false));
                Assert.NotNull(dm.IdentifyDevice(false, false));
                var uc = (UniversalConstants)dm.GetUniversalConstants();
                Assert.Equal(0f, ((UniversalConstants.TCalibMain.M_F4)uc.main.d).ssU1);

                Assert.True(dm.SetData(new CalibrationData { Krok = 200 }));
                CalibrationData a = TesterCalibrationForm.MeasureCalibrationData(dm, new float[0], new float[0], () => false, null);
                for (int n = 1; n <= 3; n++)
                {
                    Assert.NotNull(TesterCalibrationForm.KlasaKonstanty.Offset(uc, true, n, a.Uss[n - 1]));
                    Assert.NotNull(TesterCalibrationForm.KlasaKonstanty.Offset(uc, false, n, a.Iss[n - 1]));
                }
                Assert.True(dm.SetUniversalConstants(uc));

                var back = (UniversalConstants.TCalibMain.M_F4)((UniversalConstants)dm.GetUniversalConstants()).main.d;
                float[] ss = { back.ssU1, back.ssU2, back.ssU3, back.ssI1, back.ssI2, back.ssI3 };
                for (int n = 0; n < 3; n++)
                {
                    Assert.Equal(StandIn.DcU[n], ss[n], 5);
                    Assert.Equal(StandIn.DcI[n], ss[3 + n], 5);
                }
                Assert.True(dm.SetData(new CalibrationData { Krok = 200 }));
                CalibrationData b = TesterCalibrationForm.MeasureCalibrationData(dm, new float[0], new float[0], () => false, null);
                for (int n = 0; n < 3; n++)
                {
                    Assert.Equal(0f, b.Uss[n], 5);
                    Assert.Equal(0f, b.Iss[n], 5);
                }
            }
            finally
            {
                dm.Disconnect(false);
                device.Stop();
            }
        }

        /// <summary>
        /// Two devices of a protocol run go through a list of 60 points together (per point the sync 10 + point, then
        /// CPCalibrate.set_cmk's syncs 1 and 100, device 0 setting the output between them): both get to the end.
        /// </summary>
        [Fact]
        public void DaqCalibration_TwoDevicesPassTheSyncsOfEveryPoint()
        {
            var d = new TesterCalibrationForm.CDevices();
            var pcal = new TesterCalibrationForm.CPCalibrate { d = d, pt = new TesterCalibrationForm.CParaleTask() };
            var threads = new System.Collections.Generic.List<System.Threading.Thread>();
            for (int n = 0; n < 2; n++)
            {
                var it = new TesterCalibrationForm.CDevices.DeviceItem { id = n };
                d.list.Add(it);
                threads.Add(new System.Threading.Thread(() =>
                {
                    for (int cy = 0; cy < 60; cy++)
                    {
                        pcal.Wait(10 + cy, it);
                        pcal.Wait(1, it);
                        if (it.id == 0)
                            System.Threading.Thread.Sleep(5);
                        pcal.Wait(100, it);
                    }
                }));
            }
            threads.ForEach(t => t.Start());
            bool done = threads.TrueForAll(t => t.Join(30000));
            pcal.Stop = true;
            threads.ForEach(t => t.Join());
            Assert.True(done, "the devices wait for each other at the sync points");
        }
    }
}
