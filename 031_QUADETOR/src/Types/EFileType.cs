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
    }
}
