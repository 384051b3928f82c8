/*
 * These tests drive the client's Devices_Form on a window thread while a background thread plays
 * the service on a newly created service queue. The service thread receives each request, lets the
 * test's callback fill in the reply, and answers it. The tests call private click handlers through
 * reflection. They then wait with Pump, which runs the message loop so the form can process the
 * replies. The serving thread and the window thread share captured locals (stop, set, saved). Each
 * finally block sets stop before closing windows, so the serving loop ends even when an assertion
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Messaging;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests.OnlineClient
{
    public partial class OnlineClientQueueTests
    {
        /// <summary>
        /// Device configuration (DevConfigForm) of the selected device: GETSMPCONFIG's answer is shown in the
        /// configuration panel, and Send writes it back with SETSMPCONFIG (configuration and modem string).
        /// </summary>
        [Fact]
        public void OnlineClient_DeviceConfigurationShownAndSentBack()
        {
            // The queue exists before the form is shown. Any request the form sends on start waits
            // in the queue until Serve begins reading it.
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                ENVIS.Tests.WindowThread.Run(() =>
                {
                    using (var f = new Devices_Form())
                    {
                        f.Show();
                        Msg set = null;
                        bool stop = false;
                        // The loop checks its condition only after answering. So the SETSMPCONFIG
                        // request is still answered before the thread exits.
                        Serve(service, () => stop || set != null, m =>
                        {
                            // Requests not matched here, such as SETSMPCONFIG, are answered with
                            // their own body unchanged.
                            if (m.hd.Req == Requests.GETVERSION)
                                m.bd = new MsgBody { VersionInfoString = "ENVIS.Online rev. test" };
                            else if (m.hd.Req == Requests.GETDEVICELIST)
                                m.bd.ListAvailableDevice = new List<AvailableDevice> { new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:6290/1")) { DevIdentNmbr = 4 } };
                            else if (m.hd.Req == Requests.GETSMPCONFIG)
                                m.bd = new MsgBody
                                {
                                    SmpConfig = new SmpConfig { DeviceAddr = 5 },
                                    ListQuadetorStructure = new List<QuadetorStructure> { new SmpModemInitString() },
                                    SmpIdentify = new SmpIdentify { DeviceNo = 666, Identifycation = CIdentification.SMQ },
                                    DeviceUrl = new DeviceUrl("tcp://127.0.0.1:6290/1")
                                };
                            else if (m.hd.Req == Requests.SETSMPCONFIG)
                                set = m;
                        });
                        try
                        {
                            // The single row comes from the served GETDEVICELIST answer. Without
                            // it there would be no device to select.
                            Assert.True(Pump(() => f.DevicesPanel.DeviceTable.Rows.Count == 1, 10000));
                            f.DevicesPanel.DeviceTable.Rows[0].Selected = true;
                            // Selecting the row must register the device as selected. The
                            // configuration request goes to the selected device.
                            Assert.True(Pump(() => f.SlcDevice.Count == 1, 2000));

                            // This invokes the private handler as a menu click would. Its sender
                            // and arguments are unused placeholders.
                            typeof(Devices_Form).GetMethod("DevConfig_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                            // The panel appears only once GETSMPCONFIG's reply has been processed,
                            // so its DeviceAddr of 5 is the served value.
                            Assert.True(Pump(() => f.ConfigForm.PANEL_SmpConfig != null, 10000));
                            Assert.Equal(5, f.ConfigForm.PANEL_SmpConfig.config.DeviceAddr);

                            // The value changes from 5 to 9, so the sent request proves that the
                            // edited configuration goes back, not the served one.
                            f.ConfigForm.PANEL_SmpConfig.config.DeviceAddr = 9;
                            f.ConfigForm.BTN_send.PerformClick();
                            Assert.True(Pump(() => set != null, 10000));
                            // The 4 is the DevIdentNmbr given to the device in the served list.
                            Assert.Equal(4, set.hd.Device);
                            Assert.Equal(9, set.bd.SmpConfig.DeviceAddr);
                            // The modem string comes from the SmpModemInitString entry in
                            // GETSMPCONFIG's reply.
                            Assert.NotNull(set.bd.SmpModemInitString);
                        }
                        finally
                        {
                            stop = true;
                            f.ConfigForm?.Close();
                            f.Close();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Settings ▸ MQTT, Save twice with the service echoing MQTT_SETSETTING as ENVIS.Online does: the panel keeps
        /// its one GUID and the second Save sends it once.
        /// </summary>
        [Fact]
        public void OnlineClient_MqttSaveTwice_KeepsTheGuidListOnce()
        {
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                ENVIS.Tests.WindowThread.Run(() =>
                {
                    using (var f = new Devices_Form())
                    {
                        f.Show();
                        var saved = new List<Msg>();
                        bool stop = false;
                        // The loop stops only on stop, because two saves must be answered.
                        Serve(service, () => stop, m =>
                        {
                            if (m.hd.Req == Requests.MQTT_GETSETTING)
                                m.bd = new MsgBody { MQTTSettting = new MQTTSetting { Broker = "127.0.0.1", BrokerPort = 42401, GUIDList = new List<string> { "0000029a-5354-4e44-4445-564943450001" } } };
                            else if (m.hd.Req == Requests.MQTT_SETSETTING)
                                lock (saved) saved.Add(m);
                        });
                        try
                        {
                            typeof(Devices_Form).GetMethod("MQTT_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                            Assert.True(Pump(() => f.MQTTPanel.MQTTConfig.GUIDList != null, 10000));
                            var save = (Button)f.MQTTPanel.Parent.Controls["BTN_SaveMQTT"];
                            save.PerformClick();
                            Assert.True(Pump(() => { lock (saved) return saved.Count == 1; }, 10000));
                            // This waits half a second without a condition, just running the
                            // message loop. The echoed MQTT_SETSETTING reply is handled before the
                            // next Save.
                            Pump(() => false, 500);
                            save.PerformClick();
                            Assert.True(Pump(() => { lock (saved) return saved.Count == 2; }, 10000));
                            Pump(() => false, 500);

                            // If the echoed reply had been merged into the panel, this second Save
                            // would carry the GUID twice.
                            Assert.Single(saved[1].bd.MQTTSettting.GUIDList);
                            Assert.Single(f.MQTTPanel.MQTTConfig.GUIDList);
                        }
                        finally
                        {
                            stop = true;
                            // The MQTT panel lives in its own parent window, which Close on f does
                            // not cover.
                            f.MQTTPanel.Parent?.Dispose();
                            f.Close();
                        }
                    }
                });
            }
        }

        /// <summary>Settings ▸ MQTT opened twice: Save on the first window sends the first window's settings.</summary>
        [Fact]
        public void OnlineClient_MqttOpenedTwice_SaveSendsItsOwnWindow()
        {
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                ENVIS.Tests.WindowThread.Run(() =>
                {
                    using (var f = new Devices_Form())
                    {
                        f.Show();
                        Msg set = null;
                        bool stop = false;
                        // Serving ends after the first MQTT_SETSETTING is answered, since only one
                        // Save is made.
                        Serve(service, () => stop || set != null, m => { if (m.hd.Req == Requests.MQTT_SETSETTING) set = m; });
                        MethodInfo open = typeof(Devices_Form).GetMethod("MQTT_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                        open.Invoke(f, new object[] { null, EventArgs.Empty });
                        // The second invocation replaces f.MQTTPanel, so the first panel is kept
                        // here.
                        var first = f.MQTTPanel;
                        open.Invoke(f, new object[] { null, EventArgs.Empty });
                        try
                        {
                            // Each window gets a distinct broker and port (41901 against 41902).
                            // The sent message then shows which window's settings were used.
                            first.MQTTConfig = new MQTTSetting { Broker = "127.0.0.1", BrokerPort = 41901 };
                            f.MQTTPanel.MQTTConfig = new MQTTSetting { Broker = "127.0.0.2", BrokerPort = 41902 };
                            ((Button)first.Parent.Controls["BTN_SaveMQTT"]).PerformClick();
                            Assert.True(Pump(() => set != null, 10000));
                            Assert.Equal("127.0.0.1", set.bd.MQTTSettting.Broker);
                            Assert.Equal(41901, set.bd.MQTTSettting.BrokerPort);
                        }
                        finally
                        {
                            stop = true;
                            first.Parent?.Dispose();
                            f.MQTTPanel.Parent?.Dispose();
                            f.Close();
                        }
                    }
                });
            }
        }

        /// <summary>The service's side on a background thread: each request, until stop, filled in by answer and answered.</summary>
        private static void Serve(MessageQueue service, Func<bool> stop, Action<Msg> answer)
        {
            // As a background thread, a loop whose stop never becomes true does not keep the test
            // process alive.
            new Thread(() =>
            {
                while (!stop())
                {
                    Msg m;
                    // A failed receive skips the answer, and the stop condition is checked again.
                    try { m = ServiceReceive(service); }
                    catch (MessageQueueException) { continue; }
                    answer(m);
                    // The reply is sent only after answer has changed m in place.
                    ServiceAnswer(m);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Pump polls c about every 20 ms for up to ms milliseconds, running pending window
        /// messages before each check. For example, 10000 allows roughly 500 checks.
        /// </summary>
        private static bool Pump(Func<bool> c, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (c()) return true;
                Thread.Sleep(20);
            }
            // This last check counts a condition that became true during the final sleep.
            return c();
        }
    }
}
