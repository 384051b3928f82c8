namespace QUADETOR.Types
{
    /// <summary>
    /// Export formats of downloaded records.
    /// </summary>
    public enum EFileType
    {
        none,
        CEA,
        XLS,
        CSV,
        BIN,
        SINGLE_BIN,
        SCI,
        ALL,
        EnvisServer,
        DRALETO,
        ceaBinFormat,
        FILETYPE_TXT,
        ff_CSV_ZIP,
        ff_EXCEL_ZIP,

        // Other names the callers use for the formats above.
        bin = CEA,
        ff_CSV = CSV,
        FILETYPE_CSV = CSV,
        ff_EXCEL = XLS,
        FILETYPE_XLS = XLS,
        exXls = XLS,
        exTxt = FILETYPE_TXT,
    }
}
