using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Database backup request and its settings. (XML message payload)
    /// </summary>
    [Serializable]
    public class DBBackup
    {
    }
}
