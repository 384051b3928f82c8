// Stand-in for MQTTnet (client API as the project calls it): the factory, the application message and its builder; the client in MQTTnet.Client speaks MQTT 3.1.1 over TCP.
using System.Text;
using MQTTnet.Client;
using MQTTnet.Protocol;

namespace MQTTnet
{
    public class MqttFactory
    {
        public IMqttClient CreateMqttClient()
        {
            return new MqttClient();
        }

        public MqttClientSubscribeOptionsBuilder CreateSubscribeOptionsBuilder()
        {
            return new MqttClientSubscribeOptionsBuilder();
        }
    }

    /// <summary>
    /// Only the topic, payload, QoS and retain flag are kept; MQTTnet's message also carries MQTT 5
    /// fields such as content type, response topic and user properties.
    /// </summary>
    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public byte[] Payload { get; set; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
        public bool Retain { get; set; }
    }

    public class MqttApplicationMessageBuilder
    {
        private readonly MqttApplicationMessage message = new MqttApplicationMessage();

        public MqttApplicationMessageBuilder WithTopic(string topic) { message.Topic = topic; return this; }
        public MqttApplicationMessageBuilder WithPayload(byte[] payload) { message.Payload = payload; return this; }
        public MqttApplicationMessageBuilder WithPayload(string payload) { message.Payload = payload == null ? null : Encoding.UTF8.GetBytes(payload); return this; }
        public MqttApplicationMessageBuilder WithQualityOfServiceLevel(MqttQualityOfServiceLevel qualityOfServiceLevel) { message.QualityOfServiceLevel = qualityOfServiceLevel; return this; }
        public MqttApplicationMessageBuilder WithRetainFlag(bool value = true) { message.Retain = value; return this; }
        public MqttApplicationMessage Build() { return message; }
    }
}
