using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Actual-data gadget settings of one device. (XML message payload)
    /// </summary>
    [Serializable]
    public class Gadget_ActDataConfig
    {
    }
}
