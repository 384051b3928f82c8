using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// A drive of the service machine with its free space. (XML message payload)
    /// </summary>
    [Serializable]
    public class MyDriveInfo
    {
        // Members as the online service's GETDRIVESINFO (ENVIS.Online) fills them.
        public string Name;
        public long TotalSizeMB;
        public long FreeSpaceMB;
    }
}
