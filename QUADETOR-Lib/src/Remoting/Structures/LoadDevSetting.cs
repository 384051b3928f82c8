using System;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Request for the stored settings of one device. (XML message payload)
    /// </summary>
    [Serializable]
    public class LoadDevSetting
    {
        // Members as the online service (ENVIS.Online DeviceList.Import) uses them.
        public bool ReplaceList;
        public bool OverwriteExistingDevs;
        public string PathToFile;
    }
}
