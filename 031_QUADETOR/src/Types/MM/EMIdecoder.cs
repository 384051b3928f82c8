using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Types.MM
{
    /// <summary>
    /// External measuring inputs (EMI) of a device: per input module its status bits, the
    /// installation (current transformer kind per channel, polarity per phase), names and the
    /// identification its values are stored under.
    /// </summary>
    public class EMIdecoder
    {
        public class Install
        {
            public int[] CT = new int[4];
            public int[] Polarity = new int[12];
        }

        public class DeviceInfo
        {
            public int Status;
            public Install install = new Install();
            public string[] names = new string[13];
            public SmpIdentify ident;
        }

        /// <summary>
        /// Number of input channels (two per module).
        /// </summary>
        public int C;
        public List<DeviceInfo> list = new List<DeviceInfo>();
        public SmpIdentify parentIdent;

        /// <summary>
        /// The configuration carries no EMI block in the layouts these sources describe, so no
        /// module is listed.
        /// </summary>
        public void GetFromUNI(UniversalConfigs uni)
        {
            C = 0;
            list.Clear();
        }

        public static List<DeviceInfo> GetDevices(UniversalConfigs uni)
        {
            EMIdecoder d = new EMIdecoder();
            d.GetFromUNI(uni);
            return d.list;
        }

        /// <summary>
        /// An identification for module n, numbered after it (DeviceNo n + 1).
        /// </summary>
        public SmpIdentify CreateNewIdentForDevice(int n)
        {
            SmpIdentify ii = new SmpIdentify();
            ii.DeviceNo = (uint)(n + 1);
            list[n].ident = ii;
            return ii;
        }
    }
}
