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
    }
}
