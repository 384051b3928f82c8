using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Database export request and its settings. (XML message payload)
    /// </summary>
    [Serializable]
    public class DBExport
    {
    }
}
