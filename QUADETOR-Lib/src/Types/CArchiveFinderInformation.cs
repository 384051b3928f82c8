/*
 * Mutable data holder for one archive's type, emptiness and cycling flags, counts and record
 * positions. ArchiveLength defaults to 1, RecRepeat to 10, and every other number to zero.
 */
using System;

namespace QUADETOR.Types
{
    public class CArchiveFinderInformation
    {
        public EArchiveType Archive = EArchiveType.Undefined;
        public Boolean ArchiveIsEmpty;
        public Int32 ArchiveCount = 0;
        public Int32 StartRec = 0;
        public Int32 StopRec = 0;
        public Int32 CurRec = 0;
        public int MaxRec = 0;
        public int MMaxRec = 0;
        public Int32 ArchiveLength = 1;
        public Int32 RecRepeat = 10;
        public float RecordInterval = 0.0f;
        public Boolean isCycling;
    }
}
