// Stand-in for MQTTnet.Client: a client that speaks MQTT 3.1.1 over TCP (CONNECT, SUBSCRIBE/UNSUBSCRIBE, PUBLISH QoS 0/1, PINGREQ, DISCONNECT).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Formatter;
using MQTTnet.Packets;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public interface IMqttClient : IDisposable
    {
        bool IsConnected { get; }
        event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;
        Task ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default);
        Task DisconnectAsync();
        Task SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default);
        Task UnsubscribeAsync(string topic);
        Task PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// One TCP connection to a broker. Every protocol version asked for is spoken as MQTT 3.1.1 (V310 as 3.1);
    /// the v5-only options (problem/response information) are not sent. A reader thread raises the received
    /// messages and completes the acknowledgements; a timer sends PINGREQ within the keep-alive period.
    /// </summary>
    public class MqttClient : IMqttClient
    {
        const byte CONNECT = 1, CONNACK = 2, PUBLISH = 3, PUBACK = 4, PUBREC = 5, PUBREL = 6, PUBCOMP = 7,
            SUBSCRIBE = 8, SUBACK = 9, UNSUBSCRIBE = 10, UNSUBACK = 11, PINGREQ = 12, PINGRESP = 13, DISCONNECT = 14;

        private readonly object writeLock = new object();
        private readonly Dictionary<ushort, TaskCompletionSource<byte[]>> pending = new Dictionary<ushort, TaskCompletionSource<byte[]>>();
        private TcpClient tcp;
        private Stream stream;
        private Timer keepAlive;
        private MqttClientOptions options;
        private int packetId;
        private int connection;

        public bool IsConnected { get; private set; }
        public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        public async Task ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            if (IsConnected)
                throw new InvalidOperationException("It is not allowed to connect with a server after the connection is established.");
            this.options = options;

            var client = new TcpClient();
            try
            {
                Task connect = client.ConnectAsync(options.Server, options.Port);
                if (await Task.WhenAny(connect, Task.Delay(options.Timeout, cancellationToken)) != connect)
                    throw new TimeoutException("MQTT: no connection to " + options.Server + ":" + options.Port + " within " + options.Timeout);
                await connect;
                client.NoDelay = true;
                Stream s = client.GetStream();

                bool v310 = options.ProtocolVersion == MqttProtocolVersion.V310;
                var body = new MemoryStream();
                WriteString(body, v310 ? "MQIsdp" : "MQTT");
                body.WriteByte((byte)(v310 ? 3 : 4));
                byte flags = 0;
                if (options.CleanSession) flags |= 0x02;
                if (options.UserName != null) flags |= 0x80;
                if (options.UserName != null && options.Password != null) flags |= 0x40;
                body.WriteByte(flags);
                ushort keepAliveSeconds = (ushort)Math.Min(ushort.MaxValue, (int)options.KeepAlivePeriod.TotalSeconds);
                body.WriteByte((byte)(keepAliveSeconds >> 8));
                body.WriteByte((byte)keepAliveSeconds);
                WriteString(body, options.ClientId ?? "");
                if (options.UserName != null)
                {
                    WriteString(body, options.UserName);
                    if (options.Password != null)
                        WriteString(body, options.Password);
                }
                byte[] packet = Packet(CONNECT << 4, body.ToArray());
                await s.WriteAsync(packet, 0, packet.Length, cancellationToken);

                Task<(byte header, byte[] body)> read = Task.Run(() => ReadPacket(s));
                if (await Task.WhenAny(read, Task.Delay(options.Timeout, cancellationToken)) != read)
                    throw new TimeoutException("MQTT: no CONNACK from " + options.Server + ":" + options.Port);
                var connack = await read;
                if (connack.header >> 4 != CONNACK || connack.body.Length < 2)
                    throw new IOException("MQTT: the broker answered CONNECT with packet type " + (connack.header >> 4));
                // A refused CONNACK ends in InvalidOperationException here, whereas MQTTnet
                // reports the refusal through its MqttConnectingFailedException, which carries the
                // result code.
                if (connack.body[1] != 0)
                    throw new InvalidOperationException("MQTT: connection refused by the broker, return code " + connack.body[1]);
            }
            catch
            {
                client.Close();
                // As MQTTnet does, a failed connect is reported as a disconnection too (the handlers' reconnect rests on it).
                await Raise(DisconnectedAsync, new MqttClientDisconnectedEventArgs());
                throw;
            }

            tcp = client;
            stream = client.GetStream();
            IsConnected = true;
            int current = Interlocked.Increment(ref connection);
            var reader = new Thread(() => ReadLoop(current, stream)) { IsBackground = true, Name = "MQTT reader " + options.ClientId };
            reader.Start();
            if (options.KeepAlivePeriod > TimeSpan.Zero)
            {
                TimeSpan ping = TimeSpan.FromTicks(options.KeepAlivePeriod.Ticks * 3 / 4);
                keepAlive = new Timer(_ => { try { Send(Packet(PINGREQ << 4, new byte[0])); } catch (Exception) { } }, null, ping, ping);
            }
            await Raise(ConnectedAsync, new MqttClientConnectedEventArgs());
        }

        public async Task DisconnectAsync()
        {
            if (!IsConnected)
                return;
            try
            {
                Send(Packet(DISCONNECT << 4, new byte[0]));
            }
            catch (Exception) { }
            await Lost(connection, null);
        }

        public async Task SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            if (options.TopicFilters.Count == 0)
                throw new ArgumentException("At least one topic filter must be set.", nameof(options));
            ushort id = NextPacketId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)id);
            foreach (MqttTopicFilter f in options.TopicFilters)
            {
                WriteString(body, f.Topic);
                body.WriteByte((byte)f.QualityOfServiceLevel);
            }
            byte[] suback = await Request(id, Packet((SUBSCRIBE << 4) | 0x02, body.ToArray()), cancellationToken);
            // A refused filter (return code 0x80) throws here, while MQTTnet's SubscribeAsync
            // returns a result that lists each filter's code and does not throw on refusal.
            for (int i = 2; i < suback.Length; i++)
                if (suback[i] == 0x80)
                    throw new InvalidOperationException("MQTT: the broker refused the subscription to " + options.TopicFilters[i - 2].Topic);
        }

        public async Task UnsubscribeAsync(string topic)
        {
            if (topic == null)
                throw new ArgumentNullException(nameof(topic));
            ushort id = NextPacketId();
            var body = new MemoryStream();
            body.WriteByte((byte)(id >> 8));
            body.WriteByte((byte)id);
            WriteString(body, topic);
            await Request(id, Packet((UNSUBSCRIBE << 4) | 0x02, body.ToArray()), default);
        }

        /// <summary>
        /// QoS 0 is written and done; QoS 1 waits for the broker's PUBACK. QoS 2 is not served.
        /// </summary>
        public async Task PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default)
        {
            if (applicationMessage == null)
                throw new ArgumentNullException(nameof(applicationMessage));
            if (applicationMessage.QualityOfServiceLevel == MqttQualityOfServiceLevel.ExactlyOnce)
                throw new NotSupportedException("MQTT stand-in: QoS 2 publishing is not served.");
            bool ack = applicationMessage.QualityOfServiceLevel == MqttQualityOfServiceLevel.AtLeastOnce;
            ushort id = ack ? NextPacketId() : (ushort)0;
            var body = new MemoryStream();
            WriteString(body, applicationMessage.Topic);
            if (ack)
            {
                body.WriteByte((byte)(id >> 8));
                body.WriteByte((byte)id);
            }
            byte[] payload = applicationMessage.Payload ?? new byte[0];
            body.Write(payload, 0, payload.Length);
            int header = (PUBLISH << 4) | ((int)applicationMessage.QualityOfServiceLevel << 1) | (applicationMessage.Retain ? 1 : 0);
            if (ack)
                await Request(id, Packet(header, body.ToArray()), cancellationToken);
            else
                Send(Packet(header, body.ToArray()));
        }

        public void Dispose()
        {
            if (IsConnected)
                Lost(connection, null).Wait();
        }

        // ---- packets ----

        private ushort NextPacketId()
        {
            int id;
            do
            {
                id = Interlocked.Increment(ref packetId) & 0xFFFF;
            } while (id == 0);
            return (ushort)id;
        }

        private static void WriteString(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.WriteByte((byte)(b.Length >> 8));
            s.WriteByte((byte)b.Length);
            s.Write(b, 0, b.Length);
        }

        private static byte[] Packet(int header, byte[] body)
        {
            var p = new MemoryStream();
            p.WriteByte((byte)header);
            int len = body.Length;
            do
            {
                byte digit = (byte)(len % 128);
                len /= 128;
                if (len > 0)
                    digit |= 0x80;
                p.WriteByte(digit);
            } while (len > 0);
            p.Write(body, 0, body.Length);
            return p.ToArray();
        }

        private static void ReadExactly(Stream s, byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = s.Read(buffer, done, count - done);
                if (n <= 0)
                    throw new EndOfStreamException("MQTT: the broker closed the connection.");
                done += n;
            }
        }

        private static (byte header, byte[] body) ReadPacket(Stream s)
        {
            var one = new byte[1];
            ReadExactly(s, one, 1);
            byte header = one[0];
            int len = 0, multiplier = 1;
            do
            {
                ReadExactly(s, one, 1);
                len += (one[0] & 0x7F) * multiplier;
                multiplier *= 128;
                if (multiplier > 128 * 128 * 128 * 128)
                    throw new IOException("MQTT: malformed remaining length.");
            } while ((one[0] & 0x80) != 0);
            var body = new byte[len];
            ReadExactly(s, body, len);
            return (header, body);
        }

        private void Send(byte[] packet)
        {
            Stream s = stream;
            // Sending while not connected throws a plain InvalidOperationException in this stub;
            // MQTTnet throws its own MqttClientNotConnectedException.
            if (!IsConnected || s == null)
                throw new InvalidOperationException("The MQTT client is not connected.");
            lock (writeLock)
                s.Write(packet, 0, packet.Length);
        }

        /// <summary>Sends a packet that the broker acknowledges with the same packet identifier and waits for that answer.</summary>
        private async Task<byte[]> Request(ushort id, byte[] packet, CancellationToken cancellationToken)
        {
            var answer = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (pending)
                pending[id] = answer;
            try
            {
                Send(packet);
                TimeSpan timeout = options != null ? options.Timeout : TimeSpan.FromSeconds(100);
                if (await Task.WhenAny(answer.Task, Task.Delay(timeout, cancellationToken)) != answer.Task)
                    throw new TimeoutException("MQTT: no acknowledgement for packet " + id);
                return await answer.Task;
            }
            finally
            {
                lock (pending)
                    pending.Remove(id);
            }
        }

        private void Acknowledged(byte[] body)
        {
            if (body.Length < 2)
                return;
            ushort id = (ushort)((body[0] << 8) | body[1]);
            TaskCompletionSource<byte[]> answer;
            lock (pending)
                pending.TryGetValue(id, out answer);
            answer?.TrySetResult(body);
        }

        private void ReadLoop(int current, Stream s)
        {
            Exception error = null;
            try
            {
                while (true)
                {
                    var (header, body) = ReadPacket(s);
                    switch (header >> 4)
                    {
                        case PUBLISH:
                            int qos = (header >> 1) & 3;
                            int topicLength = (body[0] << 8) | body[1];
                            string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                            int at = 2 + topicLength;
                            ushort id = 0;
                            if (qos > 0)
                            {
                                id = (ushort)((body[at] << 8) | body[at + 1]);
                                at += 2;
                            }
                            var payload = new byte[body.Length - at];
                            Array.Copy(body, at, payload, 0, payload.Length);
                            var message = new MqttApplicationMessage
                            {
                                Topic = topic,
                                Payload = payload,
                                QualityOfServiceLevel = (MqttQualityOfServiceLevel)qos,
                                Retain = (header & 1) != 0,
                            };
                            if (qos != 2)
                                Raise(ApplicationMessageReceivedAsync, new MqttApplicationMessageReceivedEventArgs { ApplicationMessage = message }).Wait();
                            if (qos == 1)
                                Send(Packet(PUBACK << 4, new[] { (byte)(id >> 8), (byte)id }));
                            else if (qos == 2)
                            {
                                // Delivered once, on PUBREL (the stand-in keeps one such message per id).
                                lock (pending)
                                    incomingQos2[id] = message;
                                Send(Packet(PUBREC << 4, new[] { (byte)(id >> 8), (byte)id }));
                            }
                            break;
                        case PUBREL:
                            ushort relId = (ushort)((body[0] << 8) | body[1]);
                            MqttApplicationMessage released;
                            lock (pending)
                            {
                                incomingQos2.TryGetValue(relId, out released);
                                incomingQos2.Remove(relId);
                            }
                            if (released != null)
                                Raise(ApplicationMessageReceivedAsync, new MqttApplicationMessageReceivedEventArgs { ApplicationMessage = released }).Wait();
                            Send(Packet(PUBCOMP << 4, new[] { body[0], body[1] }));
                            break;
                        case PUBACK:
                        case SUBACK:
                        case UNSUBACK:
                            Acknowledged(body);
                            break;
                        case PINGRESP:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            Lost(current, error).Wait();
        }

        private readonly Dictionary<ushort, MqttApplicationMessage> incomingQos2 = new Dictionary<ushort, MqttApplicationMessage>();

        /// <summary>Ends the connection once (by DisconnectAsync or by the broker): fails what waits for an answer and raises DisconnectedAsync.</summary>
        private async Task Lost(int current, Exception error)
        {
            if (Interlocked.CompareExchange(ref connection, current + 1, current) != current)
                return;
            IsConnected = false;
            keepAlive?.Dispose();
            keepAlive = null;
            try { tcp?.Close(); } catch (Exception) { }
            tcp = null;
            stream = null;
            lock (pending)
            {
                foreach (var answer in pending.Values)
                    answer.TrySetException(new IOException("MQTT: the connection was closed.", error));
                pending.Clear();
            }
            await Raise(DisconnectedAsync, new MqttClientDisconnectedEventArgs());
        }

        private static async Task Raise<T>(Func<T, Task> handlers, T e)
        {
            if (handlers == null)
                return;
            foreach (Func<T, Task> handler in handlers.GetInvocationList())
            {
                try
                {
                    await handler(e);
                }
                catch (Exception)
                {
                    // As MQTTnet does, an exception in a handler does not end the connection.
                }
            }
        }
    }

    public class MqttClientConnectedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The arguments carry nothing in this stub, while MQTTnet's disconnected arguments also report
    /// the exception, the reason and whether the client had been connected.
    /// </summary>
    public class MqttClientDisconnectedEventArgs : EventArgs
    {
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessage ApplicationMessage { get; set; }
    }

    public class MqttClientOptions
    {
        public string Server { get; set; }
        public int Port { get; set; } = 1883;
        /// <summary>
        /// This is null by default, so CONNECT carries an empty client identifier, whereas
        /// MQTTnet's options start with a generated GUID.
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// This defaults to false here, whereas MQTTnet's option defaults to true, so the broker
        /// keeps the session unless WithCleanSession is called.
        /// </summary>
        public bool CleanSession { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public TimeSpan KeepAlivePeriod { get; set; } = TimeSpan.FromSeconds(15);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);
        public MqttProtocolVersion ProtocolVersion { get; set; } = MqttProtocolVersion.V311;
        public bool RequestProblemInformation { get; set; }
        public bool RequestResponseInformation { get; set; }
    }

    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithTcpServer(string server, int? port = null)
        {
            options.Server = server;
            if (port.HasValue) options.Port = port.Value;
            return this;
        }

        public MqttClientOptionsBuilder WithClientId(string clientId) { options.ClientId = clientId; return this; }
        public MqttClientOptionsBuilder WithCleanSession(bool value = true) { options.CleanSession = value; return this; }
        public MqttClientOptionsBuilder WithCredentials(string userName, string password) { options.UserName = userName; options.Password = password; return this; }
        public MqttClientOptionsBuilder WithProtocolVersion(MqttProtocolVersion value) { options.ProtocolVersion = value; return this; }
        public MqttClientOptionsBuilder WithRequestProblemInformation(bool value = true) { options.RequestProblemInformation = value; return this; }
        public MqttClientOptionsBuilder WithRequestResponseInformation(bool value = true) { options.RequestResponseInformation = value; return this; }
        public MqttClientOptions Build() { return options; }
    }

    public class MqttClientSubscribeOptions
    {
        public List<MqttTopicFilter> TopicFilters { get; } = new List<MqttTopicFilter>();
    }

    public class MqttClientSubscribeOptionsBuilder
    {
        private readonly MqttClientSubscribeOptions options = new MqttClientSubscribeOptions();

        /// <summary>noLocal, retainAsPublished and retainHandling are MQTT 5 options: MQTT 3.1.1 has no place for them.</summary>
        public MqttClientSubscribeOptionsBuilder WithTopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce, bool noLocal = false, bool retainAsPublished = false, MqttRetainHandling retainHandling = MqttRetainHandling.SendAtSubscribe)
        {
            options.TopicFilters.Add(new MqttTopicFilter { Topic = topic, QualityOfServiceLevel = qualityOfServiceLevel });
            return this;
        }

        public MqttClientSubscribeOptions Build() { return options; }
    }
}
