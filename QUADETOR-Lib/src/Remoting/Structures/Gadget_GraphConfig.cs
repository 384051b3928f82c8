using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Graph gadget settings of one device. (XML message payload)
    /// </summary>
    [Serializable]
    public class Gadget_GraphConfig
    {
    }
}
