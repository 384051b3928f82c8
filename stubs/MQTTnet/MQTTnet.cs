// Stand-in for MQTTnet (client API as the project calls it): it holds options and subscriptions but never reaches a broker.
using MQTTnet.Client;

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

    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public byte[] Payload { get; set; }
    }
}
