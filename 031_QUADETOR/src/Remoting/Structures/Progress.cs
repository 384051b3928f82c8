namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// State of a background job (download, collection) as the service reports it.
    /// </summary>
    public enum Progress
    {
        None,
        Queued,
        Waiting,
        Starting,
        Running,
        Paused,
        Pausing,
        Error,
        Invalid,
        NotIdentified,
        NoLicense,
        HddIsOutOfFreeSpace,
        PositionNotAvailable,
    }
}
