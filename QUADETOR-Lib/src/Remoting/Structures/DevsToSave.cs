using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Devices of the current connection to be stored by the service. (XML message payload)
    /// </summary>
    [Serializable]
    public class DevsToSave
    {
        // Members as the online service (ENVIS.Online DeviceList) uses them.
        public int DevID;
    }
}
