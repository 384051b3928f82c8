/*
 * Root of every remoting message, written as a Message element holding a head and a body; both
 * parts are created with the object, so neither starts out null.
 */
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Message
{ 
    /// <summary>
    /// SOAP zprava
    /// </summary>
    [XmlRoot("Message")]
    public class Msg
    {
        /// <summary>
        /// Serialized as MessageHead and MessageBody, so the XML names differ from the short field
        /// names.
        /// </summary>
        [XmlElement("MessageHead")]
        public MsgHead hd = new MsgHead();
        [XmlElement("MessageBody")]
        public MsgBody bd = new MsgBody();
    }
}
