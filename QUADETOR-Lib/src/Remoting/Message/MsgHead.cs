/*
 * Routing header of a message: client and service addresses, client name, message ID, request
 * name, device number and protocol version, each written under a longer XML element name.
 */
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Message
{ 
    /// <summary>
    /// Header soap zpravy
    /// </summary>
    public class MsgHead
    {
        [XmlElement("ClientAddress")]
        public string ClAddr { get; set; }
        [XmlElement("ClientQName")]
        public string Qname { get; set; }
        [XmlElement("ServiceAddress")]
        public string SvAddr { get; set; }
        [XmlElement("MsgID")]
        public int msgID { get; set; }
        [XmlElement("Request")]
        public string Req { get; set; }
        [XmlElement("Device")]
        public int Device {get; set;}
        /// <summary>
        /// Starts as 1.0. A deserialized message replaces it only when the ProtocolVersion element
        /// is present.
        /// </summary>
        [XmlElement("ProtocolVersion")]
        public string ProtVer = @"1.0";
    }
}
