using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Data collection status of one device in the service. (XML message payload)
    /// </summary>
    [Serializable]
    public class DeviceStatus
    {
    }
}
