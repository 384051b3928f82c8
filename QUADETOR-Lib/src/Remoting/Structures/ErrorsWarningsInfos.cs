using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Watchdog display setting of errors, warnings and infos. (XML message payload)
    /// </summary>
    [Serializable]
    public class ErrorsWarningsInfos
    {
    }
}
