using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests.StandIns
{
    public class StandInsCabTests
    {
        /// <summary>
        /// A firmware image as UpgradeDevice reads its header: byte 50 the bootloader it is for, 61-63 the
        /// 105,22,18 signature, 64 the header version, 70-71 the firmware version (big-endian), 75 the hardware.
        /// </summary>
        static byte[] StandInsFirmware(int length, byte boot, int version)
        {
            var b = new byte[length];
            for (int i = 0; i < length; i++)
                b[i] = (byte)(i * 7 + i / 300);
            b[12] = 0; b[15] = 0; b[18] = 0; b[20] = 0;
            b[50] = boot;
            b[61] = 105; b[62] = 22; b[63] = 18; b[64] = 1;
            b[70] = (byte)(version >> 8); b[71] = (byte)version;
            b[75] = 1;
            return b;
        }

        /// <summary>
        /// A .cab made by gcab (MSZIP) holds two images; UpgradeDevice picks the one whose byte 50 matches the
        /// device's bootloader, reads its version out of the cabinet and stops because the device's is newer.
        /// The first image spans more than one 32 KB MSZIP block, so the second starts inside a later block.
        /// </summary>
        [Fact]
        public void StandInsCab_UpgradeReadsTheMatchingImageOutOfAnMsZipCabinet()
        {
            string dir = Path.Combine(Path.GetTempPath(), "standins-cab-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "manifest.ini"), "[Firmware]\r\nName=StandIn\r\n");
                File.WriteAllBytes(Path.Combine(dir, "other.frm"), StandInsFirmware(70000, 7, 200));
                File.WriteAllBytes(Path.Combine(dir, "device.frm"), StandInsFirmware(5000, 3, 300));
                string cabFile = Path.Combine(dir, "fw.cab");
                var psi = new ProcessStartInfo("gcab", "-c -z fw.cab manifest.ini other.frm device.frm") { WorkingDirectory = dir, UseShellExecute = false };
                using (Process gcab = Process.Start(psi))
                {
                    gcab.WaitForExit(10000);
                    Assert.Equal(0, gcab.ExitCode);
                }

                var devM = new DeviceManager();
                devM.ident = new SmpIdentify { DeviceNo = 666, SoftwareVersion = 500, HardwareVersion = 2, Identifycation = CIdentification.SMQ };
                devM.uni = new UniversalConfigs();
                devM.uni.lInfoConfig.Add(new UniversalConfigs.InfoConfig(1, 0, "Identification"));
                var boot = new UniversalConfigs.InfoData("BootloaderVersion2", 1, (byte)UniversalConfigs.Etyp.ET_u16, 0, 1) { val = (ushort)0x0305 };
                devM.uni.lInfoData.Add(boot);
                devM.uni.GetConfBeIC(1).lDataInfo.Add(boot);

                var events = new BlockingCollection<UpgradeDevice.EventClass>();
                var upgrade = new UpgradeDevice();
                upgrade.UpgradeEvent += e => events.Add(e);
                upgrade.Upgrade(devM, cabFile, false, false);

                string text = "";
                UpgradeDevice.EventClass e2;
                while (events.TryTake(out e2, 30000))
                {
                    if (e2.ConsoleText != null)
                        text += string.Join("\n", e2.ConsoleText) + "\n";
                    if (text.Contains(Resources.GlobalTR.DeviceHasNewerFWUpgradeAborted) && text.Contains(Resources.GlobalTR.FileFW + ":\t\t300"))
                        break;
                }
                Assert.Contains(Resources.GlobalTR.FileFW + ":\t\t300", text);
                Assert.Contains(Resources.GlobalTR.DeviceHasNewerFWUpgradeAborted, text);
                Assert.Equal(0, upgrade.dp.Result);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
