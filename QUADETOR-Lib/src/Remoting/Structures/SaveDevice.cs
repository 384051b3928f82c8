/*
 * Pairs a device address with its KWZ data section and an optional build description, serialized
 * under DeviceURL and KWZConfig.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.KWZ;
using System.Xml.Serialization;
using static QUADETOR.Structures.KWZ.UniversalElmeterData;

namespace QUADETOR.Remoting.Structures
{
    public class SaveDevice
    {
        [XmlElement("DeviceURL")]
        public DeviceUrl DeviceUrl;

        /// <summary>
        /// Datova Sekce, parametry pro rizeni komunikaci
        /// </summary>
        [XmlElement("KWZConfig")]
        public DataSource KWZDataSource;

        /// <summary>
        /// Without an attribute, this is written under its own name and omitted when null.
        /// </summary>
        public TypeBuildDesc TypeBuildDesc;

        /// <summary>
        /// Lets XmlSerializer create instances; all fields stay null.
        /// </summary>
        public SaveDevice()
        {
        }

        public SaveDevice(DeviceUrl DevUrl, DataSource KWZData)
        {
            KWZDataSource = KWZData;
            DeviceUrl = DevUrl;
            // The two-argument form leaves the build description null, so it is absent from the
            // XML.
            TypeBuildDesc = null;
        }

        public SaveDevice(DeviceUrl DevUrl, DataSource KWZData, TypeBuildDesc TBDesc)
        {
            KWZDataSource = KWZData;
            DeviceUrl = DevUrl;
            TypeBuildDesc = TBDesc;
        }
    }
}
