using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Time synchronisation settings and state of the service, as sent to the client. (XML message payload)
    /// </summary>
    [Serializable]
    public class TimeSync
    {
    }
}
