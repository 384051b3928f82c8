namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Archive numbers as the device reports them in the status block of an archive answer
    /// (see SmpArchiveBase.ArchiveListFactory and ArchDescriptionDB.SMPArchiveType).
    /// </summary>
    public enum SmpArchiveTypes : byte
    {
        Main = 0,
        Sprof = 1,
        Mprof = 2,
        Log = 3,
        PQMain = 4,
        PQEvent = 5,
        Jaltaro = 6,
        Pmax = 7,
        PQOscilograms = 8,
        PQEventTrends = 9,
        HDO = 10,
        RawData = 11,
        MM = 12,
        Histogram = 13,
        Unbalance = 14,
        ELog = 15,
        Trend = 16,
        Avg = 17,
        H2M = 18,
        LB = 19,
        LB2 = 20,
        Debug = 50,

        ARCH_MAIN = Main,
        ARCH_SPROFILE = Sprof,
        ARCH_MPROFILE = Mprof,
        ARCH_LOG = Log,
        ARCH_PQMAIN = PQMain,
        ARCH_PQEVENTS = PQEvent,
        ARCH_JALTARO = Jaltaro,
        ARCH_PMAX = Pmax,
        ARCH_PQEVENTWAVE = PQOscilograms,
        ARCH_PQEVENTTREND = PQEventTrends,
        ARCH_HDO = HDO,
        ARCH_RAWWAVE = RawData,
        ARCH_MM = MM,
        ARCH_HISTOGRAM = Histogram,
        ARCH_UNBALANCE = Unbalance,
        ARCH_ELOG = ELog,
        ARCH_TREND = Trend,
        ARCH_AVG = Avg,
        ARCH_H2M = H2M,
        ARCH_LB = LB,
        ARCH_LB2 = LB2,
    }
}
