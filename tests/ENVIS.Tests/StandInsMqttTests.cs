/*
 * Runs the StandIn device's MqttPublish loop and an MQTTmanager client against a private mosquitto
 * broker. It then checks that the manager rebuilt both the device's actual values and its
 * configuration from what was published. The manager subscribes and connects before publishing
 * starts, because MQTT does not deliver messages published before a subscription.
 */
using System;
using System.Threading;
using DeviceStandIn;
using QUADETOR.Lib;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests.StandIns
{
    public class StandInsMqttTests
    {
        /// <summary>
        /// The device stand-in publishes through mosquitto; QUADETOR-Lib's MQTTmanager, subscribed to the device's
        /// topic, joins the KMB packets into the device's configuration and actual values (UPM event).
        /// </summary>
        [Fact]
        public void StandInsMqtt_ManagerReceivesTheDeviceRecordsThroughTheBroker()
        {
            using (var broker = StandInsMosquitto.Start())
            {
                var device = new StandIn(0, DateTime.UtcNow.AddHours(-1));
                var manager = new MQTTmanager();
                // The broker config allows anonymous clients, so the user name and password given
                // here are not checked.
                MQTTmanager.Server server = manager.AddClient("envis-standins-test", "user", "secret", "127.0.0.1", broker.Port);
                server.AddSubscribe(MqttPublish.Topic(device));
                UniversalPacketManager.Device received = null;
                var done = new ManualResetEventSlim();
                // The handler only signals once a UPM event carries both ActData and Config.
                // Earlier, partial updates are ignored.
                server.ServerEvent += e =>
                {
                    if (e.typeOfEvent != MQTTmanager.Server.Eevent.UPM)
                        return;
                    if (e.device.GetConfig(UniversalPacketManager.EConfig.ActData) != null && e.device.GetConfig(UniversalPacketManager.EConfig.Config) != null)
                    {
                        received = e.device;
                        done.Set();
                    }
                };
                // The test waits up to 5 s for the connect task, then requires the client to
                // report that it is connected.
                server.Connect(false).Wait(5000);
                Assert.True(server.mqttClient.IsConnected);

                // The times before and after bracket the whole publishing run, so the received
                // voltage must equal the value computed for one of these two instants.
                DateTime before = DateTime.UtcNow;
                // A 300 ms period gives many publications within the 10 s wait.
                MqttPublish.Period = TimeSpan.FromMilliseconds(300);
                MqttPublish.Start(device, new[] { "-mqtt", "127.0.0.1:" + broker.Port });
                try
                {
                    Assert.True(done.Wait(10000), "no device update through MQTT");
                }
                finally
                {
                    // Publishing and the manager are stopped even when the wait fails.
                    MqttPublish.Stop();
                    manager.Close();
                }
                DateTime after = DateTime.UtcNow;

                Assert.Equal(MqttPublish.DeviceGuid(device), received.GUID);
                UniversalConfigs act = received.GetConfig(UniversalPacketManager.EConfig.ActData).uni;
                // NaN is the default returned when U1 is absent.
                float u1 = act.GetValue<float>(act.GetConfIC("Act"), "U1", float.NaN);
                // The device's voltage is divided by 100 before it is compared with the published
                // float.
                Assert.Contains(u1, new[] { StandIn.Voltage(before, 0) / 100f, StandIn.Voltage(after, 0) / 100f });
                UniversalConfigs config = received.GetConfig(UniversalPacketManager.EConfig.Config).uni;
                // The configuration must match item by item, by name and value, in the same order.
                Assert.Equal(device.UniConfig.lInfoData.Count, config.lInfoData.Count);
                for (int i = 0; i < config.lInfoData.Count; i++)
                {
                    Assert.Equal(device.UniConfig.lInfoData[i].name, config.lInfoData[i].name);
                    Assert.Equal(device.UniConfig.lInfoData[i].val, config.lInfoData[i].val);
                }
            }
        }
    }
}
