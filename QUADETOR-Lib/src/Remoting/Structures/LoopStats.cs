/*
 * Holds the progress counters and last result of a running download loop for XML transfer. The
 * setters of SucDownload, TotalDownload, StatusResultEnum and IDT raise the Changed flag. The
 * other properties change without touching it.
 */
using QUADETOR.Lib;
using System;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{


    public class LoopStats
    {
        /// <summary>
        /// Posledni rozjeti smycky
        /// </summary>
        public bool LastDownload { get; set; }

        /// <summary>
        /// Uspesne spojeni v aktualnim cyklu
        /// </summary>
        public int SucDownload {
            get { return sucDownload; }
            set {
                Changed = true;
                sucDownload = value;
            }
        }
        int sucDownload;
        /// <summary>
        /// Not serialized, and nothing in this class clears it. Because XmlSerializer assigns
        /// through the setters, a freshly deserialized instance already has it set when any flagged
        /// element was present.
        /// </summary>
        [XmlIgnore]
        public bool Changed = false;
        public int TotalDownload {
            get { return totalDownload; }
            set { 
                
                Changed = true;
                totalDownload = value; 
            }
        }
        int totalDownload;
        /// <summary>
        /// Uspesne spojeni v aktualnim cyklu, posledni vystup (po prekroceni casu posledního spojeni)
        /// </summary>
        public int SucDownloadLastReport { get; set; }

        /// <summary>
        /// Celkovy pocet hodnot ke stahu v aktualnim cyklu
        /// </summary>
        public int TotalDownloadLastReport { get; set; }

        /// <summary>
        /// Status cyklu
        /// </summary>
        public Progress Progress
        {
            // Unlike the counters, assigning Progress leaves Changed untouched.
            get { return progress; }
            set { progress = value; }
        }
        Progress progress;

        /// <summary>
        /// Popis  posledniho spojeni - stav
        /// </summary>
        public string StatusResult { get; set; }

        /// <summary>
        /// Popis  posledniho spojeni - stav - enumerator
        /// </summary>
        public QUADETOR.Lib.DownloadManager.EDownloadResul StatusResultEnum {
            get { return statusResultEnum; }
            set {
                Changed = true;
                statusResultEnum = value; 
            }
        }
        QUADETOR.Lib.DownloadManager.EDownloadResul statusResultEnum;

        /// <summary>
        /// Cas posledniho posledniho spojeni
        /// </summary>
        [XmlElement("IDTime")]
        public DateTime IDT {
            // Serialized as IDTime; assigning it also raises Changed.
            get
            {
                return iDT;
            }
            set {
                Changed = true;
                iDT = value; 
            } 
        }
        DateTime iDT;
    }
    

}
