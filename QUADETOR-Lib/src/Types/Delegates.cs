namespace QUADETOR.Types.Delegates
{
    /// <summary>
    /// Asks the user whether to try again; true means try again.
    /// </summary>
    public delegate bool DelegateTryAgainQuestion(string caption, string text);

    /// <summary>
    /// Asks what to do with a block the device keeps answering badly: 0 try again, 1 skip bad
    /// records in all later blocks, 2 skip bad records in this block, 3 skip the rest of the archive.
    /// </summary>
    public delegate int DelegateTryAgainSkipBadRecordsSkipWholeArchiveQuestion(string caption, string text);

    /// <summary>
    /// Shows a device error reply (command, error code, and a text or the device UID); true means
    /// the user chose to go on (for example after entering a key).
    /// </summary>
    public delegate bool DelegateShowMessageErrCode(int message, int err, string text);

    /// <summary>
    /// Reads the advanced information (record counts and times) of one archive of a device.
    /// </summary>
    public delegate QUADETOR.Types.CAdvancedArchiveInformation DelegateGetAdvancedArchiveInformation(QUADETOR.Communication.DeviceUrl deviceUrl, int archive, QUADETOR.Lib.EncryptionManager encryptM);
}
