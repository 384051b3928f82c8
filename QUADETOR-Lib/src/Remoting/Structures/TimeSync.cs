using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Time synchronisation settings and state of the service, as sent to the client. (XML message payload)
    /// </summary>
    [Serializable]
    public class TimeSync
    {
        // Members as the online service (ENVIS.Online TimeSyncOps) and client (ENVIS.Online.Client TimeSyncOpsPanel) use them.
        public QUADETOR.Communication.DeviceUrl DeviceUrl;
        /// <summary>Hours between two settings of the device clock.</summary>
        public int RepTime;
        public bool Enabled;

        public TimeSync()
        {
        }

        public TimeSync(QUADETOR.Communication.DeviceUrl url, int repTime, bool enabled)
        {
            DeviceUrl = url;
            RepTime = repTime;
            Enabled = enabled;
        }

        /// <summary>The settings of <paramref name="ts"/> for the device at <paramref name="url"/>.</summary>
        public TimeSync(QUADETOR.Communication.DeviceUrl url, TimeSync ts)
        {
            DeviceUrl = url;
            RepTime = ts.RepTime;
            Enabled = ts.Enabled;
        }
    }
}
