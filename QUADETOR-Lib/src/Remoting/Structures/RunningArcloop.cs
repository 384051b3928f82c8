/*
 * Bundles a running loop's parameters, statistics and device address for XML transfer, plus a
 * database Session that is excluded from serialization.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Remoting.Structures;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Informace o arcloopu, ktery je prave v behu
    /// </summary>
    public class RunningArcloop
    {
        /// <summary>
        /// Parametry arcloopu
        /// </summary>
        [XmlElement("ArcParams")]
        public ArcDown ArcDown;

        /// <summary>
        /// Statistika bezici smycky
        /// </summary>
        [XmlElement("Stats")]
        public LoopStats LoopStats;

        /// <summary>
        /// Komunikacni adresa zarizeni
        /// </summary>
        [XmlElement("DeviceUrl")]
        public DeviceUrl DevUrl; 

        /// <summary>
        /// Database session
        /// </summary>
        [XmlIgnore]
        public Session Session;

        /// <summary>
        /// Lets XmlSerializer create instances; every field stays null.
        /// </summary>
        public RunningArcloop()
        {

        }

        /// <summary>
        /// LoopStats and Session are left null here and must be assigned separately.
        /// </summary>
        public RunningArcloop(ArcDown ArcDwn, DeviceUrl DeviceUrl)
        {
            ArcDown = ArcDwn;
            DevUrl = DeviceUrl;
        }

    }
}
