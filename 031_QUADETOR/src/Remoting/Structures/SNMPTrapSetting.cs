using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// One SNMP trap receiver. (XML message payload)
    /// </summary>
    [Serializable]
    public class SNMPTrapSetting
    {
    }
}
