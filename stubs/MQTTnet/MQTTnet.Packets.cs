// Stand-in for MQTTnet.Packets: the topic filter of a subscription.
using MQTTnet.Protocol;

namespace MQTTnet.Packets
{
    public class MqttTopicFilter
    {
        public string Topic { get; set; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
    }
}
