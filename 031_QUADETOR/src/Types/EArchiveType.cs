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
        HistArchive = 13,
        UNBArchive = 14,
        ELOGArchive = 15,
        TrendArchive = 16,
        AvgArchive = 17,
        H2M = 18,
        LB = 19,
        LB2 = 20,
        GOTArchive = 21,
        CashArchive = 22,
        EDArchive = 23,
        WEEKArchive = 24,
        MMCArchive = 25,
        MSDArchive = 26,
        UserArchive = 27,
        UserEnergyArchive = 28,
        EventArchive = 29,
        DebugArchive = 50,
        Undefined = 255,
    }
}
