namespace QUADETOR.Types
{
    /// <summary>
    /// Archive kinds a download works on. The values are the device's archive numbers (the NAND
    /// summary casts ArchNumber to this type); Undefined is the default of unset fields.
    /// </summary>
    public enum EArchiveType
    {
        MainArchive = 0,
        SProfile = 1,
        MProfile = 2,
        LOG = 3,
        PQMainArchive = 4,
        PQEvents = 5,
        JaltaroArchive = 6,
        PmaxArchive = 7,
        PQOscilogram = 8,
        PQEventTrendArchive = 9,
        HDOArchive = 10,
        VLNYArchive = 11,
        MMArchive = 12,
        HistArchive = 14,
        UNBArchive = 15,
        ELOGArchive = 16,
        TrendArchive = 17,
        AvgArchive = 18,
        H2M = 24,
        LB = 25,
        LB2 = 26,
        GOTArchive = 27,
        CashArchive = 28,
        EDArchive = 29,
        WEEKArchive = 30,
        MMCArchive = 31,
        MSDArchive = 32,
        UserArchive = 33,
        UserEnergyArchive = 34,
        EventArchive = 35,
        DebugArchive = 50,
        Undefined = 255,
    }
}
