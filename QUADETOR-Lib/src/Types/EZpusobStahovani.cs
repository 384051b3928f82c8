namespace QUADETOR.Types
{
    /// <summary>
    /// How a download picks its records (all, from a time, from a record, gaps, GPRS auto-scan...).
    /// </summary>
    public enum EZpusobStahovani
    {
        AllData,
        FromTime,
        FromRec,
        FromToTime,
        TimeInterval,
        OnlyLast,
        TillCurrentRecord,
        NEW_DATA,
        AutoGetNotUploaded,
        HledatMezery,
        GPRS_AutoScan,
        PosledniHodina,
        ByTimeRange,
        DefinedRange,
        CurrentFast,
        OneTime,
        Console,
        RAM,
        SMP,
        AkumulaceZAS,

        // Other names the callers use for the ways above.
        All = AllData,
        Vse = AllData,
        BY_DATE = FromTime,
        PODLE_CASU = FromTime,
        PodleCasu = FromTime,
        BY_RECORDS = FromRec,
        PODLE_CISLA = FromRec,
        TO_NOW = TillCurrentRecord,
        EMPTY_ITEMS = HledatMezery,
        Chybejici = HledatMezery,
        Novych = NEW_DATA,
        StaveNove = NEW_DATA,
        GPRS = GPRS_AutoScan,
        Interval = TimeInterval,
    }
}
