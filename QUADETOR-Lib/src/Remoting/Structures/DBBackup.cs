using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Database backup request and its settings. (XML message payload)
    /// </summary>
    [Serializable]
    public class DBBackup
    {
        // Members as the online service (ENVIS.Online DatabaseBackup) uses them.
        public long ID;
        public bool Enabled;
        public ToDB ToDB;
        public string filename;
        public ENVIS.BackupSaveMode SaveMode;
        public int KeepBackups;
        /// <summary>Hours between backups; negative values name a calendar period as DBExport's.</summary>
        public int BackInterval;
        public DateTime BackupTime;
        public DateTime LastTime;
        public DateTime NextTime;
        public object LastResult;
        public System.Collections.Generic.List<string> EmailAddrList;
    }
}

namespace ENVIS
{
    /// <summary>
    /// How a database backup names its file: overwrite the one file, or keep time-stamped copies.
    /// </summary>
    public enum BackupSaveMode
    {
        Overwrite,
        CopyData,
    }
}
