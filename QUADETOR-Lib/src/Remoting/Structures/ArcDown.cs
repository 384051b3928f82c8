/*
 * Holds the settings of one archive download job as a plain object that XmlSerializer can write
 * and read back. The settings cover the archive type, the device addresses, the time settings, the
 * download method and destination, the database or file target, the filters and result lists. The
 * attributes fix some XML element names; members without an attribute keep their own names. The
 * isDB field is left out of the XML.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.Act;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class ArcDown
    {

        /// <summary>
        /// Written as element Arc_Type in the stated XML namespace, so a reader must match both the
        /// name and the namespace to get the value back.
        /// </summary>
        [XmlElement(Namespace = "QUADETOR.Structures.SMP.SmpDevice.EArchiveType", ElementName = "Arc_Type")]
        public EArchiveType ArcType { get; set; }

        public int LoopRepeatTime { get; set; }

        public DateTime StartTime { get; set; }

        [XmlElement("Down_Method")]
        public EZpusobStahovani DownMethod { get; set; }

        [XmlElement("Down_Destination")]
        public EDestinationStahovani DownDest { get; set; }

        public ToDB DB { get; set; }

        /// <summary>
        /// With XmlElement on a list, each byte is written as its own ListOfDevicesAddresses
        /// element directly under the parent, with no wrapping list element.
        /// </summary>
        [XmlElement("ListOfDevicesAddresses")]
        public List<byte> DeviceAddresses { get; set; }

        public ArcParam ArcParam { get; set; }

        public TimeRange TimeRange { get; set; }

        /// <summary>
        /// This public field is excluded from the XML, so after deserialization it is always false,
        /// whatever the sender had set.
        /// </summary>
        [XmlIgnore]
        public bool isDB;

        /// <summary>
        /// Konfigurace analogových vstupů MCA8
        /// </summary>
        public SmpArcConfig ArcConfig { get; set; }

        /// <summary>
        /// This public field has no attribute, yet XmlSerializer still writes it under its own
        /// name.
        /// </summary>
        public int LoopID;

        /// <summary>
        /// Soumar do Csv souboru
        /// </summary>
        public ToFile ToFile { get; set; }

        public int FilterIndex { get; set; }

        public bool isPaused { get; set; }

        public ActDataFilter actDataFilter { get; set; }

        public AvgDataFilter avgDataFilter { get; set; }
        public bool Now { get; set; }
        public int OpType { get; set; }
        public int TimeToLive { get; set; }
        public int bytelimit { get; set; }
        public ActDictList ActDataList { get; set; }
        public List<ResArchive> ResArchiveList { get; set; }

        public string RestObj { get; set; }
        public string RestMeas { get; set; }

    }
}
