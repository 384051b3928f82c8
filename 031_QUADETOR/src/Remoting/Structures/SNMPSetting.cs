using System.Xml.Schema;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class SNMPSetting
    {
        [XmlElement("ListenerEnabled")]
        public bool ListenerEnabled { get; set; }

        public SNMPSetting(bool listenerEnabled)
        {
            this.ListenerEnabled = listenerEnabled;
        }

        public SNMPSetting()
        {

        }


    }
}
