/*
 * Bundles a device connection, its loop statistics and a list of archive-type-to-database groups
 * for XML transfer. It also carries the download method, repeat time, pause and now flags, and
 * progress.
 */
using QUADETOR.Communication;
using QUADETOR.Types;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class ArcPatch
    {
        /// <summary>
        /// Each list item is written as its own ArcParams element, with no wrapper element.
        /// </summary>
        [XmlElement("ArcParams")]
        public List<ArcPatchArcTypesDB> ArcTypeDB;

        [XmlElement("Stats")]
        public LoopStats LoopStats;

        [XmlElement("DeviceUrl")]
        public DeviceUrl DevUrl;


        [XmlElement("Down_Method")]
        public EZpusobStahovani DownMethod { get; set; }

        public int LoopRepeatTime { get; set; }

        public bool isPaused { get; set; }

        public bool Now { get; set; }

        public Progress Progress { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the list and references stay
        /// null until the XML fills them.
        /// </summary>
        public ArcPatch()
        {

        }
        /// <summary>
        /// Keeps the caller's list and connection by reference, so later changes made by the caller
        /// show up here.
        /// </summary>
        public ArcPatch(List<ArcPatchArcTypesDB> ArcTypesDBs, DeviceUrl DeviceUrl)
        {
            ArcTypeDB = ArcTypesDBs;
            DevUrl = DeviceUrl;
        }


    }

}
