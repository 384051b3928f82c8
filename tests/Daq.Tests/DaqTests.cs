using System;
using DeviceStandIn;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;
using TesterMainForm = global::ENVIS.Daq.TesterMainForm;

namespace ENVIS.Tests.Daq
{
    public class DaqTests
    {
        /// <summary>
        /// ENVIS.Daq started as a user does (-DEVURL: the device stand-in on a free loopback port): its main window
        /// connects at start, identifies the device and holds the device's universal configuration.
        /// </summary>
        [Fact]
        public void Daq_DevUrl_ConnectsAndReadsConfiguration()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.Start();
            try
            {
                WindowThread.Run(() =>
                {
                    var form = new TesterMainForm(new[] { "-DEVURL:tcp://127.0.0.1:" + device.Port + "/1" });
                    try
                    {
                        Assert.NotNull(form.deviceManager.ident);
                        Assert.Equal(device.Identify.DeviceNo, form.deviceManager.ident.DeviceNo);
                        UniversalConfigs uni = form.deviceManager.uni;
                        Assert.NotNull(uni);
                        Assert.Equal(230f, uni.GetValue<float>(uni.GetConfIC("Setting"), "UNom", 0f));
                    }
                    finally
                    {
                        form.deviceManager.Disconnect(false);
                        form.Dispose();
                    }
                });
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// A configuration page's OK (TesterMainForm.WriteConfig): an edited value is written to the device and the
        /// configuration read back from it holds the new value.
        /// </summary>
        [Fact]
        public void Daq_WriteConfig_EditedValueReadsBack()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.Start();
            try
            {
                WindowThread.Run(() =>
                {
                    var form = new TesterMainForm(new[] { "-DEVURL:tcp://127.0.0.1:" + device.Port + "/1" });
                    try
                    {
                        var cfg = new UniversalConfigs(form.deviceManager.uni);
                        int ic = cfg.GetConfIC("Setting");
                        cfg.SetValue<float>(ic, "UNom", 400f);

                        Assert.True(form.WriteConfig(cfg));

                        Assert.Equal(400f, form.deviceManager.uni.GetValue<float>(ic, "UNom", 0f));
                    }
                    finally
                    {
                        form.deviceManager.Disconnect(false);
                        form.Dispose();
                    }
                });
            }
            finally
            {
                device.Stop();
            }
        }
    }
}
