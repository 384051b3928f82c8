/*
 * Manages MQTT client connections and turns incoming payloads into device updates. MQTTmanager
 * keeps a list of Server objects and reuses one when all five connection values match. Each Server
 * wraps an MQTTnet v5 client: on connect it subscribes to every topic in ListSubscribe, on
 * disconnect it reconnects after ten seconds while KeepConnected is set, and each received payload
 * is parsed by KMBpacket, with groups of type 85 passed to UniversalPacketManager. State changes,
 * subscriptions, raw data and device updates reach subscribers through ServerEvent as EventClass
 * values.
 */
using log4net.Repository.Hierarchy;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Formatter;
using MQTTnet.Packets;
using MQTTnet.Protocol;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using static QUADETOR.Lib.MQTTmanager;

namespace QUADETOR.Lib
{

    public class MQTTmanager
    {
        /// <summary>
        /// Servers are only ever added. Close disconnects them but leaves them in the list.
        /// </summary>
        public List<Server> ListServer = new List<Server>();

        public MQTTmanager()
        {

        }

        /// <summary>
        /// Starts a disconnect on every server, then polls up to 20 times at 200 ms. It blocks for
        /// at most about four seconds and returns whether or not every disconnect has finished.
        /// </summary>
        public void Close()
        {
            if (ListServer.Count == 0)
            {
                return;
            }
            Task[] Tasks = new Task[ListServer.Count];
            for (int c = 0; c < ListServer.Count; c++)
            {
                Tasks[c] = ListServer[c].Close();
            }

            for (int c = 0; c < 20; c++)
            {
                int cnt = 0;
                for (int d = 0; d < Tasks.Length; d++)
                    if (Tasks[d] == null || Tasks[d].IsCompleted || Tasks[d].IsCanceled || Tasks[d].IsFaulted)
                    {
                        cnt++;
                    }
                if (cnt == Tasks.Length)
                    break;
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Returns the existing server for identical values, so callers with the same settings
        /// share one connection and its subscription list.
        /// </summary>
        public Server AddClient(string ClientID, string Client_user, string Client_pass, string Broker, int BrokerPort)
        {
            Server ret = GetClient(ClientID, Client_user, Client_pass, Broker, BrokerPort);
            if (ret == null)
            {
                ret = new Server(ClientID, Client_user, Client_pass, Broker, BrokerPort);
                ListServer.Add(ret);
            }
            return ret;
        }
        public Server GetClient(string ClientID, string Client_user, string Client_pass, string Broker, int BrokerPort)
        {
            foreach (Server ss in ListServer)
            {
                // An exact, case-sensitive comparison of all five values, where the first match
                // wins.
                if (ss.ClientID.Equals(ClientID))
                    if (ss.Client_user.Equals(Client_user))
                        if (ss.Client_pass.Equals(Client_pass))
                            if (ss.Broker.Equals(Broker))
                                if (ss.BrokerPort == BrokerPort)
                                    return ss;
            }
            return null;
        }
        public class Server
        {
            public string ClientID = "";
            public string Client_user = "test_user";
            public string Client_pass = "<password>";
            
            /// <summary>
            /// Topics survive reconnects. The connected handler subscribes to all of them again
            /// because the session is opened clean.
            /// </summary>
            public List<string> ListSubscribe = new List<string>();

            public EServerState state;

            public MqttFactory factory;
            public IMqttClient mqttClient;
            public MqttClientOptions options;
            public UniversalPacketManager UPM;
            public KMBpacket quadetorPacket;

            public string Broker;
            public int BrokerPort;

            /// <summary>
            /// Set by Connect and cleared by Close. The disconnect handler and ReconnectAfterDelay
            /// read it to decide whether to reconnect.
            /// </summary>
            public bool KeepConnected;

            public bool AddClientEvent = false;
            public bool AddClientEvent2 = false;
            public delegate void ServerStateEventHandler(EventClass e);
            public event ServerStateEventHandler ServerEvent;
            /// <summary>
            /// _ServerState raises this private event through BeginInvoke, so state, subscribe and
            /// data notifications reach ServerEvent handlers asynchronously rather than inside the
            /// client's callback.
            /// </summary>
            private event ServerStateEventHandler _ServerEvent;
            private void _ServerState(EventClass e)
            {
                _ServerEvent.BeginInvoke(e, null, null);
            }
            /// <summary>
            /// Drops all outside handlers. The internal relay stays attached because it reads
            /// ServerEvent each time it fires.
            /// </summary>
            public void ClearServerEvent()
            {
                ServerEvent = null;
            }

            public Server(string ClientID, string Client_user, string Client_pass, string Broker, int BrokerPort)
            {
                // The lambda reads ServerEvent when it fires, so handlers added or cleared later
                // are still honoured.
                _ServerEvent += (EventClass e) => { ServerEvent?.Invoke(e); };
                this.ClientID = ClientID;
                this.Broker = Broker;
                this.BrokerPort = BrokerPort;
                this.Client_user = Client_user;
                this.Client_pass = Client_pass;

                quadetorPacket = new KMBpacket(false);
                UPM = new UniversalPacketManager();
                // Device updates bypass the asynchronous relay and are raised directly from UPM
                // during message handling.
                UPM.UpdateDeviceEvent += (UniversalPacketManager.Device d) => { ServerEvent?.Invoke(new EventClass(d)); };

                factory = new MqttFactory();
                mqttClient = factory.CreateMqttClient();

                // A clean MQTT 5 session with user and password credentials, which is why topics
                // are kept locally and resubscribed after every connect.
                options = new MqttClientOptionsBuilder()
                                    .WithTcpServer(Broker, BrokerPort)
                                    .WithClientId(ClientID)
                                    .WithCleanSession(true)
                                    .WithCredentials(Client_user, Client_pass)
                                    .WithProtocolVersion(MqttProtocolVersion.V500)
                                    .WithRequestProblemInformation(true) // v5
                                    .WithRequestResponseInformation(true)
                                    .Build();

                mqttClient.ConnectedAsync += (e) => {

                    state = EServerState.Connected;
                    _ServerState(new EventClass(state));

                    string topics = "";
                    // With an empty list, only the Connected event is raised.
                    if (ListSubscribe.Count > 0)
                    {
                        var subscribeOptionsBuilder = factory.CreateSubscribeOptionsBuilder();

                        for (int c = 0; c < ListSubscribe.Count; c++)
                        {
                            // Every topic uses QoS 0 and asks the broker to send retained messages
                            // at subscribe time.
                            subscribeOptionsBuilder.WithTopicFilter(ListSubscribe[c], MqttQualityOfServiceLevel.AtMostOnce, false, false, MqttRetainHandling.SendAtSubscribe);
                        }
                        MqttClientSubscribeOptions mqttSubscribeOptions = subscribeOptionsBuilder.Build();

                        topics = string.Join(",", ListSubscribe);

                        // Not awaited, so the Subscribe event below is raised once the request is
                        // issued, not when the broker acknowledges it.
                        mqttClient.SubscribeAsync(mqttSubscribeOptions);

                        _ServerState(new EventClass(Eevent.Subscribe, topics));
                    }

                    return Task.CompletedTask;
                };
                mqttClient.DisconnectedAsync += (e) =>
                {
                    state = EServerState.Disconnected;
                    _ServerState(new EventClass(state));
                    // A Close clears KeepConnected first, so only unexpected disconnects schedule
                    // a retry.
                    if (KeepConnected)
                        ReconnectAfterDelay();
                    return Task.CompletedTask;
                };
                mqttClient.ApplicationMessageReceivedAsync += (e) =>
                {
                    _ServerState(new EventClass(e.ApplicationMessage.Topic, e.ApplicationMessage.Payload));
                    // Every payload is first reported raw as a Data event, then handed to the
                    // packet parser. Only a non-null group with typ 85 reaches UPM, and anything
                    // else is dropped.
                    KMBpacket.Group grp = quadetorPacket.ProcessData(e.ApplicationMessage.Payload);
                    if (grp != null)
                    {
                        if (grp.typ == 85)
                        {
                            UPM.ProcessGroup(grp);
                        }
                    }
                    return Task.CompletedTask;
                };
            }
            /// <summary>
            /// KeepConnected is stored even when the client is already connected, in which case
            /// null is returned instead of a connect task.
            /// </summary>
            public Task Connect(bool KeepConnected)
            {
                this.KeepConnected = KeepConnected;

                if (mqttClient.IsConnected)
                {
                    return null;
                }
                state = EServerState.Connecting;
                _ServerState(new EventClass(state));
                return mqttClient.ConnectAsync(options);
            }
            /// <summary>
            /// KeepConnected is cleared before disconnecting so the disconnect handler schedules no
            /// reconnect. Returns null when the client is not connected.
            /// </summary>
            public Task Close()
            {
                KeepConnected = false;

                if (!mqttClient.IsConnected)
                {
                    return null;
                }
                state = EServerState.Disconnecting;
                _ServerState(new EventClass(state));
                return mqttClient.DisconnectAsync();
            }

            /// <summary>
            /// Duplicate topics are ignored. A new topic is always stored for the next connect, and
            /// it is subscribed at once only when the client is already connected.
            /// </summary>
            public void AddSubscribe(string s)
            {
                if (ListSubscribe.Contains(s))
                    return;
                ListSubscribe.Add(s);
                if (mqttClient.IsConnected)
                {
                    MqttClientSubscribeOptions mqttSubscribeOptions = factory.CreateSubscribeOptionsBuilder().WithTopicFilter(s, MqttQualityOfServiceLevel.AtMostOnce, false, false, MqttRetainHandling.SendAtSubscribe).Build();
                    mqttClient.SubscribeAsync(mqttSubscribeOptions);
                    _ServerState(new EventClass(Eevent.Subscribe, s));
                }
            }
            /// <summary>
            /// While disconnected, removing a topic only edits the list, which keeps it from being
            /// subscribed on the next connect.
            /// </summary>
            public void RemoveSubscribe(string s)
            {
                if (!ListSubscribe.Contains(s))
                    return;
                ListSubscribe.Remove(s);
                if (mqttClient.IsConnected)
                {
                    mqttClient.UnsubscribeAsync(s);
                    _ServerState(new EventClass(Eevent.Unsubscribe, s));
                }
            }

            /// <summary>
            /// KeepConnected is checked again after the ten-second wait, so a Close during the wait
            /// cancels the retry.
            /// </summary>
            private async void ReconnectAfterDelay()
            {
                await Task.Delay(TimeSpan.FromSeconds(10));
                if (KeepConnected)
                    Connect(KeepConnected);
            }

            public enum Eevent
            {
                ServerState,
                Subscribe,
                Unsubscribe,
                Data,
                UPM,
            }
            /// <summary>
            /// Which fields are set depends on the constructor: ServerState for state changes, text
            /// for Subscribe and Unsubscribe, topic and data for Data, and device for UPM.
            /// </summary>
            public class EventClass
            {
                public Eevent typeOfEvent;
                public EServerState ServerState;
                public string text;
                public string topic;
                public byte[] data;

                public UniversalPacketManager.Device device;

                public EventClass(EServerState ServerState)
                {
                    this.typeOfEvent = Eevent.ServerState;
                    this.ServerState = ServerState;
                }
                public EventClass(Eevent typeOfEvent, string s)
                {
                    this.typeOfEvent = typeOfEvent;
                    text = s;
                }
                public EventClass(string topic, byte[] d)
                {
                    typeOfEvent = Eevent.Data;
                    this.topic = topic;
                    data = d;
                }
                public EventClass(UniversalPacketManager.Device device)
                {
                    typeOfEvent = Eevent.UPM;
                    this.device = device;
                }
            }

        }
        public enum EServerState
        {
            Disconnected,
            Disconnecting,
            Connecting,
            Connected
        }
    }
}
