namespace QUADETOR.Structures
{
    /// <summary>
    /// Kind of a described quantity (plain value, energy counter, hidden, virtual...), by the names its users give.
    /// </summary>
    public enum DataTypeEnum
    {
        Undefined,
        Unspecified,
        Custom,
        Value,
        Normal,
        Energy,
        kWh,
        Counter,
        Cyclic,
        Virtual,
        Calc,
        HiddenData,
        Reserved,
        Bit,
        UChar,
        Int,
        UNSIGNED32BIT,
        Double,
        eREAL,
        FLOATing,
        VACurrent,
        Timestamp,
        None,
        DataTypeIsReal,
        DataTypeIsEnergy,
        DataTypeIsBitFlag,
    }
}
