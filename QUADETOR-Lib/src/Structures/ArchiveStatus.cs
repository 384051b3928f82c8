/*
 * Plain data holders for one archive: ArchiveStatus carries integer counters and flags,
 * ArchiveFlash carries record indices, flash start and end values and two timestamps, and Archive
 * pairs one of each.
 */
using System;
using System.Xml.Serialization;


namespace QUADETOR.Structures
{
    public class ArchiveStatus
    {
        public int ArchType;
        public int ArchNumber;
        public int Enabled;
        public int Cycled;
        public int CurRec;
        public int MaxRec;
        public int Id;
        public int ecc;
        public int Len;
        public int Repaired;
    }
    public class ArchiveFlash
    {
        public int Cycled;
        public int CurentI;
        public int FirstI;
        public int LastI;
        public System.DateTime TF;
        public System.DateTime TL;

        public int FlashEnd;
        public int FlashStart;


        
    }
    public class Archive
    {
        /// <summary>
        /// Both parts are created together with the Archive, so a new instance can be filled field
        /// by field without null checks.
        /// </summary>
        public ArchiveStatus Info = new ArchiveStatus();
        public ArchiveFlash Flash = new ArchiveFlash();
    }
}
