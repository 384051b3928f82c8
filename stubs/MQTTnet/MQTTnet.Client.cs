// Stand-in for MQTTnet.Client: a client that keeps its subscriptions and reports that no broker can be reached.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MQTTnet.Formatter;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public interface IMqttClient : IDisposable
    {
        bool IsConnected { get; }
        event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;
        Task ConnectAsync(MqttClientOptions options);
        Task DisconnectAsync();
        Task SubscribeAsync(MqttClientSubscribeOptions options);
        Task UnsubscribeAsync(string topic);
    }

    public class MqttClient : IMqttClient
    {
        private readonly List<string> topics = new List<string>();

        public bool IsConnected { get; private set; }
        public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;
        public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;
        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        /// <summary>
        /// There is no MQTT transport in this stand-in: the connection fails.
        /// </summary>
        public Task ConnectAsync(MqttClientOptions options)
        {
            IsConnected = false;
            return Task.FromException(new InvalidOperationException("MQTT stand-in: cannot connect to " + options?.Server + ":" + options?.Port));
        }

        public Task DisconnectAsync()
        {
            IsConnected = false;
            return Task.CompletedTask;
        }

        public Task SubscribeAsync(MqttClientSubscribeOptions options)
        {
            topics.AddRange(options.Topics);
            return Task.CompletedTask;
        }

        public Task UnsubscribeAsync(string topic)
        {
            topics.Remove(topic);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }

    public class MqttClientConnectedEventArgs : EventArgs
    {
    }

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
        public string ClientId { get; set; }
        public bool CleanSession { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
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
        public List<string> Topics { get; } = new List<string>();
    }

    public class MqttClientSubscribeOptionsBuilder
    {
        private readonly MqttClientSubscribeOptions options = new MqttClientSubscribeOptions();

        public MqttClientSubscribeOptionsBuilder WithTopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce, bool noLocal = false, bool retainAsPublished = false, MqttRetainHandling retainHandling = MqttRetainHandling.SendAtSubscribe)
        {
            options.Topics.Add(topic);
            return this;
        }

        public MqttClientSubscribeOptions Build() { return options; }
    }
}
