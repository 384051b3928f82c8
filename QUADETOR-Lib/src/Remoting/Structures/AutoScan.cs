/*
 * Describes a scan over a set of device addresses in XML-serializable form. Along with the
 * addresses it holds an optional GPRS identity and connection, database parameters, loop
 * statistics and a repeat time.
 */
using QUADETOR.Communication;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class AutoScan
    {
        [XmlElement("ListOfDevicesAddresses")]
        public List<byte> DeviceAdress
        {
            get;
            set;
        }

        [XmlElement("GPRSIdentNumber")]
        public int GPRSIdentNmbr = 0;

        [XmlElement("GPRS_Url")]
        public DeviceUrl GPRS_Url = null;

        [XmlElement("DBParameters")]
        public ToDB ToDB { get; set; }

        [XmlElement("Stats")]
        public LoopStats LoopStats { get; set; }

        public int RepeatTime { get; set; }

    }
}
