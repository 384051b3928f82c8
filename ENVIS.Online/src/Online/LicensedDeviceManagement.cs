using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using log4net;
using System.Collections.Generic;

namespace ENVIS.Online
{
    /// <summary>
    /// The device licence manager behind ServiceMainThread.LicDevManage, written from its callers.
    /// There is no licence source here: no device is licensed, every key is refused, the trial does
    /// not start and no plug-in licence is held. The download and patching loops therefore wait in
    /// their "Unlicensed" state, as the code has them.
    /// </summary>
    public class LicensedDeviceManagement
    {
        private ServiceMainThread main;

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(LicensedDeviceManagement));

        public LicensedDeviceManagement(ServiceMainThread mainT)
        {
            main = mainT;
        }

        /// <summary>Reads the licences: there are none here.</summary>
        public void LoadNew()
        {
        }

        /// <summary>Whether the device may be downloaded from: never here.</summary>
        public bool isLicensedNew(DeviceManager devM)
        {
            return false;
        }

        /// <summary>The device's licence key: none here.</summary>
        public byte[] GetKey(SmpIdentify smpid)
        {
            return null;
        }

        /// <summary>Adds licence keys: every key is refused; the reply text says so.</summary>
        public string AddLicenseKey(List<byte[]> keys)
        {
            int n = keys == null ? 0 : keys.Count;
            ServiceLog.Error(string.Format("{0} licence key(s) refused", n));
            return Resources.GlobalTR.NoLicense;
        }

        /// <summary>Starts the trial: refused here.</summary>
        public void StartTrial()
        {
            ServiceLog.Error("Trial refused");
        }

        public bool IsTrial
        {
            get { return false; }
        }

        public int TrialGetDaysLeft()
        {
            return 0;
        }

        /// <summary>The licensed plug-ins: none here.</summary>
        public List<string> GetPluginLics()
        {
            return new List<string>();
        }
    }
}
