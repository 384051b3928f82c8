// Stand-in device, MQTT side (part of DeviceStandIn): with -mqtt <host:port> it publishes its records to a broker as the analysers' gateway does, in the KMB packets that QUADETOR-Lib's MQTTmanager reads.
using System;
using System.Globalization;
using System.Threading;
using MQTTnet;
using MQTTnet.Client;
using QUADETOR.Structures;

namespace DeviceStandIn
{
    /// <summary>
    /// Publishes the stand-in's universal configuration ('p'), status ('v') and actual values ('r', group "Act")
    /// on topic "QUADETOR/&lt;Guid&gt;", every Period. Each record goes as three KMB packets (typ 85, version 2, one
    /// packet each): the group list, the item list and the values, as UniversalConfigs writes them
    /// (ProcesInfoConfig3, ProcesInfoData3, ProcesData5) and UniversalPacketManager reads them back.
    /// </summary>
    public static class MqttPublish
    {
        /// <summary>
        /// Packet type the MQTT readers take (MQTTmanager passes only typ 85 groups on).
        /// </summary>
        public const byte KmbTyp = 85;

        /// <summary>
        /// Between two bursts: longer than the 5 s of quiet after which MQTTfileSave saves a device.
        /// </summary>
        public static TimeSpan Period = TimeSpan.FromSeconds(10);

        static IMqttClient client;
        static Timer timer;
        static int uid;

        /// <summary>
        /// The device's GUID in the KMB header; the topic carries it as text (Guid "D" form), which is what the
        /// online service's GUID list names.
        /// </summary>
        public static Guid DeviceGuid(StandIn device)
        {
            return new Guid((int)device.Identify.DeviceNo, 0x5354, 0x4e44, new byte[] { 0x44, 0x45, 0x56, 0x49, 0x43, 0x45, 0, 1 });
        }

        public static string Topic(StandIn device)
        {
            return "QUADETOR/" + DeviceGuid(device).ToString();
        }

        /// <summary>
        /// Looks for "-mqtt &lt;host:port&gt;" in the command line; without it nothing happens. Connects to the broker
        /// and publishes at once, then every Period. Returns the topic, or null without -mqtt.
        /// </summary>
        public static string Start(StandIn device, string[] args)
        {
            int at = Array.IndexOf(args, "-mqtt");
            if (at < 0 || at + 1 >= args.Length)
                return null;
            string hostPort = args[at + 1];
            int colon = hostPort.LastIndexOf(':');
            string host = colon > 0 ? hostPort.Substring(0, colon) : hostPort;
            int port = colon > 0 ? int.Parse(hostPort.Substring(colon + 1), CultureInfo.InvariantCulture) : 1883;

            client = new MqttFactory().CreateMqttClient();
            client.ConnectAsync(new MqttClientOptionsBuilder()
                .WithTcpServer(host, port)
                .WithClientId("DeviceStandIn-" + device.Identify.DeviceNo)
                .WithCleanSession(true)
                .Build()).Wait();
            string topic = Topic(device);
            Console.WriteLine("MQTT: publishing to " + host + ":" + port + " on topic " + topic + " every " + Period.TotalSeconds + " s.");
            timer = new Timer(_ =>
            {
                try
                {
                    Publish(device);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("MQTT: " + ex.Message);
                }
            }, null, TimeSpan.Zero, Period);
            return topic;
        }

        /// <summary>
        /// Stops publishing and leaves the broker.
        /// </summary>
        public static void Stop()
        {
            timer?.Dispose();
            timer = null;
            client?.DisconnectAsync().Wait();
            client = null;
        }

        /// <summary>
        /// One burst: configuration, status and actual values, each whole (header, items, values).
        /// </summary>
        public static void Publish(StandIn device)
        {
            Publish(device, 'p', device.UniConfig);
            Publish(device, 'v', device.UniStatus);
            Publish(device, 'r', ActualValues(DateTime.UtcNow + device.ClockOffset));
        }

        /// <summary>
        /// Actual values at a time, by the stand-in's own rule (StandIn.Voltage/Current): group "Act", U1..U3 in V, I1..I3 in A.
        /// </summary>
        public static UniversalConfigs ActualValues(DateTime time)
        {
            var uc = new UniversalConfigs();
            uc.lInfoConfig.Add(new UniversalConfigs.InfoConfig(0, 0, "Act"));
            for (int ph = 0; ph < 3; ph++)
                AddFloat(uc, "U" + (ph + 1), StandIn.Voltage(time, ph) / 100f);
            for (int ph = 0; ph < 3; ph++)
                AddFloat(uc, "I" + (ph + 1), StandIn.Current(time, ph) / 1000f);
            return uc;
        }

        static void AddFloat(UniversalConfigs uc, string name, float val)
        {
            var d = new UniversalConfigs.InfoData(name, 0, (byte)UniversalConfigs.Etyp.ET_float, 0, 1);
            d.val = val;
            uc.lInfoData.Add(d);
            uc.GetConfBeIC(0).lDataInfo.Add(d);
        }

        static void Publish(StandIn device, char cmd, UniversalConfigs uc)
        {
            ByteArray header = null, items = null, values = null;
            uc.ProcesInfoConfig3(ref header);
            uc.ProcesInfoData3(ref items);
            uc.ProcesData5(ref values);
            // The device's configuration change counter (Cnfgchange): the reader joins header, items and values of one
            // counter and keeps only the records of the latest counter.
            ushort change = (ushort)device.UniConfig.GetValue<int>(device.UniConfig.GetConfIC("Message"), "Cnfgchange", 0);
            Send(device, cmd, 0, change, header);
            Send(device, cmd, 1, change, items);
            Send(device, cmd, 2, change, values);
        }

        /// <summary>
        /// KMB packet: "KMB", typ, version 2, GUID, props/device type, device number, packet uid/id/count/timeout (35 bytes),
        /// then the record part: version 1, region 1, command, sub-command, mode (0 header, 1 items, 2 values), change, offset.
        /// </summary>
        static void Send(StandIn device, char cmd, byte mode, ushort change, ByteArray data)
        {
            var ba = new ByteArray(35 + 9 + data.bytes.Length);
            ba.append_u8((byte)'K');
            ba.append_u8((byte)'M');
            ba.append_u8((byte)'B');
            ba.append_u8(KmbTyp);
            ba.append_u8(2);
            ba.append_Bytes(DeviceGuid(device).ToByteArray());
            ba.append_u16_BE((ushort)device.Identify.Identifycation._propsType);
            ba.append_u16_BE(device.Identify.Identifycation._deviceType);
            ba.append_u16_BE((ushort)device.Identify.DeviceNo);
            ba.append_u16_BE((ushort)Interlocked.Increment(ref uid));
            ba.append_u16_BE((ushort)0);
            ba.append_u16_BE((ushort)1);
            ba.append_u16_BE((ushort)0);
            ba.append_u8(1);
            ba.append_u8(1);
            ba.append_u8((byte)cmd);
            ba.append_u8(0);
            ba.append_u8(mode);
            ba.append_u16_BE(change);
            ba.append_u16_BE((ushort)0);
            ba.append_Bytes(data.bytes);
            client.PublishAsync(new MqttApplicationMessageBuilder()
                .WithTopic(Topic(device))
                .WithPayload(ba.bytes)
                .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtLeastOnce)
                .Build()).Wait();
        }
    }
}
