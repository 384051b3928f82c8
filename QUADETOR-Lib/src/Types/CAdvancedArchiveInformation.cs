/*
 * Mutable data holder for one archive: its type, a cycling flag, four record numbers each paired
 * with a time, and an optional CArchiveFinderInformation that is null by default.
 */
using System;
using System.Data.SqlClient;

namespace QUADETOR.Types
{
    public class CAdvancedArchiveInformation
    {
        public EArchiveType Archive = EArchiveType.Undefined;
        public Boolean isCycling;
        public int Rec_0 = 0;
        public DateTime TimeOfRec_0;
        public int Rec_MAX = 0;
        public DateTime TimeOfRec_MAX;
        public int Rec_Start = 0;
        public DateTime TimeOfRec_Start;
        public int Rec_Last = 0;
        public DateTime TimeOfRec_Last;
        public CArchiveFinderInformation Info = null;
    }
}
