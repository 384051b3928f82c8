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
        // States the online service (ENVIS.Online) sets on its download, patching and export jobs.
        Ques,
        Unlicensed,
        Start,
        Down,
        Downloaded,
        Terminated,
        Working,
        OK,
        BadUrl,
        OpenDev,
        CONNECTING,
        ONLINE,
        STOPPED_BY_USER,
        HDDUndersize,
    }
}
