/*
 * Pairs a list of archive types with one database configuration, so several archive types share a
 * single target.
 */
using QUADETOR.Types;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class ArcPatchArcTypesDB
    {
        /// <summary>
        /// Each enum value becomes a separate ListOfArcTypes element in the stated XML namespace.
        /// </summary>
        [XmlElement(Namespace = "QUADETOR.Types.EArchiveType", ElementName = "ListOfArcTypes")]
        public List<EArchiveType> ArcType { get; set; }
        public ToDB DB { get; set; }

        /// <summary>
        /// Parameterless constructor for XmlSerializer; both members stay null until set.
        /// </summary>
        public ArcPatchArcTypesDB()
        {

        }
        public ArcPatchArcTypesDB(List<EArchiveType> ArchiveTypes, ToDB DBConfig)
        {
            DB = DBConfig;
            ArcType = ArchiveTypes;
        }
    }
}
