using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// General gadget settings of the object connection panel. (XML message payload)
    /// </summary>
    [Serializable]
    public class GadgetConfig
    {
    }
}
