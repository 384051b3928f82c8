// Stand-in for one analyser on this machine: its bootloader side of the firmware upgrade (QUADETOR.Lib.UpgradeDevice), no real flash.
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// Bootloader modes: running the application, or taking an image into NAND or flash.
        /// </summary>
        public enum EBootMode { Application, Nand, Flash }

        public EBootMode BootMode = EBootMode.Application;
        public SmpBootloaderVersion.State BootState = SmpBootloaderVersion.State.STATB_WAIT;

        /// <summary>
        /// Bootloader version (tenths) and info bits (bits 0 and 1: NAND upgrade possible).
        /// </summary>
        public byte BootloaderVersion = 23;
        public byte BootloaderInfo = 3;

        /// <summary>
        /// Bootloader error codes: a block whose checksum does not match, a header that is no
        /// firmware image (code 5 is what UpgradeDevice takes as an incompatible file).
        /// </summary>
        public const byte BootErrChecksum = 1, BootErrIncompatible = 5;

        /// <summary>
        /// Blocks with these numbers (header block 0xFFFF, data blocks from 0) are damaged on
        /// arrival, as a noisy line would: one byte of the payload changes, so the checksum no
        /// longer matches. -1 leaves every block as sent.
        /// </summary>
        public int CorruptBlock = -1;

        byte[] bootHeader;
        readonly Dictionary<int, byte[]> bootBlocks = new Dictionary<int, byte[]>();

        /// <summary>
        /// Blocks refused for a bad checksum since the start of the process.
        /// </summary>
        public int RefusedBlocks;

        /// <summary>
        /// 0x51: [0x01, version, info, state].
        /// </summary>
        ByteArray BootloaderVersionAnswer()
        {
            return new ByteArray(new byte[] { 0x01, BootloaderVersion, BootloaderInfo, (byte)BootState });
        }

        static ByteArray BootError(byte code)
        {
            return new ByteArray(new byte[] { 0x80, code });
        }

        static ByteArray BootOk()
        {
            return new ByteArray(new byte[] { 0x00 });
        }

        /// <summary>
        /// Checksum of a 1028-byte block as UpgradeDevice computes it: the 16-bit sum of the 512
        /// little-endian words of the payload (bytes 2..1025), stored low byte first in bytes 1026
        /// and 1027.
        /// </summary>
        public static bool BlockChecksumOk(byte[] block)
        {
            ushort sum = 0;
            for (int i = 0; i < 512; i++)
                sum += (ushort)(block[2 + 2 * i] + (block[2 + 2 * i + 1] << 8));
            return block[1026] == (byte)(sum % 256) && block[1027] == (byte)(sum / 256);
        }

        /// <summary>
        /// 0x50: a 1028-byte block (number low byte first, 0xFFFF the 1024-byte header; payload;
        /// checksum) or, empty, the end of the image. A block whose checksum fails is refused with
        /// BootErrChecksum; the end of a complete image restarts the device into it (flash) or
        /// marks it ready to be written from NAND.
        /// </summary>
        ByteArray BootloaderData(MessageQuadetorLong request)
        {
            if (BootMode == EBootMode.Application)
                return BootError(BootErrIncompatible);
            byte[] block = request.read_ByteArray(4, 4 + request.messageLength).bytes;
            if (block.Length == 0)
            {
                if (bootHeader == null || !ImageComplete())
                    return BootError(BootErrChecksum);
                if (BootMode == EBootMode.Nand)
                {
                    BootState = SmpBootloaderVersion.State.STATB_SUCCESSFUL_LINK_WAIT;
                    return BootOk();
                }
                RestartIntoImage();
                return BootOk();
            }
            if (block.Length != 1028)
                return BootError(BootErrChecksum);
            int number = block[0] + block[1] * 256;
            if (number == CorruptBlock)
                block[2 + 100] ^= 0x5A;
            if (!BlockChecksumOk(block))
            {
                RefusedBlocks++;
                Console.WriteLine("DeviceStandIn: firmware block " + (number == 0xFFFF ? "header" : number.ToString()) + " refused (checksum)");
                return BootError(BootErrChecksum);
            }
            byte[] payload = new byte[1024];
            Array.Copy(block, 2, payload, 0, 1024);
            if (number == 0xFFFF)
            {
                // The header of a firmware image carries the signature 105, 22, 18 at 61..63.
                if (payload[61] != 105 || payload[62] != 22 || payload[63] != 18)
                {
                    BootState = SmpBootloaderVersion.State.WRONG_FILE;
                    return BootError(BootErrIncompatible);
                }
                bootHeader = payload;
                bootBlocks.Clear();
                BootState = SmpBootloaderVersion.State.STATB_READY_FLASH;
                return BootOk();
            }
            if (bootHeader == null)
                return BootError(BootErrChecksum);
            bootBlocks[number] = payload;
            return BootOk();
        }

        /// <summary>
        /// The image length is not sent: the blocks present must run from 0 without a gap.
        /// </summary>
        bool ImageComplete()
        {
            for (int i = 0; i < bootBlocks.Count; i++)
                if (!bootBlocks.ContainsKey(i))
                    return false;
            return true;
        }

        /// <summary>
        /// After the restart the device runs the new image: its version (bytes 70..71 of the
        /// header, big-endian) is the software version identify and the configuration report.
        /// </summary>
        void RestartIntoImage()
        {
            int svn = bootHeader[64] >= 1 ? bootHeader[70] * 256 + bootHeader[71] : Identify.SoftwareVersion;
            Identify.SoftwareVersion = (ushort)svn;
            UniConfig.SetValue<ushort>(1, "SoftwareVersion", (ushort)svn);
            Console.WriteLine("DeviceStandIn: restarted with firmware version " + svn + " (" + bootBlocks.Count + " blocks)");
            BootMode = EBootMode.Application;
            BootState = SmpBootloaderVersion.State.STATB_WAIT;
            bootHeader = null;
            bootBlocks.Clear();
            DropConnections = true;
        }

        /// <summary>
        /// The upgrade resets: into the NAND loader or the flash bootloader, and the write from
        /// NAND, which restarts the device into the image.
        /// </summary>
        bool UpgradeReset(uint code)
        {
            switch ((SmpDevice.SmpResetCodes)code)
            {
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND:
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND2:
                    BootMode = EBootMode.Nand;
                    BootState = SmpBootloaderVersion.State.STATB_WAIT;
                    bootHeader = null;
                    return true;
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE:
                    BootMode = EBootMode.Flash;
                    BootState = SmpBootloaderVersion.State.STATB_WAIT;
                    bootHeader = null;
                    return true;
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND_RESET:
                    if (BootMode != EBootMode.Nand || BootState != SmpBootloaderVersion.State.STATB_SUCCESSFUL_LINK_WAIT)
                        return false;
                    RestartIntoImage();
                    return true;
            }
            return false;
        }
    }
}
