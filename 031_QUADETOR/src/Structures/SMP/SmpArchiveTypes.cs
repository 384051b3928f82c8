namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Archive numbers as the device reports them in the status block of an archive answer
    /// (see SmpArchiveBase.ArchiveListFactory and archiveNames, and ArchDescriptionDB.SMPArchiveType).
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
        EventMLT = 9,
        HDO = 10,
        RawData = 11,
        MM = 12,
        Histogram = 14,
        PQEventVoltageDips = 15,
        PQEventLogs = 16,
        PQEventTrends = 17,
        Avg = 18,
        MinMax = 19,
        H2M = 24,
        LB = 25,
        LB2 = 26,
        Debug = 50,
        // Archives with no device number known from the code: distinct values only.
        ActData = 200,
        PQEventMinMax = 201,
        eZip = 202,
        Event_Das_GM = 203,
        Event_Start_GM = 204,
        Event_Stop_GM = 205,

        ARCH_MAIN = Main,
        ARCH_SPROFILE = Sprof,
        ARCH_MPROFILE = Mprof,
        ARCH_LOG = Log,
        ARCH_PQMAIN = PQMain,
        ARCH_PQEVENTS = PQEvent,
        ARCH_JALTARO = Jaltaro,
        ARCH_PMAX = Pmax,
        ARCH_PQEVENTWAVE = PQOscilograms,
        ARCH_PQEVENTTREND = EventMLT,
        ARCH_HDO = HDO,
        ARCH_RAWWAVE = RawData,
        ARCH_MM = MM,
        ARCH_HISTOGRAM = Histogram,
        ARCH_UNBALANCE = PQEventVoltageDips,
        ARCH_ELOG = PQEventLogs,
        ARCH_TREND = PQEventTrends,
        ARCH_AVG = Avg,
        ARCH_H2M = H2M,
        ARCH_LB = LB,
        ARCH_LB2 = LB2,
    }
}
