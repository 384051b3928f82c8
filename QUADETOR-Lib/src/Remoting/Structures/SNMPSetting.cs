using System.Xml.Schema;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class SNMPSetting
    {
        [XmlElement("ListenerEnabled")]
        public bool ListenerEnabled { get; set; }

        /// <summary>UDP port the service's agent listens on; 0 means the standard 161.</summary>
        public int Port { get; set; }

        public SNMPSetting(bool listenerEnabled)
        {
            this.ListenerEnabled = listenerEnabled;
        }

        public SNMPSetting()
        {

        }


    }
}
