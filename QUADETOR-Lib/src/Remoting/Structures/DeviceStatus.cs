using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Data collection status of one device in the service. (XML message payload)
    /// </summary>
    [Serializable]
    public class DeviceStatus
    {
        // Members as the online service's device check (ENVIS.Online DeviceStatusTesting) uses them.
        public QUADETOR.Communication.DeviceUrl DevUrl;
        public bool Enabled;
        /// <summary>Minutes between two checks of the device.</summary>
        public int Period;
        public DateTime LastTime;
        public bool LastResult;
        public int FailCount;
    }
}
