using System;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace DashBoard
{
    public partial class DashboardForm
    {
        /// <summary>
        /// The reverse-power (ANSI 32R) protection block kept in the device's InputOutput value
        /// "ANSI32R_D". No file of the project describes the block: here each stage takes eight
        /// bytes, its mode in the first byte and its power threshold as a float in the last four;
        /// every other byte of the block is written back as it was read.
        /// </summary>
        public class ANSI32RCfg
        {
            public static readonly string[] Modes = new string[] { "Disabled", "Enabled" };

            public class Stage
            {
                public byte Mode;
                public float P;
            }

            private readonly byte[] raw;
            public Stage[] stages;

            public ANSI32RCfg(byte[] data)
            {
                raw = (byte[])data.Clone();
                stages = new Stage[Math.Max(1, raw.Length / 8)];
                for (int i = 0; i < stages.Length; i++)
                {
                    stages[i] = new Stage();
                    if (raw.Length >= i * 8 + 8)
                    {
                        stages[i].Mode = raw[i * 8];
                        stages[i].P = BitConverter.ToSingle(raw, i * 8 + 4);
                    }
                }
            }

            public string GetMode(int stage)
            {
                int m = stages[stage].Mode;
                return m < Modes.Length ? Modes[m] : m.ToString();
            }

            public void SetMode(int stage, string mode)
            {
                int m = Array.IndexOf(Modes, mode);
                if (m >= 0)
                    stages[stage].Mode = (byte)m;
            }

            public void ToBA(ByteArray ba)
            {
                int n = Math.Min(raw.Length, ba.bytes.Length);
                Array.Copy(raw, ba.bytes, n);
                for (int i = 0; i < stages.Length; i++)
                    if (n >= i * 8 + 8)
                    {
                        ba.bytes[i * 8] = stages[i].Mode;
                        Array.Copy(BitConverter.GetBytes(stages[i].P), 0, ba.bytes, i * 8 + 4, 4);
                    }
            }
        }

        /// <summary>
        /// The three slave EMI modules of a VT-617: each has a serial number, a status whose bits
        /// 0x10..0x80 mark the four used feeders and three PTP serials per feeder. They are read
        /// from and written to the device's "Slaves" (or "SlavesExt") group as E_M_SN/E_M_ST/E_M_PTP
        /// 1..3 (the names the rest of that group uses, E_M_SA, lead to them).
        /// </summary>
        public class SlaveEMIDecoder
        {
            public class Install
            {
                public uint[] PTP = new uint[12];
            }

            public class Slave
            {
                public int identS_SN = 0xffff;
                public int Status;
                public Install install = new Install();
            }

            public Slave[] list = new Slave[] { new Slave(), new Slave(), new Slave() };

            public SlaveEMIDecoder(UniversalConfigs uni)
            {
                int ic = GroupIC(uni);
                for (int i = 0; i < list.Length; i++)
                {
                    list[i].identS_SN = uni.GetValue<int>(ic, "E_M_SN" + (i + 1), 0xffff);
                    list[i].Status = uni.GetValue<int>(ic, "E_M_ST" + (i + 1), 0);
                    uint[] ptp = uni.GetValue<uint[]>(ic, "E_M_PTP" + (i + 1), null);
                    if (ptp != null)
                        Array.Copy(ptp, list[i].install.PTP, Math.Min(ptp.Length, 12));
                }
            }

            private static int GroupIC(UniversalConfigs uni)
            {
                int ic = uni.GetConfIC("Slaves");
                return ic == -1 ? uni.GetConfIC("SlavesExt") : ic;
            }

            public void SetToUNI(UniversalConfigs uni)
            {
                int ic = GroupIC(uni);
                for (int i = 0; i < list.Length; i++)
                {
                    uni.SetValue<int>(ic, "E_M_SN" + (i + 1), list[i].identS_SN);
                    uni.SetValue<int>(ic, "E_M_ST" + (i + 1), list[i].Status);
                    uni.SetValue<uint[]>(ic, "E_M_PTP" + (i + 1), list[i].install.PTP);
                }
            }
        }
    }
}
