using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// The devices selected in the main window's device table (Devices_Form.SlcDevice), in table
    /// order: GetByIndex(i) gives the service's device ID (AvailableDevice.DevIdentNmbr) of the i-th.
    /// </summary>
    public class SlcDevices
    {
        private readonly List<int> ids = new List<int>();

        public int Count
        {
            get { lock (ids) return ids.Count; }
        }

        /// <summary>The ID of the i-th selected device, or 0 (the service's "no device") when fewer are selected.</summary>
        public int GetByIndex(int i)
        {
            lock (ids)
            {
                return i >= 0 && i < ids.Count ? ids[i] : 0;
            }
        }

        public void Set(IEnumerable<int> devIDs)
        {
            lock (ids)
            {
                ids.Clear();
                ids.AddRange(devIDs);
            }
        }
    }
}
