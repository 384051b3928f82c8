/*
 * Pushes a firmware image file to a device over a DeviceManager connection in 1024-byte blocks.
 * The constructor stores the manager, path and force flag. UpgradeNAND then loads and checks the
 * file through OpenFile, compares the version in the file name with the device's, resets the
 * device into its NAND upgrade mode and polls bootloader status through GetOdpoved between stages.
 * Each block is framed by PripravBootData with a block index and an additive checksum, sent with
 * retries and reconnects, and the transfer ends with an empty send, a status check and a final
 * reset.
 */
using System;
using System.IO;
using System.Threading;
using ENVIS.Facade;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using ENVIS.DAL;
using ENVIS.Model;

namespace ENVIS.Get
{
    public class Upgrade
    {
        /// <summary>
        /// Holds the loaded image: FileData is the file padded with 3000 zero bytes, and FileDelka
        /// is the real file length that bounds the send loop.
        /// </summary>
        class WorkBootloaderData
        {
            public int FileDelka = 0;
            public byte[] FileData = new byte[0];
 
        }
        /// <summary>
        /// When true, the upgrade continues even if the device firmware version is not lower than
        /// the file's.
        /// </summary>
        bool force = false;
        string file = null;
        QUADETOR.Lib.DeviceManager devM;

        WorkBootloaderData wd;
        /// <summary>
        /// Returns true on success and also when the upgrade is skipped because the device is not
        /// older. Returns false if the file can't be loaded, a bootloader status is wrong, a block
        /// fails eight times, or an exception escapes the send sequence.
        /// </summary>
        public bool UpgradeNAND()
        {
           
            if (!OpenFile())
                return false;
            try
            {
                String sFileName = Path.GetFileNameWithoutExtension(file); // file name
                int underscorePos = sFileName.LastIndexOf('_');
                if (underscorePos != -1)
                {
                    sFileName = sFileName.Substring(underscorePos + 1);
                    string[] versionParts = sFileName.Split('.');
                    int ver_kod = Convert.ToInt32(versionParts[0]);
                    int core_code = Convert.ToInt32(versionParts[1]);
                    int hw_code = Convert.ToInt32(versionParts[2]);
                    int fw_ver_code = Convert.ToInt32(versionParts[3]);
                    
                    Console.WriteLine("Device FW: " + devM.ident.SoftwareVersion);
                    Console.WriteLine("File   FW: " + fw_ver_code);
                    // Equal versions also abort unless forced.
                    if (devM.ident.SoftwareVersion >= fw_ver_code)
                    {
                        if (!force)
                        {
                            Console.WriteLine("Device has newer FW! Upgrade aborted.");
                            return true;
                        }
                        else
                            Console.WriteLine("Device has newer FW! Upgrade was forced.");
                    }
                }
            }
            catch (Exception ) { }

            Console.WriteLine("Upgrade start");

            int cur = 0;
            byte[] BootData = new byte[1024+4];
            int tries = 0;
            try
            {
                Console.WriteLine("Reset to upgrade nand");
                // If the first reset command reports failure, the second reset code is tried; its
                // result is not checked, and the status poll below decides.
                if (!devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND2))
                    devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND);

                // State 1 must be reported before the header is sent.
                SmpBootloaderVersion sbv = GetOdpoved();
                if (sbv == null || sbv.state != 1)
                {
                    Console.WriteLine("Upgrade fail");
                    return false;
                }
                
                Console.WriteLine("Send header");
                // The first 1024 bytes go as a header with index 0xFFFF. The device must answer
                // state 2 to go on, while state 3 is reported as incompatible firmware.
                PripravBootData(0, ref wd.FileData, ref BootData);
                SmpBootloaderData sbd = devM.GetData<SmpBootloaderData>(BootData);

                sbv = GetOdpoved();
                if (sbv != null)
                    if (sbv.state == 3)
                    {
                        Console.WriteLine("Firmware is incompatible");
                       return false;
                    }
                if (sbv == null || sbv.state != 2)
                {
                    Console.WriteLine("Upgrade fail");
                    return false;
                }
                int wrong=0;
                Console.WriteLine("Sending firmware");
               
                    // Data blocks start at file offset 1024, right after the header, and continue
                    // while the offset is inside the real file length; the last block may run into
                    // the zero padding.
                    for (cur = 1024; cur < wd.FileDelka; )
                    {
                        wrong = 0;

                        tries = 0;
                        PripravBootData(cur, ref wd.FileData, ref BootData);
                        // Resends the prepared block until the device answers without an error
                        // flag. tries counts every failed attempt, so a block gets at most eight
                        // sends.
                        while (true)
                        {
                            int data = cur / 1024;
                            Console.Write(data.ToString() + ",");
                            try
                            {
                                sbd = devM.GetData<SmpBootloaderData>(BootData);
                            }
                            catch
                            {
                                sbd = null;
                            }
                            if (sbd != null)
                                if (!sbd.Chyba)
                                    break;
                            // Error code 48 is handled once per block (wrong == 0). A nonzero
                            // KodChyby2 below 2048 moves cur so the resent block has that index:
                            // KodChyby2 = 5 sets cur to 6144, whose header index is
                            // (6144-1024)/1024 = 5. Otherwise the block after cur is prepared
                            // instead, and wrong = 1 makes the step below move past it.
                            if (sbd != null)
                                if (sbd.Chyba)
                                    if (sbd.KodChyby == 48)
                                        if (wrong == 0)
                                        {
                                            if (sbd.KodChyby2 != 0 && sbd.KodChyby2 < 2048)
                                            {
                                                wrong = 2;
                                                cur = (sbd.KodChyby2 + 1) * 1024;
                                                PripravBootData(cur, ref wd.FileData, ref BootData);
                                                Console.WriteLine("Wrong segment: " + (sbd.KodChyby2 + 1).ToString());
                                            }
                                            else
                                            {
                                                wrong = 1;
                                                PripravBootData(cur + 1024, ref wd.FileData, ref BootData);
                                                Console.WriteLine("Wrong segment: " + ((cur + 1024) / 1024).ToString());
                                            }
                                        }
                            // Error code 10 ends the upgrade at once, with no further tries.
                            if (sbd != null)
                                if (sbd.Chyba)
                                    if (sbd.KodChyby == 10)
                                    {
                                        Console.WriteLine("Upgrade fail (Upgrade function exited - 10)");
                                        return false;
                                    }

                            tries++;
                            if (tries > 7)
                            {
                                Console.WriteLine("Upgrade fail");
                                return false;
                            }
                            // Only a missing reply leads to waiting: the first two wait 3.5 s, and
                            // later ones drop and re-open the connection with pauses. An error
                            // reply is resent immediately.
                            if (sbd == null)
                            {
                                if (tries < 3)
                                    Thread.Sleep(3500);
                                else
                                {
                                    Console.WriteLine("Disconnect");
                                    devM.Disconnect(false);
                                    try
                                    {
                                        Thread.Sleep(4000);
                                        devM.Connect(false, false);
                                        Console.WriteLine("Connect");
                                        Thread.Sleep(2000);
                                    }
                                    catch (Exception ) { }
                                }
                            }
                           
                        }

                        // With wrong == 1 the block at cur+1024 was the one accepted, so cur
                        // advances two blocks; cur 4096 becomes 6144.
                        cur += 1024;
                        if (wrong == 1)
                            cur += 1024;
                    }
              
               
              
                Thread.Sleep(1000);
                Console.WriteLine("");
                Console.WriteLine("Upgrade end sequence");
                

                // An empty payload marks the end of the transfer. The device must then report
                // state 6; any other state is reported as a CRC failure.
                sbd = devM.GetData<SmpBootloaderData>(new byte[0]);

                sbv = GetOdpoved();
                if (sbv == null || sbv.state != 6)
                {
                    Console.WriteLine("Upgrade fail (CRC)");
                    return false;
                }

                Console.WriteLine("Upgrade FW - WRITE FROM NAND");
                // A successful final reset drops the connection and waits 15 s for the device to
                // restart; the method does not reconnect.
                if (devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND_RESET))
                {
                    Console.WriteLine("Disconnect");
                    devM.Disconnect(false);
                    Console.WriteLine("Restarting device 15s");
                    Thread.Sleep(15000);
                }
                else
                {
                    Console.WriteLine("Upgrade fail");
                    return false;
                }
                Console.WriteLine("Upgrade successful");
                return true;
            }
            catch (Exception ) {
                // Any exception from the reset-and-send sequence ends it with false.
                try { Console.WriteLine("Upgrade fail"); return false; }
                catch (Exception ) { }
            }

            return false;
        }
        /// <summary>
        /// Loads the whole file and resizes the buffer 3000 bytes larger, so that 1024-byte copies
        /// near the end read zeros rather than running past the array; FileDelka keeps the true
        /// length. The file is rejected unless the bytes at offsets 12, 15 and 18 hold fixed
        /// values. Byte 20 equal to 1 or 2 prints a data-loss warning but does not stop. Any
        /// exception, such as a missing file, returns false.
        /// </summary>
        private bool OpenFile()
        {
            try
            {
                BinaryReader br = new BinaryReader(File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read));
                wd.FileData = br.ReadBytes((int)br.BaseStream.Length);
                Array.Resize(ref wd.FileData, (int)br.BaseStream.Length + 3000);
                wd.FileDelka =  (int)br.BaseStream.Length;
                br.Close();
                if (wd.FileData[12] != 'S' || wd.FileData[15] != '\x10' || wd.FileData[18] != '\x81')
                {
                    Console.WriteLine("Bad file");
                    return false;
                }
                if (wd.FileData[20] == 1)
                {
                    Console.WriteLine("Data In The Device Will Be Lost Please Create A Backup Before Continuing");
                }
                if (wd.FileData[20] == 2)
                {
                    Console.WriteLine("All Data And Settings In The Device Will Be Lost Please Create A Backup Before Continuing");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Polls the bootloader status, asking a second time if the first reply is null. It may
        /// still return null, which callers treat as failure.
        /// </summary>
        private SmpBootloaderVersion GetOdpoved()
        {
            SmpBootloaderVersion sbv = devM.GetData<SmpBootloaderVersion>();
            if (sbv == null)
                sbv = devM.GetData<SmpBootloaderVersion>();
            return sbv;
        }


        /// <summary>
        /// Only stores its arguments; the file is not read until UpgradeNAND calls OpenFile.
        /// </summary>
        public Upgrade(QUADETOR.Lib.DeviceManager devM, string file, bool force)
        {
            this.devM = devM;
            this.file=file;
            this.force = force;
            wd = new WorkBootloaderData();
        }


        /// <summary>
        /// Fills the 1028-byte frame. Bytes 0-1 hold the block index little-endian: 0xFFFF for the
        /// header at offset 0, otherwise (cur-1024)/1024, so cur 2048 gives 1,0. Bytes 2-1025 hold
        /// FileData[cur..cur+1023], and bytes 1026-1027 hold the checksum.
        /// </summary>
        private void PripravBootData(int cur, ref byte[] FileData, ref byte[] BootData)
        {
            if (cur == 0)
            {
                BootData[0] = 0xFF;
                BootData[1] = 0xFF;
            }
            else
            {
                BootData[0] = (byte)((cur - 1024) / 1024 % 256);
                BootData[1] = (byte)((cur - 1024) / 1024 / 256);
            }
           
            Array.Copy(FileData, cur, BootData,2, 1024);
            ushort CRC = 0;
            // The checksum sums the payload as 512 little-endian 16-bit words, wrapping modulo
            // 65536; payload bytes 0x01,0x02 add 0x0201.
            for (Int32 i = 0; i < 512; i++)
            {
               
                ushort in_data = BootData[2 + 2 * i + 1];
                in_data <<= 8;
                in_data += (ushort)(BootData[2 + 2 * i]);
                CRC += in_data;
            }
            // The checksum is stored low byte first.
            BootData[1026] = (byte)(CRC % 256);
            BootData[1027] = (byte)(CRC / 256);
        }
    }
}
