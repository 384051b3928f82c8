namespace QUADETOR.Structures
{
    /// <summary>
    /// Long-frame command codes named in the code (the others are written as numbers).
    /// </summary>
    public enum EProtocolCommand : byte
    {
        READ_NOTEBOOK = 0x1F,
        WRITE_NOTEBOOK = 0x20,
    }
}
