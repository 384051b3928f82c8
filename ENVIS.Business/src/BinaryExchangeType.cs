namespace ENVIS.Business
{
    /// <summary>
    /// Record kind of an SMY/SMZ archive row (SmyzArchiveDataDB key.archType, the archive number
    /// the row was read from): TypeComunic is the data archive read over the communication line
    /// (archive 0); getEmptyIntervals looks for gaps only among those rows.
    /// </summary>
    public enum BinaryExchangeType : byte
    {
        TypeComunic = 0
    }
}
