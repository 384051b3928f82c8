/*
 * Covers the online service's device-configuration and MQTT jobs through the fixture f.
 * StartDevice runs a device, AddDevice registers it with the service and returns its ID, and Send
 * and Receive exchange requests by name. A GETSMPCONFIG answer is expected to carry SmpConfig plus
 * exactly one structure, the modem init string, and SETSMPCONFIG writes both back. The MQTT test
 * starts a mosquitto broker, enables MQTT through the settings requests, has the device publish,
 * then waits for the .cea file and reads it with FileDataSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DeviceStandIn;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests.OnlineService
{
    /// <summary>
    /// Jobs of the online service: the device configuration as the client's DevConfigForm asks for it and
    /// writes it, and the MQTT store (MQTT.xml enabled) of what a device publishes.
    /// </summary>
    public partial class OnlineServiceTests
    {
        [Fact]
        public void OnlineService_GetSmpConfig_AnswersConfigurationAndModemString()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);

            f.Send("GETSMPCONFIG", id);
            Msg r = f.Receive("GETSMPCONFIG");

            Assert.NotNull(r);
            Assert.NotNull(r.bd.SmpConfig);
            Assert.IsType<SmpModemInitString>(Assert.Single(r.bd.ListQuadetorStructure));
        }

        /// <summary>
        /// The modem init string the device keeps reaches the client as the device holds it.
        /// </summary>
        [Fact]
        public void OnlineService_GetSmpConfig_AnswersTheDevicesModemString()
        {
            StandIn d = f.StartDevice();
            // The buffer is 32 bytes with the text at the start and zeros after it. It is stored
            // in d.Written before AddDevice, so the device already holds it when the service first
            // reads.
            byte[] kept = new byte[32];
            System.Text.Encoding.ASCII.GetBytes("AT&F0").CopyTo(kept, 0);
            lock (d.Written)
                d.Written[0x28] = kept;
            int id = f.AddDevice(d);

            f.Send("GETSMPCONFIG", id);
            Msg r = f.Receive("GETSMPCONFIG");

            // The test expects the text without the trailing zero bytes of the buffer.
            Assert.Equal("AT&F0", ((SmpModemInitString)Assert.Single(r.bd.ListQuadetorStructure)).quadetorString);
        }

        [Fact]
        public void OnlineService_SetSmpConfig_IsWrittenAndReadBack()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);
            // The configuration is read first, so the write sends a complete configuration with
            // only DeviceAddr changed, and the modem string exactly as it was read.
            f.Send("GETSMPCONFIG", id);
            Msg got = f.Receive("GETSMPCONFIG");
            SmpConfig config = got.bd.SmpConfig;
            config.DeviceAddr = 7;

            f.Send("SETSMPCONFIG", id, new MsgBody { SmpConfig = config, SmpModemInitString = (SmpModemInitString)got.bd.ListQuadetorStructure[0] });
            Msg set = f.Receive("SETSMPCONFIG");

            Assert.NotNull(set);
            Assert.Equal(Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice, set.bd.ServiceMessage);
            // d.Config is read back from the device itself, which shows the write reached it
            // rather than only producing a success message.
            Assert.Equal(7, d.Config.DeviceAddr);
        }

        /// <summary>
        /// MQTT settings saved through the queue (MQTT_GETSETTING, then MQTT_SETSETTING enabled): the service
        /// subscribes to the device's topic on mosquitto and stores its configuration, status and actual values
        /// in a .cea of the output folder, one record of that device.
        /// </summary>
        [Fact]
        public void OnlineService_Mqtt_StoresWhatTheDevicePublishes()
        {
            using (var broker = ENVIS.Tests.StandIns.StandInsMosquitto.Start())
            {
                StandIn d = f.StartDevice();
                string folder = Path.Combine(Path.GetTempPath(), "OnlineServiceMqtt_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    // GET comes before SET, matching the order the client uses.
                    f.Send("MQTT_GETSETTING", 0);
                    Assert.NotNull(f.Receive("MQTT_GETSETTING"));
                    var setting = new MQTTSetting
                    {
                        MQTTEnabled = true,
                        outputfolder = folder,
                        GUIDList = new List<string> { MqttPublish.DeviceGuid(d).ToString() },
                        ClientID = "onlineservicetests",
                        Broker = "127.0.0.1",
                        BrokerPort = broker.Port,
                        Client_user = ""
                    };
                    f.Send("MQTT_SETSETTING", 0, new MsgBody { MQTTSettting = setting });
                    Assert.NotNull(f.Receive("MQTT_SETSETTING"));

                    // Period is set before Start, so the first publishing round already uses it.
                    MqttPublish.Period = TimeSpan.FromSeconds(10);
                    MqttPublish.Start(d, new[] { "-mqtt", "127.0.0.1:" + broker.Port });
                    string cea = null;
                    // The test polls every 500 ms for up to 40 s, until the service has written a
                    // .cea file to the folder.
                    DateTime end = DateTime.UtcNow.AddSeconds(40);
                    while (cea == null && DateTime.UtcNow < end)
                    {
                        Thread.Sleep(500);
                        cea = Directory.GetFiles(folder, "*.cea").FirstOrDefault();
                    }
                    Assert.NotNull(cea);
                    // The extra second gives the service time to finish writing the file before it
                    // is opened.
                    Thread.Sleep(1000);

                    var ds = new FileDataSource(cea);
                    Assert.True(ds.Init((BackgroundWorker)null));
                    // Single expects exactly one record for the device. Its identification and
                    // object are compared with what the device holds.
                    SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                    Assert.Equal(d.Identify.DeviceNo, rec.identifyDB.DeviceNo);
                    Assert.Equal(d.Notebook.objekt, rec.identifyDB.objekt.objekt);
                }
                finally
                {
                    // This runs in finally, so publishing and the service's MQTT are stopped even
                    // when an assertion fails, and later tests do not receive this device's
                    // messages.
                    MqttPublish.Stop();
                    f.Service.MQTTsvc.End();
                    try { Directory.Delete(folder, true); } catch { }
                }
            }
        }
    }
}
