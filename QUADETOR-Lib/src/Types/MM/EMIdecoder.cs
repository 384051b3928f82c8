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
            /// <summary>
            /// Nominal current per channel (three per group).
            /// </summary>
            public float[] Inom = new float[12];
        }

        public class DeviceInfo
        {
            public int Status;
            public Install install = new Install();
            public string[] names = new string[13];
            public SmpIdentify ident;
            /// <summary>
            /// Name of the measurement the meter's values are stored under.
            /// </summary>
            public string SetName;
            /// <summary>
            /// The meter has a three-phase total (at di + 3).
            /// </summary>
            public bool b3;
            /// <summary>
            /// Which phases the meter has; phase n's value is at di + pi[n].
            /// </summary>
            public bool[] bP = new bool[3];
            public int di;
            public int[] pi = new int[] { 0, 1, 2 };
        }

        /// <summary>
        /// Number of input channels (two per module).
        /// </summary>
        public int C;
        /// <summary>
        /// The configuration describes the extended module set (entries 5 to 9 used too).
        /// </summary>
        public bool extended;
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
