using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Request for the stored settings of one device. (XML message payload)
    /// </summary>
    [Serializable]
    public class LoadDevSetting
    {
    }
}
