using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// One SNMP trap receiver. (XML message payload)
    /// </summary>
    [Serializable]
    public class SNMPTrapSetting
    {
        // Members as the online service (ENVIS.Online SNMPMain.SendTraps) uses them.
        public string IP;
        public int Port;
    }
}
