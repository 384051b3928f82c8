using System;
using QUADETOR.Structures;

namespace QUADETOR.Lib
{
    /// <summary>
    /// The device's DevV block together with its firmware version ("ProjectVersion.SoftwareVersion"
    /// of the identification config), read from the universal config.
    /// </summary>
    public class DevVC : DevV
    {
        public Version ProjectVersion = new Version(0, 0, 0);
        public int SoftwareVersion;
        public int User;

        public void Initialize(UniversalConfigs uni)
        {
            FromUNI(uni);
            Version v;
            if (!Version.TryParse(uni.GetValue<string>(1, "ProjectVersion", ""), out v))
                v = new Version(0, 0, 0);
            ProjectVersion = new Version(v.Major, v.Minor, Math.Max(v.Build, 0));
            SoftwareVersion = uni.GetValue<int>(1, "SoftwareVersion", 0);
        }

        /// <summary>
        /// True when the firmware is at least major.minor.patch with at least the given build.
        /// </summary>
        public bool isPV(int major, int minor, int patch, int build)
        {
            int c = ProjectVersion.CompareTo(new Version(major, minor, patch));
            return c > 0 || (c == 0 && SoftwareVersion >= build);
        }
    }
}
