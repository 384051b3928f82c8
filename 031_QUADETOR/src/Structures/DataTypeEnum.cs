namespace QUADETOR.Structures
{
    /// <summary>
    /// Kind of a described quantity (plain value, energy counter, hidden, virtual...).
    /// </summary>
    public enum DataTypeEnum
    {
        Value,
        Normal,
        Energy,
        Counter,
        Virtual,
        HiddenData,
        Bit,
        Double,
        Int,
        Timestamp,
        None,
    }
}
